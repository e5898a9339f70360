#pragma warning disable 1591

namespace ixraVel
{
    /// <summary>
    /// Classe frmImportCDS
    /// </summary>
    public partial class frmImportCDS
    {
        /// <summary>
        /// documentazione non prevista
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel statuslabel;
        /// <summary>
        /// documentazione non prevista
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar progressbar;
        private System.Windows.Forms.ToolStripButton tsb_stop;
    }
}
#pragma warning restore 1591
