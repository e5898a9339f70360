/*
 * Reads a Dolmen calculation report into the XML data file at fileXmlSwGen_temp, under its ROOT
 * element, converting the report first to a temporary text file when its name does not end in
 * ".txt". A first pass only counts lines for the progress bar. A second pass walks the text once,
 * and each recognised heading reads its own block with further ReadLine calls: units, materials,
 * service class, duration classes, load cases, rectangular sections and the member tables after
 * "verifiche". The unit line must come before the blocks it scales, because fl, fx and fm are set
 * there and used later for section sizes, forces and moments. After the XML is saved, the
 * temporary copy is deleted and the user may be asked whether to load member actions or to start
 * an automatic member import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows;
using System.Linq;
using System.Windows.Forms;


namespace ixraVel
{
    public partial class frmImportCDS : System.Windows.Forms.Form
    {
        /// <summary>
        /// modo decides what is cleared and what is required. "input" or an empty string empties
        /// ROOT and rebuilds it. "sollecitazioni" needs the XML file to exist already and replaces
        /// only CARATTERISTICHE_COMBINATE_ASTE. Any other value clears nothing but still parses the
        /// whole report into whatever the XML already holds.
        /// </summary>
        private void file_carica_dati_Dolmen_Precedenti(string modo)
        {
            // The random suffix, 0 to 99999, names the temporary text copy next to fileDat. With
            // fileDat "job.dat" and a draw of 4217, the copy is "job_Dolmen_4217.dat" in the same
            // folder.
            Random rnd1 = new Random();
            int indice_file_casuale = rnd1.Next(0, 100000);
            string file_temp_0 = Path.ChangeExtension(fileDat, null) + "_Dolmen_" + indice_file_casuale.ToString() + ".dat";
            // Nothing later in this method changes the label, so it keeps this text after the
            // import.
            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe Dolmen - " + fileSwGen + " in corso....";
            // fileRTF is both the file handed to the converter and the value stored in ROOT's
            // fileRTF attribute. In sollecitazioni mode both refer to fileSwGen_Sollecitazioni,
            // while the extension test below still looks at fileSwGen.
            fileRTF = fileSwGen;
            if (modo == "sollecitazioni")
            {
                fileRTF = fileSwGen_Sollecitazioni;
            }

            //i file diversi da .txt (rtf, .TXT) vengono convertiti in un file di testo temporaneo
            FileInfo ff1 = new FileInfo(fileSwGen);
            string strFile = fileSwGen;
            // A .txt is parsed as it is. Any other input (an .rtf, or a name ending in upper-case
            // .TXT) is converted through file_RTF_txt into the temporary copy, which is the file
            // parsed for it.
            if (ff1.Extension != ".txt")
            {
                file_RTF_txt(fileRTF, file_temp_0);
            }
            if ( ff1.Extension != ".txt")
            {
                strFile = file_temp_0;
            }

            // Reached when a .txt report is missing or when the conversion left no temporary file.
            // The method returns before the XML is opened, so nothing is changed.
            if (!System.IO.File.Exists(strFile))
            {
                System.Windows.Forms.MessageBox.Show("Impossibile leggere il file " + strFile, "warning");
                return;
            }

            StreamReader fileio = new StreamReader(strFile);

            #region Inserimento valori nel progress bar
            fileio.Close();
            fileio.Dispose();
            // A full read that only counts lines, so that progressbar.Maximum can be set later.
            // The file is reopened for parsing and read again from its first line.
            int nLinee = 0;
            fileio = new StreamReader(strFile);
            string line1 = "";
            while ((line1 = fileio.ReadLine()) != null)
            {
                nLinee = nLinee + 1;
            }

            fileio.Close();
            fileio.Dispose();

            #endregion  Inserimento valori nel progress bar

            // exc stays true only when reopening the file throws. The message then shows the
            // exception text and the method returns with the XML untouched.
            bool exc = true;
            try
            {
                fileio = new StreamReader(strFile);
                exc = false;
            }
            catch (Exception excc)
            {
                System.Windows.Forms.MessageBox.Show("impossibile aprire il file di testo per dati Dolmen. \n" + excc.Message);
            }

            if (exc) return;

            // um, um_l and um_m hold the force, length and moment units from the "Unità di misura"
            // line. They stay empty until that line is read, so attributes set from them earlier,
            // such as those on SOLLECITAZIONI_PROGRESSIVE before the loop, are written empty.
            string strline = "";
            string um = "";
            string um_l = "";
            string um_m = "";
            // ciclo is never set to false here, so every while (ciclo) loop below ends only
            // through a break.
            bool ciclo = true;
            // indice_riga counts the ReadLine calls made after the first line of the parse, and
            // the member tables move the progress bar to it.
            int indice_riga = 0;
            // indice_var is the column of the first data cell. A row that begins with '|' has an
            // empty first cell after Split, and the table blocks set indice_var to 1 when they see
            // that.
            int indice_var = 0;

            string fileSwGen_temp1 = fileXmlSwGen_temp;

            XmlDocument xmlfiletemp = new XmlDocument();


            //se comunque non esiste il file
            if (!System.IO.File.Exists(fileSwGen_temp1) && modo == "sollecitazioni")
            {
                // The stress import adds to data from an earlier input import, so it stops with a
                // message rather than creating an empty file.
                System.Windows.Forms.MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
                return;
            }

            //se comunque non esiste il file
            if (!System.IO.File.Exists(fileSwGen_temp1))
            {
                // In any other mode a missing file is created by crea_xmlDatiCDS and then checked
                // again, so a failed creation ends the method with a message.
                crea_xmlDatiCDS();
            }

            if (!System.IO.File.Exists(fileSwGen_temp1))
            {
                System.Windows.Forms.MessageBox.Show("Impossibile creare il file di dati Dolmen");
                return;
            }

            // Load is not inside a try in this method, so an unreadable or malformed XML file
            // raises its exception to the caller.
            xmlfiletemp.Load(fileSwGen_temp1);
            // A document without a ROOT element gets one appended, and every node this import
            // writes goes under it.
            System.Xml.XmlNode nodexmltemp = xmlfiletemp.SelectSingleNode("ROOT");
            if (nodexmltemp == null)
            {
                nodexmltemp = xmlfiletemp.CreateElement("ROOT");
                xmlfiletemp.AppendChild(nodexmltemp);
            }
            #region Apertura mascherina
            ((XmlElement)nodexmltemp).SetAttribute("fileRTF", fileRTF);

            ((XmlElement)nodexmltemp).SetAttribute("sw", "Dolmen");
            #endregion Apertura mascherina


            #region variabili ciclo
            string testoRiga = "";
            double conv = 0;
            #endregion

            #region cancella nodi xml
            XmlNode nodett;
            XmlNode node;
            XmlNode node1;
            int i = 0;

            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();
            // combinazioni becomes true at the "verifiche" line and is never reset, so every later
            // line of the report goes through the member-action block.
            bool combinazioni = false;
            this.CombinazioniCarichi.Clear();
            CondizioniCarico = new List<clCarico>();
            ListCoeffCombinazioni = new List<clCombinazioneCarico>();
            // carico1 is scratch used while reading the duration classes, only for its durata and
            // its Arr_durate_carico names.
            clCarico carico1 = new clCarico();
            // Each known section is removed first and then ROOT is emptied outright, so the parse
            // below rebuilds every section from the report alone.
            if (modo == "input" || modo == "")
            {
                #region cancello il nodo ARCHIVIO_MATERIALI
                nodett = nodexmltemp.SelectSingleNode("ARCHIVIO_MATERIALI");
                if (nodett != null)
                {
                    nodett.ParentNode.RemoveChild(nodett);
                }
                #endregion
                #region cancello il nodo ARCHIVIO_SEZIONI
                nodett = nodexmltemp.SelectSingleNode("ARCHIVIO_SEZIONI");
                if (nodett != null)
                {
                    nodett.ParentNode.RemoveChild(nodett);
                }
                #endregion
                #region cancello il nodo nodes
                nodett = nodexmltemp.SelectSingleNode("NODI3D");
                if (nodett != null)
                {
                    nodett.ParentNode.RemoveChild(nodett);
                }
                #endregion
                #region cancello il nodo beams
                nodett = nodexmltemp.SelectSingleNode("ASTE");
                if (nodett != null)
                {
                    nodett.ParentNode.RemoveChild(nodett);
                }
                #endregion
                #region cancello il nodo combinazioni_di_carico
                nodett = nodexmltemp.SelectSingleNode(xCombinazioni_name);
                if (nodett != null)
                {
                    nodett.ParentNode.RemoveChild(nodett);
                }
                #endregion
                #region cancello il nodo CARATTERISTICHE_COMBINATE_ASTE
                nodett = nodexmltemp.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if (nodett != null)
                {
                    nodett.ParentNode.RemoveChild(nodett);
                }
                #endregion
                #region cancello il nodo CARATTERISTICHE_COMBINATE_ASTE_TOT
                nodett = nodexmltemp.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE_TOT");
                if (nodett != null)
                {
                    nodett.ParentNode.RemoveChild(nodett);
                }
                #endregion cancello il nodo CARATTERISTICHE_COMBINATE_ASTE_TOT
                #region cancello tutto il file
                nodexmltemp.RemoveAll();
                #endregion
            }
            // The stress import keeps materials, sections, members and combinations from the input
            // pass and replaces only the combined member actions.
            if (modo == "sollecitazioni")
            {
                #region cancello il nodo CARATTERISTICHE_COMBINATE_ASTE
                nodett = nodexmltemp.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if (nodett != null)
                {
                    nodett.ParentNode.RemoveChild(nodett);
                }
                #endregion
            }

            // One row per duration code 0 to 4, filled by the class table. Column 0 holds the
            // duration name from Arr_durate_carico, column 1 the comma-wrapped case list and
            // column 2 kmod as text. Rows for classes that never appear stay null, and the later
            // lookup skips them.
            string[,] arr_casi_durate = new string[5, 3];
            #endregion cancella nodi xml
            // The bar runs from 0 to the line total of the first pass. The member tables move it
            // to indice_riga as they read.
            this.progressbar.Minimum = 0;

            progressbar.Maximum = nLinee;

            progressbar.Value = 0;
            try
            {
                // fx, fm and fl scale forces, moments and lengths to kN, kNm and mm. They start at
                // 1, so a report whose units match none of the cases below is stored unscaled.
                double fx = 1; double fm = 1; double fl = 1;
                #region partizione dati XML
                // Each container is looked up and created if missing, and after the input clearing
                // all four are new. node_xCombinazioni and nodeCarichin3d_FEM_Loads are kept as
                // references, because the member tables add combinations and look up load cases
                // through them.
                XmlNode root = nodexmltemp;
                XmlNode node_xCombinazioni = root.SelectSingleNode(xCombinazioni_name);
                XmlNode nodeCarichi_Aste_Energie = root.SelectSingleNode("CASI_CARICO_DURATE");
                XmlNode nodeCarichin3d_FEM_Loads = root.SelectSingleNode("CASI_CARICO");
                XmlNode nodeSoll_Progressive = root.SelectSingleNode("SOLLECITAZIONI_PROGRESSIVE");
                if (node_xCombinazioni == null)
                {
                    node_xCombinazioni = xmlfiletemp.CreateElement(xCombinazioni_name);
                    root.AppendChild(node_xCombinazioni);
                }
                if (nodeCarichi_Aste_Energie == null)
                {
                    nodeCarichi_Aste_Energie = xmlfiletemp.CreateElement("CASI_CARICO_DURATE");
                    root.AppendChild(nodeCarichi_Aste_Energie);
                }
                if (nodeCarichin3d_FEM_Loads == null)
                {
                    nodeCarichin3d_FEM_Loads = xmlfiletemp.CreateElement("CASI_CARICO");
                    root.AppendChild(nodeCarichin3d_FEM_Loads);
                }
                if (nodeSoll_Progressive == null)
                {
                    nodeSoll_Progressive = xmlfiletemp.CreateElement("SOLLECITAZIONI_PROGRESSIVE");
                    root.AppendChild(nodeSoll_Progressive);
                }

                ((XmlElement)nodeSoll_Progressive).SetAttribute("UM_orig", um);
                ((XmlElement)nodeSoll_Progressive).SetAttribute("UM", "kN");
                ((XmlElement)nodeSoll_Progressive).SetAttribute("UMm_orig", um_m);
                ((XmlElement)nodeSoll_Progressive).SetAttribute("UMm", "kNm");

                // decimali is the cut below which a reading counts as zero. A reading of 0.00005
                // is stored as 0, and the test is made before unit scaling.
                double decimali = 0.0001;
                // The combination and load lists are emptied again here, so the parse always
                // starts from empty lists.
                this.CombinazioniCarichi.Clear();
                CondizioniCarico = new List<clCarico>();
                ListCoeffCombinazioni = new List<clCombinazioneCarico>();


                #endregion partizione dati XML
                #region Elaborazione file
                // The main loop tests the current line against each heading in a fixed order. A
                // matched block reads on with its own ReadLine calls and leaves strline on the
                // first line after it, and that line still meets the later tests in the same pass
                // before the loop's closing ReadLine moves on. A heading that ends a block is
                // therefore recognised only if its test comes later in this order.
                strline = fileio.ReadLine(); //riga based on 1 invece di quella based 0 del vettore                   
                while (strline != null)
                {
                    #region UNITA DI MISURA
                    // The test ignores case, but the Replace below matches "Unità di misura"
                    // exactly, so the heading words are removed only with that capitalisation.
                    if (strline.Trim().ToLower().StartsWith("unità di misura"))
                    {
                        // Once spaces and colons are removed, the fields are split on ';'. "Unità
                        // di misura: cm; daN; x; daNcm" gives cm, daN, x and daNcm, so um_l is cm,
                        // um is daN and um_m is daNcm. The third field is not read.
                        string temp1 = strline.Replace("Unità di misura", "").Replace(":", "").Replace(" ", "").Trim();

                        string[] arr1 = temp1.Split(';');
                        // UM_orig keeps the units as written. A later unit line overwrites the
                        // attributes on the same node.
                        node = nodexmltemp.SelectSingleNode("UM_orig");
                        if (node == null)
                        {
                            node = xmlfiletemp.CreateElement("UM_orig");
                            nodexmltemp.AppendChild(node);
                        }
                        if (arr1.Length > 0)
                        {
                            um_l = arr1[0];
                            ((XmlElement)node).SetAttribute("UML", um_l);
                        }
                        if (arr1.Length > 1)
                        {
                            um = arr1[1];
                            ((XmlElement)node).SetAttribute("UM", um);
                        }
                        if (arr1.Length > 3)
                        {
                            um_m = arr1[3];
                            ((XmlElement)node).SetAttribute("UMm", um_m);
                        }
                        //fattore di cnversione per l'unita di lunghezza globale
                        if (um_l == "cm") fl = 10.0;
                        // fl turns lengths into mm: cm gives 10 and m gives 1000. The comparison
                        // is case-sensitive, and any other unit leaves fl at its previous value.
                        if (um_l == "m") fl = 1000.0;
                        // fx turns forces into kN: N gives 0.001, t gives 10, and kg or daN give
                        // 0.01. With daN, a reading of 500 becomes 5. Other units keep the
                        // previous fx.
                        if (um.ToLower() == "n") fx = 0.001;
                        if (um.ToLower() == "t") fx = 10.0;
                        if (um.ToLower() == "kg" || um.ToLower() == "dan") fx = 0.01;


                        conv = 1.0;
                        // The length part of the moment unit scales the value and the force part
                        // (the unit without its trailing m, cm or mm) is applied on top. For
                        // example, "daNcm" matches "cm" (conv 0.01) and "dan" (0.01), so fm ends
                        // up 0.0001. "kNm" gives 1.
                        if (um_m.ToLower().Contains("mm")) conv = 0.001;
                        if (um_m.ToLower().Contains("cm")) conv = 0.01;

                        // TrimEnd strips every trailing c and m and leaves the force part. "nmm"
                        // gives "n", so fm is 0.001 times conv 0.001, which is 0.000001. "tm"
                        // gives "t", so fm is 10. "knm" gives "kn", which matches no case, so fm
                        // keeps its previous value.
                        string um_f = um_m.ToLower().TrimEnd('c', 'm');
                        if (um_f == "n") fm = 0.001;
                        if (um_f == "t") fm = 10.0;
                        if (um_f == "kg" || um_f == "dan") fm = 0.01;
                        // fm is multiplied in place and never reset, so a second unit line scales
                        // it again on top of the first result.
                        fm = conv * fm;
                    }
                    #endregion
                    #region MATERIALI
                    if (strline == null) break;
                    // The material block reads at most 100 further lines. Blank lines are skipped
                    // but still count toward the 100. The block ends at the first line with
                    // neither ':' nor '=', which stays in strline for the later tests.
                    if (strline.ToLower().Trim() == "materiale") //dati materiale
                    {
                        node = nodexmltemp.SelectSingleNode("ARCHIVIO_MATERIALI");
                        if (node == null)
                        {
                            node = xmlfiletemp.CreateElement("ARCHIVIO_MATERIALI");
                            nodexmltemp.AppendChild(node);
                        }
                        ((XmlElement)node).SetAttribute("UM", um);
                        string descr_materiale = "";
                        i = 0;
                        while (i < 100)
                        {
                            i++;
                            strline = fileio.ReadLine();
                            indice_riga++;
                            if (strline == null) break;
                            if (strline.Trim() == "") continue;


                            if (!strline.Contains(":") && !strline.Contains("="))
                            {
                                break;
                            }

                            testoRiga = strline.Replace(" ", "").ToLower();
                            // descr_materiale is kept from the "descrizione:" line for the
                            // following "norma:...classe:" line, which uses it.
                            if (strline.Replace(" ", "").ToLower().StartsWith("descrizione:"))
                            {
                                try
                                {
                                    // Only the text between the first colon and any second one is
                                    // kept, trimmed.
                                    descr_materiale = strline.Split(':')[1].Trim();
                                }
                                catch
                                {
                                }
                            }
                            // A material element is written only at the line holding both "norma:"
                            // and "classe:", so a description with no such line after it produces
                            // nothing.
                            if (testoRiga.Contains("norma:") && testoRiga.Contains("classe:"))
                            {
                                // numero is the child count just after the append, so materials
                                // are numbered 1, 2, 3 in report order.
                                nodett = xmlfiletemp.CreateElement("materiale");
                                node.AppendChild(nodett);
                                ((XmlElement)nodett).SetAttribute("numero", node.ChildNodes.Count.ToString());
                                ((XmlElement)nodett).SetAttribute("descrizione", descr_materiale);
                                String desc_tipo = "";
                                // The later tests win: a description containing both "lamellare"
                                // and "conif" gets "conifera", and one with none of the three
                                // words leaves desc_tipo empty. Every material is stored with tipo
                                // "legno".
                                if (descr_materiale.ToLower().Contains("lamellare")) desc_tipo = "lamellare";
                                if (descr_materiale.ToLower().Contains("conif")) desc_tipo = "conifera";
                                if (descr_materiale.ToLower().Contains("latif")) desc_tipo = "latifoglie";
                                ((XmlElement)nodett).SetAttribute("desc_tipo", desc_tipo);
                                ((XmlElement)nodett).SetAttribute("codice", "");
                                string sPreno_mat = "legno";
                                ((XmlElement)nodett).SetAttribute("tipo", sPreno_mat);
                                //determino la classe del materiale
                                string[] arr1 = testoRiga.Split(':');
                                // The class is whatever follows the last colon of the lowercase
                                // line without spaces, so "norma:x;classe:gl28h" gives "gl28h". A
                                // case-insensitive match in frmMain.ArchivioMaterialeLegno
                                // replaces it with the archive's spelling. With no match the user
                                // is told, and GL24h is stored.
                                string classe_d = arr1[arr1.Length - 1].Trim();
                                bool trovato = false;
                                foreach (clMaterialeLegno m1 in frmMain.ArchivioMaterialeLegno)
                                {
                                    if (m1.classe.ToLower() == classe_d.ToLower())
                                    {
                                        classe_d = m1.classe;
                                        trovato = true;
                                        break;
                                    }
                                }
                                if (!trovato)
                                {
                                    MessageBox.Show("Dall'archivio materiali legno non è stato possibile ricavare la classe del legno per il materiale " + arr1[0].Trim() + ".\n Verrà assegnata di default la classe Gl24h.\nSarà possibile successivamente modificare la classe nella definizione della connessione");
                                    classe_d = "GL24h";
                                }
                                ((XmlElement)nodett).SetAttribute("classe", classe_d);
                                // Cleared so that a following material without its own description
                                // line is stored with an empty description.
                                descr_materiale = "";
                            }
                        }
                        if (strline == null) break; ;
                    }

                    #endregion MATERIALI
                    #region DATI GENERALI

                    // The test is made on the lowercase line without trimming, so the words must
                    // start the line. Each ';' part is read as key:value or key=value and stored
                    // on DATI, with spaces in the key turned into underscores. For example,
                    // "Classe di servizio: 1" gives Classe_di_servizio="1". Parts without a
                    // separator are skipped.
                    if (strline.ToLower().StartsWith("classe di servizio:"))
                    {
                        node = nodexmltemp.SelectSingleNode("DATI");
                        if (node == null)
                        {
                            node = xmlfiletemp.CreateElement("DATI");
                            nodexmltemp.AppendChild(node);
                        }

                        String[] arr = strline.Split(';');
                        ((XmlElement)node).SetAttribute("UM", um);
                        i = 0;
                        while (i < arr.Length)
                        {
                            testoRiga = arr[i].Replace(":", "=");
                            string[] arr1 = testoRiga.Split('=');
                            // Only the text before and after the first separator is used. A key
                            // that is not a valid XML name makes SetAttribute throw, and the outer
                            // catch then reports it and ends the whole parse.
                            if (arr1.Length > 1)
                            {
                                ((XmlElement)node).SetAttribute(arr1[0].Trim().Replace(" ", "_"), arr1[1].Trim());
                            }
                            i++;
                        }
                        if (strline == null) break;
                    }

                    #endregion
                    #region classi di carico kmod


                    // After trimming, the header must start with "|classi di durata|" exactly. The
                    // line after it is the first data row, and its field count ll is the minimum
                    // for the rows that follow. The first shorter row ends the table and stays in
                    // strline.
                    if (strline.Trim().StartsWith("|classi di durata|"))
                    {
                        #region  STRUTTURA RELAZIONE DI CALCOLO
                        /*
                      classi di durata  |   K mod   | altro|  Casi di carico  | altro | classi durata | kmod | casi di carico
                      Permanente         |    0,60    |  |  7              |        |   Istantaneo  |  1,10  | 8 ... 9 ... 10
                          */
                        #endregion
                        strline = fileio.ReadLine(); indice_riga++;
                        if (strline == null) break;
                        String[] arr = strline.Split('|');
                        node = nodexmltemp.SelectSingleNode("CASI_CARICO_DURATE");
                        if (node == null)
                        {
                            node = xmlfiletemp.CreateElement("CASI_CARICO_DURATE");
                            nodexmltemp.AppendChild(node);
                        }
                        //leggo il testo, perchè in alcune versioni esiste una colonna prima della colonna con i dati
                        indice_var = 0;
                        if (arr[0].Trim() == "") indice_var = 1;
                        //vado a ciclare fino a quando trovo strline che ha un numero differente di elementi
                        int ll = arr.Length;
                        while (ciclo)
                        {

                            if (arr.Length < ll) break;
                            // A row holds two classes side by side: name, kmod and load cases in
                            // cells +0, +1, +3 and in cells +5, +6, +7. A row whose second name
                            // is blank holds only the first class.
                            for (int k = indice_var; k <= indice_var + 5; k += 5)
                            {
                                // Besides a blank second name, the second class is also skipped
                                // when the row is too short to hold its case-list cell.
                                if (k > indice_var && (arr.Length <= k + 2 || arr[k].Trim() == "")) break;
                                // The element is appended before its cells are read. A row whose
                                // cells fail therefore leaves a classe_carico element with only
                                // the attributes set before the failure, and the empty catch hides
                                // the error.
                                nodett = xmlfiletemp.CreateElement("classe_carico");
                                node.AppendChild(nodett);
                                try
                                {
                                    carico1 = new clCarico();
                                    testoRiga = arr[k].ToLower().Trim();
                                    // The duration code comes from the first letters of the class
                                    // name: perm 0, lun 1, med 2, bre 3, ist 4. A name matching
                                    // none keeps the durata that a new clCarico starts with.
                                    if (testoRiga.StartsWith("perm")) carico1.durata = 0;
                                    if (testoRiga.StartsWith("lun")) carico1.durata = 1;
                                    if (testoRiga.StartsWith("med")) carico1.durata = 2;
                                    if (testoRiga.StartsWith("bre")) carico1.durata = 3;
                                    if (testoRiga.StartsWith("ist")) carico1.durata = 4;
                                    // kmod is parsed by clFunctionsGen.func_converti_string_to_db
                                    // and written back with double.ToString, so the stored text
                                    // follows the current culture's number format.
                                    conv = clFunctionsGen.func_converti_string_to_db(arr[k + 1].Trim());
                                    ((XmlElement)nodett).SetAttribute("kmod", conv.ToString());
                                    // The load-case list is wrapped in commas, such as ",8,9,10,", so
                                    // that the later lookup of ",9," matches whole case numbers only.
                                    string temp1 = "," + arr[k == indice_var ? k + 3 : k + 2].Replace(" ", "") + ",";
                                    ((XmlElement)nodett).SetAttribute("casi_carico", temp1);
                                    ((XmlElement)nodett).SetAttribute("durata", carico1.durata.ToString());
                                    // Two classes with the same duration write to the same row, so
                                    // only the last one is used by the combination lookup.
                                    arr_casi_durate[carico1.durata, 0] = carico1.Arr_durate_carico[carico1.durata]; //voce di carico
                                    arr_casi_durate[carico1.durata, 1] = temp1;
                                    arr_casi_durate[carico1.durata, 2] = conv.ToString();
                                }
                                catch
                                {
                                }
                            }
                            strline = fileio.ReadLine(); indice_riga++;
                            if (strline == null) break;
                            arr = strline.Split('|');
                        }

                    }
                    if (strline == null) break;
                    #endregion classi di carico kmod
                    #region casi di carico
                    // The heading must match exactly, in capitals. Up to 100 lines are read to
                    // reach the first non-blank one, which is taken as the column header. It is
                    // not stored, and its field count sets the minimum for the data rows.
                    if (strline.Trim() == "CASI DI CARICO")
                    {
                        i = 0;
                        while (i < 100)
                        {
                            i++;
                            strline = fileio.ReadLine(); indice_riga++;
                            if (strline == null) break;
                            if (strline.Trim() != "") break;
                        }
                        if (strline == null) break;
                        String[] arr = strline.Split('|');
                        node = nodexmltemp.SelectSingleNode("CASI_CARICO");
                        if (node == null)
                        {
                            node = xmlfiletemp.CreateElement("CASI_CARICO");
                            nodexmltemp.AppendChild(node);
                        }
                        //leggo il testo, perchè in alcune versioni esiste una colonna prima della colonna con i dati
                        indice_var = 0;
                        if (arr[0].Trim() == "") indice_var = 1;
                        //vado a ciclare fino a quando trovo strline che ha un numero differente di elementi
                        int ll = arr.Length;
                        while (ciclo)
                        {

                            // Each row is read before it is checked, so the loop stops at the
                            // first shorter row, or at end of file, with that row left in strline.
                            // A row gives numero (lowercased), descrizione and num_soll from the
                            // cells at indice_var, +1 and +2. As in the class table, the element
                            // is appended before its cells are read.
                            strline = fileio.ReadLine(); indice_riga++;
                            if (strline == null) break;
                            arr = strline.Split('|');
                            if (arr.Length < ll) break;
                            nodett = xmlfiletemp.CreateElement("caso");
                            node.AppendChild(nodett);
                            try
                            {
                                testoRiga = arr[indice_var].ToLower().Trim();

                                ((XmlElement)nodett).SetAttribute("numero", testoRiga);
                                ((XmlElement)nodett).SetAttribute("descrizione", arr[indice_var + 1].Trim());
                                ((XmlElement)nodett).SetAttribute("num_soll", arr[indice_var + 2].Trim());
                            }
                            catch
                            {
                            }
                        }

                    }
                    if (strline == null) break;
                    #endregion casi di carico
                    #region SEZIONI
                    // Two layouts are accepted one after the other: a '|' table whose header is
                    // the first non-blank line after the heading, then ';' rows. Both convert base
                    // and height to mm and write sezione elements under ARCHIVIO_SEZIONI.
                    if (strline.Trim().ToLower() == "sezioni rettangolari")
                    {
                        //passo alla prox riga e la controllo che sia strline di lunghezza superiore a 0
                        #region  STRUTTURA RELAZIONE DI CALCOLO
                        // Sezioni rettangolari                                                                                                                    
                        //                 |   num.   |           base         |          altezza       | km |      ksh      |    E0/05    |   Gg   |   G0  |
                        //                   |   1      |         ,150 m         |          ,150 m        | 1  |      0,00     |    12000    |  500   |  750 |
                        #endregion
                        i = 0;
                        while (i < 100)
                        {
                            i++;
                            strline = fileio.ReadLine(); indice_riga++;
                            if (strline == null) break;
                            if (strline.Trim() != "") break;
                        }
                        if (strline == null) break;
                        string testoR = strline.Replace(" ", "");
                        String[] arr = testoR.Split('|');
                        node = nodexmltemp.SelectSingleNode("ARCHIVIO_SEZIONI");
                        if (node == null)
                        {
                            node = xmlfiletemp.CreateElement("ARCHIVIO_SEZIONI");
                            nodexmltemp.AppendChild(node);
                        }
                        ((XmlElement)node).SetAttribute("UM_orig", um);
                        ((XmlElement)node).SetAttribute("UM", "mm");

                        if (arr[0].Trim() == "") indice_var = 1;
                        //vado a ciclare fino a quando trovo strline che ha un numero differente di elementi
                        int ll = arr.Length;
                        while (ciclo)
                        {
                            #region lettura riga di stampa
                            strline = fileio.ReadLine(); indice_riga++;
                            if (strline == null) break;
                            arr = strline.Split('|');
                            if (arr.Length < ll) break;

                            #endregion
                            try
                            {
                                nodett = xmlfiletemp.CreateElement("sezione");
                                node.AppendChild(nodett);
                                ((XmlElement)nodett).SetAttribute("numero", arr[indice_var].Trim());
                                // Example of the expected row layout: number, base, height, km,
                                // ksh, and further columns. Cells +3 and +4 are read as km and ksh
                                // in this layout.
                                testoRiga = arr[indice_var + 3].Trim();
                                ((XmlElement)nodett).SetAttribute("km", testoRiga);
                                testoRiga = arr[indice_var + 4].Trim();
                                ((XmlElement)nodett).SetAttribute("ksh", testoRiga);
                                string tipo1 = "rettangolare";
                                ((XmlElement)nodett).SetAttribute("tipo", tipo1);
                                conv = fl;
                                // With the example row "|1|,150 m|,150 m|..." and metres set, fl
                                // is 1000, so b and h are both 150 mm. The trailing unit text is
                                // left out of the number.
                                double b1 = clFunctionsGen.func_converti_string_to_db(arr[indice_var + 1].Trim().Split(' ')[0]) * conv;
                                ((XmlElement)nodett).SetAttribute("b", b1.ToString());
                                double h1 = clFunctionsGen.func_converti_string_to_db(arr[indice_var + 2].Trim().Split(' ')[0]) * conv;
                                ((XmlElement)nodett).SetAttribute("h", h1.ToString());
                                ((XmlElement)nodett).SetAttribute("UM", "mm");
                                // The description takes the base and height cells untrimmed, so
                                // their padding and unit text appear in it as printed.
                                testoRiga = "sez. " + arr[indice_var].Trim() + " (" + arr[indice_var + 1] + "x" + arr[indice_var + 2] + ")";
                                ((XmlElement)nodett).SetAttribute("descrizione", testoRiga);
                            }
                            catch (Exception e)
                            {
                                // A bad row shows a message and the loop goes on to the next row.
                                // The element appended before the failure stays, with whatever
                                // attributes it had received.
                                System.Windows.Forms.MessageBox.Show("impossibile leggere l'archivio sezioni rettangolari\n" + e.Message);
                            }
                        }
                        ciclo = true;
                        // A second format lists sections as "num;descr;b;h". It ends at the first
                        // row with fewer than 4 fields or with an empty b, h or description. Its
                        // conversion uses the length unit um_l.
                        while (ciclo)
                        {
                            #region lettura riga di stampa
                            // This loop starts with a fresh ReadLine, so the row that ended the
                            // '|' table is not tried as a ';' row. A row whose number cell is
                            // blank is passed over without ending the loop.
                            strline = fileio.ReadLine(); indice_riga++;
                            if (strline == null) break;
                            arr = strline.Split(';');
                            if (arr.Length < 4 || arr[1].Trim() == "" || arr[2].Trim() == "" || arr[3].Trim() == "") break;

                            #endregion
                            if (arr[0].Trim() != "")
                            {
                                try
                                {
                                    nodett = xmlfiletemp.CreateElement("sezione");
                                    node.AppendChild(nodett);
                                    ((XmlElement)nodett).SetAttribute("numero", arr[0].Trim());
                                    testoRiga = arr[1].Trim();
                                    ((XmlElement)nodett).SetAttribute("descrizione", arr[1].Trim());
                                    string tipo1 = "rettangolare";
                                    ((XmlElement)nodett).SetAttribute("tipo", tipo1);
                                    conv = 1.0;
                                    // Unlike fl, conv starts at 1 for each row, so a length unit
                                    // other than cm or m stores b and h unscaled. With um_l "m", a
                                    // base of 0.12 becomes 120.
                                    if (um_l == "cm") conv = 10.0; if (um_l == "m") conv = 1000.0;
                                    double b1 = clFunctionsGen.func_converti_string_to_db(arr[2]) * conv;
                                    ((XmlElement)nodett).SetAttribute("b", b1.ToString());
                                    double h1 = clFunctionsGen.func_converti_string_to_db(arr[3]) * conv;
                                    ((XmlElement)nodett).SetAttribute("h", h1.ToString());
                                    ((XmlElement)nodett).SetAttribute("UM", "mm");
                                }
                                catch (Exception e)
                                {
                                    System.Windows.Forms.MessageBox.Show("impossibile leggere l'archivio sezioni rettangolari\n" + e.Message);
                                }
                            }
                        }
                        ((XmlElement)node).SetAttribute("UM", "mm");
                    }
                    if (strline == null) break;
                    #endregion
                    #region verifiche
                    if (strline.Trim().ToLower() == "verifiche")
                    {

                        combinazioni = true;
                    }

                    // Once combinazioni is on, this block runs for every line the main loop
                    // reaches. It only does work when the current line is a member header; any
                    // other line falls through to the closing ReadLine.
                    if (combinazioni)
                    {
                        #region  STRUTTURA RELAZIONE DI CALCOLO
                        /* SEZIONI DA V1 A V11
                         Piano X-Z-1     ---------(sezione n.1; nodo 1-2)------------------------------------------------------------------------------------------------------------------------------
                                        -------- PROGR.(0;0)--------------------------------------------------------------------------------------------------------------------------------------------
                                        --------Sollec.(SLU4-Alpha)--------------------------------------------------------------------------------------------------------------------------------------
                                        | condiz| Mfx(kNm)  | Mfy(kNm)  | N(kN)       | Tx(kN)    | Ty(kN)   | Tz(kN)   |
                                        |'SLU4-Alpha'|'1,26'|'0'|'-18,94'|'-0,15'|'0'|'0,4'|
                        */

                        #endregion
                        XmlNode nodeCarattComb = nodexmltemp.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                        // The container and its child get unit attributes only when they are
                        // created here. In input and sollecitazioni mode the container was removed
                        // earlier, so the first line reaching this block creates it.
                        if (nodeCarattComb == null)
                        {
                            nodeCarattComb = xmlfiletemp.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                            nodexmltemp.AppendChild(nodeCarattComb);
                            ((XmlElement)nodeCarattComb).SetAttribute("UM_orig", um);
                            ((XmlElement)nodeCarattComb).SetAttribute("UM", "kN");
                            ((XmlElement)nodeCarattComb).SetAttribute("UMm_orig", um_m);
                            ((XmlElement)nodeCarattComb).SetAttribute("UMm", "kNm");
                        }
                        XmlNode nodeCarattAsteComb = nodeCarattComb.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
                        if (nodeCarattAsteComb == null)
                        {
                            nodeCarattAsteComb = xmlfiletemp.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                            nodeCarattComb.AppendChild(nodeCarattAsteComb);
                            ((XmlElement)nodeCarattAsteComb).SetAttribute("UM_orig", um);
                            ((XmlElement)nodeCarattAsteComb).SetAttribute("UM", "kN");
                            ((XmlElement)nodeCarattAsteComb).SetAttribute("UMm_orig", um_m);
                            ((XmlElement)nodeCarattAsteComb).SetAttribute("UMm", "kNm");
                        }
                        string[] arr;
                        bool nuova_asta = true;
                        // Each pass reads one member: its header line, then its stations. The pass
                        // repeats only when a station ends on a line that is not a station start,
                        // which may be the next member's header. asta_num is reset on each pass,
                        // so stations are read only after a header in the same pass.
                        while (nuova_asta)
                        {
                            nuova_asta = false;
                            #region lettura dati della prossima asta


                            double progr_asta = 0.0;
                            string prog_num = "";
                            string asta_num = "";

                            testoRiga = strline.Replace(" ", "").ToLower();

                            // Take a line such as "----- ASTA (sezione n.3; x) (4-5) 12". The
                            // member number is the text after the last ')', "12". The section is
                            // the first '(' piece up to ';' with "sezione" and "n." removed, "3".
                            // The nodes come from the third '(' piece up to its ')', split at '-',
                            // giving Nodo_in 4 and Nodo_fin 5.
                            if (testoRiga.Contains("(sezionen.") && testoRiga.Contains("---asta("))
                            {
                                arr = strline.Trim().Split(')');
                                asta_num = arr[arr.Length - 1].Trim();
                                //creo nodes asta
                                node = nodexmltemp.SelectSingleNode("ASTE");
                                if (node == null)
                                {
                                    node = xmlfiletemp.CreateElement("ASTE");
                                    nodexmltemp.AppendChild(node);
                                }
                                //creo nodo asta
                                nodett = xmlfiletemp.CreateElement("asta");
                                node.AppendChild(nodett);
                                ((XmlElement)nodett).SetAttribute("numero", asta_num.ToString());
                                ((XmlElement)nodett).SetAttribute("asta_numero", asta_num.ToString());

                                string[] arr_par = strline.Split('(');
                                string temp1 = arr_par[1];
                                arr = temp1.Split(';');
                                temp1 = arr[0].ToLower().Replace("sezione", "").Replace("n.", "").Trim();
                                ((XmlElement)nodett).SetAttribute("sezione", temp1);
                                // The material is assigned only when exactly one material exists.
                                if (nodexmltemp.SelectSingleNode("ARCHIVIO_MATERIALI") != null && nodexmltemp.SelectSingleNode("ARCHIVIO_MATERIALI").SelectNodes("materiale").Count == 1)
                                {
                                    node1 = nodexmltemp.SelectSingleNode("ARCHIVIO_MATERIALI").SelectSingleNode("materiale");
                                    if (node1 != null && node1.Attributes.GetNamedItem("numero") != null)
                                    {
                                        ((XmlElement)nodett).SetAttribute("materiale", node1.Attributes.GetNamedItem("numero").Value);
                                    }
                                }
                                ((XmlElement)nodett).SetAttribute("Nodo_in", "");
                                ((XmlElement)nodett).SetAttribute("Nodo_fin", "");

                                // Both node attributes were already written empty, so they exist
                                // even without a third '(' piece. A group without '-' sets only
                                // Nodo_in.
                                if (arr_par.Length > 2)
                                {
                                    string tempo1 = arr_par[2].Split(')')[0];
                                    arr = tempo1.Split('-');
                                    ((XmlElement)nodett).SetAttribute("Nodo_in", arr[0].Trim());
                                    if (arr.Length > 1) ((XmlElement)nodett).SetAttribute("Nodo_fin", arr[1].Trim());

                                }
                                // Everything between the header and the first line that starts
                                // with "-----progr.(" (spaces removed, lowercase) is skipped. If
                                // the file ends first, the member has no stations and the main
                                // loop ends.
                                while (true)
                                {
                                    strline = fileio.ReadLine(); indice_riga++;
                                    if (strline == null) break;
                                    testoRiga = strline.Replace(" ", "").ToLower();
                                    if (testoRiga.StartsWith("-----progr.(")) break;
                                }
                                if (strline == null) break;


                            }
                            #endregion lettura dati della prossima asta
                            bool nuova_progressiva = true;
                            while (nuova_progressiva && asta_num != "" && testoRiga.StartsWith("-----progr.("))  //cerco delle sollecitazioni dell'asta
                            {
                                nuova_progressiva = false;
                                // progressbar_update and Refresh run once per station, so the form
                                // repaints while a long report is read.
                                progressbar_update(indice_riga);
                                this.Refresh();

                                //carico i dati dell'asta per ciascun punto dell'asta
                                #region lettura dati della progressiva asta
                                testoRiga = strline.Replace("----- PROGR.(", "").Trim();
                                // The Replace above expects exactly "----- PROGR.(" with that
                                // spacing and case. The station number is the text before the
                                // first ')' and progr_asta is parsed from the text after it. A
                                // line without ')' makes arr1[1] throw, and the outer catch ends
                                // the parse.
                                string[] arr1 = testoRiga.Split(')');
                                prog_num = arr1[0].Trim();
                                progr_asta = clFunctionsGen.func_converti_string_to_db(arr1[1].Trim());

                                #endregion lettura dati della progressiva asta
                                //legge sollecitazioni progressiva passo
                                bool hh = false;

                                // Up to 100 lines are searched for the "sollecitazioni ...:" line
                                // that opens the station's table. If a "TENSIONI" line comes
                                // first, it marks a new member and ends the search; hh then stays
                                // false and the station loop is left.
                                for (int yy = 0; yy < 100; yy++)
                                {
                                    strline = fileio.ReadLine(); indice_riga++;
                                    if (strline == null) break;
                                    if (strline.Trim() == "") continue;
                                    testoRiga = strline.Replace(" ", "").ToLower();
                                    if (strline.ToLower().StartsWith("sollecitazioni") && strline.Contains(":"))
                                    {
                                        hh = true;
                                        break;
                                    }
                                    if (!strline.ToLower().StartsWith("|") && !strline.Trim().ToUpper().StartsWith("----- PROG") && strline.Trim().ToUpper().StartsWith("TENSIONI"))
                                    {
                                        nuova_asta = true;
                                        break;
                                    }
                                }
                                if (!hh) break;
                                // From here, each non-blank line is either a table line starting
                                // with '|' or the line that ends the station. A line starting with
                                // "-----progr.(" continues with the next station of the same
                                // member. Any other line sets nuova_asta, so the member loop tests
                                // it as a possible header.
                                while (strline != null)
                                {
                                    strline = fileio.ReadLine(); indice_riga++;
                                    if (strline == null) break;
                                    if (strline.Trim() == "") continue;
                                    if (strline.Trim().StartsWith("|") == false)
                                    {
                                        //esco
                                        testoRiga = strline.Trim().ToLower().Replace(" ", "");
                                        // After a "tensioni:" line, the lines up to the next blank
                                        // one are passed over. The station then ends as a new
                                        // member, because the test below still sees "tensioni:".
                                        if (testoRiga == "tensioni:")
                                            while (true)
                                            {
                                                //salto righe di commento
                                                strline = fileio.ReadLine(); indice_riga++;
                                                if (strline.Trim()=="") break;
                                                if (strline.Trim().StartsWith("|")) continue;
                                            }
                                        if (testoRiga.StartsWith("-----progr.("))
                                        {
                                            //proseguo con la prossima progressiva
                                            nuova_progressiva = true;
                                        }
                                        else
                                        {
                                            nuova_asta = true;
                                        }
                                        break;
                                    }

                                    // The first '|' line after the opening is the column header. A
                                    // header with a leading and a trailing '|' around seven
                                    // columns splits into 9 fields. Fewer than 9 ends the member;
                                    // otherwise the header's field count is the minimum for its
                                    // data rows.
                                    string[] arr_intestazioni = strline.Replace(" ", "").Split('|');
                                    if (arr_intestazioni.Length < 9)
                                    {
                                        //esco
                                        nuova_asta = true;
                                        break;
                                    }
                                    indice_var = 0;

                                    // The offset comes from the header, and the data rows are read
                                    // with the same offset.
                                    if (strline.Trim().StartsWith("|")) indice_var = 1;
                                    while (true)
                                    {
                                        #region lettura dati dalla riga di stampa
                                        strline = fileio.ReadLine(); indice_riga++;


                                        // On every data row the bar is moved to the current line
                                        // count, and from here on its Minimum is 1.
                                        progressbar.Minimum = 1;
                                        progressbar.Value = indice_riga;
                                        progressbar.ProgressBar.Refresh();
                                        progressbar.Visible = false;
                                        progressbar.Visible = true;
                                        progressbar.Step = 1;
                                        progressbar.PerformStep();

                                        if (strline == null) break;
                                        if (strline.Trim() == "") break;

                                        //leggo riga completa

                                        arr = strline.Split('|');
                                        // The table ends at its blank line or at the first shorter
                                        // row. The loop above then reads the line that tells whether
                                        // another station or another member follows.
                                        if (arr.Length < arr_intestazioni.Length) break;
                                        #endregion lettura dati dalla riga di stampa
                                        //mi devo creare i nodi delle combinazioni aggiungendo quelli mancanti ad ogni ciclo di elaborazione
                                        string _CombinazioneCarico;
                                        _CombinazioneCarico = arr[indice_var].Trim();
                                        // A combination already under node_xCombinazioni is left
                                        // as it is. Only a new one gets durata, tipo and sisma
                                        // below.
                                        XmlNode node_comb = node_xCombinazioni.SelectSingleNode("combinazione[@sigla='" + _CombinazioneCarico + "']");
                                        string durata_carico = "0";
                                        string tipo_comb = "";
                                        string sisma = "0";
                                        if (node_comb != null)
                                        {
                                            if (node_comb.Attributes.GetNamedItem("durata") != null) { durata_carico = clFunctionsGen.carico_durata_get_from_str(node_comb.Attributes.GetNamedItem("durata").Value).ToString(); }
                                            if (node_comb.Attributes.GetNamedItem("sisma") != null) { sisma = node_comb.Attributes.GetNamedItem("sisma").Value; }
                                            if (node_comb.Attributes.GetNamedItem("tipo") != null) { tipo_comb = node_comb.Attributes.GetNamedItem("tipo").Value; }
                                        }


                                        if (node_comb == null)
                                        {
                                            node_comb = xmlfiletemp.CreateElement("combinazione");
                                            node_xCombinazioni.AppendChild(node_comb);
                                            ((XmlElement)node_comb).SetAttribute("sigla", _CombinazioneCarico);
                                            ((XmlElement)node_comb).SetAttribute("descrizione", _CombinazioneCarico);
                                            ((XmlElement)node_comb).SetAttribute("numero", _CombinazioneCarico);
                                            // The load case is the text of the id before the first
                                            // '-', so "SLU4-Alpha" gives "SLU4". Its duration
                                            // comes from the first arr_casi_durate row whose list
                                            // contains ",SLU4,", by the first letters of that
                                            // row's name: lung 1, medi 2, brev 3, ist 4. A name
                                            // with none of these prefixes, or no matching row,
                                            // leaves "0".
                                            string temp2 = _CombinazioneCarico.Split('-')[0].Trim();
                                            ((XmlElement)node_comb).SetAttribute("caso", temp2);
                                            //cerco la durata del caso di carico
                                            for (i = 0; i < arr_casi_durate.GetLength(0); i++)
                                            {
                                                if (arr_casi_durate[i, 1] != null && arr_casi_durate[i, 1].Contains("," + temp2 + ","))
                                                {
                                                    testoRiga = arr_casi_durate[i, 0].ToLower();
                                                    if (testoRiga.StartsWith("lung")) durata_carico = "1";
                                                    if (testoRiga.StartsWith("medi")) durata_carico = "2";
                                                    if (testoRiga.StartsWith("brev")) durata_carico = "3";
                                                    if (testoRiga.StartsWith("ist")) durata_carico = "4";
                                                    break;
                                                }
                                            }
                                            ((XmlElement)node_comb).SetAttribute("durata", durata_carico);
                                            //cerco il numero del caso di carico
                                            node1 = nodeCarichin3d_FEM_Loads.SelectSingleNode("caso[@numero='" + temp2 + "']");
                                            // The case's description in CASI_CARICO sets the type,
                                            // with later tests winning: "sle" gives SLE, "slu"
                                            // gives SLU, "slv" gives SLV, and "sisma" gives SLV
                                            // with sisma "1". A case not found there leaves tipo
                                            // empty and sisma "0".
                                            if (node1 != null)
                                            {
                                                if (node1.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    testoRiga = node1.Attributes.GetNamedItem("descrizione").Value.ToLower();
                                                    if (testoRiga.Contains("sle")) tipo_comb = "SLE";
                                                    if (testoRiga.Contains("slu")) tipo_comb = "SLU";
                                                    if (testoRiga.ToLower().Contains("slv")) tipo_comb = "SLV";
                                                    if (testoRiga.Contains("sisma"))
                                                    {
                                                        tipo_comb = "SLV";
                                                        sisma = "1";
                                                    }
                                                }
                                            }
                                            ((XmlElement)node_comb).SetAttribute("tipo", tipo_comb);
                                            ((XmlElement)node_comb).SetAttribute("sisma", sisma);
                                        }
                                        // One summary asta per member and combination collects end
                                        // values. A station at progressiva 0 or less writes the
                                        // _in attributes, and any positive one writes the _fin
                                        // attributes. With stations at 0, 1.5 and 3, the _fin
                                        // values come from 3, the last one read.
                                        node = nodeCarattAsteComb.SelectSingleNode("asta[@numero='" + asta_num + "' and @numcomb='" + _CombinazioneCarico + "']");
                                        if (node == null)
                                        {
                                            node = xmlfiletemp.CreateElement("asta");
                                            nodeCarattAsteComb.AppendChild(node);
                                            ((XmlElement)node).SetAttribute("numero", asta_num);
                                            ((XmlElement)node).SetAttribute("famiglia", _CombinazioneCarico.Split('-')[0].Trim());
                                            ((XmlElement)node).SetAttribute("numcomb", _CombinazioneCarico);
                                            ((XmlElement)node).SetAttribute("tipo", "asta");
                                            ((XmlElement)node).SetAttribute("comb", _CombinazioneCarico);
                                        }
                                        node1 = xmlfiletemp.CreateElement("asta");

                                        nodett = xmlfiletemp.CreateElement("progressiva");
                                        node1.AppendChild(nodett);


                                        ((XmlElement)nodett).SetAttribute("progressiva_num", prog_num);
                                        ((XmlElement)nodett).SetAttribute("progressiva", progr_asta.ToString());
                                        ((XmlElement)nodett).SetAttribute("numcomb", _CombinazioneCarico);
                                        string fine_name_ = "in";
                                        if (progr_asta > 0) fine_name_ = "fin";
                                        //creo nodi SollecitazioniInterneSingoleAsta

                                        int j = indice_var + 1;
                                        // The six cells after the id are read by position as Mx,
                                        // My, T, N, Vx and Vy, whatever the header says. The first
                                        // three are moments scaled by fm and the last three are
                                        // forces scaled by fx. In daNcm, a moment reading of 12600
                                        // becomes 12600 × 0.0001 = 1.26.
                                        testoRiga = arr[j++].Trim();
                                        double conv1 = clFunctionsGen.func_converti_string_to_db(testoRiga);
                                        if (Math.Abs(conv1) < decimali) conv1 = 0.0;
                                        testoRiga = (conv1 * fm).ToString();
                                        ((XmlElement)node).SetAttribute("Mx_" + fine_name_, testoRiga.Trim());
                                        ((XmlElement)nodett).SetAttribute("Mx", testoRiga.Trim());
                                        testoRiga = arr[j++].Trim();
                                        conv1 = clFunctionsGen.func_converti_string_to_db(testoRiga);
                                        if (Math.Abs(conv1) < decimali) conv1 = 0.0;
                                        testoRiga = (conv1 * fm).ToString();
                                        ((XmlElement)node).SetAttribute("My_" + fine_name_, testoRiga.Trim());
                                        ((XmlElement)nodett).SetAttribute("My", testoRiga.Trim());
                                        testoRiga = arr[j++].Trim();
                                        conv1 = clFunctionsGen.func_converti_string_to_db(testoRiga);
                                        if (Math.Abs(conv1) < decimali) conv1 = 0.0;
                                        testoRiga = (conv1 * fm).ToString();
                                        ((XmlElement)node).SetAttribute("T_" + fine_name_, testoRiga.Trim());
                                        ((XmlElement)nodett).SetAttribute("T", testoRiga.Trim());
                                        testoRiga = arr[j++].Trim();
                                        conv1 = clFunctionsGen.func_converti_string_to_db(testoRiga);
                                        if (Math.Abs(conv1) < decimali) conv1 = 0.0;
                                        testoRiga = (conv1 * fx).ToString();
                                        ((XmlElement)node).SetAttribute("N_" + fine_name_, testoRiga.Trim());
                                        ((XmlElement)nodett).SetAttribute("N", testoRiga.Trim());
                                        testoRiga = arr[j++].Trim();
                                        conv1 = clFunctionsGen.func_converti_string_to_db(testoRiga);
                                        if (Math.Abs(conv1) < decimali) conv1 = 0.0;
                                        testoRiga = (conv1 * fx).ToString();
                                        ((XmlElement)node).SetAttribute("Vx_" + fine_name_, testoRiga.Trim());
                                        ((XmlElement)nodett).SetAttribute("Vx", testoRiga.Trim());
                                        testoRiga = arr[j++].Trim();
                                        conv1 = clFunctionsGen.func_converti_string_to_db(testoRiga);
                                        if (Math.Abs(conv1) < decimali) conv1 = 0.0;
                                        testoRiga = (conv1 * fx).ToString();
                                        ((XmlElement)node).SetAttribute("Vy_" + fine_name_, testoRiga.Trim());
                                        ((XmlElement)nodett).SetAttribute("Vy", testoRiga.Trim());
                                    }
                                    //fine lettura sollecitazioni progressiva asta
                                }
                            }
                        }
                        // End of file inside the member block ends the main loop. Otherwise the
                        // main loop's ReadLine moves past the line where the block stopped.
                        if (strline == null) break;
                    }
                    #endregion verifiche
                    strline = fileio.ReadLine(); indice_riga++;
                    if (strline == null) break;
                }//fine ciclo while

                #endregion Elaborazione file
            }
            catch (Exception e)
            {
                // Any exception in the parse ends it with this message. The finally closes the
                // reader, and the XML built up to that point is still saved below.
                System.Windows.Forms.MessageBox.Show("Errore nella lettura dei dati Dolmen. \n " + e.Message);
            }
            finally
            {
                fileio.Close();
                fileio.Dispose();
            }
            // The bar is filled whether or not the parse finished.
            progressbar.Value = progressbar.Maximum;
            //salvo il file xml temporaneo e di output
            bool ok_file_temp = false;
            try
            {
                // The XML is written back over the file it was loaded from. ok_file_temp only
                // gates the automatic member import offered at the end.
                xmlfiletemp.Save(fileSwGen_temp1);
                ok_file_temp = true;
            }
            catch (Exception d1)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile salvare il file dati Dolmen\n" + d1.Message);
            }

            fileio = new StreamReader(strFile);
            fileio.Close();
            fileio.Dispose();
            try
            {
                // Only the temporary copy is deleted; for a .txt input strFile is the report
                // itself, which is kept. Failures are ignored.
                System.IO.File.Delete(file_temp_0);
            }
            catch
            {
            }

            imposta_form("asta");
            this.PG1_compila("", "");

            #region aggiorno il file di input in modo automatico
            saved = false;
            #endregion
            string mess = "";
            // The stress offer appears when the report had no member tables. In modes other than
            // sollecitazioni this is when CARATTERISTICHE_COMBINATE_ASTE is missing; in any mode
            // it is when that container exists but is empty. Answering yes runs carica_dati_SwGen
            // for the sollecitazioni pass.
            nodett = nodexmltemp.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (nodett == null && modo != "sollecitazioni") mess = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            if (nodett != null && nodett.ChildNodes.Count == 0) mess = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            if (mess != "")
            {
                DialogResult result1 = System.Windows.Forms.MessageBox.Show(mess, "import dati sollecitazioni Dolmen", MessageBoxButtons.YesNo);
                if (result1 == System.Windows.Forms.DialogResult.Yes)
                {
                    carica_dati_SwGen("", "sollecitazioni", "Dolmen");
                }
            }
            else if (frmMain.Progetto.stampe_import_tipo == (int)clGenerale.enum_stampe_import_tipo.EC5_Dolmen)
            {
                //lettura dati aste
                if (ok_file_temp)
                {
                    // Reached only when no stress offer was needed, the project's import type is
                    // EC5_Dolmen and the XML was saved. On yes, salva_dati(false) runs first, then
                    // RTB1 is tagged "Dolmen_saved", and the member import starts through
                    // callByThread.
                    string mess1 = "Vuoi importare automaticamente i dati di travi e pilastri in legno per le verifiche SLU-SLE?\n\n Scegliendo 'NO' sarà comunque possibile eseguire l'operazione di import in un secondo momento.";
                    DialogResult result2 = System.Windows.Forms.MessageBox.Show(mess1, "import dati aste Dolmen", MessageBoxButtons.YesNo);
                    if (result2 == System.Windows.Forms.DialogResult.Yes)
                    {
                        salva_dati(false);
                        RTB1.Tag = "Dolmen_saved";
                        callByThread("import_aste_Dolmen", "", null);
                    }
                }
            }
        }
    }
}
