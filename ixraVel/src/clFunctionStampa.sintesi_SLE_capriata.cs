/*
 * Writes printable XML report sections for timber beam checks: one method adds a table of
 * serviceability (SLE) deflection results for a list of beams, the other adds a summary table of
 * every check category for a truss, followed by two images. Both append headings and paragraphs to
 * xStampa through stampa_xml_addText, then append an empty "tabella" element. They fill a string
 * matrix whose size is fixed by a first counting pass, and hand it to a table-building helper.
 * Afterwards they decorate the generated cells by position. On any exception they show a message
 * box and return false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Xml;

namespace ixraVel
{
    //#############################################################################
    //#############################################################################
    //##                                                                         ##
    //##                         classe clFunctionStampa                         ##
    //##                                                                         ##
    //#############################################################################
    //#############################################################################
    partial class clFunctionStampa
    {

        //###############################
        //    sintesi verifiche SLE
        //###############################
        public static bool stampa_xml_tabulati_verifica_travi_SLE_sintesi(
                                      List<clTrave> Travi, 
                                      string filedata, 
                                      string titolo,
                                      string cap_par, 
                                      int tab_singoli,
                                      bool blegenda,
                                      ref clProgetto Progetto,
                                      ref XmlNode xStampa,            // node da appendere
                                      string align,            
                                      string border,           
                                      string styleH1, 
                                      string voci)
        {
            // i first counts the qualifying beams, then is reused as the row cursor while filling
            // the matrix, and finally as the column-width loop counter.
            int i = 0;
            try
            {
                // A null target node or beam list returns false before anything is appended.
                if (xStampa == null) return false;
                if (Travi == null) return false;
                // Counting pass: a beam qualifies when it is non-null, esiste is nonzero and its
                // SLE coefficient is at least 0. The fill loop below repeats exactly this filter,
                // so the rows allocated match the rows written. Example: 5 beams, 2 of them with
                // coefficient -1, gives i = 3.
                foreach (clTrave trave0 in Travi)  // j travi
                {
                    if (trave0 != null && trave0.esiste != 0 && trave0.coeff_sicurezza_SLE >= 0) i++;
                }
                // With no qualifying beam the method returns false and leaves xStampa untouched.
                if (i == 0) return false;
                XmlNode nodo;
                XmlDocument xmlDoc = xStampa.OwnerDocument;
                string buffer = "", cap = "", str = "";
                double cs;
                // A non-empty chapter prefix is joined to the title with " - ", for example "4.2 -
                // VERIFICHE ...".
                if (cap_par != "") cap = cap_par + " - ";

                // An empty paragraph is added as spacing before the heading.
                nodo = clFunctionStampa.stampa_xml_addText("", ref xStampa, "", "p", 0, "", "l", "", null);

                // The title "-" selects the default heading, and an empty title suppresses the
                // heading altogether.
                if (titolo == "-") titolo = "VERIFICHE SLE DI DEFORMABILITA' TRAVI";
                if (titolo != "")
                {
                    buffer = cap + titolo;
                    nodo = clFunctionStampa.stampa_xml_addText(buffer, ref xStampa, "", "H1", 0, "", "l", "", null);
                    ((XmlElement)nodo).SetAttribute("insertafter", "");
                }

                // The legend is emitted in two paragraphs: a bold caption, then the item lines.
                if (blegenda)
                {
                    buffer = "\nLegenda verifiche SLE di deformabilità delle travi in legno:";
                    nodo = clFunctionStampa.stampa_xml_addText(buffer, ref xStampa, "", "p", 0, "b", "l", "", null);
                    ((XmlElement)nodo).SetAttribute("insertafter", "");
                    buffer = "\n\t- rara : combinazione di calcolo SLE rara";
                    buffer = "\n\t- q.perm. : combinazione di calcolo SLE quasi permanente ";
                    buffer = "\n\t- gm : coeff. parziale sicurezza del materiale ";
                    // From here each legend item starts with a tab and ends with a newline, so
                    // each one prints on its own indented line.
                    buffer += "\t- L/sp.lim : rapporto luce spostamento limite massimo ammesso \n";
                    buffer += "\t- w,ist : freccia istantanea calcolata per la combinazione di carico caratteristica (SLE rara) \n";
                    buffer += "\t- w,ist,limite : freccia limite istantanea per la combinazione di carico caratteristica - [2.5.2] NTC 2018 (SLE rara) \n";
                    buffer += "\t- w,fin : freccia finale calcolata per la combinazione di carico a lungo termine - [2.5.4] NTC 2018 (SLE quasi perm.) \n";
                    buffer += "\t- w,ist,limite : freccia limite finale per la combinazione di carico a lungo termine (SLE quasi perm.) \n";
                    buffer += "\t- cl.serv : classe di servizio \n";
                    buffer += "\t- kdef : fattore di deformabilità (Tab.4.4.V NTC 2018) \n";
                    buffer += "\t- status verifica : 'NA' indica che la verifica per quell'elemento non è stata effettuata\n";
                    nodo = clFunctionStampa.stampa_xml_addText(buffer, ref xStampa, "", "p", 0, "", "l", "", null);
                    ((XmlElement)nodo).SetAttribute("insertafter", "");
                }

                //-----------------------------------
                //           sintesi_SLE
                //-----------------------------------
                string s1;
                // This name is set on the table element and is also passed to the table helper.
                s1 = "tab_verifiche_SLU_sintesi_SLE";
                // The table is appended immediately, so it follows the heading and legend
                // paragraphs in document order.
                XmlNode tabella = xmlDoc.CreateElement("tabella");
                xStampa.AppendChild(tabella);
                ((XmlElement)tabella).SetAttribute("nome", s1);
                // caratteristiche della tabella
                ((XmlElement)tabella).SetAttribute("align", align);
                ((XmlElement)tabella).SetAttribute("border", border);
                // Row 0 holds the title, row 1 the column labels and row 2 the units, so beams
                // occupy rows 3 to nr-1. Example: i = 3 gives nr = 6.
                int nr = 3 + i;  // numero di righe inclusa intestazione + totali
                // This must equal the number of cells written per row; each header row below
                // writes exactly 14.
                int nc = 14; // numero di colonne
                string[,] M = new string[nr, nc];
                // The title is completed after the data pass with the overall status and the
                // minimum coefficient.
                M[0, 0] = "Verifiche SLE di deformabilità delle travi in legno";
                // i becomes the row cursor. j is post-incremented on every assignment, so the
                // order of the statements defines the column order.
                i = 1;
                int j = 0;
                M[i, j++] = "trave";
                M[i, j++] = "L";
                M[i, j++] = "b";
                M[i, j++] = "h";
                M[i, j++] = "cl.";
                M[i, j++] = "kdef";
                M[i, j++] = "L/sp.";
                M[i, j++] = "w,lim";
                M[i, j++] = "w,ist";
                M[i, j++] = "L/sp.";
                M[i, j++] = "w,fin";
                M[i, j++] = "w,fin";
                M[i, j++] = "coef.";
                M[i, j++] = "status";
                // Moves on to row 2, the units row that sits under the labels.
                i++;
                j = 0;
                M[i, j++] = "";
                M[i, j++] = "[cm]";
                M[i, j++] = "[mm]";
                M[i, j++] = "[mm]";
                M[i, j++] = "serv";
                M[i, j++] = "";
                M[i, j++] = "lim";
                M[i, j++] = "[mm]";
                M[i, j++] = "[mm]";
                M[i, j++] = "lim";
                M[i, j++] = "[mm]";
                M[i, j++] = "[mm]";
                M[i, j++] = "sic.";
                M[i, j++] = "verif";

                // The value 999 is a sentinel for the minimum. Every qualifying beam has a
                // coefficient of at least 0, so at least one beam always replaces it.
                double cs2M = 999;
                // Second pass with the same filter. i continues from 2, so the first beam lands in
                // row 3.
                foreach (clTrave trave0 in Travi)  // j travi
                {
                    if (trave0 != null && trave0.esiste != 0 && trave0.coeff_sicurezza_SLE >= 0)
                    {
                        i++;
                        j = 0;
                        // The beam label falls back from descrizione to nome, then to tag, with
                        // underscores shown as spaces.
                        str = trave0.descrizione;
                        if (str == "") str = trave0.nome.Replace("_", " ");
                        if (str == "") str = trave0.tag.Replace("_", " ");
                        M[i, j++] = str;
                        // L is divided by 10 to match the "[cm]" unit in the header. Math.Round
                        // uses banker's rounding, so 4350 gives 435 and 4355 (435.5) gives 436.
                        M[i, j++] = Math.Round(trave0.L / 10).ToString();
                        M[i, j++] = (trave0.b).ToString();
                        M[i, j++] = (trave0.h).ToString();
                        M[i, j++] = trave0.classe_servizio.ToString();
                        // kdef is taken from the beam's wood material for its service class and
                        // always shown with two decimals.
                        M[i, j++] = Math.Round(trave0.legno.kdef(trave0.classe_servizio), 2).ToString("0.00");
                        // The "0" format prints the span/deflection ratio without decimals, even
                        // though it is first rounded to two places.
                        M[i, j++] = Math.Round(trave0.freccia_rLsplim_el, 2).ToString("0");
                        M[i, j++] = Math.Round(trave0.freccia_lim_el, 2).ToString("0.00");
                        M[i, j++] = Math.Round(trave0.freccia_inst, 2).ToString("0.00");
                        M[i, j++] = Math.Round(trave0.freccia_rLsplim, 2).ToString("0");
                        M[i, j++] = Math.Round(trave0.freccia_lim, 2).ToString("0.00");
                        M[i, j++] = Math.Round(trave0.freccia_net, 2).ToString("0.00");
                        // The same SLE coefficient feeds both the "coef. sic." column and the
                        // status column.
                        cs = trave0.coeff_sicurezza_SLE;
                        M[i, j++] = Math.Round(cs, 2).ToString("0.00");
                        // Any coefficient of at least 1 prints "OK" and values below 1 print
                        // "NoVer". For example, 0.87 gives "NoVer".
                        str = "OK";
                        if (cs < 1) str = "NoVer";
                        if (cs < 0) str = "NA";
                        M[i, j++] = str;
                        // Tracks the lowest non-negative coefficient for the title line.
                        if (cs >= 0) cs2M = Math.Min(cs2M, cs);
                    }
                }

                // When the minimum is below 1 the status word is empty. For example, a minimum of
                // 0.87 appends " -  (csic.min=0.87)" to the title.
                str = "VERIFICATO";
                if (cs2M < 1) str = "";
                str = " - " + str + " (csic.min=" + Math.Round(cs2M, 2).ToString("0.00") + ")";
                M[0, 0] = M[0, 0] + str;
                // setting colWidths for each col          
                string cw = "70";
                for (i = 1; i < nc; i++)
                {
                    cw += "|35";
                }

                ((XmlElement)tabella).SetAttribute("colsw", cw);
                // crea tabella
                clFunctionsGen.stampa_xml_crea_tabella(ref xmlDoc, ref tabella, nr, nc, s1, cw, "c", border, "geometria", "", M);

                // The first cell of the first row is the title. It is merged across all nc columns
                // ("14|1") and styled as a bold, centered, size-12 header.
                nodo = tabella.ChildNodes[0].ChildNodes[0];
                ((XmlElement)nodo).SetAttribute("merge", nc.ToString() + "|1");
                ((XmlElement)nodo).SetAttribute("style", "bold");
                ((XmlElement)nodo).SetAttribute("align", "center");
                ((XmlElement)nodo).SetAttribute("size", "12");

                // A trailing newline paragraph separates this table from whatever follows.
                nodo = clFunctionStampa.stampa_xml_addText("\n", ref xStampa, "", "p", 0, "", "l", "", null);
                ((XmlElement)nodo).SetAttribute("insertafter", "");

                return true;
            }
            catch (Exception err)
            {
                // Any exception is reported to the user, and the method then falls through to
                // return false.
                MessageBox.Show("Errore in fase di stampa :\n\n" + err.Message);
            }
            return false;
        }


        //#############################################
        //    stampa sintesi risultati capriata
        //#############################################
        public static bool stampa_xml_sintesi_risultati_capriata(clCapriata capriata,
                        string filenameImages, string titolo, string cap_par, int tab_singoli,
                        bool bsintesi,
                        bool blegenda,
                        ref clProgetto Progetto,
                        ref XmlNode xStampa,
                        string align,
                        string border,

                        string styleH1,
                        string voci)
        {
            // Unlike the beam table, an empty result here returns true, so "nothing to print" is
            // not treated as a failure.
            try
            {
                // A null truss or a null target node returns false.
                if (capriata == null) return false;
                if (xStampa == null) return false;
                // n counts the result categories present, and each one becomes a table row. A
                // category counts when its coefficient is at least 0, except supports (index 3),
                // which need a value strictly above 0. The fill blocks below use the same
                // conditions.
                int n = 0;
                if (capriata.coeff_sicurezza_SLE >= 0) n++;
                if (capriata.coeff_sicurezza_SLU[0] >= 0) n++;
                if (capriata.coeff_sicurezza_SLU[1] >= 0) n++;
                if (capriata.coeff_sicurezza_SLU[2] >= 0) n++;
                if (capriata.coeff_sicurezza_SLU[3] > 0) n++;
                if (capriata.unione0.fuoco_verifica_status >= 0) n++;
                // No available result gives true with no output.
                if (n == 0) return true;
                int nt = 0;
                // nt counts the existing beams of the truss and is printed as the total in every
                // per-beam row.
                foreach (clTrave trave0 in capriata.travi)
                {
                    if (trave0 != null && trave0.esiste != 0) nt++;
                }

                // A truss with no existing beam also returns true without writing anything.
                if (nt == 0) return true;

                XmlDocument xmlDoc = xStampa.OwnerDocument;
                XmlNode nodo;

                XmlNode tabella;
                string table_name;
                int nr, nc;
                string all_col, buffer = "", cap = "", s;
                double cs;
                int i, j, npassi;
                string[,] MT;

                if (cap_par != "") cap = cap_par + " - ";

                // The default title embeds the truss number, for example "... CAPRIATA n. 3".
                if (titolo == "-") titolo = "SINTESI DEI RISULTATI DELLE VERIFICHE CAPRIATA n. " + capriata.numero.ToString();
                if (titolo != "")
                {
                    buffer = cap + titolo;

                    nodo = clFunctionStampa.stampa_xml_addText(buffer, ref xStampa, "", "H1", 0, "", "l", "", null);
                    ((XmlElement)nodo).SetAttribute("insertafter", "");
                }

                nodo = clFunctionStampa.stampa_xml_addText("\nSi riporta di seguito la sintesi dei risultati delle verifiche effettuate.\n",
                    ref xStampa, "", "p", 0, "", "l", null, "");
                ((XmlElement)nodo).SetAttribute("insertafter", "");
                xStampa.AppendChild(nodo);

                // This name is used both as the table name and as the style argument of the table
                // helper.
                table_name = "tabella_sintesi_risultati";
                tabella = xmlDoc.CreateElement("tabella");

                xStampa.AppendChild(tabella);

                ((XmlElement)tabella).SetAttribute("align", align);
                ((XmlElement)tabella).SetAttribute("border", border);

                // Five columns: a 150-wide label column followed by four 60-wide value columns.
                nc = 5;
                all_col = "150|60|60|60|60";
                ((XmlElement)tabella).SetAttribute("colsw", all_col);

                // The title row and the header row come before the n category rows. Example: three
                // SLU coefficients and the SLE coefficient present, supports at 0 and fire at -1,
                // gives n = 4 and nr = 6.
                nr = n + 2;

                MT = new string[nr, nc];
                i = 0;
                string str1 = "SINTESI DEI RISULTATI";
                MT[0, 0] = str1;
                j = 0;
                i++;
                MT[i, j++] = "verifica";
                MT[i, j++] = "num. travi tot";
                MT[i, j++] = "num. travi Non ver.";
                MT[i, j++] = "c.sic.";
                MT[i, j++] = "status";

                // Sentinel for the minimum. Since n > 0, at least one category block below runs
                // and replaces it.
                double cs2minimo = 999;
                // npassi counts the beams whose own coefficient lies in [0, 1). It fills the "num.
                // travi Non ver." column.
                if (capriata.coeff_sicurezza_SLU[0] >= 0)
                {
                    npassi = 0;
                    foreach (clTrave trave0 in capriata.travi)
                    {
                        if (trave0 != null && trave0.esiste != 0 && (trave0.coeff_sicurezza_SLU[0]) >= 0 && trave0.coeff_sicurezza_SLU[0] < 1) npassi++;
                    }
                    j = 0;            // set dei risultati
                    i++;
                    cs = capriata.coeff_sicurezza_SLU[0];
                    MT[i, j++] = "verifiche SLU gen.";
                    MT[i, j++] = nt.ToString();
                    MT[i, j++] = npassi.ToString();
                    // ToString without a format drops trailing zeros and uses the current culture,
                    // so 1.50 prints as "1.5".
                    MT[i, j++] = Math.Round(cs, 2).ToString();
                    s = "VERIFICATO";
                    // The truss-level coefficient decides the row status: below 1 is "NON Verif.",
                    // otherwise "VERIFICATO".
                    if (cs < 1) s = "NON Verif.";
                    MT[i, j++] = s;
                    cs2minimo = Math.Min(cs2minimo, cs);
                }

                // Same scheme for the SLU combined axial-bending check, using index 1 of both the
                // truss and beam arrays.
                if (capriata.coeff_sicurezza_SLU[1] >= 0)
                {
                    npassi = 0;
                    foreach (clTrave trave0 in capriata.travi)
                    {
                        if (trave0 != null && trave0.esiste != 0 && (trave0.coeff_sicurezza_SLU[1]) >= 0 && trave0.coeff_sicurezza_SLU[1] < 1) npassi++;
                    }
                    j = 0;            // set dei risultati
                    i++;
                    cs = capriata.coeff_sicurezza_SLU[1];
                    MT[i, j++] = "verifiche SLU presso-fless.";
                    MT[i, j++] = nt.ToString();
                    MT[i, j++] = npassi.ToString();
                    MT[i, j++] = Math.Round(cs, 2).ToString();
                    s = "VERIFICATO";
                    if (cs < 1) s = "NON Verif.";
                    MT[i, j++] = s;
                    cs2minimo = Math.Min(cs2minimo, cs);
                }

                // Same scheme for the SLU shear-torsion check, using index 2.
                if (capriata.coeff_sicurezza_SLU[2] >= 0)
                {
                    npassi = 0;
                    foreach (clTrave trave0 in capriata.travi)
                    {
                        if (trave0 != null && trave0.esiste != 0 && (trave0.coeff_sicurezza_SLU[2]) >= 0 && trave0.coeff_sicurezza_SLU[2] < 1) npassi++;
                    }
                    j = 0;            // set dei risultati
                    i++;
                    cs = capriata.coeff_sicurezza_SLU[2];
                    MT[i, j++] = "verifiche SLU taglio-tors.";
                    MT[i, j++] = nt.ToString();
                    MT[i, j++] = npassi.ToString();
                    MT[i, j++] = Math.Round(cs, 2).ToString();
                    s = "VERIFICATO";
                    if (cs < 1) s = "NON Verif.";
                    MT[i, j++] = s;
                    cs2minimo = Math.Min(cs2minimo, cs);
                }

                // The supports row has no per-beam count. It shows a fixed "2" in the total column
                // and leaves the failing-beam column empty.
                if (capriata.coeff_sicurezza_SLU[3] > 0)
                {
                    j = 0;            // set dei risultati
                    i++;
                    cs = capriata.coeff_sicurezza_SLU[3];
                    MT[i, j++] = "verifiche SLU Appoggi";
                    MT[i, j++] = "2";
                    MT[i, j++] = "";
                    MT[i, j++] = Math.Round(cs, 2).ToString();
                    s = "VERIFICATO";
                    if (cs < 1) s = "NON Verif.";
                    MT[i, j++] = s;
                    cs2minimo = Math.Min(cs2minimo, cs);
                }

                // The deformability row compares each beam's own SLE coefficient, the value shown
                // in the beam SLE table.
                if (capriata.coeff_sicurezza_SLE >= 0)
                {
                    npassi = 0;
                    foreach (clTrave trave0 in capriata.travi)
                    {
                        if (trave0 != null && trave0.esiste != 0 && (trave0.coeff_sicurezza_SLE) >= 0 && trave0.coeff_sicurezza_SLE < 1) npassi++;
                    }
                    j = 0;            // set dei risultati
                    i++;
                    cs = capriata.coeff_sicurezza_SLE;
                    MT[i, j++] = "verifiche SLE deformab.";
                    MT[i, j++] = nt.ToString();
                    MT[i, j++] = npassi.ToString();
                    MT[i, j++] = Math.Round(cs, 2).ToString();
                    s = "VERIFICATO";
                    if (cs < 1) s = "NON Verif.";
                    MT[i, j++] = s;
                    cs2minimo = Math.Min(cs2minimo, cs);
                }

                // For fire, the row's coefficient comes from unione0.fuoco_verifica_status, while
                // the failing-beam count uses each beam's fuoco_verifica_status.
                if (capriata.unione0.fuoco_verifica_status >= 0)
                {
                    npassi = 0;
                    foreach (clTrave trave0 in capriata.travi)
                    {
                        if (trave0 != null && trave0.esiste != 0 && (trave0.fuoco_verifica_status) >= 0 && trave0.fuoco_verifica_status < 1) npassi++;
                    }
                    j = 0;            // set dei risultati
                    i++;
                    cs = capriata.unione0.fuoco_verifica_status;
                    MT[i, j++] = "verifiche RES Fuoco";
                    MT[i, j++] = nt.ToString();
                    MT[i, j++] = npassi.ToString();
                    MT[i, j++] = Math.Round(cs, 2).ToString();
                    s = "VERIFICATO";
                    if (cs < 1) s = "NON Verif.";
                    MT[i, j++] = s;
                    cs2minimo = Math.Min(cs2minimo, cs);
                }

                // crea tabella
                stampa_xml_crea_tabella(ref xmlDoc, ref tabella, nr, MT.GetLength(1),
                    table_name, all_col, "c", border, table_name, "", MT);
                // The lowest coefficient over all printed categories is added to the title text.
                buffer = " - coeff. sic. minimo = " + Math.Round(cs2minimo, 2).ToString();
                // The title cell is merged across the five columns and made bold; its text already
                // holds MT[0,0] from the table helper.
                nodo = tabella.ChildNodes[0].ChildNodes[0];
                ((XmlElement)nodo).SetAttribute("merge", nc.ToString() + "|1");
                ((XmlElement)nodo).SetAttribute("style", "bold");
                nodo.InnerText = nodo.InnerText + buffer;
                j = 0;
                // Every cell of row 1, the column-label row, is set to bold.
                for (j = 0; j < nc; j++)
                {
                    nodo = tabella.ChildNodes[1].ChildNodes[j];
                    ((XmlElement)nodo).SetAttribute("style", "bold");
                }

                // A spacer paragraph goes between the table and the images.
                nodo = clFunctionStampa.stampa_xml_addText("", ref xStampa, "", "p", 0, "", "l", null, "");

                string name1;

                // Image names are the truss base filename plus a suffix. The true argument lets
                // printing continue when the image file is absent.
                name1 = capriata.filename_basename("") + "2D_soll";
                string titolo2 = "colormap principali sollecitazioni\n";
                stampa_xml_add_image_from_file(name1, "", 0, ref xStampa, true);  // true == puo mancare l'immagine

                name1 = capriata.filename_basename("") + "2D_def";
                titolo2 = "deformate elastiche\n";
                stampa_xml_add_image_from_file(name1, "", 0, ref xStampa, true);  // true == puo mancare l'immagine

                // Reaching this point means the table and the image requests were appended without
                // an exception.
                return true;

            }
            catch (Exception err)
            {
                // Errors are shown in a message box, and the method then returns false.
                MessageBox.Show("Errore in fase di stampa :\n\n" + err.Message);
            }
            return false;
        }

    }


}
