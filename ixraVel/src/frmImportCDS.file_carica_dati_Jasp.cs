/*
 * Reads a semicolon-separated text copy of a Jasp printout and merges its tables into the
 * temporary XML model file fileXmlSwGen_temp, under a ROOT element. file_RTF_txt first writes the
 * text to a randomly named copy of fileDat. One pass over that text then finds each table by its
 * title and column-header lines and adds XML elements for load actions, timber criteria,
 * materials, sections, grid lines, floors, nodes, columns, beams, combination families,
 * combinations, per-member combined forces and quasi-permanent displacements. In "input" or empty
 * mode the XML is emptied first; in "sollecitazioni" mode only the per-member force groups are
 * rebuilt, and the XML must already exist. A last pass gives each node X, Y and Z; unless reading
 * stops early, the document is then saved, the text copy deleted and the user offered the force
 * import or the automatic member import.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Microsoft.Win32;
namespace ixraVel
{
    public partial class frmImportCDS : System.Windows.Forms.Form
    {
        /// <summary>
        /// modo picks the source and how much of the XML is replaced. "sollecitazioni" reads
        /// fileSwGen_Sollecitazioni into an XML made by an earlier run. "input" and "" read
        /// fileSwGen and clear ROOT first. Any other value reads fileSwGen without clearing. Most
        /// errors are reported in a MessageBox and end either the current row, the current table or
        /// the whole read, rather than being thrown. The method also resets the form's shared load
        /// and combination lists, which the load-action and combination tables then fill again.
        /// </summary>
        private void file_carica_dati_Jasp(string modo)
        {
            // Path of the temporary text file that file_RTF_txt writes. The same path is read
            // below and deleted at the end.
            string file_app = "";
            // Supplies only the numeric suffix that keeps the temporary text file apart from
            // fileDat and from earlier runs.
            Random app_rnd = new Random();
            // True only for the force-only import. The branches below test modo directly.
            bool visualizza_sollec = (modo == "sollecitazioni");
            string fText = fileDat;

            string sepExt = ".dat";
            string sep = "_Jasp_";
            // irand is in the range 0 to 99999. With fileDat "model.dat" and irand 4521, file_app
            // becomes "model_Jasp_4521.dat". Replace acts on every ".dat" in the path, not only on
            // the extension.
            int irand = app_rnd.Next(0, 100000);
            file_app = fText.Replace(sepExt, sep + irand.ToString() + ".dat");


            // The status text names the printout being read, so the user can see which source is
            // being parsed during a long import.
            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe Jasp - " + fileSwGen + " in corso....";

            // fileRTF is the printout that is converted. It is also written onto ROOT as the
            // fileRTF attribute, so the saved XML records which printout it came from.
            fileRTF = fileSwGen;
            if (modo == "sollecitazioni")
            {
                fileRTF = fileSwGen_Sollecitazioni;
            }
            // file_RTF_txt converts fileRTF into the text file at file_app and returns a row
            // count. The count later becomes the progress bar maximum. A negative result ends the
            // method before the XML file is touched.
            int n_righe = file_RTF_txt(fileRTF, file_app);
            if (n_righe < 0)
            {
                return;
            }
            // The reader below and the final deletion both use file_txt, which is the path given
            // to file_RTF_txt as its second argument. The extension test does not change it.
            string file_txt = file_app;
            FileInfo fi_app = new FileInfo(fileSwGen);
            if (fi_app.Extension != ".csv")
            {
                file_txt = file_app;
            }

            // The conversion is expected to have produced the file. If it did not, nothing is read
            // and the XML stays as it was.
            if (!System.IO.File.Exists(file_txt))
            {
                MessageBox.Show("Impossibile leggere il file " + file_txt, "warning");
                return;
            }
            // Opens and closes the text file once, outside any try block. An open failure at this
            // point goes to the caller instead of to the message below.
            using (StreamReader sr2 = new StreamReader(file_txt)) { sr2.Close(); sr2.Dispose(); }
            // Apro il file per la determinazione delle differenze
            StreamReader sr = null;
            // err stays true unless the reader opens, so a failed open shows its message and
            // leaves the method before any XML is loaded.
            bool err = true;

            try
            {
                // The reader stays open for the whole parse and is closed in the finally block
                // after the main loop.
                sr = new StreamReader(file_txt);
                err = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("impossibile aprire il file di testo per dati Jasp. \n" + ex.Message);
            }
            if (err) { return; }

            // Working variables shared by all table sections. i holds the current line, words the
            // current row split on ';', sost and m are scratch text, and idx is the column offset
            // of the current table. Because they are shared, a section that does not set one of
            // them sees the value the previous section left.
            string i = "";
            string sost = "";
            string m = "";
            // isSost is never set to false in this method. Every while (isSost) table loop
            // therefore ends only through break: at end of file, or at a row that fails that
            // table's shape test.
            bool isSost = true;
            int I = 0;
            int x = 0;
            int y = 0;
            int z = 0;
            int idx2 = 0;
            double add = 0;
            double[] values;
            XmlNode xdd2;
            string[] words;

            // fileXmlSwGen_temp is the XML that all sections write into and that is saved at the
            // end.
            string file_xml = fileXmlSwGen_temp;
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the XML
            // refers to.
            xdoc.XmlResolver = null;
            // The force-only mode adds forces to the combinations and members stored by an earlier
            // input import, so it refuses to start without that XML.
            if (!System.IO.File.Exists(file_xml))
            {
                if (modo == "sollecitazioni")
                {
                    MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
                    return;
                }
            }
            // For the other modes a missing XML is created by crea_xmlDatiCDS. The check that
            // follows confirms that the file now exists before it is loaded.
            if (!System.IO.File.Exists(file_xml))
            {
                crea_xmlDatiCDS();
            }
            if (!System.IO.File.Exists(file_xml))
            {
                MessageBox.Show("Impossibile creare il file di dati Jasp");
                return;
            }
            // Load runs outside any try block, so a malformed XML file throws to the caller.
            xdoc.Load(file_xml);

            // Later code reaches every table through root, so a document without a ROOT element
            // gets one here.
            XmlNode root = xdoc.SelectSingleNode("ROOT");
            if (root == null)
            {
                root = xdoc.CreateElement("ROOT");
                xdoc.AppendChild(root);
            }
            ((XmlElement)root).SetAttribute("fileRTF", fileRTF);
            ((XmlElement)root).SetAttribute("sw", "Jasp");


            // Scratch values used by the sections: tipoCarico, nc and altezza are declared here,
            // dfit holds converted numbers and unit factors, and xdd holds the element being
            // built.
            string tipoCarico = "";
            int idx = 0;
            int nc = 0;
            double dfit = 0;
            double altezza = 0;
            XmlNode xdd;
            // Shared form state is reset in every mode: the reaction arrays, CombinazioniCarichi
            // (refilled by the combinations table) and CondizioniCarico (refilled by the
            // load-action table). A force-only run therefore also empties these lists unless its
            // printout contains those tables again.
            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();
            CombinazioniCarichi.Clear();
            // carico is a scratch clCarico. The load-action loop writes only its durata and copies
            // that into the XML. The combinations section replaces it with a new object for each
            // combination it keeps.
            clCarico carico = new clCarico();
            CondizioniCarico = new List<clCarico>();
            ListCoeffCombinazioni = new List<clCombinazioneCarico>();

            // elimino le tabelle presenti nel file temporaneo
            // --------------------------------------------------
            if (modo == "input" || modo == "")
            {
                // Each named section is removed, and then root.RemoveAll drops every remaining
                // child and every attribute of ROOT. In these modes the XML therefore starts
                // empty, apart from the two attributes set again right after.
                xdd = root.SelectSingleNode("ARCHIVIO_MATERIALI");
                if (xdd != null) { xdd.ParentNode.RemoveChild(xdd); }
                xdd = root.SelectSingleNode("ARCHIVIO_SEZIONI");
                if (xdd != null) { xdd.ParentNode.RemoveChild(xdd); }
                xdd = root.SelectSingleNode("ARCHIVIO_SEZIONI_GENERALE");
                if (xdd != null) { xdd.ParentNode.RemoveChild(xdd); }
                xdd = root.SelectSingleNode("NODI3D");
                if (xdd != null) { xdd.ParentNode.RemoveChild(xdd); }
                xdd = root.SelectSingleNode("ASTE");
                if (xdd != null) { xdd.ParentNode.RemoveChild(xdd); }
                xdd = root.SelectSingleNode(xCombinazioni_name);
                if (xdd != null) { xdd.ParentNode.RemoveChild(xdd); }

                xdd = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if (xdd != null) { xdd.ParentNode.RemoveChild(xdd); }
                xdd = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE_TOT");
                if (xdd != null) { xdd.ParentNode.RemoveChild(xdd); }
                // RemoveAll also removes ROOT's attributes, so fileRTF and sw have to be set again
                // on the next lines. Without them the saved file would not record its source
                // printout or its program tag.
                root.RemoveAll();
                ((XmlElement)root).SetAttribute("fileRTF", fileRTF);
                ((XmlElement)root).SetAttribute("sw", "Jasp");
            }
            // --------------------------------------------------

            if (modo == "sollecitazioni")
            {
                // Only the per-member force groups are rebuilt here.
                // CARATTERISTICHE_COMBINATE_ASTE_TOT is kept, so rows read in this mode are added
                // after whatever it already holds.
                xdd = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if (xdd != null) { xdd.ParentNode.RemoveChild(xdd); }
            }

            string alert_report;


            try
            {
                //INIZIO LA LETTURA DAL FILE DI TXT

                progressbar.Visible = true;
                // The row count returned by the conversion sets the range of the progress bar. The
                // bar is set to its maximum after the loop.
                progressbar.Minimum = 0;
                progressbar.Maximum = n_righe;
                progressbar.Value = 0;

                idx = 0;

                string[] strFields;
                double UM_dx = 0;
                double UM_dy = 0;
                double UM_dz = 0;
                int n_piani = 0;
                double zOrigine = 0;
                double quota = 0;
                string[] checkzPiano;


                // The first line is read before the loop. Each pass tests the current line against
                // every section header, in the fixed order of the regions below, and reads the
                // next line at the end of the pass.
                i = sr.ReadLine();
                clStruttura_platform_frame Struttura = new clStruttura_platform_frame();
                double um_app = 1;
                double altezzaTot = 1;
                // Section order matters. A table loop stops on the first row that fails its test
                // and leaves that row in i. Only sections placed after it in this loop can take
                // that row as their title in the same pass; a title for an earlier section is
                // skipped by the ReadLine at the end of the pass. When a section finds end of file
                // (i is null), it breaks out of this loop, and the node coordinate pass below
                // still runs.
                while (i != null)
                {
                    #region Condizioni di carico
                    // condizioni di carico 
                    //------------------------------------------------------------------------------- 
                    if (i.Trim().StartsWith("Azioni di carico"))
                    {
                        // The line after the title is the column header. If its first cell is
                        // blank, the rows start with a separator, so idx becomes 1 and the data
                        // cells are read one position to the right.
                        i = sr.ReadLine();
                        words = i.Split(';');
                        //cerco il nodo xml delle condizioni di carico
                        xdd = root.SelectSingleNode(xCondizioni_name);
                        // The container named by xCondizioni_name is created once and then reused,
                        // so a second load-action table in the same file adds to it.
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement(xCondizioni_name);
                            root.AppendChild(xdd);
                        }
                        // --------------------------------------
                        CondizioniCarico.Clear();
                        idx = 0;
                        if (words[0].Trim() == "")
                        {
                            idx = 1;
                        }
                        // ciclo di lettura delle condizioni di carico
                        // --------------------------------------
                        while (isSost)
                        {
                            // Each row of the load-action table is read and split on ';' before
                            // the shape test.
                            i = sr.ReadLine();
                            if (i == null) break;
                            words = i.Split(';');
                            // A row ends the table when it has fewer than 11 cells or an empty
                            // first, second or tenth cell. These tests use fixed positions, not
                            // idx.
                            if (words.Length < 11 || words[0] == "" || words[1] == "" || words[9] == "") { break; }

                            // The element is appended before its cells are parsed. A row that
                            // throws inside the try still leaves an empty condizione element, and
                            // the empty catch hides the error.
                            xdd = xdoc.CreateElement("condizione");
                            root.SelectSingleNode(xCondizioni_name).AppendChild(xdd);

                            try
                            {
                                clCarico condizione = new clCarico();
                                // numero is the first data cell converted to an integer. The
                                // second cell becomes both the descrizione of the clCarico and the
                                // sigla attribute, which the combinations section later uses to
                                // find this action.
                                condizione.numero = clFunctionsGen.func_converti_string_to_int(words[idx].Trim());
                                condizione.descrizione = words[idx + 1].Trim();
                                condizione.tag = words[idx + 3].Trim();
                                // Only the exact code "E" in the fourth data cell marks a seismic
                                // action. It becomes tag "sisma" and sisma="1"; any other code
                                // becomes an empty tag and sisma="0".
                                if (condizione.tag != "E") { condizione.tag = ""; }
                                if (condizione.tag == "E") { condizione.tag = "sisma"; }

                                ((XmlElement)xdd).SetAttribute("numero", condizione.numero.ToString());
                                ((XmlElement)xdd).SetAttribute("tipo", condizione.tag.ToString());
                                ((XmlElement)xdd).SetAttribute("sigla", words[idx + 1].Trim());
                                ((XmlElement)xdd).SetAttribute("descrizione_estesa", words[idx + 2].Trim());
                                ((XmlElement)xdd).SetAttribute("categoria_Q", words[idx + 4].Trim());
                                string isS = "0";
                                if (condizione.tag == "sisma") { isS = "1"; }
                                ((XmlElement)xdd).SetAttribute("sisma", isS);

                                // Duration class comes from the tenth cell, by prefix of its
                                // lower-cased text: perm 0, lun 1, med 2, bre 3, ist 4. For
                                // example, "Breve" gives 3. Text matching none of these keeps the
                                // durata that carico already had, which is the previous row's
                                // value, or the starting value of the object for the first row.
                                sost = words[9].Trim().ToLower();
                                nc = 0;
                                if (sost.StartsWith("perm")) { carico.durata = 0; }
                                if (sost.StartsWith("lun")) { carico.durata = 1; }
                                if (sost.StartsWith("med")) { carico.durata = 2; }
                                if (sost.StartsWith("bre")) { carico.durata = 3; }
                                if (sost.StartsWith("ist")) { carico.durata = 4; }

                                // A seismic action is always given class 4, whatever its duration
                                // text says.
                                if (condizione.tag == "sisma") { carico.durata = 4; }

                                ((XmlElement)xdd).SetAttribute("durata_descr", sost);
                                ((XmlElement)xdd).SetAttribute("durata", carico.durata.ToString());

                                // CondizioniCarico receives only rows parsed without an exception,
                                // in file order.
                                CondizioniCarico.Add(condizione);
                            }
                            catch { }
                        }// ciclo di lettura delle condizioni di carico 
                        //----------------------------------
                    } // fine Azioni di carico 
                    // condizioni di carico 
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Criteri verifica Legno
                    // criteri di verifica legno 
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    // Despite its name, the flag only records that the current section's column
                    // header was recognised. Each later section resets it before its own test.
                    bool is_materiale_legno = false;
                    if (i.ToLower().StartsWith("criteri legno"))
                    {
                        // Up to 100 blank lines are skipped to reach the column header. The first
                        // line with any text ends the search, even if it is not the expected
                        // header; the header test then fails and the section is skipped.
                        for (z = 0; z < 100; z++)
                        {
                            i = sr.ReadLine();
                            if (i == null) { break; }
                            if (i.Trim() != "") { break; }
                        }
                        if (i == null) { break; }
                        // The header must contain N, Descrizione and Classe. This is a substring
                        // test, so the order of the columns is not checked.
                        if (i.Contains("N") && i.Contains("Descrizione") && i.Contains("Classe"))
                        {
                            is_materiale_legno = true;
                        }
                    }

                    if (is_materiale_legno)
                    {
                        // Rows below read the fixed cells 0, 1 and 3, so the idx value computed
                        // here does not shift them.
                        words = i.Split(';');
                        xdd = root.SelectSingleNode("CRITERI_LEGNO");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("CRITERI_LEGNO");
                            root.AppendChild(xdd);
                        }

                        idx = 0;
                        if (words[0].Trim() == "")
                        {
                            idx = 1;
                        }
                        // ciclo di lettura dei criteri
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        while (isSost)
                        {
                            i = sr.ReadLine();
                            if (i == null) break;
                            words = i.Split(';');
                            // The table stops at a row with fewer than 9 cells or an empty third
                            // cell. Rows whose first cell is blank are passed over without ending
                            // the table.
                            if (words.Length < 9 || words[2].Trim() == "") { break; }
                            if (words[0].Trim() != "")
                            {
                                try
                                {
                                    // The classe_servizio written from the fourth cell is copied
                                    // later onto Beam sections whose criterion cell names this
                                    // criterion's number.
                                    xdd = xdoc.CreateElement("criterio");
                                    root.SelectSingleNode("CRITERI_LEGNO").AppendChild(xdd);

                                    ((XmlElement)xdd).SetAttribute("numero", words[0].Trim());
                                    ((XmlElement)xdd).SetAttribute("descrizione", words[1].Trim());
                                    ((XmlElement)xdd).SetAttribute("classe_servizio", words[3].Trim());
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("impossibile leggere l'archivio criteri legno \n" + ex.Message);
                                }
                            }
                        } // ciclo di lettura dei criteri
                        //----------------------------------
                    } // fine criteri legno
                    // criteri legno
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Legno
                    // archivio materiali legno
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    is_materiale_legno = false;
                    // Matches a title line that starts with "legno" in any case. Criteria titles
                    // start with "criteri", so the two sections do not take each other's titles.
                    if (i.ToLower().StartsWith("legno"))
                    {
                        for (z = 0; z < 100; z++)
                        {
                            i = sr.ReadLine();
                            if (i == null) { break; }
                            if (i.Trim() != "") { break; }
                        }
                        if (i == null) { break; }
                        // The header must contain N, Descrizione, Codice and fvk. Together these
                        // separate this table from other tables whose titles begin with the same
                        // word.
                        if (i.Contains("N") && i.Contains("Descrizione") && i.Contains("Codice") && i.Contains("fvk"))
                        {
                            is_materiale_legno = true;
                        }
                    }

                    if (is_materiale_legno)
                    {
                        words = i.Split(';');
                        xdd = root.SelectSingleNode("ARCHIVIO_MATERIALI");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("ARCHIVIO_MATERIALI");
                            root.AppendChild(xdd);
                        }

                        idx = 0;
                        if (words[0].Trim() == "")
                        {
                            idx = 1;
                        }
                        // The archive gets an empty UM, because timber rows store text attributes
                        // only and no dimensions.
                        m = "";
                        ((XmlElement)xdd).SetAttribute("UM", m);
                        // ciclo di lettura dei materiali
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        string classe = "";
                        while (isSost)
                        {
                            i = sr.ReadLine();
                            if (i == null) break;
                            words = i.Split(';');
                            // The table ends at a row with fewer than 14 cells or an empty third
                            // or fourteenth cell. The cells are not trimmed here, so a cell
                            // holding only spaces does not end the table.
                            if (words.Length < 14 || words[2] == "" || words[13] == "") { break; }
                            if (words[0].Trim() != "")
                            {
                                try
                                {
                                    // Each row adds a materiale with tipo "legno". Both desc_tipo
                                    // and codice take the third cell.
                                    xdd = xdoc.CreateElement("materiale");
                                    root.SelectSingleNode("ARCHIVIO_MATERIALI").AppendChild(xdd);

                                    ((XmlElement)xdd).SetAttribute("numero", words[0].Trim());
                                    ((XmlElement)xdd).SetAttribute("descrizione", words[1].Trim());
                                    ((XmlElement)xdd).SetAttribute("desc_tipo", words[2].Trim());
                                    ((XmlElement)xdd).SetAttribute("codice", words[2].Trim());

                                    classe = "legno";
                                    ((XmlElement)xdd).SetAttribute("tipo", classe);
                                    // The timber class is found in frmMain.ArchivioMaterialeLegno
                                    // by case-insensitive comparison, first with the description
                                    // cell and then with the code cell. A match stores the
                                    // archive's own spelling: if the archive lists "C24", a cell
                                    // "c24" is stored as "C24".
                                    classe = words[1].Trim(); bool ok = false;
                                    foreach (clMaterialeLegno m2 in frmMain.ArchivioMaterialeLegno)
                                    {
                                        if (m2.classe.ToLower() == classe.ToLower())
                                        {
                                            classe = m2.classe; ok = true; break;
                                        }
                                    }

                                    if (ok == false)
                                    {
                                        classe = words[2].Trim();
                                        foreach (clMaterialeLegno m2 in frmMain.ArchivioMaterialeLegno)
                                        {
                                            if (m2.classe.ToLower() == classe.ToLower())
                                            {
                                                classe = m2.classe; ok = true; break;
                                            }
                                        }
                                    }
                                    // If neither cell matches, the user is told and the class
                                    // falls back to "GL24h". Every row therefore ends with a
                                    // non-empty classe.
                                    if (ok == false)
                                    {
                                        classe = words[0].Trim() + " - " + words[1].Trim() + " - " + words[0].Trim();
                                        MessageBox.Show(
                                          "Dall'archivio materiali legno non è stato possibile ricavare la classe del legno per il materiale " +
                                            classe + ".\n Verrà assegnata di default la classe Gl24h.\n" +
                                            "Sarà possibile successivamente modificare la classe nella definizione della connessione");
                                        classe = "GL24h";
                                    }

                                    ((XmlElement)xdd).SetAttribute("classe", classe);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("impossibile leggere l'archivio materiali \n" + ex.Message);
                                }
                            }
                        } // ciclo di lettura dei materiali
                        //----------------------------------
                    } // fine materiale legno
                    // archivio materiali legno
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Generico
                    // archivio materiali generico
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    is_materiale_legno = false;
                    // Generic materials may repeat numbers already stored by the timber table. The
                    // duplicate test below decides which definition is kept.
                    if (i.ToLower().StartsWith("materiale generico"))
                    {
                        for (z = 0; z < 100; z++)
                        {
                            i = sr.ReadLine();
                            if (i == null) { break; }
                            if (i.Trim() != "") { break; }
                        }
                        if (i == null) { break; }
                        // The header must contain N, Descrizione, Tipo and C.Pois.
                        if (i.Contains("N") && i.Contains("Descrizione") && i.Contains("Tipo") && i.Contains("C.Pois"))
                        {
                            is_materiale_legno = true;
                        }
                    }

                    if (is_materiale_legno)
                    {
                        words = i.Split(';');
                        xdd = root.SelectSingleNode("ARCHIVIO_MATERIALI");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("ARCHIVIO_MATERIALI");
                            root.AppendChild(xdd);
                        }

                        idx = 0;
                        if (words[0].Trim() == "")
                        {
                            idx = 1;
                        }
                        m = "";
                        ((XmlElement)xdd).SetAttribute("UM", m);
                        // ciclo di lettura dei materiali
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        while (isSost)
                        {
                            i = sr.ReadLine();
                            if (i == null) break;
                            words = i.Split(';');
                            // The table ends at a row with fewer than 9 cells or an empty third or
                            // fourth cell.
                            if (words.Length < 9 || words[2] == "" || words[3] == "") { break; }
                            if (words[0].Trim() != "")
                            {
                                sost = words[0].Trim();
                                xdd = xdoc.SelectSingleNode("ROOT");
                                // A number already present in ARCHIVIO_MATERIALI is skipped. The
                                // first table row in the file that defines a material number is
                                // kept, whether it came from the timber table or from earlier in
                                // this one.
                                XmlNode xmat = xdd.SelectSingleNode("ARCHIVIO_MATERIALI/materiale[@numero='" + sost + "']");
                                if (xmat == null)
                                {
                                    try
                                    {
                                        xdd = xdoc.CreateElement("materiale");
                                        root.SelectSingleNode("ARCHIVIO_MATERIALI").AppendChild(xdd);

                                        ((XmlElement)xdd).SetAttribute("numero", words[0].Trim());
                                        ((XmlElement)xdd).SetAttribute("descrizione", words[1].Trim());
                                        ((XmlElement)xdd).SetAttribute("desc_tipo", words[2].Trim());
                                        ((XmlElement)xdd).SetAttribute("codice", words[1].Trim());

                                        // The type code in the third cell picks tipo,
                                        // case-insensitively: "lgn" gives legno, "cls" gives cls
                                        // and "fe" gives fe. Anything else stays generico.
                                        string classe = "generico";
                                        sost = words[2].Trim();
                                        if (sost.ToLower() == "lgn") { classe = "legno"; }
                                        if (sost.ToLower() == "cls") { classe = "cls"; }
                                        if (sost.ToLower() == "fe") { classe = "fe"; }
                                        ((XmlElement)xdd).SetAttribute("tipo", classe);

                                        // Only legno rows look up a class, by exact lower-cased
                                        // match of the description cell against the archive.
                                        // Unlike the timber table there is no code lookup and no
                                        // default, so an unmatched row gets classe="".
                                        string nome_materiale_legno = "";
                                        bool ok = false;
                                        if (classe == "legno")
                                        {
                                            sost = words[1].Trim().ToLower();
                                            foreach (clMaterialeLegno ml in frmMain.ArchivioMaterialeLegno)
                                            {
                                                if (ml.classe.ToLower() == sost)
                                                {
                                                    nome_materiale_legno = ml.classe; ok = true; break;
                                                }
                                            }
                                        }
                                        ((XmlElement)xdd).SetAttribute("classe", nome_materiale_legno);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show("impossibile leggere l'archivio materiali generici\n" + ex.Message);
                                    }
                                }
                            }
                        } // ciclo di lettura dei materiali
                        //----------------------------------
                    } // fine materiale generico
                    // archivio materiali generico
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Sezioni Rettangolari
                    // Dimensioni trave - Archivio sezioni rettangolari
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    bool stampa_valida = false;
                    // The title must start with "Sezioni rettangolari". The column header, after
                    // at most one blank line, must start with "N;Descrizione;Base".
                    if (i.Trim().StartsWith("Sezioni rettangolari"))
                    {
                        i = sr.ReadLine().Trim();
                        if (i == "") { i = sr.ReadLine().Trim(); }
                        if (i.StartsWith("N;Descrizione;Base"))
                        {
                            stampa_valida = true;
                        }
                    }

                    if (stampa_valida)
                    {
                        string[] fields = i.Split(';');
                        xdd = root.SelectSingleNode("ARCHIVIO_SEZIONI_GENERALE");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("ARCHIVIO_SEZIONI_GENERALE");
                            root.AppendChild(xdd);
                        }

                        idx = 0;
                        m = "";
                        try
                        {
                            // The length unit is the third header cell without brackets or the
                            // word Base; "Base [cm]" gives "cm". If that cell is missing, m stays
                            // empty after the message, and dimensions are then taken as
                            // millimetres.
                            m = fields[2].Replace("[", "").Replace("]", "").Replace("Base", "").Trim();
                        }
                        catch { MessageBox.Show("Impossibile leggere l'unita di misura dell'archivio sezioni"); }
                        ((XmlElement)xdd).SetAttribute("UM_orig", m);
                        // ciclo di lettura delle sezioni
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        while (isSost)
                        {
                            i = sr.ReadLine();
                            if (i == null) break;
                            string[] words2 = i.Split(';');
                            // The table ends at a row with fewer than 4 cells or an empty second,
                            // third or fourth cell.
                            if (words2.Length < 4 || words2[1].Trim() == "" || words2[2].Trim() == "" || words2[3].Trim() == "")
                            {
                                break;
                            }
                            if (words2[0].Trim() != "")
                            {
                                try
                                {
                                    // Rectangular sections are written first into
                                    // ARCHIVIO_SEZIONI_GENERALE, which the generic and Beam
                                    // section tables below depend on.
                                    xdd = xdoc.CreateElement("sezione");
                                    root.SelectSingleNode("ARCHIVIO_SEZIONI_GENERALE").AppendChild(xdd);
                                    ((XmlElement)xdd).SetAttribute("numero", words2[0].Trim());
                                    sost = words2[1].Trim();
                                    ((XmlElement)xdd).SetAttribute("descrizione", words2[1].Trim());

                                    string tipo_sezione = "rettangolare";
                                    ((XmlElement)xdd).SetAttribute("tipo", tipo_sezione);
                                    // Base and height are stored in mm: the factor is 10 for cm,
                                    // 1000 for m and 1 otherwise. A base of 30 read in cm is
                                    // stored as b=300.
                                    um_app = 1;
                                    if (m == "cm") { um_app = 10; }
                                    if (m == "m") { um_app = 1000; }

                                    dfit = clFunctionsGen.func_converti_string_to_db(words2[2]) * um_app;
                                    ((XmlElement)xdd).SetAttribute("b", dfit.ToString());
                                    dfit = clFunctionsGen.func_converti_string_to_db(words2[3]) * um_app;
                                    ((XmlElement)xdd).SetAttribute("h", dfit.ToString());

                                    ((XmlElement)xdd).SetAttribute("UM", "mm");
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("impossibile leggere l'archivio sezioni rettangolari\n" + ex.Message);
                                }
                            }
                        } // ciclo di lettura delle sezioni
                        //----------------------------------
                        ((XmlElement)root.SelectSingleNode("ARCHIVIO_SEZIONI_GENERALE")).SetAttribute("UM", "mm");
                    } // fine sezioni rettangolari
                    // fine Dimensioni trave
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Sezioni generiche
                    // Dimensioni trave - Archivio sezioni generiche
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    stampa_valida = false;
                    // The title must equal "Sezioni Geometriche generiche" once semicolons are
                    // removed and the line is trimmed, so any other text on the line prevents a
                    // match.
                    if (i.Replace(";", "").Trim() == "Sezioni Geometriche generiche")
                    {
                        i = sr.ReadLine().Trim();
                        if (i == "") { i = sr.ReadLine().Trim(); }
                        // The column header must contain "N;Descrizione;Tipo" anywhere in the
                        // trimmed line.
                        if (i.Contains("N;Descrizione;Tipo"))
                        {
                            stampa_valida = true;
                        }
                    }

                    if (stampa_valida)
                    {
                        string[] fields = i.Split(';');
                        xdd = root.SelectSingleNode("ARCHIVIO_SEZIONI_GENERALE");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("ARCHIVIO_SEZIONI_GENERALE");
                            root.AppendChild(xdd);
                        }

                        idx = 0;
                        m = "";
                        // ciclo di lettura delle sezioni
                        // --------------------------------------
                        isSost = true;
                        while (isSost)
                        {
                            XmlNode xsez;
                            i = sr.ReadLine();
                            if (i == null) break;
                            string[] words2 = i.Split(';');
                            // The generic table ends at a row with fewer than 4 cells or an empty
                            // second, third or fourth cell.
                            if (words2.Length < 4 || words2[1].Trim() == "" ||
                              words2[2].Trim() == "" || words2[3].Trim() == "")
                            { break; }
                            if (words2[0].Trim() != "")
                            {
                                sost = words2[0].Trim();
                                // A section number that is already stored, for example by the
                                // rectangular table, is kept and this row is skipped. Generic
                                // sections get only numero, descrizione and tipo=generica, with no
                                // dimensions.
                                xsez = root.SelectSingleNode("ARCHIVIO_SEZIONI_GENERALE").SelectSingleNode("sezione[@numero='" + sost + "']");
                                if (xsez == null)
                                {
                                    try
                                    {
                                        sost = words2[0].Trim();
                                        if (root.SelectSingleNode("ARCHIVIO_SEZIONI_GENERALE").SelectSingleNode("sezione[@numero='" + sost + "']") == null)
                                        {
                                            xdd = xdoc.CreateElement("sezione");
                                            root.SelectSingleNode("ARCHIVIO_SEZIONI_GENERALE").AppendChild(xdd);
                                            ((XmlElement)xdd).SetAttribute("numero", words2[0].Trim());
                                            sost = words2[1].Trim();
                                            ((XmlElement)xdd).SetAttribute("descrizione", words2[1].Trim());

                                            string tipo_sezione = "generica";
                                            ((XmlElement)xdd).SetAttribute("tipo", tipo_sezione);

                                            ((XmlElement)xdd).SetAttribute("UM", "mm");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show("impossibile leggere l'archivio sezioni generiche\n" + ex.Message);
                                    }
                                }
                            }
                        } // ciclo di lettura delle sezioni
                        //----------------------------------
                        ((XmlElement)root.SelectSingleNode("ARCHIVIO_SEZIONI_GENERALE")).SetAttribute("UM", "mm");
                    } // fine sezioni generiche
                    // fine Dimensioni trave
                    //------------------------------------------------------------------------------- 
                    #endregion

                    // Dimensioni trave - Archivio sezioni
                    #region Sezioni Beam
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    stampa_valida = false;
                    string tipo_sezione2 = "";
                    int versione_crit_legno = 0;
                    // The title must start with "Sezioni Beam", and its first cell must be exactly
                    // that text (checked below). The rest of the title is kept in tipo_sezione2
                    // until the rows overwrite it.
                    if (i.Trim().StartsWith("Sezioni Beam"))
                    {
                        string[] fileds = i.Split(';');
                        tipo_sezione2 = i.Replace("Sezioni Beam", "").Replace(";", "").Trim().ToLower();
                        i = sr.ReadLine().Trim();
                        tipo_sezione2 = tipo_sezione2.Replace(";", "");
                        if (i == "") { i = sr.ReadLine().Trim(); }
                        // Two header layouts are recognised. One containing "Criterio  Progetto"
                        // (with two spaces) sets versione 0; one containing "Criteri " sets
                        // versione 1. If both texts appear, the second test wins.
                        if (i.ToLower().Contains("descrizione") && i.Contains("Criterio  Progetto"))
                        {
                            stampa_valida = true;
                            versione_crit_legno = 0;
                        }
                        if (i.ToLower().Contains("descrizione") && i.Contains("Criteri "))
                        {
                            stampa_valida = true;
                            versione_crit_legno = 1;
                        }
                        if (fileds[0].Trim() != "Sezioni Beam")
                        {
                            stampa_valida = false;
                        }
                    }


                    if (stampa_valida)
                    {
                        string[] fields = i.Split(';');
                        xdd = root.SelectSingleNode("ARCHIVIO_SEZIONI");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("ARCHIVIO_SEZIONI");
                            root.AppendChild(xdd);
                        }
                        ((XmlElement)xdd).SetAttribute("versione_sez", versione_crit_legno.ToString());

                        //cerco la stampa precednete per archivio sezioni Beam
                        //-----------------------------------------------------------
                        xdd = root.SelectSingleNode("ARCHIVIO_SEZIONI_GENERALE");
                        // Beam rows are matched against ARCHIVIO_SEZIONI_GENERALE. Without that
                        // archive, continue restarts the outer loop on the current header line, no
                        // rows are read here, and the table's lines are then read as ordinary
                        // lines.
                        if (xdd == null)
                        {
                            continue;
                        }

                        // imposto i dati di default per le colonne presenti nella tabella
                        //-----------------------------------------------------------
                        //l'archivio sezioni restituisce la stampa dell'archivio sezioni di BEAM
                        //2013-11-28 gestione 2 versioni per le sezioni in legno con angoli arrotondati
                        isSost = true;
                        int i_criterio = -1;
                        // y is the material column: 3 unless a header cell reads "materiale".
                        // i_criterio is the "criteri legno" column, or -1 if there is none. The
                        // scan stops at the criterion column, so a "materiale" heading after it is
                        // not seen.
                        y = 3;  //default 
                        //indico l'indice dell'elemento in cui collocare il materiale
                        for (z = 0; z < fields.Length; z++)
                        {
                            if (fields[z].Trim().ToLower() == "materiale") { y = z; }
                            if (fields[z].Trim().ToLower() == "criteri legno") { i_criterio = z; break; }
                        }

                        while (isSost)
                        {
                            i = sr.ReadLine();
                            if (i == null) break;
                            string[] words2 = i.Split(';');
                            // The table ends at a row with fewer than 13 cells or a first cell
                            // that is not a number.
                            if (words2.Length < 13 || !clFunctionsGen.string_is_number(words2[0].Trim()) || words2[0].Trim() == "") { break; }

                            // estraggo dati principali sezione e ricerco corrispondente elemento se esiste in archivio sez generale
                            string[] tx = words2[2].Split(')');

                            // nuovo archivio rettangolare gestione utente
                            sost = tx[0].Trim();

                            // 2022-05-15 gestione parentesi dentro la descrizioni
                            if (tx.Length >= 2)
                            {
                                // The third cell has the form "number) description". Splitting on
                                // ')' and rejoining the pieces after the first keeps brackets
                                // inside the description: "12) 30x40 (a) b" gives sost "12" and
                                // tipo_sezione2 "30x40 (a) b". A cell without ')' skips the row.
                                tipo_sezione2 = tx[1].Trim();
                                for (idx2 = 2; idx2 < tx.Length; idx2++)
                                {
                                    tipo_sezione2 += ")" + tx[idx2];
                                }

                            }
                            else
                            {
                                continue;
                            }

                            // Both the number and the description must match a general archive
                            // entry; otherwise the row adds nothing.
                            XmlNode xsez = root.SelectSingleNode("ARCHIVIO_SEZIONI_GENERALE").SelectSingleNode("sezione[@numero='" + sost + "' and @descrizione='" + tipo_sezione2 + "']");

                            if (xsez == null) { continue; }

                            // attributi della sezione nell'archivio sezioni generale
                            xdd = xdoc.CreateElement("sezione");
                            root.SelectSingleNode("ARCHIVIO_SEZIONI").AppendChild(xdd);
                            if (xsez != null)
                            {
                                // The new entry starts as a copy of every attribute of the general
                                // entry, such as tipo, UM and, for rectangles, b and h.
                                // descrizione is renamed descrizione_sez so it does not clash with
                                // the Beam description written below, and numero is then
                                // overwritten with the Beam row's number.
                                foreach (XmlAttribute xa in xsez.Attributes)
                                {
                                    sost = xa.Name;
                                    if (xa.Name == "descrizione") { sost = "descrizione_sez"; }
                                    ((XmlElement)xdd).SetAttribute(sost, xa.Value);
                                }
                                // aggiungo mat e criterio
                                string[] tx2 = words2[y].Split(')');
                                // A material cell "3) C24" gives mat "C24" and mat_num "3". A cell
                                // without ')' adds neither attribute.
                                if (tx2.Length > 1)
                                {
                                    sost = tx2[1].Trim();
                                    ((XmlElement)xdd).SetAttribute("mat", sost);
                                    ((XmlElement)xdd).SetAttribute("mat_num", tx2[0].Trim());
                                }
                                ((XmlElement)xdd).SetAttribute("numero", words2[0].Trim());
                                ((XmlElement)xdd).SetAttribute("descrizione", words2[1].Trim());

                                // gestione criterio da v12.7.5.3
                                string classe_servizio = "";
                                // Criterion attributes are written only when the header has a
                                // "criteri legno" column. A numbered criterion sets
                                // tipo_sezione="legno" and copies classe_servizio from the
                                // CRITERI_LEGNO entry with that number, or "" if there is none. An
                                // unnumbered cell writes empty crit, crit_num and tipo_sezione.
                                if (i_criterio >= 0)
                                {
                                    tx2 = words2[i_criterio].Split(')');
                                    if (tx2.Length > 1)
                                    {
                                        sost = tx2[1].Trim();
                                        ((XmlElement)xdd).SetAttribute("crit", sost);
                                        ((XmlElement)xdd).SetAttribute("crit_num", tx2[0].Trim());
                                        ((XmlElement)xdd).SetAttribute("tipo_sezione", "legno");
                                        {
                                            XmlNode xcrit = root.SelectSingleNode("CRITERI_LEGNO/criterio[@numero='" + tx2[0].Trim() + "']");
                                            if (xcrit != null && xcrit.Attributes.GetNamedItem("classe_servizio") != null)
                                            {
                                                classe_servizio = xcrit.Attributes.GetNamedItem("classe_servizio").Value;
                                            }
                                        }
                                        ((XmlElement)xdd).SetAttribute("classe_servizio", classe_servizio);
                                    }
                                    else
                                    {
                                        ((XmlElement)xdd).SetAttribute("crit", "");
                                        ((XmlElement)xdd).SetAttribute("crit_num", "");
                                        ((XmlElement)xdd).SetAttribute("tipo_sezione", "");
                                    }
                                }
                            }
                        } // ciclo di lettura dell'archivio sezioni
                        //----------------------------------
                    } // fine archivio sezioni
                    // fine stampa archivio sezioni
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Fili fissi
                    // Fili fissi
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    stampa_valida = false;
                    // Grid lines: the title starts with "Fili", and the column header, with spaces
                    // removed, starts with "N;x[".
                    if (i.Trim().StartsWith("Fili"))
                    {
                        i = sr.ReadLine().Trim();
                        if (i == null) { break; }
                        if (i == "") { i = sr.ReadLine().Trim(); }
                        if (i == null) { break; }
                        if (i.Replace(" ", "").StartsWith("N;x["))
                        {
                            stampa_valida = true;
                        }
                    }

                    if (stampa_valida)
                    {
                        string[] fields = i.Split(';');
                        xdd = root.SelectSingleNode("FILI_FISSI");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("FILI_FISSI");
                            root.AppendChild(xdd);
                        }
                        UM_dx = 1000;
                        idx = 0;
                        m = "";
                        try
                        {
                            // The unit is the second header cell without brackets or x; "x [m]"
                            // gives "m". UM_orig and UM both record it, because the coordinates
                            // are stored as read, without conversion.
                            m = fields[1].Replace("[", "").Replace("]", "").Replace("x", "").Trim();
                        }
                        catch { MessageBox.Show("Impossibile leggere l'unita di misura dei fili fissi"); }
                        ((XmlElement)xdd).SetAttribute("UM_orig", m);
                        ((XmlElement)xdd).SetAttribute("UM", m);
                        // ciclo di lettura della tabella
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        while (isSost)
                        {
                            i = sr.ReadLine();
                            if (i == null) break;
                            words = i.Split(';');
                            // The table ends at a row with fewer than 3 cells or a first cell that
                            // is not a number.
                            if (words.Length < 3 || !clFunctionsGen.string_is_number(words[0].Trim())) { break; }
                            if (words[0].Trim() != "")
                            {
                                try
                                {
                                    xdd = xdoc.CreateElement("filofisso");
                                    root.SelectSingleNode("FILI_FISSI").AppendChild(xdd);

                                    ((XmlElement)xdd).SetAttribute("numero", words[idx].Trim());
                                    ((XmlElement)xdd).SetAttribute("X", words[idx + 1].Trim());
                                    ((XmlElement)xdd).SetAttribute("Y", words[idx + 2].Trim());
                                    // Each grid line is also added to the local Struttura model as
                                    // a clFilo with numero, x and y in the file's unit.
                                    clFilo fi = new clFilo();
                                    UM_dx = 1;
                                    fi.numero = clFunctionsGen.func_converti_string_to_int(words[idx].Trim());
                                    fi.x = UM_dx * clFunctionsGen.func_converti_string_to_db(words[idx + 1].Trim());
                                    fi.y = UM_dx * clFunctionsGen.func_converti_string_to_db(words[idx + 2].Trim());
                                    Struttura.Fili.Add(fi);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("impossibile leggere la tabella dei fili fissi \n" + ex.Message);
                                }
                            }
                        } // ciclo di lettura della tabella
                        //----------------------------------
                    } // fine tabella
                    // lettura struttura 3D
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Piani
                    // Piani 
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    stampa_valida = false;
                    // Floors: the title starts with "Piani", and the column header, with spaces
                    // removed, starts with "N;z[".
                    if (i.Trim().StartsWith("Piani"))
                    {
                        i = sr.ReadLine().Trim();
                        if (i == null) { break; }
                        if (i == "") { i = sr.ReadLine().Trim(); }
                        if (i == null) { break; }
                        if (i.Replace(" ", "").StartsWith("N;z["))
                        {
                            stampa_valida = true;
                        }
                    }

                    if (stampa_valida)
                    {
                        string[] fields = i.Split(';');
                        xdd = root.SelectSingleNode("PIANI");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("PIANI");
                            root.AppendChild(xdd);
                        }
                        UM_dx = 1000;
                        idx = 0;
                        m = "";
                        try
                        {
                            // The unit comes from the second header cell without brackets or z.
                            // The z values are stored as read, and UM_orig and UM record that unit
                            // for the node pass, which copies z into each node's Z.
                            m = fields[1].Replace("[", "").Replace("]", "").Replace("z", "").Trim();
                            string pp = m.ToLower();
                            if (pp == "mm") { UM_dx = 1; }
                            if (pp == "cm") { UM_dx = 10; }
                        }
                        catch { MessageBox.Show("Impossibile leggere l'unita di misura dei piani"); }
                        ((XmlElement)xdd).SetAttribute("UM_orig", m);
                        ((XmlElement)xdd).SetAttribute("UM", m);
                        // ciclo di lettura della tabella
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        while (isSost)
                        {
                            i = sr.ReadLine();
                            if (i == null) break;
                            words = i.Split(';');
                            if (words.Length < 3 || !clFunctionsGen.string_is_number(words[0].Trim())) { break; }
                            if (words[0].Trim() != "")
                            {
                                try
                                {
                                    // Each floor row gives numero, z, esteso and rigido from its
                                    // first four cells.
                                    xdd = xdoc.CreateElement("piano");
                                    root.SelectSingleNode("PIANI").AppendChild(xdd);

                                    ((XmlElement)xdd).SetAttribute("numero", words[idx].Trim());
                                    ((XmlElement)xdd).SetAttribute("z", words[idx + 1].Trim());
                                    ((XmlElement)xdd).SetAttribute("esteso", words[idx + 2].Trim());
                                    ((XmlElement)xdd).SetAttribute("rigido", words[idx + 3].Trim());
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("impossibile leggere la tabella dei piani \n" + ex.Message);
                                }
                            }
                        } // ciclo di lettura della tabella
                        //----------------------------------
                    } // fine tabella Piani
                    // fine Piani
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Nodi
                    // Nodi 
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    stampa_valida = false;
                    // Nodes: the line must read exactly "Nodi" once semicolons are removed, and
                    // the column header must start with "Piano;N;".
                    if (i.Replace(";", "").Trim() == "Nodi")
                    {
                        i = sr.ReadLine().Trim();
                        if (i == null) { break; }
                        if (i == "") { i = sr.ReadLine().Trim(); }
                        if (i == null) { break; }
                        if (i.Replace(" ", "").StartsWith("Piano;N;"))
                        {
                            stampa_valida = true;
                        }
                    }

                    if (stampa_valida)
                    {
                        string[] fields = i.Split(';');
                        xdd = root.SelectSingleNode("NODI3D");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("NODI3D");
                            root.AppendChild(xdd);
                        }
                        idx = 0;
                        m = "";
                        try
                        {
                            // Unit parse: "z [m]" becomes "z |m", then "|m" after z is dropped,
                            // and splitting on '|' gives "m". A header without '[' leaves a single
                            // piece, kk[1] throws, and m stays "" after the message.
                            sost = fields[2].Replace("[", "|").Replace("]", "").Replace("z", "").Trim();
                            string[] kk = sost.Split('|');
                            m = kk[1].Trim();
                        }
                        catch { MessageBox.Show("Impossibile leggere l'unita di misura dei nodi"); }
                        ((XmlElement)xdd).SetAttribute("UM_orig", m);

                        // ciclo di lettura della tabella
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        // The factor converts dz to mm: 1000 for m, 10 for cm, 1 for mm. Any other
                        // unit gives 0, which stores every dz as 0.
                        UM_dz = 0;
                        if (m == "m") UM_dz = 1000;
                        if (m == "cm") UM_dz = 10;
                        if (m == "mm") UM_dz = 1;

                        while (isSost)
                        {
                            i = sr.ReadLine();
                            if (i == null) break;
                            words = i.Split(';');
                            if (words.Length < 3 || !clFunctionsGen.string_is_number(words[0].Trim())) { break; }
                            if (words[0].Trim() != "")
                            {
                                try
                                {
                                    xdd = xdoc.CreateElement("nodo");
                                    root.SelectSingleNode("NODI3D").AppendChild(xdd);
                                    // Nodes are numbered 1, 2, 3… by their position in NODI3D
                                    // after the append, not by the file's N column. Member ends
                                    // created later take the lowest free number.
                                    x = root.SelectSingleNode("NODI3D").SelectNodes("nodo").Count;
                                    ((XmlElement)xdd).SetAttribute("numero", x.ToString());
                                    ((XmlElement)xdd).SetAttribute("piano", words[idx].Trim());
                                    ((XmlElement)xdd).SetAttribute("filo", words[idx + 1].Trim());

                                    // vincolo is the piece after the first ')' in the fourth cell;
                                    // "2) fixed" gives "fixed". A cell without ')' gives "".
                                    sost = "";
                                    if ((words[idx + 3]).Contains(')'))
                                    {
                                        sost = words[idx + 3].Split(')')[1].Trim();
                                    }
                                    ((XmlElement)xdd).SetAttribute("vincolo", sost);
                                    // dz is the third cell times UM_dz, so 0.15 read in m is
                                    // stored as 150.
                                    dfit = clFunctionsGen.func_converti_string_to_db(words[idx + 2].Trim());
                                    dfit = dfit * UM_dz;
                                    ((XmlElement)xdd).SetAttribute("dz", dfit.ToString());
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("impossibile leggere la tabella dei nodi \n" + ex.Message);
                                }
                            }
                            else
                            {
                                sost = "";
                            }
                        } // ciclo di lettura della tabella
                        ((XmlElement)root.SelectSingleNode("NODI3D")).SetAttribute("UM", "mm");
                        //----------------------------------
                    } // fine nodi
                    // fine Nodi
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Pilastri
                    // Pilastri 
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    stampa_valida = false;
                    int gestione_piano_esteso = 0;
                    // Columns: the line must read exactly "Pilastri" once semicolons are removed.
                    if (i.Replace(";", "").Trim() == "Pilastri")
                    {
                        i = sr.ReadLine().Trim();
                        if (i == null) { break; }
                        if (i == "") { i = sr.ReadLine().Trim(); }
                        if (i == null) { break; }
                        sost = i.Replace(" ", "");
                        // Two column layouts are accepted: "Piano;FiloIni;…" and
                        // "Piano;N;FiloIni;…". The second has one extra column, so
                        // gestione_piano_esteso = 1 shifts every later cell read by one position,
                        // from the grid-line cell through the restraints.
                        if (sost.StartsWith("Piano;FiloIni;"))
                        {
                            stampa_valida = true;
                        }
                        if (sost.StartsWith("Piano;N;FiloIni;"))
                        {
                            stampa_valida = true; gestione_piano_esteso = 1;
                        }
                    }

                    if (stampa_valida)
                    {
                        string[] fields = i.Split(';');
                        xdd = root.SelectSingleNode("ASTE");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("ASTE");
                            root.AppendChild(xdd);
                        }
                        um_app = 1;
                        idx = 0;
                        m = "";
                        try
                        {
                            // The offset unit is taken from the Δxi header cell; "Δxi [cm]" gives
                            // "cm" and um_app 10, "m" gives 1000, and anything else gives 1.
                            sost = fields[5 + gestione_piano_esteso].Replace("[", "|").Replace("]", "").Replace("Δxi", "")
                              .Trim();
                            string[] kk = sost.Split('|');
                            m = kk[1].Trim();
                            if (m == "m") { um_app = 1000; }
                            if (m == "cm") { um_app = 10; }
                        }
                        catch { MessageBox.Show("Impossibile leggere l'unita di misura dei nodi"); }
                        ((XmlElement)xdd).SetAttribute("UM_orig", m);
                        // From here on m is "mm". It is written as the archive's UM and as each
                        // column's UM, because the offsets are converted below.
                        m = "mm";
                        ((XmlElement)xdd).SetAttribute("UM", m);

                        // ciclo di lettura della tabella
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        while (isSost)
                        {
                            i = sr.ReadLine();
                            if (i == null) break;
                            words = i.Split(';');
                            if (words.Length < 3 || !clFunctionsGen.string_is_number(words[0].Trim())) { break; }
                            if (words[0].Trim() != "")
                            {
                                try
                                {
                                    clTrave trave = new clTrave();
                                    xdd = xdoc.CreateElement("asta");
                                    root.SelectSingleNode("ASTE").AppendChild(xdd);
                                    ((XmlElement)xdd).SetAttribute("tipo", "pilastro");
                                    trave.tipo = 1;
                                    trave.piano = clFunctionsGen.func_converti_string_to_int(words[idx].Trim());
                                    ((XmlElement)xdd).SetAttribute("piano", trave.piano.ToString());
                                    // asta_numero counts every asta element, beams and columns
                                    // together, so both tables share one running number. The
                                    // numero attribute set here is replaced below by the column's
                                    // grid-line number.
                                    x = root.SelectSingleNode("ASTE").SelectNodes("asta").Count;
                                    ((XmlElement)xdd).SetAttribute("asta_numero", x.ToString());
                                    trave.numero = x;
                                    trave.CDS_asta3D_num = x.ToString();
                                    ((XmlElement)xdd).SetAttribute("numero", x.ToString());

                                    // A column stands on one grid line, so filo_in and filo_fin
                                    // both take the grid-line cell. Its two ends differ only by
                                    // floor: piano at the start and piano_fin, the next cell, at
                                    // the end.
                                    trave.filo_in.numero = clFunctionsGen.func_converti_string_to_int(words[idx + 1 + gestione_piano_esteso].Trim());
                                    trave.filo_fin.numero = clFunctionsGen.func_converti_string_to_int(words[idx + 1 + gestione_piano_esteso].Trim());

                                    trave.CDS_asta2D_num = trave.filo_in.numero.ToString();

                                    //2015-10-06 rivista gestione trave inclinata 
                                    sost = words[idx + 2 + gestione_piano_esteso].Trim();
                                    ((XmlElement)xdd).SetAttribute("filo_in", (words[idx + 1 + gestione_piano_esteso].Trim()));
                                    ((XmlElement)xdd).SetAttribute("filo_fin", (words[idx + 1 + gestione_piano_esteso].Trim()));
                                    ((XmlElement)xdd).SetAttribute("piano_fin", sost);

                                    ((XmlElement)xdd).SetAttribute("numero", (words[idx + 1 + gestione_piano_esteso].Trim()));
                                    trave.nodo3D_in.numero = 0;

                                    // The start node is the NODI3D node with this floor and grid
                                    // line, or else a new one. A new node takes the lowest unused
                                    // number: with nodes 1, 2 and 4 the scan of 1 to 3 finds 3
                                    // free; with 1, 2 and 3 none is free and it gets 4. It has dz
                                    // 0 and gets coordinates in the final pass.
                                    XmlNode xnf = root.SelectSingleNode("NODI3D/nodo[@piano='" + trave.piano.ToString() + "' and @filo='" + trave.filo_in.numero.ToString() + "']");
                                    if (xnf == null)
                                    {
                                        xnf = xdoc.CreateElement("nodo");

                                        // Creating a node assumes NODI3D already exists. Without
                                        // it this lookup throws, and the row's catch shows the
                                        // column error.
                                        int nodi3n = root.SelectSingleNode("NODI3D").SelectNodes("nodo").Count;
                                        int inodo = 0;
                                        for (int I2 = 0; I2 < nodi3n; I2++)
                                        {
                                            XmlNode xln2 = root.SelectSingleNode("NODI3D/nodo[@numero='" + (I2 + 1).ToString() + "']");
                                            if (xln2 == null)
                                            {
                                                inodo = I2 + 1; break;
                                            }
                                        }
                                        if (inodo == 0)
                                        {
                                            inodo = nodi3n + 1;
                                        }
                                        trave.nodo3D_in.numero = inodo;
                                        ((XmlElement)xnf).SetAttribute("numero", inodo.ToString());
                                        ((XmlElement)xnf).SetAttribute("filo", trave.filo_in.numero.ToString());
                                        ((XmlElement)xnf).SetAttribute("piano", trave.piano.ToString());
                                        ((XmlElement)xnf).SetAttribute("dz", "0");
                                        root.SelectSingleNode("NODI3D").AppendChild(xnf);
                                    }

                                    // Whether the node was found or created, its numero is read
                                    // back into the column object and written as Nodo_in.
                                    if (xnf.Attributes.GetNamedItem("numero") != null)
                                    {
                                        trave.nodo3D_in.numero = clFunctionsGen.func_converti_string_to_int(xnf.Attributes.GetNamedItem("numero").Value);
                                    }
                                    //stabilisco anche il nodo finale della trave

                                    trave.nodo3D_fin.numero = 0;
                                    // The end node uses the same search on piano_fin. When
                                    // created, it also takes filo_in as its grid line, which for a
                                    // column is the same as filo_fin.
                                    xnf = root.SelectSingleNode("NODI3D/nodo[@piano='" + sost + "' and @filo='" + trave.filo_fin.numero.ToString() + "']");
                                    if (xnf == null)
                                    {
                                        xnf = xdoc.CreateElement("nodo");

                                        int nodi3n = root.SelectSingleNode("NODI3D").SelectNodes("nodo").Count;
                                        int inodo = 0;
                                        for (int I2 = 0; I2 < nodi3n; I2++)
                                        {
                                            XmlNode xln2 = root.SelectSingleNode("NODI3D/nodo[@numero='" + (I2 + 1).ToString() + "']");
                                            if (xln2 == null)
                                            {
                                                inodo = I2 + 1; break;
                                            }
                                        }
                                        if (inodo == 0)
                                        {
                                            inodo = nodi3n + 1;
                                        }
                                        trave.nodo3D_fin.numero = inodo;
                                        ((XmlElement)xnf).SetAttribute("numero", inodo.ToString());
                                        ((XmlElement)xnf).SetAttribute("filo", trave.filo_in.numero.ToString());
                                        ((XmlElement)xnf).SetAttribute("piano", sost);
                                        ((XmlElement)xnf).SetAttribute("dz", "0");
                                        root.SelectSingleNode("NODI3D").AppendChild(xnf);
                                    }

                                    if (xnf.Attributes.GetNamedItem("numero") != null)
                                    {
                                        trave.nodo3D_fin.numero = clFunctionsGen.func_converti_string_to_int(xnf.Attributes.GetNamedItem("numero").Value);
                                    }

                                    ((XmlElement)xdd).SetAttribute("Nodo_in", trave.nodo3D_in.numero.ToString());
                                    ((XmlElement)xdd).SetAttribute("Nodo_fin", trave.nodo3D_fin.numero.ToString());

                                    // A section cell "5) 30x30" gives sezione "5" and
                                    // sezione_descr "30x30". With only a number, the description
                                    // is looked up under SEZIONI/sezione and left unset if nothing
                                    // is found.
                                    sost = words[idx + 4 + gestione_piano_esteso].Trim();
                                    string[] kk = sost.Split(')');
                                    ((XmlElement)xdd).SetAttribute("sezione", kk[0].Trim());
                                    if (kk.Length > 1)
                                    {
                                        ((XmlElement)xdd).SetAttribute("sezione_descr", kk[1].Trim());
                                    }
                                    else
                                    {
                                        xnf = root.SelectSingleNode("SEZIONI/sezione[@numero='" + kk[0].Trim() + "']");
                                        if (xnf != null && xnf.Attributes.GetNamedItem("descrizione") != null)
                                        {
                                            ((XmlElement)xdd).SetAttribute("sezione_descr", xnf.Attributes.GetNamedItem("descrizione").Value);
                                        }
                                    }

                                    // An empty rotation cell is stored as 0.
                                    sost = "0";
                                    if (words[3 + gestione_piano_esteso].Trim() != "") { sost = words[3 + gestione_piano_esteso].Trim(); }
                                    ((XmlElement)xdd).SetAttribute("Rot", clFunctionsGen.func_converti_string_to_db(sost).ToString());
                                    ((XmlElement)xdd).SetAttribute("UM", m);

                                    // The two offsets are scaled to mm by um_app; with cm, a cell
                                    // of 5 gives 50. The L0x values that follow are stored as
                                    // numbers without unit conversion.
                                    UM_dz = clFunctionsGen.func_converti_string_to_db(words[5 + gestione_piano_esteso].Trim());
                                    ((XmlElement)xdd).SetAttribute("dxi", (um_app * UM_dz).ToString());
                                    UM_dz = clFunctionsGen.func_converti_string_to_db(words[6 + gestione_piano_esteso].Trim());
                                    ((XmlElement)xdd).SetAttribute("dyi", (um_app * UM_dz).ToString());

                                    ((XmlElement)xdd).SetAttribute("L0x_L1", clFunctionsGen.func_converti_string_to_db(words[7 + gestione_piano_esteso].Trim()).ToString());
                                    ((XmlElement)xdd).SetAttribute("L0x_L2", clFunctionsGen.func_converti_string_to_db(words[8 + gestione_piano_esteso].Trim()).ToString());
                                    // A restraint cell "1) hinge" gives vin_ini_num "1" and
                                    // vin_ini "hinge". Without ')' the whole cell is the number
                                    // and the text is empty.
                                    sost = words[9 + gestione_piano_esteso].Trim();
                                    kk = sost.Split(')');
                                    sost = "";
                                    if (kk.Length > 1) { sost = kk[1].Trim(); }
                                    ((XmlElement)xdd).SetAttribute("vin_ini_num", kk[0].Trim());
                                    ((XmlElement)xdd).SetAttribute("vin_ini", sost);
                                    sost = words[10 + gestione_piano_esteso].Trim();
                                    kk = sost.Split(')');
                                    sost = "";
                                    if (kk.Length > 1) { sost = kk[1].Trim(); }
                                    ((XmlElement)xdd).SetAttribute("vin_fin_num", kk[0].Trim());
                                    ((XmlElement)xdd).SetAttribute("vin_fin", sost);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("impossibile leggere la tabella dei pilastri \n" + ex.Message);
                                }
                            }
                        } // ciclo di lettura della tabella
                        //----------------------------------
                    } // fine pilastri
                    // fine Pilastri
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Travi
                    // Travi 
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    stampa_valida = false;
                    // Beams: the line must read exactly "Travi" once semicolons are removed, and
                    // the column header, without spaces, must start with "Piano;N;Filo".
                    if (i.Replace(";", "").Trim() == "Travi")
                    {
                        i = sr.ReadLine().Trim();
                        if (i == null) { break; }
                        if (i == "") { i = sr.ReadLine().Trim(); }
                        if (i == null) { break; }
                        if (i.Replace(" ", "").StartsWith("Piano;N;Filo"))
                        {
                            stampa_valida = true;
                        }
                    }
                    if (stampa_valida)
                    {
                        string[] fields = i.Split(';');
                        xdd = root.SelectSingleNode("ASTE");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("ASTE");
                            root.AppendChild(xdd);
                        }
                        idx = 0;
                        UM_dx = 1;
                        m = "";
                        try
                        {
                            // The offset unit comes from the eighth header cell; for example "Δxi
                            // [cm]" gives factor 10 and "m" gives 1000.
                            sost = fields[7].Replace("[", "|").Replace("]", "").Replace("Δxi", "")
                              .Trim();
                            string[] kk = sost.Split('|');
                            m = kk[1].Trim();
                            if (m == "cm") { UM_dx = 10; }
                            if (m == "m") { UM_dx = 1000; }
                        }
                        catch { MessageBox.Show("Impossibile leggere l'unita di misura dei nodi"); }
                        ((XmlElement)xdd).SetAttribute("UM_orig", m);
                        m = "mm";
                        ((XmlElement)xdd).SetAttribute("UM", m);

                        // ciclo di lettura della tabella
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        while (isSost)
                        {
                            i = sr.ReadLine();
                            if (i == null) break;
                            words = i.Split(';');
                            if (words.Length < 3 || !clFunctionsGen.string_is_number(words[0].Trim())) { break; }
                            if (words[0].Trim() != "")
                            {
                                try
                                {
                                    clTrave trave = new clTrave();
                                    xdd = xdoc.CreateElement("asta");
                                    root.SelectSingleNode("ASTE").AppendChild(xdd);
                                    ((XmlElement)xdd).SetAttribute("tipo", "trave");

                                    trave.piano = clFunctionsGen.func_converti_string_to_int(words[idx].Trim());
                                    ((XmlElement)xdd).SetAttribute("piano", trave.piano.ToString());
                                    // asta_numero continues the running count shared with columns.
                                    // numero here is the beam number from the second cell.
                                    x = root.SelectSingleNode("ASTE").SelectNodes("asta").Count;
                                    ((XmlElement)xdd).SetAttribute("asta_numero", x.ToString());
                                    ((XmlElement)xdd).SetAttribute("numero", words[idx + 1].Trim());
                                    trave.filo_in.numero = clFunctionsGen.func_converti_string_to_int(words[idx + 2].Trim());
                                    trave.filo_fin.numero = clFunctionsGen.func_converti_string_to_int(words[idx + 3].Trim());
                                    ((XmlElement)xdd).SetAttribute("filo_in", trave.filo_in.numero.ToString());
                                    ((XmlElement)xdd).SetAttribute("filo_fin", trave.filo_fin.numero.ToString());
                                    // piano_fin, the fifth cell, lets a beam end on another floor.
                                    // The end node is searched on that floor.
                                    string piano_fin = words[idx + 4].Trim();
                                    ((XmlElement)xdd).SetAttribute("piano_fin", piano_fin);

                                    // Beam offsets are converted to mm with the factor read from
                                    // the header.

                                    // inlcinazione elemento
                                    sost = "0";
                                    if (words[3].Trim() != "") { sost = words[idx + 5].Trim(); }
                                    ((XmlElement)xdd).SetAttribute("Rot", clFunctionsGen.func_converti_string_to_db(sost).ToString());

                                    trave.nodo3D_in.numero = 0;
                                    // The start node follows the same rule as for columns, except
                                    // that the new node is appended before the free number is
                                    // searched. The count then includes it, but it has no numero
                                    // yet, so the result is the same: nodes 1, 2 and 3 plus the
                                    // new one give count 4 and number 4.
                                    XmlNode xnf = root.SelectSingleNode("NODI3D/nodo[@piano='" + trave.piano.ToString() + "' and @filo='" + trave.filo_in.numero.ToString() + "']");
                                    if (xnf == null)
                                    {
                                        xnf = xdoc.CreateElement("nodo");

                                        root.SelectSingleNode("NODI3D").AppendChild(xnf);

                                        int nodi3n = root.SelectSingleNode("NODI3D").SelectNodes("nodo").Count;
                                        int inodo = 0;
                                        for (int I2 = 0; I2 < nodi3n; I2++)
                                        {
                                            XmlNode xln2 = root.SelectSingleNode("NODI3D/nodo[@numero='" + (I2 + 1).ToString() + "']");
                                            if (xln2 == null)
                                            {
                                                inodo = I2 + 1; break;
                                            }
                                        }
                                        if (inodo == 0)
                                        {
                                            inodo = nodi3n + 1;
                                        }
                                        trave.nodo3D_in.numero = inodo;
                                        ((XmlElement)xnf).SetAttribute("numero", inodo.ToString());
                                        ((XmlElement)xnf).SetAttribute("filo", trave.filo_in.numero.ToString());
                                        ((XmlElement)xnf).SetAttribute("piano", trave.piano.ToString());
                                        ((XmlElement)xnf).SetAttribute("vincolo", "");
                                        ((XmlElement)xnf).SetAttribute("dz", "0");
                                    }

                                    if (xnf.Attributes.GetNamedItem("numero") != null)
                                    {
                                        trave.nodo3D_in.numero = clFunctionsGen.func_converti_string_to_int(xnf.Attributes.GetNamedItem("numero").Value);
                                    }
                                    //stabilisco anche il nodo finale della trave

                                    trave.nodo3D_fin.numero = 0;
                                    // The end node is looked up on piano_fin and filo_fin. When
                                    // created, it gets only numero, filo and piano; the final pass
                                    // adds X, Y, Z and an empty vincolo.
                                    xnf = root.SelectSingleNode("NODI3D/nodo[@piano='" + piano_fin + "' and @filo='" + trave.filo_fin.numero.ToString() + "']");
                                    if (xnf == null)
                                    {
                                        xnf = xdoc.CreateElement("nodo");

                                        root.SelectSingleNode("NODI3D").AppendChild(xnf);

                                        int nodi3n = root.SelectSingleNode("NODI3D").SelectNodes("nodo").Count;
                                        int inodo = 0;
                                        for (int I2 = 0; I2 < nodi3n; I2++)
                                        {
                                            XmlNode xln2 = root.SelectSingleNode("NODI3D/nodo[@numero='" + (I2 + 1).ToString() + "']");
                                            if (xln2 == null)
                                            {
                                                inodo = I2 + 1; break;
                                            }
                                        }
                                        if (inodo == 0)
                                        {
                                            inodo = nodi3n + 1;
                                        }
                                        trave.nodo3D_fin.numero = inodo;
                                        ((XmlElement)xnf).SetAttribute("numero", inodo.ToString());
                                        ((XmlElement)xnf).SetAttribute("filo", trave.filo_fin.numero.ToString());
                                        ((XmlElement)xnf).SetAttribute("piano", piano_fin);
                                    }

                                    if (xnf.Attributes.GetNamedItem("numero") != null)
                                    {
                                        trave.nodo3D_fin.numero = clFunctionsGen.func_converti_string_to_int(xnf.Attributes.GetNamedItem("numero").Value);
                                    }

                                    ((XmlElement)xdd).SetAttribute("Nodo_in", trave.nodo3D_in.numero.ToString());
                                    ((XmlElement)xdd).SetAttribute("Nodo_fin", trave.nodo3D_fin.numero.ToString());

                                    // The section cell is read as for columns: number before ')',
                                    // description after it, or a lookup under SEZIONI when there
                                    // is no description.
                                    sost = words[idx + 6].Trim();
                                    string[] kk = sost.Split(')');
                                    ((XmlElement)xdd).SetAttribute("sezione", kk[0].Trim());
                                    if (kk.Length > 1)
                                    {
                                        ((XmlElement)xdd).SetAttribute("sezione_descr", kk[1].Trim());
                                    }
                                    else
                                    {
                                        xnf = root.SelectSingleNode("SEZIONI/sezione[@numero='" + kk[0].Trim() + "']");
                                        if (xnf != null && xnf.Attributes.GetNamedItem("descrizione") != null)
                                        {
                                            ((XmlElement)xdd).SetAttribute("sezione_descr", xnf.Attributes.GetNamedItem("descrizione").Value);
                                        }
                                    }


                                    // With a header unit of cm, a cell value of 5 is stored as 50.
                                    // The six cells give the start and end offsets along x, y and
                                    // z.
                                    UM_dz = UM_dx * clFunctionsGen.func_converti_string_to_db(words[idx + 7].Trim());
                                    ((XmlElement)xdd).SetAttribute("dxi", UM_dz.ToString());
                                    UM_dz = UM_dx * clFunctionsGen.func_converti_string_to_db(words[idx + 8].Trim());
                                    ((XmlElement)xdd).SetAttribute("dyi", UM_dz.ToString());
                                    UM_dz = UM_dx * clFunctionsGen.func_converti_string_to_db(words[idx + 9].Trim());
                                    ((XmlElement)xdd).SetAttribute("dzi", UM_dz.ToString());
                                    UM_dz = UM_dx * clFunctionsGen.func_converti_string_to_db(words[idx + 10].Trim());
                                    ((XmlElement)xdd).SetAttribute("dxf", UM_dz.ToString());
                                    UM_dz = UM_dx * clFunctionsGen.func_converti_string_to_db(words[idx + 11].Trim());
                                    ((XmlElement)xdd).SetAttribute("dyf", UM_dz.ToString());
                                    UM_dz = UM_dx * clFunctionsGen.func_converti_string_to_db(words[idx + 12].Trim());
                                    ((XmlElement)xdd).SetAttribute("dzf", UM_dz.ToString());

                                    // The restraint cells follow the offsets.
                                    sost = words[idx + 13].Trim();
                                    kk = sost.Split(')');
                                    sost = "";
                                    if (kk.Length > 1) { sost = kk[1].Trim(); }
                                    ((XmlElement)xdd).SetAttribute("vin_ini_num", kk[0].Trim());
                                    ((XmlElement)xdd).SetAttribute("vin_ini", sost);
                                    sost = words[idx + 14].Trim();
                                    kk = sost.Split(')');
                                    sost = "";
                                    if (kk.Length > 1) { sost = kk[1].Trim(); }
                                    ((XmlElement)xdd).SetAttribute("vin_fin_num", kk[0].Trim());
                                    ((XmlElement)xdd).SetAttribute("vin_fin", sost);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("impossibile leggere la tabella delle travi \n" + ex.Message);
                                }
                            }
                        } // ciclo di lettura della tabella
                        //----------------------------------
                    } // fine Travi
                    // fine Travi
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Famiglie combinazioni
                    // famiglie di combinazione
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    stampa_valida = false;
                    // Combination families: the title must match exactly once semicolons are
                    // removed, and the column header, lower-cased and without spaces, must start
                    // with "n;descrizione".
                    if (i.Replace(";", "").Trim() == "Famiglie combinazioni di carico e verifiche")
                    {
                        i = sr.ReadLine().Trim();
                        if (i == null) { break; }
                        if (i == "") { i = sr.ReadLine().Trim(); }
                        if (i == null) { break; }
                        if (i.ToLower().Replace(" ", "").StartsWith("n;descrizione"))
                        {
                            stampa_valida = true;
                        }
                    }

                    if (stampa_valida)
                    {
                        string[] fields = i.Split(';');
                        xdd = root.SelectSingleNode("FAMIGLIE_COMBINAZIONI");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("FAMIGLIE_COMBINAZIONI");
                            root.AppendChild(xdd);
                        }

                        // ciclo di lettura della tabella
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        while (isSost)
                        {
                            i = sr.ReadLine();
                            // The table ends at end of file, at a line made only of semicolons and
                            // spaces, or at a row with fewer than 8 cells.
                            if (i == null || i.Replace(";", "").Trim() == "") break;
                            words = i.Split(';');
                            if (words.Length < 8) { break; }
                            if (words[0].Trim() != "")
                            {
                                try
                                {
                                    xdd = xdoc.CreateElement("famiglia");
                                    root.SelectSingleNode("FAMIGLIE_COMBINAZIONI").AppendChild(xdd);
                                    ((XmlElement)xdd).SetAttribute("numero", words[idx].Trim());
                                    ((XmlElement)xdd).SetAttribute("descrizione", words[idx + 1].Trim());

                                    //2015-08-01 gestione tipo combinazione e coeff AC-USE
                                    sost = "0";
                                    // SLV is "1" only when the description contains "SLV"
                                    // (case-sensitive) and "sism" in any case.
                                    if (words[idx + 1].Trim().Contains("SLV") && words[idx + 1].ToLower().Contains("sism")) { sost = "1"; }
                                    ((XmlElement)xdd).SetAttribute("SLV", sost);

                                    sost = "0";
                                    // Each flag column is "1" when its raw cell starts with "S" or
                                    // "true"; "Si" gives 1 and "No" gives 0. The cell is not
                                    // trimmed, so a leading space gives 0. The SLU and SLV flags
                                    // decide which combinations are kept below.
                                    if (words[idx + 2].StartsWith("S") || words[idx + 2].StartsWith("true")) { sost = "1"; }
                                    ((XmlElement)xdd).SetAttribute("SLU", sost);

                                    sost = "0";
                                    if (words[idx + 3].StartsWith("S") || words[idx + 3].StartsWith("true")) { sost = "1"; }
                                    ((XmlElement)xdd).SetAttribute("SLE_def", sost);
                                    sost = "0";
                                    if (words[idx + 4].StartsWith("S") || words[idx + 4].StartsWith("true")) { sost = "1"; }
                                    ((XmlElement)xdd).SetAttribute("SLE_fes", sost);
                                    sost = "0";
                                    if (words[idx + 5].StartsWith("S") || words[idx + 5].StartsWith("true")) { sost = "1"; }
                                    ((XmlElement)xdd).SetAttribute("SLE_tens", sost);
                                    sost = "0";
                                    if (words[idx + 6].StartsWith("S") || words[idx + 6].StartsWith("true")) { sost = "1"; }
                                    ((XmlElement)xdd).SetAttribute("Spost_rel", sost);
                                    sost = "0";
                                    if (words[idx + 7].StartsWith("S") || words[idx + 7].StartsWith("true")) { sost = "1"; }
                                    ((XmlElement)xdd).SetAttribute("GR", sost);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("impossibile leggere la tabella delle famiglie di combinazioni \n" + ex.Message);
                                }
                            }
                        } // ciclo di lettura della tabella
                        //----------------------------------
                    } // fine famiglie di combinazioni per aste
                    // fine famiglie di combinazioni per aste
                    //------------------------------------------------------------------------------- 
                    #endregion

                    #region Combinazioni carico
                    // Combinazioni carico
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    stampa_valida = false;
                    // Load combinations: the title must match exactly, and the column header must
                    // contain both "Comb." and "Coefficienti Azioni".
                    if (i.Replace(";", "").Trim() == "Combinazioni di carico")
                    {
                        i = sr.ReadLine().Trim();
                        if (i == null) { break; }
                        if (i == "") { i = sr.ReadLine().Trim(); }
                        if (i == null) { break; }
                        if (i.Contains("Comb.") && i.Contains("Coefficienti Azioni"))
                        {
                            stampa_valida = true;
                        }
                    }

                    if (stampa_valida)
                    {
                        string[] fields = i.Split(';');
                        // A second header line follows and is read into words2. From its third
                        // cell onward it names load actions by sigla, one per coefficient column;
                        // it may also contain a "classe durata" column. values gets words2.Length
                        // − 4 slots, and the duration loop visits the same number of columns.
                        i = sr.ReadLine();
                        string[] words2 = i.Split(';');

                        xdd = root.SelectSingleNode(xCombinazioni_name);
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement(xCombinazioni_name);
                            root.AppendChild(xdd);
                        }
                        values = new double[words2.Length - 4];
                        // ciclo di lettura delle combinazioni
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        string famiglia = "";
                        string tipo_app = "";
                        int i_durata = -1;
                        // i_durata is found in words2 but is used to index the data rows, so the
                        // rows are expected to line up with that second header line.
                        for (z = 0; z < words2.Length; z++)
                        {
                            if (words2[z].ToLower().Trim() == "classe durata") { i_durata = z; }

                        }

                        while (isSost)
                        {
                            i = sr.ReadLine();

                            if (i == null || i.Replace(";", "").Trim() == "") { break; }

                            words = i.Split(';');
                            // The table ends at end of file, at an empty or semicolon-only line,
                            // or at a row with fewer than 3 cells.
                            if (words.Length < 3) { break; }
                            xdd = xdoc.CreateElement("combinazione");

                            try
                            {
                                // numero_orig keeps the file's combination number. numero is the
                                // 1-based position the combination will have in
                                // CombinazioniCarichi if it is kept.
                                famiglia = words[idx].Trim();
                                ((XmlElement)xdd).SetAttribute("famiglia", famiglia);
                                ((XmlElement)xdd).SetAttribute("numero", (CombinazioniCarichi.Count + 1).ToString());
                                ((XmlElement)xdd).SetAttribute("numero_orig", (words[idx + 1].Trim()));

                                // The family decides the type. The SLU flag gives "SLU"; the SLV
                                // flag gives "SLV" and sisma "1", and SLV takes precedence. An
                                // unknown family, or one with neither flag, leaves the type empty.
                                XmlNode xf = xdoc.SelectSingleNode("ROOT").SelectSingleNode("FAMIGLIE_COMBINAZIONI/famiglia[@numero='" + famiglia + "']");
                                string i_sisma = "0";
                                tipo_app = "";
                                if (xf != null)
                                {
                                    if (xf.Attributes.GetNamedItem("SLU") != null && xf.Attributes.GetNamedItem("SLU").Value == "1") { tipo_app = "SLU"; }
                                    if (xf.Attributes.GetNamedItem("SLV") != null && xf.Attributes.GetNamedItem("SLV").Value == "1") { tipo_app = "SLV"; i_sisma = "1"; }
                                }
                                ((XmlElement)xdd).SetAttribute("tipo", tipo_app);
                                //2015-08-31 gestione tipo combinazione
                                ((XmlElement)xdd).SetAttribute("famiglia", famiglia);

                                ((XmlElement)xdd).SetAttribute("sigla", (words[idx + 1].Trim() + "-" + tipo_app));
                                ((XmlElement)xdd).SetAttribute("sisma", i_sisma);

                                // Only SLU and SLV combinations are stored in the XML and in
                                // CombinazioniCarichi; other rows get no number. For file rows 1
                                // (SLU), 2 (SLE) and 3 (SLU), the stored numero values are 1 and
                                // 2, with numero_orig 1 and 3 and sigla "1-SLU" and "3-SLU".
                                if (tipo_app.ToLower().Contains("slu") || tipo_app.ToLower().Contains("slv"))
                                {
                                    // aggiungo la combinazioen ai nodi
                                    // -----------------------------------------
                                    root.SelectSingleNode(xCombinazioni_name).AppendChild(xdd);

                                    carico = new clCarico();
                                    try
                                    {
                                        carico.numero = CombinazioniCarichi.Count + 1;
                                        carico.descrizione = words[idx + 1].Trim() + "-" + tipo_app;
                                        carico.durata = 0;
                                        carico.combinazione_tipo = 0;

                                        // Coefficients are read from the third cell onward. Empty
                                        // cells are skipped rather than converted.
                                        for (int a = 0; a < values.Length; a++)
                                        {
                                            if (words[a + 2].Trim() == "")
                                            {
                                                continue;
                                            }
                                            values[a] = clFunctionsGen.func_converti_string_to_db(words[a + 2].Trim());
                                        }

                                        // 2017-09-18 durata max carico in combinazioni sisma
                                        // 2017-09-20 revisioni differenti per combo sisma e stat
                                        if (i_sisma == "1")
                                        {
                                            // Seismic combinations take the last duration class of
                                            // carico.Arr_durate_carico and combinazione_tipo 2,
                                            // and their XML durata is written as "4".
                                            carico.durata = carico.Arr_durate_carico.Length - 1;
                                            carico.combinazione_tipo = 2;
                                            ((XmlElement)xdd).SetAttribute("durata", "4");
                                        }
                                        else
                                        {
                                            // Each coefficient column's action is found by sigla
                                            // under CONDIZIONI_CARICO. If the row's coefficient is
                                            // not zero, its durata index is compared, and the
                                            // highest index wins. With G1 (0) at 1.3, Q1 (2) at
                                            // 1.5 and Q2 (3) at 0, the result is 2. Actions that
                                            // are not found, or a row of zero coefficients, give
                                            // 0.
                                            int max_coeff = 0;
                                            for (z = 0; z < values.Length; z++)
                                            {
                                                sost = words2[z + 2].Trim();
                                                // ricerco la condizione
                                                XmlNode xcond = xdoc.SelectSingleNode("ROOT").SelectSingleNode("CONDIZIONI_CARICO/condizione[@sigla='" + sost + "']");
                                                if (xcond != null && xcond.Attributes.GetNamedItem("durata") != null)
                                                {
                                                    int id_durata = clFunctionsGen.func_converti_string_to_int(xcond.Attributes.GetNamedItem("durata").Value);
                                                    double coeff_comb = clFunctionsGen.func_converti_string_to_db(words[z + 2]);
                                                    if (coeff_comb != 0 && id_durata > max_coeff)
                                                    {
                                                        max_coeff = id_durata;
                                                    }
                                                }
                                            }
                                            //2015-09-09 gestion durata carico massima dichiarata in combo SLS Q.Perm
                                            if (i_durata >= 0)
                                            {
                                                sost = words[i_durata].ToLower();
                                                if (sost.Contains("perm")) { max_coeff = 0; }
                                                if (sost.Contains("lun")) { max_coeff = 1; }
                                                if (sost.Contains("med")) { max_coeff = 2; }
                                                if (sost.Contains("brev")) { max_coeff = 3; }
                                                if (sost.Contains("ista")) { max_coeff = 4; }
                                            }

                                            carico.durata = max_coeff;
                                            ((XmlElement)xdd).SetAttribute("durata", (max_coeff.ToString()));
                                        }
                                        // A combination is added only after its duration has been
                                        // set, so its list position equals the numero written
                                        // above.
                                        CombinazioniCarichi.Add(carico);
                                    }
                                    catch { }
                                }
                            }
                            catch
                            {
                                // Any failure in a combination row is ignored, and the loop goes
                                // on with the next line.
                                ;
                            }
                        } // ciclo di lettura delle combinazioni
                        //----------------------------------
                    } // fine combinazioni di carico
                    // fine Combinazioni carico
                    #endregion

                    #region Combinazioni carichi asta
                    // combinazioni carico aste (2015-07-06)
                    //------------------------------------------------------------------------------- 
                    if (i == null) { break; }
                    // Per-member combined forces, for titles such as "Sollecitazioni combinazioni
                    // pilastro 12 piano 3". Titles mentioning Shell or shell are not handled here.
                    if (i.StartsWith("Sollecitazioni combinazioni") && !i.Contains("Shell")&&!i.Contains("shell"))
                    {
                        // nuova stampa
                        //Sollecitazioni combinazioni trave 1 piano 1 1
                        //Combinazione;Coeff. reaz;Vx;Vy;N [N];Mx [Nm];My [Nm];z;Reaz. Vx [N];Vy [N];N [N];Mx [Nm];My [Nm];Filo;Sez.;    Piano;Famiglia;Classe durata
                        //Comb.1;1,000;11264;2;-27908;0;-284115;0;-11264;-2;27908;0;286262;0;1;525x1200;             1;SLU OM1K 1;5
                        //Comb.2;1,000;-11265;2;-8579;0;-296840;0;11265;-2;8579;0;298987;0;1;525x1200;             1;SLU OM1K 2;5
                        //Sollecitazioni combinazioni shell (pannello) (parete) 1 piano 1 1

                        string[] fields = i.Split(';');
                        string tipo = "";
                        string numero_asta = "";
                        string numero_comb = "";
                        string famiglia = "";
                        string piano = "";
                        // tipo is trave or pilastro by the words in the title. If both appear,
                        // pilastro wins; if neither appears, tipo stays empty.
                        if (i.ToLower().Contains("trave"))
                        {
                            tipo = "trave";
                        }
                        if (i.ToLower().Contains("pilas"))
                        {
                            tipo = "pilastro";
                        }
                        // The title is reduced to "12|3": the prefix is removed, the text
                        // lower-cased, the element words removed, "piano" turned into '|', and
                        // spaces and semicolons dropped. The piece before '|' is the member number
                        // and the piece after it is the floor. Without '|', the next line is read
                        // and the loop restarts on it.
                        sost = i.Replace("Sollecitazioni combinazioni", "").Trim().ToLower();
                        sost = sost.Replace("trave", "").Replace("pilastro", "").Replace("piano", "|").Replace(" ", "")
                          .Replace(";", "")
                          .Trim();
                        string[] kk;
                        kk = sost.Split('|');
                        if (kk.Length < 2) { i = sr.ReadLine(); continue; }
                        numero_asta = kk[0];
                        piano = kk[1];
                        // The TOT container receives every force row of every member, while
                        // CARATTERISTICHE_COMBINATE_ASTE holds one group per member.
                        xdd2 = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE_TOT");
                        if (xdd2 == null)
                        {
                            xdd2 = xdoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE_TOT");
                            root.AppendChild(xdd2);
                        }

                        // agisco sul nodo delle caratteristiche combinate per asta e piano
                        xdd = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                            root.AppendChild(xdd);
                        }
                        // The group is found or created by tipo, member number and floor. A
                        // repeated title for the same member adds rows to the existing group.
                        xdd = xdd.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE["
                          + "@tipo='" + tipo + "' and "
                          + "@numero_asta='" + numero_asta + "'"
                          + " and @piano='" + piano + "']");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                            ((XmlElement)xdd).SetAttribute("tipo", tipo);
                            ((XmlElement)xdd).SetAttribute("numero_asta", numero_asta);
                            ((XmlElement)xdd).SetAttribute("piano", piano);
                            root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE").AppendChild(xdd);
                        }

                        // Two lines follow the title. The first is read but not parsed further;
                        // the second is the column header read into intestaz.
                        i = sr.ReadLine();
                        if (i == null) { return; }
                        string[] words2 = i.Split(';');

                        ((XmlElement)xdd).SetAttribute("tipo", tipo);

                        i = sr.ReadLine();
                        string[] intestaz = i.Split(';');
                        UM_dx = 1;
                        dfit = 1;
                        idx = 0;
                        // A blank first header cell shifts the unit cells by one. The rows repeat
                        // this test on their own first cell below.
                        if (intestaz[0].Trim() == "") { idx = 1; }
                        sost = intestaz[idx + 3].Replace("Vx", "").Replace("[", "").Replace("]", "").Trim();
                        // versione is "1" when the unit header cell also names Vy, and "0"
                        // otherwise, so readers can tell the two header layouts apart.
                        if (intestaz[idx + 3].Contains("Vy"))
                        {
                            ((XmlElement)xdd).SetAttribute("versione", "1");
                        }
                        else
                        {
                            ((XmlElement)xdd).SetAttribute("versione", "0");
                        }
                        // The force unit is the text between the brackets of that header cell, and
                        // it is written as UM_orig on both containers.
                        if (intestaz[idx + 3].Contains("[")) { sost = (intestaz[idx + 3].Split('[')[1]); sost = sost.Replace("]", "").Trim(); }
                        m = sost;
                        ((XmlElement)xdd).SetAttribute("UM_orig", m);
                        ((XmlElement)xdd2).SetAttribute("UM_orig", m);

                        ((XmlElement)xdd).SetAttribute("UM", "kN");
                        ((XmlElement)xdd2).SetAttribute("UM", "kN");
                        // Factor from the force unit to kN: 0.001 for N, 10 for t, 0.01 for kg or
                        // daN, and 1 otherwise.
                        if (m.ToLower() == "n") { UM_dx = 0.001; }
                        if (m.ToLower() == "t") { UM_dx = 10; }
                        if (m.ToLower() == "kg" || m.ToLower() == "dan") { UM_dx = 0.01; }

                        // Moment factor: the header cell at idx+7, after My and brackets are
                        // removed, gives 0.001 for "mm", 0.01 for "cm" and 1 otherwise, multiplied
                        // by the force factor. With forces in N and "mm", the result is 0.000001.
                        sost = intestaz[idx + 7].Replace("My", "").Replace("[", "").Replace("]", "").Trim();
                        if (sost.ToLower() == "mm") { dfit = 0.001; }
                        if (sost.ToLower() == "cm") { dfit = 0.01; }
                        dfit = UM_dx * dfit;
                        ((XmlElement)xdd).SetAttribute("UMm_orig", sost);
                        ((XmlElement)xdd).SetAttribute("UMm", "kNm");
                        ((XmlElement)xdd2).SetAttribute("UMm_orig", sost);
                        ((XmlElement)xdd2).SetAttribute("UMm", "kNm");

                        // ciclo di lettura delle sollecitazioni
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        string posizione_per = "";
                        // Values whose magnitude is below 0.0001 before scaling are written as 0.
                        double limite_valore = 0.0001;

                        while (isSost)
                        {
                            i = sr.ReadLine();
                            // The table ends at end of file, at an empty or semicolon-only line,
                            // at a line under 5 characters, or at a row with fewer than 21 cells.
                            // 21 cells are enough for the 18 values read from idx+2 to idx+19,
                            // even when idx is 1.
                            if (i == null || i.Replace(";", "").Trim() == "" || i.Length < 5) { break; }
                            words = i.Split(';');
                            if (words.Length < 21) { break; }
                            if (I == 0)
                            {
                                idx = 0;
                                if (words[0].Trim() == "") { idx = 1; }
                            }
                            sost = words[words.Length - 1];
                            // Rows with a blank family cell are skipped.
                            if (words[idx].Trim() != "")
                            {
                                famiglia = words[idx].Trim();
                                numero_comb = words[idx + 1].Trim();
                                // A row is kept only if a combinazione with the same famiglia and
                                // numero_orig exists under COMBINAZIONI_CALCOLO. numero_comb is
                                // then replaced by its numero, and a numero of "0" or "" skips the
                                // row.
                                XmlNode xfamiglia = xdoc.SelectSingleNode("ROOT").SelectSingleNode(
                                  "COMBINAZIONI_CALCOLO/combinazione[@famiglia='" + famiglia + "' and @numero_orig='" + numero_comb + "']");
                                if (xfamiglia != null)
                                {
                                    if (xfamiglia.Attributes.GetNamedItem("numero") != null)
                                    {
                                        numero_comb = xfamiglia.Attributes.GetNamedItem("numero").Value;
                                        if (numero_comb == "0" || numero_comb == "") { continue; }
                                        try
                                        {
                                            xdd = xdoc.CreateElement("asta");
                                            ((XmlElement)xdd).SetAttribute("numero", numero_asta);
                                            ((XmlElement)xdd).SetAttribute("piano", piano);
                                            ((XmlElement)xdd).SetAttribute("famiglia", famiglia);
                                            ((XmlElement)xdd).SetAttribute("numcomb", numero_comb);
                                            ((XmlElement)xdd).SetAttribute("tipo", tipo);
                                            // comb is the combination's sigla when it has one;
                                            // otherwise it is its renumbered numero.
                                            sost = numero_comb;
                                            if (xfamiglia != null && xfamiglia.Attributes.GetNamedItem("sigla") != null)
                                            {
                                                sost = xfamiglia.Attributes.GetNamedItem("sigla").Value;
                                            }
                                            ((XmlElement)xdd).SetAttribute("comb", sost);

                                            // Eighteen values follow, in three groups of six for
                                            // the start (in), middle (mez) and end (fin). In each
                                            // group N, Vx and Vy use the force factor, and T, Mx
                                            // and My use the moment factor; -27908 with forces in
                                            // N becomes -27.908.
                                            idx2 = idx + 2;
                                            posizione_per = "in";
                                            //origine asta Vx
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * UM_dx).ToString();
                                            ((XmlElement)xdd).SetAttribute("N_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * UM_dx).ToString();
                                            ((XmlElement)xdd).SetAttribute("Vx_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * UM_dx).ToString();
                                            ((XmlElement)xdd).SetAttribute("Vy_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * dfit).ToString();
                                            ((XmlElement)xdd).SetAttribute("T_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * dfit).ToString();
                                            ((XmlElement)xdd).SetAttribute("Mx_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * dfit).ToString();
                                            ((XmlElement)xdd).SetAttribute("My_" + posizione_per, sost.Trim());

                                            //mezzeria asta Vx
                                            posizione_per = "mez";
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * UM_dx).ToString();
                                            ((XmlElement)xdd).SetAttribute("N_" + posizione_per, sost.Trim());

                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * UM_dx).ToString();
                                            ((XmlElement)xdd).SetAttribute("Vx_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * UM_dx).ToString();
                                            ((XmlElement)xdd).SetAttribute("Vy_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * dfit).ToString();
                                            ((XmlElement)xdd).SetAttribute("T_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * dfit).ToString();
                                            ((XmlElement)xdd).SetAttribute("Mx_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * dfit).ToString();
                                            ((XmlElement)xdd).SetAttribute("My_" + posizione_per, sost.Trim());

                                            //fine asta Vx
                                            posizione_per = "fin";
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * UM_dx).ToString();
                                            ((XmlElement)xdd).SetAttribute("N_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * UM_dx).ToString();
                                            ((XmlElement)xdd).SetAttribute("Vx_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * UM_dx).ToString();
                                            ((XmlElement)xdd).SetAttribute("Vy_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * dfit).ToString();
                                            ((XmlElement)xdd).SetAttribute("T_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * dfit).ToString();
                                            ((XmlElement)xdd).SetAttribute("Mx_" + posizione_per, sost.Trim());
                                            sost = words[idx2++].Trim();
                                            add = clFunctionsGen.func_converti_string_to_db(sost);
                                            if (Math.Abs(add) < limite_valore) { add = 0; }
                                            sost = (add * dfit).ToString();
                                            ((XmlElement)xdd).SetAttribute("My_" + posizione_per, sost.Trim());

                                            // l'elemento di tutte le combinazioni lo inserisco anche se di fatto ne esiste uno uguale per la
                                            // combinazione di inviluppo
                                            xdd2.AppendChild(xdd);

                                            // The element goes into TOT, and a clone of it goes
                                            // into the member's group. A node can have only one
                                            // parent, so appending the same object twice would
                                            // take it out of TOT.
                                            if (xfamiglia != null)
                                            {
                                                root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE["
                                                  + "@tipo='" + tipo + "' and "
                                                  + "@numero_asta='" + numero_asta + "'"
                                                  + " and @piano='" + piano
                                                  + "']").AppendChild(xdd.Clone()); ; // viene presa la sintesi della famiglia
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show("impossibile leggere i dati dell'elemento " + tipo + " : \n" + ex.Message);
                                        }
                                    }
                                }
                            }
                        } // ciclo di lettura delle sollecitazioni
                          //----------------------------------
                    } // fine caratt combinazioni elementi
                      // fine combinazioni carico
                      //-------------------------------------------------------------------------------
                    #endregion
                    //--------------------------------

                    #region Spostamenti
                    // spostamenti travi per quasi permanenti
                    if (i == null) { break; }
                    // Quasi-permanent beam displacements: the title must start with "Spostamenti
                    // Cmb Quasi Perm".
                    if (i.StartsWith("Spostamenti Cmb Quasi Perm"))
                    {
                        string tipo = "trave";
                        string piano = "";
                        string numero = "";
                        // The line after the title is skipped. The next line is the column header,
                        // whose fourth cell holds the unit.
                        i = sr.ReadLine();
                        if (i == null) { break; }
                        i = sr.ReadLine();
                        if (i == null) { break; }
                        xdd = root.SelectSingleNode("DEFORMAZIONI_SLE_QP");
                        if (xdd == null)
                        {
                            xdd = xdoc.CreateElement("DEFORMAZIONI_SLE_QP");
                            root.AppendChild(xdd);
                        }
                        // RemoveAll clears earlier rows and attributes, so only the last such
                        // table in the file remains.
                        xdd.RemoveAll();
                        ((XmlElement)xdd).SetAttribute("tipo", tipo);
                        // Factor to mm: 1 for [mm], 10 for [cm], 1000 otherwise. The unit text is
                        // taken between the brackets; a fourth cell without '[' throws, and the
                        // outer catch ends the reading.
                        dfit = 1000;
                        words = i.Split(';');
                        sost = words[3];
                        if (sost.Contains("[mm]")) { dfit = 1; }
                        if (sost.Contains("[cm]")) { dfit = 10; }
                        sost = sost.Split('[')[1].Replace("]", "").Trim();
                        ((XmlElement)xdd).SetAttribute("UM_orig", sost);
                        ((XmlElement)xdd).SetAttribute("UM", "mm");
                        // ciclo di lettura degli spostamenti
                        // --------------------------------------
                        isSost = true;
                        I = 0;
                        while (isSost)
                        {
                            i = sr.ReadLine();
                            if (i == null || i.Replace(";", "").Trim() == "" || i.Length < 5) { break; }
                            words = i.Split(';');
                            // The table ends at end of file, at a short or semicolon-only line, or
                            // at a row with fewer than 11 cells.
                            if (words.Length < 11) { break; }
                            xdd = xdoc.CreateElement("trave");
                            root.SelectSingleNode("DEFORMAZIONI_SLE_QP").AppendChild(xdd);
                            // The first cell is the floor and the second is the beam number, so a
                            // beam is identified by both together, as in the ASTE table.
                            piano = words[0].Trim();
                            numero = words[1].Trim();

                            ((XmlElement)xdd).SetAttribute("numero", numero);
                            ((XmlElement)xdd).SetAttribute("piano", piano);
                            string[] xyz = { "x", "y", "z" };
                            // Cells 3–5, 6–8 and 9–11 give the x, y and z displacements at the
                            // start, middle and end. Each is scaled to mm and rounded to 2
                            // decimals, so 0.01234 in m becomes 12.34.
                            for (x = 0; x < 3; x++)
                            {
                                sost = words[x + 2].Trim();
                                add = clFunctionsGen.func_converti_string_to_db(sost);
                                add = add * dfit;
                                sost = ("d_in_" + xyz[x]);
                                ((XmlElement)xdd).SetAttribute(sost, Math.Round(add, 2).ToString());
                            }
                            for (x = 0; x < 3; x++)
                            {
                                sost = words[x + 5].Trim();
                                add = clFunctionsGen.func_converti_string_to_db(sost);
                                add = add * dfit;
                                sost = ("d_mez_" + xyz[x]);
                                ((XmlElement)xdd).SetAttribute(sost, Math.Round(add, 2).ToString());
                            }
                            for (x = 0; x < 3; x++)
                            {
                                sost = words[x + 8].Trim();
                                add = clFunctionsGen.func_converti_string_to_db(sost);
                                add = add * dfit;
                                sost = ("d_fin_" + xyz[x]);
                                ((XmlElement)xdd).SetAttribute(sost, Math.Round(add, 2).ToString());
                            }
                        } // ciclo di lettura degli spostamenti
                        //----------------------------------
                    } // fine spostamenti
                    // fine spostamenti
                    //------------------------------------------------------------------------------- 
                    #endregion

                    i = sr.ReadLine();
                    if (i == null) { break; }

                }
                // Inserisco valori coordinate NODI3D
                //-------------------------------------------
                XmlNodeList xL_nodi3D = root.SelectNodes("NODI3D/nodo");
                foreach (XmlNode xN in xL_nodi3D)
                {
                    // Nodes without piano or filo are given "0", so the lookups below always have
                    // a number to search for.
                    if (xN.Attributes.GetNamedItem("piano") == null) { ((XmlElement)xN).SetAttribute("piano", "0"); }
                    if (xN.Attributes.GetNamedItem("filo") == null) { ((XmlElement)xN).SetAttribute("filo", "0"); }


                    // A clNodo3D is used only as a holder for the numbers being assembled; its
                    // fields start at their defaults, which give the 0 values mentioned above.
                    clNodo3D nodo = new clNodo3D();
                    nodo.piano_num = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("piano").Value);
                    nodo.filo_num = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("filo").Value);
                    XmlNode xnode = root.SelectSingleNode("PIANI/piano[@numero='" + nodo.piano_num.ToString() + "']");
                    if (xnode != null)
                    {
                        if (xnode.Attributes.GetNamedItem("z") != null)
                        {
                            nodo.z = clFunctionsGen.func_converti_string_to_db(xnode.Attributes.GetNamedItem("z").Value);
                        }
                    }
                    xnode = root.SelectSingleNode("FILI_FISSI/filofisso[@numero='" + nodo.filo_num.ToString() + "']");
                    if (xnode != null)
                    {
                        if (xnode.Attributes.GetNamedItem("X") != null)
                        {
                            nodo.x = clFunctionsGen.func_converti_string_to_db(xnode.Attributes.GetNamedItem("X").Value);
                        }
                        if (xnode.Attributes.GetNamedItem("Y") != null)
                        {
                            nodo.y = clFunctionsGen.func_converti_string_to_db(xnode.Attributes.GetNamedItem("Y").Value);
                        }
                    }
                    ((XmlElement)xN).SetAttribute("X", nodo.x.ToString());
                    ((XmlElement)xN).SetAttribute("Y", nodo.y.ToString());
                    ((XmlElement)xN).SetAttribute("Z", nodo.z.ToString());
                    // Member-end nodes created without a restraint get an empty vincolo, so every
                    // saved node carries the attribute.
                    if (xN.Attributes.GetNamedItem("vincolo") == null)
                    {
                        ((XmlElement)xN).SetAttribute("vincolo", "");
                    }
                }
                //-------------------------------------------
            }
            catch (Exception ex)
            {
                // Any exception not caught inside a row ends the reading here. Everything built so
                // far is still saved below.
                MessageBox.Show("Errore nella lettura dei dati Jasp. \n " + ex.Message);
            }
            finally
            {
                // The reader is closed whether parsing finished or failed, before the text file is
                // deleted below.
                sr.Close();
                sr.Dispose();
            }

            progressbar.Value = progressbar.Maximum;

            bool export = false;
            // The document is saved even when reading stopped part way. export records whether the
            // save succeeded and gates the member-import offer below.
            try
            {
                // salvo il file in ogni caso, anche se vuoto
                xdoc.Save(file_xml);
                export = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile salvare il file dati Jasp\n" + ex.Message);
            }

            using (StreamReader sr2 = new StreamReader(file_txt)) { sr2.Close(); sr2.Dispose(); }
            try
            {
                // file_txt and file_app are the same path here. Delete errors are ignored, so a
                // locked file stays on disk.
                File.Delete(file_txt);
                File.Delete(file_app);
            }
            catch { }

            // ricarico per sicurezza l'elemento successivamente all'import
            imposta_form("asta");
            // The form is refreshed from the newly saved XML before the user is asked anything.
            PG1_compila("", "");
            saved = false;


            // verifiche e inizializzazioni alternative ai moduli 
            //---------------------------------------------------------------
            alert_report = "";


            // se non ci sono le caratteristiche combinate per l'asta
            xdd = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            // The user is asked to read the force printout when the member force container exists
            // but is empty, or when it is missing and this run was not the force import. Yes
            // starts carica_dati_SwGen in sollecitazioni mode and returns, so the member-import
            // question is not asked in that run.
            if (xdd == null && modo != "sollecitazioni") { alert_report = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?"; }
            if (xdd != null && xdd.ChildNodes.Count == 0) { alert_report = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?"; }
            if (alert_report != "")
            {
                if (MessageBox.Show(alert_report, "import dati sollecitazioni " + "Jasp", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    carica_dati_SwGen("", "sollecitazioni", "Jasp");
                    return;
                }
            }
            else if (frmMain.Progetto.stampe_import_tipo == (int)clGenerale.enum_stampe_import_tipo.Jasp)
            {
                // se ci sono richiedi l'import delle aste automatico
                // -------------------------------------------
                if (export == true)
                {
                    // This question is asked only when the project's import type is Jasp, force
                    // data are present and the save succeeded. Yes saves the form data with
                    // salva_dati(false), tags RTB1 with "Jasp_saved" and sends "import_aste_jasp"
                    // through comunica.
                    alert_report = "Vuoi importare automaticamente i dati " +
                         "di travi e pilastri in legno per le verifiche SLU-SLE?" +
                      "\n\n Scegliendo 'NO' sarà comunque possibile eseguire l'operazione " +
                      "di import in un secondo momento.";
                    if (MessageBox.Show(alert_report, "import dati aste JASP", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        salva_dati(false); RTB1.Tag = "Jasp_saved";
                        comunica.Invoke("import_aste_jasp", "", null);
                    }


                }
            }
        }
    }
}
