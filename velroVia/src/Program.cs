using System;

namespace velroVia
{
    internal static class Program
    {
        // frmSolver does the whole run in its constructor; with closeafter:close it ends the
        // process there, otherwise its form stays open with the log.
        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new frmSolver(args));
        }
    }
}
