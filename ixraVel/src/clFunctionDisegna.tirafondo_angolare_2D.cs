/*
 * Builds CAD blocks for anchor bolts and angle brackets in the active VDPro document, plus two
 * helpers that add polyline arcs and diameter callouts. Each drawing method first erases any block
 * with the target name and then adds a new one at the origin, so calling it again replaces the old
 * geometry instead of stacking on it. The bolt routine fills a side-view block, which it returns,
 * and a separate top-view block that is reachable only by name. The bracket routine first makes
 * sure the element's plate list holds the right plates, drawing each plate's own blocks. It then
 * inserts those plate blocks into front, side, top and dimensioned blocks, exploding them there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using VDProLib5;
using AxVDProLib5;
using System.Xml.Serialization;

namespace ixraVel
{
    partial class clFunctionDisegna
    {
        /// <summary>
        /// funzione che disegna un tirafondo caricato da xml 2
        /// </summary>
        static public vdBlock disegna_tirafondo_blk2D(clTirafondo tirafondo, ref AxVDPro VD,bool dettaglio,bool basse)
        {
            // Builds the side view of the bolt from its diameter d, total length L and projection
            // Lsvett above the bearing face, adding a nut, washer or plate according to
            // ancoraggio_tipo. It also rebuilds the hexagon top view, and returns only the
            // side-view block.
            vdBlock blk;
            vdRect rec;
            vdPolyline pl;
            vdInsert ins;
            vdLine line;
            double[] p = { 0, 0 }, P0 = { 0, 0, 0 }, p1,p2,Pend;
            double rif = 0;
            double uncino_r = 0;
            double d2;
            string blkname;


            // The bolt's layer is created on first use, so the later ActiveLayer assignment and
            // LayerName settings always refer to an existing layer.
            if(VD.ActiveDocument.Layers.FindName(tirafondo.layername) == null)
            {
                crea_Layer(tirafondo.layername, tirafondo.layername, "", ref VD);
            }

            //forzo il layer attivo come layer default
            VD.ActiveDocument.ActiveLayer = tirafondo.layername;


            vdLayer lay = VD.ActiveDocument.Layers.FindName(tirafondo.layername);


            //nome del blocco
            blkname = tirafondo.blk2Dname;
            // Only the side-view block name depends on the detail flag; the top view further down
            // always uses blk2Dname_top.
            if(dettaglio)
            {
                blkname = tirafondo.blk2D_dettaglio;
            }

            d2 = tirafondo.d / 2;

            if(tirafondo.ancoraggio_tipo== 1)
            {
                d2 = tirafondo.d / 2;
            }

            rif = tirafondo.L;




            // Erasing before Add means a second call with the same name replaces the block rather
            // than failing or duplicating it.
            blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null) blk.Erase();
            blk = VD.ActiveDocument.Blocks.Add(blkname, P0);

            //punto di riferimento (in alto) a sx
            p1 = new double[] { -tirafondo.d / 2, tirafondo.Lsvett };
            // The outline starts with the top edge of the rod at y = Lsvett, d wide and centred on
            // x = 0.
            p2 = new double[] { tirafondo.d / 2, p1[1] };


            double[,] pts = { { p1[0], p1[1] }, { p2[0], p2[1] } };
            pl = blk.AddPolyLine(pts);


            //tratto che sale
            p1 = new double[] { tirafondo.d / 2 , tirafondo.Lsvett - tirafondo.L };

            // Right edge runs down to y = Lsvett − L; for anchors without a hook the next vertex
            // added after this branch closes a plain d × L rectangle.
            pl.AppendVertex(p1);



            //curvatura a L 
            if (tirafondo.ancoraggio_tipo == 1)
            {
                uncino_r =tirafondo.uncino_r;
                // A zero or negative bend radius is read as a multiple of d: uncino_r = −4 with d
                // = 20 gives 80, while 0 stays 0.
                if (uncino_r <= 0) uncino_r = -uncino_r * tirafondo.d;
                // Inner hook edge: it reaches x = 2r − d/2, so the half circle from x = d/2 to
                // that point has its centre at x = r and radius r − d/2 (70 for r = 80, d = 20).
                p1[0] += 2 * uncino_r - tirafondo.d;
                pl.AppendVertex(p1);

                p1[1] += tirafondo.uncino_L1;
                pl.AppendVertex(p1);

                p1[0] += tirafondo.d;
                pl.AppendVertex(p1);

                p1[1] -= tirafondo.uncino_L1;
                pl.AppendVertex(p1);

                // Returns to x = −d/2, making the outer edge a chord of 2r + d (radius r + d/2,
                // same centre x = r); the BulgeList that follows puts bulge 1 (tan 45°, a half
                // circle) on the segment from vertex 2 and −1 on the segment from vertex 6,
                // turning the two horizontal chords into concentric arcs of opposite direction.
                p1[0] += -tirafondo.d - 2 * uncino_r;
                pl.AppendVertex(p1);

                //curvatura
                pl.BulgeList = new double[] { 0, 0, Math.Tan(PI / 4), 0, 0, 0, -Math.Tan(PI / 4), 0 };
            }

            // After the hook p1 is already at −d/2, so this repeats the last vertex; for a
            // straight rod it is the bottom-left corner.
            p1[0] = -tirafondo.d / 2;
            pl.AppendVertex(p1);

            // Closing joins the last vertex back to the top-left corner at (−d/2, Lsvett).
            pl.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;

            //dado tirafondo
            if (tirafondo.ancoraggio_tipo == 0)
            {
                // Washer and nut sit on the bearing face (y = 0), under the rod end at Lsvett.
                p[0] = 0;
                p[1] = 0;

                //rondelle
                if (tirafondo.rondella.esiste == 1)
                {
                    // The washer rectangle is centred on the rod axis, from y = 0 up to its
                    // thickness H.
                    p[0] = -tirafondo.rondella.dext / 2;
                    rec = blk.AddRect(p, tirafondo.rondella.dext, tirafondo.rondella.H);
                    rec.LayerName = tirafondo.layername;
                    // Raising p by the washer thickness stacks the nut on top of the washer
                    // instead of overlapping it.
                    p[1] += tirafondo.rondella.H;
                }

                //dado tirafondo
                p[0] = 0;
                // If the nut insertion throws, the error is swallowed and the block is returned
                // without a nut.
                try
                {
                    rif = 0*PI;
                    // The library nut block is scaled by d on both axes and not rotated.
                    ins = blk.InsertBlock(new double[] { 0, p[1] }, libblk_dado_std_d1_name, tirafondo.d, tirafondo.d, rif);
                    ins.Invalidate();
                }
                catch
                {
                }

            }





            //roseta
            if (tirafondo.ancoraggio_tipo == 2)
            {
                p[0] = -tirafondo.rosetta.dext / 2;
                // The plate sits one diameter above the rod's lower end (Lsvett − L).
                p[1] = -tirafondo.L + tirafondo.Lsvett+ tirafondo.d;

                rec = blk.AddRect(p, tirafondo.rosetta.dext, tirafondo.rosetta.H);
                rec.LayerName = tirafondo.layername;

                //dado tirafondo
                p[0] = 0;
                
                try
                {
                    // The nut is rotated a half turn about the origin and then moved to the plate
                    // corner height, so it is flipped compared with the nut of type 0.
                    rif = 1* PI;
                    ins = blk.InsertBlock(P0, libblk_dado_std_d1_name, tirafondo.d, tirafondo.d, rif);
                    ins.Invalidate();
                    ins.Move(P0, p);
                }
                catch
                {
                }

            }


            //linea asse
            if (basse)
            {
                // The axis uses the vertical extent of the bounding box (min y and max y), extended
                // by 10 units at each end, for a vertical line at x = 0.
                Pend = (double[])blk.GetBoundingBox();
                p1 = new double[] { 0, Pend[1] - 10, 0 };
                p2 = new double[] { 0, Pend[3] + 10, 0 };

                line = blk.AddLine(p1, p2);
                // Centre-line pen with a line type scale of 2 so the dash pattern shows on the
                // short axis line.
                line.PenStyle = VdConstPen.VD_STYLE_CENTER;
                line.LineTypeScale = 2;
            }




            //disegna il top
            {
                double cf, rf, t;

                cf = 0;
                rf = 0.75;

                // The circle of the top view has radius 0.75·d; for d = 20 that is 15.
                rf = (tirafondo.d*rf);
                // Any block with the same name is erased first, so redrawing the bolt starts from
                // an empty block.
                vdBlock blk_top = VD.ActiveDocument.Blocks.FindName(tirafondo.blk2Dname_top);
                if (blk_top != null) blk_top.Erase();
                // This block is not returned; callers have to look it up as blk2Dname_top, and it
                // is rebuilt on every call whatever the detail flag.
                blk_top = VD.ActiveDocument.Blocks.Add(tirafondo.blk2Dname_top, P0);

                blk_top.AddCircle(P0, rf);
                t = 0;

                // Circumradius rf / cos 30° puts the hexagon's flats tangent to the circle: rf =
                // 15 gives a vertex distance of about 17.32.
                cf = rf / Math.Cos(30*PI/180);

                // Six vertices at 60° steps starting at angle 0; the first polyline takes two,
                // then four more are appended.
                p1 = clFunctionsGen.geomPolar(P0, t, cf);

                t = t + PI / 3;
                p2 = clFunctionsGen.geomPolar(P0, t, cf);

                pts = new double[,] { { p1[0], p1[1] }, { p2[0], p2[1] } };
                pl = blk_top.AddPolyLine(pts);

                t = t + PI / 3;
                p2 = clFunctionsGen.geomPolar(P0, t, cf);
                pl.AppendVertex(p2);

                t = t + PI / 3;
                p2 = clFunctionsGen.geomPolar(P0, t, cf);
                pl.AppendVertex(p2);

                t = t + PI / 3;
                p2 = clFunctionsGen.geomPolar(P0, t, cf);
                pl.AppendVertex(p2);

                t = t + PI / 3;
                p2 = clFunctionsGen.geomPolar(P0, t, cf);
                pl.AppendVertex(p2);

                pl.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;

                if (tirafondo.rondella.esiste == 1)
                {
                    // The washer outline is added only when a washer exists, as a circle of radius
                    // dext/2 around the nut.
                    blk_top.AddCircle(P0, tirafondo.rondella.dext / 2);
                }
            }

            return blk;
        }



        #region viste elementi composti

        /// <summary>
        /// disegna angolare 2d in blocchi autocad
        /// </summary>
        /// <param name="angolare"></param>
        /// <param name="VD"></param>
        public static void disegna_angolare_Blk2D(ref clBloccoPiastre angolare, ref AxVDPro VD, bool b2D, bool b3D, bool bquota,bool clear)
        {
            // Draws a bracket or plate element into four blocks: front, side, top and a
            // dimensioned view. It may regenerate and redraw the element's plates along the way,
            // and it returns early and silently when the element is null or when the plates it
            // needs cannot be found.
            if (angolare == null) return;

            // Clearing the document is optional, so several elements can be drawn into the same
            // document one after another.
            if (clear) clear_VD(ref VD);

            //oggetti per codice
            clPiastra P = new clPiastra();
            clBloccoPiastre BP = new clBloccoPiastre();
            double[] p = { 0, 0, 0 }, P0 = { 0, 0, 0 }, P1 = { 0, 0, 0 }, p2, p3, bbox;
            double[,] pts;
            vdBlock blk, blkb, blkt, blkq, blk_temp;
            vdInsert ins;
            vdPolyline pl;
            vdRect rec;
            vdDimension dim;
            double eps;

            // b is the width, s the thickness, h the height of leg L1 and l the length of leg L2;
            // all views below are built from these four values.
            double b = angolare.angolare_b;
            double s = angolare.angolare_s;
            double h = angolare.angolare_L1;
            double l = angolare.angolare_L2;
            

            // esiste = 0 marks a plate as absent, and the drawing steps below test that flag
            // rather than null for piastra1.
            clPiastra piastra1 = new clPiastra();
            piastra1.esiste = 0;
            clPiastra piastra2 = new clPiastra();
            clPiastra pastrello = new clPiastra();
            piastra2.esiste = 0;
            pastrello.esiste = 0;


            // An element with no plates gets its default set generated before any type-specific
            // handling.
            if (angolare.piastre.Count == 0)
            {
                angolare.angolare_imposta_piastre(ref VD, 0);
            }

            // Normalising a null type to empty keeps the string comparisons and the StartsWith
            // call further down from failing.
            if (angolare.tipo == null) angolare.tipo = "";

            // Elements with no type but at least two plates are treated as an L bracket.
            if (angolare.tipo == "" && angolare.piastre.Count > 1 )
            {
                piastra2 = angolare.piastre[0];
                pastrello = angolare.piastre[1];


                // The lookup by tag replaces the positional picks just above; if a tag is missing
                // the plates are regenerated once and searched again.
                piastra2 = clFunctionsGen.func_find_piastra("tag-angolare-1", 0, ref angolare.piastre);
                if (piastra2 == null)
                {
                    angolare.angolare_imposta_piastre(ref VD, 0);
                    piastra2 = clFunctionsGen.func_find_piastra("tag-angolare-1", 0, ref angolare.piastre);
                }

                pastrello = clFunctionsGen.func_find_piastra("tag-angolare-2", 0, ref angolare.piastre);
                if (pastrello == null)
                {
                    angolare.angolare_imposta_piastre(ref VD, 0);
                    pastrello = clFunctionsGen.func_find_piastra("tag-angolare-2", 0, ref angolare.piastre);
                }
                // If either plate is still missing the method stops, leaving the views undrawn.
                if (piastra2 == null) return;
                if (pastrello == null) return;


                // Drawing the plates builds their own front blocks, which must exist before they
                // are inserted into the views below.
                piastra2.esiste = 1;
                pastrello.esiste = 1;

                disegna_piastra_blk(piastra2, ref VD);
                disegna_piastra_blk(pastrello, ref VD);

            }


            // An element with a generic or empty code always has its plates regenerated, even if
            // they were just drawn above.
            if (angolare.angolare_codice.Contains("generic") || angolare.angolare_codice == "")
            {
                angolare.angolare_imposta_piastre(ref VD, 0);
            }



            // The plate branches test tipo for piastra_taglio but angolare_tipo for
            // piastra_trazione.
            if (angolare.tipo == "piastra_taglio"||angolare.angolare_tipo== "piastra_trazione")
            {
                if(angolare.piastre.Count==0)
                {
                    // With no plates, a single plate is built straight from the element's width,
                    // thickness and L1.
                    piastra1 = new clPiastra();

                    piastra1.b = angolare.angolare_b;
                    piastra1.s = angolare.angolare_s;
                    piastra1.h = angolare.angolare_L1;
                    angolare.piastre.Add(piastra1);
                }
                
            }
            if (angolare.tipo == "piastra_taglio" || angolare.angolare_tipo == "piastra_trazione")
            {
                if (angolare.angolare_codice.Contains("generic") || angolare.angolare_codice == "")
                {
                    // For generic codes the first plate's sizes are forced to match the element,
                    // so the drawing follows the element's own values.
                    piastra1 = angolare.piastre[0];
                    piastra1.b = angolare.angolare_b;
                    piastra1.s = angolare.angolare_s;
                    piastra1.h = angolare.angolare_L1;
                }
            }
            if (angolare.tipo == "piastra_taglio"||angolare.angolare_tipo == "piastra_trazione")
            {
                //piastra_taglio
                if (angolare.piastre.Count > 0)
                {
                    if (angolare.piastre[0] != null)
                    {
                        piastra1 = angolare.piastre[0];
                        // A width mismatch regenerates the plate list, but piastra1 still refers
                        // to the plate taken before that call and is the one drawn.
                        if (piastra1.b != b)
                        {
                            angolare.angolare_imposta_piastre(ref VD, 0);
                        }
                        piastra1.esiste = 1;
                        disegna_piastra_blk(piastra1, ref VD);
                    }

                    // Renaming WHT to PT here, before the L/HD checks below, keeps such an element
                    // out of the WHT case there.
                    if (angolare.angolare_tipo == "WHT")
                    {
                        angolare.angolare_tipo = "PT";
                    }
                }
            }


            //solo per gli angolari ad L e HD le piastre devono essere definite in ordine 1 and 2
            if (angolare.tipo == "angolare" || angolare.tipo == "HD" || angolare.angolare_tipo == "WHT")
            {
                // L and HD brackets need two plates, so fewer than two triggers regeneration.
                if (angolare.piastre.Count < 2)
                {
                    angolare.angolare_imposta_piastre(ref VD, 0);
                }
            }


            if (angolare.tipo == "angolare" || angolare.tipo == "HD" || angolare.angolare_tipo == "WHT")
            {
                if (angolare.piastre.Count > 1)
                {
                    // If the first plate is not tagged angolare-1 the list is regenerated before
                    // the lookups by tag.
                    if (angolare.piastre[0].tag != "angolare-1")
                    {
                        angolare.angolare_imposta_piastre(ref VD, 0);
                    }

                    piastra2 = angolare.piastre[0];
                    pastrello = angolare.piastre[1];


                    piastra2 = clFunctionsGen.func_find_piastra("tag-angolare-1", 0, ref angolare.piastre);
                    if (piastra2 == null)
                    {
                        angolare.angolare_imposta_piastre(ref VD, 0);
                        piastra2 = clFunctionsGen.func_find_piastra("tag-angolare-1", 0, ref angolare.piastre);
                    }

                    pastrello = clFunctionsGen.func_find_piastra("tag-angolare-2", 0, ref angolare.piastre);
                    if (pastrello == null)
                    {
                        angolare.angolare_imposta_piastre(ref VD, 0);
                        pastrello = clFunctionsGen.func_find_piastra("tag-angolare-2", 0, ref angolare.piastre);
                    }
                    if (piastra2 == null) return;
                    if (pastrello == null) return;


                    piastra2.esiste = 1;
                    pastrello.esiste = 1;

                    disegna_piastra_blk(piastra2, ref VD);
                    disegna_piastra_blk(pastrello, ref VD);

                }
            }


            // i is reused later as the row counter for the side-view profile.
            int i = 0;
            blkt = null;

            string nomeblock = "blk2D_angolare_";
            // Block names share a prefix taken from codeblk when it is set, otherwise
            // blk2D_angolare_.
            if (angolare.codeblk != "")
            {
                nomeblock = "blk2D_" + angolare.codeblk + "_";
            }



            if (angolare.angolare_blk2D_quotato == "")
            {
                angolare.angolare_blk2D_quotato = nomeblock + "quotato_" + angolare.numero.ToString();
            }

            // These defaults fill in missing names only; the blocks created below use the
            // blkname_2D_front, blkname_2D_lat and blkname_2D_top names.
            if (angolare.blkname_2D_lat == "") angolare.blkname_2D_lat = nomeblock + "lat_" + angolare.numero.ToString();
            if (angolare.angolare_blk2D_lat == "") angolare.angolare_blk2D_lat = nomeblock + "lat_" + angolare.numero.ToString();
            if (angolare.angolare_blk2D_front == "") angolare.angolare_blk2D_front = nomeblock + "front_" + angolare.numero.ToString();


            //front
            blk = VD.ActiveDocument.Blocks.FindName(angolare.blkname_2D_front);
            // Each view block is erased and re-added so every call starts from empty blocks.
            if (blk != null) blk.Erase();
            blk = VD.ActiveDocument.Blocks.Add(angolare.blkname_2D_front, P0);

            //laterale
            blkb = VD.ActiveDocument.Blocks.FindName(angolare.blkname_2D_lat);
            if (blkb != null) blkb.Erase();
            blkb = VD.ActiveDocument.Blocks.Add(angolare.blkname_2D_lat, P0);

            //top
            blkt = VD.ActiveDocument.Blocks.FindName(angolare.blkname_2D_top);
            if (blkt != null) blkt.Erase();
            blkt = VD.ActiveDocument.Blocks.Add(angolare.blkname_2D_top, P0);
           
            //disegno quotato
            angolare.angolare_blk2D_quotato = nomeblock + "quotato_" + angolare.numero.ToString();
           
            
            // The dimensioned name is always rebuilt just above: with the default prefix and
            // numero 3 it is blk2D_angolare_quotato_3.
            blkq = VD.ActiveDocument.Blocks.FindName(angolare.angolare_blk2D_quotato);
            if (blkq != null) blkq.Erase();
            blkq = VD.ActiveDocument.Blocks.Add(angolare.angolare_blk2D_quotato, P0);




            //disegno piastra verticale
            {
                // Inserting at (−b/2, 0) centres the front view on x = 0 with its base on y = 0.
                P1 = new double[] { -b / 2, 0 };

                if (piastra1.esiste == 1)
                {
                    // Exploding the inserted plate block copies its entities into this view, so
                    // later edits of the plate block do not change it.
                    ins = blk.InsertBlock(P1, piastra1.blk2D_name_front, 1, 1, 0);
                    ins.Invalidate();
                    ins.Explode(false);
                }
                if(piastra2 != null && piastra2.esiste == 1)
                {
                    ins = blk.InsertBlock(P1, piastra2.blk2D_name_front, 1, 1, 0);
                    ins.Invalidate();
                    ins.Explode(false);

                    if (pastrello != null && pastrello.esiste == 1)
                    {
                        // The second plate appears in the front view as a rectangle pastrello.b
                        // wide and pastrello.s high at the same corner.
                        rec = blk.AddRect(P1, pastrello.b, pastrello.s);
                        rec.LayerName = pastrello.layername;
                    }
                }


                
                // A plain outline, b × L1 plus the b × s base, drawn only when there is no shear
                // plate and a plate reference is null.
                if (piastra1.esiste == 0)
                {
                    if (pastrello == null || piastra2 == null)
                    {
                        rec = blk.AddRect(P1, b, h);
                        rec.LayerName = piastra1.layername;// LayerAngolari;
                        rec = blk.AddRect(P1, b, s);
                        rec.LayerName = piastra1.layername;// LayerAngolari;
                    }
                }


                P1 = new double[2];
                // Side profile of the L in the lateral block, starting at the origin. For L1 =
                // 120, L2 = 90, s = 3 the vertices are (0,0), (90,0), (90,3), (3,3), (3,120),
                // (0,120).
                pl = blkb.AddPolyLine(P1);
                pl.AppendVertex(P1);
                pl.LayerName = piastra1.layername;// LayerAngolari;
                P1 = new double[] { angolare.angolare_L2, 0 };
                // With L2 = 0 there is no horizontal leg and the profile becomes an s × L1
                // rectangle.
                if (angolare.angolare_L2 == 0)
                {
                    P1 = new double[] { angolare.angolare_s, 0 };
                    pl.AppendVertex(P1);
                }
                else
                {
                    pl.AppendVertex(P1);
                    P1 = new double[] { P1[0], angolare.angolare_s };
                    pl.AppendVertex(P1);
                    P1 = new double[] { angolare.angolare_s, angolare.angolare_s };
                    pl.AppendVertex(P1);
                }
                P1 = new double[] { angolare.angolare_s, angolare.angolare_L1 };
                pl.AppendVertex(P1);
                P1 = new double[] { 0, angolare.angolare_L1 };
                pl.AppendVertex(P1);
                pl.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;
            }

            //proiezione
            {
                // The top view uses the same centred origin as the front view.
                P1 = new double[] { -b / 2, 0 };

                //aggiunge la piastra verticale
                if (pastrello != null && pastrello.esiste == 1)
                {
                    ins = blkt.InsertBlock(P1, pastrello.blk2D_name_front, 1, 1, 0);
                    ins.Invalidate();
                    ins.Explode(false);
                }

                //aggiunge la piastra orizzontale
                if (piastra1.esiste == 1)
                {
                    // A shear plate is shown from above as a b × s rectangle.
                    rec = blkt.AddRect(P1, b, s);
                    rec.LayerName = piastra1.layername;
                }

                if (piastra1.esiste == 0)
                {
                    if (pastrello == null || piastra2 == null)
                    {
                        rec = blkt.AddRect(P1, b, l);
                        rec.LayerName = piastra1.layername;// LayerAngolari;
                        rec = blkt.AddRect(P1, b, s);
                        rec.LayerName = piastra1.layername;// LayerAngolari;
                    }



                }


            }


            //quote
            {
                // eps is both the distance of the dimension lines from the outline and the gap
                // between the front and side views.
                eps = 50;

                //quota
                P1 = new double[] { -b / 2.0, 0 };

                //quotatura
                if(piastra1.esiste==1)
                {
                    
                    ins = blkq.InsertBlock(P1, piastra1.blk2D_name_front, 1, 1, 0);
                    ins.Invalidate();
                    ins.Explode(false);
                }
                if (piastra2 != null && piastra2.esiste == 1)
                {
                    
                    ins = blkq.InsertBlock(P1, piastra2.blk2D_name_front, 1, 1, 0);
                    ins.Invalidate();
                    ins.Explode(false);


                    if (pastrello != null && pastrello.esiste == 1)
                    {
                        rec = blkq.AddRect(P1, pastrello.b, pastrello.s);
                        rec.LayerName = pastrello.layername;
                    }

                }


                if (piastra1.esiste == 0)
                {
                    if (pastrello == null || piastra2 == null)
                    {
                        rec = blkq.AddRect(P1, b, h);
                        rec.LayerName = piastra1.layername;
                        rec = blkq.AddRect(P1, b, s);
                        rec.LayerName = piastra1.layername;
                    }
                }

                //rettangoli laterali degli angolari WHT e HD
                if (angolare.angolare_tipo == "WHT" || angolare.angolare_tipo == "199HD" || angolare.angolare_tipo == "HDgen")
                {
                    // For WHT and HD types two rectangles s wide and 150 high are drawn on top of
                    // the base, at the left and right edges of the front view.
                    p = new double[] { P1[0], P1[1] + s };
                    rec = blkq.AddRect(p, s, 150);
                    rec.LayerName = piastra1.layername;
                    p = new double[] { P1[0] + b - s, P1[1] + s };
                    rec = blkq.AddRect(p, s, 150);
                    rec.LayerName = piastra1.layername;
                }

                //quota larghezza b
                p = new double[] { P1[0], P1[1] + h };
                // Width dimension along the top edge (y = L1), offset eps above it, with its text
                // forced to "b = " plus the value.
                p2 = new double[] { p[0] + b, p[1] };
                p3 = new double[] { p[0], p[1] + eps };
                dim = blkq.AddDimAligned(p, p2, p3);
                // Any exception while styling is swallowed, leaving the dimension in the block
                // with the properties set before the failure.
                try
                {
                    dim.LayerName = Layer_quote;
                    dim.StyleName = DimStyle3.StyleName;
                    dim.ToolTip = "larghezza b [mm]";
                    dim.dimText = "b = " + b.ToString();
                }
                catch
                {
                }

                //quota altezza L1
                p = new double[] { P1[0], P1[1] };
                p2 = new double[] { p[0], p[1] + h };
                // Height dimension on the left edge, offset eps to the left; shear plates label it
                // h instead of L1, both using the measured length.
                p3 = new double[] { p[0] - eps, p[1] };
                dim = blkq.AddDimAligned(p, p2, p3);
                try
                {
                    dim.LayerName = Layer_quote;
                    dim.StyleName = DimStyle3.StyleName;
                    dim.ToolTip = "altezza L1 [mm]";
                    dim.dimText = "L1 = " + dim.DimLength.ToString();
                    if (angolare.tipo == "piastra_taglio")
                    {
                        dim.ToolTip = "altezza h [mm]";
                        dim.dimText = "h = " + dim.DimLength.ToString();
                    }
                }
                catch
                {
                }
            }


            //vista laterale quotata a destra del disegno quotato
            {
                // The side view is placed to the right of everything already in the dimensioned
                // block; bbox[2] is its largest x.
                bbox = (double[])blkq.GetBoundingBox();
                P1 = new double[] { bbox[2] + eps, 0 };

                // A temporary block collects the side profile and its dimensions so its own extent
                // can be measured before it is positioned.
                blk_temp = VD.ActiveDocument.Blocks.Add("tempblk", P0);

                pts = new double[7, 2];
                pts[0, 0] = 0;
                pts[0, 1] = 0;
                i = 1;
                // Shear plates have no L2 leg and fill five rows: (0,0), (s,0), (s,h), (0,h),
                // (0,0); the two rows left over stay at (0,0). Other types use all seven rows for
                // the L profile.
                if (angolare.tipo == "piastra_taglio")
                {
                    pts[i, 0] = pts[0, 0] + s;
                    pts[i, 1] = pts[0, 1];
                    i++;
                }
                else
                {
                    pts[i, 0] = pts[0, 0] + l;
                    pts[i, 1] = pts[0, 1];
                    i++;
                    pts[i, 0] = pts[0, 0] + l;
                    pts[i, 1] = pts[0, 1] + s;
                    i++;
                    pts[i, 0] = pts[0, 0] + s;
                    pts[i, 1] = pts[0, 1] + s;
                    i++;
                }
                pts[i, 0] = pts[0, 0] + s;
                pts[i, 1] = pts[0, 1] + h;
                i++;
                pts[i, 0] = pts[0, 0];
                pts[i, 1] = pts[0, 1] + h;
                i++;
                pts[i, 0] = pts[0, 0];
                pts[i, 1] = pts[0, 1];

                // The same closed profile goes into both the lateral block and the temporary
                // block.
                pl = blkb.AddPolyLine(pts);
                pl.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;
                pl.LayerName = piastra1.layername;
                pl = blk_temp.AddPolyLine(pts);
                pl.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;
                pl.LayerName = piastra1.layername;

                if (angolare.angolare_tipo == "WHT" || angolare.angolare_tipo == "199HD" || angolare.angolare_tipo == "HDgen")
                {
                    // Triangular stiffener between the legs, from (s,s) along the base to (l,s)
                    // and up to (s,150), so its top is 150 above the bottom face.
                    pts = new double[4, 2];
                    pts[0, 0] = s;
                    pts[0, 1] = s;
                    pts[1, 0] = pts[0, 0] + l - s;
                    pts[1, 1] = pts[0, 1];
                    pts[2, 0] = pts[0, 0];
                    pts[2, 1] = pts[0, 1] + 150 - s;
                    pts[3, 0] = pts[0, 0];
                    pts[3, 1] = pts[0, 1];

                    pl = blkb.AddPolyLine(pts);
                    pl.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;
                    pl.LayerName = piastra1.layername;
                    pl = blk_temp.AddPolyLine(pts);
                    pl.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;
                    pl.LayerName = piastra1.layername;

                    p = new double[] { 0, 0 };
                    p2 = new double[] { p[0], p[1] + 150 };
                    p3 = new double[] { p[0] - eps, p[1] };
                    // The 150 stiffener height is dimensioned on the left without custom text, so
                    // it shows the measured value.
                    dim = blk_temp.AddDimAligned(p, p2, p3);
                    try
                    {
                        dim.LayerName = Layer_quote;
                        dim.StyleName = DimStyle3.StyleName;
                    }
                    catch
                    {
                    }
                }

                //quota lunghezza L2
                p = new double[] { 0, 0 };
                p2 = new double[] { p[0] + l, p[1] };
                p3 = new double[] { p[0], p[1] - eps };
                try
                {
                    // The L2 dimension is skipped for any type starting with piastra_, since those
                    // profiles have no horizontal leg.
                    if (!angolare.tipo.StartsWith("piastra_"))
                    {
                        dim = blk_temp.AddDimAligned(p, p2, p3);
                        dim.LayerName = Layer_quote;
                        dim.StyleName = DimStyle3.StyleName;
                        dim.ToolTip = "lunghezza L2 [mm]";
                        dim.dimText = "L2 = " + dim.DimLength.ToString();
                    }
                }
                catch
                {
                }

                //quota spessore s
                try
                {
                    // Thickness dimension across the top of the vertical leg, offset eps above it.
                    p = new double[] { 0, h };
                    p2 = new double[] { p[0] + s, p[1] };
                    p3 = new double[] { p[0], p[1] + eps };
                    dim = blk_temp.AddDimAligned(p, p2, p3);
                    dim.LayerName = Layer_quote;
                    dim.StyleName = DimStyle3.StyleName;
                    dim.ToolTip = "spessore s [mm]";
                    dim.dimText = "s = " + dim.DimLength.ToString();
                }
                catch
                {
                }

                try
                {
                    bbox = (double[])blk_temp.GetBoundingBox();
                    // Shifting by the temporary block's smallest x makes its left edge land at
                    // bbox[2] + eps: with a largest front x of 60 and a temporary minimum of −50,
                    // P1.x becomes 160, so the side view starts at 110.
                    P1[0] -= bbox[0];
                    ins = blkq.InsertBlock(P1, blk_temp.Name, 1, 1, 0);
                    ins.Explode(false);
                    ins.Invalidate();
                    // The temporary block is erased once its exploded contents have been copied
                    // into the dimensioned block.
                    blk_temp.Erase();
                }
                catch
                {
                }
            }

        }

        #endregion


        #region funzioni di disegno

        /// <summary>
        /// disegna un polilyne nel doc vd da ElementolineaPDF
        /// </summary>
        /// <param name="ListPt"></param>
        /// <param name="pl"></param>
        /// <returns></returns>
        public static int pl_from_ListPt(List<double[]> ListPt, vdPolyline pl)
        {
            // Appends points from a list to the given polyline. Two-value entries become vertices,
            // and five-value entries (x, y, signed radius, start angle, end angle) only set the
            // bulge of the last vertex appended so far; every other length is ignored.
            double[] newpt;
            double b, r, d, phi1;
            // The bulge array has one slot per list entry, which is at least the number of
            // vertices added, since each vertex comes from one entry.
            double[] delta = new double[ListPt.Count], center;

            foreach (double[] pts in ListPt)
            {
                newpt = new double[] { pts[0], pts[1] };

                if (pts.Length == 2)
                {
                    pl.AppendVertex(newpt);
                }

                if (pts.Length == 5)
                {
                    // The sweep is the absolute difference of the two angles, in radians.
                    phi1 = Math.Abs(pts[4] - pts[3]);
                    d = pts[2];

                    center = clFunctionsGen.geomPolar(newpt, pts[3], Math.Abs(d));
                    clFunctionsGen.geomPolar(newpt, pts[4], Math.Abs(d));

                    b = phi1 * Math.Sign(d);
                    // Bulge is tan(sweep/4) with the sign of the radius: angles 0 and π/2 with
                    // radius −10 give tan(−π/8) ≈ −0.414; a zero radius gives 0, a straight
                    // segment.
                    b = Math.Tan(b / 4);

                    // The bulge belongs to the last vertex appended, so the arc runs from it to
                    // the vertex of the next two-value entry.
                    delta[pl.GetNumVerticies() - 1] = b;
                }
            }

            pl.BulgeList = delta;

            // The return value is always 1.
            return 1;
        }
    


        /// <summary>
        /// funzione di disegno della quota diametro di un cerchio
        /// </summary>
        /// <param name="blk"></param>
        /// <param name="Pcentro"></param>
        /// <param name="d"></param>
        public static void disegna_quota_diametro( ref vdBlock blk, double[] Pcentro, double d, int option,double alfa_1,double alfa_desc,double textH,string layername = "",string DimStyleName = "")
        {
            // Draws a diameter callout into the block: a leader from the centre out past the
            // circle, a horizontal shelf and the text with the diameter symbol. It does nothing
            // for a missing block or centre, a centre with fewer than two values, or a
            // non-positive diameter.
            if(blk==null)
            {
                return;
            }
            if(Pcentro==null)
            {
                return;
            }
            if (Pcentro.Length < 2)
            {
                return;
            }
            //raggio negativo o nullo
            if (d <= 0)
            {
                return;
            }
            if(layername=="")
            {
                // An empty layer name falls back to the dimension layer.
                layername = Layer_quote;
            }

            if(textH==0)
            {
                // A zero text height becomes d/2 clamped to 10..50: d = 30 gives 15, d = 8 gives
                // 10 and d = 200 gives 50.
                textH = Math.Min(50, Math.Max(10,d / 2));
            }

            // The leader ends one text height outside the circle, at distance d/2 + textH from the
            // centre along alfa_1.
            double ar = textH;
            //p0
            double[] p0 = clFunctionsGen.geomPolar(Pcentro, alfa_1, d / 2 + ar);

            vdLine line = blk.AddLine(Pcentro,p0);
            line.LayerName = layername;

            //se alfa_desc non è specificato lo prendo in funzione del punto
            if(alfa_desc==-1 && p0[0]<0)
            {
                // Passing −1 picks the shelf direction from the absolute x of the leader end: left
                // for negative x, otherwise right.
                alfa_desc = PI;
            }
            if (alfa_desc == -1 && p0[0]>=0)
            {
                alfa_desc = 0;
            }
            // The shelf is four text heights long, from the leader end in the shelf direction.
            double[] p1 = clFunctionsGen.geomPolar(p0, alfa_desc, 4 * textH);

            line = blk.AddLine(p1, p0);
            line.LayerName = layername;
            // The text sits 0.2·textH up and to the right of the shelf's left end: p0 for a shelf
            // pointing right, or p1 (reached through alfa_desc − 3π/4) for one pointing left.
            double[] p5 = clFunctionsGen.geomPolar(p0, alfa_desc+PI/4, 0.2 * textH);
            if(alfa_desc>PI/2)
            {
                p5 = clFunctionsGen.geomPolar(p1, alfa_desc - 3*PI / 4, 0.2 * textH);
            }
            // Text is the project's diameter symbol followed by d in default number format.
            string str = frmMain.Progetto.settings.dxf_symbol_fi + d.ToString();

            vdText txt = blk.AddText(str, p5, textH);
            txt.LayerName = layername;
        }

        #endregion
    }
}
