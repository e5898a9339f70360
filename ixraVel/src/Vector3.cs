/*
 * Mutable 3D vector of doubles with the usual products and arithmetic operators. Each method and
 * operator returns a new Vector3 and leaves its operands unchanged, while the public fields can be
 * set directly.
 */
using System;

namespace ixraVel
{
    /// <summary>
    /// Vettore 3D in doppia precisione per RectangularPrism, PrismIntersectionDetector e clMath
    /// </summary>
    public class Vector3
    {
        public double X;
        public double Y;
        public double Z;

        public Vector3() { }

        public Vector3(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public double Length()
        {
            return Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        /// <summary>
        /// Versore dello stesso verso; un vettore nullo resta nullo.
        /// </summary>
        public Vector3 Normalized()
        {
            double l = Length();
            // A zero length would divide by zero and give NaN components, so the zero vector comes
            // back as (0, 0, 0).
            if (l == 0) return new Vector3(0, 0, 0);
            return new Vector3(X / l, Y / l, Z / l);
        }

        public static double Dot(Vector3 a, Vector3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            // Right-handed cross product: Cross((1,0,0), (0,1,0)) gives (0,0,1), and swapping the
            // operands flips the sign.
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.X, -a.Y, -a.Z); }
        public static Vector3 operator *(Vector3 a, double k) { return new Vector3(a.X * k, a.Y * k, a.Z * k); }
        public static Vector3 operator *(double k, Vector3 a) { return a * k; }
        public static Vector3 operator /(Vector3 a, double k) { return new Vector3(a.X / k, a.Y / k, a.Z / k); }

        public override string ToString()
        {
            // The components use the current culture's number format, so a comma decimal separator
            // can appear beside the semicolons.
            return "(" + X + "; " + Y + "; " + Z + ")";
        }
    }
}
