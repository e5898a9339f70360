/*
 * Static helpers for the desktop UI, and they share no state. One shows a save-file dialog whose
 * filter and default extension are chosen from a type key, then returns the chosen path. Another
 * maps a help key to a local file in the application's help folder or to a web address, and opens
 * it through the shell. The last two open a web page in the default browser; if the launch throws,
 * they show an in-app web form instead.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
namespace ixraVel
    {
    public partial class clFunctionExtra
        {
        /// <summary>
        /// Returns the dialog's FileName once the dialog closes. The DialogResult is not checked,
        /// so the value is whatever FileName holds at that moment, starting from defname.
        /// </summary>
        public static string file_salva_con_nome(string tipo, string IniDir, string defname)
            {
            string filter = tipo.ToUpper() + " (*." + tipo + ")|*." + tipo;
            string Title = "salva " + tipo.ToUpper();
            string ext = "";
            // Generic case: tipo "pdf" gives filter "file pdf(*.pdf)|*.pdf" and default extension
            // "pdf". The special keys below replace both the filter and the extension, but the
            // Title always comes from the raw key.
            filter = "file " + tipo + "(*." + tipo + ")|*." + tipo;
            ext = tipo;

            // "immagine" and "img" share one multi-entry filter. Its first entry lists all image
            // types at once, and jpg is the default extension.
            if (tipo == "immagine" || tipo=="img")
                {
                filter = "immagini(*.bmp;*.jpeg;*.jpg;*.png;*.gif)|*.bmp;*.jpeg;*.jpg;*.png;*.gif|";
                filter += "immagine bitmap (*.bmp)|*.bmp|";
                filter += "immagine jpeg (*.jpeg)|*.jpeg|";
                filter += "immagine png (*.png)|*.png|";
                filter += "immagine gif (*.gif)|*.gif";
                ext = "jpg";
                }

            if (tipo == "rtf")
                {
                filter = "testo (*.rtf)|*.rtf" ;
                ext = "rtf";
                }

            // The two CAD keys, and "dwgdxf" below, get the same two-entry filter. The default
            // extension is dxf even when tipo is "dwg".
            if (tipo == "dwg" || tipo=="dxf")
                {
                filter = "file DXF (*.dxf)|*.dxf|file DWG (*.dwg)|*.dwg" ;
                ext = "dxf";
                }

            if (tipo == "dwgdxf")
                {
                filter = "file DXF (*.dxf)|*.dxf|file DWG (*.dwg)|*.dwg";
                ext = "dxf";
                }

            SaveFileDialog openFileDialog1 = new SaveFileDialog();
            openFileDialog1.DefaultExt = ext;  
            openFileDialog1.FileName = defname;
            openFileDialog1.Filter = filter;
            // RestoreDirectory puts the process's current directory back after the dialog, so
            // browsing elsewhere does not change later relative paths.
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Title = Title;

            // An empty initial directory falls back to the folder of the executable.
            if (IniDir == "")
                {
                IniDir = Application.StartupPath;
                }
              openFileDialog1.InitialDirectory = IniDir;
              openFileDialog1.ShowDialog();

            return (openFileDialog1.FileName);
            }

        public static void remote_help(string tipo)
            {
           
            // Start with the default target <startup>\help\<tipo>.pdf. The checks below compare
            // distinct keys, so at most one of them overrides it. For example, "Manuale_PDF"
            // becomes <startup>\help\Manuale_Legno.pdf.
            string m_path = Application.StartupPath;

            string p = System.IO.Path.Combine(m_path, "help");
            string file = System.IO.Path.Combine(p, tipo + ".pdf");

            if (tipo == "QS")
                file = System.IO.Path.Combine(p, "meltania_QS.exe");

            if (tipo == "QJ")
                file = System.IO.Path.Combine(p, "meltania_QJ.exe");

            if (tipo == "Manuale_PDF_PFBH_importdadxf")
                file = System.IO.Path.Combine(p, "Help_PFBH_import_da_dxf.pdf");

            if (tipo == "Strutture_PF-BH_Verifica_fondazioni")
                file = System.IO.Path.Combine(p, tipo+".pdf");

            // Prefers the .chm help file and falls back to the PDF named after the key only when
            // the .chm is missing.
            if (tipo == "Modulo_connessioni_XLAM")
                {
                    file = System.IO.Path.Combine(p, "modulo connessioni pareti XLAM.chm");
                    if (!File.Exists(file))
                        {
                        file = System.IO.Path.Combine(p, tipo + ".pdf");
                        }
                  }

            if (tipo == "Modulo_EXTRA")
                {
                file = System.IO.Path.Combine(p, "Legno Modulo Extra.chm");
                }

            if (tipo == "Manuale_PDF_unioni_import_dati")
                {
                file = System.IO.Path.Combine(p, "Guida_import_dati_unioni.pdf");
                }

            if (tipo == "Manuale_PDF")
                {
                file = System.IO.Path.Combine(p, "Manuale_Legno.pdf");
                }

            if (tipo == "Manuale_PDF_generale")
                {
                file = System.IO.Path.Combine(p, "Manuale_Legno_Generale.pdf");
                }

            // MessageBox.Show is modal, so the warning must be dismissed before the web document
            // is launched.
            if (tipo == "Manuale_PDF_PFBH")
                {
                string t = "Attenzione! Il manuale per strutture platform-frame e blockhaus è in fase di completamento.\n";
                t += "La versione attuale è parziale e temporanea.\n\n";
                t += "Per ogni ulteriore informazione contatatre il servizio di assistenza allo 06 5550 1234";

                MessageBox.Show(t, "manuale", MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                file = "https://www.vendor.example/sw/legno/doc/Manuale_Legno_PF-BH_temp.pdf";
                
                }

            if (tipo == "Manuale_PDF_Unioni")
                {
                file = System.IO.Path.Combine(p, "Manuale_Legno_Unioni.pdf");
                }

            if (tipo == "ListUnioni_PDF")
                {
                file = "https://www.vendor.example/sw/legno/doc/Brochure_Legno_tipi_unioni.pdf";
                }

            if (tipo == "UnioniImportIperspace_PDF")
                {
                file = "https://www.vendor.example/sw/legno/doc/Guida_import_dati_Iperspace.pdf";
                }

            if (tipo == "UnioniImportDolmen_PDF")
                {
                file = "https://www.vendor.example/sw/legno/doc/Guida_import_dati_Dolmen.pdf";
                }

            if (tipo == "BrochureBH_PDF")
                {
                file = "https://www.vendor.example/sw/legno/doc/Brochure_Legno_strutture_BH.pdf";
                }

            // Any target not starting with "http" is treated as a local path.
            if (!file.StartsWith("http"))
                {
                if (File.Exists(file))
                    {
                    // Opens the file with its shell association. For anything other than a .chm,
                    // it then also opens the help folder itself.
                    System.Diagnostics.Process.Start(file);
                    if (!file.EndsWith("chm"))
                        {
                        System.Diagnostics.Process.Start(p);
                        }
                    }
                else
                    {
                    // A missing local file shows a support message instead of throwing.
                    MessageBox.Show("Impossibile avviare l'applicazione.\nContattare l'assistenza meltania per informazioni:\n 06 5550 1234 / 5550 5678 \n email assistenza@support.example");
                    }
                }
            else
                {
                // A failed launch of a web address is swallowed, so the user gets no feedback.
                try
                    {
                    System.Diagnostics.Process.Start(file);
                    }
                catch
                    {
                    }
                }
            }

        public static void Show_corsi(string mode, int opt)
            {
            // The form is created before the try so the catch can configure it, and it is only
            // shown when the browser launch throws.
            frmWeb f = new frmWeb();

            string link = "https://www.vendor.example/sw/legno/help/extra/introduzione.html";

            try
                {
                // Process.Start on the URL hands it to the default browser.
                System.Diagnostics.Process.Start(link);
                }
            catch (Exception e1)
                {
                f.modo = "showmoduloextra|";
                f.Width = 800;
                f.Height = 600;
                f.Show();
                }
            }

        /// <summary>
        /// Only the modes "extra" and "corsi" do anything; any other mode leaves link empty and
        /// opens nothing. The two branches differ only in the URL, and both fallbacks give the form
        /// the same modo value and size.
        /// </summary>
        public static void Show_weblink(string mode, int opt = 0)
            {
            frmWeb f = new frmWeb();
            string link = "";

            if (mode == "extra")
                {
                link = "https://www.vendor.example/sw/legno/help/extra/introduzione.html";

                try
                    {
                    System.Diagnostics.Process.Start(link);
                    }
                catch (Exception e1)
                    {
                    f.modo = "showmoduloextra|";
                    f.Width = 800;
                    f.Height = 600;
                    f.Show();
                    }
                }

            if (mode == "corsi")
                {
                // The page is selected by its query parameters; on failure the fallback matches
                // the "extra" branch.
                link = "https://www.vendor.example/sw/app/index.php?sw=legno&mode=corsi&args=legno";

                try
                    {
                    System.Diagnostics.Process.Start(link);
                    }
                catch (Exception e1)
                    {
                    f.modo = "showmoduloextra|";
                    f.Width = 800;
                    f.Height = 600;
                    f.Show();
                    }
                }
           }
        }
    }
