// Stand-in for Microsoft.Office.Interop.Word (Word is a host program, not here): starting Word fails as on a machine without it.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public bool Visible { get; set; }
        public string Version { get; } = "";
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    public class ApplicationClass : Application
    {
        // REGDB_E_CLASSNOTREG: what COM answers when Word is not installed.
        public ApplicationClass() { throw new COMException("Microsoft Word non installato", unchecked((int)0x80040154)); }
    }
}
