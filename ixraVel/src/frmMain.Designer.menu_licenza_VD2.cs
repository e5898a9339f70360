namespace ixraVel
{
    public partial class frmMain
    {
        /// <summary>
        /// Main menu, second half (Licenza, ?, test, Corsi, Extra), status bar, left view toolbar, the panels (drawing areas, reports, joint choice) and the VD2 toolbar.
        /// </summary>
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            // 
            // toolStripMenuItem48
            // 
            this.toolStripMenuItem48.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.registratilicONLINEToolStripMenuItem,
            this.tsm_licenza_richiedi,
            this.tsm_licenza_attiva,
            this.tsm_licenza_codice,
            this.tsm_licenza_login,
            this.tsm_licenza_info,
            this.toolStripSeparator40,
            this.listinoOfferteEModuloDordineToolStripMenuItem,
            this.richiediOffertaOnlineToolStripMenuItem});
            this.toolStripMenuItem48.Name = "toolStripMenuItem48";
            this.toolStripMenuItem48.Text = "Licenza";
            // 
            // registratilicONLINEToolStripMenuItem
            // 
            this.registratilicONLINEToolStripMenuItem.Name = "registratilicONLINEToolStripMenuItem";
            this.registratilicONLINEToolStripMenuItem.Text = "registrati (licenza ON-LINE)";
            this.registratilicONLINEToolStripMenuItem.Click += new System.EventHandler(this.registratilicONLINEToolStripMenuItem_Click);
            // 
            // tsm_licenza_richiedi
            // 
            this.tsm_licenza_richiedi.Name = "tsm_licenza_richiedi";
            this.tsm_licenza_richiedi.Text = "richiedi attivazione della licenza OFF-LINE";
            this.tsm_licenza_richiedi.Click += new System.EventHandler(this.toolStripMenuItem49_Click);
            // 
            // tsm_licenza_attiva
            // 
            this.tsm_licenza_attiva.Name = "tsm_licenza_attiva";
            this.tsm_licenza_attiva.Text = "attiva licenza OFF-LINE";
            this.tsm_licenza_attiva.Click += new System.EventHandler(this.toolStripMenuItem50_Click);
            // 
            // tsm_licenza_codice
            // 
            this.tsm_licenza_codice.Name = "tsm_licenza_codice";
            this.tsm_licenza_codice.Text = "codice macchina";
            this.tsm_licenza_codice.Click += new System.EventHandler(this.tsm_licenza_codice_Click);
            // 
            // tsm_licenza_login
            // 
            this.tsm_licenza_login.Name = "tsm_licenza_login";
            this.tsm_licenza_login.Text = "login";
            this.tsm_licenza_login.Click += new System.EventHandler(this.tsm_licenza_login_Click);
            // 
            // tsm_licenza_info
            // 
            this.tsm_licenza_info.Name = "tsm_licenza_info";
            this.tsm_licenza_info.Text = "info licenza";
            this.tsm_licenza_info.Click += new System.EventHandler(this.tsm_licenza_info_Click);
            // 
            // toolStripSeparator40
            // 
            this.toolStripSeparator40.Name = "toolStripSeparator40";
            // 
            // listinoOfferteEModuloDordineToolStripMenuItem
            // 
            this.listinoOfferteEModuloDordineToolStripMenuItem.Name = "listinoOfferteEModuloDordineToolStripMenuItem";
            this.listinoOfferteEModuloDordineToolStripMenuItem.Text = "listino offerte e modulo d'ordine";
            this.listinoOfferteEModuloDordineToolStripMenuItem.Click += new System.EventHandler(this.listinoOfferteEModuloDordineToolStripMenuItem_Click);
            // 
            // richiediOffertaOnlineToolStripMenuItem
            // 
            this.richiediOffertaOnlineToolStripMenuItem.Name = "richiediOffertaOnlineToolStripMenuItem";
            this.richiediOffertaOnlineToolStripMenuItem.Text = "richiedi offerta on-line";
            this.richiediOffertaOnlineToolStripMenuItem.Click += new System.EventHandler(this.richiediOffertaOnlineToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.infoVersioniToolStripMenuItem,
            this.registratiToolStripMenuItem,
            this.loginToolStripMenuItem,
            this.toolStripSeparator16,
            this.toolStripMenuItem46,
            this.manualePDFToolStripMenuItem,
            this.filmatiDemoToolStripMenuItem,
            this.pianteDxfTipoPerImportPlatformframeToolStripMenuItem,
            this.toolStripSeparator20,
            this.helpToolStripMenuItem,
            this.helpOnLineToolStripMenuItem,
            this.inviaUnCommentoToolStripMenuItem,
            this.comunicaUnBugToolStripMenuItem,
            this.inviaLaTuaRichiestaDiNuoveFunzioniToolStripMenuItem,
            this.softwareSiteToolStripMenuItem,
            this.toolStripSeparator9,
            this.richiediAssistenzaRemotaToolStripMenuItem,
            this.richiediUnaPresentazioeOnlineToolStripMenuItem,
            this.toolStripSeparator18,
            this.acquistaLicenzaVersioneFullToolStripMenuItem,
            this.richiediOffertaAbbonamentoToolStripMenuItem,
            this.toolStripMenuItem4,
            this.toolStripSeparator25,
            this.scaricaAggiornamentoToolStripMenuItem,
            this.risoluzioneProblemiToolStripMenuItem,
            this.logoutToolStripMenuItem,
            this.downloadAggiornamentoToolStripMenuItem,
            this.toolStripSeparator56,
            this.programmaCORSILEGNOToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "?";
            // 
            // infoVersioniToolStripMenuItem
            // 
            this.infoVersioniToolStripMenuItem.Name = "infoVersioniToolStripMenuItem";
            this.infoVersioniToolStripMenuItem.Text = "info versioni";
            this.infoVersioniToolStripMenuItem.Click += new System.EventHandler(this.infoVersioniToolStripMenuItem_Click);
            // 
            // registratiToolStripMenuItem
            // 
            this.registratiToolStripMenuItem.Name = "registratiToolStripMenuItem";
            this.registratiToolStripMenuItem.Text = "registrati";
            this.registratiToolStripMenuItem.Click += new System.EventHandler(this.registratiToolStripMenuItem_Click);
            // 
            // loginToolStripMenuItem
            // 
            this.loginToolStripMenuItem.Name = "loginToolStripMenuItem";
            this.loginToolStripMenuItem.Text = "login";
            this.loginToolStripMenuItem.Click += new System.EventHandler(this.loginToolStripMenuItem_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            // 
            // toolStripMenuItem46
            // 
            this.toolStripMenuItem46.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.apriDirectoryGeneraleGuideEHelpToolStripMenuItem,
            this.elencoUnioniDisponibiliToolStripMenuItem,
            this.toolStripSeparator46,
            this.uNIONIToolStripMenuItem,
            this.toolStripSeparator47,
            this.sTRUTTUREToolStripMenuItem,
            this.mODULOEXTRAToolStripMenuItem});
            this.toolStripMenuItem46.Name = "toolStripMenuItem46";
            this.toolStripMenuItem46.Text = "guide";
            // 
            // apriDirectoryGeneraleGuideEHelpToolStripMenuItem
            // 
            this.apriDirectoryGeneraleGuideEHelpToolStripMenuItem.Name = "apriDirectoryGeneraleGuideEHelpToolStripMenuItem";
            this.apriDirectoryGeneraleGuideEHelpToolStripMenuItem.Text = "apri directory generale guide e help";
            this.apriDirectoryGeneraleGuideEHelpToolStripMenuItem.Click += new System.EventHandler(this.apriDirectoryGeneraleGuideEHelpToolStripMenuItem_Click);
            // 
            // elencoUnioniDisponibiliToolStripMenuItem
            // 
            this.elencoUnioniDisponibiliToolStripMenuItem.Name = "elencoUnioniDisponibiliToolStripMenuItem";
            this.elencoUnioniDisponibiliToolStripMenuItem.Text = "elenco unioni disponibili";
            this.elencoUnioniDisponibiliToolStripMenuItem.Click += new System.EventHandler(this.elencoUnioniDisponibiliToolStripMenuItem_Click);
            // 
            // toolStripSeparator46
            // 
            this.toolStripSeparator46.Name = "toolStripSeparator46";
            // 
            // uNIONIToolStripMenuItem
            // 
            this.uNIONIToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.guidaImportDatiDaSoftwareEsternomodUnioniToolStripMenuItem,
            this.sistemaDiRiferimentoLocaleAsteECarichiToolStripMenuItem,
            this.verificheDistanzeMinimeConnettoriToolStripMenuItem});
            this.uNIONIToolStripMenuItem.Name = "uNIONIToolStripMenuItem";
            this.uNIONIToolStripMenuItem.Text = "UNIONI";
            // 
            // guidaImportDatiDaSoftwareEsternomodUnioniToolStripMenuItem
            // 
            this.guidaImportDatiDaSoftwareEsternomodUnioniToolStripMenuItem.Name = "guidaImportDatiDaSoftwareEsternomodUnioniToolStripMenuItem";
            this.guidaImportDatiDaSoftwareEsternomodUnioniToolStripMenuItem.Text = "guida import dati da software esterno (mod. unioni)";
            this.guidaImportDatiDaSoftwareEsternomodUnioniToolStripMenuItem.Click += new System.EventHandler(this.guidaImportDatiDaSoftwareEsternomodUnioniToolStripMenuItem_Click_1);
            // 
            // sistemaDiRiferimentoLocaleAsteECarichiToolStripMenuItem
            // 
            this.sistemaDiRiferimentoLocaleAsteECarichiToolStripMenuItem.Name = "sistemaDiRiferimentoLocaleAsteECarichiToolStripMenuItem";
            this.sistemaDiRiferimentoLocaleAsteECarichiToolStripMenuItem.Text = "sistema di riferimento locale aste e carichi";
            this.sistemaDiRiferimentoLocaleAsteECarichiToolStripMenuItem.Click += new System.EventHandler(this.sistemaDiRiferimentoLocaleAsteECarichiToolStripMenuItem_Click);
            // 
            // verificheDistanzeMinimeConnettoriToolStripMenuItem
            // 
            this.verificheDistanzeMinimeConnettoriToolStripMenuItem.Name = "verificheDistanzeMinimeConnettoriToolStripMenuItem";
            this.verificheDistanzeMinimeConnettoriToolStripMenuItem.Text = "verifiche distanze minime connettori";
            this.verificheDistanzeMinimeConnettoriToolStripMenuItem.Click += new System.EventHandler(this.verificheDistanzeMinimeConnettoriToolStripMenuItem_Click);
            // 
            // toolStripSeparator47
            // 
            this.toolStripSeparator47.Name = "toolStripSeparator47";
            // 
            // sTRUTTUREToolStripMenuItem
            // 
            this.sTRUTTUREToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.guidaImportStruttureDaPiantaDXFplatformframeblockhausToolStripMenuItem,
            this.guidaGestioneModelliPerVerificaFondazioniToolStripMenuItem,
            this.guidaModuloConnesisoniParetiXLamToolStripMenuItem,
            this.guidaImportDatiUnioniDaProgettoIperspaceToolStripMenuItem,
            this.inputCaricoVentoToolStripMenuItem,
            this.inputCarichiSolaioToolStripMenuItem});
            this.sTRUTTUREToolStripMenuItem.Name = "sTRUTTUREToolStripMenuItem";
            this.sTRUTTUREToolStripMenuItem.Text = "STRUTTURE";
            // 
            // guidaImportStruttureDaPiantaDXFplatformframeblockhausToolStripMenuItem
            // 
            this.guidaImportStruttureDaPiantaDXFplatformframeblockhausToolStripMenuItem.Name = "guidaImportStruttureDaPiantaDXFplatformframeblockhausToolStripMenuItem";
            this.guidaImportStruttureDaPiantaDXFplatformframeblockhausToolStripMenuItem.Text = "guida import strutture da pianta DXF (platform-frame / blockhaus)";
            this.guidaImportStruttureDaPiantaDXFplatformframeblockhausToolStripMenuItem.Click += new System.EventHandler(this.guidaImportStruttureDaPiantaDXFplatformframeblockhausToolStripMenuItem_Click);
            // 
            // guidaGestioneModelliPerVerificaFondazioniToolStripMenuItem
            // 
            this.guidaGestioneModelliPerVerificaFondazioniToolStripMenuItem.Name = "guidaGestioneModelliPerVerificaFondazioniToolStripMenuItem";
            this.guidaGestioneModelliPerVerificaFondazioniToolStripMenuItem.Text = "guida gestione modelli per verifica fondazioni";
            this.guidaGestioneModelliPerVerificaFondazioniToolStripMenuItem.Click += new System.EventHandler(this.guidaGestioneModelliPerVerificicaFondazioniToolStripMenuItem_Click);
            // 
            // guidaModuloConnesisoniParetiXLamToolStripMenuItem
            // 
            this.guidaModuloConnesisoniParetiXLamToolStripMenuItem.Name = "guidaModuloConnesisoniParetiXLamToolStripMenuItem";
            this.guidaModuloConnesisoniParetiXLamToolStripMenuItem.Text = "guida modulo connessioni pareti X-Lam";
            this.guidaModuloConnesisoniParetiXLamToolStripMenuItem.Click += new System.EventHandler(this.guidaModuloConnesisoniParetiXLamToolStripMenuItem_Click);
            // 
            // guidaImportDatiUnioniDaProgettoIperspaceToolStripMenuItem
            // 
            this.guidaImportDatiUnioniDaProgettoIperspaceToolStripMenuItem.Name = "guidaImportDatiUnioniDaProgettoIperspaceToolStripMenuItem";
            this.guidaImportDatiUnioniDaProgettoIperspaceToolStripMenuItem.Text = "guida import dati unioni da progetto Iperspace";
            this.guidaImportDatiUnioniDaProgettoIperspaceToolStripMenuItem.Click += new System.EventHandler(this.guidaImportDatiUnioniDaProgettoIperspaceToolStripMenuItem_Click);
            // 
            // inputCaricoVentoToolStripMenuItem
            // 
            this.inputCaricoVentoToolStripMenuItem.Name = "inputCaricoVentoToolStripMenuItem";
            this.inputCaricoVentoToolStripMenuItem.Text = "input carico vento";
            this.inputCaricoVentoToolStripMenuItem.Click += new System.EventHandler(this.inputCaricoVentoToolStripMenuItem_Click);
            // 
            // inputCarichiSolaioToolStripMenuItem
            // 
            this.inputCarichiSolaioToolStripMenuItem.Name = "inputCarichiSolaioToolStripMenuItem";
            this.inputCarichiSolaioToolStripMenuItem.Text = "input carichi solaio";
            this.inputCarichiSolaioToolStripMenuItem.Click += new System.EventHandler(this.inputCarichiSolaioToolStripMenuItem_Click);
            // 
            // mODULOEXTRAToolStripMenuItem
            // 
            this.mODULOEXTRAToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.verificaSolaiXLAMToolStripMenuItem});
            this.mODULOEXTRAToolStripMenuItem.Name = "mODULOEXTRAToolStripMenuItem";
            this.mODULOEXTRAToolStripMenuItem.Text = "MODULO EXTRA";
            this.mODULOEXTRAToolStripMenuItem.Click += new System.EventHandler(this.mODULOEXTRAToolStripMenuItem_Click);
            // 
            // verificaSolaiXLAMToolStripMenuItem
            // 
            this.verificaSolaiXLAMToolStripMenuItem.Name = "verificaSolaiXLAMToolStripMenuItem";
            this.verificaSolaiXLAMToolStripMenuItem.Text = "verifica solai X-Lam";
            this.verificaSolaiXLAMToolStripMenuItem.Click += new System.EventHandler(this.verificaSolaiXLAMToolStripMenuItem_Click);
            // 
            // manualePDFToolStripMenuItem
            // 
            this.manualePDFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.infoGeneraliSoftwareToolStripMenuItem,
            this.manualeUnioniInLegnoToolStripMenuItem,
            this.manualeStruttureBlockhausplatformframeToolStripMenuItem});
            this.manualePDFToolStripMenuItem.Name = "manualePDFToolStripMenuItem";
            this.manualePDFToolStripMenuItem.Text = "manuali PDF";
            this.manualePDFToolStripMenuItem.Click += new System.EventHandler(this.manualePDFToolStripMenuItem_Click);
            // 
            // infoGeneraliSoftwareToolStripMenuItem
            // 
            this.infoGeneraliSoftwareToolStripMenuItem.Name = "infoGeneraliSoftwareToolStripMenuItem";
            this.infoGeneraliSoftwareToolStripMenuItem.Text = "info generali software";
            this.infoGeneraliSoftwareToolStripMenuItem.Click += new System.EventHandler(this.infoGeneraliSoftwareToolStripMenuItem_Click);
            // 
            // manualeUnioniInLegnoToolStripMenuItem
            // 
            this.manualeUnioniInLegnoToolStripMenuItem.Name = "manualeUnioniInLegnoToolStripMenuItem";
            this.manualeUnioniInLegnoToolStripMenuItem.Text = "manuale unioni in legno";
            this.manualeUnioniInLegnoToolStripMenuItem.Click += new System.EventHandler(this.manualeUnioniInLegnoToolStripMenuItem_Click);
            // 
            // manualeStruttureBlockhausplatformframeToolStripMenuItem
            // 
            this.manualeStruttureBlockhausplatformframeToolStripMenuItem.Name = "manualeStruttureBlockhausplatformframeToolStripMenuItem";
            this.manualeStruttureBlockhausplatformframeToolStripMenuItem.Text = "manuale strutture blockhaus / platform-frame";
            this.manualeStruttureBlockhausplatformframeToolStripMenuItem.Click += new System.EventHandler(this.manualeStruttureBlockhausplatformframeToolStripMenuItem_Click);
            // 
            // filmatiDemoToolStripMenuItem
            // 
            this.filmatiDemoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.filmatoDemo1GeneraleToolStripMenuItem,
            this.apriDirectoryFilmatiToolStripMenuItem,
            this.filmatiOnlineToolStripMenuItem});
            this.filmatiDemoToolStripMenuItem.Name = "filmatiDemoToolStripMenuItem";
            this.filmatiDemoToolStripMenuItem.Text = "filmati demo";
            // 
            // filmatoDemo1GeneraleToolStripMenuItem
            // 
            this.filmatoDemo1GeneraleToolStripMenuItem.Name = "filmatoDemo1GeneraleToolStripMenuItem";
            this.filmatoDemo1GeneraleToolStripMenuItem.Text = "filmato demo 1 (generale)";
            this.filmatoDemo1GeneraleToolStripMenuItem.Click += new System.EventHandler(this.filmatoDemo1GeneraleToolStripMenuItem_Click);
            // 
            // apriDirectoryFilmatiToolStripMenuItem
            // 
            this.apriDirectoryFilmatiToolStripMenuItem.Name = "apriDirectoryFilmatiToolStripMenuItem";
            this.apriDirectoryFilmatiToolStripMenuItem.Text = "apri directory filmati";
            this.apriDirectoryFilmatiToolStripMenuItem.Click += new System.EventHandler(this.apriDirectoryFilmatiToolStripMenuItem_Click);
            // 
            // filmatiOnlineToolStripMenuItem
            // 
            this.filmatiOnlineToolStripMenuItem.Name = "filmatiOnlineToolStripMenuItem";
            this.filmatiOnlineToolStripMenuItem.Text = "filmati on-line";
            this.filmatiOnlineToolStripMenuItem.Click += new System.EventHandler(this.filmatiOnlineToolStripMenuItem_Click);
            // 
            // pianteDxfTipoPerImportPlatformframeToolStripMenuItem
            // 
            this.pianteDxfTipoPerImportPlatformframeToolStripMenuItem.Name = "pianteDxfTipoPerImportPlatformframeToolStripMenuItem";
            this.pianteDxfTipoPerImportPlatformframeToolStripMenuItem.Text = "piante DXF tipo per import platform-frame";
            this.pianteDxfTipoPerImportPlatformframeToolStripMenuItem.Click += new System.EventHandler(this.pianteDxfTipoPerImportPlatformframeToolStripMenuItem_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "novità";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // helpOnLineToolStripMenuItem
            // 
            this.helpOnLineToolStripMenuItem.Name = "helpOnLineToolStripMenuItem";
            this.helpOnLineToolStripMenuItem.Text = "help on-line";
            this.helpOnLineToolStripMenuItem.Click += new System.EventHandler(this.helpOnLineToolStripMenuItem_Click);
            // 
            // inviaUnCommentoToolStripMenuItem
            // 
            this.inviaUnCommentoToolStripMenuItem.Name = "inviaUnCommentoToolStripMenuItem";
            this.inviaUnCommentoToolStripMenuItem.Text = "invia un commento";
            this.inviaUnCommentoToolStripMenuItem.Click += new System.EventHandler(this.inviaUnCommentoToolStripMenuItem_Click);
            // 
            // comunicaUnBugToolStripMenuItem
            // 
            this.comunicaUnBugToolStripMenuItem.Name = "comunicaUnBugToolStripMenuItem";
            this.comunicaUnBugToolStripMenuItem.Text = "comunica un bug";
            this.comunicaUnBugToolStripMenuItem.Click += new System.EventHandler(this.comunicaUnBugToolStripMenuItem_Click);
            // 
            // inviaLaTuaRichiestaDiNuoveFunzioniToolStripMenuItem
            // 
            this.inviaLaTuaRichiestaDiNuoveFunzioniToolStripMenuItem.Name = "inviaLaTuaRichiestaDiNuoveFunzioniToolStripMenuItem";
            this.inviaLaTuaRichiestaDiNuoveFunzioniToolStripMenuItem.Text = "invia la tua richiesta di nuove funzioni";
            this.inviaLaTuaRichiestaDiNuoveFunzioniToolStripMenuItem.Click += new System.EventHandler(this.inviaLaTuaRichiestaDiNuoveFunzioniToolStripMenuItem_Click);
            // 
            // softwareSiteToolStripMenuItem
            // 
            this.softwareSiteToolStripMenuItem.Name = "softwareSiteToolStripMenuItem";
            this.softwareSiteToolStripMenuItem.Text = "sito del software";
            this.softwareSiteToolStripMenuItem.Click += new System.EventHandler(this.softwareSiteToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // richiediAssistenzaRemotaToolStripMenuItem
            // 
            this.richiediAssistenzaRemotaToolStripMenuItem.Name = "richiediAssistenzaRemotaToolStripMenuItem";
            this.richiediAssistenzaRemotaToolStripMenuItem.Text = "richiedi assistenza remota";
            this.richiediAssistenzaRemotaToolStripMenuItem.Click += new System.EventHandler(this.richiediAssistenzaRemotaToolStripMenuItem_Click);
            // 
            // richiediUnaPresentazioeOnlineToolStripMenuItem
            // 
            this.richiediUnaPresentazioeOnlineToolStripMenuItem.Name = "richiediUnaPresentazioeOnlineToolStripMenuItem";
            this.richiediUnaPresentazioeOnlineToolStripMenuItem.Text = "richiedi una presentazione on-line";
            this.richiediUnaPresentazioeOnlineToolStripMenuItem.Click += new System.EventHandler(this.richiediUnaPresentazioeOnlineToolStripMenuItem_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            // 
            // acquistaLicenzaVersioneFullToolStripMenuItem
            // 
            this.acquistaLicenzaVersioneFullToolStripMenuItem.Name = "acquistaLicenzaVersioneFullToolStripMenuItem";
            this.acquistaLicenzaVersioneFullToolStripMenuItem.Text = "acquista licenza versione full";
            this.acquistaLicenzaVersioneFullToolStripMenuItem.Click += new System.EventHandler(this.acquistaLicenzaVersioneFullToolStripMenuItem_Click);
            // 
            // richiediOffertaAbbonamentoToolStripMenuItem
            // 
            this.richiediOffertaAbbonamentoToolStripMenuItem.Name = "richiediOffertaAbbonamentoToolStripMenuItem";
            this.richiediOffertaAbbonamentoToolStripMenuItem.Text = "richiedi offerta abbonamento";
            this.richiediOffertaAbbonamentoToolStripMenuItem.Click += new System.EventHandler(this.richiediOffertaAbbonamentoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem,
            this.leggiLicenzaOFFLINEToolStripMenuItem,
            this.codicePerAtivazioneMacchinaToolStripMenuItem,
            this.infoLicenzatipoScadenzaToolStripMenuItem});
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Text = "licenza";
            // 
            // richiediAttivazioneLicenzaOFFLINEToolStripMenuItem
            // 
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem.Name = "richiediAttivazioneLicenzaOFFLINEToolStripMenuItem";
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem.Text = "richiedi attivazione della licenza OFF-LINE";
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem.Click += new System.EventHandler(this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem_Click);
            // 
            // leggiLicenzaOFFLINEToolStripMenuItem
            // 
            this.leggiLicenzaOFFLINEToolStripMenuItem.Name = "leggiLicenzaOFFLINEToolStripMenuItem";
            this.leggiLicenzaOFFLINEToolStripMenuItem.Text = "leggi licenza OFF-LINE";
            this.leggiLicenzaOFFLINEToolStripMenuItem.Click += new System.EventHandler(this.leggiLicenzaOFFLINEToolStripMenuItem_Click);
            // 
            // codicePerAtivazioneMacchinaToolStripMenuItem
            // 
            this.codicePerAtivazioneMacchinaToolStripMenuItem.Name = "codicePerAtivazioneMacchinaToolStripMenuItem";
            this.codicePerAtivazioneMacchinaToolStripMenuItem.Text = "codice per attivazione macchina";
            this.codicePerAtivazioneMacchinaToolStripMenuItem.Click += new System.EventHandler(this.codicePerAtivazioneMacchinaToolStripMenuItem_Click);
            // 
            // infoLicenzatipoScadenzaToolStripMenuItem
            // 
            this.infoLicenzatipoScadenzaToolStripMenuItem.Name = "infoLicenzatipoScadenzaToolStripMenuItem";
            this.infoLicenzatipoScadenzaToolStripMenuItem.Text = "info licenza (tipo, scadenza)";
            this.infoLicenzatipoScadenzaToolStripMenuItem.Click += new System.EventHandler(this.infoLicenzatipoScadenzaToolStripMenuItem_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            // 
            // scaricaAggiornamentoToolStripMenuItem
            // 
            this.scaricaAggiornamentoToolStripMenuItem.Name = "scaricaAggiornamentoToolStripMenuItem";
            this.scaricaAggiornamentoToolStripMenuItem.Text = "scarica aggiornamento";
            this.scaricaAggiornamentoToolStripMenuItem.Click += new System.EventHandler(this.scaricaAggiornamentoToolStripMenuItem_Click);
            // 
            // risoluzioneProblemiToolStripMenuItem
            // 
            this.risoluzioneProblemiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.stampaDXFDWGBitmapToolStripMenuItem,
            this.apriDirectorySoftwareToolStripMenuItem,
            this.vista3DUnioneNonDisponibileToolStripMenuItem});
            this.risoluzioneProblemiToolStripMenuItem.Name = "risoluzioneProblemiToolStripMenuItem";
            this.risoluzioneProblemiToolStripMenuItem.Text = "risoluzione problemi";
            // 
            // stampaDXFDWGBitmapToolStripMenuItem
            // 
            this.stampaDXFDWGBitmapToolStripMenuItem.Name = "stampaDXFDWGBitmapToolStripMenuItem";
            this.stampaDXFDWGBitmapToolStripMenuItem.Text = "stampa DXF / DWG / bitmap";
            this.stampaDXFDWGBitmapToolStripMenuItem.Click += new System.EventHandler(this.stampaDXFDWGBitmapToolStripMenuItem_Click);
            // 
            // apriDirectorySoftwareToolStripMenuItem
            // 
            this.apriDirectorySoftwareToolStripMenuItem.Name = "apriDirectorySoftwareToolStripMenuItem";
            this.apriDirectorySoftwareToolStripMenuItem.Text = "apri directory software";
            this.apriDirectorySoftwareToolStripMenuItem.Click += new System.EventHandler(this.apriDirectorySoftwareToolStripMenuItem_Click);
            // 
            // vista3DUnioneNonDisponibileToolStripMenuItem
            // 
            this.vista3DUnioneNonDisponibileToolStripMenuItem.Name = "vista3DUnioneNonDisponibileToolStripMenuItem";
            this.vista3DUnioneNonDisponibileToolStripMenuItem.Text = "vista 3D unione non disponibile";
            this.vista3DUnioneNonDisponibileToolStripMenuItem.Click += new System.EventHandler(this.vista3DUnioneNonDisponibileToolStripMenuItem_Click);
            // 
            // logoutToolStripMenuItem
            // 
            this.logoutToolStripMenuItem.Name = "logoutToolStripMenuItem";
            this.logoutToolStripMenuItem.Text = "logout";
            this.logoutToolStripMenuItem.Visible = false;
            this.logoutToolStripMenuItem.Click += new System.EventHandler(this.logoutToolStripMenuItem_Click);
            // 
            // downloadAggiornamentoToolStripMenuItem
            // 
            this.downloadAggiornamentoToolStripMenuItem.Name = "downloadAggiornamentoToolStripMenuItem";
            this.downloadAggiornamentoToolStripMenuItem.Text = "download aggiornamento";
            this.downloadAggiornamentoToolStripMenuItem.Click += new System.EventHandler(this.downloadAggiornamentoToolStripMenuItem_Click);
            // 
            // toolStripSeparator56
            // 
            this.toolStripSeparator56.Name = "toolStripSeparator56";
            // 
            // programmaCORSILEGNOToolStripMenuItem
            // 
            this.programmaCORSILEGNOToolStripMenuItem.Name = "programmaCORSILEGNOToolStripMenuItem";
            this.programmaCORSILEGNOToolStripMenuItem.Text = "programma CORSI LEGNO";
            this.programmaCORSILEGNOToolStripMenuItem.Click += new System.EventHandler(this.programmaCORSILEGNOToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.collectionsToolStripMenuItem,
            this.selezionaASchermoToolStripMenuItem,
            this.disegnaTraveToolStripMenuItem,
            this.disegnaCapriataToolStripMenuItem,
            this.intersezioneToolStripMenuItem,
            this.misuraDistanzaToolStripMenuItem,
            this.disegnaToolStripMenuItem});
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Text = "test";
            this.testToolStripMenuItem.Visible = false;
            // 
            // collectionsToolStripMenuItem
            // 
            this.collectionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.elencoToolStripMenuItem,
            this.blocchiToolStripMenuItem,
            this.blocchiVd2ToolStripMenuItem});
            this.collectionsToolStripMenuItem.Name = "collectionsToolStripMenuItem";
            this.collectionsToolStripMenuItem.Text = "collections";
            // 
            // elencoToolStripMenuItem
            // 
            this.elencoToolStripMenuItem.Name = "elencoToolStripMenuItem";
            this.elencoToolStripMenuItem.Text = "elenco";
            // 
            // blocchiToolStripMenuItem
            // 
            this.blocchiToolStripMenuItem.Name = "blocchiToolStripMenuItem";
            this.blocchiToolStripMenuItem.Text = "blocchi";
            this.blocchiToolStripMenuItem.Click += new System.EventHandler(this.blocchiToolStripMenuItem_Click);
            // 
            // blocchiVd2ToolStripMenuItem
            // 
            this.blocchiVd2ToolStripMenuItem.Name = "blocchiVd2ToolStripMenuItem";
            this.blocchiVd2ToolStripMenuItem.Text = "blocchi VD2";
            this.blocchiVd2ToolStripMenuItem.Click += new System.EventHandler(this.blocchiVd2ToolStripMenuItem_Click);
            // 
            // selezionaASchermoToolStripMenuItem
            // 
            this.selezionaASchermoToolStripMenuItem.Name = "selezionaASchermoToolStripMenuItem";
            this.selezionaASchermoToolStripMenuItem.Text = "seleziona a schermo";
            this.selezionaASchermoToolStripMenuItem.Click += new System.EventHandler(this.selezionaASchermoToolStripMenuItem_Click);
            // 
            // disegnaTraveToolStripMenuItem
            // 
            this.disegnaTraveToolStripMenuItem.Name = "disegnaTraveToolStripMenuItem";
            this.disegnaTraveToolStripMenuItem.Text = "disegna trave";
            this.disegnaTraveToolStripMenuItem.Click += new System.EventHandler(this.disegnaTraveToolStripMenuItem_Click);
            // 
            // disegnaCapriataToolStripMenuItem
            // 
            this.disegnaCapriataToolStripMenuItem.Name = "disegnaCapriataToolStripMenuItem";
            this.disegnaCapriataToolStripMenuItem.Text = "disegna capriata";
            this.disegnaCapriataToolStripMenuItem.Click += new System.EventHandler(this.disegnaCapriataToolStripMenuItem_Click);
            // 
            // intersezioneToolStripMenuItem
            // 
            this.intersezioneToolStripMenuItem.Name = "intersezioneToolStripMenuItem";
            this.intersezioneToolStripMenuItem.Text = "intersezione";
            this.intersezioneToolStripMenuItem.Click += new System.EventHandler(this.intersezioneToolStripMenuItem_Click);
            // 
            // misuraDistanzaToolStripMenuItem
            // 
            this.misuraDistanzaToolStripMenuItem.Name = "misuraDistanzaToolStripMenuItem";
            this.misuraDistanzaToolStripMenuItem.Text = "misura distanza";
            this.misuraDistanzaToolStripMenuItem.Click += new System.EventHandler(this.misuraDistanzaToolStripMenuItem_Click);
            // 
            // disegnaToolStripMenuItem
            // 
            this.disegnaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.testToolStripMenuItem1,
            this.salvaBitmapToolStripMenuItem,
            this.materialelegnoToolStripMenuItem,
            this.disegnaPfTestToolStripMenuItem,
            this.importaBlkToolStripMenuItem});
            this.disegnaToolStripMenuItem.Name = "disegnaToolStripMenuItem";
            this.disegnaToolStripMenuItem.Text = "disegna";
            // 
            // testToolStripMenuItem1
            // 
            this.testToolStripMenuItem1.Name = "testToolStripMenuItem1";
            this.testToolStripMenuItem1.Text = "test";
            this.testToolStripMenuItem1.Click += new System.EventHandler(this.testToolStripMenuItem1_Click);
            // 
            // salvaBitmapToolStripMenuItem
            // 
            this.salvaBitmapToolStripMenuItem.Name = "salvaBitmapToolStripMenuItem";
            this.salvaBitmapToolStripMenuItem.Text = "salva bitmap";
            this.salvaBitmapToolStripMenuItem.Click += new System.EventHandler(this.salvaBitmapToolStripMenuItem_Click);
            // 
            // materialelegnoToolStripMenuItem
            // 
            this.materialelegnoToolStripMenuItem.Name = "materialelegnoToolStripMenuItem";
            this.materialelegnoToolStripMenuItem.Text = "materiale legno";
            this.materialelegnoToolStripMenuItem.Click += new System.EventHandler(this.materialelegnoToolStripMenuItem_Click);
            // 
            // disegnaPfTestToolStripMenuItem
            // 
            this.disegnaPfTestToolStripMenuItem.Name = "disegnaPfTestToolStripMenuItem";
            this.disegnaPfTestToolStripMenuItem.Text = "disegna PF test";
            this.disegnaPfTestToolStripMenuItem.Click += new System.EventHandler(this.disegnaPfTestToolStripMenuItem_Click);
            // 
            // importaBlkToolStripMenuItem
            // 
            this.importaBlkToolStripMenuItem.Name = "importaBlkToolStripMenuItem";
            this.importaBlkToolStripMenuItem.Text = "importa blocchi";
            this.importaBlkToolStripMenuItem.Click += new System.EventHandler(this.importaBlkToolStripMenuItem_Click);
            // 
            // CorsiToolStripMenuItem
            // 
            this.CorsiToolStripMenuItem.Name = "CorsiToolStripMenuItem";
            this.CorsiToolStripMenuItem.Text = "Corsi";
            this.CorsiToolStripMenuItem.Click += new System.EventHandler(this.CorsiToolStripMenuItem_Click_1);
            // 
            // ExtraToolStripMenuItem
            // 
            this.ExtraToolStripMenuItem.Name = "ExtraToolStripMenuItem";
            this.ExtraToolStripMenuItem.Text = "Extra";
            this.ExtraToolStripMenuItem.Click += new System.EventHandler(this.corsiToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.tsMsgBottom});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tsMsgBottom
            // 
            this.tsMsgBottom.Name = "tsMsgBottom";
            this.tsMsgBottom.Text = "";
            // 
            // tsleft1
            // 
            this.tsleft1.Dock = System.Windows.Forms.DockStyle.None;
            this.tsleft1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.tsbVD2_ZoomW,
            this.tsbVD2_ZALL,
            this.tsbLzoome,
            this.toolStripSeparator1,
            this.tsbVD2_VTOP,
            this.VFRONT,
            this.VLEFT,
            this.VISW,
            this.tsbVD2_VNW,
            this.toolStripButton4,
            this.toolStripSeparator6,
            this.tsbL_rend_WIRE,
            this.tsbL_rend_HIDE,
            this.tsbL_rend_SHADEON,
            this.tsbL_rend_SHADE,
            this.toolStripButton2,
            this.tsbL_rend_RENDER,
            this.tsbLRENDER,
            this.toolStripSeparator2,
            this.toolStripButton31,
            this.tsbVD2_showAxis});
            this.tsleft1.Location = new System.Drawing.Point(0, 3);
            this.tsleft1.Name = "tsleft1";
            this.tsleft1.TabIndex = 0;
            this.tsleft1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsleft1_ItemClicked);
            // 
            // tsbVD2_ZoomW
            // 
            this.tsbVD2_ZoomW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_ZoomW.Image = global::ixraVel.Properties.Resources.zoom_w;
            this.tsbVD2_ZoomW.Name = "tsbVD2_ZoomW";
            this.tsbVD2_ZoomW.Tag = "ZOOM|W";
            this.tsbVD2_ZoomW.Text = "zoom finestra";
            // 
            // tsbVD2_ZALL
            // 
            this.tsbVD2_ZALL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_ZALL.Image = global::ixraVel.Properties.Resources.zall;
            this.tsbVD2_ZALL.Name = "tsbVD2_ZALL";
            this.tsbVD2_ZALL.Tag = "ZOOM|A";
            this.tsbVD2_ZALL.Text = "zoom tutto";
            // 
            // tsbLzoome
            // 
            this.tsbLzoome.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLzoome.Image = global::ixraVel.Properties.Resources.ze;
            this.tsbLzoome.CheckOnClick = true;
            this.tsbLzoome.Name = "tsbLzoome";
            this.tsbLzoome.Tag = "ZOOM|E";
            this.tsbLzoome.Text = "zoom estensione automatico";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // tsbVD2_VTOP
            // 
            this.tsbVD2_VTOP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_VTOP.Image = global::ixraVel.Properties.Resources.Zoom_01_48;
            this.tsbVD2_VTOP.Name = "tsbVD2_VTOP";
            this.tsbVD2_VTOP.Tag = "view3d|VTOP";
            this.tsbVD2_VTOP.Text = "vista dall'alto";
            this.tsbVD2_VTOP.Click += new System.EventHandler(this.tsbVD2_VTOP_Click);
            // 
            // VFRONT
            // 
            this.VFRONT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.VFRONT.Image = global::ixraVel.Properties.Resources.ZoomE_01_48;
            this.VFRONT.CheckOnClick = true;
            this.VFRONT.Name = "VFRONT";
            this.VFRONT.Text = "vista frontale";
            this.VFRONT.Click += new System.EventHandler(this.VFRONT_Click);
            // 
            // VLEFT
            // 
            this.VLEFT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.VLEFT.Image = global::ixraVel.Properties.Resources.ZoomE_02_48;
            this.VLEFT.CheckOnClick = true;
            this.VLEFT.Name = "VLEFT";
            this.VLEFT.Text = "vista da sinistra";
            this.VLEFT.Click += new System.EventHandler(this.VLEFT_Click);
            // 
            // VISW
            // 
            this.VISW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.VISW.Image = global::ixraVel.Properties.Resources.strutturaPF_3D_48;
            this.VISW.CheckOnClick = true;
            this.VISW.Name = "VISW";
            this.VISW.Tag = "view3d|VISW";
            this.VISW.Text = "vista isometrica";
            // 
            // tsbVD2_VNW
            // 
            this.tsbVD2_VNW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_VNW.Image = global::ixraVel.Properties.Resources._3vie48;
            this.tsbVD2_VNW.Name = "tsbVD2_VNW";
            this.tsbVD2_VNW.Tag = "view3d|VINW";
            this.tsbVD2_VNW.Text = "vista isometrica NW";
            this.tsbVD2_VNW.Click += new System.EventHandler(this.tsbVD2_VNW_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::ixraVel.Properties.Resources.vrot;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Tag = "view3d|VROT";
            this.toolStripButton4.Text = "ruota vista";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // tsbL_rend_WIRE
            // 
            this.tsbL_rend_WIRE.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbL_rend_WIRE.Image = global::ixraVel.Properties.Resources.pen;
            this.tsbL_rend_WIRE.Name = "tsbL_rend_WIRE";
            this.tsbL_rend_WIRE.Tag = "VisRender|WIRE";
            this.tsbL_rend_WIRE.Text = "wireframe";
            // 
            // tsbL_rend_HIDE
            // 
            this.tsbL_rend_HIDE.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbL_rend_HIDE.Image = global::ixraVel.Properties.Resources.minus_icon;
            this.tsbL_rend_HIDE.Name = "tsbL_rend_HIDE";
            this.tsbL_rend_HIDE.Tag = "VisRender|HIDE";
            this.tsbL_rend_HIDE.Text = "linee nascoste";
            // 
            // tsbL_rend_SHADEON
            // 
            this.tsbL_rend_SHADEON.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbL_rend_SHADEON.Image = global::ixraVel.Properties.Resources.solaio_02;
            this.tsbL_rend_SHADEON.Name = "tsbL_rend_SHADEON";
            this.tsbL_rend_SHADEON.Tag = "VisRender|SHADEON";
            this.tsbL_rend_SHADEON.Text = "ombreggiato con spigoli";
            // 
            // tsbL_rend_SHADE
            // 
            this.tsbL_rend_SHADE.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbL_rend_SHADE.Image = global::ixraVel.Properties.Resources.solaio_100;
            this.tsbL_rend_SHADE.Name = "tsbL_rend_SHADE";
            this.tsbL_rend_SHADE.Text = "ombreggiato";
            this.tsbL_rend_SHADE.Click += new System.EventHandler(this.tsbLSHADE_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::ixraVel.Properties.Resources.Intro;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Text = "render";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click_1);
            // 
            // tsbL_rend_RENDER
            // 
            this.tsbL_rend_RENDER.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbL_rend_RENDER.Image = global::ixraVel.Properties.Resources.rotate24;
            this.tsbL_rend_RENDER.Name = "tsbL_rend_RENDER";
            this.tsbL_rend_RENDER.Tag = "VisRender|RENDER";
            this.tsbL_rend_RENDER.Text = "render";
            // 
            // tsbLRENDER
            // 
            this.tsbLRENDER.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLRENDER.Image = global::ixraVel.Properties.Resources.Counterclockwise_arrow_icon;
            this.tsbLRENDER.Name = "tsbLRENDER";
            this.tsbLRENDER.Text = "render";
            this.tsbLRENDER.Click += new System.EventHandler(this.toolStripButton1_Click_1);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripButton31
            // 
            this.toolStripButton31.Name = "toolStripButton31";
            // 
            // tsbVD2_showAxis
            // 
            this.tsbVD2_showAxis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_showAxis.Image = global::ixraVel.Properties.Resources.dimension_01_16;
            this.tsbVD2_showAxis.CheckOnClick = true;
            this.tsbVD2_showAxis.Name = "tsbVD2_showAxis";
            this.tsbVD2_showAxis.Text = "assi ON/OFF";
            this.tsbVD2_showAxis.Click += new System.EventHandler(this.tsbVD2_showAxis_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer2);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1496, 616);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // toolStripContainer1.LeftToolStripPanel
            // 
            this.toolStripContainer1.LeftToolStripPanel.Controls.Add(this.tsleft1);
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(1540, 714);
            this.toolStripContainer1.TabIndex = 1;
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripTop);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip_unioni_new);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolstrip_struttura_platformframe);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip_function);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip_Unioni_CP);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolstrip_Unioni_base_tools);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip_unioni_varie);
            this.toolStripContainer1.TopToolStripPanel.Click += new System.EventHandler(this.toolStripContainer1_TopToolStripPanel_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.split_VDRep_scelta);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Panel2.Controls.Add(this.msTVTop);
            this.splitContainer2.Size = new System.Drawing.Size(1496, 616);
            this.splitContainer2.SplitterDistance = 989;
            this.splitContainer2.TabIndex = 0;
            this.splitContainer2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer2_SplitterMoved);
            // 
            // split_VDRep_scelta
            // 
            this.split_VDRep_scelta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split_VDRep_scelta.Location = new System.Drawing.Point(0, 0);
            this.split_VDRep_scelta.Name = "split_VDRep_scelta";
            // 
            // split_VDRep_scelta.Panel1
            // 
            this.split_VDRep_scelta.Panel1.AutoScroll = true;
            this.split_VDRep_scelta.Panel1.Controls.Add(this.groupBox3);
            this.split_VDRep_scelta.Panel1.Controls.Add(this.groupBox2);
            this.split_VDRep_scelta.Panel1.Controls.Add(this.groupBox1);
            this.split_VDRep_scelta.Panel1.Controls.Add(this.gbTop);
            this.split_VDRep_scelta.Panel1Collapsed = true;
            // 
            // split_VDRep_scelta.Panel2
            // 
            this.split_VDRep_scelta.Panel2.Controls.Add(this.Split_VD_Report);
            this.split_VDRep_scelta.Size = new System.Drawing.Size(989, 616);
            this.split_VDRep_scelta.SplitterDistance = 70;
            this.split_VDRep_scelta.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.but_tipoNodo_tc02);
            this.groupBox3.Controls.Add(this.but_tipoNodo_tc03);
            this.groupBox3.Controls.Add(this.but_tipoNodo_TCA_01);
            this.groupBox3.Location = new System.Drawing.Point(3, 471);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(700, 150);
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "trave - colonna";
            // 
            // but_tipoNodo_tc02
            // 
            this.but_tipoNodo_tc02.Image = global::ixraVel.Properties.Resources.Nodo_tc02_100;
            this.but_tipoNodo_tc02.Location = new System.Drawing.Point(6, 15);
            this.but_tipoNodo_tc02.Name = "but_tipoNodo_tc02";
            this.but_tipoNodo_tc02.Size = new System.Drawing.Size(110, 130);
            this.but_tipoNodo_tc02.Text = "trave-colonna 2";
            this.but_tipoNodo_tc02.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.but_tipoNodo_tc02.UseVisualStyleBackColor = true;
            // 
            // but_tipoNodo_tc03
            // 
            this.but_tipoNodo_tc03.Image = global::ixraVel.Properties.Resources.Nodo_tc03_100;
            this.but_tipoNodo_tc03.Location = new System.Drawing.Point(122, 15);
            this.but_tipoNodo_tc03.Name = "but_tipoNodo_tc03";
            this.but_tipoNodo_tc03.Size = new System.Drawing.Size(110, 130);
            this.but_tipoNodo_tc03.Text = "trave-colonna 3";
            this.but_tipoNodo_tc03.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.but_tipoNodo_tc03.UseVisualStyleBackColor = true;
            // 
            // but_tipoNodo_TCA_01
            // 
            this.but_tipoNodo_TCA_01.Image = global::ixraVel.Properties.Resources.nodo_T_C_CA_01_48;
            this.but_tipoNodo_TCA_01.Location = new System.Drawing.Point(238, 15);
            this.but_tipoNodo_TCA_01.Name = "but_tipoNodo_TCA_01";
            this.but_tipoNodo_TCA_01.Size = new System.Drawing.Size(110, 130);
            this.but_tipoNodo_TCA_01.Text = "trave-colonna c.a.";
            this.but_tipoNodo_TCA_01.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.but_tipoNodo_TCA_01.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.but_tipoNodo_CPA_02);
            this.groupBox2.Controls.Add(this.but_tipoNodo_cf01);
            this.groupBox2.Location = new System.Drawing.Point(3, 315);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(700, 150);
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "piede colonna";
            // 
            // but_tipoNodo_CPA_02
            // 
            this.but_tipoNodo_CPA_02.Image = global::ixraVel.Properties.Resources.Nodo_CPA_02_bicch_48;
            this.but_tipoNodo_CPA_02.Location = new System.Drawing.Point(6, 15);
            this.but_tipoNodo_CPA_02.Name = "but_tipoNodo_CPA_02";
            this.but_tipoNodo_CPA_02.Size = new System.Drawing.Size(110, 130);
            this.but_tipoNodo_CPA_02.Tag = "CPA_02";
            this.but_tipoNodo_CPA_02.Text = "piede colonna";
            this.but_tipoNodo_CPA_02.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.but_tipoNodo_CPA_02.UseVisualStyleBackColor = true;
            // 
            // but_tipoNodo_cf01
            // 
            this.but_tipoNodo_cf01.Image = global::ixraVel.Properties.Resources.Nodo_cf01_100;
            this.but_tipoNodo_cf01.Location = new System.Drawing.Point(122, 15);
            this.but_tipoNodo_cf01.Name = "but_tipoNodo_cf01";
            this.but_tipoNodo_cf01.Size = new System.Drawing.Size(110, 130);
            this.but_tipoNodo_cf01.Text = "colonna - fondazione";
            this.but_tipoNodo_cf01.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.but_tipoNodo_cf01.UseVisualStyleBackColor = true;
            this.but_tipoNodo_cf01.Click += new System.EventHandler(this.but_tipoNodo_cf01_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.but_PlatformFrame_01);
            this.groupBox1.Location = new System.Drawing.Point(3, 159);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(700, 150);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "platform-frame";
            // 
            // but_PlatformFrame_01
            // 
            this.but_PlatformFrame_01.Image = global::ixraVel.Properties.Resources.telaio_legno_01_48;
            this.but_PlatformFrame_01.Location = new System.Drawing.Point(6, 15);
            this.but_PlatformFrame_01.Name = "but_PlatformFrame_01";
            this.but_PlatformFrame_01.Size = new System.Drawing.Size(110, 130);
            this.but_PlatformFrame_01.Text = "platform-frame";
            this.but_PlatformFrame_01.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.but_PlatformFrame_01.UseVisualStyleBackColor = true;
            this.but_PlatformFrame_01.Click += new System.EventHandler(this.but_PlatformFrame_01_Click);
            // 
            // gbTop
            // 
            this.gbTop.Controls.Add(this.button1);
            this.gbTop.Controls.Add(this.but_tipoNodo_base_A2L);
            this.gbTop.Controls.Add(this.but_tipoNodo_base_AL2);
            this.gbTop.Controls.Add(this.but_tipoNodo_base_AL1);
            this.gbTop.Controls.Add(this.but_tipoNodo_base_ll2);
            this.gbTop.Controls.Add(this.but_tipoNodo_base_ll1);
            this.gbTop.Location = new System.Drawing.Point(3, 3);
            this.gbTop.Name = "gbTop";
            this.gbTop.Size = new System.Drawing.Size(700, 150);
            this.gbTop.TabStop = false;
            this.gbTop.Text = "unioni di base";
            // 
            // but_tipoNodo_base_ll1
            // 
            this.but_tipoNodo_base_ll1.Image = global::ixraVel.Properties.Resources.Nodo_legno_legno_base;
            this.but_tipoNodo_base_ll1.Location = new System.Drawing.Point(6, 15);
            this.but_tipoNodo_base_ll1.Name = "but_tipoNodo_base_ll1";
            this.but_tipoNodo_base_ll1.Size = new System.Drawing.Size(110, 130);
            this.but_tipoNodo_base_ll1.Tag = "LL1";
            this.but_tipoNodo_base_ll1.Text = "legno - legno 1";
            this.but_tipoNodo_base_ll1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.but_tipoNodo_base_ll1.UseVisualStyleBackColor = true;
            this.but_tipoNodo_base_ll1.Click += new System.EventHandler(this.but_tipoNodo_base_ll1_Click);
            // 
            // but_tipoNodo_base_ll2
            // 
            this.but_tipoNodo_base_ll2.Image = global::ixraVel.Properties.Resources.Nodo_legno_legno_base2_100;
            this.but_tipoNodo_base_ll2.Location = new System.Drawing.Point(122, 15);
            this.but_tipoNodo_base_ll2.Name = "but_tipoNodo_base_ll2";
            this.but_tipoNodo_base_ll2.Size = new System.Drawing.Size(110, 130);
            this.but_tipoNodo_base_ll2.Tag = "LL2";
            this.but_tipoNodo_base_ll2.Text = "legno - legno 2";
            this.but_tipoNodo_base_ll2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.but_tipoNodo_base_ll2.UseVisualStyleBackColor = true;
            this.but_tipoNodo_base_ll2.Click += new System.EventHandler(this.but_tipoNodo_base_ll2_Click);
            // 
            // but_tipoNodo_base_AL1
            // 
            this.but_tipoNodo_base_AL1.Image = global::ixraVel.Properties.Resources.Nodo_AL1_base;
            this.but_tipoNodo_base_AL1.Location = new System.Drawing.Point(238, 15);
            this.but_tipoNodo_base_AL1.Name = "but_tipoNodo_base_AL1";
            this.but_tipoNodo_base_AL1.Size = new System.Drawing.Size(110, 130);
            this.but_tipoNodo_base_AL1.Tag = "AL1";
            this.but_tipoNodo_base_AL1.Text = "acciaio - legno 1";
            this.but_tipoNodo_base_AL1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.but_tipoNodo_base_AL1.UseVisualStyleBackColor = true;
            this.but_tipoNodo_base_AL1.Click += new System.EventHandler(this.but_tipoNodo_base_AL1_Click);
            // 
            // but_tipoNodo_base_AL2
            // 
            this.but_tipoNodo_base_AL2.Image = global::ixraVel.Properties.Resources.Nodo_AL2_base_100;
            this.but_tipoNodo_base_AL2.Location = new System.Drawing.Point(354, 15);
            this.but_tipoNodo_base_AL2.Name = "but_tipoNodo_base_AL2";
            this.but_tipoNodo_base_AL2.Size = new System.Drawing.Size(110, 130);
            this.but_tipoNodo_base_AL2.Tag = "AL2";
            this.but_tipoNodo_base_AL2.Text = "acciaio - legno 2";
            this.but_tipoNodo_base_AL2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.but_tipoNodo_base_AL2.UseVisualStyleBackColor = true;
            this.but_tipoNodo_base_AL2.Click += new System.EventHandler(this.but_tipoNodo_base_AL2_Click);
            // 
            // but_tipoNodo_base_A2L
            // 
            this.but_tipoNodo_base_A2L.Image = global::ixraVel.Properties.Resources.Nodo_legno_acciaio_base2_100;
            this.but_tipoNodo_base_A2L.Location = new System.Drawing.Point(470, 15);
            this.but_tipoNodo_base_A2L.Name = "but_tipoNodo_base_A2L";
            this.but_tipoNodo_base_A2L.Size = new System.Drawing.Size(110, 130);
            this.but_tipoNodo_base_A2L.Tag = "A2L";
            this.but_tipoNodo_base_A2L.Text = "acciaio - 2 legni";
            this.but_tipoNodo_base_A2L.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.but_tipoNodo_base_A2L.UseVisualStyleBackColor = true;
            this.but_tipoNodo_base_A2L.Click += new System.EventHandler(this.but_tipoNodo_base_A2L_Click);
            // 
            // button1
            // 
            this.button1.Image = global::ixraVel.Properties.Resources.Nodo_AML_base_48;
            this.button1.Location = new System.Drawing.Point(586, 15);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(110, 130);
            this.button1.Tag = "AML";
            this.button1.Text = "acciaio - legno multiplo";
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Split_VD_Report
            // 
            this.Split_VD_Report.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Split_VD_Report.Location = new System.Drawing.Point(0, 0);
            this.Split_VD_Report.Name = "Split_VD_Report";
            this.Split_VD_Report.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // Split_VD_Report.Panel1
            // 
            this.Split_VD_Report.Panel1.Controls.Add(this.splitVD);
            // 
            // Split_VD_Report.Panel2
            // 
            this.Split_VD_Report.Panel2.Controls.Add(this.split_Reports);
            this.Split_VD_Report.Size = new System.Drawing.Size(989, 616);
            this.Split_VD_Report.SplitterDistance = 396;
            this.Split_VD_Report.TabIndex = 0;
            // 
            // splitVD
            // 
            this.splitVD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitVD.Location = new System.Drawing.Point(0, 0);
            this.splitVD.Name = "splitVD";
            // 
            // splitVD.Panel1
            // 
            this.splitVD.Panel1.Controls.Add(this.LabelVD2);
            this.splitVD.Panel1.Controls.Add(this.VD2);
            this.splitVD.Panel1.Controls.Add(this.toolStrip2);
            // 
            // splitVD.Panel2
            // 
            this.splitVD.Panel2.Controls.Add(this.splitContainer_VD1);
            this.splitVD.Size = new System.Drawing.Size(989, 396);
            this.splitVD.SplitterDistance = 408;
            this.splitVD.TabIndex = 0;
            // 
            // LabelVD2
            // 
            this.LabelVD2.AutoSize = true;
            this.LabelVD2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.LabelVD2.Location = new System.Drawing.Point(57, 98);
            this.LabelVD2.Name = "LabelVD2";
            this.LabelVD2.TabIndex = 2;
            this.LabelVD2.Visible = false;
            // 
            // VD2
            // 
            this.VD2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VD2.Enabled = true;
            this.VD2.Location = new System.Drawing.Point(0, 39);
            this.VD2.Name = "VD2";
            this.VD2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("VD2.OcxState")));
            this.VD2.Size = new System.Drawing.Size(408, 357);
            this.VD2.TabIndex = 1;
            this.VD2.LeftMouseButtonDown += new AxVDProLib5._DVdrawEvents_LeftMouseButtonDownEventHandler(this.VD2_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.tsbVD2_dwg,
            this.tsbVD2_bmp,
            this.toolStripButton22,
            this.tsbVD2_lay_travi,
            this.tsbVD2_lay_piastre,
            this.tsb_UNDO,
            this.toolStripSeparator10,
            this.tsbVD2_crea_parete_from_dxf,
            this.tsbleft_showCarichiPF,
            this.tsbClipXY_ON,
            this.tsbClipXY_OFF,
            this.colormap_DropDownVD2,
            this.cmbColormapVD2,
            this.toolStripSeparator48,
            this.toolStripSeparator49,
            this.toolStripButton14,
            this.toolStripButton35,
            this.tsb_carichiTrave_OnOff,
            this.tsbNoZoom_3D,
            this.tsb_bull_onoff3D});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.TabIndex = 0;
            this.toolStrip2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip2_ItemClicked);
            // 
            // tsbVD2_dwg
            // 
            this.tsbVD2_dwg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_dwg.Image = global::ixraVel.Properties.Resources.DXFDWG_03_48;
            this.tsbVD2_dwg.Name = "tsbVD2_dwg";
            this.tsbVD2_dwg.Text = "salva DWG / DXF";
            this.tsbVD2_dwg.Click += new System.EventHandler(this.tsbVD2_dwg_Click);
            // 
            // tsbVD2_bmp
            // 
            this.tsbVD2_bmp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_bmp.Image = global::ixraVel.Properties.Resources.save_archivio_2_48;
            this.tsbVD2_bmp.Name = "tsbVD2_bmp";
            this.tsbVD2_bmp.Text = "salva bitmap";
            this.tsbVD2_bmp.Click += new System.EventHandler(this.tsbVD2_bmp_Click);
            // 
            // toolStripButton22
            // 
            this.toolStripButton22.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton22.Image = global::ixraVel.Properties.Resources.Question;
            this.toolStripButton22.Name = "toolStripButton22";
            this.toolStripButton22.Text = "interroga elemento";
            this.toolStripButton22.Click += new System.EventHandler(this.toolStripButton22_Click);
            // 
            // tsbVD2_lay_travi
            // 
            this.tsbVD2_lay_travi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_lay_travi.Image = global::ixraVel.Properties.Resources.trave_legno_16;
            this.tsbVD2_lay_travi.CheckOnClick = true;
            this.tsbVD2_lay_travi.Name = "tsbVD2_lay_travi";
            this.tsbVD2_lay_travi.Text = "travi ON/OFF";
            this.tsbVD2_lay_travi.Click += new System.EventHandler(this.tsbLeft_lay_travi_Click);
            // 
            // tsbVD2_lay_piastre
            // 
            this.tsbVD2_lay_piastre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_lay_piastre.Image = global::ixraVel.Properties.Resources.bloccoP_48;
            this.tsbVD2_lay_piastre.CheckOnClick = true;
            this.tsbVD2_lay_piastre.Name = "tsbVD2_lay_piastre";
            this.tsbVD2_lay_piastre.Text = "piastre ON/OFF";
            this.tsbVD2_lay_piastre.Click += new System.EventHandler(this.tsbVD2_lay_piastre_Click);
            // 
            // tsb_UNDO
            // 
            this.tsb_UNDO.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_UNDO.Image = global::ixraVel.Properties.Resources.arrow_undo_icon;
            this.tsb_UNDO.Name = "tsb_UNDO";
            this.tsb_UNDO.Text = "annulla";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // tsbVD2_crea_parete_from_dxf
            // 
            this.tsbVD2_crea_parete_from_dxf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_crea_parete_from_dxf.Image = global::ixraVel.Properties.Resources.InputS01_48;
            this.tsbVD2_crea_parete_from_dxf.Name = "tsbVD2_crea_parete_from_dxf";
            this.tsbVD2_crea_parete_from_dxf.Text = "crea parete da DXF";
            // 
            // tsbleft_showCarichiPF
            // 
            this.tsbleft_showCarichiPF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbleft_showCarichiPF.Image = global::ixraVel.Properties.Resources.SistRifForze_48;
            this.tsbleft_showCarichiPF.Name = "tsbleft_showCarichiPF";
            this.tsbleft_showCarichiPF.Text = "visualizza carichi";
            // 
            // tsbClipXY_ON
            // 
            this.tsbClipXY_ON.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClipXY_ON.Image = global::ixraVel.Properties.Resources.Alarm_Plus_icon;
            this.tsbClipXY_ON.Name = "tsbClipXY_ON";
            this.tsbClipXY_ON.Tag = "clipXY_on";
            this.tsbClipXY_ON.Text = "clip XY ON";
            // 
            // tsbClipXY_OFF
            // 
            this.tsbClipXY_OFF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClipXY_OFF.Image = global::ixraVel.Properties.Resources.Alarm_Minus_icon;
            this.tsbClipXY_OFF.Name = "tsbClipXY_OFF";
            this.tsbClipXY_OFF.Tag = "clipXY_off";
            this.tsbClipXY_OFF.Text = "clip XY OFF";
            // 
            // colormap_DropDownVD2
            // 
            this.colormap_DropDownVD2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.tsmVD1_pareti_0,
            this.tsmVD1_pareti_1,
            this.tsmVD1_pareti_2,
            this.tsmVD1_pareti_3});
            this.colormap_DropDownVD2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.colormap_DropDownVD2.Image = global::ixraVel.Properties.Resources._0178_multiple_documents;
            this.colormap_DropDownVD2.Name = "colormap_DropDownVD2";
            this.colormap_DropDownVD2.Text = "mappe colori";
            this.colormap_DropDownVD2.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsDropDownVD2_DropDownItemClicked);
            // 
            // tsmVD1_pareti_0
            // 
            this.tsmVD1_pareti_0.Name = "tsmVD1_pareti_0";
            this.tsmVD1_pareti_0.Tag = "pareti_colormap_paretetipo";
            this.tsmVD1_pareti_0.Text = "pareti tipo";
            // 
            // tsmVD1_pareti_1
            // 
            this.tsmVD1_pareti_1.Name = "tsmVD1_pareti_1";
            this.tsmVD1_pareti_1.Text = "pareti 1";
            // 
            // tsmVD1_pareti_2
            // 
            this.tsmVD1_pareti_2.Name = "tsmVD1_pareti_2";
            this.tsmVD1_pareti_2.Text = "pareti 2";
            // 
            // tsmVD1_pareti_3
            // 
            this.tsmVD1_pareti_3.Name = "tsmVD1_pareti_3";
            this.tsmVD1_pareti_3.Text = "pareti 3";
            // 
            // cmbColormapVD2
            // 
            this.cmbColormapVD2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColormapVD2.Items.AddRange(new object[] {
                        "no colormap (default)",
                        "parete tipo",
                        "classe di servizio",
                        "carico vento diretto (SI/NO)",
                        "carico vento falda (SI/NO)",
                        "carico solaio (SI/NO)",
                        "esterna/interna"});
            this.cmbColormapVD2.Name = "cmbColormapVD2";
            this.cmbColormapVD2.Size = new System.Drawing.Size(160, 39);
            this.cmbColormapVD2.SelectedIndexChanged += new System.EventHandler(this.cmbColormapVD2_SelectedIndexChanged);
            // 
            // toolStripSeparator48
            // 
            this.toolStripSeparator48.Name = "toolStripSeparator48";
            // 
            // toolStripSeparator49
            // 
            this.toolStripSeparator49.Name = "toolStripSeparator49";
            // 
            // toolStripButton14
            // 
            this.toolStripButton14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton14.Image = global::ixraVel.Properties.Resources.trave_legno_01;
            this.toolStripButton14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton14.Name = "toolStripButton14";
        }
    }
}
