/*
 * Builds drawing blocks. The first method assembles the transversal wall-joint detail in three
 * parts: a plan view made from two XLam section strips at right angles, a text legend, and an
 * elevation that is built in a scratch block and then exploded beside the plan. It also records
 * the chosen connection in the wall's XML node. It reads and, where values are missing, fills in
 * defaults on the wall's angle-bracket object (Tacco0_angolare), so later code sees the changed
 * values. The other two methods have identical bodies, one static and one instance. Each draws a
 * section's outer outlines and holes into a new block and hatches them when there is more than one
 * loop.
 */
using System;
using System.Collections.Generic;
using VDProLib5;
using System.Runtime.InteropServices;
using System.Xml;


namespace ixraVel
{
    internal partial class clFunctionDisegna
    {
        /// <summary>
        /// Returns the finished block, named blkname or "blk_sezCT_xlam_tmp_&lt;wall number&gt;"
        /// when that is empty. Tacco0_angolare.esiste selects the content: 1 draws direct screws
        /// only, 2 draws angle brackets only, and values above 2 draw both. bquota only controls
        /// the bracket spacing dimension in the elevation.
        /// </summary>
        public static vdBlock disegna_blk_Xlam_connessione_pareti_trasversali(ref  clParete_PlatformFrame parete,
                                    string blkname,
                                    Boolean btesti,
                                    double Htext,
                                    Boolean bquota,
                                    Boolean bdescrizioni,
                                    string descrizioni,
                                    ref AxVDProLib5.AxVDPro VD
                                    )
        {
            string ss;
            if (parete == null) { return null; }

            double[] p0 = new double[3] { 0, 0, 0 };

            if (blkname == "")
            { blkname = "blk_sezCT_xlam_tmp_" + parete.numero.ToString(); }
            vdBlock blk_det;
            // An existing block with the same name is removed first, so each call starts from an
            // empty block.
            blk_det = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk_det != null)
            { VD.ActiveDocument.Blocks.RemoveItem(blk_det); }
            blk_det = VD.ActiveDocument.Blocks.Add(blkname, p0);

            int rag = 100;

            double[] p2, p3, p4, p5, p6, p7, p9, p20, zl;
            double t, h1, h2, s;
            vdInsert ib;
            vdLine linea;
            vdPolyline dd;
            vdRect blkrect;
            vdText txt1i, blktxt1;
            vdDimension quota;
            string txtval;
            clConnettore cd, cg;

            // A zero text height falls back to 30. Leader offsets and legend line spacing below
            // are all multiples of Htext.
            if (Htext == 0) { Htext = 30; }
            double Htxt_titolo = frmMain.Progetto.settings.dxf_text_H1_sec;
            XmlElement xmlNode = (XmlElement)parete.xmlNode_get_type("pareti_trasversali");

            // An esiste of zero or less means there is no joint to detail, and null is returned.
            if (parete.loghouse.Tacco0_angolare.esiste <= 0)
            { 
                return null; }

            vdBlock blk = blk_det;
            // blk0 collects the elevation in its own coordinates so it can be placed right of the
            // plan once the plan's bounding box is known. It is erased at the end.
            vdBlock blk0 = VD.ActiveDocument.Blocks.Add("blktemp3", p0);

            cd = parete.loghouse.Tacco0_angolare.connettore;
            cg = parete.loghouse.Tacco0_connettore;
            // When the wall has no screw connector, a local default is made: type 2, diameter 7,
            // length twice the wall thickness, vite_gambo 0. It is not stored on the wall.
            if (cg == null)
            {
                cg = new clConnettore();

                cg.tipo = 2;
                cg.Lsec = 2 * parete.s;
                cg.d = 7;
                cg.L = cg.Lsec;
                cg.vite_gambo = 0;
            }
            int igancio=0;

            // igancio is 1 whenever brackets are drawn (esiste > 1). Screws are switched off only
            // for esiste == 2, so 3 or more draws both kinds.
            if (parete.loghouse.Tacco0_angolare.esiste > 1)
            { igancio = 1; }
            cg.esiste = 1;
            if (parete.loghouse.Tacco0_angolare.esiste == 2)
            {
                cg.esiste = 0;
            }
            // Bracket mode needs the connector that fixes the brackets. Without it, an error goes
            // into the wall's verification messages and null is returned. Screw-only drawings
            // never read cd, so they skip this check.
            if (cd == null && igancio == 1)
            {

                ss = "Errore in fase di disegno del dettaglio della connessione di ammorsamento verticale tra pareti:" + "\n";
                ss = ss + "- dati connettore mancanti";
                

                parete.xml_add_msg_marked(ss, "controllo_connessioni", "connessioni trasversali", "verifiche", true);
                return null;
            }

