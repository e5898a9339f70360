/*
 * Builds VDPro drawing blocks and views for a joint's hardware: a 2D side and plan block for an
 * anchor bolt, cached 3D nut and washer solids, a 3D placement of a connector at each of its
 * holes, and partial 2D and 3D redraws of a joint that pick part groups by keywords in a string.
 * The nut and washer builders return an existing block of the same name, so the first call fixes
 * their geometry. disegna_connettore_3D calls both while it assembles a block for one connector,
 * copies that block to each hole into a group block, and inserts the group with the connector's
 * matrix. The partial redraws set the view, axis icon and zoom from toolbar buttons and end by
 * making layer 0 active.
 */
using System;
using Attribute = System.Attribute;
using System.Windows.Forms;
using System.Linq;

namespace ixraVel {
    public partial class frmMain : Form {

        //il TIRAFONDO è un solo blocco
        private VDProLib5.vdBlock disegna_tirafondo_blk2D(clTirafondo tirafondo, ref AxVDProLib5.AxVDPro VD, bool dettaglio) {
            // Builds the side view in block bname and a plan view in tirafondo.blk2Dname_top, and
            // returns only the side block; dettaglio only changes which name the side block gets.
            VDProLib5.vdBlock blk1, blk_top;
            VDProLib5.vdRect rect1;
            double uncino_r, rec_d, rec_h;
            VDProLib5.vdPolyline pline1;
            VDProLib5.vdInsert inserto;
            double[] p = new double[2] { 0, 0 };
            // The layer is created on first use and made active before any entity is added.
            if (VD.ActiveDocument.Layers.FindName(tirafondo.layername) == null)
                this.crea_layer(tirafondo.layername, tirafondo.layername);
            VD.ActiveDocument.ActiveLayer = tirafondo.layername;
            VD.ActiveDocument.Layers.FindName(tirafondo.layername);
            string bname = tirafondo.blk2Dname;
            if (dettaglio == true)
                bname = tirafondo.blk2D_dettaglio;

            double col_RF_d = tirafondo.d / 2;
            if (tirafondo.ancoraggio_tipo == 1) col_RF_d = tirafondo.d / 2;

            double col_RF_L = tirafondo.L;//distanza dal centro del punto di applicazione del carico
            // Any block with the same name is erased before a new one is added at P0, so each call
            // redraws the side view from the current tirafondo values.
            blk1 = VD.ActiveDocument.Blocks.FindName(bname);
            if ((object)blk1 != null) blk1.Erase();
            blk1 = VD.ActiveDocument.Blocks.Add(bname, P0);


            //linea iniziale parallela alla fibratura
            double[] pin = new double[] { -tirafondo.d / 2, tirafondo.Lsvett };
            // The outline starts with the top edge of the shank, from (-d/2, Lsvett) to (d/2,
            // Lsvett); each later step shifts pfin and appends it as the next vertex, so the order
            // of these steps is the order of the outline.
            double[] pfin = new double[] { tirafondo.d / 2, pin[1] };
            double[,] vert = new double[2, 2] { { pin[0], pin[1] }, { pfin[0], pfin[1] } };
            pline1 = blk1.AddPolyLine(vert);

            //linea parallela all'asse del tirafondo
            pfin[1] += -tirafondo.L;
            // The right side runs down by L and ends at y = Lsvett - L; for d = 20, Lsvett = 50
            // and L = 300 that is (10, -250).
            pline1.AppendVertex(pfin);

            double[] bulges;
            // Anchorage type 1 draws a hook: the outline goes right to the inner curve, up by
            // uncino_L1, across by d, back down, and then left along the bottom.
            if (tirafondo.ancoraggio_tipo == 1) {
                uncino_r = tirafondo.uncino_r;
                // A zero or negative hook radius is read as a multiple of d: uncino_r = -3 with d
                // = 20 gives a radius of 60.
                if (uncino_r <= 0) uncino_r = -uncino_r * tirafondo.d;

                //prima curva
                pfin[0] += 2 * uncino_r - tirafondo.d;
                // The first curve's chord ends at x = 2r - d/2, which is 110 for r = 60 and d =
                // 20; the later steps add d and then subtract d + 2r, which brings x back to -d/2.
                pline1.AppendVertex(pfin);

                //linea orizzontale
                pfin[1] += tirafondo.uncino_L1;
                pline1.AppendVertex(pfin);

                //seconda curva
                pfin[0] += tirafondo.d;
                pline1.AppendVertex(pfin);

                //linea verticale
                pfin[1] += -tirafondo.uncino_L1;
                pline1.AppendVertex(pfin);

                //linea chiusura
                pfin[0] += -tirafondo.d - 2 * uncino_r;
                pline1.AppendVertex(pfin);

                //--------------------
                bulges = new double[] { 0, 0, Math.Tan(PI / 4), 0, 0, 0, -Math.Tan(PI / 4), 0 };
                pline1.BulgeList = bulges;
            }
            // Without a hook pfin is still at (d/2, Lsvett - L), so this gives the bottom-left
            // corner; after the hook x is already -d/2.
            pfin[0] = -tirafondo.d / 2;

            //linea chiusura
            pline1.AppendVertex(pfin);

            // Closing the polyline joins the last vertex back to (-d/2, Lsvett), which draws the
            // left side of the shank.
            pline1.Flag = VDProLib5.VdConstPlineFlag.vdPLineFlagClosed;

            // Anchorage type 2 adds a plate washer and a nut to the same block instead of a hook.
            if (tirafondo.ancoraggio_tipo == 2) {
                //rosetta
                p[0] = -(tirafondo.rosetta.dext / 2);
                // The rectangle starts at x = -dext/2, so it is centred on the shank axis, and its
                // lower edge sits d above the shank's bottom end at Lsvett - L.
                p[1] = -tirafondo.L + tirafondo.Lsvett + tirafondo.d;

                rect1 = blk1.AddRect(p, tirafondo.rosetta.dext, tirafondo.rosetta.H);
                rect1.LayerName = tirafondo.layername;

                //inserimento dado
                p[0] = 0;
                // The nut comes from the library block named libblk_dado_std_d1_name, scaled by d
                // and turned by PI, and is then moved from P0 to the washer's height on the axis.
                // Any exception here is ignored, and the block is then returned without the nut.
                try {
                    inserto = blk1.InsertBlock(P0, libblk_dado_std_d1_name, tirafondo.d, tirafondo.d, PI);
                    inserto.Invalidate();
                    inserto.Move(P0, p);
                }
                catch { }
            }

            //esagono in pianta
            double esaH = 0, esaL = 0.75; // distanza dx-sx / 2
            double esaL_s;
            blk_top = VD.ActiveDocument.Blocks.Add(tirafondo.blk2Dname_top, P0);

            // esaL is the hexagon's apothem as a fraction of d, so the circle drawn here is the
            // hexagon's inscribed circle.
            esaL_s = tirafondo.d * esaL;
            blk_top.AddCircle(P0, esaL_s);

            double angolo;
            angolo = 0;
            // Dividing the apothem by cos 30° gives the corner radius: for d = 20 that is 15 /
            // 0.866 ≈ 17.32, and the flats lie 30 apart.
            esaH = esaL_s / Math.Cos(30 * PI / 180);
            // The six corners lie every PI/3 from angle 0 around P0; the polyline starts from the
            // first two corners and each later step appends the next one.
            p = clFunctionsGen.geomPolar(P0, angolo, esaH);

            angolo += PI / 3;
            pfin = clFunctionsGen.geomPolar(P0, angolo, esaH);
            pline1 = blk_top.AddPolyLine(new double[2, 2] { { p[0], p[1] }, { pfin[0], pfin[1] } });

            angolo += PI / 3;
            pfin = clFunctionsGen.geomPolar(P0, angolo, esaH);
            pline1.AppendVertex(pfin);

            angolo += PI / 3;
            pfin = clFunctionsGen.geomPolar(P0, angolo, esaH);
            pline1.AppendVertex(pfin);

            angolo += PI / 3;
            pfin = clFunctionsGen.geomPolar(P0, angolo, esaH);
            pline1.AppendVertex(pfin);

            angolo += PI / 3;
            pfin = clFunctionsGen.geomPolar(P0, angolo, esaH);
            pline1.AppendVertex(pfin);

            // Closing joins the sixth corner back to the first.
            pline1.Flag = VDProLib5.VdConstPlineFlag.vdPLineFlagClosed;

            // The washer circle is added only when rondella.esiste is exactly 1.
            if (tirafondo.rondella.esiste == 1) { //250802
                blk_top.AddCircle(P0, tirafondo.rondella.dext / 2);
            }
            // The plan block is not returned and stays in the document under its own name.
            return blk1;
        }

