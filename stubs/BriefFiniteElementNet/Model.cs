// Stand-in for BriefFiniteElementNet: the model, its nodes and the linear static solve (6 DOF a node, cases solved on demand).
using System;
using System.Collections.Generic;
using System.Linq;
using BriefFiniteElementNet.Elements;
using BriefFiniteElementNet.Loads;
using BriefFiniteElementNet.Materials;
using BriefFiniteElementNet.Sections;

namespace BriefFiniteElementNet
{
    public class Model
    {
        public NodeCollection Nodes { get; }
        public ElementCollection Elements { get; }
        public AnalysisResult LastResult { get; private set; }
        internal double[][] K;
        internal bool[] Fix;
        int[] free;
        Factor fac;

        public Model() { Nodes = new NodeCollection(this); Elements = new ElementCollection(this); }

        // Assembles the global stiffness and factors the part of the free DOFs.
        public void Solve()
        {
            int n = 6 * Nodes.Count;
            K = new double[n][];
            for (int i = 0; i < n; i++) K[i] = new double[n];
            for (int i = 0; i < Nodes.Count; i++) Nodes[i].Index = i;
            // Only bar elements are assembled in this stub, while the library's solve takes the
            // stiffness of every element type in the model.
            foreach (var e in Elements.OfType<BarElement>())
            {
                var kg = e.Prepare();
                int[] dof = e.Dofs();
                for (int i = 0; i < 12; i++) for (int j = 0; j < 12; j++) K[dof[i]][dof[j]] += kg[i, j];
            }
            Fix = Nodes.SelectMany(nd => nd.Constraints.ToArray()).Select(d => d == DofConstraint.Fixed).ToArray();
            free = Enumerable.Range(0, n).Where(i => !Fix[i]).ToArray();
            fac = new Factor(free.Select(i => free.Select(j => K[i][j]).ToArray()).ToArray());
            LastResult = new AnalysisResult();
        }

        /// <summary>
        /// In this stub it only runs the plain solve, with no handling of multi-point constraint
        /// elements, unlike the library's solver, which handles them.
        /// </summary>
        public void Solve_MPC() => Solve();

        // Global displacements [0] and support reactions [1] of one case.
        internal double[][] Result(LoadCase lc)
        {
            if (LastResult == null) throw new InvalidOperationException("Model not solved");
            if (LastResult.Displacements.TryGetValue(lc, out var res)) return res;
            int n = K.Length;
            var f = new double[n];
            var u = new double[n];
            foreach (var nd in Nodes)
            {
                foreach (var l in nd.Loads.Where(l => l.Case == lc))
                {
                    var v = l.Force.ToArray();
                    for (int k = 0; k < 6; k++) f[6 * nd.Index + k] += v[k];
                }
                if (lc == LoadCase.DefaultLoadCase)
                {
                    var s = Displacement.ToVector(nd.Settlement);
                    for (int k = 0; k < 6; k++) if (Fix[6 * nd.Index + k]) u[6 * nd.Index + k] = s[k];
                }
            }
            foreach (var e in Elements.OfType<BarElement>())
            {
                var fe = e.EquivalentNodalLoads(lc);
                int[] dof = e.Dofs();
                for (int i = 0; i < 12; i++) f[dof[i]] += fe[i];
            }
            var b = free.Select(i => f[i] - Enumerable.Range(0, n).Where(j => Fix[j] && u[j] != 0).Sum(j => K[i][j] * u[j])).ToArray();
            var x = fac.Solve(b);
            for (int i = 0; i < free.Length; i++) u[free[i]] = x[i];
            var r = new double[n];
            for (int i = 0; i < n; i++) if (Fix[i]) { for (int j = 0; j < n; j++) r[i] += K[i][j] * u[j]; r[i] -= f[i]; }
            return LastResult.Displacements[lc] = new[] { u, r };
        }

        // a combination is the sum of its cases with their factors
        internal static double[] Combine(LoadCombination cmb, Func<LoadCase, double[]> one)
        {
            var s = new double[6];
            foreach (var kv in cmb) { var v = one(kv.Key); for (int i = 0; i < 6; i++) s[i] += kv.Value * v[i]; }
            return s;
        }
    }

    public class AnalysisResult
    {
        public Dictionary<LoadCase, double[][]> Displacements = new Dictionary<LoadCase, double[][]>();
        public Dictionary<(Element, LoadCase), double[][]> ElementForces = new Dictionary<(Element, LoadCase), double[][]>();
    }

    public class NodeCollection : List<Node>
    {
        readonly Model m;
        internal NodeCollection(Model model) { m = model; }
        public new void Add(Node n) { n.Parent = m; n.Index = Count; base.Add(n); }
    }

    public class ElementCollection : List<Element>
    {
        readonly Model m;
        internal ElementCollection(Model model) { m = model; }
        public new void Add(Element e) { e.Parent = m; base.Add(e); }
        public Element this[string label] => this.FirstOrDefault(e => e.Label == label);
    }

    public class Node
    {
        public string Label { get; set; }
        public string Tag { get; set; }
        public Point Location { get; set; }
        public Constraint Constraints { get; set; }
        public List<NodalLoad> Loads { get; } = new List<NodalLoad>();
        public int Index { get; internal set; }
        internal Model Parent;
        internal Displacement Settlement; // imposed on the fixed DOFs in the default case

        public Node() { }
        public Node(double x, double y, double z) { Location = new Point(x, y, z); }

