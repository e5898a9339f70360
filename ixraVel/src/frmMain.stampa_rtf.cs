/*
 * Builds RTF verification reports for floor beams with the DW.RtfWriter library. Table helpers set
 * up borders, column widths, row heights and fonts, and fill cells from pipe-separated strings.
 * Another helper turns XML "testo" nodes into paragraphs whose class and attributes set size,
 * style, alignment and page breaks. stampa_rtf_tab_verifica_trave_solaio is the entry point: it
 * checks the licence flags, renders beam diagrams through VD1 into bitmaps, attaches them to a
 * beam's XML print node and passes that node to stampa_report_RTF. For several beams it first has
 * stampa_xml_verifica_trave_di_solaio rebuild unione.xStampa from each eligible beam's nodes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Security.Principal;
using System.Management;
using System.Net.NetworkInformation;
using System.Xml.Linq;


using DW.RtfWriter;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        //Creazione report xml
        #region Report_RTF

        #region RTF installazione e tabelle
        private void stampa_rtf_impostatabella(ref RtfTable table, ref RtfDocument doc, int rows, int cols, FontDescriptor font, int size, int colw, int[] colsw, Align allinea)
        {

            int NumR, NumC;
            // The border setting is read as "outer|inner". A code of 0, 1 or 2 selects no border,
            // a single line or a double line; a code that matches no test leaves the table's
            // default.
            string stampaborder = StampaSetting_Gen.tabella_borders;
            string[] borders = stampaborder.Split('|');
            ColorDescriptor colgrey = StampaSetting_Gen.color.grey;
            ColorDescriptor colnero = StampaSetting_Gen.color.nero;
            if (borders[0] == "0")
            {
                table.setOuterBorder(DW.RtfWriter.BorderStyle.None, 0);
            }
            if (borders[0] == "1")
            {
                table.setOuterBorder(DW.RtfWriter.BorderStyle.Single, 1);
            }
            if (borders[0] == "2")
            {
                table.setOuterBorder(DW.RtfWriter.BorderStyle.Double, 1);
            }
            if (borders[0] == "-1")
            {
                table.setOuterBorder(DW.RtfWriter.BorderStyle.Dashed, 1);
            }
            if (borders[0] == "-1")
            {
                table.setOuterBorder(DW.RtfWriter.BorderStyle.Dotted, 1);
            }

            // The inner border is set only when the setting has a second part, and it is always
            // drawn in grey.
            if (borders.Length > 1)
            {
                if (borders[1] == "0")
                {
                    table.setInnerBorder(DW.RtfWriter.BorderStyle.None, 0, colgrey);
                }
                if (borders[1] == "1")
                {
                    table.setInnerBorder(DW.RtfWriter.BorderStyle.Single, 1, colgrey);
                }
                if (borders[1] == "2")
                {
                    table.setInnerBorder(DW.RtfWriter.BorderStyle.Double, 1, colgrey);
                }
                if (borders[1] == "-1")
                {
                    table.setInnerBorder(DW.RtfWriter.BorderStyle.Dashed, 1, colgrey);
                }
                if (borders[1] == "-1")
                {
                    table.setInnerBorder(DW.RtfWriter.BorderStyle.Dotted, 1, colgrey);
                }

            }

            table.Alignment = allinea;
            table.CellPadding = (float)StampaSetting_Gen.cell_paddings;

            size = 10;
            // An entry in colsw overrides colw, and the reassigned colw carries over to later
            // columns. Example: cols=4, colsw={30,50}, colw=40 gives widths 30, 50, 50, 50. An
            // empty colsw gives every column colw.
            for (NumC = 0; NumC < cols; NumC++)
            {
                if (colsw.Length > NumC)
                {
                    colw = colsw[NumC];
                }
                table.setColWidth(NumC, colw);
            }
            // Row height makes room for the padding above and below plus the paragraph font size.
            // Example: padding 3 and size p of 10 give 16 for every row.
            int h = StampaSetting_Gen.cell_paddings * 2 + StampaSetting_Gen.size.p;
            for (NumR = 0; NumR < rows; NumR++)
            {
                table.setRowHeight(NumR, h);
            }

            // Every cell starts with the caller's font at the paragraph size; the header
            // formatting below then overrides cell (0,0).
            for (NumR = 0; NumR < rows; NumR++)
            {
                for (NumC = 0; NumC < cols; NumC++)
                {
                    table.cell(NumR, NumC).DefaultCharFormat.Font = font;
                    table.cell(NumR, NumC).DefaultCharFormat.FontSize = (float)StampaSetting_Gen.size.p;
                }
            }
            // The table needs at least one row and one column, because cell (0,0) is addressed
            // here.
            table.TitleRowCount = 1; // Repeat 1st row on new page

            NumC = 0;
            // Only the first cell of the title row gets the larger table_1_row size and bold. The
            // other header cells keep the paragraph size unless the insert helper styles them.
            table.cell(0, 0).DefaultCharFormat.Font = font;
            table.cell(0, 0).DefaultCharFormat.FontSize = (float)StampaSetting_Gen.size.table_1_row;
            table.cell(0, 0).DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Bold);

            table.Margins[DW.RtfWriter.Direction.Bottom] = 5;
        }

      


        #endregion
        /// <summary>
        /// Returns a width that shares the usable page width equally among the columns after the
        /// first, clamped to the optional limits. When col0w &lt; 1 the first column takes an equal
        /// share too.
        /// </summary>
        int Tcolw(int col0w, int ncol, int minColW, int maxColw, int wpf)
        {
            int col_w;
            int wtot = 0;
            int Ncol = 0;
            double c1 = 0;
            // A page width below 1 means the default image width Stampa.Wimg is used.
            if (wpf < 1)
            {
                wpf = Stampa.Wimg;
            }
            wtot = wpf - col0w;
            Ncol = ncol;
            if (col0w < 1)
            {
                Ncol += 1;
            }
            // Integer division, so the fraction is dropped before Math.Floor. Example: wpf=600,
            // col0w=0, ncol=3 gives Ncol=4 and 150. With wpf=500, col0w=100, ncol=4 the result is
            // 400/4=100. Ncol must be nonzero, or the division throws.
            c1 = wtot / Ncol;
            col_w = clFunctionsGen.func_converti_string_to_int(Math.Floor(c1).ToString());

            // A limit of 0 or less turns that clamp off. Example: result 150 with maxColw=120
            // returns 120.
            if (col_w < minColW && minColW > 0)
            {
                col_w = minColW;
            }
            if (col_w > maxColw && maxColw > 0)
            {
                col_w = maxColw;
            }

            return col_w;
        }
        /// <summary>
        /// Splits str on '|' and writes one piece per cell: across the row from col_in when horiz
        /// is true, otherwise down the column from row_in. Pieces past the table edge are dropped.
        /// Example: "a|&lt;b&gt;b|c" at col_in=1 with ColCount=3 fills cells 1 and 2, and "c" is
        /// lost.
        /// </summary>
        private void stampa_rtf_insertdatitabella(string str, RtfTable tab, int row_in, int col_in, Boolean horiz, FontDescriptor font, int size, Align pos, string[] stile)
        {
            
            char[] delims = { '|' };
            string[] words = str.Split(delims);
            int n1 = words.GetLength(0);
            string wi;

            if (horiz)
            {
                for (int i = col_in; i < Math.Min(col_in + n1, tab.ColCount); i++)
                {
                    wi = words[i - col_in];

                    // Inline "<b>" and "<i>" markers make the whole cell bold or italic and are
                    // stripped from the text.
                    if (wi.Contains("<b>"))
                    {
                        tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Bold);
                        wi = wi.Replace("<b>", "");
                    }
                    if (wi.Contains("<i>"))
                    {
                        tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Italic);
                        wi = wi.Replace("<i>", "");
                    }

                    // An empty piece adds no paragraph, so "a||c" leaves the middle cell blank but
                    // still formats it.
                    if ((wi.Length) > 0)
                    {
                        tab.cell(row_in, i).addParagraph().Text = wi;
                    }
                    tab.cell(row_in, i).DefaultCharFormat.Font = font;
                    tab.cell(row_in, i).DefaultCharFormat.FontSize = (float)size;
                    tab.cell(row_in, i).Alignment = pos; //puo essere align.center,..
                  
                    // stile must have at least two entries in horizontal mode. Each letter B, L, R
                    // or T in stile[1] leaves that side's border untouched; each absent letter
                    // gets a single line.
                    if (stile[1].Contains("B") == false) tab.cell(row_in, i).Borders[DW.RtfWriter.Direction.Bottom].Style = DW.RtfWriter.BorderStyle.Single;
                    if (stile[1].Contains("L") == false) tab.cell(row_in, i).Borders[DW.RtfWriter.Direction.Left].Style = DW.RtfWriter.BorderStyle.Single;
                    if (stile[1].Contains("R") == false) tab.cell(row_in, i).Borders[DW.RtfWriter.Direction.Right].Style = DW.RtfWriter.BorderStyle.Single;
                    if (stile[1].Contains("T") == false) tab.cell(row_in, i).Borders[DW.RtfWriter.Direction.Top].Style = DW.RtfWriter.BorderStyle.Single;

                    // Lowercase "b" and "i" in stile[0] apply bold or italic to every cell written
                    // by this call, whatever the inline markers say.
                    if (stile[0].Contains("b")) tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Bold);
                    if (stile[0].Contains("i")) tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Italic);

                }
            }
            else
            {
                // Vertical mode ignores stile and inline markers and draws only a dashed bottom
                // border, so the pieces read as a ruled list.
                for (int i = row_in; i < Math.Min(row_in + n1, tab.RowCount); i++)
                {
                    tab.cell(i, col_in).addParagraph().Text = words[i - row_in];
                    tab.cell(i, col_in).DefaultCharFormat.Font = font;
                    tab.cell(i, col_in).DefaultCharFormat.FontSize = (float)size;
                    tab.cell(i, col_in).Alignment = pos; //puo essere align.center,..
                    tab.cell(i, col_in).Borders[DW.RtfWriter.Direction.Bottom].Style = DW.RtfWriter.BorderStyle.Dashed;
                    tab.cell(i, col_in).Borders[DW.RtfWriter.Direction.Left].Style = DW.RtfWriter.BorderStyle.None;
                    tab.cell(i, col_in).Borders[DW.RtfWriter.Direction.Right].Style = DW.RtfWriter.BorderStyle.None;
                    tab.cell(i, col_in).Borders[DW.RtfWriter.Direction.Top].Style = DW.RtfWriter.BorderStyle.None;
                }
            }   
        }
        /// <summary>
        /// Appends a centred, italic caption paragraph at the body's paragraph size to the document
        /// body.
        /// </summary>
        public void stampa_rtf_insert_testo_img(string testo, ref RtfDocument doc, string header)

        {
            RtfParagraph par;
           
            par = doc.addParagraph();
            par.LineSpacing = 12;
            par.FirstLineIndent = 10;
            par.DefaultCharFormat.Font = StampaSetting_Gen.font.font;
            par.DefaultCharFormat.FontSize = StampaSetting_Gen.size.p;
            par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Italic);
         
           
            par.Text = testo;
            par.Alignment = Align.Center;
        }
        public void stampa_rtf_insert_testo(System.Xml.XmlNode xTesto, ref RtfDocument doc, string header)
        { //inserisce stringa nel documento
            // A "stampa" attribute of "0" suppresses the node completely, before any paragraph is
            // created.
            if (xTesto.Attributes.GetNamedItem("stampa") != null)
            {
                if (xTesto.Attributes.GetNamedItem("stampa").Value == "0") return;
            }
            
            string testo = "";
            RtfParagraph par;
            // The header argument routes the paragraph into the page header for "header" and into
            // the page footer for "footer". Any other value puts it in the body.
            if (header == "header")
            {
                par = doc.Header.addParagraph();
            }
            else if (header == "footer")
            {
                par = doc.Footer.addParagraph();
            }
            else
            {
                par = doc.addParagraph();
            }
            
            string attrib = "";

            if (xTesto.Attributes != null)
            {
                if (xTesto.Attributes.GetNamedItem("newpage") != null)
                {
                    if (xTesto.Attributes.GetNamedItem("newpage").Value == "1")
                    {
                        par.StartNewPage = true;
                    }
                }
            }

            testo = xTesto.InnerText;
            // Without a class attribute the paragraph keeps the plain "p" formatting set just
            // below.
            string Classe = "p";
            if(xTesto.Attributes.GetNamedItem("class")!=null){
                Classe=xTesto.Attributes.GetNamedItem("class").Value;
            }

            par.LineSpacing = 12;
            par.FirstLineIndent = 10;
            par.DefaultCharFormat.Font = StampaSetting_Gen.font.font;
            par.DefaultCharFormat.FontSize = StampaSetting_Gen.size.p;
           
            if (Classe == "H1")
            {
                par.FirstLineIndent = 15;
                par.LineSpacing = 30;
                par.DefaultCharFormat.FontSize = StampaSetting_Gen.size.H1;
                par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Bold);
                par.Alignment = Align.Left;
            }
            if (Classe == "H2")
            {
                par.FirstLineIndent = 15;
                par.LineSpacing = 20;
                par.DefaultCharFormat.FontSize = StampaSetting_Gen.size.H2;
                par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Bold);
                par.Alignment = Align.Left;
            }
            // H3 gets exactly the H2 settings, including the H2 font size.
            if (Classe == "H3")
            {
                par.FirstLineIndent = 15;
                par.LineSpacing = 20;
                par.DefaultCharFormat.FontSize = StampaSetting_Gen.size.H2;
                par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Bold);
                par.Alignment = Align.Left;
            }

          

            par.Text = testo;
            // The "size" attribute is applied after the class settings, so it overrides the H1 or
            // H2 heading size.
            if (xTesto.Attributes.GetNamedItem("size") != null)
            {
                par.DefaultCharFormat.FontSize = clFunctionsGen.func_converti_string_to_int(xTesto.Attributes.GetNamedItem("size").Value);
            }

            attrib = "";
            if (xTesto.Attributes.GetNamedItem("font") != null)
            {
                attrib = xTesto.Attributes.GetNamedItem("font").Value;
            }
            // The "font" attribute is matched by substring, so a value such as "bold underline"
            // sets both styles.
            if (attrib.Contains("bold"))
            {
                par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Bold);
            }
            if (attrib.Contains("underline"))
            {
                par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Underline);
            }
            if (attrib.Contains("underline"))
            {
                par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Underline);
            }
            attrib = "";
            if (xTesto.Attributes.GetNamedItem("style") != null)
            {
                attrib = xTesto.Attributes.GetNamedItem("style").Value;
            }
            // Single letters are matched anywhere in "style", so "bi" gives bold and italic.
            if (attrib.Contains("i"))
            {
                par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Italic);
            }
            if (attrib.Contains("b"))
            {
                par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Bold);
            }
            if (attrib.Contains("u"))
            {
                par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Underline);
            }
            attrib = "";
            if (xTesto.Attributes.GetNamedItem("align") != null)
            {
                attrib = xTesto.Attributes.GetNamedItem("align").Value;
            }
            // Only the first letter of "align" counts, in any case: r, l, c or j. Any other value
            // keeps the alignment chosen by the class.
            if (attrib.ToLower().StartsWith("r"))
            {
                par.Alignment = Align.Right;
            }
            if (attrib.ToLower().StartsWith("l"))
            {
                par.Alignment = Align.Left;
            }
            if (attrib.ToLower().StartsWith("c"))
            {
                par.Alignment = Align.Center;
            }
            if (attrib.ToLower().StartsWith("j"))
            {
                par.Alignment = Align.FullyJustify;
            }
            attrib = "";
            if (xTesto.Attributes.GetNamedItem("newpage") != null)
            {
                attrib = xTesto.Attributes.GetNamedItem("newpage").Value;

            }  
            if (attrib == "1")
                par.StartNewPage = true;
        }
        /// <summary>
        /// Returns at once when the node has no "fileext" attribute; otherwise the attribute value
        /// is split on '|' into a filter list.
        /// </summary>
        public void stampa_rtf_insert_file(System.Xml.XmlNode xNode, ref RtfDocument oDoc, string numerazione)
        {
            if (xNode.Attributes.GetNamedItem("fileext") == null) return;
            string[] filter = xNode.Attributes.GetNamedItem("fileext").Value.Split('|');

        }

        #region NEW mescolo codice xaml da xtable e generazione semplice  
        /// <summary>
        /// Works in three modes. xReport null with num_trave &gt;= 0 prints one beam. A non-null
        /// xReport prints that prepared report. xReport null with a negative num_trave prints the
        /// whole union. A mode that prints returns early; every other path ends at the licence
        /// warning at the bottom.
        /// </summary>
        private void stampa_rtf_tab_verifica_trave_solaio(ref clUnione unione, int num_trave, XmlNode xReport)
        {

            // When both are null there is nothing to print. After this check, unione is non-null
            // in both modes where xReport is null.
            if (unione == null && xReport == null ) return;
            
            
                // "aste_particolari" unions are blocked unless Auth_CP is 1 or the extra module
                // flag is set.
                if (Auth_CP != 1)
                {
                    if (unione !=null && unione.tipo == "aste_particolari" && Auth_extra_TA==0 )
                    {
                        string warn;
                        warn = "Attenzione! Stampe tabulati TRAVI PARTICOLARI non disponibili:\n modulo EXTRA (include verifiche travi particolari) non attivo.\n\n";
                        warn = warn + clFunctionsGen.string_get_message_assistenza(1);
                        MessageBox.Show(warn, "stampa tabulati", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

            if (xReport == null && num_trave >= 0)
            {
                //STAMPA SINGOLA TRAVE
                //-------------------------------------
                clTrave t;
                // A beam that is missing or has no prepared print node ends the call without any
                // message.
                t = clFunctionsGen.func_Find_trave_legno("", num_trave, ref unione.travi);
                if (t == null) return;
                if (t.xStampaVer == null) return;
                //disegno schema carico
                                
                int ret = 0;

                // The load scheme is redrawn in VD1 before it is captured, because the bitmap is
                // taken from the current view.
                ret = clFunctionDisegna.disegna_trave_carichi_solaio(ref t, null, "", 0, 0, true, 0, true, true, "", false, ref VD1, "");

                string file = t.fileimage_schema_carico_solaio;
                string fileImg = file;

                int offY_PF = 0; int offY_UNI = 0;
                // The heights of visible toolbars are passed on so the capture can offset past
                // them.
                if (tstop_VD1_strutturaPF.Visible) offY_PF = tstop_VD1_strutturaPF.Height;
                if (tstop_VD1_unioni.Visible) offY_UNI = tstop_VD1_unioni.Height;

                fileImg = ixraVel.clBitmap.Create_Bitmap_VD(fileImg, ref VD1, StampaSetting_Gen, offY_PF, offY_UNI, 0, 0, 0, 0, 0, true);
                // A beam with more than one load scheme (schema_carichi > 1) is printed only with
                // Auth_CP = 1 or the extra module; otherwise control falls through to the warning.
                if (t.schema_carichi <= 1 || Auth_CP==1 || Auth_extra_TA != 0)
                {
                    //output
                    string fileoutput = "Verifiche_trave_" + t.numero.ToString() + ".rtf";
                    ((XmlElement)t.xStampaVer).SetAttribute("filename", fileoutput);

                    //carico
                    int[] strOld = clFunctionsGen.Array_int_copy(t.carico_solaio_visualizza);
                    // The array set before each redraw decides what VD1 shows. The bitmaps that
                    // follow are captioned as the bending moment, shear and deflection diagrams
                    // for combination 1.
                    t.carico_solaio_visualizza = new int[] { 1, 3, 1, 1, 0,0 };
                    ret = clFunctionDisegna.disegna_trave_carichi_solaio(ref t, null, "", 0, 0, true, 0, true, true, "", false, ref VD1, "");
                    // The file name joins the beam number and the global union number, so captures
                    // of different beams do not overwrite each other in DirTmp.
                    string img = "trave_" + t.numero.ToString() + "_u" + UnioneGlob.numero.ToString() + "_Mx_cmb1.jpg";
                    img = System.IO.Path.Combine(DirTmp, img);
                    img = clBitmap.Create_Bitmap_VD(img, ref VD1, StampaSetting_Gen, offY_PF, offY_UNI, 0, 0, 0, 0, 0, true);
                    ret = clFunctionStampa.stampa_xml_addImage(img, "diagramma momento Mx [kNm] - combinazione 1", "\n", ref t.xStampaVer, "", "p", 12, "i", "c", "", "");
                    if (ret == 0) ret = 0;

                    t.carico_solaio_visualizza = new int[] { 1, 1, 1, 1, 0, 0 };
                    ret = clFunctionDisegna.disegna_trave_carichi_solaio(ref t, null, "", 0, 0, true, 0, true, true, "", false, ref VD1, "");

                    img = "trave_" + t.numero.ToString() + "_u" + UnioneGlob.numero.ToString() + "_Vy_cmb1.jpg";
                    img = System.IO.Path.Combine(DirTmp, img);
                    img = clBitmap.Create_Bitmap_VD(img, ref VD1, StampaSetting_Gen, offY_PF, offY_UNI, 0, 0, 0, 0, 0, true);
                    ret = clFunctionStampa.stampa_xml_addImage(img, "diagramma taglio Vy [kN] - combinazione 1", "\n", ref t.xStampaVer, "", "p", 12, "i", "c", "", "");
                    if (ret == 0) ret = 0;

                    t.carico_solaio_visualizza = new int[] { 2, 1, 1, 1, 0, 0 };
                    ret = clFunctionDisegna.disegna_trave_carichi_solaio(ref t, null, "", 0, 0, true, 0, true, true, "", false, ref VD1, "");
                    img = "trave_" + t.numero.ToString() + "_u" + UnioneGlob.numero.ToString() + "_def_cmb1.jpg";
                    img = System.IO.Path.Combine(DirTmp, img);
                    img = clBitmap.Create_Bitmap_VD(img, ref VD1, StampaSetting_Gen, offY_PF, offY_UNI, 0, 0, 0, 0, 0, true);
                    ret = clFunctionStampa.stampa_xml_addImage(img, "deformata elastica - combinazione 1", "\n", ref t.xStampaVer, "", "p", 12, "i", "c", "", "");
                    if (ret == 0) ret = 0;


                    // Restoring and redrawing puts the beam's own display back, so the view does
                    // not stay on the deflection diagram.
                    t.carico_solaio_visualizza = clFunctionsGen.Array_int_copy(strOld);
                    ret = clFunctionDisegna.disegna_trave_carichi_solaio(ref t, null, "", 0, 0, true, 0, true, true, "", false, ref VD1, "");
                    if (ret == 0) ret = 0;

                    //stampa
                    stampa_report_RTF("", t.xStampaVer);
                    return;
                }

            }
            else if(xReport != null)
            {
                clTrave t;
                Boolean non_abilitato = false;
                if (unione != null)
                {
                    t = clFunctionsGen.func_Find_trave_legno("", num_trave, ref unione.travi);
                    if (t != null)
                    {
                    // This only refreshes the beam's load-scheme bitmap. The report itself comes
                    // from xReport, which the caller has already filled.
                    clFunctionDisegna.disegna_trave_carichi_solaio(ref t, null, "", 0, 0, true, 0, true, true, "", false, ref VD1, "");
                    string file = t.fileimage_schema_carico_solaio;
                    string img =Create_Bitmap_VD(file, ref VD1,-1,0,0,0,0,true);
                    // An empty result from the capture helper triggers a fallback: layers are set
                    // to black and the view is saved as a BMP to the same file.
                    if (img == "")
                    {
                        clFunctionDisegna.imposta_colorlayers_nero_VD(ref VD1, "");
                        img = clFunctionDisegna.salva_IMG_VD("bmp", ref VD1, file, "", false, false, true, false, false);
                    }
                    }

                    // A beam with several load schemes and no licence blocks the whole report and
                    // leads to the warning below.
                    if (t != null && t.schema_carichi > 1 && Auth_CP != 1 && Auth_extra_TA == 0)
                    {
                        non_abilitato = true;
                    }
                }
                if (!non_abilitato)
                {
                    //output
                    string fileoutput = "Verifiche_travi_solaio.rtf";
                    ((XmlElement)xReport).SetAttribute("filename", fileoutput);
                    //stampa
                    stampa_report_RTF("", xReport);
                    return;
                }
            }
            else if (num_trave < 0)
            {
                clTrave t;
                // A missing beam is tolerated here: the capture then gets an empty file name.
                t = clFunctionsGen.func_Find_trave_legno("", num_trave, ref unione.travi);
                clFunctionDisegna.disegna_trave_carichi_solaio(ref t, null, "", 0, 0, true, 0, true, true, "", false, ref VD1, "");
                // A negative number (all beams) usually finds no beam; the file name is then empty.
                string file = t == null ? "" : t.fileimage_schema_carico_solaio;
                Create_Bitmap_VD(file, ref VD1, -1, 0, 0, 0,0,true);
                if (t != null && t.schema_carichi > 1 && Auth_CP != 1 && Auth_extra_TA == 0)
                {
                }
                else
                {
                    // Without a file name the view is saved as a BMP with black layers, and that
                    // path becomes the file.
                    if (file == "")
                    {
                        clFunctionDisegna.imposta_colorlayers_nero_VD(ref VD1, "");
                        file = clFunctionDisegna.salva_IMG_VD("bmp", ref VD1, file, "", false, false, true, false, false);
                    }
                    // unione.xStampa is rebuilt from every eligible beam before it is printed.
                    stampa_xml_verifica_trave_di_solaio(ref unione, num_trave,null);
                    stampa_report_RTF("", unione.xStampa);
                    return;
                }
            }

            // Reached only when nothing was printed: a beam or report blocked by the licence
            // checks above, or a single beam with no print node is not among these, since that
            // path returns silently.
            if (Auth != 1 || (Auth_CP != 1 && Auth_extra_TA == 0))
            {
                //CAPRIATA: I tabulati non saranno generati!
                string warn;
                warn = "Attenzione! Le stampe del tabulato di verifica delle travi su più appoggi non sono abilitate senza l'attivazione ";
                warn = warn + "del modulo EXTRA (capriate, travi su più appoggi, telai in legno, travi a sezione variabile...).\n\n";
                warn = warn + "Per informazioni contattare il servizio di supporto tecnico:\n- +39 000 000 0000 \n- info@supporto.example";
                MessageBox.Show(warn, "Stampe tabulati trave su più appoggi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #region vecchia gesitone
        /// <summary>
        /// Rebuilds unione.xStampa by copying the "testo" and "tabella" nodes of each eligible
        /// beam's xStampaVer. A non-negative num_trave limits the copy to the beam with that
        /// number.
        /// </summary>
        private void stampa_xml_verifica_trave_di_solaio(ref clUnione unione, int num_trave, XmlNode xReport)
        {
            //se num_trave>=0 stampa solo se la trave è del tipo TRAVE_DI_SOLAIO

            if (unione.xStampa == null) return;
            //resetta stampa xml

            unione.xStampa.InnerXml = "";

            // A positive image scale switches image resizing on for the next print.
            if (StampaSetting_Gen.images_scala > 0)
            {
                if (StampaSetting_Gen.images_scala > 0)
                {
                    StampaSetting_Gen.resize_images = true;
                }
            }

            XmlDocument doc = new XmlDocument();
            // The auxiliary print file must exist. It is loaded and its last top-level node is
            // taken; the method stops if it is missing or has no such node.
            if (File.Exists(AuxStampeXmlFile) == false)
            {
                MessageBox.Show("Attenzione! impossibile procedere con le stampe. \n File AuxStampe mancante o non caricato correttamente");
                return;
            }
            doc.Load(AuxStampeXmlFile);
            System.Xml.XmlNode AuxXml = doc.ChildNodes[doc.ChildNodes.Count - 1];
            if (AuxXml == null) return;
            doc = null;
            
            //inizializza
            
            string strNull = VD2.ActiveDocument.View3DMode.ToString();
            XmlNode xElement;
            XmlNode brkpg = unione.XmlDoc.CreateElement("breakPage"); ;
            brkpg.InnerText = "\n";
            ((XmlElement)brkpg).SetAttribute("class", "p");
            if (StampaSetting_Gen.stampaU_voci.Contains("|brkpg|") || StampaSetting_Gen.stampaU_voci.Contains("|all|"))
            {
                brkpg = unione.XmlDoc.CreateElement("breakPage");
            }

            XmlNode xP_break = unione.XmlDoc.CreateElement("breakPage");

            List<XmlNode> br_l = new List<XmlNode>();

            //caricamento solaio
            foreach (clTrave t in unione.travi)
            {
                // Floor loads are recalculated, through VD1, for beams whose print option is 2,
                // that have loads shown and that have a floor load option set. This runs before
                // their nodes are copied.
                if (t.opt_ver_print == 2 && t.carichi.Count > 0 && t.carichi_show > 0 && t.carico_solaio_opt > 0)
                {
                    t.calcola_carichi_da_solaio(ref VD1);
                }
            }
            

            //INIZIO STAMPA XML

            //elenco tipici
            
            Boolean intest_store = false;

            foreach (clTrave t in unione.travi)
            {
                if (t != null)
                {
                    // Besides the number filter, a beam is copied only when its print option is at
                    // least 2, it has a floor load option and it has a print node.
                    if (num_trave >= 0 && t.numero != num_trave) continue;
                    if (t.opt_ver_print < 2) continue;
                    if (t.carico_solaio_opt < 1) continue;
                    if (t.xStampaVer == null) continue;

                    // Each beam with several load schemes and no licence raises its own warning
                    // and is skipped, so the other beams are still copied.
                    if (t.schema_carichi > 1 && Auth_CP != 1 && Auth_extra_TA == 0)
                    {
                        //CAPRIATA: I tabulati non saranno generati!
                        string warn;
                        warn = "Attenzione! Le stampe del tabulato di verifica delle travi su più appoggi (trave " + t.nome+ ") non sono abilitate senza l'attivazione ";
                        warn = warn + "del modulo EXTRA (capriate, travi su più appoggi, telai in legno, travi a sezione variabile...).\n\n";
                        warn = warn + "Per informazioni contattare il servizio di supporto tecnico:\n- +39 000 000 0000 \n- info@supporto.example";
                        MessageBox.Show(warn, "Stampe tabulati trave su più appoggi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }


                    //stampa tipici travi
                    foreach (System.Xml.XmlNode n in t.xStampaVer)
                    {
                        if (n.Name == "testo" || n.Name == "tabella")
                        {
                            // "legenda" text and tables are skipped only while intest_store is
                            // true.
                            if (n.Name == "testo" && n.InnerText.ToLower().Contains("legenda") && intest_store == true) continue;
                            if (n.Name == "tabella" && n.Attributes.GetNamedItem("nome") != null &&
                                intest_store == true && n.Attributes.GetNamedItem("nome").Value.ToLower().Contains("legenda")) continue;
                            
                            // New elements are created in the owner document of unione.xStampa,
                            // because the beam nodes belong to another XmlDocument and could not
                            // be appended directly. InnerXml is set after InnerText and overrides
                            // it.
                            xElement = unione.xStampa.OwnerDocument.CreateElement(n.Name);
                            xElement.InnerText = n.InnerText;
                            xElement.InnerXml = n.InnerXml;
                            foreach (System.Xml.XmlAttribute a in n.Attributes)
                            {
                                ((XmlElement)xElement).SetAttribute(a.Name, a.Value);
                            }
                           unione.xStampa.AppendChild(xElement);
                        }
                    }
                }
            }



            //disegna l'unione per le stampe schema e varie..
            imposta_layers_default(ref VD1);
            // After the floor-load calculations have used VD1, the default layers and pen widths
            // are restored and the union is redrawn.
            clFunctionsGen.reset_VD_penwidth(0, ref VD1);
            disegna_unione(null);

            

           
        }
        #endregion
        #endregion




        #endregion Report_RTF
    }
}
