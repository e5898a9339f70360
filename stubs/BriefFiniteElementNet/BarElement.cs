// Stand-in for BriefFiniteElementNet: the two-node Euler-Bernoulli frame bar with end releases, its loads, section and material.
using System;
using System.Collections.Generic;
using System.Linq;
using BriefFiniteElementNet.Loads;
using BriefFiniteElementNet.Materials;
using BriefFiniteElementNet.Sections;

namespace BriefFiniteElementNet.Elements
{
    [Flags]
    public enum BarElementBehaviour { Truss = 1, BeamYEulerBernoulli = 2, BeamZEulerBernoulli = 4, Shaft = 8 }

    public static class BarElementBehaviours
    {
        public static BarElementBehaviour FullFrame => BarElementBehaviour.Truss | BarElementBehaviour.BeamYEulerBernoulli | BarElementBehaviour.BeamZEulerBernoulli | BarElementBehaviour.Shaft;
    }

    public class AnisotropicMaterialInfo { public double Ex, Ey, Ez; }

    public class _1DCrossSectionGeometricProperties { public double A, Iy, Iz, J; }

    // Local axes: x from the start node to the end node; y horizontal (global Y for a vertical bar), z = x × y,
    // both turned about x by WebRotation (degrees). A bar along global X has local axes = global axes.
    // Internal force at xi: the force and moment that the end-side part (xi..1) exerts on the start-side part (-1..xi),
    // local axes, moments about the cut: tension is Fx > 0, and a beam along X sagging under a load in -Z has My < 0.
    // So at xi -> -1 it is minus the start node's force on the bar, at xi -> 1 the end node's force on the bar.
    // Forces and displacements along the bar come from the start state by integrating the loads exactly
    // (Gauss points between the load breaks); the stiffness and the fixed-end forces come from the same integration.
    public class BarElement : Element
    {
        public BarElement() { Nodes = new Node[2]; }
        public BarElement(Node start, Node end) : this() { StartNode = start; EndNode = end; }
        public Node StartNode { get => Nodes[0]; set => Nodes[0] = value; }
        public Node EndNode { get => Nodes[1]; set => Nodes[1] = value; }
        public BarElementBehaviour Behavior { get; set; } = BarElementBehaviours.FullFrame;
        public Base1DSection Section { get; set; }
        public BaseMaterial Material { get; set; }
        public double WebRotation { get; set; }
        public Constraint StartReleaseCondition { get; set; } = Constraints.Fixed;
        public Constraint EndReleaseCondition { get; set; } = Constraints.Fixed;

        double len, tol;
        double[] prop; // E, G, A, Iy, Iz, J
        double[,] kl;
        bool[] rel;
        TransformManagerL2G tm;
        Factor flex;
        static readonly double[][] gauss3 = { new[] { -Math.Sqrt(0.6), 5 / 9.0 }, new[] { 0, 8 / 9.0 }, new[] { Math.Sqrt(0.6), 5 / 9.0 } };

        public override TransformManagerL2G GetTransformationManager()
        {
            var v = EndNode.Location - StartNode.Location;
            double l = v.Length, cx = v.X / l, cy = v.Y / l, cz = v.Z / l, s = Math.Sqrt(cx * cx + cy * cy);
            double[] x = { cx, cy, cz };
            double[] y = s < 1e-9 ? new[] { 0, 1.0, 0 } : new[] { -cy / s, cx / s, 0 };
            double[] z = s < 1e-9 ? new[] { -cz, 0, 0.0 } : new[] { -cx * cz / s, -cy * cz / s, s };
            double a = WebRotation * Math.PI / 180, c = Math.Cos(a), sn = Math.Sin(a);
            var r = new double[3, 3];
            for (int i = 0; i < 3; i++) { r[0, i] = x[i]; r[1, i] = c * y[i] + sn * z[i]; r[2, i] = -sn * y[i] + c * z[i]; }
            return new TransformManagerL2G(r);
        }

        double T(int i, int j) => i / 3 == j / 3 ? tm.R[i % 3, j % 3] : 0;
        internal int[] Dofs() => Nodes.SelectMany(n => Enumerable.Range(6 * n.Index, 6)).ToArray();
        static double[] Unit(int k, int n) { var e = new double[n]; e[k] = 1; return e; }

