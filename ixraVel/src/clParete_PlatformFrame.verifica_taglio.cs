/*
 * Runs the shear check of a wall for each combined load case, segment by segment, and records the
 * results in ListVer_taglio and under a "taglio" element of xVerifiche. Each method clears that
 * element and derives a factor from kmod over the material gamma. It compares design resistance
 * with ordinary shear and, for seismic cases, with an in-plane seismic share, keeping the lowest
 * safety ratio. Entry 0 of ListVer_taglio is an envelope holding, per segment, the worst result
 * and the combination behind it, followed by one array per combination. verifica_taglio is the
 * general check; verifica_taglio_LH is for loghouse walls and can hand over to
 * verifica_taglio_LH_viti, where resistance comes from a count of shear screws sized from the
 * demand.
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
		/// General wall check: a segment's ratio is design resistance over the absolute design
		/// shear, capped at 999, and any ratio below 1 marks that segment ko.
		/// </summary>
		public void verifica_taglio()
		{
			// list[0] verifica globale: coeff_sic_min, V_rd, V_sd, numero combinazione
			// list[combinazione/i] verifiche complete: coeff_sic_min, Vrd, Vsd, Vsp

			int ok, ok_tot;
			// 999 is the value kept when no combination or segment gives a lower ratio, and it is
			// what status_verifica_taglio then holds.
			double Vrd, Vsd, V_sp, coeff_sic, coeff_sic_min = 999, k, gm, g, kmod_tel;
			int k_min, k_comb_min;

            // The list is rebuilt on each call, so results from earlier calls are dropped.
            ListVer_taglio = new List<double[,]>();
			int tratto;
            double[,] arrVer = new double[this.Arr_Lx.GetLength(0), 4];
            double[,] arrVer0;

			// The envelope has a fifth column for the number of the governing combination, which
			// the per-combination arrays don't carry.
			arrVer0 = new double[this.Arr_Lx.GetLength(0), 5];
            ListVer_taglio.Add(arrVer0);

			// Both statuses are reset before the early return, so a wall that exits here reports
			// 999 and leaves status_verifica_gen unchanged.
			status_verifica_taglio = 999;
            coeff_sic_min_sisma_parall_tag = 999;
			if (this.num_archivio_std == -2)  // parete che sostiene la trave
			{
				return;
			}

            XmlNode xNode, xNode2;
			// The existing "taglio" node is reused if present; its cl_serv, norma and UM
			// attributes are written only when it is first created.
			XmlNode xn = this.xVerifiche.SelectSingleNode("taglio");
			if (xn == null)
			{
				xn = this.xVerifiche.OwnerDocument.CreateElement("taglio");
				this.xVerifiche.AppendChild(xn);
				((XmlElement)xn).SetAttribute("cl_serv", this.classe_servizio.ToString());
				((XmlElement)xn).SetAttribute("norma", this.NOrme[this.Norma]);
				((XmlElement)xn).SetAttribute("UM", "kN");
			}
			// Setting InnerText to empty removes every child node from earlier runs but keeps the
			// element's attributes, so the combination and segment nodes are rebuilt below.
			xn.InnerText = "";

			ok_tot = 1;
            try
            {
                ok_tot = 1;

                k_min = -1;
                k_comb_min = -1;

                // A non-positive FC is forced to 1, so the gamma scaling below cannot zero or flip
                // the divisor.
                if (FC <= 0d)
                    FC = 1;

                // Any LC below 1 becomes 0, so FC scaling applies only when LC is at least 1.
                if (LC < 1)
                    LC = 0;

                // Computed once per call; klat_arr_normalized[tratto] then gives each segment's
                // share of the in-plane seismic shear.
                klat_arr_normalized = clFunctionsGen.Array_get_normalized(Klat_arr);

                foreach (clSollecitazione S in this.Sollecitazioni_combinate)
                {
                    ok = 1;

                    // A fresh array per combination is appended after the envelope, so list entry
                    // i+1 belongs to the i-th combination in iteration order.
                    arrVer = new double[this.Arr_Lx.GetLength(0), 4];
                    ListVer_taglio.Add(arrVer);
                    // recupero tipo di coeff. di sicurezza del materiale
                    gm = clFunctionsGen.gammaM(this.Norma, "", this.colonna2018, S.tipo, gM_sism_2018, 1);
                    // Here the seismic gamma override applies only to combinations of tipo 1,
                    // whereas the loghouse methods apply it to any tipo above 0.
                    if (gM_sism_2018 > 0 && S.tipo == 1)
                        gm = gM_sism_2018;

                    // recupero effetto di durata del carico
                    if (num_archivio_std < 0 || tag == "trave")
                        g = this.kmod(0, this.classe_servizio, S.idurata_carico_min);   //trave
                    else
                        g = this.kmod(1, this.classe_servizio, S.idurata_carico_min);
                    // g uses the first kmod table for beams (negative num_archivio_std or tag
                    // "trave") and the second otherwise; kmod_tel always uses the first table and
                    // is only written to the kmodtel attribute, not used in the resistance.
                    kmod_tel = this.kmod(0, this.classe_servizio, S.idurata_carico_min);

                    // The children were cleared above, so a node is found here only if an earlier
                    // combination in this pass had the same number; that node then keeps the
                    // attributes written for the first one.
                    xNode = xn.SelectSingleNode("combinazione[@numero='" + S.numero.ToString() + "']");

                    // Example: gm 1.5 with FC 1.35 becomes 2.025.
                    if (LC > 0 && FC > 0d)
                        gm = gm * FC;

                    // k turns characteristic resistance into design resistance; for example, kmod
                    // 0.8 over gm 1.3 gives about 0.615. A zero k only triggers a warning, and the
                    // check still runs with zero resistance.
                    k = g / gm;
                    if (k == 0d)
                    {
                        MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " +
                            this.numero.ToString() + " - combinazione " + S.numero.ToString() + ")");
                    }
                    if (xNode == null)
                    {
                        xNode = this.xVerifiche.OwnerDocument.CreateElement("combinazione");
                        xn.AppendChild(xNode);
                        ((XmlElement)xNode).SetAttribute("numero", S.numero.ToString());
                        ((XmlElement)xNode).SetAttribute("tag", S.tag.ToString());
                        ((XmlElement)xNode).SetAttribute("idurata_carico_min", S.idurata_carico_min.ToString());
                        ((XmlElement)xNode).SetAttribute("tipo", S.tipo.ToString());
                        ((XmlElement)xNode).SetAttribute("kmodp", g.ToString());
                        ((XmlElement)xNode).SetAttribute("kmodtel", kmod_tel.ToString());
                    }

                    // Segments are the rows of Arr_Lx, and S.V and Vrk_parete_arr are read at the
                    // same index.
                    for (tratto = 0; tratto < Arr_Lx.GetLength(0); tratto++)
                    {
                        xNode2 = xNode.SelectSingleNode("tratto[@numero='" + tratto.ToString() + "']");
                        if (xNode2 == null)
                        {
                            xNode2 = this.xVerifiche.OwnerDocument.CreateElement("tratto");
                            xNode.AppendChild(xNode2);
                            ((XmlElement)xNode2).SetAttribute("numero", tratto.ToString());
                        }

                        // Dividing by 1E3 matches the "kN" unit attribute. Example: Vrk 20000 with
                        // k 0.615 gives Vrd 12.3, and S.V 8000 gives Vsd 8, so the ratio is about
                        // 1.54.
                        Vsd = S.V[tratto] / 1E3;
                        Vrd = Vrk_parete_arr[tratto] * k / 1E3;

                        ((XmlElement)xNode2).SetAttribute("Vrd", Math.Round(Vrd, 3).ToString());
                        ((XmlElement)xNode2).SetAttribute("Vsd", Math.Round(Vsd, 3).ToString());

                        // Vsd keeps the sign it has in S.V, hence Math.Abs here; the cap keeps
                        // every ratio at 999 or below.
                        coeff_sic = Math.Min(999d, Vrd / Math.Abs(Vsd));
                        // A segment with no ordinary shear starts from 999, and the seismic check
                        // below can still lower it, as in the log method.
                        if (Vsd == 0d)
                            coeff_sic = 999;

                        V_sp = 0d;
                        // Only when the option is on and the combination is seismic (tipo above
                        // 0): the third entry of V_sism_parallelo_tot, in kN and as an absolute
                        // value, times this segment's share. A zero Klat cancels it, and otherwise
                        // the ratio becomes the lower of the two checks against the same Vrd.
                        if (verifica_sisma_parallelo_opt == 1 && S.tipo > 0)
                        {
                            V_sp = Math.Abs(V_sism_parallelo_tot[2] / 1E3) * klat_arr_normalized[tratto];
                            if (Klat == 0)
                                V_sp = 0;

                            if (V_sp != 0d)
                                coeff_sic = Math.Min(coeff_sic, Vrd / Math.Abs(V_sp));
                        }
                        ((XmlElement)xNode2).SetAttribute("Vsp", Math.Round(V_sp, 3).ToString());
                        ((XmlElement)xNode2).SetAttribute("csic", Math.Round(coeff_sic, 3).ToString());

                        // Only the ratio is stored unrounded; the forces are rounded to three
                        // decimals.
                        arrVer[tratto, 0] = coeff_sic;
                        arrVer[tratto, 1] = Math.Round(Vrd, 3);
                        arrVer[tratto, 2] = Math.Round(Vsd, 3);
                        arrVer[tratto, 3] = Math.Round(V_sp, 3);

                        // Combination number 1 overwrites the envelope row outright; any other
                        // combination replaces it only with a lower ratio, so column 4 names the
                        // combination that governs that segment.
                        if (S.numero == 1)
                        {
                            this.ListVer_taglio[0][tratto, 0] = coeff_sic;
                            this.ListVer_taglio[0][tratto, 1] = arrVer[tratto, 1];
                            this.ListVer_taglio[0][tratto, 2] = arrVer[tratto, 2];
                            this.ListVer_taglio[0][tratto, 3] = arrVer[tratto, 3];

                            this.ListVer_taglio[0][tratto, 4] = S.numero;
                        }
                        else if (coeff_sic < this.ListVer_taglio[0][tratto, 0])
                        {
                            this.ListVer_taglio[0][tratto, 0] = coeff_sic;
                            this.ListVer_taglio[0][tratto, 1] = arrVer[tratto, 1];
                            this.ListVer_taglio[0][tratto, 2] = arrVer[tratto, 2];
                            this.ListVer_taglio[0][tratto, 3] = arrVer[tratto, 3];

                            this.ListVer_taglio[0][tratto, 4] = S.numero;
                        }

                        // One failing segment marks its combination and the whole check ko, but
                        // the loop goes on so that every segment still gets a result.
                        if (coeff_sic < 1d)
                        {
                            ((XmlElement)xNode2).SetAttribute("status", "ko");
                            ok = 0;
                            ok_tot = 0;
                        }
                        else
                            ((XmlElement)xNode2).SetAttribute("status", "ok");

                        // Tracks the overall worst ratio and where it occurs; k_min and k_comb_min
                        // stay -1 if no ratio falls below 999.
                        if (coeff_sic < coeff_sic_min)
                        {
                            coeff_sic_min = coeff_sic;
                            k_min = tratto;
                            k_comb_min = S.numero;
                        }

                        // A minimum over seismic combinations only, which is folded into
                        // coeff_sic_min_sisma_parall after the loop.
                        if (coeff_sic < this.coeff_sic_min_sisma_parall_tag && S.tipo > 0)
                        {
                            this.coeff_sic_min_sisma_parall_tag = coeff_sic;
                        }
                    }

                    if (ok == 1)
                    {
                        ((XmlElement)xNode).SetAttribute("status", "ok");
                    }
                    else
                    {
                        ((XmlElement)xNode).SetAttribute("status", "ko");
                    }
                }
                // The whole check is ok only if no segment of any combination failed.
                if (ok_tot == 1)
                {
                    ((XmlElement)xn).SetAttribute("status", "ok");
                }
                else
                {
                    ((XmlElement)xn).SetAttribute("status", "ko");
                }
                ((XmlElement)xn).SetAttribute("ncomb_min", k_comb_min.ToString());
                ((XmlElement)xn).SetAttribute("ntratto_min", k_min.ToString());
            }
            catch (Exception ex)
            {
				// An exception stops the loop but not the method, so the statuses below are still
				// set from the minimum reached so far.
				MessageBox.Show("Errore in fase di verifica a taglio della parete:\n" + ex.Message);
			}
			// Math.Min against the field's current value lets several checks add up to one seismic
			// minimum.
			coeff_sic_min_sisma_parall = Math.Min(coeff_sic_min_sisma_parall, coeff_sic_min_sisma_parall_tag);
			this.status_verifica_taglio = coeff_sic_min;
			// status_verifica_gen can only decrease here, so it holds the lowest ratio over the
			// checks that feed it.
			this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_taglio);


            ((XmlElement)xn).SetAttribute("csic_min", Math.Round(coeff_sic_min, 3).ToString());
		}

		/// <summary>
		/// Loghouse variant: kmod always comes from the first table, shear is taken as an absolute
		/// value, and each row also stores the combination number, kmod and gamma.
		/// </summary>
		public void verifica_taglio_LH()
		{
			// viti_taglio stays 0 on this path and is set to 1 by verifica_taglio_LH_viti, so it
			// records which method produced the stored results.
			this.loghouse.viti_taglio  = 0;
            // Option 2 goes straight to the screw check; option 1 switches to it at the first
            // failing segment.
            if (this.loghouse.opt_viti_taglio == 2)
            {
                verifica_taglio_LH_viti();
                return;
            }

            // list[0] verifica globale: coeff_sic_min, V_rd, V_sd, numero combinazione
            // list[combinazione/i] verifiche complete: coeff_sic_min, Vrd, Vsd, Vsp

            int ok, ok_tot;
			double Vrd, Vsd, V_sp, coeff_sic, coeff_sic_min = 999, kmod, gm, kmody;
			int k_min, k_comb_min;
			int tratto;
            // arrMod[tratto]: 
            // 0: coff. sic 
            // 1: Vrd, 
            // 2: Vsd 
            // 3: Vsp
            // 4: comb
            // 5: kmod
            // 6: gamma

            int n_tratti = Arr_Lx.GetLength(0);
			ListVer_taglio = new List<double[,]>();
            double[,] arrVer = new double[n_tratti, 7];
			// Envelope rows have eight columns and per-combination rows seven; columns 4 to 6 hold
			// combination number, kmod and gamma as listed above.
			double[,] arrVer0 = new double[n_tratti, 8];
            
			ListVer_taglio.Add(arrVer0);

			status_verifica_taglio = 999;
            coeff_sic_min_sisma_parall_tag = 999;
            if (this.num_archivio_std == -2)  // parete che sostiene la trave
            {
                return;
            }

            XmlNode xNode, xNode2;
			XmlNode xn = this.xVerifiche.SelectSingleNode("taglio");
			if (xn == null)
			{
				xn = this.xVerifiche.OwnerDocument.CreateElement("taglio");
                xVerifiche.AppendChild(xn);
                ((XmlElement)xn).SetAttribute("cl_serv", classe_servizio.ToString());
                ((XmlElement)xn).SetAttribute("norma", this.NOrme[this.Norma]);
                ((XmlElement)xn).SetAttribute("UM", "kN");
			}
			xn.InnerText = "";
            
			ok_tot = 1;
            try
            {
                ok_tot = 1;

                k_min = -1;
                k_comb_min = -1;

                if (FC <= 0d)
                    FC = 1;

                if (LC < 1)
                    LC = 0;

                klat_arr_normalized = clFunctionsGen.Array_get_normalized(Klat_arr);

				foreach (clSollecitazione S in this.Sollecitazioni_combinate)
                {
                    ok = 1;

                    arrVer = new double[n_tratti, 7];
                    ListVer_taglio.Add(arrVer);

                    // recupero tipo di coeff. di sicurezza del materiale
                    gm = clFunctionsGen.gammaM(this.Norma, "", colonna2018, S.tipo, this.gM_sism_2018, 1);
                    if (gM_sism_2018 > 0 && S.tipo > 0)
                        gm = gM_sism_2018;

                    // recupero effetto di durata del carico
                    kmod = this.kmod(0, this.classe_servizio, S.idurata_carico_min);   //trave

                    xNode = xn.SelectSingleNode("combinazione[@numero='" + S.numero.ToString() + "']");

                    if (LC > 0 && FC > 0d)
                        gm = gm * FC;
                    
                    // The same factor as k in verifica_taglio, but kmod here never depends on
                    // whether the element is a wall or a beam.
                    kmody = kmod / gm;
                    if (kmody == 0d)
                    {
                        MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " +
                            this.numero.ToString() + " - combinazione " + S.numero.ToString() + ")");
                    }

                    if (xNode == null)
                    {
                        xNode = xVerifiche.OwnerDocument.CreateElement("combinazione");
                        xn.AppendChild(xNode);
                        ((XmlElement)xNode).SetAttribute("numero", S.numero.ToString());
                        ((XmlElement)xNode).SetAttribute("tag", S.tag.ToString());
                        ((XmlElement)xNode).SetAttribute("idurata_carico_min", S.idurata_carico_min.ToString());
                        ((XmlElement)xNode).SetAttribute("tipo", S.tipo.ToString());
                    }

                    for (tratto = 0; tratto < n_tratti; tratto++)
                    {
                        // A combination with fewer shear values than segments stops at that point,
                        // and the remaining rows stay zero.
                        if (S.V.Length <= tratto)
                            break;

                        xNode2 = xNode.SelectSingleNode("tratto[@numero='" + tratto.ToString() + "']");
                        if (xNode2 == null)
                        {
                            xNode2 = xVerifiche.OwnerDocument.CreateElement("tratto");
                            xNode.AppendChild(xNode2);
                            ((XmlElement)xNode2).SetAttribute("numero", tratto.ToString());
                        }

                        // Unlike verifica_taglio, Vsd is taken as an absolute value here, so the
                        // stored Vsd is never negative.
                        Vsd = Math.Abs(S.V[tratto]) / 1E3;
                        Vrd = Vrk_parete_arr[tratto] * kmody / 1E3;

                        ((XmlElement)xNode2).SetAttribute("Vrd", Math.Round(Vrd, 3).ToString());
                        ((XmlElement)xNode2).SetAttribute("Vsd", Math.Round(Vsd, 3).ToString());

                        coeff_sic = Math.Min(999d, Vrd / Math.Abs(Vsd));
                        if (Vsd == 0d)
                            coeff_sic = 999;

                        V_sp = 0d;
                        if (verifica_sisma_parallelo_opt == 1 && S.tipo > 0)
                        {
                            V_sp = Math.Abs(V_sism_parallelo_tot[2] / 1E3) * klat_arr_normalized[tratto];
                            if (this.Klat == 0)
                            {
                                V_sp = 0;
                            }
							if (V_sp != 0d)
                                coeff_sic = Math.Min(coeff_sic, Vrd / Math.Abs(V_sp));
						}
                        ((XmlElement)xNode2).SetAttribute("Vsp", Math.Round(V_sp, 3).ToString());
                        ((XmlElement)xNode2).SetAttribute("csic", Math.Round(coeff_sic, 3).ToString());

                        arrVer[tratto, 0] = coeff_sic;
                        arrVer[tratto, 1] = Math.Round(Vrd, 3);
                        arrVer[tratto, 2] = Math.Round(Vsd, 3);
                        arrVer[tratto, 3] = Math.Round(V_sp, 3);
                        arrVer[tratto, 4] = S.numero;
                        arrVer[tratto, 5] = kmod;
                        arrVer[tratto, 6] = gm;

                        if (S.numero == 1)
                        {
                            this.ListVer_taglio[0][tratto, 0] = coeff_sic;
                            this.ListVer_taglio[0][tratto, 1] = arrVer[tratto, 1];
                            this.ListVer_taglio[0][tratto, 2] = arrVer[tratto, 2];
                            this.ListVer_taglio[0][tratto, 3] = arrVer[tratto, 3];

                            this.ListVer_taglio[0][tratto, 4] = S.numero;

                            // The envelope also keeps the kmod and gamma of the governing
                            // combination.
                            this.ListVer_taglio[0][tratto, 5] = kmod;
                            this.ListVer_taglio[0][tratto, 6] = gm;
                        }
                        else if (coeff_sic < this.ListVer_taglio[0][tratto, 0])
                        {
                            this.ListVer_taglio[0][tratto, 0] = coeff_sic;
                            this.ListVer_taglio[0][tratto, 1] = arrVer[tratto, 1];
                            this.ListVer_taglio[0][tratto, 2] = arrVer[tratto, 2];
                            this.ListVer_taglio[0][tratto, 3] = arrVer[tratto, 3];

                            this.ListVer_taglio[0][tratto, 4] = S.numero;

                            this.ListVer_taglio[0][tratto, 5] = kmod;
                            this.ListVer_taglio[0][tratto, 6] = gm;
                        }

                        if (coeff_sic < 1)
                        {
                            ((XmlElement)xNode2).SetAttribute("status", "ko");
                            ok = 0;
                            ok_tot = 0;
                            // With option 1, one failing segment abandons this check:
                            // verifica_taglio_LH_viti rebuilds ListVer_taglio and the taglio node,
                            // and the return skips the final status updates here because that
                            // method sets them itself.
                            if (this.loghouse.opt_viti_taglio == 1)
                            {
                                this.verifica_taglio_LH_viti();
                                return;
                            }
                        }
                        else
                            ((XmlElement)xNode2).SetAttribute("status", "ok");

                        if (coeff_sic < coeff_sic_min)
                        {
                            coeff_sic_min = coeff_sic;
                            k_min = tratto;
                            k_comb_min = S.numero;
                        }

                        if (coeff_sic < this.coeff_sic_min_sisma_parall_tag && S.tipo > 0)
                        {
                            this.coeff_sic_min_sisma_parall_tag = coeff_sic;
                        }
					}

                    if (ok == 1)
                    {
                        ((XmlElement)xNode).SetAttribute("status", "ok");
                    }
                    else
                    {
                        ((XmlElement)xNode).SetAttribute("status", "ko");
                    }
                }
                if (ok_tot == 1)
                {
                    ((XmlElement)xn).SetAttribute("status", "ok");
                }
                else
                {
                    ((XmlElement)xn).SetAttribute("status", "ko");
                }
                ((XmlElement)xn).SetAttribute("ncomb_min", k_comb_min.ToString());
                ((XmlElement)xn).SetAttribute("ntratto_min", k_min.ToString());
            }
            catch (Exception ex)
            {
				MessageBox.Show("Errore in fase di verifica a taglio della parete:\n" + ex.Message);
			}
			this.status_verifica_taglio = coeff_sic_min;
            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_taglio);

			coeff_sic_min_sisma_parall = Math.Min(coeff_sic_min_sisma_parall, coeff_sic_min_sisma_parall_tag);
			((XmlElement)xn).SetAttribute("csic_min", Math.Round(coeff_sic_min, 3).ToString());
		}

		/// <summary>
		/// Checks the whole wall as a single segment whose resistance is a number of shear screws
		/// times the design capacity of one connector.
		/// </summary>
		public void verifica_taglio_LH_viti()
		{
            // list[0] verifica globale: coeff_sic_min, V_rd, V_sd, numero combinazione
            // list[combinazione/i] verifiche complete: coeff_sic_min, Vrd, Vsd, Vsp

            this.loghouse.viti_taglio = 1;

            int ok, ok_tot;
			double Vrd, Vsd, V_sp, coeff_sic, coeff_sic_min = 999;
			int k_min, k_comb_min;
            double k, gm, g;

            ListVer_taglio = new List<double[,]>();
            int tratto;
            // The arrays have one row because the wall is checked only as segment 0.
            double[,] arrVer = new double[1, 6];
            double[,] arrVer0 = new double[1, 7];
            ListVer_taglio.Add(arrVer0);

			status_verifica_taglio = 999;
            coeff_sic_min_sisma_parall_tag = 999;
            if (this.num_archivio_std == -2)  // parete che sostiene la trave
            {
                return;
            }

            XmlNode xNode, xNode2;
			XmlNode xn = this.xVerifiche.SelectSingleNode("taglio");
			if (xn == null)
			{
				xn = this.xVerifiche.OwnerDocument.CreateElement("taglio");
				this.xVerifiche.AppendChild(xn);
				((XmlElement)xn).SetAttribute("cl_serv", this.classe_servizio.ToString());
				((XmlElement)xn).SetAttribute("norma", this.NOrme[this.Norma]);
				((XmlElement)xn).SetAttribute("UM", "kN");
            }
            xn.InnerText = "";

            ok_tot = 1;
            // Characteristic capacity of one connector, converted to kN.
            double taglio_vite = loghouse.connettore_bot_top.FvRk / 1E3;
            int n_tratti = this.Arr_Lx.GetLength(0);
            try
            {
                ok_tot = 1;

                k_min = -1;
                k_comb_min = -1;
                int n_viti_taglio = 0;
                double taglio_vite_parete = 0;
                if (FC <= 0d)
                    FC = 1;

                if (LC < 1)
                    LC = 0;

                // With viti_taglio_passo 0, the screw counts are sized in this method, starting
                // from zero for each segment; otherwise the existing viti_taglio_num counts are
                // used as given.
                if (this.loghouse.viti_taglio_passo == 0)
                    this.loghouse.viti_taglio_num = new int[n_tratti];


                foreach (clSollecitazione S in this.Sollecitazioni_combinate)
                {
                    ok = 1;

                    arrVer = new double[1, 7];
                    ListVer_taglio.Add(arrVer);

                    // recupero tipo di coeff. di sicurezza del materiale
					gm = clFunctionsGen.gammaM(this.Norma, "", this.colonna2018, S.tipo, this.gM_sism_2018, 1);
					if (gM_sism_2018 > 0 && S.tipo > 0)
						gm = gM_sism_2018;

					// recupero effetto di durata del carico
					g = this.kmod(0, this.classe_servizio, S.idurata_carico_min);   //trave

                    xNode = xn.SelectSingleNode("combinazione[@numero='" + S.numero.ToString() + "']");

                    if (LC > 0 && FC > 0d)
                        gm = gm * FC;

                    k = g / gm;
                    // Example: an FvRk of 5000 gives 5 kN, and with k 0.6 each screw gives 3 kN.
                    taglio_vite_parete = taglio_vite * k;

                    if (k == 0d)
                    {
                        MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " +
                            this.numero.ToString() + " - combinazione " + S.numero.ToString() + ")");
                    }

                    if (xNode == null)
                    {
                        xNode = xVerifiche.OwnerDocument.CreateElement("combinazione");
                        xn.AppendChild(xNode);
                        ((XmlElement)xNode).SetAttribute("numero", S.numero.ToString());
                        ((XmlElement)xNode).SetAttribute("tag", S.tag.ToString());
                        ((XmlElement)xNode).SetAttribute("idurata_carico_min", S.idurata_carico_min.ToString());
                        ((XmlElement)xNode).SetAttribute("tipo", S.tipo.ToString());
                    }

                    // The loop runs once, for segment 0.
                    for (tratto = 0; tratto < 1; tratto++)
                    {
                        // This is the same array that was just appended for this combination.
                        arrVer = ListVer_taglio[ListVer_taglio.Count - 1];

                        xNode2 = xNode.SelectSingleNode("tratto[@numero='" + tratto.ToString() + "']");
                        if (xNode2 == null)
                        {
                            xNode2 = xVerifiche.OwnerDocument.CreateElement("tratto");
                            xNode.AppendChild(xNode2);
                            ((XmlElement)xNode2).SetAttribute("numero", tratto.ToString());
                        }

                        Vsd = Math.Abs(S.V[tratto]) / 1E3;
                        // The starting resistance uses the total screw count summed over all
                        // segments.
                        n_viti_taglio = 0; for (int x = 0; x < n_tratti; x++) n_viti_taglio += this.loghouse.viti_taglio_num[x];
                        Vrd = n_viti_taglio * taglio_vite_parete;
                        if (Vsd > 0d)
                        {
                            // The count is the demand over one screw's capacity rounded up, and it
                            // is never lowered below the largest count an earlier combination
                            // needed. Example: Vsd 10 at 3 kN per screw gives ceil(3.33) = 4
                            // screws, Vrd 12 and a ratio of 1.2. With a nonzero passo,
                            // n_viti_taglio keeps the summed count instead.
                            if (this.loghouse.viti_taglio_passo == 0)
                            {
                                n_viti_taglio = (int)Math.Ceiling(Vsd / taglio_vite_parete);
                                this.loghouse.viti_taglio_num[tratto] = Math.Max(n_viti_taglio, this.loghouse.viti_taglio_num[tratto]);
                                n_viti_taglio = this.loghouse.viti_taglio_num[tratto];
                            }
                            Vrd = n_viti_taglio * taglio_vite_parete;
						}
                        // Works back from the design value to the characteristic wall resistance
                        // in N, undoing k and the kN conversion.
                        Vrk_parete = 1000d * Vrd / k;
						((XmlElement)xNode2).SetAttribute("Vrd", Math.Round(Vrd, 3).ToString());
                        ((XmlElement)xNode2).SetAttribute("Vsd", Math.Round(Vsd, 3).ToString());

                        coeff_sic = Math.Min(999d, Vrd / Math.Abs(Vsd));
                        if (Vsd == 0d)
                            coeff_sic = 999;

                        V_sp = 0d;
                        if (verifica_sisma_parallelo_opt == 1 && S.tipo > 0)
                        {
                            // The full in-plane seismic shear with no per-segment share, since the
                            // wall is one segment.
                            V_sp = Math.Abs(V_sism_parallelo_tot[2] / 1E3);
                            if (this.Klat == 0)
                            {
                                V_sp = 0;
                            }

							if (V_sp != 0d)
							{
								// The seismic demand can raise the screw count further, and Vrd is
								// recomputed from that count before the ratio is taken.
								if (this.loghouse.viti_taglio_passo == 0)
								{
									n_viti_taglio = (int)Math.Ceiling(V_sp / taglio_vite_parete);
									this.loghouse.viti_taglio_num[tratto] = Math.Max(n_viti_taglio, this.loghouse.viti_taglio_num[tratto]);
									n_viti_taglio = this.loghouse.viti_taglio_num[tratto];
								}
								Vrd = n_viti_taglio * taglio_vite_parete;
                                coeff_sic = Math.Min(coeff_sic, Vrd / Math.Abs(V_sp));
                            }
						}
                        ((XmlElement)xNode2).SetAttribute("Vsp", Math.Round(V_sp, 3).ToString());
                        ((XmlElement)xNode2).SetAttribute("csic", Math.Round(coeff_sic, 3).ToString());

                        arrVer[tratto, 0] = coeff_sic;
                        arrVer[tratto, 1] = Math.Round(Vrd, 3);
                        arrVer[tratto, 2] = Math.Round(Vsd, 3);
                        arrVer[tratto, 3] = Math.Round(V_sp, 3);
                        arrVer[tratto, 5] = g;
                        arrVer[tratto, 6] = gm;

                        if (S.numero == 1)
                        {
                            this.ListVer_taglio[0][tratto, 0] = coeff_sic;
                            this.ListVer_taglio[0][tratto, 1] = arrVer[tratto, 1];
                            this.ListVer_taglio[0][tratto, 2] = arrVer[tratto, 2];
                            this.ListVer_taglio[0][tratto, 3] = arrVer[tratto, 3];
                            this.ListVer_taglio[0][tratto, 4] = S.numero;

                            this.ListVer_taglio[0][tratto, 5] = g;
                            this.ListVer_taglio[0][tratto, 6] = gm;
						}
                        else if (coeff_sic < this.ListVer_taglio[0][0, 0])
                        {
                            this.ListVer_taglio[0][tratto, 0] = coeff_sic;
                            this.ListVer_taglio[0][tratto, 1] = arrVer[tratto, 1];
                            this.ListVer_taglio[0][tratto, 2] = arrVer[tratto, 2];
                            this.ListVer_taglio[0][tratto, 3] = arrVer[tratto, 3];
                            this.ListVer_taglio[0][tratto, 4] = S.numero;

                            this.ListVer_taglio[0][tratto, 5] = g;
                            this.ListVer_taglio[0][tratto, 6] = gm;
						}


                        if (coeff_sic < 1)
                        {
                            ((XmlElement)xNode2).SetAttribute("status", "ko");
                            ok = 0;
                            ok_tot = 0;
                        }
                        else
                            ((XmlElement)xNode2).SetAttribute("status", "ok");

                        if (coeff_sic < coeff_sic_min)
                        {
                            coeff_sic_min = coeff_sic;
                            k_min = tratto;
                            k_comb_min = S.numero;
                        }

                        if (coeff_sic < this.coeff_sic_min_sisma_parall_tag && S.tipo > 0)
                        {
                            this.coeff_sic_min_sisma_parall_tag = coeff_sic;
                        }
                    }

                    if (ok == 1)
                    {
                        ((XmlElement)xNode).SetAttribute("status", "ok");
                    }
                    else
                    {
                        ((XmlElement)xNode).SetAttribute("status", "ko");
                    }
                }
                if (ok_tot == 1)
                {
                    ((XmlElement)xn).SetAttribute("status", "ok");
                }
                else
                {
                    ((XmlElement)xn).SetAttribute("status", "ko");
                }
                ((XmlElement)xn).SetAttribute("ncomb_min", k_comb_min.ToString());
                ((XmlElement)xn).SetAttribute("ntratto_min", k_min.ToString());


                // adeguo le verifiche per l'output stampabile
                if (this.loghouse.viti_taglio_passo == 0)
                {
                    int n_tratti1 = this.Arr_Lx.GetLength(0);
                    // Once every combination has run, the counts are final, so each stored array,
                    // the envelope included, is re-evaluated with them. Earlier combinations
                    // checked with fewer screws therefore show the final count, with demand taken
                    // as the larger of Vsd and Vsp.
                    foreach (double[,] arr0 in this.ListVer_taglio)
                    {
                        // Columns 5 and 6 are the kmod and gamma stored during the loop.
                        k = arr0[0, 5] / arr0[0, 6];
                        for (tratto = 0; tratto < Math.Min(n_tratti1, arr0.GetLength(0)); tratto++)
                        {
                            // Vrd is left unrounded here, unlike in the first pass.
                            Vrd = k * taglio_vite * this.loghouse.viti_taglio_num[tratto];
                            V_sp = Math.Max(arr0[tratto, 2], arr0[tratto, 3]);
                            coeff_sic = Vrd / V_sp;
                            // Zero demand gets 999 in place of the infinity or NaN produced by the
                            // division.
                            if (V_sp == 0d)
                                coeff_sic = 999;

                            arr0[tratto, 0] = coeff_sic;
                            arr0[tratto, 1] = Vrd;
						}
                    }
                }
            }
            catch (Exception ex)
            {
				MessageBox.Show("Errore in fase di verifica a taglio della parete:\n" + ex.Message);
			}

            // status_verifica_taglio and csic_min come from the minimum found during the
            // combination loop; the re-evaluated arrays above do not change them.
            this.status_verifica_taglio = coeff_sic_min;

            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_taglio);
            coeff_sic_min_sisma_parall = Math.Min(coeff_sic_min_sisma_parall, coeff_sic_min_sisma_parall_tag);
            ((XmlElement)xn).SetAttribute("csic_min", Math.Round(coeff_sic_min, 3).ToString());
		}
	}
}
