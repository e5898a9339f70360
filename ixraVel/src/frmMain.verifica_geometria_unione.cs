/*
 * Runs the full check of one connection inside the main form: it clears the connection's report
 * state, may skip the check according to the automatic-check settings, and copies the connection's
 * factor, group label and service class onto its members. It then recomputes floor loads and hands
 * the connection to one type-specific routine chosen by its type string. Afterwards it decides
 * pass or fail, sets the tree icons, saves the temporary project and shows the reports. Any
 * exception is caught and becomes an error entry moved to the top of the report. The helper
 * redraws floor loads for the beam whose number is stored in the property grid tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ixraVel;
using System.Xml;

using Microsoft.Win32;
using System.Security.Permissions;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Entry point for checking one connection; a null connection returns at once without
        /// touching the form. Reads and writes form state shared with other methods: UnioneGlob,
        /// VD1/VD2, the two report boxes, the tree TV1 and PG1.Tag.
        /// </summary>
        public void verifica_geometria_unione(clUnione unione, ref AxVDProLib5.AxVDPro VD)
        {
            if (unione == null)
            {
                return;
            }
            // The floors toggle button is hidden at the start of every check, including skipped
            // ones.
            tsbSolai_onoff.Visible = false;
            List<string> memoria = new List<string>();
            // First memory snapshot, labelled with the connection number (e.g. "U7"); a second one
            // labelled "ed" is taken near the end, and both are written to disk only in test mode.
            memoria.Add(clFunctionExtra.Process_memory_data("U" + unione.numero.ToString()));
            // Report data, text boxes and both status values are reset before anything else, so a
            // skipped or failed run never shows results from a previous check.
            unione.xmlData_inizializza("");
            RTB_verifica.Text = "";
            RTB_report.Text = "";
            report.Clear();
            unione.status_verifica_csic = -1d;
            unione.status_verifica_csic_sism = -1d;

            // When neither the project setting nor the VerificaAutomatica flag asks for automatic
            // checks, the check runs only every VerAutoStep calls. For example, with VerAutoStep =
            // 3 the first two calls count 1 and 2 and are skipped, and the third resets the
            // counter to 0 and runs. With VerAutoStep 0 or less, every call is skipped.
            if (!Progetto.settings.VerAuto && !VerificaAutomatica)
            {
                bool salta_verifica = true;
                if (Progetto.settings.VerAutoStep > 0)
                {
                    VerAutoStepCount++;
                    if (VerAutoStepCount >= Progetto.settings.VerAutoStep)
                    {
                        VerAutoStepCount = 0;
                        salta_verifica = false;
                    }
                }
                if (salta_verifica)
                {
                    // A skipped check still writes its notice into xVerifiche and shows it before
                    // returning.
                    func_msg_VerAuto_NO(ref unione);
                    show_report_WB(ref unione.xVerifiche, true, ref RTB_verifica, "");
                    return;
                }
            }

            unione.nmsgmax = Progetto.nmsgmax;
            // An explicit factor strictly between 0 and 1 is raised to 1; for example, 0.8 becomes
            // 1. Values of 0 or below, or above 1, are passed on unchanged.
            if (unione.FC_espl > 0d && unione.FC_espl < 1d)
            {
                unione.FC_espl = 1d;
            }
            unione.FC = clFunctionsGen.FC(unione.LC, unione.FC_espl);
            clear_VD1();
            bool verifica_ok = false;
            string msg = "";
            // sisma starts at 0 and is set to 1 below as soon as any beam load or node load has
            // combinazione_tipo 2.
            unione.sisma = 0;
            // The connection notes, if not blank, are written into the "controlli" section,
            // followed by a separator line.
            if (unione.appunti.Trim() != "")
            {
                unione.xml_add_msg_marked("", "appunti", "appunti", "controlli", true);
                msg = unione.appunti + "\n--------------------------------------------------------------\n";
                unione.xml_add_msg_marked(msg, "appunti", "appunti", "controlli", false);
            }
            // Any non-negative drawing scale is replaced with the project's drawing scale; a
            // negative value keeps its own scale.
            if (unione.scala_disegno >= 0d)
            {
                unione.scala_disegno = Progetto.settings.tavole_dxf_scala;
            }

            try
            {
                // The factor handed to members defaults to 1 and is computed only when LC is
                // positive, whereas unione.FC above is computed whatever LC is.
                double fc = 1d;
                if (unione.LC > 0)
                {
                    fc = clFunctionsGen.FC(unione.LC, unione.FC_espl);
                }
                // Group label shared by all members of this connection, e.g. "u7" for connection
                // 7.
                string gruppo = "u" + unione.numero.ToString();
                foreach (clTrave trave in unione.travi)
                {
                    // Only existing beams that have at least one load receive the column setting,
                    // the factor, the group and the service class.
                    if (trave != null && trave.esiste != 0 && trave.carichi.Count != 0)
                    {
                        trave.legno.colonna_DM2018 = unione.colonna2018;
                        trave.FC = fc;
                        trave.gruppo = gruppo;
                        foreach (clCarico carico in trave.carichi)
                        {
                            carico.classe_servizio = unione.classe_servizio;
                            if (carico.combinazione_tipo == 2)
                            {
                                unione.sisma = 1;
                            }
                        }
                        // Node loads are updated inside the beam loop, so they get the service
                        // class only when at least one beam qualifies, and they are revisited once
                        // for each qualifying beam.
                        foreach (clCarico carico_nodo in unione.carichiNodo)
                        {
                            carico_nodo.classe_servizio = unione.classe_servizio;
                            if (carico_nodo.combinazione_tipo == 2)
                            {
                                unione.sisma = 1;
                            }
                        }
                    }
                }
                foreach (clConnettore connettore in unione.bulloni)
                {
                    if (connettore != null)
                    {
                        connettore.FC = fc;
                        connettore.gruppo = gruppo;
                    }
                }
                foreach (clPiastra piastra in unione.piastre)
                {
                    if (piastra != null)
                    {
                        piastra.acciaio.FC = fc;
                        piastra.gruppo = gruppo;
                    }
                }
                foreach (clBloccoPiastre blocco in unione.blocchiPiastre)
                {
                    if (blocco != null)
                    {
                        // Plates inside a plate block get the factor and group too, but each one
                        // is used without a null check, unlike the top-level plates.
                        foreach (clPiastra piastra_blocco in blocco.piastre)
                        {
                            piastra_blocco.acciaio.FC = fc;
                            piastra_blocco.gruppo = gruppo;
                        }
                        blocco.gruppo = gruppo;
                    }
                }
                foreach (clAstaAcciaio asta_acciaio in unione.aste_acciaio)
                {
                    if (asta_acciaio != null)
                    {
                        asta_acciaio.gruppo = gruppo;
                    }
                }
                foreach (clAstaCA asta_ca in unione.asteCA)
                {
                    if (asta_ca != null)
                    {
                        asta_ca.gruppo = gruppo;
                    }
                }
                foreach (clAstaGen asta_gen in unione.aste_gen)
                {
                    if (asta_gen != null)
                    {
                        asta_gen.gruppo = gruppo;
                        if (asta_gen.asta_acciaio != null)
                        {
                            // Sub-members of a generic member get a label prefixed with that
                            // member's number, e.g. member 3 in connection 7 becomes "3u7", so
                            // they stay distinct from the connection-level group.
                            asta_gen.asta_acciaio.gruppo = asta_gen.numero.ToString() + gruppo;
                        }
                        if (asta_gen.asta_ca != null)
                        {
                            asta_gen.asta_ca.gruppo = asta_gen.numero.ToString() + gruppo;
                        }
                        if (asta_gen.asta_legno != null)
                        {
                            asta_gen.asta_legno.gruppo = asta_gen.numero.ToString() + gruppo;
                        }
                    }
                }

                // A TC_01 connection with subtype TTang is rewritten as TT_01/angtt before
                // dispatch, so it goes to the TT_01 routine and not the TC_01 one.
                if (unione.tipo == "TC_01" && unione.tipo2 == "TTang")
                {
                    unione.tipo = "TT_01";
                    unione.tipo2 = "angtt";
                }
                // UnioneGlob is refreshed from the project's connection list whenever it is unset
                // or belongs to a different number, so later steps and the helper below work on
                // the entry with this connection's number.
                if (UnioneGlob == null)
                {
                    UnioneGlob = func_Find_unione(unione.numero, ref unioni);
                }
                if (UnioneGlob.numero != unione.numero)
                {
                    UnioneGlob = func_Find_unione(unione.numero, ref unioni);
                }
                // The optional save here happens before the floor-load recalculation; the success
                // path saves again after all checks.
                if (Progetto.settings.SaveAuto)
                {
                    Salva_con_nome(FilePrjTemp);
                }

                foreach (clTrave trave_solaio in unione.travi)
                {
                    // Only existing beams with a floor-load option greater than zero are
                    // recalculated, and the results are drawn into VD1.
                    if (trave_solaio != null && trave_solaio.esiste != 0 && trave_solaio.carico_solaio_opt > 0)
                    {
                        // Floor loads are recomputed for every beam with a floor-load option,
                        // except a "trave_appoggi" beam inside a "aste_particolari" connection.
                        if (!(trave_solaio.tag == "trave_appoggi") || !(unione.tipo == "aste_particolari"))
                        {
                            trave_solaio.calcola_carichi_da_solaio(ref VD1);
                            // Load schemes above 1 without Auth_CP equal to 1 add the same notice
                            // to both the "verifiche" and "controlli" sections.
                            if (trave_solaio.schema_carichi > 1 && Auth_CP != 1)
                            {
                                msg = "Attenzione! Modulo EXTRA (capriate, travi su più appoggi, telai in legno, travi a sezione variabile...) non abilitato e disponibile in versione demo:\n\n";
                                msg += "- verifiche della trave disponibili solo a video\n";
                                msg += "- non verranno calcolate in automatico le sollecitazioni per la verifica della connessione \n\n";
                                msg += "Per informazioni contattare il servizio di supporto tecnico:\n- +39 06 0000 0000 \n- info@supporto.example";
                                unione.xml_add_msg_marked(msg, "cat", "calcolo carichi tipo solaio", "verifiche", true);
                                unione.xml_add_msg_marked(msg, "cat", "calcolo carichi tipo solaio", "controlli", true);
                            }
                        }
                    }
                }

                clVerifiche verifiche = new clVerifiche();
                verifiche.CommunicateEvent += new clVerifiche.Communicate(ComminicateFrm);

                // The type checks are independent ifs compared against the current type string,
                // not an else-if chain. "ll02" is handled by the same routine as "ll01", and the
                // six LL/AL/A2L/AML types share the base routine.
                if (unione.tipo == "tc01")
                {
                    verifica_geometria_unione_tc01(unione, ref VD);
                }
                if (unione.tipo == "ll01")
                {
                    verifica_geometria_unione_ll01(unione, ref VD);
                }
                if (unione.tipo == "ll02")
                {
                    verifica_geometria_unione_ll01(unione, ref VD);
                }
                if (unione.tipo == "LL1" || unione.tipo == "LL2" || unione.tipo == "AL1" || unione.tipo == "AL2" || unione.tipo == "A2L" || unione.tipo == "AML")
                {
                    verifica_geometria_unione_base(unione, ref VD);
                }
                if (unione.tipo == "CPA_02")
                {
                    verifica_geometria_unione_CPA_02(ref unione, ref VD);
                }
                if (unione.tipo == "TC_01")
                {
                    verifica_geometria_unione_TC_01(ref unione, ref VD);
                }
                if (unione.tipo == "T_CA_01")
                {
                    verifica_geometria_unione_T_CA_01(ref unione, ref VD);
                }
                if (unione.tipo == "TC_CA_TOP_01")
                {
                    verifica_geometria_unione_TC_CA_TOP_01(ref unione, ref VD);
                }
                if (unione.tipo == "LOG_0")
                {
                    verifica_geometria_unione_LOG_0(ref unione, ref VD);
                }
                if (unione.tipo == "TT_01")
                {
                    verifica_geometria_unione_TT_01(ref unione, ref VD);
                }
                if (unione.tipo == "TT_lat_01")
                {
                    verifica_geometria_unione_TT_lat_01(ref unione, ref VD);
                }
                if (unione.tipo == "T_CA_dorm_01")
                {
                    verifica_geometria_unione_T_CA_dorm_01(ref unione, ref VD);
                }
                if (unione.tipo == "CAPR_01")
                {
                    verifica_geometria_unione_CAPR_01(ref unione, ref VD);
                }
                if (unione.tipo == "scarpa")
                {
                    verifica_geometria_unione_scarpa_01(ref unione, ref VD);
                }
                if (unione.tipo == "TCup")
                {
                    verifica_geometria_unione_TCup(ref unione, ref VD);
                }
                if (unione.tipo == "TT_colmo")
                {
                    verifica_geometria_unione_TT_colmo(ref unione, ref VD);
                }
                if (unione.tipo == "Testa")
                {
                    verifica_geometria_unione_TT_testa(ref unione, ref VD);
                }
                if (unione.tipo == "Testa_3D")
                {
                    verifica_geometria_unione_TT_testa_3D(ref unione, ref VD);
                }
                if (unione.tipo == "Sella")
                {
                    verifica_geometria_unione_Sella(ref unione, ref VD);
                }
                if (unione.tipo == "Col_resin")
                {
                    verifica_geometria_unione_Colonna_resinata(ref unione, ref VD);
                }
                if (unione.tipo == "Capriata")
                {
                    verifica_geometria_unione_Capriata(ref unione, ref VD);
                }
                if (unione.tipo == "sherpa")
                {
                    verifica_geometria_unione_SHERPA(ref unione, ref VD);
                }
                if (unione.tipo == "T_steel_01")
                {
                    verifica_geometria_unione_T_steel_01(ref unione, ref VD);
                }
                if (unione.tipo == "viti_X")
                {
                    verifica_geometria_unione_viti_X(ref unione, ref VD);
                }
                if (unione.tipo == "PsT_01")
                {
                    verifica_geometria_unione_Puntone_su_Travi(ref unione, ref VD);
                }
                if (unione.tipo == "AW")
                {
                    verifica_geometria_unione_aste_alluminio(ref unione, ref VD);
                }

                System.Windows.Forms.TreeNode nodo = null;
                // The tree is searched recursively for the key "unione-N"; only the first match is
                // used, and if none is found the icon updates below are skipped.
                System.Windows.Forms.TreeNode[] nodi = TV1.Nodes.Find("unione-" + unione.numero.ToString(), true);
                if (nodi.Length > 0)
                {
                    nodo = nodi[0];
                }
                // Set only after the dispatch completes; an exception in any type routine skips
                // this line and leaves the run marked as failed.
                verifica_ok = true;

                if (unione.tipo == "tool" && unione.tipo2 == "perno")
                {
                    // A result string containing "compila_TV" asks for the tree to be rebuilt;
                    // this pattern repeats for the BASE and special-member types.
                    string esito_perno = clFunctionDisegna.verifica_unione_tool_perno(ref unione, ref VD2, ref VD1, ref ArchivioMaterialeLegno, true);
                    if (esito_perno.Contains("compila_TV"))
                    {
                        compila_TV("");
                    }
                }
                if (unione.tipo == "BASE")
                {
                    string esito_base = clFunctionDisegna.verifica_unione_base(ref unione, ref VD2, ref VD1, ref ArchivioMaterialeLegno, true);
                    if (esito_base.Contains("compila_TV"))
                    {
                        compila_TV("");
                    }
                }
                if (unione.tipo == "aste_particolari" && asta_legno_glob != null)
                {
                    // Any earlier floor-load report file is deleted first, so the file shown at
                    // the end of this branch is not a leftover from a previous run.
                    string file_report = System.IO.Path.Combine(DirTmp, "report_carichi_solaio.xml");
                    if (System.IO.File.Exists(file_report))
                    {
                        System.IO.File.Delete(file_report);
                    }
                    string esito_aste = clFunctionDisegna.verifica_unione_aste_particolari(ref unione, asta_legno_glob.numero, ref VD2, ref VD1, ref ArchivioMaterialeLegno, true, tsbNoZoom2D_U.Checked);
                    if (esito_aste.Contains("compila_TV"))
                    {
                        compila_TV("");
                    }
                    // The summary table "tab_sintesi" from xVerifiche feeds the special-beam
                    // report; any result other than 1 marks the run as failed, which adds the
                    // error entry further down.
                    int esito_report = clFunctionExtra.Imposta_report_verifiche_trave_particolare(unione.xVerifiche.SelectSingleNode("table[@name='tab_sintesi']"), ref asta_legno_glob, "");
                    if (esito_report != 1)
                    {
                        verifica_ok = false;
                    }
                    show_report_WB_from_file(file_report, true, ref RTB_verifica, "");
                }
                else
                {
                    // Pass or fail is decided twice: by the computed status, which must be 1, and
                    // by the visible report text, which must not contain "non ver" in any letter
                    // case. Either one alone marks the connection as not verified.
                    unione.status_verifica_calcola();
                    int status = unione.status_verifica;
                    verifica_unione_imposta_report_verifiche(unione);
                    bool verificata = true;
                    if (RTB_verifica.Visible && RTB_verifica.Text.ToLower().Contains("non ver"))
                    {
                        verificata = false;
                    }
                    if (status != 1)
                    {
                        verificata = false;
                    }
                    if (nodo != null)
                    {
                        // Icon 3 means verified and icon 6 means not verified; each is only
                        // reassigned when it differs.
                        if (verificata && nodo.ImageIndex != 3)
                        {
                            nodo.ImageIndex = 3;
                            nodo.SelectedImageIndex = 3;
                        }
                        if (!verificata && nodo.ImageIndex != 6)
                        {
                            nodo.ImageIndex = 6;
                            nodo.SelectedImageIndex = 6;
                        }
                        if (!verificata)
                        {
                            // The status is forced to 0 only when a tree node was found, so
                            // without a node a text-only failure leaves the computed status
                            // unchanged.
                            unione.status_verifica = 0;
                        }
                        // A connection excluded from the printed report greys its parent node with
                        // icon 13; a failed status then replaces the parent icon with 6, while the
                        // grey background stays.
                        if (unione.stampa_relazione == 0 && nodo.Parent != null)
                        {
                            nodo.Parent.ImageIndex = 13;
                            nodo.Parent.BackColor = System.Drawing.Color.LightGray;
                        }
                        if (unione.status_verifica == 0 && nodo.Parent != null)
                        {
                            nodo.Parent.ImageIndex = 6;
                        }
                    }
                }
                // Saves the temporary project after a check completes; it is skipped when an
                // exception jumps to the catch.
                Salva_con_nome(FilePrjTemp);
            }
            catch (System.Exception ex)
            {
                verifica_ok = false;
                if (modeTest)
                {
                    MessageBox.Show("Errore n.27 in fase di verifica dell'unione n." + unione.numero.ToString() + ":\n\n" + ex.Message, "verifica unione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }

            if (!verifica_ok)
            {
                unione.xml_add_msg_marked("Si è verificato unione errore in fase di verifica o disegno.\nControllare i dati inseriti o contattare l'assistenza tecnica per informazioni:\n tel 06 0000 0000 ; email assistenza@supporto.example", "warming", "ERRORE IN FASE DI VERICA UNIONE", "verifica", true);
                // The last child of xVerifiche is cloned to the front and the original removed, so
                // it moves from the end to the first position of the report.
                XmlNode ultimo = unione.xVerifiche.LastChild;
                unione.xVerifiche.PrependChild(ultimo.Clone());
                unione.xVerifiche.RemoveChild(ultimo);
            }
            show_report_WB(ref unione.xVerifiche, true, ref RTB_verifica, "");
            // The controls report is shown except for special members with a selected timber
            // member, whose report was already loaded from file.
            if (!(unione.tipo == "aste_particolari") || asta_legno_glob == null)
            {
                show_report_WB_Controlli_unione(true);
            }
            // A null tag is replaced with an empty string, so the StartsWith test below cannot
            // fail on null.
            if (PG1.Tag == null)
            {
                PG1.Tag = "";
            }
            if (PG1.Tag.ToString().StartsWith("carsoltrave-"))
            {
                disegna_trave_carico_solaio(null, null);
            }
            memoria.Add(clFunctionExtra.Process_memory_data("ed"));

            string file_dat = System.IO.Path.Combine(DirTmp, "dM" + unione.numero.ToString() + ".dat");
            // Test mode writes the memory snapshots twice: to a file for this connection (e.g.
            // "dM7.dat"), which is overwritten on each run, and appended to "dMU.dat", which
            // collects every run.
            if (modeTest)
            {
                using (StreamWriter sw = new StreamWriter(file_dat))
                {
                    foreach (string riga in memoria)
                    {
                        sw.WriteLine(riga);
                    }
                }
                file_dat = System.IO.Path.Combine(DirTmp, "dMU.dat");
                using (StreamWriter sw_tot = new StreamWriter(file_dat, true))
                {
                    foreach (string riga in memoria)
                    {
                        sw_tot.WriteLine(riga);
                    }
                }
            }
            memoria = null;
        }

        /// <summary>
        /// Redraws the floor loads of one beam. Only the case with a null beam is handled: the beam
        /// number comes from a tag such as "carsoltrave-12" (split on '-' gives "12", converted to
        /// 12) and is looked up in UnioneGlob's beams. A non-null beam argument does nothing.
        /// </summary>
        private void disegna_trave_carico_solaio(clTrave trave, clSolaioLegno solaio)
        {
            if (trave == null && PG1.Tag.ToString().StartsWith("carsoltrave-"))
            {
                // Taking element 1 of the split requires the tag to contain a '-' followed by the
                // number; the StartsWith test above guarantees the dash.
                string numero_str = PG1.Tag.ToString().Split(new char[] { '-' })[1];
                int numero = clFunctionsGen.func_converti_string_to_int(numero_str);
                trave = clFunctionsGen.func_Find_trave_legno("", numero, ref UnioneGlob.travi);
                // The solaio argument is passed through unchanged; the drawing goes into VD1, the
                // same view the floor-load recalculation uses.
                clFunctionDisegna.disegna_trave_carichi_solaio(ref trave, solaio, "", 0, 0, true, 0d, true, true, "", false, ref VD1, "");
            }
        }
    }

}