            vdBlock blkv1 = null;
            if (cd != null)
            {
                // Draws the bracket screw's 2D block and looks it up by cd.blk2Dname. A missing
                // block stops the drawing only in bracket mode.
                disegna_blk_bullone_2D(ref cd, true, ref VD);
                blkv1 = VD.ActiveDocument.Blocks.FindName(cd.blk2Dname);
            }
            if (blkv1 == null && igancio == 1)
            {
                ss = "Errore in fase di disegno del dettaglio della connessione di ammorsamento verticale tra pareti:" + "\n";
                ss = ss + "- disegno 2D vite mancante";


                parete.xml_add_msg_marked(ss, "controllo_connessioni", "connessioni trasversali", "verifiche", true);

                return null;
            }

            // A diameter below 1 becomes 5. The pitch is then raised to at least max(4, 4·d): for
            // d = 7 that is 28, so a stored dist_a1 of 20 becomes 28. This also keeps the pitch
            // positive for the screw-count division in the elevation.
            if (cg.d < 1)
            { cg.d = 5; }

            t = Math.Max(4, 4 * cg.d);

            if (cg.dist_a1 <= t)
            { cg.dist_a1 = t; }

            // Width of the plan strips is wall thickness, plus the bracket leg in bracket mode,
            // plus 300. For example, s = 100 and b = 60 give 460, or 400 without brackets.
            double wsezu = parete.s + igancio * parete.loghouse.Tacco0_angolare.b + 300;
            int wbprimostratoverticale = parete.XLam.primo_strato_verticale;
            // The first-layer flag is swapped (1 becomes 0, 0 becomes 1, other values stay) only
            // while the plan strips are drawn, then put back. The plan therefore shows the
            // opposite first-layer orientation from the elevation.
            if (wbprimostratoverticale == 1)
            {
                parete.XLam.primo_strato_verticale = 0;
            }
            if (wbprimostratoverticale == 0) { parete.XLam.primo_strato_verticale = 1; }
            vdBlock blksezionegiacitura = disegna_blk_sezione_XLam(parete.XLam, "blktempsezG", wsezu,0, parete.trave.layername, false, false, "", ref VD);

            parete.XLam.primo_strato_verticale = wbprimostratoverticale;

            // The section block is inserted twice: unrotated at (-wsezu/2, -s), then rotated a
            // quarter turn at (s/2, 0), giving the two walls of the joint.
            p3 = new double[2] { -wsezu / 2, -parete.s };

            ib = blk.InsertBlock(p3, blksezionegiacitura.Name, 1, 1, 0);
            
            ib.Invalidate();
            ib.Explode(false);

            p3 = new double[2] { (parete.s / 2), (0)};


            ib = blk.InsertBlock(p3, blksezionegiacitura.Name, 1, 1, PI / 2);

            ib.Invalidate();
            ib.Explode(false);

            ib.Erase();

            if (igancio == 1)


