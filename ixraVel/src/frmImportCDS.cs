/*
 * Declares the controls and state fields of a Windows Forms form class, and frees its component
 * container when the form is disposed. The controls include a menu strip with many menu items, a
 * tool strip, and a status strip label and progress bar. Two split containers, a rich text box, an
 * ActiveX-wrapped property grid and a web browser are also declared, along with file and folder
 * dialogs and a background worker. Dispose releases the components container only on the managed
 * path, then always defers to the base form so the window and its child controls are torn down.
 */
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Every control field below holds only a reference; none has an initializer, so each is
        /// null until assigned, and how they nest inside one another is not fixed by these
        /// declarations.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem apriFileStampaCDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton salvaToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.RichTextBox RTB1;
        private System.Windows.Forms.ToolStripMenuItem salvaDatiToolStripMenuItem;
        /// <summary>
        /// The open-file dialog and folder browser dialog are modal. ShowDialog returns a
        /// DialogResult that should be checked before reading FileName or SelectedPath.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem ricaricaDatiCDSToolStripMenuItem;
        /// <summary>
        /// PG1's type comes from the AxXtremePropertyGrid namespace, so this form cannot compile or
        /// load without that interop assembly and its underlying ActiveX control being available.
        /// </summary>
        private AxXtremePropertyGrid.AxPropertyGrid PG1;
        private System.Windows.Forms.ToolStripMenuItem datiDiInputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem carichiAstestampeDiServizioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem combinazioniDiCaricoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem carichiEstremoAstaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem condizioniDiCaricoToolStripMenuItem;
        private System.Windows.Forms.WebBrowser WB1;
        private System.Windows.Forms.ToolStripStatusLabel statuslabel;
        private System.Windows.Forms.ToolStripProgressBar progressbar;
        private System.Windows.Forms.ToolStripMenuItem leggiDirectoryProgettoCDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem datiInputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem carichiAstestampeDiServizioToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem datiOutputCDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tuttiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reazVincolareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importaDatiProSAPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioneCompletaODatiDiInputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stampaSollecitazioniAstePerCombinazioniToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importaDatiDaRelazioneEdilusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importaDatiDaRelazioneSISMICADToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importaDatiDaRelazioneIperspaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importaDatiDaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioneCompletaODatiDiInputToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem soloSollecitazioniAstePerCombinazioniToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importaDatiDaRelazioneMasterSAPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioneDiCalcoloRTFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sollecitazioniAstecsvToolStripMenuItem;
        /// <summary>
        /// tsb_stop is a plain tool strip button; the declaration alone links it to nothing, so any
        /// cancellation it triggers comes from whatever handler is attached to its events.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsb_stop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem impostaSistemaDiRiferimentoLocaleAsteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importaDatiDaRelazioneProgettoArchimedeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem datiDiInputToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem sollecitazioniToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importaDatiDaRelazioneJASPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem leggiDatiDaProgettoCDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ricaricaSoloDatiDiInputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ricaricaDatiDiOutputStampa2rtfToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ricaricasollecitazioniDaStampeDiServizioToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem importaDatiDaRelazioneDolmenToolStripMenuItem;
        /// <summary>
        /// The background worker raises DoWork on a thread-pool thread, so the controls declared
        /// here must not be touched directly from that handler. Progress and completion should go
        /// through ReportProgress and RunWorkerCompleted, which are raised on the creating thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolStripMenuItem sTRU3DToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enExSysWinStrandToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel tsl_wait;
        private System.Windows.Forms.ToolStripMenuItem tsmMidas;
        private System.Windows.Forms.ToolStripMenuItem ricaricaSollecitazioniDaStampeDiServizioPDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sAP2000ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importDaPdfToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem daMultifilesCsvToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem leggiDaFileExcelxlsxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem leggiDaFileRTFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertiFilePdfStampeWINInFileTxtStampa4pdfToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem caricaSollecitazioniCombinateDaFileTXTstampa4txtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem faTAeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem versioniRecentiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem versioniPrecedentiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem daFileProgettoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem daRelaizoneDiCalcolortfToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioneRtfrtfToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileTxtprocAutoimaticaToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolStripMenuItem soloDatiInputVerAstLegnotxtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem completoDaFileUnicoVerAsteLegnotxtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem cMPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioniCompletaOSoloInputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem soloSollecitazioniCombinateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem axisVMSTADATAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioneCompletaOSoloInputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem soloSollecitazioniCombinateToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem nolianToolStripMenuItem;

        /// <summary>
        /// comunica has no initializer, so it is null until assigned, and any member access before
        /// that throws NullReferenceException.
        /// </summary>
        private Communicate comunica;
 
        /// <summary>
        /// Matr_Comb_carichi is a rectangular string array set explicitly to null. Readers must
        /// test for null and take bounds from GetLength(0) and GetLength(1), since a rectangular
        /// array has no per-row length.
        /// </summary>
        private string[,] Matr_Comb_carichi=null;

        /// <summary>
        /// Nodo3D is a public field, not a property, so any code holding the form can overwrite it
        /// with no notification. It starts at 0.0.
        /// </summary>
        public double Nodo3D;

        /// <summary>
        /// saved carries no access modifier, so it is private, and as a bool field it starts false.
        /// </summary>
        bool saved;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null when no component was ever added to it, so the null test
            // prevents a NullReferenceException. When disposing is false the call comes from a
            // finalizer, where other managed objects must not be touched.
            if (disposing && (components != null))
            {
                // Disposing the container disposes every component that was added to it, in one
                // call.
                components.Dispose();
            }
            // The base call runs on both paths. Skipping it would leave the form's window handle
            // and its child controls undisposed.
            base.Dispose(disposing);
        }
    }
}
