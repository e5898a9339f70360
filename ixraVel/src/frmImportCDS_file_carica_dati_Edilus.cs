/*
 * Imports structural data from Edilus calculation reports into the form's XML data document,
 * working in one of two modes. With modo "sollecitazioni", the current data file is first copied
 * to its working path. Each file picked in openFileDialog1 is then resolved through
 * file_carica_dati_Edilus_ordina_dati and parsed by file_carica_dati_Edilus_sollcomb. Otherwise,
 * file_RTF_txt turns the report into a temporary tab-separated text file, which is scanned once,
 * line by line, for known table headers: timber materials, sections, 3D nodes, beams, columns,
 * load combinations and combined member forces. Each table becomes child elements of ROOT, the
 * document is saved to fileXmlSwGen_temp, and the user may chain a member-force import through
 * carica_dati_SwGen.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;





namespace ixraVel
{
    public partial class frmImportCDS : System.Windows.Forms.Form
    {

        /// <summary>
        /// modo picks the path. "sollecitazioni" runs the multi-file member-force import and
        /// returns before the text scan. "" and "input" clear the previously imported model
        /// elements and then scan. Any other value scans without clearing them.
        /// </summary>
        private void file_carica_dati_Edilus(string modo = "")
        {
            string filename = "";
            // One Random serves both paths. It draws a number from 0 to 99999 to make the
            // temporary .dat name differ between runs.
            Random r = new Random();
            if (modo == "sollecitazioni")
            {
                // The stop button stays hidden. Its Tag doubles as a cancel flag, and the file
                // loop only tests it for "stop", so "oK" and "ok" both mean "keep going".
                tsb_stop.Visible = false;
                tsb_stop.Tag = "oK";

                // cont is the 1-based index of the file being read. It appears only in the
                // "n/total" status text.
                int cont = 1;
                // The total is taken once, before the loop, so skipped files still count in it.
                int qtfile = openFileDialog1.FileNames.Count();
                statuslabel_update("Lettura dati sollecitazione Edilus");
                statuslabel.Visible = true;
                // The existing data file is copied over the working copy, with overwrite allowed,
                // before any Edilus file is read. A failed copy is only reported, and the import
                // still goes on.
                if (System.IO.File.Exists(fileXmlSwGen))
                {
                    try
                    {
                        System.IO.File.Copy(fileXmlSwGen, fileXmlSwGen_temp, true);
                    }
                    catch (System.Exception excep)
                    {
                        MessageBox.Show("Impossibile aprire il file dei dati importati precedentemente: \n" + excep.Message);
                    }
                }

                // Files are handled in the order openFileDialog1 returns them.
                foreach (string nomefile in openFileDialog1.FileNames)
                {
                    // The flag is tested at the start of each file, so a stop request takes effect
                    // between files, not in the middle of one.
                    if ((string)tsb_stop.Tag == "stop")
                    {
                        break;
                    }
                    // txt_nomefile goes to the helper by value, so the call cannot change it. It
                    // is still empty afterwards, and the test below then takes the first entry of
                    // the returned list as the file to read.
                    string txt_nomefile = "";

                    List<string> lista_files = file_carica_dati_Edilus_ordina_dati(nomefile, txt_nomefile);
                    if (lista_files.Count > 0 && txt_nomefile == "")
                    {
                        // When the helper returns an empty list, nothing is assigned here, and the
                        // existence check further down decides whether the file is read.
                        txt_nomefile = lista_files[0];
                    }

                    filename = Path.ChangeExtension(fileDat, null) + @"_Edilus_" + r.Next(0,100000).ToString() + @".dat";

                    // Both shared fields point at the selected file before the per-file routine
                    // runs.
                    fileRTF = nomefile;
                    fileSwGen_Sollecitazioni = nomefile;

                    System.IO.FileInfo Figura0 = new System.IO.FileInfo(nomefile);
                    // The same progress text is written straight to the label and also passed
                    // through statuslabel_update.
                    statuslabel.Text = "lettura dati dalle stampe Edilus - file " + cont.ToString() + "/" + qtfile.ToString() + " - " + Figura0.Name + " in corso....";
                    statuslabel.Visible = true;
                    string txt = "lettura dati dalle stampe Edilus - file " + cont.ToString() + "/" + qtfile.ToString() + " - " + Figura0.Name + " in corso....";
                    statuslabel_update(txt);
                    statuslabel.Visible = true;
                    progressbar.Visible = false;
                    progressbar.Minimum = 0;
                    // The progress range comes from RTB1's line count. The bar stays hidden here
                    // and is jumped to its maximum after each file.
                    progressbar.Maximum = RTB1.Lines.Length;
                    progressbar.Value = 0;

                    // The flag is reset to a non-"stop" value for every file.
                    tsb_stop.Visible = false;
                    tsb_stop.Tag = "oK";


                    // From here on, the name resolved by the helper, not the selected file, is
                    // what gets read.
                    filename = txt_nomefile;
                    if (System.IO.File.Exists(filename) == false)
                    {
                        // A missing file is reported and skipped, and the continue also skips
                        // cont++. With three files where the second is missing, the third is shown
                        // as "2/3".
                        MessageBox.Show("Impossibile leggere il file " + filename, "warning");
                        continue;
                    }


                    // All parsing for this mode is delegated to file_carica_dati_Edilus_sollcomb
                    // with the resolved file name.
                    file_carica_dati_Edilus_sollcomb(filename);

                    // The bar is forced to full because the routine above is not shown moving it
                    // here.
                    progressbar.Value = progressbar.Maximum;
                    statuslabel.Text = "lettura dati dalle stampe Edilus - file " + cont.ToString() + "/" + qtfile.ToString() + " - " + Figura0.Name + " terminata";
                    statuslabel.Visible = true;

                    // The counter only advances for files that were actually read.
                    cont++;
                }

                // After the loop, the form is switched to the member ("asta") view and the
                // property grid is refilled. This happens even if every file was skipped or a stop
                // was requested.
                statuslabel.Text = "lettura dati dalle stampe Edilus terminata";
                imposta_form("asta");
                PG1_compila("", "");
                tsb_stop.Tag = "ok";
                tsb_stop.Visible = false;
                // The closing notice is shown unconditionally: section data for the members has to
                // be assigned by hand.
                string messaggio = "Lettura dei dati da file csv terminata.\n";
                messaggio += "I file non contengono informazioni sulle sezioni delle aste.";
                messaggio += "\nQuesti dati andranno assegnati manualmente ";
                messaggio += "nella definizione delle caratteristiche delle aste del nodo";
                MessageBox.Show(messaggio, "info import dati", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

                // This mode never reaches the text scan below.
                return;
            }

            
            // Builds the temporary text file next to fileDat by dropping the extension and adding
            // "_Edilus_<n>.dat". For example, "nodo.dat" with n = 4821 gives
            // "nodo_Edilus_4821.dat". file_RTF_txt writes into it, and it is deleted after the
            // scan.
            filename = Path.ChangeExtension(fileDat, null) + @"_Edilus_" + r.Next(0, 100000).ToString() + @".dat";

            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe Edilus - " + fileSwGen + " in corso....";

            fileRTF = fileSwGen;
            if (modo == "sollecitazioni")
            {
                fileRTF = fileSwGen_Sollecitazioni;
            }

            // file_RTF_txt converts fileRTF into the temporary file and returns its line count,
            // which later sets the progress range. A negative count aborts before the XML document
            // is touched.
            int n_righe = file_RTF_txt(fileRTF, filename);
            if (n_righe < 0)
            {
                return;
            }

            // fileDatiRif and filename hold the same path from here to the end of the method.
            string fileDatiRif = filename;
            if (System.IO.File.Exists(fileDatiRif) == false)
            {
                MessageBox.Show("Impossibile leggere il file " + fileDatiRif, "warning");
                return;
            }


            StreamReader sr = null;
            using (sr = new StreamReader(fileDatiRif))
            {
                sr.Close();
                sr.Dispose();
            }


            // This reader stays open for the whole scan and is closed in the finally block of the
            // main try.
            try
            {
                sr = new StreamReader(fileDatiRif);
            }
            catch (Exception excp)
            {
                MessageBox.Show("impossibile aprire il file di testo per dati Edilus. \n" + excp.Message);
                return;
            }
            // txt_riga is the current line shared by every table reader. MaterialeUM is reused as
            // the unit holder for each table in turn. trovato_testo is the always-true condition
            // of the inner loops, which end only through break.
            string txt_riga = "";
            string MaterialeUM = "";
            bool trovato_testo = false;

            // All reading and the final save use the working copy fileXmlSwGen_temp, never
            // fileXmlSwGen itself.
            String nomefilexml = fileXmlSwGen_temp;
            XmlDocument xmlDoc = new XmlDocument();
            if ((System.IO.File.Exists(nomefilexml) == false) && (modo == "sollecitazioni"))
            {
                MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
                return;
            }
            // If the working file is absent, crea_xmlDatiCDS is called and the file's existence is
            // checked again.
            if (System.IO.File.Exists(nomefilexml) == false)
            {
                crea_xmlDatiCDS();
            }
            
            // The import aborts if the working file still does not exist, before anything is
            // loaded.
            if (System.IO.File.Exists(nomefilexml) == false)
            {
                MessageBox.Show("Impossibile creare il file di dati Edilus");
                return;

            }

            // An existing working copy is loaded with everything it holds. Only the elements
            // removed below are replaced, and all others are kept and extended.
            xmlDoc.Load(nomefilexml);

            // ROOT is created if the loaded document lacks it, so every table reader can append to
            // nodoRoot. The source report path and the program name are then written on ROOT,
            // overwriting earlier values.
            XmlNode nodoRoot = xmlDoc.SelectSingleNode("ROOT");
            if (nodoRoot == null)
            {
                nodoRoot = xmlDoc.CreateElement("ROOT");
                xmlDoc.AppendChild(nodoRoot);
            }

            ((XmlElement)nodoRoot).SetAttribute("fileRTF", fileRTF);
            ((XmlElement)nodoRoot).SetAttribute("sw", "Edilus");

            // i is the column offset of the current table: 0 normally, or 1 when its header row
            // starts with an empty field. Each table recomputes it before use.
            string gruppo = "";
            int n_gruppi = 0;
            int i = 0;
            double coeff_UM = 0;
            // Shared results are reset before scanning. The 8×3 reaction table is reallocated,
            // with rows 0 to 7 read at the end, and the combination list is emptied so that only
            // the combination tables below fill it.
            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();
            CombinazioniCarichi.Clear();

            // clComb is replaced by a new clCarico for every combination row kept, so each list
            // entry is its own object.
            clCarico clComb = new clCarico();
            CondizioniCarico = new List<clCarico>();
            ListCoeffCombinazioni = new List<clCombinazioneCarico>();

            //materiali-sezioni-nodi-aste ecc: mi posiziono dopo l'ultimo elemento presente

            if (modo == "input" || modo == "")
            {
                // Only the first child of each kind is removed, which SelectSingleNode returns. A
                // re-import therefore replaces the earlier materials, sections, nodes, members and
                // combinations instead of appending to them.
                XmlNode nodo = nodoRoot.SelectSingleNode("ARCHIVIO_MATERIALI");
                if (nodo != null)
                {
                    nodo.ParentNode.RemoveChild(nodo);
                }
                nodo = nodoRoot.SelectSingleNode("ARCHIVIO_SEZIONI");
                if (nodo != null)
                {
                    nodo.ParentNode.RemoveChild(nodo);
                }
                nodo = nodoRoot.SelectSingleNode("NODI3D");
                if (nodo != null)
                {
                    nodo.ParentNode.RemoveChild(nodo);
                }
                nodo = nodoRoot.SelectSingleNode("ASTE");
                if (nodo != null)
                {
                    nodo.ParentNode.RemoveChild(nodo);
                }
                // The combinations element is found under whatever name xCombinazioni_name holds,
                // the same name both combination tables write to.
                nodo = nodoRoot.SelectSingleNode(xCombinazioni_name);
                if (nodo != null)
                {
                    nodo.ParentNode.RemoveChild(nodo);
                }

            }
            if (modo == "sollecitazioni")
            {
                XmlNode nodo = nodoRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if (nodo != null)
                {
                    nodo.ParentNode.RemoveChild(nodo);
                }
            }

            try
            {
                progressbar.Visible = true;
                progressbar.Minimum = 0;
                progressbar.Maximum = n_righe;
                progressbar.Value = 0;

                // Priming read. The loop below runs until a line comes back null.
                txt_riga = sr.ReadLine();
                string[] vtesto, vval;
                string txt;
                // Each pass tests the current line against the table headers in a fixed order:
                // materials, sections, nodes, beams, columns, the two combination layouts, then
                // member forces. A table reader leaves in txt_riga the line that ended it, so
                // later tests in the same pass can match it. Only the read at the end of the pass
                // moves on, so a line that matches just an earlier header in that order is passed
                // over.
                while (txt_riga != null)
                {
                    bool blTesto = false;
                    // Timber materials are found by a case-insensitive "materiali legno" heading.
                    // The next line must be a header row, optionally after a "caratteristiche
                    // legno" line.
                    if (txt_riga.ToLower().Contains("materiali legno"))
                    {
                        txt_riga = sr.ReadLine();
                        // Either header layout enables the table: one with "ft,i,k" and "Ei,
                        // mean", or one with "fm,k" and "Ei,mean" (without the space).
                        if (txt_riga.Contains("ft,i,k") && txt_riga.Contains("Ei, mean"))
                        {
                            blTesto = true;
                        }
                        // An extra "caratteristiche legno" line between heading and header is
                        // skipped by one more read.
                        if (txt_riga.ToLower().Contains("caratteristiche legno"))
                        {
                            txt_riga = sr.ReadLine();
                        }
                        if (txt_riga.Contains("ft,i,k") && txt_riga.Contains("Ei, mean"))
                        {
                            blTesto = true;
                        }
                        // If none of the header tests match, blTesto stays false, and the line
                        // just read goes on to the later header tests in this pass.
                        if (txt_riga.Contains("fm,k") && txt_riga.Contains("Ei,mean"))
                        {
                            blTesto = true;
                        }
                    }
                    if (blTesto == true)
                    {
                        // The header row is split only to find the offset. The next line is the
                        // units row, whose field at index 6 gives the archive unit with square
                        // brackets removed, e.g. "[cm]" becomes "cm".
                        vtesto = txt_riga.Split('\t');
                        txt_riga = sr.ReadLine();
                        vval = txt_riga.Split('\t');
                        // The archive element is reused if it already exists, so several material
                        // tables add to one list.
                        XmlNode nodo = nodoRoot.SelectSingleNode("ARCHIVIO_MATERIALI");
                        if (nodo == null)
                        {
                            nodo = xmlDoc.CreateElement("ARCHIVIO_MATERIALI");
                            nodoRoot.AppendChild(nodo);
                        }
                        i = 0;
                        // If the header starts with a tab, data are shifted one column to the
                        // right. Materials then read their four columns starting from i.
                        if (vtesto[0].Trim() == "")
                        {
                            i = 1;
                        }
                        // A units row with fewer than 7 fields is reported, and the unit stays
                        // empty.
                        MaterialeUM = "";
                        try
                        {
                            MaterialeUM = vval[6].Replace("[", "").Replace("]", "");
                        }
                        catch
                        {
                            MessageBox.Show("Impossibile leggere l'unita di misura dell'archivio materiali");
                        }
                            ((XmlElement)nodo).SetAttribute("UM", MaterialeUM);

                        vtesto = txt_riga.Split('\t');

                        trovato_testo = true;
                        bool rigaGiaLetta = false;
                        // Reads data rows until a null line, a line under 5 characters, or a row
                        // with fewer than 9 fields.
                        while (trovato_testo)
                        {
                            // rigaGiaLetta marks a line that was already read after a blank-key
                            // row. That line is processed on this pass instead of being read past.
                            if (!rigaGiaLetta)
                                txt_riga = sr.ReadLine();
                            rigaGiaLetta = false;
                            if (txt_riga == null || txt_riga.Length < 5)
                            {
                                break;
                            }
                            // The 9-field minimum also keeps the i+3 index below in range, since i
                            // is at most 1.
                            vval = txt_riga.Split('\t');
                            if (vval.Length < 9)
                            {
                                break;
                            }
                            // A row with a value at offset i is a material. Columns i to i+3 give
                            // number, type description, description and class.
                            if (vval[i].Trim() != "")
                            {

                                //materiali
                                try
                                {
                                    // Each material is appended before its attributes are set, so
                                    // a row that fails partway still leaves a partly filled
                                    // element in the archive.
                                    XmlNode nododet = xmlDoc.CreateElement("materiale");
                                    nodo.AppendChild(nododet);
                                    ((XmlElement)nododet).SetAttribute("numero", clFunctionsGen.string_strip_0_in(vval[i].Trim()));
                                    ((XmlElement)nododet).SetAttribute("desc_tipo", vval[i + 1].Trim());
                                    ((XmlElement)nododet).SetAttribute("descrizione", vval[i + 2].Trim());
                                    // Every material from this table is tagged "legno", whatever
                                    // its description says.
                                    string Mtipo = "legno";
                                    ((XmlElement)nododet).SetAttribute("tipo", Mtipo);
                                    string MClasse = vval[i + 3].Trim();
                                    ((XmlElement)nododet).SetAttribute("classe", MClasse);

                                }
                                catch (Exception excp)
                                {
                                    System.Windows.Forms.MessageBox.Show("impossibile leggere l'archivio materiali \n" + excp.Message);
                                }

                                // continue goes straight to the next read, because rigaGiaLetta
                                // was already cleared at the top of the pass.
                                continue;

                            }
                            //vuoto
                            txt_riga = sr.ReadLine();
                            // A row with an empty key column acts as a separator. The following
                            // line ends the table if it is null or has fewer than 5 fields.
                            if (txt_riga == null)
                            {
                                break;
                            }
                            vval = txt_riga.Split('\t');
                            if (vval.Length < 5)
                            {
                                break;
                            }
                            // Otherwise, the line read ahead is flagged so that the next pass
                            // processes it without another read.
                            rigaGiaLetta = true;


                        }
                    }

                    //vedo se ho trovato un'altro pezzo di informazioni utili
                    if (txt_riga == null)
                    {
                        // End of file inside any table ends the whole scan. The same check follows
                        // every table, so no header test ever runs on a null line.
                        break;
                    }



                    blTesto = false;
                    // Sections are found by a "Sezioni aste" heading, optionally followed by one
                    // blank line, then a header row starting with the listed labels. The
                    // comparison is made on trimmed text.
                    if (txt_riga.Trim().StartsWith("Sezioni aste"))
                    {
                        txt_riga = sr.ReadLine().Trim();
                        if (txt_riga == "")
                        {
                            txt_riga = sr.ReadLine().Trim();
                        }
                        // The header test uses the trimmed line, so a leading tab in the report
                        // does not stop it matching.
                        if (txt_riga.StartsWith("N\tTp\tLabel\tDimensioni\tV\tAre"))
                        {
                            blTesto = true;
                        }
                    }
                    if (blTesto == true)
                    {
                        // Three lines follow the heading: the header just matched, a second header
                        // row with the B, H and V labels (kept in vtesto), and the units row.
                        vtesto = txt_riga.Split('\t');
                        txt_riga = sr.ReadLine();
                        vtesto = txt_riga.Split('\t');
                        txt_riga = sr.ReadLine();
                        vval = txt_riga.Split('\t');
                        // The sections element is reused if it already exists.
                        XmlNode nodo = nodoRoot.SelectSingleNode("ARCHIVIO_SEZIONI");
                        if (nodo == null)
                        {
                            nodo = xmlDoc.CreateElement("ARCHIVIO_SEZIONI");
                            nodoRoot.AppendChild(nodo);
                        }
                        i = 0;
                        if (vtesto[0].Trim() == "")
                        {
                            i = 1;
                        }
                        MaterialeUM = "";

                        // The units row's field at index 5, trimmed and without brackets, is
                        // stored as UM_orig.
                        try
                        {
                            MaterialeUM = vval[5].Trim().Replace("[", "").Replace("]", "");
                        }
                        catch
                        {
                            MessageBox.Show("Impossibile leggere l'unita di misura dell'archivio sezioni");
                        }
                            ((XmlElement)nodo).SetAttribute("UM_orig", MaterialeUM);

                        // Column positions are found by label in the second header row. The last
                        // match wins, and 0 means "not found", which is why b and h are only
                        // written for a positive index.
                        int col_B = 0;
                        int col_H = 0;
                        int col_V = 0;
                        for (int k = 0; k < vtesto.Length; k++)
                        {
                            if (vtesto[k].Trim() == "B")
                                col_B = k;
                            if (vtesto[k].Trim() == "H")
                                col_H = k;
                            if (vtesto[k].Trim() == "V")
                                col_V = k;
                        }

                        // Rows are read until a null line or a row with fewer than 9 fields.
                        trovato_testo = true;
                        while (trovato_testo)
                        {
                            txt_riga = sr.ReadLine();
                            if (txt_riga == null)
                            {
                                break;
                            }
                            vval = txt_riga.Split('\t');
                            if (vval.Length < 9)
                            {
                                break;
                            }
                            // Section rows are keyed by column 0; the offset i is not used here.
                            // Number and description come from columns 0 and 2.
                            if (vval[0].Trim() != "")
                            {

                                //sezioni
                                try
                                {
                                    XmlNode nododet = xmlDoc.CreateElement("sezione");
                                    nodo.AppendChild(nododet);
                                    ((XmlElement)nododet).SetAttribute("numero", clFunctionsGen.string_strip_0_in(vval[0].Trim()));
                                    gruppo = vval[1].Trim();
                                    ((XmlElement)nododet).SetAttribute("descrizione", vval[2].Trim());
                                    // A section is "rettangolare" unless some column after H has a
                                    // header other than B, H or empty and a value other than empty
                                    // or "-", in which case tipo is left empty. The range runs up
                                    // to the smaller of the header length and the larger of the V
                                    // index and the row length.
                                    string tipo = "rettangolare";
                                    for (int col = col_H + 1; col < Math.Min(vtesto.Length, Math.Max(col_V, vval.Length)); col++)
                                    {
                                        if (vtesto[col] != "B" && vtesto[col] != "H" && vtesto[col] != "" && vval[col].Trim() != "" && vval[col].Trim() != "-")
                                        {
                                            tipo = "";
                                        }
                                    }
                                    ((XmlElement)nododet).SetAttribute("tipo", tipo);
                                    // Widths and heights are scaled by 10 when the unit is "cm",
                                    // so 12 becomes 120, and otherwise stored as read. After the
                                    // loop the archive is labelled "mm".
                                    if (col_B > 0)
                                    {
                                        coeff_UM = 1;
                                        if (MaterialeUM == "cm")
                                            coeff_UM = 10;
                                        double pp = clFunctionsGen.func_converti_string_to_db(vval[col_B]) * coeff_UM;
                                        ((XmlElement)nododet).SetAttribute("b", pp.ToString());

                                    }
                                    if (col_H > 0)
                                    {
                                        coeff_UM = 1;
                                        if (MaterialeUM == "cm")
                                            coeff_UM = 10;
                                        double pp = clFunctionsGen.func_converti_string_to_db(vval[col_H]) * coeff_UM;
                                        ((XmlElement)nododet).SetAttribute("h", pp.ToString());
                                    }

                                }
                                catch (Exception excp)
                                {
                                    System.Windows.Forms.MessageBox.Show("impossibile leggere l'archivio sezioni \n" + excp.Message);
                                }
                                // A failing section row is reported, and the loop moves on to the
                                // next row.
                                continue;

                            }
                            //vuoto
                            txt_riga = sr.ReadLine();
                            // A blank-key row reads the next line only to test for the end of the
                            // table, when it is null or has fewer than 5 fields. If the table goes
                            // on, the loop reads again before processing.
                            if (txt_riga == null)
                                break;
                            vval = txt_riga.Split('\t');
                            if (vval.Length < 5)
                                break;
                        }
                        ((XmlElement)nodo).SetAttribute("UM", "mm");
                    }

                    //vedo se ho trovato un'altro pezzo di informazioni utili
                    if (txt_riga == null)
                    {
                        break;
                    }


                    // The 3D node table is found by a line containing both "Vincolo Esterno" and
                    // "Cedimenti Impressi". That header sets the offset, the next line is skipped,
                    // and the one after is the units row.
                    if (txt_riga.Contains("Vincolo Esterno") && txt_riga.Contains("Cedimenti Impressi"))
                    {
                        vval = txt_riga.Split('\t');
                        txt_riga = sr.ReadLine();
                        vtesto = txt_riga.Split('\t');
                        txt_riga = sr.ReadLine();
                        vtesto = txt_riga.Split('\t');
                        // The NODI3D element is reused if it already exists.
                        XmlNode nodo = nodoRoot.SelectSingleNode("NODI3D");
                        if (nodo == null)
                        {
                            nodo = xmlDoc.CreateElement("NODI3D");
                            nodoRoot.AppendChild(nodo);
                        }
                        
                        // The offset comes from the first header line, held in vval, not from the
                        // units row.
                        i = 0;
                        if (vval[0].Trim() == "")
                            i = 1;
                        MaterialeUM = "";
                        try
                        {
                            MaterialeUM = vtesto[2].Replace("[", "").Replace("]", "").Trim();
                        }
                        catch
                        {
                            MessageBox.Show("Impossibile leggere l'unita di misura dei nodi 3D");
                        }
                            ((XmlElement)nodo).SetAttribute("UM", MaterialeUM);
                        // The coordinate unit is the units row's field at index 2, with brackets
                        // removed. Each row with at least 4 fields and a key at offset i becomes a
                        // node with X, Y and Z taken from the next three columns.
                        trovato_testo = true;
                        while (trovato_testo)
                        {
                            txt_riga = sr.ReadLine();
                            if (txt_riga == null)
                                break;
                            vtesto = txt_riga.Split('\t');
                            // Rows with fewer than 4 fields end the table.
                            if (vtesto.Length < 4)
                                break;
                            // This table has no per-row try, so any exception on a node row
                            // reaches the outer handler and ends the whole scan.
                            if (vtesto[i].Trim() != "")
                            {
                                //nodi 3d
                                txt = vtesto[i].Trim();
                                XmlNode nododet = xmlDoc.CreateElement("nodo");
                                nodo.AppendChild(nododet);
                                ((XmlElement)nododet).SetAttribute("numero", clFunctionsGen.string_strip_0_in(txt.Trim()));
                                // The coordinates are converted by func_converti_string_to_db and
                                // stored as text in the form ToString gives them.
                                double coord = clFunctionsGen.func_converti_string_to_db(vtesto[i + 1].Trim());
                                ((XmlElement)nododet).SetAttribute("X", coord.ToString());
                                coord = clFunctionsGen.func_converti_string_to_db(vtesto[i + 2].Trim());
                                ((XmlElement)nododet).SetAttribute("Y", coord.ToString());
                                coord = clFunctionsGen.func_converti_string_to_db(vtesto[i + 3].Trim());
                                ((XmlElement)nododet).SetAttribute("Z", coord.ToString());

                                continue;

                            }
                            //vuoto
                            txt_riga = sr.ReadLine();
                            // After a blank-key row, the next line only decides whether the table
                            // ends, when it is null or under 5 characters. If the table continues,
                            // the loop reads again.
                            if (txt_riga == null || txt_riga.Length < 5)
                                break;

                        }
                    }
                    if (txt_riga == null)
                    {
                        break;
                    }


                    // Beams in elevation: the line after the heading must contain "Sezione",
                    // "Vincoli Interni" and "Nodo". Otherwise nothing is read, and the later
                    // header tests run on that line.
                    bool blAste = false;
                    if (txt_riga.Contains("Travi in elevazione"))
                    {
                        txt_riga = sr.ReadLine();
                        if (txt_riga.Contains("Sezione") && txt_riga.Contains("Vincoli Interni") && txt_riga.Contains("Nodo"))
                            blAste = true;
                        if (blAste == true)
                        {
                            // The matched header sets the offset. The second header row is
                            // searched for the "NS" label, and the third row holds the units,
                            // whose field at index 15 becomes UM.
                            vtesto = txt_riga.Split('\t');
                            txt_riga = sr.ReadLine();
                            vval = txt_riga.Split('\t');
                            txt_riga = sr.ReadLine();
                            string[] vum = txt_riga.Split('\t');
                            // Beams and columns share one ASTE element, reused if it already
                            // exists.
                            XmlNode nodo = nodoRoot.SelectSingleNode("ASTE");
                            if (nodo == null)
                            {
                                nodo = xmlDoc.CreateElement("ASTE");
                                nodoRoot.AppendChild(nodo);
                            }
                            i = 0;
                            if (vtesto[0].Trim() == "")
                                i = 1;
                            MaterialeUM = "";
                            try
                            {
                                // A units row with fewer than 16 fields is reported, and the unit
                                // stays empty.
                                MaterialeUM = vum[15];
                            }
                            catch
                            {
                                MessageBox.Show("Impossibile leggere l'unita di misura dei nodi 3D");
                            }
                            ((XmlElement)nodo).SetAttribute("UM", MaterialeUM);
                            // Cols is the last "NS" column, or 0 if there is none. Start node, end
                            // node and material use the fixed columns 12, 13 and 10, and rotation
                            // uses column 5, whatever the headers say.
                            int Cols = 0;
                            int Coln0 = 12;
                            int Coln1 = 13;
                            int Colmat = 10;

                            for (int k = 0; k < vval.Length; k++)
                            {
                                if (vval[k].Trim() == "NS")
                                {
                                    Cols = k;
                                }

                            }
                            // Rows with fewer than 2 fields end the table, and rows with 2 to 4
                            // fields are passed over. Rows of 5 or more with a key at offset i
                            // become members.
                            trovato_testo = true;
                            bool rigaAstaLetta = false;
                            while (trovato_testo)
                            {
                                if (!rigaAstaLetta)
                                    txt_riga = sr.ReadLine();
                                rigaAstaLetta = false;
                                if (txt_riga == null)
                                    break;
                                vtesto = txt_riga.Split('\t');
                                // A nearly empty line, with fewer than 2 fields, is what ends the
                                // beam list.
                                if (vtesto.Length < 2)
                                    break;
                                // Short rows fall through to the next read without ending the
                                // table.
                                if (vtesto.Length >= 5)
                                {
                                    if (vtesto[i].Trim() != "")
                                    {

                                        //aste
                                        try
                                        {
                                            // The member is appended before its attributes are
                                            // set. A row too short for the fixed columns still
                                            // leaves a partly filled element and a reported error.
                                            XmlNode nododet = xmlDoc.CreateElement("asta");
                                            nodo.AppendChild(nododet);
                                            // The member number is the key lowercased with
                                            // "legno", "trave" and "pilastro" removed, e.g. "Trave
                                            // 012" becomes "012". It is then passed to
                                            // string_strip_0_in.
                                            txt = vtesto[i].ToLower();
                                            txt = txt.Replace("legno", "").Replace("trave", "").Replace("pilastro", "").Trim();
                                            txt = clFunctionsGen.string_strip_0_in(txt);
                                            ((XmlElement)nododet).SetAttribute("numero", txt);
                                            ((XmlElement)nododet).SetAttribute("tipo", "trave elevazione");
                                            ((XmlElement)nododet).SetAttribute("Nodo_in", clFunctionsGen.string_strip_0_in(vtesto[Coln0].Trim()));
                                            ((XmlElement)nododet).SetAttribute("Nodo_fin", clFunctionsGen.string_strip_0_in(vtesto[Coln1].Trim()));
                                            ((XmlElement)nododet).SetAttribute("materiale", clFunctionsGen.string_strip_0_in(vtesto[Colmat].Trim()));
                                            ((XmlElement)nododet).SetAttribute("sezione", clFunctionsGen.string_strip_0_in(vtesto[Cols].Trim()));
                                            // Rotation defaults to "0" when column 5 is blank, and
                                            // is stored after conversion by
                                            // func_converti_string_to_db.
                                            txt = "0";
                                            if (vtesto[5].Trim() != "")
                                                txt = vtesto[5].Trim();
                                            ((XmlElement)nododet).SetAttribute("Rot", clFunctionsGen.func_converti_string_to_db(txt).ToString());


                                        }
                                        catch (Exception excp)
                                        {
                                            System.Windows.Forms.MessageBox.Show("impossibile leggere i dati delle aste \n" + excp.Message);
                                        }
                                        // continue returns to the top with rigaAstaLetta cleared,
                                        // so a new line is read.
                                        continue;

                                    }
                                    //vuoto
                                    txt_riga = sr.ReadLine();
                                    // A blank-key row reads ahead. A null line or one under 5
                                    // characters ends the table; otherwise the line is processed
                                    // on the next pass without another read.
                                    if (txt_riga == null || txt_riga.Length < 5)
                                        break;
                                    rigaAstaLetta = true;
                                }

                            }
                        }
                    }
                    if (txt_riga == null)
                    {
                        break;
                    }


                    // The column table is read exactly like the beam table, with the same fixed
                    // columns and "NS" lookup.
                    blAste = false;
                    // Members from the "Pilastri e pilastri-parete" table are tagged "pilastro"
                    // and appended to the same ASTE element after the beams.
                    if (txt_riga.Contains("Pilastri e pilastri-parete"))
                    {
                        txt_riga = sr.ReadLine();
                        if (txt_riga.Contains("Sezione") && txt_riga.Contains("Vincoli Interni") && txt_riga.Contains("Nodo"))
                            blAste = true;
                        if (blAste == true)
                        {
                            vtesto = txt_riga.Split('\t');
                            txt_riga = sr.ReadLine();
                            vval = txt_riga.Split('\t');
                            txt_riga = sr.ReadLine();
                            string[] vum = txt_riga.Split('\t');
                            XmlNode nodo = nodoRoot.SelectSingleNode("ASTE");
                            if (nodo == null)
                            {
                                nodo = xmlDoc.CreateElement("ASTE");
                                nodoRoot.AppendChild(nodo);
                            }
                            i = 0;
                            if (vtesto[0].Trim() == "")
                                i = 1;
                            MaterialeUM = "";
                            try
                            {
                                MaterialeUM = vum[15];
                            }
                            catch
                            {
                                MessageBox.Show("Impossibile leggere l'unita di misura dei nodi 3D");
                            }
                            ((XmlElement)nodo).SetAttribute("UM", MaterialeUM);
                            int Cols = 0;
                            int Coln0 = 12;
                            int Coln1 = 13;
                            int Colmat = 10;

                            for (int k = 0; k < vval.Length; k++)
                            {
                                if (vval[k].Trim() == "NS")
                                {
                                    Cols = k;
                                }

                            }
                            trovato_testo = true;
                            bool rigaPilastroLetta = false;
                            while (trovato_testo)
                            {
                                if (!rigaPilastroLetta)
                                    txt_riga = sr.ReadLine();
                                rigaPilastroLetta = false;
                                if (txt_riga == null)
                                    break;
                                vtesto = txt_riga.Split('\t');
                                if (vtesto.Length < 2)
                                    break;
                                if (vtesto.Length >= 5)
                                {
                                    if (vtesto[i].Trim() != "")
                                    {

                                        //aste
                                        try
                                        {
                                            XmlNode nododet = xmlDoc.CreateElement("asta");
                                            nodo.AppendChild(nododet);
                                            txt = vtesto[i].ToLower();
                                            txt = txt.Replace("legno", "").Replace("trave", "").Replace("pilastro", "").Trim();
                                            txt = clFunctionsGen.string_strip_0_in(txt);
                                            ((XmlElement)nododet).SetAttribute("numero", txt);
                                            ((XmlElement)nododet).SetAttribute("tipo", "pilastro");
                                            ((XmlElement)nododet).SetAttribute("Nodo_in", clFunctionsGen.string_strip_0_in(vtesto[Coln0].Trim()));
                                            ((XmlElement)nododet).SetAttribute("Nodo_fin", clFunctionsGen.string_strip_0_in(vtesto[Coln1].Trim()));
                                            ((XmlElement)nododet).SetAttribute("materiale", clFunctionsGen.string_strip_0_in(vtesto[Colmat].Trim()));
                                            ((XmlElement)nododet).SetAttribute("sezione", clFunctionsGen.string_strip_0_in(vtesto[Cols].Trim()));
                                            txt = "0";
                                            if (vtesto[5].Trim() != "")
                                                txt = vtesto[5].Trim();
                                            ((XmlElement)nododet).SetAttribute("Rot", clFunctionsGen.func_converti_string_to_db(txt).ToString());


                                        }
                                        catch (Exception excp)
                                        {
                                            System.Windows.Forms.MessageBox.Show("impossibile leggere i dati delle aste \n" + excp.Message);
                                        }
                                        continue;

                                    }
                                    //vuoto
                                    txt_riga = sr.ReadLine();
                                    if (txt_riga == null || txt_riga.Length < 5)
                                        break;
                                    rigaPilastroLetta = true;
                                }

                            }
                        }
                    }
                    if (txt_riga == null)
                        break;

                    // First combination layout. Each row with at least 5 characters and 4 fields
                    // gives number, type and code at columns i, i+1 and i+2.
                    if (txt_riga.Contains("Descrizione\tAgS\tAlt\tDescrizione\tDurata"))
                    {
                        vval = txt_riga.Split('\t');
                        XmlNode nodo = nodoRoot.SelectSingleNode(xCombinazioni_name);
                        if (nodo == null)
                        {
                            nodo = xmlDoc.CreateElement(xCombinazioni_name);
                            nodoRoot.AppendChild(nodo);
                        }
                        i = 0;
                        // The offset comes from the header line that was matched.
                        if (vval[0].Trim() == "")
                            i = 1;

                        trovato_testo = true;
                        while (trovato_testo)
                        {
                            // A short line, or one with fewer than 4 fields, ends the combination
                            // list.
                            txt_riga = sr.ReadLine();
                            if (txt_riga == null || txt_riga.Length < 5)
                                break;
                            vval = txt_riga.Split('\t');
                            if (vval.Length < 4)
                                break;
                            // An element is created for every row, but only appended when the row
                            // passes the test below.
                            XmlNode nododet = xmlDoc.CreateElement("combinazione");
                            try
                            {
                                ((XmlElement)nododet).SetAttribute("numero", clFunctionsGen.string_strip_0_in(vval[i].Trim()));
                                ((XmlElement)nododet).SetAttribute("tipo", vval[i + 1].Trim());
                                ((XmlElement)nododet).SetAttribute("sigla", vval[i + 2].Trim());
                                // sisma is "1" when the lowercased code contains both "sism" and
                                // "slv".
                                string sisma = "0";
                                txt = vval[i + 2].Trim().ToLower();
                                if (txt.Contains("sism") && txt.Contains("slv"))
                                    sisma = "1";
                                ((XmlElement)nododet).SetAttribute("sisma", sisma);
                                // Only rows whose code contains "slu", and whose code and type
                                // both lack "terr.", are kept. For example, "SLU 4" is kept with
                                // sisma "0", while "SLE rara" builds an element that is never
                                // appended.
                                if (txt.Contains("slu") && ! txt.Contains("terr.") && ! vval[i + 1].ToLower().Contains("terr."))
                                {
                                    nodo.AppendChild(nododet);
                                    // Each kept row also becomes a clCarico in
                                    // CombinazioniCarichi. Its description is the code, or "comb.
                                    // n.<number>" when the code is blank.
                                    clComb = new clCarico();
                                    try
                                    {
                                        // If number parsing or any later step throws, the row is
                                        // silently left out of the list, while its XML element
                                        // stays appended.
                                        clComb.numero = clFunctionsGen.func_converti_string_to_int(vval[i].Trim());
                                        clComb.descrizione = "comb. n." + clComb.numero.ToString();
                                        if (vval[i + 2].Trim() != "")
                                        {
                                            clComb.descrizione = vval[i + 2].Trim();
                                        }
                                        clComb.durata = 0;
                                        clComb.combinazione_tipo = 0;
                                        if (sisma == "1")
                                        {
                                            // A seismic row takes the last index of
                                            // Arr_durate_carico as its duration, e.g. 4 when the
                                            // array has 5 entries, and combination type 2. Other
                                            // rows keep 0 and 0.
                                            clComb.durata = clComb.Arr_durate_carico.Count() - 1;
                                            clComb.combinazione_tipo = 2;
                                        }

                                        // Rows are added in report order, and no check for
                                        // duplicate numbers is made.
                                        CombinazioniCarichi.Add(clComb);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {
                                
                            }
                        }
                        // The duration warning is shown once for each combination table found,
                        // however many rows were kept.
                        string messaggio = "Attenzione! non è stato possibile ricavare la durata minima dei carichi per le combinazioni SLU.\n";
                        messaggio += "I valori della durata del carico minimo dovranno essere impostati manualmente";
                        System.Windows.Forms.MessageBox.Show(messaggio, "WARNING", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                    }
                    if (txt_riga == null)
                        break;

                    // Second combination layout, headed by "Cmb", "Tipo", "Sigla Id" and "effetto
                    // P-delta". Its rows get the same offset, filter and clCarico handling as the
                    // first layout, and go to the same element.
                    if (txt_riga.Contains("Cmb\tTipo\tSigla Id\teffetto P-delta"))
                    {
                        vval = txt_riga.Split('\t');
                        XmlNode nodo = nodoRoot.SelectSingleNode(xCombinazioni_name);
                        if (nodo == null)
                        {
                            nodo = xmlDoc.CreateElement(xCombinazioni_name);
                            nodoRoot.AppendChild(nodo);
                        }
                        i = 0;
                        if (vval[0].Trim() == "")
                            i = 1;

                        trovato_testo = true;
                        while (trovato_testo)
                        {
                            txt_riga = sr.ReadLine();
                            if (txt_riga == null || txt_riga.Length < 5)
                                break;
                            vval = txt_riga.Split('\t');
                            if (vval.Length < 4)
                                break;
                            // Each row builds its own element before the filter decides whether to
                            // append it.
                            XmlNode nododet = xmlDoc.CreateElement("combinazione");
                            try
                            {
                                ((XmlElement)nododet).SetAttribute("numero", clFunctionsGen.string_strip_0_in(vval[i].Trim()));
                                ((XmlElement)nododet).SetAttribute("tipo", vval[i + 1].Trim());
                                ((XmlElement)nododet).SetAttribute("sigla", vval[i + 2].Trim());
                                string sisma = "0";
                                txt = vval[i + 2].Trim().ToLower();
                                if (txt.Contains("sism")  && txt.Contains("slv") )
                                    sisma = "1";
                                ((XmlElement)nododet).SetAttribute("sisma", sisma);
                                if (txt.Contains("slu") && !txt.Contains("terr.") && !vval[i + 1].ToLower().Contains("terr."))
                                {
                                    nodo.AppendChild(nododet);
                                    clComb = new clCarico();
                                    try
                                    {
                                        clComb.numero = clFunctionsGen.func_converti_string_to_int(vval[i].Trim());
                                        clComb.descrizione = "comb. n." + clComb.numero.ToString();
                                        if (vval[i + 2].Trim() != "")
                                        {
                                            clComb.descrizione = vval[i + 2].Trim();
                                        }
                                        clComb.durata = 0;
                                        clComb.combinazione_tipo = 0;
                                        if (sisma == "1")
                                        {
                                            clComb.durata = clComb.Arr_durate_carico.Count() - 1;
                                            clComb.combinazione_tipo = 2;
                                        }

                                        CombinazioniCarichi.Add(clComb);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {
                                // A failing row is dropped, and reading goes on with the next
                                // line.
                                continue;
                            }
                        }
                        string messaggio = "Attenzione! non è stato possibile ricavare la durata minima dei carichi per le combinazioni SLU.\n";
                        messaggio += "I valori della durata del carico minimo dovranno essere impostati manualmente";
                        System.Windows.Forms.MessageBox.Show(messaggio, "WARNING", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                    }

                    if (txt_riga == null)
                        break;

                    // Combined member forces: tipoNodo is "trave" or "pilastro", taken from the
                    // header. If both words appear, the "Pilas." test wins; if neither appears, it
                    // stays empty.
                    if (txt_riga.Contains("CDC\tM3 mx/mn\tM2 mx/mn\tD 2 / D 3\tQ 2 / Q 3\tPos.\tN\tV 2\tV 3\tT\tM 2\tM 3"))
                    {
                        vval = txt_riga.Split('\t');
                        string tipoNodo = "";
                        if (txt_riga.Contains("Trave"))
                        {
                            tipoNodo = "trave";
                        }
                        if (txt_riga.Contains("Pilas."))
                        {
                            tipoNodo = "pilastro";
                        }

                        // The container is reused if present; it is only cleared in the
                        // "sollecitazioni" mode.
                        XmlNode nododet = nodoRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                        if (nododet == null)
                        {
                            nododet = xmlDoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                            nodoRoot.AppendChild(nododet);
                        }
                        // One CARATTERISTICHE_ASTE_COMBINAZIONE per type is reused, so several
                        // tables of the same type append to one list. A new one gets its tipo
                        // attribute after the next read.
                        XmlNode nodo = nododet.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE[@tipo='" + tipoNodo + "']");
                        if (nodo == null)
                        {
                            nodo = xmlDoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                            nododet.AppendChild(nodo);
                        }

                        // End of file right after the header returns from the method. The finally
                        // block closes the reader, but the document is not saved and none of the
                        // steps after the try run.
                        txt_riga = sr.ReadLine();
                        if(txt_riga == null)
                        {
                            return;
                        }
                        vtesto = txt_riga.Split('\t');
                        ((XmlElement)nodo).SetAttribute("tipo", tipoNodo);
                        
                        // The line after the header is held in vtesto, and this read brings the
                        // first data row into txt_riga, where the loop below picks it up without
                        // another read.
                        txt_riga = sr.ReadLine();
                        vval = txt_riga.Split('\t');
                        i = 0;
                        if (vtesto[0].Trim() == "")
                            i = 1;
                        // UM is the field at offset i+8 of the line after the header, and UMm is
                        // its last field.
                        MaterialeUM = vtesto[i + 8].Trim();
                        ((XmlElement)nodo).SetAttribute("UM", MaterialeUM);
                        ((XmlElement)nodo).SetAttribute("UMm", vtesto[vtesto.Length - 1].Trim());

                        trovato_testo = true;
                        // n_gruppi stays 0 in this table, so the offset i is recomputed from each
                        // row's first field.
                        n_gruppi = 0;
                        while (trovato_testo)
                        {
                            // The loop starts on a line already read, either the first data row or
                            // one left by the continuation loop.
                            if (txt_riga == null || txt_riga.Length < 5)
                                break;
                            vval = txt_riga.Split('\t');
                            // Rows with fewer than 14 fields end the table, which also keeps the
                            // i+12 index in range.
                            if (vval.Length < 14)
                                break;
                            if (n_gruppi == 0)
                            {
                                i = 0;
                                if (vval[0].Trim() == "")
                                    i = 1;
                            }
                            txt = vval[vval.Length - 1];
                            // A row with a key at offset i starts a member: number at i,
                            // combination at i+1, and start values N, Vx, Vy, T, Mx and My from
                            // columns i+7 to i+12.
                            if (vval[i].Trim() != "")
                            {
                                //aste
                                try
                                {
                                    // Each member row adds a new element, so the same member under
                                    // different combinations appears once per row.
                                    XmlNode nododet1 = xmlDoc.CreateElement("asta");
                                    nodo.AppendChild(nododet1);
                                    ((XmlElement)nododet1).SetAttribute("numero", clFunctionsGen.string_strip_0_in(vval[i].Trim()));
                                    ((XmlElement)nododet1).SetAttribute("comb", vval[i + 1].Trim());
                                    
                                    // Every force is passed through func_converti_string_to_db and
                                    // written back as text.
                                    txt = vval[i + 7].Trim();
                                    txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                    ((XmlElement)nododet1).SetAttribute("N_in", txt.Trim());
                                    txt = vval[i + 8].Trim();
                                    txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                    ((XmlElement)nododet1).SetAttribute("Vx_in", txt.Trim());
                                    txt = vval[i + 9].Trim();
                                    txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                    ((XmlElement)nododet1).SetAttribute("Vy_in", txt.Trim());
                                    txt = vval[i + 10].Trim();
                                    txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                    ((XmlElement)nododet1).SetAttribute("T_in", txt.Trim());
                                    txt = vval[i + 11].Trim();
                                    txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                    ((XmlElement)nododet1).SetAttribute("Mx_in", txt.Trim());
                                    txt = vval[i + 12].Trim();
                                    txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                    ((XmlElement)nododet1).SetAttribute("My_in", txt.Trim());
                                    // Rows that follow with an empty key at i belong to the same
                                    // member and supply the _fin values.
                                    trovato_testo = true;
                                    while (trovato_testo)
                                    {
                                        // Each continuation row overwrites the _fin attributes, so
                                        // the last one before the next member holds. A null line
                                        // or one under 5 characters stops the run.
                                        txt_riga = sr.ReadLine();
                                        if (txt_riga == null || txt_riga.Length < 5)
                                            break;
                                        vtesto = txt_riga.Split('\t');
                                        // A row with a new key ends the run and stays in txt_riga
                                        // for the outer loop.
                                        if (vtesto[i].Trim() != "")
                                            break;
                                        txt = vtesto[i + 7].Trim();
                                        txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                        ((XmlElement)nododet1).SetAttribute("N_fin", txt.Trim());
                                        txt = vtesto[i + 8].Trim();
                                        txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                        ((XmlElement)nododet1).SetAttribute("Vx_fin", txt.Trim());
                                        txt = vtesto[i + 9].Trim();
                                        txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                        ((XmlElement)nododet1).SetAttribute("Vy_fin", txt.Trim());
                                        txt = vtesto[i + 10].Trim();
                                        txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                        ((XmlElement)nododet1).SetAttribute("T_fin", txt.Trim());
                                        txt = vtesto[i + 11].Trim();
                                        txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                        ((XmlElement)nododet1).SetAttribute("Mx_fin", txt.Trim());
                                        txt = vtesto[i + 12].Trim();
                                        txt = clFunctionsGen.func_converti_string_to_db(txt).ToString();
                                        ((XmlElement)nododet1).SetAttribute("My_fin", txt.Trim());

                                    }
                                }
                                catch (Exception excp)
                                {
                                    // A failure on one member is reported, and the scan resumes
                                    // from whatever line txt_riga holds.
                                    System.Windows.Forms.MessageBox.Show("impossibile leggere i dati dell'elemento " + tipoNodo + " : \n" + excp.Message);
                                }
                                // continue skips the read below, because txt_riga already holds
                                // the next member's row or the line that ended the continuation
                                // rows.
                                continue;
                            }
                            //vuoto
                            txt_riga = sr.ReadLine();
                            // A blank-key row outside a member reads the next line, and a null
                            // line or one under 5 characters ends the table.
                            if (txt_riga == null || txt_riga.Length < 5)
                                break;
                        }
                    }
                    // A null line left by the force table ends the scan before the final read.
                    if (txt_riga == null)
                        break;

                    //ora sono al tipo di dati

                    txt_riga = sr.ReadLine();
                    if (txt_riga == null)
                        break;
                }


                // If a REAZIONI_VINCOLARI element exists, the reaction table is copied onto it.
                // Row 0, column 0 is the unit, and rows 1 to 7 give value, 3D node and combination
                // for Fx, Fy, Fxy, Fz, Mx, My and Mz.
                XmlNode nRi = nodoRoot.SelectSingleNode("REAZIONI_VINCOLARI");
                if (nRi != null)
                {
                    // i is reused as the row index of the reaction table, stepping from 0 to 7.
                    i = 0;
                    ((XmlElement)nRi).SetAttribute("UM", Reazioni_Vincolari_Max[i, 0]);
                    i += 1;
                    ((XmlElement)nRi).SetAttribute("Fx_max", Reazioni_Vincolari_Max[i, 0]);
                    ((XmlElement)nRi).SetAttribute("Fx_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
                    ((XmlElement)nRi).SetAttribute("Fx_max_comb", Reazioni_Vincolari_Max[i, 2]);
                    i += 1;
                    ((XmlElement)nRi).SetAttribute("Fy_max", Reazioni_Vincolari_Max[i, 0]);
                    ((XmlElement)nRi).SetAttribute("Fy_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
                    ((XmlElement)nRi).SetAttribute("Fy_max_comb", Reazioni_Vincolari_Max[i, 2]);
                    i += 1;
                    ((XmlElement)nRi).SetAttribute("Fxy_max", Reazioni_Vincolari_Max[i, 0]);
                    ((XmlElement)nRi).SetAttribute("Fxy_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
                    ((XmlElement)nRi).SetAttribute("Fxy_max_comb", Reazioni_Vincolari_Max[i, 2]);
                    i += 1;
                    ((XmlElement)nRi).SetAttribute("Fz_max", Reazioni_Vincolari_Max[i, 0]);
                    ((XmlElement)nRi).SetAttribute("Fz_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
                    ((XmlElement)nRi).SetAttribute("Fz_max_comb", Reazioni_Vincolari_Max[i, 2]);
                    i += 1;
                    ((XmlElement)nRi).SetAttribute("Mx_max", Reazioni_Vincolari_Max[i, 0]);
                    ((XmlElement)nRi).SetAttribute("Mx_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
                    ((XmlElement)nRi).SetAttribute("Mx_max_comb", Reazioni_Vincolari_Max[i, 2]);
                    i += 1;
                    ((XmlElement)nRi).SetAttribute("My_max", Reazioni_Vincolari_Max[i, 0]);
                    ((XmlElement)nRi).SetAttribute("My_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
                    ((XmlElement)nRi).SetAttribute("My_max_comb", Reazioni_Vincolari_Max[i, 2]);
                    i += 1;
                    ((XmlElement)nRi).SetAttribute("Mz_max", Reazioni_Vincolari_Max[i, 0]);
                    ((XmlElement)nRi).SetAttribute("Mz_max_nodo3D", Reazioni_Vincolari_Max[i, 1]);
                    ((XmlElement)nRi).SetAttribute("Mz_max_comb", Reazioni_Vincolari_Max[i, 2]);
                    //reset delle reazioni vincolari ottenuti dal testo RTF
                    Reazioni_Vincolari_Max[0, 1] = "";
                }
                

            }
            catch (Exception excp)
            {
                // Any exception not handled inside a table ends the scan here. What was parsed so
                // far is still saved below.
                MessageBox.Show("Errore nella lettura dei dati Edilus. \n " + excp.Message);
            }
            finally
            {
                // The reader is closed whether the scan finished, failed or returned early.
                sr.Close();
                sr.Dispose();
            }
            // The progress bar is set to full whatever happened in the scan.
            progressbar.Value = progressbar.Maximum;

            try
            {
                // The document is written back to the working copy, and a failed save is only
                // reported.
                xmlDoc.Save(nomefilexml);
            }
            catch (Exception excp)
            {
                MessageBox.Show("Impossibile salvare il file dati Edilus\n" + excp.Message);
            }
            using (sr = new StreamReader(fileDatiRif))
            {
                sr.Close();
                sr.Dispose();
            }
            try
            {
                // The temporary text file is removed; both variables name it. Delete errors are
                // ignored.
                System.IO.File.Delete(fileDatiRif);
                System.IO.File.Delete(filename);
            }
            catch
            {
            }

            // The form is switched to the member view and the property grid refilled, now from the
            // updated document.
            imposta_form("asta");
            PG1_compila("", "");
            // The saved flag is cleared after the import.
            saved = false;
            string testo = "";

            // The follow-up question is asked when the document has no combined-force container at
            // all (outside the "sollecitazioni" mode) or when it has one with no children.
            XmlNode xCaratt = nodoRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (xCaratt == null && modo != "sollecitazioni")
            {
                testo = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            }
            // An empty container counts the same as a missing one.
            if (xCaratt != null && xCaratt.ChildNodes.Count == 0)
            {
                testo = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            }
            if (testo != "")
            {
                // The user answers Yes or No, and No ends the import here.
                DialogResult ris = MessageBox.Show(testo, "import dati sollecitazioni EDILUS", System.Windows.Forms.MessageBoxButtons.YesNo);
                if (ris == DialogResult.Yes)
                {
                    // Yes starts carica_dati_SwGen with "sollecitazioni" as the mode and "edilus"
                    // as the program.
                    carica_dati_SwGen("", "sollecitazioni", "edilus");
                }
            }
        }

    }
}
