using System;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// Passes an action to the main form through kt on the form's UI thread, so it can be
        /// called from the import worker as well.
        /// </summary>
        private void callByThread(string action, string tag, Object obj)
        {
            if (kt == null) return;
            if (InvokeRequired) Invoke(kt, action, tag, obj);
            else kt(action, tag, obj);
        }
    }
}
