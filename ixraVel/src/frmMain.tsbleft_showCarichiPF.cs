/*
 * Redraws Capriata_glob in 3D into VD2 whenever the toolbar button is toggled, passing its checked
 * state to the drawing call.
 */
using System;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        private void tsbleft_showCarichiPF_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws only in "nodi" mode with Capriata_glob set; otherwise the toggle does
            // nothing here.
            if (Glob_mode == "nodi" && Capriata_glob != null) {
                clFunctionDisegna.disegna_capriata_3D(Capriata_glob, ref VD2, true,
                    tsbleft_showCarichiPF.Checked, 0, ref struttura_platformframe.SolaiLegno);
            }
        }

    }
}
