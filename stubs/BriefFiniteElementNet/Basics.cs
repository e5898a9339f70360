// Stand-in for BriefFiniteElementNet: points, vectors, forces, displacements, constraints, load cases and combinations.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BriefFiniteElementNet
{
    public struct Vector
    {
        public double X, Y, Z;
        public Vector(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public static Vector I => new Vector(1, 0, 0);
        public static Vector J => new Vector(0, 1, 0);
        public static Vector K => new Vector(0, 0, 1);
        public override string ToString() => X + ", " + Y + ", " + Z;
    }

    public struct Point
    {
        public double X, Y, Z;
        public Point(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Vector operator -(Point a, Point b) => new Vector(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    }

    public struct PointYZ
    {
        public double Y, Z;
        public PointYZ(double y, double z) { Y = y; Z = z; }
        public override string ToString() => Y + ", " + Z;
    }

    public struct IsoPoint
    {
        public double Xi;
        public IsoPoint(double xi) { Xi = xi; }
    }

    public struct Force
    {
        public double Fx { get; set; }
        public double Fy { get; set; }
        public double Fz { get; set; }
        public double Mx { get; set; }
        public double My { get; set; }
        public double Mz { get; set; }
        public Force(double fx, double fy, double fz, double mx, double my, double mz) { Fx = fx; Fy = fy; Fz = fz; Mx = mx; My = my; Mz = mz; }
        internal Force(double[] v) : this(v[0], v[1], v[2], v[3], v[4], v[5]) { }
        internal double[] ToArray() => new[] { Fx, Fy, Fz, Mx, My, Mz };
    }

    public struct Displacement
    {
        public double DX { get; set; }
        public double DY { get; set; }
        public double DZ { get; set; }
        public double RX { get; set; }
        public double RY { get; set; }
        public double RZ { get; set; }
        public Displacement(double dx, double dy, double dz, double rx, double ry, double rz) { DX = dx; DY = dy; DZ = dz; RX = rx; RY = ry; RZ = rz; }
        internal Displacement(double[] v) : this(v[0], v[1], v[2], v[3], v[4], v[5]) { }
        public Vector Displacements => new Vector(DX, DY, DZ);
        public Vector Rotations => new Vector(RX, RY, RZ);
        public static double[] ToVector(Displacement d) => new[] { d.DX, d.DY, d.DZ, d.RX, d.RY, d.RZ };
        public static Displacement operator -(Displacement a, Displacement b) => new Displacement(a.DX - b.DX, a.DY - b.DY, a.DZ - b.DZ, a.RX - b.RX, a.RY - b.RY, a.RZ - b.RZ);
    }

    public class Matrix
    {
        public readonly double[,] CoreArray;
        public Matrix(int rows, int columns) { CoreArray = new double[rows, columns]; }
        public int RowCount => CoreArray.GetLength(0);
        public int ColumnCount => CoreArray.GetLength(1);
        public double this[int i, int j] { get => CoreArray[i, j]; set => CoreArray[i, j] = value; }
    }

    public enum DofConstraint { Released = 0, Fixed = 1 }

    public struct Constraint
    {
        public DofConstraint DX { get; set; }
        public DofConstraint DY { get; set; }
        public DofConstraint DZ { get; set; }
        public DofConstraint RX { get; set; }
        public DofConstraint RY { get; set; }
        public DofConstraint RZ { get; set; }
        public Constraint(DofConstraint dx, DofConstraint dy, DofConstraint dz, DofConstraint rx, DofConstraint ry, DofConstraint rz) { DX = dx; DY = dy; DZ = dz; RX = rx; RY = ry; RZ = rz; }
        public static Constraint Fixed => Constraints.Fixed;
        internal DofConstraint[] ToArray() => new[] { DX, DY, DZ, RX, RY, RZ };
        public string ToString_01() => string.Join(" ", ToArray().Select(d => d == DofConstraint.Fixed ? "1" : "0"));
        public override string ToString()
        {
            string s = ToString_01().Replace(" ", "");
            return s == "111111" ? "Fixed" : s == "000000" ? "Release" : s == "111000" ? "Movement Fixed" : s == "000111" ? "Rotation Fixed" : s;
        }
    }

    public static class Constraints
    {
        public static Constraint Fixed => new Constraint(DofConstraint.Fixed, DofConstraint.Fixed, DofConstraint.Fixed, DofConstraint.Fixed, DofConstraint.Fixed, DofConstraint.Fixed);
        public static Constraint Released => new Constraint();
    }

    public enum LoadType { Default, Dead, Live, Snow, Wind, Quake, Crane, Other }

    public enum CoordinationSystem { Global, Local }

    // A case is known by its name and type; default(LoadCase) is the default case.
    public struct LoadCase : IEquatable<LoadCase>
    {
        public string CaseName { get; set; }
        public LoadType LoadType { get; set; }
        public LoadCase(string name, LoadType type) { CaseName = name; LoadType = type; }
        public static LoadCase DefaultLoadCase => new LoadCase();
        public bool Equals(LoadCase o) => CaseName == o.CaseName && LoadType == o.LoadType;
        public override bool Equals(object o) => o is LoadCase c && Equals(c);
        public override int GetHashCode() => (CaseName ?? "").GetHashCode() ^ (int)LoadType;
        public static bool operator ==(LoadCase a, LoadCase b) => a.Equals(b);
        public static bool operator !=(LoadCase a, LoadCase b) => !a.Equals(b);
    }

    // Results of a combination are the sum of the case results times their factors.
    public sealed class LoadCombination : Dictionary<LoadCase, double> { }

    public class NodalLoad
    {
        public Force Force { get; set; }
        public LoadCase Case { get; set; }
    }

    public abstract class ElementalLoad
    {
        public LoadCase Case { get; set; }
    }

    // Global/local turn: rows of R are the local x, y, z axes in global coordinates.
    public class TransformManagerL2G
    {
        internal readonly double[,] R;
        internal TransformManagerL2G(double[,] r) { R = r; }
        internal double[] ToLocal(double[] g, int at = 0) { var l = new double[3]; for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) l[i] += R[i, j] * g[at + j]; return l; }
        internal double[] ToGlobal(double[] l, int at = 0) { var g = new double[3]; for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) g[i] += R[j, i] * l[at + j]; return g; }
        public Displacement TransformGlobalToLocal(Displacement d)
        {
            var v = Displacement.ToVector(d);
            return new Displacement(ToLocal(v).Concat(ToLocal(v, 3)).ToArray());
        }
    }
}

namespace BriefFiniteElementNet.Mathh
{
    public class SingleVariablePolynomial
    {
        public double[] Coefficients; // highest power first
        public SingleVariablePolynomial(params double[] coefs) { Coefficients = coefs; }
        public double Evaluate(double x) => Coefficients.Aggregate(0.0, (s, c) => s * x + c);
        public static SingleVariablePolynomial FromPoints(double x1, double y1, double x2, double y2)
        {
            double m = (y2 - y1) / (x2 - x1);
            return new SingleVariablePolynomial(m, y1 - m * x1);
        }
    }
}
