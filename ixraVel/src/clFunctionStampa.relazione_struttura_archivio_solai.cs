/*
 * Builds the floor ("solai") section of an XML print document by appending nodes under xStampa.
 * The section holds two archive tables (loads, then build-up), a load-analysis table per floor and
 * the verification part. The verification part copies SLU tables from each floor beam's stored
 * xStampaVer XML and builds two SLE tables from beam fields and a dati_ver_SLE node. The static
 * method takes two floor lists from List_solai_usati(0) and (1), can stop early after a yes/no
 * dialog, and uses voci to choose the parts it prints. Content is added in document order through
 * stampa_xml_addText and stampa_xml_crea_tabella, and the method returns true unless an exception
 * is caught.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Runtime.InteropServices;	// necessario per <Marshal>

using System.Xml;
using System.CodeDom;






namespace ixraVel {
    internal partial class clFunctionStampa
    {
        // ---------------------------------------------------------------------
        // stampa_xml_relazione_struttura_archivio_solai
        // ---------------------------------------------------------------------
        public static bool stampa_xml_relazione_struttura_archivio_solai(ref clStruttura_platform_frame struttura_platformframe, bool ball, bool blegenda, ref clProgetto Progetto, ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {

            // All of the building runs inside one try, so any exception thrown while filling
            // arrays or reaching child nodes ends up in the catch below, is shown to the user and
            // makes the method return false.
            try
            {
              
                // List_solai_usati is called with 0 and with 1: the first list feeds the archive
                // tables, the second feeds the non-converging check and the whole verification
                // part.
                List<clSolaioLegno> list_solai = struttura_platformframe.List_solai_usati(0);
                List<clSolaioLegno> list_solai_ver = struttura_platformframe.List_solai_usati(1);

                // When ball is set, the archive tables list every floor in SolaiLegno instead of
                // the list returned for 0; list_solai_ver is not affected by ball.
                if (ball) { list_solai = struttura_platformframe.SolaiLegno; }

                // An empty archive list returns true before anything is appended, so the
                // verification part is skipped too even when list_solai_ver has entries.
                if (list_solai.Count == 0) return true;             // stampa solo se ci sono solai...




                XmlNode xtabella;
                XmlDocument xDoc = xStampa.OwnerDocument;

                XmlNode xnodex;
                XmlNode xnc;
                string ctext;
                // i is the column cursor and j the row cursor while filling a string table, k
                // indexes floors or header rows; all three are reused by every table below.
                int i, n, ncols;
                string wcols;
                string[,] tabella;
                int j, k;
                double v, vv;

                // verifica se ci sono solai con verifiche che non convergono ------------------
                int n_solai_non_verificati = 0;
                // Collects one label per unsatisfied floor so they can be listed in the warning
                // dialog.
                List<string> list_dati_solai_n_s_v = new List<string>();

                foreach (clSolaioLegno sl in list_solai_ver)
                {
                    // Only floors that hold a verification XML (trave.xStampaVer) are checked;
                    // null entries are skipped.
                    if (sl != null && sl.trave.xStampaVer != null)
                    {
                        // A general status in the half-open range [0, 1) counts as not satisfied:
                        // 0.85 is counted, while 1.0 or a negative value such as -1 is not.
                        if (sl.status_verifica_gen >= 0 && sl.status_verifica_gen < 1)
                        {
                            n_solai_non_verificati += 1;
                            // Label format is "n. 3 - name"; the description is appended in
                            // parentheses only when, after trimming, it is neither empty nor equal
                            // to the name.
                            ctext = "n. " + sl.numero.ToString() + " - " + sl.nome;
                            if (sl.descrizione.Trim() != sl.nome && sl.descrizione.Trim() != "") ctext += " (" + sl.descrizione + ")";
                            list_dati_solai_n_s_v.Add(ctext);
                        }
                    }
                }

                if (n_solai_non_verificati > 0)
                {

                    // Plural message by default, replaced with the singular wording when exactly
                    // one floor is listed.
                    ctext = "Attenzione! Sono presenti " + n_solai_non_verificati.ToString() + " solai con verifiche non soddisfatte:"; 

                    if (n_solai_non_verificati == 1) ctext = "Attenzione! E' presente 1 solaio con verifiche non soddisfatte:";

                    // The floor labels follow the header one per line, then the hints and the
                    // yes/no question.
                    foreach (string s in list_dati_solai_n_s_v) ctext += "\n" + s;
                    ctext += "\n\nNOTA, se non si vuole tener conto della verifica dei solai presenti nel modello è possibile:\n\n";
                    ctext += "- disattivare la relativa voce di stampa (nei 'parametri di stampa')\n\n";
                    ctext += "- selezionare nell'archivio solai i solai -> verifica -> Opzioni verifica/stampa -> 'nessuna' o ' solo verifica'";
                    ctext += "\n\nVuoi procedere con la stampa delle verifiche dei solai? \n\n (NO = non verranno inclusi nei tabulati di verifica)";
                    


                    // The dialog is modal; answering No returns true from the whole method before
                    // any node is appended, so the archive tables are left out along with the
                    // verifications.
                    var result = MessageBox.Show(ctext, "stampa verifica solai", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.No)
                    {
                        return true;
                    }
                }




                // Default section title, replaced with the verification title when voci names the
                // verification item.
                string ctab_un = "ARCHIVIO SOLAI E CARICHI";

                // Contains("ver_solai") also matches "|iver_solai|", so with voci
                // "|i_archivio_solai|iver_solai|" this branch runs, the archive tables are not
                // printed and voci is reduced to "|ver_solai|" for the verification test further
                // down.
                if (voci.Contains("ver_solai"))
                {
                    ctab_un = "VERIFICHE SOLAI";
                    voci = "|ver_solai|";
                }
                else
                {

                    // The archive part is printed when voci contains "|i_archivio_solai|", equals
                    // "all" or is empty; any other value, e.g. "|altro|", returns true with
                    // nothing appended.
                    if (!voci.Contains("|i_archivio_solai|") && !voci.Contains("|ver_solai|") && voci != "all" && voci != "") return true;

                    else
                    {

                        // titolo
                        xnc = stampa_xml_addText(ctab_un, ref xStampa, "", "H1", 0, "", "l", border);
                        ((XmlElement)xnc).SetAttribute("insertafter", "");
                        //CRLF 

                        stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);

                        // Empty paragraph in the styleH1 style, used as spacing between the title
                        // and the first table.
                        xnodex = stampa_xml_addText("", ref xStampa, "", "p", 0, styleH1, "l", border);

                        // tabella -> cerca il nodo "tabella" con nome 'tabella_archivio_solai_1', se non c'e' la crea
                        xtabella = (XmlElement)xStampa.SelectSingleNode("tabella[@nome='tabella_archivio_solai_1']");

                        // A table already under xStampa with this nome is reused and its
                        // attributes overwritten; otherwise a new tabella element is appended at
                        // the end of xStampa.
                        if (xtabella == null)
                        {
                            xtabella = xDoc.CreateElement("tabella");
                            xStampa.AppendChild(xtabella);
                        }
                        ((XmlElement)xtabella).SetAttribute("align", align);		// left, center, right per le colonne di testo
                        ((XmlElement)xtabella).SetAttribute("border", border);		// generale
                        // Seven columns; the pipe-separated width string has one entry per column
                        // in the same left-to-right order as the cells filled below.
                        ncols = 7;
                        wcols = "35|100|50|50|50|150|50";

                        ((XmlElement)xtabella).SetAttribute("colsw", wcols);	// larghezza colonne stringa tipo 15|15|15|...separatore |

                        // Row count is caption + header + units + one row per floor, e.g. 4 floors
                        // give 7 rows (indexes 0 to 6).
                        n = (3 + list_solai.Count);             // num righe includendo tutti: capt-row-rowtitle-gruppo



                        // ------------------------------------------------------------------------
                        // dichiarazione tabella  
                        // ------------------------------------------------------------------------

                        tabella = new string[n, ncols];

                        // Row 0 holds only the caption in column 0; the other cells stay null and
                        // the caption is merged across all columns after the table is created.
                        j = 0;
                        tabella[0, 0] = "ARCHIVIO SOLAI E CARICHI"; // caption

                        // riga titolo
                        i = 0; ++j;
                        // Each assignment advances i, so the order of these lines fixes the column
                        // order and must stay in step with wcols.
                        tabella[j, i++] = "num.";
                        tabella[j, i++] = "descrizione";

                        tabella[j, i++] = "p.prop.";
                        tabella[j, i++] = "perm.";
                        tabella[j, i++] = "c. var.";
                        tabella[j, i++] = "cat. var";
                                             
                        tabella[j, i++] = "neve";

                        // riga vuota/titolo                   		
                        ctext = "";
                        i = 0; ++j;
                        // Second header row carrying the units under the numeric columns.
                        tabella[j, i++] = "";
                        tabella[j, i++] = "";
                        tabella[j, i++] = "[kN/mq]";
                        tabella[j, i++] = "[kN/mq]";
                        tabella[j, i++] = "[kN/mq]";
                        tabella[j, i++] = "";
                        tabella[j, i++] = "[kN/mq]";
                        



                        // elenco solai usati nelle strutture
                        for (k = 0; k < list_solai.Count; k++)
                        {
                            // Each floor takes one row even when the entry is null; in that case
                            // the row keeps its null cells and prints blank.
                            ctext = "";
                            i = 0; ++j;

                            clSolaioLegno sl = list_solai[k];

                            if (sl != null)
                            {
                                tabella[j, i++] = sl.numero.ToString();
                                tabella[j, i++] = sl.descrizione;
                                               
                                // A value of -1 from the stored self weight means "not set" and
                                // falls back to the computed one; Math.Round uses
                                // round-half-to-even by default and ToString follows the current
                                // culture.
                                v = sl.peso_proprio_KNmq(); if (v == -1) v = sl.peso_propio_calcolato_2();
                                tabella[j, i++] = Math.Round(v, 2).ToString();
                                                                                                
                                // Same -1 fallback for the permanent load.
                                v = sl.permanente_kNmq(); if (v == -1) v = sl.permanente_calcolato_kNmq_2();
                                tabella[j, i++] = Math.Round(v, 2).ToString();

                                // Variable load shown as stored on the floor's load object,
                                // rounded to two decimals.
                                tabella[j, i++] = Math.Round(sl.carico.carico_var, 2).ToString();

                                // The category code is used both as an index into the text arrays
                                // and to detect the special roof-with-snow case.
                                vv = sl.carico.cat_var;
                                // Category text is built as a prefix from ArrCat1, a " - "
                                // separator, then a description.
                                ctext = struttura_platformframe.SolaiLegno[k].carico.ArrCat1[sl.carico.cat_var] + " - ";
                                // For category 7 the description comes from the project's snow
                                // altitude: 1000 m or below gives the "<1000" text, and e.g. 1200
                                // gives the ">1000" text.
                                if (vv == 7)
                                {
                                    if (Progetto.ParametriCalcolo.neve_z_slm <= 1000) ctext += "coperture+neve<1000 mslm";
                                    else ctext += "coperture  +neve>1000 mslm";
                                }
                                else ctext += sl.carico.ArrCat1str[sl.carico.cat_var];

                                // Category cell, written after the altitude choice so it holds the
                                // full prefix and description.
                                tabella[j, i++] = ctext;


                                // Snow load rounded to two decimals in the last column.
                                tabella[j, i++] = Math.Round(sl.carico.carico_neve, 2).ToString();
                            }
                        }


                        // crea tabella generica: n,nc indica dalla riga/col 0 di n righe (n,nc=0=intera tabella)
                        // in fase di crea vengono calcolati i merge su tutti gli elementi della tabella          
                        stampa_xml_crea_tabella(ref xDoc, ref xtabella, n, tabella.GetLength(1), "tabella_archivio_solai_1", wcols, "c", border, "archivio solai", "", tabella);

                        // formattazioni 

                        // riga 0 : caption
                        xnodex = xtabella.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)xnodex).SetAttribute("merge", ncols.ToString() + "|1");
                        ((XmlElement)xnodex).SetAttribute("style", "bold");


                        // riga 1 - Titolo
                        for (i = 0; i < ncols; i++)
                        {
                            // Header row 1 is made bold; this and the caption merge above rely on
                            // the created table having one child per row, each with one child per
                            // column.
                            xnodex = xtabella.ChildNodes[1].ChildNodes[i];
                            ((XmlElement)xnodex).SetAttribute("style", "bold");
                        }
                        

                        // "CRLF"
                        xnc = stampa_xml_addText("", ref xStampa, "", "p", 0, styleH1, "l", border);


                        // ------------------------------------------------------------------------
                        // dichiarazione tabella  n.2
                        // ------------------------------------------------------------------------

                        // tabella -> cerca il nodo "tabella" con nome 'tabella_archivio_solai_2', se non c'e' la crea
                        xtabella = (XmlElement)xStampa.SelectSingleNode("tabella[@nome='tabella_archivio_solai_2']");

                        // Same find-or-append rule for the second archive table, with its own
                        // nome.
                        if (xtabella == null)
                        {
                            xtabella = xDoc.CreateElement("tabella");
                            xStampa.AppendChild(xtabella);
                        }
                        ((XmlElement)xtabella).SetAttribute("align", align);		// left, center, right per le colonne di testo
                        ((XmlElement)xtabella).SetAttribute("border", border);		// generale
                        // Five columns: number, description, type, build-up text and total
                        // thickness.
                        ncols = 5;
                        wcols = "35|100|120|180|50";

                        ((XmlElement)xtabella).SetAttribute("colsw", wcols);	// larghezza colonne stringa tipo 15|15|15|...separatore |

                        // Same row layout as the first table: caption, header, units, one row per
                        // floor.
                        n = (3 + list_solai.Count);             // num righe includendo tutti: capt-row-rowtitle-gruppo



                        // ------------------------------------------------------------------------
                        // dichiarazione tabella  
                        // ------------------------------------------------------------------------

                        tabella = new string[n, ncols];

                        j = 0;
                        // Caption of the build-up table; merged across all columns after creation
                        // like the first one.
                        tabella[0, 0] = "CARATTERISTICHE SOLAI"; // caption

                        // riga titolo
                        i = 0; ++j;
                        tabella[j, i++] = "num.";
                        tabella[j, i++] = "descrizione";

                        // Header row; the "caratteristiche" cell pairs with "costruttive" in the
                        // units row and the two are merged afterwards.
                        tabella[j, i++] = "tipologia"; // (vari laterizi, legno, ...)";
                        tabella[j, i++] = "caratteristiche";
                        tabella[j, i++] = "spes.tot";
                                                					

                        // riga vuota/titolo                   		
                        ctext = "";
                        i = 0; ++j;
                        tabella[j, i++] = "";
                        tabella[j, i++] = "";
                        tabella[j, i++] = "";
                        // Second half of the two-row header for the characteristics column.
                        tabella[j, i++] = "costruttive";
                        tabella[j, i++] = "[cm]";
                        





                        

                        // elenco solai usati nelle strutture
                        for (k = 0; k < list_solai.Count; k++)
                        {
                            // One row per floor in the same order as the first table, so floor
                            // rows line up between the two.
                            ctext = "";
                            i = 0; ++j;

                            clSolaioLegno sl = list_solai[k];

                            if (sl != null)
                            {
                                tabella[j, i++] = sl.numero.ToString();
                                tabella[j, i++] = sl.descrizione;
                                                                

                                ctext = "";
                                // Type codes 0, 1 and 2 map to fixed labels; any other code leaves
                                // the cell empty.
                                if (sl.tipo == 0) ctext = "travetti + pannello/tavol.";
                                if (sl.tipo == 1) ctext = "XLam";
                                if (sl.tipo == 2) ctext = "altro";


                                tabella[j, i++] = ctext;


                                ctext = "";
                                if (sl.tipo == 0)
                                {
                                    // For type 0 the text lists the beam section b x h with its
                                    // timber class and the board thickness and density on separate
                                    // lines joined by "\n".
                                    ctext = "- trav. : " + sl.trave.b.ToString() + "x" + sl.trave.h.ToString() + " " + sl.trave.legno.classe + "\n";
                                    ctext += "- pann/tav. : s=" + sl.tavolato_h.ToString() + " mm \n gamma = " + sl.tavolato_rok.ToString() + " kg/m3";
                                }
                                if (sl.tipo == 1)
                                {
                                    // For type 1 the text gives the XLam panel thickness and
                                    // density instead.
                                    ctext = "- spess.pannello : " + sl.xlam_s.ToString() + " mm\n";
                                    ctext += "- rok  = " + sl.xlam_rok.ToString() + " kg/m3";
                                }

                                // The self weight without layers ends every description; for types
                                // other than 0 and 1 the text starts with this line and its
                                // leading newline.
                                ctext += "\n- peso : " + Math.Round(sl.peso_propio_calcolato_no_strati(), 2).ToString() + " kN/m2";

                                tabella[j, i++] = ctext;

                                // s_tot() is divided by 10 to match the [cm] header.
                                tabella[j, i++] = (sl.s_tot() / 10).ToString();
                                
                            }
                        }


                        // crea tabella generica: n,nc indica dalla riga/col 0 di n righe (n,nc=0=intera tabella)
                        // in fase di crea vengono calcolati i merge su tutti gli elementi della tabella          
                        stampa_xml_crea_tabella(ref xDoc, ref xtabella, n, tabella.GetLength(1), "tabella_archivio_solai_2", wcols, "c", border, "archivio solai", "", tabella);

                        // formattazioni 

                        // riga 0 : caption
                        xnodex = xtabella.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)xnodex).SetAttribute("merge", ncols.ToString() + "|1");
                        ((XmlElement)xnodex).SetAttribute("style", "bold");


                        // riga 1 - Titolo
                        for (i = 0; i < ncols; i++)
                        {
                            xnodex = xtabella.ChildNodes[1].ChildNodes[i];
                            ((XmlElement)xnodex).SetAttribute("style", "bold");
                        }

                        // Column 3 of the header gets merge "1|2", following the cols|rows pattern
                        // of the caption merge, so "caratteristiche" spans rows 1 and 2.
                        xnodex = xtabella.ChildNodes[1].ChildNodes[3];
                        ((XmlElement)xnodex).SetAttribute("merge", "1|2");
                        ((XmlElement)xnodex).SetAttribute("style", "bold");



                        // allinea a sx la colonna delle caratteristiche
                        for (i = 3; i < n; i++)
                        {
                            // Data rows start at 3; the multi-line build-up text in column 3 is
                            // left-aligned while the table default set at creation is centred.
                            xnodex = xtabella.ChildNodes[i].ChildNodes[3];
                            ((XmlElement)xnodex).SetAttribute("align", "l");
                        }








                        // -------------------------------------------------------------------------------
                        // stampa dati analisi dei carichi dei solai
                        // -------------------------------------------------------------------------------
                        List<clSolaioLegno> ls = struttura_platformframe.List_solai_usati_con_analisi_carichi(0);

                        // Load-analysis tables are produced only when
                        // List_solai_usati_con_analisi_carichi(0) returns at least one floor;
                        // otherwise the intro text and the footnote are skipped too.
                        if (ls.Count > 0)
                        {
                            // Intro paragraph printed once before all per-floor analysis tables.
                            ctext = "\nSi riporta di seguito l'analisi dei carichi dei solai (se presente).\n";
                            xnodex = stampa_xml_addText(ctext, ref xStampa, "", "", 0, "", "l", border);

                            foreach (clSolaioLegno s1 in ls)
                            {
                                if (s1 != null)
                                {
                                    // Per-floor totals: the self-weight total starts from the main
                                    // structure and both then add the matching layer weights.
                                    double v_ptot_proprio = 0;
                                    double v_ptot_perman = 0;



                                    // ---------------------
                                    // crea tabella
                                    // ---------------------

                                    string tag = "tabella_archivio_solai_AC_" + s1.numero.ToString();

                                    // The table name depends only on the floor number, so floors
                                    // with equal numero resolve to the same existing table.
                                    xtabella = (XmlElement)xStampa.SelectSingleNode("tabella[@nome='" + tag + "']");

                                    if (xtabella == null)
                                    {
                                        xtabella = xDoc.CreateElement("tabella");
                                        xStampa.AppendChild(xtabella);
                                    }
                                    ((XmlElement)xtabella).SetAttribute("align", align);		// left, center, right per le colonne di testo
                                    ((XmlElement)xtabella).SetAttribute("border", border);		// generale
                                    // Nine columns: seven for the layer data and two for the
                                    // totals shown in row 3.
                                    ncols = 9;
                                    wcols = "40|100|50|40|40|50|80|80";

                                    ((XmlElement)xtabella).SetAttribute("colsw", wcols);	// larghezza colonne stringa tipo 15|15|15|...separatore |

                                    // Rows are caption, two header rows, the main-structure row
                                    // and one per layer, e.g. 2 layers give 3 + 2 + 1 = 6 rows.
                                    n = (3 + s1.List_strati.Count + 1);             // num righe includendo tutti: capt-row-rowtitle-gruppo



                                    // ------------------------------------------------------------------------
                                    // dichiarazione tabella  
                                    // ------------------------------------------------------------------------

                                    tabella = new string[n, ncols];

                                    j = 0;
                                    // Caption names the floor by number and description; it is
                                    // merged across the full width after creation.
                                    tabella[0, 0] = "Analisi dei carichi solaio " + s1.numero.ToString() + " - " + s1.descrizione;




                                    // riga titolo
                                    i = 0; ++j;
                                    tabella[j, i++] = "strato";
                                    tabella[j, i++] = "descrizione";
                                    tabella[j, i++] = "tipo";
                                    tabella[j, i++] = "spess.";
                                    tabella[j, i++] = "p.spec.";
                                    tabella[j, i++] = "p.mq";
                                    tabella[j, i++] = "peso tot";

                                    // The asterisked totals columns are explained by the footnote
                                    // printed after all analysis tables.
                                    tabella[j, i++] = "TOT peso p.*";
                                    tabella[j, i++] = "TOT perm.*";


                                    // riga vuota/titolo                   		
                                    ctext = "";
                                    i = 0; ++j;
                                    // Units row; column 0 carries "num." under "strato".
                                    tabella[j, i++] = "num.";
                                    tabella[j, i++] = "";
                                    tabella[j, i++] = "carico";
                                    tabella[j, i++] = "[cm]";
                                    tabella[j, i++] = "[kg/m3]";
                                    tabella[j, i++] = "[kg/m2]";
                                    tabella[j, i++] = "[kN/m2]";
                                    tabella[j, i++] = "[kN/m2]";
                                    tabella[j, i++] = "[kN/m2]";




                                    // riga struttura principale
                                    ctext = "";
                                    // Row 3 describes the main structure; its last two cells are
                                    // left for the totals, filled once every layer has been
                                    // summed.
                                    i = 0; ++j;
                                    tabella[j, i++] = "";
                                    tabella[j, i++] = "struttura princ.";
                                    tabella[j, i++] = "";
                                    tabella[j, i++] = "";
                                    tabella[j, i++] = "";
                                    tabella[j, i++] = "";
                                    // The structural self weight seeds the self-weight total
                                    // before any layer is added.
                                    v_ptot_proprio = s1.peso_propio_calcolato_no_strati();
                                    ctext = "" + Math.Round(s1.peso_propio_calcolato_no_strati(), 2).ToString();
                                    tabella[j, i++] = ctext;
                                                                        
                                    // Layers fill rows 4 onwards in list order, one row per layer.
                                    foreach (clStratoSolaio st in s1.List_strati)
                                    {
                                        ctext = "";
                                        i = 0; ++j;
                                        tabella[j, i++] = st.numero.ToString();
                                        tabella[j, i++] = st.descrizione;

                                        ctext = "";
                                        // Layer type 0 counts as self weight and type 1 as
                                        // permanent; any other type shows an empty type cell and
                                        // is added to neither total.
                                        if (st.tipo == 0) ctext = "peso pr.";
                                        if (st.tipo == 1) ctext = "perman.";
                                        
                                        tabella[j, i++] = ctext;
                                        // Thickness is divided by 10 to match the [cm] header.
                                        ctext = (st.spessore / 10).ToString();
                                        tabella[j, i++] = ctext;

                                        // Exactly one of the two weight columns is filled: with
                                        // peso_mq 50 the specific weight is blank and "50" appears
                                        // per m2; with peso_mq 0 the specific weight shows and the
                                        // per-m2 cell is blank.
                                        ctext = st.peso_sp.ToString();
                                        if (st.peso_mq > 0.0) ctext = "";
                                        tabella[j, i++] = ctext;

                                        ctext = st.peso_mq.ToString();
                                        if (st.peso_mq <= 0.0) ctext = "";
                                        tabella[j, i++] = ctext;

                                        // The rounded value is both printed and summed, so the
                                        // totals equal the sum of the displayed figures, e.g. 0.13
                                        // + 0.12 = 0.25.
                                        v = Math.Round(st.peso_tot_kN_m2(), 2);
                                        ctext = v.ToString();
                                        tabella[j, i++] = ctext;



                                        if (st.tipo == 0) v_ptot_proprio += v;
                                        if (st.tipo == 1) v_ptot_perman += v;
                                    }


                                    // Totals go into row 3, the main-structure row, in the last
                                    // two columns, not on a separate totals row.
                                    ctext = Math.Round(v_ptot_proprio, 2).ToString();
                                    tabella[3, ncols - 2] = ctext;


                                    ctext = Math.Round(v_ptot_perman, 2).ToString();
                                    tabella[3, ncols - 1] = ctext;



                                    // crea tabella generica: n,nc indica dalla riga/col 0 di n righe (n,nc=0=intera tabella)
                                    // in fase di crea vengono calcolati i merge su tutti gli elementi della tabella          
                                    stampa_xml_crea_tabella(ref xDoc, ref xtabella, n, tabella.GetLength(1), tag, wcols, "l", border, "archivio solai", "", tabella);


                                    // formattazioni 

                                    // riga 0 : caption
                                    xnodex = xtabella.ChildNodes[0].ChildNodes[0];
                                    ((XmlElement)xnodex).SetAttribute("merge", ncols.ToString() + "|1");
                                    ((XmlElement)xnodex).SetAttribute("style", "bold");

                                    // righe 1-2 nomi colonne : grassetto + centrato 
                                    for (i = 0; i < ncols; i++)
                                    {
                                        // Header rows 1 and 2 are made bold and centred in every
                                        // column.
                                        for (k = 1; k < 3; k++)
                                        {
                                            xnodex = xtabella.ChildNodes[k].ChildNodes[i];
                                            ((XmlElement)xnodex).SetAttribute("style", "bold");
                                            ((XmlElement)xnodex).SetAttribute("align", "c");
                                        }                                        
                                    }




                                    // riga 3, ultime due colonne: totali
                                    xnodex = xtabella.ChildNodes[3].ChildNodes[ncols - 2];
                                    ((XmlElement)xnodex).SetAttribute("merge", "1|" + ncols.ToString());
                                    ((XmlElement)xnodex).SetAttribute("style", "bold");
                                    ((XmlElement)xnodex).SetAttribute("align", "c");


                                    // The permanent-load total gets the same merge and formatting
                                    // as the self-weight total in the cell before it.
                                    xnodex = xtabella.ChildNodes[3].ChildNodes[ncols - 1];
                                    ((XmlElement)xnodex).SetAttribute("merge", "1|" + ncols.ToString());
                                    ((XmlElement)xnodex).SetAttribute("style", "bold");
                                    ((XmlElement)xnodex).SetAttribute("align", "c");

                                    // "CRLF"
                                    xnc = stampa_xml_addText("", ref xStampa, "", "p", 0, styleH1, "l", border);
                                }
                            }


                            // Footnote for the asterisked columns: the analysis totals are shown
                            // for reference, and the values used in the verification are those in
                            // the floor load table.
                            ctext = "(*) I valori indicati sono quelli derivanti dall'analisi dei carichi, i valori assunti nella verifica sono quelli ";
                            ctext += "riportati nella tabella dei carichi solaio.\n";
                            xnodex = stampa_xml_addText(ctext, ref xStampa, "", "", 0, "", "l", border);
                        }                        
                    }
                }
                        










                // -------------------------------------------------------------------------------
                // stampa verifiche SLU dei solai legno
                // -------------------------------------------------------------------------------

                if (voci.Contains("|ver_solai|") || voci.Contains("|iver_solai|") || voci == "all")
                {
                    // The verification part runs when voci contains "|ver_solai|" or
                    // "|iver_solai|", or equals "all", and list_solai_ver is not empty; an empty
                    // voci prints the archive but not this part.
                    if (list_solai_ver.Count > 0)
                    {
                        // "CRLF" titolo
                        xnodex = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);


                        // Section heading and intro sentence for the verification results.
                        ctext = "VERIFICA SOLAI";
                        xnodex = stampa_xml_addText(ctext, ref xStampa, "", "H1", 0, styleH1, "l", border);
                        ctext = "Si riportano di seguito i risultati delle verifiche SLU e SLE dei solai.";
                        xnodex = stampa_xml_addText(ctext, ref xStampa, "", "", 0, "", "l", border);




                        // -------------------------------------------------------------------------------
                        // stampa tabella combinazioni di carico
                        // -------------------------------------------------------------------------------
                        XmlNode xtabnd = null;
                        // The load-combination table is taken from the first verified floor only;
                        // if that entry is null or has no XML, no combination table is printed,
                        // even if later floors have one.
                        if (list_solai_ver[0] != null && list_solai_ver[0].trave.xStampaVer != null)
                            xtabnd = list_solai_ver[0].trave.xStampaVer.SelectSingleNode("tabella[@tag='comb_carichi']");

                        if (xtabnd != null)
                        {
                            xnodex = stampa_xml_addText("", ref xStampa, "", "p", 0, "", "l", border);

                            // A new tabella element is always appended here and then filled from
                            // the stored node, without the lookup by nome used for the generated
                            // tables.
                            xtabella = xDoc.CreateElement("tabella");
                            xStampa.AppendChild(xtabella);

                            clFunctionsGen.xml_copia_dati_nodo(xtabella, xtabnd, true, true, true);

                        }







                        // For each verified floor that holds a verification XML, its tab_ver table
                        // is copied into a new tabella element.
                        foreach (clSolaioLegno sl in list_solai_ver)
                        {
                            if (sl != null && sl.trave.xStampaVer != null)
                            {
                                XmlNode xndati = sl.trave.xStampaVer.SelectSingleNode("tabella[@tag='tab_ver']");

                                if (xndati != null)
                                {
                                    xnodex = stampa_xml_addText("", ref xStampa, "", "p", 0, "", "l", border);

                                    xtabella = xDoc.CreateElement("tabella");
                                    xStampa.AppendChild(xtabella);

                                    clFunctionsGen.xml_copia_dati_nodo(xtabella, xndati, true, true, true);


                                    // The first cell of the copied table's first row gets " trave
                                    // : " replaced by " solaio n. 5 : " (for floor 5); text
                                    // without that substring stays unchanged.
                                    ctext = xtabella.ChildNodes[0].ChildNodes[0].InnerText;
                                    ctext = ctext.Replace(" trave : ", " solaio n. " + sl.numero.ToString() + " : ");
                                    xtabella.ChildNodes[0].ChildNodes[0].InnerText = ctext;

                                }
                            }
                        }








                        // SLE verifiche

                        ctext = " Verifica SLE delle deformazioni:";
                        // Uses the clFunctionsGen overload of stampa_xml_addText, with font size
                        // 11 and bold style, for the SLE sub-heading.
                        clFunctionsGen.stampa_xml_addText(ctext, ref xStampa, "", "H1", 11, "bold", "l", "", "");

                        // Explanatory text with the EC5 final-deflection formula and the meaning
                        // of the symbols used in the two SLE tables.
                        ctext = "La deformazione (freccia) è calcolata in accordo al EC5 come somma dei contributi delle deformazioni istantanee nelle condizioni rare ";
                        ctext += "e delle deformazioni a lungo termine:\n\n u,fin = ui,p*(1+kdef) + ui,var * (1 + psi,0,2,var * kdef) + ui,neve * (1 + psi,0,2,neve * kdef)\n";
                        ctext += "\ndove:\n  - ui = deformazione istantanea per tipo di carico\n";
                        ctext += "  - rdef,lim = rapporto limite freccia / luce solaio\n";
                        ctext += "  - rdef,c = rapporto freccia calcolata / luce solaio/\n";
                        ctext += "  - f,lim = deformazione(freccia) limite \n";
                        ctext += "  - f,fin = deformazione(freccia) finale di calcolo \n";
                        ctext += "  - status verifica f,fin <= f,lim (e frc >= rf)\n ";
                        clFunctionsGen.stampa_xml_addText(ctext, ref xStampa, "", "p", 11, "", "l", "", "");


                        // "CRLF"
                        xnc = stampa_xml_addText("", ref xStampa, "", "p", 0, styleH1, "l", border);

                        // tabella -> cerca il nodo "tabella" con nome 'tabella_archivio_solai_ver_SLE_1', se non c'e' la crea
                        xtabella = (XmlElement)xStampa.SelectSingleNode("tabella[@nome='tabella_archivio_solai_ver_SLE_1']");

                        // Find-or-append rule again, for the first SLE table.
                        if (xtabella == null)
                        {
                            xtabella = xDoc.CreateElement("tabella");
                            xStampa.AppendChild(xtabella);
                        }
                        ((XmlElement)xtabella).SetAttribute("align", align);		// left, center, right per le colonne di testo
                        ((XmlElement)xtabella).SetAttribute("border", border);		// generale
                        // Widths are "50|" plus nine "40|" (i from 1 to 9) plus "50", giving 11
                        // widths for 11 columns.
                        ncols = 11;
                        wcols = "50|";

                        for (i = 1; i < ncols - 1; i++)
                        {
                            wcols = wcols + "40|";
                        }
                        wcols += "50";
                        ((XmlElement)xtabella).SetAttribute("colsw", wcols);	// larghezza colonne stringa tipo 15|15|15|...separatore |

                        // One row per verified floor after caption, header and units rows, in
                        // list_solai_ver order.
                        n = (3 + list_solai_ver.Count);             // num righe includendo tutti: capt-row-rowtitle-gruppo



                        // ------------------------------------------------------------------------
                        // dichiarazione tabella  
                        // ------------------------------------------------------------------------

                        tabella = new string[n, ncols];

                        j = 0;
                        // Caption of the first SLE table, merged across all columns after
                        // creation.
                        tabella[0, 0] = "Verifiche SLE solai - 1 / 2 (carichi e deformazioni)"; // caption

                        // riga titolo
                        i = 0; ++j;
                        // Header: for each load type a load column q followed by its instantaneous
                        // deflection ui, then the final deflection.
                        tabella[j, i++] = "solaio";
                        tabella[j, i++] = "kdef";

                        tabella[j, i++] = "q,pp";                    
                        tabella[j, i++] = "ui,pp";
                        tabella[j, i++] = "q,perm";
                        tabella[j, i++] = "ui,perm";
                        tabella[j, i++] = "q,var";                    
                        tabella[j, i++] = "ui,var";
                        tabella[j, i++] = "q,neve";                      
                        tabella[j, i++] = "ui,neve";
                        tabella[j, i++] = "u,fin";
                        

                        // riga vuota/titolo                   		
                        i = 0; ++j;
                        // Units row: loads in N/m, deflections in mm.
                        tabella[j, i++] = "num.";
                        tabella[j, i++] = "";
                        tabella[j, i++] = "[N/m]";
                        tabella[j, i++] = "[mm]";
                        tabella[j, i++] = "[N/m]";
                        tabella[j, i++] = "[mm]";
                        tabella[j, i++] = "[N/m]";
                        tabella[j, i++] = "[mm]";
                        tabella[j, i++] = "[N/m]";
                        tabella[j, i++] = "[mm]";
                        tabella[j, i++] = "[mm]";
                        




                        // -----------------
                        // elenco solai  
                        // -----------------
                        for (k = 0; k < list_solai_ver.Count; k++)
                        {
                            // Each floor takes a row; floors that fail the conditions below leave
                            // their row null and print blank.
                            ctext = "";
                            i = 0; ++j;

                            clSolaioLegno s = list_solai_ver[k];


                            // A row is filled only when the beam and its verification XML exist
                            // and the SLE safety factor is not negative.
                            if (s != null && s.trave != null && s.trave.xStampaVer != null && s.trave.coeff_sicurezza_SLE >= 0)

                            {

                                

                                // dati verifica SLE da xnode
                                XmlNode xnodeverSLE = s.trave.xStampaVer.SelectSingleNode("dati_ver_SLE");


                                // The SLE values are read from the dati_ver_SLE child node;
                                // without it the row stays blank.
                                if (xnodeverSLE != null)
                                {
                                    // solaio
                                    tabella[j, i++] = s.numero.ToString();


                                    // kdef
                                    ctext = "-";
                                    // Each attribute is copied as stored text, with no rounding or
                                    // unit change; a missing attribute shows "-".
                                    if (xnodeverSLE.Attributes.GetNamedItem("kdef") != null) ctext = xnodeverSLE.Attributes.GetNamedItem("kdef").Value;
                                    tabella[j, i++] = ctext;



                                    // dati peso proprio
                                    ctext = "-";
                                    // Self-weight load and its deflection, with the same "-"
                                    // default.
                                    if (xnodeverSLE.Attributes.GetNamedItem("q_pp") != null) ctext = xnodeverSLE.Attributes.GetNamedItem("q_pp").Value;
                                    tabella[j, i++] = ctext;

                                    ctext = "-";
                                    if (xnodeverSLE.Attributes.GetNamedItem("uist_pp") != null) ctext = xnodeverSLE.Attributes.GetNamedItem("uist_pp").Value;
                                    tabella[j, i++] = ctext;


                                    // dati carico permanente
                                    ctext = "-";
                                    // Permanent-load pair, read the same way.
                                    if (xnodeverSLE.Attributes.GetNamedItem("q_perm") != null) ctext = xnodeverSLE.Attributes.GetNamedItem("q_perm").Value;
                                    tabella[j, i++] = ctext;


                                    ctext = "-";
                                    if (xnodeverSLE.Attributes.GetNamedItem("uist_perm") != null) ctext = xnodeverSLE.Attributes.GetNamedItem("uist_perm").Value;
                                    tabella[j, i++] = ctext;



                                    // dati carico variabile
                                    ctext = "-";
                                    // Variable-load pair, read the same way.
                                    if (xnodeverSLE.Attributes.GetNamedItem("q_var") != null) ctext = xnodeverSLE.Attributes.GetNamedItem("q_var").Value;
                                    tabella[j, i++] = ctext;


                                    ctext = "-";
                                    if (xnodeverSLE.Attributes.GetNamedItem("uist_var") != null) ctext = xnodeverSLE.Attributes.GetNamedItem("uist_var").Value;
                                    tabella[j, i++] = ctext;



                                    // dati carico neve
                                    ctext = "-";
                                    // Snow-load pair, read the same way.
                                    if (xnodeverSLE.Attributes.GetNamedItem("q_neve") != null) ctext = xnodeverSLE.Attributes.GetNamedItem("q_neve").Value;
                                    tabella[j, i++] = ctext;


                                    ctext = "-";
                                    if (xnodeverSLE.Attributes.GetNamedItem("uist_neve") != null) ctext = xnodeverSLE.Attributes.GetNamedItem("uist_neve").Value;
                                    tabella[j, i++] = ctext;




                                    // freccia fin
                                    ctext = Math.Round(s.trave.freccia_net, 1).ToString();
                                    // The final deflection comes from the beam's freccia_net
                                    // field, rounded to one decimal, not from the XML attributes.
                                    tabella[j, i++] = ctext;
                                }
                            }
                        }


                        // crea tabella generica: n,nc indica dalla riga/col 0 di n righe (n,nc=0=intera tabella)
                        // in fase di crea vengono calcolati i merge su tutti gli elementi della tabella          
                        stampa_xml_crea_tabella(ref xDoc, ref xtabella, n, tabella.GetLength(1), "tabella_archivio_solai_ver_SLE_1", wcols, "c", border, "archivio solai", "", tabella);

                        
                        // riga 0 : caption
                        xnodex = xtabella.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)xnodex).SetAttribute("merge", ncols.ToString() + "|1");
                        ((XmlElement)xnodex).SetAttribute("style", "bold");

                        
                                                                      




                        // CRLF
                        xnc = clFunctionsGen.stampa_xml_addText("", ref xStampa, "", "p", 11, "", "l", "", "");


                        






                        // ------------------------------------------------------------------------
                        // dichiarazione tabella 2/2
                        // "CRLF"
                        xnc = stampa_xml_addText("", ref xStampa, "", "p", 0, styleH1, "l", border);



                        
                        // tabella -> cerca il nodo "tabella" con nome 'tabella_archivio_solai_ver_SLE_2', se non c'e' la crea
                        xtabella = (XmlElement)xStampa.SelectSingleNode("tabella[@nome='tabella_archivio_solai_ver_SLE_2']");

                        // Find-or-append rule for the second SLE table.
                        if (xtabella == null)
                        {
                            xtabella = xDoc.CreateElement("tabella");
                            xStampa.AppendChild(xtabella);
                        }
                        ((XmlElement)xtabella).SetAttribute("align", align);		// left, center, right per le colonne di testo
                        ((XmlElement)xtabella).SetAttribute("border", border);		// generale
                        // Nine columns; widths are 50, seven times 40, then 50.
                        ncols = 9;
                        wcols = "50|";

                        for (i = 1; i < ncols-1; i++)
                        {
                            wcols = wcols + "40|";                        
                        }
                        wcols += "50";
                        ((XmlElement)xtabella).SetAttribute("colsw", wcols);	// larghezza colonne stringa tipo 15|15|15|...separatore |

                        // Same row layout as the first SLE table, so the two tables list floors in
                        // the same rows.
                        n = (3 + list_solai_ver.Count);             // num righe includendo tutti: capt-row-rowtitle-gruppo



                        // ------------------------------------------------------------------------
                        // dichiarazione tabella  
                        // ------------------------------------------------------------------------

                        tabella = new string[n, ncols];

                        j = 0;
                        // Caption of the second SLE table, merged across all columns after
                        // creation.
                        tabella[0, 0] = "Verifiche SLE solai - 2 / 2 (verifiche)"; // caption

                        // riga titolo
                        i = 0; ++j;
                        // Header: span, instantaneous and final deflection, computed and limit
                        // ratios, limit deflection, safety factor and status.
                        tabella[j, i++] = "solaio";
                        tabella[j, i++] = "luce";

                        tabella[j, i++] = "u,inst";
                        tabella[j, i++] = "u,fin";
                        tabella[j, i++] = "rdef,c";
                        tabella[j, i++] = "rdef,lim";
                        tabella[j, i++] = "u,lim";

                        tabella[j, i++] = "coeff.";
                        tabella[j, i++] = "status";


                        // riga vuota/titolo                   		
                        i = 0; ++j;
                        // Units row; the span is shown in metres.
                        tabella[j, i++] = "num.";
                        tabella[j, i++] = "[m]";
                        tabella[j, i++] = "[mm]";
                        tabella[j, i++] = "[mm]";
                        tabella[j, i++] = "";
                        tabella[j, i++] = "";
                        tabella[j, i++] = "[mm]";
                        tabella[j, i++] = "sic.";
                        tabella[j, i++] = "verifica";



                        // -----------------
                        // elenco solai 
                        // -----------------
                        for (k = 0; k < list_solai_ver.Count; k++)
                        {
                            // One row per verified floor, blank when the conditions below fail.
                            ctext = "";
                            i = 0; ++j;

                            clSolaioLegno s = list_solai_ver[k];


                            // Same filter as the first SLE table, so the rows of both tables match
                            // the same floors.
                            if (s != null && s.trave != null && s.trave.xStampaVer != null && s.trave.coeff_sicurezza_SLE >= 0)

                            {

                                

                                // dati verifica SLE da xnode
                                XmlNode xnodeverSLE = s.trave.xStampaVer.SelectSingleNode("dati_ver_SLE");

                                if (xnodeverSLE != null)
                                {

                                    // solaio
                                    tabella[j, i++] = s.numero.ToString();

                                    // The span is divided by 1000 to fit the [m] header, e.g. 4500
                                    // gives 4.5.
                                    ctext = Math.Round(s.trave.Ltravever/1000, 2).ToString();
                                    tabella[j, i++] = ctext;
                                    
                                    // dati SLE 
                                    ctext = Math.Round(s.trave.freccia_inst, 2).ToString();
                                    // Instantaneous deflection rounded to two decimals.
                                    tabella[j, i++] = ctext;


                                    ctext = Math.Round(s.trave.freccia_net, 2).ToString();
                                    // Final deflection, the same value shown in the first SLE
                                    // table but with two decimals.
                                    tabella[j, i++] = ctext;


                                    // Ratio of span to final deflection, e.g. 4500 / 15 = 300,
                                    // printed as "1/300"; a zero or negative deflection sets v to
                                    // 0 and the cell to "999" in place of the double division
                                    // result.
                                    v = s.trave.Ltravever / s.trave.freccia_net;
                                    if (s.trave.freccia_net <=0) v = 0;
                                    ctext = "1/" + Math.Round(v, 2).ToString();
                                    if (v == 0) ctext = "999";
                                    tabella[j, i++] = ctext;


                                    // The limit ratio is printed as "1/" plus its value, e.g. 250
                                    // gives "1/250".
                                    ctext = "1/" + Math.Round(s.trave.freccia_rLsplim, 2).ToString();
                                    tabella[j, i++] = ctext;

                                    // Limit deflection in mm, rounded to two decimals.
                                    ctext = Math.Round(s.trave.freccia_lim, 2).ToString();
                                    tabella[j, i++] = ctext;
                                    

                                    // Safety factor rounded to two decimals, with "N/A" for a
                                    // negative value.
                                    ctext = Math.Round(s.trave.coeff_sicurezza_SLE, 2).ToString();
                                    if (s.trave.coeff_sicurezza_SLE < 0) ctext = "N/A";
                                    tabella[j, i++] = ctext;
                                    
                                    
                                    // Status is "OK" for a factor of 1 or more, "NoVer." below 1
                                    // (e.g. 0.92) and "N/A" when negative, with the later checks
                                    // taking precedence.
                                    ctext = "OK";
                                    if (s.trave.coeff_sicurezza_SLE < 1) ctext = "NoVer.";
                                    if (s.trave.coeff_sicurezza_SLE < 0) ctext = "N/A";
                                    tabella[j, i++] = ctext;
                                }
                            }
                        }


                        // crea tabella generica: n,nc indica dalla riga/col 0 di n righe (n,nc=0=intera tabella)
                        // in fase di crea vengono calcolati i merge su tutti gli elementi della tabella          
                        stampa_xml_crea_tabella(ref xDoc, ref xtabella, n, tabella.GetLength(1), "tabella_archivio_solai_ver_SLE_2", wcols, "c", border, "archivio solai", "", tabella);

                        
                        // riga 0 : caption
                        xnodex = xtabella.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)xnodex).SetAttribute("merge", ncols.ToString() + "|1");
                        ((XmlElement)xnodex).SetAttribute("style", "bold");



                        




                        // CRLF
                        xnc = clFunctionsGen.stampa_xml_addText("", ref xStampa, "", "p", 11, "", "l", "", "");

                    }
                    ctext = "";
                }








                







                // Reached after whichever parts voci selected; true also covers the early returns
                // above that add nothing.
                return true;
            }

            catch (Exception exc)
            {
                // The exception message is shown to the user and execution falls through to return
                // false; nodes appended before the failure stay in xStampa.
                MessageBox.Show("Errore in fase di stampa dell'archivio solai:\n\n"+exc.Message);
            }
            
            // False is returned only after an exception was caught.
            return false;
        }// ---------------------------------------------------------------------








    }
}
