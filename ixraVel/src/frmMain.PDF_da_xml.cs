/*
 * Turns an XML print description into a PDF report, then saves it and, unless called
 * non-interactively, opens it. PDF_CreateDocument_XML creates the shared document field, sets up
 * the page, styles, header and footer, and then walks the XML children in order, passing each
 * tabella, testo and img node to its helper. The helpers all write into that same document field,
 * so it must be assigned before PDF_DefineStyles or any helper runs. The table and text helpers
 * may start a new section, so the caller moves on to document.LastSection afterwards. Rendering
 * comes next, and only after it does PDF_Add_watermark draw on the finished PDF pages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using System.Xml;
using System.Data.OleDb;

namespace ixraVel
{
	public partial class frmMain : Form
	{

        /// <summary>
        /// xStampa is the root print node: an optional titolo attribute, optional header and footer
        /// child nodes, and tabella, testo and img children in reading order. mode is
        /// "demoversion", "opengenio|&lt;path&gt;" for a silent save to a given path, or anything
        /// else for the default save-and-open path. The DOM document is returned even when
        /// rendering or saving fails.
        /// </summary>
        private Document PDF_CreateDocument_XML(XmlNode xStampa, string mode)
        {
            string windowsTitle = "";

            // The platform-frame notice is shown only in interactive runs; opengenio mode skips it
            // so the call never waits on a dialog.
            if (Glob_mode == "struttura_PF")
            {
                if (!mode.StartsWith("opengenio|"))
                {
                    windowsTitle = "Attenzione! Le stampe dei tabulati di strutture platform-frame/blockhaus nelle versioni DEMO Light ";
                    windowsTitle += "non hanno una formattazione ottimizzata delle immagini, che potrebbero pertanto risultare fuori scala.";

                    MessageBox.Show(windowsTitle, "stampe demo light PDF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }

            string Titolo_stampa = "Stampa Relazione";
            if (xStampa.Attributes.GetNamedItem("titolo") != null) Titolo_stampa = xStampa.Attributes.GetNamedItem("titolo").Value;
            // document is a form field that the helper methods below read, so it is replaced here
            // for each report before they are called.
            document = new Document();
            // MigraDocCore reads image files through ImageSharp.
            if (ImageSource.ImageSourceImpl == null) ImageSource.ImageSourceImpl = new PdfSharpCore.Utils.ImageSharpImageSource<SixLabors.ImageSharp.PixelFormats.Rgba32>();
            document.Info.Title = Titolo_stampa;
            document.Info.Subject = "Stampa relazione di calcolo";
            document.Info.Author = "meltania engineering";

            // Bare numbers given as a MigraDoc Unit count as points, so these margins are 40 pt at
            // top and bottom and 15 pt at the sides.
            Section section = document.AddSection();
            section.PageSetup.BottomMargin = 40;
            section.PageSetup.HeaderDistance = 10;
            section.PageSetup.FooterDistance = 10;
            section.PageSetup.LeftMargin = 15;
            section.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Portrait;
            section.PageSetup.PageFormat = PageFormat.A4;
            section.PageSetup.RightMargin = 15;
            section.PageSetup.TopMargin = 40;

            // This must run after document is created and before any table is added, because
            // tables refer to the "Table" style it defines.
            PDF_DefineStyles();


            //HEADER
            Table table = section.Headers.Primary.AddTable();
            // The single 200 mm column holds the whole header line as one cell, with only a bottom
            // rule, as set below.
            table.AddColumn(Unit.FromMillimeter(200));
            Row row = table.AddRow();
            string header_text = "";

            // A header node in the XML replaces the built header completely. Otherwise the text is
            // assembled from the release, the project title and the extens_filename kind. For
            // example, a title "Tetto" with extens_filename="output" gives "... - Relazione di
            // calcolo - Tetto - DATI OUTPUT".
            if (xStampa.SelectSingleNode("header") != null) header_text = xStampa.SelectSingleNode("header").InnerText;
            else
            {
                header_text = "Software Legno rel. " + frmMain.SwRel + " - Relazione di calcolo";
                if (Progetto.titolo.Length > 0) header_text = header_text + " - " + Progetto.titolo;
                if (xStampa.Attributes.GetNamedItem("extens_filename") != null)
                {
                    string filename;
                    filename = xStampa.Attributes.GetNamedItem("extens_filename").Value;
                    if (filename == "input") header_text = header_text + " - DATI INPUT";
                    if (filename == "output") header_text = header_text + " - DATI OUTPUT";
                    if (filename == "sollecitazioni") header_text = header_text + " - SOLLECITAZIONI";

                }

            }

            // Demo mode overrides any header chosen above, including one given in the XML.
            if (mode == "demoversion")
            {
                header_text = "Software Legno - VERSIONE DEMO SENZA LICENZA - Relazione calcolo";
            }


            row.Cells[0].AddParagraph(header_text);
            table.Borders.Bottom.Width = 0.5;
            table.Borders.Left.Visible = false;
            table.Borders.Right.Visible = false;
            table.Borders.Top.Visible = false;

            //FOOTER
            Table footer_table = section.Footers.Primary.AddTable();
            footer_table.AddColumn(Unit.FromMillimeter(200));
            Row footer_row = footer_table.AddRow();
            string footer_text = "";

            // When there is no footer node, later rules overwrite earlier ones. The project author
            // replaces the default text, and a user footer replaces the author. The licence number
            // is appended in each case if one is set.
            if (xStampa.SelectSingleNode("footer") != null) footer_text = xStampa.SelectSingleNode("footer").InnerText;
            else
            {
                footer_text = "Software Legno ";

                if (frmMain.Auth_lic_num != "") footer_text = footer_text + "licenza num. " + frmMain.Auth_lic_num;


                if (Progetto.autore.Length > 0)
                {
                    footer_text = Progetto.autore;

                    if (frmMain.Auth_lic_num != "") footer_text = footer_text + "\n(software Legno licenza num. " + Auth_lic_num + ")";

                }

                // A user footer counts only if it is non-blank and differs from both placeholder
                // texts. A setting still equal to "Studio...." leaves the author or default footer
                // in place.
                if (frmMain.StampaSetting_Gen.footer_utente.Trim() != ""
                    && frmMain.StampaSetting_Gen.footer_utente != "Studio xxxxx,\n Via xxxxxxxx"
                    && frmMain.StampaSetting_Gen.footer_utente != "Studio....")
                {

                    footer_text = frmMain.StampaSetting_Gen.footer_utente;
                    if (frmMain.Auth_lic_num != "") footer_text = footer_text + " (licenza num. " + Auth_lic_num + ")";
                }
            }

            // Like the header, demo mode overrides every other footer.
            if (mode == "demoversion") footer_text = "Software Legno - VERSIONE DEMO - www.meltania.com";

            footer_row.Cells[0].AddParagraph(footer_text);
            footer_table.Borders.Top.Width = 0.5;
            footer_table.Borders.Left.Visible = false;
            footer_table.Borders.Right.Visible = false;
            footer_table.Borders.Bottom.Visible = false;








            //LOOP TABELLE

            foreach (XmlNode xChild in xStampa.ChildNodes)
            {

                // A failing table is silently skipped, so one bad tabella does not stop the
                // report. The spacer paragraph after it is still added.
                if (xChild.Name == "tabella")
                {
                    try
                    {
                        this.PDF_addTable_fromXml(section, xChild);
                    }
                    catch (Exception)
                    {
                    }
                    // The table helper adds a new section when newpage="1", so later content must
                    // go to the document's last section rather than the old local one.
                    section = document.LastSection;

                    Paragraph paragraph = section.AddParagraph("");
                    paragraph.Format.Font.Size = 10;
                }

                // Text nodes also may open a new section, so the section is refreshed in the same
                // way.
                if (xChild.Name == "testo")
                {
                    PDF_AddText_fromXml(section, xChild);
                    section = document.LastSection;
                    Paragraph paragraph = section.AddParagraph("");
                    paragraph.Format.Font.Size = 10;
                }

                // The image helper never adds a section, so section is not refreshed here.
                if (xChild.Name == "img")
                {
                    PDF_AddImg_fromXml(section, xChild);
                    Paragraph paragraph = section.AddParagraph("");
                    paragraph.Format.Font.Size = 10;
                }

            } //fine foreach xchild
            // The false argument selects the renderer's non-Unicode text encoding.
            PdfDocumentRenderer pdfRenderer = new PdfDocumentRenderer(false);
            // Associate the MigraDoc document with a renderer


            // Layout and render document to PDF

            try
            {
                pdfRenderer.Document = document;
                pdfRenderer.RenderDocument();

                // Save the document...

                string filename = Path.Combine(Application.StartupPath, "testpdf.pdf");
                // The watermark is drawn on the rendered PdfSharpCore pages, so it must come after
                // RenderDocument and before Save.
                if (mode == "demoversion") PDF_Add_watermark(pdfRenderer.PdfDocument);

                // In "opengenio|<path>" mode the part after the first bar replaces the default
                // testpdf.pdf path in the startup folder.
                if (mode.StartsWith("opengenio|")) //apertura pdf veloce non attende reazione utente
                {
                    var args = mode.Split('|');
                    filename = args[1];
                }


                pdfRenderer.PdfDocument.Save(filename);
                try
                {

                    // Only interactive runs open the saved file with the system's default handler.
                    // A failure to open it is reported, but the file has already been saved.
                    if (!mode.StartsWith("opengenio|")) //apertura pdf veloce non attende reazione utente
                    {
                        System.Diagnostics.Process.Start(filename);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file \n" + filename + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }

            }
            catch (Exception ex)
            {
                // Rendering or saving errors show only the message. The caller still receives the
                // built document.
                MessageBox.Show(ex.Message);
                return document;

            }


            return document;

        }

        /// <summary>
        /// Adjusts the built-in Normal, Header and Footer styles of the current document field and
        /// adds the Table and Reference styles. It must run once per new Document, because AddStyle
        /// works on that document's style collection.
        /// </summary>
        void PDF_DefineStyles()
        {
            // Get the predefined style Normal.
            MigraDocCore.DocumentObjectModel.Style style;
            // Because all styles are derived from Normal, the next line changes the 
            // font of the whole document. Or, more exactly, it changes the font of
            // all styles and paragraphs that do not redefine the font.
            style = document.Styles["Normal"];
            style.Font.Name = "Verdana";

            style = document.Styles["Header"];
            style.ParagraphFormat.AddTabStop(MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(16), MigraDocCore.DocumentObjectModel.TabAlignment.Right);

            style = document.Styles["Footer"];
            style.ParagraphFormat.AddTabStop(MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(8), MigraDocCore.DocumentObjectModel.TabAlignment.Center);

            // Create a new style called Table based on style Normal
            style = this.document.Styles.AddStyle("Table", "Normal");
            style.Font.Name = "Verdana";

            style.Font.Size = 9;

            // Create a new style called Reference based on style Normal
            style = this.document.Styles.AddStyle("Reference", "Normal");
            style.ParagraphFormat.SpaceBefore = "5mm";
            style.ParagraphFormat.SpaceAfter = "5mm";
            style.ParagraphFormat.TabStops.AddTabStop("16cm", MigraDocCore.DocumentObjectModel.TabAlignment.Right);
        }

        /// <summary>
        /// Builds one MigraDoc table from a tabella node. The node needs rows, cols and colsw, a
        /// "|"-separated list of column widths; align and newpage are optional. Its tr children
        /// hold td cells. Each td carries either text or an img path, plus optional style, size,
        /// align and merge attributes.
        /// </summary>
        void PDF_addTable_fromXml(Section section, System.Xml.XmlNode xTabella)
        {
            if (xTabella == null) return;

            int cols = 0;
            int rows = 0;
            int c = 0, r = 0, ich = 0;

            string[] awidthS = null;
            // XML widths are multiplied by this factor to get millimetres, so a width of 100
            // becomes a 38 mm column.
            double w_scale = 0.38; //converte width di ixravel in valori mm 
            double awidth = 0;
            string colw_s;
            string[] solo1_span;

            string align_table = "";
            string align_col = "";
            string align_line = "";
            string buffs;


            // If any of the three required attributes is missing, the method returns before
            // anything is added to the document.
            if (xTabella.Attributes.GetNamedItem("rows") == null) return;
            if (xTabella.Attributes.GetNamedItem("cols") == null) return;
            if (xTabella.Attributes.GetNamedItem("colsw") == null) return;
            if (xTabella.Attributes.GetNamedItem("align") != null) align_table = xTabella.Attributes.GetNamedItem("align").Value;

            try
            {
                cols = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("cols").Value);
                rows = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("rows").Value);
            }
            catch
            {
            }

            // A conversion failure or a zero in either count leaves the product at zero, and then
            // no table is built.
            if (cols * rows == 0) return;

            // The tr nodes actually present decide the row count. With rows="10" but only 7 tr
            // nodes, 7 rows are built, which keeps the later row indexing within the XML.
            if (xTabella.SelectNodes("tr").Count != rows) rows = xTabella.SelectNodes("tr").Count;



            colw_s = "";
            colw_s = xTabella.Attributes.GetNamedItem("colsw").Value;
            string newpage = "";
            if (xTabella.Attributes.GetNamedItem("newpage") != null) newpage = xTabella.Attributes.GetNamedItem("newpage").Value;



            // newpage="1" starts a new section, which begins on a new page; later elements in the
            // caller go to the document's last section.
            if (section == null || newpage == "1") section = document.AddSection();
            Table table = new Table();
            table = section.AddTable();


            table.Style = "Table";
            table.Borders.Width = 0.25;
            table.Borders.Left.Width = 0.5;
            table.Borders.Right.Width = 0.5;
            table.Rows.LeftIndent = 0;


            // Doubled separators are collapsed first so that they do not produce empty width
            // entries. For example, "100||80|80" splits into three widths.
            colw_s = colw_s.Replace("||", "|");
            awidthS = colw_s.Split('|');
            // Extra width entries beyond cols are ignored. Fewer entries than cols abandon the
            // table before any column is added.
            if (awidthS.Length < cols) return;

            Column column;
            //Und die erste Spalte (Column) hinzufügen:

            for (c = 0; c < cols; c++)
            {
                try
                {
                    buffs = awidthS[c] + "mm";
                    // A zero width copies the previous column's millimetre width. A first column
                    // that is zero, or any column whose width works out negative, falls back to 10
                    // mm.
                    awidth = w_scale * clFunctionsGen.func_converti_string_to_db(awidthS[c]);
                    if (awidth == 0 && c > 0) awidth = table.Columns[c - 1].Width.Millimeter;
                    if (awidth <= 0) awidth = 10;
                    column = table.AddColumn(MigraDocCore.DocumentObjectModel.Unit.FromMillimeter(awidth));
                    // Only the first letter of the table's align value matters. For example,
                    // "center" and "c" both give centred columns, and an unknown value leaves the
                    // default.
                    align_col = align_table;
                    if (align_col.StartsWith("r")) column.Format.Alignment = ParagraphAlignment.Right;
                    if (align_col.StartsWith("c")) column.Format.Alignment = ParagraphAlignment.Center;
                    if (align_col.StartsWith("j")) column.Format.Alignment = ParagraphAlignment.Justify;
                    if (align_col.StartsWith("l")) column.Format.Alignment = ParagraphAlignment.Left;
                }
                catch
                {

                }

            }



            for (r = 0; r < rows; r++)
            {
                XmlNode xrow = xTabella.SelectNodes("tr")[r];
                Row row = table.AddRow();
                // The first row is marked as a heading row, so MigraDoc repeats it at the top of
                // each page when the table breaks across pages.
                if (r == 0) row.HeadingFormat = true;


                // Alignment is inherited from the table and then overridden by the row's own align
                // attribute. Cells can override it again below.
                align_line = align_table;
                if (xrow.Attributes.GetNamedItem("align") != null) align_line = xrow.Attributes.GetNamedItem("align").Value;


                align_col = align_line;
                if (align_col.StartsWith("r")) row.Format.Alignment = ParagraphAlignment.Right;
                if (align_col.StartsWith("c")) row.Format.Alignment = ParagraphAlignment.Center;
                if (align_col.StartsWith("j")) row.Format.Alignment = ParagraphAlignment.Justify;
                if (align_col.StartsWith("l")) row.Format.Alignment = ParagraphAlignment.Left;

                // ich is the position of the td within its row, and it is used directly as the
                // MigraDoc cell index. A row with more td nodes than columns throws on the extra
                // cells, and the per-cell catch swallows the error.
                ich = -1;
                foreach (XmlNode xd in xrow.SelectNodes("td"))
                {
                    ich = ich + 1;
                    try
                    {
                        // An image cell gets no text, style or alignment processing. If the file
                        // is missing, the cell is simply left empty.
                        if (xd.Attributes.GetNamedItem("img") != null)
                        {
                            buffs = xd.Attributes.GetNamedItem("img").Value;
                            if (System.IO.File.Exists(buffs))
                            {
                                row.Cells[ich].AddImage(ImageSource.FromFile(buffs));
                            }

                            continue;
                        }

                        buffs = clFunctionsGen.xml_get_node_innertext(xd).Trim();
                        // Empty text cells skip all formatting, and their position still counts
                        // toward ich.
                        if (buffs != "")
                        {
                            row.Cells[ich].AddParagraph(buffs);
                            row.Cells[ich].Format.Font.Bold = false;
                        }
                        else continue;


                        align_col = align_line;
                        // style is matched by letters anywhere in the value, so "bi" gives bold
                        // italic and "b" gives only bold.
                        if (xd.Attributes.GetNamedItem("style") != null && buffs != "")
                        {
                            align_col = xd.Attributes.GetNamedItem("style").Value;
                            if (align_col.Contains("b")) row.Cells[ich].Format.Font.Bold = true;
                            if (align_col.Contains("i")) row.Cells[ich].Format.Font.Italic = true;
                        }

                        if (xd.Attributes.GetNamedItem("size") != null && buffs != "")
                        {
                            // size is a font size in points. A non-numeric value converts through
                            // the general helper, whose result is applied as it is.
                            colw_s = xd.Attributes.GetNamedItem("size").Value;
                            int font_size = clFunctionsGen.func_converti_string_to_int(colw_s);
                            row.Cells[ich].Format.Font.Size = font_size;
                        }

                        // align_col was reused for the style string just above, so it is reset to
                        // the row alignment before the cell's own align is read.
                        align_col = align_line;
                        if (xd.Attributes.GetNamedItem("align") != null)
                        {
                            align_col = xd.Attributes.GetNamedItem("align").Value;
                        }

                        if (align_col.StartsWith("r") && buffs != "") row.Cells[ich].Format.Alignment = ParagraphAlignment.Right;
                        if (align_col.StartsWith("c") && buffs != "") row.Cells[ich].Format.Alignment = ParagraphAlignment.Center;
                        if (align_col.StartsWith("j") && buffs != "") row.Cells[ich].Format.Alignment = ParagraphAlignment.Justify;
                        if (align_col.StartsWith("l") && buffs != "") row.Cells[ich].Format.Alignment = ParagraphAlignment.Left;


                    }
                    catch (System.Exception)
                    {
                    }
                }

            }

            //MERGE CELLULE TABELLE
            c = -1;
            r = -1;
            try
            {
                // In this loop c counts rows and r counts cells within the row; r is reset to -1
                // at the start of each row. The values are used as table.Rows[c].Cells[r].
                foreach (XmlNode xrows in xTabella.SelectNodes("tr"))
                {

                    r = -1;
                    c = c + 1;

                    foreach (XmlNode xd in xrows.SelectNodes("td"))
                    {
                        r = r + 1;
                        try
                        {
                            if (xd.Attributes.GetNamedItem("merge") != null)
                            {

                                // merge is "right|down", the number of cells the span covers in
                                // each direction, the cell itself included. A value without a bar
                                // spans one row down.
                                buffs = xd.Attributes.GetNamedItem("merge").Value;
                                solo1_span = buffs.Split('|');
                                int numright = clFunctionsGen.func_converti_string_to_int(solo1_span[0].Trim());
                                int numdown = 1;
                                if (solo1_span.Length > 1) numdown = clFunctionsGen.func_converti_string_to_int(solo1_span[1].Trim());
                                // A merge value of 0 rows down means "to the last row": with 5
                                // rows and the cell in row 1, numdown becomes 5 - 1 = 4.
                                if (numdown == 0) numdown = rows - c;
                                // A rightward span below 1 means "to the last column": with 6
                                // columns and the cell in column 2, numright becomes 6 - 2 =
                                // 4.
                                if (numright < 1) numright = cols - r;

                                // MergeRight and MergeDown count the extra cells beyond the first
                                // one, hence the minus 1. Both are also capped at the table edge.
                                // For example, merge="5" in column 4 of 6 columns gives min(4, 1)
                                // = 1, which merges just one cell to the right.
                                numright = Math.Min(numright - 1, cols - r - 1);
                                numdown = Math.Min(numdown - 1, rows - c - 1);

                                // A span of 1 in a direction becomes 0 after the subtraction and
                                // sets no merge in that direction.
                                if (numdown > 0) table.Rows[c].Cells[r].MergeDown = numdown;
                                if (numright > 0) table.Rows[c].Cells[r].MergeRight = numright;
                            }

                        }
                        catch (System.Exception exla)
                        {
                            // A bad merge value is reported for that cell only, and the loop goes
                            // on with the next cell.
                            System.Windows.Forms.MessageBox.Show(exla.Message);
                        }

                    }

                }
            }
            catch (System.Exception exA)
            {
                System.Windows.Forms.MessageBox.Show(exA.Message);
            }

        }

        /// <summary>
        /// Adds one paragraph holding the node's full inner text. Alignment is chosen from the
        /// first letter of align, and its class attribute can apply heading or body formatting.
        /// </summary>
        void PDF_AddText_fromXml(Section section, System.Xml.XmlNode xTesto)
        {
            if (xTesto == null) return;
            string aBuffer;
            string align = "";
            if (xTesto.Attributes.GetNamedItem("align") != null) align = xTesto.Attributes.GetNamedItem("align").Value;


            string newpage = "";
            if (xTesto.Attributes.GetNamedItem("newpage") != null) newpage = xTesto.Attributes.GetNamedItem("newpage").Value;
            // As with tables, newpage="1" puts the paragraph at the top of a new section. The
            // caller then continues in that section.
            if (section == null || newpage == "1") section = document.AddSection();

            aBuffer = xTesto.InnerText;
            Paragraph paragraph = section.AddParagraph(aBuffer);
            if (align.StartsWith("r")) paragraph.Format.Alignment = ParagraphAlignment.Right;
            if (align.StartsWith("c")) paragraph.Format.Alignment = ParagraphAlignment.Center;
            if (align.StartsWith("j")) paragraph.Format.Alignment = ParagraphAlignment.Justify;
            if (align.StartsWith("l")) paragraph.Format.Alignment = ParagraphAlignment.Left;


            string myelem = "";

            if (xTesto.Attributes.GetNamedItem("class") != null)
            {
                myelem = xTesto.Attributes.GetNamedItem("class").Value;



                // Only the classes H1, H2, H3 and p change the format; any other class value
                // leaves the paragraph in the default style. H1 to H3 are bold at 14, 12 and 10
                // pt.
                switch (myelem)
                {
                    case "H1":
                        paragraph.Format.LineSpacing = 30;
                        paragraph.Format.FirstLineIndent = 15;
                        paragraph.Format.Font.Size = 14;
                        paragraph.Format.Font.Bold = true;
                        break;

                    case "H2":
                        paragraph.Format.LineSpacing = 20;
                        paragraph.Format.FirstLineIndent = 15;
                        paragraph.Format.Font.Size = 12;
                        paragraph.Format.Font.Bold = true;
                        break;

                    case "H3":
                        paragraph.Format.LineSpacing = 20;
                        paragraph.Format.FirstLineIndent = 15;
                        paragraph.Format.Font.Size = 10;
                        paragraph.Format.Font.Bold = true;
                        break;

                    case "p":
                        paragraph.Format.LineSpacing = 12;
                        paragraph.Format.FirstLineIndent = 10;
                        paragraph.Format.Font.Size = 10;
                        break;

                }

            }


        }

        /// <summary>
        /// Adds the image file named by the node's img attribute to the section. A node without the
        /// attribute, or a path to a file that does not exist, adds nothing.
        /// </summary>
        void PDF_AddImg_fromXml(Section section, System.Xml.XmlNode xImg)
        {
            if (xImg == null) return;
            string aBuffer = "";
            if (xImg.Attributes.GetNamedItem("img") == null) return;
            aBuffer = xImg.Attributes.GetNamedItem("img").Value;
            if (!System.IO.File.Exists(aBuffer)) return;
            MigraDocCore.DocumentObjectModel.Shapes.Image image = section.AddImage(ImageSource.FromFile(aBuffer));

            double scale = 0;
            try
            {
                // The image's width is converted to points: pixels times 72 divided by dpi. For
                // example, 1200 px at 96 dpi gives 900 pt. If the file cannot be read by
                // System.Drawing, scale stays 0 and the image keeps its natural size.
                using (System.Drawing.Image picture = System.Drawing.Image.FromFile(aBuffer))
                    scale = picture.Width * 72.0 / picture.HorizontalResolution;
            }
            catch
            {
            }
            double newscale = 1;
            // Images wider than 300 pt are scaled down to exactly 300 pt, keeping the aspect
            // ratio. In the 900 pt example the scale is 300 / 900 = 1/3.
            if (scale > 300 && scale > 0)
            {
                newscale = 300 / scale;
                image.ScaleWidth = newscale;
                image.ScaleHeight = newscale;

            }

            // In platform-frame mode a fixed 0.30 scale replaces any scale chosen above.
            if (Glob_mode == "struttura_PF")
            {
                newscale = 0.30;
                image.ScaleWidth = newscale;
                image.ScaleHeight =newscale;
            }

        }

        /// <summary>
        /// Stamps the demo text on every page of an already rendered PdfSharpCore document. The
        /// text is rotated about the page centre along the page diagonal.
        /// </summary>
        void PDF_Add_watermark(PdfSharpCore.Pdf.PdfDocument doc)
        {

            // A document with no pages is left unchanged; otherwise every page is processed.
            if (doc.PageCount < 1) return;
            PdfSharpCore.Pdf.PdfPage page = doc.Pages[0];
            int i = 0;
            int ctrpage = doc.Pages.Count;
            string text = "VERSIONE DIMOSTRATIVA";

            PdfSharpCore.Drawing.XFont font = new PdfSharpCore.Drawing.XFont("Verdana", 48);
            int orientamento = 1;


            if (orientamento == 1)
            {
                for (i = 0; i < ctrpage; i++)
                {
                    page = doc.Pages[i];


                    // Prepend places the drawing before the page's existing content, so the
                    // watermark lies beneath the report's text and images.
                    PdfSharpCore.Drawing.XGraphics gfx = PdfSharpCore.Drawing.XGraphics.FromPdfPage(page, PdfSharpCore.Drawing.XGraphicsPdfPageOptions.Prepend);
                    PdfSharpCore.Drawing.XSize size = gfx.MeasureString(text, font);


                    gfx.TranslateTransform(page.Width / 2, page.Height / 2);
                    // The rotation is the angle of the page diagonal. On an A4 portrait page of
                    // about 595 x 842 pt, atan(842/595) is about 54.7 degrees. Rotating by its
                    // negative makes the text rise from the lower left towards the upper right.
                    gfx.RotateTransform(-Math.Atan(page.Height / page.Width) * 180 / Math.PI);
                    gfx.TranslateTransform(-page.Width / 2, -page.Height / 2);


                    PdfSharpCore.Drawing.XStringFormat format = new PdfSharpCore.Drawing.XStringFormat();
                    format.Alignment = PdfSharpCore.Drawing.XStringAlignment.Near;
                    format.LineAlignment = PdfSharpCore.Drawing.XLineAlignment.Near;

                    // Create a red transparent brush (Alpha value is 128 out of 255)
                    PdfSharpCore.Drawing.XBrush brush = new PdfSharpCore.Drawing.XSolidBrush(PdfSharpCore.Drawing.XColor.FromArgb(128, 255, 0, 0));

                    // The text is positioned by its measured size so that its box is centred
                    // before the rotation moves it onto the diagonal. The alpha value of 128 lets
                    // the page content show through.
                    gfx.DrawString(text, font, brush, new PdfSharpCore.Drawing.XPoint((page.Width - size.Width) / 2, (page.Height - size.Height) / 2), format);

                }// end for (i=0; i<ctrpage; i++)
            }

            if (orientamento == 2)
            {
                for (i = 0; i < ctrpage; i++)
                {
                    page = doc.Pages[i];

                    PdfSharpCore.Drawing.XGraphics gfx = PdfSharpCore.Drawing.XGraphics.FromPdfPage(page, PdfSharpCore.Drawing.XGraphicsPdfPageOptions.Prepend);
                    PdfSharpCore.Drawing.XSize size = gfx.MeasureString(text, font);


                    gfx.TranslateTransform(page.Width / 2, page.Height / 2);
                    gfx.RotateTransform(-Math.Atan(page.Height / page.Width) * 180 / Math.PI);

                    gfx.TranslateTransform(-page.Width / 2, -page.Height / 2);


                    PdfSharpCore.Drawing.XGraphicsPath gp = new PdfSharpCore.Drawing.XGraphicsPath();
                    gp.AddString(text, font.FontFamily, PdfSharpCore.Drawing.XFontStyle.BoldItalic, 150.0, new PdfSharpCore.Drawing.XPoint((page.Width - size.Width) / 2, (page.Height - size.Height) / 2), PdfSharpCore.Drawing.XStringFormats.TopLeft);
                    PdfSharpCore.Drawing.XPen pen = new PdfSharpCore.Drawing.XPen(PdfSharpCore.Drawing.XColor.FromArgb(128, 255, 0, 0), 2);
                    gfx.DrawPath(pen, gp);


                }
            }


            if (orientamento == 3)
            {
                for (i = 0; i < ctrpage; i++)
                {
                    page = doc.Pages[i];

                    PdfSharpCore.Drawing.XGraphics gfx = PdfSharpCore.Drawing.XGraphics.FromPdfPage(page, PdfSharpCore.Drawing.XGraphicsPdfPageOptions.Append);
                    PdfSharpCore.Drawing.XSize size = gfx.MeasureString(text, font);


                    gfx.TranslateTransform(page.Width / 2, page.Height / 2);
                    gfx.RotateTransform(-Math.Atan(page.Height / page.Width) * 180 / Math.PI);

                    gfx.TranslateTransform(-page.Width / 2, -page.Height / 2);


                    PdfSharpCore.Drawing.XGraphicsPath gp = new PdfSharpCore.Drawing.XGraphicsPath();
                    gp.AddString(text, font.FontFamily, PdfSharpCore.Drawing.XFontStyle.BoldItalic, 150.0, new PdfSharpCore.Drawing.XPoint((page.Width - size.Width) / 2, (page.Height - size.Height) / 2), PdfSharpCore.Drawing.XStringFormats.TopLeft);
                    PdfSharpCore.Drawing.XPen pen = new PdfSharpCore.Drawing.XPen(PdfSharpCore.Drawing.XColor.FromArgb(50, 75, 0, 130), 3);
                    PdfSharpCore.Drawing.XBrush brush = new PdfSharpCore.Drawing.XSolidBrush(PdfSharpCore.Drawing.XColor.FromArgb(50, 106, 90, 205));
                    gfx.DrawPath(pen, brush, gp);

                }

            }

        }
	}
}
