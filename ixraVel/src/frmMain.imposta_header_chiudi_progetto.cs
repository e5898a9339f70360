/*
 * Builds the main window caption and the full or demo labels of the new-structure menu items from
 * the project data and the licence flags. On closing it may ask to save, then saves the
 * configuration and removes the working data files. Closing a project goes through
 * inizializza_crea_directory, which rebuilds the temp, doc, img and tempprj folders under the
 * startup folder and points every data-file field into them. inizializza_delete_file_dati relies
 * on those path fields, so the directory setup must run before it. The startup-folder paths are
 * recomputed on each run, and the data files are swept from DirTmp.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using System.Globalization;     // needed to accomodate for Italian CultureInfo
using System.Resources;        // needed to work with .resx resource files

using System.Xml;         // xml file

using System.Deployment.Application;
using System.Xml.Linq;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Builds the caption from SwTitle, the release, the project title and the data location,
        /// then adds a licence summary and the caller's msg. It also sets the two structure menu
        /// items and refreshes the truss menu.
        /// </summary>
        public void imposta_header(string msg)
        {
            string msg1 = SwTitle + " - rel. " + SwRel;
            string title = Progetto.titolo;

            if (Progetto.titolo == "")
            {
                title = Progetto.titolo;
            }

            // A project with no file name shows the project folder DirPj instead.
            string filename = Progetto.filename;

            if (filename == "")
            {
                filename = DirPrj;
            }

            // Only the struttura_PF and nodi modes have a fallback title; in any other mode an
            // empty title stays empty.
            if (title == "" && Glob_mode == "struttura_PF")
            {
                title = "struttura platform-frame";
            }

            if (title == "" && Glob_mode == "nodi")
            {
                title = "unioni legno";
            }

            // When the path begins with this fixed folder, the data location is left out and only
            // the separators are written.
            if (filename.StartsWith(@"F:\progetti\sw\LegnoX"))
            {
                msg1 += "| progetto: " + title + " | dati in: " + @"| versione " ;
            }
            else
            {
                msg1 += "| progetto: " + title + " | dati in: " + filename + @" | versione " ;
            }
           

            msg1 += " : ";

            // The licence blocks that follow are each tested on their own, so several module names
            // can be joined, and a demo licence can still list modules.
            if (Auth == 0)
            {

                msg1 += " demo (FREE)";
            }

            if (Auth_U == 1)
            {
                msg1 += "unioni";
            }
            // The product is 1 when both flags are 1; a 0 in either flag gives 0 and hides the U3D
            // label.
            if (Auth_U3D * Auth_U == 1)
            {
                msg1 += " + U3D";
            }

            if (Auth_CP == 1)
            {
                msg1 += " (+mod. EXTRA beta)";
            }
            if (Auth_CP == 0 && Auth_extra_TA == 1)
            {
                msg1 += " (+mod. travi app.)";
            }


            // A module name gets a " + " prefix only when an earlier module name has already been
            // written. For example, PF alone gives "platform-frame", while U and PF together give
            // "unioni + platform-frame".
            if (Auth_PF == 1 && Auth_U == 0)
            {
                msg1 += "platform-frame";
            }
            if (Auth_PF == 1 && Auth_U == 1)
            {
                msg1 += " + platform-frame";
            }

            // The sum Auth_PF + Auth_U tells whether either earlier module name was written, which
            // decides whether the prefix is needed.
            if (Auth_BH > 0 && Auth_PF + Auth_U > 0)
            {
                msg1 += " + blockhaus";
            }

            if (Auth_BH > 0 && Auth_PF + Auth_U < 1)
            {
                msg1 += "blockhaus";
            }


            // X-Lam follows the same rule, checking all three earlier modules.
            if (Auth_XLam > 0 && Auth_PF + Auth_U + Auth_BH > 0)
            {
                msg1 += " + X-Lam";
            }

            if (Auth_XLam > 0 && Auth_PF + Auth_U + Auth_BH < 1)
            {
                msg1 += "X-Lam";
            }


            // Auth value 3 never gets a "No Limits" or expiry note.
            if (Auth > 0 && Auth != 3 && NoLimits == 1)
            {
                msg1 += " (No Limits)";
            }

            // The threshold makes sure the value has at least eight digits, so the Substring calls
            // cannot run past the end. Characters 6-7, 4-5 and 0-3 are shown in that order,
            // separated by slashes, which turns a yyyymmdd value into dd/mm/yyyy.
            if (Auth > 0 && Auth != 3 && NoLimits == 0 && LicDataScad > 20000000)
            {
                msg1 += " (scad. " + LicDataScad.ToString().Substring(6, 2) + "/" + LicDataScad.ToString().Substring(4, 2) + "/" + LicDataScad.ToString().Substring(0, 4) + ")";
            }

            if (msg != "")
            {
                msg1 += " " + msg;
            }

            // Both branches leave the item visible and enabled. Only the text changes, adding a
            // demo marker, so an unlicensed user can still start this structure type.
            if (Auth == 2 || Auth == 23 || Auth_PF == 1)
            {
                NewstrutturaPlatformframeToolStripMenuItem1.Visible = true;
                NewstrutturaPlatformframeToolStripMenuItem1.Enabled = true;
                NewstrutturaPlatformframeToolStripMenuItem1.Text= "struttura platform-frame";
            }
            else
            {
                NewstrutturaPlatformframeToolStripMenuItem1.Visible = true;
                NewstrutturaPlatformframeToolStripMenuItem1.Enabled = true;
                NewstrutturaPlatformframeToolStripMenuItem1.Text = "struttura platform-frame (versione demo)";
            }


            // Blockhaus uses the same rule, licensed by Auth 30 or 23 or by Auth_BH.
            if (Auth == 30 || Auth == 23 || Auth_BH == 1)
            {
                newStrutturaLogHouse.Visible = true;
                newStrutturaLogHouse.Enabled = true;
                newStrutturaLogHouse.Text = "struttura blockhaus";

            }
            else
            {
                newStrutturaLogHouse.Visible = true;
                newStrutturaLogHouse.Enabled = true;
                newStrutturaLogHouse.Text = "struttura blockhaus (versione demo)";
            }

            this.Text = msg1;
            imposta_menu_capriate("");
        }

        /// <summary>
        /// Enables the truss menu entries no matter what the licence is.
        /// </summary>
        public void imposta_menu_capriate(string msg)
        {
            
            capriatacolmospiToolStripMenuItem.Enabled = true;
            capriataTipoToolStripMenuItem.Enabled = true;
            capriataTipoToolStripMenuItem.Enabled = true;
           
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult return_msgbox = DialogResult.No;

            // A form tagged "installconverter" skips the save prompt and the project close, but it
            // still reaches the configuration save below.
            if (this.Tag == null || this.Tag.ToString() != "installconverter")
            {
                // The prompt appears only when there is something to save: any mode other than
                // nodi, or nodi mode with at least one joint or truss.
                if (Glob_mode != "nodi" || unioni.Count > 0 || capriate.Count > 0)
                {
                    // Demo projects get no prompt. return_msgbox then stays No, so the project is
                    // closed without saving.
                    if (Progetto.demo == 0)
                    {
                        return_msgbox = MessageBox.Show("Vuoi salvare il progetto?",
                                                        "chiusura applicazione",
                                                        MessageBoxButtons.YesNoCancel,
                                                        MessageBoxIcon.Question,
                                                        MessageBoxDefaultButton.Button2);
                    }

                    if (return_msgbox == DialogResult.No)
                    {
                        // After chiudi_progetto, FilePrjTemp names prjtemp.kleg inside tempprj,
                        // and that file is what gets deleted. Any failure to delete it is ignored.
                        chiudi_progetto(true);
                        if (File.Exists(FilePrjTemp))
                        {
                            try
                            {
                                File.Delete(FilePrjTemp);
                            }
                            catch
                            {
                            }
                        }
                    }
                    if (return_msgbox == DialogResult.Yes)
                    {
                        // Saving comes before chiudi_progetto, because closing sweeps the working
                        // folders that hold the current data.
                        Salva_progetto();
                        chiudi_progetto(true);

                        if (File.Exists(FilePrjTemp))
                        {
                            try
                            {
                                File.Delete(FilePrjTemp);
                            }
                            catch
                            {
                            }
                        }
                    }

                    // Cancel keeps the form open and skips the config save and data cleanup below.
                    if (return_msgbox == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }



            // The config is saved and all temporary data files are removed ("full") every time the
            // form closes, unless the save prompt was cancelled.
            try
            {
                file_salva_config(false);

                inizializza_delete_file_dati("full");
            }
            catch (Exception ex)
            {
                // A failure in either the configuration save or the cleanup is only reported, and
                // the form closes anyway.
                MessageBox.Show("Impossibile salvare il file: Err 865Cab \n Contattare l'assistenza allo 000 0000 0000 o installare una versione aggiornata del software (menu '?')\n\n" + ex.Message);
            }

        }

        /// <summary>
        /// Closing a project means resetting the working folders and data-file paths.
        /// </summary>
        private void chiudi_progetto(bool deletefile)
        {
             
            inizializza_crea_directory();
            
        }

        /// <summary>
        /// Sets the working folder paths under the startup folder and recreates those folders. It
        /// repoints the data-file fields into DirTmp and deletes leftover files, keeping .kleg
        /// files.
        /// </summary>
        private void inizializza_crea_directory()
        {

            // inizializzazione directory di lavoro
            DirTmp = Path.Combine(Application.StartupPath, @"temp");
            DirDoc = Path.Combine(Application.StartupPath, @"doc");
            DirImg = Path.Combine(Application.StartupPath, @"img");
            DirFilmati = Path.Combine(Application.StartupPath, @"filmati");
            // At this point FilePrjTemp holds the tempprj folder so crea_directory can act on the
            // folder. Only afterwards is it turned into the file path, so this order must be kept.
            FilePrjTemp = Path.Combine(Application.StartupPath, @"tempprj");

          
            bool ret = Directory.Exists(FilePrjTemp);
            try
            {
                crea_directory(FilePrjTemp, "full"); // cancello se esiste la directory
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore in fase di inzializzazione delle directory di lavoro (cod. A256):\n" + ex.Message, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            FilePrjTemp = Path.Combine(FilePrjTemp, @"prjtemp.kleg");

            // Path.Combine returns its second argument unchanged when that argument is already
            // rooted. A second call therefore leaves an absolute path as it is instead of nesting
            // it again.
            fileXML_DatiProgetto = Path.Combine(DirTmp, fileXML_DatiProgetto);
            fileXML_DatiCalcolo = Path.Combine(DirTmp, "DatiCalcolo.xml");
            xmlFileDatiCDS = Path.Combine(DirTmp, "ImportData.xml");
            xmlFileDatiSwGen = Path.Combine(DirTmp, "ImportSwGen.xml");
            // For example, ImportSwGen.xml becomes ImportSwGen_sollecitazioni.dat in the same
            // folder.
            xmlFileDatiSwGen_sollecitazioni = xmlFileDatiSwGen.Replace(".xml","_sollecitazioni.dat");
            fileXML_DatiVerificaAsteLegno = Path.Combine(DirTmp, fileXML_DatiVerificaAsteLegno);
            fileXML_DatiImportXLAM = Path.Combine(DirTmp, fileXML_DatiImportXLAM);

            FileDataDrawig = Path.Combine(DirTmp, "data_drawing.dat");
            // Deletes the previous data files now that their paths point into DirTmp, before the
            // folders are rebuilt.
            inizializza_delete_file_dati("");
            



            

                ret = Directory.Exists(Application.StartupPath + @"\tempprj");



                // Unlike the tempprj call, the crea_directory calls for temp, doc and img are not
                // inside a try block, so an error from them leaves this method and reaches the
                // caller.
                ret = Directory.Exists(DirTmp);
                // elimina file nella directory se esistente
                crea_directory(DirTmp, "full");


                ret = Directory.Exists(DirDoc);
                // elimina file nella directory se esistente
                crea_directory(DirDoc, "full");

                ret = Directory.Exists(DirImg);
                // elimina file nella directory se esistente

                crea_directory(DirImg, "full");


            // If the project folder is missing, PrjDirTemp under the startup folder is used in its
            // place.
            if (Directory.Exists(DirPrj) == false)
            {
                DirPrj = Application.StartupPath + @"\PrjDirTemp";
                try
                {
                    ret = Directory.Exists(DirPrj);
                    crea_directory(DirPrj, "full"); // cancello se esiste la directory
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Errore in fase di inzializzazione delle directory di lavoro (cod. A256b):\n" + ex.Message, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

           

                // Only the fallback folder is swept. It keeps .kleg files and FilePrjTemp, and any
                // file that cannot be deleted is skipped silently.
                if (DirPrj == Application.StartupPath + @"\PrjDirTemp" && Directory.Exists(DirPrj))
                {

                    foreach (var file in Directory.GetFiles(DirPrj))
                    {
                        if (File.Exists(file) && file != FilePrjTemp)
                        {
                            try
                            {
                                if (!file.EndsWith(".kleg"))
                                {
                                    File.Delete(file);
                                }
                            }
                            catch
                            {

                            }
                        }
                    }
                }


                // In DirTmp, .kleg files and any file whose name ends in datacip.kap survive the
                // sweep.
                if (Directory.Exists(DirTmp))
                {
                    foreach (var file in Directory.GetFiles(DirTmp))
                    {

                        if (File.Exists(file) && file != FilePrjTemp)
                            try
                            {
                                if (!file.EndsWith(".kleg"))
                                {
                                    if (!file.EndsWith("datacip.kap"))
                                    {
                                        File.Delete(file);
                                    }
                                }
                            }
                            catch
                            {
                            }
                    }

                }

                // In the doc folder every file that is not .kleg is deleted, and each file that
                // fails to delete (for example, one open in another program) gets its own message.
                if (Directory.Exists(DirDoc))
                {
                    foreach (var file in Directory.GetFiles(DirDoc))
                    {
                        try
                        {
                            if (File.Exists(file))
                            {
                                if (!file.EndsWith(".kleg"))
                                {
                                    File.Delete(file);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Imposibile eliminare il file " + file + "\n chiudere il file se in uso. \n " + ex.Message);
                        }
                    }

                }

            
        }

        /// <summary>
        /// Deletes the named data files, then sweeps DirTmp. modo "full" removes every file there;
        /// any other value removes only files whose extension contains "dat". FilePrjTemp and
        /// upd.dat are always kept.
        /// </summary>
        private void inizializza_delete_file_dati(string modo)
        {
            string err = "Impossibile inizializzare correttamente la directory di lavoro:\n impossibile cancellare alcuni files dati presenti";

            string file0 = "";
            // A single try block covers every deletion, so the first failure stops the rest. file0
            // holds the name being handled, so the warning can show which file failed.
            try
            {
                file0 = fileXML_DatiProgetto;
                if (File.Exists(fileXML_DatiProgetto))
                {
                    File.Delete(fileXML_DatiProgetto);
                }

                file0 = fileXML_DatiCalcolo;
                if (File.Exists(file0))
                {
                    File.Delete(file0);
                }

                file0 = xmlFileDatiCDS;
                if (File.Exists(file0))
                {
                    File.Delete(file0);
                }

                file0 = xmlFileDatiSwGen;
                if (File.Exists(file0))
                {
                    File.Delete(file0);
                }

                file0 = xmlFileDatiSwGen_sollecitazioni;
                if (File.Exists(file0))
                {
                    File.Delete(file0);
                }

                file0 = fileXML_DatiVerificaAsteLegno;
                if (File.Exists(file0))
                {
                    File.Delete(file0);
                }

                file0 = fileXML_DatiImportXLAM;
                if (File.Exists(file0))
                {
                    File.Delete(file0);
                }

                file0 = Path.Combine(DirTmp, "ImportData.xml");
                if (File.Exists(file0))
                {
                    File.Delete(file0);
                }
                file0 = Path.Combine(DirTmp, "ImportDatatemp.xml");
                if (File.Exists(file0))
                {
                    File.Delete(file0);
                }

                file0 = Path.Combine(DirTmp, "ImportSwGen_temp.xml");
                if (File.Exists(file0))
                {
                    File.Delete(file0);
                }




                if (Directory.Exists(DirTmp))
                {
                    System.IO.DirectoryInfo di = new DirectoryInfo(DirTmp);
                    foreach (System.IO.FileInfo fil in di.GetFiles())
                    {
                        if (fil.FullName != FilePrjTemp && fil.Name != "upd.dat")
                        {
                            // For example, ".dat" files go in either mode, while ".xml" and
                            // ".kleg" files go only in "full" mode.
                            if (fil.Extension.Contains("dat") || modo == "full")
                            {
                                try
                                {
                                    fil.Delete();
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }

                    foreach (System.IO.DirectoryInfo dirin in di.GetDirectories())
                    {
                        // A folder whose name starts with "nodo-" is removed completely, and
                        // continue skips the recreation step. If the delete fails, the code falls
                        // through and the next block tries again and then recreates the folder.
                        if (dirin.Name.StartsWith("nodo-"))
                        {
                            try
                            {
                                dirin.Delete(true);
                                continue;
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Folders whose names start with tmpdownload are left alone. Every other
                        // subfolder is emptied by deleting it and creating it again under the same
                        // name.
                        if (!dirin.Name.StartsWith("tmpdownload"))
                        {
                            string s = dirin.FullName;
                            try
                            {
                                dirin.Delete(true);
                                System.IO.Directory.CreateDirectory(s);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                }


                }
            catch (Exception)
            {
                MessageBox.Show(err + "\n - " + file0, "inizializzazione dati", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

           
            
        }

        // metodi per undo, redo
        private void UNDO(string mode, object obj)
        {
            clAction action = History.action_get_UNDO();
        }
        private void REDO(string mode, object obj)
        {
            clAction action = History.action_get_REDO();
        }
    }
}
