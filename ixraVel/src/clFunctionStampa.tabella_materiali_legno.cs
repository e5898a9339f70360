/*
 * Builds the timber-material section of the calculation report as XML. It first gathers the
 * distinct wood materials from a material list and from the beams. It then appends up to three
 * "tabella" elements to the given parent node, each filled by stampa_xml_crea_tabella from a
 * string grid. The first two tables split the characteristic values of the same materials into
 * densities and strengths, then elastic and shear moduli. The third, added only when LC and FC are
 * both positive, repeats the strength columns divided by FC. After each table is built, the code
 * reaches into the rows and cells the helper created to set merge, bold and centring attributes,
 * and it always returns an empty string, so its output is only the nodes appended to XParent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    // classe per modifica i dati PDF in base alla configurazione dello studio
    internal partial class clFunctionStampa
    {

        /// <summary>
        /// crea xml tabella caratteristiche materiali ed aggiore l'XML della relzione di calcolo
        /// </summary>
        /// <param name="ListTravi"></param>
        /// <param name="Progetto"></param>
        public static string stampa_xml_tabella_materiali_legno(List<clMaterialeLegno> List_Legni, List<clTrave> ListTravi, ref XmlNode XParent, Boolean btesto, int LC, double FC, ref clProgetto Progetto, ref clStampaSetting StampaSetting_Gen)
        {
            // XTabella is reused for each of the three tables in turn, and XRiga holds the single
            // cell that is being given merge or style attributes.
            XmlNode XTabella;
            XmlNode XRiga;
            String testo = "";
            // r and c are the row and column cursors into the valori grid; c is reset to 0 at the
            // start of every row and r advances once per row.
            int r = 0, c = 0;
            // The initial 7 is never used: each table recomputes this as 3 plus the number of
            // materials before allocating its grid.
            int nrighe_title = 7;
            int ncolonne = 0;

            // Border setting from the general print settings, applied both as the tabella
            // attribute and passed to the table builder, for every table.
            String tabella_borders = StampaSetting_Gen.tabella_borders;

            List<XmlNode> XtabelleMateriali = new List<XmlNode>();

            // Without a parent node there is nowhere to append, so nothing is produced; this also
            // guards the OwnerDocument access below.
            if (XParent == null)
            {
                return "";
            }

            // New elements must be created by the parent's owning document to be appendable under
            // XParent, and the helper receives this document by reference.
            XmlDocument Xdoc = XParent.OwnerDocument;

            // creo lista materiali 
            List<clMaterialeLegno> ListMateriali = new List<clMaterialeLegno>();

            // Pipe-delimited registry of the non-"utente" classes already collected, e.g.
            // "|C24||GL24h|"; wrapping each name in pipes stops "C24" from matching inside a
            // longer name such as "C24x".
            String lista_classi = "";

            if (List_Legni != null)
            {
                foreach (clMaterialeLegno legno1 in List_Legni)
                {
                    // Null entries are skipped, and a null List_Legni is skipped as a whole.
                    if (legno1 != null)
                    {
                        // Materials of class "utente" (compared case-insensitively here) are all
                        // kept, duplicates included, while any other class enters the list at most
                        // once.
                        if (legno1.classe.ToLower() == "utente")
                        {
                            ListMateriali.Add(legno1);
                        }
                        else
                        {
                            // Only the first material seen with a given class is kept; later ones
                            // with the same class are dropped even if their values differ.
                            if ((!lista_classi.Contains("|" + legno1.classe + "|")))
                            {
                                ListMateriali.Add(legno1);
                                lista_classi += ("|" + legno1.classe + "|");
                            }
                        }
                    }
                }
            }
            // Beam materials pass the same filter and share lista_classi with the loop above, so a
            // class already taken from List_Legni is not added again from a beam, and materials
            // from List_Legni come first in the numbering.
            if (ListTravi != null)
            {
                foreach (clTrave Trave1 in ListTravi)
                {
                    if (Trave1 != null)
                    {
                        if (Trave1.legno != null)
                        {
                            if (Trave1.legno.classe.ToLower() == "utente")
                            {
                                ListMateriali.Add(Trave1.legno);
                            }
                            else
                            {
                                if ((!lista_classi.Contains("|" + Trave1.legno.classe + "|")))
                                {
                                    ListMateriali.Add(Trave1.legno);
                                    lista_classi += ("|" + Trave1.legno.classe + "|");
                                }
                            }
                        }
                    }
                }
            }

            if (ListMateriali == null)
            {
                return "";
            }
            // With no material the method returns before writing the lead-in text or any table.
            if (ListMateriali.Count == 0)
            {
                return "";
            }

            // aggiungo testo
            if (btesto == true)
            {
                // Optional lead-in paragraph; it lands before the first table because it is
                // appended to XParent first.
                testo = "Si riportano di seguite i valori caratteristici dei materiali legno utilizzati.\n";
                stampa_xml_addText(testo, ref XParent, "", "p", 0, "", "", "", "");
            }

            // CREO TABELLA
            // - creao titolo di tabella
            // - riga della tabella con titoli colonne
            // - colonna unita' e simbolo per tutte tranne che per classe,Pro-Lig, Pro-Ver

            XTabella = XParent.OwnerDocument.CreateElement("tabella");
            // The table is attached to the parent before being filled; the helper then receives it
            // by reference and populates it.
            XParent.AppendChild(XTabella);
            ((XmlElement)XTabella).SetAttribute("align", "l");
            ((XmlElement)XTabella).SetAttribute("border", tabella_borders);

            // Table 1 has 13 columns: number, class, description, family, two densities and seven
            // strengths. Widths start with four fixed values and the loop adds ncolonne - 4 = 9
            // copies of "|35", giving 13 widths "25|50|80|60|35|…|35".
            ncolonne = 13;
            // nrighe, the material count, is reused by all three tables. Rows are the title, the
            // column headers, the units, then one per material, so 2 materials give 5 rows.
            int nrighe = ListMateriali.Count;
            nrighe_title = 3 + nrighe;
            String larghezze_colonne = "25|50|80|60";
            String larghezze_colonna = "|35";
            int i;
            for (i = 0; i < ncolonne - 4; i++)
            {
                larghezze_colonne += larghezze_colonna;
            }

            String[,] valori = new String[nrighe_title, ncolonne];
            // Row 0 holds only the title in column 0; its first cell is later merged across the
            // row.
            valori[0, 0] = "Tabella caratteristiche materiali legno 1/2";
            // prima riga tabella titoli colonne
            c = 0;
            r = 1;
            valori[r, c++] = "mat.";
            valori[r, c++] = "classe";
            valori[r, c++] = "descr.";
            valori[r, c++] = "famiglia";
            valori[r, c++] = "rom";
            valori[r, c++] = "rok";
            valori[r, c++] = "fmk";
            valori[r, c++] = "ft0k";
            valori[r, c++] = "ft90k";
            valori[r, c++] = "fc0k";
            valori[r, c++] = "fc90k";
            valori[r, c++] = "fvk";
            valori[r, c++] = "frk";
            r++;
            // seconda riga tabella unita' di misura
            c = 0;
            valori[r, c++] = "num";
            valori[r, c++] = "";
            valori[r, c++] = "";
            valori[r, c++] = "";
            valori[r, c++] = "[kg/m3]";
            valori[r, c++] = "";
            valori[r, c++] = "[N/mm2]";
            valori[r, c++] = "";
            valori[r, c++] = "";
            valori[r, c++] = "";
            valori[r, c++] = "";
            valori[r, c++] = "";
            valori[r, c++] = "";


            // After the units row r is 2, and the r++ at the top of each pass puts the first
            // material on row 3 and the last on row 2 + nrighe, the last index of the grid.
            int nMateriale = 0;
            foreach (clMaterialeLegno materiale1 in ListMateriali)
            {
                c = 0;
                r++;
                nMateriale++;
                // The "mat." column shows this 1-based running number in ListMateriali order, so a
                // material has the same number in every table.
                valori[r, c++] = nMateriale.ToString();
                testo = materiale1.classe;
                if (materiale1.classe == "utente")
                {
                    testo = materiale1.nome;
                }
                // The class always goes in column 1, while the description column is filled only
                // for "utente" materials and left empty for the others.
                valori[r, c++] = materiale1.classe;
                testo = "";
                if (materiale1.classe == "utente")
                {
                    testo = materiale1.descrizione;
                }
                valori[r, c++] = testo;
                valori[r, c++] = materiale1.famiglia;
                // Densities are rounded to whole numbers, and strengths to one decimal with the
                // "0.0" format, so 24 prints as "24.0". ToString follows the current culture, so
                // the decimal separator may be a comma.
                valori[r, c++] = Math.Round(materiale1.rom, 0).ToString();
                valori[r, c++] = Math.Round(materiale1.rok, 0).ToString();
                valori[r, c++] = Math.Round(materiale1.fmk, 1).ToString("0.0");
                valori[r, c++] = Math.Round(materiale1.ft0k, 1).ToString("0.0");
                valori[r, c++] = Math.Round(materiale1.ft90k, 1).ToString("0.0");
                valori[r, c++] = Math.Round(materiale1.fc0k, 1).ToString("0.0");
                valori[r, c++] = Math.Round(materiale1.fc90k, 1).ToString("0.0");
                valori[r, c++] = Math.Round(materiale1.fvk, 1).ToString("0.0");
                valori[r, c++] = Math.Round(materiale1.frk, 1).ToString("0.0");
            }
            // The helper turns valori into rows and cells. The code below relies on it producing
            // one child per grid row with one child per column, in grid order, because it indexes
            // XTabella.ChildNodes[row].ChildNodes[column] directly. The first cell of row 0 then
            // gets merge "13|1" and bold style.
            stampa_xml_crea_tabella(ref Xdoc, ref XTabella, nrighe_title, ncolonne, "tabella_materiale_legno_1", larghezze_colonne, "c", tabella_borders, "caratteristiche materiale legno 1/2", "", valori);

            //
            //  UNISCO PRIME DUE CELLE PRIMA RIGA (titolo tabella)
            //
            XRiga = XTabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)XRiga).SetAttribute("merge", ncolonne.ToString() + "|1");
            ((XmlElement)XRiga).SetAttribute("style", "bold");
            //
            //  UNISCO CELLE simbolo e unita' di misura
            //
            XRiga = XTabella.ChildNodes[2].ChildNodes[6];
            ((XmlElement)XRiga).SetAttribute("merge", "100|1");
            // Row 2 is the units row. Cell 6 carries "[N/mm2]" for the strength columns and gets
            // merge "100|1", while cell 4 "[kg/m3]" gets merge "2|1" so it covers both density
            // columns, rom and rok.
            XRiga = XTabella.ChildNodes[2].ChildNodes[4];
            ((XmlElement)XRiga).SetAttribute("merge", "2|1");

            //
            //  allineo titoli e si padri per simbolo e unita' di misura
            //
            foreach (XmlNode XRiga1 in XTabella.SelectNodes("tr"))
            {
                // The title row, which is the first child, is left alone because it holds only the
                // merged title. Every other row (headers, units and materials) gets its class
                // column centred; SelectNodes("tr") finds them only if the helper names its rows
                // "tr".
                if (XRiga1 == XTabella.FirstChild)
                {
                }
                else
                {
                    ((XmlElement)XRiga1.ChildNodes[1]).SetAttribute("align", "c");
                }
            }
            XtabelleMateriali.Add(XTabella);

            // tablle 2
            // CREO TABELLA
            // - creao titolo di tabella
            // - riga della tabella con titoli colonne
            // - colonna unita' e simbolo per tutte tranne che per classe,Pro-Lig, Pro-Ver
            {

                // The second table is appended right after the first under the same parent and
                // uses the same material list and numbering.
                XTabella = XParent.OwnerDocument.CreateElement("tabella");
                XParent.AppendChild(XTabella);
                ((XmlElement)XTabella).SetAttribute("align", "l");
                ((XmlElement)XTabella).SetAttribute("border", tabella_borders);

                // Table 2 has 11 columns: number, class, description and eight elastic and shear
                // moduli; the family column is not repeated here.
                ncolonne = 11;
                nrighe_title = 3 + nrighe;
                larghezze_colonne = "25|50|80";
                larghezze_colonna = "|40";
                for (i = 0; i < ncolonne - 2; i++)
                {
                    larghezze_colonne += larghezze_colonna;
                }
                // A fresh grid is needed because the column count changes from 13 to 11.
                valori = new String[nrighe_title, ncolonne];
                valori[0, 0] = "Tabella caratteristiche materiali legno 2/2";

                c = 0;
                r = 1;
                valori[r, c++] = "mat.";
                valori[r, c++] = "classe";
                valori[r, c++] = "descr.";
                valori[r, c++] = "E0,05";
                valori[r, c++] = "E0m";
                valori[r, c++] = "E90,05";
                valori[r, c++] = "E90m";
                valori[r, c++] = "G05";
                valori[r, c++] = "Gm";
                valori[r, c++] = "Gr05";
                valori[r, c++] = "Grm";
                r++;
                // seconda riga tabella unita' di misura
                c = 0;
                // In the units row only "num" and the "[N/mm2]" in column 3 carry text; the merge
                // on cell 3 below lets that unit head all the modulus columns.
                valori[r, c++] = "num";
                valori[r, c++] = "";
                valori[r, c++] = "";
                valori[r, c++] = "[N/mm2]";
                valori[r, c++] = "";
                valori[r, c++] = "";
                valori[r, c++] = "";
                valori[r, c++] = "";
                valori[r, c++] = "";
                nMateriale = 0;
                foreach (clMaterialeLegno materiale1 in ListMateriali)
                {
                    c = 0;
                    r++;
                    nMateriale++;
                    valori[r, c++] = nMateriale.ToString();
                    testo = materiale1.classe;
                    if (materiale1.classe == "utente")
                    {
                        testo = materiale1.nome;
                    }
                    valori[r, c++] = materiale1.classe;
                    testo = "";
                    if (materiale1.classe == "utente")
                    {
                        testo = materiale1.descrizione;
                    }
                    valori[r, c++] = testo;
                    // E005 and E0m are rounded to whole numbers and the other moduli to one
                    // decimal, with no fixed format, so 630 prints "630" and 62.54 prints "62.5".
                    valori[r, c++] = Math.Round(materiale1.E005, 0).ToString();
                    valori[r, c++] = Math.Round(materiale1.E0m, 0).ToString();
                    valori[r, c++] = Math.Round(materiale1.E9005, 1).ToString();
                    valori[r, c++] = Math.Round(materiale1.E90m, 1).ToString();
                    valori[r, c++] = Math.Round(materiale1.G05, 1).ToString();
                    valori[r, c++] = Math.Round(materiale1.Gm, 1).ToString();
                    valori[r, c++] = Math.Round(materiale1.Gr05, 1).ToString();
                    valori[r, c++] = Math.Round(materiale1.Grm, 1).ToString();
                }

                // Same helper and same positional assumptions as the first table, under the id
                // tabella_materiale_legno_2; the title again gets merge with the column count,
                // here "11|1".
                stampa_xml_crea_tabella(ref Xdoc, ref XTabella, nrighe_title, ncolonne, "tabella_materiale_legno_2", larghezze_colonne, "c", tabella_borders, "caratteristiche materiale legno 2/2", "", valori);

                //
                //  UNISCO PRIME DUE CELLE PRIMA RIGA (titolo tabella)
                //
                XRiga = XTabella.ChildNodes[0].ChildNodes[0];
                ((XmlElement)XRiga).SetAttribute("merge", ncolonne.ToString() + "|1");
                ((XmlElement)XRiga).SetAttribute("style", "bold");

                //
                //  UNISCO CELLE simbolo e unita' di misura
                //
                XRiga = XTabella.ChildNodes[2].ChildNodes[3];
                ((XmlElement)XRiga).SetAttribute("merge", "100|1");

                //
                //  allineo titoli e si padri per simbolo e unita' di misura
                //
                foreach (XmlNode XRiga1 in XTabella.SelectNodes("tr"))
                {
                    // Same alignment pass as in the first table: every row except the title gets
                    // column 1 centred.
                    if (XRiga1 == XTabella.FirstChild)
                    {
                    }
                    else
                    {
                        ((XmlElement)XRiga1.ChildNodes[1]).SetAttribute("align", "c");
                    }
                }
                XtabelleMateriali.Add(XTabella);
            }
            // terza tabella dove riporto i valori di resistenza già ridotti per FC e LC
            if (LC > 0 && FC > 0)
            {

                // This paragraph and the table that follows appear only when LC and FC are both
                // positive, whatever btesto is. FC > 0 also keeps the divisions below from
                // dividing by zero.
                testo = "Si riportano di seguite i valori di resistenza ridotti (materiali esistenti) adottati nel calcolo.\n";
                stampa_xml_addText(testo, ref XParent, "", "p", 0, "", "", "", "");

                // CREO TABELLA
                // - creao titolo di tabella
                // - riga della tabella con titoli colonne
                // - colonna unita' e simbolo per tutte tranne che per classe,Pro-Lig, Pro-Ver

                XTabella = XParent.OwnerDocument.CreateElement("tabella");
                XParent.AppendChild(XTabella);
                ((XmlElement)XTabella).SetAttribute("align", "l");
                ((XmlElement)XTabella).SetAttribute("border", tabella_borders);

                // Same 13-column layout and widths as table 1, so the reduced values sit under the
                // same headers as the characteristic ones.
                ncolonne = 13;
                nrighe_title = 3 + nrighe;
                larghezze_colonne = "25|50|80|60";
                larghezze_colonna = "|35";
                for (i = 0; i < ncolonne - 4; i++)
                {
                    larghezze_colonne += larghezze_colonna;
                }

                valori = new String[nrighe_title, ncolonne];
                // The title states the reduction rule and the factors: LC prints as an integer and
                // FC with two decimals, so LC 2 and FC 1.2 give "LC = 2 e FC = 1.20", with the
                // separator following the current culture.
                valori[0, 0] = "Tabella caratteristiche materiali legno esistente : fk,rid = fk/FC" + " ; LC = " + LC.ToString() + " e FC = " + FC.ToString("0.00");
                // prima riga tabella titoli colonne
                c = 0;
                r = 1;
                valori[r, c++] = "mat.";
                valori[r, c++] = "classe";
                valori[r, c++] = "descr.";
                valori[r, c++] = "famiglia";
                valori[r, c++] = "rom";
                valori[r, c++] = "rok";
                valori[r, c++] = "fmk";
                valori[r, c++] = "ft0k";
                valori[r, c++] = "ft90k";
                valori[r, c++] = "fc0k";
                valori[r, c++] = "fc90k";
                valori[r, c++] = "fvk";
                valori[r, c++] = "frk";
                r++;
                // seconda riga tabella unita' di misura
                c = 0;
                valori[r, c++] = "num";
                valori[r, c++] = "";
                valori[r, c++] = "";
                valori[r, c++] = "";
                valori[r, c++] = "[kg/m3]";
                valori[r, c++] = "";
                valori[r, c++] = "[N/mm2]";
                valori[r, c++] = "";
                valori[r, c++] = "";
                valori[r, c++] = "";
                valori[r, c++] = "";
                valori[r, c++] = "";
                valori[r, c++] = "";
                nMateriale = 0;
                foreach (clMaterialeLegno materiale1 in ListMateriali)
                {
                    c = 0;
                    r++;
                    nMateriale++;
                    valori[r, c++] = nMateriale.ToString();
                    testo = materiale1.classe;
                    if (materiale1.classe == "utente")
                    {
                        testo = materiale1.nome;
                    }
                    valori[r, c++] = materiale1.classe;
                    testo = "";
                    if (materiale1.classe == "utente")
                    {
                        testo = materiale1.descrizione;
                    }
                    valori[r, c++] = testo;
                    valori[r, c++] = materiale1.famiglia;
                    // Densities are copied unreduced; only the seven strength columns are divided
                    // by FC.
                    valori[r, c++] = Math.Round(materiale1.rom, 0).ToString();
                    valori[r, c++] = Math.Round(materiale1.rok, 0).ToString();
                    // Each strength is divided by FC and then rounded to one decimal without a
                    // fixed format. fmk 24 with FC 1.35 gives 17.777…, printed "17.8", but with FC
                    // 1.2 it gives exactly 20, printed "20" rather than the "20.0" of table 1.
                    valori[r, c++] = Math.Round(materiale1.fmk/FC, 1).ToString();
                    valori[r, c++] = Math.Round(materiale1.ft0k/FC, 1).ToString();
                    valori[r, c++] = Math.Round(materiale1.ft90k/FC, 1).ToString();
                    valori[r, c++] = Math.Round(materiale1.fc0k/FC, 1).ToString();
                    valori[r, c++] = Math.Round(materiale1.fc90k/FC, 1).ToString();
                    valori[r, c++] = Math.Round(materiale1.fvk/FC, 1).ToString();
                    valori[r, c++] = Math.Round(materiale1.frk/FC, 1).ToString();
                }
                // Built under the id tabella_materiale_legno_3; the title merge, units merges and
                // alignment that follow rely on the same row and cell positions as table 1.
                stampa_xml_crea_tabella(ref Xdoc, ref XTabella, nrighe_title, ncolonne, "tabella_materiale_legno_3", larghezze_colonne, "c", tabella_borders, "caratteristiche materiale legno 1/2", "", valori);

                //
                //  UNISCO PRIME DUE CELLE PRIMA RIGA (titolo tabella)
                //
                XRiga = XTabella.ChildNodes[0].ChildNodes[0];
                ((XmlElement)XRiga).SetAttribute("merge", ncolonne.ToString() + "|1");
                ((XmlElement)XRiga).SetAttribute("style", "bold");

                //
                //  UNISCO CELLE simbolo e unita' di misura
                //
                XRiga = XTabella.ChildNodes[2].ChildNodes[6];
                ((XmlElement)XRiga).SetAttribute("merge", "100|1");
                // Cell indices 4 and 6 match those of table 1 because the column order is
                // identical.
                XRiga = XTabella.ChildNodes[2].ChildNodes[4];
                ((XmlElement)XRiga).SetAttribute("merge", "2|1");

                //
                //  allineo titoli e si padri per simbolo e unita' di misura
                //
                foreach (XmlNode XRiga1 in XTabella.SelectNodes("tr"))
                {
                    if (XRiga1 == XTabella.FirstChild)
                    {
                    }
                    else
                    {
                        ((XmlElement)XRiga1.ChildNodes[1]).SetAttribute("align", "c");
                    }
                }
                XtabelleMateriali.Add(XTabella);
            }
            // The result is always an empty string; the tables and paragraphs exist only as nodes
            // appended to XParent.
            return "";
        }
    }
}
