using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace ixraVel {
	public partial class frmImportCDS : Form {

		/// <summary>
		/// Converts the print report into the plain-text data file. Returns the line count, or -1
		/// when the source is missing or unreadable. Empty arguments fall back to fileDat and
		/// fileRTF.
		/// </summary>
		private int file_RTF_txt(string fileRTFloc, string filetxt) {
			Cursor = Cursors.WaitCursor;
			object o = new object();
			var Counter = 0;
			if (filetxt == "") {
				filetxt = fileDat;
			}
			if (fileRTFloc == "") {
				fileRTFloc = fileRTF;
			}
			RTB1.Tag = "";
			RTB1.Text = "";
			// The lock object is created fresh on each call, so no two calls ever wait on each
			// other.
			lock (o) {
				Counter = 0;

				// Creates the data file if it does not exist, so the later StreamReader on filetxt
				// has a file to open.
				if (!File.Exists(filetxt)) {
					var filedat = File.CreateText(filetxt);
					filedat.WriteLine("");
					filedat.Close();
					filedat.Dispose();
				}

				var ret = -1;

				if (!File.Exists(fileRTFloc)) {
					Cursor = Cursors.Default;
					return -1;
				}

				if (fileRTFloc == "" || !File.Exists(fileRTFloc)) {
					openFileDialog1.Filter = "RTF(*.rtf)|*.rtf";
					openFileDialog1.FileName = "";
					openFileDialog1.InitialDirectory = DirPrjCDS;
					openFileDialog1.FileName = "";
					openFileDialog1.ShowDialog();
					if (Dir_default != "" && Directory.Exists(Dir_default)) {
						openFileDialog1.InitialDirectory = Dir_default;
					}

					fileRTF = openFileDialog1.FileName;
					fileRTFloc = fileRTF;
					// se non esco senza far nulla c'è poi l'errore di account
					if (fileRTFloc == "") {
						Cursor = Cursors.Default;
						return -1;
					}
				}


				if (!File.Exists(fileRTFloc)) {
					MessageBox.Show("File RTF " + fileRTFloc + " inesistente!");
					Cursor = Cursors.Default;
					return -1;
				}


				// Opening and closing the source makes a locked or unreadable file fail here,
				// before any copy or load: the error is shown and -1 returned.
				try {
					var stream = new StreamReader(fileRTFloc);

					stream.ReadLine();
					stream.Close();
					stream.Dispose();
				} catch (Exception ex) {
					MessageBox.Show("Impossibile caricare il file :" + fileRTFloc + "\n\nerror:" + ex.Message);
					Cursor = Cursors.Default;
					return -1;
				}

				var fn = new FileInfo(fileRTFloc);
				if (fn.Extension.ToLower() == ".csv" || fn.Extension.ToLower() == ".txt") {
					/* sopravvissuto per consenttire l'elaborazione di file csv e txt per vecchi script
					*/
					RTB1.Text = "";
					try {


						Cursor = Cursors.WaitCursor;
						var sr = new StreamReader(fileRTFloc);
						Counter = 0;
						// Only counts lines for the return value; the file itself is copied
						// unchanged.
						while (sr.ReadLine() != null) {
							Counter++;
						}
						sr.Close();
						sr.Dispose();
						File.Copy(fileRTFloc, filetxt, true);
						Cursor = Cursors.Default;
						return Counter;
					} catch (Exception ex) {
						MessageBox.Show("Impossibile caricare il file :" + fileRTFloc + "\n\nerror:" + ex.Message);
					}
					Cursor = Cursors.Default;
					return -1;
				}

				//  si spera solo file .rtf
				try {
					Cursor = Cursors.WaitCursor;
					RTB1.LoadFile(fileRTFloc);
					// When LoadFile fails, the data file is left as it is and -1 is returned.
					Counter = RTB1.Lines.Count();
					ret = Counter;
				} catch (Exception ex) {
					MessageBox.Show("Attenzione! non è possibile caricare il file di stampe del progetto " + frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo] + ". \n Chiudere il file (se aperto da un'altra applicazione) e riprovare." + "\n\n" + ex.Message);
					Cursor = Cursors.Default;
					return -1;
				}

				//  ho caricato il file lo salvo come dat.. perchè va ovunque funziona sempre !!!!

				var sr2 = new StreamReader(filetxt);
				sr2.Close(); sr2.Dispose();

				try {
					using (var sw = new StreamWriter(filetxt, false)) {
						sw.Write(RTB1.Text);
						// The count is taken before RTB1 is cleared; afterwards it would be 1.
						Counter = RTB1.Lines.Count();
						sw.Close();
						sw.Dispose();
					}
					RTB1.Text = "";
					ret = Counter;
				} catch (Exception ex) {
					MessageBox.Show(ex.Message);
				}

				Cursor = Cursors.Default;
				return ret;
			}
		}
	}
}
