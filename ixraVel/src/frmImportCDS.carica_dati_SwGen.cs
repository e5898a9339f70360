/*
 * Imports a calculation report from one of several external structural-analysis programs into this
 * form. The program key sw and the mode string modo set up openFileDialog1: its filter, its
 * default name, and whether one or several files can be picked. For Dolmen in automatic mode, a
 * folder browser is used instead. The chosen paths go into fileSwGen and fileSwGen_Sollecitazioni
 * (a list of paths, each followed by '|') and into frmMain.Progetto.stampe_import_file. Temporary
 * txt and csv files in dirTmp are then deleted, the program's numeric code is stored in
 * stampe_import_tipo, and a switch runs the matching reader. After reading, the form refreshes its
 * menus, writes instructions into RTB1 and re-enables the save controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Windows.Forms.Design;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        // carica dati relazioni calcolo SW generici
        //-----------------------------------------
        void carica_dati_SwGen(string filename, string modo, string sw)
        {
            string msg = "";
            // Only sw is lowercased, so program keys match in any case, while every test on modo
            // below is case-sensitive.
            sw = sw.ToLower();
            string sTilter = "file RTF (*.rtf)|*.rtf;";
            bool esiste = File.Exists(filename);
            statuslabel.Text = "apertura file relazione... selezionare il file";
            //  preimposta il filtro
            openFileDialog1.Filter = sTilter;
            openFileDialog1.DefaultExt = "*.rtf";
            openFileDialog1.FileName = "";
            openFileDialog1.Title = "apri relazione calcolo " + sw.ToUpper();
            statuslabel.Text = "apertura file relazione... attendere";
            // Multiselect is chosen here, before sw can be replaced on the next line. Later
            // program branches may still override it.
            if (sw == "edilus" || (sw == "dolmen" && modo.Contains("txt")) ) openFileDialog1.Multiselect = true;
            else openFileDialog1.Multiselect = false;
            // Any modo that mentions iperspace forces the plain "iperspace" key. A call with sw
            // "iperspacexml" or "iperspace_xlam" therefore reaches its own branch only when modo
            // does not contain "iperspace".
            if (modo.Contains("iperspace")) sw = "iperspace";
            // preimposta il filtro
            if (sw == "edilus" && modo == "sollecitazioni")
            {
                sTilter = "file sollecitazioni (*.csv)|*.csv";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.csv";
            }
            if (sw == "modest" && modo == "sollecitazioni")
            {
                // Modest results accept csv or txt as the first filter entry, with RTF as a second
                // choice in the same dialog.
                sTilter = "file sollecitazioni (*.csv,*.txt)|*.csv;*.txt|file RTF (*.rtf)|*.rtf;"; ;
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.csv";
            }
            if (sw == "winstrand")
            {
                sTilter = "formato rtf (*.rtf)|*.rtf";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.rtf";
            }
            if (sw == "jasp")
            {
                sTilter = "file dati (*.csv)|*.csv;";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.csv";
            }
            // "dolmen_old" shares the dialog set-up of "dolmen", but the switch below sends it to
            // a different reader and a different type code (15 instead of 9).
            if (sw == "dolmen" || sw=="dolmen_old")
            {
                // The three modo tests are not exclusive. "input_txt" first matches the txt branch
                // and then the input branch, which switches back to single selection and presets
                // the input file name.
                if (modo.Contains("txt"))
                {
                    openFileDialog1.Multiselect = true;
                    sTilter = "file txt (*.txt)|*.txt";
                    openFileDialog1.Filter = sTilter;
                    openFileDialog1.DefaultExt = "*.txt";
                }
                // seleziona solo file VerAstLEgno.txt di input
                if (modo.Contains("input_txt"))
                {
                    openFileDialog1.Multiselect = false;
                    sTilter = "file txt (*.txt)|*.txt";
                    openFileDialog1.Filter = sTilter;
                    openFileDialog1.FileName = "VerAstLegno.txt";
                    openFileDialog1.DefaultExt = "*.txt"; 
                }
                if (modo == "rtf" )
                {
                    openFileDialog1.Multiselect = false;
                    sTilter = "file rtf (*.rtf)|*.rtf";
                    openFileDialog1.Filter = sTilter;
                    openFileDialog1.DefaultExt = "*.rtf";
                }
                // Automatic mode never opens the file dialog: the user picks the project folder,
                // and the file list is built from its contents.
                if (modo == "autom" )
                {
                    openFileDialog1.Multiselect = false;
                    sTilter = "file txt (*.txt)|*.txt";
                    folderBrowserDialog1.Description = "Indica la directory del progetto Dolmen :";
                    // The description shows the folder chosen last time before Dir_default, when
                    // it exists, preselects the folder.
                    if( folderBrowserDialog1.SelectedPath != "")
                        folderBrowserDialog1.Description += "\n attuale " + folderBrowserDialog1.SelectedPath;
                    if (Dir_default !="" && System.IO.Directory.Exists(Dir_default))
                        folderBrowserDialog1.SelectedPath = Dir_default;
                    // These returns happen before the save controls are disabled further down, so
                    // leaving here needs no UI reset.
                    if (folderBrowserDialog1.ShowDialog() != DialogResult.OK)
                        return;
                    msg = "";
                    if (String.IsNullOrEmpty(folderBrowserDialog1.SelectedPath))
                        return;

                    DirectoryInfo dsDirectory;
                    if (!System.IO.Directory.Exists(folderBrowserDialog1.SelectedPath))
                        return;
                    // Remembering the folder makes it the starting point of the next automatic
                    // import.
                    Dir_default = folderBrowserDialog1.SelectedPath;
                    dsDirectory = new DirectoryInfo(folderBrowserDialog1.SelectedPath);
                    string filename1 = System.IO.Path.Combine(folderBrowserDialog1.SelectedPath, "VerAstLegno.txt");
                    // The wood-member data file is looked up under two spellings. If neither
                    // exists, the import stops with a warning and no path fields are changed.
                    if (!System.IO.File.Exists(filename1))
                    {
                        filename1 = System.IO.Path.Combine(folderBrowserDialog1.SelectedPath, "VerAstLegno.TXT");
                        if (!System.IO.File.Exists(filename1))
                        {
                            msg = "Attenzione! Nella directory selezionata non è presente il file VerAsteLegno.txt con i dati delle aste in legno.\n";
                            msg += "Assicurarsi di aver spuntato l'opzione 'Verifica Aste in Legno' tra le opzioni di stampa del progetto Dolmen.\n\n";
                            msg += "La procedura verrà chiusa.";
                            MessageBox.Show(msg, "import dati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    // Putting the found path into openFileDialog1.FileName lets the File.Exists
                    // test further down accept this mode even though the dialog was never shown.
                    openFileDialog1.FileName = filename1;
                    fileSwGen = filename1;
                    // The list starts with the member data file, and each result file is appended
                    // with a trailing '|'. For example, a folder holding VerAstLegno.txt,
                    // AST7_1.txt and AST7_2.txt gives
                    // "…\VerAstLegno.txt|…\AST7_1.txt|…\AST7_2.txt|".
                    fileSwGen_Sollecitazioni = filename1 +"|";
                    string estensione = "ast7";
                    List<string> files = new List<string>();
                    foreach (string f in System.IO.Directory.GetFiles(folderBrowserDialog1.SelectedPath))
                    {
                        FileInfo fi = new FileInfo(f);
                        // A match needs the name to start with "ast7" (case ignored) and the
                        // extension to be .txt. So AST7_12.TXT qualifies, but AST7_12.csv and
                        // XAST7.txt do not.
                        if (fi.Name.ToLower().StartsWith(estensione) && fi.Extension.ToLower() == ".txt")
                        {
                            // The substring test on the joined list keeps a path from being added
                            // twice.
                            if (!fileSwGen_Sollecitazioni.Contains(f))
                            {
                                files.Add(f);
                                fileSwGen_Sollecitazioni += f + "|";
                            }
                        }
                    }
                    // A folder with the data file but no result files is rejected as well, since
                    // the import needs both.
                    if( files.Count == 0)
                    {
                        msg = "Attenzione! Nella directory selezionata non sono presenti file AST7*.txt delle sollecitazioni aste.\n";
                        msg += "Assicurarsi di aver spuntato l'opzione 'Sollecitazioni aste' tra le opzioni di stampa del progetto Dolmen.\n\n";
                        msg += "La procedura verrà chiusa.";
                        MessageBox.Show(msg, "import dati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            if (sw == "midas")
            {
                sTilter = "file dati (*.txt)|*.txt;";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.txt";
            }
            if (sw == "stru3d")
            {
                sTilter = "file kff (*.kff)|*.kff";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.kff";
            }
            if (sw == "axis")
            {
                sTilter = "RTF (*.rtf)|*.rtf";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.rtf";
                openFileDialog1.Multiselect = false;
                // Only Axis result imports allow several RTF files at once. The title gets a
                // marker so the user knows they may select more than one.
                if( modo =="sollecitazioni")
                {
                    openFileDialog1.Multiselect = true;
                    if (!openFileDialog1.Title.Contains("multisele") )
                        openFileDialog1.Title += " (multiselezione)";
                }
            }
            if (sw == "cmp" )
            {
                sTilter = "RTF (*.rtf)|*.rtf";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.rtf";
                openFileDialog1.Multiselect = false;
            }
            if (sw == "nolian" )
            {
                sTilter = "RTF (*.rtf)|*.rtf";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.rtf";
                openFileDialog1.Multiselect = false;
            }
            if (sw == "sap2000" && modo=="csv")
            {
                sTilter = "file csv (*.csv)|*.csv";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.csv";
                openFileDialog1.Multiselect = true;
            }
            if (sw == "sap2000" && modo == "xlsx")
            {
                sTilter = "file xlsx (*.xlsx)|*.xlsx|file xls (*xls)|*.xls";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.xls";
                openFileDialog1.Multiselect = false;
            }
            if (sw == "sap2000" && modo == "rtf")
            {
                sTilter = "file xlsx (*.xlsx)|*.xlsx|RTF (*.rtf)|*.rtf";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.rtf";
                openFileDialog1.Multiselect = false;
            }

            int k = frmMain.Progetto.stampe_import_riferimenti_assi;
            if (sw == "prosap")
            {
                // For Pro_SAP, a help RTF about the axis reference system is shown in RTB1 while
                // the user picks the file. If it cannot be loaded, RTB1 keeps its previous
                // content. After a successful import, RTB1 is overwritten with the instructions
                // text.
                fileRTF = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "help");
                fileRTF = System.IO.Path.Combine(fileRTF, "Sistema_riferimento_import_Pro_SAP.rtf");
                if (System.IO.File.Exists(fileRTF))
                {
                    try
                    {
                        this.RTB1.LoadFile(fileRTF);
                    }
                    catch
                    {
                    }
                }
            }
            if (k == -1) k = frmMain.Progetto.stampe_import_riferimenti_assi_default[frmMain.Progetto.stampe_import_tipo];
            if (sw == "iperspacexml")
            {
                statuslabel.Text = "apertura file interscambio IperSpace... selezionare il file";
                sTilter = "kipModel (*.xml)|*.xml";
                openFileDialog1.Filter = sTilter;
                openFileDialog1.DefaultExt = "*.xml";
                openFileDialog1.FileName = "kipModel.xml";
            }
            // The dialog result is not checked: whether a file was chosen is decided later by the
            // File.Exists test on FileName.
            if (!(sw == "dolmen" && modo == "autom") )
                openFileDialog1.ShowDialog();
            
            // Every Edilus result file selected is joined into a '|'-terminated list.
            if (sw == "edilus" && modo == "sollecitazioni")
            {
                fileSwGen_Sollecitazioni = "";
                foreach (string s in openFileDialog1.FileNames)
                    fileSwGen_Sollecitazioni += s + "|";
            }
            // Dolmen text results picked by hand. The list starts with the selected files, and the
            // user is offered the other AST7*.txt files from the same directory.
            if (sw == "dolmen" && modo.Contains("txt") && !modo.Contains("input") )
            {
                fileSwGen_Sollecitazioni = "";
                // Returns here if the dialog was cancelled with the name left empty. The save
                // controls are still enabled at this point.
                if (openFileDialog1.FileName == "")
                    return;
                FileInfo v = new FileInfo(openFileDialog1.FileName);
                if (v == null)
                    return;
                if (modo == "input_txt")
                    fileSwGen = openFileDialog1.FileName;
                fileSwGen_Sollecitazioni = "";
                string estensione = "ast7";
                int conta_files = 0;
                // Every selected file goes into the list, but only names of the form ast7*.txt are
                // counted. After the loop, v refers to the last selected file, and its directory
                // is the one scanned next.
                foreach (string f in openFileDialog1.FileNames)
                {
                    fileSwGen_Sollecitazioni += f + "|";
                    v = new FileInfo(f);
                    if ( v.Name.ToLower().StartsWith(estensione) && v.Extension.ToLower() == ".txt")
                        conta_files++;
                }
                int conta_all_files = 0;
                foreach (string f in Directory.GetFiles(v.DirectoryName))
                {
                    v = new FileInfo(f);
                    if (v.Name.ToLower().StartsWith(estensione) && v.Extension.ToLower() == ".txt")
                        conta_all_files++;
                }
                // If the directory holds more result files than were selected, the user chooses.
                // Cancel aborts the import, No keeps only the selection, and Yes adds the missing
                // ones. Example: selecting AST7_1.txt in a folder that also has AST7_2.txt and
                // AST7_3.txt gives 1 selected against 3 found, and Yes yields a list of all three.
                if( conta_all_files > conta_files)
                {
                    msg = "Nella directory del file selezionato sono presenti altri file txt delle sollecitazioni aste.\n Vuoi eseguire l'import da tutti i file ";
                    msg += estensione + "*.txt?";
                    DialogResult dlgr = MessageBox.Show(msg, "import dati Dolmen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if ( dlgr == DialogResult.Cancel)
                        return;
                    if( dlgr == DialogResult.Yes)
                    {
                        // The list is rebuilt from the selection first, so selected files keep
                        // their order and non-AST7 selections stay in. The Contains test then
                        // skips files already listed.
                        fileSwGen_Sollecitazioni = "";
                        foreach (string f in openFileDialog1.FileNames)
                            fileSwGen_Sollecitazioni += f + "|";
                        foreach (string f in Directory.GetFiles(v.DirectoryName))
                        {
                            v = new FileInfo(f);
                            if (v.Name.ToLower().StartsWith(estensione) && v.Extension.ToLower() == ".txt" && !fileSwGen_Sollecitazioni.Contains(f))
                                fileSwGen_Sollecitazioni += f + "|";
                        }
                    }
                }
            }
            // Everything up to the switch runs only when FileName names an existing file.
            // Otherwise control falls through to the final reset of the wait label, save controls
            // and cursor.
            if (System.IO.File.Exists(openFileDialog1.FileName) == true)
            {
                Cursor = Cursors.WaitCursor;
                this.Refresh();
                // Result imports ('sollecitazioni' or 'output') put FileName into
                // fileSwGen_Sollecitazioni. Every other mode, including Dolmen's automatic one,
                // puts it into fileSwGen.
                if (modo == "sollecitazioni" || modo == "output")
                    fileSwGen_Sollecitazioni = openFileDialog1.FileName;
                else
                    fileSwGen = openFileDialog1.FileName;
                // cancella eventuali files temporanei txt o csv 
                string[] files = System.IO.Directory.GetFiles(this.dirTmp);
                foreach (string s in files)
                {
                    if (!s.Contains(".xml"))     // xml viene sempre cancellati a chiusura
                    {
                        // Files whose path contains .txt or .csv are removed from dirTmp. A file
                        // that cannot be deleted is left in place without stopping the import.
                        if (s.Contains(".txt") || s.Contains(".csv"))
                        {
                            try
                            {
                                System.IO.File.Delete(s);
                            }
                            catch (Exception e) { };
                        }
                    }
                }
                // The project records the path of the report it was imported from. For result
                // imports, this is the result-file value instead of the main report path.
                frmMain.Progetto.stampe_import_file = fileSwGen;
                if (modo == "sollecitazioni")
                    frmMain.Progetto.stampe_import_file = fileSwGen_Sollecitazioni;

                try
                {
                    // stampe_import_tipo still holds the previous import's code here, because the
                    // switch sets the new one. So the text names the program last used, and it is
                    // not written when that code is 0 or less.
                    if (frmMain.Progetto.stampe_import_tipo > 0)
                        statuslabel.Text = "lettura dati relazione " + frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo] + " in corso .... Attendere";
                    statuslabel.Visible = true;
                    progressbar.Visible = true;
                    tsl_wait.Visible = true;
                    // Saving stays disabled while the readers run. It is enabled again either in
                    // the XLAM branch or at the end of the method, including after a caught
                    // exception.
                    salvaDatiToolStripMenuItem.Enabled = false;
                    salvaToolStripButton.Enabled = false;
                    this.Refresh();
                    // menu vc
                    condizioniDiCaricoToolStripMenuItem.Visible = false;
                    combinazioniDiCaricoToolStripMenuItem.Visible = false;
                    reazVincolareToolStripMenuItem.Visible = false;

                    // In each case, crea_xmlDatiCDS runs only when the stored code differs from
                    // this program's, and it runs before the code is overwritten. So switching
                    // programs triggers it, and re-importing from the same program does not. A key
                    // with no case leaves the code unchanged and goes straight to the steps after
                    // the switch.
                    switch (sw.ToLower())
                    {
                        case "prosap":
                            if (frmMain.Progetto.stampe_import_tipo != 1)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 1;
                            file_carica_dati_ProSAP(modo);

                            break;
                        case "edilus":
                            if (frmMain.Progetto.stampe_import_tipo != 2)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 2;
                            file_carica_dati_Edilus(modo);
                            break;
                        // Both Sismicad readers share code 3, so moving from one to the other does
                        // not call crea_xmlDatiCDS.
                        case "sismicad":
                            if (frmMain.Progetto.stampe_import_tipo != 3)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 3;
                            file_carica_dati_Sismicad_full(modo);
                            break;
                        case "sismicad_aste":
                            if (frmMain.Progetto.stampe_import_tipo != 3)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 3;
                            file_carica_dati_Sismicad_VerAste(modo);
                            break;
                        // All IperSpace variants share code 4. The two XLAM keys call the same
                        // reader with a fixed mode and ignore modo.
                        case "iperspace":
                            if (frmMain.Progetto.stampe_import_tipo != 4)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 4;
                            file_carica_dati_Iperspace(modo);
                            break;
                        case "iperspace_xlam":
                            if (frmMain.Progetto.stampe_import_tipo != 4)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 4;
                            file_carica_dati_Iperspace("xlam");
                            break;
                        case "iperspace_verifichexlam":
                            if (frmMain.Progetto.stampe_import_tipo != 4)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 4;
                            file_carica_dati_Iperspace("verifichexlam");
                            break;
                        case "iperspacexml":
                            // For the XML exchange file, the project records the literal key
                            // "iperspace" instead of the file path set above.
                            frmMain.Progetto.stampe_import_file = "iperspace";
                            if (frmMain.Progetto.stampe_import_tipo != 4)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 4;
                            file_carica_dati_Iperspace_xml(modo);
                            break;
                        case "modest":
                            if (frmMain.Progetto.stampe_import_tipo != 5)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 5;
                            file_carica_dati_Modest(modo);
                            break;
                        case "mastersap":
                            if (frmMain.Progetto.stampe_import_tipo != 6)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 6;
                            this.condizioniDiCaricoToolStripMenuItem.Visible = false;
                            file_carica_dati_MasterSAP("");
                            break;
                        case "progettoarchimede":
                            if (frmMain.Progetto.stampe_import_tipo != 7)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 7;
                            file_carica_dati_ProgettoArchimede(modo);
                            break;
                        case "jasp":
                            if (frmMain.Progetto.stampe_import_tipo != 8)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 8;
                            file_carica_dati_Jasp(modo);
                            break;
                        // The two Dolmen keys use different codes, 9 and 15. Switching between
                        // them therefore calls crea_xmlDatiCDS.
                        case "dolmen":
                            if (frmMain.Progetto.stampe_import_tipo != 9)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 9;
                            this.Cursor = Cursors.WaitCursor;
                            file_carica_dati_Dolmen("",modo);
                            break;
                        case "dolmen_old":
                            if (frmMain.Progetto.stampe_import_tipo != 15)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 15;
                            this.Cursor = Cursors.WaitCursor;
                            file_carica_dati_Dolmen_Precedenti(modo);
                            break;
                        case "stru3d":
                            if (frmMain.Progetto.stampe_import_tipo != 10)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 10;
                            this.Cursor = Cursors.WaitCursor;
                            file_carica_dati_Stru3D(modo);
                            break;
                        case "winstrand":
                            if (frmMain.Progetto.stampe_import_tipo != 11)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 11;
                            file_carica_dati_WinStrand(modo);
                            break;
                        case "midas":
                            if (frmMain.Progetto.stampe_import_tipo != 12)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 12;
                            file_carica_dati_Midas(modo);
                            break;
                        case "sap2000":
                            if (frmMain.Progetto.stampe_import_tipo != 13)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 13;
                            file_carica_dati_SAP_2000(modo);
                            break;
                        case "fata-e":
                            if (frmMain.Progetto.stampe_import_tipo != 14)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 14;
                            file_carica_dati_FaTA(modo);
                            break;
                        case "cmp":
                            if (frmMain.Progetto.stampe_import_tipo != 16)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 16;
                            file_carica_dati_CMP(modo);
                            break;
                        case "axis":
                            if (frmMain.Progetto.stampe_import_tipo != 17)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 17;
                            file_carica_dati_Axis(modo);
                            break;
                        case "nolian":
                            if (frmMain.Progetto.stampe_import_tipo != 18)
                                crea_xmlDatiCDS();
                            frmMain.Progetto.stampe_import_tipo = 18;
                            this.condizioniDiCaricoToolStripMenuItem.Visible = false;
                            this.combinazioniDiCaricoToolStripMenuItem.Visible = false;
                            file_carica_dati_Nolian("");
                            break;
                    }
                    // XLAM imports from IperSpace stop here: no test beam, no combination tab, no
                    // result message and no status text; the save controls and wait label are reset
                    // here before returning, but the statuslabel update under "!= 9" is skipped.
                    if (sw.ToLower().Contains("iperspace") && sw.ToLower().Contains("xlam"))
                    {
                        msg = "Lettura dei dati terminata!\n\n - Per utilizzare i dati importati -> 'Salva dati' e chiudi il form.\n\n";
                        msg += " - Per effettuare un test dei dati importati indicare un numero di asta nella maschera a destra ('asta spaz. num')";
                        tsl_wait.Visible = false;
                        salvaDatiToolStripMenuItem.Enabled = true;
                        salvaToolStripButton.Enabled = true;
                        Cursor = Cursors.Default;
                        return;
                    }
                    // A fresh clTrave is placed in asta. PG1_compila is skipped when the code is 9
                    // or 10 (the "dolmen" and "stru3d" keys).
                    asta = new ixraVel.clTrave();
                    if( frmMain.Progetto.stampe_import_tipo != 9 && frmMain.Progetto.stampe_import_tipo != 10)      // non per DOLMEN
                        PG1_compila("","");

                    Cursor = Cursors.Default;
                    this.add_tab_coeff_combinazione_xml();
                    bool ok = true;
                    // After an Edilus import (code 2), the load-condition and combination menus
                    // stay hidden as set before the switch. For every other code they are shown.
                    if (frmMain.Progetto.stampe_import_tipo == 2) ok = false;    // edilus
                    if (ok)
                    {
                        condizioniDiCaricoToolStripMenuItem.Visible = true;
                        combinazioniDiCaricoToolStripMenuItem.Visible = true;
                    }
                    msg = "Lettura dei dati terminata!\n\n - Per utilizzare i dati importati -> 'Salva dati' e chiudi il form.\n\n";
                    msg += " - Per effettuare un test dei dati importati indicare un numero di asta nella maschera a destra ('asta spaz. num')";
                    msg = " ";
                    // Clearing Rtf and then setting Text replaces any earlier RTF content, such as
                    // the Pro_SAP help, with plain instructions.
                    RTB1.Rtf = "";
                    RTB1.Text = "PROCEDURA DI IMPORT DATI DA PROGETTO ESTERNO\n\n";
                    msg = "Lettura dei dati terminata!\n\n ATTENZIONE! E' responsabilità dell'utente verificare la correttezza dei dati importati.\n\n";
                    msg += "Si consiglia pertanto di effettuare una verifica random sui dai importati effettuando un test nella maschera a lato.\n\n";
                    msg += " - Per effettuare un test dei dati importati indicare un numero di asta nella maschera a destra ('asta spaz. num')\n";
                    RTB1.Text += msg;
                    RTB1.Text += " \n- Per utilizzare i dati importati nel progetto delle unioni:\n";
                    RTB1.Text += "   -> 'Salva dati' e chiudi il form\n";
                    // stampe_import_tipi is indexed by the code set in the switch, so it needs an
                    // entry for every code from 1 to 18.
                    RTB1.Text += "   -> scelta l'unione da progettare assegnare all'asta interessata il numero dell'asta nel progetto " + frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo] + "\n";
                    RTB1.Text += "   (menu 'dati asta " + frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo] + " dei dati dell'asta)\n";
                    RTB1.Text += "   NB: indicare anche l'estremità dell'asta (iniziale o finale) a cui fare riferimento e eventuali altre informazioni necessarie (es. tratto)";
                    // stampa combinazioni, solo per prosap
                    if (frmMain.Progetto.stampe_import_tipo == 1)
                    {
                        RTB1.Text += "\n\nNota: sono state importate solo le combinazioni di carico e le sollecitaziono SLU";
                        RTB1.Text += "\n============================================\nCOMBINAZIONI CALCOLO:\n\n";
                        int k2 = 0;
                        foreach (ixraVel.clCarico c in CombinazioniCarichi)
                        {
                            RTB1.Text += "\n" + k2++ + " - num. " + c.numero + " : " + c.descrizione;
                        }
                    }
                    // The box repeats the closing text written into RTB1, asking the user to check
                    // the imported data.
                    MessageBox.Show(msg,"lettura dati progetto esterno", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (Exception e)
                {
                    // A failure in a reader or in the steps above only shows the exception
                    // message. The code below then still runs, so the cursor and save controls are
                    // restored.
                    MessageBox.Show("Impossibile caricare i dati dalla relazione:\n\n" + e.Message);
                }
                // For Dolmen (code 9), the status text is not updated here. A code of -1 would
                // otherwise index stampe_import_tipi out of range.
                if (frmMain.Progetto.stampe_import_tipo != 9)
                {
                    Cursor = Cursors.Default;
                    if (frmMain.Progetto.stampe_import_tipo >= 0)
                        statuslabel.Text = "lettura dati relazione " + frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo] + " terminata";
                }
            }
            // Reached after a normal import, after a caught exception, or when no existing file
            // was chosen. The early returns above all happen before the controls were disabled,
            // and the XLAM branch resets them itself.
            tsl_wait.Visible = false;
            salvaDatiToolStripMenuItem.Enabled = true;
            salvaToolStripButton.Enabled = true;
            Cursor = Cursors.Default;
            return;
        }
    }
}
