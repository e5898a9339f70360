/*
 * Runs per-segment checks on a wall over the rows of Arr_Lx. It writes the results to a
 * ribaltamento_pressoflessione XML node under xVerifiche, to the ListVer_ribaltamento and
 * ListVer_pf tables, and to the status_verifica_* fields. verifica_ribaltamento_XLAM hands tipo 0
 * and 1 to other methods. For any other tipo it compares a scaled Ni/Nf demand per segment against
 * a resistance built from Nrk_thd. verifica_pressoflessione_LH compares a compressive stress per
 * segment against fc90k scaled by kmod/gamma and kc_A, and adds a moment ratio for segments
 * holding fewer than two Maschiature entries. Both methods fold their lowest margins into
 * status_verifica_gen with Math.Min, so it keeps any lower value it already held.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using ixraVel.Properties;
using System.Xml;




namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        /// <summary>
        /// Dispatcher plus the Nrk_thd-based check; the tipo tests must come first because the
        /// branches below overwrite the shared status fields.
        /// </summary>
        public void verifica_ribaltamento_XLAM(ref clParCalcolo ParamCalcolo)
        {

            if (tipo == 0)
            {
                verifica_ribaltamento_pressoflessione(ref ParamCalcolo);
                return;
            }
            if (tipo == 1)
            {
                verifica_pressoflessione_LH(ref ParamCalcolo);
                return;
            }

            // Reached only when tipo is neither 0 nor 1.
            int flag, m1;
            double kmod, gamma, cver_combinazione, Nsd;
            // 999 is the "no critical value" sentinel; every margin below is capped at it, so an
            // untouched 999 means nothing governed.
            double marg_ribalt = 999;
            status_verifica_ribaltamento = 999;
            status_verifica_pressoflessione = 999;

            // A non-positive sovrares_rib_min falls back to 1.30; it becomes gM_fatt, the
            // multiplier applied to every demand Nsd.
            if (sovrares_rib_min <= 0) sovrares_rib_min = 1.30;

            // Returns before the XML node exists, leaving both status fields at 999.
            if (num_archivio_std == -2) return;          

            double cver_min_generale = 999;
            string msg = "";            


            double Nrd_z = 0;                        //resistenza a strappo

                      
            XmlNode xStep;
            XmlNode xComb, xTratto;

            // The step node is reused when present; cl_serv, norma and UM are written only when it
            // is first created, so on reuse they keep earlier values.
            xStep = xVerifiche.SelectSingleNode("ribaltamento_pressoflessione");
            if (xStep == null)
            {
                xStep = xVerifiche.OwnerDocument.CreateElement("ribaltamento_pressoflessione");
                xVerifiche.AppendChild((XmlNode)xStep);
                ((XmlElement)xStep).SetAttribute("cl_serv", this.classe_servizio.ToString());
                ((XmlElement)xStep).SetAttribute("norma", NOrme[Norma]);
                ((XmlElement)xStep).SetAttribute("UM", "kN");
            }
            // Clears the child nodes from an earlier run so combinazione and tratto nodes are
            // rebuilt from scratch.
            xStep.InnerText = "";

            try
            {
                Norma = ParamCalcolo.Norma;
                double Ni_x, Nf_x;
                int nt = XLam.ListTratti.Count;
                int ntr = Arr_Lx.GetLength(0);

                // Entry 0 is the per-segment envelope (lowest margin over all combinations); each
                // later entry is one combination's table, in processing order.
                ListVer_ribaltamento = new List<double[,]>();
                double[,] ver = new double[ntr, 10];
                double[,] ver_gen = new double[ntr, 11];
                ListVer_ribaltamento.Add(ver_gen);
                double rapporto;
                double gM_fatt = sovrares_rib_min;
                int nsoll_riba = 0;
                // With stampe_import_tipo 4 the combined actions are used as they are instead of
                // the per-maschio split.
                List<clSollecitazione> sollecitazioni_maschiX = this.parete_XLAM_get_list_sollecitazioni_x_maschi(this.Sollecitazioni_combinate, 0);
                if (frmMain.Progetto.stampe_import_tipo == 4) sollecitazioni_maschiX = this.Sollecitazioni_combinate;
                // A null list exits from inside the try, so the code after the catch does not run;
                // zeroed statuses and sovrares_rib_min flag the wall as failed.
                if (sollecitazioni_maschiX == null)
                {
                    this.status_verifica_ribaltamento = 0;
                    this.status_verifica_gen = 0;
                    this.status_verifica_connessioni_pannelli_xlam = 0;
                    marg_ribalt = 0;
                    this.sovrares_rib_min = 0;
                    msg = "Impossibile calcolare le sollecitazioni per singoli maschi della parete " + this.numero.ToString();
                    msg += ":\n lunghezza netta della parete = 0";
                    MessageBox.Show(msg, "calcolo sollecitazioni parete",
                                   MessageBoxButtons.OK,
                                   System.Windows.Forms.MessageBoxIcon.Error);
                    xml_add_msg_marked(msg, "calcolo_soll", "calcolo sollecitazioni pareti", "controlli", true);
                    xml_add_msg_marked(msg, "calcolo_soll", "calcolo sollecitazioni pareti", "verifica", true);
                    ((XmlElement)xStep).SetAttribute("csic_min", Math.Round(marg_ribalt, 3).ToString());
                    ((XmlElement)xStep).SetAttribute("csic_min_pf", Math.Round(cver_min_generale, 3).ToString());
                    ((XmlElement)xStep).SetAttribute("sovrares_rib_min", Math.Round(this.sovrares_rib_min, 3).ToString());
                    return;
                }
                ntr = Arr_Lx.GetLength(0);
                double[] rbh_arr = new double[ntr];

                for (m1 = 0; m1 < ntr; m1++)
                {
                    // Segments whose ratio of column 0 to column 2 of Arr_Lx is below rbh_min get
                    // rbh_min as a demand factor, others get 1; e.g. 600/2400 = 0.25 with rbh_min
                    // 0.5 gives factor 0.5.
                    rapporto = Arr_Lx[m1, 0] / Arr_Lx[m1, 2];
                    rbh_arr[m1] = 1;
                    if (rapporto < rbh_min) rbh_arr[m1] = rbh_min;
                }
                foreach (clSollecitazione sollecitazione in sollecitazioni_maschiX)
                {
                    flag = 1;
                    nsoll_riba++;

                    // For combinations of tipo 1, a positive gM_sism_2018 replaces the gamma
                    // returned by gammaM.
                    gamma = clFunctionsGen.gammaM(Norma, "", colonna2018, sollecitazione.tipo, gM_sism_2018, 1);
                    if (gM_sism_2018 > 0 && sollecitazione.tipo == 1) gamma = gM_sism_2018;

                    kmod = this.kmod(0, classe_servizio, sollecitazione.idurata_carico_min);
                    // Because the step was cleared, this finds a node only when two combinations
                    // share the same numero; they then write into the same element.
                    xComb = xStep.SelectSingleNode("combinazione[@numero='" + sollecitazione.numero.ToString() + "']");

                    // kmod/gamma scales the characteristic value; e.g. kmod 0.9 and gamma 1.5 give
                    // 0.6.
                    double CVer_estrazione = kmod / gamma;

                    if (CVer_estrazione == 0) MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + this.numero.ToString() + " - combinazione " + sollecitazione.numero.ToString() + ")");
                    if (xComb == null)
                    {
                        xComb = xVerifiche.OwnerDocument.CreateElement("combinazione");
                        xStep.AppendChild((XmlNode)xComb);
                        ((XmlElement)xComb).SetAttribute("numero", sollecitazione.numero.ToString());
                        ((XmlElement)xComb).SetAttribute("tag", sollecitazione.tag.ToString());
                        ((XmlElement)xComb).SetAttribute("idurata_carico_min", sollecitazione.idurata_carico_min.ToString());
                        ((XmlElement)xComb).SetAttribute("tipo", sollecitazione.tipo.ToString());
                    }


                    // Takes the smaller of the scaled Nrk_thd[0] and Nrk_thd[1]; e.g. {20, 15}
                    // with 0.6 gives min(12, 15) = 12.
                    Nrd_z = Math.Min(Nrk_thd[0] * CVer_estrazione, Nrk_thd[1]);
                    // If that minimum is 0, the nonzero one is used instead; e.g. {20, 0} gives
                    // max(12, 0) = 12.
                    if (Nrd_z == 0) Nrd_z = Math.Max(Nrk_thd[0] * CVer_estrazione, Nrk_thd[1]);
                    // With a tie-down plate present and no Nrk_thd[1], only the scaled Nrk_thd[0]
                    // counts.
                    if (piastra_tiedown.esiste == 1 && Nrk_thd[1] == 0) Nrd_z = Nrk_thd[0] * CVer_estrazione;

                    if (CVer_estrazione == 0) MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + this.numero.ToString() + " - combinazione " + sollecitazione.numero.ToString() + ")");
                    // A fresh table per combination, so ListVer_ribaltamento[k] matches the k-th
                    // combination processed.
                    ver = new double[ntr, 10];
                    ListVer_ribaltamento.Add(ver);


                    for (m1 = 0; m1 < ntr; m1++)
                    {

                        Ni_x = sollecitazione.Ni[m1];
                        Nf_x = sollecitazione.Nf[m1];
                        // Demand is the larger of Ni and Nf, times gM_fatt.
                        Nsd = gM_fatt * Math.Max(Ni_x, Nf_x);
                        // Net effect with 148: positive values above 1000 end unchanged, smaller
                        // ones are multiplied by 1000, negatives become 0. E.g. with Ni 2, Nf 5
                        // and gM_fatt 1.3, Nsd = 6.5, which becomes 6500. With stampe_import_tipo
                        // 4 every value is divided and then multiplied back.
                        if (Nsd > 1000 || frmMain.Progetto.stampe_import_tipo == 4) Nsd /= 1000;


                        Nsd = 1000 * Math.Max(0, Nsd);

                        Nsd *= rbh_arr[m1];
                        // The segment node is keyed by its index m1 under the current combinazione
                        // node.
                        xTratto = xComb.SelectSingleNode("tratto[@numero='" + m1.ToString() + "']");

                        if (xTratto == null)
                        {
                            xTratto = xVerifiche.OwnerDocument.CreateElement("tratto");
                            xComb.AppendChild((XmlNode)xTratto);
                            ((XmlElement)xTratto).SetAttribute("numero", m1.ToString());
                        }
                        ((XmlElement)xTratto).SetAttribute("Nrd", Math.Round(Nrd_z, 3).ToString());
                        ((XmlElement)xTratto).SetAttribute("Nsd", Math.Round(Nsd, 3).ToString());

                        // Ratio of resistance to demand, capped at 999; a zero Nsd would divide to
                        // infinity, so 163 pins it to 999.
                        cver_combinazione = Math.Min(999, Nrd_z / Math.Abs(Nsd));
                        if (Nsd == 0) cver_combinazione = 999;





                        // Columns 3 and 7–9 are never filled and stay 0.
                        ver[m1, 0] = cver_combinazione;
                        ver[m1, 1] = Math.Round(Nrd_z, 3);
                        ver[m1, 2] = Math.Round(Nsd, 3);
                        ver[m1, 4] = sollecitazione.numero;
                        ver[m1, 5] = kmod;
                        ver[m1, 6] = gamma;


                        // The first combination seeds the envelope row; later ones replace it only
                        // when their margin is lower. Columns 1 and 2 are divided by 1000 here.
                        if (nsoll_riba == 1)
                        {
                            ListVer_ribaltamento[0][m1, 0] = cver_combinazione;
                            ListVer_ribaltamento[0][m1, 1] = ver[m1, 1] / 1000.0;
                            ListVer_ribaltamento[0][m1, 2] = ver[m1, 2] / 1000.0;
                            ListVer_ribaltamento[0][m1, 3] = ver[m1, 3];
                            ListVer_ribaltamento[0][m1, 4] = sollecitazione.numero;
                            ListVer_ribaltamento[0][m1, 5] = ver[m1, 5];
                            ListVer_ribaltamento[0][m1, 6] = ver[m1, 6];
                        }
                        else if (cver_combinazione < ListVer_ribaltamento[0][m1, 0])
                        {
                            ListVer_ribaltamento[0][m1, 0] = cver_combinazione;
                            ListVer_ribaltamento[0][m1, 1] = ver[m1, 1] / 1000.0;
                            ListVer_ribaltamento[0][m1, 2] = ver[m1, 2] / 1000.0;
                            ListVer_ribaltamento[0][m1, 3] = ver[m1, 3];
                            ListVer_ribaltamento[0][m1, 4] = sollecitazione.numero;
                            ListVer_ribaltamento[0][m1, 5] = ver[m1, 5];
                            ListVer_ribaltamento[0][m1, 6] = ver[m1, 6];
                        }


                        // Running minimum; at 239 it is replaced by marg_ribalt, which tracks the
                        // same minimum.
                        this.status_verifica_ribaltamento = Math.Min(this.status_verifica_ribaltamento, cver_combinazione);
                        ((XmlElement)xTratto).SetAttribute("csic", Math.Round(cver_combinazione, 3).ToString());
                        // A margin below 1 marks the segment ko and, through flag, the whole
                        // combination.
                        if (cver_combinazione < 1)
                        {
                            ((XmlElement)xTratto).SetAttribute("status", "ko");
                            flag = 0;
                        }
                        else
                        {
                            ((XmlElement)xTratto).SetAttribute("status", "ok");
                        }



                        if (cver_combinazione < marg_ribalt)
                        {
                            marg_ribalt = cver_combinazione;
                        }


                    }

                    if (flag == 1)
                    {
                        ((XmlElement)xComb).SetAttribute("status", "ok");
                    }
                    else
                    {
                        ((XmlElement)xComb).SetAttribute("status", "ko");
                    }
                }
            }
            catch (Exception ex)
            {
                // After the message, execution continues to 239, so the minima gathered before the
                // error are still stored and written.
                MessageBox.Show("Errore in fase di verifica a ribaltamento della parete n." + this.numero.ToString() + " - piano " + this.piano.ToString() + " :\n\n" + ex.Message, "verifica ribaltamento",
                                MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
            }


            this.status_verifica_ribaltamento = marg_ribalt;
            // Math.Min keeps any lower value status_verifica_gen held before this call.
            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_ribaltamento);




            ((XmlElement)xStep).SetAttribute("csic_min", Math.Round(marg_ribalt, 3).ToString());
            ((XmlElement)xStep).SetAttribute("csic_min_pf", Math.Round(cver_min_generale, 3).ToString());
            ((XmlElement)xStep).SetAttribute("sovrares_rib_min", Math.Round(this.sovrares_rib_min, 3).ToString());
        }
        /// <summary>
        /// Compressive-stress check per segment for every combination in Sollecitazioni_combinate,
        /// plus a moment check where a segment holds fewer than two Maschiature entries.
        /// </summary>
        public void verifica_pressoflessione_LH(ref clParCalcolo ParamCalcolo)
        {
            int flag, flag_gen;
            double kmod, gamma, cver_combinazione, Nsd;
            double marg_ribalt = 999;
            status_verifica_ribaltamento = 999;
            status_verifica_pressoflessione = 999;

            // -1 is written to the sovrares_rib_min attribute at the end.
            sovrares_rib_min = -1;//non utilizzato

            // Returns before any XML is touched, leaving both status fields at 999.
            if (num_archivio_std == -2) return;
           

            double cver_min_generale = 999;
            double Nrd_z = 0;

            double f_m_rid = trave.legno.fc90k;//resistenza a compressione ortogonale
            double fc90k_calc = 0;


            // Held as double so the division at 354 is not an integer division.
            double numero_log = loghouse.Maschiature.Count;
            XmlNode xStep;
            XmlNode xComb, xTratto;

            xStep = xVerifiche.SelectSingleNode("ribaltamento_pressoflessione");
            if (xStep == null)
            {
                xStep = xVerifiche.OwnerDocument.CreateElement("ribaltamento_pressoflessione");
                xVerifiche.AppendChild((XmlNode)xStep);
                ((XmlElement)xStep).SetAttribute("cl_serv", this.classe_servizio.ToString());
                ((XmlElement)xStep).SetAttribute("norma", NOrme[Norma]);
                ((XmlElement)xStep).SetAttribute("UM", "kN");
            }
            xStep.InnerText = "";
            flag_gen = 1;
            ListVer_ribaltamento = new List<double[,]>();
            // Fourteen columns of moment-check data per segment; the table reaches
            // ListVer_ribaltamento only through 521.
            double[,] ver = new double[this.Arr_Lx.GetLength(0), 14];
            try
            {
               
                flag_gen = 1;
                int m1_ribalt = -1;
                int nsoll_press_flessione = -1;
                int ncomb_ribalt = -1;
                int ncomb_press_flessione = -1;
                int ntr = Arr_Lx.GetLength(0);

                Norma = ParamCalcolo.Norma;


                // ListVer_pf[0] is the per-segment envelope and each later entry is one
                // combination's table.
                ListVer_pf = new List<double[,]>();
                double[,] ver1 = new double[Arr_Lx.GetLength(0), 10];
                double[,] ver_gen = new double[Arr_Lx.GetLength(0), 11];
                ListVer_pf.Add(ver_gen);

               
                int nsoll = 0;
                // kc_A is capped at 1, forced to 1 when instab_opt is 0, and lowered to
                // EAD_beff_rid when both EAD options are positive; e.g. kc 0.85 and EAD_beff_rid
                // 0.7 give 0.7.
                double kc_A = Math.Min(1.0, this.loghouse.Instab_data_0.kc);
                if (this.loghouse.instab_opt == 0) kc_A = 1;
                if (ParamCalcolo.EAD_beff_rid > 0 && ParamCalcolo.opt_BH_EAD > 0) kc_A = Math.Min(kc_A, ParamCalcolo.EAD_beff_rid);



                foreach (clSollecitazione sollecitazione in Sollecitazioni_combinate)
                {
                    flag = 1;
                    nsoll++;

                    gamma = clFunctionsGen.gammaM(Norma, "", colonna2018, sollecitazione.tipo, gM_sism_2018, 0);
                    if (gM_sism_2018 > 0 && sollecitazione.tipo == 1) gamma = gM_sism_2018;

                    kmod = this.kmod(0, classe_servizio, sollecitazione.idurata_carico_min);
                    xComb = xStep.SelectSingleNode("combinazione[@numero='" + sollecitazione.numero.ToString() + "']");
                    // Design value of fc90k; e.g. 2.5 × 0.8 / 1.3 ≈ 1.538.
                    fc90k_calc = f_m_rid * kmod / gamma;
                    if (kmod == 0) MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + this.numero.ToString() + " - combinazione " + sollecitazione.numero.ToString() + ")");
                    if (xComb == null)
                    {
                        xComb = xVerifiche.OwnerDocument.CreateElement("combinazione");
                        xStep.AppendChild((XmlNode)xComb);
                        ((XmlElement)xComb).SetAttribute("numero", sollecitazione.numero.ToString());
                        ((XmlElement)xComb).SetAttribute("tag", sollecitazione.tag.ToString());
                        ((XmlElement)xComb).SetAttribute("idurata_carico_min", sollecitazione.idurata_carico_min.ToString());
                        ((XmlElement)xComb).SetAttribute("tipo", sollecitazione.tipo.ToString());
                        ((XmlElement)xComb).SetAttribute("umN", "kN");
                    }

                    ver1 = new double[ntr, 10];
                    ListVer_pf.Add(ver1);

                    int[] numeri_log = new int[ntr];
                    double Vy, V_sp, delta, F;
                    int numero_log_ap, nlog_tratto;

                    Vy = sollecitazione.V[0];
                    V_sp = 0;
                    // For combinations with tipo above 0 and the option set, the magnitude of Vy
                    // is raised to at least |V_sism_parallelo_tot[2]|, keeping its sign; e.g. Vy
                    // −3 and V_sp 5 give −5. Klat 0 cancels this.
                    if ((this.verifica_sisma_parallelo_opt == 1) && sollecitazione.tipo > 0)
                    {
                        V_sp = Math.Abs(this.V_sism_parallelo_tot[2]);
                        if (this.Klat == 0) V_sp = 0;
                        if (V_sp > 0) Vy = Math.Sign(Vy) * Math.Max(V_sp, Math.Abs(Vy));
                    }


                    if (numero_log == 0) Vy = 0;

                    // Share of Vy for each Maschiature entry; with no entries both Vy and delta
                    // are 0, which avoids dividing by zero.
                    delta = numero_log == 0 ? 0 : Vy / numero_log;

                    int z;

                    double dL_T = 0;
                    double dL_b = 0;

                    for (z = 0; z < ntr; z++)
                    {


                        cver_combinazione = 999;
                        double cver_ribaltamento = 999;





                        // The interval [L, Lx] built from columns 1 and 0 selects Maschiature
                        // entries. Column 0 alone is the length used for area and modulus, and
                        // column 2 is the lever arm hs.
                        double L = Arr_Lx[z, 1];
                        double Lx = Arr_Lx[z, 1] + Arr_Lx[z, 0];
                        double dLx = Arr_Lx[z, 0];
                        double hs = Arr_Lx[z, 2];

                        xTratto = xComb.SelectSingleNode("tratto[@numero='" + z.ToString() + "']");
                        if (xTratto == null)
                        {
                            xTratto = xVerifiche.OwnerDocument.CreateElement("tratto");
                            xComb.AppendChild((XmlNode)xTratto);
                            ((XmlElement)xTratto).SetAttribute("numero", z.ToString());
                        }


                        // Counts entries whose first value lies in [L, Lx], bounds included, so an
                        // entry on a shared boundary counts for both segments. A negative value is
                        // replaced by the field b, and Nrd_z is only a scratch variable here.
                        foreach (double[] maschiatura in loghouse.Maschiature)
                        {
                            Nrd_z = maschiatura[0];
                            if (Nrd_z < 0) Nrd_z = b;
                            if (Nrd_z >= L && Nrd_z <= Lx)
                            {
                                numeri_log[z]++;
                            }
                        }

                        nlog_tratto = numeri_log[z];
                        // Horizontal force assigned to this segment: delta times its entry count.
                        F = delta * numeri_log[z];

                        double Nsd_wallX = Nsd = sollecitazione.N[z];
                        double e = sollecitazione.e[z];

                        double erot = Math.Sign(e);


                        dL_T = 0;
                        dL_b = 0;


                        // The first segment takes dL[0] and moves e toward zero by half of it.
                        if (z == 0)
                        {
                            dL_T = loghouse.dL[0];
                            dL_b = dL_T / 2;

                            if (e != 0)
                            {
                                e -= Math.Sign(e) * dL_b;
                            }

                        }

                        //x = L+dLx
                        if (z == ntr - 1)
                        {
                            dL_T += loghouse.dL[1];
                            dL_b -= dL_T / 2;

                            if (e != 0)
                            {
                                e -= Math.Sign(e) * dL_b;
                            }

                        }
                        // The extra lengths widen the section before A and W are computed.
                        dLx += dL_T;

                        // Rectangular area and section modulus; e.g. b 100 and dLx 1000 give A =
                        // 100000 and W ≈ 16.67e6.
                        double A = dLx * loghouse.trave.b;
                        double W = loghouse.trave.b * Math.Pow(dLx, 2) / 6;

                        // erot is the sign of N; N = 0 is treated as positive.
                        erot = Math.Sign(Nsd);
                        if (Nsd == 0) erot = 1;
                        double Veff = (Math.Abs(F) * hs) / dLx;
                        // |e| is capped at dLx/6; e.g. dLx 1200 gives at most 200.
                        if (Math.Abs(e) > dLx / 6) e = Math.Sign(e) * dLx / 6;
                        double num = (erot * Math.Abs(Nsd_wallX * e)) + 0 * erot * Veff;
                        // -N/A plus erot times |N·e|/W; e.g. N −50000, A 100000, e 100 and W
                        // 16.67e6 give 0.5 − 0.3 = 0.2. Negative results are clamped to 0 next.
                        double sigma_c_90_eff = -Nsd_wallX / A + erot * ((num) / W);

                        sigma_c_90_eff = Math.Max(sigma_c_90_eff, 0);

                        // With dLx positive and e already capped at dLx/6, every positive e takes
                        // this branch. The stress is then spread over dLx − 2e; e.g. dLx 1000 and
                        // e 100 give 800, so A = 80000.
                        if (e < dLx / 2 && e > 0)
                        {
                            double x_apl = dLx - (2 * e);
                            A = loghouse.trave.b * x_apl;
                            sigma_c_90_eff = -Nsd_wallX / A;
                        }
                        // Reduced design strength over stress; a zero or negative stress would
                        // give infinity or a negative value, so 454 sets 999.
                        cver_combinazione = kc_A * fc90k_calc / sigma_c_90_eff;
                        if (sigma_c_90_eff <= 0) cver_combinazione = 999;
                        double cver_min_prec = cver_min_generale;
                        cver_min_generale = Math.Min(cver_combinazione, cver_min_generale);



                        ((XmlElement)xTratto).SetAttribute("csic_pf", Math.Round(cver_combinazione, 2).ToString());


                        // Column 4 stores e after the end-segment shifts and the cap.
                        ver1[z, 0] = cver_combinazione;
                        ver1[z, 1] = Math.Round(kc_A, 2);
                        ver1[z, 2] = Math.Round(fc90k_calc, 2);
                        ver1[z, 3] = Math.Round(sigma_c_90_eff, 2);
                        ver1[z, 4] = Math.Round(e, 2);
                        ver1[z, 5] = Math.Round(Nsd_wallX, 2);
                        ver1[z, 6] = kmod;
                        ver1[z, 7] = gamma;
                        ver1[z, 8] = sollecitazione.numero;



                        //verifica ribaltamento loghouse
                        double N = Math.Max(Math.Abs(F), Math.Abs(V_sp));
                        // Runs only when the segment holds at most one Maschiature entry and F +
                        // V_sp is positive. Mstab uses half of dLx as lever arm; e.g. N −20000,
                        // dLx 800 give Mstab 8, and N 5000, hs 2400 give Mslu 12, so the ratio is
                        // 0.667.
                        if (nlog_tratto < 2 && F + V_sp > 0.0)
                        {
                            double Mstab = -Nsd_wallX * dLx / 2000000;
                            double Mslu = N * hs / 1000000;
                            double MretaT = 0;
                            double eApL = 0;
                            double eApR = 0;
                            double kRLE = 0;
                            double kRLL = 0;
                            double kAPL = 0;
                            double kAP = 0;

                            cver_ribaltamento = Mstab / Mslu;
                            // Adds cordolo_solaio.esiste to the count from
                            // numero_log_soprafinestra; only a positive total enables the extra
                            // MretaT term.
                            numero_log_ap = this.numero_log_soprafinestra(z, 2) + cordolo_solaio.esiste;
                            if (numero_log_ap > 0)
                            {
                                // eApL uses the opening left of segment z and eApR the one at
                                // index z; each is half its b divided by 1000. The bounds checks
                                // skip openings that do not exist.
                                if (z > 0) eApL = Aperture[z - 1].b / 2000;
                                if (z < Aperture.Count) eApR = Aperture[z].b / 2000;

                                if (eApL > 0 || eApR > 0)
                                {
                                    // Both helpers are called with a 1000 action, and the
                                    // reciprocals of their first results become kRLE and kRLL.
                                    double[] cvers = clFunctionsGen.calcola_cver_presso_flessione2(loghouse.trave, 1000, 0, 0, kmod, gamma, frmMain.Progetto.ParametriCalcolo.Norma);
                                    double[] cvert = clFunctionsGen.calcola_cver_tag_tors2(loghouse.trave, 0, 1000, 0, kmod, gamma, frmMain.Progetto.ParametriCalcolo.Norma);

                                    kRLE = 1 / cvers[0];
                                    // kAP is the larger nonzero side, or the smaller when both are
                                    // present; e.g. 0.6 and 0.4 give 0.4.
                                    kAP = Math.Max(eApL, eApR);
                                    if (eApL > 0 && eApR > 0)
                                    {
                                        kAP = Math.Min(eApL, eApR);
                                    }
                                    kAPL = kRLE / kAP;
                                    kRLL = 1 / cvert[0];
                                    MretaT = kRLL * dLx / 2000;
                                    // MretaT is the smaller of kRLL·dLx/2000 and kAPL·(kAP +
                                    // dLx/2000), times numero_log_ap; it is added to Mstab in the
                                    // ratio.
                                    MretaT = numero_log_ap * Math.Min(MretaT, kAPL * (kAP + dLx / 2000));
                                    cver_ribaltamento = (Mstab + MretaT) / Mslu;
                                }
                            }


                            // Row z is rewritten when the margin is lower than the running status
                            // or the stored row, or when the row's Mslu is still 0. While the list
                            // stays empty (optRibLoc not 1), the Count test passes every time, so
                            // each qualifying combination overwrites the row.
                            if (cver_ribaltamento < status_verifica_ribaltamento || this.ListVer_ribaltamento.Count == 0 || ver[z, 0] > cver_ribaltamento || ver[z, 1] == 0)
                            {
                                status_verifica_ribaltamento = Math.Min(status_verifica_ribaltamento, cver_ribaltamento);
                                // ver is added once and then filled in place, so later writes also
                                // reach the stored table.
                                if (this.ListVer_ribaltamento.Count == 0 && ParamCalcolo.optRibLoc == 1)
                                {
                                    this.ListVer_ribaltamento.Add(ver);
                                }
                                ver[z, 0] = Math.Round(cver_ribaltamento, 4);
                                ver[z, 1] = Math.Round(Mslu, 4);
                                ver[z, 2] = Math.Round(Mstab + MretaT, 4);
                                ver[z, 3] = Math.Round(N / 1000, 2);
                                ver[z, 4] = Math.Round(hs / 1000, 2);
                                ver[z, 5] = Math.Round(Nsd_wallX / 1000, 2);
                                ver[z, 6] = Math.Round(dLx / 1000, 2);
                                ver[z, 7] = Math.Round(kRLL, 2);
                                ver[z, 8] = Math.Round(kAPL, 2);
                                ver[z, 9] = Math.Round(eApL, 2);
                                ver[z, 10] = Math.Round(eApR, 2);
                                ver[z, 11] = Math.Round(kAP, 2);
                                ver[z, 12] = numero_log_ap;
                                ver[z, 13] = Math.Round(MretaT, 4);
                            }
                        }


                        // The combination numbered 1 seeds row z; after that only a lower margin
                        // replaces it. Rows start at 0, so before seeding the comparison cannot
                        // pass for a positive margin.
                        if (sollecitazione.numero == 1 || cver_combinazione < ListVer_pf[0][z, 0])
                        {
                            for (int yy = 0; yy < ver1.GetLength(1); yy++)
                            {
                                ListVer_pf[0][z, yy] = ver1[z, yy];
                            }
                        }


                        // A margin below 1 fails the segment, its combination and the whole step.
                        if (cver_combinazione < 1)
                        {
                            ((XmlElement)xTratto).SetAttribute("status", "ko");
                            flag = 0;
                            flag_gen = 0;
                        }
                        else
                        {
                            ((XmlElement)xTratto).SetAttribute("status", "ok");
                        }

                        // The margin is compared with the minimum held before this segment
                        // lowered cver_min_generale above.
                        if (cver_combinazione < cver_min_prec)
                        {
                            // Stores the moment-check margin (999 if that check did not run) of
                            // the segment that set a new pressure-check minimum, plus its indices
                            // for ncomb_min and ntratto_min.
                            marg_ribalt = cver_ribaltamento;
                            m1_ribalt = z;
                            ncomb_ribalt = sollecitazione.numero;
                        }
                    }

                    if (flag == 1)
                    {
                        ((XmlElement)xComb).SetAttribute("status", "ok");
                    }
                    else
                    {
                        ((XmlElement)xComb).SetAttribute("status", "ko");
                    }

                }

                // Rows whose Mslu stayed 0 never had a moment check, so they get 999 instead of
                // reading as a zero margin.
                for (int zz0 = 0; zz0 < ntr; zz0++)
                {
                    if (ver[zz0, 1] == 0) ver[zz0, 0] = 999;

                }

                if (flag_gen == 1)
                {
                    ((XmlElement)xStep).SetAttribute("status", "ok");
                }
                else
                {
                    ((XmlElement)xStep).SetAttribute("status", "ko");

                }


                ((XmlElement)xStep).SetAttribute("ncomb_min", ncomb_ribalt.ToString());
                ((XmlElement)xStep).SetAttribute("ntratto_min", m1_ribalt.ToString());
                ((XmlElement)xStep).SetAttribute("ncomb_min_pf", ncomb_press_flessione.ToString());
                ((XmlElement)xStep).SetAttribute("ntratto_min_pf", nsoll_press_flessione.ToString());
                // With optRibLoc 0 the moment check is reported as -1, and through the Math.Min at
                // 620 this also sets status_verifica_gen to -1 or below.
                if (ParamCalcolo.optRibLoc == 0) status_verifica_ribaltamento = -1;




            }
            catch (Exception ex)
            {
                // Execution continues after the message, so the values reached before the error
                // are still stored.
                MessageBox.Show("Errore in fase di verifica a pressoflessione della parete n." + this.numero.ToString() + " - piano " + this.piano.ToString() + " :\n\n" + ex.Message, "verifica pressoflessione",
                                MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
            }


            // These run even after an exception, so partial minima are reported.
            this.status_verifica_pressoflessione = cver_min_generale;

            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_ribaltamento);
            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_pressoflessione);




            ((XmlElement)xStep).SetAttribute("csic_min", Math.Round(marg_ribalt, 3).ToString());
            ((XmlElement)xStep).SetAttribute("csic_min_pf", Math.Round(cver_min_generale, 3).ToString());
            ((XmlElement)xStep).SetAttribute("sovrares_rib_min", Math.Round(this.sovrares_rib_min, 3).ToString());
        }




    }
}
