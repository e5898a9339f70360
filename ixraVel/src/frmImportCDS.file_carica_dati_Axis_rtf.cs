/*
 * Imports member end forces from Axis printouts into this form's data. The RTF printout is turned
 * into a temporary text file by file_RTF_txt. That file is then scanned for two tab-separated
 * tables: beam end forces and truss element forces, both for all combinations. Each data row is
 * matched to a load combination already stored in the XML parameters file. Its values are
 * converted to kN and kNm and written as a semicolon-separated row to a "_sollecitazioni.dat" file
 * beside that XML. The source units go into the XML, which is saved; the temporary file is
 * deleted, the form is refreshed, and the user may be offered a second pass in "sollecitazioni"
 * mode.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// With modo equal to "sollecitazioni" the printout comes from fileSwGen_Sollecitazioni,
        /// otherwise from fileSwGen. Any failure before scanning shows a message and returns
        /// without touching the output file. The combinations must already be in the XML under
        /// xCombinazioni_name, because every data row is looked up there and rows with no match are
        /// dropped.
        /// </summary>
        private void file_carica_dati_Axis_rtf_sollecitazioni(string modo)
        {
            // The random id (0 to 99999) makes the temporary text file name differ from one run to
            // the next.
            Random r = new Random();
            int id_random = r.Next(0, 100000);

            string fileDat = this.fileDat; // file originale dati axis
            string fileDat_ext = ".dat";
            string fileDat_temp_ext = "_Axis_"; 
            // The temporary text file takes the name of the data file with its extension swapped for
            // "_Axis_" plus a random number plus ".dat". For example, "prog.dat" with id 4821
            // gives "prog_Axis_4821.dat". Only the file extension is replaced, not other text in
            // the path.
            string fileDat_temp = Path.ChangeExtension(fileDat, null) + fileDat_temp_ext + id_random + fileDat_ext;    // nuovo file con dati

            // fileRTF is a form field, so the chosen source path stays visible to other methods
            // after this call.
            fileRTF = fileSwGen;
            if (modo =="sollecitazioni")
                fileRTF = fileSwGen_Sollecitazioni;

            // Progress text is shown only in single-file mode; with multi-select on, the status
            // label is left as it is.
            if (!openFileDialog1.Multiselect)
            {
                statuslabel.Visible = true;
                statuslabel.Text = "lettura dati dalle stampe Axis - " + fileRTF + " in corso....";
            }

            FileInfo fil_fileRTF = new FileInfo(fileRTF);
            // file_RTF_txt is given the RTF path and the temporary path. A negative row count is
            // taken as failure and stops the import here.
            int n_righe = this.file_RTF_txt(fileRTF, fileDat_temp);
            if (n_righe < 0)
                return;

            string NomeFile_dat = fileDat_temp;
            // The temporary text file must exist after conversion, because everything below reads
            // from it.
            if (!File.Exists(NomeFile_dat))
            {
                MessageBox.Show("Impossibile leggere il file " + NomeFile_dat, "warning");
                return;
            }

            RTB1.Text = "";

            using (StreamReader check = new StreamReader(NomeFile_dat)) { check.Close(); check.Dispose(); }
            StreamReader sr = null;
            // This reader is kept open through the whole scan and is closed in the finally block
            // after the parsing loop.
            try { sr = new StreamReader(NomeFile_dat); } catch (Exception ex) { MessageBox.Show("impossibile aprire il file di testo per dati Axis. \n" + ex.Message); return; }

            string line = ""; bool headerEqual;

            // The XML parameters file is the shared store: it holds the combinations read earlier
            // and receives the unit attributes written below.
            string params_path = fileXmlSwGen_temp;
            XmlDocument xmlParams = new XmlDocument();
            // In "sollecitazioni" mode a missing XML means the input data was never loaded. The
            // user is warned, but the code still goes on to try creating the file.
            if (!File.Exists(params_path) && modo == "sollecitazioni")
                MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
            // crea_xmlDatiCDS is tried once. If the file still does not exist afterwards, the
            // import stops.
            if (!File.Exists(params_path))
                crea_xmlDatiCDS();
            if (!File.Exists(params_path))
            {
                MessageBox.Show("Impossibile creare il file di dati Axis");
                return;
            }
            xmlParams.Load(params_path);
            // If the loaded document has no ROOT element, one is created, so the attributes and
            // child nodes below always have a parent.
            XmlElement xRoot = xmlParams.SelectSingleNode("ROOT") as XmlElement;
            if (xRoot == null)
            {
                xRoot = xmlParams.CreateElement("ROOT");
                xmlParams.AppendChild(xRoot);
            }
            // The source printout path and the software tag "axis" are recorded on ROOT and are
            // saved along with the rest of the XML.
            xRoot.SetAttribute("fileRTF", fileRTF);
            xRoot.SetAttribute("sw", "axis");

            string l = "";
            int check_I = 0;

            // The reaction-maximum fields are reinitialised for each import: an 8-by-3 string
            // array and a new clCarico.
            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();

            headerEqual = true;

            // sollecitazioni di estremità delle aste
            XmlElement output_Axis_sollecitazioni = null;
            // This only prefetches the existing node. It is looked up again, or created, whenever
            // a table header is recognised.
            if (modo =="sollecitazioni")
                output_Axis_sollecitazioni = xRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE") as XmlElement;

            double scale_factor_forces_max = 0;
            double scale_factor_moments_max = 0;
            // The output path is the XML path with ".xml" replaced, so "prog.xml" gives
            // "prog_sollecitazioni.dat". Replace acts on every ".xml" in the full path.
            string load_file_txt = params_path.Replace(".xml", "_sollecitazioni.dat");
            bool flag_sollecitazioni_di_estremita_trave = false;
            string riga = "";

            double cgal = 0;
            try
            {
                // Any earlier output is removed, so the file holds only rows from this run.
                if (File.Exists(load_file_txt))
                {
                    File.Delete(load_file_txt);
                }
                using (StreamWriter file_sollecitazioni = new StreamWriter(load_file_txt))
                {
                    // The first two lines are a title and the column list. Every data row below
                    // follows that column order: member, end, combination, durata, ndurata, sisma,
                    // then N, Vx, Vy, Mz, Mx, My.
                    riga = "dati import sollecitazioni progetto esterno";
                    file_sollecitazioni.WriteLine(riga);
                    riga = "asta;ext;comb;durata;ndurata;sisma;N;Vx;Vy;Mz;Mx;My";
                    file_sollecitazioni.WriteLine(riga);
                    line = sr.ReadLine();
                    // Each pass tests the current line for the two table titles. When a table is
                    // consumed, line is left holding the row that ended it. That row is checked
                    // against the truss title before the next read at the bottom of the loop.
                    while (line != null)
                    {
                        // a) sollecitazioni di estremità trave
                        // "Sollecitazioni di estremità trave (Tutte le combinazioni)"
                        flag_sollecitazioni_di_estremita_trave = false;
                        // After the beam table title, blank lines are skipped. The next non-blank
                        // line must be the column header; if the file ends first, the scan stops.
                        if (line.Contains("Sollecitazioni di estremità trave (Tutte le combinazioni"))
                        {
                            flag_sollecitazioni_di_estremita_trave = true;
                            do
                            {
                                line = sr.ReadLine();
                            } while (line != null && line.Trim() == "");
                            if (line == null)
                                break;

                            string[] header_row = line.Split('\t');
                            // The header is accepted only if it has exactly 13 tab-separated
                            // columns with the expected labels in columns 1, 2, 4, 5, 6 and 7.
                            // Otherwise the table is ignored and scanning continues.
                            if (flag_sollecitazioni_di_estremita_trave && header_row.Length == 13 && header_row[1].Trim() == "Se." && header_row[2].Contains("Nome sezione") && header_row[4].Trim() == "Nodo" && header_row[5].Trim() == "Caso di carico" && header_row[6].Contains("Nx") && header_row[7].Trim().Contains("Vy"))
                            {
                                string[] row_1_array = line.Split('\t');
                                // The container and its first CARATTERISTICHE_ASTE_COMBINAZIONE
                                // child are reused if present and created only if missing. Both
                                // tables therefore write their attributes to the same element.
                                XmlNode CARATTERISTICHE_COMBINATE_ASTE = xRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                                if (CARATTERISTICHE_COMBINATE_ASTE == null)
                                {
                                    CARATTERISTICHE_COMBINATE_ASTE = xmlParams.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                                    xRoot.AppendChild(CARATTERISTICHE_COMBINATE_ASTE);
                                }
                                output_Axis_sollecitazioni = CARATTERISTICHE_COMBINATE_ASTE.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE") as XmlElement;
                                if (output_Axis_sollecitazioni == null)
                                {
                                    output_Axis_sollecitazioni = xmlParams.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                                    CARATTERISTICHE_COMBINATE_ASTE.AppendChild(output_Axis_sollecitazioni);
                                }

                                // per la prima riga (di intestazione) calcola scale factor forze scale factor momenti
                                scale_factor_forces_max = 0; scale_factor_moments_max = 0;

                                // Columns 6 and 10 of the header hold labels such as "Nx [kN]".
                                // The second space-separated token is the bracketed unit, which is
                                // stored without brackets as UM_orig and UMm_orig. A label with no
                                // space would make index 1 fail.
                                string[] UM_F = row_1_array[6].Split(' ');
                                string[] UM_MZ = row_1_array[10].Split(' ');

                                // Factors convert the source units to kN and kNm and are found by
                                // searching the whole lowercased header. The bracket on both sides
                                // keeps "[kn]" from matching "[knm]". For example, "[daN]" gives
                                // 0.01, so 250 daN becomes 2.5 kN, and "[kNcm]" gives 0.01, so 300
                                // kNcm becomes 3 kNm. If no unit matches, a factor stays 0 and
                                // every value scaled by it is written as 0.
                                cgal = 1;
                                string mn_1 = line.ToLower();
                                if (mn_1.Contains("[kg]")) scale_factor_forces_max = cgal / 100;
                                if (mn_1.Contains("[t]")) scale_factor_forces_max = 10;
                                if (mn_1.Contains("[kn]")) scale_factor_forces_max = 1;
                                if (mn_1.Contains("[dan]")) scale_factor_forces_max = cgal / 100;
                                if (mn_1.Contains("[n]")) scale_factor_forces_max = cgal / 1000;
                                if (mn_1.Contains("[kgm]")) scale_factor_moments_max = cgal / 100;
                                if (mn_1.Contains("[kgmm]")) scale_factor_moments_max = cgal / 100000;
                                if (mn_1.Contains("[kgcm]")) scale_factor_moments_max = cgal / 10000;
                                if (mn_1.Contains("[danm]")) scale_factor_moments_max = cgal / 100;
                                if (mn_1.Contains("[danmm]")) scale_factor_moments_max = cgal / 100000;
                                if (mn_1.Contains("[dancm]")) scale_factor_moments_max = cgal / 10000;
                                if (mn_1.Contains("[nm]")) scale_factor_moments_max = cgal / 1000;
                                if (mn_1.Contains("[nmm]")) scale_factor_moments_max = cgal / 1000000;
                                if (mn_1.Contains("[ncm]")) scale_factor_moments_max = cgal / 100000;
                                if (mn_1.Contains("[knm]")) scale_factor_moments_max = 1;
                                if (mn_1.Contains("[knmm]")) scale_factor_moments_max = cgal / 1000;
                                if (mn_1.Contains("[kncm]")) scale_factor_moments_max = cgal / 100;
                                // The original factors and units are recorded; the target units
                                // are always kN and kNm.
                                output_Axis_sollecitazioni.SetAttribute("scalaM_orig", scale_factor_moments_max.ToString());
                                output_Axis_sollecitazioni.SetAttribute("scalaF_orig", scale_factor_forces_max.ToString());
                                output_Axis_sollecitazioni.SetAttribute("UM", "kN"); output_Axis_sollecitazioni.SetAttribute("UMm", "kNm");
                                output_Axis_sollecitazioni.SetAttribute("UM_orig", UM_F[1].Replace("[", "").Replace("]", "")); output_Axis_sollecitazioni.SetAttribute("UMm_orig", UM_MZ[1].Replace("[", "").Replace("]", ""));

                                headerEqual = true; 
                                // trave_pos holds the code of the beam whose rows are being read.
                                // It carries over to every row until the next code appears in
                                // column 0.
                                string trave_pos = ""; int eof_check = CombinazioniCarichi.Count;  string combN = "";  string loadN = "";  
                                string trave_uscita = "";   // flag di lettura trave: "in" inizio, "fin" fine
                                // Column 5 holds the load case name used to pick the combination.
                                int check_CombN = 5;
                                // conta_righe counts rows since the last change of beam or end.
                                // Row 1 of each block is forced to combination 1 below.
                                int conta_righe = 0;

                                // headerEqual is never cleared inside this loop, so the table ends
                                // only through one of the breaks: end of file, a short row, an
                                // invalid beam code, or missing combinations.
                                while (headerEqual)
                                {
                                    line = sr.ReadLine();
                                    if (line == null)
                                        break;
                                    string[] row_0 = line.Split('\t');
                                    // A row with fewer columns than the header marks the end of
                                    // the table.
                                    if (row_0.Length < row_1_array.Length)
                                        break;

                                    // Only rows with text in column 0 (a beam code) or column 10
                                    // are processed; other rows are passed over.
                                    if (row_0[0].Trim() != "" || row_0[10].Trim() != "")
                                    {
                                        // A row with a beam code opens a new block at the start
                                        // end ("in"). The code row itself is not used as data: the
                                        // following line is read at once.
                                        if (row_0[0].Trim() != "")
                                        {
                                            trave_uscita = "in";
                                            conta_righe = 0;
                                            trave_pos = row_0[0].Trim();
                                            line = sr.ReadLine();
                                            // A dash in place of a code, or a code that converts
                                            // to 0, ends the table.
                                            if (line == null || trave_pos == "—")
                                                break;
                                            check_I = clFunctionsGen.func_converti_string_to_int(trave_pos);
                                            if (check_I == 0)
                                                break;

                                            row_0 = line.Split('\t');
                                            if (row_0.Length < row_1_array.Length)
                                                break;
                                            // If the line after the code has nothing in columns 0
                                            // and 10, it is treated as a repeated header. The loop
                                            // moves on with the same beam and end.
                                            if (row_0[0].Trim() == "" && row_0[10].Trim() == "") // is HEADER
                                                continue;
                                        }

                                        // A value other than empty or "0" in column 3 marks the
                                        // node of the far end. Rows from here on are written as
                                        // "fin" and the row count restarts.
                                        if (row_0[3].Trim() != "" && row_0[3].Trim() != "0")
                                        {
                                            trave_uscita = "fin";
                                            conta_righe = 0;
                                        }

                                        conta_righe++;

                                        combN = "";
                                        // The combination number is the load case text with "co"
                                        // and "#" removed. For example, "Co #12" becomes "co #12",
                                        // then " #12", then "12". "masse" rows and the first row
                                        // of each end block are mapped to combination 1.
                                        loadN = row_0[check_CombN].Trim().ToLower();
                                        combN = loadN.Replace("co", "").Replace("#", "").Trim();
                                        if (loadN == "masse" || conta_righe == 1) combN = "1";

                                        // Without the combinations node no row can be matched, so
                                        // the user is told and the beam table is abandoned.
                                        XmlNode CombinazioneCarichi = xRoot.SelectSingleNode(xCombinazioni_name);
                                        if (CombinazioneCarichi == null)
                                        {
                                            l = "Impossibile importare le sollecitazioni perchè manca il tabulato delle combinazioni di carico critiche (dati di input)";
                                            MessageBox.Show(l, "import sollecitazioni", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            break;
                                        }

                                        // Rows whose combination is not found, or lacks the sisma
                                        // or durata attribute, are skipped without a message.
                                        XmlNode CombN = CombinazioneCarichi.SelectSingleNode("combinazione[@numero='" + combN + "']");
                                        if (CombN != null && CombN.Attributes.GetNamedItem("sisma") != null && CombN.Attributes.GetNamedItem("durata") != null)
                                        {
                                            string durata = CombN.Attributes.GetNamedItem("durata").Value;

                                            // ndurata falls back to durata when the combination
                                            // has no ndurata attribute.
                                            string ndurata = durata;
                                            if (CombN.Attributes.GetNamedItem("ndurata") != null)
                                            {
                                                ndurata = CombN.Attributes.GetNamedItem("ndurata").Value;
                                            }

                                            // scrittura nuovo file sollecitazioni per asta
                                            riga = trave_pos + ";";
                                            riga += trave_uscita + ";";
                                            riga += combN + ";";
                                            riga += durata + ";";
                                            riga += ndurata + ";";
                                            riga += CombN.Attributes.GetNamedItem("sisma").Value + ";";
                                            // Columns 6 to 11 are read in order. The first three
                                            // are scaled as forces and the last three as moments,
                                            // so with a factor of 1 the text "12.5" is written as
                                            // 12.5.
                                            try
                                            {
                                                check_I = 6; //Nx
                                                string loadN_string_to_convert = row_0[check_I++].Trim();
                                                double loadN_to_convert = clFunctionsGen.func_converti_string_to_db(loadN_string_to_convert) * scale_factor_forces_max;
                                                riga += loadN_to_convert.ToString() + ";";

                                                // Vx
                                                loadN_string_to_convert = row_0[check_I++].Trim();
                                                loadN_to_convert = clFunctionsGen.func_converti_string_to_db(loadN_string_to_convert) * scale_factor_forces_max;
                                                riga += loadN_to_convert.ToString() + ";";

                                                // Vy
                                                loadN_string_to_convert = row_0[check_I++].Trim();
                                                loadN_to_convert = clFunctionsGen.func_converti_string_to_db(loadN_string_to_convert) * scale_factor_forces_max;
                                                // The third value has its sign reversed at the start
                                                // end only. For example, 4.0 kN at "in" is written
                                                // as -4.0.
                                                if (trave_uscita == "in") loadN_to_convert = -loadN_to_convert;
                                                riga += loadN_to_convert.ToString() + ";";

                                                // Mz
                                                loadN_string_to_convert = row_0[check_I++].Trim();
                                                loadN_to_convert = clFunctionsGen.func_converti_string_to_db(loadN_string_to_convert) * scale_factor_moments_max;
                                                riga += loadN_to_convert.ToString() + ";";

                                                // Mx
                                                loadN_string_to_convert = row_0[check_I++].Trim();
                                                loadN_to_convert = clFunctionsGen.func_converti_string_to_db(loadN_string_to_convert) * scale_factor_moments_max;
                                                // The fifth and sixth values have their sign
                                                // reversed at the far end only, the opposite of the
                                                // third value.
                                                if (trave_uscita == "fin") loadN_to_convert = -loadN_to_convert;
                                                riga += loadN_to_convert.ToString() + ";";

                                                // My
                                                loadN_string_to_convert = row_0[check_I++].Trim();
                                                loadN_to_convert = clFunctionsGen.func_converti_string_to_db(loadN_string_to_convert) * scale_factor_moments_max;
                                                if (trave_uscita == "fin") loadN_to_convert = -loadN_to_convert;
                                                riga += loadN_to_convert.ToString() + ";";
                                            }
                                            catch (Exception ex)
                                            {
                                                // A read or conversion error shows a message naming
                                                // the beam. The row built so far is still written
                                                // below, possibly with fewer than six values.
                                                MessageBox.Show("impossibile leggere le sollecitazioni dell'asta " + trave_pos + " : \n" + ex.Message);
                                            }

                                            file_sollecitazioni.WriteLine(riga);
                                        }
                                    }
                                }
                            }
                        }

                        // b) "Sollecitazioni elementi reticolari (Tutte le combinazioni)"
                        if (line == null)
                            break;
                        // The truss table is sought on the same line. header_empty starts as a
                        // one-element array so the column check below fails when the title was not
                        // seen.
                        bool flag_sollecitazioni_di_estremita_elementireticolari = false;
                        string[] header_empty = new string[1];
                        if (line.Contains("Sollecitazioni elementi reticolari (Tutte le combinazioni"))
                        {
                            flag_sollecitazioni_di_estremita_elementireticolari = true;
                            do
                            {
                                line = sr.ReadLine();
                            } while (line != null && line.Trim() == "");
                            if (line == null)
                                break;
                            header_empty = line.Split('\t');
                        }

                        bool tab_titolo_is_ok = false;
                        // The truss header must have more than five columns, with "Se." in column
                        // 1, "Nome sezione" in 2, "Caso di carico" in 4 and "Nx" in 5.
                        if (flag_sollecitazioni_di_estremita_elementireticolari && header_empty.Length > 5 && header_empty[1].Trim() == "Se.")
                            if (header_empty[2].Contains("Nome sezione") && header_empty[4].Contains("Caso di carico") && header_empty[5].Contains("Nx"))
                                tab_titolo_is_ok = true;
                        if (tab_titolo_is_ok)
                        {
                            // sequenza: codici asta, nome sez, nodo, caso di carico, Nx
                            string[] header_row;
                            header_row = line.Split('\t');
                            XmlNode CARATTERISTICHE_COMBINATE_ASTE = xRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                            if (CARATTERISTICHE_COMBINATE_ASTE == null)
                            {
                                CARATTERISTICHE_COMBINATE_ASTE = xmlParams.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                                xRoot.AppendChild(CARATTERISTICHE_COMBINATE_ASTE);
                            }
                            output_Axis_sollecitazioni = CARATTERISTICHE_COMBINATE_ASTE.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE") as XmlElement;
                            if (output_Axis_sollecitazioni == null)
                            {
                                output_Axis_sollecitazioni = xmlParams.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                                CARATTERISTICHE_COMBINATE_ASTE.AppendChild(output_Axis_sollecitazioni);
                            }

                            // per la prima riga (di intestazione) calcola scale factor forze scale factor momenti
                            scale_factor_forces_max = 0; scale_factor_moments_max = 0;

                            // Both unit tokens come from column 5, the Nx label. UMm_orig
                            // therefore receives the force unit for this table.
                            string[] UM_F = header_row[5].Split(' ');
                            string[] UM_MZ = header_row[5].Split(' ');

                            cgal = 1;
                            string mn2 = line.ToLower();
                            // The same force-unit search as for beams is used. The moment factor
                            // is then fixed at 1, because truss rows carry only an axial force.
                            if (mn2.Contains("[kg]")) scale_factor_forces_max = cgal / 100;
                            if (mn2.Contains("[t]")) scale_factor_forces_max = 10;
                            if (mn2.Contains("[kn]")) scale_factor_forces_max = 1;
                            if (mn2.Contains("[dan]")) scale_factor_forces_max = cgal / 100;
                            if (mn2.Contains("[n]")) scale_factor_forces_max = cgal / 1000;
                            // impostazioni scale factor per reticolare
                            scale_factor_moments_max = cgal;

                            // These attributes overwrite the ones written by the beam table on the
                            // same element, so the XML keeps the units of whichever table was read
                            // last.
                            output_Axis_sollecitazioni.SetAttribute("scalaM_orig", scale_factor_moments_max.ToString());
                            output_Axis_sollecitazioni.SetAttribute("scalaF_orig", scale_factor_forces_max.ToString());
                            output_Axis_sollecitazioni.SetAttribute("UM", "kN"); output_Axis_sollecitazioni.SetAttribute("UMm", "kNm");
                            output_Axis_sollecitazioni.SetAttribute("UM_orig", UM_F[1].Replace("[", "").Replace("]", "")); output_Axis_sollecitazioni.SetAttribute("UMm_orig", UM_MZ[1].Replace("[", "").Replace("]", ""));

                            headerEqual = true; int eof_check = CombinazioniCarichi.Count;  string combN = "";  string loadN = "";
                            string new_pos = "";
                            // In this table the load case is in column 4 and Nx in column 5, one
                            // column to the left of the beam layout.
                            int check_loadN = 4;
                            int conta_righe = 0;
                            while (headerEqual)
                            {
                                line = sr.ReadLine();
                                if (line == null)
                                    break;
                                string[] row_0 = line.Split('\t');
                                if (row_0.Length < header_row.Length)
                                    break;
                                // A code in column 0 starts a new element block. As with beams,
                                // the code row is skipped and the next line is the first data row.
                                if (row_0[0].Trim() != "") // se prima riga di blocco asta (codice) allora è nuovo blocco
                                {
                                    conta_righe = 0;
                                    new_pos = row_0[0].Trim();
                                    line = sr.ReadLine();
                                    if (line == null || new_pos == "—")
                                        break;

                                    // A dash or a code that converts to 0 ends the truss table.
                                    check_I = clFunctionsGen.func_converti_string_to_int(new_pos);
                                    if (check_I == 0)
                                        break;

                                    // Truss element codes are written with 10000 added, so element
                                    // 7 appears as 10007 in the output.
                                    check_I = 10000 + check_I;
                                    new_pos = check_I.ToString();

                                    row_0 = line.Split('\t');
                                    if (row_0.Length < header_row.Length)
                                        break;
                                }

                                conta_righe++;
                                combN = "";
                                loadN = row_0[check_loadN].Trim().ToLower();
                                combN = loadN.Replace("co", "").Replace("#", "").Trim();
                                // The combination number is found the same way as for beams, with
                                // "masse" rows and the first row of each block mapped to
                                // combination 1.
                                if (loadN == "masse" || conta_righe == 1) combN = "1";

                                XmlNode CombinazioneCarichi = xRoot.SelectSingleNode(xCombinazioni_name);
                                // Without the combinations node, the truss table is left silently.
                                if (CombinazioneCarichi == null)
                                    break;

                                XmlNode CombN = CombinazioneCarichi.SelectSingleNode("combinazione[@numero='" + combN + "']");
                                if (CombN != null && CombN.Attributes.GetNamedItem("sisma") != null && CombN.Attributes.GetNamedItem("durata") != null)
                                {
                                    string durata = CombN.Attributes.GetNamedItem("durata").Value;
                                    string ndurata = durata;
                                    if (CombN.Attributes.GetNamedItem("ndurata") != null)
                                    {
                                        ndurata = CombN.Attributes.GetNamedItem("ndurata").Value;
                                    }

                                    // scrittura nuovo file sollecitazioni per asta
                                    riga = new_pos + ";";
                                    riga += "in" + ";";
                                    riga += combN + ";";
                                    riga += durata + ";";
                                    riga += ndurata + ";";
                                    riga += CombN.Attributes.GetNamedItem("sisma").Value + ";";

                                    string riga_fin = new_pos + ";";
                                    riga_fin += "fin" + ";";
                                    riga_fin += combN + ";";
                                    riga_fin += durata + ";";
                                    riga_fin += ndurata + ";";
                                    riga_fin += CombN.Attributes.GetNamedItem("sisma").Value + ";";

                                    // Each matched truss row produces two output rows, "in" and
                                    // "fin". Both carry the same scaled axial force and zeros in
                                    // the other five columns. For example, Nx 30 with a factor of
                                    // 1 gives "…;30;0;0;0;0;0;" twice.
                                    check_I = 5; //Nx
                                    string loadN_string_to_convert = row_0[check_I].Trim();
                                    double loadN_to_convert = clFunctionsGen.func_converti_string_to_db(loadN_string_to_convert) * scale_factor_forces_max;
                                    riga += loadN_to_convert.ToString() + ";" + "0;0;0;0;0;"; riga_fin += loadN_to_convert.ToString() + ";" + "0;0;0;0;0;";
                                    file_sollecitazioni.WriteLine(riga);
                                    file_sollecitazioni.WriteLine(riga_fin);
                                }
                            }
                        }

                        // The outer loop advances one line per pass and stops at end of file.
                        if (line == null) break;
                        line = sr.ReadLine();
                        if (line == null) break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the scan shows one message. The rows already written stay in
                // the output file, and the XML is still saved below.
                MessageBox.Show("Errore nella lettura dei dati dei tabulati Axis. \n " + ex.Message);
            }
            finally
            {
                sr.Close(); sr.Dispose();
            }

            try
            {
                // The XML is saved with the unit attributes even after a partial scan. A save
                // failure is only reported.
                xmlParams.Save(params_path);
            }
            catch (Exception exl)
            {
                MessageBox.Show("Impossibile salvare il file dati Axis\n" + exl.Message);
            }

            using (sr = new StreamReader(NomeFile_dat)) { sr.Close(); sr.Dispose(); }

            try
            {
                // NomeFile_dat and fileDat_temp are the same path. Errors while deleting the
                // temporary file are ignored.
                File.Delete(NomeFile_dat);
                File.Delete(fileDat_temp);
            }
            catch { }

            // The form is switched to the member view and its grid refilled. Setting saved to
            // false marks unsaved changes.
            imposta_form("asta");
            PG1_compila("", "");
            saved = false;

            line = "";
            // If the member-force container is absent outside "sollecitazioni" mode, or present
            // with no children, the user is asked whether to read member loads now.
            XmlNode sollecitazioni_Carichi = xRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (sollecitazioni_Carichi == null && modo != "sollecitazioni")
            {
                line = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            }
            if (sollecitazioni_Carichi != null && sollecitazioni_Carichi.ChildNodes.Count == 0)
            {
                line = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            }

            if (line != "")
            {
                DialogResult res = MessageBox.Show(line, "import dati sollecitazioni Axis", MessageBoxButtons.YesNo);
                // Yes starts carica_dati_SwGen in "sollecitazioni" mode for "axis". That run reads
                // the printout chosen by that mode.
                if (res == DialogResult.Yes)
                {
                    carica_dati_SwGen("", "sollecitazioni", "axis");
                }
            }
        }
    }
}
