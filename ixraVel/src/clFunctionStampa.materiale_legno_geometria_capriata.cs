/*
 * Builds the timber-truss sections of an XML print document: a table of the timber classes in use,
 * the general geometry and weight data of one truss, a table of 3D nodes with their restraints,
 * and a table of the beams of one truss. Each method appends nodes under xStampa, an element of an
 * XmlDocument, adding headings and legends with stampa_xml_addText. Table values are first written
 * into a string matrix, stampa_xml_crea_tabella turns that matrix into a named tabella element,
 * and the method then merges and styles single cells by row and column index. A true result means
 * the section was written or there was nothing to write. Exceptions are caught, shown in a message
 * box, and returned as false.
 */
namespace ixraVel
{
    using System;
    using System.Xml;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Linq;



    partial class clFunctionStampa
    {
        //
        #region archivio_materiale_legno
        public static bool stampa_xml_archivio_materiale_legno(ref clStruttura_platform_frame struttura_platformframe, List<clUnione> unioni, List<clCapriata> Capriate, string cap_par, int tab_singoli, bool bsintesi, bool blegenda,
                                       ref clProgetto Progetto, ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            // Any exception thrown while collecting data or building nodes is caught below and
            // turned into a false result. Nodes already appended to xStampa stay in the document.
            try
            {
                XmlNode xMain;
                XmlNode xTable;
                XmlNode xNode;
                // New elements are created from the document that owns xStampa, because
                // XmlDocument only accepts nodes created by that same document.
                XmlDocument xDocument = xStampa.OwnerDocument;

                int ncolonne;
                string strcolsw;
                int n_row;

            string titolo = "";
            string par = "";
            int i;

                int ncap = 0;
                // A null list counts as zero, so the matching collection block below is skipped.
                if (Capriate != null) ncap = Capriate.Count;

                int nunio = 0;
                if (unioni != null) nunio = unioni.Count;

                int npare = 0;
                // Zero when there is no platform-frame structure, which skips the wall block
                // below.
                if (struttura_platformframe != null) npare = struttura_platformframe.Pareti.Count;

                //
                List<clMaterialeLegno> list_mat_legno = new List<clMaterialeLegno>();
                // Holds the classes already collected, each one wrapped in pipes, e.g.
                // "|C24||GL24h|" after two classes. Each candidate is checked against it with
                // Contains so that a class yields only one row, carrying the first legno object
                // met for it.
                string str_classe = "";

                //---------------------------------------------------------
                // travi capriata
                //---------------------------------------------------------
                if ((Capriate != null) && (ncap > 0))
                {
                    // Truss beams come first, so their classes head the table. Beams that are null
                    // or have esiste equal to 0 are skipped.
                    foreach (clCapriata capriata in Capriate)
                    {
                        if (capriata == null) continue;
                        foreach (clTrave trave in capriata.travi)
                        {
                            if (trave == null || trave.esiste == 0) continue;
                            // Only beams with tipo_materiale 0 contribute a timber class here. Any
                            // other value skips the beam.
                            if (trave.tipo_materiale != 0) continue;
                            if (str_classe.Contains(trave.legno.classe)) continue;
                            str_classe += "|" + trave.legno.classe + "|";
                            list_mat_legno.Add(trave.legno);
                        }
                    }
                }
                //---------------------------------------------------------
                // unioni
                //---------------------------------------------------------
                if ((unioni != null) && (nunio > 0))
                {
                    // Beams of the joints use the same filters as the truss beams and are
                    // collected after them.
                    foreach (clUnione unione in unioni)
                    {
                        if (unione == null) continue;

                        foreach (clTrave trave in unione.travi)
                        {
                            if (trave == null || trave.esiste == 0) continue;
                            if (trave.tipo_materiale != 0) continue;
                            if (str_classe.Contains(trave.legno.classe)) continue;
                            str_classe += "|" + trave.legno.classe + "|";
                            list_mat_legno.Add(trave.legno);
                        }
                    }
                }

                //---------------------------------------------------------
                // platformframe
                //---------------------------------------------------------
                if ((struttura_platformframe != null) && (npare > 0))
                {
                    // For every wall, the classes of the beam and of the stud are collected
                    // unconditionally. The other parts are checked only when tipo is zero or
                    // greater.
                    foreach (clParete_PlatformFrame parete in struttura_platformframe.archivio_pareti)
                    {
                        if (parete == null) continue;

                        //
                        if (!str_classe.Contains(parete.trave.legno.classe))
                        {
                            str_classe += "|" + parete.trave.legno.classe + "|";
                            list_mat_legno.Add(parete.trave.legno);
                        }
                        //
                        if (!str_classe.Contains(parete.montante.legno.classe))
                        {
                            str_classe += "|" + parete.montante.legno.classe + "|";
                            list_mat_legno.Add(parete.montante.legno);
                        }
                        //
                        if (parete.tipo >= 0)
                        {
                            //
                            if ((parete.pannello_opt == 1) && (parete.tipo == 0) && (!str_classe.Contains(parete.loghouse.trave.legno.classe)))
                            {
                                str_classe += "|" + parete.loghouse.trave.legno.classe + "|";
                                list_mat_legno.Add(parete.loghouse.trave.legno);
                            }
                            //
                            if (!str_classe.Contains(parete.cordolo_solaio.legno.classe))
                            {
                                str_classe += "|" + parete.cordolo_solaio.legno.classe + "|";
                                list_mat_legno.Add(parete.cordolo_solaio.legno);
                            }
                            //
                            if ((parete.trave_banchina.esiste == 1) && (!str_classe.Contains(parete.trave_banchina.legno.classe)))
                            {
                                str_classe += "|" + parete.trave_banchina.legno.classe + "|";
                                list_mat_legno.Add(parete.trave_banchina.legno);
                            }
                            //
                            if ((parete.tipo == 2) && (!str_classe.Contains(parete.XLam.legno_classe)))
                            {
                                str_classe += "|" + parete.XLam.legno_classe + "|";
                                clMaterialeLegno mat_legno = clFunctionsGen.legno_definisci_materiale_da_classe(parete.XLam.legno_classe, 0, ref frmMain.ArchivioMaterialeLegno);
                                list_mat_legno.Add(mat_legno);
                            }
                            //
                            if ((parete.pannello_opt == 0) && (parete.tipo == 0) && (!str_classe.Contains(parete.legno_pannello.classe)))
                            {
                                str_classe += "|" + parete.legno_pannello.classe + "|";
                                list_mat_legno.Add(parete.legno_pannello);
                            }
                        }
                    }
                }
                //
                //
                //---------------------------------------------------------
                // tabella
                //---------------------------------------------------------
                //
                if (list_mat_legno.Count == 0) return true;

                //
                if (cap_par != "") par = cap_par + " - ";
                // For example, a cap_par of "4.1" gives "4.1 - ARCHIVIO MATERIALI LEGNO". An empty
                // cap_par leaves the bare title.
                titolo = par + "ARCHIVIO MATERIALI LEGNO";
                //
                xTable = stampa_xml_addText(titolo, ref xStampa, "", "H1", 0, "", "l", "", null);
                ((XmlElement)(xTable)).SetAttribute("insertafter", "");
                // Appends an empty text entry right after the heading.
                xTable = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", "", null);
                //
                xMain = xStampa.SelectSingleNode("tabella[@nome='" + "tabella_archivio_matleg_1" + "']");
                if (xMain == null)
                {
                    titolo = "ARCHIVIO MATERIALI LEGNO";
                    xMain = xDocument.CreateElement("tabella");
                    xStampa.AppendChild(xMain);

                }
                ((XmlElement)(xMain)).SetAttribute("align", align);
                ((XmlElement)(xMain)).SetAttribute("border", border);

                // There are 14 columns: the class name plus 13 properties. The width string
                // becomes "50" followed by thirteen "|36" parts, giving one width per column.
                ncolonne = 14;
                strcolsw = "50";
                for (i = 1; i < ncolonne; i++) strcolsw += "|36";

                ((XmlElement)(xMain)).SetAttribute("colsw", strcolsw);

                // Three fixed rows (title, property names, units) plus one row per material. For
                // example, 2 materials give 5 rows.
                n_row = 3 + list_mat_legno.Count;
                string[,] strTemp = new string[n_row, ncolonne];
                int kk = 0;
                // Only the first cell of the title row is set. The other cells stay null, and this
                // cell is later merged across all 14 columns.
                strTemp[0, 0] = "ARCHIVIO MATERIALI LEGNO";
                i = 0;
                kk += 1;
                strTemp[kk, i++] = "classe";
                strTemp[kk, i++] = "fmk";
                strTemp[kk, i++] = "ft0k";
                strTemp[kk, i++] = "ft90k";
                strTemp[kk, i++] = "fc0k";
                strTemp[kk, i++] = "fc90k";
                strTemp[kk, i++] = "fvk";
                strTemp[kk, i++] = "frk";
                strTemp[kk, i++] = "E0m";
                strTemp[kk, i++] = "E005";
                strTemp[kk, i++] = "E90m";
                strTemp[kk, i++] = "Gm";
                strTemp[kk, i++] = "rok";
                strTemp[kk, i++] = "rom";

                // The units row labels only column 1 ([N/mm2]) and column 12 ([kg/m3]). Those two
                // cells are later merged over the columns that share the unit.
                i = 0;
                kk += 1;
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "[N/mm2]";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "[kg/m3]";
                strTemp[kk, i++] = "";
                //
                foreach (clMaterialeLegno mat_legno in list_mat_legno)
                {
                    i = 0;
                    kk += 1;

                    strTemp[kk, i++] = mat_legno.classe;
                    strTemp[kk, i++] = mat_legno.fmk.ToString();
                    strTemp[kk, i++] = mat_legno.ft0k.ToString();
                    strTemp[kk, i++] = mat_legno.ft90k.ToString();
                    strTemp[kk, i++] = mat_legno.fc0k.ToString();
                    strTemp[kk, i++] = mat_legno.fc90k.ToString();
                    strTemp[kk, i++] = mat_legno.fvk.ToString();
                    strTemp[kk, i++] = mat_legno.frk.ToString();
                    strTemp[kk, i++] = mat_legno.E0m.ToString();
                    strTemp[kk, i++] = mat_legno.E005.ToString();
                    strTemp[kk, i++] = mat_legno.E90m.ToString();
                    strTemp[kk, i++] = mat_legno.Gm.ToString();
                    strTemp[kk, i++] = mat_legno.rok.ToString();
                    strTemp[kk, i++] = mat_legno.rom.ToString();
                }
                //
                stampa_xml_crea_tabella(ref xDocument, ref xMain, n_row, strTemp.GetLength(1), "tabella_archivio_matleg_1", strcolsw, "c", border, "archivio materiali legno", "", strTemp);
                // The indexing here assumes that crea_tabella creates one child of xMain per
                // matrix row and one child of each row per column, in matrix order.
                xNode = xMain.ChildNodes[0].ChildNodes[0];
                ((XmlElement)(xNode)).SetAttribute("merge", ncolonne.ToString() + "|1");
                ((XmlElement)(xNode)).SetAttribute("style", "bold");
                //
                xNode = xMain.ChildNodes[2].ChildNodes[12];
                ((XmlElement)(xNode)).SetAttribute("merge", "2|1");
                ((XmlElement)(xNode)).SetAttribute("style", "bold");
                //
                xNode = xMain.ChildNodes[2].ChildNodes[1];
                ((XmlElement)(xNode)).SetAttribute("merge", "11|1");
                ((XmlElement)(xNode)).SetAttribute("style", "bold");
                //
                for (i = 0; i < ncolonne; i++)
                {
                    // Every cell of the property-name row is set to bold.
                    xNode = xMain.ChildNodes[1].ChildNodes[i];
                    ((XmlElement)(xNode)).SetAttribute("style", "bold");

                }
                //
                xTable = stampa_xml_addText("", ref xStampa, "", "H1", 0, "", "l", "", null);
                ((XmlElement)(xTable)).SetAttribute("insertafter", "");
                //
                return true;
            }
            catch (Exception ex)
            {
                // After the message, execution falls through to return false.
                MessageBox.Show("Errore in fase di stampa :\n\n" + ex.Message);
            }
            return false;
        }
        #endregion archivio_materiale_legno
        //

