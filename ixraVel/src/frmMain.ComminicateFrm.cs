/*
 * Routes named actions sent by other forms into the main form's state: login and licence data,
 * imports of joints and external analysis data, print and drawing settings, project closing,
 * platform-frame load cases, and operations on selected walls. ComminicateFrm tests the action
 * string against a series of if blocks, and tag and obj carry each action's payload. Wall
 * operations share ListIndexSelectedElements (wall numbers gathered while SelectingMode is set)
 * with parete_PF_glob as the reference wall, and copia_dati_pareti_PF applies the chosen operation
 * to that list. import_data_CDS takes the load list from obj and the data file path from tag, and
 * can then re-verify joints.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;






namespace ixraVel
{
    public partial class frmMain : Form
    {


        #region "int ComminicateFrm(action,tag,obj)"


        // azioni da altri moduli
        void ComminicateFrm(string action, string tag, object obj)
        {

            #region "import unioni"
            
            // The tests run in sequence. A branch that returns ends the call; a branch without
            // return lets later tests run, and these act only if their own condition matches. For
            // joint import, tag names the source; importa_unioni_da_progetto updates unioni and
            // Progetto by reference and returns the number imported, zero, or a negative value on
            // failure.
            if (action == "import_unioni")
            {
                int resultChange = clFunctionsGen.importa_unioni_da_progetto(ref unioni, ref Progetto, tag);
                // The tree view is rebuilt from the updated joints before the result is reported.
                compila_TV();

                // The three tests on resultChange cannot overlap, so one message is chosen; e.g. a
                // result of 3 reports three joints imported and renumbered after the existing
                // ones.
                string MSG = "";

                if (resultChange > 0)
                    MSG = "Importate correttamente " + resultChange.ToString() + " unioni nel progetto." +
                        "\n\nNota: sono automaticamente state rinumerate in base alle unioni già presenti.";

                if (resultChange == 0)
                    MSG = "Non sono state importate unioni nel progetto.\n";

                if (resultChange < 0)
                    MSG = "Impossibile importare le unioni nel progetto.\n";

                MessageBox.Show(MSG, "Import unioni da progetto", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            #endregion

            #region "login avvenuto con successo"

            // avvenuto login
            if (action == "post_login")
            {
                // Marks the session as logged in and stamps its start; the time is stamped again
                // below when Auth is positive.
                Auth_login = true;
                Auth_login_start_time = DateTime.Now;

                // Level 100 switches on all module flags and drops Auth to 1, so the checks below
                // treat it as level 1 (automatic saving, backup recovery) and the logout menu is
                // shown.
                if (Auth == 100)
                {
                    Auth = 1;
                    Auth_BH = 1;
                    Auth_PF = 1;
                    Auth_U = 1;
                    Auth_U3D = 1;
                    Auth_CP = 1;
                    Auth_XLam = 1;
                    logoutToolStripMenuItem.Visible = true;
                }
                
                // NoLimits is reset on each login and set again only when the expiry date in the
                // tag passes the threshold.
                NoLimits = 0;
                string DtScad = "";
                // The tag reads as "header|expiry|licence number". With no "|" the whole tag is
                // the header and LicDataScad keeps its previous value. Dashes are removed before
                // conversion, so "2051-12-31" becomes 20511231, which is above 20500000 and sets
                // NoLimits to 1.
                string[] arrS = tag.Split('|');
                if (arrS.Length > 1)
                {
                    DtScad = arrS[1].Trim();
                    tag = arrS[0].Trim();
                    LicDataScad = clFunctionsGen.func_converti_string_to_int(DtScad.Replace("-", "").Trim());
                    if (LicDataScad > 20500000) NoLimits = 1;                    
                }

                // The licence number is read only when a third part is present.
                if (arrS.Length > 2) Auth_lic_num = arrS[2].Trim();

                
                this.Show();
                // The header is set from the tag after the expiry and licence parts have been
                // removed from it.
                imposta_header(tag);
                modeAuth = "ON";

                
                // Level 1 turns automatic saving on in both the project settings and the global
                // settings, so the two copies agree.
                if (Auth == 1)
                {
                    Progetto.settings.SaveAuto = true;
                    Settings.SaveAuto = true;
                }

                if (Auth > 0)
                    Auth_login_start_time = DateTime.Now;

                // Any level other than 1, including demo level 3, sets Auth_MAC.
                if (Auth != 1) Auth_MAC = 1;

                // For the demo level, the expiry shown is the text after the first colon of the
                // header, if there is one.
                if (Auth == 3)      //DEMO
                {
                    string MSG = "  sessione di lavoro attiva in versione : LIGHT DEMO \n\n";
                    if (tag.Split(':').Length > 1) MSG += " scadenza : " + tag.Split(':')[1].Trim() + " \n\n";

                    MSG += "Stampe demo PDF *:\n";
                    MSG += "\n con le versioni demo non sono disponibili stampe PDF.\n\n ";
                    MSG += "\n Degli esempi di stampe sono disponibili sul sito:\n https://www.sw-vendor.example/sw/index.php?mode=download&sw=legno&sw2 .\n\n ";

                    MessageBox.Show(MSG, "Sessione light demo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }


                // apri file backup
                if (System.IO.File.Exists(FilePrjTemp))
                {
                    // If a temporary project file is left over, levels 1 and 3 are asked whether
                    // to recover it. Yes opens it and returns; No deletes it, and a deletion error
                    // is ignored so login still finishes.
                    if (Auth == 1 || Auth == 3)
                    {
                        if (action == "post_login")
                        {
                            DialogResult dlgResult = MessageBox.Show("Esiste un file di progetto non salvato.\n Vuoi recuperare i dati?", "recupero file", MessageBoxButtons.YesNo);

                            if (dlgResult == DialogResult.Yes)
                            {
                                apri_progetto(FilePrjTemp);
                                return;
                            }

                            if (dlgResult == DialogResult.No)
                            {
                                try { System.IO.File.Delete(FilePrjTemp); } catch {}
                            }
                        }
                    }
                }

                return;
            }
            #endregion

            #region "import automatico stru3D"

            // The Stru3D result comes as tag "OK" or "KO", and any other value shows nothing;
            // there is no return, so the later tests still run.
            if (action == "auto_import_stru3D")
            {
                if (tag == "OK")
                    MessageBox.Show("Dati progetto Stru3D importati correttamente");

                if (tag == "KO")
                    MessageBox.Show("Impossibile importare in automatico i dati del progetto Stru3D, eseguire la procedura manualmente");
            }

            #endregion

            #region "import nuove caratteristiche pareti"
            
            // Each XLAM family first copies its source file (the CDS file here, the generic file
            // for the others) over the working XLAM import file when the source exists. Actions
            // with extra suffixes only refresh that file; the exact action name also rebuilds the
            // walls.
            if (action.StartsWith("import_xlam_CDS"))
            {
                if (System.IO.File.Exists(xmlFileDatiCDS))
                    clFunctionsGen.file_copy(xmlFileDatiCDS, fileXML_DatiImportXLAM, 1);

                if (action == "import_xlam_CDS")
                    Import_pareti_XLAM_CDS(asta_legno_glob, true);

                // The "_Q" variant asks first; on No the refreshed file stays in place but the
                // walls are not regenerated.
                if (action == "import_xlam_CDS_Q")
                {
                    string MSG = "I dati importati dal progetto CDS sono stati aggiornati.\n\n";
                    MSG += "Vuoi adeguare o rigenerare la struttura in base ai nuovi dati?";
                    DialogResult dlgResult = MessageBox.Show(MSG, "aggiornamento dati X-Lam", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.Yes)
                        Import_pareti_XLAM_CDS(asta_legno_glob, true);
                }                    
            }

            if (action.StartsWith("import_xlam_Iperspace"))
            {
                if (System.IO.File.Exists(xmlFileDatiSwGen))
                    clFunctionsGen.file_copy(xmlFileDatiSwGen, fileXML_DatiImportXLAM, 1);

                if (action == "import_xlam_Iperspace")
                    Import_pareti_XLAM_Iperspace(asta_legno_glob, true);
            }

            if (action.StartsWith("import_xlam_Mastersap"))
            {
                if (System.IO.File.Exists(xmlFileDatiSwGen))
                    clFunctionsGen.file_copy(xmlFileDatiSwGen, fileXML_DatiImportXLAM, 1);                

                if (action == "import_xlam_Mastersap")
                    Import_pareti_XLAM_Mastersap_Sismicad(asta_legno_glob, true);
            }


            // Sismicad uses the same data file and the same wall import routine as Mastersap.
            if (action.StartsWith("import_xlam_Sismicad"))
            {
                
                if (System.IO.File.Exists(xmlFileDatiSwGen))
                    clFunctionsGen.file_copy(xmlFileDatiSwGen, fileXML_DatiImportXLAM, 1);

                if (action == "import_xlam_Sismicad")
                    Import_pareti_XLAM_Mastersap_Sismicad(asta_legno_glob, true);
            }
            #endregion

            #region "import nuove caratteristiche aste"
            if (action == "import_aste_jasp")
            {
                importa_substruttura_JASP();
            }

            if (action == "import_aste_sismicad")
            {
                importa_substruttura_SISMICAD();
            }
            #endregion

            #region "import dati da CDS"
            // import delle caratteristiche dal CDS
            if (action == "import_data_CDS" || action == "reaload_carichi_aste")
            {
                // CDS data import and the reload of bar loads share import_data_CDS, with tag
                // ending in the data file path and obj holding the load list.
                import_data_CDS(tag, obj);
                return;
            }
            // nuovi file di dati importati
            if (action == "nuovi_file_import")
            {
                // For an XLAM platform frame (tipo 2), the working import file is refreshed from
                // the CDS file when stampe_import_tipo is 0, or from the generic file when it is
                // positive.
                if (Glob_mode == "struttura_PF")
                {
                    if (struttura_platformframe != null)
                    {
                        if (struttura_platformframe.tipo == 2)
                        {
                            if (Progetto.stampe_import_tipo == 0 && System.IO.File.Exists(xmlFileDatiCDS))
                                clFunctionsGen.file_copy(xmlFileDatiCDS, fileXML_DatiImportXLAM, 1);

                            if (Progetto.stampe_import_tipo > 0 && System.IO.File.Exists(xmlFileDatiSwGen))
                                clFunctionsGen.file_copy(xmlFileDatiSwGen, fileXML_DatiImportXLAM, 1);
                        }
                    }
                }

                // The menu for saving imported data is enabled here; the menu for saving stresses
                // only if a stress file exists.
                salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem.Enabled = true;
                if (System.IO.File.Exists(xmlFileDatiSwGen_sollecitazioni)) 
                    salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem.Enabled = true;

                // The service class is checked again against the newly imported data.
                import_dati_check_classe_servizio();
            }
            if (action == "nuovo_file_import_sollecitazioni")
            {
                salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem.Enabled = true;
                salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem.Enabled = true;

                // When the project names a stress file, the user may save the new data now. No
                // returns and keeps the data for this session only; on Yes an error while saving
                // is ignored.
                if (Progetto.stampe_import_file_soll != "")
                {
                    string MSG = "Attenzione!\n E' stato creato un nuovo file dei dati importati (sollecitazioni) \n";
                    MSG += "Vuoi salvare questo file per usarlo successivamente?\n\n";
                    MSG += "NO : usa i dati importati delle sollecitazioni solo in questa sessione\n";
                    MSG += "(sarà possibile salvarli successivamente dal menu 'Importa dati')\n\n";
                    MSG += "SI : salva il file dei dati per poterlo utilizzare in future sessioni di lavoro su questo o altro progetto";
                    DialogResult result = MessageBox.Show(MSG, "salva dati importati (sollecitazioni)", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.No)
                        return;

                    try
                    {
                        file_salva_dati_importati("sollecitazioni_YES", Progetto.DirWork, true);
                    }
                    catch (Exception) { }
                    return;
                }
            }
            // import delle caratteristiche da ProSAP
            if (action == "import_data_ProSAP")
            {
                // ProSAP sets the import type to 1 before taking the CDS path, so later refreshes
                // of the XLAM file read the generic data file.
                Progetto.stampe_import_tipo = 1;
                import_data_CDS(tag, obj);
                return;
            }


            // Any action named "import_data_" followed by the entry of stampe_import_tipi at the
            // current import type goes to import_data_CDS. A negative import type skips this test,
            // which keeps the array index in range.
            if (Progetto.stampe_import_tipo >= 0)
                if (action.StartsWith("import_data_"))
                    if (action == ("import_data_" + Progetto.stampe_import_tipi[Progetto.stampe_import_tipo]))
                    {
                        import_data_CDS(tag, obj);
                        return;
                    }




            #endregion

            if (action == "PG1_parametrisismici")
                compila_PG1("parametri_sismici");

            #region "gestione file progetto"
            if (action == "salva_progetto") Salva_progetto();

            if (action == "chiudi_progetto")
            {
                // With tag "opendir", the folder path in obj is opened in the shell before exit,
                // but only if that directory exists.
                if (tag == "opendir")
                    if (System.IO.Directory.Exists(obj.ToString())) System.Diagnostics.Process.Start(obj.ToString());
                Application.Exit();
            }

            #endregion

            #region "opzioni stampe da maschera"



            // salva voci struttura PF
            if (action == "salva_combinazioni" && Glob_mode == "struttura_PF")
            {
                // The list in obj replaces the structure's conditions or combinations. A null list
                // leaves them unchanged; an object of another type fails the cast and shows an
                // error instead.
                if (struttura_platformframe != null)
                {

                    if (tag == "condizioni")
                    {
                        try
                        {
                            List<clCondizioneCarico> lst = (List<clCondizioneCarico>)obj;
                            if (lst != null) struttura_platformframe.Condizioni_Carico = lst;
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Impossibile salvare le condizioni di carico");
                        }
                    }

                    if (tag == "combinazioni")
                    {
                        try
                        {
                            List<clCombinazioneCarico> lst = (List<clCombinazioneCarico>)obj;
                            if (lst != null) struttura_platformframe.Combinazioni_Carico = lst;
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Impossibile salvare le combinazioni di carico");
                        }
                    }                
                }
            }
            




            // stampa struttura PF
            if (action == "stampa_PF")
                if (struttura_platformframe != null)
                {
                    // The selected report items are saved in both the structure and the print
                    // settings before printing; the print goes through the licence check of the
                    // menu's "relazione di calcolo struttura", which prints with these items.
                    struttura_platformframe.stampa_voci = tag;
                    StampaSetting_Gen.stampaPF_voci = struttura_platformframe.stampa_voci;
                    reportVerificheToolStripMenuItem_Click(null, EventArgs.Empty);
                }


            if (action == "stampa_PF_voci")
                if (struttura_platformframe != null)
                {
                    // Stores the selected items in the structure and the print settings without
                    // printing. With no structure, the test falls through and nothing changes.
                    struttura_platformframe.stampa_voci = tag;
                    StampaSetting_Gen.stampaPF_voci = struttura_platformframe.stampa_voci;
                    return;
                }


            if (action == "stampa_unica")
            {
                int val = 0;
                // Any tag other than "1" turns single-file printing off.
                if (tag == "1") val = 1;
                StampaSetting_Gen.stampa_file_unico = val;
                return;
            }
            

            // stampe unioni
            if (action == "salva_stampaU_voci")
            {
                StampaSetting_Gen.stampaU_voci = tag;
                return;
            }

            // footer
            if (action == "footer_utente")
            {
                StampaSetting_Gen.footer_utente = tag;
                return;
            }
            
            // stampa relazione unione
            if (action == "stampa_rel_nodo")
            {
                StampaSetting_Gen.stampaU_voci = tag;
                // The items are stored either way, but the joint report goes through check_login
                // only when there is a current joint.
                if (UnioneGlob != null) check_login("stampa");
                return;
            }

            // fattore scala immagini stampa
            if (action == "stampa_img_scala")
            {
                // A zero, negative or unreadable scale keeps the previous image scale.
                double val = clFunctionsGen.func_converti_string_to_db(tag);
                if (val > 0) StampaSetting_Gen.images_scala = val;
                return;
            }

            // verifiche stampabili stampa
            if (action == "stampa_num_max_verifiche")
            {
                // The limit is stored in the print settings and copied to each joint in unioni, so
                // all joint reports use the same limit.
                StampaSetting_Gen.stampa_num_max_verifiche = clFunctionsGen.func_converti_string_to_int(tag);
                foreach (clUnione u in unioni)
                {
                    u.stampa_num_max_verifiche = StampaSetting_Gen.stampa_num_max_verifiche;
                }
                return;
            }

            // carichi nodo stampabili stampa
            if (action == "carichi_nodo_stampa_num_max")
            {
                foreach (clUnione u in unioni)
                {
                }

                return;
            }


            // stampa unica stampa
            if (action == "stampa_unica")
            {
                StampaSetting_Gen.stampa_file_unico = clFunctionsGen.func_converti_string_to_int(tag);
                return;
            }
            

            // scale margini formato stampa
            if (action == "formato_stampe")
            {
                // This setting and the ones below are written to both the project settings and the
                // global settings, so the session and the saved project agree.
                Progetto.settings.formato_stampe = clFunctionsGen.func_converti_string_to_int(tag);
                Settings.formato_stampe = Progetto.settings.formato_stampe;
                return;
            }


            // auto correzione dxf
            if (action == "dxf_auto_correct")
            {
                // Here the global setting is written first and copied into the project, the
                // reverse of the format setting above.
                Settings.dxf_auto_correct = clFunctionsGen.func_converti_string_to_int(tag);
                Progetto.settings.dxf_auto_correct = Settings.dxf_auto_correct;
                return;
            }
            // dxf colore layer testi
            if (action == "dxf_Layer_Testi_color")
            {
                Settings.dxf_Layer_Testi_color = clFunctionsGen.func_converti_string_to_int(tag);
                Progetto.settings.dxf_Layer_Testi_color = Settings.dxf_Layer_Testi_color;
                return;
            }

            // lunghezza tv pareti
            if (action == "tv_pareti_max_num")
            {
                Settings.tv_pareti_max_num = clFunctionsGen.func_converti_string_to_int(tag);
                Progetto.settings.tv_pareti_max_num = Settings.tv_pareti_max_num;
                return;
            }
            #endregion


            #region "struttura PF"
            // Calculation and default generation apply only in platform-frame mode.
            if (action == "calcola" && Glob_mode == "struttura_PF")
            {
                verifica_struttura_PF();
            }

            // genera condizioni default
            if (action == "genera_condizioni_default" && Glob_mode == "struttura_PF")
            {
                if (struttura_platformframe != null)
                {
                    // Default conditions are generated and then verified against the project's
                    // calculation parameters before the load combination editor opens.
                    struttura_platformframe.genera_condizioni_calcolo_default(ref Progetto.ParametriCalcolo);
                    struttura_platformframe.verifica_condizioni_calcolo(ref Progetto.ParametriCalcolo);


                    apri_frmData("combinazioni_carico");
                }
            }

            // genera combinazioni default
            if (action == "genera_combinazioni_default" && Glob_mode == "struttura_PF")
            {
                if (struttura_platformframe != null)
                {
                    // Conditions are verified before the default combinations are generated, and
                    // both calls take the calculation parameters by reference.
                    struttura_platformframe.verifica_condizioni_calcolo(ref Progetto.ParametriCalcolo);
                    struttura_platformframe.genera_combinazioni_calcolo_default(ref Progetto.ParametriCalcolo);

                    apri_frmData("combinazioni_carico");
                }
            }
            #endregion



            #region "copia dati pareti PF"
            // seleziona parete origine copia
            if (action == "copy_dati_paretePF")
            {
                if (struttura_platformframe != null)
                {
                    // Only switches SelectingMode to choosing the source wall and returns.
                    SelectingMode = "select_parete_orig_copy";
                    return;
                }
            }

            // opzioni di selezione pareti da copiare
            if (action == "copy_dati_paretePF_optSelect")
            {

                if (struttura_platformframe != null)
                {
                    
                    // The mode is built from the tag; e.g. tag "select_all" gives
                    // "select_List_pareti_copy_select_all". Tag "select_origin" goes back to
                    // choosing the source wall.
                    SelectingMode = "select_List_pareti_copy_" + tag;

                    if (tag == "select_origin")
                    {
                        SelectingMode = "select_parete_orig_copy";                        
                        return;
                    }

                    if (SelectingMode == "select_List_pareti_copy_select_all")
                    {                        
                        // Select-all starts a new list holding every wall except the source wall
                        // and highlights each one in blue.
                        ListIndexSelectedElements = new List<int>();
                        foreach(clParete_PlatformFrame p in struttura_platformframe.Pareti)
                        {
                            if (p.numero != parete_PF_glob.numero)
                            { 
                                ListIndexSelectedElements.Add(p.numero);
                                func_disegna_evidenzia_elemento("paretePF-" + p.numero.ToString(), ref VD2, "(50,80,120)", false);
                            }
                        }
                        VD_redraw(ref VD2);
                        VD2.Refresh();
                    }

                    if (SelectingMode == "select_List_pareti_copy_select_piano")
                    {
                        // Floor selection adds the walls on the source wall's floor or on the
                        // active floor to the current list, without clearing it first.
                        foreach (clParete_PlatformFrame p in struttura_platformframe.Pareti)
                        {
                            if (p.piano == parete_PF_glob.piano || p.piano == struttura_platformframe.piano_attivo)
                            { 
                                ListIndexSelectedElements.Add(p.numero);
                                func_disegna_evidenzia_elemento("paretePF-" + p.numero.ToString(), ref VD2, "(50,80,120)", false);
                            }
                        }
                        VD_redraw(ref VD2);
                        VD2.Refresh();
                    }

                    if (SelectingMode == "select_List_pareti_copy_deselect_piano")
                    {
                        foreach (clParete_PlatformFrame p in struttura_platformframe.Pareti)
                        {
                            if (p.piano == parete_PF_glob.piano || p.piano == struttura_platformframe.piano_attivo)
                            {
                                // Floor deselection removes those walls from the list and draws
                                // them again normally; List.Remove drops one occurrence per call.
                                ListIndexSelectedElements.Remove(p.numero);
                                disegna_parete_PF_3D(p, ref VD2, false);
                            }
                        }
                        VD_redraw(ref VD2);
                        VD2.Refresh();
                    }


                    if (SelectingMode == "select_List_pareti_copy_deselect_all")
                    {
                        // Each listed wall is drawn again without highlight, and then the list is
                        // emptied.
                        foreach(int idx in ListIndexSelectedElements)
                        {
                            clParete_PlatformFrame p = clFunctionsGen.func_find_paretePF("", idx, ref struttura_platformframe.Pareti);
                            disegna_parete_PF_3D(p, ref VD2, false);
                        }

                        ListIndexSelectedElements = new List<int>();

                        VD_redraw(ref VD2);
                        VD2.Refresh();
                    }
                    return;
                }
            }

            // copia dati pareti pf select
            if (action == "copy_dati_paretePF_GO")
            {
                // tag holds the chosen operation or data items as keys ending in "|"; the
                // selection is cleared after the operation is applied.
                copia_dati_pareti_PF(tag);
                ListIndexSelectedElements = new List<int>();
                return;
            }

            // chiusura copia dati
            if (action == "close_copy_dati_paretePF")
            {
                // Closing with walls still selected asks what to do. Yes copies the data and
                // resets the walls marked "base_copy"; No removes the highlight and clears the
                // list; Cancel drops to the code below.
                if (ListIndexSelectedElements.Count > 0)
                {
                    string MSGk1 = "Attenzione! La copia dei dati non è stata ancora effettuata. \n";
                    MSGk1 += "Vuoi completare la copia prima di uscire?\n\n";
                    MSGk1 += " SI : effettua la copia dei dati \n";
                    MSGk1 += " NO : chiudi senza copiare i dati";
                    DialogResult Result1 = MessageBox.Show(MSGk1, "Copa dati non effettuata", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (Result1 == DialogResult.Yes)
                    {
                        copia_dati_pareti_PF(tag);
                        ListIndexSelectedElements = new List<int>();

                        foreach (clParete_PlatformFrame pp in struttura_platformframe.Pareti)
                            if (pp != null)
                                if (pp.tag == "base_copy")
                                {
                                    // e.g. num_archivio_std 0 resets the tag to "", and -1 sets
                                    // "trave"; any value below -1 keeps "base_copy".
                                    if (pp.num_archivio_std >= 0) pp.tag = "";
                                    if (pp.num_archivio_std == -1) pp.tag = "trave";
                                }
                        return;
                    }
                    if (Result1 == DialogResult.No) //va via senza copiare
                    {
                        foreach (int idx in ListIndexSelectedElements)
                        {
                            clParete_PlatformFrame p = clFunctionsGen.func_find_paretePF("", idx, ref struttura_platformframe.Pareti);
                            disegna_parete_PF_3D(p, ref VD2, false);
                        }

                        ListIndexSelectedElements = new List<int>();
                        SelectingMode = "";
                        return;
                    }
                }

                // On Cancel, or with nothing selected, selection mode ends and the listed walls
                // are drawn again normally; the list itself is not cleared here.
                SelectingMode = "";                
                foreach (int idx in ListIndexSelectedElements)
                {
                    clParete_PlatformFrame p = clFunctionsGen.func_find_paretePF("", idx, ref struttura_platformframe.Pareti);
                    disegna_parete_PF_3D(p, ref VD2, false);
                }
            }

            #endregion


        }




        // copia i dati della parete sul telaio alle altre SELEZIONATE 
        void copia_dati_pareti_PF(string voci)
        {
            // Applies one operation chosen by keys in voci to the walls in
            // ListIndexSelectedElements: vertical merge, horizontal merge, deletion, removal of
            // floor loads, or copying data from parete_PF_glob. The keys are matched with
            // Contains, and the first operation branch that matches returns.
            if (parete_PF_glob != null)
            {

                #region "se non ci sono pareti selezionate ... closa la form"
                // An empty selection returns without changing anything, so selection can continue.
                if (ListIndexSelectedElements.Count == 0)
                {
                    return; // resta in attesa
                }
                #endregion

                #region "doc xml ad hoc"
                XmlDocument doc = new XmlDocument();
                #endregion

                #region "operazione unisci pareti"
                if (voci.Contains("unifica_pareti_vert|"))
                {
                    // Vertical merging is allowed only for XLAM structures (tipo 2).
                    if (struttura_platformframe.tipo != 2)
                    {
                        MessageBox.Show("Opzione riunificazione verticale valida solo per pareti XLAM", 
                            "riunificazione verticale pareti", 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    ///Ordinamento decrescente per indice della parete .numero
                    clFunctionsGen.func_ordina_List_int(ListIndexSelectedElements, false);


                    // Walls are visited from the highest number down. When the wall below one of
                    // them is also selected, the lower wall takes the upper wall's top offsets
                    // plus the height between the two floors, and the upper wall is deleted. e.g.
                    // floors at 6.0 and 3.0 give 3.0, so an upper top offset of 0.2 becomes 3.2 on
                    // the lower wall.
                    foreach (int idx in ListIndexSelectedElements)
                    {
                        clParete_PlatformFrame pTop = clFunctionsGen.func_find_paretePF("", idx, ref struttura_platformframe.Pareti);
                        if (pTop != null)
                        {
                            ///Trova la parete inferiore al telaio in esame, se esiste
                            clParete_PlatformFrame pInf = clFunctionsGen.find_pareteInf(ref pTop, ref struttura_platformframe, 0);
                            if (pInf != null)
                                foreach (int id in ListIndexSelectedElements)
                                {
                                    if (id == pInf.numero)
                                    {
                                        // If either floor is not found, the search for this wall
                                        // stops and no merge takes place.
                                        clPiano pTp = clFunctionsGen.func_Find_piano("", pTop.piano, ref struttura_platformframe.Piani);
                                        if (pTp == null) break;

                                        clPiano pInf_ = clFunctionsGen.func_Find_piano("", pInf.piano, ref struttura_platformframe.Piani);
                                        if (pInf_ == null) break;

                                        double lungh_piano = pTp.h_campagna - pInf_.h_campagna;
                                        pInf.scostamenti_z_sup[0] = pTop.scostamenti_z_sup[0] + lungh_piano;
                                        pInf.scostamenti_z_sup[1] = pTop.scostamenti_z_sup[1] + lungh_piano;

                                        elimina_parete_3D(ref VD2, pTop.numero, pTop.nome);
                                        struttura_platformframe.Pareti.Remove(pTop);


                                        ///Aggiorna treeview
                                        compila_TV();

                                        ///Aggiorna 3D
                                        disegna_parete_PF_3D(pInf, ref VD2, false);
                                        // After one merge the inner search stops, since the upper
                                        // wall has been removed.
                                        break;
                                    }
                                }
                        }
                    }

                    ListIndexSelectedElements = new List<int>();
                    return;
                }

                ///Unifica le pareti affiancate
                if (voci.Contains("unifica_pareti_orizz|"))
                {
                    // Horizontal merge collects the selected walls in selection order and skips
                    // numbers that are not found; fewer than two walls ends the operation.
                    List<clParete_PlatformFrame> pareti = new List<clParete_PlatformFrame>();
                    bool annulla_op = false;

                    ///Recupera i dati delle pareti partendo dall'indice di selezione
                    foreach(int idx in ListIndexSelectedElements)
                    {
                        clParete_PlatformFrame p = clFunctionsGen.func_find_paretePF("", idx, ref struttura_platformframe.Pareti);
                        if (p != null) pareti.Add(p);
                    }

                    ///Se non ci sono almeno due pareti, chiudi
                    if (pareti.Count < 2) return;

                    ///Controlla che la prima parete sia allineata alla seconda
                    clParete_PlatformFrame p_prec = pareti[0];
                    double beta = 0;
                    double beta_prec = clFunctionsGen.geomAngle(p_prec.Pin, p_prec.Pfin);

                    if (p_prec == null) return;
                    // Each wall must start at the node where the previous wall ends, and its angle
                    // must be within PI/72 (5 degrees) of the first wall's angle. One failure
                    // cancels the whole merge before any wall is changed.
                    for (int ii = 1; ii < pareti.Count; ii++)
                    {
                        clParete_PlatformFrame p = pareti[ii];

                        ///Se le pareti hanno l'estremità di attacco diversa, annulla la procedura
                        if (p.filo_in.numero != pareti[ii - 1].filo_fin.numero)
                            annulla_op = true;

                        ///Interroppi il ciclo
                        if (annulla_op) break;


                        ///Recupera l'angolo delle pareti
                        beta = clFunctionsGen.geomAngle(p.Pin, p.Pfin);


                        ///Confronta il beta della parete precedente
                        if ((Math.Abs(beta - beta_prec)) > (PI/72))
                        {
                            //Se il parallelismo non è rispettato interrompi
                            annulla_op = true;
                            break;
                        }
                        
                    }

                    ///Se la condizione di allineamento non è rispettata, annulla la procedura
                    if (annulla_op)
                    {
                        string MSGk1 = "Attenzione! Non è possibile unificare le pareti perchè alcune non soddisfano le condizioni necessarie:\n\n";
                        MSGk1 += "  - pareti allineate (max. 5° differenza)\n  - pareti orientate nello stesso verso \n";
                        MSGk1 += "  - le patreti devono essere selezionate nell'ordine di affiancamento dalla prima all'ultima";
                        MessageBox.Show(MSGk1, "unifica pareti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }


                    ///Unifico da parete iniziale
                    double scost_Top = p_prec.scostamenti_z_sup[0];
                    // The first wall absorbs the others. col_h tracks the highest absolute top
                    // (offset plus ridge height), and col_x its position along the merged length;
                    // both start from the first wall's ridge if it has one.
                    double col_h = 0, col_x = 0;
                    if (p_prec.colmo_h > 0)
                    {
                        col_h = scost_Top + p_prec.colmo_h;
                        col_x = p_prec.colmo_x;
                    }

                    ///Rileggi le caratteristiche con il ciclo
                    for (int ii = 1; ii < pareti.Count; ii++)
                    {
                        clParete_PlatformFrame p = pareti[ii];
                        // The merged wall takes each following wall's end node and end point in
                        // turn, so after the loop it ends where the last wall ends.
                        p_prec.filo_fin = clFunctionsGen.func_Find_filofisso("", p.filo_fin.numero, ref struttura_platformframe.Fili);
                        p_prec.Pfin = new double[] { p.Pfin[0], p.Pfin[1] };

                        // e.g. a wall with top offset 0.5 and ridge 1.0 gives 1.5. If that beats
                        // col_h, the peak moves to the merged length so far plus that wall's ridge
                        // x. A higher end offset instead moves the peak to that wall's far end.
                        double col = p.colmo_h + p.scostamenti_z_sup[0];
                        if (col > col_h)
                        {
                            col_h = col;
                            col_x = p_prec.b + p.colmo_x;
                        }

                        if (p.scostamenti_z_sup[1] > col_h)
                        {
                            col_h = p.scostamenti_z_sup[1];
                            col_x = p_prec.b + p.b;
                        }

                        ///Assegna scostamento fine, quando è l'ultima
                        if (ii == (pareti.Count - 1))
                            p_prec.scostamenti_z_sup[1] = p.scostamenti_z_sup[1];
                        

                        ///Recupera le aperture nella nuova parete
                        foreach (clApertura ap in p.Aperture)
                        {
                            // Openings move into the first wall, get new numbers from it, and
                            // shift by the distance from the merged wall's start to their old
                            // wall's start.
                            p_prec.Aperture.Add(ap);

                            ///Rinumera l'ap
                            ap.numero = p_prec.get_numero_apertura_new();


                            ///Aumenta la distanza dell'apertura
                            double dst = clFunctionsGen.geomDistance(p_prec.Pin, p.Pin);
                            ap.x += dst;
                        }
                        ///Unifica la lunghezza delle pareti
                        p_prec.b += p.b;

                        
                        ///Elimina la parete ormai unificata
                        elimina_parete_3D(ref VD2, p.numero, p.nome);
                        struttura_platformframe.Pareti.Remove(p);
                    }

                    // The ridge is kept only if the peak lies above the start offset, and it is
                    // stored relative to that offset; e.g. start 0.2 with peak 1.5 gives ridge
                    // 1.3. It is dropped again if it does not rise above the end offset.
                    p_prec.colmo_h = 0;
                    if (col_h > scost_Top)
                    {
                        p_prec.colmo_x = col_x;
                        p_prec.colmo_h = col_h - scost_Top;
                    }

                    ///Adeguo il colmo h
                    if (p_prec.colmo_h + p_prec.scostamenti_z_sup[0] <= p_prec.scostamenti_z_sup[1])
                        p_prec.colmo_h = 0;


                    ///Aggiorna 3D
                    disegna_parete_PF_3D(p_prec, ref VD2, false);
                    compila_TV();
                    ListIndexSelectedElements = new List<int>();
                    return;
                }

                ///Operazione Elimina Elementi
                if (voci.Contains("delete_elementi|") || voci.Contains("parete_delete|"))
                {
                    // The confirmation text names the count, or the wall number for a single wall;
                    // any answer other than Yes returns and keeps the selection.
                    string MSGk1 = "Vuoi eliminare i " + ListIndexSelectedElements.Count.ToString() + " elementi selezionati?";
                    if (ListIndexSelectedElements.Count == 1) MSGk1 = "Vuoi eliminare l'elemento (n." + ListIndexSelectedElements[0].ToString() + ") selezionato?";

                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(MSGk1,"elimina elementi", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dlgResult != DialogResult.Yes) return;

                    foreach (int idx in ListIndexSelectedElements)
                    {
                        clParete_PlatformFrame p = clFunctionsGen.func_find_paretePF("", idx, ref struttura_platformframe.Pareti);
                        if (p != null)
                        {
                            elimina_parete_3D(ref VD2, p.numero, p.nome);
                            struttura_platformframe.Pareti.Remove(p);
                        }
                    }

                    ListIndexSelectedElements = new List<int>();

                    // The tree view is rebuilt only for XLAM structures.
                    if (struttura_platformframe.tipo == 2)
                    {
                        ///Aggiorna treeview
                        compila_TV();
                    }
                    return;
                }

                ///Elimina carichi solaio
                if (voci.Contains("delete_carichi_solaio|"))
                {
                    string MSG = "Vuoi eliminare i carichi di solaio sui " + ListIndexSelectedElements.Count.ToString() + " elementi selezionati?";
                    if (ListIndexSelectedElements.Count == 1) MSG = "Vuoi eliminare i carichi solaio sull'elemento selezionato (n." + ListIndexSelectedElements[0].ToString() + ")?";

                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(MSG, "elimina carico solai", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dlgResult != DialogResult.Yes) return;

                    foreach (int idx in ListIndexSelectedElements)
                    {
                        clParete_PlatformFrame p = clFunctionsGen.func_find_paretePF("", idx, ref struttura_platformframe.Pareti);
                        if (p != null)
                        {
                            // Floor loads are removed wall by wall, and each wall is drawn again
                            // straight away.
                            int rep = p.delete_carichi_solaio();

                            disegna_parete_PF_3D(p, ref VD2, false);
                            VD_redraw(ref VD2);
                        }
                    }

                    ListIndexSelectedElements = new List<int>();
                    return;
                }


                #endregion

                // Copying runs only when the reference wall is marked "base_copy"; otherwise the
                // method returns and the selection is kept.
                if (parete_PF_glob.tag != "base_copy") return;

                #region "var. relazione"
                // A user-type source wall (num_archivio_std 0) only triggers a warning, and the
                // loop below still runs.
                if (voci.Contains("parete_tipo|") && parete_PF_glob.num_archivio_std == 0)
                    MessageBox.Show("Attenzione! La parete origine è di tipologia 'utente'.\nNessuna caratteristica sarà copiata in automatico sulle altre pareti");
                #endregion

                foreach (int idx in ListIndexSelectedElements)
                {
                    clParete_PlatformFrame p = clFunctionsGen.func_find_paretePF("", idx, ref struttura_platformframe.Pareti);
                    if (p != null)
                    {
                        // parete_copy_da_parete copies the items listed in voci from the source
                        // wall to this wall. The wall's geometry is then checked again, and the
                        // wall is drawn and highlighted in a second colour.
                        int rep = clFunctionsGen.parete_copy_da_parete(ref parete_PF_glob, ref p, ref struttura_platformframe, voci);
                        if (rep == 9999) rep = 9999;
                        SelectingMode = "";

                        verifica_geometria_parete_PF(p, ref VD2, false);
                        disegna_parete_PF_3D(p, ref VD2, false);
                        func_disegna_evidenzia_elemento("paretePF-" + idx.ToString(), ref VD2, "(150,120,0)", false);
                        VD_redraw(ref VD2);                        
                    }
                }                    
            }

            // Reached after the copy loop or when parete_PF_glob is null: the listed walls are
            // drawn normally and the selection is emptied.
            foreach (int idx in ListIndexSelectedElements)
            {
                clParete_PlatformFrame p = clFunctionsGen.func_find_paretePF("", idx, ref struttura_platformframe.Pareti);
                disegna_parete_PF_3D(p, ref VD2, false);
            }
            ListIndexSelectedElements = new List<int>();
        }




        // importa (modulo) ed esporta dal CDS
        void import_data_CDS(string tag, object CombCarichi)
        {

            // storicizza data importazione
            try
            {
                // obj must be a List<clCarico>. Another type shows an error and returns before
                // anything else changes; null is stored as is.
                CombinazioniCarichiCDS = (List<clCarico>)CombCarichi;
            }
            catch (Exception)
            {
                MessageBox.Show("Impossibile caricare le combinazioni di carico");
                return;
            }


            #region "gestisce aggiornamento pareti X-Lam"

            // In XLAM mode with a structure present, the XLAM substructure import replaces the
            // remaining steps and the path in tag is not read.
            if (struttura_platformframe != null && Glob_mode2 == "XLAM")
            {
                importa_substruttura_XLAM_CDS();
                return;
            }
            #endregion
            
            // The last "|"-separated part of tag becomes the data file path; e.g. "SI|path" gives
            // "path", and a tag with no "|" is used whole.
            string[] arrS = tag.Split('|');
            xmlFileDatiCDS = arrS[arrS.Length-1];



            import_dati_check_classe_servizio();


            #region "rivaluta le verifiche delle unioni"


            // "SI|" in the tag asks for joint re-verification. The current joint, number u_idx, is
            // skipped in the loop and checked last after being looked up again, so it is counted
            // only once afterwards.
            if (tag.Contains("SI|"))
            {
                int u_idx = 0;
                if (UnioneGlob != null) u_idx = UnioneGlob.numero;

                int num_unioni = unioni.Count;
                int num_unioni_prima = 0;
                int num_unioni_dopo = 0;

                // A joint counts as not verified when its status is at least 0 and below 1.
                foreach (clUnione u in unioni)
                    if (u.status_verifica_csic < 1 && u.status_verifica_csic >= 0) 
                        num_unioni_prima += 1;


                foreach (clUnione u in unioni)
                {
                    bool upd_unione = false;
                    // A joint is checked again only if at least one of its beams has a CDS bar
                    // number; that beam's data are reloaded first.
                    foreach(clTrave t in u.travi)
                        if (t.CDS_asta3D_num.Trim().Length > 0)
                        {
                            cerca_dati_trave_Gen(t, false);
                            upd_unione = true;
                        }

                    if (upd_unione)
                        if (u.numero != u_idx)
                            verifica_geometria_unione(u, ref VD1);


                    if (u.numero != u_idx && u.status_verifica_csic < 1 && u.status_verifica_csic >= 0) num_unioni_dopo += 1;
                }

                // A u_idx of 0 (no current joint) skips the final check of the current joint.
                if (u_idx > 0)
                {
                    UnioneGlob = func_Find_unione(u_idx, ref unioni);
                    verifica_geometria_unione(UnioneGlob, ref VD1);

                    if (UnioneGlob.status_verifica_csic < 1 && UnioneGlob.status_verifica_csic >= 0) num_unioni_dopo += 1;
                }


                // With no joints the summary is not shown.
                if (unioni.Count == 0) return;

                // e.g. 10 joints with 3 not verified before and 1 after give "3 / 10" and "1 /
                // 10".
                string MSG = "SINTESI VERIFICHE UNIONI:\n\n";
                MSG += "- non verificate prima dell'aggiornamento : " + num_unioni_prima.ToString() + " / " + num_unioni.ToString() + " \n\n";
                MSG += "- non verificate dopo dell'aggiornamento : " + num_unioni_dopo.ToString() + " / " + num_unioni.ToString() + " \n\n";

                MessageBox.Show(MSG, "report verifiche unioni", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }



            #endregion


        }
        #endregion


    }
}
