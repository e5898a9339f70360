/*
 * Checks the sliding (shear) connections of one wall for every combination in
 * Sollecitazioni_combinate, segment by segment along the rows of Arr_Lx, and records a safety
 * factor for each segment. It first picks per-connector resistances, spacing and edge distances
 * from the XLam connection settings, according to posizione_H and trave_banchina, and derives a
 * geometric connector count for each segment. For each combination it then compares the governing
 * shear demand, which includes the parallel component Vsp and the optional carico_anc term, with
 * kmod/gM times the resistance of the connectors in the segment. Results are kept in three places:
 * an XML tree under the "scorrimento" node of xVerifiche, the arrays in ListVer_scorrimento and
 * ListVer_scorrimento_dorm, and the status fields that are folded into status_verifica_gen. When
 * posizione_H is 0 and trave_banchina exists, a second pass checks the trave_banchina connection
 * and may raise its connector count.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        /// <summary>
        /// Entry point of the sliding check; ParamCalcolo supplies verifica_GR_opt, verifica_GR_gRd
        /// and q, which decide the extra carico_anc demand for combinations with Sol.tipo &gt; 0.
        /// The method changes the connector counts, the ListVer arrays, the XML and the status
        /// fields, so callers should read those only after it returns.
        /// </summary>
        public void verifica_scorrimento(ref clParCalcolo ParamCalcolo)
        {
            // Walls with tipo 1 use a separate routine and return at once, so none of the state
            // below is reset for them.
            if (tipo == 1)
            {
                verifica_scorrimento_LH(ref ParamCalcolo);
                return;
            }


            int n, ok;
            double coeff, Vsd, Vrd, N_conn, gM, err, kmod;
            double coeffsic_ver = 999;
            double coeffsic_min = 999;
            double Vsd_max = 400;  //per il momento fisso

            // 999 is the neutral starting value for minimum-tracking statuses.
            // status_verifica_scorrimento_dormfond stays at -1 unless the trave_banchina case
            // applies, and the final merge into status_verifica_gen skips negative values.
            status_verifica_scorrimento = 999;
            status_verifica_scorrimento_dormfond = -1;
            status_verifica_scorrimento_fond = 999;
            if (posizione_H == 0 && trave_banchina.esiste == 1)
            {
                status_verifica_scorrimento_dormfond = 999;
            }

            // The early exit comes after the status reset, so for num_archivio_std -2 the statuses
            // keep their neutral values and the XML and connector arrays are left as they were.
            if (num_archivio_std == -2)
                return;

            Vrk_scorrimento = connettore_scorrimento.FvRk;
            if (scorrimento_tipo_conn > 0 && loghouse == null && posizione_H == 0)
            {
                Vrk_scorrimento = 0;
            }
            if (scorrimento_tipo_conn > 0 && loghouse != null && posizione_H == 0)
            {
                Vrk_scorrimento = this.loghouse.Vrk_scorrim_1;
            }
            if (posizione_H == 1 && XLam.connscorr_parete_solaio.opt == 0)
            {
                Vrk_scorrimento = viti_dormiente_fondazione_05.FvRk;
            }

            //creazione XML
            XmlNode xExec, xExec1;
            // The "scorrimento" node is reused across runs. Its attributes are written only when
            // it is first created.
            xExec = xVerifiche.SelectSingleNode("scorrimento");
            if (xExec == null)
            {
                xExec = xVerifiche.OwnerDocument.CreateElement("scorrimento");
                xVerifiche.AppendChild(xExec);
                ((XmlElement)xExec).SetAttribute("cl_serv", this.classe_servizio.ToString());
                ((XmlElement)xExec).SetAttribute("norma", NOrme[Norma]);
                ((XmlElement)xExec).SetAttribute("UM", "kN");
            }
            // Setting InnerText to an empty string removes every child node, so the combinazione
            // lookups below start from an empty node on each run. Attributes such as status and
            // csic_min remain and are written again at the end.
            xExec.InnerText = "";

            n = 1;
            double Vrk_esterna = -1;
            double Vrk_int = 0;
            double passo_conn = 0;

            int conn_num;
            // Each row of Arr_Lx is one wall segment, and column 0 holds its length. Every
            // per-segment array below is sized to this row count.
            conn_num = Arr_Lx.GetLength(0);  //numero di tratti di parete

            double[] N_conn_single = new double[conn_num];
            double passo_conn_anc = -1;
            double passo_conn_dorm = -1;
            double[] N_conn_single_dorm = new double[conn_num];
            connettore_scorrimento_num_min = new int[conn_num];
            connettore_scorrimento_num = new int[conn_num];
            double passo_min = 1000;
            double passo_min_ca = 1000;
            double bordo_min = 0;
            double bordo_min_ca = 0;

            if (this.klat_arr_normalized.Length != this.Klat_arr.Length)
            {
                this.klat_arr_normalized = clFunctionsGen.Array_get_normalized(Klat_arr);
            }

            // Resistances and spacing come from a different XLam connection object for each case:
            // connscorr_radice_ca plus connscorr_parete_radice when trave_banchina exists at
            // posizione_H 0, connscorr_dir_ca at posizione_H 0 without it, and
            // connscorr_parete_parete / connscorr_parete_solaio otherwise.
            if (posizione_H == 0)
            {
                if (trave_banchina.esiste == 1)
                {
                    // Despite their names, passo_conn_anc and passo_conn_dorm receive resistances
                    // (Vrk_1 and Vrk_1_anc). The second pass multiplies them by the connector
                    // count to get Vrd_conn_anc and Vrd_conn_dorm.
                    passo_conn_anc = XLam.connscorr_radice_ca.Vrk_1;
                    passo_conn_dorm = XLam.connscorr_radice_ca.Vrk_1_anc;
                    // passo_max replaces the default spacing of 1000 only when it is positive, so
                    // a missing value never sets a spacing of zero.
                    if (XLam.connscorr_radice_ca.passo_max > 0)
                    {
                        passo_min_ca = XLam.connscorr_radice_ca.passo_max;
                    }
                    bordo_min_ca = XLam.connscorr_radice_ca.dist_min_bordo;
                    double ass_trave = XLam.connscorr_radice_ca.b_elemento;
                    Vrk_int = XLam.connscorr_parete_radice.Vrk_1;
                    if (XLam.connscorr_parete_radice.passo_max > 0)
                    {
                        passo_min = XLam.connscorr_parete_radice.passo_max;
                    }
                    bordo_min = XLam.connscorr_parete_radice.dist_min_bordo;
                    double ass_montante = XLam.connscorr_parete_radice.b_elemento;
                }
                else
                {
                    // Vrk_esterna is set only in this branch. In every other case it stays at -1,
                    // and that value is what ends up in column 8 of the envelope and in
                    // loghouse.Vrd_scorrim_anc_1.
                    Vrk_esterna = XLam.connscorr_dir_ca.Vrk_1_anc;
                    Vrk_int = XLam.connscorr_dir_ca.Vrk_1;
                    if (XLam.connscorr_dir_ca.passo_max > 0)
                    {
                        passo_min = XLam.connscorr_dir_ca.passo_max;
                    }
                    bordo_min = XLam.connscorr_dir_ca.dist_min_bordo;
                    double ass_montante = XLam.connscorr_dir_ca.b_elemento;
                }

            }
            else  // posizione = 1
            {
                // The larger of the two Vrk_1 values is used. For the spacing, the
                // connscorr_parete_solaio check runs second, so its passo_max wins when both Vrk_1
                // values are positive. A zero passo_max here sets passo_min to 0 and skips the
                // count loop.
                Vrk_int = Math.Max(XLam.connscorr_parete_parete.Vrk_1, XLam.connscorr_parete_solaio.Vrk_1);
                if (XLam.connscorr_parete_parete.Vrk_1 > 0)
                {
                    passo_min = XLam.connscorr_parete_parete.passo_max;
                }
                if (XLam.connscorr_parete_solaio.Vrk_1 > 0)
                {
                    passo_min = XLam.connscorr_parete_solaio.passo_max;
                }
                bordo_min = XLam.connscorr_parete_parete.dist_min_bordo;
                double ass_montante = XLam.connscorr_parete_parete.b_elemento;
            }
            try
            {
                n = 1;
                int num_tratto_ver = -1;
                int num_comb_ver = -1;
                // Index 0 of each list is the per-segment envelope (the worst combination). Each
                // later index holds the full result table of one combination, in the order of
                // Sollecitazioni_combinate.
                this.ListVer_scorrimento = new List<double[,]>();
                this.ListVer_scorrimento_dorm = new List<double[,]>();
                //aggiungo l'elenco delle verifiche dei connettori a scorrimento
                //prima sollecitazione
                double[,] VerAll = new double[conn_num, 10];  //elenco contenente le verifiche (valori dei coeffieniti) ridotti al minimo in funzione delle sollecitaizoni

                double[,] VerAll_ver = new double[conn_num, 10];  //temporanea

                this.ListVer_scorrimento.Add(VerAll);
                double[,] VerAll_dorm = new double[conn_num, 10];  //elenco contenente le verifiche (valori dei coeffieniti) ridotti al minimo in funzione delle sollecitaizoni
                this.ListVer_scorrimento_dorm.Add(VerAll_dorm);

                // The value becomes 1.3 straight away, so the sovrares ratio reported at the end
                // is the smaller of 1.3 and the lowest ratio found.
                this.sovrares_scorr_min = -1;
                if (sovrares_scorr_min <= 0)
                {
                    sovrares_scorr_min = 1.3;
                }
                // Geometric count: start with 2 connectors and a covered length of two edge
                // distances plus one spacing, then add one connector per spacing until that length
                // reaches the segment length. Example: length 1000, bordo_min 100, passo_min 300
                // gives 500 → 3 connectors at 800 → 4 connectors at 1100, so the count is 4.
                if (passo_min > 0)
                {
                    for (int kk = 0; kk < conn_num; kk++)
                    {
                        err = Arr_Lx[kk, 0];
                        if (err >= 160)
                        {
                            double Nsx = 2 * this.montante.b + passo_min;
                            // The edge distance defaults to montante.b and is replaced by
                            // dist_min_bordo only when that is positive.
                            if (bordo_min > 0)
                            {
                                Nsx = 2 * bordo_min + passo_min;
                            }
                            N_conn_single[kk] = 2;
                            while (Nsx < err)
                            {
                                N_conn_single[kk]++;
                                Nsx = Nsx + passo_min;
                            };
                            if (N_conn_single[kk] < 2) N_conn_single[kk] = 2;
                        }
                    }
                }
                // The same counting rule as above, this time with the trave_banchina spacing and
                // edge distance. It feeds only the second pass.
                if (passo_min_ca > 0 && posizione_H == 0 && trave_banchina.esiste == 1)
                {
                    for (int k1 = 0; k1 < conn_num; k1++)
                    {
                        err = Arr_Lx[k1, 0];
                        if (err >= 160)
                        {
                            N_conn_single_dorm[k1] = 2;
                            double Nsx = 2 * this.montante.b + passo_min_ca;
                            if (bordo_min_ca > 0)
                            {
                                Nsx = 2 * bordo_min_ca + passo_min_ca;
                            }
                            while (Nsx < err)
                            {
                                N_conn_single_dorm[k1]++;
                                Nsx = Nsx + passo_min_ca;
                            };
                            if (N_conn_single_dorm[k1] < 2) N_conn_single_dorm[k1] = 2;
                        }
                    }
                }

                // The geometric count becomes the starting provided count and also the starting
                // required minimum. Later combinations can only raise the provided count.
                for (int k = 0; k < conn_num; k++)
                {
                    connettore_scorrimento_num[k] = (int)N_conn_single[k];
                    // A count above 100 triggers a warning and is reset to 10. The load check can
                    // then raise it again through the required minimum.
                    if (connettore_scorrimento_num[k] > 100)
                    {
                        MessageBox.Show("Numero di connessioni a scorrimento troppo elevato.", "controlli a scorrimento", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        connettore_scorrimento_num[k] = 10;
                    }
                    connettore_scorrimento_num_min[k] = connettore_scorrimento_num[k];
                }

                // Resistances are rounded to one decimal before they are stored in the envelope
                // and used in Vrd.
                Vrk_esterna = Math.Round(Vrk_esterna, 1);
                passo_conn_dorm = Math.Round(passo_conn_dorm, 1);
                Vrk_int = Math.Round(Vrk_int, 1);
                passo_conn_anc = Math.Round(passo_conn_anc, 1);
                this.Vrk_scorrimento = Vrk_int;
                // The external resistance is stored on the loghouse only when one is present.
                if (loghouse != null)
                    loghouse.Vrd_scorrim_anc_1 = Vrk_esterna;

                // First pass: one check per combination and per segment of the wall's own sliding
                // connection. The combination and segment XML nodes are created on demand.
                foreach (clSollecitazione Sol in this.Sollecitazioni_combinate)
                {

                    ok = 1;

                    // gM comes from the standard selected by Norma. For Sol.tipo > 0 a positive
                    // gM_sism_2018 replaces it. kmod depends on classe_servizio and the
                    // combination's shortest load duration, and the two together give coeff = kmod
                    // / gM.
                    gM = clFunctionsGen.gammaM(Norma, "", colonna2018, Sol.tipo, gM_sism_2018, 1);
                    if (gM_sism_2018 > 0 && Sol.tipo > 0)
                    {
                        gM = gM_sism_2018;
                    }
                    kmod = this.kmod(0, this.classe_servizio, Sol.idurata_carico_min);

                    //creazione XML 2
                    xExec1 = xExec.SelectSingleNode("combinazione[@numero='" + Sol.numero.ToString() + "']");
                    coeff = kmod / gM;
                    // A coeff of 0 makes every Vrd zero. The user is warned, but the check goes
                    // on.
                    if (coeff == 0)
                    {
                        MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + this.numero.ToString() + " - combinazione " + Sol.numero.ToString() + ")");
                    }

                    if (xExec1 == null)
                    {
                        xExec1 = xVerifiche.OwnerDocument.CreateElement("combinazione");
                        xExec.AppendChild(xExec1);
                        ((XmlElement)xExec1).SetAttribute("numero", Sol.numero.ToString());
                        ((XmlElement)xExec1).SetAttribute("tag", Sol.tag.ToString());
                        ((XmlElement)xExec1).SetAttribute("idurata_carico_min", Sol.idurata_carico_min.ToString());
                        ((XmlElement)xExec1).SetAttribute("tipo", Sol.tipo.ToString());
                    }
                    // A fresh table for this combination is appended, so ListVer_scorrimento[k]
                    // for k ≥ 1 matches the k-th combination.
                    VerAll_ver = new double[Arr_Lx.GetLength(0), 10];
                    this.ListVer_scorrimento.Add(VerAll_ver);

                    if (numero == 2)
                    {
                        err = 0;
                    }

                    double carico_anc = 0;
                    for (int i = 0; i < Arr_Lx.GetLength(0); i++)
                    {
                        carico_anc = 0;
                        XmlNode xExec2;
                        xExec2 = xExec1.SelectSingleNode("tratto[@numero='" + i.ToString() + "']");
                        if (xExec2 == null)
                        {
                            xExec2 = this.xVerifiche.OwnerDocument.CreateElement("tratto");
                            xExec1.AppendChild(xExec2);
                            ((XmlElement)xExec2).SetAttribute("numero", i.ToString());
                        }

                        // Sol.V is divided by 1000, which puts the demand in the kN unit declared
                        // on the XML node.
                        Vsd = Sol.V[i] / 1000;
                        if (ParamCalcolo.verifica_GR_gRd > 0 && Sol.tipo > 0 && ParamCalcolo.verifica_GR_opt < 3)
                        {
                            carico_anc = this.Vrk_parete_arr[i] * coeff * ParamCalcolo.verifica_GR_gRd;
                        }

                        double Vsp = 0;
                        double Vsd_norm = Vsd;
                        if (this.verifica_sisma_parallelo_opt == 1 && Sol.tipo > 0)
                        {
                            // The parallel component is the absolute total V_sism_parallelo_tot[2]
                            // in kN times this segment's normalized stiffness share. It is zero
                            // when Klat is 0 and is used only when verifica_sisma_parallelo_opt is
                            // 1 and Sol.tipo > 0.
                            Vsp = Math.Abs(this.V_sism_parallelo_tot[2] / 1000) * this.klat_arr_normalized[i]; // verifica sollecitazione normalizzata
                            if (this.Klat == 0)
                            {
                                Vsp = 0;
                            }

                        }
                        Vsd_norm = Math.Max(Math.Abs(Vsd), Math.Abs(Vsp));

                        // carico_anc is reset here, so only the option-based values below count.
                        // Option 0 uses the wall resistance times coeff and gRd, option 1 uses the
                        // demand times q/1.5, and option 2 takes the smaller of the two. Other
                        // options leave it at 0.
                        carico_anc = 0;
                        if (Sol.tipo > 0 && ParamCalcolo.verifica_GR_opt == 0)
                        {
                            carico_anc = this.Vrk_parete_arr[i] * coeff * ParamCalcolo.verifica_GR_gRd;
                        }
                        if (Sol.tipo > 0 && ParamCalcolo.verifica_GR_opt == 1)
                        {
                            // Worked example: a demand of 20 kN with q = 3 gives 1000·20·3/1.5 =
                            // 40000, which is 40 kN after the division below, so the demand used
                            // becomes 40 kN.
                            carico_anc = 1000 * Math.Max(Vsp, Vsd_norm) * ParamCalcolo.q / 1.5;
                        }
                        if (Sol.tipo > 0 && ParamCalcolo.verifica_GR_opt == 2)
                        {
                            carico_anc = Math.Min(this.Vrk_parete_arr[i] * coeff * ParamCalcolo.verifica_GR_gRd, 1000 * Math.Max(Vsp, Vsd_norm) * ParamCalcolo.q / 1.5);
                        }
                        carico_anc = carico_anc / 1000;
                        // The demand is raised to carico_anc only when that is positive, so
                        // combinations with Sol.tipo 0 keep the plain maximum of |Vsd| and |Vsp|.
                        if (carico_anc > 0)
                        {
                            Vsd_norm = Math.Max(carico_anc, Vsd_norm);
                        }

                        // Vrd is the design resistance of a single connector in kN. At the base it
                        // is capped by the anchor, and it is set to 0 or capped by the loghouse
                        // value when scorrimento_tipo_conn is positive.
                        Vrd = Vrk_scorrimento * coeff / 1000;

                        if (this.posizione_H == 0)
                        {
                            Vrd = Math.Min(Vrd, this.tirafondo_scorrimento.ancorante_Vrd);

                        }
                        if (scorrimento_tipo_conn > 0 && loghouse == null)
                        {
                            Vrd = 0;
                        }
                        if (scorrimento_tipo_conn > 0 && loghouse != null)
                        {
                            Vrd = Math.Min(Vrd, this.loghouse.Vrd_scorrim_anc_1);
                        }
                        // Each override recomputes Vrd from its own Vrk, so the caps applied above
                        // do not carry into these cases. When connscorr_dir_ca applies, a positive
                        // Vrk_1_anc caps the value again.
                        if (posizione_H > 0 && XLam.connscorr_parete_solaio.opt == 0)
                        {
                            Vrk_scorrimento = XLam.connscorr_parete_solaio.Vrk_1;
                            Vrd = Vrk_scorrimento * coeff / 1000;
                        }
                        if (posizione_H == 0 && trave_banchina.esiste == 1 && XLam.connscorr_parete_radice.Vrk_1 > 0)
                        {
                            Vrk_scorrimento = XLam.connscorr_parete_radice.Vrk_1;
                            Vrd = Vrk_scorrimento * coeff / 1000;
                        }
                        if (posizione_H == 0 && trave_banchina.esiste == 0 && XLam.connscorr_dir_ca.Vrk_1 > 0)
                        {
                            Vrk_scorrimento = XLam.connscorr_dir_ca.Vrk_1;
                            Vrd = Vrk_scorrimento * coeff / 1000;
                            if (XLam.connscorr_dir_ca.Vrk_1_anc > 0)
                            {
                                Vrd = Math.Min(XLam.connscorr_dir_ca.Vrk_1_anc / 1000, Vrd);
                            }
                        }

                        // Required connectors = demand / per-connector resistance, rounded up.
                        // Example: 25 kN against 6 kN gives 4.17, so 5 are required. A geometric
                        // count of 4 is then raised to 5, Vrd becomes 30 kN and the safety factor
                        // is 1.2.
                        N_conn = Math.Abs(Vsd_norm / Vrd);
                        connettore_scorrimento_num_min[i] = Math.Max(connettore_scorrimento_num_min[i], (int)Math.Ceiling(N_conn));
                        // When the ratio is a whole number, the running required value is replaced
                        // by it rather than maximised. In any case the minimum is forced to at
                        // least 1 just below.
                        if (N_conn == Math.Floor(N_conn))
                        {
                            connettore_scorrimento_num_min[i] = (int)Math.Floor(N_conn);
                        }
                        if (posizione_H > 0)
                        {
                            int op = this.XLam.connscorr_parete_solaio.opt;
                        }
                        connettore_scorrimento_num_min[i] = Math.Max(connettore_scorrimento_num_min[i], 1);
                        connettore_scorrimento_num[i] = Math.Max(connettore_scorrimento_num[i], connettore_scorrimento_num_min[i]);
                        // From here on Vrd is the resistance of the whole segment: the
                        // per-connector value times the provided count.
                        Vrd = Vrd * connettore_scorrimento_num[i];

                        passo_conn = (Arr_Lx[i, 0] - 2 * this.montante.b) / N_conn;
                        if (Vrd == 0)
                        {
                            N_conn = 0;
                        }
                        ((XmlElement)xExec2).SetAttribute("Vrd", Math.Round(Vrd, 3).ToString());
                        ((XmlElement)xExec2).SetAttribute("Vsd", Math.Round(Vsd, 3).ToString());
                        ((XmlElement)xExec2).SetAttribute("Vsp", Math.Round(Vsp, 3).ToString());
                        // The safety factor is capped at 999, and it is set to 999 outright when
                        // there is no demand, which avoids dividing by zero.
                        coeffsic_ver = Math.Min(999, Vrd / Math.Abs(Vsd_norm));
                        if (Vsd_norm == 0)
                        {
                            coeffsic_ver = 999;
                        }

                        // Columns of a per-combination table: 0 safety factor, 1 Vrd, 2 Vsd, 3
                        // Vsp, all rounded to three decimals. The other columns stay 0 in the
                        // tables of this pass.
                        VerAll_ver[i, 0] = coeffsic_ver;
                        VerAll_ver[i, 1] = Math.Round(Vrd, 3);
                        VerAll_ver[i, 2] = Math.Round(Vsd, 3);
                        VerAll_ver[i, 3] = Math.Round(Vsp, 3);

                        if (numero == 2)
                        {
                            err = 0;
                        }

                        // For combinations with Sol.tipo > 0, the sovrares ratio is segment
                        // resistance over the plain demand. Without a carico_anc term the ratio is
                        // forced to 1. A zero demand or a zero resistance gives 999.
                        if (Sol.tipo > 0)
                        {
                            err = Math.Max(Math.Abs(Vsd), Math.Abs(Vsp));
                            double Vrd_sism_norm = Vrd;
                            if (carico_anc == 0 && err > 0)
                            {
                                Vrd_sism_norm = err;

                            }
                            //controllo SSRes
                            double sol_sism_utilizzata = Vrd_sism_norm / err; // verifica sismica, sollecit normalizzata per analisi sismica, modo SSRes non utilizz, ho coeff 1
                            if (err == 0)
                                sol_sism_utilizzata = 999;
                            if (Vrd_sism_norm == 0)
                                sol_sism_utilizzata = 999;

                            if (sovrares_scorr_min < 0)
                            {
                                sovrares_scorr_min = sol_sism_utilizzata;
                                this.ListVer_scorrimento[0][i, 5] = sol_sism_utilizzata;
                            }
                            // Column 5 of the envelope is minimised with the ratio here. Whenever
                            // the block below refreshes the envelope row, it writes the provided
                            // connector count into that same column.
                            this.ListVer_scorrimento[0][i, 5] = Math.Min(this.ListVer_scorrimento[0][i, 5], sol_sism_utilizzata);
                            sovrares_scorr_min = Math.Min(sovrares_scorr_min, sol_sism_utilizzata);
                        }

                        //completamento ior. taglio
                        if (this.ListVer_scorrimento.Count < 3)
                        {
                            this.ListVer_scorrimento[0][i, 0] = coeffsic_ver;
                            this.ListVer_scorrimento[0][i, 1] = VerAll_ver[i, 1];
                            this.ListVer_scorrimento[0][i, 2] = VerAll_ver[i, 2];
                            this.ListVer_scorrimento[0][i, 3] = VerAll_ver[i, 3];
                            this.ListVer_scorrimento[0][i, 4] = Sol.numero;
                            this.ListVer_scorrimento[0][i, 5] = this.connettore_scorrimento_num[i];
                            this.ListVer_scorrimento[0][i, 6] = this.connettore_scorrimento_num_min[i];
                            this.ListVer_scorrimento[0][i, 7] = Vrk_int;
                            this.ListVer_scorrimento[0][i, 8] = Vrk_esterna;
                            this.ListVer_scorrimento[0][i, 9] = this.sovrares_scorr_min;
                        }
                        else
                        {
                            if (coeffsic_ver < this.ListVer_scorrimento[0][i, 0])
                            {
                                ListVer_scorrimento[0][i, 0] = coeffsic_ver;
                                this.ListVer_scorrimento[0][i, 1] = VerAll_ver[i, 1];
                                this.ListVer_scorrimento[0][i, 2] = VerAll_ver[i, 2];
                                this.ListVer_scorrimento[0][i, 3] = VerAll_ver[i, 3];
                                this.ListVer_scorrimento[0][i, 4] = Sol.numero;
                                this.ListVer_scorrimento[0][i, 5] = this.connettore_scorrimento_num[i];
                                this.ListVer_scorrimento[0][i, 6] = this.connettore_scorrimento_num_min[i];
                                this.ListVer_scorrimento[0][i, 7] = Vrk_int;
                                this.ListVer_scorrimento[0][i, 8] = Vrk_esterna;
                                this.ListVer_scorrimento[0][i, 9] = this.sovrares_scorr_min;
                            }

                        }

                        // With verifica_GR_opt 3, the lowest safety factor over combinations with
                        // Sol.tipo > 0 is tracked in a shared field. That field is never reset in
                        // this method.
                        if (Sol.tipo > 0 && ParamCalcolo.verifica_GR_opt == 3)
                        {
                            if (coeffsic_ver < coeff_sic_min_sisma_parall)
                            {
                                coeff_sic_min_sisma_parall = coeffsic_ver;
                            }
                        }

                        // status_verifica_scorrimento_fond is lowered only in the trave_banchina
                        // case at posizione_H 0. Otherwise it stays 999 and has no effect on the
                        // final merge.
                        if (this.trave_banchina.esiste == 1 && posizione_H == 0)
                        {
                            status_verifica_scorrimento_fond = Math.Min(status_verifica_scorrimento_fond, coeffsic_ver);
                        }
                        status_verifica_scorrimento = Math.Min(status_verifica_scorrimento, coeffsic_ver);
                        ((XmlElement)xExec2).SetAttribute("csic", Math.Round(coeffsic_ver, 3).ToString());
                        // Any segment below 1 marks this combination as "ko" through ok, and the
                        // whole check through n.
                        if (coeffsic_ver < 1)
                        {
                            ((XmlElement)xExec2).SetAttribute("status", "ko");
                            ok = 0;
                            n = 0;
                        }
                        else
                        {
                            ((XmlElement)xExec2).SetAttribute("status", "ok");
                        }

                        // The worst factor over all segments and combinations is tracked together
                        // with where it occurred. The second pass updates the same variables, so
                        // the final minimum covers both checks.
                        if (coeffsic_ver < coeffsic_min)
                        {
                            coeffsic_min = coeffsic_ver;
                            num_tratto_ver = i;
                            num_comb_ver = Sol.numero;
                        }
                    }

                    // The combination status reflects only the segments of this pass. The second
                    // pass writes this attribute again.
                    if (ok == 1)
                    {
                        ((XmlElement)xExec1).SetAttribute("status", "ok");
                    }
                    else ((XmlElement)xExec1).SetAttribute("status", "ko");

                }  //fine ciclo combinazioni

                //**********************
                this.XLam.connscorr_radice_ca.ListElementi_x_tratto = new List<double[]>();

                //secondo ciclo per controllo su connettori a taglio (salvo se interambo a fondazioen banchina)
                if (trave_banchina.esiste == 1 && posizione_H == 0)
                {
                    // Second pass, only for trave_banchina at posizione_H 0: it checks the
                    // trave_banchina connection using N_conn_single_dorm. Per-segment XML is not
                    // written here, only the combination status.
                    int n1 = 0;
                    foreach (clSollecitazione Sol in this.Sollecitazioni_combinate)
                    {
                        ok = 1;
                        n1++;
                        gM = clFunctionsGen.gammaM(Norma, "", colonna2018, Sol.tipo, gM_sism_2018, 1);
                        if (gM_sism_2018 > 0 && Sol.tipo > 0)
                        {
                            gM = gM_sism_2018;
                        }
                        kmod = this.kmod(0, this.classe_servizio, Sol.idurata_carico_min);

                        //creazione XML 2
                        xExec1 = xExec.SelectSingleNode("combinazione[@numero='" + Sol.numero.ToString() + "']");
                        // This is the same kmod/gM derivation as in the first pass, repeated for
                        // each combination.
                        coeff = kmod / gM;
                        if (coeff == 0)
                        {
                            MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + this.numero.ToString() + " - combinazione " + Sol.numero.ToString() + ")");
                        }
                        if (xExec1 == null)
                        {
                            xExec1 = xVerifiche.OwnerDocument.CreateElement("combinazione");
                            xExec.AppendChild(xExec1);
                            ((XmlElement)xExec1).SetAttribute("numero", Sol.numero.ToString());
                            ((XmlElement)xExec1).SetAttribute("tag", Sol.tag.ToString());
                            ((XmlElement)xExec1).SetAttribute("idurata_carico_min", Sol.idurata_carico_min.ToString());
                            ((XmlElement)xExec1).SetAttribute("tipo", Sol.tipo.ToString());
                        }
                        // A table is appended per combination, in the same way as in the first
                        // pass, so the index of ListVer_scorrimento_dorm also follows the
                        // combination order.
                        VerAll_ver = new double[conn_num, 10];
                        this.ListVer_scorrimento_dorm.Add(VerAll_ver);

                        if (numero == 2)
                        {
                            err = 0;
                        }

                        for (int i = 0; i < Arr_Lx.GetLength(0); i++)
                        {
                            Vsd = Sol.V[i] / 1000;
                            double carico_anc_par = 0;
                            double Vrd_conn_anc = passo_conn_anc * N_conn_single_dorm[i] * coeff;
                            double Vrd_conn_dorm = passo_conn_dorm * N_conn_single_dorm[i];

                            Vrd = Math.Min(Vrd_conn_anc, Vrd_conn_dorm) / 1000;
                            err = Vsd;
                            double Vsp = 0;
                            if (this.verifica_sisma_parallelo_opt == 1 && Sol.tipo > 0)
                            {
                                Vsp = Math.Abs(this.V_sism_parallelo_tot[2] / 1000) * this.klat_arr_normalized[i]; // verifica sollecitazione normalizzata
                                if (this.Klat == 0)
                                {
                                    Vsp = 0;
                                }

                            }
                            // The demand is built as in the first pass: the larger of |Vsd| and
                            // |Vsp|, raised to carico_anc_par when that term is positive.
                            err = Math.Max(Math.Abs(Vsd), Math.Abs(Vsp));

                            if (Sol.tipo > 0 && ParamCalcolo.verifica_GR_opt == 0)
                            {
                                carico_anc_par = this.Vrk_parete_arr[i] * coeff * ParamCalcolo.verifica_GR_gRd;
                            }
                            if (Sol.tipo > 0 && ParamCalcolo.verifica_GR_opt == 1)
                            {
                                carico_anc_par = 1000 * Math.Max(Vsp, err) * ParamCalcolo.q / 1.5;
                            }
                            if (Sol.tipo > 0 && ParamCalcolo.verifica_GR_opt == 2)
                            {
                                carico_anc_par = Math.Min(this.Vrk_parete_arr[i] * coeff * ParamCalcolo.verifica_GR_gRd, 1000 * Math.Max(Vsp, err) * ParamCalcolo.q / 1.5);
                            }
                            carico_anc_par = carico_anc_par / 1000;
                            if (carico_anc_par > 0)
                            {
                                err = Math.Max(carico_anc_par, err);
                            }

                            coeffsic_ver = Math.Min(999, Vrd / Math.Abs(err));
                            // The 999 shortcut here applies only when there is no demand at
                            // all.
                            if (err == 0)
                            {
                                coeffsic_ver = 999;
                            }

                            // A failing segment gets more connectors: the count is divided by the
                            // safety factor and rounded up, and the resistances and the factor are
                            // scaled in proportion. Example: 4 connectors at 0.8 give ceil(5.0) =
                            // 5, and the factor becomes 0.8·5/4 = 1.0. Segments with no connectors
                            // are not scaled.
                            if (coeffsic_ver < 1 && coeff > 0 && N_conn_single_dorm[i] > 0)
                            {
                                double npraziale = Math.Ceiling(N_conn_single_dorm[i] / coeffsic_ver);
                                Vrd = Vrd * npraziale / N_conn_single_dorm[i];
                                coeffsic_ver = coeffsic_ver * npraziale / N_conn_single_dorm[i];

                                Vrd_conn_anc = Vrd_conn_anc * npraziale / N_conn_single_dorm[i];
                                Vrd_conn_dorm = Vrd_conn_dorm * npraziale / N_conn_single_dorm[i];
                                // The raised count is stored back into N_conn_single_dorm, so
                                // later combinations start from it and ListElementi_x_tratto
                                // reports it.
                                N_conn_single_dorm[i] = npraziale;
                            }

                            // Columns of a second-pass table: 0 factor, 1 Vrd, 2 Vsd, 4
                            // combination, 5 kmod, 6 gM, 7 Vrd_conn_anc, 8 Vrd_conn_dorm, 9
                            // connector count. Column 3 is not written and stays 0.
                            VerAll_ver[i, 0] = coeffsic_ver;
                            VerAll_ver[i, 1] = Math.Round(Vrd, 3);
                            VerAll_ver[i, 2] = Math.Round(Vsd, 3);

                            VerAll_ver[i, 4] = Sol.numero;
                            VerAll_ver[i, 5] = kmod;
                            VerAll_ver[i, 6] = gM;
                            VerAll_ver[i, 7] = Vrd_conn_anc;
                            VerAll_ver[i, 8] = Vrd_conn_dorm;
                            VerAll_ver[i, 9] = N_conn_single_dorm[i];

                            // The envelope is updated the same way as in the first pass: the first
                            // combination fills the row, and later ones replace it only with a
                            // lower factor.
                            if (this.ListVer_scorrimento_dorm.Count < 3)
                            {
                                this.ListVer_scorrimento_dorm[0][i, 0] = coeffsic_ver;
                                this.ListVer_scorrimento_dorm[0][i, 1] = VerAll_ver[i, 1];
                                this.ListVer_scorrimento_dorm[0][i, 2] = VerAll_ver[i, 2];
                                this.ListVer_scorrimento_dorm[0][i, 3] = VerAll_ver[i, 3];
                                this.ListVer_scorrimento_dorm[0][i, 4] = Sol.numero;
                                this.ListVer_scorrimento_dorm[0][i, 5] = VerAll_ver[i, 5];
                                this.ListVer_scorrimento_dorm[0][i, 6] = VerAll_ver[i, 6];
                                this.ListVer_scorrimento_dorm[0][i, 7] = VerAll_ver[i, 7];
                                this.ListVer_scorrimento_dorm[0][i, 8] = VerAll_ver[i, 8];
                                this.ListVer_scorrimento_dorm[0][i, 9] = VerAll_ver[i, 9];
                            }
                            else
                            {
                                if (coeffsic_ver < this.ListVer_scorrimento_dorm[0][i, 0])
                                {
                                    this.ListVer_scorrimento_dorm[0][i, 0] = coeffsic_ver;
                                    this.ListVer_scorrimento_dorm[0][i, 1] = VerAll_ver[i, 1];
                                    this.ListVer_scorrimento_dorm[0][i, 2] = VerAll_ver[i, 2];
                                    this.ListVer_scorrimento_dorm[0][i, 3] = VerAll_ver[i, 3];
                                    this.ListVer_scorrimento_dorm[0][i, 4] = Sol.numero;
                                    this.ListVer_scorrimento_dorm[0][i, 5] = VerAll_ver[i, 5];
                                    this.ListVer_scorrimento_dorm[0][i, 6] = VerAll_ver[i, 6];
                                    this.ListVer_scorrimento_dorm[0][i, 7] = VerAll_ver[i, 7];
                                    this.ListVer_scorrimento_dorm[0][i, 8] = VerAll_ver[i, 8];
                                    this.ListVer_scorrimento_dorm[0][i, 9] = VerAll_ver[i, 9];
                                }
                            }


                            status_verifica_scorrimento_dormfond = Math.Min(status_verifica_scorrimento_dormfond, coeffsic_ver);

                            if (coeffsic_ver < 1)
                            {
                                ok = 0;
                                n = 0;
                            }

                            if (coeffsic_ver < coeffsic_min)
                            {
                                coeffsic_min = coeffsic_ver;
                                num_tratto_ver = i;
                                num_comb_ver = Sol.numero;
                            }
                            if (Sol.tipo > 0 && ParamCalcolo.verifica_GR_opt == 3)
                            {
                                if (coeffsic_ver < coeff_sic_min_sisma_parall)
                                {
                                    coeff_sic_min_sisma_parall = coeffsic_ver;
                                }
                            }
                        }
                        // The combination node already exists from the first pass, so this status
                        // replaces the earlier one and reflects only the second-pass segments.
                        if (ok == 1)
                        {
                            ((XmlElement)xExec1).SetAttribute("status", "ok");
                        }
                        else
                        {
                            ((XmlElement)xExec1).SetAttribute("status", "ko");
                        }
                    }

                    //salvo il numero di connessioni x tratto dormiente (per stampa su didascalia)
                    for (int i = 0; i < Arr_Lx.GetLength(0); i++)
                    {
                        // One single-value array per segment, holding the final count after any
                        // raise in the loop above.
                        this.XLam.connscorr_radice_ca.ListElementi_x_tratto.Add( new double[] { N_conn_single_dorm[i] });
                    }
                    

                }
                else
                {
                    //solo imposto ListVer_scorrimento_dorm[0][i, 0] a -1
                    for (int i = 0; i < Arr_Lx.GetLength(0); i++)
                    {
                        // -1 in column 0 of the envelope marks the second pass as not applicable
                        // for each segment.
                        ListVer_scorrimento_dorm[0][i, 0] = -1;
                    }
                }
                //fine secondo ciclo connettori taglio salvo interambo a fondazione banchina

                if (n == 1)
                {
                    ((XmlElement)xExec).SetAttribute("status", "ok");
                } else
                {
                    ((XmlElement)xExec).SetAttribute("status", "ko");
                }

                ((XmlElement)xExec).SetAttribute("ncomb_min", num_comb_ver.ToString());
                ((XmlElement)xExec).SetAttribute("ntratto_min", num_tratto_ver.ToString());

            }
            catch
            {
                // Any exception inside the check sets the minimum factor to 0, which makes
                // status_verifica_scorrimento and status_verifica_gen zero below. XML attributes
                // written before the exception remain.
                coeffsic_min = 0;
                
            }

            if (connettore_cordolo_parete != null && connettore_cordolo_parete.esiste == 1 && cordolo_solaio.esiste == 1)
            {
                err = b - 2 * connettore_cordolo_parete.dist_a3;
                double VV1 = Vrk_parete / 1000;
                double VV2 = connettore_cordolo_parete.FvRk / 1000;
                Math.Ceiling(VV1 / VV2);
                Math.Floor(err / XLam.connscorr_cordolo_parete.passo_max);
                coeff = VV2;
                if (coeff == 0)
                {
                    err = 999;
                }
            }

            status_verifica_scorrimento = coeffsic_min;
            status_verifica_gen = Math.Min(status_verifica_gen, status_verifica_scorrimento);
            // The negative value -1 marks the trave_banchina check as not applicable and keeps it
            // out of the general status. 999 is harmless in a minimum.
            if (status_verifica_scorrimento_dormfond >= 0)
            {
                status_verifica_gen = Math.Min(status_verifica_gen, status_verifica_scorrimento_dormfond);
            }
            if (status_verifica_scorrimento_fond >= 0)
            {
                status_verifica_gen = Math.Min(status_verifica_gen, status_verifica_scorrimento_fond);
            }

            ((XmlElement)xExec).SetAttribute("csic_min", Math.Round(coeffsic_min, 3).ToString());
            ((XmlElement)xExec).SetAttribute("sovrares_scorr_min", Math.Round(sovrares_scorr_min, 3).ToString());

        }  //fine verifica_scorrimento
    }
}
