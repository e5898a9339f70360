/*
 * Holds the inputs for clFunctionsGen.piastra_calcola_Nrd_max_bullone and turns its first result
 * into a capacity stored in Frdmax; result keeps the full output of the last call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
namespace ixraVel {
    internal class AnchorData {
        public double e;
        public double ex;
        public double mx;
        public double w;
        public double bp;
        public double bp_a;
        public double m_ala_int;
        public double m_nerv;
        public double m_anima;
        public int opt_posizione;

        public double Frdmax = 0;

        public double calcola_resistenza(clPiastra piastra) {
            // A null plate returns 0 and leaves Frdmax and result as they were.
            if (piastra == null) return 0;
            result = clFunctionsGen.piastra_calcola_Nrd_max_bullone(piastra, e, ex, mx, w, bp, bp_a, m_ala_int, m_nerv, m_anima, num_bulloni, opt_posizione);
            Frdmax = result[0];
            if (opt_posizione == 0) {  //nel caso la capriata stia al di sotto del pfspaccato occorre considerare la verifica di capacità nei confronti del momento positivo
                double em = Math.Min(mx, e);
                double baux = em;
                if (w > 0) baux = Math.Min(w / 2, baux);

                // Example: mx 40, e 30, w 50 gives em 30, baux min(25, 30) = 25 and cs 55; with w
                // 0, baux stays 30 and cs is 60.
                double cs = em + baux;

                double Mrd_pos = piastra.Mrd_pl(piastra.s, cs);
                double Frd_pos = Mrd_pos / mx;
                Frdmax = Math.Min(Frdmax, Frd_pos);
            }
            return Frdmax;
        }

        public int num_bulloni = 1;
        public double[] result = new double[5];
    }
}