            {

                // Missing bracket sizes default to leg 60, height 120 and thickness 3. These are
                // written back to the wall's bracket object, so the legend and elevation use them
                // too.
                if (parete.loghouse.Tacco0_angolare.b <= 0) { parete.loghouse.Tacco0_angolare.b = 60; }
                if (parete.loghouse.Tacco0_angolare.h <= 0) { parete.loghouse.Tacco0_angolare.h = 120; }
                if (parete.loghouse.Tacco0_angolare.s <= 0) { parete.loghouse.Tacco0_angolare.s = 3; }
               

                t = parete.loghouse.Tacco0_angolare.b;
                h1 = parete.loghouse.Tacco0_angolare.h;
                s = parete.loghouse.Tacco0_angolare.s;

                // Builds the bracket cross-section outline with equal legs t at the origin, then
                // moves it to (s/2, 0), the corner of the plan.
                double[,] pts = clFunctionsGen.get_array_points_from_angolare(p0, t, t, s, 0);

                p3 = new double[2] { (parete.s / 2), 0 };
                vdPolyline pline = blk.AddPolyLine(pts);
                pline.LayerName = parete.loghouse.Tacco0_angolare.layername;

                pline.Move(p0, p3);

                // Leader for label "(1)": it starts two thicknesses off the bracket diagonally,
                // rises 2·Htext at 45°, then runs 100 horizontally. The text sits 10 past the end,
                // lowered half a text height so it is centred on the line.
                p5 = new double[2] { p3[0] + 2 * parete.loghouse.Tacco0_angolare.s, p3[1] + 2 * parete.loghouse.Tacco0_angolare.s };
                p6 = new double[2] { p5[0] + 2 * Htext, p5[1] + 2 * Htext };

                linea = blk.AddLine(p5, p6);
                linea.LayerName = Layer_linee_costruzione;
                p5 = new double[] { p6[0] + 100, p6[1] };
                linea = blk.AddLine(p5, p6);
                linea.LayerName = Layer_linee_costruzione;
                p5 = new double[] { p5[0] + 10, p5[1] - 0.5 * Htext };

                ss = "(1)";
                txt1i = blk.AddText(ss, p5, Htext);
                txt1i.LayerName = Layer_testi;

                // When more than one plate is set, a second bracket rotated a quarter turn is
                // drawn at (-s/2, 0).
                if (parete.loghouse.Tacco0_angolare.num_piastre > 1)
                {
                    pts = clFunctionsGen.get_array_points_from_angolare(p0, t, t, s, PI / 2);

                    p3 = new double[2] { -parete.s / 2, 0 };
                    pline = blk.AddPolyLine(pts);
                    pline.LayerName = parete.loghouse.Tacco0_angolare.layername;

                    pline.Move(p0, p3);

                }
                xmlNode.SetAttribute("tipo", "angolare");
                xmlNode.SetAttribute("descrizione", "angolare");

            }
            string bl_bullone = "";

            // The direct screw is inserted at (0, -s) with the same leader shape. Its label is
            // "(2)" when the bracket already took "(1)".
            if (cg.esiste == 1)
            {
                bl_bullone = cg.blk2Dname;
                disegna_blk_connettore_2D(ref cg, true, ref VD);

                p3 = new double[2] { 0, -parete.s };

                ib = blk.InsertBlock(p3, bl_bullone, 1, 1, 0);
                ib.Invalidate();
                ib.Explode(false);

                p5 = new double[2] { p3[0], p3[1] - 5 };
                p6 = new double[2] { p5[0] + 2 * Htext, p5[1] - 2 * Htext };

                linea = blk.AddLine(p5, p6);
                linea.LayerName = Layer_linee_costruzione;
                p5 = new double[] { p6[0] + 100, p6[1] };
                linea = blk.AddLine(p5, p6);
                linea.LayerName = Layer_linee_costruzione;
                p5 = new double[] { p5[0] + 10, p5[1] - 0.5 * Htext };

                ss = "(1)";
                if (igancio > 0)
                { ss = "(2)"; }
       
              
                txt1i = blk.AddText(ss, p5, Htext);
                txt1i.LayerName = Layer_testi;

            }

            // The legend starts 100 right of and 10 above the plan's top-right corner.
            // GetBoundingBox is read as [xmin, ymin, xmax, ymax] here and below, and each legend
            // line steps down 2·Htext.
            zl = (double[])blk.GetBoundingBox();
            p20 = new double[] { zl[2] + 100, zl[3] + 10 };
            ss = " (1) : ";