        //

        #region dati_geometria_capriata
        //---------------------------------------------------------
        // dati_geometria_capriata
        //---------------------------------------------------------
        public static bool stampa_xml_dati_geometria_capriata(ref clStruttura_platform_frame struttura_platformframe, clCapriata capriata, string titolo, string cap_par, int tab_singoli, bool bsintesi, bool blegenda, ref clProgetto Progetto, ref XmlNode xStampa, string align, string border, string styleH1, string voci, string fileimage)
        {
            // Errors inside are caught, shown in a message box, and returned as false.
            try
            {
                // Without a truss or a target node nothing is written and the result is false.
                if (capriata == null) return false;
                if (xStampa == null) return false;

                XmlNode xNode;
                XmlNode xMain;
                XmlNode xRow;
                XmlDocument xDocument = xStampa.OwnerDocument;

                int ncolonne;
                int n_row;
                string strcolsw;
                string[] sstr;
                //
                //
                string strTitolo = "";
                string nome_tabella = "tabella_capriata_geom_1";
                string str_par = "";
                //
                if (cap_par != "") str_par = cap_par + " - ";
                //
                if (titolo != "")
                {
                    // The heading is added only when titolo is non-empty, prefixed with cap_par
                    // and " - " when cap_par is set.
                    strTitolo = str_par + titolo;
                    xRow = stampa_xml_addText(strTitolo, ref xStampa, "", "H1", 0, "", "l", "", null);
                    ((XmlElement)xRow).SetAttribute("insertafter", "");
                }
                //
                if (!System.IO.File.Exists(fileimage))
                {
                    // If the path is non-empty but missing, an image named from the truss number
                    // (e.g. "capriata_7_2D" for truss 7) is requested through
                    // stampa_xml_add_image_from_file, and the returned path replaces fileimage. An
                    // empty path adds no image.
                    if (fileimage != "")
                        fileimage = stampa_xml_add_image_from_file("capriata_" + capriata.numero.ToString() + "_2D", "", 1, ref xStampa, false);
                }
                // 
                if (System.IO.File.Exists(fileimage))
                {
                    // The img element is appended only if the resulting path exists on disk. It is
                    // centred and carries a fixed description.
                    xRow = xDocument.CreateElement("img");
                    xStampa.AppendChild(xRow);

                    ((XmlElement)xRow).SetAttribute("img", fileimage);
                    ((XmlElement)xRow).SetAttribute("align", "c");
                    ((XmlElement)xRow).SetAttribute("descr", "schema 2D capriata");
                }
                //
                //
                List<string[]> listStr = new List<string[]>();
                //
                sstr = new string[] { "L", (Math.Round(capriata.L / 1000, 2)).ToString("0.00") + " m", "lunghezza nominale capriata" };
                // Each entry holds a symbol, a formatted value and a description, which map to the
                // three table columns. Lengths are divided by 1000, rounded to two decimals and
                // labelled m, e.g. L = 12500 gives "12.50 m".
                listStr.Add(sstr);
                sstr = new string[] { "H", (Math.Round(capriata.H / 1000, 2)).ToString("0.00") + " m", "altezza nominale" };
                listStr.Add(sstr);
                sstr = new string[] { "Lax", (Math.Round(capriata.Lax / 1000, 2)).ToString("0.00") + " m", "lunghezza agli assi = distanza netta tra i punti di appoggio" };
                listStr.Add(sstr);
                sstr = new string[] { "Hax", (Math.Round(capriata.Hax / 1000, 2)).ToString("0.00") + " m", "altezza = distanza netta misurata tra assi catena e inters. puntoni" };
                listStr.Add(sstr);
                //
                double Ltot = capriata.Lmax();
                // When Lmax() returns 0, the horizontal overall length falls back to the nominal
                // length L.
                if (Ltot == 0) Ltot = capriata.L;
                sstr = new string[] { "Ltot", (Math.Round(Ltot / 1000, 2)).ToString("0.00") + " m", "lunghezza (ingombro) orizzontale totale" };
                listStr.Add(sstr);
                //
                sstr = new string[] { "Hmax", (Math.Round(capriata.Htot / 1000, 2)).ToString("0.00") + " m", "ingombro totale verticale (escluso solai copertura)" };
                listStr.Add(sstr);
                //
                sstr = new string[] { "peso", (Math.Round(capriata.Pesi[0] / 10, 2)).ToString("0.00") + " t", "peso complessivo capriata con sovraccarichi durata permanente" };
                // Weights are divided by 10 and labelled t, e.g. Pesi[0] = 42.5 gives "4.25 t".
                // The indices are read in the order 0, 2, 1 so that the rows match their
                // descriptions: permanent, quasi-permanent, rare.
                listStr.Add(sstr);
                sstr = new string[] { "peso,qp", (Math.Round(capriata.Pesi[2] / 10, 2)).ToString("0.00") + " t", "peso complessivo capriata con sovraccarichi cond. quasi perm." };
                listStr.Add(sstr);
                sstr = new string[] { "peso,rare", (Math.Round(capriata.Pesi[1] / 10, 2)).ToString("0.00") + " t", "peso complessivo capriata con sovraccarichi cond. rare" };
                listStr.Add(sstr);
                // The seismic mass is scaled by 10 in the same way as the weights.
                sstr = new string[] { "massa sismica", (Math.Round(capriata.massa_sismica / 10, 2)).ToString("0.00") + " t", "massa sismica complessiva relativa alla capriata" };
                listStr.Add(sstr);
                //
                xMain = xStampa.SelectSingleNode("tabella[@nome='" + nome_tabella + "']");
                // An existing table with this name is reused. Otherwise a new one is appended to
                // xStampa.
                if (xMain == null)
                {
                    xMain = xDocument.CreateElement("tabella");
                    xStampa.AppendChild(xMain);
                }
                //
                ((XmlElement)(xMain)).SetAttribute("align", align);
                ((XmlElement)(xMain)).SetAttribute("border", border);
                //
                //
                ncolonne = 3;
                // Column widths for symbol, value and description, in that order.
                strcolsw = "80|50|300";
                ((XmlElement)(xMain)).SetAttribute("colsw", strcolsw);
                // One title row plus one row per entry, so the 10 entries above give 11 rows.
                n_row = 1 + listStr.Count;
                string[,] strTemp = new string[n_row, ncolonne];
                //
                int kk = 0;
                // The title sits in the first cell and is later merged across all three columns.
                strTemp[0, 0] = "DATI GENERALI CAPRIATA " + capriata.numero.ToString();
                //
                List<int[]> listMergeCol = new List<int[]>();
                //
                foreach (string[] x in listStr)
                {
                    // Null or empty entries are skipped, but n_row still counts them, so they
                    // would leave blank rows at the end.
                    if (x == null || x.Length < 1) continue;
                    int i;
                    i = 0;
                    kk += 1;
                    int nval = x.Length;
                    for (i = 0; i < Math.Min(ncolonne, nval); i++)
                        strTemp[kk, i] = x[i];
                    // A row with fewer values than columns has its last value cell widened, e.g. 2
                    // values give {kk, 1, 2}. Every entry built above has three values, so with
                    // this data the list stays empty.
                    if (nval < ncolonne) listMergeCol.Add(new int[] { kk, nval - 1, ncolonne - nval + 1 });

                }
                //
                stampa_xml_crea_tabella(ref xDocument,ref xMain, n_row, strTemp.GetLength(1), nome_tabella, strcolsw, "c", border, "", "", strTemp);
                //
                xNode = xMain.ChildNodes[0].ChildNodes[0];
                ((XmlElement)(xNode)).SetAttribute("merge", ncolonne.ToString() + "|1");
                ((XmlElement)(xNode)).SetAttribute("style", "bold");
                //
                foreach(int[] x in listMergeCol)
                {
                    // The recorded span is applied to that cell as a merge of x[2] columns by 1
                    // row.
                    xNode = xMain.ChildNodes[x[0]].ChildNodes[x[1]];
                    ((XmlElement)(xNode)).SetAttribute("merge",x[2].ToString() + "|1");

                }

                //
                for (int i = 1; i < n_row; i++)
                {
                    // The description column is left-aligned in every row below the title.
                    xNode = xMain.ChildNodes[i].ChildNodes[2];
                    ((XmlElement)(xNode)).SetAttribute("align", "l");
                }
                return true;
            }
            catch (Exception ex)
            {
                // After the message, execution falls through to return false.
                MessageBox.Show("Errore in fase di stampa della geometria della capriata :\n\n" + ex.Message);
            }
            return false;
        }
        #endregion dati_geometria_capriata
        //
        //

