/*
 * Builds drawing blocks in the active document of a VDPro control: a single force arrow, a
 * distributed-load strip, a beam's displacement curve, a diagram of one internal force, and a load
 * scheme assembled from several strips. Every method starts the same way. It fills in a default
 * block name and layer, falls back to the document's first layer when the layer is missing,
 * deletes any block with the same name and adds a fresh empty block at the origin. The load-scheme
 * method builds each segment with the strip method, inserts it and explodes it into its own block.
 * The three methods wrapped in try/catch return null on any exception, and three of them set the
 * shared static DimDist to 50 when it is not positive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ixraVel
{
    internal partial class clFunctionDisegna
    {
        /// <summary>
        /// Draws an arrow of length F starting at the origin along angle direzione, as one shaft
        /// line and two head lines. With F equal to zero it returns the empty block, so callers
        /// always get a block back.
        /// </summary>
        public static VDProLib5.vdBlock disegna_blk_Forza(
            string blkname, string layername,
            double direzione, string color, double F,
            ref AxVDProLib5.AxVDPro VD)
        {
            double[] insPt = new double[3];
            // An empty name falls back to a fixed temporary name, so repeated calls without a name
            // overwrite the same block.
            if (blkname == "") blkname = "blk_forza_tmp";
            if (layername == "") layername = Layer_carichi;
            // When the requested layer does not exist in the document, entities go on the
            // document's first layer instead.
            if (VD.ActiveDocument.Layers.FindName(layername) == null)
            {
                layername = VD.ActiveDocument.Layers[0].LayerName;
            }
            VDProLib5.vdBlock vdBlk = VD.ActiveDocument.Blocks.FindName(blkname);
            // Removing an existing block with this name first means that the block returned holds
            // only what this call draws.
            if (vdBlk != null) VD.ActiveDocument.Blocks.RemoveItem(vdBlk);
            vdBlk = VD.ActiveDocument.Blocks.Add(blkname, insPt);
            // Zero force gives an empty block, with no zero-length lines.
            if (F == 0) return vdBlk;

            // A colour string that starts with "(" is passed to PenColor.StringValue unchanged;
            // other non-empty names are converted first. An empty colour leaves every line
            // coloured by layer.
            if (color != "" && !color.StartsWith("("))
                color = color_get_from_str(color);
            VDProLib5.vdLine vdLine;
            double[] P0 = new double[] { 0, 0 }, P1;
            // The shaft runs from the origin to P1, the point F away along direzione given by
            // geomPolar, so P1 is the arrow tip.
            P1 = clFunctionsGen.geomPolar(P0, direzione, F);
            vdLine = vdBlk.AddLine(P0, P1);
            vdLine.LayerName = layername;
            if (color != "")
            {
                vdLine.PenColor.ByLayer = false;
                vdLine.PenColor.StringValue = color;
            }
            // Each head line starts from the tip and points back along the reversed direction,
            // turned 30 degrees (PI/6) to one side. Each is one fifth of the shaft, so for F = 100
            // both head lines are 20 long.
            double dirP = direzione + PI,
                alfaP = PI / 6,
                distP = F / 5;
            // The two head points sit on either side of the reversed direction, at +alfaP here and
            // at -alfaP below.
            P0 = clFunctionsGen.geomPolar(P1, dirP + alfaP, distP);
            vdLine = vdBlk.AddLine(P0, P1);
            vdLine.LayerName = layername;
            if (color != "")
            {
                vdLine.PenColor.ByLayer = false;
                vdLine.PenColor.StringValue = color;
            }
            P0 = clFunctionsGen.geomPolar(P1, dirP - alfaP, distP);
            vdLine = vdBlk.AddLine(P0, P1);
            vdLine.LayerName = layername;
            if (color != "")
            {
                vdLine.PenColor.ByLayer = false;
                vdLine.PenColor.StringValue = color;
            }
            return vdBlk;
        }

        /// <summary>
        /// Draws one load strip between two abscissae along the beam axis, with end values c and d.
        /// Data holds {start x, start value, end x, end value}. The strip has an optional closed
        /// outline, hatch lines at regular steps, optional arrow heads on each line, and an
        /// optional caption.
        /// </summary>
        public static VDProLib5.vdBlock disegna_blk_schema_carico_solaio_trave_1(
            ref clTrave trave, double Lcar, double direction, bool barrow, bool bframe,
            string blkname, string layername,
            string color, double[] Data, double q, bool btesti,
            double Htext, string descrizioni,
            ref AxVDProLib5.AxVDPro VD)
        {
            try
            {
                double[] insPt = new double[3];
                if (blkname == "") blkname = "blk_car_tmp";
                if (layername == "") layername = Layer_carichi;
                if (VD.ActiveDocument.Layers.FindName(layername) == null)
                {
                    layername = VD.ActiveDocument.Layers[0].LayerName;
                }
                VDProLib5.vdBlock vdBlk = VD.ActiveDocument.Blocks.FindName(blkname);
                if (vdBlk != null) VD.ActiveDocument.Blocks.RemoveItem(vdBlk);
                vdBlk = VD.ActiveDocument.Blocks.Add(blkname, insPt);
                if (trave == null) return vdBlk;

                double[] P0 = new double[3],
                    P1 = new double[3];
                int flag = 0;
                double c, d, y;
                double dy;
                // Text height falls back to 100 here, where the other methods use 30.
                if (Htext == 0) Htext = 100;
                var Htext_def = frmMain.Progetto.settings.dxf_text_H1_sec;
                if (DimDist <= 0) DimDist = 50;
                dy = 0;

                // flag is 1 when Data is missing or holds fewer than four values. In that case a
                // uniform load q is drawn instead, and with q also zero nothing is drawn.
                flag = 0;
                if (Data == null) flag = 1;
                if (Data != null)
                {
                    if (Data.Length < 4) flag = 1;
                }
                if (flag == 1 && q == 0)
                {
                    return vdBlk;
                }
                else if (flag == 1)
                {
                    // Builds a uniform strip from 0 to the beam length, or to Lcar when it is
                    // positive. For q = 5 and Lcar = 0 this gives Data = {0, 5, trave.L, 5}.
                    Data = new double[4];
                    Data[1] = q;
                    Data[2] = trave.L;
                    Data[3] = q;
                    if (Lcar > 0) Data[2] = Lcar;
                }

                // When no loaded length is given, it is taken as the span of the strip, end x
                // minus start x.
                if (Lcar <= 0) Lcar = Data[2] - Data[0];
                c = Data[1];
                d = Data[3];
                y = Data[0];
                double L = Data[2];
                // Both end values zero means there is no load to draw.
                if (c == 0 && d == 0) return vdBlk;
                // Arrow heads are a fifth of the larger end value, so for c = 300 and d = 600 each
                // head stroke is 120 long. dy stays 0 when barrow is false, and then no heads are
                // drawn.
                if (barrow) dy = Math.Abs(Math.Max(c, d) / 5);
                if (Lcar <= 0) return vdBlk;
                if (color != "" && !color.StartsWith("("))
                    color = color_get_from_str(color);

                // P2 and P3 are the strip ends on the beam axis (y = 0). Hi and Hi are the points
                // reached from them along direction, at distances c and d, so the segment from Hi
                // to Hf is the top edge of the load.
                double[] P2 = new double[] { y, 0 },
                    P3 = new double[] { L, 0 };
                double[] Hi = clFunctionsGen.geomPolar(P2, direction, c);
                double[] Hf = clFunctionsGen.geomPolar(P3, direction, d);
                // dir_d is the angle from the top of the start ordinate back to the axis, and the
                // arrow head strokes are spread around it.
                double dir_d = clFunctionsGen.geomAngle(Hi, P2);
                double alfa = PI / 9;
                VDProLib5.vdLine vdLine;
                VDProLib5.vdPolyline vdPLine;
                VDProLib5.vdText vdText;
                double[] v1;
                // The outline is closed through the axis ends and the two top points, in the order
                // P2, P3, Hf, Hi.
                if (bframe)
                {
                    vdPLine = vdBlk.AddPolyLine(P2);
                    vdPLine.AppendVertex(P2);
                    vdPLine.AppendVertex(P3);
                    vdPLine.AppendVertex(Hf);
                    vdPLine.AppendVertex(Hi);
                    vdPLine.Flag = VDProLib5.VdConstPlineFlag.vdPlineClosed;

                    vdPLine.LayerName = layername;
                    if (color != "")
                    {
                        vdPLine.PenColor.ByLayer = false;
                        vdPLine.PenColor.StringValue = color;
                    }
                }

                // The step is a third of the larger absolute end value, adjusted so that a whole
                // number of steps covers Lcar. For c = d = 300 and Lcar = 1000 this gives interval
                // 100 and nint 10.
                double interval = Math.Max(Math.Abs(c), Math.Abs(d)) / 3;
                if (interval <= 0) interval = 200;
                double nint = Math.Ceiling(Lcar / interval);
                if (nint > 0) interval = Lcar / nint;
                double dy2;
                // The step actually used is never below 200. In the example above lines are drawn
                // at 0, 200, ..., 1000, six lines, not ten.
                dy2 = Math.Max(200, interval);
                // Each pass draws one hatch line from the axis point P0 up to the load's top edge,
                // from the strip start up to and including its end.
                for (y = P2[0]; y <= P3[0]; y += dy2)
                {
                    P0 = new double[] { y, P2[1] };
                    // With direction 0, each line is simply dy2 long along that angle. Otherwise a
                    // probe point 100 away along direction defines a line, and that line is
                    // intersected with the top edge Hi-Hf to find where the hatch line ends.
                    if (direction == 0)
                    {
                        P1 = clFunctionsGen.geomPolar(P0, direction, dy2);
                    }
                    else
                    {
                        P1 = clFunctionsGen.geomPolar(P0, direction, 100);
                        P1 = clFunctionsGen.geomInters(0, Hi, Hf, P0, P1);
                    }
                    // The loop stops at the first station where no intersection was found, and the
                    // lines drawn so far are kept.
                    if (P1 == null) break;

                    vdLine = vdBlk.AddLine(P0, P1);
                    vdLine.LayerName = layername;
                    if (color != "")
                    {
                        vdLine.PenColor.ByLayer = false;
                        vdLine.PenColor.StringValue = color;
                    }
                    //... eventuali frecce ...
                    if (dy != 0)
                    {
                        // Two strokes of length dy meet at the top end P1, spread 20 degrees
                        // (PI/9) on each side of dir_d.
                        v1 = clFunctionsGen.geomPolar(P1, dir_d + alfa, dy);
                        vdLine = vdBlk.AddLine(v1, P1);
                        vdLine.LayerName = layername;
                        if (color != "")
                        {
                            vdLine.PenColor.ByLayer = false;
                            vdLine.PenColor.StringValue = color;
                        }
                        v1 = clFunctionsGen.geomPolar(P1, dir_d - alfa, dy);
                        vdLine = vdBlk.AddLine(v1, P1);
                        vdLine.LayerName = layername;
                        if (color != "")
                        {
                            vdLine.PenColor.ByLayer = false;
                            vdLine.PenColor.StringValue = color;
                        }
                    }
                }
                //... stampa delle descrizioni ...            
                double[] e = (double[])vdBlk.GetBoundingBox();

                // The caption uses the bounding box of everything drawn so far: e[3] is its top,
                // and the text sits 0.8 text heights above it.
                if (descrizioni != "")
                {
                    c = 0.1 * (e[2] + e[1]);
                    d = e[3] + 0.8 * Htext;
                    P0 = new double[] { c, d };
                    vdText = vdBlk.AddText(descrizioni, P0, Htext);
                    // The caption goes on the shared text layer, not on the load layer.
                    vdText.LayerName = Layer_testi;
                }
                return vdBlk;
            }
            catch (Exception f)
            {
            }
            return null;

        }

        /// <summary>
        /// Draws a beam's displacement curve for one load condition or combination. The plotted
        /// points are scaled vertically, the curve is closed by the axis and two end verticals, and
        /// there are optional ordinate lines, value labels and a two-line title. Rows of dt hold x
        /// in [0], the displacement in [1] and a marker in [2]. When a row has more than four
        /// values, [3] shifts the plotted x.
        /// </summary>
        public static VDProLib5.vdBlock disegna_blk_displacement_trave(
            ref clTrave trave, double scala, string tiposoll, int ncond, int ncomb,
            bool bframe, string blkname, string layername,
            string color, bool btesti, double Htext,
            string descrizioni, ref AxVDProLib5.AxVDPro VD, bool bMirrorText = false)
        {
            try
            {
                double[] insPt = new double[3];

                string t, color_title = "", color_lines = "";
                VDProLib5.vdLine vdLine;
                VDProLib5.vdPolyline vdPLine;
                VDProLib5.vdText vdText;
                // mat0 is reset with Init before each use further down, so the rotation set here
                // does not carry into the text placement.
                VDProLib5.vdmatrix mat0 = (VDProLib5.vdmatrix)VD.CreateInstance(VDProLib5.VdConstObjectType.vdObjectMatrix);
                mat0.Init();
                mat0.RotateY(PI);
                double[] P0 = new double[3], P1 = new double[3], P2, P3, Pa, Pb;
                double coord, displ;
                double[] Porig;
                if (blkname == "") blkname = "blk_carF_tmp";
                if (layername == "") layername = Layer_carichi;
                if (VD.ActiveDocument.Layers.FindName(layername) == null)
                {
                    layername = VD.ActiveDocument.Layers[0].LayerName;
                }
                VDProLib5.vdBlock vdBlk = VD.ActiveDocument.Blocks.FindName(blkname);
                if (vdBlk != null) VD.ActiveDocument.Blocks.RemoveItem(vdBlk);
                vdBlk = VD.ActiveDocument.Blocks.Add(blkname, insPt);
                if (trave == null) return vdBlk;


                color_title = color_get_from_str("blu");
                color_lines = color_get_from_str("grey1");
                if (Htext == 0) Htext = 30;
                var Htext_def = frmMain.Progetto.settings.dxf_text_H1_sec;
                if (DimDist <= 0) DimDist = 50;
                t = "deformata ";

                // For a beam with capriata_numero equal to 0, when neither a condition nor a
                // combination is given, carico_solaio_visualizza picks one. Element [2] equal to 0
                // selects a condition and 1 selects a combination, and element [3] is its number.
                if (trave.capriata_numero == 0)
                {
                    if (ncond < 0 && ncomb < 0 && trave.carico_solaio_visualizza[2] == 0)
                    {
                        ncond = trave.carico_solaio_visualizza[3];
                    }
                    if (ncomb < 0 && ncond < 0 && trave.carico_solaio_visualizza[2] == 1)
                    {
                        ncomb = trave.carico_solaio_visualizza[3];
                    }
                }
                List<double[]> dt = new List<double[]>();
                //... legge i dati ... 

                if (ncomb < 100)
                {
                    dt = trave.get_data_displacement(tiposoll, ncond, ncomb);
                }
                if (ncomb > 100)
                {
                    dt = trave.get_data_displacement(tiposoll, ncond, ncomb);
                }
                // A null or empty data list gives an empty block, but an all-zero curve, checked
                // further down, gives null.
                if (dt == null) return vdBlk;
                if (dt.Count == 0) return vdBlk;

                //... ricerca dei valori massimi ...
                double m0, m1;
                // m0 and m1 become the smallest and largest displacement. They set the automatic
                // scale and appear in the min/max title.
                m0 = dt[0][1];
                m1 = dt[0][1];
                foreach (double[] d in dt)
                {
                    if (d[1] > m1) m1 = d[1];
                    if (d[1] < m0) m0 = d[1];
                }
                double ampl = Math.Max(Math.Abs(m0), Math.Abs(m1));
                // With no scale given, the largest absolute displacement is plotted at the beam
                // depth trave.h. For h = 400 and ampl = 8, scala = 50, and a displacement of -4 is
                // drawn at y = -200. When ampl is zero the scale becomes 1, and the method then
                // returns null.
                if (scala <= 0)
                {
                    scala = trave.h / ampl;
                    if (ampl <= 0) scala = 1;
                }
                else
                {
                    if (ampl == 0) scala = 1;
                }
                //... costruzione del diagramma ...
                if (ampl == 0) return null;
                //... creazione del blocco ...                

                int N = dt.Count;
                double Fadd = 0, Fit = 1;
                // Fadd is read from the first row only when that row has more than four values.
                // Fit is 1, so x is shifted by scala times that value, the same way every curve
                // point is shifted below.
                if (dt[0].Length > 4) Fadd = dt[0][3];
                Pa = new double[2] { dt[0][0], 0 };
                // Pa and P2 are the axis points under the first and last rows. Pb and P3 are the
                // matching curve ends, and they are used for the closing lines drawn after the
                // loop.
                Pb = new double[2] { dt[0][0] + Fit * scala * Fadd, scala * dt[0][1] + 0 };
                P2 = new double[2] { dt[N - 1][0], 0 };
                P3 = new double[2] { dt[N - 1][0], scala * dt[N - 1][1] + 0 };
                if (dt[N - 1].Length > 4) P3[0] += Fit * scala * dt[N - 1][3];
                // The polyline starts at the first curve point, and the loop then appends every
                // point, so the first point appears twice.
                vdPLine = vdBlk.AddPolyLine(Pb);
                vdPLine.AppendVertex(Pb);
                vdPLine.LayerName = layername;
                vdPLine.PenColor.StringValue = color_title;

                // c counts appended points. When it reaches max, a new polyline is started at the
                // current point, so that the curve continues without a gap.
                int c = 0, max = 30, nmax = dt.Count, hidx;
                hidx = 0;
                string color_f = color_get_from_str("green");
                double[] P00 = new double[2] { -1, 0 };
                foreach (double[] d in dt)
                {
                    hidx += 1;
                    P0 = new double[2] { d[0], scala * d[1] };
                    if (d.Length > 4) P0[0] = P0[0] + Fit * scala * d[3];
                    vdPLine.AppendVertex(P0);
                    c += 1;
                    if (c == max)
                    {
                        vdPLine = vdBlk.AddPolyLine(P0);
                        vdPLine.LayerName = layername;
                        vdPLine.PenColor.StringValue = color_title;
                        vdPLine.AppendVertex(P0);
                    }
                    // With btesti, each point also gets a dashed green line from the curve down to
                    // the axis. Its Label holds the displacement in mm and the position in metres
                    // (d[0] / 1000).
                    if (btesti)
                    {
                        if (d.Length < 2) continue;
                        P1 = new double[2] { d[0], 0 };
                        vdLine = vdBlk.AddLine(P0, P1);
                        // The line's Label starts with "show ", and the same string is copied onto
                        // the value text below.
                        vdLine.Label = "show " + "Dz" + " = " + Math.Round((d[1]), 2).ToString("0.00") + " mm";
                        vdLine.Label += " ; x = " + Math.Round((d[0] / 1000), 2).ToString("0.00") + " m";
                        vdLine.LayerName = layername;
                        vdLine.PenStyle = VDProLib5.VdConstPen.vdPenCenter;
                        vdLine.LineTypeScale = 5;
                        vdLine.PenColor.StringValue = color_f;

                        // Whether a value is written depends on the marker in d[2]. Markers -1 and
                        // 0 are always written. Marker 1 is written on the last row, or where x
                        // moves less than 10 from the previous point while y jumps more than half
                        // a scale unit, which is how a step in the curve shows.
                        bool btst = false;
                        if (d[2] == -1
                            || d[2] == 0)
                        {
                            btst = true;
                        }
                        if (d[2] == 1 && hidx == nmax)
                        {
                            btst = true;
                        }
                        if (d[2] == 1 && hidx == nmax)
                        {
                            btst = true;
                        }
                        if (d[2] == 1)
                        {
                            double m21 = Math.Abs(P0[0] - P00[0]),
                                m22 = Math.Abs(P0[1] - P00[1]);
                            if (m21 < 10 && m22 > 0.5 * scala)
                            {
                                btst = true;
                            }
                            if (t.StartsWith("V")) btst = true;
                        }
                        // Values that round to 0.00 are never written.
                        if (btst && Math.Abs(Math.Round(d[1], 2)) > 0)
                        {
                            P1 = new double[2] { P0[0], P0[1] };
                            // Non-negative values go half a text height above the point. Negative
                            // values go one and a half text heights below it, so the text clears
                            // the curve on the underside.
                            if (d[1] >= 0) P1[1] += 0.5 * Htext;
                            if (d[1] < 0) P1[1] -= 1.5 * Htext;
                            string t1 = Math.Round((d[1]), 2).ToString("0.00");
                            // The text is created at an empty point array, shifted left by half
                            // its bounding-box width and then moved to P1, so it ends up
                            // horizontally centred on P1.
                            Porig = new double[0];
                            vdText = vdBlk.AddText(t1, Porig, Htext);
                            mat0.Init();
                            double[] bb2 = (double[])vdText.GetBoundingBox();
                            // For mirrored text, the text is first rotated 180 degrees about the Y
                            // axis and then shifted right by half its width, so it still ends up
                            // centred after the flip.
                            if (bMirrorText)
                            {
                                mat0.RotateY(PI);
                                mat0.Translate(0.5 * (bb2[2] - bb2[0]), 0, 0);
                            }
                            else
                            {
                                mat0.Translate(-0.5 * (bb2[2] - bb2[0]), 0, 0);
                            }
                            vdText.Transformby(mat0);
                            vdText.Move(Porig, P1);
                            vdText.LayerName = layername;
                            vdText.PenColor.StringValue = color_lines;
                            vdText.Label = vdLine.Label;
                        }
                    }
                    P00 = new double[2] { P0[0], P0[1] };
                }

                // Closes the diagram with the axis from Pa to P2 and with the verticals at the two
                // ends.
                vdLine = vdBlk.AddLine(Pa, P2);
                vdLine.LayerName = layername;
                vdLine.PenColor.StringValue = color_lines;

                vdLine = vdBlk.AddLine(Pa, Pb);
                vdLine.LayerName = layername;
                vdLine.PenColor.StringValue = color_lines;

                vdLine = vdBlk.AddLine(P3, P2);
                vdLine.LayerName = layername;
                vdLine.PenColor.StringValue = color_lines;

                dt = null;

                // The titles are added only when btesti is set and descrizioni is not empty. They
                // sit 3 and 6 text heights above the current bounding box and are drawn at twice
                // the text height.
                if (btesti && descrizioni != "")
                {
                    double[] e = (double[])vdBlk.GetBoundingBox();
                    coord = e[0] + 0.3 * (e[2] - e[0]);
                    displ = e[3] + 3 * Htext;
                    P0 = new double[2] { coord, displ };
                    // The first title line gives the minimum and maximum displacement in mm,
                    // rounded to two decimals.
                    t = "Dz,min=" + Math.Round((m0), 2).ToString() + " mm";
                    t += " ; Dz,max=" + Math.Round((m1), 2).ToString() + " mm";
                    vdText = vdBlk.AddText(t, P0, Htext * 2);
                    vdText.LayerName = layername;
                    vdText.PenColor.StringValue = color_lines;

                    P0[1] = displ + 3 * Htext;
                    t = "deformata elastica per ";
                    if (ncomb > 0)
                    {
                        t = t + "combinazione n. " + ncomb.ToString();
                    }
                    if (ncond > 0)
                    {
                        t = t + "condizione n. " + ncond.ToString();
                        // Condition numbers are 1-based: condition n takes its description from
                        // entry n-1 of the floor-load list, when that entry exists.
                        List<string> lcar = trave.Carico_solaio.carichi_solaio_List_descr(1);
                        if (ncond - 1 < lcar.Count) t = t + " (" + lcar[ncond - 1] + ")";
                    }
                    // The text "-1" in descrizioni means the generated title is kept. Any other
                    // non-empty text replaces it.
                    if (descrizioni != "-1")
                        t = descrizioni;
                    vdText = vdBlk.AddText(t, P0, Htext * 2);
                    vdText.LayerName = layername;
                    vdText.PenColor.StringValue = color_lines;
                }
                return vdBlk;
            }
            catch (Exception i)
            {
            }
            return null;

        }

        /// <summary>
        /// Draws the diagram of one internal force along a beam for a load condition or
        /// combination. The curve is scaled, closed by the axis and two end verticals, and has
        /// optional ordinate lines, value labels in kN (kNm for moments) and a two-line title. Rows
        /// of dt hold x in [0], the value in [1] and a marker in [2].
        /// </summary>
        public static VDProLib5.vdBlock disegna_blk_sollecitazioni_trave(
            ref clTrave trave, double scala, string tiposoll, int ncond, int ncomb,
            bool bframe, string blkname, string layername,
            string color, bool btesti, double Htext,
            string descrizioni, ref AxVDProLib5.AxVDPro VD)
        {
            try
            {
                double[] insPt = new double[3];

                string t, txt, color_title = "", color_lines = "";
                VDProLib5.vdLine vdLine;
                VDProLib5.vdPolyline vdPLine;
                VDProLib5.vdText vdText;
                double[] P0, P1, P2, P3, Pa, Pb;
                double coord, forza;
                if (blkname == "") blkname = "blk_carF_tmp";
                if (layername == "") layername = Layer_carichi;
                if (VD.ActiveDocument.Layers.FindName(layername) == null)
                {
                    layername = VD.ActiveDocument.Layers[0].LayerName;
                }
                VDProLib5.vdBlock vdBlk = VD.ActiveDocument.Blocks.FindName(blkname);
                if (vdBlk != null) VD.ActiveDocument.Blocks.RemoveItem(vdBlk);
                vdBlk = VD.ActiveDocument.Blocks.Add(blkname, insPt);
                if (trave == null) return vdBlk;

                color_title = color_get_from_str("blu");
                color_lines = color_get_from_str("grey1");
                P0 = new double[3];
                P1 = new double[3];
                double m0, m1, ampl;
                if (Htext == 0) Htext = 30;
                var Htext_def = frmMain.Progetto.settings.dxf_text_H1_sec;
                if (DimDist <= 0) DimDist = 50;
                t = "";
                // An empty force type is taken from carico_solaio_visualizza[1] as a number. Types
                // are matched in lower case.
                if (tiposoll == "") tiposoll = trave.carico_solaio_visualizza[1].ToString();
                tiposoll = tiposoll.ToLower();
                // Each of the six types can be given as a number 0 to 5 or as a name, for example
                // "2", "n" or "fz" all give "N". An unrecognised type leaves t empty.
                if (tiposoll == "0" || tiposoll == "vx" || tiposoll == "fx") t = "Vx";
                if (tiposoll == "1" || tiposoll == "vy" || tiposoll == "fy") t = "Vy";
                if (tiposoll == "2" || tiposoll == "n" || tiposoll == "fz") t = "N";
                if (tiposoll == "3" || tiposoll == "mx") t = "Mx";
                if (tiposoll == "4" || tiposoll == "my") t = "My";
                if (tiposoll == "5" || tiposoll == "mz" || tiposoll == "mt") t = "Mt";

                // When neither number is given, the beam's display settings supply one, as in the
                // displacement diagram. If both are still negative afterwards, an empty block is
                // returned.
                if (trave.capriata_numero == 0)
                {
                    if (ncond < 0 && ncomb < 0 && trave.carico_solaio_visualizza[2] == 0)
                    {
                        ncond = trave.carico_solaio_visualizza[3];
                    }
                    if (ncomb < 0 && ncond < 0 && trave.carico_solaio_visualizza[2] == 1)
                    {
                        ncomb = trave.carico_solaio_visualizza[3];
                    }
                }
                if (ncond < 0 && ncomb < 0) return vdBlk;
                List<double[]> dt = new List<double[]>();
                //... legge i dati ... 
                bool blt = false;
                // blt is true only for the shears Vx and Vy. i3 is 1 only for combination 101.
                // Both are passed through to get_data_sollecitazione.
                if (t == "Vy" || t == "Vx") blt = true;
                int i3 = 0;
                if (ncomb == 101) i3 = 1;
                dt = trave.get_data_sollecitazione(tiposoll, ncond, ncomb, blt, i3);
                if (dt == null) return vdBlk;
                if (dt.Count == 0) return vdBlk;

                //... ricerca dei valori massimi ...
                forza = dt[0][1];
                m0 = dt[0][1];
                m1 = dt[0][1];
                foreach (double[] d1 in dt)
                {
                    if (d1[1] > m1) m1 = d1[1];
                    if (d1[1] < m0) m0 = d1[1];
                }
                ampl = Math.Max(Math.Abs(m0), Math.Abs(m1));

                // Beams with capriata_numero above 0 use scala directly, with 0.1 when none is
                // given.
                if (trave.capriata_numero > 0)
                {
                    if (scala <= 0)
                    {
                        scala = 0.1;
                    }
                }
                else
                {
                    // For other beams, scala multiplies trave.h / ampl. With scala = 1, h = 300
                    // and ampl = 15000, the factor is 0.02, so the peak is drawn at the beam depth
                    // and a value of 7500 at 150.
                    if (scala <= 0)
                    {
                        scala = 1;
                    }
                    scala = scala * trave.h / ampl;
                    if (ampl == 0) scala = 1;
                }
                //... costruzione del diagramma ...
                if (ampl == 0) return null;
                //... creazione del blocco ...   
                int N = dt.Count;
                // Pa and P2 lie on the axis under the first and last rows, and Pb and P3 are the
                // matching scaled values.
                Pa = new double[2] { dt[0][0], 0 };
                Pb = new double[2] { dt[0][0], scala * dt[0][1] + 0 };
                P2 = new double[2] { dt[N - 1][0], 0 };
                P3 = new double[2] { dt[N - 1][0], scala * dt[N - 1][1] + 0 };
                // The polyline goes from Pb down to Pa and then through every point. Its first
                // segment is therefore the start vertical, and the curve proper begins at the
                // first point.
                vdPLine = vdBlk.AddPolyLine(Pb);
                vdPLine.AppendVertex(Pa);
                vdPLine.LayerName = layername;
                vdPLine.PenColor.StringValue = color_title;
                // Here the polyline is split when the point counter reaches 10, not 30 as for
                // displacements.
                int c = 0, max = 10, nmax = dt.Count, hidx;
                hidx = 0;
                string color_f = color_get_from_str("green");
                double[] P00 = new double[2] { -1, 0 };
                foreach (double[] d in dt)
                {
                    hidx += 1;
                    P0 = new double[2] { d[0], scala * d[1] };
                    vdPLine.AppendVertex(P0);
                    c += 1;
                    if (c == max)
                    {
                        vdPLine = vdBlk.AddPolyLine(P0);
                        vdPLine.LayerName = layername;
                        vdPLine.PenColor.StringValue = color_title;
                        vdPLine.AppendVertex(P0);
                    }
                    if (btesti)
                    {
                        if (d.Length < 2) continue;
                        P1 = new double[2] { P0[0], 0 };
                        vdLine = vdBlk.AddLine(P0, P1);
                        // Values are divided by 1000 and labelled kN, with "m" added for moments,
                        // so 12500 appears as "12.50 kN".
                        vdLine.Label = "show " + t + " = " + Math.Round((d[1] / 1000), 2).ToString("0.00") + " kN";
                        if (t.StartsWith("M")) vdLine.Label += "m";
                        vdLine.Label += " ; x = " + Math.Round((d[0] / 1000), 2).ToString("0.00") + " m";
                        vdLine.LayerName = layername;
                        vdLine.PenStyle = VDProLib5.VdConstPen.vdPenCenter;
                        vdLine.LineTypeScale = 5;
                        vdLine.PenColor.StringValue = color_f;

                        bool btst = false;
                        if (d[2] == -1
                            || d[2] == 0)
                        {
                            btst = true;
                        }
                        if (d[2] == 1 && hidx == nmax)
                        {
                            btst = true;
                        }
                        if (d[2] == 1 && hidx == nmax)
                        {
                            btst = true;
                        }
                        if (d[2] == 1)
                        {
                            double m21 = Math.Abs(P0[0] - P00[0]),
                                m22 = Math.Abs(P0[1] - P00[1]);
                            if (m21 < 10 && m22 > 0.5 * scala)
                            {
                                btst = true;
                            }
                            if (t.StartsWith("V")) btst = true;
                        }
                        // Here, unlike the displacement diagram, a selected value is written even
                        // when it rounds to zero.
                        if (btst)
                        {
                            P1 = new double[2] { P0[0], P0[1] };
                            if (d[1] >= 0) P1[1] += 0.5 * Htext;
                            if (d[1] < 0) P1[1] -= 1.5 * Htext;
                            // Non-negative values sit half a text height above the point and
                            // negative values one and a half below. The text is inserted directly
                            // at P1, with no centring.
                            txt = Math.Round((d[1] / 1000), 2).ToString("0.00");
                            vdText = vdBlk.AddText(txt, P1, Htext);
                            vdText.LayerName = layername;
                            vdText.PenColor.StringValue = color_lines;
                            vdText.Label = vdLine.Label;
                        }
                    }
                    P00 = new double[2] { P0[0], P0[1] };
                }
                vdLine = vdBlk.AddLine(Pa, P2);
                vdLine.LayerName = layername;
                vdLine.PenColor.StringValue = color_lines;

                vdLine = vdBlk.AddLine(Pa, Pb);
                vdLine.LayerName = layername;
                vdLine.PenColor.StringValue = color_lines;

                vdLine = vdBlk.AddLine(P3, P2);
                vdLine.LayerName = layername;
                vdLine.PenColor.StringValue = color_lines;

                dt = null;
                // ... stampa delle descrizioni ...            
                double norm = 1000;
                // The titles are written only when btesti is set and descrizioni is not empty:
                // min/max in kN or kNm 3 text heights above the bounding box, and the heading 3
                // text heights higher.
                if (btesti && descrizioni != "")
                {
                    double[] e = (double[])vdBlk.GetBoundingBox();
                    coord = e[0] + 0.3 * (e[2] - e[0]);
                    forza = e[3] + 3 * Htext;
                    P0 = new double[2] { coord, forza };
                    // The minimum and maximum are divided by norm = 1000, the same factor used for
                    // the point labels.
                    txt = t + ",min=" + Math.Round((m0 / norm), 2).ToString() + " kN";
                    if (t.StartsWith("M")) txt += "m";
                    txt += " ; " + t + ",max=" + Math.Round((m1 / norm), 2).ToString() + " kN";
                    if (t.StartsWith("M")) txt += "m";
                    vdText = vdBlk.AddText(txt, P0, Htext * 2);
                    vdText.LayerName = layername;
                    vdText.PenColor.StringValue = color_lines;

                    P0[1] = forza + 3 * Htext;
                    txt = "sollecitazioni " + t + " per ";
                    if (ncomb > 0)
                    {
                        txt = txt + "combinazione n. " + ncomb.ToString();
                    }
                    if (ncond > 0)
                    {
                        txt = txt + "condizione n. " + ncond.ToString();
                        List<string> lcar = trave.Carico_solaio.carichi_solaio_List_descr(1);
                        if (ncond -1< lcar.Count) txt = txt + " (" + lcar[ncond - 1] + ")";
                    }
                    // As in the displacement diagram, "-1" keeps the generated heading, and any
                    // other text replaces it.
                    if (descrizioni != "-1")
                        txt = descrizioni;
                    vdText = vdBlk.AddText(txt, P0, Htext * 2);
                    vdText.LayerName = layername;
                    vdText.PenColor.StringValue = color_lines;
                }
                return vdBlk;
            }
            catch (Exception f)
            {
            }
            return null;

        }

        /// <summary>
        /// Assembles a beam load scheme from the segments returned by schema.get_ListData. All
        /// segments share one scale. Each segment with a length and a value is drawn as a strip and
        /// exploded into the returned block.
        /// </summary>
        public static VDProLib5.vdBlock disegna_blk_schema_carico_solaio_trave(
            ref clTrave trave, clSchemaCarico schema, double scala,
            string direzione,
            bool barrow, bool bframe,
            string blkname, string layername,
            string color, bool btesti, double Htext,
            string descrizioni,
            ref AxVDProLib5.AxVDPro VD)
        {
            try
            {
                double[] insPt = new double[3];
                if (blkname == "") blkname = "blk_carS_tmp";
                if (layername == "") layername = Layer_carichi;
                if (VD.ActiveDocument.Layers.FindName(layername) == null)
                {
                    layername = VD.ActiveDocument.Layers[0].LayerName;
                }
                VDProLib5.vdBlock vdBlk = VD.ActiveDocument.Blocks.FindName(blkname);
                if (vdBlk != null) VD.ActiveDocument.Blocks.RemoveItem(vdBlk);
                vdBlk = VD.ActiveDocument.Blocks.Add(blkname, insPt);
                // A missing beam or schema gives an empty block, not null.
                if (trave == null) return vdBlk;
                if (schema == null) return vdBlk;

                double[] P0 = new double[3];
                if (Htext == 0) Htext = 30;
                var Htext_def = frmMain.Progetto.settings.dxf_text_H1_sec;
                if (DimDist <= 0) DimDist = 50;

                double y1, y2, x1, x2, L;
                y1 = 0;
                y2 = 0;
                x1 = 0;
                x2 = 0;
                L = 0;
                // Rows hold start x in [0], start value in [1], end x in [2] and end value in [3].
                // Elements [4] and [5] are passed on, and [5] is used as the strip direction.
                List<double[]> dt = schema.get_ListData(direzione, -1);
                if (dt == null) return vdBlk;
                if (dt.Count == 0) return vdBlk;

                //... ricerca dei valori massimi ...
                foreach (double[] d in dt)
                {
                    // y1 and y2 first collect the largest absolute start and end values, for the
                    // automatic scale. Inside the next loop they hold each segment's scaled
                    // values.
                    y1 = Math.Max(Math.Abs(d[1]), y1);
                    y2 = Math.Max(Math.Abs(d[3]), y2);
                }
                //... ... determinazione coefficiente di scala ... 
                if (scala <= 0 && Math.Max(y1, y2) > 0) scala = 2 * trave.h / Math.Max(y1, y2);
                // With no scale given and some non-zero value, the largest value is drawn at twice
                // the beam depth. For h = 300 and a peak of 6, scala = 100, so a value of 6 is 600
                // tall.
                foreach (double[] d in dt)
                {
                    // Only the load values are scaled, and the x positions stay in beam
                    // coordinates.
                    y1 = d[1] * scala;
                    y2 = d[3] * scala;
                    x1 = d[0];
                    x2 = d[2];
                    // An end abscissa not beyond the start is read as reaching the beam end.
                    if (x2 <= x1) x2 = trave.L;
                    // v2 has more than four elements, so the strip method uses it as given instead
                    // of building a uniform load from q. Its fifth element gives the direction
                    // passed in.
                    double[] v2 = new double[] { x1, y1, x2, y2, d[4], d[5] };
                    // In direction "z", a segment with [4] equal to 1 is drawn at PI/2, whatever
                    // [5] says.
                    if (direzione == "z" && d[4] == 1) v2[5] = PI / 2;
                    L = x2 - x1;
                    if (L != 0)
                    {
                        // Segments with no length, or with both ends at zero, are skipped.
                        if (y1 != 0 || y2 != 0)
                        {
                            // Each segment is drawn as a temporary block with an empty name, so it
                            // takes the default temporary name, is inserted at the origin,
                            // exploded into this block and then erased; the next segment reuses
                            // the same name.
                            VDProLib5.vdBlock vd_blk = disegna_blk_schema_carico_solaio_trave_1(ref trave, L, v2[5], barrow, bframe, "", layername, color, v2, 0, false, Htext, descrizioni, ref VD);
                            // A null strip, which means the strip method failed, is skipped, and
                            // the remaining segments are still drawn.
                            if (vd_blk != null)
                            {
                                P0 = new double[] { 0, 0 };
                                // The insert is placed at the origin with scale 1 and rotation 0,
                                // so the exploded entities keep the coordinates they were drawn
                                // with along the beam.
                                VDProLib5.vdInsert vdInsert = (VDProLib5.vdInsert)vdBlk.InsertBlock(P0, vd_blk.Name, 1, 1, 0);
                                vdInsert.Explode(false);
                                vdInsert.Invalidate();
                                vd_blk.Erase();
                            }
                        }
                    }
                }
                return vdBlk;
            }
            catch (Exception f)
            {
            }
            return null;
        }
    }

}
