/*
 * Loads the form's import settings from a working XML file in the application's temp folder,
 * turning its condition and combination sections into lists of clCarico objects, and writes
 * combination data back out. The constructor runs InitializeComponent and then inizializza.
 * inizializza works out the file paths, copies ImportSwGen.xml or ImportData.xml over
 * ImportDatatemp.xml if that file is missing, parses it and sets up the panels.
 * frmMain.Progetto.stampe_import_tipo is read when the file is loaded and picks the output file:
 * fileXml when it is 0 and fileXmlSwGen_temp otherwise. A separate message mode swaps the normal
 * layout for an HTML or plain-text view.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace ixraVel
{
    public partial class frmImportCDS : System.Windows.Forms.Form
    {

        #region "oggetti legno"
        /// <summary>
        /// Field initializers like this one run before the constructor body, so the object exists
        /// even before InitializeComponent.
        /// </summary>
        public clUnione unione = new clUnione();
        #endregion

        /// <summary>
        /// InitializeComponent must come before inizializza, because inizializza ends in
        /// imposta_form, which touches menu items and split containers. The automatic Stru3D import
        /// happens only with at least two arguments whose first is exactly "import_stru3D". A
        /// missing file makes the constructor return quietly, leaving the form as loaded from the
        /// temp XML.
        /// </summary>
        public frmImportCDS(string[] args)
        {
            InitializeComponent();
            inizializza();
            this.Tag = "";
            if (args != null)
            {
                if (args.Length > 0)
                {
                    if (args.Length > 1)
                    {
                        if (args[0] == "import_stru3D")
                        {
                            string xfile = args[1];
                            if (!File.Exists(xfile))
                            {
                                return;
                            }
                            // fileSwGen is set before the call so that file_carica_dati_Stru3D can
                            // read the path from the field; "auto" is passed through unchanged.
                            fileSwGen = xfile;
                            file_carica_dati_Stru3D("auto");
                        }
                    }
                }
            }
        }

        public string StampaCDS = "";
        public string fileXml = "";
        public string fileXmlDef = "";
        public string filePDFServizio = "";
        public string fileTXTServizio = "";
        public string fileRTFServizio = "";
        public string fileRTFVerXlam = "";
        public string fileDat = "";
        public string fileRTFInput = "";
        public string fileRTF = "";
        public string fileRTFOutput = "";
        public string fileDatInput = "";
        public string fileXmlInput = "";
        public string fileSwGen = "";
        public string fileSwGen_Sollecitazioni = "";
        public string fileXmlSwGen = "";
        public string fileXmlSwGen_temp = "";
        /// <summary>
        /// These three element names are used both when reading the working XML and when writing
        /// it, so changing one changes both sides.
        /// </summary>
        public string xTab_Coeff_comb_name = "TAB_COEFF_COMBINAZIONI";
        public string xCombinazioni_name = "COMBINAZIONI_CALCOLO";
        public string xCondizioni_name = "CONDIZIONI_CARICO";
        public string dirTmp = "";
        public string DirPrjCDS = "";
        public string Dir_default = "";


        public clTrave asta = new clTrave();
        public List<clCarico> CondizioniCarico = new List<clCarico>();
        public List<clCarico> CombinazioniCarichi = new List<clCarico>();
        /// <summary>
        /// Fixed 8 by 3 table of strings, created empty with every cell null until filled
        /// elsewhere.
        /// </summary>
        public string[,] Reazioni_Vincolari_Max = new string[8, 3];
        public List<clCarico> Reazioni_Vincolari_Nodo3D = new List<clCarico>();
        public clCarico Reazione_Vincolare_Max = new clCarico();
        /// <summary>
        /// Holds the entries that add_tab_coeff_combinazione_xml writes as the
        /// TAB_COEFF_COMBINAZIONI section; a null or empty list makes that method return without
        /// saving.
        /// </summary>
        public List<clCombinazioneCarico> ListCoeffCombinazioni = new List<clCombinazioneCarico>();



        /// <summary>
        /// All paths hang off Application.StartupPath\temp, and the folder is not created here. The
        /// working file fileXml is filled in a fixed order: ImportSwGen.xml is tried first and
        /// ImportData.xml second. For example, if only ImportData.xml exists, the first block does
        /// nothing and the second copies it. Copy errors are swallowed, so a failed copy just means
        /// nothing is loaded.
        /// </summary>
        private void inizializza()
        {
            dirTmp = Application.StartupPath + "\\temp";
            fileDat = dirTmp + "\\importData.dat";
            fileXml = dirTmp + "\\ImportDatatemp.xml";
            fileXmlDef = dirTmp + "\\ImportData.xml";
            fileXmlInput = dirTmp + "\\ImportDatainput.xml";
            fileXmlSwGen_temp = dirTmp + "\\ImportSwGen_temp.xml";
            fileXmlSwGen = dirTmp + "\\ImportSwGen.xml";
            if (!File.Exists(fileXml))
            {
                if (File.Exists(fileXmlSwGen))
                {
                    try
                    {
                        System.IO.File.Copy(fileXmlSwGen, fileXml, true);
                    }
                    catch { }
                }
            }
            if (!File.Exists(fileXml))
            {
                if (File.Exists(fileXmlDef))
                {
                    try
                    {
                        System.IO.File.Copy(fileXmlDef, fileXml, true);
                    }
                    catch { }
                }
            }
            // Loading happens only when a working file now exists; otherwise the lists keep their
            // empty initial values.
            if (File.Exists(fileXml))
            {
                carica_dati_da_file_xml(fileXml);
            }
            // Called after loading so the menu items can be shown according to whether fileXml
            // exists.
            imposta_form("");
            DirPrjCDS = frmMain.Progetto.CDS_DirPrj;

        }

        /// <summary>
        /// These initializers read frmMain.Progetto when the form is constructed, so the project
        /// must already be set at that point.
        /// </summary>
        public int ndurata_vento_default = frmMain.Progetto.stampe_import_ndurata_vento_default;
        public int ndurata_neve_default = frmMain.Progetto.stampe_import_ndurata_neve_default;
        public string GlobalMode = "";

        /// <summary>
        /// Setting XmlResolver to null stops the document from fetching external resources while it
        /// loads. The root element must be named ROOT, or the method returns without changing
        /// anything. stampe_import_tipo on the shared project is overwritten from the root before
        /// the sections are parsed, so later output paths follow the loaded file.
        /// </summary>
        private void carica_dati_da_file_xml(string filename)
        {
            string asPth = "";
            asPth = filename;
            if (!File.Exists(asPth))
            {
                return;
            }

            XmlDocument d = new XmlDocument();
            d.XmlResolver = null;
            XmlNode root;
            XmlNode xtabcoeffcomb = null;


            try
            {
                d.Load(asPth);
                root = d.SelectSingleNode("ROOT");
                if(root == null) { return; }
                frmMain.Progetto.stampe_import_tipo = clFunctionsGen.stampe_import_tipo_get_id(root);
                xtabcoeffcomb = root.SelectSingleNode(xTab_Coeff_comb_name);
                XmlNode xcombinazioni = root.SelectSingleNode(xCombinazioni_name);
                XmlNode xcondizioni = root.SelectSingleNode(xCondizioni_name);

                // Conditions are parsed first, then combinations, then the coefficient table. Each
                // parser returns at once on a null node, so a missing section keeps the previous
                // list.
                crea_Condizioni_carico_da_xml(xcondizioni);
                crea_Combinazioni_calcolo_da_xml(xcombinazioni);
                crea_TabCoeffComb_da_xml(xtabcoeffcomb);

            }
            catch (Exception e)
            {
                // Any exception, including bad XML, shows this box and returns. Whatever button is
                // pressed, the method ends the same way. Lists replaced before the exception stay
                // replaced.
                MessageBox.Show("Impossibile creare la matrice dei coeff. di combinazione:\n" + e.Message, "coeff. combinazione", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                return;
            }
        }
        /// <summary>
        /// The list is replaced as soon as the section node exists. A section with no children
        /// therefore leaves CondizioniCarico empty, while a missing section leaves it unchanged.
        /// </summary>
        private void crea_Condizioni_carico_da_xml(System.Xml.XmlNode xCondizioni)
        {
            if (xCondizioni == null)
            {
                return;
            }
            CondizioniCarico = new List<clCarico>();
            
            clCarico xCarico = new clCarico();
            XmlNodeList xCond = null;

            if (xCondizioni.ChildNodes.Count == 0) { return; }
            xCond = xCondizioni.SelectNodes("condizione");
            string num; string des; string ndur; string sm; string xattiva; string xdis;
            int inum;
            foreach (XmlNode nn in xCond)
            {
                num = "";
                // "numero" takes precedence over "num". An element with neither, or with an empty
                // value, is skipped, so it gets no entry at all.
                if (nn.Attributes.GetNamedItem("numero") != null) { num = nn.Attributes.GetNamedItem("numero").Value; }
                if (nn.Attributes.GetNamedItem("num") != null && num == "") { num = nn.Attributes.GetNamedItem("num").Value; }
                if (num == "") { continue; }
                // Duplicate numbers are not merged; each condizione element becomes its own entry.
                inum = clFunctionsGen.func_converti_string_to_int(num);
                xCarico = new clCarico();
                xCarico.numero = inum;
                des = "";
                if (nn.Attributes.GetNamedItem("descrizione") != null) { des = nn.Attributes.GetNamedItem("descrizione").Value; }
                if (nn.Attributes.GetNamedItem("descr") != null && des != "") { des = nn.Attributes.GetNamedItem("descr").Value; }
                xCarico.descrizione = des;
                ndur = "";
                // "durata" is preferred to "ndurata", and the chosen text (possibly empty) goes to
                // carico_durata_get_from_str.
                if (nn.Attributes.GetNamedItem("durata") != null) { ndur = nn.Attributes.GetNamedItem("durata").Value; }
                if (nn.Attributes.GetNamedItem("ndurata") != null && ndur == "") { ndur = nn.Attributes.GetNamedItem("ndurata").Value; }
                xCarico.durata = clFunctionsGen.carico_durata_get_from_str(ndur);
                xdis = "";
                if (nn.Attributes.GetNamedItem("attiva") != null) { xdis = nn.Attributes.GetNamedItem("attiva").Value; }
                // attiva is only assigned when the attribute is present and non-empty; otherwise
                // the clCarico default stays.
                if (xdis != "") { xCarico.attiva = clFunctionsGen.func_converti_string_to_int(xdis); }
                sm = "";
                if (nn.Attributes.GetNamedItem("combinazione_tipo") != null) { sm = nn.Attributes.GetNamedItem("combinazione_tipo").Value; }
                int x1, x2;
                if (sm != "")
                {
                    x2 = clFunctionsGen.func_converti_string_to_int(sm);
                    xCarico.combinazione_tipo = x2;
                }
                xattiva = "";
                if (nn.Attributes.GetNamedItem("sisma") != null) { xattiva = nn.Attributes.GetNamedItem("sisma").Value; }
                // sisma="1" overrides any combinazione_tipo read just above. For example,
                // combinazione_tipo="3" with sisma="1" gives 2. Any other sisma value keeps the
                // earlier type.
                if (xattiva != "") { x1 = clFunctionsGen.func_converti_string_to_int(xattiva); if (x1 == 1) { xCarico.combinazione_tipo = 2; } }
                CondizioniCarico.Add(xCarico);
            }
        }
        /// <summary>
        /// Follows the same rules as the condition parser: the list is replaced when the node
        /// exists, "numero" beats "num", elements without a number are skipped, and duplicates stay
        /// separate. No description attribute is read here.
        /// </summary>
        private void crea_Combinazioni_calcolo_da_xml(System.Xml.XmlNode xCombinazioni)
        {
            if (xCombinazioni == null)
            {
                return;
            }
            CombinazioniCarichi = new List<clCarico>();
            clCarico xCarico = new clCarico();
            XmlNodeList xCond = null;

            if (xCombinazioni.ChildNodes.Count == 0) { return; }
            xCond = xCombinazioni.SelectNodes("combinazione");
            string num; string ndur; string sm; string ics;
            int inum;
            foreach (XmlNode nn in xCond)
            {
                num = "";
                if (nn.Attributes.GetNamedItem("numero") != null) { num = nn.Attributes.GetNamedItem("numero").Value; }
                if (nn.Attributes.GetNamedItem("num") != null && num == "") { num = nn.Attributes.GetNamedItem("num").Value; }
                if (num == "") { continue; }
                inum = clFunctionsGen.func_converti_string_to_int(num);
                xCarico = new clCarico();
                xCarico.numero = inum;
                ndur = "";
                if (nn.Attributes.GetNamedItem("durata") != null) { ndur = nn.Attributes.GetNamedItem("durata").Value; }
                if (nn.Attributes.GetNamedItem("ndurata") != null && ndur == "") { ndur = nn.Attributes.GetNamedItem("ndurata").Value; }
                xCarico.durata = clFunctionsGen.carico_durata_get_from_str(ndur);
                ics = "";
                if (nn.Attributes.GetNamedItem("combinazione_tipo") != null) { ics = nn.Attributes.GetNamedItem("combinazione_tipo").Value; }
                int x1, x2;
                if (ics != "")
                {
                    x2 = clFunctionsGen.func_converti_string_to_int(ics);
                    xCarico.combinazione_tipo = x2;
                }
                sm = "";
                if (nn.Attributes.GetNamedItem("sisma") != null) { sm = nn.Attributes.GetNamedItem("sisma").Value; }
                // As for conditions, sisma="1" forces combinazione_tipo to 2 whatever the explicit
                // attribute said.
                if (sm != "") { x1 = clFunctionsGen.func_converti_string_to_int(sm); if (x1 == 1) { xCarico.combinazione_tipo = 2; } }
                CombinazioniCarichi.Add(xCarico);
            }
        }
        private void crea_TabCoeffComb_da_xml(System.Xml.XmlNode xTabCoeffComb)
        {
        }

        /// <summary>
        /// Targets the same file that crea_xmlDatiCDS writes: fileXml when stampe_import_tipo is 0,
        /// fileXmlSwGen_temp otherwise. If that file does not exist, nothing happens.
        /// </summary>
        private void add_tab_coeff_combinazione_xml()
        {
            string path = fileXmlSwGen_temp;
            if(frmMain.Progetto.stampe_import_tipo == 0) { path = fileXml; }
            if (!File.Exists(path))
            {
                return;
            }

            XmlDocument d = new XmlDocument();
            d.XmlResolver = null;
            XmlNode xtabcoeffcomb;
            XmlNode xcomb;
            XmlNode xcc;
            XmlNode root;
            

            try
            {
                d.Load(path);
                root = d.SelectSingleNode("ROOT");
                if(root == null) { return; }
                ((XmlElement)root).SetAttribute("swid", frmMain.Progetto.stampe_import_tipo.ToString());
                // Any existing table is detached first so the rebuilt one replaces it rather than
                // sitting beside it. The swid attribute is also refreshed to the current import
                // type.
                xtabcoeffcomb = root.SelectSingleNode(xTab_Coeff_comb_name);
                if(xtabcoeffcomb != null)
                {
                    root.RemoveChild(xtabcoeffcomb);
                }
                // Returning here skips d.Save. With a null or empty list, the file on disk keeps
                // its old table and old swid.
                if(ListCoeffCombinazioni == null) { return; }
                if (ListCoeffCombinazioni.Count == 0) { return; }
                xtabcoeffcomb = d.CreateElement(xTab_Coeff_comb_name);
                root.AppendChild(xtabcoeffcomb);
                // Each combination becomes one element, with durata taken from idurata_car_min.
                // Its coefficients are written as child cc elements in array order, so a
                // coeff_comb of length 3 yields three cc children whose position is their index.
                foreach (clCombinazioneCarico c in ListCoeffCombinazioni)
                {
                    xcomb = d.CreateElement("combinazione");
                    ((XmlElement)xcomb).SetAttribute("numero", c.numero.ToString());
                    ((XmlElement)xcomb).SetAttribute("durata", c.idurata_car_min.ToString());
                    ((XmlElement)xcomb).SetAttribute("descrizione", c.descrizione);
                    ((XmlElement)xcomb).SetAttribute("tipo", c.tipo.ToString());
                    for (int x = 0;x < c.coeff_comb.Length;x++)
                    {
                        xcc = d.CreateElement("cc");
                        xcc.InnerText = c.coeff_comb[x].ToString();
                        xcomb.AppendChild(xcc);
                    }
                    xtabcoeffcomb.AppendChild(xcomb);
                }
                d.Save(path);
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile creare la matrice dei coeff. di combinazione:\n" + e.Message, "coeff. combinazione", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Overwrites the output file with just an XML declaration and an empty ROOT element, which
        /// discards any earlier content. The file then exists, so add_tab_coeff_combinazione_xml
        /// can load it and add its table.
        /// </summary>
        private void crea_xmlDatiCDS()
        {
            XmlDocument d = new XmlDocument();
            string fileout = fileXml;
            if (frmMain.Progetto.stampe_import_tipo > 0) { fileout = fileXmlSwGen_temp; }
            XmlDeclaration xmldecl;
            xmldecl = d.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
            d.AppendChild(xmldecl);
            XmlNode node = d.CreateElement("ROOT");
            d.AppendChild(node);
            d.Save(fileout);
        }

        // **********
        // funzioni aggiornamento forms
        // **********
        private void imposta_form(string mode)
        {
            // Mode "" collapses the second panel of both split containers. It reveals the three
            // menu items only when fileXml exists and never hides one that is already visible.
            if (mode == "")
            {
                splitContainer1.Panel2Collapsed = true;
                splitContainer2.Panel2Collapsed = true;
                if (!combinazioniDiCaricoToolStripMenuItem.Visible)
                {
                    if (File.Exists(fileXml))
                    {
                        combinazioniDiCaricoToolStripMenuItem.Visible = true;
                    }
                }
                if (!condizioniDiCaricoToolStripMenuItem.Visible)
                {
                    if (File.Exists(fileXml))
                    {
                        condizioniDiCaricoToolStripMenuItem.Visible = true;
                    }
                }
                if (!carichiEstremoAstaToolStripMenuItem.Visible)
                {
                    if (File.Exists(fileXml))
                    {
                        carichiEstremoAstaToolStripMenuItem.Visible = true;
                    }
                }
                return;
            }
            // "asta" and every other non-empty mode do the same thing: they show the item
            // relabelled "Dati asta" and expand the second panel of splitContainer1.
            if (mode == "asta")
            {
                carichiEstremoAstaToolStripMenuItem.Visible = true;
                carichiEstremoAstaToolStripMenuItem.Text = "Dati asta";
                splitContainer1.Panel2Collapsed = false;
                return;
            }
            carichiEstremoAstaToolStripMenuItem.Visible = true;
            carichiEstremoAstaToolStripMenuItem.Text = "Dati asta";
            splitContainer1.Panel2Collapsed = false;
        }

        /// <summary>
        /// opt_salva_dati 0 hides the whole menu strip. 1 hides every top-level item except the one
        /// labelled "Salva dati". Any other value leaves the menu as it is.
        /// </summary>
        private void imposta_modalita_messaggio(string messaggio, List<string> ListMessages, int opt_salva_dati = 0, int opt_web = 1)
        {
            if (opt_salva_dati == 0)
            {
                menuStrip1.Visible = false;
            }
            if (opt_salva_dati == 1)
            {
                foreach (ToolStripMenuItem xoItem in menuStrip1.Items)
                {
                    if (xoItem.Text != "Salva dati")
                    {
                        xoItem.Visible = false;
                    }
                }
            }
            splitContainer1.Panel2Collapsed = true;
            string strHtml = "";

            // The same text is built twice: an HTML version for the browser control and a
            // plain-text version for RTB1. Each extra message becomes one paragraph, with its
            // newlines turned into <br> tags.
            strHtml = "<h1 style=\"font-family:Arial;font-size:16px;font-color:#425e68\">" + messaggio + "</h1>";
            RTB1.Text = messaggio;
            if (ListMessages != null)
            {
                foreach (string s in ListMessages)
                {
                    strHtml += "<p style=\"font-family:Arial\">";
                    strHtml += s.Replace("\n", "<br>");
                    strHtml += "</p>";
                    RTB1.Text += "\n" + s;
                }
            }
            // Navigating to about:blank and writing an empty string clears any earlier page before
            // the new HTML is assigned.
            WB1.Navigate("about:blank");
            if (WB1.Document != null)
            {
                WB1.Document.Write(string.Empty);
            }
            WB1.DocumentText = strHtml;
            // opt_web 1, the default, shows the browser in panel 2. Any other value shows the
            // plain-text box in panel 1.
            if (opt_web == 1)
            {
                splitContainer2.Panel1Collapsed = true;
                splitContainer2.Panel2Collapsed = false;
                WB1.Visible = true;
                RTB1.Visible = false;
            }
            else
            {
                splitContainer2.Panel1Collapsed = false;
                splitContainer2.Panel2Collapsed = true;
                WB1.Visible = false;
                RTB1.Visible = true;
            }
        }
        public string Global_ask = "";
        public string global_action = "";
        #region "menu principale"
        private void salvaDatiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes false to salva_dati.
            salva_dati(false);
        }


        #endregion


        /// <summary>
        /// Does anything only when xInput is non-null and stampe_import_tipo is 0; new elements are
        /// created in xInput's own document. Any existing COMBINAZIONI_CALCOLO child is removed and
        /// rebuilt from CombinazioniCarichi, so edits made in memory replace what the file held.
        /// </summary>
        private void crea_nodo_combinazioni_carichi_CDS(XmlNode xInput, XmlNode xCarichi)
        {
            XmlDocument d = xInput != null ? xInput.OwnerDocument : null;
            if (xInput == null)
            {
                return;
            }
            if (frmMain.Progetto.stampe_import_tipo != 0)
            {
                return;
            }
            if (xInput != null)
            {
                if (frmMain.Progetto.stampe_import_tipo == 0)
                {
                    XmlNode xcomb = xInput.SelectSingleNode(xCombinazioni_name);
                    if (xcomb != null)
                    {
                        if (frmMain.Progetto.stampe_import_tipo == 0)
                        {
                            xcomb.ParentNode.RemoveChild(xcomb);
                        }
                    }
                    xcomb = d.CreateElement(xCombinazioni_name);
                    xInput.AppendChild(xcomb);
                    XmlNode xx;
                    foreach (clCarico c in CombinazioniCarichi)
                    {
                        xx = d.CreateElement("combinazione");
                        xcomb.AppendChild(xx);
                        ((XmlElement)xx).SetAttribute("numero", c.numero.ToString());
                        ((XmlElement)xx).SetAttribute("descrizione", c.descrizione);
                        ((XmlElement)xx).SetAttribute("combinazione_tipo", c.combinazione_tipo.ToString());
                        ((XmlElement)xx).SetAttribute("attiva", c.attiva.ToString());
                        ((XmlElement)xx).SetAttribute("durata", c.durata.ToString());

                        // When a loads node is given, the same four attributes are copied onto the
                        // first matching element of each of the two sections. Matching uses the
                        // combinazione attribute; for numero 5 the XPath filter is
                        // [@combinazione='5'], and a missing match is skipped.
                        if (xCarichi != null)
                        {
                            XmlNode xnod = xCarichi.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE[@combinazione='" + c.numero.ToString() + "']");
                            if (xnod != null)
                            {
                                ((XmlElement)xnod).SetAttribute("durata", c.durata.ToString());
                                ((XmlElement)xnod).SetAttribute("descrizione", c.descrizione);
                                ((XmlElement)xnod).SetAttribute("combinazione_tipo", c.combinazione_tipo.ToString());
                                ((XmlElement)xnod).SetAttribute("attiva", c.attiva.ToString());
                            }

                            xnod = xCarichi.SelectSingleNode("REAZIONI_VINCOLARI/REAZIONI_VINCOLARI_COMBINAZIONE[@combinazione='" + c.numero.ToString() + "']");
                            if (xnod != null)
                            {
                                ((XmlElement)xnod).SetAttribute("durata", c.durata.ToString());
                                ((XmlElement)xnod).SetAttribute("descrizione", c.descrizione);
                                ((XmlElement)xnod).SetAttribute("combinazione_tipo", c.combinazione_tipo.ToString());
                                ((XmlElement)xnod).SetAttribute("attiva", c.attiva.ToString());
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Subscriptions are forwarded to the comunica delegate, so handlers are stored there.
        /// </summary>
        public event Communicate CommunicateEvent
        {
            // Adding combines delegates, so a handler added twice is called twice; removing one
            // that was never added leaves comunica unchanged.
            add
            {
                comunica += value;
            }
            remove
            {
                comunica -= value;
            }
        }
    }

}
