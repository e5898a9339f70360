using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Management;

using VDProLib5;
using System.DirectoryServices;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;

namespace ixraVel
{
    public partial class frmMain
    {
        /// <summary>
        /// Draws one support joint: the plan view goes into block blk_Vyz and section A-A into
        /// blk_Vxz. Optional tables for connectors, beams and plates follow. Everything is inserted
        /// into VD1, exploded, and the collected report lines are appended to RTB_report. The
        /// method returns without drawing if the joint is null, has no beams or has no bolts.
        /// </summary>
        private void disegna_Unione_2D_TC_CA_TOP_01(ref clUnione unione, ref AxVDProLib5.AxVDPro VD)
        {
            // trave con collegamento a tirafondo su piastra - appoggio CLS o su piastra - disegno in pianta

            if (unione == null) { return; }
            // Only the first beam t is drawn. The second and third beams, when present and marked
            // esiste = 1, only add their widths to xnetto, the depth crossed by the bolt axis line
            // in the section.
            if (unione.travi.Count < 1) { return; }
            clTrave t = unione.travi[0];
            clTrave t2 = null, t3 = null;
            clPiastra p = null, p2 = null, p3 = null;
            clAstaCA ca = null;
            clParametro parametro = null;
            // catena starts as a placeholder with esiste = 0. Every later chain test reads
            // catena.esiste, so the placeholder keeps those tests valid when the joint has no
            // steel member.
            clAstaAcciaio catena = new clAstaAcciaio();
            catena.esiste = 0;
            clBloccoPiastre bp = null;

            // The second and third beams are optional and stay null when the joint has fewer
            // beams. Every later use tests them for null before it reads esiste.
            if (unione.travi.Count > 1) { t2 = unione.travi[1]; }
            if (unione.travi.Count > 2) { t3 = unione.travi[2]; }

            // Only the first plate block of the joint is read. Its plates, steel members,
            // anchoring block and parameters feed the rest of the drawing.
            if (unione.blocchiPiastre.Count > 0)
            {
                bp = unione.blocchiPiastre[0];
                // The plate order in the block is fixed: index 1 is the base plate (p), index 0 is
                // the attachment plate (p2) and index 2 is the counter-plate (p3). Every later
                // placement assumes this order.
                if (bp.piastre.Count > 1) { p = bp.piastre[1]; }
                if (bp.piastre.Count > 0) { p2 = bp.piastre[0]; }
                if (bp.piastre.Count > 2) { p3 = bp.piastre[2]; }
            }
            // A placeholder with esiste = 0 stands in for a missing counter-plate, so later code
            // can test p3.esiste instead of checking for null.
            if (p3 == null)
            {
                p3 = new clPiastra();
                p3.esiste = 0;
            }
            clAstaAcciaio asta;
            if (bp.AsteAcciaio.Count > 0) { asta = bp.AsteAcciaio[0]; } // asta inferiore
            // ca is the first concrete member. It fixes the support box in plan, the mortar strips
            // and the concrete outline in both views.
            if (unione.asteCA.Count > 0) { ca = unione.asteCA[0]; }
            // When the joint has steel members, the first one replaces the placeholder chain, and
            // its esiste flag then decides whether the chain and its label are drawn.
            if (unione.aste_acciaio.Count > 0) { catena = unione.aste_acciaio[0]; } // asta superiore catena
            // Without bolts there is nothing to draw or dimension. The method returns here, after
            // the placeholders are set but before any drawing block is created.
            if (unione.bulloni.Count == 0) { return; }
            // c1 is the first bolt group. Its rows, hole pattern, pitches and 2D block drive the
            // bolts in both views and the hole dimensions in the plate table.
            clConnettore c1 = unione.bulloni[0];
            // anc is the anchoring block of the plate block, and cntPiastra is its counter-plate.
            // Both are tested through their esiste flags before anything is drawn for them.
            clBloccoAncoraggio anc = bp.Ancoraggio;
            clPiastra cntPiastra = anc.contropiastra;
            // The connector tagged for the notch is looked up among the joint's bolts with index
            // 0. A null result is replaced by the placeholder below.
            clConnettore c3 = clFunctionsGen.func_find_connettore("tag-connettore_intaglio", 0, ref unione.bulloni);
            // The notch-reinforcement connector gets the same placeholder as p3: esiste = 0 means
            // it is not drawn and has no block.
            if (c3 == null)
            {
                c3 = new clConnettore();
                c3.esiste = 0;
            }

            // aletta is the stiffener plate found by tag among the block's plates. It may be null,
            // so every use tests it together with |irg_tipo| == 1.
            clPiastra aletta = clFunctionsGen.func_find_piastra("tag-aletta", 0, ref bp.piastre);

            VDProLib5.vdLine line, line1, line2;
            VDProLib5.vdPolyline pline, pline1;
            VDProLib5.vdBlock blk_Vxz, blk_Vyz, blk1, blk_tirafondo, blk_det_travi;
            VDProLib5.vdInsert doppio;
            VDProLib5.vdText txt;
            VDProLib5.vdRect rect;
            VDProLib5.vdCircle circle;
            VDProLib5.vdDimension dim;
            // One matrix instance serves every anchor placed in the section. It is reset with Init
            // before each translation, so earlier moves do not accumulate.
            VDProLib5.vdmatrix mtrx = (VDProLib5.vdmatrix)VD.CreateInstance(VDProLib5.VdConstObjectType.vdMatrix);

            // ---------------------------------------
            // settaggi testi
            // ---------------------------------------
            double apex_testo_title = Progetto.settings.dxf_text_H1_main * 1.0;
            // Text heights come from the project settings. The main heights are used in the plan
            // and section; the secondary ones are used in the tables and the notch detail.
            double apex_testo = Progetto.settings.dxf_text_H2_main;
            double apex_testo_small = Progetto.settings.dxf_text_H3_main;
            double apex_testo2 = Progetto.settings.dxf_text_H1_sec;
            double apex_testo2_mid = Progetto.settings.dxf_text_H2_sec;
            double apex_testo2_small = Progetto.settings.dxf_text_H3_sec;

            // dist_tab is the gap between the views and the tables and between one table and the
            // next. dist_quote is the offset of a dimension line from the geometry it measures.
            // scale is set to 0.5 for the beam table and back to 1 for the plate table.
            double txt_h = apex_testo_small;
            double dist_tab = 100;
            double dist_quote = 30;
            double txt_tab_h = apex_testo;
            double scale = 1;

            VDProLib5.vdBlock blkTabPiastre = null;
            VDProLib5.vdBlock blkTabTravi = null;
            VDProLib5.vdBlock blkTabAncoraggi = null;
            // side chooses the table layout: "bot" puts the tables in a row below the views, and
            // "dx" stacks them to the right. The value is set again just before the tables are
            // placed.
            string side = "bot";
            // sldtura starts as an empty weld. In the plate table it is replaced by the base
            // plate's first weld when that plate has any, and its esiste flag decides whether weld
            // texts appear.
            clSaldatura sldtura = new clSaldatura();
            double ss_fillet = 0;
            XmlNode xTemp;
            double[] bnd, pq1, pq2, pw;

            double dente_h = 0;
            // Each notch value is read from the joint's xData attributes and stays 0 when its
            // attribute is absent. dente_h and dente_h_sporg decide how the notch detail in the
            // beam table is drawn.
            if (unione.xData.Attributes.GetNamedItem("dente_h") != null)
            {
                dente_h = clFunctionsGen.func_converti_string_to_db(unione.xData.Attributes.GetNamedItem("dente_h").Value);
            }
            double dente_L_rastr = 0;
            if (unione.xData.Attributes.GetNamedItem("dente_L_rastremato") != null)
            {
                dente_L_rastr = clFunctionsGen.func_converti_string_to_db(unione.xData.Attributes.GetNamedItem("dente_L_rastremato").Value);
            }
            double dente_alfa_e = 0;
            if (unione.xData.Attributes.GetNamedItem("dente_alfa_e") != null)
            {
                dente_alfa_e = clFunctionsGen.func_converti_string_to_db(unione.xData.Attributes.GetNamedItem("dente_alfa_e").Value);
            }

            double dente_alfa_e_PI = 0;
            if (unione.xData.Attributes.GetNamedItem("dente_alfa_e_PI") != null)
            {
                dente_alfa_e_PI = clFunctionsGen.func_converti_string_to_db(unione.xData.Attributes.GetNamedItem("dente_alfa_e_PI").Value);
            }

            double dente_h_sporg = 0;
            if (unione.xData.Attributes.GetNamedItem("dente_h_sporg") != null)
            {
                dente_h_sporg = clFunctionsGen.func_converti_string_to_db(unione.xData.Attributes.GetNamedItem("dente_h_sporg").Value);
            }

            // The block names are fixed, so these temporary and view blocks are shared with any
            // other drawing that uses the same names.
            blk1 = VD.ActiveDocument.Blocks.Add("blktemp", P0);
            // blk1 is added to the document of VD, while the two view blocks are added to VD1. The
            // views are filled throughout the method and inserted into VD1 only at the end.
            blk_Vxz = VD1.ActiveDocument.Blocks.Add("blk_Vxz", P0);
            blk_Vyz = VD1.ActiveDocument.Blocks.Add("blk_Vyz", P0);
            // traveYZ holds the section line's x, its bottom y and its top y. p_malta and p_legno
            // are label markers: a new array is all zero, so a third element of 0 means no label
            // was placed.
            double[] traveYZ = new double[3];
            double[] p_malta = new double[3];
            double[] p_legno = new double[3];

            // The VD1 view is set to top view in wireframe before drawing starts, and the
            // coordinate axes are shown as UCS.
            clFunctionDisegna.VD_imposta_vista(ref VD1, "VTOP", "WIRE", true);
            VD1.ShowWCSAxis = VdConstUCSIcon.vdShowAsUCS;
            clParametro parametro_conn = new clParametro();

            // dext and dlen are scratch values reused with a different meaning in almost every
            // step; each use sets them again before reading them.
            double dext, dlen, rot_app;
            double xnetto = 0;
            int j = 0;
            int kCols, kRows;
            string ss;
            int simmetrico = 0;
            // The plates count as symmetric when the attachment plate's simmetria[1] is 1. This
            // drives the mirrored copies in the section and the tables.
            if (p2.simmetria[1] == 1)
            {
                simmetrico = 1;
            }

            // The beam angle is stored in degrees; rot_traveYZ is in radians.
            double rot_traveYZ = t.Rxy * PI / 180;

            // tipo_conn_str 0 draws the base plate, attachment plate, mortar and anchors. 1 skips
            // those and turns the bolts for a lateral connection, and it also suppresses the plate
            // table.
            int tipo_conn_str = 0;
            // A failed parse of the connection type or of the member type is swallowed and leaves
            // 0, so the default layout is drawn. The plate configuration is parsed without that
            // guard.
            parametro = func_Find_parametro("tipo_conn", ref unione.Parametri); if (parametro != null) { try { tipo_conn_str = clFunctionsGen.func_converti_string_to_int(parametro.value); } catch { } }
            // tipo_asta 0 draws the concrete member as a column of height L above its origin. Any
            // other value draws a frame member of height h centred on its origin.
            parametro = func_Find_parametro("tipo_elemento_ca", ref ca.Parametri); int tipo_asta = 0; if (parametro != null) { try { tipo_asta = clFunctionsGen.func_converti_string_to_int(parametro.value); } catch { } }
            // tipo_config_piastre selects the plate arrangement. Values 0 to 4 change where the
            // plates, mortar, anchors and dimensions go in every view and table.
            parametro = func_Find_parametro("piastre_configurazione", ref bp.Parametri); int tipo_config_piastre = 0; if (parametro != null)
            {
                tipo_config_piastre = clFunctionsGen.func_converti_string_to_int(parametro.value);
            }
            // appoggio sagomato
            int cls_sagomaXY = 0;
            // cls_sagomaXY is the shaped-support mode read from the concrete member. When absent
            // it stays 0 and the support is drawn square.
            parametro = func_Find_parametro("app_sag_cls", ref ca.Parametri);
            if (parametro != null) { cls_sagomaXY = clFunctionsGen.func_converti_string_to_int(parametro.value); }
            double sporg_spalla_cls = 0;
            // The shoulder overhang is looked up first on the concrete member and then on the
            // joint. A value is converted only when one of them has it.
            parametro = func_Find_parametro("app_sag_cls_b", ref ca.Parametri);
            if (parametro == null) parametro = func_Find_parametro("app_sag_cls_b", ref unione.Parametri);
            if (parametro != null) { sporg_spalla_cls = clFunctionsGen.func_converti_string_to_db(parametro.value); }

            // ca2 is the second concrete member, the shaped support. It is replaced by a
            // placeholder with esiste = 0 both when missing and when the list holds null.
            clAstaCA ca2 = new clAstaCA(); ca2.esiste = 0;
            if (unione.asteCA.Count > 1) { ca2 = unione.asteCA[1]; }
            if (ca2 == null) { ca2 = new clAstaCA(); ca2.esiste = 0; }

            // catena
            int num_tiranti = 0;
            // num_tiranti decides whether the chain leader starts past the attachment plate or
            // past the base plate, and whether the tie-rod holes are dimensioned in the plate
            // table.
            parametro = clFunctionsGen.func_Find_parametro("catena_num_tiranti", ref unione.Parametri);
            if (parametro != null) { num_tiranti = clFunctionsGen.func_converti_string_to_int(parametro.value); }

            // Irrigidimenti
            parametro = func_Find_parametro("Irg_tipo", ref bp.Parametri); int irg_tipo = 0; if (parametro != null) { irg_tipo = clFunctionsGen.func_converti_string_to_int(parametro.value); }

            // posizione trave
            parametro = func_Find_parametro("trave_dz", ref t.Parametri);
            // The beam offsets along z and x come from the beam's parameters. A parse error is
            // swallowed and leaves the offset at 0.
            double trave_dz = 0;
            if (parametro != null)
            {
                try { trave_dz = clFunctionsGen.func_converti_string_to_db(parametro.value); }
                catch { }
            }
            parametro = func_Find_parametro("trave_dx", ref t.Parametri);
            double trave_dx = 0;
            if (parametro != null)
            {
                try { trave_dx = clFunctionsGen.func_converti_string_to_db(parametro.value); }
                catch { }
            }
            // A beam offset larger than the beam length is replaced by half the projected length
            // minus half the attachment plate width. For example, L = 4000, Rxy = 0 and p2.b = 200
            // give 2000 - 100 = 1900; with Rxy = 60 the result is 0.5*4000/2 - 100 = 900.
            if (trave_dx > t.L)
            {
                trave_dx = System.Math.Abs(System.Math.Cos(t.Rxy * PI / 180)) * t.L / 2.0 - p2.b / 2.0;
            }

            // extra_spess_appoggio is the thickness of an extra support element. Any value above 0
            // makes the element appear in the plan, in the section and as its own box in the plate
            // table.
            parametro = func_Find_parametro("extra_appoggio_s", ref t.Parametri);
            double extra_spess_appoggio = 0;
            if (parametro != null)
            {
                try
                {
                    extra_spess_appoggio = clFunctionsGen.func_converti_string_to_db(parametro.value);
                    // A negative extra thickness is forced to 0 and written back, so the parameter
                    // keeps its normalised value.
                    if (extra_spess_appoggio < 0)
                    {
                        extra_spess_appoggio = 0;
                        parametro.value = "0";
                    }
                    // The parsed value is written back as text in every successful case, so the
                    // parameter always ends up in the double's own string form.
                    parametro.value = extra_spess_appoggio.ToString();
                }
                catch { }
            }
            // The description is shown in the element's labels. If it contains "legno" in any
            // case, the element is filled with a background colour instead of solid.
            parametro = func_Find_parametro("extra_appoggio_descr", ref t.Parametri);
            string extra_appoggio_descr = "";
            if (parametro != null)
            {
                try { extra_appoggio_descr = parametro.value; }
                catch { }
            }

            // legno_bkcolor is the fill background of the support element. In the plate table it
            // is also the pen colour of the element's outlines.
            string legno_bkcolor = "(10,10,10)";
            VDProLib5.vdLayer layer;
            // The fill colour for the support element follows the beam layer pen only when the
            // description contains "legno". Otherwise the default string applies.
            if (extra_appoggio_descr.ToLower().Contains("legno"))
            {
                layer = VD.ActiveDocument.Layers.FindName(Layer_travi);
                if (layer != null) { legno_bkcolor = layer.PenColor.StringValue; }
            }

            // qp, qd, p0, pt and pb are scratch 2D points reused by every step. Some steps
            // deliberately read the value another step left in them.
            double[] qp = new double[2];
            double[] qd = new double[2];
            double[] p0 = new double[2];
            double[] pt = new double[2];
            double[] pb = new double[2];
            double[,] vertix;
            double[] trave_box;
            string blkname_conn, blkname_conn_int;
            double scale_x, scale_y, pangle;
            clTirafondo tirafondo;

            if (t == null) { return; }
            //  quote di riferimento
            // -----------------------
            xnetto = t.b;
            // xnetto starts as the first beam's width and adds the widths of the existing second
            // and third beams. The base plate's thickness is added further on.
            if (t2 != null && t2.esiste == 1)
            {
                xnetto += t2.b;
            }
            if (t3 != null && t3.esiste == 1)
            {
                xnetto += t3.b;
            }

            // The joint's own first plate replaces the base plate taken from the block, unless
            // that plate is tagged "piastra_appoggio". xnetto below then adds that plate's
            // thickness.
            if (unione.piastre.Count > 0)
            {
                if (unione.piastre[0].tag != "piastra_appoggio") p = unione.piastre[0];
            }
            if (p != null)
            {
                xnetto += p.s;
            }

            // Hatch spacing 20 at 45 degrees is used for the beam's section rectangle in A-A.
            double sfumaCA = 20;
            double angolo_sfumaCA = 45;

            double L_appoggio = clFunctionsGen.extraData_get_value_db(unione.ExtraData, "L_appoggio");

            // aletta1 is the joint plate found by this tag with the number 501. The extra support
            // element takes its size from it; a placeholder with esiste = 0 keeps the element from
            // being drawn.
            clPiastra aletta1 = clFunctionsGen.func_find_piastra("tag-piastra_appoggio", 501, ref unione.piastre);
            if (aletta1 == null) { aletta1 = new clPiastra(); aletta1.esiste = 0; }

            // --------------------------------------
            // ADATTAMENTI
            // --------------------------------------
            if (bp.angolare == 1 && bp.angolare_std == 1 && tipo_config_piastre == 3)
            {
                // A standard bracket in configuration 3 has no holes in the attachment plate, so
                // none are dimensioned or drawn.
                if (p2.Forature.Count > 0) { p2.Forature[0].Fori.Clear(); }
            }

            // --------------------------------------
            // disegno sezioni
            // --------------------------------------
            layer_imposta("linee_costruzione");
            // trave_box is the support box in plan as [xmin, ymin, xmax, ymax]. For a column it
            // runs from Pins[2] up by L; for a frame member it is centred on Pins[2] with height
            // h. The mortar strips and the label leaders use it.
            if (tipo_asta == 0)
            {
                p0[0] = ca.Pins[0] - ca.b / 2.0;
                p0[1] = ca.Pins[2];
                trave_box = new double[] { p0[0], p0[1], p0[0] + ca.b, p0[1] + ca.L };
            }
            else
            {
                // telaio
                p0[0] = ca.Pins[0] - ca.b / 2.0;
                p0[1] = ca.Pins[2] - ca.h / 2.0;
                trave_box = new double[] { p0[0], p0[1], p0[0] + ca.b, p0[1] + ca.h };
            }

            // The beam layer is made current, and an empty block named by the beam's 2D name is
            // added to VD before the plan outline is drawn.
            layer_imposta(t.layername);
            VD.ActiveDocument.Blocks.Add(t.blk2Dname, P0);
            // The offsets are multiplied by 0, so p0 comes out as (Pin[0], Pin[2]), the beam
            // origin in plan.
            p0[0] = t.Pin[0] + 0 * trave_dx;
            p0[1] = t.Pin[2] - 0 * t.h / 2.0 + (0 * trave_dz);
            // Disegno pianta trave
            vertix = t.VertexList_long;

            // The beam outline is a closed polyline from VertexList_long, given relative to the
            // beam origin and then moved there.
            pline = blk_Vyz.AddPolyLine(vertix);
            pline.Flag = VdConstPlineFlag.vdPlClosed;
            pline.Move(P0, p0);
            pline.LayerName = t.layername;

            layer_imposta(t.layername);
            // pt and pb are the ends of the first outline edge, vertices 0 and 1. pw is the bolt
            // group centroid in plan: the connector origin plus the drilling's PGv offset.
            pt = new double[] { t.Pin[0] + t.VertexList_long[0, 0], t.Pin[2] + t.VertexList_long[0, 1] };
            pb = new double[] { t.Pin[0] + t.VertexList_long[1, 0], t.Pin[2] + t.VertexList_long[1, 1] };
            pw = new double[] { c1.Pins[0] + c1.foratura.PGv[0], c1.Pins[2] + c1.foratura.PGv[1] };
            // The section line A-A sits where a vertical through the bolt group centroid crosses
            // the first beam edge (vertices 0-1). traveYZ holds that x, a bottom y 100 below the
            // support, and a top y 100 above the crossing. If there is no crossing, traveYZ stays
            // all zero.
            pq1 = clFunctionsGen.geomInters(0, pt, pb, new double[2] { pw[0], -1000 }, new double[2] { pw[0], 1000 });
            if (pq1 != null)
            {
                traveYZ = new double[3] { pq1[0], ca.Pins[2] - ca.h / 2.0 - 100, pq1[1] + 100 };
            }

            // traccia sezione A-A
            line = blk_Vyz.AddLine(new double[2] { traveYZ[0], traveYZ[1] }, new double[2] { traveYZ[0], traveYZ[2] });
            line.LayerName = Layer_linee_costruzione;
            line.PenStyle = VdConstPen.vdDashDot;
            line = blk_Vyz.AddLine(new double[2] { traveYZ[0] - 50, traveYZ[1] }, new double[2] { traveYZ[0], traveYZ[1] }); line.LayerName = Layer_linee_costruzione;
            line = blk_Vyz.AddLine(new double[2] { traveYZ[0] - 50, traveYZ[2] }, new double[2] { traveYZ[0], traveYZ[2] }); line.LayerName = Layer_linee_costruzione;
            txt_tab_h = apex_testo;
            txt = blk_Vyz.AddText("A", new double[2] { traveYZ[0] - 80, traveYZ[1] - txt_tab_h / 2.0 }, txt_tab_h); txt.LayerName = Layer_linee_costruzione;
            txt = blk_Vyz.AddText("A", new double[2] { traveYZ[0] - 80, traveYZ[2] - txt_tab_h / 2.0 }, txt_tab_h); txt.LayerName = Layer_linee_costruzione;

            // asse trave
            double lw = 100;
            pt = new double[] { t.Pin[0], t.Pin[2] };
            // The beam axis extends lw = 100 past both ends.
            pb = clFunctionsGen.geomPolar(pt, rot_traveYZ, t.L + lw);
            pt = clFunctionsGen.geomPolar(pt, rot_traveYZ, -lw);
            line = blk_Vyz.AddLine(pt, pb);
            line.LayerName = Layer_linee_costruzione;
            line.PenStyle = VdConstPen.vdDashDot;
            // The beam axis uses a dash-dot pen with line type scale 5, so its pattern stays
            // readable at beam length.
            line.LineTypeScale = (double)2.5 * 2;
            // The angle dimension appears only for a sloped beam. For a downward slope it sits
            // half the beam height plus 100 off the axis.
            if (rot_traveYZ != 0)
            {
                // quota angolo trave
                pt = new double[] { t.Pin[0], t.Pin[2] };
                pb = clFunctionsGen.geomPolar(pt, rot_traveYZ, t.L / 2.0);
                // For an upward slope, the angle is measured at the beam's far end between a
                // 300-long horizontal and a 300-long line along the beam. The dimension text sits
                // 300 out along half the angle.
                if (rot_traveYZ > 0)
                {
                    pt = clFunctionsGen.geomPolar(pt, rot_traveYZ, t.L);
                    pb = clFunctionsGen.geomPolar(pt, 0, 300);
                }
                else
                {
                    pt = clFunctionsGen.geomPolar(pb, rot_traveYZ + PI / 2.0, t.h / 2 + 100);
                    pb = clFunctionsGen.geomPolar(pt, 0, 300);
                }
                line = blk_Vyz.AddLine(pt, pb);
                line.LayerName = Layer_quote;
                pw = clFunctionsGen.geomPolar(pt, rot_traveYZ, 300);
                line = blk_Vyz.AddLine(pt, pw); line.LayerName = Layer_quote;
                p0 = clFunctionsGen.geomPolar(pt, rot_traveYZ / 2.0, 300);
                dim = blk_Vyz.AddDimAngular(pt, pb, pw, p0);
                dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
            }

            // Plates, mortar, chain and stiffeners appear in plan only for connection type 0.
            if (tipo_conn_str == 0)
            {
                // The whole base-plate branch, mortar included, is skipped when no base plate was
                // found.
                if (p != null)
                {
                    // piastra di base
                    p.disegna_saldatura_2D = true;
                    // The 2D weld flag is set before the plate's block is built by
                    // disegna_piastra_blk.
                    disegna_piastra_blk(p, ref VD);
                    // The base plate shows in plan as a b-wide, s-thick rectangle at the block
                    // origin plus the plate's own offset. Both 0 terms drop out.
                    p0[0] = bp.Pins[0] + p.Pins[0] - 0 * p.b; p0[1] = bp.Pins[2] + p.Pins[2] - 0 * p.s / 2.0;
                    rect = blk_Vyz.AddRect(p0, p.b, p.s);
                    rect.LayerName = p.layername;
                    // cls_sagomaXY above 1 rotates support items to the beam slope. 1 affects only
                    // the extra support element and the corner lift; 0 leaves the support square.
                    if (cls_sagomaXY > 1)
                    {
                        pw = new double[2] { p0[0] + p.b / 2.0, p0[1] }; rect.Rotate(pw, rot_traveYZ);
                    }
                    // The extension strip spans from b to the outline box width. For example, b =
                    // 200 and a box width of 260 add a 60-wide strip right of the plate.
                    if (p.disegna_da_vertici == 1 && p.VertexList != null)
                    {
                        // gestione vertici
                        dext = clFunctionsGen.Vertex_get_box(p.VertexList)[2];
                        if (dext > p.b)
                        {
                            pb[0] = p0[0] + p.b; pb[1] = p0[1];
                            rect = blk_Vyz.AddRect(pb, dext - p.b, p.s);
                            rect.LayerName = p.layername;
                        }
                    }
                    if (p3.esiste == 1)
                    {
                        // Contropiastra
                        p0[0] = bp.Pins[0] + p2.Pins[0] - p3.s;
                        // When it would overlap the base plate, the counter-plate is lifted by the
                        // base plate thickness.
                        if (p0[0] + p3.s > bp.Pins[0] + p.Pins[0])
                        {
                            p0[1] = p0[1] + p.s;
                        }
                        // The counter-plate is drawn p3.s wide and p3.h tall, just left of the
                        // attachment plate's x.
                        rect = blk_Vyz.AddRect(p0, p3.s, p3.h);
                        rect.LayerName = p3.layername;
                        if (cls_sagomaXY > 1)
                        {
                            pw = new double[2] { p0[0] + p.s, p0[1] }; rect.Rotate(pw, rot_traveYZ);
                        }
                    }

                    // contropiastra ancoraggio
                    if (anc.esiste == 1 && cntPiastra.esiste == 1)
                    {
                        // The anchor counter-plate is drawn centred vertically on its Pins[2],
                        // cntPiastra.b wide and s thick.
                        pb[0] = bp.Pins[0] + cntPiastra.Pins[0] - 0 * p.b; pb[1] = bp.Pins[2] + cntPiastra.Pins[2] - cntPiastra.s / 2.0;
                        rect = blk_Vyz.AddRect(pb, cntPiastra.b, cntPiastra.s);
                        rect.LayerName = cntPiastra.layername;
                    }

                    // elemento di appoggio aggiuntivo
                    if (tipo_conn_str == 0 && extra_spess_appoggio > 0 && cls_sagomaXY >= 0 && aletta1.esiste == 1)
                    {
                        // rot_app is 0 for a square support and the beam slope for any shaped mode
                        // above 0, so the element follows the support top.
                        rot_app = 0;
                        if (cls_sagomaXY > 0)
                        {
                            rot_app = rot_traveYZ;
                        }
                        // The element starts at aletta1's origin moved along rot_app by the y of
                        // the plate's first vertex. It is aletta1.h long and extra_spess_appoggio
                        // thick.
                        pw = new double[2] { aletta1.Pins[0], aletta1.Pins[2] };
                        dext = aletta1.VertexList[0, 1];
                        pt = clFunctionsGen.geomPolar(pw, rot_app, dext);
                        rect = blk_Vyz.AddRect(pt, aletta1.h, extra_spess_appoggio);
                        if (cls_sagomaXY > 0)
                        {
                            // When the support is sloped, the width is divided by cos(slope) so
                            // its horizontal projection stays the plate length. For example, 200
                            // at 30 degrees becomes about 230.9.
                            rect.Width = rect.Width / System.Math.Cos(rot_traveYZ);
                            rect.Rotate(pt, rot_traveYZ);
                        }
                        rect.LayerName = ca.layername;
                        rect.FillMode = VdConstFill.vdFillSolid;
                        rect.hatchScale = 5;
                        if (extra_appoggio_descr.ToLower().Contains("legno"))
                        {
                            rect.FillMode = VdConstFill.vdFillBackgroundColor;
                        }
                        rect.FillBkColor.StringValue = legno_bkcolor;
                        // The leader starts aletta1.s above the element's far corner. It runs 100
                        // at -45 degrees, or at -30 degrees when the plate configuration is above
                        // 0.
                        pb = clFunctionsGen.geomPolar(pt, rot_app, aletta1.h);
                        pt = clFunctionsGen.geomPolar(pb, rot_app + PI / 2.0, aletta1.s);
                        pb = clFunctionsGen.geomPolar(pt, -PI / 4.0, 100);
                        if (tipo_config_piastre > 0)
                        {
                            pb = clFunctionsGen.geomPolar(pt, -PI / 6.0, 100);
                        }
                        // The leader end is kept at least 100 right of the support's right edge.
                        pb[0] = System.Math.Max(pb[0], trave_box[2] + 100);
                        line = blk_Vyz.AddLine(pt, pb);
                        line.LayerName = Layer_testi;
                        // A 150-long shelf runs right from the leader end, and the label starts 5
                        // up at 45 degrees from there.
                        pt = clFunctionsGen.geomPolar(pb, 0, 150);
                        line1 = blk_Vyz.AddLine(pt, pb);
                        line1.LayerName = Layer_testi;
                        pt = clFunctionsGen.geomPolar(pb, PI / 4.0, 5);
                        ss = extra_appoggio_descr.Trim();
                        if (ss == "")
                        {
                            ss = "elemento di appoggio";
                        }
                        // The label ends with the plate size and thickness in mm. For example, b =
                        // 200, h = 300 and s = 20 give "(200x300 s=20 mm)".
                        ss = ss + " (" + aletta1.b.ToString() + "x" + aletta1.h.ToString() + " s=" + extra_spess_appoggio.ToString() + " mm)";
                        txt = blk_Vyz.AddText(ss, pt, apex_testo_small);
                        txt.LayerName = Layer_testi;
                        // The third value marks that a label was placed: 1 means the label is on
                        // the right. The shaped-support label later keeps at least three text
                        // heights below any label marked 1.
                        p_legno = new double[3] { pt[0], pt[1], 1 };
                    }

                    // malta di allettamento
                    if (tipo_config_piastre > 0)
                    {
                        // The check is also true whenever the shaped mode is 0 or more, so in
                        // practice the mortar strips are drawn for every plate configuration above
                        // 0.
                        if (cls_sagomaXY >= 0 || extra_spess_appoggio > 0)
                        {
                            // The mortar width left of the base plate is measured from the
                            // support's left face to the plate origin.
                            dext = p0[0] - (ca.Pins[0] - ca.b / 2.0);
                            // p0[1] is set to 0 so the strips under the anchor counter-plate start
                            // at y = 0 and run down by its thickness.
                            p0[1] = 0;
                            pt = new double[2] { trave_box[0], trave_box[3] };
                            if (rot_traveYZ < 0)
                            {
                                // For a downward slope, the mortar's top-left corner is raised by
                                // -b*tan(slope). For example, b = 300 and -10 degrees give about
                                // 52.9.
                                pt[1] += -ca.b * System.Math.Tan(rot_traveYZ);
                            }
                            // The left mortar strip starts at the support's top-left corner and is
                            // as thick as the base plate.
                            rect = blk_Vyz.AddRect(pt, dext, p.s);
                            if (cls_sagomaXY > 1)
                            {
                                rect.Rotate(pt, rot_traveYZ);
                                rect.Width = rect.Width / System.Math.Cos(rot_traveYZ);
                            }
                            rect.LayerName = ca.layername;
                            rect.FillMode = VdConstFill.vdFillNormal;
                            if (rot_traveYZ < 0)
                            {
                                // For the mortar marker, -1 means the label went to the left. Only
                                // markers equal to 1 push the shaped-support label down.
                                p_malta = new double[3] { pt[0], pt[1] + rect.Height / 2.0, -1 };
                            }
                            // pb[0] is the value left by the earlier steps, normally the anchor
                            // counter-plate's left edge. The strip covers from the support's left
                            // face to it, only when that width is positive.
                            if (cntPiastra.esiste == 1)
                            {
                                dext = pb[0] - (ca.Pins[0] - ca.b / 2.0);
                                if (dext > 0)
                                {
                                    pt = new double[2] { ca.Pins[0] - ca.b / 2.0, p0[1] - cntPiastra.s };
                                    rect = blk_Vyz.AddRect(pt, dext, cntPiastra.s);
                                    rect.LayerName = ca.layername;
                                    rect.FillMode = VdConstFill.vdFillNormal;
                                }
                            }
                            // The right strip runs from the plate's right edge to the support's
                            // right face. For example, a support centred at 0 with b = 300, a
                            // plate at -100 and p.b = 150 leave 150 - (-100) - 150 = 100.
                            dext = ca.Pins[0] + ca.b / 2.0 - p0[0] - p.b;
                            // The counter-plate term is multiplied by 0, so the strip starts at y
                            // = 0 on the plate's right edge.
                            pt = new double[2] { p0[0] + p.b, p0[1] + 0 * cntPiastra.esiste * cntPiastra.s };
                            // Mortar is drawn right of the plate only when the plate outline does
                            // not extend past p.b. Otherwise the extension already occupies that
                            // strip.
                            if (clFunctionsGen.Vertex_get_box(p.VertexList)[2] <= p.b)
                            {
                                if (cls_sagomaXY > 1)
                                {
                                    // On a shaped support, the strip is raised by the slope rise
                                    // over its distance from the left face. For a downward slope,
                                    // the rise is taken over the strip's own width instead.
                                    dlen = pt[0] - (ca.Pins[0] - ca.b / 2.0);
                                    dlen *= System.Math.Abs(System.Math.Tan(rot_traveYZ));
                                    if (rot_traveYZ < 0)
                                    {
                                        dlen = -dext * System.Math.Tan(rot_traveYZ);
                                    }
                                    pt[1] += dlen;
                                }
                                // The strip is drawn at the raised point with the plate thickness.
                                // On a shaped support it is then turned to the slope and widened
                                // by 1/cos of the slope.
                                rect = blk_Vyz.AddRect(pt, dext, p.s);
                                rect.LayerName = ca.layername;
                                rect.FillMode = VdConstFill.vdFillNormal;
                                if (cls_sagomaXY > 1)
                                {
                                    rect.Rotate(pt, rot_traveYZ);
                                    rect.Width = rect.Width / System.Math.Cos(rot_traveYZ);
                                }
                                // For level or upward slopes, the marker records the strip's far
                                // end at mid-height with 1. On a shaped support that point is
                                // computed along the slope.
                                if (rot_traveYZ >= 0)
                                {
                                    p_malta = new double[3] { pt[0] + rect.Width, pt[1] + rect.Height / 2.0, 1 };
                                    if (cls_sagomaXY > 1)
                                    {
                                        pw = clFunctionsGen.geomPolar(pt, rot_traveYZ, rect.Width);
                                        pw = clFunctionsGen.geomPolar(pw, rot_traveYZ + PI / 2.0, rect.Height / 2.0);
                                        p_malta = new double[3] { pw[0], pw[1], 1 };
                                    }
                                }
                            }
                            // Right of the anchor counter-plate, another strip under it reaches
                            // the support's right face when any width remains.
                            if (cntPiastra.esiste == 1)
                            {
                                pt = new double[2] { pb[0] + cntPiastra.b, p0[1] - cntPiastra.s };
                                dext = ca.Pins[0] + ca.b / 2.0 - pt[0];
                                if (dext > 0)
                                {
                                    rect = blk_Vyz.AddRect(pt, dext, cntPiastra.s);
                                    rect.LayerName = ca.layername;
                                    rect.FillMode = VdConstFill.vdFillNormal;
                                }
                            }
                            // With a chain, an extra support element or a downward slope, the
                            // mortar label goes to the left of the support. Otherwise it goes to
                            // the right.
                            if (catena.esiste == 1 || extra_spess_appoggio > 0 || rot_traveYZ < 0)
                            {
                                pt = new double[2] { trave_box[0], trave_box[3] + p.s / 2.0 };
                                pb = new double[2] { ca.Pins[0] - ca.b / 2.0 - 50, pt[1] - 50 - p.s / 2.0 };
                                // If the leader end would fall inside the beam height while the
                                // beam origin is further left, the label drops three text heights
                                // below the beam underside.
                                if (t.Pin[0] < pb[0] && pb[1] >= t.Pin[2] - 0.5 * t.h)
                                {
                                    pb[1] = t.Pin[2] - 0.5 * t.h - 3 * apex_testo_small;
                                }
                                if (cls_sagomaXY > 1 && rot_traveYZ < 0)
                                {
                                    dlen = -ca.b * System.Math.Tan(rot_traveYZ);
                                    pt[1] += dlen;
                                    pb[1] -= dlen / 2.0;
                                }
                                txt = blk_Vyz.AddText("malta di allettamento", P0, apex_testo_small);
                                txt.LayerName = Layer_testi;
                                // The bounding box is read while the text still sits at P0, so
                                // bnd[2] is its width. The leader then runs the text width plus 50
                                // to the left before the text is moved onto it.
                                bnd = (double[])txt.GetBoundingBox();
                                line = blk_Vyz.AddLine(pt, pb);
                                line.LayerName = Layer_testi;
                                pt = clFunctionsGen.geomPolar(pb, 0, -bnd[2] - 50);
                                line1 = blk_Vyz.AddLine(pt, pb);
                                line1.LayerName = Layer_testi;
                                pw = new double[2] { pt[0], pt[1] + 10 };
                                txt.Move(P0, pw);
                                p_malta = new double[3] { pw[0], pw[1], -1 };
                            }
                            else
                            {
                                // On the right-hand route, the leader starts at the middle of the
                                // right strip, using the dext and pt left by that strip.
                                pt = new double[2] { pt[0] + dext / 2.0, pt[1] + p.s / 2.0 };
                                pb = clFunctionsGen.geomPolar(pt, -PI / 4.0, 100);
                                if (extra_spess_appoggio > 0)
                                {
                                    // With an extra support element, the leader is steeper and
                                    // longer (60 degrees, 150) so the label clears the element's
                                    // own label. With a chain it also moves 50 right and 100 down.
                                    pb = clFunctionsGen.geomPolar(pt, -PI / 3.0, 150);
                                }
                                if (catena.esiste == 1)
                                {
                                    pb = new double[2] { pb[0] + 50, pb[1] - 100 };
                                }
                                line = blk_Vyz.AddLine(pt, pb);
                                line.LayerName = Layer_testi;
                                pt = clFunctionsGen.geomPolar(pb, 0, 150);
                                line1 = blk_Vyz.AddLine(pt, pb);
                                line1.LayerName = Layer_testi;
                                pt = clFunctionsGen.geomPolar(pb, PI / 4.0, 5);
                                txt = blk_Vyz.AddText("malta di allettamento", pt, apex_testo_small);
                                txt.LayerName = Layer_testi;
                                p_malta = new double[3] { pt[0], pt[1], 1 };
                            }
                        }
                    }
                }

                // The attachment plate is drawn in plan whenever it exists, even when no base
                // plate was found.
                if (p2 != null)
                {
                    // piastra di attacco
                    p2.disegna_saldatura_2D = true;
                    disegna_piastra_blk(p2, ref VD);
                    // The attachment plate goes at the block origin plus its offsets; the 0 term
                    // drops out.
                    p0[0] = bp.Pins[0] + p2.Pins[0] - 0 * p2.b / 2.0; p0[1] = bp.Pins[2] + p2.Pins[2];
                    if (cls_sagomaXY > 1)
                    {
                        p0 = new double[2] { bp.Pins[0], bp.Pins[2] };
                        // On a shaped support, the plate offsets are applied in the beam frame:
                        // first perpendicular to the beam, then along it.
                        p0 = clFunctionsGen.geomPolar(p0, rot_traveYZ + PI / 2.0, p2.Pins[2]);
                        p0 = clFunctionsGen.geomPolar(p0, rot_traveYZ, p2.Pins[0]);
                    }
                    // The plate's front-view block is inserted unscaled. On a shaped support it is
                    // then turned about its insert point to the slope.
                    doppio = blk_Vyz.InsertBlock(p0, p2.blk2D_name_front, 1, 1, 0);
                    doppio.LayerName = p2.layername;
                    doppio.Invalidate();
                    if (cls_sagomaXY > 1)
                    {
                        pw = new double[2] { p0[0] + 0 * p2.b / 2.0, p0[1] }; doppio.Rotate(pw, rot_traveYZ);
                    }
                    if (catena.esiste == 1)
                    {
                        // Catena
                        dlen = catena.sezione.h_max();
                        // The chain is a rectangle catena.L long, as tall as the section's largest
                        // height and centred on the chain's Pins[2].
                        p0 = new double[2] { catena.Pins[0], catena.Pins[2] - dlen / 2.0 };
                        rect = blk_Vyz.AddRect(p0, catena.L, dlen);
                        rect.LayerName = Layer_aste_acciaio;
                        // With tie rods, the leader starts past the attachment plate outline;
                        // otherwise it starts past the base plate outline.
                        if (num_tiranti > 0)
                        {
                            dext = clFunctionsGen.Vertex_get_box(p2.VertexList)[2];
                            p0 = new double[2] { bp.Pins[0] + p2.Pins[0] + dext + 20, catena.Pins[2] };
                            pw = new double[2] { p0[0] + 50, catena.Pins[2] - dlen / 2 - 2 * apex_testo_small };
                        }
                        if (num_tiranti == 0)
                        {
                            dext = clFunctionsGen.Vertex_get_box(p.VertexList)[2];
                            p0 = new double[2] { bp.Pins[0] + p.Pins[0] + dext + 20, catena.Pins[2] };
                            pw = new double[2] { p0[0] + 50, catena.Pins[2] - dlen / 2 - 2 * apex_testo_small };
                        }
                        // The leader ends 50 right and two text heights below the chain's
                        // underside. A 300-long shelf runs right and holds two text lines two text
                        // heights apart.
                        line = blk_Vyz.AddLine(p0, pw); line.LayerName = Layer_linee_costruzione;
                        p0 = new double[2] { pw[0] + 300, pw[1] }; line = blk_Vyz.AddLine(p0, pw); line.LayerName = Layer_linee_costruzione;
                        p0 = new double[2] { pw[0] + 20, pw[1] + 0.2 * apex_testo_small }; ss = "catena acciaio"; txt = blk_Vyz.AddText(ss, p0, apex_testo_small); txt.LayerName = Layer_testi;
                        p0 = new double[2] { p0[0], p0[1] - 2 * apex_testo_small };
                        // The class name is taken from the steel's class list by its class index.
                        ss = catena.sezione.descrizione + " - " + catena.acciaio.classi[catena.acciaio.classe];
                        if (catena.Simmetria != null)
                        {
                            // A non-empty symmetry list means two chains, labelled "2 x".
                            if (catena.Simmetria.Count > 0) { ss = "2 x " + ss; }
                        }
                        txt = blk_Vyz.AddText(ss, p0, apex_testo_small); txt.LayerName = Layer_testi;
                    }
                }

                // alette di irrigidimento
                if (aletta != null && (System.Math.Abs(irg_tipo) == 1))
                {
                    // The first stiffener is centred on its Pins[0] and drawn aletta.s wide and
                    // aletta.h tall.
                    p0[0] = bp.Pins[0] + aletta.Pins[0] - aletta.s / 2.0;
                    p0[1] = bp.Pins[2] + aletta.Pins[2];
                    rect = blk_Vyz.AddRect(p0, aletta.s, aletta.h);
                    rect.LayerName = aletta.layername;
                    // Draws the first stiffener plus simmetria[0] copies at pitch simmetria[3].
                    // For example, 2 and 150 give stiffeners at 0, 150 and 300.
                    kCols = (int)aletta.simmetria[0];
                    dext = aletta.simmetria[3];
                    for (j = 0; j < kCols; j++)
                    {
                        p0[0] += dext;
                        rect = blk_Vyz.AddRect(p0, aletta.s, aletta.h);
                        rect.LayerName = aletta.layername;
                    }
                }
            }

            // blocchi connettori
            blkname_conn = "";
            // The connector blocks are built before use. blkname_conn_int stays empty when there
            // is no notch connector, and then it is never inserted.
            blkname_conn_int = "";
            disegna_blk_connettore_2D(ref c1, true, ref VD);
            blkname_conn = c1.blk2Dname;
            if (c3.esiste == 1)
            {
                disegna_blk_connettore_2D(ref c3, true, ref VD);
                blkname_conn_int = c3.blk2Dname;
            }

            if (c1.esiste == 1)
            {
                scale_x = 1;
                scale_y = 1;
                // pb is the starting reference for the chained row dimensions: the bolt's x, at
                // the top of the base plate.
                pb = new double[2] { c1.Pins[1], bp.Pins[2] + p.s };

                // Bolts are drawn pointing down in the section, or turned 180 degrees for lateral
                // connection type 1. Rows then step along -x instead of +z.
                pangle = -PI / 2.0;
                if (tipo_conn_str == 1)
                {
                    pangle = PI;
                }

                // Each longitudinal row steps by dist_a2. For example, 3 rows with dist_a2 = 60
                // are drawn at z offsets 0, 60 and 120 from the connector origin.
                for (j = 0; j < c1.foratura.numero_file_long; j++)
                {
                    dext = j * c1.dist_a2;
                    p0[0] = c1.Pins[1];
                    p0[1] = c1.Pins[2] + dext;

                    if (tipo_conn_str == 1)
                    {
                        p0[0] = c1.Pins[1] - dext;
                        p0[1] = c1.Pins[2];
                    }

                    // Each bolt row is inserted into the section block at its row point, scaled
                    // 1:1 and turned by pangle.
                    doppio = blk_Vxz.InsertBlock(p0, blkname_conn, scale_x, scale_y, pangle);
                    doppio.LayerName = c1.layername;
                    doppio.Invalidate();

                    // A type-3 connector shorter than the beam width gets its hole drawn dashed
                    // across the full width.
                    if (c1.tipo == 3 && c1.L < t.b && tipo_conn_str == 0)
                    {
                        // staccamento
                        pt = new double[2] { t.Pin[1] - t.b / 2.0, p0[1] - c1.d / 2.0 };
                        pw = new double[2] { pt[0] + t.b, pt[1] };
                        line = blk_Vxz.AddLine(pt, pw);
                        line.LayerName = t.layername;
                        line.PenStyle = VdConstPen.vdDashed;
                        line.LineTypeScale = 5;
                        pt = new double[2] { pt[0], pt[1] + c1.d };
                        pw = new double[2] { pt[0] + t.b, pt[1] };
                        line = blk_Vxz.AddLine(pt, pw);
                        line.LayerName = t.layername;
                        line.PenStyle = VdConstPen.vdDashed;
                        line.LineTypeScale = 5;
                    }

                    if (c1.is_tipo_chiodo())
                    {
                        // A nail head is mirrored about x = -t.Pin[1]. The copy lands at
                        // -2*t.Pin[1] - p0[0]; for example, t.Pin[1] = 0 and p0[0] = -50 give +50.
                        // It is then turned by 180 degrees so it points back into the beam.
                        dext = -t.Pin[1] - p0[0];
                        double[] alone = new double[2] { -t.Pin[1] + dext, p0[1] };
                        doppio = blk_Vxz.InsertBlock(alone, blkname_conn, scale_x, scale_y, -PI / 2.0);
                        doppio.LayerName = c1.layername;
                        doppio.Rotate(alone, PI);
                        doppio.Invalidate();
                    }

                    // quote connettore
                    pt = new double[2] { p0[0], p0[1] };
                    // The dimension line sits 30 off the bolt, plus p.h for configurations 0 and
                    // 3. For configuration 2 it adds half of p.h - t.b: p.h = 300 and t.b = 200
                    // give 30 + 50 = 80.
                    dext = 30;
                    if (tipo_config_piastre == 0 && tipo_conn_str == 0)
                    {
                        dext += p.h;
                    }
                    if (tipo_config_piastre == 3 && tipo_conn_str == 0)
                    {
                        dext += p.h;
                    }
                    if (tipo_config_piastre == 2 && tipo_conn_str == 0)
                    {
                        dext += 0.5 * (p.h - t.b);
                    }
                    pw = new double[2] { p0[0] - dext, p0[1] };
                    // For the lateral type the dimension line goes 30 above the row instead of to
                    // its left.
                    if (tipo_conn_str == 1) { pw = new double[2] { pw[0], pt[1] + 30 }; }
                    // The first row is dimensioned from the top of the base plate and each later
                    // row from the row before. Rows at 60 and 120 above a plate top at 10 read 50
                    // and then 60.
                    dim = blk_Vxz.AddDimAligned(pt, pb, pw);
                    dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                    // Setting the reference y to this row chains the next row's dimension from it.
                    pb[1] = pt[1];

                    // asse connettore
                    dext = 2.0 * c1.d;
                    // For example, d = 16, a bolt at x = 0 and xnetto = 220 give an axis from -32
                    // to 220. The type-1 case mirrors that.
                    qp[0] = p0[0] - dext;
                    if (tipo_conn_str == 1)
                    {
                        qp[0] = p0[0] + dext;
                    }
                    qp[1] = p0[1];
                    // The bolt axis line starts 2*d before the bolt and runs through the full
                    // thickness xnetto, mirrored for type 1.
                    qd[0] = qp[0] + xnetto + dext;
                    if (tipo_conn_str == 1)
                    {
                        qd[0] = qp[0] - xnetto - dext;
                    }
                    qd[1] = p0[1];
                    line2 = blk_Vxz.AddLine(qp, qd);
                    line2.PenStyle = VdConstPen.vdDashDot;
                    line2.LineTypeScale = linescale;

                    // Lateral bolts get nut and washer at the bolt point, facing -90 degrees. The
                    // other types draw washer and nuts separately below.
                    if (tipo_conn_str == 1)
                    {
                        disegna_dado_rondella_laterale(ref VD1, true, ref c1, p0, -PI / 2.0, ref blk_Vxz);
                    }
                    else
                    {
                        // The washer is a rectangle at the bolt start, centred on the row,
                        // rondella.H long and rondella.dext tall. Type 4 is left out here.
                        if (c1.rondella.esiste == 1 && c1.tipo != 4)
                        {
                            p0[0] = c1.Pins[1]; p0[1] = c1.Pins[2] - c1.rondella.dext / 2.0 + j * c1.dist_a2;
                            rect = blk_Vxz.AddRect(p0, c1.rondella.H, c1.rondella.dext);
                            rect.LayerName = c1.layername;
                        }
                        // Types 0 and 4 get a nut at the bolt's net length, facing back toward the
                        // start.
                        if (c1.tipo == 0 || c1.tipo == 4)
                        {
                            // washer.esiste works as a 0/1 factor, so the nut moves back by the
                            // washer height only when there is a washer.
                            dext = c1.rondella.esiste * c1.rondella.H;
                            p0[0] = c1.Pins[1] + c1.Lnetta - dext;
                            p0[1] = c1.Pins[2] + j * c1.dist_a2;
                            disegna_dado_rondella_laterale(ref VD1, true, ref c1, p0, PI, ref blk_Vxz);
                        }
                        // Type 4 also gets a nut at the start, after the washer, facing forward,
                        // so it ends with nuts at both ends.
                        if (c1.tipo == 4)
                        {
                            dext = c1.rondella.esiste * c1.rondella.H;
                            p0[0] = c1.Pins[1] + dext;
                            p0[1] = c1.Pins[2] + j * c1.dist_a2;
                            disegna_dado_rondella_laterale(ref VD1, true, ref c1, p0, 0.0, ref blk_Vxz);
                        }
                    }
                }
            }

            layer_imposta(t.layername);
            // sezione A-A
            // *************************************
            dlen = System.Math.Cos(t.Rxy * PI / 180.0);
            dext = dlen * t.h;
            p0[0] = t.Pin[1] - t.b / 2.0;
            p0[1] = t.Pin[2] - dext / 2.0;

            // The fallback section runs from the last outline vertex's y up to the first vertex's
            // y, measured in the beam's own frame and placed at the beam origin.
            kRows = t.VertexList_long.GetLength(0) - 1;
            dlen = t.VertexList_long[0, 1] - t.VertexList_long[kRows, 1];
            p0[1] = t.Pin[2] + t.VertexList_long[kRows, 1];

            // dext is the bolt group centroid's x in plan, the same x the section line A-A was
            // drawn at.
            dext = c1.Pins[0] + c1.foratura.PGv[0];

            pt = new double[] { t.Pin[0] + t.VertexList_long[0, 0], t.Pin[2] + t.VertexList_long[0, 1] };
            pb = new double[] { t.Pin[0] + t.VertexList_long[1, 0], t.Pin[2] + t.VertexList_long[1, 1] };

            // The section depth is measured at the bolt-group x. pw[1] is the y of the first beam
            // edge there, and pw[0] is the y of the first later edge found at that x. The starting
            // values make the pw[1] > pw[0] test fail unless both crossings are found, so
            // the rectangle keeps the earlier p0 and dlen.
            pw = new double[] { double.MaxValue, -1000 };
            pq1 = clFunctionsGen.geomInters(0, pt, pb, new double[2] { dext, -1000 }, new double[2] { dext, 1000 });
            if (pq1 != null)
            {
                pw[1] = pq1[1];
            }

            // The loop starts at vertex 2 so it skips the edge already used above. It stops one
            // vertex early so that j + 1 stays in range, and it checks only segments whose two
            // ends lie on opposite sides of the bolt x.
            for (j = 2; j < t.VertexList_long.GetLength(0) - 1; j++)
            {
                pt = new double[] { t.Pin[0] + t.VertexList_long[j, 0], t.Pin[2] + t.VertexList_long[j, 1] };
                pb = new double[] { t.Pin[0] + t.VertexList_long[j + 1, 0], t.Pin[2] + t.VertexList_long[j + 1, 1] };

                if ((pt[0] < dext) && (pb[0] < dext)) { continue; }
                if ((pt[0] > dext) && (pb[0] > dext)) { continue; }
                pq1 = clFunctionsGen.geomInters(0, pt, pb, new double[2] { dext, -1000 }, new double[2] { dext, 1000 });

                if (pq1 != null)
                {
                    pw[0] = pq1[1];
                    break;
                }
            }

            // Only a positive span replaces the fallback origin and height set from the first and
            // last outline vertices.
            if (pw[1] > pw[0])
            {
                p0 = new double[] { t.Pin[1] - t.b / 2.0, pw[0] };
                dlen = pw[1] - pw[0];
            }

            // The beam section is a hatched rectangle, t.b wide, with its boundary shown, at the
            // span found above or at the fallback.
            rect = blk_Vxz.AddRect(p0, t.b, dlen);
            rect.LayerName = t.layername;
            rect.FillMode = VdConstFill.vdFillHatch;
            rect.hatchScale = sfumaCA;
            rect.hatchAngle = angolo_sfumaCA * PI / 180;
            rect.ShowBoundary = true;
            // The extra support element appears in the section right under the beam section, with
            // the same width and its own thickness.
            if (extra_spess_appoggio > 0)
            {
                pt = new double[] { p0[0], p0[1] - extra_spess_appoggio };
                rect = blk_Vxz.AddRect(pt, t.b, extra_spess_appoggio);
                rect.LayerName = ca.layername;
                rect.FillMode = VdConstFill.vdFillSolid;
                rect.hatchScale = 5;
                if (extra_appoggio_descr.ToLower().Contains("legno"))
                {
                    rect.FillMode = VdConstFill.vdFillBackgroundColor;
                }
                rect.FillBkColor.StringValue = legno_bkcolor;
            }

            layer_imposta(t.layername);

            // Flat plates appear in the section only when the block is not a bracket and the
            // connection type is 0.
            if (bp.angolare == 0 && tipo_conn_str == 0)
            {
                if (p != null)
                {
                    // The base plate is drawn left of the axis. For example, bp.Pins[1] = 0,
                    // p.Pins[1] = 100 and p.h = 150 give a plate from -250 to -100; the symmetric
                    // copy spans 100 to 250.
                    p0[0] = -bp.Pins[1] - p.Pins[1] - p.h;
                    p0[1] = bp.Pins[2] + p.Pins[2] - 0 * p.s / 2.0;
                    rect = blk_Vxz.AddRect(p0, p.h, p.s);
                    rect.LayerName = p.layername;
                    if (p3.esiste == 1)
                    {
                        //contropiastra
                        p0 = new double[2] { -p3.Pins[1], p0[1] };
                        rect = blk_Vxz.AddRect(p0, p3.b, p3.h);
                        rect.LayerName = p3.layername;
                    }
                    if (anc.esiste == 1 && cntPiastra.esiste == 1)
                    {
                        p0[0] = bp.Pins[1] + cntPiastra.Pins[1] - 0 * cntPiastra.b / 2.0;
                        p0[1] = bp.Pins[2] + cntPiastra.Pins[2] - cntPiastra.s / 2.0;
                        rect = blk_Vxz.AddRect(p0, cntPiastra.h, cntPiastra.s);
                        rect.LayerName = cntPiastra.layername;
                    }
                    // Symmetric plates add a second base plate at the positive, unmirrored
                    // position.
                    if (simmetrico == 1)
                    {
                        p0[0] = bp.Pins[1] + p.Pins[1] - 0 * p.h;
                        p0[1] = bp.Pins[2] + p.Pins[2] - 0 * p.s / 2.0;
                        rect = blk_Vxz.AddRect(p0, p.h, p.s);
                        rect.LayerName = p.layername;
                    }
                }

                if (p2 != null)
                {
                    p0[0] = -bp.Pins[1] - p2.Pins[1] - 0 * p2.s;
                    p0[1] = bp.Pins[2] + p2.Pins[2] - 0 * p2.s / 2.0;
                    // Configuration 4 shifts the attachment plate by half its thickness, so it is
                    // centred on its mirrored offset.
                    if (tipo_config_piastre == 4)
                    {
                        p0[0] -= p2.s / 2.0;
                    }
                    rect = blk_Vxz.AddRect(p0, p2.s, p2.h);
                    rect.LayerName = p.layername;
                    if (anc.esiste == 1 && cntPiastra.esiste == 1)
                    {
                        p0[0] = bp.Pins[1] + cntPiastra.Pins[1] - 0 * cntPiastra.b / 2.0;
                        p0[1] = bp.Pins[2] + cntPiastra.Pins[2] - cntPiastra.s / 2.0;
                        rect = blk_Vxz.AddRect(p0, cntPiastra.h, cntPiastra.s);
                        rect.LayerName = cntPiastra.layername;
                    }
                    if (simmetrico == 1)
                    {
                        p0[0] = bp.Pins[1] + p2.Pins[1] - p2.s;
                        p0[1] = bp.Pins[2] + p2.Pins[2] - 0 * p2.s / 2.0;
                        rect = blk_Vxz.AddRect(p0, p2.s, p2.h);
                        rect.LayerName = p.layername;
                    }
                }

                // alette di irrigidimento
                if (aletta != null && (System.Math.Abs(irg_tipo) == 1))
                {
                    // The stiffener outline is drawn twice: as stored at the negative offset, and
                    // with x flipped at the positive offset, giving a pair on either side of the
                    // axis.
                    p0[0] = -bp.Pins[1] - aletta.Pins[1];
                    p0[1] = bp.Pins[2] + aletta.Pins[2];
                    pline1 = blk_Vxz.AddPolyLine(aletta.VertexList);
                    pline1.LayerName = aletta.layername;
                    pline1.Move(P0, p0);

                    vertix = new double[aletta.VertexList.GetLength(0), 2];
                    for (j = 0; j < vertix.GetLength(0); j++)
                    {
                        vertix[j, 0] = -aletta.VertexList[j, 0];
                        vertix[j, 1] = aletta.VertexList[j, 1];
                    }
                    p0[0] = -bp.Pins[1] + aletta.Pins[1];
                    p0[1] = bp.Pins[2] + aletta.Pins[2];

                    pline1 = blk_Vxz.AddPolyLine(vertix);
                    pline1.LayerName = aletta.layername;
                    pline1.Move(P0, p0);
                }
            }

            // angolari
            if (bp.angolare == 1 && tipo_conn_str == 0)
            {
                if (anc.esiste == 1 && cntPiastra.esiste == 1)
                {
                    p0[0] = bp.Pins[1] + cntPiastra.Pins[1] - 0 * cntPiastra.b / 2.0;
                    p0[1] = bp.Pins[2] + cntPiastra.Pins[2] - cntPiastra.s / 2.0;
                    rect = blk_Vxz.AddRect(p0, cntPiastra.h, cntPiastra.s);
                    rect.LayerName = cntPiastra.layername;
                }
                // The bracket outline comes from func_get_vertex_angolare with the direction
                // argument 1. The paired layout adds a second outline built with -1 and placed on
                // the other side.
                pline1 = blk_Vxz.AddPolyLine(func_get_vertex_angolare(ref bp, 1, 1));
                pline1.LayerName = p2.layername;
                // Layout 0 places the bracket against the beam face. Layout 1 draws a mirrored
                // pair angolare_distanza apart.
                pt[0] = -bp.Pins[1] + (bp.angolare_distanza) / 2;
                pt[1] = bp.Pins[2] + p.Pins[2] - 0 * p.s / 2.0;

                if (bp.angolare_disposizione == 0) { pt[0] = -t.Pin[1] + t.b / 2.0; }
                pline1.Move(P0, pt);
                if (bp.angolare_disposizione == 1)
                {
                    pline1 = blk_Vxz.AddPolyLine(func_get_vertex_angolare(ref bp, -1, 1));
                    pline1.LayerName = p2.layername;
                    p0[0] = -bp.Pins[1] - (bp.angolare_distanza) / 2;
                    p0[1] = bp.Pins[2] + p.Pins[2] - 0 * p.s / 2.0;
                    pline1.Move(P0, p0);
                }

                // The leader starts at the middle of the bracket leg, half of angolare_L2 up and
                // half of the thickness across. It runs 50 up-right to a 200-long shelf.
                pt[1] = pt[1] + bp.angolare_L2 / 2;
                pt[0] = pt[0] + bp.angolare_s / 2;
                pb = new double[2] { pt[0] + 50, pt[1] + 50 };
                line = blk_Vxz.AddLine(pt, pb);
                line.LayerName = Layer_testi;
                pt = new double[2] { pb[0] + 200, pb[1] };
                line = blk_Vxz.AddLine(pt, pb);
                line.LayerName = Layer_testi;
                // With three lines spaced 1.2 text heights apart, the first line starts nRighe *
                // 1.2 heights plus 5 above the shelf, so the last line ends just above it.
                int nRighe = 3;
                pt = new double[2] { pb[0] + 5, pb[1] + 5 + nRighe * txt_h * 1.2 };
                ss = "angolare " + bp.angolare_descrizione;
                if (bp.angolare_disposizione == 1) { ss = "n. 2 angolari " + bp.angolare_descrizione + "  - tipo " + bp.angolare_tipo; }
                txt = blk_Vxz.AddText(ss, pt, txt_h); txt.LayerName = Layer_testi;
                pt[1] = pt[1] - 1.2 * txt_h;

                string[] tot_parz = new string[] { "parziale", "totale" };
                // angolare_chiodatura_totale indexes a two-item array, so it must be 0 or 1.
                ss = "chiodatura " + tot_parz[bp.angolare_chiodatura_totale] + " " + bp.angolare_connettore_descr;
                txt = blk_Vxz.AddText(ss, pt, txt_h); txt.LayerName = Layer_testi;
                pt[1] = pt[1] - 1.2 * txt_h;
                ss = "(vedi scheda tecnica produttore per dettagli montaggio)";
                txt = blk_Vxz.AddText(ss, pt, txt_h); txt.LayerName = Layer_testi;
            }

            if (ca != null)
            {
                // The column case draws the concrete member in plan from Pins[2] upward by L and
                // in section as an h-wide, L-tall hatched rectangle.
                if (tipo_asta == 0)
                {
                    p0[0] = ca.Pins[0] - ca.b / 2.0;
                    p0[1] = ca.Pins[2];
                    dext = 0;
                    // On a shaped support, one top corner is raised by ca2.h. "appcolmo" raises
                    // the left corner; any other type raises the right one.
                    if (cls_sagomaXY > 0) { dext = ca2.h; }
                    // The plan outline is drawn only for mode 0 or 3. With 0, dext is 0 and the
                    // outline is a plain b by L rectangle. Modes 1 and 2 leave the column's plan
                    // outline to the shaped support drawn below.
                    if (cls_sagomaXY == 0 || cls_sagomaXY == 3)
                    {
                        pline1 = blk_Vyz.AddPolyLine(p0);
                        pline1.AppendVertex(p0);
                        pw = new double[2] { p0[0] + ca.b, p0[1] };
                        pline1.AppendVertex(pw);
                        if (unione.tipo3 == "appcolmo")
                        {
                            pw = new double[2] { p0[0] + ca.b, p0[1] + ca.L };
                            pline1.AppendVertex(pw);
                            pw = new double[2] { p0[0], p0[1] + ca.L + dext };
                            pline1.AppendVertex(pw);
                        }
                        else
                        {
                            pw = new double[2] { p0[0] + ca.b, p0[1] + ca.L + dext };
                            pline1.AppendVertex(pw);
                            pw = new double[2] { p0[0], p0[1] + ca.L };
                            pline1.AppendVertex(pw);
                        }
                        pline1.AppendVertex(p0);
                        pline1.Flag = VdConstPlineFlag.vdPlClosed;
                        pline1.LayerName = ca.layername;
                        pline1.FillMode = VdConstFill.vdFillHatch;
                    }
                    // The column's section is centred on -Pins[1] and hatched at scale 100.
                    p0[0] = -ca.Pins[1] - ca.h / 2.0;
                    p0[1] = ca.Pins[2];
                    rect = blk_Vxz.AddRect(p0, ca.h, ca.L);
                    rect.LayerName = ca.layername;
                    rect.FillMode = VdConstFill.vdFillHatch;
                    rect.hatchScale = 100;
                }
                else
                {
                    // telaio
                    p0[0] = ca.Pins[0] - ca.b / 2.0;
                    p0[1] = ca.Pins[2] - ca.h / 2.0;
                    dext = 0;
                    if (cls_sagomaXY > 0) { dext = ca2.h; }
                    // A frame member gets the raised-corner outline only in mode 3. Every other
                    // mode draws a plain b by h hatched rectangle.
                    if (cls_sagomaXY == 3)
                    {
                        pline1 = blk_Vyz.AddPolyLine(p0);
                        pline1.AppendVertex(p0);
                        pw = new double[2] { p0[0] + ca.b, p0[1] };
                        pline1.AppendVertex(pw);
                        if (unione.tipo3 == "appcolmo")
                        {
                            pw = new double[2] { p0[0] + ca.b, p0[1] + ca.h };
                            pline1.AppendVertex(pw);
                            pw = new double[2] { p0[0], p0[1] + ca.h + dext };
                            pline1.AppendVertex(pw);
                        }
                        else
                        {
                            pw = new double[2] { p0[0] + ca.b, p0[1] + ca.h + dext };
                            pline1.AppendVertex(pw);
                            pw = new double[2] { p0[0], p0[1] + ca.h };
                            pline1.AppendVertex(pw);
                        }
                        pline1.AppendVertex(p0);
                        pline1.Flag = VdConstPlineFlag.vdPlClosed;
                        pline1.LayerName = ca.layername;
                        pline1.FillMode = VdConstFill.vdFillHatch;
                    }
                    else
                    {
                        rect = blk_Vyz.AddRect(p0, ca.b, ca.h);
                        rect.LayerName = ca.layername;
                        rect.FillMode = VdConstFill.vdFillHatch;
                        rect.hatchScale = 100;
                    }
                    // In section, a frame member spans L from -Pins[1], centred on its Pins[2]
                    // with height h.
                    p0[0] = -ca.Pins[1] + 0 * ca.L;
                    p0[1] = ca.Pins[2] - ca.h / 2.0;
                    rect = blk_Vxz.AddRect(p0, ca.L, ca.h);
                    rect.LayerName = ca.layername;
                    rect.FillMode = VdConstFill.vdFillHatch;
                    rect.hatchScale = 100;
                }
                if (ca2.esiste == 1)
                {
                    // appoggio sagomato
                    dext = ca2.Pins[0] + ca2.b - traveYZ[0];
                    // The shaped-support height in the section is scaled by how much of its width
                    // lies past the section line. For example, h = 100, b = 400 and 200 mm past
                    // the line give 50. Dividing a double by zero gives Infinity or NaN rather
                    // than an exception, so the zero-width check can come after the division.
                    dlen = ca2.h * dext / ca2.b;
                    if (ca2.b == 0) { dlen = 0; }
                    // The shaped support shows in section as a hatched rectangle ca2.L long with
                    // the scaled height dlen, at its Pins[1] and Pins[2].
                    p0 = new double[2] { ca2.Pins[1], ca2.Pins[2] };
                    rect = blk_Vxz.AddRect(p0, ca2.L, dlen);
                    rect.LayerName = ca2.layername;
                    rect.FillMode = VdConstFill.vdFillHatch;
                    rect.hatchScale = 100;
                    // In plan, the shaped support's Vertex_sez outline is moved to the support's
                    // origin.
                    p0 = new double[2] { ca2.Pins[0], ca2.Pins[2] };
                    pline1 = blk_Vyz.AddPolyLine(ca2.Vertex_sez);
                    pline1.LayerName = ca2.layername;
                    pline1.Move(P0, p0);
                    // The leader starts 5 inside the support's right edge at mid-height and runs
                    // 50 at half the beam slope.
                    p0 = new double[2] { ca2.Pins[0] + ca2.b - 5, ca2.Pins[2] + ca2.h / 2.0 };
                    pw = clFunctionsGen.geomPolar(p0, rot_traveYZ / 2, 50);
                    // Keeps the shaped-support label below the wood and mortar labels when those
                    // were placed on the right.
                    if (p_legno[2] == 1) { pw[1] = System.Math.Min(pw[1], p_legno[1] - 3 * apex_testo_small); }
                    if (p_malta[2] == 1) { pw[1] = System.Math.Min(pw[1], p_malta[1] - 3 * apex_testo_small); }

                    if (rot_traveYZ < 0)
                    {
                        // For a downward slope, the leader starts 5 inside the left edge and runs
                        // back to the left at the slope angle plus 180 degrees.
                        p0 = new double[] { ca2.Pins[0] + 5, ca2.Pins[2] + ca2.h / 2.0 };
                        pw = clFunctionsGen.geomPolar(p0, PI + rot_traveYZ, 50);
                    }
                    line = blk_Vyz.AddLine(p0, pw);
                    line.LayerName = Layer_testi;
                    // A 20-long shelf follows the leader to the right, or to the left for a
                    // downward slope. The text starts 10 past the shelf's start point.
                    p0 = new double[] { pw[0] + 20, pw[1] };
                    if (rot_traveYZ < 0)
                    {
                        p0 = new double[] { pw[0] - 20, pw[1] };
                    }
                    line = blk_Vyz.AddLine(p0, pw);
                    line.LayerName = Layer_testi;
                    p0 = new double[] { p0[0] + 10, p0[1] };
                    ss = "appoggio sagomato in cls";
                    // The label is first created at P0 so its size can be measured. It is then
                    // moved to the shelf.
                    txt = blk_Vyz.AddText(ss, P0, apex_testo_small); txt.LayerName = Layer_testi;
                    if (rot_traveYZ < 0)
                    {
                        bnd = (double[])txt.GetBoundingBox();
                        // For a downward slope, the label moves left by its own width plus 120 so
                        // it sits on the left-hand leader.
                        p0[0] -= bnd[2] - bnd[0] + 120;
                    }
                    txt.Move(P0, p0);
                    p0 = new double[] { p0[0], p0[1] - 1.5 * apex_testo_small };
                    // The second line gives length, height and width rounded to whole mm.
                    ss = "L. = " + ca2.L.ToString("0") + " ; h = " + ca2.h.ToString("0") + " ; b = " + ca2.b.ToString("0") + " [mm]";
                    txt = blk_Vyz.AddText(ss, p0, apex_testo_small); txt.LayerName = Layer_testi;
                }
            }

            // connettori in pianta
            if (c1.esiste == 1)
            {
                // dyc is the spread of the longitudinal rows. It enters the hole positions below
                // only multiplied by 0.
                double ye = c1.dist_a1;
                double dyc = (c1.foratura.numero_file_long - 1) * ye;

                if (tipo_conn_str == 1)
                {
                    // pEdge is the beam's upper edge point at the origin, offset h/2 perpendicular
                    // to the axis. pEdgeFar lies 5000 along the beam, so the two span the edge
                    // line used for the recess crossings.
                    double[] pEdge = new double[] { t.Pin[0], t.Pin[2] };
                    pEdge = clFunctionsGen.geomPolar(pEdge, rot_traveYZ + PI / 2.0, t.h / 2);
                    double[] pEdgeFar = clFunctionsGen.geomPolar(pEdge, rot_traveYZ, 5000);
                    // A negative washer diameter falls back to d times that value over two.
                    dext = c1.rondella.dext / 2.0;
                    if (dext < 0) { dext = c1.d * c1.rondella.dext / 2.0; }
                    // pb and pw are the washer underside corners, widened by 1 mm on each side.
                    // The recess outline is built from them.
                    pb = new double[] { c1.Pins[0] - dext - 1, c1.Pins[2] - c1.rondella.H };
                    pw = new double[] { c1.Pins[0] + dext + 1, c1.Pins[2] - c1.rondella.H };
                    List<double[]> sagoma_pts = new List<double[]>();
                    double[,] sagoma = null;
                    // For a horizontal beam, a recess is cut only when the washer underside lies
                    // below the beam top edge. For a sloped beam, the outline follows the edge's
                    // crossings with the washer's vertical sides and its underside.
                    if (rot_traveYZ == 0)
                    {
                        if (pb[1] < pEdge[1])
                        {
                            // bordo superiore sopra i connettori
                            sagoma_pts.Add(new double[] { pb[0], pEdge[1] });
                            sagoma_pts.Add(new double[] { pb[0], pb[1] });
                            sagoma_pts.Add(new double[] { pw[0], pb[1] });
                            sagoma_pts.Add(new double[] { pw[0], pEdge[1] });
                        }
                    }
                    else
                    {
                        // The edge line is crossed with the washer's left side, taken upward from
                        // pb. A crossing below the underside is ignored.
                        p0 = clFunctionsGen.geomInters(0, pEdge, pEdgeFar, pb, new double[] { pb[0], pb[1] + 100 });
                        if (p0 != null && p0[1] >= pb[1])
                        {
                            sagoma_pts.Add(p0);
                        }
                        p0 = clFunctionsGen.geomInters(0, pEdge, pEdgeFar, pb, pw);
                        if (p0 != null)
                        {
                            double x_int = p0[0];
                            // The crossing on the underside is not allowed to move left of the
                            // first side point, so the outline does not fold back.
                            if (sagoma_pts.Count > 0 && sagoma_pts[0][0] > x_int) { x_int = sagoma_pts[0][0]; }
                            sagoma_pts.Add(new double[] { x_int, pb[1] });
                            sagoma_pts.Add(pw);
                        }
                        p0 = clFunctionsGen.geomInters(0, pEdge, pEdgeFar, pw, new double[] { pw[0], pw[1] + 100 });
                        if (p0 != null && p0[1] >= pw[1])
                        {
                            sagoma_pts.Add(p0);
                        }
                    }
                    // A single point cannot form an outline, so at least two are needed. The
                    // points are made relative to the washer seat so they can be moved to each
                    // row.
                    if (sagoma_pts.Count > 1)
                    {
                        sagoma = new double[sagoma_pts.Count, 2];
                        for (j = 0; j < sagoma_pts.Count; j++)
                        {
                            sagoma[j, 0] = sagoma_pts[j][0] - c1.Pins[0];
                            sagoma[j, 1] = sagoma_pts[j][1] - (c1.Pins[2] - c1.rondella.H);
                        }
                    }

                    // Each transverse row moves by dist_a1 in x and by L_delta_trasv[0] in y from
                    // the connector origin.
                    for (j = 0; j < c1.foratura.numero_file_trasv; j++)
                    {
                        p0 = new double[] { c1.Pins[0] + j * c1.dist_a1, c1.Pins[2] + j * c1.L_delta_trasv[0] };
                        // Each transverse row is scaled by (L + j*delta)/L so longer connectors
                        // draw longer. For example, L = 200, delta = 20 and j = 2 give 1.2.
                        dext = c1.L + j * c1.L_delta_trasv[0];
                        dext = dext / c1.L;
                        // The lateral connector block is inserted turned 180 degrees and scaled by
                        // the row's length ratio.
                        doppio = blk_Vyz.InsertBlock(p0, c1.blk2Dname, dext, dext, PI);
                        doppio.LayerName = c1.layername;
                        doppio.Invalidate();
                        // The recess outline, stored relative to the washer seat, is moved under
                        // each row's washer.
                        if (sagoma != null)
                        {
                            pline1 = blk_Vyz.AddPolyLine(sagoma);
                            pline1.Move(P0, new double[] { p0[0], p0[1] - c1.rondella.H });
                            pline1.LayerName = t.layername;
                        }
                        // rondella e dado
                        pb = new double[] { p0[0], p0[1] - c1.rondella.H * c1.rondella.esiste };
                        disegna_dado_rondella_laterale(ref VD1, true, ref c1, pb, -PI / 2.0, ref blk_Vyz);
                    }
                }
                else
                {
                    // In plan, every hole of the drilling gets the connector's top-view block.
                    foreach (clForo foro in c1.foratura.Fori)
                    {
                        // Hole y is flipped for the plan. Staggered, non-circular drilling keeps
                        // the stored sign.
                        p0 = new double[2] { c1.Pins[0] + foro.Pin[0], c1.Pins[2] + 0 * dyc - foro.Pin[1] };

                        if ((c1.foratura.sfalsamento_file > 0) && (c1.foratura.foratura_circolare_opt < 2))
                        {
                            p0[1] = c1.Pins[2] + 0 * dyc + foro.Pin[1];
                        }

                        if (cls_sagomaXY > 1)
                        {
                            p0 = new double[2] { foro.Pin[0], -foro.Pin[1] };
                            if ((c1.foratura.sfalsamento_file > 0) && (c1.foratura.foratura_circolare_opt < 2))
                            {
                                p0[1] = foro.Pin[1];
                            }

                            // On a shaped support, the hole offsets are rotated to the beam slope
                            // before being added to the connector origin.
                            pw = clFunctionsGen.geomPoint2D_rotated(p0, rot_traveYZ);
                            p0 = new double[2] { c1.Pins[0] + pw[0], c1.Pins[2] + pw[1] };
                        }

                        // The top-view block is inserted unscaled and unrotated, even on a shaped
                        // support; only its position follows the slope.
                        doppio = blk_Vyz.InsertBlock(p0, c1.blk2Dname_top, 1, 1, 0);
                        doppio.LayerName = c1.layername;
                        doppio.Invalidate();

                        // A washer shows in plan as a circle of the washer's diameter around the
                        // hole.
                        if (c1.rondella.esiste == 1)
                        {
                            // rondella connettore - pianta
                            circle = blk_Vyz.AddCircle(p0, c1.rondella.dext / 2);
                            circle.LayerName = c1.layername;
                        }
                    }
                }
            }

            // tirafondi
            tirafondo = anc.tirafondo;
            // The anchor block is built once and reused for every anchor in both views. For type
            // 0, a washer and nut are added into it first.
            blk_tirafondo = disegna_tirafondo_blk2D(tirafondo, ref VD, false);

            if (tipo_conn_str == 0)
            {
                p0[0] = 0;
                // The nut sits on top of the base plate thickness (0 if there is no plate). A
                // washer, if present, adds its height below the nut.
                p0[1] = 0 * cntPiastra.s * cntPiastra.esiste + p.s * p.esiste;

                if (tirafondo.rondella.esiste == 1)
                {
                    // The washer is centred on the anchor axis, standing on the plate top,
                    // rondella.dext wide and H tall.
                    p0[0] = -tirafondo.rondella.dext / 2.0;
                    rect = blk_tirafondo.AddRect(p0, tirafondo.rondella.dext, tirafondo.rondella.H);
                    p0[1] = p0[1] + tirafondo.rondella.H;
                }

                p0[0] = 0;
                // A failed nut insert only leaves the nut out. The anchor block is still placed.
                try
                {
                    // The library nut block is scaled by the anchor diameter in both directions.
                    doppio = blk_tirafondo.InsertBlock(p0, libblk_dado_std_d1_name, tirafondo.d, tirafondo.d, 0.0);
                    doppio.Invalidate();
                }
                catch { }

                // pianta
                double rot_tirafondi = 0;
                // Anchors turn with the beam only on shaped supports in modes above 1.
                if (cls_sagomaXY > 1)
                {
                    rot_tirafondi = rot_traveYZ;
                }

                // Both 0 terms drop out, so the plan row starts at the plate block origin.
                p0[0] = bp.Pins[0] + 0 * tirafondo.Pins[0];
                p0[1] = bp.Pins[2] + 0 * tirafondo.Pins[2];
                // Anchors are placed along the support direction, which follows the beam slope
                // only on shaped supports (cls_sagomaXY > 1).
                for (j = 0; j < anc.tirafondi_numero_X; j++)
                {
                    // For example, Pins[0] = 50, passo_X = 100 and 3 anchors are placed 50, 150
                    // and 250 along the support direction.
                    dext = tirafondo.Pins[0] + j * anc.tirafondi_passo_X;

                    pw = clFunctionsGen.geomPolar(p0, rot_tirafondi, dext);
                    doppio = blk_Vyz.InsertBlock(pw, blk_tirafondo.Name, 1, 1, rot_tirafondi);
                    doppio.Invalidate();
                }

                // sezione
                p0[0] = bp.Pins[1] + tirafondo.Pins[1];

                // The first anchor point's second coordinate, when present, replaces the anchor's
                // Pins[1] as the section x.
                if (tirafondo.Punti_Ancoraggio.Count > 0) { p0[0] = bp.Pins[1] + tirafondo.Punti_Ancoraggio[0][1]; }

                // Configurations 0 and 3 with bracket layout 0 mirror the anchor x just found (from
                // Punti_Ancoraggio[0], or from the anchor's Pins when it has no points) to the
                // negative side.
                if (tipo_config_piastre == 3 && bp.angolare_disposizione == 0) { p0[0] = -p0[0]; }
                if (tipo_config_piastre == 0 && bp.angolare_disposizione == 0) { p0[0] = -p0[0]; }
                p0[1] = bp.Pins[2] + 0 * tirafondo.Pins[2];

                for (j = 0; j < anc.tirafondi_numero_Y; j++)
                {
                    // Each section anchor is inserted at P0 and moved by the matrix. For example,
                    // p0[0] = -80, passo_Y = 120 and 2 anchors land at -80 and 40.
                    doppio = blk_Vxz.InsertBlock(P0, blk_tirafondo.Name, 1, 1, 0);
                    mtrx.Init();
                    mtrx.Translate(p0[0] + j * anc.tirafondi_passo_Y, p0[1], 0);
                    doppio.Transformby(mtrx);
                    doppio.Invalidate();
                }

                if ((simmetrico == 1) || (tipo_config_piastre == 4))
                {
                    // The mirrored anchor row is added for symmetric plates or configuration 4. It
                    // is skipped for configuration 3 unless brackets are paired, and it steps in
                    // -x.
                    if (tipo_config_piastre != 3 || (bp.angolare_disposizione == 1))
                    {
                        // The mirrored row uses the anchor offset with the opposite sign; the 0
                        // term drops out. For example, 80 and passo_Y = 120 place anchors at 80
                        // and -40.
                        p0[0] = bp.Pins[1] - tirafondo.Pins[1] + 0 * p.h;
                        if (tirafondo.Punti_Ancoraggio.Count > 0) { p0[0] = bp.Pins[1] - tirafondo.Punti_Ancoraggio[0][1]; }
                        p0[1] = bp.Pins[2] + 0 * tirafondo.Pins[2];

                        for (j = 0; j < anc.tirafondi_numero_Y; j++)
                        {
                            doppio = blk_Vxz.InsertBlock(P0, blk_tirafondo.Name, 1, 1, 0);
                            mtrx.Init();
                            mtrx.Translate(p0[0] - j * anc.tirafondi_passo_Y, p0[1], 0);
                            doppio.Transformby(mtrx);
                            doppio.Invalidate();
                        }
                    }
                }
            }

            // connettori di intaglio
            if (c3.esiste == 1)
            {
                // pb keeps the first row's point as the leader's base for the label below.
                scale_x = 1;
                scale_y = 1;
                pb = new double[2] { c3.Pins[0], c3.Pins[2] };

                // file
                for (j = 0; j < c3.foratura.numero_file_trasv; j++)
                {
                    // Row j is placed j * dist_a1 along the beam slope from the connector origin;
                    // the first row stays at the origin.
                    dext = j * c3.dist_a1;
                    p0[0] = c3.Pins[0];
                    p0[1] = c3.Pins[2];
                    if (dext > 0) { p0 = clFunctionsGen.geomPolar(p0, rot_traveYZ, dext); }

                    // Notch connectors are turned with the beam so they stand square to its axis.
                    doppio = blk_Vyz.InsertBlock(p0, blkname_conn_int, scale_x, scale_y, rot_traveYZ);
                    doppio.LayerName = c3.layername;
                    doppio.Invalidate();
                    // rondella
                    if (c3.rondella.esiste == 1)
                    {
                        // The washer starts half its diameter back along the slope, is drawn
                        // rondella.dext by H and is then turned about that start point to the
                        // slope.
                        pw = clFunctionsGen.geomPolar(p0, -PI + rot_traveYZ, c3.rondella.dext / 2.0);
                        rect = blk_Vyz.AddRect(pw, c3.rondella.dext, c3.rondella.H);
                        rect.LayerName = c3.layername;
                        rect.Rotate(pw, rot_traveYZ);
                    }
                }

                // richiamo connettori
                if (rot_traveYZ >= 0)
                {
                    // For level or upward slopes, the leader base moves to the last row, steps L +
                    // 5 across the beam and runs diagonally back over the beam. A 300 shelf then
                    // runs left.
                    dext = (c3.foratura.numero_file_trasv - 1) * c3.dist_a1;

                    if (dext > 0) { pb = clFunctionsGen.geomPolar(pb, rot_traveYZ, dext); }

                    pb = clFunctionsGen.geomPolar(pb, rot_traveYZ + PI / 2, c3.L + 5);
                    // The diagonal is 1.5 * (h - L) + 25 long. For example, h = 240 and L = 160
                    // give 145.
                    pt = clFunctionsGen.geomPolar(pb, rot_traveYZ + PI / 2 + PI / 4, 1.5 * (t.h - c3.L) + 25);

                    line = blk_Vyz.AddLine(pt, pb); line.LayerName = Layer_linee_costruzione;
                    pb = new double[2] { pt[0] - 300, pt[1] }; line = blk_Vyz.AddLine(pt, pb); line.LayerName = Layer_linee_costruzione;
                }
                else
                {
                    // For a downward slope, the diagonal runs at slope + 45 degrees from the first
                    // row, and the shelf runs 300 to the right from its end.
                    pb = clFunctionsGen.geomPolar(pb, rot_traveYZ + PI / 2, c3.L + 5);
                    pt = clFunctionsGen.geomPolar(pb, rot_traveYZ + PI / 4, 1.5 * (t.h - c3.L) + 25);

                    line = blk_Vyz.AddLine(pt, pb); line.LayerName = Layer_linee_costruzione;
                    pb = new double[2] { pt[0], pt[1] }; pt = new double[2] { pt[0] + 300, pt[1] }; line = blk_Vyz.AddLine(pt, pb); line.LayerName = Layer_linee_costruzione;
                }
                // The count and description sit 5 above the shelf's left end. The heading goes 25
                // higher.
                p0 = new double[2] { pb[0], pb[1] + 5 };
                ss = c3.numero_elementi.ToString() + " x " + c3.descrizione; txt = blk_Vyz.AddText(ss, p0, apex_testo_small); txt.LayerName = Layer_testi;
                p0 = new double[2] { p0[0], p0[1] + 20 + 5 };
                ss = @"rinforzi intaglio:";
                txt = blk_Vyz.AddText(ss, p0, apex_testo_small); txt.LayerName = Layer_testi;
            }

            // ---------------------------------------
            // tabelle a corredo
            // ---------------------------------------
            blkTabPiastre = null;
            blkTabTravi = null;
            blkTabAncoraggi = null;
            // The table blocks are cleared so that only tables built in this call are placed at
            // the end.
            if (chkTabConn.Checked)
            {
                // The standard bracket in configuration 3 has no connector table; its data goes
                // into the plate-table slot instead.
                if (!(bp.angolare == 1 && bp.angolare_std == 1 && tipo_config_piastre == 3))
                {
                    // The connector table function returns a block; it is looked up again by name
                    // in VD1.
                    ss = disegna_tabella_connettori(ref unione, 90, ref VD1).Name;
                    blkTabAncoraggi = VD1.ActiveDocument.Blocks.FindName(ss);
                }
            }
            blk_det_travi = null;
            if (chkTabTravi.Checked)
            {
                txt_tab_h = apex_testo2_mid;

                List<clTrave> travi = new List<clTrave>();
                travi.Add(t);
                // A new "msgList" element from the joint's XmlDoc is passed to the beam table
                // function together with the list holding only t.
                xTemp = unione.XmlDoc.CreateElement("msgList");

                scale = 0.5;
                // The beam table is drawn at scale 0.5.
                blkTabTravi = disegna_tabella_componenti_travi("Tabella travi", travi, scale, xTemp, 0, 0, 0, 0, true, true, ref VD1);

                if (t.VertexList_long != null)
                {
                    int nVertici = t.VertexList_long.GetLength(0);
                    // The notch detail needs at least six outline vertices. It uses vertices 3, 4
                    // and 5, plus the second-to-last vertex when there is a protruding tooth.
                    if (nVertici >= 6 && t.disegna_da_profilo != 0)
                    {
                        // dettaglio sagomatura trave
                        blk_det_travi = VD.ActiveDocument.Blocks.Add("blkdetttravi", P0);

                        // qp, qd and pq1 are outline vertices 4, 5 and 3. These are the corners of
                        // the notch used for the profile and its dimensions.
                        qp = new double[] { t.VertexList_long[4, 0], t.VertexList_long[4, 1] };
                        qd = new double[] { t.VertexList_long[5, 0], t.VertexList_long[5, 1] };
                        pq1 = new double[] { t.VertexList_long[3, 0], t.VertexList_long[3, 1] };

                        // pq2 stays (0, 0) unless there is a protruding tooth and more than six
                        // vertices; then it is the second-to-last vertex.
                        pq2 = new double[2];
                        if (dente_h_sporg > 0 && nVertici > 6)
                        {
                            pq2 = new double[2] { t.VertexList_long[nVertici - 2, 0], t.VertexList_long[nVertici - 2, 1] };
                        }

                        double detail_border = 150.0;

                        // Rotating by minus the beam angle brings the notch points into the beam
                        // frame, so the detail is drawn horizontal.
                        qp = clFunctionsGen.geomPoint2D_rotated(qp, -rot_traveYZ);
                        qd = clFunctionsGen.geomPoint2D_rotated(qd, -rot_traveYZ);
                        pq1 = clFunctionsGen.geomPoint2D_rotated(pq1, -rot_traveYZ);
                        pq2 = clFunctionsGen.geomPoint2D_rotated(pq2, -rot_traveYZ);

                        // A plain notch with no tooth height has its flat run cut to 150 so the
                        // detail stays compact.
                        if (dente_h_sporg == 0 && (qp[0] - qd[0]) > detail_border && dente_h == 0)
                        {
                            qd[0] = qp[0] - detail_border;
                        }

                        // The left cut line sits 150 left of qd and spans the beam height plus 50
                        // at each side, dash-dot.
                        pt = new double[] { qd[0] - detail_border, -t.h / 2.0 - 50 };
                        pb = new double[] { pt[0], t.h / 2.0 + 50 };
                        line = blk_det_travi.AddLine(pt, pb);
                        line.LayerName = Layer_linee_costruzione;
                        line.PenStyle = VdConstPen.vdDashDot; line.LineTypeScale = 1;

                        // The profile begins on the left cut line at the height of the tooth point
                        // when there is one, and otherwise at qd's height.
                        dlen = qd[1];
                        if (dente_h_sporg > 0 && nVertici > 6)
                        {
                            dlen = pq2[1];
                        }

                        // The profile runs along the left cut line height, then through the tooth,
                        // qd, qp and pq1, and ends 150 right of pq1 at pq1's height.
                        p0 = new double[] { pt[0], dlen };
                        pline1 = blk_det_travi.AddPolyLine(p0); pline1.LayerName = t.layername;
                        pline1.AppendVertex(p0);
                        if (dente_h_sporg > 0 && nVertici > 6)
                        {
                            pline1.AppendVertex(pq2);
                        }
                        pline1.AppendVertex(qd); pline1.AppendVertex(qp);
                        pline1.AppendVertex(pq1);
                        p0 = new double[] { pq1[0] + detail_border, pq1[1] };
                        pline1.AppendVertex(p0);

                        pt = new double[] { p0[0], -t.h / 2.0 - 50 };
                        pw = new double[] { pt[0], t.h / 2.0 + 50 };
                        line1 = blk_det_travi.AddLine(pw, pt); line1.LayerName = Layer_linee_costruzione;
                        line1.PenStyle = VdConstPen.vdDashDot; line1.LineTypeScale = 20;
                        // The tops of the two cut lines are joined on the beam layer at y = h/2 +
                        // 50.
                        line1 = blk_det_travi.AddLine(pb, pw);
                        line1.LayerName = t.layername;

                        // The notch angle is dimensioned only when the notch runs more than 50
                        // across and more than 10 up. It is measured at qp between the line to pq1
                        // and a horizontal of equal length.
                        if (System.Math.Abs(pq1[0] - qp[0]) > 50 && System.Math.Abs(qp[1] - pq1[1]) > 10)
                        {
                            // quota angolo intaglio
                            line1 = blk_det_travi.AddLine(new double[] { qp[0] + 20, qp[1] }, new double[] { pq1[0] + 20, qp[1] });
                            line1.LayerName = Layer_quote;
                            dext = clFunctionsGen.geomDistance(qp, pq1);
                            p0 = new double[2] { qp[0] + dext, qp[1] };
                            dim = blk_det_travi.AddDimAngular(qp, pq1, p0, clFunctionsGen.geomMidPoint(p0, pq1));
                            dim.StyleName = DimStyle.StyleName; dim.LayerName = Layer_quote;
                        }

                        // quote
                        dim = blk_det_travi.AddDimRotated(qp, pq1, new double[] { qp[0] - 50, qp[1] }, PI / 2.0); dim.dimText = System.Math.Round(dim.DimLength, 0).ToString(); dim.StyleName = DimStyle.StyleName; dim.LayerName = Layer_quote;
                        // Each linear dimension shows its length rounded to whole mm. Horizontal
                        // ones are added only when the run exceeds 10.
                        if (System.Math.Abs(qp[0] - pq1[0]) > 10)
                        {
                            dim = blk_det_travi.AddDimRotated(qp, pq1, new double[] { qp[0], pq1[1] - 50 }, PI); dim.dimText = System.Math.Round(dim.DimLength, 0).ToString(); dim.StyleName = DimStyle.StyleName; dim.LayerName = Layer_quote;
                        }
                        if (System.Math.Abs(qp[0] - qd[0]) > 10)
                        {
                            dim = blk_det_travi.AddDimRotated(qp, qd, new double[] { qp[0], pq1[1] - 100 }, PI); dim.dimText = System.Math.Round(dim.DimLength, 0).ToString(); dim.StyleName = DimStyle.StyleName; dim.LayerName = Layer_quote;
                        }
                        // When the notch depth qp to qd exceeds 10, two vertical dimensions are
                        // stacked: qp to qd at 50 left of qd, and pq1 to qd at 100 left.
                        if (System.Math.Abs(qp[1] - qd[1]) > 10)
                        {
                            dim = blk_det_travi.AddDimRotated(qp, qd, new double[] { qd[0] - 50, pq1[1] }, PI / 2.0); dim.dimText = System.Math.Round(dim.DimLength, 0).ToString(); dim.StyleName = DimStyle.StyleName; dim.LayerName = Layer_quote;
                            dim = blk_det_travi.AddDimRotated(pq1, qd, new double[] { qd[0] - 100, pq1[1] }, PI / 2.0); dim.dimText = System.Math.Round(dim.DimLength, 0).ToString(); dim.StyleName = DimStyle.StyleName; dim.LayerName = Layer_quote;
                        }
                        // The title goes 10 above the detail, the scale note three table text
                        // heights below it, and a frame 20 outside the final bounding box.
                        // Bounding boxes are read as [xmin, ymin, xmax, ymax].
                        bnd = (double[])blk_det_travi.GetBoundingBox();
                        p0 = new double[] { bnd[0], bnd[3] + 10 };
                        txt = blk_det_travi.AddText("sagomatura trave", p0, apex_testo2); txt.LayerName = Layer_testi;
                        bnd = (double[])blk_det_travi.GetBoundingBox();
                        p0 = new double[] { bnd[0], bnd[1] - 3 * txt_tab_h };
                        txt = blk_det_travi.AddText("(scala 2:1)", p0, txt_tab_h); txt.LayerName = Layer_testi;

                        bnd = (double[])blk_det_travi.GetBoundingBox();
                        p0 = new double[] { bnd[0] - 20, bnd[1] - 20 };
                        dext = bnd[2] - bnd[0] + 40;
                        dlen = bnd[3] - bnd[1] + 40;
                        rect = blk_det_travi.AddRect(p0, dext, dlen);
                        rect.LayerName = Layer_linee_costruzione;

                        // The beam table's bounding box is read before the detail is inserted, so
                        // the offset uses the table alone.
                        bnd = (double[])blkTabTravi.GetBoundingBox();
                        // The detail is added at half size under the beam table: left edges
                        // aligned and 20 below it. It is then exploded into the table and its
                        // block erased.
                        doppio = blkTabTravi.InsertBlock(P0, blk_det_travi.Name, 0.5, 0.5, 0);
                        doppio.Invalidate();
                        qp = (double[])doppio.GetBoundingBox();
                        // For example, a table box bottom-left at (0, -500) and a detail box with
                        // left -100 and top 80 give an offset of (100, -600). The detail's top
                        // then lands 20 below the table.
                        p0 = new double[] { bnd[0] - qp[0], bnd[1] - 20 - qp[3] };
                        doppio.Move(P0, p0);
                        doppio.Explode(false);
                        blk_det_travi.Erase();
                    }
                }
            }

            // The plate table is made only for connection types other than lateral.
            if (chkTabPiastre.Checked && tipo_conn_str != 1)
            {
                txt_tab_h = apex_testo2_mid;
                // A standard bracket in configuration 3 gets its own data table in place of the
                // plate drawings.
                if (bp.angolare == 1 && bp.angolare_std == 1 && tipo_config_piastre == 3)
                {
                    blkTabPiastre = disegna_tabella_datiAngolare_Std(ref bp, ref anc, ref VD1);
                }
                else
                {
                    // The plate table block is built in VD1 at scale 1. Later views are made in
                    // temporary blocks and exploded into it.
                    blkTabPiastre = VD1.ActiveDocument.Blocks.Add("blkTabPiastre", P0);
                    scale = 1;
                    // When the base plate has welds, the first one is used for the bead, the weld
                    // symbol and the weld texts.
                    if (p.Saldature.Count > 0) { sldtura = p.Saldature[0]; }

                    // Any exception inside this body ends it early. The title and frame below are
                    // still added to whatever was drawn.
                    try
                    {
                        // piastra di base
                        pt = new double[] { p.Pins[0] * scale, 0 };
                        // The base plate in front view starts at its x offset on y = 0, p.b wide
                        // and s thick.
                        rect = blkTabPiastre.AddRect(pt, p.b * scale, p.s * scale);
                        rect.LayerName = p.layername;
                        // dente_extra keeps the plate outline's extension past b, for the overall
                        // width dimension.
                        double dente_extra = 0;
                        if (p.disegna_da_vertici == 1 && p.VertexList != null)
                        {
                            // gestione vertici
                            dext = clFunctionsGen.Vertex_get_box(p.VertexList)[2];
                            if (dext > p.b)
                            {
                                pb[0] = pt[0] + p.b; pb[1] = pt[1];
                                rect = blkTabPiastre.AddRect(pb, dext - p.b, p.s);
                                rect.LayerName = p.layername;
                                dente_extra = dext - p.b;
                            }
                        }

                        // piastra di attacco
                        pb = new double[2] { p2.Pins[0] * scale, p2.Pins[2] * scale };
                        // pb is the attachment plate's origin in the table. Every hole position
                        // below is taken relative to it.
                        doppio = blkTabPiastre.InsertBlock(pb, p2.blk2D_name_front, scale, scale, 0);
                        doppio.LayerName = p2.layername;
                        doppio.Invalidate();

                        if (p3.esiste == 1)
                        {
                            // contropiastra
                            qp = new double[2] { pt[0] - p3.s * scale, pt[1] };
                            // The contropiastra test reuses p0 as it stood after the section view.
                            if (p0[0] + p3.s > bp.Pins[0] + p.Pins[0])
                            {
                                qp = new double[] { p.Pins[0] * scale, p.s * scale };
                            }
                            rect = blkTabPiastre.AddRect(qp, p3.s * scale, p3.h * scale);
                            rect.LayerName = p3.layername;
                        }

                        // The bead is centred on the plate width. For example, b = 200, L = 160
                        // and zero offsets put its start at 20.
                        if (sldtura.esiste == 1 && sldtura.Cordoni.Count > 0)
                        {
                            // cordone di saldatura
                            dext = sldtura.Cordoni[0].L;
                            pq1 = new double[2] { pb[0] + 0 * sldtura.Cordoni[0].Pin[0] * scale - dext / 2.0, pb[1] - sldtura.Cordoni[0].Pin[1] * scale + scale * sldtura.Cordoni[0].a / 2.0 };
                            pq1[0] = p2.Pins[0] + 0.5 * (p2.b - sldtura.Cordoni[0].L) - sldtura.Cordoni[0].Pin[0];
                            // The bead block is inserted by the name blkname_2D + "-c0". A failed
                            // insert is swallowed, so the table goes on without the bead.
                            disegna_cordone_saldatura(ref sldtura, 0, 1, false, false, false, true, false, true, ref VD1, ref VD2);
                            try
                            {
                                ss = sldtura.blkname_2D + "-c0";
                                doppio = blkTabPiastre.InsertBlock(pq1, ss, scale, scale, 0);
                                doppio.Invalidate();
                            }
                            catch { }
                        }

                        // quote principali tabella
                        // ------------------------
                        pw = new double[] { pt[0], p2.h * scale };
                        // The attachment plate's height is dimensioned dist_quote left of the base
                        // plate start, and its width dist_quote below.
                        p0 = new double[] { pt[0] - dist_quote, pt[1] };
                        dim = blkTabPiastre.AddDimAligned(pt, pw, p0);
                        dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                        // The text is the measured length divided by scale and rounded, so it
                        // shows real millimetres at any table scale.
                        dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                        pw = new double[] { pt[0] + p2.b * scale, pt[1] };
                        p0 = new double[] { pt[0], pt[1] - dist_quote };
                        dim = blkTabPiastre.AddDimAligned(pt, pw, p0);
                        dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                        dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                        // With an extension, a third dimension gives the overall width one more
                        // dist_quote lower.
                        if (dente_extra > 0)
                        {
                            pw = new double[] { pt[0] + (p2.b + dente_extra) * scale, pt[1] };
                            p0 = new double[] { pt[0], pt[1] - 2 * dist_quote };
                            dim = blkTabPiastre.AddDimAligned(pt, pw, p0);
                            dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                            dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                        }

                        // quote forature piastra di attacco
                        // ----------
                        kCols = c1.foratura.numero_file_trasv;
                        kRows = c1.foratura.numero_file_long;
                        // Holes are read row by row with kCols holes per row, so idx_start is the
                        // first hole of the last row. For example, kCols = 3 and kRows = 2 give
                        // index 3, and the last hole is 5.
                        int idx_start = kCols * (kRows - 1);

                        qd = new double[] { pt[0], qp[1] };
                        // The top chain sits dist_quote above the plate top. It runs from the left
                        // edge to the last row's first hole, then hole to hole, then to the right
                        // edge.
                        p0 = new double[] { qd[0], pb[1] + p2.h * scale + dist_quote * scale };
                        pq2 = new double[] { p2.Forature[0].Fori[idx_start].Pin[0] * scale, p2.Forature[0].Fori[idx_start].Pin[1] * scale };
                        pq2 = new double[] { pq2[0] + pb[0], pq2[1] + pb[1] };
                        pq1 = new double[] { pb[0], pq2[1] };
                        dim = blkTabPiastre.AddDimAligned(pq1, pq2, p0);
                        dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                        dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                        // etichetta foro
                        dext = p2.Forature[0].d;
                        // The hole label leader leaves the hole 2 beyond its radius at 45 degrees,
                        // runs 10 and has a 10-long shelf carrying the diameter symbol and value.
                        pq1 = clFunctionsGen.geomPolar(pq2, System.Math.PI / 4.0, dext / 2.0 + 2);
                        pq2 = clFunctionsGen.geomPolar(pq1, System.Math.PI / 4.0, 10);
                        line = blkTabPiastre.AddLine(pq1, pq2); line.LayerName = Layer_quote;
                        pq1 = new double[] { pq2[0] + 10, pq2[1] };
                        line = blkTabPiastre.AddLine(pq1, pq2); line.LayerName = Layer_quote;
                        txt = blkTabPiastre.AddText(Progetto.settings.dxf_symbol_fi + dext.ToString(), pq1, apex_testo2_small); txt.LayerName = Layer_quote;

                        // Chained dimensions along the last row: each measures from hole j to hole
                        // j-1. Indexing errors are swallowed, so a short hole list only drops
                        // dimensions.
                        for (j = idx_start + 1; j < (kRows * kCols); j++)
                        {
                            // passo longitudinale
                            try
                            {
                                pq1 = new double[] { p2.Forature[0].Fori[j].Pin[0] * scale, p2.Forature[0].Fori[j].Pin[1] * scale };
                                pq2 = new double[] { p2.Forature[0].Fori[j - 1].Pin[0] * scale, p2.Forature[0].Fori[j - 1].Pin[1] * scale };

                                pq1 = new double[] { pq1[0] + pb[0], pq1[1] + pb[1] };
                                pq2 = new double[] { pq2[0] + pb[0], pq2[1] + pb[1] };
                                dim = blkTabPiastre.AddDimAligned(pq1, pq2, p0);
                                dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                            }
                            catch { }
                        }

                        // The last hole overall closes the top chain to the plate's right edge.
                        pq2 = new double[] { p2.Forature[0].Fori[(kRows * kCols) - 1].Pin[0] * scale, p2.Forature[0].Fori[(kRows * kCols) - 1].Pin[1] * scale };
                        pq2 = new double[] { pq2[0] + pb[0], pq2[1] + pb[1] };
                        pq1 = new double[] { pb[0] + p2.b * scale, pq2[1] };
                        dim = blkTabPiastre.AddDimAligned(pq1, pq2, p0);
                        dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                        dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                        qd = new double[] { pb[0] + p2.b * scale, pb[1] };
                        p0 = new double[] { qd[0] + dist_quote * scale, qd[1] };
                        // The right-hand chain starts at the plate's bottom-right corner and goes
                        // to the last hole of the first row, Fori[kCols - 1].
                        pq2 = new double[] { p2.Forature[0].Fori[kCols - 1].Pin[0] * scale, p2.Forature[0].Fori[kCols - 1].Pin[1] * scale };
                        pq2 = new double[] { pq2[0] + pb[0], pq2[1] + pb[1] };
                        pq1 = new double[] { pq2[0], qd[1] };
                        dim = blkTabPiastre.AddDimAligned(pq1, pq2, p0);
                        dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                        dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                        for (j = 1; j < kRows; j++)
                        {
                            // passo trasversale
                            try
                            {
                                // (j + 1) * kCols - 1 is the last hole of row j. These chain the
                                // transverse pitch down the right-hand column, for example indices
                                // 2 and 5 for kCols = 3.
                                pq1 = new double[] { p2.Forature[0].Fori[(j + 1) * kCols - 1].Pin[0] * scale, p2.Forature[0].Fori[(j + 1) * kCols - 1].Pin[1] * scale };
                                pq2 = new double[] { p2.Forature[0].Fori[j * kCols - 1].Pin[0] * scale, p2.Forature[0].Fori[j * kCols - 1].Pin[1] * scale };
                                pq1 = new double[] { pq1[0] + pb[0], pq1[1] + pb[1] };
                                pq2 = new double[] { pq2[0] + pb[0], pq2[1] + pb[1] };
                                dim = blkTabPiastre.AddDimAligned(pq1, pq2, p0);
                                dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                            }
                            catch { }
                        }
                        // The right-hand chain ends from the last hole up to the plate top.
                        pq2 = new double[] { p2.Forature[0].Fori[(kRows * kCols) - 1].Pin[0] * scale, p2.Forature[0].Fori[(kRows * kCols) - 1].Pin[1] * scale };
                        pq2 = new double[] { pq2[0] + pb[0], pq2[1] + pb[1] };
                        pq1 = new double[] { pq2[0], qd[1] + p2.h * scale };
                        dim = blkTabPiastre.AddDimAligned(pq1, pq2, p0);
                        dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                        dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                        // Tie-rod holes are the attachment plate's second drilling. Only its first
                        // hole is labelled, with a leader at 135 degrees and a shelf back to 2.5
                        // text heights left of the hole.
                        if (p2.Forature.Count > 1 && catena.esiste == 1 && num_tiranti > 0)
                        {
                            // fori per tiranti catena
                            clForatura foratura = p2.Forature[1];
                            kCols = foratura.Fori.Count;
                            if (kCols > 0)
                            {
                                bnd = (double[])blkTabPiastre.GetBoundingBox();
                                clForo foro = foratura.Fori[0];
                                pq2 = new double[2] { (p2.Pins[0] + foro.Pin[0]) * scale, (p2.Pins[2] + foro.Pin[1]) * scale };
                                dext = foratura.d;
                                pq1 = clFunctionsGen.geomPolar(pq2, 0.75 * System.Math.PI, dext / 2.0 + 2);
                                p0 = clFunctionsGen.geomPolar(pq1, 0.75 * System.Math.PI, 10);
                                line = blkTabPiastre.AddLine(pq1, p0); line.LayerName = Layer_quote;
                                pq1 = new double[] { pq2[0] - 2.5 * apex_testo2_small, p0[1] };
                                line = blkTabPiastre.AddLine(pq1, p0); line.LayerName = Layer_quote;
                                txt = blkTabPiastre.AddText(Progetto.settings.dxf_symbol_fi + dext.ToString(), pq1, apex_testo2_small); txt.LayerName = Layer_quote;

                                // The hole's horizontal distance from the plate corner goes below
                                // the table's current bounding box. The outline width is
                                // dimensioned 2 * dist_quote lower.
                                pq1 = new double[] { pb[0], pb[1] };
                                p0 = new double[] { pb[0], bnd[1] - 1 * dist_quote * scale };
                                dim = blkTabPiastre.AddDimRotated(pq1, pq2, p0, 0);
                                dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                                dlen = p2.b;
                                if (p2.disegna_da_vertici == 1 && p2.VertexList != null)
                                {
                                    dlen = clFunctionsGen.Vertex_get_box(p2.VertexList)[2];
                                }
                                pq1 = new double[] { pb[0] + dlen * scale, pb[1] };
                                p0 = new double[] { pq1[0] + dist_quote * scale, p0[1] - 2 * dist_quote * scale };
                                dim = blkTabPiastre.AddDimRotated(pq1, pb, p0, 0);
                                dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                            }
                        }

                        // Vertex dimensions are added only when there is a chain, the plate has
                        // more than five vertices and its outline is wider than b.
                        if (p2.disegna_da_vertici == 1 && p2.VertexList != null && catena.esiste == 1)
                        {
                            dlen = p2.b;
                            if (p2.disegna_da_vertici == 1 && p2.VertexList != null)
                            {
                                dlen = clFunctionsGen.Vertex_get_box(p2.VertexList)[2];
                            }
                            if (p2.VertexList.GetLength(0) > 5 && dlen > p2.b)
                            {
                                // quote vertici
                                bnd = (double[])blkTabPiastre.GetBoundingBox();

                                qp = new double[] { pb[0] + scale * dlen, pb[1] };
                                // Each positive y step between vertices 1-2, 2-3 and 3-4 gets a
                                // vertical dimension chained up the right edge. For example, steps
                                // 50, 0 and 80 give two dimensions: 50, then 80 starting at 50.
                                dext = (p2.VertexList[2, 1] - p2.VertexList[1, 1]);
                                if (dext > 0)
                                {
                                    qd = new double[] { qp[0], qp[1] + scale * dext };
                                    pq1 = new double[] { bnd[2] + dist_quote * scale, qd[1] };
                                    dim = blkTabPiastre.AddDimRotated(qp, qd, pq1, PI / 2.0);
                                    dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                    dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                                    qp = new double[] { qd[0], qd[1] };
                                }
                                dext = (p2.VertexList[3, 1] - p2.VertexList[2, 1]);
                                if (dext > 0)
                                {
                                    qd = new double[] { qp[0], qp[1] + scale * dext };
                                    pq1 = new double[] { bnd[2] + dist_quote * scale, qd[1] };
                                    dim = blkTabPiastre.AddDimRotated(qp, qd, pq1, PI / 2.0);
                                    dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                    dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                                    qp = new double[] { qd[0], qd[1] };
                                }
                                dext = (p2.VertexList[4, 1] - p2.VertexList[3, 1]);
                                if (dext > 0)
                                {
                                    qd = new double[] { qp[0], qp[1] + scale * dext };
                                    pq1 = new double[] { bnd[2] + dist_quote * scale, qd[1] };
                                    dim = blkTabPiastre.AddDimRotated(qp, qd, pq1, PI / 2.0);
                                    dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                    dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                                    qp = new double[] { qd[0], qd[1] };
                                }
                            }
                        }
                        // The stiffeners and their copies are repeated in the table at their
                        // offsets from the front view.
                        if (aletta != null && (System.Math.Abs(irg_tipo) == 1))
                        {
                            // alette di irrigidimento
                            pb = new double[2] { (aletta.Pins[0] - aletta.s / 2.0) * scale, aletta.Pins[2] * scale };
                            rect = blkTabPiastre.AddRect(pb, aletta.s, aletta.h);
                            rect.LayerName = aletta.layername;
                            kCols = (int)aletta.simmetria[0];
                            dext = aletta.simmetria[3];
                            for (j = 0; j < kCols; j++)
                            {
                                pb[0] = pb[0] + dext;
                                rect = blkTabPiastre.AddRect(pb, aletta.s, aletta.h);
                                rect.LayerName = aletta.layername;
                            }
                        }

                        //---------------- fig. 2 - pianta piastra di base ------------------------
                        blk1 = VD.ActiveDocument.Blocks.Add("blktemp", P0);
                        // The base plate's plan goes into a fresh "blktemp" block at pt, which
                        // sits at -(Pins[1] + h) so the plate lies below the axis.
                        pt = new double[] { p.Pins[0] * scale, (-p.Pins[1] - p.h) * scale };
                        doppio = blk1.InsertBlock(pt, p.blk2D_name_front, scale, scale, 0);
                        doppio.LayerName = p.layername;
                        doppio.Invalidate();

                        // Configuration 0 with symmetric plates adds a copy turned 180 degrees
                        // about the origin.
                        if ((tipo_config_piastre == 0) && (simmetrico == 1))
                        {
                            doppio = blk1.InsertBlock(pt, p.blk2D_name_front, scale, scale, 0);
                            doppio.LayerName = p.layername;
                            doppio.Rotate(P0, PI);
                            doppio.Invalidate();
                        }

                        // Anchor holes are dimensioned only when the base plate has a drilling.
                        if (p.Forature.Count > 0)
                        {
                            // quote fori tirafondi
                            clForatura foratura = p.Forature[0];
                            // The anchor holes are a grid of tirafondi_numero_X by
                            // tirafondi_numero_Y, stored row by row. Fori[j * kCols] is the first
                            // hole of row j.
                            kCols = anc.tirafondi_numero_X;
                            kRows = anc.tirafondi_numero_Y;

                            // The bottom chain runs dist_quote below the plate, from its left edge
                            // to the first hole, then along the first row, and from the last
                            // first-row hole to the right edge.
                            p0 = new double[] { pt[0], pt[1] - dist_quote * scale };
                            pq2 = new double[2] { foratura.Fori[0].Pin[0] * scale, foratura.Fori[0].Pin[1] * scale };
                            pq2 = new double[2] { pq2[0] + pt[0], pq2[1] + pt[1] };
                            pq1 = new double[2] { pt[0], pq2[1] };
                            dim = blk1.AddDimAligned(pq1, pq2, p0);
                            dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                            dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                            // etichetta foro
                            dext = foratura.d;
                            pq1 = clFunctionsGen.geomPolar(pq2, System.Math.PI / 4.0, dext / 2.0 + 2);
                            pq2 = clFunctionsGen.geomPolar(pq1, System.Math.PI / 4.0, 10);
                            line = blk1.AddLine(pq1, pq2); line.LayerName = Layer_quote;
                            pq1 = new double[] { pq2[0] + 10, pq2[1] };
                            line = blk1.AddLine(pq1, pq2); line.LayerName = Layer_quote;
                            txt = blk1.AddText(Progetto.settings.dxf_symbol_fi + dext.ToString(), pq1, apex_testo2_small); txt.LayerName = Layer_quote;

                            for (j = 1; j < kCols; j++)
                            {
                                // passo orizzontale
                                try
                                {
                                    pq1 = new double[] { foratura.Fori[j].Pin[0] * scale, foratura.Fori[j].Pin[1] * scale };
                                    pq2 = new double[] { foratura.Fori[j - 1].Pin[0] * scale, foratura.Fori[j - 1].Pin[1] * scale };

                                    pq1 = new double[] { pq1[0] + pt[0], pq1[1] + pt[1] };
                                    pq2 = new double[] { pq2[0] + pt[0], pq2[1] + pt[1] };
                                    dim = blk1.AddDimAligned(pq1, pq2, p0);
                                    dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                    dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                                }
                                catch { }
                            }

                            pq2 = new double[] { foratura.Fori[kCols - 1].Pin[0] * scale, foratura.Fori[kCols - 1].Pin[1] * scale };
                            pq2 = new double[] { pq2[0] + pt[0], pq2[1] + pt[1] };
                            pq1 = new double[] { pt[0] + p.b * scale, pq2[1] };
                            dim = blk1.AddDimAligned(pq1, pq2, p0);
                            dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                            dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                            // qd marks the plate's top-left corner. The vertical chain sits
                            // dist_quote to the left.
                            qd = new double[] { pt[0], pt[1] + p.h * scale };
                            p0 = new double[] { qd[0] - dist_quote * scale, qd[1] };
                            // For configuration 2 the top reference drops to mid-plate, less half
                            // the beam width and the attachment plate thickness. For example, h =
                            // 400, t.b = 200 and s = 10 give 90.
                            if (tipo_config_piastre == 2)
                            {
                                qd = new double[] { pt[0], pt[1] + (0.5 * p.h - t.b / 2.0 - p2.s) * scale };
                            }
                            pq2 = new double[] { foratura.Fori[0].Pin[0] * scale, foratura.Fori[0].Pin[1] * scale };
                            pq2 = new double[] { pq2[0] + pt[0], pq2[1] + pt[1] };
                            pq1 = new double[] { pq2[0], pt[1] };
                            dim = blk1.AddDimAligned(pq1, pq2, p0);
                            dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                            dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                            // The vertical chain runs from the plate's lower edge to the first
                            // hole, between the first holes of consecutive rows, and from the last
                            // row's first hole to qd.
                            for (j = 1; j < kRows; j++)
                            {
                                // passo trasversale
                                try
                                {
                                    pq1 = new double[] { foratura.Fori[j * kCols].Pin[0] * scale, foratura.Fori[j * kCols].Pin[1] * scale };
                                    pq2 = new double[] { foratura.Fori[(j - 1) * kCols].Pin[0] * scale, foratura.Fori[(j - 1) * kCols].Pin[1] * scale };

                                    pq1 = new double[] { pq1[0] + pt[0], pq1[1] + pt[1] };
                                    pq2 = new double[] { pq2[0] + pt[0], pq2[1] + pt[1] };
                                    dim = blk1.AddDimAligned(pq1, pq2, p0);
                                    dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                    dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                                }
                                catch { }
                            }
                            pq2 = new double[] { foratura.Fori[(kRows - 1) * kCols].Pin[0] * scale, foratura.Fori[(kRows - 1) * kCols].Pin[1] * scale };
                            pq2 = new double[] { pq2[0] + pt[0], pq2[1] + pt[1] };
                            pq1 = new double[] { pq2[0], qd[1] };
                            dim = blk1.AddDimAligned(pq1, pq2, p0);
                            dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                            dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                        }

                        // A second drilling of the base plate has its first hole labelled and
                        // dimensioned horizontally from the plate corner and vertically from the
                        // outline's right edge.
                        if (p.Forature.Count > 1)
                        {
                            clForatura foratura2 = p.Forature[1];
                            kCols = foratura2.Fori.Count;
                            if (kCols > 0)
                            {
                                clForo foro = foratura2.Fori[0];
                                pq2 = new double[] { foro.Pin[0] * scale, foro.Pin[1] * scale };
                                pq2 = new double[] { pq2[0] + pt[0], pq2[1] + pt[1] };
                                dext = foratura2.d;
                                pq1 = clFunctionsGen.geomPolar(pq2, 0.75 * System.Math.PI, dext / 2.0 + 2);
                                p0 = clFunctionsGen.geomPolar(pq1, 0.75 * System.Math.PI, 10);
                                line = blk1.AddLine(pq1, p0); line.LayerName = Layer_quote;
                                pq1 = new double[] { pq2[0] - 2.5 * apex_testo2_small, p0[1] };
                                line = blk1.AddLine(pq1, p0); line.LayerName = Layer_quote;
                                txt = blk1.AddText(Progetto.settings.dxf_symbol_fi + dext.ToString(), pq1, apex_testo2_small); txt.LayerName = Layer_quote;

                                pq1 = new double[] { pt[0], pt[1] };
                                p0 = new double[] { pt[0], pt[1] - 2 * dist_quote * scale };
                                dim = blk1.AddDimRotated(pq1, pq2, p0, 0);
                                dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                                dlen = p.b;
                                if (p.disegna_da_vertici == 1 && p.VertexList != null)
                                {
                                    dlen = clFunctionsGen.Vertex_get_box(p.VertexList)[2];
                                }
                                pq1 = new double[] { pt[0] + dlen * scale, pt[1] };
                                p0 = new double[] { pq1[0] + dist_quote * scale, pt[1] };
                                dim = blk1.AddDimRotated(pq1, pq2, p0, PI / 2.0);
                                dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                            }
                        }

                        // quote sagomatura piastra di base
                        if (p.disegna_da_vertici == 1 && p.VertexList != null)
                        {
                            // The same vertex steps as for the attachment plate are dimensioned on
                            // the base plate's right edge.
                            dlen = p.b;
                            if (p.disegna_da_vertici == 1 && p.VertexList != null)
                            {
                                dlen = clFunctionsGen.Vertex_get_box(p.VertexList)[2];
                            }
                            if (p.VertexList.GetLength(0) > 5 && dlen > p.b)
                            {
                                // quote vertici
                                bnd = (double[])blk1.GetBoundingBox();

                                qp = new double[] { pt[0] + scale * dlen, pt[1] };
                                dext = (p.VertexList[2, 1] - p.VertexList[1, 1]);
                                if (dext > 0)
                                {
                                    qd = new double[] { qp[0], qp[1] + scale * dext };
                                    pq1 = new double[] { bnd[2] + dist_quote * scale, qd[1] };
                                    dim = blk1.AddDimRotated(qp, qd, pq1, PI / 2.0);
                                    dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                    dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                                    qp = new double[] { qd[0], qd[1] };
                                }
                                dext = (p.VertexList[3, 1] - p.VertexList[2, 1]);
                                if (dext > 0)
                                {
                                    qd = new double[] { qp[0], qp[1] + scale * dext };
                                    pq1 = new double[] { bnd[2] + dist_quote * scale, qd[1] };
                                    dim = blk1.AddDimRotated(qp, qd, pq1, PI / 2.0);
                                    dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                    dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                                    qp = new double[] { qd[0], qd[1] };
                                }
                                dext = (p.VertexList[4, 1] - p.VertexList[3, 1]);
                                if (dext > 0)
                                {
                                    qd = new double[] { qp[0], qp[1] + scale * dext };
                                    pq1 = new double[] { bnd[2] + dist_quote * scale, qd[1] };
                                    dim = blk1.AddDimRotated(qp, qd, pq1, PI / 2.0);
                                    dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                                    dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                                    qp = new double[] { qd[0], qd[1] };
                                }
                            }
                        }

                        if (sldtura.esiste == 1 && sldtura.Cordoni.Count > 0)
                        {
                            // indicazione saldatura
                            dext = sldtura.Cordoni[0].L * scale;
                            // The weld symbol is anchored a third of the way along the bead and
                            // 1.5 throat sizes above it, inside the base plate plan.
                            dlen = sldtura.Cordoni[0].a * scale;
                            pq2 = new double[2] { sldtura.Cordoni[0].Pin[0] * scale + dext / 3.0, sldtura.Cordoni[0].Pin[1] * scale + 1.5 * dlen };

                            try
                            {
                                pq2 = new double[] { pt[0] + pq2[0], pt[1] + pq2[1] };

                                // Configuration 0 with symmetric plates moves the symbol past the
                                // beam width, a throat and a plate thickness. Configuration 1 sets
                                // its height to one plate thickness plus a throat plus 1 above pt.
                                if ((tipo_config_piastre == 0) && (simmetrico == 1))
                                {
                                    pq2[1] += (t.b + sldtura.Cordoni[0].a + p2.s) * scale;
                                }

                                if (tipo_config_piastre == 1)
                                {
                                    pq2[1] = pt[1] + (p2.s + sldtura.Cordoni[0].a + 1) * scale;
                                }

                                // The symbol block is built by disegna_saldatura_indicazione and
                                // inserted by name. Any failure is swallowed.
                                doppio = blk1.InsertBlock(pq2, disegna_saldatura_indicazione(sldtura, 0, 10, new double[2] { 30, 30 }, ref VD1).Name, 1, 1, 0);
                                doppio.Invalidate();
                            }
                            catch { }
                        }

                        // piastra di attacco in pianta
                        pb = new double[] { p2.Pins[0] * scale, -p2.Pins[1] * scale };
                        // The attachment plate appears in plan as b by s at its x offset and
                        // mirrored y. Symmetric plates in configurations 0 to 2 add a copy s + t.b
                        // higher.
                        rect = blk1.AddRect(pb, p2.b * scale, p2.s * scale);
                        rect.LayerName = p2.layername;

                        if ((tipo_config_piastre == 0) && (simmetrico == 1))
                        {
                            qp = new double[2] { pb[0], pb[1] + (p2.s + t.b) * scale };
                            rect = blk1.AddRect(qp, p2.b * scale, p2.s * scale);
                            rect.LayerName = p2.layername;
                        }

                        if ((tipo_config_piastre == 1) && (simmetrico == 1))
                        {
                            qp = new double[2] { pb[0], pb[1] + (p2.s + t.b) * scale };
                            rect = blk1.AddRect(qp, p2.b * scale, p2.s * scale);
                            rect.LayerName = p2.layername;
                        }

                        if ((tipo_config_piastre == 2) && (simmetrico == 1))
                        {
                            qp = new double[2] { pb[0], pb[1] + (p2.s + t.b) * scale };
                            rect = blk1.AddRect(qp, p2.b * scale, p2.s * scale);
                            rect.LayerName = p2.layername;
                        }

                        if (p3.esiste == 1)
                        {
                            // contropiastra
                            qp = new double[] { -p3.Pins[0] * scale, -p3.Pins[1] * scale };
                            // The counter-plate in plan uses its mirrored offsets and is drawn s
                            // wide and b tall.
                            rect = blk1.AddRect(qp, p3.s * scale, p3.b * scale);
                            rect.LayerName = p3.layername;
                        }

                        if (aletta != null && (System.Math.Abs(irg_tipo) == 1))
                        {
                            // irrigidimenti
                            pb = new double[2] { (aletta.Pins[0] - aletta.s / 2.0) * scale, (aletta.Pins[1] - aletta.b) * scale };
                            // The stiffeners are drawn in two rows: one ending at Pins[1], one
                            // starting at -Pins[1]. Each row holds the first stiffener plus
                            // simmetria[0] copies at pitch simmetria[3].
                            rect = blk1.AddRect(pb, aletta.s, aletta.b);
                            rect.LayerName = aletta.layername;
                            kCols = (int)aletta.simmetria[0];
                            dext = aletta.simmetria[3];
                            for (j = 0; j < kCols; j++)
                            {
                                pb[0] = pb[0] + dext;
                                rect = blk1.AddRect(pb, aletta.s, aletta.b);
                                rect.LayerName = aletta.layername;
                            }

                            pb = new double[2] { (aletta.Pins[0] - aletta.s / 2.0) * scale, -aletta.Pins[1] * scale };
                            rect = blk1.AddRect(pb, aletta.s, aletta.b);
                            rect.LayerName = aletta.layername;
                            kCols = (int)aletta.simmetria[0];
                            dext = aletta.simmetria[3];
                            for (j = 0; j < kCols; j++)
                            {
                                pb[0] = pb[0] + dext;
                                rect = blk1.AddRect(pb, aletta.s, aletta.b);
                                rect.LayerName = aletta.layername;
                            }
                        }

                        // pq1[0] holds the top of the plan block and pq1[1] the bottom of the
                        // table drawn so far.
                        pq1 = new double[2];
                        bnd = (double[])blk1.GetBoundingBox();
                        pq1[0] = bnd[3];
                        bnd = (double[])blkTabPiastre.GetBoundingBox();
                        pq1[1] = bnd[1];
                        // Places the plan block so its top edge sits dist_quote below the bottom
                        // of the table drawn so far.
                        p0 = new double[2] { 0, pq1[1] - dist_quote - pq1[0] };

                        // For example, a table bottom at -400 and a plan top at 50 give an insert
                        // y of -400 - 30 - 50 = -480, which puts the plan's top at -430.
                        doppio = blkTabPiastre.InsertBlock(p0, blk1.Name, 1, 1, 0);
                        doppio.Invalidate();
                        doppio.Explode(false);
                        blk1.Erase();

                        // fronte piastre
                        blk1 = VD.ActiveDocument.Blocks.Add("blktemp", P0);
                        // The front view of the plates is built in a new "blktemp". The base plate
                        // is h wide and s thick and starts at Pins[1].
                        pt = new double[2] { p.Pins[1] * scale, 0 };
                        // Configuration 0 places the base plate left of the axis.
                        if (tipo_config_piastre == 0)
                        {
                            pt[0] = -p.Pins[1] * scale - p.h * scale;
                        }
                        rect = blk1.AddRect(pt, p.h * scale, p.s * scale);
                        rect.LayerName = p.layername;
                        if ((tipo_config_piastre == 0) && (simmetrico == 1))
                        {
                            qp = new double[2] { p.Pins[1] * scale, pt[1] };
                            rect = blk1.AddRect(qp, p.h * scale, p.s * scale);
                            rect.LayerName = p.layername;
                        }

                        // The attachment plate's front position depends on the configuration:
                        // centred for 4, mirrored to negative x for 0, and shifted left by its
                        // thickness for 1 and 2.
                        pb = new double[] { p2.Pins[1] * scale, p2.Pins[2] * scale };
                        if (tipo_config_piastre == 4)
                        {
                            pb[0] = (p2.Pins[1] - p2.s / 2.0) * scale;
                        }

                        if (tipo_config_piastre == 0)
                        {
                            pb = new double[] { -p2.Pins[1] * scale, p2.Pins[2] * scale };
                        }
                        if ((tipo_config_piastre == 1) || (tipo_config_piastre == 2)) { pb[0] -= p2.s * scale; }
                        rect = blk1.AddRect(pb, p2.s * scale, p2.h * scale);
                        rect.LayerName = p.layername;

                        // Symmetric plates in configuration 0 add a copy ending at Pins[1].
                        if ((tipo_config_piastre == 0) && (simmetrico == 1))
                        {
                            qp = new double[2] { (p2.Pins[1] - p2.s) * scale, pb[1] };
                            rect = blk1.AddRect(qp, p2.s * scale, p2.h * scale);
                            rect.LayerName = p.layername;
                        }

                        // For configurations 1 and 2, a symmetric copy sits the beam width plus
                        // one thickness left of the first plate.
                        if ((tipo_config_piastre == 1) || (tipo_config_piastre == 2))
                        {
                            if (simmetrico == 1)
                            {
                                qp = new double[2] { pb[0] - t.b * scale - p2.s * scale, pb[1] };
                                rect = blk1.AddRect(qp, p2.s * scale, p2.h * scale);
                                rect.LayerName = p.layername;
                            }
                        }

                        // The counter-plate is drawn at its mirrored y offset, b wide and h tall.
                        if (p3.esiste == 1)
                        {
                            // contropiastra
                            qp = new double[] { -p3.Pins[1] * scale, p3.Pins[2] * scale };
                            rect = blk1.AddRect(qp, p3.b * scale, p3.h * scale);
                            rect.LayerName = p3.layername;
                        }

                        // quota larghezza piastra di base
                        pw = new double[] { pt[0] + p.h * scale, pt[1] };
                        // The base plate width is dimensioned dist_quote below the front view.
                        p0 = new double[] { pt[0], pt[1] - dist_quote };
                        dim = blk1.AddDimAligned(pt, pw, p0);
                        dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                        dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                        // For configuration 4, two dimensions above the plates run from each base
                        // plate edge to the attachment plate's mid-thickness.
                        if (tipo_config_piastre == 4)
                        {
                            // quote orizzontali
                            pq1 = new double[] { pt[0], pt[1] + (p2.h + p2.s) * scale };
                            pq2 = new double[] { pb[0] + 0.5 * p2.s * scale, pq1[1] };
                            p0 = new double[] { pq1[0], pq1[1] + dist_quote * scale };
                            dim = blk1.AddDimAligned(pq1, pq2, p0);
                            dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                            dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                            pq1 = new double[] { pq1[0] + p.h * scale, pq1[1] };

                            dim = blk1.AddDimAligned(pq1, pq2, p0);
                            dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                            dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                        }

                        // For configuration 2, the dimensions run from each base plate edge to the
                        // nearer attachment plate face.
                        if (tipo_config_piastre == 2)
                        {
                            // quote orizzontali
                            pq1 = new double[] { pt[0], pt[1] + (p2.h + p2.s) * scale };
                            pq2 = new double[] { -p2.Pins[1] * scale, pq1[1] };
                            p0 = new double[] { pq1[0], pq1[1] + dist_quote * scale };
                            dim = blk1.AddDimAligned(pq1, pq2, p0);
                            dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                            dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                            pq1 = new double[] { pt[0] + p.h * scale, pq1[1] };
                            pq2 = new double[] { p2.Pins[1] * scale, pq1[1] };
                            p0 = new double[] { pq1[0], pq1[1] + dist_quote * scale };

                            dim = blk1.AddDimAligned(pq1, pq2, p0);
                            dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                            dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                        }
                        if (simmetrico == 1)
                        {
                            // Symmetric plates get a dimension of the beam width, centred on the
                            // block's Pins[1], above the plates.
                            pq1 = new double[] { (bp.Pins[1] - t.b / 2.0) * scale, pt[1] + (p2.h + p2.s) * scale };
                            pq2 = new double[] { pq1[0] + t.b * scale, pq1[1] };
                            p0 = new double[] { pq1[0], pq1[1] + dist_quote };
                            dim = blk1.AddDimAligned(pq1, pq2, p0);
                            dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                            dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();
                        }

                        // In the front view, the stiffener outlines are drawn as stored and
                        // mirrored, as in section A-A.
                        if (aletta != null && (System.Math.Abs(irg_tipo) == 1))
                        {
                            // irrigidimenti
                            p0[0] = -aletta.Pins[1]; p0[1] = aletta.Pins[2];
                            pline1 = blk1.AddPolyLine(aletta.VertexList);
                            pline1.LayerName = aletta.layername;
                            pline1.Move(P0, p0);

                            vertix = new double[aletta.VertexList.GetLength(0), 2];
                            for (j = 0; j < vertix.GetLength(0); j++)
                            {
                                vertix[j, 0] = -aletta.VertexList[j, 0];
                                vertix[j, 1] = aletta.VertexList[j, 1];
                            }
                            p0[0] = aletta.Pins[1]; p0[1] = aletta.Pins[2];

                            pline1 = blk1.AddPolyLine(vertix);
                            pline1.LayerName = aletta.layername;
                            pline1.Move(P0, p0);
                        }
                        // pq1[0] is the front view's left edge and pq1[1] the table's right edge.
                        pq1 = new double[2];
                        pw = (double[])blk1.GetBoundingBox();
                        pq1[0] = pw[0];
                        pq2 = (double[])blkTabPiastre.GetBoundingBox();
                        pq1[1] = pq2[2];

                        // Places the front view dist_quote to the right of the table drawn so far,
                        // with both left/right edges taken from bounding boxes.
                        p0 = new double[] { pq1[1] + dist_quote - pq1[0], 0 };

                        // For example, a table right edge of 600 and a view left edge of -250 give
                        // an insert x of 600 + 30 + 250 = 880, so the view's left edge lands at
                        // 630.
                        doppio = blkTabPiastre.InsertBlock(p0, blk1.Name, 1, 1, 0);
                        doppio.Invalidate();
                        doppio.Explode(false);
                        blk1.Erase();

                        // descrizione piastre
                        pq1 = new double[] { p0[0] + pw[0], p0[1] + pw[1] - dist_tab };
                        // pw still holds the front view's bounding box and p0 its insert offset.
                        // The notes therefore start at the view's lower-left corner, dist_tab
                        // lower, and 1.5 text heights further down.
                        qp[0] = pq1[0];
                        qp[1] = pq1[1] - 1.5 * txt_tab_h;
                        p0 = new double[] { qp[0], qp[1] };

                        // Each note line moves 1.5 table text heights down: attachment plate, base
                        // plate, counter-plate, stiffeners, steel, then the weld lines.
                        ss = "piastra attacco spessore s = " + p2.s.ToString() + " mm";
                        txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;
                        p0[1] -= 1.5 * txt_tab_h; ss = "piastra base spessore s = " + p.s.ToString() + " mm";
                        txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;

                        if (p3.esiste == 1)
                        {
                            p0[1] -= 1.5 * txt_tab_h; ss = "piastra di contrasto spessore s = " + p3.s.ToString() + " mm";
                            txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;
                        }

                        if (aletta != null && (System.Math.Abs(irg_tipo) == 1))
                        {
                            p0[1] -= 1.5 * txt_tab_h; ss = "alette di irrigidimento vertic. s = " + aletta.s.ToString() + " mm";
                            txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;
                            p0[1] -= 1.5 * txt_tab_h; ss = "     - b = " + aletta.b.ToString("0") + " mm ; h = " + aletta.h.ToString("0") + " mm ";
                            txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;
                            p0[1] -= 1.5 * txt_tab_h; ss = "     - 2 x lato esterne";
                            // irg_tipo -1 lists the count per side (copies plus one) and the
                            // pitch. Otherwise the text states two outer stiffeners.
                            if (irg_tipo == -1) { ss = "     - n. " + ((int)aletta.simmetria[0] + 1).ToString() + " x lato - passo " + aletta.simmetria[3].ToString("0") + " mm"; }
                            txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;
                        }

                        // The steel line takes the class name from the plate block's steel by
                        // class index.
                        p0[1] -= 1.5 * txt_tab_h; ss = bp.acciaio_piastre.classi[bp.acciaio_piastre.classe];
                        // Steel class 5 uses the free-text class name.
                        if (bp.acciaio_piastre.classe == 5) { ss = bp.acciaio_piastre.classe_esplicita; }
                        ss = "acciaio piastre " + ss;

                        txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;

                        // ss_fillet keeps the first bead's throat size for the throat line.
                        if (sldtura.esiste == 1)
                        {
                            if (sldtura.Cordoni.Count > 0)
                            {
                                ss_fillet = sldtura.Cordoni[0].a;
                            }
                            // The weld type name comes from the weld's type list. Type 0 with one
                            // or two beads is replaced by the single or double fillet text.
                            ss = "saldature tipo : " + sldtura.tipi[sldtura.tipo];
                            if ((sldtura.tipo == 0) && (sldtura.numero_cordoni == 1))
                            {
                                ss = "saldature tipo : cordone d'angolo (semplice)";
                            }
                            if ((sldtura.tipo == 0) && (sldtura.numero_cordoni == 2)) { ss = "saldature tipo : doppio cordone d'angolo"; }
                            p0[1] -= 1.5 * txt_tab_h;
                            txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;

                            ss = "   - acciaio " + sldtura.acciaio.classi[sldtura.acciaio.classe];
                            // A weld steel class whose name starts with "espli" is replaced by the
                            // explicit text.
                            if (sldtura.acciaio.classi[sldtura.acciaio.classe].StartsWith("espli"))
                            {
                                ss = "   - acciaio " + sldtura.acciaio.classe_esplicita;
                            }

                            p0[1] -= 1.5 * txt_tab_h;
                            txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;
                            // Type 0 welds add the throat and the first bead's length.
                            if (sldtura.tipo == 0)
                            {
                                p0[1] -= 1.5 * txt_tab_h; ss = "   - prof. gola wa = " + ss_fillet.ToString() + " mm";
                                txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;
                                ss = "   - lunghezza L = " + sldtura.Cordoni[0].L.ToString() + " mm";
                                p0[1] -= 1.5 * txt_tab_h; txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;
                            }
                        }
                        else
                        {
                            // Without a weld, the table states the full-penetration note instead.
                            p0[1] -= 1.5 * txt_tab_h; ss = "   dove non specificato le saldature sono da intendersi a completa penetrazione ";
                            txt = blkTabPiastre.AddText(ss, p0, txt_tab_h); txt.LayerName = Layer_testi;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // The title goes 10 above the table, and a frame 20 outside its final bounding
                    // box.
                    bnd = (double[])blkTabPiastre.GetBoundingBox();
                    p0 = new double[] { bnd[0], bnd[3] + 10 };
                    txt = blkTabPiastre.AddText("Tabella piastre", p0, apex_testo2); txt.LayerName = Layer_testi;
                    bnd = (double[])blkTabPiastre.GetBoundingBox();
                    p0 = new double[] { bnd[0] - 20, bnd[1] - 20 };
                    dext = bnd[2] - bnd[0] + 40;
                    dlen = bnd[3] - bnd[1] + 40;
                    rect = blkTabPiastre.AddRect(p0, dext, dlen);
                    rect.LayerName = Layer_linee_costruzione;
                }
                // When the table exists and there is an extra support element, a box describing
                // the element is built and hung under the table.
                if (blkTabPiastre != null && extra_spess_appoggio > 0)
                {
                    // elemento di appoggio
                    blk1 = VD.ActiveDocument.Blocks.Add("blktemp", P0);

                    p0 = new double[2];
                    // The element's face is drawn with its plate size rounded to whole mm, with
                    // its width dimensioned below and its height to the left.
                    rect = blk1.AddRect(p0, System.Math.Round(aletta1.b) * scale, System.Math.Round(aletta1.h) * scale);
                    rect.LayerName = p.layername;
                    rect.PenColor.StringValue = legno_bkcolor;
                    pt = new double[] { p0[0] + rect.Width, p0[1] };
                    pb = new double[] { p0[0], p0[1] + rect.Height };
                    pw = new double[] { pt[0], p0[1] - dist_quote };
                    dim = blk1.AddDimAligned(p0, pt, pw); dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                    dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                    pw = new double[] { p0[0] - dist_quote, p0[1] };
                    dim = blk1.AddDimAligned(p0, pb, pw); dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                    dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                    // A second rectangle, 50 to the right, shows the thickness by the same height,
                    // with the thickness dimensioned below.
                    p0 = new double[] { pt[0] + 50, p0[1] };
                    rect = blk1.AddRect(p0, extra_spess_appoggio * scale, System.Math.Round(aletta1.h) * scale);
                    rect.LayerName = p.layername;
                    rect.PenColor.StringValue = legno_bkcolor;
                    pt = new double[] { p0[0] + rect.Width, p0[1] };
                    pw = new double[] { pt[0], p0[1] - dist_quote };
                    dim = blk1.AddDimAligned(p0, pt, pw); dim.StyleName = DimStyle2.StyleName; dim.LayerName = Layer_quote;
                    dim.dimText = System.Math.Round(dim.DimLength / scale, 0).ToString();

                    bnd = (double[])blk1.GetBoundingBox();
                    // The texts start 50 right of the drawings and one title height below their
                    // top. They give the title, the description, the rounded size and the
                    // thickness.
                    p0 = new double[] { bnd[2] + 50, bnd[3] - apex_testo2 };
                    ss = "ELEMENTO DI APPOGGIO";
                    txt = blk1.AddText(ss, p0, apex_testo2); txt.LayerName = Layer_testi;
                    p0[1] -= 2 * apex_testo2;
                    ss = extra_appoggio_descr;
                    txt = blk1.AddText(ss, p0, apex_testo2_mid); txt.LayerName = Layer_testi;
                    p0[1] -= 2 * apex_testo2_mid;
                    ss = "dim. : " + System.Math.Round(aletta1.b).ToString() + " x " + System.Math.Round(aletta1.h).ToString() + " mm";
                    txt = blk1.AddText(ss, p0, apex_testo2_mid); txt.LayerName = Layer_testi;
                    p0[1] -= 1.5 * apex_testo2_mid;
                    ss = "s = " + extra_spess_appoggio.ToString() + " mm";
                    txt = blk1.AddText(ss, p0, apex_testo2_mid); txt.LayerName = Layer_testi;
                    p0[1] -= 1.5 * apex_testo2_mid;
                    // Configuration 1 adds a line about holes for the anchor heads.
                    if (tipo_config_piastre == 1)
                    {
                        ss = "prevedere forature per alloggiamento teste ancoraggi ";
                        txt = blk1.AddText(ss, p0, apex_testo2_mid); txt.LayerName = Layer_testi;
                        p0[1] -= 1.5 * apex_testo2_mid;
                    }

                    bnd = (double[])blk1.GetBoundingBox();
                    p0 = new double[2] { bnd[0] - 20, bnd[1] - 20 };
                    dext = bnd[2] - bnd[0] + 40;
                    dlen = bnd[3] - bnd[1] + 40;
                    rect = blk1.AddRect(p0, dext, dlen);
                    rect.LayerName = Layer_linee_costruzione;

                    bnd = (double[])blk1.GetBoundingBox();
                    pt = (double[])blkTabPiastre.GetBoundingBox();
                    // The box is placed under the table, left edges aligned and 50 below it, then
                    // exploded into the table and its block erased.
                    p0 = new double[] { pt[0] - bnd[0], pt[1] - bnd[3] - 50 };
                    doppio = blkTabPiastre.InsertBlock(p0, blk1.Name, 1, 1, 0);
                    doppio.Invalidate();
                    doppio.Explode(false);
                    blk1.Erase();
                }
            }

            // ---------------------------------------
            // inserimento viste nel disegno
            // ---------------------------------------
            double[] bndVyz = (double[])blk_Vyz.GetBoundingBox();
            // The plan is inserted at the origin of VD1 and exploded. Its right edge then fixes
            // where the section goes.
            pt = new double[3];
            doppio = VD1.ActiveDocument.Entities.InsertBlock(pt, blk_Vyz.Name, 1, 1, 0);
            doppio.Invalidate();
            doppio.Explode(false);
            // The section is placed 100 to the right of the plan's right edge.
            pb = new double[] { pt[0] + bndVyz[2], 0 };

            double[] bndVxz = (double[])blk_Vxz.GetBoundingBox();
            // bndVxz is read before the title is added, so the title does not shift the section's
            // placement.
            p0 = new double[] { bndVxz[0], bndVxz[3] + 5 };
            txt = blk_Vxz.AddText("Sez. A-A", p0, apex_testo); txt.LayerName = Layer_linee_costruzione;
            // For example, a plan right edge of 1200 and a section left edge of -300 give an
            // insert x of 1600, which puts the section's left edge at 1300.
            p0[0] = pb[0] - bndVxz[0] + 100;
            p0[1] = 0;

            doppio = VD1.ActiveDocument.Entities.InsertBlock(p0, blk_Vxz.Name, 1, 1, 0);
            doppio.Invalidate();
            doppio.Explode(false);
            // The extents of the whole VD1 document, now holding both views, give the corner from
            // which the tables are laid out.
            bnd = (double[])VD1.ActiveDocument.GetBoundExtends();
            // The tables go in order left to right, starting dist_tab below the drawing's
            // bottom-left corner. After each table, pt advances by that table's width plus
            // dist_tab.
            side = "bot";
            // For example, extents starting at (-200, -800) and a first table box of (0, -300,
            // 500, 0) place the table at (-200, -900). The next table then starts at x = -200 +
            // 100 + 500 = 400.
            pt = new double[2] { bnd[0], bnd[1] };
            if (side == "dx") { pt = new double[2] { bnd[2], bnd[3] }; }

            // tabelle
            if (chkTabConn.Checked && blkTabAncoraggi != null)
            {
                // The anchor table is built from lists holding only this anchoring block and its
                // anchor.
                List<clTirafondo> lts = new List<clTirafondo>();
                lts.Add(tirafondo);
                List<clBloccoAncoraggio> lb = new List<clBloccoAncoraggio>();
                lb.Add(anc);
                blk1 = disegna_tabella_ancoraggi(lb, lts, ref VD1);
                if (blk1 != null)
                {
                    bnd = (double[])blkTabAncoraggi.GetBoundingBox();
                    pb = new double[] { bnd[0], bnd[1] };
                    if (side == "dx")
                    {
                        pb = new double[] { bnd[2], bnd[3] };
                    }
                    // The anchor table hangs under the connector table, left edges aligned and
                    // dist_tab below it. With "dx" it goes to the right instead.
                    bnd = (double[])blk1.GetBoundingBox();
                    if (side == "dx")
                    {
                        pb = new double[] { pb[0] - bnd[0] + dist_tab, pb[1] - bnd[3] };
                    }
                    else
                    {
                        pb = new double[] { pb[0] - bnd[0], pb[1] - bnd[3] - dist_tab };
                    }
                    doppio = blkTabAncoraggi.InsertBlock(pb, blk1.Name, 1, 1, 0);
                    doppio.Invalidate();
                    doppio.Explode(false);
                }

                bnd = (double[])blkTabAncoraggi.GetBoundingBox();
                // Each table's top-left corner goes to pt, dist_tab below it for the bottom row or
                // dist_tab right of it for the right-hand stack.
                pb = new double[] { pt[0] - bnd[0], pt[1] - bnd[3] - dist_tab };
                if (side == "dx")
                {
                    pb = new double[] { pt[0] - bnd[0] + dist_tab, pt[1] - bnd[3] };
                }
                doppio = VD1.ActiveDocument.Entities.InsertBlock(pb, blkTabAncoraggi.Name, 1, 1, 0);
                doppio.Invalidate();
                doppio.Explode(false);

                if (side == "dx")
                {
                    pt[1] = pb[1] - dist_tab + bnd[1];
                }
                if (side == "bot")
                {
                    // In the bottom row, pt moves to the placed table's right edge plus dist_tab,
                    // so the next table starts after it.
                    pt[0] = pb[0] + dist_tab + bnd[2];
                }
            }
            if (chkTabTravi.Checked && blkTabTravi != null)
            {
                bnd = (double[])blkTabTravi.GetBoundingBox();
                pb = new double[] { pt[0] - bnd[0], pt[1] - bnd[3] - dist_tab };
                if (side == "dx")
                {
                    pb = new double[] { pt[0] - bnd[0] + dist_tab, pt[1] - bnd[3] };
                }
                doppio = VD1.ActiveDocument.Entities.InsertBlock(pb, blkTabTravi.Name, 1, 1, 0);
                doppio.Invalidate();
                doppio.Explode(false);

                if (side == "dx")
                {
                    pt[1] = pb[1] - dist_tab + bnd[1];
                }
                if (side == "bot")
                {
                    pt[0] = pb[0] + dist_tab + bnd[2];
                }
            }
            if (chkTabPiastre.Checked && blkTabPiastre != null)
            {
                bnd = (double[])blkTabPiastre.GetBoundingBox();
                pb = new double[] { pt[0] - bnd[0], pt[1] - bnd[3] - dist_tab };
                if (side == "dx")
                {
                    pb = new double[] { pt[0] - bnd[0] + dist_tab, pt[1] - bnd[3] };
                }
                doppio = VD1.ActiveDocument.Entities.InsertBlock(pb, blkTabPiastre.Name, 1, 1, 0);
                doppio.Invalidate();
                doppio.Explode(false);

                if (side == "dx")
                {
                    pt[1] = pb[1] - dist_tab + bnd[1];
                }
                if (side == "bot")
                {
                    pt[0] = pb[0] + dist_tab + bnd[2];
                }
            }

            // The 2D drawing is left as exploded entities, and the joint's explode flag is reset.
            unione.explode2D = 0;

            // The view is zoomed with the "E" option only when tsbNoZoom2D_U is unchecked.
            if (!tsbNoZoom2D_U.Checked)
            {
                VD1.CommandAction.Zoom("E", "", "");
            }
            // The report is appended, not replaced, so earlier text in the box remains.
            RTB_report.Text += "REPORT" + "\n\n";
            // Each message in the shared report list goes on its own line after the "REPORT"
            // heading.
            foreach (string msg in report)
            {
                RTB_report.Text += msg + "\n";
            }
        }
    }
}
