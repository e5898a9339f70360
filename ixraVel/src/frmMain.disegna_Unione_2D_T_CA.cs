/*
 * Builds a 2D drawing of a joint from the first trave, elem_ca, plate block FLG and connector
 * con_fv of unione. Three projections are collected into the blocks blk_Vyz, blk_Vxz and blk_Vxy
 * of VD1's document, then inserted and exploded into VD1's entities, with Vxz to the right of Vyz
 * and Vxy below both; optional connector, anchor, plate and extradosso tables are gathered into
 * blkExtra and placed beside Vxy. unione.tipo2 ("" or "ang_01", with "TT01" touching only the
 * reinforcement screws) picks which plate, anchor and connector layouts are drawn, while pfirst,
 * aluStaffa and tipo_elem_ca steer placement inside each view. Some helpers draw on the VD passed
 * in while the views and the final layout go to the VD1 field, and form fields such as P0, PI,
 * DimDist, DimStyle2 and Layer_quote are shared with other drawing methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Xml.Linq;
using System.Management;
using Microsoft.Win32;

using VDF_PL5 = VDProLib5;
using AxVDF_PL5 = AxVDProLib5;

using System.Drawing;



namespace ixraVel
{
    public partial class frmMain
    {

        /// <summary>
        /// Both arguments are taken by ref, so the helpers it calls, and the "ang_01" branch
        /// further down, can change unione's plates and connectors in place. It returns silently,
        /// drawing nothing, when unione is null or lacks a trave, a plate block with at least two
        /// plates, or a bolt. Only index 0 of each list is drawn here.
        /// </summary>
        private void disegna_Unione_2D_T_CA_01(ref clUnione unione, ref AxVDF_PL5.AxVDPro VD)
        {
            // A null joint is not an error here: nothing is drawn and no message is shown.
            if (unione == null)
            {
                return;
            }
            if (unione.travi.Count < 1)
            {
                return;
            }
            // Only the first trave and the first elem_ca take part; any further entries in these
            // lists are ignored by this method.
            clTrave trave = unione.travi[0];
            clAstaCA elem_ca = unione.asteCA[0];


            if (unione.blocchiPiastre.Count < 1)
            {
                return;
            }
            // FLG's first two plates are always drawn as PFlg_est and PFlg_int. A third and fourth
            // plate, when present, become PFlg_infA and PFlg_infB.
            clBloccoPiastre FLG = unione.blocchiPiastre[0];
            if (FLG.piastre.Count < 2)
            {
                return;
            }
            clPiastra PFlg_est = FLG.piastre[0];
            clPiastra PFlg_int = FLG.piastre[1];
            // These placeholders carry esiste = 0, so every later "esiste == 1" test skips the
            // optional lower plates without a null check when FLG holds only two or three plates.
            clPiastra PFlg_infA = new clPiastra();
            PFlg_infA.esiste = 0;
            PFlg_infA.disegna = 0;
            clPiastra PFlg_infB = new clPiastra();
            PFlg_infB.esiste = 0;
            PFlg_infB.disegna = 0;
            if (FLG.piastre.Count > 2)
            {
                PFlg_infA = FLG.piastre[2];
            }
            if (FLG.piastre.Count > 3)
            {
                PFlg_infB = FLG.piastre[3];
            }
            clParametro par_word = null;

            // Rows, washers, nut positions and hole dimensions all come from con_fv, so a joint
            // without bolts is not drawn.
            if (unione.bulloni.Count < 1)
            {
                return;
            }
            clConnettore con_fv = unione.bulloni[0];


            // Ancoraggio and its tirafondo feed every anchor insertion in all three views and the
            // anchor table, using the counts, edge distances and pitches stored on Ancoraggio.
            clBloccoAncoraggio Ancoraggio = FLG.Ancoraggio;
            clTirafondo Tirafondo = Ancoraggio.tirafondo;
            //
            clPiastra PAnc = clFunctionsGen.func_find_piastra("tag-psup", 0, ref unione.piastre);
            // ok_tab_estr becomes true only when the "tag-psup" plate, the anchor block of kind 2
            // and the "tag-conn_estrad" connector are all found and the plate has esiste = 1.
            // Together with chkTabPiastre it gates the extradosso table at the end.
            clBloccoAncoraggio FLC = clFunctionsGen.func_Find_bloccoAncoraggio("", 2, ref unione.BlocchiAncoraggio);
            clConnettore CoEstrad = null;
            CoEstrad = clFunctionsGen.func_find_connettore("tag-conn_estrad", 0, ref unione.bulloni);
            bool ok_tab_estr = false;
            if (PAnc != null && FLC != null && CoEstrad != null)
            {
                if (PAnc.esiste == 1)
                {
                    ok_tab_estr = true;
                }
            }

            // When no connector of kind 12 exists, a placeholder with esiste = 0 stands in, so the
            // reinforcement screw section below is skipped without a null check.
            clConnettore Con_Corr = clFunctionsGen.func_find_connettore("", 12, ref unione.bulloni);
            if (Con_Corr == null)
            {
                Con_Corr = new clConnettore();
                Con_Corr.esiste = 0;
            }

            // The matrix is created again and initialised before the anchors are drawn. Its only
            // transform is applied to the mirrored "ang_01" plan outline.
            VDF_PL5.vdmatrix pl_ma = (VDF_PL5.vdmatrix)VD.CreateInstance(VDF_PL5.VdConstObjectType.vdMatrix);
            VDF_PL5.vdLine line;
            VDF_PL5.vdPolyline pl;
            VDF_PL5.vdBlock vd_blk_temp, vd_blk_Vxz, vd_blk_Vyz, vd_blk_Vxy, blk_bb;
            VDF_PL5.vdInsert ins;
            VDF_PL5.vdText txt;
            VDF_PL5.vdRect rect;
            VDF_PL5.vdCircle circ;
            VDF_PL5.vdDimension Qt;
            //
            double tH1_sec = Progetto.settings.dxf_text_H1_sec;
            // tH2_sec sizes the reinforcement screw labels and the extradosso table, and tH3_sec
            // sizes the plate notes and the balloon numbers. tH1_sec is overwritten with tH2_sec
            // before the plate table title is written.
            double tH2_sec = Progetto.settings.dxf_text_H2_sec;
            double tH3_sec = Progetto.settings.dxf_text_H3_sec;

            // "blktemp" lives in VD's document, while the three view blocks are created in VD1's.
            // Each view block gathers one projection and is placed into VD1's entities only at the
            // end.
            vd_blk_temp = VD.ActiveDocument.Blocks.Add("blktemp", P0);
            vd_blk_Vxz = VD1.ActiveDocument.Blocks.Add("blk_Vxz", P0);
            vd_blk_Vyz = VD1.ActiveDocument.Blocks.Add("blk_Vyz", P0);
            vd_blk_Vxy = VD1.ActiveDocument.Blocks.Add("blk_Vxy", P0);

            // Rxy is stored in degrees; ang is the same slope in radians. For example, Rxy = 30
            // gives 0.5236.
            double ang = Math.PI * trave.Rxy / 180;

            //====================================== primo connettore =====
            disegna_blk_connettore_2D(ref con_fv, true, ref VD);

            // VD1 is switched to the "VTOP" / "WIRE" setting through clFunctionDisegna before any
            // view is drawn.
            clFunctionDisegna.VD_imposta_vista(ref VD1, "VTOP", "WIRE", true);


            // When the parameter is missing, a message is shown and tipo_elem_ca stays 0, so
            // drawing goes on with the value-0 layout. Values 0, 1 and 2 set the name; any other
            // value leaves the name as it was. Later branches test only "== 0", so every other
            // value takes the else geometry.
            par_word = new clParametro();
            int tipo_elem_ca = 0;
            par_word = func_Find_parametro("tipo_elem_ca", ref elem_ca.Parametri);
            if (par_word == null)
            {
                MessageBox.Show("manca parametro unione tipo_elem_ca");
            }
            else
            {
                tipo_elem_ca = clFunctionsGen.func_converti_string_to_int(par_word.value);
            }
            if (tipo_elem_ca == 0)
                elem_ca.nome = "pilastro c.a.";
            if (tipo_elem_ca == 1)
                elem_ca.nome = "trave c.a.";
            if (tipo_elem_ca == 2)
                elem_ca.nome = "soletta c.a.";


            // con_tr_rif stays empty when the parameter is missing. It is compared with "fp" here
            // and with "t90", "ft" and "fp" in the plate table, and any other value keeps
            // horizontal rows and vertical columns.
            string con_tr_rif = "";
            par_word = func_Find_parametro("connettore_trave_riferimento", ref con_fv.Parametri);
            if (par_word == null)
            {
                MessageBox.Show("manca parametro unione connettore_trave_riferimento");
            }
            else
            {
                con_tr_rif = par_word.value;
            }

            // angolo_piastra is read in degrees. The values 1 and -1000 mean "use the trave slope
            // ang"; any other value is converted to radians, e.g. 15 gives 0.2618. A missing
            // parameter leaves 0, which converts to 0 rad.
            double ang_princ = 0;
            par_word = func_Find_parametro("angolo_piastra", ref FLG.Parametri);
            if (par_word != null)
            {
                ang_princ = clFunctionsGen.func_converti_string_to_db(par_word.value);
            }
            if (ang_princ == 1 || ang_princ == -1000)
            {
                ang_princ = ang;
            }
            else
            {
                ang_princ = ang_princ * PI / 180;
            }


            par_word = func_Find_parametro("gioco_fl_trave", ref FLG.Parametri);
            if (par_word != null)
            {
                clFunctionsGen.func_converti_string_to_db(par_word.value);
            }

            int i = 0;
            int j = 0;
            // 
            double[] P = new double[] { 0, 0 };
            // These scratch points are reused by every section below, and many steps change their
            // elements in place rather than allocating new arrays, so a point's value at any step
            // depends on the steps before it.
            double[] P1 = new double[] { 0, 0 };
            double[] P2 = new double[] { 0, 0 };
            double[] P3 = new double[] { 0, 0 };
            double[] P4 = new double[] { 0, 0 };
            double[] P5 = new double[] { 0, 0 };
            double[] P6 = new double[] { 0, 0 };
            double[] P7 = new double[] { 0, 0 };
            double[] P8 = new double[] { 0, 0 };
            double[] P9 = new double[] { 0, 0 };
            double[] Ptemp = new double[] { 0, 0 };
            double[] Pm = new double[] { 0, 0 };
            double[] Pbb = new double[] { 0, 0, 0, 0 };
            // hp scales the plate table drawings. Each dimension there rewrites its text as
            // DimLength / hp rounded to a whole number, so the labels stay in real units; with hp
            // = 1 both operations leave values unchanged.
            double hp = 1;
            double dist = 0; double distx = 0; double disy = 0;
            double ang_insert = 0;
            //
            double LGiuntoMax = 100;
            // HGiuntoMax (50) is the usual offset of dimension lines from the measured edge.
            // LGiuntoMax (100) is the horizontal gap left between the parts of the plate table.
            double HGiuntoMax = 50;

            //
            if (trave == null) { return; }
            if (elem_ca == null) { return; }
            // Hatched plate sections use hatchScale fs / 2 = 10 and hatchAngle alpha converted to
            // radians, i.e. 45 degrees = 0.7854.
            double fs = 20;
            double alpha = 45;
            //
            double gamma = Math.PI * trave.Rz / 180;
            //================== piastre trave e flangia  =============================================
            int pfirst = 0;
            // pfirst = 1 needs two plates with simmetria[0] == 1 and simmetria[3] non-zero.
            // PFlg_int is then drawn on both faces of the trave, outside each face, in the X-Z
            // view and in the plate table, and connector and nut positions move out by PFlg_int.s.
            if (PFlg_int.num_piastre == 2 && PFlg_int.simmetria != null && PFlg_int.simmetria[0] == 1 && PFlg_int.simmetria[3] != 0)
            {
                pfirst = 1;
            }
            // With a StaffaAlu that has an archive id, anchor positions come from its
            // Punti_Ancoraggio instead of the base plate holes. The connector and anchor tables
            // are skipped, the plate table comes from disegna_tabella_StaffaAlu_Std, and the hole
            // dimension loops in the plate table stop at once.
            bool aluStaffa = false;
            if (FLG.StaffaAlu != null && FLG.StaffaAlu.archivio_id != "")
            {
                aluStaffa = true;
            }
            // For "ang_01" the two plates take their sizes from the FLG angle fields. This is done
            // before their blocks are built so the blocks match, and it changes the plate objects
            // held by unione.
            if (unione.tipo2 == "ang_01")
            {
                PFlg_est.b = FLG.angolare_L1;
                PFlg_est.h = FLG.angolare_b;
                PFlg_int.b = FLG.angolare_L2;
                PFlg_int.h = FLG.angolare_b;
            }
            // These calls build the plate blocks whose blk2D_name_front is inserted later:
            // PFlg_int in the Y-Z view and the base table, PFlg_infB in the Y-Z view and below the
            // base. PFlg_infA gets no block and is drawn only as rectangles.
            disegna_piastra_blk(PFlg_est, ref VD);
            disegna_piastra_blk(PFlg_int, ref VD);
            if (PFlg_infB.esiste == 1)
            {
                disegna_piastra_blk(PFlg_infB, ref VD);
            }

            layer_imposta("linee_costruzione");
            layer_imposta(trave.layername);

            // Dividing trave.h by cg2 gives the vertical depth of the sloped section along the
            // trave axis line. For example, h = 200 and ang = 30 degrees give 230.9, so the top
            // and bottom edges sit 115.5 above and below Pin[2].
            double cg2 = Math.Cos(ang);
            //=========================================================================
            VD.ActiveDocument.Blocks.Add(trave.blk2Dname, P0);
            //------  Piano Z=costante ------------
            P1[0] = trave.Pin[0];
            // In blk_Vyz the horizontal coordinate comes from Pin[0] and the vertical one from
            // Pin[2].
            P1[1] = trave.Pin[2];
            // The generic outline is used as returned. When disegna_da_profilo is 1 and
            // VertexList_long exists, that list replaces it and, being built around the origin, is
            // moved from P0 to P1. Either way the outline is closed and then rotated by ang about
            // P1.
            pl = vd_blk_Vyz.AddPolyLine(disegna_pl_trave_2D(trave, 0, true, ref VD).VertexList);
            if (trave.disegna_da_profilo == 1)
            {
                if (trave.VertexList_long != null)
                {
                    pl.VertexList = trave.VertexList_long;
                    pl.Move(P0, P1);
                }
            }
            pl.Flag = VDF_PL5.VdConstPlineFlag.vdPLINE_CLOSED;
            pl.LayerName = trave.layername;
            pl.Rotate(P1, ang);

            //elemento c.a.
            if (tipo_elem_ca == 0)
            {
                // With tipo 0 the rectangle starts at Pins[2] and rises by L. Any other tipo
                // centres a height of h on Pins[2]. Example with b = 300, h = 500, Pins = (0, y,
                // 1000) and tipo 1: corner (-150, 750), size 300 x 500.
                P1 = new double[] { elem_ca.Pins[0] - elem_ca.b / 2, elem_ca.Pins[2] };
                distx = elem_ca.L;
            }
            else
            {
                P1 = new double[] { elem_ca.Pins[0] - elem_ca.b / 2, elem_ca.Pins[2] - elem_ca.h / 2 };
                distx = elem_ca.h;
            }
            rect = vd_blk_Vyz.AddRect(P1, elem_ca.b, distx);
            rect.LayerName = elem_ca.layername;

            //---------- quote lati
            P = new double[] { P1[0], P1[1] + distx };
            // Two side dimensions of the elem_ca rectangle: its height along the left edge, offset
            // DimDist to the left, and its width along the bottom edge, offset DimDist below.
            // DimDist is the form's current value here; it is set to 50 only further down.
            Pm = new double[] { P1[0] + elem_ca.b, P1[1] };
            Ptemp = new double[] { P1[0] - DimDist, P1[1] };
            Qt = vd_blk_Vyz.AddDimAligned(P1, P, Ptemp);
            Qt.StyleName = DimStyle2.StyleName;
            Qt.LayerName = Layer_quote;
            Ptemp = new double[] { P1[0], P1[1] - DimDist };
            Qt = vd_blk_Vyz.AddDimAligned(P1, Pm, Ptemp);
            Qt.StyleName = DimStyle2.StyleName;
            Qt.LayerName = Layer_quote;

            //----alto
            P = new double[] { P1[0] + elem_ca.b, P1[1] + distx };
            // The gap from the top of elem_ca to the top edge of the trave at its axis (Pin[2] +
            // 0.5 h / cg2) is dimensioned along the right edge only when it is at least 5, so
            // near-flush edges get no dimension. Example: elem top 1250 and trave top 1115.5 give
            // 134.5.
            Pm = new double[] { trave.Pin[0], trave.Pin[2] + 0.5 * trave.h / cg2 };
            //-----spunta per asse elemento ca in vista yz
            if (Math.Abs(Pm[1] - P[1]) >= 5)
            {
                Pm = new double[] { P[0], Pm[1] };
                Ptemp = new double[] { P[0] - 20, P[1] };
                Qt = vd_blk_Vyz.AddDimAligned(P, Pm, Ptemp);
                Qt.StyleName = DimStyle2.StyleName;
                Qt.LayerName = Layer_quote;
            }

            //----basso
            P = new double[] { P1[0] + elem_ca.b, P1[1] };
            // Same check and dimension for the bottom: the elem_ca bottom edge against the trave
            // bottom edge at its axis.
            Pm = new double[] { trave.Pin[0], trave.Pin[2] - 0.5 * trave.h / cg2 };
            //-----spunta per asse elemento ca in vista yz
            if (Math.Abs(Pm[1] - P[1]) >= 5)
            {
                Pm = new double[] { P[0], Pm[1] };
                Ptemp = new double[] { P[0] - 20, P[1] };
                Qt = vd_blk_Vyz.AddDimAligned(P, Pm, Ptemp);
                Qt.StyleName = DimStyle2.StyleName;
                Qt.LayerName = Layer_quote;
            }
            // When the rectangle's left corner is not on the trave x, a horizontal dimension runs
            // at the trave bottom level from the rectangle's right edge to the trave axis point,
            // offset 20 below.
            Pm = new double[] { trave.Pin[0], trave.Pin[2] - 0.5 * trave.h / cg2 };
            if ((Math.Abs(P1[0] - trave.Pin[0]) > 0))
            {
                P = new double[] { P[0], Pm[1] };
                Ptemp = new double[] { P[0], (P[1] - 20) };
                Qt = vd_blk_Vyz.AddDimAligned(P, Pm, Ptemp);
                Qt.StyleName = DimStyle2.StyleName;
                Qt.LayerName = Layer_quote;
            }
            layer_imposta(trave.layername);

            //angolo alfa trave
            if (ang != 0)
            {
                // The angular dimension uses vertex P1, a horizontal leg to P2 and a leg to P3
                // along ang, both 0.75 L long (L = 2000 gives 1500). Its text point is the
                // midpoint of P2 and P3, and only the final value of P4 reaches AddDimAligned's
                // sibling call.
                distx = trave.L * .75;
                P1[0] = trave.Pin[0] + 0 * PFlg_int.b * 1.2;

                // A positive slope puts the vertex on the lower edge of the sloped section and a
                // negative slope on the upper edge, each 0.5 h / cos(ang) from zero.
                if (ang > 0)
                {
                    P1[1] = -0.5 * trave.h / Math.Cos(ang);
                }
                if (ang < 0)
                {
                    P1[1] = 0.5 * trave.h / Math.Cos(ang);
                }
                P2 = new double[] { P1[0] + distx, P1[1] };
                //
                P3 = clFunctionsGen.geomPolar(P1, ang, distx);
                //
                P4 = new double[] { P2[0] + 5, P2[1] };
                if (ang > 0)
                {
                    P4 = new double[] { P3[0] + 5, P3[1] };
                }
                //
                P4 = clFunctionsGen.geomMidPoint(P2, P3);
                Qt = vd_blk_Vyz.AddDimAngular(P1, P2, P3, P4);
                Qt.StyleName = DimStyle2.StyleName;
                Qt.LayerName = Layer_quote;
            }

            //================================== vista X-Y ============================
            //------  Piano Z=costante ------------

            layer_imposta(trave.layername);
            // The plan outline is built at the origin and then moved to (Pin[0], Pin[1]). Its near
            // end is the line x = 0 with half length dist; the far end runs L + 0.5 b tan(gamma)
            // along gamma and crosses square to the axis by b. With gamma = 0 it is a plain L x b
            // rectangle, e.g. dist = 50 for b = 100.
            dist = 0.5 * trave.b / Math.Cos(gamma);
            double[,] VL = new double[1, 2];
            VL[0, 1] = -dist;
            pl = vd_blk_Vxy.AddPolyLine(VL);
            pl.VertexList = new double[1, 2];
            P1 = new double[] { 0, -dist };
            pl.AppendVertex(P1);
            P1 = clFunctionsGen.geomPolar(P1, gamma, trave.L + 0.5 * trave.b * Math.Tan(gamma));
            pl.AppendVertex(P1);
            P1 = clFunctionsGen.geomPolar(P1, gamma + PI / 2, trave.b);
            pl.AppendVertex(P1);
            P1 = new double[] { 0, dist };
            pl.AppendVertex(P1);
            P1 = new double[] { 0, -dist };
            pl.AppendVertex(P1);
            pl.Flag = VDF_PL5.VdConstPlineFlag.vdPLINE_CLOSED;
            pl.LayerName = trave.layername;
            P1[0] = trave.Pin[0];
            P1[1] = trave.Pin[1];
            pl.Move(P0, P1);

            //elemento c.a.
            if (tipo_elem_ca == 0)
            {
                // The plan view swaps the vertical rule of the Y-Z view: tipo 0 centres a depth of
                // h on Pins[1], and any other tipo starts at Pins[1] and runs L.
                P1 = new double[] { elem_ca.Pins[0] - elem_ca.b / 2, elem_ca.Pins[1] - elem_ca.h / 2 };
                distx = elem_ca.h;
            }
            else
            {
                P1 = new double[] { elem_ca.Pins[0] - elem_ca.b / 2, elem_ca.Pins[1] };
                distx = elem_ca.L;
            }
            rect = vd_blk_Vxy.AddRect(P1, elem_ca.b, distx);
            rect.LayerName = elem_ca.layername;
            //---------- angolo gamma trave
            if (gamma != 0)
            {
                // Plan counterpart of the slope dimension: the same leg construction measures
                // gamma against the half width 0.5 b / cos(gamma).
                distx = trave.L * .75;
                P1[0] = trave.Pin[0] + 0 * PFlg_int.b * 1.2;

                if (gamma > 0)
                {
                    P1[1] = -0.5 * trave.b / Math.Cos(gamma);
                }
                if (gamma < 0)
                {
                    P1[1] = 0.5 * trave.b / Math.Cos(gamma);
                }
                P2 = new double[] { P1[0] + distx, P1[1] };
                //
                P3 = clFunctionsGen.geomPolar(P1, gamma, distx);
                //
                P4 = new double[] { P2[0] + 5, P2[1] };
                if (ang > 0)
                {
                    P4 = new double[] { P3[0] + 5, P3[1] };
                }
                //
                P4 = clFunctionsGen.geomMidPoint(P2, P3);
                Qt = vd_blk_Vxy.AddDimAngular(P1, P2, P3, P4);
                Qt.StyleName = DimStyle2.StyleName;
                Qt.LayerName = Layer_quote;
            }


            layer_imposta(trave.layername);

            // ang_ is the slope used to project the row pitch: the trave slope by default,
            // ang_princ for "fp", and 0 for "ang_01", where the start point is also moved by the
            // washer thickness (esiste is 0 or 1, so the product is 0 without a washer).
            P1 = new double[] { con_fv.Pins[0], con_fv.Pins[1] };
            double px = trave.Pin[0];
            double py = trave.Pin[1];
            double connpx = con_fv.Pins[0];
            double connpy = con_fv.Pins[1];
            double ang_ = ang;
            if (con_tr_rif == "fp")
            {
                ang_ = ang_princ;
            }
            if (unione.tipo2 == "ang_01")
            {
                ang_ = 0;
                if (gamma == 0)
                {
                    P1[1] -= con_fv.rondella.esiste * con_fv.rondella.H;
                }
                else
                {
                    P1 = clFunctionsGen.geomPolar(P1, gamma + PI / 2, con_fv.rondella.esiste * con_fv.rondella.H);
                }
            }

            // passo_fv is the horizontal projection of the row pitch; dist_a1 = 80 at ang_ = 30
            // degrees gives 69.3. One connector is drawn per transverse row, and zero rows draw
            // none.
            double passo_fv = con_fv.dist_a1 * Math.Cos(ang_);
            for (i = 0; i < con_fv.foratura.numero_file_trasv; i++)
            {
                // Row i sits i pitches from P1, straight along x when gamma is 0 and along gamma
                // otherwise.
                if (gamma == 0)
                {
                    P4 = new double[] { P1[0] + i * passo_fv, P1[1] };
                }
                else
                {
                    P4 = clFunctionsGen.geomPolar(P1, gamma, i * passo_fv);
                }
                //
                if (con_fv.rondella.esiste == 1)
                {
                    // The washer rectangle sits just below the head, is centred on the connector
                    // by dext / 2, and is built at the origin point P5. For "ang_01" it starts at
                    // the head level instead; with gamma it is placed with two polar steps and
                    // rotated to match.
                    P5[1] = P4[1] - con_fv.rondella.H;
                    if (unione.tipo2 == "ang_01")
                    {
                        P5[1] = P4[1];
                    }
                    P5[0] = P4[0] - con_fv.rondella.dext / 2;
                    if (gamma != 0)
                    {
                        P5 = clFunctionsGen.geomPolar(P4, gamma - PI / 2, con_fv.rondella.H);
                        P5 = clFunctionsGen.geomPolar(P5, gamma + PI, con_fv.rondella.dext / 2);
                    }
                    rect = vd_blk_Vxy.AddRect(P5, con_fv.rondella.dext, con_fv.rondella.H);
                    rect.LayerName = con_fv.layername;
                    if (gamma != 0)
                    {
                        rect.Rotate(P5, gamma);
                    }
                }

                // The rotation of the connector block is picked by overriding tests, so later
                // lines win. The default is -90 degrees, tipo 0 or 4 gives -180, "ang_01" gives
                // 90, "ang_01" with tipo 0 or a screw type gives 0, and tipo 3 always ends at
                // -180. Example: tipo 0 in "ang_01" ends at 0.
                ang_insert = -PI / 2;
                if (con_fv.tipo == 0 || con_fv.tipo == 4)
                {
                    ang_insert = -PI;
                }
                //
                if (unione.tipo2 == "ang_01")
                {
                    ang_insert = PI / 2;
                }

                if (unione.tipo2 == "ang_01" && con_fv.tipo == 0)
                {
                    ang_insert = 0;
                }
                if (con_fv.is_tipo_vite() == 1 && unione.tipo2 == "ang_01")
                {
                    ang_insert = 0;
                }
                if (con_fv.tipo == 3)
                    ang_insert = -PI; //viti ritorta vista pianta

                // The block is inserted unrotated with respect to gamma and then rotated about its
                // own insertion point, so a skewed trave keeps each connector on its row.
                ins = vd_blk_Vxy.InsertBlock(P4, con_fv.blk2Dname, 1, 1, ang_insert);
                if (gamma != 0)
                {
                    ins.Rotate(P4, gamma);
                }
                ins.Invalidate();
                // Tipo 4 also gets a nut at the head, inserted at a copy of P4's coordinates and
                // scaled by d on both axes. Its rotation is PI for "ang_01" and gamma otherwise.
                if (con_fv.tipo == 4)
                {
                    P5[1] = P4[1];
                    P5[0] = P4[0];
                    if (unione.tipo2 == "ang_01")
                    {
                        P5[1] += con_fv.rondella.esiste * con_fv.rondella.H;
                        ins = vd_blk_Vxy.InsertBlock(P5, libblk_dado_std_d1_name, con_fv.d, con_fv.d, PI);
                    }
                    else
                    {
                        ins = vd_blk_Vxy.InsertBlock(P5, libblk_dado_std_d1_name, con_fv.d, con_fv.d, gamma);
                    }
                    ins.Invalidate();
                    ins.LayerName = con_fv.layername;
                }
                // For tipo 0 and 4, P4 moves to the opposite face, where
                // disegna_dado_rondella_laterale adds nut and washer. For "ang_01" the move is b +
                // washer + both plate thicknesses at -90 degrees. Otherwise the far face is used,
                // offset by any recess (pfirst puts it outside PFlg_int), e.g. Pin[1] = 0, b =
                // 120, affondamento = 10 gives y = -50.
                if (con_fv.tipo == 0 || con_fv.tipo == 4)
                {
                    if (unione.tipo2 == "ang_01")
                    {
                        P4[0] += 0 * con_fv.rondella.dext / 2;
                        P4[1] += trave.b + con_fv.rondella.H * con_fv.rondella.esiste + 2 * PFlg_int.s;

                        disegna_dado_rondella_laterale(ref VD, true, ref con_fv, P4, -PI / 2, ref vd_blk_Vxy);
                    }
                    else
                    {
                        if (gamma != 0)
                        {
                            // For a skewed trave the step runs perpendicular to gamma, and twice
                            // the recess depth is taken off the crossing length.
                            P4 = clFunctionsGen.geomPolar(P4, gamma - PI / 2, trave.b + con_fv.rondella.esiste * con_fv.rondella.H - 2 * Math.Max(0, con_fv.affondamento));
                        }
                        else
                        {
                            P4[0] += 0 * con_fv.rondella.dext / 2;
                            P4[1] = trave.Pin[1] - trave.b / 2 - 0 * con_fv.rondella.esiste * con_fv.rondella.H + Math.Max(con_fv.affondamento, 0);
                            if (pfirst == 1)
                            {
                                P4[1] = trave.Pin[1] - trave.b / 2 - PFlg_int.s;
                            }
                        }
                        disegna_dado_rondella_laterale(ref VD, true, ref con_fv, P4, PI / 2 + gamma, ref vd_blk_Vxy);
                        // A positive affondamento is shown as two three-segment outlines of depth
                        // affondamento and width 2 dist: one at the nut side and one at the trave
                        // face Pin[1] + b / 2.
                        if (con_fv.affondamento > 0)
                        {
                            // The half width covers the larger of d and the washer radius, plus 1.
                            // Example: d = 12 with a washer of dext = 24 gives max(12, 12) + 1 =
                            // 13, so the outline is 26 wide.
                            dist = Math.Max(con_fv.d, con_fv.rondella.esiste * con_fv.rondella.dext / 2) + 1;

                            P5 = new double[] { P4[0] - dist, P4[1] - Math.Max(con_fv.affondamento, 0) };
                            pl = vd_blk_Vxy.AddPolyLine(P5);
                            pl.AppendVertex(P5);
                            pl.AppendVertex(new double[] { P5[0], P5[1] + con_fv.affondamento });
                            pl.AppendVertex(new double[] { P5[0] + 2 * dist, P5[1] + Math.Max(con_fv.affondamento, 0) });
                            pl.AppendVertex(new double[] { P5[0] + 2 * dist, P5[1] });
                            //
                            pl.LayerName = trave.layername;
                            // Second recess outline: it starts on the face Pin[1] + b / 2 and goes
                            // affondamento into the section.
                            P5 = new double[] { P4[0] - dist, trave.Pin[1] + trave.b / 2 };
                            pl = vd_blk_Vxy.AddPolyLine(P5);
                            pl.AppendVertex(P5);
                            pl.AppendVertex(new double[] { P5[0], P5[1] - con_fv.affondamento });
                            pl.AppendVertex(new double[] { P5[0] + 2 * dist, P5[1] - Math.Max(con_fv.affondamento, 0) });
                            pl.AppendVertex(new double[] { P5[0] + 2 * dist, P5[1] });
                            //
                            pl.LayerName = trave.layername;

                        }
                        P4[1] -= (con_fv.Lnetta + con_fv.rondella.H * con_fv.rondella.esiste);
                    }
                }
                // Screw types get a second insert of the same block on the far side: moved by b +
                // washer + both plate thicknesses for "ang_01" (at PI), or back by b + washer
                // otherwise (at PI / 2).
                if (con_fv.is_tipo_vite() == 1)
                {
                    if (unione.tipo2 == "ang_01")
                    {
                        P4[1] += trave.b + con_fv.rondella.H * con_fv.rondella.esiste + 2 * PFlg_int.s;
                    }
                    else//vis
                    {
                        P4[1] -= (trave.b + con_fv.rondella.H * con_fv.rondella.esiste);
                    }
                    //
                    P4[0] += 0 * con_fv.rondella.dext / 2;
                    ang_insert = PI / 2;
                    if (unione.tipo2 == "ang_01")
                    {
                        ang_insert = PI;
                    }
                    ins = vd_blk_Vxy.InsertBlock(P4, con_fv.blk2Dname, 1, 1, ang_insert);
                    ins.Invalidate();
                }
            }
            //piastre vista Y-Z --------------------------------
            if (unione.tipo2 == "")
            {
                // Y-Z plates for tipo2 "": PFlg_est is a plain s x h rectangle at FLG's x and at
                // FLG z plus its own Pins[1]. PFlg_int is its front block, shifted by its Pins[2]
                // along x.
                disy = Math.Max(PFlg_est.h, PFlg_int.h);
                disy = disy / 2;
                if (PFlg_est != null)
                {
                    P1[0] = FLG.Pins[0] + 0 * PFlg_est.Pins[0] - 0 * PFlg_est.b;
                    P1[1] = FLG.Pins[2] + PFlg_est.Pins[1];
                    rect = vd_blk_Vyz.AddRect(P1, PFlg_est.s, PFlg_est.h);
                    rect.LayerName = PFlg_est.layername;
                }
                //viste frontali
                if (PFlg_int != null)
                {
                    P1[0] = FLG.Pins[0] + PFlg_int.Pins[2] - 0 * PFlg_int.b / 2;
                    P1[1] = FLG.Pins[2] + PFlg_int.Pins[1];
                    ins = vd_blk_Vyz.InsertBlock(P1, PFlg_int.blk2D_name_front, 1, 1, 0);
                    ins.Invalidate();
                    P1[0] = P1[0] + PFlg_int.Forature[0].PGv[0];
                    P1[1] = P1[1] + PFlg_int.Forature[0].PGv[1];
                }
                // PFlg_infA is drawn as an h x s rectangle hanging s below its Pins[1]. PFlg_infB
                // uses the front block built earlier.
                if (PFlg_infA.esiste == 1)
                {
                    P1[0] = FLG.Pins[0] + 0 * PFlg_est.Pins[0] - 0 * PFlg_est.b + PFlg_infA.Pins[2];
                    P1[1] = FLG.Pins[2] + PFlg_infA.Pins[1] + 0 * PFlg_est.Pins[1] - PFlg_infA.s;
                    rect = vd_blk_Vyz.AddRect(P1, PFlg_infA.h, PFlg_infA.s);
                    rect.LayerName = PFlg_infA.layername;
                }
                if (PFlg_infB.esiste == 1)
                {
                    P1[0] = FLG.Pins[0] + PFlg_infB.Pins[2];
                    P1[1] = FLG.Pins[2] + PFlg_infB.Pins[1];
                    ins = vd_blk_Vyz.InsertBlock(P1, PFlg_infB.blk2D_name_front, 1, 1, 0);
                    ins.Invalidate();
                }
            }
            //------ quota da bordo piastra
            DimDist = 50;

            // Dimensions from the plate edge are drawn only when PFlg_int has holes. P5 is where
            // the vertical through the connector meets the trave bottom line (sloped by ang); when
            // geomInters returns null, the lower of the two y values is used. Example with ang =
            // 0: P2 = (0, -100) and P3 = (80, -50) give P5 = (80, -100) and an 80 dimension.
            if (PFlg_int.Forature.Count != 0)
            {
                clForatura Cnew = PFlg_int.Forature[0];
                P2 = new double[] { trave.Pin[0], trave.Pin[2] - 0.5 * trave.h / cg2 };
                P3 = new double[] { con_fv.Pins[0], con_fv.Pins[2] };
                P5 = new double[] { P3[0], P3[1] - 100 };
                P4 = clFunctionsGen.geomPolar(P2, ang, 1000);
                P5 = clFunctionsGen.geomInters(0, P2, P4, P3, P5);
                if (P5 == null)
                {
                    P5 = new double[] { P3[0], Math.Min(P3[1], P2[1]) };
                }
                Ptemp = new double[] { P2[0], P2[1] - DimDist };
                Qt = vd_blk_Vyz.AddDimRotated(P2, P5, Ptemp, 0);
                Qt.StyleName = DimStyle2.StyleName;
                Qt.LayerName = Layer_quote;

                // The chain walks holes 1, 2, ... of the first drilling in the same fila as hole 0
                // and stops at the first hole with a negative or different fila. Each dimension
                // reuses the previous offset Ptemp y, so the chain stays on one line.
                double[] Pforo = new double[] { FLG.Pins[0] + PFlg_int.Pins[2] + 0 * Cnew.Pin[0], FLG.Pins[2] + PFlg_int.Pins[1] + 0 * Cnew.Pin[1] };
                P = new double[] { P5[0], P5[1] };//percorso
                //
                for (i = 1; i < Cnew.Fori.Count; i++)
                {
                    //foratura trasversale in file
                    if (Cnew.Fori[i].fila < 0 || Cnew.Fori[i].fila != Cnew.Fori[0].fila) { break; }
                    //
                    Pm = new double[] { Pforo[0] + Cnew.Fori[i].Pin[0], Pforo[1] + Cnew.Fori[i].Pin[1] };
                    Ptemp = new double[] { Pm[0], Ptemp[1] };
                    //
                    Qt = vd_blk_Vyz.AddDimRotated(P, Pm, Ptemp, 0);
                    Qt.StyleName = DimStyle2.StyleName;
                    Qt.LayerName = Layer_quote;
                    P = new double[] { Pm[0], Pm[1] };//percorso
                }
                // The drilling lines follow ang unless there are at least two transverse rows and
                // holes 0 and 1 share a non-negative fila; then the angle from hole 0 to hole 1 is
                // used.
                double ang_blk_ = PI / 2;
                double angForat_ = ang;

                if (con_fv.foratura.numero_file_trasv > 1 && con_fv.foratura.Fori.Count > 1)
                {
                    if (con_fv.foratura.Fori[0].fila >= 0)
                    {
                        if (con_fv.foratura.Fori[1].fila == con_fv.foratura.Fori[0].fila)
                        {
                            angForat_ = clFunctionsGen.geomAngle(con_fv.foratura.Fori[0].Pin, con_fv.foratura.Fori[1].Pin);
                        }
                    }
                }

                // d1 is the run from the connector x to the far end of PFlg_int. LP passes 2 d,
                // d1, the P3–P5 distance and 2 d to disegna_blk_linee_foratura. The returned block
                // is inserted at P3, exploded and erased, so only its lines remain in the Y-Z
                // view.
                double d1 = FLG.Pins[0] + PFlg_int.Pins[2] + PFlg_int.b - P3[0];
                double[] LP = new double[] { 2 * con_fv.d, d1, 0, 2 * con_fv.d };
                LP[2] = clFunctionsGen.geomDistance(P3, P5);
                vd_blk_temp = clFunctionDisegna.disegna_blk_linee_foratura(ref VD, ref Cnew, P0, LP, 0.2, "", "", 1, angForat_, con_fv.foratura.numero_file_trasv, con_fv.dist_a1, con_fv.dist_a2, con_fv.foratura.numero_file_long, ang_blk_);

                if (vd_blk_temp != null)
                {
                    ins = vd_blk_Vyz.InsertBlock(P3, vd_blk_temp.Name, 1, 1, 0);
                    ins.Explode(false);
                    ins.Invalidate();
                    vd_blk_temp.Erase();
                }
                double dIni = PFlg_int.h * Math.Abs(Math.Tan(ang));
                //
                double dist_p = 0;
                // dist_p is the y step from hole 0 to the first hole in a different non-negative
                // fila, e.g. 40 and 100 give 60. It stays 0 when every hole shares one fila, and
                // is then projected by cos(ang).
                for (i = 1; i < con_fv.foratura.Fori.Count; i++)
                {
                    //foratura trasversale in file
                    if (con_fv.foratura.Fori[i].fila >= 0)
                    {
                        //
                        if (con_fv.foratura.Fori[i].fila != con_fv.foratura.Fori[0].fila)
                        {
                            dist_p = con_fv.foratura.Fori[i].Pin[1] - con_fv.foratura.Fori[0].Pin[1];
                            break;
                        }
                    }
                }

                // P5 ends on the last hole in hole 0's fila, placed in view coordinates through
                // Pforo.
                P5 = new double[] { Cnew.Fori[0].Pin[0] + Pforo[0], Cnew.Fori[0].Pin[1] + Pforo[1] };
                for (i = 1; i < con_fv.foratura.Fori.Count; i++)
                {
                    //foratura trasversale in file
                    if (con_fv.foratura.Fori[i].fila >= 0)
                    {
                        //
                        if (con_fv.foratura.Fori[i].fila != con_fv.foratura.Fori[0].fila)
                        {
                            break;
                        }
                        P5 = new double[] { Cnew.Fori[i].Pin[0] + Pforo[0], Cnew.Fori[i].Pin[1] + Pforo[1] };
                    }
                }
                // distx is the perpendicular distance from that hole to the trave bottom line. The
                // first dimension is placed on the bottom line at b / cg2 + distx along the slope
                // and measures distx square to it, offset DimDist along the slope.
                P2 = new double[] { trave.Pin[0], trave.Pin[2] - 0.5 * trave.h / cg2 };
                P3 = clFunctionsGen.geomPolar(P2, ang, 1000);

                distx = clFunctionsGen.geomDistance_Pt_fromRetta2Pti(P5, P2, P3);

                dist_p = dist_p * Math.Cos(ang);
                P = clFunctionsGen.geomPolar(P2, ang, (PFlg_int.b / cg2) + distx);
                Pm = clFunctionsGen.geomPolar(P, ang + PI / 2, distx);
                Ptemp = clFunctionsGen.geomPolar(P, ang, DimDist);

                Qt = vd_blk_Vyz.AddDimAligned(P, Pm, Ptemp);
                Qt.StyleName = DimStyle2.StyleName;
                Qt.LayerName = Layer_quote;
                //
                for (i = 1; i < Cnew.numero_file_long; i++)
                {
                    // Each further longitudinal row adds one dist_p step square to the slope, and
                    // the chain continues from the previous end point.
                    P = clFunctionsGen.geomPolar(Pm, ang + PI / 2, dist_p);
                    Ptemp = clFunctionsGen.geomPolar(P, ang, DimDist);

                    Qt = vd_blk_Vyz.AddDimAligned(P, Pm, Ptemp);
                    Qt.StyleName = DimStyle2.StyleName;
                    Qt.LayerName = Layer_quote;
                    Pm = new double[] { P[0], P[1] };//percorso
                }
                //
                P2 = new double[] { trave.Pin[0], trave.Pin[2] + 0.5 * trave.h / cg2 };
                // The last dimension runs from the final row to where its square line meets the
                // trave top line. It is skipped when geomInters returns null, and it reuses the
                // last offset point Ptemp.
                P3 = clFunctionsGen.geomPolar(P2, ang, 1000);
                P1 = clFunctionsGen.geomPolar(Pm, ang + PI / 2, 1000);
                P1 = clFunctionsGen.geomInters(0, P2, P3, P1, Pm);
                if (P1 != null)
                {
                    Qt = vd_blk_Vyz.AddDimAligned(P1, Pm, Ptemp);
                    Qt.StyleName = DimStyle2.StyleName;
                    Qt.LayerName = Layer_quote;
                }
            }

            // "ang_01" Y-Z view: from FLG's bottom corner, a standard angle (angolare_std
            // non-zero) draws a plain b x h rectangle and otherwise the PFlg_int front block. The
            // base leg is then added as a hatched s x h rectangle.
            if (unione.tipo2 == "ang_01")
            {
                P1[0] = FLG.Pins[0];
                P1[1] = FLG.Pins[2] - PFlg_est.h / 2;
                if (FLG.angolare_std == 0)
                {
                    ins = vd_blk_Vyz.InsertBlock(P1, PFlg_int.blk2D_name_front, 1, 1, 0);
                    ins.Invalidate();
                }
                else
                {
                    rect = vd_blk_Vyz.AddRect(P1, PFlg_int.b, PFlg_int.h);
                    rect.LayerName = PFlg_est.layername;
                }
                rect = vd_blk_Vyz.AddRect(P1, PFlg_est.s, PFlg_est.h);
                rect.LayerName = PFlg_int.layername;
                rect.FillMode = VDF_PL5.VdConstFill.vdFILL_ON;
                rect.hatchScale = fs / 2;
                rect.hatchAngle = alpha * PI / 180;
                rect.ShowBoundary = true;

            }
            // inserisci tirafondo --------------------------------------
            VDF_PL5.vdBlock blk_tirafondo = disegna_tirafondo_blk2D(Tirafondo, ref VD, true);
            // The anchor block is built once by disegna_tirafondo_blk2D and inserted by name at
            // every anchor in all three views. The matrix is reset here and in each loop but is
            // not applied to any anchor.
            pl_ma = (VDF_PL5.vdmatrix)VD.CreateInstance(VDF_PL5.VdConstObjectType.vdMatrix);
            pl_ma.Init();
            //
            if (unione.tipo2 == "")
            {
                // For tipo2 "", the Y offsets come from the StaffaAlu points, of which only the
                // first Count / 2 are used (5 points give 2), or from the first tirafondi_numero_Y
                // holes of the base plate's first drilling.
                px = FLG.Pins[0];
                py = PFlg_est.Pins[1] + FLG.Pins[2];
                List<double> Ypos = new List<double>();
                if (aluStaffa)
                {
                    // Integer division: an odd point count drops the middle point from this list.
                    int num_anc = FLG.StaffaAlu.ancorante.Punti_Ancoraggio.Count / 2;
                    for (i = 0; i < num_anc; i++)
                    {
                        Ypos.Add(FLG.StaffaAlu.ancorante.Punti_Ancoraggio[i][1]);
                    }
                }
                else
                {
                    for (i = 0; i < Ancoraggio.tirafondi_numero_Y; i++)
                    {
                        Ypos.Add(PFlg_est.Forature[0].Fori[i].Pin[1]);
                    }
                }
                for (i = 0; i < Ypos.Count; i++)
                {
                    pl_ma.Init();
                    P1 = new double[] { px, py + Ypos[i] };
                    ins = vd_blk_Vyz.InsertBlock(P1, blk_tirafondo.Name, 1, 1, -PI / 2);
                    ins.Invalidate();

                    // The nut sits past washer and base plate: with H = 5, s = 20 and a washer
                    // present it is 25 from the anchor point, and the washer rectangle spans from
                    // 20 to 25, centred by dext / 2. Any exception while inserting the nut is
                    // swallowed, and only that nut is missing.
                    P1[0] = P1[0] + Tirafondo.rondella.esiste * Tirafondo.rondella.H + PFlg_est.s;
                    try
                    {
                        ins = vd_blk_Vyz.InsertBlock(P1, libblk_dado_std_d1_name, Tirafondo.d, Tirafondo.d, 3 * PI / 2);
                        ins.Invalidate();
                        ins.LayerName = Tirafondo.layername;
                    }
                    catch
                    {

                    }
                    P1[0] = P1[0] - Tirafondo.rondella.esiste * Tirafondo.rondella.H;
                    P1[1] = P1[1] - Tirafondo.rondella.dext / 2;
                    rect = vd_blk_Vyz.AddRect(P1, Tirafondo.rondella.H, Tirafondo.rondella.dext);
                    rect.LayerName = Tirafondo.layername;
                }
            }
            // "ang_01" anchors are laid out from dbordo_X and passo_Y rather than from plate
            // holes, and the washer rectangle is drawn only when one exists.
            if (unione.tipo2 == "ang_01")
            {
                px = FLG.Pins[0];
                py = FLG.Pins[2] - PFlg_est.h / 2 + Ancoraggio.tirafondi_dbordo_X;

                for (i = 0; i < Ancoraggio.tirafondi_numero_Y; i++)
                {
                    pl_ma.Init();
                    P1 = new double[] { px, py + i * Ancoraggio.tirafondi_passo_Y };
                    ins = vd_blk_Vyz.InsertBlock(P1, blk_tirafondo.Name, 1, 1, -PI / 2);
                    ins.Invalidate();

                    P1[0] = P1[0] + Tirafondo.rondella.esiste * Tirafondo.rondella.H + PFlg_est.s;
                    try
                    {
                        ins = vd_blk_Vyz.InsertBlock(P1, libblk_dado_std_d1_name, Tirafondo.d, Tirafondo.d, 3 * PI / 2);
                        ins.Invalidate();
                        ins.LayerName = Tirafondo.layername;
                    }
                    catch
                    {
                    }
                    P1[0] = P1[0] - Tirafondo.rondella.esiste * Tirafondo.rondella.H;
                    P1[1] = P1[1] - Tirafondo.rondella.dext / 2;
                    if (Tirafondo.rondella.esiste == 1)
                    {
                        rect = vd_blk_Vyz.AddRect(P1, Tirafondo.rondella.H, Tirafondo.rondella.dext);
                        rect.LayerName = Tirafondo.layername;
                    }
                }
            }
            //
            //----------  Piano X=costante ------------

            layer_imposta(trave.layername);
            P1[0] = -trave.h / 2;
            P1[1] = trave.Pin[2];

            double xr = Math.Cos(trave.Rxy * PI / 180);
            double L = xr * trave.h;
            //
            P1[0] = trave.Pin[1] - trave.b / 2;
            P1[1] = trave.Pin[2] - L / 2;
            // X-Z view of elem_ca: horizontal from Pins[1], vertical from Pins[2]. Tipo 0 gives an
            // h-wide rectangle rising L from Pins[2]; any other tipo gives an L-wide rectangle
            // from Pins[1] with its height h centred on Pins[2]. L and xr are reused as width and
            // height.
            if (tipo_elem_ca == 0)
            {
                P1 = new double[] { elem_ca.Pins[1] - elem_ca.h / 2, elem_ca.Pins[2] };
                L = elem_ca.h;
                xr = elem_ca.L;
            }
            else
            {
                P1 = new double[] { elem_ca.Pins[1], elem_ca.Pins[2] - elem_ca.h / 2 };
                L = elem_ca.L;
                xr = elem_ca.h;
            }
            rect = vd_blk_Vxz.AddRect(P1, L, xr);
            rect.LayerName = elem_ca.layername;

            // The trave section is b wide and h / cos(ang) high, centred on Pin[2]; h = 200 at 30
            // degrees gives 230.9.
            P1[0] = trave.Pin[1] - trave.b / 2;
            L = trave.h / Math.Cos(ang);
            P1[1] = trave.Pin[2] - L / 2;
            rect = vd_blk_Vxz.AddRect(P1, trave.b, L);
            rect.LayerName = trave.layername;
            // Connectors in this view are skipped only for a standard angle in "ang_01". The start
            // x is the trave near face plus any recess; tipo 3 is centred on Pin[1] by its length
            // L, "ang_01" moves out by the plate thickness, and pfirst puts it outside PFlg_int.
            if (unione.tipo2 != "ang_01" || FLG.angolare_std != 1)
            {
                P1[0] = trave.Pin[1] - trave.b / 2 + Math.Max(con_fv.affondamento, 0);
                if (con_fv.tipo == 3)
                {
                    P1[0] = trave.Pin[1] - con_fv.L / 2;
                }

                L = trave.h / Math.Cos(ang);
                L = trave.h / 2 - con_fv.dist_a4;
                L = L * Math.Cos(ang);
                P1[1] = trave.Pin[2] - L;
                if (unione.tipo2 == "ang_01")
                {
                    P1[0] = P1[0] - PFlg_int.s;
                }
                if (pfirst == 1)
                {
                    P1[0] = trave.Pin[1] - trave.b / 2 - PFlg_int.s;
                }
                // Only this assignment of P1[1] matters for the loop: rows stack up from the
                // connector z, by foratura.Pin[1] plus j times dist_a2 ("ang_01" leaves out
                // foratura.Pin[1]).
                P1[1] = con_fv.Pins[2];
                for (j = 0; j < con_fv.foratura.numero_file_long; j++)
                {
                    // The washer rectangle lies just outside the start face and is centred on the
                    // row.
                    if (con_fv.rondella.esiste == 1)
                    {
                        P4[0] = P1[0] - con_fv.rondella.H;
                        P4[1] = P1[1] + con_fv.foratura.Pin[1] + con_fv.dist_a2 * j - con_fv.rondella.dext / 2;
                        rect = vd_blk_Vxz.AddRect(P4, con_fv.rondella.H, con_fv.rondella.dext);
                        rect.LayerName = con_fv.layername;
                    }
                    P4[0] = P1[0] - con_fv.rondella.esiste * con_fv.rondella.H;
                    P4[1] = P1[1] + con_fv.foratura.Pin[1] + con_fv.dist_a2 * j;
                    if (unione.tipo2 == "ang_01")
                    {
                        P4[1] = con_fv.Pins[2] + con_fv.dist_a2 * j;
                    }
                    // Tipos 0 to 4 all rotate the block by -90 degrees; any other tipo keeps 0.
                    // Tipo 4 is then moved 1.5 d further out.
                    double angXZ_blk = 0;
                    if (con_fv.tipo == 0 || con_fv.tipo == 4)
                    {
                        angXZ_blk = -PI / 2;
                    }
                    if (con_fv.tipo == 3)
                        angXZ_blk = -PI / 2;
                    if (con_fv.tipo == 1 || con_fv.tipo == 2)
                        angXZ_blk = -PI / 2;
                    //
                    ins = vd_blk_Vxz.InsertBlock(P4, con_fv.blk2Dname, 1, 1, angXZ_blk);
                    if (con_fv.tipo == 4)
                    {
                        ins.Move(P0, new double[] { -1.5 * con_fv.d, 0 });
                    }
                    ins.Invalidate();
                    //aggiungi blocco speculare
                    if (con_fv.tipo == 2 || con_fv.tipo == 1)
                    {
                        // Tipo 1 and 2 also get a copy at the negated x of the block frame, turned
                        // a further PI.
                        ins = vd_blk_Vxz.InsertBlock(new double[] { -P4[0], P4[1] }, con_fv.blk2Dname, 1, 1, angXZ_blk + PI);
                        ins.Invalidate();
                    }
                    if (con_fv.tipo == 4)
                    {
                        // This nut is inserted at P0 and then moved by the vector to P4, which
                        // lands it on P4.
                        ins = vd_blk_Vxz.InsertBlock(P0, libblk_dado_std_d1_name, con_fv.d, con_fv.d, PI / 2);
                        ins.Move(P0, new double[] { P4[0] - 0 * con_fv.rondella.H * con_fv.rondella.esiste, P4[1] });
                        ins.Invalidate();
                        ins.LayerName = con_fv.layername;
                    }
                    //dado all'estradosso
                    if (con_fv.tipo == 0 || con_fv.tipo == 4)
                    {
                        // The nut on the opposite face goes at Pin[1] + b / 2 less any recess,
                        // moved out by PFlg_int.s for "ang_01" or pfirst, and is drawn facing PI.
                        P4[0] = trave.Pin[1] + trave.b / 2 + 0 * con_fv.rondella.H - Math.Max(con_fv.affondamento, 0);
                        if (unione.tipo2 == "ang_01" || pfirst == 1)
                        {
                            P4[0] = P4[0] + PFlg_int.s;
                        }
                        P4[1] += 0 * con_fv.rondella.dext / 2;
                        disegna_dado_rondella_laterale(ref VD, true, ref con_fv, P4, PI, ref vd_blk_Vxz);

                        if (con_fv.affondamento > 0)
                        {
                            dist = Math.Max(con_fv.d, con_fv.rondella.esiste * con_fv.rondella.dext / 2) + 1;

                            // The recess outlines here are 2 dist tall, centred on the row: one
                            // starts at the nut point and reaches affondamento outward, the other
                            // starts on the near face Pin[1] - b / 2.
                            P5 = new double[] { P4[0] + con_fv.affondamento, P4[1] + dist };
                            pl = vd_blk_Vxz.AddPolyLine(P5);
                            pl.AppendVertex(P5);
                            pl.AppendVertex(new double[] { P5[0] - con_fv.affondamento, P5[1] });
                            pl.AppendVertex(new double[] { P5[0] - con_fv.affondamento, P5[1] - 2 * dist });
                            pl.AppendVertex(new double[] { P5[0], P5[1] - 2 * dist });
                            pl.LayerName = trave.layername;

                            P5 = new double[] { trave.Pin[1] - trave.b / 2, P5[1] };
                            pl = vd_blk_Vxz.AddPolyLine(P5);
                            pl.AppendVertex(P5);
                            pl.AppendVertex(new double[] { P5[0] + con_fv.affondamento, P5[1] });
                            pl.AppendVertex(new double[] { P5[0] + con_fv.affondamento, P5[1] - 2 * dist });
                            pl.AppendVertex(new double[] { P5[0], P5[1] - 2 * dist });
                            pl.LayerName = trave.layername;
                        }
                    }
                }
            }
            layer_imposta(trave.layername);
            //viste frontali          
            if (unione.tipo2 == "ang_01")
            {
                // "ang_01" X-Z view: a leg rectangle of PFlg_est sits outside each trave face,
                // left from Pin[1] - b/2 - PFlg_est.b and right from b + PFlg_est.b further on.
                // The hatched PFlg_int thickness strips lie against both faces. Only the second
                // assignment of P1[1], the bottom edge, takes effect.
                P1[0] = FLG.Pins[1] - trave.b / 2 - PFlg_est.b;
                P1[1] = FLG.Pins[2] + PFlg_est.h / 2;
                P1[1] = FLG.Pins[2] - PFlg_est.h / 2;
                rect = vd_blk_Vxz.AddRect(P1, PFlg_est.b, PFlg_est.h);
                rect.LayerName = PFlg_est.layername;

                P4 = new double[] { P1[0] + trave.b + PFlg_est.b, P1[1] };
                rect = vd_blk_Vxz.AddRect(P4, PFlg_est.b, PFlg_int.h);
                rect.LayerName = PFlg_est.layername;

                P1[0] = FLG.Pins[1] - trave.b / 2 - PFlg_int.s;
                rect = vd_blk_Vxz.AddRect(P1, PFlg_int.s, PFlg_int.h);
                rect.LayerName = PFlg_int.layername;
                rect.FillMode = VDF_PL5.VdConstFill.vdFILL_ON;
                rect.hatchScale = fs / 2;
                rect.hatchAngle = alpha * PI / 180;
                rect.ShowBoundary = true;

                P4 = new double[] { P1[0] + trave.b + PFlg_est.s, P1[1] };
                rect = vd_blk_Vxz.AddRect(P4, PFlg_int.s, PFlg_est.h);
                rect.LayerName = PFlg_int.layername;
                rect.FillMode = VDF_PL5.VdConstFill.vdFILL_ON;
                rect.hatchScale = fs / 2;
                rect.hatchAngle = alpha * PI / 180;
                rect.ShowBoundary = true;
            }

            if (unione.tipo2 == "")
            {
                if (PFlg_est != null)
                {
                    // For tipo2 "", the base plate front block is inserted, then a top-view anchor
                    // block at every StaffaAlu point (all of them here, not half) or at every hole
                    // of its first drilling. An exception stops the remaining insertions without a
                    // message.
                    P1[0] = FLG.Pins[1] + PFlg_est.Pins[0];
                    P1[1] = FLG.Pins[2] + PFlg_est.Pins[1] - 0 * PFlg_est.s / 2;
                    ins = vd_blk_Vxz.InsertBlock(P1, PFlg_est.blk2D_name_front, 1, 1, 0);
                    ins.Invalidate();
                    ins.LayerName = PFlg_est.layername;
                    //
                    double x1x = P1[0];
                    double y1x = P1[1];

                    try
                    {
                        if (aluStaffa)
                        {
                            foreach (double[] Pa in FLG.StaffaAlu.ancorante.Punti_Ancoraggio)
                            {
                                P1 = new double[] { x1x + Pa[0], y1x + Pa[1] };
                                ins = vd_blk_Vxz.InsertBlock(P1, Tirafondo.blk2Dname_top, 1, 1, 0);
                                ins.Invalidate();
                                ins.LayerName = Tirafondo.layername;
                            }
                        }
                        else
                        {
                            foreach (clForo F in PFlg_est.Forature[0].Fori)
                            {
                                P1 = new double[] { x1x + F.Pin[0], y1x + F.Pin[1] };
                                ins = vd_blk_Vxz.InsertBlock(P1, Tirafondo.blk2Dname_top, 1, 1, 0);
                                ins.Invalidate();
                                ins.LayerName = Tirafondo.layername;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                //viste frontali
                if (PFlg_int != null)
                {
                    // PFlg_int's section is s wide, centred on its Pins[0], and h / cos(ang) tall.
                    // With pfirst it moves outside the near face, and a second one goes outside
                    // the far face at b + s further on.
                    P1[0] = FLG.Pins[1] + PFlg_int.Pins[0] - PFlg_int.s / 2;
                    P1[1] = FLG.Pins[2] + PFlg_int.Pins[1] - 0 * PFlg_int.s / 2;
                    if (pfirst == 1)
                    {
                        P1[0] = trave.Pin[1] - trave.b / 2 - PFlg_int.s;
                    }
                    rect = vd_blk_Vxz.AddRect(P1, PFlg_int.s, PFlg_int.h / Math.Cos(ang));
                    rect.LayerName = PFlg_est.layername;
                    rect.FillMode = VDF_PL5.VdConstFill.vdFILL_ON;
                    rect.hatchScale = fs / 2;
                    rect.hatchAngle = alpha * PI / 180;
                    rect.ShowBoundary = true;

                    if (pfirst == 1)
                    {
                        P1 = new double[] { P1[0] + trave.b + PFlg_int.s, P1[1] };
                        rect = vd_blk_Vxz.AddRect(P1, PFlg_int.s, PFlg_int.h / Math.Cos(ang));
                        rect.LayerName = PFlg_est.layername;
                        rect.FillMode = VDF_PL5.VdConstFill.vdFILL_ON;
                        rect.hatchScale = fs / 2;
                        rect.hatchAngle = alpha * PI / 180;
                        rect.ShowBoundary = true;
                    }
                }

                // PFlg_infA hangs s below its Pins[1]. PFlg_infB is centred by s / 2 and gets a
                // second rectangle from VertexList[2,1] when that is below VertexList[3,1], so its
                // VertexList needs at least four rows.
                if (PFlg_infA.esiste == 1)
                {
                    P1[0] = FLG.Pins[1] + PFlg_infA.Pins[0];
                    P1[1] = FLG.Pins[2] + PFlg_infA.Pins[1] - PFlg_infA.s;
                    rect = vd_blk_Vxz.AddRect(P1, PFlg_infA.b, PFlg_infA.s);
                    rect.LayerName = PFlg_infA.layername;
                }

                if (PFlg_infB.esiste == 1)
                {
                    P1[0] = FLG.Pins[1] + PFlg_infB.Pins[0] - PFlg_infB.s / 2;
                    P1[1] = FLG.Pins[2] + PFlg_infB.Pins[1];

                    rect = vd_blk_Vxz.AddRect(P1, PFlg_infB.s, PFlg_infB.h);
                    rect.LayerName = PFlg_infB.layername;

                    if (PFlg_infB.VertexList[2, 1] < PFlg_infB.VertexList[3, 1])
                    {
                        P1 = new double[] { P1[0], P1[1] + PFlg_infB.VertexList[2, 1] };
                        rect = vd_blk_Vxz.AddRect(P1, PFlg_infB.s, PFlg_infB.h - PFlg_infB.VertexList[2, 1]);
                        rect.LayerName = PFlg_infB.layername;
                    }
                }
            }

            //quota da bordo piastra
            if (unione.tipo2 == "ang_01")
            {
                // "ang_01" anchor plan: px, py is the first anchor, dbordo_Y in from the outer
                // edge of the left leg and dbordo_X up from its bottom. The two edge distances are
                // dimensioned 30 beyond the edges.
                px = FLG.Pins[1] - trave.b / 2 - PFlg_est.b + Ancoraggio.tirafondi_dbordo_Y;
                py = FLG.Pins[2] - PFlg_est.h / 2 + Ancoraggio.tirafondi_dbordo_X;
                P2 = new double[] { px, py };
                P3 = new double[] { px - Ancoraggio.tirafondi_dbordo_Y, py };
                P1 = new double[] { px, py - Ancoraggio.tirafondi_dbordo_X - 30 };
                Qt = vd_blk_Vxz.AddDimAligned(P2, P3, P1);
                Qt.StyleName = DimStyle2.StyleName;
                Qt.LayerName = Layer_quote;

                P3 = new double[] { px, py - Ancoraggio.tirafondi_dbordo_X };
                P1 = new double[] { px - Ancoraggio.tirafondi_dbordo_Y - 30, py };
                Qt = vd_blk_Vxz.AddDimAligned(P2, P3, P1);
                Qt.StyleName = DimStyle2.StyleName;
                Qt.LayerName = Layer_quote;

                // Each column gets a pitch dimension to the next column; the last one runs to the
                // plate edge less the leg thickness instead. Column 0 also gets the vertical
                // chain, ending at the top edge py - dbordo_X + h.
                for (j = 0; j < Ancoraggio.tirafondi_numero_X; j++)
                {
                    P1 = new double[] { px + j * Ancoraggio.tirafondi_passo_X, py };
                    P2 = new double[] { P1[0] + Ancoraggio.tirafondi_passo_X, py };

                    if (j == Ancoraggio.tirafondi_numero_X - 1)
                    {
                        P2 = new double[] { px + PFlg_est.b - Ancoraggio.tirafondi_dbordo_Y - PFlg_int.s, py };
                    }
                    P3 = new double[] { P1[0], P1[1] - Ancoraggio.tirafondi_dbordo_X - 30 };
                    Qt = vd_blk_Vxz.AddDimAligned(P1, P2, P3);
                    Qt.StyleName = DimStyle2.StyleName;
                    Qt.LayerName = Layer_quote;

                    for (i = 0; i < Ancoraggio.tirafondi_numero_Y; i++)
                    {
                        pl_ma.Init();
                        P1 = new double[] { px + j * Ancoraggio.tirafondi_passo_X, py + i * Ancoraggio.tirafondi_passo_Y };
                        if (j == 0)
                        {
                            P2 = new double[] { P1[0], P1[1] + Ancoraggio.tirafondi_passo_Y };
                            if (i == Ancoraggio.tirafondi_numero_Y - 1)
                            {
                                P2 = new double[] { P1[0], py - Ancoraggio.tirafondi_dbordo_X + PFlg_est.h };
                            }
                            P3 = new double[] { P1[0] - Ancoraggio.tirafondi_dbordo_Y - 30, P1[1] };
                            Qt = vd_blk_Vxz.AddDimAligned(P1, P2, P3);
                            Qt.StyleName = DimStyle2.StyleName;
                            Qt.LayerName = Layer_quote;
                        }
                        try
                        {
                            ins = vd_blk_Vxz.InsertBlock(P1, libblk_dado_std_d1_top_name, Tirafondo.d, Tirafondo.d, 0);
                            ins.Invalidate();
                            ins.LayerName = Tirafondo.layername;
                            //
                            if (Tirafondo.rondella.esiste == 1)
                            {
                                circ = vd_blk_Vxz.AddCircle(P1, Tirafondo.rondella.dext / 2);
                                circ.LayerName = Tirafondo.layername;
                            }
                            //lato opposto
                            P4 = new double[] { P1[0] + 2 * PFlg_est.b + trave.b - 2 * (Ancoraggio.tirafondi_dbordo_Y + j * Ancoraggio.tirafondi_passo_X), P1[1] };
                            // The mirrored nut keeps the same distance from the opposite leg's
                            // outer edge. Example: leg b 100, trave b 120, dbordo_Y 30, column 0:
                            // P4 = px + 200 + 120 - 60 = px + 260.
                            ins = vd_blk_Vxz.InsertBlock(P4, libblk_dado_std_d1_top_name, Tirafondo.d, Tirafondo.d, 0);
                            ins.Invalidate();
                            ins.LayerName = Tirafondo.layername;
                            if (Tirafondo.rondella.esiste == 1)
                            {
                                circ = vd_blk_Vxz.AddCircle(P4, Tirafondo.rondella.dext / 2);
                                circ.LayerName = Tirafondo.layername;
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
            if (unione.tipo2 == "ang_01")
            {
                // The L section of the angle is built at the origin (PFlg_int leg b + Pins[2] long
                // and s thick; PFlg_est leg s thick and b long), moved to one trave face and
                // hatched.
                P1 = new double[2];
                pl = vd_blk_Vxy.AddPolyLine(new double[0, 0]);
                pl.AppendVertex(P1);
                P1 = new double[] { PFlg_int.b + PFlg_int.Pins[2], 0 };
                pl.AppendVertex(P1);
                P1[1] = PFlg_int.s;
                pl.AppendVertex(P1);
                P1[0] = PFlg_est.s;
                pl.AppendVertex(P1);
                P1[1] = PFlg_est.b;
                pl.AppendVertex(P1);
                P1[0] = 0;
                pl.AppendVertex(P1);
                P1[1] = 0;
                pl.AppendVertex(P1);
                P1[0] = FLG.Pins[0];
                P1[1] = FLG.Pins[1] + trave.b / 2;
                pl.Move(P0, P1);
                pl.FillMode = VDF_PL5.VdConstFill.vdFILL_ON;
                pl.hatchScale = fs / 2;
                pl.hatchAngle = alpha * PI / 180;
                pl.ShowBoundary = true;
                pl.LayerName = PFlg_int.layername;

                // The copy of the last added entity is rotated PI about the X axis, which turns y
                // into -y and puts the second angle on the other side of y = 0 in the block.
                pl = (VDF_PL5.vdPolyline)vd_blk_Vxy.Last.Copy();
                vd_blk_Vxy.AddItem((VDF_PL5.vdFigure)pl);
                pl_ma.Init();
                pl_ma.RotateX(PI);
                pl.Transformby(pl_ma);
            }
            // vtop keeps the tipo2 "" plan outline for the plate table section. In every other
            // case it stays a one-row array, and the "> 4" test skips the section.
            double[,] vtop = new double[1, 2];
            if (unione.tipo2 == "" && PFlg_est != null && PFlg_int != null)
            {
                // Plan outline for tipo2 "": a base strip PFlg_est.s thick across PFlg_est.b (from
                // -disy to disy). With pfirst 0, one PFlg_int web of thickness s projects b along
                // gamma from its middle.
                disy = PFlg_est.b / 2;
                VL = new double[1, 2];
                VL[0, 1] = -disy;
                P1 = new double[] { 0, -disy };
                pl = vd_blk_Vxy.AddPolyLine(VL);
                if (pfirst == 0)
                {
                    P1[0] = P1[0] + PFlg_est.s;
                    pl.AppendVertex(P1);
                    distx = 0.5 * PFlg_int.s / Math.Cos(gamma);
                    P1[1] = -distx;
                    pl.AppendVertex(P1);
                    P1 = clFunctionsGen.geomPolar(P1, gamma, PFlg_int.b);
                    pl.AppendVertex(P1);
                    P1 = clFunctionsGen.geomPolar(P1, gamma + PI / 2, PFlg_int.s);
                    pl.AppendVertex(P1);
                    P1 = new double[] { PFlg_est.s, distx };
                    pl.AppendVertex(P1);
                    P1[1] = disy;
                    pl.AppendVertex(P1);
                    P1[0] = 0;
                    pl.AppendVertex(P1);
                    P1[1] = -disy;
                    pl.AppendVertex(P1);
                }
                else
                {
                    // With pfirst the two PFlg_int plates run along both edges instead. Example:
                    // disy = 100 and s = 10 give strips from -100 to -90 and from 90 to 100, each
                    // s_est + b_int long.
                    distx = PFlg_est.s + PFlg_int.b;
                    P1[0] = P1[0] + PFlg_est.s + PFlg_int.b;
                    pl.AppendVertex(P1);
                    P1 = new double[] { P1[0], P1[1] + PFlg_int.s };
                    pl.AppendVertex(P1);
                    P1 = new double[] { PFlg_est.s, P1[1] };
                    pl.AppendVertex(P1);
                    P1 = new double[] { PFlg_est.s, -P1[1] };
                    pl.AppendVertex(P1);
                    P1 = new double[] { distx, P1[1] };
                    pl.AppendVertex(P1);
                    P1 = new double[] { P1[0], disy };
                    pl.AppendVertex(P1);
                    P1 = new double[] { 0, P1[1] };
                    pl.AppendVertex(P1);
                    P1 = new double[] { 0, -disy };
                    pl.AppendVertex(P1);
                }
                //
                vtop = (double[,])pl.VertexList;
                pl.Flag = VDF_PL5.VdConstPlineFlag.vdPLINE_CLOSED;
                pl.LayerName = PFlg_est.layername;
                P1 = new double[] { FLG.Pins[0], FLG.Pins[1] };
                pl.Move(P0, P1);
                //piastra inferiore
                if (PFlg_infA.esiste == 1)
                {
                    // PFlg_infA is drawn in plan with a hidden-border pen, as it lies below the
                    // base plate.
                    P1[0] = FLG.Pins[0] + PFlg_infA.Pins[2];
                    P1[1] = FLG.Pins[1] + PFlg_infA.Pins[0];
                    rect = vd_blk_Vxy.AddRect(P1, PFlg_infA.h, PFlg_infA.b);
                    rect.LayerName = PFlg_infA.layername;
                    rect.PenStyle = VDF_PL5.VdConstPen.vdPEN_HIDDENBORDER;
                    rect.LineTypeScale = 1;
                }
            }


            pl_ma.Init();

            //tirafondi in pianta
            if (unione.tipo2 == "")
            {
                // Plan anchors for tipo2 "": numero_X pairs symmetric about FLG y, each dbordo_Y
                // plus i pitches in from its edge. Example: b = 400, dbordo 50, pitch 100 give
                // -150 and 150, then -50 and 50. Nut failures are swallowed per nut.
                px = FLG.Pins[0] + PFlg_est.s;
                py = FLG.Pins[1];
                for (i = 0; i < Ancoraggio.tirafondi_numero_X; i++)
                {
                    pl_ma.Init();
                    P1 = new double[] { px, py - PFlg_est.b / 2 + Ancoraggio.tirafondi_dbordo_Y + i * Ancoraggio.tirafondi_passo_X };
                    //

                    ins = vd_blk_Vxy.InsertBlock(P1, blk_tirafondo.Name, 1, 1, -PI / 2);
                    ins.Invalidate();
                    try
                    {
                        ins = vd_blk_Vxy.InsertBlock(P1, libblk_dado_std_d1_name, Tirafondo.d, Tirafondo.d, 3 * PI / 2);
                        ins.Invalidate();
                        ins.LayerName = Tirafondo.layername;
                    }
                    catch
                    {

                    }
                    //
                    if (Tirafondo.rondella.esiste == 1)
                    {
                        P4[0] = P1[0];
                        P4[1] = P1[1] - Tirafondo.rondella.dext / 2;
                        rect = vd_blk_Vxy.AddRect(P4, Tirafondo.rondella.H, Tirafondo.rondella.dext);
                        rect.LayerName = Tirafondo.layername;
                    }
                    // Mirror of the previous anchor across FLG's y.
                    P1 = new double[] { px, py + PFlg_est.b / 2 - Ancoraggio.tirafondi_dbordo_Y - i * Ancoraggio.tirafondi_passo_X };
                    ins = vd_blk_Vxy.InsertBlock(P1, blk_tirafondo.Name, 1, 1, -PI / 2);
                    ins.Invalidate();
                    try
                    {
                        ins = vd_blk_Vxy.InsertBlock(P1, libblk_dado_std_d1_name, Tirafondo.d, Tirafondo.d, 3 * PI / 2);
                        ins.Invalidate();
                        ins.LayerName = Tirafondo.layername;
                    }
                    catch
                    {

                    }
                    //
                    if (Tirafondo.rondella.esiste == 1)
                    {
                        P4[0] = P1[0];
                        P4[1] = P1[1] - Tirafondo.rondella.dext / 2;
                        rect = vd_blk_Vxy.AddRect(P4, Tirafondo.rondella.H, Tirafondo.rondella.dext);
                        rect.LayerName = Tirafondo.layername;
                    }
                }

            }

            if (unione.tipo2 == "ang_01")
            {
                // "ang_01" plan anchors: x moves out by the washer, and the pairs are measured
                // from the outer edges at ± (b / 2 + PFlg_est.b).
                px = FLG.Pins[0] + PFlg_est.s + Tirafondo.rondella.esiste * Tirafondo.rondella.H;
                py = FLG.Pins[1];
                for (i = 0; i < Ancoraggio.tirafondi_numero_X; i++)
                {
                    pl_ma.Init();
                    P1 = new double[] { px, py - trave.b / 2 - PFlg_est.b + Ancoraggio.tirafondi_dbordo_Y + i * Ancoraggio.tirafondi_passo_X };
                    ins = vd_blk_Vxy.InsertBlock(P1, blk_tirafondo.Name, 1, 1, -PI / 2);
                    ins.Invalidate();
                    try
                    {
                        ins = vd_blk_Vxy.InsertBlock(P1, libblk_dado_std_d1_name, Tirafondo.d, Tirafondo.d, 3 * PI / 2);
                        ins.Invalidate();
                        ins.LayerName = Tirafondo.layername;
                    }
                    catch
                    {

                    }
                    if (Tirafondo.rondella.esiste == 1)
                    {
                        P4[0] = P1[0] - Tirafondo.rondella.esiste * Tirafondo.rondella.H;
                        P4[1] = P1[1] - Tirafondo.rondella.dext / 2;
                        rect = vd_blk_Vxy.AddRect(P4, Tirafondo.rondella.H, Tirafondo.rondella.dext);
                        rect.LayerName = Tirafondo.layername;
                    }
                    P1 = new double[] { px, py + trave.b / 2 + PFlg_est.b - Ancoraggio.tirafondi_dbordo_Y - i * Ancoraggio.tirafondi_passo_X };
                    ins = vd_blk_Vxy.InsertBlock(P1, blk_tirafondo.Name, 1, 1, -PI / 2);
                    ins.Invalidate();
                    try
                    {
                        ins = vd_blk_Vxy.InsertBlock(P1, libblk_dado_std_d1_name, Tirafondo.d, Tirafondo.d, 3 * PI / 2);
                        ins.Invalidate();
                        ins.LayerName = Tirafondo.layername;
                    }
                    catch
                    {

                    }
                    if (Tirafondo.rondella.esiste == 1)
                    {
                        P4[0] = P1[0] - Tirafondo.rondella.esiste * Tirafondo.rondella.H;
                        P4[1] = P1[1] - Tirafondo.rondella.dext / 2;
                        rect = vd_blk_Vxy.AddRect(P4, Tirafondo.rondella.H, Tirafondo.rondella.dext);
                        rect.LayerName = Tirafondo.layername;
                    }
                }
            }

            //------- viti di rinforzo
            if (Con_Corr.esiste == 1)
            {
                // Reinforcement screws are drawn in a scratch block. Whatever block vd_blk_temp
                // still refers to is removed from VD1's block list if it is found there and is
                // erased, before "blktempVR" is created.
                disegna_blk_connettore_2D(ref Con_Corr, true, ref VD1);

                if (vd_blk_temp != null)
                {
                    if (VD1.ActiveDocument.Blocks.FindName(vd_blk_temp.Name) != null)
                    {
                        VD1.ActiveDocument.Blocks.RemoveItem(vd_blk_temp);
                    }
                    vd_blk_temp.Erase();
                }
                vd_blk_temp = VD1.ActiveDocument.Blocks.Add("blktempVR", P0);
                P9 = (double[])vd_blk_temp.GetBoundingBox();

                //------ trave
                if (trave.VertexList_top != null)
                {
                    // The trave top outline is used when present, shifted by Pin[0]. Otherwise an
                    // L x b rectangle is drawn, plus a PFlg_int strip b + 5 long and s thick on
                    // the axis.
                    pl = vd_blk_temp.AddPolyLine(trave.VertexList_top);
                    distx = trave.Pin[0];
                    pl.Move(P0, new double[] { distx, 0 });
                    pl.LayerName = trave.layername;
                    pl.Flag = VDF_PL5.VdConstPlineFlag.vdPLINE_CLOSED;
                }
                else
                {
                    P1 = new double[] { trave.Pin[0], trave.Pin[1] - trave.b / 2 };
                    rect = vd_blk_temp.AddRect(P1, trave.L, trave.b);
                    rect.LayerName = trave.layername;

                    P1 = new double[] { trave.Pin[0], trave.Pin[1] - PFlg_int.s / 2 };
                    rect = vd_blk_temp.AddRect(P1, PFlg_int.b + 5, PFlg_int.s);
                    rect.LayerName = trave.layername;
                }

                distx = Con_Corr.dist_a4;
                // P9 here passes dist_a4 three times and dist_a3 to the drilling line helper. The
                // block name embeds the connector and joint numbers, so each connector/joint pair
                // gets its own name.
                P9 = new double[] { distx, distx, distx, Con_Corr.dist_a3 };
                string disegnaBlkLF = "blk_linee_foratura_c" + Con_Corr.numero.ToString() + "_u_" + unione.numero.ToString();

                VDF_PL5.vdBlock blk_lf = clFunctionDisegna.disegna_blk_linee_foratura(ref VD1, ref Con_Corr.foratura, P0, P9, 1, "", disegnaBlkLF, 0, 0, 0, 0, 0, 0, PI / 2);

                P6 = new double[] { Con_Corr.Pins[0], Con_Corr.Pins[1] };

                // For "TT01" the screw origin is turned 90 degrees, (x, y) becoming (-y, x), and
                // the trave reference corner below is turned the same way.
                if (unione.tipo2 == "TT01")
                {
                    P6 = new double[] { -Con_Corr.Pins[1], Con_Corr.Pins[0] };
                }
                ins = vd_blk_temp.InsertBlock(P6, blk_lf.Name, 1, 1, 0);
                ins.Explode(false);
                ins.Invalidate();
                blk_lf.Erase();
                distx = Con_Corr.d;
                foreach (clForo F in Con_Corr.foratura.Fori)
                {
                    // Hole y offsets are subtracted, so the pattern is flipped about P6's row. The
                    // circle radius is the screw diameter d.
                    P1 = new double[] { P6[0] + F.Pin[0], P6[1] - F.Pin[1] };
                    circ = vd_blk_temp.AddCircle(P1, distx);
                    circ.LayerName = Con_Corr.layername;
                }
                // The horizontal chain starts at the trave edge corner P2: one dimension to the
                // first row, then one per further transverse row at dist_a1, all HGiuntoMax below.
                P2 = new double[] { trave.Pin[0], trave.Pin[1] - trave.b / 2 };
                if (unione.tipo2 == "TT01")
                {
                    P2 = new double[] { -trave.Pin[1], trave.Pin[0] - trave.b / 2 };
                }
                P3 = new double[] { P2[0], P2[1] + trave.b };
                P8 = new double[] { P2[0], P2[1] - HGiuntoMax };
                P5 = new double[] { P6[0], P2[1] };
                Qt = vd_blk_temp.AddDimAligned(P2, P5, P8);
                Qt.LayerName = Layer_quote;
                Qt.StyleName = DimStyle3.StyleName;
                //
                for (i = 1; i < Con_Corr.foratura.numero_file_trasv; i++)
                {
                    // Row i - 1 to row i, so n transverse rows give n - 1 pitch dimensions after
                    // the first one.
                    P4 = new double[] { P6[0] + (i - 1) * Con_Corr.dist_a1, P2[1] };
                    P5 = new double[] { P4[0] + Con_Corr.dist_a1, P2[1] };
                    P8 = new double[] { P4[0], P8[1] };
                    //
                    Qt = vd_blk_temp.AddDimAligned(P4, P5, P8);
                    Qt.LayerName = Layer_quote;
                    Qt.StyleName = DimStyle3.StyleName;
                }

                //
                P8 = new double[] { P2[0] - HGiuntoMax, P2[1] };
                P5 = new double[] { P2[0], P6[1] };
                Qt = vd_blk_temp.AddDimAligned(P2, P5, P8);
                Qt.LayerName = Layer_quote;
                Qt.StyleName = DimStyle3.StyleName;

                //
                for (i = 0; i < Con_Corr.foratura.numero_file_long; i++)
                {
                    // The vertical chain steps dist_a2, adds dist_centrale_file at index
                    // numero_file_long / 2 - 1 (index 1 for 4 rows) and ends the last step on the
                    // far trave edge P3. With a single row, the only step goes straight to P3.
                    P4 = new double[] { P5[0], P5[1] + Con_Corr.dist_a2 };
                    if (i == Con_Corr.foratura.numero_file_long / 2 - 1)
                    {
                        P4[1] += Con_Corr.foratura.dist_centrale_file;
                    }
                    if (i == Con_Corr.foratura.numero_file_long - 1)
                    {
                        P4 = new double[] { P3[0], P3[1] };
                    }
                    P8 = new double[] { P8[0], P4[1] };

                    Qt = vd_blk_temp.AddDimAligned(P4, P5, P8);
                    Qt.LayerName = Layer_quote;
                    Qt.StyleName = DimStyle3.StyleName;

                    P5 = new double[] { P4[0], P4[1] };
                }
                //
                Pbb = (double[])vd_blk_Vxy.GetBoundingBox();
                //
                P9 = (double[])vd_blk_temp.GetBoundingBox();
                //
                P1 = new double[] { 0, P9[3] + 20 };
                // Designation and count are stacked above the scratch block's top, 20 and then 1.5
                // text heights apart.
                string desig = "   " + Con_Corr.designazione_full;
                txt = vd_blk_temp.AddText(desig, P1, tH2_sec);
                txt.LayerName = Layer_testi;
                //
                P1 = new double[] { P1[0], P1[1] + 1.5 * tH2_sec };
                desig = "Viti di rinforzo n. " + Con_Corr.numero_elementi.ToString() + " (C" + Con_Corr.numero.ToString() + ")";
                txt = vd_blk_temp.AddText(desig, P1, tH2_sec);
                txt.LayerName = Layer_testi;
                // The scratch block is placed so its top is 100 below the plan view's bottom, read
                // before anything was added here. It is then exploded and erased.
                P9 = (double[])vd_blk_temp.GetBoundingBox();
                //
                P1 = new double[] { 0, Pbb[1] - P9[3] - 100 };
                //
                ins = vd_blk_Vxy.InsertBlock(P1, vd_blk_temp.Name, 1, 1, 0);
                ins.Invalidate();
                ins.Explode(false);
                vd_blk_temp.Erase();
            }
            //
            //===================================================
            //
            double[] bb_Vyz = (double[])vd_blk_Vyz.GetBoundingBox();
            // Vyz goes into VD1's entities at the origin and is exploded.
            P4 = new double[] { 0, 0, 0 };
            ins = VD1.ActiveDocument.Entities.InsertBlock(P4, vd_blk_Vyz.Name, 1, 1, 0);
            ins.Invalidate();
            ins.Explode(false);
            //
            P5 = new double[] { P4[0] + bb_Vyz[2], 0 };
            //inserimento vista X-Z
            double[] bb_Vxz = (double[])vd_blk_Vxz.GetBoundingBox();

            dist = 0 * P4[0] + bb_Vyz[2] - 0 * bb_Vyz[0] + distDis;
            // Vxz is placed so its left edge is 100 right of Vyz's right edge. Example: Vyz right
            // 800 and Vxz left -200 give an insertion x of 1100.
            P1[0] = P5[0] - bb_Vxz[0] + 100;
            P1[1] = 0;
            ins = VD1.ActiveDocument.Entities.InsertBlock(P1, vd_blk_Vxz.Name, 1, 1, 0);
            ins.Invalidate();
            ins.Explode(false);
            //
            double[] bb_Vxy = (double[])vd_blk_Vxy.GetBoundingBox();
            // Vxy is aligned to the left edge of everything placed so far, and its top goes 100
            // below the lowest point.
            Pbb = (double[])VD1.ActiveDocument.GetBoundExtends();

            distx = Pbb[0] - bb_Vxy[0];
            P1[0] = distx;
            P1[1] = Pbb[1] - bb_Vxy[3] - 100;
            ins = VD1.ActiveDocument.Entities.InsertBlock(P1, vd_blk_Vxy.Name, 1, 1, 0);
            ins.Invalidate();
            ins.Explode(false);

            //------------------------------- tabelle ---
            P4[0] = P1[0] + bb_Vxy[2] + 100;
            P4[1] = P1[1] + bb_Vxy[3];
            // Ptab is the top-left corner for the tables: 100 right of the plan view's right edge,
            // level with its top.
            double[] Ptab = new double[] { P4[0], P4[1] };
            // blkExtra gathers the tables in its own coordinates and is placed at Ptab as a whole
            // at the end.
            VDF_PL5.vdBlock blk_extra = VD1.ActiveDocument.Blocks.Add("blkExtra", P0);
            // A standard angle in "ang_01" gets the angle data table; any other case gets the
            // connector table, looked up by name in VD's blocks. Both are skipped for aluStaffa.
            if (chkTabConn.Checked && !aluStaffa)
            {
                if (FLG.angolare_std == 0 || unione.tipo2 != "ang_01")
                {
                    string name = disegna_tabella_connettori(ref unione, 90, ref VD).Name;
                    blk_bb = VD.ActiveDocument.Blocks.FindName(name);
                }
                else
                {
                    blk_bb = disegna_tabella_datiAngolare_Std(ref FLG, ref Ancoraggio, ref VD);
                }

                if (blk_bb != null)
                {
                    Pbb = (double[])blk_bb.GetBoundingBox();
                    P4 = new double[] { 0, 0 };
                    ins = blk_extra.InsertBlock(P4, blk_bb.Name, 1, 1, 0);
                    ins.Invalidate();
                    ins.Explode(false);
                }
            }


            if (chkTabConn.Checked && !aluStaffa)
            {
                // The anchor table is placed below what blkExtra already holds, left-aligned, with
                // a gap of 50.
                List<clBloccoAncoraggio> BA = new List<clBloccoAncoraggio>();
                BA.Add(FLG.Ancoraggio);
                vd_blk_temp = disegna_tabella_ancoraggi(BA, null, ref VD1);
                //
                if (vd_blk_temp != null)
                {
                    double[] bb_anc = (double[])vd_blk_temp.GetBoundingBox();
                    Pbb = (double[])blk_extra.GetBoundingBox();
                    P4[0] = Pbb[0] - bb_anc[0];
                    P4[1] = Pbb[1] - bb_anc[3] - 50;
                    ins = blk_extra.InsertBlock(P4, vd_blk_temp.Name, 1, 1, 0);
                    ins.Invalidate();
                    ins.Explode(false);
                    vd_blk_temp.Erase();
                }
            }
            if (chkTabPiastre.Checked)
            {
                // The plate table title is written at tH2_sec. Notes use tH3_sec.
                tH1_sec = tH2_sec;
                // With aluStaffa this block is replaced by the StaffaAlu table, and a null result
                // cancels the title, frame and placement.
                VDF_PL5.vdBlock blkTP0 = VD1.ActiveDocument.Blocks.Add("blkTabPiastre", P0);
                bool tab_piastre_ok = true;
                if (aluStaffa)
                {
                    blkTP0 = clFunctionDisegna.disegna_tabella_StaffaAlu_Std(ref Progetto, ref FLG, ref FLG.StaffaAlu, ref unione, ref VD, 1);
                    tab_piastre_ok = blkTP0 != null;
                }
                else
                {
                    // Bcancel records where the plate notes start; Pbase tracks the x of the base
                    // plate drawing.
                    double[] Bcancel = new double[] { 0, 0 };
                    double[] Pbase = new double[] { 0, 0 };
                    double tHppp = tH3_sec;
                    //
                    clSaldatura WZ2 = new clSaldatura();
                    // Placeholder weld and bead objects keep LCBC and acBC readable when FLG has
                    // no welds; only WZ2.esiste == 1 draws or writes weld data.
                    WZ2.esiste = 0;
                    if (FLG.Saldature.Count > 0)
                    {
                        WZ2 = FLG.Saldature[0];
                    }
                    clSaldaturaCordone WZ = new clSaldaturaCordone();
                    if (WZ2.Cordoni.Count > 0)
                    {
                        WZ = WZ2.Cordoni[0];
                    }
                    double LCBC = WZ.L;
                    double acBC = WZ.a;
                    //
                    disy = PFlg_int.Pins[1] + PFlg_int.h;
                    // The top and bottom of PFlg_int come from Pins[1] and h, or from vertices 0
                    // and 3 when there are at least four. Example: base plate Pins[1] = 0 and h =
                    // 400 with PFlg_int from 50 to 350 give dim_ip_i = 50 and dim_ip_f = -50.
                    distx = PFlg_int.Pins[1];
                    if (PFlg_int.VertexList != null)
                    {
                        if (PFlg_int.VertexList.GetLength(0) > 3)
                        {
                            distx = PFlg_int.Pins[1] + PFlg_int.VertexList[0, 1];
                            disy = PFlg_int.Pins[1] + PFlg_int.VertexList[3, 1];
                        }
                    }
                    double dim_ip_i = hp * Math.Round(PFlg_est.Pins[1] + PFlg_est.h - disy, 0);
                    double dim_ip_f = hp * Math.Round(PFlg_est.Pins[1] - distx, 0);
                    bool add_tab_pClo = false;
                    // Any exception in this block stops the rest of the front table view without a
                    // message, and the base plate view below is still attempted.
                    try
                    {
                        distx = PFlg_est.Pins[0] * hp;
                        disy = PFlg_est.Pins[1] * hp;
                        P4 = new double[] { distx, disy };
                        add_tab_pClo = false;
                        // When the dimensioned plate block can't be built, the plain block is
                        // built instead, and add_tab_pClo asks for overall dimensions from the
                        // inserted block's bounds.
                        VDF_PL5.vdBlock blkTP = clFunctionDisegna.disegna_piastra_2D_quotata_blk(PFlg_est, "", P0, DimStyle2.StyleName,
                                                                                                0, -1, 1, 0, 0, 1, 0, 1, Layer_quote, ref VD1);
                        if (blkTP == null)
                        {
                            disegna_piastra_blk(PFlg_est, ref VD);
                            add_tab_pClo = true;
                        }
                        ins = blkTP0.InsertBlock(P4, PFlg_est.blk2D_name_front_quotata, hp, hp, 0);
                        ins.LayerName = PFlg_int.layername;
                        ins.Invalidate();
                        //aggiunta quote
                        if (dim_ip_f != 0)//quota totale longitudinale
                        {
                            // Dimensions are placed at the middle of (b - s), running from the
                            // base plate edge by -dim_ip_f or down from its top by dim_ip_i. Each
                            // label is rewritten as the length divided by hp.
                            P6 = new double[] { P4[0] + hp * (PFlg_est.b - PFlg_int.s) / 2, P4[1] };
                            P7 = new double[] { P6[0], P6[1] - dim_ip_f };
                            P8 = new double[] { P6[0] - 10, P6[1] };
                            Qt = blkTP0.AddDimAligned(P6, P7, P8);
                            Qt.StyleName = DimStyle2.StyleName;
                            Qt.LayerName = Layer_quote;
                            Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                        }
                        if (dim_ip_i != 0)
                        {
                            P6 = new double[] { P4[0] + hp * (PFlg_est.b - PFlg_int.s) / 2, P4[1] + hp * PFlg_est.h };
                            P7 = new double[] { P6[0], P6[1] - dim_ip_i };
                            P8 = new double[] { P6[0] - 10, P6[1] };
                            Qt = blkTP0.AddDimAligned(P6, P7, P8);
                            Qt.StyleName = DimStyle2.StyleName;
                            Qt.LayerName = Layer_quote;
                            Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                        }
                        //
                        if (PFlg_infA.esiste == 1)
                        {
                            // Lower plates are drawn scaled by hp; the negative height hangs
                            // PFlg_infA below its Pins[1].
                            P8 = new double[] { PFlg_infA.Pins[0] * hp, PFlg_infA.Pins[1] * hp };
                            rect = blkTP0.AddRect(P8, PFlg_infA.b * hp, -PFlg_infA.s * hp);
                            rect.LayerName = PFlg_infA.layername;
                        }
                        if (PFlg_infB.esiste == 1)
                        {
                            P8 = new double[] { (PFlg_infB.Pins[0] - PFlg_infB.s / 2) * hp, PFlg_infB.Pins[1] * hp };
                            rect = blkTP0.AddRect(P8, PFlg_infB.s * hp, PFlg_infB.h * hp);
                            rect.LayerName = PFlg_infB.layername;
                        }

                        // The PFlg_int section rectangle starts at its own Pins, moved down to
                        // vertex 0 when there are four or more vertices; angle joints use the base
                        // plate's Pins[1] instead.
                        Pbase[0] = P4[0];
                        P5 = new double[] { distx, disy };
                        if (unione.tipo2.Contains("ang") == false)
                        {
                            P5 = new double[] { PFlg_int.Pins[0] - PFlg_int.s / 2, PFlg_int.Pins[1] };
                        }
                        double h_int = PFlg_int.h;

                        if (PFlg_int.VertexList != null)
                        {
                            if (PFlg_int.VertexList.GetLength(0) > 3)
                            {
                                h_int = PFlg_int.VertexList[3, 1] - PFlg_int.VertexList[0, 1];
                                P5[1] = PFlg_int.Pins[1] + PFlg_int.VertexList[0, 1];
                            }
                        }
                        if (unione.tipo2.Contains("ang"))
                        {
                            P5[1] = PFlg_est.Pins[1] * hp;
                        }
                        // With pfirst, two sections are drawn outside the trave faces at ± b / 2
                        // rather than one at P5.
                        if (pfirst == 1)
                        {
                            P5 = new double[] { trave.b / 2, PFlg_int.Pins[1] };
                            rect = blkTP0.AddRect(P5, PFlg_int.s * hp, h_int * hp);
                            rect.LayerName = PFlg_est.layername;

                            P5 = new double[] { -trave.b / 2 - PFlg_int.s, PFlg_int.Pins[1] };
                            rect = blkTP0.AddRect(P5, PFlg_int.s * hp, h_int * hp);
                            rect.LayerName = PFlg_est.layername;
                        }
                        else
                        {
                            rect = blkTP0.AddRect(P5, PFlg_int.s * hp, h_int * hp);
                            rect.LayerName = PFlg_est.layername;
                        }
                        //
                        if (WZ2.esiste == 1)
                        {
                            // Weld bead width is the throat acBC, or PFlg_int.b + 2 LCBC when LCBC
                            // is negative (e.g. b = 200 and LCBC = -10 give 180). Height is LCBC.
                            distx = acBC * hp;
                            if (LCBC < 0)
                            {
                                distx = (PFlg_int.b + 2 * LCBC) * hp;
                            }
                            // dist centres a bead of length LCBC on PFlg_int's height; without
                            // "ang" the bead's y comes from WZ.Pin[1].
                            dist = (PFlg_int.h - LCBC) / 2;
                            P1 = new double[] { P5[0] - acBC, P5[1] + dist };
                            if (unione.tipo2.Contains("ang") == false)
                            {
                                P1[1] = PFlg_int.Pins[1] + WZ.Pin[1];
                            }
                            if (pfirst == 1)
                            {
                                P1[0] = -trave.b / 2 + PFlg_int.s;
                                P1[1] = WZ.Pin[1] + P5[1];
                                rect = vd_blk_temp.AddRect(P1, distx, LCBC * hp);
                                rect.LayerName = WZ2.layername;
                                rect.FillMode = VDF_PL5.VdConstFill.vdFILL_CLOSED;
                                rect.LineTypeScale = 10;

                                P1 = new double[] { P1[0] + trave.b - PFlg_int.s, P1[1] };
                                rect = vd_blk_temp.AddRect(P1, distx, LCBC * hp);
                                rect.LayerName = WZ2.layername;
                                rect.FillMode = VDF_PL5.VdConstFill.vdFILL_CLOSED;
                                rect.LineTypeScale = 10;
                            }
                            else
                            {
                                P1[1] = WZ.Pin[1] + P5[1];
                                rect = vd_blk_temp.AddRect(P1, distx, LCBC * hp);
                                rect.LayerName = WZ2.layername;
                                rect.FillMode = VDF_PL5.VdConstFill.vdFILL_CLOSED;
                                rect.LineTypeScale = 10;

                                P1 = new double[] { P5[0] + PFlg_int.s, P5[1] + dist };
                                rect = vd_blk_temp.AddRect(P1, distx, LCBC * hp);
                                rect.LayerName = WZ2.layername;
                                rect.FillMode = VDF_PL5.VdConstFill.vdFILL_CLOSED;
                                rect.LineTypeScale = 10;
                            }
                        }
                        //***** quote ingombro
                        Pbb = (double[])ins.GetBoundingBox();
                        // The bounding box of the last inserted block gives the overall width and
                        // height dimensions, drawn only in the fallback case.
                        P2 = new double[] { Pbb[0], Pbb[1] };
                        P3 = new double[] { Pbb[2], Pbb[1] };
                        if (add_tab_pClo)
                        {
                            P6 = new double[] { P3[0], P3[1] - 2 * HGiuntoMax };
                            Qt = blkTP0.AddDimAligned(P2, P3, P6);
                            Qt.StyleName = DimStyle2.StyleName;
                            Qt.LayerName = Layer_quote;
                            Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();

                            P2 = new double[] { Pbb[0], Pbb[1] };
                            P3 = new double[] { Pbb[0], Pbb[3] };
                            P6 = new double[] { P3[0] - HGiuntoMax - PFlg_infA.esiste * PFlg_infA.s * hp, P3[1] };
                            Qt = blkTP0.AddDimAligned(P2, P3, P6);
                            Qt.StyleName = DimStyle2.StyleName;
                            Qt.LayerName = Layer_quote;
                            Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();

                            P2 = new double[] { Pbb[2], Pbb[3] };
                            P3 = new double[] { Pbb[2], Pbb[1] };
                            P6 = new double[] { P3[0] + HGiuntoMax, P3[1] };
                            disy = Pbb[3] - Pbb[1];
                        }

                        // Without a section view, the notes would start at the bottom of blkTP0.
                        Pbb = (double[])blkTP0.GetBoundingBox();
                        Bcancel[1] = Pbb[1];

                        if (vd_blk_temp != null)
                        {
                            vd_blk_temp.Erase();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    //======== piastra base
                    vd_blk_temp = VD1.ActiveDocument.Blocks.Add("blkTabPiastraBase", P0);
                    // The base plate table view shows PFlg_est as an s x h rectangle just left of
                    // x = 0, with the same top and bottom dimensions as the front view.
                    distx = -PFlg_est.s * hp;
                    disy = PFlg_est.Pins[1] * hp;
                    P4 = new double[] { distx, disy };

                    rect = vd_blk_temp.AddRect(P4, PFlg_est.s * hp, PFlg_est.h * hp);
                    rect.LayerName = PFlg_est.layername;

                    //aggiunta quote
                    if (dim_ip_f != 0)//quota totale longitudinale
                    {
                        P6 = new double[] { P4[0], P4[1] - hp * dim_ip_f };
                        P8 = new double[] { P6[0] - HGiuntoMax, P6[1] };
                        Qt = vd_blk_temp.AddDimAligned(P4, P6, P8);
                        Qt.StyleName = DimStyle2.StyleName;
                        Qt.LayerName = Layer_quote;
                        Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                    }

                    if (dim_ip_i != 0)
                    {
                        P6 = new double[] { P4[0], P4[1] + hp * (PFlg_est.h - dim_ip_i) };
                        P7 = new double[] { P4[0], P4[1] + hp * PFlg_est.h };
                        P8 = new double[] { P6[0] - HGiuntoMax, P6[1] };
                        Qt = vd_blk_temp.AddDimAligned(P6, P7, P8);
                        Qt.StyleName = DimStyle2.StyleName;
                        Qt.LayerName = Layer_quote;
                    }
                    //
                    if (PFlg_infA == null)
                    {
                        PFlg_infA = new clPiastra();
                        PFlg_infA.esiste = 0;
                    }
                    Pbase[0] = P4[0];
                    //
                    try
                    {
                        // PFlg_int's front block is inserted at the base plate's corner; PFlg_infA
                        // hangs below it, shifted by its Pins[2] less PFlg_est.s.
                        P4 = new double[] { distx, disy };
                        string blkname = PFlg_int.blk2D_name_front;
                        ins = vd_blk_temp.InsertBlock(P4, blkname, hp, hp, 0);
                        ins.LayerName = PFlg_int.layername;
                        ins.Invalidate();

                        if (PFlg_infA.esiste == 1)
                        {
                            P8 = new double[] { P4[0] - PFlg_est.s + PFlg_infA.Pins[2], P4[1] - PFlg_infA.s };
                            rect = vd_blk_temp.AddRect(P8, PFlg_infA.h * hp, PFlg_infA.s * hp);
                            rect.LayerName = PFlg_infA.layername;
                        }
                        //******************
                        if (PFlg_infB.esiste == 1)
                        {
                            // PFlg_infB's block sits below both PFlg_infA and its own height, with
                            // a leader and balloon "4" of radius 0.75 tH3_sec.
                            P7 = new double[] { P4[0], P4[1] - PFlg_infA.s - PFlg_infB.h };
                            ins = vd_blk_temp.InsertBlock(P7, PFlg_infB.blk2D_name_front, 1, 1, 0);
                            ins.Invalidate();

                            P1 = new double[] { P7[0] + PFlg_infB.b / 3, P7[1] + 2 * PFlg_infB.h / 3 };
                            P2 = new double[] { P7[0] + PFlg_infB.b + 30, P7[1] - 30 };
                            line = vd_blk_temp.AddLine(P1, P2);
                            line.LayerName = Layer_linee_costruzione;
                            P3 = clFunctionsGen.geomPolar(P2, PI / 4, 0.75 * tH3_sec);

                            circ = vd_blk_temp.AddCircle(P3, 0.75 * tH3_sec);
                            circ.LayerName = Layer_linee_costruzione;

                            P1 = clFunctionsGen.geomPolar(P2, PI / 4, 0.05 * tH3_sec);
                            txt = vd_blk_temp.AddText("4", P1, tH3_sec);
                            txt.LayerName = Layer_testi;
                            //
                            distx = PFlg_infB.b - PFlg_infB.VertexList[1, 0];
                            // The cut on PFlg_infB is dimensioned from its vertices: width from b
                            // - VertexList[1,0] when positive, height from VertexList[2,1] when
                            // strictly between 0 and h. VertexList therefore needs at least three
                            // rows.
                            if (distx > 0)
                            {
                                P2 = new double[] { P7[0], P7[1] };
                                P3 = new double[] { P2[0] + distx, P7[1] };
                                P6 = new double[] { P2[0], P2[1] - HGiuntoMax };

                                Qt = vd_blk_temp.AddDimAligned(P2, P3, P6);
                                Qt.StyleName = DimStyle2.StyleName;
                                Qt.LayerName = Layer_quote;
                            }
                            distx = PFlg_infB.VertexList[2, 1];
                            if (distx > 0 && distx < PFlg_infB.h)
                            {
                                P2 = new double[] { P7[0] + PFlg_infB.b, P7[1] + distx };
                                P3 = new double[] { P2[0], P7[1] + PFlg_infB.h };
                                P6 = new double[] { P2[0] + HGiuntoMax, P2[1] };

                                Qt = vd_blk_temp.AddDimAligned(P2, P3, P6);
                                Qt.StyleName = DimStyle2.StyleName;
                                Qt.LayerName = Layer_quote;
                            }
                        }
                        //*******************
                        //
                        Pbb = (double[])ins.GetBoundingBox();
                        P2 = new double[] { Pbb[0], Pbb[1] };
                        P3 = new double[] { Pbb[2], Pbb[1] };
                        P6 = new double[] { Pbb[2], Pbb[3] };

                        // A PFlg_int outline with four or more vertices gets edge dimensions from
                        // those vertices; otherwise the inserted block's bounding box gives the
                        // width and the full height.
                        int xxc = 0;
                        if (PFlg_int.VertexList != null)
                        {
                            if (PFlg_int.VertexList.GetLength(0) > 3)
                            {
                                xxc = 1;
                            }
                        }
                        if (xxc == 1)
                        {
                            // vg[1,1] from Array_get_max_min sets the level of the dimension
                            // between vertices 0 and 1.
                            double[,] vg = clFunctionsGen.Array_get_max_min(PFlg_int.VertexList);
                            dist = vg[1, 1];
                            P = new double[] { P4[0] + PFlg_int.VertexList[0, 0], P4[1] + dist };
                            Pm = new double[] { P4[0] + PFlg_int.VertexList[1, 0], P4[1] + dist };
                            P7 = new double[] { P[0], P[1] + 1 * HGiuntoMax };
                            Qt = vd_blk_temp.AddDimAligned(P, Pm, P7);
                            Qt.StyleName = DimStyle2.StyleName;
                            Qt.LayerName = Layer_quote;
                            Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();


                            // The dimension from vertex 2 back to vertex 1 is offset square to
                            // that edge by 2 HGiuntoMax.
                            dist = Math.Min(PFlg_int.VertexList[0, 1], PFlg_int.VertexList[1, 1]);
                            P = new double[] { P4[0] + PFlg_int.VertexList[0, 0], P4[1] + dist };
                            Pm = new double[] { P4[0] + PFlg_int.VertexList[1, 0], P4[1] + dist };
                            Ptemp = new double[] { P4[0] + PFlg_int.VertexList[2, 0], P4[1] + PFlg_int.VertexList[2, 1] };
                            P7 = clFunctionsGen.geomPolar(Ptemp, (clFunctionsGen.geomAngle(Pm, Ptemp)) - PI / 2, 2 * HGiuntoMax);
                            Qt = vd_blk_temp.AddDimAligned(Ptemp, Pm, P7);
                            Qt.StyleName = DimStyle2.StyleName;
                            Qt.LayerName = Layer_quote;
                            Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                            // When vertex 1 is above vertex 0, the rise from vertex 2 to 3 is also
                            // dimensioned; when it is below, the drop of vertex 1 under vertex 0
                            // is dimensioned instead.
                            if (Pm[1] > P[1])
                            {
                                double[] P10 = new double[] { P4[0] + PFlg_int.VertexList[3, 0], P4[1] + PFlg_int.VertexList[3, 1] };
                                P7 = new double[] { Ptemp[0] + 2 * HGiuntoMax, Ptemp[1] };
                                Qt = vd_blk_temp.AddDimAligned(Ptemp, P10, P7);
                                Qt.StyleName = DimStyle2.StyleName;
                                Qt.LayerName = Layer_quote;
                                Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                            }
                            if (Pm[1] < P[1])
                            {
                                P = new double[] { Pm[0], P[1] };
                                P7 = new double[] { P[0] + 2 * HGiuntoMax, P[1] };
                                Qt = vd_blk_temp.AddDimAligned(P, Pm, P7);
                                Qt.StyleName = DimStyle2.StyleName;
                                Qt.LayerName = Layer_quote;
                                Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                            }
                            //
                        }
                        else
                        {
                            P7 = new double[] { P2[0], P2[1] - 2 * HGiuntoMax };
                            Qt = vd_blk_temp.AddDimAligned(P2, P3, P7);
                            Qt.StyleName = DimStyle2.StyleName;
                            Qt.LayerName = Layer_quote;
                            Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();

                            //dimensione verticale complessiva
                            P7 = new double[] { P2[0] - HGiuntoMax, P2[1] };
                            Qt = vd_blk_temp.AddDimAligned(P2, new double[] { P2[0], P6[1] }, P7);
                            Qt.StyleName = DimStyle2.StyleName;
                            Qt.LayerName = Layer_quote;
                            Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                        }
                        //******************************
                        if (WZ2.esiste == 1)
                        {
                            // Same bead width rule as in the front view. Without "ang", the bead
                            // starts at x = 0 at the weld's own height.
                            distx = acBC * hp;
                            if (LCBC < 0)
                            {
                                distx = (PFlg_int.b + 2 * LCBC) * hp;
                            }
                            dist = (PFlg_int.h - LCBC) / 2;
                            P1 = new double[] { P2[0] + 0 * PFlg_int.b * hp / 2 - 0 * distx / 2, P2[1] + dist };
                            //
                            if (unione.tipo2.Contains("ang") == false)
                            {
                                P1 = new double[] { 0, PFlg_int.Pins[1] + WZ.Pin[1] };
                            }
                            rect = vd_blk_temp.AddRect(P1, distx, LCBC * hp);
                            rect.LayerName = WZ2.layername;
                            rect.FillMode = VDF_PL5.VdConstFill.vdFILL_CLOSED;
                            rect.LineTypeScale = 10;
                        }

                        //**********************
                        int num_fori = PFlg_int.Forature[0].Fori.Count;
                        // Hole dimensions need holes in PFlg_int's first drilling and
                        // foratura_circolare_opt below 1. PLOb1..4 are its first four outline
                        // vertices in table coordinates, so VertexList must hold at least four
                        // rows.
                        if (PFlg_int.Forature.Count > 0)
                        {
                            if (num_fori > 0 && con_fv.foratura.foratura_circolare_opt < 1)
                            {
                                // Corners and the first hole are scaled by hp and offset by the
                                // insertion point P4, so they match the inserted front block.
                                double[] PLOb1 = new double[] { hp * PFlg_int.VertexList[0, 0] + P4[0], hp * PFlg_int.VertexList[0, 1] + P4[1] };
                                double[] PLOb2 = new double[] { hp * PFlg_int.VertexList[1, 0] + P4[0], hp * PFlg_int.VertexList[1, 1] + P4[1] };
                                double[] PLOb3 = new double[] { hp * PFlg_int.VertexList[2, 0] + P4[0], hp * PFlg_int.VertexList[2, 1] + P4[1] };
                                double[] PLOb4 = new double[] { hp * PFlg_int.VertexList[3, 0] + P4[0], hp * PFlg_int.VertexList[3, 1] + P4[1] };
                                double[] Pforo0 = new double[] { hp * PFlg_int.Forature[0].Fori[0].Pin[0] + P4[0], hp * PFlg_int.Forature[0].Fori[0].Pin[1] + P4[1] };
                                double ang_fila = 0;
                                double ang_col = PI / 2;
                                double PvDimFreq = hp * con_fv.dist_a1;
                                double PvDimPres = hp * con_fv.dist_a2;
                                // Row and column directions: "t90" gives rows along ang and square
                                // columns, "ft" rows along ang with vertical columns, "fp" rows
                                // along ang_princ with vertical columns. Any other value keeps
                                // rows horizontal and columns vertical.
                                if (con_tr_rif == "t90")
                                {
                                    ang_fila = ang;
                                    ang_col = ang + (PI / 2);
                                }
                                if (con_tr_rif == "ft")
                                {
                                    ang_fila = ang;
                                    ang_col = PI / 2;
                                }
                                if (con_tr_rif == "fp")
                                {
                                    ang_fila = ang_princ;
                                    ang_col = PI / 2;
                                }
                                //
                                int tipo_quota = 1;
                                // When hole 0 is farther from edge 1–2 than from edge 3–4, the
                                // column direction is reversed by PI so the dimensions run from
                                // the nearer edge.
                                distx = clFunctionsGen.geomDistance_Pt_fromRetta2Pti(Pforo0, PLOb1, PLOb2);
                                disy = clFunctionsGen.geomDistance_Pt_fromRetta2Pti(Pforo0, PLOb3, PLOb4);
                                if (distx > disy)
                                {
                                    tipo_quota = -1;
                                    ang_col -= PI;
                                }
                                P2 = new double[] { PLOb1[0], PLOb1[1] };
                                P3 = new double[] { PLOb2[0], PLOb2[1] };
                                // For a negative slope, edge 4–3 becomes the reference edge for
                                // the row chain.
                                if (ang < 0)
                                {
                                    P2 = new double[] { PLOb4[0], PLOb4[1] };
                                    P3 = new double[] { PLOb3[0], PLOb3[1] };
                                }
                                // P8 is where the column line through hole 0 meets the reference
                                // edge. Each row adds a dimension along ang_fila from the previous
                                // point, offset HGiuntoMax on the side set by the sign of ang, and
                                // the rotated dimension after the loop closes the chain to P3.
                                P9 = clFunctionsGen.geomPolar(Pforo0, ang_col, 1000);
                                P8 = clFunctionsGen.geomInters(0, Pforo0, P9, P2, P3);
                                distx = clFunctionsGen.geomDistance(P8, P9);
                                //quote file trasversali
                                for (i = 0; i < con_fv.foratura.numero_file_trasv; i++)
                                {
                                    if (aluStaffa)
                                    {
                                        break;
                                    }
                                    P1 = clFunctionsGen.geomPolar(P8, ang_fila, i * PvDimFreq);
                                    if (ang > 0)
                                    {
                                        P6 = clFunctionsGen.geomPolar(P1, ang_fila - PI / 2, hp * HGiuntoMax);
                                    }
                                    else
                                    {
                                        P6 = clFunctionsGen.geomPolar(P1, ang_fila + PI / 2, hp * HGiuntoMax);
                                    }
                                    Qt = vd_blk_temp.AddDimAligned(P2, P1, P6);
                                    Qt.StyleName = DimStyle2.StyleName;
                                    Qt.LayerName = Layer_quote;
                                    Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                                    P2 = new double[] { P1[0], P1[1] };
                                    // Each row also gets a dashed construction line between edges
                                    // 1–2 and 3–4, drawn only when both intersections exist.
                                    double[] Pfila = clFunctionsGen.geomPolar(Pforo0, ang_fila, i * PvDimFreq);
                                    double[] Pfila_dir = clFunctionsGen.geomPolar(Pfila, ang_col, 1000);
                                    double[] Pint1 = clFunctionsGen.geomInters(0, PLOb1, PLOb2, Pfila, Pfila_dir);
                                    double[] Pint2 = clFunctionsGen.geomInters(0, PLOb3, PLOb4, Pfila, Pfila_dir);
                                    if (Pint1 != null && Pint2 != null)
                                    {
                                        line = vd_blk_temp.AddLine(Pint1, Pint2);
                                        line.LayerName = Layer_linee_costruzione;
                                        line.PenStyle = VDF_PL5.VdConstPen.vdPEN_HIDDENBORDER;
                                        line.LineTypeScale = 0.2;
                                    }
                                }
                                Qt = vd_blk_temp.AddDimRotated(P3, P1, P6, ang_fila);
                                Qt.StyleName = DimStyle2.StyleName;
                                Qt.LayerName = Layer_quote;
                                Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                                //quote file longitudinali
                                P2 = new double[] { PLOb2[0], PLOb2[1] };
                                P3 = new double[] { PLOb3[0], PLOb3[1] };
                                P8 = clFunctionsGen.geomPolar(Pforo0, ang_fila, 1000);
                                P9 = clFunctionsGen.geomInters(0, P2, P3, P8, Pforo0);
                                distx = clFunctionsGen.geomDistance(P2, P9);
                                disy = clFunctionsGen.geomDistance(P3, P9);
                                if (distx > disy && con_fv.foratura.numero_file_long > 1)
                                {
                                    P3 = new double[] { PLOb2[0], PLOb2[1] };
                                    P2 = new double[] { PLOb3[0], PLOb3[1] };
                                }
                                if (P9 != null)
                                {
                                    for (i = 0; i < con_fv.foratura.numero_file_long; i++)
                                    {
                                        if (aluStaffa)
                                        {
                                            break;
                                        }
                                        P6 = clFunctionsGen.geomPolar(P2, ang_fila, HGiuntoMax);
                                        Qt = vd_blk_temp.AddDimAligned(P2, P9, P6);
                                        Qt.StyleName = DimStyle2.StyleName;
                                        Qt.LayerName = Layer_quote;
                                        Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                                        P2 = new double[] { P9[0], P9[1] };
                                        P9 = clFunctionsGen.geomPolar(P9, ang_col, PvDimPres);
                                        // dist_centrale_file is added at index numero_file_long /
                                        // 2 (index 2 for 4 rows), both to the chain point and to
                                        // that row's construction line.
                                        if (con_fv.foratura.dist_centrale_file > 0 && i == con_fv.foratura.numero_file_long / 2)
                                        {
                                            P9 = clFunctionsGen.geomPolar(P9, ang_col, hp * con_fv.foratura.dist_centrale_file);
                                        }
                                        double[] Pcol = clFunctionsGen.geomPolar(Pforo0, ang_col, i * PvDimPres);
                                        if (con_fv.foratura.dist_centrale_file > 0 && i == con_fv.foratura.numero_file_long / 2)
                                        {
                                            Pcol = clFunctionsGen.geomPolar(Pcol, ang_col, hp * con_fv.foratura.dist_centrale_file);
                                        }
                                        // Construction lines start 3 d back along the row and run
                                        // to edge 2–3.
                                        Pcol = clFunctionsGen.geomPolar(Pcol, ang_fila, -hp * 3 * con_fv.d);
                                        double[] Pcol_dir = clFunctionsGen.geomPolar(Pcol, ang_fila, 1000);
                                        double[] Pint3 = clFunctionsGen.geomInters(0, PLOb2, PLOb3, Pcol, Pcol_dir);
                                        if (Pint3 != null && Pcol != null)
                                        {
                                            line = vd_blk_temp.AddLine(Pint3, Pcol);
                                            line.LayerName = Layer_linee_costruzione;
                                            line.PenStyle = VDF_PL5.VdConstPen.vdPEN_HIDDENBORDER;
                                            line.LineTypeScale = 0.2;
                                        }
                                    }
                                    P6 = clFunctionsGen.geomPolar(P2, ang_fila, HGiuntoMax);
                                    Qt = vd_blk_temp.AddDimAligned(P2, P3, P6);
                                    Qt.StyleName = DimStyle2.StyleName;
                                    Qt.LayerName = Layer_quote;
                                    Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                                }
                                //diametro foro
                                distx = hp * PFlg_int.Forature[0].Fori[0].Pin[0];
                                // The diameter dimension spans the first hole between its 225 and
                                // 45 degree points, half the hole diameter from the centre.
                                disy = hp * PFlg_int.Forature[0].Fori[0].Pin[1];
                                P2 = new double[] { distx, disy + PFlg_int.Pins[1] * hp };
                                dist = PFlg_int.Forature[0].d * hp / 2;
                                P3 = clFunctionsGen.geomPolar(P2, 5 * PI / 4, dist);
                                P6 = clFunctionsGen.geomPolar(P2, PI / 4, dist);
                                Qt = vd_blk_temp.AddDimDiameter(P3, P6);
                                Qt.StyleName = DimStyle2.StyleName;
                                Qt.LayerName = Layer_quote;
                            }
                            disy = Pbb[3] - Pbb[1];
                        }

                        // The base plate view is placed at y = 0 with its right edge LGiuntoMax
                        // (100) left of blkTP0's left edge. Example: blkTP0 left -50 and view
                        // right 30 give x = -180. Pbase[0] follows the same shift.
                        Pbb = (double[])vd_blk_temp.GetBoundingBox();
                        Bcancel[1] = Pbb[1];
                        Pbb = (double[])blkTP0.GetBoundingBox();
                        P4[0] = Pbb[0];
                        P4[1] = Pbb[1];
                        P5[0] = Pbb[2];
                        P5[1] = Pbb[3];
                        Pbb = (double[])vd_blk_temp.GetBoundingBox();
                        P1 = new double[] { P4[0] - LGiuntoMax * hp - Pbb[2], P4[1] - Pbb[1] };
                        P1[1] = 0;
                        ins = blkTP0.InsertBlock(P1, vd_blk_temp.Name, 1, 1, 0);
                        ins.Explode(false);
                        ins.Invalidate();
                        Pbase[0] = Pbase[0] + P1[0];
                        vd_blk_temp.Erase();
                    }
                    catch (Exception)
                    {
                    }
                    // By default the notes start at blkTP0's left edge, LGiuntoMax below its
                    // bottom.
                    Pbb = (double[])blkTP0.GetBoundingBox();
                    Bcancel[1] = Pbb[1] - LGiuntoMax;
                    Bcancel[0] = Pbb[0];
                    //======== sezione piastre
                    if (unione.tipo2 == "" && vtop.GetLength(0) > 4)
                    {
                        // The section view reuses the plan outline vtop.
                        vd_blk_temp = VD1.ActiveDocument.Blocks.Add("blkSTabP_sez", P0);
                        pl = vd_blk_temp.AddPolyLine(vtop);
                        pl.LayerName = PFlg_int.layername;
                        // A PFlg_infA that ends short of PFlg_int is drawn as two mirrored open
                        // outlines up to PFlg_int's half thickness; otherwise one four-point
                        // outline across its full width. It is labelled with balloon "3" and its
                        // width is dimensioned.
                        if (PFlg_infA.esiste == 1)
                        {
                            List<double[]> Psez = new List<double[]>();
                            P1 = new double[] { PFlg_infA.Pins[2], 0.5 * PFlg_infA.b };
                            if (P1[0] < PFlg_est.s)
                            {
                                P1[0] = PFlg_est.s;
                            }
                            Psez.Add(P1);
                            P1 = new double[] { PFlg_infA.Pins[2] + PFlg_infA.h, P1[1] };
                            Psez.Add(P1);
                            distx = PFlg_infA.Pins[2] + PFlg_infA.h;
                            disy = PFlg_int.Pins[2] + PFlg_int.b;
                            // distx is where PFlg_infA ends and disy where PFlg_int ends, both
                            // along the plate depth.
                            if (distx < disy)
                            {
                                P1 = new double[] { P1[0], 0.5 * PFlg_int.s };
                                Psez.Add(P1);
                                pl = vd_blk_temp.AddPolyLine(clFunctionsGen.get_array_db_from_List_double(Psez));
                                pl.LayerName = PFlg_int.layername;
                                for (i = 0; i < Psez.Count; i++)
                                {
                                    Psez[i][1] = -Psez[i][1];
                                }
                                pl = vd_blk_temp.AddPolyLine(clFunctionsGen.get_array_db_from_List_double(Psez));
                                pl.LayerName = PFlg_int.layername;
                            }
                            else
                            {
                                P1 = new double[] { P1[0], -0.5 * PFlg_infA.b };
                                Psez.Add(P1);
                                P1 = new double[] { Psez[0][0], P1[1] };
                                Psez.Add(P1);
                                pl = vd_blk_temp.AddPolyLine(clFunctionsGen.get_array_db_from_List_double(Psez));
                                pl.LayerName = PFlg_int.layername;
                            }
                            P1 = new double[] { 0.5 * (Psez[0][0] + Psez[1][0]), Psez[0][1] - PFlg_infA.b / 6 };
                            P2 = new double[] { P1[0] + 30, Psez[0][1] + 20 };
                            line = vd_blk_temp.AddLine(P1, P2);
                            line.LayerName = Layer_linee_costruzione;
                            P3 = clFunctionsGen.geomPolar(P2, PI / 4, 0.75 * tH3_sec);
                            circ = vd_blk_temp.AddCircle(P3, 0.75 * tH3_sec);
                            circ.LayerName = Layer_linee_costruzione;
                            P1 = clFunctionsGen.geomPolar(P2, PI / 4, 0.05 * tH3_sec);
                            txt = vd_blk_temp.AddText("3", P1, tH3_sec);
                            txt.LayerName = Layer_testi;
                            P2 = new double[] { Psez[1][0], Psez[1][1] };
                            P3 = new double[] { P2[0], -P2[1] };
                            P7 = new double[] { Math.Max(distx, disy) + HGiuntoMax, P2[1] };
                            if (PFlg_infB.esiste == 1)
                            {
                                P7[1] -= PFlg_infB.h - HGiuntoMax;
                            }
                            Qt = vd_blk_temp.AddDimAligned(P2, P3, P7);
                            Qt.StyleName = DimStyle2.StyleName;
                            Qt.LayerName = Layer_quote;
                        }
                        // Overall section dimensions: PFlg_est.b across, and PFlg_est.s +
                        // PFlg_int.b along the depth. Labels are rewritten only when hp is not 1.
                        P2 = new double[] { 0, -PFlg_est.b / 2 };
                        P3 = new double[] { 0, PFlg_est.b / 2 };
                        P7 = new double[] { P2[0] - HGiuntoMax, P2[1] };
                        Qt = vd_blk_temp.AddDimAligned(P2, P3, P7);
                        Qt.StyleName = DimStyle2.StyleName;
                        Qt.LayerName = Layer_quote;
                        if (hp != 1)
                        {
                            Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                        }
                        P3 = new double[] { P2[0] + PFlg_est.s + PFlg_int.b, P2[1] };
                        P7 = new double[] { P2[0], P2[1] - HGiuntoMax };
                        Qt = vd_blk_temp.AddDimAligned(P2, P3, P7);
                        Qt.StyleName = DimStyle2.StyleName;
                        Qt.LayerName = Layer_quote;
                        if (hp != 1)
                        {
                            Qt.dimText = Math.Round((Qt.DimLength / hp), 0).ToString();
                        }
                        P4 = (double[])vd_blk_temp.GetBoundingBox();
                        // The section goes below the table contents read before it, at the base
                        // plate view's x. The notes then start LGiuntoMax right of the section.
                        P1 = new double[] { Pbase[0], Pbb[1] - LGiuntoMax - P4[3] };
                        ins = blkTP0.InsertBlock(P1, vd_blk_temp.Name, 1, 1, 0);
                        ins.Explode(false);
                        ins.Invalidate();
                        Bcancel[0] = P1[0] + P4[2] + LGiuntoMax;
                        vd_blk_temp.Erase();
                    }
                    //======== note piastre
                    P2 = new double[] { Bcancel[0], Bcancel[1] };
                    string disegnp;
                    // Note lines step down by 1.5 text heights. For a StaffaAlu, the description
                    // and maker text is built but not written, so only plate notes appear in the
                    // other case.
                    if (FLG.StaffaAlu != null && aluStaffa)
                    {
                        P1 = new double[] { P2[0], P2[1] };
                        disegnp = FLG.StaffaAlu.descrizione + " (" + FLG.StaffaAlu.produttore + ")";
                    }
                    else
                    {
                        P1 = new double[] { P2[0], P2[1] };
                        disegnp = "piastra attacco spessore s = " + PFlg_int.s.ToString() + " mm";
                        txt = blkTP0.AddText(disegnp, P1, tHppp);
                        txt.LayerName = Layer_testi;
                        P1[1] -= 1.5 * tHppp;
                        disegnp = "piastra base spessore s = " + PFlg_est.s.ToString() + " mm";
                        txt = blkTP0.AddText(disegnp, P1, tHppp);
                        txt.LayerName = Layer_testi;
                        if (PFlg_infA.esiste == 1)
                        {
                            P1[1] -= 1.5 * tHppp;
                            disegnp = "(3) piastra appoggio inf. : " + PFlg_infA.b.ToString() + "x";
                            disegnp = disegnp + PFlg_infA.h.ToString() + "x";
                            disegnp = disegnp + PFlg_infA.s.ToString() + " mm";
                            txt = blkTP0.AddText(disegnp, P1, tHppp);
                            txt.LayerName = Layer_testi;
                        }
                        if (PFlg_infB.esiste == 1)
                        {
                            P1[1] -= 1.5 * tHppp;
                            disegnp = "(4) nervatura inf. : " + PFlg_infB.b.ToString() + "x";
                            disegnp = disegnp + PFlg_infB.h.ToString() + "x";
                            disegnp = disegnp + PFlg_infB.s.ToString() + " mm";
                            txt = blkTP0.AddText(disegnp, P1, tHppp);
                            txt.LayerName = Layer_testi;
                        }
                        P1[1] -= 1.5 * tHppp;
                        // Steel class index 5 takes the explicitly typed class instead of the list
                        // entry.
                        disegnp = FLG.acciaio_piastre.classi[FLG.acciaio_piastre.classe];
                        if (FLG.acciaio_piastre.classe == 5)
                        {
                            disegnp = FLG.acciaio_piastre.classe_esplicita;
                        }
                        disegnp = "acciaio piastre " + disegnp;
                        txt = blkTP0.AddText(disegnp, P1, tHppp);
                        txt.LayerName = Layer_testi;
                        if (WZ2.esiste == 1)
                        {
                            // Fillet welds (tipo 0) with one or two beads replace the generic type
                            // text; a class whose name starts with "espli" prints the explicit
                            // class. Throat and length are added only for tipo 0.
                            disegnp = "saldature tipo : " + WZ2.tipi[WZ2.tipo];
                            if (WZ2.tipo == 0 && WZ2.numero_cordoni == 1)
                            {
                                disegnp = "saldature tipo : cordone d'angolo (semplice)";
                            }
                            if (WZ2.tipo == 0 && WZ2.numero_cordoni == 2)
                            {
                                disegnp = "saldature tipo : doppio cordone d'angolo";
                            }

                            P1[1] = P1[1] - 1.5 * tHppp;
                            txt = blkTP0.AddText(disegnp, P1, tHppp);
                            txt.LayerName = Layer_testi;
                            //
                            disegnp = "   - acciaio " + WZ2.acciaio.classi[WZ2.acciaio.classe];
                            if (WZ2.acciaio.classi[WZ2.acciaio.classe].StartsWith("espli"))
                            {
                                disegnp = "   - acciaio " + WZ2.acciaio.classe_esplicita;
                            }
                            P1[1] = P1[1] - 1.5 * tHppp;
                            txt = blkTP0.AddText(disegnp, P1, tHppp);
                            txt.LayerName = Layer_testi;
                            //
                            if (WZ2.tipo == 0)
                            {
                                P1[1] = P1[1] - 1.5 * tHppp;
                                disegnp = "   - prof. gola wa = " + acBC.ToString() + " mm";

                                txt = blkTP0.AddText(disegnp, P1, tHppp);
                                txt.LayerName = Layer_testi;
                                disegnp = "   - lunghezza L = " + LCBC.ToString() + " mm";
                                P1[1] = P1[1] - 1.5 * tHppp;
                                txt = blkTP0.AddText(disegnp, P1, tHppp);
                                txt.LayerName = Layer_testi;
                            }
                        }
                        else
                        {
                            // Without a weld record, a fixed note is written instead of the weld
                            // data.
                            P1[1] = P1[1] - 1.5 * tHppp;
                            disegnp = "   dove non specificato le saldature sono da intendersi a completa penetrazione ";
                            txt = blkTP0.AddText(disegnp, P1, tHppp);
                            txt.LayerName = Layer_testi;
                        }
                    }
                }
                // The title goes 10 above the table contents and the frame 20 outside them.
                if (tab_piastre_ok)
                {
                    Pbb = (double[])blkTP0.GetBoundingBox();
                    P1 = new double[] { Pbb[0], Pbb[3] + 10 };
                    //
                    txt = blkTP0.AddText("Tabella piastre", P1, tH1_sec);
                    txt.LayerName = Layer_testi;
                    //
                    Pbb = (double[])blkTP0.GetBoundingBox();
                    P1 = new double[] { Pbb[0] - 20, Pbb[1] - 20 };
                    distx = Pbb[2] - Pbb[0] + 40;
                    disy = Pbb[3] - Pbb[1] + 40;
                    rect = blkTP0.AddRect(P1, distx, disy);
                    rect.LayerName = Layer_linee_costruzione;

                    //inserisci tabella piastre
                    if (blkTP0 != null)
                    {
                        double[] bb_tab = (double[])blkTP0.GetBoundingBox();
                        Pbb = (double[])blk_extra.GetBoundingBox();
                        // The plate table is placed 50 right of blkExtra's contents, top-aligned
                        // with them.
                        P4[0] = Pbb[2] + 50 - bb_tab[0];
                        P4[1] = Pbb[3] - bb_tab[3];
                        ins = blk_extra.InsertBlock(P4, blkTP0.Name, 1, 1, 0);
                        ins.Invalidate();
                        ins.Explode(false);
                    }
                }
            }
            // blkExtra is placed only when its contents are more than 10 wide; the block is then
            // erased.
            if (blk_extra != null)
            {
                Pbb = (double[])blk_extra.GetBoundingBox();
                if (Pbb[2] - Pbb[0] > 10)
                {
                    // The table group's top-left corner lands on Ptab.
                    P4[0] = Ptab[0] - Pbb[0];
                    P4[1] = Ptab[1] - Pbb[3] + 0 * distDis;
                    ins = VD1.ActiveDocument.Entities.InsertBlock(P4, blk_extra.Name, 1, 1, 0);
                    ins.Invalidate();
                    ins.Explode(false);
                    blk_extra.Erase();
                }
            }
            if (ok_tab_estr && chkTabPiastre.Checked)
            {
                // The extradosso table is built in VD, but it is positioned from VD's extents (100
                // below the lowest point, left-aligned) and inserted into VD1's entities.
                vd_blk_temp = clFunctionDisegna.disegna_blk_tabella_piastra_estradosso(ref unione, trave.numero, "", 0, 0, true, tH2_sec, true, true,
                    "", ref VD, DimStyle3.StyleName);

                if (vd_blk_temp != null)
                {
                    Pbb = (double[])vd_blk_temp.GetBoundingBox();
                    P9 = (double[])VD.ActiveDocument.GetBoundExtends();
                    P4 = new double[] { P9[0] - Pbb[0], P9[1] - Pbb[3] - 100 };
                    ins = VD1.ActiveDocument.Entities.InsertBlock(P4, vd_blk_temp.Name, 1, 1, 0);
                    ins.Invalidate();
                    ins.Explode(false);
                    vd_blk_temp.Erase();
                }
            }

            // explode2D is cleared once the drawing has been built.
            unione.explode2D = 0;
            // Zoom to extents unless the no-zoom button is checked.
            if (!tsbNoZoom2D_U.Checked)
            {
                VD1.CommandAction.Zoom("E", "", "");
            }
            // The report is appended to the text box, not replacing it: a "REPORT" header, then
            // each item of report on its own line.
            RTB_report.Text += "REPORT\n\n";
            foreach (var v in report)
            {
                RTB_report.Text += v + "\n";
            }
        }
    }
}
