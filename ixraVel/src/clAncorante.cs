/*
 * Computes characteristic tensile resistances for a rectangular group of concrete anchors: steel
 * (Nrk_s), concrete cone (Nrk_c) and pull-out or bond (Nrk_p), plus partial safety factors.
 * imposta_dati must run first. It stores the geometry, copies bar diameter and steel strengths
 * from the clTirafondo, derives the far edge distances c11/c22 and cmin/smin, and sets heff1 and
 * heff1p. calcola_resistenze then reads those fields and divides the group values by the number of
 * anchors. Most getters read optional overrides from iData and write their results back, so iData
 * is both an input channel and a log of intermediate values. Failures are shown in a message box
 * and give 0 instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace ixraVel
{
    /// <summary>
    /// Binary serialization includes every field not marked otherwise, private ones too, so the
    /// type of trave_ca and the contents of iData must also be serializable for it to succeed.
    /// </summary>
    [Serializable()]
    public class clAncorante
    {public int numero = 1;
        public string nome = "";
        public string produttore = "";
        public string id = ""; // inserito in data 2019_12_04


        public string barra_tipo = "";
        public double barra_d = 0;
        public double[] barra_d_arr = new double[1];
        public double foro_d = 0;

        public int sismic = 1;
        /// <summary>
        /// Fallback concrete state when callers pass an out-of-range option: 0 uses uncracked
        /// values, 1 cracked ones, and 2 the smaller of the two in get_N0Rkc and get_tauRkc, while
        /// get_k2 and get_k3 treat 2 as cracked.
        /// </summary>
        public int cls_condition = 1;
        /// <summary>
        /// Indexes ancorante_tipi (0, 1, 2); the value 2 switches get_kcrN/get_kucrN to their
        /// higher defaults and makes get_gammaInst return 1.
        /// </summary>
        public int ancorante_tipo = 1;
        public string[] ancorante_tipi = new string[] { "post-installed bonded", "post-installed meccanical", "cast-in headed" };

        /// <summary>
        /// Only b and h feed the far edge distances c11 and c22; imposta_dati stores the thickness
        /// in L, which nothing here reads.
        /// </summary>
        private clAstaCA trave_ca = new clAstaCA();
        private double[] P0_anchors = new double[2];

        /// <summary>
        /// Anchor counts along the two directions; imposta_dati raises them to at least 1 before
        /// using them as divisors and in spacing products.
        /// </summary>
        public int n1 = 1;
        public int n2 = 1;


        public double fck = 0;
        public double cmin = 0;   // copriferro minimo
        public double smin = 0;    // distanza minima tra le barre


        // dati di input
        public double c1 = 0, c2 = 0, s1 = 0, s2 = 0, c11 = 0, c22 = 0;
        /// <summary>
        /// Any value above 0 forces get_PsireN to 1.
        /// </summary>
        public int opt_armatura = 0; // fissaggio per un lato dei tirafondi


        // parametri di calcolo come da CNR normativa EN HILTI
        public double scr = 0;     // distanza tra i singoli ancoraggi
        /// <summary>
        /// scr and ccr are overwritten as a side effect each time get_ScrN, get_CcrN or get_AcN
        /// runs.
        /// </summary>
        public double ccr = 0;     // distanza dai bordi dell'elemento in cls



        /// <summary>
        /// String-to-string store created lazily by updateIData or IData_get_value_db; keys ending
        /// in _or, plus kcrN and kucrN, act as user overrides.
        /// </summary>
        public System.Collections.IDictionary iData = null;

        public double heff = 0;
        /// <summary>
        /// heff1 is the effective depth used for the concrete cone, and heff1p the one used for
        /// bond; both start from heff and may be rescaled by get_heff/get_heffp.
        /// </summary>
        public double heff1 = 0;
        public double heff1p = 0;
        public double hnom = 0;
        public double hmin = 0;
        public double hmax = 0;
        public double h = 0;


        /// <summary>
        /// Set only from the clTirafondo passed to imposta_dati; imposta_gM and get_gammaMs cannot
        /// work until then.
        /// </summary>
        private double fuk = 0;
        private double fyk = 0;

        /// <summary>
        /// 0 keeps the larger of the local and displacement factor sets in imposta_gM, 1 keeps only
        /// the local set, 2 only the displacement set.
        /// </summary>
        private int opt_sollecitazioni = 0;

        public double ecc_PryingF = 0;
        /// <summary>
        /// Overwritten by every get_PsiSus call; with zero forces it becomes 1.
        /// </summary>
        public double alfa_sus = 0;
        /// <summary>
        /// When positive, these fields replace the bond strengths computed in
        /// get_tauRkcr/get_tauRkucr.
        /// </summary>
        public double tauRkcr = 0;
        public double tauRkucr = 0;

        public double Nrk_s = 0;
        public double Vrk_cp = 0;
        public double Nrk_c = 0;
        public double Nrk_p = 0;
        public double Tint = 0;

        /// <summary>
        /// Two-element factor arrays filled by imposta_gM; they stay all zero until it succeeds.
        /// </summary>
        private double[] gMs = new double[2];
        private double[] gMc = new double[2];
        private double[] gMc_edge = new double[2];
        private double[] gMsp = new double[2];
        private double[] gMp = new double[2];
        private double gamma_inst = 1;
        /// <summary>
        /// Threshold above which get_PsiSus reduces the sustained-load factor.
        /// </summary>
        private double Psisus0 = 0.6;
        /// <summary>
        /// User installation factor; get_gammaInst raises it to at least 1.
        /// </summary>
        public double gamma_instN_utente = 1;
        public double[] tmax = new double[2];
        public string ETA = "";

        public clAncorante()
        {
        }

        #region "attaching and detaching perfmutation elements to infobolt architecture"

        // compilazione dizionario in nodi PCAD


        public int updateIData(string key, string value)
        {
            try
            {
                // Returns 1 when the pair was stored and 0 for a null or blank key or after an
                // exception.
                if (key == null) return 0;
                // A null value is stored as an empty string, so readers never get null from a
                // present key.
                if (value == null) value = "";

                if (iData == null) iData = new Dictionary<String, String>();

                // Trimming makes " heff" and "heff" the same entry.
                key = key.Trim();
                if (key == "") return 0;

                // An existing key is overwritten, so a value logged again by a later getter
                // replaces the earlier one.
                if (iData.Contains(key) == true) iData[key] = value;
                else iData.Add(key, value);

                return 1;
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio (updateIdata : " + key + ") :\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }


        /// <summary>
        /// Returns -999 for a null, blank or absent key, the converted value otherwise, and 0 after
        /// an exception; callers treat any result &lt;= 0 as "no override", so both sentinels fall
        /// through to defaults.
        /// </summary>
        public double IData_get_value_db(string key)
        {
            try
            {
                double ret = -999d;
                if (key == null) return -999d;
                key = key.Trim();
                if (key == "") return -999d;

                if (iData == null) iData = new Dictionary<String, String>();

                if (iData.Contains(key) == true) ret = clFunctionsGen.func_converti_string_to_db(iData[key].ToString());

                return ret;
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio (getValueIdata):\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }

        #endregion

        #region "param"
        /// <summary>
        /// Example: heff1 = 100 and barra_d = 16 give max(1000, 960) = 1000.
        /// </summary>
        private double c_minV()
        {
            return Math.Max(10 * heff1, 60 * barra_d);
        }
        #endregion


        /// <summary>
        /// imposta_gM in conformità con CNR DT200 R1 /2013 
        /// </summary>
        /// <param name="opt_soll">opt_sollecitazioni</param>
        public int imposta_gM(int opt_soll)
        {

            string msg = "";

            // Only 1 or 2 replace the stored option; any other argument keeps the previous
            // opt_sollecitazioni, which starts at 0.
            if (opt_soll > 0 && opt_soll < 3) opt_sollecitazioni = opt_soll;


            // Returns 0 with a warning and leaves all factor arrays unchanged; the product test
            // also rejects a case where exactly one strength is negative.
            if ((fuk * fyk) <= 0)
            {
                msg = "Impossibile calcolare i coeff. parziali di sicurezza dell'ancoraggio:\ncaratt.resistenza acciaio non assegnate";
                MessageBox.Show(msg, "calcolo gM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;

            }


            double[] gm_loc = { 1, 1 }, gm_spost = { 1, 1 };

            // Example: fuk = 500, fyk = 400 gives a ratio of 1.25, so gm_loc = {max(1.4, 1.5),
            // max(1.25, 1.3125)} = {1.5, 1.3125}.
            gm_loc[0] = Math.Max(1.4, 1.2 * fuk / fyk);    // 1.5 < fuk/fyk < 1.25
            gm_loc[1] = Math.Max(1.25, 1.05 * fuk / fyk);    // 1.5 < fuk/fyk < 1.25

            // For 500/400, fyk/fuk is exactly 0.8, so the else branch runs and gives gm_spost =
            // {1.25, 1.25}.
            if (fuk > 800 || (fyk / fuk) > 0.8)
            {
                gm_spost[0] = 1.5;
                gm_spost[1] = 1.3;
            }
            else
            {
                gm_spost[0] = Math.Max(1.25, 1 * fuk / fyk);    // 1.5 < fuk/fyk < 1.25
                gm_spost[1] = Math.Max(1.25, 1 * fuk / fyk);    // 1.5 < fuk/fyk < 1.25
            }

            gMs = new double[2]; // coefficiente parziale gM barra locale, barra scivolamento
            // With option 0 the example gives gMs = {1.5, 1.3125}.
            gMs[0] = Math.Max(gm_loc[0], gm_spost[0]);
            gMs[1] = Math.Max(gm_loc[1], gm_spost[1]);


            if (opt_sollecitazioni == 1) { gMs[0] = gm_loc[0]; gMs[1] = gm_loc[1]; } // locali
            if (opt_sollecitazioni == 2) { gMs[0] = gm_spost[0]; gMs[1] = gm_spost[1]; } // spostamenti


            gMc_edge = new double[] { 1.5, 1.2 };
            // Concrete factors are fixed at 1.5 and 1.2 times gamma_inst; gMsp and gMp get new
            // arrays with the same values, so changing one does not change the others.
            gMc = new double[] { gMc_edge[0] * gamma_inst, gMc_edge[1] * gamma_inst };

            gMsp = new double[] { gMc[0], gMc[1] };
            gMp = new double[] { gMc[0], gMc[1] };

           

            return 1;
        }

        /// <summary>
        /// imposta_dati
        /// </summary>
        /// <param name="heff_x">heff</param>
        /// <param name="s1_x">s1</param>
        /// <param name="c1_x">c1</param>
        /// <param name="s2_x">s2</param>
        /// <param name="c2_x">c2</param>
        /// <param name="n1_x">n1</param>
        /// <param name="n2_x">n2</param>
        /// <param name="extra_ing_x">extra_ing_x serve per considerare considerare anche eventuali copriferri o diametri di ingombro delle teste di ancoraggio: coprifero/2 + d/2...</param>
        /// <param name="extra_ing_y">extra_ing_y serve per considerare considerare anche eventuali copriferri o diametri di ingombro delle teste di ancoraggio: coprifero/2 + d/2...</param>
        /// <param name="fck_x">fck</param>
        /// <param name="opt_cracked">opt_cracked</param>
        /// <param name="ancorante_tipo_x">0 chimico (default) o 1 meccanico o 2 cast-in (strutture prefabbricate)</param>
        /// <param name="ca_b">base elemento di riferimento in calcestruzzo [cm]</param>
        /// <param name="ca_h">altezza elemento di riferimento in calcestruzzo [cm]</param>
        /// <param name="ca_s">spessore elemento di riferimento in calcestruzzo [cm]</param>
        /// <returns></returns>
        public int imposta_dati(double heff_x, double s1_x, double c1_x, double s2_x, double c2_x, int n1_x, int n2_x, double extra_ing_x, double extra_ing_y, double fck_x, int opt_cracked, int ancorante_tipo_x, double ca_b, double ca_h, double ca_s, clTirafondo tirafondo)
        {
            // Each positive argument replaces its field; zero or negative keeps the previous
            // value, so a caller can pass 0 to leave a value unchanged.
            if (heff_x > 0) heff = heff_x;
            if (s1_x > 0) this.s1 = s1_x;
            if (c1_x > 0) this.c1 = c1_x;
            if (s2_x > 0) this.s2 = s2_x;
            if (c2_x > 0) this.c2 = c2_x;
            if (n1_x > 0) this.n1 = n1_x;
            if (n2_x > 0) this.n2 = n2_x;
            if (fck_x > 0) this.fck = fck_x;
            if (opt_cracked >= 0 && opt_cracked < 3) this.cls_condition = opt_cracked;


            // Any non-negative type is accepted, with no upper bound check.
            if (ancorante_tipo_x >= 0) ancorante_tipo = ancorante_tipo_x;


            // A null tirafondo keeps the previous diameter and steel strengths.
            if (tirafondo != null)
            {
                this.barra_d = tirafondo.d;
                this.fyk = tirafondo.fyk;
                this.fuk = tirafondo.fuk;
            }



            if (ca_b > 0)
            {
                trave_ca.b = ca_b;
            }

            if (ca_h > 0)
            {
                trave_ca.h = ca_h;
            }

            if (ca_s > 0)
            {// in questa implementazione non è importante conoscere lo spessore...
                trave_ca.L = ca_s;
            }


            // The public counts may have been set below 1 directly, so they are clamped again
            // before the spacing products.
            if (n1 < 1) n1 = 1;
            if (n2 < 1) n2 = 1;


            // Example: b = 400, s1 = 150, n1 = 3, extra_ing_x = 20, c1 = 50 gives n1_ing = 320 and
            // c11 = 400 - 320 - 50 = 30; if the anchors do not fit, c11 goes negative and becomes
            // cmin.
            double n1_ing = (s1 * (n1 - 1)) + extra_ing_x;
            double n2_ing = (s2 * (n2 - 1)) + extra_ing_y;
            this.c11 = trave_ca.b - n1_ing - c1;
            this.c22 = trave_ca.h - n2_ing - c2;

            this.cmin = Math.Min(c1, c11);
            this.cmin = Math.Min(cmin, c2);
            this.cmin = Math.Min(cmin, c22);

            // With a single row the spacing across that row does not apply. For example, n1 = 1
            // and n2 = 3 take s2 whatever s1 is. With n1 = n2 = 1, the smaller of s1 and s2 is
            // kept.
            this.smin = Math.Min(s1, s2);
            if (n1 == 1 && n2 > 1) this.smin = s2;
            if (n2 == 1 && n1 > 1) this.smin = s1;



            // Resetting heff1 first makes get_heff compute its critical distance from the new heff
            // instead of the result of an earlier call.
            this.heff1 = heff;
            this.heff1 = get_heff();
            // The bond strengths reached through get_heffp read the heff1p field, so they see the
            // value left from before this assignment unless tauRkcr/tauRkucr are set.
            this.heff1p = get_heffp();


            updateIData("heff", heff.ToString());
            updateIData("heff1", heff1.ToString());
            updateIData("heff_p1", heff1p.ToString());


            updateIData("s1", s1.ToString());
            updateIData("c1", c1.ToString());
            updateIData("s2", s2.ToString());
            updateIData("c2", c2.ToString());
            updateIData("c11", c11.ToString());
            updateIData("c22", c22.ToString());


            return 1;
        }

        /// <summary>
        /// Returns 1 after filling Nrk_s, Nrk_c and Nrk_p (per anchor, rounded to 3 decimals), and
        /// 0 for a null tirafondo or after an exception; imposta_dati must have run so geometry,
        /// heff1 and fck are set.
        /// </summary>
        public int calcola_resistenze(ref clTirafondo tirafondo, clPiastra piastra_base)
        {
            if (tirafondo == null) return 0;

            double ret = 0;

           

            try
            {
                // calcolo resistenza tirafonolo (vite o barra  + rosetta e piastrina metallica)
                tirafondo.calcola_resistenza_tirafondo();

                // The diameter is taken again after the tirafondo has done its own calculation.
                barra_d = tirafondo.d;





                // Group resistances are divided by this count: n1*n2, or the hole count of the
                // plate's first drilling pattern when that pattern has holes.
                int n_forati = n1 * n2;

                if (piastra_base != null)
                {
                    if (piastra_base.Forature.Count > 0)
                    {
                        if (piastra_base.Forature[0].Fori.Count > 0)
                        {
                            n_forati = piastra_base.Forature[0].Fori.Count;
                        }
                    }
                }



                Nrk_s = tirafondo.Nrk_vite;
                updateIData("Nrks", (Math.Round(Nrk_s, 1)).ToString());

                // The -1 arguments select cls_condition, heff1 and fck.
                double n0r_c = get_N0Rkc(-1, -1, -1);
                double s0r_c = get_ScrN();
                // Reference area of a single anchor; for heff1 = 100, CcrN = 300, ScrN = 600 and
                // A0cN = 360000.
                double n0r_c2 = s0r_c * s0r_c;
                updateIData("A0cN", (Math.Round(n0r_c2, 1)).ToString());

                double a_c = get_AcN();
                double psi1 = get_PsiN();
                double psi2 = get_PsireN();
                double psi3 = get_PsiecN(0, 0);
                // The eccentricities are 0, so psi3 is 1, and psi4 is fixed at 1; get_Nrk_c
                // applies eccentric and moment factors later to the per-anchor value.
                double psi4 = 1;

                updateIData("Psi_ecN_0", (Math.Round(psi3, 3)).ToString());
                updateIData("Psi_MN", (Math.Round(psi4, 3)).ToString());

                // Example: N0Rkc = 38500, AcN = 180000, A0cN = 360000, psi1 = 0.76, psi2 = 1 gives
                // 38500 * 0.5 * 0.76 = 14630 for the group.
                Nrk_c = n0r_c * (a_c / n0r_c2) * psi1 * psi2 * psi3 * psi4;
                updateIData("Nrk_c_gruppo", (Math.Round(Nrk_c, 3)).ToString());




                // nrk_c di un singolo
                Nrk_c = Nrk_c / n_forati;

                // Ratio of the per-anchor value to the single-anchor reference; if n0r_c is 0,
                // double division gives infinity or NaN and does not throw.
                double ret2 = Nrk_c / n0r_c;
                updateIData("Rid_c", (Math.Round(ret2, 3)).ToString());


                // tenuta per estrazione della piastra
                Nrk_p = -1;
                // Head or bolt pull-out is evaluated only for anchorage types 0 or 2. It is
                // skipped for type 0 with a mechanical anchor and for type 2 when the washer outer
                // diameter does not exceed the bar diameter. Otherwise Nrk_p keeps -1 unless the
                // bond block below sets it.
                if (!(!(tirafondo.ancoraggio_tipo == 2 || tirafondo.ancoraggio_tipo == 0) || (tirafondo.ancoraggio_tipo == 0 && tirafondo.ancorante_tipo == 1) || (tirafondo.ancoraggio_tipo == 2 && (tirafondo.rosetta.dext <= tirafondo.d))))
                {
                    if (tirafondo.ancoraggio_tipo == 0 && tirafondo.ancorante_tipo == 0)
                    {
                        // Uses the anchor's explosion pull-out value when positive, otherwise its
                        // Nrd scaled by 1000.
                        ret = tirafondo.ancorante_0_Nrkp_espl;
                        if (ret <= 0) ret = tirafondo.ancorante_Nrd * 1000;
                        Nrk_p = ret;
                    }
                    else
                    {
                        // Bearing under the head: the effective diameter is capped at 6H + d.
                        // Example: dext = 40, H = 5, d = 16 gives d_H = min(40, 46) = 40, Ah =
                        // π(1600 - 256)/4 ≈ 1055.6, and with k2 = 7.5 and fck = 25, Nrk_p ≈
                        // 197921.
                        double k2 = get_k2(-1);

                        double d_H = tirafondo.rosetta.dext;
                        d_H = Math.Min(d_H, (6 * tirafondo.rosetta.H + tirafondo.d));
                        double Ah = (((Math.PI * ((d_H * d_H) - (tirafondo.d * tirafondo.d)))) / 4);
                        Nrk_p = k2 * Ah * fck;

                        updateIData("dh", (Math.Round(d_H, 3)).ToString());
                        updateIData("Ahp", (Math.Round(Ah, 3)).ToString());
                        updateIData("Nrkp", (Math.Round(Nrk_p, 3)).ToString());
                    }

                }

                // Logged as 1 by default and replaced only when the bond branch runs.
                updateIData("Rid_p", (1).ToString());
                // Bond branch; it mirrors the cone calculation with ScrNp, ApN and the group and
                // edge factors and replaces any value set above.
                if ((tirafondo.ancoraggio_tipo == 0 && tirafondo.ancorante_tipo == 1))
                {
                    // preparazione ancorante meccanico
                    double scrNp = get_ScrNp();
                    double ccrNp = scrNp / 2;

                    double n0r_p2 = scrNp * scrNp;
                    double a_p = get_ApN();

                    double n0r_p = get_N0Rkp(-1, -1, -1);

                    double psigNp = get_PsigNp();
                    double psisNp = get_PsisNp();
                    double psiecNp = get_PsiecNp(0, 0);


                    Nrk_p = n0r_p * (a_p / n0r_p2) * psigNp * psisNp * psiecNp;
                    updateIData("Nrk_p_gruppo", (Math.Round(Nrk_p, 3)).ToString());

                    // Per-anchor value, divided by the same count as the cone.
                    Nrk_p = Nrk_p / n_forati;

                    double ret3 = Nrk_p / n0r_p;
                    updateIData("Rid_p", (Math.Round(ret3, 3)).ToString());


                }


                // Callers see these rounded values, not the full-precision ones.
                Nrk_c = Math.Round(Nrk_c, 3);
                Nrk_p = Math.Round(Nrk_p, 3);


                return 1;
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }

        #region "resistenza calcestruzzo,  lato sicurezza"
        // assume che si tratti di un gruppo di ancoranti disposti rettangolarmente

        public double get_Nrk_c(double eNx, double eNy, double psiMN)
        {
            // Scales the stored per-anchor Nrk_c (calcola_resistenze must have run) by the
            // eccentricity factor; psiMN below 1 is raised to 1, so it can only increase the
            // result.
            double ret = get_PsiecN(eNx, eNy);

            if (psiMN <= 1) psiMN = 1;

            ret = Nrk_c * ret * psiMN;

            return ret;
        }



        #endregion

        #region "hef1"
        /// <summary>
        /// get_heff - resitutisce l'heff massimo richiesto da un gruppo di ancoranti
        /// </summary>
        /// <returns></returns>
        public double get_heff()
        {
            // When more than two of the four edges are closer than ccrN, heff is rescaled by
            // cmax/ccrN, or for a group by the larger of that and smax/scrN. Example: a single
            // anchor with heff = 100, c1 = c11 = c2 = 80, c22 = 500 gives ccrN = 300, cmax = 80,
            // result 26.67.
            double ret = heff;

            try
            {
                // verifica se ci sono bordi con distanza < ccrN , nel caso conta           

                // restituisce l'heff massimo / heff
                //
                int n_bordi_critici = 0;


                double ccrN = get_CcrN();
                // ccrN is derived from heff1, which holds the unreduced heff while heff1 is being
                // recomputed.
                if (c1 < ccrN) n_bordi_critici++;
                if (c11 < ccrN) n_bordi_critici++;
                if (c2 < ccrN) n_bordi_critici++;
                if (c22 < ccrN) n_bordi_critici++;


                // With two or fewer critical edges, heff is returned unchanged.
                if (n_bordi_critici > 2)
                {
                    double cmax = get_cmax();
                    double nf = n1 * n2;
                    if (nf > 1)
                    {// piu ancoraggi
                        double scrN = get_ScrN();
                        double smax = get_smax();
                        double heff_mult = Math.Max(cmax / ccrN, smax / scrN);
                        ret = heff_mult * heff;

                    }
                    else
                    {// un solo ancorante
                        ret = (heff * cmax) / ccrN;
                    }

                }




                updateIData("heff_1", (Math.Round(ret, 1)).ToString());


            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio  - heff':\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure 0 is returned, and imposta_dati stores it in heff1.
                return 0;
            }

            return ret;
        }

        public double get_heffp()
        {
            // Same rule as get_heff but against ccrNp and scrNp; the multiplier is applied to the
            // raw heff field, and the result is rounded to 3 decimals.
            double ret = heff;


            try
            {
                // verifica se ci sono bordi con distanza < ccrNp , nel caso conta           

                // restituisce l'heff massimo / heff
                //
                int n_bordi_critici = 0;


                double ccrNp = get_CcrNp();
                if (c1 < ccrNp) n_bordi_critici++;
                if (c11 < ccrNp) n_bordi_critici++;
                if (c2 < ccrNp) n_bordi_critici++;
                if (c22 < ccrNp) n_bordi_critici++;


                if (n_bordi_critici > 2)
                {
                    double cmax = get_cmax();
                    double nf = n1 * n2;
                    if (nf > 1)
                    {// piu ancoraggi
                        double scrNp = get_ScrNp();
                        double smax = get_smax();
                        double heff_mult = Math.Max(cmax / ccrNp, smax / scrNp);
                        ret = heff_mult * heff;
                    }
                    else
                    {// un solo ancorante
                        ret = (heff * cmax) / ccrNp;
                    }
                }


                ret = Math.Round(ret, 3);

                updateIData("heff_1p", (Math.Round(ret, 1)).ToString());


            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio  - heffp':\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }


            return ret;
        }

        public double get_cmax()
        {// restituisce la distanza max dagli ancoranti critici dal bordo in cls
            // Returns the largest distance among edges closer than ccrN, or 0 when none is
            // critical; it depends on heff1 through get_CcrN.
            double ret = 0;

            try
            {

                double ccrN = get_CcrN();
                if (c1 < ccrN) ret = Math.Max(ret, c1);
                if (c11 < ccrN) ret = Math.Max(ret, c11);
                if (c2 < ccrN) ret = Math.Max(ret, c2);
                if (c22 < ccrN) ret = Math.Max(ret, c22);


                updateIData("cmax", (Math.Round(ret, 3)).ToString());
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio N0Rck:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }


            return ret;
        }

        public double get_smax()
        {// restituisce l'interasse max degli ancoranti vicini ai bordi critici in cls
            // The c1/c11 edges contribute s1 and the c2/c22 edges contribute s2; the result is 0
            // when no edge is critical.
            double ret = 0;

            try
            {
                double tmp = get_ScrN();
                double ccrN = get_CcrN();
                if (c1 < ccrN) ret = Math.Max(ret, s1);
                if (c11 < ccrN) ret = Math.Max(ret, s1);
                if (c2 < ccrN) ret = Math.Max(ret, s2);
                if (c22 < ccrN) ret = Math.Max(ret, s2);


                updateIData("smax", (Math.Round(ret, 3)).ToString());
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio N0Rck:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }


            return ret;
        }
        #endregion

        #region "N0Rk_c"
        /// <summary>
        /// Negative or out-of-range arguments fall back to cls_condition, heff1 and fck. Example:
        /// cracked k = 7.7, fck = 25, hef = 100 gives 7.7 * 5 * 1000 = 38500.
        /// </summary>
        public double get_N0Rkc(double fck_x, int opt_cracked, double hef_x)
        {
            double ret = 0;
            try
            {
                if (opt_cracked < 0 || opt_cracked > 2) opt_cracked = this.cls_condition;

                if (hef_x <= 0) hef_x = this.heff1;
                if (fck_x <= 0) fck_x = this.fck;

                double kcrN = get_kcrN();
                double kucrN = get_kucrN();

                ret = kucrN;
                if (opt_cracked == 1) ret = kcrN;
                if (opt_cracked == 2) ret = Math.Min(kcrN, kucrN);

                updateIData("k1", (Math.Round(ret, 3)).ToString());



                ret = ret * Math.Sqrt(fck_x) * Math.Pow(hef_x, 1.5);


                updateIData("N0Rkc", (Math.Round(ret, 3)).ToString());


            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio N0Rck:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }


            return ret;
        }

        /// <summary>
        /// With hef_x &lt;= 0 it recomputes get_heffp instead of reading heff1p. The internal
        /// get_PsiSus(0, 0) call sets alfa_sus to 1, so psi_sus is 0.6 + 1 - 1 = 0.6.
        /// </summary>
        public double get_N0Rkp(double fck_x, int opt_cracked, double hef_x)
        {
            double ret = 0;
            try
            {
                if (opt_cracked < 0 || opt_cracked > 2) opt_cracked = this.cls_condition;

                if (hef_x <= 0) hef_x = get_heffp();
                if (fck_x <= 0) fck_x = this.fck;


                double psi_sus = get_PsiSus(0, 0);
                double tauRkc = get_tauRkc(-1, 0);


                ret = psi_sus * tauRkc * Math.PI * barra_d * hef_x;
                ret = Math.Round(ret, 3);

                updateIData("N0Rkp", (Math.Round(ret, 3)).ToString());


            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio N0Rkp:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }


            return ret;
        }

        /// <summary>
        /// 10.5 only for state 0; states 1 and 2 both give 7.5. Both constants are also logged for
        /// display.
        /// </summary>
        public double get_k2(int opt_cracked)
        {
            double ret = 0;
            try
            {
                if (opt_cracked < 0 || opt_cracked > 2) opt_cracked = this.cls_condition;

                ret = 7.5;// cracked
                if (opt_cracked == 0) ret = 10.5;




                updateIData("k2", (Math.Round(ret, 3)).ToString());
                updateIData("k2cr", ("7.5"));
                updateIData("k2ucr", ("10.5"));


            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio k2:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }


            return ret;
        }

        /// <summary>
        /// 11 only for state 0; 1 and 2 give 7.7. The "k3" entry keeps whichever state was
        /// requested last.
        /// </summary>
        public double get_k3(int opt_cracked)
        {
            double ret = 0;
            try
            {
                if (opt_cracked < 0 || opt_cracked > 2) opt_cracked = this.cls_condition;

                ret = 7.7;// cracked
                if (opt_cracked == 0) ret = 11;




                updateIData("k3", (Math.Round(ret, 3)).ToString());
                updateIData("k3cr", ("7.7"));
                updateIData("k3ucr", ("11.0"));


            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio k2:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }


            return ret;
        }
        #endregion

        #region "AcN" // area totale gruppo resistente a trazione ancoraggi in calc. fessurato o meno si assume caso critico
        /// <summary>
        /// Each edge is capped at ccrN and spacings are added. Example: n1 = 2, s1 = 150, c1 = 50,
        /// c11 = 400, ccr = 300 gives x = 50 + 150 + 300 = 500. This also sets the ccr field.
        /// </summary>
        public double get_AcN()
        {
            double ret = 0;

            try
            {
                this.ccr = get_CcrN();
                double c1_lim = Math.Min(c1, ccr);
                double c11_lim = Math.Min(c11, ccr);
                double c2_lim = Math.Min(c2, ccr);
                double c22_lim = Math.Min(c22, ccr);


                double x = (c1_lim + ((n1 - 1) * s1) + c11_lim), y = (c2_lim + ((n2 - 1) * s2) + c22_lim);

                ret = x * y;


                updateIData("AcN", (Math.Round(ret, 1)).ToString());
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio  - AcN:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }


            return ret;
        }

        /// <summary>
        /// Same projected-area rule as get_AcN with half of ScrNp as the edge cap, rounded to 2
        /// decimals.
        /// </summary>
        public double get_ApN()
        {
            double ret = 0;

            try
            {
                double scrNp = get_ScrNp();
                double ccrNp = scrNp / 2;
                double c1_lim = Math.Min(c1, ccrNp);
                double c11_lim = Math.Min(c11, ccrNp);
                double c2_lim = Math.Min(c2, ccrNp);
                double c22_lim = Math.Min(c22, ccrNp);


                double x = (c1_lim + ((n1 - 1) * s1) + c11_lim), y = (c2_lim + ((n2 - 1) * s2) + c22_lim);

                ret = x * y;
                ret = Math.Round(ret, 2);

                updateIData("ApN", (Math.Round(ret, 1)).ToString());
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio  - AcN:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }


            return ret;
        }
        #endregion

        #region "get_kcrN"
        public double get_kcrN()
        {

            try
            {

                // A positive "kcrN" entry wins. The default is written back under the same key, so
                // it then acts as an override even if ancorante_tipo changes later.
                double ret = IData_get_value_db("kcrN");

                if (ret > 0) return ret;


                ret = 7.7;
                if (ancorante_tipo == 2) ret = 8.9;


                updateIData("kcrN", ret.ToString());

                return ret;
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio - kcrN:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }
        #endregion

        #region "get_CcrN"
        /// <summary>
        /// get_CcrN - restituisce la distanza di influenza nel cls dell'ancorante per trazione da condi crn
        /// </summary>
        /// <returns></returns>
        public double get_CcrN()
        {
            try
            {
                // "CcrN_or" overrides the default 3 * heff1; the result is logged under a
                // different key, so it does not become sticky.
                double ret = IData_get_value_db("CcrN_or");

                if (ret <= 0) ret = 3 * heff1;


                updateIData("CcrN", ret.ToString());
                ccr = ret;

                return ret;
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio - CcrN:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }
        #endregion

        #region "get_ScrN"
        public double get_ScrN()
        {

            try
            {
                // "ScrN_or" overrides the default of twice CcrN; for heff1 = 100 that is 600.
                double ret = IData_get_value_db("ScrN_or");

                if (ret <= 0) ret = 2 * get_CcrN();


                updateIData("ScrN", ret.ToString());
                scr = ret;

                return ret;
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio ScrN:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }
        #endregion



        #region "CcrNp"
        /// <summary>
        /// get_CcrNp - restituisce la distanza di influenza nel cls dell'ancorante per scivolamento trave
        /// </summary>
        /// <returns></returns>
        public double get_CcrNp()
        {
            try
            {
                // Half the bond spacing, rounded to 3 decimals.
                double ret = get_ScrNp();

                ret = ret / 2;
                ret = Math.Round(ret, 3);


                updateIData("CcrNp", ret.ToString());

                return ret;
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio CcrNp:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }
        #endregion

        #region "get_ScrNp"
        public double get_ScrNp()
        {

            try
            {
                // Uses psiSus 0.6 and the uncracked bond strength at fck 20. Example: d = 16, tau
                // = 10 gives 7.3 * 16 * √6 ≈ 286.1, under the 3 * heff = 300 cap for heff = 100.
                double psiSus = get_PsiSus(0, 0);
                double tauRkc = get_tauRkc(0, 20);

                double ret = 7.3 * barra_d * Math.Pow(psiSus * tauRkc, 0.5);
                double heff = this.heff;

                ret = Math.Min(ret, 3 * heff);

                ret = Math.Round(ret, 3);


                updateIData("tauRkc 20-25", tauRkc.ToString());
                updateIData("ScrNp", ret.ToString());


                return ret;
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio ScrNp:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }




        #endregion

        #region "get_tauRkc"

        // [N/mm2]
        public double get_tauRkc(int opt_cracked, double fck_x)
        {
            try
            {
                // An out-of-range option falls back to cls_condition; state 2 keeps the smaller of
                // the two strengths.
                if (opt_cracked < 0 || opt_cracked > 2) opt_cracked = this.cls_condition;

                double tauRkcr = get_tauRkcr(fck_x);
                double tauRkucr = get_tauRkucr(fck_x);

                // valore di default = del caso medio
                double ret = Math.Min(tauRkcr, tauRkucr);
                if (opt_cracked == 0) ret = tauRkucr;
                if (opt_cracked == 1) ret = tauRkcr;
                ret = Math.Round(ret, 3);
                updateIData("tauRkc", ret.ToString());

                return ret;
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio - kcrN:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }



        public double get_tauRkcr(double fck_x)
        {
            try
            {


                // A positive tauRkcr field is used as given. Otherwise, with heff1p = 100, fck =
                // 25, d = 16, the result is 7.7 * 50 / (16π) ≈ 7.66.
                double ret = tauRkcr;
                if (ret <= 0)
                {
                    double kk = get_k3(1); // cracked

                    if (fck_x <= 0) fck_x = fck;

                    ret = kk * (Math.Sqrt(heff1p * fck_x)) / (barra_d * Math.PI); // cracked
                }


                ret = Math.Round(ret, 3);

                // With barra_d = 0 the division gives infinity or NaN, so the result is forced to
                // 0.
                if (barra_d == 0) ret = 0;

                updateIData("tauRkcr", ret.ToString());

                return ret;
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio - kcrN:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }

        public double get_tauRkucr(double fck_x)
        {
            try
            {

                if (fck_x <= 0) fck_x = fck;

                // A positive tauRkucr field is used as given; the same inputs as the cracked
                // example give 11 * 50 / (16π) ≈ 10.94.
                double ret = tauRkucr;
                if (ret <= 0)
                {
                    double kk = get_k3(0); // uncracked
                    ret = kk * (Math.Sqrt(heff1p * fck_x)) / (barra_d * Math.PI);
                }


                ret = Math.Round(ret, 3);
                if (barra_d == 0) ret = 0;

                updateIData("tauRkucr", ret.ToString());

                return ret;
            }
            catch (Exception er)
            {
                MessageBox.Show("Errore in fase di calcolo delle resistenze dell'ancoraggio - kcrN:\n" + er.Message, "resistenze ancoraggio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }
        #endregion

        #region "get_kucrN"
        public double get_kucrN()
        {
            // The same sticky-override rule as get_kcrN, with 11 or 12.7 for type 2; there is no
            // try block here.
            double ret = IData_get_value_db("kucrN");

            if (ret > 0) return ret;

            ret = 11;
            if (ancorante_tipo == 2) ret = 12.7;

            updateIData("kucrN", ret.ToString());

            return ret;
        }
        #endregion

        /// <summary>
        /// Example: cmin = 60, CcrN = 300 gives 0.7 + 0.06 = 0.76, capped at 1.
        /// </summary>
        public double get_PsiN()
        {
            //Psi =  0.7 + 0.3*cid,N / ccr,N fino a 1
            double ret = 0.7 + 0.3 * this.cmin / get_CcrN(); // restituice fino ad 1

            ret = Math.Min(1, ret);

            ret = Math.Round(ret, 3);
            updateIData("PsisN", ret.ToString());
            return ret;

        }

        public double get_PsireN()
        {// psi trave armata oppure no
            // Example: heff1 = 80 gives 0.9. Any heff1 of 100 or more, or reinforcement present,
            // gives 1.
            double ret = 0.5 + heff1 / 200;
            ret = Math.Min(1, ret);

            if (heff1 > 100) ret = 1;
            if (opt_armatura > 0)
            {
                ret = 1;
            }


            updateIData("PsireN", ret.ToString());
            return ret;
        }

        public double get_PsiecN(double eNx, double eNy)
        {

            if ((eNx + eNy) == 0) return 1;

            if (eNx < 0) eNx = -eNx;
            if (eNy < 0) eNy = -eNy;
            double ret = 0;
            // Uses ScrN as the divisor. Example: eNx = 60, ScrN = 600 gives 1/(1 + 0.2) ≈ 0.833 in
            // x. A non-positive ScrN returns 0 and logs -999.
            double ccrN = get_ScrN();

            double x_min = Math.Min(1, 1 / (1 + (2 * eNx / ccrN)));
            double y_min = Math.Min(1, 1 / (1 + (2 * eNy / ccrN)));
            ret = x_min * y_min;

            if (ccrN <= 0)
            {
                ret = 0;
                x_min = -999;
                y_min = -999;
            }


            ret = Math.Round(ret, 3);
            updateIData("Psi_ecN_x", (Math.Round(x_min, 3)).ToString());
            updateIData("Psi_ecN_y", (Math.Round(y_min, 3)).ToString());


            return ret;
        }

        public double get_PsiecNp(double eNx, double eNy)
        {

            if ((eNx + eNy) == 0) return 1;

            if (eNx < 0) eNx = -eNx;
            if (eNy < 0) eNy = -eNy;
            double ret = 0;
            // Same eccentricity rule as get_PsiecN with the bond spacing ScrNp.
            double ccrNp = get_ScrNp();

            double x_min = Math.Min(1, 1 / (1 + (2 * eNx / ccrNp)));
            double y_min = Math.Min(1, 1 / (1 + (2 * eNy / ccrNp)));
            ret = x_min * y_min;

            if (ccrNp <= 0)
            {
                ret = 0;
                x_min = -999;
                y_min = -999;
            }


            ret = Math.Round(ret, 3);
            updateIData("Psi_ecNp_x", (Math.Round(x_min, 3)).ToString());
            updateIData("Psi_ecNp_y", (Math.Round(y_min, 3)).ToString());


            return ret;
        }

        public double get_PsiMN(double piastra_b, double piastra_h, double hnx, double hny, double cminx, double cminy, double Fconcr, double Ntir_tot, double Mx, double My)
        {
            double psiM_x = 1, psiM_y = 1;

            if (cminx <= 0) cminx = c2;
            if (cminy <= 0) cminy = c1;

            if (Mx == 0 && My == 0) return 1;


            Ntir_tot = Math.Max(0, Ntir_tot);


            return psiM_x * psiM_y;
        }

        public double get_PsiSus(double Ftot, double Fpp)
        {// alfa_sus restituisce ridotta per maggiori scivolamenti da trave per Nrk_p
            // per carichi sospesi descrivere Psi_sus = Psi_sus0 + 1 - alfa_sus , dove Psi_sus0 in legno = 0.60
            double ret = 1;

            // alfa_sus is the sustained share Fpp/Ftot, set to 1 when Ftot is 0; only a share
            // above Psisus0 lowers the factor. Example: Fpp = 80, Ftot = 100 gives 0.6 + 1 - 0.8 =
            // 0.8; a share of 0.6 or less keeps 1.
            Ftot = Math.Abs(Ftot);
            Fpp = Math.Abs(Fpp);
            if (Ftot != 0)
            {
                this.alfa_sus = Fpp / Ftot; // formula di manuale pagina 362
            }
            if (Ftot == 0)
            {
                this.alfa_sus = 1;
            }

            // ecco la nostra formula
            if (alfa_sus > this.Psisus0)
            {// caso favorevole o comunque di pp prevalente rispetto
                ret = (Psisus0 + 1 - alfa_sus);
            }

            ret = Math.Round(ret, 3);

            updateIData("alfaSus", alfa_sus.ToString());
            updateIData("PsiSus", ret.ToString());

            return ret;
        }

        /// <summary>
        /// get_Psi0gNp - calcola il coefficiente di riduzione del gruppo di tiranti
        /// </summary>
        /// <param name="n">numero tiranti</param>
        /// <returns></returns>
        public double get_Psi0gNp(int n)
        {
            // n <= 0 falls back to n1*n2, then to 1; a single anchor returns 1.
            if (n <= 0) n = n1 * n2;
            if (n <= 0) n = 1;



            double psi0g = 1;
            // se n == 1
            if (n > 1)
            {

                double tauRkc1 = get_tauRkc(0, 20);
                double tauRkc = get_tauRkc(-1, -1);

                if (tauRkc > 0)
                {
                    // The group factor is √n - (√n - 1)·(τ20,ucr/τ)^1.5, with a floor of 1.
                    // Example: n = 4 and a ratio of 0.8 give 2 - 0.7155 = 1.285.
                    psi0g = Math.Pow(tauRkc1 / tauRkc, 1.5);

                    psi0g = (Math.Sqrt(n) - 1) * psi0g;
                    psi0g = Math.Sqrt(n) - psi0g;
                    psi0g = Math.Max(1, psi0g);

                    psi0g = Math.Round(psi0g, 3);
                }
            }


            updateIData("Psi0gNp", psi0g.ToString());
            return psi0g;
        }

        public double get_PsigNp()
        {
            int n = n1 * n2;
            if (n <= 0) n = 1;



            double psigNp = 1;
            // se n == 1
            if (n > 1)
            {

                double ret = get_Psi0gNp(n);

                // The spacing is s1 for a single row along x, s2 for a single row along y, and
                // their mean for a grid.
                double ss = 0;
                if (n1 > 1) ss = s1;
                if (n2 > 1 && n1 < 2) ss = s2;
                if (n2 > 1 && n1 > 1) ss = (s1 + s2) / 2;


                double scrNp = get_ScrNp();

                if (scrNp > 0)
                {
                    // The result is ψ0 - √(ss/scrNp)·(ψ0 - 1), with a floor of 1. Example: ψ0 =
                    // 1.285, ss = 150, scrNp = 286.1 gives 1.285 - 0.724·0.285 ≈ 1.079.
                    psigNp = ret - 1;
                    psigNp = Math.Pow(ss / scrNp, 0.5) * psigNp;
                    psigNp = ret - psigNp;
                    psigNp = Math.Max(1, psigNp);

                    psigNp = Math.Round(psigNp, 3);
                }
            }


            updateIData("PsigNp", psigNp.ToString());
            return psigNp;
        }

        public double get_PsisNp()
        {
            //EN 1992-4:2018- 3.2.2 (11.17) : Psi_s,Np = 0,7 + 0.3 * cmin / ccr,Np
            double ccrNp = get_CcrNp();
            // A non-positive ccrNp gives 0 instead of a division result; otherwise the factor is
            // capped at 1.
            double ret = 0.7 + 0.3 * cmin / ccrNp;
            if (ccrNp <= 0) ret = 0;
            ret = Math.Min(1, ret);

            ret = Math.Round(ret, 3);


            updateIData("PsisNp", ret.ToString());
            return ret;
        }

        // Psi_HNp
        public double get_PsisHsp()
        {
            double ha = 2 * heff;
            if (hmin > 0) ha = hmin;

            double psiH_hr = Math.Pow(h / ha, 0.0);
            double psiH_c1 = Math.Pow((heff + (1.5 * c1)) / ha, 0.0);

            double ret = Math.Min(psiH_hr, psiH_c1);
            ret = Math.Min(2, ret);

            ret = Math.Round(ret, 3);
            updateIData("PsiHsp", ret.ToString());

            return ret;
        }

        /// <summary>
        /// get_gammaMs  - calcola il coefifciente parziale di sicurezza fyk/fuk di CNR DT200 assumendo 
        /// il metodo B
        /// </summary>
        /// <param name="opt_carico">opt_carico == 1, fuk/fyk -- opt_carico == 0, 1.2 * fuk/fyk</param>
        /// <returns></returns>
        public double get_gammaMs(int opt_carico)
        {
            // Returns 0 when fyk is unset. An out-of-range option becomes 0.
            if (fyk <= 0) return 0;

            double div = fuk / fyk;


            if (opt_carico > 1 || opt_carico < 0) opt_carico = 0;

            double[] max = { 1.2, 1.05 };
            double[] min = { 1.4, 1.25 };
            double[] sx = { 1.5, 1.3 };

            double ret = Math.Max(max[opt_carico] * div, sx[opt_carico]);
            // The two conditions are complements, so one of these two assignments always sets the
            // result. Example: fuk = 500, fyk = 400 gives 1.5 for option 0 and max(1.25, 1.25) =
            // 1.25 for option 1.
            if (1 / div <= 0.8 && fuk <= 800) ret = Math.Max(min[opt_carico], (opt_carico == 0 ? max[0] : 1) * fuk / fyk);
            if (fuk > 800 || 1 / div > 0.8) ret = sx[opt_carico];


            ret = Math.Round(ret, 2);

            updateIData("gammaMs", ret.ToString());

            return ret;
        }


        public double get_gammaMc(int opt_carico, int sisma, int trazione)
        {
            // gM_instNs is only logged through get_gammaInst. opt_carico must be 0 or 1, since
            // other values index outside the array. The result is written to the same "gammaMs"
            // key as get_gammaMs, so the last call wins.
            double gM_instNs = get_gammaInst(trazione);



            double[] max = { 1.5, 1.2 };



            double ret = max[opt_carico];

            ret = Math.Round(ret, 2);

            updateIData("gammaMs", ret.ToString());

            return ret;
        }


        /// <summary>
        /// get_gammaC - per compressione semplice 1.5,1.2
        /// </summary>
        /// <param name="opt_carico"></param>
        /// <returns></returns>
        public double get_gammaC(int opt_carico)
        {
            // Out-of-range options become 0, which gives 1.5; option 1 gives 1.2.
            if (opt_carico > 1 || opt_carico < 0) opt_carico = 0;



            double ret = 1.5; //eurocod
            if (opt_carico == 1) ret = 1.2; // standard





            updateIData("gammaC", ret.ToString());
            return ret;
        }


        public double get_gammaInst(int trazione)
        {// inutilizzabile gammaInst deve calcolarsi separatamente in base a forze di trazione applicate

            //vedi pagg 346 cap. 11.5 HILTI
            double ret = 1;


            // Only tension (trazione == 1) on non-cast-in anchors uses the user factor, raised to
            // at least 1; every other case returns 1.
            if (trazione == 1 && ancorante_tipo < 2) ret = Math.Max(1, gamma_instN_utente);


            updateIData("gammaInst", ret.ToString());

            return ret;
        }

        #region "hole_clearence"
        public double get_hole_clearence(double d) // per il foro
        {
            // A non-positive d uses barra_d. The clearance is 1 up to 9, 2 above 9 and 3 from 27
            // up, so d = 16 gives 18 and d = 27 gives 30.
            if (d <= 0) d = barra_d;

            double ret = 1;
            if (d > 9) ret = 2;
            if (d >= 27) ret = 3;

            return (d + ret);
        }
        #endregion
    }

}