        #region tab_nodi_3D
        public static bool stampa_xml_tab_nodi_3D(List<clNodo3D> ListNodi, string cap_par, string titolo,
                                          ref XmlNode xStampa, bool blegenda, string align, string border, string styleH1, string voci)
        {
            try
            {
                // A null list is a failure, while an empty list returns true before any heading or
                // table is written.
                if (ListNodi == null) return false;
                if (ListNodi.Count == 0) return true;
                // This check comes after the empty-list check, so an empty list with a null target
                // still returns true.
                if (xStampa == null) return false;
                //
                XmlNode xMain, xRow;
                XmlDocument xDocument = xStampa.OwnerDocument;
                //
                int ncolonne, n_row;
                string strcolsw;
                //
                string strTitolo = "";
                string[,] strTemp;
                //
                //
                string nome_tabella = "tab_nodi_3D";
                //
                string str_par = "";
                int i;
                //
                //
                if (cap_par != "") str_par = cap_par + " - ";
                //
                if (titolo != "")
                {
                    strTitolo = str_par + titolo;
                    // The heading is optional and is prefixed with cap_par when it is set.
                    xRow = stampa_xml_addText(strTitolo, ref xStampa, "", "H1", 0, "", "l", "", null);
                    ((XmlElement)(xRow)).SetAttribute("insertafter", "");
                }
                //
                if (blegenda)
                {
                    // When blegenda is set, a bold legend title and a paragraph explaining the
                    // columns are written before the table.
                    strTitolo = "legenda dati nodi 3D";
                    xRow = stampa_xml_addText(strTitolo, ref xStampa, "", "p", 0, "b", "l", "", null);
                    strTitolo = "- X,Y,Z : coordinate del punto nel sistema di riferimento globale \n";
                    strTitolo += "- vincolo I/F : vicolo esterno del nodo, definito dai 6 gradi di libertà (GdL)\n";
                    strTitolo += "- descr : stringa identificativa del vincolo\n";
                    strTitolo += "- GdL : gradi di libertà del vincolo : Tx-Ty-Tz-Rx-Ry-Rz , con T = traslazione, R = rotazione, 1=bloccato, 0=Libero\n";
                    xRow = stampa_xml_addText(strTitolo, ref xStampa, "", "p", 0, "", "l", "", null);
                }
                //
                xMain = xStampa.SelectSingleNode("tabella[@nome='" + nome_tabella + "']");
                // An existing table named tab_nodi_3D is reused. Otherwise a new one is appended.
                if (xMain == null)
                {
                    xMain = xDocument.CreateElement("tabella");
                    xStampa.AppendChild(xMain);
                }
                ((XmlElement)(xMain)).SetAttribute("align", align);
                ((XmlElement)(xMain)).SetAttribute("border", border);
                // There are 11 columns: number, X, Y, Z, restraint description, and the six
                // degrees of freedom. The widths are "30" followed by ten "|40" parts.
                ncolonne = 11;
                strcolsw = "30";
                for (i = 1; i < ncolonne; i++) strcolsw += "|40";
                //
                ((XmlElement)(xMain)).SetAttribute("colsw", strcolsw);
                // Three fixed rows plus one per list entry. Null nodes are skipped below but still
                // counted, so each one leaves an unfilled row at the end.
                n_row = 3 +  ListNodi.Count;
                strTemp = new string[n_row, ncolonne];
                int kk = 0;
                strTemp[0, 0] = "DATI NODI 3D";
                i = 0;
                kk += 1;
                // The name row fills only the first five cells. Cell 4 is later merged over seven
                // columns so that it heads both the description and the six freedom columns.
                strTemp[kk, i++] = "num";
                strTemp[kk, i++] = "X";
                strTemp[kk, i++] = "Y";
                strTemp[kk, i++] = "Z";
                strTemp[kk, i++] = "vicolo";
                i = 0;
                // The units row gives metres for the coordinates and names each translation and
                // rotation column.
                kk += 1;
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "[m]";
                strTemp[kk, i++] = "[m]";
                strTemp[kk, i++] = "[m]";
                strTemp[kk, i++] = "cod.";
                strTemp[kk, i++] = "TX";
                strTemp[kk, i++] = "TY";
                strTemp[kk, i++] = "TZ";
                strTemp[kk, i++] = "RX";
                strTemp[kk, i++] = "RY";
                strTemp[kk, i++] = "RZ";
                //
                foreach (clNodo3D x in ListNodi)
                {
                    if (x != null)
                    {
                        int j;
                        i = 0;
                        kk += 1;
                        strTemp[kk, i++] = x.numero.ToString();
                        // Coordinates are divided by 1000 and rounded to two decimals, e.g. x =
                        // 2500 gives "2.50".
                        strTemp[kk, i++] = Math.Round(x.x / 1000, 2).ToString("0.00");
                        strTemp[kk, i++] = Math.Round(x.y / 1000, 2).ToString("0.00");
                        strTemp[kk, i++] = Math.Round(x.z / 1000, 2).ToString("0.00");
                        strTemp[kk, i++] = x.constraints_descr;  
                        // Restraint flags fill columns 5 to 10. The break at j == 6 stops a longer
                        // array from running past the 11 columns, and a shorter array leaves the
                        // trailing cells null.
                        for (j = 0; j < x.constraints.Length; j++)
                        {
                            if (j == 6) break;
                            strTemp[kk, i++] = x.constraints[j].ToString();
                        }
                    }
                }
                //
                stampa_xml_crea_tabella(ref xDocument, ref xMain, n_row, strTemp.GetLength(1), nome_tabella, strcolsw, "c", border, "", "", strTemp);
                //
                XmlNode xNode = xMain.ChildNodes[0].ChildNodes[0];
                ((XmlElement)(xNode)).SetAttribute("merge", ncolonne.ToString() + "|1");
                ((XmlElement)(xNode)).SetAttribute("style", "bold");
                //
                xNode = xMain.ChildNodes[1].ChildNodes[4];
                ((XmlElement)(xNode)).SetAttribute("merge",  "7|1");
                ((XmlElement)(xNode)).SetAttribute("style", "bold");
                //
                for (i = 0; i < ncolonne; i++)
                {
                    // Every cell of the name row is set to bold.
                    xNode = xMain.ChildNodes[1].ChildNodes[i];
                    ((XmlElement)(xNode)).SetAttribute("style", "bold");
 
                }
                return true;
            }
            catch (Exception ex)
            {
                // After the message, execution falls through to return false.
                MessageBox.Show("Errore in fase di stampa :\n\n" + ex.Message);
            }
            return false;
        }
        #endregion tab_nodi_3D
        //
        //
        #region dati_travi_capriata
        //---------------------------------------------------------
        // dati_travi_capriata
        //---------------------------------------------------------
        //
        public static bool stampa_xml_dati_travi_capriata(clCapriata capriata, string cap_par, string titolo,
                                                ref XmlNode xStampa, bool blegenda, string align, string border, string styleH1, string voci, bool briferimtibeam)
        {
            // Errors are caught, shown in a message box, and returned as false.
            try
            {
                //
                if (capriata == null) return false;
                // A truss with no beams returns true with no output. This happens before the null
                // check on xStampa.
                if (capriata.travi.Count == 0) return true;
 
                if (xStampa == null) return false;
                //
                XmlNode xMain, xRow;
                XmlDocument xDocument = xStampa.OwnerDocument;
                //
                int ncolonne, n_row;
                string strcolsw, sst;
                //
                string strTitolo = "";
                //
                //
                string nome_tabella = "tab_travi_capriata";
                //
                string str_par = "";
                int i;
                //
                if (cap_par != "") str_par = cap_par + " - ";
                //
                //
                if (titolo != "")
                {
                    // The heading is optional and is prefixed with cap_par when it is set.
                    strTitolo = str_par + titolo;
                    //
                    xRow = stampa_xml_addText(strTitolo, ref xStampa, "", "H1", 0, "", "l", "", null);
                    ((XmlElement)(xRow)).SetAttribute("insertafter", "");
                }
                //
                int ntrave = 0;
                // Beams are counted with the same filter as the fill loop (non-null, esiste not
                // 0), so the matrix has exactly one row per printed beam.
                foreach (clTrave trave in capriata.travi)
                {
                    if (trave == null || trave.esiste == 0) continue;
                    ntrave += 1;
                }
                //
                //
                if (blegenda)
                {
                    // When blegenda is set, a bold legend title and a paragraph describing the
                    // columns are written before the table.
                    strTitolo = "legenda dati travi capriata";
                    xRow = stampa_xml_addText(strTitolo, ref xStampa, "", "p", 0, "b", "l", "", null);
                    strTitolo = "- alfa : angolo della trave rispetto al piano XY globale\n";
                    strTitolo += "- vincolo I/F : tutte le travi sono considerate incernierate alle estremità\n";
                    strTitolo += "- sovr. solaio : se è presente un solaio di copertura poggiante sull'elemento (vedi archivio solai)\n";
                    strTitolo += "- Asovr. : Area totale relativa al sovraccarico sulla trave\n";
                    strTitolo += "- kh : coeff. moltiplicativo resistena a trazione e flessione in base alla sezione\n";
                    strTitolo += "- L : Lunghezza netta effettiva della trave\n";
                    strTitolo += "- Lnod : distanza tra i nodi\n";
                    xRow = stampa_xml_addText(strTitolo, ref xStampa, "", "p", 0, "", "l", "", null);
                }
                //
                xMain = xStampa.SelectSingleNode("tabella[@nome='" + nome_tabella + "']");
                // An existing table named tab_travi_capriata is reused. Otherwise a new one is
                // appended.
                if (xMain == null)
                {
                    xMain = xDocument.CreateElement("tabella");
                    xStampa.AppendChild(xMain);
                }
                ((XmlElement)(xMain)).SetAttribute("align", align);
                ((XmlElement)(xMain)).SetAttribute("border", border);
                // There are 13 columns. The widths start with "60|30" for the label and number
                // columns, and each of the remaining 11 columns gets "|35".
                ncolonne = 13;
                strcolsw = "60|30";

                for (i = 2; i < ncolonne; i++) strcolsw += "|35";

                ((XmlElement)(xMain)).SetAttribute("colsw", strcolsw);
                // Title, names and units rows, plus one row per counted beam.
                n_row = 3 + ntrave;

                string[,] strTemp = new string[n_row, ncolonne];
                int kk = 0;
                // The title is later merged across all 13 columns and set to bold.
                strTemp[0, 0] = "DATI TRAVI CAPRIATA";
                i = 0;
                kk += 1;
                strTemp[kk, i++] = "elemento";
                strTemp[kk, i++] = "num";
                strTemp[kk, i++] = "Nodo";
                strTemp[kk, i++] = "Nodo";
                strTemp[kk, i++] = "sez b";
                strTemp[kk, i++] = "sez h";
                strTemp[kk, i++] = "kh";
                strTemp[kk, i++] = "L";
                strTemp[kk, i++] = "Lnod";
                strTemp[kk, i++] = "alfa";
                strTemp[kk, i++] = "classe";
                strTemp[kk, i++] = "sovr.";
                strTemp[kk, i++] = "Asovr.";
                //
                sst = "";
                i = 0;
                // The second header row labels the node columns as initial and final and gives the
                // units. It also places "legno" under classe and "solaio" under sovr.
                kk += 1;
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "in.";
                strTemp[kk, i++] = "fin.";
                strTemp[kk, i++] = "[mm]";
                strTemp[kk, i++] = "[mm]";
                strTemp[kk, i++] = "";
                strTemp[kk, i++] = "[cm]";
                strTemp[kk, i++] = "[cm]";
                strTemp[kk, i++] = "[°]";
                strTemp[kk, i++] = "legno";
                strTemp[kk, i++] = "solaio";
                strTemp[kk, i++] = "[m2]";
                //
                foreach (clTrave trave in capriata.travi)
                {
                    if (trave == null || trave.esiste == 0) continue;
                    i = 0;
                    kk += 1;
                    // The label is the beam description or, when that is empty, its tag with
                    // underscores turned into spaces, e.g. "a_b" becomes "a b".
                    sst = trave.descrizione;
                    if (sst == "") sst = trave.tag.Replace("_", " ");
                    strTemp[kk, i++] = sst; 
                    strTemp[kk, i++] = trave.numero.ToString();
                    // Node numbers are read from the beam's start and end 3D nodes.
                    strTemp[kk, i++] = trave.nodo3D_in.numero.ToString();
                    strTemp[kk, i++] = trave.nodo3D_fin.numero.ToString();
                    //
                    strTemp[kk, i++] = Math.Round(trave.b, 1).ToString("0");
                    strTemp[kk, i++] = Math.Round(trave.h, 1).ToString("0");
                    strTemp[kk, i++] = Math.Round(trave.kh, 1).ToString("0.00");
                    // The net length L and the node distance Ltravever are divided by 10 and shown
                    // with one decimal under [cm], e.g. 3456 gives "345.6".
                    strTemp[kk, i++] = Math.Round(trave.L / 10, 2).ToString("0.0");
                    strTemp[kk, i++] = Math.Round(trave.Ltravever / 10, 2).ToString("0.0");
                    // Rxy fills the alfa column, rounded to one decimal.
                    strTemp[kk, i++] = Math.Round(trave.Rxy, 1).ToString("0.0");
                    strTemp[kk, i++] = trave.legno.classe;
                    sst = "";
                    // The floor number and loaded area are written only for beams whose tag starts
                    // with "punton", and only when the truss has carichi_opt equal to 1. For every
                    // other beam the last two cells stay null.
                    if (trave.tag.StartsWith("punton") && capriata.carichi_opt == 1)
                    {
                        strTemp[kk, i++] = trave.Carico_solaio.solaio_numero.ToString();
                        sst = trave.Carico_solaio.solaio_Area.ToString("0.00");
                        strTemp[kk, i++] = sst;
                    }
                }
                //
                stampa_xml_crea_tabella(ref xDocument, ref xMain, n_row, strTemp.GetLength(1), nome_tabella, strcolsw, "c", border, "", "", strTemp);
                //
                XmlNode xNode = xMain.ChildNodes[0].ChildNodes[0];
                ((XmlElement)(xNode)).SetAttribute("merge", ncolonne.ToString() + "|1");
                ((XmlElement)(xNode)).SetAttribute("style", "bold");
                //
                for (i = 0; i < ncolonne; i++)
                {
                    // Every cell of the name row is set to bold.
                    xNode = xMain.ChildNodes[1].ChildNodes[i];
                    ((XmlElement)(xNode)).SetAttribute("style", "bold");
                    //
                    if (strTemp[2, i] != null && (!strTemp[2, i].Contains("["))) //e unità di misura
                    {
                        xNode = xMain.ChildNodes[2].ChildNodes[i];
                        ((XmlElement)(xNode)).SetAttribute("style", "bold");
                    }
                }
                //
                if (briferimtibeam)
                {
                    // When briferimtibeam is set, the beam reference section is appended through
                    // stampa_xml_riferimenti_beam, with the legend on and an empty title and
                    // alignment.
                    stampa_xml_riferimenti_beam(capriata, cap_par, "", ref xStampa, true, "", border, styleH1, voci);
                }
                return true;
            }
            catch (Exception ex)
            {
                // After the message, execution falls through to return false.
                MessageBox.Show("Errore in fase di stampa :\n\n" + ex.Message);
            }
            return false;
        }
        #endregion dati_travi_capriata
    }
}
