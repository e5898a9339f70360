/*
 * Runs the main form's startup: it reads the license through clCripta, turns the returned integer
 * array into the static authorization flags, and withdraws them when the machine looks virtual
 * without a MAC-bound license or when the offline machine-code check fails. It then sets menu
 * states, resolves the data archive paths under the startup folder, creates missing user archives,
 * reads the configuration and prepares the drawing controls VD1 and VD2. Depending on the flags,
 * it opens either a new frame structure or a new nodes project, and it may offer to recover a
 * temporary project. Most steps catch their own exceptions and show a coded message, so the
 * following steps still run.
 */
namespace ixraVel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Management;
    using System.Windows.Forms;
    using System.Xml;
    using NorvaVio;

    public partial class frmMain : System.Windows.Forms.Form
    {
		/// <summary>
		/// The license stage must finish before anything else, because Auth, Auth_U, Auth_PF,
		/// Auth_BH and Auth_XLam decide later menu states, autosave and which project type is
		/// opened.
		/// </summary>
		public void inizializza()
		{
			System.Globalization.NumberFormatInfo nfii = new System.Globalization.NumberFormatInfo();
			this.modeTest = false;

			inizializza_delete_file_dati("full");
			NorvaVio.clCripta tLic = new NorvaVio.clCripta();
			int Aut = 0;
			int[] autInfo = null;

			int auth_v = 0;
			double today1 = 0;
			System.DateTime d0a = System.DateTime.Now;
			// The date is formatted as year, month and day digits and converted to a number, which
			// grows with the calendar day, so the plain comparison with LicDataScad further down
			// tells whether the expiry is in the past.
			today1 = clFunctionsGen.func_converti_stringE_to_db(d0a.ToString("yyyyMMdd"));
			// Mstep records the last stage reached in the license read; error messages 0124, 0125
			// and 0126 show it to locate where the exception happened.
			string Mstep = "0";
			try
			{
				// As used below, entry 0 is the status, 1 the expiry, 2 NoLimits, 3 U, 4 PF, 5 BH,
				// 6 and 7 the license number parts, 8 XLam, 9 NoLogin, 10 CP, 11 MAC, 13 U3D and
				// 14 extra TA; Length checks guard some of the optional entries.
				autInfo = tLic.leggi_licenza("", "legno");
				Mstep = "1";
				Aut = autInfo[0];
				if (autInfo.Length > 2)
				{
					frmMain.NoLimits = autInfo[2];
				}
				if (autInfo.Length > 2)
				{
					frmMain.LicDataScad = autInfo[1];
				}

				Mstep = "2";
				auth_v = autInfo[0];
				// A negative status clears the main flag and the module entries before they are
				// copied into the Auth fields. auth_v keeps the original value, so a status of -2
				// is still shown later as the license number "-2".
				if (auth_v < 0)
				{
					Aut = 0;
					autInfo[0] = 0;
					autInfo[3] = 0;
					autInfo[4] = 0;
					autInfo[5] = 0;
					autInfo[8] = 0; //xlam
				}
				Mstep = "3";
				Auth_U = autInfo[3];
				Auth_U3D = autInfo[13];
				Auth_PF = autInfo[4];
				Auth_BH = autInfo[5];
				Auth_MAC = autInfo[11];
				Auth_XLam = 0;
				Mstep = "4";
				if (autInfo.Length > 8)
				{
					Auth_XLam = autInfo[8];
				}
				Auth_CP = 0;
				// CP and the extra TA module are granted only together with module U; with Auth_U
				// at 0 they stay 0 whatever the array says.
				if (autInfo.Length > 10 && Auth_U == 1)
				{
					Auth_CP = autInfo[10];
				}
				Auth_extra_TA = 0;
				if (autInfo.Length > 14 && Auth_U == 1)
				{
					Auth_extra_TA = autInfo[14];
				}

				Auth_lic_num = "";
				// The number is built only when both parts are nonzero and have the same sign, for
				// example 12 and 345 give "12-345"; if either part is 0 it stays empty.
				if (autInfo.Length > 7 && (autInfo[6] * autInfo[7]) > 0)
				{
					Auth_lic_num = autInfo[6].ToString() + "-" + autInfo[7].ToString();
				}
				Mstep = "5";
				#region VM
				//Controllo se la macchina sia virtuale
				//segue controllo se il codice licensa sia solo su hard macchina
				try
				{
					// On a detected virtual machine, a license not marked for MAC binding loses
					// every module flag and Auth. If detection throws, the exception is swallowed
					// and the flags keep the values read from the license.
					if (clFunctionsGen.is_virtual_machine() == true && (Auth_MAC == 0))
					{
						Auth_U = 0;
						Auth_U3D = 0;
						Auth_CP = 0;
						Auth_extra_TA = 0;
						Auth_PF = 0;
						Auth_BH = 0;
						Auth_extra_TA = 0;
						Auth_XLam = 0;
						Auth = 0;
						Aut = 0;
						Auth_lic_num = "";
						Auth_MAC = 0;
					}
				}
				catch { }
				#endregion

				#region chk off line
				Mstep = "6";
				// The machine-code check runs only when at least one of BH, PF, U or XLam is
				// enabled; for example, PF alone gives a sum of 1. A result of 0 from
				// licenza_check_codicemacchina clears all flags after the warning.
				if ((Auth_BH + Auth_PF + Auth_U+ Auth_XLam) > 0)
				{
					string Mstep_0 = clFunctionsGen.fingerprint();
					Mstep = "7";
					int chkL = clFunctionsGen.licenza_check_codicemacchina(Mstep_0);
					Mstep = "8";
					if (chkL == 0)
					{
						MessageBox.Show("Attenzione! La licenza OFF-LINE non è più attiva su questo computer.\n\n Per informazioniContattare il servizio di assistenza tecnica allo 00 0000 0000 o assistenza@vendor.example", "licenza OFF-LINE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						Auth_U = 0;
						Auth_U3D = 0;
						Auth_CP = 0;
						Auth_extra_TA = 0;
						Auth_PF = 0;
						Auth_BH = 0;
						Auth_XLam = 0;
						Auth = 0;
						Aut = 0;
						Auth_lic_num = "";
						Auth_MAC = 0;
					}
				}
				#endregion

				#region chk vendita login
				try
				{
					// Entry 9 set to 1 triggers the online deactivation check. A result of 0 only
					// shows the warning and leaves the flags unchanged; any exception here is
					// ignored.
					if (autInfo.Length > 9)
					{
						int NoLogin = autInfo[9];

						if (NoLogin == 1)
						{
							int chk_c = licenza_check_online_disattivate("");

							if (chk_c == 0)
							{
								MessageBox.Show("Attenzione! La licenza OFF-LINE non è più attiva su questo computer.\n\n Per informazioni contattare il servizio di assistenza tecnica allo 00 0000 0000 o assistenza@vendor.example", "licenza OFF-LINE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
					}
				}
				catch { }
				#endregion
			}
			catch (System.Exception err0001a)
			{
				// Any exception in the license stage lands here. Flags assigned before the failure
				// keep their values, and Mstep tells which stage was reached.
				MessageBox.Show("Impossibile leggere il file della licenza: \n Err 0124 + " + Mstep + " : " + err0001a.Message);
			}
			// The expiry block picks one of three messages. The default asks with Yes/No whether
			// to request the free offline reactivation. The second is a No Limits variant of the
			// same question. The third, an OK-only expiry notice, is used when the license is not
			// No Limits and its date is before today. Yes calls licenza_richiedi_attivazione, and
			// Aut is then reset to 0 in every case.
			if (Aut == -1)
			{
				try
				{
					string txt = "Attenzione! La licenza attuale è scaduta.\n Contatta la Contoso Software (www.vendor.example - email: info@vendor.example \n tel 00 0000 0001) per il rinnovo o compila il modulo on-line con l'offerta (SI)";

					txt += "\n\n Attenzione! Se hai acquistato una licenza 'No Limits' devi solo effettuare la richiesta di ri-attivazione licenza OFF-LINE (menu '?' -> licenza -> richiedi attivazione della licenza OFF-LINE)";
					txt = autInfo[1].ToString();
					// The expiry is read as eight digits in year, month, day order and rearranged
					// into day/month/year with slashes.
					if (txt.Length == 8)
					{
						string rinnovo = txt.Substring(6, 2) + "/" + txt.Substring(4, 2) + "/" + txt.Substring(0, 4);
					}
					txt = "Attenzione! L'attivazione OFF-LINE su questo computer è scaduta.\n \n";
					txt = "Se hai una licenza ancora attiva puoi richiedere la ri-attivazione automatica e gratuita.\n\n";
					txt += "Vuoi procedere con la richiesta di rinnovo della licenza OFF-LINE su questo computer?\n\n";
					txt += "(Nota: puoi effettuare la richiesta in qualsiasi momento dal menu 'licenza' -> richiedi attivazione della licenza OFF-LINE)";

					if (frmMain.NoLimits == 1)
					{
						txt = "Attenzione! L'attivazione OFF-LINE su questo computer è scaduta.\n \n";
						txt = "La tua è No Limits (senza scadenza) e puoi richiedere la ri-attivazione automatica e gratuita.\n\n";
						txt += "Vuoi procedere con la richiesta di rinnovo della licenza OFF-LINE su questo computer?\n\n";
						txt += "(Nota: puoi effettuare la richiesta in qualsiasi momento dal menu 'licenza' -> richiedi attivazione della licenza OFF-LINE)";
					}
					MessageBoxButtons msgv = MessageBoxButtons.YesNo;
					// Both values are eight-digit year-month-day numbers, so a smaller LicDataScad
					// means an earlier day; only this case drops the Yes/No choice.
					if (frmMain.NoLimits == 0 && frmMain.LicDataScad < today1)
					{
						txt = "Attenzione! La licenza attuale è scaduta.\n Contatta la Contoso Software";
						txt += " (www.vendor.example - email: info@vendor.example \n tel 00 0000 0001) ";
						txt += "per il rinnovo o compila il modulo on-line con l'offerta";
						msgv = MessageBoxButtons.OK;
					}
					System.Windows.Forms.DialogResult msg1 = MessageBox.Show(txt, "licenza", msgv);
					if (msg1 == System.Windows.Forms.DialogResult.Yes)
					{
						this.licenza_richiedi_attivazione("");
					}
					Aut = 0;
					Auth_lic_num = "";
				}
				catch (System.Exception err0001)
				{
					MessageBox.Show("Impossibile leggere il file della licenza: \n Err 0125 + " + Mstep + " : " + err0001.Message);
				}
			}
			string fname1 = "";
			// Any positive status becomes Auth 1 with offline mode, except 23, which is kept as
			// its own level. A status of 0 leaves Auth as it was.
			if (Aut > 0)
			{
				Auth = 1;
				modeAuth = "OFF";
				if (Aut == 23) Auth = 23;
			}
			try
			{
				creaModellogeneraleVersioneBETAToolStripMenuItem.Enabled = true;
				this.menuVerificaTraveAppoggi.Enabled = true;
				this.traveInLegnoSuColonnaappoggioInTestaToolStripMenuItem.Enabled = true;
				this.tsmVerificaPerno.Enabled = false;
				this.verificaTraveASezioneVariabileToolStripMenuItem.Enabled = false;
				this.verificaTraviCurveToolStripMenuItem.Enabled = false;
				this.tsmUnione3D.Enabled = false;
				RTB_verifica.Tag = "";
				modeTest = false;

				// A test.kwda file in the startup folder turns on test mode; it later shows the
				// test menus and makes startup write Init0.dat.
				fname1 = System.Windows.Forms.Application.StartupPath + "\\test.kwda";
				if (System.IO.File.Exists(fname1)) { modeTest = true; }
				// An unregistered copy never saves the project automatically.
				if (frmMain.Auth == 0)
				{
					frmMain.Progetto.settings.SaveAuto = false; //disattiva il salvataggio se non si è reistrati!!!!!!
				}

				this.imposta_header("");
				AuxDataFile = Path.Combine(Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "files"), "auxbk"), "AuxData.vdi");

				AuxStampeXmlFile = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "files"), "StampeAux.xml");

				FilePrjTemp = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "tempprj"), "prjtemp.kleg");

				//file componenti
				ArchivioComponentiFile = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "files"), "ArchivioComponenti.xml");
				ArchivioProfiliFile = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "files"), "ArchivioProfili.xml");
				ArchivioProfiliUtenteFile = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "files"), "ArchivioProfiliUtente.xml");
				// The user copy is made from the shipped archive only when it is missing, so later
				// starts keep the user's edits; the same rule holds for the cross-section log
				// archive below.
				if (!File.Exists(ArchivioProfiliUtenteFile) && File.Exists(ArchivioProfiliFile))
				{
					clFunctionsGen.file_copy(ArchivioProfiliFile, ArchivioProfiliUtenteFile, 0);
				}

				ArchivioLogSectionFile = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "files"), "ArchivioLogCrossSections.xml");
				ArchivioLogSectionUtenteFile = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "files"), "ArchivioLogCrossSectionsUtente.xml");
				if (!File.Exists(ArchivioLogSectionUtenteFile) && File.Exists(ArchivioLogSectionFile))
				{
					clFunctionsGen.file_copy(ArchivioLogSectionFile, ArchivioLogSectionUtenteFile, 0);
				}

				FileDataScarpe = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "files"), "hanger_ETA_08-0264.csv");
				ArchivioVitiFile = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "files"), "Viti_ETA_11-0030.csv");
				ArchivioGeneraleUtenteFile = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "files"), "Archivio_generale.xml");
				// When the general archive is missing, a skeleton is written: a root ARCHIVIO
				// element holding the creation date and six empty section elements. A failed save
				// only warns, and startup continues without the file.
				if (!File.Exists(ArchivioGeneraleUtenteFile))
				{
					XmlDocument xml = new XmlDocument();
					XmlDeclaration dec = xml.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
					xml.AppendChild(dec);
					XmlElement eleng = xml.CreateElement("ARCHIVIO");
					eleng.SetAttribute("cr_date", System.DateTime.Today.ToString());
					xml.AppendChild(eleng);
					XmlElement elecomp = xml.CreateElement("UNIONI");
					eleng.AppendChild(elecomp);
					elecomp = xml.CreateElement("CONNETTORI");
					eleng.AppendChild(elecomp);
					elecomp = xml.CreateElement("PIASTRE");
					eleng.AppendChild(elecomp);
					elecomp = xml.CreateElement("ANCORANTI");
					eleng.AppendChild(elecomp);
					elecomp = xml.CreateElement("PARETI_TIPO_BH");
					eleng.AppendChild(elecomp);
					elecomp = xml.CreateElement("PARETI_TIPO_PF");
					eleng.AppendChild(elecomp);
					try
					{
						xml.Save(ArchivioGeneraleUtenteFile);
					}
					catch (System.Exception er_06)
					{
						MessageBox.Show("Impossibile creare il file di archivio generale utente : \n" + ArchivioGeneraleUtenteFile + "\n\nerror: " + er_06.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch (System.Exception err0002)
			{
				MessageBox.Show("Impossibile leggere il file della licenza: \n Err 0126 + " + Mstep + " : " + err0002.Message);
			}


			try
			{ this.inizializza_crea_directory(); }
			catch (System.Exception ex)
			{ MessageBox.Show("Errore in fase di inizializzazione directory (cod. A252):\n" + ex.Message, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Error); }

			try
			{ this.file_leggi_config(); }
			catch (System.Exception ex)
			{ MessageBox.Show("Errore in fase di lettura file di configurazione (cod. A257):\n" + ex.Message, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Error); }



			try
			{ this.imposta_header(""); }
			catch (System.Exception ex)
			{ MessageBox.Show("Errore in fase di impostazione del form (cod. A258):\n" + ex.Message, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Error); }



			// DirPrj is checked after the configuration has been read and is created when it does
			// not exist.
			if (!System.IO.Directory.Exists(DirPrj))
			{
				try
				{ crea_directory(DirPrj, "full"); }
				catch (System.Exception ex)
				{ MessageBox.Show("Errore in fase di creazione della directory di lavoro (cod. A260):\n" + ex.Message, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Error); }
			}

			// Force and load factors are copied from the project settings after the configuration
			// read, so they reflect its values.
			cForze = frmMain.Progetto.settings.cForze;
			kNg = frmMain.Progetto.settings.kNg;

			if (this.modeTest) { this.newStrutturaLogHouse.Visible = true; }

			try
			{ leggi_ArchivioLegno_XML(); }
			catch (System.Exception ex)
			{ MessageBox.Show("Errore in fase di lettura dell'archivio legno (cod. A262):\n" + ex.Message, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Error); }

			// Each list is taken from the component archive section of that name, keyed by the
			// "nome" attribute.
			Archivio_Viti_WT_List = this.func_xml_archivio_componenti_getList("VITI_WT", "nome");
			Archivio_Scarpe_List = this.func_xml_archivio_componenti_getList("SCARPE", "nome");
			Archivio_StaffeAlu_List = this.func_xml_archivio_componenti_getList("STAFFEALU", "nome");

			try { imposta_layers_default(ref this.VD1); imposta_layers_default(ref this.VD2); }
			catch (System.Exception ex)
			{ MessageBox.Show("Errore in fase di impostazione dei layers di default (cod. A263):\n" + ex.Message, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Error); }

			this.compila_msTV("", 0);
			try
			{ crea_archivio_MaterialiAste(); }
			catch (System.Exception ex)
			{ MessageBox.Show("Errore in fase di creazione dell'archivio materiali (cod. A264):\n" + ex.Message, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Error); }

			//file transiente
			string _racine = System.Windows.Forms.Application.StartupPath;
			string _dossier = "Temp";
			string _chemin = _racine + "/" + _dossier;
			if (!System.IO.Directory.Exists(_racine))
			{
				try
				{ crea_directory(_racine, "full"); }
				catch (System.Exception ex)
				{ MessageBox.Show("Errore in fase di creazione della directory di lavoro (cod. A266):\n" + ex.Message, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Error); }
			}

			// Print images go to the Temp folder under the startup folder with fixed file names;
			// the print counter starts at 1 and the first two paragraphs are registered here.
			frmMain.Stampa.dirImg = _chemin;
			frmMain.Stampa.ImgProspettiva = "prospettiva.bmp";
			frmMain.Stampa.ImgSchema = "schema.bmp";
			frmMain.Stampa.ImgVerifiche = "verifica.bmp";
			frmMain.Stampa.numero = 1;
			frmMain.Stampa.paragrafi.Add("dati generali");
			frmMain.Stampa.paragrafi.Add("dati pareti");

			archiviocarichiToolStripMenuItem.Visible = false;
			stampabitmapImmagineToolStripMenuItem.Visible = true;
			stampademoToolStripMenuItem.Visible = false;
			stampaimpostaStampaToolStripMenuItem.Visible = false;
			stampareportAVideoToolStripMenuItem.Visible = false;
			splitContainer3.Panel2Collapsed = true;

			testToolStripMenuItem.Visible = false;
			testDisegnaToolStripMenuItem.Visible = false;
			DatiGeneralitoolstripmenu.Visible = false;
			NewstrutturaPlatformframeToolStripMenuItem1.Enabled = true;
			NewstrutturaPlatformframeToolStripMenuItem1.Visible = true;
			newStrutturaLogHouse.Visible = true; newStrutturaLogHouse.Enabled = true;
			this.CorsiToolStripMenuItem.Visible = true;

			DatiGeneralitoolstripmenu.Enabled = false;
			verificaToolStripMenuItem.Visible = false;
			if (this.modeTest)
			{
				testToolStripMenuItem.Visible = true;
				testDisegnaToolStripMenuItem.Visible = true;
				this.NewstrutturaPlatformframeToolStripMenuItem1.Enabled = true;
				this.componentiToolStripMenuItem.Visible = true;
			}
			// The frame-structure menu is enabled for Auth levels 2, 3 and 23 or whenever the PF
			// module is licensed.
			if (frmMain.Auth == 2 || frmMain.Auth == 23 || Auth_PF == 1 || frmMain.Auth == 3)
			{
				this.NewstrutturaPlatformframeToolStripMenuItem1.Enabled = true;
			}
			try { this.importa_blocks(ref this.VD1); }
			catch (System.Exception ex)
			{ MessageBox.Show("Errore in fase di importazione blocchi (cod. A267):\n" + ex.Message, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Error); }

			this.clear_VD1();
			this.clear_VD2();

			//imposta le quote
			this.imposta_DimStyle(ref this.VD1);
			this.imposta_DimStyle(ref this.VD2);

			this.imposta_layers_default(ref this.VD1);
			this.imposta_layers_default(ref this.VD2);
			this.RTB_report.Text = "REPORT";
			this.RTB_verifica.Text = "REPORT VERIFICHE";

			try
			{
				this.disegna_blkCarichi(ref this.VD1);
				this.disegna_blkCarichi(ref this.VD2);
			}
			catch (System.Exception)
			{ MessageBox.Show("Errore A267B in fase di inizializzazione dell'applicazione"); }
			// VD2 is set to a 3D view, while VD1 hides its coordinate system icon.
			this.VD2.CommandAction.View3D("VISW");
			this.VD1.ShowWCSAxis = VDProLib5.VdConstUCSIcon.UCSICON_NONE;
			Glob_mode = "nodi";
			// the text heights of the start mode, before nuovo_progetto writes the config from them
			this.file_config_leggi_setting_dxf();
			this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.allineaVerticalmenteToolStripMenuItem.Text = "allinea orizzontamente";
			// suddivide il form su più quadranti
			this.splitContainer4.SplitterDistance = (int)Math.Floor(0.5 * this.splitContainer4.Width);

			this.imposta_toolbar("nodi");
			// Without module U but with a license and any of BH, PF or XLam, a frame structure is
			// opened. PF is the default; BH is chosen when PF is 0 and BH is 1; XLAM is chosen
			// when neither PF nor BH is enabled. For example, PF 0, BH 0 and XLam 1 give XLAM.
			// Every other case starts a nodes project.
			if (Auth_U == 0 && Auth == 1 && (Auth_BH + Auth_PF + Auth_XLam) > 0)
			{
				Glob_mode2 = "PF";
				if (Auth_PF == 0 && Auth_BH == 1) Glob_mode2 = "BH";
				if (Auth_PF + Auth_BH == 0 && Auth_XLam == 1) Glob_mode2 = "XLAM";
				nuova_struttura_PF("");
			}
			else
			{
				this.nuovo_progetto("nodi");
			}
			string dirConverter = Path.Combine(System.Windows.Forms.Application.StartupPath, "converter");
			string fname_BMP = Path.Combine(frmMain.DirTmp, "test.bmp");
			string prog_Conv = Path.Combine(dirConverter, "setupconverter.exe");
			string f_BMP2 = Path.Combine(frmMain.DirTmp, "testbmp.bmp");
			bool chkklg_tmp = false;
			// Recovery is offered only at Auth 1 or 3. Yes opens the temporary project and returns
			// at once, so the configuration save and the rest are skipped. No deletes the file,
			// ignoring any failure. Other levels leave the file where it is.
			if (System.IO.File.Exists(this.FilePrjTemp) && !chkklg_tmp)
			{
				if (frmMain.Auth == 1 || frmMain.Auth == 3)
				{
					System.Windows.Forms.DialogResult drLeggiMemoria = MessageBox.Show("Esiste un file di progetto non salvato.\n Vuoi recuperare i dati?", "recupero file", MessageBoxButtons.YesNo);
					if (drLeggiMemoria == System.Windows.Forms.DialogResult.Yes)
					{
						apri_progetto(this.FilePrjTemp, "");
						return;
					}
					else if (drLeggiMemoria == System.Windows.Forms.DialogResult.No)
					{
						try
						{
							System.IO.File.Delete(this.FilePrjTemp);
						}
						catch { }
					}
				}
			}
			this.file_salva_config(false);
			// A status of -2 is shown as the license number "-2", overriding the value built from
			// the array.
			if (auth_v == -2)
			{
				Auth_lic_num = "-2";
			}
			List<string> TxtB = new List<string>();
			// The "Init0" memory snapshot is always taken, but it is written to Init0.dat in
			// DirTmp only in test mode; the list is then dropped.
			TxtB.Add(clFunctionExtra.Process_memory_data("Init0"));
			string refFile = Path.Combine(DirTmp, "Init0.dat");
			if (modeTest == true)
			{
				using (StreamWriter ref_txt = new StreamWriter(refFile))
				{
					foreach (string dataline in TxtB)
					{
						// Write the string to the file
						ref_txt.WriteLine(dataline);
					}
				}
			}
			TxtB = null;
		}
	}
}
