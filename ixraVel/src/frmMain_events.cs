/*
 * Handles the main form's menu and toolbar events. Most handlers forward to other frmMain
 * routines, such as remote_help, the imports from external analysis programs, inserting a unione
 * and check_login, passing a fixed string chosen per menu item. The X-Lam handlers branch on
 * frmMain.Progetto.stampe_import_tipo to pick which program's import or re-read routine runs. The
 * seismic-parameter group works through files in frmMain.DirTmp: a FileSystemWatcher fires
 * watcher_Changed, which copies a temp XML over the data file and calls
 * Parametri_sismici_update_da_mappe to load that file into the project and then delete it. Other
 * handlers drive the VD2 drawing control, build XML message reports of connection resistances, and
 * launch an external FEA executable whose output they read.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Data.OleDb;
using System.Threading;
using System.Globalization;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Diagnostics;
using NorvaVio;
using Microsoft.Win32;
using VDProLib5;
namespace ixraVel
{

    public partial class frmMain : Form
    {
        #region eventi
        #region menu e bottoni
        // su menu strip
        private void apriDirectoryGeneraleGuideEHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The help folder is resolved under the application start directory; when it is
            // missing the handler returns without any message.
            string dirhelp = System.IO.Path.Combine(Application.StartupPath, "help");

            if (!(System.IO.Directory.Exists(dirhelp))) { return; }

            try
            {
                // Process.Start with a directory path lets the shell open the folder; a failure is
                // shown together with the path and the exception text.
                System.Diagnostics.Process.Start(dirhelp);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile aprire la directory \n" + dirhelp 
                            + "\n\n errore: "+ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void manualeStruttureBlockhausplatformframeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each manual item passes only a key string to remote_help, so the key, not the menu
            // text, decides which document opens.
            remote_help("Manuale_PDF_PFBH");
        }
        private void manualeUnioniInLegnoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remote_help("Manuale_PDF_Unioni");
        }
        private void infoGeneraliSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remote_help("Manuale_PDF_generale");
        }
        /// <summary>
        /// Parameterless variant that opens the same guide as the _1 event handler below; without
        /// the event signature it can only be called from code.
        /// </summary>
        private void guidaImportDatiDaSoftwareEsternomodUnioniToolStripMenuItem_Click()
        {
            
            remote_help("Manuale_PDF_unioni_import_dati");
        }
        private void guidaImportDatiDaSoftwareEsternomodUnioniToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            remote_help("Manuale_PDF_unioni_import_dati");
        }
        private void guidaImportStruttureDaPiantaDXFplatformframeblockhausToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remote_help("Manuale_PDF_PFBH_importdadxf");
        }
        /// <summary>
        /// Runs func_converti_string_to_db on the same number written once with a dot and once with
        /// a comma, with the current culture's decimal and group separators read into ss1 and ss2
        /// for comparison.
        /// </summary>
        private void convertToDbToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string value = "5.69";
            string ss1 = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string ss2 = CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;

            clFunctionsGen.func_converti_string_to_db(value);
            value = "5,69";
            clFunctionsGen.func_converti_string_to_db(value);

            value = "";
        }
        private void verificaParetiXLAMDaCDSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The value selects which program's X-Lam wall check is imported, each with "ask": 0
            // CDS, 4 Iperspace, 6 Mastersap, 3 Sismicad; any other value makes the click do
            // nothing.
            if (frmMain.Progetto.stampe_import_tipo == 0)
                { importa_substruttura_XLAM_CDS("ask");  }
            
            if (frmMain.Progetto.stampe_import_tipo == 4)
                { importa_substruttura_XLAM_Iperspace("ask"); }

            if (frmMain.Progetto.stampe_import_tipo == 6)
                { importa_substruttura_XLAM_Mastersap("ask"); }

            if (frmMain.Progetto.stampe_import_tipo == 3)
            { importa_substruttura_XLAM_Sismicad("ask"); }
        }


        #endregion





        #region pareti pannelli X-Lam
        private void toolStripMenuItem53_Click(object sender, EventArgs e)
        {
            

            
        }
        private void rileggiDatiXLAMDaStampeCDSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same selector for re-reading X-Lam data: 0 rereads the CDS printouts with argument
            // 1, while 4 and 6 reread Iperspace or Mastersap with an empty argument; 3 and every
            // other value do nothing here.
            if (frmMain.Progetto.stampe_import_tipo == 0)
            { rileggi_dati_xml_da_stampe_CDS(1); }

            if (frmMain.Progetto.stampe_import_tipo == 4)
            { 
                
                leggi_xlam_Iperspace("");
            }

            if (frmMain.Progetto.stampe_import_tipo == 6)
            { leggi_xlam_Mastersap(""); }
 
        }
        private void connessioniParetiXLamimportDaProgettoCDSVersBETAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string inizio = "Modulo progettazione esecutivi per pareti XLAM non abilitato.\n\n" +
               " Contattare la meltania engineering allo 06 5550 1234 o info@brineren.example per informazioni";

            // A zero Auth_XLam blocks this import entirely after an information box; any nonzero
            // value lets it continue.
            if (Auth_XLam == 0)
            {
                MessageBox.Show(inizio,"esecutivi pareti XLAM",MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string aa = "Questo tipo di progetto richiede l'import dei dati delle pareti X-Lam da progetto CDS.\n\n" +
                "Verrà richiesto di indicare la cartella del progetto CDS dove sono presenti i file di stampa:\n" +
                         "   - stampe di input da impalcati (normalmente Stampa1.rtf) \n" +
                         "   - stampe di output CDS (normalmente Stampa2.rtf) \n" +
                         "   - stampe Verifiche XLam* (normalmente Stampa33.rtf) \n\n" +
                         "(*) occorre aver eseguito la fase di Esecitivi -> Setti XLam\n\n" +
            "Vuoi procedere?";

            DialogResult dlg = MessageBox.Show(aa, "Import XLAM", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Only an explicit Yes continues; No and Cancel both leave without changing anything.
            if (dlg != DialogResult.Yes) return;

            // Glob_mode2 is set to "XLAM" first, then a new platform-frame structure is created
            // with source "CDS", and only then does the CDS import dialog open in
            // "import_xlam_CDS" mode.
            this.Glob_mode2 = "XLAM";
            nuova_struttura_PF("CDS");

            frmImportCDS_Show("import_xlam_CDS");
            
        }
        private void creaModellogeneraleVersioneBETAToolStripMenuItem_Click(object sender, EventArgs e)
        {

            string inizio = "Modulo progettazione esecutivi per pareti XLAM non abilitato.\n\n" +
               " Contattare la meltania engineering allo 06 5550 1234 o info@brineren.example per informazioni";

            // Unlike the import handler above, a zero Auth_XLam does not stop this path: the user
            // is told the module runs as a free version without calculation printouts and 2D DXF
            // drawings, and execution continues.
            if (Auth_XLam == 0)
            {
                inizio = "Modulo progettazione esecutivi per pareti XLAM non abilitato, verrà avviato in versione FREE:\n\n" +
               "- tutte le funzioni sono attive ad eccezione della stampa dei tabulati di calcolo e degli esecutivi 2D in formato dxf\n\n";

                inizio += "\n\n Contattare la meltania engineering allo 06 5550 1234 o info@brineren.example per informazioni.";
                MessageBox.Show(inizio, "esecutivi pareti XLAM", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }



            string aa = "Questo tipo di progetto richiede l'import dei dati delle pareti X-Lam da progetto CDS.\n\n" +
                "Verrà richiesto di indicare la cartella del progetto CDS dove sono presenti i file di stampa:\n" +
                         "   - stampe di input da impalcati (normalmente Stampa1.rtf) \n" +
                         "   - stampe di output CDS (normalmente Stampa2.rtf) \n" +
                         "   - stampe Verifiche XLam* (normalmente Stampa33.rtf) \n\n" +
                         "(*) occorre aver eseguito la fase di Esecutivi -> Setti XLam\n\n" +
            "Vuoi procedere?";


            aa = "Modulo connessioni pareti X-Lam generico in versione beta.";
            // The structure is created with source "generale" and no import step or confirmation,
            // after Glob_mode2 is set to "XLAM".
            this.Glob_mode2 = "XLAM";
            nuova_struttura_PF("generale"); 
        }


        private void guidaGestioneModelliPerVerificicaFondazioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remote_help("Strutture_PF-BH_Verifica_fondazioni");
        }
        #endregion

        private void helpOnLineLoadDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmWeb frm1 = new frmWeb();
            frm1.modo = "help_info";
            
            string s1 = "00_help_info_gen.html";
            // Only the last assignment counts, so the page loaded is
            // StartupPath\help\html\00_help_info_genC.html.
            s1 = Path.Combine(Application.StartupPath, "help");
            s1 = Path.Combine(s1, "html");
            s1 = Path.Combine(s1, "00_help_info_genC.html");

            // The page is shown in the WBcontrolli browser control; any navigation error is
            // swallowed, so a failure has no visible effect.
            try
            {
                (WBcontrolli).Navigate(s1);
            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Acts only for mode "help_default", loading the same page as the handler above into
        /// WBcontrolli; every other mode does nothing.
        /// </summary>
        private void show_help(string mode)
        {
            if (mode == "help_default")
            {
                string s1 = "00_help_info_gen.html";
                s1 = Path.Combine(Application.StartupPath, "help");
                s1 = Path.Combine(s1, "html");
            s1 = Path.Combine(s1, "00_help_info_genC.html");
                try
                {
                    (WBcontrolli).Navigate(s1);

                    frmWeb frm1 = new frmWeb();
                    frm1.modo = "help_info";

                    s1 = "00_help_info_gen.html";
                    s1 = Path.Combine(Application.StartupPath, "help");
                    s1 = Path.Combine(s1, "html");
            s1 = Path.Combine(s1, "00_help_info_genC.html");
                }
                catch (Exception)
                {

                }

            }


        }
        
        private void piastrapannellolegnoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            XmlDocument xdoc1 = new XmlDocument();
            // Every computed resistance is appended under this "messaggi" root, which
            // show_report_WB renders at the end.
            XmlNode xmsg = xdoc1.CreateElement("messaggi"); xdoc1.AppendChild(xmsg);

            clUnione conn = new clUnione(); conn.inizializza_unione();
            clTrave trave1 = new clTrave();
            clParete_PlatformFrame parete = new clParete_PlatformFrame();
            clPiastra piastra1 = new clPiastra();
            // Plate thickness s is 3 and esterna 0. The connector has d 5 and Lsec 60, and L is
            // copied from Lsec, so L is 60.
            piastra1.s = 3;
            piastra1.esterna = 0;
            clConnettore conn1 = new clConnettore();
            conn1.d = 5;
            conn1.Lsec = 60;
            conn1.tipo = 2;
            conn1.L = conn1.Lsec;
            conn1.classe = 6;

            
            
            try
            {
                // The default wall supplies the panel wood and thickness s_pannello; trave2 takes
                // the panel wood, while trave1 is set to class C24 and passed to
                // func_verifica_legno_trave.
                parete.inizializza_default(0);

                clTrave trave2 = new clTrave();
                trave2.legno = parete.legno_pannello;

                trave1.legno.classe = "C24";
                func_verifica_legno_trave(trave1);

                // The panel term is multiplied by zero, so t1 = 60 - 3 = 57: the connector length
                // minus the plate thickness.
                double t1 = conn1.L - 0 * parete.s_pannello - piastra1.s;
                double t2 = 0;

                // The result comes back in conn1.FvRk; conn1 is reused by every later call, so
                // each message has to be built before the next call overwrites FvRk.
                calcolo_Rd_UB_acciaio_legno(ref trave1, t1, t2, ref piastra1, 1, ref conn1, ref conn, 1);

                string msg = "Rk,piastra/trave = " + conn1.FvRk.ToString(clFunctionsGen.string_format_decimale(2)) + " N (t1 = " + t1.ToString() + ")";
                clFunctionsGen.xml_add_msg_marked(xmsg, msg, "", "", "controlli",false);

                // Second case: penetration equals the panel thickness, and the member is trave2
                // with the panel wood.
                t1 = parete.s_pannello;
                calcolo_Rd_UB_acciaio_legno(ref trave2, t1, t2, ref piastra1, 1, ref conn1, ref conn, 1);

                msg = "Rk,piastra/pannello = " + conn1.FvRk.ToString(clFunctionsGen.string_format_decimale(2)) + " N (t1 = " + t1.ToString() + ")";
                clFunctionsGen.xml_add_msg_marked(xmsg, msg, "", "", "controlli",false);


                t1 = parete.s_pannello;
                // esterna 1 gives the two-plate case; it is reset to 0 afterwards, so the plate is
                // back to its first setting for the calls that follow.
                piastra1.esterna = 1;
                calcolo_Rd_UB_acciaio_legno(ref trave2, t1, t2, ref piastra1, 1, ref conn1, ref conn, 1);

                msg = "Rk,piastre 2/pannello = " + conn1.FvRk.ToString(clFunctionsGen.string_format_decimale(2)) + " N (t1 = " + t1.ToString() + ")";
                clFunctionsGen.xml_add_msg_marked(xmsg, msg, "", "", "controlli", false);
                piastra1.esterna = 0;



                t1 = parete.s_pannello;
                // t2 is what remains of the connector beyond the plate and the panel; for example,
                // with s_pannello 20, t2 = 60 - 3 - 20 = 37.
                t2 = conn1.L - piastra1.s - parete.s_pannello;
                calcolo_Rd_UB_pannello_legno(ref parete.legno_pannello, ref trave1, t1, t2, ref conn1, ref parete);
                msg = "Rk,trave/pannello = " + conn1.FvRk.ToString(clFunctionsGen.string_format_decimale(2)) + " N"; 
                clFunctionsGen.xml_add_msg_marked(xmsg, msg, "", "", "controlli", false);

                // All four messages appear together in RTB_verifica, and only if no exception
                // stopped the sequence earlier.
                show_report_WB(ref xmsg, true, ref RTB_verifica, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show("error: " + ex.Message);
            }
            

        }
        private void scegliFileDatiImportatiEsistenteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty mode string means all imported data and "sollecitazioni" means forces only;
            // both the open and the save handlers work in the project's DirWork folder.
            file_importa_dati_esistenti("", frmMain.Progetto.DirWork);
        }
        private void scegliFileDatiEsistentesoloSollecitazioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            file_importa_dati_esistenti("sollecitazioni", frmMain.Progetto.DirWork);
        }
        private void salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            file_salva_dati_importati("", frmMain.Progetto.DirWork, true);
        }
        private void salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            file_salva_dati_importati("sollecitazioni", frmMain.Progetto.DirWork, true);
        }
        private void salvaCrypToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Decrypts a chosen .kleg file into test_cryp.dat in a fixed folder, deleting any
            // earlier output so DecryptFile writes a new file.
            OpenFileDialog f0 = new OpenFileDialog();
            f0.Filter = "kleg|*.kleg";
            f0.InitialDirectory = @"F:/cancella";
            f0.ShowDialog();
            if (f0.FileName == null) return;
            // Cancelling the dialog leaves FileName empty, which ends the handler here.
            if (f0.FileName == "") return;

            string fileKLeg = f0.FileName;
            if (!System.IO.File.Exists(fileKLeg)) return;

            string fileCryp = System.IO.Path.Combine(@"F:\cancella", "test_cryp.dat");


            try
            {
                if ((System.IO.File.Exists(fileCryp))) { System.IO.File.Delete(fileCryp); }
                clCripta KC = new clCripta();
                KC.DecryptFile(fileKLeg, fileCryp, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show("err 999 : " + ex.Message);
            }
        }
        private void descryptFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The file name has no folder, so it is resolved against the process's current
            // directory.
            clFunctionsGen.file_decrypt("MyKleg.kleg","", false);
        }
        private void readDxfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // VD2 is cleared first, so the listing below reflects only the newly opened file.
            clear_VD2();
            OpenFileDialog f0 = new OpenFileDialog();
            openFileDialog1.FileName = "";
            f0.Filter = "dxf|*.dxf";
            f0.ShowDialog();
            RTB_report.Visible = true;
            RTB_report.Text="";


            if (f0.FileName == null) return;

            string f1 = f0.FileName;

            try
            {
                // Opens the file into VD2's active document and zooms to extents ("E"). It then
                // appends every block name and every entity type to RTB_report, and a failure to
                // open is shown as a message.
                VD2.ActiveDocument.Open(f1, 0, 0);
                VD2.CommandAction.Zoom("E", null, null);
                

                RTB_report.Text += "BLOCCHI \n";
                foreach (vdBlock blk in VD2.ActiveDocument.Blocks)
                    {
                        RTB_report.Text += " - blk : " + blk.Name + " \n";
                    }

                RTB_report.Text += "\n ENTITIES \n";
                foreach (vdFigure ent in VD2.ActiveDocument.Entities)
                    {
                        RTB_report.Text += " - ent : " + ent.Type + " \n";
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile aprire il file:\n"+ex.Message);
            }
        }
        private void capriataTipoToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
        }
        #region solai
        private void solaioInLegnoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Purely informational: the message explains where wooden floor checks are done and
            // changes nothing.
            string ss1 = "La verifica dei solai in legno con travetti e tavolato/pannelli può essere eseguita in 2 modi:\n\n";
            ss1 += "- modulo UNIONI : \nselezionando una connessione da trave di solaio\n" +
                   " (es. trave-trave con viti a X) e gestendo l'opzione 'dati verifica trave solaio' della trave portata\n\n";
            ss1 += "- modulo Platform-frame/Blockhaus :\n dalla gestione dei solai in archivio solai";

            MessageBox.Show(ss1, "verifica solai", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion
        #endregion





        private void helpChmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the general CHM help from StartupPath\help; a missing file gets a message and
            // Help.ShowHelp is not called.
            try
            {
                string filename = "Legno_help_online.chm";

                string pp = Path.Combine(Application.StartupPath, "help");
                pp = Path.Combine(pp, filename);

                if (!File.Exists(pp))
                {
                    MessageBox.Show("File di help on line non trovato");
                    return;
                }
                Help.ShowHelp(this, pp);
            }
            catch (Exception ex) 
            {
               MessageBox.Show("Errore in fase di apertura del help:\n" + ex.Message, "help on line",
               MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
        }
        /// <summary>
        /// When tipo is "verifica_solai_xlam", the file switches to a different CHM and the
        /// caller's section is replaced with a fixed topic; an empty section opens the file at its
        /// default page, and any error is ignored.
        /// </summary>
        private void HelpCHM(string tipo, string section)
        {
            try
            {
                string filename = "Legno_help_online.chm";
                if (tipo == "verifica_solai_xlam")
                {
                    filename = "Legno Modulo Extra.chm";
                    section = "VERIFICASOLAIX-LAM.htm";
                }

                string pp = Path.Combine(Application.StartupPath, "help");
                pp = Path.Combine(pp, filename);

                if (!File.Exists(pp))
                {
                    MessageBox.Show("File di help on line non trovato");
                    return;
                }
                if (section != "") { Help.ShowHelp(this, pp, HelpNavigator.Topic, section); }
                else { Help.ShowHelp(this, pp); }
            }
            catch (Exception)
            {
            }

        }


        #region guida modulo connessione pareti Xlam
        private void guidaModuloConnesisoniParetiXLamToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remote_help("Modulo_connessioni_XLAM");
        }
        #endregion

  

        
        private void registratilicONLINEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The login form is put into "registrazione" mode and form_registra runs before Show;
            // the form is modeless, so this handler returns at once.
            frmLogin frm1 = new frmLogin();
            frm1.mode = "registrazione";
            frm1.form_registra();
            frm1.Show();
        }


        private void velroviaLibToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fe = "VelroVia_Brief.exe";

            string pd = Application.StartupPath;
            DirectoryInfo d1 = new DirectoryInfo(pd);

            pd = Path.Combine(d1.Parent.FullName, "kipsoFem_lib");
            // Only the second assignment is used, so the library folder is the fixed Program Files
            // path; a missing folder gives the warning and returns.
            pd = @"C:\Program Files (x86)\kipsoftware\velroVia_lib";

            if (!Directory.Exists(pd))
            {
                MessageBox.Show("Impossibile trovare le librerie FEA!\n\n" +
                                "Contattare il servizio di assistenza:\n-(+39) 06 5550 1234 \n - assistenza@brineren.example",
                 "Librerie FEA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            fe = Path.Combine(pd, fe);
            // fe names a file, so Directory.Exists is false for it and the folder listing decides
            // what runs: the first file whose full path contains "Brief.exe". If no file matches,
            // the warning is shown.
            if (!Directory.Exists(fe))
            {
                fe = "";
                foreach (String fx in Directory.GetFiles(pd))
                {
                    if (fx.Contains("Brief.exe")) { fe = fx; break; }
                }
                if (fe == "")
                    {
                        MessageBox.Show("Impossibile trovare le librerie FEA!\n\n" +
                                        "Contattare il servizio di assistenza:\n-(+39) 06 5550 1234 \n - assistenza@brineren.example",
                        "Librerie FEA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

            }



            using (System.Diagnostics.Process p = new System.Diagnostics.Process())
            {
                try
                {
                    p.StartInfo.FileName = fe;
                    p.StartInfo.Arguments = "frame1";

                    // UseShellExecute must be false for RedirectStandardOutput to work. The
                    // executable gets the argument "frame1".
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                    p.StartInfo.CreateNoWindow = false;
                    
                    p.Start();

                    // Output is read to the end before WaitForExit, so the child cannot stall on a
                    // full output pipe; the UI thread waits until the process exits.
                    string output = p.StandardOutput.ReadToEnd();

                    p.WaitForExit();

                    MessageBox.Show("done!\n\n" + output);

                }
                catch (Exception ex)
                {
                    MessageBox.Show(("Impossibile eseguire le librerie FEA:\n" + ex.Message),
                                                       "errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        // click per strumento Inserisci nuova unione
        #region insert unioni
        private void toolStripMenuItem43_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The clicked item's Tag holds the unione type code passed to
                // inserisci_nuova_unione; an item without a Tag does nothing, and any exception is
                // swallowed.
                if (e.ClickedItem.Tag != null)
                {
                    if (e.ClickedItem.Tag != "")
                    {
                        // All three drop-down handlers close mnu_unioni_travetrave before
                        // inserting, whichever menu raised the click.
                        mnu_unioni_travetrave.HideDropDown();
                        this.inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
                    }
                }
            }
            catch
            {

            }
        }
        private void toolStripMenuItem34_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Tag != null)
                {
                    if (e.ClickedItem.Tag != "")
                    {
                        mnu_unioni_travetrave.HideDropDown();
                        this.inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
                    }
                }
            }
            catch
            {

            }
        }
        private void toolStripMenuItem28_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Tag != null)
                {
                    if (e.ClickedItem.Tag != "")
                    {
                        mnu_unioni_travetrave.HideDropDown();
                        this.inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
                    }
                }
            }
            catch
            {

            }
        }
        #endregion

        private void checkUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Checks for updates through chk_update with argument 1.
            chk_update(1);
        }

        private void downloadAggiornamentoToolStripMenuItem_Click(object sender, EventArgs e)
        {


            try
            {
                // A WebBrowser created here, and never placed on a form, navigates to the
                // installer address; any exception is ignored.
                WebBrowser wb = new WebBrowser();

                wb.Navigate("https://www.brineren.example/sw/legno/download/ixravelInstall.exe");
            }
            catch
            {

            }

        }
             
        private void toolStripMenuItem28_Click(object sender, EventArgs e)
        {
        }
        private void toolStripMenuItem27_Click(object sender, EventArgs e)
        {
            // Starts the JASP substructure import, asking the user ("ask").
            importa_substruttura_JASP("ask");
        }


        private void toolStripMenuItem33_Click(object sender, EventArgs e)
        {
            // Starts the SISMICAD substructure import, asking the user ("ask").
            importa_substruttura_SISMICAD("ask");
        }


        #region versione test nuove mappe ingv
        
        private void nuoveMappeINGVToolStripMenuItem_Click(object sender, EventArgs e)
        {

            string FileWatch = System.IO.Path.Combine(frmMain.DirTmp, "ParaSism_data.xml");

            // Each click replaces the watcher field with a new watcher on DirTmp. There is no
            // filter, so a new or changed file of any name in that folder raises the events.
            watcher = new FileSystemWatcher(frmMain.DirTmp);

            watcher.Created += new FileSystemEventHandler(watcher_Created);
            watcher.Changed += new FileSystemEventHandler(watcher_Changed);
            watcher.EnableRaisingEvents = true;


        }
        void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            // The changed file's name is not checked: any change in DirTmp triggers a reload, but
            // only while ParSism_temp.xml exists.
            string FileWatch = System.IO.Path.Combine(frmMain.DirTmp, "ParaSism_data.xml");
            string FileWatchTemp = System.IO.Path.Combine(frmMain.DirTmp, "ParSism_temp.xml");
            if (!System.IO.File.Exists(FileWatchTemp)) { return; }

            try
            {
                // Deleting the old data file is best effort; Copy with overwrite true replaces it
                // anyway.
                try { if (System.IO.File.Exists(FileWatch)) { System.IO.File.Delete(FileWatch); } }
                catch 
                { 
                }
                System.IO.File.Copy(FileWatchTemp, FileWatch, true);
                // The 500 ms pause comes between the copy and the load that reads the copied file.
                Thread.Sleep(500);

                

                // No SynchronizingObject is set, so FileSystemWatcher raises this handler on a
                // thread-pool thread, and the load and message boxes run there.
                Parametri_sismici_update_da_mappe();

                MessageBox.Show("Parametri sismici aggiornati correttamente.\n\nSeleziona dal menu 'parametri sismici' per visualizzare i dati aggiornati", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // The watcher is disposed once MappeSismicheApp_is_running reports false; while
                // that app keeps running, each later change reloads the parameters again.
                if (!clFunctionsGen.MappeSismicheApp_is_running())
                    { watcher.Dispose(); }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile aggiornare i parametri sismici:\n "+ex.Message , "aggiorna parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Manual form of the watcher handler: same copy and load, with a 200 ms pause. A missing
        /// temp file is reported, and the watcher is left untouched.
        /// </summary>
        private void update_da_mappeapp()
        {
            string FileWatch = System.IO.Path.Combine(frmMain.DirTmp, "ParaSism_data.xml");
            string FileWatchTemp = System.IO.Path.Combine(frmMain.DirTmp, "ParSism_temp.xml");
            if (!System.IO.File.Exists(FileWatchTemp)) { MessageBox.Show("Impossibile aggiornare i parametri sismici:\n file origine dati non trovato.", "aggiorna parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

            try
            {

                try { if (System.IO.File.Exists(FileWatch)) { System.IO.File.Delete(FileWatch); } }
                catch 
                { 
                }
                System.IO.File.Copy(FileWatchTemp, FileWatch, true);
                Thread.Sleep(200);



                Parametri_sismici_update_da_mappe();

                MessageBox.Show("Parametri sismici aggiornati correttamente.\n\nSeleziona dal menu 'parametri sismici' per visualizzare i dati aggiornati", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Information);

                
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile aggiornare i parametri sismici:\n " + ex.Message, "aggiorna parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }



        }

        void watcher_Created(object sender, FileSystemEventArgs e)
        {

        }
      

        private void frmMain_GotFocus(object sender, EventArgs e)
        {
        }


        private void Parametri_sismici_update_da_mappe()
        {
            string FileWatch = System.IO.Path.Combine(frmMain.DirTmp, "ParaSism_data.xml");
            try
            {
                // A missing data file ends the method silently.
                if (System.IO.File.Exists(FileWatch))
                {
                    // parametri_sismici_INGV_da_file returns 0 on failure, which shows an error;
                    // the file is deleted after either outcome, so the same data is never loaded
                    // twice.
                    int OK = frmMain.Progetto.ParametriCalcolo.parametri_sismici_INGV_da_file(FileWatch);
                    string ss1 = "Parametri sismici aggiornati";
                    if (OK == 0)
                    {
                        ss1 = "Impossibile aggiornare i parametri sismici nel progetto:\n\ncontattare il servizio di assistenza allo 06 5550 1234";
                        MessageBox.Show(ss1, "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    System.IO.File.Delete(FileWatch);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile aggiornare correttamente i parametri sismici.\n\n" + ex.Message, "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void writeFileWatcherToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Writes an XML file with only an empty "root" element as ParaSism_data.xml in DirTmp;
            // this creates or changes a file in the watched folder.
            string FileWatch = System.IO.Path.Combine(frmMain.DirTmp, "ParaSism_data.xml");

            XmlDocument xdoc = new XmlDocument();
            XmlNode xroot = xdoc.CreateElement("root"); xdoc.AppendChild(xroot);

            xdoc.Save(FileWatch);
        }


        
        #endregion

        private void zoomWToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void verificaAstaInAlluminioToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void astaAlluminioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // inserisci_nuova_unione("AW") is expected to set UnioneGlob; if it is still null the
            // handler stops before adding any member.
            this.inserisci_nuova_unione("AW");

            if (this.UnioneGlob == null) return;
            clUnione conn1 = this.UnioneGlob;

            conn1.tipo = "AW";

            // One member, number 1, with tipo_asta 4 and tipi_show "|4|", is added to the unione.
            // Its steel-member part is then filled: materiale_tipo 1, L 1000 and a section of tipo
            // 7.
            clAstaGen asta1 = new clAstaGen();
            asta1.numero = 1;
            asta1.tv = 1;
            asta1.esiste = 1;
            asta1.tipo_asta = 4; asta1.tipi_show = "|4|"; // solo aste
            conn1.aste_gen.Add(asta1);


            asta1.asta_acciaio = new clAstaAcciaio(); clAstaAcciaio A1 = asta1.asta_acciaio;
            A1.materiale_tipo = 1;
            A1.numero = asta1.numero;
            A1.L = 1000;
            A1.sezione = new clSezione(); A1.sezione.tipo = 7;


            A1.inizializza(0);


            // After inizializza(0) the tree and the member's property grid are refreshed, and the
            // member check runs last.
            compila_TV("");
            compila_PG1_astaGen(asta1.numero);

            asta1.verifica();


        }
        private void splitFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            

            openFileDialog1.DefaultExt = "*.kleg";
            openFileDialog1.FileName = "";
            // The filter is built from KipExtension, while DefaultExt stays ".kleg".
            openFileDialog1.Filter = "Progetto Legno (*." + this.KipExtension + ")|*." + this.KipExtension;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Title = "apri progetto legno";
            openFileDialog1.InitialDirectory = @"F://cancella";

            openFileDialog1.ShowDialog();

            // The Exists test also covers a cancelled dialog with an empty name; the chosen file
            // is passed to SplitFile with 10.
            if (System.IO.File.Exists(openFileDialog1.FileName))
            {
                clFunctionsGen.SplitFile(openFileDialog1.FileName,10);
            }
        }
        private void apri3DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // per prova prendo un file dxf

            string filtro1 = "file DXF, DWG (*.dxf;*.dwg)|*.dxf;*.dwg;";
            string fileAperto = "";

            // prima svuoto 
            clear_VD1();
            clear_VD2();

            openFileDialog1.FileName = fileAperto;
            openFileDialog1.InitialDirectory = "";
            openFileDialog1.Filter = filtro1;


            openFileDialog1.Multiselect = false;
            openFileDialog1.FileName = fileAperto;
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
            fileAperto = openFileDialog1.FileName;

            VD2.ActiveDocument.Open(fileAperto, 0, 0);

            VD2.CommandAction.Zoom("E", null, null);

            ((Control)VD2).Tag = "import3D";
        }
        private void docOpenGeniodocumentiSeparatiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("stampa_opengenio");
        }
        private void giudizioMotivatoRisultatiDellanalisiToolStripMenuItem_Click(object sender, EventArgs e)
        {

            int ok = 1;
            // Printing is allowed only in "struttura_PF" mode with a structure of tipo 0 or 1; a
            // null structure or any other mode or tipo leaves ok at 1 and shows the message.
            if (this.Glob_mode == "struttura_PF" && this.struttura_platformframe != null)
            {
                if (struttura_platformframe.tipo == 1 || struttura_platformframe.tipo == 0) ok = 0;
            }
            if (ok == 1)
            {
                MessageBox.Show("La stampa del giudizio motivato di accettazione dei risultati è disponibile solo per le strutture platform-frame e blockhaus",
                                             "stampa giudizio motivato", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
                
            }



            // check_login with "stampa_giudiziomotivato" runs only after the structure check has
            // passed.
            check_login("stampa_giudiziomotivato");
        }

        private void testSolaiAutoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.struttura_platformframe == null) return;
            // Generates floors on the platform-frame structure with fixed arguments and then
            // redraws the whole structure in VD2.
            this.struttura_platformframe.genera_solai_piano(1, 2, PI / 2, 1000, 600);

            disegna_struttura_platform_frame(ref this.struttura_platformframe, ref this.VD2, true);
        }

        private void cambiaTipoStrutturaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.Glob_mode != "struttura_PF") return;
            if (this.struttura_platformframe == null) return;

            // Toggles tipo between 0 and 1; the second test reads the original tipo, so 0 becomes
            // 1 and 1 becomes 0, while any other value stays unchanged.
            int i1 = struttura_platformframe.tipo;
            if (i1 == 0) i1 = 1;
            if (struttura_platformframe.tipo == 1) i1 = 0;
            struttura_platformframe.tipo = i1;
        }

    }
}