        double[] Part(LoadCase lc, int which) => Parent.Result(lc)[which].Skip(6 * Index).Take(6).ToArray();
        public Displacement GetNodalDisplacement() => GetNodalDisplacement(LoadCase.DefaultLoadCase);
        public Displacement GetNodalDisplacement(LoadCase lc) => new Displacement(Part(lc, 0));
        public Displacement GetNodalDisplacement(LoadCombination c) => new Displacement(Model.Combine(c, lc => Part(lc, 0)));
        // Force of the supports on the node, global axes; zero on the DOFs that are not fixed.
        public Force GetSupportReaction(LoadCase lc) => new Force(Part(lc, 1));
        public Force GetSupportReaction(LoadCombination c) => new Force(Model.Combine(c, lc => Part(lc, 1)));
    }

    public abstract class Element
    {
        public string Label { get; set; }
        public string Tag { get; set; }
        public Node[] Nodes { get; protected set; }
        public List<ElementalLoad> Loads { get; } = new List<ElementalLoad>();
        internal Model Parent;
        public abstract TransformManagerL2G GetTransformationManager();
    }

    // Gaussian elimination without pivoting for the symmetric stiffness, within each row's envelope.
    // A pivot that is nil (a free DOF that nothing stiffens, such as a node rotation where every bar is hinged)
    // is left out and its displacement is 0.
    internal class Factor
    {
        readonly double[][] a;
        readonly bool[] dead;
        readonly int[] last;

        public Factor(double[][] m)
        {
            a = m;
            int n = a.Length;
            dead = new bool[n];
            last = new int[n];
            double tol = 1e-11 * (n == 0 ? 0 : Enumerable.Range(0, n).Max(i => Math.Abs(a[i][i])));
            for (int i = 0; i < n; i++) for (int j = n - 1; j >= i; j--) if (a[i][j] != 0 || j == i) { last[i] = j; break; }
            for (int k = 0; k < n; k++)
            {
                if (Math.Abs(a[k][k]) <= tol) { dead[k] = true; continue; }
                for (int i = k + 1; i <= last[k]; i++)
                {
                    if (a[i][k] == 0) continue;
                    double f = a[i][k] / a[k][k];
                    a[i][k] = f;
                    for (int j = k + 1; j <= last[k]; j++) a[i][j] -= f * a[k][j];
                    last[i] = Math.Max(last[i], last[k]);
                }
            }
        }

        public double[] Solve(double[] rhs)
        {
            int n = a.Length;
            var x = (double[])rhs.Clone();
            for (int k = 0; k < n; k++) if (!dead[k]) for (int i = k + 1; i <= last[k]; i++) x[i] -= a[i][k] * x[k];
            for (int k = n - 1; k >= 0; k--)
            {
                if (dead[k]) { x[k] = 0; continue; }
                for (int j = k + 1; j <= last[k]; j++) x[k] -= a[k][j] * x[j];
                x[k] /= a[k][k];
            }
            return x;
        }
    }

    // Random test structures for checking the solver by hand.
    public static class StructureGenerator
    {
        static readonly Random rnd = new Random();

        // (m+1) x (n+1) x (l+1) nodes 1 apart, bars between neighbours, the nodes at z = 0 fixed.
        public static Model Generate3DBarElementGrid(int m, int n, int l)
        {
            var mdl = new Model();
            var grid = new Node[m + 1, n + 1, l + 1];
            var sec = new UniformGeometric1DSection(SectionGenerator.GetRectangularSection(0.1, 0.1));
            var mat = UniformIsotropicMaterial.CreateFromYoungPoisson(210e9, 0.3);
            for (int k = 0; k <= l; k++) for (int j = 0; j <= n; j++) for (int i = 0; i <= m; i++)
            {
                var nd = grid[i, j, k] = new Node(i, j, k) { Label = "N" + mdl.Nodes.Count };
                if (k == 0) nd.Constraints = Constraints.Fixed;
                mdl.Nodes.Add(nd);
                foreach (var prev in new[] { i > 0 ? grid[i - 1, j, k] : null, j > 0 ? grid[i, j - 1, k] : null, k > 0 ? grid[i, j, k - 1] : null })
                    if (prev != null) mdl.Elements.Add(new BarElement(prev, nd) { Label = "E" + mdl.Elements.Count, Section = sec, Material = mat });
            }
            return mdl;
        }

        public static void SetRandomiseSections(Model mdl)
        {
            foreach (var b in mdl.Elements.OfType<BarElement>())
                b.Section = new UniformGeometric1DSection(SectionGenerator.GetRectangularSection(0.1 + 0.2 * rnd.NextDouble(), 0.1 + 0.2 * rnd.NextDouble()));
        }

        static double R(double max) => max * (2 * rnd.NextDouble() - 1);

        public static void AddRandomiseNodalLoads(Model mdl, params LoadCase[] cases)
        {
            foreach (var nd in mdl.Nodes) foreach (var lc in cases)
                nd.Loads.Add(new NodalLoad { Case = lc, Force = new Force(R(1000), R(1000), R(1000), R(1000), R(1000), R(1000)) });
        }

        public static void AddRandomiseBeamUniformLoads(Model mdl, params LoadCase[] cases)
        {
            foreach (var e in mdl.Elements) foreach (var lc in cases)
                e.Loads.Add(new UniformLoad(lc, new Vector(R(1), R(1), R(1)), R(1000), rnd.Next(2) == 0 ? CoordinationSystem.Global : CoordinationSystem.Local));
        }

        // Settlements of the supports, up to max in each fixed DOF, in the default case.
        public static void AddRandomDisplacements(Model mdl, double max)
        {
            foreach (var nd in mdl.Nodes) nd.Settlement = new Displacement(R(max), R(max), R(max), R(max), R(max), R(max));
        }
    }
}
