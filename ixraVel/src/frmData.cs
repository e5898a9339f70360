/*
 * Shows one DataGridView in one of two modes, chosen by the modo string set before the form loads:
 * a read-only table taken from the components XML archive, or a matrix of load conditions against
 * load combinations. In combinations mode the caller supplies Condizioni_Carico and
 * Combinazioni_Carico, grid edits are written straight back into those lists and clear saved, and
 * a context menu deletes, duplicates or toggles combinations. Saving, recalculating and
 * regenerating defaults are not done here but passed to the owner through CommunicateEvent.
 * Combinations can also go to and come from semicolon-separated CSV, and closing with unsaved
 * changes asks whether to save first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Management;
using System.DirectoryServices;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace ixraVel
{
	public partial class frmData : System.Windows.Forms.Form
	{
		public frmData()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		/// <summary>
		/// Selects what Load builds and which menu items appear: "combinazioni_carico", "test", or
		/// a string starting with "archivio_componenenti" whose remainder after
		/// "archivio_componenenti_" names the archive node to show; set it before the form is
		/// shown.
		/// </summary>
		public string modo="";
		public bool b_show=true;

		/// <summary>
		/// The owner is notified through this delegate with "calcola", "salva_combinazioni",
		/// "genera_condizioni_default" or "genera_combinazioni_default". comunica is invoked directly, so
		/// the owner subscribes before the menus are used.
		/// </summary>
		public delegate void Communicate(string action, string tag, Object obj);
		private Communicate comunica;
		public event Communicate CommunicateEvent
		{
			// Synchronized takes a lock on this instance, so adding and removing handlers from
			// several threads cannot lose a subscription.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.comunica += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.comunica -= value;
			}
		}

		public XmlNode xmlCombinazioniCarico;
		/// <summary>
		/// Index i of this list is row i of the grid and also index i of every combination's
		/// coeff_comb array, so order must match between the two lists.
		/// </summary>
		public List<clCondizioneCarico> Condizioni_Carico=new List<clCondizioneCarico>();
		/// <summary>
		/// Combination j is shown in grid column j+2; columns 0 and 1 hold the condition
		/// description and load duration.
		/// </summary>
		public List<clCombinazioneCarico> Combinazioni_Carico=new List<clCombinazioneCarico>();

		/// <summary>
		/// Cleared by grid edits and by a CSV import, set again by a successful salva_dati; chiudi,
		/// calcola and FormClosing read it to decide whether to prompt.
		/// </summary>
		public bool saved = true;
		/// <summary>
		/// Read when the form is constructed, so a later change to frmMain.ArchivioComponentiFile
		/// does not reach an existing form.
		/// </summary>
		public string ArchivioComponentiFile = frmMain.ArchivioComponentiFile;

		/// <summary>
		/// The form is hidden while menus and grid are built, and any exception is swallowed so the
		/// form is still shown, possibly empty.
		/// </summary>
		void FrmDataLoad(object sender, EventArgs e)
		{
			this.Visible = false;
			try {
				if (modo == "test") {
					carica_archivio_componenti("test");
				}
				this.WindowState =  FormWindowState.Maximized;
				this.splitContainer1.Panel2Collapsed = true;
				imposta_mnuTop(modo);
				// The menu setup above only matches the exact string "archivio_componenenti", so
				// with a suffixed mode the grid is filled but the three archive buttons stay
				// hidden.
				if (modo.StartsWith("archivio_componenenti")) {
					string newmode = modo.Replace("archivio_componenenti_", "");
					carica_archivio_componenti(newmode);
				}
				// In this mode the 100x100 size is only a starting value;
				// carica_combinazioni_carico resizes the form to fit the matrix.
				if (modo == "combinazioni_carico") {
					this.WindowState = FormWindowState.Normal;
					int width = 100;
					int height = 100;
					this.Size = new Size(width, height);
					carica_combinazioni_carico();
					this.splitContainer1.Panel2Collapsed = true;
				}
			} catch {
			}
			this.Visible = true;
		}
		
		private void carica_archivio_componenti(string archivio) {
			// carica gli archivi di default componenti (angolari, ancoranti, tenditori)
			dataGridView1.ColumnCount = 0;
			dataGridView1.RowCount = 1;
			
			XmlNode nodo_archivio = func_xml_archivio_componenti_apri(archivio);
			if (nodo_archivio == null) {
				return;
			}

			// The first child with tv='1' doubles as the schema: its marked nodes set the column
			// count and captions.
			XmlNode nodo_tipo_schema = nodo_archivio.SelectSingleNode("*[@tv='1']");
			if (nodo_tipo_schema == null) return;

			dataGridView1.ColumnCount = nodo_tipo_schema.SelectNodes("*/*[@pg='1']").Count;
			// arr_lin is reused for every row, so when a record has fewer marked nodes than the
			// schema, the cells it lacks repeat the previous row's values.
			string[] arr_lin = new string[dataGridView1.ColumnCount];

			int i= 0;
			for (i = 0; i < dataGridView1.ColumnCount; i++) {
				string caption = "";
				XmlNode nodo = nodo_tipo_schema.SelectNodes("*/*[@pg='1']")[i];
				if (nodo.Attributes.GetNamedItem("caption") != null) {
					caption = nodo.Attributes.GetNamedItem("caption").Value;
				}
				arr_lin[i] = caption;
			}
			dataGridView1.Rows.Add(arr_lin);

			int row = 1;
			// This selects the same set as the schema node, so the schema node itself also becomes
			// the first data row.
			foreach (XmlNode nodo_valori in nodo_archivio.SelectNodes("*[@tv='1']")) {
				for (i = 0; i < dataGridView1.ColumnCount; i++) {
					string ToolTipText = "";
					XmlNode nodo_ptr = nodo_valori.SelectNodes("*/*[@pg='1']")[i];
					if (nodo_ptr != null) {
						arr_lin[i] = nodo_ptr.InnerText;
						ToolTipText = "";
						if (nodo_ptr.Attributes.GetNamedItem("descr") != null) {
							ToolTipText = nodo_ptr.Attributes.GetNamedItem("descr").Value;
						}
						// The tooltip comes from the node's descr attribute and is set on row
						// index row before that record's values are added.
						dataGridView1.Rows[row].Cells[i].ToolTipText = ToolTipText;
					}
				}
				dataGridView1.Rows.Add(arr_lin);
				row++;
			}
			dataGridView1.AutoResizeColumns();
			dataGridView1.ShowCellToolTips = true;
		}
		
		/// <summary>
		/// Rebuilds the whole matrix from the two lists, so it is called again after each delete,
		/// duplicate or import to keep the grid and lists in step.
		/// </summary>
		private void carica_combinazioni_carico() {
			dataGridView1.ColumnCount = 0;
			dataGridView1.RowCount = 1;
			
			if (this.Combinazioni_Carico==null) return;
			if (this.Condizioni_Carico==null) return;
			
			int nr_comb=this.Combinazioni_Carico.Count;
			int nr_cond=this.Condizioni_Carico.Count;

			dataGridView1.ColumnCount = nr_comb+2;
			dataGridView1.RowCount = nr_cond;

			int i=0;
			for (i=0; i< nr_cond; i++) {
				dataGridView1.Rows[i].Cells[0].Value = this.Condizioni_Carico[i].descrizione;
			}
			
			// durata delle condizioni di carico
			for (i=0; i< nr_cond; i++) {
				// Arr_durate_carico turns the numeric durata into a display label; a durata
				// outside that array throws here.
				dataGridView1.Rows[i].Cells[1].Value = Condizioni_Carico[i].carico.Arr_durate_carico[ this.Condizioni_Carico[i].carico.durata ];
			}
			
			dataGridView1.Columns[1].Name = "durata carico";
			for (i=2; i < dataGridView1.Columns.Count; i++) {
				// Combination columns are named by position, so column 2 is "1", column 3 is "2",
				// and so on, regardless of each combination's numero.
				dataGridView1.Columns[i].Name = (i-1).ToString();
			}

			// imposta valori di combinazione
			for (int j=0; j<nr_comb; j++) {
				// A failure for one combination, such as a coefficient array longer than the row
				// count, is swallowed and leaves that column partly filled.
				try {
					clCombinazioneCarico c = this.Combinazioni_Carico[j];
					for (int k=0; k< c.coeff_comb.Length; k++) {
						// The n2 format gives two decimals with the current culture's separators,
						// for example 1.5 becomes "1.50".
						string s = string.Format("{0:n2}", c.coeff_comb[k]);
						dataGridView1.Rows[k].Cells[j+2].Value = s;
					}
				} catch {}
				dataGridView1.Columns[1+j+1].Width = 30;
			}

			// dimensiona datagridview
			int colonne = dataGridView1.ColumnCount;
			// Height grows with the number of conditions plus a fixed 200 for menus and status
			// bar.
			int altezza=this.Condizioni_Carico.Count * dataGridView1.Rows[0].Height+200;
			int width = dataGridView1.Columns[0].Width;
			if (this.Combinazioni_Carico.Count > 0) {
				width += this.Combinazioni_Carico.Count * dataGridView1.Columns[1].Width + 20;
			}
			// Width is clamped to 500..1000: with a 100-wide first column, 100-wide combination
			// columns and 3 combinations, 100+300+20=420 becomes 500.
			width = Math.Min(Math.Max(width, 500), 1000);
			this.Size=new Size(width, altezza);

			// dimensiona colonne
			dataGridView1.AutoResizeColumns();
			dataGridView1.ShowCellToolTips = true;
		}

		/// <summary>
		/// Returns the child of the document's last top-level node whose name equals archivio, or
		/// null when the file is missing, the document is empty or no such child exists; Load
		/// errors are thrown to the caller.
		/// </summary>
		private XmlNode func_xml_archivio_componenti_apri(string archivio) {
			XmlDocument doc = new XmlDocument();

			if (File.Exists(ArchivioComponentiFile)==false) {
				MessageBox.Show("Nessun archivio componenti trovato");
				return null;
			}
			doc.Load(ArchivioComponentiFile);
			
			XmlNode nodo = doc.LastChild;
			if (nodo==null) return null;
				
			return nodo.SelectSingleNode(archivio);
		}
		
		/// <summary>
		/// Hides every item of both top menus first, so only the items set up for the current mode
		/// stay visible; item positions are fixed, so the designer's item order matters.
		/// </summary>
		private void imposta_mnuTop(string mode) {
			for (int i=0; i<msTop.Items.Count; i++) {
				msTop.Items[i].Visible=false;
			}
			menuStrip1.Visible=false;

			if (mode=="archivio_componenenti") {
				msTop.Items[0].Visible	= true;
				msTop.Items[0].Text		= "angolari";
				msTop.Items[0].Tag		= "load_archivio_angolari";

				msTop.Items[1].Visible	= true;
				msTop.Items[1].Text		= "ancoranti mecc.";
				msTop.Items[1].Tag		= "load_archivio_angolari_mecc";
				
				msTop.Items[2].Visible	= true;
				msTop.Items[2].Text		= "ancoranti chim.";
				msTop.Items[2].Tag		= "load_archivio_angolari_chim";
			}
			
			try {
				if (mode=="combinazioni_carico") {
					int ii=0;

					msTop.Items[ii].Visible	= true;
					msTop.Items[ii].Text	= "calcola";
					msTop.Items[ii].Tag		= "calcola";
					ii++;
				
					msTop.Items[ii].Visible	= true;
					msTop.Items[ii].Text	= "salva";
					msTop.Items[ii].Tag		= "salva_combinazioni";
					ii++;
				
					msTop.Items[ii].Visible	= true;
					msTop.Items[ii].Text	= "chiudi";
					msTop.Items[ii].Tag		= "chiudi";
					
					// These tags are what Menu1ItemClicked compares against, so the two
					// default-regeneration items do nothing in other modes.
					menuStrip1.Items[0].Tag	= "genera_condizioni_default";
					menuStrip1.Items[1].Tag	= "genera_combinazioni_default";
					
					toolStripDropDownButton1.Visible=true;
					toolStripDropDownButton1.Text="export/import combinazioni";
					
					toolStripDropDownButton1.DropDownItems[0].Visible=true;
					toolStripDropDownButton1.DropDownItems[0].Text="esporta in formato csv";
					toolStripDropDownButton1.DropDownItems[0].Tag="combinazioni_export";
					toolStripDropDownButton1.DropDownItems[0].ToolTipText="esporta le combinazioni di calcolo in formato csv";

					toolStripDropDownButton1.DropDownItems[1].Visible=true;
					toolStripDropDownButton1.DropDownItems[1].Text="importa da csv";
					toolStripDropDownButton1.DropDownItems[1].Tag="combinazioni_import";
					toolStripDropDownButton1.DropDownItems[1].ToolTipText="importa le combinazioni di calcolo da file in formato csv";
					
					menuStrip1.Visible=true;
				}

			} catch (Exception err) {
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// A left click on cell content hides a context menu that MouseDown may have shown.
		/// </summary>
		void DataGridView1CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			this.contextMenuStrip1.Visible=false;
		}
		void DataGridView1MouseDown(object sender, MouseEventArgs e)
		{
			// The menu is filled from the current cell, not from the cell under the pointer, so
			// the user must select a cell before right-clicking.
			if (e.Button!=System.Windows.Forms.MouseButtons.Right) return;
			int col=-1, row=-1;
			if (dataGridView1.CurrentCell!=null) {
				col=dataGridView1.CurrentCell.ColumnIndex;
				row=dataGridView1.CurrentCell.RowIndex;
			}
			if (modo == "combinazioni_carico") {
				compila_contexMenuStrip(modo, col, row);
				this.contextMenuStrip1.Visible=true;
			}
		}
		/// <summary>
		/// Only combinations mode writes back: column 0 updates the condition description, columns
		/// from 2 update coefficients, and column 1 (duration) is not read back.
		/// </summary>
		void DataGridView1CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			int col=e.ColumnIndex;
			int row=e.RowIndex;
			string val=dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

			if (modo == "combinazioni_carico") {

				// descrizione delle condizioni di carico
				if (col==0) {
					try {
						this.Condizioni_Carico[row].descrizione = val;
						this.saved = false;
					} catch {}
				}
			
				// valori dei coeff delle combinazioni di carico
				if (col > 1) {
					double d=0;
					try {
						// double.Parse uses the current culture; text that does not parse is left
						// in the cell and the model keeps its old coefficient.
						d=double.Parse(val);
						this.Combinazioni_Carico[col-2].coeff_comb[row]=d;
						// Rewriting the cell puts the value into the same two-decimal form used
						// when the grid is loaded.
						dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = string.Format("{0:n2}", d);
						this.saved = false;
					} catch {}
				}
				
				if (col==0) {
					try {
						this.Condizioni_Carico[row].descrizione = val.Trim();
					} catch {}
				}
			}
		}

		/// <summary>
		/// Reuses the four designer context items by position, rewriting their text and tag for the
		/// clicked area; MsContextMenu_ItemClicked acts on those tags.
		/// </summary>
		private void compila_contexMenuStrip(string mode, int col, int row) {
			// mode = archivio_componenenti_angolari - archivio_componenenti_angolari_mecc - archivio_componenenti_angolari_chim

			int i=0;
			for (i=0; i<contextMenuStrip1.Items.Count; i++) {
				contextMenuStrip1.Items[i].Visible=false;
			}

			// righe combinazioni
			// colonna 0 descrizioni, 1 durate, da 2 le combinazioni
			if (modo=="combinazioni_carico" && col > 1 && row >= 0) {
				int j=0;

				contextMenuStrip1.Items[j].Visible=true;
				contextMenuStrip1.Items[j].Text="elimina combinazione";
				contextMenuStrip1.Items[j].Tag="elimina_combinazione";
				j++;

				// The toggle item offers the opposite of the combination's current state, so
				// attiva equal to 0 shows "attiva".
				string testo="disattiva", tag="disattiva_combinazione";
				if (this.Combinazioni_Carico[col-2].attiva==0) {
					testo="attiva";
					tag="attiva_combinazione";
				}
				contextMenuStrip1.Items[j].Visible=true;
				contextMenuStrip1.Items[j].Text=testo + " combinazione";
				contextMenuStrip1.Items[j].Tag=tag;
				j++;

				contextMenuStrip1.Items[j].Visible=true;
				contextMenuStrip1.Items[j].Text="duplica combinazione";
				contextMenuStrip1.Items[j].Tag="duplica_combinazione";
				j++;

				contextMenuStrip1.Items[j].Visible=true;
				contextMenuStrip1.Items[j].Text="crea nuova combinazione";
				contextMenuStrip1.Items[j].Tag="crea_combinazione";
			}

			// colonne condizioni
			if (modo=="combinazioni_carico" && col==0 && row >= 0) {
				// Rows past the last condition, such as the grid's new-row line, show no items.
				if (row >= this.Condizioni_Carico.Count) return;

				int j=0;
				contextMenuStrip1.Items[j].Visible=true;
				contextMenuStrip1.Items[j].Text="elimina condizione";
				contextMenuStrip1.Items[j].Tag="elimina_condizione";
				j++;

				string testo="disattiva", tag="disattiva_condizione";
				if (this.Condizioni_Carico[row].attiva==0) {
					testo="attiva";
					tag="attiva_condizione";
				}
				contextMenuStrip1.Items[j].Visible=true;
				contextMenuStrip1.Items[j].Text=testo + " condizione";
				contextMenuStrip1.Items[j].Tag=tag;
				j++;

				contextMenuStrip1.Items[j].Visible=true;
				contextMenuStrip1.Items[j].Text="duplica combinazione";
				contextMenuStrip1.Items[j].Tag="duplica_combinazione";
				j++;

				contextMenuStrip1.Items[j].Visible=true;
				contextMenuStrip1.Items[j].Text="crea nuova combinazione";
				contextMenuStrip1.Items[j].Tag="crea_combinazione";
			}

		}
		/// <summary>
		/// Handles the top toolbar by tag; with unsaved changes Cancel leaves the form open and
		/// does nothing else.
		/// </summary>
		void Msmenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag==null) return;
			
			string tag = e.ClickedItem.Tag.ToString();
			
			if (tag=="salva_combinazioni") {
				salva_dati(modo);
			}
			
			if (tag=="chiudi" && modo == "combinazioni_carico") {
				if (!this.saved) {
					DialogResult res = MessageBox.Show("Vuoi salvare le modifiche?", "salva", MessageBoxButtons.YesNoCancel);
					if (res == DialogResult.No) {
						// Setting saved first stops FrmDataFormClosing from asking a second time,
						// so the edits are dropped.
						this.saved = true;
						Close();
					}
					if (res == DialogResult.Yes) {
						// salva_dati sets saved only if both notifications succeed; otherwise
						// Close goes through FrmDataFormClosing, which asks again.
						salva_dati(modo);
						Close();
					}
				} else {
					Close();
				}
			}
			
			if (tag == "calcola") {
				if (!this.saved) {
					DialogResult res = MessageBox.Show("Vuoi salvare le modifiche?", "salva", MessageBoxButtons.YesNoCancel);
					if (res == DialogResult.No) {
						this.saved = true;
						// The owner is told to recalculate before this form closes; the unsaved
						// edits in the lists are not saved first.
						this.comunica("calcola", "", null);
						Close();
					}
					if (res == DialogResult.Yes) {
						salva_dati(modo);
						this.comunica("calcola", "", null);
						Close();
						return;
					}
				} else {
					this.comunica("calcola", "", null);
					Close();
				}
			}
		}
		
		/// <summary>
		/// Both default-regeneration actions discard unsaved edits without asking, hand the request
		/// to the owner and close the form.
		/// </summary>
		void Menu1ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag==null) return;
			
			string tag = e.ClickedItem.Tag.ToString();		

			if (tag=="genera_combinazioni_default") {
				this.saved=true;
				this.comunica(tag, "", null);
				Close();
			}
			if (tag=="genera_condizioni_default") {
				this.saved=true;
				this.comunica(tag, "", null);
				Close();
			}
		}

		/// <summary>
		/// Reads a CSV whose first line lists combination numbers and whose further lines each hold
		/// a condition description followed by one coefficient per combination, then replaces
		/// Combinazioni_Carico only if the conditions match the project's.
		/// </summary>
		void combinazioni_import() {
			OpenFileDialog ofd=new OpenFileDialog();
			
			ofd.Filter = "csv("+"*.csv)|*.csv";
			ofd.InitialDirectory=frmMain.Progetto.DirWork;
			// A cancelled dialog leaves FileName empty, which the File.Exists check below turns
			// into a silent return.
			ofd.ShowDialog();
			string filename=ofd.FileName;
			
			if (!File.Exists(filename)) return;
			
			// verifica se il file è apribile
			bool errore = true;
			try {
				// Opening and closing a reader first lets a locked or unreadable file be reported
				// on its own before any parsing.
				using (StreamReader check = new StreamReader(filename))
				{
					check.Close();
					check.Dispose();
				}
				errore = false;
			} catch (Exception e) {
				MessageBox.Show("Impossibile aprire il file \n " + filename + "\n\n" + e.Message, "apertura file csv", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			
			if (errore) return;
			
			errore = true;
			
			try {
				StreamReader file;
				using (file=new StreamReader(filename)) {
					errore = false;
					
					string values = file.ReadLine();
					
					if (values==null) return;
					// Doubled separators are collapsed before splitting, so ";1;;2" reads as the
					// two combinations 1 and 2.
					values=values.Replace(";;", ";");
					string[] arr=values.Split(';');
					
					int nr_comb=0, nr_cond=0, i=0, j=0;
					string s="";
					double d=0;
					List<clCombinazioneCarico> combs = new List<clCombinazioneCarico>();
					clCombinazioneCarico comb = new clCombinazioneCarico();
					List<clCondizioneCarico> conds = new List<clCondizioneCarico>();
					clCondizioneCarico cond = new clCondizioneCarico();
					
					// Field 0 of the header is the empty corner above the descriptions; numbers
					// are read until the first blank field, and a number that converts to 0 takes
					// its position in the list instead.
					for (i=1; i<arr.Length; i++) {
						s = arr[i].Trim();
						if (s=="") break;
						comb=new clCombinazioneCarico();
						comb.numero=clFunctionsGen.func_converti_string_to_int(s);
						combs.Add(comb);
						if (comb.numero==0) comb.numero=combs.Count;
					}
					
					if (combs.Count==0) {
						s="Attenzione! Non sono state individuate combinazioni di carico nel file " + filename + ".\n";
						s= s + "\nVerificare i dati inseriti.";
						MessageBox.Show(s, "import combinazioni da csv", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					
					nr_comb=combs.Count;
					nr_cond=this.Condizioni_Carico.Count;
					
					// With no conditions in the project there is nothing to match, so the import
					// stops without a message.
					if (nr_cond==0) return;
					
					double[,] arr_d = new double[nr_cond, nr_comb];
					
					int r=0, k=0;
					
					while (values!=null) {
						values=file.ReadLine();
						if (values==null || values.Trim()=="") break;

						arr=values.Split(';');
						if (values.Length < combs.Count) break;
						s=arr[0].Trim();
						if (s=="") break;

						cond=new clCondizioneCarico();
						cond.descrizione = s;
						conds.Add(cond);
						cond.numero=conds.Count;
						k=0;
						
						// Coefficients beyond the number of header combinations are ignored; arr_d
						// rows are conditions and columns are combinations.
						for (i=1; i<arr.Length; i++) {
							s = arr[i].Trim();
							if (s=="" || i>combs.Count) break;
							d = clFunctionsGen.func_converti_string_to_db(s);
							arr_d[r,k++]=d;
						}
						r++;
						
						// Reading stops once as many rows as project conditions are read, so extra
						// lines in the file are ignored.
						if (conds.Count>=nr_cond) break;
					}
					if (conds.Count!=nr_cond) {
						s="Attenzione! Il numero di condizioni di carico presenti nel file " + filename ;
						s= s + " non corrisponde a quelle del progetto.\n";
						s= s + "\nVerificare i dati inseriti.";
						MessageBox.Show(s, "import combinazioni da csv", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					
					for(i=0; i<nr_cond; i++) {
						// Conditions are matched by position, comparing trimmed descriptions
						// without regard to case.
						if (conds[i].descrizione.Trim().ToLower() != Condizioni_Carico[i].descrizione.Trim().ToLower()) {
							s="Attenzione! La condizione num. " + (i+1).ToString() + " del progetto non corrisponde con quella nel file csv:\n";
							s=s + "\n  - progetto -> " + Condizioni_Carico[i].descrizione + "\n";
							s=s + "\n  - file csv -> " + conds[i].descrizione + "\n";
							s=s + "\nL'import verrà annullato.\n Verificare i dati inseriti.";
							MessageBox.Show(s, "import combinazioni da csv", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
					// The combinations are rebuilt from scratch, numbered 1..n in file order, so
					// the numbers in the header line are discarded.
					combs=new List<clCombinazioneCarico>();
					try {
						for (i=0; i<nr_comb; i++) {
							
							comb=new clCombinazioneCarico();
							combs.Add(comb);
							comb.numero=combs.Count;
							comb.idurata_car_min=0;
							comb.tipo=0;
							comb.coeff_comb = new double[nr_cond];
							for (j=0; j<nr_cond; j++) {
								comb.coeff_comb[j] = arr_d[j, i];
								// Only conditions with a nonzero coefficient count: tipo follows
								// the last such condition of type 1 or 2, a combinazione_tipo of 2
								// forces 1, and idurata_car_min takes the largest durata, so
								// coefficients 1.3, 0, 1.5 over durations 0, 2, 1 give 1.
								if (comb.coeff_comb[j]!=0) {
									cond=Condizioni_Carico[j];
									if (Condizioni_Carico[j].tipo==1) {
										comb.tipo = 1;
									}
									if (Condizioni_Carico[j].tipo==2) {
										comb.tipo=2;
									}
									if (cond.carico.combinazione_tipo==2) {
										comb.tipo=1;
									}
									if (Condizioni_Carico[j].carico.durata > comb.idurata_car_min) {
										comb.idurata_car_min = Condizioni_Carico[j].carico.durata;
									}
								}
							}
						}
						errore=false;
					} catch (Exception exBuildCombs) {
						MessageBox.Show("Errore in fase di import dei dati.\n\n" + exBuildCombs.Message, "import combinazioni da csv", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					
					if (errore) return;
					
					// The new list replaces the old one entirely and the form is marked unsaved;
					// the change reaches the owner only when it is saved.
					this.Combinazioni_Carico=new List<clCombinazioneCarico>();
					this.Combinazioni_Carico=combs;
					this.saved = false;
					s="Import combinazioni di carico dal file \n - " + filename + " \n eseguita correttamente. \n";
					s = s + "\nSono state trovate " + nr_comb.ToString() + " combinazioni di carico.";
					MessageBox.Show(s, "import combinazioni da csv", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					carica_combinazioni_carico();
				}
				
			} catch (Exception ex) {
				MessageBox.Show("Errore in fase di import dei dati.\n\n" + ex.Message, "import combinazioni da csv", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		
		/// <summary>
		/// Writes the layout that combinazioni_import reads: a header of combination numbers after
		/// an empty first field, then one line per condition with its description and its
		/// coefficients, each field ending in ";".
		/// </summary>
		void combinazioni_export() {
			SaveFileDialog sf=new SaveFileDialog();
			sf.DefaultExt = "csv";
			sf.Filter = " file csv (*.csv)|*.csv";
			sf.RestoreDirectory = true;
			sf.Title = "export csv combinazioni carico";
			sf.InitialDirectory=frmMain.Progetto.DirWork;
			sf.FileName="combinazioni_calcolo_kip.csv";
			if (sf.ShowDialog() != DialogResult.OK) return;
			
			if (sf.FileName == null) return;
			if (sf.FileName=="") return;
			
			string filename=sf.FileName;
			string line="";
			int i=0;
			using (StreamWriter sw = new StreamWriter(filename))
			{
				// prima riga indici condizioni di carico
				line=";";
				for (i=0; i < this.Combinazioni_Carico.Count; i++) {
					line = line + this.Combinazioni_Carico[i].numero.ToString();
					if (i < this.Combinazioni_Carico.Count) { line = line + ";"; }
				}
				sw.WriteLine(line);
				bool errore = false;
				
				// righe successive condizioni di carico
				for (i=0; i < this.Condizioni_Carico.Count && !errore; i++ ) {
					clCondizioneCarico c = this.Condizioni_Carico[i];
					line = c.descrizione + ";";
					foreach (clCombinazioneCarico comb in this.Combinazioni_Carico) {
						// Every combination must have exactly one coefficient per condition; on
						// the first mismatch writing stops, leaving the lines already written in
						// the file.
						if (comb==null || comb.coeff_comb.Length != this.Condizioni_Carico.Count) {
							errore = true;
							break;
						}
						// Coefficients use double's default ToString for the current culture, not
						// the two-decimal grid format.
						line = line + comb.coeff_comb[i] + ";";
					}
					if (!errore) sw.WriteLine(line);
				}
				sw.Close();
				
				if (errore) {
					line="Errore in fase di creazione del file csv delle combinazioni di carico.\n\n";
					line = line + "Contattare l'assistenza tecnica allo 000 0000000 o inviare il file del progetto a info@assistenza.example";
					MessageBox.Show(line, "export combinazioni di calcolo", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
		}
		
		/// <summary>
		/// Any close with unsaved changes, including the window's close button, asks here; Cancel
		/// keeps the form open.
		/// </summary>
		void FrmDataFormClosing(object sender, FormClosingEventArgs e)
		{
			if (!this.saved) {
				DialogResult res = MessageBox.Show("Vuoi salvare i dati prima di uscire?", "warning",  MessageBoxButtons.YesNoCancel);
				if (res==DialogResult.Yes) {
					salva_dati(modo);
					e.Cancel=false;
				}
				if (res==DialogResult.No) {
					e.Cancel=false;
				}
				if (res==DialogResult.Cancel) {
					e.Cancel=true;
				}
			}
		}
		
		/// <summary>
		/// Only combinations mode has data to save: conditions and combinations go to the owner as
		/// two separate notifications, and saved is set only after both return without an
		/// exception.
		/// </summary>
		private void salva_dati(string mode) {
			if (mode == "combinazioni_carico") {
				object obj=this.Condizioni_Carico;
				try {
					this.comunica("salva_combinazioni", "condizioni", obj);
					obj=this.Combinazioni_Carico;
					this.comunica("salva_combinazioni", "combinazioni", obj);
					this.saved = true;
				} catch (Exception) {
					MessageBox.Show("Impossibile salvare le modifiche\n " );
				}
			}
		}

		void ContextMenuStrip1Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
		/// <summary>
		/// Acts on the current cell's column, where column 2 is combination 0; errors from a bad
		/// index are swallowed.
		/// </summary>
		void MsContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag==null) return;
			
			string tag=e.ClickedItem.Tag.ToString();
			
			int col=-1, row=-1;
			if (dataGridView1.CurrentCell!=null) {
				col=dataGridView1.CurrentCell.ColumnIndex;
				row=dataGridView1.CurrentCell.RowIndex;
			}
			
			if (tag == "attiva_combinazione" && col>1) {
				try {
					dataGridView1.Columns[col].Frozen =false;
					this.Combinazioni_Carico[col-2].attiva = 1;
					dataGridView1.Refresh();
				} catch {}
			}
			if (tag == "disattiva_combinazione" && col>1) {
				try {
					// Freezing a column in a DataGridView also freezes every column to its left,
					// and the column becomes read-only.
					dataGridView1.Columns[col].Frozen = true;
					dataGridView1.Columns[col].ReadOnly = true;
					dataGridView1.Refresh();
					this.Combinazioni_Carico[col-2].attiva = 0;
				} catch {}
			}
			
			if (tag=="elimina_combinazione" && col>1) {
				try {
					// Removing a combination shifts all later columns left by one and redraws the
					// grid; the numero of the others is not changed.
					this.Combinazioni_Carico.RemoveAt(col-2);
					carica_combinazioni_carico();
				} catch {}
			}
			
			if (tag=="duplica_combinazione" && col>1) {
				try {
					clCombinazioneCarico new_comb = new clCombinazioneCarico();
					// The duplicate gets a new number from get_num_new_combinazione, is filled
					// from the selected combination, and is appended as the last column.
					new_comb.numero = clFunctionsGen.get_num_new_combinazione(ref Combinazioni_Carico);
					clFunctionsGen.copia_combinazione(this.Combinazioni_Carico[col-2], new_comb, false, true);
					this.Combinazioni_Carico.Add(new_comb);
					carica_combinazioni_carico();
				} catch {}
			}
			
		}
		/// <summary>
		/// Dispatches the hidden-by-default export/import dropdown, made visible only in
		/// combinations mode, by the item tags set in imposta_mnuTop.
		/// </summary>
		void MsbottonMenuDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e==null) return;
			if (e.ClickedItem==null) return;
			if (e.ClickedItem.Tag==null) return;
			
			if (e.ClickedItem.Tag.ToString() == "combinazioni_export") {
				combinazioni_export();
				return;
			}
			if (e.ClickedItem.Tag.ToString() == "combinazioni_import") {
				combinazioni_import();
				return;
			}
		}
	}
}
