/*
 * Builds the floor-archive and floor-verification sections of a printed report by appending
 * heading, text and table nodes under the XML node xStampa. Floors are screened first. Those with
 * verification data and a non-negative general status feed the verification tables, and any with a
 * status between 0 and 1 trigger a Yes/No warning that can cancel the whole section. The voci
 * string then chooses which parts run: the archive tables (loads, construction features and
 * per-floor load analysis), the verification part, or both. Each table is filled as a string grid
 * pp and handed to stampa_xml_crea_tabella, and its cells are styled afterwards through the node's
 * child rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionStampa
    {
        /// <summary>
        /// Returns true on success and on every early exit: empty list, the user answering No,
        /// archive not requested, or no floor to verify. It returns false only after an exception
        /// has been caught and reported. voci is matched as a pipe-delimited list of print items,
        /// where "all" or an empty string means everything.
        /// </summary>
        public static bool stampa_xml_relazione_archivio_solai(List<clSolaioLegno> ListSolaiUsati, ref clStruttura_platform_frame struttura_platformframe, bool ball, bool blegenda, ref clProgetto Progetto,
                                                      ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            // Every step below runs inside this try, so any exception on any floor ends the whole
            // section with an error box and a false result.
            try
            {
                // With no floors nothing is written, not even headings, and no warning dialog is
                // shown.
                if (ListSolaiUsati.Count == 0) { return true; }
                // ListSol collects only the floors whose general check status is at least 0, and
                // only these get check tables. The archive tables still list every floor in
                // ListSolaiUsati.
                List<clSolaioLegno> ListSol = new List<clSolaioLegno>();

                // The owner document is needed to create new table elements that can be appended
                // under xStampa.
                XmlDocument xdoc = xStampa.OwnerDocument;
                XmlNode nodo, r;
                string str, colsw;
                int i, j;
                int nrighe, ncol, nr;
                string[,] pp;
                double dim;
                clSolaioLegno solaio = null;

                // ndanonver and lstDanonVer collect the floors whose checks are not satisfied, so
                // one warning message can list them all.
                int ndanonver = 0;
                List<string> lstDanonVer = new List<string>();
                foreach (clSolaioLegno sol in ListSolaiUsati)
                {
                    // Null entries and floors whose beam has no xStampaVer are left out of both
                    // the warning and ListSol. The verification part can therefore rely on every
                    // ListSol entry having result data.
                    if (sol != null)
                    {
                        if (sol.trave.xStampaVer == null) { continue; }
                        // A status in [0, 1) counts as a failed check. For example, 0.8 is warned
                        // about and also verified, 1.2 is only verified, and -1 is ignored in both
                        // places.
                        if (sol.status_verifica_gen >= 0 && sol.status_verifica_gen < 1)
                        {
                            ndanonver++;
                            str = "n. " + sol.numero.ToString() + " - " + sol.nome;
                            // The description is added in brackets only when it is not blank and
                            // differs from the name. Example: floor 3 "S1" with description
                            // "Copertura" gives "n. 3 - S1 (Copertura)".
                            if (sol.descrizione.Trim() != sol.nome && sol.descrizione.Trim() != "")
                            {
                                str += " (" + sol.descrizione + ")";
                            }
                            lstDanonVer.Add(str);
                        }
                        if (sol.status_verifica_gen >= 0)
                        {
                            ListSol.Add(sol);
                        }

                    }
                }

                DialogResult dr;

                // The warning appears only when at least one floor failed. The singular text
                // replaces the plural one when exactly one floor is listed.
                if (ndanonver > 0)
                {
                    str = "Attenzione! Sono presenti " + ndanonver.ToString() + " solai con verifiche non soddisfatte:";
                    if (ndanonver == 1) { str = "Attenzione! E' presente 1 solaio con verifiche non soddisfatte:"; }
                    foreach (string ss in lstDanonVer)
                    {
                        str += "\n" + ss;
                    }
                    str += "\n\n" + "NOTA, se non si vuole tener conto della verifica dei solai presenti nel modello è possibile:";
                    str += "\n\n" + "- disattivare la relativa voce di stampa (nei 'parametri di stampa')";
                    str += "\n\n" + "- selezionare nell'archivio solai i solai -> verifica -> Opzioni verifica/stampa -> 'nessuna' o ' solo verifica'";
                    str += "\n\nVuoi procedere con la stampa delle verifiche dei solai? " +
                        "\n\n (NO = non verranno inclusi nei tabulati di verifica)";

                    dr = MessageBox.Show(str, "stampa verifica solai", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    // Answering No returns before anything is written, so the archive tables are
                    // skipped as well as the verification tables.
                    if (dr == DialogResult.No) { return true; }
                }


                // Default title of the archive heading. It is replaced just below when only the
                // verification is requested.
                str = "ARCHIVIO SOLAI E CARICHI";

                #region "parte ARCHIVIO SOLAI"

                // This is a substring test, so "|iver_solai|" also matches. In that case voci is
                // rewritten to "|ver_solai|", the whole archive part is skipped, and only the
                // verification part below runs under the later condition.
                if (voci.Contains("ver_solai"))
                {
                    str = "VERIFICHE SOLAI";
                    voci = "|ver_solai|";
                }
                else
                {


                    // se non 'i_archivio_solai' esci!!!
                    if (voci.Contains("|i_archivio_solai|") ||
                        voci.Contains("|ver_solai|") ||
                        voci == "all" || voci == "")
                    {
                    }
                    else
                    {
                        return true;
                    }

                    // The archive heading gets an empty insertafter attribute on its node.
                    r = stampa_xml_addText(str, ref xStampa, "", "H1", 0, "", "l", border);
                    ((XmlElement)r).SetAttribute("insertafter", "");

                    r = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);


                    // riga vuota
                    r = stampa_xml_addText("", ref xStampa, "", "p", 0, styleH1, "l", border);

                    // An existing table with this name under xStampa is reused. Otherwise a new
                    // element is appended at the end, so repeated calls fill the same table rather
                    // than adding a second one.
                    nodo = xStampa.SelectSingleNode("tabella[@nome='tabella_archivio_solai_1']");
                    if (nodo == null)
                    {
                        nodo = xdoc.CreateElement("tabella");
                        xStampa.AppendChild(nodo);
                    }
                    ((XmlElement)nodo).SetAttribute("align", align);
                    ((XmlElement)nodo).SetAttribute("border", border);
                    // colsw holds one width per column, and these seven widths match ncol = 7.
                    ncol = 7;
                    colsw = "35|100|50|50|50|150|50";
                    ((XmlElement)nodo).SetAttribute("colsw", colsw);

                    // Row 0 is the title, row 1 the column names, row 2 the units, and each floor
                    // then takes one row. Four floors give 7 rows. A null floor keeps its row
                    // index, but its cells stay null.
                    nrighe = 3 + ListSolaiUsati.Count;
                    pp = new string[nrighe, ncol];

                    nr = 0;

                    // Only the first cell of the title row is filled. It is merged across the
                    // width after the table is built.
                    pp[0, 0] = "ARCHIVIO SOLAI E CARICHI";

                    i = 0;
                    nr++;
                    pp[nr, i++] = "num.";
                    pp[nr, i++] = "descrizione";
                    pp[nr, i++] = "p.prop.";
                    pp[nr, i++] = "perm.";
                    pp[nr, i++] = "c. var.";
                    pp[nr, i++] = "cat. var";
                    pp[nr, i++] = "neve";

                    str = "";
                    i = 0;
                    nr++;
                    pp[nr, i++] = "";
                    pp[nr, i++] = "";
                    pp[nr, i++] = "[kN/mq]";
                    pp[nr, i++] = "[kN/mq]";
                    pp[nr, i++] = "[kN/mq]";
                    pp[nr, i++] = "";
                    pp[nr, i++] = "[kN/mq]";

                    for (j = 0; j < ListSolaiUsati.Count; j++)
                    {
                        str = "";
                        i = 0;
                        nr++;
                        solaio = ListSolaiUsati[j];
                        if (solaio != null)
                        {
                            pp[nr, i++] = solaio.numero.ToString();
                            pp[nr, i++] = solaio.descrizione;
                            // A result of -1 means no stored value, so the calculated self-weight
                            // is used. The permanent load below follows the same pattern.
                            dim = solaio.peso_proprio_KNmq();
                            if (dim == -1)
                            {
                                dim = solaio.peso_propio_calcolato_2();
                            }
                            pp[nr, i++] = Math.Round(dim, 2).ToString();
                            dim = solaio.permanente_kNmq();
                            if (dim == -1)
                            {
                                dim = solaio.permanente_calcolato_kNmq_2();
                            }
                            pp[nr, i++] = Math.Round(dim, 2).ToString();
                            pp[nr, i++] = Math.Round(solaio.carico.carico_var, 2).ToString();
                            // The category label is the code from ArrCat1 followed by " - " and a
                            // description, both indexed by cat_var. The code is read through the
                            // structure's SolaiLegno list at the same index j.
                            str = struttura_platformframe.SolaiLegno[j].carico.ArrCat1[solaio.carico.cat_var] + " - ";
                            // Category 7 uses snow-altitude text instead of the ArrCat1str
                            // description. Only neve_z_slm strictly above 1000 gives the ">1000"
                            // text, so exactly 1000 prints "<1000".
                            if (solaio.carico.cat_var == 7)
                            {
                                if (Progetto.ParametriCalcolo.neve_z_slm > 1000)
                                {
                                    str += "coperture  +neve>1000 mslm";
                                }
                                else
                                {
                                    str += "coperture+neve<1000 mslm";
                                }
                            }
                            else
                            {
                                str += solaio.carico.ArrCat1str[solaio.carico.cat_var];
                            }

                            pp[nr, i++] = str;
                            pp[nr, i++] = Math.Round(solaio.carico.carico_neve, 2).ToString();
                        }
                    }

                    // stampa_xml_crea_tabella builds the rows and cells from pp. The styling below
                    // reaches cells as nodo.ChildNodes[row].ChildNodes[column], so it depends on
                    // that row and cell order.
                    stampa_xml_crea_tabella(ref xdoc, ref nodo, nrighe, pp.GetLength(1), "tabella_archivio_solai_1", colsw, "c",
                                            border, "archivio solai", "", pp);

                    // The title cell gets a merge value built from ncol ("7|1" here) and bold
                    // style, and every cell of the column-name row is made bold.
                    r = nodo.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)r).SetAttribute("merge", ncol.ToString() + "|1");
                    ((XmlElement)r).SetAttribute("style", "bold");
                    i = 0;
                    for (; i < ncol; i++)
                    {
                        r = nodo.ChildNodes[1].ChildNodes[i];
                        ((XmlElement)r).SetAttribute("style", "bold");
                    }


                    // riga vuota
                    r = stampa_xml_addText("", ref xStampa, "", "p", 0, styleH1, "l", border);

                    // Second archive table, looked up or created the same way as the first. Its
                    // five widths match ncol = 5.
                    nodo = xStampa.SelectSingleNode("tabella[@nome='tabella_archivio_solai_2']");
                    if (nodo == null)
                    {
                        nodo = xdoc.CreateElement("tabella");
                        xStampa.AppendChild(nodo);
                    }
                    ((XmlElement)nodo).SetAttribute("align", align);
                    ((XmlElement)nodo).SetAttribute("border", border);
                    ncol = 5;
                    colsw = "35|100|120|180|50";
                    ((XmlElement)nodo).SetAttribute("colsw", colsw);

                    // Same row layout as the first table: three header rows plus one row per
                    // floor, in the same order as ListSolaiUsati.
                    nrighe = 3 + ListSolaiUsati.Count;
                    pp = new string[nrighe, ncol];

                    nr = 0;

                    pp[0, 0] = "CARATTERISTICHE SOLAI";

                    i = 0;
                    nr++;
                    pp[nr, i++] = "num.";
                    pp[nr, i++] = "descrizione";
                    pp[nr, i++] = "tipologia";
                    pp[nr, i++] = "caratteristiche";
                    pp[nr, i++] = "spes.tot";

                    str = "";
                    i = 0;
                    nr++;
                    pp[nr, i++] = "";
                    pp[nr, i++] = "";
                    pp[nr, i++] = "";
                    // The units row carries "costruttive" under "caratteristiche", so the two
                    // cells read as one heading. The merge set later depends on this.
                    pp[nr, i++] = "costruttive";
                    pp[nr, i++] = "[cm]";

                    for (j = 0; j < ListSolaiUsati.Count; j++)
                    {
                        str = "";
                        i = 0;
                        nr++;
                        solaio = ListSolaiUsati[j];
                        if (solaio != null)
                        {
                            pp[nr, i++] = solaio.numero.ToString();
                            pp[nr, i++] = solaio.descrizione;
                            str = "";
                            // tipo 0, 1 and 2 have labels. Any other value leaves the type cell
                            // empty.
                            if (solaio.tipo == 0) { str = "travetti + pannello/tavol."; }
                            if (solaio.tipo == 1) { str = "XLam"; }
                            if (solaio.tipo == 2) { str = "altro"; }
                            pp[nr, i++] = str;
                            str = "";
                            // Only types 0 and 1 list their members here. For any other type, the
                            // text starts with the weight line and its leading line break.
                            if (solaio.tipo == 0)
                            {
                                str = "- trav. : " + solaio.trave.b + "x" + solaio.trave.h + " " + solaio.trave.legno.classe + "\n";
                                str += "- pann/tav. : s=" + solaio.tavolato_h + " mm \n gamma = " + solaio.tavolato_rok + " kg/m3";
                            }
                            if (solaio.tipo == 1)
                            {
                                str = "- spess.pannello : " + solaio.xlam_s + " mm\n";
                                str += "- rok  = " + solaio.xlam_rok + " kg/m3";
                            }

                            // The weight shown is the self-weight without layers, rounded to two
                            // decimals. The load-analysis tables below start from the same figure.
                            str += "\n- peso : " + Math.Round(solaio.peso_propio_calcolato_no_strati(), 2).ToString() + " kN/m2";

                            pp[nr, i++] = str;

                            // The column is headed [cm], so s_tot is divided by 10: a value of 240
                            // prints as 24.
                            pp[nr, i++] = (solaio.s_tot() / 10.0).ToString();
                        }
                    }

                    stampa_xml_crea_tabella(ref xdoc, ref nodo, nrighe, pp.GetLength(1), "tabella_archivio_solai_2", colsw, "c",
                                            border, "archivio solai", "", pp);

                    r = nodo.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)r).SetAttribute("merge", ncol.ToString() + "|1");
                    ((XmlElement)r).SetAttribute("style", "bold");

                    // The "caratteristiche" header cell gets merge "1|2" over the "costruttive"
                    // cell below it, and it is bolded along with the rest of row 1.
                    r = nodo.ChildNodes[1].ChildNodes[3];
                    ((XmlElement)r).SetAttribute("merge", "1|2");
                    ((XmlElement)r).SetAttribute("style", "bold");

                    i = 0;
                    for (; i < ncol; i++)
                    {
                        r = nodo.ChildNodes[1].ChildNodes[i];
                        ((XmlElement)r).SetAttribute("style", "bold");
                    }
                    // Data rows start at index 3. Their multi-line characteristics cells are
                    // left-aligned, while the table default is centred.
                    for (i = 3; i < nrighe; i++)
                    {
                        r = nodo.ChildNodes[i].ChildNodes[3];
                        ((XmlElement)r).SetAttribute("align", "l");
                    }

                    // --------------------------------------------------------------------------------------
                    // parte ANALISI DEI CARICHI
                    List<clSolaioLegno> l = struttura_platformframe.List_solai_usati_con_analisi_carichi(0);

                    if (l.Count > 0)
                    {

                        // pp_str adds up self-weight contributions and pp_str_perm adds up
                        // permanent ones. Both are reset for each floor.
                        double pp_str, pp_str_perm;

                        str = "\nSi riporta di seguito l'analisi dei carichi dei solai (se presente).\n";
                        r = stampa_xml_addText(str, ref xStampa, "", "", 0, "", "l", border);

                        foreach (clSolaioLegno sol in l)
                        {
                            if (sol == null) { continue; }

                            pp_str = 0;
                            pp_str_perm = 0;

                            // Each table is named after the floor number, so a table already
                            // present for that number is reused instead of duplicated.
                            string tag = "tabella_archivio_solai_AC_" + sol.numero.ToString();
                            nodo = xStampa.SelectSingleNode("tabella[@nome='" + tag + "']");
                            if (nodo == null)
                            {
                                nodo = xdoc.CreateElement("tabella");
                                xStampa.AppendChild(nodo);
                            }
                            ((XmlElement)nodo).SetAttribute("align", align);
                            ((XmlElement)nodo).SetAttribute("border", border);
                            // Nine columns are filled in pp, while colsw2 lists the widths passed
                            // to the table and set on the node.
                            ncol = 9;
                            string colsw2 = "40|100|50|40|40|50|80|80";
                            ((XmlElement)nodo).SetAttribute("colsw", colsw2);

                            // Rows are the title, column names, units and the main-structure row,
                            // plus one per layer. Three layers give 3 + 3 + 1 = 7 rows, with
                            // layers at indices 4 to 6.
                            nrighe = 3 + sol.List_strati.Count + 1;
                            pp = new string[nrighe, ncol];

                            nr = 0;

                            pp[0, 0] = "Analisi dei carichi solaio " + sol.numero.ToString() + " - " + sol.descrizione;

                            i = 0;
                            nr++;
                            pp[nr, i++] = "strato";
                            pp[nr, i++] = "descrizione";
                            pp[nr, i++] = "tipo";
                            pp[nr, i++] = "spess.";
                            pp[nr, i++] = "p.spec.";
                            pp[nr, i++] = "p.mq";
                            pp[nr, i++] = "peso tot";
                            pp[nr, i++] = "TOT peso p.*";
                            pp[nr, i++] = "TOT perm.*";

                            str = "";
                            i = 0;
                            nr++;
                            pp[nr, i++] = "num.";
                            pp[nr, i++] = "";
                            pp[nr, i++] = "carico";
                            pp[nr, i++] = "[cm]";
                            pp[nr, i++] = "[kg/m3]";
                            pp[nr, i++] = "[kg/m2]";
                            pp[nr, i++] = "[kN/m2]";
                            pp[nr, i++] = "[kN/m2]";
                            pp[nr, i++] = "[kN/m2]";

                            // Row 3 describes the main structure. It fills only up to the "peso
                            // tot" column, and its last two cells receive the totals after the
                            // layer loop.
                            i = 0;
                            nr++;
                            pp[nr, i++] = "";
                            pp[nr, i++] = "struttura princ.";
                            pp[nr, i++] = "";
                            pp[nr, i++] = "";
                            pp[nr, i++] = "";
                            pp[nr, i++] = "";
                            // The running self-weight total starts from the structure's own
                            // calculated weight without layers.
                            pp_str = sol.peso_propio_calcolato_no_strati();
                            str = Math.Round(sol.peso_propio_calcolato_no_strati(), 2).ToString();
                            pp[nr, i++] = str;

                            foreach (clStratoSolaio ss in sol.List_strati)
                            {
                                str = "";
                                i = 0;
                                nr++;
                                pp[nr, i++] = ss.numero.ToString();
                                pp[nr, i++] = ss.descrizione;
                                str = "";
                                if (ss.tipo == 0) { str = "peso pr."; }
                                if (ss.tipo == 1) { str = "perman."; }
                                pp[nr, i++] = str;
                                // Layer thickness is divided by 10 for the [cm] column, so 40
                                // prints as 4.
                                str = (ss.spessore / 10.0).ToString();
                                pp[nr, i++] = str;
                                // Only one of the two weight columns is filled. A positive peso_mq
                                // is shown in its own column and the specific weight is blanked;
                                // otherwise the specific weight is shown and the per-square-metre
                                // cell is empty.
                                str = ss.peso_sp.ToString();
                                if (ss.peso_mq > 0) { str = ""; }
                                pp[nr, i++] = str;
                                str = ss.peso_mq.ToString();
                                if (ss.peso_mq <= 0) { str = ""; }
                                pp[nr, i++] = str;
                                // The rounded layer weight is both printed and summed, so the
                                // totals add up the rounded values. tipo 0 adds to the self-weight
                                // total, tipo 1 to the permanent total, and any other tipo to
                                // neither.
                                dim = Math.Round(ss.peso_tot_kN_m2(), 2);
                                str = dim.ToString();
                                pp[nr, i++] = str;
                                if (ss.tipo == 0) { pp_str += dim; }
                                if (ss.tipo == 1) { pp_str_perm += dim; }

                            }

                            // aggiungo totale peso strutturale e totale perm
                            str = Math.Round(pp_str, 2).ToString();
                            // Totals go into row 3, columns ncol-2 and ncol-1 (7 and 8), beside
                            // the structure weight. Example: structure 0.45 plus a tipo 0 layer of
                            // 0.12 gives 0.57; tipo 1 layers of 1.5 and 0.8 give 2.3.
                            pp[3, ncol - 2] = str;

                            str = Math.Round(pp_str_perm, 2).ToString();
                            pp[3, ncol - 1] = str;

                            stampa_xml_crea_tabella(ref xdoc, ref nodo, nrighe, pp.GetLength(1), tag, colsw2, "l",
                                                    border, "archivio solai", "", pp);

                            // The title cell spans the width through its merge value. Both header
                            // rows (indices 1 and 2) are bold and centred across all nine columns.
                            r = nodo.ChildNodes[0].ChildNodes[0];
                            ((XmlElement)r).SetAttribute("merge", ncol.ToString() + "|1");
                            ((XmlElement)r).SetAttribute("style", "bold");
                            for (i = 0; i < ncol; i++)
                            {
                                for (j = 1; j < 3; j++)
                                {
                                    r = nodo.ChildNodes[j].ChildNodes[i];
                                    ((XmlElement)r).SetAttribute("style", "bold");
                                    ((XmlElement)r).SetAttribute("align", "c");
                                }
                            }

                            // The two total cells in row 3 are bold and centred, and each gets a
                            // merge value built from ncol.
                            r = nodo.ChildNodes[3].ChildNodes[ncol - 2]; // somma strutturali
                            ((XmlElement)r).SetAttribute("merge", "1|" + ncol.ToString());
                            ((XmlElement)r).SetAttribute("style", "bold");
                            ((XmlElement)r).SetAttribute("align", "c");
                            r = nodo.ChildNodes[3].ChildNodes[ncol - 1];
                            ((XmlElement)r).SetAttribute("merge", "1|" + ncol.ToString());
                            ((XmlElement)r).SetAttribute("style", "bold");
                            ((XmlElement)r).SetAttribute("align", "c");

                            // riga vuota
                            r = stampa_xml_addText("", ref xStampa, "", "p", 0, styleH1, "l", border);
                        }

                        // This note explains the asterisked total columns: the verification uses
                        // the floor load table, not these analysis sums.
                        str = "(*) I valori indicati sono quelli derivanti dall'analisi dei carichi, i valori assunti nella verifica sono quelli ";
                        str += "riportati nella tabella dei carichi solaio.\n";
                        r = stampa_xml_addText(str, ref xStampa, "", "", 0, "", "l", border);
                    }
                }

                #endregion

                // parte VERIFICA SOLAI
                // --------------------------------------------------------------------------------------
                if (voci.Contains("|ver_solai|") || voci.Contains("|iver_solai|") || voci == "all" || voci == "")
                {
                    // aggiungo le verifiche s2d dei solai legno
                    if (ListSol.Count == 0) { return true; }

                    r = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);

                    str = "VERIFICA SOLAI";
                    r = stampa_xml_addText(str, ref xStampa, "", "H1", 0, styleH1, "l", border);

                    str = "Si riportano di seguito i risultati delle verifiche SLU e SLE dei solai.";
                    r = stampa_xml_addText(str, ref xStampa, "", "", 0, "", "l", border);

                    // combinazioni di carico
                    XmlNode nodoNew = ListSol[0].trave.xStampaVer.SelectSingleNode("tabella[@tag='comb_carichi']");
                    if (nodoNew != null)
                    {
                        r = stampa_xml_addText("", ref xStampa, "", "p", 0, "", "l", border);
                        // Copied tables are always appended as new elements, with no name lookup.
                        // Each call therefore adds fresh copies.
                        nodo = xdoc.CreateElement("tabella");
                        xStampa.AppendChild(nodo);
                        clFunctionsGen.xml_copia_dati_nodo(nodo, nodoNew, true, true, true);
                    }

                    foreach (clSolaioLegno sol in ListSol)
                    {
                        if (sol == null) { continue; }
                        if (sol.trave.xStampaVer == null) { continue; }

                        // Each floor's verification table is copied from its beam results. Floors
                        // without a 'tab_ver' table are skipped silently.
                        nodoNew = sol.trave.xStampaVer.SelectSingleNode("tabella[@tag='tab_ver']");
                        if (nodoNew != null)
                        {
                            r = stampa_xml_addText("", ref xStampa, "", "p", 0, "", "l", border);
                            nodo = xdoc.CreateElement("tabella");
                            xStampa.AppendChild(nodo);
                            clFunctionsGen.xml_copia_dati_nodo(nodo, nodoNew, true, true, true);
                            // modifico intestazione tabella
                            str = nodo.ChildNodes[0].ChildNodes[0].InnerText;
                            str = str.Replace(" trave : ", " solaio n. " + sol.numero.ToString() + " : ");
                            nodo.ChildNodes[0].ChildNodes[0].InnerText = str;
                        }
                    }

                    // verifica deformazioni SLE
                    str = " Verifica SLE delle deformazioni:";
                    // This is the clFunctionsGen overload, with an explicit size of 11 and bold
                    // style rather than the local styleH1.
                    clFunctionsGen.stampa_xml_addText(str, ref xStampa, "", "H1", 11, "bold", "l", "", "");

                    // The formula combines instantaneous deflections by load type with kdef and
                    // the psi factors. The SLE tables below list those components for each floor.
                    str = "La deformazione (freccia) è calcolata in accordo al EC5 come somma dei contributi delle deformazioni istantanee nelle condizioni rare " +
                    "e delle deformazioni a lungo termine:\n\n u,fin = ui,p*(1+kdef) + ui,var * (1 + psi,0,2,var * kdef) + ui,neve * (1 + psi,0,2,neve * kdef)\n";
                    str += "\ndove:\n  - ui = deformazione istantanea per tipo di carico\n";
                    str += "  - rdef,lim = rapporto limite freccia / luce solaio\n";
                    str += "  - rdef,c = rapporto freccia calcolata / luce solaio/\n";
                    str += "  - f,lim = deformazione(freccia) limite \n";
                    str += "  - f,fin = deformazione(freccia) finale di calcolo \n";
                    str += "  - status verifica f,fin <= f,lim (e frc >= rf)\n ";
                    clFunctionsGen.stampa_xml_addText(str, ref xStampa, "", "p", 11, "", "l", "", "");

                    // riga vuota
                    r = stampa_xml_addText("", ref xStampa, "", "p", 0, styleH1, "l", border);

                    nodo = xStampa.SelectSingleNode("tabella[@nome='tabella_archivio_solai_ver_SLE_1']");
                    if (nodo == null)
                    {
                        nodo = xdoc.CreateElement("tabella");
                        xStampa.AppendChild(nodo);
                    }
                    ((XmlElement)nodo).SetAttribute("align", align);
                    ((XmlElement)nodo).SetAttribute("border", border);
                    // The widths are "50|", then 40 for each of the nine middle columns, then
                    // "50": eleven widths for eleven columns.
                    ncol = 11;
                    colsw = "50|";
                    for (i = 1; i < ncol - 1; i++)
                    {
                        colsw += "40|";
                    }
                    colsw += "50";
                    ((XmlElement)nodo).SetAttribute("colsw", colsw);

                    // One row per screened floor after the three header rows, in ListSol order.
                    nrighe = 3 + ListSol.Count;
                    pp = new string[nrighe, ncol];

                    nr = 0;

                    pp[0, 0] = "Verifiche SLE solai - 1 / 2 (carichi e deformazioni)";

                    i = 0;
                    nr++;
                    pp[nr, i++] = "solaio";
                    pp[nr, i++] = "kdef";
                    pp[nr, i++] = "q,pp";
                    pp[nr, i++] = "ui,pp";
                    pp[nr, i++] = "q,perm";
                    pp[nr, i++] = "ui,perm";
                    pp[nr, i++] = "q,var";
                    pp[nr, i++] = "ui,var";
                    pp[nr, i++] = "q,neve";
                    pp[nr, i++] = "ui,neve";
                    pp[nr, i++] = "u,fin";

                    str = "";
                    i = 0;
                    nr++;
                    pp[nr, i++] = "num.";
                    pp[nr, i++] = "";
                    pp[nr, i++] = "[N/m]";
                    pp[nr, i++] = "[mm]";
                    pp[nr, i++] = "[N/m]";
                    pp[nr, i++] = "[mm]";
                    pp[nr, i++] = "[N/m]";
                    pp[nr, i++] = "[mm]";
                    pp[nr, i++] = "[N/m]";
                    pp[nr, i++] = "[mm]";
                    pp[nr, i++] = "[mm]";

                    for (j = 0; j < ListSol.Count; j++)
                    {
                        str = "";
                        i = 0;
                        nr++;
                        solaio = ListSol[j];
                        if (solaio != null && solaio.trave != null && solaio.trave.xStampaVer != null)
                        {
                            // A negative SLE coefficient means there are no checks. The row index
                            // has already advanced, so that floor's row stays blank rather than
                            // being removed.
                            if (solaio.trave.coeff_sicurezza_SLE < 0)
                            {
                                // non ci sono verifiche!
                                continue;
                            }
                            // Each column is read from an attribute of the beam's dati_ver_SLE
                            // node and printed as stored. A missing attribute prints "-". A
                            // missing node leaves the whole row empty.
                            nodoNew = solaio.trave.xStampaVer.SelectSingleNode("dati_ver_SLE");
                            if (nodoNew != null)
                            {
                                pp[nr, i++] = solaio.numero.ToString();
                                str = "-";
                                if (nodoNew.Attributes.GetNamedItem("kdef") != null)
                                {
                                    str = nodoNew.Attributes.GetNamedItem("kdef").Value;
                                }
                                pp[nr, i++] = str;
                                str = "-";
                                if (nodoNew.Attributes.GetNamedItem("q_pp") != null)
                                {
                                    str = nodoNew.Attributes.GetNamedItem("q_pp").Value;
                                }
                                pp[nr, i++] = str;
                                str = "-";
                                if (nodoNew.Attributes.GetNamedItem("uist_pp") != null)
                                {
                                    str = nodoNew.Attributes.GetNamedItem("uist_pp").Value;
                                }
                                pp[nr, i++] = str;
                                str = "-";
                                if (nodoNew.Attributes.GetNamedItem("q_perm") != null)
                                {
                                    str = nodoNew.Attributes.GetNamedItem("q_perm").Value;
                                }
                                pp[nr, i++] = str;
                                str = "-";
                                if (nodoNew.Attributes.GetNamedItem("uist_perm") != null)
                                {
                                    str = nodoNew.Attributes.GetNamedItem("uist_perm").Value;
                                }
                                pp[nr, i++] = str;
                                str = "-";
                                if (nodoNew.Attributes.GetNamedItem("q_var") != null)
                                {
                                    str = nodoNew.Attributes.GetNamedItem("q_var").Value;
                                }
                                pp[nr, i++] = str;
                                str = "-";
                                if (nodoNew.Attributes.GetNamedItem("uist_var") != null)
                                {
                                    str = nodoNew.Attributes.GetNamedItem("uist_var").Value;
                                }
                                pp[nr, i++] = str;
                                str = "-";
                                if (nodoNew.Attributes.GetNamedItem("q_neve") != null)
                                {
                                    str = nodoNew.Attributes.GetNamedItem("q_neve").Value;
                                }
                                pp[nr, i++] = str;
                                str = "-";
                                if (nodoNew.Attributes.GetNamedItem("uist_neve") != null)
                                {
                                    str = nodoNew.Attributes.GetNamedItem("uist_neve").Value;
                                }
                                pp[nr, i++] = str;
                                // The final deflection comes from the beam's freccia_net rounded
                                // to one decimal, while the second SLE table shows it with two.
                                str = Math.Round(solaio.trave.freccia_net, 1).ToString();
                                pp[nr, i++] = str;
                            }
                        }
                    }

                    stampa_xml_crea_tabella(ref xdoc, ref nodo, nrighe, pp.GetLength(1), "tabella_archivio_solai_ver_SLE_1", colsw, "c",
                                            border, "archivio solai", "", pp);

                    r = nodo.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)r).SetAttribute("merge", ncol.ToString() + "|1");
                    ((XmlElement)r).SetAttribute("style", "bold");

                    // riga vuota
                    clFunctionsGen.stampa_xml_addText("", ref xStampa, "", "p", 11, "", "l", "", "");

                    // riga vuota
                    r = stampa_xml_addText("", ref xStampa, "", "p", 0, styleH1, "l", border);

                    nodo = xStampa.SelectSingleNode("tabella[@nome='tabella_archivio_solai_ver_SLE_2']");
                    if (nodo == null)
                    {
                        nodo = xdoc.CreateElement("tabella");
                        xStampa.AppendChild(nodo);
                    }
                    ((XmlElement)nodo).SetAttribute("align", align);
                    ((XmlElement)nodo).SetAttribute("border", border);
                    // Same width rule as the first SLE table, giving nine widths for nine columns.
                    ncol = 9;
                    colsw = "50|";
                    for (i = 1; i < ncol - 1; i++)
                    {
                        colsw += "40|";
                    }
                    colsw += "50";
                    ((XmlElement)nodo).SetAttribute("colsw", colsw);

                    // This table has the same row layout and order as the first SLE table, so row
                    // n refers to the same floor in both.
                    nrighe = 3 + ListSol.Count;
                    pp = new string[nrighe, ncol];

                    nr = 0;

                    pp[0, 0] = "Verifiche SLE solai - 2 / 2 (verifiche)";

                    i = 0;
                    nr++;
                    pp[nr, i++] = "solaio";
                    pp[nr, i++] = "luce";
                    pp[nr, i++] = "u,inst";
                    pp[nr, i++] = "u,fin";
                    pp[nr, i++] = "rdef,c";
                    pp[nr, i++] = "rdef,lim";
                    pp[nr, i++] = "u,lim";
                    pp[nr, i++] = "coeff.";
                    pp[nr, i++] = "status";

                    str = "";
                    i = 0;
                    nr++;
                    pp[nr, i++] = "num.";
                    pp[nr, i++] = "[m]";
                    pp[nr, i++] = "[mm]";
                    pp[nr, i++] = "[mm]";
                    pp[nr, i++] = "";
                    pp[nr, i++] = "";
                    pp[nr, i++] = "[mm]";
                    pp[nr, i++] = "sic.";
                    pp[nr, i++] = "verifica";

                    for (j = 0; j < ListSol.Count; j++)
                    {
                        str = "";
                        i = 0;
                        nr++;
                        solaio = ListSol[j];
                        if (solaio != null && solaio.trave != null && solaio.trave.xStampaVer != null)
                        {
                            if (solaio.trave.coeff_sicurezza_SLE < 0)
                            {
                                // non ci sono verifiche!
                                continue;
                            }
                            nodoNew = solaio.trave.xStampaVer.SelectSingleNode("dati_ver_SLE");
                            if (nodoNew != null)
                            {
                                pp[nr, i++] = solaio.numero.ToString();
                                // The span is divided by 1000 for the [m] column: 4500 prints as
                                // 4.5.
                                str = Math.Round(solaio.trave.Ltravever / 1000.0, 2).ToString();
                                pp[nr, i++] = str;
                                str = Math.Round(solaio.trave.freccia_inst, 2).ToString();
                                pp[nr, i++] = str;
                                str = Math.Round(solaio.trave.freccia_net, 2).ToString();
                                pp[nr, i++] = str;
                                // The ratio is span over the limit deflection. For example, 4500 /
                                // 18 = 250 prints "1/250". A limit of zero or less forces the
                                // value to 0, which prints "999".
                                dim = solaio.trave.Ltravever / solaio.trave.freccia_lim;
                                if (solaio.trave.freccia_lim <= 0) { dim = 0; }
                                str = "1/" + Math.Round(dim, 2).ToString();
                                if (dim == 0) { str = "999"; }
                                pp[nr, i++] = str;
                                // The limit ratio prints as "1/" followed by freccia_rLsplim
                                // rounded to two decimals.
                                str = "1/" + Math.Round(solaio.trave.freccia_rLsplim, 2).ToString();
                                pp[nr, i++] = str;
                                str = Math.Round(solaio.trave.freccia_lim, 2).ToString();
                                pp[nr, i++] = str;
                                str = Math.Round(solaio.trave.coeff_sicurezza_SLE, 2).ToString();
                                if (solaio.trave.coeff_sicurezza_SLE < 0) { str = "N/A"; }
                                pp[nr, i++] = str;
                                // The status is "OK" when the SLE coefficient is at least 1 and
                                // "NoVer." below 1. For example, 0.92 prints "NoVer.".
                                str = "OK";
                                if (solaio.trave.coeff_sicurezza_SLE < 1) { str = "NoVer."; }
                                if (solaio.trave.coeff_sicurezza_SLE < 0) { str = "N/A"; }
                                pp[nr, i++] = str;
                            }
                        }
                    }

                    // The second SLE table is built from pp the same way as the others, and only
                    // its title cell is styled afterwards.
                    stampa_xml_crea_tabella(ref xdoc, ref nodo, nrighe, pp.GetLength(1), "tabella_archivio_solai_ver_SLE_2", colsw, "c",
                                            border, "archivio solai", "", pp);

                    r = nodo.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)r).SetAttribute("merge", ncol.ToString() + "|1");
                    ((XmlElement)r).SetAttribute("style", "bold");

                    // riga vuota
                    clFunctionsGen.stampa_xml_addText("", ref xStampa, "", "p", 11, "", "l", "", "");
                }

                str = "";

                // Reached after the archive part, the verification part, or both, whichever voci
                // selected.
                return true;
            }
            catch (Exception ev)
            {
                // The exception message is shown to the user, and the method falls through to
                // return false.
                MessageBox.Show("Errore in fase di stampa dell'archivio solai:" + "\n\n" + ev.Message);
            }

            return false;

        }

    }
}
