/*
 * Runs the shared geometry check on the global capriata and project state, then refreshes the
 * report boxes and tree node from the passed capriata.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        int verifica_geometria_capriata(ref clCapriata capriata, int iverifica_opt, int opt_write_data_file, bool bPG1 = false)
        {
            // A null capriata returns 0 and skips both the check and the display refresh.
            if (capriata == null) return 0;
            int iret = clFunctionDisegna.verifica_geometria_capriata(ref Capriata_glob, ref Progetto, ref VD2, ref VD1,
                ref ArchivioMaterialeLegno, ref unioni, tsbSolai_onoff.Checked, tsbleft_showCarichiPF.Checked, ref struttura_platformframe, 
                iverifica_opt, opt_write_data_file,tsbleft_showCarichiPF.Checked, tsbNoZoom2D_U.Checked);

            // Only the Tag text before the first '-' is passed, so a Tag of "A-B" gives "A".
            if (bPG1) compila_PG1(PG1.Tag.ToString().Split('-')[0], Capriata_glob.numero, 0);


            show_report_WB_Controlli(capriata.unione0.xMessaggi, true, ref RTB_report);
            show_report_WB(ref capriata.unione0.xVerifiche, true, ref RTB_verifica, "");
            func_update_treenode_capriata(ref capriata);


            // Returns the shared check's result unchanged.
            return iret;
        }



    }

}
