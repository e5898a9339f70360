using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using VDProLib5;
using Microsoft.Win32;
#pragma warning disable IDE0007, IDE0051, IDE0060, IDE0044, IDE0300

namespace ixraVel
{
    partial class frmMain : System.Windows.Forms.Form
    {
        // ====================================================================================
        // Verifiche aste legno
        // ====================================================================================
        private void verifica_aste_legno(ref List<clTrave> ListAste_Orig, ref clTrave asta, bool b_disegna, bool clear_all, int opt, int opt_stampa)
        {
            // Angles in radians used only while orienting a beam's matrix: alfa for the rotations
            // about Z, Y and X, and alfa_min for the final in-plan rotation.
            double  alfa, alfa_min;

            // The four message strings are passed together to xml_add_msg_marked. Only strMsg1
            // changes from message to message; the other three are fixed just after MESSAGGI is
            // rebuilt.
            string strMsg1 = "";
            string strMsg2 = "";
            string strMsg3 = "";
            string strMsg4 = "";
            // FlagMsg is the mark flag for the next message. It starts true, so the opening status
            // line is marked, and later it is set true only for a member or deflection check that
            // fails.
            bool   FlagMsg = true;

            // sezioni di verifica: iniziale, mezzeria, finale
            string[] pt_nome_pos = new string[] { "in", "mez", "fin" };

            // Modification factor for the current combination, from objCarico.Kmod for the project
            // norm; it is recomputed for every section and for every combination row of the print
            // table.
            double Kmod;
            string xpath_search = "";
            // Number of force nodes found for the current member with the chosen XPath. It also
            // sizes the extended print table and the row merges done after the table is built.
            int curr_count = 0;
            // Parsed load duration of a combination row in the print table; -1 means the duration
            // was missing or not numeric, and then the kmod and gm cells stay empty.
            int curr_node = -1;
            int rows = 0, cols = 0;
            int row = 0, curr_col = 0, col = 0;
            string UM = "", UMm = "";
            // Both factors stay 1 when there is no force table. In that case no force node can
            // match a member, so the factors are never used.
            double UMfactor = 1, UMfactor2 = 1;
            // Load objects collected per member: arrCarM gets the start section, arrCarEl the
            // midspan section and arrCarMex the end section of each checked combination. All three
            // are emptied again before each member.
            List<clCarico> arrCarM = new List<clCarico>();
            List<clCarico> arrCarMex = new List<clCarico>();
            List<clCarico> arrCarEl = new List<clCarico>();
            clCarico objCarico = new clCarico();
            // Worst coefficient of one combination over its three sections and both checks. 999
            // means nothing has been checked yet, and the value is reset before each member and
            // each combination.
            double csicMnMx = 999;
            XmlNode nodo = null;

            // clear_VD1 and clear_VD2 run only when the caller asks for a full reset; a
            // single-member run keeps what is already shown.
            if (clear_all)
            {
                // se è stata lanciata la procedura per la verifica di tutte le aste pulisco tutto
                clear_VD1();
                clear_VD2();
            }
            // With opt 0 the caller's list object itself is used, so changes made to its members
            // here are seen by the caller. With opt 1 a new one-item list is built. Any other opt
            // leaves the list empty, and the method returns.
            List<clTrave> listAste = new List<clTrave>();
            if (opt == 0)
            {
                listAste = ListAste_Orig;
            }
            // A null asta with opt 1 leaves the list empty, and the count check below returns
            // before any file is touched.
            if (opt == 1 && asta != null)
            {
                listAste.Add(asta);
            }
            if (listAste == null)
            {
                return;
            }
            if (listAste.Count == 0)
            {
                return;
            }
            // The global mode is switched only when it is "nodi"; any other mode is left as it is.
            if (Glob_mode == "nodi")
            {
                imposta_global_mode("aste_legno");
            }

            if (listAste == null)
            {
                return;
            }

            // This flag is only set to false here, so the blocks it guards do not write the header
            // lines, and RTB_report is emptied at the end of the run.
            bool opt_advanced = false;        
            XmlNode root;
            XmlDocument xmldoc = new XmlDocument();

            // carico il file dei dati di verifica
            if (File.Exists(fileXML_DatiVerificaAsteLegno))
            {
                // The document's last top-level node is used as the root. A missing file is not an
                // error: an empty root is built instead.
                xmldoc.Load(fileXML_DatiVerificaAsteLegno);
                root = xmldoc.LastChild;
            }
            else
            {
                // istanzio la radice del documento
                root = xmldoc.CreateElement("DATI_VERIFICA_ASTE_LEGNO");
                // A new document holds only this empty root, so the force table lookup below finds
                // nothing and the user is told that the forces are missing.
                xmldoc.AppendChild(root);
            }
            // flagSLE also decides whether beams get a deflection check in the member loop and
            // whether the SLE tables are printed at the end.
            bool flagSLE = false;
            // The SLE deflection check runs only when quasi-permanent deformations exist and a
            // positive span/deflection limit is set in the project.
            if (root.SelectSingleNode("DEFORMAZIONI_SLE_QP") != null) flagSLE = true;
            if (Progetto.ParametriCalcolo.freccia_rLwlim <= 0) flagSLE = false;

            // creo un elemento dove salvare i dati di verifica
            XmlNode nodoDatiVerificaIN = root.SelectSingleNode("REPORT");
            // REPORT is dropped and recreated on every run, so results from an earlier run do not
            // stay in the saved file.
            if (nodoDatiVerificaIN != null)
            {
                root.RemoveChild(nodoDatiVerificaIN);
            }
            nodoDatiVerificaIN = xmldoc.CreateElement("REPORT");
            root.AppendChild(nodoDatiVerificaIN);

            // STAMPA_RELAZIONE is rebuilt on every run. Every heading, paragraph, table and image
            // of the report is appended to it in report order, and the printing step reads it
            // back.
            XmlNode node_stampa = root.SelectSingleNode("STAMPA_RELAZIONE");
            if (node_stampa != null)
            {
                root.RemoveChild(node_stampa);
            }
            node_stampa = xmldoc.CreateElement("STAMPA_RELAZIONE");
            root.AppendChild(node_stampa);
            ((XmlElement)node_stampa).SetAttribute("filename", "Verifiche_aste_legno.rtf");
            ((XmlElement)node_stampa).SetAttribute("opt_stampa", opt_stampa.ToString());
            ((XmlElement)node_stampa).SetAttribute("n_aste", listAste.Count.ToString());
            // MESSAGGI is rebuilt too. Its first entry is the opening status line, followed by one
            // line per member and per deflection check, and it is shown in RTB_verifica at the
            // end.
            XmlNode nodoMessaggi = root.SelectSingleNode("MESSAGGI");
            if (nodoMessaggi != null)
            {
                root.RemoveChild(nodoMessaggi);
            }
            nodoMessaggi = xmldoc.CreateElement("MESSAGGI");
            root.AppendChild(nodoMessaggi);
            strMsg1 = " status verifica ";
            strMsg2 = "verifiche";
            strMsg3 = "";
            strMsg4 = "Verifica aste in legno";
            clFunctionsGen.xml_add_msg_marked(nodoMessaggi, strMsg1, strMsg2, strMsg4, strMsg3, FlagMsg);

            // leggo e salvo la tabella delle caratteristiche di sollecitazione
            XmlNode nodoCaratteristiche_ASTE = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");

            // When this is false, the report titles and tables are skipped, no force node will
            // match any member, and members only get their geometry and colouring.
            bool opt_ok_leggi_carichi = true;
            if (nodoCaratteristiche_ASTE == null)
            {
                // With more than 1000 entries in aste_legno, the run stops after this message;
                // with fewer, it goes on without forces.
                MessageBox.Show("Mancano le sollecitazioni delle aste.\nLe verifiche non verranno eseguite.");
                opt_ok_leggi_carichi = false;
                // vedo se è una calata gravitazionale                
                if (aste_legno.Count > 1000) return;
            }
            else
            {
                // If the per-combination table has no unit attributes, they are copied from the
                // totals table, so that UM and UMm can be read from one place below.
                if (nodoCaratteristiche_ASTE.Attributes.GetNamedItem("UM") == null || nodoCaratteristiche_ASTE.Attributes.GetNamedItem("UMm") == null)
                {
                    // The totals table is used only as the source of the unit attributes. If it
                    // also lacks them, the run stops, because forces in an unknown unit cannot be
                    // checked.
                    var root_alt = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE_TOT");
                    if (root_alt == null)
                    {
                        MessageBox.Show("Impossibile determinare l'unità di misura delle sollecitazioni");
                        return;
                    }
                    if (root_alt.Attributes.GetNamedItem("UMm") == null || root_alt.Attributes.GetNamedItem("UM") == null)
                    {
                        MessageBox.Show("Impossibile determinare l'unità di misura delle sollecitazioni");
                        return;
                    }
                    // Every attribute of the totals node is copied, not only UM and UMm, and the
                    // copies are saved with the file at the end of the run.
                    foreach (XmlAttribute attr in root_alt.Attributes)
                    {
                        ((XmlElement)nodoCaratteristiche_ASTE).SetAttribute(attr.Name, attr.Value);
                    }
                }
                
                // After the copy this check can only stop the run silently; the earlier branches
                // have already shown their messages.
                if (nodoCaratteristiche_ASTE.Attributes.GetNamedItem("UM") == null || nodoCaratteristiche_ASTE.Attributes.GetNamedItem("UMm") == null)
                {
                    return;
                }
                // UM is the force unit and UMm the moment unit, both read as free text and matched
                // case-insensitively below.
                UM = nodoCaratteristiche_ASTE.Attributes.GetNamedItem("UM").Value;
                UMm = nodoCaratteristiche_ASTE.Attributes.GetNamedItem("UMm").Value;

                // conversione mm e kN
                UMfactor = 0; UMfactor2 = 0;
                // Unit factors convert imported forces to kN. Any unit not listed leaves UMfactor
                // at 0, and the check at line 193 then stops the run. Both "dan" and "kg" map to
                // 0.01.
                if (UM.ToLower() == "kn") UMfactor = 1;
                // Matching uses lowercase text, so "KN", "kN" and "kn" all count as kN; "t" gives
                // a factor of 10.
                if (UM.ToLower() == "n") UMfactor = 0.001;
                if (UM.ToLower() == "dan") UMfactor = 0.01;
                if (UM.ToLower() == "kg") UMfactor = 0.01;
                if (UM.ToLower() == "t") UMfactor = 10;

                // The length part of the moment unit is found by removing the force unit from UMm.
                // For example, with UM "kN" and UMm "kNm" this leaves "m", so the factor is 1;
                // with "kNcm" it leaves "cm", so the factor is 0.01.
                if (UMm.ToLower().Replace(UM.ToLower(), "").Trim() == "mm") UMfactor2 = 0.001;
                // Replace removes every occurrence of the force unit text before the match. For
                // example, UM "kg" and UMm "kgcm" leave "cm", so the length factor is 0.01 and the
                // moment factor becomes 0.01 * 0.01 = 0.0001.
                if (UMm.ToLower().Replace(UM.ToLower(), "").Trim() == "cm") UMfactor2 = 0.01;
                if (UMm.ToLower().Replace(UM.ToLower(), "").Trim() == "m") UMfactor2 = 1;

                // The moment factor is force factor times length factor. For example, with N and
                // mm: 0.001 * 0.001 = 1e-6 kNm per Nmm. A zero in either factor makes the product
                // zero.
                UMfactor2 *= UMfactor;
                // A zero product means either the force unit or the length unit was not
                // recognised. Verification cannot continue with unknown units.
                if (UMfactor2 == 0)
                {
                    MessageBox.Show("Impossibile determinare l'unità di misura delle sollecitazioni");
                    return;
                }
            }
            // tabella comune di stampa
            XmlNode tabella = null;
            // The summary table exists only for opt_stampa 2. Its data row is overwritten after
            // each member table, so it ends with the totals of the whole run.
            XmlNode tabella_riassuntiva = null;


            // Scratch variables shared by every print table: text of the current cell, cell array,
            // alignment, save name, column widths and caption tag.
            string strXMLValue = "";
            string[,] arr_stampa = null;
            // The border setting is read once and applied to every table of the report.
            string StampaSetting_tabella_borders = StampaSetting_Gen.tabella_borders;
            string tabella_align = "l";
            string tabella_savename = "";
            string tabella_colsw = "";
            string tabella_tag_str = "";
            // One 10-item string row per beam that gets a deflection result, in member order; they
            // become the data rows of the SLE table.
            List<string[]> listStampaDef = new List<string[]>();


            // Run-wide totals for the summary table. Both are updated only for members that have a
            // print table, that is when opt_stampa is above 0.
            double csicMin_tot = 999;
            int problem_count = 0;
            // opt_stampa 0 prints nothing. Any positive value builds a table per member, 2 and 3
            // add the legend and combination tables, 2 adds the summary table, and 3 lists every
            // combination instead of only the worst one per section.
            if (opt_stampa > 0)
            {
                if (opt_ok_leggi_carichi)
                {
                    // The whole block below runs only when forces were found, so without them the
                    // report gets no title or legend.
                    strXMLValue = "VERIFICHE SLU - SLV ASTE IN LEGNO";
                    // titolo paragrafo
                    nodo = stampa_xml_addText(strXMLValue, ref node_stampa, "", "H1", 0, "", "l", null);
                    ((XmlElement)nodo).SetAttribute("insertafter", "");

                    // Legenda alla tabella di verifica
                    if (opt_stampa == 2 || opt_stampa == 3)
                    {
                        // This is 23 rows. It must match the number of labels written below,
                        // otherwise the array index overflows; that error is swallowed by the
                        // empty catch.
                        rows = 23;
                        // Two columns: symbol on the left and its description on the right.
                        cols = 2;
                        arr_stampa = new string[rows, cols];
                        int curr_row = 0;

                        // Each table is created as an empty element, appended to STAMPA_RELAZIONE
                        // and then filled from arr_stampa by stampa_xml_crea_tabella, so the
                        // report order is the append order.
                        tabella = node_stampa.OwnerDocument.CreateElement("tabella");
                        node_stampa.AppendChild(tabella);

                        tabella_align = "l";
                        ((XmlElement)tabella).SetAttribute("align", tabella_align);
                        ((XmlElement)tabella).SetAttribute("border", StampaSetting_tabella_borders);
                        // larghezze relative e per pagina in pixel colonne (importante per la conversione in pdf)
                        tabella_colsw = "80|400";
                        ((XmlElement)tabella).SetAttribute("colsw", tabella_colsw);

                        // intestazione
                        curr_col = 0;
                        // The first column is filled top to bottom first; curr_row is then reset
                        // and the second column is filled in the same order, so row i of both
                        // columns describes the same symbol.
                        arr_stampa[curr_row++, curr_col] = "legenda tabulati di verifica";
                        arr_stampa[curr_row++, curr_col] = "sezione";
                        arr_stampa[curr_row++, curr_col] = "cmb";
                        arr_stampa[curr_row++, curr_col] = "Nd";     // normale
                        arr_stampa[curr_row++, curr_col] = "Mxd";
                        arr_stampa[curr_row++, curr_col] = "Myd";
                        arr_stampa[curr_row++, curr_col] = "sn";
                        arr_stampa[curr_row++, curr_col] = "sx";
                        arr_stampa[curr_row++, curr_col] = "sy";
                        arr_stampa[curr_row++, curr_col] = "Rpf,X";
                        arr_stampa[curr_row++, curr_col] = "Rpf,Y";
                        arr_stampa[curr_row++, curr_col] = "Vxd";
                        arr_stampa[curr_row++, curr_col] = "Vyd";
                        arr_stampa[curr_row++, curr_col] = "Mtd";
                        arr_stampa[curr_row++, curr_col] = "tv";
                        arr_stampa[curr_row++, curr_col] = "tmt";
                        arr_stampa[curr_row++, curr_col] = "Rvt";
                        arr_stampa[curr_row++, curr_col] = "stat. verif.";
                        arr_stampa[curr_row++, curr_col] = "c.sic min.";
                        arr_stampa[curr_row++, curr_col] = "Kcc";
                        arr_stampa[curr_row++, curr_col] = "Kcm";
                        arr_stampa[curr_row++, curr_col] = "Lamr,x";
                        arr_stampa[curr_row++, curr_col] = "Lamr,y";
                        curr_col++;
                        curr_row = 0;
                        // intestazione
                        try
                        {
                            // Row 0 of the second column is left empty because the title cell in
                            // row 0 is merged over both columns after the table is built.
                            arr_stampa[curr_row++, curr_col] = "";
                            arr_stampa[curr_row++, curr_col] = "sezione di verifica : iniziale, mezzeria, finale";
                            arr_stampa[curr_row++, curr_col] = "numero della combinazione di carico più gravosa per la verifica a presso-flessione o taglio";
                            arr_stampa[curr_row++, curr_col] = "Sforzo normale di calcolo (>0 trazione)";
                            arr_stampa[curr_row++, curr_col] = "Momento flettente di calcolo agente con asse vettore X locale dell'asta";
                            arr_stampa[curr_row++, curr_col] = "Momento flettente di calcolo agente con asse vettore Y locale dell'asta";
                            arr_stampa[curr_row++, curr_col] = "tensione di calcolo sigma,N nella sezione derivante dallo sforzo normale N";
                            arr_stampa[curr_row++, curr_col] = "tensione di calcolo sigma,Mx nella sezione derivante dallo sollecitazione Mx";
                            arr_stampa[curr_row++, curr_col] = "tensione di calcolo sigma,My nella sezione derivante dallo sollecitazione My";
                            string str_tooltip = "Rapporto globale di verifica di resistenza a presso/tenso flessione [DM 2008 4.4.6/7a] che tiene conto anche ";
                            str_tooltip += " sia dell'instabilità di colonna che di quello di trave.\n Km applicato al termine del momento Y \n " +
                                "(Verificato se <= 1)";
                            arr_stampa[curr_row++, curr_col] = str_tooltip;
                            str_tooltip = "Rapporto globale di verifica di resistenza a presso/tenso flessione [DM 2008 4.4.6/7b] che tiene conto anche ";
                            str_tooltip += " sia dell'instabilità di colonna che di quello di trave.\n Km applicato al termine del momento X \n " +
                                "(Verificato se <= 1)";
                            arr_stampa[curr_row++, curr_col] = str_tooltip;
                            arr_stampa[curr_row++, curr_col] = "Taglio di calcolo agente in direzione X sistema locale asta";
                            arr_stampa[curr_row++, curr_col] = "Taglio di calcolo agente in direzione Y sistema locale asta";
                            arr_stampa[curr_row++, curr_col] = "Momento torcente di calcolo agente sull'asta";
                            arr_stampa[curr_row++, curr_col] = "tensione tau,v da taglio risultante Vx, Vy agente nella sezione";
                            arr_stampa[curr_row++, curr_col] = "tensione tau,Mt da torsione agente nella sezione";
                            arr_stampa[curr_row++, curr_col] = "Rapporto di verifica a taglio e torsione (Verificato se <= 1)";
                            arr_stampa[curr_row++, curr_col] = "status di verifica";
                            arr_stampa[curr_row++, curr_col] = "coeff. di sicurezza minimo globale per l'asta in legno = min(1/Rfles, 1/Rvt)";
                            arr_stampa[curr_row++, curr_col] = "coeff. di instabilità di colonna (Kcrit,c) [DM 2018 4.4.15]";
                            arr_stampa[curr_row++, curr_col] = "coeff. di instabilità flessionale (Kcrit,m) [DM 2018 4.4.12]";
                            arr_stampa[curr_row++, curr_col] = "snellezza relativa lrel,m asse X [DM 2018 4.4.12]";
                            arr_stampa[curr_row++, curr_col] = "snellezza relativa lrel,m asse Y[DM 2018 4.4.12]";
                        }
                        catch { }

                        tabella_tag_str = "Legenda tabulati verifiche SLU-SLV aste in legno";
                        tabella_savename = "legenda_verifica_sluslv_legno";
                        try
                        {
                            // After the table is built, its first row's first cell is merged
                            // across all columns and made bold, so the title spans the table.
                            stampa_xml_crea_tabella(ref xmldoc, ref tabella, rows, cols, tabella_savename, tabella_colsw, tabella_align, StampaSetting_tabella_borders, tabella_tag_str, "", arr_stampa);

                            nodo = tabella.ChildNodes[0].ChildNodes[0];
                            ((XmlElement)nodo).SetAttribute("merge", cols.ToString() + "|1");
                            ((XmlElement)nodo).SetAttribute("style", "bold");
                            try
                            {
                                nodo = tabella.ChildNodes[0].ChildNodes[0];
                                ((XmlElement)nodo).SetAttribute("merge", cols.ToString() + "|1");
                                ((XmlElement)nodo).SetAttribute("style", "bold");
                            }
                            catch { }
                        }
                        catch { }
                    }


                    // Empty paragraph used as a spacer between consecutive tables.
                    nodo = stampa_xml_addText("", ref node_stampa, "", "p", 0, "", "l", null);

                    if (opt_stampa == 2 || opt_stampa == 3)
                    {
                        // combinazioni
                        objCarico = new clCarico();
                        tabella = node_stampa.OwnerDocument.CreateElement("tabella");
                        node_stampa.AppendChild(tabella);

                        tabella_align = "c";
                        ((XmlElement)tabella).SetAttribute("align", tabella_align);
                        ((XmlElement)tabella).SetAttribute("border", StampaSetting_tabella_borders);
                        // larghezze relative e per pagina in pixel colonne (importante per la conversione in pdf)
                        cols = 6;
                        tabella_colsw = ""; tabella_colsw = "40|70|50|100|40|40";
                        ((XmlElement)tabella).SetAttribute("colsw", tabella_colsw);

                        // There are two header rows plus one row per calculation combination, so
                        // rows = comb_num + 2.
                        int comb_num = root.SelectNodes("COMBINAZIONI_CALCOLO/combinazione").Count;
                        rows = (comb_num + 2);
                        // Row 0 holds the title, row 1 the column headers, and each combination
                        // fills one later row in document order.
                        arr_stampa = new string[rows, cols];
                        row = 0;

                        // Only cell 0 of the title row has text; it is merged over all six columns
                        // after the table is built.
                        arr_stampa[0, 0] = "TABELLA COMBINAZIONI DI CALCOLO E COEFF. VERIFICA";
                        curr_col = 0;
                        row = 1;
                        arr_stampa[row, curr_col++] = "comb. n.";
                        arr_stampa[row, curr_col++] = "descrizione";
                        arr_stampa[row, curr_col++] = "tipo";
                        arr_stampa[row, curr_col++] = "durata carico min.";
                        arr_stampa[row, curr_col++] = "kmod";
                        arr_stampa[row, curr_col++] = "gm";
                        foreach (XmlNode nodo2 in root.SelectNodes("COMBINAZIONI_CALCOLO/combinazione"))
                        {
                            row++;
                            curr_col = 0;
                            strXMLValue = "";
                            if (nodo2.Attributes.GetNamedItem("numero") != null)
                            {
                                strXMLValue = nodo2.Attributes.GetNamedItem("numero").Value;
                            }
                            arr_stampa[row, curr_col++] = strXMLValue;

                            strXMLValue = "";
                            if (nodo2.Attributes.GetNamedItem("descrizione") != null)
                            {
                                strXMLValue = nodo2.Attributes.GetNamedItem("descrizione").Value;
                            }

                            arr_stampa[row, curr_col++] = strXMLValue;
                            

                            strXMLValue = "";
                            if (nodo2.Attributes.GetNamedItem("combinazione_tipo") != null)
                            {
                                strXMLValue = nodo2.Attributes.GetNamedItem("combinazione_tipo").Value.Trim();
                                // Type codes other than 0, 1 and 2 are printed as read.
                                if (strXMLValue == "0") strXMLValue = "SLU";
                                if (strXMLValue == "2") strXMLValue = "SLV";
                                if (strXMLValue == "1") strXMLValue = "SLE";
                                // The combination type code 0/1/2 is mapped to SLU/SLE/SLV.
                                // objCarico keeps the last SLV/SLE type seen, and that value feeds
                                // gammaM for every following row.
                                if (strXMLValue == "SLV") objCarico.combinazione_tipo = 2;
                                if (strXMLValue == "SLE") objCarico.combinazione_tipo = 1; 
                            }
                            arr_stampa[row, curr_col++] = strXMLValue;

                            strXMLValue = "";
                            if (nodo2.Attributes.GetNamedItem("durata") != null)
                            {
                                strXMLValue = nodo2.Attributes.GetNamedItem("durata").Value.Trim();
                            }
                            curr_node = -1;
                            // Non-numeric or missing durations leave curr_node at -1, so the
                            // duration, kmod and gm cells of that row stay empty.
                            if (clFunctionsGen.string_is_number(strXMLValue))
                            {
                                curr_node = clFunctionsGen.func_converti_string_to_int(strXMLValue);
                                try
                                {
                                    // Out-of-range durations are swallowed here, which leaves the
                                    // duration column empty for that row.
                                    arr_stampa[row, curr_col++] = objCarico.Arr_durate_carico[curr_node];
                                }
                                catch { }                               
                            }
                            if (curr_node > -1)
                            {
                                double gM;
                                gM = 1;
                                // gM is set to 1 and then overwritten by gammaM with an empty
                                // timber class, the project column option and the remembered
                                // combination type.
                                gM = clFunctionsGen.gammaM(Progetto.ParametriCalcolo.Norma, "", Progetto.ParametriCalcolo.colonna2018, objCarico.combinazione_tipo, Progetto.ParametriCalcolo.gM_sism_2018, 0);

                                objCarico.classe_servizio = Progetto.ParametriCalcolo.classe_servizio;

                                objCarico.durata = curr_node;
                                // Kmod here depends on the project service class and this row's
                                // duration; the per-member service class override is applied only
                                // in the checks.
                                Kmod = objCarico.Kmod(Progetto.ParametriCalcolo.Norma);
                                arr_stampa[row, curr_col++] = Kmod.ToString();
                                arr_stampa[row, curr_col++] = gM.ToString();
                            }
                        }

                        tabella_tag_str = "Legenda tabulati verifiche SLU-SLV aste in legno";
                        tabella_savename = "legenda_verifica_sluslv_legno";
                        stampa_xml_crea_tabella(ref xmldoc, ref tabella, rows, cols, tabella_savename, tabella_colsw, tabella_align, StampaSetting_tabella_borders, tabella_tag_str, "", arr_stampa);

                        nodo = tabella.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)nodo).SetAttribute("merge", cols.ToString() + "|1");
                        ((XmlElement)nodo).SetAttribute("style", "bold");
                        try
                        {
                            nodo = tabella.ChildNodes[0].ChildNodes[0];
                            ((XmlElement)nodo).SetAttribute("merge", cols.ToString() + "|1");
                            ((XmlElement)nodo).SetAttribute("style", "bold");
                        }
                        catch (Exception) { }
                    }

                    nodo = stampa_xml_addText("", ref node_stampa, "", "p", 0, "", "l", null);

                    // Three rows: title, column labels, and a data row that stays empty until the
                    // first member table is finished.
                    if (opt_stampa == 2)
                    {
                        // tabella riassuntiva
                        objCarico = new clCarico();
                        tabella_riassuntiva = node_stampa.OwnerDocument.CreateElement("tabella");
                        node_stampa.AppendChild(tabella_riassuntiva);

                        tabella_align = "c";
                        ((XmlElement)tabella_riassuntiva).SetAttribute("align", tabella_align);
                        ((XmlElement)tabella_riassuntiva).SetAttribute("border", StampaSetting_tabella_borders);
                        // larghezze relative e per pagina in pixel colonne (importante per la conversione in pdf)
                        cols = 3;
                        tabella_colsw = ""; tabella_colsw = "100|100|100";
                        ((XmlElement)tabella_riassuntiva).SetAttribute("colsw", tabella_colsw);

                        rows = 3;
                        arr_stampa = new string[rows, cols];
                        row = 0;
                        arr_stampa[row, 0] = "SINTESI VERIFICHE SLU-SLV ASTE IN LEGNO";

                        arr_stampa[1, 0] = "num. tot aste";
                        arr_stampa[1, 1] = "num. aste non verif.";
                        arr_stampa[1, 2] = "coeff. sic. minimo";

                        tabella_tag_str = "sintesi verifiche SLU-SLV aste in legno";
                        tabella_savename = "sintesi_verifica_sluslv_legno";
                        stampa_xml_crea_tabella(ref xmldoc, ref tabella_riassuntiva, rows, cols, tabella_savename, tabella_colsw, "c", StampaSetting_tabella_borders, tabella_tag_str, "", arr_stampa);

                        // The title cell is merged over the three columns of the summary table.
                        nodo = tabella_riassuntiva.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)nodo).SetAttribute("merge", "3|1");
                        ((XmlElement)nodo).SetAttribute("style", "bold");
                    }