        //Dado blocco 3D
        //il blocco va dall'alto -> al basso Z
        private VDProLib5.vdBlock disegna_dado_blk3D(double d, ref AxVDProLib5.AxVDPro VD) {
            // Builds a hexagonal nut solid for bolt diameter d, or returns the block already
            // stored under the same name without changing it. The corners lie 0.875 d from the
            // centre and the solid is 0.8594 d deep: for d = 16 that is 14 and about 13.75. A
            // hatch made of the hexagon with a round hole of diameter d is extruded to that depth
            // and turned into a polyface. The helper polyline, circle and hatch are erased, so the
            // block keeps only the polyface.
            VDProLib5.vdBlock blk1;
            VDProLib5.vdPolyface polyface;
            VDProLib5.vdPolyline pline1;
            VDProLib5.vdCircle cir0;
            VDProLib5.vdPolyhatch pHatch;
            string bname; double[] p = new double[3];
            double dext, angolo, depth; int k;
            // A new default connector is created only to read its layer name, so nuts go on the
            // connector layer.
            clConnettore connettore = new clConnettore();

            if (VD.ActiveDocument.Layers.FindName(connettore.layername) == null)
                crea_layer(connettore.layername, connettore.layername);
            VD.ActiveDocument.ActiveLayer = connettore.layername;
            VD.ActiveDocument.Layers.FindName(connettore.layername);
            // The name depends only on d, so all connectors with the same diameter share one nut
            // block.
            bname = "dado_M" + d.ToString();

            blk1 = VD.ActiveDocument.Blocks.FindName(bname);
            if ((object)blk1 != null) return blk1;

            blk1 = VD.ActiveDocument.Blocks.Add(bname, P0);
            // The polyline starts with a placeholder vertex at the origin, which is removed once
            // the six corners have been appended.
            pline1 = blk1.AddPolyLine(new double[3] { 0, 0, 0 });
            dext = 0.875 * d;
            angolo = 60 * PI / 180;
            depth = 0.8594 * d;

            for (k = 0; k < 6; k++) {
                p = clFunctionsGen.geomPolar(P0, angolo * k, dext);
                pline1.AppendVertex(p);
            }

            pline1.RemoveVertex(0);
            // After the placeholder is dropped, the first corner is appended again so the outline
            // ends where it starts.
            pline1.AppendVertex(pline1.GetVertexAt(0));

            pline1.Flag = VDProLib5.VdConstPlineFlag.vdPLineFlagClosed;
            pline1.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
            pline1.Thickness = depth;
            // The hexagon's vertices become path 0 of the hatch, the outer boundary of the solid.
            pHatch = blk1.AddPolyHatch();
            pHatch.AddPolyPath(0, pline1.VertexList);
            pline1.Invalidate();
            pline1.Erase();


            cir0 = blk1.AddCircle(P0, d / 2);
            cir0.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;

            // The hole circle is sampled at 36 points so it can be given to the hatch as a
            // polyline path.
            pline1 = blk1.AddPolyLine(cir0.GetSamplePoints(36, 1.0));
            pline1.Thickness = depth;

            pHatch.AddPolyPath(16, pline1.VertexList); //flag per eseguire un foro
            pline1.Invalidate();
            pline1.Erase();

            pHatch.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
            pHatch.Thickness = depth;
            // GetPolyFace(0) turns the extruded hatch into a polyface, which is then added to the
            // block as the nut solid.
            polyface = pHatch.GetPolyFace(0);

            blk1.AddItem((VDProLib5.vdFigure)polyface);

            cir0.Erase();
            pHatch.Erase();
            return blk1;
        }

