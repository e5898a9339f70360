/*
 * Builds print-layout XML for a joint and its checks: testo and tabella elements with tr/td
 * children and attributes such as colsw, merge, img, size and style, placed under the print nodes
 * of a clUnione. stampa_xml_crea_tabella is the shared builder. It writes a table's attributes and
 * fills rows from a 2D string array, and the other methods then restyle single cells by position
 * through ChildNodes, so it expects an empty table element. Page size, margins, border style and
 * image settings come from StampaSetting_Gen. The weld-check table is rebuilt under a fixed name
 * and then passed, with the extra-print node, to stampa_report_RTF.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {

        //-------------------------------------------------------
        #region STAMPA
        //-------------------------------------------------------
        #region STAMPA AUTO XML

        //-------------------------------------------------------


        private XmlNode stampa_xml_addText(string testo, ref XmlNode XParent, string newpage,
            string classe, int size = 0, string style = "", string align = "", string extra = "")
        {

            string imgTitle = StampaSetting_Gen.tabella_borders;

            // Creates a testo element under XParent, in XParent's own document, and returns it;
            // with a null parent nothing is built and null comes back. class and style are always
            // written, even when empty; size only when above zero, newpage only for exactly "1",
            // align only when non-empty.
            if (XParent == null)
                return null;

            XmlNode xTesto = XParent.OwnerDocument.CreateElement("testo");
            XParent.AppendChild(xTesto);

            xTesto.InnerText = testo;
            ((XmlElement)xTesto).SetAttribute("class", classe);
            ((XmlElement)xTesto).SetAttribute("style", style);
            if (size > 0)
                ((XmlElement)xTesto).SetAttribute("size", size.ToString());
            if (newpage == "1")
                ((XmlElement)xTesto).SetAttribute("newpage", newpage);
            if (align != "")
                ((XmlElement)xTesto).SetAttribute("align", align);
            return xTesto;
        }

        /// <summary>
        /// Builds a one-row, three-cell header table under XParent, or under unione.xStampa when
        /// XParent is null, and returns it. The cells hold a label, the node type and the
        /// description. The table must be empty when passed to stampa_xml_crea_tabella, because the
        /// styling below reaches the cells as ChildNodes[0], the only row, and its children.
        /// </summary>
        private XmlNode stampa_xml_scheda_tipo_unione(ref clUnione unione, ref XmlNode XParent)
        {
            XmlNode xNode, xLegenda;

            string sVal = "";
            int nrow = 1;
            int ncol = 3;
            string imgTitle = "1|1";
            string align = "r";

            if (XParent == null)
                XParent = unione.xStampa;

            xLegenda = unione.XmlDoc.CreateElement("tabella");
                XParent.AppendChild(xLegenda);
                ((XmlElement)xLegenda).SetAttribute("align", "r");
                ((XmlElement)xLegenda).SetAttribute("border", imgTitle);
                // stampa_xml_crea_tabella writes align, border and colsw onto the element again
                // after the two SetAttribute calls above; here the values agree.
                sVal = "200|50|200";
                string[,] ArrDat = new string[nrow, ncol];
                ArrDat[0, 0] = "SCHEDA UNIONE TIPO : ";
                ArrDat[0, 1] = unione.scheda_nodo_tipo;
                ArrDat[0, 2] = unione.descrizione;
                stampa_xml_crea_tabella(ref unione.XmlDoc, ref xLegenda, nrow, ncol, "tabella_unione_header", sVal,
                                        align, imgTitle, "dati generali unione", "", ArrDat);

                xNode = xLegenda.ChildNodes[0].ChildNodes[0];
                ((XmlElement)xNode).SetAttribute("style", "bold");

                ((XmlElement)xLegenda).SetAttribute("cellpadding", "10");
                // Every cell of the first row gets bold and size 16, repeating the bold just set
                // on the first cell. The size 12 set next on the third cell, the description,
                // comes after this loop and so replaces 16.
                XmlNode xn = xLegenda.SelectSingleNode("tr");
                if (xn != null)
                    foreach (XmlNode x in xn)
                    {
                        ((XmlElement)x).SetAttribute("style", "bold");
                        ((XmlElement)x).SetAttribute("size", "16");
                    }

                xNode = xLegenda.ChildNodes[0].ChildNodes[2];
                ((XmlElement)xNode).SetAttribute("size", "12");



            return xLegenda;

        }

        /// <summary>
        /// crea una tabella con l'immagine nella prima colonna (unita su tutte le righe)
        /// e le righe delle tabelle di xList accodate nelle colonne successive
        /// </summary>
        /// <param name="unione">unione</param>
        /// <param name="Img_file">immagine da inserire nella prima colonna</param>
        /// <param name="win">larghezze delle prime colonne (se non positive viene usata la larghezza calcolata)</param>
        /// <param name="xList">elenco nodi tabelle</param>
        /// <param name="colmax">se positivo, larghezza massima delle colonne calcolate</param>
        /// <param name="xParent">nodo a cui appendere tabella</param>
        /// <param name="nome_tab"> nome della tabella  da creare</param>
        /// <param name="newpage">se ='1' viene inserita nuova pagina</param>
        private void stampa_xml_merge_tabs_img(ref clUnione unione, string Img_file, int[] win, int h0, ref List<XmlNode> xList,
                                                int colmax, XmlNode xParent, string nome_tab, string newpage)
        {
            XmlNode xNode, xRow;
            string sMerge = "";
            int k, n;
            int ncols = 0;
            int nrows = 0;

            // The new table is appended to xParent before any width check, so an early return
            // further down still leaves an empty tabella element in place.
            if (xList.Count < 1)
                return;
            if (xList[0] == null)
                return;

            XmlNode xTabella = xList[0].OwnerDocument.CreateElement("tabella");
            xParent.AppendChild(xTabella);

            try
            {
                // This pass changes the source tables in place. For each row it records the widest
                // td count seen before adding, then prepends an empty td for the image column.
                // nrows reserves one extra row per table for the separator added later. An
                // exception here, such as a null entry after the first, shows a message and ends
                // the pass, but the method carries on.
                foreach (XmlNode xTab in xList)
                {
                    foreach (XmlNode xTr in xTab.SelectNodes("tr"))
                    {
                        ncols = Math.Max(ncols, xTr.SelectNodes("td").Count);
                        xNode = xTab.OwnerDocument.CreateElement("td");
                        xTr.PrependChild(xNode);
                    }
                    nrows += xTab.SelectNodes("tr").Count + 1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile stampare correttamente la tabella : \n " + ex.Message);
            }
            // Adds the image column to the widest data width: with source rows of at most 3 cells,
            // ncols becomes 4.
            ncols++;

            // Pads every row at the end with empty td cells up to ncols, so all rows have the same
            // width before copying. Example: a row that had 2 cells has 3 after the prepend and
            // gets one more.
            foreach (XmlNode xTab in xList)
            {
                try
                {
                    foreach (XmlNode xTr in xTab.SelectNodes("tr"))
                    {
                        for (k = xTr.SelectNodes("td").Count; k < ncols; k++)
                        {
                            xNode = xTab.OwnerDocument.CreateElement("td");
                            xTr.AppendChild(xNode);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile stampare correttamente la tabella:\n " + ex.Message);
                }
            }

            // The width left for computed columns is the printable width (page_W less the left and
            // right margins) minus the sum of win, with zero or negative entries counted as given.
            // If win alone exceeds the printable width, the method stops.
            int wtot = 0;
            for (k = 0; k < win.Length; k++)
                wtot += win[k];
            int wfree = StampaSetting_Gen.page_W - StampaSetting_Gen.Margini_L - StampaSetting_Gen.Margini_R - wtot;
            if (wfree < 0)
                return;

            // Free width is shared evenly among the columns not covered by win (divisor at least
            // 1), then capped by a positive colmax; win entries that are not positive also get
            // wcol. Example: printable width 520, win {120}, ncols 5 gives wfree 400 and wcol
            // 400/4 = 100, and with colmax 80 the string is "120|80|80|80|80|".
            int wcol = wfree / Math.Max(1, ncols - win.Length);
            if (colmax > 0 && colmax < wcol)
                wcol = colmax;

            string sColsw = "";
            for (k = 0; k < win.Length; k++)
            {
                if (win[k] > 0)
                    sColsw = sColsw + win[k].ToString() + "|";
                else
                    sColsw = sColsw + wcol.ToString() + "|";
            }
            for (k = win.Length; k < ncols; k++)
                sColsw = sColsw + wcol.ToString() + "|";
            ((XmlElement)xTabella).SetAttribute("colsw", sColsw);

            string[,] ArrDati = new string[nrows, ncols];
            // With rows 0 the builder only writes attributes (rows, cols, nome, colsw, align "l")
            // and adds no rows; the rows are copied in below.
            stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTabella, 0, ncols, nome_tab, sColsw, "l", "", "", "", ArrDati);
            ((XmlElement)xTabella).SetAttribute("newpage", newpage);

            n = 0;
            for (k = 0; k < xList.Count; k++)
            {
                XmlNode xTab = xList[k];
                int irow = 0;
                if (xTab != null)
                {
                    // Each source row is copied through InnerXml, so the new tr gets copies of its
                    // cells. In each source table's first row, the cell after the image column
                    // spans the ncols-1 data columns (ncols 5 gives "4|1") and is made bold, size
                    // 12. ChildNodes[1] exists only if some source row had at least one td.
                    foreach (XmlNode xTr in xTab.SelectNodes("tr"))
                    {
                        xRow = xTabella.OwnerDocument.CreateElement("tr");
                        xTabella.AppendChild(xRow);
                        xRow.InnerXml = xTr.InnerXml;
                        if (irow == 0)
                        {
                            sMerge = (ncols - 1).ToString();
                            ((XmlElement)xRow.ChildNodes[1]).SetAttribute("merge", sMerge + "|1");
                            ((XmlElement)xRow.ChildNodes[1]).SetAttribute("font", "bold");
                            ((XmlElement)xRow.ChildNodes[1]).SetAttribute("size", "12");
                        }
                        irow++;
                    }
                }

                // After every entry, even a null one, a separator row of ncols empty cells is
                // added with its second cell marked "0|1". n keeps the running row count.
                xRow = xTabella.OwnerDocument.CreateElement("tr");
                xTabella.AppendChild(xRow);
                for (irow = 0; irow < ncols; irow++)
                {
                    xNode = xTabella.OwnerDocument.CreateElement("td");
                    xRow.AppendChild(xNode);
                    if (irow == 1)
                        ((XmlElement)xNode).SetAttribute("merge", "0|1");
                }
                n = xTabella.SelectNodes("tr").Count;
            }

            // The final row count comes from the rows actually present, replacing the first-pass
            // estimate. The last separator's second cell is then re-marked to span ncols-1
            // columns, replacing "0|1".
            nrows = n;
            ((XmlElement)xTabella).SetAttribute("rows", nrows.ToString());
            // The first cell of the first row then gets the image, an empty border and merge
            // "1|nrows", one column over every row. Example: tables of 2 and 3 rows give 2+1+3+1 =
            // 7 rows and merge "1|7". cols and rows are written last so they match the final size.
            sMerge = (ncols - 1).ToString() + "|1";
            ((XmlElement)xTabella.ChildNodes[nrows - 1].ChildNodes[1]).SetAttribute("merge", sMerge);

            ((XmlElement)xTabella.ChildNodes[0].ChildNodes[0]).SetAttribute("img", Img_file);
            ((XmlElement)xTabella.ChildNodes[0].ChildNodes[0]).SetAttribute("border", "");
            ((XmlElement)xTabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge", "1|" + nrows.ToString());
            ((XmlElement)xTabella).SetAttribute("cols", ncols.ToString());
            ((XmlElement)xTabella).SetAttribute("rows", nrows.ToString());
        }

        /// <summary>
        /// Saves views VD2 and VD1 as bitmaps via salva_DWG, under names from StampaSetting_Gen.
        /// Then appends an empty testo and a 2x2 table to unione.xStampa, with the two returned
        /// paths as images in the first row; the second row stays empty.
        /// </summary>
        private void stampa_xml_img_nodo(ref clUnione unione, ref XmlNode xParent, int disposizione, string[] Voci)
        {
            XmlNode xN;

            string Nodo3D = StampaSetting_Gen.Nodo3D_name;
            string Nodo2D = StampaSetting_Gen.Nodo2D_name;

            string Nodo3D_bmp = salva_DWG("bmp", ref VD2, Nodo3D, false, false, true, false);
            string Nodo2D_bmp = salva_DWG("bmp", ref VD1, Nodo2D, false, false, true, false);

            try
            {
                // When resize_images is set, 500x500 copies are written beside each bitmap with
                // "rid.bmp" in place of ".bmp". Any error while resizing is ignored so the table
                // is still built.
                if (StampaSetting_Gen.resize_images)
                {
                    ResizeImage(Nodo2D_bmp, Nodo2D_bmp.Replace(".bmp", "rid.bmp"), 500, 500, false);
                    ResizeImage(Nodo3D_bmp, Nodo3D_bmp.Replace(".bmp", "rid.bmp"), 500, 500, false);
                }
            }
            catch
            {

            }



            string sVal = "";
            int nrow = 2;
            int ncol = 2;

            if (xParent == null)
                xParent = unione.xStampa;

            xN = unione.XmlDoc.CreateElement("testo");
            unione.xStampa.AppendChild(xN);


            XmlNode xTabella = unione.XmlDoc.CreateElement("tabella");
            unione.xStampa.AppendChild(xTabella);
            ((XmlElement)xTabella).SetAttribute("align", "l");
            ((XmlElement)xTabella).SetAttribute("nome", "tabella_immagini_01");
            ((XmlElement)xTabella).SetAttribute("border", StampaSetting_Gen.tabella_borders);
            // stampa_xml_crea_tabella writes its own align and border after the ones set above.
            // The table therefore ends with align "center" and border "0|0", not "l" and the
            // configured borders.
            sVal = "250|250";
            string[,] ArrDat = new string[nrow, ncol];
            stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTabella, nrow, ncol, "tabella_immagini_01", sVal, "center", "0|0",
                                    "", "", ArrDat);
            xN = xTabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)xTabella.ChildNodes[0].ChildNodes[0]).SetAttribute("img", Nodo3D_bmp);
            ((XmlElement)xTabella.ChildNodes[0].ChildNodes[1]).SetAttribute("img", Nodo2D_bmp);
        }
        /// <summary>
        /// Writes table attributes onto xTabella and, when ArrDati is not null, appends rows x cols
        /// tr/td elements with text from ArrDati[i, j]. rows and cols are always written; the
        /// others only when non-empty, so "" keeps a value already present. xDoc must own xTabella
        /// or AppendChild throws, and ArrDati must be at least rows by cols.
        /// </summary>
        private void stampa_xml_crea_tabella(ref XmlDocument xDoc, ref XmlNode xTabella, int rows, int cols, string nome, string colsw, string align, string border,
                                             string titolo, string style, string[,] ArrDati)
        {
            int i, j;
            string[] cols_sw = colsw.Split('|');
            int ncols_sw = cols_sw.Length;


            ((XmlElement)xTabella).SetAttribute("rows", rows.ToString());
            ((XmlElement)xTabella).SetAttribute("cols", cols.ToString());
            if (nome != "")
                ((XmlElement)xTabella).SetAttribute("nome", nome);
            if (colsw != "")
                ((XmlElement)xTabella).SetAttribute("colsw", colsw);
            if (align != "")
                ((XmlElement)xTabella).SetAttribute("align", align);
            if (border != "")
                ((XmlElement)xTabella).SetAttribute("border", border);
            if (titolo != "")
                ((XmlElement)xTabella).SetAttribute("titolo", titolo);
            if (style != "")
                ((XmlElement)xTabella).SetAttribute("style", style);
            // A null array, or rows 0, leaves a table with attributes only. Rows are appended
            // after any existing children, while callers reach the first one as ChildNodes[0].
            if (ArrDati != null)
                for (i = 0; i < rows; i++)
                {
                    XmlNode xRow = xDoc.CreateElement("tr");
                    xTabella.AppendChild(xRow);
                    XmlNode xd;
                    for (j = 0; j < cols; j++)
                    {
                        xd = xDoc.CreateElement("td");
                        xRow.AppendChild(xd);
                        xd.InnerText = ArrDati[i, j];
                    }
                }
        }

        /// <summary>
        /// Builds the weld-check table from the verifica children of saldatura.xVerifiche under
        /// unione.xStampaExtra, adding a title and legend on first creation. A null saldatura falls
        /// back to SaldaturaGlob; when there are still no checks, nothing is built or printed.
        /// </summary>
        private void stampa_xml_tabella_verifica_saldatura(ref clUnione unione, ref clSaldatura saldatura,
                                                   string nome_tab, bool addTitle, ref XmlNode XParent, bool b_sintesi, bool b_legenda, bool b_input,
                                                   int ncols_extra)
        {
#region check loads
            if (saldatura == null)
                saldatura = SaldaturaGlob;
            if (saldatura == null)
                return;
            if (saldatura.xVerifiche == null)
                return;
#endregion
#region local vars
            int i, j, nr, nc;

            XmlNode xNode;
            string imgTitle = StampaSetting_Gen.tabella_borders;
            string align = "l";
            string sVal = "";
            if (XParent == null)
                XParent = unione.xStampaExtra;

            if (nome_tab == "")
                nome_tab = "tabella_verifiche_saldatura";

#endregion

            string[,] ArrDati;

#region If the table is new
            // The table is looked up among the direct children of unione.xStampaExtra by its nome
            // attribute. If found, RemoveAll strips its children and attributes, so a repeat call
            // reuses the element without adding the title or legend again. stampa_xml_crea_tabella
            // writes nome back, so the next call finds it.
            XmlNode xTabella = unione.xStampaExtra.SelectSingleNode("tabella[@nome='" + nome_tab + "']");
            if (xTabella != null)
                xTabella.RemoveAll();
            if (xTabella == null)
            {
                string testo = "";
                if (addTitle)
                {
                    testo = "VERIFICA SALDATURA";
                    // The title is marked with an empty insertafter attribute; addText returns
                    // null only for a null parent.
                    xNode = stampa_xml_addText(testo, ref unione.xStampaExtra, "", "H1", 0, "", "l", null);
                    ((XmlElement)xNode).SetAttribute("insertafter", "");
                }


                if (b_legenda)
                {
                    // The legend has 17 rows: 11 names plus ncols_extra blank rows, so ncols_extra
                    // above 6 does not fit. Only the first 11 rows get descriptions in column 1.
                    // The built legend is then appended to unione.xStampaExtra.
                    ArrDati = new string[17, 2];
                    nc = 0;
                    j = 0;
                    ArrDati[nc++, j] = "cmb";
                    ArrDati[nc++, j] = "Nsd";
                    ArrDati[nc++, j] = "Vxsd";
                    ArrDati[nc++, j] = "Vysd";
                    ArrDati[nc++, j] = "Mxsd";
                    ArrDati[nc++, j] = "Mysd";
                    ArrDati[nc++, j] = "Mt";
                    ArrDati[nc++, j] = "sig.id";
                    ArrDati[nc++, j] = "frwd";
                    ArrDati[nc++, j] = "c.sic";
                    ArrDati[nc++, j] = "status";
                    for (i = 0; i < ncols_extra; i++)
                        ArrDati[nc++, j] = "";

                    j = 1;
                    nc = 0;
                    if (b_sintesi)
                        ArrDati[nc++, j] = "numero della combinazione di carico per cui si ha la sollecit. max";
                    else
                        ArrDati[nc++, j] = "numero della combinazione di carico per cui si ha la sollecit. max";

                    ArrDati[nc++, j] = "sollecitazione di progetto normale alla saldatura (>0 traz.)";
                    ArrDati[nc++, j] = "taglio di progetto dir X";
                    ArrDati[nc++, j] = "taglio di progetto dir Y";
                    ArrDati[nc++, j] = "momento di progetto asse X";
                    ArrDati[nc++, j] = "momento di progetto asse Y";
                    ArrDati[nc++, j] = "momento torcente di progetto";
                    ArrDati[nc++, j] = "tensione massima ideale di progetto";
                    ArrDati[nc++, j] = "resistenza di progetto saldatura";
                    ArrDati[nc++, j] = "coeff. di sicurezza minimo di tutte le verifiche";
                    ArrDati[nc++, j] = "risultato verifiche";
                    xNode = stampa_xml_tab_legenda_gen(ref unione, ref XParent, ArrDati, "legenda dati verifica saldatura", "dati_saldatura", "legenda dati saldatura");
                    unione.xStampaExtra.AppendChild(xNode);
                }
                xTabella = unione.XmlDoc.CreateElement("tabella");
                unione.xStampaExtra.AppendChild(xTabella);
            }
#endregion

#region init with  fit sample
            // Three header rows (title, names, units) precede one row per verifica, and nc is 11
            // fixed columns plus ncols_extra. Example: 4 checks with ncols_extra 0 give a 7 x 11
            // table.
            nr = (saldatura.xVerifiche.SelectNodes("verifica").Count) + 3;
            nc = 11 + ncols_extra;
            ArrDati = new string[nr + 3, nc];
            ((XmlElement)xTabella).SetAttribute("align", align);
            ((XmlElement)xTabella).SetAttribute("border", imgTitle);
            // Produces one width per column, 11 + ncols_extra in total. Example with ncols_extra
            // 0: "30|30|30|30|30|30|30|40|40|40|40|".
            sVal = "30|";
            for (j = 1; j < 7; j++)
                sVal = sVal + "30|";
            sVal = sVal + "40|40|40|";
            for (j = 0; j < ncols_extra; j++)
                sVal = sVal + "30|";
            sVal = sVal + "40|";
            ((XmlElement)xTabella).SetAttribute("colsw", sVal);
#endregion

#region fill values

            // Row 0 holds only the title in its first cell, later merged across all columns. Row 1
            // holds the column names, with the blank extra columns placed before status, and row 2
            // holds the units.
            i = 0;
            ArrDati[0, 0] = "verifica saldatura";
            j = 0;
            i++;
            ArrDati[i, j++] = "cmb";
            ArrDati[i, j++] = "Nsd";
            ArrDati[i, j++] = "Vxsd";
            ArrDati[i, j++] = "Vysd";
            ArrDati[i, j++] = "Mxsd";
            ArrDati[i, j++] = "Mysd";
            ArrDati[i, j++] = "Mt";
            ArrDati[i, j++] = "sig.id";
            ArrDati[i, j++] = "frwd";
            ArrDati[i, j++] = "c.sic";
            for (nc = 0; nc < ncols_extra; nc++)
                ArrDati[i, j++] = "";
            ArrDati[i, j++] = "status";

            j = 0;
            i++;
            ArrDati[i, j++] = "n.";
            ArrDati[i, j++] = "[kN]";
            ArrDati[i, j++] = "[kNm]";
            ArrDati[i, j++] = "[kN]";
            ArrDati[i, j++] = "[kNm]";
            ArrDati[i, j++] = "[kNm]";
            ArrDati[i, j++] = "[kNm]";
            ArrDati[i, j++] = "[N/mm2]";
            ArrDati[i, j++] = "[N/mm2]";
            ArrDati[i, j++] = "";
            for (nc = 0; nc < ncols_extra; nc++)
                ArrDati[i, j++] = "";
            ArrDati[i, j++] = "verif.";

            // nc is reset because the loops above reused it as a counter; data rows start at row
            // 3.
            nc = 11 + ncols_extra;
            i = 3;
            string spunt = "";
            string esito;
            foreach (XmlNode xV in saldatura.xVerifiche.SelectNodes("verifica"))
            {

                j = 0;
                spunt = "";
                // Each value is the same-named attribute of the verifica element, or "" when
                // absent, in header-row order.
                if (xV.Attributes.GetNamedItem("numero") != null)
                    spunt = xV.Attributes.GetNamedItem("numero").Value;
                ArrDati[i, j++] = spunt;
                spunt = "";
                if (xV.Attributes.GetNamedItem("N") != null)
                    spunt = xV.Attributes.GetNamedItem("N").Value;
                ArrDati[i, j++] = spunt;
                spunt = ""; if (xV.Attributes.GetNamedItem("Vx") != null)
                    spunt = xV.Attributes.GetNamedItem("Vx").Value;
                ArrDati[i, j++] = spunt;
                spunt = "";
                if (xV.Attributes.GetNamedItem("Vy") != null)
                    spunt = xV.Attributes.GetNamedItem("Vy").Value;
                ArrDati[i, j++] = spunt;
                spunt = "";
                if (xV.Attributes.GetNamedItem("Mx") != null)
                    spunt = xV.Attributes.GetNamedItem("Mx").Value;
                ArrDati[i, j++] = spunt;
                spunt = "";
                if (xV.Attributes.GetNamedItem("My") != null)
                    spunt = xV.Attributes.GetNamedItem("My").Value;
                ArrDati[i, j++] = spunt;
                spunt = "";
                if (xV.Attributes.GetNamedItem("Mt") != null)
                    spunt = xV.Attributes.GetNamedItem("Mt").Value;
                ArrDati[i, j++] = spunt;
                spunt = "";
                if (xV.Attributes.GetNamedItem("sigid") != null)
                    spunt = xV.Attributes.GetNamedItem("sigid").Value;
                ArrDati[i, j++] = spunt;
                spunt = "";
                if (xV.Attributes.GetNamedItem("frwd") != null)
                    spunt = xV.Attributes.GetNamedItem("frwd").Value;
                ArrDati[i, j++] = spunt;
                spunt = "";
                if (xV.Attributes.GetNamedItem("csic") != null)
                    spunt = xV.Attributes.GetNamedItem("csic").Value;
                ArrDati[i, j++] = spunt;

                // Three more values (Vsb, Nsb, cVN) are written only when ncols_extra exceeds 2.
                // With ncols_extra 3 the status then lands in column 13, the last one.
                if (ncols_extra > 2)
                {
                    spunt = "";
                    if (xV.Attributes.GetNamedItem("Vsb") != null)
                        spunt = xV.Attributes.GetNamedItem("Vsb").Value;
                    ArrDati[i, j++] = spunt;
                    spunt = "";
                    if (xV.Attributes.GetNamedItem("Nsb") != null)
                        spunt = xV.Attributes.GetNamedItem("Nsb").Value;
                    ArrDati[i, j++] = spunt;
                    spunt = "";
                    if (xV.Attributes.GetNamedItem("cVN") != null)
                        spunt = xV.Attributes.GetNamedItem("cVN").Value;
                    ArrDati[i, j++] = spunt;
                }

                spunt = "";
                if (xV.Attributes.GetNamedItem("status") != null)
                    spunt = xV.Attributes.GetNamedItem("status").Value;
                // The result is "NON VER." when the lowercased status contains "no" or "ko",
                // otherwise "VERIF.", which includes a missing status. Example: "KO" lowercases to
                // "ko" and gives "NON VER."; "ok" gives "VERIF.".
                esito = "VERIF.";
                if (spunt.ToLower().Contains("no") || spunt.ToLower().Contains("ko"))
                    esito = "NON VER.";
                ArrDati[i, j++] = esito;
                i++;
            }

            // The builder writes align "c" over the earlier "l". Afterwards the title cell is
            // merged across all nc columns with "nc|1" and made bold, and the units row
            // (ChildNodes[2]) gets size 8.
            stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTabella, nr, nc, nome_tab, sVal, "c", imgTitle,
                                    "verifica saldatura", "", ArrDati);
            xNode = xTabella.ChildNodes[0].ChildNodes[0];
            ((XmlElement)xNode).SetAttribute("merge", nc.ToString() + "|1");
            ((XmlElement)xNode).SetAttribute("style", "bold");
            xNode = xTabella.ChildNodes[2];
            ((XmlElement)xNode).SetAttribute("size", "8");

#endregion
            // AppendChild moves a node that already has a parent, so the table ends up last under
            // UnioneGlob.xStampaExtra. That node is then passed to stampa_report_RTF with an empty
            // first argument.
            UnioneGlob.xStampaExtra.AppendChild(xTabella);
            stampa_report_RTF("", UnioneGlob.xStampaExtra);
        }
        #endregion

        #endregion

    }
}
