/*
 * Imports SAP 2000 analysis results from Excel workbooks or CSV exports into a temporary XML file
 * that the form works from. The xlsx helper clears ROOT of that temporary file, recreates empty
 * container elements, reads the wanted worksheets through the ACE OLE DB provider into a DataSet,
 * and appends the DataSet's XML under ROOT. The main method has two modes. In xlsx mode it writes
 * each wanted worksheet to a CSV file in dirTmp and passes each file to
 * file_carica_dati_SAP_2000_csv; in csv mode it passes every file chosen in openFileDialog1
 * straight to that parser. Both modes then reload fileXmlSwGen_temp, derive duration and seismic
 * attributes for every combination from the conditions it references, save the file and refresh
 * the form. The xlsx mode also maps member section names to section numbers before saving.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {

        #region SAP2000 excel
        /// <summary>
        /// Returns a list of messages for the caller and empties it only on a missing input file.
        /// An empty list means either success or an early exit because fileSwGen does not exist, so
        /// the caller cannot tell the two apart. The temporary XML at fileXmlSwGen_temp is
        /// rewritten in place: ROOT is cleared, the SAP container elements are recreated empty, and
        /// the workbook tables are appended under ROOT.
        /// </summary>
        private List<string> file_carica_dati_SAP_2000_xlsx(string filexlsx, string modo )
        {
            List<string> l = new List<string>();
            Random rnd = new Random();
            XmlDocument doc = new XmlDocument();
            statusStrip1.Visible = true;
            // With no general data file there is nothing to attach the import to, so the method
            // returns with no message.
            if (!File.Exists(fileSwGen))
            {
                return l;
            }
            string fileTempXMLCombinazioni = fileXmlSwGen_temp;
            // crea_xmlDatiCDS is expected to create the temporary XML. The existence check is
            // repeated afterwards because that call may still leave no file, and doc.Load below
            // needs one.
            if (!File.Exists(fileTempXMLCombinazioni))
                crea_xmlDatiCDS();
            if (!File.Exists(fileTempXMLCombinazioni))
            {
                l.Add("Impossibile creare il file di dati SAP 2000 ");
                return l;
            }
            doc.Load(fileTempXMLCombinazioni);
            // All the SAP containers below are looked up and created relative to this ROOT
            // element, and the workbook tables are appended to it at the end.
            XmlNode rootnode = doc.SelectSingleNode("ROOT");
            if (rootnode == null)
            {
                rootnode = doc.CreateElement("ROOT");
                doc.AppendChild(rootnode);
            }
            ((XmlElement)rootnode).SetAttribute("sw", "sap2000");
                    int k = 0;
            // Resets the form-level load data (reaction maxima, load conditions, combination
            // coefficients) before the new import fills it. The reaction array has 8 rows by 3
            // columns.
            Reazioni_Vincolari_Max = new string[8, 3]; 
            Reazione_Vincolare_Max = new clCarico();
            clCarico c = new clCarico();
            Cursor = Cursors.Default;
            CombinazioniCarichi.Clear();
            CondizioniCarico = new List<clCarico>();
            ListCoeffCombinazioni = new List<clCombinazioneCarico>();
                    
            bool b_input = modo == "input";
                /* in caso di comb solo input*/
                
                /* cancella il contenuto del file xml temp */
                for (int kn = rootnode.ChildNodes.Count - 1; kn >= 0; kn--)
                    rootnode.RemoveChild(rootnode.ChildNodes[kn]);
                

                /* cancella parti esistenti */

                XmlNode newNode = rootnode.SelectSingleNode("ARCHIVIO_MATERIALI");

                if (newNode != null) // esiste !
                {
                    newNode.ParentNode.RemoveChild(newNode); // cancella
                }
                newNode = rootnode.SelectSingleNode("ARCHIVIO_SEZIONI");

                if (newNode != null) // esiste !
                {
                    newNode.ParentNode.RemoveChild(newNode); // cancella
                }

                newNode = rootnode.SelectSingleNode("NODI3D");
                if (newNode != null) // esiste !
                {
                    newNode.ParentNode.RemoveChild(newNode); // cancella
                }
                newNode = rootnode.SelectSingleNode("ASTE");
                if (newNode != null) // esiste !
                {
                    newNode.ParentNode.RemoveChild(newNode); // cancella
                }
                newNode = rootnode.SelectSingleNode(xCombinazioni_name);
                    if (newNode != null) // esiste !
                    {
                        newNode.ParentNode.RemoveChild(newNode); // cancella
                    }
                    newNode = rootnode.SelectSingleNode(xCondizioni_name);
                    if (newNode != null) // esiste !
                    {
                        newNode.ParentNode.RemoveChild(newNode); // cancella
                    }
                    newNode = rootnode.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                    if (newNode != null) // esiste !
                    {
                        newNode.ParentNode.RemoveChild(newNode); // cancella
                    }
                    newNode = rootnode.SelectSingleNode("COMBINAZIONI");
                    if (newNode != null) // esiste !
                    {
                        newNode.ParentNode.RemoveChild(newNode); // cancella
                    }
                newNode = rootnode.SelectSingleNode("TABULATI_ASTE");
                if (newNode != null) // esiste !
                {
                    newNode.ParentNode.RemoveChild(newNode); // cancella
                }
            foreach (XmlNode cn in rootnode.SelectNodes("TABULATI_ASTE"))
                cn.ParentNode.RemoveChild(cn);
            foreach (XmlNode cn in rootnode.SelectNodes("COMBINAZIONI"))
                    cn.ParentNode.RemoveChild(cn);


            #region gestione nodi3d

            // Recreates each SAP container as an empty element under ROOT. This gives the later
            // post-processing (ASTE, ARCHIVIO_SEZIONI, the combination and condition elements)
            // fixed places to look.
            newNode = rootnode.SelectSingleNode("NODI3D");
            if (newNode == null) // non esiste: crea
            {
                newNode = doc.CreateElement("NODI3D");
                rootnode.AppendChild(newNode);
            }
            #endregion
            /* crea le aste sap2000 */
            #region gestione aste
            XmlNode nodeSap_aste= rootnode.SelectSingleNode("ASTE");
            if (nodeSap_aste == null) // non esiste: crea
            {
                nodeSap_aste = doc.CreateElement("ASTE");
                rootnode.AppendChild(nodeSap_aste);
            }
            #endregion

            
            
            /* archivio sezioni */
            #region gestione_sezioni
            XmlNode nodeSap_sezioni = rootnode.SelectSingleNode("ARCHIVIO_SEZIONI");
            if (nodeSap_sezioni == null) // non esiste: crea
            {
                nodeSap_sezioni = doc.CreateElement("ARCHIVIO_SEZIONI");
                rootnode.AppendChild(nodeSap_sezioni);
            }
            #endregion

            /* archivio materiali */
            #region gestione_materiali
            XmlNode nodeSap_materiali = rootnode.SelectSingleNode("ARCHIVIO_MATERIALI");
            if (nodeSap_materiali == null) // non esiste: crea
            {
                nodeSap_materiali = doc.CreateElement("ARCHIVIO_MATERIALI");
                rootnode.AppendChild(nodeSap_materiali);
            }
            #endregion
    

            // combinazioni secondo i libri sap
            #region gestione combinazioni da tabella .xlsx
            XmlNode nodeCombinazioni = rootnode.SelectSingleNode(xCondizioni_name);
            if (nodeCombinazioni == null)
            {
                nodeCombinazioni = doc.CreateElement(xCondizioni_name);
                rootnode.AppendChild(nodeCombinazioni);
            }
            XmlNode nodeCondizioni = rootnode.SelectSingleNode(xCombinazioni_name);
            if (nodeCondizioni == null)
            {
                nodeCondizioni = doc.CreateElement(xCombinazioni_name);
                rootnode.AppendChild(nodeCondizioni);
            }
            XmlNode nodeSap_CaratteristicheCombinate = rootnode.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (nodeSap_CaratteristicheCombinate == null) 
            {
                nodeSap_CaratteristicheCombinate = doc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                rootnode.AppendChild(nodeSap_CaratteristicheCombinate);
            }
            XmlNode nodeSap_CaratteristicheCombinate_aste = nodeSap_CaratteristicheCombinate.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
            if (nodeSap_CaratteristicheCombinate_aste == null) 
            {
                nodeSap_CaratteristicheCombinate_aste = doc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                nodeSap_CaratteristicheCombinate.AppendChild(nodeSap_CaratteristicheCombinate_aste);
            }
            #endregion

            #region ESTRAE I DATI DA EXCEL

                string fileRTF = filexlsx;


                // Checked only after ROOT has been cleared, so a missing workbook still leaves the
                // temporary XML in memory with just the empty containers. Nothing is saved on this
                // path.
                if (!File.Exists(fileRTF))
                {
                    l.Add("Impossibile leggere il file di dati SAP 2000");
                    return l;
                }

            /* estrae tabelle da excel */
            #region estrae elenco fogli excel

            string name;

            // Only the second assignment takes effect. With ACE OLE DB 12.0 and HDR=YES, the first
            // row of every sheet becomes the column names and is not counted as a data row.
            string connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filexlsx + "; Jet OLEDB:Engine Type = 5; Extended Properties =\"Excel 8.0;\"";
            connString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filexlsx + ";Extended Properties=\"Excel 12.0;HDR=YES\";";

            DataSet ds = new DataSet();
            string elenco_fogli = "";
            elenco_fogli += "combination definition|";
            elenco_fogli += "Element Forces - Frames|";
            elenco_fogli += "Frame Section Assignments|";
            elenco_fogli += "Frame Section Properties 01 - General|";
            elenco_fogli += "Load Case Definitions|";
            elenco_fogli += "Objects And Elements - Frames|";
            // Sheet names are joined with "|" into one string. The test below is a substring
            // search, so a sheet whose cleaned, lowercased name appears anywhere in this string is
            // kept. For example, "frames" would also match.
            elenco_fogli += "Objects And Elements - Joints|";
            // Names are lowercased for a case-insensitive substring match against TABLE_NAME. The
            // provider's "$" suffix and quotes are removed from TABLE_NAME first.
            elenco_fogli = elenco_fogli.ToLower();

            /* estrae il contenuto delle singole tabelle */

            using (OleDbConnection conn = new OleDbConnection(connString))
            {
                using (OleDbCommand comm = new OleDbCommand())
                {
                    using (OleDbDataAdapter da = new OleDbDataAdapter())
                    {
                        comm.Connection = conn;
                        conn.Open();
                        // Get List of Sheets (Tab Names)
                        DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                        // The schema table lists one row per worksheet (and named range). Each one
                        // is read in full with SELECT * before its name is even checked.
                        for (k = 0; k < dt.Rows.Count; k++)
                        {
                            name = dt.Rows[k]["TABLE_NAME"].ToString();
                            DataTable tb = new DataTable(name);
                            comm.Connection = conn;
                            comm.CommandText = "SELECT * FROM [" + name + "]";
                            da.SelectCommand = comm;
                            da.Fill(tb);
                            // Provider names look like 'Load Case Definitions$'. Removing "$" and
                            // the quotes gives "Load Case Definitions", which lowercases to a name
                            // found in elenco_fogli.
                            name = name.Replace("$", "");
                            name = name.Replace("'", "");
                            tb.TableName = name;
                            // Sheets with fewer than 4 data rows (header excluded) are skipped
                            // whatever their name.
                            if (tb.Rows.Count < 4)
                                continue;
                            string name_tab = name.ToLower();
                            if (elenco_fogli.Contains(name_tab))
                            { // verifica se vale 1

                                ds.Tables.Add(tb);
                                
                            } // fine se il foglio è richiesto in elenco_fogli
                        } // fine ciclo for dati ds
                    } // fine using DataAdapter
                } // fine using OleDbCommand
            } // fine using OleDbConnection


            // scrittura schema xml
            ds.WriteXmlSchema(fileTempXMLCombinazioni);
            /* scrittura tabelle --- */

            using (StreamReader sr = new StreamReader(fileRTF))
            {
                // Opening the reader throws if the workbook can no longer be opened for reading.
                // Nothing is read from it.
                sr.Close();
                sr.Dispose();
            }
            // The tables are added under ROOT and the document is saved to the same path as the schema above.
            XmlDocument dsDoc = new XmlDocument();
            // A new DataSet serialises under its default root element. Each kept table becomes one
            // child element per row, and the whole tree is imported into doc so it can be attached
            // to ROOT.
            dsDoc.LoadXml(ds.GetXml());
            rootnode.AppendChild(doc.ImportNode(dsDoc.DocumentElement, true));
            doc.Save(fileTempXMLCombinazioni);
            return l;
            #endregion
            #endregion
                    
        }
       #endregion SAP2000 excel



        /// <summary>
        /// carica i dati di sollecitazione da file di output di SAP 2000
        /// ref = xml
        /// </summary>
        private void file_carica_dati_SAP_2000(String modo)
        {


            #region excel SAP

            // In xlsx mode a single workbook, openFileDialog1.FileName, is read. Its wanted sheets
            // go through intermediate CSV files so they reach the same parser used in csv mode.
            if (modo == "xlsx")
            {

                // loop su tutti i file di SAP 2000

                tsb_stop.Visible = false;
                // tsb_stop.Tag is the stop flag checked between files. It is reset to "oK" here
                // and again before every file.
                tsb_stop.Tag = "oK";
                int i = 1;
                int totFILES = openFileDialog1.FileNames.Count();
                statuslabel_update("Lettura dati sollecitazione SAP 2000");
                statuslabel.Visible = true;

                if (File.Exists(fileXmlSwGen))
                {
                    try
                    {
                        // The previous import is copied over the temporary file, overwriting it,
                        // so the parsing below starts from the earlier data. If the copy fails,
                        // the user is told and the import still continues on whatever temporary
                        // file exists.
                        File.Copy(fileXmlSwGen, fileXmlSwGen_temp, true);

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile aprire il file dei dati importati precedentemente: \n" + ex.Message);

                    }



                }

                List<string> lErr3 = new List<string>();
                // fileRTF is a form field. Here it is set to the single chosen workbook and is
                // later shown in csv-mode messages.
                fileRTF = openFileDialog1.FileName;
                if (openFileDialog1.FileName == null)
                    return;

                if (!File.Exists(fileRTF))
                    return;

                List<string> elenco_fogli_output_file = new List<string>();
                string connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileRTF + "; Jet OLEDB:Engine Type = 5; Extended Properties =\"Excel 8.0;\"";
                // Only this assignment takes effect. IMEX=1 makes the provider read mixed-type
                // columns as text, so numeric and text cells in one column both reach the CSV as
                // strings.
                connString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileRTF + ";Extended Properties=\"Excel 12.0;HDR=YES;IMEX=1\";";

                DataSet ds = new DataSet();

                string elenco_fogli = "";
                elenco_fogli += "combination definitions|";
                elenco_fogli += "Element Forces - Frames|";
                elenco_fogli += "Frame Section Assignments|";
                elenco_fogli += "Frame Section Properties 01 - General|";
                elenco_fogli += "Load Case Definitions|";
                elenco_fogli += "Objects And Elements - Frames|";
                elenco_fogli += "Objects And Elements - Joints|";
                // Unlike the xlsx helper, this list also accepts the compact sheet name
                // "frameprops01-general".
                elenco_fogli += "frameprops01-general|";

                // Both the list and each sheet name have spaces removed before comparing. For
                // example, "Frame Section Properties 01 - General" becomes
                // "framesectionproperties01-general" on both sides.
                string elenco_fogli_lower = elenco_fogli.ToLower().Replace(" ", "");
                string temp_csv = "";


                /* estrae il contenuto delle singole tabelle in csv */

                using (OleDbConnection conn = new OleDbConnection(connString))
                {
                    using (OleDbCommand comm = new OleDbCommand())
                    {
                        using (OleDbDataAdapter da = new OleDbDataAdapter())
                        {
                            comm.Connection = conn;
                            conn.Open();
                            // Get List of Sheets (Tab Names)
                            DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                            for (int k = 0; k < dt.Rows.Count; k++)
                            {
                                string name = dt.Rows[k]["TABLE_NAME"].ToString();
                                DataTable tb = new DataTable(name);
                                comm.Connection = conn;
                                comm.CommandText = "SELECT * FROM [" + name + "]";
                                da.SelectCommand = comm;
                                da.Fill(tb);
                                name = name.Replace("$", "");
                                name = name.Replace("'", "");
                                tb.TableName = name;
                                // As in the helper, sheets with fewer than 4 data rows are ignored
                                // even when their name matches.
                                if (tb.Rows.Count < 4)
                                    continue;
                                string name_tab = name.ToLower().Replace(" ", "");
                                if (elenco_fogli_lower.Contains(name_tab))
                                { // verifica se vale 1

                                    ds.Tables.Add(tb);
                                    // CSV name example: "Element Forces - Frames" becomes
                                    // "Element_Forces_-_Frames". Removing "-" gives
                                    // "Element_Forces__Frames", and collapsing "__" gives
                                    // "Element_Forces_Frames.csv" in dirTmp.
                                    temp_csv = name.Replace(" ", "_").Replace("-", "");
                                    temp_csv = temp_csv.Replace("__", "_");
                                    temp_csv = Path.Combine(dirTmp, temp_csv + ".csv");
                                    elenco_fogli_output_file.Add(temp_csv);
                                    // cancella il file temporaneo
                                    if (File.Exists(temp_csv))
                                    {
                                        // Opening and closing a reader throws if the old CSV is
                                        // still locked. The delete itself is wrapped so that a
                                        // failure is ignored.
                                        using (StreamReader sr = new StreamReader(temp_csv))
                                        {
                                            sr.Close();
                                            sr.Dispose();
                                        }
                                        try
                                        {
                                            // The writer below opens in append mode, so a leftover
                                            // file that could not be deleted would keep its old
                                            // rows ahead of the new ones.
                                            File.Delete(temp_csv);

                                        }
                                        catch
                                        {

                                        }
                                    }
                                    /* crea un file csv */
                                    using (StreamWriter ds3 = new StreamWriter(temp_csv, true))
                                    {
                                        // The first CSV line is "TABLE: " plus the cleaned sheet
                                        // name. The column headers are not written, because
                                        // HDR=YES consumed them.
                                        string temp = "TABLE: " + name;
                                        ds3.WriteLine(temp);
                                        temp = "";
                                        // data
                                        for (int ii = 0; ii < tb.Rows.Count; ii++)
                                        {
                                            temp = "";
                                            // Every cell is followed by ";", so each data line
                                            // ends with a trailing separator. A row of four cells
                                            // gives "a;b;c;d;".
                                            for (int kk = 0; kk < tb.Columns.Count; kk++)
                                            {
                                                string t = tb.Rows[ii][kk].ToString();
                                                temp += t + ";";
                                            }
                                            // temp is empty only when the table has no columns.
                                            // Otherwise every row, including rows of empty cells,
                                            // is written.
                                            if (temp != "")
                                                ds3.WriteLine(temp);
                                        }
                                        ds3.Close();
                                        ds3.Dispose();
                                    }
                                } // fine se il foglio è richiesto in elenco_fogli
                            } // fine ciclo  while righe
                        } // fine using DataAdapter
                    } // fine using OleDbCommand
                } // fine using OleDbConnection
                  /* legge i file csv estratti */
                foreach (string itemlist in elenco_fogli_output_file)
                {
                    // Stops before the next file when the stop flag has been set to "stop". A file
                    // already being parsed runs to the end.
                    if (tsb_stop.Tag == "stop")
                        break;
                    FileInfo FileI = new FileInfo(itemlist);
                    // i counts the generated CSV files, while totFILES is the number of files
                    // chosen in the dialog.
                    statuslabel.Text = "lettura dati dalle stampe SAP 2000 - file " + i + "/" + totFILES + " - " + FileI.Name + " in corso....";
                    statuslabel.Visible = true;
                    statuslabel_update("lettura dati dalle stampe SAP 2000 - file " + i + "/" + totFILES + " - " + FileI.Name + " in corso....");
                    statuslabel.Visible = true;
                    progressbar.Visible = false;
                    progressbar.Minimum = 0;
                    // The bar's range is taken from the current line count of RTB1, and the bar is
                    // set to that maximum once the file is done.
                    progressbar.Maximum = RTB1.Lines.Length;
                    progressbar.Value = 0;
                    tsb_stop.Visible = false;
                    tsb_stop.Tag = "oK";
                    // Each sheet's CSV is handed to the shared parser with mode "csv". The
                    // parser's returned messages are appended to RTB1.
                    lErr3 = file_carica_dati_SAP_2000_csv(itemlist, "csv");
                    if (lErr3 != null)
                    {
                        // The file header line is added only when there are at least two messages,
                        // so a single message appears without it.
                        if (lErr3.Count > 1)
                            RTB1.Text += "\nlettura dati dalle stampe SAP 2000 - file " + itemlist + "\n";

                        foreach (string s in lErr3)
                            RTB1.Text += s + "\n";
                    }
                    progressbar.Value = progressbar.Maximum;

                    statuslabel.Text = "lettura dati dalle stampe SAP 2000 - file " + i + "/" + totFILES + " - " + FileI.Name + " terminata";
                    statuslabel.Visible = true;
                    i++;
                }
                /* aggiorna file xml con i dati estratti */
                string fileTempXMLCombinazioni = fileXmlSwGen_temp;
                if (File.Exists(fileTempXMLCombinazioni))
                {
                    //   /* crea un oggeto xmldocument per poter controlalre l'xml esistente */
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fileTempXMLCombinazioni);
                    // The post-processing works on the temporary file that the parsing step left
                    // behind. If ROOT is missing, nothing is changed or saved.
                    XmlNode nodeRoot = doc.SelectSingleNode("ROOT");
                    if (nodeRoot != null)
                    {
                        /* gestione delle sollecitazioni delle singole condizioni/combinazioni */
                        XmlNode nodeComb = nodeRoot.SelectSingleNode(xCombinazioni_name);
                        XmlNode nodeCond = nodeRoot.SelectSingleNode(xCondizioni_name);
                        XmlNode nodeSap_CaratteristicheCombinate_aste =
                        nodeRoot.SelectSingleNode("*/CARATTERISTICHE_ASTE_COMBINAZIONE");
                        if (nodeCond != null && nodeComb != null && nodeSap_CaratteristicheCombinate_aste != null)
                        {
                            // loop sulle combinazioni di carico del file SAP 2000
                            int maxDurata = 0;
                            int maxsisma = 0;
                            clCarico ccc = new clCarico();
                            // Each child of the combinations element is one load combination. Its
                            // own child nodes carry, as text, the descriptions of the conditions
                            // it includes.
                            foreach (XmlNode nodecomb in nodeComb.ChildNodes)
                            {
                                maxDurata = 0;
                                maxsisma = 0;
                                // controlla se esistono condizioni sismiche
                                foreach (XmlNode node in nodecomb.ChildNodes)
                                {
                                    string temp_comb = node.InnerText;
                                    // A combination member is looked up first as a condition by
                                    // its descrizione. If none matches, it is looked up as another
                                    // combination, so one combination may reference another.
                                    XmlNode nodecond = nodeCond.SelectSingleNode("condizione[@descrizione='" + temp_comb + "']");
                                    if (nodecond == null)
                                        nodecond = nodeComb.SelectSingleNode("*[@descrizione='" + temp_comb + "']");
                                    if (nodecond != null)
                                    {
                                        if (nodecond.Attributes.GetNamedItem("sisma") != null)
                                        {
                                            int sismaInt = clFunctionsGen.func_converti_string_to_int(nodecond.Attributes.GetNamedItem("sisma").Value);
                                            // Only the largest sisma and durata values among all
                                            // referenced items are kept. The conversion helper
                                            // turns the attribute text into these integers.
                                            maxsisma = Math.Max(maxsisma, sismaInt);
                                        }
                                        if (nodecond.Attributes.GetNamedItem("durata") != null)
                                        {
                                            int sismaInt = clFunctionsGen.func_converti_string_to_int(nodecond.Attributes.GetNamedItem("durata").Value);
                                            maxDurata = Math.Max(maxDurata, sismaInt);
                                        }
                                    }

                                }
                                // salva i valori in attributo in nodecomb
                                if (maxsisma == 1)
                                    maxDurata = 4;
                                ((XmlElement)nodecomb).SetAttribute("durata", ccc.Arr_durate_carico[maxDurata]);
                                ((XmlElement)nodecomb).SetAttribute("sisma", maxsisma.ToString());
                                ((XmlElement)nodecomb).SetAttribute("combinazione_tipo", (2*maxsisma).ToString());

                            } // fine ciclo sulle combinazioni di carico
                            // The warning is shown when no combinations were read but combined
                            // member results were. Per its text, combination types are then
                            // deduced from the result descriptions: SLU as permanent and SLV as
                            // seismic.
                            if (nodeComb.ChildNodes.Count == 0 && nodeSap_CaratteristicheCombinate_aste.ChildNodes.Count > 0) { // non esistono dati in comb
                                string s = "Attenzione! Nel file dati Sap2000 non sono presenti dati sulle combinazioni di carico.\n\n";
                                s += "Queste verranno automaticamente dedotte dalla descrizione nella tabella delle sollecitazioni assumendo:\n\n";
                                s += "- tipo 'SLU' = comb. fondamentali con durata PERMANENTE\n";
                                s += "- tipo 'SLV' = comb. sismiche \n\n";
                                s += "La durata delle combinazioni SLU può essere modificata nella gestione 'combinazioni di carico";

                                System.Windows.Forms.MessageBox.Show(s, "combinazioni di carico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        } // fine se ha trovato il nodo comb in output e carica in targ

                        /* gestione delle sezioni */
                        XmlNode nodeASTE = nodeRoot.SelectSingleNode("ASTE");
                        XmlNode nodeSEZIONI = nodeRoot.SelectSingleNode("ARCHIVIO_SEZIONI");
                        if (nodeASTE != null && nodeSEZIONI != null)
                        {

                            // Each member whose sezione attribute holds a section description is
                            // matched to the archive entry with that descrizione.
                            foreach (XmlNode nodeaste in nodeASTE.ChildNodes)
                            {
                                string sezTextParam = "";
                                if (nodeaste.Attributes.GetNamedItem("sezione") != null)
                                    sezTextParam = nodeaste.Attributes.GetNamedItem("sezione").Value;
                                if (sezTextParam != "")
                                {

                                    string sezNUM = "";
                                    XmlNode nodesezione = nodeSEZIONI.SelectSingleNode("*[@descrizione='" + sezTextParam + "']");
                                    if (nodesezione != null)
                                        if (nodesezione.Attributes.GetNamedItem("numero") != null)
                                        {

                                            // Example: sezione="HEA200" matching a section with
                                            // numero="3" sets sez_num="3", keeps
                                            // sez_descr="HEA200", and replaces sezione with "3".
                                            // Members with no match keep their original text.
                                            sezNUM = nodesezione.Attributes.GetNamedItem("numero").Value;
                                            ((XmlElement)nodeaste).SetAttribute("sez_num", sezNUM);
                                            ((XmlElement)nodeaste).SetAttribute("sez_descr", sezTextParam);
                                            ((XmlElement)nodeaste).SetAttribute("sezione", sezNUM);
                                        }
                                }


                            }
                        }
                        try
                        {
                            // A failed save only shows a message. The form is still refreshed
                            // below from whatever is on disk.
                            doc.Save(fileTempXMLCombinazioni);

                        }
                        catch
                        {
                            MessageBox.Show("Errore i26453 in fase di salvataggio dati importati", "warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                }

                statuslabel.Text = "lettura dati dalle stampe SAP 2000 terminata";

                // Refreshes the form for members and recompiles the property grid from the
                // imported data. The stop button is then hidden and the flag reset.
                imposta_form("asta");
                PG1_compila("", "");
                tsb_stop.Tag = "ok";
                tsb_stop.Visible = false;
                string mex = "Lettura dei dati da file xlsx terminata.\n";
                mex += "I file non contengono informazioni sulle sezioni delle aste.";
                mex += "\nQuesti dati andranno assegnati manualmente nella definizione delle caratteristiche delle aste del nodo";
                // This notice about missing section data is shown after every xlsx import,
                // including when the section mapping above found matches.
                MessageBox.Show(mex, "info import dati", MessageBoxButtons.OK, MessageBoxIcon.Warning);



            }// fine import xlsx
            #endregion excel SAP
            // In csv mode every file chosen in the dialog is parsed directly. There is no
            // worksheet extraction and no section mapping.
            if (modo == "csv")
            {
                tsb_stop.Visible = false;
                tsb_stop.Tag = "oK";
                int i = 1;
                int totFILES = openFileDialog1.FileNames.Count();
                statuslabel_update("Lettura dati sollecitazione SAP 2000");
                statuslabel.Visible = true;
                // estrae le sollecitazioni 

                if (File.Exists(fileXmlSwGen))
                {
                    try
                    {
                        // As in xlsx mode, the previous import overwrites the temporary file, and
                        // a failure only shows a message before parsing continues.
                        File.Copy(fileXmlSwGen, fileXmlSwGen_temp, true);

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile aprire il file dei dati importati precedentemente: \n" + ex.Message);

                    }



                }

                List<string> lErr3 = new List<string>();
                // Files are parsed in the dialog's order, each added to the same temporary XML
                // through file_carica_dati_SAP_2000_csv with mode "csv".
                foreach (string file_openFD in openFileDialog1.FileNames)
                {
                    // A "stop" flag ends the loop before the next file, leaving the files already
                    // parsed in the temporary XML.
                    if (tsb_stop.Tag == "stop")
                        break;
                    FileInfo FileI = new FileInfo(file_openFD);
                    statuslabel.Text = "lettura dati dalle stampe SAP 2000 - file " + i + "/" + totFILES + " - " + FileI.Name + " in corso....";
                    statuslabel.Visible = true;
                    statuslabel_update("lettura dati dalle stampe SAP 2000 - file " + i + "/" + totFILES + " - " + FileI.Name + " in corso....");
                    statuslabel.Visible = true;
                    progressbar.Visible = false;
                    progressbar.Minimum = 0;
                    progressbar.Maximum = RTB1.Lines.Length;
                    progressbar.Value = 0;
                    tsb_stop.Visible = false;
                    tsb_stop.Tag = "oK";
                    lErr3 = file_carica_dati_SAP_2000_csv(file_openFD, modo);
                    if (lErr3 != null)
                    {
                        if (lErr3.Count > 1)
                            RTB1.Text += "\nlettura dati dalle stampe SAP 2000 - file " + fileRTF + "\n";

                        foreach (string s in lErr3)
                            RTB1.Text += s + "\n";
                    }
                    progressbar.Value = progressbar.Maximum;
                    statuslabel.Text = "lettura dati dalle stampe SAP 2000 - file " + i + "/" + totFILES + " - " + FileI.Name + " terminata";
                    statuslabel.Visible = true;
                    i++;
                }
                /* aggiorna file xml con i dati estratti */
                string fileTempXMLCombinazioni = fileXmlSwGen_temp;
                if (File.Exists(fileTempXMLCombinazioni))
                {
                    //   /* crea un oggeto xmldocument per poter controlalre l'xml esistente */
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fileTempXMLCombinazioni);
                    XmlNode nodeRoot = doc.SelectSingleNode("ROOT");
                    if (nodeRoot != null)
                    {
                        /* gestione delle sollecitazioni delle singole condizioni/combinazioni */
                        XmlNode nodeComb = nodeRoot.SelectSingleNode(xCombinazioni_name);
                        // Checks are nested here, and the file is saved only when the
                        // combinations, conditions and combined member results all exist.
                        // Otherwise the temporary file is left as the parser wrote it.
                        if (nodeComb != null)
                        {
                            XmlNode nodeCond = nodeRoot.SelectSingleNode(xCondizioni_name);
                            if (nodeCond != null)
                            {
                                XmlNode nodeSap_CaratteristicheCombinate_aste = nodeRoot.SelectSingleNode("*/CARATTERISTICHE_ASTE_COMBINAZIONE");
                                // loop sulle combinazioni di carico del file SAP 2000
                                if (nodeSap_CaratteristicheCombinate_aste != null)
                                {

                                    int maxDurata = 0;
                                    int maxsisma = 0;
                                    clCarico ccc = new clCarico();
                                    foreach (XmlNode nodecomb in nodeComb.ChildNodes)
                                    {
                                        maxDurata = 0;
                                        maxsisma = 0;
                                        // controlla se esistono condizioni sismiche
                                        foreach (XmlNode node in nodecomb.ChildNodes)
                                        {
                                            string temp_comb = node.InnerText;
                                            // The same lookup as in xlsx mode: first a condition
                                            // with this descrizione, then a combination with it.
                                            XmlNode nodecond = nodeCond.SelectSingleNode("condizione[@descrizione='" + temp_comb + "']");
                                            if (nodecond == null)
                                                nodecond = nodeComb.SelectSingleNode("*[@descrizione='" + temp_comb + "']");
                                            if (nodecond != null)
                                            {
                                                if (nodecond.Attributes.GetNamedItem("sisma") != null)
                                                {
                                                    int sismaInt = clFunctionsGen.func_converti_string_to_int(nodecond.Attributes.GetNamedItem("sisma").Value);
                                                    maxsisma = Math.Max(maxsisma, sismaInt);
                                                }
                                                if (nodecond.Attributes.GetNamedItem("durata") != null)
                                                {
                                                    int sismaInt = clFunctionsGen.func_converti_string_to_int(nodecond.Attributes.GetNamedItem("durata").Value);
                                                    maxDurata = Math.Max(maxDurata, sismaInt);
                                                }
                                            }

                                        }
                                        // salva i valori in attributo in nodecomb
                                        if (maxsisma == 1)
                                            maxDurata = 4;
                                        ((XmlElement)nodecomb).SetAttribute("durata", ccc.Arr_durate_carico[maxDurata]);
                                        ((XmlElement)nodecomb).SetAttribute("sisma", maxsisma.ToString());
                                        ((XmlElement)nodecomb).SetAttribute("combinazione_tipo", (2 * maxsisma).ToString());

                                    } // fine ciclo sulle combinazioni di carico
                                    try
                                    {
                                        // Saving happens inside the combination branch, so in csv
                                        // mode nothing is written back when any of the three nodes
                                        // is missing.
                                        doc.Save(fileTempXMLCombinazioni);

                                    }
                                    catch
                                    {
                                        MessageBox.Show("Errore i26453 in fase di salvataggio dati importati", "warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                }
                            } // fine se ha trovato il nodo comb in output e carica in targ
                        } // fine se ha trovato il nodo comb in output



                    }
                }

                statuslabel.Text = "lettura dati dalle stampe SAP 2000 terminata";

                // The form is refreshed from the temporary data even when the save failed or was
                // skipped.
                imposta_form("asta");
                PG1_compila("", "");
                tsb_stop.Tag = "ok";
                tsb_stop.Visible = false;
                string mex = "Lettura dei dati da file csv terminata.\n";
                mex += "I file non contengono informazioni sulle sezioni delle aste.";
                mex += "\nQuesti dati andranno assegnati manualmente nella definizione delle caratteristiche delle aste del nodo";
                // Like the xlsx notice, this is shown after every csv import, whatever the parsed
                // files held.
                MessageBox.Show(mex, "info import dati", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } // fine import csv

        }
    }
}