        // Local stiffness and the global one with the released DOFs condensed out.
        internal double[,] Prepare()
        {
            tm = GetTransformationManager();
            len = (EndNode.Location - StartNode.Location).Length;
            var s = Section.GetCrossSectionPropertiesAt(0);
            var m = (UniformIsotropicMaterial)Material;
            prop = new[] { m.YoungModulus, m.YoungModulus / (2 * (1 + m.PoissonRatio)), s.A, s.Iy, s.Iz, s.J };
            rel = StartReleaseCondition.ToArray().Concat(EndReleaseCondition.ToArray()).Select(d => d == DofConstraint.Released).ToArray();
            var none = new List<double[]>();
            var b = Enumerable.Range(0, 6).Select(k => Disp(len, new double[6], Unit(k, 6), none)).ToArray();
            flex = new Factor(Enumerable.Range(0, 6).Select(i => b.Select(col => col[i]).ToArray()).ToArray());
            kl = new double[12, 12];
            for (int j = 0; j < 12; j++) { var f = EndForces(Unit(j, 12), none); for (int i = 0; i < 12; i++) kl[i, j] = f[i]; }
            tol = 1e-11 * Enumerable.Range(0, 12).Max(i => Math.Abs(kl[i, i]));
            var kc = Condense(new double[12]);
            var kg = new double[12, 12];
            for (int p = 0; p < 12; p++) for (int q = 0; q < 12; q++)
                for (int i = 0; i < 12; i++) for (int j = 0; j < 12; j++)
                    if (!rel[i] && !rel[j]) kg[p, q] += T(i, p) * kc[i][j] * T(j, q);
            return kg;
        }

        // End forces (the nodes' forces on the bar, local) for the end displacements d and the loads.
        double[] EndForces(double[] d, List<double[]> lds)
        {
            var uL = Disp(len, d.Take(6).ToArray(), new double[6], lds);
            var f0 = flex.Solve(Enumerable.Range(0, 6).Select(i => d[6 + i] - uL[i]).ToArray());
            return f0.Concat(Inner(len, f0, lds)).ToArray();
        }

        // [K | f0] with the released DOFs eliminated (Gauss-Jordan); a nil pivot is a free mechanism, left out.
        double[][] Condense(double[] f0)
        {
            var a = Enumerable.Range(0, 12).Select(i => Enumerable.Range(0, 12).Select(j => kl[i, j]).Concat(new[] { f0[i] }).ToArray()).ToArray();
            for (int r = 0; r < 12; r++)
            {
                if (!rel[r] || Math.Abs(a[r][r]) <= tol) continue;
                for (int i = 0; i < 12; i++)
                {
                    if (i == r || a[i][r] == 0) continue;
                    double f = a[i][r] / a[r][r];
                    for (int j = 0; j < 13; j++) a[i][j] -= f * a[r][j];
                }
            }
            return a;
        }

        internal double[] EquivalentNodalLoads(LoadCase lc)
        {
            var lds = LocalLoads(lc);
            if (lds.Count == 0) return new double[12];
            var a = Condense(EndForces(new double[12], lds));
            return Enumerable.Range(0, 12).Select(p => -Enumerable.Range(0, 12).Where(i => !rel[i]).Sum(i => T(i, p) * a[i][12])).ToArray();
        }

        // Local end displacements (released DOFs recovered) [0] and end forces [1] of one case.
        double[][] State(LoadCase lc)
        {
            var cache = Parent.LastResult.ElementForces;
            if (cache.TryGetValue((this, lc), out var st)) return st;
            var u = Parent.Result(lc)[0];
            var dg = Dofs().Select(i => u[i]).ToArray();
            var d = Enumerable.Range(0, 12).Select(i => rel[i] ? 0 : Enumerable.Range(0, 12).Sum(p => T(i, p) * dg[p])).ToArray();
            var lds = LocalLoads(lc);
            var a = Condense(EndForces(new double[12], lds));
            for (int r = 0; r < 12; r++)
                if (rel[r] && Math.Abs(a[r][r]) > tol) d[r] = -(Enumerable.Range(0, 12).Where(j => j != r).Sum(j => a[r][j] * d[j]) + a[r][12]) / a[r][r];
            return cache[(this, lc)] = new[] { d, EndForces(d, lds) };
        }

