/*
 * Lets the user pick a project folder and its print files, then hands each file to the form's
 * loaders. apri_dir_CDS asks for a folder and stores it in DirPrjCDS and
 * frmMain.Progetto.CDS_DirPrj. It then works through input, spatial input, output, service and
 * X-LAM check prints in that fixed order, first offering standard names found in the folder
 * (Stampa1.rtf, Stampa2.rtf, Stampa4.rtf or .pdf, Stampa33.rtf) and otherwise falling back to
 * openFileDialog1. Chosen paths are also written into frmMain.Progetto, which pre-fills later
 * dialogs. The three leggi_dati_progetto_xlam_ methods prompt step by step for a few files, call a
 * loader for each with a mode string, then offer to save and notify the owner through comunica
 * before closing. openFileDialog1 is shared, so its filter, default extension and file name are
 * set again before every use because they carry over between calls.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace ixraVel
{
    public partial  class frmImportCDS : Form
    {
        /// <summary>
        /// The form's Tag chooses the path through this method. "import_xlam_CDS_input_spaziale"
        /// handles only the spatial input print and returns. "import_xlam_CDS" adds a spatial step
        /// after the input print. Every Tag starting with "import_xlam_CDS" also turns on the
        /// automatic spatial lookup and skips the last service prompt. Tag is read with ToString
        /// before any null test, so it must be set when this runs.
        /// </summary>
        void apri_dir_CDS(string mode)
        {
            DialogResult res;
            
            // RTF-only filter shared by the input, spatial and output dialogs; the service
            // sections later replace it with a PDF/RTF/TXT filter.
            string format = "file stampe (*.rtf)|*.rtf";


            // Folder picker opened on the project's saved folder, with that folder also written
            // into the description text.
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.Description = "Seleziona progetto CDS";
            folderDlg.Description = folderDlg.Description + "\n Progetto attuale: " + frmMain.Progetto.CDS_DirPrj;
            folderDlg.ShowNewFolderButton = false;
            // Forward slashes are turned into backslashes only when the saved folder exists; a
            // missing folder is passed to SelectedPath exactly as stored. Example: "C:/Prj/A"
            // becomes "C:\Prj\A".
            string path = frmMain.Progetto.CDS_DirPrj;
            if (Directory.Exists(path))
            {
                path = path.Replace("/", @"\");
            }
            folderDlg.SelectedPath = path;
            DialogResult result = folderDlg.ShowDialog();
            // Cancelling the picker leaves DirPrjCDS and the project folder unchanged and ends the
            // method before any print is offered.
            if (result != DialogResult.OK)
            {
                return;
            }
            else
            {
                if (Directory.Exists(folderDlg.SelectedPath))
                {
                    // The folder is stored both on the form and in frmMain.Progetto, so the next
                    // call pre-selects it. Every standard-name lookup below is built from
                    // DirPrjCDS with a backslash separator.
                    this.DirPrjCDS = folderDlg.SelectedPath;
                    frmMain.Progetto.CDS_DirPrj = this.DirPrjCDS;
                }
                else
                {
                    return;
                }
            }

            //import_xlam_CDS_input_spaziale
            if (this.Tag.ToString() == "import_xlam_CDS_input_spaziale")
            {
                // For Tag "import_xlam_CDS_input_spaziale", only the spatial input print is asked
                // for, starting from the saved file name. The method returns right after, so the
                // input, output, service and X-LAM sections never run for this Tag.
                this.openFileDialog1.Filter = format;
                this.openFileDialog1.DefaultExt = "*.rtf";

                
                this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Input_spaziale;
                // The dialog result is not read; whether FileName exists decides if the file is
                // stored in CDS_Stampe_Input_spaziale and loaded.
                this.openFileDialog1.ShowDialog();

                if (System.IO.File.Exists(this.openFileDialog1.FileName))
                {                    
                    frmMain.Progetto.CDS_Stampe_Input_spaziale = this.openFileDialog1.FileName;
                    carica_RTF_CDS("input_spaziale");
                }
                if (this.Tag.ToString() == "import_xlam_CDS_input_spaziale")
                {
                    return;
                }

            }
            ////////// Input generale  /////////////
            string new_name = "Stampa1.rtf";
           
            // A Stampa1.rtf in the folder is assigned to fileRTFInput before asking, so both Yes
            // and Cancel keep it; only No opens the dialog. Yes does not write the path into
            // CDS_Stampe_Input, whereas a file picked after No is saved there.
            if (System.IO.File.Exists(DirPrjCDS + "\\" + "Stampa1.rtf"))
            {
                this.fileRTFInput = DirPrjCDS + "\\" + "Stampa1.rtf";
                res = MessageBox.Show("Nella directory esiste il file " + "Stampa1.rtf." +
                    " \n Vuoi usarlo come file delle stampe di input?" + "\n\n" + this.fileRTFInput, "Seleziona file Stampe Input CDS",
                    MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.No)
                {
                    this.openFileDialog1.Filter = format;
                    this.openFileDialog1.DefaultExt = "*.rtf";
                    this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Input;
                    this.openFileDialog1.ShowDialog();

                    if (System.IO.File.Exists(this.openFileDialog1.FileName))
                    {
                        this.fileRTFInput = this.openFileDialog1.FileName;
                        frmMain.Progetto.CDS_Stampe_Input = this.fileRTFInput;                        
                    }

                }
            }
            else
            {
                // With no Stampa1.rtf, only Yes opens the dialog. No and Cancel leave fileRTFInput
                // as it already was, so a path set by an earlier call is still loaded below if
                // that file exists.
                res = MessageBox.Show("Nella directory non è stato trovato il file delle stampe di input " +
                    "Stampa1.rtf." +
                    " \n Vuoi selezionare il file?", "Seleziona file Stampe Input CDS",
                    MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.Yes)
                {
                    this.openFileDialog1.Filter = format;
                    this.openFileDialog1.DefaultExt = "*.rtf";
                    this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Input;
                    this.openFileDialog1.ShowDialog();

                    if (System.IO.File.Exists(this.openFileDialog1.FileName))
                    {
                        this.fileRTFInput = this.openFileDialog1.FileName;
                        frmMain.Progetto.CDS_Stampe_Input = this.fileRTFInput;
                    }

                }
            }

            // This stays true unless the spatial print found next to the input print is loaded
            // here, or the saved one further down. When it is false, the spatial file dialog
            // further down is skipped so the same data is not read twice.
            bool carica_generale = true;
            // The input print is loaded before any spatial lookup, because the spatial candidate
            // name below is derived from fileRTFInput.
            if (System.IO.File.Exists(this.fileRTFInput))
            {
                carica_RTF_CDS("input");

                // Any Tag starting with "import_xlam_CDS" turns on the spatial lookup. For
                // "import_xlam_CDS_input_spaziale" this point is never reached, because that Tag
                // returned earlier.
                bool import_xlam = false;
                if (this.Tag != null && this.Tag.ToString().StartsWith("import_xlam_CDS"))
                {
                    import_xlam=true;
                }
                if (import_xlam)
                {
                    System.IO.FileInfo fi_file_rtf_input = new System.IO.FileInfo(fileRTFInput);
                    
                    // Bare file name, used only in the message text. Example: input
                    // "D:\Prj\Stampa1.rtf" gives Name "Stampa1.rtf" and file_spaziale
                    // "Stampa1_spaziale.rtf".
                    string file_spaziale = fi_file_rtf_input.Name.Replace(".rtf", "_spaziale.rtf");
                    
                    
                    // Se la stampa spaziale non è stata selezionata nel manager o, il file manager esiste MA è vuoto --> cerca automaticamente il file spaziale
                    if (frmMain.Progetto.CDS_Stampe_Input_spaziale == "" || System.IO.File.Exists(frmMain.Progetto.CDS_Stampe_Input_spaziale) ==false)                                            
                    {
                        // Candidate full path beside the input print: the lowercase "_spaziale"
                        // form is tried first, and "_Spaziale" only when the first is missing.
                        // Example: "D:\Prj\Stampa1.rtf" yields "D:\Prj\Stampa1_spaziale.rtf", then
                        // "D:\Prj\Stampa1_Spaziale.rtf". Replace is case-sensitive and acts on
                        // every ".rtf" in the path.
                        new_name = this.fileRTFInput.Replace(".rtf", "_spaziale.rtf");
                        if (System.IO.File.Exists(new_name) == false)
                        {
                            new_name = this.fileRTFInput.Replace(".rtf", "_Spaziale.rtf");
                        }

                        if (System.IO.File.Exists(new_name))
                        {
                            // Only Yes uses the found file. No leaves carica_generale true, so for
                            // Tag "import_xlam_CDS" the saved-file prompt and the dialog below
                            // still follow.
                            res = MessageBox.Show("Nella directory è stato trovato il file " +
                                file_spaziale + ". \n Vuoi usare il file per importare i dati di input spaziale?", "Seleziona file Stampe Input spaziale CDS",
                                MessageBoxButtons.YesNo);
                            if (res == DialogResult.Yes)
                            {
                                frmMain.Progetto.CDS_Stampe_Input_spaziale = new_name;
                                // The found file goes through file_carica_dati_CDS_input with
                                // "spaziale", not through the carica_RTF_CDS("input_spaziale")
                                // call the other spatial branches use. Its path is saved in
                                // CDS_Stampe_Input_spaziale first.
                                file_carica_dati_CDS_input("spaziale");
                                carica_generale = false;
                            }
                        }
                    }
                }
            }

            // Only the exact Tag "import_xlam_CDS" reaches the saved-file prompt and the spatial
            // dialog; other Tags sharing that prefix get at most the automatic lookup above.
            if (this.Tag.ToString() == "import_xlam_CDS")
            {
                if (carica_generale)
                {
                    if (System.IO.File.Exists(frmMain.Progetto.CDS_Stampe_Input_spaziale))
                    {

                        // A saved spatial path that exists on disk is offered here. No or Cancel
                        // leave carica_generale true, which leads to the dialog below.
                        res = MessageBox.Show("Nella directory esiste il file " + "\n" + frmMain.Progetto.CDS_Stampe_Input_spaziale +
                        ".\n\n" +
                        " Vuoi usarlo come file delle stampe di input spaziale?" + "\n\n", "Seleziona file Stampe Input CDS",
                        MessageBoxButtons.YesNoCancel);
                        // Choosing Yes loads the saved spatial file and skips the file dialog
                        // below; the output, service and X-LAM steps follow as usual.
                        if (res == DialogResult.Yes)
                        {
                            carica_RTF_CDS("input_spaziale");                            
                            carica_generale = false;
                        }
                    }
                    if (carica_generale)
                    {
                        // Fallback dialog, opened in the project folder and pre-filled with the
                        // saved spatial path, which may point to a file that no longer exists.
                        this.openFileDialog1.Filter = format;
                        this.openFileDialog1.DefaultExt = "*.rtf";

                        this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Input_spaziale;
                        if (System.IO.File.Exists(frmMain.Progetto.CDS_Stampe_Input_spaziale) == false)
                        {
                            this.openFileDialog1.InitialDirectory = DirPrjCDS;
                        }
                        
                        this.openFileDialog1.InitialDirectory = DirPrjCDS;
                        // This OK-only notice tells the user which print the following dialog asks
                        // for; its result is not used.
                        res = MessageBox.Show("Seleziona il file per l'import dei dati di input spaziale.",
                            "Seleziona file stampe input spaziale CDS", MessageBoxButtons.OK);

                        this.openFileDialog1.ShowDialog();

                        // If no existing file comes back, no spatial data is loaded and the method
                        // moves on to the output print.
                        if (System.IO.File.Exists(this.openFileDialog1.FileName))
                        {
                            frmMain.Progetto.CDS_Stampe_Input_spaziale = this.openFileDialog1.FileName;
                            carica_RTF_CDS("input_spaziale");
                        } 
                    }
                }
                
            }


            ////////// Output generale  /////////////
            new_name = "Stampa2.rtf";
            
            // Output print, same pattern as Stampa1.rtf with Stampa2.rtf and CDS_Stampe_Output.
            // The file is assigned before asking, so Yes and Cancel keep it and only No opens the
            // dialog.
            if (System.IO.File.Exists(DirPrjCDS + "\\" + "Stampa2.rtf"))
            {
                this.fileRTFOutput = DirPrjCDS + "\\" + "Stampa2.rtf";
                res = MessageBox.Show("Nella directory esiste il file " + "Stampa2.rtf." +
                    " \n Vuoi usarlo come file delle stampe di output?" + "\n\n" + this.fileRTFOutput, "Seleziona file Stampe Input CDS",
                    MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.No)
                {
                    this.openFileDialog1.Filter = format;
                    this.openFileDialog1.DefaultExt = "*.rtf";
                    this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Output;
                    this.openFileDialog1.ShowDialog();

                    if (System.IO.File.Exists(this.openFileDialog1.FileName))
                    {
                        this.fileRTFOutput = this.openFileDialog1.FileName;
                        frmMain.Progetto.CDS_Stampe_Output = this.fileRTFOutput;
                    }

                }
            }
            else
            {
                // With no Stampa2.rtf only Yes opens the dialog; No and Cancel keep any
                // fileRTFOutput the form already holds.
                res = MessageBox.Show("Nella directory non è stato trovato il file delle stampe di output " +
                    "Stampa2.rtf." + " \n Vuoi selezionare il file?", "Seleziona file Stampe Input CDS",
                    MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.Yes)
                {
                    this.openFileDialog1.Filter = format;
                    this.openFileDialog1.DefaultExt = "*.rtf";
                    this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Output;
                    this.openFileDialog1.ShowDialog();

                    if (System.IO.File.Exists(this.openFileDialog1.FileName))
                    {
                        this.fileRTFOutput = this.openFileDialog1.FileName;
                        frmMain.Progetto.CDS_Stampe_Output = this.fileRTFOutput;
                        carica_RTF_CDS("output");
                    }
                }
            }

            // Loads fileRTFOutput whenever that file exists, whichever branch above set it,
            // including a value kept from an earlier call.
            if (System.IO.File.Exists(this.fileRTFOutput))
            {
                carica_RTF_CDS("output");
            }
            ////////// servizio generale  /////////////
            string file_Stampa4 = "";

            // file_Stampa4 records whether a service print was settled in this call. It is set
            // only by Yes on Stampa4.rtf or by a file picked in a dialog. While it stays empty,
            // the Stampa4.pdf offer and the final service prompt can still appear.
            new_name = "Stampa4.rtf";
           
            FileInfo fi_coperto;
            
            // Stampa4.rtf is written into fileRTFServizio before asking. Cancel keeps it there
            // without setting file_Stampa4, so Stampa4.pdf may still be offered next and the RTF
            // is still loaded further down.
            if (System.IO.File.Exists(DirPrjCDS + "\\" + "Stampa4.rtf"))
            {
                this.fileRTFServizio = DirPrjCDS + "\\" + "Stampa4.rtf";
                res = MessageBox.Show("Nella directory esiste il file " + "Stampa4.rtf." +
                    " \n Vuoi usarlo come file delle stampe di servizio?" + "\n\n" + this.fileRTFServizio, "Seleziona file Stampe Input CDS",
                    MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.No)
                {
                    // The service dialog accepts PDF, RTF or TXT, in that filter order, and starts
                    // from the saved PDF path.
                    format = "file stampe PDF(*.pdf)|*.pdf|file stampe RTF(*.rtf)|*.rtf|file stampe txt(*.txt)|*.txt";
                    this.openFileDialog1.Filter = format;
                    this.openFileDialog1.DefaultExt = "*.rtf";
                    this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Servizio_PDF;
                    this.openFileDialog1.ShowDialog();

                    if (System.IO.File.Exists(this.openFileDialog1.FileName))
                    {
                        // The lowercased extension picks which one of the three service slots gets
                        // the file, and the other two are emptied on the form and in
                        // frmMain.Progetto. For these three extensions, only one service loader
                        // below finds a file. Example: "Serv.PDF" gives ".pdf", sets
                        // filePDFServizio and clears the RTF and TXT paths. Any other extension
                        // sets file_Stampa4 but changes none of the slots.
                        fi_coperto = new FileInfo(this.openFileDialog1.FileName);
                        file_Stampa4 = this.openFileDialog1.FileName;
                        if (fi_coperto.Extension.ToLower() == ".pdf")
                        {
                            this.filePDFServizio = this.openFileDialog1.FileName;
                            frmMain.Progetto.CDS_Stampe_Servizio_PDF = this.filePDFServizio;
                            this.fileRTFServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio = "";

                            this.fileTXTServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio_txt = "";
                        }
                        if (fi_coperto.Extension.ToLower() == ".rtf")
                        {
                            this.fileRTFServizio = this.openFileDialog1.FileName;
                            frmMain.Progetto.CDS_Stampe_Servizio = this.fileRTFServizio;
                            this.filePDFServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio_PDF = "";

                            this.fileTXTServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio_txt = "";
                        }
                        if (fi_coperto.Extension.ToLower() == ".txt")
                        {
                            this.fileRTFServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio = this.fileRTFServizio;
                            this.filePDFServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio_PDF = "";

                            this.fileTXTServizio = this.openFileDialog1.FileName;
                            frmMain.Progetto.CDS_Stampe_Servizio_txt = this.openFileDialog1.FileName;
                        }

                    }
                }

                // Yes confirms Stampa4.rtf: it is saved as CDS_Stampe_Servizio, and the PDF path
                // is emptied in both places, which keeps the PDF loader below from running.
                if (res == DialogResult.Yes)
                {
                    file_Stampa4 = this.fileRTFServizio;
                    frmMain.Progetto.CDS_Stampe_Servizio = this.fileRTFServizio;
                    this.filePDFServizio = "";
                    frmMain.Progetto.CDS_Stampe_Servizio_PDF = "";
                }
            }
            new_name = "Stampa4.pdf";
            FileInfo fi;
            // Stampa4.pdf is considered only while file_Stampa4 is empty, that is, when no RTF was
            // confirmed or picked above. Yes sets only filePDFServizio on the form; neither
            // file_Stampa4 nor frmMain.Progetto is updated.
            if (System.IO.File.Exists(DirPrjCDS + "\\" + "Stampa4.pdf") && file_Stampa4 == "")
            {
                res = MessageBox.Show("Nella directory esiste il file " + "Stampa4.pdf." +
                    " \n Vuoi usarlo come file delle stampe di servizio?" + "\n\n" + DirPrjCDS + "\\" + "Stampa4.pdf", "Seleziona file Stampe Input CDS",
                    MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.Yes)
                {

                    this.filePDFServizio = DirPrjCDS + "\\" + "Stampa4.pdf";
                }
                if (res == DialogResult.No)
                {
                    // No opens the three-type dialog with a PDF default extension, pre-filled with
                    // the saved RTF service path. The pick is then split by extension as above.
                    format = "file stampe PDF(*.pdf)|*.pdf|file stampe RTF(*.rtf)|*.rtf|file stampe txt(*.txt)|*.txt";
                    this.openFileDialog1.Filter = format;
                    this.openFileDialog1.DefaultExt = "*.pdf";
                    this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Servizio;
                    this.openFileDialog1.ShowDialog();

                    if (System.IO.File.Exists(this.openFileDialog1.FileName))
                    {
                        file_Stampa4 = this.openFileDialog1.FileName;
                        fi = new FileInfo(this.openFileDialog1.FileName);
                        if (fi.Extension.ToLower() == ".pdf")
                        {
                            this.filePDFServizio = this.openFileDialog1.FileName;
                            frmMain.Progetto.CDS_Stampe_Servizio_PDF = this.filePDFServizio;
                            this.fileRTFServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio = "";
                            this.fileTXTServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio_txt = "";
                        }
                        if (fi.Extension.ToLower() == ".rtf")
                        {
                            this.fileRTFServizio = this.openFileDialog1.FileName;
                            frmMain.Progetto.CDS_Stampe_Servizio = this.fileRTFServizio;
                            this.filePDFServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio_PDF = "";
                            this.fileTXTServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio_txt = "";
                        }
                        if (fi.Extension.ToLower() == ".txt")
                        {
                            this.fileRTFServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio = this.fileRTFServizio;
                            this.filePDFServizio = "";
                            frmMain.Progetto.CDS_Stampe_Servizio_PDF = "";
                            this.fileTXTServizio = this.openFileDialog1.FileName;
                            frmMain.Progetto.CDS_Stampe_Servizio_txt = this.openFileDialog1.FileName;
                        }

                    }

                }
            }

            // Last chance for a service print, asked only when all three slots and file_Stampa4
            // are empty. The slots are form fields, so a value left from an earlier call
            // suppresses this prompt. Tags starting with "import_xlam_CDS" skip it.
            if (fileRTFServizio == "" && filePDFServizio == "" && fileTXTServizio == "" && file_Stampa4 == "")
            {
                if (this.Tag.ToString().StartsWith("import_xlam_CDS") == false)
                {
                    res = MessageBox.Show("Nella directory non è stato trovato il file delle stampe di servizio" +
                        ". \n Vuoi selezionare il file?", "Seleziona file Stampe Input CDS",
                        MessageBoxButtons.YesNoCancel);
                    if (res == DialogResult.Yes)
                    {
                        format = "file stampe PDF(*.pdf)|*.pdf|file stampe RTF(*.rtf)|*.rtf|file stampe txt(*.txt)|*.txt";
                        this.openFileDialog1.Filter = format;
                        this.openFileDialog1.DefaultExt = "*.pdf";
                        // FileName is cleared, so this dialog starts with no file pre-selected.
                        this.openFileDialog1.FileName = "";
                        this.openFileDialog1.ShowDialog();

                        if (System.IO.File.Exists(this.openFileDialog1.FileName))
                        {
                            file_Stampa4 = this.openFileDialog1.FileName;
                            fi = new FileInfo(this.openFileDialog1.FileName);
                            if (fi.Extension.ToLower() == ".pdf")
                            {
                                this.filePDFServizio = this.openFileDialog1.FileName;
                                frmMain.Progetto.CDS_Stampe_Servizio_PDF = this.filePDFServizio;
                                this.fileRTFServizio = "";
                                frmMain.Progetto.CDS_Stampe_Servizio = "";
                                this.fileTXTServizio = "";
                                frmMain.Progetto.CDS_Stampe_Servizio_txt = "";
                            }
                            if (fi.Extension.ToLower() == ".rtf")
                            {
                                this.fileRTFServizio = this.openFileDialog1.FileName;
                                frmMain.Progetto.CDS_Stampe_Servizio = this.fileRTFServizio;
                                this.filePDFServizio = "";
                                frmMain.Progetto.CDS_Stampe_Servizio_PDF = "";
                                this.fileTXTServizio = "";
                                frmMain.Progetto.CDS_Stampe_Servizio_txt = "";
                            }
                            if (fi.Extension.ToLower() == ".txt")
                            {
                                this.fileRTFServizio = "";
                                frmMain.Progetto.CDS_Stampe_Servizio = this.fileRTFServizio;
                                this.filePDFServizio = "";
                                frmMain.Progetto.CDS_Stampe_Servizio_PDF = "";
                                this.fileTXTServizio = this.openFileDialog1.FileName;
                                frmMain.Progetto.CDS_Stampe_Servizio_txt = this.openFileDialog1.FileName;
                            }
                        }
                    }
                }
            }

            // Each service loader runs in its own try block: a read error is shown in a message
            // box and the method continues with the next section. Errors from the input and output
            // loads above are not caught here.
            if (System.IO.File.Exists(this.fileRTFServizio))
            {
                try
                {
                    carica_RTF_CDS("servizio");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile leggere le stampe di servizio" + "\n" + ex.Message);
                }
            }
            ////////// servizio da pdf  /////////////
            new_name = "Stampa da Preview STS.pdf";
            bool esiste_Stampa4_pdf_da_preview = System.IO.File.Exists(System.IO.Path.Combine(DirPrjCDS, new_name));

            // Runs only when filePDFServizio names an existing file. An empty slot fails
            // File.Exists, so a service choice of RTF or TXT skips this step.
            if (System.IO.File.Exists(this.filePDFServizio))
            {
                try
                {
                    file_carica_dati_CDS_servizio_PDF();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile leggere le stampe di servizio" + "\n" + ex.Message);
                }
            }
            ////////// servizio da txt  /////////////
            new_name = "Stampa4.txt";
            bool esiste_Stampa4_txt = System.IO.File.Exists(System.IO.Path.Combine(DirPrjCDS, new_name));
                       

            // Same guard for the TXT slot; here the path is passed to the loader as an argument.
            if (System.IO.File.Exists(this.fileTXTServizio))
            {
                try
                {
                    file_carica_dati_CDS_servizio_txt(this.fileTXTServizio);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile leggere le stampe di servizio" + "\n" + ex.Message);
                }
            }
            ////////// verifiche pareti xlam /////////////
            string file_Stampa33 = "";

            new_name = "Stampa33.rtf";
           
            // Stampa33.rtf is looked for only in the project folder, with no dialog fallback.
            // fileRTFVerXlam is set before asking, but only Yes fills file_Stampa33 and
            // CDS_Stampe_Xlam.
            if (System.IO.File.Exists(DirPrjCDS + "\\" + "Stampa33.rtf"))
            {
                this.fileRTFVerXlam = DirPrjCDS + "\\" + "Stampa33.rtf";
                res = MessageBox.Show("Nella directory esiste il file " + "Stampa33.rtf." +
                    " \n Vuoi usarlo come file delle stampe verifiche pareti X-LAM?" + "\n\n" + this.fileRTFVerXlam, "Seleziona file Stampe Input CDS",
                    MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.Yes)
                {
                    file_Stampa33 = this.fileRTFVerXlam;
                    frmMain.Progetto.CDS_Stampe_Xlam = this.fileRTFVerXlam;
                }
            }

            // Because file_Stampa33 must be set, the X-LAM checks are loaded only after Yes in
            // this call. No, Cancel or a missing Stampa33.rtf leave them unread, even if
            // fileRTFVerXlam holds an existing file.
            if (System.IO.File.Exists(this.fileRTFVerXlam) && file_Stampa33 != "")
            {
                try
                {
                    carica_RTF_CDS("xlam");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile leggere le stampe verifiche xlam" + "\n" + ex.Message);
                }
            }
            ////////////////////////////////



        }


        /// <summary>
        /// Step-by-step import driven by mode. "" runs steps 1 to 3 (XML interchange file, general
        /// prints, X-LAM wall checks). "verifichexlam" runs only step 3, and any other value goes
        /// straight to the final prompt. Each step is optional: a cancelled or missing pick skips
        /// its loader, and the next step still runs.
        /// </summary>
        void leggi_dati_progetto_xlam_Iperspace(string mode)
        {
            DialogResult res;
            string format = "file stampe (*.rtf)|*.rtf";

            string mode2 = "";

            bool import_xml = false;

            // Step 1 stores the XML path in CDS_Stampe_Input_spaziale, the same project slot
            // apri_dir_CDS uses for the spatial RTF print, so either method's choice pre-fills the
            // other's dialog.
            if (mode == "")
            {
                format = "kipModel.xml)|*.xml";
                this.openFileDialog1.Filter = format;
                this.openFileDialog1.DefaultExt = "*.xml";
                this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Input_spaziale;
                this.openFileDialog1.Title = "1. Indica file di interscambio .xml";
                this.openFileDialog1.ShowDialog();

                if (System.IO.File.Exists(this.openFileDialog1.FileName))
                {
                    frmMain.Progetto.CDS_Stampe_Input_spaziale = this.openFileDialog1.FileName;
                    // fileSwGen is set to each step's file just before its loader runs; step 2
                    // overwrites the XML path with the RTF path.
                    this.fileSwGen = this.openFileDialog1.FileName;
                    file_carica_dati_Iperspace_xml("");
                    import_xml = true;
                }
            }


            if (mode == "")
            {
                format = "file stampe (*.rtf)|*.rtf";
                this.openFileDialog1.Filter = format;
                this.openFileDialog1.DefaultExt = "*.rtf";
                this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Input;
                this.openFileDialog1.Title = "2. Indica tabulati di calcolo generali";
                this.openFileDialog1.ShowDialog();

                if (System.IO.File.Exists(this.openFileDialog1.FileName))
                {
                    frmMain.Progetto.CDS_Stampe_Input = this.openFileDialog1.FileName;
                    this.fileSwGen = frmMain.Progetto.CDS_Stampe_Input;
                    mode2 = "";
                    // mode2 becomes "save_comb" only when step 1 loaded an XML file in this call.
                    // Example: XML picked then RTF picked gives
                    // file_carica_dati_Iperspace("save_comb"); XML cancelled then RTF picked gives
                    // file_carica_dati_Iperspace("").
                    if (import_xml)
                    {
                        mode2 = "save_comb";
                    }
                    file_carica_dati_Iperspace(mode2);
                }
            }

            if (mode == "" || mode == "verifichexlam")
            {
                format = "file stampe (*.rtf)|*.rtf";
                this.openFileDialog1.Filter = format;
                this.openFileDialog1.DefaultExt = "*.rtf";
                this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Xlam;
                this.openFileDialog1.Title = "3. Indica tabulati verifiche pareti X-Lam";
                this.openFileDialog1.ShowDialog();

                if (System.IO.File.Exists(this.openFileDialog1.FileName))
                {
                    frmMain.Progetto.CDS_Stampe_Xlam = this.openFileDialog1.FileName;
                    // Step 3 stores its path in fileSwGen_Sollecitazioni rather than fileSwGen,
                    // and the loader is called with "verifichexlam".
                    this.fileSwGen_Sollecitazioni = frmMain.Progetto.CDS_Stampe_Xlam;

                    mode2 = "verifichexlam";
                    file_carica_dati_Iperspace(mode2);
                }

            }

            // The closing question is asked whatever the steps loaded, even when every dialog was
            // cancelled.
            string msg2 = "Lettura dei dati terminata.\n\n Vuoi procedere con l'import delle pareti XLam per la progettazione delle connessioni?";
            res = MessageBox.Show(msg2, "Import pareti XLam", MessageBoxButtons.YesNoCancel);


            // Yes saves the data and marks the form as saved before the owner is told to import
            // the walls. Any exception is shown, and the form always closes afterwards. No and
            // Cancel keep the form open.
            if (res == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.salva_dati(false);
                    this.saved = true;

                    // The key "import_xlam_Iperspace" tells the receiver which import to run. It
                    // is sent only after salva_dati returns, so if saving throws, the notification
                    // is skipped and the error message is shown instead.
                    comunica.Invoke("import_xlam_Iperspace", "", null);

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile completare l'import delle pareti XLam" + "\n" + ex.Message);
                }
                this.Cursor = Cursors.Default;
                this.Close();
            }
        }

        /// <summary>
        /// Single-step import for this variant: mode "" and "verifichexlam" both ask only for the
        /// X-LAM wall check prints, which are passed to file_carica_dati_Sismicad_full with
        /// "verifichexlam". The general-prints block runs only for the mode value "aaaaa".
        /// </summary>
        void leggi_dati_progetto_xlam_Sismicad(string mode)
        {
            DialogResult res;
            bool carica_input = true;
            string format = "file stampe (*.rtf)|*.rtf";

            string mode2 = "";




            if (mode == "aaaaa")
            {

                format = "file stampe (*.rtf)|*.rtf";
                this.openFileDialog1.Filter = format;
                this.openFileDialog1.DefaultExt = "*.rtf";
                this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Input;
                this.openFileDialog1.Title = "1. Indica tabulati di calcolo generali";
                this.openFileDialog1.ShowDialog();

                if (System.IO.File.Exists(this.openFileDialog1.FileName))
                {
                    frmMain.Progetto.CDS_Stampe_Input = this.openFileDialog1.FileName;
                    this.fileSwGen = frmMain.Progetto.CDS_Stampe_Input;
                    mode2 = "";
                    if (carica_input == false)
                    {
                        mode2 = "save_comb";
                    }
                    file_carica_dati_Sismicad_full(mode2);
                }
            }

            if (mode == "" || mode == "verifichexlam")
            {
                format = "file stampe (*.rtf)|*.rtf";
                this.openFileDialog1.Filter = format;
                this.openFileDialog1.DefaultExt = "*.rtf";
                // The dialog starts from the saved X-LAM path in CDS_Stampe_Xlam, the slot
                // apri_dir_CDS also writes, and a new pick replaces it.
                this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Xlam;
                this.openFileDialog1.Title = "1. Indica tabulati verifiche pareti X-Lam";
                this.openFileDialog1.ShowDialog();

                if (System.IO.File.Exists(this.openFileDialog1.FileName))
                {
                    frmMain.Progetto.CDS_Stampe_Xlam = this.openFileDialog1.FileName;
                    this.fileSwGen_Sollecitazioni = frmMain.Progetto.CDS_Stampe_Xlam;
                    mode2 = "verifichexlam";
                    // A waiting message is set up before the read starts.
                    imposta_modalita_messaggio("Lettura dei dati in corso....ATTENDERE", null, 0, 1);

                    file_carica_dati_Sismicad_full(mode2);
                }

            }

            string msg2 = "Lettura dei dati terminata.\n\n Vuoi procedere con l'import delle pareti XLam per la progettazione delle connessioni?";
            res = MessageBox.Show(msg2, "Import pareti XLam", MessageBoxButtons.YesNoCancel);


            // Yes runs salva_dati, sets saved and sends "import_xlam_Sismicad". The cursor reset
            // and Close sit outside the try, so they run after either success or a shown error.
            if (res == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.salva_dati(false);
		    this.saved = true;

                    comunica.Invoke("import_xlam_Sismicad", "", null);

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile completare l'import delle pareti XLam" + "\n" + ex.Message);
                }
                this.Cursor = Cursors.Default;
                this.Close();
            }
        }



        /// <summary>
        /// Same flow as leggi_dati_progetto_xlam_Sismicad, with file_carica_dati_MasterSAP as
        /// loader and "import_xlam_Mastersap" as key, and without the waiting message before the
        /// read.
        /// </summary>
        void leggi_dati_progetto_xlam_Mastersap(string mode)
        {
            DialogResult res;
            bool carica_input = true;
            string format = "file stampe (*.rtf)|*.rtf";

            string mode2 = "";




            if (mode == "aaaaa")
            {

                format = "file stampe (*.rtf)|*.rtf";
                this.openFileDialog1.Filter = format;
                this.openFileDialog1.DefaultExt = "*.rtf";
                this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Input;
                this.openFileDialog1.Title = "1. Indica tabulati di calcolo generali";
                this.openFileDialog1.ShowDialog();

                if (System.IO.File.Exists(this.openFileDialog1.FileName))
                {
                    frmMain.Progetto.CDS_Stampe_Input = this.openFileDialog1.FileName;
                    this.fileSwGen = frmMain.Progetto.CDS_Stampe_Input;
                    mode2 = "";
                    if (carica_input == false)
                    {
                        mode2 = "save_comb";
                    }
                    file_carica_dati_MasterSAP(mode2);
                }
            }

            if (mode == "" || mode == "verifichexlam")
            {
                format = "file stampe (*.rtf)|*.rtf";
                this.openFileDialog1.Filter = format;
                this.openFileDialog1.DefaultExt = "*.rtf";
                this.openFileDialog1.FileName = frmMain.Progetto.CDS_Stampe_Xlam;
                this.openFileDialog1.Title = "1. Indica tabulati verifiche pareti X-Lam";
                this.openFileDialog1.ShowDialog();

                if (System.IO.File.Exists(this.openFileDialog1.FileName))
                {
                    frmMain.Progetto.CDS_Stampe_Xlam = this.openFileDialog1.FileName;
                    this.fileSwGen_Sollecitazioni = frmMain.Progetto.CDS_Stampe_Xlam;

                    mode2 = "verifichexlam";
                    file_carica_dati_MasterSAP(mode2);
                }

            }

            string msg2 = "Lettura dei dati terminata.\n\n Vuoi procedere con l'import delle pareti XLam per la progettazione delle connessioni?";
            res = MessageBox.Show(msg2, "Import pareti XLam", MessageBoxButtons.YesNoCancel);


            // A save or notification error is shown and the form still closes. No and Cancel
            // return with the form open and without calling salva_dati.
            if (res == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.salva_dati(false);
		    this.saved = true;

                    comunica.Invoke("import_xlam_Mastersap", "", null);

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile completare l'import delle pareti XLam" + "\n" + ex.Message);
                }
                this.Cursor = Cursors.Default;
                this.Close();
            }
        }



        /// <summary>
        /// Empty click handler: choosing this menu item runs no code.
        /// </summary>
        private void ricaricaDatiCDSToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

    }
}
