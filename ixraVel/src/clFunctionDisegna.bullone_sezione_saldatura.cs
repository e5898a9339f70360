/*
 * Builds drawing geometry in VDProLib5 documents: a bolt detail block, a beam side outline, a
 * hatched cross-section with optional b and h dimensions, and weld seams drawn as hatched 2D
 * strips and extruded triangular 3D fillets. Each routine takes the drawing control by ref and
 * writes either into a named block or straight into the document's entities. They rely on the
 * class's shared PI, linescale, Layer_quote and DimStyle2 and on helpers such as layer_imposta,
 * clear_VD and pl_from_ListPt. disegna_sezione builds its block through disegna_sezione_blk and
 * then inserts it at Pins. disegna_cordone_saldatura_2D draws into a temporary block, which it
 * inserts, explodes into the caller's block and then erases. A named block is reused as found for
 * the bolt detail, and is removed and rebuilt for the section, and for the welds when b_blk is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

//MigraDoc (basato su PdfSharp)
using System.Runtime.InteropServices.ComTypes;
using System.Runtime;
using System.Security;
using System.Security.Cryptography;



using WINDOWS = System.Windows;
using DRAWING = System.Drawing;
using System.Net.Mime;




namespace ixraVel
{
    partial class clFunctionDisegna
    {
        /// <summary>
        /// Draws a bolt side view into a block named by blk2D_dettaglio, at most once per name. The
        /// block holds a closed body outline with a chamfered tip, thread lines, two head inserts,
        /// the "M"+d and class labels, and optionally a centre axis and two dimensions. Only the
        /// first call for a given name draws anything, so later calls with other asse or b_quotato
        /// values leave the block as it was.
        /// </summary>
        public static void disegna_blk_bullone_2D_dettaglio(clConnettore bullone, bool asse, bool b_quotato, double Rot, bool b_rondella, bool b_dado, ref AxVDProLib5.AxVDPro VD)
        {
            // Connector types other than "bullone" get no block.
            if (bullone.tipi[bullone.tipo] != "bullone") { return; }
            string blk2D = bullone.blk2D_dettaglio;
            string blk2Dtop = bullone.blk2Dname_top;

            VDProLib5.vdBlock blk = VD.ActiveDocument.Blocks.FindName(blk2D);
            VDProLib5.vdBlock blktest = VD.ActiveDocument.Blocks.FindName(blk2Dtop);
            // An existing block is kept unchanged, and the method leaves before any layer change.
            if (blk != null)
            {
                return;
            }
            // Fraction of d used for the tip chamfer and for the thread lines. With d=20 the
            // chamfer e is 2.4 and the thread lines sit at y=±7.6.
            double Lfilettata = 0.12;

            double[] Pin = new double[3];
            // Pin is all zeros, so the block's base point is the origin and the bolt axis lies on
            // X.
            blk = VD.ActiveDocument.Blocks.Add(blk2D, Pin);

            // Sets the bolt's layer before any entity is added. The layer goes back to "0" at the
            // end.
            layer_imposta(bullone.layername, ref VD);

            double[] Pt1, Pt2, Pt3;
            double L3d = bullone.Lnetta;
            // Outline vertices for d=20, L=100 are (0,10), (100,10), (102.4,7.6), (102.4,-7.6),
            // (100,-10), (0,-10). The polyline is then closed, which gives a 45° chamfer of e at
            // the tip.
            Pt1 = new double[3] { 0, bullone.d / 2, 0 };
            VDProLib5.vdPolyline pl = blk.AddPolyLine(new double[1, 3]);
            pl.AppendVertex(Pt1);
            Pt1 = new double[3] { bullone.L, +bullone.d / 2, 0 };
            pl.AppendVertex(Pt1);
            double e = bullone.d * Lfilettata;
            Pt1 = new double[3] { +bullone.L + e, +bullone.d / 2 - e, 0 };
            pl.AppendVertex(Pt1);
            Pt1[1] = -Pt1[1];
            pl.AppendVertex(Pt1);
            Pt1[1] = Pt1[1] - e; Pt1[0] = Pt1[0] - e;
            pl.AppendVertex(Pt1);
            Pt1 = new double[3] { 0, -bullone.d / 2, 0 };
            pl.AppendVertex(Pt1);
            pl.Flag = VDProLib5.VdConstPlineFlag.vdPlineFlagClosed; //1

            // Thread lines run from Lnetta to L+e at y=±d*(0.5-Lfilettata). This matches the inner
            // edge of the chamfer, so they meet the tip face.
            double[] Pt0 = new double[3] { L3d, bullone.d * (0.5 - Lfilettata), 0 };
            Pt1 = new double[3] { bullone.L + bullone.d * (0 + Lfilettata), bullone.d * (0.5 - Lfilettata), 0 };
            VDProLib5.vdLine line;
            line = blk.AddLine(Pt0, Pt1);
            Pt0 = new double[3] { L3d, -bullone.d * (0.5 - Lfilettata), 0 };
            Pt1 = new double[3] { bullone.L + bullone.d * (0 + Lfilettata), -bullone.d * (0.5 - Lfilettata), 0 };

            line = blk.AddLine(Pt0, Pt1);
            double[] ptb1 = new double[3] { bullone.L, bullone.d / 2, 0 };
            double[] ptb2 = new double[3] { bullone.L, -bullone.d / 2, 0 };
            // Vertical cross lines at x=L, where the chamfer starts, and at x=Lnetta, where the
            // thread lines start.
            line = blk.AddLine(ptb1, ptb2);
            ptb1 = new double[3] { bullone.Lnetta, bullone.d / 2, 0 };
            ptb2 = new double[3] { bullone.Lnetta, -bullone.d / 2, 0 };
            line = blk.AddLine(ptb1, ptb2);
            //--------------------------------
             VDProLib5.vdInsert ins = blk.InsertBlock(Pin, "libblk_testa_bullone_std_d1", bullone.d, bullone.d, PI / 2);
            ins.Invalidate();
            ins.LayerName = bullone.layername;
             // Top-view head placed 2d left of the origin, for example x=-40 for d=20. ptb1 stays
             // its anchor for the labels below.
             ptb1 = new double[3] { -2*bullone.d, 0, 0 };
            ins = blk.InsertBlock(ptb1, "libblk_testa_bullone_std_d1_top", bullone.d, bullone.d, PI / 2);
            ins.Invalidate();
            ins.LayerName = bullone.layername;
            ins.PenColor.StringValue = bullone.colorstring;

             
            // Label text is "M" plus d, e.g. "M20". Its height is d/4 rounded to a whole number
            // with the default to-even rule: d=20 gives 5, d=10 gives 2 and d=6 gives 2.
            string Stesto = "M" + bullone.d.ToString();
            double htesto=Math.Round(bullone.d/4,0); ;
            // The size label starts d/4 left of and d/4 above the top-view head, then is turned
            // 90° about the head's centre so it reads along the head.
            Pt1 = new double[3] { ptb1[0] - bullone.d / 4, ptb1[1] + bullone.d / 4, 0 };
            VDProLib5.vdText Text1=blk.AddText(Stesto, Pt1, htesto );
            Text1.Rotate(ptb1, PI/2);

            Stesto = bullone.classi_bulloni[bullone.classe];
            // The class label keeps the x of the size label and drops d/4+htesto below the head.
            // It is rotated about the same point, so both labels stay stacked.
            Pt1[1] = ptb1[1] - bullone.d / 4-htesto;
            Text1 = blk.AddText(Stesto, Pt1, htesto);
            Text1.Rotate(ptb1, PI / 2);
            //Specifiche
            if (asse) //assi
            {
                // The axis runs from -barra_filettata_dL() to half a diameter past L and is drawn
                // with the centre pen at the shared linescale.
                Pt0 = new double[3] { -bullone.barra_filettata_dL(), 0, 0 }; Pt1 = new double[3] { bullone.L +0.5*bullone.d, 0, 0 };
                line = blk.AddLine(Pt0, Pt1);
                line.PenStyle = VDProLib5.VdConstPen.vdPenCenter; //101
                line.LineTypeScale = linescale;
            }
            // First dimension: overall length from (0,0) to (L,0), with its line at y=2d. Second
            // dimension: from Lnetta to L along the lower edge, with its line at y=-2d. Both use
            // Layer_quote and DimStyle2.
            if (b_quotato)
            {
                VDProLib5.vdDimension dima;
                double[] pt1 = new double[3];
                double[] pt2 = new double[3];
                double[] pt3 = new double[3];
                pt2[0] = bullone.L;
                pt3[1] = 2 * bullone.d;

                dima = blk.AddDimAligned(pt1, pt2, pt3);
                dima.LayerName = Layer_quote;
                dima.StyleName = DimStyle2.StyleName;
                pt1= new double[3] { bullone.Lnetta, -bullone.d / 2, 0 };
                pt2 = new double[3] { bullone.L , -bullone.d / 2, 0 };
                pt3 = new double[3] { bullone.L , -2 * bullone.d, 0 };
                dima = blk.AddDimAligned(pt1, pt2, pt3);
                dima.LayerName = Layer_quote;
                dima.StyleName = DimStyle2.StyleName;
            }

            // Restores layer "0" so that later drawing does not land on the bolt layer.
            layer_imposta("0", ref VD);
            return;
        }

        /// <summary>
        /// Builds a closed four-vertex side outline of a beam, h high and L long, with both ends
        /// slanted by the angles Rfxi and Rfxf in radians. Each call adds a block named "blktemp"
        /// and puts the polyline into it. When posiziona is set the outline is moved from the
        /// origin to the beam's X,Z position. The polyline is returned to the caller.
        /// </summary>
        public static VDProLib5.vdPolyline disegna_pl_trave_2D(clTrave trave, int sezione, bool posiziona, ref AxVDProLib5.AxVDPro VD)
        {
            layer_imposta(trave.layername, ref VD);
            double[] Pin = new double[3];
            if (posiziona)
            {
                Pin[0] = trave.Pin[0];
                // The beam's X and Z become the drawing's X and Y.
                Pin[1] = trave.Pin[2]; //29-08-2015 XZ->XY
            }
            double[] Vo = new double[3];
            
            VDProLib5.vdBlock blk = VD.ActiveDocument.Blocks.Add("blktemp", Vo);
            
            double y, b, L, Rfxi, Rfxf;
            y = trave.h;
            b = trave.b; //22-02-2016
            L = trave.L;

            double[,] Vo4;
            VDProLib5.vdPolyline pl;
            {
                Vo4 = new double[4, 2];
                Rfxi = trave.Rfxi;
                Rfxf = trave.Rfxf;

                // Each end is a line through its axis point, slanted by tan(angle)*h/2. For h=200
                // and Rfxi=0.1 rad, the top-left vertex is at x≈10.03 and the bottom-left at
                // x≈-10.03. With zero angles the outline is a plain rectangle from 0 to L.
                Vo4[0, 0] = Math.Tan(Rfxi) * y / 2; //Rfxi
                Vo4[0, 1] = y / 2;
                Vo4[3, 0] = -Vo4[0, 0];
                Vo4[3, 1] = -Vo4[0, 1];

                // Vertex order is top-left, top-right, bottom-right, bottom-left. The right end
                // pivots about (L,0) in the same way.
                Vo4[1, 0] = L + Math.Tan(Rfxf) * y / 2; //Rfxf
                Vo4[1, 1] = y / 2;
                Vo4[2, 0] = L - Math.Tan(Rfxf) * y / 2;
                Vo4[2, 1] = -y / 2;

                pl = blk.AddPolyLine(Vo4);
                pl.Flag = VDProLib5.VdConstPlineFlag.vdPlineFlagClosed; //1
                // Pin is set again whatever posiziona is, but only the Move below uses it.
                Pin[0] = trave.Pin[0]; //22-02-2016
                Pin[1] = trave.Pin[2];
                if (posiziona)
                {
                    pl.Move(Vo, Pin);
                }
               
            }

            return pl;
        }

        /// <summary>
        /// Draws one section. It normalises the arguments, clears the view if asked, builds the
        /// hatch block through disegna_sezione_blk, and inserts it at Pins at scale 1 with no
        /// rotation. When bquota is set it adds width and height dimensions and zooms to extents.
        /// Any exception is shown in a message box and not rethrown.
        /// </summary>
        public static void disegna_sezione(clSezione sezione, ref AxVDProLib5.AxVDPro VD, double[] Pins, bool bquota, bool b_clearVD,
                                           string layername, string blkname,
                                           int opt_hatch, double hatchscale)
        {
            if (sezione == null) { return; }
            // An empty name defaults to "blk2D_sezione-"+numero. Because of this,
            // disegna_sezione_blk never falls back to its own default name on this path.
            if (blkname == "") { blkname = "blk2D_sezione-" + sezione.numero.ToString(); }
            if (Pins == null) { Pins = new double[3]; }
            // A null point, or one with fewer than two values, becomes the origin.
            if (Pins.Length < 2) { Pins = new double[3]; }
            try
            {
                if (layername == null) { layername = ""; }
                // A layer name that is not in the document is cleared to "", so the hatch never
                // points at a missing layer.
                if (layername != "" )
                { if (VD.ActiveDocument.Layers.FindName(layername) == null) { layername = ""; } }

                
                if (b_clearVD) { clear_VD(ref VD); }

                VDProLib5.vdBlock blk = disegna_sezione_blk(sezione, blkname, Pins, layername,
                                                            opt_hatch, hatchscale, ref VD);
                // If disegna_sezione_blk returns null because there is no outline, blk.Name
                // throws. The catch below then shows the error box and nothing is inserted.
                VDProLib5.vdInsert ins = VD.ActiveDocument.Entities.InsertBlock(Pins, blk.Name, 1, 1, 0);
                //
                if (bquota)
                {
                    // The first two values of the insert's bounding box are used as its lowest x
                    // and y. The dimension lines are placed beyond them.
                    double[] Vbb = (double[])ins.GetBoundingBox();
                    VDProLib5.vdDimension dim;

                    VDProLib5.vdDimstyle DimStyle = VD.ActiveDocument.DimStyles[0];
                    //preso da funzioni_scom linea 3316
                    foreach (VDProLib5.vdDimstyle ds in VD.ActiveDocument.DimStyles)
                    {
                        //vdprolib5 dimstyles contiene quota1, quota2...quota5
                        if (ds.StyleName.Contains("quota2"))
                        {
                            DimStyle = ds;
                        }
                    }

                    if (DimStyle == null) { DimStyle = VD.ActiveDocument.DimStyles[0]; }


                    // Dimension lines go 50 units outside the bounding box. With Vbb[1]=-150 the
                    // width dimension line sits at y=-200.
                    double fattore = 50;
                    // Both dimensions are measured on a nominal b×h rectangle centred on the
                    // drawing origin, not on the hatch outline.
                    double[] pt = new double[3] { -sezione.b / 2, -sezione.h / 2, 0 };
                    double[] pt1 = new double[3] { sezione.b / 2, pt[1], 0 };
                    double[] pt2 = new double[3] { pt[0], Vbb[1] - fattore, 0 };

                    dim = VD.ActiveDocument.Entities.AddDimAligned(pt, pt1, pt2);
                    dim.LayerName = Layer_quote;
                    // The text shows the measured length, e.g. "b=300" when the dimension measures
                    // 300.
                    dim.dimText = "b=" + (dim.DimLength).ToString();
                    dim.StyleName = DimStyle.StyleName;


                    pt1 = new double[3] { pt[0], pt[1] + sezione.h, 0 };
                    pt2 = new double[3] { Vbb[0] - fattore, pt[1], 0 };
                    dim = VD.ActiveDocument.Entities.AddDimAligned(pt, pt1, pt2);
                    dim.LayerName = Layer_quote;
                    dim.dimText = "h=" + (dim.DimLength).ToString();
                    dim.StyleName = DimStyle.StyleName;

                    VD_zoom_E(ref VD);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Errore in fase di disegno della sezione\n\n(" + exc.Message + ")",
                                                                    "disegno 2D sezione", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebuilds a block holding one polyhatch for the section. Outer loops come from Pline_ext
        /// and holes from Pline_int. It returns null when there is still no outline after
        /// imposta_Pline. Otherwise it returns the block, even if drawing failed part way.
        /// </summary>
        public static VDProLib5.vdBlock disegna_sezione_blk(clSezione sezione, string blkname, double[] Pins, string layername,
                                           int opt_hatch, double hatchscale,
                                           ref AxVDProLib5.AxVDPro VD)
        {
            if (sezione == null) { return null; }
            // Builds the outline lazily. A second empty check then gives up.
            if (sezione.Pline_ext.Count == 0) { sezione.imposta_Pline(); }
            if (sezione.Pline_ext.Count == 0) { return null; }

            // Default name "blk_sez_"+tipo+"_"+numero is used only when the caller passes "".
            if (blkname == "") { blkname = "blk_sez_" + sezione.tipo.ToString() + "_" + sezione.numero.ToString(); }
            VDProLib5.vdBlock blk1 = VD.ActiveDocument.Blocks.FindName(blkname);
            // Removes any block of the same name before Add, so each call starts from an empty
            // block.
            if (blk1 != null) { VD.ActiveDocument.Blocks.RemoveItem(blk1); }
            VDProLib5.vdBlock blk = VD.ActiveDocument.Blocks.Add(blkname, Pins);
            VDProLib5.vdPolyline pl;

            VDProLib5.vdPolyhatch hatch = blk.AddPolyHatch();
            //25-05-2017
            try
            {
                hatch.LayerName = layername;
               
                double[] pt;
                double r;
                double area = 0;


                // Each loop is a point list. A single point with three values is a circle at (x,
                // y) with radius in the third value. Anything else is a polyline filled by
                // pl_from_ListPt.
                foreach (List<double[]> piline in sezione.Pline_ext)
                {
                    if (piline.Count >= 1)
                    {
                        pt = new double[2] { piline[0][0], piline[0][1] };
                        if ((piline.Count == 1) && (piline[0].Length == 3))
                        {
                            pt = new double[2] { piline[0][0], piline[0][1] };
                            r = piline[0][2];
                            VDProLib5.vdCircle circle = blk.AddCircle(pt, r);
                            // The circle is turned into sample points for the hatch path and then
                            // erased. It is only needed to produce those points, so the block
                            // keeps the hatch alone.
                            hatch.AddPolyPath(0, circle.GetSamplePoints(16, 0));
                            area = area + circle.Area;
                            circle.Erase();
                        }
                        else
                        {
                            pl = blk.AddPolyLine(pt);
                            pl_from_ListPt(piline, pl);
                            // Outer paths use flag 0 and inner paths use flag 16. Each temporary
                            // polyline is erased once its vertices are copied.
                            hatch.AddPolyPath(0, pl.VertexList);
                            area = area + pl.Area;
                            pl.Erase();
                        }
                    }

                }

                // Inner loops are read the same way as outer ones, but their area is not added to
                // area.
                foreach (List<double[]> piline in sezione.Pline_int)
                {
                    if (piline.Count >= 1)
                    {
                        pt = new double[2] { piline[0][0], piline[0][1] };
                        if ((piline.Count == 1) && (piline[0].Length == 3))
                        {
                            pt = new double[2] { piline[0][0], piline[0][1] };
                            r = piline[0][2];
                            VDProLib5.vdCircle circle = blk.AddCircle(pt, r);
                            hatch.AddPolyPath(16, circle.GetSamplePoints(16, 0));//sign-16-neg
                            circle.Erase();
                        }
                        else
                        {
                            pl = blk.AddPolyLine(pt);
                            pl_from_ListPt(piline, pl);
                            hatch.AddPolyPath(16, pl.VertexList);//sign-16-neg
                            pl.Erase();
                        }
                    }

                }

                // Only opt_hatch 1 switches to odd-parity fill, and only a positive hatchscale
                // replaces the scale. Other values keep the hatch defaults.
                if (opt_hatch == 1)
                {
                    hatch.FillMode = VDProLib5.VdConstFill.vdPFillModeOddParity;
                    if (hatchscale > 0) { hatch.hatchScale = hatchscale; }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Errore in fase di disegno della sezione (blocco)",
                                   "disegno 2D sezione", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return blk;
        }

        /// <summary>
        /// Draws every seam of a weld. In 2D each seam becomes a hatched strip; in 3D it becomes a
        /// triangular profile extruded by L, then moved into place by a matrix. A seam counts as
        /// double when numero_cordoni &gt; 1 and dist_cordoni &gt; 0, and then a second strip and
        /// solid are drawn on the other side of the gap. With b_blk the entities go into the blocks
        /// blkname_2D and blkname_3D, which are removed first; otherwise they go to the documents'
        /// entities. The blocks are added in both cases.
        /// </summary>
        public static void disegna_saldatura(ref clSaldatura saldatura,
                                             bool b_dxf, bool b_clearVD2, bool b_clearVD1, bool b_2d, bool b_3d, bool b_blk,
                                             ref AxVDProLib5.AxVDPro VD2D, ref AxVDProLib5.AxVDPro VD3D)
        {
            double[] Vo = new double[3];
            VDProLib5.vdRect rect;
            // b_clearVD1 clears the 2D view and b_clearVD2 clears the 3D view.
            if (b_clearVD1) { clear_VD(ref VD2D); }
            if (b_clearVD2) { clear_VD(ref VD3D); }

            // The import file is opened into the 3D view only when b_dxf is set and the file
            // exists, then zoomed to extents.
            if ((b_dxf) && File.Exists(saldatura.FileDXF_import))
            {
                VD3D.ActiveDocument.Open(saldatura.FileDXF_import);
                VD3D.CommandAction.Zoom("E");
            }

            VDProLib5.vdBlock blk1;
            VDProLib5.vdBlock blk2;
            if (b_blk)
            {
                blk1 = VD2D.ActiveDocument.Blocks.FindName(saldatura.blkname_2D);
                if (blk1 != null) { VD2D.ActiveDocument.Blocks.RemoveItem(blk1); }
                blk2 = VD3D.ActiveDocument.Blocks.FindName(saldatura.blkname_3D);
                if (blk2 != null) { VD3D.ActiveDocument.Blocks.RemoveItem(blk2); }
            }

            blk1 = VD2D.ActiveDocument.Blocks.Add(saldatura.blkname_2D, Vo);
            blk2 = VD3D.ActiveDocument.Blocks.Add(saldatura.blkname_3D, Vo);

            double a, L, Rxy, verso, x0;
            VDProLib5.vdmatrix mat = (VDProLib5.vdmatrix)VD3D.CreateInstance(VDProLib5.VdConstObjectType.vdMatrix);
            double[] Pin0;

            foreach (clSaldaturaCordone cordone in saldatura.Cordoni)
            {
                a = cordone.a;
                L = cordone.L;
                // Seam angle is stored in degrees, so 90 becomes π/2.
                Rxy = cordone.Rxy*PI/180;
                double[] Pin = new double[2];
                double[] pt;
                Pin[0] = -a / 2;
                if (cordone.numero_cordoni > 1 && cordone.dist_cordoni > 0) { Pin[0] = -cordone.dist_cordoni / 2 - a; }
                if (b_2d)
                {
                    if (b_blk && blk1 != null)
                    {
                        rect = blk1.AddRect(Pin, a, L);
                    }
                    else
                    {
                        rect = VD2D.ActiveDocument.Entities.AddRect(Pin, a, L);
                    }
                    // Rotates about the origin by Rxy-π/2 before moving to cordone.Pin. Moving
                    // first would make the rotation swing the strip around the origin. The hatch
                    // angle π/2-Rxy keeps the hatch at the same angle to the strip for any Rxy.
                    rect.Rotate(Vo, Rxy - PI / 2);
                    rect.Move(Vo, cordone.Pin);
                    rect.LayerName = saldatura.layername;
                    rect.FillMode = VDProLib5.VdConstFill.vdPFillModeOddParity;
                    rect.hatchScale = 5;
                    rect.hatchAngle = PI/2 - Rxy;
                    //post:
                    rect.Label = "cordone-" + cordone.numero.ToString();
                    if ((cordone.numero_cordoni > 1) && (cordone.dist_cordoni > 0))
                    {
                        Pin[0] = cordone.dist_cordoni / 2;
                        if (b_blk && blk1 != null)
                        {
                            rect = blk1.AddRect(Pin, a, L);
                        }
                        else
                        {
                            rect = VD2D.ActiveDocument.Entities.AddRect(Pin, a, L);
                        }
                        rect.Rotate(Vo, Rxy - PI / 2);
                        rect.Move(Vo, cordone.Pin);
                        rect.LayerName = saldatura.layername;
                        rect.FillMode = VDProLib5.VdConstFill.vdPFillModeOddParity;
                        rect.hatchScale = 5;
                        rect.hatchAngle = PI/2 - Rxy;
                        //post:
                        rect.Label = "cordone-" + cordone.numero.ToString();
                    }
                }
                if (b_3d)
                {
                    // Right-triangle profile with legs a, closed and extruded by Thickness=L. The
                    // sign of verso sets which side of X the vertical leg falls on.
                    double[,] apt = { { 0, 0, 0 }, { 0, -a * cordone.verso, 0 }, { -a, 0, 0 }, { 0, 0, 0 } };
                    VDProLib5.vdPolyline pl;
                    if (b_blk && blk2 != null)
                    {
                        pl = blk2.AddPolyLine(apt);
                    }
                    else
                    {
                        pl = VD3D.ActiveDocument.Entities.AddPolyLine(apt);
                    }
                    pl.Flag = VDProLib5.VdConstPlineFlag.vdPlineFlagClosed; //1
                    pl.FillMode = VDProLib5.VdConstFill.vdPFillModeNonzeroWinding;// max Pickpoint
                    pl.Thickness = cordone.L;
                    pl.LayerName = saldatura.layername;
                    VDProLib5.vdPolyface face;
                    // The label goes on the polyface derived from the profile, and the 2D strips
                    // carry the same "cordone-"+numero label.
                    face = pl.GetPolyFace(0);
                    face.LayerName = saldatura.layername;
                    face.Label = "cordone-" + cordone.numero.ToString();


                    Pin0 = new double[3] { 0, a / 2, 0 };
                    
                    mat.Init();
                    x0 = 0;
                    // For a double seam the shift grows by half the gap plus half a throat. With
                    // a=6, dist=10 and verso=1, x0 is 8 and the total shift is 11.
                    if (cordone.numero_cordoni > 1 && cordone.dist_cordoni > 0) { x0 = (cordone.dist_cordoni + a) / 2; }
                    // Matrix steps are applied in order. First the profile is shifted sideways by
                    // half a throat toward verso, plus half the gap and half a throat for a double
                    // seam, so it lies beside the gap like the 2D strip. It is then
                    // turned 90° about Y to lay the extrusion flat, turned by Rxy in plan, and
                    // finally moved to the seam position. Reordering these changes where the solid
                    // ends up.
                    mat.Translate(0, (cordone.verso) * a / 2 + x0, 0);
                    mat.RotateY(PI / 2);
                    mat.RotateZ(Rxy);
                    //29-08-2015 cordone.Pin[1]=cordone.Pin[2]
                    double z0 = 0; if (cordone.Pin.Length > 2) { z0 = cordone.Pin[2]; }
                    mat.Translate(cordone.Pin[0], cordone.Pin[1], z0);
                    
                    //nuc_2996 errore tra B2013 e B2017
                    if (b_blk && blk2 != null)
                    {
                        // The matrix goes to the last entity of whichever container received the
                        // profile. It must run straight after the profile and face are made,
                        // before anything else is added there.
                        blk2.Last.Transformby(mat);
                    }
                    else
                    {
                        VD3D.ActiveDocument.Entities.Last.Transformby(mat);
                    }
                    if ((cordone.numero_cordoni > 1) && (cordone.dist_cordoni > 0))
                    {
                        Pin0[0] = cordone.dist_cordoni / 2;
                        // The second solid is a polyline of its own, like the first but with the
                        // vertical leg flipped (a*verso instead of -a*verso), so the two fillets
                        // face each other across the gap.
                        double[,] apt2 = { { 0, 0, 0 }, { 0, a * cordone.verso, 0 }, { -a, 0, 0 }, { 0, 0, 0 } };
                        if (b_blk && blk2 != null) { pl = blk2.AddPolyLine(apt2); } else { pl = VD3D.ActiveDocument.Entities.AddPolyLine(apt2); }
                        pl.Flag = VDProLib5.VdConstPlineFlag.vdPlineFlagClosed; //1
                        pl.FillMode = VDProLib5.VdConstFill.vdPFillModeNonzeroWinding;
                        pl.Thickness = cordone.L;
                        pl.LayerName = saldatura.layername;
                        face = pl.GetPolyFace(0);
                        face.LayerName = saldatura.layername;
                        Pin0 = new double[2] { 0, a / 2 };
                        // The second face alone is moved by a/2 before its matrix is applied.
                        face.Move(Vo, Pin0);
                        mat.Init();
                        // Mirror of the first transform: the shift uses -verso and takes off x0,
                        // so this fillet lies on the other side of the gap.
                        mat.Translate(0, (-cordone.verso) * a / 2 - x0, 0);
                        mat.RotateY(PI / 2);
                        mat.RotateZ(Rxy);
                        z0 = 0; if (cordone.Pin.Length > 2) { z0 = cordone.Pin[2]; } //29-08-2015
                        mat.Translate(cordone.Pin[0], cordone.Pin[1], z0);
    
                        if (b_blk && blk2 != null)
                        {
                            blk2.Last.Transformby(mat);
                        }
                        else
                        {
                            VD3D.ActiveDocument.Entities.Last.Transformby(mat);
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Draws one seam of a weld into the caller's block. It builds a temporary block
        /// "&lt;blkname_2D&gt;_temp" with the strip or strips, evenly spaced cross lines and,
        /// optionally, an indication symbol, then inserts it, explodes it into blk and erases it.
        /// It returns 1 when drawn. It returns 0 for a null weld or block, an index past the end, a
        /// null seam or a length of 0 or less.
        /// </summary>
        public static int disegna_cordone_saldatura_2D(ref clSaldatura saldatura, int index_cordone, ref VDProLib5.vdBlock blk,
                                                 bool bposiziona,bool bindicazione, ref AxVDProLib5.AxVDPro VD2D)
        {
            if (saldatura == null) { return 0; }
            if (blk == null) { return 0; }
            if (saldatura.Cordoni.Count <= index_cordone) { return 0; }
            clSaldaturaCordone cordone = saldatura.Cordoni[index_cordone];
            if (cordone == null) { return 0; }
            if (cordone.L <= 0) { return 0; }
            double Rot = 0;
            //
            double[] Pin = new double[2];
            double[] pt1, pt2, pt0;
            // The strip lies along X from 0 to L. A single seam spans -a/2 to a/2 in Y. With more
            // than one seam the first strip starts at dist/2, without checking that dist is
            // positive.
            Pin[1] = -cordone.a / 2; if (cordone.numero_cordoni > 1) { Pin[1] = cordone.dist_cordoni / 2; }
            //
            string strb = saldatura.blkname_2D + "_temp";
            VDProLib5.vdBlock blk0 = VD2D.ActiveDocument.Blocks.Add(strb, new double[2] { 0, 0 });
            VDProLib5.vdLine lin;
            // Length comes first here, so before insertion the strip runs along X with height a.
            // The cross lines below rely on that.
            VDProLib5.vdRect rect = blk0.AddRect(Pin, cordone.L, cordone.a);

            rect.LayerName = saldatura.layername;

            if (bindicazione)
            {
                //29-08-2015
                pt0 = new double[2] { cordone.L / 2, Pin[1] + cordone.a };
                // Symbol size is at least 20. It sits at mid-length on the strip's upper edge and
                // is inserted, exploded into blk and its block erased. It is added to blk
                // directly, not to the temporary block.
                VDProLib5.vdBlock blk1 = disegna_saldatura_indicazione(saldatura, index_cordone, Math.Max(cordone.a, 20), pt0, ref VD2D);
                if (blk1 != null)
                {
                    VDProLib5.vdInsert ins = blk.InsertBlock(pt0, blk1.Name, 1, 1, 0);
                    ins.Explode(false);
                    ins.Invalidate();
                    blk1.Erase();
                }
            }


            //tratteggio
            double delta = cordone.a; if (delta <= 0) { delta = 20; }
            int n = (int)(Math.Floor(cordone.L / delta));
            delta = cordone.L / n;


            //tratteggio A
            pt0 = new double[2] { Pin[0] , Pin[1] } ;
            while(true)
            {
                
                pt0 = new double[2] { pt0[0] + delta, Pin[1] };
                // Stops before reaching L, so no line is drawn over the strip's end edge.
                if (pt0[0] >= cordone.L - 0) { break; }
                pt1=new double[2]{pt0[0], Pin[1] + cordone.a};
                lin = blk0.AddLine(pt0, pt1);
                lin.LayerName = saldatura.layername;
            }

            //tratteggio B
            if (cordone.numero_cordoni > 1)
            {
                // The second strip mirrors the first below the axis, from -dist/2-a to -dist/2. It
                // uses the same spacing.
                Pin[1] = -cordone.dist_cordoni / 2 - cordone.a;
                rect = blk0.AddRect(Pin, cordone.L, cordone.a);
                rect.LayerName = saldatura.layername;

                pt0 = new double[2] { Pin[0], Pin[1] } ;
                while (true)
                {
                    
                    pt0 = new double[2] { pt0[0] + delta, Pin[1] };
                    if (pt0[0] >= cordone.L-0) { break; }
                    pt1 = new double[2] { pt0[0], Pin[1] + cordone.a };
                    lin = blk0.AddLine(pt0, pt1);
                    lin.LayerName = saldatura.layername;
                }
            }


            //23-11-2015
            pt0 = new double[] { 0, 0 };
            // With bposiziona the temporary block is inserted at the seam position and turned by
            // Rxy converted to radians. Otherwise it stays at the origin with no rotation.
            if (bposiziona)
            {
                pt0 = cordone.Pin;
                Rot = cordone.Rxy * PI / 180;
            }

            VDProLib5.vdInsert ins_0 = blk.InsertBlock(pt0, blk0.Name, 1, 1, Rot);
            // Exploding copies the entities into blk, so the temporary block can be erased without
            // losing them.
            ins_0.Explode(false);
            ins_0.Invalidate();
            blk0.Erase();

            return 1;
        }

        /// <summary>
        /// Draws a single seam, chosen by index_cordone, into blocks named with a "-c"+index
        /// suffix. The geometry is the same as disegna_saldatura: a hatched 2D strip and an
        /// extruded 3D fillet, doubled across the gap for double seams. A null weld or an index
        /// past the end draws nothing. Any exception during drawing is swallowed, so a failure
        /// leaves only what was added before it, with no message.
        /// </summary>
        public static void disegna_cordone_saldatura(
                                             ref clSaldatura saldatura,int index_cordone,int num_cordoni,
                                             bool b_dxf, bool b_clearVD2, bool b_clearVD1, bool b_2d, bool b_3d, bool b_blk,
                                             ref AxVDProLib5.AxVDPro VD2D, ref AxVDProLib5.AxVDPro VD3D)
        {
            if (saldatura == null) { return; }
            if (saldatura.Cordoni.Count <= index_cordone) { return; }

            double[] Vo = new double[3];
            VDProLib5.vdRect rect;
            // As in disegna_saldatura, b_clearVD1 clears the 2D view and b_clearVD2 clears the 3D
            // view.
            if (b_clearVD1) { clear_VD(ref VD2D); }
            if (b_clearVD2) { clear_VD(ref VD3D); }

            if ((b_dxf) && File.Exists(saldatura.FileDXF_import))
            {
                VD3D.ActiveDocument.Open(saldatura.FileDXF_import);
                VD3D.CommandAction.Zoom("E");
            }

            VDProLib5.vdBlock blk1;
            VDProLib5.vdBlock blk2;
            if (b_blk)
            {
                blk1 = VD2D.ActiveDocument.Blocks.FindName(saldatura.blkname_2D);
                if (blk1 != null) { VD2D.ActiveDocument.Blocks.RemoveItem(blk1); }
                blk2 = VD3D.ActiveDocument.Blocks.FindName(saldatura.blkname_3D);
                if (blk2 != null) { VD3D.ActiveDocument.Blocks.RemoveItem(blk2); }
            }

            blk1 = VD2D.ActiveDocument.Blocks.Add(saldatura.blkname_2D + "-c"+index_cordone.ToString(), Vo);
            blk2 = VD3D.ActiveDocument.Blocks.Add(saldatura.blkname_3D + "-c" + index_cordone.ToString(), Vo);

            double a, L, Rxy, verso, x0;
            VDProLib5.vdmatrix mat = (VDProLib5.vdmatrix)VD3D.CreateInstance(VDProLib5.VdConstObjectType.vdMatrix);
            double[] Pin0;

            clSaldaturaCordone cordone = saldatura.Cordoni[index_cordone];
            try
            {
                {
                    a = cordone.a;
                    L = cordone.L;
                    Rxy = cordone.Rxy * PI / 180;
                    double[] Pin = new double[2];
                    double[] pt;
                    Pin[0] = -a / 2;
                    if (cordone.numero_cordoni > 1 && cordone.dist_cordoni > 0) { Pin[0] = -cordone.dist_cordoni / 2 - a; }
                    if (b_2d)
                    {
                        if (b_blk && blk1 != null)
                        {
                            rect = blk1.AddRect(Pin, a, L);
                        }
                        else
                        {
                            rect = VD2D.ActiveDocument.Entities.AddRect(Pin, a, L);
                        }
                        rect.Rotate(Vo, Rxy - PI / 2);
                        rect.Move(Vo, cordone.Pin);
                        rect.LayerName = saldatura.layername;
                        rect.FillMode = VDProLib5.VdConstFill.vdPFillModeOddParity;
                        rect.hatchScale = 5;
                        rect.hatchAngle = PI/2 - Rxy;
                        //post:
                        rect.Label = "cordone-" + cordone.numero.ToString();
                        // Here the second 2D strip needs num_cordoni > 1 as well as the seam's own
                        // double-seam condition.
                        if ((cordone.numero_cordoni > 1) && (cordone.dist_cordoni > 0) && (num_cordoni > 1))
                        {
                            Pin[0] = cordone.dist_cordoni / 2;
                            if (b_blk && blk1 != null)
                            {
                                rect = blk1.AddRect(Pin, a, L);
                            }
                            else
                            {
                                rect = VD2D.ActiveDocument.Entities.AddRect(Pin, a, L);
                            }
                            rect.Rotate(Vo, Rxy - PI / 2);
                            rect.Move(Vo, cordone.Pin);
                            rect.LayerName = saldatura.layername;
                            rect.FillMode = VDProLib5.VdConstFill.vdPFillModeOddParity;
                            rect.hatchScale = 5;
                            rect.hatchAngle = PI/2 - Rxy;
                            //post:
                            rect.Label = "cordone-" + cordone.numero.ToString();
                        }
                    }
                    if (b_3d)
                    {
                        double[,] apt = { { 0, 0, 0 }, { 0, -a * cordone.verso, 0 }, { -a, 0, 0 }, { 0, 0, 0 } };
                        VDProLib5.vdPolyline pl;
                        if (b_blk && blk2 != null)
                        {
                            pl = blk2.AddPolyLine(apt);
                        }
                        else
                        {
                            pl = VD3D.ActiveDocument.Entities.AddPolyLine(apt);
                        }
                        pl.Flag = VDProLib5.VdConstPlineFlag.vdPlineFlagClosed; //1
                        pl.FillMode = VDProLib5.VdConstFill.vdPFillModeNonzeroWinding;// max Pickpoint
                        pl.Thickness = cordone.L;
                        pl.LayerName = saldatura.layername;
                        VDProLib5.vdPolyface face;
                        face = pl.GetPolyFace(0);
                        face.LayerName = saldatura.layername;
                        face.Label = "cordone-" + cordone.numero.ToString();


                        Pin0 = new double[3] { 0, a / 2, 0 };

                        mat.Init();
                        x0 = 0;
                        if (cordone.numero_cordoni > 1 && cordone.dist_cordoni > 0) { x0 = (cordone.dist_cordoni + a) / 2; }
                        // Same matrix order as disegna_saldatura: shift, turn about Y, turn by
                        // Rxy, then move to the seam position.
                        mat.Translate(0, (cordone.verso) * a / 2 + x0, 0);
                        mat.RotateY(PI / 2);
                        mat.RotateZ(Rxy);
                        //29-08-2015 cordone.Pin[1]=cordone.Pin[2]
                        double z0 = 0; if (cordone.Pin.Length > 2) { z0 = cordone.Pin[2]; }
                        mat.Translate(cordone.Pin[0], cordone.Pin[1], z0);

                        //nuc_2996 errore tra B2013 e B2017
                        if (b_blk && blk2 != null)
                        {
                            blk2.Last.Transformby(mat);
                        }
                        else
                        {
                            VD3D.ActiveDocument.Entities.Last.Transformby(mat);
                        }
                        if ((cordone.numero_cordoni > 1) && (cordone.dist_cordoni > 0))
                        {
                            Pin0[0] = cordone.dist_cordoni / 2;
                            double[,] apt2 = { { 0, 0, 0 }, { 0, a * cordone.verso, 0 }, { -a, 0, 0 }, { 0, 0, 0 } };
                            if (b_blk && blk2 != null) { pl = blk2.AddPolyLine(apt2); } else { pl = VD3D.ActiveDocument.Entities.AddPolyLine(apt2); }
                            pl.Flag = VDProLib5.VdConstPlineFlag.vdPlineFlagClosed; //1
                            pl.FillMode = VDProLib5.VdConstFill.vdPFillModeNonzeroWinding;
                            pl.Thickness = cordone.L;
                            pl.LayerName = saldatura.layername;
                            face = pl.GetPolyFace(0);
                            face.LayerName = saldatura.layername;
                            Pin0 = new double[2] { 0, a / 2 };
                            // Same extra a/2 move of the second face as in disegna_saldatura, made
                            // before its mirrored matrix.
                            face.Move(Vo, Pin0);
                            mat.Init();
                            mat.Translate(0, (-cordone.verso) * a / 2 - x0, 0);
                            mat.RotateY(PI / 2);
                            mat.RotateZ(Rxy);
                            z0 = 0; if (cordone.Pin.Length > 2) { z0 = cordone.Pin[2]; } //29-08-2015
                            mat.Translate(cordone.Pin[0], cordone.Pin[1], z0);
                            if (b_blk && blk2 != null)
                            {
                                blk2.Last.Transformby(mat);
                            }
                            else
                            {
                                VD3D.ActiveDocument.Entities.Last.Transformby(mat);
                            }
                        }
                    }
                }
            }
            catch { }
            
        }

    }

}