        //Rondella blocco 3D
        private VDProLib5.vdBlock disegna_rondella_blk3D(ref clRondella rondella, ref AxVDProLib5.AxVDPro VD) {
            // Builds or reuses a washer solid named rondella.blk3Dname. An existing block of that
            // name is returned untouched, so a later change to dext or H shows only under a new
            // name. Otherwise an outer circle of diameter dext and a hole of diameter dint become
            // a hatch that is extruded by H and turned into a polyface.
            VDProLib5.vdBlock blk1;
            VDProLib5.vdPolyface polyface;
            VDProLib5.vdCircle cir1;
            VDProLib5.vdPolyhatch pHatch;
            string bname;
            clConnettore connettore = new clConnettore();

            if (VD.ActiveDocument.Layers.FindName(connettore.layername) == null)
                crea_layer(connettore.layername, connettore.layername);
            VD.ActiveDocument.ActiveLayer = connettore.layername;
            VD.ActiveDocument.Layers.FindName(connettore.layername);
            bname = rondella.blk3Dname;

            blk1 = VD.ActiveDocument.Blocks.FindName(bname);
            if ((object)blk1 != null) return blk1;

            blk1 = VD.ActiveDocument.Blocks.Add(bname, P0);

            //cerchio esterno
            cir1 = blk1.AddCircle(P0, rondella.dext / 2);
            cir1.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
            cir1.Thickness = rondella.H;
            pHatch = blk1.AddPolyHatch();
            pHatch.AddPolyPath(0, cir1.GetHatchPattern());

            //foro interno
            cir1 = blk1.AddCircle(P0, rondella.dint / 2);
            cir1.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
            cir1.Thickness = rondella.H;
            pHatch.AddPolyPath(16, cir1.GetHatchPattern()); //flag per eseguire un foro

            pHatch.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
            pHatch.Thickness = rondella.H;
            polyface = pHatch.GetPolyFace(0);

            blk1.AddItem((VDProLib5.vdFigure)polyface);

            pHatch.Erase();
            return blk1;
        }


