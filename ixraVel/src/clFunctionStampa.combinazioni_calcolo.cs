/*
 * Builds the report sections that list load conditions and load combinations as table elements in
 * an XML print document. Each table is made by filling a string grid sVal by row and column,
 * passing it to stampa_xml_crea_tabella, and then styling the cells by walking the table's row and
 * cell child nodes. Ultimate-limit combinations are split over several tables of at most 16
 * combination columns each, while serviceability combinations (and, in the first method, the fire
 * combination) go into one table named tabella_combinazioni_SLE_1. A table already present under
 * the same nome attribute is reused instead of appended again. Each table block catches its own
 * exceptions and shows them in a message box, so a failed table does not stop the blocks after it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
namespace ixraVel
{
    partial class clFunctionStampa
    {
        /// <summary>
        /// Writes the combinations section from lists supplied by the caller: first the SLU-SLV-SLD
        /// tables from Combinazioni_Carico, then, when an SLE list is given or bfuoco is set, a
        /// single table joining the SLE combinations and the fire combination. Returns true once
        /// the closing heading is written even if an inner table failed, because those failures are
        /// only shown to the user. Returns false only when an exception reaches the outer catch.
        /// </summary>
        public static bool stampa_xml_combinazioni_calcolo(
            List<clCondizioneCarico> Condizioni_Carico,
            List<clCombinazioneCarico> Combinazioni_Carico,
            List<clCombinazioneCarico> Combinazioni_Carico_SLE,
            bool bfuoco, bool blegenda, bool bsle,
            ref clProgetto Progetto, ref XmlNode xStampa,
            string align, string border, string styleH1, string num_parag)
        {
            XmlNode xPara, xn;
            XmlDocument xd;
            int i, k;
            string[,] sVal;
            string s, s2, sNomeTabella;
            int nc, nlines, ncomb;
            string sw, sw2;
            int nl, ncols;
            int nn, nidem;
            string[] sDurate;
            int j, ind;
            clCombinazioneCarico cb;
            int n;
            List<clCombinazioneCarico> listaall;
            clCombinazioneCarico ccomfuoco;
            try
            {
                // New elements are created from the owner document of xStampa so that they can be
                // appended under it.
                xd = xStampa.OwnerDocument;
                s = "";
                s = "COMBINAZIONI DI CALCOLO";
                xn = stampa_xml_addText(s, ref xStampa, "", "H1", 0, "", "l", border);
                ((XmlElement)xn).SetAttribute("insertafter", "");
                xn = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);
                nc = Combinazioni_Carico.Count;
                sw = "25";
                try
                {
                    // nn is the maximum number of combination columns per table. The loop below
                    // finds nl, the smallest table count with nl * nn >= ncomb. For 40
                    // combinations nl becomes 3 (16 + 16 + 8); for an empty list nl stays 0 and no
                    // table is produced.
                    nn = 16;
                    ncomb = Combinazioni_Carico.Count;
                    nl = 0;
                    // Duration names indexed by idurata_car_min; only their first five letters are
                    // printed.
                    sDurate = new string[] { "permanente", "lunga durata", "media durata", "breve durata", "istantaneo" };
                    while (true)
                    {
                        if ((nl) * nn >= ncomb) break;
                        nl++;
                    }
                    sw = "25";
                    // When exactly two tables are needed and the second would hold fewer than six
                    // columns, the combinations are split evenly and the columns widened. For 20
                    // combinations: nl = 2 and 20 - 16 = 4 < 6, so nn = ceil(20 / 2) = 10 and each
                    // table gets ten columns of width 35. With 22 combinations, 22 - 16 = 6, so
                    // the 16 + 6 split at width 25 is kept.
                    if (nl == 2 && (ncomb - nn) < 6)
                    {
                        nn = (int)Math.Ceiling((double)ncomb / 2.0);
                        sw = "35";
                    }

                    nc = 0;
                    for (ncols = 0; ncols < nl; ncols++)
                    {
                        // nc is the exclusive end index of this table's slice of
                        // Combinazioni_Carico; it is clipped to ncomb so that the last table stops
                        // at the end of the list.
                        nc += nn;
                        if (nc > ncomb) nc = ncomb;
                        sNomeTabella = "tabella_combinazioni_" + (ncols + 1).ToString();
                        // An existing table with this nome is reused and refilled; otherwise a
                        // spacer paragraph and a new tabella element are appended to xStampa.
                        xPara = xStampa.SelectSingleNode("tabella[@nome='" + sNomeTabella + "']");
                        if (xPara == null)
                        {
                            s = " ";
                            xn = stampa_xml_addText(s, ref xStampa, "", "p", 0, "", "l", border);
                            ((XmlElement)xn).SetAttribute("insertafter", "");
                            xStampa.AppendChild(xn);
                            xPara = xd.CreateElement("tabella");
                            xStampa.AppendChild(xPara);
                        }
                        ((XmlElement)xPara).SetAttribute("align", align);
                        ((XmlElement)xPara).SetAttribute("border", border);
                        ((XmlElement)xPara).SetAttribute("nome", sNomeTabella);
                        // nidem counts the label column plus one column per combination, and the
                        // last table gets only the remainder. With 40 combinations the third table
                        // has 1 + (40 - 2 * 16) = 9 columns.
                        nidem = 1 + nn;
                        if (ncols == nl - 1) nidem = 1 + (ncomb - ncols * nn);
                        // colsw lists the column widths separated by '|': 100 for the label
                        // column, then sw for each combination. Two combinations give
                        // '100|25|25|'.
                        sw2 = "100|";
                        for (i = 1; i < nidem; i++) sw2 += sw + "|";
                        ((XmlElement)xPara).SetAttribute("colsw", sw2);
                        // Rows are the title, the combination numbers, one row per load condition,
                        // and then duration and combination type as the last two rows.
                        nlines = 2 + Condizioni_Carico.Count + 2;
                        sVal = new string[nlines, nidem];
                        i = 0; k = 0;
                        s2 = "COMBINAZIONI DI CALCOLO SLU-SLV-SLD";
                        // With several tables the title carries the table's position, e.g. ' 2/3'.
                        if (nl > 1)
                        {
                            s2 += " " + (ncols + 1).ToString() + "/" + nl.ToString();
                        }
                        sVal[0, 0] = s2;
                        i = 2; k = 0;
                        foreach (clCondizioneCarico dc in Condizioni_Carico)
                        {
                            // Condition descriptions from row 2 onward label the coefficient rows
                            // filled below.
                            sVal[i++, 0] = dc.descrizione;
                        }
                        sVal[i++, 0] = "durata";
                        sVal[i++, 0] = "tipo comb.";
                        for (ind = ncols * nn; ind < nc; ind++)
                        {
                            // k advances before the activity check, so an inactive combination
                            // still takes its column and leaves it empty.
                            k++;
                            i = 1;
                            cb = Combinazioni_Carico[ind];
                            if (cb.attiva != 0)
                            {
                                sVal[i++, k] = cb.numero.ToString();
                                // Coefficients fill rows 2 onward in condition order, so
                                // coeff_comb must have one entry per load condition for the
                                // duration and type to land in the last two rows. A longer array
                                // runs past the grid and ends in the catch below.
                                for (j = 0; j < cb.coeff_comb.Length; j++)
                                    sVal[i++, k] = cb.coeff_comb[j].ToString();
                                // idurata_car_min must be 0 to 4; a value of 2, for example,
                                // prints 'media'.
                                s2 = sDurate[cb.idurata_car_min].Substring(0, 5);
                                sVal[i++, k] = s2;
                                // The type name is cut to its first three letters, with SISMA
                                // shown as SLV. A name shorter than three characters makes
                                // Substring throw.
                                s2 = cb.tipi[cb.tipo];
                                if (s2 == "SISMA") s2 = "SLV";
                                sVal[i++, k] = s2.Substring(0, 3);
                            }
                        }
                        // stampa_xml_crea_tabella builds the rows and cells inside xPara from
                        // sVal. The styling below addresses them as
                        // xPara.ChildNodes[row].ChildNodes[column], so it depends on that layout.
                        stampa_xml_crea_tabella(ref xd, ref xPara, nlines, sVal.GetLength(1),
                            sNomeTabella, sw2, "c", border, sNomeTabella, "", sVal);
                        // The title cell is merged across all nidem columns and one row.
                        xn = xPara.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)xn).SetAttribute("merge", nidem.ToString() + "|1");
                        ((XmlElement)xn).SetAttribute("style", "bold");
                        // Combination numbers are centred and bold; the duration and type rows are
                        // italic at size 8.
                        for (i = 0; i < nidem; i++)
                        {
                            xn = xPara.ChildNodes[1].ChildNodes[i];
                            ((XmlElement)xn).SetAttribute("align", "c");
                            ((XmlElement)xn).SetAttribute("style", "bold");
                            xn = xPara.ChildNodes[nlines - 1].ChildNodes[i];
                            ((XmlElement)xn).SetAttribute("style", "italic");
                            ((XmlElement)xn).SetAttribute("size", "8");
                            xn = xPara.ChildNodes[nlines - 2].ChildNodes[i];
                            ((XmlElement)xn).SetAttribute("style", "italic");
                            ((XmlElement)xn).SetAttribute("size", "8");
                        }
                        // The label column is bold on every row.
                        for (i = 0; i < nlines; i++)
                        {
                            xn = xPara.ChildNodes[i].ChildNodes[0];
                            ((XmlElement)xn).SetAttribute("style", "bold");
                        }
                    }
                }
                catch (Exception eret)
                {
                    // A failure in the SLU tables is reported, and the method goes on to the SLE
                    // table.
                    MessageBox.Show("Errore in fase di stampa delle combinazioni di calcolo:\n\n" + eret.Message);
                }

                // The second table is built when an SLE list is given or a fire combination is
                // requested; either one may be absent.
                if (Combinazioni_Carico_SLE != null || bfuoco == true)
                {
                    try
                    {
                        listaall = new List<clCombinazioneCarico>();
                        // The SLE combinations are copied into a new list, so adding the fire
                        // combination leaves the caller's list unchanged.
                        if (Combinazioni_Carico_SLE != null)
                            foreach (clCombinazioneCarico cc in Combinazioni_Carico_SLE)
                                listaall.Add(cc);
                        ccomfuoco = null;
                        if (bfuoco == true)
                            ccomfuoco = clFunctionsGen.combinazione_fuoco(ref Condizioni_Carico);
                        if (ccomfuoco != null)
                        {
                            listaall.Add(ccomfuoco);
                            // The fire combination is numbered after the SLE ones: with three SLE
                            // combinations it becomes number 4. numero is set on the returned
                            // object itself.
                            ccomfuoco.numero = listaall.Count;
                        }
                        sNomeTabella = "tabella_combinazioni_SLE_1";
                        xPara = xStampa.SelectSingleNode("tabella[@nome='" + sNomeTabella + "']");
                        if (xPara == null)
                        {
                            s = " ";
                            xn = stampa_xml_addText(s, ref xStampa, "", "p", 0, "", "l", border);
                            ((XmlElement)xn).SetAttribute("insertafter", "");
                            xStampa.AppendChild(xn);
                            xPara = xd.CreateElement("tabella");
                            xStampa.AppendChild(xPara);
                        }
                        ((XmlElement)xPara).SetAttribute("align", align);
                        ((XmlElement)xPara).SetAttribute("border", border);
                        ((XmlElement)xPara).SetAttribute("nome", sNomeTabella);
                        // There is one column per listed combination, active or not, plus the
                        // label column.
                        nidem = 1 + listaall.Count;
                        sw2 = "100|";
                        // The width shrinks as the count grows: fewer than 4 columns get 80, fewer
                        // than 5 get 60, and fewer than 10 get 40. With ten or more, sw keeps the
                        // value left by the SLU block, which is 25 or 35.
                        if (nidem < 10) sw = "40";
                        if (nidem < 5) sw = "60";
                        if (nidem < 4) sw = "80";
                        for (i = 1; i < nidem; i++) sw2 += sw + "|";
                        ((XmlElement)xPara).SetAttribute("colsw", sw2);
                        // Rows are the title, the numbers, the descriptions, and then one
                        // coefficient row per condition starting at row 3. Row 2 of the label
                        // column is left empty.
                        nlines = 3 + Condizioni_Carico.Count;
                        sVal = new string[nlines, nidem];
                        s2 = "COMBINAZIONI DI CALCOLO SLE / ECCEZIONALI";
                        sVal[0, 0] = s2;
                        sVal[2, 0] = "";
                        i = 3; k = 0;
                        foreach (clCondizioneCarico dc in Condizioni_Carico)
                        {
                            sVal[i++, 0] = dc.descrizione;
                        }
                        foreach (clCombinazioneCarico ccomb in listaall)
                        {
                            // Here k advances only for active combinations, so they are packed to
                            // the left and any unused columns at the right stay empty.
                            if (ccomb.attiva != 0)
                            {
                                k++;
                                i = 1;
                                sVal[i++, k] = ccomb.numero.ToString();
                                s2 = ccomb.descrizione;
                                // When the description is blank, a label is taken from the tag. A
                                // tag starting with "fre" is labelled as frequent, one starting with
                                // "q" as quasi-permanent. tag must not be null, or StartsWith throws.
                                if (ccomb.tag == "rara" && s2 == "") s2 = "SLE-rara";
                                if (ccomb.tag.StartsWith("fre") && s2 == "") s2 = "SLE-freq.";
                                if (ccomb.tag.StartsWith("q") && s2 == "") s2 = "SLE-q.perm.";
                                sVal[i++, k] = s2;
                                // Coefficients are printed with two decimals, so 1.5 becomes
                                // '1.50'. coeff_comb must again have exactly one entry per load
                                // condition to stay inside the grid.
                                for (n = 0; n < ccomb.coeff_comb.Length; n++)
                                    sVal[i++, k] = ccomb.coeff_comb[n].ToString("0.00");
                            }
                        }
                        stampa_xml_crea_tabella(ref xd, ref xPara, nlines, sVal.GetLength(1),
                            sNomeTabella, sw2, "c", border, sNomeTabella, "", sVal);
                        // The title is merged across all columns, and the number row is centred.
                        xn = xPara.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)xn).SetAttribute("merge", nidem.ToString() + "|1");
                        ((XmlElement)xn).SetAttribute("style", "bold");
                        for (i = 0; i < nidem; i++)
                        {
                            xn = xPara.ChildNodes[1].ChildNodes[i];
                            ((XmlElement)xn).SetAttribute("align", "c");
                        }
                        for (i = 0; i < nlines; i++)
                        {
                            xn = xPara.ChildNodes[i].ChildNodes[0];
                        }
                        i = 1;
                    }
                    catch (Exception eret)
                    {
                        MessageBox.Show("Errore in fase di stampa delle combinazioni di calcolo:\n\n" + eret.Message);
                    }
                }
                // The section closes with another H1 node marked insertafter and an empty text
                // node, each call passing null as a ninth argument.
                xn = stampa_xml_addText(s, ref xStampa, "", "H1", 0, "", "l", border, null);
                ((XmlElement)xn).SetAttribute("insertafter", "");
                xn = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border, null);
                return true;
            }
            catch (Exception erret)
            {
                // An exception outside the inner try blocks is shown, and the method returns
                // false.
                MessageBox.Show("Errore in fase di stampa dell'archivio solai:\n\n" + erret.Message);
            }
            return false;
        }

        /// <summary>
        /// Produces the same SLU-SLV-SLD tables as stampa_xml_combinazioni_calcolo, but reads
        /// conditions and combinations from struttura_platformframe. These can be preceded by a
        /// table of load conditions with their psi factors and, when bsle is set, followed by an
        /// SLE table from CombinazioniSLE_genera(0). With neither bcondizioni nor bcombinazioni
        /// set, it writes nothing and returns true. With only bcondizioni set, it returns right
        /// after the conditions table, without the closing heading.
        /// </summary>
        public static bool stampa_xml_relazione_struttura_condizioni_combinazioni(
            ref clStruttura_platform_frame struttura_platformframe,
            bool blegenda, bool bcondizioni, bool bcombinazioni, bool bsle,
            ref clProgetto Progetto, ref XmlNode xStampa,
            string align, string border, string styleH1, string num_parag)
        {
            try
            {
                if (!bcondizioni && !bcombinazioni) return true;
                XmlNode xPara, xn;
                XmlDocument xd = xStampa.OwnerDocument;
                int i, j, k;
                int n, nc, nn, nl, ncols;
                int nidem, ncomb, ind;
                string[,] sVal;
                string s, s2, sNomeTabella;
                int nlines;
                clCombinazioneCarico cb;
                string sw, sw2;
                string[] sDurate;
                s = "";
                // The heading names only the parts requested, e.g. 'CONDIZIONI DI CARICO E
                // COMBINAZIONI DI CALCOLO' when both are requested.
                if (bcondizioni) s += "CONDIZIONI DI CARICO";
                if (bcondizioni && bcombinazioni) s += " E ";
                if (bcombinazioni) s += "COMBINAZIONI DI CALCOLO";
                xn = stampa_xml_addText(s, ref xStampa, "", "H1", 0, "", "l", border);
                ((XmlElement)xn).SetAttribute("insertafter", "");
                xn = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);
                if (bcondizioni)
                {
                    nc = struttura_platformframe.Condizioni_Carico.Count;
                    try
                    {
                        s = "Con riferimento alla Tab. 2.5.I - NTC 2018 si riportano di seguito le condizioni di carico considerate " +
                            "nel progetto.\n";
                        xn = stampa_xml_addText(s, ref xStampa, "", "p", 0, "", "l", border);
                        xStampa.AppendChild(xn);
                        ((XmlElement)xn).SetAttribute("insertafter", "");
                        sNomeTabella = "tabella_condizioni_1";
                        // The table is reused when present; unlike the combination tables, no
                        // spacer paragraph is added before a new one.
                        xPara = xStampa.SelectSingleNode("tabella[@nome='" + sNomeTabella + "']");
                        if (xPara == null)
                        {
                            xPara = xd.CreateElement("tabella");
                            xStampa.AppendChild(xPara);
                        }
                        ((XmlElement)xPara).SetAttribute("align", align);
                        ((XmlElement)xPara).SetAttribute("border", border);
                        ((XmlElement)xPara).SetAttribute("nome", sNomeTabella);
                        // Seven fixed columns hold the number, description, duration, category and
                        // the three psi factors, with the widths given in sw in the same order.
                        nn = 7;
                        sw = "40|140|70|70|40|40|40";
                        ((XmlElement)xPara).SetAttribute("colsw", sw);
                        // Rows are the title, the header, and then one row per condition.
                        nlines = 2 + nc;
                        sVal = new string[nlines, nn];
                        i = 0; k = 0;
                        sVal[0, 0] = "CONDIZIONI DI CARICO";
                        i = 1; k = 0;
                        sVal[i, k++] = "num.";
                        sVal[i, k++] = "descrizione";
                        sVal[i, k++] = "durata";
                        sVal[i, k++] = "categoria";
                        sVal[i, k++] = "Ψ0";
                        sVal[i, k++] = "Ψ1";
                        sVal[i, k++] = "Ψ2";
                        foreach (clCondizioneCarico cs in struttura_platformframe.Condizioni_Carico)
                        {
                            i++; k = 0;
                            // calcola_psi is called on each condition before its psi0, psi1 and
                            // psi2 are read, so the printed factors are the ones it leaves on the
                            // object.
                            cs.calcola_psi("", -1);
                            sVal[i, k++] = cs.numero.ToString();
                            sVal[i, k++] = cs.descrizione;
                            // carico.durata and ncat index the duration and category name arrays
                            // of the condition's load.
                            sVal[i, k++] = cs.carico.Arr_durate_carico[cs.carico.durata];
                            s2 = cs.carico.Arr_categoria[cs.ncat];
                            // Categories 2 to 9 get a suffix from ArrCat1str, shifted by two, so
                            // ncat = 3 appends ArrCat1str[1]. A condition with tipo 1 shows
                            // 'sisma' whatever its category.
                            if (cs.ncat > 1 && cs.ncat < 10)
                                s2 = s2 + "-" + cs.carico.ArrCat1str[cs.ncat - 2];
                            if (cs.tipo == 1)
                                s2 = "sisma";
                            sVal[i, k++] = s2;
                            // Psi factors are printed with one decimal place.
                            sVal[i, k++] = cs.psi0.ToString("0.0");
                            sVal[i, k++] = cs.psi1.ToString("0.0");
                            sVal[i, k++] = cs.psi2.ToString("0.0");

                        }

                        stampa_xml_crea_tabella(ref xd, ref xPara, nlines, sVal.GetLength(1),
                            sNomeTabella, sw, "c", border, sNomeTabella, "", sVal);
                        // The title is merged across the seven columns and centred, the header row
                        // is centred and bold, and the description cells of the data rows are left
                        // aligned and bold.
                        xn = xPara.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)xn).SetAttribute("merge", nn.ToString() + "|1");
                        ((XmlElement)xn).SetAttribute("style", "bold");
                        ((XmlElement)xn).SetAttribute("align", "c");
                        for (i = 0; i < nn; i++)
                        {
                            xn = xPara.ChildNodes[1].ChildNodes[i];
                            ((XmlElement)xn).SetAttribute("align", "c");
                            ((XmlElement)xn).SetAttribute("style", "bold");
                        }
                        for (i = 2; i < nlines; i++)
                        {
                            xn = xPara.ChildNodes[i].ChildNodes[1];
                            ((XmlElement)xn).SetAttribute("align", "l");
                            ((XmlElement)xn).SetAttribute("style", "bold");
                        }
                        s = "";
                        xn = stampa_xml_addText(s, ref xStampa, "", "p", 0, "", "l", border);
                        ((XmlElement)xn).SetAttribute("insertafter", "");
                    }
                    catch (Exception eret)
                    {
                        // A failure in the conditions table is reported, and the combinations part
                        // still runs when requested.
                        MessageBox.Show("Errore in fase di stampa delle condizioni e combinazioni di calcolo:\n\n" + eret.Message);
                    }
                    nc = struttura_platformframe.Combinazioni_Carico.Count;
                }
                // Without combinations the method ends here, before the closing heading is added.
                if (!bcombinazioni) return true;
                nc = struttura_platformframe.Combinazioni_Carico.Count;
                sw = "25";
                try
                {
                    // The split is the same as in stampa_xml_combinazioni_calcolo: up to 16
                    // combinations per table, or an even split at width 35 when a second table
                    // would hold fewer than six.
                    nn = 16;
                    ncomb = struttura_platformframe.Combinazioni_Carico.Count;
                    nl = 0;
                    sDurate = new string[] { "permanente", "lunga durata", "media durata", "breve durata", "istantaneo" };
                    while (true)
                    {
                        if ((nl) * nn >= ncomb) break;
                        nl++;
                    }
                    sw = "25";
                    if (nl == 2 && (ncomb - nn) < 6)
                    {
                        nn = (int)Math.Ceiling((double)ncomb / 2.0);
                        sw = "35";
                    }

                    nc = 0;
                    for (ncols = 0; ncols < nl; ncols++)
                    {
                        nc += nn;
                        if (nc > ncomb) nc = ncomb;
                        sNomeTabella = "tabella_combinazioni_" + (ncols + 1).ToString();
                        xPara = xStampa.SelectSingleNode("tabella[@nome='" + sNomeTabella + "']");
                        if (xPara == null)
                        {
                            s = " ";
                            xn = stampa_xml_addText(s, ref xStampa, "", "p", 0, "", "l", border);
                            ((XmlElement)xn).SetAttribute("insertafter", "");
                            xStampa.AppendChild(xn);
                            xPara = xd.CreateElement("tabella");
                            xStampa.AppendChild(xPara);
                        }
                        ((XmlElement)xPara).SetAttribute("align", align);
                        ((XmlElement)xPara).SetAttribute("border", border);
                        ((XmlElement)xPara).SetAttribute("nome", sNomeTabella);
                        nidem = 1 + nn;
                        // The last table takes only the remaining combinations.
                        if (ncols == nl - 1) nidem = 1 + (ncomb - ncols * nn);
                        sw2 = "100|";
                        for (i = 1; i < nidem; i++) sw2 += sw + "|";
                        ((XmlElement)xPara).SetAttribute("colsw", sw2);
                        nlines = 2 + struttura_platformframe.Condizioni_Carico.Count + 2;
                        sVal = new string[nlines, nidem];
                        i = 0; k = 0;
                        s2 = "COMBINAZIONI DI CALCOLO SLU-SLV-SLD";
                        if (nl > 1)
                        {
                            s2 += " " + (ncols + 1).ToString() + "/" + nl.ToString();
                        }
                        sVal[0, 0] = s2;
                        i = 2; k = 0;
                        foreach (clCondizioneCarico dc in struttura_platformframe.Condizioni_Carico)
                        {
                            sVal[i++, 0] = dc.descrizione;
                        }
                        sVal[i++, 0] = "durata";
                        sVal[i++, 0] = "tipo comb.";
                        // As in the other method, an inactive combination keeps its column and
                        // leaves it empty.
                        for (ind = ncols * nn; ind < nc; ind++)
                        {
                            k++;
                            i = 1;
                            cb = struttura_platformframe.Combinazioni_Carico[ind];
                            if (cb.attiva != 0)
                            {
                                sVal[i++, k] = cb.numero.ToString();
                                for (j = 0; j < cb.coeff_comb.Length; j++)
                                    sVal[i++, k] = cb.coeff_comb[j].ToString();
                                s2 = sDurate[cb.idurata_car_min].Substring(0, 5);
                                sVal[i++, k] = s2;
                                s2 = cb.tipi[cb.tipo];
                                if (s2 == "SISMA") s2 = "SLV";
                                sVal[i++, k] = s2.Substring(0, 3);
                            }
                        }
                        stampa_xml_crea_tabella(ref xd, ref xPara, nlines, sVal.GetLength(1),
                            sNomeTabella, sw2, "c", border, sNomeTabella, "", sVal);
                        xn = xPara.ChildNodes[0].ChildNodes[0];
                        ((XmlElement)xn).SetAttribute("merge", nidem.ToString() + "|1");
                        ((XmlElement)xn).SetAttribute("style", "bold");
                        for (i = 0; i < nidem; i++)
                        {
                            xn = xPara.ChildNodes[1].ChildNodes[i];
                            ((XmlElement)xn).SetAttribute("align", "c");
                            ((XmlElement)xn).SetAttribute("style", "bold");
                            xn = xPara.ChildNodes[nlines - 1].ChildNodes[i];
                            ((XmlElement)xn).SetAttribute("style", "italic");
                            ((XmlElement)xn).SetAttribute("size", "8");
                            xn = xPara.ChildNodes[nlines - 2].ChildNodes[i];
                            ((XmlElement)xn).SetAttribute("style", "italic");
                            ((XmlElement)xn).SetAttribute("size", "8");
                        }
                        for (i = 0; i < nlines; i++)
                        {
                            xn = xPara.ChildNodes[i].ChildNodes[0];
                            ((XmlElement)xn).SetAttribute("style", "bold");
                        }
                    }
                }
                catch (Exception eret)
                {
                    MessageBox.Show("Errore in fase di stampa delle condizioni e combinazioni di calcolo:\n\n" + eret.Message);
                }
                // The SLE table is built whenever bsle is set, whether or not the SLU tables
                // succeeded.
                if (bsle)
                {
                    try
                    {
                        List<clCombinazioneCarico> Listacomb;
                        int numrari = 0, numfreq = 0, numqp = 0;
                        clCombinazioneCarico cb2;

                        // The body runs once. i is also reused inside it for cell indices, which
                        // only moves it further past the bound of 1.
                        for (i = 0; i < 1; i++)
                        {
                            // A null or empty list produces no SLE table.
                            Listacomb = struttura_platformframe.CombinazioniSLE_genera(0);
                            if (Listacomb != null)
                            {
                                nl = Listacomb.Count;
                                if (nl > 0)
                                {
                                    sNomeTabella = "tabella_combinazioni_SLE_1";
                                    xPara = xStampa.SelectSingleNode("tabella[@nome='" + sNomeTabella + "']");
                                    if (xPara == null)
                                    {
                                        s = " ";
                                        xn = stampa_xml_addText(s, ref xStampa, "", "p", 0, "", "l", border);
                                        ((XmlElement)xn).SetAttribute("insertafter", "");
                                        xStampa.AppendChild(xn);
                                        xPara = xd.CreateElement("tabella");
                                        xStampa.AppendChild(xPara);
                                    }
                                    ((XmlElement)xPara).SetAttribute("align", align);
                                    ((XmlElement)xPara).SetAttribute("border", border);
                                    ((XmlElement)xPara).SetAttribute("nome", sNomeTabella);
                                    // For the widths, fewer than 5 columns get 50 and fewer than
                                    // 10 get 40; otherwise sw keeps the value left by the SLU
                                    // block.
                                    nidem = 1 + Listacomb.Count;
                                    sw2 = "100|";
                                    if (nidem < 10) sw = "40";
                                    if (nidem < 5) sw = "50";
                                    for (i = 1; i < nidem; i++) sw2 += sw + "|";
                                    ((XmlElement)xPara).SetAttribute("colsw", sw2);
                                    // Rows are the title, a group label row, a number row with
                                    // 'condizione' in the label column, and then one coefficient
                                    // row per condition from row 3.
                                    nlines = 3 + struttura_platformframe.Condizioni_Carico.Count;
                                    sVal = new string[nlines, nidem];
                                    i = 0; k = 0;
                                    s2 = "COMBINAZIONI DI CALCOLO SLE";
                                    sVal[0, 0] = s2;
                                    sVal[2, 0] = "condizione";
                                    i = 3; k = 0;
                                    foreach (clCondizioneCarico dc in struttura_platformframe.Condizioni_Carico)
                                    {
                                        sVal[i++, 0] = dc.descrizione;
                                    }
                                    // Every combination gets its own column in list order, and the
                                    // tag counts include inactive combinations, whose columns stay
                                    // empty. tag must not be null, or StartsWith throws and the
                                    // catch below ends the table.
                                    for (nc = 0; nc < nl; nc++)
                                    {
                                        k++;
                                        // Each column is filled from row 2, so row 1 stays free
                                        // for the group labels.
                                        i = 2;
                                        cb2 = Listacomb[nc];
                                        if (cb2.tag == "rara") numrari++;
                                        if (cb2.tag.StartsWith("fre")) numfreq++;
                                        if (cb2.tag.StartsWith("q")) numqp++;
                                        if (cb2.attiva != 0)
                                        {
                                            sVal[i++, k] = cb2.numero.ToString();
                                            for (j = 0; j < cb2.coeff_comb.Length; j++)
                                                sVal[i++, k] = cb2.coeff_comb[j].ToString();
                                        }
                                    }
                                    // Each group label goes in the first column of its group,
                                    // which assumes the list holds the rare, then the frequent,
                                    // then the quasi-permanent combinations. With 2 rare, 3
                                    // frequent and 1 quasi-permanent combination, the labels land
                                    // in columns 1, 3 and 6.
                                    if (numrari > 0) sVal[1, 1] = "rare";
                                    if (numfreq > 0) sVal[1, 1 + numrari] = "freq.";
                                    if (numqp > 0) sVal[1, 1 + numrari + numfreq] = "quasi.p";
                                    stampa_xml_crea_tabella(ref xd, ref xPara, nlines, sVal.GetLength(1),
                                        sNomeTabella, sw2, "c", border, sNomeTabella, "", sVal);
                                    xn = xPara.ChildNodes[0].ChildNodes[0];
                                    ((XmlElement)xn).SetAttribute("merge", nidem.ToString() + "|1");
                                    ((XmlElement)xn).SetAttribute("style", "bold");
                                    for (i = 0; i < nidem; i++)
                                    {
                                        xn = xPara.ChildNodes[1].ChildNodes[i];
                                        ((XmlElement)xn).SetAttribute("align", "c");
                                        ((XmlElement)xn).SetAttribute("style", "bold");
                                    }
                                    for (i = 0; i < nlines; i++)
                                    {
                                        xn = xPara.ChildNodes[i].ChildNodes[0];
                                        ((XmlElement)xn).SetAttribute("style", "bold");
                                    }
                                    // Each label cell is merged across the columns of its group,
                                    // with i stepping to the first column of the next group. In
                                    // the example above, the merges of 2, 3 and 1 columns start at
                                    // columns 1, 3 and 6.
                                    i = 1;
                                    if (numrari > 0)
                                    {
                                        xn = xPara.ChildNodes[1].ChildNodes[1];
                                        ((XmlElement)xn).SetAttribute("merge", numrari.ToString() + "|1");
                                        ((XmlElement)xn).SetAttribute("style", "bold");
                                        i += numrari;
                                    }
                                    if (numfreq > 0)
                                    {
                                        xn = xPara.ChildNodes[1].ChildNodes[i];
                                        ((XmlElement)xn).SetAttribute("merge", numfreq.ToString() + "|1");
                                        ((XmlElement)xn).SetAttribute("style", "bold");
                                        i += numfreq;
                                    }
                                    if (numqp > 0)
                                    {
                                        xn = xPara.ChildNodes[1].ChildNodes[i];
                                        ((XmlElement)xn).SetAttribute("merge", numqp.ToString() + "|1");
                                        ((XmlElement)xn).SetAttribute("style", "bold");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception eret)
                    {
                        MessageBox.Show("Errore in fase di stampa delle condizioni e combinazioni di calcolo:\n\n" + eret.Message);
                    }


                }
                // A closing H1 node and an empty text node end the section, as in the other
                // method.
                xn = stampa_xml_addText(s, ref xStampa, "", "H1", 0, "", "l", border, null);
                ((XmlElement)xn).SetAttribute("insertafter", "");
                xn = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border, null);
                return true;
            }
            catch (Exception erret)
            {
                // An exception outside the inner try blocks is shown, and the method returns
                // false.
                MessageBox.Show("Errore in fase di stampa dell'archivio solai:\n\n" + erret.Message);
            }
            return false;
        }
    }
}
