/*
 * Draws the 2D detail sheet for a joint between two beams held by an angle bracket and four
 * connector groups. The output goes into the VD1 document through three temporary blocks: a
 * section (blk_Vyz), an elevation (blk_Vxz) and a plan (blk_Vxy). The method first takes the
 * beams, the first plate block with its two plates and the four connectors, returning silently if
 * any is missing. It then derives the tooth size and bearing options from string parameters,
 * writing corrected values back into them. The three views are built in that order and exploded
 * into VD1, placed from their bounding boxes, followed by optional beam, connector and plate
 * tables and the report text.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using AxVDProLib5;

using System.Xml;
using System.IO;
using VDProLib5;
using System.Drawing.Drawing2D;


namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form

    {
        /// <summary>
        /// Reads every input through ref parameters; unione and its lists must already be filled,
        /// and indices 0 and 1 of travi, plates and bulloni are used by position. Sub-blocks for
        /// plates, angles and connectors are generated in VD, while the view blocks, bolt blocks
        /// and the final drawing live in VD1. Parameter objects found here can be modified as a
        /// side effect.
        /// </summary>
        private void disegna_Unione_2D_TT_01(ref clUnione unione, ref AxVDPro VD)
        {
            // Each guard below returns before anything is drawn, so a joint with fewer than 2
            // beams, no plate block, fewer than 2 plates or fewer than 4 connectors leaves both
            // documents untouched.
            if (unione == null) return;
            if (unione.travi.Count < 2) return;

            // TB, the second beam, is the one rotated by Rxy and given a tooth; TA, the first, is
            // drawn as a straight section or rectangle in every view.
            clTrave TB = unione.travi[1];
            clTrave TA = unione.travi[0];

            if (unione.blocchiPiastre.Count < 1) return;

            // Only the first plate block is drawn; any further blocks in blocchiPiastre are
            // ignored here.
            clBloccoPiastre BP = unione.blocchiPiastre[0];
            if (BP.piastre.Count < 2) return;

            clPiastra P1 = BP.piastre[0];
            clPiastra P2 = BP.piastre[1];
            clParametro p = null;

            if (unione.bulloni.Count < 4) return;
            // Connectors are taken by position: C1 is drawn on TB, C2 is the notch connector, C3
            // goes on the TA side of the angle and C4 on the TB side.
            clConnettore C1 = unione.bulloni[0];
            clConnettore C2 = unione.bulloni[1];
            clConnettore C3 = unione.bulloni[2];
            clConnettore C4 = unione.bulloni[3];

            vdLine l1, l2;
            vdPolyline pl1, pl2, pl3;

            vdBlock blk;
            vdInsert blkIns;
            vdText text;
            vdDimension dq;

            vdBlock blk_Vxz, blk_Vyz, blk_Vxy;
            vdRect blkR;

            vdmatrix m;
            vdmatrix m1;
            // m is reused for the plate flip in the plan view; m1 becomes the mirror transform
            // applied to every symmetric copy.
            m = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
            m1 = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);


            // blktemp is created in VD, while the three view blocks are created in VD1 and only
            // become visible once they are inserted and exploded at the end of the method.
            blk = VD.ActiveDocument.Blocks.Add("blktemp", P0);
            blk_Vxz = VD1.ActiveDocument.Blocks.Add("blk_Vxz", P0);
            blk_Vyz = VD1.ActiveDocument.Blocks.Add("blk_Vyz", P0);
            blk_Vxy = VD1.ActiveDocument.Blocks.Add("blk_Vxy", P0);

            //trave
            XmlNode msgListPredim = null;

            // rad is TB.Rxy scaled by PI/180, the value given to every Math.Cos, Math.Sin,
            // Math.Tan and Rotate call below; cos_rad divides TB.h to get its vertical extent in
            // the section.
            double rad = TB.Rxy * PI / 180;
            double cos_rad = Math.Cos(rad);
            string V_vert_or_inclin = "";
            // An Rxy of 70 or more marks TB as "angv". This forces a rectangular bearing,
            // regenerates the long outline, suppresses the tooth-height message and makes TB.L the
            // height of TB in the elevation.
            if (TB.Rxy >= 70) V_vert_or_inclin = "angv";

            //colonna
            string dir_trubo_back = "";
            // The angle bracket blocks are built in VD when tipo2 contains "ang", or when BP both
            // exists and is an angle (their product is positive); custom plates are added only for
            // an existing, non-standard angle.
            if (unione.tipo2.Contains("ang") || BP.esiste * BP.angolare > 0)
            {
                disegna_angolare_Blk2D(ref BP, ref VD, true, false, true, false);
            }
            if ((BP.esiste == 1) && (BP.angolare == 1) && (BP.angolare_std == 0))
            {
                disegna_piastra_blk(P1, ref VD);
                disegna_piastra_blk(P2, ref VD);
            }
            //
            //bulloni
            //
            string nomeBlkBullone1 = C3.blk2Dname;
            string nomeBlkBullone2 = C4.blk2Dname;

            // Non-bolt connectors get their 2D block built in VD here. Bolt-type C3 and C4 are
            // built later as full bolt blocks in VD1, and nomeBlkBullone1/2 are then switched to
            // those full names.
            if ((C3.esiste == 1) && (!C3.is_tipo_bullone()))
            {
                disegna_blk_connettore_2D(ref C3, true, ref VD);
            }
            if ((C4.esiste == 1) && (!C4.is_tipo_bullone()))
            {
                disegna_blk_connettore_2D(ref C4, true, ref VD);
            }
            // A non-empty dir_trubo_back means P1's front block exists in VD. In the elevation for
            // "angtt", the angle is then inserted as that block instead of being traced as a
            // polyline.
            if (VD.ActiveDocument.Blocks.FindName(P1.blk2D_name_front) != null)
            {
                dir_trubo_back = P1.blk2D_name_front;
            }

            // Sets VD1 to a top, wireframe view before any of its blocks are filled.
            clFunctionDisegna.VD_imposta_vista(ref VD1, "VTOP", "WIRE", true);



            clParametro parm = new clParametro();
            //trave
            int i = 0;
            // These arrays are shared scratch points for the whole method. PP in particular is
            // often written element by element rather than replaced, so a later step can inherit
            // coordinates left by an earlier one; keep the order of steps when editing.
            double[] Q1 = new double[2];
            double[] Q2 = new double[2];
            double[] PP = new double[2];
            double[] PMI = new double[2];
            double[] PMAA = new double[2];

            if (TA == null) return;
            if (TB == null) return;

            // scalaApporti_vert is used as hatchScale (halved for angle hatches), and
            // scalaApporti_orizz, scaled by PI/180, is used as hatchAngle for every hatched
            // outline.
            double scalaApporti_vert = 20;
            double scalaApporti_orizz = 45;

            //
            double textH_Main2 = Progetto.settings.dxf_text_H2_main;
            // textH_tab starts at the H2 height and switches to H3 at the angle leader in the
            // elevation; the plate table also uses the H3 value.
            double textH_Main3 = Progetto.settings.dxf_text_H3_main;

            //
            double scalaQuote = 1;
            double textH_tab = textH_Main2;


            //direzione simmetria
            int iSimmetria = 0;
            // iSimmetria comes from TB-side joint parameter "trave_simmetrica"; when it is 1, m1
            // is set to RotateY(PI) and each drawn element gets a second copy transformed by m1.
            p = func_Find_parametro("trave_simmetrica", ref unione.Parametri);
            if (p != null)
            {
                iSimmetria = clFunctionsGen.func_converti_string_to_int(p.value);
            }
            if (iSimmetria == 1)
                m1.RotateY(PI);

            //appoggio retto/inclinato

            int estradosso_trave_orizzontale = 1;
            // The bearing type is read from TA's "appoggio_rett" only for an empty tipo2 or
            // "ang_01" and defaults to 1 (rectangular); "colmo_01" reads it from TB further down
            // instead.
            if ((unione.tipo2 == "") || (unione.tipo2 == "ang_01"))
            {
                p = func_Find_parametro("appoggio_rett", ref TA.Parametri);
                if (p != null)
                {
                    estradosso_trave_orizzontale = clFunctionsGen.func_converti_string_to_int(p.value);
                }
            }
            // An "angv" beam always gets a rectangular bearing, whatever the parameter says.
            if (V_vert_or_inclin != "") estradosso_trave_orizzontale = 1;



            //dente
            
            double dente_L = 0;            
            // dente_L is read from TB. A value of -1 means the full width TA.b, a value between -1
            // and 0 is a fraction of TA.b, and a positive value is an absolute length.
            p = func_Find_parametro("dente_L", ref TB.Parametri);
            if (p != null)
            {
                dente_L = clFunctionsGen.func_converti_string_to_db(p.value);
            }

            // For "colmo_01" any value below -1 is clamped to -0.1 in both the local and the
            // stored parameter. Example: -3 becomes -0.1, which the next step turns into 0.1·TA.b.
            if (dente_L < 0)
            {
                if (unione.tipo2 == "colmo_01")
                {
                    if (dente_L < -1) { p.value = "-0.1"; dente_L = -0.1; }
                }
            }

            // Converts a fraction into a length: dente_L = -0.5 with TA.b = 160 gives 80. The
            // value -1 itself is not converted here.
            if (dente_L < 0 && dente_L > -1)
            {
                dente_L = -dente_L * TA.b;
            }
            // A length beyond TA.b, except on "sbalzo", is reset to -1 in both the parameter and
            // the local. Example: 200 with TA.b = 160 becomes -1, which then means the full 160.
            if (dente_L > TA.b && unione.tipo2 != "sbalzo")
            {
                p.value = "-1";
                dente_L = -1;
            }

            
            double dente_h = 0;            
            p = func_Find_parametro("dente_h", ref TB.Parametri);
            if (p != null)
            {
                dente_h = clFunctionsGen.func_converti_string_to_db(p.value);
            }
            // A tooth taller than TB's vertical depth TB.h/cos_rad is reset to 0 and stored back.
            // The message box appears only when the beam is not "angv".
            if (dente_h > TB.h / cos_rad)
            {
                if (V_vert_or_inclin == "")
                    MessageBox.Show("altezza del dente eccessiva");
                dente_h = 0;
                p.value = dente_h.ToString();
            }
            if (dente_h > TB.h / cos_rad)
            {
                dente_h = 0;
            }


            // dente_Lxy is derived from the cleaned length: -1 maps to TA.b, and a fraction is
            // scaled by TA.b.
            if (dente_L > TA.b) dente_L = -1;
            double dente_Lxy = dente_L;
            if (dente_L == -1) dente_Lxy = TA.b;
            if (dente_L < 0 && dente_L > -1)
                dente_Lxy = -TA.b * dente_L;

            // Negative tooth heights are treated as no tooth.
            if (dente_h < 0) dente_h = 0;

            // limite_traslazione keeps the unprojected tooth length. It drives the horizontal
            // offset dimensions in the section and the automatic tooth height for sloped beams.
            double limite_traslazione = dente_Lxy;
            dente_Lxy = limite_traslazione * Math.Abs(Math.Sin(rad));

            // For "colmo_01" the bearing option comes from TB. If the parameter is missing, it is
            // created with value "1" and inserted at the front of TB.Parametri, so it persists on
            // the beam after this call. A shaped bearing (0) cancels the tooth height.
            if ((unione.tipo2 == "colmo_01"))
            {
                p = func_Find_parametro("appoggio_rett", ref TB.Parametri);
                if (p == null)
                {
                    p = new clParametro();
                    p.descrizione = "estradosso trave portante.\n Definisce il tipo di appoggio e la sezione trave portante:\n - rettangolare (orizzontale)\n - sagomata: faccia superiore sagomata come inclinazione trave portata";
                    if (unione.tipo2 == "colmo_01")
                    {
                        p.descrizione += "\n Se 'sagomata' viene ignorato il dente";
                    }
                    p.value = "1";
                    p.titolo = "estrad.portante";
                    p.UM = "";
                    p.tag = "appoggio_rett";
                    p.opzioni = new string[,] { { "1", "rettangolare" }, { "0", "sagomata" } };
                    TB.Parametri.Insert(0, p);
                    p.categoria = "opzioni appoggio";
                }
                estradosso_trave_orizzontale = clFunctionsGen.func_converti_string_to_int(p.value);
                if (estradosso_trave_orizzontale == 0) dente_h = 0;
            }


            // A bolt-type C3 is built as a full bolt in VD1. Its length argument is TA.b plus one
            // plate thickness, or two when symmetric: TA.b = 120 and P1.s = 3 with iSimmetria = 1
            // gives 126.
            if ((C3.esiste == 1) && (C3.is_tipo_bullone()))
            {
                disegna_blk_bullone_2D_completo(ref C3, true, TA.b + (1 + iSimmetria) * P1.s, ref VD1);
                nomeBlkBullone1 = C3.blk2DFullname;
            }
            // A bolt-type C4 gets a full block only for "ang..." joints, sized on TB.b plus P2.s
            // once, or twice when two angles are laid out (angolare_disposizione = 1).
            if ((C4.esiste == 1) && (C4.is_tipo_bullone()) && unione.tipo2.StartsWith("ang"))
            {
                disegna_blk_bullone_2D_completo(ref C4, true, TB.b + (1 + BP.angolare_disposizione) * P2.s, ref VD1);
                nomeBlkBullone2 = C4.blk2DFullname;
            }

            layer_imposta("linee_costruzione");


            layer_imposta(TA.layername);
            //TRAVE
            VD.ActiveDocument.Blocks.Add(TB.blk2Dname, P0);

            // In the section view, beam positions use Pin[0] as x and Pin[2] as y.
            PP[0] = TB.Pin[0];
            PP[1] = TB.Pin[2];
            // contorno trave inclinata            
            if (V_vert_or_inclin == "angv" || unione.tipo2.StartsWith("ang03") || (unione.tipo2 == "angtt") || (unione.tipo2 == "sbalzo"))
            {
                // For "angv", "ang03...", "angtt" and "sbalzo", TB's long outline is regenerated
                // from disegna_pl_trave_2D. Other types reuse the VertexList_long already stored
                // on TB.
                TB.VertexList_long = (double[,])disegna_pl_trave_2D(TB, 0, false, ref VD).VertexList;
            }

            if (unione.tipo2 == "sbalzo") { PP[1] = PP[1] - 0 * TB.h / 2; }
            // The outline is rotated about P0 before being moved to PP. This order makes the slope
            // turn about the profile's own origin rather than about the joint point.
            pl1 = blk_Vyz.AddPolyLine(TB.VertexList_long);
            pl1.Flag = VdConstPlineFlag.vdConstPLFClosed;
            pl1.Rotate(P0, rad);
            pl1.Move(P0, PP);
            pl1.LayerName = TB.layername;
            // The symmetric copy repeats the same rotate-and-move, then applies the m1 mirror.
            if (iSimmetria == 1)
            {
                pl2 = blk_Vyz.AddPolyLine(TB.VertexList_long);
                pl2.Flag = VdConstPlineFlag.vdConstPLFClosed;
                pl2.Rotate(P0, rad);
                pl2.Move(P0, PP);
                pl2.Transformby(m1);
            }

            // For a sloped beam with a tooth length but no given height, the height becomes the y
            // difference between outline vertices 1 and 2 of TB's long outline.
            if (limite_traslazione > 0 && dente_h == 0 && rad != 0)
            {
                dente_h = (TB.VertexList_long[1, 1] - TB.VertexList_long[2, 1]);
            }
            // contorno trave orizzontale

            PP = new double[2];
            // TA's section is anchored at its lower-left corner, half a width and half a height
            // below Pin.
            PP[0] = TA.Pin[0] - (TA.b / 2);
            PP[1] = TA.Pin[2] - TA.h / 2;

            // Without a stored section outline, TA is a b×h rectangle. On "sbalzo" it is instead
            // an L×h rectangle starting at Pin[0], showing the cantilever along its length.
            if (TA.VertexList_sez == null || unione.tipo2 == "sbalzo")
            {
                if (unione.tipo2 == "sbalzo")
                {
                    PP = new double[2];
                    PP[0] = TA.Pin[0];
                    PP[1] = TA.Pin[2] - TA.h / 2;

                    blkR = blk_Vyz.AddRect(PP, TA.L, TA.h);
                    blkR.LayerName = TA.layername;
                }
                else
                {
                    blkR = blk_Vyz.AddRect(PP, TA.b, TA.h);
                    blkR.LayerName = TA.layername;
                }
            }
            else
            {
                pl3 = blk_Vyz.AddPolyLine(TA.VertexList_sez);
                pl3.Flag = VdConstPlineFlag.vdConstPLFClosed;
                pl3.Move(P0, new double[] { TA.Pin[0], TA.Pin[2] });
                pl3.LayerName = TA.layername;
            }

            // For "angtt", a vertical dimension runs from the top-right corner of TA's section up
            // to the mid-depth of TB (TB.Pin[2] plus half of TB.h/cos_rad), placed 50 units to the
            // left.
            if (unione.tipo2 == "angtt")
            {
                PMI = new double[] { PP[0] + TA.b, PP[1] + TA.h };
                PMAA = new double[] { PMI[0], TB.Pin[2] + 0.5 * TB.h / cos_rad };
                dq = blk_Vyz.AddDimAligned(PMI, PMAA, new double[] { PMI[0] - 50, PMI[1] });
                dq.StyleName = DimStyle.StyleName;
                dq.LayerName = Layer_quote;
            }
            //CONNESSIONE

            double d = 0;
            double d2 = 0;
            layer_imposta(TA.layername);
            // The angle in the section is drawn only when the plate block exists; the branches
            // below depend on whether the angle sits on the flank or under TB.
            if (BP.esiste == 1)
            {

                d = Math.Max(P1.h, P2.h); //per non farlo uscire
                d = d / 2;
                PP[0] = BP.Pins[0] - BP.angolare_b / 2;
                PP[1] = BP.Pins[2];
                // For "ang03..." and "angtt" the angle sits on the flank: PP moves to BP.Pins and
                // is centred vertically on the angle width angolare_b.
                if (unione.tipo2.StartsWith("ang03") || (unione.tipo2 == "angtt"))
                {
                    //angolare sul fianco
                    PP[0] = BP.Pins[0];
                    PP[1] = BP.Pins[2] - BP.angolare_b / 2;

                    // A custom angle whose P2 front block exists in VD is inserted as that block,
                    // turned by -PI/2 on "angtt" and starting one angle width higher. Otherwise an
                    // L2×b rectangle stands in for it.
                    if (BP.angolare_std == 0 && VD.ActiveDocument.Blocks.FindName(P2.blk2D_name_front) != null)
                    {
                        if (unione.tipo2 == "angtt")
                        {
                            blkIns = blk_Vyz.InsertBlock(new double[] { PP[0], PP[1] + BP.angolare_b }, P2.blk2D_name_front, 1, 1, -PI / 2);
                            blkIns.Invalidate();
                            if (iSimmetria == 1)
                            {
                                blkIns = blk_Vyz.InsertBlock(new double[] { PP[0], PP[1] + BP.angolare_b }, P2.blk2D_name_front, 1, 1, -PI / 2);
                                blkIns.Transformby(m1);
                                blkIns.Invalidate();
                            }
                        }
                        else
                        {
                            blkIns = blk_Vyz.InsertBlock(PP, P2.blk2D_name_front, 1, 1, 0);
                            blkIns.Invalidate();
                            if (iSimmetria == 1)
                            {
                                blkIns = blk_Vyz.InsertBlock(PP, P2.blk2D_name_front, 1, 1, 0);
                                blkIns.Transformby(m1);
                                blkIns.Invalidate();
                            }
                        }
                    }
                    else
                    {

                        blkR = blk_Vyz.AddRect(PP, BP.angolare_L2, BP.angolare_b);
                        blkR.LayerName = P1.layername;
                        if (iSimmetria == 1)
                        {
                            blkR = blk_Vyz.AddRect(PP, BP.angolare_L2, BP.angolare_b);
                            blkR.LayerName = P1.layername;
                            blkR.Transformby(m1);
                        }
                    }

                    // The thickness strip (angolare_s × angolare_b) is always added over the
                    // outline or block, with its mirrored copy when symmetric.
                    blkR = blk_Vyz.AddRect(PP, BP.angolare_s, BP.angolare_b);
                    blkR.LayerName = P1.layername;
                    if (iSimmetria == 1)
                    {
                        blkR = blk_Vyz.AddRect(PP, BP.angolare_s, BP.angolare_b);
                        blkR.LayerName = P1.layername;
                        blkR.Transformby(m1);
                    }

                    //FRECCIA PIASTRA to COLONNA
                    if (unione.tipo2 == "angtt")
                    {
                        PMI = new double[] { PP[0], PP[1] + BP.angolare_b };
                        PMAA = new double[] { PMI[0], TB.Pin[2] + 0.5 * TB.h / cos_rad };
                        dq = blk_Vyz.AddDimAligned(PMI, PMAA, new double[] { PMI[0] + 50, PMI[1] });

                        dq.StyleName = DimStyle.StyleName;
                        dq.LayerName = Layer_quote;
                    }
                }
                else
                {
                    // With a shaped bearing on a rising beam, the angle is lowered by half of P2.b
                    // times tan(rad) and both its rectangles are rotated by rad about PP,
                    // following the beam slope.
                    if (estradosso_trave_orizzontale == 0 && rad > 0)
                    {
                        PP[1] = PP[1] - 0.5 * P2.b * Math.Tan(rad);
                        blkR = blk_Vyz.AddRect(PP, BP.angolare_b, BP.angolare_L2);
                        blkR.LayerName = P1.layername;
                        blkR.Rotate(PP, rad);

                        blkR = blk_Vyz.AddRect(PP, BP.angolare_b, BP.angolare_s);
                        blkR.LayerName = P1.layername;
                        blkR.Rotate(PP, rad);

                        if (iSimmetria == 1)
                        {
                            blkR = blk_Vyz.AddRect(PP, BP.angolare_b, BP.angolare_L2);
                            blkR.LayerName = P1.layername;
                            blkR.Rotate(PP, rad);
                            blkR.Transformby(m1);

                            blkR = blk_Vyz.AddRect(PP, BP.angolare_b, BP.angolare_s);
                            blkR.LayerName = P1.layername;
                            blkR.Rotate(PP, rad);
                            blkR.Transformby(m1);
                        }
                    }
                    else
                    {
                        // A flat bearing uses the same block-or-rectangle choice as the flank
                        // case, but with width and length swapped (angolare_b across, L2 up).
                        if (BP.angolare_std == 0 && VD.ActiveDocument.Blocks.FindName(P2.blk2D_name_front) != null)
                        {
                            blkIns = blk_Vyz.InsertBlock(PP, P2.blk2D_name_front, 1, 1, 0);
                            blkIns.Invalidate();

                            if (iSimmetria == 1)
                            {
                                blkIns = blk_Vyz.InsertBlock(PP, P2.blk2D_name_front, 1, 1, 0);
                                blkIns.Transformby(m1);
                                blkIns.Invalidate();
                            }
                        }
                        else
                        {
                            blkR = blk_Vyz.AddRect(PP, BP.angolare_b, BP.angolare_L2);
                            blkR.LayerName = P1.layername;
                            if (iSimmetria == 1)
                            {
                                blkR = blk_Vyz.AddRect(PP, BP.angolare_b, BP.angolare_L2);
                                blkR.LayerName = P1.layername;
                                blkR.Transformby(m1);
                            }

                        }
                        blkR = blk_Vyz.AddRect(PP, BP.angolare_b, BP.angolare_s);
                        blkR.LayerName = P1.layername;
                        if (iSimmetria == 1)
                        {
                            blkR = blk_Vyz.AddRect(PP, BP.angolare_b, BP.angolare_s);
                            blkR.LayerName = P1.layername;
                            blkR.Transformby(m1);
                        }
                    }

                }

            }

            //disegna i DIMENSIONI CONNETTORI LATO TRAVE portata
            double rad_bullone = C1.angolo_alfa * PI / 180;
            string nomeBlkConnT4 = "";
            double kc = 0;
            // C1 lies along TB. iRot is PI plus its angle, so the block points into the beam. PMAS
            // and PMAI are two points on TB's top edge, h/2 off its axis and one beam length L
            // apart, used as the reference line for all C1 dimensions.
            if (C1.esiste == 1)
            {
                double iScale = 1, iScaleX = 1, iRot = 0;
                

                disegna_blk_connettore_2D(ref C1, true, ref VD);
                nomeBlkConnT4 = C1.blk2Dname;
                if (C1.tipo == 2)
                {
                    nomeBlkConnT4 = C1.blk2Dname;
                }
                iRot = PI + C1.angolo_alfa * PI / 180;

                PP = new double[2];
                PP[0] = TA.Pin[0] + (TA.b / 2);
                PP[1] = TA.Pin[2] + (TA.h / 2);
                // PMAA is a point 100 units from TA's top-right corner, perpendicular to the
                // slope. PMI, returned by geomInters for PP–PMAA against the top edge, becomes the
                // upper end of the dashed line l1.
                PMAA = clFunctionsGen.geomPolar(PP, rad + PI / 2, 100);

                double[] PMAS = new double[2];
                PMAS[0] = TB.Pin[0];
                PMAS[1] = TB.Pin[2];
                PMAS = clFunctionsGen.geomPolar(PMAS, rad + PI / 2, TB.h / 2);
                double[] PMAI = new double[2];
                PMAI = clFunctionsGen.geomPolar(PMAS, rad, TB.L);

                //estremo superiore connettore 
                PMI = clFunctionsGen.geomInters(0, PMAA, PP, PMAI, PMAS);
                double[] pDim = clFunctionsGen.geomPolar(PMI, (PI / 2) + C1.angolo_alfa * PI / 180, 0.5 * DimDist);
                // On "sbalzo" the dashed line instead goes from TB.Pin straight up by h/2, and
                // none of the aligned dimensions that follow are drawn.
                if (unione.tipo2 == "sbalzo")
                {
                    PP = new double[2];
                    PP[0] = TB.Pin[0];
                    PP[1] = TB.Pin[2];
                    PMI = new double[2];
                    PMI[0] = TB.Pin[0];
                    PMI[1] = TB.Pin[2] + TB.h / 2;
                }
                l1 = blk_Vyz.AddLine(PP, PMI);
                l1.LayerName = Layer_quote;
                l1.PenStyle = VdConstPen.vdPenCenterLined01;
                l1.LineTypeScale = linescale;
                if (unione.tipo2 != "sbalzo")
                {
                    dq = blk_Vyz.AddDimAligned(l1.StartPoint, l1.EndPoint, clFunctionsGen.geomPolar((double[])l1.EndPoint, rad, DimStyle2.TextHeight + 10));
                    dq.StyleName = DimStyle.StyleName;
                    dq.LayerName = Layer_quote;
                    PMAA = new double[2];
                    PMAA[0] = PP[0];
                    PMAA[1] = PP[1] - 100;
                    // Q1–Q2 is TB's bottom edge, one TB.h below the top edge. The height from TA's
                    // top-right corner down to it is dimensioned only when the gap exceeds 5
                    // units.
                    Q1 = clFunctionsGen.geomPolar(PMAS, rad + PI / 2, -TB.h);
                    Q2 = clFunctionsGen.geomPolar(Q1, rad, TB.L);
                    PMI = clFunctionsGen.geomInters(0, PMAA, PP, Q1, Q2);
                    //quota trave verso esterno per  le connessioni curve
                    if (clFunctionsGen.geomDistance(PP, PMI) > 5)
                    {

                        dq = blk_Vyz.AddDimAligned(PP, PMI, clFunctionsGen.geomPolar(PMI, 0, DimStyle2.TextHeight + 5));
                        dq.StyleName = DimStyle.StyleName;
                        dq.LayerName = Layer_quote;
                    }
                    //
                    //quota verso centro trave per piastra frontale 
                    PMI = new double[2];
                    // The horizontal dimension of limite_traslazione runs leftward from TA's
                    // top-right corner.
                    PMI[0] = PP[0] - limite_traslazione;
                    PMI[1] = PP[1];
                    // On "colmo_01" this dimension is always drawn. Otherwise it is skipped when
                    // the length equals TA.b, and since C1 exists in this branch, its line sits 20
                    // units above TA's top face.
                    if (estradosso_trave_orizzontale == 1)
                    {
                        if (unione.tipo2 == "colmo_01")
                        {
                            PMI = new double[2];
                            PMI[0] = PP[0] - limite_traslazione;
                            PMI[1] = PP[1];
                            dq = blk_Vyz.AddDimAligned(PP, PMI, clFunctionsGen.geomPolar(PMI, -PI / 2, 0.5 * DimDist));
                            dq.StyleName = DimStyle.StyleName;
                            dq.LayerName = Layer_quote;
                        }
                        else
                        {
                            PP = new double[] { PP[0] - 0 * TA.b, PP[1] };
                            double[] pQuota = new double[2];
                            pQuota[0] = PP[0] - limite_traslazione;
                            pQuota[1] = PP[1];
                            PMI = pQuota;

                            double[] limitePP = clFunctionsGen.geomPolar(pQuota, -PI / 2, 0.5 * DimDist);
                            //quando va a misura lo stacca dalla colonna
                            if (C1.esiste == 1)
                            {
                                limitePP[1] = (TA.Pin[2] + TA.h / 2) + 20;
                            }
                            if (limite_traslazione != TA.b)
                            {
                                dq = blk_Vyz.AddDimAligned(PP, PMI, limitePP);
                                dq.StyleName = DimStyle.StyleName;
                                dq.LayerName = Layer_quote;
                            }
                        }
                    }
                }

                //
                //dente trave                        
                if (dente_h > 0)
                {
                    // Tooth dimensions appear only when the x distance between outline vertices 0
                    // and 1 exceeds dente_h. They measure pl1's first edge both along the slope
                    // and across it.
                    d = TB.VertexList_long[0, 0] - TB.VertexList_long[1, 0];
                    if (d > dente_h)
                    {
                        Q1 = (double[])pl1.GetVertexAt(0);
                        Q2 = (double[])pl1.GetVertexAt(1);
                        PP = clFunctionsGen.geomPolar(Q1, rad + PI / 2, dente_h + 20);
                        dq = blk_Vyz.AddDimRotated(Q1, Q2, PP, rad);
                        dq.StyleName = DimStyle.StyleName;
                        dq.LayerName = Layer_quote;


                        PP = clFunctionsGen.geomPolar(Q1, rad, 20);
                        dq = blk_Vyz.AddDimRotated(Q1, Q2, PP, rad + PI / 2);
                        dq.StyleName = DimStyle.StyleName;
                        dq.LayerName = Layer_quote;
                    }
                }
                // d1 is the x step between C1 rows: dist_a1·cos(rad − alfa)/cos(alfa). With alfa =
                // 0 it reduces to dist_a1·cos(rad); for example 60 × 0.8 = 48.
                double d1 = C1.dist_a1 * Math.Cos(rad - (C1.angolo_alfa * PI / 180));
                d1 /= Math.Cos(C1.angolo_alfa * PI / 180);
                // One block per transverse row. Each is inserted at P0 with its rotation, then
                // moved to PP, so it turns about its own origin; Explode(false) turns each copy
                // into plain entities.
                for (i = 0; i < C1.foratura.numero_file_trasv; i++)
                {
                    d = i * d1;
                    PP[0] = C1.Pins[0] + d;
                    PP[1] = C1.Pins[2];

                    blkIns = blk_Vyz.InsertBlock(P0, nomeBlkConnT4, iScale, iScaleX, iRot);
                    blkIns.LayerName = C1.layername;
                    blkIns.Move(P0, PP);
                    blkIns.Invalidate();
                    blkIns.Explode(false);


                    // On "colmo_01" the mirrored connector is built by negating x and the rotation
                    // rather than through m1.
                    if ((iSimmetria == 1) && (unione.tipo2 == "colmo_01"))
                    {
                        blkIns = blk_Vyz.InsertBlock(P0, nomeBlkConnT4, iScale, iScaleX, iRot * -1);
                        blkIns.LayerName = C1.layername;
                        blkIns.Move(P0, new double[] { PP[0] * -1, PP[1] });
                        blkIns.Invalidate();
                        blkIns.Explode(false);

                    }


                    // Q1 is where the connector axis meets TB's top edge. The first spacing
                    // dimension starts from the end of l1, each later one from a point dist_a1
                    // back along the slope.
                    Q1 = clFunctionsGen.geomPolar(PP, PI / 2 + C1.angolo_alfa * PI / 180, 100);
                    Q1 = clFunctionsGen.geomInters(0, PP, Q1, PMAI, PMAS);
                    if (i == 0) { Q2 = (double[])l1.EndPoint; }
                    else { Q2 = clFunctionsGen.geomPolar(Q1, rad, -C1.dist_a1); }

                    dq = blk_Vyz.AddDimAligned(Q1, Q2, pDim);
                    dq.StyleName = DimStyle.StyleName;
                    dq.LayerName = Layer_quote;


                    // The head width is the larger of C1.d and the washer diameter, plus 1; for
                    // example d 8 with a 24 washer gives 25. The two side lines run from the head
                    // corners up to TB's top edge.
                    d = Math.Max(C1.d, C1.rondella.esiste * C1.rondella.dext) + 1;

                    //traccia testa e rondella
                    PMI = clFunctionsGen.geomPolar(PP, PI + rad_bullone, 0.5 * d);
                    if (C1.rondella.esiste * C1.rondella.H > 0)
                    {
                        PMI = clFunctionsGen.geomPolar(PMI, (-PI / 2) + rad_bullone, C1.rondella.H);
                    }
                    PMAA = clFunctionsGen.geomPolar(PMI, rad_bullone, d);
                    l2 = blk_Vyz.AddLine(PMI, PMAA);
                    l2.LayerName = TB.layername;

                    Q1 = clFunctionsGen.geomPolar(PMI, PI / 2 + rad_bullone, 100);
                    Q1 = clFunctionsGen.geomInters(0, PMI, Q1, PMAI, PMAS);
                    l2 = blk_Vyz.AddLine(PMI, Q1);
                    l2.LayerName = TB.layername;


                    Q1 = clFunctionsGen.geomPolar(PMAA, PI / 2 + rad_bullone, 100);
                    Q1 = clFunctionsGen.geomInters(0, PMAA, Q1, PMAI, PMAS);
                    l2 = blk_Vyz.AddLine(PMAA, Q1);
                    l2.LayerName = TB.layername;
                    //

                    PMI = clFunctionsGen.geomPolar(PP, (-PI / 2) + rad_bullone, C1.rondella.H * C1.rondella.esiste);
                    // Dimensions the embedment from the underside of head and washer up to the top
                    // edge. Distances of 1 unit or less are not dimensioned.
                    Q1 = clFunctionsGen.geomPolar(PMI, PI / 2 + rad_bullone, 100);
                    Q1 = clFunctionsGen.geomInters(0, PMI, Q1, PMAI, PMAS);
                    Q2 = clFunctionsGen.geomPolar(Q1, rad_bullone, -d / 2 - 3);


                    d = clFunctionsGen.geomDistance(PMI, Q1);
                    if (d > 1)
                    {
                        dq = blk_Vyz.AddDimAligned(PMI, Q1, Q2);
                        dq.StyleName = DimStyle2.StyleName;
                        dq.LayerName = Layer_quote;
                    }

                    // Only the first row sets kc: the vertical offset of TB's top edge above TA's
                    // top face at that connector. It is recomputed when BP exists, and the
                    // elevation uses it as the fill height.
                    if (i == 0)
                    {
                        //proiezione quota connettore - trave per eccentricità Nx
                        Q1 = clFunctionsGen.geomPolar(PMI, PI / 2, 100);
                        Q1 = clFunctionsGen.geomInters(0, PMI, Q1, PMAI, PMAS);
                        kc = Q1[1] - TA.Pin[2] - TA.h / 2;
                    }


                    d = 2 * C1.d;
                    Q1[0] = PP[0];
                    Q1[1] = PP[1] + 2 * C1.d;

                    Q2[0] = Q1[0];
                    Q2[1] = PP[1] - C1.L;

                    // The washer rectangle is rotated by iRot − PI, which equals the connector
                    // angle alone.
                    if (C1.rondella.esiste == 1)
                    {
                        d2 = iRot - PI;
                        PMI = clFunctionsGen.geomPolar(PP, d2, -C1.rondella.dext / 2);
                        d = C1.rondella.dext;
                        blkR = blk_Vyz.AddRect(PMI, C1.rondella.dext, -C1.rondella.H);
                        blkR.LayerName = C1.layername;
                        blkR.Rotate(PMI, d2);
                    }
                    // Bolt-type C1 gets a side nut and washer drawn Lnetta below its insertion
                    // point.
                    if (C1.is_tipo_bullone())
                    {
                        PP[0] = C1.Pins[0];
                        PP[1] = C1.Pins[2] - C1.Lnetta;

                        d = C1.rondella.esiste * C1.rondella.H;
                        disegna_dado_rondella_laterale(ref VD1, true, ref C1, PP, PI / 2.0, ref blk_Vyz);

                    }
                }
                //
                //QUOTE trave sbalzo
                if (unione.tipo2 == "sbalzo")
                {
                    // On "sbalzo" the earlier dashed line is erased and replaced by a vertical
                    // centre line through TB.Pin over TA's height, dimensioned to the far end of
                    // TA at Pin[0] + L.
                    l1.Erase();
                    PP = new double[2];
                    PP[0] = TB.Pin[0];
                    PP[1] = TA.Pin[2] + 0.5 * TA.h;

                    PMI = new double[2];
                    PMI[0] = PP[0];
                    PMI[1] = PP[1] - TA.h;

                    l1 = blk_Vyz.AddLine(PP, PMI);
                    l1.LayerName = Layer_quote;
                    l1.PenStyle = VdConstPen.vdPenCenterLined02;
                    l1.LineTypeScale = 1;

                    PP = new double[2];
                    PP[0] = TA.Pin[0] + TA.L;
                    PP[1] = PMI[1];

                    PMAA = new double[2];
                    PMAA[0] = PP[0];
                    PMAA[1] = PP[1] - 0.5 * DimDist;
                    dq = blk_Vyz.AddDimAligned(PP, PMI, PMAA);
                    dq.StyleName = DimStyle2.StyleName;
                    dq.LayerName = Layer_quote;


                }

            }

            //connettori angolare lato trave portante
            string nomeBlkConnT3 = "";
            // C3 rows on TA's side use the bolt name prepared earlier, unless tipo 2 forces the
            // plain block. Each row steps by dist_a2, and x is pulled back by the washer height
            // when a washer exists.
            if (C3.esiste == 1)
            {
                double iScale = 1, iScaleX = 1;
                nomeBlkConnT3 = nomeBlkBullone1;
                if (C3.tipo == 2)
                {
                    nomeBlkConnT3 = C3.blk2Dname;
                }
                // On "angtt" the C3 rows instead stack vertically at x = -C3.Pins[0], with blocks
                // turned PI/2.
                double rotConn = PI;
                if (unione.tipo2 == "angtt")
                {
                    rotConn = PI / 2;
                }
                for (i = 0; i < C3.foratura.numero_file_long; i++)
                {
                    d = i * C3.dist_a2;
                    PP[0] = C3.Pins[0] - C3.rondella.esiste * C3.rondella.H + d;
                    PP[1] = C3.Pins[2];
                    if (unione.tipo2 == "angtt")
                    {
                        PP[0] = -C3.Pins[0] + 0 * C3.rondella.esiste * C3.rondella.H;
                        PP[1] = C3.Pins[2] + d;
                    }
                    blkIns = blk_Vyz.InsertBlock(PP, nomeBlkConnT3, iScale, iScaleX, rotConn);
                    blkIns.LayerName = C3.layername;
                    blkIns.Invalidate();
                    // Bolt-type C3 gets no mirrored copy, since its full block was sized with (1 +
                    // iSimmetria) plate thicknesses.
                    if (!C3.is_tipo_bullone() && iSimmetria == 1)
                    {
                        blkIns = blk_Vyz.InsertBlock(PP, nomeBlkConnT3, iScale, iScaleX, rotConn);
                        blkIns.Transformby(m1);
                        blkIns.LayerName = C3.layername;
                        blkIns.Invalidate();
                    }
                }
            }

            //connettore intaglio
            string p4Char_Dir_chiodatura;
            // The notch connector C2 is drawn from its Pins along angle rad + alfa. Q1 is the
            // point geomInters gives against TB's bottom edge PInf–PInf2.
            if (C2.esiste == 1)
            {
                double iScale = 1, iScaleX = 1, iRot = 0;
                disegna_blk_connettore_2D(ref C2, true, ref VD);
                nomeBlkConnT4 = C2.blk2Dname;
                iRot = rad;
                PMI = new double[2];
                PMI[0] = C2.Pins[0];
                PMI[1] = C2.Pins[2];
                PMAA = clFunctionsGen.geomPolar(PMI, rad + C2.angolo_alfa * PI / 180, 100);
                double[] PInf = new double[2];
                PInf[0] = TB.Pin[0];
                PInf[1] = TB.Pin[2];
                PInf = clFunctionsGen.geomPolar(PInf, rad - PI / 2, TB.h / 2);
                double[] PInf2 = clFunctionsGen.geomPolar(PInf, rad, TB.L);
                Q1 = clFunctionsGen.geomInters(0, PMAA, PMI, PInf2, PInf);
                PMAA = new double[2];
                PMAA[0] = TA.Pin[0] + TA.b / 2;
                // PMAA starts the dimension chain at TA's top-right corner, lowered by dente_h.
                PMAA[1] = TA.Pin[2] + TA.h / 2 - dente_h;
                double[] pDim2 = clFunctionsGen.geomPolar(PMI, PI / 2 + C2.angolo_alfa * PI / 180, 0.5 * DimDist);
                // The leader starts halfway along the connector (C2.L/2) and runs TB.h + 150 in
                // direction 2·rad + alfa. When rad is 0 its end is pushed 50 to the right.
                double[] pTesto = clFunctionsGen.geomPolar(PMI, rad + C2.angolo_alfa * PI / 180, C2.L / 2);
                double[] pFine = clFunctionsGen.geomPolar(PMI, 2 * rad + C2.angolo_alfa * PI / 180, TB.h + 150);
                if (rad == 0)
                {
                    pFine[0] += 50;
                }
                l1 = blk_Vyz.AddLine(pTesto, pFine);
                l1.LayerName = Layer_quote;
                l1.LineTypeScale = linescale;
                pTesto = new double[] { pFine[0] - 50, pFine[1] + 20 };
                // The label reads "n. <count>  <designation>"; for tipo 2 without an archive id,
                // it adds "tutto filetto" when vite_gambo is 0 or "gambo liscio" when it is 1.
                // "connettore intaglio" goes 1.5 text heights above.
                p4Char_Dir_chiodatura = "n. " + C2.numero_elementi.ToString() + "  ";
                p4Char_Dir_chiodatura += C2.designazione_full;
                if (C2.vite_archivio_id == "" && C2.vite_gambo == 0 && C2.tipo == 2)
                {
                    p4Char_Dir_chiodatura += " (tutto filetto)";
                }
                if (C2.vite_archivio_id == "" && C2.vite_gambo == 1 && C2.tipo == 2)
                {
                    p4Char_Dir_chiodatura += " (gambo liscio)";
                }
                text = blk_Vyz.AddText(p4Char_Dir_chiodatura, pTesto, textH_Main3);
                text.LayerName = Layer_testi;
                pTesto = new double[] { pTesto[0], pTesto[1] + 1.5 * textH_Main3 };
                p4Char_Dir_chiodatura = "connettore intaglio";
                text = blk_Vyz.AddText(p4Char_Dir_chiodatura, pTesto, textH_Main3);
                text.LayerName = Layer_testi;

                // passo is dist_a1 divided by cos(alfa − 90) scaled by PI/180; with angolo_alfa =
                // 90 the argument is 0 and passo equals dist_a1.
                double passo = C2.dist_a1 / Math.Cos((C2.angolo_alfa - 90) * PI / 180);
                iRot = rad - PI / 2 + C2.angolo_alfa * PI / 180;
                for (i = 0; i < C2.foratura.numero_file_trasv; i++)
                {
                    // Rows advance along the slope from PMI by passo, and Q2 advances the same
                    // amount along the bottom edge to anchor each dimension.
                    d = i * passo;
                    PP = clFunctionsGen.geomPolar(PMI, rad, d);
                    Q2 = clFunctionsGen.geomPolar(Q1, rad, d);
                    blkIns = blk_Vyz.InsertBlock(P0, nomeBlkConnT4, iScale, iScaleX, iRot);
                    blkIns.LayerName = C1.layername;
                    blkIns.Move(P0, PP);
                    blkIns.Invalidate();
                    blkIns.Explode(false);

                    pDim2 = clFunctionsGen.geomPolar(Q2, rad - PI / 2, 0.5 * DimDist);
                    if (i == 0)
                    {
                        pDim2 = clFunctionsGen.geomPolar(Q2, rad - PI / 2, 50);
                    }
                    // Each dimension spans from the current row to the previous anchor, then PMAA
                    // moves to Q2, forming a continuous chain. The first dimension sits 50 off the
                    // edge, the rest 0.5·DimDist.
                    dq = blk_Vyz.AddDimAligned(Q2, PMAA, pDim2);
                    dq.StyleName = DimStyle2.StyleName;
                    dq.LayerName = Layer_quote;
                    PMAA = new double[] { Q2[0], Q2[1] };

                    if (C2.rondella.esiste == 1)
                    {
                        d2 = iRot - PI;
                        PMI = clFunctionsGen.geomPolar(PP, d2, -C2.rondella.dext / 2);
                        d = C2.rondella.dext;
                        blkR = blk_Vyz.AddRect(PMI, C2.rondella.dext, -C2.rondella.H);
                        blkR.LayerName = C2.layername;
                        blkR.Rotate(PMI, d2);
                    }
                    if (C1.tipo == 0)
                    {
                        PP[0] = C1.Pins[0];
                        PP[1] = C1.Pins[2] - C1.Lnetta;
                        d = C1.rondella.esiste * C1.rondella.H;
                        disegna_dado_rondella_laterale(ref VD1, true, ref C1, PP, PI / 2.0, ref blk_Vyz);
                    }
                }
            }

            /////////////////////////
            //VISTA XZ: trave portante + trave portata
            /////////////////////////
            layer_imposta(TA.layername);
            // In the elevation, x is the negated Pin[1] and y is Pin[2]; TA appears as an L×h
            // rectangle, or as a b×h cross-section on "sbalzo".
            PP[0] = -TA.Pin[1];
            PP[1] = TA.Pin[2] - TA.h / 2;
            if (unione.tipo2 == "sbalzo")
            {
                PP[0] = -TA.Pin[1] - TA.b / 2;
                blkR = blk_Vxz.AddRect(PP, TA.b, TA.h);
                blkR.LayerName = TA.layername;
            }
            else
            {
                blkR = blk_Vxz.AddRect(PP, TA.L, TA.h);
                blkR.LayerName = TA.layername;
                // A shaped bearing adds a line b·tan(rad) below TA's top, plus two stacked
                // dimensions at its end: one to the bottom face and one for the full height.
                if (estradosso_trave_orizzontale == 0)
                {
                    PP[1] += TA.h - TA.b * Math.Tan(rad);
                    l1 = blk_Vxz.AddLine(PP, new double[] { PP[0] + TA.L, PP[1] });
                    l1.LayerName = TA.layername;
                    PP = (double[])l1.EndPoint;
                    PMI = new double[] { PP[0], TA.Pin[2] - TA.h / 2 };
                    dq = blk_Vxz.AddDimAligned(PP, PMI, clFunctionsGen.geomPolar(PMI, 0, 2 * DimStyle.TextHeight));
                    dq.StyleName = DimStyle.StyleName;
                    dq.LayerName = Layer_quote;
                    PP = new double[] { PMI[0], TA.Pin[2] + TA.h / 2 };
                    dq = blk_Vxz.AddDimAligned(PP, PMI, clFunctionsGen.geomPolar(PMI, 0, 4 * DimStyle.TextHeight));
                    dq.StyleName = DimStyle.StyleName;
                    dq.LayerName = Layer_quote;
                }
            }

            // kc sets TB's drawn height. With an angle it is TB.h/cos_rad minus the tooth, e.g.
            // 200/0.8 − 50 = 200. On "ang03" it becomes the full depth (TA.tipo 0) or TB.L
            // (TA.tipo 1); later assignments override earlier ones.
            if (BP.esiste == 1)
            {
                kc = TB.h / cos_rad - dente_h;
            }
            if (unione.tipo2 == "ang03" && TA.tipo == 0)
            {
                kc = TB.h / cos_rad;
            }
            if (unione.tipo2 == "ang03" && TA.tipo == 1)
            {
                kc = TB.L;
            }
            // TB's rectangle starts on TA's top face at its left edge; Q1 is TB's top edge at the
            // far end of its length.
            PP[0] = TB.Pin[1] - TB.b / 2;
            PP[1] = TA.Pin[2] + TA.h / 2 + 0 * kc;
            Q1 = new double[] { TB.Pin[0], TB.Pin[2] };
            Q1 = clFunctionsGen.geomPolar(Q1, rad, TB.L);
            Q1 = clFunctionsGen.geomPolar(Q1, rad + PI / 2, TB.h / 2);
            // Height choice: by default from TA's top to that far top point, replaced by kc when
            // an angle exists, and by TB.L for "angv".
            d = Q1[1] - PP[1];
            if (BP.esiste == 1)
            {
                d = kc;
            }
            if (V_vert_or_inclin == "angv")
            {
                d = TB.L;
            }
            // On "ang03" and "angtt" with TA.tipo 0, the rectangle is centred on TB.Pin[2] by
            // dropping it half of kc.
            if (unione.tipo2 == "ang03" && TA.tipo == 0)
            {
                PP[1] = TB.Pin[2] - 0.5 * kc;
            }
            if (unione.tipo2 == "angtt" && TA.tipo == 0)
            {
                PP[1] = TB.Pin[2] - 0.5 * kc;
            }
            blkR = blk_Vxz.AddRect(PP, TB.b, d);
            blkR.LayerName = TA.layername;
            // The tooth shows as a dashed rectangle extending dente_h below the rectangle's base.
            if (dente_h > 0)
            {
                blkR = blk_Vxz.AddRect(PP, TB.b, -dente_h);
                blkR.LayerName = TA.layername;
                blkR.PenStyle = VdConstPen.vdPenCenterLined02;
                blkR.LineTypeScale = 40;
            }

            //cordone connettori lato trave portata
            if (C1.esiste == 1)
            {
                // Traces a hatched closed outline over TB's width from TA's top up kc units. When
                // that top lies below C1's level, the outline is notched up to C1.Pins[2] around
                // each connector row.
                PP[0] = TB.Pin[1] - TB.b / 2;
                PP[1] = TA.Pin[2] + TA.h / 2;
                pl2 = blk_Vxz.AddPolyLine(PP);
                pl2.AppendVertex(PP);
                PP[1] = PP[1] + kc;
                pl2.AppendVertex(PP);
                bool sottoConnettore = false;
                if (PP[1] < C1.Pins[2])
                {
                    sottoConnettore = true;
                }
                // Rows are centred across TB.b: with b 120, dist_a2 40 and 3 rows, d is 20, giving
                // rows at 20, 60 and 100 from the left edge.
                d = TB.b / 2 - C1.dist_a2 * (C1.foratura.numero_file_long - 1) / 2;
                d2 = Math.Max(C1.d, C1.rondella.esiste * C1.rondella.dext) + 1;
                Q1 = new double[] { PP[0], PP[1] };
                PMAA = new double[] { Q1[0], Q1[1] + 0.3 * DimDist };
                for (i = 0; i < C1.foratura.numero_file_long; i++)
                {
                    PMI = new double[] { PP[0] + d + i * C1.dist_a2 - d2 / 2, PP[1] };
                    if (sottoConnettore)
                    {
                        pl2.AppendVertex(PMI);
                    }
                    PMI[1] = C1.Pins[2];
                    if (sottoConnettore)
                    {
                        pl2.AppendVertex(PMI);
                    }
                    PMI[0] = PMI[0] + d2 / 2;
                    // Each row block is inserted with x scale cos(alfa) and rotation PI, showing
                    // the connector foreshortened by its tilt.
                    blkIns = blk_Vxz.InsertBlock(PMI, C1.blk2Dname, 1, Math.Cos(C1.angolo_alfa * PI / 180), PI);
                    blkIns.LayerName = C1.layername;
                    blkIns.Invalidate();
                    blkIns.Explode(false);
                    Q2 = new double[] { PMI[0], Q1[1] };
                    // Spacing dimensions chain from the left edge through each row along PMAA,
                    // 0.3·DimDist above the top line; the last one closes to the right edge.
                    dq = blk_Vxz.AddDimAligned(Q1, Q2, PMAA);
                    dq.StyleName = DimStyle2.StyleName;
                    dq.LayerName = Layer_quote;
                    Q1 = new double[] { Q2[0], Q2[1] };
                    PMI[0] = PMI[0] + d2 / 2;
                    if (sottoConnettore)
                    {
                        pl2.AppendVertex(PMI);
                    }
                    PMI[1] = PP[1];
                    if (sottoConnettore)
                    {
                        pl2.AppendVertex(PMI);
                    }
                }
                PP[0] = TB.Pin[1] + TB.b / 2;
                PP[1] = TA.Pin[2] + TA.h / 2;
                PP[1] = PP[1] + kc;
                pl2.AppendVertex(PP);
                dq = blk_Vxz.AddDimAligned(PP, Q1, PMAA);
                dq.StyleName = DimStyle2.StyleName;
                dq.LayerName = Layer_quote;
                PP[1] = PP[1] - kc;
                pl2.AppendVertex(PP);
                pl2.Flag = VdConstPlineFlag.vdConstPLFClosed;
                pl2.LayerName = TA.layername;
                pl2.FillMode = VdConstFill.vdConstHatching;
                pl2.hatchScale = scalaApporti_vert;
                pl2.hatchAngle = scalaApporti_orizz * PI / 180;
                pl2.ShowBoundary = true;
            }

            layer_imposta(TA.layername);
            //angolare colonna
            if (BP.esiste == 1)
            {
                // Only angolare_std values 0 and 1 draw the angle in the elevation.
                // angolareSulFianco requires "ang03" or "angtt" and TB.tipo 0.
                if (BP.angolare_std == 1 || BP.angolare_std == 0)
                {
                    pl2 = blk_Vxz.AddPolyLine(P0);
                    bool angolareSulFianco = (unione.tipo2 == "ang03" || unione.tipo2 == "angtt") && TB.tipo == 0;
                    if (angolareSulFianco)
                    {
                        // angolare sul fianco
                        if (dir_trubo_back != "" && unione.tipo2 == "angtt")
                        {
                            // With a front block on "angtt", the angle is inserted turned PI/2 at
                            // TB's left face. Otherwise a closed rectangle of L1 by angolare_b is
                            // traced at P0, extending to the left.
                            PMAA = new double[2];
                            PMAA[0] = TB.Pin[1] - (TB.b / 2) - 0 * BP.angolare_s;
                            PMAA[1] = BP.Pins[2] - BP.angolare_b / 2;
                            blkIns = blk_Vxz.InsertBlock(PMAA, dir_trubo_back, 1, 1, PI / 2);
                            blkIns.Invalidate();
                        }
                        else
                        {
                            PP = new double[] { P0[0], P0[1] + BP.angolare_b };
                            pl2.AppendVertex(PP);

                            PP = new double[] { PP[0] - BP.angolare_L1, PP[1] };
                            pl2.AppendVertex(PP);

                            PP = new double[] { PP[0], P0[1] };
                            pl2.AppendVertex(PP);

                            PP = new double[] { P0[0], P0[1] };
                            pl2.AppendVertex(PP);

                            PP = new double[] { TB.Pin[1] - (TB.b / 2), BP.Pins[2] - BP.angolare_b / 2 };
                            pl2.LayerName = P1.layername;
                        }

                        // The flank case always adds a hatched thickness rectangle just outside
                        // TB's left face.
                        PMAA = new double[2];
                        PMAA[0] = TB.Pin[1] - (TB.b / 2) - BP.angolare_s;
                        PMAA[1] = BP.Pins[2] - BP.angolare_b / 2;
                        blkR = blk_Vxz.AddRect(PMAA, BP.angolare_s, BP.angolare_b);
                        blkR.LayerName = P1.layername;
                        blkR.FillMode = VdConstFill.vdConstHatching;
                        blkR.hatchScale = scalaApporti_vert / 2;
                        blkR.hatchAngle = scalaApporti_orizz * PI / 180;
                    }
                    else
                    {
                        // For an angle under TB, the L-shaped profile is traced at P0: up L2,
                        // across s, down to s, out to L1 and back. It is hatched and later moved
                        // to TB's right face on TA's top.
                        PP = new double[] { P0[0], P0[1] + BP.angolare_L2 };
                        pl2.AppendVertex(PP);

                        PP = new double[] { PP[0] + BP.angolare_s, PP[1] };
                        pl2.AppendVertex(PP);

                        PP = new double[] { PP[0], P0[1] + BP.angolare_s };
                        pl2.AppendVertex(PP);

                        PP = new double[] { P0[0] + BP.angolare_L1, PP[1] };
                        pl2.AppendVertex(PP);

                        PP = new double[] { PP[0], P0[1] };
                        pl2.AppendVertex(PP);

                        PP = new double[] { P0[0], P0[1] };
                        pl2.AppendVertex(PP);

                        pl2.LayerName = P1.layername;
                        pl2.FillMode = VdConstFill.vdConstHatching;
                        pl2.hatchScale = scalaApporti_vert / 2;
                        pl2.hatchAngle = scalaApporti_orizz * PI / 180;
                        pl2.ShowBoundary = true;

                        PP = new double[] { TB.Pin[1] + (TB.b / 2), TA.Pin[2] + TA.h / 2 };
                    }
                    //Spostamento in spessore
                    double[,] PPP = (double[,])pl2.VertexList; //Salva posizione prima di traslare

                    // PPP was copied from the polyline before this Move, so the second angle can
                    // mirror coordinates relative to P0. Moving first would mirror the already
                    // placed shape.
                    pl2.Move(P0, PP); //Necessario per cordone
                    // When the front block was inserted, the traced polyline is only needed as a
                    // position reference and is erased.
                    if (dir_trubo_back != "" && unione.tipo2 == "angtt")
                    {
                        pl2.Erase();
                    }

                    //quota angolare colonna

                    textH_tab = textH_Main3;
                    // The leader starts at the middle of the angle leg. On the flank it rises to
                    // 50 above TA's top and turns 250 left; otherwise it runs up at PI/3 for
                    // 1.5·L1 and turns 5 right.
                    if (angolareSulFianco)
                    {
                        Q1[0] = PP[0] - BP.angolare_L1 / 2;
                        Q1[1] = PP[1] + BP.angolare_b / 2;
                        Q2 = clFunctionsGen.geomPolar(Q1, 0.75 * PI, 60);
                        Q2[1] = TA.Pin[2] + TA.h / 2 + 50;
                    }
                    else
                    {
                        Q1[0] = PP[0] + BP.angolare_s / 2;
                        Q1[1] = PP[1] + BP.angolare_L2 / 2;
                        Q2 = clFunctionsGen.geomPolar(Q1, PI / 3, 1.5 * BP.angolare_L1);
                    }

                    l1 = blk_Vxz.AddLine(Q1, Q2);
                    l1.LayerName = Layer_testi;
                    if (angolareSulFianco)
                    {
                        Q1 = new double[] { Q2[0] - 250, Q2[1] };
                    }
                    else
                    {
                        Q1 = new double[] { Q2[0] + 5, Q2[1] };
                    }

                    l1 = blk_Vxz.AddLine(Q1, Q2);
                    l1.LayerName = Layer_testi;
                    if (angolareSulFianco)
                    {
                        Q1 = new double[] { Q1[0], Q2[1] - 0.5 * textH_tab };
                    }
                    else
                    {
                        Q1 = new double[] { Q2[0] + 5, Q2[1] - 0.5 * textH_tab };
                    }

                    // For a standard angle, the nailing line is written 1.5 text heights below the
                    // shelf, then Q1 returns up so the size line sits above it.
                    if (BP.angolare_std == 1)
                    {
                        Q1 = new double[] { Q1[0], Q1[1] - 1.5 * textH_tab };
                        p4Char_Dir_chiodatura = " " + BP.angolare_connettore_descr + " a chiodatura ";
                        if (BP.angolare_chiodatura_totale == 0)
                        {
                            p4Char_Dir_chiodatura += "parziale";
                        }
                        else
                        {
                            p4Char_Dir_chiodatura += "totale";
                        }
                        text = blk_Vxz.AddText(p4Char_Dir_chiodatura, Q1, textH_tab);
                        text.LayerName = Layer_testi;
                        Q1 = new double[] { Q1[0], Q1[1] + 1.5 * textH_tab };
                    }

                    // A standard angle shows description, manufacturer and L1/L2xbxs. A custom
                    // angle shows only the sizes.
                    p4Char_Dir_chiodatura = BP.angolare_descrizione + " " + BP.angolare_produttore + " (" +
                                                BP.angolare_L1.ToString() + "/" + BP.angolare_L2.ToString() + "x" + BP.angolare_b.ToString() + "x" + BP.angolare_s.ToString() + ")";
                    if (BP.angolare_std == 0)
                    {
                        p4Char_Dir_chiodatura = BP.angolare_L1.ToString() + "/" + BP.angolare_L2.ToString() + "x" + BP.angolare_b.ToString() + "x" + BP.angolare_s.ToString();
                    }
                    text = blk_Vxz.AddText(p4Char_Dir_chiodatura, Q1, textH_tab);
                    text.LayerName = Layer_testi;
                    Q1 = new double[] { Q1[0], Q1[1] + 1.5 * textH_tab };

                    //angolare dimesioninati
                    p4Char_Dir_chiodatura = "angolare tipo";
                    // The count line reads "angolare tipo" or "2 angolari tipo" plus the type. For
                    // custom angles it reads "n. 1 angolare" or "n. 2 angolari".
                    if (BP.angolare_disposizione == 1)
                    {
                        p4Char_Dir_chiodatura = "2 angolari tipo";
                    }
                    p4Char_Dir_chiodatura += BP.angolare_tipo;
                    if (BP.angolare_std == 0 && BP.angolare_disposizione == 0)
                    {
                        p4Char_Dir_chiodatura = "n. 1 angolare";
                    }
                    if (BP.angolare_std == 0 && BP.angolare_disposizione == 1)
                    {
                        p4Char_Dir_chiodatura = "n. 2 angolari";
                    }
                    text = blk_Vxz.AddText(p4Char_Dir_chiodatura, Q1, textH_tab);
                    text.LayerName = Layer_testi;
                    Q1 = new double[] { Q1[0], Q1[1] + 1.5 * textH_tab };


                    // immagine angolare
                    string imgPath = System.Windows.Forms.Application.StartupPath + "\\img\\angolari\\" + BP.angolare_img_2D;
                    // Image names are relative to img\angolari under the startup path, unless the
                    // name contains a backslash, in which case it is used as given.
                    if (BP.angolare_img_2D.Contains("\\"))
                    {
                        imgPath = BP.angolare_img_2D;
                    }
                    // Only standard angles with an existing 2D image get pictures. The 3D image is
                    // placed 10 units right of the 2D one and sized 10000 divided by its pixel
                    // height, so a 200 px image gives 50.
                    if (File.Exists(imgPath) && BP.angolare_std == 1)
                    {
                        Image img = new Bitmap(imgPath);
                        d2 = img.Height;
                        d = 10000 / d2;
                        d = 100;
                        vdImage w;
                        w = blk_Vxz.AddImage(imgPath, Q1, d);
                        w.LayerName = Layer_testi;
                        double[] PMO;
                        PMO = (double[])w.GetBoundingBox();
                        PP = new double[] { PMO[2] + 10, Q1[1] };
                        imgPath = System.Windows.Forms.Application.StartupPath + "\\img\\angolari\\" + BP.angolare_img_3D;
                        if (File.Exists(imgPath))
                        {
                            img = new Bitmap(imgPath);
                            d2 = img.Height;
                            d = 10000 / d2;
                            w = blk_Vxz.AddImage(imgPath, PP, d);
                            w.LayerName = Layer_testi;
                        }
                    }

                    // A second angle (disposizione 1) on "angtt" with a front block is inserted
                    // turned -PI/2 on TB's right face with its own hatched thickness strip.
                    // Otherwise PPP is mirrored in x and moved to the opposite face.
                    if (BP.angolare_disposizione == 1)
                    {
                        if ((dir_trubo_back != "") && (unione.tipo2 == "angtt"))
                        {
                            PMAA = new double[2];
                            PMAA[0] = TB.Pin[1] + (TB.b / 2) + 0 * BP.angolare_s;
                            PMAA[1] = BP.Pins[2] - BP.angolare_b / 2;
                            PP = new double[] { PMAA[0], PMAA[1] + BP.angolare_b };
                            blkIns = blk_Vxz.InsertBlock(PP, dir_trubo_back, 1, 1, -PI / 2);
                            blkIns.Invalidate();

                            blkR = blk_Vxz.AddRect(PMAA, BP.angolare_s, BP.angolare_b);
                            blkR.LayerName = P1.layername;
                            blkR.FillMode = VdConstFill.vdConstHatching;
                            blkR.hatchScale = scalaApporti_vert / 2;
                            blkR.hatchAngle = scalaApporti_orizz * PI / 180;
                        }
                        else
                        {
                            for (i = 0; i < PPP.GetLength(0); i++) //Traslo la geometria
                            {
                                PPP[i, 0] = -PPP[i, 0];
                            }
                            pl2 = blk_Vxz.AddPolyLine(PPP);
                            pl2.LayerName = P1.layername;
                            PP = new double[] { TB.Pin[1] + (TB.b / 2), TA.Pin[2] + TA.h / 2 };

                            if (angolareSulFianco)
                            {
                                PP[1] = BP.Pins[2] - BP.angolare_b / 2;
                                blkR = blk_Vxz.AddRect(PP, BP.angolare_s, BP.angolare_b);
                                blkR.LayerName = P1.layername;
                                blkR.FillMode = VdConstFill.vdConstHatching;
                                blkR.hatchScale = scalaApporti_vert / 2;
                                blkR.hatchAngle = scalaApporti_orizz * PI / 180;
                            }
                            else
                            {
                                PP = new double[] { TB.Pin[1] - (TB.b / 2), TA.Pin[2] + TA.h / 2 };
                                pl2.FillMode = VdConstFill.vdConstHatching;
                                pl2.hatchScale = scalaApporti_vert / 2;
                                pl2.hatchAngle = scalaApporti_orizz * PI / 180;
                                pl2.ShowBoundary = true;
                            }

                            pl2.Move(P0, PP);
                        }
                    }
                }
            }
            //angolare secondario
            string blkSecConn = "";
            // C4 rows on TB's side use the bolt name prepared earlier, or the plain block for tipo
            // 2.
            if (C4.esiste == 1)
            {
                double iScale = 1, iScaleX = 1;
                blkSecConn = nomeBlkBullone2;
                if (C4.tipo == 2)
                {//no dado no rondella - bullone tutto filetto
                    blkSecConn = C4.blk2Dname;
                }
                //
                //angolare colonna a trave inclinato
                //
                if (unione.tipo2 == "angtt")
                {
                    // On "angtt", C4 rows stack along z every dist_a2 and point PI/2. Non-bolt
                    // types get a facing copy TB.b + 2·P2.s to the left when there are two angles.
                    for (i = 0; i < C4.foratura.numero_file_long; i++)
                    {
                        d = i * C4.dist_a2;

                        PP[0] = C4.Pins[1];
                        PP[1] = C4.Pins[2] + d;

                        blkIns = blk_Vxz.InsertBlock(PP, blkSecConn, iScale, iScaleX, PI / 2);
                        blkIns.LayerName = C4.layername;


                        if ((BP.angolare_disposizione == 1) && (!C4.is_tipo_bullone()))
                        {
                            PMI = new double[2];
                            PMI[0] = PP[0] - TB.b - 2 * P2.s;
                            PMI[1] = PP[1];
                            blkIns = blk_Vxz.InsertBlock(PMI, blkSecConn, iScale, iScaleX, -PI / 2);
                            blkIns.LayerName = C4.layername;
                        }
                    }
                }
                else
                {
                    // Other types step C4 every dist_a1 pointing -PI/2, with the facing copy to
                    // the right.
                    for (i = 0; i < C4.foratura.numero_file_trasv; i++)
                    {
                        d = i * C4.dist_a1;
                        PP[0] = C4.Pins[1];
                        PP[1] = C4.Pins[2] + d;

                        blkIns = blk_Vxz.InsertBlock(PP, blkSecConn, iScale, iScaleX, -PI / 2);
                        blkIns.LayerName = C4.layername;

                        if ((BP.angolare_disposizione == 1) && (!C4.is_tipo_bullone()))
                        {
                            PMI = new double[2];
                            PMI[0] = PP[0] + TB.b + 2 * P2.s;
                            PMI[1] = PP[1];
                            blkIns = blk_Vxz.InsertBlock(PMI, blkSecConn, iScale, iScaleX, PI / 2);
                            blkIns.LayerName = C4.layername;
                        }
                    }
                }
            }

            //connettori angolare lato trave portante in vista XZ
            nomeBlkConnT3 = "";
            if (C3.esiste == 1)
            {
                double iScale = 1, iScaleX = 1;
                // The XZ view uses C3's full block name directly, not the name chosen earlier for
                // the section, and draws no C3 for "angtt".
                nomeBlkConnT3 = C3.blk2DFullname;
                if (C3.tipo == 2)
                {
                    nomeBlkConnT3 = C3.blk2Dname;
                }
                if (!(unione.tipo2 == "angtt"))
                {
                    for (i = 0; i < C3.foratura.numero_file_trasv; i++)
                    {
                        d = i * C3.dist_a1;
                        PP[0] = C3.Pins[1] - d;
                        PP[1] = C3.Pins[2];

                        blkIns = blk_Vxz.InsertBlock(PP, nomeBlkConnT3, iScale, iScaleX, -PI);
                        blkIns.LayerName = C3.layername;

                        if (BP.angolare_disposizione == 1)
                        {
                            // The second angle's connector is mirrored about TB.Pin[1]: with
                            // Pin[1] = 0 and x = -80, iX is 160, giving x = 80.
                            double iX = 2 * (TB.Pin[1] - PP[0]);
                            PMI = new double[2];
                            PMI[0] = PP[0] + iX;
                            PMI[1] = PP[1];
                            blkIns = blk_Vxz.InsertBlock(PMI, nomeBlkConnT3, iScale, iScaleX, PI);
                            blkIns.LayerName = C4.layername;
                        }
                    }
                }
            }

            //PIASTRA forata
            if (unione.tipo2 == "angtt")
            {
                // Plan for "angtt": TA runs from Pin[1] − L to Pin[1], and TB's length is
                // foreshortened to L·cos_rad.
                PP = new double[2];
                PP[0] = TA.Pin[0] - TA.b / 2;
                PP[1] = TA.Pin[1] - TA.L;
                blkR = blk_Vxy.AddRect(PP, TA.b, TA.L);
                blkR.LayerName = TA.layername;

                //angolare per la colonna

                PP = new double[2];
                PP[0] = TB.Pin[0];
                PP[1] = TB.Pin[1] - TB.b / 2;
                blkR = blk_Vxy.AddRect(PP, TB.L * cos_rad, TB.b);
                blkR.LayerName = TB.layername;
                if (iSimmetria == 1)
                {
                    blkR = blk_Vxy.AddRect(PP, TB.L * cos_rad, TB.b);
                    blkR.LayerName = TB.layername;
                    blkR.Transformby(m1);
                }
                //connesso coloca con ANGOLO DI TAGLIO

                if (BP.esiste == 1)
                {
                    // Any exception while inserting the side plate blocks skips the rest of this
                    // block and drawing continues; missing block names therefore leave the plates
                    // out.
                    try
                    {
                        //PIASTRE
                        PP[0] = BP.Pins[0];
                        PP[1] = BP.Pins[1] + TB.b / 2;
                        if (BP.angolare_disposizione == 1)
                        {
                            blkIns = blk_Vxy.InsertBlock(PP, BP.blkname_2D_lat, 1, 1, 0);
                            blkIns.Invalidate();
                            blkIns.LayerName = P2.layername;
                            blkIns.Explode(false);
                            if (iSimmetria == 1)
                            {
                                blkIns = blk_Vxy.InsertBlock(PP, BP.blkname_2D_lat, 1, 1, 0);
                                blkIns.Transformby(m1);
                                blkIns.Invalidate();
                                blkIns.LayerName = P2.layername;
                                blkIns.Explode(false);
                            }

                        }
                        // The main side plate is inserted at P0, flipped with RotateX(PI) and
                        // translated one TB.b below PP. Doing both through one matrix keeps the
                        // flip about the block origin.
                        blkIns = blk_Vxy.InsertBlock(P0, BP.blkname_2D_lat, 1, 1, 0);
                        blkIns.Invalidate();
                        m = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
                        m.Init();
                        m.RotateX(PI);
                        m.Translate(PP[0], PP[1] - TB.b, 0);
                        blkIns.Transformby(m);
                        blkIns.LayerName = P2.layername;
                        blkIns.Explode(false);

                        if (iSimmetria == 1)
                        {
                            blkIns = blk_Vxy.InsertBlock(P0, BP.blkname_2D_lat, 1, 1, 0);
                            blkIns.Invalidate();
                            m = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
                            m.Init();
                            m.RotateX(PI);
                            m.Translate(PP[0], PP[1] - TB.b, 0);
                            blkIns.Transformby(m);
                            blkIns.Transformby(m1);
                            blkIns.LayerName = P2.layername;
                            blkIns.Explode(false);
                        }
                    }
                    catch
                    {

                    }
                }

                //
                //connettori trave portante
                //
                try
                {
                    // C3 rows in plan sit TA.b plus two P1 thicknesses from C3.Pins[0] and step in
                    // y by dist_a1. With two angles, each row is mirrored about TB.Pin[1] via y −
                    // 2·(y − Pin[1]).
                    if (C3.esiste == 1)
                    {
                        for (i = 0; i < C3.foratura.numero_file_trasv; i++)
                        {
                            d = i * C3.dist_a1;
                            PP[0] = C3.Pins[0] + TA.b + 2 * P1.s + 0 * C3.rondella.esiste * C3.rondella.H;
                            PP[1] = C3.Pins[1] + d;

                            blkIns = blk_Vxy.InsertBlock(PP, nomeBlkConnT3, 1, 1, PI / 2);
                            blkIns.LayerName = C3.layername;
                            blkIns.Invalidate();
                            if (iSimmetria == 1 && !C3.is_tipo_bullone())
                            {
                                blkIns = blk_Vxy.InsertBlock(PP, nomeBlkConnT3, 1, 1, PI / 2);
                                blkIns.Transformby(m1);
                                blkIns.LayerName = C3.layername;
                                blkIns.Invalidate();
                            }

                            if (BP.angolare_disposizione == 1)
                            {
                                double yy = (PP[1] - TB.Pin[1]);

                                PMI = new double[2];
                                PMI[0] = PP[0];
                                PMI[1] = PP[1] - 2 * yy;
                                blkIns = blk_Vxy.InsertBlock(PMI, nomeBlkConnT3, 1, 1, PI / 2);
                                blkIns.LayerName = C3.layername;

                                if (iSimmetria == 1 && !C3.is_tipo_bullone())
                                {
                                    blkIns = blk_Vxy.InsertBlock(PMI, nomeBlkConnT3, 1, 1, PI / 2);
                                    blkIns.Transformby(m1);
                                    blkIns.LayerName = C3.layername;
                                    blkIns.Invalidate();
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                //
                //Connettori trave portata
                //
                try
                {
                    // C4 rows in plan start at the negated Pins[0] and step by dist_a1 in x. The
                    // facing copy for non-bolt types sits TB.b + 2·P2.s lower.
                    for (i = 0; i < C4.foratura.numero_file_trasv; i++)
                    {
                        PP[0] = -C4.Pins[0] + (i * C4.dist_a1);
                        PP[1] = C4.Pins[1];
                        blkIns = blk_Vxy.InsertBlock(PP, blkSecConn, 1, 1, PI);
                        blkIns.LayerName = C4.layername;
                        blkIns.Invalidate();
                        if (iSimmetria == 1)
                        {
                            blkIns = blk_Vxy.InsertBlock(PP, blkSecConn, 1, 1, PI);
                            blkIns.Transformby(m1);
                            blkIns.LayerName = C4.layername;
                            blkIns.Invalidate();
                        }
                        if (BP.angolare_disposizione == 1 && !C4.is_tipo_bullone())
                        {
                            PMI = new double[2];
                            PMI[0] = PP[0];
                            PMI[1] = PP[1] - TB.b - 2 * P2.s;
                            blkIns = blk_Vxy.InsertBlock(PMI, blkSecConn, 1, 1, 0);
                            blkIns.LayerName = C4.layername;
                            if (iSimmetria == 1)
                            {
                                blkIns = blk_Vxy.InsertBlock(PMI, blkSecConn, 1, 1, 0);
                                blkIns.Transformby(m1);
                                blkIns.LayerName = C4.layername;
                                blkIns.Invalidate();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            //CONNESSONE CON IL SECONDAR
            if (unione.tipo2 == "ang_01") //diagonale
            {
                // Plan for "ang_01": TA is drawn in two pieces that stop at TB's edges, so TB
                // appears to pass between them.
                PP = new double[2];
                PP[0] = TB.Pin[0];
                PP[1] = TB.Pin[1] - TB.b / 2;
                blkR = blk_Vxy.AddRect(PP, TB.L * cos_rad, TB.b);
                blkR.LayerName = TB.layername;

                PMI = new double[2];
                PMI[0] = TA.Pin[0] - TA.b / 2;
                PMI[1] = TA.Pin[1] - TA.L;
                blkR = blk_Vxy.AddRect(PMI, TA.b, PP[1] - PMI[1]);
                blkR.LayerName = TA.layername;


                PMI = new double[2];
                PMI[0] = TA.Pin[0] - TA.b / 2;
                PMI[1] = TB.Pin[1] + TB.b / 2;
                blkR = blk_Vxy.AddRect(PMI, TA.b, TA.Pin[1] - PP[1] - TB.b);
                blkR.LayerName = TA.layername;

                //angolare giunzione trave
                if (BP.esiste == 1)
                {
                    try
                    {
                        // A single angle in "ang_01" is drawn below BP.Pins[1] as a thickness
                        // strip plus either P1's front block or a b×h rectangle. Other layouts
                        // start at TB's upper face.
                        if (BP.angolare == 1 && BP.angolare_disposizione == 0 && unione.tipo2 == "ang_01")
                        {
                            PP[0] = BP.Pins[0] + P1.Pins[0];
                            PP[1] = BP.Pins[1] - P1.s;

                            blkR = blk_Vxy.AddRect(PP, P1.b, P1.s);
                            blkR.LayerName = P1.layername;
                            PP[1] = BP.Pins[1] - P1.h;

                            if (VD.ActiveDocument.Blocks.FindName(P1.blk2D_name_front) != null)
                            {
                                blkIns = blk_Vxy.InsertBlock(PP, P1.blk2D_name_front, 1, 1, 0);
                                blkIns.Invalidate();
                                blkIns.LayerName = P2.layername;
                                blkIns.Explode(false);
                            }
                            else
                            {
                                blkR = blk_Vxy.AddRect(PP, P1.b, P1.h);
                                blkR.LayerName = P2.layername;
                            }
                        }
                        else
                        {
                            PP[0] = BP.Pins[0] + P1.Pins[0];
                            PP[1] = BP.Pins[1] + TB.b / 2;
                            blkR = blk_Vxy.AddRect(PP, P1.b, P1.s);
                            blkR.LayerName = P1.layername;
                            if (VD.ActiveDocument.Blocks.FindName(P1.blk2D_name_front) != null)
                            {
                                blkIns = blk_Vxy.InsertBlock(PP, P1.blk2D_name_front, 1, 1, 0);
                                blkIns.Invalidate();
                                blkIns.LayerName = P2.layername;
                                blkIns.Explode(false);
                                // With two angles and a front block, the second copy is shifted by
                                // P1.b and turned PI at TB's lower face, so both angles face the
                                // beam.
                                if (BP.angolare_disposizione == 1)
                                {
                                    if (unione.tipo2 != "ang_01") PP[0] = PP[0] + P1.b;
                                    if (unione.tipo2 == "ang_01") PP[0] = PP[0] + P1.b;
                                    PP[1] = BP.Pins[1] - TB.b / 2;
                                    blkIns = blk_Vxy.InsertBlock(PP, P1.blk2D_name_front, 1, 1, PI);
                                    blkIns.Invalidate();
                                    blkIns.LayerName = P2.layername;
                                    blkIns.Explode(false);
                                    blkR = blk_Vxy.AddRect(PP, -P1.b, -P1.s);
                                    blkR.LayerName = P1.layername;
                                }
                            }
                            else
                            {
                                blkR = blk_Vxy.AddRect(PP, P1.b, P1.h);
                                blkR.LayerName = P2.layername;
                                if (BP.angolare_disposizione == 1)
                                {
                                    if (unione.tipo2 != "ang_01") PP[0] = PP[0] + P1.b;
                                    PP[1] = BP.Pins[1] - TB.b / 2;
                                    blkR = blk_Vxy.AddRect(PP, P1.b, -P1.h);
                                    blkR.LayerName = P1.layername;
                                    blkR = blk_Vxy.AddRect(PP, P1.b, -P1.s);
                                    blkR.LayerName = P2.layername;
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }


            }
            //

            /////////////////////////
            // UNISCO ROSPETTIVE TABELLE CON DETTAGLI
            /////////////////////////
            double[] v1 = (double[])blk_Vyz.GetBoundingBox();
            double[] v2 = new double[2];
            double[] v3 = (double[])blk_Vyz.GetBoundingBox();
            PMI = new double[3];
            // The section block is placed at the drawing origin. Bounding boxes here are read as
            // min x, min y, max x, max y at indices 0 to 3.
            blkIns = VD1.ActiveDocument.Entities.InsertBlock(PMI, blk_Vyz.Name, 1, 1, 0);
            blkIns.Invalidate();
            blkIns.Explode(false);



            // PMAA[0] is the section's right edge, used to place the elevation. v2 is the anchor
            // for the next table, starting 200 below the section's bottom-left.
            PMAA = new double[2];
            PMAA[0] = PMI[0] + v3[2];
            v2 = new double[2];
            v2[0] = PMI[0] + v3[0];
            v2[1] = PMI[1] + v3[1] - 200;

            //vista in pianta
            double[] v4 = (double[])blk_Vxy.GetBoundingBox();
            // The plan is inserted only if it is wider than 10 and has height, with its top 200
            // below the section. The table anchor then moves 200 right of the plan, level with its
            // top.
            if (v4[2] - v4[0] > 10 && v4[3] - v4[1] > 0)
            {
                PP = new double[2];
                PP[0] = PMI[0];
                PP[1] = v3[1] - 200 - v4[3] + PMI[1];
                blkIns = VD1.ActiveDocument.Entities.InsertBlock(PP, blk_Vxy.Name, 1, 1, 0);
                blkIns.Invalidate();
                blkIns.Explode(false);
                v2 = new double[2];
                v2[0] = PP[0] + v4[2] + 200;
                v2[1] = PP[1] + v4[3];
            }

            //vista laterale
            double[] v5 = (double[])blk_Vxz.GetBoundingBox();
            // The elevation is aligned so its left edge sits 100 right of the section, at y = 0.
            PP[0] = PMAA[0] - v5[0] + 100;
            PP[1] = 0;
            blkIns = VD1.ActiveDocument.Entities.InsertBlock(PP, blk_Vxz.Name, 1, 1, 0);
            blkIns.Invalidate();
            blkIns.Explode(false);

            double[] ppTab = new double[2];
            // The beam table lists TA and TB, plus a third beam only when one exists with esiste =
            // 1. Its top-left corner is placed at v2, and ppTab records its bottom-left for the
            // plate table.
            if (chkTabTravi.Checked)
            {
                scalaQuote = 1;

                msgListPredim = unione.XmlDoc.CreateElement("msgList");
                List<clTrave> travi = new List<clTrave>();
                travi.Add(TA);
                travi.Add(TB);
                if (unione.travi.Count > 2)
                {
                    if (unione.travi[2].esiste == 1)
                    {
                        travi.Add(unione.travi[2]);
                    }
                }

                vdBlock blkTabTravi = disegna_tabella_componenti_travi("Tabella travi", travi, scalaQuote, msgListPredim, 0, 0, 0, 0, true, true, ref VD1);
                v1 = (double[])blkTabTravi.GetBoundingBox();

                PP = new double[2];
                PP[0] = v2[0] - v1[0];
                PP[1] = v2[1] - v1[3];
                blkIns = VD1.ActiveDocument.Entities.InsertBlock(PP, blkTabTravi.Name, 1, 1, 0);
                blkIns.Invalidate();
                blkIns.Explode(false);
                ppTab[0] = PP[0] + v1[0];
                ppTab[1] = PP[1] + v1[1];
                v2[0] = v2[0] + v1[2] + 100;
                v2[1] = PP[1] - v1[3];
            }

            if (chkTabConn.Checked)
            {
                // Runs only with the connector-table option; when the beam table is off, ppTab
                // stays at (0, 0) and anchors the later tables there.
                v1 = (double[])blkIns.GetBoundingBox();
                PMI[0] = v1[2];

                // Totals stored on the connectors: C3 doubles its count; C4 doubles when not a
                // bolt. Symmetry doubles C4 again and non-bolt C3 again, so 6 non-bolt C4 become
                // 24.
                C3.numero_elementi_tot = 2 * C3.numero_elementi;
                C4.numero_elementi_tot = C4.numero_elementi;
                if (!C4.is_tipo_bullone())
                {
                    C4.numero_elementi_tot = 2 * C4.numero_elementi_tot;
                }

                if (iSimmetria == 1)
                {
                    if (!C3.is_tipo_bullone())
                    {
                        C3.numero_elementi_tot = 2 * C3.numero_elementi_tot;
                        C3.numero_elementi_str = C3.numero_elementi_tot.ToString();
                    }
                    C4.numero_elementi_tot = 2 * C4.numero_elementi_tot;
                }
                // The connector table is built in VD and looked up by name there; if the lookup
                // fails, nothing is inserted and v2 and ppTab stay as they were.
                string vBlkName = disegna_tabella_connettori(ref unione, 90, ref VD).Name;
                vdBlock blkTabConn = (vdBlock)VD.ActiveDocument.Blocks.FindName(vBlkName);

                if (blkTabConn != null)
                {
                    v1 = (double[])blkTabConn.GetBoundingBox();
                    PP = new double[2];
                    PP[0] = v2[0] - v1[0];
                    PP[1] = v2[1] - v1[3];
                    blkIns = VD1.ActiveDocument.Entities.InsertBlock(PP, blkTabConn.Name, 1, 1, 0);
                    blkIns.Invalidate();
                    blkIns.Explode(false);
                    v2[0] = v2[0] + v1[2] + 100;
                    v2[1] = PP[1] - v1[3];
                    // ppTab[1] keeps the lowest y reached by the tables, so the plate table goes
                    // below both.
                    ppTab[1] = Math.Min(ppTab[1], PP[1] - v1[1]);
                }
            }



            // The plate table needs the option and an existing plate block. It is composed from up
            // to three helper blocks, each inserted into blkTabPiastre then erased.
            if (chkTabPiastre.Checked && BP.esiste != 0)
            {
                vdBlock blkTabPiastre = VD1.ActiveDocument.Blocks.Add("blkTabPiastre", P0);
                double[] pAlto = new double[2];
                double dx = 100, yn = 30, zt = 10;


                //richiamo cordone d'angolo
                clSaldatura s;
                s = new clSaldatura();
                s.esiste = 0;
                if (BP.Saldature.Count > 0)
                {
                    s = BP.Saldature[0];
                }
                clSaldaturaCordone c;
                c = new clSaldaturaCordone();
                if (s.Cordoni.Count > 0)
                {
                    c = s.Cordoni[0];
                }
                double L_cordone = c.L;
                if (L_cordone == 0) L_cordone = Math.Min(P2.h, P1.h);


                ///
                /// Blocco piastra alla del trave fissa
                ///

                vdBlock blkSup = VD1.ActiveDocument.Blocks.Add("blkTabPiastraBase", P0);

                // The first helper shows the TA-side plate: front block, title and width and
                // height dimensions. With scalaQuote 1, each dimension text is its measured length
                // rounded to an integer.
                PMI = new double[2];
                PMI[0] = 0;
                PMI[1] = 0;
                blkR = blkSup.AddRect(PMI, P1.b * scalaQuote, P2.s * scalaQuote);
                blkR.LayerName = P1.layername;
                try
                {
                    PMI = new double[2];
                    PMI[0] = 0;
                    PMI[1] = 0 * P2.Pins[1] * scalaQuote;

                    if (VD.ActiveDocument.Blocks.FindName(P2.blk2D_name_front) != null)
                    {
                        blkIns = blkSup.InsertBlock(PMI, P1.blk2D_name_front, scalaQuote, scalaQuote, 0);
                        blkIns.LayerName = P1.layername;
                        blkIns.Invalidate();
                        blkIns.Explode(false);
                        v1 = (double[])blkIns.GetBoundingBox();
                        Q1 = new double[] { v1[0], v1[1] };
                        Q2 = new double[] { v1[2], v1[1] };
                        pAlto = new double[] { v1[2], v1[3] };
                        PP = new double[] { v1[0], v1[3] + 2 * zt };
                        text = blkSup.AddText("Lato L1 (trave portante)", PP, textH_tab);
                        text.LayerName = Layer_testi;
                        double[] pDimTab = new double[] { Q1[0], Q1[1] - yn };
                        dq = blkSup.AddDimAligned(Q1, Q2, pDimTab);
                        dq.StyleName = DimStyle2.StyleName;
                        dq.LayerName = Layer_quote;
                        dq.dimText = Math.Round(dq.DimLength / scalaQuote, 0).ToString();

                        pDimTab = new double[] { Q1[0] - yn, Q1[1] };
                        dq = blkSup.AddDimAligned(Q1, new double[] { Q1[0], pAlto[1] }, pDimTab);
                        dq.StyleName = DimStyle2.StyleName;
                        dq.LayerName = Layer_quote;
                        dq.dimText = Math.Round(dq.DimLength / scalaQuote, 0).ToString();
                        //
                        v1 = (double[])blkTabPiastre.GetBoundingBox();
                        // Each helper is placed 50 units past the current table contents, measured
                        // from their bounding box, so the pieces line up left to right.
                        PP = new double[2];
                        PP[0] = v1[0] + 50;
                        v1 = (double[])blkSup.GetBoundingBox();
                        PP[0] = PP[0] - v1[0];
                        blkIns = blkTabPiastre.InsertBlock(PP, blkSup.Name, scalaQuote, scalaQuote, 0);
                        blkIns.LayerName = P2.layername;
                        blkIns.Invalidate();
                        blkIns.Explode(false);
                        blkSup.Erase();
                    }

                }
                catch (Exception)
                {

                }
                ///
                /// Blocco piastra alla del trave portata
                ///

                blkSup = VD1.ActiveDocument.Blocks.Add("blkTabPiastraAttacco", P0);
                // The second helper repeats the layout for P2's front block, labelled for TB's
                // side.
                PMI = new double[2];
                PMI[0] = 0 * P1.s * scalaQuote;
                PMI[1] = 0 * P1.Pins[1] * scalaQuote;

                blkR = blkSup.AddRect(PMI, P1.b * scalaQuote, P1.s * scalaQuote);
                blkR.LayerName = P1.layername;
                try
                {
                    PMI = new double[2];
                    PMI[0] = 0;
                    PMI[1] = 0 * P2.Pins[1] * scalaQuote;

                    blkIns = blkSup.InsertBlock(PMI, P2.blk2D_name_front, scalaQuote, scalaQuote, 0);
                    blkIns.LayerName = P2.layername;
                    blkIns.Invalidate();
                    blkIns.Explode(false);
                    v1 = (double[])blkIns.GetBoundingBox();
                    Q1 = new double[] { v1[0], v1[1] };
                    Q2 = new double[] { v1[2], v1[1] };
                    pAlto = new double[] { v1[2], v1[3] };
                    PP = new double[] { v1[0], v1[3] + 2 * zt };
                    text = blkSup.AddText("Lato L2 (trave portata)", PP, textH_tab);
                    text.LayerName = Layer_testi;
                    //

                    double[] pDimTab = new double[] { Q1[0], Q1[1] - yn };
                    dq = blkSup.AddDimAligned(Q1, Q2, pDimTab);
                    dq.StyleName = DimStyle2.StyleName;
                    dq.LayerName = Layer_quote;
                    dq.dimText = Math.Round(dq.DimLength / scalaQuote, 0).ToString();

                    pDimTab = new double[] { Q1[0] - yn, Q1[1] };
                    dq = blkSup.AddDimAligned(Q1, new double[] { Q1[0], pAlto[1] }, pDimTab);
                    dq.StyleName = DimStyle2.StyleName;
                    dq.LayerName = Layer_quote;
                    dq.dimText = Math.Round(dq.DimLength / scalaQuote, 0).ToString();
                    ///
                    v1 = (double[])blkTabPiastre.GetBoundingBox();
                    PP = new double[2];
                    PP[0] = v1[2] + 50;
                    v1 = (double[])blkSup.GetBoundingBox();
                    PP[0] = PP[0] - v1[0];
                    blkIns = blkTabPiastre.InsertBlock(PP, blkSup.Name, scalaQuote, scalaQuote, 0);
                    blkIns.LayerName = P2.layername;
                    blkIns.Invalidate();
                    blkIns.Explode(false);
                    blkSup.Erase();
                }
                catch (Exception)
                {

                }
                //
                // Blocco arpporti saldati
                //
                blkSup = VD1.ActiveDocument.Blocks.Add("blkTabPiastraSez", P0);
                PMI = new double[2];
                try
                {
                    // The third helper holds the angle's dimensioned block; an exception in any
                    // helper only drops that helper.
                    blkIns = blkSup.InsertBlock(PMI, BP.angolare_blk2D_quotato, scalaQuote, scalaQuote, 0);
                    blkIns.LayerName = P2.layername;
                    blkIns.Invalidate();
                    blkIns.Explode(false);
                    v1 = (double[])blkTabPiastre.GetBoundingBox();
                    PP = new double[2];
                    PP[0] = v1[2] + 50;
                    v1 = (double[])blkSup.GetBoundingBox();
                    PP[0] = PP[0] - v1[0];
                    blkIns = blkTabPiastre.InsertBlock(PP, blkSup.Name, scalaQuote, scalaQuote, 0);
                    blkIns.LayerName = P2.layername;
                    blkIns.Invalidate();
                    blkIns.Explode(false);

                    blkSup.Erase();
                }
                catch (Exception)
                {

                }

                // Text lines start 1.5·zt below the table contents and go down 1.5 text heights
                // each: type and count, sizes, then either nailing or the C3/C4 connector counts.
                v1 = (double[])blkTabPiastre.GetBoundingBox();
                Q1[0] = v1[0] + 0 * dx;
                Q1[1] = v1[1] - 1.5 * zt;
                if (BP.angolare_std == 1)
                {
                    p4Char_Dir_chiodatura = "angolare tipo";
                    if (BP.angolare_disposizione == 1)
                    {
                        p4Char_Dir_chiodatura = "2 angolari tipo";
                    }
                    p4Char_Dir_chiodatura += BP.angolare_tipo;
                    text = blkTabPiastre.AddText(p4Char_Dir_chiodatura, Q1, textH_tab);
                    text.LayerName = Layer_testi;
                }
                else
                {
                    p4Char_Dir_chiodatura = "n. 1 angolare ";
                    if (BP.angolare_disposizione == 1)
                    {
                        p4Char_Dir_chiodatura = "n. 2 angolari ";
                    }
                    text = blkTabPiastre.AddText(p4Char_Dir_chiodatura, Q1, textH_tab);
                    text.LayerName = Layer_testi;
                }

                Q1 = new double[] { Q1[0], Q1[1] - 1.5 * textH_tab };
                if (BP.angolare_std == 1)
                {
                    p4Char_Dir_chiodatura = BP.angolare_descrizione + " " + BP.angolare_produttore + " (" +
                                                BP.angolare_L1.ToString() + "/" + BP.angolare_L2.ToString() + "x" + BP.angolare_b.ToString() + "x" + BP.angolare_s.ToString() + ")";
                }
                else
                {
                    p4Char_Dir_chiodatura = " dim. " +
                                               BP.angolare_L1.ToString() + "/" + BP.angolare_L2.ToString() + "x" + BP.angolare_b.ToString() + "x" + BP.angolare_s.ToString();
                }
                text = blkTabPiastre.AddText(p4Char_Dir_chiodatura, Q1, textH_tab);
                text.LayerName = Layer_testi;

                Q1 = new double[] { Q1[0], Q1[1] - 1.5 * textH_tab };
                if (BP.angolare_std == 1)
                {
                    p4Char_Dir_chiodatura = " " + BP.angolare_connettore_descr + " a chiodatura ";
                    if (BP.angolare_chiodatura_totale == 0)
                    {
                        p4Char_Dir_chiodatura += "parziale";
                    }
                    else
                    {
                        p4Char_Dir_chiodatura += "totale";
                    }
                    text = blkTabPiastre.AddText(p4Char_Dir_chiodatura, Q1, textH_tab);
                    text.LayerName = Layer_testi;
                }
                else
                {
                    p4Char_Dir_chiodatura = " connettori lato L1 (trave portante) : n. " + C3.numero_elementi.ToString() + " " + C3.descrizione + " (per angolare)";
                    text = blkTabPiastre.AddText(p4Char_Dir_chiodatura, Q1, textH_tab);
                    text.LayerName = Layer_testi;

                    Q1 = new double[] { Q1[0], Q1[1] - 1.5 * textH_tab };
                    p4Char_Dir_chiodatura = " connettori lato L2 (trave portata) : n. " + C4.numero_elementi.ToString() + " " + C4.descrizione + " (per angolare)";
                    text = blkTabPiastre.AddText(p4Char_Dir_chiodatura, Q1, textH_tab);
                    text.LayerName = Layer_testi;

                }

                v1 = (double[])blkTabPiastre.GetBoundingBox();
                PP = new double[2];
                PP[0] = v1[0];
                PP[1] = v1[3] + 10;


                // The title is written 10 above the contents at height 1.5·zt (15); a frame then
                // surrounds everything with a 20-unit margin, adding 40 to width and height.
                text = blkTabPiastre.AddText("Tabella piastre", PP, 1.5 * zt);
                text.LayerName = Layer_testi;
                v1 = (double[])blkTabPiastre.GetBoundingBox();
                PP = new double[2];
                PP[0] = v1[0] - 20;
                PP[1] = v1[1] - 20;
                d = v1[2] - v1[0] + 40;
                d2 = v1[3] - v1[1] + 40;
                blkR = blkTabPiastre.AddRect(PP, d, d2);
                blkR.LayerName = Layer_linee_costruzione;


                //
                // Blocco piastre inserimento
                //
                if (blkTabPiastre != null)
                {
                    // The finished table is aligned with ppTab's x, with its top dx (100) below
                    // ppTab's y.
                    v1 = (double[])blkTabPiastre.GetBoundingBox();
                    PMI[0] = ppTab[0] - v1[0];
                    PMI[1] = ppTab[1] - v1[3] - dx;
                    blkIns = VD1.ActiveDocument.Entities.InsertBlock(PMI, blkTabPiastre.Name, 1, 1, 0);
                    blkIns.Invalidate();
                    blkIns.Explode(false);
                }
            }

            // explode2D is reset to 0 once the joint is drawn.
            unione.explode2D = 0;

            // Zooms VD1 to extents unless the no-zoom option is checked.
            if (!tsbNoZoom2D_U.Checked) VD1.CommandAction.Zoom("E");

            // Appends a header and each line of report to the report text box, keeping what was
            // already there.
            RTB_report.Text += "REPORT\n\n";
            foreach (string R in report)
            {
                RTB_report.Text += R + "\n";
            }
        }
    }
}
