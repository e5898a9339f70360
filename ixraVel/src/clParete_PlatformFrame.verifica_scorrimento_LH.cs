/*
 * Computes ratio safety factors (resistance divided by demand) for horizontal shear transfer at
 * three places: along each wall segment listed in Arr_Lx, at the top connectors of the whole wall,
 * and, on the ground level, at the screws of the foundation sill. Results go three ways: into a
 * "scorrimento" XML node under xVerifiche, into the two arrays held by ListVer_scorrimento, and
 * into the status fields. The lowest of those status fields is then folded into
 * status_verifica_gen. A factor of 999 marks a check with nothing to limit it. Connector counts
 * are written back to the instance and to loghouse, and the sill check can also overwrite the sill
 * screw spacing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ixraVel
{ // 1
    public partial class clParete_PlatformFrame
    {
        /// <summary>
        /// Before calling, xVerifiche, Arr_Lx and loghouse must be set. Aperture,
        /// klat_arr_normalized, loghouse.maschiature_efficaci and connettore_scorrimento_num_min
        /// must have entries for every row of Arr_Lx that the loop below reads.
        /// </summary>
        public void verifica_scorrimento_LH(ref clParCalcolo ParamCalcolo)
        {
            int i11, j;
            int num_connettori_scorrimento3;

            double ncis;
            double ncis2;
            double V_1;
            double Vrk_connettore_cordolo;
            double Vsd, Lx_attachment_point, xx2, yy2, max_yol;
            double cs;
            double cs_0;
            double Rd_1;
            double Rd_vite_fond;
            double Ved_xx2yy2_anc_u;
            double num_viti_bancale;
            double pp;
            double kmod_comb;
            double d;
            double dist;
            double lunghezza_svin;
            int num_masch;
            // cs_sisma holds the running minimum over all checks in this call and ends up as
            // status_verifica_scorrimento.
            double cs_sisma = 999;
            // All three factors restart at 999 so that the Math.Min updates below only reflect
            // this call.
            status_verifica_scorrimento = 999;
            status_verifica_scorrimento_dormfond = 999;
            status_verifica_scorrimento_fond = 999;

            // The method leaves here before any XML is written, so the three factors stay at 999
            // and status_verifica_gen is not lowered.
            if (num_archivio_std == -2)
                return;

            int Ned_connettore_top;
            // Resistances from loghouse are divided by 1000 to match the kN unit that the XML node
            // declares.
            double fd_sism_orizz_max = loghouse.Vrd_scorrim_anc_1 / 1000;
            Vrk_scorrimento = loghouse.Vrk_scorrim_1 / 1000;
            if (posizione_H > 0)
            {
                if (Vrk_scorrimento == 0)
                    Vrk_scorrimento = connettore_scorrimento_Vrk / 1000;
            }
            // The horizontal design value per connector is the smaller of the characteristic value
            // and the anchor design cap.
            double fd_sism_orizz = Math.Min(Vrk_scorrimento, fd_sism_orizz_max);
            double Vsd_connettore_top_01 = loghouse.connettore_bot_top.FvRk / 1000;
            int Ned_connettore_top_01 = 1;
            double Ved_vite_dormiente_01 = viti_dormiente_fondazione.FvRk / 1000;
            // When posizione_H is above zero, both the per-connector value and Vrk_scorrimento are
            // replaced by the top connector resistance, so the anchor cap is not applied there.
            if (posizione_H > 0) //UPPER FLOOR
            {
                Vrk_scorrimento = Vsd_connettore_top_01;
                fd_sism_orizz = Vrk_scorrimento;
            }

            XmlNode xNode2;
            XmlNode xNode3;
            // The results node is reused if present; its attributes are set only when it is first
            // created.
            XmlNode xVer1 = xVerifiche.SelectSingleNode("scorrimento");
            if (xVer1 == null)
            {
                xVer1 = xVerifiche.OwnerDocument.CreateElement("scorrimento");
                xVerifiche.AppendChild(xVer1);
                ((XmlElement)xVer1).SetAttribute("cl_serv", classe_servizio.ToString());
                ((XmlElement)xVer1).SetAttribute("norma", NOrme[Norma]);
                ((XmlElement)xVer1).SetAttribute("UM", "kN");
            }

            // Setting InnerText drops every child element from earlier runs, while the attributes
            // of the node are kept.
            xVer1.InnerText = "";


            bool verif_loc = true;
            try
            {
                // One segment per row of Arr_Lx; every per-segment array below is sized by nt.
                int nt = Arr_Lx.GetLength(0);
                double[,] Arr4 = new double[nt, 15];
                double[,] Arr2 = new double[nt, 7];
                verif_loc = true;
                int link_comb = -1;
                int link_tr = -1;
                // Index 0 (Arr4) holds the per-segment summary in columns 0–6, plus the wall-level
                // results in row 0 from column 7 on; index 1 (Arr2) holds the detailed per-segment
                // values.
                ListVer_scorrimento = new List<double[,]>();
                ListVer_scorrimento.Add(Arr4);                
                ListVer_scorrimento.Add(Arr2);

                // The field is reset to -1 on each call.
                sovrares_scorr_min = -1;

                // The normalized stiffness array is rebuilt only when its length differs from
                // Klat_arr, so an array of matching length is reused as it is.
                if(klat_arr_normalized.Length != Klat_arr.Length)                
                    klat_arr_normalized =clFunctionsGen.Array_get_normalized(Klat_arr);

                // The connector counts start from zero on each call, whereas
                // connettore_scorrimento_num_min is only ever raised with Math.Max and so carries
                // earlier minimums forward.
                connettore_scorrimento_num = new int[nt];
                int[] num_viti_max = new int[nt];
                double passo_max = 100;

                // An opening counts as splitting the wall only if it is at least two log heights
                // tall.
                double soglia_scorr_masch = 2 * loghouse.trave.h;

                int escludi_connettori_dove_masc = 1;
                if (escludi_connettori_dove_masc == 0)
                {
                    foreach (clSollecitazione Comb in Sollecitazioni_combinate)
                    {
                        i11 = 1;
                        pp = clFunctionsGen.gammaM(Norma, "", colonna2018, Comb.tipo, gM_sism_2018, 1);
                        if(gM_sism_2018 > 0 && Comb.tipo > 0)
                            pp = gM_sism_2018;
                        kmod_comb = kmod(0, classe_servizio, Comb.idurata_carico_min);

                        xNode2 = xVer1.SelectSingleNode(("combinazione[@numero='" + Comb.numero.ToString() + "']"));

                        cs = kmod_comb / pp;
                        if (cs == 0)
                            MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + numero.ToString() + " - combinazione " + Comb.numero.ToString() + ")");

                        if (xNode2 == null)
                        {
                            xNode2 = xVerifiche.OwnerDocument.CreateElement("combinazione");
                            xVer1.AppendChild(xNode2);
                            ((XmlElement)xNode2).SetAttribute("numero", Comb.numero.ToString());
                            ((XmlElement)xNode2).SetAttribute("tag", Comb.tag.ToString());
                            ((XmlElement)xNode2).SetAttribute("idurata_carico_min", Comb.idurata_carico_min.ToString());
                            ((XmlElement)xNode2).SetAttribute("tipo", Comb.tipo.ToString());
                        }

                        Arr2 = new double[nt, 7];
                        ListVer_scorrimento.Add(Arr2);

                        if (numero == 2)
                            ncis = 0;
                        Ved_xx2yy2_anc_u = 0;
                        if (Comb.numero == 10)
                            ncis = 25 * numero;


                        for (int i = 0; i < nt; i++) //ciclo per ogni cordolo
                        {
                            V_1 = Comb.V[i];
                            d = 0;

                            if (verifica_sisma_parallelo_opt == 1 && (Comb.tipo > 0))
                            {
                                d = Math.Abs(V_sism_parallelo_tot[2]) * klat_arr_normalized[i];
                                if (Klat == 0)
                                    d = 0;

                                if (d != 0)
                                {
                                    V_1 = Math.Max(d, V_1);
                                }
                            }


                            Ved_xx2yy2_anc_u = V_1;


                            xNode3 = xNode2.SelectSingleNode(("tratto[@numero='" + i.ToString() + "']"));
                            if (xNode3 == null)
                            {
                                xNode3 = xVerifiche.OwnerDocument.CreateElement("tratto");
                                xNode2.AppendChild(xNode3);
                                ((XmlElement)xNode3).SetAttribute("numero", i.ToString());
                            }

                            Vsd = Ved_xx2yy2_anc_u;

                            V_1 = Vrk_scorrimento * cs;
                            if (posizione_H == 0)
                                V_1 = Math.Min(V_1, loghouse.Vrd_scorrim_anc_1);

                            ncis = Math.Abs(Vsd / V_1);
                            connettore_scorrimento_num_min[i] = Math.Max(connettore_scorrimento_num_min[i], (int)Math.Ceiling(ncis));

                            if (ncis == Math.Floor(ncis))
                                connettore_scorrimento_num_min[i] = (int)Math.Floor(ncis);

                            connettore_scorrimento_num_min[i] = Math.Max(connettore_scorrimento_num_min[i], 1);


                            connettore_scorrimento_num[i] = Math.Max(connettore_scorrimento_num[i], connettore_scorrimento_num_min[i]);
                            Rd_1 = V_1 * connettore_scorrimento_num[i];


                            if (Rd_1 == 0)
                                ncis = 0;
                            if (connettore_scorrimento_num[i] > 2)
                                ncis = 0;


                            ((XmlElement)xNode3).SetAttribute("Vrd", Math.Round(Rd_1, 3).ToString());
                            ((XmlElement)xNode3).SetAttribute("Vsd", Math.Round(Vsd, 3).ToString());
                            ((XmlElement)xNode3).SetAttribute("Vsp", Math.Round(d, 3).ToString());

                            cs_0 = Math.Min(999, Rd_1 / Math.Abs(Vsd));
                            if (Vsd == 0)
                                cs_0 = 999;
                            Arr2[i, 0] = cs_0;
                            Arr2[i, 1] = Math.Round(Rd_1, 3);
                            Arr2[i, 2] = Math.Round(Vsd, 3);
                            Arr2[i, 3] = Math.Round(d, 3);
                            Arr2[i, 5] = kmod_comb;
                            Arr2[i, 6] = pp;


                            if (numero == 2)
                                ncis = 0;

                            if (ListVer_scorrimento.Count < 3)
                            {
                                ListVer_scorrimento[0][i, 0] = cs_0;
                                ListVer_scorrimento[0][i, 1] = Arr2[i, 1];
                                ListVer_scorrimento[0][i, 2] = Arr2[i, 2];
                                ListVer_scorrimento[0][i, 3] = Arr2[i, 3];
                                ListVer_scorrimento[0][i, 4] = Comb.numero;
                                ListVer_scorrimento[0][i, 5] = Arr2[i, 5];
                                ListVer_scorrimento[0][i, 6] = Arr2[i, 6];
                            }

                            else if (cs_0 < ListVer_scorrimento[0][i, 0])
                            {
                                ListVer_scorrimento[0][i, 0] = cs_0;
                                ListVer_scorrimento[0][i, 1] = Arr2[i, 1];
                                ListVer_scorrimento[0][i, 2] = Arr2[i, 2];
                                ListVer_scorrimento[0][i, 3] = Arr2[i, 3];
                                ListVer_scorrimento[0][i, 4] = Comb.numero;
                                ListVer_scorrimento[0][i, 5] = Arr2[i, 5];
                                ListVer_scorrimento[0][i, 6] = Arr2[i, 6];
                            }

                            status_verifica_scorrimento_fond = Math.Min(status_verifica_scorrimento_fond, cs_0);


                            Rd_vite_fond = Vsd_connettore_top_01 * cs;

                            ncis = Math.Abs(Vsd / Rd_vite_fond);
                            if (Rd_vite_fond == 0)
                                ncis = 999;

                            Ned_connettore_top_01 = Math.Max(Ned_connettore_top_01, (int)Math.Ceiling(ncis));
                            loghouse.connettore_top_num = Ned_connettore_top_01;

                            cs_0 = Math.Min(cs_0, Rd_1 / Math.Abs(Vsd));
                            ((XmlElement)xNode3).SetAttribute("csic", Math.Round(cs_0, 3).ToString());
                            if (cs_0 < 1)
                            {
                                ((XmlElement)xNode3).SetAttribute("status", "ko");
                                i11 = 0;
                                verif_loc = false;
                            }
                            else
                                ((XmlElement)xNode3).SetAttribute("status", "ok");

                            if (cs_0 < cs_sisma)
                            {
                                cs_sisma = cs_0;
                                link_tr = i;
                                link_comb = Comb.numero;
                            }

                            if (cs_0 < coeff_sic_min_sisma_parall && Comb.tipo > 0)
                                coeff_sic_min_sisma_parall = cs_0;
                        }
                        if (i11 == 1)
                            ((XmlElement)xNode2).SetAttribute("status", "ok");
                        else
                            ((XmlElement)xNode2).SetAttribute("status", "ko");
                    }
                }

                escludi_connettori_dove_masc = 1;
                if (escludi_connettori_dove_masc > 0)
                {
                    //**** SCORRIMENTO INTERNO X TAMPONAMENTO                     
                    #region scorrimento_LH_fond 
                    for (int i = 0; i < nt; i++) //ciclo per ogni cordolo
                    {
                        // For each segment, the usable length xx2 starts from the segment length
                        // in column 0 of Arr_Lx.
                        Lx_attachment_point = Arr_Lx[i, 0];
                        xx2 = Lx_attachment_point;
                        // Half of each tall neighbouring opening is added to that length, whether
                        // it lies before (Aperture[i-1]) or after (Aperture[i]). Example: Lx = 800
                        // with a previous opening b = 900 gives xx2 = 1250.
                        if (i > 0 && Aperture[i - 1].h >= soglia_scorr_masch)
                            xx2 = xx2 + Aperture[i - 1].b / 2;

                        if (i < nt - 1 && Aperture[i].h >= soglia_scorr_masch)
                            xx2 = xx2 + Aperture[i].b / 2;

                        // yy2 is the share of lateral stiffness for this segment; it is zero when
                        // the wall has no Klat.
                        yy2 = klat_arr_normalized[i];
                        if (Klat == 0)
                            yy2 = 0;

                        // There must be at least one connector per effective joint. Segments
                        // longer than 1000 also get at least two.
                        num_masch = (int)loghouse.maschiature_efficaci[i];
                        connettore_scorrimento_num_min[i] = Math.Max(connettore_scorrimento_num_min[i], num_masch);

                        if (Lx_attachment_point > 1000)
                            connettore_scorrimento_num_min[i] = Math.Max(connettore_scorrimento_num_min[i], 2);

                        // The demand on the segment is the minimum joint resistance times the
                        // number of joints. When a threaded end bar exists, that bar's resistance
                        // is used instead if it is larger.
                        V_1 = loghouse.Vrk_masch_min * num_masch / 1000;

                        if (loghouse.barra_filettata_extrem.esiste == 1)
                            V_1 = Math.Max(V_1, loghouse.barra_filettata_extrem.FvRk * num_masch / 1000);

                        // The connector count needed to carry the demand is rounded up. Example:
                        // V_1 = 7.2 with fd_sism_orizz = 2.5 gives ceil(2.88) = 3.
                        num_connettori_scorrimento3 = (int)Math.Ceiling(V_1 / fd_sism_orizz);
                        // When there are no joints and viti_taglio is 1, the count is taken
                        // instead from this segment's stiffness share of Vrk_parete, and it is at
                        // least 1.
                        if (V_1 == 0 && loghouse.viti_taglio == 1)
                        {
                            num_connettori_scorrimento3 = (int)Math.Ceiling(yy2 * Vrk_parete / (1000 * fd_sism_orizz));
                            if (num_connettori_scorrimento3 == 0)
                                num_connettori_scorrimento3 = 1;
                        }

                        // With the flag at 1, the count also covers the segment's stiffness share
                        // of the wall resistance.
                        if (escludi_connettori_dove_masc == 1)
                            num_connettori_scorrimento3 = Math.Max(num_connettori_scorrimento3, (int)Math.Ceiling(yy2 * Vrk_parete / (1000 * fd_sism_orizz)));

                        // At most one connector fits per 100 of usable length: xx2 = 1250 allows
                        // 12.
                        num_viti_max[i] = (int)Math.Floor(xx2 / passo_max);
                        connettore_scorrimento_num_min[i] = Math.Max(connettore_scorrimento_num_min[i], num_connettori_scorrimento3);
                        connettore_scorrimento_num[i] = Math.Max(connettore_scorrimento_num_min[i], connettore_scorrimento_num[i]);
                        // The spacing cap is applied last, so it wins over the minimum: a required
                        // 15 capped at 12 leaves 12, and that shortfall shows as a factor below 1.
                        connettore_scorrimento_num[i] = Math.Min(connettore_scorrimento_num[i], num_viti_max[i]);

                        // The factor is the resistance of the connectors divided by the joint
                        // demand. Example: 2.5 × 3 / 7.2 ≈ 1.04.
                        Rd_1 = fd_sism_orizz * connettore_scorrimento_num[i];
                        cs_0 = Rd_1 / V_1;
                        if (V_1 == 0)
                            cs_0 = 999;

                        // Without joint demand, the factor is measured instead against the
                        // segment's share of the wall resistance, scaled by 1000. It is 999 when
                        // either of those is zero.
                        if (V_1 == 0 && loghouse.viti_taglio == 1)
                        {
                            cs_0 = 1000 * Rd_1 / (1 * Vrk_parete * yy2);
                            if (Vrk_parete == 0 || yy2 == 0)
                                cs_0 = 999;
                        }

                        // With viti_taglio at 1 on an upper level, the factor is taken from
                        // status_verifica_taglio. The count is then set from the top connector
                        // spacing dist_a1: for example, 1250 / 250 gives 5. Otherwise a positive
                        // status_verifica_taglio scales any finite factor.
                        if(loghouse.viti_taglio == 1 && posizione_H > 0)
                        {
                            cs_0 = status_verifica_taglio;
                            connettore_scorrimento_num[i] = (int)Math.Ceiling(Lx_attachment_point / loghouse.connettore_bot_top.dist_a1);
                        }
                        else if (status_verifica_taglio > 0 && cs_0 < 999)
                            cs_0 *= status_verifica_taglio;
                        // A segment with no stiffness share carries no load and so gets 999.
                        if (yy2 == 0)
                            cs_0 = 999;

                        // Rounding happens before the factor enters the minimum and the tables, so
                        // every stored copy agrees.
                        cs_0 = Math.Round(cs_0, 4);

                        cs_sisma = Math.Min(cs_sisma, cs_0);

                        status_verifica_scorrimento_fond = Math.Min(status_verifica_scorrimento_fond, cs_0);


                        // Columns hold: factor, resistance, demand, per-connector value, anchor
                        // cap, characteristic value and joint count.
                        Arr2[i, 0] = cs_0;
                        Arr2[i, 1] = Math.Round(Rd_1, 3);
                        Arr2[i, 2] = Math.Round(V_1, 3);
                        Arr2[i, 3] = Math.Round(fd_sism_orizz, 3);
                        Arr2[i, 4] = Math.Round(fd_sism_orizz_max, 3);
                        Arr2[i, 5] = Math.Round(Vrk_scorrimento, 3);
                        Arr2[i, 6] = num_masch;


                        // On this path the list holds only the two arrays added above, so each
                        // segment row is copied straight into columns 0–6 of Arr4.
                        if (ListVer_scorrimento.Count < 3)
                        {
                            ListVer_scorrimento[0][i, 0] = cs_0;
                            ListVer_scorrimento[0][i, 1] = Arr2[i, 1];
                            ListVer_scorrimento[0][i, 2] = Arr2[i, 2];
                            ListVer_scorrimento[0][i, 3] = Arr2[i, 3];
                            ListVer_scorrimento[0][i, 4] = Arr2[i, 4];
                            ListVer_scorrimento[0][i, 5] = Arr2[i, 5];
                            ListVer_scorrimento[0][i, 6] = Arr2[i, 6];
                        }
                        else if (cs_0 < ListVer_scorrimento[0][0, 0])
                        {
                            ListVer_scorrimento[0][i, 0] = cs_0;
                            ListVer_scorrimento[0][i, 1] = Arr2[i, 1];
                            ListVer_scorrimento[0][i, 2] = Arr2[i, 2];
                            ListVer_scorrimento[0][i, 3] = Arr2[i, 3];
                            ListVer_scorrimento[0][i, 4] = Arr2[i, 4];
                            ListVer_scorrimento[0][i, 5] = Arr2[i, 5];
                            ListVer_scorrimento[0][i, 6] = Arr2[i, 6];

                        }
                    }

                    #endregion
                }


                //**** SCORRIMENTO TOP
                j = 7;
                // Wall-level top check: the demand is the larger of the wall resistance (divided
                // by 1000) and the resistance of all joints together.
                int num_viti_tot = loghouse.Maschiature.Count;
                double fs = loghouse.Vrk_masch_min * num_viti_tot / 1000;
                double Vrk_parete_min = Math.Max(Vrk_parete / 1000, fs);

                // The count that fits is found by leaving the edge distance dist_a3 at each end
                // and placing connectors every dist_a1. Example: b = 5000, a3 = 150, a1 = 300
                // gives floor(4700/300) + 1 = 16.
                double dist_conn = b - 2 * loghouse.connettore_bot_top.dist_a3;
                double num_viti_limite = Math.Floor(dist_conn / loghouse.connettore_bot_top.dist_a1) + 1;
                // The count needed for strength is rounded up, and the larger of the two counts is
                // kept and written to loghouse.connettore_top_num. Example: 40 / 2.5 gives 16.
                double num_viti_float = Math.Ceiling(Vrk_parete_min / Vsd_connettore_top_01);

                Ned_connettore_top_01 = (int)Math.Max(num_viti_float, num_viti_limite);
                loghouse.connettore_top_num = Ned_connettore_top_01;

                // The factor is the total connector resistance over the demand, scaled by a
                // positive status_verifica_taglio.
                cs_0 = Vsd_connettore_top_01 * Ned_connettore_top_01 / Vrk_parete_min;
                if (status_verifica_taglio > 0)
                    cs_0 *= status_verifica_taglio;

                cs_sisma = Math.Min(cs_0, cs_sisma);
                // j starts at 7, so columns 7–9 of row 0 of Arr4 hold this factor, the resistance
                // and the demand.
                Arr4[0, j++] = cs_0;
                Arr4[0, j++] = Vsd_connettore_top_01 * Ned_connettore_top_01;
                Arr4[0, j++] = Vrk_parete_min;
                // At this point status_verifica_scorrimento takes the interim minimum, which the
                // sill branch below can copy.
                status_verifica_scorrimento = cs_sisma;

                // The sill screw check runs only on the ground level and only when those screws
                // exist.
                if ((viti_dormiente_fondazione.esiste == 1 && posizione_H == 0))
                {
                    num_viti_tot = viti_dormiente_fondazione.numero_elementi;

                    lunghezza_svin = b;

                    // Openings that start below the height of the first log row interrupt the
                    // sill, so their widths are taken off the screwable length.
                    foreach (clApertura ap in Aperture)
                    {
                        if (ap.y < loghouse.log_0_h * loghouse.trave.h)
                            lunghezza_svin -= ap.b;
                    }

                    // When log_0_h is below 1, the spacing comes from the
                    // viti_dormiente_fondazione_05 set.
                    dist = viti_dormiente_fondazione.dist_a1;
                    if (loghouse.log_0_h < 1)
                        dist = viti_dormiente_fondazione_05.dist_a1;

                    // Screws are placed at spacing dist from one end, so a length of 3000 at
                    // spacing 300 holds 11. A spacing of zero or less gives 999 instead.
                    num_viti_bancale = lunghezza_svin / dist + 1;
                    if (dist <= 0)
                        num_viti_bancale = 999;


                    num_viti_tot = (int)Math.Floor(num_viti_bancale);
                    // The factor is the total screw resistance over the same demand used for the
                    // top check, and it is 999 when Vrk_parete is zero.
                    cs_0 = Ved_vite_dormiente_01 * num_viti_tot / Vrk_parete_min;
                    if (Vrk_parete == 0)
                        cs_0 = 999;

                    // When the factor lies between 0 and 1, the screw count is scaled up to what
                    // would bring it to 1. Example: 10 screws at 0.8 gives ceil(12.5) = 13.
                    if (cs_0 < 1 && cs_0 > 0)
                    {
                        ncis2 = Math.Ceiling(num_viti_tot / cs_0);

                        // The count is capped by max_yol: the screwable length minus twice the
                        // smaller of the two minimum edge distances, at every end next to an
                        // opening or the wall edge. max_yol never goes below zero.
                        max_yol = lunghezza_svin - 2 * (Aperture.Count + 1) * Math.Min(viti_dormiente_fondazione.dist_min_a3c, viti_dormiente_fondazione.dist_min_a3t);
                        if (max_yol < 0)
                            max_yol = 0;

                        pp = Math.Ceiling(max_yol);
                        if (ncis2 > pp)
                            ncis2 = pp;

                        // The spacing is shrunk in proportion: 300 × 10 / 13 rounds to 231. The
                        // factor is then recomputed with the new count.
                        xx2 = Math.Round(dist * num_viti_tot / ncis2);
                        num_viti_tot = (int)ncis2;
                        cs_0 = Ved_vite_dormiente_01 * num_viti_tot / Vrk_parete_min;

                        // The new spacing is written into both sill screw sets, so later calls
                        // start from it.
                        viti_dormiente_fondazione_05.dist_a1 = xx2;
                        viti_dormiente_fondazione.dist_a1 = xx2;
                    }

                    /*** SCALARE SE E' UNA TAVOLA NON STANDARD  ***/
                    if (status_verifica_taglio > 0 && cs_0 < 999)
                        cs_0 *= status_verifica_taglio;

                    // The scaling step only touches finite factors, so a 999 survives it before
                    // rounding.
                    cs_0 = Math.Round(cs_0, 3);

                    // Columns 10–14 of row 0 hold the factor, resistance, demand, spacing and
                    // screw count. These reach the last of Arr4's 15 columns.
                    Arr4[0, j++] = cs_0;
                    Arr4[0, j++] = Ved_vite_dormiente_01 * num_viti_tot;
                    Arr4[0, j++] = Vrk_parete_min;
                    Arr4[0, j++] = dist;
                    Arr4[0, j++] = num_viti_tot;

                    status_verifica_scorrimento_dormfond = cs_0;

                    // When scorrimento_ca is 0 on the ground level, the per-segment factor is
                    // reset to 999, so the sill check stands in for it in the general status.
                    if (scorrimento_ca == 0 && posizione_H == 0)
                        status_verifica_scorrimento_fond = 999;

                }
                else if (posizione_H == 0 && trave_banchina.esiste == 1 && scorrimento_tipo_conn == 0 && scorrimento_ca == 1)
                {
                    // With a concrete sill beam and no dedicated connector type, the sill factor
                    // copies the interim wall minimum.
                    status_verifica_scorrimento_dormfond = status_verifica_scorrimento / 1;
                }
                else
                    status_verifica_scorrimento_dormfond = 999;



                if (connettore_cordolo_parete != null)
                {
                    if (connettore_cordolo_parete.esiste == 1 && cordolo_solaio.esiste == 1)
                    {

                        pp = b - 2 * connettore_cordolo_parete.dist_a3;
                        Ned_connettore_top = (int)Math.Ceiling(Vrk_parete / 1000 / (connettore_cordolo_parete.FvRk / 1000));
                        V_1 = Ned_connettore_top * Math.Floor(pp / XLam.connscorr_cordolo_parete.passo_max);
                        Vrk_connettore_cordolo = connettore_cordolo_parete.FvRk / 1000;

                        if (Vrk_connettore_cordolo == 0)
                            pp = 999;
                    }
                }

                // The overall XML status follows verif_loc, and the links to the governing
                // combination and segment are written as they stand, starting from -1.
                if (verif_loc)
                    ((XmlElement)xVer1).SetAttribute("status", "ok");
                else
                    ((XmlElement)xVer1).SetAttribute("status", "ko");
                ((XmlElement)xVer1).SetAttribute("ncomb_min", link_comb.ToString());
                ((XmlElement)xVer1).SetAttribute("ntratto_min", link_tr.ToString());
            }
            catch
            {
                // Any exception in the checks is caught here, and the factor is forced to zero so
                // the wall reads as failing.
                cs_sisma = 0;
                ((XmlElement)xVer1).SetAttribute("status", "ko");
            }
            // This assignment runs after the catch, so after a failure the zero factor set there
            // still reaches the general status.
            status_verifica_scorrimento = cs_sisma;
            // Each factor can only lower status_verifica_gen, so that field must be reset by the
            // caller before a fresh run.
            status_verifica_gen = Math.Min(status_verifica_gen, status_verifica_scorrimento);
            status_verifica_gen = Math.Min(status_verifica_gen, status_verifica_scorrimento_dormfond);
            status_verifica_gen = Math.Min(status_verifica_gen, status_verifica_scorrimento_fond);
            ((XmlElement)xVer1).SetAttribute("csic_min", Math.Round(cs_sisma, 3).ToString());
            ((XmlElement)xVer1).SetAttribute("sovrares_rib_min", Math.Round(sovrares_rib_min,3).ToString());

        }
    }
} // 1
