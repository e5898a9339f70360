/*
 * Turns an XML table description, a node whose tr children hold td cells, into DW.RtfWriter
 * tables, and places a single image in the document body. stampa_rtf_tabella counts rows and
 * columns and pads short rows in the XML itself. It then works out column widths and creates the
 * table in the body, header or footer, and applies shared defaults through
 * stampa_rtf_impostatabella. After that it sets borders and padding and fills each cell with
 * formatting, an image, text and nested tables, and performs all cell merges in a second pass. A
 * tabella element inside a td becomes a one-cell table that stampa_rtf_tabella_Inner configures
 * with a reduced set of the same rules. Both table methods read page width, margins and defaults
 * from StampaSetting_Gen.
 */
using DW.RtfWriter;
using System;
using System.IO;
using System.Xml;

namespace ixraVel {

    public partial class frmMain {

        /// <summary>
        /// Builds one table from xTabella and adds it to Doc. A header value of "header" or
        /// "footer" puts the table in that section, and any other value puts it in the body.
        /// Attributes on the table, on each tr and on each td override one another in that order,
        /// and rows without a td are not counted toward the column total.
        /// </summary>
        private void stampa_rtf_tabella(ref RtfDocument Doc, XmlNode xTabella, FontDescriptor font, string header) {
            int[] colsizes;
            string[] splt;
            Align allinea = Align.Left;
            double scalaimg = StampaSetting_Gen.r_punti_pixel;
            int r;
            int ntd = 0;
            string attr;
            string sval = "";
            string[] a = new string[] { "", "BTLF", "", "" }; //border type left, top, right, fill 
            int cf = 0, ci = 0, cu = 0;
            int cfCella = 0, ciCella = 0, cuCella = 0;
            int f;
            int size = 0;
            int nrighe, ncolonne;
            int colw = 0;
            int Wcumulato = 0;
            XmlNodeList xlist;

            // Page width and margins are read from stmp below, while the font size and image
            // settings further down come straight from StampaSetting_Gen.
            clStampaSetting stmp = StampaSetting_Gen;
            if (stmp == null) { stmp = new clStampaSetting(); }


            int W = stmp.page_W;
            int Ml = stmp.Margini_L;
            int Mr = stmp.Margini_R;
            int Mt = stmp.Margini_T;
            int Mb = stmp.Margini_B;
            // Usable width is the page width minus both side margins: a page width of 210 with
            // margins of 20 and 20 gives 170. It is also stored back on stmp.
            int Wimg = W - Ml - Mr;
            stmp.Wimg = Wimg;


            ncolonne = 0;
            nrighe = 0;
            // The table font size starts from the global setting and is replaced by the table's
            // size attribute when one is present.
            size = StampaSetting_Gen.size.p;
            
            if (xTabella.Attributes.GetNamedItem("size") != null) { 
                size = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("size").Value); 
            }
            if (xTabella.Attributes.GetNamedItem("font") != null) { 
                attr = xTabella.Attributes.GetNamedItem("font").Value; 
            }
            Align allinea2 = Align.Left;
            if (xTabella.Attributes.GetNamedItem("align") != null) { 
                attr = xTabella.Attributes.GetNamedItem("align").Value;
                // These prefix tests are case-sensitive at table level, so "Center" leaves the
                // alignment Left, whereas row values are lowercased before they are tested.
                if (attr.StartsWith("l")) { 
                    allinea = Align.Left; 
                }
                if (attr.StartsWith("c")) { 
                    allinea = Align.Center; 
                }
                if (attr.StartsWith("r")) { 
                    allinea = Align.Right; 
                }
                if (attr.StartsWith("j")) { 
                    allinea = Align.Justify; 
                }
                if (attr.StartsWith("d")) { 
                    allinea = Align.Distribute; 
                }
            }
            // allinea2 keeps the table-level alignment so that each row can start again from it,
            // and images use it regardless of row or cell alignment.
            allinea2 = allinea;
            nrighe = 0;

            if (xTabella.Attributes.GetNamedItem("rows") != null) {
                nrighe = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("rows").Value);
            }
            if (nrighe == 0) {
                nrighe = xTabella.SelectNodes("tr").Count;
            }
            // The number of tr elements sets the row count whatever the rows attribute held, so
            // the RtfTable always has exactly one row per tr.
            nrighe = xTabella.SelectNodes("tr").Count;

