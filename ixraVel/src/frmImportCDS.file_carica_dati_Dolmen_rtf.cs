using System;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Management;


namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        private void file_carica_dati_Dolmen_rtf(string modo)
        {
            // case cds V 1.1.9223
            string fileTemp = "";
            Random numrandom; numrandom = new Random();
            // rtf                    file.dat da creare       file dal quale estrarre i dati  file selezionato dall'utente

            tsb_stop.Visible = true;     // nel caso fosse visisble, false nel caso in cui dalla frmform21_frmRisultati si eliminino tutti gli elementi
            // A random suffix from 0 to 99999 keeps repeated imports from writing to the same .dat
            // file.
            fileTemp = Path.ChangeExtension(fileDat, null) + "_Dolmen_" + numrandom.Next(0, 100000).ToString() + ".dat";
            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe Dolmen - " + fileSwGen + " in corso....";
            
            fileRTF = fileSwGen;
            if (modo == "sollecitazioni")
            {
                fileRTF = fileSwGen_Sollecitazioni;
            }

            System.IO.FileInfo fiRTF = new System.IO.FileInfo(fileSwGen);
            // 27/3/2014  i file .txt sono in DOS; il file joints.dat (file sol sez) è generato un pò diverso ma si può aprire
            string fileInput = fileSwGen;
            if (!File.Exists(fileInput))
            {
                MessageBox.Show("Impossibile leggere il file " + fileInput, "warning"); return;
            }
            // reperimento traccia sollecitazioni per sapere il tipo di file dolmen: dati o sollecitazioni
            // find string comand line
            using (StreamReader sr = new StreamReader(fileInput))
            {
                string rigaTemp = sr.ReadLine();
                // A first line reading exactly "SOLLECITAZIONI ASTE" (after trimming) switches the
                // mode to member stresses, whatever the caller passed in; an empty file leaves the
                // mode as given.
                if (rigaTemp != null && rigaTemp.Trim() == "SOLLECITAZIONI ASTE")
                {
                    modo = "sollecitazioni";
                }
                sr.Close();
                sr.Dispose();
            }
            int numRighe = 0;
            using (StreamReader sr = new StreamReader(fileInput))
            {
                string line = "";
                while ((line = sr.ReadLine()) != null)
                {
                    numRighe++;
                };
                sr.Close();
                sr.Dispose();
            }
            // inizio Thread
            progressbar.Minimum = 0;
            progressbar.Maximum = numRighe;
            // Progress starts at 1 so the bar shows movement at once, but only when the file has
            // lines; for an empty file Maximum is 0, so Value must stay 0.
            progressbar.Value = numRighe > 0 ? 1 : 0;
            this.Cursor = Cursors.WaitCursor;
            // The file path goes to the background worker as its argument; RunWorkerAsync throws
            // if the worker is still busy, so a second import cannot start until the first one
            // ends.
            backgroundWorker1.RunWorkerAsync(fileInput);
            saved = false;
        }
    }
}
