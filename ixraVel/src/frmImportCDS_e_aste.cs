/*
 * Imports a structural analysis report into the project's XML data file. The report is first
 * converted to a tab-separated text file. file_carica_dati_Sismicad_VerAste then walks its lines
 * once, matches each line against known table headers, and writes materials, timber sections,
 * levels, grid points, nodes, members, load conditions, combinations and combined member end
 * forces under ROOT. In model mode ROOT is emptied and rebuilt, and the shared lists and
 * Matr_Comb_carichi are refilled; in "sollecitazioni" mode only the force table is replaced and
 * matched to combinations already stored. The document is saved even after a read error, the text
 * file is deleted and the form refreshed, while xpath_letterale quotes values for every attribute
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel {
    public partial class frmImportCDS : Form {

        /// <summary>
        ///     Carica i dati di Sismicad
        /// </summary>
        private void file_carica_dati_Sismicad_VerAste(string modo) {
            // filename1 is set to filenameWD once the conversion succeeds, so the existence check,
            // the reader and the final deletion all work on that one temporary path.
            string filename1, fileut;

            // Only the sign of the conversion result matters here; its size is not used
            // afterwards.
            int xlen;
            string filenameWD;
            // A random suffix gives each import its own temporary text file, so a leftover file
            // from a crashed run does not clash.
            var r = new Random();
            var id_random = r.Next(0, 100000);
            // Path.ChangeExtension with null strips the extension, so the temporary file sits in
            // the same folder as fileDat. Example: fileDat named proj.dat and a draw of 4711 give
            // proj, then the fixed suffix, then 4711 and .dat.
            filenameWD = Path.ChangeExtension(fileDat, null) +
                                         "_Sismicad_" + id_random + ".dat";

            // The status label is shown before the conversion starts, so the message stays visible
            // for the whole import; nothing in this method hides it again.
            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe Sismicad - " + fileSwGen + " in corso....";

            // fileRTF is a form field, not a local, so the chosen report path stays set after the
            // method ends and is also written into ROOT. The internal-forces mode reads its own
            // report, fileSwGen_Sollecitazioni, instead of the general one.
            fileRTF = fileSwGen;
            if (modo == "sollecitazioni") {
                fileRTF = fileSwGen_Sollecitazioni;
            }

            // A negative length from the conversion means it failed. It has already been reported,
            // so the method just returns.
            xlen = file_RTF_txt(fileRTF, filenameWD);

            if (xlen < 0) {
                return;
            }

            filename1 = filenameWD;
            // The conversion can return a non-negative length without the text file being there,
            // so existence is checked separately before any reading.
            if (!File.Exists(filename1)) {
                MessageBox.Show("Impossibile leggere il file " + filename1,
                                "warning");
                return;
            }
            // The reader is opened and closed once here only to check that the file can be opened.
            // The real reader comes after.
            var iHStream = new StreamReader(filename1);


            iHStream.Close();
            iHStream.Dispose();
            try {
                iHStream = new StreamReader(filename1);
            } catch (Exception err) {
                MessageBox.Show("impossibile aprire il file di testo per dati Sismicad. \n" + err.Message);
            }

            fileut = "";

            // flag is shared by every table section. Most sections set it to true before their
            // loop, but the conditions and combinations loops test it as they find it, so they run
            // only while flag is still true from an earlier section.
            var flag = true;

            XmlElement xNodopos, xNodo, xLista = null, xNodo1;
            XmlNode xNodo2;
            string sval;
            string my_type;
            // filenameXML is the form's temporary XML data file. It is loaded here, edited in
            // memory throughout the parse and written back by the single Save after the reader is
            // closed.
            string filenameXML = fileXmlSwGen_temp;
            var xmlDoc = new XmlDocument();
            // The internal forces need the model data already in the XML file, so this mode
            // refuses to run without it.
            if (!File.Exists(filenameXML) && modo == "sollecitazioni") {
                MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
                return;
            }

            // In model mode a missing XML file is created through crea_xmlDatiCDS; the second
            // existence check right after is the only test of whether that call produced the file.
            if (!File.Exists(filenameXML)) {
                crea_xmlDatiCDS();
            }
            if (!File.Exists(filenameXML)) {
                MessageBox.Show("Impossibile creare il file di dati Sismicad");
                return;
            }

            // Loading happens before the parsing try block, so a malformed XML file raises out of
            // the method instead of showing the read-error message.
            xmlDoc.Load(filenameXML);

            // ROOT is looked up as a child of the document node itself. When the loaded document
            // has no ROOT element, one is created and appended as the document element.
            var xRoot = (XmlElement) xmlDoc.SelectSingleNode("ROOT");
            if (xRoot == null) {
                xRoot = xmlDoc.CreateElement("ROOT");
                xmlDoc.AppendChild(xRoot);
            }
            // Both attributes are overwritten on every import, in either mode, so they always
            // describe the last report read.
            xRoot.SetAttribute("fileRTF", fileRTF);
            xRoot.SetAttribute("sw", "Sismicad");

            string num, n1, n2;
            // nummat and numsez are scratch values reused by several sections with different
            // meanings: nummat is a leading-blank-column offset in most tables and the description
            // column for materials, and numsez is the s column index for sections.
            int nummat = 0, numsez = 0;
            double val_def = 0;
            //analizza righe

            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();

            // combination_results gets one array per combination row, indexed by header column
            // minus 2. At the end it feeds Matr_Comb_carichi, and its last entry fixes the number
            // of conditions there.
            var combination_results = new List<double[]>();
            // All three shared lists start empty on every call, in both modes. An internal-forces
            // import therefore leaves them empty unless its own report repeats the condition and
            // combination tables.
            CombinazioniCarichi.Clear();
            CondizioniCarico =
                new List<clCarico>();

            ListCoeffCombinazioni =
                new List<clCombinazioneCarico>();
                // tmpCarco is created before any table is read because the combinations section
                // takes duration names from tmpCarco.Arr_durate_carico, even when no condition row
                // has been read yet.
                var tmpCarco = new clCarico();
            

            double scalaF, scalaM;
            var wlabel = "";
            // One try block covers the whole parse. An exception anywhere shows a single message
            // and stops reading, but the document built so far is still saved afterwards.
            try {
                //materiali
                if (modo != "sollecitazioni") {
                    //rimuovi precedenti nodi xml
                    for (var i = xRoot.ChildNodes.Count - 1; i >= 0; i--) {
                        // Children are removed from the last index down, so removing one never
                        // shifts the index of a child that is still to be visited.
                        xRoot.RemoveChild(xRoot.ChildNodes[i]);
                    }
                    xNodo = (XmlElement) xRoot.SelectSingleNode("ARCHIVIO_MATERIALI");
                    if (xNodo != null) {
                        xNodo.ParentNode.RemoveChild(xNodo);
                    }
                    xNodo = (XmlElement) xRoot.SelectSingleNode("ARCHIVIO_SEZIONI");
                    if (xNodo != null) {
                        xNodo.ParentNode.RemoveChild(xNodo);
                    }
                    xNodo = (XmlElement) xRoot.SelectSingleNode("ARCHIVIO_SEZIONI_LEGNO");
                    if (xNodo != null) {
                        xNodo.ParentNode.RemoveChild(xNodo);
                    }


                    xNodo = (XmlElement) xRoot.SelectSingleNode("NODI3D");
                    if (xNodo != null) {
                        xNodo.ParentNode.RemoveChild(xNodo);
                    }
                    xNodo = (XmlElement) xRoot.SelectSingleNode("ASTE");
                    if (xNodo != null) {
                        xNodo.ParentNode.RemoveChild(xNodo);
                    }
                    xNodo = (XmlElement) xRoot.SelectSingleNode(xCombinazioni_name);

                    if (xNodo != null) {
                        xNodo.ParentNode.RemoveChild(xNodo);
                    }
                    xNodo = (XmlElement) xRoot.SelectSingleNode(xCondizioni_name);

                    if (xNodo != null) {
                        xNodo.ParentNode.RemoveChild(xNodo);
                    }


                    xNodo = (XmlElement) xRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                    if (xNodo != null) {
                        xNodo.ParentNode.RemoveChild(xNodo);
                    }
                    xNodo = (XmlElement) xRoot.SelectSingleNode("CARMECCASTE");
                    if (xNodo != null) {
                        xNodo.ParentNode.RemoveChild(xNodo);
                    }
                }
                // In the internal-forces mode only the combined member forces are replaced. The
                // model data read earlier is kept and used for matching combinations.
                if (modo == "sollecitazioni") {
                    xNodo = (XmlElement) xRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                    if (xNodo != null) {
                        xNodo.ParentNode.RemoveChild(xNodo);
                    }
                }
                //materiali e sezioni
                int conto = 0;
                // comb_check is reset to 0 before each coefficient is parsed. combination_flag
                // turns on at the title of the per-combination member forces and gates every force
                // table that comes after it.
                var comb_check = 0.0;
                var combination_flag = false;
                // materiale_comune takes the timber class of the first material row and is not
                // changed by later rows.
                var materiale_comune = "";
                var myline = "";
                // UM_fx holds the moment unit taken from the M3 legend, for example dan*cm, and
                // stays empty until such a legend line has been seen.
                var UM_fx = "";

                int num1;
                double scalaf;
                string[] lista_campi;

                // The first line is read before the loop. From then on the only unconditional read
                // is the one at the bottom of the loop; the sections read further lines only
                // inside their own tables.
                myline = iHStream.ReadLine();
                // The outer loop tests each known table header against the current line, in a
                // fixed order. Each section leaves myline on the line that ended its table, and
                // that line is tested by the later sections before the single read at the end of
                // the loop.
                while (myline != null) {
                    // This header is compared without Trim, so the trailing tab must be present.
                    // Split on it gives 7 fields, six names and one empty, and each data row must
                    // also split into exactly 7.
                    if (myline == "Descrizione\tE\tGamma\tPoisson\tG\tAlfa\t") {
                        xNodo = (XmlElement) xRoot.SelectSingleNode("ARCHIVIO_MATERIALI");
                        if (xNodo == null) {
                            xNodo = xmlDoc.CreateElement("ARCHIVIO_MATERIALI");
                            xRoot.AppendChild(xNodo);
                        }
                        lista_campi = myline.Split('\t');


                        // The inner loop reads one line at its top. The outer loop also goes on
                        // with the line that ended the table.
                        while (true) {
                            myline = iHStream.ReadLine();
                            if (myline == null || myline.Trim() == "") {
                                break;
                            }
                            var campi = myline.Split('\t');
                            // A row whose field count differs from the header ends the table. That
                            // stops reading at the next table or at page-break lines.
                            if (campi.Length != lista_campi.Length) {
                                break; //-->esci dal while
                            }
                            wlabel = campi[0].ToLower().Trim();

                            xLista = xmlDoc.CreateElement("materiale");
                            xNodo.AppendChild(xLista);
                            // numero is the child count right after the append, so materials are
                            // numbered 1, 2, 3 in row order. A second materials table continues
                            // from the count the first one left.
                            conto = xNodo.ChildNodes.Count;
                            xLista.SetAttribute("numero",
                                                conto.ToString().Trim());
                            // nummat is 0 at this point, so the description comes from the first
                            // column.
                            wlabel = campi[nummat].Trim();

                            xLista.SetAttribute("descrizione",
                                                wlabel);
                            var wtipo = "acciaio";
                            // The lower-cased description is tested for legno. The modulus check
                            // just below can also force timber, but nothing turns a material back
                            // to steel once it is timber.
                            if (wlabel.ToLower().Contains("legno")) {
                                wtipo = "legno";
                            }
                            // Any elastic modulus other than the exact text 210000000 marks the
                            // material as timber, whatever its description says.
                            if (campi[1].Trim() != "210000000") {
                                wtipo = "legno";
                            }

                            xLista.SetAttribute("tipo",
                                                wtipo);

                            var wclasse = "";
                            if (wtipo == "legno") {
                                // Replace is case-sensitive, so only a lower-case legno is
                                // stripped, along with every space. Example: legno GL 24h becomes
                                // GL24h, which then contains the archive class GL24h.
                                wlabel = wlabel.Replace("legno", "").Replace(" ", "");
                                //inmaginaria la classe del legno
                                for (var i = 0; i < frmMain.ArchivioMaterialeLegno.Count; i++) {
                                    // Classes are tested with Contains in archive order and the
                                    // first hit wins, so when one class name is contained in
                                    // another, the earlier archive entry decides.
                                    if (wlabel.Contains(frmMain.ArchivioMaterialeLegno[i].classe)) {
                                        wclasse = frmMain.ArchivioMaterialeLegno[i].classe;
                                        break;
                                    }
                                }
                                // A timber material with no recognised class gets GL24h after a
                                // message box, and the import then goes on with the next row.
                                if (wclasse == "") {
                                    MessageBox.Show("Impossibile determinare la classe del legno per il materiale legno '" +
                                                    campi[0] +
                                                    "' in archivio.\n Verrà assegnata in automatico la classe GL24h.\n\nIl materiale potrà poi essere modificato manualmente nelle caratteristiche delle singole aste");
                                    wclasse = "GL24h";
                                }
                            }
                            xLista.SetAttribute("classe",
                                                wclasse);
                            if (materiale_comune == "") {
                                materiale_comune = wclasse;
                            }
                        }
                        // End of file inside the table ends the whole outer loop at once.
                        if (myline == null) {
                            break;
                        }
                    }

                    // Each section is guarded by this null test because the section before it may
                    // have read up to the end of the file.
                    if (myline == null) {
                        break;
                    }
                    // Sections are stored as rectangular timber sections. This header has 10
                    // fields, and every data row must have exactly as many.
                    if (myline.Trim() == "Descrizione\tCurva Omega\tSup.\tArea Tx FEM\tArea Ty FEM\tJxFEM\tJyFEM\tJtFEM\th\ts") {
                        lista_campi = myline.Split('\t');
                        //lettura tabelle sezioni
                        flag = true;
                        conto = 0;
                        wlabel = "mm";
                        xNodo = (XmlElement) xRoot.SelectSingleNode("ARCHIVIO_SEZIONI_LEGNO");
                        if (xNodo == null) {
                            xNodo = xmlDoc.CreateElement("ARCHIVIO_SEZIONI_LEGNO");
                            xRoot.AppendChild(xNodo);
                        }
                        xNodo.SetAttribute("UM",
                                           "mm");
                        xNodo.SetAttribute("UM_orig",
                                           wlabel);

                        // bcolId is the index of the h column and feeds attribute h. Example: with
                        // h at index 8 and s at index 9, b is read from field 9 and h from field
                        // 8.
                        var bcolId = 0;
                        numsez = 0;
                        // The columns named h and s are found by header name. Here numsez is
                        // reused as the s column index and written as attribute b.
                        for (var i = 0; i < lista_campi.Length; i++) {
                            wlabel = lista_campi[i].Trim().ToLower();
                            if (wlabel == "h") {
                                bcolId = i;
                            }
                            if (wlabel == "s") {
                                numsez = i;
                            }
                        }
                        // flag is not changed inside this loop, so the loop ends only through one
                        // of its breaks.
                        while (flag) {
                            myline = iHStream.ReadLine();
                            if (myline == null || myline.Trim() == "") {
                                break;
                            }
                            var campi = myline.Split('\t');
                            //controllo serie exception
                            if (campi.Length != lista_campi.Length) {
                                break;
                            }
                            // Section sizes are stored as read, with scale 1, and UM set to mm.
                            scalaF = 1;
                            // Only rows with a non-blank description become sezione elements; each
                            // one is numbered by conto, which starts at 0 for every sections
                            // table.
                            if (campi[0].Trim() != "") {
                                try {
                                    conto = conto + 1;
                                    xLista = xmlDoc.CreateElement("sezione");
                                    xNodo.AppendChild(xLista);
                                    xLista.SetAttribute("numero",
                                                        conto.ToString());
                                    wlabel = campi[0].Trim();

                                    xLista.SetAttribute("descrizione",
                                                        wlabel);
                                    wlabel = "rettangolare";
                                    xLista.SetAttribute("tipo",
                                                        wlabel);
                                    // The column index must be above 0 for the value to be read,
                                    // which works because Descrizione always takes column 0.
                                    if (numsez > 0) {
                                        // Both sizes go through the shared string-to-number helper
                                        // and are multiplied by scalaF, which is 1 here, so they
                                        // are stored as the report gives them.
                                        val_def = clFunctionsGen.func_converti_string_to_db(campi[numsez]) * scalaF;
                                        xLista.SetAttribute("b",
                                                            val_def.ToString());
                                    }
                                    if (bcolId > 0) {
                                        val_def = clFunctionsGen.func_converti_string_to_db(campi[bcolId]) * scalaF;
                                        xLista.SetAttribute("h",
                                                            val_def.ToString());
                                    }


                                } catch (Exception err) {
                                    // A failed conversion shows a message for that row only. The
                                    // sezione element stays appended with the attributes set
                                    // before the failure, and its number is kept.
                                    MessageBox.Show("impossibile leggere l'archivio sezioni \n" + err.Message);
                                }
                                // A row with a blank first field falls through to an extra read,
                                // so one line is consumed and length-tested without being stored.
                                continue;
                            }
                            //new 20 agosto
                            myline = iHStream.ReadLine();
                            if (myline == null) {
                                break;
                            }
                            campi = myline.Split('\t');
                            // The extra line ends the table unless it splits into at least 5
                            // fields. It is never stored, even when it would be a valid section
                            // row.
                            if (campi.Length < 5) {
                                break;
                            }
                        }
                    }

                    if (myline == null) {
                        break;
                    }
                    // Levels table. The header has 4 fields and each row must match that count.
                    // Only the height is converted to a number; short description, description and
                    // thickness are stored as text.
                    if (myline.Trim() == "Descrizione breve\tDescrizione\tQuota\tSpessore") {
                        lista_campi = myline.Split('\t');
                        //lettura tabelle sezioni
                        flag = true;
                        conto = 0;
                        wlabel = "m";
                        xNodo = (XmlElement) xRoot.SelectSingleNode("QUOTE");
                        if (xNodo == null) {
                            xNodo = xmlDoc.CreateElement("QUOTE");
                            xRoot.AppendChild(xNodo);
                        }
                        xNodo.SetAttribute("UM",
                                           wlabel);
                        xNodo.SetAttribute("UM_orig",
                                           wlabel);
                        while (flag) {
                            myline = iHStream.ReadLine();
                            if (myline == null || myline.Trim() == "") {
                                break;
                            }
                            var campi = myline.Split('\t');

                            if (campi.Length != lista_campi.Length) {
                                break;
                            }
                            scalaF = 1;
                            // conto numbers the levels from 1 within this table, because it was
                            // reset to 0 when the header was found.
                            if (campi[0].Trim() != "") {
                                try {
                                    conto = conto + 1;
                                    xLista = xmlDoc.CreateElement("livello");
                                    xNodo.AppendChild(xLista);
                                    xLista.SetAttribute("numero",
                                                        conto.ToString());
                                    xLista.SetAttribute("descrizione_breve",
                                                        campi[0].Trim());
                                    xLista.SetAttribute("descrizione",
                                                        campi[1].Trim());
                                    // Only the quota field passes through the numeric conversion;
                                    // an unparseable value throws and is handled by the catch
                                    // below.
                                    val_def = clFunctionsGen.func_converti_string_to_db(campi[2]);
                                    xLista.SetAttribute("quota",
                                                        val_def.ToString());
                                    xLista.SetAttribute("spessore",
                                                        campi[3].Trim());

                                    // The continue inside try skips the fall-through read below. A
                                    // row with a blank first field instead reads and tests one
                                    // more line before the loop reads again.
                                    continue;
                                } catch (Exception err) {
                                    // A row that fails shows a message and falls to the second
                                    // continue, so no extra line is read for it either.
                                    MessageBox.Show("impossibile leggerela tabella delle Quote \n" + err.Message);
                                }
                                continue;
                            }
                            //new 20 agosto
                            myline = iHStream.ReadLine();
                            if (myline == null) {
                                break;
                            }
                            campi = myline.Split('\t');
                            if (campi.Length < 2) {
                                break;
                            }
                        }
                    }

                    if (myline == null) {
                        break;
                    }
                    // Grid-point table. The first header names six columns per point, but each
                    // point uses seven consecutive fields, so the second header row, not the
                    // first, fixes the field count a data row must have.
                    if (myline.Trim() == "Livello\tPunto\tEstradosso\tAngolo\tTipo\tT.c.\tLivello\tPunto\tEstradosso\tAngolo\tTipo\tT.c.") {
                        lista_campi = myline.Split('\t');
                        myline = iHStream.ReadLine();
                        if (myline == null) {
                            break;
                        }
                        var lista_campi2 = myline.Split('\t');
                        flag = true;
                        conto = 0;
                        wlabel = "m";
                        xNodo = (XmlElement) xRoot.SelectSingleNode("FILI_FISSI");
                        if (xNodo == null) {
                            xNodo = xmlDoc.CreateElement("FILI_FISSI");
                            xRoot.AppendChild(xNodo);
                        }
                        xNodo.SetAttribute("UM",
                                           wlabel);
                        xNodo.SetAttribute("UM_orig",
                                           wlabel);

                        while (flag) {
                            myline = iHStream.ReadLine();
                            if (myline == null || myline.Trim() == "") {
                                break;
                            }
                            var campi = myline.Split('\t');

                            //controllo serie exception
                            if (campi.Length != lista_campi2.Length) {
                                break;
                            }
                            scalaF = 1;
                            var mycnt = 0;
                            // mycnt restarts at 0 on each row and walks the fields in order. The
                            // first point uses indices 0 to 6 and the second, when present,
                            // indices 7 to 13.
                            if (campi[0].Trim() != "") {
                                try {
                                    conto = conto + 1;
                                    xLista = xmlDoc.CreateElement("filo");
                                    xNodo.AppendChild(xLista);
                                    xLista.SetAttribute("numero",
                                                        conto.ToString());

                                    xLista.SetAttribute("livello",
                                                        campi[mycnt++].Trim());
                                    xLista.SetAttribute("x",
                                                        campi[mycnt++].Trim());
                                    xLista.SetAttribute("y",
                                                        campi[mycnt++].Trim());
                                    xLista.SetAttribute("estradosso",
                                                        campi[mycnt++].Trim());
                                    xLista.SetAttribute("angolo",
                                                        campi[mycnt++].Trim());
                                    xLista.SetAttribute("tipo",
                                                        campi[mycnt++].Trim());
                                    xLista.SetAttribute("tc",
                                                        campi[mycnt++].Trim());
                                    // A grid-point row can hold two points side by side. The
                                    // second one is added only when its first field is not blank.
                                    if (campi[mycnt].Trim() != "") {
                                        conto = conto + 1;
                                        xLista = xmlDoc.CreateElement("filo");
                                        xNodo.AppendChild(xLista);
                                        xLista.SetAttribute("numero",
                                                            conto.ToString());

                                        xLista.SetAttribute("livello",
                                                            campi[mycnt++].Trim());
                                        xLista.SetAttribute("x",
                                                            campi[mycnt++].Trim());
                                        xLista.SetAttribute("y",
                                                            campi[mycnt++].Trim());
                                        xLista.SetAttribute("estradosso",
                                                            campi[mycnt++].Trim());
                                        xLista.SetAttribute("angolo",
                                                            campi[mycnt++].Trim());
                                        xLista.SetAttribute("tipo",
                                                            campi[mycnt++].Trim());
                                        xLista.SetAttribute("tc",
                                                            campi[mycnt++].Trim());
                                    }


                                    continue;
                                } catch (Exception err) {
                                    MessageBox.Show("impossibile leggerela tabella dei fili fissi \n" + err.Message);
                                }
                                continue;
                            }
                            //new 20 agosto
                            myline = iHStream.ReadLine();
                            if (myline == null) {
                                break;
                            }
                            campi = myline.Split('\t');
                            if (campi.Length < 2) {
                                break;
                            }
                        }
                    }

                    if (myline == null) {
                        break;
                    }
                    // This marker text means the node table is read only when that text appears in
                    // the report.
                    if (myline.Contains("ciccio")) {
                        lista_campi = myline.Split('\t');
                        myline = iHStream.ReadLine(); //legge successiva
                        //lista nodi 3d
                        //cerca elemento nodi 3D
                        //carica nodi

                        xNodo = (XmlElement) xRoot.SelectSingleNode("NODI3D");
                        if (xNodo == null) {
                            xNodo = xmlDoc.CreateElement("NODI3D");
                            xRoot.AppendChild(xNodo);
                        }
                        nummat = 0;
                        if (lista_campi[0].Trim() == "") {
                            nummat = 1;
                        }
                        wlabel = "cm";
                        xNodo.SetAttribute("UM",
                                           wlabel);
                        // Each nodes row holds groups of three fields, and conto is the number of
                        // groups. Index 3*k+3 reaches the first field of the next group, so Z is
                        // read from the column after Y's group when there is no leading blank
                        // column.
                        num1 = lista_campi.Length / 3;
                        conto = (int) Math.Floor((double) num1);
                        flag = true;
                        while (flag) {
                            myline = iHStream.ReadLine();
                            if (myline == null) {
                                break;
                            }
                            var campi = myline.Split('\t');
                            // A row with fewer than 4 fields ends the table. A blank line splits
                            // into a single field, so it also ends the table through this test.
                            if (campi.Length < 4) {
                                break;
                            }
                            for (var my_ind = 0; my_ind < conto; my_ind++) {
                                // A group whose first field is empty is skipped, which lets a row
                                // hold fewer nodes than the header has groups. Example: with 9
                                // header fields conto is 3, and group k reads fields 3k to 3k+3.
                                if (campi[3 * my_ind] == "") {
                                    continue;
                                }
                                num = campi[3 * my_ind].Trim();
                                xLista = xmlDoc.CreateElement("nodo");
                                xNodo.AppendChild(xLista);
                                xLista.SetAttribute("numero",
                                                    num.Trim());
                                val_def = clFunctionsGen.func_converti_string_to_db(campi[3 * my_ind + 1].Trim());
                                xLista.SetAttribute("X",
                                                    val_def.ToString());
                                val_def = clFunctionsGen.func_converti_string_to_db(campi[3 * my_ind + 2].Trim());
                                xLista.SetAttribute("Y",
                                                    val_def.ToString());
                                val_def = clFunctionsGen.func_converti_string_to_db(campi[3 * my_ind + 3].Trim());
                                xLista.SetAttribute("Z",
                                                    val_def.ToString());
                            }
                        }
                    }

                    if (myline == null) {
                        break;
                    }

                    // Floor-beam table. Every attribute is read by position through fak, not by
                    // header name, so a report whose columns come in another order shifts every
                    // stored value.
                    if (myline.Trim() == "Sezione\tP.i.\tLiv.\tPunto i.\tPunto f.\tEstr.\tMat.\tCar.lin.\tDeltaT\tSovr.\tS.Z\tC.i.\tC.f.\tP.lin.\tCal.") {
                        lista_campi = myline.Split('\t');
                        myline = iHStream.ReadLine(); //legge successiva
                        if (myline == null) {
                            break;
                        }
                        // lista_campi2 is the second header row. Its field count is the minimum a
                        // data row needs, and any shorter row ends the table.
                        var lista_campi2 = myline.Split('\t');

                        conto = 0;
                        flag = true;
                        xNodo = (XmlElement) xRoot.SelectSingleNode("ASTE");
                        if (xNodo == null) {
                            xNodo = xmlDoc.CreateElement("ASTE");
                            xRoot.AppendChild(xNodo);
                        }
                        nummat = 0;
                        if (lista_campi[0].Trim() == "") {
                            nummat = 1;
                        }
                        wlabel = "m";
                        xNodo.SetAttribute("UM",
                                           wlabel);

                        var fak = 0;
                        flag = true;

                        while (flag) {
                            fak = 0;
                            myline = iHStream.ReadLine();
                            if (myline == null) {
                                break;
                            }
                            // fak is reset to 0 for every row and advanced once per field read, so
                            // the attribute order below is the column order.
                            var campi = myline.Split('\t');
                            //-->esci dal while
                            if (campi.Length < lista_campi2.Length) {
                                break;
                            }
                            //controllo numero sezioni
                            n1 = campi[fak++].Trim();
                            // xpath_letterale quotes the description, so section names containing
                            // apostrophes still form valid XPath.
                            var nodo_sezione = xRoot.SelectSingleNode("ARCHIVIO_SEZIONI_LEGNO/sezione[@descrizione=" +
                                                                 xpath_letterale(n1) + "]");
                            // A member whose section is not in the timber section archive is
                            // skipped without a number, so only timber members get numbered.
                            if (nodo_sezione == null) {
                                continue;
                            }
                            //numero asta
                            xLista = xmlDoc.CreateElement("asta");
                            xNodo.AppendChild(xLista);
                            // conto counts only stored members, so numbers stay consecutive even
                            // when rows are skipped for an unknown section.
                            conto = conto + 1;
                            xLista.SetAttribute("numero",
                                                conto.ToString());


                            // Floor beams are tagged posizione piano and tipo trave. The end nodes
                            // are written empty here and are not filled in by this method.
                            xLista.SetAttribute("posizione",
                                                "piano");
                            xLista.SetAttribute("sezione",
                                                n1);

                            // seznum copies the numero of the matched timber section and stays
                            // empty when that section has no numero attribute.
                            var sez_id = "";
                            if (nodo_sezione.Attributes.GetNamedItem("numero") != null) {
                                sez_id = nodo_sezione.Attributes.GetNamedItem("numero").Value;
                            }

                            xLista.SetAttribute("seznum",
                                                sez_id);
                            xLista.SetAttribute("tipo",
                                                "trave");
                            xLista.SetAttribute("Nodo_in", "");
                            xLista.SetAttribute("Nodo_fin", "");
                            xLista.SetAttribute("pi",
                                                campi[fak++].Trim());
                            xLista.SetAttribute("fal",
                                                campi[fak++].Trim());
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Xi",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Yi",
                                                n1);

                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Xf",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Yf",
                                                n1);

                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("estr",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("sopraf",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("materiale",
                                                n1);
                            // Rot is always stored as 0 for these members; no rotation is read
                            // from the report.
                            xLista.SetAttribute("Rot",
                        
                                                "0");
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("car_in",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("dT",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("sovr",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("sz",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Ci",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Cf",
                                                n1);
                        }
                    }
                    if (myline == null) {
                        break;
                    }

                    // Inclined-member table. It follows the floor-beam pattern but tags members
                    // tra_piani and asta, and reads start and end heights into Qi and Qf in place
                    // of pi and the level field.
                    if (myline.Trim() == "Sezione\tP.i.\tQuota i.\tQuota f.\tPunto i.\tPunto f.\tMat.\tCar.lin.\tDeltaT\tSovr.\tS.Z\tC.i.\tC.f.\tP.lin.\tCal.") {
                        lista_campi = myline.Split('\t');
                        myline = iHStream.ReadLine(); //legge successiva
                        if (myline == null) {
                            break;
                        }
                        var lista_campi2 = myline.Split('\t');

                        conto = 0;
                        flag = true;
                        xNodo = (XmlElement) xRoot.SelectSingleNode("ASTE");
                        if (xNodo == null) {
                            xNodo = xmlDoc.CreateElement("ASTE");
                            xRoot.AppendChild(xNodo);
                        }
                        // Numbering continues after the members already read from the floor-beam
                        // table, so member numbers stay unique across both tables.
                        conto = xNodo.SelectNodes("asta").Count;
                        nummat = 0;
                        if (lista_campi[0].Trim() == "") {
                            nummat = 1;
                        }
                        wlabel = "m";
                        xNodo.SetAttribute("UM",
                                           wlabel);

                        var fak = 0;
                        flag = true;

                        while (flag) {
                            fak = 0;
                            myline = iHStream.ReadLine();
                            if (myline == null) {
                                break;
                            }
                            var campi = myline.Split('\t');
                            //-->esci dal while
                            if (campi.Length < lista_campi2.Length) {
                                break;
                            }
                            // The section lookup by description works as in the floor-beam table:
                            // rows whose section is not in the timber archive are skipped and
                            // don't advance conto.
                            n1 = campi[fak++].Trim();
                            var nodo_sezione = xRoot.SelectSingleNode("ARCHIVIO_SEZIONI_LEGNO/sezione[@descrizione=" +
                                                                 xpath_letterale(n1) + "]");
                            if (nodo_sezione == null) {
                                continue;
                            }
                            //numero asta
                            xLista = xmlDoc.CreateElement("asta");
                            xNodo.AppendChild(xLista);
                            conto = conto + 1;
                            xLista.SetAttribute("numero",
                                                conto.ToString());

                            xLista.SetAttribute("posizione",
                                                "tra_piani");
                            xLista.SetAttribute("sezione",
                                                n1);
                            var sez_id = "";
                            if (nodo_sezione.Attributes.GetNamedItem("numero") != null) {
                                sez_id = nodo_sezione.Attributes.GetNamedItem("numero").Value;
                            }

                            xLista.SetAttribute("seznum",
                                                sez_id);

                            xLista.SetAttribute("tipo",
                                                "asta");
                            xLista.SetAttribute("Nodo_in", "");
                            xLista.SetAttribute("Nodo_fin", "");
                            xLista.SetAttribute("Qi",
                                                campi[fak++].Trim());
                            xLista.SetAttribute("Qf",
                                                campi[fak++].Trim());
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Xi",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Yi",
                                                n1);

                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Xf",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Yf",
                                                n1);

                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("materiale",
                                                n1);
                            xLista.SetAttribute("Rot",
                                          
                                                "0");
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("car_in",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("dT",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("sovr",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("sz",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Ci",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Cf",
                                                n1);
                        }
                    }
                    if (myline == null) {
                        break;
                    }

                    // Pillar table. Members are tagged pilastro, keep the trunk id in tronco, take
                    // a single plan point in Xi and Yi, and store the angle as ang; no end point
                    // or height is read.
                    if (myline.Trim() == "Tr.\tSezione\tP.i.\tPunto\tAng.\tMat.\tCar.lin.\tDeltaT\tSovr.\tS.Z\tC.i.\tC.f.\tCal.") {
                        lista_campi = myline.Split('\t');
                        // The line after each member header is a second header row. Its field
                        // count is the minimum a data row must have, so shorter rows end the
                        // table.
                        myline = iHStream.ReadLine(); //legge successiva
                        if (myline == null) {
                            break;
                        }
                        var lista_campi2 = myline.Split('\t');

                        conto = 0;
                        flag = true;
                        xNodo = (XmlElement) xRoot.SelectSingleNode("ASTE");
                        if (xNodo == null) {
                            xNodo = xmlDoc.CreateElement("ASTE");
                            xRoot.AppendChild(xNodo);
                        }
                        conto = xNodo.SelectNodes("asta").Count;
                        nummat = 0;
                        if (lista_campi[0].Trim() == "") {
                            nummat = 1;
                        }
                        wlabel = "m";
                        xNodo.SetAttribute("UM",
                                           wlabel);

                        var fak = 0;
                        flag = true;

                        while (flag) {
                            fak = 0;
                            myline = iHStream.ReadLine();
                            if (myline == null) {
                                break;
                            }
                            // Rows shorter than the second header row end the table; blank lines
                            // reach this test as a single field and end it too.
                            var campi = myline.Split('\t');
                            if (campi.Length < lista_campi2.Length) {
                                break;
                            }
                            // n1 holds the trunk id and n2 the section name; n1 is later reused
                            // for seznum and the remaining fields.
                            n1 = campi[fak++].Trim();
                            n2 = campi[fak++].Trim();
                            var sez = n2;
                            // For pillars the section is in the second column, because the first
                            // holds the trunk id.
                            var nodo_sezione = xRoot.SelectSingleNode("ARCHIVIO_SEZIONI_LEGNO/sezione[@descrizione=" + xpath_letterale(n2) +
                                                                 "]");
                            if (nodo_sezione == null) {
                                continue;
                            }
                            //numero asta
                            xLista = xmlDoc.CreateElement("asta");
                            xNodo.AppendChild(xLista);
                            conto = conto + 1;
                            xLista.SetAttribute("numero",
                                                conto.ToString());
                            xLista.SetAttribute("tronco",
                                                n1);
                            xLista.SetAttribute("sezione",
                                                sez);
                            n1 = "";
                            if (nodo_sezione.Attributes.GetNamedItem("numero") != null) {
                                n1 = nodo_sezione.Attributes.GetNamedItem("numero").Value;
                            }

                            xLista.SetAttribute("seznum",
                                                n1);
                            xLista.SetAttribute("tipo",
                                                "pilastro");
                            xLista.SetAttribute("Nodo_in", "");
                            xLista.SetAttribute("Nodo_fin", "");
                            xLista.SetAttribute("pi",
                                                campi[fak++].Trim());
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Xi",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Yi",
                                                n1);

                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("ang",
                                                n1);

                            xLista.SetAttribute("Rot",
                                                "0");

                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("materiale",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("car_in",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("dT",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("sovr",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("sz",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Ci",
                                                n1);
                            n1 = campi[fak++].Trim();
                            xLista.SetAttribute("Cf",
                                                n1);
                        }
                    }
                    if (myline == null) {
                        break;
                    }
                    //condizioni
                    if (myline.Trim() ==
                        "Descrizione\tNome breve\tI/II\tDurata\tPsi0\tPsi1\tPsi2\tVar.segno") {
                        lista_campi = myline.Split('\t');

                        xNodo = (XmlElement) xRoot.SelectSingleNode(xCondizioni_name);
                        if (xNodo == null) {
                            xNodo = xmlDoc.CreateElement(xCondizioni_name);
                            xRoot.AppendChild(xNodo);
                        }
                        conto = 0;

                        // Durata is looked up by header name, and fixed column 3 is kept as the
                        // fallback.
                        var fak = 3;
                        // Header names are compared after Trim, so Durata is found even with
                        // surrounding spaces; the loop stops at the first match.
                        for (var i = 0; i < lista_campi.Length; i++) {
                            if (lista_campi[i].Trim() == "Durata") {
                                fak = i;
                                break;
                            }
                        }
                        // With nummat at 0 the description is field 0 and the short name field 1.
                        nummat = 0;
                        while (flag) {
                            myline = iHStream.ReadLine();
                            // A line shorter than 5 characters ends the table, blank lines
                            // included.
                            if (myline == null || myline.Length < 5) {
                                break;
                            }
                            var campi = myline.Split('\t');
                            if (campi.Length < 4) {
                                break;
                            }
                            // The element is appended before the try, so a row that fails part-way
                            // still leaves a condizione holding the attributes set before the
                            // failure.
                            xLista = xmlDoc.CreateElement("condizione");
                            xNodo.AppendChild(xLista);
                            try {
                                conto = conto + 1;
                                n1 = campi[nummat].Trim();
                                n2 = campi[nummat + 1].Trim();
                                xLista.SetAttribute("numero",
                                                    conto.ToString());
                                xLista.SetAttribute("descrizione",
                                                    n1);
                                xLista.SetAttribute("nome_breve",
                                                    n2);
                                var durata = campi[fak].ToLower().Trim();
                                if (durata == "") {
                                    durata = "istantanea";
                                }
                                // "medio" is changed to the feminine "media" to match the stored
                                // duration names. A blank duration becomes "istantanea".
                                if (durata == "medio") {
                                    durata = "media";
                                }
                                xLista.SetAttribute("durata",
                                                    durata);
                                var sisma = "0";

                                // The test runs on the description as read, without ToLower, so
                                // only a lower-case sism counts; a description starting with Sisma
                                // does not set the flag.
                                if (n1.Contains("sism")) {
                                    sisma = "1";
                                }

                                xLista.SetAttribute("sisma",
                                                    sisma);
                                // psi0, psi1 and psi2 are read from fixed columns 4 to 6 rather
                                // than located by header. A row with only 4 or 5 fields throws
                                // here and shows a message box for that row.
                                xLista.SetAttribute("psi0",
                                                    campi[4]);
                                xLista.SetAttribute("psi1",
                                                    campi[5]);
                                xLista.SetAttribute("psi2",
                                                    campi[6]);
                                //appoggio coefficienti di carico

                                tmpCarco = new clCarico();
                                try {
                                    tmpCarco.numero = conto;
                                    tmpCarco.descrizione = n1;
                                    // durata starts at index 0, and a duration that matches no
                                    // entry keeps it.
                                    tmpCarco.durata = 0;
                                    tmpCarco.nome = n2;
                                    // Example: a report duration of media matches the first array
                                    // entry that also begins with med, and that entry's index
                                    // becomes durata.
                                    for (var i = 0; i < tmpCarco.Arr_durate_carico.Length; i++) {
                                        try {
                                            // Durations are compared on their first three letters.
                                            // A duration shorter than three characters throws in
                                            // Substring, is caught, and leaves durata at 0.
                                            if (durata.Substring(0, 3) ==
                                                tmpCarco.Arr_durate_carico[i].Substring(0, 3)) {
                                                tmpCarco.durata = i;
                                                break;
                                            }
                                        } catch {
                                        }
                                    }
                                    // Seismic conditions, detected by "sism" in the description,
                                    // always take the last duration class and combination type 2,
                                    // whatever duration the report lists.
                                    if (sisma == "1") {
                                        tmpCarco.durata = tmpCarco.Arr_durate_carico.Length - 1;
                                        tmpCarco.combinazione_tipo = 2;
                                    }
                                    // A condition reaches CondizioniCarico only if everything
                                    // above succeeded. An exception in the clCarico block is
                                    // swallowed with no message, while the XML element remains.
                                    CondizioniCarico.Add(tmpCarco);

                                } catch {
                                }
                            } catch (Exception err) {
                                MessageBox.Show("Impossibile leggere la condizioni di carico correttamente: \n\n" +
                                                err.Message);
                            }
                        }
                    }
                    if (myline == null) {
                        break;
                    }

                    var nome_famiglia = "";
                    // The family-name line comes just before a combination table. nome_famiglia is
                    // reset each time the outer loop passes, though, so it is kept only when the
                    // header sits on that same pass.
                    if (myline.Contains("Il nome compatto della famiglia è ")) {
                        // Example: the line naming the family as slu1. yields SLU1, with every dot
                        // removed and the rest upper-cased.
                        nome_famiglia = myline.Replace("Il nome compatto della famiglia è ", "")
                                             .Replace(".", "")
                                             .Trim()
                                             .ToUpper();
                    }

                    //combinazioni
                    if (myline.Contains("Nome") && myline.Contains("Nome breve") &&
                        myline.Contains("Pesi") && myline.Contains("Port.")) {
                        lista_campi = myline.Split('\t');

                        xNodo = (XmlElement) xRoot.SelectSingleNode(xCombinazioni_name);
                        // xCombinazioni_name is a form field holding the element name; the same
                        // name is removed at the start of a model import.
                        if (xNodo == null) {
                            xNodo = xmlDoc.CreateElement(xCombinazioni_name);
                            xRoot.AppendChild(xNodo);
                        }
                        // Numbering continues from combinations already present, because several
                        // combination tables for different families can follow one another.
                        conto = xNodo.SelectNodes("combinazione").Count;
                        nummat = 0;
                        n2 = nome_famiglia;

                        //trova i campi
                        var myCnt = 0;
                        // Example: a header of Nome, Nome breve, Pesi, Port. and G2 gives myCnt 3,
                        // and row fields 2 to 4 land in apporow[0] to apporow[2].
                        for (var i = 2; i < lista_campi.Length; i++) {
                            if (lista_campi[i].Trim() != "") {
                                myCnt++;
                            }
                        }

                        // myCnt counts the non-empty headers from column 2 on, and row values go
                        // to index i - 2. A blank header in the middle shifts the indices, so a
                        // value can land past myCnt and be silently dropped by the catch.
                        var apporow = new double[myCnt];
                        while (flag) {
                            myline = iHStream.ReadLine();
                            // A line shorter than 5 characters, blank ones included, ends the
                            // table before the marker test.
                            if (myline == null || myline.Length < 5) {
                                break;
                            }
                            // The table ends at the first row that is neither SLU nor SLV. n2 is
                            // cleared so the family name doesn't carry over.
                            if (!myline.Contains("SLU") && !myline.Contains("SLV")) {
                                n2 = "";
                                break;
                            }
                            // The tests look at the whole line, not one field. A row containing
                            // both markers ends up as SLV because that test runs second.
                            if (myline.Contains("SLU")) {
                                n2 = "SLU";
                            }
                            if (myline.Contains("SLV")) {
                                n2 = "SLV";
                            }
                            var campi = myline.Split('\t');
                            if (campi.Length < 4) {
                                break;
                            }
                            // As with conditions, the combinazione element is appended before its
                            // fields are read, so a row failing inside the try still leaves an
                            // element.
                            xLista = xmlDoc.CreateElement("combinazione");
                            xNodo.AppendChild(xLista);
                            try {
                                conto = conto + 1;
                                // numero here is the report's own label from the first field,
                                // while tmpCarco.numero below uses the running conto; the two can
                                // differ.
                                n1 = campi[nummat].Trim();
                                xLista.SetAttribute("numero",
                                                    n1);
                                // descrizione and nome_breve both take the second field, so they
                                // are always equal for combinations.
                                xLista.SetAttribute("descrizione",
                                                    campi[nummat + 1].Trim());
                                xLista.SetAttribute("nome_breve",
                                                    campi[nummat + 1].Trim());
                                var sisma = "0";
                                var appo_num = 0;
                                // An SLV row is seismic and takes duration index 4 directly; other
                                // rows look their duration up from the conditions they use.
                                if (n2 == "SLV") {
                                    sisma = "1";
                                    appo_num = 4;
                                } else {
                                    var flagsismica = false;
                                    // For non-seismic rows the duration comes from the first
                                    // column, starting at index 4, whose value is non-zero and
                                    // whose header matches a condition's short name. Only that
                                    // first match counts, even though Math.Max is used.
                                    for (var i = 4; i < lista_campi.Length; i++) {
                                        if (flagsismica) {
                                            break;
                                        }
                                        var valore = 0.0;
                                        appo_num = 0;
                                        try {
                                            valore = clFunctionsGen.func_converti_string_to_db(campi[i]);
                                            if (valore != 0) {
                                                for (var j = 0; j < CondizioniCarico.Count; j++) {
                                                    // The header is compared without Trim against the
                                                    // short names stored in CondizioniCarico, which were
                                                    // trimmed, so a padded header never matches and
                                                    // leaves appo_num at 0.
                                                    if (lista_campi[i] == CondizioniCarico[j].nome) {
                                                        appo_num = Math.Max(appo_num,
                                                                            CondizioniCarico[j].durata);
                                                        flagsismica = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        } catch {
                                        }
                                    }
                                }
                                // appo_num indexes Arr_durate_carico. For SLV it is fixed at 4,
                                // which assumes that array has more than four entries.
                                xLista.SetAttribute("durata", tmpCarco.Arr_durate_carico[appo_num]);
                                xLista.SetAttribute("sisma",
                                                    sisma);
                                // A fresh clCarico is made for each combination. The instance used
                                // just above for Arr_durate_carico is the previous one, which only
                                // supplies the duration names.
                                tmpCarco = new clCarico();

                                // The row array is added to combination_results before it is
                                // filled, so a row keeps its slot with zeros for any coefficient
                                // that fails to parse.
                                apporow = new double[myCnt];
                                combination_results.Add(apporow);
                                for (var i = 2; i < lista_campi.Length; i++) {
                                    if (lista_campi[i].Trim() == "") {
                                        continue;
                                    }
                                    comb_check = 0.0;
                                    try {
                                        comb_check = clFunctionsGen.func_converti_string_to_db(campi[i].ToString());
                                        // Example: the value under header column 4 goes to
                                        // apporow[2].
                                        apporow[i - 2] = comb_check;
                                    } catch {
                                    }
                                }

                                // The combination joins CombinazioniCarichi with numero conto, the
                                // duration index found above, and combinazione_tipo 2 for seismic
                                // rows or 0 otherwise.
                                try {
                                    tmpCarco.numero = conto;
                                    tmpCarco.descrizione = campi[nummat + 1].Trim();
                                    tmpCarco.durata = appo_num;
                                    tmpCarco.combinazione_tipo = 0;
                                    if (sisma == "1") {
                                        tmpCarco.combinazione_tipo = 2;

                                    }

                                    CombinazioniCarichi.Add(tmpCarco);
                                } catch {
                                }
                            } catch {
                            }
                        }
                    }
                    if (myline == null) {
                        break;
                    }
                    // combination_flag is never reset, so every later table with the same header
                    // is also read as combination results.
                    if (myline.Contains("Sollecitazioni aste in combinazioni di carico")) {
                        combination_flag = true;
                    }
                    // The M3 legend gives the moment unit, force*length, in brackets. It is stored
                    // in lower case, so unit comparisons below are done on lower case.
                    if (myline.Contains("M3:")) {
                        if (myline.ToLower().Contains("componente m3 della sollecitazione dell'asta")) {
                            // Example: the legend for M3 ending in [daN*cm] becomes dan*cm after
                            // lower-casing, removing the prefix and dropping the closing bracket.
                            n1 = myline.ToLower()
                                       .Replace("m3: componente m3 della sollecitazione dell'asta. [",
                                                "")
                                       .Replace("]", "")
                                       .Trim();
                            UM_fx = n1;
                        }
                    }

                    // This exact header, including the trailing tab, starts a member-force table.
                    // It is read only after the "combinazioni di carico" title has set
                    // combination_flag, so tables of other result types are ignored.
                    if (myline == "Asta\tCont.\tPos.\tPosizione\tSoll.traslazionale\tSoll.rotazionale\t") {
                        if (combination_flag) {
                            my_type = "asta";
                            // All member-force tables go into one CARATTERISTICHE_COMBINATE_ASTE
                            // element and one child with tipo asta, so a second force table
                            // appends its rows to the same child.
                            xNodopos = (XmlElement) xRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                            if (xNodopos == null) {
                                xNodopos = xmlDoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                                xRoot.AppendChild(xNodopos);
                            }
                            xNodo = (XmlElement) xNodopos.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE[@tipo='" +
                                                                           my_type + "']");
                            if (xNodo == null) {
                                xNodo = xmlDoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                                xNodopos.AppendChild(xNodo);
                            }
                            // The line after the title header holds the column names, among them
                            // F1. It is kept in lista_campi for the column search below.
                            myline = iHStream.ReadLine();
                            if (myline == null) {
                                break;
                            }
                            lista_campi = myline.Split('\t');

                            xNodo.SetAttribute("tipo",
                                               my_type);
                            nummat = 0;
                            myline = iHStream.ReadLine();
                            if (myline == null) {
                                break;
                            }
                            var lista_campi2 = myline.Split('\t');
                            // n1 is the whole unit text and n2 the force part before the asterisk;
                            // a unit without an asterisk makes n2 the whole text.
                            n1 = UM_fx;
                            // UM_fx is taken from the M3 legend line seen earlier in the file,
                            // such as "kn*m". If no legend came before this table it is empty and
                            // both scales stay 0, so the table is not read (see below).
                            n2 = n1.Split('*')[0];
                            // Both scales start at 0, so with an unrecognised force or length
                            // unit scalaM stays 0 and the table is not read.
                            scalaM = 0;
                            scalaF = 0;
                            // Force unit to kN: dan and kg give 0.01, t gives 10, kn 1 and n
                            // 0.001. Example: 250 daN is stored as 2.5 kN.
                            if (n2.ToLower() == "dan" ||n2.ToLower() == "kg") {
                                scalaF = 0.01;
                            }
                            if (n2.ToLower() == "t") {
                                scalaF = 10;
                            }
                            if (n2.ToLower() == "kn") {
                                scalaF = 1;
                            }
                            if (n2.ToLower() == "n") {
                                scalaF = 0.001;
                            }

                            // The length part after the asterisk gives the second factor: cm 0.01,
                            // mm 0.001, m 1. A unit without an asterisk leaves it at 0, so the
                            // table is not read.
                            if (n1.Split('*').Length > 1) {
                                if (n1.Split('*')[1] == "cm") {
                                    scalaM = 0.01;
                                }
                                if (n1.Split('*')[1] == "mm") {
                                    scalaM = 0.001;
                                }
                                if (n1.Split('*')[1] == "m") {
                                    scalaM = 1;
                                }
                            }


                            // scalaM becomes force scale times length scale. Example: a unit of
                            // daN*cm gives 0.01 * 0.01 = 0.0001, turning daN·cm into kN·m.
                            scalaM = scalaF * scalaM;

                            // The _orig attributes keep the scales and the original unit text,
                            // while UM and UMm record that stored values are already in kN and
                            // kNm.
                            xNodo.SetAttribute("scalaM_orig",
                            scalaM.ToString());

                            xNodo.SetAttribute("scalaF_orig",
                                               scalaF.ToString());
                            xNodo.SetAttribute("UM",
                                               "kN");

                            xNodo.SetAttribute("UMm",
                                               "kNm");

                            xNodo.SetAttribute("UM_orig",
                                               n1.Split('*')[0].Trim());


                            xNodo.SetAttribute("UMm_orig",
                                               n1);


                            // conto counts every data row of this table, stored or not; only its
                            // zero value matters, to pick the row that sets nummat.
                            flag = true;
                            conto = 0;
                            // fdx2 is fixed at 2, the Pos. column of the header. The force columns
                            // F1 to F6 are located relative to fdx1 and shifted by nummat.
                            int fdx1 = 0, fdx2 = 2;
                            // The loop does not stop at the first match, so if F1 appears more
                            // than once the last occurrence is used.
                            for (var i = 0; i < lista_campi.Length; i++) {
                                if (lista_campi[i].Trim() == "F1") {
                                    fdx1 = i;
                                }
                            }

                            // fdx1 stays 0 when the header row has no F1 column. In that case the
                            // table is not read at all, because column 0 holds the member number.
                            if (fdx1 == 0) {
                                flag = false;
                            }
                            // Without a known unit the forces can't be scaled: the user is told
                            // and no force is stored, rather than every one as 0.
                            if (flag && scalaM == 0) {
                                MessageBox.Show("Unità di misura delle sollecitazioni aste non riconosciute ('" + n1 + "'): la tabella non è stata importata", "warning sollecitazioni aste");
                                flag = false;
                            }


                            // estremo is declared outside the row loop, so it keeps the last end
                            // type across rows. Attribute names are built from it, giving N_in,
                            // N_fin and so on.
                            var estremo = "";
                            while (flag) {
                                // Each iteration handles the current myline before reading the
                                // next one, because the first data row was already read as the
                                // second header line.
                                if (myline == null || myline.Length < 5) {
                                    break;
                                }
                                var campi = myline.Split('\t');
                                // A row splitting into fewer than 10 fields ends the table, just
                                // like a line shorter than 5 characters.
                                if (campi.Length < 10) {
                                    break;
                                }
                                // The leading-blank-column offset is decided from the first data
                                // row only and then applied to every later row.
                                if (conto == 0) {
                                    nummat = 0;
                                    if (campi[0].Trim() == "") {
                                        nummat = 1;
                                    }
                                }                              
                                // This value is overwritten before it is used; each branch reloads
                                // wlabel from the column it needs.
                                wlabel = campi[campi.Length - 1];
                                // Only position codes 0 or 1 (member start) and 30 or 31 (member
                                // end) are kept. Rows at any other position code are skipped but
                                // still counted in conto.
                                if ((campi[fdx2] == "1") || (campi[fdx2] == "31") || (campi[fdx2] == "0") || (campi[fdx2] == "30")) {
                                    // Only rows whose combination field contains slu or slv, in
                                    // any case, are stored; other rows at the same positions are
                                    // passed over.
                                    if ((campi[1].ToLower().Contains("slu"))|| (campi[1].ToLower().Contains("slv"))) {
                                        try { 
                                        // A start row opens a new asta element. The end row that
                                        // follows writes its _fin attributes onto that same
                                        // xLista, so the report has to list start before end for
                                        // each member and combination.
                                        if ((campi[fdx2] == "1")||(campi[fdx2] == "0"))
                                        {
                                            xLista = xmlDoc.CreateElement("asta");
                                            xNodo.AppendChild(xLista);
                                            xLista.SetAttribute("numero",
                                                                campi[nummat].Trim());
                                            // comb holds the combination text from the field after
                                            // the member number; it is stored as read and also
                                            // used as the lookup key.
                                            wlabel = campi[nummat + 1].Trim();
                                            xLista.SetAttribute("comb",
                                                                wlabel);

                                            // The combination is matched on its description in
                                            // COMBINAZIONI_CALCOLO. When nothing matches, the asta
                                            // keeps only its number and comb text.
                                            var combnode =
                                                xRoot.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@descrizione=" +
                                                                       xpath_letterale(wlabel) + "]");
                                            if (combnode != null) {
                                                if (combnode.Attributes.GetNamedItem("numero") != null) {
                                                    xLista.SetAttribute("combinazione", combnode.Attributes.GetNamedItem("numero").Value.ToString());
                                                }
                                                if (combnode.Attributes.GetNamedItem("combinazione_tipo") != null) {
                                                    xLista.SetAttribute("combinazione_tipo", combnode.Attributes
                                                        .GetNamedItem("combinazione_tipo").Value.ToString());

                                                }

                                                if (combnode.Attributes.GetNamedItem("durata") != null) {
                                                    xLista.SetAttribute("durata", combnode.Attributes
                                                        .GetNamedItem("durata").Value.ToString());

                                                }
                                                if (combnode.Attributes.GetNamedItem("attiva") != null) {
                                                    xLista.SetAttribute("attiva", combnode.Attributes
                                                        .GetNamedItem("attiva").Value.ToString());
                                                }

                                            }
                                            // Setting estremo here makes the values below go to
                                            // the _in attributes of the asta just created.
                                            estremo = "in";
                                        }

                                        // An end row with no earlier start row writes onto
                                        // whatever xLista was last assigned. That can be an
                                        // element from an earlier table.
                                        if ((campi[fdx2] == "31")|| (campi[fdx2] == "30"))
                                        {
                                            estremo = "fin";
                                        }
                                        // Columns are mapped from F1 onward: N, then Vy, Vx, T, My
                                        // and Mx, each shifted by nummat. Forces use scalaF, and
                                        // the torque and moments use scalaM. Example: F1 at index
                                        // 4 with nummat 1 reads N from field 5 and Mx from field
                                        // 10; a moment of 1500 daN*cm becomes 0.15 kNm.
                                        wlabel = campi[nummat + fdx1].Trim();
                                        val_def = clFunctionsGen.func_converti_string_to_db(wlabel);
                                        val_def = val_def * scalaF;
                                        xLista.SetAttribute("N_" + estremo,
                                                            val_def.ToString());
                                        wlabel = campi[nummat + fdx1 + 1].Trim();
                                        val_def = clFunctionsGen.func_converti_string_to_db(wlabel);
                                        val_def = val_def * scalaF;
                                        // Shears at the start end are negated while moments are
                                        // negated at the final end. This maps the report's sign
                                        // convention onto the one the stored forces use. Swapping
                                        // either pair flips the sign of the stored values.
                                        if (estremo == "in") {
                                            val_def = -val_def;
                                        }
                                        xLista.SetAttribute("Vy_" + estremo,
                                                            val_def.ToString());
                                        wlabel = campi[nummat + fdx1 + 2].Trim();
                                        val_def = clFunctionsGen.func_converti_string_to_db(wlabel);
                                        val_def = val_def * scalaF;
                                        if (estremo == "in") {
                                            val_def = -val_def;
                                        }
                                        xLista.SetAttribute("Vx_" + estremo,
                                                            val_def.ToString());
                                        wlabel = campi[nummat + fdx1 + 3].Trim();
                                        val_def = clFunctionsGen.func_converti_string_to_db(wlabel);
                                        val_def = val_def * scalaM;
                                        xLista.SetAttribute("T_" + estremo,
                                                            val_def.ToString());
                                        wlabel = campi[nummat + fdx1 + 4].Trim();
                                        val_def = clFunctionsGen.func_converti_string_to_db(wlabel);
                                        val_def = val_def * scalaM;
                                        if (estremo == "fin") {
                                        
                                            val_def = -val_def;
                                        }


                                        xLista.SetAttribute("My_" + estremo,
                                                            val_def.ToString());
                                        wlabel = campi[nummat + fdx1 + 5].Trim();
                                        val_def = clFunctionsGen.func_converti_string_to_db(wlabel);
                                        val_def = val_def * scalaM;
                                        if (estremo == "fin") {
                                            val_def = -val_def;
                                        }
                                        xLista.SetAttribute("Mx_" + estremo,
                                                            val_def.ToString());
                                    }
                                    catch (Exception err) {
                                            // A row that fails shows one message naming the
                                            // element type, and the loop continues with the next
                                            // row. Attributes written before the failure stay on
                                            // xLista.
                                            MessageBox.Show("impossibile leggere i dati dell'elemento " + my_type +
                                                    " : \n" + err.Message);
                                        }                                    
                                    }
                                }                                
                                conto = conto + 1;
                               

                                // The next line is read at the bottom because the top of the loop
                                // handles the line already in myline.
                                myline = iHStream.ReadLine();
                                if (myline == null || myline.Length < 5) {
                                    break;
                                }
                            }
                        }
                    }
                    if (myline == null) {
                        break;
                    }


                    // This advances only when no section consumed lines. A line that ends one
                    // table and starts a later-checked one is still recognised within the same
                    // pass.
                    myline = iHStream.ReadLine();
                    if (myline == null) {
                        break;
                    }
                    // DoEvents keeps the form responsive during long reports. It also lets other
                    // UI events run while this import is still in progress.
                    Application.DoEvents();
                } //-->coninua il ciclo
                // Post-processing runs only in model mode. It rebuilds the section archive, fills
                // missing materials, copies the reactions and builds Matr_Comb_carichi.
                if (modo != "sollecitazioni") {
                    xNodo = (XmlElement) xRoot.SelectSingleNode("ARCHIVIO_SEZIONI");
                    xNodopos = (XmlElement) xRoot.SelectSingleNode("ARCHIVIO_SEZIONI_LEGNO");
                    // xLista is reused here for the CARMECCASTE element; each of its children
                    // becomes one sezione of the rebuilt archive.
                    xLista = (XmlElement) xRoot.SelectSingleNode("CARMECCASTE");
                    if (xNodo != null) {
                        xRoot.RemoveChild(xNodo);
                    }
                    // The section archive is rebuilt from CARMECCASTE. It is placed first in ROOT
                    // when those data exist, so it comes before them in the file.
                    xNodo = xmlDoc.CreateElement("ARCHIVIO_SEZIONI");
                    //appendo prima di dati di sezione
                    if (xLista != null) {
                        xRoot.PrependChild(xNodo);
                    } else {
                        xRoot.AppendChild(xNodo);
                    }

                    // scalaf would turn m or cm sizes into mm to match the UM set below; it
                    // multiplies both b and h.
                    scalaf = 1;
                    wlabel = fileut;
                    // fileut is set to empty above and never changed, so scalaf stays 1 and no
                    // unit conversion happens here.
                    if (wlabel.ToLower() == "m") {
                        scalaf = 1000;
                    }
                    if (wlabel.ToLower() == "cm") {
                        scalaf = 10;
                    }

                    xNodo.SetAttribute("UM", "mm");

                    if (xLista != null) {
                        foreach (XmlNode asta in xLista.ChildNodes) {
                            // The sezione is appended before its numero is read. A child without
                            // numero leaves an empty sezione behind and is skipped by the empty
                            // catch.
                            try {
                                xNodo1 = xmlDoc.CreateElement("sezione");
                                xNodo.AppendChild(xNodo1);
                                    xNodo1.SetAttribute("numero",asta.Attributes.GetNamedItem("numero").Value);

                                sval = "";
                                if (asta.Attributes.GetNamedItem("sez") != null) {
                                    sval = asta.Attributes.GetNamedItem("sez").Value;
                                }


                                xNodo1.SetAttribute("sez",sval);
                                
                                xNodo1.SetAttribute("descrizione",
                                                    "");
                                xNodo1.SetAttribute("tipo",
                                                    "");
                                if (xNodopos != null) {
                                    // The timber section is matched by a description equal to the
                                    // child's sez value. Without a match the sezione keeps empty
                                    // descrizione and tipo and gets no b or h.
                                    xNodo2 = xNodopos.SelectSingleNode("sezione[@descrizione=" + xpath_letterale(sval) + "]");


                                    if (xNodo2 != null) {
                                        n1 = (scalaf * clFunctionsGen.func_converti_string_to_db(xNodo2.Attributes.GetNamedItem("b").Value)).ToString();
                                        xNodo1.SetAttribute("b",n1);
                                        n1 = (scalaf * clFunctionsGen.func_converti_string_to_db(xNodo2.Attributes.GetNamedItem("h").Value)).ToString();
                                        xNodo1.SetAttribute("h",
                                                            n1);


                                        xNodo1.SetAttribute("descrizione",
                                                            xNodo2.Attributes.GetNamedItem(
                                                                                           "descrizione").Value);
                                        xNodo1.SetAttribute("tipo",
                                                            xNodo2.Attributes.GetNamedItem("tipo").Value);
                                    }
                                }
                            } catch {
                            }
                        }
                    }

                    //materiale
                    xNodopos = (XmlElement) xRoot.SelectSingleNode("ASTE/asta");
                    //controlla se tutti gli elementi hanno sezione e mat definiti...in caso non uso 
                    if (xNodopos != null) {
                        // Only the first member's materiale is checked. When it is empty, every
                        // member has its material looked up through CARMECCASTE.
                        wlabel = "";
                        if (xNodopos.Attributes.GetNamedItem("materiale") != null) {
                            wlabel = xNodopos.Attributes.GetNamedItem("materiale").Value;
                        }

                        if (wlabel == "") {
                            foreach (XmlElement asta in xRoot.SelectNodes("ASTE/asta")) {
                                n1 = "";
                                if (asta.Attributes.GetNamedItem("sezione") != null) {
                                    n1 = asta.Attributes.GetNamedItem("sezione").Value;
                                }
                                // The chain runs from the member's sezione, to the sezmecc with
                                // that numero, to its mat, to the material whose classe equals
                                // mat. The member takes that material's numero, and any missing
                                // link leaves it unchanged.
                                var nodo_sezmecc = xRoot.SelectSingleNode("CARMECCASTE/sezmecc[@numero=" + xpath_letterale(n1) + "]");
                                if (nodo_sezmecc != null) {
                                    n1 = "";
                                    if (nodo_sezmecc.Attributes.GetNamedItem("mat") != null) {
                                        n1 = nodo_sezmecc.Attributes.GetNamedItem("mat").Value;
                                    }
                                    if (n1 != "") {
                                        xNodo1 = (XmlElement) xRoot.SelectSingleNode("ARCHIVIO_MATERIALI/materiale[@classe=" + xpath_letterale(n1) + "]");
                                        if (xNodo1 != null) {
                                            if (xNodo1.Attributes.GetNamedItem("numero") != null) {
                                                asta.SetAttribute("materiale",
                                                xNodo1.Attributes.GetNamedItem("numero").Value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //reazioni vincolari

                    xNodo1 = (XmlElement) xRoot.SelectSingleNode("REAZIONI_VINCOLARI");
                    // conto walks rows 0 to 7 of Reazioni_Vincolari_Max in order, so reordering
                    // these blocks would attach values to the wrong attribute names.
                    if (xNodo1 != null) {
                        conto = 0;
                        xNodo1.SetAttribute("UM",
                                            Reazioni_Vincolari_Max[conto, 0]);
                        conto = conto + 1;
                        xNodo1.SetAttribute("Fx_max",
                                            Reazioni_Vincolari_Max[conto, 0]);
                        xNodo1.SetAttribute("Fx_max_nodo3D",
                                            Reazioni_Vincolari_Max[conto, 1]);
                        xNodo1.SetAttribute("Fx_max_comb",
                                            Reazioni_Vincolari_Max[conto, 2]);
                        conto = conto + 1;
                        xNodo1.SetAttribute("Fy_max",
                                            Reazioni_Vincolari_Max[conto, 0]);
                        xNodo1.SetAttribute("Fy_max_nodo3D",
                                            Reazioni_Vincolari_Max[conto, 1]);
                        xNodo1.SetAttribute("Fy_max_comb",
                                            Reazioni_Vincolari_Max[conto, 2]);
                        conto = conto + 1;
                        xNodo1.SetAttribute("Fxy_max",
                                            Reazioni_Vincolari_Max[conto, 0]);
                        xNodo1.SetAttribute("Fxy_max_nodo3D",
                                            Reazioni_Vincolari_Max[conto, 1]);
                        xNodo1.SetAttribute("Fxy_max_comb",
                                            Reazioni_Vincolari_Max[conto, 2]);
                        conto = conto + 1;
                        xNodo1.SetAttribute("Fz_max",
                                            Reazioni_Vincolari_Max[conto, 0]);
                        xNodo1.SetAttribute("Fz_max_nodo3D",
                                            Reazioni_Vincolari_Max[conto, 1]);
                        xNodo1.SetAttribute("Fz_max_comb",
                                            Reazioni_Vincolari_Max[conto, 2]);
                        conto = conto + 1;
                        xNodo1.SetAttribute("Mx_max",
                                            Reazioni_Vincolari_Max[conto, 0]);
                        xNodo1.SetAttribute("Mx_max_nodo3D"
                                            , Reazioni_Vincolari_Max[conto, 1]);
                        xNodo1.SetAttribute("Mx_max_comb",
                                            Reazioni_Vincolari_Max[conto, 2]);
                        conto = conto + 1;
                        xNodo1.SetAttribute("My_max",
                                            Reazioni_Vincolari_Max[conto, 0]);
                        xNodo1.SetAttribute("My_max_nodo3D",
                                            Reazioni_Vincolari_Max[conto, 1]);
                        xNodo1.SetAttribute("My_max_comb",
                                            Reazioni_Vincolari_Max[conto, 2]);
                        conto = conto + 1;
                        xNodo1.SetAttribute("Mz_max",
                                            Reazioni_Vincolari_Max[conto, 0]);
                        xNodo1.SetAttribute("Mz_max_nodo3D",
                                            Reazioni_Vincolari_Max[conto, 1]);
                        xNodo1.SetAttribute("Mz_max_comb",
                                            Reazioni_Vincolari_Max[conto, 2]);
                        // After copying, row 0 column 1 of the shared array is cleared.
                        Reazioni_Vincolari_Max[0, 1] = "";
                    }

                    // ncomb counts only combinations that reached CombinazioniCarichi.
                    var ncomb = CombinazioniCarichi.Count;
                    // The condition count is taken from the last combination row. This throws when
                    // no combination was read, and the outer catch then reports it as a read
                    // error.
                    var ncond = combination_results[combination_results.Count - 1].Length;
                    // The matrix has one row per condition and ncomb + 1 columns, the first for
                    // the short name. Example: 3 conditions and 2 combinations give a 3 by 3
                    // matrix.
                    Matr_Comb_carichi = new string[ncond, ncomb + 1];
                    try {
                        // If CondizioniCarico has fewer entries than ncond, the index throws and
                        // the empty catch stops filling, leaving later cells null.
                        for (var i = 0; i < ncond; i++) {
                            // Each matrix row pairs a condition's short name with its coefficient
                            // in every combination. This assumes the combination columns follow
                            // the condition order.
                            Matr_Comb_carichi[i, 0] = CondizioniCarico[i].nome;
                            for (var j = 0; j < ncomb; j++) {
                                var appo = "0";
                                // A combination row shorter than the condition index contributes 0
                                // for that cell.
                                if (i < combination_results[j].Length) {
                                    appo = combination_results[j][i].ToString();
                                }
                                Matr_Comb_carichi[i, j + 1] = appo;
                            }
                        }
                    } catch {
                    }
                }
            } catch (Exception err) {
                // The message ends the parse, but execution continues: the reader is closed, the
                // partial document is saved and the temporary file deleted.
                MessageBox.Show("Errore nella lettura dei dati Sismicad. \n " + err.Message);
            } finally {
                iHStream.Close();
                iHStream.Dispose();
            }

            try {
                // The save runs whether or not parsing failed, replacing filenameXML with the
                // in-memory document.
                xmlDoc.Save(filenameXML);
            } catch (Exception err) {
                MessageBox.Show("Impossibile salvare il file dati Sismicad\n" + err.Message);
            }

            //cancello file temporanei
            iHStream = new StreamReader(filename1);

            iHStream.Close();
            iHStream.Dispose();
            try {
                // Deletion errors are ignored. filename1 and filenameWD are the same path here, so
                // the second call has nothing left to delete.
                File.Delete(filename1);
                File.Delete(filenameWD);
            } catch {
            }


            //carico la categoria dati principale

            imposta_form("asta");
            PG1_compila("", "");
            // saved is set to false after every import, in either mode, even when parsing stopped
            // with an error.
            saved = false;


            //controllo se ci sono sollecitazioni

            wlabel = "";
            xNodo = (XmlElement) xRoot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            // After a model-only import, the user is offered the internal-forces import when no
            // member forces were read. That import calls back into this method with
            // "sollecitazioni".
            if (xNodo == null && modo != "sollecitazioni") {
                wlabel =
                    "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
            }

            // An existing but empty force container also triggers the prompt, and this check
            // applies in both modes.
            if (xNodo != null) {
                if (xNodo.ChildNodes.Count == 0) {
                    wlabel =
                        "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
                }
            }

            if (wlabel != "") {
                // Answering yes starts the forces import right away, before this call returns.
                var result = MessageBox.Show(wlabel, "import dati sollecitazioni Sismicad", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes) {
                    carica_dati_SwGen("", "sollecitazioni", "Sismicad");
                }
            }
            
        }

        /// <summary>
        ///     Restituisce il valore come letterale XPath, anche se contiene apici
        /// </summary>
        private static string xpath_letterale(string valore) {
            // A null value is treated as empty, so the predicate matches only an empty attribute
            // and never throws.
            if (valore == null) {
                valore = "";
            }
            // Without an apostrophe the value is simply wrapped in single quotes. A value that
            // holds both quote kinds still comes out valid, because the double quote only ever
            // appears around a lone apostrophe.
            if (!valore.Contains("'")) {
                return "'" + valore + "'";
            }
            // A value holding an apostrophe can't sit inside a single-quoted XPath literal, so it
            // is split on each apostrophe and rebuilt with concat, putting the apostrophe itself
            // in double quotes. Example: O'Brien becomes concat('O',"'",'Brien').
            return "concat('" + valore.Replace("'", "',\"'\",'") + "')";
        }
    }
}
