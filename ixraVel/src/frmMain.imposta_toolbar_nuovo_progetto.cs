/*
 * Sets up the main form's toolbars and menus for its two working modes, "struttura_PF" and "nodi",
 * and for the current selection, starts a new project, and draws a single joint in the VD2 view.
 * The mode string drives the flow. nuovo_progetto clears both views, offers to save, reloads the
 * config, stores the mode in Glob_mode and then calls imposta_toolbar with it. imposta_toolbar_PF
 * and imposta_menu_VD adjust buttons and context menus for whatever the user selected, writing
 * action strings into Tag properties. disegna_unione clears VD2 through clear_VD2, draws every
 * existing element of the joint, applies the joint's transformations to all entities, then draws
 * the 2D view and exports a bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Shows or hides toolbars and menu items for the given mode. Only "struttura_PF" and
        /// "nodi" have branches; any other value only hides the import tools menu, moves the top
        /// strip to the origin and refreshes the XLAM import menu. coordX and coordY track where
        /// the next toolbar is placed from the left.
        /// </summary>
        private void imposta_toolbar(string mode)
        {
            int coordX = 0;
            int coordY = 0;
            toolStripTop.Location = new Point(0, 0);
            // Hidden by default in every mode; the platform/frame branch shows it again only when
            // the structure is of type 2.
            this.kipToolsToolStripMenuItem.Visible = false;
            //struttura platform/frame
            if (mode == "struttura_PF")
            {
                // Any exception while setting this mode shows an error box and skips the rest of
                // this branch, leaving the controls as far as they got.
                try
                {
                    this.toolStrip_unioni_new.Visible = false;

                    this.tstop_VD1_strutturaPF.Visible = true;
                    this.tstop_VD1_unioni.Visible = false;

                    this.toolstrip_Unioni_base_tools.Visible = false;
                    this.toolStrip_Unioni_CP.Visible = false;
                    this.toolStrip_unioni_varie.Visible = false;

                    this.tsVD1_cbo_piano.Visible = true;

                    this.toolstrip_struttura_platformframe.Visible = true;
                    // Image slots in imageList32 used here: 2 is the save-file icon, 0 the
                    // auto-save-on icon and 1 the auto-save-off icon.
                    this.tsbPF_savefile.Image = this.imageList32.Images[2];
                    // The text and image show the current auto-save state, while Tag names the
                    // action a click should take. With SaveAuto true, the button reads "Salva Auto
                    // ON" and carries "save_auto_off", so a click would turn it off.
                    if (Progetto.settings.SaveAuto)
                    {
                        this.tsbPF_save_ONOFF.Text = "Salva Auto ON";
                        this.tsbPF_save_ONOFF.Tag = "save_auto_off";
                        this.tsbPF_save_ONOFF.Image = this.imageList32.Images[0];
                        this.tsbPF_save_ONOFF.ToolTipText = "Salvataggio automatico del progetto attivo : DISATTIVA";
                    }
                    else
                    {
                        this.tsbPF_save_ONOFF.Text = "Salva Auto OFF";
                        this.tsbPF_save_ONOFF.Tag = "save_auto_on";
                        this.tsbPF_save_ONOFF.Image = this.imageList32.Images[1];
                        this.tsbPF_save_ONOFF.ToolTipText = "Salvataggio automatico del progetto non attivo : ATTIVA";
                    }

                    // The auto-save button, save-file button and joint report button end hidden in
                    // this mode even though they were set up just above.
                    this.tsbPF_save_ONOFF.Visible = false;
                    this.tsbPF_savefile.Visible = false;
                    this.tsbPrintRelUnione.Visible = false;
                    // The platform/frame strip goes at the current origin, and coordX moves to its
                    // right edge. Example: a strip 420 wide at X 0 leaves coordX at 420.
                    this.toolstrip_struttura_platformframe.Location = new Point(coordX, coordY);
                    coordX = this.toolstrip_struttura_platformframe.Location.X + this.toolstrip_struttura_platformframe.Width;



                    // This later assignment wins over the one made above, so the floor combo is
                    // hidden in this mode.
                    this.tsVD1_cbo_piano.Visible = false;

                    this.tstop_VD1_strutturaPF.Visible = true;
                    this.chkTabConn.Visible = false;
                    this.tstop_VD1_unioni.Visible = false;
                    this.calcolaToolStripMenuItem.Visible = true;

                    this.tsbleft_showCarichiPF.Visible = true;
                    this.tsbClipXY_OFF.Visible = true;
                    this.tsbClipXY_ON.Visible = true;


                    this.visulRisultatiToolStripMenuItem.Visible = true;
                    this.tavoleEsecutiviToolStripMenuItem.Visible = true;
                    this.visualizzaToolStripMenuItem.Visible = true;
                    this.verificaToolStripMenuItem.Visible = false;
                    this.reportVerificheToolStripMenuItem.Visible = true;
                    this.relazioneDiCalcoloToolStripMenuItem.Visible = false;
                    this.tsbSierc.Visible = true;
                    this.docOpenGeniodocumentiSeparatiToolStripMenuItem.Visible = true;

                    this.giudizioMotivatoRisultatiDellanalisiToolStripMenuItem.Visible = true;
                    this.ImporttoolStripMenuItem.Visible = false;

                    // The same print menu item is reused in both modes; only its label changes
                    // ("pareti" here, "unioni" in joint mode).
                    this.StampaDisegniSingolitsm.Text = "Stampa esecutivi pareti";
                    this.dxf_piantafili_tsm.Visible = true;
                    this.dxf_piantepiani_tsm.Visible = true;
                    this.dxf_nodi_singoli_tsm.Visible = false;
                    this.stampa_computo_tsm.Visible = true;
                    this.toolStripSeparator42.Visible = true;
                    this.stampa_computo_tsm.Enabled = true;

                    // For a structure of type 2, the import tools menu is shown as "Importa Dati".
                    // All of its dropdown items are hidden first, and then only the three XLAM
                    // import entries are made visible again.
                    if (this.struttura_platformframe.tipo == 2)
                    {
                        this.kipToolsToolStripMenuItem.Visible = true;
                        this.kipToolsToolStripMenuItem.Text = "Importa Dati";

                        try
                        {
                            // Each item is hidden on its own inside its own try, so one failure
                            // does not stop the rest of the loop.
                            foreach (ToolStripMenuItem itemROOT in this.kipToolsToolStripMenuItem.DropDownItems)
                            {
                                try
                                {
                                    itemROOT.Visible = false;
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch
                        {
                        }
                        this.ImportaParetiXLAMDaCDSToolStripMenuItem.Visible = true;
                        this.rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Visible = true;
                        this.reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Visible = true;
                    }
                    this.colormap_DropDownVD2.Visible = false;
                    this.cmbColormapVD2.Visible = true;
                    // Resets the colour map combo to its first entry every time this mode is
                    // applied.
                    this.cmbColormapVD2.SelectedIndex = 0;
                }
                catch (Exception ec)
                {
                    MessageBox.Show("Errore in fase di impostazione della toolbar.", "impostazione menu", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            //nodi
            if (mode == "nodi")
            {
                // Chooses a button width from the primary monitor width. Screens narrower than
                // 1600 get 300 instead of 600: a 1366-wide screen gives 300, a 1920-wide screen
                // keeps 600, and a reported width of 0 keeps 600.
                Size sizeMonitor = SystemInformation.PrimaryMonitorSize;

                int shortButton = 600;
                int shortListin = 100;
                bool autoSize = true;
                if (sizeMonitor.Width > 0)
                {
                    if (sizeMonitor.Width < 1600)
                    {
                        shortButton = 300;
                    }
                }
                Size bOut = new Size(shortButton, 0);
                Size LOut = new Size(shortListin, 0);



                this.tstop_VD1_strutturaPF.Visible = false;
                this.tstop_VD1_unioni.Visible = true;

                this.toolstrip_Unioni_base_tools.Visible = false;
                this.toolStrip_Unioni_CP.Visible = false;
                this.toolStrip_unioni_varie.Visible = false;

                this.toolStrip_unioni_new.Visible = true;
                this.tsbPrintRelUnione.Visible = true;

                this.colormap_DropDownVD2.Visible = false;
                this.cmbColormapVD2.Visible = false;


                // All three joint sub-toolbars get AutoSize set to true even though they are
                // hidden just above.
                this.toolstrip_Unioni_base_tools.AutoSize = autoSize;
                this.toolStrip_Unioni_CP.AutoSize = autoSize;
                this.toolStrip_unioni_varie.AutoSize = autoSize;
                this.reportVerificheToolStripMenuItem.Visible = false;

                this.relazioneDiCalcoloToolStripMenuItem.Visible = true;
                this.tsbSierc.Visible = false;

                this.docOpenGeniodocumentiSeparatiToolStripMenuItem.Visible = false;
                this.giudizioMotivatoRisultatiDellanalisiToolStripMenuItem.Visible = false;

                this.tsVD1_cbo_piano.Visible = false;
                this.toolstrip_struttura_platformframe.Visible = false;
                this.tsbPrintRelUnione.Visible = true;
                this.ImporttoolStripMenuItem.Visible = true;

                // The joint toolbar is docked left and placed at coordX, coordY. These are still
                // 0,0 here, because the platform/frame branch that moves coordX does not run in
                // this mode.
                this.toolStrip_unioni_new.Dock = DockStyle.Left;
                this.toolStrip_unioni_new.Location = new Point(coordX, coordY);


                this.tsVD1_cbo_piano.Visible = false;

                this.tstop_VD1_strutturaPF.Visible = false;
                this.tstop_VD1_unioni.Visible = true;
                this.chkTabConn.Visible = true;
                this.calcolaToolStripMenuItem.Visible = false;

                this.tsbleft_showCarichiPF.Visible = false;
                this.tsbClipXY_OFF.Visible = false;
                this.tsbClipXY_ON.Visible = false;

                this.visulRisultatiToolStripMenuItem.Visible = false;
                this.tavoleEsecutiviToolStripMenuItem.Visible = true;
                this.visualizzaToolStripMenuItem.Visible = false;
                // With VerAuto on, the verify item is visible but disabled and labelled as
                // automatic. With it off, the item is hidden, even though it is given its manual
                // label and enabled.
                this.verificaToolStripMenuItem.Visible = Progetto.settings.VerAuto;
                if (Progetto.settings.VerAuto)
                {
                    this.verificaToolStripMenuItem.Text = "Verifica (autom.)";
                    this.verificaToolStripMenuItem.Enabled = false;
                }
                else
                {
                    this.verificaToolStripMenuItem.Text = "Verifica unione";
                    this.verificaToolStripMenuItem.Enabled = true;
                }

                this.StampaDisegniSingolitsm.Text = "Stampa esecutivi unioni";
                this.dxf_piantafili_tsm.Visible = false;
                this.dxf_piantepiani_tsm.Visible = false;
                this.dxf_nodi_singoli_tsm.Visible = true;
                this.stampa_computo_tsm.Visible = false;
                this.toolStripSeparator42.Visible = false;
            }
            // Runs after either branch, and also for unknown modes, so the XLAM import menu is
            // always brought up to date.
            this.imposta_menu_importa_Xlam();
        }
        /// <summary>
        /// Sets the drawing-view context menu. Both items are hidden first, so any mode other than
        /// "piano" or "piani" leaves only the empty context menu visible. menuVD1's Tag encodes the
        /// action and floor number: mode "piano" with num 4 gives "deletepiano-4", and mode "piani"
        /// always gives "addpiano-0". menuVD2 is never shown by this method.
        /// </summary>
        private void imposta_menu_VD(string mode, int num)
        {
            this.menuVD1.Visible = false;
            this.menuVD2.Visible = false;
            this.contextMenuVD.Visible = true;
            if (mode == "piano")
            {
                this.menuVD1.Visible = true;
                this.menuVD1.Tag = "deletepiano-" + num.ToString();

            }
            if (mode == "piani")
            {
                this.menuVD1.Visible = true;
                this.menuVD1.Tag = "addpiano-0";
            }

        }
        /// <summary>
        /// Sets the platform/frame toolbar for the selected object type (mode) and its number (num,
        /// where 0 or less means no specific object). Buttons are first set to a base state, then
        /// adjusted by structure type, and finally by the selection.
        /// </summary>
        private void imposta_toolbar_PF(string mode, int num)
        {
            // The test button is only turned on here in test mode. Outside test mode this method
            // leaves it as it was.
            if (this.modeTest)
            {
                this.tsbTestPF.Visible = true;
            }
            this.tsbPF_quotalineare.Visible = true;
            this.tsbPF_dxf.Visible = true;
            this.tsbPF_invertiPF.Visible = false;
            this.tsbPF_megaparete.Visible = false;


            this.tsbPF_aperture.Visible = false;
            this.tsbPF_delete.Visible = false;
            this.tsbPF_add.Visible = false;
            this.tsbbomb.Visible = false;
            this.tsbPF_showCarichi.Visible = false;
            this.tsbPF_disegna_paretePF_sup.Visible = false;

            this.tsb_PF_unisci_vert.Visible = false;
            // A null structure counts as "not type 2". Type 2 shows vertical join and hides
            // horizontal join, floor deletion and the four buttons below; every other type does
            // the reverse.
            if (this.struttura_platformframe != null && this.struttura_platformframe.tipo == 2)
            {
                this.tsb_PF_unisci_vert.Visible = true;
            }
            this.tsb_PF_unisci_orizz.Visible = true;
            if (this.struttura_platformframe != null && this.struttura_platformframe.tipo == 2)
            {
                this.tsb_PF_unisci_orizz.Visible = false;
            }
            this.tsb_delete_solai.Visible = true;
            if (this.struttura_platformframe != null && this.struttura_platformframe.tipo == 2)
            {
                this.tsb_delete_solai.Visible = false;
            }

            this.toolStripButton23.Visible = true;              //unisci orizz
            this.toolStripButton27.Visible = true;              //solai su tutti piani
            this.toolStripButton28.Visible = true;              //elimina solai
            this.tsbVentoAutom.Visible = true;                  //calcolo pressione vento
            this.toolStripButton28.Visible = true;
            if (this.struttura_platformframe != null && this.struttura_platformframe.tipo == 2)
            {
                this.toolStripButton23.Visible = false;             //unisci orizz
                this.toolStripButton27.Visible = false;             //solai su tutti piani
                this.toolStripButton28.Visible = false;             //elimina solai
                this.tsbVentoAutom.Visible = false;                 //calcolo pressione vento
                this.toolStripButton28.Visible = false;
            }

            this.tsbPrintRelUnione.Visible = false;

            //toolbar comune
            if (!this.modeTest)
            {
                this.tsbPF_megaparete.Visible = false;
            }

            //in base alla selezione
            if (mode == "paretePF" || mode == "pareti")
            {
                // Adding, load display and wall-specific actions appear only when the global mode
                // is platform/frame. For a type 2 structure, the add button stays visible but is
                // disabled.
                if (this.Glob_mode == "struttura_PF")
                {
                    this.tsbPF_add.Visible = true;
                    this.tsbPF_add.Tag = "paretePF|add";
                    this.tsbPF_add.Enabled = true;
                    this.tsbPF_add.ToolTipText = "aggiungi una nuova parete";

                    if (this.struttura_platformframe.tipo == 2)
                    {
                        this.tsbPF_add.Enabled = false;

                    }

                    this.tsbPF_showCarichi.Visible = true;
                    if (this.struttura_platformframe != null && this.Glob_mode == "struttura_PF")
                    {

                        this.tsbPF_disegna_paretePF_sup.Visible = true;
                    }
                    // The Tags carry the object number for the action. For num 7 they become
                    // "paretePF|delete-7", "paretePF|addapertura-7" and "paretePF|explode-7".
                    if (num > 0)
                    {
                        this.tsbPF_delete.Visible = true;
                        this.tsbPF_delete.Tag = "paretePF|delete-" + num.ToString();
                        this.tsbPF_delete.ToolTipText = "elimina parete";

                        this.tsbPF_aperture.Visible = true;
                        this.tsbPF_aperture.Tag = "paretePF|addapertura-" + num.ToString();
                        this.tsbPF_aperture.ToolTipText = "aggiungi aperture";

                        this.tsbbomb.Visible = true;
                        this.tsbbomb.Tag = "paretePF|explode-" + num.ToString();
                        this.tsbbomb.ToolTipText = "esplodi parete in corrispondenza di fili interni o pareti sovrapposte";
                    }
                    // Inverting is offered only for a single wall ("paretePF"), not for the wall
                    // list ("pareti").
                    if (mode == "paretePF")
                    {
                        this.tsbPF_invertiPF.Visible = true;
                        this.tsbPF_invertiPF.Tag = "paretePF|inverti";
                    }
                }
            }
            // This runs for every mode and overwrites any add Tag set above. For mode "pareti" the
            // Tag set earlier as "paretePF|add" becomes "pareti|add".
            this.tsbPF_add.Tag = mode + "|add";
            // Shows delete for any selected object with a positive number, whatever the mode.
            // Example: mode "piano" with num 3 gives Tag "piano|delete-3" and tooltip "elimina
            // piano".
            if (num > 0)
            {
                this.tsbPF_delete.Visible = true;
                this.tsbPF_delete.Tag = mode + "|delete-" + num.ToString();
                this.tsbPF_delete.ToolTipText = "elimina " + mode;
            }
        }
        /// <summary>
        /// Starts a new project in the given mode. It clears both drawing views and the report
        /// panes, offers to save the current work, saves and reloads the config, resets the global
        /// objects, and rebuilds the toolbar, layers, tree and property grid. It ends by writing a
        /// set of hints into the report browser.
        /// </summary>
        private void nuovo_progetto(string mode)
        {
            this.clear_VD1();
            this.clear_VD2();

            // VD1 is reset to a top view in wireframe before anything else, so this happens even
            // if the user cancels below.
            this.VD1.CommandAction.View3D("VTOP");
            this.VD1.CommandAction.View3D("WIRE");

            this.RTB_report.Text = "";
            this.RTB_verifica.Text = "";
            this.WBVerifiche.Navigate("about:blank");
            this.WBcontrolli.Navigate("about:blank");
            

            // The save prompt uses the old Glob_mode, before it is replaced by the new mode. In
            // demo mode (demo not 0) there is no prompt and the lists are not cleared at this
            // point.
            if (Glob_mode == "nodi" && Progetto.demo == 0)
            {
                // The prompt appears only if there is something to lose. Yes saves and updates the
                // recent-files list, No discards, and Cancel returns, leaving the cleared views
                // but keeping the project data.
                if (unioni.Count > 0 || capriate.Count > 0)
                {
                    DialogResult answ = MessageBox.Show("Vuoi salvare il progetto attuale?", "salva", MessageBoxButtons.YesNoCancel);
                    if (answ == DialogResult.Yes)
                    {
                        this.Salva_progetto();
                        this.file_leggi_config_update_recenti();
                    }
                    if (answ == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                unioni.Clear();
                aste_legno.Clear();
                capriate.Clear();

                // Marks the tree view as being in joint mode after the joint data is cleared.
                this.TV1.Tag = "nodi";
            }
            if (Glob_mode == "struttura_PF" && Progetto.demo == 0)
            {
                // In platform/frame mode, an existing structure object also counts as unsaved
                // work, not only joints.
                if (unioni.Count > 0 || this.struttura_platformframe != null)
                {
                    DialogResult answ = MessageBox.Show("Vuoi salvare il progetto attuale?", "salva", MessageBoxButtons.YesNoCancel);
                    if (answ == DialogResult.Yes)
                    {
                        this.Salva_progetto();
                        this.file_leggi_config_update_recenti();
                    }
                    if (answ == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                unioni.Clear();
                aste_legno.Clear();
                capriate.Clear();
            }


            // The config is written out (except in demo mode) before it is read back, so settings
            // changed in the old session carry over into the new one.
            if (Progetto.demo == 0)
            {
                this.file_salva_config(false);
            }
            this.file_leggi_config();
            this.inizializza_delete_file_dati("");

            // Glob_mode must be set before imposta_toolbar, which receives it and whose branches
            // decide what is visible.
            this.Glob_mode = mode;
            this.parete_PF_glob = null;
            this.UnioneGlob = new clUnione();
            this.UnioneGlob = null;

            // Clears the platform/frame structure and the list of walls before
            // inizializza_progetto sets up the new project.
            this.struttura_platformframe = null;
            Pareti_PF.Clear();


            this.inizializza_progetto();
            this.file_config_leggi_setting_dxf();

            this.imposta_toolbar(this.Glob_mode);
            this.imposta_layers_default(ref this.VD1);
            this.imposta_layers_default(ref this.VD2);
            this.imposta_DimStyle(ref this.VD1);

            // Fills the tree and the property grid with the project data page. PG1's Tag
            // "progetto-0-0" marks what the grid is showing, and other methods test this Tag.
            this.compila_TV("dati progetto");
            this.PG1.Tag = "progetto-0-0";
            this.compila_PG1("dati progetto", 1, 0);


            //messaggi
            string messaggio = "";
            // The hints are collected as entries under a "messaggi" root in an XML document, which
            // show_report_WB then turns into the HTML report.
            XmlDocument xmlMsg = new XmlDocument();
            XmlNode xmlROOTMsg = xmlMsg.CreateElement("messaggi");
            xmlMsg.AppendChild(xmlROOTMsg);

            messaggio = "INSTALLAZIONE:\n una non corretta installazione del software può comportare dei malfunzionamenti.";
            clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, "", "SUGGERIMENTI", "SUGGERIMENTI", "", true);
            clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, messaggio, "SUGGERIMENTI", "SUGGERIMENTI", "", true);
            messaggio = "In caso di anomalie prova a installare nuovamente seguendo la procedura indicata:\n";
            messaggio += "-   file di installazione -> tasto destro -> proprietà ->  'Annulla blocco' (se presente) -> 'applica'\n";
            messaggio += "-   file di installazione -> tasto destro -> proprietà ->  esegui come amministratore\n";
            clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, messaggio, "SUGGERIMENTI", "SUGGERIMENTI", "", false);

            messaggio = "-------------------------------------------------";
            clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, messaggio, "SUGGERIMENTI", "SUGGERIMENTI", "", false);

            this.show_help("help_default");

            //salva auto
            if (Progetto.settings.SaveAuto)
            {
                xmlMsg.AppendChild(xmlROOTMsg);
                // The step message is added only when saving is set to run less often than every
                // change. A step of 5 gives "...ogni 5 modifiche dei dati."
                if (Progetto.settings.SaveAutoStep > 1)
                {
                    messaggio = "Salvataggio automatico è attivo e impostato per esecuzione ogni " + Progetto.settings.SaveAutoStep.ToString() + " modifiche dei dati.\n";
                    messaggio += "E' possibile variare lo step di salvataggio dai dati progetto";
                    clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, "", "SUGGERIMENTI", "SUGGERIMENTI", "", true);
                    clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, messaggio, "SUGGERIMENTI", "SUGGERIMENTI", "", true);
                }
                messaggio = "Per rendere più veloci le procedure di input e verifica puoi disattivare il SALVATAGGIO AUTOMATICO";
                clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, "", "SUGGERIMENTI", "SUGGERIMENTI", "", true);
                clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, messaggio, "SUGGERIMENTI", "SUGGERIMENTI", "", false);

                messaggio = "Procedura:\n - dalla toolbar della maschera input dati (in alto a destra) -> Salva Auto ON (per disattivare il salvataggio automatico)\n";
                messaggio += "- dal menu ad albero (destra) -> dati progetto -> Salva. auto = NO";
                clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, messaggio, "SUGGERIMENTI", "SUGGERIMENTI", "", false);
            }
            else
            {
                xmlMsg.AppendChild(xmlROOTMsg);
                messaggio = "il SALVATAGGIO AUTOMATICO dei dati è DISATTIVATO";
                clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, "", "SUGGERIMENTI", "SUGGERIMENTI", "", true);
                clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, messaggio, "SUGGERIMENTI", "SUGGERIMENTI", "", false);

                messaggio = "Per attivarlo:\n - dalla toolbar della maschera input dati (in alto a destra) -> Salva Auto OFF (per attivare il salvataggio automatico)\n";
                messaggio += "- dal menu ad albero (destra) -> dati progetto -> Salva. auto = SI";
                clFunctionsGen.xml_add_msg_marked(xmlROOTMsg, messaggio, "SUGGERIMENTI", "SUGGERIMENTI", "", false);

                this.show_report_WB(ref xmlROOTMsg, true, ref this.RTB_verifica, "");
            }
            //elabora report xml riporta output Html in WaitingBrower
            this.show_report_WB(ref xmlROOTMsg, true, ref this.RTB_verifica, "");
        }
        /// <summary>
        /// Changes VD1's view only when the requested view and the current one differ in kind.
        /// "VTOP" switches only if the document is currently "vdc_3D", and any other non-empty view
        /// switches only if it is not. For example, asking for "VTOP" while already in a top view
        /// leaves the view alone. A non-empty render_mode is always applied, and the control is
        /// always refreshed.
        /// </summary>
        public void VD1_imposta_vista(string view_mode, string render_mode, bool baxis)
        {
            bool vistaModificata = false;
            string view3DCorrente = this.VD1.ActiveDocument.View3DMode.ToString();
            if (view_mode == "VTOP" && view3DCorrente == "vdc_3D")
            {
                if (view_mode != "")
                {
                    vistaModificata = true;
                }
            }
            if (view_mode != "VTOP" && view3DCorrente != "vdc_3D")
            {
                if (view_mode != "")
                {
                    vistaModificata = true;
                }
            }

            if (vistaModificata)
            {
                this.VD1.CommandAction.View3D(view_mode);
            }
            if (render_mode != "")
            {
                this.VD1.CommandAction.View3D(render_mode);
            }

            this.VD1.Refresh();
        }
        /// <summary>
        /// Empties VD1: it hides pictureBox1, erases all entities and removes every block except
        /// the two dimension blocks "VDDIM_DEFAULT" and "VDDIM_NONE" and any block whose name
        /// starts with "libblk_" in any letter case, so these are kept across redraws.
        /// </summary>
        public void clear_VD1()
        {
            this.pictureBox1.Visible = false;

            this.VD1.ActiveDocument.Entities.EraseAll();
            this.VD1.Tag = "";
            foreach (VDProLib5.vdBlock block in VD1.ActiveDocument.Blocks)
            {
                if (block.Name != "VDDIM_DEFAULT" && block.Name != "VDDIM_NONE")
                {
                    if (!block.Name.ToLower().StartsWith("libblk_"))
                    {
                        block.Erase();
                    }
                }
            }
            this.VD1.Redraw();
            // VD1.Tag has just been set to "" a few lines above, so the layer and dimension-style
            // reset below does not run on this path.
            if (this.VD1.Tag != null && this.VD1.Tag.ToString() == "reset_layers")
            {
                this.imposta_layers_default(ref this.VD1);
                this.VD1.Tag = "";
                this.imposta_DimStyle(ref this.VD1);
            }
        }
        /// <summary>
        /// Empties VD2 the same way as clear_VD1 but keeps VD2.Tag. If a caller has set the Tag to
        /// "reset_layers", the default layers and dimension style are restored and the Tag is
        /// cleared.
        /// </summary>
        public void clear_VD2()
        {
            this.VD2.ActiveDocument.Entities.EraseAll();
            foreach (VDProLib5.vdBlock block in VD2.ActiveDocument.Blocks)
            {
                if (block.Name != "VDDIM_DEFAULT" && block.Name != "VDDIM_NONE")
                {
                    if (!block.Name.ToLower().StartsWith("libblk_"))
                    {
                        block.Erase();
                    }
                }
            }
            this.VD_redraw(ref this.VD2);
            if (this.VD2.Tag != null && this.VD2.Tag.ToString() == "reset_layers")
            {
                this.imposta_layers_default(ref this.VD2);
                this.VD2.Tag = "";
                this.imposta_DimStyle(ref this.VD2);
            }
        }
        /// <summary>
        /// Draws one joint in VD2; a null argument falls back to UnioneGlob, and nothing is drawn
        /// if both are null. Each element type is drawn only when its esiste flag is 1, and each
        /// drawing call has its own try, so a failing element shows a message box and the rest
        /// still draw. An error outside those blocks is swallowed, and drawing stops at that point.
        /// </summary>
        private void disegna_unione(clUnione unione)
        {
            if (unione == null)
            {
                unione = this.UnioneGlob;
            }
            if (unione == null)
            {
                return;
            }
            // Setting the Tag to "unione" before clear_VD2 means the "reset_layers" branch there
            // does not run for joint drawing.
            this.VD2.Tag = "unione";
            // Not used further here.
            bool disegna2D = this.but_2D.Checked;
            this.clear_VD2();

            //trasformazione
            VDProLib5.vdmatrix matrixTra = null;
            // A missing transformation list is replaced by an empty one, so the joint object
            // itself is changed and the count check below works.
            if (unione.Transformations == null)
            {
                unione.Transformations = new List<double[]>();
            }
            // Builds one combined matrix from the list in order, so the order of entries matters.
            // Each entry is {code, values}: codes 0, 1 and 2 rotate about X, Y and Z by value[1],
            // and code 3 translates by (value[1], value[2], value[3]). A translation entry must
            // have exactly 4 elements; {3, 10, 0} is skipped. Null entries and entries shorter
            // than 2 are ignored.
            if (unione.Transformations.Count > 0)
            {
                matrixTra = (VDProLib5.vdmatrix)VD2.CreateInstance(VDProLib5.VdConstObjectType.vdMatrix);
                matrixTra.Init();
                foreach (double[] traf in unione.Transformations)
                {
                    //0 ruota su asse x
                    //1 ruota su asse y
                    //2 ruota su asse Z
                    //3 trasla
                    if (traf != null)
                    {
                        if (traf.Length >= 2)
                        {
                            if (traf[0] == 0)
                            {
                                matrixTra.RotateX(traf[1]);
                            }
                            if (traf[0] == 1)
                            {
                                matrixTra.RotateY(traf[1]);
                            }
                            if (traf[0] == 2)
                            {
                                matrixTra.RotateZ(traf[1]);
                            }
                            if (traf[0] == 3)
                            {
                                if (traf.Length == 4)
                                {
                                    matrixTra.Translate(traf[1], traf[2], traf[3]);
                                }
                            }
                        }
                    }
                }
            }

            try
            {
                //testa la geometria
                this.verifica_geometria_unione(unione, ref this.VD2);

                //codice blocco per il geometryTag
                foreach (clBloccoPiastre blpia in unione.blocchiPiastre)
                {
                    blpia.codeblk = "U" + unione.numero.ToString();
                    foreach (clPiastra ps in blpia.piastre)
                    {
                        ps.codeblk = blpia.codeblk;
                    }
                }
                foreach (clPiastra ps in unione.piastre)
                {
                    ps.codeblk = "U" + unione.numero.ToString();
                }


                foreach (clTrave trave in unione.travi)
                {
                    if (trave.esiste == 1)
                    {
                        try
                        {
                            this.disegna_trave(trave, ref this.VD2);
                        }
                        catch (Exception ec)
                        {
                            MessageBox.Show("Errore in fase di disegno della trave " + trave.numero.ToString() + "\n" + ec.Message);
                        }
                    }
                }
                //diagramma singolo se selezionato
                if (this.tsb_carichiTrave_OnOff.Checked && this.PG1.Tag != null && this.PG1.Tag.ToString().StartsWith("carichitrave|"))
                {
                    string[] tag = this.PG1.Tag.ToString().Split(new char[] { '|' });
                    if (tag.Length > 3)
                    {
                        int idUnione = clFunctionsGen.func_converti_string_to_int(tag[2]);
                        int idTrave = clFunctionsGen.func_converti_string_to_int(tag[3]);
                        clTrave travelegno = clFunctionsGen.func_Find_trave_legno("", idUnione, ref unione.travi);
                        if (travelegno != null)
                        {
                            if (travelegno.esiste == 1)
                            {
                                clFunctionDisegna.disegna_Sollecitazioni_Trave(ref travelegno, idTrave, -1, ref this.VD2, this.Glob_mode, 0, null);
                            }
                        }
                    }
                }
                foreach (clTrave trave in unione.travi_extra)
                {
                    if (trave.esiste == 1)
                    {
                        try
                        {
                            this.disegna_trave(trave, ref this.VD2);
                        }
                        catch (Exception ec)
                        {
                            MessageBox.Show("Errore in fase di disegno della trave " + trave.numero.ToString() + "\n" + ec.Message);
                        }
                    }
                }
                foreach (clBloccoPiastre blocco in unione.blocchiPiastre)
                {
                    if (blocco.esiste == 1)
                    {
                        try
                        {
                            this.disegna_bloccoPiastre(blocco, ref this.VD2, blocco.codeblk);
                        }
                        catch (Exception ec)
                        {
                            MessageBox.Show("Errore in fase di disegno del blocco piastre " + blocco.numero.ToString() + "\n" + ec.Message);
                        }
                    }
                }
                foreach (clBloccoAncoraggio ancor in unione.BlocchiAncoraggio)
                {
                    if (ancor.esiste == 1)
                    {
                        try
                        {
                            this.disegna_ancoraggio_3D(ancor, ref this.VD2);
                        }
                        catch (Exception ec)
                        {
                            MessageBox.Show("Errore in fase di disegno dell'ancoraggio " + ancor.numero.ToString() + "\n" + ec.Message);
                        }
                    }
                }
                foreach (clScarpa scarpa in unione.scarpe)
                {
                    if (scarpa.esiste == 1)
                    {
                        try
                        {
                            this.disegna_scarpa_Blk3D(scarpa, ref this.VD2);
                            if (scarpa.ancoraggio.esiste == 1)
                            {
                                try
                                {
                                    this.disegna_ancoraggio_3D(scarpa.ancoraggio, ref this.VD2);
                                }
                                catch (Exception ec)
                                {
                                    MessageBox.Show("Errore in fase di disegno dell'ancoraggio " + scarpa.ancoraggio.numero.ToString() + "\n" + ec.Message);
                                }
                            }
                        }
                        catch (Exception ec)
                        {
                            MessageBox.Show("Errore in fase di disegno della scarpa " + scarpa.numero.ToString() + "\n" + ec.Message);
                        }
                    }
                }
                foreach (clSherpa sherpa in unione.sherpas)
                {
                    if (sherpa.esiste == 1)
                    {
                        try
                        {
                            this.disegna_sherpa_Blk3D(sherpa, ref this.VD2);
                        }
                        catch (Exception ec)
                        {
                            MessageBox.Show("Errore in fase di disegno della connessione sherpa " + sherpa.numero.ToString() + "\n" + ec.Message);
                        }
                    }
                }
                foreach (clPiastra piastra in unione.piastre)
                {
                    if (piastra.esiste == 1)
                    {
                        try
                        {
                            this.disegna_piastra(piastra, ref this.VD2);
                        }
                        catch (Exception ec)
                        {
                            MessageBox.Show("Errore in fase di disegno della piastra " + piastra.numero.ToString() + "\n" + ec.Message);
                        }
                    }
                }
                foreach (clConnettore conn in unione.bulloni)
                {
                    // When this toggle is checked, the loop ends at once and no connectors are
                    // drawn in 3D. Otherwise only connectors flagged both existing and drawable in
                    // 3D are drawn.
                    if (this.tsb_bull_onoff3D.Checked)
                    {
                        break;
                    }
                    if (conn.esiste == 1 && conn.disegna_3D == 1)
                    {
                        try
                        {
                            this.disegna_connettore_3D(conn, ref this.VD2);
                        }
                        catch (Exception ec)
                        {
                            MessageBox.Show("Errore in fase di disegno del connettore " + conn.numero.ToString() + "\n" + ec.Message);
                        }
                    }
                }

                foreach (clAstaCA aCA in unione.asteCA)
                {
                    if (aCA.esiste == 1)
                    {
                        try
                        {
                            this.disegna_astaCA(aCA, ref this.VD2);
                        }
                        catch (Exception ec)
                        {
                            MessageBox.Show("Errore in fase di disegno dell'asta " + aCA.numero.ToString() + "\n" + ec.Message);
                        }
                    }
                }
                foreach (clAstaAcciaio asta in unione.aste_acciaio)
                {
                    if (asta != null)
                    {
                        if (asta.esiste != 0)
                        {
                            if (asta.esiste == 1)
                            {
                                try
                                {
                                    this.disegna_astaAcciaio(asta, ref this.VD2);
                                }
                                catch (Exception ec)
                                {
                                    MessageBox.Show("Errore in fase di disegno dell'asta " + asta.numero.ToString() + "\n" + ec.Message);
                                }
                            }
                        }
                    }
                }
                // Generic members also need their disegna flag to be non-zero before they are
                // drawn.
                foreach (clAstaGen aGen in unione.aste_gen)
                {
                    if (aGen != null)
                    {
                        if (aGen.esiste != 0)
                        {
                            if (aGen.disegna != 0)
                            {
                                if (aGen.esiste == 1)
                                {
                                    try
                                    {
                                        this.disegna_astaGen(aGen, ref this.VD2);
                                    }
                                    catch (Exception ec)
                                    {
                                        MessageBox.Show("Errore in fase di disegno dell'asta " + aGen.numero.ToString() + "\n" + ec.Message);
                                    }
                                }
                            }
                        }
                    }
                }

                // The transformation is applied after everything has been drawn, to every entity
                // in VD2, including the load diagram.
                if (matrixTra != null)
                {
                    foreach (VDProLib5.vdFigure ent in this.VD2.ActiveDocument.Entities)
                    {
                        ent.Transformby(matrixTra);
                    }
                }


                //vista 3D finale
                if (this.Vis3D != "VROT" && this.Vis3D != "")
                {
                    try
                    {
                        if (this.Vis3D != "VROT" && this.Vis3D != "")
                        {
                            this.VD2.CommandAction.View3D(this.Vis3D);
                        }
                    }
                    catch
                    {
                    }
                }
                // The joint's own render mode, if set, overrides the global VisRender.
                string viewRender = this.VisRender;
                if (unione.default_Vis3D_render != "")
                {
                    viewRender = unione.default_Vis3D_render;
                }
                this.VD2.CommandAction.View3D(viewRender);
                this.layer_imposta("0");
                if (this.tsbVD2_showAxis.Checked)
                {
                    this.VD2.ShowWCSAxis = VDProLib5.VdConstUCSIcon.vdWcsIconAtOrigin;
                }
                else
                {
                    this.VD2.ShowWCSAxis = VDProLib5.VdConstUCSIcon.vdWcsIconHidden;
                }

                // When the property grid shows a beam stress page, drawing stops after the 3D
                // view. The 2D drawing, the zoom and the bitmap export are skipped.
                if (this.PG1.Tag.ToString().StartsWith("carsoltrave-"))
                {
                    return;
                }

                this.disegna_unione_2D(unione, false);
                if (this.chkRiquadroNodi.Checked)
                {
                    this.disegna_unione_2D_riquadro();
                }
                // Unless the no-zoom button is checked, VD1 is zoomed to its extents after the 2D
                // drawing.
                if (!this.tsbNoZoom2D_U.Checked)
                {
                    this.VD1.CommandAction.Zoom("E", null, null);
                }
                //salvataggio in bmp
                try
                {
                    // Saves VD2 as a bitmap named from the print setting and the joint number,
                    // then writes a 300x300 copy with "rid" inserted before the extension.
                    // Example: "nodo_12.bmp" also produces "nodo_12rid.bmp". Any error in the
                    // export or resize is ignored.
                    string nameFilebmp = StampaSetting_Gen.Nodo3D_name + "_" + unione.numero.ToString();
                    string file = this.salva_DWG("bmp", ref this.VD2, nameFilebmp, false, false, true, false);
                    try
                    {
                        string name = ".bmp";
                        this.ResizeImage(file, file.Replace(name, "rid" + name), 300, 300, true);
                        FileInfo fDim = new FileInfo(file);
                        long dim = fDim.Length / 1000;
                    }
                    catch
                    { }
                }
                catch
                { }
            }
            catch (Exception ec)
            { }
        }

    }
}
