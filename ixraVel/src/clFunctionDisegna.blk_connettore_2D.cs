/*
 * Builds the 2D drawing blocks of a connector in the VDPro document: a side-view block and a
 * top-view block named from the connector, plus a composite block with washers and nuts.
 * disegna_blk_connettore_2D hands bolts, screws and Anker nails to their own routines by
 * connettore.tipo, and draws plain and threaded-rod profiles itself. Each routine deletes any
 * block that already has the target name before adding it again, so a redraw replaces the geometry
 * instead of adding to it. While drawing, the current layer is the connector's layer, and several
 * return paths set it back to "0". disegna_blk_connettore_2D_full draws the base blocks first if
 * they are missing, then inserts them into the composite block.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ixraVel
{
    /// <summary>
    /// Classe con funzioni statiche per il progetto
    /// </summary>
    internal partial class clFunctionDisegna
    {
        /// <summary>
        /// Disegna il blocco 2D del connettore: bullone-vite-piastra-connettore
        /// </summary>
        public static void disegna_blk_connettore_2D(ref clConnettore connettore, bool asse, ref AxVDProLib5.AxVDPro VD)
        {
            // A null connector draws nothing and leaves the document untouched.
            if (connettore == null)
                return;

            // tipi is indexed by tipo, so tipo must be a valid index into that array. A type whose
            // name is "connettore" gets no drawing.
            if (connettore.tipi[connettore.tipo] == "connettore")
                return;

            // For a threaded rod (tipo 4) the overall length is the net length plus a thread
            // allowance at each end. For example, Lnetta 100 and dL 10 give L 120.
            if (connettore.tipo == 4)
                connettore.L = connettore.Lnetta + 2 * connettore.barra_filettata_dL();
            // This runs after the line above, so an anchorage length replaces the second
            // allowance. With Lnetta 100, dL 10 and anchorage 30, L becomes 140.
            if (connettore.tipo == 4 && connettore.barra_filettata_L_ancoraggio > 0)
                connettore.L = connettore.Lnetta + connettore.barra_filettata_dL() + connettore.barra_filettata_L_ancoraggio;
           

            // The side and top blocks are always rebuilt under these two names. Any existing
            // geometry under them is discarded further down.
            string blkname = connettore.blk2Dname;
            string blkname_top = connettore.blk2Dname_top;
            double[] pt = new double[] { 0, 0, 0 };

            // A screw with vite_gambo 2 goes to the screw routine before any block is touched
            // here. That routine handles its own blocks and layer.
            if (connettore.tipo == 2 && connettore.vite_gambo == 2)
            {
                disegna_blk_vite_2D(ref connettore, "", false, asse, ref VD);
                layer_imposta("0", ref VD);
                return;
            }

            // Type 6 is drawn by the Anker nail routine, which erases and recreates its own three
            // blocks.
            if (connettore.tipo == 6)
            {
                disegna_blk_chiodo_Anker_2D(ref connettore, "", false, asse, ref VD);
                layer_imposta("0", ref VD);
                return;
            }

            // The old blocks are removed and then re-added empty at the origin. Without this, a
            // second call would stack new geometry on top of the old.
            VDProLib5.vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            VDProLib5.vdBlock blk_top = VD.ActiveDocument.Blocks.FindName(blkname_top);

            if (blk != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk);
            if (blk_top != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk_top);

            blk = VD.ActiveDocument.Blocks.Add(blkname, pt);
            blk_top = VD.ActiveDocument.Blocks.Add(blkname_top, pt);

            // Ratio of the top-view circle radius to the diameter. For example, d 16 gives a
            // radius of 12.
            double f = 0.75;

            VDProLib5.vdLine line;
            VDProLib5.vdPolyline polyline;
            double[] p1 = new double[] { 0, 0, 0 }, p2 = new double[] { 0, 0, 0 };
            double[] p0 = new double[] { 0, 0, 0 };
            // For bolts and screws the delegated routine again removes and re-adds both blocks.
            // The empty blocks created above therefore do not survive.
            layer_imposta(connettore.layername, ref VD);
            if (connettore.tipo == 0) //bullone
            {
                disegna_blk_bullone_2D(ref connettore, asse, ref VD);
                layer_imposta("0", ref VD);
                return;
            }
            else if (connettore.tipo == 2) // vite
            {
                disegna_blk_vite_2D(ref connettore, "", false, asse, ref VD);
                layer_imposta("0", ref VD);
                return;
            }
            blk = VD.ActiveDocument.Blocks.Add(blkname, pt);

            // corr is the absolute chamfer size, 12% of the diameter. For example, d 20 gives corr
            // 2.4.
            double corr = connettore.d * 0.12;
            layer_imposta(connettore.layername, ref VD);
            // Closed outline from (d/2,0) up to (d/2,L), across to -d/2 and back down. For tipo 4,
            // chamfer vertices at ±(d/2-corr) stick out by corr past both ends. With d 20 and L
            // 140, the top edge runs from (7.6,142.4) to (-7.6,142.4).
            polyline = blk.AddPolyLine(new double[1, 3]);
            p1[0] = connettore.d / 2; polyline.AppendVertex(p1);
            p2 = new double[] { connettore.d / 2,  connettore.L  }; polyline.AppendVertex(p2);
            if (connettore.tipo == 4)
            {
                p2 = new double[] { connettore.d / 2 - corr, connettore.L + corr }; polyline.AppendVertex(p2);
                p2 = new double[] { -connettore.d / 2 + corr, connettore.L + corr }; polyline.AppendVertex(p2);
            }
            p2 = new double[] { -connettore.d / 2, connettore.L }; polyline.AppendVertex(p2);
            p2 = new double[] { -connettore.d / 2, 0 }; polyline.AppendVertex(p2);
            if (connettore.tipo == 4)
            {
                p2 = new double[] { -connettore.d / 2 + corr, -corr }; polyline.AppendVertex(p2);
                p2 = new double[] { connettore.d / 2 - corr, -corr }; polyline.AppendVertex(p2);
            }
            p2 = new double[] { connettore.d / 2, 0 }; polyline.AppendVertex(p2);
            polyline.Flag = VDProLib5.VdConstPlineFlag.VdPlineClosed;

            if (connettore.tipo == 4)
            {
                // L here is the thread allowance, not the connector length. d2 is the thread
                // length at the far end, which is the anchorage length when one is set.
                double L = connettore.barra_filettata_dL();
                double d2 = L;
                if (connettore.barra_filettata_L_ancoraggio > 0)
                    d2 = connettore.barra_filettata_L_ancoraggio;

                // Shifting down by dL places the rod from -dL to Lnetta+d2. The net part then
                // starts at y 0.
                polyline.Move(p0, new double[] { 0, -L });

                // Bottom thread zone: crossing lines at -dL and at 0, plus two root lines set in
                // by corr that run past the end by corr.
                p1 = new double[] { -connettore.d / 2, -L }; p2 = new double[] { connettore.d / 2, -L };
                line = blk.AddLine(p1, p2);
                p1 = new double[] { -connettore.d / 2, 0 }; p2 = new double[] { connettore.d / 2, 0 };
                line = blk.AddLine(p1, p2);
                p1 = new double[] { -connettore.d / 2 + corr, 0 }; p2 = new double[] { p1[0], -L - corr };
                line = blk.AddLine(p1, p2);
                p1 = new double[] { connettore.d / 2 - corr, 0 }; p2 = new double[] { p1[0], -L - corr };
                line = blk.AddLine(p1, p2);

                //fine barra
                p1 = new double[] { -connettore.d / 2, connettore.L - L }; p2 = new double[] { connettore.d / 2, p1[1] };
                line = blk.AddLine(p1, p2);
                p1 = new double[] { -connettore.d / 2, connettore.L - L - d2 }; p2 = new double[] { connettore.d / 2, p1[1] };
                line = blk.AddLine(p1, p2);
                // p1[1] is reused from the lower crossing line just drawn. The root line therefore
                // rises d2+corr to reach the chamfered tip.
                p1 = new double[] { -connettore.d / 2 + corr, p1[1] }; p2 = new double[] { p1[0], p1[1] + d2 + corr };
                line = blk.AddLine(p1, p2);
                // p2[1] is the top y of the previous root line, so both root lines end at the same
                // height.
                p1 = new double[] { connettore.d / 2 - corr, p1[1] }; p2 = new double[] { p1[0], p2[1] };
                line = blk.AddLine(p1, p2);
            }

            // The bounding box is read as min-x, min-y, max-x, max-y. The axis is a vertical line
            // through x 0 that extends 10 past the profile at both ends.
            if (asse)
            {
                double[] b = (double[])blk.GetBoundingBox();
                p1 = new double[] { 0, b[1] - 10 };
                p2 = new double[] { 0, b[3] + 10 };
                line = blk.AddLine(p1, p2);
                line.PenStyle = VDProLib5.VdConstPen.VdPen6File_Visibility;
                line.LineTypeScale = linescale;
            }

            // Top-view radius is 0.75·d, or d/2 for tipo 3. For d 16 that is 12, or 8 for tipo 3.
            // A washer adds a second circle of radius dext/2.
            double R;
            R = connettore.d * f;
            if (connettore.tipo == 3)
                R = connettore.d / 2;
            p0 = new double[] { 0, 0 };
            VDProLib5.vdCircle circle;

            circle = blk_top.AddCircle(p0, R);
            circle.LayerName = connettore.layername;
            if (connettore.rondella.esiste == 1)
            {
                circle = blk_top.AddCircle(p0, connettore.rondella.dext / 2);
                circle.LayerName = connettore.layername;
            }

            layer_imposta("0", ref VD);
            return;
        }

        /// <summary>
        /// Disegna il blocco 2D del bullone
        /// </summary>
        public static void disegna_blk_bullone_2D(ref clConnettore bullone, bool asse, ref AxVDProLib5.AxVDPro VD)
        {
            // Same length rule as the caller for a threaded rod, without the anchorage case.
            // Lnetta 100 with dL 10 gives L 120.
            if (bullone.tipo == 4)
            {
                double L = bullone.barra_filettata_dL();
                bullone.L = bullone.Lnetta + 2 * L;
            }

            string blkname = bullone.blk2Dname;
            string blkname_top = bullone.blk2Dname_top;
            double[] pt = new double[] { 0, 0, 0 };

            // Both blocks are replaced in the same way as in the caller, so this routine is
            // self-contained when called directly.
            VDProLib5.vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            VDProLib5.vdBlock blk_top = VD.ActiveDocument.Blocks.FindName(blkname_top);
            if (blk != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk);
            if (blk_top != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk_top);

            blk = VD.ActiveDocument.Blocks.Add(blkname, pt);
            blk_top = VD.ActiveDocument.Blocks.Add(blkname_top, pt);

            // Unlike the caller, corr here is a ratio. It is multiplied by d to get the chamfer
            // depth, which is kept in d.
            double corr = 0.12;
            double d = 0;
            double f = 0.75;
            VDProLib5.vdInsert ins;
            VDProLib5.vdLine line;
            VDProLib5.vdPolyline polyline;
            double[] p1 = new double[] { 0, 0, 0 }, p2 = new double[] { 0, 0, 0 };
            VDProLib5.vdCircle circle;

            layer_imposta(bullone.layername, ref VD);

            blk = VD.ActiveDocument.Blocks.Add(blkname, pt);

            layer_imposta(bullone.layername, ref VD);
            polyline = blk.AddPolyLine(new double[1, 2]);
            if (bullone.tipo == 0) //bullone
            {
                //punti ordinati 
                p1[0] = bullone.d / 2; polyline.AppendVertex(p1);
                p1 = new double[] { bullone.d / 2, bullone.L }; polyline.AppendVertex(p1);
                d = bullone.d * corr;
                p1 = new double[] { bullone.d / 2 - d, bullone.L + d }; polyline.AppendVertex(p1);
                p1[0] = -p1[0]; polyline.AppendVertex(p1);
                p1[1] = p1[1] - d; p1[0] = p1[0] - d; polyline.AppendVertex(p1);
                p2 = new double[] { -bullone.d / 2, 0 }; polyline.AppendVertex(p2);
            }
            // Other types except the rod are drawn lying horizontally: a rectangle from x 0 to L,
            // d high, centred on y 0.
            if (bullone.tipo > 0 && bullone.tipo != 4) // piastrina o vite
            {
                p2[1] = bullone.d / 2;  polyline.AppendVertex(p2);
                p1 = new double[] { bullone.L, bullone.d / 2 };  polyline.AppendVertex(p1);
                p1 = new double[] { bullone.L, -bullone.d / 2 };  polyline.AppendVertex(p1);
                p1 = new double[] { 0, -bullone.d / 2 };  polyline.AppendVertex(p1);
            }
            // The threaded rod uses the same outline as the bolt. The thread marks are added
            // below.
            if (bullone.tipo == 4) // barra filettata
            {
                double dL = bullone.barra_filettata_dL();
                //punti ordinati 
                p1[0] = bullone.d / 2; polyline.AppendVertex(p1);
                p1 = new double[] { bullone.d / 2, bullone.L }; polyline.AppendVertex(p1);
                d = bullone.d * corr;
                p1 = new double[] { bullone.d / 2 - d, bullone.L + d }; polyline.AppendVertex(p1);
                p1[0] = -p1[0]; polyline.AppendVertex(p1);
                p1[1] = p1[1] - d; p1[0] = p1[0] - d; polyline.AppendVertex(p1);
                p2 = new double[] { -bullone.d / 2, 0 }; polyline.AppendVertex(p2);
            }
            //bordo della testa per visualizzazione lato corto
            if (blk_top == null)
            {
                d = bullone.d / 2;
                circle = blk_top.AddCircle(pt, d);
                circle.LayerName = bullone.layername;
            }
            
            polyline.Flag = VDProLib5.VdConstPlineFlag.VdPlineClosed;
            // The local d still holds the chamfer depth from the profile. These lines mark the
            // thread from Lnetta up to the tip: a crossing line at Lnetta, two root lines set in
            // by the depth, and a line at L.
            if (bullone.tipo == 0)
            {
                p1 = new double[] { bullone.d / 2, bullone.Lnetta }; p2 = new double[] { -bullone.d / 2, bullone.Lnetta };
                line = blk.AddLine(p1, p2);
                p1 = new double[] { bullone.d / 2 - d, bullone.Lnetta }; p2 = new double[] { bullone.d / 2 - d, bullone.L + d };
                line = blk.AddLine(p1, p2);
                p1 = new double[] { -bullone.d / 2 + d, bullone.Lnetta }; p2 = new double[] { -bullone.d / 2 + d, bullone.L + d };
                line = blk.AddLine(p1, p2);
                p1 = new double[] { bullone.d / 2, bullone.L }; p2 = new double[] { -bullone.d / 2, bullone.L };
                line = blk.AddLine(p1, p2);
            }
            if (bullone.tipo == 4)
            {
                p1 = new double[] { bullone.d / 2, bullone.Lnetta }; p2 = new double[] { -bullone.d / 2, bullone.Lnetta };
                line = blk.AddLine(p1, p2);
                p1 = new double[] { bullone.d / 2 - d, bullone.Lnetta }; p2 = new double[] { bullone.d / 2 - d, bullone.L + d };
                line = blk.AddLine(p1, p2);
                p1 = new double[] { -bullone.d / 2 + d, bullone.Lnetta }; p2 = new double[] { -bullone.d / 2 + d, bullone.L + d };
                line = blk.AddLine(p1, p2);
                p1 = new double[] { bullone.d / 2, bullone.L }; p2 = new double[] { -bullone.d / 2, bullone.L };
                line = blk.AddLine(p1, p2);

            }
            // The library head, if present, is inserted at the origin, scaled by d on both axes
            // and turned by PI. Any exception is swallowed, so a failed insert leaves just the
            // profile.
            if (bullone.tipo == 0)
            {
                try
                {
                    VDProLib5.vdBlock blkt = VD.ActiveDocument.Blocks.FindName("libblk_testa_bullone_std_0");
                    if (blkt != null)
                    {
                        ins = blk.InsertBlock(pt, blkt.Name, bullone.d, bullone.d, PI);
                        ins.Invalidate(); ins.LayerName = bullone.layername;
                    }
                }
                catch
                {
                }
            }
            // Default axis is vertical, 5 past the box. When the box height is below b[2]+b[0], a
            // horizontal axis along y 0 is drawn instead, 5 past the x-extent.
            if (asse)
            {
                double[] b = (double[])blk.GetBoundingBox();
                p1 = new double[] { 0, b[1] - 5 };
                p2 = new double[] { 0, b[3] + 5 };
                if (b[3] - b[1] < b[2] + b[0])
                {
                    p1 = new double[] { b[0] - 5, 0 };
                    p2 = new double[] { b[2] + 5, 0 };
                }
                    line = blk.AddLine(p1, p2);
                line.PenStyle = VDProLib5.VdConstPen.VdPen6File_Visibility;
                line.LineTypeScale = 1;
            }

            // Top view of the bolt: the library head block if it exists, otherwise a circle of
            // radius 0.75·d with a hexagon around it.
            double rr;
            if (bullone.tipo == 0)
            {
                rr = bullone.d * f;
                if (VD.ActiveDocument.Blocks.FindName(libblk_testa_bullone_top_std_d1_name) != null)
                {
                    ins = blk_top.InsertBlock(pt, libblk_testa_bullone_top_std_d1_name, bullone.d, bullone.d, PI);
                    ins.LayerName = bullone.layername; ins.Invalidate();
                }
                else
                {
                    circle = blk_top.AddCircle(pt, rr);
                    // rr/cos30° turns the circle radius into the hexagon's corner radius, so the
                    // flats touch the circle. For d 16, rr is 12 and the corners sit at about
                    // 13.86. Six vertices are taken from geomPolar, each with the angle advanced
                    // by PI/3.
                    double a = 0; d = rr / Math.Cos(30 * PI / 180);
                    p1 = clFunctionsGen.geomPolar(pt, a, d);
                    a = a + PI / 3;
                    p2 = clFunctionsGen.geomPolar(pt, a, d);
                    polyline = blk_top.AddPolyLine(new double[2, 2] { { p1[0], p1[1] }, { p2[0], p2[1] } });
                    a = a + PI / 3;
                    p2 = clFunctionsGen.geomPolar(pt, a, d);
                    polyline.AppendVertex(p2);
                    a = a + PI / 3;
                    p2 = clFunctionsGen.geomPolar(pt, a, d);
                    polyline.AppendVertex(p2);
                    a = a + PI / 3;
                    p2 = clFunctionsGen.geomPolar(pt, a, d);
                    polyline.AppendVertex(p2);
                    a = a + PI / 3;
                    p2 = clFunctionsGen.geomPolar(pt, a, d);
                    polyline.AppendVertex(p2);
                    polyline.Flag = VDProLib5.VdConstPlineFlag.VdPlineClosed;
                }
                // The washer circle is added only in the bolt branch of this routine.
                if (bullone.rondella.esiste == 1)
                {
                    circle = blk_top.AddCircle(pt, bullone.rondella.dext / 2);
                    circle.LayerName = bullone.layername;
                }
            }
            layer_imposta("0", ref VD);

        }


        /// <summary>
        /// Disegna il blocco 2D del chiodo Anker
        /// </summary>
        public static void disegna_blk_chiodo_Anker_2D(ref clConnettore vite, string tipo, bool dimensione_unitaria, bool asse, ref AxVDProLib5.AxVDPro VD)
        {
            // The nail uses three blocks: side view, detail and top view. Any that exist are
            // erased before being added again below.
            string blkname = vite.blk2Dname;
            string blkname_det = vite.blk2D_dettaglio;
            string blkname_top = vite.blk2Dname_top;

            double[] pt = new double[] { 0, 0, 0 };

            VDProLib5.vdBlock blk_pr = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk_pr != null)
                blk_pr.Erase();

            VDProLib5.vdBlock blk_pr_top = VD.ActiveDocument.Blocks.FindName(blkname_top);
            if (blk_pr_top != null)
                blk_pr_top.Erase();

            VDProLib5.vdBlock blk_pr_det = VD.ActiveDocument.Blocks.FindName(blkname_det);
            if (blk_pr_det != null)
                blk_pr_det.Erase();

            // f sets the ring pitch, hg = 0.24·d. hp is the head-and-shank height below the ringed
            // part, 20 from d 100 upward. L1 = L - hp.
            double f = 0.24;
            double scala = 1;
            double dr = vite.d;
            double hp = 10;
            if (dr > 60 && dr < 6)
                hp = 15;
            if (dr >= 100)
                hp = 20;

            double L1 = vite.L - hp;
            // The head plate is 2·d wide and 1.4 thick, or 2 when d exceeds 4. The point's base
            // width a0 is 1.1·d, except exactly 6.5 when d is 6.
            double bx = 2 * vite.d ;
            double by = 1.4;
            if (vite.d > 4)
                by = 2;
            double a0 = 1.1 * dr;
            if (dr == 6.0)
                a0 = 6.5;
            VDProLib5.vdInsert ins;

            layer_imposta(vite.layername, ref VD);
            // Clears the connector's library block name when it is the default or has no archive
            // id. This changes the connector seen by callers.
            if (vite.libblk2D == "libblk_vite_00" || vite.vite_archivio_id == "")
                vite.libblk2D = "";

            blk_pr = VD.ActiveDocument.Blocks.Add(blkname, pt);
            blk_pr_top = VD.ActiveDocument.Blocks.Add(blkname_top, pt);
            blk_pr_det = VD.ActiveDocument.Blocks.Add(blkname_det, pt);
            VDProLib5.vdRect rect;
            VDProLib5.vdPolyline polyline;
            double[] p1, p3;
            layer_imposta(vite.layername, ref VD);
            double xg = 0;
            double hg = dr * f;
            // ht is the height of an equilateral triangle with side a0, i.e. the point. For d 6,
            // a0 is 6.5, ht about 5.63 and hg 1.44.
            double ht = a0 * Math.Tan(PI / 3) / 2;

            // The head plate sits below y 0. Above it, a trapezoid h = 1.5·by high narrows from
            // width d+1 to d.
            p1 = new double[] { -bx / 2, -by }; rect = blk_pr.AddRect(p1, bx, by); rect.LayerName = vite.layername;
            double w = dr + 1; double h = 1.5 * by;
            p1 = new double[] { -w / 2, 0}; polyline = blk_pr.AddPolyLine(p1);
            polyline.AppendVertex(p1);
            p1 = new double[] { -dr / 2, h}; polyline.AppendVertex(p1);
            p1 = new double[] { dr / 2, h}; polyline.AppendVertex(p1);
            p1 = new double[] { w / 2, 0}; polyline.AppendVertex(p1);
            polyline.LayerName = vite.layername;
            xg = h;
            // The smooth shank runs from h up to hp. For d 6 and L 60, hp is 10 and h is 3, so it
            // spans 3 to 10 and xg ends at 10.
            w = vite.L - L1 - h;
            p1 = new double[]{ - dr / 2, xg }; rect = blk_pr.AddRect(p1, dr, w); rect.LayerName = vite.layername;
            xg = p1[1] + rect.Height;

            // The detail block receives the head and shank drawn so far by inserting the side
            // block and exploding it. This must happen before the side view's plain shank and
            // point are added.
            ins = blk_pr_det.InsertBlock(pt, blk_pr.Name, 1, 1, 0);
            ins.Invalidate();
            ins.Explode(false);

            double[,] p;
            // Ring profile: a trapezoid from width a0 at its base to d at height hg. It is stacked
            // every hg in the detail block, starting at xg.
            p = new double[4, 2] { { -a0 / 2, 0 }, { -dr / 2, hg }, { dr / 2, hg }, { a0 / 2, 0 } };
            p1 = new double[] { -dr / 2, xg }; rect = blk_pr.AddRect(p1, dr, vite.L - ht - xg );
            rect.LayerName = vite.layername;
            // The hg guard stops an endless loop when d is zero or negative. Continuing the
            // example, rings start at 10, 11.44 and so on, 31 in all, and xg finishes at 54.64,
            // just past L-ht = 54.37.
            do
            {
                if (hg <= 0) break;
                p3 = new double[2] { 0, xg };
                polyline = blk_pr_det.AddPolyLine(p);
                polyline.LayerName = vite.layername;
                polyline.Move(pt, p3);
                xg = xg + hg;
            }
            while (!(xg >= vite.L - ht));

            // The detail point starts where the last ring ended, at xg, and closes at the tip
            // (0,L).
            p1 = new double[] { -a0 / 2, xg };
            polyline = blk_pr_det.AddPolyLine(p1);
            polyline.AppendVertex(p1);
            p1 = new double[] { 0, vite.L }; polyline.AppendVertex(p1);
            p1 = new double[] { a0 / 2, xg }; polyline.AppendVertex(p1);
            p1 = new double[] { -a0 / 2, xg }; polyline.AppendVertex(p1);
            polyline.LayerName = vite.layername;

            // The side view has a plain shank up to L-ht and a point from there to the tip,
            // without rings.
            p1 = new double[] { -a0 / 2, vite.L - ht };
            polyline = blk_pr.AddPolyLine(p1);
            polyline.AppendVertex(p1);
            p1 = new double[] { 0, vite.L }; polyline.AppendVertex(p1);
            p1 = new double[] { a0 / 2, vite.L - ht }; polyline.AppendVertex(p1);
            p1 = new double[] { -a0 / 2, vite.L - ht }; polyline.AppendVertex(p1);
            polyline.LayerName = vite.layername;


            // The top view shows two concentric circles: the shank, with radius d/2, and the ring
            // or point base, with radius a0/2.
            scala = vite.d / 2;
            p1 = new double[2];
            VDProLib5.vdCircle circle;
            circle = blk_pr_top.AddCircle(p1, scala);
            circle.LayerName = vite.layername;
            circle = blk_pr_top.AddCircle(p1, a0 / 2);
            circle.LayerName = vite.layername;

            layer_imposta("0", ref VD);
        }
        /// <summary>
        /// Disegna il blocco 2D della vite
        /// </summary>
        public static void disegna_blk_vite_2D(ref clConnettore vite, string tipo, bool dimensione_unitaria, bool asse, ref AxVDProLib5.AxVDPro VD)
        {
            string blkname = vite.blk2Dname;
            string blkname_top = vite.blk2Dname_top;
            double[] p0 = new double[] { 0, 0, 0 };
            
            VDProLib5.vdBlock blk_pr, blk_pr_top;
            
            // Existing side and top blocks are erased and added again under the same names before
            // drawing.
            blk_pr = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk_pr != null)
            {
                blk_pr.Erase();
                VD.ActiveDocument.Blocks.Add(vite.blk2Dname, p0);
            }
            blk_pr_top = VD.ActiveDocument.Blocks.FindName(blkname_top);
            if (blk_pr_top != null)
            {
                blk_pr_top.Erase();
                VD.ActiveDocument.Blocks.Add(vite.blk2Dname_top, p0);
            }
           
            double scalaf = 1;
            double scalag = 1;
            double scalaL = 1;
            double scaladh = 1;
            double rotazione = 0;
            double L1 = 0, L2 = 0, L3 = 0;
            double d22 = vite.d;
            VDProLib5.vdInsert ins;

            double[] pt = new double[] { 0, 0, 0 };
            double[] p1 = new double[] { 0, 0, 0 }, p2 = new double[] { 0, 0, 0 };
            layer_imposta(vite.layername, ref VD);
            // A cleared library name makes the library lookup below skip straight to the generic
            // drawing.
            if (vite.libblk2D == "libblk_vite_00" || vite.vite_archivio_id == "")
                vite.libblk2D = "";

            
            blk_pr = VD.ActiveDocument.Blocks.Add(blkname, p0);
            blk_pr_top = VD.ActiveDocument.Blocks.Add(blkname_top, p0);

            layer_imposta(vite.layername, ref VD);
            // A Witte screw with viteWT data is drawn from its own block at unit scale, with an
            // optional axis. The method returns there with no top view. If that block is missing,
            // drawing falls through to the cases below.
            if (vite.vite_gambo == 2 && vite.tipo == 2)    //vite witte
            {
                L2 = vite.d;
                L3 = vite.d;

                //testa
                if (vite.viteWT != null)
                {
                    L2 = vite.viteWT.testa_d;
                    L3 = vite.viteWT.testa_L;

                    vite.viteWT.Lc();

                    string blkname_WT = vite.viteWT.bll2D_name;
                    VDProLib5.vdBlock blh = VD.ActiveDocument.Blocks.FindName(blkname_WT);
                    if (blh != null)
                    {
                        ins = blk_pr.InsertBlock(pt, blkname_WT, 1, 1, rotazione);
                        ins.Invalidate(); ins.LayerName = vite.layername;
                        {
                            VDProLib5.vdLine line;
                            double[] b;
                            if (asse)
                            {
                                b = (double[])blk_pr.GetBoundingBox();
                                double[] po1 = new double[] { 0, b[1] - 10, 0 }, po2 = new double[] { 0, b[3] + 10, 0 };
                                line = blk_pr.AddLine(po1, po2);
                                line.PenStyle = VDProLib5.VdConstPen.VdPen6File_Visibility;
                                line.LineTypeScale = linescale;
                                b = (double[])blh.GetBoundingBox();
                            }
                        }
                        return;
                    }
                }
            }
            // Library screw: width is scaled by libblk2D_scala_d and length by libblk2D_scala_L,
            // falling back to d and L when they are zero. Names containing VGZ or VGS are turned
            // by PI. Nothing else is drawn after it.
            VDProLib5.vdBlock blk_vite = null;
            if (vite.libblk2D != "")
                blk_vite = VD.ActiveDocument.Blocks.FindName(vite.libblk2D);
            if(blk_vite != null)
            {
                d22 = vite.libblk2D_scala_d;
                L1 = vite.libblk2D_scala_L;
                if (d22 == 0)
                    d22 = vite.d;
                if (L1 == 0)
                    L1 = vite.L;

                if (blk_vite.Name.Contains("VGZ") || blk_vite.Name.Contains("VGS")) { rotazione = PI; }
                ins = blk_pr.InsertBlock(pt, blk_vite.Name, d22, L1, rotazione);
                ins.Invalidate();ins.LayerName = vite.layername;
                {
                    VDProLib5.vdLine line;
                    double[] b;
                    if (asse)
                    {
                        b = (double[])blk_pr.GetBoundingBox();
                        double[] po1 = new double[] { 0, b[1] - 10, 0 }, po2 = new double[] { 0, b[3] + 10, 0 };
                        line = blk_pr.AddLine(po1, po2);
                        line.PenStyle = VDProLib5.VdConstPen.VdPen6File_Visibility;
                        line.LineTypeScale = linescale;
                        b = (double[])blk_vite.GetBoundingBox();
                    }
                }
                return;
            }

            // yt is the smooth shank length below the thread and L the threaded length. For
            // example, vite.L 100 with a 40 smooth shank gives thread from 40 to 100. With no
            // smooth shank the whole length is threaded. With vite_gambo 1 the thread takes the
            // last vite_L_filettata.
            double yt = 0;
            double L = vite.vite_L_filettata;
            if (vite.vite_gambo == 0 && vite.vite_L_gambo_liscio > 0)
            {                
                yt = vite.vite_L_gambo_liscio;
                L = vite.L - vite.vite_L_gambo_liscio;
            }
            if (vite.vite_gambo == 0 && vite.vite_L_gambo_liscio == 0)
            {
                L = vite.L;
            }
            if (vite.vite_gambo == 1)
            {
                yt = vite.L - vite.vite_L_filettata;
                L = vite.vite_L_filettata;
            }

            if(yt > 0)
            {
                p1 = new double[2];
                p1[0] = -vite.d / 2;
                blk_pr.AddRect(p1, vite.d, yt);
            }

            //disegno la testa
            L2 = vite.dh;
            if (vite.dh < 0)
                L2 = -vite.d * vite.dh;

             L3 = vite.vite_h_testa;
             if (vite.vite_h_testa == 0) 
                L3 = vite.d;

            p1 = new double[] { -L2 / 2, -L3 };
            blk_pr.AddRect(p1, L2, L3);
            blk_vite = VD.ActiveDocument.Blocks.FindName("LIBBLK_VITE_FILETTO");

            // The thread block is stretched to width d and length L, and inserted at yt-b[1] so
            // its lower edge lands on yt. For a 1×10 block with d 8 and L 60, the scales are 8 and
            // 6. A zero width or height falls back to scale 1.
            if (blk_vite != null && L > 0)
            {
                double[] b = (double[])blk_vite.GetBoundingBox();
                scalaf = b[2] - b[0];scalag = b[3] - b[1];
                scaladh = vite.d / scalaf; scalaL = L / scalag;
                if (scalaf == 0) scaladh = 1;
                if (scalag == 0) scalaL = 1;
                p1 = new double[] { 0, yt - b[1] };
                ins = blk_pr.InsertBlock(p1, blk_vite.Name, scaladh, scalaL , rotazione);
                ins.Invalidate(); ins.LayerName = vite.layername;
            }
            else
            {
                //filetto rettangolare
                VDProLib5.vdPolyline pl;
                p0 = new double[] { -vite.d / 2, yt };
                pl = blk_pr.AddPolyLine(p0);
                p1[1] = p0[1] + L - vite.d; p1[0] = p0[0]; pl.AppendVertex(p1);
                p1[1] = p1[1] + vite.d; p1[0] = 0; pl.AppendVertex(p1);
                p1[1] = p1[1] - vite.d; p1[0] = vite.d / 2; pl.AppendVertex(p1);
                p1[1] = p0[1]; p1[0] = vite.d / 2; pl.AppendVertex(p1);
                pl.AppendVertex(p0);
                VDProLib5.vdLine line;
                // The loop gets its own array here rather than writing into the one handed to the
                // polyline.
                p0 = new double[] { p0[0], p0[1] };
                // Diagonal hatching every d from yt+d, each line rising d over a width of d. It
                // stops once the start passes vite.L-2·d. For yt 0, vite.L 50 and d 8, lines start
                // at 8, 16, 24 and 32.
                for (; ; )
                {
                    p0[1] = p0[1] + vite.d; if (p0[1] > vite.L - 2 * vite.d) break;
                    line = blk_pr.AddLine(p0, new double[] { p0[0] + vite.d , p0[1] + vite.d  });
                }

                if (asse)
                {
                    double[] b = (double[])blk_pr.GetBoundingBox();
                    p1 = new double[] { 0, b[1] - 10, 0 }; p2 = new double[] { 0, b[3] + 10, 0 };
                    line = blk_pr.AddLine(p1, p2);
                    line.PenStyle = VDProLib5.VdConstPen.VdPen6File_Visibility;
                    line.LineTypeScale = linescale;
                }
            }

            // The top view is scaled by 1/d, so the shank circle always has radius 0.5. For d 8
            // and head width 16, the head circle has radius 1 and the cross arms reach ±1.5. A
            // non-positive d returns without a top view.
            scaladh = 1 / vite.d;
            if (vite.d <= 0)
                return;
          
            VDProLib5.vdCircle circle;
            circle = blk_pr_top.AddCircle(pt, 0.5 * L2 * scaladh );
            circle.LayerName = vite.layername;
            circle = blk_pr_top.AddCircle(pt, scaladh *  vite.d / 2);
            circle.LayerName = vite.layername;
            //croce
            VDProLib5.vdLine lineh;
            p1 = new double[] { -1.5 * scaladh * L2 / 2, -0 };
            p2 = new double[] { 1.5 * scaladh * L2 / 2, -0 };
            lineh = blk_pr_top.AddLine(p1, p2);
            lineh.LayerName = vite.layername;
            lineh.PenStyle = VDProLib5.VdConstPen.VdPen6File_Visibility;
            p1 = new double[] { -0, -1.5 * scaladh * L2 / 2 };
            p2 = new double[] { -0, 1.5 * scaladh * L2 / 2 };
            lineh = blk_pr_top.AddLine(p1, p2);
            lineh.LayerName = vite.layername;
            lineh.PenStyle = VDProLib5.VdConstPen.VdPen6File_Visibility;

            layer_imposta("0", ref VD);
            return;
        }



        /// <summary>
        /// Disegna il blocco connettore completo
        /// </summary>
        public static VDProLib5.vdBlock disegna_blk_connettore_2D_full(clConnettore connettore, double Lnetta, string blkname, double[] Pins, ref AxVDProLib5.AxVDPro VD )
        {
            // A null connector yields null, so callers must handle a missing block.
            if (connettore == null)
                return null;

            // The base blocks are drawn, with an axis, only when the side block is missing. If it
            // still does not exist afterwards, null is returned.
            if (VD.ActiveDocument.Blocks.FindName(connettore.blk2Dname) == null)
                disegna_blk_connettore_2D(ref connettore, true , ref VD);
            if (VD.ActiveDocument.Blocks.FindName(connettore.blk2Dname) == null)
                return null;

            // A nail gets no composite block; its side-view block is returned as it is.
            if (connettore.is_tipo_chiodo())
                return VD.ActiveDocument.Blocks.FindName(connettore.blk2Dname );

            // A null or short insertion point falls back to the origin.
            if (Pins == null)
                Pins = new double[2];
            if (Pins.Length < 2)
                Pins = new double[2];

            if (blkname == "")
                blkname = connettore.blk2DFullname;

            VDProLib5.vdBlock blk;
            // Any existing composite block is removed, then re-created with Pins as its base
            // point.
            blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null)
                VD.ActiveDocument.Blocks.RemoveItem(blk);

            blk = VD.ActiveDocument.Blocks.Add(blkname, Pins);

            VDProLib5.vdInsert ins;
            double[] p = new double[] { 0, 0 };
            ins = blk.InsertBlock(p, connettore.blk2Dname, 1, 1, 0);
            ins.Invalidate();
            // A zero or negative Lnetta falls back to the connector's net length. This sets the
            // spacing of the washers and nut.
            if (Lnetta <= 0)
                Lnetta = connettore.Lnetta;

            VDProLib5.vdRect rect;
            double[] p1 = new double[] { -connettore.rondella.dext / 2, p[1] };
            // A negative washer diameter is multiplied by d to get the width hr.
            double hr = connettore.rondella.dext;
            if ( connettore.rondella.dext < 0)
                hr = connettore.rondella.dext * connettore.d;
            
            // Washers are drawn as rectangles of height H, one at y 0 and one at Lnetta+H.
            if (connettore.rondella.esiste == 1)
            {
                rect = blk.AddRect(p1, hr, connettore.rondella.H );
                rect.LayerName = connettore.layername;
                p1[1] = p[1] + Lnetta + connettore.rondella.H;
                rect = blk.AddRect(p1, hr, connettore.rondella.H);
                rect.LayerName = connettore.layername;
            }

            VDProLib5.vdBlock blk2;
            // blkdadoname names the nut block. Without that block the composite is returned with
            // no nuts.
            blk2 = VD.ActiveDocument.Blocks.FindName(blkdadoname);
            if (blk2 == null)
                return blk;
            // The nut sits above the net length and any washers. For Lnetta 100, H 3 and washers
            // present, it is at y 106. It is scaled by d and turned by PI.
            p1 = new double[] { p[0], p[1] + Lnetta + 2 * connettore.rondella.esiste * connettore.rondella.H};
            ins = blk.InsertBlock(p1, blk2.Name, connettore.d, connettore.d, PI);
            ins.Invalidate();
            // A threaded rod also gets an unrotated nut at the origin.
            if (connettore.tipo == 4)
            {
                p1 = new double[] { p[0], p[1] };
                ins = blk.InsertBlock(p1, blk2.Name, connettore.d, connettore.d, 0);
                ins.Invalidate();
            }

            return blk;
        }



    }
}
