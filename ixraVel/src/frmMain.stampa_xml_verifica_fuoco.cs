/*
 * Builds the fire-resistance section of a connection report as XML tables under unione.xStampa,
 * and offers a save dialog for exporting a drawing as DXF or DWG. The report method fills a string
 * grid for each table and hands it to stampa_xml_crea_tabella. It then walks the generated row and
 * cell nodes to add merge, alignment and bold attributes. Each table is looked up again by its
 * nome attribute, so a later run empties and refills a table it finds instead of appending
 * another. Values come from unione.Fuoco, and the third table appears only when tipo_verifica is
 * 0.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using AxVDProLib5;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Fills the tables tabella_verifica_fuoco_1 to _4 in unione.xStampa, creating nodes
        /// through unione.XmlDoc; the nome_tab argument is replaced by these fixed names. Returns
        /// with nothing written when unione, its xVerifiche or its Fuoco is null.
        /// </summary>
        private void stampa_xml_verifica_fuoco(ref clUnione unione, string nome_tab, bool addTitle , ref XmlNode XParent , bool b_sintesi , bool b_legenda  )
        {
            if (unione == null) return;
            if (unione.xVerifiche == null) return;
            if (unione.Fuoco == null) return;

            string tabella_borders = StampaSetting_Gen.tabella_borders;
            string tabella_align = "l";
            String s = "";
            string ss = "";
            int ix=0, ri, ci;
            int ii;
            string[,] tabdati;
            XmlNode xNode_verifica, xnode=null, xNode_tabella=null;
            string str_status_verifica = "";
            
            
            if (XParent == null) XParent = unione.xStampa;

            xNode_verifica = unione.xVerifiche.SelectSingleNode("Verifica_fuoco");
            nome_tab = "tabella_verifica_fuoco_1";
            // The XPath matches a direct tabella child whose nome equals nome_tab. RemoveAll on a
            // match drops both its children and its attributes, which is why align, border and
            // colsw are set again below.
            XmlNode XnodeTabella = unione.xStampa.SelectSingleNode("tabella[@nome='" + nome_tab + "']");
            if (XnodeTabella != null) XnodeTabella.RemoveAll();
            else
            {
                // The heading, intro and overall result paragraphs are appended only when the
                // table was not found, so rerunning the method keeps a single copy of them ahead
                // of the table.
                if (addTitle == true)
                {
                    s = "VERIFICA RESISTENZA AL FUOCO CONNESSIONE";
                    xnode = stampa_xml_addText(s, ref unione.xStampa, "", "H1", 0, "", "l");
                    ((XmlElement)xnode).SetAttribute("insertafter", "");

                    s = "Si riportano di seguito le verifiche di resistenza al fuoco della connessione.\n";
                    xnode = stampa_xml_addText(s, ref unione.xStampa, "", "p", 0, "", "l");

                    s = "Risultati generali verifiche : ";
                    // A status_verifica of 1 or more reads as passed: 1 gives "VERIFICATO" and 0.8
                    // gives "NON VERIFICA". The two tests are complementary, so exactly one suffix
                    // is added.
                    if (unione.Fuoco.status_verifica >= 1) s += " VERIFICATO";
                    if (unione.Fuoco.status_verifica < 1) s += " NON VERIFICA";
                    xnode = stampa_xml_addText(s, ref unione.xStampa, "", "p", 0, "bold", "l");
                    xnode = stampa_xml_addText("", ref unione.xStampa, "", "p", 0, "", "l");
                }


                XnodeTabella = unione.XmlDoc.CreateElement("tabella"); 
                xNode_tabella = XnodeTabella;
                unione.xStampa.AppendChild(xNode_tabella);
            }
            xNode_tabella = XnodeTabella;

            // tabdati is indexed [row, column]: ci counts rows and ri counts columns. Here that is
            // a two-by-two grid whose column widths match the two entries of colsw.
            ci = 2; ri = 2;
            tabdati = new string[ci, ri];
            ((XmlElement)xNode_tabella).SetAttribute("align", tabella_align);
            ((XmlElement)xNode_tabella).SetAttribute("border", tabella_borders);
            ss = "100|400";
            ((XmlElement)xNode_tabella).SetAttribute("colsw", ss);
            ii = 0;ix = 0;

            tabdati[0, 0] = "Norma di riferimento";
            tabdati[0, 1] = "UNI EN 1995-1-2";

            tabdati[1, 0] = "riferimenti";
            s = "- §2.3 Valori di progetto delle proprietà e delle resistenze del materiale (rif. 2.3)\n";
            // The §6.4 line is listed only for tipo_verifica 0, the same case that adds the
            // distance table further down.
            if (unione.Fuoco.tipo_verifica == 0) s += "- §6.4 Regole semplificate per viti caricate assialmente";
            tabdati[1, 1] = s;

            foreach (XmlNode x in unione.xVerifiche.SelectNodes("Verifica_fuoco/verifica"))
            {
                break;
            }
            stampa_xml_crea_tabella (ref unione.XmlDoc, ref xNode_tabella, ci, ri, nome_tab, ss, "l", tabella_borders, "verifica resistenza al fuoco", "", tabdati);
            // The code below indexes the generated table as ChildNodes[row].ChildNodes[column],
            // following the layout of tabdati.
            xnode = xNode_tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)xnode).SetAttribute("stely", "");
            // Left-aligns the first and last cell of each row; with two columns, these are every
            // cell.
            for (ix = 0; ix < ci; ix++)
            {
                xnode = xNode_tabella.ChildNodes[ix].ChildNodes[0];
                ((XmlElement)xnode).SetAttribute("align", "l");
                xnode = xNode_tabella.ChildNodes[ix].ChildNodes[ri-1];
                ((XmlElement)xnode).SetAttribute("align", "l");
            }



            nome_tab = "tabella_verifica_fuoco_2";
            xNode_tabella = unione.xStampa.SelectSingleNode("tabella[@nome='" + nome_tab + "']");
            if (xNode_tabella != null) xNode_tabella.RemoveAll();
            if (xNode_tabella == null)
            {
                s = "";
                xnode = stampa_xml_addText(s, ref unione.xStampa, "", "p", 0, "", "l");

                xNode_tabella = unione.XmlDoc.CreateElement("tabella");
                unione.xStampa.AppendChild(xNode_tabella);
            }

            // Six rows of three columns: a bold title row, then treq, esposizione, eta, kmod,f and
            // gM,f, each given as label, value and description.
            ci = 6; ri = 3;
            tabdati = new string[ci, ri];

            ((XmlElement)xNode_tabella).SetAttribute("align", tabella_align);
            ((XmlElement)xNode_tabella).SetAttribute("border", tabella_borders);
            ss = "100|60|340";
            ((XmlElement)xNode_tabella).SetAttribute("colsw", ss);
            ii = 0;
            ix = 0;

            tabdati[0, 0] = "Parametri di verifica";
            ix++; ii = 0;
            tabdati[ix, ii++] = "treq [min]";
            // For a treq of 60, the value cell reads "60 (R60)".
            tabdati[ix, ii++] = "" + unione.Fuoco.treq + " (R" + unione.Fuoco.treq + ")";
            tabdati[ix, ii++] = "Tempo di resistenza richiesto";

            ix++; ii = 0;
            tabdati[ix, ii++] = "esposizione";
            tabdati[ix, ii++] = unione.Fuoco.esposizione_descr;
            tabdati[ix, ii++] = "";

            ix++; ii = 0;
            tabdati[ix, ii++] = "eta";
            // eta keeps three decimals with default formatting. kmod and gM use the format strings
            // from clFunctionsGen.string_format_decimale for one and two decimals.
            tabdati[ix, ii++] = Math.Round(unione.Fuoco.eta, 3).ToString();
            tabdati[ix, ii++] = "fattore di riduzione secondo 2.3 calcolato secondo 6.11 - §6.4";

            ix++; ii = 0;
            tabdati[ix, ii++] = "kmod,f";
            tabdati[ix, ii++] = Math.Round(unione.Fuoco.kmod, 1).ToString(clFunctionsGen.string_format_decimale(1));
            tabdati[ix, ii++] = "fattore di riduzione per carico di incendio";

            ix++; ii = 0;
            tabdati[ix, ii++] = "gM,f";
            tabdati[ix, ii++] = Math.Round(unione.Fuoco.gM, 2).ToString(clFunctionsGen.string_format_decimale(2));
            tabdati[ix, ii++] = "coeff. parziale sicurezza del materiale legno per combinazione eccezionale/fuoco";
            

            stampa_xml_crea_tabella(ref unione.XmlDoc, ref xNode_tabella, ci, ri, nome_tab, ss, "c", tabella_borders, "verifica resistenza al fuoco", "", tabdati);

            // The first number of merge is the column count ri, so "3|1" stretches the title over
            // the whole row.
            xnode = xNode_tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)xnode).SetAttribute("merge", ri.ToString() + "|1");
            ((XmlElement)xnode).SetAttribute("style", "bold");
            ((XmlElement)xnode).SetAttribute("align", "c");
            // Row 2 is esposizione, whose description is empty, so its value cell is merged over
            // two columns to take the description's place.
            xnode = xNode_tabella.ChildNodes[2].ChildNodes[1];
            ((XmlElement)xnode).SetAttribute("merge", (ri-1).ToString() + "|1");


            for (ix = 1; ix < ci; ix++)
            {
                // The esposizione value is a text description in a merged cell, so it is
                // left-aligned rather than keeping the "c" passed when the table was created.
                if (tabdati[ix, 0].Trim() == "esposizione" && tabdati[ix, 2].Trim() == "")
                {
                    xnode = xNode_tabella.ChildNodes[ix].ChildNodes[1];
                    ((XmlElement)xnode).SetAttribute("align", "l");
                }
                
                xnode = xNode_tabella.ChildNodes[ix].ChildNodes[ri - 1];
                ((XmlElement)xnode).SetAttribute("align", "l");
            }

            // Distance table, built only for tipo_verifica 0. It has seven rows of three columns:
            // title, a1, a2, a2,min, a3, a3,min and a status row.
            if (unione.Fuoco.tipo_verifica == 0) 
            {
                nome_tab = "tabella_verifica_fuoco_3";
                xNode_tabella = unione.xStampa.SelectSingleNode("tabella[@nome='" + nome_tab + "']");
                if (xNode_tabella != null) xNode_tabella.RemoveAll();
                if (xNode_tabella == null)
                {
                    s = "";
                    xnode = stampa_xml_addText(s, ref unione.xStampa, "", "p", 0, "", "l");

                    xNode_tabella = unione.XmlDoc.CreateElement("tabella");
                    unione.xStampa.AppendChild(xNode_tabella);
                }

                ci = 7; ri = 3;
                tabdati = new string[ci, ri];

                ((XmlElement)xNode_tabella).SetAttribute("align", tabella_align);
                ((XmlElement)xNode_tabella).SetAttribute("border", tabella_borders);
                ss = "100|60|340";
                ((XmlElement)xNode_tabella).SetAttribute("colsw", ss);
                ii = 0;
                ix = 0;
                str_status_verifica = "";
                // Only the exact values 0 and 1 add a title suffix; any other
                // status_verifica_distanza leaves the title bare. The status row below tests
                // against 1 instead, so a value of 2 gives no suffix but "VERIFICATO" in the row.
                if (unione.Fuoco.status_verifica_distanza == 0) str_status_verifica = " (NON VERIFICA)";
                if (unione.Fuoco.status_verifica_distanza == 1) str_status_verifica = " (VERIFICATO)";

                tabdati[0, 0] = "Verifica distanze minime " + str_status_verifica;
                ix++; ii = 0;
                tabdati[ix, ii++] = "a1 ";
                tabdati[ix, ii++] = Math.Round(unione.Fuoco.unioni_v64_a1, 1).ToString() ?? "";
                tabdati[ix, ii++] = "distanza minima connettori dal bordo laterale travi [mm]";

                ix++; ii = 0;
                tabdati[ix, ii++] = "a2 ";
                tabdati[ix, ii++] = Math.Round(unione.Fuoco.unioni_v64_a2, 1).ToString() ?? "";
                tabdati[ix, ii++] = "distanza massima connettori dal bordo laterale travi [mm]";

                ix++; ii = 0;
                tabdati[ix, ii++] = "a2,min = a1 + 40 ";
                tabdati[ix, ii++] = Math.Round(unione.Fuoco.unioni_v64_a2_min, 1).ToString() ?? "";
                tabdati[ix, ii++] = "valore minimo a2 ammissibile (rif. 6.9) [mm]";

                ix++; ii = 0;
                tabdati[ix, ii++] = "a3";
                tabdati[ix, ii++] = Math.Round(unione.Fuoco.unioni_v64_a3, 1).ToString() ?? "";
                tabdati[ix, ii++] = "distanza massima connettori dal bordo inferiore travi [mm]";

                ix++; ii = 0;
                tabdati[ix, ii++] = "a3,min = a1 + 20 ";
                tabdati[ix, ii++] = Math.Round(unione.Fuoco.unioni_v64_a3_min, 1).ToString() ?? "";
                tabdati[ix, ii++] = "valore minimo a3 ammissibile (rif. 6.10) [mm]";
                ix++; ii = 0;
                // Remembers the status row, here index 6 = ci - 1, so it can be bolded and skipped
                // by the alignment loop.
                int ix_verifica_risult = ix;
                tabdati[ix, ii++] = "status verifica";
                str_status_verifica = "";
                if (unione.Fuoco.status_verifica_distanza >= 1) str_status_verifica = "VERIFICATO";
                if (unione.Fuoco.status_verifica_distanza  < 1) str_status_verifica = "NON VERIFICA";
                // The condition text is appended whatever the outcome, for example "NON VERIFICA
                // (a2 > a2,min ;  a3 > a3,min)".
                str_status_verifica += "  (a2 > a2,min ;  a3 > a3,min)";
                tabdati[ix, ii++] = str_status_verifica;
                tabdati[ix, ii++] = "";

                stampa_xml_crea_tabella(ref unione.XmlDoc, ref xNode_tabella, ci, ri, nome_tab, ss, "c", tabella_borders, "verifica resistenza al fuoco", "", tabdati);

                xnode = xNode_tabella.ChildNodes[0].ChildNodes[0];
                ((XmlElement)xnode).SetAttribute("merge", ri.ToString() + "|1");
                ((XmlElement)xnode).SetAttribute("style", "bold");
                ((XmlElement)xnode).SetAttribute("align", "c");

                // The status value spans the last two columns, which is why the loop below leaves
                // that row's last cell alone.
                xnode = xNode_tabella.ChildNodes[ci - 1].ChildNodes[1];
                ((XmlElement)xnode).SetAttribute("merge", (ri - 1).ToString() + "|1");
                ((XmlElement)xnode).SetAttribute("style", "bold");
                ((XmlElement)xnode).SetAttribute("font", "bold");
                ((XmlElement)xnode).SetAttribute("align", "l");
                xnode = xNode_tabella.ChildNodes[ci - 1].ChildNodes[0];
                ((XmlElement)xnode).SetAttribute("font", "bold");

                xnode = xNode_tabella.ChildNodes[ix_verifica_risult];
                ((XmlElement)xnode).SetAttribute("font", "bold");
                for (ix = 1; ix < ci; ix++)
                {
                    if (ix != ix_verifica_risult)
                    {
                        xnode = xNode_tabella.ChildNodes[ix].ChildNodes[ri - 1];
                        ((XmlElement)xnode).SetAttribute("align", "l");
                    }
                }
            }
            
            
                

            

            

            nome_tab = "tabella_verifica_fuoco_4";
            xNode_tabella = unione.xStampa.SelectSingleNode("tabella[@nome='" + nome_tab + "']");
            if (xNode_tabella != null) xNode_tabella.RemoveAll();
            if (xNode_tabella == null)
            {
                s = "";
                xnode = stampa_xml_addText(s, ref unione.xStampa, "", "p", 0, "", "l");

                xNode_tabella = unione.XmlDoc.CreateElement("tabella");
                unione.xStampa.AppendChild(xNode_tabella);
            }

            // StartsWith counts both "tabVerificaR" and "tabVerificaRExtra" entries. The row total
            // therefore covers the title, the R rows, c.sic., status and the Extra rows: with two
            // R entries and one Extra entry, ci = 3 + 3 = 6.
            int nr_verifiche_search=0;
            foreach (string[] str_search in unione.Fuoco.ListDatiVerifica)
            {
                if (str_search[0].StartsWith("tabVerificaR")) nr_verifiche_search++;
            }
            ci = 3 + nr_verifiche_search; ri = 3;
            tabdati = new string[ci, ri];

            ((XmlElement)xNode_tabella).SetAttribute("align", tabella_align);
            ((XmlElement)xNode_tabella).SetAttribute("border", tabella_borders);
            ss = "100|60|340";
            ((XmlElement)xNode_tabella).SetAttribute("colsw", ss);
            ii = 0;
            ix = 0;
            str_status_verifica = "";
            // The same status_verifica_resistenza is printed below as the safety coefficient, so
            // the title reads passed from 1.00 upward.
            if (unione.Fuoco.status_verifica_resistenza < 1) str_status_verifica = " (NON VERIFICA)";
            if (unione.Fuoco.status_verifica_resistenza >= 1) str_status_verifica = " (VERIFICATO)";

            tabdati[0, 0] = "Verifica resistenza connessione   " + str_status_verifica;
            

            // Entries tagged exactly "tabVerificaR" with at least two elements become rows in list
            // order. Element 1 is the label, element 2 the value and element 3 the description
            // when present.
            foreach (string[] str_array in unione.Fuoco.ListDatiVerifica)
            {
                if (str_array == null) continue;
                if (str_array.Length < 2) continue;
                if (str_array[0] != "tabVerificaR") continue;
                ix++; ii = 0;
                tabdati[ix, ii++] = str_array[1];            if (str_array.Length > 2) tabdati[ix, ii++] = str_array[2];             if (str_array.Length > 3) tabdati[ix, ii++] = str_array[3];
            }

            // The coefficient row and then the status row follow the R rows. The status row's
            // third cell is not filled, because its value cell is later merged over it.
            ix++; ii = 0;
            tabdati[ix, ii++] = "c.sic.";
            // For example, 1.234 rounds to 1.23, and being at least 1 it yields "VERIFICATO" in
            // the title and " VERIFICA" in the status row.
            tabdati[ix, ii++] = Math.Round(unione.Fuoco.status_verifica_resistenza, 2).ToString(clFunctionsGen.string_format_decimale(2)) ?? "";
            tabdati[ix, ii++] = "coeff. di sicurezza verifica al fuoco";

            ix++; ii = 0;
            int i_status_verifica = ix;
            str_status_verifica = "";
            if (unione.Fuoco.status_verifica_resistenza >= 1) str_status_verifica = " VERIFICA" ;
            else str_status_verifica = "NON VERIFICA" ;
            tabdati[ix, ii++] = "status verifica";
            tabdati[ix, ii++] =  str_status_verifica ;
            // Extra entries go after the status row. ix_start keeps the row of the first one, so
            // the styling pass can walk them again.
            int nr_verifiche = 0, ix_start = -1;
            foreach (string[] str_array in unione.Fuoco.ListDatiVerifica)
            {

                if (str_array == null) continue;
                if (str_array.Length < 2) continue;
                if (str_array[0] != "tabVerificaRExtra") continue;
                ix++;
                if (ix_start == -1) ix_start = ix;
                ii = 0;
                // A line break and a space are put before each Extra label.
                tabdati[ix, ii++] = "\n " + str_array[1]; if (str_array.Length > 2) tabdati[ix, ii++] = str_array[2]; if (str_array.Length > 3) tabdati[ix, ii++] = str_array[3];
                nr_verifiche++;
            }

            stampa_xml_crea_tabella(ref unione.XmlDoc, ref xNode_tabella, ci, ri, nome_tab, ss, "c", tabella_borders, "verifica resistenza al fuoco", "", tabdati);
            xnode = xNode_tabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)xnode).SetAttribute("merge", ri.ToString() + "|1");
            ((XmlElement)xnode).SetAttribute("style", "bold");
            ((XmlElement)xnode).SetAttribute("align", "c");
            for (ix = 1; ix < ci; ix++)
            {
                xnode = xNode_tabella.ChildNodes[ix].ChildNodes[ri - 1];
                ((XmlElement)xnode).SetAttribute("align", "l");
            }

            // i_status_verifica points at the status row. Its value is merged across the last two
            // columns and bolded, and its label is bolded too.
            xnode = xNode_tabella.ChildNodes[i_status_verifica].ChildNodes[1];
            ((XmlElement)xnode).SetAttribute("merge", (ri-1).ToString() + "|1");
            ((XmlElement)xnode).SetAttribute("font", "bold");
            ((XmlElement)xnode).SetAttribute("align", "l");
            xnode = xNode_tabella.ChildNodes[i_status_verifica].ChildNodes[0];
            ((XmlElement)xnode).SetAttribute("font", "bold");
            // This pass uses the same filter as the fill loop, so ix steps through exactly the
            // Extra rows. When there are none, the body does not run and ix_start of -1 is not
            // used as an index.
            ix = ix_start;
            foreach (string[] str_array in unione.Fuoco.ListDatiVerifica)
            {
                if (str_array == null) continue;
                if (str_array.Length < 2) continue;
                if (str_array[0] != "tabVerificaRExtra") continue;
                
                // An Extra entry with two or three elements leaves trailing cells empty. Its last
                // filled cell, at index Length - 2, gets merge "3|1"; with two elements, the label
                // in cell 0 spans the whole row.
                if (str_array.Length < ri+1)
                {
                    xnode = xNode_tabella.ChildNodes[ix].ChildNodes[str_array.Length - 2];
                    ((XmlElement)xnode).SetAttribute("merge", ri.ToString() + "|1");
                    ((XmlElement)xnode).SetAttribute("align", "l");
                }
                ix++;
            }


            
        }



        /// <summary>
        /// Asks for a target file and passes its path to stampa_dxf together with the drawing
        /// control. It returns without doing anything when check_auth_CP_VD1(true) gives a negative
        /// value or the dialog is cancelled.
        /// </summary>
        public void stampa_DXF(string formato, ref AxVDPro VD)
        {
            int test = check_auth_CP_VD1(true);
            if (test < 0)
            {
                return;
            }
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = "dxf";
            dialog.Filter = "DXF 2004 (*.dxf)|*.dxf";
            // formato picks the filter: "dwg" offers only DWG, "dwgdxf" offers DXF first and DWG
            // second, and any other value keeps the DXF-only filter. Only the file name, not
            // formato, reaches stampa_dxf.
            if (formato == "dwg") dialog.Filter = "DWG 2004 (*.dwg)|*.dwg";

            if (formato == "dwgdxf") dialog.Filter = "DXF 2004 (*.dxf)|*.dxf|DWG 2004 (*.dwg)|*.dwg";

            dialog.RestoreDirectory = true;
            dialog.Title = "salva disegno DXF/DWG";
            // The dialog opens in the application's startup folder. RestoreDirectory puts the
            // process's current directory back after the user browses elsewhere.
            dialog.InitialDirectory = Application.StartupPath;
            if (dialog.ShowDialog() != DialogResult.OK) return;
            // The chosen name is passed on only when the dialog is confirmed.
            stampa_dxf(dialog.FileName, ref VD);
        }
        

    }
}