        /// <summary>
        /// Redraws the selected part groups of a joint in the VD2 view. elementi is searched with
        /// case-sensitive substring tests, so one string such as "travi,bulloni" can request
        /// several groups, and "blocchiPiastre" does not trigger the "piastre" group because of its
        /// capital P. Each group draws only the parts whose esiste is 1.
        /// </summary>
        private void disegna_unione_3D_parziale(ref clUnione unione, ref AxVDProLib5.AxVDPro VD, string elementi) {

            // A null argument falls back to UnioneGlob, and the ref parameter then holds that
            // joint for the caller; if UnioneGlob is also null nothing is drawn.
            if (unione == null) unione = UnioneGlob;
            if ((object)unione == null) return;

            //-------------------asta
            if (VD.Name == this.VD2.Name) this.clear_VD2();

            if (VD.Name == this.VD1.Name) this.clear_VD2();

            if (elementi.Contains("travi")) 
            foreach (clTrave t in unione.travi) {
                if ((t.esiste == 1)) disegna_trave(t, ref this.VD2);
            }

            if (elementi.Contains("blocchiPiastre")) 
            foreach (clBloccoPiastre bp in unione.blocchiPiastre) {
                if ((bp.esiste == 1)) disegna_bloccoPiastre(bp, ref this.VD2, "U" + unione.numero.ToString());
            }

            if (elementi.Contains("BlocchiAncoraggio"))
            foreach (clBloccoAncoraggio ba in unione.BlocchiAncoraggio) {
                // Anchor blocks are drawn here only when they exist, as for the other part types.
                if ((ba.esiste == 1)) disegna_ancoraggio_3D(ba, ref this.VD2);
            }

            if (elementi.Contains("piastre")) 
            foreach (clPiastra p in unione.piastre) {
                if ((p.esiste == 1)) disegna_piastra(p, ref this.VD2);
            }

            if (elementi.Contains("bulloni")) 
            foreach (clConnettore c in unione.bulloni) {
                if (c.esiste == 1) disegna_connettore_3D(c, ref this.VD2);
            }

            if (elementi.Contains("asteCA")) 
            foreach (clAstaCA c in unione.asteCA) {
                if (c.esiste == 1) disegna_astaCA(c, ref this.VD2);
            }

            if (this.tsbVD2_showAxis.Checked == true) {
                VD2.ShowWCSAxis = VDProLib5.VdConstUCSIcon.icoON | VDProLib5.VdConstUCSIcon.icoORIGIN;
            }
            else
                VD2.ShowWCSAxis = VDProLib5.VdConstUCSIcon.icoOFF;

            // After all groups are drawn the view is set to 3D with the VisRender mode, layer 0 is
            // made active, and the view zooms to extents only when tsbLzoome is checked.
            this.VD2.CommandAction.View3D(this.VisRender);
            layer_imposta("0");
            if (this.tsbLzoome.Checked == true)
                this.VD2.CommandAction.Zoom("E", null, null);
        }