            if (igancio == 1)
            {
                xmlNode.SetAttribute("tipo", "angolare");

                t = parete.loghouse.Tacco0_angolare.b;
                h1 = parete.loghouse.Tacco0_angolare.h;
                s = parete.loghouse.Tacco0_angolare.s;

                // The designation reads "angolare b x b [x h] x s - class". The height appears
                // only when brackets are spaced (perno_dist > 0), and the steel class string is
                // picked by its index.
                ss = ss + "angolare " + t.ToString() + "x" + t.ToString();
                if (parete.loghouse.Tacco0_angolare.perno_dist > 0)
                { ss = ss + "x" + h1.ToString(); }
                ss = ss + "x" + s.ToString() + " - " + parete.loghouse.Tacco0_angolare.acciaio.classi[parete.loghouse.Tacco0_angolare.acciaio.classe];
                xmlNode.SetAttribute("descrizione", ss);
                blktxt1 = blk.AddText(ss, p20, Htext);
                blktxt1.LayerName = Layer_testi;
                p20 = new double[2] { p20[0], p20[1] - (2 * Htext) };
                // A perno_dist of zero or less means one bracket over the full wall height. The
                // text says so and passo is written as "1"; otherwise the spacing is shown rounded
                // to whole mm.
                if (parete.loghouse.Tacco0_angolare.perno_dist <= 0)
                {
                    ss = "  (a tutta altezza della parete)";
                }
                else
                {
                    ss = "dist. angolari (passo) : " + Math.Round(parete.loghouse.Tacco0_angolare.perno_dist, 0).ToString() + " mm";
                }
                blktxt1 = blk.AddText(ss, p20, Htext);
                blktxt1.LayerName = Layer_testi;
                xmlNode.SetAttribute("disposizione", ss);
                if (parete.loghouse.Tacco0_angolare.perno_dist <= 0)
                {
                    xmlNode.SetAttribute("passo", "1");
                }
                else
                {
                    xmlNode.SetAttribute("passo", parete.loghouse.Tacco0_angolare.perno_dist.ToString());
                }
                p20 = new double[2] { p20[0], p20[1] - (2 * Htext) };

                ss = " connettore : " + parete.loghouse.Tacco0_angolare.connettore.designazione_full;
                if (cd.vite_gambo == 0)
                {
                    ss = ss + " (a tutto filetto)";
                }
                if (cd.vite_gambo == 1)
                {
                    ss = ss + " (Lfilett. = " + Math.Round(cd.Lfilettatura, 0).ToString() + " mm)";
                }
                blktxt1 = blk.AddText(ss, p20, Htext);
                blktxt1.LayerName = Layer_testi;
                xmlNode.SetAttribute("connettore", ss);
                p20 = new double[2] { p20[0], p20[1] - (2 * Htext) };


                // Zero hole-row counts default to 2 each and are stored on the connector. The
                // count per leg is their product, for example 2×2 = 4 per leg and 8 per bracket,
                // and it is stored back as numero_elementi.
                if (cd.foratura.numero_file_trasv == 0)
                {
                    cd.foratura.numero_file_trasv = 2;
                }
                if (cd.foratura.numero_file_long == 0)
                {
                    cd.foratura.numero_file_long = 2;
                }
                parete.loghouse.Tacco0_angolare.connettore.numero_elementi = cd.foratura.numero_file_trasv * cd.foratura.numero_file_long;
                int v2_ = parete.loghouse.Tacco0_angolare.connettore.numero_elementi;
                txtval = "   num. " + v2_.ToString() + " x lato (tot ." + (2 * v2_).ToString() + " per angolare)";
                blktxt1 = blk.AddText(txtval, p20, Htext);
                blktxt1.LayerName = Layer_testi;
                xmlNode.SetAttribute("nc", txtval);

            }

            // The screw legend is set 3·Htext lower. When both kinds are drawn, this overwrites
            // tipo, descrizione and passo, so the XML node ends up describing the screws. The
            // bracket's connettore, disposizione and nc attributes remain.
            if (cg.esiste == 1)
            {
                p20 = new double[2] { p20[0], p20[1] - (3 * Htext) };
                ss = " (1) : ";
                if (igancio == 1)
                { ss = " (2) : "; }


                ss = ss + "viti dirette : " + cg.designazione_full + " - passo " + cg.dist_a1.ToString() + " mm";

                blktxt1 = blk.AddText(ss, p20, Htext);
                blktxt1.LayerName = Layer_testi;

                xmlNode.SetAttribute("tipo", "viti");
                xmlNode.SetAttribute("descrizione", cg.designazione_full);
                xmlNode.SetAttribute("passo", cg.dist_a1.ToString());
            }

            //sezione
            //************************************************

            double hplaywood_travi = 1000;
            // Elevation height H is 1000, or in bracket mode at least the spacing plus two bracket
            // heights plus 300. For example, perno_dist 600 and h 120 give 1140.
            if (igancio == 1)
            {

                //PIASTRA angolare
                h2 = parete.loghouse.Tacco0_angolare.perno_dist + (2 * parete.loghouse.Tacco0_angolare.h) + 300;
                hplaywood_travi = Math.Max(hplaywood_travi, h2);
            }

            // The wall section is drawn again at height H, this time with the wall's own layer
            // orientation, and inserted a quarter turn at (s, 0).
            vdBlock blksezgiacit = disegna_blk_sezione_XLam(parete.XLam, "blktempsezG", hplaywood_travi,0, parete.trave.layername, false, false, "", ref VD);

            p3 = new double[2] { parete.s, 0 };


            ib = blk0.InsertBlock(p3, blksezgiacit.Name, 1, 1, PI / 2);

