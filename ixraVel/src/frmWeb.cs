/*
 * Shows web pages and locally generated HTML in a WebBrowser control. The caller sets the
 * pipe-separated `modo` string before the form loads. frmWeb_Load then splits `modo`, picks one
 * URL through a chain of mode checks, adjusts the window and menu, and navigates, adding machine
 * data to the query for the offline licence request. The menu handlers later navigate the same
 * browser to fixed pages. show_parametri_unione instead builds an HTML page in an XmlDocument,
 * calling tabella_parametri_add once for each parameter list, and writes the result into the
 * browser.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using NorvaVio;
namespace ixraVel
{
    public partial class frmWeb : Form
    {
        /// <summary>
        /// Signature for notifications that carry an action name, a tag and an arbitrary payload
        /// object.
        /// </summary>
        public delegate void Communicate(string action, string tag, object obj);

        public event Communicate CommunicateEvent;

        /// <summary>
        /// Mode string read in frmWeb_Load as "mode|second|release", for example "reqprev|abc". A
        /// value beginning with "http" is used as the URL itself. It must be set before the form is
        /// shown, because Load reads it only once.
        /// </summary>
        public string modo = "";
        public bool b_show = true;
        /// <summary>
        /// Used only in the reqAttLicoffline branch of frmWeb_Load, to read the CPU number, serial
        /// number and Windows version.
        /// </summary>
        NorvaVio.clCripta cripta = new NorvaVio.clCripta();

        public frmWeb()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each menu item switches the cursor to a wait cursor and sends the browser to a fixed
        /// page, replacing whatever was shown before.
        /// </summary>
        private void commentibugwishlistToolStripMenuItem_Click(object sender,
            EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            
            string strPath = "https://www.brineren.com/sw/app/index.php?sw=legno&mode=commenti&bol=rec";
            
            strPath = "https://www.brineren.com/sw/app/index.php?sw=legno&mode=commenti&bol=rec";
            
            
            // Navigate starts loading and returns at once, so the page arrives later in the same
            // WebBrowser.
            wb.Navigate(new Uri(strPath));
            if (wb.Document == null) { return; }
        }

        private void downloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            string strPath = "https://www.brineren.com/sw/legno/download/ixraVelInstall.exe";
            
            strPath = "https://www.brineren.com/sw/app/index.php?sw=legno&mode=download&bol=rec";
            
            wb.Navigate(new Uri(strPath));
            if (wb.Document == null) { return; }
        }

        private void aggiornamentiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            string strPath = "https://www.brineren.com/sw/app/?sw=legno&mode=commenti&act=listnew&bol=rec";
            wb.Navigate(new Uri(strPath));
            if (wb.Document == null) { return; }
        }

        /// <summary>
        /// Runs when the form loads. The URL is chosen by a series of independent `if` blocks, so a
        /// later match overwrites an earlier one, and a raw URL in `modo` overrides them all at the
        /// end.
        /// </summary>
        private void frmWeb_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            string strPath;
            string m2 = "";
            string m0 = "";
            string rl = "";
            // Split on a string with no '|' gives one element, so m0 is the whole `modo`; an empty
            // `modo` gives m0 == "", which selects the home page below.
            m0 = modo.Split('|')[0];
            // m2 and rl stay "" when `modo` has fewer than two or three fields, e.g. "reqprev"
            // gives m2 == "".
            if (modo.Split('|').Length > 1) { m2 = modo.Split('|')[1];}
            
            if (modo.Split('|').Length > 2) { rl = modo.Split('|')[2]; }
            
            string oldfp = "";
            // oldfp repeats the second field. It only matters for reqAttLicoffline, where it is
            // appended as the previous fingerprint.
            if (modo.Contains("|"))
            {
                oldfp = modo.Split('|')[1];
            }
            
            // This mode leaves the browser empty and returns before any URL is built, so the
            // window stays blank until content is written into it, as show_parametri_unione does
            // through DocumentText.
            if (m0 == "info_gen_parametri")
            {
                this.menuStrip1.Visible = false;
                this.Text = "";
	            this.Width = 1200;
	            this.Height = 900;
                return;
            }
            // The fingerprint is computed for every navigating mode but is sent only by convertpdf
            // and reqAttLicoffline.
            string fp = clFunctionsGen.fingerprint();
            
            string mn = "";
            try
            {
                // MachineName can throw when the name cannot be read; mn then stays "" and is sent
                // as an empty mn parameter.
                mn = Environment.MachineName;
            }
            catch (Exception) { }
            
            
            // Default URL, kept for any m0 that none of the checks below matches.
            strPath = "https://www.brineren.com/sw/app/index.php?sw=legno";


            if (m0 == "convertpdf")
            {
                strPath = "https://www.brineren.com/sw/app/pdfreader.php?finger=" + fp;
            }

            if (m0 == "homesw" || m0 == "")
            {
                strPath = "https://www.brineren.com/sw/index.php?sw=legno";
                
            }
            
            // For "download" this page is later replaced by the direct installer link in the
            // second "download" check, so that link is what gets navigated.
            if (m0 == "download")
            {
                strPath = "https://www.brineren.com/sw/index.php?sw=legno&mode=download&org=sw";
            }

            if (m0 == "meltaniahome")
            {
                strPath = "https://www.brineren.com/";
            }

            if (m0 == "downloadapp")
            {
                strPath = "https://www.brineren.com/sw/app/index.php?sw=legno&mode=download";
                
            }

            if (m0 == "checkupdateapp")
            {
                strPath = "https://www.brineren.com/sw/app/index.php?sw=legno&mode=chkupdate";
            }
            
            if (m0 == "reqprev")
            {
                strPath = "https://www.brineren.com/sw/app/index.php?sw=legno&mode=reqprev&m2=" + m2 ;
                
            }

            if (m0 == "reqprevoffline")
            {
                strPath = "https://www.brineren.com/sw/app/index.php?sw=legno&mode=reqprev&offlinelic=1&m2=" + m2;
                
            }

            if (m0 == "newsapp")
            {
                strPath = "https://www.brineren.com/sw/app/?sw=legno&mode=commenti&act=listnew&bol=rec";
                
            }

            if (m0 == "sendcomm")
            {
                strPath = "https://www.brineren.com/sw/app/index.php?sw=legno&mode=commenti&act=sendcomm";
                
            }

            if (m0 == "sendreq")
            {
                strPath = "https://www.brineren.com/sw/app/index.php?sw=legno&mode=commenti&act=wishlist";
                
            }

            if (m0 == "sendbug")
            {
                strPath = "https://www.brineren.com/sw/app/index.php?sw=legno&mode=commenti&act=sendbug";
                
            }

            if (m0 == "showcorsi")
            {
                strPath = "https://www.brineren.com/sw/app/index.php?sw=legno&mode=corsi&args=legno";
                this.menuStrip1.Visible = false;
            }

            if (m0 == "showmoduloextra")
            {
                strPath = "https://www.brineren.com/sw/legno/help/extra/introduzione.html";
                this.menuStrip1.Visible = false;
                this.Width = 1200;
	            this.Height = 900;
            }
            
            // Builds the offline licence activation request with fp, mn, and, when present, oldfp
            // and the release. With modo "reqAttLicoffline|abc|2.1 beta" the query gains
            // "&oldfp=abc&release=2.1".
            if (m0 == "reqAttLicoffline")
            {
                strPath = "https://www.brineren.com/sw/app/index.php?" +
                    "sw=legno&mode=reqAttLicoffline"
                    + "&fp=" + fp + "&mn=" + mn;
                if (oldfp != "")
                {
                    strPath += "&oldfp=" + oldfp;
                }
                if (rl != "")
                {
                    // Only the first space-separated word of the third field is sent.
                    strPath += "&release=" + rl.Split(' ')[0];
                }
                // Stays true if any hardware or OS call below throws. The fields appended before
                // the failure remain in the query.
                bool retErr = true;

                try
                {
                    strPath += "&chp=" + cripta.func_get_CPU_number();
                    strPath += "&sn=" + cripta.func_get_SerialNumber();
                    Version ver = Environment.OSVersion.Version;
                    strPath += "&vos=" + ver.Major.ToString() + "-" + ver.Minor.ToString();
                    String sWinVer = cripta.GetWindowsVersion();
                    strPath += "&WV=" + sWinVer;
                    retErr = false;
                }
                catch (Exception) { }

                // Marks in the query that the hardware data is incomplete.
                if (retErr)
                {
                    strPath += "&coder=no";
                }


                // The height and TopMost settings apply only to this mode; the width is set for
                // everyone just below.
                this.Height = 600;
                this.TopMost = true;
            }

            if (m0 == "filmatidemoW")
            {
                strPath = "https://www.brineren.com/sw/index.php?mode=filmati&sw=legno&sw2";
            }

            // Applies to every mode that reaches this point, so the 1200 width set for
            // showmoduloextra becomes 950. Blocks further down (filmati_legno, downloadNew) can
            // still change it.
            this.Width = 950;

            if (m0 == "download")
            {
                strPath = "https://www.brineren.com/sw/legno/download/ixraVelInstall.exe";
            }

            // test_maps and help_info are compared with the whole `modo`, not m0, so they match
            // only with no '|' fields.
            if (modo == "test_maps")
            {
                strPath = "https://www.brineren.com/public/app/ingv/mappaTest4.php?lat=41.9102251&lon=12.4470326&Vn=50&cu=1&q=5&Vr=50";
            }


            if (modo == "help_info")
            {
                strPath = "help/00_help_info_gen.html";
                this.menuStrip1.Visible = false;
                // Builds StartupPath\help\html\00_help_info_gen.html from the application folder.
                // The relative path assigned above is replaced.
                strPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "help");
                strPath = Path.Combine(strPath, "html");
                strPath = Path.Combine(strPath, "00_help_info_gen.html");
                if (!File.Exists(strPath))
                {
                    this.Close();
                }
                try
                {
                    // Navigates to the local file and returns, skipping the generic navigation at
                    // the end. If Navigate throws, the code falls through to it.
                    wb.Navigate(strPath);
                    return;
                }
                catch (Exception) { }
            }

            if (m0 == "filmati_legno")
            {
                strPath = "https://www.brineren.com/sw/index.php?mode=filmati&sw=legno&sw2";
                // Writing the URL back into `modo` makes the StartsWith("http") check below true,
                // which hides the menu and shows the URL in the status label.
                modo = strPath;
                this.Width = 1100;
            }

            if (m0 == "downloadNew" && m2.StartsWith("http"))
            {
                strPath = m2;
                this.Width = 1200;
	            this.Height = 900;
            }
            // Any `modo` that is itself a URL wins over every mode chosen above. The menu is
            // hidden for raw URLs and shown again for all others, which undoes hiding done by
            // showcorsi or showmoduloextra.
            if (modo.StartsWith("http"))
            {
                strPath = modo;
                this.menuStrip1.Visible = false;
                this.statusLabel.Text = strPath;
            }
            else
            {
                this.menuStrip1.Visible = true;
            }

            // An invalid URL makes the Uri constructor throw; the exception is swallowed and the
            // form stays open with no page.
            try
            {
                wb.Navigate(new Uri(strPath));
                if (wb.Document == null) { return; }
            }
            catch (Exception)
            { 
            }
            
        }

        /// <summary>
        /// Returns 0 when unione is null (after hiding the menu) and 1 otherwise. The HTML is
        /// assembled as XML nodes and set as DocumentText only at the end, so none of the page
        /// shows until the whole build is done.
        /// </summary>
        public int show_parametri_unione(clUnione unione)
        {
            this.menuStrip1.Visible = false;
            if (unione == null)
            {
                return 0;
            }
            this.TopMost = true;
            this.Text = "dati generali e info parametri UNIONE " + unione.numero.ToString();
            this.Height = 600;
	        this.Width = 1100;

            // Loads an empty page first so that wb.Document exists before OpenNew is called on it.
            wb.Navigate("about:blank");


            wb.Document.OpenNew(true);
            XmlDocument xHtml = new XmlDocument();

            XmlNode xTop = xHtml.CreateElement("html");
            xHtml.AppendChild(xTop);

            XmlElement xHead = xHtml.CreateElement("head");
            xTop.AppendChild(xHead);
            XmlNode xStyle = xHtml.CreateElement("style");
            xHead.AppendChild(xStyle);
            // One stylesheet for the whole page. The td#… rules match cells by id; the cells built
            // here set only width and inline style.
            string strCss = "h1 " +
            "{font: 14px Verdana, Arial, Helvetica, sans-serif;padding: 1px 2px 2px 5px;" + 
            "color:#6b8537;margin:0;font-weight:bold;text-align:center;margin-top:10px;margin-bottom:6px}";
            strCss += "h2 {font: 14px Verdana, Arial, Helvetica, sans-serif;padding: 5px 2px 2px 2px;" +
            "color:#4F6F80;margin:0;font-weight:bold}";
            strCss += "p {font: 14px Calibri, Verdana, Arial, Helvetica, sans-serif;" +
            "padding: 10px 2px 7px 40px;" +
            "color:black;margin:0}";
            strCss += "td, th {font: 12px Calibri, Verdana, Arial, Helvetica, sans-serif;padding: 5px 2px 2px 2px;" +
            "color:black;" +
            "margin:0}";
            strCss += "table {" +
            "border-collapsex: separate;"+
            "border:1px solid black;"+
            "background-color:#f8f8f8}";
            strCss += "th, td {"+
            "border-collapsex: collapse;"+
            "background-color:#f2f2f2}";
            strCss += "tr {"+
            "border-bottom: 1px dotted black;"+
            "padding:5px}";
            strCss += "td#marked {"+
            "color:#C00000;"+
            "font-weight:bold;"
            +"}";
            strCss += "td#red {"+
            "color:#cc0000;"+
            "font-weight:bold;"
            +"}";
            strCss += "td#black {"+
            "color:black;"+
            "font-weight:bold;"
            +"}";
            strCss += "td#green {"+
            "color:#006600;"+
            "font-weight:bold;"
            +"}";
            ((XmlElement)xStyle).SetAttribute("type", "text/css");
            xStyle.InnerText = strCss;
            
            // Every table and heading below is appended to this body node.
            XmlNode xBody = xHtml.CreateElement("BODY");
            ((XmlElement)xBody).SetAttribute("style", "margin:auto");
            
            xTop.AppendChild(xBody);
            int nRows;
            int nCols;
            int nc = 0;
            XmlNode xTab;
            XmlNode xRow;
            XmlNode xCell;
            double widthTot = 0;
            

            // intestazione
            xStyle = xHtml.CreateElement("h1");
            xBody.AppendChild(xStyle);
            xStyle.InnerText = "Dati generali UNIONE " + unione.numero.ToString();
            
            nRows = 5;
            nCols = 3;
            int[] colW = {150,200,200};
            // The total width from colW sets the table's pixel width, so colW must have one entry
            // per column (nCols = 3).
            widthTot = clFunctionsGen.array_int_SUM(colW);
            xTab = xHtml.CreateElement("table");
            xBody.AppendChild(xTab);
            ((XmlElement)xTab).SetAttribute("rows", nRows.ToString());
            ((XmlElement)xTab).SetAttribute("cols", nCols.ToString());
            ((XmlElement)xTab).SetAttribute("name", "tab_pgen");
            strCss = "width:" + widthTot.ToString() + "px;border:1px solid black;margin-left:50px";
            ((XmlElement)xTab).SetAttribute("style", strCss);
            // Each row has three cells: a label, a value and a group name. The third cell is shown
            // in italics.
            List<string[]> ss = new List<string[]>();
            ss.Add(new string[] { "descrizione", unione.descrizione, "dati generali unione" });
            ss.Add(new string[] { "cl. servizio", unione.classe_servizio.ToString(), "dati generali unione" });
            strCss = "";
            // Codes 0, 1 and 2 are mapped to labels; any other value leaves the cell text empty.
            if (unione.duttilita_richiesta == 0) { strCss = "non richiesta"; }
            if (unione.duttilita_richiesta == 1) { strCss = "bassa-ridotta"; }
            if (unione.duttilita_richiesta == 2) { strCss = "duttile"; }

            ss.Add(new string[] { "duttilità richiesta", strCss, "dati generali unione" });
            int nsiz = 0;
            foreach (string[] s in ss)
            {
                nsiz++;
                xRow = xHtml.CreateElement("tr");
                xTab.AppendChild(xRow);
                ((XmlElement)xRow).SetAttribute("style", "border-bottom:1px solid black;");
                for (nc = 0; nc < nCols; nc++)
                {
                    xCell = xHtml.CreateElement("td");
                    ((XmlElement)xCell).SetAttribute("width", colW[nc].ToString() + "px");
                    xRow.AppendChild(xCell);
                    xCell.InnerText = s[nc];
                    strCss = "";
                    // nsiz counts from 1, so with three rows only rows 1 and 2 get the dashed
                    // bottom border and the last row has none.
                    if(nsiz < ss.Count)
                    {
                        strCss = "border-bottom:1px dashed #99b0b7;";
                    }
                    if(nc == 2)
                    {
                        strCss += "font-style:italic;";
                    }
                    ((XmlElement)xCell).SetAttribute("style", strCss);
                }
            }
            
            xStyle = xHtml.CreateElement("p");
            xBody.AppendChild(xStyle);
            xStyle.InnerText = "Si riportano di seguito i parametri disponibili per i vari elementi e gestibili" +
            " dalle maschere dati dei singoli elementi (vedi menu ad albero).";
            // GENERALE
            nc = tabella_parametri_add(unione.Parametri, ref xBody,
                "Parametri generali UNIONE (vedi sezione parametri config. unione)", 0,0,1);
            
            // TRAVI
            foreach(clTrave tr1 in unione.travi)
            {
                // Null elements are skipped. tabella_parametri_add adds nothing for lists whose
                // entries all have pg == 0, so such elements get no heading at all.
                if(tr1 == null) { continue; }
                nc = tabella_parametri_add(tr1.Parametri, ref xBody,
                    "parametri " + tr1.descrizione, 0,0,1);
            }

            // BULLONI
            foreach (clConnettore tr1 in unione.bulloni)
            {
                if (tr1 == null) { continue; }
                // Heading label is the name, plus the description in brackets when it is not
                // empty, e.g. "B1 (M12)".
                string s1 = tr1.nome;
                if (tr1.descrizione != "")
                {
                    s1 += " (" + tr1.descrizione + ")";
                }
                nc = tabella_parametri_add(tr1.Parametri, ref xBody,
                    "parametri " + s1, 0, 0,1);
            }

            // piastre blocchi
            foreach (clBloccoPiastre tr2 in unione.blocchiPiastre)
            {
                // Each plate block gives two tables: its own parameters, then those of its
                // Ancoraggio under the prefix "parametri ancoraggio". Tr2.Ancoraggio is read
                // without a null check.
                if (tr2 == null) { continue; }
                string s1 = tr2.nome;
                if (tr2.descrizione != "")
                {
                    s1 += " (" + tr2.descrizione + ")";
                }
                nc = tabella_parametri_add(tr2.Parametri, ref xBody,
                    "parametri " + s1, 0, 0,1);
                s1 = "parametri ancoraggio " + s1;

                nc = tabella_parametri_add(tr2.Ancoraggio.Parametri, ref xBody,
                    s1, 0, 0,1);
            }

            // aste acciaio
            foreach (clAstaAcciaio tr1 in unione.aste_acciaio)
            {
                if (tr1 == null) { continue; }
                string s1 = tr1.nome;
                if (tr1.descrizione != "")
                {
                    s1 += " (" + tr1.descrizione + ")";
                }
                nc = tabella_parametri_add(tr1.Parametri, ref xBody,
                    "parametri " + s1, 0, 0,1);
            }

            // aste ca
            foreach (clAstaCA tr1 in unione.asteCA)
            {
                if (tr1 == null) { continue; }
                string s1 = tr1.nome;
                if (tr1.descrizione != "")
                {
                    s1 += " (" + tr1.descrizione + ")";
                }
                nc = tabella_parametri_add(tr1.Parametri, ref xBody,
                    "parametri " + s1, 0,0,1);
            }

            // aste gen
            foreach (clAstaGen tr1 in unione.aste_gen)
            {
                if (tr1 == null) { continue; }
                string s1 = tr1.nome;
                if (tr1.descrizione != "")
                {
                    s1 += " (" + tr1.descrizione + ")";
                }
                nc = tabella_parametri_add(tr1.Parametri, ref xBody,
                    "parametri " + s1, 0, 0,1);
            }
            // ancoraggi
            foreach (clBloccoAncoraggio tr1 in unione.BlocchiAncoraggio)
            {
                if (tr1 == null) { continue; }
                string s1 = tr1.nome;
                if (tr1.descrizione != "")
                {
                    s1 += " (" + tr1.descrizione + ")";
                }
                nc = tabella_parametri_add(tr1.Parametri, ref xBody,
                    "parametri " + s1, 0, 0,1);
            }
            
            // InnerXml is not indented, so the newlines in it come from cell text: option lists
            // ending in "\n" and blank cells set to "\n". The replacement turns them into <br>
            // line breaks, e.g. "(0) no\n(1) si\n" becomes "(0) no<br>(1) si<br>".
            wb.DocumentText = xHtml.InnerXml.Replace("\n", "<br>");
            return 1;
        }
        
        /// <summary>
        /// Appends an h1 heading and a six-column table of the visible parameters (pg != 0) to
        /// xBody. It returns 1 in every case, so callers cannot tell from the result whether a
        /// table was added. Nodes are created with xBody.OwnerDocument, because XmlDocument rejects
        /// appending nodes made by another document.
        /// </summary>
        public int tabella_parametri_add(List<clParametro> parametri,
            ref XmlNode xBody, string titolo,
            int opt_format, int opt_count_0, int opt_titolo_in_tab)
        {
            if (parametri == null) { return 1; }
            if (xBody == null) { return 1; }
            int ret = 0;
            string strCss;

            opt_titolo_in_tab = 0;
            int nc = 0;
            int nr = 0;
            int nCols;
            int nRows;
            XmlNode xBold;
            XmlNode xTab;
            XmlNode xRow;
            XmlNode xCell;
            int[] colWidth;
            List<string[]> rows = new List<string[]>();
            // First pass only counts the visible parameters, so an empty section can be skipped
            // before any heading is written.
            foreach (clParametro p in parametri)
            {
                if (p == null) { continue; }
                if (p.pg == 0) { continue; }
                ret++;
            }
            // With opt_count_0 == 0 and no visible parameter, nothing is appended, neither heading
            // nor table.
            if (opt_count_0 == 0 && ret == 0) { return 1; }
            var doc = xBody.OwnerDocument;
            if (opt_titolo_in_tab == 0)
            {
                xBold = xBody.OwnerDocument.CreateElement("h1");
                xBody.AppendChild(xBold);
                xBold.InnerText = titolo;
            }
            else
            {
                xBold = xBody.OwnerDocument.CreateElement("br");
                xBody.AppendChild(xBold);
            }
            

            int icont = 0, nr0 = 0;

            if (opt_titolo_in_tab == 1 && titolo != "")
            {
                rows.Add(new string[] { titolo, "", "", "", "", "" });
                nr0 = 1;
            }
            // Header row. nr0 marks its index (0 here), which the styling loop uses to tell the
            // header from data rows.
            rows.Add(new string[] { "voce", "valore", "descrizione", "opzioni","UM","gruppo dati" });


            // Must keep one width per header column. nCols is taken from the header, and the cell
            // loop indexes colWidth with it.
            colWidth = new int[] { 120, 100, 350, 120,50,150 };

            int widthTot = clFunctionsGen.array_int_SUM(colWidth);
            
            foreach (clParametro p in parametri)
            {
                if (p == null) { continue; }
                if (p.pg == 0) { continue; }
                strCss = "";
                // Options come from a two-column array, code then label. For
                // {{"0","no"},{"1","si"}} the cell becomes "(0) no\n(1) si\n".
                if (p.opzioni != null && p.opzioni.GetLength(0) != 0)
                {
                    icont = 0;
                    for (icont = 0; icont < p.opzioni.GetLength(0); icont++)
                    {
                        strCss += "(" + p.opzioni[icont, 0] + ") " + p.opzioni[icont, 1] + "\n";
                    }
                }

                string sum_tipo = p.UM;
                if (sum_tipo == "") { sum_tipo = " "; }
                // An empty option cell becomes a single space, which the cell loop then treats as
                // blank.
                if (strCss == "") { strCss = " "; }
                rows.Add(new string[] { p.titolo, p.value_descr(), p.descrizione, strCss,p.UM,p.categoria });
            }
            nRows = rows.Count;
            // rows always holds at least the header, so rows[0] exists even when opt_count_0 lets
            // an empty list through.
            nCols = rows[0].Length;


            xTab = xBody.OwnerDocument.CreateElement("table");
            xBody.AppendChild(xTab);

            ((XmlElement)xTab).SetAttribute("rows", nRows.ToString());
            ((XmlElement)xTab).SetAttribute("cols", nCols.ToString());
            ((XmlElement)xTab).SetAttribute("name", "tab_pgen");
            strCss = "width:" + widthTot.ToString() + "px;border:1px solid black;margin-left:40px";
            ((XmlElement)xTab).SetAttribute("style", strCss);

            nr = -1;
            // nr is the row index from 0. The last row (nr == nRows - 1) gets no dashed border,
            // the header row is bold and centred, and in data rows column 0 is bold red italic and
            // column 1 is centred.
            foreach (string[] s in rows)
            {
                nr++;
                xRow = doc.CreateElement("tr");
                xTab.AppendChild(xRow);
                ((XmlElement)xRow).SetAttribute("style", "border-bottom:1px solid black;");
                for (nc = 0; nc < nCols; nc++)
                {
                    xCell = doc.CreateElement("td");
                    ((XmlElement)xCell).SetAttribute("width", colWidth[nc].ToString() + "px");
                    xRow.AppendChild(xCell);
                    xCell.InnerText = s[nc];
                    // Blank or space-only cells get "\n" as text, which becomes <br> after the
                    // Replace in show_parametri_unione and keeps the cell from being empty.
                    if(s[nc].Trim() == "")
                    {
                        xCell.InnerText = "\n";
                    }

                    strCss = "";
                    if(nr < nRows - 1)
                    {
                        strCss = "border-bottom:1px dashed #99b0b7;";
                    }
                    if(nr == nr0) { strCss += "font-weight:bold;text-align:center"; }
                    if(nc == 0 && nr > nr0) { strCss += "font-weight:bold;font-style:italic;color:#CC0000;font-size:12px"; }
                    if(nc == 1 && nr > nr0) { strCss += "font-style:bold;text-align:center"; }
                    ((XmlElement)xCell).SetAttribute("style", strCss);
                    if(opt_titolo_in_tab == 1 && titolo != "" && nr == 0 && nc == 0)
                    {
                        strCss = "border-bottom:1px solid #99b0b7;font-weight:bold;text-align:center;font-size:14px";
                        ((XmlElement)xCell).SetAttribute("colspan", nCols.ToString());
                        ((XmlElement)xCell).SetAttribute("style", strCss);
                    }
                }
            }
            // The result is always 1; only the nodes appended to xBody show what was done.
            return 1;
        }
    }
}
