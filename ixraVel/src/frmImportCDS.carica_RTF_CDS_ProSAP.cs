/*
 * Loads structural calculation reports into the import form and provides small helpers for
 * building XML tables and updating the status bar. carica_RTF_CDS picks the stored path for a
 * report kind, asks for a file with the open dialog when that path does not exist, then calls the
 * matching loader under a wait cursor with status messages. carica_dati_ProSAP always asks for the
 * file, records it on the project, switches the project's import type to 1 and then calls the
 * ProSAP loader.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ixraVel.Properties;

namespace ixraVel
{
	public partial class frmImportCDS : System.Windows.Forms.Form
	{
        /// <summary>
        /// Appends one tr element to the given table node, with one td per array entry holding the
        /// trimmed text; for example {" a ","b"} gives
        /// &lt;tr&gt;&lt;td&gt;a&lt;/td&gt;&lt;td&gt;b&lt;/td&gt;&lt;/tr&gt;, and an empty array
        /// gives an empty row.
        /// </summary>
        void xTabella_add_row(XmlNode xTabella, ref XmlDocument xDoc, string[] Arrline)
        {
            XmlNode xriga = xDoc.CreateElement("tr");
            xTabella.AppendChild(xriga);
            XmlNode xcella;
            for (int i = 0; i < Arrline.Length; i++)
            {
                xcella = xDoc.CreateElement("td");
                xriga.AppendChild(xcella);
                xcella.InnerText = Arrline[i].Trim();
            }
        }
        /// <summary>
        /// Only the upper bound is checked: a value above Maximum is ignored, so the bar keeps its
        /// previous value.
        /// </summary>
        void progressbar_update(int value)
        {
            if (progressbar.Maximum >= value)
            {
                progressbar.Value = value;
            }
        }
        void statuslabel_update(string text)
        {
            statuslabel.Text = text;
        }
        /// <summary>
        /// Joins the trimmed entries with no separator, so {" 1 ","2 "} gives "12" and an empty
        /// array gives "".
        /// </summary>
        private string func_Array_to_string(string[] Arr)
        {
            string sReturn = "";
            for (int i = 0; i < Arr.Length; i++)
            {
                sReturn += Arr[i].Trim();
            }
            return sReturn;
        }
        /// <summary>
        /// The only effect of this handler is to hide the reload menu item.
        /// </summary>
        private void apriFileStampaCDSToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ricaricaDatiCDSToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// tipofile selects both the stored path and the loader to run.
        /// </summary>
        void carica_RTF_CDS(string tipofile)
        {
            string filename = "";
            // An unknown kind leaves the path empty; File.Exists returns false for an empty path,
            // so the dialog is shown.
            switch (tipofile)
            {
                case "input":
                    filename = fileRTFInput;
                    break;
                case "input_spaziale":
                    filename = frmMain.Progetto.CDS_Stampe_Input_spaziale;
                    break;
                case "output":
                    filename = fileRTFOutput;
                    break;
                case "servizio":
                    filename = fileRTFServizio;
                    break;
                // For servizioPDF and for unknown kinds, no branch below stores the chosen file or
                // calls a loader.
                case "servizioPDF":
                    filename = filePDFServizio;
                    break;
                case "xlam":
                    filename = fileRTFVerXlam;
                    break;
                default:
                    filename = "";
                    break;
            }
            // The dialog opens with the missing path filled in. If it is cancelled, FileName keeps
            // that path, so the matching check below shows the message and returns before anything
            // is loaded. A valid choice is stored back into the same field, so the next call skips
            // the dialog.
            if (!File.Exists(filename))
            {
                this.openFileDialog1.Filter = "RTF(*.rtf)|*.rtf";
                this.openFileDialog1.InitialDirectory = this.DirPrjCDS;
                this.openFileDialog1.FileName = filename;
                this.openFileDialog1.ShowDialog();
                if (tipofile == "input_spaziale")
                {
                    frmMain.Progetto.CDS_Stampe_Input_spaziale = this.openFileDialog1.FileName;
                    if (!File.Exists(frmMain.Progetto.CDS_Stampe_Input_spaziale))
                    {
                        System.Windows.Forms.MessageBox.Show("File RTF " + frmMain.Progetto.CDS_Stampe_Input_spaziale + " inesistente!");
                        return;
                    }
                }
                if (tipofile == "input")
                {
                    this.fileRTFInput = this.openFileDialog1.FileName;
                    if (!File.Exists(this.fileRTFInput))
                    {
                        System.Windows.Forms.MessageBox.Show("File RTF " + this.fileRTFInput + " inesistente!");
                        return;
                    }
                }
                if (tipofile == "output")
                {
                    this.fileRTFOutput = this.openFileDialog1.FileName;
                    if (!File.Exists(this.fileRTFOutput))
                    {
                        System.Windows.Forms.MessageBox.Show("File RTF " + this.fileRTFOutput + " inesistente!");
                        return;
                    }
                }
                if (tipofile == "servizio")
                {
                    this.fileRTFServizio = this.openFileDialog1.FileName;
                    if (!File.Exists(this.fileRTFServizio))
                    {
                        System.Windows.Forms.MessageBox.Show("File RTF " + this.fileRTFServizio + " inesistente!");
                        return;
                    }
                }
                if (tipofile == "xlam")
                {
                    this.fileRTFVerXlam = this.openFileDialog1.FileName;
                    if (!File.Exists(this.fileRTFVerXlam))
                    {
                        System.Windows.Forms.MessageBox.Show("File RTF " + this.fileRTFVerXlam + " inesistente!");
                        return;
                    }
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // For input, the combination duration check runs only after the input data has been
            // loaded.
            if (tipofile == "input")
            {
                statuslabel.Text = "lettura dati di input in corso...";
                file_carica_dati_CDS_input("");
                verifica_durata_combinazioni_CDS();
                statuslabel.Text = "lettura dati di input terminata";
            }
            if (tipofile == "output")
            {
                statuslabel.Text = "lettura dati di output in corso...";
                file_carica_dati_CDS_output();
                statuslabel.Text = "lettura dati di output terminata";
            }
            if (tipofile == "servizio")
            {
                statuslabel.Text = "lettura carichi travi in corso...";
                file_carica_dati_CDS();
                statuslabel.Text = "lettura carichi travi terminata";
            }
            if (tipofile == "xlam")
            {
                statuslabel.Text = "lettura carichi pareti xlam in corso...";
                file_carica_dati_CDS_Soll_Xlam();
                statuslabel.Text = "lettura carichi pareti xlam terminata";
            }
            if (tipofile == "input_spaziale")
            {
                statuslabel.Text = "lettura dati di input spaziale in corso...";
                // Spatial input uses the same loader as plain input with the "spaziale" argument,
                // and it does not run the duration check.
                file_carica_dati_CDS_input("spaziale");
                statuslabel.Text = "lettura dati di input spaziale terminata";
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;

            // The form's Tag must be set, because ToString is called on it. The load case,
            // combination and reaction menu items are shown unless the form was opened for an xlam
            // import.
            if (!this.Tag.ToString().StartsWith("import_xlam"))
            {
                this.condizioniDiCaricoToolStripMenuItem.Visible = true;
                this.combinazioniDiCaricoToolStripMenuItem.Visible = true;
                this.reazVincolareToolStripMenuItem.Visible = true;
            }
        }
        /// <summary>
        /// The open dialog is always shown. Its title comes from the project's list of import
        /// types, indexed by the current type, which is read before the type is set to 1 below.
        /// </summary>
        void carica_dati_ProSAP(string filename, string modo)
        {
            string Filtro = "file RTF (*.rtf)|*.rtf;";
            openFileDialog1.Filter = Filtro;
            openFileDialog1.DefaultExt = "*.rtf";
            openFileDialog1.FileName = "";
            openFileDialog1.Title = "apri relazione calcolo " + frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo];
            // The remembered folder is used only if it still exists; it is updated to the chosen
            // file's folder after each successful choice.
            if (Dir_default != "" && Directory.Exists(Dir_default))
            {
                openFileDialog1.InitialDirectory = Dir_default;
            }
            openFileDialog1.ShowDialog();
            if (File.Exists(openFileDialog1.FileName))
            {
                if (modo == "sollecitazioni")
                {
                    this.fileSwGen_Sollecitazioni = this.openFileDialog1.FileName;
                }
                else
                {
                    this.fileSwGen = this.openFileDialog1.FileName;
                }
                // In sollecitazioni mode this value is overwritten straight away, so in either
                // mode the project records the file just chosen.
                frmMain.Progetto.stampe_import_file = this.fileSwGen;
                if (modo == "sollecitazioni")
                {
                    frmMain.Progetto.stampe_import_file = this.fileSwGen_Sollecitazioni;
                }
                // crea_xmlDatiCDS runs only when the project switches to type 1 from another type.
                // Setting the type afterwards means repeated ProSAP loads skip it.
                if (frmMain.Progetto.stampe_import_tipo != 1)
                {
                    crea_xmlDatiCDS();
                }
                frmMain.Progetto.stampe_import_tipo = 1;
                FileInfo finfo = new FileInfo(openFileDialog1.FileName);
                Dir_default = finfo.DirectoryName;
                // The loader runs last, after the file, the folder and the import type have been
                // stored.
                this.file_carica_dati_ProSAP(modo);
            }
        }
    }
}