            ib.Invalidate();
            ib.Explode(false);

            // Board joints of the crossing wall are vertical lines every tavola_h (200 if unset),
            // going left from x = -t and stopping once past -wsezu. With t = 200 and wsezu = 460,
            // lines fall at -200 and -400.
            t = parete.XLam.tavola_h;
            if (t <= 0) { t = 200; }
            p3 = new double[2] { -t, 0 };

            p4 = new double[2] { -t, (hplaywood_travi) };

            do
            {              

                linea = blk0.AddLine(p3, p4);
                linea.LayerName = parete.trave.layername;
                p3[0] = p3[0] - t;
                if (p3[0] < -wsezu)
                { break; }
                p4[0] = p3[0];

            } while (true);

            // Cut-line symbols of width wsezu mark the bottom and top ends of the elevation strip.
            p3 = new double[2] { -wsezu, 0 };

            p4 = new double[2] { -wsezu, hplaywood_travi };

            dd = blk0.AddPolyLine(get_vertici_pl_linea_di_taglio(wsezu, 0));
            dd .LayerName = Layer_linee_costruzione;

            dd.Move(p0, p3);

            dd = blk0.AddPolyLine(get_vertici_pl_linea_di_taglio(wsezu, 0));
            dd.LayerName = Layer_linee_costruzione;

            dd.Move(p0, p4);

            if (igancio == 1)
            {
                // The bracket pair is centred on H: the lower bottom is h2 = H/2 - (perno_dist +
                // h)/2. With H 1140, perno_dist 600 and h 120, h2 is 210. Each bracket is a b×h
                // rectangle from x = -b plus an s×h rectangle for the thickness.
                h2 = 0.5 * hplaywood_travi - ((parete.loghouse.Tacco0_angolare.perno_dist + parete.loghouse.Tacco0_angolare.h) / 2);
                p3 = new double[2] { -parete.loghouse.Tacco0_angolare.b, h2 };
                p4 = new double[2] { -parete.loghouse.Tacco0_angolare.s, h2 };
                blkrect = blk0.AddRect(p3, parete.loghouse.Tacco0_angolare.b, parete.loghouse.Tacco0_angolare.h);
                blkrect.LayerName = parete.loghouse.Tacco0_angolare.layername;


                blkrect = blk0.AddRect(p4, parete.loghouse.Tacco0_angolare.s, parete.loghouse.Tacco0_angolare.h);
                blkrect.LayerName = parete.loghouse.Tacco0_angolare.layername;


                //altra angolare
                h2 = hplaywood_travi - h2 - parete.loghouse.Tacco0_angolare.h;
                // The upper bracket sits at H - h2 - h, which is 810 in the example, so the two
                // bottoms are exactly perno_dist apart.
                p5 = new double[2] { -parete.loghouse.Tacco0_angolare.b, h2 };
                p6 = new double[2] { -parete.loghouse.Tacco0_angolare.s, h2 };
                blkrect = blk0.AddRect(p5, parete.loghouse.Tacco0_angolare.b, parete.loghouse.Tacco0_angolare.h);
                blkrect.LayerName = parete.loghouse.Tacco0_angolare.layername;


                blkrect = blk0.AddRect(p6, parete.loghouse.Tacco0_angolare.s, parete.loghouse.Tacco0_angolare.h);
                blkrect.LayerName = parete.loghouse.Tacco0_angolare.layername;

                // Leader from the centre of the upper leg rectangle to 100 above the strip,
                // labelled "(1)".
                p7 = new double[2] { p5[0] + parete.loghouse.Tacco0_angolare.b / 2, p5[1] + parete.loghouse.Tacco0_angolare.h / 2 };
                p6 = new double[2] { p7[0] - 200, hplaywood_travi + 100 };
                linea = blk0.AddLine(p7, p6);
                linea.LayerName = Layer_linee_costruzione;
                p7 = new double[2] { p6[0] - 100, p6[1] + 20 };
                ss = "(1)";
                txt1i = blk0.AddText(ss, p7, Htext);
                txt1i.LayerName = Layer_testi;

                // The dimension joins the brackets' mid-heights, so it measures perno_dist. It is
                // set left by the larger of 1.1 board widths and 1.5 legs.
                if (bquota)
                {
                    p3[1] = p3[1] + (parete.loghouse.Tacco0_angolare.h / 2);
                    p5[1] = p5[1] + (parete.loghouse.Tacco0_angolare.h / 2);
                    t = Math.Max((1.1 * parete.XLam.tavola_h), (1.5 * parete.loghouse.Tacco0_angolare.b));
                    p6 = new double[2] { p3[0] - t, p3[1] };
                    quota = blk0.AddDimAligned(p3, p5, p6);
                    quota.LayerName = Layer_quote;
                    quota.StyleName = DimStyle2.StyleName;
                }
            }

