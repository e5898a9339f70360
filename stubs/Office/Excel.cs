// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program, not here): keeps the workbooks and cells put in it; SaveAs writes no file.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlWorkbookNormal = -4143 }
    public enum XlSaveAsAccessMode { xlExclusive = 3 }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public void Quit() { }
    }

    public class ApplicationClass : Application { }

    public class Workbooks : List<Workbook>
    {
        public Workbook Add(object Template) { var wb = new Workbook(); base.Add(wb); return wb; }
    }

    public class Workbook
    {
        public Sheets Worksheets { get; } = new Sheets();
        public string FullName = "";
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            FullName = Filename as string ?? "";
        }
        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
    }

    public class Sheets
    {
        readonly List<Worksheet> fogli = new List<Worksheet>();
        // Worksheets are numbered from 1, as in Excel; a new workbook has one sheet and more are made on first use.
        public object this[object Index]
        {
            get
            {
                int i = System.Convert.ToInt32(Index);
                while (fogli.Count < i) fogli.Add(new Worksheet());
                return fogli[i - 1];
            }
        }
    }

    public class Worksheet
    {
        public Range Cells { get; } = new Range();
    }

    public class Range
    {
        readonly Dictionary<(int, int), object> valori = new Dictionary<(int, int), object>();
        public object this[object RowIndex, object ColumnIndex]
        {
            get { valori.TryGetValue((System.Convert.ToInt32(RowIndex), System.Convert.ToInt32(ColumnIndex)), out object v); return v; }
            set { valori[(System.Convert.ToInt32(RowIndex), System.Convert.ToInt32(ColumnIndex))] = value; }
        }
    }
}
