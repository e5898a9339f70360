/*
 * Lets the user pick a saved project file, lists the unioni it contains and forwards the checked
 * ones to a subscriber of CommunicateEvent. apri_progetto checks frmMain.Auth, optionally decrypts
 * the file into frmMain.DirTmp, validates the XML and fills ListRead. compila_TV then turns
 * ListRead into checkable nodes in TVOrig. Each check change rebuilds ListImported from the
 * checked nodes and mirrors it in TV_dest. importa_nel_progetto sends the source path and the
 * chosen node names as one pipe-delimited string and sets bimported. FormClosing uses bimported to
 * decide whether to offer the import before the form closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmImportProgetto : Form
    {
        // variabili globali di uso generale
        #region variabili_globali

        public string GlobalMode = "";
        /// <summary>
        /// Pairs of [numero, display name] read from the source project; compila_TV builds one
        /// TVOrig child per entry, and apri_progetto replaces the list on each successful parse.
        /// </summary>
        public List<string[]> ListRead = new List<string[]>();
        /// <summary>
        /// Pairs of [tree node name, tree node text] for the checked source nodes;
        /// List_da_importare and importa_selezionati replace it on every call, so it only reflects
        /// the latest check state.
        /// </summary>
        public List<string[]> ListImported = new List<string[]>();
        //servizio
        public string Progetto_orig = "";
        /// <summary>
        /// Set by action; no code here reads it back.
        /// </summary>
        public string Progetto_dest = "";
        /// <summary>
        /// False until importa_nel_progetto has raised the event successfully; compila_TV_dest sets
        /// it back to false for each row it shows, so new selections prompt again on close.
        /// </summary>
        public bool bimported;
        #endregion

        /// <summary>
        /// Signature of the message sent to the host: an action keyword, a string payload and an
        /// optional object, which this form always passes as null.
        /// </summary>
        public delegate void Communicate(string action, string tag, object obj);
        public event Communicate CommunicateEvent;

        /// <summary>
        /// Constructor
        /// </summary>
        public frmImportProgetto()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Manages apriProgetto click
        /// </summary>
        private void apriProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // apri da file
            bool apri = apri_progetto("", "");
            // The tree is rebuilt only when the project was read; on any refusal or error TVOrig
            // keeps its previous content.
            if (apri)
            {
                // compila il treeview
                compila_TV();
            }
        }

        /// <summary>
        /// initializes the handler for all unioni
        /// </summary>
        /// <param name="tipoimport"> tipo di import</param>
        public void action (string tipoimport, string proj_dest) 
        {
            // Stored before the type check, so it is updated even when tipoimport matches neither
            // branch.
            Progetto_dest = proj_dest;
            // Only "unioni" or an empty string reset the form; any other value leaves trees, lists
            // and page as they were.
            if (tipoimport == "unioni" || tipoimport == "")
            {
                // An empty mode selects the help text about the two numbered menu steps.
                WB_compila("");
                // Both lists are emptied here, so compila_TV draws only the root node and the
                // caption still shows whatever Progetto_orig held before.
                ListRead = new List<string[]>();
                ListImported = new List<string[]>();
                // compila il treeview
                compila_TV();
                
                // The argument 1 clears the children of any existing destination root, and because
                // ListImported is empty the destination ends up with just its root.
                compila_TV_dest(1);
            }
        }
        /// <summary>
        /// Apre il file selezionato all'utente. 
        /// Permette di indicare il percorso da cui aprire il file .kleg desiderato.
        /// </summary>
        /// <param name="tipo">Estensione file voluta (*.kleg)</param>
        /// <returns> Il percorso del file individuato</returns>
        private string apri_file(string tipo)
        {
            // Cattura in una stringa l'estensione del file da aprire
            String ext = "kleg";
            // Crea il filtro per tipo di file
            String filt = "Progetto Legno (*." + ext + ")|*." + ext;
            // Impone un titolo alla maschera di ricerca
            String tit = "apri progetto legno";

            // imposta l'eventuale estensione voluta per la ricerca
            if (tipo == "")
                tipo = ext;
            // The tipo argument only sets DefaultExt; the filter always allows only the kleg
            // extension.
            OpenFileDialog ofdlg = new OpenFileDialog();

            //// fa in modo che Nuovo Tipo sia sempre l'estensione predefinita in caso di salva
            ofdlg.DefaultExt = tipo;

            // imposta il nome file di default
            ofdlg.FileName = "";

            // imposta il filtro
            ofdlg.Filter = filt;

            // Restores the process working directory after the dialog closes, so relative paths
            // used elsewhere are not moved by the user's browsing.
            ofdlg.RestoreDirectory = true;

            // imposta il titolo della maschera di ricerca
            ofdlg.Title = tit;
            // The dialog result is ignored; on Cancel FileName stays at the empty string set
            // above, and the caller's File.Exists check rejects it.
            ofdlg.ShowDialog();

            // Returns the full path chosen, or an empty string when nothing was chosen.
            return ofdlg.FileName;
        }

        /// <summary>
        /// compila la pagina
        /// </summary>
        /// <param name="mode"> modo di visualizzazione della pagina</param>
        private void WB_compila(string mode)
        {
            // Resets the browser before the new page is written, so no earlier content stays
            // visible.
            WB1.Navigate("about:blank");
            if (WB1.Document != null) WB1.Document.OpenNew(true); // no document where the browser has no engine (Mono)

            string strToInsert;
            XmlDocument doc = new XmlDocument();
            XmlElement el, el2;

            // root
            XmlElement root = doc.CreateElement("html");
            doc.AppendChild(root);
            // HEAD
            XmlElement head = doc.CreateElement("head");
            root.AppendChild(head);
            // stile
            XmlNode style_el = doc.CreateElement("style");
            head.AppendChild(style_el);

            //---------------------------------------------------------------
            //INIZIO CFG
            //---------------------------------------------------------------
            strToInsert = "h1 {font: 14px Verdana, Arial, Helvetica, sans-serif;padding: 1px 2px 2px 5px;color:black;margin:0}";
            // The CSS rules are joined with no separator; each rule ends in a closing brace, so
            // the stylesheet stays valid.
            strToInsert = strToInsert + "h2 {font: 12px Verdana, Arial, Helvetica, sans-serif;padding: 5px 2px 2px 2px;color:#4F6F80;margin:0;font-weight:bold}";
            strToInsert = strToInsert + "p {font: 10px Verdana, Arial, Helvetica, sans-serif;padding: 10px 2px 2px 2px;color:black;margin:0}";
            strToInsert = strToInsert + "td, th {font: 10px Verdana, Arial, Helvetica, sans-serif;padding: 10px 2px 2px 2px;color:black;margin:0}";
            strToInsert = strToInsert + "table, th, td {border-collapse: collapse;}";
            strToInsert = strToInsert + "tr {border-bottom: 1px dotted black;}";
            strToInsert = strToInsert + "td#marked {color:#C00000;font-weight:bold;}";
            strToInsert = strToInsert + "td#red {color:#cc0000;font-weight:bold;}";
            strToInsert = strToInsert + "td#black {color:black;font-weight:bold;}";
            strToInsert = strToInsert + "td#green {color:#006600;font-weight:bold;}";

            ((XmlElement)style_el).SetAttribute("type", "text/css");
            // InnerText escapes the CSS as XML text; the rules contain no markup characters, so
            // they reach the browser unchanged.
            style_el.InnerText = strToInsert;

            XmlElement body = doc.CreateElement("BODY");
            root.AppendChild(body);
            // Any other mode gives a page with styles and an empty body.
            if (mode == "" || mode == "import_unioni_help")
            {
                el2 = doc.CreateElement("h2");
                body.AppendChild(el2);
                el2.InnerText = "IMPORT UNIONI DA ALTRO PROGETTO";
                el = doc.CreateElement("p");
                body.AppendChild(el);
                el.InnerText = "Per importare unioni da un altro progetto:\n";
                el.InnerText = el.InnerText + "1. Selezionare il progetto di origine e indicare quelle da importare\n";
                el.InnerText = el.InnerText + "2. Importare nel progetto le unioni selezionate\n";
            }
            // The "\n" inside the paragraph text becomes "<br>" only at this point, because
            // XmlDocument would keep them as plain newlines, which HTML folds into spaces.
            WB1.DocumentText = doc.InnerXml.Replace("\n", "<br>");
        }

        /// <summary>
        /// Returns true once the root element and type checks pass, even if reading single unioni
        /// later fails. Every other exit shows a message box and returns false, leaving ListRead
        /// and Progetto_orig unchanged. The globalMode argument is not read.
        /// </summary>
        private bool apri_progetto(string filename, string globalMode)
        {
            string TipoProgetto = "";
            List<string> cur1 = new List<string>();
            XmlNode unioni;
            string s1 = "";
            // Captured once so the ownership checks on daut (value 3) and InfoGen (value 1) below
            // use the same value as the check for 0.
            int n1 = frmMain.Auth;
            // se versione free non consente di aprire file esistenti
            if (frmMain.Auth == 0)
            {
                s1 = "Attenzione! La versione free non consente di aprire progetti esistenti.\n"
                + "(Potranno essere aperti con la versione demo 48h o con licenza)";
                MessageBox.Show(s1, "Warning versione demo",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // controlla se il file esiste 
            if (File.Exists(filename) == false)
            {
                // An empty or missing filename, as passed by both menu handlers, always leads to
                // the file dialog.
                filename = apri_file("");
            }
            // Also reached when the dialog was cancelled, since its empty path does not exist.
            if (File.Exists(filename) == false)
            {
                MessageBox.Show("Impossibile aprire il progetto.\n Il file è stato spostato o cancellato.");
                return false;
            }
            //decripto il progetto su tmp
            string DirTmp = frmMain.DirTmp;
            bool b_decrypt = false;
            // The decrypted copy always goes to this fixed name in the temp folder; the finally
            // block below deletes it once loading is done.
            string temp_filename_file = Path.Combine(DirTmp, "tmpOFA.kleg");
            string token_decrypt = filename;
            
            using (StreamReader sr = new StreamReader(filename))
            {
                sr.Close();
                sr.Dispose();
            }
            // A result of "1" sends the file through decryption; any other result is loaded
            // directly as XML.
            string SS = clFunctionsGen.file_check_if_encrypted(filename, "", "<?xml", 0, 0);
            // bExit starts true and only becomes false when decryption reports success and the
            // temp file exists, so a failed or throwing decrypt returns false.
            if (SS == "1")
            {
                bool bExit = true;
                try
                {
                    if (File.Exists(temp_filename_file))
                    {
                        File.Delete(temp_filename_file);
                    }
                    NorvaVio.clCripta CriptaUtil = new NorvaVio.clCripta();
                    if (File.Exists(temp_filename_file))
                    {
                        File.Delete(temp_filename_file);
                    }
                    // From here filename points at the temp copy, and token_decrypt keeps the path
                    // the user chose.
                    b_decrypt = CriptaUtil.DecryptFile(filename, temp_filename_file, DirTmp);
                    token_decrypt = filename;
                    filename = temp_filename_file;

                    // Both conditions are needed: a true return without an output file still
                    // counts as failure.
                    if (b_decrypt && File.Exists(temp_filename_file))
                    {
                        bExit = false;
                    }
                }
                catch (Exception excep)
                {
                    MessageBox.Show("Impossibile aprire il file (errore 8484):\n\n"
                    + excep.Message, "apertura file",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The exception message box and a silent decryption failure both end here with no
                // further message in the second case.
                if (bExit) return false;
            }

            XmlDocument doc = new XmlDocument();

            try
            {
                // Loads the temp copy for encrypted files and the original path otherwise.
                doc.Load(filename);
            }
            catch (Exception excep)
            {
                MessageBox.Show("Impossibile aprire il file:\n\n"
                + excep.Message, "apertura file",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Runs on success and on a load error alike, so filename goes back to the user's
                // path and the decrypted temp file is removed before any further check.
                filename = token_decrypt;
                if (File.Exists(temp_filename_file))
                {
                    File.Delete(temp_filename_file);
                }
            }
            // The document element must be named Progetto; any other root is refused with code
            // 001.
            XmlNode xNodeRoot = doc.SelectSingleNode("Progetto");
            if (xNodeRoot == null)
            {
                MessageBox.Show("Impossibile aprire il progetto. \n Err 001");
                return false;
            }
            XmlNode xNodeDaut = xNodeRoot.SelectSingleNode("daut");
            // The daut check runs only when Auth is 3 and the node exists; a missing or empty aui
            // attribute passes, and only a non-empty value that differs from frmMain.Auth_user_id
            // refuses the file.
            if (n1 == 3 && xNodeDaut != null)
            {
                string Aui = "";
                if (xNodeDaut.Attributes.GetNamedItem("aui") != null)
                {
                    Aui = xNodeDaut.Attributes.GetNamedItem("aui").Value;
                }
                // per utenti non med sw controlla se il progetto è di quell'utente
                if (Aui != "" && frmMain.Auth_user_id.ToString() != Aui)
                {
                    s1 = "Attenzione!\nIl progetto che si sta cercando di aprire è stato creato con un account diverso.\n\n"
                    + "Con la versione demo 48 h è possibile aprire solo progetti creati con lo stesso account.\n\n"
                    + "Contattare il supporto tecnico per ulteriori informazioni:\n"
                    + "tel (+39) 00 0000 0000\n"
                    + " mail assistenza@supporto.example";
                    MessageBox.Show(s1, "apertura progetto demo",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            XmlNode xNodeInfoGen = xNodeRoot.SelectSingleNode("InfoGen");
            if (xNodeInfoGen != null)
            {
                //controlla il tipo di licenza in uso
                if (n1 == 1)
                {
                    string Au = "";
                    if (xNodeInfoGen.Attributes.GetNamedItem("Au") != null)
                    {
                        Au = xNodeInfoGen.Attributes.GetNamedItem("Au").Value.Trim();
                    }
                    string Aln = "";
                    if (xNodeInfoGen.Attributes.GetNamedItem("Aln") != null)
                    {
                        Aln = xNodeInfoGen.Attributes.GetNamedItem("Aln").Value.Trim();
                    }
                    // All three must hold for refusal: Au is non-empty and differs from "1", the
                    // Aln attribute exists, and its trimmed value differs from
                    // frmMain.Auth_lic_num. For example Au="2" with a matching Aln still opens.
                    if (Au != "" && Au != n1.ToString() &&
                    xNodeInfoGen.Attributes.GetNamedItem("Aln") != null &&
                    Aln != frmMain.Auth_lic_num)
                    {

                        s1 = "Attenzione!\nImpossibile aprire il progetto (file bloccato).\n\n"
                        + "Contattare il supporto tecnico per ulteriori informazioni:\n"
                        + "tel (+39) 00 0000 0000\n"
                        + " mail assistenza@supporto.example";
                        s1 = s1 + "\n\nConsigliamo di inviare il file al servizio di supporto tecnico (assistenza@supporto.example) per risolvere il problema.\n\n";
                        MessageBox.Show(s1, "apertura progetto",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }

            }
            TipoProgetto = "";
            // se è multitipo
            //legge il tipo di progetto
            if (xNodeRoot.Attributes.GetNamedItem("tipo") == null)
            {
                //controlla se è di una nuova versione
                if (xNodeRoot.SelectSingleNode("UNIONI") == null)
                {
                    MessageBox.Show("Impossibile aprire il progetto. \n Err 002");
                    return false;
                }
                // progetto di tipo vecchio
                TipoProgetto = "nodi";
            }
            else
            {
                //controlla se è di un tipo leggibile dalla versione del programma
                // v.1.06
                TipoProgetto = xNodeRoot.Attributes.GetNamedItem("tipo").Value;
                // Only the three listed type values are accepted; anything else is refused with
                // code 003.
                if (TipoProgetto != "nodi" &&
                        TipoProgetto != "struttura_PF" &&
                        TipoProgetto != "saldatura")
                {
                    MessageBox.Show("Impossibile aprire il progetto. \n Err 003");
                    return false;
                }
            }
            // ListRead is replaced only after every check passed, so a refused file leaves the
            // previous list in place.
            ListRead = new List<string[]>();
            // filename already holds the user's path again because of the finally block, so the
            // caption never shows the temp file.
            Progetto_orig = filename;
            // The mixed-case element name is tried first, then the upper-case one; when both are
            // missing an empty element is added, and the loop below finds nothing.
            unioni = xNodeRoot.SelectSingleNode("Unioni");
            if (unioni == null)
            {
                unioni = xNodeRoot.SelectSingleNode("UNIONI");
                if (unioni == null)
                {
                     unioni = doc.CreateElement("Unioni");
                     xNodeRoot.AppendChild(unioni);
                }
            }
            try
            {
                List<clUnione> ListUnioni = new List<clUnione>();
                // Each UNIONE element yields one ListRead row, in document order. A clUnione is
                // created and filled by its own xml_read, using the tipo and tipo2 attributes,
                // which default to "" when absent.
                foreach (XmlNode xNode in unioni.SelectNodes("UNIONE"))
                {

                    clUnione unione = new clUnione();
                    unione.inizializza_unione();

                    ListUnioni.Add(unione);
                    string tipo = "";
                    if (xNode.Attributes.GetNamedItem("tipo") != null)
                    {
                        tipo = xNode.Attributes.GetNamedItem("tipo").Value;
                    }
                    string tipo2 = "";
                    if (xNode.Attributes.GetNamedItem("tipo2") != null)
                    {
                        tipo2 = xNode.Attributes.GetNamedItem("tipo2").Value;
                    }

                    unione.tipo = tipo;
                    unione.tipo2 = tipo2;
                    unione.xml_read(xNode);
                    s1 = unione.nome;
                    if (unione.descrizione != null && unione.descrizione != "")
                        s1 = s1 + " (" + unione.descrizione + ")";
                    // Row example: numero 4, nome "T1", descrizione "angolo" gives ["4", "T1
                    // (angolo)"]; with an empty or null descrizione it gives ["4", "T1"].
                    ListRead.Add(new string[] { unione.numero.ToString(), s1 });
                }
                doc.RemoveAll();
                doc = null;
            }
            catch (Exception e)
            {
                // Rows added before the exception stay in ListRead, and the method still returns
                // true, so the tree shows a partial list.
                MessageBox.Show("Errore in fase apertura del progetto:\n\n" + e.Message,
                    "apri progetto",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return true;
        }



        /// <summary>
        /// compila il TV partendo da ListRead (lista lavorazioni da file progetto)
        /// </summary>
        private void compila_TV()
        {
            TreeNode tvn;
            TreeNode tvn1;
            TreeNode tvn0 = new TreeNode();
            tvn = new TreeNode(); tvn0 = new TreeNode(); tvn1 = new TreeNode();
            string s = "";

            try
            {
                // visualizza
                TVOrig.ImageKey = "";
                TVOrig.ShowNodeToolTips = true;
                TVOrig.CheckBoxes = true;
                // The whole source tree is rebuilt, so all earlier check marks are lost.
                TVOrig.Nodes.Clear();
                // The key "UNIONI" is what importa_selezionati and List_da_importare search for to
                // find the children.
                TVOrig.Nodes.Add("UNIONI","UNIONI: " + Progetto_orig);
                tvn0 = TVOrig.Nodes[0];

                foreach (string[] JJ in ListRead)
                {
                    s = JJ[0] + ". " + JJ[1];
                    // Child key is "u" plus numero (for example "u4"), text is "4. T1 (angolo)";
                    // that key is what gets sent to the host on import.
                    tvn1 = tvn0.Nodes.Add("u" + JJ[0], s);
                    tvn1.Tag = "unione-" + JJ[0];
                    tvn1.Checked = false;
                }
                // Children start unchecked, so nothing is selected until the user ticks a box.
                tvn0.Expand();
            }
            catch (Exception e)
            {
                MessageBox.Show("errore in fase di compilazione dati  codice 54A22B \n" + e.Message);
            }
        }

        /// <summary>
        /// compila il TV dest partendo da ListImported (unioni selezionate per l'import)
        /// </summary>
        /// <param name="opt_clear">opzione per svuotare le righe </param>
        private void compila_TV_dest(int opt_clear)
        {
            TreeNode tvn;
            TreeNode tvn1;
            TreeNode tvn0 = new TreeNode();
            tvn = new TreeNode(); tvn0 = new TreeNode(); tvn1 = new TreeNode();
            string s = "";

            try
            {
                // visualizza
                TV_dest.ImageKey = "";
                TV_dest.ShowNodeToolTips = true;
                // Checkboxes are hidden here, so the Checked flag set on each row below is not
                // shown.
                TV_dest.CheckBoxes = false;
                // A deep search; children are named with a "u" prefix, so only the root can match
                // "UNIONI".
                TreeNode[] trovati = TV_dest.Nodes.Find("UNIONI", true);
                bool bCreate = false;
                if(trovati == null)
                {
                    bCreate = true;
                }
                else if(trovati.Length == 0)
                {
                    bCreate = true;
                }
                if (bCreate)
                {
                    // The caption takes Progetto_orig only when the root is created; an existing
                    // root keeps its old text until the tree is cleared.
                    tvn0 = TV_dest.Nodes.Add("UNIONI", "UNIONI: " + Progetto_orig);
                }
                else
                {
                    tvn0 = trovati[0];
                }
                // svuota
                if (opt_clear == 1)
                {
                    // Any other opt_clear value appends, which would duplicate rows already shown.
                    tvn0.Nodes.Clear();
                }
                foreach (string[] JJ in ListImported)
                {
                    s = JJ[0] + ". " + JJ[1];
                    tvn1 = tvn0.Nodes.Add("u" + JJ[0], s);
                    tvn1.Tag = "unione-" + JJ[0];
                    tvn1.Checked = true;
                    // Runs once per row, so an empty ListImported leaves bimported as it was.
                    bimported = false;
                }
                tvn0.Expand();
            }
            catch (Exception e)
            {
                MessageBox.Show("errore in fase generazione dei dati (err. 57576) \n" + e.Message);
            }
        }

        /// <summary>
        /// Turns on checkboxes in TV_dest and makes sure its "UNIONI" root exists, without adding
        /// any rows.
        /// </summary>
        private void compila_TV_dest_no_imported()
        {
            TreeNode tvn;
            TreeNode tvn1;
            TreeNode tvn0 = new TreeNode();
            tvn = new TreeNode(); tvn0 = new TreeNode(); tvn1 = new TreeNode();

            try
            {
                // visualizza
                TV_dest.ImageKey = "";
            }
            catch (Exception e)
            {
                MessageBox.Show("errore in fase di visualizzazione dati  codice 54A22 \n" + e.Message);
            }
            TV_dest.ShowNodeToolTips = true;
            TV_dest.CheckBoxes = true;
            TreeNode[] trovati = TV_dest.Nodes.Find("UNIONI", true);
            bool bCreate = false;
            if (trovati == null)
            {
                bCreate = true;
            }
            else if (trovati.Length == 0)
            {
                bCreate = true;
            }
            if (bCreate)
            {
                TV_dest.Nodes.Add("UNIONI", "UNIONI: " + Progetto_orig);
            }
            else
            {
                tvn0 = trovati[0];
            }
        }

        /// <summary>
        /// riempie ListImported con le unioni selezionate e aggiorna il TV dest
        /// </summary>
        private void importa_selezionati()
        {
            TreeNode tvn;
            TreeNode tvn1;
            TreeNode tvn0 = new TreeNode();
            tvn = new TreeNode(); tvn0 = new TreeNode(); tvn1 = new TreeNode();

            // The list is emptied first, so an early return below leaves it empty.
            ListImported = new List<string[]>();
            TreeNode[] trovati = TVOrig.Nodes.Find("UNIONI", true);
            if (trovati == null)
            {
                return;
            }
            else if (trovati.Length == 0)
            {
                return;
            }
            else
            {
                tvn0 = trovati[0];
            }
            if (tvn0 == null)
            {
                return;
            }
            foreach (TreeNode tvnUnione in tvn0.Nodes)
            {
                if (tvnUnione.Checked)
                {
                    // Only names with the "u" prefix made by compila_TV are taken; the stored pair
                    // is the node name and the node text as shown.
                    if (tvnUnione.Name.StartsWith("u"))
                    {
                        ListImported.Add(new string[] { tvnUnione.Name, tvnUnione.Text });
                    }
                }
            }
            // Passing 1 clears the destination rows first, so TV_dest shows exactly the current
            // selection.
            compila_TV_dest(1);
        }

        /// <summary>
        /// restituisce la lista delle unioni selezionate
        /// </summary>
        private List<string[]> List_da_importare()
        {
            TreeNode tvn;
            TreeNode tvn1;
            TreeNode tvn0 = new TreeNode();
            tvn = new TreeNode(); tvn0 = new TreeNode(); tvn1 = new TreeNode();

            // Same collection as importa_selezionati without touching TV_dest; callers get the
            // same list object that ListImported now refers to.
            ListImported = new List<string[]>();
            TreeNode[] trovati = TVOrig.Nodes.Find("UNIONI", true);
            if (trovati == null)
            {
                return ListImported;
            }
            else if (trovati.Length == 0)
            {
                return ListImported;
            }
            else
            {
                tvn0 = trovati[0];
            }
            if (tvn0 == null)
            {
                return ListImported;
            }
            foreach (TreeNode tvnUnione in tvn0.Nodes)
            {
                if (tvnUnione.Checked)
                {
                    if (tvnUnione.Name.StartsWith("u"))
                    {
                        ListImported.Add(new string[] { tvnUnione.Name, tvnUnione.Text });
                    }
                }
            }
            return ListImported;
        }

        /// <summary>
        /// Collects the checked source nodes and refreshes the destination tree.
        /// </summary>
        private void importaDatiSelezionatiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            importa_selezionati();
        }

        /// <summary>
        /// Sends one "import_unioni" request; errors, including a CommunicateEvent with no
        /// subscriber, end in the message box and leave bimported false.
        /// </summary>
        private void importa_nel_progetto()
        {
            try
            {
                // Payload example: source "C:\p.kleg" with nodes u3 and u7 checked gives
                // "C:\p.kleg|u3|u7|", with a trailing separator after every name.
                string tmp = Progetto_orig + "|";
                List<string[]> ActDafare = List_da_importare();
                for (int i = 0; i < ActDafare.Count; i++)
                {
                    // The compound assignment also writes the suffixed name back into the list
                    // entry, so ListImported afterwards holds "u3|" rather than "u3".
                    tmp = tmp + (ActDafare[i][0] += "|");
                }
                // The host receives null as the object; the names and path travel only in the tag
                // string.
                CommunicateEvent("import_unioni", tmp, null);
                // Set only after the event returns without throwing.
                bimported = true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile importare gli elementi selezionati nel progetto.\n\n"
                    + e.Message,
                    "import da progetto",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void frmImportProgetto_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Prompts only while bimported is false, which includes a form that never imported
        /// anything.
        /// </summary>
        private void frmImportProgetto_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bimported == false)
            {
                DialogResult ret;
                // Yes imports and closes, No closes without importing, and Cancel (or closing the
                // box) keeps the form open.
                ret = MessageBox.Show("Vuoi importare gli elementi nel progetto prima di uscire?", "warning", MessageBoxButtons.YesNoCancel);
                if (ret == DialogResult.Yes)
                {
                    // The form closes even if this import fails, since the cancel flag is cleared
                    // regardless of bimported.
                    importa_nel_progetto();
                    e.Cancel = false;
                }
                if (ret == DialogResult.No)
                {
                    e.Cancel = false;
                }
                if (ret == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
            
        }

        /// <summary>
        /// Same steps as the handler wired to the second menu item: import, then empty the
        /// destination tree.
        /// </summary>
        private void importaNelProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            importa_nel_progetto();
            // Clearing removes the root too, so the next compila_TV_dest recreates it with the
            // current Progetto_orig caption.
            TV_dest.Nodes.Clear();
        }

        /// <summary>
        /// Runs for each check or uncheck in TVOrig, so the destination always mirrors the current
        /// selection.
        /// </summary>
        private void TVOrig_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The return value is not used; the call is needed because it refills ListImported,
            // which the next line reads.
            List_da_importare();
            // Destination rows are rebuilt from scratch on every check change.
            compila_TV_dest(1);
        }

        private void TVOrig_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        /// <summary>
        /// Step two of the menu: sends the selection to the host, then empties the destination
        /// tree.
        /// </summary>
        private void importaElementiNelProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            importa_nel_progetto();
            // The source tree keeps its check marks, so the same selection can be sent again.
            TV_dest.Nodes.Clear();
        }

        /// <summary>
        /// Step one of the menu: asks for a file, since the empty filename never exists, and lists
        /// its unioni on success.
        /// </summary>
        private void apriProgettoDaCuiImportareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // apri da file
            bool apri = apri_progetto("","");
            if (apri)
            {
                // compila il treeview
                compila_TV();
            }
        }
       
    }
}