            //viti dirette
            if (cg.esiste == 1)
            {
                bl_bullone = cg.blk2Dname;
                // The screw count uses t = floor((H - 50)/pitch) gaps and t + 1 screws, the first
                // at h1 so the run is centred. With H 1000 and pitch 200: t = 4, giving 5 screws
                // at 100, 300, 500, 700 and 900.
                t = Math.Floor((hplaywood_travi - 50) / cg.dist_a1);
                int ndistacchi = (int)t + 1;
                h1 = 0.5 * (hplaywood_travi - (t * cg.dist_a1));
                // The start is one pitch below h1 because the loop adds the pitch before each
                // insert. After the loop, p4 holds the top screw.
                p4 = new double[2] { parete.s, h1 - cg.dist_a1 };

                for (int cont_diag = 0; cont_diag < ndistacchi; cont_diag++)
                {
                    p4[1] = p4[1] + cg.dist_a1;

                    //bullone
                    ib = blk0.InsertBlock(p4, bl_bullone, 1, 1, PI / 2);
                    ib.Invalidate();
                    ib.Explode(false);


                }

                // With at least two screws, the top two are dimensioned 100 to their right to show
                // the pitch.
                if (ndistacchi > 1)
                {
                    double[] pelm = new double[2] { p4[0], p4[1] };
                    p2 = new double[2] { pelm[0], pelm[1] - cg.dist_a1 };
                    p3 = new double[2] { pelm[0]+100, pelm[1] };

                    vdDimension qq = blk0.AddDimAligned(pelm, p2, p3);
                    qq.LayerName = Layer_quote;
                    qq.StyleName = DimStyle2.StyleName;
                }
                //testo
                //************************************************

                p3 = new double[2] { p4[0] + 5, p4[1] };
                // Leader from the top screw: a 45° rise of rag (100), then 20 horizontally, with
                // the label 10 beyond.
                p6 = new double[2] { p3[0] + rag, p3[1] + rag };

                linea = blk0.AddLine(p3, p6);
                linea.LayerName = Layer_linee_costruzione;

                p7 = new double[2] { p6[0] + 20, p6[1] };
                linea = blk0.AddLine(p7, p6);
                linea.LayerName = Layer_linee_costruzione;

                p7 = new double[2] { p7[0] + 10, p7[1] - (0.5 * Htext) };
                p3 = p7;

                ss = "(1)";
                if (igancio > 0)
                { ss = "(2)"; }
                txt1i = blk0.AddText(ss, p3, Htext);
                txt1i.LayerName = Layer_testi;

            }

            // The elevation's left edge goes 50 right of the plan's right edge with the tops
            // aligned: offset = (plan xmax - elevation xmin + 50, plan ymax - elevation ymax).
            // Exploding it copies its entities into blk before blk0 is erased.
            zl = (double[])blk.GetBoundingBox();
            p9 = (double[])blk0.GetBoundingBox();
            p3 = new double[2] { zl[2] - p9[0] + 50, zl[3] - p9[3] };
            ib = blk.InsertBlock(p3, blk0.Name, 1, 1, 0);
            ib.Invalidate();
            ib.Explode(false);
            zl = (double[])blk.GetBoundingBox();
            // The title starts at x = 0, one text height above everything drawn so far, at the
            // project's section-title height.
            p20 = new double[2] { 0, zl[3] + Htext };

            ss = "CONNESSIONE DI AMMORSAMENTO TRASVERSALE PARETI";
            txt1i = blk.AddText(ss, p20, Htxt_titolo);
            txt1i.LayerName = Layer_testi;

            // The frame is 50 beyond the bounding box, title included, and goes on the text layer.
            zl = (double[])blk.GetBoundingBox();
            t = 50;
            p3 = new double[] { zl[0] - t, zl[1] - t };
            blkrect = blk.AddRect(p3, zl[2] - zl[0] + 2 * t, zl[3] - zl[1] + 2 * t);
            blkrect.LayerName = Layer_testi;

            blk0.Erase();

