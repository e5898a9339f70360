// Stand-in for the VectorDraw CAD engine (VDProLib5): keeps layers, blocks, styles and entities with their geometry and transforms them; renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace VDProLib5
{
    public enum VdConstPlineFlag
    {
        AcOpen = 0, VD_POLY_OPEN = 0, VdPlFlagOPEN = 0, vdConstNormal = 0,
        AcPlineClosed = 1, PlFlagCLOSE = 1, VD_CLOSED = 1, VD_PLINE_CLOSED = 1, VD_POLY_CLOSE = 1, VdFCLOSEDLINE = 1,
        VdPLINECLOSED = 1, VdPlineClosed = 1, VdPlineFlagClosed = 1, VdPolyline_Closed = 1, plCLOSED = 1, vdConstClosed = 1,
        vdConstPLFClosed = 1, vdConstPlineClosed = 1, vdFlagPlClosed = 1, vdPLINE_CLOSED = 1, vdPLINE_FLAG_CLOSED = 1,
        vdPLineClosed = 1, vdPLineFlagClosed = 1, vdPLineFlag_Closed = 1, vdPlClosed = 1, vdPlineClosed = 1,
        vdPlineFlagClosed = 1, vdPolyClosed = 1
    }

    public enum VdConstFill
    {
        vdFillNone = 0,
        AcFillOddParity = 1, AcFillWithColor = 1, SolidHatch = 1, VD_FILL_FILLED = 1, VD_FILL_SOLID = 1, VdFillModeEnabled = 1,
        VdFillModeFloodOdd = 1, VdFillModeSolid = 1, vdConstFillSolid = 1, vdConstFillVisArea = 1, vdFILL_CLOSED = 1, vdFILL_ON = 1,
        vdFillBackgroundColor = 1, vdFillModeColor = 1, vdFillModeOn = 1, vdFillModeSolid = 1, vdFillNormal = 1, vdFillSolid = 1,
        vdFillStyleFull = 1, vdFillStyleOn = 1, vdPFillModeNonzeroWinding = 1, vdPFillModeOddParity = 1,
        AcFillHatch = 2, VdFilMod_Hatch = 2, VdFillModeHatch = 2, dotted2 = 2, parallela = 2, vdConstFillCross = 2,
        vdConstFillHatch = 2, vdConstHatching = 2, vdFillHatch = 2, vdFillLines = 2, vdFillModePen1 = 2, vdFillPattern = 2,
        VdFillModeBlock = 3
    }

    public enum VdConstPen
    {
        VdSolid = 0, vdPenBLACK = 0,
        VD_PEN_DASHED = 1, vdConstDashedPenStyle = 1, vdConstPenDashed = 1, vdDashed = 1, VD_ACAD = 1, vdPenUserPattern = 1, vdPenEqual10 = 1,
        VdDotted = 2, vdPenDotted = 2, ph3 = 2,
        VdDashDot = 3, vdDashDot = 3, VdPenDashDot = 3, vdPenDashDot = 3, VdDash_Dot_Gap = 3,
        VD_STYLE_CENTER = 4, VdPenCENTER_2 = 4, vdPenCenter = 4, vdPenCenterLined01 = 4, vdPenCenterLined02 = 4, vdREN_NCenter2 = 4,
        VD_STYLE_HIDDEN2 = 5, vdConstHiddenGapsLinePenStyle = 5, vdConstPenHidden2 = 5, vdPEN_HIDDENBORDER = 5, VdPen6File_Visibility = 5,
        VdPenPhantom = 6, ph6 = 6,
        VD_BORDER = 7
    }

    public enum VdConstObjectType
    {
        OBJ_MATRIX = 25, VDMATRIX = 25, VDMatrix = 25, VD_ELM_MATRIXFILTERX = 25, VD_MATRIX = 25, VD_OBJ_MATRIX = 25, VdInstanceMat = 25,
        VdObjMatrix = 25, VdObjectMatrix = 25, VdObjectTypeMatrix = 25, VdObjectVdMatrix = 25, VdObject_Matrix = 25, vdConstObjMatrix = 25,
        vdInterfaceMatrix = 25, vdMatrix = 25, vdObject3DStudio_Matrix4x4 = 25, vdObjectMatrix = 25, vdObjectMatrix4x3 = 25,
        vdObjectTypeVdmatrix = 25, vdobjectmatrix = 25
    }

    public enum VdConstUCSIcon
    {
        UCSICON_NONE = 0, icoOFF = 0, vdWcsIconHidden = 0,
        icoON = 1, vdShowAsUCS = 1, vdWCS = 1, vdDesignMode = 1,
        icoORIGIN = 2, vdWcsIconAtOrigin = 2,
        VdUCSIconShowAll = 3, vdWCSUO = 3
    }

    public enum VdConstFileVer
    {
        Default = 0, vdSAVEVER_DXF = 1, dxf_Autodesk_Autocad_2007 = 2, vdSAVEVER_2000 = 3, vdSAVEVER_2004 = 4, VD7 = 5, BMP = 6,
        vdConstlnvBMP4000houtline2000 = 7
    }

    public enum VdConstDimTextVerJust { eDimTextLineCenter = 0, VdAbove = 1, VdDTvjAbove = 1, dimTextValignAbove = 1, vdJust_Above = 1, VdTextJustUnderDimLine = 2 }

    public enum VdConstInters { AcExtendNone = 0, VD7 = 0, VdIntOnBothOperands = 0, vdIntMODE_ON_BOTH_OPERANDS = 0, vdIntersExclude = 0, vdNotExtend = 0, vdSegmIntersection = 0 }

    public enum VdConstLineWeight { vdLwt5 = 5, vdLnWt100 = 100 }

    public enum VdConstLunits { VdLunUnits = 2 }

    internal static class G
    {
        public static double Num(object o) => Convert.ToDouble(o, CultureInfo.InvariantCulture);
        public static double[] P(object o)
        {
            var r = new double[3];
            if (o is Array a)
            {
                if (a.Rank == 2) { for (int j = 0; j < Math.Min(3, a.GetLength(1)); j++) r[j] = Num(a.GetValue(0, j)); }
                else for (int j = 0; j < Math.Min(3, a.Length); j++) r[j] = Num(a.GetValue(j));
            }
            return r;
        }
        public static List<double[]> Pts(object o)
        {
            var r = new List<double[]>();
            if (!(o is Array a)) return r;
            if (a.Rank == 2)
            {
                int m = a.GetLength(1);
                for (int i = 0; i < a.GetLength(0); i++)
                    r.Add(new[] { m > 0 ? Num(a.GetValue(i, 0)) : 0, m > 1 ? Num(a.GetValue(i, 1)) : 0, m > 2 ? Num(a.GetValue(i, 2)) : 0 });
            }
            else if (a.Length <= 3) r.Add(P(a));
            else for (int i = 0; i + 2 < a.Length; i += 3) r.Add(new[] { Num(a.GetValue(i)), Num(a.GetValue(i + 1)), Num(a.GetValue(i + 2)) });
            return r;
        }
        public static double[,] Arr(IList<double[]> p)
        {
            var r = new double[p.Count, 3];
            for (int i = 0; i < p.Count; i++) for (int j = 0; j < 3; j++) r[i, j] = p[i][j];
            return r;
        }
        public static double[] Add(double[] a, double[] b) => new[] { a[0] + b[0], a[1] + b[1], a[2] + b[2] };
        public static double[] Sub(double[] a, double[] b) => new[] { a[0] - b[0], a[1] - b[1], a[2] - b[2] };
        public static double[] Mul(double[] a, double k) => new[] { a[0] * k, a[1] * k, a[2] * k };
        public static double Dot(double[] a, double[] b) => a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
        public static double[] Cross(double[] a, double[] b) => new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        public static double Len(double[] a) => Math.Sqrt(Dot(a, a));
        public static double[] Unit(double[] a) { double l = Len(a); return l < 1e-300 ? new double[] { 0, 0, 0 } : Mul(a, 1 / l); }
        public static double[] Lin(double[] c, double[] u, double[] v, double x, double y) => new[] { c[0] + u[0] * x + v[0] * y, c[1] + u[1] * x + v[1] * y, c[2] + u[2] * x + v[2] * y };
        // arbitrary axis of a plane normal (as in DXF): x axis of the object coordinate system
        public static double[] Ax(double[] n)
        {
            var w = Math.Abs(n[0]) < 1.0 / 64 && Math.Abs(n[1]) < 1.0 / 64 ? new double[] { 0, 1, 0 } : new double[] { 0, 0, 1 };
            return Unit(Cross(w, n));
        }
        // rotates w (in the plane of normal n) by angle a around n
        public static double[] Rot(double[] w, double[] n, double a) => Add(Mul(w, Math.Cos(a)), Mul(Cross(n, w), Math.Sin(a)));
        // points of the arc from p to q with bulge b in the plane of normal n, without p and q
        public static IEnumerable<double[]> Bulge(double[] p, double[] q, double b, double[] n)
        {
            if (Math.Abs(b) < 1e-12) yield break;
            double th = 4 * Math.Atan(b), L = Len(Sub(q, p));
            if (L < 1e-12) yield break;
            var c = Add(Mul(Add(p, q), 0.5), Mul(Unit(Cross(n, Sub(q, p))), L * (1 - b * b) / (4 * b)));
            int k = Math.Max(4, (int)(Math.Abs(th) / (2 * Math.PI) * 64));
            for (int i = 1; i < k; i++) yield return Add(c, Rot(Sub(p, c), n, th * i / k));
        }
        public static double[] Box(IEnumerable<double[]> pts)
        {
            double[] r = null;
            foreach (var p in pts)
            {
                if (r == null) r = new[] { p[0], p[1], p[0], p[1], p[2], p[2] };
                r[0] = Math.Min(r[0], p[0]); r[1] = Math.Min(r[1], p[1]); r[2] = Math.Max(r[2], p[0]);
                r[3] = Math.Max(r[3], p[1]); r[4] = Math.Min(r[4], p[2]); r[5] = Math.Max(r[5], p[2]);
            }
            return r ?? new double[6];
        }
        // closest approach of segments a-b and c-d; returns the point if they meet
        public static double[] Meet(double[] a, double[] b, double[] c, double[] d, double tol)
        {
            var u = Sub(b, a); var v = Sub(d, c); var w = Sub(a, c);
            double A = Dot(u, u), B = Dot(u, v), C = Dot(v, v), D = Dot(u, w), E = Dot(v, w), den = A * C - B * B;
            if (A < 1e-24 || C < 1e-24 || den <= 1e-12 * A * C) return null;
            double s = (B * E - C * D) / den, t = (A * E - B * D) / den, es = tol / Math.Sqrt(A), et = tol / Math.Sqrt(C);
            if (s < -es || s > 1 + es || t < -et || t > 1 + et) return null;
            var p = Add(a, Mul(u, s));
            return Len(Sub(p, Add(c, Mul(v, t)))) <= tol ? p : null;
        }
    }

    public class vdmatrix
    {
        internal double[] A;
        public vdmatrix() { Init(); }
        public void Init() { A = new double[16]; A[0] = A[5] = A[10] = A[15] = 1; }
        internal vdmatrix Pre(double[] b)
        {
            var r = new double[16];
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) { double s = 0; for (int k = 0; k < 4; k++) s += b[i * 4 + k] * A[k * 4 + j]; r[i * 4 + j] = s; }
            A = r; return this;
        }
        public void Translate(double x, double y, double z) => Pre(new double[] { 1, 0, 0, x, 0, 1, 0, y, 0, 0, 1, z, 0, 0, 0, 1 });
        public void RotateX(double a) { double c = Math.Cos(a), s = Math.Sin(a); Pre(new double[] { 1, 0, 0, 0, 0, c, -s, 0, 0, s, c, 0, 0, 0, 0, 1 }); }
        public void RotateY(double a) { double c = Math.Cos(a), s = Math.Sin(a); Pre(new double[] { c, 0, s, 0, 0, 1, 0, 0, -s, 0, c, 0, 0, 0, 0, 1 }); }
        public void RotateZ(double a) { double c = Math.Cos(a), s = Math.Sin(a); Pre(new double[] { c, -s, 0, 0, s, c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }); }
        internal vdmatrix Scale(double x, double y, double z) => Pre(new double[] { x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1 });
        internal vdmatrix Then(vdmatrix m) => Pre(m.A);
        internal static vdmatrix Move(double[] v) { var m = new vdmatrix(); m.Translate(v[0], v[1], v[2]); return m; }
        public object MatrixProperties => A.Clone();
        internal double[] Ap(double[] p) => Add(Dir(p), new[] { A[3], A[7], A[11] });
        internal double[] Dir(double[] v) => new[] { A[0] * v[0] + A[1] * v[1] + A[2] * v[2], A[4] * v[0] + A[5] * v[1] + A[6] * v[2], A[8] * v[0] + A[9] * v[1] + A[10] * v[2] };
        internal double[] Col(int j) => new[] { A[j], A[4 + j], A[8 + j] };
        // new normal of a plane: image of two in-plane axes crossed, so mirrors keep arcs right
        internal double[] Nrm(double[] n) { var u = G.Ax(n); return G.Unit(G.Cross(Dir(u), Dir(G.Cross(n, u)))); }
        static double[] Add(double[] a, double[] b) => G.Add(a, b);
    }

    public class vdPalette
    {
        internal int[] C = Aci();
        internal double[] T = new double[256];
        internal static readonly int[] Std = Aci();
        public void RGBToVdColorIndex(int red, int green, int blue, int index) { if (index >= 0 && index < 256) C[index] = (red & 255) << 16 | (green & 255) << 8 | blue & 255; }
        internal static int Near(int rgb)
        {
            int best = 7; double bd = double.MaxValue;
            for (int i = 1; i < 256; i++)
            {
                int c = Std[i]; double dr = (c >> 16 & 255) - (rgb >> 16 & 255), dg = (c >> 8 & 255) - (rgb >> 8 & 255), db = (c & 255) - (rgb & 255);
                double d = dr * dr + dg * dg + db * db;
                if (d < bd) { bd = d; best = i; }
            }
            return best;
        }
        static int[] Aci()
        {
            var c = new int[256];
            int[] b = { 0, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF, 0x808080, 0xC0C0C0 };
            Array.Copy(b, c, 10);
            double[] v = { 1, .8, .6, .5, .3 };
            for (int i = 10; i < 250; i++)
            {
                double h = (i / 10 - 1) * 15 / 60.0, x = 1 - Math.Abs(h % 2 - 1), r = 0, g = 0, bl = 0;
                switch ((int)h) { case 0: r = 1; g = x; break; case 1: r = x; g = 1; break; case 2: g = 1; bl = x; break; case 3: g = x; bl = 1; break; case 4: r = x; bl = 1; break; default: r = 1; bl = x; break; }
                if (i % 2 == 1) { r = (r + 1) / 2; g = (g + 1) / 2; bl = (bl + 1) / 2; }
                double k = v[i % 10 / 2];
                c[i] = (int)(r * k * 255) << 16 | (int)(g * k * 255) << 8 | (int)(bl * k * 255);
            }
            for (int i = 250; i < 256; i++) { int g = (int)(51 + (i - 250) * 40.8); c[i] = g << 16 | g << 8 | g; }
            return c;
        }
    }

    public class vdColor
    {
        internal vdPalette Pal;
        internal int I = 7, Rgb = -1;
        internal bool BL;
        internal vdColor(bool byLayer) { BL = byLayer; }
        public bool ByLayer { get => BL; set => BL = value; }
        public short ColorIndex { get => (short)(Rgb < 0 ? I : vdPalette.Near(Rgb)); set { I = value & 255; Rgb = -1; BL = false; } }
        public string StringValue
        {
            get { int c = Val(); return "(" + (c >> 16 & 255) + "," + (c >> 8 & 255) + "," + (c & 255) + ")"; }
            set
            {
                var s = (value ?? "").Trim();
                if (s.Equals("bylayer", StringComparison.OrdinalIgnoreCase)) { BL = true; return; }
                BL = false;
                var p = s.Trim('(', ')').Split(',');
                if (p.Length == 3 && int.TryParse(p[0], out int r) && int.TryParse(p[1], out int g) && int.TryParse(p[2], out int b)) Rgb = (r & 255) << 16 | (g & 255) << 8 | b & 255;
                else if (int.TryParse(s, out int n)) { I = n & 255; Rgb = -1; }
                else { var k = System.Drawing.Color.FromName(s); if (k.IsKnownColor) Rgb = k.ToArgb() & 0xFFFFFF; }
            }
        }
        internal int Val() => Rgb >= 0 ? Rgb : (Pal?.C ?? vdPalette.Std)[I];
        // AutoCAD colour number for DXF: 256 = by layer
        internal int Aci => BL ? 256 : Rgb < 0 && (Pal == null || Pal.C[I] == vdPalette.Std[I]) ? I : vdPalette.Near(Val());
        internal vdColor Dup() => (vdColor)MemberwiseClone();
    }

    public class vdFigure
    {
        internal vdEntities Own;
        internal vdDocument D;
        internal double[] N = { 0, 0, 1 };
        internal vdColor pc = new vdColor(true), fc = new vdColor(false), bc = new vdColor(true);
        public string Label { get; set; } = "";
        public string LayerName { get; set; }
        public vdColor PenColor => pc;
        public vdColor FillColor => fc;
        public vdColor FillBkColor => bc;
        public double PenWidth { get; set; }
        public double LineTypeScale { get; set; } = 1;
        public double Thickness { get; set; }
        public VdConstPen PenStyle { get; set; }
        public VdConstLineWeight LineWeight { get; set; }
        public VdConstFill FillMode { get; set; }
        public double hatchScale { get; set; } = 1;
        public double hatchAngle { get; set; }
        public string hatchBlock { get; set; }
        public bool ShowBoundary { get; set; }
        public bool ShowGrips { get; set; }
        public int SolidFillTransparency { get; set; }
        internal virtual string T => "VDFIGURE";
        public string Type => T;

        public void Erase() { Own?.L.Remove(this); Own = null; }
        /// <summary>
        /// The body is empty in this stub, so nothing is redrawn; in VectorDraw, Invalidate redraws
        /// the figure in the control.
        /// </summary>
        public void Invalidate() { }
        public void Move(object from, object to) => Xf(vdmatrix.Move(G.Sub(G.P(to), G.P(from))));
        public void Rotate(object center, double angle)
        {
            var c = G.P(center); var m = vdmatrix.Move(G.Mul(c, -1)); m.RotateZ(angle); m.Translate(c[0], c[1], c[2]); Xf(m);
        }
        public void Scale(object center, double factor)
        {
            var c = G.P(center); var m = vdmatrix.Move(G.Mul(c, -1)).Scale(factor, factor, factor); m.Translate(c[0], c[1], c[2]); Xf(m);
        }
        public void Transformby(vdmatrix m) { if (m != null) Xf(m); }
        internal virtual void Xf(vdmatrix m) => N = m.Nrm(N);
        // outlines of the entity (points, closed)
        internal virtual IEnumerable<(List<double[]> p, bool c)> Loops() { yield break; }
        internal virtual IEnumerable<vdFigure> Parts() { yield break; }
        internal virtual IEnumerable<double[]> AllPts()
        {
            foreach (var l in Loops()) foreach (var p in l.p) { yield return p; if (Thickness != 0) yield return G.Add(p, G.Mul(N, Thickness)); }
        }
        public double[] GetBoundingBox() => G.Box(AllPts());

        public object Explode(bool Destroy)
        {
            var parts = Parts().ToArray();
            if (Own != null) foreach (var f in parts) Own.Put(f);
            if (Destroy) Erase();
            return parts;
        }
        public vdFigure Copy() => Dup();
        internal vdFigure Dup()
        {
            var c = (vdFigure)MemberwiseClone();
            c.Own = null; c.pc = pc.Dup(); c.fc = fc.Dup(); c.bc = bc.Dup(); c.N = (double[])N.Clone();
            c.Deep();
            return c;
        }
        internal virtual void Deep() { }
        internal T2 Style<T2>(T2 f) where T2 : vdFigure
        {
            f.LayerName = LayerName; f.pc = pc.Dup(); f.PenStyle = PenStyle; f.LineTypeScale = LineTypeScale; f.PenWidth = PenWidth;
            f.Label = Label; f.D = D; f.N = (double[])N.Clone();
            return f;
        }

        public vdPolyface GetPolyFace(int n)
        {
            var pf = Style(new vdPolyface());
            foreach (var (p, c) in Loops())
            {
                int k = p.Count, b = pf.Vx.Count;
                if (k < 2) continue;
                bool cap = c && k > 2 && (FillMode != VdConstFill.vdFillNone || Thickness == 0);
                pf.Vx.AddRange(p);
                if (Thickness != 0)
                {
                    pf.Vx.AddRange(p.Select(q => G.Add(q, G.Mul(N, Thickness))));
                    for (int i = 0; i < (c ? k : k - 1); i++) { int j = (i + 1) % k; pf.F.Add(new[] { b + i + 1, b + j + 1, b + k + j + 1, b + k + i + 1 }); }
                    if (cap) for (int i = 1; i < k - 1; i++) pf.F.Add(new[] { b + k + 1, b + k + i + 1, b + k + i + 2, 0 });
                }
                if (cap) for (int i = 1; i < k - 1; i++) pf.F.Add(new[] { b + 1, b + i + 2, b + i + 1, 0 });
            }
            return pf;
        }

        internal IEnumerable<(double[] a, double[] b)> Segs()
        {
            foreach (var (p, c) in Loops())
                for (int i = 0; i + 1 < p.Count + (c ? 1 : 0); i++) yield return (p[i], p[(i + 1) % p.Count]);
        }
        internal List<double[]> Meets(vdFigure o)
        {
            var r = new List<double[]>();
            if (o == null) return r;
            var b = G.Box(AllPts().Concat(o.AllPts()));
            double tol = 1e-9 * Math.Max(1, Math.Max(b[2] - b[0], Math.Max(b[3] - b[1], b[5] - b[4])));
            var os = o.Segs().ToList();
            foreach (var s in Segs())
                foreach (var t in os)
                {
                    var p = G.Meet(s.a, s.b, t.a, t.b, tol);
                    if (p != null && !r.Any(q => G.Len(G.Sub(p, q)) <= 10 * tol)) r.Add(p);
                }
            return r;
        }
        public virtual object GetSamplePoints(int segments, double option = 0) => G.Arr(Loops().FirstOrDefault().p ?? new List<double[]>());
        public object IntersectWith(vdFigure other, VdConstInters mode = 0)
        {
            var r = Meets(other);
            return r.Count == 0 ? null : G.Arr(r);
        }
    }

    public class vdLine : vdFigure
    {
        internal double[] S, E;
        internal override string T => "VDLINE";
        public object StartPoint => S.Clone();
        public object EndPoint { get => E.Clone(); set => E = G.P(value); }
        internal override void Xf(vdmatrix m) { base.Xf(m); S = m.Ap(S); E = m.Ap(E); }
        internal override IEnumerable<(List<double[]> p, bool c)> Loops() { yield return (new List<double[]> { S, E }, false); }
    }

    public class vdPolyline : vdFigure
    {
        internal List<double[]> Vx = new List<double[]>();
        internal List<double> Bu = new List<double>();
        internal override string T => "VDPOLYLINE";
        public VdConstPlineFlag Flag { get; set; }
        internal bool Closed => ((int)Flag & 1) != 0;
        internal double Bulge(int i) => i < Bu.Count ? Bu[i] : 0;
        public object VertexList { get => G.Arr(Vx); set => Vx = G.Pts(value); }
        public object BulgeList { set => Bu = value is Array a ? a.Cast<object>().Select(G.Num).ToList() : new List<double>(); }
        public void AppendVertex(object pt) => Vx.Add(G.P(pt));
        public double[] GetVertexAt(int i) => (double[])Vx[i].Clone();
        public void SetVertexAt(int i, object pt) => Vx[i] = G.P(pt);
        public void InsertVertex(int i, object pt) { Vx.Insert(i, G.P(pt)); if (i < Bu.Count) Bu.Insert(i, 0); }
        public void RemoveVertex(int i) { Vx.RemoveAt(i); if (i < Bu.Count) Bu.RemoveAt(i); }
        public int GetNumVerticies() => Vx.Count;
        public double Area
        {
            get
            {
                var p = Loops().First().p; double s = 0;
                for (int i = 0; i < p.Count; i++) s += G.Dot(G.Cross(p[i], p[(i + 1) % p.Count]), N);
                return Math.Abs(s) / 2;
            }
        }
        internal override void Xf(vdmatrix m) { base.Xf(m); Vx = Vx.Select(m.Ap).ToList(); }
        internal override void Deep() { Vx = Vx.Select(p => (double[])p.Clone()).ToList(); Bu = new List<double>(Bu); }
        internal override IEnumerable<(List<double[]> p, bool c)> Loops()
        {
            var r = new List<double[]>();
            int n = Vx.Count;
            for (int i = 0; i < n; i++)
            {
                r.Add(Vx[i]);
                if (i + 1 < n || Closed && n > 1) r.AddRange(G.Bulge(Vx[i], Vx[(i + 1) % n], Bulge(i), N));
            }
            yield return (r, Closed);
        }
        internal override IEnumerable<vdFigure> Parts()
        {
            int n = Vx.Count;
            for (int i = 0; i + 1 < n + (Closed ? 1 : 0); i++)
            {
                double[] p = Vx[i], q = Vx[(i + 1) % n]; double b = Bulge(i);
                if (Math.Abs(b) < 1e-12) { yield return Style(new vdLine { S = (double[])p.Clone(), E = (double[])q.Clone(), Thickness = Thickness }); continue; }
                double th = 4 * Math.Atan(b), L = G.Len(G.Sub(q, p));
                var c = G.Add(G.Mul(G.Add(p, q), 0.5), G.Mul(G.Unit(G.Cross(N, G.Sub(q, p))), L * (1 - b * b) / (4 * b)));
                var u = G.Sub(b > 0 ? p : q, c);
                yield return Style(new vdArc { C = c, R = G.Len(u), U = G.Unit(u), S0 = 0, S1 = Math.Abs(th), Thickness = Thickness });
            }
        }
    }

    public class vdRect : vdFigure
    {
        internal double[] O, Ua = { 1, 0, 0 }, Ub = { 0, 1, 0 };
        internal double W, H;
        internal override string T => "VDRECT";
        public object InsertionPoint => O.Clone();
        public double Width { get => W; set => W = value; }
        public double Height { get => H; set => H = value; }
        public double Area => Math.Abs(W * H);
        internal override void Xf(vdmatrix m)
        {
            base.Xf(m); O = m.Ap(O);
            var a = m.Dir(Ua); var b = m.Dir(Ub);
            W *= G.Len(a); H *= G.Len(b); Ua = G.Unit(a); Ub = G.Unit(b);
        }
        internal List<double[]> Corners() => new List<double[]> { O, G.Lin(O, Ua, Ub, W, 0), G.Lin(O, Ua, Ub, W, H), G.Lin(O, Ua, Ub, 0, H) };
        internal override IEnumerable<(List<double[]> p, bool c)> Loops() { yield return (Corners(), true); }
        internal override IEnumerable<vdFigure> Parts()
        {
            var c = Corners();
            for (int i = 0; i < 4; i++) yield return Style(new vdLine { S = c[i], E = c[(i + 1) % 4], Thickness = Thickness });
        }
    }

    public class vdCircle : vdFigure
    {
        internal double[] C, U = { 1, 0, 0 };
        internal double R;
        internal override string T => "VDCIRCLE";
        public object CenterPoint => C.Clone();
        public double Area => Math.PI * R * R;
        internal double[] V => G.Cross(N, U);
        internal double[] At(double a) => G.Lin(C, U, V, R * Math.Cos(a), R * Math.Sin(a));
        public override object GetSamplePoints(int n, double option = 0)
        {
            n = Math.Max(n, 3);
            return G.Arr(Enumerable.Range(0, n).Select(i => At(2 * Math.PI * i / n)).ToList());
        }
        public object GetHatchPattern() => GetSamplePoints(32);
        internal override void Xf(vdmatrix m)
        {
            var u = m.Dir(U); var v = m.Dir(V);
            C = m.Ap(C); R *= G.Len(u); U = G.Unit(u); N = G.Unit(G.Cross(u, v));
        }
        internal override IEnumerable<(List<double[]> p, bool c)> Loops() { yield return (G.Pts(GetSamplePoints(64)), true); }
    }

    public class vdArc : vdCircle
    {
        internal double S0, S1;
        internal override string T => "VDARC";
        internal override IEnumerable<(List<double[]> p, bool c)> Loops()
        {
            double e = S1 < S0 ? S1 + 2 * Math.PI : S1; int k = Math.Max(2, (int)((e - S0) / (2 * Math.PI) * 64));
            yield return (Enumerable.Range(0, k + 1).Select(i => At(S0 + (e - S0) * i / k)).ToList(), false);
        }
    }

    public class vdText : vdFigure
    {
        internal string S = "";
        internal double[] P, Dx = { 1, 0, 0 }, Dy = { 0, 1, 0 };
        internal double H;
        internal override string T => "VDTEXT";
        public double Height => H;
        internal double Wd => 0.6 * H * S.Length;
        public object GetTextBox() => new double[] { 0, 0, 0, Wd, 0, 0, Wd, H, 0, 0, H, 0 };
        internal override void Xf(vdmatrix m)
        {
            P = m.Ap(P); var x = m.Dir(Dx); var y = m.Dir(Dy);
            H *= G.Len(y); Dx = G.Unit(x); Dy = G.Unit(y); N = G.Unit(G.Cross(x, y));
        }
        internal override IEnumerable<(List<double[]> p, bool c)> Loops()
        {
            yield return (new List<double[]> { P, G.Lin(P, Dx, Dy, Wd, 0), G.Lin(P, Dx, Dy, Wd, H), G.Lin(P, Dx, Dy, 0, H) }, true);
        }
    }

    public class vdInsert : vdFigure
    {
        internal vdBlock B;
        internal vdmatrix M = new vdmatrix();
        internal override string T => "VDINSERT";
        internal override void Xf(vdmatrix m) => M.Then(m);
        internal override void Deep() { M = new vdmatrix { A = (double[])M.A.Clone() }; }
        internal override IEnumerable<vdFigure> Parts()
        {
            if (B == null) yield break;
            foreach (var e in B.L.ToArray()) { var c = e.Dup(); c.Xf(M); yield return c; }
        }
        internal override IEnumerable<(List<double[]> p, bool c)> Loops() => Parts().SelectMany(p => p.Loops());
        internal override IEnumerable<double[]> AllPts() => B == null ? Enumerable.Empty<double[]>() : B.L.ToArray().SelectMany(e => e.AllPts()).Select(M.Ap);
    }

    public class vdDimension : vdFigure
    {
        internal int K;
        internal double[] P1, P2, P3, P4, Dr;
        internal override string T => "VDDIMENSION";
        public string StyleName { get; set; }
        public string dimText { get; set; }
        public string ToolTip { get; set; }
        internal vdDimstyle St => D?.DimStyles.FindName(StyleName) ?? D?.DimStyles[0] ?? new vdDimstyle();
        (double[] a, double[] b) Line()
        {
            var d = K == 1 ? Dr : G.Unit(G.Sub(P2, P1));
            if (K == 1) return (G.Add(P3, G.Mul(d, G.Dot(G.Sub(P1, P3), d))), G.Add(P3, G.Mul(d, G.Dot(G.Sub(P2, P3), d))));
            var n = G.Cross(N, d); double off = G.Dot(G.Sub(P3, P1), n);
            return (G.Add(P1, G.Mul(n, off)), G.Add(P2, G.Mul(n, off)));
        }
        double Ang()
        {
            var a = G.Unit(G.Sub(P2, P1)); var b = G.Unit(G.Sub(P3, P1));
            return Math.Acos(Math.Max(-1, Math.Min(1, G.Dot(a, b)))) * 180 / Math.PI;
        }
        public double DimLength => K == 2 ? Ang() : K == 3 ? G.Len(G.Sub(P2, P1)) : G.Len(G.Sub(Line().b, Line().a));
        internal string Txt
        {
            get
            {
                if (!string.IsNullOrEmpty(dimText)) return dimText;
                var s = St; double v = K == 2 ? DimLength : DimLength * s.LinearScaleFactor;
                var t = Math.Round(v, Math.Max(0, Math.Min(15, (int)s.DecimalPrecision))).ToString(CultureInfo.InvariantCulture);
                return K == 2 ? t + "%%d" : K == 3 ? "%%c" + t : t;
            }
        }
        internal override void Xf(vdmatrix m)
        {
            base.Xf(m);
            P1 = m.Ap(P1); P2 = m.Ap(P2); P3 = m.Ap(P3); if (P4 != null) P4 = m.Ap(P4); if (Dr != null) Dr = G.Unit(m.Dir(Dr));
        }
        vdText Text(double[] at, double[] dir, double h, bool centre)
        {
            var dx = G.Unit(dir); if (dx[0] < -1e-9 || Math.Abs(dx[0]) <= 1e-9 && dx[1] < 0) dx = G.Mul(dx, -1);
            var t = Style(new vdText { S = Txt, H = h, Dx = dx, Dy = G.Cross(N, dx) });
            t.P = centre ? G.Lin(at, t.Dx, t.Dy, -t.Wd / 2, 0) : at;
            return t;
        }
        internal override IEnumerable<vdFigure> Parts()
        {
            var s = St; double sc = s.ScaleFactor == 0 ? 1 : s.ScaleFactor, h = s.TextHeight * sc, ar = s.ArrowSize * sc;
            if (K == 2)
            {
                var a = G.Sub(P2, P1); var b = G.Sub(P3, P1); double r = G.Len(G.Sub(P4 ?? P2, P1));
                var u = G.Unit(a); var sweep = Math.Atan2(G.Dot(G.Cross(u, b), N), G.Dot(u, b));
                var arc = Style(new vdArc { C = P1, R = r, U = u, S0 = sweep < 0 ? sweep : 0, S1 = sweep < 0 ? 0 : sweep });
                yield return arc;
                var m = arc.At((arc.S0 + arc.S1) / 2);
                yield return Text(G.Add(m, G.Mul(G.Unit(G.Sub(m, P1)), s.TextDist * sc)), G.Cross(G.Unit(G.Sub(m, P1)), N), h, true);
                yield break;
            }
            var (pa, pb) = K == 3 ? (P1, P2) : Line();
            var d = G.Unit(G.Sub(pb, pa));
            yield return Style(new vdLine { S = pa, E = pb });
            if (K != 3 && s.ExtLineVisible)
                foreach (var (o, e) in new[] { (P1, pa), (P2, pb) })
                {
                    var v = G.Sub(e, o); double l = G.Len(v); if (l < 1e-12) continue; v = G.Mul(v, 1 / l);
                    yield return Style(new vdLine { S = G.Add(o, G.Mul(v, Math.Min(l, s.ExtLineDist1 * sc))), E = G.Add(e, G.Mul(v, s.ExtLineDist2 * sc)) });
                }
            if (!"VDDIM_NONE".Equals(s.ArrowName, StringComparison.OrdinalIgnoreCase))
            {
                var t = G.Mul(G.Unit(G.Add(d, G.Cross(N, d))), ar / 2);
                foreach (var e in new[] { pa, pb }) yield return Style(new vdLine { S = G.Sub(e, t), E = G.Add(e, t) });
            }
            var mid = G.Mul(G.Add(pa, pb), 0.5); var up = G.Cross(N, d[0] < -1e-9 || Math.Abs(d[0]) <= 1e-9 && d[1] < 0 ? G.Mul(d, -1) : d);
            double o2 = s.TextVerJust == VdConstDimTextVerJust.eDimTextLineCenter ? -h / 2 : s.TextVerJust == VdConstDimTextVerJust.VdTextJustUnderDimLine ? -(s.TextDist * sc + h) : s.TextDist * sc;
            yield return Text(G.Add(mid, G.Mul(up, o2)), d, h, true);
        }
        internal override IEnumerable<(List<double[]> p, bool c)> Loops() => Parts().SelectMany(p => p.Loops());
    }

    public class vdPolyface : vdFigure
    {
        internal List<double[]> Vx = new List<double[]>();
        internal List<int[]> F = new List<int[]>();
        internal override string T => "VDPOLYFACE";
        public object VertexList => G.Arr(Vx);
        public object FaceList => F.SelectMany(f => new double[] { f[0], f[1], f[2], f[3], 0 }).ToArray();
        internal override void Xf(vdmatrix m) { base.Xf(m); Vx = Vx.Select(m.Ap).ToList(); }
        internal override void Deep() { Vx = Vx.Select(p => (double[])p.Clone()).ToList(); F = F.Select(f => (int[])f.Clone()).ToList(); }
        internal override IEnumerable<(List<double[]> p, bool c)> Loops() => F.Select(f => (f.Where(i => i > 0 && i <= Vx.Count).Select(i => Vx[i - 1]).ToList(), true));
    }

    public class vdPolyhatch : vdFigure
    {
        internal List<(int f, List<double[]> p)> Paths = new List<(int, List<double[]>)>();
        internal override string T => "VDPOLYHATCH";
        public void AddPolyPath(int flag, object points) => Paths.Add((flag, G.Pts(points)));
        internal override void Xf(vdmatrix m) { base.Xf(m); Paths = Paths.Select(q => (q.f, q.p.Select(m.Ap).ToList())).ToList(); }
        internal override void Deep() { Paths = Paths.Select(q => (q.f, q.p.Select(p => (double[])p.Clone()).ToList())).ToList(); }
        internal override IEnumerable<(List<double[]> p, bool c)> Loops() => Paths.Select(q => (q.p, true));
        internal override IEnumerable<vdFigure> Parts() => Paths.Select(q => (vdFigure)Style(new vdPolyline { Vx = q.p.ToList(), Flag = VdConstPlineFlag.vdPlineClosed, Thickness = Thickness }));
    }

    public class vdImage : vdFigure
    {
        internal string File;
        internal double[] P, Ux = { 1, 0, 0 }, Uy = { 0, 1, 0 };
        internal override string T => "VDIMAGE";
        internal override void Xf(vdmatrix m) { base.Xf(m); P = m.Ap(P); Ux = m.Dir(Ux); Uy = m.Dir(Uy); }
        internal override IEnumerable<(List<double[]> p, bool c)> Loops() { yield return (new List<double[]> { P, G.Add(P, Ux), G.Add(G.Add(P, Ux), Uy), G.Add(P, Uy) }, true); }
    }

    internal class vdPoint : vdFigure
    {
        internal double[] P;
        internal override string T => "VDPOINT";
        internal override void Xf(vdmatrix m) { base.Xf(m); P = m.Ap(P); }
        internal override IEnumerable<(List<double[]> p, bool c)> Loops() { yield return (new List<double[]> { P }, false); }
    }

    public class vdEntities : IEnumerable
    {
        internal vdDocument D;
        internal List<vdFigure> L = new List<vdFigure>();
        internal vdEntities(vdDocument d) { D = d; }
        public int Count => L.Count;
        public vdFigure this[int i] => L[i];
        public vdFigure Last => L.Count > 0 ? L[L.Count - 1] : null;
        public IEnumerator GetEnumerator() => L.ToArray().GetEnumerator();
        public vdFigure FindName(string name) => L.FirstOrDefault(f => f.Label == name);
        public void RemoveItem(vdFigure fig) => fig?.Erase();
        public void EraseAll() { foreach (var f in L.ToArray()) f.Erase(); }
        public double[] GetBoundingBox() => G.Box(L.SelectMany(f => f.AllPts()));
        internal T Put<T>(T f) where T : vdFigure
        {
            f.Own?.L.Remove(f);
            f.Own = this; f.D = D;
            if (f.LayerName == null) f.LayerName = D.ActLayer;
            foreach (var c in new[] { f.pc, f.fc, f.bc }) c.Pal = D.Pal;
            L.Add(f);
            return f;
        }
        public void AddItem(vdFigure fig) { if (fig != null) Put(fig); }
        public vdLine AddLine(object startPoint, object endPoint) => Put(new vdLine { S = G.P(startPoint), E = G.P(endPoint) });
        public vdPolyline AddPolyLine(object vertexList) => Put(new vdPolyline { Vx = G.Pts(vertexList) });
        public vdRect AddRect(object insertionPoint, double width, double height) => Put(new vdRect { O = G.P(insertionPoint), W = width, H = height });
        public vdCircle AddCircle(object center, double radius) => Put(new vdCircle { C = G.P(center), R = radius });
        public vdArc AddArc(object center, double radius, double startAngle, double endAngle) => Put(new vdArc { C = G.P(center), R = radius, S0 = startAngle, S1 = endAngle });
        public vdText AddText(string text, object insertionPoint, double height) => Put(new vdText { S = text ?? "", P = G.P(insertionPoint), H = height });
        public vdFigure AddPoint(object point) => Put(new vdPoint { P = G.P(point) });
        public vdPolyhatch AddPolyHatch() => Put(new vdPolyhatch());
        public vdPolyface AddPolyFace(object vertexList, object faceList)
        {
            var f = ((faceList as Array)?.Cast<object>().Select(G.Num).ToArray()) ?? new double[0];
            var pf = new vdPolyface { Vx = G.Pts(vertexList) };
            for (int i = 0; i + 3 < f.Length; i += 5) pf.F.Add(new[] { (int)f[i], (int)f[i + 1], (int)f[i + 2], (int)f[i + 3] });
            return Put(pf);
        }
        public vdImage AddImage(string fileName, object insertionPoint, double width)
        {
            double h = width;
            try { using (var im = System.Drawing.Image.FromFile(fileName)) h = width * im.Height / Math.Max(1, im.Width); } catch { }
            return Put(new vdImage { File = fileName, P = G.P(insertionPoint), Ux = new[] { width, 0, 0 }, Uy = new[] { 0, h, 0 } });
        }
        vdDimension Dim(int k, object a, object b, object c, object d = null) => Put(new vdDimension { K = k, P1 = G.P(a), P2 = G.P(b), P3 = G.P(c), P4 = d == null ? null : G.P(d) });
        public vdDimension AddDimAligned(object point1, object point2, object linePosition) => Dim(0, point1, point2, linePosition);
        public vdDimension AddDimRotated(object point1, object point2, object linePosition, double angle)
        {
            var dm = Dim(1, point1, point2, linePosition); dm.Dr = new[] { Math.Cos(angle), Math.Sin(angle), 0 }; return dm;
        }
        public vdDimension AddDimAngular(object center, object point1, object point2, object arcPosition) => Dim(2, center, point1, point2, arcPosition);
        public vdDimension AddDimDiameter(object point1, object point2) => Dim(3, point1, point2, point2);
        public vdInsert InsertBlock(object insertionPoint, string blockName, double xScale, double yScale, double rotation = 0)
        {
            var b = D.Blocks.FindName(blockName);
            if (b == null) return null;
            var p = G.P(insertionPoint);
            var m = vdmatrix.Move(G.Mul(b.Base, -1)).Scale(xScale, yScale, 1); m.RotateZ(rotation); m.Translate(p[0], p[1], p[2]);
            return Put(new vdInsert { B = b, M = m });
        }
    }

    public class vdBlock : vdEntities
    {
        internal double[] Base;
        internal vdBlock(vdDocument d, string name, double[] bas) : base(d) { Name = name; Base = bas; }
        public string Name { get; set; }
        public string Label { get; set; }
        // removes the block and every insert of it
        public void Erase()
        {
            D.Blocks.L.Remove(this);
            foreach (var c in new[] { (vdEntities)D.Entities }.Concat(D.Blocks.L))
                foreach (var f in c.L.OfType<vdInsert>().Where(i => i.B == this).ToArray()) f.Erase();
        }
    }

    public class vdList<T> : IEnumerable
    {
        internal List<T> L = new List<T>();
        public int Count => L.Count;
        public T this[int i] => i >= 0 && i < L.Count ? L[i] : default(T);
        public IEnumerator GetEnumerator() => L.ToArray().GetEnumerator();
    }

    public class vdBlocks : vdList<vdBlock>
    {
        internal vdDocument D;
        public vdBlock FindName(string name) => L.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
        // a name already in use gets a new, empty block
        public vdBlock Add(string name, object insertionPoint)
        {
            var old = FindName(name); if (old != null) L.Remove(old);
            var b = new vdBlock(D, name, G.P(insertionPoint)); L.Add(b); return b;
        }
        public void RemoveItem(vdBlock block) => L.Remove(block);
        public vdBlock AddFromFile(string fileName, bool replace)
        {
            var t = new vdDocument();
            if (!Dxf.Read(fileName, t)) return null;
            foreach (var b in t.Blocks.L)
            {
                if (!replace && FindName(b.Name) != null) continue;
                var o = FindName(b.Name); if (o != null) L.Remove(o);
                b.D = D; foreach (var f in b.L) f.D = D; L.Add(b);
            }
            foreach (var l in t.Layers.L) if (D.Layers.FindName(l.LayerName) == null) D.Layers.L.Add(l);
            var r = Add(System.IO.Path.GetFileNameWithoutExtension(fileName), new double[3]);
            foreach (var f in t.Entities.L.ToArray()) r.Put(f);
            return r;
        }
    }

    public class vdLayer
    {
        public string LayerName { get; set; }
        public string Label { get; set; }
        public bool Frozen { get; set; }
        public vdColor PenColor { get; } = new vdColor(false);
        internal VdConstPen Ltype;
    }

    public class vdLayers : vdList<vdLayer>
    {
        internal vdDocument D;
        public vdLayer FindName(string name) => L.FirstOrDefault(l => string.Equals(l.LayerName, name, StringComparison.OrdinalIgnoreCase));
        public vdLayer Add(string name)
        {
            var l = FindName(name);
            if (l == null) { l = new vdLayer { LayerName = name }; l.PenColor.Pal = D?.Pal; L.Add(l); }
            return l;
        }
    }

    public class vdDimstyle
    {
        public string StyleName { get; set; }
        public string ArrowName { get; set; } = "VDDIM_DEFAULT";
        public double ArrowSize { get; set; } = 2.5;
        public short DecimalPrecision { get; set; } = 2;
        public VdConstLunits DimLunit { get; set; } = VdConstLunits.VdLunUnits;
        public double ExtLineDist1 { get; set; } = 0.625;
        public double ExtLineDist2 { get; set; } = 1.25;
        public bool ExtLineVisible { get; set; } = true;
        public double LinearScaleFactor { get; set; } = 1;
        public double ScaleFactor { get; set; } = 1;
        public double TextDist { get; set; } = 0.625;
        public double TextHeight { get; set; } = 2.5;
        public VdConstDimTextVerJust TextVerJust { get; set; } = VdConstDimTextVerJust.VdAbove;
    }

    public class vdDimstyles : vdList<vdDimstyle>
    {
        public vdDimstyle FindName(string name) => L.FirstOrDefault(s => string.Equals(s.StyleName, name, StringComparison.OrdinalIgnoreCase));
        public vdDimstyle Add(string name) { var s = FindName(name); if (s == null) L.Add(s = new vdDimstyle { StyleName = name }); return s; }
    }

    public class vdTextStyle
    {
        internal string Name;
        public string FontFile { get; set; } = "txt";
    }

    public class vdTextStyles : vdList<vdTextStyle> { }

    public class vdDocument
    {
        internal vdPalette Pal = new vdPalette();
        internal string ActLayer = "0";
        public vdEntities Entities { get; private set; }
        public vdBlocks Blocks { get; private set; }
        public vdLayers Layers { get; private set; }
        public vdDimstyles DimStyles { get; private set; }
        public vdTextStyles TextStyles { get; private set; }
        public string FileName { get; private set; } = "";
        public string FileError { get; internal set; } = "";
        public int OsnapMode { get; set; }
        public string View3DMode { get; internal set; } = "vdc_Top";
        internal vdDocument() { Clear(); }
        internal void Clear()
        {
            if (Entities == null) { Entities = new vdEntities(this); Blocks = new vdBlocks { D = this }; Layers = new vdLayers { D = this }; DimStyles = new vdDimstyles(); TextStyles = new vdTextStyles(); }
            Entities.L.Clear(); Blocks.L.Clear(); Layers.L.Clear(); DimStyles.L.Clear(); TextStyles.L.Clear();
            Layers.Add("0"); DimStyles.Add("Standard"); TextStyles.L.Add(new vdTextStyle { Name = "Standard" }); ActLayer = "0";
        }
        public object ActiveLayer { set => ActLayer = value is vdLayer l ? l.LayerName : Convert.ToString(value); }
        public vdEntities ActiveLayOut => Entities;
        public object GetBoundExtends() => Entities.GetBoundingBox();
        /// <summary>
        /// This stub always returns null and draws nothing, whereas VectorDraw renders the drawing
        /// area between the two corner points into a bitmap of the given size.
        /// </summary>
        public object RenderToBitmap(int width, int height, object lowerLeft, object upperRight) => null;
        // the top-level entity whose extents hold the point, the smallest one if several do
        public vdFigure Get3dEntityFromPOINT(object point)
        {
            if (!(point is Array)) return null;
            var p = G.P(point); vdFigure best = null; double ba = double.MaxValue;
            foreach (var f in Entities.L)
            {
                var b = f.GetBoundingBox(); double t = 1e-3 * Math.Max(1, Math.Max(b[2] - b[0], b[3] - b[1]));
                if (p[0] < b[0] - t || p[0] > b[2] + t || p[1] < b[1] - t || p[1] > b[3] + t) continue;
                double a = (b[2] - b[0]) * (b[3] - b[1]);
                if (a < ba) { ba = a; best = f; }
            }
            return best;
        }
        // only ASCII DXF is read
        public bool Open(string fileName, object flags = null, object mode = null)
        {
            FileError = "";
            if (!IsDxf(fileName) || !System.IO.File.Exists(fileName)) { FileError = "cannot open " + fileName + ": only DXF files can be read"; return false; }
            Clear();
            try { Dxf.Read(fileName, this); }
            catch (Exception e) { FileError = e.Message; return false; }
            FileName = fileName;
            return true;
        }
        // only DXF is written (by the file extension); other formats fail
        public bool SaveAs(string fileName, VdConstFileVer version = VdConstFileVer.Default)
        {
            FileError = "";
            if (!IsDxf(fileName) || version == VdConstFileVer.BMP || version == VdConstFileVer.vdConstlnvBMP4000houtline2000)
            { FileError = "cannot save " + fileName + ": only DXF files can be written"; return false; }
            try { Dxf.Write(fileName, this); }
            catch (Exception e) { FileError = e.Message; return false; }
            FileName = fileName;
            return true;
        }
        static bool IsDxf(string f) => !string.IsNullOrEmpty(f) && f.EndsWith(".dxf", StringComparison.OrdinalIgnoreCase);
    }

    public class vdCommandAction
    {
        internal AxVDProLib5.AxVDPro C;
        public bool Zoom(object mode, object point1 = null, object point2 = null) { C.ZoomTo(Convert.ToString(mode), point1, point2); return true; }
        public bool View3D(object mode)
        {
            var m = Convert.ToString(mode).ToUpperInvariant();
            if (m == "VTOP") C.ActiveDocument.View3DMode = "vdc_Top";
            else if (m.StartsWith("VI") || m == "VROT") C.ActiveDocument.View3DMode = "vdc_3D";
            else if (m == "VFRONT" || m == "VLEFT" || m == "VRIGHT" || m == "VBACK" || m == "VBOTTOM") C.ActiveDocument.View3DMode = "vdc_" + m.Substring(1);
            return true;
        }
        /// <summary>
        /// This stub returns true without changing the user coordinate system, whereas VectorDraw
        /// sets the UCS from the mode, point and axis.
        /// </summary>
        public bool UCS(object mode, object point, object axis) => true;
        /// <summary>
        /// These command methods return false at once in this stub and start no interactive
        /// command, whereas in VectorDraw each one starts the matching user command in the control
        /// (pan, layer dialog, block insert dialog, drawing a line, polyline or rectangle).
        /// </summary>
        public bool Pan() => false;
        public bool LayerControl() => false;
        public bool CmdInsertBlockDialog() => false;
        public bool CmdLine(object point) => false;
        public bool CmdPolyLine(object point) => false;
        public bool CmdRect(object corner1, object corner2) => false;
    }

    public class vdUtility
    {
        internal AxVDProLib5.AxVDPro C;
        /// <summary>
        /// This stub returns null at once, whereas in VectorDraw GetPoint waits for the user to
        /// pick a point in the control.
        /// </summary>
        public object GetPoint() => null;
        public vdFigure GetEntity(ref object point) => C.ActiveDocument.Get3dEntityFromPOINT(point);
        public bool ExportPictureToFile(object picture, string fileName) => false;
        public object GetFilePicture(string fileName) => null;
        public vdFigure IntersectWith(vdFigure figure1, vdFigure figure2, VdConstInters mode, int option)
        {
            var r = figure1?.Meets(figure2);
            return r == null || r.Count == 0 ? null : new vdPolyline { Vx = r, D = figure1.D, LayerName = figure1.LayerName };
        }
        // sweeps the section outline along the path
        public vdPolyface Generate3dPathSection(vdFigure path, vdFigure section, object basePoint, int segments, int option)
        {
            var pf = section.Style(new vdPolyface());
            var sec = section is vdCircle c ? G.Pts(c.GetSamplePoints(segments)) : section.Loops().First().p;
            var bp = G.P(basePoint);
            var pts = path.Loops().First().p;
            int k = sec.Count;
            for (int i = 0; i < pts.Count; i++)
            {
                var t = G.Unit(G.Sub(pts[Math.Min(i + 1, pts.Count - 1)], pts[Math.Max(i - 1, 0)]));
                var ax = G.Cross(section.N, t); double s = G.Len(ax), co = G.Dot(section.N, t);
                foreach (var q in sec)
                {
                    var v = G.Sub(q, bp);
                    if (s > 1e-12) { var a = G.Mul(ax, 1 / s); double an = Math.Atan2(s, co); v = G.Add(G.Add(G.Mul(v, Math.Cos(an)), G.Mul(G.Cross(a, v), Math.Sin(an))), G.Mul(a, G.Dot(a, v) * (1 - Math.Cos(an)))); }
                    else if (co < 0) v = G.Mul(v, -1);
                    pf.Vx.Add(G.Add(pts[i], v));
                }
                if (i > 0) for (int j = 0; j < k; j++) pf.F.Add(new[] { (i - 1) * k + j + 1, (i - 1) * k + (j + 1) % k + 1, i * k + (j + 1) % k + 1, i * k + j + 1 });
            }
            return pf;
        }
    }
}
