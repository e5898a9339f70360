/*
 * Splits a wall's solid tratti into panels no wider than a set maximum and can add the strips over
 * openings. It checks the vertical panel-to-panel connections for every load combination, sizes
 * the floor-to-wall connector, and works out how many of those connectors are needed and how far
 * apart they go. It also returns the largest sliding shear per tratto. Every part reads the tratto
 * table Arr_Lx, where each row holds a width and a start x, and they share the XLam settings, the
 * wall's connector fields, the XML verification tree and the xml_add_msg_marked message log.
 * connessioni_solaio_parete_calcola_num_elementi_minimi reads as its element resistance the Vrk_1
 * that connessioni_solaio_parete_calcola_dati stores in XLam.connscorr_solaio_parete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {

        //FUNZIONI------------------------------
        public List<double[]> parete_get_List_Tratti_x_pannelli(int opt_aperture)
        {
            // Builds the panel list tratto by tratto. Each row of Arr_Lx is cut into panels of
            // width bmax, and a last piece shorter than 300 is merged into the panel before it.
            // When opt_aperture is not 0, a strip row for the opening that follows the tratto is
            // appended after its panels. Panel rows hold {x start, x end, width, index in tratto
            // or -1 for the last, left joint flag, right joint flag}. Opening rows carry the
            // opening index in the fourth place and add a seventh value, the vertical joint flag.
            List<double[]> Lista = new List<double[]>();
            double x_start = 0;
            double x_end = 0;
            // A maximum from 0 up to, but not including, 300 gives an empty list. The value -1
            // means no limit (see below), and any value of 300 or more splits the tratti.
            if (b_max_pannello < 300 && b_max_pannello >= 0)
            {
                return Lista;
            }
            double bmax = b_max_pannello;
            int n = Arr_Lx.GetLength(0);
            // Arr_Lx must have one row per solid tratto, one more than the number of openings.
            // Otherwise verifica_aperture is called to rebuild it and the row count is read again.
            if (n != Aperture.Count + 1)
            {
                verifica_aperture();
                n = Arr_Lx.GetLength(0);
            }
            List<string> lista_msg = new List<string>();
            for (int j = 0; j < n; j++)
            {
                double larghezza = Arr_Lx[j, 0];
                double x_tratto = Arr_Lx[j, 1];
                double x_fine_tratto = x_tratto + larghezza;
                // Example: a tratto 2700 wide with a maximum of 1250 gives ceil(2.16) = 3 planned
                // panels; ndim may still be lowered inside the loop.
                int ndim = (int)Math.Ceiling(larghezza / b_max_pannello);
                // With no limit the whole tratto becomes one panel and bmax takes its width; in
                // this case bmax is set again for each tratto.
                if (b_max_pannello == -1)
                {
                    ndim = 1;
                    bmax = larghezza;
                }
                for (int i = 0; i < ndim; i++)
                {
                    // Both ends are clamped to the end of the tratto, so no panel runs past it.
                    x_start = Math.Min(x_fine_tratto, x_tratto + (i * bmax));
                    x_end = Math.Min(x_fine_tratto, x_start + bmax);
                    double b_eff_pannello = x_end - x_start;
                    // For a non-negative bmax, x_limite equals the end of the tratto, so x_rest is
                    // the length still left after this panel.
                    double x_limite = Math.Min(x_fine_tratto + bmax, x_fine_tratto);
                    double x_rest = x_limite - x_end;
                    //se larghezza resti < 300 allora aggiungo al pannello precedente
                    if (x_rest < 300 && x_rest > 0)
                    {
                        // Continuing the example, the second panel ends at 2500 and leaves 200. It
                        // is stretched to 2700 (1450 wide), and ndim = 2 stops the loop after it.
                        // The messages number the current panel Lista.Count + 1 and the short one
                        // Lista.Count + 2, counting every row already in the list.
                        b_eff_pannello += x_rest;
                        x_end = x_limite;
                        ndim = i + 1;
                        string msg = "Il pannello " + (Lista.Count + 2).ToString() + " < 300 mm." + "\n";
                        msg += "Il pannello " + (Lista.Count + 1).ToString() + " è stato allungato di " + x_rest.ToString() + " mm ";
                        msg += "oltre la lunghezza massima impostata";
                        lista_msg.Add(msg);
                        xml_add_msg_marked(msg, "pannelli", "controllo geometria pannelli", "controlli", true);
                    }
                    int segno_elemento = i;
                    // Joint flags start at 1. Every panel of the first tratto gets 0 on the left
                    // and every panel of the last tratto gets 0 on the right.
                    // XLam.giunz_pannelli_in_fin overrides this: 1 or 3 forces the left flag to 1,
                    // and any value above 1 forces the right flag to 1.
                    int giuntura_sx = 1;
                    int giuntura_dx = 1;
                    if (j == 0)
                    {
                        giuntura_sx = 0;
                    }
                    if (j == n - 1)
                    {
                        giuntura_dx = 0;
                    }

                    if (XLam.giunz_pannelli_in_fin == 1 || XLam.giunz_pannelli_in_fin == 3)
                    {
                        giuntura_sx = 1;
                    }
                    if (XLam.giunz_pannelli_in_fin > 1)
                    {
                        giuntura_dx = 1;
                    }
                    // The last panel of the tratto is marked -1 instead of its index, using ndim
                    // as possibly lowered by the merge above.
                    if (i == ndim - 1)
                    {
                        segno_elemento = -1;
                    }
                    Lista.Add(new double[] { x_start, x_end, b_eff_pannello, segno_elemento, giuntura_sx, giuntura_dx });
                }

                //AGGIUNGO I PANNELLI COSTITUITI DA FASCE
                if (opt_aperture == 0)
                {
                    // With opt_aperture 0 only panel rows are returned.
                    continue;
                }
                if (j == n - 1)
                {
                    // The last tratto has no opening after it, so the loop ends once its panels
                    // are added.
                    break;
                }
                // The strip for opening j is appended right after the panels of tratto j.
                double b = Aperture[j].b;
                x_start = Aperture[j].x;
                x_end = x_start + b;
                // giuntura_y is 1 for an opening starting at y 0 and 2 for one raised above 0. It
                // is 0 when the top of the opening reaches the wall height h_x taken at the
                // opening's mid x, and this last test wins over the second.
                int giuntura_y = 1;
                if (Aperture[j].y > 0)
                {
                    giuntura_y = 2;
                }
                if (Aperture[j].y + Aperture[j].h >= h_x(x_start + (b / 2)))
                {
                    giuntura_y = 0;
                }

                Lista.Add(new double[] { x_start, x_end, b, j, 1, 1, giuntura_y });
            }
            return Lista;
        }
        //------------------------------------
        public void verifica_connessioni_pannelli_XLAM(ref clParCalcolo ParamCalcolo)
        {
            // Checks the vertical connections between XLam panels by setting a resistance per unit
            // length, taken from the nail data, against each tratto's shear per unit length for
            // every combination. The ratio csic goes to the XML tree and to
            // ListVer_conn_pann_xlam. status_verifica_connessioni_pannelli_xlam ends as the
            // smallest csic: 999 when nothing limits it, -1 when there are no vertical joints, 0
            // on failure. On the main path it also lowers status_verifica_gen.
            int conf = 0;
            double Vdourd;
            double gM = 0;
            double kmod_pv = 0;
            double Vd = 0;
            // csic_minimo starts at 999, the value used throughout for a check with no demand.
            double csic_minimo = 999;


            string descrizione = "controllo connessione pannelli";
            string msg = "";
            string tag;

            double Fvd = 0;
            int i;

            tag = "controllo_conn_vert";
            int opt = xlam_igiunz_verticali();
            // When xlam_igiunz_verticali returns 0 there are no vertical joints, and status -1
            // marks the check as not applicable.
            if (opt == 0)
            {
                status_verifica_connessioni_pannelli_xlam = -1;
                return;
            }

            // npannelli_orizz, the row count of Arr_Lx, sizes every result array below.
            int npannelli_orizz = Arr_Lx.GetLength(0);
            Vd = 0;
            kmod_pv = 0;
            // Both statuses start at 999 and only go down from here. With num_archivio_std at -2
            // the method stops and leaves them at 999.
            status_verifica_dist_chiodatura = 999;
            status_verifica_connessioni_pannelli_xlam = 999;

            if (num_archivio_std == -2)
            {
                return;
            }

            double hdom = trave_0_h;
            if (hdom <= 0)
            {
                hdom = XLam.tavola_h;
            }
            if (hdom <= 0)
            {
                hdom = 200;
            }

            double s_dom = 0;
            s_dom = XLam.tavola0_s_set(montante_unico_b);
            // The first-layer thickness comes from tavola0_s_set, then from tavola_s_set(0). If
            // both give 0, the check stops with both statuses at 0.
            if (s_dom == 0)
            {
                s_dom = XLam.tavola_s_set(0);
            }
            if (s_dom == 0)
            {
                status_verifica_dist_chiodatura = 0;
                status_verifica_connessioni_pannelli_xlam = 0;
                msg = "verifica connessione verticale pannelli non soddisfatta:\n impossibile definire lo spessore del primo strato.";
                xml_add_msg_marked(msg, tag, descrizione, "controlli", true);
                return;
            }

            //DATI CHIODI
            double a1 = chiodo.dist_a1;
            int dist_status = chiodo.dist_status;

            status_verifica_dist_chiodatura = dist_status;

            // Fvd_per_passo is the nail resistance FvRk spread over the spacing a1 and scaled by
            // 1000; FvRk 1200 with a1 100 gives 12000. Joint options 2 and 4 double it.
            double Fvrd = chiodo.FvRk;
            double Fvd_per_passo = Fvrd * 1000.0 / a1;
            if (XLam.giunz_pannelli_opt == 4 || XLam.giunz_pannelli_opt == 2)
            {
                Fvd_per_passo = 2 * Fvd_per_passo;
            }

            // A failed spacing check zeroes the resistance. The status 0 set here is replaced at
            // the end by csic_minimo, which is 0 whenever any tratto has a nonzero demand, because
            // that tratto's ratio is then 0.
            if (chiodo.dist_status == 0)
            {
                xml_add_msg_marked("Resistenza connessione verticale pannelli nulla: \n verifica distanze minime connettori non soddisfatta", "verifica", "Verifiche connessioni pannelli", "verifica", true);
                status_verifica_connessioni_pannelli_xlam = 0;
                Fvd_per_passo = 0;
            }
            // The division above runs first, so an a1 of 0 or below leaves an infinite or negative
            // value, which is zeroed here.
            if (a1 <= 0)
            {
                Fvd_per_passo = 0;
                chiodo.dist_status = 0;
            }

            //LEGGO DATI DI VERIFICA
            XmlNode xData = xmlNode_get_type("xml_data");
            // Both the xml_data and connessioni nodes must exist. If either is missing the check
            // stops with status 0 and status_verifica_gen is left as it was.
            if (xData == null)
            {
                xml_add_msg_marked("Impossibile leggere i dati di verifica XLam", "verifica", "Verifiche connessioni pannelli", "verifica", true);
                status_verifica_connessioni_pannelli_xlam = 0;
                return;
            }

            XmlNode xConnessioni = xmlNode_get_type("connessioni");
            if (xConnessioni == null)
            {
                xml_add_msg_marked("Impossibile leggere i dati di verifica XLam (connessioni)", "verifica", "Verifiche connessioni pannelli", "verifica", true);
                status_verifica_connessioni_pannelli_xlam = 0;
                return;
            }


            //variabili ausiliarie
            XmlNode xcli;
            XmlNode xsec;



            //scrivo l'elenco per ogni tipo di gruppo sollecitazioni
            XmlNode xgruppo_sollecitazioni = xVerifiche.SelectSingleNode("connessione_pannelli");
            // The connessione_pannelli node is created once, with its service class, code and unit
            // attributes; an existing node keeps the attributes it already had.
            if (xgruppo_sollecitazioni == null)
            {
                xgruppo_sollecitazioni = xVerifiche.OwnerDocument.CreateElement("connessione_pannelli");
                xVerifiche.AppendChild(xgruppo_sollecitazioni);
                ((XmlElement)xgruppo_sollecitazioni).SetAttribute("cl_serv", classe_servizio.ToString());
                ((XmlElement)xgruppo_sollecitazioni).SetAttribute("norma", NOrme[Norma]);
                ((XmlElement)xgruppo_sollecitazioni).SetAttribute("UM", "kN");
            }

            //RESETTO I DATI SALVATI
            xgruppo_sollecitazioni.InnerText = "";
            List<double[]> Lista_sez_pannelli = parete_get_List_Tratti_x_pannelli(0);

            //leggo le sollecitazioni
            List<clSollecitazione> listsoll = parete_XLAM_get_list_sollecitazioni_x_maschi(Sollecitazioni_combinate, 0);
            // A null list means the shear per single pier could not be computed. Every related
            // status is set to 0, the message is shown in a box and logged under both controlli
            // and verifica, and csic_minimo 0 becomes the final status below.
            if (listsoll == null)
            {
                status_verifica_ribaltamento = 0;
                status_verifica_gen = 0;
                status_verifica_connessioni_pannelli_xlam = 0;
                csic_minimo = 0;
                sovrares_rib_min = 0;
                msg = "Impossibile calcolare le sollecitazioni per singoli maschi della parete " + numero.ToString();
                msg += ":\n lunghezza netta della parete = 0";
                MessageBox.Show(msg, "calcolo sollecitazioni parete", MessageBoxButtons.OK, MessageBoxIcon.Error);
                xml_add_msg_marked(msg, "calcolo_soll", "calcolo sollecitazioni pareti", "controlli", true);
                xml_add_msg_marked(msg, "calcolo_soll", "calcolo sollecitazioni pareti", "verifica", true);
            }
            else
            {
                // Any exception inside the loop sets csic_minimo to 0, which then becomes the
                // final status.
                try
                {
                    int count_combinazioni = 0;
                    // Entry 0 is the envelope: for each tratto it holds the row of the combination
                    // with the lowest csic. Entries 1 onward hold one array per combination, in
                    // listsoll order. Columns: 0 csic, 1 Vrd, 2 Vsd, 4 combination number, 5 kmod,
                    // 6 gamma M.
                    ListVer_conn_pann_xlam = new List<double[,]>();
                    double[,] arr = new double[npannelli_orizz, 10]; //0-> csic - 1-> Vrd - 2-> Vsd
                    ListVer_conn_pann_xlam.Add(new double[npannelli_orizz, 10]);
                    //SCORRO SULLE COMBINAZIONI
                    foreach (clSollecitazione ss in listsoll)
                    {
                        // conf drops to 0 when any tratto of this combination fails, and it then
                        // sets the combination's status.
                        conf = 1;
                        count_combinazioni++;

                        // For a combination of tipo 1, a positive gM_sism_2018 replaces the
                        // partial factor from gammaM.
                        gM = clFunctionsGen.gammaM(Norma, "", colonna2018, ss.tipo, gM_sism_2018, 1);
                        if (gM_sism_2018 > 0 && ss.tipo == 1)
                        {
                            gM = gM_sism_2018;
                        }
                        kmod_pv = kmod(0, classe_servizio, ss.idurata_carico_min);

                        //leggo dati di verifica x soll
                        xsec = xgruppo_sollecitazioni.SelectSingleNode("combinazione[@numero='" + ss.numero.ToString() + "']");
                        // Vd is not a force but the factor kmod / gamma M that turns the
                        // resistance into a design value; kmod 0.9 with gamma M 1.5 gives 0.6.
                        Vd = kmod_pv / gM;
                        if (Vd == 0)
                        {
                            MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + numero.ToString() + " - combinazione " + ss.numero.ToString() + ")");
                        }
                        // Each combination gets one combinazione node, found by its number or
                        // created. Tratto nodes under it are reused the same way.
                        if (xsec == null)
                        {
                            xsec = xVerifiche.OwnerDocument.CreateElement("combinazione");
                            xgruppo_sollecitazioni.AppendChild(xsec);
                            ((XmlElement)xsec).SetAttribute("numero", ss.numero.ToString());
                            ((XmlElement)xsec).SetAttribute("tag", ss.tag.ToString());
                            ((XmlElement)xsec).SetAttribute("idurata_carico_min", ss.idurata_carico_min.ToString());
                            ((XmlElement)xsec).SetAttribute("tipo", ss.tipo.ToString());
                        }
                        if(Vd == 0)
                        {
                            MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + numero.ToString() + " - combinazione " + ss.numero.ToString() + ")");
                        }
                        // A fresh array is added for every combination, so rows of earlier
                        // combinations are kept.
                        arr = new double[npannelli_orizz, 10];
                        ListVer_conn_pann_xlam.Add(arr);
                        //Scorro sui pannelli - i corrisponde al pedice dell'ultimo pannello nel suo elenco
                        for (i = 0; i < npannelli_orizz; i++)
                        {
                            // Widths in Arr_Lx are divided by 1000, so Fvd is the shear of tratto
                            // i per unit length; ss.V must have at least npannelli_orizz values.
                            double Lx = Arr_Lx[i, 0] / 1000.0;
                            Fvd = Math.Abs(ss.V[i]) / Lx;
                            // Trace: Fvd_per_passo 12000 and Vd 0.6 give Vdourd 7.2. A shear of 10
                            // on a tratto 2500 wide gives Fvd 4, so csic = 7.2 / 4 = 1.8.
                            Vdourd = Fvd_per_passo * Vd / 1000.0;

                            //descrizione
                            xcli = xsec.SelectSingleNode("tratto[@numero='" + i.ToString() + "']");
                            if (xcli == null)
                            {
                                xcli = xVerifiche.OwnerDocument.CreateElement("tratto");
                                xsec.AppendChild(xcli);
                                ((XmlElement)xcli).SetAttribute("numero", i.ToString());
                            }
                            ((XmlElement)xcli).SetAttribute("Vrd", Math.Round(Vdourd, 3).ToString());
                            ((XmlElement)xcli).SetAttribute("Vsd", Math.Round(Fvd, 3).ToString());
                            // The Vrd and Vsd attributes above keep the demand from before this
                            // step. A tratto no wider than the maximum panel, or any tratto when
                            // there is no maximum, has no inner joint. Inner tratti then get 0
                            // demand. The first tratto keeps its demand only for
                            // giunz_pannelli_in_fin 1 or 3, and the last only for 2 or more.
                            if (Lx <= b_max_pannello / 1000.0 || b_max_pannello <= 0)
                            {
                                if (i > 0 && i < (npannelli_orizz - 1))
                                {
                                    Fvd = 0;
                                }
                                if (i == 0 && !(XLam.giunz_pannelli_in_fin == 1 || XLam.giunz_pannelli_in_fin == 3))
                                {
                                    Fvd = 0;
                                }
                                if (i == (npannelli_orizz - 1) && (XLam.giunz_pannelli_in_fin < 2))
                                {
                                    Fvd = 0;
                                }
                            }
                            // The ratio is capped at 999. Zero demand is set to 999 explicitly
                            // because 0 / 0 gives NaN, which Math.Min passes through.
                            double csic = Math.Min(999, Vdourd / Math.Abs(Fvd));
                            if (Fvd == 0)
                            {
                                csic = 999;
                            }
                            //assegno i risultati per la combinazione corrente
                            arr[i, 0] = csic;
                            arr[i, 1] = Math.Round(Vdourd, 1);
                            arr[i, 2] = Math.Round(Fvd, 1);
                            arr[i, 4] = ss.numero;
                            arr[i, 5] = kmod_pv;
                            arr[i, 6] = gM;
                            //assegno i risultati massimi in assoluto
                            if (count_combinazioni == 1)
                            {
                                //scrivo per la prima volta
                                ListVer_conn_pann_xlam[0][i, 0] = csic;
                                ListVer_conn_pann_xlam[0][i, 1] = arr[i, 1];
                                ListVer_conn_pann_xlam[0][i, 2] = arr[i, 2];
                                ListVer_conn_pann_xlam[0][i, 3] = arr[i, 3];
                                ListVer_conn_pann_xlam[0][i, 4] = ss.numero;
                                ListVer_conn_pann_xlam[0][i, 5] = arr[i, 5];
                                ListVer_conn_pann_xlam[0][i, 6] = arr[i, 6];
                            }
                            else
                            {
                                //scrivo solo se csic è inferiore a quello precedente
                                if (csic < ListVer_conn_pann_xlam[0][i, 0])
                                {
                                    // Only a strictly lower csic replaces the envelope row, so on
                                    // a tie the earlier combination stays.
                                    ListVer_conn_pann_xlam[0][i, 0] = csic;
                                    ListVer_conn_pann_xlam[0][i, 1] = arr[i, 1];
                                    ListVer_conn_pann_xlam[0][i, 2] = arr[i, 2];
                                    ListVer_conn_pann_xlam[0][i, 3] = arr[i, 3];
                                    ListVer_conn_pann_xlam[0][i, 4] = ss.numero;
                                    ListVer_conn_pann_xlam[0][i, 5] = arr[i, 5];
                                    ListVer_conn_pann_xlam[0][i, 6] = arr[i, 6];
                                }

                            }
                            // This running minimum starts from the 999 set above and is
                            // overwritten by csic_minimo after the loop.
                            status_verifica_connessioni_pannelli_xlam = Math.Min(status_verifica_connessioni_pannelli_xlam, csic);
                            //-------------
                            ((XmlElement)xcli).SetAttribute("csic", Math.Round(csic, 3).ToString());
                            // A ratio below 1 marks both the tratto and its combination as ko.
                            if (csic < 1)
                            {
                                ((XmlElement)xcli).SetAttribute("status", "ko");
                                conf = 0;
                            }
                            else
                            {
                                ((XmlElement)xcli).SetAttribute("status", "ok");
                            }
                            if (csic < csic_minimo)
                            {
                                csic_minimo = csic;
                            }
                        }// passo successivo sul maschio/fascia
                        if (conf == 1)
                        {
                            ((XmlElement)xsec).SetAttribute("status", "ok");
                        }
                        else
                        {
                            ((XmlElement)xsec).SetAttribute("status", "ko");
                        }
                    }// passo successivo sulle combinazioni
                }
                catch
                {
                    csic_minimo = 0;
                }
            }

            // csic_minimo is the smallest ratio over all tratti and combinations: 999 if nothing
            // limits it, 0 after a failure. status_verifica_gen keeps the lower of its own value
            // and this one.
            status_verifica_connessioni_pannelli_xlam = csic_minimo;
            status_verifica_gen = Math.Min(status_verifica_gen, status_verifica_connessioni_pannelli_xlam);

            ((XmlElement)xgruppo_sollecitazioni).SetAttribute("csic_min", Math.Round(csic_minimo, 3).ToString());


        }
        //---------------------------------------
        //---------------------------------------
        public clConnettore connettore_solaio_parete()
        {
            // Chooses the floor connector by the wall's tipo: 2, 1 and 0 give three different
            // connector fields, and any other value gives null. The object returned is the wall's
            // own field, so changes made through it stay on the wall.
            if (tipo == 2)
            {
                return viti_dormiente_fondazione_05;
            }
            if (tipo == 1)
            {
                return chiodo;
            }
            if (tipo == 0)
            {
                return loghouse.connettore_bot_top;
            }
            return null;
        }

        public string connettore_solaio_parete_tipo()
        {
            // For the same tipo values, returns the name of the member that
            // connettore_solaio_parete returns, and an empty string otherwise; the two methods
            // must be kept in step.
            if (tipo == 2)
            {
                return "viti_dormiente_fondazione_05";
            }
            if (tipo == 1)
            {
                return "chiodo";
            }
            if (tipo == 0)
            {
                return "loghouse.connettore_bot_top";
            }
            return "";
        }

        public int connessioni_solaio_parete_calcola_dati(ref clParCalcolo ParamCalcolom, ref clStruttura_platform_frame struttura)
        {
            // Sets up the floor-to-wall shear connection from the first floor listed for the wall
            // and checks that the other floors agree with it. For a screw or bar option it sizes
            // the connector's length, angle and penetration. For an angle-bracket option it picks
            // the bracket and stores the resistance Vrk_1. Early exits return 0, while the end of
            // the method returns 1 even after a caught exception, which only logs a failure
            // message.
            int conf = 0;
            int id_solaio = 0;
            string msg = "";
            double safe_dist = 0;
            string desc = "dati connessione solaio su parete";
            try
            {

                // csic and Vrk_1 start at -1, so an option that sets neither leaves -1, for
                // example a bracket with no archive number.
                XLam.connscorr_solaio_parete.csic = -1;
                XLam.connscorr_solaio_parete.Vrk_1 = -1;
                // Each row of lst starts with a floor number, and its entries 1 and 2 are summed
                // as a length. With no floor the method returns 0.
                List<double[]> lst = ListSolaiVer(ref struttura.SolaiLegno, 0);
                int n_sol = lst.Count;
                if (lst.Count == 0)
                {
                    return 0;
                }

                // Except for tag std, the first floor's number is stored in
                // xlam_solaio_testa_numero.
                if (tag != "std")
                {
                    xlam_solaio_testa_numero = (int)lst[0][0];
                }

                // opt indexes opt_arr below, so an out-of-range option stops here.
                if (XLam.connscorr_solaio_parete.opt >= XLam.connscorr_solaio_parete.opt_arr.Length)
                {
                    msg = "Impossibile calcolare la connessione solaio-parete: verificare i dati impostati per la connessione";
                    xml_add_msg_marked(msg, "conn_sol_p", desc, "verifica", true);
                    return 0;

                }
                id_solaio = (int)lst[0][0];
                clSolaioLegno solaio0 = clFunctionsGen.func_find_solaioLegno("", id_solaio, ref struttura.SolaiLegno);
                if (solaio0 == null)
                {
                    msg = "Impossibile calcolare la connessione solaio-parete:\n solaio " + id_solaio.ToString() + " non trovato in archivio";
                    xml_add_msg_marked(msg, "conn_sol_p", desc, "verifica", true);
                    XLam.connscorr_solaio_parete.csic = 0;
                    XLam.connscorr_solaio_parete.Vrk_1 = 0;
                    return 0;
                }

                // Every other floor must be found and must match the first in tipo and thickness
                // s. A missing floor is only warned about and skipped. A different one stops the
                // method only when its row has at least three entries and entries 1 and 2 sum to
                // more than 0.
                if (n_sol > 1)
                {
                    //verifico la coerenza dei dati
                    for (int i = 1; i < n_sol; i++)
                    {
                        int id_solz = (int)lst[i][0];
                        clSolaioLegno solaioz = clFunctionsGen.func_find_solaioLegno("", id_solz, ref struttura.SolaiLegno);
                        if (solaioz == null)
                        {
                            msg = "Attenzione! solaio " + id_solz.ToString() + " non trovato in archivio (la verifica della connessione per questo solaio non verrà effettuata)";
                            xml_add_msg_marked(msg, "conn_sol_p", "dati connessione solaio su parete", "verifica", true);
                            continue;
                        }
                        if (solaioz.numero != solaio0.numero)
                        {
                            if ((solaioz.tipo != solaio0.tipo) || (solaio0.s != solaioz.s))
                            {
                                if (lst[i].Length >= 3)
                                {
                                    safe_dist = lst[i][1] + lst[i][2];
                                    if (safe_dist > 0)
                                    {
                                        msg = "Impossibile calcolare la connessione solaio-parete: sono presenti solai di diversa tipologia";
                                        xml_add_msg_marked(msg, "conn_sol_p", "dati connessione solaio su parete", "verifica", true);
                                        XLam.connscorr_solaio_parete.csic = 0;
                                        XLam.connscorr_solaio_parete.Vrk_1 = 0;
                                        return 0;
                                    }
                                }
                            }
                        }
                    }
                }

                // s, the floor depth the screw crosses, is the floor's thickness, or the depth of
                // its beam for a floor of tipo 0.
                double s = solaio0.s;
                if (solaio0.tipo == 0)
                {
                    s = solaio0.trave.h;
                }
                int opt = XLam.connscorr_solaio_parete.opt;
                string stringa_tipo_connessione = XLam.connscorr_solaio_parete.opt_arr[opt].ToLower();


                // conn is null for a wall tipo other than 0, 1 or 2.
                clConnettore conn = connettore_solaio_parete();
                if (conn == null)
                {
                    xml_add_msg_marked("Impossibile impostare il connettore solaio-parete", "conn_sol_p", "dati connessione solaio su parete", "verifica", true);
                    return 0;
                }
                // An option whose text contains viti marks the connector as present and turns on
                // the sizing below; the connector is changed in place.
                conn.esiste = 0;
                if (stringa_tipo_connessione.ToLower().Contains("viti"))
                {
                    conn.esiste = 1;
                }


                if (conn.esiste == 1)
                {
                    // A connector of another type is switched to type 2 and given d 8, while one
                    // already of type 2 keeps its diameter. An option containing barr then
                    // switches it to type 4 and clears its length, so in this block the type is
                    // always 2 or 4.
                    if (conn.tipo != 2)
                    {
                        conn.tipo = 2;
                        conn.d = 8;
                    }
                    if (stringa_tipo_connessione.ToLower().Contains("barr"))
                    {
                        conn.tipo = 4;
                        conn.Lsec = -1;
                    }

                    if (stringa_tipo_connessione.ToLower().Contains("a x"))
                    {
                        conn.vite_disposizione_X = 1;
                    }
                    else
                    {
                        conn.vite_disposizione_X = 0;
                    }
                    // The angle is kept between 45 and 90 degrees, and type 4 always uses 90.
                    if(conn.angolo_alfa > 90)
                    {
                        conn.angolo_alfa = 90;
                    }
                    if(conn.angolo_alfa < 45)
                    {
                        conn.angolo_alfa = 45;
                    }
                    if(conn.tipo == 4)
                    {
                        conn.angolo_alfa = 90;
                    }
                    double alfa = (conn.angolo_alfa * Math.PI) / 180.0;
                    // affondamento is subtracted from the floor depth below. A negative value
                    // counts as 0 only locally, while one greater than s is reset to 0 on the
                    // connector too and reported.
                    double H_solaio = conn.affondamento;
                    if(H_solaio < 0)
                    {
                        H_solaio = 0;
                    }
                    if(H_solaio > s)
                    {
                        conn.affondamento = 0;
                        H_solaio = 0;
                        msg = "Affondamento della vite eccessivo, è stato automaticamente annullato";
                        xml_add_msg_marked(msg, "conn_sol_p", desc, "verifica", true);
                    }

                    //parte scalena LxLy
                    double b = 0;
                    // b is added to s to get the screw length and depends on the wall's tipo. Tipo
                    // 0 uses trave.b. Tipo 1 uses the last log height, or loghouse.trave.h when
                    // the two top offsets differ or colmo_x times colmo_h is positive. Tipo 2 uses
                    // h.
                    if (tipo == 0)
                    {
                        b = trave.b;
                    }
                    if (tipo == 1)
                    {
                        b = loghouse.last_log_h;
                        if (scostamenti_z_sup[0] != scostamenti_z_sup[1] || (colmo_x * colmo_h > 0))
                        {
                            b = loghouse.trave.h;
                        }
                    }
                    if (tipo == 2)
                    {
                        b = h;
                    }

                    double Lmin_sec = 0;
                    // Lengths are measured along the screw axis. Example: s 200, b 160, no
                    // affondamento and alfa 90 degrees give Lvite 360 and Lvite_solaio 200.
                    double Lvite = (s + b - H_solaio) / Math.Abs(Math.Sin(alfa));


                    double Lvite_solaio = (s - H_solaio) / Math.Abs(Math.Sin(alfa));
                    // Type 2 takes 2d off: 360 - 16 = 344, so an unset Lsec (-1) becomes 340, or
                    // 400 for wall tipo 2 (twice the floor part, rounded down to 10). The minimum
                    // is the floor part plus 6d, rounded up to 10, here 250. A shorter Lsec is
                    // raised to it and the archive id is cleared.
                    if (conn.tipo == 2)
                    {
                        Lvite = Lvite - (2 * conn.d);
                        if (conn.Lsec == -1)
                        {
                            conn.Lsec = (10 * Math.Floor(Lvite/10));
                            if (tipo == 2)
                            {
                                conn.Lsec = 10 * Math.Floor((2 * Lvite_solaio) / 10);
                            }
                        }
                        Lmin_sec = 10 * Math.Ceiling((Lvite_solaio + 6 * conn.d) / 10);
                        Lmin_sec = Math.Round(Lmin_sec);
                        if (conn.Lsec < Lmin_sec)
                        {
                            msg = "Lunghezza della vite insufficiente, è stata automaticamente assunta una lunghezza : L,min = " + Math.Round(Lmin_sec, 0).ToString() + " mm";
                            xml_add_msg_marked(msg, "conn_sol_p", desc, "verifica", true);
                            conn.vite_archivio_id = "";
                            conn.Lsec = Lmin_sec;
                        }
                    }

                    // A bar takes the full Lvite, without the 2d reduction, rounded to a whole
                    // number.
                    if (conn.tipo == 4)
                    {
                        conn.Lsec = Math.Round(Lvite);
                    }
                    conn.L = conn.Lsec;
                    // L_val_2 is the part of the screw beyond the floor, never below 0: L 340 with
                    // a floor part of 200 leaves 140.
                    double Lvite_eff = Math.Min(conn.L, Lvite_solaio);
                    double L_val_2 = Math.Max(conn.L - Lvite_eff, 0);
                    //TIPO1

                    if (tipo == 1)
                    {
                        // For wall tipo 1 that part is capped at loghouse.trave.h, or at
                        // last_log_h when both top angles from alfa_top are 0.
                        Lvite = loghouse.trave.h;
                        if (alfa_top()[0] == 0 && alfa_top()[1] == 0)
                        {
                            Lvite = loghouse.last_log_h;
                        }
                        L_val_2 = Math.Min(L_val_2, Lvite);
                    }
                    conn.L_penetrazione_gambo_liscio_viti_latopunta = L_val_2;

                    //-----------------------------------
                    XLam.connscorr_solaio_parete.descrizione_connessione = conn.designazione_full ?? "";
                    // The description is the connector's full designation, with a note added for
                    // an X layout.
                    if (conn.vite_disposizione_X == 1)
                    {
                        XLam.connscorr_solaio_parete.descrizione_connessione += " disp. a X";
                    }
                }

                ///ANGOLARI SCORRIMENTO CA
                clBloccoPiastre angolare = null;
                // The bracket branch runs only when the option text contains angolar and an
                // archive number above 0 is set.
                if (stringa_tipo_connessione.ToLower().Contains("angolar"))
                {
                    if (XLam.connscorr_solaio_parete.num_elemento_archivio > 0)
                    {
                        angolare = clFunctionsGen.func_Find_bloccoPiastre("", XLam.connscorr_solaio_parete.num_elemento_archivio, ref struttura.Archivio_Angolari_scorrimento);
                        // isvalid becomes 1 when the bracket is missing or is marked for
                        // timber-to-concrete. The first timber-to-timber bracket in the archive is
                        // then used instead and reported, or the method returns 0 if there is
                        // none.
                        int isvalid = 0;
                        msg = "";
                        if (angolare == null)
                        {
                            isvalid = 1;
                            msg = "L'angolare " + XLam.connscorr_solaio_parete.num_elemento_archivio.ToString() + " non è stato trovato in archivio";
                        }
                        if (angolare != null && angolare.angolare_legno_cemento == 1)
                        {
                            isvalid = 1;
                            msg = "L'angolare " + XLam.connscorr_solaio_parete.num_elemento_archivio.ToString() + " è per una connessione legno c.a.";
                        }
                        if (isvalid == 1)
                        {
                            clBloccoPiastre ang = null;
                            foreach (clBloccoPiastre angolaretemp in struttura.Archivio_Angolari_scorrimento)
                            {
                                if (angolaretemp.angolare_legno_cemento == 0)
                                {
                                    ang = angolaretemp;
                                    break;
                                }
                            }
                            if (ang == null)
                            {
                                msg += ". \n Non è stato possibile trovare in archivio un angolare per connessione legno-legno.";
                                xml_add_msg_marked(msg, "conn_sol_p", "dati connessione solaio su parete", "verifica", true);
                                return 0;
                            }
                            else
                            {
                                msg += ". \n E' stato assegnato in automatico l'elemento " + ang.numero.ToString() + "(" + ang.descrizione + ") in archivio.";
                                angolare = ang;
                                xml_add_msg_marked(msg, "conn_sol_p", "dati connessione solaio su parete", "verifica", true);
                            }
                        }

                        if (angolare == null)
                        {
                            xml_add_msg_marked("Impossibile trovare l'angolare n. " + XLam.connscorr_solaio_parete.num_elemento_archivio.ToString() + " in archivio.", "conn_sol_p", "dati connessione solaio su parete", "verifica", true);
                            XLam.connscorr_solaio_parete.num_elemento_archivio = 0;
                            return 0;
                        }
                        // The layout, connector and nailing settings are written onto the bracket,
                        // with disposizione stored less 1.
                        angolare.angolare_disposizione = XLam.connscorr_solaio_parete.disposizione - 1;
                        angolare.angolare_connettore = XLam.connscorr_solaio_parete.connettore1_num;
                        angolare.angolare_chiodatura_totale = XLam.connscorr_solaio_parete.chiodatura;

                        // Resistance is per-side R2k times the number of sides (disposizione),
                        // converted by the factor 1000.
                        XLam.connscorr_solaio_parete.Vrk_1 = 1000.0 * XLam.connscorr_solaio_parete.disposizione * angolare.angolare_R2k_tot[0];
                        // Example: 2 sides with R2k_tot[0] 5.5 give Vrk_1 = 11000. A value of 0 is
                        // only warned about here, and it later yields 0 elements and, with any
                        // shear, csic 0.
                        if (XLam.connscorr_solaio_parete.Vrk_1 <= 0)
                        {
                            msg = "Attenzione! L'angolare ha resistenza a taglio nulla.";
                            xml_add_msg_marked(msg, "conn_sol_p", "dati connessione solaio su parete", "verifica", true);
                        }
                        XLam.connscorr_solaio_parete.descrizione_connessione = "angolare " + angolare.angolare_descrizione;
                        // Only disposizione 1 and 2 add a note on the sides.
                        if (XLam.connscorr_solaio_parete.disposizione == 2)
                        {
                            XLam.connscorr_solaio_parete.descrizione_connessione += " (sui 2 lati)";
                        }
                        if (XLam.connscorr_solaio_parete.disposizione == 1)
                        {
                            XLam.connscorr_solaio_parete.descrizione_connessione += " (sui 1 lato)";
                        }

                    }
                }
                // conf 1 marks that the body ran to the end. An exception skips it and triggers
                // the failure message, yet 1 is still returned.
                conf = 1;
            }
            catch (Exception)
            {
            }
            if (conf == 0)
            {
                xml_add_msg_marked("Impossibile calcolare la connessione solaio-parete", "conn_sol_p", "dati connessione solaio su parete", "verifica", true);
            }

            return 1;
        }
        //------------------------
        public int connessioni_solaio_parete_calcola_num_elementi_minimi(ref clParCalcolo ParamCalcolom, ref clStruttura_platform_frame struttura, int OptListSol, int opt_V_orto)
        {
            // Works out how many floor-to-wall connectors are needed and how far apart they go.
            // The resultant shear over Vrk_1 sets a count, which a maximum spacing and the first
            // floor's stud spacing can raise. The result is stored as the single row {count,
            // spacing} of ListElementi_x_tratto, together with csic. Returns 1 on success and 0
            // when an exception is raised.
            double[] Vmax;
            double Vres;

            try
            {
                Vmax = Vsk_taglio_max(opt_V_orto);
                // Vres is the resultant of the two shear components; 3 and 4 give 5.
                Vres = Math.Sqrt((Vmax[0] * Vmax[0]) + (Vmax[1] * Vmax[1]));
                List<double[]> lstsol = ListSolaiVer(ref struttura.SolaiLegno, OptListSol);


                //numero di elementi minimi: f=Vmax/Vrk + 1
                double distr = b;
                // distr, the length the connectors are spread over, starts from the field b. It is
                // cut to the first floor's length when that row has more than two entries, and
                // raised to the summed length of all floors when that is larger.
                double Larch_tot = 0;
                double Larch_0 = 0;
                if (lstsol.Count > 0)
                {
                    if (lstsol[0].Length > 2)
                    {
                        Larch_0 = lstsol[0][1] + lstsol[0][2];
                        distr = Math.Min(b, Larch_0);
                    }
                    foreach (double[] x in lstsol)
                    {
                        Larch_tot = Larch_tot + x[1] + x[2];
                    }
                }
                // offset_distr, 999, is the csic used when there is no shear.
                const double offset_distr = 999.0;
                if (Larch_tot > distr)
                {
                    distr = Larch_tot;
                }

                double Vedr = XLam.connscorr_solaio_parete.Vrk_1;
                XLam.connscorr_solaio_parete.csic = offset_distr;
                // The count is one more than the whole number of resistances in Vres: Vres 25000
                // and Vedr 11000 give floor(2.27) + 1 = 3. A zero Vedr gives 0, and with no shear
                // but a maximum spacing the count follows from that spacing.
                double n_totale = Math.Floor(Vres / Vedr) + 1;
                if (Vedr == 0)
                {
                    n_totale = 0;
                }
                if (Vres == 0 && XLam.connscorr_solaio_parete.passo_max > 0)
                {
                    n_totale = Math.Ceiling(distr / XLam.connscorr_solaio_parete.passo_max) + 1;
                }

                // The spacing divides distr into n + 1 gaps. A maximum spacing below it raises the
                // count: distr 4000 with n 3 gives 1000, and a maximum of 600 gives n =
                // floor(6.67) + 1 = 7.
                double passo_base = Math.Floor(distr / (n_totale + 1));
                if (XLam.connscorr_solaio_parete.passo_max > 0 && XLam.connscorr_solaio_parete.passo_max < passo_base)
                {
                    passo_base = XLam.connscorr_solaio_parete.passo_max;
                    n_totale = Math.Floor(distr / XLam.connscorr_solaio_parete.passo_max) + 1;
                }

                // The spacing is worked out again from the final count, here floor(4000 / 8) =
                // 500.
                passo_base = Math.Floor(distr / (n_totale + 1));

                // When entries 3 and 4 of the first floor row have a positive product, entry 4 is
                // taken as the stud spacing. The first row needs at least five entries, or the
                // exception path returns 0.
                if ((lstsol[0][3] * lstsol[0][4]) > 0)
                {
                    //passo montanti: correggo il passo delle connessioni in modo tale ad avere un passo multiplo del passo dei montanti
                    double passo_mont = lstsol[0][4];
                    if (passo_mont < passo_base)
                    {
                        passo_base = passo_mont;
                        n_totale = Math.Floor(distr / passo_base) + 1;
                    }
                    // A stud spacing larger than the connector spacing is split into a whole
                    // number of connector gaps: 625 over 500 gives ceil(1.25) = 2, a spacing of
                    // 312.5 and n = floor(12.8) + 1 = 13.
                    if (passo_mont > passo_base && passo_base > 0)
                    {
                        double npassomont = passo_mont / passo_base;
                        npassomont = Math.Ceiling(npassomont);             //numero di 'passi di connessione' in un passo montanti)
                        passo_base = (passo_mont) / npassomont;            //nuovo passo di connessione
                        n_totale = Math.Floor(distr / passo_base) + 1;
                    }
                }
                if (n_totale == 0)
                {
                    passo_base = 0;
                }
                // With shear but no resistance the check fails with csic 0 and no elements.
                // Otherwise csic is the count times Vedr over Vres, here 13 * 11000 / 25000 =
                // 5.72, or 999 with no shear.
                if (Vedr == 0 && Vres > 0)
                {
                    XLam.connscorr_solaio_parete.csic = 0;
                    n_totale = 0;
                }
                else
                {
                
                    if (Vres > 0)
                    {
                        XLam.connscorr_solaio_parete.csic = Math.Round(n_totale * Vedr / Vres, 2);
                    }
                    if(Vres == 0)
                    {
                        XLam.connscorr_solaio_parete.csic = offset_distr;
                    }
                }
                //distribuisco il passo_base
                passo_base = 20 * Math.Floor(passo_base / 20);
                // The stored spacing is rounded down to a multiple of 20 (312.5 becomes 300) after
                // the count is fixed, and the list is replaced by one row {count, spacing}.
                XLam.connscorr_solaio_parete.ListElementi_x_tratto = new List<double[]>();
                XLam.connscorr_solaio_parete.ListElementi_x_tratto.Add(new double[] { n_totale, passo_base });

                return 1;
            }
            catch(Exception)
            {
                // csic and the element list stay as they were when the exception was raised.
                return 0;
            }
        }
        //---------------------------------------
        public double[] calcola_Scorrimenti_max(int opt_ca)
        {
            // Returns, for each tratto, the largest sliding shear over all combinations, with |V|
            // scaled by gamma M / kmod unless opt_ca is 1. The array is sized by XLam.ListTratti
            // when it has entries, otherwise by the rows of Arr_Lx. Tratti shorter than 100 keep
            // 0.
            int i = 0;
            double C1 = 0;
            double z;
            string msg = "";

            int n = Arr_Lx.GetLength(0);
            int ntratti = 0;
            if (XLam.ListTratti != null)
                ntratti = XLam.ListTratti.Count;
            if (ntratti > 0)
                n = ntratti;

            double[] Tmax = new double[n];
            // pcount counts combinations from 0, so the first combination always writes its
            // values, even ones smaller than the starting 0.
            int pcount = -1;
            double Ga = 1;
            double lseg = 0;
            try
            {
                //verifico le sollecitazioni
                foreach (clSollecitazione sc in Sollecitazioni_combinate)
                {
                    pcount++;
                    i = 0;
                    for (i = 0; i < sc.N.GetLength(0); i++)
                    {
                        C1 = Math.Abs(sc.V[i]);
                        // More shear entries than Arr_Lx rows means the tratti do not match the
                        // openings. The error is shown and logged, and the array is returned as
                        // filled so far.
                        if (i >= Arr_Lx.GetLength(0))
                        {
                            msg = "Impossibile calcolare correttamente il taglio massimo a scorrimento per la parete " + numero.ToString();
                            msg += ":\n il numero di 'tratti' in cui è suddivisa la parete non corrisponde alla geometria definita dalle aperture.\n\n";
                            msg += "Verificare la posizione e il numero di aperture presenti.";
                            MessageBox.Show(msg, "sollecitazioni parete", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            xml_add_msg_marked(msg, "ribaltamento", "verifica a ribaltamento", "verifica", true);
                            return Tmax;
                        }
                        lseg = Arr_Lx[i, 0];
                        z = Arr_Lx[i, 1] + 0.5 * Arr_Lx[i, 0];
                        h_x(z);
                        if (lseg < 100)
                        {
                            continue;
                        }                       

                        double gMt = clFunctionsGen.gammaM(Norma, "", colonna2018, sc.tipo, gM_sism_2018, 1);
                        // Here any tipo above 0 takes a positive gM_sism_2018.
                        if (gM_sism_2018 > 0 && sc.tipo > 0)
                        {
                            gMt = gM_sism_2018;
                        }


                        // kmod is capped at 1. Gamma M 1.5 with kmod 0.9 gives a factor of 1.667,
                        // so a shear of 12 becomes 20; kmod 0 gives a factor of 999, and opt_ca 1
                        // gives 1.
                        double kmodt = Math.Min(1, kmod(0, classe_servizio, sc.idurata_carico_min));
                        double csic = gMt / kmodt;
                        if (kmodt == 0)
                        {
                            csic = 999;
                        }
                        if (opt_ca == 1)
                        {
                            csic = 1;
                        }
                        // Ga is 1 throughout, so F1 is the scaled shear rounded to two decimals.
                        double F1 = Math.Round(Ga * C1 * csic, 2);
                        if (F1 > Tmax[i] || pcount == 0)
                        {
                            Tmax[i] = F1;
                        }
                    }
                }
            }
            catch(Exception err)
            {
                // Any exception is shown in a message box, and the values filled so far are
                // returned.
                MessageBox.Show("errore in fase di verifica a scorrimento della parete " + numero.ToString() + ":\n" + err.Message, "predimensionamento", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return Tmax;
        }
        //-------------------------------
    }
}
