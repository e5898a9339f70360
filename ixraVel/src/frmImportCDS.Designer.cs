namespace ixraVel
{
    partial class frmImportCDS
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImportCDS));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.apriFileStampaCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datiDiInputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.carichiAstestampeDiServizioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.axisVMSTADATAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioneCompletaOSoloInputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.soloSollecitazioniCombinateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.leggiDirectoryProgettoCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leggiDatiDaProgettoCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ricaricaSoloDatiDiInputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ricaricaDatiDiOutputStampa2rtfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ricaricasollecitazioniDaStampeDiServizioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ricaricaSollecitazioniDaStampeDiServizioPDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.caricaSollecitazioniCombinateDaFileTXTstampa4txtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.convertiFilePdfStampeWINInFileTxtStampa4pdfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cMPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioniCompletaOSoloInputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.soloSollecitazioniCombinateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importaDatiDaRelazioneDolmenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileTxtprocAutoimaticaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.soloDatiInputVerAstLegnotxtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioneRtfrtfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.versioniRecentiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.versioniPrecedentiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.completoDaFileUnicoVerAsteLegnotxtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importaDatiDaRelazioneEdilusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sollecitazioniAstecsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioneDiCalcoloRTFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enExSysWinStrandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.faTAeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importaDatiDaRelazioneIperspaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.daFileProgettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.daRelaizoneDiCalcolortfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importaDatiDaRelazioneJASPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importaDatiDaRelazioneMasterSAPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMidas = new System.Windows.Forms.ToolStripMenuItem();
            this.importaDatiDaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioneCompletaODatiDiInputToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.soloSollecitazioniAstePerCombinazioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nolianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importaDatiDaRelazioneProgettoArchimedeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datiDiInputToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sollecitazioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importaDatiProSAPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioneCompletaODatiDiInputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stampaSollecitazioniAstePerCombinazioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sAP2000ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leggiDaFileExcelxlsxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.daMultifilesCsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leggiDaFileRTFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importaDatiDaRelazioneSISMICADToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sTRU3DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.impostaSistemaDiRiferimentoLocaleAsteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importDaPdfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ricaricaDatiCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datiInputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.carichiAstestampeDiServizioToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.datiOutputCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tuttiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.condizioniDiCaricoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.combinazioniDiCaricoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.carichiEstremoAstaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reazVincolareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvaDatiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.salvaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_stop = new System.Windows.Forms.ToolStripButton();
            this.tsl_wait = new System.Windows.Forms.ToolStripLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statuslabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressbar = new System.Windows.Forms.ToolStripProgressBar();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.RTB1 = new System.Windows.Forms.RichTextBox();
            this.WB1 = new System.Windows.Forms.WebBrowser();
            this.PG1 = new AxXtremePropertyGrid.AxPropertyGrid();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PG1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.apriFileStampaCDSToolStripMenuItem,
            this.ricaricaDatiCDSToolStripMenuItem,
            this.condizioniDiCaricoToolStripMenuItem,
            this.combinazioniDiCaricoToolStripMenuItem,
            this.carichiEstremoAstaToolStripMenuItem,
            this.reazVincolareToolStripMenuItem,
            this.salvaDatiToolStripMenuItem,
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1025, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // apriFileStampaCDSToolStripMenuItem
            // 
            this.apriFileStampaCDSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.datiDiInputToolStripMenuItem,
            this.carichiAstestampeDiServizioToolStripMenuItem,
            this.axisVMSTADATAToolStripMenuItem,
            this.leggiDirectoryProgettoCDSToolStripMenuItem,
            this.cMPToolStripMenuItem,
            this.importaDatiDaRelazioneDolmenToolStripMenuItem,
            this.importaDatiDaRelazioneEdilusToolStripMenuItem,
            this.enExSysWinStrandToolStripMenuItem,
            this.faTAeToolStripMenuItem,
            this.importaDatiDaRelazioneIperspaceToolStripMenuItem,
            this.importaDatiDaRelazioneJASPToolStripMenuItem,
            this.importaDatiDaRelazioneMasterSAPToolStripMenuItem,
            this.tsmMidas,
            this.importaDatiDaToolStripMenuItem,
            this.nolianToolStripMenuItem,
            this.importaDatiDaRelazioneProgettoArchimedeToolStripMenuItem,
            this.importaDatiProSAPToolStripMenuItem,
            this.sAP2000ToolStripMenuItem,
            this.importaDatiDaRelazioneSISMICADToolStripMenuItem,
            this.sTRU3DToolStripMenuItem,
            this.toolStripSeparator2,
            this.impostaSistemaDiRiferimentoLocaleAsteToolStripMenuItem,
            this.importDaPdfToolStripMenuItem});
            this.apriFileStampaCDSToolStripMenuItem.Name = "apriFileStampaCDSToolStripMenuItem";
            this.apriFileStampaCDSToolStripMenuItem.Size = new System.Drawing.Size(122, 20);
            this.apriFileStampaCDSToolStripMenuItem.Text = "Importa dati esterni";
            this.apriFileStampaCDSToolStripMenuItem.Click += new System.EventHandler(this.apriFileStampaCDSToolStripMenuItem_Click);
            // 
            // datiDiInputToolStripMenuItem
            // 
            this.datiDiInputToolStripMenuItem.Name = "datiDiInputToolStripMenuItem";
            this.datiDiInputToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.datiDiInputToolStripMenuItem.Text = "Dati di input";
            this.datiDiInputToolStripMenuItem.Visible = false;
            this.datiDiInputToolStripMenuItem.Click += new System.EventHandler(this.datiDiInputToolStripMenuItem_Click);
            // 
            // carichiAstestampeDiServizioToolStripMenuItem
            // 
            this.carichiAstestampeDiServizioToolStripMenuItem.Name = "carichiAstestampeDiServizioToolStripMenuItem";
            this.carichiAstestampeDiServizioToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.carichiAstestampeDiServizioToolStripMenuItem.Text = "IMPORTA DATI DA STAMPE PROGETTO : ";
            this.carichiAstestampeDiServizioToolStripMenuItem.Click += new System.EventHandler(this.carichiAstestampeDiServizioToolStripMenuItem_Click);
            // 
            // axisVMSTADATAToolStripMenuItem
            // 
            this.axisVMSTADATAToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.relazioneCompletaOSoloInputToolStripMenuItem,
            this.soloSollecitazioniCombinateToolStripMenuItem1});
            this.axisVMSTADATAToolStripMenuItem.Name = "axisVMSTADATAToolStripMenuItem";
            this.axisVMSTADATAToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.axisVMSTADATAToolStripMenuItem.Text = "Axis VM (STADATA)";
            this.axisVMSTADATAToolStripMenuItem.Click += new System.EventHandler(this.axisVMSTADATAToolStripMenuItem_Click);
            // 
            // relazioneCompletaOSoloInputToolStripMenuItem
            // 
            this.relazioneCompletaOSoloInputToolStripMenuItem.Name = "relazioneCompletaOSoloInputToolStripMenuItem";
            this.relazioneCompletaOSoloInputToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.relazioneCompletaOSoloInputToolStripMenuItem.Text = "Relazione completa o solo Input";
            this.relazioneCompletaOSoloInputToolStripMenuItem.Click += new System.EventHandler(this.relazioneCompletaOSoloInputToolStripMenuItem_Click);
            // 
            // soloSollecitazioniCombinateToolStripMenuItem1
            // 
            this.soloSollecitazioniCombinateToolStripMenuItem1.Name = "soloSollecitazioniCombinateToolStripMenuItem1";
            this.soloSollecitazioniCombinateToolStripMenuItem1.Size = new System.Drawing.Size(243, 22);
            this.soloSollecitazioniCombinateToolStripMenuItem1.Text = "Solo sollecitazioni combinate";
            this.soloSollecitazioniCombinateToolStripMenuItem1.Click += new System.EventHandler(this.soloSollecitazioniCombinateToolStripMenuItem1_Click);
            // 
            // leggiDirectoryProgettoCDSToolStripMenuItem
            // 
            this.leggiDirectoryProgettoCDSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.leggiDatiDaProgettoCDSToolStripMenuItem,
            this.toolStripSeparator3,
            this.ricaricaSoloDatiDiInputToolStripMenuItem,
            this.ricaricaDatiDiOutputStampa2rtfToolStripMenuItem,
            this.ricaricasollecitazioniDaStampeDiServizioToolStripMenuItem,
            this.ricaricaSollecitazioniDaStampeDiServizioPDFToolStripMenuItem,
            this.caricaSollecitazioniCombinateDaFileTXTstampa4txtToolStripMenuItem,
            this.toolStripSeparator1,
            this.convertiFilePdfStampeWINInFileTxtStampa4pdfToolStripMenuItem,
            this.toolStripSeparator4,
            this.toolStripMenuItem2});
            this.leggiDirectoryProgettoCDSToolStripMenuItem.Name = "leggiDirectoryProgettoCDSToolStripMenuItem";
            this.leggiDirectoryProgettoCDSToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.leggiDirectoryProgettoCDSToolStripMenuItem.Tag = "CDS_prj";
            this.leggiDirectoryProgettoCDSToolStripMenuItem.Text = "CDS";
            this.leggiDirectoryProgettoCDSToolStripMenuItem.Click += new System.EventHandler(this.leggiDirectoryProgettoCDSToolStripMenuItem_Click);
            // 
            // leggiDatiDaProgettoCDSToolStripMenuItem
            // 
            this.leggiDatiDaProgettoCDSToolStripMenuItem.Name = "leggiDatiDaProgettoCDSToolStripMenuItem";
            this.leggiDatiDaProgettoCDSToolStripMenuItem.Size = new System.Drawing.Size(493, 22);
            this.leggiDatiDaProgettoCDSToolStripMenuItem.Text = "Leggi dati da progetto CDS";
            this.leggiDatiDaProgettoCDSToolStripMenuItem.Click += new System.EventHandler(this.leggiDatiDaProgettoCDSToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(490, 6);
            // 
            // ricaricaSoloDatiDiInputToolStripMenuItem
            // 
            this.ricaricaSoloDatiDiInputToolStripMenuItem.Name = "ricaricaSoloDatiDiInputToolStripMenuItem";
            this.ricaricaSoloDatiDiInputToolStripMenuItem.Size = new System.Drawing.Size(493, 22);
            this.ricaricaSoloDatiDiInputToolStripMenuItem.Text = "Ricarica solo dati di input";
            this.ricaricaSoloDatiDiInputToolStripMenuItem.Click += new System.EventHandler(this.ricaricaSoloDatiDiInputToolStripMenuItem_Click);
            // 
            // ricaricaDatiDiOutputStampa2rtfToolStripMenuItem
            // 
            this.ricaricaDatiDiOutputStampa2rtfToolStripMenuItem.Name = "ricaricaDatiDiOutputStampa2rtfToolStripMenuItem";
            this.ricaricaDatiDiOutputStampa2rtfToolStripMenuItem.Size = new System.Drawing.Size(493, 22);
            this.ricaricaDatiDiOutputStampa2rtfToolStripMenuItem.Text = "Ricarica dati di output (Stampa2.rtf)";
            this.ricaricaDatiDiOutputStampa2rtfToolStripMenuItem.Click += new System.EventHandler(this.ricaricaDatiDiOutputStampa2rtfToolStripMenuItem_Click);
            // 
            // ricaricasollecitazioniDaStampeDiServizioToolStripMenuItem
            // 
            this.ricaricasollecitazioniDaStampeDiServizioToolStripMenuItem.Name = "ricaricasollecitazioniDaStampeDiServizioToolStripMenuItem";
            this.ricaricasollecitazioniDaStampeDiServizioToolStripMenuItem.Size = new System.Drawing.Size(493, 22);
            this.ricaricasollecitazioniDaStampeDiServizioToolStripMenuItem.Text = "Ricarica sollecitazioni da stampe di servizio (RTF)";
            this.ricaricasollecitazioniDaStampeDiServizioToolStripMenuItem.Click += new System.EventHandler(this.ricaricasollecitazioniDaStampeDiServizioToolStripMenuItem_Click);
            // 
            // ricaricaSollecitazioniDaStampeDiServizioPDFToolStripMenuItem
            // 
            this.ricaricaSollecitazioniDaStampeDiServizioPDFToolStripMenuItem.Name = "ricaricaSollecitazioniDaStampeDiServizioPDFToolStripMenuItem";
            this.ricaricaSollecitazioniDaStampeDiServizioPDFToolStripMenuItem.Size = new System.Drawing.Size(493, 22);
            this.ricaricaSollecitazioniDaStampeDiServizioPDFToolStripMenuItem.Text = "Ricarica sollecitazioni da stampe di servizio (PDF da formato RTF) - vers. BETA";
            this.ricaricaSollecitazioniDaStampeDiServizioPDFToolStripMenuItem.Click += new System.EventHandler(this.ricaricaSollecitazioniDaStampeDiServizioPDFToolStripMenuItem_Click);
            // 
            // caricaSollecitazioniCombinateDaFileTXTstampa4txtToolStripMenuItem
            // 
            this.caricaSollecitazioniCombinateDaFileTXTstampa4txtToolStripMenuItem.Name = "caricaSollecitazioniCombinateDaFileTXTstampa4txtToolStripMenuItem";
            this.caricaSollecitazioniCombinateDaFileTXTstampa4txtToolStripMenuItem.Size = new System.Drawing.Size(493, 22);
            this.caricaSollecitazioniCombinateDaFileTXTstampa4txtToolStripMenuItem.Text = "Carica sollecitazioni combinate da file txt (stampa4.txt da stampe formato WIN)";
            this.caricaSollecitazioniCombinateDaFileTXTstampa4txtToolStripMenuItem.Click += new System.EventHandler(this.caricaSollecitazioniCombinateDaFileTXTstampa4txtToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(490, 6);
            // 
            // convertiFilePdfStampeWINInFileTxtStampa4pdfToolStripMenuItem
            // 
            this.convertiFilePdfStampeWINInFileTxtStampa4pdfToolStripMenuItem.Name = "convertiFilePdfStampeWINInFileTxtStampa4pdfToolStripMenuItem";
            this.convertiFilePdfStampeWINInFileTxtStampa4pdfToolStripMenuItem.Size = new System.Drawing.Size(493, 22);
            this.convertiFilePdfStampeWINInFileTxtStampa4pdfToolStripMenuItem.Text = "Converti file stampe servizio WIN da pdf a txt (Stampa4.pdf)";
            this.convertiFilePdfStampeWINInFileTxtStampa4pdfToolStripMenuItem.Click += new System.EventHandler(this.convertiFilePdfStampeWINInFileTxtStampa4pdfToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(490, 6);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(493, 22);
            this.toolStripMenuItem2.Text = "Carica sollecitazioni di verifica pareti XLAM";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // cMPToolStripMenuItem
            // 
            this.cMPToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.relazioniCompletaOSoloInputToolStripMenuItem,
            this.soloSollecitazioniCombinateToolStripMenuItem});
            this.cMPToolStripMenuItem.Name = "cMPToolStripMenuItem";
            this.cMPToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.cMPToolStripMenuItem.Text = "CMP";
            this.cMPToolStripMenuItem.Click += new System.EventHandler(this.cMPToolStripMenuItem_Click);
            // 
            // relazioniCompletaOSoloInputToolStripMenuItem
            // 
            this.relazioniCompletaOSoloInputToolStripMenuItem.Name = "relazioniCompletaOSoloInputToolStripMenuItem";
            this.relazioniCompletaOSoloInputToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.relazioniCompletaOSoloInputToolStripMenuItem.Text = "Relazione completa o solo input";
            this.relazioniCompletaOSoloInputToolStripMenuItem.Click += new System.EventHandler(this.relazioniCompletaOSoloInputToolStripMenuItem_Click);
            // 
            // soloSollecitazioniCombinateToolStripMenuItem
            // 
            this.soloSollecitazioniCombinateToolStripMenuItem.Name = "soloSollecitazioniCombinateToolStripMenuItem";
            this.soloSollecitazioniCombinateToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.soloSollecitazioniCombinateToolStripMenuItem.Text = "Solo sollecitazioni combinate";
            this.soloSollecitazioniCombinateToolStripMenuItem.Click += new System.EventHandler(this.soloSollecitazioniCombinateToolStripMenuItem_Click);
            // 
            // importaDatiDaRelazioneDolmenToolStripMenuItem
            // 
            this.importaDatiDaRelazioneDolmenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileTxtprocAutoimaticaToolStripMenuItem,
            this.soloDatiInputVerAstLegnotxtToolStripMenuItem,
            this.relazioneRtfrtfToolStripMenuItem,
            this.versioniRecentiToolStripMenuItem,
            this.versioniPrecedentiToolStripMenuItem,
            this.completoDaFileUnicoVerAsteLegnotxtToolStripMenuItem});
            this.importaDatiDaRelazioneDolmenToolStripMenuItem.Name = "importaDatiDaRelazioneDolmenToolStripMenuItem";
            this.importaDatiDaRelazioneDolmenToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.importaDatiDaRelazioneDolmenToolStripMenuItem.Text = "DOLMEN";
            this.importaDatiDaRelazioneDolmenToolStripMenuItem.Click += new System.EventHandler(this.importaDatiDaRelazioneDolmenToolStripMenuItem_Click);
            // 
            // fileTxtprocAutoimaticaToolStripMenuItem
            // 
            this.fileTxtprocAutoimaticaToolStripMenuItem.Name = "fileTxtprocAutoimaticaToolStripMenuItem";
            this.fileTxtprocAutoimaticaToolStripMenuItem.Size = new System.Drawing.Size(344, 22);
            this.fileTxtprocAutoimaticaToolStripMenuItem.Text = "Completo - tutti i file txt (proc. automatica)";
            this.fileTxtprocAutoimaticaToolStripMenuItem.Click += new System.EventHandler(this.fileTxtprocAutoimaticaToolStripMenuItem_Click);
            // 
            // soloDatiInputVerAstLegnotxtToolStripMenuItem
            // 
            this.soloDatiInputVerAstLegnotxtToolStripMenuItem.Name = "soloDatiInputVerAstLegnotxtToolStripMenuItem";
            this.soloDatiInputVerAstLegnotxtToolStripMenuItem.Size = new System.Drawing.Size(344, 22);
            this.soloDatiInputVerAstLegnotxtToolStripMenuItem.Text = "Solo dati input (VerAstLegno.txt)";
            this.soloDatiInputVerAstLegnotxtToolStripMenuItem.Click += new System.EventHandler(this.soloDatiInputVerAstLegnotxtToolStripMenuItem_Click);
            // 
            // relazioneRtfrtfToolStripMenuItem
            // 
            this.relazioneRtfrtfToolStripMenuItem.Name = "relazioneRtfrtfToolStripMenuItem";
            this.relazioneRtfrtfToolStripMenuItem.Size = new System.Drawing.Size(344, 22);
            this.relazioneRtfrtfToolStripMenuItem.Text = "relazione unica rtf (.rtf)";
            this.relazioneRtfrtfToolStripMenuItem.Visible = false;
            this.relazioneRtfrtfToolStripMenuItem.Click += new System.EventHandler(this.relazioneRtfrtfToolStripMenuItem_Click);
            // 
            // versioniRecentiToolStripMenuItem
            // 
            this.versioniRecentiToolStripMenuItem.Name = "versioniRecentiToolStripMenuItem";
            this.versioniRecentiToolStripMenuItem.Size = new System.Drawing.Size(344, 22);
            this.versioniRecentiToolStripMenuItem.Text = "file multipli txt (.txt)";
            this.versioniRecentiToolStripMenuItem.Visible = false;
            this.versioniRecentiToolStripMenuItem.Click += new System.EventHandler(this.versioniRecentiToolStripMenuItem_Click);
            // 
            // versioniPrecedentiToolStripMenuItem
            // 
            this.versioniPrecedentiToolStripMenuItem.Name = "versioniPrecedentiToolStripMenuItem";
            this.versioniPrecedentiToolStripMenuItem.Size = new System.Drawing.Size(344, 22);
            this.versioniPrecedentiToolStripMenuItem.Text = "da file txt (versioni precedenti)";
            this.versioniPrecedentiToolStripMenuItem.Visible = false;
            this.versioniPrecedentiToolStripMenuItem.Click += new System.EventHandler(this.versioniPrecedentiToolStripMenuItem_Click);
            // 
            // completoDaFileUnicoVerAsteLegnotxtToolStripMenuItem
            // 
            this.completoDaFileUnicoVerAsteLegnotxtToolStripMenuItem.Name = "completoDaFileUnicoVerAsteLegnotxtToolStripMenuItem";
            this.completoDaFileUnicoVerAsteLegnotxtToolStripMenuItem.Size = new System.Drawing.Size(344, 22);
            this.completoDaFileUnicoVerAsteLegnotxtToolStripMenuItem.Text = "Input + sollecitazioni da file unico VerAsteLegno.txt";
            this.completoDaFileUnicoVerAsteLegnotxtToolStripMenuItem.Click += new System.EventHandler(this.completoDaFileUnicoVerAsteLegnotxtToolStripMenuItem_Click);
            // 
            // importaDatiDaRelazioneEdilusToolStripMenuItem
            // 
            this.importaDatiDaRelazioneEdilusToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sollecitazioniAstecsvToolStripMenuItem,
            this.relazioneDiCalcoloRTFToolStripMenuItem,
            this.ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem});
            this.importaDatiDaRelazioneEdilusToolStripMenuItem.Name = "importaDatiDaRelazioneEdilusToolStripMenuItem";
            this.importaDatiDaRelazioneEdilusToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.importaDatiDaRelazioneEdilusToolStripMenuItem.Text = " EDILUS";
            this.importaDatiDaRelazioneEdilusToolStripMenuItem.Click += new System.EventHandler(this.importaDatiDaRelazioneEdilusToolStripMenuItem_Click);
            // 
            // sollecitazioniAstecsvToolStripMenuItem
            // 
            this.sollecitazioniAstecsvToolStripMenuItem.Name = "sollecitazioniAstecsvToolStripMenuItem";
            this.sollecitazioniAstecsvToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this.sollecitazioniAstecsvToolStripMenuItem.Text = "sollecitazioni combinate aste (*.csv)";
            this.sollecitazioniAstecsvToolStripMenuItem.Click += new System.EventHandler(this.sollecitazioniAstecsvToolStripMenuItem_Click);
            // 
            // relazioneDiCalcoloRTFToolStripMenuItem
            // 
            this.relazioneDiCalcoloRTFToolStripMenuItem.Name = "relazioneDiCalcoloRTFToolStripMenuItem";
            this.relazioneDiCalcoloRTFToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this.relazioneDiCalcoloRTFToolStripMenuItem.Text = "relazione di calcolo RTF";
            this.relazioneDiCalcoloRTFToolStripMenuItem.Visible = false;
            this.relazioneDiCalcoloRTFToolStripMenuItem.Click += new System.EventHandler(this.relazioneDiCalcoloRTFToolStripMenuItem_Click);
            // 
            // ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem
            // 
            this.ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem.Name = "ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem";
            this.ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this.ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem.Text = "ordina sollecitazioni file csv per tipo combinazione";
            this.ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem.Visible = false;
            this.ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem.Click += new System.EventHandler(this.ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem_Click);
            // 
            // enExSysWinStrandToolStripMenuItem
            // 
            this.enExSysWinStrandToolStripMenuItem.Name = "enExSysWinStrandToolStripMenuItem";
            this.enExSysWinStrandToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.enExSysWinStrandToolStripMenuItem.Text = "En.Ex.Sys WinStrand";
            this.enExSysWinStrandToolStripMenuItem.Click += new System.EventHandler(this.enExSysWinStrandToolStripMenuItem_Click);
            // 
            // faTAeToolStripMenuItem
            // 
            this.faTAeToolStripMenuItem.Name = "faTAeToolStripMenuItem";
            this.faTAeToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.faTAeToolStripMenuItem.Text = "FaTA-e/next";
            this.faTAeToolStripMenuItem.Click += new System.EventHandler(this.faTAeToolStripMenuItem_Click);
            // 
            // importaDatiDaRelazioneIperspaceToolStripMenuItem
            // 
            this.importaDatiDaRelazioneIperspaceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.daFileProgettoToolStripMenuItem,
            this.daRelaizoneDiCalcolortfToolStripMenuItem});
            this.importaDatiDaRelazioneIperspaceToolStripMenuItem.Name = "importaDatiDaRelazioneIperspaceToolStripMenuItem";
            this.importaDatiDaRelazioneIperspaceToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.importaDatiDaRelazioneIperspaceToolStripMenuItem.Text = "IPERSPACE";
            this.importaDatiDaRelazioneIperspaceToolStripMenuItem.Click += new System.EventHandler(this.importaDatiDaRelazioneIperspaceToolStripMenuItem_Click);
            // 
            // daFileProgettoToolStripMenuItem
            // 
            this.daFileProgettoToolStripMenuItem.Name = "daFileProgettoToolStripMenuItem";
            this.daFileProgettoToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
            this.daFileProgettoToolStripMenuItem.Text = "da file interscambio kipModel (consigliato)";
            this.daFileProgettoToolStripMenuItem.Click += new System.EventHandler(this.daFileProgettoToolStripMenuItem_Click);
            // 
            // daRelaizoneDiCalcolortfToolStripMenuItem
            // 
            this.daRelaizoneDiCalcolortfToolStripMenuItem.Name = "daRelazioneDiCalcolortfToolStripMenuItem";
            this.daRelaizoneDiCalcolortfToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
            this.daRelaizoneDiCalcolortfToolStripMenuItem.Text = "da relazione di calcolo (rtf)";
            this.daRelaizoneDiCalcolortfToolStripMenuItem.Click += new System.EventHandler(this.daRelaizoneDiCalcolortfToolStripMenuItem_Click);
            // 
            // importaDatiDaRelazioneJASPToolStripMenuItem
            // 
            this.importaDatiDaRelazioneJASPToolStripMenuItem.Name = "importaDatiDaRelazioneJASPToolStripMenuItem";
            this.importaDatiDaRelazioneJASPToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.importaDatiDaRelazioneJASPToolStripMenuItem.Text = "JASP";
            this.importaDatiDaRelazioneJASPToolStripMenuItem.Click += new System.EventHandler(this.importaDatiDaRelazioneJASPToolStripMenuItem_Click);
            // 
            // importaDatiDaRelazioneMasterSAPToolStripMenuItem
            // 
            this.importaDatiDaRelazioneMasterSAPToolStripMenuItem.Name = "importaDatiDaRelazioneMasterSAPToolStripMenuItem";
            this.importaDatiDaRelazioneMasterSAPToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.importaDatiDaRelazioneMasterSAPToolStripMenuItem.Text = "MasterSAP";
            this.importaDatiDaRelazioneMasterSAPToolStripMenuItem.Click += new System.EventHandler(this.importaDatiDaRelazioneMasterSAPToolStripMenuItem_Click);
            // 
            // tsmMidas
            // 
            this.tsmMidas.Name = "tsmMidas";
            this.tsmMidas.Size = new System.Drawing.Size(293, 22);
            this.tsmMidas.Text = "MIDAS (solo sollecitazioni aste)";
            this.tsmMidas.Click += new System.EventHandler(this.tsmMidas_Click);
            // 
            // importaDatiDaToolStripMenuItem
            // 
            this.importaDatiDaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.relazioneCompletaODatiDiInputToolStripMenuItem1,
            this.soloSollecitazioniAstePerCombinazioniToolStripMenuItem});
            this.importaDatiDaToolStripMenuItem.Name = "importaDatiDaToolStripMenuItem";
            this.importaDatiDaToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.importaDatiDaToolStripMenuItem.Text = "MODEST";
            this.importaDatiDaToolStripMenuItem.Click += new System.EventHandler(this.importaDatiDaToolStripMenuItem_Click);
            // 
            // relazioneCompletaODatiDiInputToolStripMenuItem1
            // 
            this.relazioneCompletaODatiDiInputToolStripMenuItem1.Name = "relazioneCompletaODatiDiInputToolStripMenuItem1";
            this.relazioneCompletaODatiDiInputToolStripMenuItem1.Size = new System.Drawing.Size(287, 22);
            this.relazioneCompletaODatiDiInputToolStripMenuItem1.Text = "Relazione completa o dati di input";
            this.relazioneCompletaODatiDiInputToolStripMenuItem1.Click += new System.EventHandler(this.relazioneCompletaODatiDiInputToolStripMenuItem1_Click_1);
            // 
            // soloSollecitazioniAstePerCombinazioniToolStripMenuItem
            // 
            this.soloSollecitazioniAstePerCombinazioniToolStripMenuItem.Name = "soloSollecitazioniAstePerCombinazioniToolStripMenuItem";
            this.soloSollecitazioniAstePerCombinazioniToolStripMenuItem.Size = new System.Drawing.Size(287, 22);
            this.soloSollecitazioniAstePerCombinazioniToolStripMenuItem.Text = "Solo sollecitazioni aste per combinazioni";
            this.soloSollecitazioniAstePerCombinazioniToolStripMenuItem.Click += new System.EventHandler(this.soloSollecitazioniAstePerCombinazioniToolStripMenuItem_Click);
            // 
            // nolianToolStripMenuItem
            // 
            this.nolianToolStripMenuItem.Name = "nolianToolStripMenuItem";
            this.nolianToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.nolianToolStripMenuItem.Text = "Nolian";
            this.nolianToolStripMenuItem.Click += new System.EventHandler(this.nolianToolStripMenuItem_Click);
            // 
            // importaDatiDaRelazioneProgettoArchimedeToolStripMenuItem
            // 
            this.importaDatiDaRelazioneProgettoArchimedeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.datiDiInputToolStripMenuItem1,
            this.sollecitazioniToolStripMenuItem});
            this.importaDatiDaRelazioneProgettoArchimedeToolStripMenuItem.Name = "importaDatiDaRelazioneProgettoArchimedeToolStripMenuItem";
            this.importaDatiDaRelazioneProgettoArchimedeToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.importaDatiDaRelazioneProgettoArchimedeToolStripMenuItem.Text = "ProgettoArchimede";
            // 
            // datiDiInputToolStripMenuItem1
            // 
            this.datiDiInputToolStripMenuItem1.Name = "datiDiInputToolStripMenuItem1";
            this.datiDiInputToolStripMenuItem1.Size = new System.Drawing.Size(287, 22);
            this.datiDiInputToolStripMenuItem1.Text = "Relazione completa o dati di input";
            this.datiDiInputToolStripMenuItem1.Click += new System.EventHandler(this.datiDiInputToolStripMenuItem1_Click_1);
            // 
            // sollecitazioniToolStripMenuItem
            // 
            this.sollecitazioniToolStripMenuItem.Name = "sollecitazioniToolStripMenuItem";
            this.sollecitazioniToolStripMenuItem.Size = new System.Drawing.Size(287, 22);
            this.sollecitazioniToolStripMenuItem.Text = "Solo sollecitazioni aste per combinazioni";
            this.sollecitazioniToolStripMenuItem.Click += new System.EventHandler(this.sollecitazioniToolStripMenuItem_Click);
            // 
            // importaDatiProSAPToolStripMenuItem
            // 
            this.importaDatiProSAPToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.relazioneCompletaODatiDiInputToolStripMenuItem,
            this.stampaSollecitazioniAstePerCombinazioniToolStripMenuItem});
            this.importaDatiProSAPToolStripMenuItem.Name = "importaDatiProSAPToolStripMenuItem";
            this.importaDatiProSAPToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.importaDatiProSAPToolStripMenuItem.Text = "ProSAP";
            this.importaDatiProSAPToolStripMenuItem.Click += new System.EventHandler(this.importaDatiProSAPToolStripMenuItem_Click);
            // 
            // relazioneCompletaODatiDiInputToolStripMenuItem
            // 
            this.relazioneCompletaODatiDiInputToolStripMenuItem.Name = "relazioneCompletaODatiDiInputToolStripMenuItem";
            this.relazioneCompletaODatiDiInputToolStripMenuItem.Size = new System.Drawing.Size(287, 22);
            this.relazioneCompletaODatiDiInputToolStripMenuItem.Text = "Relazione completa o dati di input";
            this.relazioneCompletaODatiDiInputToolStripMenuItem.Click += new System.EventHandler(this.relazioneCompletaODatiDiInputToolStripMenuItem_Click);
            // 
            // stampaSollecitazioniAstePerCombinazioniToolStripMenuItem
            // 
            this.stampaSollecitazioniAstePerCombinazioniToolStripMenuItem.Name = "stampaSollecitazioniAstePerCombinazioniToolStripMenuItem";
            this.stampaSollecitazioniAstePerCombinazioniToolStripMenuItem.Size = new System.Drawing.Size(287, 22);
            this.stampaSollecitazioniAstePerCombinazioniToolStripMenuItem.Text = "Solo sollecitazioni aste per combinazioni";
            this.stampaSollecitazioniAstePerCombinazioniToolStripMenuItem.Click += new System.EventHandler(this.stampaSollecitazioniAstePerCombinazioniToolStripMenuItem_Click);
            // 
            // sAP2000ToolStripMenuItem
            // 
            this.sAP2000ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.leggiDaFileExcelxlsxToolStripMenuItem,
            this.daMultifilesCsvToolStripMenuItem,
            this.leggiDaFileRTFToolStripMenuItem});
            this.sAP2000ToolStripMenuItem.Name = "sAP2000ToolStripMenuItem";
            this.sAP2000ToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.sAP2000ToolStripMenuItem.Text = "SAP2000";
            this.sAP2000ToolStripMenuItem.Click += new System.EventHandler(this.sAP2000ToolStripMenuItem_Click);
            // 
            // leggiDaFileExcelxlsxToolStripMenuItem
            // 
            this.leggiDaFileExcelxlsxToolStripMenuItem.Name = "leggiDaFileExcelxlsxToolStripMenuItem";
            this.leggiDaFileExcelxlsxToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.leggiDaFileExcelxlsxToolStripMenuItem.Text = "leggi da file Excel (.xlsx)";
            this.leggiDaFileExcelxlsxToolStripMenuItem.Click += new System.EventHandler(this.leggiDaFileExcelxlsxToolStripMenuItem_Click);
            // 
            // daMultifilesCsvToolStripMenuItem
            // 
            this.daMultifilesCsvToolStripMenuItem.Name = "daMultifilesCsvToolStripMenuItem";
            this.daMultifilesCsvToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.daMultifilesCsvToolStripMenuItem.Text = "importa da file csv (più files)";
            this.daMultifilesCsvToolStripMenuItem.Click += new System.EventHandler(this.daMultifilesCsvToolStripMenuItem_Click);
            // 
            // leggiDaFileRTFToolStripMenuItem
            // 
            this.leggiDaFileRTFToolStripMenuItem.Enabled = false;
            this.leggiDaFileRTFToolStripMenuItem.Name = "leggiDaFileRTFToolStripMenuItem";
            this.leggiDaFileRTFToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.leggiDaFileRTFToolStripMenuItem.Text = "leggi da file RTF";
            this.leggiDaFileRTFToolStripMenuItem.Visible = false;
            this.leggiDaFileRTFToolStripMenuItem.Click += new System.EventHandler(this.leggiDaFileRTFToolStripMenuItem_Click);
            // 
            // importaDatiDaRelazioneSISMICADToolStripMenuItem
            // 
            this.importaDatiDaRelazioneSISMICADToolStripMenuItem.Name = "importaDatiDaRelazioneSISMICADToolStripMenuItem";
            this.importaDatiDaRelazioneSISMICADToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.importaDatiDaRelazioneSISMICADToolStripMenuItem.Text = "SISMICAD";
            this.importaDatiDaRelazioneSISMICADToolStripMenuItem.Click += new System.EventHandler(this.importaDatiDaRelazioneSISMICADToolStripMenuItem_Click);
            // 
            // sTRU3DToolStripMenuItem
            // 
            this.sTRU3DToolStripMenuItem.Name = "sTRU3DToolStripMenuItem";
            this.sTRU3DToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.sTRU3DToolStripMenuItem.Text = "STRU3D";
            this.sTRU3DToolStripMenuItem.Click += new System.EventHandler(this.sTRU3DToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(290, 6);
            // 
            // impostaSistemaDiRiferimentoLocaleAsteToolStripMenuItem
            // 
            this.impostaSistemaDiRiferimentoLocaleAsteToolStripMenuItem.Name = "impostaSistemaDiRiferimentoLocaleAsteToolStripMenuItem";
            this.impostaSistemaDiRiferimentoLocaleAsteToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.impostaSistemaDiRiferimentoLocaleAsteToolStripMenuItem.Text = "imposta sistema di riferimento locale aste";
            this.impostaSistemaDiRiferimentoLocaleAsteToolStripMenuItem.Click += new System.EventHandler(this.impostaSistemaDiRiferimentoLocaleAsteToolStripMenuItem_Click);
            // 
            // importDaPdfToolStripMenuItem
            // 
            this.importDaPdfToolStripMenuItem.Name = "importDaPdfToolStripMenuItem";
            this.importDaPdfToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.importDaPdfToolStripMenuItem.Text = "import da pdf";
            this.importDaPdfToolStripMenuItem.Visible = false;
            this.importDaPdfToolStripMenuItem.Click += new System.EventHandler(this.importDaPdfToolStripMenuItem_Click);
            // 
            // ricaricaDatiCDSToolStripMenuItem
            // 
            this.ricaricaDatiCDSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.datiInputToolStripMenuItem,
            this.carichiAstestampeDiServizioToolStripMenuItem1,
            this.datiOutputCDSToolStripMenuItem,
            this.tuttiToolStripMenuItem});
            this.ricaricaDatiCDSToolStripMenuItem.Name = "ricaricaDatiCDSToolStripMenuItem";
            this.ricaricaDatiCDSToolStripMenuItem.Size = new System.Drawing.Size(108, 20);
            this.ricaricaDatiCDSToolStripMenuItem.Text = "Ricarica dati CDS";
            this.ricaricaDatiCDSToolStripMenuItem.Visible = false;
            this.ricaricaDatiCDSToolStripMenuItem.Click += new System.EventHandler(this.ricaricaDatiCDSToolStripMenuItem_Click);
            // 
            // datiInputToolStripMenuItem
            // 
            this.datiInputToolStripMenuItem.Name = "datiInputToolStripMenuItem";
            this.datiInputToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.datiInputToolStripMenuItem.Text = "Dati Input";
            this.datiInputToolStripMenuItem.Click += new System.EventHandler(this.datiInputToolStripMenuItem_Click);
            // 
            // carichiAstestampeDiServizioToolStripMenuItem1
            // 
            this.carichiAstestampeDiServizioToolStripMenuItem1.Name = "carichiAstestampeDiServizioToolStripMenuItem1";
            this.carichiAstestampeDiServizioToolStripMenuItem1.Size = new System.Drawing.Size(240, 22);
            this.carichiAstestampeDiServizioToolStripMenuItem1.Text = "Carichi aste (stampe di servizio)";
            this.carichiAstestampeDiServizioToolStripMenuItem1.Click += new System.EventHandler(this.carichiAstestampeDiServizioToolStripMenuItem1_Click);
            // 
            // datiOutputCDSToolStripMenuItem
            // 
            this.datiOutputCDSToolStripMenuItem.Name = "datiOutputCDSToolStripMenuItem";
            this.datiOutputCDSToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.datiOutputCDSToolStripMenuItem.Text = "Dati Output CDS";
            this.datiOutputCDSToolStripMenuItem.Click += new System.EventHandler(this.datiOutputCDSToolStripMenuItem_Click);
            // 
            // tuttiToolStripMenuItem
            // 
            this.tuttiToolStripMenuItem.Name = "tuttiToolStripMenuItem";
            this.tuttiToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.tuttiToolStripMenuItem.Text = "Rileggi tutto";
            this.tuttiToolStripMenuItem.Click += new System.EventHandler(this.tuttiToolStripMenuItem_Click);
            // 
            // condizioniDiCaricoToolStripMenuItem
            // 
            this.condizioniDiCaricoToolStripMenuItem.Name = "condizioniDiCaricoToolStripMenuItem";
            this.condizioniDiCaricoToolStripMenuItem.Size = new System.Drawing.Size(124, 20);
            this.condizioniDiCaricoToolStripMenuItem.Text = "Condizioni di carico";
            this.condizioniDiCaricoToolStripMenuItem.Visible = false;
            this.condizioniDiCaricoToolStripMenuItem.Click += new System.EventHandler(this.condizioniDiCaricoToolStripMenuItem_Click);
            // 
            // combinazioniDiCaricoToolStripMenuItem
            // 
            this.combinazioniDiCaricoToolStripMenuItem.Name = "combinazioniDiCaricoToolStripMenuItem";
            this.combinazioniDiCaricoToolStripMenuItem.Size = new System.Drawing.Size(141, 20);
            this.combinazioniDiCaricoToolStripMenuItem.Text = "Combinazioni di carico";
            this.combinazioniDiCaricoToolStripMenuItem.Visible = false;
            this.combinazioniDiCaricoToolStripMenuItem.Click += new System.EventHandler(this.combinazioniDiCaricoToolStripMenuItem_Click);
            // 
            // carichiEstremoAstaToolStripMenuItem
            // 
            this.carichiEstremoAstaToolStripMenuItem.Name = "carichiEstremoAstaToolStripMenuItem";
            this.carichiEstremoAstaToolStripMenuItem.Size = new System.Drawing.Size(126, 20);
            this.carichiEstremoAstaToolStripMenuItem.Text = "Carichi estremo asta";
            this.carichiEstremoAstaToolStripMenuItem.Visible = false;
            this.carichiEstremoAstaToolStripMenuItem.Click += new System.EventHandler(this.carichiEstremoAstaToolStripMenuItem_Click);
            // 
            // reazVincolareToolStripMenuItem
            // 
            this.reazVincolareToolStripMenuItem.Name = "reazVincolareToolStripMenuItem";
            this.reazVincolareToolStripMenuItem.Size = new System.Drawing.Size(97, 20);
            this.reazVincolareToolStripMenuItem.Text = "Reaz. vincolare";
            this.reazVincolareToolStripMenuItem.Visible = false;
            this.reazVincolareToolStripMenuItem.Click += new System.EventHandler(this.reazVincolareToolStripMenuItem_Click);
            // 
            // salvaDatiToolStripMenuItem
            // 
            this.salvaDatiToolStripMenuItem.Name = "salvaDatiToolStripMenuItem";
            this.salvaDatiToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            this.salvaDatiToolStripMenuItem.Text = "Salva dati";
            this.salvaDatiToolStripMenuItem.Click += new System.EventHandler(this.salvaDatiToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(85, 20);
            this.toolStripMenuItem1.Text = "Help on-line";
            this.toolStripMenuItem1.ToolTipText = "breve guida on line alla procedura di import dati";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.salvaToolStripButton,
            this.toolStripSeparator,
            this.tsb_stop,
            this.tsl_wait});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1025, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // salvaToolStripButton
            // 
            this.salvaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.salvaToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("salvaToolStripButton.Image")));
            this.salvaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.salvaToolStripButton.Name = "salvaToolStripButton";
            this.salvaToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.salvaToolStripButton.Text = "&Salva";
            this.salvaToolStripButton.ToolTipText = "Salva dati importati";
            this.salvaToolStripButton.Click += new System.EventHandler(this.salvaToolStripButton_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_stop
            // 
            this.tsb_stop.BackColor = System.Drawing.Color.Red;
            this.tsb_stop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsb_stop.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.tsb_stop.ForeColor = System.Drawing.Color.White;
            this.tsb_stop.Image = ((System.Drawing.Image)(resources.GetObject("tsb_stop.Image")));
            this.tsb_stop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_stop.Margin = new System.Windows.Forms.Padding(1);
            this.tsb_stop.Name = "tsb_stop";
            this.tsb_stop.Size = new System.Drawing.Size(85, 23);
            this.tsb_stop.Tag = "ok";
            this.tsb_stop.Text = "interrompi";
            this.tsb_stop.ToolTipText = "interrompi import dati";
            this.tsb_stop.Visible = false;
            this.tsb_stop.Click += new System.EventHandler(this.tsb_stop_Click);
            // 
            // tsl_wait
            // 
            this.tsl_wait.BackColor = System.Drawing.Color.Transparent;
            this.tsl_wait.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.tsl_wait.Image = ((System.Drawing.Image)(resources.GetObject("tsl_wait.Image")));
            this.tsl_wait.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsl_wait.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsl_wait.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.tsl_wait.Name = "tsl_wait";
            this.tsl_wait.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.tsl_wait.Size = new System.Drawing.Size(217, 22);
            this.tsl_wait.Text = "Attendere! lettura dei dati in corso......";
            this.tsl_wait.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statuslabel,
            this.progressbar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 533);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1025, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statuslabel
            // 
            this.statuslabel.Name = "statuslabel";
            this.statuslabel.Size = new System.Drawing.Size(38, 17);
            this.statuslabel.Text = "status";
            this.statuslabel.Visible = false;
            // 
            // progressbar
            // 
            this.progressbar.Name = "progressbar";
            this.progressbar.Size = new System.Drawing.Size(100, 16);
            this.progressbar.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 49);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.PG1);
            this.splitContainer1.Size = new System.Drawing.Size(1025, 484);
            this.splitContainer1.SplitterDistance = 635;
            this.splitContainer1.TabIndex = 3;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.RTB1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.WB1);
            this.splitContainer2.Size = new System.Drawing.Size(635, 484);
            this.splitContainer2.SplitterDistance = 391;
            this.splitContainer2.TabIndex = 0;
            // 
            // RTB1
            // 
            this.RTB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB1.Location = new System.Drawing.Point(0, 0);
            this.RTB1.Name = "RTB1";
            this.RTB1.Size = new System.Drawing.Size(635, 391);
            this.RTB1.TabIndex = 0;
            this.RTB1.Text = "";
            // 
            // WB1
            // 
            this.WB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WB1.Location = new System.Drawing.Point(0, 0);
            this.WB1.MinimumSize = new System.Drawing.Size(20, 20);
            this.WB1.Name = "WB1";
            this.WB1.Size = new System.Drawing.Size(635, 89);
            this.WB1.TabIndex = 0;
            // 
            // PG1
            // 
            this.PG1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PG1.Location = new System.Drawing.Point(0, 0);
            this.PG1.Name = "PG1";
            this.PG1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("PG1.OcxState")));
            this.PG1.Size = new System.Drawing.Size(386, 484);
            this.PG1.TabIndex = 1;
            this.PG1.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.PG1_ValueChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            // 
            // frmImportCDS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1025, 555);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmImportCDS";
            this.Text = "Leggi carichi da progetto strutturale";
            this.Load += new System.EventHandler(this.frmImportCDS_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmImportCDS_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PG1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
