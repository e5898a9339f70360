using System;
using System.Collections.Generic;

namespace ixraVel
{
    /// <summary>
    /// Load on one bar, with start/end distributed values per axis, an SLE variant for y and z, and
    /// point forces.
    /// </summary>
    public class clBar_Load
    {
        public int numero;
        public int case_num;
        public int bar_num;
        public string tag = "";
        public string descr = "";
        public string type = "";//beam,truss
        public string sr = "global";//riferimento del carico
        
        //lunga durata
        public double qx_in;
        public double qx_fin;
        public double qy_in;
        public double qy_fin;
        public double qz_in;
        public double qz_fin;
        public double qysle_in;
        public double qysle_fin;
        public double qzsle_in;
        public double qzsle_fin;

        public List<double[]> List_F_pos = new List<double[]>();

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
        /// <param name="Fx_N"></param>
        /// <param name="Fy_N"></param>
        /// <returns></returns>
        public int add_F(double L_mm,
                        double xpos_abs_mm,
                        double xpos_iso,
                        double Fx_N,
                        double Fy_N
                        )
        {
            // Atan2 keeps the quadrant: Fx = -1, Fy = 1 gives 135°. The lines below also set the
            // angle explicitly for the Fx = 0 cases.
            double angolo = Math.Atan2(Fy_N, Fx_N);
            if (Fx_N == 0 && Fy_N == 0) angolo = 0;
            if (Fx_N == 0 && Fy_N > 0) angolo = Math.PI / 2;
            if (Fx_N == 0 && Fy_N < 0) angolo = -Math.PI / 2;

            // Only the magnitude is kept. For example, Fx = 3 and Fy = 4 give F = 5 at about
            // 53.13°.
            double F_N = Math.Sqrt(Fx_N * Fx_N + Fy_N * Fy_N);
            xpos_iso = clFunctionsGen.xpos_iso_check(L_mm, xpos_iso, xpos_abs_mm);
            xpos_abs_mm = clFunctionsGen.xpos_abs_check(L_mm, xpos_iso, xpos_abs_mm);

            // Entry layout is {F, absolute position in mm, isoparametric position, angle in
            // radians}, which differs from the five-value layout in clSollecitazioni_SLE.
            List_F_pos.Add(new double[] { F_N, xpos_abs_mm, xpos_iso, angolo });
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
            descr = cond.descrizione;
            if (cond.descrizione == "")
                descr = cond.tag;                
            tag = cond.tag;

            return 1;
        }

        /// <summary>
        /// arrotonda tutti i valori numerici dei carichi q al numero di decimali specificato
        /// </summary>
        /// <param name="dec"></param>
        public void round(int dec)
        {
            // A negative number of decimals would make Math.Round throw, so the call does nothing
            // instead. Point forces in List_F_pos are not rounded.
            if (dec < 0)
                return;

            qx_in = Math.Round(qx_in, dec);
            qx_fin = Math.Round(qx_fin, dec);
            qy_in = Math.Round(qy_in, dec);
            qy_fin = Math.Round(qy_fin, dec);
            qz_in = Math.Round(qz_in, dec);
            qz_fin = Math.Round(qz_fin, dec);
            qysle_in = Math.Round(qysle_in, dec);
            qysle_fin = Math.Round(qysle_fin, dec);
            qzsle_fin = Math.Round(qzsle_fin, dec);
            qzsle_in = Math.Round(qzsle_in, dec);
            
        }
    }
}
