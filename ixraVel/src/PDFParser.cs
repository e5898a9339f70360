using System;
using System.Text;
using PdfSharpCore.Pdf.Content;
using PdfSharpCore.Pdf.Content.Objects;

namespace ixraVel
{
    /// <summary>
    /// Text of one PDF content stream, read with the same content parser that file_test_leggi_pdf
    /// uses. Shown strings end with a space, a move to a new line (Td, TD) gives "\n\r", T* and the
    /// quote operators give "\n", and ET a space. Bytes that do not parse give "".
    /// </summary>
    public class PDFParser
    {
        public string ExtractTextFromPDFBytes(byte[] input)
        {
            if (input == null || input.Length == 0) return "";
            StringBuilder sb = new StringBuilder();
            try
            {
                Estrai(ContentReader.ReadContent(input), sb);
            }
            catch (Exception)
            {
                return "";
            }
            return sb.ToString();
        }

        private static void Estrai(CObject obj, StringBuilder sb)
        {
            if (obj is CString)
            {
                // Control characters are dropped, so a stream of glyph codes reads as empty.
                foreach (char c in ((CString)obj).Value)
                    if (c >= ' ') sb.Append(c);
            }
            else if (obj is CSequence)
            {
                foreach (CObject o in (CSequence)obj) Estrai(o, sb);
            }
            else if (obj is COperator)
            {
                COperator op = (COperator)obj;
                switch (op.OpCode.OpCodeName)
                {
                    case OpCodeName.Td:
                    case OpCodeName.TD:
                        sb.Append("\n\r");
                        break;
                    case OpCodeName.Tx:
                        sb.Append("\n");
                        break;
                    case OpCodeName.ET:
                        sb.Append(" ");
                        break;
                    case OpCodeName.QuoteSingle:
                    case OpCodeName.QuoteDbl:
                    case OpCodeName.Tj:
                    case OpCodeName.TJ:
                        if (op.OpCode.OpCodeName == OpCodeName.QuoteSingle || op.OpCode.OpCodeName == OpCodeName.QuoteDbl) sb.Append("\n");
                        foreach (CObject o in op.Operands)
                            if (o is CString || o is CArray) Estrai(o, sb);
                        sb.Append(" ");
                        break;
                }
            }
        }
    }
}
