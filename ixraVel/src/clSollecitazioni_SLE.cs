using System.Collections.Generic;

namespace ixraVel
{
    /// <summary>
    /// Loads on one element used for serviceability combinations. psi factors come from a load
    /// condition.
    /// </summary>
    public class clSollecitazioni_SLE
    {
        public string descrizione = "";
        public string tag = "";

        public int numero;
        public int elemento_num;
        /// <summary>
        /// Each entry is {F, absolute position in mm, isoparametric position, ntipo, sr_global}, so
        /// ints are stored as doubles.
        /// </summary>
        public List<double[]> List_F_pos = new List<double[]>();

        public double Mx_start;
        public double Mx_end;
        public double My_start;
        public double My_end;

        public double qx;
        public double qy;

        public double psi0 = 1; //coeff. per stati limite ultimi
        public double psi1 = 1; //coeff. per stati limite di esercizio (INNOCUI--> frequenti)
        public double psi2 = 1; //coeff. per stati limite di esercizio (DANNOSI --> quasi permanenti)

        public double kdef;

        /// <summary>
        /// Aggiunge forza in posizione specificata
        /// </summary>
        /// <param name="L_mm"></param>
        /// <param name="xpos_abs_mm"></param>
        /// <param name="xpos_iso"></param>
        /// <param name="F_N"></param>
        /// <param name="ntipo"></param>
        /// <param name="sr_global">riferimento globale</param>
        /// <returns></returns>
        public int add_F(double L_mm,
                        double xpos_abs_mm,
                        double xpos_iso,
                        double F_N,
                        int ntipo,
                        int sr_global
                        )
        {
            double F = F_N;
            // The iso position is checked first and its result is then used to check the absolute
            // position, so the order of these two calls matters.
            xpos_iso = clFunctionsGen.xpos_iso_check(L_mm, xpos_iso, xpos_abs_mm);
            xpos_abs_mm = clFunctionsGen.xpos_abs_check(L_mm, xpos_iso, xpos_abs_mm);

            List_F_pos.Add(new double[] { F, xpos_abs_mm, xpos_iso, ntipo, sr_global });
            return 1;
        }

        /// <summary>
        /// imppsta coefficienti ps ed altro a partire dalla condizione di carico selezionata
        /// </summary>
        /// <param name="cond"></param>
        /// <returns></returns>
        public int imposta_da_condizione(clCondizioneCarico cond)
        {
            if (cond == null)
                return 0;

            psi0 = cond.psi0;
            psi1 = cond.psi1;
            psi2 = cond.psi2;
            descrizione = cond.descrizione;
            // When the condition has no description, its tag is used as the description.
            if (cond.descrizione == "")
                descrizione = cond.tag;                
            tag = cond.tag;

            return 1;
        }
    }
}