        // The case's loads in local axes: {0, a, b, q(a), q(b)} linear between a and b, {1, a, F(6)} concentrated.
        List<double[]> LocalLoads(LoadCase lc)
        {
            var res = new List<double[]>();
            Func<double, double> at = xi => (xi + 1) * len / 2;
            foreach (var l in Loads.Where(l => l.Case == lc))
            {
                if (l is ConcentratedLoad c)
                {
                    var f = c.Force.ToArray();
                    if (c.CoordinationSystem == CoordinationSystem.Global) f = tm.ToLocal(f).Concat(tm.ToLocal(f, 3)).ToArray();
                    res.Add(new[] { 1, Math.Min(at(c.ForceIsoLocation.Xi), len * (1 - 1e-12)) }.Concat(f).ToArray());
                    continue;
                }
                Vector dir; double x1 = -1, x2 = 1, m1, m2; CoordinationSystem cs;
                if (l is UniformLoad ul) { dir = ul.Direction; m1 = m2 = ul.Magnitude; cs = ul.CoordinationSystem; }
                else if (l is PartialNonUniformLoad p)
                {
                    dir = p.Direction; cs = p.CoordinationSystem; x1 = p.StartLocation.Xi; x2 = p.EndLocation.Xi;
                    m1 = p.SeverityFunction.Evaluate(x1); m2 = p.SeverityFunction.Evaluate(x2);
                }
                else continue;
                double n = dir.Length == 0 ? 0 : 1 / dir.Length;
                double[] q = { dir.X * n, dir.Y * n, dir.Z * n };
                if (cs == CoordinationSystem.Global) q = tm.ToLocal(q);
                res.Add(new[] { 0, at(x1), at(x2) }.Concat(q.Select(v => v * m1)).Concat(q.Select(v => v * m2)).ToArray());
            }
            return res;
        }

        // Internal force at x (0..len) from the start node's force f0 on the bar and the loads on 0..x.
        double[] Inner(double x, double[] f0, List<double[]> lds)
        {
            var r = new[] { f0[0], f0[1], f0[2], f0[3], f0[4] + x * f0[2], f0[5] - x * f0[1] };
            foreach (var l in lds)
            {
                if (l[0] == 1)
                {
                    if (l[1] >= x) continue;
                    for (int k = 0; k < 6; k++) r[k] += l[2 + k];
                    r[4] += (x - l[1]) * l[4]; r[5] -= (x - l[1]) * l[3];
                    continue;
                }
                double a = l[1], c = Math.Min(x, l[2]), w = (c - a) / 2;
                if (c <= a) continue;
                foreach (double g in new[] { -1 / Math.Sqrt(3), 1 / Math.Sqrt(3) })
                {
                    double t = (a + c) / 2 + g * w, f = (t - a) / (l[2] - a);
                    double qx = l[3] + f * (l[6] - l[3]), qy = l[4] + f * (l[7] - l[4]), qz = l[5] + f * (l[8] - l[5]);
                    r[0] += w * qx; r[1] += w * qy; r[2] += w * qz; r[4] += w * (x - t) * qz; r[5] -= w * (x - t) * qy;
                }
            }
            return r.Select(v => -v).ToArray();
        }

        // Local displacement at x from the start displacement u0, with EA u' = N, GJ rx' = Mx, EIy ry' = My, EIz rz' = Mz, uy' = rz, uz' = -ry.
        double[] Disp(double x, double[] u0, double[] f0, List<double[]> lds)
        {
            double e = prop[0], g = prop[1];
            var u = (double[])u0.Clone();
            u[1] += u0[5] * x; u[2] -= u0[4] * x;
            var cuts = lds.SelectMany(l => l[0] == 1 ? new[] { l[1] } : new[] { l[1], l[2] }).Where(c => c > 0 && c < x).Concat(new[] { 0, x }).Distinct().OrderBy(c => c).ToArray();
            for (int k = 1; k < cuts.Length; k++)
            {
                double h = (cuts[k] - cuts[k - 1]) / 2, mid = (cuts[k] + cuts[k - 1]) / 2;
                foreach (var gp in gauss3)
                {
                    double s = mid + gp[0] * h, w = gp[1] * h;
                    var f = Inner(s, f0, lds);
                    u[0] += w * f[0] / (e * prop[2]);
                    u[3] += w * f[3] / (g * prop[5]);
                    u[4] += w * f[4] / (e * prop[3]);
                    u[5] += w * f[5] / (e * prop[4]);
                    u[1] += w * (x - s) * f[5] / (e * prop[4]);
                    u[2] -= w * (x - s) * f[4] / (e * prop[3]);
                }
            }
            return u;
        }

