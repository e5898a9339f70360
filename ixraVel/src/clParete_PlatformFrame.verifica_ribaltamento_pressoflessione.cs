/*
 * Checks a wall for overturning (ribaltamento) and combined compression and bending
 * (pressoflessione) in every stored load combination and every wall segment of Arr_Lx. Walls of
 * tipo 1 and 2 are passed to other routines; all others follow the path below. First it builds the
 * stud compression capacities for each segment. Then it loops over Sollecitazioni_combinate and
 * works out the tension demand Nsd_thd against the resistance Hd, and the stud compression Ncd_max
 * against Nrdc_tratto. The results are written under the "ribaltamento_pressoflessione" XML node
 * and into the ListVer_ribaltamento and ListVer_pf tables. The smallest safety coefficients go
 * into the status fields and can only lower status_verifica_gen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        //CALCOLI DI VERIFICA
        public void verifica_ribaltamento_pressoflessione(ref clParCalcolo ParamCalcolo)
        {
            // tipo 1 and tipo 2 leave at once, so none of the results below are produced for them
            // here.
            if (this.tipo == 1)
            {
                verifica_pressoflessione_LH(ref ParamCalcolo);
                return;
            }
            if (this.tipo == 2)
            {
                verifica_ribaltamento_XLAM(ref ParamCalcolo);
                return;
            }

            //-----------------------------------------------------------
            //VERIFICA A RIBALTAMENTO e PRESSO-FLESSIONE
            //-----------------------------------------------------------
            double status_verifica_ribaltamento = 999;
            // 999 is the starting value of a running minimum: any computed coefficient below it
            // replaces it, and a value that stays at 999 means no check ran.
            this.status_verifica_ribaltamento = 999;
            this.status_verifica_pressoflessione = 999;

            //Valore negativo indica che valore non è stato calcolato
            sovrares_rib_min = -1;

            // This early exit leaves both status fields at 999 and sovrares_rib_min at -1, and it
            // writes no XML.
            if (this.num_archivio_std == -2) return;

            // Segment index and combination number of the smallest overturning coefficient,
            // written later as ntratto_min and ncomb_min.
            int pos_ver_s = -1;
            int pos_ver_t = -1;
            double status_verifica_pressoflessione = 999;
            double csic_pf;

            //calcola Nrdc montanti
            double[] Kcx_montanti = new double[this.Arr_Lx.GetLength(0)];
            double[] Nrdc_montanti = new double[this.Arr_Lx.GetLength(0)];

            // The normal stud width is saved here because the loop below may change montante.b for
            // a segment.
            double b_ribalt = montante.b;

            for (int k = 0; k < (Arr_Lx.GetLength(0)); k++)
            {
                // Stud free length in metres: the segment height (column 2) minus two plate
                // thicknesses. For example, (2800 − 2·80)/1000 = 2.64 m.
                double l_ribalt2 = (Arr_Lx[k, 2] - this.trave.b * 2) / 1000;

                // If the plate is rotated 90°, its h takes the place of its b as the thickness
                // subtracted.
                if (this.trave.Rz == 90) l_ribalt2 = (Arr_Lx[k, 2] - this.trave.h * 2) / 1000;

                // In a segment shorter than the stud's free length, the wider lateral stud width
                // is used when the corner multiplier makes it larger than the normal width.
                // montante.b is changed in place and restored for each segment and after the loop.
                montante.b = b_ribalt;
                if (montante_spigolo_startend * montante_lat_b > montante.b && Arr_Lx[k, 0] < 1000 * l_ribalt2)
                {
                    montante.b = montante_lat_b;
                }
                // Converts the length back to millimetres so that inst_calcola_parametri
                // recomputes inst_Kcx for this segment's free length.
                montante.L = 1000 * l_ribalt2;
                montante.inst_calcola_parametri();

                Kcx_montanti[k] = montante.inst_Kcx;
                Nrdc_montanti[k] = montante.legno.fc0k * montante.inst_Kcx * montante.b * montante.h;
            }

            // Restores the normal width. montante.L still holds the last segment's length, so
            // K_rdc_montante below uses that length.
            montante.b = b_ribalt;
            montante.inst_calcola_parametri();

            double K_rdc_montante = montante.legno.fc0k * montante.inst_Kcx * montante.b * montante.h;

            // The clear distance between studs: the spacing minus one stud width.
            double interasse = passo_montanti - montante.b; //interasse montanti
            double kc90 = clFunctionsGen.kc90(ref this.trave.legno, this.trave.h, montante.b, interasse, 0, true);
            // Bearing capacity of the plate under a stud, taken over a length of b + 60 and a
            // depth of montante.h.
            double Fc90_max_rdt = kc90 * this.trave.legno.fc90k * (montante.b + 60) * montante.h;
            // Defaults to the normal stud capacity when no montante_unico_b stud is set.
            var Nrd_taj_comp = K_rdc_montante;

            double[] Nrd_taj_comp_arr = new double[this.Arr_Lx.GetLength(0)];
            clTrave gTrave;

            //verifica se esiste montante intermedio 2 h
            if (this.montante_unico_b > 0)
            {
                // The stud is copied through an XML write/read round trip, so changing the copy's
                // width and length leaves montante untouched.
                gTrave = new clTrave();
                gTrave.xml_read(this.montante.xml_write(ref XmlDoc));
                gTrave.b = this.montante_unico_b;
                gTrave.L = this.montante.L;
                gTrave.inst_calcola_parametri();

                Nrd_taj_comp = montante.legno.fc0k * gTrave.b * montante.h;

                for (int k = 0; k < (Arr_Lx.GetLength(0)); k++)
                {
                    Nrd_taj_comp_arr[k] = Nrd_taj_comp * Kcx_montanti[k];
                }
                Nrd_taj_comp *= gTrave.inst_Kcx;
            }

            //compatta al max resistenza montanti con resistenza compressione trave
            if (ParamCalcolo.verifica_compr_telaio_opt == 1)
            {
                // With verifica_compr_telaio_opt = 1, the stud capacity can never exceed the
                // plate's bearing capacity, both overall and per segment.
                K_rdc_montante = System.Math.Min(K_rdc_montante, Fc90_max_rdt);

                for (int k = 0; k < (Arr_Lx.GetLength(0)); k++)
                {
                    Nrdc_montanti[k] = System.Math.Min(Nrdc_montanti[k], Fc90_max_rdt);
                }
            }

            // Design tension resistance, set again for each combination. It is the numerator of
            // csic_rib and also caps the connector force.
            double Hd = 0.0;

            //------------------------------
            //Inserimento risultati su XML
            //----------------------------
            XmlNode xNodeVerRP = xVerifiche.SelectSingleNode("ribaltamento_pressoflessione");
            // The node and its cl_serv, norma and UM attributes are made only once. Later runs
            // reuse the node.
            if (xNodeVerRP == null)
            {
                // Created through the owner document so that it can be appended under xVerifiche.
                xNodeVerRP = xVerifiche.OwnerDocument.CreateElement("ribaltamento_pressoflessione");
                xVerifiche.AppendChild(xNodeVerRP);
                ((XmlElement)xNodeVerRP).SetAttribute("cl_serv", this.classe_servizio.ToString());
                ((XmlElement)xNodeVerRP).SetAttribute("norma", this.NOrme[Norma]);
                ((XmlElement)xNodeVerRP).SetAttribute("UM", "kN");
            }
            // Clearing InnerText removes every child from earlier runs, so the combinazione and
            // tratto nodes are rebuilt each time. The node's own attributes stay.
            xNodeVerRP.InnerText = "";

            bool verificato = true;

            // If anything inside the try throws, the catch block sets both coefficients to 0. That
            // marks the wall as failed instead of leaving 999.
            try
            {
                verificato = true;
                int pos_ver_s_pf_tmp = -1;
                int pos_ver_t_pf_tmp = -1;

                // This Norma is the one gammaM uses for every combination below.
                Norma = ParamCalcolo.Norma;

                //Colonne: coeff. sicurezza, Nrd thd, Nsd thd, taglio sismico parallelo, numero combinazione
                ListVer_ribaltamento = new List<double[,]>();
                // Row set 0 is the envelope: for each segment it holds the lowest coefficient over
                // all combinations, with the combination number in column 4. Each combination
                // appends its own four-column array after it.
                double[,] ListVer_ribaltamento1 = new double[Arr_Lx.GetLength(0), 5];
                ListVer_ribaltamento.Add(ListVer_ribaltamento1);

                //Colonne: coeff. sicurezza, Nrdc, Ncd max, taglio sismico parallelo, numero combinazione
                ListVer_pf = new List<double[,]>();
                double[,] Pr_pf;
                double[,] ListVer_pf1 = new double[Arr_Lx.GetLength(0), 5];
                ListVer_pf.Add(ListVer_pf1);

                // Each soll gives one combinazione XML node. For each segment of that soll, the
                // overturning and compression coefficients are computed.
                foreach (clSollecitazione soll in this.Sollecitazioni_combinate)
                {
                    // Starts as 1 (passing). Any failing segment in this combination sets it to 0.
                    int index = 1;

                    // Runs before soll.Ni and soll.Nf are read for each segment further down.
                    clFunctionsGen.func_calcola_Ni_soll(soll, Arr_Lx);
                    var SollecitazioniOld = new double[soll.V.Length];
                    for (var kt = 0; kt < SollecitazioniOld.Length; kt++)
                    {
                        SollecitazioniOld[kt] = soll.V[kt];
                    }

                    // A seismic combination (soll.tipo > 0) uses gM_sism_2018 in place of the
                    // normative factor when that value is positive.
                    double gamma_M = clFunctionsGen.gammaM(Norma, "", colonna2018, soll.tipo, gM_sism_2018, 1);
                    if (gM_sism_2018 > 0 && soll.tipo > 0) gamma_M = gM_sism_2018;
                    double kmod_soll = this.kmod(0, this.classe_servizio, soll.idurata_carico_min);

                    XmlNode xNodeVerRP_comb = xNodeVerRP.SelectSingleNode("combinazione[@numero='" + soll.numero + "']");

                    // The factor that turns characteristic values into design values. For example,
                    // 0.9 / 1.3 ≈ 0.692.
                    double kmod_gM = kmod_soll / gamma_M;
                    double Nrdc = K_rdc_montante * kmod_gM;

                    // Hd is the smaller of the scaled Nrk_thd[0] and the unscaled Nrk_thd[1]. If
                    // that minimum is 0, the larger one is used instead. For example, with [20000,
                    // 0] and kmod_gM 0.692, the minimum is 0, so Hd = 13846.
                    Hd = Math.Min(Nrk_thd[0] * kmod_gM, Nrk_thd[1]);
                    if (Hd == 0)
                    {
                        Hd = Math.Max(Nrk_thd[0] * kmod_gM, Nrk_thd[1]);
                    }

                    // With a tie-down plate and no second value, only the first value scaled by
                    // kmod_gM is used.
                    if (piastra_tiedown.esiste == 1 && Nrk_thd[1] == 0)
                    {
                        Hd = Nrk_thd[0] * kmod_gM;
                    }

                    // This only warns. The run continues, and every design capacity for this
                    // combination becomes 0.
                    if (kmod_gM == 0)
                    {
                        MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + this.numero + " - combinazione " + soll.numero + ")");
                    }

                    // Hd and Nrdc are written only when the node is created, using the values of
                    // this pass.
                    if (xNodeVerRP_comb == null)
                    {
                        xNodeVerRP_comb = xVerifiche.OwnerDocument.CreateElement("combinazione");
                        xNodeVerRP.AppendChild(xNodeVerRP_comb);
                        ((XmlElement)xNodeVerRP_comb).SetAttribute("numero", soll.numero.ToString());
                        ((XmlElement)xNodeVerRP_comb).SetAttribute("tag", soll.tag.ToString());
                        ((XmlElement)xNodeVerRP_comb).SetAttribute("idurata_carico_min", soll.idurata_carico_min.ToString());
                        ((XmlElement)xNodeVerRP_comb).SetAttribute("tipo", soll.tipo.ToString());
                        ((XmlElement)xNodeVerRP_comb).SetAttribute("Nrd_thd", Math.Round(Hd / 1000, 2).ToString());
                        ((XmlElement)xNodeVerRP_comb).SetAttribute("Nrdc_1", Math.Round(Nrdc / 1000, 2).ToString());
                        ((XmlElement)xNodeVerRP_comb).SetAttribute("umN", "kN");
                    }

                    // New arrays for this combination. Their slots are filled segment by segment,
                    // and slot c+1 of each list belongs to the c-th combination.
                    ListVer_ribaltamento1 = new double[Arr_Lx.GetLength(0), 4];
                    ListVer_ribaltamento.Add(ListVer_ribaltamento1);
                    Pr_pf = new double[Arr_Lx.GetLength(0), 4];
                    ListVer_pf.Add(Pr_pf);

                    double FaxRk = 0;
                    // The connector withdrawal strength is used only when hierarchy option
                    // verifica_GR_opt is below 3 and the overturning flag verifica_GR_opt_rib is
                    // on.
                    if (ParamCalcolo.verifica_GR_opt < 3 && ParamCalcolo.verifica_GR_opt_rib == 1)
                    {
                        FaxRk = connettore_scorrimento.FaxkRk;
                    }

                    for (int k = 0; k < Arr_Lx.GetLength(0); k++)
                    {
                        // Stays at 999 for a segment too short to hold two studs, because no
                        // overturning check runs for it.
                        double csic_rib = 999;

                        // From here on, K_rdc_montante and Nrdc hold the (possibly capped)
                        // capacity of segment k.
                        K_rdc_montante = Nrdc_montanti[k];
                        Nrdc = K_rdc_montante * kmod_gM;
                        double Nrdc_tratto = Nrdc;
                        // The smallest width among the studs found in this segment. A narrower
                        // stud lowers Nrdc_tratto.
                        double b_min_montante = montante.b;
                        List<double> l_tmp = new List<double>();

                        // Column 1 of Arr_Lx is the segment's starting x, and column 0 is its
                        // length.
                        double x_ini = this.Arr_Lx[k, 1];
                        double x_fin = this.Arr_Lx[k, 1] + this.Arr_Lx[k, 0];
                        double l_tratto = this.Arr_Lx[k, 0];
                        double sxi_num = 0;
                        double sxi_den1 = 0;
                        double maggiorazioneDistanza = 0;
                        double Vsd_rib = 0;

                        // In a segment at least one panel long, sxi_den1 is the sum of squared
                        // stud distances from the panel centre, with studs evenly spaced inside
                        // one panel. For example, with b_max 1250, b 60 and 5 studs: passo is
                        // 297.5, the two end terms are 595², and the inner terms are 297.5², 0 and
                        // 297.5².
                        if (l_tratto >= this.b_max_pannello && this.b_max_pannello > 0)
                        {
                            double passo = (this.b_max_pannello - montante.b) / (this.numero_montanti_x_pannello - 1);
                            sxi_den1 += Math.Pow(this.b_max_pannello / 2 - montante.b / 2, 2);
                            sxi_den1 += Math.Pow(this.b_max_pannello / 2 - montante.b / 2, 2);

                            for (int ii = 1; ii < this.numero_montanti_x_pannello - 1; ii++)
                            {
                                sxi_den1 += Math.Pow(this.b_max_pannello / 2 - (ii * passo + montante.b / 2), 2);
                            }
                        }
                        else
                            for (int ii = 0; ii < this.PosMontanti.Count; ii++)
                            {
                                // A stud belongs to the segment when x_ini ≤ x ≤ x_fin, ends
                                // included. A stud with a negative position is placed at the
                                // segment end.
                                if (!(this.PosMontanti[ii][0] < x_ini || this.PosMontanti[ii][0] > x_fin))
                                {
                                    double xi = this.PosMontanti[ii][0] - x_ini;
                                    if (this.PosMontanti[ii][0] < 0) xi = l_tratto;
                                    sxi_den1 += Math.Pow(xi - l_tratto / 2, 2);
                                }
                            }

                        // Looked up by segment index so there is one tratto node per segment
                        // inside each combination.
                        XmlNode xNodeVerRP_comb_trat = xNodeVerRP_comb.SelectSingleNode("tratto[@numero='" + k + "']");
                        if (xNodeVerRP_comb_trat == null)
                        {
                            xNodeVerRP_comb_trat = xVerifiche.OwnerDocument.CreateElement("tratto");
                            xNodeVerRP_comb.AppendChild(xNodeVerRP_comb_trat);
                            ((XmlElement)xNodeVerRP_comb_trat).SetAttribute("numero", k.ToString());
                        }

                        int numero_montanti;
                        double N_tratto, Ni_tratto, Nf_tratto, Nsd_thd, V_sism;

                        //caso in cui il pannello sia minore di due montanti
                        if (l_tratto < 2 * montante.b)
                        {
                            // With fewer than two stud widths of length, every demand is 0 and
                            // csic_rib stays at 999. The compression check below then sees Ncd_max
                            // = 0.
                            numero_montanti = 0;
                            Ni_tratto = 0;
                            Nf_tratto = 0;
                            N_tratto = 0;
                            Nsd_thd = 0;
                            V_sism = 0;
                        }
                        else
                        {
                            //caso in cui ci siano più di due montanti o solo due montanti
                            maggiorazioneDistanza = 0;
                            // Collects the studs in the segment and sums their squared distances
                            // from the midpoint into sxi_num. maggiorazioneDistanza is the largest
                            // distance back from the segment end, leaving out the first stud of
                            // PosMontanti.
                            for (int ii = 0; ii < this.PosMontanti.Count; ii++)
                            {
                                if (!(this.PosMontanti[ii][0] < x_ini || this.PosMontanti[ii][0] > x_fin))
                                {
                                    double xi = this.PosMontanti[ii][0] - x_ini;
                                    if (this.PosMontanti[ii][0] < 0) xi = l_tratto;
                                    l_tmp.Add(xi);

                                    sxi_num += Math.Pow(xi - l_tratto / 2, 2);

                                    if (ii > 0) maggiorazioneDistanza = Math.Max(maggiorazioneDistanza, l_tratto - xi);

                                    // Column 1 of PosMontanti is the stud width. A stud narrower
                                    // than montante.b limits the segment's capacity to the
                                    // narrow-stud value Nrd_taj_comp.
                                    if (this.PosMontanti[ii][1] < b_min_montante)
                                    {
                                        b_min_montante = this.PosMontanti[ii][1];
                                        Nrdc_tratto = System.Math.Min(Nrdc, Nrd_taj_comp * kmod_gM);
                                    }
                                }
                            }
                            // The stud count found above, later used to share N_tratto and the
                            // bending force among the studs.
                            numero_montanti = l_tmp.Count;

                            // Vsd_rib is the shear used for overturning. It starts as |V| and may
                            // be raised by the capacity-design and parallel-seismic branches
                            // below.
                            double Vsd = soll.V[k];
                            Vsd_rib = Math.Abs(Vsd);
                            N_tratto = soll.N[k];

                            double dV_GR = 0;
                            // Height-to-length ratio, which turns an extra shear into an extra end
                            // tension.
                            double rapp_h_l = Arr_Lx[k, 2] / Arr_Lx[k, 0];

                            //gerarchia delle resistenze
                            if (soll.tipo > 0 && ParamCalcolo.verifica_GR_opt == 0)
                            {
                                // Option 0 (seismic): the shear becomes the wall resistance times
                                // kmod_gM times gRd, even if that is lower than Vsd. dV_GR counts
                                // only the increase.
                                double Vgr = Vrk_parete_arr[k] * kmod_gM * ParamCalcolo.verifica_GR_gRd;
                                Vsd_rib = Vgr;
                                dV_GR = Math.Max(0, Vgr - Math.Abs(Vsd));
                            }
                            if (soll.tipo > 0 && ParamCalcolo.verifica_GR_opt == 1)
                            {
                                // Option 1: the applied shear is scaled by q/1.5. For example, q =
                                // 3 doubles it.
                                double Vgr = Math.Abs(Vsd) * ParamCalcolo.q / 1.5;
                                Vsd_rib = Vgr;
                                dV_GR = Math.Max(0, Vgr - Math.Abs(Vsd));
                            }
                            if (soll.tipo == 1 && ParamCalcolo.verifica_GR_opt == 2)
                            {
                                // Option 2 applies only to tipo 1 and takes the smaller of the
                                // resistance-based and q-based shears.
                                double Vgr_res = Vrk_parete_arr[k] * kmod_gM * ParamCalcolo.verifica_GR_gRd;
                                double Vgr_q = Math.Abs(Vsd) * ParamCalcolo.q / 1.5;
                                Vsd_rib = Math.Min(Vgr_res, Vgr_q);
                                dV_GR = Math.Max(0, Math.Min(Vgr_res, Vgr_q) - Math.Abs(Vsd));
                            }
                            // For example, a 10 kN shear increase on a 2800 × 1250 segment adds 10
                            // · 2.24 = 22.4 kN of end tension.
                            double dN_GR = dV_GR * rapp_h_l;

                            //verifiche sisma parallelo
                            V_sism = 0;
                            if (verifica_sisma_parallelo_opt == 1 && soll.tipo == 1)
                            {
                                // The total parallel seismic shear V_sism_parallelo_tot[2] is
                                // shared out by the segment's normalised stiffness
                                // klat_arr_normalized[k]. It is then scaled to match the active
                                // hierarchy option.
                                V_sism = Math.Abs(V_sism_parallelo_tot[2]) * klat_arr_normalized[k];
                                if (ParamCalcolo.verifica_GR_opt == 1)
                                {
                                    V_sism = V_sism * ParamCalcolo.q / 1.5;
                                }
                                if (ParamCalcolo.verifica_GR_opt == 2)
                                {
                                    V_sism = Math.Min(V_sism * ParamCalcolo.q / 1.5, Vrk_parete_arr[k] * kmod_gM);
                                }
                                // If the wall has no lateral stiffness, there is no parallel
                                // seismic shear.
                                if (Klat == 0)
                                {
                                    V_sism = 0;
                                }
                                // The overturning shear is the larger of the hierarchy shear and
                                // the parallel seismic shear.
                                Vsd_rib = Math.Max(Vsd_rib, Math.Abs(V_sism));
                            }

                            // Only the part of V_sism above |Vsd| adds axial force, again scaled
                            // by height/length.
                            double dN_sism = Math.Max(0, V_sism - Math.Abs(Vsd)) * Arr_Lx[k, 2] / Arr_Lx[k, 0];
                            Ni_tratto = soll.Ni[k];
                            Nf_tratto = soll.Nf[k];
                            // Math.Sign pushes each end force further from zero in its own
                            // direction. An end force that is exactly 0 gets nothing.
                            Ni_tratto += Math.Sign(Ni_tratto) * dN_sism;
                            Nf_tratto += Math.Sign(Nf_tratto) * dN_sism;
                            double Nsd_V = Math.Max(V_sism, Math.Abs(Vsd)) * Arr_Lx[k, 2] / Arr_Lx[k, 0];

                            // Segments with stiffness take N as the sum of the end forces. The
                            // others split N_tratto equally between both ends.
                            if (Klat_arr[k] > 0)
                            {
                                N_tratto = Ni_tratto + Nf_tratto;
                            }
                            else
                            {
                                Ni_tratto = N_tratto / 2;
                                Nf_tratto = Ni_tratto;
                            }

                            // The tension demand is the larger end force, with Ni floored at 0.
                            Nsd_thd = Math.Max(Math.Max(0, Ni_tratto), Nf_tratto);
                            if (ParamCalcolo.verifica_rib_platform_opt == 1)
                            {
                                // Platform option 1 halves the demand, as if it were shared by two
                                // anchorages.
                                Nsd_thd /= 2;
                            }

                            //Nsd aggiuntivo tra piani
                            double Nsd_agg = Nsd_agg_rib * Arr_Lx[k, 0] / 2;
                            Nsd_thd = Math.Max(10, Nsd_thd - Nsd_agg);

                            (xNodeVerRP_comb_trat as XmlElement).SetAttribute("Nsd_thd_max_calc", Math.Round(Nsd_thd / 1000, 2).ToString());
                            Nsd_thd += Math.Sign(Nsd_thd) * dN_GR;

                            double Nsd_scorrim = 0;
                            if (soll.tipo == 1 && ParamCalcolo.verifica_GR_opt < 3 && ParamCalcolo.verifica_GR_opt_rib == 1)
                            {
                                double Frd_conn = kmod_gM * FaxRk;
                                double Fv = Math.Min(Hd / 2, Frd_conn);
                                Fv *= connettore_scorrimento_num[k];
                                Nsd_scorrim = Fv / 2;

                                (xNodeVerRP_comb_trat as XmlElement).SetAttribute("Nsd_scorrim", Math.Round(Nsd_scorrim / 1000, 2).ToString());

                                // b here is the field b, not montante.b. Connectors sit at equal
                                // steps with count+1 gaps, so somma_x/b = n(n+1)/(2(n+1)) = n/2.
                                // For example, n = 3 gives 1.5·kmod_gM·FaxRk.
                                double passo_conn = b / (connettore_scorrimento_num[k] + 1);
                                double somma_x = 0;

                                for (int sio = 0; sio < connettore_scorrimento_num[k]; sio++)
                                {
                                    somma_x += (sio + 1) * passo_conn;
                                }

                                Nsd_scorrim = kmod_gM * FaxRk * somma_x / b;

                                // Connectors reduce the demand only when it exceeds Hd, and never
                                // below Hd.
                                if (Nsd_thd > Hd)
                                {
                                    Nsd_thd = Math.Max(Hd, Nsd_thd - Nsd_scorrim);
                                }
                            }

                            csic_rib = Hd / Nsd_thd;

                            if (Nsd_thd == 0)
                            {
                                // Used only when there is no tension demand. The remaining
                                // resistance is compared with the shear-induced force, and the
                                // result is capped at 999.
                                double csic_alt = (Hd - Math.Max(Ni_tratto, Nf_tratto)) / Nsd_V;
                                if (Nsd_V == 0) csic_alt = 999;

                                csic_rib = Math.Min(999, csic_alt);
                            }

                            //calcolo sovraresistenza
                            if (soll.tipo == 1)
                            {
                                // Seismic overstrength: the demand before connectors plus the
                                // connector share, over the largest end tension. -1 marks that no
                                // value has been stored yet, so the first seismic segment replaces
                                // it. After that, only a smaller ratio does.
                                double Rrib = Nsd_thd + Nsd_scorrim;
                                double Nmax = Math.Max(Math.Max(0, Ni_tratto), Nf_tratto);
                                double gR_est = Rrib / Nmax;
                                if (Nmax == 0) gR_est = 999;
                                if (this.sovrares_rib_min < 0)
                                    this.sovrares_rib_min = gR_est;
                                this.sovrares_rib_min = Math.Min(this.sovrares_rib_min, gR_est);
                            }

                            // With option 3, seismic segments keep lowering the wall's minimum
                            // parallel-seismic coefficient.
                            if (soll.tipo > 0 && ParamCalcolo.verifica_GR_opt == 3 && csic_rib < coeff_sic_min_sisma_parall)
                                coeff_sic_min_sisma_parall = csic_rib;
                        }

                        (xNodeVerRP_comb_trat as XmlElement).SetAttribute("Nsd_thd_max", Math.Round(Nsd_thd / 1000, 2).ToString());
                        if (soll.tipo == 1)
                            (xNodeVerRP_comb_trat as XmlElement).SetAttribute("Nsd_thd_max_GR", Math.Round(Nsd_thd / 1000, 2).ToString());

                        (xNodeVerRP_comb_trat as XmlElement).SetAttribute("csic_thd", Math.Round(csic_rib, 2).ToString());

                        // A coefficient lower than every earlier one marks the governing segment
                        // and combination. Their Nsd_thd goes onto the main node.
                        if (csic_rib < status_verifica_ribaltamento)
                        {
                            status_verifica_ribaltamento = csic_rib;
                            pos_ver_s = k;
                            pos_ver_t = soll.numero;

                            (xNodeVerRP as XmlElement).SetAttribute("Nsd_thd_max", Math.Round(Nsd_thd / 1000, 2).ToString());
                        }

                        // Forces are stored in kN, rounded to 2 decimals. The coefficient is kept
                        // unrounded.
                        ListVer_ribaltamento1[k, 0] = csic_rib;
                        ListVer_ribaltamento1[k, 1] = Math.Round(Hd / 1000, 2);
                        ListVer_ribaltamento1[k, 2] = Math.Round(Nsd_thd / 1000, 2);
                        ListVer_ribaltamento1[k, 3] = Math.Round(V_sism / 1000, 2);

                        // Combination numero 1 overwrites the envelope row outright. Later
                        // combinations replace it only with a lower coefficient.
                        if (soll.numero == 1)
                        {
                            ListVer_ribaltamento[0][k, 0] = csic_rib;
                            ListVer_ribaltamento[0][k, 1] = ListVer_ribaltamento1[k, 1];
                            ListVer_ribaltamento[0][k, 2] = ListVer_ribaltamento1[k, 2];
                            ListVer_ribaltamento[0][k, 3] = ListVer_ribaltamento1[k, 3];
                            ListVer_ribaltamento[0][k, 4] = soll.numero;
                        }
                        else
                        {
                            if (csic_rib < ListVer_ribaltamento[0][k, 0])
                            {
                                ListVer_ribaltamento[0][k, 0] = csic_rib;
                                ListVer_ribaltamento[0][k, 1] = ListVer_ribaltamento1[k, 1];
                                ListVer_ribaltamento[0][k, 2] = ListVer_ribaltamento1[k, 2];
                                ListVer_ribaltamento[0][k, 3] = ListVer_ribaltamento1[k, 3];
                                ListVer_ribaltamento[0][k, 4] = soll.numero;
                            }
                        }

                        //presso-flessione
                        double Nsd_c_compr = 0;
                        // The average compression per stud, counting only compressive (negative)
                        // N.
                        if (N_tratto < 0) Nsd_c_compr = N_tratto / numero_montanti;

                        double Nsd_c_pf = 0;
                        double[] taux_pf = new double[7];

                        // The bending share is added only when the two end forces differ.
                        if (Ni_tratto != Nf_tratto)
                        {
                            double cs = 1;
                            double lFictA = l_tratto;
                            // In a segment longer than one panel, the moment is scaled down to one
                            // panel's share and the lever arm is one panel width.
                            if (b_max_pannello > 0 && b_max_pannello < l_tratto)
                            {
                                cs = b_max_pannello / l_tratto;
                                lFictA = b_max_pannello;
                            }

                            // The taux_pf slots are alternative bending forces on the most loaded
                            // stud. Slot 2 is the moment over the sum of squared distances, slot 3
                            // doubles slot 2, slot 4 uses sxi_num, slot 5 spreads the moment over
                            // numero_montanti − 1 studs, and slot 0 is the largest. Slots 1 and 6
                            // stay 0.
                            double Mrib = this.h * Vsd_rib * cs / 2;
                            taux_pf[2] = Mrib * 0.5 * lFictA / sxi_den1;
                            taux_pf[3] = 2 * taux_pf[2];

                            taux_pf[4] = Vsd_rib * this.h * l_tratto / sxi_num;

                            double Nsd_c_dist = Vsd_rib * this.h / (l_tratto - 0.5 * maggiorazioneDistanza);
                            Nsd_c_dist /= (numero_montanti - 1);
                            taux_pf[5] = Nsd_c_dist;

                            taux_pf[0] = Math.Max(taux_pf[2], Math.Max(taux_pf[3], taux_pf[4]));
                            taux_pf[0] = Math.Max(taux_pf[0], taux_pf[5]);
                            // verifica_pf_platform_opt chooses which slot is used.
                            Nsd_c_pf = taux_pf[verifica_pf_platform_opt];
                        }

                        // The demand is the average axial compression plus the bending share.
                        double Ncd_max = Math.Abs(Nsd_c_compr) + Nsd_c_pf;
                        csic_pf = Nrdc_tratto / Ncd_max;
                        // With no compression demand, the coefficient is set to 999 so the
                        // division result is not used.
                        if (Ncd_max == 0) csic_pf = 999;
                        if (csic_pf < status_verifica_pressoflessione)
                        {
                            status_verifica_pressoflessione = csic_pf;
                            pos_ver_s_pf_tmp = k;
                            pos_ver_t_pf_tmp = soll.numero;

                            (xNodeVerRP as XmlElement).SetAttribute("Ncd_max", Math.Round(Ncd_max / 1000, 2).ToString());
                        }

                        (xNodeVerRP_comb_trat as XmlElement).SetAttribute("Ncd_max", Math.Round(Ncd_max / 1000, 2).ToString());

                        (xNodeVerRP_comb_trat as XmlElement).SetAttribute("csic_pf", Math.Round(csic_pf, 2).ToString());

                        // Compression results for this combination, in kN. Column 1 holds the
                        // segment's design capacity.
                        Pr_pf[k, 0] = csic_pf;
                        Pr_pf[k, 1] = Math.Round(Nrdc_tratto / 1000, 2);
                        Pr_pf[k, 2] = Math.Round(Ncd_max / 1000, 2);
                        Pr_pf[k, 3] = Math.Round(V_sism / 1000, 2);

                        // Same envelope rule as the overturning table: numero 1 initialises, and
                        // later combinations keep the lowest coefficient.
                        if (soll.numero == 1)
                        {
                            ListVer_pf[0][k, 0] = csic_pf;
                            ListVer_pf[0][k, 1] = Pr_pf[k, 1];
                            ListVer_pf[0][k, 2] = Pr_pf[k, 2];
                            ListVer_pf[0][k, 3] = Pr_pf[k, 3];
                            ListVer_pf[0][k, 4] = soll.numero;
                        }
                        else
                        {
                            if (csic_pf < ListVer_pf[0][k, 0])
                            {
                                ListVer_pf[0][k, 0] = csic_pf;
                                ListVer_pf[0][k, 1] = Pr_pf[k, 1];
                                ListVer_pf[0][k, 2] = Pr_pf[k, 2];
                                ListVer_pf[0][k, 3] = Pr_pf[k, 3];
                                ListVer_pf[0][k, 4] = soll.numero;
                            }
                        }

                        // A segment fails if either coefficient is below 1, which marks both the
                        // combination and the whole wall as failed.
                        if (csic_rib < 1 || csic_pf < 1)
                        {
                            (xNodeVerRP_comb_trat as XmlElement).SetAttribute("status", "ko");
                            index = 0;
                            verificato = false;
                        }
                        else
                        {
                            (xNodeVerRP_comb_trat as XmlElement).SetAttribute("status", "ok");
                        }
                    }

                    // The saved shears are written back into soll.V when this condition holds.
                    if (soll.tipo == 1 && ParamCalcolo.verifica_GR_gRd < 3)
                    {
                        //- blocco ripristino del vettore combinazione di input ripristino carichi originali
                        for (int sav = 0; sav < SollecitazioniOld.Length; sav++)
                        {
                            soll.V[sav] = SollecitazioniOld[sav];
                        }
                    }

                    // The combination is "ok" only if none of its segments failed.
                    if (index == 1)
                    {
                        (xNodeVerRP_comb as XmlElement).SetAttribute("status", "ok");
                    }
                    else
                    {
                        (xNodeVerRP_comb as XmlElement).SetAttribute("status", "ko");
                    }
                }

                // The wall-level status reflects every segment of every combination.
                if (verificato == true)
                {
                    (xNodeVerRP as XmlElement).SetAttribute("status", "ok");
                }
                else
                {
                    (xNodeVerRP as XmlElement).SetAttribute("status", "ko");
                }

                (xNodeVerRP as XmlElement).SetAttribute("ncomb_min", pos_ver_t.ToString());
                (xNodeVerRP as XmlElement).SetAttribute("ntratto_min", pos_ver_s.ToString());
                (xNodeVerRP as XmlElement).SetAttribute("ncomb_min_pf", pos_ver_t_pf_tmp.ToString());
                (xNodeVerRP as XmlElement).SetAttribute("ntratto_min_pf", pos_ver_s_pf_tmp.ToString());
            }
            catch (Exception)
            {
                (xNodeVerRP as XmlElement).SetAttribute("status", "ko");
                // Zero coefficients make status_verifica_gen 0 below.
                status_verifica_ribaltamento = 0;
                status_verifica_pressoflessione = 0;
            }

            //Serie di verifiche di ribaltamento
            this.status_verifica_ribaltamento = status_verifica_ribaltamento;

            // Stored back into the fields whether or not the try block finished.
            this.status_verifica_pressoflessione = status_verifica_pressoflessione;

            //Calcola la verifica complessiva
            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_pressoflessione);
            // Combined with the existing value, so an earlier lower result from another check is
            // kept.
            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_ribaltamento);

            (xNodeVerRP as XmlElement).SetAttribute("csic_min", Math.Round(status_verifica_ribaltamento, 3).ToString());
            (xNodeVerRP as XmlElement).SetAttribute("csic_min_pf", Math.Round(status_verifica_pressoflessione, 3).ToString());
            (xNodeVerRP as XmlElement).SetAttribute("sovrares_rib_min", Math.Round(sovrares_rib_min, 3).ToString());
        }
    }
}
