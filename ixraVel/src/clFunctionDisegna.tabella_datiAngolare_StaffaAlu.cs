/*
 * Builds two named CAD blocks that summarise a connection element for a drawing table: one for an
 * angolare, whose section is drawn as an L-shaped profile, and one for a StaffaAlu bracket. Each
 * method deletes and recreates its block in the VD active document. It places each new view or
 * text column to the right of what is already drawn, by reading the block's bounding box and
 * offsetting past its right edge, or below it for the final description. Dimensions go on
 * Layer_quote with the shared DimStyle2/DimStyle3 styles and texts on Layer_testi. Drawing steps
 * sit in a try block whose catch ignores every exception, so a failure ends drawing early and the
 * partly filled block is still returned.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

using VDProLib5;

namespace ixraVel
{
    partial class clFunctionDisegna
    {
        #region disegna_tabella_dati Angolare_std
        /// <summary>
        /// Builds "blk_tabella_datiangolare_std" from left to right: overlapping base rectangles
        /// with their dimensions, then the L profile moved right, then a column of description
        /// lines, and finally a frame 20 units outside the block's bounding box. Every horizontal
        /// step is "current max x + 100", so each part starts 100 right of everything drawn before
        /// it.
        /// </summary>
        public static vdBlock disegna_tabella_datiAngolare_Std(ref clProgetto Progetto, ref clBloccoPiastre angolare,
            ref clBloccoAncoraggio ancoraggio, ref AxVDProLib5.AxVDPro VD)
        {
            double H1_main = Progetto.settings.dxf_text_H1_main; //mm (text height)
            double H2_main = Progetto.settings.dxf_text_H2_main; //mm (text height)
            double H3_main = Progetto.settings.dxf_text_H3_main; //mm (text height)
            double H1_sec = Progetto.settings.dxf_text_H1_sec; //mm (text height)
            double H2_sec = Progetto.settings.dxf_text_H2_sec; //mm (text height)
            double H3_sec = Progetto.settings.dxf_text_H3_sec; //mm (text height)
            // Body text uses the secondary H2 height; line spacing and indents below are all
            // multiples of this value.
            double h = H2_sec;

            vdBlock blk;
            vdText txt;
            vdRect rtg;
            vdDimension dim;
            vdPolyline pline;
            // GetBoundingBox results are read as min x, min y, max x, max y at indexes 0 to 3.
            double[] ExtMax = new double[] { 0, 0, 0, 0, 0, 0 };

            // Horizontal gap between the rectangles, the profile and the text column; it is added
            // to the block's max x each time.
            double Distanza_cassa = 100; // mm
            double[] P1 = { 0, 0, 0 };
            double[] P2 = { 0, 0, 0 };
            double[] P3 = { 0, 0, 0 };
            double[] P4 = { 0, 0, 0 };
            double[] ps = { 0, 0, 0 };
            string txt1;

            //cancella blocco disegno se esiste
            blk = VD.ActiveDocument.Blocks.FindName("blk_tabella_datiangolare_std"); ;
            // Removing any block with the same name first makes each call rebuild the table from
            // scratch instead of adding to an earlier copy.
            if (blk != null)
            {
                VD.ActiveDocument.Blocks.RemoveItem(blk);
            }
            blk = VD.ActiveDocument.Blocks.Add("blk_tabella_datiangolare_std", ps);
            // s is the offset of each dimension line from the measured edge; b later holds the x
            // origin of the next part.
            double s = 30;
            double b = 0;

            // A fresh clPiastra is used only for its default layername, which the plate outlines
            // take.
            clPiastra pias = new clPiastra();
            P1 = new double[2];
            try
            {
                //disegna solo sotto piastre
                rtg = blk.AddRect(ps, angolare.angolare_b, angolare.angolare_s);
                rtg.LayerName = pias.layername;
                rtg = blk.AddRect(ps, angolare.angolare_b, angolare.angolare_L2);
                rtg.LayerName = pias.layername;
                //disegna quote
                P3 = new double[2];
                P3[1] = angolare.angolare_L2;
                P2 = new double[] { P3[0] - s, P3[1] };
                dim = blk.AddDimAligned(ps, P3, P2);
                dim.LayerName = Layer_quote;
                dim.StyleName = DimStyle2.StyleName;
                P3 = new double[2];
                P3[0] = angolare.angolare_b;
                P2 = new double[] { P3[0], P3[1] - s };
                dim = blk.AddDimAligned(ps, P3, P2);
                dim.LayerName = Layer_quote;
                dim.StyleName = DimStyle2.StyleName;

                ExtMax = (double[])blk.GetBoundingBox();
                // Example: if the rectangles and dimensions reach x = 80, the profile is drawn
                // starting at b = 180.
                b = ExtMax[2] + Distanza_cassa;
                // The polyline begins at the origin and is built there, then moved as a whole, so
                // its vertices can be written in local coordinates.
                pline = blk.AddPolyLine(ps);
                //profilo piastra
                P2 = new double[2];
                P2[0] = angolare.angolare_L1;
                P3 = new double[] { P2[0], P2[1] - s };
                pline.AppendVertex(P2);
                P4 = new double[2];
                P4[0] = b + angolare.angolare_L1;
                P1 = new double[2];
                P1[0] = b;
                //disegna quote
                dim = blk.AddDimAligned(P1, P4, P3);
                dim.LayerName = Layer_quote;
                dim.StyleName = DimStyle2.StyleName;

                // The vertices trace the outer L: (L1,0), (L1,s), (s,s), (s,L2), (0,L2) and back
                // to the origin, with s being the thickness angolare_s.
                pline.AppendVertex(new double[] { P2[0], P2[1] + angolare.angolare_s });
                pline.AppendVertex(new double[] { angolare.angolare_s, P2[1] + angolare.angolare_s });
                pline.AppendVertex(new double[] { angolare.angolare_s, angolare.angolare_L2 });
                pline.AppendVertex(new double[] { 0, angolare.angolare_L2 });
                pline.AppendVertex(ps);
                pline.LayerName = pias.layername;
                //sposta al punto base
                pline.Move(ps, new double[] { b, 0 });

                P2 = new double[] { b, angolare.angolare_L2 };
                P3 = new double[] { angolare.angolare_s + b, angolare.angolare_L2 };
                P4 = new double[] { P2[0], P2[1] + s };
                dim = blk.AddDimAligned(P2, P3, P4);
                dim.LayerName = Layer_quote;
                dim.StyleName = DimStyle2.StyleName;

                ExtMax = (double[])blk.GetBoundingBox();
                // The text column starts 100 right of the profile and its dimensions.
                b = ExtMax[2] + Distanza_cassa;
                //scrivi descrizione ---------------------------------------
                //inserisci descrizione testata
                P2 = new double[] { b, ExtMax[3] - 1.5 * h };
                txt = blk.AddText("ANGOLARE STANDARD", P2, H1_sec);
                txt.LayerName = Layer_testi;

                // Each following line drops 1.5 times the previous line height. Value lines are
                // indented 2h and label lines h from the heading's x.
                P1 = new double[] { P2[0] + 2 * h, P2[1] - 1.5 * H1_sec };
                txt1 = "tipo : " + angolare.angolare_tipo;
                txt1 = txt1 + "  -  " + angolare.angolare_descrizione;
                txt = blk.AddText(txt1, P1, h);
                txt.LayerName = Layer_testi;

                P1 = new double[] { P2[0] + 2 * h, P1[1] - 1.5 * h };
                // angolare_disposizione is used as an index into the angolare_disposizioni text
                // array.
                txt1 = "disposizione : " + angolare.angolare_disposizioni[angolare.angolare_disposizione];
                txt = blk.AddText(txt1, P1, h);
                txt.LayerName = Layer_testi;

                P1 = new double[] { P2[0] + 2 * h, P1[1] - 1.5 * h };
                txt1 = "connessione : ";
                // Only the values 0 and 1 add a connection type; any other value leaves just the
                // label.
                if (angolare.angolare_legno_cemento == 0)
                {
                    txt1 = txt1 + "legno - legno";
                }
                if (angolare.angolare_legno_cemento == 1)
                {
                    txt1 = txt1 + "legno - cemento";
                }
                txt = blk.AddText(txt1, P1, h);
                txt.LayerName = Layer_testi;

                P1 = new double[] { P2[0] + h, P1[1] - 1.5 * h };
                txt1 = "connettori lato legno : ";
                txt = blk.AddText(txt1, P1, h);
                txt.LayerName = Layer_testi;

                P1 = new double[] { P2[0] + 2 * h, P1[1] - 1.5 * h };
                // The connector counts are stored as pairs per nailing mode at index
                // 2·chiodatura_totale and 2·chiodatura_totale + 1. Example: with chiodatura_totale
                // = 1, wood-to-concrete shows entry 2, and wood-to-wood shows "entry 2 + entry 3".
                txt1 = angolare.angolare_connettori[angolare.angolare_connettore];
                if (angolare.angolare_legno_cemento == 1)
                {
                    txt1 = txt1 + " (num. " + angolare.angolare_connettori_numero[2 * angolare.angolare_chiodatura_totale].ToString() +
                       " x angolare)";
                }
                if (angolare.angolare_legno_cemento == 0)
                {
                    txt1 = txt1 + " (num. " + angolare.angolare_connettori_numero[2 * angolare.angolare_chiodatura_totale].ToString() +
                        " + " + angolare.angolare_connettori_numero[1 + 2 * angolare.angolare_chiodatura_totale].ToString() + " x angolare)";
                }
                txt = blk.AddText(txt1, P1, h);
                txt.LayerName = Layer_testi;

                P1 = new double[] { P2[0] + 2 * h, P1[1] - 1.5 * h };
                txt1 = " chiodatura : ";
                // As with the connection type, only 0 and 1 produce a nailing word.
                if (angolare.angolare_chiodatura_totale == 0)
                {
                    txt1 = txt1 + "parziale";
                }
                if (angolare.angolare_chiodatura_totale == 1)
                {
                    txt1 = txt1 + "totale";
                }
                txt = blk.AddText(txt1, P1, h);
                txt.LayerName = Layer_testi;

                // The anchor line appears only for wood-to-concrete connections that have an
                // ancoraggio object.
                if (angolare.angolare_legno_cemento == 1 && ancoraggio != null)// steso 20 04 2020
                {
                    P1 = new double[] { P2[0] + h, P1[1] - 1.5 * h };
                    txt1 = "ancoraggi : " + ancoraggio.descrizione + " (num. " + ancoraggio.tirafondi_numero.ToString() + ")";
                    // When tirafondo.ancoraggio_tipo is 0, the generic description is replaced by
                    // diameter and length, e.g. d = 12 and L = 150 give "M12x150".
                    if (ancoraggio.tirafondo.ancoraggio_tipo == 0)
                    {
                        txt1 = " ancoraggi : " + ancoraggio.tirafondo.ancorante_descr + " M" + ancoraggio.tirafondo.d.ToString() +
                            "x" + ancoraggio.tirafondo.L.ToString() +
                            " (num. " + ancoraggio.tirafondi_numero.ToString() + ")";
                    }
                    txt = blk.AddText(txt1, P1, h);
                    txt.LayerName = Layer_testi;
                }
                // The two prescription lines are written only when angolare_prescrizioni differs
                // from the empty string.
                if (angolare.angolare_prescrizioni != "")
                {
                    P1 = new double[] { P2[0] + h, P1[1] - 1.5 * h };
                    txt1 = "prescrizioni : ";
                    txt = blk.AddText(txt1, P1, h);
                    txt.LayerName = Layer_testi;

                    P1 = new double[] { P2[0] + 2 * h, P1[1] - 1.5 * h };
                    txt1 = angolare.angolare_prescrizioni;
                    txt = blk.AddText(txt1, P1, h);
                    txt.LayerName = Layer_testi;
                }


                //fine scrittura descrizione -------------------------
            }
            catch (Exception)
            {
            }
            //25 04 2020
            layer_imposta("linee_costruzione", ref VD);
            // The frame is taken from the bounding box after the try block, so it encloses
            // whatever was drawn even if drawing stopped early.
            ExtMax = (double[])blk.GetBoundingBox();
            double extra = 20;
            P1 = new double[] { ExtMax[0] - extra, ExtMax[1] - extra };
            P2 = new double[] { ExtMax[2] + extra, ExtMax[3] + extra };
            // Rectangle from the padded lower-left corner, sized by the padded width and height,
            // so it stands 20 units outside the content on every side.
            rtg = blk.AddRect(P1, (P2[0] - P1[0]), (P2[1] - P1[1]));

            //cambia layer ...0
            layer_imposta("0", ref VD);
           //cambia penwidth 
            foreach (vdFigure fg in VD.ActiveDocument.Entities)
            {
                // The pen width is applied to every figure in the document's entity list, not to
                // the block's own entities.
                fg.PenWidth = PenWidth;
            }

            // The block is only defined in the document here; it is returned for the caller to
            // use.
            return blk;
        }//fine disegna tabella angolare standard
        #endregion

        //__________________________________________________
        //__________________________________________________
        //__________________________________________________
        #region Disegna Tabella staffa StaffaAlu_Std
        public static vdBlock disegna_tabella_StaffaAlu_Std(ref clProgetto Progetto, ref clBloccoPiastre bloccoP,
            ref clStaffaAlu staffa, ref clUnione unione, ref AxVDProLib5.AxVDPro VD, double scala_dis)
        {
            // Builds "blk_tabella_staffa_std" from a front section (base plate with the wing drawn
            // as a rectangle), a closed section polyline below it, and two overlapping side views
            // placed to its right. It then writes the description underneath. Plate geometry is
            // scaled by scala_dis, so every dimension's text is overwritten with its real length.
            double H1_main = Progetto.settings.dxf_text_H1_main; //mm (text height)
            double H2_main = Progetto.settings.dxf_text_H2_main; //mm (text height)
            double H3_main = Progetto.settings.dxf_text_H3_main; //mm (text height)
            double H1_sec = Progetto.settings.dxf_text_H1_sec; //mm (text height)
            double H2_sec = Progetto.settings.dxf_text_H2_sec; //mm (text height)
            double H3_sec = Progetto.settings.dxf_text_H3_sec; //mm (text height)
            double h = H2_sec;

            vdBlock blk, blk1;
            vdInsert ins;
            vdText txt;
            vdRect rtg;
            vdDimension dim;
            vdPolyline pline;
            vdBlock vdins;

            double[] ExtMax = new double[] { 0, 0, 0, 0, 0, 0 };
            //vd blocco def
            vdBlock b1;
            // Side-view helper block that carries the hole lines, hole dimensions and the no-holes
            // note; it is drawn over the plain side view b1.
            vdBlock blocco_inserti = null;
            int k = 0;   // steso 25 02 2020

            // Set to true here and again before the side view, so both side-view blocks are always
            // filled.
            bool opzione_blocco = true;

            double[] P1 = { 0, 0, 0 };
            double[] P2 = { 0, 0, 0 };
            double[] P3 = { 0, 0, 0 };
            double[] P4 = { 0, 0, 0 };
            double[] ps = { 0, 0, 0 };
            string txt1;
            int dens = 0;

            //cancella blocco disegno se esiste
            blk = VD.ActiveDocument.Blocks.FindName("blk_tabella_staffa_std"); ;
            if (blk != null)
            {
                VD.ActiveDocument.Blocks.RemoveItem(blk);
            }
            // The named block is recreated before the staffa null check, so a null staffa still
            // leaves an empty block of this name in the document.
            blk = VD.ActiveDocument.Blocks.Add("blk_tabella_staffa_std", ps);

            int numero_file_long;
            int numero_file_trasv;
            // Offset of dimension lines from the measured edges; in the side views it is
            // multiplied by scala_dis.
            double Distanza_cassa = 30;  // mm distanza da altezza blocco piastre
            double distanza_blocchi = 50;   //mm distanza tra le due viste
            // A non-positive scale becomes 1, which keeps the DimLength / scala_dis divisions
            // below finite.
            if (scala_dis <= 0) scala_dis = 1;

            //cerca clPiastra pias
            clPiastra pias = new clPiastra();
            clPiastra pias2;

            if (staffa == null) return null;
            //altrimenti disegna tabella standard
            if (bloccoP == null) bloccoP = new clBloccoPiastre();
            // With fewer than two plates, StaffaAlu_imposta_piastre is asked to set them up. Plate
            // 0 is used as the base and plate 1 as the wing.
            if (bloccoP.piastre.Count < 2)
            {
                clFunctionsGen.StaffaAlu_imposta_piastre(ref VD, ref bloccoP, true);
            }
            // These indexes are read before the try block, so an exception here is not caught by
            // it and reaches the caller.
            pias = bloccoP.piastre[0];
            pias2 = bloccoP.piastre[1];

            P1 = new double[2];
            try
            {
                //drawblocchi  ===========sezione XY------------
                vdins = VD.ActiveDocument.Blocks.Add("blk_staffa_XY", ps);
                //disegna blocco sezione
                blk1 = VD.ActiveDocument.Blocks.Add("blkTabPiastraBase", ps);
                //inserisci blocco piastra front
                //disegna blocco piastra base
                P1[0] = 0 * pias.Pins[0] * scala_dis;
                P1[1] = 0 * pias.Pins[1] * scala_dis;
                P2 = new double[] { P1[0], P1[1] };
                // The base plate's front 2D block is inserted at the origin at drawing scale, on
                // the wing plate's layer.
                ins = blk1.InsertBlock(P2, pias.blk2D_name_front, scala_dis, scala_dis, 0);
                ins.LayerName = pias2.layername;
                ins.Invalidate();
                //inserisci ala

                P1[0] = (pias2.Pins[0] + pias.b / 2 - pias2.s / 2) * scala_dis;
                P1[1] = 0 * (pias2.Pins[1]) * scala_dis;
                P4 = new double[] { P1[0], P1[1] };
                rtg = blk1.AddRect(P4, pias2.s * scala_dis, pias2.h * scala_dis);
                rtg.LayerName = pias.layername;
                //disegna dim
                P1 = new double[] { P2[0], P2[1] };
                P3 = new double[] { P1[0] + pias.b * scala_dis, P1[1] };
                P4 = new double[] { P3[0], P3[1] - Distanza_cassa };
                // This changes the shared DimStyle2 text height, which affects every later
                // dimension that uses this style.
                DimStyle2.TextHeight = 10;
                dim = blk1.AddDimAligned(P1, P3, P4);
                dim.StyleName = DimStyle2.StyleName;
                dim.LayerName = Layer_quote;
                // The drawn length is scaled, so dividing by scala_dis gives back millimetres.
                // Example: b = 200 at scale 0.5 is drawn 100 long and labelled "200".
                dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();
                P1 = new double[] { P2[0], P2[1] };
                P3 = new double[] { P1[0], P1[1] + pias.h * scala_dis };
                P4 = new double[] { P3[0] - Distanza_cassa, P3[1] };
                dim = blk1.AddDimAligned(P1, P3, P4);
                dim.StyleName = DimStyle2.StyleName;
                dim.LayerName = Layer_quote;
                dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();

                P1 = new double[] { P2[0] + scala_dis * (pias.b - pias2.s) / 2, P2[1] + scala_dis * pias2.h / 2 };
                P3 = new double[] { P1[0] + scala_dis * (pias2.s), P1[1] };
                P4 = new double[] { P3[0], P3[1] };

                //inserisci il blocco nel blocco 
                ExtMax = (double[])blk.GetBoundingBox();
                P2[0] = ExtMax[0];
                P2[1] = ExtMax[1];
                ExtMax = (double[])blk1.GetBoundingBox();// 08 10 2018
                P3[0] = ExtMax[2];
                P3[1] = ExtMax[3];
                P1 = new double[] { 0, P2[1] - P3[1] - (distanza_blocchi * scala_dis) };
                P1 = new double[2];
                // The section block is inserted at the origin of blk, which is still empty at this
                // point.
                ins = blk.InsertBlock(P1, blk1.Name, 1, 1, 0);// steso 19 03 2020
                ins.Explode(false);
                ins.Invalidate();
                blk1.Erase();

                //agg sezione 
                double[,] vertici_pline_sezione = clFunctionsGen.staffa_vertex_sezione(ref bloccoP, ps, 0);
                if (vertici_pline_sezione != null)
                {
                    ExtMax = (double[])blk.GetBoundingBox();
                    P2[0] = ExtMax[0];
                    P2[1] = ExtMax[1];
                    // The section is centred at half the base width and set 50·scala_dis below the
                    // lowest point drawn so far.
                    P1 = new double[] { pias.b / 2 * scala_dis, P2[1] - distanza_blocchi * scala_dis };
                    pline = blk.AddPolyLine(vertici_pline_sezione);
                    pline.Flag = VdConstPlineFlag.VdPLINECLOSED;
                    // The outline is rotated by PI about the origin before the move, so it is
                    // turned half a turn and then shifted to its place under the front view.
                    pline.Rotate(ps, PI);// 08 10 2018
                    pline.Move(ps, P1);
                    pline.LayerName = pias.layername;
                }
                //  Disegna vista laterale-------------------------
                opzione_blocco = true;
                // b1 takes the plate outlines and overall dimensions, while blocco_inserti repeats
                // the same outlines and adds the holes; both are later placed at the same x.
                b1 = VD.ActiveDocument.Blocks.Add("blkTabPiastraAttacco2", ps);//no campiture
                blocco_inserti = VD.ActiveDocument.Blocks.Add("blkTabPiastraAttacco", ps);
                //disegna blocco piastra base
                P1 = new double[2];
                P1[0] = 0;
                P1[1] = 0;
                // In the side view the base plate appears as a rectangle of its thickness s by
                // height h, with the wing's front block starting at x = s.
                rtg = b1.AddRect(P1, pias.s * scala_dis, pias.h * scala_dis);
                rtg.LayerName = pias.layername;
                if (opzione_blocco)
                {
                    rtg = blocco_inserti.AddRect(P1, pias.s * scala_dis, pias.h * scala_dis);
                    rtg.LayerName = pias.layername;
                }
                //inserisci ala*****************************************************
                P1 = new double[] { pias.s * scala_dis, 0.0 };
                ins = b1.InsertBlock(P1, pias2.blk2D_name_front, scala_dis, scala_dis, 0);
                ins.LayerName = pias2.layername;
                ins.Invalidate();
                if (opzione_blocco)
                {
                    ins = blocco_inserti.InsertBlock(P1, pias2.blk2D_name_front, scala_dis, scala_dis, 0);
                    ins.LayerName = pias2.layername;
                    ins.Invalidate();
                }

                //disegna dim
                P1 = new double[2];
                P2 = new double[2];
                P2[0] = scala_dis * pias.s;
                P3 = new double[2];
                P3[0] = P2[0];
                P3[1] = P2[1] - scala_dis * Distanza_cassa;
                dim = b1.AddDimAligned(P1, P2, P3);
                dim.StyleName = DimStyle2.StyleName;
                dim.LayerName = Layer_quote;
                dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();

                P1 = new double[2];
                P1[0] = scala_dis * (pias.s + pias2.b);
                // Same baseline, from the wing's far end back to x = s, giving the wing length
                // pias2.b.
                dim = b1.AddDimAligned(P1, P2, P3);
                dim.StyleName = DimStyle2.StyleName;
                dim.LayerName = Layer_quote;
                dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();

                P1 = new double[2];
                P1[1] = scala_dis * pias.h;
                P2 = new double[2];
                P2[0] = scala_dis * (pias.s + pias2.b);
                P2[1] = P1[1];
                P3 = new double[2];
                P3[0] = P2[0];
                P3[1] = P2[1] + scala_dis * Distanza_cassa;
                // Overall length s + b along the top edge, placed above with DimStyle3.
                dim = b1.AddDimAligned(P1, P2, P3);
                dim.StyleName = DimStyle3.StyleName;
                dim.LayerName = Layer_quote;
                dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();

                P1 = new double[2];
                P1[0] = P2[0];
                P3 = new double[2];
                P3[0] = P2[0] + scala_dis * Distanza_cassa;
                P3[1] = P2[1];
                // Vertical dimension of the wing's height at its far end, placed to the right.
                dim = b1.AddDimAligned(P1, P2, P3);
                dim.StyleName = DimStyle2.StyleName;
                dim.LayerName = Layer_quote;
                dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();

                clForatura foratura = null;
                // Only the first drilling of the wing plate is drawn. Without one, an empty
                // clForatura keeps the hole count at zero, so the hole section is skipped.
                if (pias2.Forature.Count > 0) foratura = pias2.Forature[0];
                if (foratura == null) foratura = new clForatura();
                //disegna forature
                if (foratura.Fori.Count > 0)
                {
                    // Wing corners in side-view coordinates: start at x = s, end at x = s + b on
                    // the base line, and the top of the far end at height h.
                    double[] ala_inizio = new double[] { scala_dis * pias.s, 0 };
                    double[] ala_fine = new double[] { scala_dis * (pias.s + pias2.b), 0 };
                    double[] ala_vertice = new double[] { ala_fine[0], scala_dis * pias2.h };
                    double[] foro = new double[] { scala_dis * (foratura.Fori[0].Pin[0] + pias.s),
                        scala_dis * foratura.Fori[0].Pin[1] };
                    double interasse_long = foratura.passo_long;
                    double interasse_trasv = foratura.passo_trasv;
                    numero_file_long = foratura.numero_file_long;
                    numero_file_trasv = foratura.numero_file_trasv;

                    k = 1;
                    double x1 = foro[1];
                    double x2 = x1;
                    // x3 is the distance from the first hole to the wing end, less the span of
                    // numero_file_trasv - 1 spacings of passo_long, all in drawing units.
                    double x3 = scala_dis * (pias2.b - (numero_file_trasv - 1) * interasse_long + pias.s) - foro[0];
                    P4 = new double[] { scala_dis * foratura.Fori[0].Pin[0], scala_dis * foratura.Fori[0].Pin[1] };
                    // The helper returns a block of hole lines or null. A returned block is
                    // inserted at the wing start, exploded into blocco_inserti and erased.
                    vdins = disegna_blk_linee_foratura(ref VD, ref foratura, P4, new double[] { x2, x3, x1, 0 }, 0.2,
                            "", "", 0, 0, numero_file_trasv, interasse_long, interasse_trasv,
                            numero_file_long, PI / 2);
                    if (vdins != null)
                    {
                        P1 = new double[2];
                        P1[0] = ala_inizio[0];
                        P1[1] = ala_inizio[1];
                        ins = blocco_inserti.InsertBlock(P1, vdins.Name, 1, 1, 0);
                        ins.Explode(false);
                        ins.Invalidate();
                        vdins.Erase();
                    }
                    //quote longitudinali fori
                    P1 = new double[] { foro[0], 0 };
                    P3 = new double[] { foro[0], foro[1] - scala_dis * Distanza_cassa };
                    // Chain of horizontal dimensions under the wing: wing start to first hole, one
                    // passo_long per further hole row, then last hole to wing end. Example: 3
                    // rows, spacing 40, first hole at 25 from the start give 25, 40, 40 and the
                    // remainder.
                    dim = blocco_inserti.AddDimAligned(ala_inizio, P1, P3);
                    dim.StyleName = DimStyle2.StyleName;
                    dim.LayerName = Layer_quote;
                    dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();
                    // With numero_file_trasv at 1 or less the loop adds nothing, and the closing
                    // dimension runs from the first hole to the wing end.
                    for (k = 1; k < numero_file_trasv; k++)
                    {
                        P2 = new double[] { P1[0] + interasse_long * scala_dis, 0 };
                        P3 = new double[] { P2[0], P2[1] - scala_dis * Distanza_cassa };
                        dim = blocco_inserti.AddDimAligned(P1, P2, P3);
                        dim.StyleName = DimStyle2.StyleName;
                        dim.LayerName = Layer_quote;
                        dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();

                        P1 = new double[] { P2[0], 0 };
                    }
                    dim = blocco_inserti.AddDimAligned(P1, ala_fine, P3);
                    dim.StyleName = DimStyle2.StyleName;
                    dim.LayerName = Layer_quote;
                    dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();

                    //quote trasversali fori
                    P1 = new double[] { ala_fine[0], foro[1] };
                    P2 = new double[] { ala_fine[0], foro[1] };
                    P3 = new double[] { P1[0] + scala_dis * Distanza_cassa, P1[1] };
                    // Vertical chain at the wing end: base to first hole height, one passo_trasv
                    // per further row, then last row to the wing top.
                    dim = blocco_inserti.AddDimAligned(ala_fine, P2, P3);
                    dim.StyleName = DimStyle2.StyleName;
                    dim.LayerName = Layer_quote;
                    dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();
                    for (k = 1; k < numero_file_long; k++)
                    {
                        P1 = new double[] { P2[0], P2[1] + interasse_trasv * scala_dis };
                        // The dimension line position keeps its x and follows the current row's
                        // height.
                        P3 = new double[] { P3[0], P2[1] };
                        dim = blocco_inserti.AddDimAligned(P1, P2, P3);
                        dim.StyleName = DimStyle2.StyleName;
                        dim.LayerName = Layer_quote;
                        dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();

                        P2 = new double[] { P2[0], P1[1] };
                    }
                    dim = blocco_inserti.AddDimAligned(P1, ala_vertice, P3);
                    dim.StyleName = DimStyle2.StyleName;
                    dim.LayerName = Layer_quote;
                    dim.dimText = Math.Round(dim.DimLength / scala_dis, 0).ToString();
                }

                //nota per staffe senza fori
                if (staffa.ntipo < 3 && staffa.tipo.Contains("senza fori"))
                {
                    ExtMax = (double[])blocco_inserti.GetBoundingBox();
                    P1 = new double[] { ExtMax[0], ExtMax[1] - 2 * H3_sec };
                    txt1 = "Nota: fori realizzati in fase";
                    txt = blocco_inserti.AddText(txt1, P1, H3_sec);
                    txt.LayerName = Layer_testi;

                    P1 = new double[] { P1[0], P1[1] - 1.5 * H3_sec };
                    txt1 = "di montaggio mediante spinotti";
                    txt = blocco_inserti.AddText(txt1, P1, H3_sec);
                    txt.LayerName = Layer_testi;

                    P1 = new double[] { P1[0], P1[1] - 1.5 * H3_sec };
                    txt1 = "autoforanti";
                    txt = blocco_inserti.AddText(txt1, P1, H3_sec);
                    txt.LayerName = Layer_testi;
                }

                //inserisci le viste laterali accanto alla sezione
                ExtMax = (double[])blk.GetBoundingBox();
                P2 = (double[])b1.GetBoundingBox();
                P1 = new double[2];
                // Places b1 so that its left edge sits 50·scala_dis right of blk's right edge.
                // Example: blk max x 300, b1 min x -30, scale 1 give an insertion x of 380 and a
                // left edge at 350.
                P1[0] = ExtMax[2] - P2[0] + distanza_blocchi * scala_dis;
                ins = blk.InsertBlock(P1, b1.Name, 1, 1, 0);
                ins.Explode(false);
                ins.Invalidate();
                b1.Erase();
                if (opzione_blocco)
                {
                    ExtMax = (double[])blk.GetBoundingBox();
                    P2 = (double[])blocco_inserti.GetBoundingBox();
                    P1 = new double[2];
                    // blocco_inserti has the same outlines as b1, so the same formula, with blk's
                    // updated right edge, puts it alongside b1.
                    P1[0] = ExtMax[2] - P2[0] + distanza_blocchi * scala_dis;
                    ins = blk.InsertBlock(P1, blocco_inserti.Name, 1, 1, 0);
                    ins.Explode(false);
                    ins.Invalidate();
                }
                // The blocco_inserti definition is erased whether or not it was inserted.
                blocco_inserti.Erase();

                //20 11 2019
                ExtMax = (double[])blk.GetBoundingBox();
                // The description starts at the block's left edge, 2h below the lowest point of
                // all views.
                P1 = new double[] { ExtMax[0], ExtMax[1] - 2 * h };
                txt1 = staffa.descrizione;
                txt = blk.AddText(txt1, P1, h);
                txt.LayerName = Layer_testi;

                P1 = new double[] { P1[0], P1[1] - 1.5 * h };
                txt1 = "produttore : " + staffa.produttore;
                txt = blk.AddText(txt1, P1, h);
                txt.LayerName = Layer_testi;

                P1 = new double[] { P1[0], P1[1] - 1.5 * h };
                // Bracket-to-beam connection line: element count of the spinotto followed by its
                // description.
                txt1 = "conn. trave portata: n. " + staffa.spinotto.numero_elementi.ToString() + " " + staffa.spinotto.descrizione ;
                txt = blk.AddText(txt1, P1, h);
                txt.LayerName = Layer_testi;

                //20 11 2019
                if (staffa.tipo_collegamento == 0)
                {
                    P1 = new double[] { P1[0], P1[1] - 1.5 * h };
                    txt1 = staffa.connettore_ala.descrizione;
                    dens = staffa.connettore_ala.numero_elementi;
                    txt1 = "conn. trave portante : n. " + dens.ToString() + " " + txt1 + " (chiodatura ";

                    if (staffa.chiodatura == 0)
                    {
                        txt1 = txt1 + "parziale)";
                    }
                    if (staffa.chiodatura == 1)
                    {
                        txt1 = txt1 + "totale)";
                    }
                    txt = blk.AddText(txt1, P1, h);
                    txt.LayerName = Layer_testi;
                }
                //20 11 2019
                if (staffa.tipo_collegamento == 1)
                {
                    P1 = new double[] { P1[0], P1[1] - 1.5 * h };
                    txt1 = staffa.ancorante.descrizione;
                    // The anchor count is read from ancoranti_num at the ancorante_tipo index.
                    dens = staffa.ancoranti_num[staffa.ancorante_tipo];
                    txt1 = "ancoraggi c.a. : n. " + dens.ToString() + " " + txt1 ;
                    txt = blk.AddText(txt1, P1, h);
                    txt.LayerName = Layer_testi;
                }
                //prescrizioni
                P1 = new double[] { P1[0], P1[1] - 2 * h };
                txt1 = "Per istruzioni su montaggio e disposizione chiodatura";
                txt = blk.AddText(txt1, P1, h);
                txt.LayerName = Layer_testi;

                P1 = new double[] { P1[0], P1[1] - 1.5 * h };
                txt1 = "e ancoraggi vedi scheda produttore";
                txt = blk.AddText(txt1, P1, h);
                txt.LayerName = Layer_testi;

                //fine scrittura descrizione -------------------------
            }
            catch (Exception)
            {
            }
            //25 04 2020
            layer_imposta("linee_costruzione", ref VD);
            // The bounding box padded by 20 on each side is computed here, between the two
            // layer_imposta calls.
            ExtMax = (double[])blk.GetBoundingBox();
            double extra = 20;
            P1 = new double[] { ExtMax[0] - extra, ExtMax[1] - extra };
            P2 = new double[] { ExtMax[2] + extra, ExtMax[3] + extra };

            //cambia layer ...0
            layer_imposta("0", ref VD);
           //cambia penwidth 
            foreach (vdFigure fg in VD.ActiveDocument.Entities)
            {
                // As in the angolare table, the pen width is reset on the document's entities, not
                // on the block contents.
                fg.PenWidth = PenWidth;
            }

            // Returns the rebuilt block definition; staffa == null is the only case that returns
            // null.
            return blk;
        }//fine disegna tabella staffa standard
        #endregion
    }
}
