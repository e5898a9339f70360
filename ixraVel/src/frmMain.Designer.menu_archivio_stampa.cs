namespace ixraVel
{
    public partial class frmMain
    {
        /// <summary>
        /// Main menu, first half: Impostazioni (rest), Archivio, Strumenti, Importa, Calcola, Risultati, Link utili, Visualizza, Verifica, Tavole esecutivi, Stampa.
        /// </summary>
        private void InitializeComponentPart3()
        {
            this.formDatiToolStripMenuItem.Text = "form dati";
            // 
            // cboVisualThemePG1
            // 
            this.cboVisualThemePG1.Items.AddRange(new object[] {
                        "default",
                        "semplice",
                        "Office2003",
                        "OfficeXP"});
            this.cboVisualThemePG1.Name = "cboVisualThemePG1";
            this.cboVisualThemePG1.Text = "default";
            this.cboVisualThemePG1.SelectedIndexChanged += new System.EventHandler(this.cboVisualThemePG1_SelectedIndexChanged);
            this.cboVisualThemePG1.Click += new System.EventHandler(this.cboVisualThemePG1_Click);
            // 
            // mnuParamStampa
            // 
            this.mnuParamStampa.Name = "mnuParamStampa";
            this.mnuParamStampa.Text = "parametri di stampa";
            this.mnuParamStampa.Click += new System.EventHandler(this.mappeINGVToolStripMenuItem_Click);
            // 
            // finestreToolStripMenuItem
            // 
            this.finestreToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.allineaVerticalmenteToolStripMenuItem});
            this.finestreToolStripMenuItem.Name = "finestreToolStripMenuItem";
            this.finestreToolStripMenuItem.Text = "finestre";
            // 
            // allineaVerticalmenteToolStripMenuItem
            // 
            this.allineaVerticalmenteToolStripMenuItem.Name = "allineaVerticalmenteToolStripMenuItem";
            this.allineaVerticalmenteToolStripMenuItem.Text = "allinea verticalmente";
            this.allineaVerticalmenteToolStripMenuItem.Click += new System.EventHandler(this.allineaVerticalmenteToolStripMenuItem_Click_1);
            // 
            // archivioToolStripMenuItem
            // 
            this.archivioToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.componentiToolStripMenuItem,
            this.materialiToolStripMenuItem,
            this.solaiToolStripMenuItem,
            this.archiviocarichiToolStripMenuItem,
            this.vitiWTDoppioFilettoToolStripMenuItem});
            this.archivioToolStripMenuItem.Name = "archivioToolStripMenuItem";
            this.archivioToolStripMenuItem.Text = "Archivio";
            // 
            // componentiToolStripMenuItem
            // 
            this.componentiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.ancorantiToolStripMenuItem,
            this.scarpeToolStripMenuItem,
            this.staffeAluToolStripMenuItem,
            this.angolariToolStripMenuItem});
            this.componentiToolStripMenuItem.Name = "componentiToolStripMenuItem";
            this.componentiToolStripMenuItem.Text = "componenti";
            this.componentiToolStripMenuItem.Visible = false;
            // 
            // ancorantiToolStripMenuItem
            // 
            this.ancorantiToolStripMenuItem.Name = "ancorantiToolStripMenuItem";
            this.ancorantiToolStripMenuItem.Text = "ancoranti";
            this.ancorantiToolStripMenuItem.Click += new System.EventHandler(this.ancorantiToolStripMenuItem_Click);
            // 
            // scarpeToolStripMenuItem
            // 
            this.scarpeToolStripMenuItem.Name = "scarpeToolStripMenuItem";
            this.scarpeToolStripMenuItem.Text = "scarpe";
            this.scarpeToolStripMenuItem.Click += new System.EventHandler(this.scarpeToolStripMenuItem_Click);
            // 
            // staffeAluToolStripMenuItem
            // 
            this.staffeAluToolStripMenuItem.Name = "staffeAluToolStripMenuItem";
            this.staffeAluToolStripMenuItem.Text = "staffe in alluminio";
            this.staffeAluToolStripMenuItem.Click += new System.EventHandler(this.staffeAluToolStripMenuItem_Click);
            // 
            // angolariToolStripMenuItem
            // 
            this.angolariToolStripMenuItem.Name = "angolariToolStripMenuItem";
            this.angolariToolStripMenuItem.Text = "angolari";
            this.angolariToolStripMenuItem.Click += new System.EventHandler(this.angolariToolStripMenuItem_Click);
            // 
            // materialiToolStripMenuItem
            // 
            this.materialiToolStripMenuItem.Name = "materialiToolStripMenuItem";
            this.materialiToolStripMenuItem.Text = "materiali";
            this.materialiToolStripMenuItem.Click += new System.EventHandler(this.materialiToolStripMenuItem_Click);
            // 
            // solaiToolStripMenuItem
            // 
            this.solaiToolStripMenuItem.Name = "solaiToolStripMenuItem";
            this.solaiToolStripMenuItem.Text = "solai";
            this.solaiToolStripMenuItem.Click += new System.EventHandler(this.solaiToolStripMenuItem_Click);
            // 
            // archiviocarichiToolStripMenuItem
            // 
            this.archiviocarichiToolStripMenuItem.Name = "archiviocarichiToolStripMenuItem";
            this.archiviocarichiToolStripMenuItem.Text = "carichi";
            // 
            // vitiWTDoppioFilettoToolStripMenuItem
            // 
            this.vitiWTDoppioFilettoToolStripMenuItem.Name = "vitiWTDoppioFilettoToolStripMenuItem";
            this.vitiWTDoppioFilettoToolStripMenuItem.Text = "viti WT a doppio filetto";
            this.vitiWTDoppioFilettoToolStripMenuItem.Click += new System.EventHandler(this.vitiWTDoppioFilettoToolStripMenuItem_Click);
            // 
            // kipToolsToolStripMenuItem
            // 
            this.kipToolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.cDSImportToolStripMenuItem,
            this.ProgettoJASPToolStripMenuItem,
            this.importaSobstrutturaLegnoSISMICADToolStripMenuItem,
            this.toolStripSeparator37,
            this.verificaSaldaturaCordoniDangoloToolStripMenuItem,
            this.ImportaParetiXLAMDaCDSToolStripMenuItem,
            this.rileggiDatiXLAMDaStampeCDSToolStripMenuItem,
            this.reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem,
            this.toolStripSeparator52,
            this.verificaAstaInAlluminioToolStripMenuItem});
            this.kipToolsToolStripMenuItem.Name = "kipToolsToolStripMenuItem";
            this.kipToolsToolStripMenuItem.Text = "Strumenti";
            // 
            // cDSImportToolStripMenuItem
            // 
            this.cDSImportToolStripMenuItem.Name = "cDSImportToolStripMenuItem";
            this.cDSImportToolStripMenuItem.Text = "CDS import";
            this.cDSImportToolStripMenuItem.Click += new System.EventHandler(this.cDSImportToolStripMenuItem_Click);
            // 
            // ProgettoJASPToolStripMenuItem
            // 
            this.ProgettoJASPToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.importaSottostrutturaLegnoToolStripMenuItem,
            this.ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem});
            this.ProgettoJASPToolStripMenuItem.Name = "ProgettoJASPToolStripMenuItem";
            this.ProgettoJASPToolStripMenuItem.Text = "progetto JASP";
            this.ProgettoJASPToolStripMenuItem.Click += new System.EventHandler(this.ProgettoJASPToolStripMenuItem_Click);
            // 
            // importaSottostrutturaLegnoToolStripMenuItem
            // 
            this.importaSottostrutturaLegnoToolStripMenuItem.Name = "importaSottostrutturaLegnoToolStripMenuItem";
            this.importaSottostrutturaLegnoToolStripMenuItem.Text = "importa sottostruttura legno";
            this.importaSottostrutturaLegnoToolStripMenuItem.Click += new System.EventHandler(this.importaSottostrutturaLegnoToolStripMenuItem_Click);
            // 
            // ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem
            // 
            this.ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.sinteticainviluppoVerificheToolStripMenuItem,
            this.estesatutteLeSollecitazioniToolStripMenuItem,
            this.stampaTabulatiEstesitutteLeCombinazioniToolStripMenuItem});
            this.ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem.Name = "ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem";
            this.ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem.Text = "stampa relazione verifica aste";
            this.ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem.Enabled = false;
            // 
            // sinteticainviluppoVerificheToolStripMenuItem
            // 
            this.sinteticainviluppoVerificheToolStripMenuItem.Name = "sinteticainviluppoVerificheToolStripMenuItem";
            this.sinteticainviluppoVerificheToolStripMenuItem.Text = "sintetica (inviluppo verifiche)";
            this.sinteticainviluppoVerificheToolStripMenuItem.Click += new System.EventHandler(this.sinteticainviluppoVerificheToolStripMenuItem_Click);
            // 
            // estesatutteLeSollecitazioniToolStripMenuItem
            // 
            this.estesatutteLeSollecitazioniToolStripMenuItem.Name = "estesatutteLeSollecitazioniToolStripMenuItem";
            this.estesatutteLeSollecitazioniToolStripMenuItem.Text = "estesa (tutte le sollecitazioni)";
            this.estesatutteLeSollecitazioniToolStripMenuItem.Click += new System.EventHandler(this.estesatutteLeSollecitazioniToolStripMenuItem_Click);
            // 
            // stampaTabulatiEstesitutteLeCombinazioniToolStripMenuItem
            // 
            this.stampaTabulatiEstesitutteLeCombinazioniToolStripMenuItem.Name = "stampaTabulatiEstesitutteLeCombinazioniToolStripMenuItem";
            this.stampaTabulatiEstesitutteLeCombinazioniToolStripMenuItem.Text = "stampa tabulati estesi (tutte le combinazioni)";
            this.stampaTabulatiEstesitutteLeCombinazioniToolStripMenuItem.Click += new System.EventHandler(this.stampaTabulatiEstesitutteLeCombinazioniToolStripMenuItem_Click);
            // 
            // importaSobstrutturaLegnoSISMICADToolStripMenuItem
            // 
            this.importaSobstrutturaLegnoSISMICADToolStripMenuItem.Name = "importaSobstrutturaLegnoSISMICADToolStripMenuItem";
            this.importaSobstrutturaLegnoSISMICADToolStripMenuItem.Text = "importa sottostruttura legno SISMICAD";
            this.importaSobstrutturaLegnoSISMICADToolStripMenuItem.Click += new System.EventHandler(this.importaSobstrutturaLegnoSISMICADToolStripMenuItem_Click);
            // 
            // toolStripSeparator37
            // 
            this.toolStripSeparator37.Name = "toolStripSeparator37";
            // 
            // verificaSaldaturaCordoniDangoloToolStripMenuItem
            // 
            this.verificaSaldaturaCordoniDangoloToolStripMenuItem.Name = "verificaSaldaturaCordoniDangoloToolStripMenuItem";
            this.verificaSaldaturaCordoniDangoloToolStripMenuItem.Text = "verifica saldatura cordoni d'angolo";
            this.verificaSaldaturaCordoniDangoloToolStripMenuItem.Click += new System.EventHandler(this.verificaSaldaturaCordoniDangoloToolStripMenuItem_Click);
            // 
            // ImportaParetiXLAMDaCDSToolStripMenuItem
            // 
            this.ImportaParetiXLAMDaCDSToolStripMenuItem.Name = "ImportaParetiXLAMDaCDSToolStripMenuItem";
            this.ImportaParetiXLAMDaCDSToolStripMenuItem.Text = "Importa pareti X-LAM da dati CDS";
            this.ImportaParetiXLAMDaCDSToolStripMenuItem.Click += new System.EventHandler(this.verificaParetiXLAMDaCDSToolStripMenuItem_Click);
            // 
            // rileggiDatiXLAMDaStampeCDSToolStripMenuItem
            // 
            this.rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Name = "rileggiDatiXLAMDaStampeCDSToolStripMenuItem";
            this.rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Text = "Rileggi dati XLAM da stampe CDS";
            this.rileggiDatiXLAMDaStampeCDSToolStripMenuItem.Click += new System.EventHandler(this.rileggiDatiXLAMDaStampeCDSToolStripMenuItem_Click);
            // 
            // reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem
            // 
            this.reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Name = "reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem";
            this.reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Text = "Re-importa solo sollecitazioni da dati esterni";
            this.reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem.Click += new System.EventHandler(this.reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem_Click);
            // 
            // toolStripSeparator52
            // 
            this.toolStripSeparator52.Name = "toolStripSeparator52";
            // 
            // verificaAstaInAlluminioToolStripMenuItem
            // 
            this.verificaAstaInAlluminioToolStripMenuItem.Name = "verificaAstaInAlluminioToolStripMenuItem";
            this.verificaAstaInAlluminioToolStripMenuItem.Text = "verifica asta in alluminio";
            this.verificaAstaInAlluminioToolStripMenuItem.Click += new System.EventHandler(this.verificaAstaInAlluminioToolStripMenuItem_Click);
            // 
            // ImporttoolStripMenuItem
            // 
            this.ImporttoolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.ImportDatiPrjExtToolStripMenuItem,
            this.toolStripSeparator23,
            this.scegliFileDatiImportatiEsistenteToolStripMenuItem,
            this.scegliFileDatiEsistentesoloSollecitazioniToolStripMenuItem,
            this.salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem,
            this.salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem,
            this.toolStripSeparator51,
            this.toolStripMenuItem5});
            this.ImporttoolStripMenuItem.Name = "ImporttoolStripMenuItem";
            this.ImporttoolStripMenuItem.Text = "Importa";
            // 
            // ImportDatiPrjExtToolStripMenuItem
            // 
            this.ImportDatiPrjExtToolStripMenuItem.Name = "ImportDatiPrjExtToolStripMenuItem";
            this.ImportDatiPrjExtToolStripMenuItem.Text = "Importa dati da progetto esterno";
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            // 
            // scegliFileDatiImportatiEsistenteToolStripMenuItem
            // 
            this.scegliFileDatiImportatiEsistenteToolStripMenuItem.Name = "scegliFileDatiImportatiEsistenteToolStripMenuItem";
            this.scegliFileDatiImportatiEsistenteToolStripMenuItem.Text = "scegli file dati importati esistente";
            this.scegliFileDatiImportatiEsistenteToolStripMenuItem.Click += new System.EventHandler(this.scegliFileDatiImportatiEsistenteToolStripMenuItem_Click);
            // 
            // scegliFileDatiEsistentesoloSollecitazioniToolStripMenuItem
            // 
            this.scegliFileDatiEsistentesoloSollecitazioniToolStripMenuItem.Name = "scegliFileDatiEsistentesoloSollecitazioniToolStripMenuItem";
            this.scegliFileDatiEsistentesoloSollecitazioniToolStripMenuItem.Text = "scegli file dati esistente (solo sollecitazioni)";
            this.scegliFileDatiEsistentesoloSollecitazioniToolStripMenuItem.Click += new System.EventHandler(this.scegliFileDatiEsistentesoloSollecitazioniToolStripMenuItem_Click);
            // 
            // salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem
            // 
            this.salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem.Name = "salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem";
            this.salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem.Text = "salva file dati importati da progetto esterno";
            this.salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem.Enabled = false;
            this.salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem.Click += new System.EventHandler(this.salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem_Click);
            // 
            // salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem
            // 
            this.salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem.Name = "salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem";
            this.salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem.Text = "salva file sollecitazioni importate da progetto esterno";
            this.salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem.Enabled = false;
            this.salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem.Click += new System.EventHandler(this.salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem_Click);
            // 
            // toolStripSeparator51
            // 
            this.toolStripSeparator51.Name = "toolStripSeparator51";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.toolStripMenuItem27,
            this.toolStripMenuItem29,
            this.toolStripMenuItem33});
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Text = "verifica sottostruttura legno";
            // 
            // toolStripMenuItem27
            // 
            this.toolStripMenuItem27.Name = "toolStripMenuItem27";
            this.toolStripMenuItem27.Text = "importa sottostruttura legno JASP";
            this.toolStripMenuItem27.Click += new System.EventHandler(this.toolStripMenuItem27_Click);
            // 
            // toolStripMenuItem29
            // 
            this.toolStripMenuItem29.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.toolStripMenuItem30,
            this.toolStripMenuItem31,
            this.toolStripMenuItem32});
            this.toolStripMenuItem29.Name = "toolStripMenuItem29";
            this.toolStripMenuItem29.Text = "stampa relazione verifica aste";
            // 
            // toolStripMenuItem30
            // 
            this.toolStripMenuItem30.Name = "toolStripMenuItem30";
            this.toolStripMenuItem30.Text = "sintetica (inviluppo verifiche)";
            // 
            // toolStripMenuItem31
            // 
            this.toolStripMenuItem31.Name = "toolStripMenuItem31";
            this.toolStripMenuItem31.Text = "estesa (tutte le sollecitazioni)";
            // 
            // toolStripMenuItem32
            // 
            this.toolStripMenuItem32.Name = "toolStripMenuItem32";
            this.toolStripMenuItem32.Text = "tabulati estesi (tutte le combinazioni)";
            // 
            // toolStripMenuItem33
            // 
            this.toolStripMenuItem33.Name = "toolStripMenuItem33";
            this.toolStripMenuItem33.Text = "importa sottostruttura legno SISMICAD";
            this.toolStripMenuItem33.Click += new System.EventHandler(this.toolStripMenuItem33_Click);
            // 
            // calcolaToolStripMenuItem
            // 
            this.calcolaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.strutturaToolStripMenuItem,
            this.soloVerificadaValoriImpostiToolStripMenuItem,
            this.visualizzaCondizioniCaricoToolStripMenuItem,
            this.combinazioniDiCalcoloToolStripMenuItem,
            this.caricoNeveToolStripMenuItem});
            this.calcolaToolStripMenuItem.Name = "calcolaToolStripMenuItem";
            this.calcolaToolStripMenuItem.Text = "Calcola";
            // 
            // strutturaToolStripMenuItem
            // 
            this.strutturaToolStripMenuItem.Name = "strutturaToolStripMenuItem";
            this.strutturaToolStripMenuItem.Text = "struttura";
            this.strutturaToolStripMenuItem.Click += new System.EventHandler(this.strutturaToolStripMenuItem_Click);
            // 
            // soloVerificadaValoriImpostiToolStripMenuItem
            // 
            this.soloVerificadaValoriImpostiToolStripMenuItem.Name = "soloVerificadaValoriImpostiToolStripMenuItem";
            this.soloVerificadaValoriImpostiToolStripMenuItem.Text = "solo verifica (da valori imposti)";
            // 
            // visualizzaCondizioniCaricoToolStripMenuItem
            // 
            this.visualizzaCondizioniCaricoToolStripMenuItem.Name = "visualizzaCondizioniCaricoToolStripMenuItem";
            this.visualizzaCondizioniCaricoToolStripMenuItem.Text = "condizioni di carico";
            this.visualizzaCondizioniCaricoToolStripMenuItem.Click += new System.EventHandler(this.visualizzaCondizioniCaricoToolStripMenuItem_Click);
            // 
            // combinazioniDiCalcoloToolStripMenuItem
            // 
            this.combinazioniDiCalcoloToolStripMenuItem.Name = "combinazioniDiCalcoloToolStripMenuItem";
            this.combinazioniDiCalcoloToolStripMenuItem.Text = "combinazioni di calcolo";
            this.combinazioniDiCalcoloToolStripMenuItem.Click += new System.EventHandler(this.combinazioniDiCalcoloToolStripMenuItem_Click);
            // 
            // caricoNeveToolStripMenuItem
            // 
            this.caricoNeveToolStripMenuItem.Name = "caricoNeveToolStripMenuItem";
            this.caricoNeveToolStripMenuItem.Text = "carico neve";
            this.caricoNeveToolStripMenuItem.Click += new System.EventHandler(this.caricoNeveToolStripMenuItem_Click);
            // 
            // visulRisultatiToolStripMenuItem
            // 
            this.visulRisultatiToolStripMenuItem.Name = "visulRisultatiToolStripMenuItem";
            this.visulRisultatiToolStripMenuItem.Text = "Risultati";
            this.visulRisultatiToolStripMenuItem.Click += new System.EventHandler(this.visulRisultatiToolStripMenuItem_Click);
            // 
            // linkUtiliToolStripMenuItem
            // 
            this.linkUtiliToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.schedeProduttoriToolStripMenuItem,
            this.nTC2008ToolStripMenuItem,
            this.caricoNeveToolStripMenuItem1});
            this.linkUtiliToolStripMenuItem.Name = "linkUtiliToolStripMenuItem";
            this.linkUtiliToolStripMenuItem.Text = "Link utili";
            this.linkUtiliToolStripMenuItem.Click += new System.EventHandler(this.linkUtiliToolStripMenuItem_Click);
            // 
            // schedeProduttoriToolStripMenuItem
            // 
            this.schedeProduttoriToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.hiltiAncorantiChimiciToolStripMenuItem,
            this.hiltiAncorantiMeccaniciToolStripMenuItem,
            this.rothoblaasToolStripMenuItem});
            this.schedeProduttoriToolStripMenuItem.Name = "schedeProduttoriToolStripMenuItem";
            this.schedeProduttoriToolStripMenuItem.Text = "schede produttori";
            // 
            // hiltiAncorantiChimiciToolStripMenuItem
            // 
            this.hiltiAncorantiChimiciToolStripMenuItem.Name = "hiltiAncorantiChimiciToolStripMenuItem";
            this.hiltiAncorantiChimiciToolStripMenuItem.Text = "Hilti ancoranti chimici";
            this.hiltiAncorantiChimiciToolStripMenuItem.Click += new System.EventHandler(this.hiltiAncorantiChimiciToolStripMenuItem_Click);
            // 
            // hiltiAncorantiMeccaniciToolStripMenuItem
            // 
            this.hiltiAncorantiMeccaniciToolStripMenuItem.Name = "hiltiAncorantiMeccaniciToolStripMenuItem";
            this.hiltiAncorantiMeccaniciToolStripMenuItem.Text = "Hilti ancoranti meccanici";
            this.hiltiAncorantiMeccaniciToolStripMenuItem.Click += new System.EventHandler(this.hiltiAncorantiMeccaniciToolStripMenuItem_Click);
            // 
            // rothoblaasToolStripMenuItem
            // 
            this.rothoblaasToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.angolaridocTecnicaToolStripMenuItem,
            this.giunzioniaScomparsaToolStripMenuItem,
            this.scarpeToolStripMenuItem1,
            this.vitiWTADoppioFilettoToolStripMenuItem,
            this.catalogoRothofixingToolStripMenuItem});
            this.rothoblaasToolStripMenuItem.Name = "rothoblaasToolStripMenuItem";
            this.rothoblaasToolStripMenuItem.Text = "Rothoblaas";
            this.rothoblaasToolStripMenuItem.Click += new System.EventHandler(this.rothoblaasToolStripMenuItem_Click);
            // 
            // angolaridocTecnicaToolStripMenuItem
            // 
            this.angolaridocTecnicaToolStripMenuItem.Name = "angolaridocTecnicaToolStripMenuItem";
            this.angolaridocTecnicaToolStripMenuItem.Text = "angolari (doc. tecnica)";
            this.angolaridocTecnicaToolStripMenuItem.Click += new System.EventHandler(this.angolaridocTecnicaToolStripMenuItem_Click);
            // 
            // giunzioniaScomparsaToolStripMenuItem
            // 
            this.giunzioniaScomparsaToolStripMenuItem.Name = "giunzioniaScomparsaToolStripMenuItem";
            this.giunzioniaScomparsaToolStripMenuItem.Text = "giunzioni a scomparsa";
            this.giunzioniaScomparsaToolStripMenuItem.Click += new System.EventHandler(this.giunzioniaScomparsaToolStripMenuItem_Click);
            // 
            // scarpeToolStripMenuItem1
            // 
            this.scarpeToolStripMenuItem1.Name = "scarpeToolStripMenuItem1";
            this.scarpeToolStripMenuItem1.Text = "scarpe";
            this.scarpeToolStripMenuItem1.Click += new System.EventHandler(this.scarpeToolStripMenuItem1_Click);
            // 
            // vitiWTADoppioFilettoToolStripMenuItem
            // 
            this.vitiWTADoppioFilettoToolStripMenuItem.Name = "vitiWTADoppioFilettoToolStripMenuItem";
            this.vitiWTADoppioFilettoToolStripMenuItem.Text = "viti WT a doppio filetto";
            this.vitiWTADoppioFilettoToolStripMenuItem.Click += new System.EventHandler(this.vitiWTADoppioFilettoToolStripMenuItem_Click);
            // 
            // catalogoRothofixingToolStripMenuItem
            // 
            this.catalogoRothofixingToolStripMenuItem.Name = "catalogoRothofixingToolStripMenuItem";
            this.catalogoRothofixingToolStripMenuItem.Text = "catalogo Rothofixing";
            this.catalogoRothofixingToolStripMenuItem.Click += new System.EventHandler(this.catalogoRothofixingToolStripMenuItem_Click);
            // 
            // nTC2008ToolStripMenuItem
            // 
            this.nTC2008ToolStripMenuItem.Name = "nTC2008ToolStripMenuItem";
            this.nTC2008ToolStripMenuItem.Text = "NTC 2008";
            // 
            // caricoNeveToolStripMenuItem1
            // 
            this.caricoNeveToolStripMenuItem1.Name = "caricoNeveToolStripMenuItem1";
            this.caricoNeveToolStripMenuItem1.Text = "carico neve";
            this.caricoNeveToolStripMenuItem1.Click += new System.EventHandler(this.caricoNeveToolStripMenuItem1_Click);
            // 
            // visualizzaToolStripMenuItem
            // 
            this.visualizzaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.spettriToolStripMenuItem,
            this.risultatiCalcoloToolStripMenuItem});
            this.visualizzaToolStripMenuItem.Name = "visualizzaToolStripMenuItem";
            this.visualizzaToolStripMenuItem.Text = "Visualizza";
            // 
            // spettriToolStripMenuItem
            // 
            this.spettriToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.spettriToolStripMenuItem1});
            this.spettriToolStripMenuItem.Name = "spettriToolStripMenuItem";
            this.spettriToolStripMenuItem.Text = "spettri";
            // 
            // spettriToolStripMenuItem1
            // 
            this.spettriToolStripMenuItem1.Name = "spettriToolStripMenuItem1";
            this.spettriToolStripMenuItem1.Text = "spettri di risposta";
            this.spettriToolStripMenuItem1.Click += new System.EventHandler(this.spettriToolStripMenuItem1_Click);
            // 
            // risultatiCalcoloToolStripMenuItem
            // 
            this.risultatiCalcoloToolStripMenuItem.Name = "risultatiCalcoloToolStripMenuItem";
            this.risultatiCalcoloToolStripMenuItem.Text = "risultati calcolo";
            // 
            // verificaToolStripMenuItem
            // 
            this.verificaToolStripMenuItem.Name = "verificaToolStripMenuItem";
            this.verificaToolStripMenuItem.Text = "Verifica unione";
            this.verificaToolStripMenuItem.Click += new System.EventHandler(this.verificaToolStripMenuItem_Click);
            // 
            // tavoleEsecutiviToolStripMenuItem
            // 
            this.tavoleEsecutiviToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.stampaEsecutivoUnioneAttualeToolStripMenuItem,
            this.toolStripSeparator39,
            this.impostazioneToolStripMenuItem,
            this.stampaTavoleToolStripMenuItem,
            this.StampaDisegniSingolitsm,
            this.toolStripSeparator7,
            this.dxf_piantafili_tsm,
            this.dxf_piantepiani_tsm,
            this.dxf_nodi_singoli_tsm,
            this.toolStripSeparator42,
            this.stampa_computo_tsm});
            this.tavoleEsecutiviToolStripMenuItem.Name = "tavoleEsecutiviToolStripMenuItem";
            this.tavoleEsecutiviToolStripMenuItem.Text = "Tavole esecutivi";
            // 
            // stampaEsecutivoUnioneAttualeToolStripMenuItem
            // 
            this.stampaEsecutivoUnioneAttualeToolStripMenuItem.Name = "stampaEsecutivoUnioneAttualeToolStripMenuItem";
            this.stampaEsecutivoUnioneAttualeToolStripMenuItem.Text = "stampa esecutivo unione attuale";
            this.stampaEsecutivoUnioneAttualeToolStripMenuItem.Click += new System.EventHandler(this.stampaEsecutivoUnioneAttualeToolStripMenuItem_Click);
            // 
            // toolStripSeparator39
            // 
            this.toolStripSeparator39.Name = "toolStripSeparator39";
            // 
            // impostazioneToolStripMenuItem
            // 
            this.impostazioneToolStripMenuItem.Name = "impostazioneToolStripMenuItem";
            this.impostazioneToolStripMenuItem.Text = "impostazione tavole";
            this.impostazioneToolStripMenuItem.Click += new System.EventHandler(this.impostazioneToolStripMenuItem_Click);
            // 
            // stampaTavoleToolStripMenuItem
            // 
            this.stampaTavoleToolStripMenuItem.Name = "stampaTavoleToolStripMenuItem";
            this.stampaTavoleToolStripMenuItem.Text = "stampa tavole";
            this.stampaTavoleToolStripMenuItem.Click += new System.EventHandler(this.stampaTavoleToolStripMenuItem_Click);
            // 
            // StampaDisegniSingolitsm
            // 
            this.StampaDisegniSingolitsm.Name = "StampaDisegniSingolitsm";
            this.StampaDisegniSingolitsm.Text = "Stampa esecutivi unioni";
            this.StampaDisegniSingolitsm.Click += new System.EventHandler(this.StampaDisegniSingoli_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // dxf_piantafili_tsm
            // 
            this.dxf_piantafili_tsm.Name = "dxf_piantafili_tsm";
            this.dxf_piantafili_tsm.Text = "pianta fili fissi (DXF)";
            this.dxf_piantafili_tsm.Click += new System.EventHandler(this.esec_piantafili_tsm_Click);
            // 
            // dxf_piantepiani_tsm
            // 
            this.dxf_piantepiani_tsm.Name = "dxf_piantepiani_tsm";
            this.dxf_piantepiani_tsm.Text = "piante dei piani (DXF)";
            this.dxf_piantepiani_tsm.Click += new System.EventHandler(this.dxf_piantepiani_tsm_Click);
            // 
            // dxf_nodi_singoli_tsm
            // 
            this.dxf_nodi_singoli_tsm.Name = "dxf_nodi_singoli_tsm";
            this.dxf_nodi_singoli_tsm.Text = "esecutivi unioni singole (DXF)";
            this.dxf_nodi_singoli_tsm.Click += new System.EventHandler(this.dxf_nodi_singoli_tsm_Click);
            // 
            // toolStripSeparator42
            // 
            this.toolStripSeparator42.Name = "toolStripSeparator42";
            // 
            // stampa_computo_tsm
            // 
            this.stampa_computo_tsm.Name = "stampa_computo_tsm";
            this.stampa_computo_tsm.Text = "computo";
            this.stampa_computo_tsm.Click += new System.EventHandler(this.stampa_computo_tsm_Click);
            // 
            // stampaToolStripMenuItem
            // 
            this.stampaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.reportVerificheToolStripMenuItem,
            this.relazioneDiCalcoloToolStripMenuItem,
            this.toolStripSeparator14,
            this.impostazioniDiStampaToolStripMenuItem,
            this.toolStripSeparator55,
            this.stampeverificheCapriateToolStripMenuItem,
            this.StampeProgettoJaspMain,
            this.tsbSierc,
            this.stampareportAVideoToolStripMenuItem,
            this.stampademoToolStripMenuItem,
            this.stampabitmapImmagineToolStripMenuItem,
            this.stampaimpostaStampaToolStripMenuItem,
            this.toolStripSeparator8,
            this.dXFToolStripMenuItem,
            this.reportDocToolStripMenuItem,
            this.toolStripSeparator33,
            this.validazioneCodiciCalcoloToolStripMenuItem,
            this.docOpenGeniodocumentiSeparatiToolStripMenuItem,
            this.giudizioMotivatoRisultatiDellanalisiToolStripMenuItem});
            this.stampaToolStripMenuItem.Name = "stampaToolStripMenuItem";
            this.stampaToolStripMenuItem.Text = "Stampa";
            // 
            // reportVerificheToolStripMenuItem
            // 
            this.reportVerificheToolStripMenuItem.Name = "reportVerificheToolStripMenuItem";
            this.reportVerificheToolStripMenuItem.Text = "relazione di calcolo struttura";
            this.reportVerificheToolStripMenuItem.Click += new System.EventHandler(this.reportVerificheToolStripMenuItem_Click);
            // 
            // relazioneDiCalcoloToolStripMenuItem
            // 
            this.relazioneDiCalcoloToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.soloUnioneAttualeToolStripMenuItem,
            this.unicatutteLeUnioniToolStripMenuItem});
            this.relazioneDiCalcoloToolStripMenuItem.Name = "relazioneDiCalcoloToolStripMenuItem";
            this.relazioneDiCalcoloToolStripMenuItem.Text = "relazione di calcolo";
            // 
            // soloUnioneAttualeToolStripMenuItem
            // 
            this.soloUnioneAttualeToolStripMenuItem.Name = "soloUnioneAttualeToolStripMenuItem";
            this.soloUnioneAttualeToolStripMenuItem.Text = "solo unione attuale";
            this.soloUnioneAttualeToolStripMenuItem.Click += new System.EventHandler(this.soloUnioneAttualeToolStripMenuItem_Click);
            // 
            // unicatutteLeUnioniToolStripMenuItem
            // 
            this.unicatutteLeUnioniToolStripMenuItem.Name = "unicatutteLeUnioniToolStripMenuItem";
            this.unicatutteLeUnioniToolStripMenuItem.Text = "unica (tutte le unioni)";
            this.unicatutteLeUnioniToolStripMenuItem.Click += new System.EventHandler(this.unicatutteLeUnioniToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            // 
            // impostazioniDiStampaToolStripMenuItem
            // 
            this.impostazioniDiStampaToolStripMenuItem.Name = "impostazioniDiStampaToolStripMenuItem";
            this.impostazioniDiStampaToolStripMenuItem.Text = "impostazioni di stampa";
            this.impostazioniDiStampaToolStripMenuItem.Click += new System.EventHandler(this.impostazioniDiStampaToolStripMenuItem_Click);
            // 
            // toolStripSeparator55
            // 
            this.toolStripSeparator55.Name = "toolStripSeparator55";
            // 
            // stampeverificheCapriateToolStripMenuItem
            // 
            this.stampeverificheCapriateToolStripMenuItem.Name = "stampeverificheCapriateToolStripMenuItem";
            this.stampeverificheCapriateToolStripMenuItem.Text = "stampe verifiche capriate";
            this.stampeverificheCapriateToolStripMenuItem.Click += new System.EventHandler(this.stampeverificheCapriateToolStripMenuItem_Click);
            // 
            // StampeProgettoJaspMain
            // 
            this.StampeProgettoJaspMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.toolStripMenuItem14,
            this.toolStripMenuItem15,
            this.toolStripMenuItem16});
            this.StampeProgettoJaspMain.Name = "StampeProgettoJaspMain";
            this.StampeProgettoJaspMain.Text = "stampe verifiche aste progetto JASP";
            this.StampeProgettoJaspMain.Enabled = false;
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Text = "sintetica (inviluppo verifiche)";
            this.toolStripMenuItem14.Click += new System.EventHandler(this.toolStripMenuItem14_Click);
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Text = "estesa (tutte le sollecitazioni)";
            this.toolStripMenuItem15.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Text = "tabulati estesi (tutte le combinazioni)";
            this.toolStripMenuItem16.Click += new System.EventHandler(this.toolStripMenuItem16_Click);
            // 
            // tsbSierc
            // 
            this.tsbSierc.Name = "tsbSierc";
            this.tsbSierc.Text = "stampa SIERC";
            this.tsbSierc.Click += new System.EventHandler(this.tsbSierc_Click);
            // 
            // stampareportAVideoToolStripMenuItem
            // 
            this.stampareportAVideoToolStripMenuItem.Name = "stampareportAVideoToolStripMenuItem";
            this.stampareportAVideoToolStripMenuItem.Text = "report a video";
            this.stampareportAVideoToolStripMenuItem.Click += new System.EventHandler(this.reportAVideoToolStripMenuItem_Click);
            // 
            // stampademoToolStripMenuItem
            // 
            this.stampademoToolStripMenuItem.Name = "stampademoToolStripMenuItem";
            this.stampademoToolStripMenuItem.Text = "demo";
            this.stampademoToolStripMenuItem.Click += new System.EventHandler(this.demoToolStripMenuItem_Click);
            // 
            // stampabitmapImmagineToolStripMenuItem
            // 
            this.stampabitmapImmagineToolStripMenuItem.Name = "stampabitmapImmagineToolStripMenuItem";
            this.stampabitmapImmagineToolStripMenuItem.Text = "bitmap immagine";
            this.stampabitmapImmagineToolStripMenuItem.Click += new System.EventHandler(this.bitmapImmagineToolStripMenuItem_Click);
            // 
            // stampaimpostaStampaToolStripMenuItem
            // 
            this.stampaimpostaStampaToolStripMenuItem.Name = "stampaimpostaStampaToolStripMenuItem";
            this.stampaimpostaStampaToolStripMenuItem.Text = "imposta stampa";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // dXFToolStripMenuItem
            // 
            this.dXFToolStripMenuItem.Name = "dXFToolStripMenuItem";
            this.dXFToolStripMenuItem.Text = "DXF";
            this.dXFToolStripMenuItem.Click += new System.EventHandler(this.dXFToolStripMenuItem_Click);
            // 
            // reportDocToolStripMenuItem
            // 
            this.reportDocToolStripMenuItem.Name = "reportDocToolStripMenuItem";
            this.reportDocToolStripMenuItem.Text = "report DOC";
            this.reportDocToolStripMenuItem.Click += new System.EventHandler(this.reportDocToolStripMenuItem_Click);
            // 
            // toolStripSeparator33
            // 
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            // 
            // validazioneCodiciCalcoloToolStripMenuItem
            // 
            this.validazioneCodiciCalcoloToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.moduloUnioniToolStripMenuItem});
            this.validazioneCodiciCalcoloToolStripMenuItem.Name = "validazioneCodiciCalcoloToolStripMenuItem";
            this.validazioneCodiciCalcoloToolStripMenuItem.Text = "validazione codici di calcolo";
            // 
            // moduloUnioniToolStripMenuItem
            // 
            this.moduloUnioniToolStripMenuItem.Name = "moduloUnioniToolStripMenuItem";
            this.moduloUnioniToolStripMenuItem.Text = "modulo unioni";
            this.moduloUnioniToolStripMenuItem.Click += new System.EventHandler(this.moduloUnioniToolStripMenuItem_Click);
            // 
            // docOpenGeniodocumentiSeparatiToolStripMenuItem
            // 
            this.docOpenGeniodocumentiSeparatiToolStripMenuItem.Name = "docOpenGeniodocumentiSeparatiToolStripMenuItem";
            this.docOpenGeniodocumentiSeparatiToolStripMenuItem.Text = "doc OpenGenio (documenti separati)";
            this.docOpenGeniodocumentiSeparatiToolStripMenuItem.Click += new System.EventHandler(this.docOpenGeniodocumentiSeparatiToolStripMenuItem_Click);
            // 
            // giudizioMotivatoRisultatiDellanalisiToolStripMenuItem
            // 
            this.giudizioMotivatoRisultatiDellanalisiToolStripMenuItem.Name = "giudizioMotivatoRisultatiDellanalisiToolStripMenuItem";
            this.giudizioMotivatoRisultatiDellanalisiToolStripMenuItem.Text = "giudizio motivato risultati dell'analisi";
            this.giudizioMotivatoRisultatiDellanalisiToolStripMenuItem.Click += new System.EventHandler(this.giudizioMotivatoRisultatiDellanalisiToolStripMenuItem_Click);
        }
    }
}