            ncolonne = 0;
            if (xTabella.Attributes.GetNamedItem("cols") != null) { 
                ncolonne = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("cols").Value); 
            }

            // ncolonne ends up as the larger of the cols attribute and the widest row's td count.
            // With cols="3" and rows of 2 and 4 cells, it becomes 4.
            xlist = xTabella.SelectNodes("tr");
            foreach (XmlNode xRiga in xlist) {
                if (xRiga.SelectNodes("td").Count > ncolonne) {
                    ncolonne = xRiga.SelectNodes("td").Count;
                }
            }
            //normalizza le righe, devono avere lo stesso numero di colonne
            foreach (XmlNode xRiga in xTabella.SelectNodes("tr")) {
                // Short rows receive empty td elements, appended to the live XML node, so every
                // row addresses the same column indices in the passes below. Appending through
                // InnerXml reparses the whole row content.
                if (xRiga.ChildNodes.Count < ncolonne) {
                    sval = "";
                    for (f = xRiga.ChildNodes.Count; f < ncolonne; f++) {
                        sval += "<td/>";
                    }
                    xRiga.InnerXml += sval;
                }
            }

            //imposta larghezza di default per ogni colonna
            colw = (int)Math.Min(50, Math.Round((double)Wimg / ncolonne, 0));
            sval = "";
            //se è settata la larghezza delle colonne, modifica
            if (xTabella.Attributes.GetNamedItem("colw") != null) {
                sval = xTabella.Attributes.GetNamedItem("colw").Value;
                try {
                    colw = clFunctionsGen.func_converti_string_to_int(sval); //in mm
                } catch { }
            }

            // Every entry stays 0 unless a colsw attribute supplies or derives a width for it.
            colsizes = new int[ncolonne];

            // colsw lists widths separated by "|". With 4 columns, colsw "30|40" and a usable
            // width of 170, columns 0 and 1 get 30 and 40. The remaining 100 is split over the two
            // missing columns, so the result is 30|40|50|50. Extra entries beyond ncolonne are
            // ignored.
            if (xTabella.Attributes.GetNamedItem("colsw") != null) {
                sval = xTabella.Attributes.GetNamedItem("colsw").Value;
                splt = sval.Split('|');
                //se è specificata la larghezza riporta, altrimenti applica il default
                f = 0;
                //il numero di colonne specificate deve essere uguale al numero di colonne effettive
                //a volte capita che siano di più
                //la larghezza va proporzionata, altrimenti rimangono degli spazi vuoti alla fine

                for (f = 0; f < Math.Min(ncolonne, splt.Length); f++) {
                    // The entry is preset to colw so that a value whose conversion throws keeps
                    // the default width. In that case the entry is not added to Wcumulato.
                    colsizes[f] = colw;
                    try {
                        colsizes[f] = clFunctionsGen.func_converti_string_to_int(splt[f]);
                        Wcumulato += colsizes[f];
                    } catch { }
                }
                //se le colonne sono meno, attribuisce alle restanti lo spazio rimasto
                int nf = ncolonne - splt.Length;
                int cwf = 0;
                if (nf > 0) {
                    // nf is zero or negative when colsw lists at least as many entries as there
                    // are columns, and then no width is shared out.
                    cwf = (stmp.page_W - stmp.Margini_L - stmp.Margini_R - Wcumulato) / nf;
                }
                // When the listed widths already use up the usable width, cwf is 0 or negative and
                // the trailing entries stay 0.
                for (f = splt.Length; f < ncolonne; f++) { if (cwf > 0) { colsizes[f] = cwf; } }

            }

            RtfTable T;
            // The header and footer tables are created with an extra 800 argument, while the body
            // table uses the two-argument overload.
            if (header == "header") {
                T = Doc.Header.addTable(nrighe, ncolonne, 800);
            }
            else if (header == "footer") {
                T = Doc.Footer.addTable(nrighe, ncolonne, 800);
            }
            else {
                T = Doc.addTable(nrighe, ncolonne);
            }

            //applica le impostazioni di default
            stampa_rtf_impostatabella(ref T, ref Doc, nrighe, ncolonne, font, size, colw, colsizes, allinea);


            // Only the exact value "1" starts the table on a new page.
            if (xTabella.Attributes.GetNamedItem("newpage") != null) {
                if (xTabella.Attributes.GetNamedItem("newpage").Value == "1") {
                    T.StartNewPage = true;
                }
            }
            // The border value is "outer|inner". The codes are 0 for none, 1 for single, 2 for
            // dotted, and -1, which runs the DoubleThick call and then the Double call. An unknown
            // code, or a value without "|", leaves the inner border as stampa_rtf_impostatabella
            // set it.
            if (xTabella.Attributes.GetNamedItem("border") != null) {
                sval = xTabella.Attributes.GetNamedItem("border").Value;
                splt = sval.Split('|');
                //attributi bordo: non applica; solo outer; solo inner; full
                if (splt[0] == "0") {
                    T.setOuterBorder(BorderStyle.None, 0);
                }
                if (splt[0] == "1") {
                    T.setOuterBorder(BorderStyle.Single, 1);
                }
                if (splt[0] == "2") {
                    T.setOuterBorder(BorderStyle.Dotted, 1);
                }
                if (splt[0] == "-1") {
                    T.setOuterBorder(BorderStyle.DoubleThick, 1);
                }
                if (splt[0] == "-1") {
                    T.setOuterBorder(BorderStyle.Double, 1);
                }
                if (splt.Length > 1) {
                    if (splt[1] == "0") {
                        T.setInnerBorder(BorderStyle.None, 0);
                    }
                    if (splt[1] == "1") {
                        T.setInnerBorder(BorderStyle.Single, 1);
                    }
                    if (splt[1] == "2") {
                        T.setInnerBorder(BorderStyle.Dotted, 1);
                    }
                    if (splt[1] == "-1") {
                        T.setInnerBorder(BorderStyle.DoubleThick, 1);
                    }
                    if (splt[1] == "-1") {
                        T.setInnerBorder(BorderStyle.Double, 1);
                    }

                }
            }
            //distanza tra celle
            if (xTabella.Attributes.GetNamedItem("cellpadding") != null) {
                // The global cell padding is used when the attribute's conversion throws. Without
                // the attribute, CellPadding is not touched here.
                sval = xTabella.Attributes.GetNamedItem("cellpadding").Value;
                int cellpadding = StampaSetting_Gen.cell_paddings;
                try {
                    cellpadding = clFunctionsGen.func_converti_string_to_int(sval);
                }
                catch
                {
                }
                T.CellPadding = cellpadding;
            }

            //imposta font e dimensioni testo di default
            r = 0;
            // sizeriga0 keeps the table-level size, because size itself is overwritten per cell
            // further down and would otherwise carry into later rows.
            int sizeriga = size;
            int sizeriga0 = size;
            // First pass: formatting and content, addressed by row index r and td index ntd before
            // any cells are merged.
            foreach (XmlNode row in xTabella.SelectNodes("tr")) {
                sval = ""; sval = "";
                ntd = 0;
                // Each row starts again from the table alignment so that one row's align attribute
                // does not carry over to the next row.
                allinea = allinea2;
                if (row.Attributes.GetNamedItem("align") != null) {
                    sval = row.Attributes.GetNamedItem("align").Value.ToLower();
                    if (sval.StartsWith("c")) { allinea = Align.Center; }
                    if (sval.StartsWith("d")) { allinea = Align.Distribute; }
                    if (sval.StartsWith("j")) { allinea = Align.Justify; }
                    if (sval.StartsWith("l")) { allinea = Align.Left; }
                    if (sval.StartsWith("r")) { allinea = Align.Right; }
                }

                // The flags are cf for bold, cu for italic and ci for underline. They are reset
                // for each row and can only be switched on, never off.
                cf = 0;
                cu = 0;
                ci = 0;
                // A row's font attribute takes precedence, and style is read only when font is
                // absent. Both are lowercased, so "Bold" and "bold" match alike.
                if (row.Attributes.GetNamedItem("font") != null) {
                    sval = row.Attributes.GetNamedItem("font").Value.ToLower();
                    if (sval.Contains("bold")) { cf = 1; }
                    if (sval.Contains("italic")) { cu = 1; }
                    if (sval.Contains("underline")) { ci = 1; }
                }
                else if (row.Attributes.GetNamedItem("style") != null)
                {
                    sval = row.Attributes.GetNamedItem("style").Value.ToLower();
                    if (sval.Contains("bold")) { cf = 1; }
                    if (sval.Contains("italic")) { cu = 1; }
                    if (sval.Contains("underline")) { ci = 1; }
                }


                ciCella = ci;
                cfCella = cf;
                cuCella = cu;

                sizeriga = sizeriga0;
                if (row.Attributes.GetNamedItem("size") != null) {
                    sval = row.Attributes.GetNamedItem("size").Value.ToLower();
                    sizeriga = clFunctionsGen.func_converti_string_to_int(sval);
                }
                //formatta le colonne
                foreach (XmlNode cell in row.SelectNodes("td")) {
                    // Cell flags restart from the row flags for each cell, so a cell can add a
                    // style to its row's styles but cannot remove one.
                    ciCella = ci;
                    cfCella = cf;
                    cuCella = cu;

                    //impostazioni riga
                    T.cell(r, ntd).DefaultCharFormat.Font = font;

                    // A cell uses its font attribute, or style only when font is missing or empty.
                    // Unlike the row test, this one is case-sensitive.
                    attr = "";
                    if (cell.Attributes.GetNamedItem("font") != null)
                        attr = cell.Attributes.GetNamedItem("font").Value;
                    if (cell.Attributes.GetNamedItem("style") != null) {
                        if (attr == "")
                            attr = cell.Attributes.GetNamedItem("style").Value;
                    }
                    if (attr != "") {
                        if (attr.Contains("bold"))
                            cfCella = 1;
                        if (attr.Contains("italic"))
                            cuCella = 1;
                        if (attr.Contains("underline"))
                            ciCella = 1;
                    }

                    // Alignment set here is overwritten by the cell alignment step further down.
                    try {
                        //allineamento
                        T.cell(r, ntd).Alignment = allinea;
                        //grassetto
                        if (cfCella == 1) { T.cell(r, ntd).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold); }
                        //italico
                        if (cuCella == 1) { T.cell(r, ntd).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Italic); }
                        //sottolineato
                        if (ciCella == 1) { T.cell(r, ntd).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Underline); }
                    }
                    catch { }

                    //IMMAGINE
                    scalaimg = 1;
                    // The image is added only if the file exists, and it is added before the
                    // cell's text paragraph. A cell 100 wide with a 400-wide image gives a scale
                    // of min(1, 100/400) = 0.25. A smaller image keeps a scale of 1, so the image
                    // is never enlarged by this factor.
                    if (cell.Attributes.GetNamedItem("img") != null) {
                        string simg = cell.Attributes.GetNamedItem("img").Value;
                        if (File.Exists(simg)) {
                            RtfImage I = T.cell(r, ntd).addImage(simg, ImageFileType.Auto);
                            double Wcella = T.cell(r, ntd).Width;
                            double scala = Wcella / I.Width;

                            scala = Math.Min(1, scala);
                            scala = scala * scalaimg;

                            // The global image factor is multiplied in only when resizing is on,
                            // resize_ifbigger is 0 and the factor is positive. With 0.5 applied to
                            // the example above, the scale is 0.125 and a width of 400 becomes 50.
                            if (StampaSetting_Gen.resize_ifbigger == 0 &&
                                StampaSetting_Gen.resize_images &&
                                StampaSetting_Gen.images_scala > 0)
                            { 
                                scala = scala * StampaSetting_Gen.images_scala; 
                            }

                            I.Width = float.Parse(Math.Floor(I.Width * scala).ToString());
                            // Height is scaled by the same factor as width and floored, which
                            // keeps the aspect ratio within one unit.
                            I.Heigth = (float)Math.Floor(I.Heigth * scala);
                            I.StartNewPage = false;
                            I.Alignment = allinea2;
                        }

                    }

                    // The text of every child except nested tabella elements lands in this cell as
                    // one paragraph before the nested table is added.
                    sval = "";
                    foreach (XmlNode nFiglio in cell.ChildNodes) {
                        // Comments and processing instructions are skipped as well. InnerText
                        // flattens any markup inside a child element, so inline tags do not change
                        // the formatting.
                        if (nFiglio.Name != "tabella" && nFiglio.NodeType != XmlNodeType.Comment && nFiglio.NodeType != XmlNodeType.ProcessingInstruction) {
                            sval += nFiglio.InnerText;
                        }
                    }
                    if (sval.Length > 0) {
                        try {
                            T.cell(r, ntd).addParagraph().Text = sval;
                        }
                        catch (Exception ex) {
                            // The text that could not be added is shown together with the
                            // exception message, and processing continues with the next cell.
                            System.Windows.Forms.MessageBox.Show("testo non stampabile:\n" + sval + "\n\n" + ex.Message);
                        }
                    }

                    //figlie di tabella dentro alle celle
                    if (cell.SelectNodes("tabella").Count > 0) {
                        foreach (XmlNode nTabellaInner in cell.SelectNodes("tabella")) {
                            // Each nested tabella gets its own one-cell table inside the current
                            // cell, which stampa_rtf_tabella_Inner then configures from the nested
                            // node.
                            RtfTable T2 = T.cell(r, ntd).addTable(1, 1, 100);
                            stampa_rtf_tabella_Inner(ref T2, ref Doc, nTabellaInner, font);
                        }
                    }


                    // Font size precedence is cell, then row, then table. With a table size of 10,
                    // a row size of 12 and one cell at 14, that cell gets 14 and its row siblings
                    // get 12. The next row without a size falls back to 10 through sizeriga0.
                    if (cell.Attributes.GetNamedItem("size") != null) {
                        size = clFunctionsGen.func_converti_string_to_int(cell.Attributes.GetNamedItem("size").Value);
                    }
                    else {
                        size = sizeriga;
                    }
                    T.cell(r, ntd).DefaultCharFormat.FontSize = size;


                    //allineamento
                    if (cell.Attributes.GetNamedItem("align") != null) {
                        attr = cell.Attributes.GetNamedItem("align").Value;
                        a[0] = "";
                        if (attr.ToLower().StartsWith("c")) { T.cell(r, ntd).Alignment = Align.Center; }
                        if (attr.ToLower().StartsWith("l")) { T.cell(r, ntd).Alignment = Align.Left; }
                        if (attr.ToLower().StartsWith("r")) { T.cell(r, ntd).Alignment = Align.Right; }
                        if (attr.ToLower().StartsWith("j")) { T.cell(r, ntd).Alignment = Align.Justify; }

                    }
                    else {
                        T.cell(r, ntd).Alignment = allinea;
                    }

                    // ntd counts td elements, so after padding it matches the RtfTable column
                    // index.
                    ntd++;
                }
                ntd = 1;
                r++;
            }
            r = 0;
            ntd = 0;

            // Second pass: merges run only after every cell has been formatted and filled, so the
            // first pass could address each cell by its unmerged row and column.
            foreach (XmlNode row in xTabella.SelectNodes("tr")) {

                sval = "";
                ntd = 0;
                foreach (XmlNode cell in row.SelectNodes("td")) {
                    // merge is "columns|rows". A column count of 0 means the span runs to the last
                    // column. A part whose conversion throws leaves that span at 1, and a span of
                    // 1 in both directions does no merge.
                    if (cell.Attributes.GetNamedItem("merge") != null) {
                        sval = cell.Attributes.GetNamedItem("merge").Value;
                        splt = sval.Split('|');
                        cu = 1;
                        ci = 1;
                        try {
                            ci = clFunctionsGen.func_converti_string_to_int(splt[0]);
                            if (ci == 0) { ci = ncolonne - ntd; } //indica che va fino alla fine
                            if (splt.Length > 0){ cu = clFunctionsGen.func_converti_string_to_int(splt[1]);}
                        }
                        catch { }
                        if (ci > 1 || cu > 1) {
                            // Spans are clamped to the table edge. With 5 columns and 2 rows, a
                            // cell at row 1, column 3 with "0|2" gets 2 columns and min(2, 2-1) =
                            // 1 row.
                            ci = Math.Min(ncolonne - ntd, ci);
                            cu = Math.Min(nrighe - r, cu);

                            // Arguments are start row, start column, row span and column span.
                            T.merge(r, ntd, cu, ci);
                        }
                    }
                    ntd++;
                }
                r++;
            }

        }

        /// <summary>
        /// Fills a table already created inside an outer cell from a nested tabella node. It
        /// follows the outer method's steps with fewer rules: it has no header or footer choice, no
        /// cellpadding, no style fallback, no leftover column widths, no nested recursion and no
        /// merge clamping.
        /// </summary>
        private void stampa_rtf_tabella_Inner(ref RtfTable tabella, ref RtfDocument doc, XmlNode xTabella, FontDescriptor font) {
            int[] colsizes;
            string[] splt;
            Align allinea = Align.Left;
            int r;
            int ntd = 0;
            string attr;
            string sval;
            string[] a = new string[] { "", "BTLF", "", "" }; //border type left, top, right, fill 
            int cf = 0, ci = 0, cu = 0;
            int cfCella = 0, ciCella = 0, cuCella = 0;
            int f;
            int size;
            int nrighe, ncolonne;
            int colw = 0;
            XmlNode row;

            clStampaSetting stmp = StampaSetting_Gen;
            if (stmp == null) { stmp = new clStampaSetting(); }

            int W = stmp.page_W;
            int Ml = stmp.Margini_L;
            int Mr = stmp.Margini_R;
            int Mt = stmp.Margini_T;
            int Mb = stmp.Margini_B;
            int Wimg = W - Ml - Mr;
            stmp.Wimg = Wimg;

            ncolonne = 0;
            nrighe = 0;
            // The default size here is a fixed 12 rather than the global setting.
            size = 12;
            
            if (xTabella.Attributes.GetNamedItem("size") != null) {
                size = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("size").Value);
            }
            if (xTabella.Attributes.GetNamedItem("font") != null) { attr = xTabella.Attributes.GetNamedItem("font").Value; }

            Align allinea2 = Align.Left;
            if (xTabella.Attributes.GetNamedItem("align") != null) {
                attr = xTabella.Attributes.GetNamedItem("align").Value;
                if (attr.StartsWith("l")) { allinea = Align.Left; }
                if (attr.StartsWith("c")) { allinea = Align.Center; }
                if (attr.StartsWith("r")) { allinea = Align.Right; }
                if (attr.StartsWith("j")) { allinea = Align.Justify; }
                if (attr.StartsWith("d")) { allinea = Align.Distribute; }

            }
            allinea2 = allinea;

            // The helper returns the column count at index 0 and the row count at index 1.
            int[] rs = func_count_cols_rows_tabella(ref xTabella);
            ncolonne = rs[0];
            nrighe = rs[1];

            for (f = 0; f < xTabella.SelectNodes("tr").Count; f++) {
                row = xTabella.SelectNodes("tr")[f];
                //normalizza le righe, devono avere lo stesso numero di colonne
                if (row.ChildNodes.Count < nrighe) {
                    sval = "";
                    for (int rf = (row.ChildNodes.Count); rf < nrighe; rf++) {
                        sval += "<td/>";
                    }
                    row.InnerXml += sval;
                }
            }

            //imposta larghezza di default per ogni colonna
            colw = (int)Math.Min(50, Math.Round((double)Wimg / nrighe, 0));
            sval = "";
            //se è settata la larghezza delle colonne, modifica
            if (xTabella.Attributes.GetNamedItem("colw") != null) {
                sval = xTabella.Attributes.GetNamedItem("colw").Value;
                try {
                    colw = clFunctionsGen.func_converti_string_to_int(sval);//in mm
                }
                catch { }
            }

            colsizes = new int[nrighe];
            // Only the listed widths are copied here, with no leftover sharing and no try, so a
            // conversion that throws leaves this method.
            if (xTabella.Attributes.GetNamedItem("colsw") != null) {
                sval = xTabella.Attributes.GetNamedItem("colsw").Value;
                splt = sval.Split('|');
                //se è specificata la larghezza riporta, altrimenti applica il default
                for (f = 0; f < Math.Min(nrighe, splt.Length); f++) {
                    colsizes[f] = clFunctionsGen.func_converti_string_to_int(splt[f]);
                }
            }

            //formatta le colonne
            func_count_cols_rows_tabella(ref xTabella);
            stampa_rtf_impostatabella(ref tabella, ref doc, ncolonne, nrighe, font, size, colw, colsizes, allinea);

            if (xTabella.Attributes.GetNamedItem("newpage") != null) {
                if (xTabella.Attributes.GetNamedItem("newpage").Value == "1") {
                    tabella.StartNewPage = true;
                }
            }
            if (xTabella.Attributes.GetNamedItem("border") != null) {
                sval = xTabella.Attributes.GetNamedItem("border").Value;
                splt = sval.Split('|');
                //attributi bordo: non applica; solo outer; solo inner; full
                if (splt[0] == "0") { tabella.setOuterBorder(BorderStyle.None, 0); }
                if (splt[0] == "1") { tabella.setOuterBorder(BorderStyle.Single, 1); }
                if (splt[0] == "2") { tabella.setOuterBorder(BorderStyle.Dotted, 1); }
                if (splt[0] == "-1") { tabella.setOuterBorder(BorderStyle.DoubleThick, 1); }
                if (splt[0] == "-1") { tabella.setOuterBorder(BorderStyle.Double, 1); }

                if (splt.Length > 1) {
                    if (splt[1] == "0") { tabella.setInnerBorder(BorderStyle.None, 0); }
                    if (splt[1] == "1") { tabella.setInnerBorder(BorderStyle.Single, 1); }
                    if (splt[1] == "2") { tabella.setInnerBorder(BorderStyle.Dotted, 1); }
                    if (splt[1] == "-1") { tabella.setInnerBorder(BorderStyle.DoubleThick, 1); }
                    if (splt[1] == "-1") { tabella.setInnerBorder(BorderStyle.Double, 1); }
                }

            }

            //imposta font e dimensioni testo di default
            r = 0;
            int sizeriga = 0;
            int sizeriga0 = size;
            // First pass over the nested rows, using the same row and cell override order as the
            // outer table.
            foreach (XmlNode row2 in xTabella.SelectNodes("tr")) {
                attr = "";
                sval = "";
                ntd = 0;
                allinea = allinea2;

                if (row2.Attributes.GetNamedItem("align") != null) {
                    attr = row2.Attributes.GetNamedItem("align").Value.ToLower();
                    if (attr.StartsWith("c")) { allinea = Align.Center; }
                    if (attr.StartsWith("d")) { allinea = Align.Distribute; }
                    if (attr.StartsWith("j")) { allinea = Align.Justify; }
                    if (attr.StartsWith("l")) { allinea = Align.Left; }
                    if (attr.StartsWith("r")) { allinea = Align.Right; }
                }


                cf = 0;
                cu = 0;
                ci = 0;
                // Only the font attribute is read at row level, with no style fallback.
                if (row2.Attributes.GetNamedItem("font") != null) {
                    attr = row2.Attributes.GetNamedItem("font").Value.ToLower();
                    if (attr.Contains("bold")) { cf = 1; }
                    if (attr.Contains("italic")) { cu = 1; }
                    if (attr.Contains("underline")) { ci = 1; }
                }
                ciCella = ci;
                cfCella = cf;
                cuCella = cu;
                
                sizeriga = sizeriga0;
                if (row2.Attributes.GetNamedItem("size") != null) {
                    attr = row2.Attributes.GetNamedItem("size").Value.ToLower();
                    sizeriga = clFunctionsGen.func_converti_string_to_int(attr);
                }

                //formatta le colonne
                foreach (XmlNode cell in row2.SelectNodes("td")) {
                    ciCella = ci;
                    cfCella = cf;
                    cuCella = cu;

                    XmlNode testoNode = cell.Attributes.GetNamedItem("font");
                    //impostazioni riga
                    tabella.cell(r, ntd).DefaultCharFormat.Font = font;
                    // The cell font attribute is matched case-sensitively and, as the existing
                    // comment says, adds to the row's flags.
                    if (testoNode != null) { //prevale sulla lista
                        if (testoNode.Value.Contains("bold")) { cfCella = 1; }
                        if (testoNode.Value.Contains("italic")) { cuCella = 1; }
                        if (testoNode.Value.Contains("underline")) { ciCella = 1; }
                    }

               
                    try {
                        //allineamento
                        tabella.cell(r, ntd).Alignment = allinea;
                        //grassetto
                        if (cfCella == 1) { tabella.cell(r, ntd).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold); }
                        //italico
                        if (cuCella == 1) { tabella.cell(r, ntd).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Italic); }
                        //sottolineato
                        if (ciCella == 1) { tabella.cell(r, ntd).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Underline); }
                    }
                    catch { }


                    if (cell.Attributes.GetNamedItem("img") != null) {
                        string simg = cell.Attributes.GetNamedItem("img").Value;
                        if (File.Exists(simg)) {

                            RtfImage I = tabella.cell(r, ntd).addImage(simg, ImageFileType.Auto);
                            // The scale only ever shrinks the image. A 300-wide image in a
                            // 100-wide cell gives 3, so the width becomes 100 and the height is
                            // divided by 3. A smaller image keeps a scale of 1.
                            double scala = Math.Max(1, I.Width / tabella.cell(r, ntd).Width);
                            I.Width = float.Parse(Math.Floor(I.Width / scala).ToString());
                            I.Heigth = (float)Math.Floor(I.Heigth / scala);
                            I.StartNewPage = false;
                            I.Alignment = allinea2;
                        }

                    }
                    
                    // InnerText takes every descendant's text, including the text of any tabella
                    // nested further down, since this method does not build deeper tables.
                    sval = cell.InnerText;
                    if (sval.Length > 0){
                        // This call has no try block, so an exception here leaves this method and
                        // the outer one.
                        tabella.cell(r, ntd).addParagraph().Text = sval;
                    }


                    if (cell.Attributes.GetNamedItem("size") != null) {
                        size = clFunctionsGen.func_converti_string_to_int(cell.Attributes.GetNamedItem("size").Value);
                    }
                    else {
                        size = sizeriga;
                    }
                    tabella.cell(r, ntd).DefaultCharFormat.FontSize = size;


                    //allineamento
                    testoNode = cell.Attributes.GetNamedItem("align");
                    // This block applies the same c, l, r and j override as the outer cell step.
                    if (testoNode != null) {
                        a[0] = "";
                        attr = testoNode.Value;
                        if (attr.ToLower().StartsWith("c")) { tabella.cell(r, ntd).Alignment = Align.Center; }
                        if (attr.ToLower().StartsWith("l")) { tabella.cell(r, ntd).Alignment = Align.Left; }
                        if (attr.ToLower().StartsWith("r")) { tabella.cell(r, ntd).Alignment = Align.Right; }
                        if (attr.ToLower().StartsWith("j")) { tabella.cell(r, ntd).Alignment = Align.Justify; }

                    }
                    else {
                        tabella.cell(r, ntd).Alignment = allinea;
                    }

                    ntd++;
                }
                ntd = 1;
                r++;
            }
            r = 0;
            ntd = 0;

            // Merge pass: spans are used as given, with no 0-to-end rule and no clamping to the
            // table size.
            foreach (XmlNode row2 in xTabella.SelectNodes("tr")) {

                sval = "";
                ntd = 0;
                foreach (XmlNode cell in row2.SelectNodes("td")) {
                    if (cell.Attributes.GetNamedItem("merge") != null) {
                        sval = cell.Attributes.GetNamedItem("merge").Value;
                        splt = sval.Split('|');
                        cu = 1;
                        ci = 1;
                        try {
                            ci = clFunctionsGen.func_converti_string_to_int(splt[0]);
                            if (splt.Length > 0) { cu = clFunctionsGen.func_converti_string_to_int(splt[1]); }
                        }
                        catch { }
                        if (ci > 1 || cu > 1) {
                            tabella.merge(r, ntd, cu, ci);
                        }
                    }
                    ntd++;
                }
                r++;
            }

        }

        /// <summary>
        /// Adds one image to the document body and does nothing when the file does not exist.
        /// </summary>
        private void stampa_rtf_insertImg(string imgpath, ref RtfDocument doc, int maxH, Align allinea) {
            if (!File.Exists(imgpath)) { return; }

            RtfImage I = doc.addImage(imgpath, ImageFileType.Bitmap);
            // Width is capped at Stampa.Wimg and height at maxH independently of each other, so
            // when both limits apply the aspect ratio can change.
            if (I.Width > Stampa.Wimg) { I.Width = Stampa.Wimg; }
            // A maxH of 0 or less means there is no height limit.
            if (I.Heigth > maxH && maxH > 0) { I.Heigth = maxH; }
            I.StartNewPage = false;
            I.Alignment = allinea;
        }

    }
}
