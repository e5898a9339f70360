/*
 * Reads a plain-text analysis report and merges its data into the XML file named by
 * fileXmlSwGen_temp. The report is copied under a random name and scanned line by line, and each
 * recognised header (units, materials, service class, duration classes, load cases, rectangular
 * sections, bar forces, checks) hands control to a loop that consumes that section. Values are
 * scaled to kN, kNm and mm. Load cases fill COMBINAZIONI and the local ArrCoeffDurata table, which
 * the force sections read later, so those tables must come earlier in the report. At the end the
 * XML is saved, also after a read exception, and the copy is deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmImportCDS : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns a list of messages that gets an entry only on the early-exit paths: missing or
        /// uncreatable XML file, missing copy, or force units that cannot be determined. Each of
        /// those returns before the save at the end, so the XML on disk keeps its previous content.
        /// modo "sollecitazioni" needs the XML to exist already. "completoVerAste_txt" empties the
        /// imported nodes first and is the only mode in which the force tables of the checks
        /// section are read.
        /// </summary>
        private List<string> file_carica_dati_Dolmen_txt_new(string filename_orig, string modo)
        {
            List<string> nn_return = new List<string>();
            string nomefilecopia_dati = "";
            Random generatore = new Random();
            tsb_stop.Visible = true;
            fileSwGen = filename_orig;
            int numerocasuale = generatore.Next(0, 100000);
            string estFilename_dati = ".dat";
            string tag1 = "_Dolmen_";
            string estFilecopia_dati = fileDat;
            // The copy name comes from fileDat, not from filename_orig. Every ".dat" in fileDat is
            // replaced by tag1, a number from 0 to 99999 and ".dat", so prog.dat with the number
            // 4821 becomes prog followed by tag1, 4821 and .dat.
            nomefilecopia_dati = estFilecopia_dati.Replace(estFilename_dati, tag1 + numerocasuale.ToString() + ".dat");
            try
            {
                // The copy overwrites an existing file of that name. If the copy fails, only a
                // message is shown here; the import then ends at the File.Exists check on fp,
                // which returns a message instead of reading.
                File.Copy(fileSwGen, nomefilecopia_dati, true);
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile effettuare la copia del file " + fileSwGen + ":\n\n" + e.Message, "lettura file Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe Dolmen - " + fileSwGen + " in corso....";
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            string row = "";
            string[] rr;
            string UM = "";
            string UML = "";
            string UMm = "";
            bool continua = true;
            int n1 = 0;
            string f1;
            string r = "";
            string filerec = "";
            // filerec is the XML file that is loaded, extended and saved back; all parsed data go
            // into this one document.
            filerec = fileXmlSwGen_temp;
            XmlDocument xmldoc = new XmlDocument();


            // In "sollecitazioni" mode a missing XML file stops the import at once. Other modes
            // try to build the file with crea_xmlDatiCDS and stop only if it still does not exist
            // after that call.
            if (!File.Exists(filerec) && modo == "sollecitazioni")
            {
                f1 = "E' necessario caricare prima i dati di input dalla relazione di calcolo";
                MessageBox.Show(f1, "import dati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                nn_return.Add(f1);
                return nn_return;
            }
            if (!File.Exists(filerec))
            {
                crea_xmlDatiCDS();
            }
            if (!File.Exists(filerec))
            {
                f1 = "Impossibile creare il file di dati Dolmen";
                MessageBox.Show(f1, "import dati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                nn_return.Add(f1);
                return nn_return;
            }
            // Load is outside the try blocks, so a malformed XML file raises its exception to the
            // caller of this method.
            xmldoc.Load(filerec);
            // A document without a ROOT element gets one. The two attributes set just below record
            // the fileRTF value and the source tag on every import.
            XmlNode ROOT = xmldoc.SelectSingleNode("ROOT");
            if (ROOT == null)
            {
                ROOT = xmldoc.CreateElement("ROOT");
                xmldoc.AppendChild(ROOT);
            }
            ((XmlElement)ROOT).SetAttribute("fileRTF", fileRTF);
            ((XmlElement)ROOT).SetAttribute("sw", "Dolmen");

            int nr = 0;
            string nprog = "";
            // These form-level fields are replaced on each call, which discards any values left by
            // an earlier import.
            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();
            bool verifiche = false;
            Double kfattore = 0;
            clCarico carico = new clCarico();
            bool UMok = true;
            // ArrCoeffDurata has one row per duration index 0 to 4, chosen by the name prefixes
            // perm, lun, med, bre and ist. Its columns hold the class name from
            // clCarico.Arr_durate_carico, the comma-wrapped list of load case numbers, and the
            // kmod factor as text. It is filled by the duration-class table and read by the
            // load-case and checks sections.
            string[,] ArrCoeffDurata = new string[5, 3];
            string fp = nomefilecopia_dati;
            if (!File.Exists(fp))
            {
                nn_return.Add("Impossibile leggere il file di dati Dolmen :\n" + fp);
                return nn_return;
            }
            // Each section node is fetched or created in the same way, so repeated imports reuse
            // one node per section instead of adding duplicates.
            XmlNode ASTECCS = ROOT.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (ASTECCS == null)
            {
                ASTECCS = xmldoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                ROOT.AppendChild(ASTECCS);
            }
            // The imported sections are emptied only in "completoVerAste_txt" mode.
            // XmlElement.RemoveAll drops attributes as well as children, which is why the unit
            // attributes of SollProg and ASTECCScomb are set again after all the RemoveAll calls.
            // In other modes existing elements stay, and matching ones are updated in place.
            if (modo == "completoVerAste_txt") ASTECCS.RemoveAll();

            XmlNode ASTECCScomb = ASTECCS.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
            if (ASTECCScomb == null)
            {
                ASTECCScomb = xmldoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                ASTECCS.AppendChild(ASTECCScomb);
            }
            if (modo == "completoVerAste_txt") ASTECCScomb.RemoveAll();
            try
            {
                // The using block disposes the reader also when an exception leaves it for the
                // outer catch.
                using (StreamReader sr = new StreamReader(fp))
                {

                    // k1 scales forces to kN, k2 scales moments to kNm and kun scales section
                    // lengths to mm. All three start at 1, so values pass through unchanged when
                    // no units line is found.
                    Double k1 = 1;
                    Double k2 = 1;
                    Double kun = 1; // kun= fattore unità di lettura delle dimensioni
                    XmlNode ASTE = ROOT.SelectSingleNode("ASTE");
                    if (ASTE == null)
                    {
                        ASTE = xmldoc.CreateElement("ASTE");
                        ROOT.AppendChild(ASTE);
                    }
                    if (modo == "completoVerAste_txt") ASTE.RemoveAll();
                    // The element name of the combinations node comes from the form field
                    // xCombinazioni_name. Every later lookup of combinations uses this same node.
                    XmlNode COMBINAZIONI = ROOT.SelectSingleNode(xCombinazioni_name);
                    if (COMBINAZIONI == null)
                    {
                        COMBINAZIONI = xmldoc.CreateElement(xCombinazioni_name);
                        ROOT.AppendChild(COMBINAZIONI);
                    }
                    if (modo == "completoVerAste_txt") COMBINAZIONI.RemoveAll();
                    XmlNode CASICARICO_DURATE = ROOT.SelectSingleNode("CASI_CARICO_DURATE");
                    if (CASICARICO_DURATE == null)
                    {
                        CASICARICO_DURATE = xmldoc.CreateElement("CASI_CARICO_DURATE");
                        ROOT.AppendChild(CASICARICO_DURATE);
                    }
                    if (modo == "completoVerAste_txt") CASICARICO_DURATE.RemoveAll();
                    XmlNode CASICARICO = ROOT.SelectSingleNode("CASI_CARICO");
                    if (CASICARICO == null)
                    {
                        CASICARICO = xmldoc.CreateElement("CASI_CARICO");
                        ROOT.AppendChild(CASICARICO);
                    }
                    if (modo == "completoVerAste_txt") CASICARICO.RemoveAll();
                    XmlNode SollProg = ROOT.SelectSingleNode("SOLLECITAZIONI_PROGRESSIVE");
                    if (SollProg == null)
                    {
                        SollProg = xmldoc.CreateElement("SOLLECITAZIONI_PROGRESSIVE");
                        ROOT.AppendChild(SollProg);
                    }
                    if (modo == "completoVerAste_txt") SollProg.RemoveAll();
                    ((XmlElement)SollProg).SetAttribute("UM", "kN");
                    ((XmlElement)SollProg).SetAttribute("UMm", "kNm");
                    ((XmlElement)ASTECCScomb).SetAttribute("UM", "kN");
                    ((XmlElement)ASTECCScomb).SetAttribute("UMm", "kNm");

                    // In the checks tables, values whose magnitude is below 0.0001 in source units
                    // are set to exactly 0 before scaling.
                    double eps = 0.0001;
                    int nrow = 0;
                    int conta_letture = 0;
                    bool inizio_tabulato = false;
                    // The first line is read before the loop. row is shared by every section
                    // handler below.
                    row = sr.ReadLine();
                    int conta_row = 0;
                    // Each pass tests the current line against every section header in turn. A
                    // handler reads ahead on its own and leaves in row the line that ended its
                    // section, so the tests after it can still match that line. A null row from
                    // any handler ends the loop.
                    while (row != null)
                    {
                        // Blank lines are skipped without counting. conta_row counts only the
                        // lines examined here, not the lines read inside sections, so the 18000
                        // cap limits passes of this loop rather than the length of the file.
                        if (row.Trim() == "") { row = sr.ReadLine(); continue; }
                        conta_row++;
                        if (conta_row > 18000) break;
                        // lettura delle unita' di misura
                        if (row.Trim().ToLower().StartsWith("unit") && row.Trim().ToLower().Contains(" di misura"))
                        {
                            // Example: "Unità di misura: cm; N; kN; daNcm;" loses its label and
                            // becomes ": cm; N; kN; daNcm;". It is split at the colon, stripped of
                            // spaces and split at ';' into cm, N, kN, daNcm and an empty last
                            // item. So UML is cm, UM is N and UMm is daNcm, and the third item is
                            // not used. The Replace calls are case-sensitive, but the colon split
                            // still isolates the list when the label is written differently.
                            row = row.Replace("Unità di misura", "");
                            row = row.Replace("Unita' di misura", "");
                            // unita' di misura: cm; N; kN; daNcm; 
                            if (row.Contains(":")) row = row.Split(':')[1].Trim();
                            row = row.Replace(":", "").Replace(" ", "").Trim();
                            rr = row.Split(';');

                            XmlNode UMORIG = ROOT.SelectSingleNode("UM_orig");
                            if (UMORIG == null)
                            {
                                UMORIG = xmldoc.CreateElement("UM_orig");
                                ROOT.AppendChild(UMORIG);
                            }
                            // Split always returns at least one item. With fewer than four items,
                            // the missing units keep the values they already had, which are empty
                            // on the first units line.
                            if (rr.Length > 0)
                            {
                                UML = rr[0];
                                ((XmlElement)UMORIG).SetAttribute("UML", UML);
                            }
                            if (rr.Length > 1)
                            {
                                UM = rr[1];
                                ((XmlElement)UMORIG).SetAttribute("UM", UM);
                            }
                            if (rr.Length > 3)
                            {
                                UMm = rr[3];
                                ((XmlElement)UMORIG).SetAttribute("UMm", UMm);
                            }
                            // kun turns section lengths into mm: cm gives 10 and m gives 1000, so
                            // a 24 cm width is stored as 240. Any other unit keeps the factor kun
                            // already had, initially 1.
                            if (UML == "cm") kun = 10;
                            if (UML == "m") kun = 1000;

                            // k1 converts forces to kN. k2 converts moments to kNm and is the
                            // force factor of UM times a length factor taken from UMm. For UM N
                            // and UMm daNcm, k1 = 0.001 and k2 = 0.01 * 0.001 = 0.00001. A force
                            // unit not listed leaves k1 unchanged and multiplies the previous k2
                            // by the length factor.
                            if (UM.ToLower() == "n") k1 = 0.001;
                            if (UM.ToLower() == "t") k1 = 10;
                            if (UM.ToLower() == "kg" || UM.ToLower() == "dan") k1 = 0.01;
                            kfattore = 1;
                            if (UMm.ToLower().Contains("mm")) kfattore = 0.001;
                            if (UMm.ToLower().Contains("cm")) kfattore = 0.01;
                            if (UM.ToLower() == "n") k2 = 0.001;
                            if (UM.ToLower() == "t") k2 = 10;
                            if (UM.ToLower() == "kg" || UM.ToLower() == "dan") k2 = 0.01;
                            k2 = kfattore * k2;
                        }
                        if (row == null) break;
                        // materiali
                        if (row.ToLower().Trim() == "materiale")
                        {
                            // The whole materials archive is rebuilt each time a line equal to
                            // "materiale" is met, ignoring case and surrounding spaces.
                            XmlNode ArchivioMateriali = ROOT.SelectSingleNode("ARCHIVIO_MATERIALI");
                            if (ArchivioMateriali == null)
                            {
                                ArchivioMateriali = xmldoc.CreateElement("ARCHIVIO_MATERIALI");
                                ROOT.AppendChild(ArchivioMateriali);
                            }
                            ArchivioMateriali.RemoveAll();
                            nrow = 0;
                            string descrizione = "";
                            // At most 100 lines are read. The section ends at end of file or at
                            // the first non-blank line with neither ':' nor '='. That line stays
                            // in row for the section tests that follow.
                            for (nrow = 0; nrow < 100; nrow++)
                            {
                                row = sr.ReadLine();
                                conta_letture++;
                                if (row == null) break;
                                if (row.Trim() == "") continue;
                                if (!row.Contains(":") && !row.Contains("=")) break;
                                //Descrizione: GL24H - Lamellare
                                //Norma:EC5
                                //Classe:GL24h

                                string riga = row.Replace(" ", "").ToLower();
                                // A "descrizione:" line only stores the text after its first
                                // colon. It is used by the next material entry and then cleared,
                                // so an entry without its own description line gets an empty one.
                                if (row.Replace(" ", "").ToLower().StartsWith("descrizione:"))
                                {
                                    try { descrizione = row.Split(':')[1].Trim(); }
                                    catch { }
                                }
                                // An entry is created only from a line that, with spaces removed
                                // and lower-cased, holds both "norma:" and "classe:", such as
                                // "Norma: EC5 Classe: GL24h". The class is the text after the last
                                // colon, here "gl24h".
                                if (riga.Contains("norma:") && riga.Contains("classe:"))
                                {
                                    // numero is the child count right after the append, so entries
                                    // are numbered 1, 2, 3 in reading order. Every material
                                    // created here gets tipo legno.
                                    XmlNode MATERIALE = xmldoc.CreateElement("materiale");
                                    ArchivioMateriali.AppendChild(MATERIALE);
                                    ((XmlElement)MATERIALE).SetAttribute("numero", (ArchivioMateriali.ChildNodes.Count).ToString());
                                    ((XmlElement)MATERIALE).SetAttribute("descrizione", descrizione);
                                    string desc_tipo = "";
                                    // The desc_tipo tests run in order, so a description matching
                                    // several words keeps the last match: "latif" wins over
                                    // "conif", which wins over "lamellare". A description matching
                                    // none gives an empty value.
                                    if (descrizione.ToLower().Contains("lamellare")) desc_tipo = "lamellare";
                                    if (descrizione.ToLower().Contains("conif")) desc_tipo = "conifera";
                                    if (descrizione.ToLower().Contains("latif")) desc_tipo = "latifoglie";
                                    ((XmlElement)MATERIALE).SetAttribute("desc_tipo", desc_tipo);

                                    ((XmlElement)MATERIALE).SetAttribute("codice", "");
                                    string tipo = "legno";
                                    ((XmlElement)MATERIALE).SetAttribute("tipo", tipo); // tipo può essere legno,acciaio,cls,alluminio almeno per il momento
                                    rr = riga.Split(':');
                                    string classe = rr[rr.Length - 1].Trim();

                                    // The lower-cased class is matched case-insensitively against
                                    // frmMain.ArchivioMaterialeLegno. When found, it is replaced
                                    // by the archive's own spelling; with no match, a message is
                                    // shown and GL24h is stored.
                                    UMok = false;
                                    foreach (clMaterialeLegno item in frmMain.ArchivioMaterialeLegno)
                                    {
                                        if (item.classe.ToLower() == classe.ToLower())
                                        {
                                            classe = item.classe;
                                            UMok = true;
                                            break;
                                        }
                                    }
                                    if (!UMok) { MessageBox.Show("Dall'archivio materiali legno non è stato possibile ricavare la classe del legno per il materiale " + rr[0].Trim() + ".\n Verrà assegnata di default la classe Gl24h.\nSarà possibile successivamente modificare la classe nella definizione della connessione"); classe = "GL24h"; }
                                    ((XmlElement)MATERIALE).SetAttribute("classe", classe);
                                    descrizione = "";
                                }
                            }
                            // A null row after the materials loop means end of file. It leaves the
                            // main loop and skips the remaining section tests.
                            if (row == null) break;
                        }
                        // The service-class line is matched without trimming and must start with
                        // "classe di servizio:". Each ';' field becomes an attribute of DATI,
                        // after ':' is turned into '=' and spaces in the name into '_'. So "Classe
                        // di servizio:1;kmod=0.5" gives Classe_di_servizio="1" and kmod="0.5", and
                        // a repeated name keeps its last value.
                        if (row.ToLower().StartsWith("classe di servizio:"))
                        {
                            XmlNode DATI = ROOT.SelectSingleNode("DATI");
                            if (DATI == null)
                            {
                                DATI = xmldoc.CreateElement("DATI");
                                ROOT.AppendChild(DATI);
                            }

                            rr = row.Split(';');
                            ((XmlElement)DATI).SetAttribute("UM", UM);
                            for (nrow = 0; nrow < rr.Length; nrow++)
                            {
                                //Classe di servizio=1;kmod=0.5;Classe di durata del carico =Lunga durata;kmod=0.8;
                                string campo = rr[nrow].Replace(":", "=");
                                string[] rrc = campo.Split('=');
                                // Fields without a value are skipped. A name that is still not a
                                // valid XML name after the space replacement makes SetAttribute
                                // throw, and the outer catch then ends reading.
                                if (rrc.Length > 1)
                                {
                                    ((XmlElement)DATI).SetAttribute(rrc[0].Trim().Replace(" ", "_"), rrc[1].Trim());
                                }
                            }
                        }
                        // carichi / casi di carico
                        if (row.Trim().ToLower().StartsWith("|classi di durata|"))
                        {
                            // The duration-class table starts on the line right after its header,
                            // and that first row is parsed as data. Its field count becomes nmin,
                            // the minimum a later row needs to count as part of the table.
                            row = sr.ReadLine();
                            conta_letture++;
                            if (row == null) break;
                            rr = row.Split('|');
                            XmlNode xclasse_carico = ROOT.SelectSingleNode("CASI_CARICO_DURATE");
                            if (xclasse_carico == null)
                            {
                                xclasse_carico = xmldoc.CreateElement("CASI_CARICO_DURATE");
                                ROOT.AppendChild(xclasse_carico);
                            }
                            xclasse_carico.RemoveAll();
                            n1 = 0;
                            // A row that begins with '|' splits into an empty first item, so n1 =
                            // 1 moves the column indices past it.
                            if (rr[0].Trim() == "") n1 = 1;
                            int nmin = rr.Length;
                            // continua is never set false in this method, so this loop and the
                            // similar loops below end only through break. They stop at end of file
                            // or at the first row with fewer fields than nmin. That row then falls
                            // through to the later section tests.
                            while (continua)
                            {
                                if (rr.Length < nmin) break;

                                XmlNode duratacarico = xmldoc.CreateElement("classe_carico");
                                xclasse_carico.AppendChild(duratacarico);
                                try
                                {
                                    carico = new clCarico();
                                    string nd = rr[n1].ToLower().Trim();
                                    // permanente|Lunga durata |Breve durata |Istantaneo |Media durata
                                    if (nd.StartsWith("perm")) carico.durata = 0;
                                    if (nd.StartsWith("lun")) carico.durata = 1;
                                    if (nd.StartsWith("med")) carico.durata = 2;
                                    if (nd.StartsWith("bre")) carico.durata = 3;
                                    if (nd.StartsWith("ist")) carico.durata = 4;
                                    kfattore = clFunctionsGen.func_converti_string_to_db(rr[n1 + 1].Trim());
                                    ((XmlElement)duratacarico).SetAttribute("kmod", kfattore.ToString());
                                    // The case list is read from the absolute column 7, not from a
                                    // column relative to n1. It loses its spaces and is wrapped in
                                    // commas, so " 1, 4 " becomes ",1,4,". Later lookups search
                                    // for ",n,", so case 1 never matches inside 11.
                                    string scnum = "," + rr[7].Replace(" ", "") + ",";
                                    ((XmlElement)duratacarico).SetAttribute("casi_carico", scnum);
                                    ((XmlElement)duratacarico).SetAttribute("durata", carico.durata.ToString());
                                    // The ArrCoeffDurata row is chosen by durata, so two table
                                    // rows with the same class keep only the later one. An
                                    // exception from a short row or a conversion is swallowed. The
                                    // classe_carico element appended before it stays, with only
                                    // the attributes set so far.
                                    ArrCoeffDurata[carico.durata, 0] = carico.Arr_durate_carico[carico.durata];
                                    ArrCoeffDurata[carico.durata, 1] = scnum;
                                    ArrCoeffDurata[carico.durata, 2] = kfattore.ToString();
                                }
                                catch { }
                                row = sr.ReadLine();
                                conta_letture++;
                                if (row == null) break;
                                rr = row.Split('|');
                            }
                        }
                        if (row == null) break;
                        // The load-case header must match "CASI DI CARICO" exactly after trimming,
                        // including case.
                        if (row.Trim() == "CASI DI CARICO")
                        {
                            //| 1 | Permanente | 0 || 0 | 1 | 0 | 0 | 0 |       |
                            //| 4 | Neve        | 1 || 0 | 1 | 0 | 0 | 0 |       |
                            //| 7 | Sisma XP    | 3 || 0    | 1 | 0 | 0 | 0 |       |

                            nrow = 0;
                            // Blank lines are skipped up to the first non-blank one, the
                            // column-title row. That row sets n1 and nmin but is not stored,
                            // because the loop below reads the next line before parsing.
                            for (nrow = 0; nrow < 100; nrow++)
                            {
                                row = sr.ReadLine();
                                conta_letture++;
                                if (row == null || row.Trim() != "") break;
                            }
                            if (row == null) break;
                            rr = row.Split('|');
                            XmlNode xcasi_carico = ROOT.SelectSingleNode("CASI_CARICO");
                            if (xcasi_carico == null)
                            {
                                xcasi_carico = xmldoc.CreateElement("CASI_CARICO");
                                ROOT.AppendChild(xcasi_carico);
                            }
                            xcasi_carico.RemoveAll();
                            // Reading a load-case table replaces all earlier cases and
                            // combinations. Both XML nodes, CombinazioniCarichi and
                            // ListCoeffCombinazioni are emptied, so only the last such table in
                            // the report remains.
                            COMBINAZIONI = ROOT.SelectSingleNode(xCombinazioni_name);
                            if (COMBINAZIONI == null)
                            {
                                COMBINAZIONI = xmldoc.CreateElement(xCombinazioni_name);
                                ROOT.AppendChild(COMBINAZIONI);
                            }
                            COMBINAZIONI.RemoveAll();
                            CombinazioniCarichi.Clear();
                            ListCoeffCombinazioni = new List<clCombinazioneCarico>();

                            n1 = 0;
                            if (rr[0].Trim() == "") n1 = 1;
                            int nmin = rr.Length;
                            string ssisma = "";
                            string descrizione = "";
                            string tipo_combinazione = "";
                            int durata_int = 0;
                            while (continua)
                            {
                                row = sr.ReadLine();
                                conta_letture++;
                                if (row == null) break;
                                rr = row.Split('|');
                                if (rr.Length < nmin) break;
                                try
                                {
                                    string scasocarico = rr[n1].ToLower().Trim();
                                    // The third column gives the number of result sets of the
                                    // case; values of 1 or less count as one.
                                    string sce = rr[n1 + 2].Trim();
                                    int nce = clFunctionsGen.func_converti_string_to_int(sce);
                                    if (nce <= 1) nce = 1;

                                    int caso = clFunctionsGen.func_converti_string_to_int(scasocarico);
                                    int nradiap = caso;
                                    string celle_indirizzi_carico = "";
                                    for (nrow = 0; nrow < nce; nrow++)
                                    {
                                        XmlNode CASO = xmldoc.CreateElement("caso");
                                        XmlNode xcombinazione = xmldoc.CreateElement("combinazione");
                                        carico = new clCarico();
                                        nradiap = caso;
                                        if (nce > 1)
                                        {
                                            // A case with several result sets is split into
                                            // sub-cases numbered 100 * case + index. Case 7 with 3
                                            // sets becomes 701, 702 and 703, described as "Sisma
                                            // XP (1-3)", "Sisma XP (2-3)" and "Sisma XP (3-3)".
                                            // Its tag and num_orig keep 7 for the lookups that
                                            // follow.
                                            nradiap = 100 * caso + nrow + 1;
                                        }
                                        scasocarico = nradiap.ToString();
                                        carico.tag = "num_orig-" + caso.ToString();
                                        ((XmlElement)CASO).SetAttribute("numero", scasocarico);
                                        ((XmlElement)xcombinazione).SetAttribute("numero", scasocarico);
                                        // A case or combination element is appended only if none
                                        // with that number exists yet, so a repeated number keeps
                                        // the first element. CombinazioniCarichi still receives
                                        // every entry.
                                        if (xcasi_carico.SelectSingleNode("caso[@numero='" + nradiap.ToString() + "']") == null) xcasi_carico.AppendChild(CASO);
                                        if (COMBINAZIONI.SelectSingleNode("combinazione[@numero='" + nradiap.ToString() + "']") == null) COMBINAZIONI.AppendChild(xcombinazione);
                                        carico.numero = nradiap;
                                        carico.tag = "num_orig-" + caso.ToString();
                                        sce = rr[n1 + 1].Trim();
                                        descrizione = "permanente";
                                        ssisma = "0";
                                        tipo_combinazione = "0";
                                        durata_int = 0;
                                        // The default duration comes from the description. Text
                                        // containing "neve" uses ndurata_neve_default and text
                                        // containing "vento" uses ndurata_vento_default. Text
                                        // containing "sisma" gets 4, with sisma 1 and
                                        // combinazione_tipo 2. Any other case stays at 0.
                                        if (sce.ToLower().Contains("neve"))
                                        {
                                            descrizione = "media durata";
                                            durata_int = ndurata_neve_default;
                                            if (ndurata_neve_default == 3) descrizione = "breve durata";
                                        }
                                        if (sce.ToLower().Contains("vento"))
                                        {
                                            descrizione = "breve";
                                            if (ndurata_vento_default == 3) descrizione = "breve durata";
                                            durata_int = ndurata_vento_default;
                                        }
                                        if (sce.ToLower().Contains("sisma"))
                                        {
                                            tipo_combinazione = "2";
                                            descrizione = "istantaneo";
                                            ssisma = "1";
                                            durata_int = 4;
                                        }

                                        celle_indirizzi_carico = rr[n1 + 1].Trim();
                                        if (nce > 1)
                                        {
                                            celle_indirizzi_carico = celle_indirizzi_carico + " (" + (nrow + 1).ToString() + "-" + nce.ToString() + ")";
                                        }
                                        ((XmlElement)CASO).SetAttribute("descrizione", celle_indirizzi_carico);
                                        ((XmlElement)CASO).SetAttribute("num_orig", caso.ToString());
                                        ((XmlElement)CASO).SetAttribute("num_soll", rr[n1 + 2].Trim());
                                        carico.descrizione = celle_indirizzi_carico;
                                        string chiave_caso = "," + caso.ToString() + ",";
                                        // The duration table overrides the default when the
                                        // original case number appears in a class's list. The loop
                                        // does not stop at a match, so the highest matching class
                                        // index wins. The seismic flag and combination type set
                                        // above are kept.
                                        for (int ncc = 0; ncc < ArrCoeffDurata.GetLength(0); ncc++)
                                        {
                                            if (ArrCoeffDurata[ncc, 1] != null && ArrCoeffDurata[ncc, 1].Contains(chiave_caso))
                                            {
                                                descrizione = ArrCoeffDurata[ncc, 0].Trim().ToLower();
                                                if (descrizione.StartsWith("perm")) durata_int = 0;
                                                if (descrizione.StartsWith("lun")) durata_int = 1;
                                                if (descrizione.StartsWith("med")) durata_int = 2;
                                                if (descrizione.StartsWith("bre")) durata_int = 3;
                                                if (descrizione.StartsWith("ist")) durata_int = 4;
                                            }
                                        }

                                        ((XmlElement)CASO).SetAttribute("ndurata", durata_int.ToString());
                                        ((XmlElement)CASO).SetAttribute("durata", durata_int.ToString());
                                        ((XmlElement)CASO).SetAttribute("sisma", ssisma);
                                        ((XmlElement)CASO).SetAttribute("combinazione_tipo", tipo_combinazione);
                                        ((XmlElement)xcombinazione).SetAttribute("descrizione", celle_indirizzi_carico);
                                        ((XmlElement)xcombinazione).SetAttribute("num_soll", rr[n1 + 2].Trim());
                                        ((XmlElement)xcombinazione).SetAttribute("num_orig", caso.ToString());
                                        ((XmlElement)xcombinazione).SetAttribute("ndurata", durata_int.ToString());
                                        ((XmlElement)xcombinazione).SetAttribute("durata", durata_int.ToString());
                                        ((XmlElement)xcombinazione).SetAttribute("sisma", ssisma);
                                        ((XmlElement)xcombinazione).SetAttribute("combinazione_tipo", tipo_combinazione);

                                        // The clCarico entry takes the final duration, after the
                                        // table override, and the numeric combination type.
                                        carico.durata = durata_int;
                                        carico.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(tipo_combinazione);
                                        CombinazioniCarichi.Add(carico);
                                    }
                                }
                                catch { }
                            }
                        }
                        if (row == null) break;
                        //  archivio sezioni - rettangolari
                        if (row.Trim().ToLower() == "sezioni rettangolari")
                        {
                            //| Sezione | b[cm] | h[cm] | area [cm2] | I1[cm4] | I2[cm4] | Wx[cm3] | Wy[cm3] | k[] | ksh[]  |
                            //| 1   | 24 	 | 120 	 | 2880 | 3456000 | 55296000 | 57600 | 288 	 | 1.5 | 1.2 |
                            nrow = 0;
                            // The loop skips blank lines up to the column-title row. That row is
                            // split after its spaces are removed, and its field count becomes
                            // nmin.
                            for (nrow = 0; nrow < 100; nrow++)
                            {
                                row = sr.ReadLine();
                                conta_letture++;
                                if (row == null || row.Trim() != "") break;
                            }
                            if (row == null) break;
                            string[] TitoloCols = row.Replace(" ", "").Split('|');

                            XmlNode ARCHIVIOSEZIONI = ROOT.SelectSingleNode("ARCHIVIO_SEZIONI");
                            if (ARCHIVIOSEZIONI == null)
                            {
                                ARCHIVIOSEZIONI = xmldoc.CreateElement("ARCHIVIO_SEZIONI");
                                ROOT.AppendChild(ARCHIVIOSEZIONI);
                            }
                            ARCHIVIOSEZIONI.RemoveAll();
                            ((XmlElement)ARCHIVIOSEZIONI).SetAttribute("UM_orig", UM);
                            ((XmlElement)ARCHIVIOSEZIONI).SetAttribute("UM", "mm");
                            // n1 becomes 1 when the title row starts with '|'. Otherwise it keeps
                            // the value left by the previous section.
                            if (TitoloCols[0].Trim() == "") n1 = 1;
                            int nmin = TitoloCols.Length;
                            while (continua)
                            {
                                row = sr.ReadLine();
                                conta_letture++;
                                if (row == null) break;

                                rr = row.Split('|');
                                // A row with fewer fields than the title row ends the table.
                                if (rr.Length < nmin) break;
                                try
                                {
                                    XmlNode SEZ = xmldoc.CreateElement("sezione");
                                    ARCHIVIOSEZIONI.AppendChild(SEZ);
                                    ((XmlElement)SEZ).SetAttribute("numero", rr[n1].Trim());
                                    // km and ksh are copied as text from columns n1+8 and n1+9,
                                    // with no unit scaling.
                                    string s1 = rr[n1 + 8].Trim();
                                    ((XmlElement)SEZ).SetAttribute("km", s1);
                                    s1 = rr[n1 + 9].Trim();
                                    ((XmlElement)SEZ).SetAttribute("ksh", s1);
                                    string tipos = "rettangolare";
                                    ((XmlElement)SEZ).SetAttribute("tipo", tipos);

                                    // Lengths are scaled to mm with kun from the length unit.
                                    Double bb = clFunctionsGen.func_converti_string_to_db(rr[n1 + 1]) * kun;
                                    ((XmlElement)SEZ).SetAttribute("b", bb.ToString());
                                    Double th = clFunctionsGen.func_converti_string_to_db(rr[n1 + 2]) * kun;
                                    ((XmlElement)SEZ).SetAttribute("h", th.ToString());
                                    ((XmlElement)SEZ).SetAttribute("UM", "mm");
                                    // The description uses the raw column text, not the mm values.
                                    // A 24 by 120 cm section is described by its cm figures, while
                                    // b and h hold 240 and 1200.
                                    s1 = "sez. " + rr[n1].Trim() + " (" + rr[n1 + 1] + "x" + rr[n1 + 2] + ")";
                                    ((XmlElement)SEZ).SetAttribute("descrizione", s1);
                                }
                                catch (Exception e)
                                {
                                    // A bad row shows a message, and the loop goes on with the
                                    // next line.
                                    MessageBox.Show("impossibile leggere l'archivio sezioni rettangolari\n" + e.Message);
                                }
                            }

                            // A second list in ';' form follows the table. It starts at the line
                            // after the one that ended the pipe table, so that ending line is not
                            // parsed.
                            continua = true;
                            while (continua)
                            {
                                row = sr.ReadLine();
                                conta_letture++;
                                if (row == null) break;
                                string[] rsez = row.Split(';');
                                // The list ends at end of file, at a line with fewer than four
                                // fields, or at a line with an empty description, width or height.
                                if (rsez.Length < 4 || rsez[1].Trim() == "" || rsez[2].Trim() == "" || rsez[3].Trim() == "") break;

                                //5;travi-pilastri;54;40;2160;460800;7776000;11520;3888;1,51,2
                                //24;20x20;20;20;400;13333;133333;1333;1333;1,51,2
                                if (rsez[0].Trim() != "")
                                {
                                    try
                                    {
                                        XmlNode SEZ = xmldoc.CreateElement("sezione");
                                        ARCHIVIOSEZIONI.AppendChild(SEZ);
                                        ((XmlElement)SEZ).SetAttribute("numero", rsez[0].Trim());
                                        ((XmlElement)SEZ).SetAttribute("descrizione", rsez[1].Trim());
                                        string tipos = "rettangolare";
                                        ((XmlElement)SEZ).SetAttribute("tipo", tipos);

                                        // The scale is recomputed from UML with the same mapping
                                        // as kun. For example, "24;20x20;20;20;..." with cm gives
                                        // section 24, description 20x20, and b = h = 200 mm.
                                        kfattore = 1;
                                        if (UML == "cm") kfattore = 10;
                                        if (UML == "m") kfattore = 1000;
                                        Double bb = clFunctionsGen.func_converti_string_to_db(rsez[2]) * kfattore;
                                        ((XmlElement)SEZ).SetAttribute("b", bb.ToString());
                                        Double th = clFunctionsGen.func_converti_string_to_db(rsez[3]) * kfattore;
                                        ((XmlElement)SEZ).SetAttribute("h", th.ToString());
                                        ((XmlElement)SEZ).SetAttribute("UM", "mm");
                                    }
                                    catch (Exception e)
                                    {
                                        MessageBox.Show("impossibile leggere l'archivio sezioni rettangolari\n" + e.Message);
                                    }
                                }
                            }
                            ((XmlElement)ARCHIVIOSEZIONI).SetAttribute("UM", "mm");
                        }

                        if (row == null) break;
                        // This header is acted on only when the next non-blank line starts with
                        // "CASO DI CARICO". Otherwise that line is passed on to the checks test
                        // below.
                        if (row.Trim().ToUpper() == "SOLLECITAZIONI ASTE")
                        {
                            // Caso di carico : 1 | Combinazione : 1
                            do { row = sr.ReadLine(); if (row == null) break; row = row.Trim(); }
                            while (row.Trim() == "");
                            if (row.ToUpper().StartsWith("CASO DI CARICO"))
                            {
                                // Example: "Caso di carico : 1 | Combinazione : 1" is upper-cased
                                // and stripped of both labels and the colons. It is trimmed to "1
                                // |   1", and replacing double spaces gives "1 || 1", so rc[0] is
                                // "1".
                                r = row.ToUpper().Replace("CASO DI CARICO", "");
                                r = r.Replace(":", "");
                                r = r.Replace("COMBINAZIONE", "");
                                r = r.Trim();
                                r = r.Replace("  ", "|");
                                string[] rc = r.Split('|');

                                string numcomb = rc[0].Trim();
                                // Only cases present in COMBINAZIONI by num_orig are read.
                                // Otherwise continue returns to the top of the main loop without
                                // reading ahead. This same line is then tested once more against
                                // the headers, and the lines after it are handled by the main
                                // loop.
                                string comb_orig = rc[0].Trim();
                                // controllo se combinazione associata ad un carico o ad un inviluppo
                                if (COMBINAZIONI.SelectSingleNode("combinazione[@num_orig='" + comb_orig + "']") == null) continue;
                                // The factors and units are reset, so the units found for the
                                // force tables replace those from the general units line.
                                k1 = 0;
                                k2 = 0;
                                UM = "";
                                UMm = "";
                                Double k6 = 0;
                                int k3 = 0;
                                // k3 is the number of sub-cases made from this case; for case 7
                                // split into 701 to 703 it is 3. It sets how many value rows each
                                // position has.
                                k3 = COMBINAZIONI.SelectNodes("combinazione[@num_orig='" + numcomb + "']").Count;
                                // The units are taken from ASTECCScomb when an earlier import
                                // stored them there. A node cleared in "completoVerAste_txt" mode
                                // has lost them, so the report is searched again.
                                if (ASTECCScomb.Attributes.GetNamedItem("UM_orig") != null && ASTECCScomb.Attributes.GetNamedItem("UMm_orig") != null)
                                {
                                    UM = ASTECCScomb.Attributes.GetNamedItem("UM_orig").Value;
                                    UMm = ASTECCScomb.Attributes.GetNamedItem("UMm_orig").Value;
                                }
                                else
                                {
                                    // The scan moves forward to the first line holding "unit", "di
                                    // misura:" and "prog e frecce", ignoring case. Lines read here
                                    // are not counted in conta_letture. Reaching end of file
                                    // leaves the units empty.
                                    while (true)
                                    {
                                        row = sr.ReadLine();
                                        if (row == null) break;

                                        if (!row.ToLower().Contains("unit")) continue;
                                        if (!row.ToLower().Contains("di misura:")) continue;
                                        if (!row.ToLower().Contains("prog e frecce")) continue;
                                        //Unità di misura:Norm [kN;m;°];M [kNm;m]   Prog e Frecce [m;m;rad]
                                        r = row.Replace("Unità di misura:", "").Replace("Prog e frecce", "");
                                        if (r.Contains(":")) r = r.Split(':')[1];
                                        r = r.Trim();
                                        // Example: "Norm [kN;m;°];M [kNm;m]   Prog e Frecce
                                        // [m;m;rad]" is split at ';'. The piece "Norm [kN" gives
                                        // UM = kN. No piece mentions "MZZ,MYY,TORS", so UMm stays
                                        // empty and the next line is tried.
                                        string[] rsol = r.Split(';');
                                        for (int nsol = 0; nsol < rsol.Length; nsol++)
                                        {
                                            if (rsol[nsol].ToUpper().Contains("NORM"))
                                            {
                                                string[] uus = rsol[nsol].Split('[');
                                                if (uus.Length > 1)
                                                {
                                                    r = uus[1].Replace("]", "");
                                                    UM = r.Trim();
                                                }
                                            }
                                            if (rsol[nsol].ToUpper().Contains("MZZ,MYY,TORS"))
                                            {
                                                string[] uus = rsol[nsol].Split('[');
                                                if (uus.Length > 1)
                                                {
                                                    r = uus[1].Replace("]", "");
                                                    UMm = r.Trim();
                                                }
                                            }
                                        }
                                        // When the moment unit is not on the units line, the
                                        // following line is used if it mentions MZZ and contains
                                        // '['. The text after the first '[', with ']' removed,
                                        // becomes UMm, so "Mzz,Myy,Tors [kNm]" gives kNm.
                                        if (UMm == "")
                                        {
                                            row = sr.ReadLine();
                                            if (row != null && row.ToUpper().Trim().Contains("MZZ") && row.Contains("["))
                                            {
                                                r = row.Split('[')[1];
                                                r = r.Replace("]", "");
                                                r = r.Trim();
                                                UMm = r;
                                            }
                                        }
                                        break;
                                    }
                                    ((XmlElement)ASTECCS).SetAttribute("UM_orig", UM);
                                    ((XmlElement)ASTECCS).SetAttribute("UM", "kN");
                                    ((XmlElement)ASTECCS).SetAttribute("UMm_orig", UMm);
                                    ((XmlElement)ASTECCS).SetAttribute("UMm", "kNm");
                                    ((XmlElement)ASTECCScomb).SetAttribute("UM_orig", UM);
                                    ((XmlElement)ASTECCScomb).SetAttribute("UM", "kN");
                                    ((XmlElement)ASTECCScomb).SetAttribute("UMm_orig", UMm);
                                    ((XmlElement)ASTECCScomb).SetAttribute("UMm", "kNm");
                                }
                                // Without both units the import stops here. It returns before the
                                // save, so nothing parsed so far reaches the XML file.
                                if (UM == "" || UMm == "")
                                {
                                    f1 = "Impossibile determinare l'unità di misura delle sollecitazioni.\n";
                                    f1 += "l'import dei dati verrà interrotto.";
                                    nn_return.Add(f1);
                                    MessageBox.Show(f1, "importdati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return nn_return;
                                }
                                // k1 is the force factor to kN. A unit not in this list leaves it
                                // at 0, and that zero stops the import below.
                                if (UM.ToUpper() == "KN") k1 = 1;
                                if (UM.ToUpper() == "N") k1 = 0.001;
                                if (UM.ToUpper() == "DAN") k1 = 0.01;
                                if (UM.ToUpper() == "KG") k1 = 0.01;
                                if (UM.ToUpper() == "T") k1 = 10;
                                if (UM.ToUpper() == "KN") k1 = 1;
                                kfattore = 1;
                                // k6 combines the length part (mm 0.001, cm 0.01, otherwise 1)
                                // with the force part. The Contains tests run in order, and the
                                // last match wins. "kNm" matches N and then KN, giving 1. "daNcm"
                                // gives 0.01 * 0.01 = 0.0001, and "Nmm" gives 0.001 * 0.001.
                                if (UMm.ToUpper().Contains("MM")) kfattore = 0.001;
                                if (UMm.ToUpper().Contains("CM")) kfattore = 0.01;
                                if (UMm.ToUpper().Contains("N")) k6 = kfattore * 0.001;
                                if (UMm.ToUpper().Contains("KG")) k6 = kfattore * 0.01;
                                if (UMm.ToUpper().Contains("DAN")) k6 = kfattore * 0.01;
                                if (UMm.ToUpper().Contains("KN")) k6 = kfattore * 1;
                                if (UMm.ToUpper().Contains("T")) k6 = kfattore * 10;
                                if (k1 * k6 == 0)
                                {
                                    f1 = "Impossibile determinare l'unità di misura delle sollecitazioni.\n";
                                    f1 += "l'import dei dati verrà interrotto.";
                                    nn_return.Add(f1);
                                    MessageBox.Show(f1, "importdati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return nn_return;
                                }
                                // From here on, k2 holds the moment factor for every force value
                                // read in this section.
                                k2 = k6;
                                if (row == null) break;
                                // This loop ends only at end of file. A new case line or an
                                // unrecognised line just moves on, so once the force tables start,
                                // no later section of the report is parsed.
                                while (true)
                                {
                                    row = sr.ReadLine();
                                    if (row == null) break;

                                    if (row.Trim().ToUpper().StartsWith("CASO DI CARICO"))
                                    {
                                        // A new case line switches comb_orig and k3 without being
                                        // checked against COMBINAZIONI. A case with no sub-cases
                                        // gives k3 = 0, so its values are not stored.
                                        r = row.Trim().ToUpper().Replace("CASO DI CARICO", "").Replace(":", "").Replace("COMBINAZIONE", "").Trim().Replace("  ", "|");
                                        comb_orig = r.Split('|')[0].Trim();
                                        numcomb = comb_orig;
                                        k3 = COMBINAZIONI.SelectNodes("combinazione[@num_orig='" + comb_orig + "']").Count;
                                        continue;
                                    }
                                    // Bar header lines start with "Asta" and contain "nodi". After
                                    // the helper replaces the spaces with '|', field 1 is taken as
                                    // the bar number, and fields 3 and 4 as the end nodes.
                                    if (!row.Trim().StartsWith("Asta")) continue;
                                    if (!row.Contains("nodi")) continue;

                                    //Asta 1 nodi 7 - 10 lunghezza = 297.303
                                    row = clFunctionsGen.string_replace_char_continuos(row.Trim(), ' ', '|');
                                    rr = row.Split('|');
                                    if (rr.Length < 5) continue;

                                    nprog = rr[1];
                                    // The bar element in ASTE is reused by number. A bar listed
                                    // for several cases keeps one element, and its nodes are
                                    // rewritten each time.
                                    XmlNode xAsta = ASTE.SelectSingleNode("asta[@numero='" + nprog + "']");
                                    if (xAsta == null)
                                    {
                                        xAsta = xmldoc.CreateElement("asta");
                                        ASTE.AppendChild(xAsta);
                                        ((XmlElement)xAsta).SetAttribute("numero", nprog);
                                    }
                                    ((XmlElement)xAsta).SetAttribute("numero", nprog);
                                    ((XmlElement)xAsta).SetAttribute("Nodo_in", rr[3]);
                                    ((XmlElement)xAsta).SetAttribute("Nodo_fin", rr[4]);
                                    // The line after the bar header is the column-title row. Each
                                    // field whose name starts with norm, tyy, tzz, tors, myy or
                                    // mzz is mapped to N, Vy, Vx, Mt, My or Mx. Columns 1 to 6
                                    // must all map, because a null name makes the value loop below
                                    // throw, and the outer catch then ends reading.
                                    row = sr.ReadLine();
                                    if (row == null) break;
                                    row = clFunctionsGen.string_replace_char_continuos(row.Trim(), ' ', '|');
                                    rr = row.Split('|');
                                    if (rr.Length < 7) continue;
                                    // suffisso starts as "_in" for each bar. A 7-field row whose
                                    // first field, the position, is above 0 switches it to "_fin",
                                    // and it stays so for the rest of the bar.
                                    string suffisso = "_in";
                                    rc = new string[rr.Length];
                                    for (nrow = 0; nrow < rr.Length; nrow++)
                                    {
                                        if (rr[nrow].ToLower().StartsWith("norm")) rc[nrow] = "N";
                                        if (rr[nrow].ToLower().StartsWith("tyy")) rc[nrow] = "Vy";
                                        if (rr[nrow].ToLower().StartsWith("tzz")) rc[nrow] = "Vx";
                                        if (rr[nrow].ToLower().StartsWith("tors")) rc[nrow] = "Mt";
                                        if (rr[nrow].ToLower().StartsWith("myy")) rc[nrow] = "My";
                                        if (rr[nrow].ToLower().StartsWith("mzz")) rc[nrow] = "Mx";
                                    }
                                    do
                                    {
                                        row = sr.ReadLine();
                                        if (row == null || row.Trim() == "") break;

                                        row = clFunctionsGen.string_replace_char_continuos(row.Trim(), ' ', '|');
                                        rr = row.Split('|');
                                        // End of file, a blank line or a row with fewer than 6
                                        // fields ends the bar's rows.
                                        if (rr.Length < 6) break;
                                        n1 = 0;
                                        // A 7-field row carries a leading position, which n1 = 1
                                        // skips. A 6-field row holds only the values.
                                        if (rr.Length == 7)
                                        {
                                            n1 = 1;
                                            kfattore = clFunctionsGen.func_converti_string_to_db(rr[0]);
                                            if (kfattore > 0) suffisso = "_fin";
                                        }
                                        // There is one value row per sub-case. The first sub-case
                                        // uses the row already read, and each further one is read
                                        // here. A further row must have exactly 6 fields;
                                        // otherwise the remaining sub-cases for this position are
                                        // skipped.
                                        for (int nce = 0; nce < k3; nce++)
                                        {
                                            if (nce > 0)
                                            {
                                                row = sr.ReadLine();
                                                if (row == null || row.Trim() == "") break;
                                                row = clFunctionsGen.string_replace_char_continuos(row.Trim(), ' ', '|');
                                                rr = row.Split('|');
                                                if (rr.Length != 6) break;
                                                n1 = 0;
                                            }
                                            // caricamento valori sollecitazione
                                            if (k3 > 1)
                                            {
                                                // With several sub-cases, the nce-th combination
                                                // with this num_orig supplies numcomb. The value
                                                // rows must therefore follow the document order in
                                                // which the sub-cases were appended: 701, 702, and
                                                // so on.
                                                XmlNode comb = COMBINAZIONI.SelectNodes("combinazione[@num_orig='" + comb_orig + "']")[nce];
                                                if (comb.Attributes.GetNamedItem("numero") == null) break;
                                                numcomb = comb.Attributes.GetNamedItem("numero").Value;
                                            }
                                            // Forces are stored per bar and combination number. An
                                            // existing element is reused, so a later row with the
                                            // same suffix overwrites the earlier values.
                                            XmlNode xSollecitazione = ASTECCScomb.SelectSingleNode("asta[@numero='" + nprog + "' and @numcomb='" + numcomb + "']");
                                            if (xSollecitazione == null)
                                            {
                                                xSollecitazione = xmldoc.CreateElement("asta");
                                                ASTECCScomb.AppendChild(xSollecitazione);
                                                ((XmlElement)xSollecitazione).SetAttribute("numero", nprog);
                                                ((XmlElement)xSollecitazione).SetAttribute("numcomb", numcomb);
                                                ((XmlElement)xSollecitazione).SetAttribute("tipo", "asta");
                                                ((XmlElement)xSollecitazione).SetAttribute("comb", numcomb);
                                            }
                                            // Value nr comes from column nr + n1 and is named by
                                            // title column nr + 1. Names starting with "m" (Mt,
                                            // My, Mx) are scaled by k2, the others by k1. For
                                            // example, 2500 with UM N is stored as N_in = 2.5.
                                            for (nr = 0; nr < 6; nr++)
                                            {
                                                r = rr[nr + n1].Trim();
                                                Double valore = clFunctionsGen.func_converti_string_to_db(r);
                                                r = (valore * k1).ToString();
                                                string colonna = rc[nr + 1];
                                                if (colonna.ToLower().StartsWith("m")) r = (valore * k2).ToString();
                                                ((XmlElement)xSollecitazione).SetAttribute(colonna + suffisso, r.Trim());
                                            }
                                        }
                                    } while (row != null && row.Trim() != "");
                                }
                                // A null row here is the normal exit from the force section and
                                // ends the main loop.
                                if (row == null) break;
                            }
                        }
                        if (row == null) break;
                        // Once a line equal to "verifiche" is met, verifiche stays true. Every
                        // later pass of the main loop then tests its line as a possible bar header
                        // of the checks listing.
                        if (row.Trim().ToLower() == "verifiche") verifiche = true;
                        //  riempimento sollecitazioni dalle verifiche
                        if (verifiche)
                        {
                            // riparti repeats the header test on the current row when a table ends
                            // on a line that may be the next bar header. Each pass starts with
                            // asta empty, so progressive blocks are read only after a bar header
                            // found in the same pass.
                            bool riparti = true;
                            while (riparti)
                            {
                                riparti = false;
                                Double bl = 0;
                                string prg = "";
                                string asta = "";
                                r = row.Replace(" ", "").ToLower();
                                // A bar header is recognised by "(sezionen." and "---asta(", after
                                // its spaces are removed and it is lower-cased. The bar number is
                                // the text after its last ')'.
                                if (r.Contains("(sezionen.") && r.Contains("---asta("))
                                {
                                    // carichiamo i dati dell'asta
                                    string[] ras = row.Trim().Split(')');
                                    asta = ras[ras.Length - 1].Trim();
                                    XmlNode xnDatiAste = ROOT.SelectSingleNode("ASTE");
                                    if (xnDatiAste == null)
                                    {
                                        xnDatiAste = xmldoc.CreateElement("ASTE");
                                        ROOT.AppendChild(xnDatiAste);
                                    }

                                    XmlNode xAstaDati = xnDatiAste.SelectSingleNode("asta[@numero='" + asta.ToString() + "']");
                                    if (xAstaDati == null)
                                    {
                                        xAstaDati = xmldoc.CreateElement("asta");
                                        xnDatiAste.AppendChild(xAstaDati);
                                    }
                                    ((XmlElement)xAstaDati).SetAttribute("numero", asta.ToString());
                                    ((XmlElement)xAstaDati).SetAttribute("asta_numero", asta.ToString());
                                    // After the split at '(', the second piece up to ';' gives the
                                    // section number once "sezione" and "n." are removed. A third
                                    // piece, if present, gives the start and end nodes separated
                                    // by '-'; otherwise both nodes stay empty.
                                    string[] rc = row.Split('(');
                                    r = rc[1];
                                    rr = r.Split(';');
                                    r = rr[0].ToLower().Replace("sezione", "").Replace("n.", "").Trim();
                                    ((XmlElement)xAstaDati).SetAttribute("sezione", r);
                                    // With exactly one material in the archive, the bar is given
                                    // that material's number. With several materials, none is set
                                    // here.
                                    if (ROOT.SelectSingleNode("ARCHIVIO_MATERIALI") != null && ROOT.SelectSingleNode("ARCHIVIO_MATERIALI").SelectNodes("materiale").Count == 1)
                                    {
                                        XmlNode nmat = ROOT.SelectSingleNode("ARCHIVIO_MATERIALI").SelectSingleNode("materiale");
                                        if (nmat != null && nmat.Attributes.GetNamedItem("numero") != null) ((XmlElement)xAstaDati).SetAttribute("materiale", nmat.Attributes.GetNamedItem("numero").Value);
                                    }

                                    ((XmlElement)xAstaDati).SetAttribute("Nodo_in", "");
                                    ((XmlElement)xAstaDati).SetAttribute("Nodo_fin", "");
                                    if (rc.Length > 2)
                                    {
                                        rr = rc[2].Split(')')[0].Split('-');
                                        ((XmlElement)xAstaDati).SetAttribute("Nodo_in", rr[0].Trim());
                                        if (rr.Length > 1) ((XmlElement)xAstaDati).SetAttribute("Nodo_fin", rr[1].Trim());
                                    }
                                    // Lines are skipped up to the first progressive line. End of
                                    // file ends the main loop.
                                    do
                                    {
                                        row = sr.ReadLine();
                                        conta_letture++;
                                        if (row == null) break;
                                        r = row.Replace(" ", "").ToLower();
                                    } while (!r.StartsWith("-----progr.("));
                                    if (row == null) break;
                                }

                                // Each progressive block gives a label and a position. The text
                                // after "----- PROGR.(", matched with this exact spacing and case,
                                // is split at ')': the part before is prg, and the number after it
                                // is bl.
                                while (asta != "" && r.StartsWith("-----progr.("))
                                {
                                    // Progress is reported with the count of lines read inside
                                    // sections, and the form is repainted for each progressive.
                                    progressbar_update(conta_letture);
                                    this.Refresh();
                                    r = row.Replace("----- PROGR.(", "").Trim();
                                    rr = r.Split(')');
                                    prg = rr[0].Trim();
                                    bl = clFunctionsGen.func_converti_string_to_db(rr[1].Trim());
                                    bool inizio_inv = false;
                                    // Up to 100 lines are searched for a "sollecitazioni" line
                                    // with a colon, which is accepted only in
                                    // "completoVerAste_txt" mode. A line starting with "TENSIONI"
                                    // that is not a table row ends the search and asks for a
                                    // restart.
                                    for (nrow = 0; nrow < 100; nrow++)
                                    {
                                        row = sr.ReadLine();
                                        conta_letture++;
                                        if (row == null) break;
                                        if (row.Trim() == "") continue;
                                        r = row.Replace(" ", "").ToLower();
                                        if (row.ToLower().StartsWith("sollecitazioni") && row.Contains(":") && modo == "completoVerAste_txt")
                                        {
                                            inizio_inv = true;
                                            break;
                                        }
                                        if (!row.ToLower().StartsWith("|") && !row.Trim().ToUpper().StartsWith("----- PROG") && row.Trim().ToUpper().StartsWith("TENSIONI"))
                                        {
                                            riparti = true;
                                            break;
                                        }
                                    }
                                    // Without that line the progressive loop ends. Outside
                                    // "completoVerAste_txt" mode, the checks section therefore
                                    // stores only the bar data above.
                                    if (!inizio_inv) break;

                                    bool prossima = false;
                                    while (row != null)
                                    {
                                        row = sr.ReadLine();
                                        conta_letture++;
                                        if (row == null) break;
                                        if (row.Trim() == "") continue;
                                        // A non-table line ends the table. If it is "tensioni:",
                                        // the '|' rows after it are skipped and the restart is
                                        // taken. If it starts a new progressive, prossima
                                        // continues with this bar; any other line sets riparti.
                                        if (!row.Trim().StartsWith("|"))
                                        {
                                            r = row.Trim().ToLower().Replace(" ", "");
                                            if (r == "tensioni:")
                                            {
                                                do
                                                {
                                                    row = sr.ReadLine();
                                                    conta_letture++;
                                                } while (row.Trim() != "" && row.Trim().StartsWith("|"));
                                            }
                                            if (r.StartsWith("-----progr.(")) prossima = true;
                                            else riparti = true;
                                            break;
                                        }
                                        //|comb| descrizione       |      N      |   T1        |   T2        |  Mt         |   Mx        |    My       | ...
                                        string[] titoli = row.Replace(" ", "").Split('|');
                                        // The '|' row read here is the title row. Fewer than 9
                                        // fields means it is not a forces table, and the header
                                        // test restarts.
                                        int sp = titoli.Length;
                                        if (sp < 9)
                                        {
                                            riparti = true;
                                            break;
                                        }
                                        n1 = 0;
                                        // n1 is always 1 here, since only rows starting with '|'
                                        // reach this point. So rr[1] holds the combination label,
                                        // and the values start at column 3.
                                        if (row.Trim().StartsWith("|")) n1 = 1;
                                        while (true)
                                        {
                                            row = sr.ReadLine();
                                            conta_letture++;
                                            progressbar.Visible = false;
                                            if (row == null) break;
                                            if (row.Trim() == "") break;

                                            if (!row.Trim().StartsWith("|")) break;
                                            rr = row.Split('|');
                                            // End of file, a blank line, a non-'|' line or a row
                                            // with fewer fields than the title ends the data rows.
                                            if (rr.Length < sp) break;

                                            string numcaso = rr[n1].Trim();
                                            // Combinations are looked up by label (sigla). The
                                            // load-case section never sets a sigla, so a label
                                            // seen for the first time is matched by its family
                                            // part below.
                                            XmlNode combs = COMBINAZIONI.SelectSingleNode("combinazione[@sigla='" + numcaso + "']");
                                            string n_durata = "0";
                                            string sisma = "0";
                                            string tcomb = "";
                                            // A label such as "12-3", whose family 12 exists as a
                                            // combination number, creates combination 1203 (100 *
                                            // 12 + 3). The new combination copies the family's
                                            // descrizione, num_soll, ndurata, durata, sisma and
                                            // combinazione_tipo, and its caso is set to 12. The
                                            // family itself takes the label as its sigla only if
                                            // it has none.
                                            if (combs == null && numcaso.Contains("-"))
                                            {
                                                // caso tipo :117A-CW2
                                                string sfamiglia = numcaso.Split('-')[0].Trim();
                                                XmlNode TMP = COMBINAZIONI.SelectSingleNode("combinazione[@numero='" + sfamiglia + "']");
                                                if (TMP != null)
                                                {
                                                    combs = xmldoc.CreateElement("combinazione");
                                                    COMBINAZIONI.AppendChild(combs);
                                                    if (TMP.Attributes.GetNamedItem("sigla") == null) ((XmlElement)TMP).SetAttribute("sigla", numcaso);
                                                    int ncombinazione = clFunctionsGen.func_converti_string_to_int(sfamiglia);
                                                    ncombinazione = 100 * ncombinazione + clFunctionsGen.func_converti_string_to_int(numcaso.Split('-')[1].Trim());
                                                    ((XmlElement)combs).SetAttribute("numero", ncombinazione.ToString());
                                                    if (TMP.Attributes.GetNamedItem("descrizione") != null) ((XmlElement)combs).SetAttribute("descrizione", TMP.Attributes.GetNamedItem("descrizione").Value);
                                                    if (TMP.Attributes.GetNamedItem("num_soll") != null) ((XmlElement)combs).SetAttribute("num_soll", TMP.Attributes.GetNamedItem("num_soll").Value);
                                                    if (TMP.Attributes.GetNamedItem("ndurata") != null) n_durata = TMP.Attributes.GetNamedItem("ndurata").Value;
                                                    ((XmlElement)combs).SetAttribute("ndurata", n_durata);
                                                    if (TMP.Attributes.GetNamedItem("durata") != null) ((XmlElement)combs).SetAttribute("durata", TMP.Attributes.GetNamedItem("durata").Value);
                                                    if (TMP.Attributes.GetNamedItem("sisma") != null) sisma = TMP.Attributes.GetNamedItem("sisma").Value;
                                                    ((XmlElement)combs).SetAttribute("sisma", sisma);
                                                    if (TMP.Attributes.GetNamedItem("combinazione_tipo") != null) ((XmlElement)combs).SetAttribute("combinazione_tipo", TMP.Attributes.GetNamedItem("combinazione_tipo").Value);
                                                    ((XmlElement)combs).SetAttribute("sigla", numcaso);
                                                    ((XmlElement)combs).SetAttribute("tipo", tcomb);
                                                    ((XmlElement)combs).SetAttribute("caso", sfamiglia);
                                                }
                                            }
                                            // For a matched combination, the duration is read back
                                            // through clFunctionsGen.carico_durata_get_from_str.
                                            // The seismic flag and type are taken over when
                                            // present.
                                            if (combs != null)
                                            {
                                                if (combs.Attributes.GetNamedItem("durata") != null)
                                                {
                                                    int ndurata = clFunctionsGen.carico_durata_get_from_str(combs.Attributes.GetNamedItem("durata").Value);
                                                    n_durata = ndurata.ToString();
                                                }
                                                if (combs.Attributes.GetNamedItem("sisma") != null) sisma = combs.Attributes.GetNamedItem("sisma").Value;
                                                if (combs.Attributes.GetNamedItem("tipo") != null) tcomb = combs.Attributes.GetNamedItem("tipo").Value;
                                            }
                                            // A label with no match gets a new combination
                                            // numbered by the label itself, with caso set to the
                                            // part before '-'.
                                            if (combs == null)
                                            {
                                                combs = xmldoc.CreateElement("combinazione");
                                                COMBINAZIONI.AppendChild(combs);
                                                ((XmlElement)combs).SetAttribute("sigla", numcaso);
                                                ((XmlElement)combs).SetAttribute("descrizione", numcaso);
                                                ((XmlElement)combs).SetAttribute("numero", numcaso);
                                                string casostring = numcaso.Split('-')[0].Trim();
                                                ((XmlElement)combs).SetAttribute("caso", casostring);
                                                // The duration comes from the first duration class
                                                // whose case list holds caso. Only the lung, medi,
                                                // brev and ist prefixes are mapped, so a permanent
                                                // or unmatched case keeps "0".
                                                for (int ncc = 0; ncc < ArrCoeffDurata.GetLength(0); ncc++)
                                                {
                                                    if (ArrCoeffDurata[ncc, 1] != null && ArrCoeffDurata[ncc, 1].Contains("," + casostring + ","))
                                                    {
                                                        string sdurata = ArrCoeffDurata[ncc, 0].ToLower();
                                                        if (sdurata.StartsWith("lung")) n_durata = "1";
                                                        if (sdurata.StartsWith("medi")) n_durata = "2";
                                                        if (sdurata.StartsWith("brev")) n_durata = "3";
                                                        if (sdurata.StartsWith("ist")) n_durata = "4";
                                                        break;
                                                    }
                                                }
                                                ((XmlElement)combs).SetAttribute("durata", n_durata);
                                                // The type is chosen from the description of the
                                                // load case numbered caso, with later tests winning:
                                                // "sle", then "slu", then "slv". A description
                                                // containing "sisma" forces SLV and sets the seismic
                                                // flag.
                                                XmlNode xcasocarico = CASICARICO.SelectSingleNode("caso[@numero='" + casostring + "']");
                                                if (xcasocarico != null && (xcasocarico.Attributes.GetNamedItem("descrizione") != null))
                                                {
                                                    string desc_caso = xcasocarico.Attributes.GetNamedItem("descrizione").Value.ToLower();
                                                    if (desc_caso.Contains("sle")) tcomb = "SLE";
                                                    if (desc_caso.Contains("slu")) tcomb = "SLU";
                                                    if (desc_caso.ToLower().Contains("slv")) tcomb = "SLV";
                                                    if (desc_caso.Contains("sisma"))
                                                    {
                                                        tcomb = "SLV";
                                                        sisma = "1";
                                                    }

                                                }
                                                ((XmlElement)combs).SetAttribute("tipo", tcomb);
                                                ((XmlElement)combs).SetAttribute("sisma", sisma);
                                            }
                                            // Check forces are stored per bar and label, with
                                            // famiglia holding the part before '-'. These elements
                                            // are keyed by the label text, not by the numeric
                                            // sub-case numbers used in the force section.
                                            XmlNode ssollecitazione = ASTECCScomb.SelectSingleNode("asta[@numero='" + asta + "' and @numcomb='" + numcaso + "']");
                                            if (ssollecitazione == null)
                                            {
                                                ssollecitazione = xmldoc.CreateElement("asta");
                                                ASTECCScomb.AppendChild(ssollecitazione);
                                                ((XmlElement)ssollecitazione).SetAttribute("numero", asta);
                                                ((XmlElement)ssollecitazione).SetAttribute("famiglia", numcaso.Split('-')[0].Trim());
                                                ((XmlElement)ssollecitazione).SetAttribute("numcomb", numcaso);
                                                ((XmlElement)ssollecitazione).SetAttribute("tipo", "asta");
                                                ((XmlElement)ssollecitazione).SetAttribute("comb", numcaso);
                                            }
                                            XmlNode xSollecitazione = xmldoc.CreateElement("asta");
                                            if (inizio_tabulato)
                                            {
                                                xSollecitazione = SollProg.SelectSingleNode("asta[@numero='" + asta + "']");
                                            }
                                            if (xSollecitazione == null)
                                            {
                                                xSollecitazione = xmldoc.CreateElement("asta");
                                                if (inizio_tabulato) SollProg.AppendChild(xSollecitazione);
                                                ((XmlElement)xSollecitazione).SetAttribute("numero", asta.ToString());
                                                ((XmlElement)xSollecitazione).SetAttribute("asta_numero", asta.ToString());
                                            }
                                            XmlNode progressivatabulato = xmldoc.CreateElement("progressiva");
                                            xSollecitazione.AppendChild(progressivatabulato);
                                            ((XmlElement)progressivatabulato).SetAttribute("progressiva_num", prg);
                                            ((XmlElement)progressivatabulato).SetAttribute("progressiva", bl.ToString());
                                            ((XmlElement)progressivatabulato).SetAttribute("numcomb", numcaso);
                                            // A position of 0 or below fills the _in attributes,
                                            // and any position above 0 fills _fin. With several
                                            // progressives, the last one with a positive position
                                            // decides the _fin values.
                                            string nsezione = "in";
                                            if (bl > 0) nsezione = "fin";
                                            // nr points past the label and description columns.
                                            nr = n1 + 2;
                                            // The columns after the label and description are
                                            // N, T1, T2, Mt, Mx, My, stored as N, Vx, Vy, T, Mx, My.
                                            // T is scaled with the moment factor k2, while N, Vx
                                            // and Vy use k1.
                                            Double valore = clFunctionsGen.func_converti_string_to_db(rr[nr + 4].Trim());
                                            // Values smaller than eps in size become 0 before
                                            // scaling, so 0.00005 is stored as 0 rather than as a
                                            // tiny scaled value.
                                            if (System.Math.Abs(valore) < eps) valore = 0;
                                            string s1 = (valore * k2).ToString();
                                            ((XmlElement)ssollecitazione).SetAttribute("Mx_" + nsezione, s1.Trim());
                                            ((XmlElement)progressivatabulato).SetAttribute("Mx", s1.Trim());

                                            valore = clFunctionsGen.func_converti_string_to_db(rr[nr + 5].Trim());
                                            if (System.Math.Abs(valore) < eps) valore = 0;
                                            s1 = (valore * k2).ToString();
                                            ((XmlElement)ssollecitazione).SetAttribute("My_" + nsezione, s1.Trim());
                                            ((XmlElement)progressivatabulato).SetAttribute("My", s1.Trim());

                                            valore = clFunctionsGen.func_converti_string_to_db(rr[nr + 3].Trim());
                                            if (System.Math.Abs(valore) < eps) valore = 0;
                                            s1 = (valore * k2).ToString();
                                            ((XmlElement)ssollecitazione).SetAttribute("T_" + nsezione, s1.Trim());
                                            ((XmlElement)progressivatabulato).SetAttribute("T", s1.Trim());

                                            // N S D
                                            valore = clFunctionsGen.func_converti_string_to_db(rr[nr].Trim());
                                            if (System.Math.Abs(valore) < eps) valore = 0;
                                            s1 = (valore * k1).ToString();
                                            ((XmlElement)ssollecitazione).SetAttribute("N_" + nsezione, s1.Trim());
                                            ((XmlElement)progressivatabulato).SetAttribute("N", s1.Trim());

                                            valore = clFunctionsGen.func_converti_string_to_db(rr[nr + 1].Trim());
                                            if (System.Math.Abs(valore) < eps) valore = 0;
                                            s1 = (valore * k1).ToString();
                                            ((XmlElement)ssollecitazione).SetAttribute("Vx_" + nsezione, s1.Trim());
                                            ((XmlElement)progressivatabulato).SetAttribute("Vx", s1.Trim());

                                            valore = clFunctionsGen.func_converti_string_to_db(rr[nr + 2].Trim());
                                            if (System.Math.Abs(valore) < eps) valore = 0;
                                            s1 = (valore * k1).ToString();
                                            ((XmlElement)ssollecitazione).SetAttribute("Vy_" + nsezione, s1.Trim());
                                            ((XmlElement)progressivatabulato).SetAttribute("Vy", s1.Trim());
                                        }
                                    }
                                    // With no further progressive line for this bar, the
                                    // progressive loop ends, and riparti decides whether the
                                    // header test runs again.
                                    if (!prossima) break;
                                }
                            }
                            // A null row after the checks handling means end of file.
                            if (row == null) break;
                        }
                        // The main loop advances only here. A line left in row by a section
                        // handler is passed over here once the section tests have seen it.
                        row = sr.ReadLine();
                        conta_letture++;
                        if (row == null) break;
                    } // riga di tabulato row=!null
                }
            }
            catch (Exception e)
            {
                // Any exception during reading ends the whole parse. The message names the source
                // file and shows the line being read, and the code below still saves whatever was
                // built.
                string vsap_msg_04 = "Errore nella lettura dei dati Dolmen dal file \n"
                + filename_orig + " : \n "
                + e.Message + "\n\n(" + row + ")";
                MessageBox.Show(vsap_msg_04);
            }
            // The form field saved stays false unless the save below succeeds.
            saved = false;
            try
            {
                // The document is saved also after a read error, so a partial import is written
                // over filerec.
                xmldoc.Save(filerec);
                saved = true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile salvare il file dati Dolmen\n" + e.Message);
            }
            try
            {
                // The copy made at the start is removed; a failure to delete it is ignored.
                File.Delete(fp);
            }
            catch { }
            // At this point the list is empty, because messages are added only on the early
            // returns.
            return nn_return;
        }
    }
}