        public Force GetExactInternalForceAt(double xi) => GetExactInternalForceAt(xi, LoadCase.DefaultLoadCase);
        public Force GetExactInternalForceAt(double xi, LoadCase lc) => new Force(Inner((xi + 1) * len / 2, State(lc)[1], LocalLoads(lc)));
        public Force GetExactInternalForceAt(double xi, LoadCombination c) => new Force(Model.Combine(c, lc => GetExactInternalForceAt(xi, lc).ToArray()));
        public Force GetInternalForceAt(double xi) => GetExactInternalForceAt(xi);
        public Displacement GetInternalDisplacementAt(double xi) => GetInternalDisplacementAt(xi, LoadCase.DefaultLoadCase);
        public Displacement GetInternalDisplacementAt(double xi, LoadCase lc) => new Displacement(Disp((xi + 1) * len / 2, State(lc)[0], State(lc)[1], LocalLoads(lc)));
        public Displacement GetInternalDisplacementAt(double xi, LoadCombination c) => new Displacement(Model.Combine(c, lc => Displacement.ToVector(GetInternalDisplacementAt(xi, lc))));

        public Matrix GetLocalStifnessMatrix()
        {
            if (kl == null) Prepare();
            var m = new Matrix(12, 12);
            for (int i = 0; i < 12; i++) for (int j = 0; j < 12; j++) m[i, j] = kl[i, j];
            return m;
        }
    }
}

namespace BriefFiniteElementNet.Loads
{
    public class UniformLoad : ElementalLoad
    {
        public UniformLoad() { }
        public UniformLoad(LoadCase lc, Vector direction, double magnitude, CoordinationSystem cs) { Case = lc; Direction = direction; Magnitude = magnitude; CoordinationSystem = cs; }
        public Vector Direction { get; set; }
        public double Magnitude { get; set; }
        public CoordinationSystem CoordinationSystem { get; set; }
    }

    public class ConcentratedLoad : ElementalLoad
    {
        public Force Force { get; set; }
        public IsoPoint ForceIsoLocation { get; set; }
        public CoordinationSystem CoordinationSystem { get; set; }
    }

    // Load per length along Direction, SeverityFunction(xi) between StartLocation and EndLocation (linear).
    public class PartialNonUniformLoad : ElementalLoad
    {
        public Vector Direction { get; set; }
        public IsoPoint StartLocation { get; set; }
        public IsoPoint EndLocation { get; set; }
        public Mathh.SingleVariablePolynomial SeverityFunction { get; set; }
        public CoordinationSystem CoordinationSystem { get; set; }
    }
}

namespace BriefFiniteElementNet.Sections
{
    public abstract class Base1DSection
    {
        public abstract Elements._1DCrossSectionGeometricProperties GetCrossSectionPropertiesAt(double xi);
    }

    public class UniformGeometric1DSection : Base1DSection
    {
        public PointYZ[] Geometry { get; set; }
        public UniformGeometric1DSection(PointYZ[] geometry) { Geometry = geometry; }

        // The rectangle that the polygon spans: b along y, h along z; Iy = b h³/12, Iz = h b³/12, J of St-Venant.
        public override Elements._1DCrossSectionGeometricProperties GetCrossSectionPropertiesAt(double xi)
        {
            double b = Geometry.Max(p => p.Y) - Geometry.Min(p => p.Y), h = Geometry.Max(p => p.Z) - Geometry.Min(p => p.Z);
            double lo = Math.Min(b, h), hi = Math.Max(b, h), r = lo / hi;
            return new Elements._1DCrossSectionGeometricProperties { A = b * h, Iy = b * h * h * h / 12, Iz = h * b * b * b / 12, J = hi * lo * lo * lo * (1 / 3.0 - 0.21 * r * (1 - r * r * r * r / 12)) };
        }
    }
}

namespace BriefFiniteElementNet.Materials
{
    public abstract class BaseMaterial
    {
        public abstract Elements.AnisotropicMaterialInfo GetMaterialPropertiesAt(params double[] isoCoords);
    }

    public class UniformIsotropicMaterial : BaseMaterial
    {
        public double YoungModulus { get; set; }
        public double PoissonRatio { get; set; }
        public static UniformIsotropicMaterial CreateFromYoungPoisson(double e, double nu) => new UniformIsotropicMaterial { YoungModulus = e, PoissonRatio = nu };
        public override Elements.AnisotropicMaterialInfo GetMaterialPropertiesAt(params double[] isoCoords) => new Elements.AnisotropicMaterialInfo { Ex = YoungModulus, Ey = YoungModulus, Ez = YoungModulus };
    }
}

namespace BriefFiniteElementNet
{
    public static class SectionGenerator
    {
        // Rectangle h high (along z) and w wide (along y), centred.
        public static PointYZ[] GetRectangularSection(double h, double w) =>
            new[] { new PointYZ(-w / 2, -h / 2), new PointYZ(w / 2, -h / 2), new PointYZ(w / 2, h / 2), new PointYZ(-w / 2, h / 2) };
    }
}
