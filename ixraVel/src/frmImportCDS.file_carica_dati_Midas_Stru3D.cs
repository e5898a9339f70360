/*
 * Imports the printouts of two structural analysis programs, Midas and Stru3D, into the project
 * XML file fileXmlSwGen_temp and into the form's load lists. For Midas, the import first makes a
 * text copy of the printout when needed and counts its lines to size the progress bar. It then
 * loads or creates the XML and clears the sections that the mode replaces. Next it scans the text
 * line by line: a combination table becomes combinazione elements, and each beam force table
 * becomes asta elements whose values are converted to kN and kNm. Force rows are linked to
 * combinations by sigla, so those combinations must already be in the XML when the rows are read.
 * After saving, it refreshes the form and warns about missing data; the Stru3D import only
 * prepares the file and progress bar and hands the file to backgroundWorker1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmImportCDS : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads a Midas text printout into the project XML. modo "input" or "" rebuilds the whole
        /// ROOT, "sollecitazioni" replaces only the beam forces, and the combinations when its
        /// printout holds a combination table, and needs an XML already written by an input pass.
        /// Returns 1 when the import ran, 0 when the file, the reader or the XML could not be
        /// opened or created.
        /// </summary>
        private int file_carica_dati_Midas(string modo)
        {
            // xTemp is the path of the temporary text copy. It sits beside fileDat with its
            // extension replaced, so a fileDat of proj.dat and a draw of 4821 give
            // proj_Midas_4821.dat.
            string xTemp = "";
            // A new Random is created on each call and is used only for the suffix, drawn from 0
            // to 99999 inclusive.
            Random ran = new Random();
            tsb_stop.Visible = true;
            xTemp = Path.ChangeExtension(fileDat, null) + "_Midas_" + ran.Next(0, 100000).ToString() + ".dat";
            statuslabel.Visible = true;
            statuslabel.Text = ("lettura dati dalle stampe Midas - " + fileSwGen + " in corso....");
            // fileRTF is a form field: it picks the printout read here and is also written onto
            // ROOT further down.
            fileRTF = fileSwGen;
            if (modo == "sollecitazioni") {
                fileRTF = fileSwGen_Sollecitazioni;
            }
            // Only printouts other than .txt and under 500000 bytes are converted to the temporary
            // copy. Any printout other than .txt is read from xTemp, which therefore has to exist
            // after conversion or the File.Exists check below stops the import. The printout is
            // fileRTF, so the forces pass reads the forces printout chosen for it.
            if (new FileInfo(fileRTF).Extension != ".txt" && new FileInfo(fileRTF).Length < 500000) {
                // file_RTF_txt receives the source printout and the xTemp path, and everything
                // below reads whatever ends up at xTemp.
                file_RTF_txt(fileRTF, xTemp);
            }
            // nomefile is the file actually read from here on: the printout itself when it is
            // .txt, otherwise the temporary copy.
            string nomefile = fileRTF;
            if (new FileInfo(fileRTF).Extension != ".txt") {
                nomefile = xTemp;
            }
            if (!File.Exists(nomefile)) {
                MessageBox.Show("Impossibile leggere il file " + nomefile, "warning");
                return 0;
            }
            // The reader is opened and closed at once without reading. A file that exists but
            // cannot be opened therefore throws here, before the progress bar or the XML are
            // touched, and no catch in this method handles that exception.
            using (System.IO.StreamReader srd = new StreamReader(nomefile)) {
                srd.Close();
                srd.Dispose();
            }
            // i_max is the total line count, for example 1200 for a 1200-line printout, and
            // becomes the progress bar maximum.
            int i_max = 0;
            System.IO.StreamReader sr = null;
            // A full first pass only counts lines; the parsing below reopens the file from the
            // start with a new reader.
            using (System.IO.StreamReader srd = new StreamReader(nomefile)) {
                string rigat = "";
                while ((rigat = srd.ReadLine()) != null) {
                    i_max += 1;
                }
                srd.Close();
                srd.Dispose();
            }
            progressbar.Minimum = 0;
            progressbar.Maximum = i_max;
            progressbar.Value = 1;
            Cursor = Cursors.WaitCursor;
            // _error starts true and is cleared only when the reader opens. Any failure in the
            // constructor therefore ends the method with 0 after the message.
            bool _error = true;
            try {
                sr = new System.IO.StreamReader(nomefile);
                _error = false;
            } catch (Exception ez) {
                MessageBox.Show("impossibile aprire il file di testo per dati Midas. \n" + ez.Message);
            }
            if (_error) {
                return 0;
            }
            string riga = "";
            // unitàmis1 holds the force unit and unitàmis2 the force unit joined to the length
            // unit, both taken from the last units header seen. They persist across tables, so a
            // table with no header of its own uses the previous units. If no header has been seen,
            // both are empty and the table is skipped through a zero scale.
            string unitàmis1 = "";
            string unitàmis2 = "";
            // flag is never set to false in this method, so both row loops it guards end only
            // through their break statements.
            bool flag = true;
            int start1 = 0;
            int pos = 0;
            string[] parts;
            XmlDocument xmlDoc = new XmlDocument();
            // With no XmlResolver, loading the XML does not resolve external resources such as a
            // DTD.
            xmlDoc.XmlResolver = null;
            string file1 = fileXmlSwGen_temp;
            // The forces pass edits the XML written by an input pass, so without that file it
            // stops here with 0.
            if (!File.Exists(file1) & modo == "sollecitazioni") {
                MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
                return 0;
            }
            // crea_xmlDatiCDS is expected to create file1; the second existence check confirms it
            // did before Load is called.
            if (!File.Exists(file1)) {
                crea_xmlDatiCDS();
            }
            if (!File.Exists(file1)) {
                MessageBox.Show("Impossibile creare il file di dati Midas");
                return 0;
            }
            xmlDoc.Load(file1);
            XmlNode root = default(XmlNode);
            // If the loaded document has no ROOT element, one is created and appended as the
            // document element.
            root = xmlDoc.SelectSingleNode("ROOT");
            if (root == null) {
                root = xmlDoc.CreateElement("ROOT");
                xmlDoc.AppendChild(root);
            }
            ((XmlElement)root).SetAttribute("fileRTF", fileRTF);
            ((XmlElement)root).SetAttribute("sw", "Midas");
            string scopia = "";
            int icx1 = 0;
            int icx = 0;
            double valoredb = 0;
            // These form-level collections are reset before parsing, so the combinations read
            // below replace any left from an earlier import.
            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();
            CombinazioniCarichi.Clear();
            clCarico ccombinazioneCorrente = new clCarico();
            CondizioniCarico = new List<clCarico>();
            ListCoeffCombinazioni = new List<clCombinazioneCarico>();
            // In input mode the named sections are removed first and then RemoveAll clears every
            // remaining child and the attributes, and fileRTF and sw are set again.
            if (modo == "input" || modo == "") {
                // Each named section is detached by itself, and root.RemoveAll then clears
                // whatever is left. The result is an empty ROOT in both input modes.
                XmlNode node = default(XmlNode);
                node = root.SelectSingleNode("ARCHIVIO_MATERIALI");
                if (!(node == null)) {
                    node.ParentNode.RemoveChild(node);
                }
                node = root.SelectSingleNode("ARCHIVIO_SEZIONI");
                if (!(node == null)) {
                    node.ParentNode.RemoveChild(node);
                }
                node = root.SelectSingleNode("NODI3D");
                if (!(node == null)) {
                    node.ParentNode.RemoveChild(node);
                }
                node = root.SelectSingleNode("ASTE");
                if (!(node == null)) {
                    node.ParentNode.RemoveChild(node);
                }
                node = root.SelectSingleNode(xCondizioni_name);
                if (!(node == null)) {
                    node.ParentNode.RemoveChild(node);
                }
                root.RemoveAll();
                ((XmlElement)root).SetAttribute("fileRTF", fileRTF);
                ((XmlElement)root).SetAttribute("sw", "Midas");
            }
            // In forces mode only the beam forces are dropped, so materials, sections, nodes, ASTE
            // and the combinations survive from the input pass; a combination table in the forces
            // printout replaces the combinations when it is read.
            if (modo == "sollecitazioni") {
                // Only this section is dropped here. Modes other than input, "" and sollecitazioni
                // clear nothing.
                XmlNode node = default(XmlNode);
                node = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if (!(node == null)) {
                    node.ParentNode.RemoveChild(node);
                }
            }
            // ASTE is ensured so that force rows can append asta elements to it. In input mode it
            // is always new, because ROOT was just emptied.
            if (root.SelectSingleNode("ASTE") == null) {
                XmlNode node2 = xmlDoc.CreateElement("ASTE");
                root.AppendChild(node2);
            }
            // aste is the ASTE element and stays fixed for the whole scan; new asta elements for
            // unknown beams are appended to it.
            XmlNode aste = root.SelectSingleNode("ASTE");
            progressbar.Minimum = 0;
            progressbar.Maximum = i_max;
            progressbar.Value = 0;
            try {
                // The combination and load-condition containers are created up front. Force rows
                // therefore always find a parent to query, even when the printout holds no
                // combination table.
                XmlNode combinazioni = root.SelectSingleNode(xCombinazioni_name);
                if (combinazioni == null) {
                    combinazioni = xmlDoc.CreateElement(xCombinazioni_name);
                    root.AppendChild(combinazioni);
                }
                XmlNode condizioni = root.SelectSingleNode(xCondizioni_name);
                if (condizioni == null) {
                    condizioni = xmlDoc.CreateElement(xCondizioni_name);
                    root.AppendChild(condizioni);
                }
                // ir counts lines read by the scan and the combination block.
                int ir = 0;
                CombinazioniCarichi.Clear();
                CondizioniCarico = new List<clCarico>();
                ListCoeffCombinazioni = new List<clCombinazioneCarico>();
                // Each turn of this loop tests one line against the headers. An inner block
                // consumes further lines and leaves riga on the line that ended it; the outer loop
                // then moves past that line without testing it against the headers again.
                riga = sr.ReadLine();
                while ((riga != null)) {
                    // Spaces are removed before comparing, so the combination table header matches
                    // however its words are spaced.
                    if (riga.Replace(" ", "") == "L.COMBTYPECOMBINATIONDETAIL") {
                        XmlNode node = default(XmlNode);
                        node = root.SelectSingleNode(xCombinazioni_name);
                        if (!(node == null)) {
                            node.ParentNode.RemoveChild(node);
                        }
                        // The combination list was just removed, so combinazioni usually becomes
                        // null here and is recreated just below with the xCombinazioni_name tag.
                        combinazioni = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                        // Up to 100 lines are skipped to reach the dashed ruler under the header.
                        // riga is left on the ruler, or on the hundredth line if no ruler is
                        // found. If the file ends inside this block, riga is null and the ruler
                        // measuring below throws, which is reported by the outer catch.
                        for (icx1 = 1; icx1 <= 100; icx1++) {
                            riga = sr.ReadLine();
                            if (riga == null) {
                                break;
                            }
                            ir += 1;
                            if (riga.Trim().StartsWith("-----")) {
                                break;
                            }
                        }
                        // The ruler gives the column layout. start1 counts its leading spaces, and
                        // durataW1 and durataW2 are the lengths of its first two dash groups. For
                        // "  ---- ------- ------" that gives start1 2, durataW1 4 and durataW2 7.
                        start1 = 0;
                        int durataW1 = 0;
                        int durataW2 = 0;
                        for (icx = 0; icx <= riga.Length - 1; icx++) {
                            if (riga.Substring(icx, 1).Trim() != "") {
                                break;
                            }
                            start1 += 1;
                        }
                        scopia = riga.Trim();
                        parts = scopia.Split(new char[] { 
						' '
					});
                        // The widths are read only when the ruler has more than two
                        // space-separated groups; otherwise they stay 0.
                        if (parts.Length > 2) {
                            durataW1 = parts[0].Length;
                            durataW2 = parts[1].Length;
                        }
                        if (combinazioni == null) {
                            combinazioni = xmlDoc.CreateElement(xCombinazioni_name);
                            root.AppendChild(combinazioni);
                        }
                        if (condizioni == null) {
                            condizioni = xmlDoc.CreateElement(xCondizioni_name);
                            root.AppendChild(condizioni);
                        }
                        int lungh = 0;
                        // nuovoC is 1 for a row that starts a new combination and 0 for a
                        // continuation row, whose first column is blank.
                        int nuovoC = 1;
                        try {
                            // Combination rows are read until a blank line or the end of the file.
                            while (flag) {
                                riga = sr.ReadLine();
                                if (riga == null | riga == "") {
                                    break;
                                }
                                // Rows containing a comma are skipped, and so are rows shorter
                                // than start1 + 20 characters.
                                if (!riga.Contains(",")) {
                                    if (riga.Length >= start1 + 20) {
                                        parts = new string[10];
                                        icx = 0;
                                        pos = start1;
                                        lungh = durataW1;
                                        // The first two fixed-width columns are cut with the ruler
                                        // widths: parts[0] is the combination sigla and parts[1]
                                        // is its type.
                                        parts[icx++] = riga.Substring(pos, lungh).Trim();
                                        pos = (pos + lungh);
                                        lungh = durataW2;
                                        parts[icx++] = riga.Substring(pos, lungh).Trim();
                                        pos = (pos + lungh);
                                        if (parts[0] == "") {
                                            nuovoC = 0;
                                        }
                                        if (parts[0].Trim() != "") {
                                            nuovoC = 1;
                                        }
                                        // pos skips both columns plus two separator characters, so
                                        // the rest of the row is the sum of load terms.
                                        pos = start1 + durataW1 + durataW2 + 2;
                                        // "+ -" is first changed to " - ", then every + and -
                                        // becomes '|'. For "1.30 x G1 + 1.50 x Q1 + -0.90 x W1",
                                        // splitting then gives one entry per term, an empty entry,
                                        // and " 0.90 x W1". The signs of the coefficients are
                                        // lost.
                                        riga = riga.Replace("+ -", " - ");
                                        scopia = riga.Substring(pos, riga.Length - pos).Replace("+", "|").Replace("-", "|");
                                        string[] parts2 = scopia.Split(new char[] { 
											'|'
										});
                                        // At most eight terms fit in parts after the two column
                                        // values.
                                        for (icx = 0; icx <= Math.Min(parts.Length - 1 - 2, parts2.Length - 1); icx++) {
                                            parts[icx + 2] = parts2[icx].Replace("+", "").Replace("-", "").Trim();
                                        }
                                        scopia = parts[0];
                                        // A continuation row adds terms to the combinazione
                                        // element appended last. Only that XML element is updated;
                                        // the clCarico already added to CombinazioniCarichi keeps
                                        // its values.
                                        if (nuovoC == 0) {
                                            //prendo il nodo in cui ho inserito l'ultima combinazione e lo completo
                                            if (combinazioni.ChildNodes.Count != 0) {
                                                XmlNode pp = combinazioni.LastChild;
                                                if (!(pp == null)) {
                                                    if (!(pp.Name != "combinazione")) {
                                                        // The starting durata is the one already stored on
                                                        // the element, converted by
                                                        // carico_durata_get_from_str. An empty attribute is
                                                        // forced back to 0 just after.
                                                        ccombinazioneCorrente = new clCarico();
                                                        scopia = "0";
                                                        if (pp.Attributes.GetNamedItem("durata") != null) {
                                                            scopia = pp.Attributes.GetNamedItem("durata").Value;
                                                        }
                                                        ccombinazioneCorrente.durata = clFunctionsGen.carico_durata_get_from_str(scopia);
                                                        if (scopia == "") {
                                                            ccombinazioneCorrente.durata = 0;
                                                        }
                                                        for (icx = 0; icx <= parts2.Length - 1; icx++) {
                                                            scopia = parts2[icx].Replace("+", "").Replace("-", "").Trim();
                                                            // " x " splits a term into its coefficient and load
                                                            // name, so "1.50 x Q1" gives parts1[0] "1.50" and
                                                            // parts1[1] "Q1". Terms without " x " are ignored.
                                                            scopia = scopia.Replace(" x ", "|");
                                                            string[] parts1 = scopia.Split(new char[] { 
																'|'
															});
                                                            if (parts1.Length >= 2) {
                                                                scopia = parts1[1];
                                                                // Terms starting with G do not change durata. Unlike
                                                                // new rows, here a Qs name counts as a Q load.
                                                                if (!scopia.StartsWith("G")) {
                                                                    if (scopia.StartsWith("Q")) {
                                                                        // A Q term raises durata to at least 2 without
                                                                        // lowering a larger value. A later W term still sets
                                                                        // the wind default outright, so the last matching
                                                                        // term can win.
                                                                        ccombinazioneCorrente.durata = Math.Max(ccombinazioneCorrente.durata, 2);
                                                                    } else if (scopia.StartsWith("W")) {
                                                                        ccombinazioneCorrente.durata = ndurata_vento_default;
                                                                    } else if (scopia == "Sx" | scopia == "Sy") {
                                                                        // An Sx or Sy term makes the combination seismic
                                                                        // only when its coefficient converts to a non-zero
                                                                        // number. A seismic term sets durata 4 and sisma
                                                                        // "1".
                                                                        valoredb = clFunctionsGen.func_converti_string_to_db(parts1[0]);
                                                                        if (valoredb != 0) {
                                                                            ccombinazioneCorrente.combinazione_tipo = 2;
                                                                            ccombinazioneCorrente.durata = 4;
                                                                            ((XmlElement)pp).SetAttribute("sisma", "1");
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        ((XmlElement)pp).SetAttribute("durata", ccombinazioneCorrente.durata.ToString());
                                                    }
                                                }
                                            }
                                        } else {
                                            // comb is created for every new row but is appended
                                            // only after the row passes the type check and the
                                            // term loop.
                                            XmlElement comb = default(XmlElement);
                                            comb = xmlDoc.CreateElement("combinazione");
                                            try {
                                                // Only rows whose type reads gen.comb, compared in
                                                // lower case, become combinations. continue goes
                                                // straight to reading the next row.
                                                if (parts[1].Trim().ToLower() != "gen.comb") {
                                                    continue;
                                                }
                                                int comb_sisma = 0;
                                                ccombinazioneCorrente = new clCarico();
                                                // numero counts accepted combinations from 1 in
                                                // reading order. The third Gen.Comb row gets 3,
                                                // whatever its sigla says.
                                                ccombinazioneCorrente.numero = CombinazioniCarichi.Count + 1;
                                                ccombinazioneCorrente.combinazione_tipo = 0;
                                                ccombinazioneCorrente.descrizione = parts[0];
                                                ccombinazioneCorrente.durata = 0;
                                                CombinazioniCarichi.Add(ccombinazioneCorrente);
                                                //definizione combinazioni
                                                for (icx = 0; icx <= parts2.Length - 1; icx++) {
                                                    scopia = parts2[icx].Replace("+", "").Replace("-", "").Trim();
                                                    if (scopia == null) {
                                                        break;
                                                    }
                                                    if (scopia == "") {
                                                        continue;
                                                    }
                                                    scopia = scopia.Replace(" x ", "|");
                                                    string[] parts1 = scopia.Split(new char[] { 
														'|'
													});
                                                    if (parts1.Length >= 2) {
                                                        scopia = parts1[1].Trim();
                                                        if (!scopia.StartsWith("G")) {
                                                            // The break on a non-zero Sx or Sy term stops the
                                                            // loop, so no later term can overwrite the seismic
                                                            // durata 4.
                                                            if (scopia.StartsWith("Qs")) {
                                                                ccombinazioneCorrente.durata = ndurata_neve_default;
                                                            } else if (scopia.StartsWith("Q")) {
                                                                ccombinazioneCorrente.durata = 2;
                                                            } else if (scopia.StartsWith("W")) {
                                                                ccombinazioneCorrente.durata = ndurata_vento_default;
                                                            } else if (scopia == "Sx" | scopia == "Sy") {
                                                                valoredb = clFunctionsGen.func_converti_string_to_db(parts1[0]);
                                                                if (valoredb != 0) {
                                                                    ccombinazioneCorrente.combinazione_tipo = 2;
                                                                    ccombinazioneCorrente.durata = 4;
                                                                    comb_sisma = 1;
                                                                    break;
                                                                }
                                                                scopia = "";
                                                            }
                                                        }
                                                    }
                                                }
                                                // These five attributes are what the force rows and
                                                // the rest of the form read back. sigla is the key
                                                // that force rows match against.
                                                comb.SetAttribute("numero", ccombinazioneCorrente.numero.ToString());
                                                comb.SetAttribute("tipo", ccombinazioneCorrente.combinazione_tipo.ToString());
                                                comb.SetAttribute("sigla", ccombinazioneCorrente.descrizione);
                                                comb.SetAttribute("sisma", comb_sisma.ToString());
                                                comb.SetAttribute("durata", ccombinazioneCorrente.durata.ToString());
                                                // An exception raised while building this row is
                                                // swallowed by the empty catch, so the row is
                                                // dropped and reading goes on with the next one.
                                                combinazioni.AppendChild(comb);
                                            } catch {
                                            }
                                        }
                                    }
                                }
                            }
                            // This notice is shown once for each combination table read, whether
                            // or not any row was accepted.
                            string mess = "Attenzione!\n Sono state importate solo le combinazioni del tipo 'Gen. Comb' considerate combinazioni SLU/SLV.\n\n" + "Non è stato possibile ricavare la durata minima dei carichi per le combinazioni SLU e sono state fatte le seguenti assunzioni:\n\n" + "- per le combinazioni fondamentali (SLU) con carichi variabili (Q) è stata assunta una durata del carico media\n" + "- per le combinazioni fondamentali (SLU) con carichi variabili tipo W è stata assunta una durata del carico instantaneo (vento)\n" + "- le combinazioni con carichi 'Sx' e 'Sy' sono state assunte come sismiche (durata = istantanea).\n\n" + "I valori della durata del carico minimo potranno essere modificati manualmente nella gestione delle combinazioni di carico";
                            MessageBox.Show(mess, "INFO lettura combinazioni di calcolo", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        } catch (Exception erh) {
                            // An error that escapes the row loop ends this table's reading. The
                            // outer loop then continues from the row that failed.
                            string mess = "Impossibile leggere le combinazioni di calcolo:\n\n" + erh.Message;
                            MessageBox.Show(mess, "warning combinazioni di calcolo", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }
                    //inizio la lettura dela caratteristiche aste per combinazione
                    if (riga == null) {
                        break;
                    }
                    // The units header sets the units for the tables that follow it. "...DEFAULT
                    // PRINTOUT   Unit System : kN , m" becomes "kN , m", which gives unitàmis1
                    // "kN" and unitàmis2 "kNm".
                    if (riga.Contains("BEAM ELEMENT FORCES & MOMENTS DEFAULT PRINTOUT") && riga.Contains("Unit System")) {
						riga = riga.Replace("Unit System", "").Replace("BEAM ELEMENT FORCES & MOMENTS DEFAULT PRINTOUT", "").Replace(":", "").Trim();
                        //estraggo le unità di misura utilizzate nella tabella
                        parts = riga.Split(new char[] { 
							','
						});
                        // With no comma after the removals, the units are left unchanged from any
                        // earlier header.
                        if (parts.Length > 1) {
                            unitàmis1 = parts[0].Trim();
                            unitàmis2 = unitàmis1 + parts[1].Trim();
                        }
                    }
                    // This is the column header of a beam force table. The pieces split from it
                    // are not used; the column layout comes from the ruler read next.
                    if (riga.Contains("ELEM") & riga.Contains("MAT") & riga.Contains("SEC") & riga.Contains("AXIAL") & riga.Contains("TORSION") & riga.Contains("SHEAR-y")) {
                        scopia = riga;
						parts = scopia.Split(new char[] { 
							' '
						});
                        riga = sr.ReadLine();
                        if (riga == null) {
                            break;
                        }
                        //qui comincia l'estrazioone dei dati
                        while ((riga != null)) {
							// Blank lines are skipped until the first non-blank line, which is
							// taken as the ruler.
							if (riga == null || riga.Trim() != "") {
								break;
							}
							riga = sr.ReadLine();
                        }
                        if (riga == null) {
                            break;
                        }
                        // The ruler's leading spaces become inizioRiga, and each space-separated
                        // group becomes one column width in lung. For "  ----- --- ---- --------
                        // --" that gives inizioRiga 2 and widths 5, 3, 4, 8, 2.
                        start1 = 0;
						List<int> lung = new List<int>();
                        for (icx = 0; icx <= riga.Length - 1; icx++) {
                            if (riga.Substring(icx, 1).Trim() != "") {
                                break;
                            }
                            start1 += 1;
                        }
                        scopia = riga.Trim();
                        parts = scopia.Split(new char[] { 
							' '
						});
                        for (icx = 0; icx <= parts.Length - 1; icx++) {
                            lung.Add(parts[icx].Length);
                        }
                        // cdsinizialeComb is the attribute suffix for the row's beam end: "" here,
                        // then "_in" or "_fin" for each row.
                        string cdsinizialeComb = "";
                        XmlNode xnodecomb = null;
                        string numBeam = "";
                        int lungh = 0;
                        int inizioRiga = start1;
                        // All force tables go under one CARATTERISTICHE_COMBINATE_ASTE element.
                        XmlNode abc = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                        if (abc == null) {
                            abc = xmlDoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                            root.AppendChild(abc);
                        }
                        // No element created here gets a tipo attribute, and the parent was
                        // cleared at the start in the input and forces modes. In those modes this
                        // lookup finds nothing, so each table gets its own
                        // CARATTERISTICHE_ASTE_COMBINAZIONE.
                        XmlNode acc = abc.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE[@tipo='" + cdsinizialeComb + "']");
                        if (acc == null) {
                            acc = xmlDoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                            abc.AppendChild(acc);
                        }
                        double scalaF = 1;
                        double scalaM = 1;
                        double scalaMfin = 1;
                        ((XmlElement)acc).SetAttribute("UM", "kN");
                        ((XmlElement)acc).SetAttribute("UMm", "kNm");
                        ((XmlElement)acc).SetAttribute("UM_orig", unitàmis1);
                        ((XmlElement)acc).SetAttribute("UMm_orig", unitàmis2);
						//ottengo le scale di conversione delle forze e delle momenti
						scalaM = 0;
						// Both scales start at 0, so a unit not listed below leaves its scale at 0
						// and the whole table is skipped. scalaF converts the force unit to kN:
						// 0.01 for daN or kg, 10 for t, 0.001 for N.
						scalaF = 0;
						if (unitàmis1.ToLower() == "dan" | unitàmis1.ToLower() == "kg")scalaF = 0.01;
						if (unitàmis1.ToLower() == "t")scalaF = 10;
						if (unitàmis1.ToLower() == "kn")scalaF = 1;
						if (unitàmis1.ToLower() == "n")scalaF = 0.001;

						// The length unit is what remains of unitàmis2 after removing the force
						// unit; for "kNm" that is "m".
						scopia = unitàmis2.Replace(unitàmis1, "").Trim();
						// If unitàmis2 contains a space, its second word is taken as the length
						// unit instead.
						if (unitàmis2.Trim().Split(new char[] { 
							' '
						}).Length > 1) scopia = unitàmis2.Trim().Split(new char[] { 
							' '
						})[1].Trim();
						if (scopia.Trim() == "") scopia = unitàmis2.Replace(unitàmis1, "").Trim();
						// scalaM converts the length unit to metres. scalaMfin converts moments,
						// so N with mm gives 0.001 × 0.001 = 0.000001, and kN with cm gives 0.01.
						if (scopia == "cm")scalaM = 0.01;
						if (scopia == "mm")scalaM = 0.001;
						if (scopia == "m")scalaM = 1;
						scalaMfin = scalaF * scalaM;
						((XmlElement)acc).SetAttribute("scalaM_orig", scalaMfin.ToString());
						((XmlElement)acc).SetAttribute("scalaF_orig", scalaF.ToString());
						// With scalaMfin at 0 the row loop below does not run. The table's lines
						// are then read by the outer loop as ordinary lines.
						if (scalaMfin == 0) {
							MessageBox.Show("Unità di misura della tabella sollecitazioni non riconosciute (" + unitàmis1 + " , " + unitàmis2 + "): la tabella non è stata importata", "warning");
						}

						//azzero il numero dell'asta
						numBeam = "";
                        // numBeam keeps the last non-blank element number, so rows with a blank
                        // first column belong to the beam above them.
                        flag = true;
                        lungh = 0;
                        string combi_descr = "";
                        string combi_num = "";
                        xnodecomb = null;
                        XmlNode aa = null;
                        try {
                            // Rows are read until the end of the file, a line of underscores, or
                            // the next BEAM ELEMEN header. Lines shorter than 5 characters after
                            // trimming are ignored.
                            while (flag && scalaMfin != 0) {
                                riga = sr.ReadLine();
                                if (riga == null) {
                                    break;
                                }
                                if (riga.Trim().Length < 5) {
                                } else if (riga.Trim().StartsWith("____________") | riga.Contains("BEAM ELEMEN")) {
                                    break;
                                } else {
                                    // Each column is cut with its ruler width, and one separator
                                    // character is skipped between columns. With the widths above
                                    // and inizioRiga 2, the columns start at 2, 8, 12, 17 and 26.
                                    parts = new string[12];
                                    icx = 0;
                                    start1 = inizioRiga;
                                    lungh = lung[icx];
                                    scopia = riga.Substring(start1, lungh).Trim();
                                    start1 = (start1 + lungh + 1);
                                    parts[icx++] = scopia;
                                    if (scopia != "")
                                        numBeam = scopia;
                                    //prendo il numero dell'elemento
									lungh = lung[icx];
                                    scopia = riga.Substring(start1, lungh).Trim();
                                    start1 = (start1 + lungh + 1);
                                    //prendo il nodo iniziale
									parts[icx++] = scopia;
									lungh = lung[icx];
                                    scopia = riga.Substring(start1, lungh).Trim();
                                    start1 = (start1 + lungh + 1);
                                    //prendo il nodo finale
									parts[icx++] = scopia;
									lungh = lung[icx];
                                    scopia = riga.Substring(start1, lungh).Trim();
                                    start1 = (start1 + lungh + 1);
                                    //prendo il riferimento al caso dl elemento
									parts[icx++] = scopia;
									lungh = lung[icx];
                                    scopia = riga.Substring(start1, lungh).Trim();
                                    start1 = (start1 + lungh + 1);
                                    parts[icx++] = scopia;
									// The fifth column holds the beam end: "J" selects the "_fin"
									// attributes, and any other value selects "_in".
									cdsinizialeComb = "_in";
									if (scopia == "J") cdsinizialeComb = "_fin";
									// start1 is reused here as an index into parts, not as a
									// position.
									start1 = 0;
                                    // A row with an element number creates an ASTE asta with
                                    // material and section taken from the second and third
                                    // columns, unless that number already exists. An existing
                                    // asta, such as one kept from the input pass, is not updated.
                                    if (parts[0] != "") {
										combi_descr = parts[start1].Trim();
										xnodecomb = root.SelectSingleNode("ASTE/asta[@numero='" + combi_descr + "']");
                                        if (xnodecomb == null) {
                                            xnodecomb = xmlDoc.CreateElement("asta");
                                            aste.AppendChild(xnodecomb);
											((XmlElement)xnodecomb).SetAttribute("numero", combi_descr);
											((XmlElement)xnodecomb).SetAttribute("materiale", parts[start1 + 1].Trim());
											((XmlElement)xnodecomb).SetAttribute("sezione", parts[start1 + 2].Trim());
                                        }
                                    }
									if (numBeam != "") {
                                        if (parts[3] != "") {
                                            aa = xmlDoc.CreateElement("asta");
                                            acc.AppendChild(aa);
                                            ((XmlElement)aa).SetAttribute("numero", numBeam);
											combi_descr = parts[3].Trim();
                                            if (combi_descr != "") {
                                                // The sigla must match a combinazione stored under
                                                // COMBINAZIONI_CALCOLO. If none matches, the new
                                                // element is removed and the row skipped. Rows after
                                                // it with a blank combination column then write to
                                                // that detached element, and their values are not
                                                // saved.
                                                XmlNode ccomb = root.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@sigla='" + combi_descr.Trim() + "']");
                                                if (ccomb == null) {
                                                    acc.RemoveChild(aa);
                                                    continue;
                                                }
                                                // comb stores the combination's numero as assigned
                                                // by the combination table.
                                                combi_num = ccomb.Attributes.GetNamedItem("numero").Value;
                                                ((XmlElement)aa).SetAttribute("comb", combi_num);
                                                ((XmlElement)aa).SetAttribute("comb_descr", combi_descr);
                                            }
                                        }
                                        // The trimmed row goes through
                                        // string_replace_char_continuos with a space and '|', and
                                        // the result is split on '|'. The values are read from the
                                        // right, so columns of varying width to their left do not
                                        // matter.
                                        scopia = clFunctionsGen.string_replace_char_continuos(riga.Trim(), System.Convert.ToChar(" "), System.Convert.ToChar("|"));
                                        string[] parts2 = scopia.Split(new char[] { 
											'|'
										});
                                        icx = parts2.Length - 1;
                                        // The last six entries, read right to left, are My, Mx and
                                        // Mz, scaled by scalaMfin, then Vy, Vx and N, scaled by
                                        // scalaF. A kN/cm row ending "-40.0 2.5 1.2 0.30 150.0
                                        // 85.0" gives N -40, Vx 2.5, Vy 1.2, Mz 0.003, Mx 1.5 and
                                        // My 0.85.
                                        valoredb = clFunctionsGen.func_converti_string_to_db(parts2[icx--].Trim());
                                        scopia = (valoredb * scalaMfin).ToString();
                                        ((XmlElement)aa).SetAttribute("My" + cdsinizialeComb, scopia);
                                        valoredb = clFunctionsGen.func_converti_string_to_db(parts2[icx--].Trim());
                                        scopia = (valoredb * scalaMfin).ToString();
                                        ((XmlElement)aa).SetAttribute("Mx" + cdsinizialeComb, scopia);
                                        valoredb = clFunctionsGen.func_converti_string_to_db(parts2[icx--].Trim());
                                        scopia = (valoredb * scalaMfin).ToString();
                                        ((XmlElement)aa).SetAttribute("Mz" + cdsinizialeComb, scopia);
                                        valoredb = clFunctionsGen.func_converti_string_to_db(parts2[icx--].Trim());
                                        scopia = (valoredb * scalaF).ToString();
                                        ((XmlElement)aa).SetAttribute("Vy" + cdsinizialeComb, scopia);
                                        valoredb = clFunctionsGen.func_converti_string_to_db(parts2[icx--].Trim());
                                        scopia = (valoredb * scalaF).ToString();
                                        ((XmlElement)aa).SetAttribute("Vx" + cdsinizialeComb, scopia);
                                        valoredb = clFunctionsGen.func_converti_string_to_db(parts2[icx--].Trim());
                                        scopia = (valoredb * scalaF).ToString();
                                        ((XmlElement)aa).SetAttribute("N" + cdsinizialeComb, scopia);
                                    }
                                }
                            }
                        } catch (Exception ex) {
                            // An error ends this table's rows. What was already written to the XML
                            // stays.
                            MessageBox.Show("Errore in fase di lettura delle sollecitazioni aste:\n\n" + ex.Message);
                        }
                    }
                    if (riga == null) {
                        break;
                    }
                    // The outer loop advances one line. A line that ended an inner block has
                    // therefore already been passed over.
                    riga = sr.ReadLine();
                    ir += 1;
                    if (riga == null) {
                        break;
                    }
                }
            } catch (Exception ex) {
                // Any error that escapes the scan is reported here, and the finally block still
                // closes the reader.
                MessageBox.Show("Errore nella lettura dei dati Midas. \n " + ex.Message);
            } finally {
                sr.Close();
                sr.Dispose();
            }
            try {
                // The XML is saved even after errors were reported, so data read up to the failure
                // is kept.
                xmlDoc.Save(file1);
            } catch (Exception ex) {
                MessageBox.Show("Impossibile salvare il file dati Midas\n" + ex.Message);
            }
            using (System.IO.StreamReader srd = new StreamReader(nomefile)) {
                srd.Close();
                srd.Dispose();
            }
            try {
                // The temporary copy is deleted whether or not it was created. Errors from the
                // delete are ignored.
                File.Delete(xTemp);
            } catch {
            }
            statuslabel.Text = ("lettura dati dalle stampe Midas - " + fileSwGen + " terminata");
            tsb_stop.Visible = false;
            tsb_stop.Tag = "oK";
            // The form is refreshed with imposta_form("asta") and PG1_compila. saved = false then
            // marks the project as changed.
            imposta_form("asta");
            PG1_compila("", "");
            saved = false;
            string message = "";
            XmlNode chp = default(XmlNode);
            // message is used only as a flag for missing forces. Its question text is replaced by
            // the summary below.
            chp = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            // In input mode, a missing forces section also counts as missing forces. In the forces
            // pass, only an empty section does.
            if (chp == null & modo != "sollecitazioni") {
                message = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            }
            if (!(chp == null)) {
                if (chp.ChildNodes.Count == 0) {
                    message = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
                }
            }
            List<string> mex = new List<string>();
            // Nothing in this method writes these archives. They are present only if the loaded
            // XML already had them and the mode did not clear them.
            if (root.SelectSingleNode("ARCHIVIO_MATERIALI") == null) {
                mex.Add("nella relazione non è presente l'archivio dei materiali,\nla classe del legno di travi e colonne presenti nelle unioni andrà assegnata manualmente\n");
            }
            if (root.SelectSingleNode("ARCHIVIO_SEZIONI") == null) {
                mex.Add("nella relazione non è presente l'archivio delle sezioni,\nle sezioni di travi e colonne presenti nelle unioni andranno definite munualmente\n");
            }
            if (message != "") {
                mex.Add("nella relazione non sono presenti sollecitazioni delle aste");
            }
            // All warnings are joined into one message after the header line.
            if (mex.Count > 0) {
                message = "Lettura dei dati terminata:\n\n";
                foreach (string mex1 in mex) {
                    message += mex1;
                }
                MessageBox.Show(message, "warning import dati", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            // 1 is returned whenever the scan was reached, even when errors were shown along the
            // way.
            return 1;
        }

        /// <summary>
        /// Prepares a Stru3D import and starts it on backgroundWorker1 with the chosen file name.
        /// It returns at once, leaving the parsing to the worker. modo "auto" also sets GlobalMode
        /// to "auto_stru3D" before anything else.
        /// </summary>
        private void file_carica_dati_Stru3D(string modo)
        {
            string xTemp = "";
            Random ran = new Random();
            tsb_stop.Visible = true;
            if (modo == "auto")
            {
                GlobalMode = "auto_stru3D";
            }
            // The temporary name is built as for Midas, with a _Stru3D_ part and a random number
            // from 0 to 99999.
            xTemp = Path.ChangeExtension(fileDat, null) + "_Stru3D_" + ran.Next(0, 100000).ToString() + ".dat";
            statuslabel.Visible = true;
            statuslabel.Text = ("lettura dati dalle stampe Stru3D - " + fileSwGen + " in corso....");
            fileRTF = fileSwGen;
            if (modo == "sollecitazioni")
            {
                fileRTF = fileSwGen_Sollecitazioni;
            }
            // Here the test is on fileSwGen: conversion of fileRTF into xTemp runs only when
            // fileSwGen is .txt and under 500000 bytes.
            if (new FileInfo(fileSwGen).Extension == ".txt" && new FileInfo(fileSwGen).Length < 500000)
            {
                file_RTF_txt(fileRTF, xTemp);
            }
            // The worker reads fileSwGen directly when it is .txt or .kff, and xTemp for any other
            // extension.
            string nomefile = fileSwGen;
            if ((new FileInfo(fileSwGen).Extension != ".txt" & new FileInfo(fileSwGen).Extension != ".kff"))
            {
                nomefile = xTemp;
            }
            // A missing file ends the import with a message; the worker is not started.
            if (!File.Exists(nomefile))
            {
                MessageBox.Show("Impossibile leggere il file " + nomefile, "warning");
                return;
            }
            // As in the Midas import, opening and closing a reader makes an unreadable file throw
            // here, before the worker starts.
            using (System.IO.StreamReader srd = new StreamReader(nomefile))
            {
                srd.Close();
                srd.Dispose();
            }
            // i_max is the line count used as the progress bar maximum for the worker's progress.
            int i_max = 0;
            
            using (System.IO.StreamReader srd = new StreamReader(nomefile))
            {
                string rigat = "";
                while ((rigat = srd.ReadLine()) != null)
                {
                    i_max += 1;
                }
                srd.Close();
                srd.Dispose();
            }
            progressbar.Minimum = 0;
            progressbar.Maximum = i_max;
            progressbar.Value = 1;
            Cursor = Cursors.WaitCursor;
            // nomefile reaches the DoWork handler as its argument. RunWorkerAsync throws if the
            // worker is still busy with an earlier import.
            backgroundWorker1.RunWorkerAsync(nomefile);
            // saved is cleared as soon as the worker starts, before any data has been read.
            saved = false;
        }
    }
}
