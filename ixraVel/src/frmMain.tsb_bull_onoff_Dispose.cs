/*
 * Menu and toolbar handlers for the main form, each passing a fixed key string to a shared
 * routine: special beam checks, a new pin connection, an XLAM import, web or CHM help pages. Mesh
 * commands draw the platform-frame structure into VD2 in mode 0 or 1, and two toggle buttons swap
 * their icons and redraw the view through VD1 or the current connection. A test command shows the
 * result of moving a file path to another folder. Dispose releases the designer's component
 * container.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        private void CorsiToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            clFunctionExtra.Show_weblink("corsi", 0);
        }

        private void pathfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //***************************************************************************************************************
            //************** test filename

            string path5 = System.IO.Path.Combine(@"C:\", @"testo");
            path5 = System.IO.Path.Combine(path5, @"bugno");
            path5 = System.IO.Path.Combine(path5, @"cabbo");
            path5 = System.IO.Path.Combine(path5, "file1.dfg");

            string path6 = System.IO.Path.Combine(@"H:\", @"bommo");

            // The result of filename_change_dir for the file path and the H:\bommo folder is shown
            // as-is in a message box.
            string pathnew = clFunctionsGen.filename_change_dir(path5, path6);

            MessageBox.Show(pathnew);
        }

        private void toolStripMenuItem45_Click(object sender, EventArgs e)
        {
        }

        private void verificaTraviCurveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The key string picks the kind of special beam check; a "|" suffix, as in the floor
            // handlers below, adds a variant to the same routine.
            verifica_travi_particolari_add_new("trave_curva");

        }

        private void verificaTraveASezioneVariabileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            verifica_travi_particolari_add_new("trave_sezione_variabile");
        }

        private void menuVerificaTraveAppoggi_Click(object sender, EventArgs e)
        {
            verifica_travi_particolari_add_new("trave_appoggi");
        }

        private void tsmVerificaPerno_Click(object sender, EventArgs e)
        {
            inserisci_nuova_unione("tool|perno");
        }

        private void importDaProgettoSISMICADToolStripMenuItem_Click(object sender, EventArgs e)
        {
            leggi_xlam_Sismicad("");
        }

        private void gUIDAConnesisoniParetiXLAMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remote_help("Modulo_connessioni_XLAM");
        }

        private void meshStrutturaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // No structure loaded means nothing to mesh, so the command is ignored rather than
            // passing null on.
            if (struttura_platformframe == null)
            {
                return;
            }
            // The last argument is the drawing mode: this item uses 0, while the second mesh item
            // and toolbar button 12 share mode 1.
            clFunctionDisegna.Mesh_disegna_3D(struttura_platformframe, ref VD2, 0);
        }

        private void meshStrutura2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (struttura_platformframe == null)
            {
                return;
            }
            clFunctionDisegna.Mesh_disegna_3D(struttura_platformframe, ref VD2, 1);
        }

        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            if (struttura_platformframe == null)
            {
                return;
            }
            clFunctionDisegna.Mesh_disegna_3D(struttura_platformframe, ref VD2, 1);
        }

        private void vERIFICASOLAIOXLAMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            verifica_travi_particolari_add_new("trave_appoggi|xlam");
        }

        private void tsbNoZoom2D_U_Click(object sender, EventArgs e)
        {
        }

        private void tsbNoZoom2D_U_set(bool bchecked)
        {
            // Setting Checked from code raises CheckedChanged when the value changes, so this also
            // swaps the icon and may zoom.
            tsbNoZoom2D_U.Checked = bchecked;
        }

        private void tsb_bull_onoff_set(bool bchecked)
        {
            // This setter drives the 3D bolt button only; tsb_bull_onoff has no setter in this
            // file.
            tsb_bull_onoff3D.Checked = bchecked;
        }



        private void tsbNoZoom2D_U_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecked means automatic zoom is on: the icon shows that state, and the view zooms
            // at once with command "E".
            if (!tsbNoZoom2D_U.Checked)
            {
                tsbNoZoom2D_U.Image = Properties.Resources.ZoomE_autoON;
            }
            else
            {
                tsbNoZoom2D_U.Image = Properties.Resources.NoZoom48;
            }

            if (!tsbNoZoom2D_U.Checked)
            {
                VD1.CommandAction.Zoom("E");
            }
        }

        private void tsb_bull_onoff_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecked shows the "on" icon and redraws the current connection UnioneGlob;
            // checking only swaps the icon with no redraw.
            if (!tsb_bull_onoff.Checked)
            {
                tsb_bull_onoff.Image = Properties.Resources.bulloni_on;
            }
            else
            {
                tsb_bull_onoff.Image = Properties.Resources.bulloni_off;
            }

            if (!tsb_bull_onoff.Checked)
            {
                disegna_unione(UnioneGlob);
            }

        }

        private void tsb_bull_onoff3D_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as the 2D button: only the unchecked state redraws UnioneGlob.
            if (!tsb_bull_onoff3D.Checked)
            {
                tsb_bull_onoff3D.Image = Properties.Resources.bulloni_on;
            }
            else
            {
                tsb_bull_onoff3D.Image = Properties.Resources.bulloni_off;
            }

            if (!tsb_bull_onoff3D.Checked)
            {
                disegna_unione(UnioneGlob);
            }
        }



        private void helpXlamToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This item and verificaSolaiXLAM open the same help topic.
            HelpCHM("verifica_solai_xlam", "");
        }

        private void verificaSolaiXLAMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HelpCHM("verifica_solai_xlam", "");
        }

        private void sOLAIOLEGNOCAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            verifica_travi_particolari_add_new("trave_appoggi|slca");
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null when the form has no designer components, so it is checked
            // first; base.Dispose runs last in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