            return blk;



        }
        /// <summary>
        /// Draws into a new block at Pins, named blkname or "blk2D_sez_&lt;numero&gt;_&lt;nome
        /// without spaces&gt;". Pline_ext holds outer loops and Pline_int holds holes. A loop whose
        /// only point has three values is a circle (x, y, radius).
        /// </summary>
        public void disegna_sezione_blk_2(clSezione sezione,AxVDProLib5.AxVDPro VD, double[] Pins,string blkname,string layername)
        {
            if (sezione == null)
            { return; }
            if (blkname == "")
            { blkname = "blk2D_sez_" + sezione.numero + "_" + sezione.nome.Replace(" ", ""); }
            vdBlock blksez = VD.ActiveDocument.Blocks.Add(blkname, Pins);
            double[] pi;
            {
                
                double r = 0;
                vdPolyhatch hh = blksez.AddPolyHatch();
                
                
                pi = new double[2];
                // Makes sure a first outer loop exists. If it has fewer than 6 points,
                // imposta_Pline is called to rebuild the outlines, and the method returns if the
                // loop is still empty.
                if (sezione.Pline_ext.Count < 1)
                { sezione.Pline_ext.Add(new List<double[]>()); }
                if (sezione.Pline_ext[0].Count < 6)
                { sezione.imposta_Pline(); }

                if (sezione.Pline_ext.Count < 1)
                { return; }
                if (sezione.Pline_ext[0].Count < 1)
                { return; }
                
                // A single outer loop with no holes is drawn as an outline only; the hatch created
                // above gets no path in this case.
                if (sezione.Pline_ext.Count == 1 && sezione.Pline_int.Count == 0)
                {
                    foreach (List<double[]> pl in sezione.Pline_ext)
                    {
                        if (pl.Count < 1) { continue; }
                        pi = new double[] { pl[0][0], pl[0][1] };
                        if (pl.Count == 1 && pl[0].Length == 3)
                        {
                            pi = new double[] { pl[0][0], pl[0][1] };
                            r = pl[0][2];
                            var cc = blksez.AddCircle(pi, r); if (layername != "") { cc.LayerName = layername; }

                        }
                        else
                        {
                            // A polyline is started at the loop's first point, and pl_from_ListPt
                            // is given the whole loop for it.
                            var pp1 = blksez.AddPolyLine(pi); if (layername != "") { pp1.LayerName = layername; }

                            pl_from_ListPt(pl,pp1);
                        }
                    }
                }
                else
                {
                    // Otherwise each outer loop becomes hatch path flag 0 and each hole flag 16.
                    // Circles enter the hatch as 16 sample points.
                    foreach (List<double[]> pl in sezione.Pline_ext)
                    {
                        if (pl.Count < 1) { continue; }

                        pi = new double[] { pl[0][0], pl[0][1] };
                        if (pl.Count == 1 && pl[0].Length == 3)
                        {
                            pi = new double[] { pl[0][0], pl[0][1] };
                            r = pl[0][2];
                            var cc = blksez.AddCircle(pi, r); if (layername != "") { cc.LayerName = layername; }
                            hh.AddPolyPath(0, cc.GetSamplePoints(16));
                            
                        }
                        else
                        {
                            var pp1 = blksez.AddPolyLine(pi); if (layername != "") { pp1.LayerName = layername; }

                            pl_from_ListPt(pl,pp1 );
                            hh.AddPolyPath(0, pp1.VertexList);
                        }
                    }
                    foreach (List<double[]> pl in sezione.Pline_int)
                    {
                        if (pl.Count < 1) { continue; }

                        pi = new double[] { pl[0][0], pl[0][1] };
                        if (pl.Count == 1 && pl[0].Length == 3)
                        {
                            pi = new double[] { pl[0][0], pl[0][1] };
                            r = pl[0][2];
                            var cc = blksez.AddCircle(pi, r); if (layername != "") { cc.LayerName = layername; }
                            hh.AddPolyPath(16, cc.GetSamplePoints(16));
                        }
                        else
                        {
                            // Hole polylines are closed. Once a polygon hole is added, even-odd
                            // flood fill is set so areas inside holes stay unfilled.
                            var pp1 = blksez.AddPolyLine(pi); pp1.Flag = VdConstPlineFlag.AcPlineClosed;
                            if (layername != "") { pp1.LayerName = layername; }

                            pl_from_ListPt(pl, pp1);
                            hh.AddPolyPath(16, pp1.VertexList);
                            hh.FillMode = VdConstFill.VdFillModeFloodOdd;
                        }
                    }


                    // The layer is applied to the hatch only when one was given, as for every
                    // entity here.
                    if (layername != "")
                    { hh.LayerName = layername; }
                }
            }
            
        }


