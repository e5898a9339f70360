/*
 * Models one aluminium material: alloy, temper and product-form codes, elastic and thermal
 * constants, and strength values. The strength values are loaded from a semicolon-separated
 * archive file, matched by alloy, temper and thickness. The same archive (by default
 * files/alupm.dat beside the executable) is scanned to list the alloys and the tempers of one
 * alloy. inizializza_ListForme builds the product-form table and those two lists, and it runs
 * lazily whenever List_forme is empty. imposta_caratteristiche_meccaniche clears and then refills
 * the strength fields. xml_read and xml_write move every scalar field and the Parametri list to
 * and from an XML element.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;



namespace ixraVel
{
    /// <summary>
    /// All state lives in public fields with defaults, so a fresh instance already carries lega
    /// 6082, temper T6 and form SH. Callers change fields directly and then call
    /// imposta_caratteristiche_meccaniche to bring the strength values in line with them.
    /// </summary>
    public class clMaterialeAlluminio
    {
        /// <summary>
        /// Only round-tripped through the XML attribute of the same name; nothing else in this
        /// class reads it.
        /// </summary>
        public int numero = 1;
        /// <summary>
        /// Like numero, this is only read and written as an XML attribute here.
        /// </summary>
        public int num_archivio = 0;
        /// <summary>
        /// Compared exactly, as a string, against column 1 of the archive rows, so surrounding
        /// whitespace or a different spelling prevents any match.
        /// </summary>
        public string lega = "6082";
        /// <summary>
        /// Free text copied to and from XML unchanged; the strength lookup does not use it.
        /// </summary>
        public string descrizione = "";
        /// <summary>
        /// Must equal one of the slash-separated entries in column 3 of an archive row exactly;
        /// sf_codice and sf_numero split it into its letter and its number.
        /// </summary>
        public string stato_fisico = "T6";
        /// <summary>
        /// An empty value is replaced by the first List_forme code (SH) the next time
        /// opt_laminato_estruso_forgiato or List_semilavorati_disponibili runs.
        /// </summary>
        public string forma_semilavorato = "SH";
        /// <summary>
        /// Stored and round-tripped as text only; no calculation in this class depends on it.
        /// </summary>
        public string classe_durabilita = "B";
        /// <summary>
        /// Holds an RGB triple as text; xml_write and xml_read do not include it.
        /// </summary>
        public string PenColor = "(184, 197, 197)";
        /// <summary>
        /// Round-tripped through XML as an integer; nothing in this class indexes lavorazioni with
        /// it.
        /// </summary>
        public int lavorazione = 0;
        public string[] lavorazioni = new string[2] { "plastica", "fonderia" };
        // modulo elastico
        public double E = 70000;
        // modulo elastico tangenziale
        public double G = 27000;
        // coeff. di Poisson
        public double ni = 0.3;
        // coeff. di dilatazione termica
        public double alfaT = 23 * Math.Pow(10, -6);
        // peso specifico
        public double ro = 2700;
        // resistenza a snervamento
        public double f0;
        // resistenza a rottura
        public double fu;
        // allungamento percentuale a rottura
        public double A50_perc;
        // resistenza ad snervamento area infusa
        public double f0_haz;
        // resistenza a rottura area infusa
        public double fu_haz;
        // peso specifico area infusa
        public double ro0_haz;
        // peso specifico minimo area infusa
        public double rou_haz;
        // tipo di instabilita secondo NTC 
        public string BC = "";
        // nucmero parametri
        public int np;
        // spessore della lamiera o della parete
        public double spessore;
        // elenco parametri esecutivi
        public List<clParametro> Parametri = new List<clParametro>();
        /// <summary>
        /// Holds {code, "EN AW " + code} pairs, rebuilt by inizializza_ListForme from every archive
        /// row whose alloy column is not blank.
        /// </summary>
        public List<string[]> ListLeghe = new List<string[]>();
        /// <summary>
        /// Holds the tempers of the current lega as one-element arrays, rebuilt by
        /// inizializza_ListForme; a temper listed on several rows appears once per row.
        /// </summary>
        public List<string[]> ListStatoFisico = new List<string[]>();
        // definisce il tipo di semilavorato si alluminio
        public List<string[]> List_forme = new List<string[]>();

        /// <summary>
        /// Builds the display name from the current fields: lega 6082 and stato_fisico T6 give "EN
        /// AW-6082 T6", with a hyphen, unlike the "EN AW " labels in ListLeghe.
        /// </summary>
        public string denominazione()
        {
            return "EN AW-" + lega + " " + stato_fisico;
        }
        /// <summary>
        /// Tests a lower-cased copy for h, then t, then o, and the first hit in that order wins.
        /// "T6" gives "T" and "H14" gives "H". A temper containing none of the three letters gives
        /// an empty string.
        /// </summary>
        public string sf_codice()
        {
            if (stato_fisico.ToLower().Contains("h")) return "H";
            if (stato_fisico.ToLower().Contains("t")) return "T";
            if (stato_fisico.ToLower().Contains("o")) return "O";
            return "";
        }
        /// <summary>
        /// Removes the letter returned by sf_codice and every "A", then converts the rest through
        /// clFunctionsGen. For example, "T6" leaves "6" and "H111" leaves "111". Replace is
        /// case-sensitive, so a lower-case temper keeps its letter in the text passed on.
        /// </summary>
        public int sf_numero()
        {
            string s = stato_fisico.Replace(sf_codice(), "");
            s = s.Replace("A", "");
            return clFunctionsGen.func_converti_string_to_int(s);
        }
        /// <summary>
        /// Groups the product form into 0, 1 or 2, as named by the trailing comments, and returns
        /// -1 for any other code. EP, although it is in List_forme, is not tested and so yields -1.
        /// </summary>
        public int opt_laminato_estruso_forgiato()
        {
            // On a fresh object this triggers inizializza_ListForme and, with it, two archive
            // scans, which can show message boxes if the file is missing.
            if (List_forme.Count == 0) inizializza_ListForme();
            // Makes sure the code is not empty before matching; List_forme[0][0] is SH because
            // inizializza_ListForme adds it first.
            if (forma_semilavorato == "") forma_semilavorato = List_forme[0][0];
            if (forma_semilavorato == "SH") return 0;// foglio
            if (forma_semilavorato == "ST") return 0; // nastro
            if (forma_semilavorato == "PL") return 0;// piastra
            if (forma_semilavorato == "ET") return 1;// tubo estruso
            if (forma_semilavorato == "ER/B") return 1; // asta o barra estrusa
            if (forma_semilavorato == "DT") return 1; // tubo trafilato
            if (forma_semilavorato == "FO") return 2; // forgiato

            // Reached for EP and for any code outside the table.
            return -1;
        }
        /// <summary>
        /// elenca i semilavorati disponibili per la lega scelta
        /// </summary>
        /// <returns></returns>
        public string[] List_semilavorati_disponibili()
        {
            // Uses the same lazy setup as opt_laminato_estruso_forgiato, including the possible
            // rewrite of forma_semilavorato, although the result below depends only on lega.
            if (List_forme.Count == 0) inizializza_ListForme();
            if (forma_semilavorato == "") forma_semilavorato = List_forme[0][0];
            // The alloy code becomes an integer for the lookup chain; for example, lega "6060"
            // selects ET, EP, ER/B and DT.
            int sf = clFunctionsGen.func_converti_string_to_int(lega);


            if (sf == 3004) return new string[3] { "SH", "ST", "PL" };
            if (sf == 3005) return new string[3] { "SH", "ST", "PL" };
            if (sf == 3103) return new string[6] { "SH", "ST", "PL", "ET", "EP", "ER/B" };
            if (sf == 5005) return new string[3] { "SH", "ST", "PL" };
            if (sf == 5049) return new string[3] { "SH", "ST", "PL" };
            if (sf == 5052) return new string[7] { "SH", "ST", "PL", "ET", "EP", "ER/B", "DT" };
            if (sf == 5083) return new string[8] { "SH", "ST", "PL", "ET", "EP", "ER/B", "DT", "FO" };
            if (sf == 5454) return new string[6] { "SH", "ST", "PL", "ET", "EP", "ER/B" };
            if (sf == 5754) return new string[8] { "SH", "ST", "PL", "ET", "EP", "ER/B", "DT", "FO" };
            if (sf == 6060) return new string[4] { "ET", "EP", "ER/B", "DT" };
            if (sf == 6061) return new string[7] { "SH", "ST", "PL", "ET", "EP", "ER/B", "DT" };
            if (sf == 6063) return new string[4] { "ET", "EP", "ER/B", "DT" };
            if (sf == 6005) return new string[3] { "ET", "EP", "ER/B" };
            if (sf == 6082) return new string[8] { "SH", "ST", "PL", "ET", "EP", "ER/B", "DT", "FO" };
            if (sf == 6106) return new string[1] { "EP" };
            if (sf == 7020) return new string[7] { "SH", "ST", "PL", "ET", "EP", "ER/B", "DT" };
            if (sf == 8011) return new string[3] { "SH", "ST", "PL" };

            // An alloy absent from the chain yields an empty array, not null, so callers can
            // iterate the result without checking.
            return new string[0];
        }
        /// <summary>
        /// inizializza i dati sulle forme standard di semilavorati, secondo le EN 485/755/754/586
        /// </summary>
        public void inizializza_ListForme()
        {
            // Replaces the table instead of appending, so repeated calls keep exactly eight rows,
            // each {code, description, standard}.
            List_forme = new List<string[]>();
            List_forme.Add(new string[3] { "SH", "foglio", "EN 485" });
            List_forme.Add(new string[3] { "ST", "nastro", "EN 485" });
            List_forme.Add(new string[3] { "PL", "piastra", "EN 485" });
            List_forme.Add(new string[3] { "ET", "tubo estruso", "EN 755" });
            List_forme.Add(new string[3] { "EP", "profilo estruso", "EN 755" });
            List_forme.Add(new string[3] { "ER/B", "asta o barra estrusa", "EN 755" });
            List_forme.Add(new string[3] { "DT", "tubo trafilato", "EN 754" });
            List_forme.Add(new string[3] { "FO", "forgiato", "EN 586" });
            // An empty lega argument switches get_List_Allumini into alloy-listing mode.
            ListLeghe = get_List_Allumini("", "", 0);
            // Uses the lega current at call time, so this method must run again after lega
            // changes; both calls reread the archive from disk.
            ListStatoFisico = get_List_Allumini("", lega, 0);
        }
        /// <summary>
        /// Loads the strength fields for the current lega, stato_fisico and thickness, returning an
        /// empty string on success or a message describing the failure. A positive spess overrides
        /// spessore for this lookup only. E, G, ni, alfaT and ro are never touched here.
        /// </summary>
        public string imposta_caratteristiche_meccaniche(double spess = 0, string filename = "")
        {
            // imposta spessore
            double spx = spessore;
            // Zero or a negative spess means the stored spessore is used.
            if (spess > 0) spx = spess;

            // apre il file con i dati degli allumini
            if (filename == "" || !File.Exists(filename))
            {
                // A caller-supplied path that does not exist is also replaced by this default
                // under Application.StartupPath.
                filename = Path.Combine(Path.Combine(Application.StartupPath, "files"), "alupm.dat");
            }
            // Returned before the reset below, so a missing file leaves the previous strength
            // values in place.
            if (!File.Exists(filename)) return "Impossibile trovare il file delle caratteristiche meccaniche alluminio:\n" + filename;

            // inizializza
            f0 = 0;
            // Together with f0, every file-driven field is cleared first, so any failure return
            // below leaves them at zero or empty rather than at stale values.
            fu = 0;
            A50_perc = 0;
            f0_haz = 0;
            fu_haz = 0;
            ro0_haz = 0;
            rou_haz = 0;
            BC = "";
            np = 0;

            // Checked after the reset, so an empty temper also clears the strengths.
            if (stato_fisico == "") return "Stato fisico non impostato";

            int sf = sf_numero();
            int opt = opt_laminato_estruso_forgiato();
            string codiceSF = sf_codice();

            string myData = null;
            string[] sTemp0 = new string[0];
            string[] sTemp = new string[0];
            string error = "";
            // tenta di leggere il file
            try
            {
                // The expected layout is a header line of at least 15 semicolon-separated names,
                // followed by data rows. In each row, column 1 is the alloy (blank on continuation
                // rows of the same alloy) and column 3 holds slash-separated tempers. Columns 4
                // and 5 hold numbers compared against the thickness.
                using (StreamReader infile = new StreamReader(filename))
                {
                    string strLine = infile.ReadLine();
                    if (strLine == null) error = "Impossibile leggere le caratteristiche meccaniche del materiale alluminio:\nfile vuoto";
                    else
                    {
                        // The header stays in sTemp0 because its names later decide which data
                        // column feeds which field.
                        sTemp0 = strLine.Split(';');
                        // controlla il file
                        if (sTemp0.Length < 15)
                        {
                            // A header with fewer than 15 fields is reported with the same message
                            // as an empty file.
                            error = "Impossibile leggere le caratteristiche meccaniche del materiale alluminio:\nfile vuoto";
                        }
                        else
                        {
                            // Column positions used for matching are fixed; only the value
                            // assignment after the scan is driven by header names.
                            int o_lega = 1;
                            int o_np = 3;
                            int o_f0 = 4;
                            int o_s = 5;

                            strLine = infile.ReadLine();
                            sTemp = strLine.Split(';');
                            // cerca la riga del materiale cercato
                            while (strLine != null)
                            {
                                sTemp = strLine.Split(';');
                                // A row with fewer fields than the header ends the search, so a
                                // short or blank line acts as the end of the data.
                                if (sTemp.Length < sTemp0.Length)
                                {
                                    break;
                                }
                                else // matieriale ok
                                {
                                    // An exact match on the alloy column; from here the inner loop
                                    // walks this row and its continuation rows.
                                    if (sTemp[o_lega] == lega)
                                    {
                                        while (strLine != null)
                                        {
                                            string[] sFindP = sTemp[o_np].Split('/');
                                            foreach (string sFind in sFindP)
                                            {
                                                // Each slash-separated temper must equal
                                                // stato_fisico exactly, including case.
                                                if (sFind == stato_fisico)
                                                {
                                                    // trovato stato fisico!
                                                    double f0x = clFunctionsGen.func_converti_stringE_to_db(sTemp[o_f0]);
                                                    double spx1 = clFunctionsGen.func_converti_stringE_to_db(sTemp[o_s]);

                                                    // A row is accepted when column 5 is at least the
                                                    // thickness and column 4 is zero or strictly below
                                                    // it. With thickness 10, a row with 5 and 15 is
                                                    // taken, but a row with 10 and 20 is not, because 10
                                                    // < 10 fails. With thickness 0, only rows whose
                                                    // column 4 is zero or negative can match.
                                                    if (spx1 >= spx)
                                                    {
                                                        if (f0x == 0 || f0x < spx)
                                                        {
                                                            myData = strLine;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // Stops at the first accepted row, so earlier rows
                                            // take precedence over later ones for the same temper
                                            // and thickness.
                                            if (myData != null) break;
                                            strLine = infile.ReadLine();
                                            if (strLine == null) break;
                                            sTemp = strLine.Split(';');

                                            // A non-blank alloy column means the next alloy has
                                            // started, which ends this alloy's block without a
                                            // match.
                                            if (sTemp[o_lega] != "") break;
                                        }
                                    }
                                }
                                if (myData != null) break;
                                strLine = infile.ReadLine();

                            }
                        }
                    }
                }
                // Header problems return their message here; an exception skips this check and
                // goes to the catch.
                if (error != "")
                {
                    return error;
                }
            }
            catch (Exception)
            {
                // The exception is only shown in a message box; execution then continues to the
                // not-found return below unless a row had already been captured.
                MessageBox.Show("Errore 24246 in fase di lettura file", "error reading", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            if (myData == null)
            {
                return "Impossibile trovare i dati del materiale alluminio in archivio";
            }
            else
            {
                // assegna le caratteristiche meccaniche
                string[] sTemp1 = myData.Split(';');
                // Header names pick the target field, so strength columns may sit anywhere in the
                // row. Names not tested here are ignored. A tested name missing from the header
                // leaves its field at the reset value.
                for (int i = 0; i < sTemp0.Length; i++)
                {
                    if (sTemp0[i] == "f0") f0 = clFunctionsGen.func_converti_string_to_db(sTemp1[i]);
                    if (sTemp0[i] == "fu") fu = clFunctionsGen.func_converti_string_to_db(sTemp1[i]);
                    if (sTemp0[i] == "f0,haz") f0_haz = clFunctionsGen.func_converti_string_to_db(sTemp1[i]);
                    if (sTemp0[i] == "fu,haz") fu_haz = clFunctionsGen.func_converti_string_to_db(sTemp1[i]);
                    if (sTemp0[i] == "A50") A50_perc = clFunctionsGen.func_converti_string_to_db(sTemp1[i]);
                    if (sTemp0[i] == "ro,haz") ro0_haz = clFunctionsGen.func_converti_string_to_db(sTemp1[i]);
                    if (sTemp0[i] == "ru,haz") rou_haz = clFunctionsGen.func_converti_string_to_db(sTemp1[i]);
                    if (sTemp0[i] == "BC") BC = sTemp1[i];
                    if (sTemp0[i] == "np") np = clFunctionsGen.func_converti_string_to_int(sTemp1[i]);
                }
            }

            // An empty string signals success to the caller.
            return "";
        }
        /// <summary>
        /// Scans the archive in one of two modes. With lega empty, it returns every alloy as {code,
        /// "EN AW " + code}. With a lega given, it returns each temper of that alloy's rows as
        /// one-element arrays. Problems are shown in message boxes, and the list gathered so far is
        /// returned, never null.
        /// </summary>
        public List<string[]> get_List_Allumini(string filename, string lega, double spessx)
        {
            // apre il file con i dati degli allumini
            if (filename == "" || !File.Exists(filename))
            {
                // Applies the same default-path rule as imposta_caratteristiche_meccaniche.
                filename = Path.Combine(Path.Combine(Application.StartupPath, "files"), "alupm.dat");
            }
            List<string[]> ListA = new List<string[]>();

            string myData = null;
            if (!File.Exists(filename))
            {
                // Unlike imposta_caratteristiche_meccaniche, which returns its message, this
                // method shows the error itself and yields an empty list.
                MessageBox.Show("Impossibile trovare il file delle caratteristiche meccaniche alluminio:\n" + filename, "archivio allumini", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return ListA;
            }
            string[] sTemp0 = new string[0];
            string[] sTemp = new string[0];
            string error = "";
            // tenta di leggere il file
            try
            {
                using (StreamReader infile = new StreamReader(filename))
                {
                    string strLine = infile.ReadLine();
                    if (strLine == null) error = "Impossibile leggere le caratteristiche meccaniche del materiale alluminio:\nfile vuoto";
                    else
                    {
                        // Here sTemp holds the header and sTemp0 the current row, the reverse of
                        // the naming in imposta_caratteristiche_meccaniche.
                        sTemp = strLine.Split(';');
                        // controlla il file
                        if (sTemp.Length < 15)
                        {
                            error = "Impossibile leggere le caratteristiche meccaniche del materiale alluminio:\nfile vuoto";
                        }
                        else
                        {
                            int o_lega = 1;
                            int o_np = 3;

                            strLine = infile.ReadLine();
                            sTemp0 = strLine.Split(';');
                            // cerca la riga del materiale cercato
                            while (true)
                            {
                                if (strLine == null) break;
                                sTemp0 = strLine.Split(';');
                                // A row shorter than the header ends the scan in both modes.
                                if (sTemp0.Length < sTemp.Length) break;
                                else // matieriale ok
                                {
                                    // In listing mode every row is visited once, and rows whose
                                    // trimmed alloy column is blank are skipped, so each alloy
                                    // block contributes a single entry.
                                    if (lega == "")
                                    {
                                        string x = sTemp0[o_lega].Trim();
                                        if (x != "") ListA.Add(new string[2] { x, "EN AW " + x });
                                        strLine = infile.ReadLine();

                                    }
                                    else
                                    {
                                        // Temper mode compares the untrimmed column, while listing
                                        // mode trims it.
                                        if (sTemp0[o_lega] == lega)
                                        {
                                            while (strLine != null)
                                            {
                                                // Every row in the alloy block adds all its tempers
                                                // without removing duplicates; rows "T6/T651" and
                                                // "T6" give T6, T651, T6.
                                                string[] sFindP = sTemp0[o_np].Split('/');
                                                for (int j = 0; j < sFindP.Length; j++)
                                                {
                                                    ListA.Add(new string[1] { sFindP[j] });
                                                }
                                                if (myData != null) break;
                                                strLine = infile.ReadLine();
                                                if (strLine == null) break;

                                                sTemp0 = strLine.Split(';');
                                                // A non-blank alloy column marks the start of the
                                                // next alloy and ends the block.
                                                if (sTemp0[o_lega] != "") break;

                                            }
                                        }
                                        strLine = infile.ReadLine();
                                        if (strLine == null) break;
                                        if (myData != null) break;

                                    }
                                }

                            }
                        }
                    }
                    infile.Dispose();
                    // Header errors are reported here, after the reader has been closed, and the
                    // list is then returned empty.
                    if (error != "") MessageBox.Show(error, "archivio materiali alluminio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception)
            {
                // After an exception, the partial list built so far is still returned.
                MessageBox.Show("Errore 24246 in fase di lettura file", "error reading", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return ListA;
        }
        /// <summary>
        /// Copies each attribute present on xN into its field and leaves fields without an
        /// attribute unchanged. Failures are collected as messages instead of aborting, so one bad
        /// attribute does not stop the others. An empty returned list means every present attribute
        /// was read. Parametri is always rebuilt from the child elements.
        /// </summary>
        public List<string> xml_read(XmlNode xN)
        {
            string rString = "";
            List<string> errori = new List<string>();
            // The attribute names match those produced by xml_write, so a node written there reads
            // back field for field.
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("num_archivio") != null)
            {
                try
                {
                    num_archivio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("num_archivio").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("lega") != null)
            {
                try
                {
                    lega = xN.Attributes.GetNamedItem("lega").Value;
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("stato_fisico") != null)
            {
                try
                {
                    stato_fisico = xN.Attributes.GetNamedItem("stato_fisico").Value;
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("forma_semilavorato") != null)
            {
                try
                {
                    forma_semilavorato = xN.Attributes.GetNamedItem("forma_semilavorato").Value;
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("classe_durabilita") != null)
            {
                try
                {
                    classe_durabilita = xN.Attributes.GetNamedItem("classe_durabilita").Value;
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("lavorazione") != null)
            {
                try
                {
                    lavorazione = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("lavorazione").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("E") != null)
            {
                try
                {
                    // Numbers are converted through clFunctionsGen, while xml_write produces them
                    // with ToString(), which follows the current culture's number format.
                    E = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("E").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("G") != null)
            {
                try
                {
                    G = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("G").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("ni") != null)
            {
                try
                {
                    ni = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ni").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("alfaT") != null)
            {
                try
                {
                    alfaT = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("alfaT").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("ro") != null)
            {
                try
                {
                    ro = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ro").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("f0") != null)
            {
                try
                {
                    f0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("f0").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("fu") != null)
            {
                try
                {
                    fu = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fu").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("A50_perc") != null)
            {
                try
                {
                    A50_perc = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("A50_perc").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("f0_haz") != null)
            {
                try
                {
                    f0_haz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("f0_haz").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("fu_haz") != null)
            {
                try
                {
                    fu_haz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fu_haz").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("ro0_haz") != null)
            {
                try
                {
                    ro0_haz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ro0_haz").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("rou_haz") != null)
            {
                try
                {
                    rou_haz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("rou_haz").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("BC") != null)
            {
                try
                {
                    BC = xN.Attributes.GetNamedItem("BC").Value;
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("np") != null)
            {
                try
                {
                    np = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("np").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("spessore") != null)
            {
                try
                {
                    spessore = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("spessore").Value);
                }
                catch (Exception aM)
                {
                    errori.Add("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + aM.Message);
                }
            }

            // A new list is assigned rather than clearing the old one, so any other reference to
            // the previous list keeps its contents.
            Parametri = new List<clParametro>();
            clParametro par = null;
            foreach (XmlNode xNx in xN.SelectNodes("parametri/parametro"))
            {
                // Reset for each node, so a parametro without a tag attribute looks up an empty
                // tag instead of the previous node's tag.
                rString = "";
                if (xNx.Attributes.GetNamedItem("tag") != null)
                {
                    rString = xNx.Attributes.GetNamedItem("tag").Value;
                }
                // The lookup runs against the list being built. If func_Find_parametro returns an
                // entry, that entry is read again instead of a new one being added.
                par = clFunctionsGen.func_Find_parametro(rString, ref Parametri);
                if (par == null)
                {
                    par = new clParametro();
                    Parametri.Add(par);
                }
                par.xml_read(xNx);
            }
            return errori;
        }
        /// <summary>
        /// Builds a MaterialeAlluminio element with one attribute per scalar field and a parametri
        /// child holding each clParametro.xml_write result in list order. The element is created by
        /// xDoc but not inserted into it, so the caller must append the returned node.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            var myNode = xDoc.CreateElement("MaterialeAlluminio");
            myNode.SetAttribute("numero", numero.ToString());
            myNode.SetAttribute("num_archivio", num_archivio.ToString());
            myNode.SetAttribute("descrizione", descrizione);
            myNode.SetAttribute("lega", lega);
            myNode.SetAttribute("stato_fisico", stato_fisico);
            myNode.SetAttribute("forma_semilavorato", forma_semilavorato);
            myNode.SetAttribute("classe_durabilita", classe_durabilita);
            myNode.SetAttribute("lavorazione", lavorazione.ToString());
            // Doubles are written with ToString() in the current culture, so the decimal separator
            // depends on the machine's regional settings.
            myNode.SetAttribute("E", E.ToString());
            myNode.SetAttribute("G", G.ToString());
            myNode.SetAttribute("ni", ni.ToString());
            myNode.SetAttribute("alfaT", alfaT.ToString());
            myNode.SetAttribute("ro", ro.ToString());
            myNode.SetAttribute("f0", f0.ToString());
            myNode.SetAttribute("fu", fu.ToString());
            myNode.SetAttribute("A50_perc", A50_perc.ToString());
            myNode.SetAttribute("f0_haz", f0_haz.ToString());
            myNode.SetAttribute("fu_haz", fu_haz.ToString());
            myNode.SetAttribute("ro0_haz", ro0_haz.ToString());
            myNode.SetAttribute("fu_haz", fu_haz.ToString());
            myNode.SetAttribute("rou_haz", rou_haz.ToString());
            myNode.SetAttribute("BC", BC);
            myNode.SetAttribute("np", np.ToString());
            myNode.SetAttribute("spessore", spessore.ToString());
            // xml_read selects parametri/parametro beneath this element, so this child name must
            // stay in step with it.
            XmlNode xNx = xDoc.CreateElement("parametri");
            myNode.AppendChild(xNx);
            foreach (clParametro par in Parametri)
            {
                xNx.AppendChild(par.xml_write(ref xDoc));
            }
            return myNode;
        }
    }
}
