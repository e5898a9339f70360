/*
 * Checks the shear (sliding) connection between a wall and the floor slab resting on its head. It
 * first finds that floor in the platform-frame structure and settles the connection type: direct
 * screws, crossed screws or shear angle brackets. It then derives one connector's characteristic
 * resistance Vrk_1 and how many connectors fit along the wall length b. For each combined load it
 * compares the design resistance with the summed shear. It stores one row per combination in
 * ListVer_conn_solaio_parete and writes the worst ratio to status_verifica_connessione_solaio,
 * status_verifica_gen and the "connessione_solaio" XML node.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ixraVel {
    public partial class clParete_PlatformFrame {

        public void verifica_connessioni_solaio_parete(ref clParCalcolo ParamCalcolo, ref clStruttura_platform_frame struttura_platformframe) {
            int i;
            double k_mod, gammaM;
            // Running minimum of the ratio over all combinations, starting from the 999 "no limit"
            // value.
            double min_ver = 999;
            int id_com_min = 0;
            string msg = "";

            string tag = "controllo connessione solai";
            string msg_finale = "";
            string ver_tag = "controllo_conn_vert";
            string ver_UM = "";

            bool ok;

            if (tipo > 0) {

                //cerca il solaio in platform frame
                clSolaioLegno solaio_in_struttura = null;
                // A floor number that no longer matches a floor in the structure is reset to 0.
                // That reset also switches off the joint check, so the early exit further down is
                // taken.
                if (xlam_solaio_testa_numero > 0) {
                    solaio_in_struttura = clFunctionsGen.func_find_solaioLegno("", xlam_solaio_testa_numero, ref struttura_platformframe.SolaiLegno);
                    if (solaio_in_struttura == null) { xlam_solaio_testa_numero = 0; }
                }
                if (xlam_solaio_testa_numero == 0) { xlam_solaio_testa_verifica_giunto = 0; }

                // An option list that is null, empty or holds only a null item is rebuilt with the
                // three known labels. Index 3 of the new array stays null.
                int old_archivio = 0;
                if (XLam.connscorr_solaio_parete.opt_arr == null) { old_archivio = 1; ; }
                if (XLam.connscorr_solaio_parete.opt_arr != null && XLam.connscorr_solaio_parete.opt_arr.Length == 0) { old_archivio = 1; }
                if (XLam.connscorr_solaio_parete.opt_arr != null && XLam.connscorr_solaio_parete.opt_arr.Length == 1 && XLam.connscorr_solaio_parete.opt_arr[0] == null) { old_archivio = 1; }
                if (old_archivio == 1) {
                    XLam.connscorr_solaio_parete.opt_arr = new string[4];
                    XLam.connscorr_solaio_parete.opt_arr[0] = "viti dirette";
                    XLam.connscorr_solaio_parete.opt_arr[1] = "viti a X";
                    XLam.connscorr_solaio_parete.opt_arr[2] = "angolari";
                }

                clBloccoPiastre angolare = null;
                // -1 marks "not verified" and stays unless a floor is found.
                status_verifica_connessione_solaio = -1;
                if (solaio_in_struttura != null) {
                    ver_tag = "connessione_scorrimento";
                    ver_UM = "verifica";
                    tag = "Connessione a scorrimento solaio su parete";
                    // Per-combination maximum shears. They are summed below to size the number of
                    // connectors.
                    double[] massimi_per_combinazione = calcola_Scorrimenti_max(0); // ho disponibili i valori di VEdmax per le varie combinazioni

                    // 999 is the "no limit" start value that later ratios are reduced from with
                    // Math.Min.
                    status_verifica_connessione_solaio = 999;
                    connettore_cordolo_parete.esiste = 0;
                    double L = 0;
                    double pen_ln = 0;

                    bool angolare_calcolo = false;
                    // The type is read from the label of the chosen option. "angol" selects
                    // brackets and "a x" selects crossed screws. X_calcolo is 1 for crossed
                    // screws, 0 for direct screws and -1 for brackets, and -1 skips the screw
                    // block below.
                    if (XLam.connscorr_solaio_parete.opt_arr[XLam.connscorr_solaio_parete.opt].ToLower().Contains("angol")) { angolare_calcolo = true; }

                    int X_calcolo = 0;
                    if (XLam.connscorr_solaio_parete.opt_arr[XLam.connscorr_solaio_parete.opt].ToLower().Contains("a x")) { X_calcolo = 1; }
                    if (angolare_calcolo) X_calcolo = -1; // solo per fare delle differenziazioni

                    // Floor type 0 (joists, per the message) is forced to option 0, direct screws,
                    // and the user is told.
                    if (solaio_in_struttura.tipo == 0) {
                        if (XLam.connscorr_solaio_parete.opt != 0) {
                            msg = "Con i solai a travetti è ammessa solo la connessione con viti diretta.\n" +
                                  "Verrà automaticamente impostata questa tipologia di connessione.";
                            XLam.connscorr_solaio_parete.opt = 0;
                            angolare_calcolo = false;
                            X_calcolo = 0;
                            xml_add_msg_marked(msg, ver_tag, tag, "verifiche", false);
                        }
                    }

                    // Depth the screw must cross: the slab thickness s, or the joist height for
                    // joist floors.
                    double hsol = solaio_in_struttura.s;
                    if (solaio_in_struttura.tipo == 0) { hsol = solaio_in_struttura.trave.h; }

                    // Wall-side member receiving the screw points: the floor curb if present, else
                    // the log-house beam. For wall type 2 without a curb it is a beam as wide as
                    // the wall (s) and 500 high, made of the wall's timber class.
                    clTrave trave_cordolo = new clTrave();
                    if (cordolo_solaio.esiste == 1) { trave_cordolo = cordolo_solaio; }
                    if (cordolo_solaio.esiste == 0) { trave_cordolo = loghouse.trave; }
                    if (cordolo_solaio.esiste == 0 && tipo == 2) {
                        trave_cordolo = new clTrave();
                        trave_cordolo.b = s;
                        trave_cordolo.h = 500;
                        trave_cordolo.legno = clFunctionsGen.legno_definisci_materiale_da_classe(XLam.legno_classe, 0, ref frmMain.ArchivioMaterialeLegno);
                    }

                    // Floor-side member: the joist itself, or for type 1 a 1000 wide strip of
                    // thickness s marked as "xlam".
                    clTrave trave_solaio = new clTrave();
                    if (solaio_in_struttura.tipo == 0) { trave_solaio = solaio_in_struttura.trave; }
                    if (solaio_in_struttura.tipo == 1) {
                        trave_solaio.b = 1000; trave_solaio.h = solaio_in_struttura.s;
                        trave_solaio.legno = clFunctionsGen.legno_definisci_materiale_da_classe(solaio_in_struttura.xlam.legno_classe, 0, ref frmMain.ArchivioMaterialeLegno);
                        trave_solaio.legno.tipo = "xlam";
                    }

                    if (angolare_calcolo) {
                        // A bracket of timber-to-concrete type is swapped for the first
                        // timber-to-timber bracket in the archive. If none exists, the code falls
                        // back to option 1 and clears the bracket flag.
                        angolare = clFunctionsGen.func_Find_bloccoPiastre("", XLam.connscorr_solaio_parete.num_elemento_archivio, ref struttura_platformframe.Archivio_Angolari_scorrimento);
                        if (angolare != null) {
                            angolare.esiste = 1;
                            if (angolare.angolare_legno_cemento == 1) {
                                clBloccoPiastre angolare_backup = null;
                                foreach (clBloccoPiastre a in struttura_platformframe.Archivio_Angolari_scorrimento) {
                                    if (a.angolare_legno_cemento == 0) { angolare_backup = a; break; }
                                }
                                msg = "Attenzione! L'angolare a taglio è del tipo legno-cemento (" + angolare.descrizione + "). \n";
                                if (angolare_backup != null) {
                                    msg = "E' stata assegnato in automatico il primo angolare in archivio per collegamento legno-legno : tipo " + angolare_backup.descrizione + "). \n";
                                    angolare = angolare_backup;
                                    XLam.connscorr_solaio_parete.num_elemento_archivio = angolare_backup.numero;
                                } else {
                                    msg = "Non è stato trovato in archivio nessun angolare legno-legno:\n verrà utilizzato il collegamento con viti \n";
                                    angolare.esiste = 0;
                                    XLam.connscorr_solaio_parete.opt = 1;
                                    angolare_calcolo = false;
                                    // The object stays non-null here, so the else branch below
                                    // still fills its data. The screw block then overwrites Vrk_1,
                                    // since X_calcolo is no longer -1.
                                    X_calcolo = XLam.connscorr_solaio_parete.opt_arr[XLam.connscorr_solaio_parete.opt].ToLower().Contains("a x") ? 1 : 0;
                                }
                            }
                        }
                        // A bracket number that is missing from the archive is handled the same
                        // way, and the resulting message is logged.
                        if (angolare == null) {
                            clBloccoPiastre angolare_backup = null;
                            foreach (clBloccoPiastre a in struttura_platformframe.Archivio_Angolari_scorrimento) {
                                if (a.angolare_legno_cemento == 0) { angolare_backup = a; break; }
                            }
                            msg = "Attenzione! L'angolare a taglio non è stato trovato in archivio. \n";
                            if (angolare_backup != null) {
                                msg = "E' stata assegnato in automatico il primo angolare in archivio per collegamento legno-legno : tipo " + angolare_backup.descrizione + "). \n";
                                angolare = angolare_backup;
                                XLam.connscorr_solaio_parete.num_elemento_archivio = angolare_backup.numero;
                            } else {
                                msg = "Non è stato trovato in archivio nessun angolare legno-legno:\n verrà utilizzato il collegamento con viti \n";
                                if (angolare != null) { angolare.esiste = 0; }
                                XLam.connscorr_solaio_parete.opt = 1;
                            }
                            msg_finale = msg;
                            xml_add_msg_marked(msg_finale, ver_tag, tag, ver_UM, true);
                        }
                        // Still no bracket: the code reverts to option 1 with screws.
                        if (angolare == null) {
                            msg_finale = "Impossibile trovare l'angolare a taglio indicato.\n Controllare il dato inserito, verranno utilizzate le viti dirette.";
                            xml_add_msg_marked(msg_finale, ver_tag, tag, ver_UM, true);
                            XLam.connscorr_solaio_parete.opt = 1;
                            angolare_calcolo = false;
                            X_calcolo = XLam.connscorr_solaio_parete.opt_arr[XLam.connscorr_solaio_parete.opt].ToLower().Contains("a x") ? 1 : 0;
                        } else {
                            angolare.angolare_disposizione = XLam.connscorr_solaio_parete.disposizione - 1;
                            angolare.angolare_connettore = XLam.connscorr_solaio_parete.connettore1_num;
                            angolare.angolare_chiodatura_totale = XLam.connscorr_solaio_parete.chiodatura;
                            // Resistance scaled by 1000 and by the number of sides. Example:
                            // disposizione 2 and R2k_tot[0] = 10 give Vrk_1 = 20000.
                            XLam.connscorr_solaio_parete.Vrk_1 = 1000 * XLam.connscorr_solaio_parete.disposizione * angolare.angolare_R2k_tot[0];
                        }
                    }
                    clConnettore vite = connettore_cordolo_parete;
                    // Screw path, taken for direct (0) and crossed (1) screws only. The screw
                    // angle is clamped to 45..90 degrees.
                    if (X_calcolo >= 0 && vite != null) {
                        vite.esiste = 1;
                        vite.vite_disposizione_X = 0;
                        if (X_calcolo == 1) { vite.vite_disposizione_X = 1; }
                        vite.tipo = 2;
                        if (vite.angolo_alfa > 90) {
                            vite.angolo_alfa = 90;
                        }
                        if (vite.angolo_alfa < 45) {
                            vite.angolo_alfa = 45;
                        }
                        double anglerad = vite.angolo_alfa * Math.PI / 180;
                        // Length of screw inside the floor. For hsol 160 at 90 degrees this is
                        // 160.
                        double dvite = hsol / Math.Sin(anglerad);

                        // -1 means "not set". It is replaced by twice the crossing length, rounded
                        // up to 10: 2·160 = 320.
                        if (vite.Lsec == -1) {
                            vite.Lsec = 10 * Math.Ceiling(2 * dvite / 10);
                        }
                        //verifica lunghezza cap
                        double Lsec_min_x_cap = 10 * Math.Ceiling((dvite + 8 * vite.d) / 10);
                        Lsec_min_x_cap = Math.Round(Lsec_min_x_cap);
                        if (vite.Lsec < Lsec_min_x_cap) {
                            msg_finale = "Lunghezza della vite insufficiente, è stata automaticamente assunta una lunghezza : L,min = " + Math.Round(Lsec_min_x_cap, 0).ToString() + " mm";
                            xml_add_msg_marked(msg_finale, ver_tag, tag, ver_UM, true);
                            vite.vite_archivio_id = "";
                            vite.Lsec = Lsec_min_x_cap;
                        }

                        vite.L = vite.Lsec;
                        L = Math.Round(hsol / Math.Sin(anglerad));
                        // Penetration beyond the floor into the wall-side member.
                        pen_ln = vite.L - L;
                        vite.L_penetrazione_gambo_liscio_viti_latopunta = pen_ln;
                        clTrave unione_pastrella = null;
                        clUnione unione_viti = new clUnione();
                        unione_viti.inizializza_default();

                        //calcola resistenza connessione
                        vite.calcola_caratteristiche_resistenza(ref trave_cordolo.legno, 1, 1);
                        // Both lengths are projected back by sin(alpha) before the
                        // timber-to-timber strength routine. Its FvRk becomes the per-connector
                        // resistance.
                        dvite = L * Math.Sin(anglerad);
                        pen_ln = pen_ln * Math.Sin(anglerad);
                        clFunctionsGen.calcolo_Rd_UB_legno_legno(ref trave_cordolo, ref trave_solaio, ref unione_pastrella,
                            dvite, pen_ln, 0, ref vite, ref unione_viti, 999, 999, 999);
                        XLam.connscorr_solaio_parete.Vrk_1 = vite.FvRk;
                    }



                    // Summed absolute maximum shear. For wall type 2 it is multiplied by 1000, per
                    // the comment from kN to N.
                    double somma_V = Math.Abs(clFunctionsGen.func_calcola_somma_Arrdb(massimi_per_combinazione)) * 1; // in N
                    if (tipo == 2) { somma_V *= 1000; } // da kN a N 
                    double Num_F_max = 0;
                    double interasse_dsicretizzazione = 0;
                    // Joist floors get one connector per joist spacing. Example: b 4000 and
                    // spacing 600 give ceil(6.67) = 7.
                    if (solaio_in_struttura.tipo == 0) {
                        interasse_dsicretizzazione = solaio_in_struttura.travi_passo;
                        Num_F_max = Math.Ceiling(b / interasse_dsicretizzazione);
                    } else {
                        double F_max = XLam.connscorr_solaio_parete.Vrk_1;
                        // Enough connectors to carry somma_V, plus one. Example: 25000 / 6000 → 4
                        // + 1 = 5. A zero resistance gives 0 connectors, and a zero load with a
                        // set maximum spacing falls back to spacing-based counting.
                        Num_F_max = Math.Floor(somma_V / F_max) + 1;
                        if (F_max == 0) { Num_F_max = 0; }
                        if (somma_V == 0 && XLam.connscorr_solaio_parete.passo_max > 0) {
                            Num_F_max = Math.Ceiling(b / XLam.connscorr_solaio_parete.passo_max) + 1;
                        }
                        interasse_dsicretizzazione = Math.Floor(b / (Num_F_max + 1));
                        // A maximum spacing tighter than the spacing found overrides the count.
                        // Example: b 3000 with 5 connectors gives spacing floor(3000/6) = 500.
                        // With passo_max 400 this becomes 3000/400 → 7 + 1 = 8, then spacing
                        // floor(3000/9) = 333.
                        if (XLam.connscorr_solaio_parete.passo_max > 0 && XLam.connscorr_solaio_parete.passo_max < interasse_dsicretizzazione) {
                            interasse_dsicretizzazione = XLam.connscorr_solaio_parete.passo_max;
                            Num_F_max = Math.Floor(b / (XLam.connscorr_solaio_parete.passo_max)) + 1;
                        }
                        interasse_dsicretizzazione = Math.Floor(b / (Num_F_max + 1));
                        if (Num_F_max == 0) { interasse_dsicretizzazione = 0; }
                    }

                    // A single entry of [count, spacing]. The count is read back below to scale
                    // the resistance.
                    XLam.connscorr_solaio_parete.ListElementi_x_tratto = new List<double[]>();
                    XLam.connscorr_solaio_parete.ListElementi_x_tratto.Add(new double[] { Num_F_max, interasse_dsicretizzazione });
                    if (angolare_calcolo && angolare != null) {
                        XLam.connscorr_solaio_parete.descrizione_connessione = "angolare " + angolare.angolare_descrizione;
                        if (XLam.connscorr_solaio_parete.disposizione == 2) { msg += " (sui 2 lati)"; }
                        if (XLam.connscorr_solaio_parete.disposizione == 1) { msg += " (sui 1 lato)"; }
                    }
                    if (X_calcolo == 0) { XLam.connscorr_solaio_parete.descrizione_connessione = vite.designazione_full ?? ""; }
                    if (X_calcolo == 1) { XLam.connscorr_solaio_parete.descrizione_connessione = vite.designazione_full + " disp. a X"; }
                }
            }
            // No floor, joint check off or no entry: the result stays "not verified".
            if (xlam_solaio_testa_numero == 0 || xlam_solaio_testa_verifica_giunto == 0 ||
                XLam.connscorr_solaio_parete.ListElementi_x_tratto.Count == 0) {
                status_verifica_connessione_solaio = -1;
                return;
            } else {
                status_verifica_connessione_solaio = 999;
            }
            // This value stops before any combination is checked, leaving the status at 999.
            if (num_archivio_std == -2) { return; }

            //calcolo Rd
            double Rd_val = XLam.connscorr_solaio_parete.Vrk_1;

            XmlNode verificaCSicNode;
            // The result node is reused if present. Its attributes are set only when it is first
            // created.
            verificaCSicNode = xVerifiche.SelectSingleNode("connessione_solaio");
            if (verificaCSicNode == null) {
                verificaCSicNode = xVerifiche.OwnerDocument.CreateElement("connessione_solaio");
                xVerifiche.AppendChild(verificaCSicNode);
                ((XmlElement)verificaCSicNode).SetAttribute("cl_serv", classe_servizio.ToString());
                ((XmlElement)verificaCSicNode).SetAttribute("norma", NOrme[Norma]);
                ((XmlElement)verificaCSicNode).SetAttribute("UM", "kN");
            }
            // Setting InnerText to empty removes all child nodes, so the combination nodes are
            // rebuilt on every run.
            verificaCSicNode.InnerText = "";
            //carico forze dalla connessione solaio-parete
            int indice_srd_node = 0;
            try {
                // Row 0 is the envelope, holding the worst combination so far. Each combination
                // then appends its own row. Columns: 0 ratio, 1 Rd kN, 2 Ed kN, 3 unused (0), 4
                // combination number, 5 kmod, 6 gammaM.
                ListVer_conn_solaio_parete = new List<double[,]>();
                double[,] vet;


                ListVer_conn_solaio_parete.Add(new double[1, indice_srd_node + 10]);
                // Divisor that brings the summed shear to kN: 1000 normally, and 1 for wall type
                // 2.
                double moltiplicatore = 1000;
                if (tipo == 2) { moltiplicatore = 1; }

                foreach (clSollecitazione sollecitazione in Sollecitazioni_combinate) {

                    ok = true;
                    indice_srd_node++;
                    // For seismic combinations (tipo 1), a positive gM_sism_2018 overrides the
                    // standard partial factor.
                    gammaM = clFunctionsGen.gammaM(Norma, "", colonna2018, sollecitazione.tipo, gM_sism_2018, 1);
                    if (gM_sism_2018 > 0 && sollecitazione.tipo == 1) { gammaM = gM_sism_2018; }


                    // kmod depends on the service class and the shortest load duration of the
                    // combination.
                    k_mod = kmod(0, classe_servizio, sollecitazione.idurata_carico_min);

                    XmlElement comboNode = (XmlElement)verificaCSicNode.SelectSingleNode("combinazione[@numero='" + sollecitazione.numero.ToString() + "']");
                    // solo per vedere se esiste già
                    double Rk_fin_mod = k_mod / gammaM;
                    // A zero kmod/gammaM would give zero design resistance, so a message box names
                    // the wall and the combination.
                    if (Rk_fin_mod == 0) { System.Windows.Forms.MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + this.numero + " - combinazione " + sollecitazione.numero + ")"); }

                    if (comboNode == null) {
                        comboNode = xVerifiche.OwnerDocument.CreateElement("combinazione");
                        verificaCSicNode.AppendChild(comboNode);
                        comboNode.SetAttribute("numero", sollecitazione.numero.ToString());
                        comboNode.SetAttribute("tag", sollecitazione.tag.ToString());
                        comboNode.SetAttribute("idurata_carico_min", sollecitazione.idurata_carico_min.ToString());
                        comboNode.SetAttribute("tipo", sollecitazione.tipo.ToString());
                    }
                    if (Rk_fin_mod == 0) { System.Windows.Forms.MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + this.numero + " - combinazione " + sollecitazione.numero + ")"); }

                    double[,] MatRes0;

                    vet = new double[1, 10];
                    MatRes0 = vet;
                    ListVer_conn_solaio_parete.Add(MatRes0);
                    // Total resistance is the per-connector value times the connector count from
                    // the single entry.
                    double Rd_tot = Rd_val * XLam.connscorr_solaio_parete.ListElementi_x_tratto[0][0];
                    for (i = 0; i < 1; i++) {
                        double valore1 = 0;
                        valore1 = clFunctionsGen.func_calcola_somma_Arrdb(sollecitazione.V);
                        valore1 = Math.Abs(valore1) / moltiplicatore;
                        // Example: 6000 N × 8 = 48000, kmod 0.9 and gammaM 1.3 give
                        // 48000·0.692/1000 = 33.2 kN. With 20 kN of shear the ratio is 1.66.
                        // Ratios are capped at 999, and zero shear gives 999.
                        double Rd_elc = Rd_tot * Rk_fin_mod / 1000; // in kN
                        double verifica = Math.Min(999, Rd_elc / Math.Abs(valore1));
                        if (valore1 == 0) { verifica = 999; }
                        MatRes0[i, 0] = verifica;
                        MatRes0[i, 1] = Math.Round(Rd_elc, 1);
                        MatRes0[i, 2] = Math.Round(valore1, 1);
                        //in 3 ci deve per forza andare la sollecitazione di taglio
                        MatRes0[i, 4] = sollecitazione.numero;
                        MatRes0[i, 5] = k_mod;
                        MatRes0[i, 6] = gammaM;
                        // per il candidato
                        if (indice_srd_node == 1) { // assegno il primo
                            ListVer_conn_solaio_parete[0][i, 0] = verifica;
                            ListVer_conn_solaio_parete[0][i, 1] = MatRes0[i, 1];
                            ListVer_conn_solaio_parete[0][i, 2] = MatRes0[i, 2];
                            ListVer_conn_solaio_parete[0][i, 3] = MatRes0[i, 3];
                            ListVer_conn_solaio_parete[0][i, 4] = sollecitazione.numero;
                            ListVer_conn_solaio_parete[0][i, 5] = MatRes0[i, 5];
                            ListVer_conn_solaio_parete[0][i, 6] = MatRes0[i, 6];
                        } else {
                            if (verifica < ListVer_conn_solaio_parete[0][i, 0]) {
                                ListVer_conn_solaio_parete[0][i, 0] = verifica;
                                ListVer_conn_solaio_parete[0][i, 1] = MatRes0[i, 1];
                                ListVer_conn_solaio_parete[0][i, 2] = MatRes0[i, 2];
                                ListVer_conn_solaio_parete[0][i, 3] = MatRes0[i, 3];
                                ListVer_conn_solaio_parete[0][i, 4] = sollecitazione.numero;
                                ListVer_conn_solaio_parete[0][i, 5] = MatRes0[i, 5];
                                ListVer_conn_solaio_parete[0][i, 6] = MatRes0[i, 6];
                            }
                        }
                        //
                        status_verifica_connessione_solaio = Math.Min(status_verifica_connessione_solaio, verifica);
                        if (verifica < 1) { ok = false; }

                    }

                    // Tracks the lowest ratio and the combination that produced it.
                    if (min_ver > status_verifica_connessione_solaio) {
                        min_ver = status_verifica_connessione_solaio;
                        id_com_min = sollecitazione.numero;
                    }
                }
            } catch { min_ver = 0; }
            // Any exception in the loop sets the result to 0, so the check reads as failed. The
            // final value also lowers the wall's general status.
            status_verifica_connessione_solaio = min_ver;
            status_verifica_gen = Math.Min(status_verifica_gen, status_verifica_connessione_solaio);
            ((XmlElement)verificaCSicNode).SetAttribute("csic_min", Math.Round(min_ver, 3).ToString()); //solo questo setto io
        }
    }
}
