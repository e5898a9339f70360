/*
 * Builds the Teta (geometric non-linearity) section of an XML print document for a platform-frame
 * structure: a heading, an explanatory paragraph comparing T1 with Tc, a table with one row per
 * floor and, when Teta max is below 0.1, a closing note. Teta_print and Teta_status() decide
 * whether the section is skipped silently, printed directly, or offered to the user through a
 * Yes/No message box. Paragraphs are added through stampa_xml_addText and the table grid through
 * stampa_xml_crea_tabella, after which the first two rows of the generated table are restyled. An
 * error inside the body is shown and the method still returns true; only an error outside that
 * inner block returns false.
 */
using System;

using System.Xml;

using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionStampa
    {
        /// <summary>
        /// Returns true when the section is written or skipped, and false only when the outer catch
        /// runs; align and border are copied onto the table and the paragraphs.
        /// </summary>
        public static Boolean stampa_xml_relazione_struttura_Teta(ref clStruttura_platform_frame struttura_platformframe, bool blegenda, ref clProgetto Progetto, ref XmlNode xStampa,
            string align, string border, string styleH1, string num_parag)
        {
            try
            {
                XmlNode xCurr;
                XmlNode xTabella;
                XmlDocument xdoc;

                int ncol, nrow;
                string strnome_tabella, stringa;

                int i, k;

                string[,] valori;
                int nPiani;

                xdoc = xStampa.OwnerDocument;

                // Teta_print 1 with a status other than 1 skips the section without asking. A
                // status of 1 always prints, whatever Teta_print holds.
                if (struttura_platformframe.Teta_print == 1 && struttura_platformframe.Teta_status() != 1)
                {
                    return true;
                }
                // Teta_print -1 asks first; any other Teta_print value with a status other than 1
                // prints without asking.
                if (struttura_platformframe.Teta_print == -1 && struttura_platformframe.Teta_status() != 1)
                {
                    stringa = "Il controllo dela fattote Teta (effetti delle non linearità geometriche) secondo la [7.3.3] è negativo:\n";
                    stringa += "Teta = " + Math.Round(struttura_platformframe.Teta_max, 3).ToString() + "\n";
                    stringa += "esito controllo : " + struttura_platformframe.Teta_string_result()+"\n";
                    stringa += "\n Vuoi inserire in stampa i dati relativi al fattore Teta?";
                    DialogResult dr = MessageBox.Show(stringa, "Stampa fattore Teta [7.3.3]", 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.No)
                    {
                        // Setting Teta_print to 1 makes a later call with the same status return
                        // at the first check, so the question is not repeated.
                        struttura_platformframe.Teta_print = 1;
                        return true;
                    }
                }

                strnome_tabella = "";
                stringa = "\nEffetti delle non linearità geometriche [par. 7.3.1]";
                // The blank paragraph that follows separates the H2 heading from the explanation.
                xCurr = stampa_xml_addText(stringa, ref xStampa, strnome_tabella, "H2", 0, "", "l", border, "");
                ((XmlElement)xCurr).SetAttribute("insertafter", "");

                xCurr = stampa_xml_addText("", ref xStampa, strnome_tabella, "", 0, "", "l", border, "");


                nPiani = struttura_platformframe.Piani.Count;
                try
                {
                    stringa = "Si riportano di seguite i valori del fattore θ per i singoli piani calcolato secondo la formula 7.3.3 delle NTC 2018, dove:\n";
                    stringa += "- P = carico verticale totale al piano, incluso struttura sovrastante\n";
                    stringa += "- V = forza sismica orizzontale totale derivante da analisi con fattore q (*)\n";
                    stringa += "- dE = µd·dEc = spostamento massimo di piano calcolato secondo le 7.2.8/9 (*)\n";
                    stringa += "- T1 = " + Math.Round(Progetto.ParametriCalcolo.T1, 4).ToString() + " sec";
                    // Two separate tests rather than if/else: for ordinary numbers exactly one
                    // comparator is written, e.g. T1 = 0.45 and Tc[2] = 0.5 gives " < Tc,slv = 0.5
                    // sec."; if either value is NaN, neither comparator is written.
                    if (Progetto.ParametriCalcolo.T1 >= Progetto.ParametriCalcolo.Tc[2])
                    {
                        stringa += " >= Tc,slv = ";
                    }
                    if (Progetto.ParametriCalcolo.T1 < Progetto.ParametriCalcolo.Tc[2])
                    {
                        stringa += " < Tc,slv = ";
                    }
                    stringa += Math.Round(Progetto.ParametriCalcolo.Tc[2], 4).ToString() + " sec.\n";
                    stringa += "(*) sono qui riportati i valori di inviluppo relativi alla condizione che restituisce Teta,max per il piano.\n\n";

                    xCurr = stampa_xml_addText(stringa, ref xStampa, "", "p", 0, "", "l", border, "");
                    ((XmlElement)xCurr).SetAttribute("insertafter", "");
                    // AppendChild places the paragraph as the last child of xStampa, so the table
                    // appended next follows it.
                    xStampa.AppendChild(xCurr);

                    #region tabella dati fattore Teta
                    strnome_tabella = "tabella_Teta_1";
                    // An existing table with the same nome is reused and its attributes are
                    // overwritten, so repeated printing does not add a second table.
                    xTabella = xStampa.SelectSingleNode("tabella[@nome='" + strnome_tabella + "']");

                    if (xTabella == null)
                    {
                        xTabella = xdoc.CreateElement("tabella");
                        xStampa.AppendChild(xTabella);
                    }

                    ((XmlElement)xTabella).SetAttribute("align", align);
                    ((XmlElement)xTabella).SetAttribute("border", border);
                    ((XmlElement)xTabella).SetAttribute("nome", strnome_tabella);
                    ncol = 7;
                    // Builds seven equal widths, "50|50|50|50|50|50|50", one per column.
                    stringa = "50";
                    for (i = 1; i < ncol; i++) { stringa += "|50"; }
                    ((XmlElement)xTabella).SetAttribute("colsw", stringa);
                    // Three header rows (title, names, units) plus one per floor; 4 floors give 7
                    // rows. In the title row only cell 0 is filled, and the rest stay null until
                    // the cell is merged below.
                    nrow = 3 + nPiani;
                    valori = new String[nrow, ncol];
                    i = 0; k = 0;
                    valori[0, 0] = "fattore Teta [7.3.3] - θmax = " + Math.Round(struttura_platformframe.Teta_max, 3).ToString();
                    i = 1; k = 0;
                    valori[i, k++] = "piano";
                    valori[i, k++] = "h,interp";
                    valori[i, k++] = "P";
                    valori[i, k++] = "V";
                    valori[i, k++] = "dE";
                    valori[i, k++] = "dEc";
                    valori[i, k++] = "θ";
                    i = 2; k = 0;
                    valori[i, k++] = "num.";
                    valori[i, k++] = "[m]";
                    valori[i, k++] = "[kN]";
                    valori[i, k++] = "[kN]";
                    valori[i, k++] = "[mm]";
                    valori[i, k++] = "[mm]";
                    valori[i, k++] = "min.";

                    // Floor rows start at index 3 in list order. From the headers, valori2 holds θ
                    // at [0], V at [1], dEc at [2] and dE at [3], so the dE column reads index 3
                    // before dEc reads index 2.
                    foreach (clPiano piano in struttura_platformframe.Piani)
                    {
                        i += 1; k = 0;
                        double[] valori2;
                        valori2 = piano.Teta(Progetto.ParametriCalcolo.mi_7333());
                        valori[i, k++] = piano.numero.ToString();
                        // Height is divided by 1000 to get metres, e.g. 3200 becomes "3.20"; θ is
                        // rounded to 4 decimals but formatted with 3.
                        valori[i, k++] = Math.Round(piano.h_interpiano / 1000d, 2).ToString("0.00");
                        valori[i, k++] = Math.Round(piano.Peso_tot, 2).ToString("0.00");
                        valori[i, k++] = Math.Round(valori2[1], 2).ToString("0.00");
                        valori[i, k++] = Math.Round(valori2[3], 2).ToString("0.00");
                        valori[i, k++] = Math.Round(valori2[2], 2).ToString("0.00");
                        valori[i, k++] = Math.Round(valori2[0], 4).ToString("0.000");
                    }

                    // stringa still holds the column-width list at this point, and the row count
                    // is recomputed as nPiani + 3 to match valori.
                    stampa_xml_crea_tabella(ref xdoc, ref xTabella, (nPiani + 3), valori.GetLength(1),
                        strnome_tabella, stringa, "c", border, strnome_tabella, "", valori);
                    // This indexing relies on rows being child nodes of the table and cells
                    // children of the rows. The title cell is merged across all 7 columns ("7|1").
                    xCurr = xTabella.ChildNodes[0].ChildNodes[0];
                    ((XmlElement)xCurr).SetAttribute("merge", ncol.ToString() + "|1");
                    ((XmlElement)xCurr).SetAttribute("style", "bold");
                    ((XmlElement)xCurr).SetAttribute("align", "c");
                    // Bolds and centres the column-name row; the units row keeps its default
                    // style.
                    for (i = 0; i < ncol; i++)
                    {
                        xCurr = xTabella.ChildNodes[1].ChildNodes[i];
                        ((XmlElement)xCurr).SetAttribute("align", "c");
                        ((XmlElement)xCurr).SetAttribute("style", "bold");
                    }
                    #endregion

                    stringa = "";
                    xCurr = stampa_xml_addText(stringa, ref xStampa, "", "p", 0, "", "l", border, "");
                    ((XmlElement)xCurr).SetAttribute("insertafter", "");

                    // Only the negligible case gets a closing note; for 0.1 and above, no
                    // conclusion text is added.
                    if (struttura_platformframe.Teta_max < 0.1)
                    {
                        stringa = "θmax = " + Math.Round(struttura_platformframe.Teta_max, 3).ToString() + " < 0.1 : ";
                        stringa += "gli effetti delle non linearità geometriche possono essere trascurati.\n";
                        xCurr = stampa_xml_addText(stringa, ref xStampa, "", "p", 0, "b", "l", border, "");
                        ((XmlElement)xCurr).SetAttribute("insertafter", "");
                    }

                }
                catch (Exception e)
                {
                    // Showing the error here still lets the trailing paragraph below be added and
                    // the method return true, so a partly built section stays in the document.
                    MessageBox.Show("Errore in fase di stampa del fattore Teta:\n\n" + e.Message);
                }
                // Unlike the other calls, this one passes null as the last argument instead of "".
                xCurr = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border, null);

                return true;
            }
            catch (Exception e)
            {
                // Reached only for errors outside the inner block, such as while reading the owner
                // document or during the initial prompt.
                MessageBox.Show("Errore in fase di stampa del fattore Teta:\n\n" + e.Message);
                return false;
            }
        }
    }
}
