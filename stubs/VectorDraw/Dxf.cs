// Stand-in for the VectorDraw file I/O: reads and writes ASCII DXF (R12 layout) with layers, blocks, lines, polylines, circles, arcs, texts, inserts, points, 3D faces.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace VDProLib5
{
    internal static class Dxf
    {
        static readonly string[] Lt = { "CONTINUOUS", "DASHED", "DOT", "DASHDOT", "CENTER", "HIDDEN", "PHANTOM", "BORDER" };
        static readonly double[][] Pat = {
            new double[0], new[] { .5, -.25 }, new[] { 0, -.25 }, new[] { .5, -.25, 0, -.25 }, new[] { 1.25, -.25, .25, -.25 },
            new[] { .25, -.125 }, new[] { 1.25, -.25, .25, -.25, .25, -.25 }, new[] { .5, -.25, .5, -.25, 0, -.25 } };
        static readonly CultureInfo Iv = CultureInfo.InvariantCulture;
        static readonly Encoding Ansi = Encoding.GetEncoding(1252);
        static string LtName(VdConstPen p) => (int)p >= 0 && (int)p < Lt.Length ? Lt[(int)p] : "DASHED";

        // ---------------- writing ----------------
        class W
        {
            public StringBuilder B = new StringBuilder();
            public List<string> Layers = new List<string>();
            public Dictionary<vdBlock, string> Names = new Dictionary<vdBlock, string>();
            public List<vdBlock> Order = new List<vdBlock>();
            public void G(int c, object v) => B.Append(c).Append("\r\n").Append(v is double d ? d.ToString("0.##########", Iv) : Convert.ToString(v, Iv).Replace('\r', ' ').Replace('\n', ' ')).Append("\r\n");
            public void Pt(int c, double[] p) { G(c, p[0]); G(c + 10, p[1]); G(c + 20, p[2]); }
            public string Lay(string l)
            {
                l = string.IsNullOrEmpty(l) ? "0" : l;
                if (!Layers.Any(x => x.Equals(l, StringComparison.OrdinalIgnoreCase))) Layers.Add(l);
                return l;
            }
            public string Name(vdBlock b)
            {
                if (Names.TryGetValue(b, out var n)) return n;
                n = b.Name ?? "BLOCK";
                while (Names.Values.Any(x => x.Equals(n, StringComparison.OrdinalIgnoreCase))) n += "_1";
                Names[b] = n; Order.Add(b);
                return n;
            }
            void Head(vdFigure f, string type, bool thick = true)
            {
                G(0, type); G(8, Lay(f.LayerName));
                if (f.PenStyle != VdConstPen.VdSolid) G(6, LtName(f.PenStyle));
                G(62, f.pc.Aci);
                if (thick && f.Thickness != 0) G(39, f.Thickness);
            }
            void Ext(double[] n) { if (Math.Abs(n[0]) > 1e-12 || Math.Abs(n[1]) > 1e-12 || n[2] < 0) Pt(210, n); }
            static double[] Ocs(double[] p, double[] n) { var ax = VDProLib5.G.Ax(n); return new[] { VDProLib5.G.Dot(p, ax), VDProLib5.G.Dot(p, VDProLib5.G.Cross(n, ax)), VDProLib5.G.Dot(p, n) }; }
            static double Deg(double[] dir, double[] n) { var o = Ocs(dir, n); return Math.Atan2(o[1], o[0]) * 180 / Math.PI; }

            void Poly(vdFigure f, IList<double[]> p, Func<int, double> bulge, bool closed, double[] n)
            {
                if (p.Count == 0) return;
                double z0 = VDProLib5.G.Dot(p[0], n), tol = 1e-9 * Math.Max(1, p.Max(q => VDProLib5.G.Len(q)));
                bool flat = p.All(q => Math.Abs(VDProLib5.G.Dot(q, n) - z0) <= tol);
                Head(f, "POLYLINE", flat); G(66, 1); Pt(10, new[] { 0, 0, flat ? z0 : 0 }); G(70, (closed ? 1 : 0) | (flat ? 0 : 8));
                if (flat) Ext(n);
                for (int i = 0; i < p.Count; i++)
                {
                    G(0, "VERTEX"); G(8, Lay(f.LayerName));
                    Pt(10, flat ? Ocs(p[i], n) : p[i]);
                    if (flat && bulge(i) != 0) G(42, bulge(i));
                    if (!flat) G(70, 32);
                }
                G(0, "SEQEND"); G(8, Lay(f.LayerName));
            }

            public void Ent(vdFigure f)
            {
                switch (f)
                {
                    case vdLine l: Head(l, "LINE"); Pt(10, l.S); Pt(11, l.E); Ext(l.N); break;
                    case vdPolyline p: Poly(p, p.Vx, p.Bulge, p.Closed, p.N); break;
                    case vdRect r: Poly(r, r.Corners(), i => 0, true, r.N); break;
                    case vdArc a:
                        {
                            Head(a, "ARC"); Pt(10, Ocs(a.C, a.N)); G(40, a.R);
                            double s = Deg(VDProLib5.G.Sub(a.At(a.S0), a.C), a.N), sw = (a.S1 - a.S0) * 180 / Math.PI;
                            while (sw <= 0) sw += 360;
                            G(50, s); G(51, s + sw); Ext(a.N); break;
                        }
                    case vdCircle c: Head(c, "CIRCLE"); Pt(10, Ocs(c.C, c.N)); G(40, c.R); Ext(c.N); break;
                    case vdText t: Head(t, "TEXT"); Pt(10, Ocs(t.P, t.N)); G(40, t.H); G(1, t.S); G(50, Deg(t.Dx, t.N)); G(7, "STANDARD"); Ext(t.N); break;
                    case vdPoint o: Head(o, "POINT"); Pt(10, o.P); break;
                    case vdPolyface pf:
                        foreach (var fc in pf.F)
                        {
                            var v = fc.Where(k => k > 0 && k <= pf.Vx.Count).Select(k => pf.Vx[k - 1]).ToList();
                            if (v.Count < 3) continue;
                            Head(pf, "3DFACE", false);
                            for (int k = 0; k < 4; k++) Pt(10 + k, v[Math.Min(k, v.Count - 1)]);
                        }
                        break;
                    case vdInsert ins:
                        {
                            if (ins.B == null) break;
                            var m = ins.M; double[] X = m.Col(0), Y = m.Col(1), Z = m.Col(2);
                            double sx = VDProLib5.G.Len(X), sy = VDProLib5.G.Len(Y), sz = VDProLib5.G.Len(Z), e = 1e-9;
                            if (sx < e || sy < e || sz < e || Math.Abs(VDProLib5.G.Dot(X, Y)) > e * sx * sy || Math.Abs(VDProLib5.G.Dot(X, Z)) > e * sx * sz || Math.Abs(VDProLib5.G.Dot(Y, Z)) > e * sy * sz)
                            { foreach (var q in ins.Parts()) Ent(q); break; }
                            var n = VDProLib5.G.Unit(Z);
                            if (VDProLib5.G.Dot(VDProLib5.G.Cross(X, Y), Z) < 0) { sx = -sx; X = VDProLib5.G.Mul(X, -1); }
                            var name = Name(ins.B);
                            Head(ins, "INSERT", false); G(2, name); Pt(10, Ocs(m.Ap(ins.B.Base), n));
                            G(41, sx); G(42, sy); G(43, sz); G(50, Deg(X, n)); Ext(n); break;
                        }
                    case vdImage _: break;
                    default: foreach (var q in f.Parts()) Ent(q); break;
                }
            }
        }

        public static void Write(string file, vdDocument d)
        {
            var w = new W();
            foreach (var f in d.Entities.L) w.Ent(f);
            var ents = w.B.ToString();
            w.B = new StringBuilder();
            for (int i = 0; i < w.Order.Count; i++)
            {
                var b = w.Order[i]; var n = w.Names[b];
                w.G(0, "BLOCK"); w.G(8, "0"); w.G(2, n); w.G(70, n.StartsWith("*") ? 1 : 0); w.Pt(10, b.Base); w.G(3, n);
                foreach (var f in b.L) w.Ent(f);
                w.G(0, "ENDBLK"); w.G(8, "0");
            }
            var blks = w.B.ToString();
            w.B = new StringBuilder();
            var ext = (double[])d.GetBoundExtends();
            w.G(0, "SECTION"); w.G(2, "HEADER"); w.G(9, "$ACADVER"); w.G(1, "AC1009"); w.G(9, "$DWGCODEPAGE"); w.G(3, "ANSI_1252");
            w.G(9, "$INSBASE"); w.Pt(10, new double[3]);
            w.G(9, "$EXTMIN"); w.Pt(10, new[] { ext[0], ext[1], ext[4] }); w.G(9, "$EXTMAX"); w.Pt(10, new[] { ext[2], ext[3], ext[5] });
            w.G(0, "ENDSEC");
            w.G(0, "SECTION"); w.G(2, "TABLES");
            w.G(0, "TABLE"); w.G(2, "LTYPE"); w.G(70, Lt.Length);
            for (int i = 0; i < Lt.Length; i++)
            {
                w.G(0, "LTYPE"); w.G(2, Lt[i]); w.G(70, 0); w.G(3, Lt[i].ToLowerInvariant()); w.G(72, 65); w.G(73, Pat[i].Length);
                w.G(40, Pat[i].Sum(Math.Abs)); foreach (var x in Pat[i]) w.G(49, x);
            }
            w.G(0, "ENDTAB");
            var layers = d.Layers.L.ToList();
            foreach (var n in w.Layers) if (d.Layers.FindName(n) == null) layers.Add(new vdLayer { LayerName = n });
            w.G(0, "TABLE"); w.G(2, "LAYER"); w.G(70, layers.Count);
            foreach (var l in layers)
            {
                int c = l.PenColor.Aci; if (c == 256 || c == 0) c = 7;
                w.G(0, "LAYER"); w.G(2, l.LayerName); w.G(70, l.Frozen ? 1 : 0); w.G(62, c); w.G(6, LtName(l.Ltype));
            }
            w.G(0, "ENDTAB");
            w.G(0, "TABLE"); w.G(2, "STYLE"); w.G(70, 1);
            w.G(0, "STYLE"); w.G(2, "STANDARD"); w.G(70, 0); w.G(40, 0.0); w.G(41, 1.0); w.G(50, 0.0); w.G(71, 0); w.G(42, 2.5);
            w.G(3, d.TextStyles[0]?.FontFile ?? "txt"); w.G(4, "");
            w.G(0, "ENDTAB"); w.G(0, "ENDSEC");
            var sb = w.B;
            sb.Append("0\r\nSECTION\r\n2\r\nBLOCKS\r\n").Append(blks).Append("0\r\nENDSEC\r\n");
            sb.Append("0\r\nSECTION\r\n2\r\nENTITIES\r\n").Append(ents).Append("0\r\nENDSEC\r\n0\r\nEOF\r\n");
            File.WriteAllText(file, sb.ToString(), Ansi);
        }

        // ---------------- reading ----------------
        class R
        {
            public List<(int c, string v)> P = new List<(int, string)>();
            public int I;
            public vdDocument D;
            public List<(vdInsert ins, string name)> Pend = new List<(vdInsert, string)>();
            bool At(string v) => I < P.Count && P[I].c == 0 && P[I].v == v;
            List<(int c, string v)> Rec()
            {
                var r = new List<(int, string)> { P[I++] };
                while (I < P.Count && P[I].c != 0) r.Add(P[I++]);
                return r;
            }
            static string S(List<(int c, string v)> r, int c, string d = null) { foreach (var g in r) if (g.c == c) return g.v; return d; }
            static double N(List<(int c, string v)> r, int c, double d = 0) { var s = S(r, c); return s != null && double.TryParse(s.Trim(), NumberStyles.Float, Iv, out var x) ? x : d; }
            static double[] Pt(List<(int c, string v)> r, int c) => new[] { N(r, c), N(r, c + 10), N(r, c + 20) };
            static VdConstPen Pen(string s) { int i = Array.FindIndex(Lt, x => x.Equals(s, StringComparison.OrdinalIgnoreCase)); return (VdConstPen)Math.Max(0, i); }

            public void Run()
            {
                while (I < P.Count)
                {
                    if (!At("SECTION")) { I++; continue; }
                    I++;
                    string s = I < P.Count ? P[I].v : ""; I++;
                    if (s == "TABLES") Tables();
                    else if (s == "BLOCKS") Blocks();
                    else if (s == "ENTITIES") Ents(D.Entities, "ENDSEC");
                }
                foreach (var (ins, name) in Pend)
                {
                    var b = D.Blocks.FindName(name);
                    if (b == null) { ins.Erase(); continue; }
                    ins.B = b; ins.M = vdmatrix.Move(VDProLib5.G.Mul(b.Base, -1)).Then(ins.M);
                }
            }
            void Tables()
            {
                while (I < P.Count && !At("ENDSEC"))
                {
                    if (At("LAYER"))
                    {
                        var r = Rec(); var l = D.Layers.Add(S(r, 2, "0").Trim());
                        int c = (int)N(r, 62, 7);
                        l.PenColor.ColorIndex = (short)(c == 0 ? 7 : Math.Abs(c));
                        if (S(r, 420) != null) l.PenColor.Rgb = (int)N(r, 420) & 0xFFFFFF;
                        l.Frozen = ((int)N(r, 70) & 1) != 0; l.Ltype = Pen(S(r, 6, ""));
                    }
                    else if (At("STYLE"))
                    {
                        var r = Rec(); var n = S(r, 2, "").Trim();
                        var t = D.TextStyles.L.FirstOrDefault(x => x.Name.Equals(n, StringComparison.OrdinalIgnoreCase));
                        if (t == null && n != "") D.TextStyles.L.Add(t = new vdTextStyle { Name = n });
                        if (t != null) t.FontFile = S(r, 3, t.FontFile);
                    }
                    else I++;
                }
            }
            void Blocks()
            {
                while (I < P.Count && !At("ENDSEC"))
                {
                    if (!At("BLOCK")) { I++; continue; }
                    var r = Rec(); var n = S(r, 2, "").Trim();
                    bool space = n.StartsWith("*MODEL_SPACE", StringComparison.OrdinalIgnoreCase) || n.StartsWith("*PAPER_SPACE", StringComparison.OrdinalIgnoreCase);
                    var b = new vdBlock(D, n, Pt(r, 10));
                    Ents(b, "ENDBLK");
                    if (!space) { var o = D.Blocks.FindName(n); if (o != null) D.Blocks.L.Remove(o); D.Blocks.L.Add(b); }
                }
            }
            void Ents(vdEntities box, string end)
            {
                while (I < P.Count && !At(end) && !At("ENDSEC"))
                {
                    if (P[I].c == 0) Ent(box); else I++;
                }
                if (At(end) && end != "ENDSEC") Rec();
            }
            void Ent(vdEntities box)
            {
                var r = Rec(); var type = r[0].v;
                var n = VDProLib5.G.Unit(new[] { N(r, 210), N(r, 220), N(r, 230, 1) });
                var ax = VDProLib5.G.Ax(n); var ay = VDProLib5.G.Cross(n, ax);
                Func<double[], double[]> w = p => VDProLib5.G.Add(VDProLib5.G.Lin(new double[3], ax, ay, p[0], p[1]), VDProLib5.G.Mul(n, p[2]));
                double rad = N(r, 50) * Math.PI / 180;
                vdFigure f = null;
                switch (type)
                {
                    case "LINE": f = new vdLine { S = Pt(r, 10), E = Pt(r, 11) }; break;
                    case "POINT": f = new vdPoint { P = Pt(r, 10) }; break;
                    case "CIRCLE": f = new vdCircle { C = w(Pt(r, 10)), R = N(r, 40), U = ax }; break;
                    case "ARC": f = new vdArc { C = w(Pt(r, 10)), R = N(r, 40), U = ax, S0 = rad, S1 = N(r, 51) * Math.PI / 180 }; break;
                    case "TEXT":
                        {
                            var dx = VDProLib5.G.Lin(new double[3], ax, ay, Math.Cos(rad), Math.Sin(rad));
                            f = new vdText { P = w(Pt(r, 10)), H = N(r, 40), S = S(r, 1, ""), Dx = dx, Dy = VDProLib5.G.Cross(n, dx) }; break;
                        }
                    case "MTEXT":
                        {
                            var s = string.Concat(r.Where(g => g.c == 3).Select(g => g.v)) + S(r, 1, "");
                            s = Regex.Replace(Regex.Replace(s, @"\\P", " "), @"\\[A-Za-z][^;\\]*;|[{}]", "");
                            var dx = S(r, 11) != null ? VDProLib5.G.Unit(Pt(r, 11)) : VDProLib5.G.Lin(new double[3], ax, ay, Math.Cos(N(r, 50)), Math.Sin(N(r, 50)));
                            f = new vdText { P = Pt(r, 10), H = N(r, 40), S = s, Dx = dx, Dy = VDProLib5.G.Cross(n, dx) }; break;
                        }
                    case "LWPOLYLINE":
                        {
                            var p = new vdPolyline { Flag = (VdConstPlineFlag)((int)N(r, 70) & 1) };
                            double el = N(r, 38), x = 0;
                            foreach (var g in r)
                            {
                                if (g.c == 10) { x = double.Parse(g.v.Trim(), Iv); p.Bu.Add(0); }
                                else if (g.c == 20) p.Vx.Add(w(new[] { x, double.Parse(g.v.Trim(), Iv), el }));
                                else if (g.c == 42 && p.Bu.Count > 0) p.Bu[p.Bu.Count - 1] = double.Parse(g.v.Trim(), Iv);
                            }
                            f = p; break;
                        }
                    case "POLYLINE":
                        {
                            int fl = (int)N(r, 70); double el = N(r, 30);
                            var p = new vdPolyline { Flag = (VdConstPlineFlag)(fl & 1) }; var pf = new vdPolyface();
                            while (At("VERTEX"))
                            {
                                var v = Rec(); int vf = (int)N(v, 70);
                                if ((fl & 64) != 0)
                                {
                                    if ((vf & 128) != 0 && (vf & 64) == 0) pf.F.Add(new[] { 71, 72, 73, 74 }.Select(c => Math.Abs((int)N(v, c))).ToArray());
                                    else pf.Vx.Add(Pt(v, 10));
                                }
                                else { var q = Pt(v, 10); p.Vx.Add((fl & 24) != 0 ? q : w(new[] { q[0], q[1], el })); p.Bu.Add(N(v, 42)); }
                            }
                            if (At("SEQEND")) Rec();
                            f = (fl & 64) != 0 ? (vdFigure)pf : p; break;
                        }
                    case "3DFACE":
                        {
                            var pf = new vdPolyface { Vx = new[] { 10, 11, 12, 13 }.Select(c => Pt(r, c)).ToList() };
                            pf.F.Add(new[] { 1, 2, 3, VDProLib5.G.Len(VDProLib5.G.Sub(pf.Vx[3], pf.Vx[2])) < 1e-12 ? 0 : 4 });
                            f = pf; break;
                        }
                    case "INSERT":
                        {
                            var m = new vdmatrix().Scale(N(r, 41, 1), N(r, 42, 1), N(r, 43, 1));
                            m.RotateZ(rad);
                            m.Pre(new[] { ax[0], ay[0], n[0], 0, ax[1], ay[1], n[1], 0, ax[2], ay[2], n[2], 0, 0, 0, 0, 1 });
                            var p = w(Pt(r, 10)); m.Translate(p[0], p[1], p[2]);
                            var ins = new vdInsert { M = m };
                            Pend.Add((ins, S(r, 2, "").Trim()));
                            f = ins; break;
                        }
                }
                if (f == null) return;
                f.N = n; f.LayerName = S(r, 8, "0").Trim(); f.Thickness = N(r, 39); f.PenStyle = Pen(S(r, 6, ""));
                box.Put(f);
                int col = (int)N(r, 62, 256);
                if (col != 256 && col != 0) f.pc.ColorIndex = (short)Math.Abs(col);
                if (S(r, 420) != null) { f.pc.Rgb = (int)N(r, 420) & 0xFFFFFF; f.pc.BL = false; }
            }
        }

        public static bool Read(string file, vdDocument d)
        {
            if (!File.Exists(file)) return false;
            var bytes = File.ReadAllBytes(file);
            string text;
            try { text = new UTF8Encoding(false, true).GetString(bytes); } catch (ArgumentException) { text = Ansi.GetString(bytes); }
            text = text.TrimStart('\uFEFF');
            if (text.StartsWith("AutoCAD Binary DXF")) throw new InvalidDataException("binary DXF is not read");
            var ln = text.Split('\n');
            var rd = new R { D = d };
            for (int i = 0; i + 1 < ln.Length; i += 2)
            {
                if (!int.TryParse(ln[i].Trim(), out int c)) throw new InvalidDataException("not an ASCII DXF file (line " + (i + 1) + ")");
                var v = ln[i + 1].TrimEnd('\r');
                rd.P.Add((c, c == 1 || c == 3 ? v : v.Trim()));
            }
            rd.Run();
            return true;
        }
    }
}
