using System;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Main form. The command line may ask to open a project ("apri_progetto file", done by
        /// backgroundWorker1) or to import a Stru3D model ("import_stru3D file", done by frmImportCDS).
        /// </summary>
        public frmMain(string[] args)
        {
            InitializeComponent();
            inizializza();

            if (args == null || args.Length == 0) return;

            if (args[0] == "import_stru3D")
            {
                // same rule as frmImportCDS_Show: the free version gets the login offer instead
                if (Auth_U + Auth_XLam == 0 && Auth != 3)
                {
                    this.frmImportCDS_Show("");
                    return;
                }
                frmImportCDS i = new frmImportCDS(args);
                i.CommunicateEvent += new frmImportCDS.Communicate(this.ComminicateFrm);
                i.DirPrjCDS = DirPrjCDS;
                i.Show();
                i.dirTmp = DirTmp;
                return;
            }

            this.backgroundWorker1.RunWorkerAsync(args);
        }
    }
}