        /// <summary>
        /// Static twin of disegna_sezione_blk_2 with the same naming, loop rules and hatching.
        /// </summary>
        public static void disegna_sezione_blk(clSezione sezione, AxVDProLib5.AxVDPro VD, double[] Pins, string blkname, string layername)
        {
            if (sezione == null)
            { return; }
            if (blkname == "")
            { blkname = "blk2D_sez_" + sezione.numero + "_" + sezione.nome.Replace(" ", ""); }
            vdBlock blksez = VD.ActiveDocument.Blocks.Add(blkname, Pins);
            double[] pi;
            {

                double r = 0;
                vdPolyhatch hh = blksez.AddPolyHatch();
                

                pi = new double[2];
                // Makes sure a first outer loop exists, rebuilding the outlines through
                // imposta_Pline when it has fewer than 6 points, and stops if it is still empty.
                if (sezione.Pline_ext.Count < 1)
                { sezione.Pline_ext.Add(new List<double[]>()); }
                if (sezione.Pline_ext[0].Count < 6)
                { sezione.imposta_Pline(); }

                if (sezione.Pline_ext.Count < 1)
                { return; }
                if (sezione.Pline_ext[0].Count < 1)
                { return; }
                
                // With one outer loop and no holes, only outlines are drawn and the hatch stays
                // without paths.
                if (sezione.Pline_ext.Count == 1 && sezione.Pline_int.Count == 0)
                {
                    foreach (List<double[]> pl in sezione.Pline_ext)
                    {
                        if (pl.Count < 1) { continue; }
                        pi = new double[] { pl[0][0], pl[0][1] };
                        if (pl.Count == 1 && pl[0].Length == 3)
                        {
                            pi = new double[] { pl[0][0], pl[0][1] };
                            r = pl[0][2];
                            var cc = blksez.AddCircle(pi, r); if (layername != "") { cc.LayerName = layername; }

                        }
                        else
                        {
                            var pp1 = blksez.AddPolyLine(pi); if (layername != "") { pp1.LayerName = layername; }

                            pl_from_ListPt(pl, pp1);
                        }
                    }
                }
                else
                {
                    // Outer loops go into the hatch with flag 0 and holes with flag 16; circles
                    // are sampled at 16 points.
                    foreach (List<double[]> pl in sezione.Pline_ext)
                    {
                        if (pl.Count < 1) { continue; }

                        pi = new double[] { pl[0][0], pl[0][1] };
                        if (pl.Count == 1 && pl[0].Length == 3)
                        {
                            pi = new double[] { pl[0][0], pl[0][1] };
                            r = pl[0][2];
                            var cc = blksez.AddCircle(pi, r); if (layername != "") { cc.LayerName = layername; }
                            hh.AddPolyPath(0, cc.GetSamplePoints(16));

                        }
                        else
                        {
                            var pp1 = blksez.AddPolyLine(pi); if (layername != "") { pp1.LayerName = layername; }

                            pl_from_ListPt(pl, pp1);
                            hh.AddPolyPath(0, pp1.VertexList);
                        }
                    }
                    foreach (List<double[]> pl in sezione.Pline_int)
                    {
                        if (pl.Count < 1) { continue; }

                        pi = new double[] { pl[0][0], pl[0][1] };
                        if (pl.Count == 1 && pl[0].Length == 3)
                        {
                            pi = new double[] { pl[0][0], pl[0][1] };
                            r = pl[0][2];
                            var cc = blksez.AddCircle(pi, r); if (layername != "") { cc.LayerName = layername; }
                            hh.AddPolyPath(16, cc.GetSamplePoints(16));
                        }
                        else
                        {
                            // Holes are closed polylines, and adding one switches the hatch to
                            // even-odd flood fill.
                            var pp1 = blksez.AddPolyLine(pi); pp1.Flag = VdConstPlineFlag.AcPlineClosed;
                            if (layername != "") { pp1.LayerName = layername; }

                            pl_from_ListPt(pl, pp1);
                            hh.AddPolyPath(16, pp1.VertexList);
                            hh.FillMode = VdConstFill.VdFillModeFloodOdd;
                        }
                    }


                    if (layername != "")
                    { hh.LayerName = layername; }
                }
            }

        }
    }
}
