/*
 * Produces the structure report outputs from the main form: text files of elastic spectrum values
 * for each active limit state, an Excel workbook filled from rows of strings, and the printed
 * reports built through stampa_xml_relazione_struttura_PF. The main print routine splits the
 * pipe-separated item list and counts the stress and output items. It weighs those counts against
 * the number of walls and load combinations to choose between one file and separate input, output
 * and stress runs. When it forces separation it resets StampaSetting_Gen.stampa_file_unico to 0,
 * and that shared setting keeps the new value for later prints. Output folders fall back from the
 * given path to DirSaveRelazioni, then DirPrj, then a folder dialog, and old output files there
 * are deleted before writing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Collections.Generic;

// libreria MigraDoc

namespace ixraVel
{
	/// <summary>
	/// Descrizione di frmMain.
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{

        /// <summary>
        /// Returns four paths indexed like st_lim (SLO, SLD, SLV, SLC). Entries stay null for
        /// inactive limit states, and all four stay null when the folder step returns early.
        /// </summary>
        string[] crea_file_spettri_elastici(string path)
        {
            string path_save = path;
            if (path == "")
            {
                path_save = DirSaveRelazioni;
            }
            string[] files = new string[4];
            // seleziona directory per salvare i file spettri
            if (path_save == "")
            {
                path_save = this.DirPrj;
            }

            // The dialog appears only when the resolved folder is missing, and it starts browsing
            // from Progetto.DirWork.
            if (!Directory.Exists(path_save))
            {
                FolderBrowserDialog Cartella = new FolderBrowserDialog();
                Cartella.SelectedPath = Progetto.DirWork;
                Cartella.ShowNewFolderButton = true;
                Cartella.Description = "seleziona/crea directory per file SI-ERC";
                DialogResult esito = Cartella.ShowDialog();
                // Cancelling returns the array with all entries null, so callers must check each
                // entry before using it.
                if (esito != DialogResult.OK || Cartella.SelectedPath == null)
                    return files;
                path_save = Cartella.SelectedPath;
            }
            if (!Directory.Exists(path_save))              // la directory esiste?
            {
                return files;
            }
            // cancella file presenti
            foreach (string s in Directory.GetFiles(path_save, "spetto_elastico_*.txt"))           // loop lettura
            {
            
                // Delete errors are swallowed so that one locked file does not stop the loop; the
                // files for active states are rewritten below in any case.
                try
                {
                    File.Delete(s);
                }
                catch
                {
                   
                }
            }
            string filev = "";
            string[] st_lim = { "SLO", "SLD", "SLV", "SLC" };
            clSpettro spettro = new clSpettro();
            // This runs once before the loop, on the same parameter object that every Sed call
            // below receives by reference.
            spettro.calcola_punti_spettro(ref Progetto.ParametriCalcolo);
            string dato;
            int j = 0;
            double Te = 0.0;
            // Periods run from 0 in 0.02 s steps while below 4 s, giving about 200 lines per file.
            // Because the steps accumulate floating-point error, each value is rounded to 3
            // decimals for printing.
            double delta = 0.02;
            double Tem = 4;
            double xx;
            double Sed;
            for (j = 0; j < 4; j++)
            {
                // A non-zero flag marks the limit state as active; index j selects both the flag
                // and the name in st_lim.
                if (Progetto.ParametriCalcolo.Stati_limite_attiva[j] != 0)
                {
                    filev = Path.Combine(path_save, "spetto_elastico_" + st_lim[j] + ".txt");
                    files[j] = filev;
                    using (StreamWriter sw = new StreamWriter(filev))
                    {
                        Te = 0.0;
                        while (Te < Tem)
                        {
                            Sed = spettro.Sed(Te, j, true, ref Progetto.ParametriCalcolo);
                            xx = Math.Round(Te, 3);
                            // Each line holds the period and the spectral value separated by a
                            // tab. double.ToString uses the current culture, so the decimal
                            // separator follows the system locale.
                            dato = xx.ToString() + "\t" + Math.Round(Sed, 4).ToString();
                            sw.WriteLine(dato);
                            Te = Te + delta;
                        }
                        sw.Close();
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// Writes each string array as one row of the first worksheet, starting at A1, and saves
        /// the workbook in the xlWorkbookNormal format. It returns true only if the file exists
        /// after saving; any exception yields false.
        /// </summary>
        bool crea_file_excel_dati(string filename, List<string[]> Data)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Application oXL = new Microsoft.Office.Interop.Excel.ApplicationClass();
                object oMissing = System.Reflection.Missing.Value;
                {
                    if (oXL == null)
                    {
                        return false;
                    }
                    Microsoft.Office.Interop.Excel.Workbook oWB;
                    oWB = oXL.Workbooks.Add(oMissing);
                    Microsoft.Office.Interop.Excel.Worksheet oSheet = (Microsoft.Office.Interop.Excel.Worksheet)oWB.Worksheets[1];
                    for (int i = 0; i < Data.Count; i++)
                    {
                        for (int j = 0; j < Data[i].Length; j++)
                        {
                            // Excel cells are 1-based, so Data[0][2] lands in row 1, column 3
                            // (C1).
                            oSheet.Cells[i + 1, j + 1] = Data[i][j];
                        }
                    }
                    oWB.SaveAs(filename,Microsoft.Office.Interop.Excel.XlFileFormat.xlWorkbookNormal,oMissing,oMissing,
                        oMissing,oMissing,Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive, oMissing, oMissing, oMissing, oMissing, oMissing);
                    oWB.Close(true, oMissing, oMissing);
                    oXL.Quit();
                    // The COM references are released after Quit, from sheet to workbook to
                    // application.
                    releaseObject(oSheet);
                    releaseObject(oWB);
                    releaseObject(oXL);
                    // Success is judged by the file being on disk, not by the SaveAs call itself.
                    if (File.Exists(filename))
                    {
                        return true;
                    }
                }
            }
            catch 
            {
            }
            return false;

        }
        /// <summary>
        /// stampa xml tabulato dei risultati di calcolo 
        /// </summary>
        /// <returns></returns>
        void stampa_xml_relazione_struttura(string voci)
        {
            // Estimates the size of the stress tables, for example 50 combinations × 30 walls =
            // 1500, which exceeds 1000 and forces separate files below.
            int numero_soll_soll = struttura_platformframe.Combinazioni_Carico.Count * struttura_platformframe.Pareti.Count;
            int count_soll = 0;
            int count_output = 0;
            // count_soll ends between 0 and 3: one for each stress item requested, and 3 when
            // "all" is given.
            if (voci == "all" || voci.Contains("soll_sollxcond")) count_soll++;
            if (voci == "all" || voci.Contains("soll_sollxcomb")) count_soll++;
            if (voci == "all" || voci.Contains("soll_scarichi_fond")) count_soll++;
            
            // Doubled separators are collapsed before splitting. A leading or trailing '|' still
            // yields empty entries, which are counted in count.
            String s1 = voci.Replace("||", "|");
            String[] array = s1.Split(new Char[] { '|' });
            int count = array.Length;
            
            int i;
            for (i = 0; i < count; i++)  //loop tutte le voci
            {
                // count_output counts the entries whose prefix is output_ or ver_.
                if(array[i].StartsWith("output_") || array[i].StartsWith("ver_")) count_output++;
            }
          
            bool sintesi = false;
            // sintesi is set when both the extended and the summary wall checks are requested.
            if (voci == "all" || (voci.Contains("ver_pareti_estese") && voci.Contains("ver_pareti_sintesi")))
                sintesi = true;
            

            // Under "all", the item count is forced to 999 so that the >15 threshold below is
            // always met.
            if (voci == "all") count = 999;

            // separa starts from the user's choice, where 1 means a single file. For example, 300
            // wall-combination pairs with 20 items set it to 0. Structure type 2 sets it back to 1
            // whatever the sizes.
            int separa = StampaSetting_Gen.stampa_file_unico;
            if (numero_soll_soll > 250 && count > 15) separa = 0;
            if (numero_soll_soll > 1000) separa = 0;
            if (struttura_platformframe.tipo == 2) separa = 1;  // xlam solo stampa unificata

            // The user is warned, and the shared setting is switched to separate files, only when
            // stress items are requested.
            if (separa == 0 && StampaSetting_Gen.stampa_file_unico == 1 && count_soll > 0)
            {
                string st = "Attenzione! Numero di pareti e di combinazioni di calcolo eccessivi per la stampa ";
                st += "su un unico file.\n\nLe stampa verranno automaticamente suddivise per sezioni (input, output, sollecitazioni).";
                MessageBox.Show(st, "stampe tabulati", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                StampaSetting_Gen.stampa_file_unico = 0;
            }
            // Without stress items, the single-file setting is dropped only when both extended and
            // summary checks make up part of several output items; otherwise it stays even when
            // separa is 0.
            if (separa == 0 && StampaSetting_Gen.stampa_file_unico == 1 && count_soll == 0 && count_output > 1)
            {
                if (sintesi)
                {
                    string st = "Attenzione! Numero di pareti eccessivi per la stampa ";
                    st += "su un unico file delle verifiche estese e di sintesi.\n\nStampare separatamente le verifiche estese.";
                    MessageBox.Show(st, "stampe tabulati", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    StampaSetting_Gen.stampa_file_unico = 0;
                }
            }
            // cancella eventuali file di stampa precedenti
            if (Directory.Exists(DirSaveRelazioni))           // la directory esiste?
            {

                
                // Only .rtf files whose path contains the report prefix are deleted, and failures
                // are ignored.
                foreach (string s in Directory.GetFiles(DirSaveRelazioni))           // loop lettura
                {
                    try
                    {
                        if (s.Contains("Stampa_relazione_struttura_") && s.EndsWith(".rtf"))
                            File.Delete(s);
                    }
                    catch
                    {
                    }
                }
                
            }
            
            // Which groups are printed comes from StampaSetting_Gen.stampaPF_voci, while each
            // group's items are taken from voci.
            if (StampaSetting_Gen.stampa_file_unico == 0)
            {
                if (StampaSetting_Gen.voci_check_in_out_soll(StampaSetting_Gen.stampaPF_voci, "input"))
                {
                    // The shared xStampa document is emptied only before the input group. The
                    // output and stress runs start from whatever the previous run left there.
                    struttura_platformframe.xStampa.InnerXml = "";
                    
                    // INPUT -----------------------------
                    string voci_input = "";
                    voci_input = StampaSetting_Gen.get_voci_x_gruppo_new(voci, "input");
                    stampa_xml_relazione_struttura_PF(voci_input, "input");
                }
                if (StampaSetting_Gen.voci_check_in_out_soll(StampaSetting_Gen.stampaPF_voci, "output"))
                {
                    // OUTPUT ------------------------------
                    string voci_output = StampaSetting_Gen.get_voci_x_gruppo_new(voci, "output");
                    stampa_xml_relazione_struttura_PF(voci_output, "output");
                }
                if (StampaSetting_Gen.voci_check_in_out_soll(StampaSetting_Gen.stampaPF_voci, "soll"))
                {
                    // SOLLECITAZIONI ------------------------------
                    string voci_soll = StampaSetting_Gen.get_voci_x_gruppo_new(voci, "sollecitazioni");
                    // The check uses the group key "soll", but both the filter and the print call
                    // use "sollecitazioni".
                    stampa_xml_relazione_struttura_PF(voci_soll, "sollecitazioni");
                }
                
                
            }
            else  // stampa in un file
            {
                struttura_platformframe.xStampa.InnerXml = "";
                // The single-file path empties xStampa, then passes the whole item list with an
                // empty group name.
                stampa_xml_relazione_struttura_PF(voci , "");
            }
        }
        /// <summary>
        /// stampa xml tabulato dei risultati di calcolo 
        /// </summary>
        /// <returns></returns>
        int stampa_xml_relazione_struttura_giudiziomotivato(string param)
        {
            // Works on a local XmlDocument, leaving the structure's shared xStampa untouched.
            XmlDocument xStampa;
            xStampa = new XmlDocument();
            XmlNode radice = xStampa.CreateElement("Root");
            xStampa.AppendChild(radice);
            // ++++++++++++++++++++ STAMPA OUTPUT
            // stampa struttura
            XmlNode nodo_padre = xStampa.CreateElement("Stampa");
            // stampe giudizio motivato + appendice
            clFunctionStampa.stampa_xml_relazione_struttura_GiudizioMotivato(ref struttura_platformframe, false, ref Progetto,ref nodo_padre,"","","","");
            stampa_report_RTF("no-header",nodo_padre);
            


            // Returns 1 in every case.
            return 1;

        }
        /// <summary>
        /// stampa xml tabulato di open genio.
        /// </summary>
        /// <returns></returns>
        int stampa_xml_relazione_struttura_opengenio(string voci, string extens_filename)
        {
            string m = "";
            // Structure type 2 is refused with a message and returns 0.
            if (struttura_platformframe.tipo == 2)
            {
                m = "Stampe tabulati OpenGenio non disponibili per calcolo connessioni pareti XLam";
                MessageBox.Show(m, "stampe OpenGenio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return 0;
            }

            string path_save=DirSaveRelazioni;
            if (path_save == "")
            {
                path_save = DirPrj;
            }

            if (!Directory.Exists(path_save))
            {
                FolderBrowserDialog Cartella = new FolderBrowserDialog();
                Cartella.SelectedPath = Progetto.DirWork;
                Cartella.ShowNewFolderButton = true;
                Cartella.Description = "seleziona/crea directory per file OpenGenio";
                DialogResult esito = Cartella.ShowDialog();
                if (esito != DialogResult.OK || Cartella.SelectedPath == null)
                    return 0;
                path_save = Cartella.SelectedPath;
            }
            try
            {
                // Output goes into an OpenGenio subfolder. Creation errors are ignored, and the
                // existence check that follows decides whether to go on.
                path_save = Path.Combine(path_save, "OpenGenio");
                System.IO.Directory.CreateDirectory(path_save);
            }
            catch
            {
            }
            if (!Directory.Exists(path_save))              // la directory non esiste
            {
                return 0;
            }
            // cancella file presenti
            foreach (string s in Directory.GetFiles(path_save))           // loop lettura
            {

                // Every file in the subfolder is deleted, not only earlier OpenGenio output.
                try
                {
                    File.Delete(s);
                }
                catch
                {

                }
            }
            // Only the first element of each pair is used here: it is the item key passed with the
            // group "opengenio". The second element, the label, is not read.
            List<string[]> list_stampa = new List<string[]>();
            list_stampa.Add(new string[] { "config_deformate", "Config_Deformate" });
            list_stampa.Add(new string[] { "modelli_calcolo", "Modelli a base dei calcoli" });
            list_stampa.Add(new string[] { "sollecitazioni", "Sollecitazioni" });
            list_stampa.Add(new string[] { "spettro", "Spettro" });
            foreach (string[] s in list_stampa)
            {
                stampa_xml_relazione_struttura_PF(s[0], "opengenio");
            }
            // Returns 1 once all four items have been passed, whatever each print produced.
            return 1;


        }


    

	}
}
