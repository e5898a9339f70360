/*
 * Declares more public fields of clAstaCA; of these, L, Rxy and sezione_tipo are written and read
 * as XML attributes by the other part of the class.
 */
using System;
using System.Windows.Forms;
using static System.Math;

namespace ixraVel
{
    public partial class clAstaCA
    {
        public double Rfxi;
        public double Rfxf;
        public double Rfyi;
        public double Rfyf;

        public double[,] Vertex_sez;
        public double[,] Vertex_pianta;

        public double L;
        public double Rxy;
        public int sezione_tipo;
    }
}
