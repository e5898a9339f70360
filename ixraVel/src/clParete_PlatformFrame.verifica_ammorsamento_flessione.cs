/*
 * Runs timber checks for one wall against each combined load case in Sollecitazioni_combinate: the
 * nailed stud-to-beam connection of a log-house wall, bending of a beam under out-of-plane seismic
 * load, and bending of studs or log beams under orthogonal load. Each check turns kmod over gammaM
 * into a design factor per combination. It then takes a safety coefficient as resistance over
 * action, or as the reciprocal of a utilisation ratio returned by clFunctionsGen, and keeps the
 * lowest. Depending on the method, results go to row lists kept for printing, to ok/ko nodes under
 * the xVerifiche XML element, and to the status_verifica_* fields, with status_verifica_gen only
 * ever lowered. verifica_flessione passes tipo 1 walls on to verifica_flessione_LH, so callers
 * need only that one entry point for bending.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        /// <summary>
        /// Checks the log-house connector for each combination with nonzero orthogonal shear and
        /// returns printable rows laid out as in the index list below: at most one row for the
        /// governing ordinary combination, plus an "SO" row when orthogonal-seismic results exist.
        /// status_verifica_connessione_montanti ends as the lowest coefficient found, 999 when
        /// nothing went below that start, or -1 when the check does not apply.
        /// </summary>
        public List<string[]> verifica_ammorsamento_pareti_BH()
        {
            /// Collegamento montanti - trave LOG HOUSE
            /// [0] numero parete
            /// [1] numero combinazione ("SO" per sisma ortogonale)
            /// [2] kmod
            /// [3] gM
            /// [4] n chiodi
            /// [5] Rd chiodi (FaxkRk)
            /// [6] Rd chiodi (FvRk)
            /// [7] F1,Ed
            /// [8] coeff. di sicurezza
            /// [9] riga in archivio
            string[] ver = new string[10];
            // Index 0 is reserved for the governing combination; on the early exit the list is
            // returned empty.
            List<string[]> StampaVerificheAmmorsamento = new List<string[]>(); // stringhe di descrizione della verifica
            // Skipped when the connector is absent, no archive row is set (num_archivio_std below
            // 1) or tacco_L is positive; -1 marks the check as not applicable rather than failed.
            if (loghouse.Tacco0_connettore.esiste == 0 || num_archivio_std < 1 || loghouse.tacco_L > 0)
            {
                this.status_verifica_connessione_montanti = -1;
                return StampaVerificheAmmorsamento;
            }                
            else
            {
                // 999 is the start of the minimum search below, so a combination is recorded only
                // if its coefficient is under 999.
                this.status_verifica_connessione_montanti = 999;
            }

            double kmd1 = 0, gmd1 = 0, FvEd = 0;
            string cs_w;
            // The variable named Fax1RkKNxChiodo takes the connector's FvRk and Fv1Rk1KNxChiodo
            // takes FaxkRk; by value, QRdax1 below rests on FaxkRk and QRdv on FvRk, and that is
            // what printed columns 5 and 6 show.
            double Fax1RkKNxChiodo = loghouse.Tacco0_connettore.FvRk, Fv1Rk1KNxChiodo = loghouse.Tacco0_connettore.FaxkRk;
            // The number of transverse rows in the connector's drilling pattern is used as the
            // nail count.
            int nChiodi = loghouse.Tacco0_connettore.foratura.numero_file_trasv;
            // Characteristic group resistance, not yet scaled by kmod/gamma; e.g. 4 nails at 2000
            // give 8000.
            double QRdax1 = nChiodi * Fv1Rk1KNxChiodo;
            double Fax1Rd = 0, kd = 0;
            int ip = 0;
            // Same for the other per-nail value; e.g. 4 nails at 3000 give 12000.
            double QRdv = nChiodi * Fax1RkKNxChiodo;

            // This same array object is the placeholder and is refilled in place whenever a lower
            // coefficient appears, so slot 0 always shows the current minimum.
            StampaVerificheAmmorsamento.Add(ver);
            // Span from Carichi_Orto_max[1], divided by 1000; e.g. 3000 becomes 3.
            double L_m = this.loghouse.Carichi_Orto_max[1] / 1000;
            double Vx, Fv1Rd;
            foreach (clSollecitazione combo in this.Sollecitazioni_combinate)
            {
                // Combinations with zero orthogonal shear are skipped entirely.
                if (combo.Vort[0] != 0)
                {
                    // The two scalings by 1000 cancel, so Vx is Vort[0] times the beam height;
                    // e.g. 2 with h = 200 gives 400.
                    Vx = combo.Vort[0] * 1000;
                    Vx = Vx * loghouse.trave.h / 1000;
                    // End reaction of the distributed load: 400 x 3 / 2 = 600.
                    FvEd = Vx * L_m / 2;  /* Sollecitazione agente sull'assemblaggio */
                    // gammaM for the norm and combination type; a positive gM_sism_2018 replaces
                    // it for combinations whose tipo is above zero.
                    gmd1 = clFunctionsGen.gammaM(this.Norma, "", colonna2018, combo.tipo, gM_sism_2018);
                    if (gM_sism_2018 > 0 && combo.tipo > 0)
                    {
                        gmd1 = gM_sism_2018;
                    }
                    kmd1 = this.kmod(0, this.classe_servizio, combo.idurata_carico_min);
                    // kd turns both characteristic group resistances into design values; e.g. 0.9
                    // / 1.5 = 0.6.
                    kd = kmd1 / gmd1; // kmod/gamma_m
                    // Math.Abs makes the coefficient independent of the shear sign; with the
                    // numbers above, 8000 x 0.6 / 600 = 8.
                    Fax1Rd = Math.Abs(QRdax1 * kd / FvEd);
                    // A zero action means a division by zero; 999 replaces the infinity or NaN it
                    // produced.
                    if (FvEd == 0)
                        Fax1Rd = 999;
                    // With the numbers above, 12000 x 0.6 / 600 = 12, so the value 8 governs.
                    Fv1Rd = Math.Abs(QRdv * kd / FvEd);
                    if (FvEd == 0)
                        Fv1Rd = 999;
                    // Only a new lowest value rewrites the row; the first qualifying combination
                    // fills it unless its coefficient is 999 or more.
                    if (Math.Min(Fax1Rd, Fv1Rd) < status_verifica_connessione_montanti)
                    {
                        ip = 0;
                        status_verifica_connessione_montanti = Math.Min(Fax1Rd, Fv1Rd);
                        ver[ip++] = this.numero.ToString();
                        ver[ip++] = combo.numero.ToString();
                        ver[ip++] = kmd1.ToString();
                        ver[ip++] = gmd1.ToString();
                        ver[ip++] = nChiodi.ToString();
                        // Resistances and action are divided by 1000 for printing; e.g. 4800
                        // prints as 4.80.
                        ver[ip++] = ((Math.Round(QRdax1 * kd / 1000, 2)).ToString("0.00"));
                        ver[ip++] = ((Math.Round(QRdv * kd / 1000, 2)).ToString("0.00"));
                        ver[ip++] = ((Math.Round(FvEd / 1000, 2)).ToString("0.00"));
                        // Precision falls as the coefficient grows: two decimals below 10, one
                        // from 10, none from 100; e.g. 12.345 prints as 12.3.
                        cs_w = ((Math.Round(this.status_verifica_connessione_montanti, 2)).ToString("0.00"));
                        if (this.status_verifica_connessione_montanti >= 10)
                            cs_w = ((Math.Round(this.status_verifica_connessione_montanti, 1)).ToString("0.0"));
                        if (this.status_verifica_connessione_montanti >= 100)
                            cs_w = ((Math.Round(this.status_verifica_connessione_montanti, 0)).ToString("0"));

                        ver[ip++] = cs_w;
                        ver[ip++] = num_archivio_std.ToString();
                        StampaVerificheAmmorsamento[0] = ver;
                    }
                }
            }

            // If no combination filled the placeholder its first entry is still null, so the empty
            // row is dropped and the list may end empty or hold only the SO row.
            if (StampaVerificheAmmorsamento[0][0] == null) StampaVerificheAmmorsamento.RemoveAt(0);
            // verifiche sismica ortogonale
            if (ListVer_SismOrto != null && ListVer_SismOrto.Count > 0)
            {
                // A fresh array, so the governing row already in the list is not overwritten.
                ver = new string[10];
                // Row 0 of the first orthogonal-seismic result supplies kmod (column 2), gamma
                // (column 3) and the acting force (column 11).
                kmd1 = ListVer_SismOrto[0][0, 2];
                gmd1 = ListVer_SismOrto[0][0, 3];
                FvEd = ListVer_SismOrto[0][0, 11];
                kd = kmd1 / gmd1;
                Fax1Rd = Math.Abs(QRdax1 * kd / FvEd);
                if (FvEd == 0) Fax1Rd = 999;
                // The first value alone already lowers the overall status.
                this.status_verifica_connessione_montanti = Math.Min(Fax1Rd, this.status_verifica_connessione_montanti);

                // The second resistance counts only for a positive force; at zero the 999 set
                // above stays, and for a negative force only the first value is used.
                if (FvEd > 0)
                {
                    Fax1Rd = Math.Min(Fax1Rd, Math.Abs(QRdv * kd / FvEd));
                }
                this.status_verifica_connessione_montanti = Math.Min(Fax1Rd, this.status_verifica_connessione_montanti);

                ip = 0;
                ver[ip++] = this.numero.ToString();
                ver[ip++] = "SO";
                ver[ip++] = kmd1.ToString();
                ver[ip++] = gmd1.ToString();
                ver[ip++] = nChiodi.ToString();
                ver[ip++] = ((Math.Round(QRdax1 * kd / 1000, 2)).ToString("0.00"));
                ver[ip++] = ((Math.Round(QRdv * kd / 1000, 2)).ToString("0.00"));
                ver[ip++] = ((Math.Round(FvEd / 1000, 2)).ToString("0.00"));
                // Unlike the ordinary row, the printed coefficient is this row's own Fax1Rd, not
                // the running minimum in the status field.
                cs_w = ((Math.Round(Fax1Rd, 2)).ToString("0.00"));
                if (Fax1Rd >= 10)
                    cs_w = ((Math.Round(Fax1Rd, 1)).ToString("0.0"));
                if (Fax1Rd >= 100)
                    cs_w = ((Math.Round(Fax1Rd, 0)).ToString("0"));

                ver[ip++] = cs_w;
                ver[ip++] = num_archivio_std.ToString();
                StampaVerificheAmmorsamento.Add(ver);
            }
            return StampaVerificheAmmorsamento;
        }
        /// <summary>
        /// Checks a beam in bending under orthogonal seismic load, one row per combination, and
        /// returns the lowest safety coefficient, also stored in status_verifica_SisOrt_PD and
        /// folded into status_verifica_gen. With num_archivio_std equal to -2 it returns 999 before
        /// touching the XML or the result list.
        /// </summary>
        public double verifica_flessione_orizzontale()
        {
            int ipt = 1;
            int stato = 1;
            double csi_min = 999;
            this.status_verifica_SisOrt_PD = 999;
            int ipaz = 0;
            if (this.num_archivio_std == -2) return 999;
            double csi, gmd = 0, kmd = 0, Kser;

            XmlNode nn, pp;
            // The sisma_ortogonale_pd node is reused if present, otherwise created with service
            // class, norm label and units.
            nn = xVerifiche.SelectSingleNode("sisma_ortogonale_pd");
            if (nn == null)
            {
                nn = (XmlElement)(xVerifiche.OwnerDocument.CreateElement("sisma_ortogonale_pd"));
                xVerifiche.AppendChild((XmlElement)nn);
                ((XmlElement)nn).SetAttribute("cl_serv", this.classe_servizio.ToString());
                ((XmlElement)nn).SetAttribute("norma", NOrme[this.Norma]);
                ((XmlElement)nn).SetAttribute("UM", "kN");
            }
            // Clearing the content drops combination children left by a previous run, while the
            // node's own attributes stay.
            nn.InnerText = "";
            ipt = 1; // indice combinazioni
            int ncomb_min = -1;
            int ntratto_min = -1;
            csi = 0;
            // Index 0 is the governing summary row (temp_array, the same object); each combination
            // then appends its own 1 x 12 row.
            ListVer_Fless_orizz = new List<double[,]>(); // verifica a fless orizz su sollecitazioni sismiche ortogonali
            double[,] temp_array = new double[Arr_Lx.GetLength(0), 15];
            ListVer_Fless_orizz.Add(temp_array);

            double V_sism_r;

            double L = this.loghouse.Carichi_Orto_max[1];
            double Kdy = 1;
            // Seismic line load V_sism_parallelo_tot[2] times b spread over L (0 when L is 0), and
            // its simply supported moment V L^2/8 scaled down by 1e6.
            double V = V_sism_parallelo_tot[2] * b;  /* superfice con forza parallela al lato b */
            V_sism_r = V / L;
            if (L == 0) V_sism_r = 0;
            double M = V_sism_r * L * L / 8e6;
            gmd = clFunctionsGen.gammaM(this.Norma, "", colonna2018, 1, gM_sism_2018);
            if (gM_sism_2018 > 0)
                gmd = gM_sism_2018;
            // FC at or below 0 becomes 1 and LC below 1 becomes 0; both fields keep these values
            // after the call.
            if (this.FC <= 0) this.FC = 1;
            if (this.LC < 1) this.LC = 0;
            if (LC > 0 && this.FC > 0) gmd *= this.FC;

            kmd = this.kmod(0, this.classe_servizio, 4);


            // Section and wood of the checked beam: the floor ring beam when it exists, otherwise
            // the wall's trave for tipo 0 or the log-house beam for tipo 1; any other tipo leaves
            // a default clTrave.
            clTrave trav_loc = new clTrave();
            if (this.cordolo_solaio.esiste == 1)
            {
                trav_loc.legno.copia_da_legno(this.cordolo_solaio.legno);
                trav_loc.b = this.cordolo_solaio.b;
                trav_loc.h = this.cordolo_solaio.h;
            }
            else
            {
                if (this.tipo == 0)
                {
                    trav_loc.b = this.trave.b;
                    trav_loc.h = this.trave.h;
                    trav_loc.legno.copia_da_legno(this.trave.legno);
                }
                if (this.tipo == 1)
                {
                    trav_loc.b = this.loghouse.trave.b;
                    trav_loc.h = this.loghouse.trave.h;
                    trav_loc.legno.copia_da_legno(this.loghouse.trave.legno);
                }

            }
            // The span must be set before inst_calcola_parametri derives the instance parameters;
            // inst_Kcy is then fixed at 1.
            trav_loc.L = L;
            trav_loc.inst_calcola_parametri();
            trav_loc.inst_Kcy = 1;
            // These factors are set on the wall's own trave member, not on trav_loc.
            this.trave.inst_Kcx = 1;
            this.trave.inst_Kmx = 1;
            this.trave.inst_Kmy = 1;

            double iter_Msd = 999;
            double csic = 999;
            double V1 = 0;
            double[,] temp_ver_str;
            try
            {
                ipt = 1;
                ncomb_min = -1;
                ntratto_min = -1;
                foreach (clSollecitazione combo in this.Sollecitazioni_combinate)
                {
                    stato = 1;
                    temp_ver_str = new double[1, 12];
                    gmd = clFunctionsGen.gammaM(this.Norma, "", colonna2018, combo.tipo, gM_sism_2018);
                    if (gM_sism_2018 > 0 && combo.tipo > 0)
                        gmd = gM_sism_2018;
                    kmd = this.kmod(0, this.classe_servizio, combo.idurata_carico_min);

                    pp = nn.SelectSingleNode("combinazione[@numero='" + combo.numero.ToString() + "']");
                    // Kser here is kmod/gamma, the design scaling handed to the check routine; a
                    // zero only raises a warning and the check goes on.
                    Kser = kmd / gmd;
                    if (Kser == 0)
                    {
                        MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + this.numero.ToString() + " - combinazione " + combo.numero.ToString() + ")");
                    }
                    if (pp == null)
                    {
                        pp = (XmlElement)(xVerifiche.OwnerDocument.CreateElement("combinazione"));
                        nn.AppendChild(pp);
                        ((XmlElement)pp).SetAttribute("numero", combo.numero.ToString());
                        ((XmlElement)pp).SetAttribute("tag", combo.tag.ToString());
                        ((XmlElement)pp).SetAttribute("idurata_carico_min", combo.idurata_carico_min.ToString());
                        ((XmlElement)pp).SetAttribute("tipo", combo.tipo.ToString());
                    }
                    // Orthogonal pressure on a strip as tall as the beam: e.g. |2| x 1000 x 200 /
                    // 1000 = 400 per metre.
                    double V_ort = 1000 * Math.Abs(combo.Vort[0]);
                    double Lm = L / 1000;
                    double q_ort = V_ort * (trav_loc.h / 1000); /* carico ortogonale distribuito sulla trave */
                    // Simply supported moment and end shear: with L = 3000 (Lm = 3), Msd = 400 x 9
                    // / 8 = 450 and V1 = 400 x 3 / 2 = 600.
                    double Msd = q_ort * Lm * Lm / 8;
                    V1 = q_ort * Lm / 2; // taglio all'imposta
                    // Msd goes in the second moment slot with no axial force; element 0 of the
                    // result is the utilisation ratio and element 5 is stored in column 9.
                    double[] ckv = clFunctionsGen.calcola_cver_presso_flessione(ref trav_loc, 0, Msd, 0, Kser, Kdy, Norma);
                    // Coefficient is the reciprocal of the ratio, 999 for a zero ratio and never
                    // above 999; e.g. 0.25 gives 4.
                    csi = 1 / ckv[0];
                    if (ckv[0] == 0) csi = 999;
                    csi = Math.Min(999, csi);

                    ipaz = 0;
                    // Per-combination row: coefficient, combination number, kmod, gamma, Kmx, Kcx,
                    // span, load, moment, element 5; the last two of its 12 columns stay zero.
                    temp_ver_str[0, ipaz++] = csi;
                    temp_ver_str[0, ipaz++] = combo.numero;
                    temp_ver_str[0, ipaz++] = kmd;
                    temp_ver_str[0, ipaz++] = gmd;
                    temp_ver_str[0, ipaz++] = trav_loc.inst_Kmx;
                    temp_ver_str[0, ipaz++] = trav_loc.inst_Kcx;
                    temp_ver_str[0, ipaz++] = L;
                    temp_ver_str[0, ipaz++] = q_ort;
                    temp_ver_str[0, ipaz++] = Math.Round(Msd, 3);
                    temp_ver_str[0, ipaz++] = Math.Round(ckv[5], 2);

                    // Combination number 1 always seeds the summary row; other combinations
                    // replace it only with a lower coefficient.
                    if (combo.numero == 1 || csi < ListVer_Fless_orizz[0][0, 0])
                    {
                        temp_array[0, 0] = csi;
                        temp_array[0, 1] = 0;
                        temp_array[0, 2] = kmd;
                        temp_array[0, 3] = gmd;
                        temp_array[0, 4] = 1;
                        temp_array[0, 6] = L;
                        temp_array[0, 7] = V_sism_r;
                        temp_array[0, 8] = M;
                        temp_array[0, 9] = ckv[5];
                        temp_array[0, 10] = Math.Round(csic, 2);
                        temp_array[0, 11] = Math.Round(V1, 2);
                        temp_array[0, 13] = Math.Round(iter_Msd, 2);
                        // Copies the per-combination row into the summary, column by column over
                        // its 12 columns.
                        for (ipaz = 0; ipaz < temp_ver_str.GetLength(1); ipaz++)
                            ListVer_Fless_orizz[0][0, ipaz] = temp_ver_str[0, ipaz];
                    }

                    ListVer_Fless_orizz.Add(temp_ver_str);
                    // ncomb_min follows the governing combination; ntratto_min stays -1 in this
                    // method.
                    if (csi < csi_min)
                    {
                        csi_min = csi;
                        ncomb_min = combo.numero;
                    }
                    // A coefficient below 1 fails this combination and the whole check.
                    if (csi < 1)
                    {
                        stato = 0;
                        ipt = 0;
                    }

                    if (stato == 1)
                        ((XmlElement)pp).SetAttribute("status", "ok");
                    else
                        ((XmlElement)pp).SetAttribute("status", "ko");
                }
                // With no combinations the node reads ok, ncomb_min stays -1 and 999 is returned.
                if (ipt == 1)
                    ((XmlElement)nn).SetAttribute("status", "ok");
                else
                    ((XmlElement)nn).SetAttribute("status", "ko");
                ((XmlElement)nn).SetAttribute("ncomb_min", ncomb_min.ToString());
                ((XmlElement)nn).SetAttribute("ntratto_min", ntratto_min.ToString());
            }
            catch
            {
                // Any exception marks the check failed with coefficient 0, whatever was found
                // before it.
                csi_min = 0;
                ((XmlElement)nn).SetAttribute("status", "ko");
            }

            if (csi < csi_min)
                csi_min = csi;
            this.status_verifica_SisOrt_PD = csi_min;
            // status_verifica_gen can only be lowered here, never raised.
            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_SisOrt_PD);
            return csi_min;
        }
        /// <summary>
        /// Bending check of log-house beams. For each combination the beam carries orthogonal
        /// pressure, and the coefficient is the lowest of three: the bending check, a check of a
        /// half-height section under the end reaction, and a bearing capacity over that reaction.
        /// Rows go to ListVer_flessione, status to the flessione XML node and to
        /// status_verifica_flessione.
        /// </summary>
        public void verifica_flessione_LH()
        {

            int ipt = 1;
            int stato = 1;
            double csi_min = 999;
            int idxMax = 6;
            // Index 0 is a summary row one column wider than the 18-column per-combination rows,
            // so its last column stays zero; it exists even after the early return.
            this.ListVer_flessione = new List<double[,]>();
            double[,] temp_ar = new double[1, 12 + idxMax];
            double[,] temp_ar1 = new double[1, 12 + idxMax + 1];
            this.ListVer_flessione.Add(temp_ar1);
            this.status_verifica_flessione = 999;
            if (this.num_archivio_std == -2) return;
            double csi, gmd = 0, kmd = 0;

            XmlNode nn, pp;
            nn = xVerifiche.SelectSingleNode("flessione");
            if (nn == null)
            {
                nn = (XmlElement)(xVerifiche.OwnerDocument.CreateElement("flessione"));
                xVerifiche.AppendChild((XmlElement)nn);
                ((XmlElement)nn).SetAttribute("cl_serv", this.classe_servizio.ToString());
                ((XmlElement)nn).SetAttribute("norma", NOrme[this.Norma]);
                ((XmlElement)nn).SetAttribute("UM", "kN");
            }
            nn.InnerText = "";
            ipt = 1; // indice combinazioni
            int ncomb_min = -1;
            int ntratto_min = -1;
            try
            {
                ipt = 1;
                ncomb_min = -1;
                ntratto_min = -1;
                // Vm is the span from Carichi_Orto_max[1]; Tm is the loaded height, never less
                // than the wall's trave height.
                double Vm = this.loghouse.Carichi_Orto_max[1];
                double Tm = Math.Max(this.loghouse.Carichi_Orto_max[2], this.trave.h);
                // Half-height copy of the log beam, with the same wood and width, for the
                // end-reaction check.
                clTrave temp_trav = new clTrave();
                temp_trav.legno.copia_da_legno(loghouse.trave.legno);
                temp_trav.b = loghouse.trave.b;
                temp_trav.h = loghouse.trave.h * 0.5;
                // Bearing capacity in kN, 1.5 fc90k over half the section area; e.g. fc90k = 2.5,
                // b = 100, h = 200 give Wt = 10000 and 37.5 kN.
                double Wt = (loghouse.trave.b * loghouse.trave.h / 2);
                double N_angolare_LH = 1.5 * loghouse.trave.legno.fc90k * Wt / 1000; // kN  
                foreach (clSollecitazione combo in this.Sollecitazioni_combinate)
                {
                    stato = 1;
                    temp_ar = new double[1, 12 + idxMax];
                    this.ListVer_flessione.Add(temp_ar);

                    gmd = clFunctionsGen.gammaM(this.Norma, "", colonna2018, combo.tipo, gM_sism_2018);
                    if (gM_sism_2018 > 0 && combo.tipo > 0)
                        gmd = gM_sism_2018;

                    kmd = this.kmod(0, this.classe_servizio, combo.idurata_carico_min);

                    pp = nn.SelectSingleNode("combinazione[@numero='" + combo.numero.ToString() + "']");
                    double Kser = kmd / gmd;
                    if (Kser == 0)
                    {
                        MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + this.numero.ToString() + " - combinazione " + combo.numero.ToString() + ")");
                    }
                    if (pp == null)
                    {
                        pp = (XmlElement)(xVerifiche.OwnerDocument.CreateElement("combinazione"));
                        nn.AppendChild(pp);
                        ((XmlElement)pp).SetAttribute("numero", combo.numero.ToString());
                        ((XmlElement)pp).SetAttribute("tag", combo.tag.ToString());
                        ((XmlElement)pp).SetAttribute("idurata_carico_min", combo.idurata_carico_min.ToString());
                        ((XmlElement)pp).SetAttribute("tipo", combo.tipo.ToString());
                    }

                    // Load per unit length over height Tm; e.g. 2 x 200 / 1000 = 0.4.
                    double Vx_dist = Math.Abs(combo.Vort[0]) * Tm / 1000;     /* Taglio ortogonale parete da distribuire ai montanti (verificato ogni modulo)  */                    

                    // With Vm = 3000, Mv = 0.4 x 3000^2 / 8000 = 450, the same moment
                    // verifica_flessione_orizzontale gets from the same numbers.
                    double Mv = Vx_dist * Vm * Vm / 8000;   /* momento dovuto a taglio ortogonale Forza agente sulla parete (es. sisma) perpendicolare alla parete e/o centrata su asse y del montante */
                    // End reaction: 0.4 x 3000 / 2000 = 0.6.
                    double N_eff = Vx_dist * Vm / 2000;     /* Sforzo di compressione all'imposta dovuto al carico ortogonale uniformemente distribuito */
                    double[] add_res = clFunctionsGen.calcola_cver_presso_flessione(ref this.loghouse.trave, 0, Mv, 0, Kser, 1, Norma);
                    double[] temp_tag_tors = clFunctionsGen.calcola_cver_tag_tors(ref temp_trav, N_eff, 0, 0, Kser, 1, Norma);
                    double Kmy = loghouse.trave.inst_Kmy;
                    // The bending ratio is multiplied by the beam's inst_Kmy before inversion; a
                    // zero product gives infinity, capped to 999 on the next line.
                    csi = 1 / (add_res[0] * Kmy);
                    csi = Math.Min(999, csi);
                    double csi1 = 999;
                    // A ratio of zero or less from the end check leaves csi1 at 999.
                    if (temp_tag_tors[0] > 0)
                        csi1 = 1 / temp_tag_tors[0];
                    double csi2 = csi;
                    csi = Math.Min(csi2, csi1);
                    // Bearing coefficient, e.g. Kser 0.6 x 37.5 / 0.6 = 37.5; 999 when the
                    // reaction is zero or less.
                    double f3_d_loc = Kser * N_angolare_LH; /* resistenza laterale */
                    double MDx = f3_d_loc / N_eff;
                    if (N_eff <= 0) MDx = 999;
                    csi = Math.Min(csi, MDx);
                    csi = Math.Min(999, csi);
                    int ims = 0, ids = 0;
                    // 18 columns in order: coefficient, combination, kmod, gamma, montante Kmx and
                    // Kcx, span, load, moment, elements 5 and 0 of the bending result, then Tm/h,
                    // Tm, reaction, end ratio and its element 9, bearing ratio and bearing
                    // capacity.
                    temp_ar[ims, ids++] = csi;
                    temp_ar[ims, ids++] = combo.numero;
                    temp_ar[ims, ids++] = kmd;
                    temp_ar[ims, ids++] = gmd;
                    temp_ar[ims, ids++] = montante.inst_Kmx;
                    temp_ar[ims, ids++] = montante.inst_Kcx;
                    temp_ar[ims, ids++] = Vm;
                    temp_ar[ims, ids++] = Vx_dist;
                    temp_ar[ims, ids++] = Math.Round(Mv, 3);
                    temp_ar[ims, ids++] = Math.Round(add_res[5], 2);
                    temp_ar[ims, ids++] = Math.Round(add_res[0], 2);
                    // add_res[0] is reused as scratch once its ratio has been recorded; it is
                    // overwritten twice more below.
                    add_res[0] = Tm / this.loghouse.trave.h;

                    temp_ar[ims, ids++] = Math.Round(add_res[0], 2);
                    temp_ar[ims, ids++] = Math.Round(Tm, 2);
                    temp_ar[ims, ids++] = Math.Round(N_eff, 2);
                    temp_ar[ims, ids++] = Math.Round(temp_tag_tors[0], 2);
                    temp_ar[ims, ids++] = Math.Round(temp_tag_tors[9], 2);
                    add_res[0] = 1 / MDx;
                    if (MDx == 0) add_res[0] = 999;
                    temp_ar[ims, ids++] = Math.Round(add_res[0], 2);
                    add_res[0] = Kser * N_angolare_LH;

                    temp_ar[ims, ids++] = Math.Round(add_res[0], 2);

                    // Combination 1 seeds the summary row; later combinations replace it only with
                    // a lower coefficient.
                    if (combo.numero == 1 || csi < this.ListVer_flessione[0][ims, 0])
                    {
                        for (ids = 0; ids < temp_ar.GetLength(1); ids++)
                            this.ListVer_flessione[0][ims, ids] = temp_ar[ims, ids];
                    }
                    if (csi < csi_min)
                    {
                        csi_min = csi;
                        ncomb_min = combo.numero;
                    }
                    if (csi < 1)
                    {
                        stato = 0;
                        ipt = 0;
                    }

                    if (stato == 1)
                        ((XmlElement)pp).SetAttribute("status", "ok");
                    else
                        ((XmlElement)pp).SetAttribute("status", "ko");
                }

                if (ipt == 1)
                    ((XmlElement)nn).SetAttribute("status", "ok");
                else
                    ((XmlElement)nn).SetAttribute("status", "ko");
                ((XmlElement)nn).SetAttribute("ncomb_min", ncomb_min.ToString());
                ((XmlElement)nn).SetAttribute("ntratto_min", ntratto_min.ToString());
            }
            catch
            {
                csi_min = 0;
                ((XmlElement)nn).SetAttribute("status", "ko");
            }
            // csic_min is written even after an exception, then holding 0.
            this.status_verifica_flessione = csi_min;

            ((XmlElement)nn).SetAttribute("csic_min", Math.Round(csi_min, 3).ToString());
            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_flessione);
        }
        /// <summary>
        /// Checks studs in bending in each wall segment of Arr_Lx for every combination; tipo 1
        /// walls go to verifica_flessione_LH instead. ListVer_flessione[0] keeps the governing row
        /// of each segment, and each combination adds an 11-column block with one row per segment.
        /// </summary>
        public void verifica_flessione()
        {
            if (this.tipo == 1)
            {
                this.verifica_flessione_LH();
                return;
            }
            int ipt = 1;
            int stato = 1;
            double csi_min = 999;
            this.ListVer_flessione = new List<double[,]>();
            double[,] temp_ar = new double[Arr_Lx.GetLength(0), 11];
            double[,] temp_ar1 = new double[Arr_Lx.GetLength(0), 12];
            this.ListVer_flessione.Add(temp_ar1);
            this.status_verifica_flessione = 999;
            // Returns after the list is reset, so callers still find an empty summary.
            if (this.num_archivio_std == -2) return;
            double csi, gmd = 0, kmd = 0;

            XmlNode nn, pp, pp1;
            nn = xVerifiche.SelectSingleNode("flessione");
            if (nn == null)
            {
                nn = (XmlElement)(xVerifiche.OwnerDocument.CreateElement("flessione"));
                xVerifiche.AppendChild((XmlElement)nn);
                ((XmlElement)nn).SetAttribute("cl_serv", this.classe_servizio.ToString());
                ((XmlElement)nn).SetAttribute("norma", NOrme[this.Norma]);
                ((XmlElement)nn).SetAttribute("UM", "kN");
            }
            nn.InnerText = "";
            ipt = 1; // indice combinazioni
            int ncomb_min = -1;
            int ntratto_min = -1;

            try
            {
                ipt = 1;
                ncomb_min = -1;
                ntratto_min = -1;
                // Capacity of the beam-stud angle bracket, or -1 when none is assigned.
                double b_ag = -1;
                if (this.angolare_PF_trave_montante != null)
                    b_ag = this.angolare_PF_trave_montante.angolare_R2k_tot[0];
                int[] montanti_tratto = new int[Arr_Lx.GetLength(0)];
                System.Collections.Generic.List<double> pos_montanti_tratto;
                // Counts studs per segment: a stud counts when its x lies between the segment
                // start Arr_Lx[i,1] and start plus length Arr_Lx[i,0], both ends included, so a
                // stud on a shared boundary counts for both segments.
                for (int i = 0; i < montanti_tratto.Length; i++)
                {
                    pos_montanti_tratto = new System.Collections.Generic.List<double>();
                    double xt = Arr_Lx[i, 1];
                    double xf = Arr_Lx[i, 1] + Arr_Lx[i, 0];
                    for (int j = 0; j < this.PosMontanti.Count; j++)
                    {
                        if (this.PosMontanti[j][0] >= xt && this.PosMontanti[j][0] <= xf)
                            pos_montanti_tratto.Add(this.PosMontanti[j][0] - xt);
                    }
                    montanti_tratto[i] = pos_montanti_tratto.Count;
                }
                foreach (clSollecitazione combo in this.Sollecitazioni_combinate)
                {
                    stato = 1;
                    temp_ar = new double[Arr_Lx.GetLength(0), 11];
                    this.ListVer_flessione.Add(temp_ar);

                    gmd = clFunctionsGen.gammaM(this.Norma, "", colonna2018, combo.tipo, gM_sism_2018);
                    if (gM_sism_2018 > 0 && combo.tipo > 0)
                        gmd = gM_sism_2018;

                    // kmod is looked up with first argument 0 when no archive row is set or the
                    // wall is tagged trave, otherwise with 1.
                    if (this.num_archivio_std < 0 || this.tag == "trave")
                        kmd = this.kmod(0, this.classe_servizio, combo.idurata_carico_min);
                    else
                        kmd = this.kmod(1, this.classe_servizio, combo.idurata_carico_min);

                    pp = nn.SelectSingleNode("combinazione[@numero='" + combo.numero.ToString() + "']");
                    double Kser = kmd / gmd;
                    if (Kser == 0)
                    {
                        string stamp = "Attenzione: coeff. kmod = 0 (parete " + this.numero.ToString() + " - combinazione " + combo.numero.ToString() + ")";
                        if (this.classe_servizio == 3) stamp += ": \nparete in classe di servizio 3";
                        MessageBox.Show(stamp, "calcolo kmod", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (pp == null)
                    {
                        pp = (XmlElement)(xVerifiche.OwnerDocument.CreateElement("combinazione"));
                        nn.AppendChild(pp);
                        ((XmlElement)pp).SetAttribute("numero", combo.numero.ToString());
                        ((XmlElement)pp).SetAttribute("tag", combo.tag.ToString());
                        ((XmlElement)pp).SetAttribute("idurata_carico_min", combo.idurata_carico_min.ToString());
                        ((XmlElement)pp).SetAttribute("tipo", combo.tipo.ToString());
                    }

                    for (int i = 0; i < Arr_Lx.GetLength(0); i++)
                    {
                        // Each segment gets its own tratto node under the combination node.
                        pp1 = pp.SelectSingleNode("tratto[@numero='" + i.ToString() + "']");
                        if (pp1 == null)
                        {
                            pp1 = (XmlElement)(xVerifiche.OwnerDocument.CreateElement("tratto"));
                            pp.AppendChild(pp1);
                            ((XmlElement)pp1).SetAttribute("numero", i.ToString());
                        }
                        // Free stud length in metres, segment value minus two stud widths; e.g.
                        // (2800 - 2 x 60) / 1000 = 2.68.
                        double LX = (Arr_Lx[i, 2] - this.montante.b * 2) / 1000;
                        // Tributary width per stud: panel width over the spaces between studs in
                        // one panel.
                        double b_carri = (b_max_pannello / (numero_montanti_x_pannello - 1));
                        double Vx_dist = Math.Abs(combo.Vort[0]) * b_carri;     /* Taglio ortogonale parete da distribuire ai montanti (verificato ogni modulo)  */
                        double Mv = Vx_dist * LX * LX / 8;   /* momento dovuto a taglio ortogonale Forza agente sulla parete (es. sisma) perpendicolare alla parete e/o centrata su asse y del montante */
                        int nM = montanti_tratto[i];
                        // Compression is negative in combo.N, so -N[i]/nM is per-stud compression
                        // and tension is clamped to 0; e.g. -12 over 4 studs gives 3. With no
                        // studs the guard replaces whatever the division gave.
                        double N_eff = Math.Max(0, -combo.N[i] / nM); /* Sforzo di compressione dovuto al carico ortogonale uniformemente distribuito */
                        if (nM == 0) N_eff = 0;
                        // montante.L is overwritten in millimetres before each check and keeps the
                        // last segment's value afterwards.
                        this.montante.L = LX * 1000;
                        // Here the moment takes the first slot and N_eff the axial slot.
                        double[] add_res = clFunctionsGen.calcola_cver_presso_flessione(ref this.montante, Mv, 0, N_eff, Kser, 1, Norma);
                        // With a collaborating double panel, the part of the ratio above Nf_collab
                        // (N_eff over stud area) is scaled by E005 J / EIeff_edge and Nf_collab
                        // added back; e.g. 0.8, 0.1 and a scale of 0.5 give 0.45.
                        if (this.b_pannello_collab > 0 && this.pannello_doppio == 1)
                        {
                            //KS4 optimized:  EIeff edge
                            double EIeff_edge = clFunctionsGen.EI_eff(ref this.montante, this.montante.L, this.legno_pannello.E005,
                                this.b_pannello_collab, this.s_pannello, 2 * this.chiodo.Kser(this.legno_pannello, this.montante.legno.rom) / 3, this.r_passo_chiod_vertic * this.chiodo.dist_a1, true);
                            double Nf_collab = N_eff / (montante.b * montante.h);
                            double Jcollab = montante.b * Math.Pow(montante.h, 3) / 12;
                            if (EIeff_edge > 0)
                            {
                                add_res[0] = (add_res[0] - Nf_collab) * (montante.legno.E005 * Jcollab / EIeff_edge) + Nf_collab;
                            }
                        }

                        // Despite its name this is the end shear V L/2; Mr1_eff is the bracket
                        // capacity times 1000 and Kser.
                        double Mv_coll = Vx_dist * LX / 2;   /* taglio dopo la laterale */
                        double Mr1_eff = 1000 * b_ag * Kser;
                        double csi1 = 999;
                        // csi1 is 999 with no shear and 0 when the bracket gives nothing; it is
                        // stored in column 8.
                        if (Mv_coll > 0) csi1 = Mr1_eff / Mv_coll;
                        if (Mr1_eff == 0 && Mv_coll > 0) csi1 = 0;

                        // Reciprocal of the possibly adjusted ratio, capped at 999, and 999 for a
                        // zero ratio.
                        csi = Math.Min(999, 1 / add_res[0]);
                        if (add_res[0] == 0)
                            csi = 999;
                        ((XmlElement)pp1).SetAttribute("Msd", Math.Round(Mv, 3).ToString());
                        ((XmlElement)pp1).SetAttribute("Nsd1", Math.Round(N_eff, 3).ToString());
                        ((XmlElement)pp1).SetAttribute("csic", Math.Round(csi, 3).ToString());

                        temp_ar[i, 0] = csi;
                        temp_ar[i, 1] = Math.Round(Mv, 3);
                        temp_ar[i, 2] = Math.Round(N_eff, 3);
                        temp_ar[i, 3] = kmd;
                        temp_ar[i, 4] = gmd;
                        temp_ar[i, 5] = LX;
                        temp_ar[i, 6] = this.montante.inst_Kmx;
                        temp_ar[i, 7] = this.montante.inst_Kcx;
                        temp_ar[i, 8] = Math.Round(csi1, 2);
                        temp_ar[i, 9] = Math.Round(Mv_coll, 0);
                        temp_ar[i, 10] = Math.Round(Mr1_eff, 0);
                        // Summary columns: coefficient, moment, compression, combination number,
                        // then per-row columns 3 to 10 shifted right by one.
                        if (combo.numero == 1 )
                        {
                            this.ListVer_flessione[0][i, 0] = csi;
                            this.ListVer_flessione[0][i, 1] = temp_ar[i, 1];
                            this.ListVer_flessione[0][i, 2] = temp_ar[i, 2];
                            this.ListVer_flessione[0][i, 3] = combo.numero;
                            this.ListVer_flessione[0][i, 4] = temp_ar[i, 3];
                            this.ListVer_flessione[0][i, 5] = temp_ar[i, 4];
                            this.ListVer_flessione[0][i, 6] = temp_ar[i, 5];
                            this.ListVer_flessione[0][i, 7] = temp_ar[i, 6];
                            this.ListVer_flessione[0][i, 8] = temp_ar[i, 7];
                            this.ListVer_flessione[0][i, 9] = temp_ar[i, 8];
                            this.ListVer_flessione[0][i, 10] = temp_ar[i, 9];
                            this.ListVer_flessione[0][i, 11] = temp_ar[i, 10];
                        }
                        else  if (csi < this.ListVer_flessione[0][i, 0])
                        {
                            this.ListVer_flessione[0][i, 0] = csi;
                            this.ListVer_flessione[0][i, 1] = temp_ar[i, 1];
                            this.ListVer_flessione[0][i, 2] = temp_ar[i, 2];
                            this.ListVer_flessione[0][i, 3] = combo.numero;
                            this.ListVer_flessione[0][i, 4] = temp_ar[i, 3];
                            this.ListVer_flessione[0][i, 5] = temp_ar[i, 4];
                            this.ListVer_flessione[0][i, 6] = temp_ar[i, 5];
                            this.ListVer_flessione[0][i, 7] = temp_ar[i, 6];
                            this.ListVer_flessione[0][i, 8] = temp_ar[i, 7];
                            this.ListVer_flessione[0][i, 9] = temp_ar[i, 8];
                            this.ListVer_flessione[0][i, 10] = temp_ar[i, 9];
                            this.ListVer_flessione[0][i, 11] = temp_ar[i, 10];
                        }
                        if (csi < 1)
                        {
                            ((XmlElement)pp1).SetAttribute("status", "ko");
                            stato = 0;
                            ipt = 0;
                        }
                        else
                        {
                            ((XmlElement)pp1).SetAttribute("status", "ok");
                        }
                        // Global minimum over all segments and combinations, with its segment and
                        // combination.
                        if (csi < csi_min)
                        {
                            csi_min = csi;
                            ntratto_min = i;
                            ncomb_min = combo.numero;
                        }
                    }
                    if (stato == 1)
                        ((XmlElement)pp).SetAttribute("status", "ok");
                    else
                        ((XmlElement)pp).SetAttribute("status", "ko");
                }

                if (ipt == 1)
                    ((XmlElement)nn).SetAttribute("status", "ok");
                else
                    ((XmlElement)nn).SetAttribute("status", "ko");
                ((XmlElement)nn).SetAttribute("ncomb_min", ncomb_min.ToString());
                ((XmlElement)nn).SetAttribute("ntratto_min", ntratto_min.ToString());
            }
            catch
            {
                csi_min = 0;
                ((XmlElement)nn).SetAttribute("status", "ko");
            }
            this.status_verifica_flessione = csi_min;

            ((XmlElement)nn).SetAttribute("csic_min", Math.Round(csi_min, 3).ToString());
            // status_verifica_gen can only be lowered here, never raised.
            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_flessione);
        }
    }
}
