/*
 * Builds print-layout XML tables from the check results of a clUnione. Two methods read result
 * nodes from unione.xData (verifica_unione_legno_legno and verifica_tirafondi). They write one
 * tabella element per node under a print node, with a merged bold title row, a label row and one
 * row per verifica child. The other two methods take prepared strings, either a list of rows or a
 * 17- or 18-column matrix. They write a single named table under unione.xStampaExtra, with an
 * optional heading, text and legend added only when that table is first created. Each method fills
 * a string grid, sets align, border and colsw on the table, and passes the grid to
 * stampa_xml_crea_tabella. It then styles the resulting row and cell children by index, while page
 * size, margins, border style and legend switches come from the shared static StampaSetting_Gen.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;



namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Static, so one instance is shared by every frmMain. All four methods read the table
        /// border style from it, and the width calculations and the tirafondi legend switch read
        /// page_W, the margins and stampaU_voci, so a change here affects every table built
        /// afterwards.
        /// </summary>
        public static clStampaSetting StampaSetting_Gen = new clStampaSetting();

        //**************  verifiche Unioni legno-legno  ***************
        private void stampa_xml_tab_verifiche_legno_legno(ref clUnione unione, ref System.Xml.XmlNode XParent)
        {
            // One table is written per verifica_unione_legno_legno node in unione.xData, and the
            // method returns with no output when there is none. Rows are a merged title, a label
            // row and one row per verifica child, with ten columns running from comb_n to status.
            System.Xml.XmlNode xNow;
            string stmp = "";
            int i, j, iNodo;
            int nRighe = 2;  //indicativo
            int nCol = 0;    //indicativo
            string bordo = StampaSetting_Gen.tabella_borders;
            //align legno-legno
            string align = "l";   // allineamento sx
            string colsw = "";

            // XParent is passed by ref, so when it is null the caller's own variable is also left
            // pointing at unione.xStampa after the call.
            if (XParent == null)
                XParent = unione.xStampa;

            System.Xml.XmlNodeList xNodes = unione.xData.SelectNodes("verifica_unione_legno_legno");
            if (xNodes.Count < 1)
                return;
            for (iNodo = 0; iNodo < xNodes.Count; iNodo++)
            {
                xNow = xNodes[iNodo];
                // The row count is reset for each node: two fixed rows (title and labels) plus one
                // per verifica child, so 3 verifica children give 5 rows.
                nRighe = 2;
                nRighe += xNow.SelectNodes("verifica").Count;
                

                //creo una tabella per la verifica del singolo connettore
                System.Xml.XmlNode xL1 = unione.XmlDoc.CreateElement("tabella");
                // The table element is appended before it is filled. stampa_xml_crea_tabella later
                // receives it by ref, and the styling after that call reads the element's children
                // as rows.
                XParent.AppendChild(xL1);
                ((System.Xml.XmlElement)xL1).SetAttribute("align", align);
                ((System.Xml.XmlElement)xL1).SetAttribute("border", bordo);

                nCol = 10;
                colsw = "30|30|30";
                // The widths are three columns of 30, five equal columns, then 30 and 50, ten in
                // all to match nCol. The fixed 170 is subtracted and the rest is divided by six
                // with integer division, so page_W 800 with margins 50 and 50 gives w_fix 530 and
                // w_col 88.
                int w_fix = StampaSetting_Gen.page_W - StampaSetting_Gen.Margini_L - StampaSetting_Gen.Margini_R - 30 - 30 - 30- 30 - 50;
                int w_col = w_fix / 6;
                for (i = 0; i < 5; i++)  colsw += "|" + w_col.ToString();
                colsw += "|30|50";
                ((System.Xml.XmlElement)xL1).SetAttribute("colsw", colsw);

                // Cells that are never assigned stay null in the grid handed to
                // stampa_xml_crea_tabella, for example columns 1 to 9 of the title row.
                string[,] arrData = new string[nRighe, nCol];


                stmp = "Verifica connessione legno-legno";
                // A titolo attribute replaces the default title. A blocco attribute is appended
                // after " : " whenever it exists, even when its value is empty.
                if (xNow.Attributes.GetNamedItem("titolo") != null) stmp = xNow.Attributes.GetNamedItem("titolo").Value;
                arrData[0, 0] = stmp;
                if (xNow.Attributes.GetNamedItem("blocco") != null) arrData[0, 0] += " : " + xNow.Attributes.GetNamedItem("blocco").Value;


                j = 0;
                i = 1;
                arrData[i, j++] = "comb. n.";
                arrData[i, j++] = "kmod";
                arrData[i, j++] = "gM";

                // The labels contain "\n", so each header shows the quantity on one line and its
                // unit below it.
                arrData[i, j++] = "Vsd,b,max\n[kN]";
                arrData[i, j++] = "Vrd,b,j\n[kN]";
                arrData[i, j++] = "Vrd,b\n[kN]";

                arrData[i, j++] = "Nsd,max\n[kN]";
                arrData[i, j++] = "Nrd\n[kN]";

                arrData[i, j++] = "cVN";
                arrData[i, j++] = "status";

                // Data rows start at index 2, after the title and labels, and row i takes verifica
                // child i-2. A missing attribute gives an empty cell, not an error.
                for (i = 2; i < xNow.SelectNodes("verifica").Count + 2; i++)
                {
                    j = 0;
                    System.Xml.XmlNode xNowCmbTipo = xNow.SelectNodes("verifica")[i - 2];
                    stmp = "";
                    if (xNowCmbTipo != null)
                    {
                        if (xNowCmbTipo.Attributes.GetNamedItem("comb_n") != null) stmp = xNowCmbTipo.Attributes.GetNamedItem("comb_n").Value;
                        arrData[i, j++] = stmp;



                        stmp = "";
                        if (xNowCmbTipo.Attributes.GetNamedItem("kmod") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("kmod").Value;
                        arrData[i, j++] = stmp;


                        stmp = "";
                        if (xNowCmbTipo.Attributes.GetNamedItem("gM") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("gM").Value;
                        arrData[i, j++] = stmp;


                        stmp = "";
                        if (xNowCmbTipo.Attributes.GetNamedItem("Vsdbmax") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("Vsdbmax").Value;
                        arrData[i, j++] = stmp;

                        stmp = "";
                        if (xNowCmbTipo.Attributes.GetNamedItem("Vrdbj") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("Vrdbj").Value;
                        arrData[i, j++] = stmp;

                        stmp = "";
                        if (xNowCmbTipo.Attributes.GetNamedItem("Vrdbv") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("Vrdbv").Value;
                        arrData[i, j++] = stmp;


                        stmp = "";
                        if (xNowCmbTipo.Attributes.GetNamedItem("Nsdmax") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("Nsdmax").Value;
                        arrData[i, j++] = stmp;

                        stmp = "";
                        if (xNowCmbTipo.Attributes.GetNamedItem("Nrd") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("Nrd").Value;
                        arrData[i, j++] = stmp;

                        stmp = "";
                        if (xNowCmbTipo.Attributes.GetNamedItem("cVN") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("cVN").Value;
                        arrData[i, j++] = stmp;

                        stmp = "";
                        if (xNowCmbTipo.Attributes.GetNamedItem("status") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("status").Value;
                        // Any status beginning with "non", in any letter case, is shown as "NON
                        // VER.". Other values pass through unchanged.
                        if (stmp.ToLower().StartsWith("non")) stmp = "NON VER.";
                        arrData[i, j++] = stmp;

                    }
                }


                stampa_xml_crea_tabella(ref unione.XmlDoc, ref xL1, nRighe, nCol, "verifica_unione_legno_legno", colsw, align, bordo, "dati connettori", "", arrData);

                // This index path relies on the table holding one child per row and each row
                // holding one child per cell. The title cell is merged across all columns with the
                // value "nCol|1", here "10|1".
                xNow = xL1.ChildNodes[0].ChildNodes[0];                           //0:prima riga
                ((System.Xml.XmlElement)xNow).SetAttribute("merge", nCol.ToString() + "|1");
                ((System.Xml.XmlElement)xNow).SetAttribute("style", "bold");
                ((System.Xml.XmlElement)xNow).SetAttribute("align", "c");
                // Column 0 of each row keeps the table's left alignment while all other cells are
                // centered. From row 2 on, the status cell in the last column is also bolded.
                for (i = 1; i < nRighe; i++)
                {
                    for (j = 1; j < nCol; j++)
                    {
                        ((System.Xml.XmlElement)xL1.ChildNodes[i].ChildNodes[j]).SetAttribute("align", "c");
                    }

                    if (i > 1)
                    {
                        ((System.Xml.XmlElement)xL1.ChildNodes[i].ChildNodes[nCol - 1]).SetAttribute("font", "bold");
                    }


                }
            }
        }




        /// <summary>
        /// Writes the rows of ListData into one table under unione.xStampaExtra, and the first
        /// row's length fixes the column count. The table is looked up by its nome attribute, and
        /// it is created, with optional heading, text and legend, only when not found. With
        /// num_comb 1 and a valid icol_cmin, only the first nrows_headers rows and the single data
        /// row with the smallest value in column icol_cmin are printed.
        /// </summary>
        private void stampa_xml_tabella_gen(ref clUnione unione, int nrows_headers, int num_comb, int icol_cmin,
                                  string nome_tab, string pre_text, string title,
                                  string row0_text, 
                                  ref System.Xml.XmlNode XParent, List<string[]> ListData,
            List<string[]> DataLegenda, bool b_legenda)
        {
            // A null or empty ListData gives no output at all, not even the heading or legend.
            if (ListData == null) return;
            if (ListData.Count < 1) return;
            int i, j, nRighe, nCol;
            System.Xml.XmlNode xNow;

            string bordo = StampaSetting_Gen.tabella_borders;
            string align = "l";   // allineamento sx

            string colsw = "";

            nCol = ListData[0].Length;
            // Through ref, a null XParent is replaced in the caller as well. It is only handed on
            // to the legend builder, while the heading, text, legend and table are appended to
            // unione.xStampaExtra.
            if (XParent == null) XParent = unione.xStampaExtra;

            if (nome_tab == "") nome_tab = "tabella_verifiche_connessione_flangia";

            // When a table with this nome attribute already exists, it is reused and the heading,
            // text and legend below are not written a second time.
            System.Xml.XmlNode xTab = unione.xStampaExtra.SelectSingleNode("tabella[@nome='" + nome_tab + "']");
            if (xTab == null)
            {
                if (title != "")
                {
                    string h1 = "VERIFICA RESISTENZA CONNESSIONI";
                    if (title != "") h1 = title;
                    xNow = stampa_xml_addText(h1, ref unione.xStampaExtra, "", "H1", 0, "", "l");
                    ((System.Xml.XmlElement)xNow).SetAttribute("insertafter", "");

                }
                if (pre_text != "")
                {
                    string pre = "";
                    if (pre_text != "") pre = pre_text;
                    xNow = stampa_xml_addText(pre, ref unione.xStampaExtra, "", "p", 0, "", "l");
                    ((System.Xml.XmlElement)xNow).SetAttribute("insertafter", "");
                }



                if (b_legenda)
                {
                    if (DataLegenda != null)
                    {
                        if (DataLegenda.Count > 0)
                        {

                            // Entries that are null or have fewer than two strings are skipped,
                            // and jo counts only the accepted ones. The array keeps all
                            // DataLegenda.Count rows, so skipped entries leave null rows at its
                            // end; four entries with one null give three filled rows and one null
                            // row.
                            string[,] arrLeg = new string[DataLegenda.Count, 2];
                            int io = 0;
                            int jo = 0;
                            for (io = 0; io < DataLegenda.Count; io++)
                            {
                                if (DataLegenda[io] != null)
                                {
                                    if (DataLegenda[io].Length >= 2)
                                    {
                                        arrLeg[jo, 0] = DataLegenda[io][0];
                                        arrLeg[jo, 1] = DataLegenda[io][1];
                                        jo++;
                                    }
                                }
                            }
                            // The returned legend node is appended to xStampaExtra before the new
                            // table element, so the legend comes before the table.
                            xNow = stampa_xml_tab_legenda_gen(ref unione, ref XParent, arrLeg, "legenda", "legenda_tab", "legenda");
                            unione.xStampaExtra.AppendChild(xNow);
                        }
                    }

                }



                xTab = unione.XmlDoc.CreateElement("tabella");
                unione.xStampaExtra.AppendChild(xTab);
            }

            nRighe = ListData.Count;
            nCol = ListData[0].Length;
            bool b_smart = false;
            // Minimum-only mode needs icol_cmin within 0 to nCol-1 and num_comb exactly 1. In
            // every other case every ListData row is printed.
            if (icol_cmin >= 0 && icol_cmin < nCol && num_comb == 1)
                b_smart = true; //solo verifiche non cumulate


            int irow0 = 0;
            // A non-empty row0_text adds a title row at index 0 and shifts all copied rows down by
            // one.
            if (row0_text != "") irow0 = 1;

            nRighe += irow0;  //riga di intestazione
            // In minimum-only mode the grid holds the header rows, one row for the minimum and the
            // optional title row. For example, 2 header rows plus row0_text give 4 rows, however
            // long ListData is.
            if (b_smart) nRighe = nrows_headers + 1 + irow0;

            string[,] arrData = new string[nRighe, nCol];

            ((System.Xml.XmlElement)xTab).SetAttribute("align", align);
            ((System.Xml.XmlElement)xTab).SetAttribute("border", bordo);


            // Every column is 40 wide, except that a table of 18 columns uses 27 for each and 37
            // for the last. Five columns give "40|40|40|40|40|", and the string keeps its trailing
            // "|".
            colsw = "";
            string s3 = "40|";
            if (nCol == 18) s3 = "27|";
            for (i = 0; i < nCol - 1; i++)
                colsw += s3;
            s3 = "40|";
            if (nCol == 18) s3 = "37|";
            colsw += s3;
            ((System.Xml.XmlElement)xTab).SetAttribute("colsw", colsw);


            //*******************
            nRighe = arrData.GetLength(0);
            int k = 0;
            if (row0_text != "")
            {
                arrData[0, 0] = row0_text;
                k++;
            }
            double s, cMIN;

            cMIN = 999;
            if (b_smart)
            {
                int nscan = 0;
                foreach (string[] arr3 in ListData)
                {
                    if (nscan < nrows_headers)
                    {
                        // Copying stops at the shorter of nCol and the row's length, so short rows
                        // leave null cells and long rows are cut.
                        for (i = 0; i < Math.Min(nCol, arr3.Length); i++) arrData[k, i] = arr3[i];
                        k++;
                        nscan++;
                    }
                    else
                    {
                        //cerco il minimo
                        s = clFunctionsGen.func_converti_string_to_db(arr3[icol_cmin]);
                        if (s < cMIN)
                        {
                            for (i = 0; i < Math.Min(nCol, arr3.Length); i++) arrData[k, i] = arr3[i];
                            cMIN = s;
                        }
                        nscan++;
                    }
                }
            }
            else
            {
                foreach (string[] arr3 in ListData)
                {
                    // Without minimum-only mode, every row is copied in order after the optional
                    // title row.
                    for (i = 0; i < Math.Min(nCol, arr3.Length); i++) arrData[k, i] = arr3[i];
                    k++;
                }
            }

            // Cell alignment here is "c", centered, whereas the legno-legno and tirafondi tables
            // pass the left alignment.
            stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTab, nRighe, nCol, nome_tab, colsw, "c", bordo, "verifica sollecitazioni flangia", "", arrData);
            // With a title row, that cell is merged across all columns and bolded. Without one,
            // every cell of the first copied row is bolded as the header.
            if (row0_text != "")
            {
                xNow = xTab.ChildNodes[0].ChildNodes[0];
                ((System.Xml.XmlElement)xNow).SetAttribute("merge", nCol.ToString() + "|1");
                ((System.Xml.XmlElement)xNow).SetAttribute("style", "bold");
            }
            else
            {
                for (i = 0; i < nCol; i++)
                {
                    xNow = xTab.ChildNodes[0].ChildNodes[i];
                    ((System.Xml.XmlElement)xNow).SetAttribute("style", "bold");
                }
            }
        }



        /// <summary>
        /// Writes flange connection results, one combination per row of ArrDataX, into a named
        /// table under unione.xStampaExtra. The data sits below a title row, a label row and a unit
        /// row. ArrDataX must have 17 columns, or 18 with an extra s,w column; any other width
        /// gives no output. As in stampa_xml_tabella_gen, the table is found by its nome attribute,
        /// and the optional heading and legend are written only when it is created.
        /// </summary>
        private void stampa_xml_tabella_verifica_flangia(ref clUnione unione,
                   string nome_tab, bool addTitle,
            ref System.Xml.XmlNode XParent, ref string[,] ArrDataX, bool b_legenda, double fwd_saldatura)
        {
            if (ArrDataX == null) return;
            if (ArrDataX.GetLength(1) != 17 && ArrDataX.GetLength(1) != 18) return;
            //17 x pilastro-trave, 18 x trave-trave

            int i, j, nRighe, nCol;
            System.Xml.XmlNode xNow;

            string bordo = StampaSetting_Gen.tabella_borders;
            string align = "l";   // allineamento sx

            string colsw = "";

            nCol = 17;
            // Here nCol sizes only the legend. It is 17 labels, or 19 when the data has 18
            // columns, because the legend adds both fwd and s,w while the table adds only s,w.
            // nCol is reset from ArrDataX further down.
            if (ArrDataX.GetLength(1) == 18) nCol += 2; //ci salvo anche s,w
            if (XParent == null) XParent = unione.xStampaExtra;

            if (nome_tab == "") nome_tab = "tabella_verifiche_connessione_flangia";

            System.Xml.XmlNode xTab = unione.xStampaExtra.SelectSingleNode("tabella[@nome='" + nome_tab + "']");
            if (xTab == null)
            {
                if (addTitle)
                {
                    string h1 = "VERIFICA RESISTENZA CONNESSIONI";
                    xNow = stampa_xml_addText(h1, ref unione.xStampaExtra, "", "H1", 0, "", "l");
                    ((System.Xml.XmlElement)xNow).SetAttribute("insertafter", "");

                }

                if (b_legenda)
                {
                    // Labels are written down column 0 and descriptions down column 1, both using
                    // j as the row index. The two sequences must keep the same order and the same
                    // count, nCol, or the array bounds are exceeded.
                    string[,] arrLeg = new string[nCol, 2];
                    j = 0;
                    i = 0;
                    arrLeg[j++, i] = "cmb";
                    arrLeg[j++, i] = "Nsd";
                    arrLeg[j++, i] = "Mxsd";
                    arrLeg[j++, i] = "Vxsd";
                    arrLeg[j++, i] = "Vy,sd";
                    arrLeg[j++, i] = "Vsb";
                    arrLeg[j++, i] = "Nsb";
                    arrLeg[j++, i] = "Vrdb";
                    arrLeg[j++, i] = "Nrdb";
                    arrLeg[j++, i] = "cVN";
                    arrLeg[j++, i] = "sig,l";
                    arrLeg[j++, i] = "fcd";
                    arrLeg[j++, i] = "Vrdpx";
                    arrLeg[j++, i] = "Vrdpy";
                    arrLeg[j++, i] = "Vrrif";
                    if (nCol == 19)
                    {
                        arrLeg[j++, i] = "fwd";
                        arrLeg[j++, i] = "s,w";
                    }
                    arrLeg[j++, i] = "c.sic";
                    arrLeg[j++, i] = "status";

                    i = 1;
                    j = 0;
                    arrLeg[j++, i] = "numero della combinazione di carico";
                    arrLeg[j++, i] = "sollecitazione di progetto normale alla piastra (>0 traz.)";
                    arrLeg[j++, i] = "momento di progetto con asse // alla base della flangia";
                    arrLeg[j++, i] = "taglio di progetto con asse // alla base della flangia";
                    arrLeg[j++, i] = "taglio di progetto con asse // all'altezza della flangia";
                    arrLeg[j++, i] = "taglio di prog. massimo agente sul singolo connettore";
                    arrLeg[j++, i] = "sforzo di trazione massimo agente nel singolo connettore";
                    arrLeg[j++, i] = "taglio resistente di progetto del singolo connettore";
                    arrLeg[j++, i] = "resit. di progetto a trazione del singolo connettore";
                    arrLeg[j++, i] = "coeff. per azione combinata taglio e trazione (OK <= 1)";
                    arrLeg[j++, i] = "massima tensione di compressione agente sul legno";
                    arrLeg[j++, i] = "resistenza di progetto a compressione del legno per carico localiz.";
                    arrLeg[j++, i] = "resistenza di prog. a taglio della flangia in dir. X";
                    arrLeg[j++, i] = "resistenza di prog. a taglio della flangia in dir. Y";
                    arrLeg[j++, i] = "resistenza di prog. a rifollamento della flangia";
                    if (nCol == 19)
                    {
                        // fwd_saldatura is shown rounded to whole N/mm2, so 262.4 becomes 262.
                        arrLeg[j++, i] = "resistenza di prog. saldatura = " + Math.Round(fwd_saldatura, 0) + " N/mm2";
                        arrLeg[j++, i] = "sigma,id max. agente sulla saldatura. Verif. se s,w > fwd";
                    }
                    arrLeg[j++, i] = "coeff. di sicurezza minimo di tutte le verifiche";
                    arrLeg[j++, i] = "risultato verifiche";


                    xNow = stampa_xml_tab_legenda_gen(ref unione, ref XParent, arrLeg, "legenda carichi nodo", "carichi_nodo", "legenda carichi nodo");
                    unione.xStampaExtra.AppendChild(xNow);
                }

                xTab = unione.XmlDoc.CreateElement("tabella");
                unione.xStampaExtra.AppendChild(xTab);
            }

            nRighe = ArrDataX.GetLength(0);
            nCol = ArrDataX.GetLength(1);
            // Three header rows come before the data: the title at 0, labels at 1 and units at 2.
            // Row r of ArrDataX goes to grid row r+3.
            string[,] arrData = new string[nRighe + 3, nCol];

            ((System.Xml.XmlElement)xTab).SetAttribute("align", align);
            ((System.Xml.XmlElement)xTab).SetAttribute("border", bordo);


            colsw = "";
            // Each column is 30 wide and the last is 40, or 27 and 37 with 18 columns. So 17
            // columns give sixteen 30s followed by one 40.
            string ss1 = "30|";
            if (nCol == 18) ss1 = "27|";
            for (i = 0; i < nCol - 1; i++)
                colsw += ss1;
            ss1 = "40|";
            if (nCol == 18) ss1 = "37|";
            colsw += ss1;
            ((System.Xml.XmlElement)xTab).SetAttribute("colsw", colsw);


            //*******************
            nRighe = arrData.GetLength(0);
            i = 0;
            j = 0;
            arrData[0, 0] = "verifica connessione flangiata";

            i = 0;
            j++;
            // The label row and the unit row each have 17 entries, or 18 with the s,w column,
            // matching the width of ArrDataX.
            arrData[j, i++] = "cmb";
            arrData[j, i++] = "Nsd";
            arrData[j, i++] = "Mxsd";
            arrData[j, i++] = "Vxsd";
            arrData[j, i++] = "Vy,sd";
            arrData[j, i++] = "Vsb";
            arrData[j, i++] = "Nsb";
            arrData[j, i++] = "Vrdb";
            arrData[j, i++] = "Nrdb";
            arrData[j, i++] = "cVN";
            arrData[j, i++] = "sig,l";
            arrData[j, i++] = "fcd";
            arrData[j, i++] = "Vrdpx";
            arrData[j, i++] = "Vrdpy";
            arrData[j, i++] = "Vrrif";
            if (nCol == 18)
                arrData[j, i++] = "s,w";
            arrData[j, i++] = "c.sic";
            arrData[j, i++] = "status";
            i = 0;
            j++;
            arrData[j, i++] = "n.";
            arrData[j, i++] = "[kN]";
            arrData[j, i++] = "[kNm]";
            arrData[j, i++] = "[kN]";
            arrData[j, i++] = "[kN]";
            arrData[j, i++] = "[kN]";
            arrData[j, i++] = "[kN]";
            arrData[j, i++] = "[kN]";
            arrData[j, i++] = "[kN]";
            arrData[j, i++] = "";
            arrData[j, i++] = "N/mm2";
            arrData[j, i++] = "N/mm2";
            arrData[j, i++] = "[kN]";
            arrData[j, i++] = "[kN]";
            arrData[j, i++] = "[kN]";
            if (nCol == 18)
                arrData[j, i++] = "N/mm2";
            arrData[j, i++] = "";
            arrData[j, i++] = "verif.";
            for (i = 0; i < ArrDataX.GetLength(0); i++)
            {
                for (j = 0; j < ArrDataX.GetLength(1); j++)
                {
                    arrData[i + 3, j] = ArrDataX[i, j];
                }
            }
            stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTab, nRighe, nCol, nome_tab, colsw, "c", bordo, "verifica sollecitazioni flangia", "", arrData);

            // The title cell is merged across all columns and bolded.
            xNow = xTab.ChildNodes[0].ChildNodes[0];                           //0:prima riga
            ((System.Xml.XmlElement)xNow).SetAttribute("merge", nCol.ToString() + "|1");
            ((System.Xml.XmlElement)xNow).SetAttribute("style", "bold");

            // Row 2 is the unit row, which forms a two-line header with the labels in row 1. Its
            // size attribute is 8, or 7 with 18 columns.
            xNow = xTab.ChildNodes[2];  //intestazioni su due righe
            string s8 = "8";
            if (nCol == 18) s8 = "7";
            ((System.Xml.XmlElement)xNow).SetAttribute("size", s8);

        }



        //******************  verifiche Unioni tirafondi  ****************
        private void stampa_xml_tab_verifiche_tirafondi(ref clUnione unione, ref System.Xml.XmlNode XParent)
        {
            // Writes a legend when it is enabled, then one table per verifica_tirafondi node in
            // unione.xData, and returns with no output when there is none. With
            // unione.stampa_num_max_verifiche 0, every verifica child gets a row. With a positive
            // value, only the child whose comb_n matches unione.num_cmb_crit is printed.
            System.Xml.XmlNode xNow, xL1;
            string stmp = "";
            int i, j, k, iNodo;
            int nRighe = 2;  //indicativo
            int nCol = 0;    //indicativo
            string bordo = StampaSetting_Gen.tabella_borders;

            //align tirafondi
            string align = "l";   // allineamento sx
            string colsw = "";

            // Because XParent is passed by ref, a null value is replaced by unione.xStampa in the
            // caller too.
            if (XParent == null)
                XParent = unione.xStampa;

            System.Xml.XmlNodeList xNodes = unione.xData.SelectNodes("verifica_tirafondi");
            if (xNodes.Count < 1)
                return;


            string[,] arrData;
            bool b_legenda = true;
            bool b_altro = false;
            // The legend is printed when stampaU_voci is "all", starts with "all|", or contains
            // "|legtab|". The empty block keeps b_legenda true in those cases and clears it
            // otherwise.
            if (StampaSetting_Gen.stampaU_voci == "all" || StampaSetting_Gen.stampaU_voci.StartsWith("all|"))
                b_altro = true;
            if (StampaSetting_Gen.stampaU_voci.Contains("|legtab|") || b_altro)
            { }
            else b_legenda = false;




            if (b_legenda)
            {
                // Six label and description pairs. The legend is built and appended to XParent
                // once, before the tables of all nodes.
                arrData = new string[6, 2];
                k = 0;
                j = 0;
                arrData[k++, j] = "Nsd,max";
                arrData[k++, j] = "Nrd,estr";
                arrData[k++, j] = "Nrd,tir";

                arrData[k++, j] = "Vsd,tir";
                arrData[k++, j] = "Vrd,tir";
                arrData[k++, j] = "cVN";
                j = 1;
                k = 0;
                arrData[k++, j] = "Trazione agente nel tirafondo più sollecitato";
                arrData[k++, j] = "Resistenza di progetto a estrazione del singolo tirafondo";
                arrData[k++, j] = "Resistenza di progetto a trazione del singolo tirafondo";

                arrData[k++, j] = "Risultante di taglio agente nel tirafondo più sollecitato";
                arrData[k++, j] = "Resistenza di progetto a taglio del singolo tirafondo";
                stmp = "   cVN = Vsd,tir / Vrd,tir + Nsd,max / 1.4 * Nrd,min";
                arrData[k++, j] = "rapporto di impegno a taglio/trazione del singolo ancoraggio:\n "+ stmp + " (verificato se <= 1,0)";

                xL1 = stampa_xml_tab_legenda_gen(ref unione, ref XParent, arrData, "legenda dati verifica ancoraggi", "verifica_ancoraggi", "legenda verifica ancoraggi");
                XParent.AppendChild(xL1);
            }




            for (iNodo = 0; iNodo < xNodes.Count; iNodo++)
            {
                xNow = xNodes[iNodo];
                nRighe = 2;
                // When stampa_num_max_verifiche is nonzero there are three rows: title, labels and
                // the one critical row. Otherwise there are two rows plus one per verifica child.
                if (unione.stampa_num_max_verifiche == 0)
                    nRighe += xNow.SelectNodes("verifica").Count;
                else nRighe++;


                xL1 = unione.XmlDoc.CreateElement("tabella");
                XParent.AppendChild(xL1);
                ((System.Xml.XmlElement)xL1).SetAttribute("align", align);
                ((System.Xml.XmlElement)xL1).SetAttribute("border", bordo);

                nCol = 10;
                colsw = "40|60";
                // The fixed columns are 40+60+60 = 160. The remainder is split in sevenths, and
                // seven data columns take one seventh each. For example, page_W 800 with margins 50
                // and 50 gives w_fix 540 and w_col 77.
                int w_fix = StampaSetting_Gen.page_W - StampaSetting_Gen.Margini_L - StampaSetting_Gen.Margini_R - 40 - 60 - 60;
                int w_col = w_fix / 7;
                for (j = 0; j < 7; j++)  colsw += "|" + w_col.ToString();
                colsw += "|60";
                ((System.Xml.XmlElement)xL1).SetAttribute("colsw", colsw);
                arrData = new string[nRighe, nCol];


                stmp = "Verifica tirafondi";
                arrData[0, 0] = stmp;
                // Unlike the legno-legno title, blocco is appended only when it is present and
                // non-empty.
                if (xNow.Attributes.GetNamedItem("blocco") != null) if (xNow.Attributes.GetNamedItem("blocco").Value != "") arrData[0, 0] = stmp + " : " + xNow.Attributes.GetNamedItem("blocco").Value;


                j = 0;
                i = 1;
                arrData[i, j++] = "comb. n.";
                arrData[i, j++] = "tipo comb.";

                arrData[i, j++] = "Nsd,max\n[kN]";
                arrData[i, j++] = "Nrd,estr\n[kN]";
                arrData[i, j++] = "Nrd,tir\n[kN]";

                arrData[i, j++] = "Vsd,tir\n[kN]";
                arrData[i, j++] = "Vrd,tir\n[kN]";

                arrData[i, j++] = "cVN";
                arrData[i, j++] = "coef.\nsic.";
                arrData[i, j++] = "status";



                for (i = 0; i < xNow.SelectNodes("verifica").Count; i++)
                {
                    j = 0;
                    System.Xml.XmlNode xNowCmbTipo = xNow.SelectNodes("verifica")[i];
                    stmp = "";
                    if (xNowCmbTipo != null)
                    {
                        if (xNowCmbTipo.Attributes.GetNamedItem("comb_n") != null)
                            stmp = xNowCmbTipo.Attributes.GetNamedItem("comb_n").Value;

                        // In critical mode k is fixed at 2, so the matching row lands just under
                        // the labels wherever it sits among the verifica children.
                        k = i + 2;
                        if (unione.stampa_num_max_verifiche > 0)
                            k = 2;  //la stampa con la solo la comb. critica

                        // The match is textual: num_cmb_crit as a string against the trimmed
                        // comb_n. So "3" matches " 3 " but not "03".
                        if (unione.stampa_num_max_verifiche <= 0 || (unione.num_cmb_crit.ToString() == stmp.Trim()))
                        {

                            arrData[k, j++] = stmp;

                            stmp = "";
                            if (xNowCmbTipo.Attributes.GetNamedItem("tipo_comb") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("tipo_comb").Value;
                            arrData[k, j++] = stmp;

                            stmp = "";
                            if (xNowCmbTipo.Attributes.GetNamedItem("Nsdmax") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("Nsdmax").Value;
                            arrData[k, j++] = stmp;

                            stmp = "";
                            if (xNowCmbTipo.Attributes.GetNamedItem("Nrdestr") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("Nrdestr").Value;
                            arrData[k, j++] = stmp;

                            stmp = "";
                            if (xNowCmbTipo.Attributes.GetNamedItem("Nrdtir") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("Nrdtir").Value;
                            arrData[k, j++] = stmp;

                            stmp = "";
                            if (xNowCmbTipo.Attributes.GetNamedItem("Vsdtir") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("Vsdtir").Value;
                            arrData[k, j++] = stmp;

                            stmp = "";
                            if (xNowCmbTipo.Attributes.GetNamedItem("Vrdtir") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("Vrdtir").Value;
                            arrData[k, j++] = stmp;

                            stmp = "";
                            if (xNowCmbTipo.Attributes.GetNamedItem("cVN") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("cVN").Value;
                            arrData[k, j++] = stmp;

                            // The coef. sic. column holds 1/cVN rounded to two decimals, so cVN
                            // 0.8 gives 1.25. An empty, zero or negative cVN gives "999".
                            double c = -1;
                            if (stmp != "")
                                c = clFunctionsGen.func_converti_string_to_db(stmp);
                            if (c > 0)  //cVN
                                arrData[k, j++] = Math.Round((1.0 / c), 2).ToString();
                            else arrData[k, j++] = "999";

                            stmp = "";
                            if (xNowCmbTipo.Attributes.GetNamedItem("status") != null) stmp += xNowCmbTipo.Attributes.GetNamedItem("status").Value;
                            // As in the legno-legno tables, any status starting with "non" in any
                            // case becomes "NON VER.".
                            if (stmp.ToLower().StartsWith("non")) stmp = "NON VER.";
                            arrData[k, j++] = stmp;

                            // After the critical row is written the loop stops, so any later
                            // verifica with the same comb_n is ignored.
                            if (unione.stampa_num_max_verifiche > 0)
                                break;
                        }


                    }
                }






   
                // In critical mode, if no comb_n matches, row 2 is passed on with all its cells
                // null.
                stampa_xml_crea_tabella(ref unione.XmlDoc, ref xL1, nRighe, nCol, "tabella_verifica_tirafondi", colsw, align, bordo, "verifica ancoraggi", "", arrData);

                xNow = xL1.ChildNodes[0].ChildNodes[0];                           //0:prima riga
                ((System.Xml.XmlElement)xNow).SetAttribute("merge", nCol.ToString() + "|1");
                ((System.Xml.XmlElement)xNow).SetAttribute("style", "bold");
                ((System.Xml.XmlElement)xNow).SetAttribute("align", "c");
                // Same styling as the legno-legno tables. Column 0 stays left-aligned while the
                // other cells are centered, and from row 2 on the last column, status, is bolded.
                for (i = 1; i < nRighe; i++)
                {
                    for (j = 1; j < nCol; j++)
                    {
                        ((System.Xml.XmlElement)xL1.ChildNodes[i].ChildNodes[j]).SetAttribute("align", "c");
                    }

                    if (i > 1)
                    {
                        ((System.Xml.XmlElement)xL1.ChildNodes[i].ChildNodes[nCol - 1]).SetAttribute("font", "bold");
                    }


                }


            }
        }

    }


}
