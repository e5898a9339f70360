/*
 * Downloads one file from the address the user types into a fixed folder under the program's
 * startup path, showing progress and the outcome. WebClient runs the download asynchronously, and
 * its completion handler reports a cancel or an error, or asks whether to raise "chiudi_progetto"
 * with the folder. Closing the form cancels a download still running, which then ends in the
 * cancelled branch.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace ixraVel
{
    /// <summary>
    /// Scarica il file di installazione dell'aggiornamento (indirizzo scritto dall'utente) nella cartella temp\tmpdownload del
    /// programma (non svuotata all'avvio); a download concluso propone di chiudere il programma
    /// e aprire la cartella ("chiudi_progetto" verso frmMain).
    /// </summary>
    public partial class frmDownload : Form
    {
        public delegate void Communicate(string action, string tag, object obj);
        public event Communicate CommunicateEvent;

        private WebClient client;
        private string dir_download = Path.Combine(Path.Combine(Application.StartupPath, "temp"), "tmpdownload");

        public frmDownload()
        {
            InitializeComponent();
        }

        private void btnScarica_Click(object sender, EventArgs e)
        {
            Uri uri;
            // An address that is not absolute is ignored with no message.
            if (!Uri.TryCreate(txtUrl.Text.Trim(), UriKind.Absolute, out uri)) return;
            try
            {
                Directory.CreateDirectory(dir_download);
                string file = Path.Combine(dir_download, Path.GetFileName(uri.LocalPath));
                client = new WebClient();
                client.DownloadProgressChanged += (s, a) => { progressBar1.Value = a.ProgressPercentage; };
                client.DownloadFileCompleted += scaricato;
                // The button stays disabled until scaricato or the catch below re-enables it, so a
                // second download cannot start while the client is busy.
                btnScarica.Enabled = false;
                lblStato.Text = "download in corso...";
                client.DownloadFileAsync(uri, file);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile scaricare il file:\n" + ex.Message, "download", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnScarica.Enabled = true;
            }
        }

        private void scaricato(object sender, AsyncCompletedEventArgs e)
        {
            btnScarica.Enabled = true;
            // This is the path taken after CancelAsync in FormClosing.
            if (e.Cancelled) { lblStato.Text = "download annullato"; return; }
            if (e.Error != null)
            {
                lblStato.Text = "download non riuscito";
                MessageBox.Show("Impossibile scaricare il file:\n" + e.Error.Message, "download", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            lblStato.Text = "download completato";
            string msg = "Il file di installazione è stato scaricato nella cartella\n" + dir_download
                + "\n\nVuoi chiudere il programma e aprire la cartella per installare l'aggiornamento?";
            // The folder path travels as the event's object argument; answering No, or having no
            // subscriber, leaves the program open.
            if (MessageBox.Show(msg, "download", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
                && CommunicateEvent != null)
                CommunicateEvent("chiudi_progetto", "opendir", dir_download);
        }

        private void frmDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (client != null && client.IsBusy) client.CancelAsync();
        }
    }
}
