using System;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// Passes an action to the main form through comunica on the form's UI thread, so it can be
        /// called from the import worker as well.
        /// </summary>
        private void callByThread(string action, string tag, Object obj)
        {
            if (comunica == null) return;
            if (InvokeRequired) Invoke(comunica, action, tag, obj);
            else comunica(action, tag, obj);
        }
    }
}
