/*
 * Routes the main form's menu and toolbar clicks to the program's operations. The central handler
 * reads the clicked item's Tag as "command-number" and tests the command against fixed strings.
 * Each matching branch changes shared state: the project settings, the joint list unioni and
 * current joint UnioneGlob, the truss Capriata_glob, the platform-frame structure, or the
 * log-section archive. It then rebuilds the tree view (compila_TV), the property grid PG1
 * (compila_PG1 and its variants) and the two drawing controls VD1 and VD2. The other handlers pass
 * a button's Tag to inserisci_nuova_unione, export the drawings, toggle layers, or run the
 * start-up checks when the form loads.
 */
namespace ixraVel
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using VDProLib5;

    public partial class frmMain : Form
    {
        /// <summary>
        /// Every branch compares against the local cmd or ssize, never the live Tag, so a branch
        /// that rewrites the item's Tag cannot trigger its opposite branch in the same click.
        /// Branches that end in return stop the scan. The others fall through, but later tests
        /// rarely match the same command. Most tests compare cmd exactly and with case. The
        /// ssize[0].ToLower() tests ignore case, and the StartsWith tests accept any suffix.
        /// </summary>
        private void msTVTop_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items without a Tag are ignored, so plain labels and separators in the strip do
            // nothing.
            if (e.ClickedItem.Tag == null) return;
            if (e.ClickedItem.Tag == null) e.ClickedItem.Tag = e.ClickedItem.Text + "-0";

            char[] delimiter = new char[] { '-' };
            // Example: Tag "verifica_solaio-3" splits into {"verifica_solaio", "3"}, giving cmd
            // "verifica_solaio" and num 3. Tag "ver_auto_on" has no '-', so ssize has one element
            // and num stays 0. With more dashes, as in "a-2-5", only the first two parts are read.
            string[] ssize = e.ClickedItem.Tag.ToString().Split(delimiter);
            int num = 0;
            string cmd = "";

            // String.Split always returns at least one element, so cmd is always set. An empty Tag
            // gives cmd "", which the next check rejects.
            if (ssize.GetLength(0) > 0) cmd = ssize[0];
            if (ssize.GetLength(0) > 1) num = clFunctionsGen.func_converti_string_to_int(ssize[1]);
            if (cmd == "") return;

            // CASE
            // - verifica automatica
            // - salva automatico
            // - salva progetto attivo

            // verifica automatica
            if (cmd == "ver_auto_on")
            {
                // Turning automatic verification on disables the manual verification menu entry
                // and renames it. The item's Tag becomes "ver_auto_off", so the next click runs
                // the branch below and undoes this.
                Progetto.settings.VerAuto = true;
                this.verificaToolStripMenuItem.Text = "Verifica (autom.)";
                this.verificaToolStripMenuItem.Enabled = false;
                e.ClickedItem.Text = "Ver. Auto ON";
                e.ClickedItem.Tag = "ver_auto_off";
                // The form-level VerificaAutomatica flag is kept equal to the saved project
                // setting.
                VerificaAutomatica = Progetto.settings.VerAuto;
                e.ClickedItem.ToolTipText = "Verifica automatica NON attivata : ATTIVA";
            }

            // This branch is the mirror of the one above. It re-enables the manual verification
            // entry and sets the Tag back to "ver_auto_on".
            if (cmd == "ver_auto_off")
            {
                Progetto.settings.VerAuto = false;
                this.verificaToolStripMenuItem.Text = "Verifica unione";
                this.verificaToolStripMenuItem.Enabled = true;
                e.ClickedItem.Text = "Ver. Auto OFF";
                e.ClickedItem.Tag = "ver_auto_on";
                VerificaAutomatica = Progetto.settings.VerAuto;
                e.ClickedItem.ToolTipText = "Verifica automatica attivata : DISATTIVA";
            }

            // save automatico
            if (cmd == "save_auto_on")
            {
                // Automatic saving uses the same Tag flip between "save_auto_on" and
                // "save_auto_off". The icon at index 11 of imageListIco marks the on state, and
                // index 12 marks the off state.
                Progetto.settings.SaveAuto = true;
                e.ClickedItem.Text = "Salva Auto ON";
                e.ClickedItem.Tag = "save_auto_off";
                VerificaAutomatica = Progetto.settings.VerAuto;
                e.ClickedItem.Image = this.imageListIco.Images[11];
                e.ClickedItem.ToolTipText = "Salvataggio automatico del progetto attivo : DISATTIVA";
            }

            if (cmd == "save_auto_off")
            {
                Progetto.settings.SaveAuto = false;
                e.ClickedItem.Text = "Salva Auto OFF";
                e.ClickedItem.Tag = "save_auto_on";
                VerificaAutomatica = Progetto.settings.VerAuto;
                e.ClickedItem.Image = this.imageListIco.Images[12];
                e.ClickedItem.ToolTipText = "Salvataggio automatico del progetto non attivo : ATTIVA";
            }

            // salva progetto
            if (cmd == "save_prj")
            {
                Salva_progetto();
            }

            // GENERA CONNESSIONI della capriata
            if (cmd == "capriata_genera_unioni")
            {
                // With no current truss, a message is shown and nothing is generated.
                if (Capriata_glob == null)
                {
                    string msg = "Impossibile generare le connessioni per la capriata:" +
                                     "\n- capriata non trovata o inesistente";

                    MessageBox.Show(msg, "connessioni capriata", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // The order matters. The truss first adds its joints to the shared unioni list,
                // then its geometry is checked. Only after that are the tree and the truss grid
                // rebuilt, so they show the new joints.
                Capriata_glob.genera_unioni(ref unioni);
                verifica_geometria_capriata(ref Capriata_glob, 1, 0, false);
                compila_TV("");
                compila_PG1_capriata(Capriata_glob.numero,"");
                return;
            }

            // VERIFICA delle unioni della capriata
            if (cmd == "capriata_verifica_unioni")
            {
                if (Capriata_glob == null) return;
                // Only the joints whose capriata_num equals the current truss's numero are checked
                // against VD1, and then the tree is rebuilt once.
                foreach (clUnione un in unioni.FindAll(u => u.capriata_num == Capriata_glob.numero))
                    verifica_geometria_unione(un, ref VD1);
                compila_TV("");
                return;
            }

            // VERIFICA della capriata
            if (cmd == "capriata_verifica")
            {
                if (Capriata_glob == null)
                {
                    string msg = "Impossibile generare le connessioni per la capriata:" +
                                     "\n- capriata non trovata o inesistente";

                    MessageBox.Show(msg, "connessioni capriata", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // This is the same geometry check used after joint generation, called with
                // different numeric and boolean arguments. The grid and tree are not rebuilt here.
                verifica_geometria_capriata(ref Capriata_glob, 1, 1, true);
                return;
            }

            // AGGIUNGI SOLAIO
            if (cmd == "addsolaio" && this.Glob_mode == "struttura_PF")
            {
                // A floor is added only in "struttura_PF" mode, and only while the floor archive
                // is in view. That means either the selected tree node's text starts with
                // "archivio solai" or PG1's Tag starts with "archivio_solai", as set by the
                // "archivio_solai" branch below. The number from the Tag is passed on.
                Boolean isSelectTreeNode = false;
                if (this.TV1.SelectedNode != null && this.TV1.SelectedNode.Text.StartsWith("archivio solai"))
                    isSelectTreeNode = true;

                if (((Control)this.PG1).Tag != null && ((Control)this.PG1).Tag.ToString().StartsWith("archivio_solai"))
                    isSelectTreeNode = true;

                if (isSelectTreeNode)
                    this.archivio_solai_gestisci(this.struttura_platformframe.SolaiLegno,
                                       "addnew", num);
            };

            // VERIFICA SOLAIO
            if (cmd == "verifica_solaio")
            {
                // A floor number of zero or less, including a Tag with no number, does nothing.
                if (num <= 0) return;
                ((Control)PG1).Tag = "verifica_solaio-" + num;
                compila_PG1("verifica_solaio", num, 0);
            }

            // vedi ARCHIVIO SOLAIO
            if (cmd == "archivio_solai")
            {
                if (num <= 0) return;
                ((Control)PG1).Tag = "archivio_solai-" + num;
                compila_PG1("archivio_solai", num, 0);
            }

            if (cmd == "rotate_trave_90")
            {
                // Beam commands work only in "nodi" mode with a current joint, because the beam is
                // looked up in UnioneGlob.travi.
                if (this.Glob_mode != "nodi" || this.UnioneGlob == null) return;
                if (ssize.Length < 2) return;
                // The number is parsed again from the trimmed second part, so a space after the
                // dash is tolerated.
                num = clFunctionsGen.func_converti_string_to_int(ssize[1].Trim());

                clTrave trave_selezionata = clFunctionsGen.func_Find_trave_legno("", num, ref this.UnioneGlob.travi);
                if (trave_selezionata == null) return;
                // When rotate_asta returns false, nothing is re-checked or redrawn.
                bool rotto = clFunctionsGen.rotate_asta(trave_selezionata, true);
                if (!rotto) return;

                // After a rotation the joint is re-checked on VD1 and redrawn, and the grid is
                // refilled for this beam within this joint.
                verifica_geometria_unione(this.UnioneGlob, ref this.VD1);
                disegna_unione(this.UnioneGlob);
                compila_PG1_trave(num,this.UnioneGlob.numero);
                return;
            }

            if (cmd == "trave_onoff")
            {
                if (this.Glob_mode != "nodi" || this.UnioneGlob == null) return;
                if (ssize.Length < 2) return;
                num = clFunctionsGen.func_converti_string_to_int(ssize[1].Trim());
                clTrave trave_selezionata = clFunctionsGen.func_Find_trave_legno("", num, ref this.UnioneGlob.travi);
                if (trave_selezionata == null) return;

                // The beam's figure in VD2 is addressed by the name "trave-" plus its number. When
                // elemento_onoff returns 0, the beam is drawn again into VD2.
                int on = clFunctionDisegna.elemento_onoff("trave-" + trave_selezionata.numero.ToString(),
                                                   ref this.VD2, "", true);
                if (on == 0) disegna_trave(trave_selezionata, ref this.VD2);
                return;
            }

            if (cmd == "genera_da_IS")
            {
                genera_strutturaPF_da_input_semplificato();
                return;
            }

            if (cmd == "import_da_dxf")
            {
                // The floor-plan DXF path stored in the project is used. The demo menu handler at
                // the end of the class passes an empty path instead.
                Importa_struttura_PF_da_DXF(Progetto.dxf_pianta_tipo);
                return;
            }

            if (cmd == "import_da_dxf_help")
            {
                // The help PDF is expected under StartupPath\help. If the file is absent, the
                // branch returns without any message.
                string pathpdf = Path.Combine(Application.StartupPath, "help");
                pathpdf = Path.Combine(pathpdf, "Help_PFBH_import_da_dxf.pdf");
                if (!File.Exists(pathpdf)) return;

                try
                {
                    // Process.Start on a document path opens it with the program the shell
                    // associates with PDF files. Any exception, such as no associated viewer, is
                    // discarded silently.
                    Process.Start(pathpdf);
                }
                catch (System.Exception)
                {
                }

                return;
            }

            // stampa rel trave solaio
            if (cmd == "stampa_rel_trave_solaio")
            {
                // The floor number comes from PG1's Tag, not from the clicked item. The Tag needs
                // the "name-number" form written by the floor branches above, and a Tag with no
                // number makes the branch return.
                string[] ssize1 = ((Control)this.PG1).Tag.ToString().Split(new char[] { '-' });
                if (ssize1.Length < 2) return;
                int num1 = clFunctionsGen.func_converti_string_to_int(ssize1[1]);
                stampa_rtf_tab_verifica_trave_solaio(ref this.UnioneGlob, num1, null);
                return;
            }

            // chiudi BLOCCHI vd1-vd2 + report
            if (cmd == "blocchiCAD_chiudi" || cmd == "chiudiblocchi")
            {
                // Closing the blocks view rebuilds the tree and clears both drawings and the
                // report box. The current joint is then cleared and the grid rebuilt with empty
                // arguments.
                this.compila_TV("");
                this.clear_VD1();
                this.clear_VD2();
                this.imposta_RTB("", "rtb", true);
                this.UnioneGlob = new clUnione();
                this.UnioneGlob = null;
                this.compila_PG1("", 0, 0);
                return;
            }

            if (cmd == "chiudi_archiviolegno")
            {
                // "chiudi_archiviolegno" returns here. It therefore never reaches the later
                // "chiudi_archivio" prefix branch, which also runs disegna_unione.
                this.compila_TV("");
                this.clear_VD1();
                this.clear_VD2();
                this.imposta_RTB("", "rtb", true);
                this.UnioneGlob = new clUnione();
                this.UnioneGlob = null;
                this.compila_PG1("", 0, 0);
                return;
            }

            if (cmd == "mappeINGV")
            {
                this.apri_frmINGV();
                return;
            }

            //  salva l'archivio dei legni in versione STD pubblica
            if (ssize[0].ToLower() == "salva archivio legno")
            {
                aggiorna_archivio_matLegno_std();
            }

            if (ssize[0].ToLower() == "stampa_verifica_saldatura")
            {
                // the weld is checked with its present beads and loads before its check is printed
                System.Collections.Generic.List<clCarico> carichi_saldatura = null;
                // carichi_saldatura starts as null and is passed by reference to
                // verifica_saldatura. The print call then uses SaldaturaGlob and the current
                // joint's xStampa.
                verifica_saldatura(ref SaldaturaGlob, ref carichi_saldatura, true);
                this.stampa_xml_tabella_verifica_saldatura(ref this.UnioneGlob, ref SaldaturaGlob, "Verifica_saldatura", true, ref this.UnioneGlob.xStampa, false, true, true, 0);
            }

            if (ssize[0].ToLower().StartsWith("deleteunione"))
            {
                // The joint to delete is the current UnioneGlob. The number from the Tag is not
                // used here.
                this.elimina_elemento("unione", this.UnioneGlob.numero);
            }


            if (ssize[0].ToLower().StartsWith("duplicaunione"))
            {
                // The joint is found by the number from the Tag. A missing source or a failed
                // duplicate ends the branch with no change to the list.
                clUnione unione_da_dup = func_Find_unione(num, ref unioni);
                if (unione_da_dup == null) return;
                clUnione unione_duplicata = clFunctionsGen.duplica_unione(ref unione_da_dup);
                if (unione_duplicata == null) return;
                // The copy gets a new number from get_numero_unione_new, based on the existing
                // joints and the numbering start in the project settings. This keeps the source's
                // number from being shared.
                unione_duplicata.numero = clFunctionsGen.get_numero_unione_new(ref unioni, Progetto.settings.unioni_numerazione_start);

                // A working folder "nodo-N" is created only when the project's working directory
                // exists. For example, a copy numbered 12 gets DirWork\nodo-12. If creating it
                // throws, the error is discarded and DirFiles keeps the value from
                // duplicate_unione.
                if (Directory.Exists(Progetto.DirWork))
                {
                    string DirUnione1 = Path.Combine(Progetto.DirWork, "nodo-" + unione_duplicata.numero.ToString());
                    try
                    {
                        this.crea_directory(DirUnione1, "full");
                        unione_duplicata.DirFiles = DirUnione1;
                    }
                    catch { }
                }

                // After the copy is added, it becomes the active joint and UnioneGlob is set to
                // the instance found in the list. The tree and the joint grid are then rebuilt for
                // it.
                unioni.Add(unione_duplicata);
                NumActiveUnione = unione_duplicata.numero;
                UnioneGlob = func_Find_unione(unione_duplicata.numero, ref unioni);
                compila_TV("");
                compila_PG1_DG_unione(unione_duplicata.numero, "");
                return;
            }


            if (ssize[0].ToLower() == "chiudiblocchi")
            {
                // This is a case-insensitive match on "chiudiblocchi". With a current joint and a
                // non-empty list, the joint's tree, grid, toolbar and drawing are restored.
                // Otherwise the tree is rebuilt empty and both drawings are cleared.
                if (UnioneGlob != null && unioni.Count > 0)
                {
                    compila_TV("unione");
                    compila_PG1_DG_unione(UnioneGlob.numero, "");
                    compila_msTV("unione", UnioneGlob.numero);
                    disegna_unione(UnioneGlob);
                }
                else
                {
                    compila_TV("");
                    clear_VD1();
                    clear_VD2();
                }
                return;
            }

            if (ssize[0].ToLower() == "aggiornablocchi")
            {
                importa_blocks(ref this.VD1);
                return;
            }

            // PIANI PLATFORM-FRAME

            //aggiungi piano
            if (ssize[0] == "addpiano" && this.Glob_mode == "struttura_PF")
            {
                // "addpiano" is compared with case and acts only in "struttura_PF" mode.
                func_strPF_add_piano(true, true, true);
            }

            // CHIUDI ARCHIVIO
            if (ssize[0].ToLower() == "aggiornaarchivioangolari")
            {
                // The command is passed to compila_TV in its original letter case, not lowercased.
                compila_TV(ssize[0]);
            }

            if (ssize[0].ToLower() == "chiudiarchivioangolari")
            {
                // The views are restored or cleared only when closing the angle-profile archive
                // reports success. If it does not, the branch just returns.
                Boolean isok = func_xml_archivio_angolari_chiudi();
                if (isok)
                {
                    if (UnioneGlob != null && unioni.Count > 0)
                    {
                        compila_TV("unione");
                        compila_PG1_DG_unione(UnioneGlob.numero, "");
                        compila_msTV("unione", UnioneGlob.numero);
                    }
                    else
                    {
                        compila_TV("");
                        clear_VD1();
                        clear_VD2();
                        this.PG1.Categories.Clear();
                    }
                }
                return;
            }

            // Any command starting with "chiudi_archivio" lands here unless an earlier branch
            // returned on it. The current joint's tree, grid, toolbar and drawing come back, or
            // everything is cleared when there is no joint.
            if (ssize[0].ToLower().StartsWith("chiudi_archivio"))
            {
                Boolean isok = true;
                if (isok)
                {
                    if (UnioneGlob != null && unioni.Count > 0)
                    {
                        compila_TV("unione");
                        compila_PG1_DG_unione(UnioneGlob.numero, "");
                        compila_msTV("unione", UnioneGlob.numero);
                        disegna_unione(UnioneGlob);
                    }
                    else
                    {
                        compila_TV("");
                        clear_VD1();
                        clear_VD2();
                        this.PG1.Categories.Clear();
                    }
                }
                return;
            }

            // ripristino archivio
            if (cmd.StartsWith("ripristina_archivio_profili"))
            {
                func_xml_archivio_ripristina("archivio_profili");
                return;
            }

            if (cmd.StartsWith("salva_archivioangolare|"))
            {
                // The archive type is the text after the pipe. Because cmd stops at the first '-',
                // Tag "salva_archivioangolare|A-3" yields tipo "A".
                string tipo = cmd.Replace("salva_archivioangolare|", "");
                func_xml_archivioangolari_save(tipo);
            }

            // FILI FISSI STRUTTURA PLATFORM-FRAME
            if (ssize[0].ToLower() == "filofisso_add")
            {
                this.func_add_new_filofisso_PG(true);
            }
            if (ssize[0].ToLower() == "filofisso_delete")
            {
                // Both the 2D view in VD1 and the 3D view in VD2 are redrawn. This happens only
                // when the delete reports success and the form is in "struttura_PF" mode.
                bool out1 = this.func_delete_elemento("filofisso", num, "");
                if (this.Glob_mode == "struttura_PF")
                    if (out1)
                    {
                        this.disegna_struttura_platform_frame_2D(ref this.struttura_platformframe, ref this.VD1);
                        this.disegna_struttura_platform_frame(ref this.struttura_platformframe, ref this.VD2, false);

                    }
            }

            if (ssize[0].ToLower() == "filifissi_trasla")
            {
                this.compila_PG1(ssize[0].ToLower(), num, 0);
                return;
            }

            if (ssize[0].ToLower() == "pilastro_add")
            {
                func_add_new_parete_PG("pilastro");
                return;
            }

            if (ssize[0].ToLower() == "pilastro_delete")
            {
                bool out1 = this.func_delete_elemento("pilastro", num, "");
                if (this.Glob_mode == "struttura_PF")
                    if (out1)
                    {
                        this.disegna_struttura_platform_frame_2D(ref this.struttura_platformframe, ref this.VD1);
                        // Only the 2D view is redrawn. In VD2 just the figure named "pilastro-N"
                        // is removed, not the whole structure.
                        this.remove_figure("pilastro-" + num.ToString(), ref this.VD2);

                    }
            }





            if (ssize[0].ToLower() == "deletepiano")
            {
                // After a floor is deleted, only the level tree drawn in VD1 is refreshed, and
                // only in "struttura_PF" mode.
                func_strPF_elimina_piano(num, true, true, true);
                if (this.Glob_mode == "struttura_PF")
                    this.disegna_albero_quote(ref this.struttura_platformframe.Piani, ref this.VD1);
            }


            // PARETI PLATFORM-FRAME

            if (ssize[0] == "paretePF_add")
            {
                func_add_new_parete_PG("");
            }

            if (ssize[0] == "addparete_archivio")
            {
                this.func_archivio_pareti_add(0);
            }


            if (ssize[0] == "paretePF_carichi")
            {
                // vocePG_paretePF selects which section compila_PG1_paretePF shows. Clearing
                // vocePG_paretePF_2 resets the sub-selection.
                this.vocePG_paretePF = "carichi";
                this.vocePG_paretePF_2 = "";
                compila_PG1_paretePF("");
            }

            if (ssize[0] == "paretePF_connessioni")
            {
                this.vocePG_paretePF = "connessioni";
                this.vocePG_paretePF_2 = "";
                compila_PG1_paretePF("");
            }

            //  CARICHI ASTA
            if (cmd.StartsWith("addcaricoasta|"))
            {
                if (this.Glob_mode != "nodi" || this.UnioneGlob == null) return;
                // The bar number follows the pipe. For example, "addcaricoasta|7" selects bar 7,
                // and so does "addcaricoasta|7-0", because cmd already excludes the dash part.
                int numasta = clFunctionsGen.func_converti_string_to_int(cmd.Replace("addcaricoasta|", "").Trim());
                clTrave asta_sel = clFunctionsGen.func_Find_asta("", numasta, 0, 0, 0, 0, ref this.UnioneGlob.travi);

                if (asta_sel != null)
                {
                    int num_carico = 1;
                    // The new load's number is one more than the last load's number, or 1 if the
                    // list is empty. For loads numbered 1, 2, 5 it is 6. The last element is used,
                    // not the highest number.
                    if (asta_sel.carichi.Count > 0) num_carico = asta_sel.carichi[asta_sel.carichi.Count - 1].numero + 1;
                    clCarico carico_new = new clCarico();
                    asta_sel.carichi.Add(carico_new);

                    carico_new.numero = num_carico;
                    // After the Add, Count - 1 is the index of the new load, so the grid opens on
                    // it.
                    compila_PG1_carichiTrave(NumActiveUnione, asta_sel.carichi.Count - 1, asta_sel.numero);
                }
                return;
            }

            if (cmd.StartsWith("importcarichiastacsv|"))
            {
                if (this.Glob_mode != "nodi" || this.UnioneGlob == null) return;
                int numasta = clFunctionsGen.func_converti_string_to_int(cmd.Replace("importcarichiastacsv|", "").Trim());
                clTrave asta_sel = clFunctionsGen.func_Find_asta("", numasta, 0, 0, 0, 0, ref this.UnioneGlob.travi);
                if (asta_sel != null)
                {
                    // The grid is refilled and the joint re-checked only when the CSV import
                    // reports more than zero loads.
                    int n_carichi = clFunctionsGen.Importa_Carichi_asta_da_CSV(ref asta_sel, "", 0);
                    if (n_carichi > 0 && UnioneGlob != null)
                    {
                        compila_PG1_carichiTrave(this.UnioneGlob.numero, 0, asta_sel.numero);
                        verifica_geometria_unione(this.UnioneGlob, ref this.VD1);
                    }
                }
                return;
            }
            // Contestuale PG su elemento asta con carichi

            if (ssize[0] == "geometria_astaU")
            {
                this.vocePG_paretePF = "geometria";
                this.vocePG_paretePF_2 = "";
                // Both astaU commands show the global timber bar asta_legno_glob and differ only
                // in the section selected in vocePG_paretePF.
                compila_PG1_asta_legno(ref asta_legno_glob, 0);
            }

            if (ssize[0] == "carichi_astaU")
            {
                this.vocePG_paretePF = "carichi";
                this.vocePG_paretePF_2 = "";
                compila_PG1_asta_legno(ref asta_legno_glob, 0);
            }

            // AGGIUNGI ASTA GENERICA
            // Contestuale PG su elemento asta con carichi
            if (ssize[0] == "geometria_astaGen")
            {
                this.vocePG_paretePF = "geometria";
                this.vocePG_paretePF_2 = "";
                this.compila_PG1_astaGen(num);
            }

            if (ssize[0] == "carichi_astaGen")
            {
                this.vocePG_paretePF = "carichi";
                this.vocePG_paretePF_2 = "";

                // The generic bar is looked up by the Tag number in the current joint's aste_gen.
                // Without a joint or a match, only the section selection has changed.
                if (this.UnioneGlob == null) return;
                clAstaGen asta_sel = clFunctionsGen.find_astaGen("", num, ref this.UnioneGlob.aste_gen);
                if (asta_sel == null) return;

                int num1 = clFunctionsGen.func_converti_string_to_int(vocePG_paretePF_2);

                clFunctionsGen.compila_PG1_astaGen_carichi(ref asta_sel, num1, ref this.PG1, "", "", true);
            }

            ///////////////////////////////////////////
            // SEZIONE LOG ARCHIVIO
            ///////////////////////////////////////////

            if (cmd.StartsWith("insertlog_archivio") && this.Glob_mode == "struttura_PF" && SezioneGlob != null)
            {
                // The global section under edit, SezioneGlob, is the object added to the archive.
                // It is replaced with a fresh instance further on, so later edits do not alter the
                // stored entry.
                clSezione newlog = SezioneGlob;
                // A new number is assigned only when numero equals 101. It starts at Count + 1,
                // then the first number from 1 to Count with no section is taken. With logs 1, 2,
                // 4 (Count 3) the result is 3. With 1, 2, 3 it stays 4.
                if (newlog.numero == 101)
                {
                    newlog.numero = ArchivioSezioniLog.Count + 1;

                    for (int ii = 0; ii < ArchivioSezioniLog.Count; ii++)
                    {
                        if (clFunctionsGen.func_find_sezione("", ii + 1, ref ArchivioSezioniLog) == null)
                        {
                            newlog.numero = ii + 1;
                            break;
                        }
                    }
                }

                ArchivioSezioniLog.Add(newlog);
                newlog.tag = "log";
                compila_TV("");
                // After the tree is rebuilt, the node "archivio_sezionilog-N" is selected when
                // found. The grid then opens on the new entry.
                TreeNode nodelog = TV1_seleziona_nodo("archivio_sezionilog-" + newlog.numero.ToString());
                if (nodelog != null)
                    TV1.SelectedNode = nodelog;
                SezioneGlob = new clSezione();
                compila_PG1_ArchivioSezioniLog("", newlog.numero, true,"");
                return;
            }


            ///////////////////////////////////////////
            // NODO CAPRIATA CONDIZIONI DI CALCOLO
            ///////////////////////////////////////////

            if (cmd == "capriata_condizione_add")
            {
                if (this.Capriata_glob == null) return;
                // Each truss condition or combination command needs a current truss. It ends by
                // refilling the truss grid for the number from the Tag, on the matching grid
                // section.
                this.Capriata_glob.condizione_add();
                compila_PG1_capriata(num, "capriata_condizioni_carico");
                return;
            }

            if (cmd == "capriata_condizioni_showtab")
            {
                if (this.Capriata_glob == null) return;
                this.apri_frmData("condizioni_carico");
                compila_PG1_capriata(num, "capriata_condizioni_carico");
                return;
            }

            if (cmd == "capriata_combinazioni_showtab")
            {
                if (this.Capriata_glob == null) return;
                this.apri_frmData("combinazioni_carico");
                compila_PG1_capriata(num, "capriata_condizioni_carico");
                return;
            }

            if (cmd == "capriata_condizioni_regeneradefault")
            {
                if (this.Capriata_glob == null) return;
                // The default load conditions are regenerated from the project's calculation
                // parameters and the platform-frame structure, both passed by reference.
                this.Capriata_glob.genera_condizioni_calcolo_default(ref Progetto.ParametriCalcolo, 
                                                  ref this.struttura_platformframe);
                compila_PG1_capriata(num, "capriata_condizioni_carico");
                return;
            }

            ///////////////////////////////////////////
            // NODO CAPRIATA COMBINAZIONI DI CALCOLO
            ///////////////////////////////////////////

            if (cmd == "capriata_combinazione_add")
            {
                if (this.Capriata_glob == null) return;
                this.Capriata_glob.combinazione_add();
                compila_PG1_capriata(num, "capriata_combinazioni_calcolo");
                return;
            }

            if (cmd == "capriata_combinazioni_regeneradefault")
            {
                if (this.Capriata_glob == null) return;
                // The default combinations use the same inputs as the default conditions, plus a
                // true flag.
                this.Capriata_glob.genera_combinazioni_calcolo_default(ref Progetto.ParametriCalcolo, 
                                                    ref this.struttura_platformframe, true);
                compila_PG1_capriata(num, "capriata_combinazioni_calcolo");
                return;
            }
            return;
        }

        private void but_unione_legno_legno_Click(object sender, EventArgs e)
        {
            // The cast needs the sender to be a ToolStripButton whose Tag is set. The Tag text
            // names the joint type that inserisci_nuova_unione creates.
            ToolStripButton botao = (ToolStripButton)sender;
            this.inserisci_nuova_unione(botao.Tag.ToString());
        }

        private void but_demo_es7_1_Click(object sender, EventArgs e)
        {
            ToolStripButton botao = (ToolStripButton)sender;
            this.inserisci_nuova_unione(botao.Tag.ToString());
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // This handler casts to Control, so it serves ordinary form buttons rather than strip
            // buttons.
            Control botao = (Control)sender;
            this.inserisci_nuova_unione(botao.Tag.ToString());
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ToolStripButton botao = (ToolStripButton)sender;

            this.inserisci_nuova_unione(botao.Tag.ToString());
        }


        private void frmMain_Load(object sender, EventArgs e)
        {
            // The form is set up and repainted before the licence check.
            imposta_form("");
            ((Control)this.PG1).Refresh();
            this.Refresh();

            // Primo lancio
            if (Auth_lic_num == "-2")
            {
                Auth_lic_num = "";
                this.licenza_msg_FP();
                return;
            }
            this.chk_update(0);

        }

        private void importaBlkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            /*Blocchi standard autocad*/
            OpenFileDialog dlgImport1 = new OpenFileDialog();
            // The OpenFileDialog is never shown. It only holds the path of the block file under
            // StartupPath\files\auxbk, and a missing file ends the handler silently.
            dlgImport1.FileName = Application.StartupPath + "/files/auxbk/blocks.vdi";
            bool ret = System.IO.File.Exists(dlgImport1.FileName);
            if (ret == false) return;
            this.VD1.ActiveDocument.Blocks.AddFromFile(dlgImport1.FileName, true);
            /*Fine blocchi autocad*/
            vdBlock bk2  = VD1.ActiveDocument.Blocks.FindName("blk_Testa_bullstd");
            // The block named "blk_Testa_bullstd" is inserted into VD1 at point P0.
            VD1.ActiveDocument.Entities.InsertBlock(this.P0, bk2.Name, 1.0, 1.0, 0.0);
        }


        private void but_salva_DWG_Click(object sender, EventArgs e)
        {
            // VD1 is switched to shaded view before both drawings are saved as DWG, and back to
            // wireframe afterwards.
            this.VD1.CommandAction.View3D("SHADEON");
            this.salva_DWG("dwg", ref this.VD1, "", true, true, false, true);
            this.salva_DWG("dwg", ref this.VD2, "", true, true, false, true);
            this.VD1.CommandAction.View3D("WIRE");
            return;
        }


        private void but_save_bmp_Click(object sender, EventArgs e)
        {
            salva_DWG("bmp", ref this.VD1, "", true, true, false, true);
            // VD2's bitmap is saved with "nodo3D" as the third argument, while VD1's uses an empty
            // string.
            salva_DWG("bmp", ref this.VD2, "nodo3D", true, true, false, true);
            return;
        }

        private void but_add_Image_Click(object sender, EventArgs e)
        {
            string fileImageName;
            // The image Nodo.bmp must sit in the program folder. If it is missing, the handler
            // returns without adding anything.
            fileImageName = System.Windows.Forms.Application.StartupPath + "/" + "Nodo.bmp";
            bool ret = File.Exists(fileImageName);
            if (ret == false) return;
            VDProLib5.vdImage img1 = VD1.ActiveDocument.Entities.AddImage(fileImageName, this.P0, 1000.0);
            img1.Invalidate();
        }

        private void blocchiVd2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            VD2.CommandAction.CmdInsertBlockDialog();
        }

        private void toolStripButton1_Click_2(object sender, EventArgs e)
        {
            clTrave o = new clTrave();
            // The beam layer's name is read from a new clTrave, and that layer in VD2 is frozen.
            VD2.ActiveDocument.Layers.FindName(o.layername).Frozen = true;
            ((Control)VD2).Refresh();
        }

        private void but_tipoNodo_base_ll1_Click(object sender, EventArgs e)
        {
            Control botao = (Control)sender;
            this.inserisci_nuova_unione(botao.Tag.ToString());
        }

        private void but_tipoNodo_base_ll2_Click(object sender, EventArgs e)
        {
            Control botao = (Control)sender;
            this.inserisci_nuova_unione(botao.Tag.ToString());
        }

        private void but_tipoNodo_base_AL1_Click(object sender, EventArgs e)
        {
            Control botao = (Control)sender;
            this.inserisci_nuova_unione(botao.Tag.ToString());
        }

        private void but_tipoNodo_base_AL2_Click(object sender, EventArgs e)
        {
            Control botao = (Control)sender;
            this.inserisci_nuova_unione(botao.Tag.ToString());
        }

        private void tsbVD2_dwg_Click(object sender, EventArgs e)
        {
            // In "struttura_PF" mode, DXF/DWG export is blocked with a message in two cases. One
            // is no platform-frame authorisation (Auth_PF 0) with structure tipo 0. The other is
            // no log-house authorisation (Auth_BH 0) with tipo 1. Every other case goes through
            // check_login.
            if (frmMain.Auth_PF == 0 && this.Glob_mode == "struttura_PF" && this.struttura_platformframe.tipo == 0)
            {
                MessageBox.Show("Modulo platform-frame in versione demo : \n la stampa DXF/DWG non è attiva in questa versione.");
                return;
            }

            if (frmMain.Auth_BH == 0 && this.Glob_mode == "struttura_PF" && this.struttura_platformframe.tipo == 1)
            {
                MessageBox.Show("Modulo log-house/blockhaus in versione demo : \n la stampa DXF/DWG non è attiva in questa versione.");
                return;
            }

            check_login("dwg2");
        }

        private void tsbVD2_bmp_Click(object sender, EventArgs e)
        {
            this.salva_DWG("bmp", ref this.VD2, "", true, true, false, true);
        }

        private void butVD1_DWG_Click(object sender, EventArgs e)
        {
            check_login("dwg1");
        }

        private void toolStripButton3_Click_1(object sender, EventArgs e)
        {
            this.salva_DWG("bmp", ref this.VD2, "", true, true, false, true);
        }

        private void but_tipoNodo_base_A2L_Click(object sender, EventArgs e)
        {
            Control botao = (Control)sender;
            this.inserisci_nuova_unione(botao.Tag.ToString());
        }

        #region Old_code


        private void matrixToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vdmatrix m1 = (vdmatrix)VD1.CreateInstance(VdConstObjectType.vdObjectTypeVdmatrix);
            m1.Init();
            m1.RotateX(PI / 2);
            m1.RotateY(PI / 2);
            m1.RotateZ(PI / 2);
            m1.RotateX(PI / 2);
            m1.RotateZ(PI / 2);
            m1.Translate(100, 200, 300);
            return;
        }

        private void tsbVD2_zoomE_Click(object sender, EventArgs e)
        {
            VD1.CommandAction.Zoom("E", null, null);
        }

        private void tsbLeft_lay_travi_Click(object sender, EventArgs e)
        {
            clTrave o = new clTrave();
            // The beam layer's frozen state follows the toolbar button's Checked state, and VD2 is
            // redrawn.
            VD2.ActiveDocument.Layers.FindName(o.layername).Frozen = this.tsbVD2_lay_travi.Checked;
            VD_redraw(ref this.VD2);
        }

        private void tsbVD2_lay_piastre_Click(object sender, EventArgs e)
        {
            clPiastra o = new clPiastra();
            VD2.ActiveDocument.Layers.FindName(o.layername).Frozen = this.tsbVD2_lay_piastre.Checked;
            VD_redraw(ref this.VD2);
        }

        private void cboNorma_Click(object sender, EventArgs e)
        {
        }

        private void cboNorma_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cboUnioni_Click(object sender, EventArgs e)
        {
        }

        private void cboUnioni_SelectedIndexChanged(object sender, EventArgs e)
        {
            string str = cboUnioni.Text;
            // The combo text has the form "type-number", such as "unione-4" or "parete
            // platform_frame-2". Text without a dash is ignored, and num stays -1 if the
            // conversion throws, which also ends the handler.
            if (str.Split(new char[] { '-' }).Length < 2) return;
            string tipo = str.Split(new char[] { '-' })[0].Trim();
            int num = -1;
            try { num = clFunctionsGen.func_converti_string_to_int(str.Split(new char[] { '-' })[1].Trim()); }
            catch { }
            if (num < 0) return;

            if (tipo == "unione")
            {
                clUnione unione = func_Find_unione(num, ref frmMain.unioni);
                if (unione == null) return;
                frmMain.NumActiveUnione = unione.numero;
                // UnioneGlob is set to the instance in the list. The toolbar, drawing and tree are
                // then rebuilt for the joint view.
                this.UnioneGlob = func_Find_unione(unione.numero, ref frmMain.unioni);
                compila_msTV("unione", this.UnioneGlob.numero);
                frmMain.NumActiveUnione = num;
                disegna_unione(null);
                compila_TV("unione");
                return;
            }

            if (tipo == "parete platform_frame")
            {
                clParete_PlatformFrame parete = clFunctionsGen.func_find_paretePF("", num, ref frmMain.Pareti_PF);
                if (parete == null) return;
                // For a platform-frame wall, the wall becomes parete_PF_glob and its number is
                // stored in NumActiveUnione. The wall is checked and drawn on VD2 before its grid
                // is shown.
                parete_PF_glob = parete;
                frmMain.NumActiveUnione = num;
                verifica_geometria_parete_PF(parete, ref this.VD2, true);
                compila_PG1("paretePF", parete.numero, 0);
                return;
            }
        }

        private void but_PlatformFrame_01_Click(object sender, EventArgs e)
        {
            Control botao = (Control)sender;
            this.inserisci_nuova_unione(botao.Tag.ToString());
        }

        private void but_tipoNodo_cf01_Click(object sender, EventArgs e)
        {
            Control botao = (Control)sender;
            this.inserisci_nuova_unione(botao.Tag.ToString());
        }

        private void richiediAssistenzaRemotaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.remote_help("QS");
        }

        private void manualePDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void richiediUnaPresentazioeOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.remote_help("QJ");
        }

        private void gestioneBlocchiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Switching to block management sets the tree and toolbar to "blocchi". It also clears
            // both drawings, the report text and the grid.
            compila_TV("blocchi");
            compila_msTV("blocchi", 0);
            clear_VD1();
            clear_VD2();
            this.RTB_report.Text = "";
            this.imposta_RTB("", "rtb", true);
            this.PG1.Categories.Clear();
        }

        private void nUOVONODOToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton3_Click_2(object sender, EventArgs e)
        {
        }

        private void toolStripButton5_Click_1(object sender, EventArgs e)
        {
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton14_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton20_Click(object sender, EventArgs e)
        {
        }
        #endregion
        private void toolstrip_Unioni_base_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only items with a Tag insert a joint. Any exception raised while inserting is
            // discarded, so a failure leaves no message.
            try
            {
                if (e.ClickedItem.Tag != null && e.ClickedItem.Tag != "")
                    inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
            }
            catch { }

        }

        private void demoImportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the "import_da_dxf" strip command, which passes the project's floor-plan DXF
            // path, this menu entry passes an empty path.
            this.Importa_struttura_PF_da_DXF("");
        }
    }
}
