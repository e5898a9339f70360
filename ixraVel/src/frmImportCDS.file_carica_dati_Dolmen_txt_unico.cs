/*
 * Imports a fixed-format text report from a structural analysis program into the form's XML data
 * file and returns a list of error messages. The chosen report is copied to a randomly named .dat
 * file, and the XML named by fileXmlSwGen_temp is loaded or created. The copy is then read line by
 * line in one loop that dispatches on section headings: units, materials, service class, duration
 * classes, load cases, rectangular sections, member forces and checks. Unit factors, the unit
 * strings s1, s3 and s4, and the duration table vettDurCaCombinazione carry values from earlier
 * sections to later ones, so duration classes must come before load cases and load cases before
 * force sections. The XML is then saved, the copy deleted and the list returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Management;

using ixraVel.Properties;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// Returns the messages of failures that stop the import; an empty list also comes back
        /// when the user declines a large file. modo is compared with "sollecitazioni", which
        /// requires the XML to exist already, and with "completoVerAste_txt", which empties the
        /// target nodes first. "completoVerAste_txt" is also the only mode in which the
        /// per-progressive forces of the checks section are stored. Exceptions raised while reading
        /// are shown in a message box and are not added to the list.
        /// </summary>
        private List<string> file_carica_dati_Dolmen_txt_unico(string filename_orig, string modo)
        {
            // Filled only just before an early return: missing XML in sollecitazioni mode, an XML
            // that cannot be created, a missing working copy, or force units that cannot be
            // recognised.
            List<string> listaErrori = new List<string>();

            string filename_mod = "";

            // The number drawn from this generator becomes part of the working copy's file name.
            Random randomizer = new Random();

            this.tsb_stop.Visible = true;
            this.fileSwGen = filename_orig;
            // The copy's name is fileDat with its extension removed, then a fixed suffix, the
            // random number and .dat; for example, a draw of 4821 gives a name ending in
            // _4821.dat. Apart from the size check, the report itself is not opened; every line is
            // read from this copy, which is deleted at the end.
            filename_mod = Path.ChangeExtension(this.fileDat, null) + "_Dolmen_" + randomizer.Next(0, 100000).ToString() + ".dat";

            System.IO.FileInfo fi;

            // Size is measured in millions of bytes. For example, 12,500,000 bytes gives 12.5,
            // which is above 10 and asks for confirmation; answering No or Cancel, or closing the
            // box, returns the still empty list. Any failure while reading the file information is
            // ignored, and the import goes on.
            try
            {
                fi = new System.IO.FileInfo(filename_orig);
                double fileLength = fi.Length;

                fileLength = fileLength / 1000000d;
                if (fileLength > 10)
                {
                    string msg = "Attenzione! Il file selezionato ha una dimensione di " + Math.Round(fileLength, 2).ToString() + " Mb.\n";
                    msg += "La lettura dei dati potrebbe richiedere molto tempo e non potrà essere interrotta.\n\n";
                    msg += "Vuoi proseguire con la lettura del file " + filename_orig + "?";
                    DialogResult result = MessageBox.Show(msg, "Import dati", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (result != DialogResult.Yes)
                        return listaErrori;

                }
            }
            catch { }

            // The copy overwrites any file of the same name. If copying fails, the message is
            // shown but execution continues; the existence check on db further down then returns
            // an error.
            try { System.IO.File.Copy(this.fileSwGen, filename_mod, true); } catch (Exception ex) { MessageBox.Show("Impossibile effettuare la copia del file " + this.fileSwGen + ":\n\n" + ex.Message, "lettura file Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            this.statuslabel.Visible = true;
            this.statuslabel.Text = "lettura dati dalle stampe Dolmen - " + this.fileSwGen + " in corso....";

            this.Cursor = Cursors.WaitCursor; //cursore di attesa
            string testo_max = "";

            string s, s1, s2, s3, s4;
            bool vai = true;
            int i = 0;

            s = "";
            s1 = "";
            s2 = "";
            s3 = "";
            s4 = "";

            vai = true;
            i = 0;

            // filename is the XML data file that receives every node built here; it is saved at
            // the end.
            string filename = fileXmlSwGen_temp;

            XmlDocument xdoc = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as a DTD referenced by
            // the XML.
            xdoc.XmlResolver = null;

            // In sollecitazioni mode, the input data must already have been loaded into the XML,
            // so a missing file is an error rather than a reason to create it.
            if (!System.IO.File.Exists(filename) && modo == "sollecitazioni")
            {
                testo_max = "E' necessario caricare prima i dati di input dalla relazione di calcolo";
                MessageBox.Show(testo_max, "import dati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                listaErrori.Add(testo_max);
                return listaErrori;
            }

            // In other modes, a missing XML is created by crea_xmlDatiCDS, and its existence is
            // checked again before loading.
            if (!System.IO.File.Exists(filename))
            {
                crea_xmlDatiCDS();
            }
            if (!System.IO.File.Exists(filename))
            {
                testo_max = "Impossibile creare il file di dati Dolmen";
                MessageBox.Show(testo_max, "import dati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                listaErrori.Add(testo_max);
                return listaErrori;
            }

            // Load sits outside any try, so a file that is not well-formed XML throws out of this
            // method.
            xdoc.Load(filename);
            XmlNode root = xdoc.SelectSingleNode("ROOT");
            XmlNode xorig;
            XmlNode x;
            XmlNode x1;

            // A document without ROOT gets one, so every later lookup on root has a parent to
            // append to.
            if (root == null)
            {
                root = xdoc.CreateElement("ROOT");
                xdoc.AppendChild(root);
            }

            ((XmlElement)root).SetAttribute("fileRTF", this.fileRTF);
            ((XmlElement)root).SetAttribute("sw", "Dolmen");

            s = "";

            int k = 0;
            int j = 0;
            string[] campi, campi1;
            int n;
            // The reaction maxima are reset on every call, to an 8 by 3 string table and a new
            // clCarico.
            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();
            // leggiSoll turns true at the checks heading. It sends the main loop into the checks
            // parser, which then ends the loop.
            bool leggiSoll = false;
            double progrref = 0;
            string nomeAsta = "";
            clCarico combinazione = new clCarico();
            bool classeTrovata = true;
            // Duration table filled from the duration classes. The row index is the durata code 0
            // to 4 parsed from the class name, column 0 holds the class name from
            // Arr_durate_carico, and column 1 holds the case list wrapped in commas. Load cases,
            // and combinations created from labels, look up their case number here, so the
            // duration classes must appear earlier in the report for the lookup to find anything.
            string[,] vettDurCaCombinazione = new string[5, 3];

            // db is the working copy: the reader opens it and the final Delete removes it.
            string db = filename_mod;
            if (!System.IO.File.Exists(db))
            {
                listaErrori.Add("Impossibile leggere il file di dati Dolmen :\n" + db);

                return listaErrori;
            }

            XmlNode nodeCarattComb = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (nodeCarattComb == null)
            {
                nodeCarattComb = xdoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                root.AppendChild(nodeCarattComb);
            }
            // In completoVerAste_txt mode, the combined-characteristics container and its child
            // are emptied; RemoveAll also drops their attributes, which is why the UM attributes
            // are set again below. In other modes, old entries stay and new ones are appended or
            // merged by numero.
            if (modo == "completoVerAste_txt")
                nodeCarattComb.RemoveAll();

            XmlNode nodeCarattAsteComb = nodeCarattComb.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
            if (nodeCarattAsteComb == null)
            {
                nodeCarattAsteComb = xdoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                nodeCarattComb.AppendChild(nodeCarattAsteComb);
            }
            if (modo == "completoVerAste_txt")
                nodeCarattAsteComb.RemoveAll();

            try
            {
                using (StreamReader streamReader = new StreamReader(db))
                {
                    // Conversion factors to the units written to XML: c_unit_m for forces to kN,
                    // c_unit_m1 for moments to kNm, and c_unit_l for lengths to mm. They stay 1
                    // until a units line or a force section changes them, so a report without
                    // either is read as already in kN, kNm and mm.
                    double c_unit_m = 1;
                    double c_unit_m1 = 1;
                    double c_unit_l = 1;
                    double valore = 0;

                    XmlNode xast = root.SelectSingleNode("ASTE");
                    if (xast == null)
                    {
                        xast = xdoc.CreateElement("ASTE");
                        root.AppendChild(xast);
                    }

                    if (modo == "completoVerAste_txt")
                        xast.RemoveAll();

                    // The combination container's element name comes from the xCombinazioni_name
                    // field. xcomb is reassigned when the load case table rebuilds this container.
                    XmlNode xcomb = root.SelectSingleNode(xCombinazioni_name);
                    if (xcomb == null)
                    {
                        xcomb = xdoc.CreateElement(xCombinazioni_name);
                        root.AppendChild(xcomb);
                    }
                    if (modo == "completoVerAste_txt")
                        xcomb.RemoveAll();

                    XmlNode xcase_durate = root.SelectSingleNode("CASI_CARICO_DURATE");
                    if (xcase_durate == null)
                    {
                        xcase_durate = xdoc.CreateElement("CASI_CARICO_DURATE");
                        root.AppendChild(xcase_durate);
                    }
                    if (modo == "completoVerAste_txt")
                        xcase_durate.RemoveAll();

                    XmlNode xcase = root.SelectSingleNode("CASI_CARICO");
                    if (xcase == null)
                    {
                        xcase = xdoc.CreateElement("CASI_CARICO");
                        root.AppendChild(xcase);
                    }
                    if (modo == "completoVerAste_txt")
                        xcase.RemoveAll();

                    // Each container here is found or created and, in completoVerAste_txt mode,
                    // emptied. The force containers are labelled kN and kNm because every value is
                    // converted before it is written.
                    XmlNode xxx1 = root.SelectSingleNode("SOLLECITAZIONI_PROGRESSIVE");
                    if (xxx1 == null)
                    {
                        xxx1 = xdoc.CreateElement("SOLLECITAZIONI_PROGRESSIVE");
                        root.AppendChild(xxx1);
                    }
                    if (modo == "completoVerAste_txt")
                        xxx1.RemoveAll();

                    ((XmlElement)xxx1).SetAttribute("UM", "kN");
                    ((XmlElement)xxx1).SetAttribute("UMm", "kNm");

                    ((XmlElement)nodeCarattAsteComb).SetAttribute("UM", "kN");
                    ((XmlElement)nodeCarattAsteComb).SetAttribute("UMm", "kNm");

                    // In the checks section, parsed values whose magnitude is below 0.0001 are
                    // written as 0; the test is made before unit conversion. For example, 0.00005
                    // becomes 0 while 0.0002 is kept.
                    double fattore_mantissa = 0.0001;

                    // Counts lines read in some branches and drives progressbar_update in the
                    // checks section; not every ReadLine increments it.
                    int nlines = 0;

                    // sollastatemp is a scratch node under ROOT. It collects one member's forces
                    // in the checks section until the member ends, and it is emptied after each
                    // transfer to the combination node.
                    XmlNode xsollastatemp = root.SelectSingleNode("sollastatemp");
                    if (xsollastatemp == null)
                    {
                        xsollastatemp = xdoc.CreateElement("sollastatemp");
                        root.AppendChild(xsollastatemp);
                    }

                    // The main loop tests the current line s against each section heading in turn.
                    // A branch that reads further lines leaves s at the first line it did not use,
                    // so headings tested later in the same pass can still match that line. The
                    // read at the bottom moves on only when no branch has ended the loop or
                    // restarted it with continue.
                    s = streamReader.ReadLine();

                    while (s != null)
                    {
                        // Blank lines are skipped with their own read, bypassing every heading
                        // test.
                        if (s.Trim() == "")
                        {
                            s = streamReader.ReadLine();
                            continue;
                        }
                        // UNITà DI MISURA
                        if (s.Trim().ToLower().StartsWith("unità di misura") || s.Trim().ToLower().StartsWith("unita' di misura"))
                        {
                            // Example: "Unità di misura: cm; daN; x; daNcm" becomes
                            // "cm;daN;x;daNcm", so s4 is cm, s1 is daN and s3 is daNcm; field 2 is
                            // not used. s1, s3 and s4 keep these values for the materials, service
                            // class and section branches that follow.
                            s = s.Replace("Unità di misura", "");
                            s = s.Replace("Unita' di misura", "");
                            s = s.Replace(":", "").Replace(" ", "").Trim();
                            campi = s.Split(';');
                            x = root.SelectSingleNode("UM_orig");
                            if (x == null)
                            {
                                x = xdoc.CreateElement("UM_orig");
                                root.AppendChild(x);
                            }

                            if (campi.Length > 0)
                            {
                                s4 = campi[0];
                                ((XmlElement)x).SetAttribute("UML", s4);
                            }

                            if (campi.Length > 1)
                            {
                                s1 = campi[1];
                                ((XmlElement)x).SetAttribute("UM", s1);
                            }
                            if (campi.Length > 3)
                            {
                                s3 = campi[3];
                                ((XmlElement)x).SetAttribute("UMm", s3);
                            }

                            //fattore unitario per lunghezza
                            if (s4 == "cm") c_unit_l = 10;
                            // Together with cm giving 10 on the line above, lengths go to mm: m
                            // gives 1000, and mm or any other text leaves the previous factor.
                            if (s4 == "m") c_unit_l = 1000;
                            //fattore unitario per forza
                            if (s1.ToLower() == "n") c_unit_m = 0.001;
                            // Forces go to kN: N gives 0.001, t gives 10, and kg or daN give 0.01;
                            // kN or unrecognised text keeps the previous value.
                            if (s1.ToLower() == "t") c_unit_m = 10;
                            if (s1.ToLower() == "kg" || s1.ToLower() == "dan") c_unit_m = 0.01;
                            //fattore unitario per momento
                            valore = 1;
                            // The length part of the moment unit is found with Contains, so daNcm
                            // gives 0.01 and daNmm gives 0.001, while a unit in metres such as kNm
                            // keeps 1.
                            if (s3.ToLower().Contains("mm"))
                                valore = 0.001;
                            if (s3.ToLower().Contains("cm")) valore = 0.01;
                            if (s1.ToLower() == "n") c_unit_m1 = 0.001;
                            if (s1.ToLower() == "t") c_unit_m1 = 10;
                            if (s1.ToLower() == "kg" || s1.ToLower() == "dan") c_unit_m1 = 0.01;
                            // The moment factor is the length part times the force part. daNcm
                            // gives 0.01 × 0.01 = 0.0001, so 1000 daNcm is written as 0.1 kNm.
                            c_unit_m1 = valore * c_unit_m1;

                        }
                        // ARCHIVIO MATERIALI
                        if (s == null)
                            break;
                        // Materials block: up to 100 following lines are read, with blank ones
                        // skipped but counted. The block ends at the first line with neither ':'
                        // nor '=', and that line is then tested by the later branches.
                        if (s.ToLower().Trim() == "materiale")
                        {
                            xorig = root.SelectSingleNode("ARCHIVIO_MATERIALI");
                            if (xorig == null)
                            {
                                xorig = xdoc.CreateElement("ARCHIVIO_MATERIALI");
                                root.AppendChild(xorig);
                            }

                            ((XmlElement)xorig).SetAttribute("UM", s1);
                            k = 0;
                            string descrMat = "";
                            for (k = 0; k < 100; k++)
                            {
                                s = streamReader.ReadLine();
                                nlines++;
                                if (s == null)
                                    break;
                                if (s.Trim() == "")
                                    continue;
                                if (s.Contains(":") == false && s.Contains("=") == false)
                                    break;

                                s2 = s.Replace(" ", "").ToLower();

                                // The description of a "descrizione:" line is kept for the
                                // following "norma:...classe:" line, which uses it.
                                if (s.Replace(" ", "").ToLower().StartsWith("descrizione:"))
                                {
                                    try
                                    { descrMat = s.Split(':')[1].Trim(); }
                                    catch { }
                                }
                                // A line with both norma: and classe: closes one material. Its
                                // numero is the container's child count after appending, so the
                                // first material of an empty archive gets 1; when earlier
                                // materials remain in the archive, numbering continues after them.
                                if (s2.Contains("norma:") && s2.Contains("classe:"))
                                {
                                    x = xdoc.CreateElement("materiale");
                                    xorig.AppendChild(x);

                                    ((XmlElement)x).SetAttribute("numero", xorig.ChildNodes.Count.ToString());
                                    ((XmlElement)x).SetAttribute("descrizione", descrMat);
                                    string desc_tipo = "";
                                    // The tests run in order and a later match wins, so a
                                    // description containing both lamellare and conif is typed
                                    // conifera. A description with none of these words leaves
                                    // desc_tipo empty.
                                    if (descrMat.ToLower().Contains("lamellare"))
                                        desc_tipo = "lamellare";
                                    if (descrMat.ToLower().Contains("conif"))
                                        desc_tipo = "conifera";
                                    if (descrMat.ToLower().Contains("latif"))
                                        desc_tipo = "latifoglie";

                                    ((XmlElement)x).SetAttribute("desc_tipo", desc_tipo);

                                    ((XmlElement)x).SetAttribute("codice", "");
                                    string tipomat = "legno";
                                    ((XmlElement)x).SetAttribute("tipo", tipomat);

                                    campi = s2.Split(':');

                                    // The class is the text after the last colon of the
                                    // lowercased, spaceless line; for example,
                                    // norma:en14080classe:gl24h gives gl24h. A case-insensitive
                                    // match in frmMain.ArchivioMaterialeLegno replaces it with the
                                    // archive's own spelling.
                                    string classMat = campi[campi.Length - 1].Trim();
                                    classeTrovata = false;
                                    foreach (clMaterialeLegno mat in frmMain.ArchivioMaterialeLegno)
                                    {
                                        if (mat.classe.ToLower() == classMat.ToLower())
                                        {
                                            classMat = mat.classe;
                                            classeTrovata = true;
                                            break;
                                        }
                                    }

                                    // An unmatched class is reported and set to GL24h, so every
                                    // material written here carries a class.
                                    if (classeTrovata == false)
                                    {
                                        MessageBox.Show("Dall'archivio materiali legno non è stato possibile ricavare la classe del legno per il materiale " + campi[0].Trim() + ".\n Verrà assegnata di default la classe Gl24h.\nSarà possibile successivamente modificare la classe nella definizione della connessione");
                                        classMat = "GL24h";
                                    }

                                    ((XmlElement)x).SetAttribute("classe", classMat);
                                    // Cleared so that a following material without its own
                                    // descrizione: line gets an empty description rather than this
                                    // one.
                                    descrMat = "";
                                }
                            }
                            if (s == null)
                                break;
                        }

                        // Service class line: the line is split on ';', and each key: value or
                        // key=value pair becomes an attribute named by the key with spaces turned
                        // into underscores. For example, "Classe di servizio: 2" gives
                        // Classe_di_servizio="2". Fields without a separator are skipped. A key
                        // that is not a valid XML name makes SetAttribute throw, which ends the
                        // read through the outer catch.
                        if (s.ToLower().StartsWith("classe di servizio:"))
                        {
                            x = root.SelectSingleNode("DATI");
                            if (x == null)
                            {
                                x = xdoc.CreateElement("DATI");
                                root.AppendChild(x);
                            }
                            campi = s.Split(';');
                            ((XmlElement)x).SetAttribute("UM", s1);

                            for (k = 0; k < campi.Length; k++)
                            {
                                s2 = campi[k].Replace(":", "=");
                                campi1 = s2.Split('=');
                                if (campi1.Length > 1)
                                    ((XmlElement)x).SetAttribute(campi1[0].Trim().Replace(" ", "_"), campi1[1].Trim());
                            }
                            if (s == null)
                                break;
                        }

                        // CLASSI DI DURATA
                        if (s.Trim().ToLower().StartsWith("|classi di durata|"))
                        {
                            // Duration classes: the line after the heading is the first row, and
                            // its field count b_count is the minimum for every following row, so a
                            // shorter line ends the table. vai is never set false, so this loop,
                            // like the others that test vai, ends only through break.
                            s = streamReader.ReadLine();
                            nlines++;
                            if (s == null)
                                break;
                            campi = s.Split('|');
                            x = root.SelectSingleNode("CASI_CARICO_DURATE");
                            if (x == null)
                            {
                                x = xdoc.CreateElement("CASI_CARICO_DURATE");
                                root.AppendChild(x);
                            }
                            // When classe_carico nodes already exist, the table is not read again.
                            // continue skips the bottom read, so this first row is then tested by
                            // the main loop as an ordinary line.
                            if (x.SelectNodes("classe_carico").Count > 0)
                                continue; // gia letti

                            j = 0;
                            // A leading '|' leaves an empty field 0, so j shifts the name and kmod
                            // columns by one.
                            if (campi[0].Trim() == "")
                                j = 1;
                            int b_count = campi.Length;

                            while (vai == true)
                            {
                                if (campi.Length < b_count)
                                    break;

                                // The element is appended before the try, so a row that throws
                                // still leaves a classe_carico holding whatever attributes were
                                // set before the failure.
                                x1 = xdoc.CreateElement("classe_carico");
                                x.AppendChild(x1);

                                try
                                {
                                    combinazione = new clCarico();

                                    s2 = campi[j].ToLower().Trim();
                                    // The durata code comes from the class name prefix: perm gives
                                    // 0, lun 1, med 2, bre 3 and ist 4. No match leaves the value
                                    // a new clCarico has.
                                    if (s2.StartsWith("perm"))
                                        combinazione.durata = 0;
                                    if (s2.StartsWith("lun"))
                                        combinazione.durata = 1;
                                    if (s2.StartsWith("med"))
                                        combinazione.durata = 2;
                                    if (s2.StartsWith("bre"))
                                        combinazione.durata = 3;
                                    if (s2.StartsWith("ist"))
                                        combinazione.durata = 4;

                                    valore = clFunctionsGen.func_converti_string_to_db(campi[j + 1].Trim());
                                    ((XmlElement)x1).SetAttribute("kmod", valore.ToString());
                                    // The case list is read from column 7 regardless of j,
                                    // stripped of spaces and wrapped in commas. "1, 3" becomes
                                    // ",1,3,", so a search for ",3," matches case 3 but not case
                                    // 13.
                                    string casiCarico = "," + campi[7].Replace(" ", "") + ",";
                                    ((XmlElement)x1).SetAttribute("casi_carico", casiCarico);
                                    ((XmlElement)x1).SetAttribute("durata", combinazione.durata.ToString());

                                    // The row used in vettDurCaCombinazione is the durata code, so
                                    // when two classes share a code only the later one remains.
                                    vettDurCaCombinazione[combinazione.durata, 0] = combinazione.Arr_durate_carico[combinazione.durata];
                                    vettDurCaCombinazione[combinazione.durata, 1] = casiCarico;
                                    // Column 2 holds the kmod text, not a class name.
                                    vettDurCaCombinazione[combinazione.durata, 2] = valore.ToString();

                                }
                                catch
                                {
                                }
                                s = streamReader.ReadLine();
                                nlines++;
                                if (s == null)
                                    break;
                                campi = s.Split('|');
                            }
                        }
                        if (s == null)
                            break;

                        //ARCHIVIO CASI DI CARICO
                        if (s.Trim() == "CASI DI CARICO")
                        {
                            for (k = 0; k < 100; k++)
                            {
                                s = streamReader.ReadLine();
                                nlines++;
                                if (s == null)
                                    break;
                                if (s.Trim() != "")
                                {
                                    break;
                                }

                            }
                            if (s == null)
                                break;
                            campi = s.Split('|');

                            x = root.SelectSingleNode("CASI_CARICO");
                            if (x == null)
                            {
                                x = xdoc.CreateElement("CASI_CARICO");
                                root.AppendChild(x);
                            }
                            if (x != null)
                                x.RemoveAll();

                            XmlNode xcombs = root.SelectSingleNode(xCombinazioni_name);
                            if (xcombs == null)
                            {
                                xcombs = xdoc.CreateElement(xCombinazioni_name);
                                root.AppendChild(xcombs);
                            }
                            if (xcombs != null)
                                xcombs.RemoveAll();
                            xcomb = xcombs;

                            CombinazioniCarichi.Clear();
                            ListCoeffCombinazioni = new System.Collections.Generic.List<clCombinazioneCarico>();

                            j = 0;
                            if (campi[0].Trim() == "")
                                j = 1;

                            int b_count = campi.Length;
                            string nomeCaso = "";
                            string num_soll = "";
                            string nd = "";
                            int ndurata = 0;
                            while (vai == true)
                            {
                                s = streamReader.ReadLine();
                                nlines++;
                                if (s == null)
                                    break;
                                campi = s.Split('|');
                                if (campi.Length < b_count)
                                    break;

                                try
                                {
                                    // Column j holds the case number and column j+2 the number of
                                    // copies. A count of 1 or less produces a single case.
                                    string numeroCaso = campi[j].ToLower().Trim();
                                    s2 = campi[j + 2].Trim();
                                    int ncaso;
                                    ncaso = clFunctionsGen.func_converti_string_to_int(s2);
                                    if (ncaso <= 1)
                                        ncaso = 1;

                                    int num_orig = clFunctionsGen.func_converti_string_to_int(numeroCaso);
                                    int num_caso = num_orig;

                                    // With a count above 1, each copy is numbered case × 100 +
                                    // copy. Case 3 with count 2 gives 301 and 302, described as
                                    // "... (1-2)" and "... (2-2)"; with count 1 the number stays
                                    // 3.
                                    for (int c = 0; c < ncaso; c++)
                                    {

                                        XmlNode xcaso = xdoc.CreateElement("caso");
                                        x1 = xdoc.CreateElement("combinazione");

                                        combinazione = new clCarico();

                                        num_caso = num_orig;
                                        if (ncaso > 1)
                                        {
                                            num_caso = num_orig * 100 + c + 1;
                                        }
                                        s2 = num_caso.ToString();

                                        ((XmlElement)xcaso).SetAttribute("numero", s2);
                                        ((XmlElement)x1).SetAttribute("numero", s2);

                                        // Duplicate numbers within the table are not appended
                                        // twice to the XML, but each copy still adds a clCarico to
                                        // CombinazioniCarichi.
                                        if (x.SelectSingleNode("caso[@numero='" + num_caso.ToString() + "']") == null)
                                            x.AppendChild(xcaso);
                                        if (xcomb.SelectSingleNode("combinazione[@numero='" + num_caso.ToString() + "']") == null)
                                            xcomb.AppendChild(x1);

                                        combinazione.numero = num_caso;
                                        combinazione.tag = "num_orig-" + num_orig.ToString();

                                        s2 = campi[j + 1].Trim();//desc_caso
                                        //| caso |desc_caso                   |num_caso|tipo|num_pt|perm|lunga|med|breve|ist |
                                        //   1   | Peso proprio struttura1   |    1   | G2 |   1  |  1.00|    |   |     |    |
                                        //   3   | Folla 5kN/mq              |    3   | Qk |   1  |      |0.70|0.40|0.20 |0.00|

                                        nd = "0";
                                        // Defaults come from keywords in the description. neve
                                        // uses ndurata_neve_default, vento uses
                                        // ndurata_vento_default, and sisma forces code 4 with
                                        // sisma 1 and combinazione_tipo 2; a later keyword
                                        // overrides an earlier one. The text put in nomeCaso here
                                        // is replaced by the code number further down, so only
                                        // ndurata carries over.
                                        num_soll = "0";
                                        nomeCaso = "0";
                                        ndurata = 0;
                                        if (s2.ToLower().Contains("neve"))
                                        {
                                            nomeCaso = "media durata";
                                            ndurata = ndurata_neve_default;
                                            if (ndurata_neve_default == 3)
                                                nomeCaso = "breve durata";
                                        }
                                        if (s2.ToLower().Contains("vento"))
                                        {
                                            nomeCaso = "breve";
                                            if (ndurata_vento_default == 4)
                                                nomeCaso = "istantaneo";
                                            ndurata = ndurata_vento_default;
                                        }
                                        if (s2.ToLower().Contains("sisma"))
                                        {
                                            num_soll = "2";
                                            nomeCaso = "istantaneo";
                                            nd = "1";
                                            ndurata = 4;
                                        }

                                        string descrizioneCaso = campi[j + 1].Trim();//desc_caso
                                        if (ncaso > 1)
                                            descrizioneCaso = descrizioneCaso + " (" + (c + 1).ToString() + "-" + ncaso.ToString() + ")";

                                        ((XmlElement)xcaso).SetAttribute("descrizione", descrizioneCaso);
                                        ((XmlElement)xcaso).SetAttribute("num_orig", num_orig.ToString());
                                        ((XmlElement)xcaso).SetAttribute("num_soll", campi[j + 2].Trim());

                                        combinazione.descrizione = descrizioneCaso;

                                        // The duration table can override the keyword default by
                                        // finding ",num_orig," in a class's case list and reading
                                        // that class's name in column 0.
                                        s2 = "," + num_orig.ToString() + ",";
                                        // Every class row is checked without stopping, so a case
                                        // listed in several classes takes the duration of the
                                        // class with the highest code.
                                        for (int jj = 0; jj < vettDurCaCombinazione.GetLength(0); jj++)
                                        {
                                            if (vettDurCaCombinazione[jj, 1] != null && vettDurCaCombinazione[jj, 1].Contains(s2))
                                            {
                                                nomeCaso = vettDurCaCombinazione[jj, 0].Trim().ToLower();
                                                if (nomeCaso.StartsWith("perm"))
                                                    ndurata = 0;
                                                if (nomeCaso.StartsWith("lun"))
                                                    ndurata = 1;
                                                if (nomeCaso.StartsWith("med"))
                                                    ndurata = 2;
                                                if (nomeCaso.StartsWith("bre"))
                                                    ndurata = 3;
                                                if (nomeCaso.StartsWith("ist"))
                                                    ndurata = 4;
                                            }
                                        }
                                        // The durata attribute holds the same code number as
                                        // ndurata, not a class name.
                                        nomeCaso = ndurata.ToString();
                                        ((XmlElement)xcaso).SetAttribute("ndurata", ndurata.ToString());
                                        ((XmlElement)xcaso).SetAttribute("durata", nomeCaso);

                                        ((XmlElement)xcaso).SetAttribute("sisma", nd);
                                        ((XmlElement)xcaso).SetAttribute("combinazione_tipo", num_soll);

                                        ((XmlElement)x1).SetAttribute("descrizione", descrizioneCaso);
                                        ((XmlElement)x1).SetAttribute("num_soll", campi[j + 2].Trim());
                                        ((XmlElement)x1).SetAttribute("num_orig", num_orig.ToString());
                                        ((XmlElement)x1).SetAttribute("ndurata", ndurata.ToString());
                                        ((XmlElement)x1).SetAttribute("durata", nomeCaso);
                                        ((XmlElement)x1).SetAttribute("sisma", nd);
                                        ((XmlElement)x1).SetAttribute("combinazione_tipo", num_soll);

                                        combinazione.durata = ndurata;
                                        combinazione.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(num_soll);

                                        // A row that throws is skipped silently, and reading
                                        // continues with the next line.
                                        CombinazioniCarichi.Add(combinazione);
                                    }
                                }
                                catch { }
                            }
                            if (s == null)
                                break;
                        }

                        // TIPOLOGIE DI SEZIONE
                        if (s.Trim().ToLower() == "sezioni rettangolari")
                        {
                            // Rectangular sections, first part: a '|' table whose header is found
                            // after up to 100 blank lines. Columns are counted from j, which a
                            // leading '|' sets to 1. The number is in column j, b and h are in j+1
                            // and j+2, and km and ksh are in j+8 and j+9. b and h are multiplied
                            // by c_unit_l, so 12 in cm becomes 120 mm.
                            for (k = 0; k < 100; k++)
                            {
                                s = streamReader.ReadLine();
                                nlines++;
                                if (s == null)
                                    break;
                                if (s.Trim() != "")
                                    break;
                            }
                            if (s == null)
                                break;
                            s2 = s.Replace(" ", "");
                            campi = s2.Split('|');

                            x = root.SelectSingleNode("ARCHIVIO_SEZIONI");
                            if (x == null)
                            {
                                x = xdoc.CreateElement("ARCHIVIO_SEZIONI");
                                root.AppendChild(x);
                            }
                            //( "| sez.|       b|       h|  A |   Afar |    Jy|  Wply|   ivy|     Jz|   Wplz|    ivz|         |" );
                            ((XmlElement)x).SetAttribute("UM_orig", s1);
                            ((XmlElement)x).SetAttribute("UM", "mm");
                            if (campi[0].Trim() == "")
                                j = 1;
                            int b_count = campi.Length;

                            while (vai == true)
                            {
                                s = streamReader.ReadLine();
                                nlines++;
                                if (s == null)
                                    break;
                                campi = s.Split('|');
                                if (campi.Length < b_count)
                                    break;
                                try
                                {
                                    x1 = xdoc.CreateElement("sezione");
                                    x.AppendChild(x1);

                                    ((XmlElement)x1).SetAttribute("numero", campi[j].Trim());
                                    s2 = campi[j + 8].Trim();
                                    ((XmlElement)x1).SetAttribute("km", s2);
                                    s2 = campi[j + 9].Trim();
                                    ((XmlElement)x1).SetAttribute("ksh", s2);
                                    string tip = "rettangolare";
                                    ((XmlElement)x1).SetAttribute("tipo", tip);
                                    double fatt_b = clFunctionsGen.func_converti_string_to_db(campi[j + 1]) * c_unit_l;
                                    ((XmlElement)x1).SetAttribute("b", fatt_b.ToString());
                                    double fatt_h = clFunctionsGen.func_converti_string_to_db(campi[j + 2]) * c_unit_l;
                                    ((XmlElement)x1).SetAttribute("h", fatt_h.ToString());

                                    ((XmlElement)x1).SetAttribute("UM", "mm");

                                    // The description uses the raw b and h text before scaling,
                                    // for example "sez. 1 (12x24)".
                                    s2 = "sez. " + campi[j].Trim() + " (" + campi[j + 1] + "x" + campi[j + 2] + ")";
                                    ((XmlElement)x1).SetAttribute("descrizione", s2);

                                }
                                catch (Exception exepx)
                                {
                                    // A bad row shows one message for that row, and the table
                                    // continues.
                                    MessageBox.Show("impossibile leggere l'archivio sezioni rettangolari\n" + exepx.Message);
                                }
                            }

                            // Second part: lines of the form numero;descrizione;b;h are read until
                            // one has fewer than four fields or an empty field 1, 2 or 3. A line
                            // with an empty numero is passed over. For example, 2;trave;0.12;0.24
                            // with lengths in metres gives b 120 and h 240.
                            vai = true;
                            n = 0;
                            while (vai == true)
                            {
                                s = streamReader.ReadLine();
                                nlines++;
                                if (s == null)
                                    break;
                                campi = s.Split(';');

                                if (campi.Length < 4 || campi[1].Trim() == "" || campi[2].Trim() == "" || campi[3].Trim() == "")
                                    break;
                                if (campi[0].Trim() != "")
                                {
                                    try
                                    {
                                        x1 = xdoc.CreateElement("sezione");
                                        x.AppendChild(x1);

                                        ((XmlElement)x1).SetAttribute("numero", campi[0].Trim());
                                        s2 = campi[1].Trim();
                                        ((XmlElement)x1).SetAttribute("descrizione", campi[1].Trim());
                                        string tip = "rettangolare";
                                        ((XmlElement)x1).SetAttribute("tipo", tip);

                                        //fattore unitario per sezione
                                        double fattore_sez = 1;
                                        // This scales by s4, the length unit read from the units
                                        // line.
                                        if (s4 == "cm") fattore_sez = 10;
                                        if (s4 == "m") fattore_sez = 1000;

                                        double fatt_b = clFunctionsGen.func_converti_string_to_db(campi[2]) * fattore_sez;
                                        ((XmlElement)x1).SetAttribute("b", fatt_b.ToString());
                                        double fatt_h = clFunctionsGen.func_converti_string_to_db(campi[3]) * fattore_sez;
                                        ((XmlElement)x1).SetAttribute("h", fatt_h.ToString());

                                        ((XmlElement)x1).SetAttribute("UM", "mm");
                                    }
                                    catch (Exception exepx)
                                    {
                                        MessageBox.Show("impossibile leggere l'archivio sezioni rettangolari\n" + exepx.Message);
                                    }

                                }
                            }
                            ((XmlElement)x).SetAttribute("UM", "mm");
                        }

                        // INIZIA SOLLECITAZIONI ASTE
                        if (s == null)
                            break;

                        // Member force section: blank lines are skipped, leaving s trimmed at the
                        // first line with text. That line must be a CASO DI CARICO header;
                        // otherwise this block does nothing and later branches test the line.
                        if (s.Trim().ToUpper() == "SOLLECITAZIONI ASTE")
                        {
                            do
                            {
                                s = streamReader.ReadLine();
                                if (s == null)
                                    break;
                                s = s.Trim();
                            } while (!(s.Trim() != ""));

                            // riga caso carico 1 combinazione 1
                            if (s.ToUpper().StartsWith("CASO DI CARICO"))
                            {
                                s2 = s.ToUpper().Replace("CASO DI CARICO", "");
                                s2 = s2.Replace(":", "");
                                s2 = s2.Replace("COMBINAZIONE", "");
                                s2 = s2.Trim();

                                // After removing the keywords, runs of two spaces separate the
                                // case number from the combination number. Field 0 must be a
                                // combination numero that already exists, or the section is
                                // skipped.
                                s2 = s2.Replace("  ", "|");
                                campi = s2.Split('|');

                                string numcaso;
                                numcaso = campi[0].Trim();

                                // When no combination has that number, continue returns to the top
                                // of the main loop without reading, so this header and the rows
                                // after it are treated as ordinary lines.
                                XmlNode cacomb1 = xcomb.SelectSingleNode("combinazione[@numero='" + numcaso + "']");
                                if (cacomb1 == null)
                                    continue;

                                s1 = "";
                                s3 = "";
                                double f1 = 0;
                                double fatt = 0;

                                // Units already stored on the combination node are reused.
                                // Otherwise the file is scanned forward, to end of file if need
                                // be, for a line containing unit, di misura: and prog e frecce.
                                if (nodeCarattAsteComb.Attributes.GetNamedItem("UM_orig") != null && nodeCarattAsteComb.Attributes.GetNamedItem("UMm_orig") != null)
                                { s1 = nodeCarattAsteComb.Attributes.GetNamedItem("UM_orig").Value; s3 = nodeCarattAsteComb.Attributes.GetNamedItem("UMm_orig").Value; }
                                else
                                {
                                    while (true)
                                    {
                                        s = streamReader.ReadLine();
                                        if (s != null)
                                        {
                                            if (!(s.ToLower().Contains("unit") && s.ToLower().Contains("di misura:") && s.ToLower().Contains("prog e frecce")))
                                                continue;

                                            s2 = s.Replace("Unità di misura:", "").Replace("Prog e frecce", "");
                                            s2 = s2.Trim();
                                            campi = s2.Split(';');
                                            // The force unit comes from the bracket of the field
                                            // that mentions NORM, and the moment unit from the
                                            // field containing MZZ,MYY,TORS. For example,
                                            // "Norm,Tyy,Tzz [daN]; Mzz,Myy,Tors [daNcm]" gives s1
                                            // daN and s3 daNcm.
                                            for (i = 0; i < campi.Length; i++)
                                            {
                                                if (campi[i].ToUpper().Contains("NORM"))
                                                {
                                                    campi1 = campi[i].Split('[');
                                                    if (campi1.Length > 1)
                                                    {
                                                        s2 = campi1[1].Replace("]", "");
                                                        s1 = s2.Trim();
                                                    }
                                                }
                                                if (campi[i].ToUpper().Contains("MZZ,MYY,TORS"))
                                                {
                                                    campi1 = campi[i].Split('[');
                                                    if (campi1.Length > 1)
                                                    {
                                                        s2 = campi1[1].Replace("]", "");
                                                        s3 = s2.Trim();
                                                    }
                                                }
                                            }
                                            // If the moment unit is still missing, only the next
                                            // line is tried, and only when it mentions MZZ and
                                            // contains a '['.
                                            if (s3 == "")
                                            {
                                                s = streamReader.ReadLine();
                                                if (s != null && s.ToUpper().Trim().Contains("MZZ") && s.Contains("["))
                                                {
                                                    s2 = s.Split('[')[1];
                                                    s2 = s2.Replace("]", "");
                                                    s2 = s2.Trim();
                                                    s3 = s2;

                                                }
                                            }
                                        }
                                        // The loop stops after the matching line or at end of
                                        // file. At end of file, s1 and s3 stay empty and the check
                                        // below returns.
                                        break;
                                    }

                                    ((XmlElement)nodeCarattComb).SetAttribute("UM_orig", s1);
                                    ((XmlElement)nodeCarattComb).SetAttribute("UM", "kN");
                                    ((XmlElement)nodeCarattComb).SetAttribute("UMm_orig", s3);
                                    ((XmlElement)nodeCarattComb).SetAttribute("UMm", "kNm");

                                    ((XmlElement)nodeCarattAsteComb).SetAttribute("UM_orig", s1);
                                    ((XmlElement)nodeCarattAsteComb).SetAttribute("UM", "kN");
                                    ((XmlElement)nodeCarattAsteComb).SetAttribute("UMm_orig", s3);
                                    ((XmlElement)nodeCarattAsteComb).SetAttribute("UMm", "kNm");
                                }

                                //kN | kNm
                                if (s1 == "" || s3 == "")
                                {
                                    // This return, like the one below, leaves before the XML is
                                    // saved and before the working copy is deleted.
                                    testo_max = "Impossibile determinare l'unità di misura delle sollecitazioni.\n";
                                    testo_max += "l'import dei dati verrà interrotto.";
                                    listaErrori.Add(testo_max);
                                    MessageBox.Show(testo_max, "importdati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return listaErrori;
                                }

                                // Force factor to kN: kN gives 1, N 0.001, daN and kg 0.01, and t
                                // 10. Any other unit leaves 0, which the product check below turns
                                // into an error.
                                if (s1.ToUpper() == "KN")
                                    fatt = 1;
                                if (s1.ToUpper() == "N")
                                    fatt = 0.001;
                                if (s1.ToUpper() == "DAN")
                                    fatt = 0.01;
                                if (s1.ToUpper() == "KG")
                                    fatt = 0.01;
                                if (s1.ToUpper() == "T")
                                    fatt = 10;

                                if (s1.ToUpper() == "KN")
                                    fatt = 1;

                                // The moment factor is built in two steps. The length part is
                                // 0.001 for mm, 0.01 for cm and 1 otherwise. The force part uses
                                // Contains in a fixed order, with later matches winning, because
                                // kN and daN both contain N. daNcm first gets 0.01 × 0.001, then
                                // 0.01 × 0.01 = 0.0001, and kNm ends at 1. Any unit containing T,
                                // such as tm, ends at 10 times the length part.
                                c_unit_m1 = 1;
                                if (s3.ToUpper().Contains("MM"))
                                    c_unit_m1 = 0.001;
                                if (s3.ToUpper().Contains("CM"))
                                    c_unit_m1 = 0.01;
                                if (s3.ToUpper().Contains("N"))
                                    f1 = c_unit_m1 * 0.001;
                                if (s3.ToUpper().Contains("KG"))
                                    f1 = c_unit_m1 * 0.01;
                                if (s3.ToUpper().Contains("DAN"))
                                    f1 = c_unit_m1 * 0.01;
                                if (s3.ToUpper().Contains("KN"))
                                    f1 = c_unit_m1 * 1;
                                if (s3.ToUpper().Contains("T"))
                                    f1 = c_unit_m1 * 10;

                                // A zero product means one of the two units was not recognised.
                                if (fatt * f1 == 0)
                                {
                                    testo_max = "Impossibile determinare l'unità di misura delle sollecitazioni.\n";
                                    testo_max += "l'import dei dati verrà interrotto.";
                                    listaErrori.Add(testo_max);
                                    MessageBox.Show(testo_max, "importdati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return listaErrori;
                                }

                                // These factors replace the ones from the units line for
                                // everything read afterwards.
                                c_unit_m = fatt;
                                c_unit_m1 = f1;

                                //SOLLECITAZIONI ASTE
                                if (s == null)
                                    break;

                                // This loop leaves only at end of file, so once a force section is
                                // entered, every remaining line of the report is read here, and
                                // the main loop stops right after.
                                while (true)
                                {
                                    s = streamReader.ReadLine();
                                    if (s == null)
                                        break;
                                    // A later case header switches the rows that follow to that
                                    // case; a case without combination is skipped.
                                    if (s.Trim().ToUpper().StartsWith("CASO DI CARICO"))
                                    {
                                        numcaso = s.Trim().ToUpper().Replace("CASO DI CARICO", "").Replace(":", "").Replace("COMBINAZIONE", "").Trim().Replace("  ", "|").Split('|')[0].Trim();
                                        continue;
                                    }
                                    // Rows are stored only while the current case number has a
                                    // combination. A member header such as "Asta 12 nodi 5 6" is
                                    // run through string_replace_char_continuos with ' ' and '|'
                                    // and split on '|', giving member 12 from field 1 and nodes 5
                                    // and 6 from fields 3 and 4.
                                    if (s.Trim().StartsWith("Asta") && xcomb.SelectSingleNode("combinazione[@numero='" + numcaso + "']") != null)                                  //  ASTA    NODO IN  NODO FIN
                                    {
                                        if (s.Contains("nodi"))
                                        {
                                            s = clFunctionsGen.string_replace_char_continuos(s.Trim(), ' ', '|');
                                            campi = s.Split('|');
                                            if (campi.Length >= 5)
                                            {
                                                progrref = 0;
                                                nomeAsta = campi[1];

                                                // One asta is added to ASTE for each header met, so
                                                // a member printed under several cases appears
                                                // several times.
                                                x = xdoc.CreateElement("asta");
                                                ((XmlElement)x).SetAttribute("numero", nomeAsta);
                                                ((XmlElement)x).SetAttribute("Nodo_in", campi[3]);
                                                ((XmlElement)x).SetAttribute("Nodo_fin", campi[4]);
                                                xast.AppendChild(x);

                                                // The next line is the column header. Each name is
                                                // mapped by prefix to N, Vy, Vx, Mt, My or Mx; a
                                                // name that matches none leaves a null entry.
                                                s = streamReader.ReadLine();
                                                if (s != null)
                                                {
                                                    s = clFunctionsGen.string_replace_char_continuos(s.Trim(), ' ', '|');
                                                    campi = s.Split('|');
                                                    if (campi.Length >= 7)
                                                    {

                                                        progrref = -1;
                                                        string suffisso = "_in";
                                                        campi1 = new string[campi.Length];
                                                        for (i = 0; i < campi.Length; i++)
                                                        {
                                                            if (campi[i].ToLower().StartsWith("norm"))
                                                                campi1[i] = "N";
                                                            if (campi[i].ToLower().StartsWith("tyy"))
                                                                campi1[i] = "Vy";
                                                            if (campi[i].ToLower().StartsWith("tzz"))
                                                                campi1[i] = "Vx";
                                                            if (campi[i].ToLower().StartsWith("tors"))
                                                                campi1[i] = "Mt";
                                                            if (campi[i].ToLower().StartsWith("myy"))
                                                                campi1[i] = "My";
                                                            if (campi[i].ToLower().StartsWith("mzz"))
                                                                campi1[i] = "Mx";
                                                        }

                                                        // Data rows follow until a blank line, end of file
                                                        // or a row with fewer than six fields. A seven-field
                                                        // row starts with the progressive, so its values
                                                        // begin at field 1; a six-field row keeps the
                                                        // previous progressive and suffix. Once a
                                                        // progressive above 0 appears, the suffix stays _fin
                                                        // for the rest of the member, so the last such row
                                                        // overwrites the _fin values.
                                                        while (true)
                                                        {
                                                            s = streamReader.ReadLine();
                                                            if (s == null)
                                                                break;
                                                            if (s.Trim() == "")
                                                                break;
                                                            s = clFunctionsGen.string_replace_char_continuos(s.Trim(), ' ', '|');

                                                            campi = s.Split('|');
                                                            if (campi.Length < 6)
                                                                break;

                                                            j = 0;
                                                            if (campi.Length == 7)
                                                            {
                                                                j = 1;
                                                                s2 = campi[0];
                                                                progrref = clFunctionsGen.func_converti_string_to_db(s2);
                                                                if (progrref > 0)
                                                                    suffisso = "_fin";
                                                            }
                                                            // One node per member and case number collects both
                                                            // ends. It is found again for later rows, so their
                                                            // attributes overwrite earlier ones instead of
                                                            // creating duplicates.
                                                            XmlNode asta = nodeCarattAsteComb.SelectSingleNode("asta[@numero='" + nomeAsta + "' and @numcomb='" + numcaso + "']");
                                                            if (asta == null)
                                                            {
                                                                asta = xdoc.CreateElement("asta");
                                                                nodeCarattAsteComb.AppendChild(asta);
                                                                ((XmlElement)asta).SetAttribute("numero", nomeAsta);
                                                                ((XmlElement)asta).SetAttribute("numcomb", numcaso);
                                                                ((XmlElement)asta).SetAttribute("tipo", "asta");
                                                                ((XmlElement)asta).SetAttribute("comb", numcaso);
                                                            }

                                                            // Six values are read, and each name comes from
                                                            // campi1[i + 1], the header field one place to the
                                                            // right. Names starting with M use the moment factor
                                                            // and the rest use the force factor; for example,
                                                            // 250 in daN is written as 2.5.
                                                            for (i = 0; i < 6; i++)
                                                            {
                                                                s2 = campi[i + j].Trim();
                                                                valore = clFunctionsGen.func_converti_string_to_db(s2);
                                                                s2 = (valore * c_unit_m).ToString();

                                                                string nomeSoll = campi1[i + 1];

                                                                if (nomeSoll.ToLower().StartsWith("m")) // se momento
                                                                {
                                                                    s2 = (valore * c_unit_m1).ToString();
                                                                }

                                                                ((XmlElement)asta).SetAttribute(nomeSoll + suffisso, s2.Trim());
                                                            }

                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                    if (s == null)
                                        break;

                                }
                                if (s == null)
                                    break;
                            }
                        }

                        // INIZIA VERIFICHE
                        if (s == null)
                            break;

                        // leggiSoll is never reset, and the block it opens ends with a break out
                        // of the main loop, so the checks section is the last one parsed.
                        if (s.Trim().ToLower() == "verifiche")
                        {
                            leggiSoll = true;
                        }

                        if (leggiSoll == true)
                        {
                            nomeAsta = "";
                            // Checks parser: each pass starts from the current s, looks for a
                            // member header and then reads that member's progressives. ricomincia
                            // makes the next pass restart on the current line without reading a
                            // new one.
                            while (true)
                            {
                                //  lettura del caso di carico ---> asta
                                progrref = 0;
                                bool ricomincia = false;

                                s2 = s.Replace(" ", "").ToLower();
                                // A member header such as "(Sezione n. 2; ...) --- Asta (4-7) 12"
                                // gives member 12 from the text after the last ')'. It gives
                                // section 2 from the first parenthesis up to ';', and nodes 4 and
                                // 7 from the third '(' piece split on '-'. A new asta is added to
                                // ASTE for every header.
                                if (s2.Contains("(sezionen.") && s2.Contains("---asta("))
                                {
                                    string[] pezzi = s.Trim().Split(')');
                                    nomeAsta = pezzi[pezzi.Length - 1].Trim();

                                    XmlNode xxx = root.SelectSingleNode("ASTE");
                                    if (xxx == null)
                                    {
                                        xxx = xdoc.CreateElement("ASTE");
                                        root.AppendChild(xxx);
                                    }
                                    x = xdoc.CreateElement("asta");
                                    xxx.AppendChild(x);
                                    ((XmlElement)x).SetAttribute("numero", nomeAsta.ToString());
                                    ((XmlElement)x).SetAttribute("asta_numero", nomeAsta.ToString());

                                    string[] pezziSezione = s.Split('(');
                                    string sezione = pezziSezione[1];
                                    sezione = sezione.Split(';')[0].ToLower().Replace("sezione", "").Replace("n.", "").Trim();
                                    ((XmlElement)x).SetAttribute("sezione", sezione);

                                    // The material is set only when exactly one material exists.
                                    if (root.SelectSingleNode("ARCHIVIO_MATERIALI") != null && root.SelectSingleNode("ARCHIVIO_MATERIALI").SelectNodes("materiale").Count == 1)
                                    {
                                        x1 = root.SelectSingleNode("ARCHIVIO_MATERIALI").SelectSingleNode("materiale");
                                        if (x1 != null && x1.Attributes.GetNamedItem("numero") != null)
                                            ((XmlElement)x).SetAttribute("materiale", x1.Attributes.GetNamedItem("numero").Value);

                                    }
                                    ((XmlElement)x).SetAttribute("Nodo_in", "");
                                    ((XmlElement)x).SetAttribute("Nodo_fin", "");
                                    if (pezziSezione.Length > 2)
                                    {
                                        string[] campointernodo = pezziSezione[2].Split(')')[0].Split('-');
                                        ((XmlElement)x).SetAttribute("Nodo_in", campointernodo[0].Trim());
                                        if (campointernodo.Length > 1)
                                            ((XmlElement)x).SetAttribute("Nodo_fin", campointernodo[1].Trim());
                                    }
                                    // Lines are read until the first progressive header; reaching
                                    // end of file here ends the checks parser.
                                    while (true)
                                    {
                                        s = streamReader.ReadLine();
                                        nlines++;

                                        if (s == null)
                                            break;
                                        s2 = s.Replace(" ", "").ToLower();
                                        if (s2.StartsWith("-----progr.(") == true)
                                        {

                                            break;
                                        }
                                    }
                                    if (s == null)
                                        break;
                                    // Forces gathered for the previous member are copied into the
                                    // combination node and the scratch node is emptied before this
                                    // member's rows are collected.
                                    if (xsollastatemp != null)
                                    {
                                        foreach (XmlNode daElim in xsollastatemp.ChildNodes)
                                        {
                                            XmlNode xxonly = xdoc.ImportNode(daElim, true);
                                            nodeCarattAsteComb.AppendChild(xxonly);

                                        }
                                        xsollastatemp.RemoveAll();
                                    }
                                    if (xsollastatemp != null)
                                        xsollastatemp.RemoveAll();
                                }
                                // One pass per progressive header, while a member is known and s2
                                // holds the spaceless header. "----- PROGR.( 1) 2.50" becomes "1)
                                // 2.50", and field 1 gives 2.5. A progressive of 0 marks the start
                                // of the member and any larger value its end, so when several
                                // progressives are above 0, the last one's values remain.
                                while (nomeAsta != "" && s2.StartsWith("-----progr.("))
                                {
                                    progressbar_update(nlines);
                                    this.Refresh();
                                    s2 = s.Replace("----- PROGR.(", "").Trim();
                                    campi = s2.Split(')');
                                    progrref = clFunctionsGen.func_converti_string_to_db(campi[1].Trim());
                                    bool found = false;
                                    // Looks ahead at most 100 lines. A line starting with
                                    // sollecitazioni and containing ':' starts the force rows, but
                                    // only in completoVerAste_txt mode. A TENSIONI line that
                                    // starts with neither '|' nor a progressive makes the parser
                                    // restart on it. In other modes found stays false, and this
                                    // progressive stores nothing.
                                    for (i = 0; i < 100; i++)
                                    {
                                        s = streamReader.ReadLine();
                                        nlines++;
                                        if (s == null)
                                            break;
                                        if (s.Trim() == "")
                                            continue;

                                        s2 = s.Replace(" ", "").ToLower();

                                        if (s.ToLower().StartsWith("sollecitazioni") && s.Contains(":") && modo == "completoVerAste_txt")
                                        {
                                            found = true;
                                            break; // procedi normalmente
                                        }
                                        if (!s.ToLower().StartsWith("|") && !s.Trim().ToUpper().StartsWith("----- PROG") && s.Trim().ToUpper().StartsWith("TENSIONI"))
                                        {
                                            ricomincia = true;
                                            break; // rilancia cicli in alto
                                        }
                                    }
                                    if (ricomincia)
                                        break;

                                    bool nuovaProgressiva = false;
                                    while (found)
                                    {
                                        if (s == null)
                                            break;
                                        s = streamReader.ReadLine();
                                        nlines++;
                                        if (s == null || s.Trim() == "")
                                            break;

                                        // A line not starting with '|' ends the rows. After a
                                        // tensioni: line, the '|' lines that follow are skipped,
                                        // and because s2 still holds tensioni:, the parser
                                        // restarts on the line after that block. A progressive
                                        // header instead continues with the next progressive.
                                        if (s.Trim().StartsWith("|") == false)
                                        {

                                            s2 = s.Trim().ToLower().Replace(" ", "");
                                            if (s2 == "tensioni:")
                                            {
                                                while (true)
                                                {
                                                    s = streamReader.ReadLine();
                                                    nlines++;
                                                    if (s.Trim() == "" || s.Trim().StartsWith("|") == false)
                                                        break;
                                                }
                                            }

                                            if (!s2.StartsWith("-----progr.("))
                                                ricomincia = true;
                                            else
                                                nuovaProgressiva = true; // procedi con la prossima progressiva
                                            break;
                                        }

                                        //|N)Sez.| Zona   |sN|sM|Tyy      |Tzz      |Mzz          |Myy          |      |Nx = Nc|Ta|
                                        s2 = s.Replace(" ", "");
                                        campi1 = s2.Split('|');

                                        // A header that splits into fewer than nine fields does
                                        // not have the expected columns, so the parser restarts on
                                        // this line.
                                        if (campi1.Length < 9) // riga intestazione usata per ricordo del significato delle colonne di sollecitazione
                                        {
                                            ricomincia = true;
                                            break;
                                        }

                                        j = 0;
                                        if (s.Trim().StartsWith("|"))
                                            j = 1;

                                        // Data rows: each '|' line is read until a blank or
                                        // non-'|' line, which makes the parser restart on it. A
                                        // row with fewer fields than the header ends the rows
                                        // without a restart.
                                        while (true)
                                        {
                                            s = streamReader.ReadLine();
                                            nlines++;
                                            progressbar.Visible = false;

                                            if (s == null)
                                                break;

                                            if (s.Trim() == "" || !s.Trim().StartsWith("|"))
                                            {
                                                ricomincia = true;
                                                break;
                                            }

                                            campi = s.Split('|');
                                            if (campi.Length < campi1.Length)
                                                break;

                                            // The label in column j, for example 3-2, is first
                                            // matched against a combination's sigla.
                                            string sigla = campi[j].Trim();
                                            XmlNode comb = xcomb.SelectSingleNode("combinazione[@sigla='" + sigla + "']");
                                            string ndurata = "0";
                                            string sisma = "";
                                            string sismaR = "0";
                                            // For an unknown label containing '-', the part before
                                            // the dash is looked up by numero, then by num_orig. A
                                            // match creates combination 3 × 100 + 2 = 302 for
                                            // label 3-2, the same case × 100 + copy scheme used
                                            // for copied load cases. The new combination copies
                                            // the parent's description, num_soll, durata, sisma
                                            // and combinazione_tipo, and the parent gets the label
                                            // as sigla if it had none.
                                            if (comb == null && sigla.Contains("-"))
                                            {
                                                string combNum = sigla.Split('-')[0].Trim();
                                                XmlNode combR = xcomb.SelectSingleNode("combinazione[@numero='" + combNum + "']");
                                                if (combR == null) combR = xcomb.SelectSingleNode("combinazione[@num_orig='" + combNum + "']");
                                                if (combR != null)
                                                {
                                                    comb = xdoc.CreateElement("combinazione");
                                                    xcomb.AppendChild(comb);
                                                    if (combR.Attributes.GetNamedItem("sigla") == null)
                                                        ((XmlElement)combR).SetAttribute("sigla", sigla);

                                                    int offsetcomb = clFunctionsGen.func_converti_string_to_int(combNum);
                                                    offsetcomb = 100 * offsetcomb;
                                                    n = offsetcomb + clFunctionsGen.func_converti_string_to_int(sigla.Split('-')[1].Trim());
                                                    ((XmlElement)comb).SetAttribute("numero", n.ToString());

                                                    if (combR.Attributes.GetNamedItem("descrizione") != null)
                                                        ((XmlElement)comb).SetAttribute("descrizione", combR.Attributes.GetNamedItem("descrizione").Value);
                                                    if (combR.Attributes.GetNamedItem("num_soll") != null)
                                                        ((XmlElement)comb).SetAttribute("num_soll", combR.Attributes.GetNamedItem("num_soll").Value);
                                                    if (combR.Attributes.GetNamedItem("ndurata") != null)
                                                        ndurata = combR.Attributes.GetNamedItem("ndurata").Value;

                                                    ((XmlElement)comb).SetAttribute("ndurata", ndurata);
                                                    if (combR.Attributes.GetNamedItem("durata") != null)
                                                        ((XmlElement)comb).SetAttribute("durata", combR.Attributes.GetNamedItem("durata").Value);

                                                    if (combR.Attributes.GetNamedItem("sisma") != null)
                                                        sismaR = combR.Attributes.GetNamedItem("sisma").Value;

                                                    ((XmlElement)comb).SetAttribute("sisma", sismaR);
                                                    if (combR.Attributes.GetNamedItem("combinazione_tipo") != null)
                                                        ((XmlElement)comb).SetAttribute("combinazione_tipo", combR.Attributes.GetNamedItem("combinazione_tipo").Value);

                                                    ((XmlElement)comb).SetAttribute("sigla", sigla);
                                                    ((XmlElement)comb).SetAttribute("tipo", sisma);
                                                    ((XmlElement)comb).SetAttribute("caso", combNum);

                                                }
                                            }

                                            // For a found combination, the durata text is
                                            // converted with carico_durata_get_from_str, and its
                                            // sisma and tipo are reused. A combination just made
                                            // from a parent has an empty tipo at this point.
                                            if (comb != null)
                                            {
                                                if (comb.Attributes.GetNamedItem("durata") != null)
                                                    ndurata = clFunctionsGen.carico_durata_get_from_str(comb.Attributes.GetNamedItem("durata").Value).ToString();
                                                if (comb.Attributes.GetNamedItem("sisma") != null)
                                                    sismaR = comb.Attributes.GetNamedItem("sisma").Value;
                                                if (comb.Attributes.GetNamedItem("tipo") != null)
                                                    sisma = comb.Attributes.GetNamedItem("tipo").Value;
                                            }

                                            // A label with no match at all gets a combination
                                            // numbered by the label itself. Its case is the text
                                            // before '-', and its duration comes from the duration
                                            // table.
                                            if (comb == null)
                                            {
                                                comb = xdoc.CreateElement("combinazione");
                                                xcomb.AppendChild(comb);
                                                ((XmlElement)comb).SetAttribute("sigla", sigla);
                                                ((XmlElement)comb).SetAttribute("descrizione", sigla);
                                                ((XmlElement)comb).SetAttribute("numero", sigla);

                                                string numero_caso;
                                                numero_caso = sigla.Split('-')[0].Trim();
                                                ((XmlElement)comb).SetAttribute("caso", numero_caso);

                                                // Unlike the load case lookup, this loop stops at
                                                // the first class listing the case, which is the one
                                                // with the lowest code.
                                                for (int jj = 0; jj < vettDurCaCombinazione.GetLength(0); jj++)
                                                {
                                                    if (vettDurCaCombinazione[jj, 1] != null && vettDurCaCombinazione[jj, 1].Contains("," + numero_caso + ","))
                                                    {
                                                        s2 = vettDurCaCombinazione[jj, 0].ToLower();
                                                        // This lookup tests column 0, the class name.
                                                        // Permanent keeps "0".
                                                        if (s2.StartsWith("lung"))
                                                            ndurata = "1";
                                                        if (s2.StartsWith("medi"))
                                                            ndurata = "2";
                                                        if (s2.StartsWith("brev"))
                                                            ndurata = "3";
                                                        if (s2.StartsWith("ist"))
                                                            ndurata = "4";
                                                        break;
                                                    }
                                                }
                                                ((XmlElement)comb).SetAttribute("durata", ndurata);
                                                // The type follows keywords in the case description,
                                                // with later ones winning: sle, slu, slv, and sisma,
                                                // which also sets sisma to 1. A missing case or
                                                // description leaves tipo empty and sisma at 0.
                                                XmlNode caso = xcase.SelectSingleNode("caso[@numero='" + numero_caso + "']");
                                                if (caso != null && caso.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    s2 = caso.Attributes.GetNamedItem("descrizione").Value.ToLower();
                                                    if (s2.Contains("sle"))
                                                        sisma = "SLE";
                                                    if (s2.Contains("slu"))
                                                        sisma = "SLU";
                                                    if (s2.ToLower().Contains("slv"))
                                                        sisma = "SLV";
                                                    if (s2.Contains("sisma"))
                                                    { sisma = "SLV"; sismaR = "1"; }
                                                }
                                                ((XmlElement)comb).SetAttribute("tipo", sisma);
                                                ((XmlElement)comb).SetAttribute("sisma", sismaR);
                                            }

                                            // Forces are first kept in a temporary node per member
                                            // and label, then moved to the combination node when
                                            // the member ends.
                                            XmlNode asta = xsollastatemp.SelectSingleNode("asta[@numero='" + nomeAsta + "' and @numcomb='" + sigla + "']");
                                            if (asta == null)
                                            {
                                                asta = xdoc.CreateElement("asta");
                                                xsollastatemp.AppendChild(asta);
                                                ((XmlElement)asta).SetAttribute("numero", nomeAsta);
                                                ((XmlElement)asta).SetAttribute("famiglia", sigla.Split('-')[0].Trim());
                                                ((XmlElement)asta).SetAttribute("numcomb", sigla);
                                                ((XmlElement)asta).SetAttribute("tipo", "asta");
                                                ((XmlElement)asta).SetAttribute("comb", sigla);
                                            }

                                            // Rows are written to the in end while the progressive
                                            // is 0, and to the fin end once it is above 0.
                                            string tipo = "in";
                                            if (progrref > 0)
                                                tipo = "fin";

                                            // The six columns after the label are read in this
                                            // order: Mx, My and T with the moment factor, then N,
                                            // Vx and Vy with the force factor. Each value below
                                            // the zero threshold is set to 0 first.
                                            i = j + 1;
                                            s2 = campi[i++].Trim();
                                            valore = clFunctionsGen.func_converti_string_to_db(s2);
                                            if (Math.Abs(valore) < fattore_mantissa)
                                                valore = 0d;
                                            s2 = (valore * c_unit_m1).ToString();
                                            ((XmlElement)asta).SetAttribute("Mx_" + tipo, s2.Trim());

                                            s2 = campi[i++].Trim();
                                            valore = clFunctionsGen.func_converti_string_to_db(s2);
                                            if (Math.Abs(valore) < fattore_mantissa)
                                                valore = 0d;
                                            s2 = (valore * c_unit_m1).ToString();
                                            ((XmlElement)asta).SetAttribute("My_" + tipo, s2.Trim());

                                            s2 = campi[i++].Trim();
                                            valore = clFunctionsGen.func_converti_string_to_db(s2);
                                            if (Math.Abs(valore) < fattore_mantissa)
                                                valore = 0d;
                                            s2 = (valore * c_unit_m1).ToString();
                                            ((XmlElement)asta).SetAttribute("T_" + tipo, s2.Trim());

                                            s2 = campi[i++].Trim();
                                            valore = clFunctionsGen.func_converti_string_to_db(s2);
                                            if (Math.Abs(valore) < fattore_mantissa)
                                                valore = 0d;
                                            s2 = (valore * c_unit_m).ToString();
                                            ((XmlElement)asta).SetAttribute("N_" + tipo, s2.Trim());

                                            s2 = campi[i++].Trim();
                                            valore = clFunctionsGen.func_converti_string_to_db(s2);
                                            if (Math.Abs(valore) < fattore_mantissa)
                                                valore = 0d;
                                            s2 = (valore * c_unit_m).ToString();
                                            ((XmlElement)asta).SetAttribute("Vx_" + tipo, s2.Trim());

                                            s2 = campi[i++].Trim();
                                            valore = clFunctionsGen.func_converti_string_to_db(s2);
                                            if (Math.Abs(valore) < fattore_mantissa)
                                                valore = 0d;
                                            s2 = (valore * c_unit_m).ToString();
                                            ((XmlElement)asta).SetAttribute("Vy_" + tipo, s2.Trim());

                                        }
                                        if (ricomincia)
                                            break;
                                    }
                                    // A restart leaves the progressive loop. A new progressive
                                    // header loops again, with s2 still holding that header.
                                    if (ricomincia)
                                        break;
                                    if (nuovaProgressiva)
                                        continue;

                                    // The member's last progressive is done, so its forces move to
                                    // the combination node.
                                    if (xsollastatemp != null)
                                    {
                                        foreach (XmlNode daElim in xsollastatemp.ChildNodes)
                                        {
                                            XmlNode xxonly = xdoc.ImportNode(daElim, true);
                                            nodeCarattAsteComb.AppendChild(xxonly);

                                        }
                                        xsollastatemp.RemoveAll();
                                    }
                                    break;
                                }
                                // After a restart, the current line is tested again without
                                // reading. Otherwise the next line is read, and end of file ends
                                // the parser.
                                if (ricomincia)
                                    continue;
                                if (s == null)
                                    break;
                                s = streamReader.ReadLine();
                                nlines++;
                                if (s == null)
                                    break;
                            }
                            // Forces of the last member are moved out before the main loop is
                            // left.
                            if (xsollastatemp != null)
                            {
                                foreach (XmlNode daElim in xsollastatemp.ChildNodes)
                                {
                                    XmlNode xxonly = xdoc.ImportNode(daElim, true);
                                    nodeCarattAsteComb.AppendChild(xxonly);
                                }
                                xsollastatemp.RemoveAll();
                            }
                            break;
                        }
                        s = streamReader.ReadLine();
                        nlines++;
                        if (s == null)
                            break;
                    }
                }
            }
            catch (Exception exLettura)
            {
                // Any exception ends the reading, and the nodes built so far are still saved
                // below.
                MessageBox.Show("Errore nella lettura dei dati Dolmen. \n " + exLettura.Message);
            }

            // saved becomes true only after the whole document has been saved successfully.
            saved = false;
            try
            {
                xdoc.Save(filename);
                saved = true;
            }
            catch (Exception exssml)
            { MessageBox.Show("Impossibile salvare il file dati Dolmen\n" + exssml.Message); }

            try
            {
                // The working copy is deleted and any failure is ignored; the early returns above
                // skip this step.
                System.IO.File.Delete(db);
            }
            catch (Exception) { }

            // Errors shown in message boxes during reading or saving are not in the returned list.
            return listaErrori;
        }
    }
}
