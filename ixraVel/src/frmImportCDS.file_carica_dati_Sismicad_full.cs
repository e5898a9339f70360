/*
 * Imports a timber frame model, or only its member internal forces, from a Sismicad calculation
 * report into the XML data file used by the import form. The report is first converted into a
 * temporary tab-separated text file. That file is then scanned line by line in one loop. On each
 * pass the current line is tested against the headers for materials, timber sections, nodes,
 * member mechanical properties, members, load cases, load combinations and member forces, and a
 * matching block consumes its whole table. Parsed rows become XML elements under ROOT, and load
 * cases, combinations and their coefficients also fill the form's shared lists and matrix. After
 * the scan a full import cross-links sections and materials, then the document is saved, the
 * temporary file is deleted, the form is refreshed, and the user is offered a second run in
 * "sollecitazioni" mode when member forces are missing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {

        /// <summary>
        /// Works in one of two modes. "sollecitazioni" keeps the model already in the XML and
        /// replaces only the combined member forces; any other value clears ROOT and rebuilds
        /// everything. Results go to fileXmlSwGen_temp and to the form's CondizioniCarico,
        /// CombinazioniCarichi, ListCoeffCombinazioni and Matr_Comb_carichi. Errors raised during
        /// the scan are reported in message boxes.
        /// </summary>
        private void file_carica_dati_Sismicad_full(string modo)
        {
            // A random suffix from 0 to 99999 keeps the temporary text file name distinct between
            // runs. ChangeExtension with null strips the extension, so for a fileDat of proj.dat
            // and a draw of 4821 the name becomes proj_Sismicad_4821.dat in the same folder.
            Random rnd = new Random();
            int ind_rnd = rnd.Next(0, 100000);
            string fileDat1 = Path.ChangeExtension(fileDat, null) + "_Sismicad_" + ind_rnd.ToString() + ".dat";
            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe Sismicad - " + fileSwGen + " in corso....";
            fileRTF = fileSwGen;
            frmMain.Progetto.stampe_import_riferimenti_assi = 2;
            // Member-force mode reads a separate print file. fileRTF is later stored on ROOT, so
            // the XML records which report was read last.
            if (modo == "sollecitazioni") fileRTF = fileSwGen_Sollecitazioni;
            // The report is converted into tab-separated text in fileDat1. A negative result stops
            // the import before any XML is touched.
            int esito_conv = file_RTF_txt(fileRTF, fileDat1);
            if (esito_conv < 0) return;
            string fileDat_larix_att = fileDat1;
            if (!System.IO.File.Exists(fileDat_larix_att))
            {
                System.Windows.Forms.MessageBox.Show("Impossibile leggere il file " + fileDat_larix_att, "warning");
                return;
            }
            // The reader is opened and closed once before the real opening below. If the second
            // open fails, the import stops with a message and the temporary text file stays on
            // disk.
            StreamReader inputStream = new StreamReader(fileDat_larix_att);
            try
            {
                inputStream.Close();
                inputStream.Dispose();
            }
            catch { }
            try
            {
                inputStream = new StreamReader(fileDat_larix_att);
            }
            catch (Exception Err)
            {
                System.Windows.Forms.MessageBox.Show("impossibile aprire il file di testo per dati Sismicad. \n" +
                    Err.Message);
                return;
            }
            string str = "";
            string value = "";
            // found drives the table loops below. Only the member-force block ever sets it to
            // false, and only when that table has no F1 column.
            bool found = true;
            int nn = 0;
            // fileXmlSwGen_temp holds the XML data shared with the rest of the form. Member-force
            // mode requires it to exist already, because the forces are attached to a model
            // imported earlier.
            string fileDatiCDS = fileXmlSwGen_temp;
            XmlDocument mydoc = new XmlDocument();
            if (!System.IO.File.Exists(fileDatiCDS) && modo == "sollecitazioni")
            {
                System.Windows.Forms.MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
                return;
            }
            // For a full import, a missing XML file is created by crea_xmlDatiCDS and then checked
            // again, so a failed creation stops the import.
            if (!System.IO.File.Exists(fileDatiCDS)) crea_xmlDatiCDS();
            if (!System.IO.File.Exists(fileDatiCDS))
            {
                System.Windows.Forms.MessageBox.Show("Impossibile creare il file di dati Sismicad");
                return;
            }

            mydoc.Load(fileDatiCDS);
            // Everything parsed hangs under the ROOT element, which is created when absent. The
            // fileRTF and sw attributes tag the data with its source report.
            XmlNode riferimenti = mydoc.SelectSingleNode("ROOT");
            if (riferimenti == null)
            {
                riferimenti = mydoc.CreateElement("ROOT"); mydoc.AppendChild(riferimenti);
            }
            ((XmlElement)riferimenti).SetAttribute("fileRTF", fileRTF);
            ((XmlElement)riferimenti).SetAttribute("sw", "Sismicad");

            string TestoDaLeggere = "";
            string[] A;
            string[] B;
            int j = 0, ind = 0, nn2 = 0;
            double dummy = 0;
            string unitaMisura = "",classe_att;
            // Shared state on the form is reset for this run. The reaction maxima table has 8 rows
            // of 3 strings, and the load-case and combination lists start empty, so later lookups
            // see only data from this report.
            Reazioni_Vincolari_Max = new string[8, 3];// unita di misura, valore massimo, numero nodo, nome comb.
            Reazione_Vincolare_Max = new clCarico();
            // Combinazioni_valori collects one coefficient array per combination row, in the order
            // the rows are read. After the scan it becomes Matr_Comb_carichi.
            List<double[]> Combinazioni_valori = new List<double[]>();
            CombinazioniCarichi.Clear();
            CondizioniCarico = new List<clCarico>();
            ListCoeffCombinazioni = new List<clCombinazioneCarico>();
            clCarico CondizioneCarico = new clCarico();
            // A full import clears every child of ROOT, so the model is rebuilt from this report
            // alone.
            if (modo != "sollecitazioni")
            {
                // elimina il nodo
                for (int k = riferimenti.ChildNodes.Count - 1; k >= 0; k--)
                    riferimenti.RemoveChild(riferimenti.ChildNodes[k]);
                // The named removals repeat the loop above.
                XmlNode MyArchivioMateriale = riferimenti.SelectSingleNode("ARCHIVIO_MATERIALI");
                if (MyArchivioMateriale != null) MyArchivioMateriale.ParentNode.RemoveChild(MyArchivioMateriale);
                XmlNode MyArchivioSezioni = riferimenti.SelectSingleNode("ARCHIVIO_SEZIONI");
                if (MyArchivioSezioni != null) MyArchivioSezioni.ParentNode.RemoveChild(MyArchivioSezioni);
                XmlNode MyArchivioSezioniLegno = riferimenti.SelectSingleNode("ARCHIVIO_SEZIONI_LEGNO");
                if (MyArchivioSezioniLegno != null) MyArchivioSezioniLegno.ParentNode.RemoveChild(MyArchivioSezioniLegno);
                XmlNode MyNodi = riferimenti.SelectSingleNode("NODI3D");
                if (MyNodi != null) MyNodi.ParentNode.RemoveChild(MyNodi);
                XmlNode MyAste = riferimenti.SelectSingleNode("ASTE");
                if (MyAste != null) MyAste.ParentNode.RemoveChild(MyAste);
                XmlNode MyCombinazioni = riferimenti.SelectSingleNode(xCombinazioni_name);
                if (MyCombinazioni != null) MyCombinazioni.ParentNode.RemoveChild(MyCombinazioni);
                XmlNode MyCondizioni = riferimenti.SelectSingleNode(xCondizioni_name);
                if (MyCondizioni != null) MyCondizioni.ParentNode.RemoveChild(MyCondizioni);
                XmlNode MyCaratteristicheCombinate = riferimenti.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if (MyCaratteristicheCombinate != null) MyCaratteristicheCombinate.ParentNode.RemoveChild(MyCaratteristicheCombinate);
                XmlNode MyCaratteristicheAsta = riferimenti.SelectSingleNode("CARMECCASTE");
                if (MyCaratteristicheAsta != null) MyCaratteristicheAsta.ParentNode.RemoveChild(MyCaratteristicheAsta);
            }
            // Member-force mode keeps the model, load cases and combinations already in the XML.
            // It drops only the previous combined member forces, which are read again below.
            if (modo == "sollecitazioni")
            {
                XmlNode MyCaratteristicheCombinate = riferimenti.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if (MyCaratteristicheCombinate != null) MyCaratteristicheCombinate.ParentNode.RemoveChild(MyCaratteristicheCombinate);
            }
            // An exception inside the scan ends it with a message. The finally block closes the
            // reader and the document is still saved afterwards, so elements read before the
            // failure are kept.
            try
            {
                // scalaF converts timber section sizes to mm. trovato becomes true once the
                // member-force heading is seen and is never reset. scalaU keeps the first timber
                // class assigned, which the warning after the members table quotes.
                double scalaF = 0f;
                bool trovato = false;
                string scalaU = "";
                #region "lettura_materiali"
                // Each block below tests the current line and, on a match, reads its whole table
                // ahead. The line that ends a table is then tested only by the blocks further down
                // before the loop reads the next line. A null line ends the scan at any of the
                // checks.
                str = inputStream.ReadLine();
                while (str != null)
                {
                    bool passo = false;
                    // A material table is recognised by this G0,05 legend line followed, after an
                    // optional Essenza line and any blank lines, by a header containing ft,i,k and
                    // Ei, mean. It is also recognised directly by either of the two header layouts
                    // tested below.
                    if (str.ToLower().Contains("g0,05: modulo di elasticità tangenziale parallelo alla fibratura 5-percentile"))
                    {

                        value = "";
                        B = str.Split('[');
                        // Removing the legend text and the brackets leaves the unit that followed
                        // the legend, which is kept in value.
                        TestoDaLeggere = str.ToLower().Replace("g0,05: modulo di elasticità tangenziale parallelo alla fibratura 5-percentile", "");
                        TestoDaLeggere = TestoDaLeggere.Replace("[", "").Replace("]", "");
                        if (TestoDaLeggere != "")
                            value = TestoDaLeggere;
                        str = inputStream.ReadLine();
                        if (str.ToLower().StartsWith("essenza:"))
                        {
                            str = inputStream.ReadLine();
                        }
                        // Blank lines are skipped so that the next non-empty line can be checked
                        // as the table header.
                        while (true && str != null)
                        {
                            if (str.Trim() != "") break;
                            str = inputStream.ReadLine();
                        }
                        if (str == null) break;
                        if (str.Contains("ft,i,k") && str.Contains("Ei, mean")) passo = true;
                    }
                    // The two accepted layouts are this exact header ending with E0,05 and G0,05,
                    // or any header that starts with Descr., E, G, Pois., Gam and includes G0,05.
                    if (str == "Descr.\tE\tGam.\tPois.\tG\tAlfa\tSm,amm\tSt,0,a\tSt,90,a\tSc,0,a\tSc,90,a\tTau,a\tfm,k\tft,0,k\tft,90,k\tfc,0,k\tfc,90,k\tfv,k\tE0,05\tG0,05\t") passo = true;
                    if (str.StartsWith("Descr.\tE\tG\tPois.\tGam") && str.Contains("G0,05")) passo = true;
                    if (passo)
                    {

                        // Materials are appended to a single ARCHIVIO_MATERIALI element, created
                        // on first use. Numbering restarts from 1 for each material table found.
                        A = str.Split('\t');
                        XmlNode XmlArchivioMateriali = riferimenti.SelectSingleNode("ARCHIVIO_MATERIALI");
                        if (XmlArchivioMateriali == null)
                        {
                            XmlArchivioMateriali = mydoc.CreateElement("ARCHIVIO_MATERIALI"); riferimenti.AppendChild(XmlArchivioMateriali);
                        }
                        found = true;
                        nn = 0;
                        j = 0;
                        ind = 0;
                        while (found)
                        {
                            // The table ends at end of file, at a line shorter than 5 characters,
                            // or at a row with fewer than 9 tab-separated fields.
                            str = inputStream.ReadLine();
                            if (str == null || str.Length < 5) break;
                            B = str.Split('\t');
                            if (B.Length < 9) break;
                            // Only rows with a non-blank first cell become materials. numero is a
                            // running count, not a value from the report, and the description
                            // comes from column 0 because j is 0 here.
                            if (B[0].Trim() != "")
                            {

                                try
                                {
                                    nn++;
                                    XmlNode nodo = mydoc.CreateElement("materiale");
                                    XmlArchivioMateriali.AppendChild(nodo);
                                    ((XmlElement)nodo).SetAttribute("numero", nn.ToString().Trim());
                                    TestoDaLeggere = B[j].Trim();
                                    ((XmlElement)nodo).SetAttribute("descrizione", TestoDaLeggere);
                                    string tipoM = "legno";
                                    ((XmlElement)nodo).SetAttribute("tipo", tipoM);
                                    classe_att = "";
                                    if (tipoM == "legno")
                                    {
                                        // The class is the first entry of
                                        // frmMain.ArchivioMaterialeLegno whose name appears in the
                                        // description with spaces removed, so archive order
                                        // decides between class names that contain one another.
                                        // For example, "Legno GL 24h" becomes "LegnoGL24h" and
                                        // matches an entry named GL24h.
                                        TestoDaLeggere = TestoDaLeggere.Replace(" ", "");
                                        for (int i_cl = 0; i_cl < frmMain.ArchivioMaterialeLegno.Count; i_cl++)
                                        {
                                            if (TestoDaLeggere.Contains(frmMain.ArchivioMaterialeLegno[i_cl].classe))
                                            {
                                                classe_att = frmMain.ArchivioMaterialeLegno[i_cl].classe;
                                                break;
                                            }
                                        }
                                        // When no class is found, the user is warned and C14 is
                                        // used, so every material gets a classe attribute.
                                        if (classe_att == "")
                                        {
                                            System.Windows.Forms.MessageBox.Show("Impossibile determinare la classe del legno per il materiale legno n. " +
                                                nn.ToString() + "(" + TestoDaLeggere + ") in archivio.\n Verrà assegnata in automatico la classe C14.\n\nNota: verificare che la classe sia tra quelle previste dalle normative in vigore");
                                            classe_att = "C14";
                                        }
                                    }
                                    ((XmlElement)nodo).SetAttribute("classe", classe_att);
                                    // scalaU keeps only the first class assigned in the whole run.
                                    if (scalaU == "") scalaU = classe_att;
                                    // continue goes straight back to read the next row and skips
                                    // the extra read below.
                                    continue;
                                }
                                catch (System.Exception er)
                                {
                                    System.Windows.Forms.MessageBox.Show("impossibile leggere l'archivio materiali \n" + er.Message);
                                    continue;
                                }
                            }

                            // A row with a blank first cell makes one more line be read here. That
                            // line is never parsed: the read at the top of the loop replaces it,
                            // unless it is null or has fewer than 5 fields, which ends the table.
                            str = inputStream.ReadLine();
                            if (str == null) break;
                            B = str.Split('\t');
                            if (B.Length < 5) break;
                        }
                    }
                    if (str == null) break;
                    #endregion
                    #region "lettura_sezioni"
                    bool trovato1 = false;
                    // For timber rectangular sections, up to 20 lines after this title are
                    // searched for the column header: a row with more than 6 fields that contains
                    // Descrizione, H and B. A legend line for b met along the way supplies the
                    // unit, kept in value.
                    if (str.Trim().Contains("Sezioni rettangolari in legno"))
                    {
                        string[] C;
                        C = str.Split('\t');
                        found = true;
                        nn = 0;
                        value = "";
                        while (found)
                        {
                            str = inputStream.ReadLine();
                            nn++;
                            if (str.ToLower().Contains("b: larghezza della sezione. ["))
                            {
                                value = str.ToLower().Replace("b: larghezza della sezione. [", "").Replace("]", "").Trim();
                            }
                            C = str.Split('\t');
                            if (C.Length > 6 && str.ToLower().Contains("descrizione") && str.Contains("H") && str.Contains("B"))
                            {
                                trovato1 = true;
                                break;
                            }
                            // When no header appears within 20 lines, trovato1 stays false and the
                            // table is skipped, and str holds the last line examined.
                            if (nn > 20)
                                break;
                        }
                        if (trovato1)
                        {
                            // Sections go to ARCHIVIO_SEZIONI_LEGNO, always stored in mm. UM_orig
                            // keeps the unit read from the legend.
                            XmlNode MyArchivioSezioni = riferimenti.SelectSingleNode("ARCHIVIO_SEZIONI_LEGNO");
                            if (MyArchivioSezioni == null)
                            {
                                MyArchivioSezioni = mydoc.CreateElement("ARCHIVIO_SEZIONI_LEGNO"); riferimenti.AppendChild(MyArchivioSezioni);
                            }
                            ((XmlElement)MyArchivioSezioni).SetAttribute("UM", "mm");
                            ((XmlElement)MyArchivioSezioni).SetAttribute("UM_orig", value.ToString());
                            // The scale to mm comes from the legend unit: cm gives 10 and m gives
                            // 1000, so a width of 12 cm is stored as b = 120. Any other unit text
                            // leaves the factor at 1.
                            scalaF = 1;
                            if (value == "cm") scalaF = 10f;
                            if (value == "m") scalaF = 1000f;
                            if (value == "mm") scalaF = 1;
                            j = 0;
                            ind = 0;
                            // j and ind become the columns headed B and H. Because of the j > 0
                            // and ind > 0 checks below, a size is written only when its header was
                            // found after column 0.
                            for (int i = 0; i < C.Length; i++)
                            {
                                if (C[i].Trim() == "B") j = i;
                                if (C[i].Trim() == "H") ind = i;
                            }
                            found = true;
                            nn = 0;
                            nn2 = 0;
                            while (found)
                            {
                                str = inputStream.ReadLine();

                                if (str == null) break;
                                A = str.Split('\t');
                                // Rows need at least 8 fields; a shorter row or end of file closes
                                // the table.
                                if (A.Length < 8) break;
                                // Each section with a non-blank name gets a running numero and its
                                // description from column 0. b and h are parsed with
                                // clFunctionsGen.func_converti_string_to_db and scaled to mm.
                                if (A[0].Trim() != "")
                                {
                                    try
                                    {
                                        nn++;
                                        XmlNode nodo = mydoc.CreateElement("sezione");
                                        MyArchivioSezioni.AppendChild(nodo);
                                        ((XmlElement)nodo).SetAttribute("numero", nn.ToString());
                                        TestoDaLeggere = A[1].Trim();
                                        ((XmlElement)nodo).SetAttribute("descrizione", A[0].Trim());
                                        string tipo = "rettangolare";
                                        ((XmlElement)nodo).SetAttribute("tipo", tipo);
                                        if (j > 0)
                                        {
                                            dummy = clFunctionsGen.func_converti_string_to_db(A[j]);
                                            dummy = dummy * scalaF;
                                            ((XmlElement)nodo).SetAttribute("b", dummy.ToString());
                                        }
                                        if (ind > 0)
                                        {
                                            dummy = clFunctionsGen.func_converti_string_to_db(A[ind]);
                                            dummy = dummy * scalaF;
                                            ((XmlElement)nodo).SetAttribute("h", dummy.ToString());
                                        }

                                        continue;
                                    }
                                    catch (System.Exception er)
                                    {
                                        System.Windows.Forms.MessageBox.Show("impossibile leggere l'archivio sezioni \n" + er.Message);
                                        continue;
                                    }
                                }

                                // As in the material table, a row with a blank first cell causes
                                // one extra line to be read and dropped.
                                str = inputStream.ReadLine();
                                if (str == null) break;
                                A = str.Split('\t');
                                if (A.Length < 5) break;
                            }
                        }
                    }
                    if (str == null) break;
                    #endregion
                    #region "lettura_nodi_3d"
                    // Nodes table. The header repeats groups of index and X, Y, Z side by side,
                    // and num_dati is the header column count divided by 4, rounded down. For
                    // example, 12 columns give 3. Each group is read at offsets 4i to 4i+3.
                    if (str.Contains("Indice") && str.Contains("Posizione"))
                    {
                        B = str.Split('\t');
                        // The line after the header is skipped, and node rows start after it.
                        str = inputStream.ReadLine();
                        XmlNode MyNodi = riferimenti.SelectSingleNode("NODI3D");
                        if (MyNodi == null)
                        {
                            MyNodi = mydoc.CreateElement("NODI3D"); riferimenti.AppendChild(MyNodi);
                        }
                        nn = 0;
                        if (B[0].Trim() == "") nn = 1;
                        // Coordinates are stored as read, and the NODI3D unit is fixed to cm.
                        unitaMisura = "cm";
                        ((XmlElement)MyNodi).SetAttribute("UM", unitaMisura);
                        dummy = ((double)B.Length) / 4;
                        int num_dati = (int)Math.Floor(dummy);
                        found = true;
                        ind = 0;
                        while (found)
                        {
                            str = inputStream.ReadLine();
                            // The node table ends at end of file or at a line with fewer than 4
                            // fields. A group whose index cell is empty is skipped, so a last row
                            // that fills only some groups is still read correctly.
                            if (str == null) break;
                            A = str.Split('\t');
                            if (A.Length < 4) break;
                            // Groups that the row does not fully contain are not read.
                            for (int i = 0; i < num_dati; i++)
                            {
                                if (4 * i + 3 >= A.Length) break;
                                if (A[4 * i] != "")
                                {
                                    TestoDaLeggere = A[4 * i].Trim();
                                    XmlNode nodo = mydoc.CreateElement("nodo");
                                    MyNodi.AppendChild(nodo);
                                    ((XmlElement)nodo).SetAttribute("numero", TestoDaLeggere.Trim());
                                    dummy = clFunctionsGen.func_converti_string_to_db(A[4 * i + (1)].Trim());
                                    ((XmlElement)nodo).SetAttribute("X", dummy.ToString());
                                    dummy = clFunctionsGen.func_converti_string_to_db(A[4 * i + (2)].Trim());
                                    ((XmlElement)nodo).SetAttribute("Y", dummy.ToString());
                                    dummy = clFunctionsGen.func_converti_string_to_db(A[4 * i + (3)].Trim());
                                    ((XmlElement)nodo).SetAttribute("Z", dummy.ToString());
                                }
                            }


                        }

                    }
                    if (str == null) break;
                    #endregion
                    #region "lettura_caratteristiche_meccaniche_aste"
                    bool trovato4 = false;
                    // The member mechanical-properties table is recognised by a header naming all
                    // six columns: Area, Area 2, Area 3, S.fibre, Sez.corr. and Mat.corr.
                    if (str.Contains("Area") && str.Contains("Area 2") && str.Contains("Area 3") &&
                        str.Contains("S.fibre") && str.Contains("Sez.corr.") && str.Contains("Mat.corr.")
                        )
                        trovato4 = true;
                    if (trovato4)
                    {
                        B = str.Split('\t');
                        // The line after the header is skipped before the rows are read.
                        str = inputStream.ReadLine();
                        XmlNode MyCarMecAste = riferimenti.SelectSingleNode("CARMECCASTE");
                        if (MyCarMecAste == null)
                        {
                            MyCarMecAste = mydoc.CreateElement("CARMECCASTE"); riferimenti.AppendChild(MyCarMecAste);
                        }
                        j = 0; int j1 = 0;
                        ind = 0;
                        // j and j1 become the columns headed Sez.corr. and Mat.corr. If either
                        // header is missing, its index stays 0 and column 0 is copied instead.
                        for (int i = 0; i < B.Length; i++)
                        {
                            if (B[i].Trim() == "Sez.corr.") j = i;
                            if (B[i].Trim() == "Mat.corr.") j1 = i;
                        }
                        found = true;
                        while (found)
                        {
                            // Each row with at least 2 fields becomes a sezmecc keyed by the value
                            // in column 0, holding the section name and the material name. Spaces
                            // are removed from the material name, which is later compared with the
                            // classe attribute of materials. A row too short for j or j1 throws
                            // and is reported on its own.
                            str = inputStream.ReadLine();
                            if (str == null) break;
                            A = str.Split('\t');
                            if (A.Length < 2) break;
                            try
                            {
                                XmlNode nodo = mydoc.CreateElement("sezmecc");
                                MyCarMecAste.AppendChild(nodo);
                                ((XmlElement)nodo).SetAttribute("numero", A[0].Trim());
                                ((XmlElement)nodo).SetAttribute("sez", A[j].Trim());
                                ((XmlElement)nodo).SetAttribute("mat", A[j1].Replace(" ", "").Trim());
                            }
                            catch (System.Exception er)
                            {
                                System.Windows.Forms.MessageBox.Show("impossibile leggere i dati delle aste \n" + er.Message);
                            }
                        }

                    }
                    if (str == null) break;
                    #endregion
                    #region "lettura_aste"
                    bool trovato5 = false;
                    // The members table has two header lines: this one, with Indice, Nodo I, Nodo
                    // J and Sezione, and the next, which must also contain Indice and becomes the
                    // column header B.
                    if (str.Contains("Indice") && str.Contains("Nodo I") && str.Contains("Nodo J") && str.Contains("Sezione"))
                    {
                        str = inputStream.ReadLine();
                        if (str.Contains("Indice")) trovato5 = true;

                    }
                    if (trovato5)
                    {
                        B = str.Split('\t');
                        nn = 0;
                        // nn counts the header cells exactly equal to Indice, which is the number
                        // of members printed side by side in each row. Each member uses 5 columns,
                        // so with two groups the second starts at column 5.
                        for (int i = 0; i < B.Length; i++)
                        {
                            if (B[i] == "Indice") nn++;
                        }
                        found = true;
                        ind = 5;// num dati x ogni asta 
                        XmlNode MyAste = riferimenti.SelectSingleNode("ASTE");
                        if (MyAste == null)
                        {
                            MyAste = mydoc.CreateElement("ASTE"); riferimenti.AppendChild(MyAste);
                        }
                        nn2 = 0;
                        if (B[0].Trim() == "") nn2 = 1;
                        // The ASTE unit attribute is left empty.
                        unitaMisura = "";
                        ((XmlElement)MyAste).SetAttribute("UM", unitaMisura);
                        found = true;
                        while (found)
                        {
                            str = inputStream.ReadLine();
                            if (str == null) break;
                            A = str.Split('\t');
                            // End of file or a row with fewer than 2 fields closes the members
                            // table.
                            if (A.Length < 2) break;
                            string secMecc = "", materiale = "";
                            for (int i = 0; i < nn; i++)
                            {
                                // Within group i, column 5i is the member index, 5i+1 and 5i+2 are
                                // the start and end nodes, and 5i+4 is the section text. A blank
                                // index skips the group.
                                if (A[ind * i].Trim() != "")
                                {
                                    try
                                    {
                                        XmlNode nodo = mydoc.CreateElement("asta");
                                        MyAste.AppendChild(nodo);
                                        ((XmlElement)nodo).SetAttribute("numero", A[ind * i].Trim());
                                        TestoDaLeggere = A[ind * i + (4)].Trim();
                                        // The section text is first taken as a sezmecc number in
                                        // CARMECCASTE. That entry's mat gives a material class,
                                        // which becomes the numero of the ARCHIVIO_MATERIALI entry
                                        // with that classe. Without a matching sezmecc, the
                                        // material stays empty and the raw section text remains.
                                        XmlNode myNode4 = riferimenti.SelectSingleNode("CARMECCASTE/sezmecc[@numero='" + TestoDaLeggere + "']");
                                        secMecc = TestoDaLeggere;
                                        materiale = "";
                                        ((XmlElement)nodo).SetAttribute("sezione", secMecc);
                                        if (myNode4 != null)
                                        {
                                            if (myNode4.Attributes.GetNamedItem("mat") != null)
                                            {
                                                materiale = myNode4.Attributes.GetNamedItem("mat").Value;
                                            }
                                            XmlNode myNode5 = riferimenti.SelectSingleNode("ARCHIVIO_MATERIALI/materiale[@classe='" + materiale + "']");
                                            materiale = "";
                                            if (myNode5 != null)
                                            {
                                                materiale = "";
                                                if (myNode5.Attributes.GetNamedItem("numero") != null)
                                                {
                                                    materiale = (myNode5.Attributes.GetNamedItem("numero").Value);
                                                }
                                            }
                                            // The section text is also looked up by description in
                                            // ARCHIVIO_SEZIONI. On a match, the sezione attribute
                                            // is replaced by that entry's numero; otherwise the
                                            // raw text set above is kept.
                                            XmlNode myNode6 = riferimenti.SelectSingleNode("ARCHIVIO_SEZIONI/sezione[@descrizione='" + secMecc + "']");
                                            secMecc = "";
                                            if (myNode6 != null)
                                            {
                                                secMecc = "";
                                                if (myNode6.Attributes.GetNamedItem("numero") != null)
                                                    secMecc = (myNode6.Attributes.GetNamedItem("numero").Value);
                                            }
                                            if (secMecc != "")
                                            {
                                                ((XmlElement)nodo).SetAttribute("sezione", secMecc);
                                            }

                                        }
                                        ((XmlElement)nodo).SetAttribute("tipo", "asta");
                                        ((XmlElement)nodo).SetAttribute("Nodo_in", A[ind * i + (1)].Trim());
                                        ((XmlElement)nodo).SetAttribute("Nodo_fin", A[ind * i + (2)].Trim());
                                        ((XmlElement)nodo).SetAttribute("materiale", materiale);
                                        ((XmlElement)nodo).SetAttribute("Rot", "0");
                                    }
                                    catch (System.Exception er)
                                    {
                                        System.Windows.Forms.MessageBox.Show("impossibile leggere i dati delle aste \n" + er.Message);
                                    }
                                }
                            }
                        }
                        // When no mechanical-properties table was read, the user is told that
                        // member sections and materials could not be linked. The message names
                        // scalaU, the first timber class found, when there is one.
                        if (riferimenti.SelectSingleNode("CARMECCASTE") == null)
                        {
                            TestoDaLeggere = "Attenzione! Non è stato possibile individuare la sezione e il materiale delle aste in legno.\n";
                            TestoDaLeggere += "Verificare di aver stampato le 'Caratteristiche meccaniche aste'";
                            if (scalaU != "")
                            {
                                TestoDaLeggere += "E' stata assegnata di default il primo materiale legno in archivio : " + scalaU;
                            }
                            MessageBox.Show(TestoDaLeggere);
                        }
                    }
                    if (str == null) break;
                    #endregion
                    #region "lettura_casi_di_carico"
                    // Load cases are recognised by a header with Descrizione, Nome breve, Durata
                    // and Psi0. Each case is appended both to the xCondizioni_name element and to
                    // CondizioniCarico.
                    bool trovato6 = false;
                    if (str.Contains("Descrizione") && str.Contains("Nome breve") &&
                        str.Contains("Durata") && str.Contains("Psi0"))
                        trovato6 = true;
                    if (trovato6)
                    {
                        B = str.Split('\t');
                        XmlNode tipo = riferimenti.SelectSingleNode(xCondizioni_name);
                        if (tipo == null)
                        {
                            tipo = mydoc.CreateElement(xCondizioni_name); riferimenti.AppendChild(tipo);

                        }
                        // ind_dur is the column headed Durata, or column 3 when no such header
                        // exists.
                        ind = 0;
                        nn = 0;
                        int ind_dur = 3;
                        for (int i = 0; i < B.Length; i++)
                        {
                            if (B[i].Trim() == "Durata")
                            {
                                ind_dur = i; break;
                            }
                        }
                        nn2 = 0;
                        while (found)
                        {
                            try
                            {
                                str = inputStream.ReadLine();
                                // The table ends at end of file, at a line shorter than 5
                                // characters, or at a row with fewer than 4 fields.
                                if (str == null || str.Length < 5) break;
                                A = str.Split('\t');
                                if (A.Length < 4) break;
                                XmlNode nodo = mydoc.CreateElement("condizione");
                                tipo.AppendChild(nodo);
                                nn++;
                                // Column 0 is the description and column 1 the short name, which
                                // later combination headers are matched against. numero is a
                                // running count from 1.
                                TestoDaLeggere = A[nn2].Trim();
                                string id_name = A[nn2 + 1].Trim();
                                ((XmlElement)nodo).SetAttribute("numero", nn.ToString());
                                ((XmlElement)nodo).SetAttribute("descrizione", TestoDaLeggere);
                                ((XmlElement)nodo).SetAttribute("nome_breve", id_name);
                                value = A[ind_dur].ToLower().Trim();
                                // An empty duration is stored as istantanea.
                                if (value == "") value = "istantanea";
                                if (value == "medio") TestoDaLeggere = "media";
                                ((XmlElement)nodo).SetAttribute("durata", value);
                                // A case is seismic when its description contains sism, in any
                                // letter case.
                                string sisma = "0";
                                if (TestoDaLeggere.ToLower().Contains("sism"))
                                {
                                    sisma = "1";
                                }
                                ((XmlElement)nodo).SetAttribute("sisma", sisma);
                                CondizioneCarico = new clCarico();
                                try
                                {
                                    CondizioneCarico.numero = nn;
                                    CondizioneCarico.descrizione = TestoDaLeggere;
                                    CondizioneCarico.durata = 0;
                                    CondizioneCarico.nome = id_name;
                                    // durata becomes the first index of Arr_durate_carico whose
                                    // text shares its first three characters with the report's
                                    // duration. A duration text shorter than three characters
                                    // throws inside the inner catch for every entry and leaves the
                                    // index at 0.
                                    for (int i = 0; i < CondizioneCarico.Arr_durate_carico.Length; i++)
                                    {
                                        try
                                        {
                                            if (value.Substring(0, 3) == CondizioneCarico.Arr_durate_carico[i].Substring(0, 3))
                                            {
                                                CondizioneCarico.durata = i;
                                                break;
                                            }
                                        }
                                        catch { }
                                    }
                                    // Seismic cases instead get the last duration index and
                                    // combinazione_tipo 2, the same type given to seismic
                                    // combinations below.
                                    if (sisma == "1")
                                    {
                                        CondizioneCarico.durata = CondizioneCarico.Arr_durate_carico.Length - 1;
                                        CondizioneCarico.combinazione_tipo = 2;
                                    }
                                    CondizioniCarico.Add(CondizioneCarico);
                                }
                                catch { }
                            }
                            catch (System.Exception er)
                            {
                                System.Windows.Forms.MessageBox.Show("Impossibile leggere la condizioni di carico correttamente: \n\n" + er.Message);
                            }
                        }
                    }
                    if (str == null) break;
                    #endregion
                    #region "lettura_combinazioni_carico"
                    // tipoComb is reset on every pass, so it holds a family name only while the
                    // family line is the current line.
                    string tipoComb = "";
                    if (str.Contains("Il nome compatto della famiglia è "))
                    {
                        tipoComb = str.Replace("Il nome compatto della famiglia è ", "").Replace(".", "").Trim().ToUpper();
                    }
                    // In the combination table, columns 0 and 1 hold the number and name, and
                    // later columns carry coefficients whose headers are compared with load-case
                    // short names.
                    if (str.Contains("Nome") && str.Contains("Nome breve") && str.Contains("Pesi") && str.Contains("Port."))
                    {
                        B = str.Split('\t');
                        XmlNode MyCombinazioni = riferimenti.SelectSingleNode(xCombinazioni_name);
                        if (MyCombinazioni == null)
                        {
                            MyCombinazioni = mydoc.CreateElement(xCombinazioni_name); riferimenti.AppendChild(MyCombinazioni);
                        }
                        ind = 0;

                        nn = 0;
                        XmlNodeList list = MyCombinazioni.SelectNodes("combinazione");
                        // nn2 starts from the number of combinazione elements already present, so
                        // in member-force mode new entries in CombinazioniCarichi are numbered
                        // after the existing ones.
                        nn2 = list.Count;
                        string tipo_comb_ver_3_1_3 = tipoComb;
                        int num_condizioni = 0;
                        // num_condizioni counts the non-blank header cells from column 2 on. For a
                        // header whose cells from column 2 are Pesi, Port., G1 and Q1, it is 4.
                        for (int i = 2; i < B.Length; i++)
                        {
                            if (B[i].Trim() != "")
                                num_condizioni++;
                        }
                        double[] list_coeff = new double[num_condizioni];
                        while (found)
                        {
                            str = inputStream.ReadLine();
                            if (str == null || str.Length < 5) break;
                            // Only rows naming SLU or SLV are read, and the first row with neither
                            // ends the table. The limit state comes from the row itself, and SLV
                            // wins when both appear.
                            if (!str.Contains("SLU") && !str.Contains("SLV"))
                            {
                                tipo_comb_ver_3_1_3 = "";
                                break;
                            }

                            if (str.Contains("SLU")) tipo_comb_ver_3_1_3 = "SLU";
                            if (str.Contains("SLV")) tipo_comb_ver_3_1_3 = "SLV";
                            A = str.Split('\t');
                            if (A.Length < 4) break;
                            XmlNode nodo = mydoc.CreateElement("combinazione");
                            MyCombinazioni.AppendChild(nodo);
                            try
                            {
                                nn2++;
                                // With nn at 0, column 0 gives numero and column 1 gives both the
                                // description and the short name.
                                TestoDaLeggere = A[nn].Trim();
                                ((XmlElement)nodo).SetAttribute("numero", TestoDaLeggere);
                                ((XmlElement)nodo).SetAttribute("descrizione", A[nn + (1)].Trim());
                                ((XmlElement)nodo).SetAttribute("nome_breve", A[nn + (1)].Trim());
                                value = A[nn + (2)].ToLower().Trim();
                                TestoDaLeggere = "permanente";
                                string sisma = "0";
                                int ind_dur = 0;
                                // SLV combinations are seismic with duration index 4. Otherwise
                                // the duration is the largest among the columns from index 4 that
                                // have a non-zero coefficient and whose header is the short name
                                // of a load case.
                                if (tipo_comb_ver_3_1_3 == "SLV")
                                {
                                    sisma = "1";
                                    ind_dur = 4;
                                }
                                else
                                {
                                    // For example, with coefficients 1.3 under G1 (durata 0) and
                                    // 1.5 under Q1 (durata 2), ind_dur becomes 2. A column whose
                                    // coefficient is 0 or whose header matches no case is ignored,
                                    // and any exception while parsing a cell is swallowed.
                                    bool trovata_condizione = false;
                                    for (int i1 = 4; i1 < B.Length; i1++)
                                    {
                                        dummy = 0;
                                        try
                                        {
                                            dummy = clFunctionsGen.func_converti_string_to_db(A[i1].ToString());
                                            if (dummy != 0)
                                            {
                                                for (int i = 0; i < CondizioniCarico.Count; i++)
                                                {
                                                    if (B[i1] == CondizioniCarico[i].nome)
                                                    {
                                                        ind_dur = Math.Max(ind_dur, CondizioniCarico[i].durata);
                                                        trovata_condizione = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                          
                                ((XmlElement)nodo).SetAttribute("durata", CondizioneCarico.Arr_durate_carico[ind_dur]);
                                ((XmlElement)nodo).SetAttribute("sisma", sisma);
                                // A new clCarico stands for this combination in
                                // CombinazioniCarichi. Its durata is the index chosen above, and
                                // combinazione_tipo is 2 for seismic rows and 0 otherwise.
                                CondizioneCarico = new clCarico();
                                // Each row gets its own array of num_condizioni zeros, added to
                                // Combinazioni_valori before it is filled, so a cell that fails to
                                // parse keeps 0.
                                list_coeff = new double[num_condizioni];
                                Combinazioni_valori.Add(list_coeff);
                                for (int i = 2; i < B.Length; i++)
                                {
                                    if (B[i].Trim() == "") continue;
                                    dummy = 0;
                                    try
                                    {
                                        // The coefficient under header column i is stored at index
                                        // i - 2, so the value under column 4 goes to
                                        // list_coeff[2].
                                        dummy = clFunctionsGen.func_converti_string_to_db(A[i].ToString());
                                        list_coeff[i - 2] = dummy;
                                    }
                                    catch { }
                                }
                                try
                                {
                                    CondizioneCarico.numero = nn2;
                                    CondizioneCarico.descrizione = A[nn + (1)].Trim();
                                    CondizioneCarico.durata = ind_dur;
                                    CondizioneCarico.combinazione_tipo = 0;
                                    if (sisma == "1") CondizioneCarico.combinazione_tipo = 2;
                                    CombinazioniCarichi.Add(CondizioneCarico);
                                }
                                catch { }
                            }
                            catch { }
                        }
                    }
                    if (str == null) break;
                    #endregion
                    #region "lettura_valutazione_aste"
                    // trovato turns true at the heading of the combined member forces and stays
                    // true for the rest of the scan, which enables the table header test below.
                    if (str.Contains("Sollecitazioni aste in combinazioni di carico")) trovato = true;
                    // The M3 legend gives the unit as text split on *, with a force part and a
                    // length part. It is kept in unitaMisura for the scale factors.
                    if (str.Contains("M3:") && str.ToLower().Contains("componente m3 della sollecitazione dell'asta"))
                    {
                        TestoDaLeggere = str.ToLower().Replace("m3: componente m3 della sollecitazione dell'asta. [", "").Replace("]", "").Trim();
                        unitaMisura = TestoDaLeggere;
                    }
                    // The member-force table is matched by this exact tab-separated header,
                    // trailing tab included.
                    if (str == "Asta\tCont.\tPos.\tPosizione\tSoll.traslazionale\tSoll.rotazionale\t")
                    {
                        if (trovato)
                        {
                            A = str.Split('\t');
                            string tipo = "asta";
                            // Forces go under CARATTERISTICHE_COMBINATE_ASTE, into one
                            // CARATTERISTICHE_ASTE_COMBINAZIONE element with tipo asta, which is
                            // reused if already present.
                            XmlNode MyCarAsteCombinate = riferimenti.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                            if (MyCarAsteCombinate == null)
                            {
                                MyCarAsteCombinate = mydoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                                riferimenti.AppendChild(MyCarAsteCombinate);
                            }
                            XmlNode MyCarCarico = MyCarAsteCombinate.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE[@tipo='" + tipo + "']");
                            if (MyCarCarico == null)
                            {
                                MyCarCarico = mydoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE"); MyCarAsteCombinate.AppendChild(MyCarCarico);
                            }
                            // The next line supplies the column header B, where F1 is looked for;
                            // the line after it is the first data row.
                            str = inputStream.ReadLine();
                            if (str == null) break;
                            B = str.Split('\t');
                            ((XmlElement)MyCarCarico).SetAttribute("tipo", tipo);
                            nn = 0;
                            str = inputStream.ReadLine();
                            if (str == null) break;
                            A = str.Split('\t');
                            // These factors convert to kN and kNm. The force part gives scala_F
                            // (daN or kg 0.01, t 10, kN 1, N 0.001), and the length part gives a
                            // metre factor (cm 0.01, mm 0.001, m 1) multiplied into scala_M. For
                            // daN*cm, scala_M is 0.0001, so 5000 daN·cm becomes 0.5 kNm. An
                            // unknown unit leaves its factor at 0.
                            string[] testo = unitaMisura.Split('*');
                            double scala_F = 0, scala_M = 0;
                            if (testo[0].ToLower() == "dan" || testo[0].ToLower() == "kg") scala_F = 0.01;
                            if (testo[0].ToLower() == "t") scala_F = 10;
                            if (testo[0].ToLower() == "kn") scala_F = 1f;
                            if (testo[0].ToLower() == "n") scala_F = 0.001;
                            if (testo.Length > 1)
                            {
                                if (testo[1] == "cm") scala_M = 0.01;
                                if (testo[1] == "mm") scala_M = 0.001;
                                if (testo[1] == "m") scala_M = 1f;
                            }
                            scala_M = scala_F * scala_M;
                            ((XmlElement)MyCarCarico).SetAttribute("scalaM_orig", scala_M.ToString());
                            ((XmlElement)MyCarCarico).SetAttribute("scalaF_orig", scala_F.ToString());
                            ((XmlElement)MyCarCarico).SetAttribute("UM", "kN");
                            ((XmlElement)MyCarCarico).SetAttribute("UMm", "kNm");
                            ((XmlElement)MyCarCarico).SetAttribute("UM_orig", unitaMisura.Split('*')[0].Trim());
                            ((XmlElement)MyCarCarico).SetAttribute("UMm_orig", unitaMisura);
                            found = true;
                            ind = 0;
                            nn = 0;
                            // ind_N is the column headed F1; the six values N, Vy, Vx, T, My and
                            // Mx follow it in that order.
                            int ind_N = 0;
                            // Column 2 of each row holds a position code. 0 or 1 opens a new asta
                            // element for the start values, and 30 or 31 adds end values to the
                            // element opened last; rows with other codes are skipped.
                            int indice_comb = 2;
                            for (int i = 0; i < B.Length; i++)
                            {
                                if (B[i].Trim() == "F1")
                                    ind_N = i;
                            }
                            if (ind_N == 0) found = false;// the header doesn't contain 'F1'
                            string in_fin = "";
                            XmlNode nodo = MyCarAsteCombinate;
                            while (found)
                            {
                                // The current row is processed first and the next one is read at
                                // the end of the loop. A line shorter than 5 characters or a row
                                // with fewer than 10 fields ends the table.
                                if (str == null || str.Length < 5) break;
                                B = str.Split('\t');
                                if (B.Length < 10) break;
                                // Because ind stays 0, nn is recomputed for every row. It is 1
                                // when the first cell is blank, which shifts the member number,
                                // combination name and value columns right by one.
                                if (ind == 0)
                                {
                                    nn = 0;
                                    if (B[0].Trim() == "") nn = 1;
                                }
                                TestoDaLeggere = B[B.Length - 1];
                                if (B[indice_comb] == "1" || B[indice_comb] == "31" ||
                                    (B[indice_comb] == "0" || B[indice_comb] == "30"))
                                {
                                    // Only rows whose combination name in column 1 contains slu or
                                    // slv, in any letter case, are stored.
                                    if (B[1].ToLower().Contains("slu") || B[1].ToLower().Contains("slv"))
                                    {
                                        try
                                        {
                                            if (B[indice_comb] == "1" || B[indice_comb] == "0")
                                            {
                                                // The element gets the member number and combination
                                                // name. When a combinazione with that description
                                                // exists under COMBINAZIONI_CALCOLO, its numero,
                                                // combinazione_tipo, durata and attiva attributes
                                                // are copied too.
                                                nodo = mydoc.CreateElement("asta");
                                                MyCarCarico.AppendChild(nodo);
                                                ((XmlElement)nodo).SetAttribute("numero", B[nn].Trim());
                                                TestoDaLeggere = B[nn + (1)].Trim();
                                                ((XmlElement)nodo).SetAttribute("comb", TestoDaLeggere);
                                                XmlNode n = riferimenti.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@descrizione='" + TestoDaLeggere + "']");
                                                if (n != null)
                                                {
                                                    if (n.Attributes.GetNamedItem("numero") != null)
                                                    {
                                                        ((XmlElement)nodo).SetAttribute("combinazione", n.Attributes.GetNamedItem("numero").Value.ToString());
                                                    }
                                                    if (n.Attributes.GetNamedItem("combinazione_tipo") != null)
                                                    {
                                                        ((XmlElement)nodo).SetAttribute("combinazione_tipo", n.Attributes.GetNamedItem("combinazione_tipo").Value.ToString());
                                                    }
                                                    if (n.Attributes.GetNamedItem("durata") != null)
                                                    {
                                                        ((XmlElement)nodo).SetAttribute("durata", n.Attributes.GetNamedItem("durata").Value.ToString());
                                                    }
                                                    if (n.Attributes.GetNamedItem("attiva") != null)
                                                    {
                                                        ((XmlElement)nodo).SetAttribute("attiva", n.Attributes.GetNamedItem("attiva").Value.ToString());
                                                    }
                                                }
                                                in_fin = "in";
                                            }
                                            if (B[indice_comb] == "31" || B[indice_comb] == "30")
                                            {
                                                in_fin = "fin";
                                            }
                                            // Values are stored with the suffix _in or _fin. N, Vy
                                            // and Vx are scaled by scala_F, and T, My and Mx by
                                            // scala_M. Vy and Vx change sign at the start, My and
                                            // Mx at the end, and N and T keep the printed sign.
                                            // For example, a start Vy of 250 daN becomes -2.5.
                                            TestoDaLeggere = B[nn + ind_N].Trim();
                                            dummy = clFunctionsGen.func_converti_string_to_db(TestoDaLeggere) * scala_F;
                                            ((XmlElement)nodo).SetAttribute("N_" + in_fin, dummy.ToString());
                                            TestoDaLeggere = B[nn + ind_N + (1)].Trim();
                                            dummy = clFunctionsGen.func_converti_string_to_db(TestoDaLeggere) * scala_F;
                                            if (in_fin == "in") dummy = -dummy;
                                            ((XmlElement)nodo).SetAttribute("Vy_" + in_fin, dummy.ToString());
                                            TestoDaLeggere = B[nn + ind_N + (2)].Trim();
                                            dummy = clFunctionsGen.func_converti_string_to_db(TestoDaLeggere) * scala_F;
                                            if (in_fin == "in") dummy = -dummy;
                                            ((XmlElement)nodo).SetAttribute("Vx_" + in_fin, dummy.ToString());
                                            TestoDaLeggere = B[nn + ind_N + (3)].Trim();
                                            dummy = clFunctionsGen.func_converti_string_to_db(TestoDaLeggere) * scala_M;
                                            ((XmlElement)nodo).SetAttribute("T_" + in_fin, dummy.ToString());
                                            TestoDaLeggere = B[nn + ind_N + (4)].Trim();
                                            dummy = clFunctionsGen.func_converti_string_to_db(TestoDaLeggere) * scala_M;
                                            if (in_fin == "fin") dummy = -dummy;
                                            ((XmlElement)nodo).SetAttribute("My_" + in_fin, dummy.ToString());
                                            TestoDaLeggere = B[nn + ind_N + (5)].Trim();
                                            dummy = clFunctionsGen.func_converti_string_to_db(TestoDaLeggere) * scala_M;
                                            if (in_fin == "fin") dummy = -dummy;
                                            ((XmlElement)nodo).SetAttribute("Mx_" + in_fin, dummy.ToString());

                                        }
                                        catch (System.Exception er)
                                        {
                                            System.Windows.Forms.MessageBox.Show("impossibile leggere i dati dell'elemento " +
                                                tipo + " : \n" + er.Message);
                                        }
                                    }
                                }
                                str = inputStream.ReadLine();
                                if (str == null || str.Length < 5) break;
                            }
                        }
                    }
                    if (str == null) break;
                    #endregion
                    // Reading the next line here means the line that closed a table is never
                    // tested by the blocks above it.
                    str = inputStream.ReadLine();
                    if (str == null) break;
                    // DoEvents lets the form repaint and respond while a long report is read.
                    System.Windows.Forms.Application.DoEvents();
                }
                // After a full import, ARCHIVIO_SEZIONI is rebuilt from the member mechanical
                // properties, member materials are filled in, reaction maxima are copied, and the
                // coefficient matrix is built.
                if (modo != "sollecitazioni")
                {
                    {
                        XmlNode nodo_aste, nodo_sec, nodo_sec1;
                        // ARCHIVIO_SEZIONI is replaced by a new element in mm. It is placed first
                        // under ROOT when CARMECCASTE exists and last otherwise.
                        nodo_aste = riferimenti.SelectSingleNode("ARCHIVIO_SEZIONI");
                        nodo_sec = riferimenti.SelectSingleNode("ARCHIVIO_SEZIONI_LEGNO");
                        nodo_sec1 = riferimenti.SelectSingleNode("CARMECCASTE");
                        if (nodo_aste != null)
                        { riferimenti.RemoveChild(nodo_aste); }

                        nodo_aste = mydoc.CreateElement("ARCHIVIO_SEZIONI");
                        if (nodo_sec1 != null) riferimenti.PrependChild(nodo_aste);
                        else riferimenti.AppendChild(nodo_aste);
                        // scalaF ends at 1 because unitaMisura is emptied first. The sizes copied
                        // below were converted to mm when the timber table was read.
                        scalaF = 1;
                        unitaMisura = "";
                        if (unitaMisura.ToLower() == "m") scalaF = 1000;
                        if (unitaMisura.ToLower() == "cm") scalaF = 10;
                        ((XmlElement)nodo_aste).SetAttribute("UM", "mm");
                        if (nodo_sec1 != null)
                        {
                            // Each sezmecc gives one sezione with the same numero. When its sez
                            // text equals the description of a timber section, b, h, description
                            // and type are copied from that section. Any error on an entry, such
                            // as a missing attribute, silently skips the rest of that entry.
                            foreach (XmlNode n1 in nodo_sec1.ChildNodes)
                            {
                                try
                                {
                                    XmlNode Sezione = mydoc.CreateElement("sezione"); nodo_aste.AppendChild(Sezione);
                                    ((XmlElement)Sezione).SetAttribute("numero", n1.Attributes.GetNamedItem("numero").Value);
                                    TestoDaLeggere = "";
                                    if (n1.Attributes.GetNamedItem("sez") != null)
                                        TestoDaLeggere = n1.Attributes.GetNamedItem("sez").Value;
                                    ((XmlElement)Sezione).SetAttribute("sez", TestoDaLeggere);
                                    ((XmlElement)Sezione).SetAttribute("descrizione", "");
                                    ((XmlElement)Sezione).SetAttribute("tipo", "");
                                    if (nodo_sec != null)
                                    {
                                        XmlNode n5 = nodo_sec.SelectSingleNode("sezione[@descrizione='" + TestoDaLeggere + "']");
                                        if (n5 != null)
                                        {
                                            double dummy2 = clFunctionsGen.func_converti_string_to_db(n5.Attributes.GetNamedItem("b").Value);
                                            TestoDaLeggere = (scalaF * dummy2).ToString();
                                            ((XmlElement)Sezione).SetAttribute("b", TestoDaLeggere);
                                            dummy2 = clFunctionsGen.func_converti_string_to_db(n5.Attributes.GetNamedItem("h").Value);
                                            TestoDaLeggere = (scalaF * dummy2).ToString();
                                            ((XmlElement)Sezione).SetAttribute("h", TestoDaLeggere);
                                            ((XmlElement)Sezione).SetAttribute("descrizione", n5.Attributes.GetNamedItem("descrizione").Value);
                                            ((XmlElement)Sezione).SetAttribute("tipo", n5.Attributes.GetNamedItem("tipo").Value);
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        // All members are revisited only when the first member has no material.
                        // Each member's sezione is looked up as a sezmecc number, and that entry's
                        // mat class becomes the numero of the material with that classe.
                        XmlNode mmm = riferimenti.SelectSingleNode("ASTE/asta");
                        if (mmm != null)
                        {
                            TestoDaLeggere = "";
                            if (mmm.Attributes.GetNamedItem("materiale") != null)
                                TestoDaLeggere = mmm.Attributes.GetNamedItem("materiale").Value;
                            if (TestoDaLeggere == "")
                            {
                                foreach (XmlNode n in riferimenti.SelectNodes("ASTE/asta"))
                                {
                                    value = "";
                                    if (n.Attributes.GetNamedItem("sezione") != null)
                                        value = n.Attributes.GetNamedItem("sezione").Value;
                                    XmlNode n1 = riferimenti.SelectSingleNode("CARMECCASTE/sezmecc[@numero='" + value + "']");
                                    if (n1 != null)
                                    {
                                        value = "";
                                        if (n1.Attributes.GetNamedItem("mat") != null)
                                            value = n1.Attributes.GetNamedItem("mat").Value;
                                        if (value != "")
                                        {
                                            nodo_aste = riferimenti.SelectSingleNode("ARCHIVIO_MATERIALI/materiale[@classe='" + value + "']");
                                            if (nodo_aste != null)
                                            {
                                                if (nodo_aste.Attributes.GetNamedItem("numero") != null)
                                                    ((XmlElement)n).SetAttribute("materiale", (nodo_aste.Attributes.GetNamedItem("numero").Value));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // When a REAZIONI_VINCOLARI element exists, row 0 of
                        // Reazioni_Vincolari_Max gives the unit. Rows 1 to 7 give, for Fx, Fy,
                        // Fxy, Fz, Mx, My and Mz in turn, the maximum, its 3D node and its
                        // combination.
                        mmm = riferimenti.SelectSingleNode("REAZIONI_VINCOLARI");
                        if (mmm != null)
                        {
                            int ind_reazioni = 0;
                            ((XmlElement)mmm).SetAttribute("UM", Reazioni_Vincolari_Max[ind_reazioni, 0]);
                            ind_reazioni++;
                            ((XmlElement)mmm).SetAttribute("Fx_max", Reazioni_Vincolari_Max[ind_reazioni, 0]);
                            ((XmlElement)mmm).SetAttribute("Fx_max_nodo3D", Reazioni_Vincolari_Max[ind_reazioni, 1]);
                            ((XmlElement)mmm).SetAttribute("Fx_max_comb", Reazioni_Vincolari_Max[ind_reazioni, 2]);
                            ind_reazioni++;
                            ((XmlElement)mmm).SetAttribute("Fy_max", Reazioni_Vincolari_Max[ind_reazioni, 0]);
                            ((XmlElement)mmm).SetAttribute("Fy_max_nodo3D", Reazioni_Vincolari_Max[ind_reazioni, 1]);
                            ((XmlElement)mmm).SetAttribute("Fy_max_comb", Reazioni_Vincolari_Max[ind_reazioni, 2]);
                            ind_reazioni++;
                            ((XmlElement)mmm).SetAttribute("Fxy_max", Reazioni_Vincolari_Max[ind_reazioni, 0]);
                            ((XmlElement)mmm).SetAttribute("Fxy_max_nodo3D", Reazioni_Vincolari_Max[ind_reazioni, 1]);
                            ((XmlElement)mmm).SetAttribute("Fxy_max_comb", Reazioni_Vincolari_Max[ind_reazioni, 2]);
                            ind_reazioni++;
                            ((XmlElement)mmm).SetAttribute("Fz_max", Reazioni_Vincolari_Max[ind_reazioni, 0]);
                            ((XmlElement)mmm).SetAttribute("Fz_max_nodo3D", Reazioni_Vincolari_Max[ind_reazioni, 1]);
                            ((XmlElement)mmm).SetAttribute("Fz_max_comb", Reazioni_Vincolari_Max[ind_reazioni, 2]);
                            ind_reazioni++;
                            ((XmlElement)mmm).SetAttribute("Mx_max", Reazioni_Vincolari_Max[ind_reazioni, 0]);
                            ((XmlElement)mmm).SetAttribute("Mx_max_nodo3D", Reazioni_Vincolari_Max[ind_reazioni, 1]);
                            ((XmlElement)mmm).SetAttribute("Mx_max_comb", Reazioni_Vincolari_Max[ind_reazioni, 2]);
                            ind_reazioni++;
                            ((XmlElement)mmm).SetAttribute("My_max", Reazioni_Vincolari_Max[ind_reazioni, 0]);
                            ((XmlElement)mmm).SetAttribute("My_max_nodo3D", Reazioni_Vincolari_Max[ind_reazioni, 1]);
                            ((XmlElement)mmm).SetAttribute("My_max_comb", Reazioni_Vincolari_Max[ind_reazioni, 2]);
                            ind_reazioni++;
                            ((XmlElement)mmm).SetAttribute("Mz_max", Reazioni_Vincolari_Max[ind_reazioni, 0]);
                            ((XmlElement)mmm).SetAttribute("Mz_max_nodo3D", Reazioni_Vincolari_Max[ind_reazioni, 1]);
                            ((XmlElement)mmm).SetAttribute("Mz_max_comb", Reazioni_Vincolari_Max[ind_reazioni, 2]);
                            Reazioni_Vincolari_Max[0, 1] = "";
                        }

                        // Matr_Comb_carichi has one row per load case, and one column per
                        // combination plus a first column for the case short name; with 2 cases
                        // and 3 combinations it is 2 by 4. The case count is the length of the
                        // last coefficient array, so at least one combination row must have been
                        // read; otherwise the outer handler reports the error.
                        int num_comb = CombinazioniCarichi.Count;
                        int num_cond = Combinazioni_valori[Combinazioni_valori.Count - 1].Length;
                        Matr_Comb_carichi = new string[num_cond, num_comb + 1];
                        try
                        {
                            for (int i = 0; i < num_cond; i++)
                            {
                                Matr_Comb_carichi[i, 0] = CondizioniCarico[i].nome;
                                // A coefficient missing from a shorter array is written as 0. An
                                // index error caused by having fewer load cases than rows stops
                                // the fill silently and leaves the later cells null.
                                for (int j1 = 0; j1 < num_comb; j1++)
                                {
                                    TestoDaLeggere = "0";
                                    if (i < Combinazioni_valori[j1].Length)
                                    {
                                        TestoDaLeggere = Combinazioni_valori[j1][i].ToString();
                                    }
                                    Matr_Comb_carichi[i, j1 + 1] = TestoDaLeggere;
                                }
                            }
                        }
                        catch { }

                    }
                }
            }
            catch (System.Exception er)
            {
                System.Windows.Forms.MessageBox.Show("Errore nella lettura dei dati Sismicad. \n " + er.Message);
            }
            finally
            {
                // The reader is closed on every path out of the scan, before the document is
                // saved.
                inputStream.Close();
                inputStream.Dispose();
            }
            try
            {
                // The document is saved even after a scan error, so whatever was read is kept. A
                // failed save is only reported.
                mydoc.Save(fileDatiCDS);
            }
            catch (System.Exception er)
            {

                System.Windows.Forms.MessageBox.Show("Impossibile salvare il file dati Sismicad\n" + er.Message);
            }
            inputStream = new StreamReader(fileDat_larix_att);

            try
            {
                inputStream.Close();
                inputStream.Dispose();
            }
            catch { }
            try
            {
                // fileDat_larix_att and fileDat1 name the same temporary text file, and errors
                // while deleting it are ignored.
                System.IO.File.Delete(fileDat_larix_att);
                System.IO.File.Delete(fileDat1);
            }
            catch
            {
            }
            // The form is refreshed for member data and marked as unsaved.
            imposta_form("asta");
            PG1_compila("", "");
            saved = false;
            // imposto la lettura delle combinazioni in caso di dati presenti
            string messaggio = "";
            // A second import of member forces is offered after a full import that found no force
            // element, or in either mode when the force element exists but is empty. Answering yes
            // runs carica_dati_SwGen in sollecitazioni mode.
            XmlNode myNode = riferimenti.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (myNode == null && modo != "sollecitazioni")
            {
                messaggio = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            }
            if (myNode != null && myNode.ChildNodes.Count == 0)
            {
                messaggio = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            }
            if (messaggio != "")
            {
                DialogResult DiagRisult = MessageBox.Show(messaggio, "import dati sollecitazioni Sismicad", MessageBoxButtons.YesNo);
                if (DiagRisult == DialogResult.Yes)
                {
                    carica_dati_SwGen("", "sollecitazioni", "Sismicad");
                }

            }
        }
    }
}
