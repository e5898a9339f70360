/*
 * Imports a structural model and its analysis results from a CMP report into the form's XML data
 * file and its in-memory load lists. The report named by fileSwGen, or by fileSwGen_Sollecitazioni
 * in the "sollecitazioni" mode, is turned into a temporary text file by file_RTF_txt and then read
 * line by line. Each line is tested against a fixed sequence of table-header patterns, and a
 * matching header hands control to a block that consumes the rows below it and writes elements
 * under ROOT. Beams look up materials and sections through seleziona_nodo_per_attributo, and
 * combinations and member forces resolve case numbers against CondizioniCarico, so those tables
 * must come before them in the report. After parsing, the method builds Matr_Comb_carichi, saves
 * the XML, deletes the temporary file, refreshes the form and may offer to read combined member
 * forces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// carica i dati generati dalle stampe CMP
        /// </summary>
        /// <param name="modo">"input", "sollecitazioni" oppure stringa vuota</param>
        private void file_carica_dati_CMP(string modo)
        {
            // The random suffix is drawn from 0..99999 and keeps the temporary text name apart
            // from fileDat. With fileDat "model.dat" and a draw of 4321, the text goes to
            // "model_CMP_4321.dat" in the same folder.
            Random r = new Random();
            int random = r.Next(0, 100000);
            // Only the file's extension is replaced, so a folder name containing ".dat" stays.
            string fileReaded = Path.ChangeExtension(fileDat, null) + "_CMP_" + random.ToString() + ".dat";

            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe CMP - " + fileSwGen + " in corso....";
            // fileRTF is a form field. It is chosen here and later written to ROOT as the fileRTF
            // attribute, so the XML records which report fed the last import.
            fileRTF = fileSwGen;
            if (modo == "sollecitazioni")
            {
                fileRTF = fileSwGen_Sollecitazioni;
            }

            FileInfo fi = new FileInfo(fileRTF);

            // file_RTF_txt writes the plain-text form of the report to fileReaded. A negative
            // return stops the import before the XML data file is opened or changed.
            int ret = file_RTF_txt(fileRTF, fileReaded);
            if (ret < 0) return;

            string fileRes = fileReaded;

            StreamReader readFile;
            // This check covers a conversion that returns without error but leaves no text file
            // behind.
            if (!File.Exists(fileRes))
            {
                MessageBox.Show("Impossibile leggere il file " + fileRes, "warning");
                return;
            }
            using (readFile = new StreamReader(fileRes))
            {
                readFile.Close();
                readFile.Dispose();
            }
            //lettura dei dati
            try
            {
                // Any exception while opening the text file is reported, and the import ends
                // before the XML is loaded.
                readFile = new StreamReader(fileRes);
            }
            catch (Exception ec)
            {
                MessageBox.Show("impossibile aprire il file di testo per dati CMP. \n" + ec.Message);
                return;
            }

            string riga = "";
            string txt = "";
            string unitaF = "";
            int iself = 0;
            bool okread = true;
            // nextra is the column shift applied when a table row starts with an empty tab field,
            // so that column indexes still point at the same data.
            int nextra = 0;
            string[] ek, elem1, arr1, arr2, tk;
            XmlNode xe, xe1, xe2;

            //apertura del file dati.xml
            string dati_ok = fileXmlSwGen_temp;
            XmlDocument doc = new XmlDocument();
            // In "sollecitazioni" mode a missing data file means no input import has been done.
            // The user is warned, but the method still goes on to crea_xmlDatiCDS below, so forces
            // are then read without the materials, sections and beams that an input import writes.
            if (!File.Exists(dati_ok) && modo == "sollecitazioni")
            {
                MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
            }
            if (!File.Exists(dati_ok))
            {
                // The existence check after crea_xmlDatiCDS decides whether that call produced the
                // file. If it did not, the import ends here.
                crea_xmlDatiCDS();
            }
            if (!File.Exists(dati_ok))
            {
                MessageBox.Show("Impossibile creare il file di dati CMP");
                return;
            }
            doc.Load(dati_ok);
            // Loading the existing file keeps every section that the current mode does not
            // rebuild. ROOT is created when the file has no such element, and the fileRTF and
            // sw="CMP" markers are then written on it.
            XmlNode root = doc.SelectSingleNode("ROOT");
            if (root == null)
            {
                root = doc.CreateElement("ROOT");
                doc.AppendChild(root);
            }
            ((XmlElement)root).SetAttribute("fileRTF", fileRTF);
            ((XmlElement)root).SetAttribute("sw", "CMP");

            //creazione delle variabili di base
            string faese_puntoxyz = "";
            int i_sez = 0, j = 0;
            double valore = 0, len_X = 0, len_Y = 0, scalaGenerale;
            double fattoreScalaMomento, fattoreScalaNormale;
            // The reaction arrays are replaced with fresh empty instances at every import, in
            // every mode.
            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();
            // UltimaCombinazioneLetta and combx_descr hold the number and name of the combination
            // whose combined forces are being read. They keep their values across loop iterations
            // until the next group header resets them.
            string UltimaCombinazioneLetta = "";
            string combx_descr = "";
            // One coefficient array is added for each fully read combination, sized to
            // CondizioniCarico.Count at that moment. These arrays later fill Matr_Comb_carichi.
            List<double[]> coeffCombinazioni = new List<double[]>();
            // combrtfprint makes CombinazioniCarichi and ListCoeffCombinazioni reset only at the
            // first combination header met in this call, so later headers add to the same lists.
            bool combrtfprint = false;
            // Load cases are kept in "sollecitazioni" mode because the force tables resolve their
            // case numbers through CondizioniCarico. The static case table is read only while the
            // list is empty, so a second pass skips that table when cases are already held.
            if (modo != "sollecitazioni")
            {
                CondizioniCarico.Clear();
            }

            // carCorrente is filled by the load case readers. The combination reader uses it only
            // to reach Arr_durate_carico.
            clCarico carCorrente = new clCarico();

            // An input import ("input" or empty mode) removes the tables it is about to rebuild,
            // so a re-import does not add to old materials, sections, nodes, beams, conditions or
            // per-case forces. Section numbers restart at 1 because they are counted from the
            // existing children.
            if (modo == "input" || modo == "")
            {
                xe = root.SelectSingleNode("ARCHIVIO_MATERIALI");
                if (xe != null) { xe.ParentNode.RemoveChild(xe); }

                xe = root.SelectSingleNode("ARCHIVIO_SEZIONI");
                if (xe != null) { xe.ParentNode.RemoveChild(xe); }

                xe = root.SelectSingleNode("NODI3D");
                if (xe != null) { xe.ParentNode.RemoveChild(xe); }

                xe = root.SelectSingleNode("ASTE");
                if (xe != null) { xe.ParentNode.RemoveChild(xe); }

                xe = root.SelectSingleNode(xCondizioni_name);
                if (xe != null) { xe.ParentNode.RemoveChild(xe); }

                xe = root.SelectSingleNode("CARATTERISTICHE_ASTE_CONDIZIONI");
                if (xe != null) { xe.ParentNode.RemoveChild(xe); }
            }

            //solo sollecitazioni
            if (modo == "sollecitazioni")
            {
                // In "sollecitazioni" mode only the combined member forces are rebuilt. Everything
                // an input import wrote stays in place for the lookups.
                xe = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if (xe != null) { xe.ParentNode.RemoveChild(xe); }
            }

            // The outer try/finally closes the reader on every exit from parsing, including the
            // break statements that end the loop at end of file.
            try
            {
                try
                {
                    //leggo i dati in CMP
                    riga = readFile.ReadLine();
                    // Each iteration tests the current line against the detectors in a fixed
                    // order: materials, sections, nodes, beams, static cases, seismic cases,
                    // combinations, per-case forces and combined forces. A block that reads rows
                    // leaves its first non-row line in riga, and only the detectors after that
                    // block see this line before the read at the bottom moves on. A null riga
                    // means end of file, and a break on null follows every block.
                    while (riga != null)
                    {
                        // On a material header, the ID follows "ID =" and the name is the first
                        // tab field without its "Nome Materiale:" prefix. For "Nome Materiale:
                        // GL28h (lamellare)", a tab, then "ID = 2", mat_id is "2" and the name is
                        // "GL28h (lamellare)".
                        if (riga.Contains("Nome Materiale: ") && riga.Contains("ID = "))
                        {
                            elem1 = riga.Split('\t');
                            faese_puntoxyz = riga.Replace("ID =", "|");
                            string mat_id = faese_puntoxyz.Split('|')[1].Trim();
                            // Up to ten following lines are searched for the "tipologia del
                            // materiale:" line that carries the material kind. The last line read
                            // stays in riga for the later detectors.
                            for (j = 0; j < 10; j++)
                            {
                                riga = readFile.ReadLine();
                                if (riga == null) { break; }
                                txt = riga.ToLower();
                                if (txt.Contains("tipologia del materiale:"))
                                {
                                    // ARCHIVIO_MATERIALI gets its UM attribute only when it is
                                    // first created. The value comes from unitaF at that moment,
                                    // which is empty unless an earlier section or node table set
                                    // it.
                                    xe = root.SelectSingleNode("ARCHIVIO_MATERIALI");
                                    if (xe == null)
                                    {
                                        xe = doc.CreateElement("ARCHIVIO_MATERIALI");
                                        root.AppendChild(xe);
                                        ((XmlElement)xe).SetAttribute("UM", unitaF);
                                    }
                                    try
                                    {
                                        xe2 = doc.CreateElement("materiale");
                                        faese_puntoxyz = elem1[0].Replace("Nome Materiale:", "").Trim();
                                        string mat_nome = faese_puntoxyz;
                                        string mat_tipo = "altro";
                                        // The kind is chosen by keyword, and later tests override
                                        // earlier ones, so a line with both legno and acciaio
                                        // yields acciaio. Anything else stays "altro", and only
                                        // wood materials get a class.
                                        if (txt.Contains("legno")) { mat_tipo = "legno"; }
                                        if (txt.Contains("acciaio")) { mat_tipo = "acciaio"; }
                                        if (txt.Contains("calces")) { mat_tipo = "c.a."; }
                                        string mat_classe = "";
                                        if (mat_tipo == "legno")
                                        {
                                            // For wood, the class is the part of the name before
                                            // any '(' and must be found in
                                            // frmMain.ArchivioMaterialeLegno, so "GL28h
                                            // (lamellare)" is looked up as "GL28h". If the lookup
                                            // returns null, the class falls back to GL24h, the
                                            // element is flagged classe_found="no" and the user is
                                            // told.
                                            faese_puntoxyz = elem1[0].Replace("Nome Materiale:", "").Trim();
                                            faese_puntoxyz = faese_puntoxyz.Split('(')[0].Trim();
                                            clMaterialeLegno materiale2 = clFunctionsGen.func_find_MaterialeLegno(faese_puntoxyz, 0, ref frmMain.ArchivioMaterialeLegno);
                                            if (materiale2 != null)
                                            {
                                                mat_classe = faese_puntoxyz;
                                            }
                                            else
                                            {
                                                mat_classe = "GL24h";
                                                ((XmlElement)xe2).SetAttribute("classe_found", "no");
                                                faese_puntoxyz = "Non è stato possibile ricavare la classe del materiale legno per la tipologia in archivio:\n\n -" + mat_nome + " (ID = " + mat_id + ")\n\n";
                                                faese_puntoxyz += "In input verrà assegnata in automatico la classe GL24h";
                                                MessageBox.Show(faese_puntoxyz, "archivio materiali", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            }
                                        }

                                        // The material is keyed by the report's ID in numero.
                                        // Sections and beams later refer to materials through that
                                        // value.
                                        xe.AppendChild(xe2);
                                        ((XmlElement)xe2).SetAttribute("numero", mat_id);
                                        ((XmlElement)xe2).SetAttribute("descrizione", mat_nome);
                                        ((XmlElement)xe2).SetAttribute("tipo", mat_tipo);
                                        ((XmlElement)xe2).SetAttribute("classe", mat_classe);
                                    }
                                    catch (Exception ed)
                                    {
                                        MessageBox.Show("impossibile leggere i dati dell'archivio materiali aste \n" + ed.Message);
                                    }
                                }
                            }
                            if (riga == null) { break; }
                        }
                        // A null riga after any block ends the main loop, before the detectors
                        // below call string methods on it.
                        if (riga == null) { break; }
                        bool a_arcHsezioni = false;
                        // A section header is a line starting with "Sezione:" that also has a
                        // bracketed part holding the shape and dimensions.
                        if (riga.Trim().StartsWith("Sezione:") && riga.Contains("[") && riga.Contains("]"))
                        {
                            a_arcHsezioni = true;
                        }
                        if (a_arcHsezioni == true)
                        {
                            xe = root.SelectSingleNode("ARCHIVIO_SEZIONI");
                            if (xe == null)
                            {
                                xe = doc.CreateElement("ARCHIVIO_SEZIONI");
                                root.AppendChild(xe);
                            }
                            // Sections are numbered by position: each new one gets one more than
                            // the sezione elements already present.
                            i_sez = xe.SelectNodes("sezione").Count + 1;
                            // The text before '[' gives the description (after its colon) and the
                            // type (its first word, such as "sezione:"), unless the line mentions
                            // rettangolare anywhere. The text after '[' is split on spaces to get
                            // the size and the unit.
                            elem1 = riga.Split('[');
                            arr1 = elem1[0].Split(':');
                            arr2 = elem1[1].Split(' ');
                            string tiposez = elem1[0].Split(' ')[0].ToLower();
                            if (riga.ToLower().Contains("rettangolare")) { tiposez = "rettangolare"; }
                            string faese_descrizione = arr1[1].Trim();
                            len_X = 0;
                            len_Y = 0;
                            // Only rectangular sections get sizes. The second token after '[' is
                            // "b x h" and the third is the unit, converted to millimetres: tokens
                            // Rettangolare, 30x60, cm give a scale of 10, so b=300 and h=600. A
                            // unit of m scales by 1000, and any other text leaves the numbers as
                            // read. Other shapes, or a size without 'x', keep b and h at 0.
                            if (tiposez == "rettangolare" && arr2.Length > 2)
                            {
                                scalaGenerale = 1;
                                // unitaF is shared across tables, so this assignment also changes
                                // the unit later written on a newly created ARCHIVIO_MATERIALI.
                                unitaF = arr2[2].Trim();
                                if (unitaF == "cm") { scalaGenerale = 10; }
                                if (unitaF == "m") { scalaGenerale = 1000; }
                                ek = arr2[1].Split('x');
                                if (ek.Length > 1)
                                {
                                    len_X = scalaGenerale * clFunctionsGen.func_converti_string_to_db(ek[0].Trim());
                                    len_Y = scalaGenerale * clFunctionsGen.func_converti_string_to_db(ek[1].Trim());
                                }
                            }

                            xe2 = doc.CreateElement("sezione");
                            ((XmlElement)xe2).SetAttribute("numero", i_sez.ToString());
                            ((XmlElement)xe2).SetAttribute("descrizione", faese_descrizione);
                            ((XmlElement)xe2).SetAttribute("tipo", tiposez);
                            ((XmlElement)xe2).SetAttribute("UM", "mm");
                            ((XmlElement)xe2).SetAttribute("b", len_X.ToString());
                            ((XmlElement)xe2).SetAttribute("h", len_Y.ToString());

                            xe.AppendChild(xe2);
                            // The section's Materiale line is searched in the following lines, up
                            // to ten or until an empty line.
                            for (j = 0; j < 10; j++)
                            {
                                riga = readFile.ReadLine();
                                if (riga == null || riga == "") { break; }
                                if (riga.Trim().StartsWith("Materiale") && riga.Contains(":"))
                                {
                                    // Everything after the first colon is the material name. Extra
                                    // colon-separated parts are joined back with ':', so
                                    // "Materiale: A:B" yields "A:B".
                                    arr2 = riga.Split(':');
                                    faese_puntoxyz = arr2[1].Trim();
                                    if (arr2.Length > 2)
                                    {
                                        for (iself = 2; iself < arr2.Length; iself++)
                                        {
                                            faese_puntoxyz = faese_puntoxyz + ":" + arr2[iself];
                                        }
                                    }
                                    // The name is matched against material descriptions, first in
                                    // full and then with any bracketed suffix removed. On a match,
                                    // the section's mat attribute gets the material's ID;
                                    // otherwise mat is not written.
                                    xe1 = seleziona_nodo_per_attributo(root, "ARCHIVIO_MATERIALI/materiale", "descrizione", faese_puntoxyz);
                                    if (xe1 == null)
                                    {
                                        faese_puntoxyz = faese_puntoxyz.Split('[')[0].Trim();
                                        xe1 = seleziona_nodo_per_attributo(root, "ARCHIVIO_MATERIALI/materiale", "descrizione", faese_puntoxyz);
                                    }
                                    if (xe1 != null && xe1.Attributes.GetNamedItem("numero") != null)
                                    {
                                        faese_puntoxyz = xe1.Attributes.GetNamedItem("numero").Value;
                                        ((XmlElement)xe2).SetAttribute("mat", faese_puntoxyz);
                                    }
                                }
                            }
                            if (riga == null) { break; }
                        }
                        if (riga == null) { break; }
                        bool a_nodi3D = false;
                        // The node table header must have Nodo, X, Vincoli and Master on one line.
                        // The coordinate unit is read from it and defaults to metres.
                        if (riga.Contains("Nodo") && riga.Contains("X") && riga.Contains("Vincoli") && riga.Contains("Master"))
                        {
                            a_nodi3D = true;
                        }
                        if (a_nodi3D == true)
                        {
                            xe = root.SelectSingleNode("NODI3D");
                            if (xe == null)
                            {
                                xe = doc.CreateElement("NODI3D");
                                root.AppendChild(xe);
                            }
                            // Coordinates are stored as read, not converted; the UM attribute on
                            // NODI3D records their unit.
                            unitaF = "m";
                            if (riga.Contains("(cm)")) { unitaF = "cm"; }
                            if (riga.Contains("(mm)")) { unitaF = "mm"; }
                            ((XmlElement)xe).SetAttribute("UM", unitaF);

                            okread = true;
                            nextra = 0;
                            try
                            {
                                // okread is not set to false anywhere in this method, so this loop
                                // and the other row loops end only through their break statements.
                                while (okread == true)
                                {
                                    riga = readFile.ReadLine();
                                    if (riga == null) { break; }
                                    // A node row needs at least six tab fields and a non-empty
                                    // second field. A leading empty field shifts the columns by
                                    // one, so the node number is in ek[nextra] and X, Y and Z
                                    // follow it.
                                    ek = riga.Split('\t');
                                    if (ek.Length < 6) { break; }
                                    nextra = 0;
                                    if (ek[0].Trim() == "") { nextra = 1; }
                                    if (ek[1].Trim() == "") { break; }
                                    faese_puntoxyz = ek[nextra].Trim();

                                    xe2 = doc.CreateElement("nodo");
                                    xe.AppendChild(xe2);
                                    ((XmlElement)xe2).SetAttribute("numero", faese_puntoxyz.Trim());
                                    valore = clFunctionsGen.func_converti_string_to_db(ek[nextra + 1].Trim());
                                    ((XmlElement)xe2).SetAttribute("X", valore.ToString());
                                    valore = clFunctionsGen.func_converti_string_to_db(ek[nextra + 2].Trim());
                                    ((XmlElement)xe2).SetAttribute("Y", valore.ToString());
                                    valore = clFunctionsGen.func_converti_string_to_db(ek[nextra + 3].Trim());
                                    ((XmlElement)xe2).SetAttribute("Z", valore.ToString());
                                }
                            }
                            catch (Exception ef)
                            {
                                MessageBox.Show("Errore in fase di lettura della tabella Nodi:\n" + ef.Message);
                            }
                        }
                        if (riga == null) { break; }
                        bool a_aste = false;
                        // Beam table header, whose columns are listed in the comment below: beam
                        // number, start node, end node, axis-2 direction, angle and section group.
                        if (riga.Contains("Beam") && riga.Contains("N1") && riga.Contains("N2") && riga.Contains("Direzione asse 2") && riga.Contains("Ang"))
                        {
                            a_aste = true;
                        }
                        if (a_aste == true)
                        {
                            //Beam	N1	N2	Direzione asse 2	Ang	SecGrp	...
                            okread = true;
                            xe = root.SelectSingleNode("ASTE");
                            if (xe == null)
                            {
                                xe = doc.CreateElement("ASTE");
                                root.AppendChild(xe);
                            }
                            nextra = 0;

                            // The beam list has no unit, so UM is written as an empty string.
                            unitaF = "";
                            ((XmlElement)xe).SetAttribute("UM", unitaF);

                            while (okread == true)
                            {
                                riga = readFile.ReadLine();
                                if (riga == null) { break; }
                                ek = riga.Split('\t');
                                // A row with fewer than six fields ends the beam table. A beam
                                // numbered "0" is skipped without ending it.
                                if (ek.Length < 6) { break; }
                                if (ek[0] == "0") { continue; }
                                try
                                {
                                    xe2 = doc.CreateElement("asta");
                                    xe.AppendChild(xe2);
                                    ((XmlElement)xe2).SetAttribute("numero", ek[nextra].Trim());
                                    string sez_mat = "";
                                    // The sixth column names the section. "Sez." and colons are
                                    // removed, and the part before '[' is matched against section
                                    // descriptions, so a beam resolves only to sections already
                                    // read from the report.
                                    faese_puntoxyz = ek[nextra + 5].Trim();
                                    faese_puntoxyz = faese_puntoxyz.Replace("Sez.", "").Replace(":", "");
                                    arr2 = faese_puntoxyz.Split('[');

                                    string sezione_id = "";
                                    xe1 = seleziona_nodo_per_attributo(root, "ARCHIVIO_SEZIONI/sezione", "descrizione", arr2[0].Trim());
                                    if (xe1 != null)
                                    {
                                        if (xe1.Attributes.GetNamedItem("mat") != null)
                                        {
                                            sez_mat = xe1.Attributes.GetNamedItem("mat").Value;
                                        }
                                        if (xe1.Attributes.GetNamedItem("numero") != null)
                                        {
                                            sezione_id = xe1.Attributes.GetNamedItem("numero").Value;
                                        }
                                    }

                                    // The material comes from the section's mat attribute, and its
                                    // description from ARCHIVIO_MATERIALI. An unresolved section
                                    // leaves materiale, materiale_descr and sezione empty, and
                                    // sezione_descr is always written empty.
                                    string mat_sigla = "";
                                    string sezione_descr = "";
                                    xe1 = seleziona_nodo_per_attributo(root, "ARCHIVIO_MATERIALI/materiale", "numero", sez_mat);
                                    if (xe1 != null && xe1.Attributes.GetNamedItem("descrizione") != null)
                                    {
                                        mat_sigla = xe1.Attributes.GetNamedItem("descrizione").Value;
                                    }
                                    faese_puntoxyz = "asta";
                                    ((XmlElement)xe2).SetAttribute("tipo", faese_puntoxyz);
                                    ((XmlElement)xe2).SetAttribute("Nodo_in", ek[nextra + 1].Trim());
                                    ((XmlElement)xe2).SetAttribute("Nodo_fin", ek[nextra + 2].Trim());
                                    ((XmlElement)xe2).SetAttribute("materiale", sez_mat);
                                    ((XmlElement)xe2).SetAttribute("materiale_descr", mat_sigla);
                                    ((XmlElement)xe2).SetAttribute("sezione", sezione_id);
                                    ((XmlElement)xe2).SetAttribute("sezione_descr", sezione_descr);

                                    // Direction and angle are copied as raw, untrimmed text.
                                    faese_puntoxyz = ek[nextra + 3];
                                    ((XmlElement)xe2).SetAttribute("direzione", faese_puntoxyz);
                                    faese_puntoxyz = ek[nextra + 4];
                                    ((XmlElement)xe2).SetAttribute("ang", faese_puntoxyz);
                                }
                                catch (Exception eg)
                                {
                                    MessageBox.Show("impossibile leggere i dati delle aste \n" + eg.Message);
                                }
                            }
                        }
                        if (riga == null) { break; }
                        //leggo le condizioni di carico statiche
                        if (riga.Contains("Nome") && riga.Contains("CdC") && riga.Contains("mltX") && riga.Contains("mltY") && riga.Contains("Tipo") && CondizioniCarico.Count == 0)
                        {
                            xe = root.SelectSingleNode(xCondizioni_name);
                            if (xe == null)
                            {
                                xe = doc.CreateElement(xCondizioni_name);
                                root.AppendChild(xe);
                            }
                            // RemoveAll drops both the children and the attributes of the
                            // condition element, so the static cases replace whatever it held.
                            xe.RemoveAll();
                            i_sez = 0; nextra = 0;
                            while (okread == true)
                            {
                                riga = readFile.ReadLine();
                                // The table ends at end of file, at a line shorter than four
                                // characters, or at a row with fewer than six fields.
                                if (riga == null || riga.Length < 4) { break; }
                                ek = riga.Split('\t');
                                if (ek.Length < 6) { break; }
                                xe2 = doc.CreateElement("condizione");
                                xe.AppendChild(xe2);

                                try
                                {
                                    // Static cases are numbered 1, 2, 3 in table order, with sigla
                                    // "1S", "2S" and so on. This is the label form the combination
                                    // and force tables use.
                                    i_sez++;
                                    string cond_descr = ek[nextra].Trim();
                                    ((XmlElement)xe2).SetAttribute("numero", i_sez.ToString());
                                    ((XmlElement)xe2).SetAttribute("descrizione", cond_descr);
                                    ((XmlElement)xe2).SetAttribute("nome_breve", cond_descr);
                                    ((XmlElement)xe2).SetAttribute("sigla", i_sez.ToString() + "S");
                                    // The sixth column is the case type. The duration text
                                    // defaults to permanente; neve gives media, and vento or sisma
                                    // gives istantanea, with later tests winning. Any type
                                    // containing "sism" also sets the sisma flag: "Sismica" is
                                    // flagged while its XML durata stays permanente, but "Sisma X"
                                    // gets istantanea.
                                    string cond_tipo = ek[nextra + 5].Trim();
                                    ((XmlElement)xe2).SetAttribute("tipo", cond_tipo);
                                    faese_puntoxyz = cond_tipo.ToLower();
                                    txt = "permanente";
                                    if (faese_puntoxyz.Contains("neve")) { txt = "media"; }
                                    if (faese_puntoxyz.Contains("vento")) { txt = "istantanea"; }
                                    if (faese_puntoxyz.Contains("sisma")) { txt = "istantanea"; }
                                    ((XmlElement)xe2).SetAttribute("durata", txt);
                                    string sisma_cond = "0";
                                    if (faese_puntoxyz.Contains("sism")) { sisma_cond = "1"; }
                                    ((XmlElement)xe2).SetAttribute("sisma", sisma_cond);

                                    carCorrente = new clCarico();
                                    try
                                    {
                                        carCorrente.numero = i_sez;
                                        carCorrente.descrizione = cond_descr + " - " + cond_tipo;
                                        carCorrente.durata = 0;
                                        carCorrente.nome = cond_descr;
                                        // The numeric durata is the first index of
                                        // Arr_durate_carico whose first three characters match the
                                        // duration text. An entry shorter than three characters
                                        // throws inside the inner try and is skipped, and no match
                                        // leaves durata at 0.
                                        for (j = 0; j < carCorrente.Arr_durate_carico.Length; j++)
                                        {
                                            try
                                            {
                                                if (txt.Substring(0, 3) == carCorrente.Arr_durate_carico[j].Substring(0, 3))
                                                {
                                                    carCorrente.durata = j; break;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        // A flagged seismic case always takes the last duration
                                        // index and combinazione_tipo 2, whatever the text match
                                        // gave.
                                        if (sisma_cond == "1")
                                        {
                                            carCorrente.durata = carCorrente.Arr_durate_carico.Length - 1;
                                            carCorrente.combinazione_tipo = 2;
                                        }
                                        // The in-memory case number equals the XML numero, which
                                        // is how combination and force rows find the case.
                                        CondizioniCarico.Add(carCorrente);
                                    }
                                    catch
                                    {
                                    }
                                }
                                catch (Exception eh)
                                {
                                    MessageBox.Show("Impossibile leggere la condizioni di carico correttamente: \n\n" + eh.Message);
                                }
                            }
                            // After the table, the user is shown each case with its duration index
                            // as a label: 0 permanente, 1 lunga, 2 media, 3 breve, 4 istantaneo.
                            // An index outside 0..4 prints no label.
                            faese_puntoxyz = "Attenzione! Non è stato possibile leggere la durata minima delle singole condizioni di carico statiche.\n";
                            faese_puntoxyz += "I valori della durata del carico minimo sono stati dedotti dalla descrizione della condizione di carico elementare:\n\n";
                            foreach (clCarico carico in CondizioniCarico)
                            {
                                faese_puntoxyz = faese_puntoxyz + carico.numero.ToString() + ". " + carico.descrizione + " \t : ";
                                if (carico.durata == 0) { faese_puntoxyz += "permanente"; }
                                if (carico.durata == 1) { faese_puntoxyz += "lunga durata"; }
                                if (carico.durata == 2) { faese_puntoxyz += "media durata"; }
                                if (carico.durata == 3) { faese_puntoxyz += "breve durata"; }
                                if (carico.durata == 4) { faese_puntoxyz += "istantaneo"; }
                                faese_puntoxyz += "\n";
                            }
                            faese_puntoxyz += "\n La durata delle combinazioni legate alle CdC potranno essere modificate manualmente nella gestione delle combinazioni di carico";
                            MessageBox.Show(faese_puntoxyz, "durata carichi", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        if (riga == null) { break; }
                        //leggo le condizioni di carico sismiche
                        if (riga.Contains("CdC") && riga.Contains("Lancio") && riga.Contains("Nome") && riga.Contains("Tipo") && riga.Contains("Spettro di Risposta"))
                        {
                            xe = root.SelectSingleNode(xCondizioni_name);
                            if (xe == null)
                            {
                                xe = doc.CreateElement(xCondizioni_name);
                                root.AppendChild(xe);
                            }
                            i_sez = 0;
                            string cond_numero = "";
                            nextra = 0;
                            while (okread == true)
                            {
                                riga = readFile.ReadLine();
                                if (riga == null || riga.Length < 4) { break; }
                                ek = riga.Split('\t');
                                // A SottoTipo line belongs to the case read just before it. Its
                                // text becomes the SL attribute of the condizione numbered
                                // cond_numero, or of the last child when none matches.
                                if (riga.ToLower().Contains("sottotipo"))
                                {
                                    faese_puntoxyz = riga.Replace("\t", "").Replace("SottoTipo:", "").Trim();
                                    xe2 = seleziona_nodo_per_attributo(xe, "condizione", "numero", cond_numero);
                                    if (xe2 == null && xe.SelectNodes("condizione").Count > 0)
                                    {
                                        xe2 = xe.LastChild;
                                    }
                                    if (xe2 != null)
                                    {
                                        ((XmlElement)xe2).SetAttribute("SL", faese_puntoxyz);
                                    }
                                }
                                else
                                {
                                    if (ek.Length < 6) { break; }
                                    xe2 = doc.CreateElement("condizione");
                                    xe.AppendChild(xe2);
                                    try
                                    {
                                        i_sez++;
                                        // Seismic cases are numbered with their CdC id followed by
                                        // "D". In the internal load case list they are stored as
                                        // 100 + their CdC id, and the member force
                                        // reader rebuilds the same number from "nD" + 100.
                                        cond_numero = ek[nextra].Trim() + "D";
                                        // The case name comes from the third column and the type
                                        // from the fourth.
                                        string cond_nome = ek[nextra + 2].Trim();
                                        ((XmlElement)xe2).SetAttribute("numero", cond_numero);
                                        ((XmlElement)xe2).SetAttribute("sigla", faese_puntoxyz);
                                        ((XmlElement)xe2).SetAttribute("descrizione", cond_nome);
                                        ((XmlElement)xe2).SetAttribute("nome_breve", cond_nome);
                                        ((XmlElement)xe2).SetAttribute("tipo", ek[nextra + 3].Trim());
                                        string cond_tipo_sis = ek[nextra + 3].Trim();
                                        faese_puntoxyz = "";
                                        // The limit state comes from the type text, with later
                                        // tests winning: SLO, then SLD for SLD or SLE, then SLC. A
                                        // SottoTipo line that follows can overwrite it.
                                        if (cond_tipo_sis.Contains("SLO")) { faese_puntoxyz = "SLO"; }
                                        if (cond_tipo_sis.Contains("SLD") || cond_tipo_sis.Contains("SLE")) { faese_puntoxyz = "SLD"; }
                                        if (cond_tipo_sis.Contains("SLC")) { faese_puntoxyz = "SLC"; }
                                        ((XmlElement)xe2).SetAttribute("SL", faese_puntoxyz);
                                        faese_puntoxyz = cond_tipo_sis.ToLower();
                                        ((XmlElement)xe2).SetAttribute("durata", "istantanea");
                                        ((XmlElement)xe2).SetAttribute("sisma", "1");

                                        carCorrente = new clCarico();
                                        try
                                        {
                                            // Seismic cases are instantaneous and of
                                            // combinazione_tipo 2. Their number is offset by 100,
                                            // so "3D" becomes case 103 and does not collide with
                                            // static case 3.
                                            carCorrente.numero = 100 + clFunctionsGen.func_converti_string_to_int(ek[nextra].Trim());
                                            carCorrente.descrizione = cond_nome + " - " + cond_tipo_sis;
                                            carCorrente.nome = cond_nome;
                                            carCorrente.durata = carCorrente.Arr_durate_carico.Length - 1;
                                            carCorrente.combinazione_tipo = 2;
                                            CondizioniCarico.Add(carCorrente);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    catch (Exception kc)
                                    {
                                        MessageBox.Show("Impossibile leggere la condizioni di carico sismiche correttamente: \n\n" + kc.Message);
                                    }
                                }
                            }
                        }
                        if (riga == null) { break; }
                        //leggo le combinazioni
                        if (riga.Contains("Comb.") && riga.Contains("n°") && riga.Contains("Nome:"))
                        {
                            if (combrtfprint == false)
                            {
                                CombinazioniCarichi.Clear();
                                ListCoeffCombinazioni = new List<clCombinazioneCarico>();
                                combrtfprint = true;
                            }

                            // The combination number is the text before the first '-' with tabs,
                            // "comb." and "n°" removed, so a header starting "Comb. n° 5 -" gives
                            // "5". An existing combinazione with that numero is reused rather than
                            // duplicated.
                            elem1 = riga.Split('\t');
                            arr1 = riga.Replace("\t", "").Split('-');
                            xe = root.SelectSingleNode(xCombinazioni_name);
                            if (xe == null)
                            {
                                xe = doc.CreateElement(xCombinazioni_name);
                                root.AppendChild(xe);
                            }
                            XmlNode dp = root.SelectSingleNode(xCondizioni_name);
                            if (dp == null)
                            {
                                dp = doc.CreateElement(xCondizioni_name);
                                root.AppendChild(dp);
                            }

                            faese_puntoxyz = arr1[0].Replace("\t", "").ToLower();
                            faese_puntoxyz = faese_puntoxyz.Replace("comb.", "").Replace("n°", "").Trim();
                            string combVanLand_num = faese_puntoxyz;
                            xe2 = seleziona_nodo_per_attributo(xe, "combinazione", "numero", combVanLand_num);
                            if (xe2 == null)
                            {
                                xe2 = doc.CreateElement("combinazione");
                                xe.AppendChild(xe2);
                            }

                            // descrizione2 is the text after the colon of the second tab field,
                            // the name later matched against "Gruppo di combinazione fissa" lines.
                            // descrizione is "C" plus the number.
                            ek = elem1[1].Split(':');
                            string Combinazione_tipo = ek[1].Trim();
                            string Combinazione_nome = "C" + combVanLand_num;
                            ((XmlElement)xe2).SetAttribute("descrizione2", Combinazione_tipo);
                            ((XmlElement)xe2).SetAttribute("descrizione", Combinazione_nome);

                            //durata e sisma dai coefficienti delle condizioni partecipanti
                            int carico_num;
                            int durata_max = 0;
                            int sism = 0;
                            // One coefficient per load case, in CondizioniCarico order; cases not
                            // named in the combination stay 0.
                            double[] coeffComb = new double[CondizioniCarico.Count];

                            // Coefficients come in pairs of lines: a label row ("1S", "2S", "1D"
                            // and so on) and a value row with the same number of fields. Pairs are
                            // read until either row has fewer than two fields or an empty second
                            // field, or the two rows differ in field count.
                            while (true)
                            {
                                riga = readFile.ReadLine();
                                if (riga == null) { break; }
                                arr2 = riga.Split('\t');
                                if (arr2.Length < 2 || arr2[1].Trim() == "") { break; }
                                riga = readFile.ReadLine();
                                if (riga == null) { break; }
                                ek = riga.Split('\t');
                                if (ek.Length < 2 || ek.Length != arr2.Length || ek[1].Trim() == "") { break; }
                                for (j = 0; j < ek.Length; j++)
                                {
                                    if (ek[j].Trim() == "") { continue; }
                                    valore = clFunctionsGen.func_converti_string_to_db(ek[j]);
                                    // A label containing S or D is turned into a case number, with
                                    // D adding 100, and its value is stored at that case's index.
                                    // For labels 1S, 2S, 1D with values 1.3, 0, 1, the
                                    // coefficients go to cases 1, 2 and 101.
                                    if (arr2[j].Contains("S") || arr2[j].Contains("D"))
                                    {
                                        int cc_num = clFunctionsGen.func_converti_string_to_int(arr2[j].Replace("S", "").Replace("D", "").Trim());
                                        if (arr2[j].Contains("D")) { cc_num += 100; }
                                        for (int kc = 0; kc < CondizioniCarico.Count; kc++)
                                        {
                                            if (CondizioniCarico[kc].numero == cc_num) { coeffComb[kc] = valore; break; }
                                        }
                                    }
                                    // Only non-zero coefficients affect duration and the seismic
                                    // flag. A D label sets sisma to 1 and duration to 4, and an S
                                    // label raises durata_max to that case's duration. In the
                                    // example above, case 101 sets duration 4 and sisma 1, and
                                    // case 2 with 0 is ignored.
                                    if (valore == 0) { continue; }
                                    if (arr2[j].Contains("D"))
                                    {
                                        sism = 1; durata_max = 4;
                                    }
                                    else if (arr2[j].Contains("S"))
                                    {
                                        faese_puntoxyz = arr2[j].Replace("S", "");
                                        carico_num = clFunctionsGen.func_converti_string_to_int(faese_puntoxyz);
                                        clCarico caricoTrovato = clFunctionsGen.func_find_carico("", carico_num, ref CondizioniCarico);
                                        if (caricoTrovato != null) { durata_max = Math.Max(durata_max, caricoTrovato.durata); }
                                    }
                                }
                            }
                            // End of file inside the coefficient rows ends the main loop before
                            // the array is added. The combination element then keeps only its
                            // descriptions, with no numero, durata or sisma attributes.
                            if (riga == null) { break; }
                            coeffCombinazioni.Add(coeffComb);
                            // Here carCorrente only supplies Arr_durate_carico, which durata_max
                            // (up to 4) indexes directly.
                            if (carCorrente == null)
                            {
                                carCorrente = new clCarico();
                            }
                            ((XmlElement)xe2).SetAttribute("numero", combVanLand_num);
                            ((XmlElement)xe2).SetAttribute("durata", carCorrente.Arr_durate_carico[durata_max]);
                            ((XmlElement)xe2).SetAttribute("ndurata", durata_max.ToString());
                            ((XmlElement)xe2).SetAttribute("sisma", sism.ToString());
                        }
                        if (riga == null) { break; }
                        bool a_csaste_gruppo = false;
                        // Per-load-case force header for one beam: "Beam: n" followed by CdC, N,
                        // T2, MT, M2 and M3 column names.
                        if (riga.Contains("Beam:")
                            && riga.Contains("CdC")
                            && riga.Contains("N")
                            && riga.Contains("T2")
                            && riga.Contains("MT")
                            && riga.Contains("M2")
                            && riga.Contains("M3"))
                        {
                            a_csaste_gruppo = true;
                        }
                        if (a_csaste_gruppo == true)
                        {
                            //Beam: 1	CdC	N	T2	T3	MT	M2	M3	q2	q3	ex=0	x=
                            elem1 = riga.Split('\t');
                            xe = root.SelectSingleNode("CARATTERISTICHE_ASTE_CONDIZIONI");
                            if (xe == null)
                            {
                                xe = doc.CreateElement("CARATTERISTICHE_ASTE_CONDIZIONI");
                                root.AppendChild(xe);
                            }
                            fattoreScalaMomento = 0;
                            fattoreScalaNormale = 0;
                            // The next line holds the units in parentheses. Its third field is the
                            // force unit and its seventh the moment unit, recorded with
                            // parentheses removed as UM_orig and UMm_orig.
                            riga = readFile.ReadLine();
                            if (riga == null) { break; }
                            arr1 = riga.Split('\t');
                            // Values are converted to kN and kNm. Force factors: kg or daN 0.01, t
                            // 10, kN 1, N 0.001. Moment factors: kgm or daNm 0.01, kgcm or daNcm
                            // 0.0001, kgmm or daNmm 0.00001, Nm 0.001, Ncm 0.00001, Nmm 0.000001,
                            // kNm 1, kNcm 0.01, kNmm 0.001. An unmatched unit leaves its factor at
                            // 0, so those values become 0, and when several units of one kind
                            // appear the last test wins.
                            valore = 1;
                            faese_puntoxyz = riga.ToLower();
                            if (faese_puntoxyz.ToLower().Contains("(kg)")) { fattoreScalaNormale = valore / 100; }
                            if (faese_puntoxyz.ToLower().Contains("(t)")) { fattoreScalaNormale = 10; }
                            if (faese_puntoxyz.ToLower().Contains("(kn)")) { fattoreScalaNormale = 1; }
                            if (faese_puntoxyz.ToLower().Contains("(dan)")) { fattoreScalaNormale = valore / 100; }
                            if (faese_puntoxyz.ToLower().Contains("(n)")) { fattoreScalaNormale = valore / 1000; }

                            if (faese_puntoxyz.ToLower().Contains("(kgm)")) { fattoreScalaMomento = valore / 100; }
                            if (faese_puntoxyz.ToLower().Contains("(kgmm)")) { fattoreScalaMomento = valore / 100000; }
                            if (faese_puntoxyz.ToLower().Contains("(kgcm)")) { fattoreScalaMomento = valore / 10000; }

                            if (faese_puntoxyz.ToLower().Contains("(danm)")) { fattoreScalaMomento = valore / 100; }
                            if (faese_puntoxyz.ToLower().Contains("(danmm)")) { fattoreScalaMomento = valore / 100000; }
                            if (faese_puntoxyz.ToLower().Contains("(dancm)")) { fattoreScalaMomento = valore / 10000; }

                            if (faese_puntoxyz.ToLower().Contains("(nm)")) { fattoreScalaMomento = valore / 1000; }
                            if (faese_puntoxyz.ToLower().Contains("(nmm)")) { fattoreScalaMomento = valore / 1000000; }
                            if (faese_puntoxyz.ToLower().Contains("(ncm)")) { fattoreScalaMomento = valore / 100000; }

                            if (faese_puntoxyz.ToLower().Contains("(knm)")) { fattoreScalaMomento = valore / 1; }
                            if (faese_puntoxyz.ToLower().Contains("(knmm)")) { fattoreScalaMomento = valore / 1000; }
                            if (faese_puntoxyz.ToLower().Contains("(kncm)")) { fattoreScalaMomento = valore / 100; }

                            ((XmlElement)xe).SetAttribute("scalaM_orig", fattoreScalaMomento.ToString());
                            ((XmlElement)xe).SetAttribute("scalaF_orig", fattoreScalaNormale.ToString());

                            ((XmlElement)xe).SetAttribute("UM", "kN");
                            ((XmlElement)xe).SetAttribute("UMm", "kNm");
                            ((XmlElement)xe).SetAttribute("UM_orig", arr1[2].Replace("(", "").Replace(")", ""));
                            ((XmlElement)xe).SetAttribute("UMm_orig", arr1[6].Replace("(", "").Replace(")", ""));
                            //scrittura delle sollecitazioni aste
                            okread = true; i_sez = 0;
                            string channels = "";
                            // The beam number comes from the header's first field, so "Beam: 12"
                            // gives "12".
                            string nc_nome = elem1[0].ToLower().Replace("beam", "").Replace(":", "").Trim();
                            bool fine_tabella = false;
                            while (okread == true)
                            {
                                riga = readFile.ReadLine();
                                if (riga == null) { break; }

                                // Lines mentioning inkler are skipped. The table ends at a line
                                // shorter than five characters or a row with fewer than eight
                                // fields.
                                if (riga.Contains("inkler")) { continue; }
                                if (riga.Length < 5) { break; }
                                ek = riga.Split('\t');
                                if (ek.Length < 8) { break; }

                                // Data rows have a first field naming the position, inizio asta or
                                // fine asta, and a filled seventh field; any other row is passed
                                // over.
                                if (ek[0].Trim() == "" || ek[6].Trim() == "") { continue; }
                                faese_puntoxyz = ek[0].ToLower();
                                if (!faese_puntoxyz.Contains("inizio asta") && !faese_puntoxyz.Contains("fine asta")) { continue; }
                                if (i_sez == 0)
                                {
                                    nextra = 0;
                                    if (ek[0].Trim() == "") { nextra = 1; }
                                }
                                xe2 = doc.CreateElement("asta");
                                string cco = ek[nextra + 1].Trim();
                                channels = "in";
                                faese_puntoxyz = ek[0].Trim().ToLower();
                                // An element starts only at an inizio asta row. A fine asta row
                                // met here has no start row before it and is skipped.
                                if (!faese_puntoxyz.Contains("inizio asta")) { continue; }

                                xe.AppendChild(xe2);
                                ((XmlElement)xe2).SetAttribute("numero", nc_nome);
                                ((XmlElement)xe2).SetAttribute("cond", cco);
                                // The case label becomes a number as in the combination reader: S,
                                // D and N are removed and D adds 100, so "2D" finds case 102. A
                                // row whose case is not in CondizioniCarico stops here and gets no
                                // duration or forces.
                                faese_puntoxyz = cco.Replace("S", "").Replace("D", "").Replace("N", "");
                                int cco_num = clFunctionsGen.func_converti_string_to_int(faese_puntoxyz);
                                if (cco.Contains("D")) { cco_num += 100; }

                                clCarico cc0 = clFunctionsGen.func_find_carico("", cco_num, ref CondizioniCarico);
                                if (cc0 == null) { continue; }
                                ((XmlElement)xe2).SetAttribute("ndurata", cc0.durata.ToString());
                                ((XmlElement)xe2).SetAttribute("durata", cc0.durata.ToString());

                                bool riga_successiva = false;
                                // Fields 2..7 map in order to N, Vx, Vy, Mz, Mx and My, that is
                                // the report's N, T2, T3, MT, M2 and M3, each multiplied by its
                                // factor. The loop runs at most twice: once for the start row with
                                // the _in suffix, and once more with _fin when the next line is a
                                // fine asta row.
                                while (true)
                                {
                                    try
                                    {
                                        j = 2;
                                        faese_puntoxyz = ek[j++].Trim();
                                        valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaNormale;
                                        ((XmlElement)xe2).SetAttribute("N_" + channels, valore.ToString());

                                        faese_puntoxyz = ek[j++].Trim();
                                        valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaNormale;
                                        ((XmlElement)xe2).SetAttribute("Vx_" + channels, valore.ToString());

                                        faese_puntoxyz = ek[j++].Trim();
                                        valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaNormale;
                                        ((XmlElement)xe2).SetAttribute("Vy_" + channels, valore.ToString());

                                        faese_puntoxyz = ek[j++].Trim();
                                        valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaMomento;
                                        ((XmlElement)xe2).SetAttribute("Mz_" + channels, valore.ToString());

                                        faese_puntoxyz = ek[j++].Trim();
                                        valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaMomento;
                                        // Only the two bending moments are negated at the end
                                        // section; N, Vx, Vy and Mz keep the report's sign.
                                        if (channels == "fin") { valore = -valore; }
                                        ((XmlElement)xe2).SetAttribute("Mx_" + channels, valore.ToString());

                                        faese_puntoxyz = ek[j++].Trim();
                                        valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaMomento;
                                        if (channels == "fin") { valore = -valore; }
                                        ((XmlElement)xe2).SetAttribute("My_" + channels, valore.ToString());

                                        //sollecitazione in ingresso in asta
                                        if (channels == "in")
                                        {
                                            // After the start values, the next line is read. End
                                            // of file or a row with fewer than eight fields ends
                                            // the table. A row that is not fine asta leaves the
                                            // element with only _in values, and the row loop
                                            // resumes with a fresh read.
                                            riga = readFile.ReadLine();
                                            if (riga == null) { fine_tabella = true; break; }
                                            ek = riga.Split('\t');
                                            if (ek.Length < 8) { fine_tabella = true; break; }
                                            faese_puntoxyz = ek[0].Trim().ToLower();
                                            if (!faese_puntoxyz.Contains("fine asta")) { riga_successiva = true; break; }
                                            channels = "fin";
                                            continue;
                                        }

                                        break;
                                    }
                                    catch (Exception ei)
                                    {
                                        MessageBox.Show("impossibile leggere i dati dell'elemento asta : \n" + ei.Message);
                                        break;
                                    }
                                }
                                if (fine_tabella == true) { break; }
                                if (riga_successiva == true) { continue; }
                                if (riga.Length < 5) { break; }
                            }
                        }
                        if (riga == null) { break; }
                        bool a_cara_comb_aste = false;
                        // Combined forces are introduced by "Gruppo di combinazione fissa"
                        // followed by the combination name. The name is matched to the first
                        // combinazione, in document order, whose descrizione2 it ends with, and
                        // that gives the combination number for every row that follows.
                        if (riga.Trim().Contains("Gruppo di combinazione fissa"))
                        {
                            faese_puntoxyz = riga.Replace("Gruppo di combinazione fissa", "").Trim();

                            //trovo il numero della combinazione partendo dal nome
                            xe = root.SelectSingleNode(xCombinazioni_name);
                            if (xe != null)
                            {
                                UltimaCombinazioneLetta = "";
                                combx_descr = "";
                                foreach (XmlNode sad in xe.SelectNodes("combinazione"))
                                {
                                    if (sad.Attributes.GetNamedItem("descrizione2") == null) { continue; }
                                    if (sad.Attributes.GetNamedItem("numero") == null) { continue; }
                                    txt = sad.Attributes.GetNamedItem("descrizione2").Value;
                                    // Text shorter than two characters after the prefix is removed
                                    // matches nothing.
                                    if (faese_puntoxyz.Trim().Length < 2) { continue; }
                                    if (faese_puntoxyz.EndsWith(txt))
                                    {
                                        combx_descr = txt;
                                        UltimaCombinazioneLetta = sad.Attributes.GetNamedItem("numero").Value;
                                        break;
                                    }
                                }
                                // When a combination matches, lines are skipped until the header
                                // with Beam, Truss, T12, T13 and M13, or until end of file.
                                if (combx_descr != null && UltimaCombinazioneLetta != "")
                                {
                                    do
                                    {
                                        riga = readFile.ReadLine();
                                        if (riga == null) { break; }
                                        if (riga.Contains("Beam") && riga.Contains("Truss") && riga.Contains("T12") && riga.Contains("T13") && riga.Contains("M13"))
                                        {
                                            a_cara_comb_aste = true;
                                        }
                                    } while (a_cara_comb_aste == false);
                                }
                            }
                        }
                        if (a_cara_comb_aste == true)
                        {
                            elem1 = riga.Split('\t');
                            // The header must have at least nine fields, with parentheses in its
                            // fifth and seventh. Otherwise control returns to the loop test with
                            // the same line, which runs through the other detectors before the
                            // next read. The units are then taken from the sixth field (force) and
                            // the ninth (moment).
                            if (elem1.Length < 9 || elem1[4].Contains("(") == false || elem1[6].Contains("(") == false) { continue; }
                            arr1 = elem1[5].Split('(');
                            arr2 = elem1[8].Split('(');

                            // All groups share one CARATTERISTICHE_ASTE_COMBINAZIONE element. Each
                            // asta carries its comb number, while the unit and scale attributes
                            // hold those of the last header read.
                            xe2 = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                            if (xe2 == null)
                            {
                                xe2 = doc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                                root.AppendChild(xe2);
                            }
                            xe = xe2.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
                            if (xe == null)
                            {
                                xe = doc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                                xe2.AppendChild(xe);
                            }

                            // The conversion to kN and kNm is the same as for the per-case table.
                            fattoreScalaMomento = 0;
                            fattoreScalaNormale = 0;
                            valore = 1;
                            faese_puntoxyz = riga.ToLower();
                            if (faese_puntoxyz.ToLower().Contains("(kg)")) { fattoreScalaNormale = valore / 100; }
                            if (faese_puntoxyz.ToLower().Contains("(t)")) { fattoreScalaNormale = 10; }
                            if (faese_puntoxyz.ToLower().Contains("(kn)")) { fattoreScalaNormale = 1; }
                            if (faese_puntoxyz.ToLower().Contains("(dan)")) { fattoreScalaNormale = valore / 100; }
                            if (faese_puntoxyz.ToLower().Contains("(n)")) { fattoreScalaNormale = valore / 1000; }

                            if (faese_puntoxyz.ToLower().Contains("(kgm)")) { fattoreScalaMomento = valore / 100; }
                            if (faese_puntoxyz.ToLower().Contains("(kgmm)")) { fattoreScalaMomento = valore / 100000; }
                            if (faese_puntoxyz.ToLower().Contains("(kgcm)")) { fattoreScalaMomento = valore / 10000; }

                            if (faese_puntoxyz.ToLower().Contains("(danm)")) { fattoreScalaMomento = valore / 100; }
                            if (faese_puntoxyz.ToLower().Contains("(danmm)")) { fattoreScalaMomento = valore / 100000; }
                            if (faese_puntoxyz.ToLower().Contains("(dancm)")) { fattoreScalaMomento = valore / 10000; }

                            if (faese_puntoxyz.ToLower().Contains("(nm)")) { fattoreScalaMomento = valore / 1000; }
                            if (faese_puntoxyz.ToLower().Contains("(nmm)")) { fattoreScalaMomento = valore / 1000000; }
                            if (faese_puntoxyz.ToLower().Contains("(ncm)")) { fattoreScalaMomento = valore / 100000; }

                            if (faese_puntoxyz.ToLower().Contains("(knm)")) { fattoreScalaMomento = valore / 1; }
                            if (faese_puntoxyz.ToLower().Contains("(knmm)")) { fattoreScalaMomento = valore / 1000; }
                            if (faese_puntoxyz.ToLower().Contains("(kncm)")) { fattoreScalaMomento = valore / 100; }
                            ((XmlElement)xe).SetAttribute("scalaM_orig", fattoreScalaMomento.ToString());
                            ((XmlElement)xe).SetAttribute("scalaF_orig", fattoreScalaNormale.ToString());

                            ((XmlElement)xe).SetAttribute("UM", "kN");
                            ((XmlElement)xe).SetAttribute("UMm", "kNm");
                            ((XmlElement)xe).SetAttribute("UM_orig", arr1[1].Replace("(", "").Replace(")", ""));
                            ((XmlElement)xe).SetAttribute("UMm_orig", arr2[1].Replace("(", "").Replace(")", ""));
                            //scrittura delle sollecitazioni aste
                            okread = true;
                            string channels = "";
                            string nc_nome = "";
                            nextra = 0;
                            // A leading empty header field shifts the columns by one for every row
                            // of this table.
                            if (elem1[0].Trim() == "") { nextra = 1; }
                            string ycontrollo = "";
                            while (okread == true)
                            {
                                riga = readFile.ReadLine();
                                if (riga == null || riga.Length < 5) { break; }
                                ycontrollo = riga.ToLower();
                                // Lines with moltiplicatori or a semicolon are passed over, as are
                                // rows with an empty name column. A row with fewer than 9 + nextra
                                // fields ends the table.
                                if (ycontrollo.Contains("moltiplicatori")) { continue; }

                                ek = riga.Split('\t');
                                if (riga.Contains(";")) { continue; }
                                if (ek.Length < 2) { break; }
                                if (ek[nextra].Trim() == "") { continue; }
                                if (ek.Length < 9 + nextra) { break; }
                                nc_nome = ek[nextra].Trim();
                                // Each beam takes two lines: this one gives the start values, and
                                // the next one, after skipping one semicolon line, gives the end
                                // values. If the second line has fewer fields than the first, the
                                // beam is skipped, and both lines stay consumed.
                                string riga2 = readFile.ReadLine();
                                if (riga2 == null) { break; }
                                if (riga2.Contains(";"))
                                {
                                    riga2 = readFile.ReadLine();
                                    if (riga2 == null) { break; }
                                }
                                tk = riga2.Split('\t');
                                if (tk.Length < ek.Length) { continue; }

                                xe2 = doc.CreateElement("asta");
                                xe.AppendChild(xe2);
                                channels = "in";
                                ((XmlElement)xe2).SetAttribute("numero", nc_nome);
                                ((XmlElement)xe2).SetAttribute("comb", UltimaCombinazioneLetta);
                                ((XmlElement)xe2).SetAttribute("comb_descr", combx_descr);
                                // The combination must exist with sisma and durata attributes,
                                // which the combination reader writes only after a complete
                                // coefficient block. Otherwise the table stops here, leaving this
                                // asta with only numero, comb and comb_descr.
                                xe1 = root.SelectSingleNode(xCombinazioni_name);
                                if (xe1 == null) { break; }
                                XmlNode combNode = seleziona_nodo_per_attributo(xe1, "combinazione", "numero", UltimaCombinazioneLetta);
                                if (combNode == null || combNode.Attributes.GetNamedItem("sisma") == null || combNode.Attributes.GetNamedItem("durata") == null) { break; }
                                // durata is the combination's duration text from Arr_durate_carico
                                // and is first written to both attributes. ndurata is then
                                // replaced by the numeric index when the combination has one.
                                faese_puntoxyz = combNode.Attributes.GetNamedItem("durata").Value;
                                ((XmlElement)xe2).SetAttribute("durata", faese_puntoxyz);
                                ((XmlElement)xe2).SetAttribute("ndurata", faese_puntoxyz);
                                if (combNode.Attributes.GetNamedItem("ndurata") != null)
                                {
                                    ((XmlElement)xe2).SetAttribute("ndurata", combNode.Attributes.GetNamedItem("ndurata").Value);
                                }

                                try
                                {
                                    // Values start at field nextra + 3: N, Vx, Vy, Mz, Mx and My
                                    // from the first line with suffix _in, then the same columns
                                    // of the second line with suffix _fin, where the two bending
                                    // moments are negated.
                                    channels = "in";
                                    j = nextra + 3;
                                    faese_puntoxyz = ek[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaNormale;
                                    ((XmlElement)xe2).SetAttribute("N_" + channels, valore.ToString());

                                    faese_puntoxyz = ek[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaNormale;
                                    ((XmlElement)xe2).SetAttribute("Vx_" + channels, valore.ToString());

                                    faese_puntoxyz = ek[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaNormale;
                                    ((XmlElement)xe2).SetAttribute("Vy_" + channels, valore.ToString());

                                    faese_puntoxyz = ek[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaMomento;
                                    ((XmlElement)xe2).SetAttribute("Mz_" + channels, valore.ToString());

                                    faese_puntoxyz = ek[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaMomento;
                                    if (channels == "fin") { valore = -valore; }
                                    ((XmlElement)xe2).SetAttribute("Mx_" + channels, valore.ToString());

                                    faese_puntoxyz = ek[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaMomento;
                                    if (channels == "fin") { valore = -valore; }
                                    ((XmlElement)xe2).SetAttribute("My_" + channels, valore.ToString());

                                    channels = "fin";
                                    j = nextra + 3;
                                    faese_puntoxyz = tk[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaNormale;
                                    ((XmlElement)xe2).SetAttribute("N_" + channels, valore.ToString());

                                    faese_puntoxyz = tk[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaNormale;
                                    ((XmlElement)xe2).SetAttribute("Vx_" + channels, valore.ToString());

                                    faese_puntoxyz = tk[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaNormale;
                                    ((XmlElement)xe2).SetAttribute("Vy_" + channels, valore.ToString());

                                    faese_puntoxyz = tk[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaMomento;
                                    ((XmlElement)xe2).SetAttribute("Mz_" + channels, valore.ToString());

                                    faese_puntoxyz = tk[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaMomento;
                                    if (channels == "fin") { valore = -valore; }
                                    ((XmlElement)xe2).SetAttribute("Mx_" + channels, valore.ToString());

                                    faese_puntoxyz = tk[j++].Trim();
                                    valore = clFunctionsGen.func_converti_string_to_db(faese_puntoxyz) * fattoreScalaMomento;
                                    if (channels == "fin") { valore = -valore; }
                                    ((XmlElement)xe2).SetAttribute("My_" + channels, valore.ToString());
                                }
                                catch (Exception ek1)
                                {
                                    // A conversion or index error skips only this beam, and the
                                    // row loop goes on.
                                    MessageBox.Show("impossibile leggere le sollecitazioni dell'asta " + nc_nome + " : \n" + ek1.Message);
                                }
                            }
                        }
                        if (riga == null) { break; }
                        // The bottom read moves past the current line. A line that ended a block
                        // has already been tested by the detectors placed after that block.
                        riga = readFile.ReadLine();
                        if (riga == null) { break; }
                        // Application.DoEvents lets the form handle pending window messages, such
                        // as repainting the status label, during a long read.
                        Application.DoEvents();
                    }

                    //matrice dei coefficienti delle combinazioni di carico
                    if (modo == "" || modo == "input")
                    {
                        // Only an input import rebuilds the coefficient matrix. Its row count is
                        // the length of the last coefficient array, which is the case count when
                        // the last combination was read.
                        int nlistacomb = coeffCombinazioni.Count;
                        int nlistaccdc = CondizioniCarico.Count;
                        if (coeffCombinazioni.Count > 0)
                        {
                            nlistaccdc = coeffCombinazioni[coeffCombinazioni.Count - 1].Length;
                        }
                        // With no combinations or no cases, the user is told to print the ultimate
                        // limit state combinations in the report, and the matrix is left as it
                        // was.
                        if (nlistacomb == 0 || nlistaccdc == 0)
                        {
                            faese_puntoxyz = "Attenzione! \n";
                            if (nlistacomb == 0) { faese_puntoxyz += "Non è stato possibile leggere le combinazioni di carico.\n"; }
                            if (nlistaccdc == 0) { faese_puntoxyz += "Non è stato possibile leggere le condizioni di carico.\n"; }
                            faese_puntoxyz += "\n Verificare di aver stampato nella relazione anche le combinazioni dei carichi SLU";
                            MessageBox.Show(faese_puntoxyz);
                        }
                        else
                        {
                            try
                            {
                                // Matr_Comb_carichi has one row per case and one column per
                                // combination, plus a first column with the case name. With 3
                                // cases and 2 combinations it is 3 by 3, and each row holds a
                                // case's nome followed by its coefficients in combinations 1 and
                                // 2. Arrays read before later cases were added are shorter, and
                                // their missing entries become "0".
                                Matr_Comb_carichi = new string[nlistaccdc, nlistacomb + 1];
                                for (j = 0; j < nlistaccdc; j++)
                                {
                                    Matr_Comb_carichi[j, 0] = CondizioniCarico[j].nome;
                                    for (int jc = 0; jc < nlistacomb; jc++)
                                    {
                                        faese_puntoxyz = "0";
                                        if (j < coeffCombinazioni[jc].Length)
                                        {
                                            faese_puntoxyz = coeffCombinazioni[jc][j].ToString();
                                        }
                                        Matr_Comb_carichi[j, jc + 1] = faese_puntoxyz;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch (Exception el)
                {
                    MessageBox.Show("Errore nella lettura dei dati dei tabulati CMP. \n " + el.Message);
                }
            }
            finally
            {
                // Closing here releases the text file before it is deleted below.
                readFile.Close();
                readFile.Dispose();
            }

            //salvo il file dati
            try
            {
                // The XML is saved even when parsing stopped on a reported error, so everything
                // read up to that point is kept.
                doc.Save(dati_ok);
            }
            catch (Exception em)
            {
                MessageBox.Show("Impossibile salvare il file dati CMP\n" + em.Message);
            }
            using (readFile = new StreamReader(fileRes))
            {
                readFile.Close();
                readFile.Dispose();
            }
            try
            {
                // fileRes and fileReaded are the same path, and File.Delete does not throw when
                // the file is already gone. Any other error is ignored and leaves the temporary
                // file in place.
                File.Delete(fileRes);
                File.Delete(fileReaded);
            }
            catch { }

            // imposta_form and PG1_compila refresh the form from the new data, and saved=false
            // marks the project as changed.
            imposta_form("asta");
            PG1_compila("", "");
            saved = false;
            string txts = "";
            // The prompt to read member forces appears when an import in input mode found no
            // combined forces, or in any mode when the combined force element exists but is empty.
            // Answering Yes calls carica_dati_SwGen with mode "sollecitazioni" for CMP.
            xe = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (xe == null && modo != "sollecitazioni")
            {
                txts = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            }
            if (xe != null && xe.ChildNodes.Count == 0)
            {
                txts = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            }
            if (txts != "")
            {
                DialogResult ds = MessageBox.Show(txts, "import dati sollecitazioni CMP", MessageBoxButtons.YesNo);
                if (ds == DialogResult.Yes) { carica_dati_SwGen("", "sollecitazioni", "CMP"); }
            }
        }

        /// <summary>
        /// restituisce il primo nodo del percorso indicato con l'attributo uguale al valore dato
        /// </summary>
        private static XmlNode seleziona_nodo_per_attributo(XmlNode padre, string percorso, string attributo, string valore)
        {
            // The first node under padre, in document order, reached by the relative XPath
            // percorso whose attributo equals valore exactly (ordinal, case-sensitive comparison)
            // is returned. Nodes without that attribute are skipped, and null means no match.
            XmlNodeList nodi = padre.SelectNodes(percorso);
            if (nodi == null) { return null; }
            foreach (XmlNode nodo in nodi)
            {
                if (nodo.Attributes == null) { continue; }
                XmlNode att = nodo.Attributes.GetNamedItem(attributo);
                if (att != null && att.Value == valore) { return nodo; }
            }
            return null;
        }
    }
}
