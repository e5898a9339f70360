/*
 * Builds a VDPro block in the active document of VD that draws a trave in elevation: a rectangle
 * rotated by Rx, support symbols, optional support reactions, chained dimensions and one of three
 * diagrams chosen by carico_solaio_visualizza[0] (0 load schema read from a file, 1 sollecitazioni
 * block, 2 displacement block). For mode 0 it also draws a cross-section rotated by Rz with a
 * resultant force arrow, then description texts and a title. Helper drawings come from other
 * disegna_blk_ methods as temporary blocks that are inserted, exploded and erased once their
 * entities are copied in. sErrore holds the current stage, so the error message names where a
 * failure happened.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VDProLib5;

namespace ixraVel
{
    partial class clFunctionDisegna
    {
        /// <summary>
        /// Returns the block named blkname (or a default name), an empty block when trave is null,
        /// or null after showing a message box on error. trave is passed by ref; its
        /// SezXlam.primo_strato_verticale is flipped and flipped back while the cross-section is
        /// drawn. If no dimension style name is given, the best matching style in the document is
        /// picked.
        /// </summary>
        public static vdBlock disegna_blk_trave_carichi_solaio(ref clTrave trave, clSolaioLegno solaio, string blkname, int direzione, int disposizione, bool btesti, double Htext, bool bquota, bool bdescrizioni, string descrizioni, bool briquadro, ref AxVDProLib5.AxVDPro VD, string DimStyleName)
        {
            // Stage label set before each section and shown in the catch message.
            string sErrore = "";
            vdBlock blk = null;
            // Each entry is {position along the axis, width, offset}: two bare ends for schema 0,
            // one point for schema 1, and one per support {x, L, s} for schemas above 1.
            List<double[]> List_diesis = new List<double[]>();
            List<clCarico> List_reazioni_vincolari = null;
            try
            {
                double[] pt0 = new double[3];
                // An empty name falls back to a fixed temporary name, and any block with that name
                // is removed, so every call rebuilds the block from scratch.
                if (blkname == "") blkname = "blk_Tsol_tmp";
                blk = VD.ActiveDocument.Blocks.FindName(blkname);
                if (blk != null) VD.ActiveDocument.Blocks.RemoveItem(blk);
                blk = VD.ActiveDocument.Blocks.Add(blkname, pt0);
                // A null trave still yields the freshly created, empty block rather than null.
                if (trave == null)
                {
                    return blk;
                }
                vdBlock blk1 = null;
                vdInsert ins = null;
                vdLine lin1 = null, lin2 = null;
                vdRect rec = null;
                vdText testo = null;
                vdDimension quo1 = null;
                double[] pt = new double[3], pt1 = new double[3], pt2 = new double[3], bb = new double[4];
                int ivett = 0;
                double quota = 0, ytot = 0;
                double hArrow = frmMain.Progetto.settings.dxf_text_H1_main;
                // A zero text height falls back to the main text height from the project settings.
                if (Htext == 0) Htext = hArrow;
                // setto i blocchi dei vincoli
                vdBlock blkv0 = disegna_blk_vincolo(1, 0, 0.0, 1.0, "", "", ref VD);
                vdBlock blkv1 = disegna_blk_vincolo(0, 0, 0.0, 1.0, "", "", ref VD);
                quota = 0;
                // With no style given, the style with the largest text height among those whose
                // name contains "cm" wins; because the test is >=, a later style with an equal
                // height replaces an earlier one.
                if (DimStyleName == "")
                {
                    foreach (vdDimstyle stile in VD.ActiveDocument.DimStyles)
                    {
                        if (stile.StyleName.Contains("cm") &&
                            stile.TextHeight >= quota)
                        {
                            DimStyleName = stile.StyleName;
                            quota = stile.TextHeight;
                        }
                    }
                }
                if (DimStyleName == "" && DimStyle != null) DimStyleName = DimStyle.StyleName;
                vdDimstyle dimstyle = VD.ActiveDocument.DimStyles.FindName(DimStyleName);
                // Fallback order: the found style, then DimStyle2, then the first style in the
                // document; the name is then looked up again.
                if (dimstyle == null && DimStyle2 != null) DimStyleName = DimStyle2.StyleName;
                if (dimstyle == null && DimStyle2 == null) DimStyleName = VD.ActiveDocument.DimStyles[0].StyleName;
                dimstyle = VD.ActiveDocument.DimStyles.FindName(DimStyleName);
                // This writes to the document's style object, so every dimension using a "cm"
                // style gets text height 50, not only the ones in this block.
                if (DimStyleName.Contains("cm")) dimstyle.TextHeight = 50;
                if (DimDist <= 0) DimDist = 2 * dimstyle.TextHeight;
                // Dimension lines sit two text heights away, e.g. 100 for a text height of 50.
                DimDist = 2 * dimstyle.TextHeight;
                double dc = 100;
                // The stored angles are in degrees and are turned into radians for the geometry
                // helpers.
                double Rx = trave.carico_solaio_Rx_glob * Math.PI / 180;
                double Rz = trave.carico_solaio_Rz * Math.PI / 180;
                double ytotblocco = 0;
                // ytotblocco becomes the taller bounding-box height of the two support symbols; it
                // is multiplied by trave.h further down because the symbols are inserted at scale
                // h.
                if (blkv0 != null)
                {
                    bb = (double[])blkv0.GetBoundingBox();
                    ytotblocco = bb[3] - bb[1];
                }
                if (blkv1 != null)
                {
                    bb = (double[])blkv1.GetBoundingBox();
                    ytotblocco = Math.Max(bb[3] - bb[1], ytotblocco);
                }
                // Schema 1 draws its single symbol on the axis, so no room below the trave is
                // reserved.
                if (trave.schema_carichi == 1) ytotblocco = 0;
                // Reactions are only fetched in view mode 3; for other modes the list stays null
                // and no reaction text is written.
                if (trave.carico_solaio_visualizza[0] == 3)
                    List_reazioni_vincolari = trave.get_data_reazioni_vincolari(-1, -1);
                sErrore = "definizione geometria";
                // Element 0 is the total drawn length; the next elements are the segment lengths
                // used for the chained dimensions. A null or empty list leaves the block with
                // nothing drawn.
                List<double> List_L_tv = trave.L_tot_carico_solaio();
                if (List_L_tv == null) return blk;
                if (List_L_tv.Count < 1) return blk;
                double Ltrave = List_L_tv[0];
                double[] pt_start = new double[2];
                // Overhangs come from carico_solaio_sbalzi for schema 0 and from Appoggi for
                // schemas above 1; schema 1 and non-positive values keep them at 0.
                double sbalzo_sx = 0, sbalzo_dx= 0;
                if (trave.schema_carichi == 0 && trave.carico_solaio_sbalzi[0] > 0)
                    sbalzo_sx = trave.carico_solaio_sbalzi[0];
                if (trave.schema_carichi > 1 && trave.Appoggi != null && trave.Appoggi.sbalzo_sx > 0)
                    sbalzo_sx = trave.Appoggi.sbalzo_sx;
                if (trave.schema_carichi == 0 && trave.carico_solaio_sbalzi[1] > 0)
                    sbalzo_dx = trave.carico_solaio_sbalzi[1];
                if (trave.schema_carichi > 1 && trave.Appoggi != null && trave.Appoggi.sbalzo_dx > 0)
                    sbalzo_dx = trave.Appoggi.sbalzo_dx;
                // The rectangle starts at the origin and is moved left by the left overhang, so x
                // = 0 stays at the first support; the rotation is about pt_start after the move.
                rec = blk.AddRect(pt_start, Ltrave, trave.h);
                rec.LayerName = trave.layername;
                if (sbalzo_sx > 0)
                {
                    rec.Move(pt0, Arr(-sbalzo_sx, 0));
                }
                if (Rx != 0) rec.Rotate(pt_start, Rx);
                // pt_end is the end of the unshifted axis and, with pt_start, defines the line the
                // angle dimension is measured from.
                double[] pt_end = clFunctionsGen.geomPolar(pt_start, Rx, Ltrave);
                // Insertion point after move and rotation; later diagrams and the XLam section are
                // placed relative to it.
                double[] pt_ref = (double[])rec.InsertionPoint;
                // disegna sezione XLam
                if (trave.tipo == 2 && trave.SezXlam != null)
                {
                    vdBlock bl = disegna_blk_sezione_XLam(trave.SezXlam, "", Ltrave, 0, "", false, false, "", ref VD);
                    if (bl != null)
                    {
                        ins = blk.InsertBlock(pt_ref, bl.Name, 1, 1, Rx);
                        ins.Invalidate();
                        ins.Explode(false);
                        bl.Erase();
                    }
                }
                // ytot accumulates the height used above the trave so the cross-section can be
                // placed above everything else.
                ytot = ytot +  trave.h;
                sErrore = "definizione vincoli";
                // crea pt di riferimento
                if (trave.schema_carichi == 0)
                {
                    List_diesis.Add(new double[3]);
                    List_diesis.Add(new double[3] { Ltrave, 0, 0 });
                }
                // pattino per appoggio elastico
                if (trave.schema_carichi == 1)
                {
                    // Schema 1 replaces blkv0 with another symbol, placed at
                    // carico_solaio_sbalzi[0].
                    blkv0 = disegna_blk_vincolo(2, 0, 0.0, 1.0, "", "", ref VD);
                    List_diesis.Add(new double[3] { trave.carico_solaio_sbalzi[0], 0, 0 });
                }

                // per travi multiappoggi
                if (trave.schema_carichi > 1 && trave.Appoggi != null)
                {
                    foreach (clAppoggio app in trave.Appoggi.Appoggi)
                    {
                        List_diesis.Add(new double[3] { app.x, app.L, app.s });
                    }
                }
                // punti 3d per riferimento appoggio 
                List<clNodo3D> List_nodi3D = null;
                if (trave.Appoggi != null)
                    List_nodi3D = trave.Appoggi.get_List_nodi3D(Rx);
                // indice del nodo 3D dell' appoggio corrente
                int indice_ultimo_appoggio=-1;
                string nome_blocco = "";
                // indice dell' appoggio corrente
                int n = -1;
                // When the first 3D node is free, the index starts at 0, so the first loop
                // increment gives 1 and supports map to nodes from index 1 onward; otherwise the
                // first support maps to node 0.
                if( List_nodi3D != null && List_nodi3D.Count > 0 && List_nodi3D[0].libero())
                {  
                    indice_ultimo_appoggio++;
                }
                string sDati_da_schema = "";
                // Caption for the reaction texts: visualizza[2] = 1 names a combination, 0 a
                // condition, with the condition description appended only when visualizza[3] is a
                // valid index.
                if (trave.carico_solaio_visualizza[2] == 1)
                {
                    //combo
                    sDati_da_schema = sDati_da_schema + "combinazione n. " +
                        trave.carico_solaio_visualizza[3].ToString();
                }
                if (trave.carico_solaio_visualizza[2] == 0)
                {
                    sDati_da_schema = sDati_da_schema + "condizione n. " +
                        trave.carico_solaio_visualizza[3].ToString();
                    List<string> List_descr_condizioni = trave.Carico_solaio.carichi_solaio_List_descr(1);
                    if (trave.carico_solaio_visualizza[3] < List_descr_condizioni.Count &&
                        trave.carico_solaio_visualizza[3] >= 0)
                        sDati_da_schema += " (" + List_descr_condizioni[trave.carico_solaio_visualizza[3]] + ")";
                }
                // Symbols are inserted at scale trave.h, so their height scales by the same
                // factor.
                ytotblocco = ytotblocco * trave.h;
                foreach (double[] diesis in List_diesis)
                {
                    // Schema 1 inserts one symbol at mid-height of the section, turned a quarter
                    // turn, and leaves the loop before any reaction or highlight handling.
                    if(trave.schema_carichi==1)
                    {
                        pt1 = clFunctionsGen.geomPolar(pt_start, Rx +  PI/2, trave.h/2);
                        ins = blk.InsertBlock(pt1, blkv0.Name, trave.h, trave.h, Rx - PI / 2);
                        ins.Invalidate();
                        break;
                    }
                    // n indexes the support list and indice_ultimo_appoggio the 3D node list; both
                    // advance once per support.
                    n++;
                    indice_ultimo_appoggio++;
                    if (blkv0 != null)
                    {
                        // The point lies diesis[0] along the axis; supports with a width are moved
                        // perpendicular by their offset diesis[2].
                        pt1 = clFunctionsGen.geomPolar(pt_start, Rx, diesis[0]);
                        if (diesis[1] > 0) pt1 = clFunctionsGen.geomPolar(pt1, Rx - PI / 2, diesis[2]);
                       
                        nome_blocco = blkv0.Name;
                        // For multi-support schemas a support with scorrevole 0 gets blkv1.
                        // Appoggi[n] lines up with n because List_diesis was built from the same
                        // list in the same order.
                        if (trave.Appoggi != null && trave.schema_carichi > 1)
                        {
                            if (trave.Appoggi.Appoggi[n].scorrevole == 0)
                                nome_blocco = blkv1.Name;
                        }
                        else if (trave.schema_carichi == 0)
                        {
                            // For schema 0 the end that gets blkv1 depends on the signs of opt_N
                            // and the global angle: e.g. opt_N = -1 with a positive angle marks
                            // the first end, opt_N = 1 with a positive angle the second. A zero
                            // angle or another opt_N leaves both ends as blkv0.
                            if (n == 0)
                            {
                                if (trave.carico_solaio_opt_N == -1 && trave.carico_solaio_Rx_glob > 0)
                                    nome_blocco = blkv1.Name;
                                if (trave.carico_solaio_opt_N == 1 && trave.carico_solaio_Rx_glob < 0)
                                    nome_blocco = blkv1.Name;
                            }
                            if (n == 1)
                            {
                                if (trave.carico_solaio_opt_N == 1 && trave.carico_solaio_Rx_glob > 0)
                                    nome_blocco = blkv1.Name;
                                if (trave.carico_solaio_opt_N == -1 && trave.carico_solaio_Rx_glob < 0)
                                    nome_blocco = blkv1.Name;
                            }
                        }
                        ins = blk.InsertBlock(pt1, nome_blocco, trave.h, trave.h, Rx);
                        ins.Invalidate();
                        // risultanti appoggio
                        if (trave.carico_solaio_visualizza[4] == n) // per generico schema
                        {
                            ins.PenColor.StringValue = color_get_from_str("red");
                            // The leader starts below the support symbols and the dimension line,
                            // so it does not cross them.
                            pt = clFunctionsGen.geomPolar(pt1, Rx - PI/2, ytotblocco + DimDist + 2 );
                            pt2 = clFunctionsGen.geomPolar(pt, Rx - PI / 2, 50);
                            lin1 = blk.AddLine(pt, pt2);
                            lin1.LayerName = Layer_linee_costruzione;
                            pt = clFunctionsGen.geomPolar(pt2, 0, 50);
                            lin1 = blk.AddLine(pt, pt2);
                            lin1.LayerName = Layer_linee_costruzione;
                            pt = Arr(pt[0] + 10, pt[1] - Htext);
                            nome_blocco = "Appoggio " + (n + 1).ToString() + ": punto verifica unione";
                            testo = blk.AddText(nome_blocco, pt, Htext);
                            testo.LayerName = Layer_testi;
                            testo.Rotate(pt, Rx);
                        }

                        // blocco armatura
                        if (diesis[1] > 0)
                        {
                            pt1 = clFunctionsGen.geomPolar(pt1, Rx, -diesis[1] / 2);
                            rec = blk.AddRect(pt1, diesis[1], diesis[2]);
                            rec.LayerName = Layer_linee_costruzione;
                            rec.Rotate(pt1, Rx);
                        }
                        // reazioni vincolari
                        if (List_reazioni_vincolari != null)
                        {
                            int sistema = 0;
                            // With a left overhang in a multi-support schema, the index is shifted
                            // by one.
                            if (trave.Appoggi != null && trave.schema_carichi > 1)
                            {
                                if (trave.Appoggi.sbalzo_sx > 0) sistema = 1;
                            }
                            int tmp = trave.carico_solaio_visualizza[1] + sistema;
                            //travate sbalzo o circostanza anomala , reazione su appoggio
                            if (tmp < 0 || tmp >= List_reazioni_vincolari.Count)
                                tmp = indice_ultimo_appoggio;
                            // The index is set to the node of the current support, so the value
                            // computed above is never used.
                            tmp = indice_ultimo_appoggio;
                            // The node index must be valid in both the reaction list and the node
                            // list, otherwise no text is written for this support.
                            if (List_nodi3D != null && tmp < List_reazioni_vincolari.Count && tmp < List_nodi3D.Count)
                            {
                                clNodo3D nodo = List_nodi3D[tmp];
                                string sNumNodo = nodo.numero.ToString();
                                // For a free node the reaction is searched under node number 1000
                                // + its number, while the label keeps the original node number.
                                if (List_nodi3D[indice_ultimo_appoggio].libero())
                                {
                                    nodo = clFunctionsGen.func_Find_nodo3D(1000 + nodo.numero, 0, 0, "", ref List_nodi3D);
                                }
                                if (nodo != null)
                                {
                                    foreach (clCarico reaz in List_reazioni_vincolari)
                                    {
                                        if (reaz.numero == nodo.numero)
                                        {
                                            // The reaction block sits one dimension spacing lower
                                            // than the highlight leader, and each line steps down
                                            // 1.5 text heights.
                                            pt = clFunctionsGen.geomPolar(pt1, Rx - PI / 2, ytotblocco + 2 * DimDist + 2);
                                            pt = Arr(pt[0] + 10, pt[1] - 2 * Htext);
                                            nome_blocco = "Reazioni vincolari nodo " + sNumNodo;
                                            testo = blk.AddText(nome_blocco, pt, Htext);
                                            testo.LayerName = Layer_testi;
                                            if (sDati_da_schema != "")
                                            {
                                                pt[1] -= 1.5 * Htext;
                                                testo = blk.AddText(sDati_da_schema, pt, Htext);
                                                testo.LayerName = Layer_testi;
                                            }
                                            pt[1] -= 1.5 * Htext;
                                            // Forces are divided by 1000 and shown with two
                                            // decimals, e.g. Fz = 12340 gives "Fz=12.34 kN".
                                            nome_blocco = "Fz=" + (Math.Round(reaz.Fz / 1000, 2)).ToString("0.00") + " kN";
                                            testo = blk.AddText(nome_blocco, pt, Htext);
                                            testo.LayerName = Layer_testi;
                                            pt[1] -= 1.5 * Htext;
                                            nome_blocco = "Fx=" + (Math.Round(reaz.Fx / 1000, 2)).ToString("0.00") + " kN";
                                            testo = blk.AddText(nome_blocco, pt, Htext);
                                            testo.LayerName = Layer_testi;
                                            pt[1] -= 1.5 * Htext;
                                            nome_blocco = "Fy=" + (Math.Round(reaz.Fy / 1000, 2)).ToString("0.00") + " kN";
                                            testo = blk.AddText(nome_blocco, pt, Htext);
                                            testo.LayerName = Layer_testi;
                                            pt[1] -= 1.5 * Htext;
                                            nome_blocco = "Mx=" + (Math.Round(reaz.Mx / 1000, 2)).ToString("0.00") + " kN";
                                            testo = blk.AddText(nome_blocco, pt, Htext);
                                            testo.LayerName = Layer_testi;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                int indice_blocco_apicale = trave.carico_solaio_opt_N;
                sErrore = "definizione quote";
                // Chained aligned dimensions start below the symbols, shifted left by the
                // overhang. With List_L_tv = {500, 100, 400} two dimensions of 100 and 400 follow
                // one another; zero segments are skipped without moving the start point.
                if (bquota)
                {
                    pt = clFunctionsGen.geomPolar(pt_start, Rx - PI / 2, ytotblocco);
                    if (sbalzo_sx > 0) pt = clFunctionsGen.geomPolar(pt, Rx, -sbalzo_sx);
                    pt1 = Arr(pt[0], pt[1]);
                    for (int j = 1; j < List_L_tv.Count; j++)
                    {
                        quota = List_L_tv[j];
                        if (quota != 0)
                        {
                            pt2 = clFunctionsGen.geomPolar(pt, Rx, quota);
                            pt1 = clFunctionsGen.geomPolar(pt, Rx - PI / 2, DimDist);
                            // crea quota
                            quo1 = blk.AddDimAligned(pt, pt2, pt1);
                            quo1.LayerName = Layer_quote;
                            quo1.StyleName = dimstyle.StyleName;
                            pt = Arr(pt2[0], pt2[1]);
                        }
                    }
                    // quota inclinazione
                    if (Rx != 0)
                    {
                        quota = clFunctionsGen.geomDistance_Pt_fromRetta2Pti(pt1,pt_start, pt_end) + DimDist;
                        pt = clFunctionsGen.geomPolar(clFunctionsGen.geomMidPoint(pt_start,pt_end), Rx - PI/2, quota);
                        pt2 = clFunctionsGen.geomPolar(pt, 0, 1000);
                        pt1 = clFunctionsGen.geomPolar(pt, Rx, 1000);
                        lin1 = blk.AddLine(pt, pt2);
                        lin1.LayerName = Layer_quote;
                        lin2 = blk.AddLine(pt, pt1);
                        lin2.LayerName = Layer_quote;

                        quo1 = blk.AddDimAngular(pt, pt2, pt1, clFunctionsGen.geomMidPoint(pt2, pt1));
                        quo1.LayerName = Layer_quote;
                        quo1.StyleName = dimstyle.StyleName;
                    }
                }
                List<string> List_descr = new List<string>();
                clSchemaCarico sistema_di_carico = null;
                // disegna schema di carico
                double qmax = 0;
                sErrore = "schema carichi";
                // Mode 0 reads the load schema from the trave's data file; a negative index reads
                // entry -index with the third argument set to 1 instead of 0.
                if (trave.carico_solaio_visualizza[0] == 0)
                {
                    double larin_schema=0;
                    // Any exception inside this section is swallowed, so the drawing goes on
                    // without the load diagram and ytot does not grow.
                    try
                    {
                        string file = trave.filedati_carico_solaio; 
                        // carico standard
                        int ncarico_std = trave.carico_solaio_visualizza[3];
                        if (ncarico_std >= 0)
                            sistema_di_carico = clFunctionsGen.schemacarico_from_file(file, ncarico_std, 0, 0);
                        if (ncarico_std < 0)
                            sistema_di_carico = clFunctionsGen.schemacarico_from_file(file, -ncarico_std,
                                1, 0);
                        List<double[]> list_pt_blk_qz = new List<double[]>();
                        if (sistema_di_carico != null)
                        {
                            // fattore scala schema carico
                            if (sistema_di_carico.List_qz!=null)
                            {
                                foreach(double[] pti in sistema_di_carico.List_qz)
                                {
                                  qmax = Math.Max(qmax, Math.Abs(pti[1]));qmax = Math.Max(qmax, Math.Abs(pti[3])); 
                                }
                            }
                            if (sistema_di_carico.List_qx != null)
                            {
                                foreach (double[] pti in sistema_di_carico.List_qx)
                                {
                                    if(pti[4] != 0)
                                    {
                                      qmax = Math.Max(qmax, Math.Abs(pti[1])); qmax = Math.Max(qmax, Math.Abs(pti[3]));
                                    }
                                }
                            }
                            // Scale so the largest load is drawn 2h tall, e.g. h = 200 and max |q|
                            // = 3 give 133.33, rounded to 133. Values above 1 keep one decimal,
                            // and a zero scale becomes 1.
                            if (qmax > 0) qmax = 2 * trave.h / qmax;
                            if (qmax > 10) qmax = Math.Round(qmax, 0);
                            if (qmax > 1) qmax = Math.Round(qmax, 1);
                            if (qmax == 0) qmax = 1;
                            if (sistema_di_carico.List_qz != null)
                            {
                                // Vertical loads are drawn from a base h + 100 above the insertion
                                // point, on the far side of the trave.
                                pt = clFunctionsGen.geomPolar(pt_ref, Rx +  PI/2, trave.h+100);
                                foreach (double[] valori in sistema_di_carico.List_qz)
                                {
                                    if (valori != null)
                                    {
                                        double xin = valori[0];
                                        double qin = valori[1];
                                        double xfin = valori[2];
                                        double qfin = valori[3];
                                        // An end at or before the start is read as reaching the
                                        // verified length.
                                        if (xfin <= xin) xfin = trave.Ltravever;
                                        // Flag valori[4] = 1 sets the angle to PI/2 - Rx; with the
                                        // insert rotated by Rx the arrows end up vertical in
                                        // global axes.
                                        double rotQz = valori[5];
                                        if (rotQz == 0) rotQz = PI/2;
                                        if (valori[4] == 1) rotQz = PI / 2 - Rx;
                                        // larin_schema keeps the tallest scaled load, which is
                                        // later added to ytot.
                                        larin_schema = Math.Max(larin_schema, Math.Abs(Math.Max(qin, qfin)) * qmax);
                                        double[] vv = { xin, qmax * qin, trave.Ltravever, qmax * qfin };
                                        double l_carico = xfin - xin;
                                        blk1 = disegna_blk_schema_carico_solaio_trave_1(ref trave, l_carico,
                                                rotQz, true, true, "",
                                                "", "grey1", vv, 0, true, 0, sistema_di_carico.descrizione, ref VD);
                                        if (blk1 != null)
                                        {
                                            // A negative smallest value moves the base outward by
                                            // its scaled size; pt is shared across iterations, so
                                            // each negative entry adds to the shift.
                                            quota = qmax * Math.Min(qin, qfin); 
                                            if(quota< 0)
                                            {
                                                pt = clFunctionsGen.geomPolar(pt, Rx + PI / 2, -quota);
                                            }
                                            pt1 = new double[2] { pt[0], pt[1] };

                                            // correggi posizione
                                            if (qin < 0)
                                            {
                                                pt1 = clFunctionsGen.geomPolar(pt1, Rx, -qin* qmax * Math.Cos(rotQz));
                                            }
                                               
                                            ins = blk.InsertBlock(pt1, blk1.Name, 1, 1, Rx);
                                            ins.Explode(false);
                                            ins.Invalidate();
                                            blk1.Erase();
                                            if (btesti)
                                            {
                                                // A non-empty descrizioni replaces the schema
                                                // description in every text line; each drawn load
                                                // adds one line with its start and end values.
                                                string sTesto = descrizioni;
                                                if (descrizioni == "") sTesto = sistema_di_carico.descrizione;
                                                sTesto = sTesto + " : q,in=" + Math.Round(qin, 2).ToString() + "kN/m ; q,fin=" + Math.Round(qfin, 2).ToString() + " kN/m";
                                                List_descr.Add(sTesto);
                                            }
                                        }
                                    }
                                }
                            }
                            if (sistema_di_carico.List_qx != null)
                            {
                                // Horizontal loads use a base 50 closer to the trave than the
                                // vertical ones.
                                pt = clFunctionsGen.geomPolar(pt_ref, Rx + PI / 2, trave.h + 50);
                                foreach (double[] valori in sistema_di_carico.List_qx)
                                {
                                    if (valori != null && valori[4]!=0)
                                    {
                                        double xin = valori[0];
                                        double qin = valori[1];
                                        double xfin = valori[2];
                                        double qfin = valori[3];
                                        if (xfin <= xin) xfin = trave.Ltravever;
                                        double rotQx = valori[5];
                                        // Flag 1 cancels the insert rotation, so the load acts
                                        // horizontally in global axes.
                                        if (valori[4] == 1) rotQx = - Rx;
                                        larin_schema = Math.Max(larin_schema, Math.Abs(Math.Max(qin, qfin)) * qmax);
                                        double[] vv = { xin, qmax * qin, trave.Ltravever, qmax * qfin };
                                        double l_carico = xfin - xin;
                                        blk1 = disegna_blk_schema_carico_solaio_trave_1(ref trave, l_carico,
                                                rotQx, true, true, "",
                                                "", "grey1", vv, 0, true, 0, sistema_di_carico.descrizione, ref VD);
                                        if (blk1 != null)
                                        {
                                            quota = qmax * Math.Max(qin, qfin);
                                            if (quota < 0)
                                            {
                                                pt = clFunctionsGen.geomPolar(pt, Rx + PI / 2, -quota);
                                            }
                                            pt1 = new double[2] { pt[0], pt[1] };
                                            // A positive load in global direction with a nonzero
                                            // angle is moved left by its scaled size.
                                            if (Math.Max(qin, qfin)>0  && valori[4]==1 && rotQx!=0) pt1[0] -= quota;
                                            ins = blk.InsertBlock(pt1, blk1.Name, 1, 1, Rx);
                                            ins.Explode(false);
                                            ins.Invalidate();
                                            blk1.Erase();
                                            if (btesti)
                                            {
                                                string sTesto = descrizioni;
                                                if (descrizioni == "") sTesto = sistema_di_carico.descrizione;
                                                sTesto = sTesto + " : q,in=" + Math.Round(qin, 2).ToString() + "kN/m ; q,fin=" + Math.Round(qfin, 2).ToString() + " kN/m";
                                                List_descr.Add(sTesto);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Reserve the tallest scaled load plus a 100 gap above the trave.
                        ytot = ytot + larin_schema + 100;
                    }
                    catch (Exception)
                    {
                    }
                }
                // Mode 1 places the sollecitazioni block so that its lowest point (bb[1]) lies h +
                // 100 above the insertion point, turned with the trave.
                if (trave.carico_solaio_visualizza[0] == 1)
                {
                    string nome_schema = trave.carico_solaio_visualizza[1].ToString();
                    blk1 = disegna_blk_sollecitazioni_trave(ref trave, 3,
                        "", -1, -1, false, "",
                        "", "", true, Htext, "-1", ref VD);
                    if (blk1 != null)
                    {
                        bb = (double[])blk1.GetBoundingBox();
                        pt1 = clFunctionsGen.geomPolar(pt_ref, Rx + PI / 2, trave.h + 100 - bb[1]);
                        ins = blk.InsertBlock(pt1, blk1.Name, 1, 1, Rx);
                        ins.Explode(false);
                        ins.Invalidate();
                        blk1.Erase();
                    }
                }
                // Mode 2 places the displacement block with the same offset rule as mode 1.
                if (trave.carico_solaio_visualizza[0] == 2)
                {
                    string nome_schema = trave.carico_solaio_visualizza[1].ToString();
                    blk1 = disegna_blk_displacement_trave(ref trave, 0,
                        "", -1,-1, false, "",
                        "", "", true, Htext, "-1", ref VD, false);
                    if (blk1 != null)
                    {
                        bb = (double[])blk1.GetBoundingBox();
                        pt1 = clFunctionsGen.geomPolar(pt_ref, Rx + PI / 2, trave.h +100 - bb[1]);
                        ins = blk.InsertBlock(pt1, blk1.Name, 1, 1, Rx);
                        ins.Explode(false);
                        ins.Invalidate();
                        blk1.Erase();
                    }
                }
                sErrore = "sezione trasversale";
                // disegna sezione travicella
                if (trave.carico_solaio_visualizza[0] == 0)
                {
                    nome_blocco = "blk_trasv_carsol";
                    blk1 = VD.ActiveDocument.Blocks.FindName(nome_blocco);
                    if(blk1 !=null) blk1.Erase();
                    blk1 = VD.ActiveDocument.Blocks.Add(nome_blocco, pt0);
                    // The rectangle is centred on the origin; with Rz the corner is found by
                    // walking half the height and half the width along the rotated axes.
                    pt1 = new double[] { -trave.b / 2, -trave.h / 2 };
                    if (Rz != 0)
                    {
                        pt1 = clFunctionsGen.geomPolar(pt0, Rz + PI / 2, -trave.h / 2);
                        pt1 = clFunctionsGen.geomPolar(pt1, Rz, -trave.b / 2);
                    }
                    rec = blk1.AddRect(pt1, trave.b, trave.h);
                    rec.LayerName = trave.layername;
                    if (Rz != 0)
                    {
                        rec.Rotate(pt1, Rz);
                    }
                    // disegna sezione XLam
                    if (trave.tipo == 2 && trave.SezXlam != null)
                    {
                        // The flag is toggled between 0 and 1 so the section shows its layers the
                        // other way round, then toggled again after drawing; two toggles bring 0
                        // or 1 back to its start value.
                        trave.SezXlam.primo_strato_verticale++;
                        if (trave.SezXlam.primo_strato_verticale > 1) trave.SezXlam.primo_strato_verticale = 0;
                        vdBlock bl = disegna_blk_sezione_XLam(trave.SezXlam, "", trave.b, 0, "", false, false, "", ref VD);
                        if (bl != null)
                        {
                            ins = blk1.InsertBlock(pt1, bl.Name, 1, 1, Rz);
                            ins.Invalidate();
                            ins.Explode(false);
                            bl.Erase();
                        }
                        trave.SezXlam.primo_strato_verticale++;
                        if (trave.SezXlam.primo_strato_verticale > 1) trave.SezXlam.primo_strato_verticale = 0;
                    }
                    // Ground line: b + 100 long, starting 50 before the corner, with six slanted
                    // ticks at fifths of its length, each 50 long and 30 degrees off the normal.
                    pt1 = clFunctionsGen.geomPolar(pt1, Rz, -50);
                    pt2 = clFunctionsGen.geomPolar(pt1, Rz, (trave.b + 100));
                    lin1 = blk1.AddLine(pt1, pt2);
                    lin1.LayerName = Layer_linee_costruzione;
                    quota = trave.b + 100;
                    for (int j = 0; j < 6; j++)
                    {
                        pt2 = clFunctionsGen.geomPolar(pt1, Rz, j * quota / 5);
                        pt = clFunctionsGen.geomPolar(pt2, Rz - PI / 2 - PI / 6, 50);
                        lin1 = blk1.AddLine(pt, pt2);
                        lin1.LayerName = Layer_linee_costruzione;
                    }
                    // disegna assi di riferimento
                    quota = 0.6;
                    if (Rz != 0) quota = 0.6;
                    pt1 = clFunctionsGen.geomPolar(pt0, Rz, quota * trave.b);
                    pt2 = clFunctionsGen.geomPolar(pt0, Rz, -quota * trave.b);
                    lin1 = blk1.AddLine(pt1, pt2);
                    lin1.LayerName = Layer_linee_costruzione;
                    lin1.PenStyle = VdConstPen.VdDashDot;
                    lin1.LineTypeScale = 1;
                    pt = clFunctionsGen.geomPolar(pt0, Rz + PI / 2, quota * trave.h);
                    pt2 = clFunctionsGen.geomPolar(pt0, Rz + PI / 2, -quota * trave.h);
                    lin1 = blk1.AddLine(pt, pt2);
                    lin1.LayerName = Layer_linee_costruzione;
                    lin1.PenStyle = VdConstPen.VdDashDot;
                    lin1.LineTypeScale = 1;
                    // disegna quota  inclinazione 
                    if (Rz != 0)
                    {
                        pt = clFunctionsGen.geomPolar(pt0, 0, quota * trave.b);
                        lin1 = blk1.AddLine(pt, pt0);
                        lin1.LayerName = Layer_linee_costruzione;
                        pt2 = clFunctionsGen.geomMidPoint(pt, pt1);
                        quo1 = blk1.AddDimAngular(pt0, pt1, pt, pt2);
                        quo1.LayerName = Layer_quote;
                        quo1.StyleName = dimstyle.StyleName;
                    }
                    // visualizza carichi sulla  trasversale
                    if (trave.carico_solaio_visualizza[0] == 0 && sistema_di_carico != null)
                    {
                        vdBlock blk2 = disegna_blk_Forza("", "", 0, "grey1", 1, ref VD);
                        double[] val_N_Z = sistema_di_carico.get_max_F("z", -1);
                        quota = val_N_Z[0] * qmax;
                        double rot = PI / 2;
                        if (val_N_Z[2] == 0) rot = PI /2 +Rz;
                        if (quota < 0)
                            rot = rot + PI;
                        if (quota != 0)
                        {
                            pt2 = new double[2];
                            ins = blk1.InsertBlock(pt2, blk2.Name, Math.Abs(quota), Math.Abs(quota), rot);
                            ins.Explode(false);
                            ins.Invalidate();
                        }
                        blk2.Erase();
                    }
                    // The section's bottom is placed 300 above the height collected in ytot.
                    bb = (double[])blk.GetBoundingBox();
                    double[] bb_trasv = (double[])blk1.GetBoundingBox();
                    ytot += 300 - bb_trasv[1];
                    // diposizione orizzontale o verticale
                    if (trave.carico_solaio_visualizza[0] == 0)
                    {
                        pt1 = Arr(bb[2] - bb_trasv[0] + dc, (bb[3] + bb_trasv[3]) / 2);
                        // The section is centred over midspan, at ytot along the normal to the
                        // axis.
                        pt1 = clFunctionsGen.geomPolar(pt_start, Rx, Ltrave / 2);
                        pt1 = clFunctionsGen.geomPolar(pt1, Rx + PI / 2, ytot);
                    }
                    else
                    {
                        quota = (bb[2] - bb[0] - bb_trasv[0] + dc);
                        pt1 = clFunctionsGen.geomPolar(pt_ref, Rx, quota );
                        pt1 = clFunctionsGen.geomPolar(pt1, Rx + PI / 2,trave.h/ 2);
                    }
                    // Inserted without rotation because Rz is already applied inside the section
                    // block.
                    ins = blk.InsertBlock(pt1, blk1.Name, 1, 1, 0);
                    ins.Explode(false);
                    ins.Invalidate();
                    blk1.Erase();
                }
                sErrore = "finalizzazione";
                // Description texts are stacked upward from just above the block's top, indented
                // 100, two text heights apart; the title goes above the last one.
                bb = (double[])blk.GetBoundingBox();
                pt1 = new double[2] { 0, bb[3] + Htext };
                foreach (string scriv in List_descr)
                {
                    pt = Arr(pt1[0] + 100, pt1[1]);
                    testo = blk.AddText(scriv, pt, Htext);
                    testo.LayerName = Layer_testi;
                    pt1[1] = pt1[1] + 2 * Htext;
                }
                nome_blocco = "SCHEMA CARICHI DI SOLAIO SU TRAVE";
                // Traves tagged "trave_appoggi" get a title built from their upper-cased name
                // instead of the fixed one.
                if (trave.tag == "trave_appoggi") nome_blocco = "SCHEMA CARICHI " + trave.nome.ToUpper();
                // The title is written only when the load schema (mode 0) is shown.
                if (trave.carico_solaio_visualizza[0] == 0)
                {
                    testo = blk.AddText(nome_blocco, pt1, Htext);
                    testo.LayerName = Layer_testi;
                    bb = (double[])testo.GetBoundingBox();
                    quota = bb[2] - bb[0];

                }
                bb = (double[])blk.GetBoundingBox();
                quota = 50;
                pt1 = new double[2] { bb[0] - quota, bb[1] - quota };
                List_diesis = null;
                List_reazioni_vincolari = null;
                return blk;
            }
            catch (Exception e)
            { MessageBox.Show("Errore in fase di disegno dello schema carichi trave :" + e.Message + "\n" +
                        "\n(" + sErrore + ")","schema carichi trave" , 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            List_diesis = null;
            List_reazioni_vincolari = null;
            return null;
        }
    }
}
