/*
 * Starts the Windows Forms application: enables visual styles, runs the main form with the
 * command-line arguments, and reports any startup failure in a message box.
 */
using System;

namespace ixraVel
{
    internal static class Program
    {
        /// <summary>
        /// Main()
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            // Must run before any window exists, so it comes before frmMain is created.
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                System.Windows.Forms.Application.Run(new frmMain(args));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore in fase di inizializzazione dell'applicazione:\n" + ex.Message);
            }
        }
    }
}