        /// <summary>
        /// Draws into VD, whose entities are all erased first. Groups are chosen by case-sensitive
        /// substring tests on elementi, and plates and bolts are drawn only when both esiste and
        /// stampa are 1.
        /// </summary>
        private void disegna_unione_2D_parziale(ref clUnione unione, ref AxVDProLib5.AxVDPro VD, string elementi) {

            int j;
            VDProLib5.vdBlock blk1;
            VDProLib5.vdInsert inserto;
            // c is the insertion point for the weld views; it starts at the origin and moves down
            // after each plate.
            double[] c = new double[2] { 0, 0 };
            if (unione == null) unione = this.UnioneGlob;
            if ((object)unione == null) return;

            VD.ActiveDocument.Entities.EraseAll();
            // The 2D block of each existing connector is refreshed before the table is built. A
            // leftover block named blk_tabella_connettori is removed, and the table block returned
            // by disegna_tabella_connettori is inserted at P0 at scale 1.
            if (elementi.Contains("connettori")) {
                for (j = 0; j < unione.bulloni.Count; j++) {
                    clConnettore connettore = unione.bulloni[j];
                    if (connettore.esiste != 1) continue;
                    this.disegna_blk_connettore_2D(ref connettore, true, ref VD);
                }

                blk1 = VD.ActiveDocument.Blocks.FindName("blk_tabella_connettori");
                if ((object)blk1 != null) VD.ActiveDocument.Blocks.RemoveItem(blk1);
                inserto = VD.ActiveDocument.Entities.InsertBlock(P0, disegna_tabella_connettori(ref unione, 0, ref VD).Name, 1, 1, 0);
                inserto.Invalidate();
            }

            // The same steps for the vitiWT table, but a connector is drawn only when it exists
            // and its stampa_tab_conn is 1.
            if (elementi.Contains("vitiWT")) {
                for (j = 0; j < unione.bulloni.Count; j++) {
                    clConnettore connettore = unione.bulloni[j];
                    if (connettore.esiste != 1) continue;
                    if (connettore.stampa_tab_conn != 1) continue;
                    this.disegna_blk_connettore_2D(ref connettore, true, ref VD);
                }

                blk1 = VD.ActiveDocument.Blocks.FindName("blk_tabella_vitiWT");
                if ((object)blk1 != null) VD.ActiveDocument.Blocks.RemoveItem(blk1);
                inserto = VD.ActiveDocument.Entities.InsertBlock(P0, disegna_tabella_connettori_WT(ref unione, 0, ref VD).Name, 1, 1, 0);
                inserto.Invalidate();
            }

            if (elementi.Contains("saldature")) {

                // Here the 2D block of every connector is refreshed, whatever its esiste value.
                for (j = 0; j < unione.bulloni.Count; j++) {
                    clConnettore connettore = unione.bulloni[j];
                    this.disegna_blk_connettore_2D(ref connettore, true, ref VD);
                }

                blk1 = VD.ActiveDocument.Blocks.FindName("blk_tabella_saldature");
                if ((object)blk1 != null) VD.ActiveDocument.Blocks.RemoveItem(blk1);

                // Only plates inside plate blocks are scanned, and only those with at least one
                // weld get a front view.
                foreach (clBloccoPiastre bp in unione.blocchiPiastre)
                foreach (clPiastra p3 in bp.piastre) {
                    if ((p3.Saldature.Count > 0)) {
                        // The weld flag is forced to true and stays true after this call; the
                        // plate block is rebuilt only when the flag was false before.
                        bool disegna_saldatura_2D_prec = p3.disegna_saldatura_2D;
                        p3.disegna_saldatura_2D = true;
                        if ((!disegna_saldatura_2D_prec)) {
                            this.disegna_piastra_blk(p3, ref VD); //ricreo perchè la disegna SOLO se le saldature sono a true
                        }

                        inserto = VD.ActiveDocument.Entities.InsertBlock(c, p3.blk2D_name_front, 1, 1, 0);
                        inserto.Invalidate();
                        // Each view is placed below the previous one with a gap of 100: a plate
                        // with h = 200 placed at y = 0 moves the next insertion point to y = -300.
                        c[1] = c[1] - p3.h - 100; //sposto la tabella prima
                    }
                }
            }

            if (elementi.Contains("blocchiPiastre")) 
            foreach (clBloccoPiastre bp in unione.blocchiPiastre) {
                if ((bp.esiste == 1)) disegna_bloccoPiastre(bp, ref VD, "U" + unione.numero.ToString());
            }

            if (elementi.Contains("BlocchiAncoraggio"))
            foreach (clBloccoAncoraggio ba in unione.BlocchiAncoraggio) {
                if ((ba.esiste == 1)) disegna_ancoraggio_3D(ba, ref VD);
            }

            if (elementi.Contains("piastre")) 
            foreach (clPiastra p in unione.piastre) {
                // The nested ifs act as one condition: esiste and stampa must both be 1.
                if ((p.esiste == 1))
                if (p.stampa == 1)
                    disegna_piastra(p, ref VD);
            }

            if (elementi.Contains("bulloni")) 
            foreach (clConnettore conn in unione.bulloni) {
                if (conn.esiste == 1)
                if (conn.stampa == 1)
                    disegna_connettore_3D(conn, ref VD);
            }

            if (elementi.Contains("asteCA")) 
            foreach (clAstaCA asta in unione.asteCA) {
                if ((asta.esiste == 1)) disegna_astaCA(asta, ref VD);
            }



            if (this.tsbVD2_showAxis.Checked == true) {
                VD.ShowWCSAxis = VDProLib5.VdConstUCSIcon.icoON | VDProLib5.VdConstUCSIcon.icoORIGIN;
            }
            else
                VD.ShowWCSAxis = VDProLib5.VdConstUCSIcon.icoOFF;

            // The view is set to top view in wireframe, and the zoom to extents is skipped when
            // tsbNoZoom2D_U is checked.
            clFunctionDisegna.VD_imposta_vista(ref VD, "VTOP", "WIRE", false);
            if (this.tsbNoZoom2D_U.Checked == false)
                VD.CommandAction.Zoom("E", 0, 0);
            layer_imposta("0");
        }


