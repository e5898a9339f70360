/*
 * Rereads XLAM wall data from CDS printouts in a mode chosen by opt_struttura: mode 2 opens the
 * import form and then loads stresses into walls, mode 1 only opens the form, and other values ask
 * for confirmation first.
 */
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Management;
namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        private void rileggi_dati_xml_da_stampe_CDS(int opt_struttura)
        {
            int j = 0;
            clParete_PlatformFrame par_cds = null;

            // Mode 2 skips the confirmation prompt used by other modes.
            if (opt_struttura == 2)
            {
                this.frmImportCDS_Show("import_xlam_CDS_ReadSoll");

                    for (j = 0; j < this.struttura_platformframe.Pareti.Count; j++)
                    {
                        par_cds = this.struttura_platformframe.Pareti[j];
                        // Only walls with num_archivio_std of zero or more get stresses; negative
                        // values are skipped.
                        if (par_cds.num_archivio_std >= 0)
                        {
                            clFunctionsGen.parete_XLAM_importa_sollecitazioni(ref par_cds, "", fileXML_DatiImportXLAM, ref this.struttura_platformframe.Combinazioni_Carico, false);
                        }
                    }

                return;


            }
            else if (opt_struttura == 1)
            {
                this.frmImportCDS_Show("import_xlam_CDS_3");
                return;
            }


            string msg = "Vuoi procedere con la rilettura dei dati delle pareti XLAM dalle stampe CDS?\n\n";
            // Only mode 0 adds the warning that the current structure will be deleted and rebuilt;
            // values such as 3 or -1 get the prompt without it.
            if (opt_struttura == 0)
            {
                msg += "La struttura attuale verrè eliminata e ricreata in base ai nuovi dati.\n\n";
            }
            msg += "Vuoi procedere?";

            DialogResult ret = MessageBox.Show(msg, "Import XLAM", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            // No and Cancel both return without opening the import form.
            if (ret != System.Windows.Forms.DialogResult.Yes) { return; }

            string opt_import = "import_xlam_CDS_2";
            this.frmImportCDS_Show(opt_import);
        }
    }
}
