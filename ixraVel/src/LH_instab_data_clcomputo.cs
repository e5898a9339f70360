/*
 * Computes a buckling reduction factor for a wall element and keeps lists of quantity items with
 * per-row numeric data. LH_instab_data chains its helpers through calcola_kr_instab: func_Ncr0
 * gives a critical load, func_lamda_crit turns it into a relative slenderness, and func_k and
 * func_kc reduce that to kc. Each intermediate result is stored in public fields so that it can be
 * read or copied later. clcomputo fills List_voci with a fixed set of clcomputo_voce items chosen
 * by a type string, find_voce looks items up, and get_tot and voce_get_tot sum one column of an
 * item's rows, optionally keeping only rows whose key column matches a reference value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ixraVel
{
    /// <summary>
    /// Holds the inputs and intermediate results of one stability check; the instance keeps state
    /// between calls, because beta_c and beta_0 persist and note only ever grows.
    /// </summary>
    [Serializable()] //enumero gli elementi di questa classe
    public class LH_instab_data
    {
        /// <summary>
        /// Example: beta_c 0.25, lamda_rel 1, beta_0 0.3 gives 0.5*(1 + 0.25*0.7 + 1) = 1.0875.
        /// </summary>
        public double func_k(double beta_c, double lamda_rel, double beta_0)
        {
            return 0.5*(1 + beta_c*(lamda_rel - beta_0) + lamda_rel*lamda_rel);
        }

        /// <summary>
        /// Recomputes k itself rather than reading the k field, so it can be called standalone; the
        /// result is 1/(k + sqrt(k² − λ²)).
        /// </summary>
        public double func_kc(double beta_c, double lamda_rel, double beta_0)
        {
            double k, kc;
            k = func_k(beta_c, lamda_rel, beta_0);
            kc = k + Math.Sqrt(k*k - lamda_rel*lamda_rel);
            // Guards the later 1/kc division. A negative discriminant makes Math.Sqrt return NaN,
            // and NaN == 0 is false, so that case falls through to the next check.
            if (kc == 0) return 1 ;
            // When k² < λ², the absolute value of the discriminant is used instead and the
            // negative value, rounded to 3 decimals, is logged in note.
            if (k * k - lamda_rel * lamda_rel < 0)
            {
                kc = k + Math.Sqrt(Math.Abs(k * k - lamda_rel * lamda_rel));
                note.Add("fatt kc = " + Math.Round(k * k - lamda_rel * lamda_rel, 3) + " < 0");
            }

            // Continuing the func_k example: k² − λ² = 0.18266, sqrt gives 0.4274, kc = 1.5149,
            // and the result is 1/1.5149 ≈ 0.660.
            kc = 1 / kc;
            return kc;
        }

        public double func_lamda(double L0, double A, double Imin)
        {
            double y;
            // Computed before the Imin check. Double division by zero yields Infinity or NaN
            // rather than throwing, and the check below then replaces that result with 10000.
            y = L0*Math.Sqrt(A/Imin);
            if (Imin == 0) return 10000;
            return y;
        }

        public double func_lamda_crit(double L, double b, double fc90m, double Ncr0x)
        {
            double y;
            // Yields sqrt(fc90m·b·L / Ncr0x). A zero Ncr0x gives Infinity, not an exception.
            y = fc90m*b*L/Ncr0x; // C6.5
            y = Math.Sqrt(y);
            return y;
        }

        public double func_ni(double E, double G)
        {
            // Example: E = 2.6·G gives 1.3 − 1 = 0.3.
            return 0.5*E/G - 1;
        }

        /// <summary>
        /// num_ap selects the formula. Values 0 and 1 use the plate-style expression with a ksigma
        /// coefficient, values of 2 or more use the Euler-style expression, and a negative num_ap
        /// indexes ksigma out of range and throws.
        /// </summary>
        public double func_Ncr0(int num_ap, double Eort, double G, double L, double Lmin, double b, double Hd, 
            double Es, double Is, int opt_steel)
        {
            double y = 0;
            double Lx;
            Lx = L;
            if (num_ap < 2) Lx = L;
            if( num_ap < 2)
            {
                // ksigma holds only two entries, so this branch is limited to num_ap 0 or 1.
                double ksigma_x = ksigma[num_ap];
                double ni = func_ni(Eort, G);
                // With opt_steel 1 and one opening, the two coefficients are averaged: (6.97 +
                // 1.277)/2 = 4.1235.
                if (opt_steel == 1 && num_ap == 1) ksigma_x = (ksigma[0] + ksigma[1])/2;
                // ni comes from func_ni(Eort, G). If Eort and G give ni = ±1, the denominator is
                // zero.
                y = ksigma_x * Math.Pow(Math.PI, 2) * Math.Pow(b, 3) * Eort / (12 * Lx * (1 - ni * ni)); // FORMULAZIONE SEMPLIFICATA (ITER)

                return y;
            }
            if (num_ap > 1)
            {
                // The effective length is 70% of Hd, so Hd = 3000 gives b_x = 2100.
                double b_x = 0.7*Hd;
                // opt_steel acts as a multiplier here. A value of 0 drops the steel stiffness
                // Es·Is entirely, and 1 adds it once.
                double Jinf = Eort*Math.Pow(b, 3)*L/12 + opt_steel*Es*Is;

                // formulazione dell'EN 1995-1-1:2004 - 6.35 e Figure 6.8 pag.77
                y = Math.Pow(Math.PI, 2) * Jinf / Math.Pow(b_x, 2); // anche se sui bordi ci sono le appoggiate sono libere in uscita dal piano --> L!! k dipende solo dal rapporto L/Hd.
                return y;
            }
            return y;
        }

        /// <summary>
        /// Entry point that fills the fields in dependency order. Ncr0 must exist before
        /// lamda_crit, and lamda_rel must be set before k and kc. The method returns kc and also
        /// leaves it in the kc field.
        /// </summary>
        public double calcola_kr_instab(int num_ap, double Eort, double G, double fc90m, double L, double Lmin, double b, double Hd,
            double betac, double beta0, double Es, double Is, int opt_steel)
        {
            num_aperture = num_ap;
            Li = L;
            // Li records Lmin when it is positive, but L, not Li, is what goes into both Ncr0 and
            // lamda_crit.
            if (Lmin > 0) Li = Lmin;
            Hi = Hd;
            Ncr0 = func_Ncr0(num_ap, Eort, G, L, Lmin, b, Hd, Es, Is, opt_steel);
            lamda_crit = func_lamda_crit(L, b, fc90m, Ncr0);
            lamda_rel = lamda_crit;
            // Non-positive betac or beta0 keep the current field values: either the defaults of
            // 0.25 and 0.3, or whatever an earlier call or copy stored.
            if (betac > 0) beta_c = betac;
            if (beta0 > 0) beta_0 = beta0;
            k = func_k(beta_c, lamda_rel, beta_0);
            // func_kc may append to note, and nothing here clears it, so warnings from earlier
            // calls on the same instance stay in the list.
            kc = func_kc(beta_c, lamda_rel, beta_0);
            return kc;
        }

        /// <summary>
        /// Copies every public scalar field. The note list and ksigma are not assigned, so the
        /// target keeps its own warnings and coefficients.
        /// </summary>
        public void copy(LH_instab_data instab_data_from)
        {
            beta_0 = instab_data_from.beta_0;
            beta_c = instab_data_from.beta_c;
            k = instab_data_from.k;
            kc = instab_data_from.kc;
            lamda = instab_data_from.lamda;
            lamda_crit = instab_data_from.lamda_crit;
            lamda_rel = instab_data_from.lamda_rel;
            Lef = instab_data_from.Lef;
            Ncr0 = instab_data_from.Ncr0;
            Hi = instab_data_from.Hi;
            Li = instab_data_from.Li;
            num_aperture = instab_data_from.num_aperture;
            numero = instab_data_from.numero;
        }

        public int numero;
        public double kc;
        public double lamda;
        public double lamda_rel;
        public double lamda_crit;
        public double k;
        public int num_aperture;
        /// <summary>
        /// Set from Lmin when Lmin is positive, otherwise from L.
        /// </summary>
        public double Li; // luce di instabilità
        public double Hi; // altezza di instabilità
        public double Lef;
        public double Ncr0;
        /// <summary>
        /// Used when calcola_kr_instab receives a non-positive betac.
        /// </summary>
        public double beta_c = 0.25;
        /// <summary>
        /// Used when calcola_kr_instab receives a non-positive beta0.
        /// </summary>
        public double beta_0 = 0.3;

        /// <summary>
        /// Collects text warnings from func_kc and grows across calls.
        /// </summary>
        public List<string> note = new List<string>();

        /// <summary>
        /// Coefficients indexed directly by num_ap in func_Ncr0, or averaged when opt_steel is 1
        /// and num_ap is 1.
        /// </summary>
        private double[] ksigma = new double[2] { 6.97, 1.277 };
    }

    public class clcomputo_voce
    {
        /// <summary>
        /// Replaces the row list rather than clearing it, so any reference held to the old list
        /// keeps its rows.
        /// </summary>
        public void inizializza()
        {
            qta_tot = 0;
            List_qta_arr = new List<double[]>();

        }

        /// <summary>
        /// Sums column pos_tot over all rows. When a valid filter is given, only rows whose
        /// pos_val_rif column exactly equals val_rif count. Example: rows {2000,45}, {1500,60},
        /// {3000,45} with pos_tot 0, pos_val_rif 1, val_rif 45 give 5000.
        /// </summary>
        public double get_tot(int pos_tot, int pos_val_rif, double val_rif)
        {
            double somma = 0;
            if (List_qta_arr.Count == 0) return 0;
                // Column bounds are checked only against the first row, so every row must be at
                // least that long or indexing throws.
                if (pos_tot < 0 || pos_tot >= List_qta_arr[0].Length)
                    pos_tot = 0;
                // The filter is turned off by a column past the first row's width or by a
                // non-positive val_rif. A negative pos_val_rif also skips it, through the >= 0
                // test below.
                if (pos_val_rif >= List_qta_arr[0].Length || val_rif <= 0)
                    pos_val_rif = -1;
                foreach (double[] qta_a in List_qta_arr)
                {
                    if (pos_val_rif >= 0)
                    {
                        double val = qta_a[pos_val_rif];
                        // The test is exact double equality, so computed values that differ only
                        // by rounding are excluded.
                        if (val != val_rif) continue;
                    }
                    somma += qta_a[pos_tot];
                }
            return somma;
        }


        public int num;
        public string descrizione = "";
        public string descr_2 = "";
        /// <summary>
        /// Not updated by get_tot. It is only set here, by inizializza and by clcomputo.inzializza.
        /// </summary>
        public double qta_tot;
        public string UM = "";
        public List<string> ListUM_extra = new List<string>();
        public List<string> ListQta_extra = new List<string>();
        /// <summary>
        /// Each array is one row of quantities. Column positions are chosen by the caller of
        /// get_tot.
        /// </summary>
        public List<double[]> List_qta_arr = new List<double[]>();

        public string note = "";

        public string tag = "";
    }

    public class clcomputo
    {
        public int i;

        /// <summary>
        /// Rebuilds List_voci from scratch. "pf" and "bh", matched case-insensitively, give items
        /// numbered 1 to 17 and 1 to 12 respectively; any other string leaves the list empty, and a
        /// null tipo throws on ToLower.
        /// </summary>
        public void inzializza(string tipo)
        {
            List_voci = new List<clcomputo_voce>();
            clcomputo_voce vv = new clcomputo_voce();
            if (tipo.ToLower() == "pf")
            {
                vv = new clcomputo_voce();
                // Reading Count before Add gives consecutive 1-based numbers in insertion order,
                // which find_voce can match by num.
                vv.num = List_voci.Count + 1;
                vv.descrizione = "montanti";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                vv.UM = "mm";
                vv.tag = "montanti";
                List_voci.Add(vv);
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "montanti unici";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                vv.UM = "mm";
                vv.tag = "montanti_unici";
                List_voci.Add(vv);

                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "travi telaio";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                vv.UM = "mm";
                vv.tag = "travi_telaio";
                List_voci.Add(vv);
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "travi telaio intermedie";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                vv.UM = "mm";
                vv.tag = vv.descrizione.Replace(" ", "_");
                List_voci.Add(vv);
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "pannelli"; vv.tag = vv.descrizione.Replace(" ", "_");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                // UM is set after Add, which still works because vv refers to the same object that
                // is already in the list. Reassigning vv on the next line does not affect the
                // stored item.
                List_voci.Add(vv);
                vv.UM = "m2";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "travi cordolo"; vv.tag = vv.descrizione.Replace(" ", "_");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "mm";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "travetti aperture"; vv.tag = vv.descrizione.Replace(" ", "_");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "mm";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "montanti extra"; vv.tag = vv.descrizione.Replace(" ", "_");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "mm";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "trave radice"; vv.tag = vv.descrizione.Replace(" ", "_");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "mm";

                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                // Spaces become underscores and the slash is removed, so the tag becomes
                // "chiodatura_pannellotelaio".
                vv.descrizione = "chiodatura pannello/telaio"; vv.tag = vv.descrizione.Replace(" ", "_").Replace("/", "");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "holdown"; vv.tag = vv.descrizione.Replace(" ", "_").Replace("/", "");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "tie-down"; vv.tag = vv.descrizione.Replace(" ", "_").Replace("/", "");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";

                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                // This tag is set explicitly rather than derived from the description, and it is
                // the same in both the "pf" and "bh" lists, so tag lookups find it for either
                // type.
                vv.descrizione = "barre a scorrim."; vv.tag = "barre_scorrimento";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "angolari a scorrim."; vv.tag = "angolari_scorrimento";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "piastre a scorrim."; vv.tag = "piastre_scorrimento";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "viti a scorrim."; vv.tag = "viti_scorrimento";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "connettori telaio/trave cordolo di solaio"; vv.tag = "connettori_telaio_cordolo";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
            }
            if (tipo.ToLower() == "bh")
            {
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "log"; vv.tag = vv.descrizione.Replace(" ", "_").Replace("/", "");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                vv.UM = "mm";
                List_voci.Add(vv);

                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "travetti aperture"; vv.tag = vv.descrizione.Replace(" ", "_").Replace("/", "");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "mm";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "trave radice"; vv.tag = vv.descrizione.Replace(" ", "_").Replace("/", "");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "mm";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "travi cordolo"; vv.tag = vv.descrizione.Replace(" ", "_");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "mm";

                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "chiodatura log"; vv.tag = vv.descrizione.Replace(" ", "_").Replace("/", "");
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";

                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "barre interne"; vv.tag = "barre_interne";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "barre a scorrim."; vv.tag = "barre_scorrimento";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "angolari a scorrim."; vv.tag = "angolari_scorrimento";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "piastre a scorrim."; vv.tag = "piastre_scorrimento";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "viti a scorrim."; vv.tag = "viti_scorrimento";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";

                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                vv.descrizione = "viti a taglio"; vv.tag = "viti_taglio";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";

                vv = new clcomputo_voce();
                vv.num = List_voci.Count + 1;
                // The tag does not follow the description, so lookups must use "barre_log".
                vv.descrizione = "connettori log/trave cordolo di solaio"; vv.tag = "barre_log";
                vv.List_qta_arr = new List<double[]>();
                vv.qta_tot = 0;
                List_voci.Add(vv);
                vv.UM = "pz";
            }
        }

        /// <summary>
        /// Tries the criteria in fixed priority order: num when positive, then tag when non-empty,
        /// then descrizione. The first list item that matches wins, so a matching num returns its
        /// item even if the tag or description given differs. It returns null when nothing matches.
        /// </summary>
        public clcomputo_voce find_voce(int num, string tag, string descrizione)
        {
            if (num > 0)
            {
                foreach (clcomputo_voce vvx in List_voci)
                {
                    if (vvx.num == num)
                        return vvx;
                }
            }
            if (tag != "")
            {
                foreach (clcomputo_voce vvx in List_voci)
                {
                    if (vvx.tag == tag)
                        return vvx;
                }
            }
            if (descrizione != "")
            {
                foreach (clcomputo_voce vvx in List_voci)
                {
                    if (vvx.descrizione == descrizione)
                        return vvx;
                }
            }
            return null;
        }

        /// <summary>
        /// Works like clcomputo_voce.get_tot with the same bounds fallbacks, and additionally
        /// returns 0 for a null voce.
        /// </summary>
        public double voce_get_tot(clcomputo_voce voce, int pos_tot, int pos_val_rif, double val_rif)
        {
            double somma = 0;
            if (voce == null) return 0;
            if (voce.List_qta_arr.Count == 0) return 0;
            double val = 0;
            if (pos_tot < 0 || pos_tot >= voce.List_qta_arr[0].Length)
                pos_tot = 0;
            if (pos_val_rif >= voce.List_qta_arr[0].Length || val_rif <= 0)
                pos_val_rif = -1;
            foreach (double[] qta_a in voce.List_qta_arr)
            {
                if (pos_val_rif >= 0)
                {
                    val = qta_a[pos_val_rif];
                    if (val != val_rif) continue;
                }
                somma += qta_a[pos_tot];
            }
            return somma;
        }

        public string descrizione = "";
        /// <summary>
        /// Filled by inzializza. Items are looked up by find_voce in list order.
        /// </summary>
        public List<clcomputo_voce> List_voci = new List<clcomputo_voce>();
    }
}