                    nodo = stampa_xml_addText("", ref node_stampa, "", "p", 0, "", "l", null);
                }
            }

            // fattore di deformazione
            double kdef = 2;
            // kdef is taken from the first member's timber only, and the default of 2 is used when
            // SLE is off. The same value is applied to every member.
            if (flagSLE && listAste.Count > 0)
            {
                // With SLE on, the timber of the first member and the project service class set
                // kdef.
                kdef = listAste[0].legno.kdef(Progetto.ParametriCalcolo.classe_servizio);
            }
            // The wait cursor is reset to the default after each member and again at the end of
            // the method.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // inizio verifica
            if (listAste != null)
            {
                // asta is a ref parameter and is reassigned to each member here, so after the loop
                // the caller's variable points to the last member processed.
                foreach (clTrave asta_curr in listAste)
                {
                    // Each member has its own try, so an exception shows a message naming the
                    // member and the loop moves on to the next one.
                    try
                    {
                        asta = asta_curr;
                        if (asta == null) continue;
                        if (!opt_ok_leggi_carichi)
                        {
                            // This break can only be reached without forces; with more than 1000
                            // entries the method has already returned before the loop.
                            if (aste_legno.Count > 1000) break;
                        }
                        // Members tagged "asta_particolare|" skip verification entirely, but they
                        // are still coloured below.
                        if (asta.tag == null || !asta.tag.StartsWith("asta_particolare|"))
                        {
                            // 999 marks "nothing checked yet" for both the member's minimum and
                            // the current combination's shear minimum.
                            double csicMin = 999;
                            double csicComb = 999;

                            string strDir;
                            strDir = "";

                            // Type 0 gives "trave" and type 1 "pilastro". Any other type leaves an
                            // empty string, so the per-combination XPath matches no node and only
                            // the totals table can supply forces.
                            if (asta.tipo == 0)
                            {
                                strDir = "trave";
                            }
                            if (asta.tipo == 1)
                            {
                                strDir = "pilastro";
                            }
                            asta.CDS_asta3D_tipo = strDir;
                            // The forces are looked up first by 2D number, type and floor in the
                            // per-combination table. If nothing is found, the search falls back to
                            // the totals table by 3D number. curr_count also sizes the extended
                            // print table.
                            xpath_search = "CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta2D_num + "' and @tipo = '" + strDir + "' and @piano='" + asta.piano + "']";
                            curr_count = root.SelectNodes(xpath_search).Count;
                            if (curr_count == 0)
                            {
                                xpath_search = "CARATTERISTICHE_COMBINATE_ASTE_TOT/asta[@numero='" + asta.CDS_asta3D_num + "']";
                                curr_count = root.SelectNodes(xpath_search).Count;
                            }

                            double csicFles_tot = 1;
                            double csicFlesx_tot = 1;
                            double csicFlesy_tot = 1;

                            // A null table means this member has no print table, and the print
                            // steps below test for it.
                            tabella = null;
                            if (opt_stampa > 0)
                            {
                                tabella = node_stampa.OwnerDocument.CreateElement("tabella");
                                node_stampa.AppendChild(tabella);

                                tabella_align = "c";
                                ((XmlElement)tabella).SetAttribute("align", tabella_align);
                                ((XmlElement)tabella).SetAttribute("border", StampaSetting_tabella_borders);
                                // larghezze relative e per pagina in pixel colonne (importante per la conversione in pdf)
                                cols = 17;
                                // The column widths start with three fixed widths, then 30 is
                                // repeated cols-1 times, which gives 19 entries for 17 columns.
                                tabella_colsw = ""; tabella_colsw = "25|25|30|";
                                // The repeated width text is appended cols - 1 times after the
                                // fixed widths.
                                strXMLValue = "30|";
                                for (int i = 0; i < cols - 1; i++)
                                {
                                    tabella_colsw += strXMLValue;
                                }
                                ((XmlElement)tabella).SetAttribute("colsw", tabella_colsw);

                                // The base layout has 7 rows: title, two header rows, three
                                // sections and the instability summary row. The extra row added
                                // next is the footer.
                                rows = 7;
                                // For the extended print (opt_stampa 3), each combination takes 4
                                // rows: three sections plus a summary row. For example, 5
                                // combinations give 7 + 16 = 23 rows, plus a final footer row.
                                if (opt_stampa == 3) rows = 7 + 4 * (curr_count - 1);
                                // The footer is always the last row of the array and is filled
                                // after the checks.
                                rows++;
                                arr_stampa = new string[rows, cols];
                                row = 0;

                                strXMLValue = "asta";
                                if (asta.tipo == 0)
                                {
                                    strXMLValue = "trave";
                                }
                                if (asta.tipo == 1)
                                {
                                    strXMLValue = "pilastro";
                                }
                                string strDir1 = strXMLValue;
                                strXMLValue = strDir1 + " " + asta.numero.ToString() + " - piano " + asta.piano.ToString();

                                // The title goes in cell 0,0; the status and minimum coefficient
                                // are written later into the same row, further right.
                                arr_stampa[0, 0] = "Verifiche SLU-SLV " + strXMLValue;
                                curr_col = 0;
                                row = 1;
                                // Two "cmb" columns: column 1 shows the combination chosen for
                                // bending and column 10 the one chosen for shear.
                                arr_stampa[row, curr_col++] = "";
                                arr_stampa[row, curr_col++] = "cmb";
                                arr_stampa[row, curr_col++] = "Nd";     // normale
                                arr_stampa[row, curr_col++] = "Mxd";
                                arr_stampa[row, curr_col++] = "Myd";
                                arr_stampa[row, curr_col++] = "sn";
                                arr_stampa[row, curr_col++] = "sx";
                                arr_stampa[row, curr_col++] = "sy";
                                arr_stampa[row, curr_col++] = "RpfX";
                                arr_stampa[row, curr_col++] = "RpfY";
                                arr_stampa[row, curr_col++] = "cmb";
                                arr_stampa[row, curr_col++] = "Vxd";
                                arr_stampa[row, curr_col++] = "Vyd";
                                arr_stampa[row, curr_col++] = "Mtd";
                                arr_stampa[row, curr_col++] = "tv";
                                arr_stampa[row, curr_col++] = "tmt";
                                arr_stampa[row, curr_col++] = "Rvt";

                                curr_col = 0;
                                row = 2;
                                // Units are in the third row; their brackets are stripped just
                                // before the table is built.
                                arr_stampa[row, curr_col++] = "sez";
                                arr_stampa[row, curr_col++] = "n.";     // comb
                                arr_stampa[row, curr_col++] = "[kN]";
                                arr_stampa[row, curr_col++] = "[kNm]";
                                arr_stampa[row, curr_col++] = "[kNm]";
                                arr_stampa[row, curr_col++] = "[N/mm2]";
                                arr_stampa[row, curr_col++] = "[N/mm2]";
                                arr_stampa[row, curr_col++] = "[N/mm2]";
                                arr_stampa[row, curr_col++] = "";
                                arr_stampa[row, curr_col++] = "";
                                arr_stampa[row, curr_col++] = "n.";     // comb
                                arr_stampa[row, curr_col++] = "[kN]";
                                arr_stampa[row, curr_col++] = "[kN]";
                                arr_stampa[row, curr_col++] = "[kNm]";
                                arr_stampa[row, curr_col++] = "[N/mm2]";
                                arr_stampa[row, curr_col++] = "[N/mm2]";
                                arr_stampa[row, curr_col++] = "";
                                // The section labels fill column 0 of rows 3 to 5 in the base
                                // layout, one row per section.
                                arr_stampa[row + 1, 0] = "i";
                                arr_stampa[row + 2, 0] = "m";
                                arr_stampa[row + 3, 0] = "f";
                            }

                            // ====================================================================================================
                            // inizio verifica
                            asta.status_verifica = "";
                            // The status is cleared first, so flags appended by the checks start
                            // from an empty string.
                            func_verifica_legno_trave(asta);

                            // carico le caratteristiche dell'asta
                            asta.MatrX = (vdmatrix)VD1.CreateInstance(VdConstObjectType.OBJ_MATRIX);
                            asta.MatrX.Init();
                            // Fixed rotation description string stored on the member.
                            asta.Rotazioni = "|Rz_glob|Rax|R";

                            // determino la posizione nello spazio
                            double  modulo =    (Math.Sqrt(Math.Pow(asta.Pin[0] - asta.Pfin[0], 2) +
                                                           Math.Pow(asta.Pin[1] - asta.Pfin[1], 2) +
                                                           Math.Pow(asta.Pin[2] - asta.Pfin[2], 2)));
                            // L is the end-to-end distance rounded to a whole number. For example,
                            // ends (0,0,0) and (3000,4000,0) give 5000.
                            asta.L = Math.Round(modulo,0);

                            // Differences end minus start, used only for beams.
                            double deltaX, deltaY, deltaZ;
                            double[] iPs = new double[2];
                            // A member whose ends share X and Y is vertical and is forced to be a
                            // column, whatever type was imported.
                            if (asta.Pin[0] == asta.Pfin[0] && asta.Pfin[1] == asta.Pin[1]) asta.tipo = 1;
   
                            // Members with this tag get the Z rotation with the opposite sign;
                            // every other member uses asta.Rz as read.
                            if (asta.tag == "imported_JASP")
                            {
                                // JASP imports use the opposite sign convention for the Z rotation
                                // compared with other sources.
                                asta.MatrX.RotateZ(-asta.Rz * PI / 180);
                            }
                            else
                            {
                                // The rotation is given in degrees and turned into radians with PI
                                // / 180.
                                asta.MatrX.RotateZ(asta.Rz * PI / 180);
                            }
             
                            // A column's end X and Y are overwritten with the start values, so its
                            // stored end point is made exactly vertical.
                            if (asta.tipo == 1)
                            {
                                // pilastro
                                asta.Pfin[0] = asta.Pin[0];
                                asta.Pfin[1] = asta.Pin[1];

                                // SISMICAD columns are not translated along their height here.
                                if (asta.tag != "imported_SISMICAD")
                                {
                                    // The translation covers the column height, end Z minus start
                                    // Z; the final move to the start point comes after the type
                                    // branches.
                                    asta.MatrX.Translate(0, 0, asta.Pfin[2] - asta.Pin[2]);
                                }
                      
                            } 
             
                            // The first rotation of 90 degrees about X is applied before any
                            // direction rotation. The move to the start point is applied last, so
                            // every rotation acts about the origin.
                            if (asta.tipo == 0)
                            {
                                // trave in X
                                asta.MatrX.RotateX(PI/2);

                                // These differences use the end point as stored, after any column
                                // change above.
                                deltaX = asta.Pfin[0] - asta.Pin[0];
                                deltaY = asta.Pfin[1] - asta.Pin[1];
                                deltaZ = asta.Pfin[2] - asta.Pin[2];               
                        
                                // allineo l'asta parallelamente a z
                                if (deltaY == 0)
                                {
                                    // rotazione in z
                                    alfa = PI / 2 * Math.Sign(deltaX);
                                    // Math.Sign gives +90 degrees for positive deltaX and -90 for
                                    // negative; with deltaX 0 the rotation is 0.
                                    asta.MatrX.RotateZ(alfa);
                                    // in y
                                    alfa = Math.Atan(deltaZ / deltaX);
                                    // Example: deltaX 4000 and deltaZ 1000 give Atan(0.25), about
                                    // 0.245 rad, applied about Y with a negative sign. With deltaX
                                    // 0 and deltaZ not 0, the division is infinite and Atan gives
                                    // plus or minus PI / 2.
                                    asta.MatrX.RotateY(-alfa);
                                }      
                                else
                                {
                                    // The Z inclination is measured against the rounded length L.
                                    // The quadrant is then chosen from the signs of dZ and dY.
                                    alfa = Math.Asin(Math.Abs(deltaZ / asta.L));
                                    // Cases: rising with dY >= 0 gives PI + a, rising with dY < 0
                                    // gives -a, falling with dY >= 0 gives PI - a, flat with dY >
                                    // 0 gives PI. Falling with dY < 0 and flat with dY < 0 keep a,
                                    // which is 0 when flat.
                                    if (deltaZ > 0 && deltaY >= 0)
                                    {
                                        alfa = PI + alfa;
                                    }
                                    if (deltaZ > 0 && deltaY < 0)
                                    {
                                        alfa = -alfa;
                                    }
                                    if (deltaZ < 0 && deltaY >= 0)
                                    {
                                        alfa = PI - alfa;
                                    }
                                    if (deltaZ == 0 && deltaY > 0)
                                    {
                                        alfa = PI;
                                    }

                                    iPs = new double[2];

                                    asta.MatrX.RotateX(alfa);
                 
                                    // allineo l'asta parallelamente all'asse X rotazione in z
                                    clFunctionsGen.geomPolar(iPs, alfa, asta.L);
                                    // rotazione in y

                                    alfa_min = Math.Atan(Math.Abs(deltaY / deltaX));
                                    // Example: deltaX 3000 and deltaY -3000 give Atan(1) = PI/4,
                                    // then PI/2 - PI/4 = PI/4. With both positive the result is
                                    // -PI/2 + PI/4 = -PI/4.
                                    if (deltaX > 0 && deltaY < 0) alfa_min = PI / 2 - alfa_min;
                                    if (deltaX < 0 && deltaY < 0) alfa_min = -PI / 2 + alfa_min;
                                    if (deltaX > 0 && deltaY > 0) alfa_min = -PI / 2 + alfa_min;
                                    if (deltaX < 0 && deltaY > 0) alfa_min = PI / 2 - alfa_min;

                                    // With deltaX 0 no in-plan rotation is applied; the beam keeps
                                    // the orientation given by the X rotation.
                                    if (deltaX != 0)
                                    {
                                        asta.MatrX.RotateZ(alfa_min);
                                    }
                                }
                            }
             
                            // Traslo l'asta alle coordinate                
                            asta.MatrX.Translate(asta.Pin[0], asta.Pin[1], asta.Pin[2]);

                            // The stress checks run only for members imported from JASP or
                            // SISMICAD. Other members only get their geometry and table header.
                            if (asta.tag == "imported_JASP" || asta.tag == "imported_SISMICAD")
                            {
                                // The member minimum is reset again here, although it is
                                // recomputed from the per-section arrays after the loop.
                                csicMin = 999;

                                // Messages per combination for this member; they are written to
                                // MESSAGGI only when a single member is checked.
                                List<string> listMessagi_asta = new List<string>();


                                // The three section lists are emptied for every checked member.
                                arrCarMex = new List<clCarico>();
                                arrCarM = new List<clCarico>();
                                arrCarEl = new List<clCarico>();

                                objCarico = new clCarico();
                                // UM is cleared here, so each load object receives an empty unit
                                // string; the conversion factors were already computed and do not
                                // change.
                                UM = "";

                                // verifica a presso-flessione
                                double[,] indVerifPF = new double[3, 14];
                                // comb_count counts every force node visited, including skipped
                                // ones, while count_truss counts only the combinations that reach
                                // the end of the loop and sets the row offset in the extended
                                // table.
                                int comb_count = 0;
                                // Set once any combination throws during the checks; it then
                                // forces the member minimum to 0.
                                bool comb_fail = false;

                                // Each entry stays null until the first checked combination seeds
                                // that section.
                                string[] numCombRes_pres = new string[3];  // per ogni sezione INIZIO,MEZZERIA e FINE
                                string[] numCombRes_taglio = new string[3];  // per ogni sezione INIZIO,MEZZERIA e FINE
                                // Default number of decimals for printed forces; values of 100 or
                                // more drop to one decimal.
                                int cols_prec = 2;
                                // Worst bending and shear coefficients per section over all
                                // combinations, start at 0 and are seeded by the first checked
                                // combination.
                                double[] csicRes_pres = new double[3];
                                double[] csicRes_vt = new double[3];
                                double[] csicRes_sez = new double[3];
                                double[] csicResMy_sez = new double[3];
                                // Row offset counter for the extended table, also increased after
                                // the table is filled.
                                int count_truss = 0;
                                csicMnMx = 999;
                                int cols_prec2 = cols_prec;

                                int id_sez = 0;

                                // imposto testo tabella di verifica per ogni singola asta
                                if (opt_advanced)
                                {
                                    strXMLValue = "comb n.   sez.        Nsd        Mxd       Myd      Vxd       Vyd      Mt   ";
                                    RTB_report.Text = RTB_report.Text + strXMLValue + "\n";
                                    strXMLValue = "                      [UM]      [UMm]     [UMm]     [UM]      [UM]    [UMm]\n\n";
                                    RTB_report.Text = RTB_report.Text + strXMLValue + "\n";
                                }

                                // Without forces the XPath matches nothing, so the loop does not
                                // run and only the empty result handling below applies.
                                foreach (XmlNode nodo3_t in root.SelectNodes(xpath_search))
                                {
                                    // indici verifica
                                    csicComb = 999;
                                    comb_count++;

                                    string comb_num = "";

                                    if (nodo3_t.Attributes.GetNamedItem("numcomb") != null)
                                    {
                                        comb_num = nodo3_t.Attributes.GetNamedItem("numcomb").Value;
                                    }
                                    string comb_name1 = "";
                                    if (nodo3_t.Attributes.GetNamedItem("combinazione") != null)
                                    {
                                        // The "combinazione" attribute, when present, overrides
                                        // "numcomb" as the combination number.
                                        comb_num = nodo3_t.Attributes.GetNamedItem("combinazione").Value;
                                    }

                                    // trovo la combinazione corrispondente
                                    XmlNode node_comb_curr = root.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@numero='" + comb_num + "']");
                                    // When the number does not match, the combination is searched
                                    // by description using the node's "comb" attribute.
                                    if (node_comb_curr == null)
                                    {
                                        comb_name1 = "";
                                        if (nodo3_t.Attributes.GetNamedItem("comb") != null)
                                        {
                                            comb_name1 = nodo3_t.Attributes.GetNamedItem("comb").Value;
                                        }
                                        node_comb_curr = root.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@descrizione='" + comb_name1 + "']");
                                    }
                                    // An unmatched combination is reported and skipped without
                                    // increasing count_truss, so it takes no rows in the extended
                                    // table.
                                    if (node_comb_curr == null)
                                    {
                                        strMsg1 = "Impossibile trovare la combinazione " + comb_num;
                                        listMessagi_asta.Add(strMsg1);
                                        continue;
                                    }

                                    // A missing "attiva" attribute counts as active; any value
                                    // other than "1" skips the combination without a message.
                                    if (node_comb_curr.Attributes.GetNamedItem("attiva") != null)
                                    {
                                        if (node_comb_curr.Attributes.GetNamedItem("attiva").Value != "1") continue;
                                    }

                                    // A missing duration skips the combination, while a
                                    // non-numeric one is only reported below.
                                    if (node_comb_curr.Attributes.GetNamedItem("durata") == null)
                                    {                                
                                        strMsg1 = "Impossibile determinare la durata della combinazione" + comb_num;
                                        listMessagi_asta.Add(strMsg1);
                                        continue;
                                    }


                                    strXMLValue = node_comb_curr.Attributes.GetNamedItem("durata").Value;

                                    // 0 is the duration used when the value is not numeric.
                                    int   curr_durata = 0;
                                    // A non-numeric duration or type is reported but does not skip
                                    // the combination; 0 is used instead.
                                    if (!clFunctionsGen.string_is_number(strXMLValue))
                                    {
                                        strMsg1 = "Impossibile determinare correttamente la durata della combinazione " + comb_num;
                                        listMessagi_asta.Add(strMsg1);
                                    } else
                                    {
                                        curr_durata = clFunctionsGen.func_converti_string_to_int(strXMLValue);
                                    }

                                    if (node_comb_curr.Attributes.GetNamedItem("combinazione_tipo") == null)
                                    {
                                        strMsg1 = "Impossibile determinare il tipo di combinazione" + comb_num;
                                        listMessagi_asta.Add(strMsg1);
                                        continue;
                                    }
                                    strXMLValue = node_comb_curr.Attributes.GetNamedItem("combinazione_tipo").Value;

                                    // 0 is the type used when the value is not numeric, so the
                                    // combination is treated as non-seismic.
                                    int curr_combtype = 0;
                                    if (!clFunctionsGen.string_is_number(strXMLValue))
                                    {
                                        strMsg1 = "Impossibile determinare correttamente il tipo di combinazione " + comb_num;
                                        listMessagi_asta.Add(strMsg1);
                                    }
                                    else
                                    {
                                        curr_combtype = clFunctionsGen.func_converti_string_to_int(strXMLValue);
                                    }

                                    // fail stays true unless all three sections finish. For
                                    // example, a missing "N_mez" attribute makes GetNamedItem
                                    // return null, reading its Value throws, and the combination
                                    // counts as failed.
                                    bool fail = true;
                                    try
                                    {
                                        // The per-combination section arrays and csicMnMx are
                                        // reset before each combination.
                                        csicRes_sez = new double[3];
                                        csicResMy_sez = new double[3];
                                        csicMnMx = 999;
                                        for (int n_sez = 0; n_sez < 3; n_sez++)
                                        {
                                            // A fresh load object per section, so each one added
                                            // to the section lists is a separate object.
                                            objCarico = new clCarico();

                                            objCarico.durata = curr_durata;
                                            objCarico.combinazione_tipo = curr_combtype;

                                            int comb_tipo = 0;

                                            // Seismic (SLV) combinations request the seismic
                                            // material safety factor from gammaM.
                                            if (curr_combtype == 2) comb_tipo = 1;
           
                                            // FScls is the material factor from gammaM for the
                                            // member's timber class and the seismic flag above.
                                            double  FScls =     clFunctionsGen.gammaM(Progetto.ParametriCalcolo.Norma, asta.legno.classe, 0, comb_tipo, Progetto.ParametriCalcolo.gM_sism_2018,0); 
                                            objCarico.classe_servizio = Progetto.ParametriCalcolo.classe_servizio;
                              
                                            // A service class set on the member's timber overrides
                                            // the project-wide class.
                                            if (asta.legno.classe_servizio > 0)
                                            {
                                                // Service class values of 0 or below on the timber
                                                // leave the project class in place.
                                                objCarico.classe_servizio = asta.legno.classe_servizio;
                                            }
                                            // The combination number is stored on the load object
                                            // as an integer.
                                            objCarico.numero = clFunctionsGen.func_converti_string_to_int(comb_num);
                         
                                            objCarico.UM = UM;
                                            // Kmod now uses this combination's duration and the
                                            // service class chosen above.
                                            Kmod = objCarico.Kmod(Progetto.ParametriCalcolo.Norma);

                                            clFunctionsGen.cw(Kmod, FScls, 1, 0, 0, 0); 
                                 
                                            // curr_pos picks the attribute suffix: section 0 reads
                                            // "N_in", 1 reads "N_mez", 2 reads "N_fin".
                                            string curr_pos = pt_nome_pos[n_sez];
                                            // forze agenti

                                            double N = UMfactor * clFunctionsGen.func_converti_string_to_db(nodo3_t.Attributes.GetNamedItem("N_" + curr_pos).Value);
                                            // Forces use UMfactor and torsion and moments use
                                            // UMfactor2. For example, N "2500" with UM "N" gives
                                            // 2.5 kN, and Mx "3000000" in Nmm gives 3 kNm.
                                            double Vx = UMfactor * clFunctionsGen.func_converti_string_to_db(nodo3_t.Attributes.GetNamedItem("Vx_" + curr_pos).Value);
                                            double Vy = UMfactor * clFunctionsGen.func_converti_string_to_db(nodo3_t.Attributes.GetNamedItem("Vy_" + curr_pos).Value);
                                            double T= UMfactor2 * clFunctionsGen.func_converti_string_to_db(nodo3_t.Attributes.GetNamedItem("T_" + curr_pos).Value);

                                            double Mx= UMfactor2 * clFunctionsGen.func_converti_string_to_db(nodo3_t.Attributes.GetNamedItem("Mx_" + curr_pos).Value);              // è il momento applicato sull'asse x
                                            double My = UMfactor2 * clFunctionsGen.func_converti_string_to_db(nodo3_t.Attributes.GetNamedItem("My_" + curr_pos).Value);              // è il momento applicato sull'asse y

                                            // A per-member option value of 3 disables the matching
                                            // action component in the check.
                                            if (asta.Carichi_opt_verifica_carichi[0] == 3) Vx = 0;
                                            // Option slots map as 0 Vx, 1 Vy, 2 N, 3 Mx, 4 My, 5
                                            // T; only the value 3 clears a component.
                                            if (asta.Carichi_opt_verifica_carichi[1] == 3) Vy = 0;
                                            if (asta.Carichi_opt_verifica_carichi[2] == 3) N = 0;
                                            if (asta.Carichi_opt_verifica_carichi[3] == 3) Mx = 0;
                                            if (asta.Carichi_opt_verifica_carichi[4] == 3) My = 0;
                                            if (asta.Carichi_opt_verifica_carichi[5] == 3) T = 0;

                                    
                                            // Called before every section check, so the checks
                                            // below run on parameters that are current for the
                                            // member.
                                            asta.inst_calcola_parametri();

                                            // Forces are multiplied by 1000 before the check.
                                            // After the UM conversion they are in kN and kNm, so
                                            // the check receives them scaled by 1000.
                                            double [] vect_pres_flex = clFunctionsGen.calcola_cver_presso_flessione(ref asta, 1000 * Mx, 1000 * My, 1000 * N, Kmod, FScls, Progetto.ParametriCalcolo.Norma);

                                            // The result is a utilisation ratio, and its inverse
                                            // is the safety coefficient. A zero ratio would divide
                                            // by zero, so 999 is used as "unloaded".
                                            double csic_pres_flex = 1 / vect_pres_flex[0];
                                            // The zero test comes after the division. In C#, 1 /
                                            // 0.0 is infinity, not an exception, and the test then
                                            // replaces it with 999.
                                            if (vect_pres_flex[0] == 0) csic_pres_flex = 999;

                                            // Stored per section for this combination only; the
                                            // arrays are reset at the start of the next
                                            // combination.
                                            csicRes_sez[n_sez] = csic_pres_flex;

                                            // Bending and shear of all three sections feed
                                            // csicMnMx, which is printed in the combination's
                                            // summary row.
                                            csicMnMx = Math.Min(csicMnMx, csic_pres_flex);

                                            // A ratio above 1 fails; the "|no_pf" flag is appended
                                            // only once however many sections or combinations
                                            // fail.
                                            if (vect_pres_flex[0] > 1)
                                            {
                                                listMessagi_asta.Add("  Non verifica a presso/tenso-flessione : csic = " + Math.Round(csic_pres_flex, 2) + " (comb. n. " + comb_num+")"  );
                                                if (!asta.status_verifica.Contains("|no_pf")) asta.status_verifica += "|no_pf";
                                            }

                                            // Per section, the worst combination is kept. The
                                            // first combination always seeds the arrays, because
                                            // the initial zeros would otherwise never be beaten.
                                            if (csic_pres_flex < csicRes_pres[n_sez] || numCombRes_pres[n_sez] == null)
                                            {
                                                // Bending columns in indVerifPF are 0 N, 1 Mx, 2 My,
                                                // 3-5 results 3 to 5 and 6-7 results 1 and 2,
                                                // matching the headers Nd to RpfY.
                                                csicRes_pres[n_sez] = csic_pres_flex;
                                                numCombRes_pres[n_sez] = comb_num;

                                                // formatto i numeri    
                                                col = 0;
                                                cols_prec2 = cols_prec;
                                                // Values of 100 or more are printed with one decimal
                                                // so the columns stay narrow.
                                                if (Math.Abs(N) >= 100) cols_prec2 = 1;
                                                // Example: N 123.456 is stored as 123.5, while
                                                // 12.3456 is stored as 12.35.
                                                indVerifPF[n_sez, col++] = Math.Round(N, cols_prec2);
                                                cols_prec2 = cols_prec;
                                                if (Math.Abs(Mx) >= 100) cols_prec2 = 1;
                                                indVerifPF[n_sez, col++] = Math.Round(Mx, cols_prec2);
                                                cols_prec2 = cols_prec;
                                                if (Math.Abs(My) >= 100) cols_prec2 = 1;
                                                indVerifPF[n_sez, col++] = Math.Round(My, cols_prec2);
                                                indVerifPF[n_sez, col++] = Math.Round(vect_pres_flex[3], 2);
                                                indVerifPF[n_sez, col++] = Math.Round(vect_pres_flex[4], 2);
                                                indVerifPF[n_sez, col++] = Math.Round(vect_pres_flex[5], 2);
                                                indVerifPF[n_sez, col++] = Math.Round(vect_pres_flex[1], 2);
                                                indVerifPF[n_sez, col++] = Math.Round(vect_pres_flex[2], 2);
                                            }

                                            // The extended table gets a row for every section of
                                            // every checked combination, not only the worst one.
                                            if (opt_stampa == 3)
                                            {
                                                id_sez = 0;
                                                string curr_descr = "in";
                                                if (n_sez == 1) curr_descr = "mez";
                                                if (n_sez == 2) curr_descr = "fin";

                                                // Extended rows start at 3 after the title and two
                                                // header rows. Each combination (count_truss) shifts
                                                // down by 4 rows: i/m/f plus the summary row.
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = curr_descr;
                                                // This cell gets the 0-based count_truss for now; it
                                                // is overwritten with comb_count after the three
                                                // sections.
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = count_truss.ToString();

                                                strXMLValue = Math.Round(N, cols_prec).ToString();
                                                // cols_prec is 2 here, so the extra test always
                                                // holds and only the size of the value decides the
                                                // rounding.
                                                if (Math.Abs(N) >= 100 && cols_prec > 1) strXMLValue = Math.Round(N, 1).ToString();
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = strXMLValue;

                                                strXMLValue = Math.Round(Mx, cols_prec).ToString();
                                                if (Math.Abs(Mx) >= 100 && cols_prec > 1) strXMLValue = Math.Round(Mx, 1).ToString();
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = strXMLValue;

                                                strXMLValue = Math.Round(My, cols_prec).ToString();
                                                if (Math.Abs(My) >= 100 && cols_prec > 1) strXMLValue = Math.Round(My, 1).ToString();
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = strXMLValue;

                                                // The result order matches the headers: results 3 to
                                                // 5 are the stresses and 1 and 2 the two bending
                                                // ratios.
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = Math.Round(vect_pres_flex[3], 2).ToString();
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = Math.Round(vect_pres_flex[4], 2).ToString();
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = Math.Round(vect_pres_flex[5], 2).ToString();

                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = Math.Round(vect_pres_flex[1], 2).ToString();
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = Math.Round(vect_pres_flex[2], 2).ToString();

                                            }
                                            // The minima of the instability factors (kcc, kcm,x,
                                            // kcm,y) across all sections and combinations are
                                            // reported once per member. They start at 1, so they
                                            // never exceed 1.
                                            csicFles_tot = Math.Min(csicFles_tot, vect_pres_flex[8]);
                                            csicFlesx_tot = Math.Min(csicFlesx_tot, vect_pres_flex[6]);
                                            csicFlesy_tot = Math.Min(csicFlesy_tot, vect_pres_flex[7]);

                                            // Shear and torsion values get the same factor of 1000
                                            // as the bending check.
                                            double[] vect_tag = clFunctionsGen.calcola_cver_tag_tors(ref asta, 1000 * Vx, 1000 * Vy, 1000 * T, Kmod, FScls, Progetto.ParametriCalcolo.Norma);

                                            // As with bending, the inverse of the ratio is the
                                            // coefficient and a zero ratio gives 999.
                                            double csic_tag = 1 / vect_tag[0];
                                            if (vect_tag[0] == 0) csic_tag = 999;

                                            // This array keeps the shear and torsion coefficient
                                            // of each section for the current combination.
                                            csicResMy_sez[n_sez] = csic_tag;
                                            csicMnMx = Math.Min(csicMnMx, csic_tag);

                                            // A ratio above 1 appends "|no_vt" once and records a
                                            // message with the coefficient and combination.
                                            if (vect_tag[0] > 1)
                                            {
                                                if (!asta.status_verifica.Contains("|no_vt")) asta.status_verifica += "|no_vt";
                                                listMessagi_asta.Add("  Non verifica a taglio/torsione : csic = " + Math.Round(csic_tag, 2) + " (comb. n. " + comb_num + ")");
                                            }                                   

                                            // csicComb follows only the shear and torsion
                                            // coefficient of this combination.
                                            if (csic_tag < csicComb)
                                            {
                                                csicComb = csic_tag;
                                            }

                                            // Same seeding rule as for bending: the first
                                            // combination fills the section, then only a lower
                                            // coefficient replaces it.
                                            if (csic_tag < csicRes_vt[n_sez] || numCombRes_taglio[n_sez] == null)
                                            {
                                                csicRes_vt[n_sez] = csic_tag;
                                                numCombRes_taglio[n_sez] = comb_num;

                                                // Shear columns start at index 8: Vx, Vy, T, results
                                                // 6 and 7 (tau stresses) and result 0 (the ratio).
                                                col = 8;
                                                // formatto i numeri    
                                                indVerifPF[n_sez, col++] = Math.Round(Vx, cols_prec);
                                                indVerifPF[n_sez, col++] = Math.Round(Vy, cols_prec);
                                                indVerifPF[n_sez, col++] = Math.Round(T, cols_prec);
                                                indVerifPF[n_sez, col++] = Math.Round(vect_tag[6], 2);
                                                indVerifPF[n_sez, col++] = Math.Round(vect_tag[7], 2);
                                                indVerifPF[n_sez, col++] = Math.Round(vect_tag[0], 2);
                                            }

                                            if (opt_stampa == 3)
                                            {
                                                // Column 11 is right after the second "cmb" column,
                                                // where Vxd starts.
                                                id_sez = 11;

                                                strXMLValue = Math.Round(Vx, cols_prec).ToString();
                                                if (Math.Abs(Vx) >= 100 && cols_prec > 1) strXMLValue = Math.Round(Vx, 1).ToString();

                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = strXMLValue;

                                                strXMLValue = Math.Round(Vy, cols_prec).ToString();
                                                if (Math.Abs(Vy) >= 100 && cols_prec > 1) strXMLValue = Math.Round(Vy, 1).ToString();
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = strXMLValue;

                                                strXMLValue = Math.Round(T, cols_prec).ToString();
                                                if (Math.Abs(T) >= 100 && cols_prec > 1) strXMLValue = Math.Round(T, 1).ToString();
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = strXMLValue;

                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = Math.Round(vect_tag[6], 2).ToString();
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = Math.Round(vect_tag[7], 2).ToString();
                                                arr_stampa[n_sez + count_truss * 4 + 3, id_sez++] = Math.Round(vect_tag[0], 2).ToString();
                                            }

                                            // ===================================================================
                                            if (n_sez == 0) arrCarM.Add(objCarico);
                                            if (n_sez == 1) arrCarEl.Add(objCarico);
                                            if (n_sez == 2) arrCarMex.Add(objCarico);
                                        }
                                        fail = false;
                                    } catch (Exception ex) {  
                                        // The error is shown for each failed combination and the
                                        // loop goes on with the next one.
                                        MessageBox.Show("Errore in fase di verifica: \n" + ex.Message);
                                    }
                                    if (fail)
                                    {
                                        listMessagi_asta.Add("Errore in fase di verifica comb n." + comb_num);
                                        // A failed combination forces the member minimum to 0,
                                        // also after the recomputation from the per-section arrays
                                        // after the loop.
                                        csicMin = 0;
                                        comb_fail = true;
                                    }

                                    // csic minimo
                                    csicMin = Math.Min(csicMin, csicComb);

                                    // The summary row of this combination is the fourth row of its
                                    // block.
                                    if (opt_stampa == 3 && tabella != null)
                                    {
                                        id_sez = count_truss * 4 + 3;
                                        // The combination column shows comb_count, the 1-based
                                        // position in the force node list, which can jump when
                                        // combinations are skipped.
                                        arr_stampa[id_sez, 1] = comb_count.ToString();
                                        arr_stampa[id_sez + 1, 1] = comb_count.ToString();
                                        arr_stampa[id_sez + 2, 1] = comb_count.ToString();
                                        arr_stampa[id_sez, 10] = comb_count.ToString();
                                        arr_stampa[id_sez + 1, 10] = comb_count.ToString();
                                        arr_stampa[id_sez + 2, 10] = comb_count.ToString();
                                
                                        // These are running minima up to and including this
                                        // combination, not the member's final values.
                                        arr_stampa[id_sez + 3, 1] = "kcc = " + Math.Round(csicFles_tot, 2).ToString();
                            
                                        arr_stampa[id_sez + 3, 3] = "kcmx = " + Math.Round(csicFlesx_tot, 2).ToString();
                                        arr_stampa[id_sez + 3, 5] = "kcmy = " + Math.Round(csicFlesy_tot, 2).ToString();
                                        arr_stampa[id_sez + 3, 7] = "Lamr,x = " + Math.Round(asta.inst_lamda_rel_x, 2).ToString();
                                        arr_stampa[id_sez + 3, 9] = "Lamr,y = " + Math.Round(asta.inst_lamda_rel_y, 2).ToString();

                                        // The coefficient shown is the minimum of both checks over
                                        // the three sections of this combination only.
                                        arr_stampa[id_sez + 3, 13] = "c.sic = " + Math.Round(csicMnMx, 2).ToString();
                                    }
                                    // Only combinations that reach this point move the next block
                                    // down by four rows.
                                    count_truss++;
                                }

                                // The final coefficient is the minimum of the worst bending and
                                // worst shear coefficients across the three sections. It is 999
                                // only when no combination was processed.
                                csicMin = 999;

                                // determino la situazione più gravosa
                                for (int i = 0; i < 3; i++)
                                {
                                    // Example: bending {1.8, 1.2, 2.0} and shear {3.0, 0.9, 2.5}
                                    // give 0.9. When no combination reaches the checks, the arrays
                                    // keep their zeros and the result is 0, so the member is
                                    // reported as not verified.
                                    csicMin = Math.Min(csicMin, csicRes_pres[i]);
                                    csicMin = Math.Min(csicMin, csicRes_vt[i]);
                                }
                                // Any failed combination sets the result to 0 whatever the other
                                // coefficients are.
                                if (comb_fail) csicMin = 0;

                                strMsg1 = "trave";
                                if (asta.tipo == 1) strMsg1 = "pilastro";

                                // The message names the member by its 2D number and floor, the
                                // same values used to search the force table.
                                strMsg1 = "Verifica " + strMsg1 + " " + asta.CDS_asta2D_num.ToString() + " piano " + asta.piano.ToString();

                                FlagMsg = false;
                                // Coefficients below 1 mark the member line in the message list.
                                if (csicMin < 1) FlagMsg = true;
                                // A status of "ok" replaces any earlier flags only when every
                                // coefficient is at least 1.
                                if (csicMin >= 1) asta.status_verifica = "ok";

                                // The coefficient is shown rounded to two decimals in both the
                                // passing and failing text.
                                if (csicMin >= 1) strMsg1 += " : VERIFICA (c.sic.m min = " + Math.Round(csicMin, 2).ToString() + ")";
                                if (csicMin < 1) strMsg1 += " : NON VERIFICA (c.sic.m min = " + Math.Round(csicMin, 2).ToString() + ")";
                                clFunctionsGen.xml_add_msg_marked(nodoMessaggi, strMsg1, strMsg2, strMsg4, strMsg3, FlagMsg);
                                // Detailed messages for each combination are listed only when a
                                // single member is being checked.
                                if (listAste.Count < 2)
                                    foreach (string mess in listMessagi_asta)
                                    {
                                        // Detail lines are indented and take the same mark as the
                                        // member line.
                                        clFunctionsGen.xml_add_msg_marked(nodoMessaggi, "   - " + mess, strMsg2, strMsg4, strMsg3, FlagMsg);
                                    }

                                // The per-member table needs both a print option and a table
                                // created before the checks.
                                if (opt_stampa > 0 && tabella != null)
                                {
                                    try
                                    {
                                        // ========================================================
                                        // riempio la tabella
                                        if (opt_stampa != 3)
                                        {
                                            // aggiungo la tabella riassuntiva                            
                                            for (curr_col = 0; curr_col < indVerifPF.GetLength(1); curr_col++)
                                            {
                                                // Bending indices 0 to 7 move right by 2 (after the
                                                // section and cmb columns); shear indices 8 to 13
                                                // move right by 3. For example, index 8 (Vx) goes to
                                                // column 11, Vxd.
                                                int col_offset = 2;
                                                // Shear columns start after the second "cmb" column,
                                                // so indices from 8 upward shift by one more column.
                                                if (curr_col > 7) col_offset = 3;
                                       
                                                for (row = 0; row < indVerifPF.GetLength(0); row++)
                                                {
                                                    // Sections 0 to 2 go to rows 3 to 5, under the two
                                                    // header rows and the title.
                                                    arr_stampa[row + 3, curr_col + col_offset] = indVerifPF[row, curr_col].ToString();
                                                }
                                            }
                                            // The combination numbers in columns 1 and 10 are the
                                            // numbers that gave the worst bending and shear for
                                            // each section.
                                            arr_stampa[3, 1] = numCombRes_pres[0];
                                            arr_stampa[4, 1] = numCombRes_pres[1];
                                            arr_stampa[5, 1] = numCombRes_pres[2];

                                            arr_stampa[3, 10] = numCombRes_taglio[0];
                                            arr_stampa[4, 10] = numCombRes_taglio[1];
                                            arr_stampa[5, 10] = numCombRes_taglio[2];

                                            // Row 6 is the instability summary row with the
                                            // member's final minima and its relative slenderness
                                            // values.
                                            arr_stampa[6, 1] = "kcc = " + Math.Round(csicFles_tot, 2).ToString();
                                            arr_stampa[6, 4] = "kcmx = " + Math.Round(csicFlesx_tot, 2).ToString();
                                            arr_stampa[6, 7] = "kcmy = " + Math.Round(csicFlesy_tot, 2).ToString();
                                            arr_stampa[6, 10] = "Lamr,x = " + Math.Round(asta.inst_lamda_rel_x, 2).ToString();
                                            arr_stampa[6, 14] = "Lamr,y = " + Math.Round(asta.inst_lamda_rel_y, 2).ToString();
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A print error is only shown; the table is still built
                                        // below with whatever cells were filled.
                                        MessageBox.Show("Errore in fase di stampa");
                                    }
                                    count_truss++;
                                }
                            }
                            this.Cursor = System.Windows.Forms.Cursors.Default;

                            if (opt_stampa > 0 && tabella != null)
                            {
                                // The last row of the array is the footer with the section, timber
                                // class and service class.
                                curr_col = arr_stampa.GetLength(0) - 1;
                                // curr_col holds the index of the footer row here, the last row of
                                // the array.
                                arr_stampa[curr_col, 0] = "sezione : " + asta.b + "x" + asta.h;
                                arr_stampa[curr_col, 5] = "legno : " + asta.legno.classe;
                                arr_stampa[curr_col, 8] = "classe di serv. : " + asta.classe_servizio.ToString();
                                strDir = "";
                                // The printed status is "VERIFICA" only when the status is exactly
                                // "ok".
                                if (asta.status_verifica == "ok") strDir = "VERIFICA";
                                // A member that was never checked (empty status) counts neither as
                                // verified nor as a problem.
                                if (asta.status_verifica != "ok" && asta.status_verifica != "") { strDir = "NON VERIFICA"; problem_count++; }

                                // rows and cols are read back from the array because both
                                // variables were changed by the earlier tables and the extended
                                // layout.
                                rows = arr_stampa.GetLength(0);
                                cols = arr_stampa.GetLength(1);

                                // verifica piu severa
                                csicMin_tot = Math.Min(csicMin, csicMin_tot);

                                // With 17 columns the minimum goes in column 13 and the status in
                                // column 9; both are later merged over four cells.
                                arr_stampa[0, cols - 4] = "c.sic.min = " + Math.Round(csicMin, 2).ToString();
                                arr_stampa[0, cols - 8] = "status ver. = " + strDir;

                                for (curr_col = 0; curr_col < cols; curr_col++)
                                {
                                    // The third header row has its brackets removed from the unit
                                    // labels, so "[kN]" becomes "kN".
                                    arr_stampa[2, curr_col] = arr_stampa[2, curr_col].Replace("[", "").Replace("]", "").Trim();
                                }

                                // salvo la tabella
                                tabella_savename = "tabulato_verifica_asta_" + asta.numero.ToString();
                                // The table is saved under a name with the member number, so each
                                // member table is separate.
                                stampa_xml_crea_tabella(ref xmldoc, ref tabella, rows, arr_stampa.GetLength(1), tabella_savename, tabella_colsw, tabella_align, StampaSetting_tabella_borders, tabella_tag_str, "", arr_stampa);

                                // alcuni overwrite
                                nodo = tabella.ChildNodes[0].ChildNodes[cols - 4];
                                ((XmlElement)nodo).SetAttribute("merge", "4|1");
                                ((XmlElement)nodo).SetAttribute("style", "bold");
                                // nodo.ParentNode is the title row, so this reaches the status
                                // cell of the same row.
                                nodo = nodo.ParentNode.ChildNodes[cols - 8];
                                ((XmlElement)nodo).SetAttribute("merge", "4|1");
                                ((XmlElement)nodo).SetAttribute("style", "bold");

                                ((XmlElement)nodo.ParentNode).SetAttribute("style", "bold");

                                // la prima riga
                                nodo = nodo.ParentNode.ChildNodes[0];
                                ((XmlElement)nodo).SetAttribute("merge", (cols-8).ToString() + "|1");
                                ((XmlElement)nodo).SetAttribute("style", "bold");
                                ((XmlElement)nodo).SetAttribute("size", "12");

                                // Every cell of the first row is then made bold.
                                foreach (XmlNode su in tabella.ChildNodes[0].ChildNodes)
                                {
                                    ((XmlElement)su).SetAttribute("style", "bold");
                                }
                                // stile dati
                                foreach (XmlNode su in tabella.ChildNodes[2].ChildNodes)
                                {
                                    ((XmlElement)su).SetAttribute("size", "8");
                                }
                                // In the extended layout the summary row of each combination gets
                                // its label cells merged two columns wide.
                                if (opt_stampa == 3)
                                {
                                    // The loop runs curr_count times, including force nodes that
                                    // were skipped and took no rows.
                                    for (int X = 0; X < curr_count; X++)
                                    {
                                        // The summary row of each combination sits at X*4+6 in the
                                        // table. This is 3 rows above the ones in the array, which
                                        // suggests extra rows added by stampa_xml_crea_tabella.
                                        int row_curr = X * 4 + 3 + 3;
                                        // Cells 1, 3, 5, 7 and 9 (the kcc, kcmx, kcmy and
                                        // slenderness labels) and cell 13 (c.sic) are each merged
                                        // over two columns.
                                        for (int i = 0; i < 5; i++)
                                        {
                                            nodo = tabella.ChildNodes[row_curr].ChildNodes[2 * i + 1];
                                            ((XmlElement)nodo).SetAttribute("merge", "2|1");
                                        }
                                        nodo = tabella.ChildNodes[row_curr].ChildNodes[13];
                                        ((XmlElement)nodo).SetAttribute("merge", "2|1");
                                    }
                                }
                                else
                                {
                                    // In the base layout row 6 gets five merges of three columns,
                                    // starting at cells 1, 4, 7, 10 and 13.
                                    for (int row_curr = 0; row_curr < 5; row_curr++)
                                    {
                                        nodo = tabella.ChildNodes[6].ChildNodes[3 * row_curr + 1];
                                        ((XmlElement)nodo).SetAttribute("merge", "3|1");
                                    }
                                }
                                // The footer merges match its text positions: section at cell 0
                                // over 5 columns, timber at 5 and service class at 8, each over 3.
                                nodo = tabella.ChildNodes[rows - 1].ChildNodes[8];
                                ((XmlElement)nodo).SetAttribute("merge", "3|1");
                                nodo = tabella.ChildNodes[rows - 1].ChildNodes[5];
                                ((XmlElement)nodo).SetAttribute("merge", "3|1");
                                nodo = tabella.ChildNodes[rows - 1].ChildNodes[0];
                                ((XmlElement)nodo).SetAttribute("merge", "5|1");
                       
                                // The summary data row is the third row of that table; any error
                                // here is ignored.
                                if (tabella_riassuntiva != null)
                                {
                                    try
                                    {
                                        // The summary table is updated after every member, so
                                        // after the last member it holds the totals.
                                        tabella_riassuntiva.ChildNodes[2].ChildNodes[0].InnerText = listAste.Count.ToString();
                                        // problem_count includes only members with a print table
                                        // and a status that is neither "ok" nor empty.
                                        tabella_riassuntiva.ChildNodes[2].ChildNodes[1].InnerText = problem_count.ToString();
                                        tabella_riassuntiva.ChildNodes[2].ChildNodes[2].InnerText = Math.Round(csicMin_tot, 2).ToString();
                                    }
                                    catch { }
                                }
                            }

                            // ========================================================
                            // verifica a deformazione solo se non è un pilastro
                            if (flagSLE)
                            {
                                // Columns (type 1) are never checked for deflection.
                                if (asta.tipo != 1)
                                {
                                    // cerco la combinazione quasi permanente del piano relativo all'asta in esame
                                    xpath_search = "DEFORMAZIONI_SLE_QP/trave[@numero='" + asta.CDS_asta2D_num + "' and @piano='" + asta.piano + "']";
                                    // The deflection node is matched by 2D number and floor only,
                                    // without the member type.
                                    XmlNode nodo3 = root.SelectSingleNode(xpath_search);
                                    if (nodo3 != null)
                                    {
                                        // valori di deformazione
                                        double[] wTE = new double[3];
                                        // Any missing displacement attribute stays at 0.
                                        if (nodo3.Attributes.GetNamedItem("d_in_z") != null)
                                        {
                                            wTE[0] = clFunctionsGen.func_converti_string_to_db(nodo3.Attributes.GetNamedItem("d_in_z").Value);
                                        }
                                        if (nodo3.Attributes.GetNamedItem("d_mez_z") != null)
                                        {
                                            wTE[1] = clFunctionsGen.func_converti_string_to_db(nodo3.Attributes.GetNamedItem("d_mez_z").Value);
                                        }
                                        if (nodo3.Attributes.GetNamedItem("d_fin_z") != null)
                                        {
                                            wTE[2] = clFunctionsGen.func_converti_string_to_db(nodo3.Attributes.GetNamedItem("d_fin_z").Value);
                                        }
                                        // The deflection limit and the span/deflection ratio both
                                        // use this copy of the rounded length.
                                        double L = asta.L;
                                        // The net deflection is taken relative to the ends. It is
                                        // replaced by the start-to-midspan difference when that is
                                        // larger.
                                        asta.freccia_inst = clFunctionsGen.freccia_netta(wTE[0], wTE[2], wTE[1]);

                                        // Example: start 0 and midspan -8 give 8, which replaces
                                        // the net value from freccia_netta when larger.
                                        modulo = Math.Abs(wTE[0] - wTE[1]);
                                        if (modulo > asta.freccia_inst) asta.freccia_inst = modulo;

                                        asta.freccia_inst = Math.Abs(asta.freccia_inst);
                                        // Long-term deflection = instantaneous * (1 + kdef). For
                                        // example, 8 mm with kdef 0.6 gives 12.8 mm.
                                        asta.freccia_net = asta.freccia_inst * (1 + kdef);
                                        // -1 stands for "no limit" and is printed as "-" in the
                                        // ratio columns.
                                        asta.freccia_lim = -1;
                                        if (asta.freccia_rLsplim > 0)
                                        {
                                            // The limit is span / ratio. For example, L 4000 mm
                                            // with a ratio of 300 gives 13.33 mm. -1 means no
                                            // limit is set.
                                            asta.freccia_lim = L / asta.freccia_rLsplim;
                                        }
                                        // verifica rispetto al rapporto di verifica alla luce
                                        double rpWL = L / asta.freccia_net;

                                        // A zero deflection would divide by zero. The ratio is
                                        // capped at 9999 for display.
                                        if (asta.freccia_net <= 0) rpWL = 9999;

                                        // Example: L 4000 and net deflection 12.8 give 312.5,
                                        // printed as 312 or 313 after rounding.
                                        rpWL = Math.Min(9999, rpWL);
                                        // Ten items, one per column of the SLE table in the same
                                        // order.
                                        string[] puntiDef = new string[10];
                                        row = 0;
                                        puntiDef[row++] = asta.numero.ToString();
                                        puntiDef[row++] = asta.piano.ToString();
                                        // Lengths are divided by 10 to match the [cm] header; for
                                        // example, 4000 becomes 400.0.
                                        puntiDef[row++] = Math.Round(asta.L / 10, 1).ToString();
                                        puntiDef[row++] = Math.Round(L / 10, 1).ToString();
                                        puntiDef[row++] = Math.Round(asta.freccia_inst, 2).ToString();
                                        puntiDef[row++] = Math.Round(asta.freccia_net, 2).ToString();
                                        puntiDef[row++] = Math.Round(asta.freccia_lim, 2).ToString();
                                        strXMLValue = Math.Round(rpWL, 0).ToString();
                                        // Without a limit, both ratio columns show "-" instead of
                                        // numbers.
                                        if (asta.freccia_lim < 0) strXMLValue = "-";
                                        puntiDef[row++] = strXMLValue;
                                        strXMLValue = asta.freccia_rLsplim.ToString();
                                        if (asta.freccia_lim < 0) strXMLValue = "-";
                                        puntiDef[row++] = strXMLValue;
                                        strXMLValue = "";
                                        // With no limit ratio set, the status stays empty and the
                                        // message reports the check as not done.
                                        if (asta.freccia_rLsplim > 0 && asta.freccia_net <= asta.freccia_lim) strXMLValue = "OK";
                                        if (asta.freccia_rLsplim > 0 && asta.freccia_net > asta.freccia_lim) strXMLValue = "NoVer";                                
                                        puntiDef[row++] = strXMLValue;
                                        // The row is added even when the check was not done, so
                                        // the SLE table lists every beam with a deflection node.
                                        listStampaDef.Add(puntiDef);

                                        strMsg1 = "Verifica deformazioni SLE ";
                                        FlagMsg = false;
                                        // Only a failing deflection check marks the message.
                                        if (strXMLValue == "NoVer") FlagMsg = true;

                                        // Exactly one of the three texts is appended, chosen by
                                        // the status string.
                                        if (strXMLValue == "") strMsg1 += " : Non effettuata";
                                        if (strXMLValue == "NoVer") strMsg1 += " : NON VERIFICA (freccia,net = " + Math.Round(asta.freccia_net, 2) + " mm > freccia,lim = " + Math.Round(asta.freccia_lim, 2) + " mm)";
                                        if (strXMLValue == "OK") strMsg1 += " : VERIFICA (freccia,net = " + Math.Round(asta.freccia_net, 2) + " mm <= freccia,lim = " + Math.Round(asta.freccia_lim, 2) + " mm)";

                                        clFunctionsGen.xml_add_msg_marked(nodoMessaggi, strMsg1, strMsg2, strMsg4, strMsg3, FlagMsg);
                                    }
                                }
                            }
                        }

                        // controllo associato all'asta
                        if (opt_stampa > 0 || listAste.Count > 1)
                        {
                            //colore aste
                            visualizza_verifiche_asta_legno(asta, true, ref VD2, "");
                        }

                        // A single-member check without print uses the non-table display mode.
                        if (opt_stampa == 0 && listAste.Count < 2)
                        {
                            // Only one call runs per member: the first branch for a print or a
                            // list of members, this one for a single member without print.
                            visualizza_verifiche_asta_legno(asta, false, ref VD2, "");
                        }
                    }
                    catch (Exception exAsta)
                    {
                        // asta is the current member here, never null, because null entries are
                        // skipped before the try.
                        MessageBox.Show("Impossibile eseguire la verifica dell'asta " + asta.numero.ToString() + ":\n\n" + exAsta.Message);
                    }
                }
            }
            
            // The default cursor is also set here for runs where the loop exits early.
            this.Cursor = System.Windows.Forms.Cursors.Default;
            // riempio la casella di testo
            show_report_WB(ref nodoMessaggi, false, ref RTB_verifica, "");
            // The report box is emptied because the header lines are not written in this method.
            if (!opt_advanced) RTB_report.Text = "";
            // Drawing uses asta, which after the loop is the last member in the list.
            if (b_disegna)
            {
                // A rotating view is switched to the standard view before drawing.
                if (Vis3D == "VROT") Vis3D = "VISW";
                // The view, render mode and zoom come from the form's current settings.
                clFunctionDisegna.VD_imposta_vista(ref VD2, Vis3D,VisRender, false);
                VD2.CommandAction.Zoom(VisZoom, null, null);      
                //
                if (listAste.Count < 2) disegna_asta_3D(asta, ref VD2, false, false, true);
                // The last argument is true for a single member and false for a list, so the two
                // cases are drawn differently.
                if (listAste.Count > 1) disegna_asta_3D(asta, ref VD2, false, false, false);
                
                if (asta != null)
                {
                    // A missing tag is set to the floor of the last member drawn.
                    if (VD1.Tag == null) VD1.Tag = "aste_legno_piano_" + asta.piano.ToString();
                    // A tag with another prefix is replaced; a tag with this prefix for another
                    // floor is kept.
                    if (!VD1.Tag.ToString().StartsWith("aste_legno_piano_")) VD1.Tag = "aste_legno_piano_" + asta.piano.ToString();
                    // The VD1 tag records the floor as "aste_legno_piano_<n>". Only a missing tag
                    // or a tag with a different prefix is replaced.
                    if (VD1.Tag.ToString().Replace("aste_legno_piano_", "") == asta.piano.ToString()) VD1.Tag = "aste_legno_piano_" + asta.piano.ToString();
                }
                
            }

            // The menu checks and the colormap image use only the first member's tag and the last
            // member drawn.
            if (listAste.Count > 0)
            {
                // The report menu is enabled according to the source of the first member; for
                // SISMICAD the menu text is renamed.
                if (listAste[0].tag != null && listAste[0].tag.ToLower().Contains("jasp"))
                {
                    // The menu items are enabled only if they are not already, for members whose
                    // tag contains "jasp" in any case.
                    if (!ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem.Enabled) ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem.Enabled = true;
                    if (!StampeProgettoJaspMain.Enabled) StampeProgettoJaspMain.Enabled = true;
                }

                if (listAste[0].tag != null && listAste[0].tag.ToLower().Contains("sismicad"))
                {
                    if (!ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem.Enabled) ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem.Enabled = true;
                    if (!StampeProgettoJaspMain.Enabled) StampeProgettoJaspMain.Enabled = true;
                    // The replacement acts on the current menu text, so once renamed a later run
                    // finds nothing to replace.
                    StampeProgettoJaspMain.Text = StampeProgettoJaspMain.Text.Replace("JASP", "SISMICAD");
                }

                try
                {
                    // The colormap image is saved to DirTmp and added to the report after the
                    // member tables.
                    if (opt_stampa > 0)
                    {
                        visualizza_verifiche_asta_legno(asta, false, ref VD2, "");
                        string img = salva_IMG("jpg", ref VD2, "Colormap_Verifiche_aste_Legno.jpg", false, false, DirTmp);
                        // The same path is passed as source and target, with a size of 400 by 600.
                        ResizeImage(img, img.Replace(".bmp", ".bmp"), 400, 600,true);
                        nodo = xmldoc.CreateElement("img");
                        node_stampa.AppendChild(nodo);
                        ((XmlElement)nodo).SetAttribute("img", img);
                        ((XmlElement)nodo).SetAttribute("align", "c");
                        strXMLValue = "colormap verifiche aste legno (verde = verifica; rosso = non verifica)";
                        nodo = stampa_xml_addText(strXMLValue, ref node_stampa, "", "p", 0, "", "c", null);
                        // The caption is appended to STAMPA_RELAZIONE after the image; errors in
                        // this block are ignored.
                        node_stampa.AppendChild(nodo);
                    }
                }
                catch { }


            }
            try
            {
                // The data file is saved before printing, so the messages and report nodes are
                // kept even if printing fails.
                xmldoc.Save(fileXML_DatiVerificaAsteLegno);
            }
            catch (Exception ec)
            {
                // A failed save only shows a message; printing below still runs.
                MessageBox.Show("Impossibile salvare i dati di verifica:\n" + ec.Message);
            }



            // Everything added from here on, the SLE tables and the split report nodes, is not in
            // the file saved above.
            if (opt_stampa > 0)
            {
                // stampa deformazioni quasi permanenti
                if (flagSLE)
                {
                    // titolo paragrafo
                    strXMLValue = "VERIFICHE SLE - Stati limite di deformazione TRAVI";
                    nodo = stampa_xml_addText(strXMLValue, ref node_stampa, "", "H1", 0, "", "l", null);
                    ((XmlElement)nodo).SetAttribute("insertafter", "");

                    strXMLValue = "Si riportano di seguito i risultati delle verifiche di deformazione SLE per le travi in legno eseguite per la combinazione di carico quasi permanente.";
                    nodo = stampa_xml_addText(strXMLValue, ref node_stampa, "", "p", 0, "", "l", null);
                    ((XmlElement)nodo).SetAttribute("insertafter", "");

                    // Legenda alla tabella di verifica
                    if (opt_stampa == 2 || opt_stampa == 3)
                    {
                        // Twelve rows: the title plus eleven symbols, the last of which carries
                        // the kdef value used.
                        rows = 12;
                        cols = 2;
                        arr_stampa = new string[rows, cols];
                        int curr_row = 0;
                
                        tabella = node_stampa.OwnerDocument.CreateElement("tabella");
                        node_stampa.AppendChild(tabella);

                        tabella_align = "l";
                        ((XmlElement)tabella).SetAttribute("align", tabella_align);
                        ((XmlElement)tabella).SetAttribute("border", StampaSetting_tabella_borders);
                        // larghezze relative e per pagina in pixel colonne (importante per la conversione in pdf)
                        tabella_colsw = "80|400";
                        ((XmlElement)tabella).SetAttribute("colsw", tabella_colsw);

                        // intestazione
                        curr_col = 0;
                        arr_stampa[curr_row++, curr_col] = "legenda tabulati di verifica SLE";
                        arr_stampa[curr_row++, curr_col] = "num.";
                        arr_stampa[curr_row++, curr_col] = "piano";
                        arr_stampa[curr_row++, curr_col] = "L";
                        arr_stampa[curr_row++, curr_col] = "Lf";
                        arr_stampa[curr_row++, curr_col] = "w,inst";
                        arr_stampa[curr_row++, curr_col] = "w,net";
                        arr_stampa[curr_row++, curr_col] = "w,lim";
                        arr_stampa[curr_row++, curr_col] = "rwL";
                        arr_stampa[curr_row++, curr_col] = "rWLmax";
                        arr_stampa[curr_row++, curr_col] = "status";
                        arr_stampa[curr_row++, curr_col] = "kdef";
                        curr_col++;
                        curr_row = 0;
                        // intestazione
                        try
                        {
                            arr_stampa[curr_row++, curr_col] = "";
                            arr_stampa[curr_row++, curr_col] = "numero della trave";
                            arr_stampa[curr_row++, curr_col] = "numero del piano";
                            arr_stampa[curr_row++, curr_col] = "lunghezza della trave";
                            arr_stampa[curr_row++, curr_col] = "lunghezza di calcolo della freccia (luce libera)";
                            arr_stampa[curr_row++, curr_col] = "freccia/deformazione istantanea (elastica)";
                            arr_stampa[curr_row++, curr_col] = "freccia/deformazione netta = w,inst/(1+kdef)";
                            arr_stampa[curr_row++, curr_col] = "freccia/deformazione limite";
                            arr_stampa[curr_row++, curr_col] = "rapporto Luce/spostamento netta";
                            arr_stampa[curr_row++, curr_col] = "rapporto Luce/deformazione limite";
                            arr_stampa[curr_row++, curr_col] = "status di verifica";
                            // The kdef value used for every beam in this run is written into the
                            // legend text.
                            arr_stampa[curr_row++, curr_col] = " = " + kdef + " ; fattore di deformazione";
                        }
                        catch { }

                        tabella_tag_str = "Legenda tabulati verifiche SLE aste in legno";
                        tabella_savename = "legenda_verifica_sle_legno";
                        try
                        {
                            stampa_xml_crea_tabella(ref xmldoc, ref tabella, rows, cols, tabella_savename, tabella_colsw, tabella_align, StampaSetting_tabella_borders, tabella_tag_str, "", arr_stampa);
                          
                            nodo = tabella.ChildNodes[0].ChildNodes[0];
                            ((XmlElement)nodo).SetAttribute("merge", cols.ToString() + "|1");
                            ((XmlElement)nodo).SetAttribute("style", "bold");
                            try
                            {
                                nodo = tabella.ChildNodes[0].ChildNodes[0];
                                ((XmlElement)nodo).SetAttribute("merge", cols.ToString() + "|1");
                                ((XmlElement)nodo).SetAttribute("style", "bold");
                            }
                            catch { }
                        }
                        catch { }

                    }


                    // Empty paragraph as a spacer before the SLE data table.
                    nodo = stampa_xml_addText("", ref node_stampa, "", "p", 0, "", "l", null);

                    // tabella
                    tabella = node_stampa.OwnerDocument.CreateElement("tabella");
                    node_stampa.AppendChild(tabella);

                    tabella_align = "c";
                    ((XmlElement)tabella).SetAttribute("align", tabella_align);
                    ((XmlElement)tabella).SetAttribute("border", StampaSetting_tabella_borders);
                    // larghezze relative e per pagina in pixel colonne (importante per la conversione in pdf)
                    cols = 10;
                    // "40" followed by nine "|40" gives ten widths for ten columns.
                    tabella_colsw = "40"; strXMLValue = "|40";
                    for (int i = 0; i < cols - 1; i++)
                    {
                        tabella_colsw += strXMLValue;
                    }
                    ((XmlElement)tabella).SetAttribute("colsw", tabella_colsw);

                    // Title row, two header rows and one row for each beam that got a deflection
                    // result.
                    rows = 3 + listStampaDef.Count;
                    arr_stampa = new string[rows, cols];
                    row = 0;

                    // The title cell is merged over all ten columns after the table is built.
                    arr_stampa[0, 0] = "Verifiche SLE delle deformazioni";
                    curr_col = 0;
                    row = 1;
                    arr_stampa[row, curr_col++] = "trave";
                    arr_stampa[row, curr_col++] = "piano";
                    arr_stampa[row, curr_col++] = "L";
                    arr_stampa[row, curr_col++] = "Lf";
                    arr_stampa[row, curr_col++] = "w,inst";
                    arr_stampa[row, curr_col++] = "w,net";
                    arr_stampa[row, curr_col++] = "w,lim";
                    arr_stampa[row, curr_col++] = "rwL";
                    arr_stampa[row, curr_col++] = "rwLmax";
                    arr_stampa[row, curr_col++] = "status";

                    curr_col = 0;
                    row = 2;
                    arr_stampa[row, curr_col++] = "num";
                    arr_stampa[row, curr_col++] = "n.";
                    arr_stampa[row, curr_col++] = "[cm]";
                    arr_stampa[row, curr_col++] = "[cm]";
                    arr_stampa[row, curr_col++] = "[mm]";
                    arr_stampa[row, curr_col++] = "[mm]";
                    arr_stampa[row, curr_col++] = "[mm]";
                    arr_stampa[row, curr_col++] = "";
                    arr_stampa[row, curr_col++] = "";
                    arr_stampa[row, curr_col++] = "";

                    // Data rows start at row 3 and copy the ten items of each stored row in order.
                    foreach (string[] elemento in listStampaDef)
                    {
                        row = row + 1;
                        for (curr_col = 0; curr_col < cols; curr_col++)
                        {
                            arr_stampa[row, curr_col] = elemento[curr_col];
                        }
                    }
                    try
                    {
                        stampa_xml_crea_tabella(ref xmldoc, ref tabella, rows, cols, tabella_savename, tabella_colsw, tabella_align, StampaSetting_tabella_borders, tabella_tag_str, "", arr_stampa);

                        nodo = tabella.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)nodo).SetAttribute("merge", cols.ToString() + "|1");
                        ((XmlElement)nodo).SetAttribute("style", "bold");
                        try
                        {
                            nodo = tabella.ChildNodes[0].ChildNodes[0];
                            ((XmlElement)nodo).SetAttribute("merge", cols.ToString() + "|1");
                            ((XmlElement)nodo).SetAttribute("style", "bold");
                        }
                        catch { }
                    }
                    catch { }
                }
            }

            // Printing runs after the save, so print problems do not affect the saved data.
            if (opt_stampa > 0)
            {
                try
                {
                    // Auth 0 blocks printing and offers a login; Auth 3 prints a demo PDF; any
                    // other value prints the full RTF report.
                    if (Auth == 0)
                    {
                        // versione demo
                        strXMLValue = "Funzione di stampa relazione di verifica aste in legno non attiva nella versione demo.\n";
                        strXMLValue += "Attiva la licenza OFF-LINE o effettua il login per attivare la sessione di licenza ON-LINE (SI)";
                        // Yes starts the login; No and Cancel only close the message, and nothing
                        // is printed in any case.
                        DialogResult ret = MessageBox.Show(strXMLValue, "warning versione demo", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        if (ret == DialogResult.Yes)
                        {
                            check_login("");
                        }
                    }
                    else if (Auth == 3)
                    {
                        // This branch prints through the PDF path with the demo option instead of
                        // the RTF report.
                        PDF_CreateDocument_XML(node_stampa, "demoversion");
                    }
                    else
                    {
                        // Large extended reports are split into files of at most about 5000 table
                        // rows. nPag is only the estimated file count used in the warning and the
                        // file names.
                        if (opt_stampa == 3 && listAste.Count > 20)
                        {
                            // scrivo per ogni asta in un file differente
                            int rows_max = 5000;
                            // Row counters for the split print: rows_max is the budget per file,
                            // curr_rows the rows in the current file, nRows_test the rows in the
                            // estimate.
                            int curr_rows = 0;
                            int nPag = 1;
                            int nRows_test = 0;
                            string tempPath = "";

                            // Example: tables of 3000, 2500 and 1000 rows give 3000, then 3000 +
                            // 2500 > 5000 so nPag becomes 2 and counting restarts at 2500, then
                            // 3500, so two files are estimated.
                            foreach (XmlNode nodoLoc in node_stampa.SelectNodes("tabella"))
                            {
                                curr_rows = nodoLoc.SelectNodes("tr").Count;
                                // This pass only counts how many files the tables will need.
                                if (nRows_test + curr_rows > rows_max)
                                {
                                    nPag++;
                                    nRows_test = 0;
                                }
                                nRows_test += curr_rows;
                            }  
                                
                            // tempPath is set only when more than one file is expected; otherwise
                            // the batch nodes get an empty "dir" attribute.
                            if (nPag > 1)
                            {
                                strXMLValue = "I tabulati delle verifiche estese risultano molto pesanti.\n";
                                strXMLValue += "La relazione verrà stampata su " + nPag.ToString() + " file di stampa diversi\n (numerati in progressione).";
                                strXMLValue += "\n\n Il processo richiederà alcuni minuti:\nATTENDERE IL MESSAGGIO DI COMPLETAMENTO STAMPE PER PROSEGUIRE";
                                MessageBox.Show(strXMLValue, "stampa relazioni", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                // An empty or missing save folder falls back to the project
                                // folder.
                                if (DirSaveRelazioni == "" || !Directory.Exists(DirSaveRelazioni))
                                {
                                    DirSaveRelazioni = DirPrj;
                                }
                                tempPath = Path.Combine(DirPrj, "temp_relazioni");
                                if (!Directory.Exists(tempPath)) Directory.CreateDirectory(tempPath);
                                DirectoryInfo info = new DirectoryInfo(tempPath);
                                foreach (FileInfo fileI in info.GetFiles())
                                {
                                    // Earlier split files in the temporary folder are deleted so
                                    // old parts are not mixed with the new ones.
                                    if (fileI.Name.StartsWith("Verifiche_aste_legno_")) File.Delete(fileI.FullName);
                                }
                            }

                            // nFile numbers the files actually printed; it appears with nPag in
                            // each file name, for example "Verifiche_aste_legno_2_3.rtf".
                            int nFile = 0;
                            // Each pass moves children from node_stampa into a fresh
                            // STAMPA_RELAZIONE_X node until the row budget is exceeded, then
                            // prints that node. The loop ends when node_stampa is empty.
                            while (true)
                            {
                                // non c'è nessun tabulato
                                int count = node_stampa.ChildNodes.Count;
                                // The loop ends when every child has been moved out of
                                // STAMPA_RELAZIONE.
                                if (count == 0)
                                {
                                    break;
                                }
                                nFile++;
                                // More than 20 files stops printing, and the remaining content is
                                // not printed.
                                if (nPag > 20 || nFile >20)
                                {
                                    strXMLValue = "Impossibile stampare i tabulati delle verifiche estese:\n il numero di file > 20.\n\nLa stampa verrà interrotta.\n";
                                    strXMLValue += "Si consiglia di stampare solo la sintesi (involuppo) delle verifiche";
                                    MessageBox.Show(strXMLValue, "stampa relazioni", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                }

                                // STAMPA_RELAZIONE_X is replaced for every batch, so it only ever
                                // holds the batch being printed.
                                XmlNode nodo4 = root.SelectSingleNode("STAMPA_RELAZIONE_X");
                                if (nodo4 != null)
                                {
                                    root.RemoveChild(nodo4);
                                }
                                nodo4 = xmldoc.CreateElement("STAMPA_RELAZIONE_X");
                                root.AppendChild(nodo4);
                                ((XmlElement)nodo4).SetAttribute("filename", "Verifiche_aste_legno_" + nFile + "_" + nPag + ".rtf");
                                ((XmlElement)nodo4).SetAttribute("dir", tempPath);
                                curr_rows = 0;
                                // Headings, paragraphs and images are moved with the tables but
                                // add no rows to the count.
                                for (int i = 0; i < count; i++)
                                {
                                    // AppendChild moves the node out of node_stampa, so index 0
                                    // always points to the next unprocessed child.
                                    nodo = node_stampa.ChildNodes[0];
                                    if (nodo != null)
                                    {
                                        nodo4.AppendChild(nodo);
                                        if (nodo.Name == "tabella")
                                        {
                                            int curr = nodo.SelectNodes("tr").Count;
                                            // The table that goes over the budget is still
                                            // included in the current file, and then the batch is
                                            // closed.
                                            if (curr_rows + curr > rows_max)
                                            {
                                                // The row counter is reset and the inner loop stops,
                                                // closing this batch.
                                                curr_rows = 0;
                                                break;
                                            }
                                            curr_rows += curr;
                                        }
                                    }
                                }
                                // Each batch is printed as soon as it is filled.
                                stampa_report_RTF("", nodo4);
                            }                             
                            // The final message reports the number of files printed, which can be
                            // lower than the estimate when printing stops.
                            strXMLValue = "Procedura terminata: \ni tabulati di verifica sono stati stampati su " + nFile.ToString() + " file numerati";
                            MessageBox.Show(strXMLValue, "stampa relazioni", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }
                        else
                        {
                            // Small reports, and any report not using the extended layout with
                            // more than 20 members, print as one file from STAMPA_RELAZIONE.
                            stampa_report_RTF("", node_stampa);
                        }
                    }
                }
                catch (Exception ec)
                {
                    // Any print error ends printing with this message; the data file was already
                    // saved.
                    MessageBox.Show("Impossibile stampare la relazione di calcolo:\n" + ec.Message);
                }
            }
        }
    }
}
