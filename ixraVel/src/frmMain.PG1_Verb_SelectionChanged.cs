/*
 * Handles verb clicks from the PG1 property grid by matching the clicked verb's numeric Id against
 * a fixed set of values. Each matched Id opens one PDF from the "help" folder under the
 * application startup directory, then opens that folder. If a matched PDF is missing, the handler
 * returns without any message; if launching fails, most branches show the error in a message box.
 * Every other verb falls through to a non-modal frmHelp window. The selection-changed handler only
 * constructs a frmHelp instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Management;

namespace ixraVel
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Public and static, so it is shared by every frmMain instance and any other code. The
		/// click handler sets it to an empty string on every path that reaches the help window.
		/// </summary>
		public static string VerbStr;
		
		void PG1_Verb_click (System.Object sender, AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEvent e) {
			// Built before the Id is read, but used only on the fall-through path; the PDF
			// branches return without showing it.
			frmHelp h = new frmHelp(null);

			// A verb object that does not implement IPropertyGridVerb throws InvalidCastException
			// here, before any branch runs.
			int vid = ((XtremePropertyGrid.IPropertyGridVerb)e.verb).Id;
			
			// The Id travels with the window, so the help form receives the verb Id even though
			// the entry loaded below is fixed.
			h.Id = vid;
			
			// Anchored to StartupPath rather than the current working directory, so the help files
			// are found wherever the process was launched from.
			string dir = Path.Combine(System.Windows.Forms.Application.StartupPath, "help");
			// Each branch has the same shape: for example, Id 1115656 resolves
			// "<startup>\help\Correlazioni classificazioni legno.pdf", checks that it exists,
			// opens it, then opens the folder.
			if (vid == 1115656) {
                string file = Path.Combine(dir, "Correlazioni classificazioni legno.pdf");
                // A missing file ends the click here: no message, no folder window and no help
                // form.
                if (!File.Exists(file)) return;
                try {
                    // Passing a document path opens it in the application associated with .pdf
                    // files rather than running it.
                    Process.Start(file);
                    // Runs only if the first start succeeded; if opening the PDF throws, the
                    // folder is not opened either.
                    Process.Start(dir);
                }
                catch (Exception ex)
                {
                    // Shows both the full path and the exception text, so the user can tell which
                    // file failed.
                    MessageBox.Show("Impossibile aprire il file \n" + file + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Without this return, control would reach the help window code below after the
                // PDF was opened.
                return;
			}
			else if (vid == 250025) {
                string file2 = Path.Combine(dir, "Distanze_minime_connettori.pdf");
                if (!File.Exists(file2)) return;
                try {
                    Process.Start(file2);
                    Process.Start(dir);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file \n" + file2 + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
			}
			else if (vid == 250026) {
                string file3 = Path.Combine(dir, "Sistema di riferimento locale aste - carichi.pdf");
                if (!File.Exists(file3)) return;
                try {
                    Process.Start(file3);
                    Process.Start(dir);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file \n" + file3 + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
			}
			else if (vid == 250036) {
                string file4 = Path.Combine(dir, "Angolari_sistema_riferimento_forze.pdf");
                if (!File.Exists(file4)) return;
                try {
                    Process.Start(file4);
                    Process.Start(dir);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file \n" + file4 + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
			}
			else if (vid == 151510) {
                string file5 = Path.Combine(dir, "Carico_neve_NTC_2018.pdf");
                if (!File.Exists(file5)) return;
                try {
                    Process.Start(file5);
                    Process.Start(dir);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file \n" + file5 + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
			}
			else if (vid == 6452145) {
                string file6 = Path.Combine(dir, "Carico_vento_NTC_2018.pdf");
                if (!File.Exists(file6)) return;
                try {
                    Process.Start(file6);
                    Process.Start(dir);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file \n" + file6 + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
			}
			else if (vid == 6452141) {
                string file7 = Path.Combine(dir, "Input_Carico_Vento.pdf");
                if (!File.Exists(file7)) return;
                try {
                    Process.Start(file7);
                    Process.Start(dir);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file \n" + file7 + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
			}
			else if (vid == 6452142) {
                // The existence check compares against this exact name, including its embedded
                // space, so the file on disk must match it character for character.
                string file8 = Path.Combine(dir, "Gestione_carichi_ solai.pdf");
                if (!File.Exists(file8)) return;
                try {
                    Process.Start(file8);
                    Process.Start(dir);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file \n" + file8 + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
			}
			else if (vid == 757574) {
                string file = Path.Combine(dir, "Schemi_Ver_PF_PF.pdf");
                if (!File.Exists(file)) return;
                try {
                    Process.Start(file);
                    Process.Start(dir);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file \n" + file + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
			}
			else if (vid == 757575) {
                string file = Path.Combine(dir, "Parametri_Calcolo_PF.pdf");
                if (!File.Exists(file)) return;
                try {
                    Process.Start(file);
                    Process.Start(dir);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file \n" + file + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
			}
			else if (vid == 757578) {
                string file = Path.Combine(dir, "Help_PFBH_import_da_dxf.pdf");
                if (!File.Exists(file)) return;
                try {
                    // Unlike the other branches, a failure here is caught with no message, so the
                    // click ends silently.
                    Process.Start(file);
                    Process.Start(dir);
                }
                catch (Exception) {
                }
                return;
			}
			else if (vid == 757576) {
                string file = Path.Combine(dir, "Parametri_Calcolo_BH.pdf");
                if (!File.Exists(file)) return;
                try {
                    Process.Start(file);
                    Process.Start(dir);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file \n" + file + "\n\n errore: " + ex.Message, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
			}
			else if (((XtremePropertyGrid.IPropertyGridVerb)e.verb).Caption == "categoria carichi") {
				VerbStr = "catcarichi";
			}
			VerbStr = "";
			// Show is non-modal, so this method continues immediately and the help entry is loaded
			// into an already visible window.
			h.Show();
			// The same "test" entry is requested for every verb that reaches this point, whatever
			// its Id or caption.
			h.carica_help("test");
		}
		
		void PG1_SelectionChanged (System.Object sender, AxXtremePropertyGrid._DPropertyGridEvents_SelectionChangedEvent e) {
			// The form is created but neither shown nor stored, so a selection change has no
			// visible effect.
			frmHelp h = new frmHelp(null);
		}
	}
}
