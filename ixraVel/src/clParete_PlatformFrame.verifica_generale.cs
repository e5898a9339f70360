/*
 * Runs the structural checks for one wall according to tipo (0, 1 marked log, 2 marked XLam), logs
 * the maximum parallel shear, and folds the check results into a seismic safety coefficient and an
 * overall status. The called checks read and write shared instance fields such as the ListVer_*
 * lists, the status_verifica_* values and Arr_Lx, which holds one row per wall segment. Status
 * fields start at 999, so the closing Math.Min steps can only lower them. A helper counts how many
 * whole logs fit between an opening's top and the wall height beside a given segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        /// <summary>
        /// Each tipo branch runs its own sequence of checks; a tipo other than 0, 1 or 2 skips
        /// straight to the shear summary and the status folding.
        /// </summary>
        public void verifica_generale(bool completa, ref clParCalcolo ParamCalcolo, ref clStruttura_platform_frame struttura)
        {
            string chiave = "verifiche generali";
            string msg_header = "verifiche generali \n";
            string key = "msg_verifica";

            // prima resetto le verifiche:
            string msg = "";
            double f = 0;
            // 999 is a ceiling rather than a result: if no later step lowers a status, it stays at
            // 999.
            status_verifica_gen = 999;
            coeff_sic_min_sisma_parall = 999;
            status_verifica_connessione_PF_trave_montante = 999;

            if (tipo == 0)
            {
                // An OSB/2 panel with service class 2 or higher only adds a message; the checks
                // below still run.
                if ((classe_servizio > 1) && (legno_pannello.classe == "OSB/2"))
                {
                    msg = "i pannelli OSB/2 sono ammessi solo con classi di servizio 1";
                    xml_add_msg(msg, chiave, msg_header, key);
                }
                if (classe_servizio > 2)
                {
                    if ((legno_pannello.classe == "OSB/3") || (legno_pannello.classe == "OSB/4"))
                    {
                        msg = "i pannelli " + legno_pannello.classe + " sono ammessi solo con classi di servizio 1 e 2";
                        xml_add_msg(msg, chiave, msg_header, key);
                    }
                }

                // Ductility is checked only on a full run (completa true); every other check runs
                // either way.
                if (completa)
                {
                    verifica_duttilita(ref ParamCalcolo);
                }// sola verifica duttilit
                verifica_taglio(); //  Verifica di resistenza a taglio dei montanti 
                calcola_resistenze_connessioni(ref ParamCalcolo, ref struttura);
                verifica_scorrimento(ref ParamCalcolo); //  Verifica a scorrimento della parete 
                verifica_ribaltamento_pressoflessione(ref ParamCalcolo); //  verifica di stabilit' nei confronti delle azioni esterne di tipo O e del sisma ortogonale
                verifica_flessione(); //  verifica di resistenza a flessione  e taglio dei montanti 
                verifica_architravi_sbalzi(); //  Verifica di resistenza a flessione e taglio degli architravi 
                verifica_connessione_trave_montante(); //  sistema TRAVE - MONTANTI 
                verifica_SLD(ref ParamCalcolo); //  verifica tensioni di esercizio
                verifica_ingobbamento_pannello(); //  verifica degli spostamenti differenziali verticali dei montanti
                verifica_cordoli_solai(-1, -1); //  verifiche solai a piano 1; 120*120 500 kg
                verifica_connessioni_solaio_parete(ref ParamCalcolo, ref struttura);

                // ListVer_gen is rebuilt on each call and holds one zero-filled array with a row
                // per segment and two columns.
                ListVer_gen = new List<double[,]>();
                double[,] aLx = new double[Arr_Lx.GetLength(0), 1];
                double[,] aLx0 = new double[Arr_Lx.GetLength(0), 2];
                ListVer_gen.Add(aLx0);

                // 12/09/2022 verifica distanza connettori pannello 
                verifica_distanza_connettore(ParamCalcolo.verifica_dist_conn_pannello_opt);


                // Every row gets the same value, because each list is read at [0][0,0]. Any
                // exception, such as an empty list, leaves that row at 0 and is ignored.
                for (int i = 0; i < Arr_Lx.GetLength(0); i++)
                {
                    f = 999;
                    try
                    {
                        f = Math.Min(f, ListVer_flessione[0][0, 0]);
                        f = Math.Min(f, ListVer_pf[0][0, 0]);
                        f = Math.Min(f, ListVer_ribaltamento[0][0, 0]);
                        f = Math.Min(f, ListVer_scorrimento[0][0, 0]);
                        f = Math.Min(f, ListVer_SLD[0][0, 0]);
                        f = Math.Min(f, ListVer_taglio[0][0, 0]);
                        aLx[i, 0] = f;
                    }
                    catch (System.Exception exx)
                    {
                    }
                }
            }

            if (tipo == 1) // log 
            {
                // The log-wall ductility check runs only for a behaviour factor above 1.5; q = 1.5
                // skips it.
                if (ParamCalcolo.q > 1.5)
                {
                    verifica_duttilita_LH(ref ParamCalcolo);
                }// sola verifica duttilit LH 
                verifica_taglio_LH();
                calcola_resistenze_connessioni(ref ParamCalcolo, ref struttura);
                verifica_scorrimento_LH(ref ParamCalcolo);
                verifica_ribaltamento_pressoflessione(ref ParamCalcolo);
                verifica_flessione_LH();
                verifica_architravi_sbalzi();
                verifica_flessione_orizzontale();
                verifica_SLD_LH(ref ParamCalcolo);
                verifica_cordoli_solai(-1, -1);
                verifica_connessioni_solaio_parete(ref ParamCalcolo, ref struttura);

                ListVer_gen = new List<double[,]>();
                double[,] aLx = new double[Arr_Lx.GetLength(0), 1];
                double[,] aLx0 = new double[Arr_Lx.GetLength(0), 2];
                ListVer_gen.Add(aLx0);
                verifica_ammorsamento_pareti_BH();

                for (int i = 0; i < Arr_Lx.GetLength(0); i++)
                {
                    f = 999;
                    try
                    {
                        f = Math.Min(f, ListVer_flessione[0][0, 0]);
                        f = Math.Min(f, ListVer_pf[0][0, 0]);
                        f = Math.Min(f, ListVer_scorrimento[0][0, 0]);
                        f = Math.Min(f, ListVer_SLD[0][0, 0]);
                        f = Math.Min(f, ListVer_taglio[0][0, 0]);
                        // Overturning is read for this segment's row i and counts only when
                        // positive, so a zero or negative row cannot pull the minimum down.
                        if (ListVer_ribaltamento[0][i, 0] > 0) // 11/03/2016 pareti complesse
                        {
                            f = Math.Min(f, ListVer_ribaltamento[0][i, 0]);
                        }
                        aLx[i, 0] = f;
                    }
                    catch (System.Exception exx)
                    {
                    }
                }
            }

            if (tipo == 2) // XLam 
            {
                calcola_resistenze_connessioni(ref ParamCalcolo, ref struttura);
                verifica_scorrimento_XLAM(ref ParamCalcolo);
                verifica_ribaltamento_XLAM(ref ParamCalcolo);
                // Panel-to-panel connections are checked only when b_max_pannello is positive.
                if (b_max_pannello > 0)
                {
                    verifica_connessioni_pannelli_XLAM(ref ParamCalcolo);
                }
                verifica_connessioni_solaio_parete(ref ParamCalcolo, ref struttura);

                ListVer_gen = new List<double[,]>();
                // For XLam, rows are sized by the XLam segment list rather than by Arr_Lx.
                int c = this.XLam.ListTratti.Count;
                double[,] aLx = new double[c, 1];
                double[,] aLx0 = new double[c, 2];
                ListVer_gen.Add(aLx0);

                for (int i = 0; i < c; i++)
                {
                    f = 999;
                    try
                    {
                        f = Math.Min(f, ListVer_ribaltamento[0][0, 0]);
                        f = Math.Min(f, ListVer_scorrimento[0][0, 0]);
                        aLx[i, 0] = f;
                    }
                    catch (System.Exception exx)
                    {
                    }
                }
            }

            // b is in mm and the shear sums are in N, so S/1000 gives kN and S/b gives kN/m. For
            // example, S = 24000 and b = 4000 print 24.00 kN and 6.00 kN/m.
            double[] aS = calcola_Scorrimenti_max(0);
            double S = Math.Abs(clFunctionsGen.func_calcola_somma_Arrdb(aS));
            msg_header = "Dati taglio parallelo massimo:";
            msg = "dati utili per progettazione connessioni solai, travi, ancoraggi etc...";
            xml_add_msg_marked(msg, chiave, msg_header, "controlli", false);
            msg = "L parete = " + Math.Round(this.b / 1000, 2).ToString("0.00") + " m ";
            xml_add_msg_marked(msg, chiave, msg_header, "controlli", false);
            f = Math.Round(S / b, 2);
            msg = "Vsd,max = " + Math.Round(S / 1000, 2).ToString("0.00") + " kN (=MAX(Vsd * kmod / gM)) ; Vsd,max = " + f.ToString("0.00") + " kN/m";
            xml_add_msg_marked(msg, chiave, msg_header, "controlli", false);
            // The first sum is kept in f so the ratio to the second sum can be printed below.
            f = S;

            aS = calcola_Scorrimenti_max(1);
            S = Math.Abs(clFunctionsGen.func_calcola_somma_Arrdb(aS));
            // If the first sum is zero, f stays 0 and the ratio prints as 0.00. Otherwise, for
            // example, 25000 / 20000 prints 1.25.
            if (f > 0)
            {
                f = (S / f);
            }
            msg = "kmod/gM = " + Math.Round(f, 2).ToString("0.00");
            xml_add_msg_marked(msg, chiave, msg_header, "controlli", false);
            f = Math.Round(S / b, 2);
            msg = "Vsk,max = " + Math.Round(S / 1000, 2).ToString("0.00") + " kN (=MAX(Vsd)) ; Vsd,max = " + f.ToString("0.00") + " kN/m";
            xml_add_msg_marked(msg, chiave, msg_header, "controlli", false);

            // The loop runs over the entries of the second shear array and reads segment length
            // Arr_Lx[i, 0] at the same index, giving per-segment kN and kN/m.
            for (int i = 0; i < aS.Length; i++)
            {
                msg = Math.Round(this.Arr_Lx[i, 0] / 1000, 2).ToString("0.00");
                f = Math.Round(aS[i] / Arr_Lx[i, 0], 2);
                msg = "Vsk,max,tratto " + i.ToString() + " (L=" + msg + " m) = " + Math.Round(aS[i] / 1000, 2).ToString("0.00") + " kN (=MAX(Vsd,i)) ; Vsd,max,tratto = " + f.ToString("0.00") + " kN/m";
                xml_add_msg_marked(msg, chiave, msg_header, "controlli", false);
            }

            // 25/09/2022 - coeff sic sisma se ParamCalcolo.verifica_GR_opt >2
            if (ParamCalcolo.verifica_GR_opt < 3)
            {
                // This is reached only when verifica_GR_opt is below 3. Each non-negative status
                // is scaled by coeff_sic_min_sisma_parall_tag and the smallest product kept. For
                // example, a tag of 1.2 with statuses 0.9 and 1.5 gives 1.08.
                if (this.status_verifica_ribaltamento >= 0)
                {
                    f = coeff_sic_min_sisma_parall_tag * this.status_verifica_ribaltamento;
                    coeff_sic_min_sisma_parall = Math.Min(coeff_sic_min_sisma_parall, f);
                }
                if (this.status_verifica_scorrimento >= 0)
                {
                    f = coeff_sic_min_sisma_parall_tag * this.status_verifica_scorrimento;
                    coeff_sic_min_sisma_parall = Math.Min(coeff_sic_min_sisma_parall, f);
                }
                if (this.status_verifica_scorrimento_dormfond >= 0)
                {
                    f = coeff_sic_min_sisma_parall_tag * this.status_verifica_scorrimento_dormfond;
                    coeff_sic_min_sisma_parall = Math.Min(coeff_sic_min_sisma_parall, f);
                }
            }
            // The overall status is the minimum of the non-negative connection results. It
            // includes the XLam cordolo connection csic whatever tipo is.
            if (this.status_verifica_connessione_solaio >= 0)
            {
                this.status_verifica_gen = Math.Min(status_verifica_gen, status_verifica_connessione_solaio);
            }
            if (this.status_verifica_connessione_montanti >= 0)
            {
                this.status_verifica_gen = Math.Min(status_verifica_gen, status_verifica_connessione_montanti);
            }
            if (this.XLam.connscorr_cordolo_parete.csic >= 0)
            {
                this.status_verifica_gen = Math.Min(status_verifica_gen, this.XLam.connscorr_cordolo_parete.csic);
            }

        }

        /// <summary>
        /// Returns how many whole log courses fit above the openings beside segment itratto. With
        /// lato 2 it returns the smaller of the left and right counts.
        /// </summary>
        public int numero_log_soprafinestra(int itratto, int lato)
        {
            // lato 0 = sx; 1 = dx, 2 = entrambi
            if (lato < 0 || lato > 2)
            {
                return 0;
            }
            else
            {
                int n = -1;
                // A segment index past the last Arr_Lx row returns 0.
                if (itratto >= this.Arr_Lx.GetLength(0))
                {
                    return 0;
                }
                else
                {
                    // calcolo altezza tratto di muro
                    double xmin = this.Arr_Lx[itratto, 1];
                    // Arr_Lx[itratto, 1] is the segment start and Arr_Lx[itratto, 0] its length,
                    // so xmax is the segment end.
                    double xmax = this.Arr_Lx[itratto, 0] + this.Arr_Lx[itratto, 1];
                    // The opening left of segment i is Aperture[i - 1], so the first segment and
                    // lato 1 have no left side to evaluate.
                    if (lato != 1 && itratto > 0)
                    {
                        double hx = this.h_x(xmin);
                        // The opening top counts the lintel height only when cerchiatura is set
                        // and the opening has a lintel (architrave not null).
                        // This assumes cerchiatura is 0 or 1, since it multiplies architrave.h.
                        double h_apertura = this.Aperture[itratto - 1].h + (this.Aperture[itratto - 1].architrave == null ? 0 : this.Aperture[itratto - 1].cerchiatura * this.Aperture[itratto - 1].architrave.h);
                        double dh = Math.Max(0, hx - h_apertura);
                        // For example, a wall height of 2800, an opening top of 2100 and a log
                        // height of 160 give dh = 700 and floor(4.375) = 4 logs.
                        n = (int)Math.Floor(dh / this.loghouse.trave.h);
                    }
                    // The opening right of segment i is Aperture[i], which exists only when
                    // itratto is below Aperture.Count.
                    if (lato > 0 && itratto < this.Aperture.Count) // sia lato destro che sinistro vuol dire sia 0,1;  
                    {
                        double hx = this.h_x(xmax);
                        double h_apertura = this.Aperture[itratto].h + (this.Aperture[itratto].architrave == null ? 0 : this.Aperture[itratto].cerchiatura * this.Aperture[itratto].architrave.h);
                        double dh = Math.Max(0, (hx - h_apertura));
                        if (n < 0)
                        {
                            // 100 stands in for the left count when the left side was not
                            // evaluated, so the Math.Min below yields the right-side count.
                            n = 100;
                        }
                        n = Math.Min(n, (int)Math.Floor(dh / this.loghouse.trave.h));
                    }
                }

                // This is -1 when neither side was evaluated, for example lato 0 with itratto 0.
                return n;
            }
        }

    }
}
