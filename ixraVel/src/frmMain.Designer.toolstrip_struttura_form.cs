namespace ixraVel
{
    public partial class frmMain
    {
        /// <summary>
        /// EXTRA menu (rest), the structure, file and hidden joint toolbars, the context menu, image lists, background worker, the form itself and the closing layout calls.
        /// </summary>
        private void InitializeComponentPart7()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.mnu_extra_nodi.Name = "mnu_extra_nodi";
            this.mnu_extra_nodi.Text = "nodi";
            this.mnu_extra_nodi.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnu_extra_nodi_DropDownItemClicked);
            // 
            // tsmUnione3D
            // 
            this.tsmUnione3D.Image = global::ixraVel.Properties.Resources.u8vie_48;
            this.tsmUnione3D.Name = "tsmUnione3D";
            this.tsmUnione3D.Text = "unione 3D";
            // 
            // mnu_extra_travi
            // 
            this.mnu_extra_travi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.menuVerificaTraveAppoggi,
            this.toolStripMenuItem45,
            this.verificaTraviCurveToolStripMenuItem,
            this.verificaTraveASezioneVariabileToolStripMenuItem,
            this.verificaAlFUOCOTraviEColonneToolStripMenuItem});
            this.mnu_extra_travi.Image = global::ixraVel.Properties.Resources.trave_legno_01;
            this.mnu_extra_travi.Name = "mnu_extra_travi";
            this.mnu_extra_travi.Text = "travi";
            this.mnu_extra_travi.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnu_extra_travi_DropDownItemClicked);
            // 
            // menuVerificaTraveAppoggi
            // 
            this.menuVerificaTraveAppoggi.Name = "menuVerificaTraveAppoggi";
            this.menuVerificaTraveAppoggi.Text = "trave su appoggi o sospesa";
            this.menuVerificaTraveAppoggi.Click += new System.EventHandler(this.menuVerificaTraveAppoggi_Click);
            // 
            // toolStripMenuItem45
            // 
            this.toolStripMenuItem45.Name = "toolStripMenuItem45";
            this.toolStripMenuItem45.Text = "trave";
            this.toolStripMenuItem45.Click += new System.EventHandler(this.toolStripMenuItem45_Click);
            // 
            // verificaTraviCurveToolStripMenuItem
            // 
            this.verificaTraviCurveToolStripMenuItem.Name = "verificaTraviCurveToolStripMenuItem";
            this.verificaTraviCurveToolStripMenuItem.Text = "verifica travi curve";
            this.verificaTraviCurveToolStripMenuItem.Click += new System.EventHandler(this.verificaTraviCurveToolStripMenuItem_Click);
            // 
            // verificaTraveASezioneVariabileToolStripMenuItem
            // 
            this.verificaTraveASezioneVariabileToolStripMenuItem.Name = "verificaTraveASezioneVariabileToolStripMenuItem";
            this.verificaTraveASezioneVariabileToolStripMenuItem.Text = "verifica trave a sezione variabile";
            this.verificaTraveASezioneVariabileToolStripMenuItem.Click += new System.EventHandler(this.verificaTraveASezioneVariabileToolStripMenuItem_Click);
            // 
            // verificaAlFUOCOTraviEColonneToolStripMenuItem
            // 
            this.verificaAlFUOCOTraviEColonneToolStripMenuItem.Name = "verificaAlFUOCOTraviEColonneToolStripMenuItem";
            this.verificaAlFUOCOTraviEColonneToolStripMenuItem.Text = "verifica al FUOCO travi e colonne";
            // 
            // mnu_extra_fuoco
            // 
            this.mnu_extra_fuoco.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.calcoloEVerificaSezioneRidottaToolStripMenuItem});
            this.mnu_extra_fuoco.Image = global::ixraVel.Properties.Resources.fire_01;
            this.mnu_extra_fuoco.Name = "mnu_extra_fuoco";
            this.mnu_extra_fuoco.Text = "fuoco";
            this.mnu_extra_fuoco.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnu_extra_fuoco_DropDownItemClicked);
            // 
            // calcoloEVerificaSezioneRidottaToolStripMenuItem
            // 
            this.calcoloEVerificaSezioneRidottaToolStripMenuItem.Name = "calcoloEVerificaSezioneRidottaToolStripMenuItem";
            this.calcoloEVerificaSezioneRidottaToolStripMenuItem.Text = "calcolo e verifica sezione ridotta";
            // 
            // vERIFICASOLAIOXLAMToolStripMenuItem
            // 
            this.vERIFICASOLAIOXLAMToolStripMenuItem.Image = global::ixraVel.Properties.Resources.versolxlam48;
            this.vERIFICASOLAIOXLAMToolStripMenuItem.Name = "vERIFICASOLAIOXLAMToolStripMenuItem";
            this.vERIFICASOLAIOXLAMToolStripMenuItem.Text = "VERIFICA SOLAIO XLAM";
            this.vERIFICASOLAIOXLAMToolStripMenuItem.Click += new System.EventHandler(this.vERIFICASOLAIOXLAMToolStripMenuItem_Click);
            // 
            // sOLAIOLEGNOCAToolStripMenuItem
            // 
            this.sOLAIOLEGNOCAToolStripMenuItem.Image = global::ixraVel.Properties.Resources.solaio_100;
            this.sOLAIOLEGNOCAToolStripMenuItem.Name = "sOLAIOLEGNOCAToolStripMenuItem";
            this.sOLAIOLEGNOCAToolStripMenuItem.Text = "SOLAIO LEGNO - CA";
            this.sOLAIOLEGNOCAToolStripMenuItem.Click += new System.EventHandler(this.sOLAIOLEGNOCAToolStripMenuItem_Click);
            // 
            // mnuToolVari
            // 
            this.mnuToolVari.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.tsmVerificaPerno});
            this.mnuToolVari.Name = "mnuToolVari";
            this.mnuToolVari.Text = "strumenti vari";
            // 
            // tsmVerificaPerno
            // 
            this.tsmVerificaPerno.Name = "tsmVerificaPerno";
            this.tsmVerificaPerno.Text = "verifica perno";
            this.tsmVerificaPerno.Click += new System.EventHandler(this.tsmVerificaPerno_Click);
            // 
            // toolstrip_struttura_platformframe
            // 
            this.toolstrip_struttura_platformframe.Dock = System.Windows.Forms.DockStyle.None;
            this.toolstrip_struttura_platformframe.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.toolstrip_struttura_platformframe.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.toolStripButton1,
            this.toolStripButton11,
            this.toolStripButton23,
            this.tsb_strutturaPF_VD2_2D,
            this.toolStripSeparator15,
            this.tsb_strutturaPF_VD2_3D_1piano,
            this.tsb_strutturaPF_VD2_3D_all,
            this.toolStripButton10,
            this.toolStripButton25,
            this.toolStripButton27,
            this.toolStripButton28,
            this.tsbCopy,
            this.tsb_PF_unisci_orizz,
            this.tsb_PF_unisci_vert,
            this.tsb_delete_solai,
            this.toolStripButton20,
            this.tsb_strutturaPF_dxf_onoff,
            this.tsbPF_save_ONOFF,
            this.tsbPF_savefile,
            this.tsb_strutturaPF_dettagli,
            this.toolStripButton36,
            this.tsbVentoAutom,
            this.toolStripButton9,
            this.toolStripSeparator34,
            this.toolStripButton16,
            this.toolStripButton49,
            this.toolStripSeparator12,
            this.tsb_stopCalc,
            this.tsbTestPF});
            this.toolstrip_struttura_platformframe.Location = new System.Drawing.Point(3, 80);
            this.toolstrip_struttura_platformframe.Name = "toolstrip_struttura_platformframe";
            this.toolstrip_struttura_platformframe.Visible = false;
            this.toolstrip_struttura_platformframe.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolstrip_struttura_platformframe_ItemClicked);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::ixraVel.Properties.Resources.InputS01_48;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Tag = "IS";
            this.toolStripButton1.Text = "GENERA";
            this.toolStripButton1.ToolTipText = "genera la struttura da input semplificato";
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton11.Image = global::ixraVel.Properties.Resources.dimension_01_16;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Text = "quote";
            this.toolStripButton11.Click += new System.EventHandler(this.toolStripButton11_Click_1);
            // 
            // toolStripButton23
            // 
            this.toolStripButton23.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton23.Image = global::ixraVel.Properties.Resources.DXFDWG_03_48;
            this.toolStripButton23.Name = "toolStripButton23";
            this.toolStripButton23.Text = "IMPORTA DA DXF";
            this.toolStripButton23.Click += new System.EventHandler(this.toolStripButton23_Click);
            // 
            // tsb_strutturaPF_VD2_2D
            // 
            this.tsb_strutturaPF_VD2_2D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_strutturaPF_VD2_2D.Image = global::ixraVel.Properties.Resources.strPF_1Piano_48;
            this.tsb_strutturaPF_VD2_2D.Name = "tsb_strutturaPF_VD2_2D";
            this.tsb_strutturaPF_VD2_2D.Text = "pianta 2D";
            this.tsb_strutturaPF_VD2_2D.Click += new System.EventHandler(this.tsb_strutturaPF_VD2_2D_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            // 
            // tsb_strutturaPF_VD2_3D_1piano
            // 
            this.tsb_strutturaPF_VD2_3D_1piano.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_strutturaPF_VD2_3D_1piano.Image = global::ixraVel.Properties.Resources.strPF_3Piano_48;
            this.tsb_strutturaPF_VD2_3D_1piano.Name = "tsb_strutturaPF_VD2_3D_1piano";
            this.tsb_strutturaPF_VD2_3D_1piano.Text = "3D piano attivo";
            // 
            // tsb_strutturaPF_VD2_3D_all
            // 
            this.tsb_strutturaPF_VD2_3D_all.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_strutturaPF_VD2_3D_all.Image = global::ixraVel.Properties.Resources.strutturaPF_3D_48;
            this.tsb_strutturaPF_VD2_3D_all.Name = "tsb_strutturaPF_VD2_3D_all";
            this.tsb_strutturaPF_VD2_3D_all.Text = "3D tutti i piani";
            this.tsb_strutturaPF_VD2_3D_all.Click += new System.EventHandler(this.tsb_strutturaPF_VD2_3D_all_Click);
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton10.Image = global::ixraVel.Properties.Resources.Add_icon_24;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Text = "aggiungi parete";
            this.toolStripButton10.Click += new System.EventHandler(this.toolStripButton10_Click_1);
            // 
            // toolStripButton25
            // 
            this.toolStripButton25.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton25.Image = global::ixraVel.Properties.Resources.colonna_legno_01_48;
            this.toolStripButton25.Name = "toolStripButton25";
            this.toolStripButton25.Tag = "add_trave";
            this.toolStripButton25.Text = "aggiungi trave";
            // 
            // toolStripButton27
            // 
            this.toolStripButton27.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton27.Image = global::ixraVel.Properties.Resources.solaio_02;
            this.toolStripButton27.Name = "toolStripButton27";
            this.toolStripButton27.Text = "solai su tutti i piani";
            // 
            // toolStripButton28
            // 
            this.toolStripButton28.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton28.Image = global::ixraVel.Properties.Resources.erase_48;
            this.toolStripButton28.Name = "toolStripButton28";
            this.toolStripButton28.Text = "elimina solai";
            // 
            // tsbCopy
            // 
            this.tsbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCopy.Image = global::ixraVel.Properties.Resources.copy_simple;
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Text = "copia";
            this.tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // tsb_PF_unisci_orizz
            // 
            this.tsb_PF_unisci_orizz.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_PF_unisci_orizz.Image = global::ixraVel.Properties.Resources._0178_multiple_documents1;
            this.tsb_PF_unisci_orizz.Name = "tsb_PF_unisci_orizz";
            this.tsb_PF_unisci_orizz.Text = "unisci pareti orizzontalmente";
            this.tsb_PF_unisci_orizz.Click += new System.EventHandler(this.tsb_PF_unisci_orizz_Click);
            // 
            // tsb_PF_unisci_vert
            // 
            this.tsb_PF_unisci_vert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_PF_unisci_vert.Image = global::ixraVel.Properties.Resources._0178_multiple_documents;
            this.tsb_PF_unisci_vert.Name = "tsb_PF_unisci_vert";
            this.tsb_PF_unisci_vert.Text = "unisci pareti verticalmente";
            this.tsb_PF_unisci_vert.Click += new System.EventHandler(this.tsb_PF_unisci_vert_Click);
            // 
            // tsb_delete_solai
            // 
            this.tsb_delete_solai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_delete_solai.Image = global::ixraVel.Properties.Resources.delete;
            this.tsb_delete_solai.Name = "tsb_delete_solai";
            this.tsb_delete_solai.Text = "elimina solai";
            // 
            // toolStripButton20
            // 
            this.toolStripButton20.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton20.Image = global::ixraVel.Properties.Resources.bomb_48;
            this.toolStripButton20.Name = "toolStripButton20";
            this.toolStripButton20.Text = "elimina pareti";
            this.toolStripButton20.Click += new System.EventHandler(this.toolStripButton20_Click_1);
            // 
            // tsb_strutturaPF_dxf_onoff
            // 
            this.tsb_strutturaPF_dxf_onoff.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_strutturaPF_dxf_onoff.Image = global::ixraVel.Properties.Resources.DXFDWG_03_48;
            this.tsb_strutturaPF_dxf_onoff.CheckOnClick = true;
            this.tsb_strutturaPF_dxf_onoff.Name = "tsb_strutturaPF_dxf_onoff";
            this.tsb_strutturaPF_dxf_onoff.Text = "pianta DXF ON/OFF";
            // 
            // tsbPF_save_ONOFF
            // 
            this.tsbPF_save_ONOFF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_save_ONOFF.Image = global::ixraVel.Properties.Resources.save_OFF;
            this.tsbPF_save_ONOFF.Name = "tsbPF_save_ONOFF";
            this.tsbPF_save_ONOFF.Tag = "save_auto_on";
            this.tsbPF_save_ONOFF.Text = "Salva Auto OFF";
            // 
            // tsbPF_savefile
            // 
            this.tsbPF_savefile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_savefile.Image = global::ixraVel.Properties.Resources.save_file;
            this.tsbPF_savefile.Name = "tsbPF_savefile";
            this.tsbPF_savefile.Tag = "save";
            this.tsbPF_savefile.Text = "salva";
            // 
            // tsb_strutturaPF_dettagli
            // 
            this.tsb_strutturaPF_dettagli.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_strutturaPF_dettagli.Image = global::ixraVel.Properties.Resources.strutturaPF_dettagli_48;
            this.tsb_strutturaPF_dettagli.Name = "tsb_strutturaPF_dettagli";
            this.tsb_strutturaPF_dettagli.Text = "dettagli";
            this.tsb_strutturaPF_dettagli.Click += new System.EventHandler(this.tsb_strutturaPF_dettagli_Click);
            // 
            // toolStripButton36
            // 
            this.toolStripButton36.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton36.Image = global::ixraVel.Properties.Resources.parete_aperture_48;
            this.toolStripButton36.Name = "toolStripButton36";
            this.toolStripButton36.Text = "parete 3D";
            this.toolStripButton36.Click += new System.EventHandler(this.toolStripButton36_Click);
            // 
            // tsbVentoAutom
            // 
            this.tsbVentoAutom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVentoAutom.Image = global::ixraVel.Properties.Resources.Stock_Index_Up_icon;
            this.tsbVentoAutom.Name = "tsbVentoAutom";
            this.tsbVentoAutom.Tag = "calcolo_vento_auto";
            this.tsbVentoAutom.Text = "calcolo pressione vento";
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton9.Image = global::ixraVel.Properties.Resources.colonna_legno_01_48;
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Tag = "add_pilastro";
            this.toolStripButton9.Text = "aggiungi pilastro";
            // 
            // toolStripSeparator34
            // 
            this.toolStripSeparator34.Name = "toolStripSeparator34";
            // 
            // toolStripButton16
            // 
            this.toolStripButton16.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton16.Image = global::ixraVel.Properties.Resources.checked_1_green_16;
            this.toolStripButton16.Name = "toolStripButton16";
            this.toolStripButton16.Tag = "VisRis_1";
            this.toolStripButton16.Text = "visualizza risultati";
            // 
            // toolStripButton49
            // 
            this.toolStripButton49.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton49.Image = global::ixraVel.Properties.Resources.SistRifForze_48;
            this.toolStripButton49.Name = "toolStripButton49";
            this.toolStripButton49.Tag = "VisSoll";
            this.toolStripButton49.Text = "visualizza sollecitazioni";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // tsb_stopCalc
            // 
            this.tsb_stopCalc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_stopCalc.Image = global::ixraVel.Properties.Resources.printButtonNO;
            this.tsb_stopCalc.CheckOnClick = true;
            this.tsb_stopCalc.Name = "tsb_stopCalc";
            this.tsb_stopCalc.Text = "STOP calcolo";
            this.tsb_stopCalc.Visible = false;
            // 
            // tsbTestPF
            // 
            this.tsbTestPF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTestPF.Image = global::ixraVel.Properties.Resources.FAQ_icon;
            this.tsbTestPF.Name = "tsbTestPF";
            this.tsbTestPF.Text = "test";
            this.tsbTestPF.Visible = false;
            // 
            // toolStrip_function
            // 
            this.toolStrip_function.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_function.ImageScalingSize = new System.Drawing.Size(16, 16);
            this.toolStrip_function.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.nuovoToolStripButton1,
            this.apriToolStripButton1,
            this.salvaToolStripButton1,
            this.stampaToolStripButton1,
            this.toolStripSeparator27,
            this.toolStripButton45,
            this.toolStripSeparator28,
            this.ToolStripButton47,
            this.toolStripButton46});
            this.toolStrip_function.Location = new System.Drawing.Point(3, 135);
            this.toolStrip_function.Name = "toolStrip_function";
            // 
            // nuovoToolStripButton1
            // 
            this.nuovoToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nuovoToolStripButton1.Image = global::ixraVel.Properties.Resources._new;
            this.nuovoToolStripButton1.Name = "nuovoToolStripButton1";
            this.nuovoToolStripButton1.Text = "&Nuovo";
            // 
            // apriToolStripButton1
            // 
            this.apriToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.apriToolStripButton1.Image = global::ixraVel.Properties.Resources.dirNodi;
            this.apriToolStripButton1.Name = "apriToolStripButton1";
            this.apriToolStripButton1.Text = "&Apri";
            // 
            // salvaToolStripButton1
            // 
            this.salvaToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.salvaToolStripButton1.Image = global::ixraVel.Properties.Resources.save_file_26;
            this.salvaToolStripButton1.Name = "salvaToolStripButton1";
            this.salvaToolStripButton1.Text = "&Salva";
            // 
            // stampaToolStripButton1
            // 
            this.stampaToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stampaToolStripButton1.Image = global::ixraVel.Properties.Resources.printButton1;
            this.stampaToolStripButton1.Name = "stampaToolStripButton1";
            this.stampaToolStripButton1.Text = "&Stampa";
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            // 
            // toolStripButton45
            // 
            this.toolStripButton45.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton45.Image = global::ixraVel.Properties.Resources.pdf_logo;
            this.toolStripButton45.Name = "toolStripButton45";
            this.toolStripButton45.Text = "pdf";
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            // 
            // ToolStripButton47
            // 
            this.ToolStripButton47.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButton47.Image = global::ixraVel.Properties.Resources.Question;
            this.ToolStripButton47.Name = "ToolStripButton47";
            this.ToolStripButton47.Text = "&?";
            // 
            // toolStripButton46
            // 
            this.toolStripButton46.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton46.Image = global::ixraVel.Properties.Resources.FAQ_icon;
            this.toolStripButton46.Name = "toolStripButton46";
            this.toolStripButton46.Text = "help";
            // 
            // toolStrip_Unioni_CP
            // 
            this.toolStrip_Unioni_CP.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_Unioni_CP.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.toolStrip_Unioni_CP.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.toolStripButton92,
            this.toolStripButton93});
            this.toolStrip_Unioni_CP.Location = new System.Drawing.Point(3, 160);
            this.toolStrip_Unioni_CP.Name = "toolStrip_Unioni_CP";
            this.toolStrip_Unioni_CP.Visible = false;
            this.toolStrip_Unioni_CP.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip_Unioni_CP_ItemClicked);
            // 
            // toolStripButton92
            // 
            this.toolStripButton92.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton92.Image = global::ixraVel.Properties.Resources.Nodo_CAPR_01_48;
            this.toolStripButton92.Name = "toolStripButton92";
            this.toolStripButton92.Tag = "CAPR_01|tradizionale_01";
            this.toolStripButton92.Text = "capriata 1";
            // 
            // toolStripButton93
            // 
            this.toolStripButton93.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton93.Image = global::ixraVel.Properties.Resources.Monpunt48;
            this.toolStripButton93.Name = "toolStripButton93";
            this.toolStripButton93.Tag = "Capriata|mon_punt";
            this.toolStripButton93.Text = "capriata monaco - puntoni";
            // 
            // toolstrip_Unioni_base_tools
            // 
            this.toolstrip_Unioni_base_tools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolstrip_Unioni_base_tools.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.toolstrip_Unioni_base_tools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.tsb_CDS_import,
            this.tsb_sw_import,
            this.tsb_CDS_import_carichi_trave,
            this.tsbVerificaUnione,
            this.toolStripSeparator26,
            this.toolStripButton17,
            this.toolStripButton43});
            this.toolstrip_Unioni_base_tools.Location = new System.Drawing.Point(3, 215);
            this.toolstrip_Unioni_base_tools.Name = "toolstrip_Unioni_base_tools";
            this.toolstrip_Unioni_base_tools.Visible = false;
            this.toolstrip_Unioni_base_tools.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolstrip_Unioni_base_ItemClicked);
            // 
            // tsb_CDS_import
            // 
            this.tsb_CDS_import.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_CDS_import.Image = global::ixraVel.Properties.Resources.Import_carichi_CDS;
            this.tsb_CDS_import.Name = "tsb_CDS_import";
            this.tsb_CDS_import.Text = "import CDS";
            this.tsb_CDS_import.Click += new System.EventHandler(this.tsb_CDS_import_Click);
            // 
            // tsb_sw_import
            // 
            this.tsb_sw_import.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_sw_import.Image = global::ixraVel.Properties.Resources.Import_carichi_CDS;
            this.tsb_sw_import.Name = "tsb_sw_import";
            this.tsb_sw_import.Text = "Importa i dati da progetto esterno";
            this.tsb_sw_import.Click += new System.EventHandler(this.tsb_sw_import_Click);
            // 
            // tsb_CDS_import_carichi_trave
            // 
            this.tsb_CDS_import_carichi_trave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_CDS_import_carichi_trave.Image = global::ixraVel.Properties.Resources.SistRifForze_48;
            this.tsb_CDS_import_carichi_trave.Name = "tsb_CDS_import_carichi_trave";
            this.tsb_CDS_import_carichi_trave.Text = "importa carichi trave";
            this.tsb_CDS_import_carichi_trave.Click += new System.EventHandler(this.tsb_CDS_import_carichi_trave_Click);
            // 
            // tsbVerificaUnione
            // 
            this.tsbVerificaUnione.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVerificaUnione.Image = global::ixraVel.Properties.Resources.checked_1_green_16;
            this.tsbVerificaUnione.Name = "tsbVerificaUnione";
            this.tsbVerificaUnione.Text = "verifica unione";
            this.tsbVerificaUnione.Click += new System.EventHandler(this.tsbVerificaUnione_Click);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            // 
            // toolStripButton17
            // 
            this.toolStripButton17.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton17.Image = global::ixraVel.Properties.Resources.TT_colmo_48;
            this.toolStripButton17.Name = "toolStripButton17";
            this.toolStripButton17.Tag = "TT_01";
            this.toolStripButton17.Text = "trave su trave";
            this.toolStripButton17.Click += new System.EventHandler(this.toolStripButton17_Click);
            // 
            // toolStripButton43
            // 
            this.toolStripButton43.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton43.Image = global::ixraVel.Properties.Resources.saldatura48;
            this.toolStripButton43.Name = "toolStripButton43";
            this.toolStripButton43.Text = "saldatura";
            this.toolStripButton43.Click += new System.EventHandler(this.toolStripButton43_Click);
            // 
            // toolStrip_unioni_varie
            // 
            this.toolStrip_unioni_varie.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_unioni_varie.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.toolStrip_unioni_varie.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.toolStripButton34,
            this.toolStripButton38,
            this.toolStripSeparator13,
            this.toolStripButton39,
            this.toolStripSeparator35,
            this.toolStripButton40});
            this.toolStrip_unioni_varie.Location = new System.Drawing.Point(3, 270);
            this.toolStrip_unioni_varie.Name = "toolStrip_unioni_varie";
            this.toolStrip_unioni_varie.Visible = false;
            this.toolStrip_unioni_varie.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip_unioni_varie_ItemClicked);
            // 
            // toolStripButton34
            // 
            this.toolStripButton34.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton34.Image = global::ixraVel.Properties.Resources.TTesta_tt_48;
            this.toolStripButton34.Name = "toolStripButton34";
            this.toolStripButton34.Tag = "Testa|tt";
            this.toolStripButton34.Text = "testa a testa";
            // 
            // toolStripButton38
            // 
            this.toolStripButton38.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton38.Image = global::ixraVel.Properties.Resources.TT_01_sbalzo2_48;
            this.toolStripButton38.Name = "toolStripButton38";
            this.toolStripButton38.Tag = "TT_01|sbalzo";
            this.toolStripButton38.Text = "trave su trave a sbalzo";
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            // 
            // toolStripButton39
            // 
            this.toolStripButton39.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton39.Image = global::ixraVel.Properties.Resources.Nodo_LOG_01_48;
            this.toolStripButton39.Name = "toolStripButton39";
            this.toolStripButton39.Tag = "LOG_0";
            this.toolStripButton39.Text = "blockhaus";
            // 
            // toolStripSeparator35
            // 
            this.toolStripSeparator35.Name = "toolStripSeparator35";
            // 
            // toolStripButton40
            // 
            this.toolStripButton40.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton40.Image = global::ixraVel.Properties.Resources.retbot01_48;
            this.toolStripButton40.Name = "toolStripButton40";
            this.toolStripButton40.Tag = "Testa|retbot01";
            this.toolStripButton40.Text = "reticolare";
            // 
            // toolStripButton41
            // 
            this.toolStripButton41.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton41.Name = "toolStripButton41";
            this.toolStripButton41.Text = "toolStripButton41";
            // 
            // toolStripButton42
            // 
            this.toolStripButton42.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton42.Name = "toolStripButton42";
            this.toolStripButton42.Text = "toolStripButton42";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Text = "toolStripMenuItem8";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.cmsTV1,
            this.cmsTV2,
            this.cmsTV3,
            this.zoomToolStripMenuItem,
            this.view3DToolStripMenuItem,
            this.renderToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // cmsTV1
            // 
            this.cmsTV1.Name = "cmsTV1";
            this.cmsTV1.Text = "cmsTV1";
            this.cmsTV1.Click += new System.EventHandler(this.cmsTV1_Click);
            // 
            // cmsTV2
            // 
            this.cmsTV2.Name = "cmsTV2";
            this.cmsTV2.Text = "cmsTV2";
            // 
            // cmsTV3
            // 
            this.cmsTV3.Name = "cmsTV3";
            this.cmsTV3.Text = "cmsTV3";
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.eToolStripMenuItem,
            this.pToolStripMenuItem});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Text = "zoom";
            // 
            // eToolStripMenuItem
            // 
            this.eToolStripMenuItem.Name = "eToolStripMenuItem";
            this.eToolStripMenuItem.Text = "E";
            // 
            // pToolStripMenuItem
            // 
            this.pToolStripMenuItem.Name = "pToolStripMenuItem";
            this.pToolStripMenuItem.Text = "P";
            // 
            // view3DToolStripMenuItem
            // 
            this.view3DToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.vISWToolStripMenuItem,
            this.vROTToolStripMenuItem});
            this.view3DToolStripMenuItem.Name = "view3DToolStripMenuItem";
            this.view3DToolStripMenuItem.Text = "view 3D";
            // 
            // vISWToolStripMenuItem
            // 
            this.vISWToolStripMenuItem.Name = "vISWToolStripMenuItem";
            this.vISWToolStripMenuItem.Text = "VISW";
            // 
            // vROTToolStripMenuItem
            // 
            this.vROTToolStripMenuItem.Name = "vROTToolStripMenuItem";
            this.vROTToolStripMenuItem.Text = "VROT";
            // 
            // renderToolStripMenuItem
            // 
            this.renderToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.wIREToolStripMenuItem,
            this.sHADEONToolStripMenuItem,
            this.rENDERToolStripMenuItem1,
            this.hIDEToolStripMenuItem});
            this.renderToolStripMenuItem.Name = "renderToolStripMenuItem";
            this.renderToolStripMenuItem.Text = "render";
            // 
            // wIREToolStripMenuItem
            // 
            this.wIREToolStripMenuItem.Name = "wIREToolStripMenuItem";
            this.wIREToolStripMenuItem.Text = "WIRE";
            // 
            // sHADEONToolStripMenuItem
            // 
            this.sHADEONToolStripMenuItem.Name = "sHADEONToolStripMenuItem";
            this.sHADEONToolStripMenuItem.Text = "SHADEON";
            // 
            // rENDERToolStripMenuItem1
            // 
            this.rENDERToolStripMenuItem1.Name = "rENDERToolStripMenuItem1";
            this.rENDERToolStripMenuItem1.Text = "RENDER";
            // 
            // hIDEToolStripMenuItem
            // 
            this.hIDEToolStripMenuItem.Name = "hIDEToolStripMenuItem";
            this.hIDEToolStripMenuItem.Text = "HIDE";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // imageListTV
            // 
            this.imageListTV.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListTV.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.dirNodi);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.Nodo_LL1_48);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.Nodo_LL2_48);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.trave_legno_16);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.colonna_legno_01_48);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.bloccoP_48);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.bullone);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.SezSteel_16);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.solaio_02);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.telaio_legno_01_48);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.parete_aperture_48);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.checked_1_green_16);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.minus_icon);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.Add_icon_24);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.fire_01_16);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.capriata_48);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.saldatura481);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.define_foro);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.versolxlam48);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.Nodo_CAPR_01_48);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.strutturaPF_3D_48);
            this.imageListTV.Images.Add(global::ixraVel.Properties.Resources.delete);
            // 
            // imageListIco
            // 
            this.imageListIco.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListIco.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.blank);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.Add_icon_24);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.copy_simple);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.delete);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.erase_48);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.checked_1_green_16);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.minus_icon);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.define_foro);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.pen);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.refresh48);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.Question);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.save_file);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.dirNodi);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.FAQ_icon);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.printButton);
            this.imageListIco.Images.Add(global::ixraVel.Properties.Resources.pdf_logo);
            // 
            // imageList32
            // 
            this.imageList32.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList32.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList32.Images.Add(global::ixraVel.Properties.Resources.save_ON);
            this.imageList32.Images.Add(global::ixraVel.Properties.Resources.save_OFF);
            this.imageList32.Images.Add(global::ixraVel.Properties.Resources.save_file);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Visible = false;
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Text = "toolStripMenuItem7";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1540, 760);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.Text = "ixraVel";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tsleft1.ResumeLayout(false);
            this.tsleft1.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.LeftToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.LeftToolStripPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.split_VDRep_scelta.Panel1.ResumeLayout(false);
            this.split_VDRep_scelta.Panel1.PerformLayout();
            this.split_VDRep_scelta.Panel2.ResumeLayout(false);
            this.split_VDRep_scelta.Panel2.PerformLayout();
            this.split_VDRep_scelta.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbTop.ResumeLayout(false);
            this.gbTop.PerformLayout();
            this.Split_VD_Report.Panel1.ResumeLayout(false);
            this.Split_VD_Report.Panel1.PerformLayout();
            this.Split_VD_Report.Panel2.ResumeLayout(false);
            this.Split_VD_Report.Panel2.PerformLayout();
            this.Split_VD_Report.ResumeLayout(false);
            this.splitVD.Panel1.ResumeLayout(false);
            this.splitVD.Panel1.PerformLayout();
            this.splitVD.Panel2.ResumeLayout(false);
            this.splitVD.Panel2.PerformLayout();
            this.splitVD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VD2)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.splitContainer_VD1.Panel2.ResumeLayout(false);
            this.splitContainer_VD1.Panel2.PerformLayout();
            this.splitContainer_VD1.ResumeLayout(false);
            this.tstop_VD1_unioni.ResumeLayout(false);
            this.tstop_VD1_unioni.PerformLayout();
            this.toolStrip_VD1_unioni.ResumeLayout(false);
            this.toolStrip_VD1_unioni.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VD1)).EndInit();
            this.contextMenuVD.ResumeLayout(false);
            this.statusStripVD1.ResumeLayout(false);
            this.statusStripVD1.PerformLayout();
            this.tstop_VD1_strutturaPF.ResumeLayout(false);
            this.tstop_VD1_strutturaPF.PerformLayout();
            this.split_Reports.Panel1.ResumeLayout(false);
            this.split_Reports.Panel1.PerformLayout();
            this.split_Reports.Panel2.ResumeLayout(false);
            this.split_Reports.Panel2.PerformLayout();
            this.split_Reports.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel1.PerformLayout();
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.Panel2.PerformLayout();
            this.splitContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PG1)).EndInit();
            this.contextMenuStripTV.ResumeLayout(false);
            this.msTV.ResumeLayout(false);
            this.msTV.PerformLayout();
            this.msTVTop.ResumeLayout(false);
            this.msTVTop.PerformLayout();
            this.toolStripTop.ResumeLayout(false);
            this.toolStripTop.PerformLayout();
            this.toolStrip_unioni_new.ResumeLayout(false);
            this.toolStrip_unioni_new.PerformLayout();
            this.toolstrip_struttura_platformframe.ResumeLayout(false);
            this.toolstrip_struttura_platformframe.PerformLayout();
            this.toolStrip_function.ResumeLayout(false);
            this.toolStrip_function.PerformLayout();
            this.toolStrip_Unioni_CP.ResumeLayout(false);
            this.toolStrip_Unioni_CP.PerformLayout();
            this.toolstrip_Unioni_base_tools.ResumeLayout(false);
            this.toolstrip_Unioni_base_tools.PerformLayout();
            this.toolStrip_unioni_varie.ResumeLayout(false);
            this.toolStrip_unioni_varie.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
