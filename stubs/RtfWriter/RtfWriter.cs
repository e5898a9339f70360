// Stand-in for the DW.RtfWriter library (not to be had here): builds a document of paragraphs, tables and images and writes it as RTF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace DW.RtfWriter
{
    public enum Align { None, Left, Right, Center, FullyJustify, Justify, Distribute }
    public enum BorderStyle { None, Single, Dotted, Dashed, Double, DoubleThick }
    public enum FontStyleFlag { Bold, Italic, Underline }
    public enum Direction { Top, Right, Bottom, Left }
    public enum ImageFileType { Auto, Bitmap }
    public enum PaperSize { A4 }
    public enum PaperOrientation { Portrait, Landscape }
    public enum Lcid { Italian = 1040 }

    public class Color
    {
        internal readonly int R, G, B;
        public Color(int red, int green, int blue) { R = red; G = green; B = blue; }
        // "rrggbb" in hexadecimal, as in "ff0000".
        public Color(string hex) : this(Convert.ToInt32(hex.Substring(0, 2), 16), Convert.ToInt32(hex.Substring(2, 2), 16), Convert.ToInt32(hex.Substring(4, 2), 16)) { }
    }

    public class FontDescriptor { internal readonly int Index; internal FontDescriptor(int i) { Index = i; } }
    public class ColorDescriptor { internal readonly int Index; internal ColorDescriptor(int i) { Index = i; } }

    public class FontStyle
    {
        internal readonly HashSet<FontStyleFlag> Flags = new HashSet<FontStyleFlag>();
        public void addStyle(FontStyleFlag flag) { Flags.Add(flag); }
    }

    public class RtfCharFormat
    {
        public FontDescriptor Font { get; set; }
        public float FontSize { get; set; }
        public FontStyle FontStyle { get; } = new FontStyle();

        internal string Codes()
        {
            var sb = new StringBuilder();
            if (Font != null) sb.Append(@"\f").Append(Font.Index);
            if (FontSize > 0) sb.Append(@"\fs").Append((int)Math.Round(FontSize * 2));
            if (FontStyle.Flags.Contains(FontStyleFlag.Bold)) sb.Append(@"\b");
            if (FontStyle.Flags.Contains(FontStyleFlag.Italic)) sb.Append(@"\i");
            if (FontStyle.Flags.Contains(FontStyleFlag.Underline)) sb.Append(@"\ul");
            return sb.ToString();
        }
    }

    public class Margins
    {
        readonly float[] m = new float[4];
        public float this[Direction d] { get { return m[(int)d]; } set { m[(int)d] = value; } }
    }

    // Context of a paragraph when written: the table depth and the cell's defaults.
    internal class Ctx
    {
        public int Depth; public Align Align = Align.None; public string Extra = "", Chars = "";
        public string ParProps() { return Depth > 0 ? @"\intbl\itap" + Depth : ""; }
    }

    public abstract class RtfBlock
    {
        public Align Alignment { get; set; } = Align.None;
        public bool StartNewPage { get; set; }
        internal abstract void Render(StringBuilder sb, Ctx ctx, string end);

        internal static string Twips(double pt) { return ((int)Math.Round(pt * 20)).ToString(CultureInfo.InvariantCulture); }
        internal static string AlignCode(Align a)
        {
            switch (a)
            {
                case Align.Right: return @"\qr";
                case Align.Center: return @"\qc";
                case Align.FullyJustify: case Align.Justify: return @"\qj";
                case Align.Distribute: return @"\qd";
                default: return @"\ql";
            }
        }
        internal static void Escape(StringBuilder sb, string text)
        {
            foreach (char ch in text ?? "")
            {
                if (ch == '\\' || ch == '{' || ch == '}') sb.Append('\\').Append(ch);
                else if (ch == '\n') sb.Append(@"\line ");
                else if (ch == '\t') sb.Append(@"\tab ");
                else if (ch == '\r') continue;
                else if (ch < 128) sb.Append(ch);
                else sb.Append(@"\u").Append((short)ch).Append('?');
            }
        }
    }

    public class RtfParagraph : RtfBlock
    {
        public string Text { get; set; } = "";
        public float FirstLineIndent { get; set; }
        public float LineSpacing { get; set; }
        public RtfCharFormat DefaultCharFormat { get; } = new RtfCharFormat();

        internal override void Render(StringBuilder sb, Ctx ctx, string end)
        {
            sb.Append(@"\pard").Append(ctx.ParProps()).Append(ctx.Extra);
            sb.Append(AlignCode(Alignment != Align.None ? Alignment : ctx.Align));
            if (FirstLineIndent != 0) sb.Append(@"\fi").Append(Twips(FirstLineIndent));
            if (LineSpacing > 0) sb.Append(@"\sl").Append(Twips(LineSpacing)).Append(@"\slmult0");
            if (StartNewPage) sb.Append(@"\pagebb");
            sb.Append("{").Append(ctx.Chars).Append(DefaultCharFormat.Codes()).Append(' ');
            Escape(sb, Text);
            sb.Append("}").Append(end).Append("\r\n");
        }
    }

    public class RtfImage : RtfBlock
    {
        readonly byte[] data; readonly string blip; readonly int pxW, pxH;
        public float Width { get; set; }
        public float Heigth { get; set; }

        internal RtfImage(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            using (var ms = new MemoryStream(bytes))
            using (var img = System.Drawing.Image.FromStream(ms))
            {
                pxW = img.Width; pxH = img.Height;
                // Size in points from the pixels and the resolution the file gives (96 dpi when it gives none).
                float dx = img.HorizontalResolution > 0 ? img.HorizontalResolution : 96, dy = img.VerticalResolution > 0 ? img.VerticalResolution : 96;
                Width = pxW * 72f / dx; Heigth = pxH * 72f / dy;
                if (bytes.Length > 3 && bytes[0] == 0x89 && bytes[1] == 'P') { data = bytes; blip = @"\pngblip"; }
                else if (bytes.Length > 2 && bytes[0] == 0xFF && bytes[1] == 0xD8) { data = bytes; blip = @"\jpegblip"; }
                else
                {
                    // Other formats (BMP, GIF...) go in as PNG, which every RTF reader takes.
                    using (var png = new MemoryStream()) { img.Save(png, System.Drawing.Imaging.ImageFormat.Png); data = png.ToArray(); }
                    blip = @"\pngblip";
                }
            }
        }

        internal override void Render(StringBuilder sb, Ctx ctx, string end)
        {
            sb.Append(@"\pard").Append(ctx.ParProps()).Append(ctx.Extra).Append(AlignCode(Alignment != Align.None ? Alignment : ctx.Align));
            if (StartNewPage) sb.Append(@"\pagebb");
            sb.Append(@"{\pict").Append(blip).Append(@"\picw").Append(pxW).Append(@"\pich").Append(pxH)
              .Append(@"\picwgoal").Append(Twips(Width)).Append(@"\pichgoal").Append(Twips(Heigth)).Append("\r\n");
            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString("x2"));
                if (i % 64 == 63) sb.Append("\r\n");
            }
            sb.Append("}").Append(end).Append("\r\n");
        }
    }

    public abstract class RtfBlockList
    {
        internal readonly List<RtfBlock> Blocks = new List<RtfBlock>();
        internal abstract float DefaultWidth { get; }

        public RtfParagraph addParagraph() { var p = new RtfParagraph(); Blocks.Add(p); return p; }
        /// <summary>
        /// The imgType argument is ignored here and the picture format is sniffed from the file's
        /// first bytes, unlike the library, which uses the given type to choose the picture format.
        /// </summary>
        public RtfImage addImage(string imgFname, ImageFileType imgType) { var i = new RtfImage(imgFname); Blocks.Add(i); return i; }
        public RtfTable addTable(int rowCount, int colCount) { return addTable(rowCount, colCount, DefaultWidth); }
        public RtfTable addTable(int rowCount, int colCount, float horizontalWidth) { var t = new RtfTable(rowCount, colCount, horizontalWidth); Blocks.Add(t); return t; }

        internal void RenderBlocks(StringBuilder sb, Ctx ctx)
        {
            foreach (RtfBlock b in Blocks) b.Render(sb, ctx, @"\par");
        }
    }

    public class RtfHeaderFooter : RtfBlockList
    {
        readonly RtfDocument doc;
        internal RtfHeaderFooter(RtfDocument d) { doc = d; }
        internal override float DefaultWidth => doc.ContentWidth;
    }

    public class Border
    {
        public BorderStyle Style { get; set; } = BorderStyle.None;
        internal float Width = 0.5f;
        internal ColorDescriptor Color;

        internal string Codes(string side)
        {
            if (Style == BorderStyle.None) return "";
            string s = @"\clbrdr" + side;
            switch (Style)
            {
                case BorderStyle.Dotted: s += @"\brdrdot"; break;
                case BorderStyle.Dashed: s += @"\brdrdash"; break;
                case BorderStyle.Double: s += @"\brdrdb"; break;
                case BorderStyle.DoubleThick: s += @"\brdrth"; break;
                default: s += @"\brdrs"; break;
            }
            s += @"\brdrw" + RtfBlock.Twips(Width > 0 ? Width : 0.5f);
            if (Color != null) s += @"\brdrcf" + Color.Index;
            return s;
        }
    }

    public class Borders
    {
        readonly Border[] b = { new Border(), new Border(), new Border(), new Border() };
        public Border this[Direction d] => b[(int)d];
    }

    public class RtfTableCell : RtfBlockList
    {
        internal readonly RtfTable Table; internal readonly int Row, Col;
        internal RtfTableCell MergedInto; internal int RowSpan = 1, ColSpan = 1;
        internal RtfTableCell(RtfTable t, int r, int c) { Table = t; Row = r; Col = c; }

        public Align Alignment { get; set; } = Align.None;
        public RtfCharFormat DefaultCharFormat { get; } = new RtfCharFormat();
        public Borders Borders { get; } = new Borders();
        public float Width
        {
            get { float w = 0; for (int c = Col; c < Col + ColSpan; c++) w += Table.ColWidths[c]; return w; }
        }
        internal override float DefaultWidth => Width;
    }

    public class RtfTable : RtfBlock
    {
        readonly RtfTableCell[][] cells;
        internal readonly float[] ColWidths;
        readonly float[] rowHeights;

        public int RowCount { get; }
        public int ColCount { get; }
        public int TitleRowCount { get; set; }
        public float CellPadding { get; set; }
        public Margins Margins { get; } = new Margins();

        internal RtfTable(int rowCount, int colCount, float horizontalWidth)
        {
            RowCount = rowCount; ColCount = colCount;
            ColWidths = new float[colCount]; rowHeights = new float[rowCount];
            for (int c = 0; c < colCount; c++) ColWidths[c] = horizontalWidth / colCount;
            cells = new RtfTableCell[rowCount][];
            for (int r = 0; r < rowCount; r++)
            {
                cells[r] = new RtfTableCell[colCount];
                for (int c = 0; c < colCount; c++) cells[r][c] = new RtfTableCell(this, r, c);
            }
        }

        public RtfTableCell cell(int row, int col) { return cells[row][col]; }
        public void setColWidth(int col, float width) { ColWidths[col] = width; }
        public void setRowHeight(int row, float height) { rowHeights[row] = height; }

        public void setOuterBorder(BorderStyle style, float width) { setOuterBorder(style, width, null); }
        public void setOuterBorder(BorderStyle style, float width, ColorDescriptor color)
        {
            for (int r = 0; r < RowCount; r++)
                for (int c = 0; c < ColCount; c++)
                {
                    if (r == 0) Set(cells[r][c].Borders[Direction.Top], style, width, color);
                    if (r == RowCount - 1) Set(cells[r][c].Borders[Direction.Bottom], style, width, color);
                    if (c == 0) Set(cells[r][c].Borders[Direction.Left], style, width, color);
                    if (c == ColCount - 1) Set(cells[r][c].Borders[Direction.Right], style, width, color);
                }
        }
        public void setInnerBorder(BorderStyle style, float width) { setInnerBorder(style, width, null); }
        public void setInnerBorder(BorderStyle style, float width, ColorDescriptor color)
        {
            for (int r = 0; r < RowCount; r++)
                for (int c = 0; c < ColCount; c++)
                {
                    if (r > 0) Set(cells[r][c].Borders[Direction.Top], style, width, color);
                    if (r < RowCount - 1) Set(cells[r][c].Borders[Direction.Bottom], style, width, color);
                    if (c > 0) Set(cells[r][c].Borders[Direction.Left], style, width, color);
                    if (c < ColCount - 1) Set(cells[r][c].Borders[Direction.Right], style, width, color);
                }
        }
        static void Set(Border b, BorderStyle style, float width, ColorDescriptor color) { b.Style = style; b.Width = width; b.Color = color; }

        // Joins rowSpan x colSpan cells from (topRow, leftCol) into the first one, which is returned.
        public RtfTableCell merge(int topRow, int leftCol, int rowSpan, int colSpan)
        {
            if (rowSpan < 1 || colSpan < 1 || topRow + rowSpan > RowCount || leftCol + colSpan > ColCount)
                throw new ArgumentOutOfRangeException(nameof(rowSpan), "Celle da unire fuori dalla tabella");
            for (int r = topRow; r < topRow + rowSpan; r++)
                for (int c = leftCol; c < leftCol + colSpan; c++)
                    if (cells[r][c].MergedInto != null || cells[r][c].RowSpan > 1 || cells[r][c].ColSpan > 1)
                        throw new InvalidOperationException("Celle già unite");
            RtfTableCell m = cells[topRow][leftCol];
            for (int r = topRow; r < topRow + rowSpan; r++)
                for (int c = leftCol; c < leftCol + colSpan; c++)
                    if (r != topRow || c != leftCol) cells[r][c].MergedInto = m;
            m.RowSpan = rowSpan; m.ColSpan = colSpan;
            return m;
        }

        internal override void Render(StringBuilder sb, Ctx outer, string end)
        {
            int depth = outer.Depth + 1;
            for (int r = 0; r < RowCount; r++)
            {
                var defs = new StringBuilder(@"\trowd");
                int pad = (int)Math.Round(CellPadding * 20);
                defs.Append(@"\trgaph").Append(pad).Append(@"\trpaddl").Append(pad).Append(@"\trpaddr").Append(pad)
                    .Append(@"\trpaddt").Append(pad).Append(@"\trpaddb").Append(pad).Append(@"\trpaddfl3\trpaddfr3\trpaddft3\trpaddfb3");
                if (Alignment == Align.Center) defs.Append(@"\trqc"); else if (Alignment == Align.Right) defs.Append(@"\trqr"); else defs.Append(@"\trql");
                if (r < TitleRowCount) defs.Append(@"\trhdr");
                if (rowHeights[r] > 0) defs.Append(@"\trrh").Append(Twips(rowHeights[r]));

                var content = new StringBuilder();
                float x = 0;
                for (int c = 0; c < ColCount; c++)
                {
                    RtfTableCell cl = cells[r][c], m = cl.MergedInto ?? cl;
                    if (m.Col != c) continue;               // covered by a cell to its left
                    for (int k = c; k < c + m.ColSpan; k++) x += ColWidths[k];
                    if (m.RowSpan > 1) defs.Append(m == cl ? @"\clvmgf" : @"\clvmrg");
                    defs.Append(cl.Borders[Direction.Top].Codes("t")).Append(cl.Borders[Direction.Left].Codes("l"))
                        .Append(cl.Borders[Direction.Bottom].Codes("b")).Append(cells[r][c + m.ColSpan - 1].Borders[Direction.Right].Codes("r"));
                    defs.Append(@"\cellx").Append(Twips(x));

                    string cellEnd = depth > 1 ? @"\nestcell" : @"\cell";
                    var ctx = new Ctx { Depth = depth, Align = m.Alignment, Chars = m.DefaultCharFormat.Codes() };
                    if (r == 0 && StartNewPage) ctx.Extra += @"\pagebb";
                    if (r == 0 && Margins[Direction.Top] > 0) ctx.Extra += @"\sb" + Twips(Margins[Direction.Top]);
                    if (r == RowCount - 1 && Margins[Direction.Bottom] > 0) ctx.Extra += @"\sa" + Twips(Margins[Direction.Bottom]);
                    List<RtfBlock> blocks = m == cl ? cl.Blocks : new List<RtfBlock>();
                    for (int i = 0; i < blocks.Count; i++)
                        blocks[i].Render(content, ctx, i == blocks.Count - 1 && !(blocks[i] is RtfTable) ? cellEnd : @"\par");
                    if (blocks.Count == 0 || blocks[blocks.Count - 1] is RtfTable)
                        content.Append(@"\pard").Append(ctx.ParProps()).Append(ctx.Extra).Append(cellEnd).Append("\r\n");
                }
                if (depth == 1)
                    sb.Append(defs).Append("\r\n").Append(content).Append(@"\row").Append("\r\n");
                else
                    sb.Append(content).Append(@"\pard\intbl\itap").Append(depth).Append(@"{\*\nesttableprops").Append(defs).Append(@"\nestrow}{\nonesttables\par}").Append("\r\n");
            }
            // A table ends the paragraph run; the next block starts a fresh paragraph.
            if (depth == 1) sb.Append(@"\pard").Append("\r\n");
        }
    }

    public class RtfDocument : RtfBlockList
    {
        readonly List<string> fonts = new List<string>();
        readonly List<Color> colors = new List<Color>();
        readonly PaperOrientation orientation; readonly Lcid lcid;

        public RtfHeaderFooter Header { get; }
        public RtfHeaderFooter Footer { get; }
        public Margins Margins { get; } = new Margins();

        /// <summary>
        /// The paper argument is ignored in this stub and the page is always A4, turned for
        /// landscape, unlike the library, which sizes the page from this argument.
        /// </summary>
        public RtfDocument(PaperSize paper, PaperOrientation orientation, Lcid lcid)
        {
            this.orientation = orientation; this.lcid = lcid;
            Header = new RtfHeaderFooter(this); Footer = new RtfHeaderFooter(this);
            foreach (Direction d in Enum.GetValues(typeof(Direction))) Margins[d] = 72;
            createFont("Times New Roman");
        }

        // A4 in points, turned for landscape.
        float[] Page()
        {
            return orientation == PaperOrientation.Landscape ? new[] { 841.9f, 595.3f } : new[] { 595.3f, 841.9f };
        }
        internal float ContentWidth => Page()[0] - Margins[Direction.Left] - Margins[Direction.Right];
        internal override float DefaultWidth => ContentWidth;

        public FontDescriptor createFont(string fontName)
        {
            int i = fonts.IndexOf(fontName);
            if (i < 0) { fonts.Add(fontName); i = fonts.Count - 1; }
            return new FontDescriptor(i);
        }
        public ColorDescriptor createColor(Color color)
        {
            colors.Add(color);
            return new ColorDescriptor(colors.Count);   // 0 is the automatic colour
        }

        internal string render()
        {
            var sb = new StringBuilder();
            sb.Append(@"{\rtf1\ansi\ansicpg1252\deff0\deflang").Append((int)lcid).Append("\r\n{\\fonttbl");
            for (int i = 0; i < fonts.Count; i++) { sb.Append(@"{\f").Append(i).Append(@"\fnil "); RtfBlock.Escape(sb, fonts[i]); sb.Append(";}"); }
            sb.Append("}\r\n{\\colortbl ;");
            foreach (Color c in colors) sb.Append(@"\red").Append(c.R).Append(@"\green").Append(c.G).Append(@"\blue").Append(c.B).Append(';');
            sb.Append("}\r\n");
            float[] pg = Page();
            sb.Append(@"\paperw").Append(RtfBlock.Twips(pg[0])).Append(@"\paperh").Append(RtfBlock.Twips(pg[1]))
              .Append(@"\margl").Append(RtfBlock.Twips(Margins[Direction.Left])).Append(@"\margr").Append(RtfBlock.Twips(Margins[Direction.Right]))
              .Append(@"\margt").Append(RtfBlock.Twips(Margins[Direction.Top])).Append(@"\margb").Append(RtfBlock.Twips(Margins[Direction.Bottom]));
            if (orientation == PaperOrientation.Landscape) sb.Append(@"\landscape");
            sb.Append("\r\n\\sectd");
            if (orientation == PaperOrientation.Landscape) sb.Append(@"\lndscpsxn");
            sb.Append("\r\n");
            if (Header.Blocks.Count > 0) { sb.Append("{\\header\r\n"); Header.RenderBlocks(sb, new Ctx()); sb.Append("}\r\n"); }
            if (Footer.Blocks.Count > 0) { sb.Append("{\\footer\r\n"); Footer.RenderBlocks(sb, new Ctx()); sb.Append("}\r\n"); }
            RenderBlocks(sb, new Ctx());
            sb.Append("}");
            return sb.ToString();
        }

        public void save(string filePath) { File.WriteAllText(filePath, render(), Encoding.ASCII); }
    }
}
