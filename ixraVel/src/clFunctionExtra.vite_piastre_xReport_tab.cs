/*
 * Fills a property grid with a connector's screw data and builds XML report tables: two
 * fire-resistance tables for a joint, a general legend table, a table of XLAM section values and a
 * table of load conditions. The grid method reads fields from the connector it is given and also
 * writes some back. Which items it adds depends on the optVis filter string and on vite_gambo. The
 * two "tabella" writers fill a 2D string array and pass it to
 * clFunctionsGen.stampa_xml_crea_tabella. They then edit the rows and cells it produced by
 * position, so they depend on that helper's row/cell layout. The two xReport writers build a
 * table/tr/td tree directly, with inline style strings.
 */
namespace ixraVel {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml;
    public partial class clFunctionExtra {
        /// <summary>
        /// Adds screw items under Categ. When Categ is null it first creates a "dati vite "
        /// category in PG1 and hands it back through the ref. An empty optVis shows the "gambo" and
        /// "archiviostd" groups. The items keyed by "|d|", "|L|", "|aff|", "|acc|", "|a1|" and
        /// "|alfa|" appear only when optVis contains that exact piped token, so an empty optVis
        /// hides them. Each item's Tag is tagstart plus a connector field path. Returns 0 only for
        /// a null connector and 1 otherwise, including after a caught exception.
        /// </summary>
        public static int PG1_compila_dati_vite_gambo_archivio(ref clConnettore connettore
            , ref AxXtremePropertyGrid.AxPropertyGrid PG1
            , string tagstart
            , ref XtremePropertyGrid.PropertyGridItem Categ
            , string ArchivioVitiFile
            , string optVis
            ) {

            // Nothing is added to the grid and Categ is left untouched when there is no connector.
            if (connettore == null) { return 0; }
            if (Categ == null) {
                Categ = PG1.AddCategory("dati vite ");
            }
            XtremePropertyGrid.PropertyGridItem itm;
            XtremePropertyGrid.PropertyGridItem itmSub;
            XtremePropertyGrid.PropertyGridItem itmSubSub;

            int i = 0;
            string valore;
            try {
                if (optVis == "" || optVis.Contains("gambo")) {
                    // The enum takes exactly two choices, vite_gambi[0] and vite_gambi[1], with
                    // constraint values 0 and 1. vite_gambi must hold at least two entries, and
                    // vite_gambo is shown as the selected index.
                    itm = Categ.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "tipo filettatura", 0);
                    itm.Tag = tagstart + ".vite_gambo";
                    itm.Description = "tipo di filettatura: vite a tutto filetto o a gambo liscio";
                    itm.Description += "\n La scelta del tipo di filettatura determina anche la lista di viti standard disponibili nell'elenco successivo";
                    for (i = 0; i < 2; i++) {
                        itm.Constraints.Add(connettore.vite_gambi[i], i);
                    }
                    itm.Value = connettore.vite_gambo;
                }

                // The archive list is built only when vite_gambo is below 2, meaning the 0 and 1
                // cases handled inside. Any other value skips the "tipo vite" item completely.
                if (connettore.vite_gambo < 2) {
                    if (optVis == "" || optVis.Contains("archiviostd")) {
                        // "generica" is added as constraint -1 and set as the initial value. It
                        // stays selected when no list entry matches vite_archivio_id.
                        itm = Categ.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "tipo vite", -1);
                        itm.Tag = tagstart + ".vite_tipo";
                        itm.Description = "tipo di vite a tutto filetto o a gambo liscio\n";
                        itm.Description += "Sono riportate solo le tipologie compatibili con il 'tipo filettatura' selezionato.\n";
                        itm.Description += "Nel caso di vite a 'gambo liscio' l'eleco di viti HBS riporti nell'elenco è limitato a un range in funzione del diametro ";
                        itm.Description += "[d-1;d+1] e la lunghezza [L-50; L+50] assegnati.\nL = -1 => mostra tutte le lunghezze";
                        itm.Constraints.Add("generica", -1);
                        itm.Value = -1;
                        // In the full-thread case the list is fetched again on every call and
                        // stored on the connector, replacing whatever list it held before.
                        if (connettore.vite_gambo == 0) {
                            List<string> lst = clFunctionsGen.Viti_VGZ_S_get_list();
                            connettore.Viti_archivio_List = lst;
                            // A vite_tipo whose lowercase form starts with "hbs" is reset to "".
                            // An empty vite_tipo is also the condition that later shows the
                            // steel-class items when "|acc|" is requested.
                            if (connettore.vite_tipo.ToLower().StartsWith("hbs")) {
                                connettore.vite_tipo = "";
                            }
                            valore = connettore.vite_archivio_id;
                            // Each constraint value is the entry's index in the list. The
                            // selection moves to the index whose text equals vite_archivio_id; if
                            // the id appears twice, the last match wins.
                            for (i = 0; i < lst.Count; i++) {
                                itm.Constraints.Add(lst[i], i);
                                if (valore == lst[i]) {
                                    itm.Value = i;
                                }
                            }
                        }
                        if (connettore.vite_gambo == 1) {
                            // Builds the length window from Lsec. Lsec = 120 gives l1 = 70 and l2
                            // = 170. Lsec = 30 clamps l1 to 0 and gives l2 = 80. Any Lsec of 0 or
                            // less, for example -1, gives l1 = 0 and l2 = 0.
                            double l1 = connettore.Lsec - 50;
                            if (l1 < 0) { l1 = 0; }
                            double l2 = connettore.Lsec + 50;
                            if (connettore.Lsec <= 0) {
                                l2 = 0;
                            }
                            if (connettore.Viti_archivio_List == null) {
                                connettore.Viti_archivio_List = new List<string>();
                            }
                            // The archive is queried only when the stored list is empty. Any
                            // non-empty list already on the connector is reused as is, including
                            // one stored by the full-thread branch, so new d or Lsec values take
                            // effect only after the list has been emptied. The diameter window is
                            // d±1, so d = 8 queries 7 to 9.
                            if (connettore.Viti_archivio_List.Count < 1) {
                                connettore.Viti_archivio_List
                                = clFunctionsGen.Viti_archivio_get_list(ArchivioVitiFile, "hbs"
                                , connettore.d - 1, connettore.d + 1
                                , l1, l2
                                );
                            }
                            valore = connettore.vite_archivio_id;
                            itm.Value = -1;
                            // Same index-as-value scheme as the full-thread branch, reading from
                            // the list stored on the connector.
                            for (i = 0; i < connettore.Viti_archivio_List.Count; i++) {
                                itm.Constraints.Add(connettore.Viti_archivio_List[i], i);
                                if (valore == connettore.Viti_archivio_List[i]) {
                                    itm.Value = i;
                                }
                            }
                        }
                    }
                }
                // The diameter and length items require the piped tokens, so a bare "d" or "L" in
                // optVis does not show them.
                if (optVis.Contains("|d|")) {
                    itm = Categ.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "diam. [mm]", connettore.d.ToString());
                    itm.Tag = tagstart + ".d";
                    itm.Description = "diametro viti";
                    itm.Description += "\nPer le viti a gambo liscio modificare il diametro per cambiare il range di viti HBS nell'elenco (d+- 1 mm)";
                }
                if (optVis.Contains("|L|")) {
                    itm = Categ.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "L. [mm]", connettore.Lsec.ToString());
                    itm.Tag = tagstart + ".Lsec";
                    itm.Description = "lunghezza viti:\n -1 = automatican\n Per le viti a gambo liscio modificando questo dati si cambia il range di viti HBS nell'elenco [+-50mm]";
                }
                // Thread length is offered only for vite_gambo 1.
                if (connettore.vite_gambo == 1) {
                    if (optVis == "" || optVis.Contains("gambo")) {
                        itm = Categ.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "lungh. filettatura [mm]", connettore.vite_L_filettata.ToString());
                        itm.Tag = tagstart + ".vite_L_filettata";
                        itm.Description = "lunghezza del tratto filettato.\n dato valido solo per viti a gambo liscio";
                    }
                }
                // The smooth-shank length also needs vite_L_gambo_liscio_show to equal 1 on top of
                // vite_gambo 1.
                if (connettore.vite_gambo == 1 && connettore.vite_L_gambo_liscio_show == 1) {
                    if (optVis == "" || optVis.Contains("gambo")) {
                        itm = Categ.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "L. gambo liscio [mm]", connettore.vite_L_gambo_liscio.ToString());
                        itm.Tag = tagstart + ".vite_L_gambo_liscio";
                        itm.Description = "lunghezza del tratto di vite non filettato";
                    }
                }
                // A negative affondamento hides the item even when "|aff|" is requested.
                if (optVis.Contains("|aff|") && connettore.affondamento >= 0) {
                    itm = Categ.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "affondamento [mm]", connettore.affondamento.ToString());
                    itm.Tag = tagstart + ".affondamento";
                    itm.Description = "profondità di infissione della testa nella prima trave";
                }
                if (connettore.vite_tipo == "" && optVis.Contains("|acc|")) {

                    // The steel class is offered only when vite_tipo is empty, for example after
                    // the "hbs" reset above. The constraints are indices into classi_bulloni, and
                    // Value is set again after they are added.
                    itmSub = Categ.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "classe acciaio", connettore.classe);
                    itmSub.Tag = tagstart + ".classe";

                    for (i = 0; i < connettore.classi_bulloni.Length; i++) {
                        itmSub.Constraints.Add(connettore.classi_bulloni[i], i);
                    }
                    itmSub.Value = connettore.classe;
                    itmSub.Description = "tipo di acciaio";
                    // Runs right before fuk and fy are read, so the two child items show whatever
                    // it leaves in those fields for the current classe.
                    connettore.calcola_fu_fy();
                    itmSubSub = itmSub.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "fuk [N/mm2]", connettore.fuk.ToString());
                    itmSubSub.Tag = tagstart + ".acciaio.fuk";
                    itmSubSub.Description = "resistenza ultima caratteristica dell'acciaio";
                    itmSubSub = itmSub.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "fyk  [N/mm2]", connettore.fy.ToString());
                    itmSubSub.Tag = tagstart + ".acciaio.fyk";
                    itmSubSub.Description = "resistenza caratteristica a snervamento dell'acciaio";
                }
                if (optVis.Contains("|a1|")) {
                    itm = Categ.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "passo [mm]", connettore.dist_a1.ToString());
                    itm.Tag = tagstart + ".dist_a1";
                    // The minimum spacing is placed in the item's description text, not in the
                    // value, which keeps dist_a1.
                    valore = connettore.dist_min_a1.ToString() + " mm";
                    itm.Description = "Distanza a1 tra le viti.\n a1,min. = " + valore + "\n\nSe necessario ai fini della verifica a scorrimento verrà diminuito il passo fino al minimo";
                }
                if (optVis.Contains("|alfa|")) {
                    itm = Categ.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "alfa [°]", connettore.angolo_alfa.ToString());
                    itm.Tag = tagstart + ".angolo_alfa";
                    itm.Description = "inclinazione delle viti";
                    // The category is expanded only when the alfa item is added.
                    Categ.Expanded = true;
                }
            } catch (Exception ex) {
                // Any exception stops adding items but keeps those already added. It shows an
                // error box, and the method still returns 1.
                MessageBox.Show("Errore in fase di gestione viti :\n" + ex.Message + "\n\nContattare il servizio di assistenza tecnica", "dati viti", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return 1;
        }
        /// <summary>
        /// Writes two fire-resistance tables under unione.xStampa: a reference table and a
        /// parameter table. The tables are named by the fixed strings set below, whatever nome_tab
        /// is passed. Returns 1 for a null ListVerifiche and 0 for null print settings, before
        /// anything is written; otherwise it returns 1.
        /// </summary>
        public static int stampa_xml_verifiche_piastre_unione(ref List<clVerificaPiastraAcciaio> ListVerifiche, ref clUnione unione
                                                            , ref clStampaSetting StampaSetting_Gen
                                                            , string nome_tab, bool addTitle
                                                            , ref XmlNode XParent
                                                            , bool b_sintesi, bool b_legenda
            ) {
            // A null list counts as nothing to print and returns 1, and this check runs before the
            // settings check.
            if (ListVerifiche == null) { return 1; }
            int npiastre = ListVerifiche.Count;
            if (StampaSetting_Gen == null) { return 0; }
            int i;
            int npan, ncol;
            int j;
            XmlNode xNode;
            string XMLtabborders = StampaSetting_Gen.tabella_borders;
            string align = "l";
            string nomecolwidth = "";
            XmlNode xVerifica;
            // XParent is filled in through the ref when null, but both tables are always placed
            // under unione.xStampa.
            if (XParent == null) {
                XParent = unione.xStampa;
            }
            xVerifica = unione.xVerifiche.SelectSingleNode("Verifica_fuoco");
            nome_tab = "tabella_verifica_fuoco_1";
            XmlNode xTab;
            string desc;
            string[,] arrData;
            // Finds an existing table by its nome attribute. RemoveAll on an element clears its
            // children and its attributes, so a reused table is rebuilt in place and its heading
            // paragraphs are not added a second time.
            xTab = unione.xStampa.SelectSingleNode("tabella[@nome='" + nome_tab + "']");
            if (xTab != null) {
                xTab.RemoveAll();
            }
            if (xTab == null) {
                // Headings are written only when the table is created now and addTitle is true.
                // status_verifica ≥ 1.0 prints " VERIFICATO", below that " NON VERIFICA"; for
                // example 0.98 gives NON VERIFICA.
                if (addTitle) {
                    desc = "VERIFICA RESISTENZA AL FUOCO CONNESSIONE";
                    xNode = clFunctionsGen.stampa_xml_addText(desc, ref unione.xStampa, "", "H1", 0, "", "l", "", "");
                    ((XmlElement)xNode).SetAttribute("insertafter", "");
                    desc = "Si riportano di seguito le verifiche di resistenza al fuoco della connessione.\n";
                    xNode = clFunctionsGen.stampa_xml_addText(desc, ref unione.xStampa, "", "p", 0, "", "l", "", "");
                    desc = "Risultati generali verifiche : ";
                    if (unione.Fuoco.status_verifica >= 1.0) { desc += " VERIFICATO"; }
                    if (unione.Fuoco.status_verifica < 1.0) { desc += " NON VERIFICA"; }
                    xNode = clFunctionsGen.stampa_xml_addText(desc, ref unione.xStampa, "", "p", 0, "bold", "l", "", "");
                    // Empty paragraph used as a spacer before the table.
                    xNode = clFunctionsGen.stampa_xml_addText("", ref unione.xStampa, "", "p", 0, "", "l", "", "");
                }
                xTab = unione.XmlDoc.CreateElement("tabella");
                unione.xStampa.AppendChild(xTab);
            }
            // The first table is 2 rows × 2 columns: the reference standard, then the list of
            // referenced clauses.
            npan = 2;
            ncol = 2;
            arrData = new string[npan, ncol];
            ((XmlElement)xTab).SetAttribute("align", align);
            ((XmlElement)xTab).SetAttribute("border", XMLtabborders);
            nomecolwidth = "100|400";
            ((XmlElement)xTab).SetAttribute("colsw", nomecolwidth);
            i = 0; j = 0;
            arrData[0, 0] = "Norma di riferimento";
            arrData[0, 1] = "UNI EN 1995-1-2";
            arrData[1, 0] = "riferimenti";
            desc = "- §2.3 Valori di progetto delle proprietà e delle resistenze del materiale (rif. 2.3)\n";
            // The §6.4 line is added only for the ht0 verification type.
            if (unione.Fuoco.tipo_verifica == clUnione.enumFuocoVerificaTipo.ht0) {
                desc += "- §6.4 Regole semplificate per viti caricate assialmente";
            }
            arrData[1, 1] = desc;
            foreach (Object nd in unione.xVerifiche.SelectNodes("Verifica_fuoco/verifica")) {
                break;
            }
            // After this call the code reads xTab.ChildNodes[i].ChildNodes[k] as row i, cell k. It
            // therefore needs the helper to leave exactly npan row nodes with ncol cells each, or
            // the indexing below throws.
            clFunctionsGen.stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTab
                                                    , npan, ncol
                                                    , nome_tab, nomecolwidth
                                                    , align
                                                    , XMLtabborders
                                                    , "verifica resistenza al fuoco", ""
                                                    , arrData);
            xNode = xTab.ChildNodes[0].ChildNodes[0];
            ((XmlElement)xNode).SetAttribute("stely", "");
            // With ncol = 2 the first and last cells are the two cells of each row, so every cell
            // is left-aligned.
            for (i = 0; i < npan; i++) {
                xNode = xTab.ChildNodes[i].ChildNodes[0];
                ((XmlElement)xNode).SetAttribute("align", "l");
                xNode = xTab.ChildNodes[i].ChildNodes[ncol - 1];
                ((XmlElement)xNode).SetAttribute("align", "l");
            }
            //--------------------------------------------------------------------------
            nome_tab = "tabella_verifica_fuoco_2";
            // Same find-or-create step for the second table. When the table is new it is preceded
            // by an empty paragraph instead of headings.
            xTab = unione.xStampa.SelectSingleNode("tabella[@nome='" + nome_tab + "']");
            if (xTab != null) {
                xTab.RemoveAll();
            }
            if (xTab == null) {
                desc = "";
                xNode = clFunctionsGen.stampa_xml_addText(desc, ref unione.xStampa, "", "p", 0, "", "l", "", "");
                xTab = unione.XmlDoc.CreateElement("tabella");
                unione.xStampa.AppendChild(xTab);
            }
            // 6 rows × 3 columns: a title row, then five rows for treq, exposure, eta, kmod,f and
            // gM,f. The i++ and j++ steps walk each row from column 0.
            npan = 6;
            ncol = 3;
            arrData = new string[npan, ncol];
            ((XmlElement)xTab).SetAttribute("align", align);
            ((XmlElement)xTab).SetAttribute("border", XMLtabborders);
            nomecolwidth = "100|60|340";
            ((XmlElement)xTab).SetAttribute("colsw", nomecolwidth);
            i = 0; j = 0;
            // Only cell 0 of the title row is filled; cells 1 and 2 stay null and are covered by
            // the merge set below.
            arrData[0, 0] = "Parametri di verifica";
            i++;
            j = 0;
            arrData[i, j++] = "treq [min]";
            // treq appears twice, for example 60 becomes "60 (R60)".
            arrData[i, j++] = unione.Fuoco.treq.ToString() + " (R" + unione.Fuoco.treq.ToString() + ")";
            arrData[i, j++] = "Tempo di resistenza richiesto";
            i++;
            j = 0;
            arrData[i, j++] = "esposizione";
            arrData[i, j++] = unione.Fuoco.esposizione_descr;
            arrData[i, j++] = "";
            i++;
            j = 0;
            arrData[i, j++] = "eta";
            // eta is rounded to 3 decimals with default formatting, for example 0.81234 becomes
            // "0.812". kmod and gM are rounded to 1 and 2 decimals and printed with the matching
            // format strings.
            arrData[i, j++] = Math.Round(unione.Fuoco.eta, 3).ToString();
            arrData[i, j++] = "fattore di riduzione secondo 2.3 calcolato secondo 6.11 - §6.4";
            i++;
            j = 0;
            arrData[i, j++] = "kmod,f";
            arrData[i, j++] = Math.Round(unione.Fuoco.kmod, 1).ToString(clFunctionsGen.string_format_decimale(1));
            arrData[i, j++] = "fattore di riduzione per carico di incendio";
            i++;
            j = 0;
            arrData[i, j++] = "gM,f";
            arrData[i, j++] = Math.Round(unione.Fuoco.gM, 2).ToString(clFunctionsGen.string_format_decimale(2));
            arrData[i, j++] = "coeff. parziale sicurezza del materiale legno per combinazione eccezionale/fuoco";
            // This table is passed "c" as alignment, unlike the first one; the loop below sets
            // left alignment per cell.
            clFunctionsGen.stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTab
                                                    , npan, ncol
                                                    , nome_tab, nomecolwidth
                                                    , "c"
                                                    , XMLtabborders
                                                    , "verifica resistenza al fuoco", ""
                                                    , arrData);
            // The title cell is merged across all 3 columns as "3|1", then made bold and centred.
            xNode = xTab.ChildNodes[0].ChildNodes[0];
            ((XmlElement)xNode).SetAttribute("merge", ncol.ToString() + "|1");
            ((XmlElement)xNode).SetAttribute("style", "bold");
            ((XmlElement)xNode).SetAttribute("align", "c");
            // Row 2 is the exposure row. Its value cell is merged over the empty description
            // column as "2|1".
            xNode = xTab.ChildNodes[2].ChildNodes[1];
            ((XmlElement)xNode).SetAttribute("merge", (ncol - 1).ToString() + "|1");
            // Starts at 1, so the title row keeps its centred alignment. The exposure value cell
            // is left-aligned only while its description is empty, and the description column is
            // left-aligned in every data row.
            for (i = 1; i < npan; i++) {
                if (arrData[i, 0].Trim() == "esposizione"
                   && arrData[i, 2].Trim() == "") {
                    xNode = xTab.ChildNodes[i].ChildNodes[1];
                    ((XmlElement)xNode).SetAttribute("align", "l");
                }
                xNode = xTab.ChildNodes[i].ChildNodes[ncol - 1];
                ((XmlElement)xNode).SetAttribute("align", "l");
            }
            return 1;
        }
        /// <summary>
        /// Appends a "tabella" element under XParent, adds a title row when needed, and returns the
        /// table node. When XParent is null, a new document with a "tab_stampa" root is created and
        /// handed back through the ref.
        /// </summary>
        public static XmlNode stampa_xml_tab_legenda_gen(ref XmlNode XParent, string[,] ArrData
                                                , string testo
                                                , string nometab, string titolo
                                                , ref clStampaSetting StampaSetting_Gen) {
            XmlNode xtab;
            XmlDocument xdoc = new XmlDocument();
            if (XParent == null) {
                XParent = xdoc.CreateElement("tab_stampa");
                XParent = xdoc.AppendChild(XParent);
            }
            // The table must be created by XParent's own document, because AppendChild rejects
            // nodes from another document. When XParent was given, the document made above is
            // discarded.
            xdoc = XParent.OwnerDocument;
            xtab = xdoc.CreateElement("tabella");
            // For a null array an error box is shown and the returned table is not attached to any
            // parent.
            if (ArrData == null) {
                MessageBox.Show("Immpossibile creare la tabella legenda " + nometab
                        , "tabella legenda", MessageBoxButtons.OK, MessageBoxIcon.Error
                        );
                return xtab;
            }
            try {
                int i, j;
                int npan = ArrData.GetLength(0);
                int ncol = ArrData.GetLength(1);
                string XMLtabborders = StampaSetting_Gen.tabella_borders;
                string align = "l";
                string nomecolswidth = "";
                // The table is attached before it is filled, so after a caught exception a partly
                // built table stays in XParent.
                XParent.AppendChild(xtab);
                ((XmlElement)xtab).SetAttribute("aux", "tabella_legenda_" + nometab);
                ((XmlElement)xtab).SetAttribute("align", align);
                ((XmlElement)xtab).SetAttribute("border", XMLtabborders);
                nomecolswidth = "100";
                ((XmlElement)xtab).SetAttribute("colsw", nomecolswidth);
                string[,] ArrDataNew = new string[npan, ncol];
                bool b = false;
                // Adds a title row when titolo is non-empty and differs from both [0,0] and [1,0]
                // after trimming. For example, a 3×2 array with titolo "Legenda" becomes 4×2 with
                // "Legenda" in [0,0] and the other cells of row 0 null. A one-row array that
                // reaches the [1,0] test throws, and the catch reports it.
                if (ArrData[0, 0].Trim() != titolo && titolo != "" && ArrData[1, 0].Trim() != titolo) {
                    //aggiungo titolo
                    ArrDataNew = new string[npan + 1, ncol];
                    for (i = 0; i < npan; i++) {
                        for (j = 0; j < ncol; j++) {
                            ArrDataNew[i + 1, j] = ArrData[i, j];
                        }
                    }
                    ArrDataNew[0, 0] = titolo;
                    npan = npan + 1;
                    b = true;
                } else {
                    // Otherwise the array is copied unchanged, with npan kept.
                    for (i = 0; i < npan; i++) {
                        for (j = 0; j < ncol; j++) {
                            ArrDataNew[i, j] = ArrData[i, j];
                        }
                    }
                }
                clFunctionsGen.stampa_xml_crea_tabella(ref xdoc, ref xtab
                                                        , npan, ncol
                                                        , "tabella_legenda_" + nometab, nomecolswidth
                                                        , align
                                                        , XMLtabborders
                                                        , titolo, ""
                                                        , ArrDataNew);
                // Only a title added here is restyled: merged across all columns, bold, centred
                // and size 12. The row count check avoids indexing an empty table.
                if (b && xtab.ChildNodes.Count > 0) {
                    //modifica titolo
                    XmlNode xn;
                    xn = xtab.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)xn).SetAttribute("merge", ncol.ToString() + "|1");
                    ((XmlElement)xn).SetAttribute("style", "bold");
                    ((XmlElement)xn).SetAttribute("align", "center");
                    ((XmlElement)xn).SetAttribute("size", "12");
                }
                return xtab;
            } catch (Exception ex) {
                // On error a message box names the table, and the partly filled, already attached
                // node is still returned.
                MessageBox.Show("Immpossibile creare la tabella legenda " + nometab + ":\n\n" + ex.Message
                        , "tabella legenda", MessageBoxButtons.OK, MessageBoxIcon.Error
                        );
            }
            return xtab;
        }
        /// <summary>
        /// Appends an optional title and a "table" of XLAM section values to xReport, with one
        /// spanning header cell and then one row per value. Returns 0 for a null report node or
        /// section, otherwise 1. xReport must belong to a document, because its OwnerDocument
        /// creates every element.
        /// </summary>
        public static int xReport_add_tab_xlamdata(ref XmlNode xReport, clSezXLAM xlam, string titolo, string pre_descrizione, string post_descrizione) {
            if (xReport == null) { return 0; }
            if (xlam == null) { return 0; }
            //elementi colonne della tabella: dati da stampare,valore, legenda
            int n_tab_rows = 12;
            int n_tab_cols = 3;
            string tmpstr = "";
            XmlDocument doc = xReport.OwnerDocument;
            if (titolo != "") {
                clFunctionsGen.xml_add_msg_marked(xReport, "", "", titolo, "", false);
            }
            XmlNode xn_tab = doc.CreateElement("table");
            xReport.AppendChild(xn_tab);
            ((XmlElement)xn_tab).SetAttribute("cols", n_tab_cols.ToString());
            ((XmlElement)xn_tab).SetAttribute("name", "tab_xlam");
            tmpstr = "width:100%;border:1px solid #99b0b7;";
            ((XmlElement)xn_tab).SetAttribute("style", tmpstr);
            XmlNode xn_tr = xn_tab.OwnerDocument.CreateElement("tr");
            xn_tab.AppendChild(xn_tr);
            XmlNode xn_td = xn_tab.OwnerDocument.CreateElement("td");
            ((XmlElement)xn_td).SetAttribute("colspan", n_tab_cols.ToString());
            ((XmlElement)xn_td).SetAttribute("style", "font-weight:bold;text-align:center;font-size:12px");
            xn_tr.AppendChild(xn_td);
            xn_td.InnerText = "dati xlam";
            List<string[]> tab_dati = new List<string[]>();
            // Widths by column: symbol, value with unit, description.
            string[] col_sizes = new string[] { "60px", "120px", "250px" };
            string[] tmpdata0 = new string[3] { "A", xlam.A.ToString("0.0") + " mm2", "Area totale della sezione" };
            tab_dati.Add(tmpdata0);
            tmpdata0 = new string[3] { "Aeff,x", xlam.Ax.ToString("0.0") + " mm2", "Area efficace direzione X (longit.)" };
            tab_dati.Add(tmpdata0);
            tmpdata0 = new string[3] { "Aeff,y", xlam.Ay.ToString("0.0") + " mm2", "Area efficace direzione Y (trasv.)" };
            tab_dati.Add(tmpdata0);
            // Inertias are divided by 1e9 and printed with the "*10+9" suffix, for example Jx =
            // 2.5e9 becomes "2.50*10+9 mm4". The static moments below use 1e6 the same way.
            tmpdata0 = new string[3] { "Ieff,x", (xlam.Jx / 1e+9).ToString("0.00") + "*10+9 mm4", "Mom.Inerzia dir X (long.)" };
            tab_dati.Add(tmpdata0);
            tmpdata0 = new string[3] { "Ieff,y", (xlam.Jy / 1e+9).ToString("0.00") + "*10+9 mm4", "Mom.Inerzia dir Y (long.)" };
            tab_dati.Add(tmpdata0);
            tmpdata0 = new string[3] { "Seff,x", (xlam.Sx / 1e+6).ToString("0.00") + "*10+6 mm4", "Mom.statico dir X (long.)" };
            tab_dati.Add(tmpdata0);
            tmpdata0 = new string[3] { "Seff,y", (xlam.Sy / 1e+6).ToString("0.00") + "*10+6 mm4", "Mom.statico dir Y (long.)" };
            tab_dati.Add(tmpdata0);
            tmpdata0 = new string[3] { "k,xlam", xlam.Kfless.ToString("0.0") + " Nmm2", "Rigidezza a flessione (longit.)" };
            tab_dati.Add(tmpdata0);
            tmpdata0 = new string[3] { "ksys", xlam.ksys.ToString("0.000") + "", "fattore di sistema" };
            tab_dati.Add(tmpdata0);
            tmpdata0 = new string[3] { "k,x", xlam.tag_kx.ToString("0.00") + "", "fattore di taglio dir. X" };
            tab_dati.Add(tmpdata0);
            tmpdata0 = new string[3] { "k,y", xlam.tag_ky.ToString("0.00") + "", "fattore di taglio dir. Y" };
            tab_dati.Add(tmpdata0);
            // 11 data rows plus the spanning header row give 12.
            n_tab_rows = tab_dati.Count + 1;
            ((XmlElement)xn_tab).SetAttribute("rows", n_tab_rows.ToString());
            int i = -1;
            int j;
            string tmpborder;
            foreach (string[] data in tab_dati) {
                i++;
                xn_tr = xn_tab.OwnerDocument.CreateElement("tr");
                xn_tab.AppendChild(xn_tr);
                ((XmlElement)xn_tr).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
                // The first data row, "A", has its dashed style replaced by a bold style with a
                // solid black bottom border.
                if (i == 0) {
                    ((XmlElement)xn_tr).SetAttribute("style", "border-bottom:1px solid black;font-weight:bold;");
                }
                // Every row gets a dashed bottom border on all cells except the last column, which
                // gets a solid one.
                for (j = 0; j < n_tab_cols; j++) {
                    tmpborder = "padding:1px;border-bottom:1px dashed #99b0b7";
                    if (j == n_tab_cols - 1) {
                        tmpborder = "padding:1px;border-bottom:1px solid #99b0b7";
                    }
                    xn_td = xn_tab.OwnerDocument.CreateElement("td");
                    ((XmlElement)xn_td).SetAttribute("width", col_sizes[j]);
                    xn_tr.AppendChild(xn_td);
                    // InnerText stores the values as escaped text, so any markup characters inside
                    // them are not parsed.
                    xn_td.InnerText = data[j];
                    ((XmlElement)xn_td).SetAttribute("style", tmpborder);
                }
            }
            return 1;
        }
        /// <summary>
        /// Appends an optional title and a "table" with a spanning caption row, a column-header row
        /// and one row per load condition. Returns 0 for a null report node or list, otherwise 1.
        /// An empty list still produces the two header rows.
        /// </summary>
        public static int xReport_add_tab_condizioni_carico(ref XmlNode xReport, List<clCondizioneCarico> condizioni, string titolo, string pre_descrizione, string post_descrizione) {
            if (xReport == null) { return 0; }
            if (condizioni == null) { return 0; }
            //elementi colonne della tabella: dati da stampare,valore, legenda
            int n_tab_rows = condizioni.Count + 2;
            int n_tab_cols = 7;
            string tmpstr = "";
            XmlDocument doc = xReport.OwnerDocument;
            if (titolo != "") {
                clFunctionsGen.xml_add_msg_marked(xReport, "", "", titolo, "", false);
            }
            XmlNode xn_tab = doc.CreateElement("table");
            xReport.AppendChild(xn_tab);
            ((XmlElement)xn_tab).SetAttribute("rows", n_tab_rows.ToString());
            ((XmlElement)xn_tab).SetAttribute("cols", n_tab_cols.ToString());
            ((XmlElement)xn_tab).SetAttribute("name", "tab_condizioni");
            tmpstr = "width:100%;border:1px solid #99b0b7;";
            ((XmlElement)xn_tab).SetAttribute("style", tmpstr);
            XmlNode xn_tr = xn_tab.OwnerDocument.CreateElement("tr");
            xn_tab.AppendChild(xn_tr);
            XmlNode xn_td = xn_tab.OwnerDocument.CreateElement("td");
            ((XmlElement)xn_td).SetAttribute("colspan", n_tab_cols.ToString());
            ((XmlElement)xn_td).SetAttribute("style", "font-weight:bold;text-align:center;font-size:12px");
            xn_tr.AppendChild(xn_td);
            xn_td.InnerText = "tabella condizioni di carico";
            List<string[]> tab_dati = new List<string[]>();
            string[] col_sizes = new string[] { "150px", "50px", "100px", "50px", "50px", "50px", "50px" };
            // The column headers are the first entry in the list, so the i == 0 rule below makes
            // them bold.
            string[] tmpdata0 = new string[7] { "condizione", "num", "categ.", "durata", "psi,0", "psi,1", "psi,2" };
            tab_dati.Add(tmpdata0);
            foreach (clCondizioneCarico cc in condizioni) {
                tmpdata0 = new string[n_tab_cols];
                tmpdata0[0] = cc.descrizione;
                tmpdata0[1] = cc.numero.ToString();
                // Category and duration text come from the condition's own formatting methods,
                // with these argument values.
                tmpdata0[2] = cc.categoria_str("", -1, 0);
                tmpdata0[3] = cc.carico.durata_str_short(5);
                // The psi factors use two decimals, for example 0.7 becomes "0.70".
                tmpdata0[4] = cc.psi0.ToString("0.00");
                tmpdata0[5] = cc.psi1.ToString("0.00");
                tmpdata0[6] = cc.psi2.ToString("0.00");
                tab_dati.Add(tmpdata0);
            }
            int i = -1;
            int j;
            string tmpborder;
            // The same row and cell styling as the XLAM table, with widths taken by column index
            // from col_sizes.
            foreach (string[] data in tab_dati) {
                i++;
                xn_tr = xn_tab.OwnerDocument.CreateElement("tr");
                xn_tab.AppendChild(xn_tr);
                ((XmlElement)xn_tr).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
                if (i == 0) {
                    ((XmlElement)xn_tr).SetAttribute("style", "border-bottom:1px solid black;font-weight:bold;");
                }
                for (j = 0; j < n_tab_cols; j++) {
                    tmpborder = "padding:1px;border-bottom:1px dashed #99b0b7";
                    if (j == n_tab_cols - 1) {
                        tmpborder = "padding:1px;border-bottom:1px solid #99b0b7";
                    }
                    xn_td = xn_tab.OwnerDocument.CreateElement("td");
                    ((XmlElement)xn_td).SetAttribute("width", col_sizes[j]);
                    xn_tr.AppendChild(xn_td);
                    xn_td.InnerText = data[j];
                    ((XmlElement)xn_td).SetAttribute("style", tmpborder);
                }
            }
            return 1;
        }
    }
}