        /// <summary>
        /// Places one connector's 3D geometry at each of its holes and inserts the result into VD
        /// with connettore.MatrX. A connector with a nonzero length change in L_delta_file or
        /// L_delta_trasv, or with per-hole values that match its hole list, goes to
        /// disegna_connettore_3D_dL instead. Otherwise the connector block, its washers and its
        /// nuts are assembled in the "_Blocco" block, copied to every hole in the "_Gruppo" block,
        /// and that group is inserted once, or twice when MatrXSimm is set.
        /// </summary>
        private void disegna_connettore_3D(clConnettore connettore, ref AxVDProLib5.AxVDPro VD) {
            if (connettore == null) return;
            // Both arrays need at least two entries, because indexes 0 and 1 are read before any
            // length check.
            if ((connettore.L_delta_file[0] != 0) | (connettore.L_delta_file[1] != 0)) {
                disegna_connettore_3D_dL(connettore, ref VD);
                return;
            }
            if ((connettore.L_delta_trasv[0] != 0) | (connettore.L_delta_trasv[1] != 0)) {
                disegna_connettore_3D_dL(connettore, ref VD);
                return;
            }
            //controllo che sia giusta
            if (connettore.L_delta_trasv.Length > 2)
            if (connettore.L_delta_trasv.Length == (2 * connettore.foratura.Fori.Count) && connettore.disegna_da_fori == 1) {

                // This path needs L_delta_trasv to hold two values per hole, such as 8 values for
                // 4 holes, and needs the holes to be given explicitly with disegna_da_fori = 1.
                disegna_connettore_3D_dL(connettore, ref VD);
                return;
            }
            VDProLib5.vdBlock blk1, blk2, blk3;
            VDProLib5.vdInsert inserto;
            double[] p = new double[] { 0, 0, 0 };
            double[] orig = new double[] { 0, 0, 0 };
            double angolo, beta;

            if (VD.ActiveDocument.Layers.FindName(connettore.layername) == null)
                crea_layer(connettore.layername, connettore.layername);
            VD.ActiveDocument.ActiveLayer = connettore.layername;
            // angolo_alfa is in degrees and becomes the rotation, in radians, of the connector
            // inside blk2.
            angolo = connettore.angolo_alfa * PI / 180;


            // The connector block is built only when no block of that name exists; if it still
            // cannot be made, nothing is drawn.
            blk1 = VD.ActiveDocument.Blocks.FindName(connettore.blk3Dname);
            if ((object)blk1 == null)
                blk1 = disegna_connettore_blk3D(connettore, ref VD);
            if ((object)blk1 == null) return;

            string bname = connettore.blk3Dname + "_Blocco";
            string bname2 = connettore.blk3Dname + "_Gruppo";
            blk2 = VD.ActiveDocument.Blocks.FindName(bname);
            // Both helper blocks are removed and added again on every call, so they hold only the
            // current washers, nuts and holes.
            if ((object)blk2 != null) VD.ActiveDocument.Blocks.RemoveItem(blk2);
            blk3 = VD.ActiveDocument.Blocks.FindName(bname2);
            if ((object)blk3 != null) VD.ActiveDocument.Blocks.RemoveItem(blk3);

            blk2 = VD.ActiveDocument.Blocks.Add(connettore.blk3Dname + "_Blocco", orig); //per la scala
            blk3 = VD.ActiveDocument.Blocks.Add(connettore.blk3Dname + "_Gruppo", orig); //per la scala

            inserto = blk2.InsertBlock(p, connettore.blk3Dname, 1, 1, angolo);
            inserto.Label = "connettore-" + connettore.numero.ToString();
            inserto.Invalidate();

            //sposto la rotazione in blk2
            double Lbullone = 0; //altezza bullone totale
            if (connettore.rondella.esiste > 0) Lbullone = connettore.rondella.H;

            //a H fissa nel foro passante, a L fissa nel foro cieco
            // con stessa L le parti risultanti sotto piano hanno lunghezze diverse

            bool boolpass = false; if (connettore.tipo == 0) boolpass = true;
            // boolpass and boolcieco choose which washers and nuts are drawn. Type 0 sets both.
            // For type 4, boolpass needs barra_filettata_dado > 0 and boolcieco needs 2 or -1, so
            // a value of 1 sets only boolpass, 2 sets both, -1 sets only boolcieco and 0 sets
            // neither.
            if (connettore.tipo == 4 && connettore.barra_filettata_dado > 0) boolpass = true;

            bool boolcieco = false; if (connettore.tipo == 0) boolcieco = true;
            else if (connettore.tipo == 4)
            if (connettore.barra_filettata_dado == 2 || connettore.barra_filettata_dado == -1) boolcieco = true;

            if (connettore.rondella.esiste > 0) {
                // A positive rondella.auto sets the washer's outer diameter as a multiple of d and
                // writes it back to the connector: auto = 2 with d = 12 gives dext = 24.
                if (connettore.rondella.auto > 0) connettore.rondella.dext = connettore.rondella.auto * connettore.d;
                blk1 = disegna_rondella_blk3D(ref connettore.rondella, ref VD);
                if ((object)blk1 != null) {
                    //funzionava con il BULLONE
                    if (connettore.tipo == 0 || boolcieco) {
                        // The first washer sits at z = Lnetta - Lbullone, one washer thickness
                        // short of Lnetta, where the nut is inserted below.
                        p[0] = 0; p[1] = 0; p[2] = connettore.Lnetta - Lbullone;
                        inserto = blk2.InsertBlock(p, blk1.Name, 1, 1, 0); //inserto
                        inserto.Label = blk1.Name;
                        inserto.Invalidate();
                    }

                    // The second washer sits at rondella_dado_dist; for type 4 it is drawn only
                    // when boolpass is set.
                    if ((connettore.tipo != 4 | boolpass)) {
                        p[2] = connettore.rondella_dado_dist;
                        inserto = blk2.InsertBlock(p, blk1.Name, 1, 1, 0); //inserto
                        inserto.Invalidate();
                    }
                }
            } //fine disegno rondella

            // A nut is drawn for type 0, for type 4, and for type 5 only when rondella.esiste is
            // 1.
            if ((connettore.tipo == 0 || ((connettore.tipo == 5 && connettore.rondella.esiste == 1) | connettore.tipo == 4) == true)) {
                blk1 = disegna_dado_blk3D(connettore.d, ref VD);
                if ((object)blk1 != null) {
                    Lbullone = 0;
                    if (connettore.rondella.esiste > 0) Lbullone = connettore.rondella.H;
                    p[0] = 0; p[1] = 0; p[2] = connettore.Lnetta - 0 * Lbullone;
                    // For type 4 the nut at z = Lnetta is skipped unless boolcieco is set.
                    if ((connettore.tipo != 4 | boolcieco)) {
                        inserto = blk2.InsertBlock(p, blk1.Name, 1, 1, 0); // inserto
                        inserto.Label = blk1.Name;
                        inserto.Invalidate();
                    }

                    if (connettore.tipo == 4)
                    if ((boolpass)) {
                        // A type 4 rod with boolpass gets a second nut, placed at the negated
                        // sixth value of the nut block's bounding box.
                        p = (double[])blk1.GetBoundingBox();
                        p = new double[] { 0, 0, -p[5] - 0 * Lbullone };
                        inserto = blk2.InsertBlock(p, blk1.Name, 1, 1, 0); // inserto
                        inserto.Label = blk1.Name;
                        inserto.Invalidate();
                    }
                }
            } //fine disegno dado

            //row disegna con fori
            if (connettore.disegna_da_fori == 0) {
                // With disegna_da_fori = 0 the hole list is rebuilt from the row settings. Holes
                // in a row are u = dist_a1 apart along x, rows are v = dist_a2 apart going down in
                // y, and rows from index numero_file_long / 2 onward are moved down by a further
                // w. For 4 rows, v = 50 and w = 20, the rows lie at y = 0, -50, -120 and -170.
                double s, t, u, v, w, cat;
                int x1, y1, l, x, k;
                s = 0; t = 0;
                u = connettore.dist_a1;
                v = connettore.dist_a2;
                w = 0;
                x = connettore.foratura.numero_file_long / 2;
                w = clFunctionsGen.connettore_calcola_extra_dist_centrale(ref connettore, 0);



                x1 = 0; y1 = 0;
                // Fori is cleared here, so holes stored earlier are replaced by the ones computed
                // below.
                connettore.foratura.Fori.Clear();

                // The stagger offset defaults to half the long pitch and is replaced by scost_fila
                // when that is positive.
                double adjSpace = connettore.foratura.passo_long / 2;
                if (connettore.foratura.scost_fila > 0) adjSpace = connettore.foratura.scost_fila;

                if (connettore.foratura.sfalsamento_file == 1 & connettore.foratura.numero_file_long > 1) {
                    if (connettore.foratura.file_uguali == 0) x1 = 1;
                    s = adjSpace;
                }
                if (connettore.foratura.sfalsamento_file == 2 & connettore.foratura.numero_file_long > 1) {
                    if (connettore.foratura.file_uguali == 0) y1 = 1;
                    t = adjSpace;
                }
                beta = t; l = y1;
                int i = 0; //locale

                for (i = 0; i < connettore.foratura.numero_file_long; i++) {
                    beta = s;
                    l = x1;
                    // A row takes the offset t when func_is_dispari returns 1 for its index, and s
                    // otherwise.
                    if (clFunctionsGen.func_is_dispari(i) == 1) {
                        l = y1;
                        beta = t;
                    }
                    l = 0;
                    // l is reset first, so a row loses one hole only when its offset is positive
                    // and file_uguali is 0: with numero_file_trasv = 3, such a row gets 2 holes.
                    if ((beta > 0 == true & connettore.foratura.file_uguali == 0)) l = 1;
                    cat = -(i * v);
                    if (i >= x) cat = -(i * v) - w;
                    for (k = 0; k < connettore.foratura.numero_file_trasv - l; k++) {
                        // On top of the grid, each row and each hole can shift by scost_file and
                        // scost_x_fila per index, plus dx_foro and dy_foro per hole. For beta =
                        // 20, u = 40 and no shifts, hole k = 2 lies at x = 100.
                        double xscost = (i * connettore.foratura.scost_file[0]) + (k * connettore.foratura.scost_x_fila[0]) + k * connettore.foratura.dx_foro;
                        double yscost = (i * connettore.foratura.scost_file[1]) + (k * connettore.foratura.scost_x_fila[1]) + k * connettore.foratura.dy_foro;
                        p = new double[] { beta + k * u + xscost, cat + yscost, i * connettore.foratura.scost_file[2] + k * connettore.foratura.scost_x_fila[2] };
                        clForo f = new clForo();

                        // Only x and y are stored in the hole; the mirrored copy below takes the
                        // original's z from p.
                        f.Pin = new double[]{
                        p[0],
                        p[1]};
                        connettore.foratura.Fori.Add(f);

                        // Each hole gets its own copy of blk2; MatrXLocal is applied while the
                        // copy is still at orig, and only then is the copy moved to the hole.
                        inserto = blk3.InsertBlock(orig, blk2.Name, 1, 1, 0); // inserto
                        if ((object)connettore.MatrXLocal != null) inserto.Transformby(connettore.MatrXLocal);
                        inserto.Move(orig, p);
                        inserto.Invalidate();

                        //specular copy
                        if ((connettore.Specchia_vect != null)) {
                            // The mirrored copy reflects x about Specchia_vect[0] / 2 and y about
                            // Specchia_vect[1] / 2, each only when that component is nonzero: x =
                            // 100 with Specchia_vect[0] = 300 goes to 200. Mirrored copies are not
                            // added to Fori.
                            if ((connettore.Specchia_vect.Length >= 2)) {
                                if ((connettore.Specchia_vect[0] != 0 | connettore.Specchia_vect[1] != 0)) {
                                    p = new double[3] { f.Pin[0], f.Pin[1], p[2] };
                                    if ((connettore.Specchia_vect[0] != 0)) p[0] = -f.Pin[0] + connettore.Specchia_vect[0];
                                    if ((connettore.Specchia_vect[1] != 0)) p[1] = -f.Pin[1] + connettore.Specchia_vect[1];
                                    inserto = blk3.InsertBlock(orig, blk2.Name, 1, 1, 0); // inserto
                                    if ((object)connettore.MatrXLocal != null) inserto.Transformby(connettore.MatrXLocal);
                                    inserto.Move(orig, p);
                                    inserto.Invalidate();
                                }
                            }
                        }
                    }
                }
            } //fine disegno row

            // With disegna_da_fori = 1 the stored holes are used as they are. z comes from Pin[2]
            // when it exists and is 0 otherwise, and mirroring works as in the row case.
            if (connettore.disegna_da_fori == 1) {
                foreach (clForo f in connettore.foratura.Fori) {
                    p = new double[] { f.Pin[0], f.Pin[1], 0 };
                    if (f.Pin.Length > 2) p[2] = f.Pin[2];
                    inserto = blk3.InsertBlock(orig, blk2.Name, 1, 1, 0); // inserto
                    if ((object)connettore.MatrXLocal != null) inserto.Transformby(connettore.MatrXLocal);
                    inserto.Move(orig, p);
                    inserto.Invalidate();
                    if ((connettore.Specchia_vect != null)) {
                        if ((connettore.Specchia_vect.Length >= 2)) {
                            if ((connettore.Specchia_vect[0] != 0 | connettore.Specchia_vect[1] != 0)) {
                                p = new double[3] { f.Pin[0], f.Pin[1], f.Pin.Length > 2 ? f.Pin[2] : 0 };
                                if ((connettore.Specchia_vect[0] != 0)) p[0] = -f.Pin[0] + connettore.Specchia_vect[0];
                                if ((connettore.Specchia_vect[1] != 0)) p[1] = -f.Pin[1] + connettore.Specchia_vect[1];
                                inserto = blk3.InsertBlock(orig, blk2.Name, 1, 1, 0); // inserto
                                if ((object)connettore.MatrXLocal != null) inserto.Transformby(connettore.MatrXLocal);
                                inserto.Move(orig, p);
                                inserto.Invalidate();
                            }
                        }
                    }
                }
            }
            // The whole group enters the document as one insert, transformed by MatrX.
            inserto = VD.ActiveDocument.Entities.InsertBlock(orig, blk3.Name, 1, 1, 0);
            inserto.Transformby(connettore.MatrX);
            inserto.Label = "connettore-" + connettore.numero.ToString();
            inserto.Invalidate();
            // When MatrXSimm is set, a second insert is transformed by MatrX and then by
            // MatrXSimm, in that order.
            if ((object)connettore.MatrXSimm != null) {
                inserto = VD.ActiveDocument.Entities.InsertBlock(orig, blk3.Name, 1, 1, 0);
                inserto.Transformby(connettore.MatrX);
                inserto.Transformby(connettore.MatrXSimm);
                inserto.Label = blk1.Name;
                inserto.Invalidate();
            }
        } //fine disegna_connettore_3d
    }
}
