/*
 * Handles the import form's menu and toolbar commands and the views of results already read. Each
 * import handler sets the shared code frmMain.Progetto.stampe_import_tipo and adjusts which menu
 * items are visible. It then calls a loader (carica_dati_SwGen, carica_dati_ProSAP,
 * carica_RTF_CDS, apri_dir_CDS or an xlam reader) with a format key and a section such as
 * "sollecitazioni", always after the code is set. The action method lets callers start the same
 * imports with a string command. Data read from the XML file fileXml or held in Matr_Comb_carichi
 * is shown in the property grid through PG1_compila, as text in RTB1 and as HTML in WB1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Diagnostics;





namespace ixraVel
{
    public partial class frmImportCDS : Form
    {

        /// <summary>
        /// Reads the support reactions of one node from fileXml into Reazioni_Vincolari_Nodo3D, one
        /// clCarico per load combination, then refills the property grid with them. The list is
        /// replaced by a new empty one before any check. If the file is missing, the document is
        /// empty, or CARICHI, REAZIONI_VINCOLARI or the node itself is absent, a message is shown
        /// and the method returns early, leaving that list empty.
        /// </summary>
        private bool cerca_reazione_vincolare(string Nodo3Dstr) {
            /* cerca le reazioni vincolari di un dato nodo (trave)
             * A completamento della lettura dei dati non viene utilizzato (problema riconoscimento stampe localizzate, 
             * l'esportazione in CSV dovrebbe risolvere interamente il problema
             */
            
            this.Reazioni_Vincolari_Nodo3D = new List<clCarico>();
            // lettura da file
            XmlDocument xmlDoc = new XmlDocument(); //* create an xml document object.

            string str = "";
            int i, j;
            bool ret = false;

            XmlNode nodo;
            // Checked before Load, because XmlDocument.Load throws when the file is missing.
            if (!File.Exists(this.fileXml)) {
                str = "Attenzione! non è stato caricato il file dei dati di output (stempe di servizio) CDS" ;
                MessageBox.Show(str);
                return (ret);
            }

            CultureInfo culture = CultureInfo.InvariantCulture;
            xmlDoc.Load(this.fileXml);
            // A document with no child nodes holds nothing to read, so the user is asked to reload
            // the report.
            if (xmlDoc.ChildNodes.Count < 1) {
                str = "Attenzione! Non sono stati letti i dati di input CDS. \n Ricarica la relazione CDS" ;
                MessageBox.Show(str);
                return (ret);
            }

            // The last top-level child is taken as the data root, which skips an XML declaration
            // or comments placed before the root element.
            XmlNode dati_cds = xmlDoc.ChildNodes[xmlDoc.ChildNodes.Count - 1];
            XmlNode nd_carichi = dati_cds.SelectSingleNode("CARICHI");

            if (nd_carichi == null) {
                MessageBox.Show("Dati dei carichi non caricati");
                return (false);
            }

            // aggiorno dati
            XmlNode reazioni_vincolari = nd_carichi.SelectSingleNode("REAZIONI_VINCOLARI");
            if (reazioni_vincolari == null) {
                MessageBox.Show("Reazioni vincolari non presenti o non stampate.\n" +
                    "Verificare di aver spuntato la voce 'reazioni vincolari' nelle stampe di servizio.\n");
                return (false);
            }

            // cerco il nodo 
            nodo = reazioni_vincolari.SelectSingleNode("REAZIONI_VINCOLARI_COMBINAZIONE/nodo[@Nodo=" + Nodo3Dstr + "]");

            // This single lookup only decides whether the node has reactions at all; every match
            // is collected further down with SelectNodes.
            if (nodo == null) {
                MessageBox.Show("Reazioni vincolari non presenti per il nodo " + Nodo3Dstr + ".\n Il nodo non ha vincoli esterni.");
                return (false);
            }
            // sono attributi globali 
            str = "";
            // The unit is read once, from the parent of the first match, and copied to every
            // reaction built below, including those from other combination blocks.
            if (nodo.ParentNode.Attributes.GetNamedItem("UM") != null) {
                str = nodo.ParentNode.Attributes.GetNamedItem("UM").Value;
            }

            // Yields one match for each combination block that lists this node; each one becomes
            // one clCarico.
            XmlNodeList lista = reazioni_vincolari.SelectNodes("REAZIONI_VINCOLARI_COMBINAZIONE/nodo[@Nodo=" + Nodo3Dstr + "]");
            clCarico reazione_vincolare;
            foreach (XmlNode nodo_s in lista) {
                reazione_vincolare = new clCarico();
                reazione_vincolare.UM = str;
                // Every component is optional. A missing attribute leaves the clCarico default,
                // and a value the converter rejects is swallowed, so one bad field does not drop
                // the whole reaction.
                if (nodo_s.Attributes.GetNamedItem("Fx") != null) {
                    try {
                        reazione_vincolare.Fx = clFunctionsGen.func_converti_string_to_db (nodo_s.Attributes.GetNamedItem("Fx").Value);
                    } catch { ; }
                }
                if (nodo_s.Attributes.GetNamedItem("Fy") != null) {
                    try {
                        reazione_vincolare.Fy = clFunctionsGen.func_converti_string_to_db (nodo_s.Attributes.GetNamedItem("Fy").Value);
                    } catch { ; }
                }
                if (nodo_s.Attributes.GetNamedItem("Fz") != null) {
                    try {
                        reazione_vincolare.Fz = clFunctionsGen.func_converti_string_to_db (nodo_s.Attributes.GetNamedItem("Fz").Value);
                    } catch { ; }
                }
                if (nodo_s.Attributes.GetNamedItem("Fz") != null) {
                    try {
                        reazione_vincolare.Fz = clFunctionsGen.func_converti_string_to_db (nodo_s.Attributes.GetNamedItem("Fz").Value);
                    } catch { ; }
                }
                if (nodo_s.Attributes.GetNamedItem("Mx") != null) {
                    try {
                        reazione_vincolare.Mx = clFunctionsGen.func_converti_string_to_db (nodo_s.Attributes.GetNamedItem("Mx").Value);
                    } catch { ; }
                }
                if (nodo_s.Attributes.GetNamedItem("My") != null) {
                    try {
                        reazione_vincolare.My = clFunctionsGen.func_converti_string_to_db (nodo_s.Attributes.GetNamedItem("My").Value);
                    } catch { ; }
                }
                if (nodo_s.Attributes.GetNamedItem("Mz") != null) {
                    try {
                        reazione_vincolare.Mz = clFunctionsGen.func_converti_string_to_db (nodo_s.Attributes.GetNamedItem("Mz").Value);
                    } catch { ; }
                }
                // The combination number sits on the enclosing combination element. If that
                // attribute is absent, the access throws inside the try and numero keeps its
                // default.
                try {
                    reazione_vincolare.numero = clFunctionsGen.func_converti_string_to_int(nodo_s.ParentNode.Attributes.GetNamedItem("combinazione").Value);
                } catch {; }



                Reazioni_Vincolari_Nodo3D.Add(reazione_vincolare);
            }


            // The grid is refilled only after the loop, so it sees the complete list.
            PG1_compila("reazioni_vincolari");



            return (false);


        }


        /// <summary>
        /// Wraps clFunctionsGen.func_converti_string_to_db. An empty string returns 0 without
        /// calling the converter, and any exception from the converter is caught, so a fixed
        /// fallback value is returned instead of an exception reaching the caller.
        /// </summary>
        public static double func_converti_string_to_db(string str)
        {
            if (str == "") return (0);
            CultureInfo culture = CultureInfo.InvariantCulture;
            NumberFormatInfo formatter = culture.NumberFormat; // NumberFormatInfo.InvariantInfo;
            try
            {
                return clFunctionsGen.func_converti_string_to_db(str);
            }
            catch { ; }
            return (123456);
        }

        /// <summary>
        /// Reloads the input section of the report through carica_RTF_CDS.
        /// </summary>
        private void datiDiInputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            carica_RTF_CDS("input");
        }

        private void carichiAstestampeDiServizioToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the combination matrix Matr_Comb_carichi twice: as padded plain text in RTB1 and
        /// as HTML tables in WB1, after first filling the grid with the combinations. Column 0
        /// holds the condition name and columns 1 onward hold the values for each combination,
        /// which are numbered by column index in the header.
        /// </summary>
        void visualizza_combinazioni() {

            // scirive in html i valori delle combinazioni
            PG1_compila("combinazioni");
            // Resets RTB1 to the title alone, so text from a previous view is discarded and one
            // line per row is appended below.
            RTB1.Text = "\n" + " TABELLA COMBINAZIONI DI CARICO" + "\n" + "\n"; // intestazione tabella

            string html_string = "";
            string str = "";

            // html_string starts with the heading and the first header cell; column headers are
            // appended to this same string below.
            html_string = "<h1 style=\"font-family:Arial\">TABELLA COMBINAZIONI DI CARICO</h1>";

            html_string += "<table style=\"font-size:10px;font-family:arial;border:1px solid black\" border=0>";
            html_string += "<tr style=\"border:1px solid black\">";
            html_string += "<td style=\"width:150px\">" + " <b>condizione " + "</b></td>";

            try {
                // Without a matrix, an empty combination list gets a warning and the partial
                // header is still displayed. A non-empty list clears the HTML, so the browser
                // shows an empty page.
                if (this.Matr_Comb_carichi == null)
                {
                    if (this.CombinazioniCarichi.Count == 0)
                    {
                        MessageBox.Show("Attenzione! non ci sono combinazioni di carico");
                    }
                    else
                    {
                        html_string = "";
                    }
                }
                else
                {
                    // The exclusive bound Math.Min(20, cols) limits the first table to columns 1
                    // to 19. Example: 25 columns give 1..19 here and 20..24 in the second table;
                    // 20 columns give 1..19 and no second table, because 20 > 20 is false.
                    for (int j = 1; j < Math.Min(20, this.Matr_Comb_carichi.GetLength(1)); j++)
                    {
                        html_string += "<td style=\"width:50px;border:1px solid black\">" + "<center><b>" + j.ToString() + "</b></center></td>";
                    }



                    html_string += "</tr>";
                    for (int i = 0; i < this.Matr_Comb_carichi.GetLength(0); i++)
                    {
                        // Each row is handled only when its name cell is not null; the name is
                        // copied into str to build the text line.
                        str = this.Matr_Comb_carichi[i, 0];
                        html_string += "<tr style=\"border:1px solid black\">";
                        if (str != null)
                        {
                            // Pads the name to 30 characters so the pipe-separated values line up
                            // in RTB1. A longer name is left as it is, and the HTML cell uses the
                            // unpadded name from the matrix.
                            for (int k = str.Length; k < 30; k++)
                            {
                                str += " ";
                            }
                            html_string += "<td style=\"width:150px\">" + this.Matr_Comb_carichi[i, 0] + "</td>";
                            for (int j = 1; j < Math.Min(20, this.Matr_Comb_carichi.GetLength(1)); j++)
                            {
                                html_string += "<td style=\"width:50px\">" + "<center>" + this.Matr_Comb_carichi[i, j] + "</center></td>";
                                // The text line collects each value as "| value " and is closed
                                // with " |" after the loop, then appended to RTB1 on a new line.
                                str = (str + "| " + this.Matr_Comb_carichi[i, j] + " ");
                            }
                            str = (str + " |");
                            this.RTB1.Text += "\n" + str;

                            html_string += "</tr>";
                        }
                    }
                    html_string += "</table>";
                    html_string += "<br>";
                    // seconda parte della tabella
                    if (this.Matr_Comb_carichi.GetLength(1) > 20)
                    {
                        html_string += "<table style=\"font-size:10px;font-family:arial;border:1px solid black\" border=0>";
                        html_string += "<tr style=\"border:1px solid black\">";
                        html_string += "<td style=\"width:150px;\">" + " <b>condizione " + "</b></td>";
                        for (int j = 20; j < this.Matr_Comb_carichi.GetLength(1); j++)
                        {
                            html_string += "<td style=\"width:50px;border:1px solid black\">" + "<center><b>" + j.ToString() + "</b></center></td>";
                        }
                        html_string += "</tr>";
                        for (int i = 0; i < this.Matr_Comb_carichi.GetLength(0); i++)
                        {
                            // As in the first table, rows whose name cell is null are left out;
                            // any other exception falls to the catch below and the HTML built
                            // so far is still shown.
                            str = this.Matr_Comb_carichi[i, 0];
                            if (str == null) continue;
                            html_string += "<tr style=\"border:1px solid black\">";

                            for (int k = str.Length; k < 30; k++)
                            {
                                str += " ";
                            }
                            html_string += "<td style=\"width:150px\">" + this.Matr_Comb_carichi[i, 0] + "</td>";
                            for (int j = 20; j < this.Matr_Comb_carichi.GetLength(1); j++)
                            {
                                html_string += "<td style=\"width:50px\">" + "<center>" + this.Matr_Comb_carichi[i, j] + "</center></td>";
                                str = (str + "| " + this.Matr_Comb_carichi[i, j] + " ");
                            }
                            str = (str + " |");
                            this.RTB1.Text += "\n" + str;
                            html_string += "</tr>";
                        }
                        html_string += "</table>";
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show("Impossibile caricare correttamente la tabella delle combinazioni di calcolo:\n" + ex.Message,
                                "combinazioni calcolo", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Navigating to about:blank and writing an empty string clears the previous page
            // before DocumentText receives the new HTML.
            this.WB1.Navigate("about:blank");
            if (this.WB1.Document != null)
            {
                this.WB1.Document.Write(string.Empty);
            }
            this.WB1.DocumentText = html_string;
            // Switches splitContainer2 to show only its second panel.
            this.splitContainer2.Panel1Collapsed = true;
            this.splitContainer2.Panel2Collapsed = false;
        }

        /// <summary>
        /// Menu entry for the combination table view.
        /// </summary>
        private void combinazioniDiCaricoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            visualizza_combinazioni();
        }


        private void condizioniDiCaricoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Fills the grid with the elementary load conditions.
            PG1_compila("condizioni");
        }

        /// <summary>
        /// The form is switched to member mode first and only then the grid is filled with element
        /// data, so the member load sheet is shown in that layout.
        /// </summary>
        private void carichiEstremoAstaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // visualizza tabella scheda carichi
            imposta_form("asta");
            PG1_compila("datielemento");
        }

        /// <summary>
        /// Opens the PDF guide in the help folder beside the executable with the shell's default
        /// viewer; a missing file makes the click do nothing.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string filename = System.IO.Path.Combine(Application.StartupPath, "help");
            filename = System.IO.Path.Combine(filename, @"Guida_import_dati_unioni.pdf");
            if (File.Exists(filename))
            {
                Process.Start(filename);
            }
        }



        /// <summary>
        /// Same action as the other input-section entries: reloads the input section.
        /// </summary>
        private void datiInputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            carica_RTF_CDS("input");

        }

        /// <summary>
        /// Reloads the section read from the service prints.
        /// </summary>
        private void carichiAstestampeDiServizioToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            carica_RTF_CDS("servizio");
        }

        /// <summary>
        /// Reloads the output section of the report.
        /// </summary>
        private void datiOutputCDSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            carica_RTF_CDS("output");
        }

        private void leggiDirectoryProgettoCDSToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the reaction page in the grid. frmImportCDS_Load hides this item and
        /// Leggi_dati_progetto_CDS makes it visible.
        /// </summary>
        private void reazVincolareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.PG1_compila("reazione_vincolare");
        }



        private void importaDatiProSAPToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hides the three items that Leggi_dati_progetto_CDS shows, sets type code 1 and reads the
        /// whole report, with an empty section argument.
        /// </summary>
        private void relazioneCompletaODatiDiInputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Relazione di calcolo completa o solo dati di input (prosap)
            this.reazVincolareToolStripMenuItem.Visible = false;
            ricaricaDatiCDSToolStripMenuItem.Visible = false;
            condizioniDiCaricoToolStripMenuItem.Visible = false;
            frmMain.Progetto.stampe_import_tipo = 1; //PROSAP....
            carica_dati_SwGen("", "", "prosap");
        }

        private void stampaSollecitazioniAstePerCombinazioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Stampa sollecitazioni aste per combinazioni di calcolo (prosap)
            this.reazVincolareToolStripMenuItem.Visible = false;
            ricaricaDatiCDSToolStripMenuItem.Visible = false;
            condizioniDiCaricoToolStripMenuItem.Visible = false;

            // The code is checked before it is overwritten, so crea_xmlDatiCDS runs only when the
            // previous import used a different type. It is skipped on repeated imports of type 1.
            if (frmMain.Progetto.stampe_import_tipo != 1) crea_xmlDatiCDS();
            frmMain.Progetto.stampe_import_tipo = 1; //PROSAP....
            // This type reads the forces section through its own loader, carica_dati_ProSAP,
            // rather than carica_dati_SwGen.
            carica_dati_ProSAP("", "sollecitazioni");
        }



        private void importaDatiDaRelazioneEdilusToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }


        private void importaDatiDaRelazioneSISMICADToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //stampe import dati sismicad
            //riempie la struttura dati clcds
            this.reazVincolareToolStripMenuItem.Visible = false;
            ricaricaDatiCDSToolStripMenuItem.Visible = false;
            condizioniDiCaricoToolStripMenuItem.Visible = false;

            // The prompt lists the tables the report must contain, and asks for confirmation
            // before reading starts.
            string testo = "Per l'import dei dati da relazione Sismicad occorre aver stampato i seguenti tabulati : \n" +
                "\n" +
                " - Materiali legno\n" +
                "  - Sezioni rettangolari in legno \n" +
                "  - Condizioni elementari di carico \n" +
                "  - Combinazioni di carico \n" +
                "  - Caratteristiche meccaniche aste \n" +
                "  - Definizioni aste \n" +
                "  - Sollecitazioni aste in combinazioni di carico"
                ;
            testo += "\n\nVuoi procedere con la lettura dei dati?";


            DialogResult ris = MessageBox.Show(testo, "stampe", MessageBoxButtons.YesNo);
            // The type code is stored before the answer is checked, so it stays 3 even when the
            // user chooses No.
            frmMain.Progetto.stampe_import_tipo = 3; // SISMICAD....
            if (ris == System.Windows.Forms.DialogResult.No) return;

            carica_dati_SwGen("", "", "sismicad");
        }

        /// <summary>
        /// Type code 3, reading the whole report without the confirmation prompt of the entry
        /// above.
        /// </summary>
        private void datiDiInputToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //Relazione di calcolo completa o solo dati di input (sismicad)
            this.reazVincolareToolStripMenuItem.Visible = false;
            ricaricaDatiCDSToolStripMenuItem.Visible = false;
            condizioniDiCaricoToolStripMenuItem.Visible = false;
            frmMain.Progetto.stampe_import_tipo = 3; // SISMICAD....
            carica_dati_SwGen("", "", "sismicad");
        }

        /// <summary>
        /// Type code 3, reading only the member forces section.
        /// </summary>
        private void stampaSollecitazioniAstePerCombinazioniToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //Stampa sollecitazioni aste per combinazioni di calcolo (sismicad)
            this.reazVincolareToolStripMenuItem.Visible = false;
            ricaricaDatiCDSToolStripMenuItem.Visible = false;
            condizioniDiCaricoToolStripMenuItem.Visible = false;
            frmMain.Progetto.stampe_import_tipo = 3; // SISMICAD....
            carica_dati_SwGen("", "sollecitazioni", "sismicad");
        }


        private void importaDatiDaRelazioneIperspaceToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Type code 4 with section "input"; the output half is read by the next handler.
        /// </summary>
        private void relazioneCompletaODatiDiInputToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //Relazione di calcolo completa o solo dati di input (iperspace)
            string filename = frmMain.Progetto.CDS_Stampe_Input;
            frmMain.Progetto.stampe_import_tipo = 4;               // iperspace
            carica_dati_SwGen("", "input", "iperspace");
        }

        /// <summary>
        /// Type code 4 with section "output".
        /// </summary>
        private void stampaSollecitazioniAstePerCombinazioniToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            frmMain.Progetto.stampe_import_tipo = 4;               // iperspace
            carica_dati_SwGen("", "output", "iperspace");
        }

        private void importaDatiDaToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Type code 5, reading the whole report.
        /// </summary>
        private void relazioneCompletaODatiDiInputToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            // Analisi casi MODEST .........
            frmMain.Progetto.stampe_import_tipo = 5;               // MODEST
            carica_dati_SwGen("", "", "modest");
        }

        /// <summary>
        /// Type code 5, reading only the forces section.
        /// </summary>
        private void soloSollecitazioniAstePerCombinazioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Analisi casi MODEST .........
            frmMain.Progetto.stampe_import_tipo = 5;               // MODEST
            carica_dati_SwGen("", "sollecitazioni", "modest");
        }

        /// <summary>
        /// Type code 6. A value of -2 in stampe_import_riferimenti_assi is treated as the default
        /// setting: instead of importing, the user is warned and the member axis reference page is
        /// opened. The import then runs only on a later click, after another option has been
        /// chosen.
        /// </summary>
        private void importaDatiDaRelazioneMasterSAPToolStripMenuItem_Click(object sender, EventArgs e) {

            frmMain.Progetto.stampe_import_tipo = 6; //mastersap....
            int selected_option = frmMain.Progetto.stampe_import_riferimenti_assi;
            if (selected_option == -2) //default
            {
                // proponi opzione da utilizzare
                string messaggio = "Prima di proseguire verifica che il sistema di riferimento locale per la lettura delle stampe MasterSAP ";
                messaggio += "sia stato impostato correttamente.\n\n";
                // The default reference name is found in two steps. The per-type index for code 6
                // is read from stampe_import_riferimenti_assi_default and then used to index
                // stampe_import_riferimenti_assi_tipi.
                messaggio += "Imponendo il valore di 'default' verrà adottato il riferimento " + frmMain.Progetto.stampe_import_riferimenti_assi_tipi[frmMain.Progetto.stampe_import_riferimenti_assi_default[frmMain.Progetto.stampe_import_tipo]];
                MessageBox.Show(messaggio, "warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.imposta_form("asta");
                PG1_compila("sist_rif_aste");
            } else {
                carica_dati_SwGen("", "", "mastersap");
            }

         }

        /// <summary>
        /// Type code 2, reading only the member forces section.
        /// </summary>
        private void sollecitazioniAstecsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Stampa sollecitazioni aste per combinazioni di calcolo (edilus)
            this.reazVincolareToolStripMenuItem.Visible = false;
            ricaricaDatiCDSToolStripMenuItem.Visible = false;
            condizioniDiCaricoToolStripMenuItem.Visible = false;
            frmMain.Progetto.stampe_import_tipo = 2; //Edilus....
            carica_dati_SwGen("", "sollecitazioni", "edilus");
        }

        /// <summary>
        /// Type code 2, reading the whole report after hiding the project-directory items.
        /// </summary>
        private void relazioneDiCalcoloRTFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //stampe import dati edilus
            //riempie la struttura dati clcds
            this.reazVincolareToolStripMenuItem.Visible = false;
            ricaricaDatiCDSToolStripMenuItem.Visible = false;
            condizioniDiCaricoToolStripMenuItem.Visible = false;
            frmMain.Progetto.stampe_import_tipo = 2; //EDilus....
            carica_dati_SwGen("", "", "edilus");
        }

        /// <summary>
        /// Tag is set to "stop" before the question is asked, so it reads "stop" whichever answer
        /// is given. Only Yes calls CancelAsync, which merely requests cancellation; the worker
        /// must notice it through CancellationPending.
        /// </summary>
        private void tsb_stop_Click(object sender, EventArgs e) {
            this.tsb_stop.Tag = "stop";
            if (DialogResult.Yes == MessageBox.Show("Sei sicuro di vole annullare l'import dei dati?", "Annulla import", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
                this.backgroundWorker1.CancelAsync();
            }
        }



        /// <summary>
        /// Opens the same axis reference page that the type 6 handler shows in its default case.
        /// </summary>
        private void impostaSistemaDiRiferimentoLocaleAsteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.imposta_form("asta");
            PG1_compila("sist_rif_aste");
        }

        /// <summary>
        /// Type code 7, reading the whole report.
        /// </summary>
        private void datiDiInputToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            //Relazione di calcolo completa o solo dati di input (Archimede)
            frmMain.Progetto.stampe_import_tipo = 7; //Archimede....
            carica_dati_SwGen("", "", "progettoarchimede");
        }

        /// <summary>
        /// Type code 7, reading only the forces section.
        /// </summary>
        private void sollecitazioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Stampa sollecitazioni aste (Archimede)
            frmMain.Progetto.stampe_import_tipo = 7; //Archimede....
            carica_dati_SwGen("", "sollecitazioni", "progettoarchimede");
        }

        /// <summary>
        /// Four output-dependent items are hidden first; combinations, conditions and member loads
        /// become visible only if fileXml already exists. The reaction item stays hidden, and the
        /// member loads item, which is not hidden here, keeps its designer visibility when the file
        /// is missing.
        /// </summary>
        private void frmImportCDS_Load(object sender, EventArgs e) {
            ricaricaDatiCDSToolStripMenuItem.Visible = false; // si riferiscono ai dati del tabulato di output di CDS
            condizioniDiCaricoToolStripMenuItem.Visible = false;
            combinazioniDiCaricoToolStripMenuItem.Visible = false;
            reazVincolareToolStripMenuItem.Visible = false;


            if (combinazioniDiCaricoToolStripMenuItem.Visible == false && File.Exists(fileXml)) {
                combinazioniDiCaricoToolStripMenuItem.Visible = true;
            }
            if (condizioniDiCaricoToolStripMenuItem.Visible == false && File.Exists(fileXml)) {
                condizioniDiCaricoToolStripMenuItem.Visible = true;
            }
            if (carichiEstremoAstaToolStripMenuItem.Visible == false && File.Exists(fileXml)) {
                carichiEstremoAstaToolStripMenuItem.Visible = true;
            }
        }

        /// <summary>
        /// Fills RTB1 with help text for "start" or "sistema_riferimento". Each case copies the
        /// local axes picture from the img folder to the clipboard if it exists, and picks an RTF
        /// file from the help folder. Any other argument leaves the path empty, so File.Exists
        /// fails and only two blank lines are shown.
        /// </summary>
        public void load_warning(string warning) {
            // carica tutti i possibili messaggi di warning relativi al form
            string testo = "";
            string percorso_file = "";
            if (warning == "start") {
                testo = "\n\n-----------------------------------------------------------------------------------------";
                testo += "Attenzione! \n E' cura e responsabilità dell'utente assicurarsi che la procedura di import dei dati avvenga correttamente.";
                testo += "Si consiglia di verificare al termine dell'operazione che i dati importati siano corretti, effettuando dei controlli campione tenendo conto anche del sistema di riferimento locale adottato per le aste.\n";
                testo += "Eventuali variazioni nelle stampe dei tabulati potrebbero infatti alterare i risultati.\n\n";
                testo += "Nel caso si riscontrino anomalie vi preghiamo di contattare il nostro servizio di assistenza tecnica inviando le stampe utilizzate.";
                testo = "-----------------------------------------------------------------------------------------\n\n";

                string pathimg = System.IO.Path.Combine(Application.StartupPath, "img");
                pathimg = System.IO.Path.Combine(pathimg, "sistemi_riferimento_locali_aste.jpg");

                if (File.Exists(pathimg)) {
                    Clipboard.SetImage(Image.FromFile(pathimg));
                }


                percorso_file = System.IO.Path.Combine(Application.StartupPath, "help");
                percorso_file = System.IO.Path.Combine(percorso_file, "Warning_import.rtf");

            }
            if (warning == "sistema_riferimento") {

                testo = "\n\n-----------------------------------------------------------------------------------------";
                testo += "Attenzione! \n E' cura e responsabilità dell'utente assicurarsi che la procedura di import dei dati avvenga correttamente.";
                testo += "Si consiglia di verificare al termine dell'operazione che i dati importati siano corretti, effettuando dei controlli campione tenendo conto anche del sistema di riferimento locale adottato per le aste.\n";
                testo += "Eventuali variazioni nelle stampe dei tabulati potrebbero infatti alterare i risultati.\n\n";
                testo += "Nel caso si riscontrino anomalie vi preghiamo di contattare il nostro servizio di assistenza tecnica inviando le stampe utilizzate.";
                testo = "-----------------------------------------------------------------------------------------\n\n";

                string pathimg = System.IO.Path.Combine (Application.StartupPath, "img");
                pathimg = System.IO.Path.Combine(pathimg, "sistemi_riferimento_locali_aste.jpg");

                if (File.Exists(pathimg)) {
                    Clipboard.SetImage(Image.FromFile(pathimg));
                }

                percorso_file = System.IO.Path.Combine(Application.StartupPath, "help");
                percorso_file = System.IO.Path.Combine(percorso_file, "sistema_riferimento_import.rtf");
            }
            // The text is set first; if the chosen RTF file exists, LoadFile below replaces it
            // entirely.
            this.RTB1.Text = testo;
            this.RTB1.Text += "\n\n";
            if (File.Exists(percorso_file)) {
                this.RTB1.LoadFile(percorso_file);
            }
        }

        /// <summary>
        /// Lets callers start imports by command string. It resets Global_ask and stores the
        /// command in Tag and global_action, then runs the matching import. The three
        /// project-directory variants all start with "import_xlam_CDS", so they are tested first
        /// and return at once; otherwise the generic prefix branch would call
        /// Leggi_dati_progetto_CDS a second time.
        /// </summary>
        public void action(string action) {

            // ci permette di interrogare la form.
            this.Global_ask = "";
            this.Tag = action;
            this.global_action = action;
            if (action == "import_JASP") {
                //Relazione di calcolo completa o solo dati di input (jasp)
                frmMain.Progetto.stampe_import_tipo = 8; //JASP....
                carica_dati_SwGen("", "", "jasp");
            }
            if (action == "import_SISMICAD") {
                // import dati sismicad
                frmMain.Progetto.stampe_import_tipo = 3; // SISMICAD....
                carica_dati_SwGen("", "", "sismicad");
            }
            // These variants set Global_ask to "no" or "noS" and replace Tag with the base command
            // name before loading. The plain prefix branch keeps Global_ask empty and Tag exactly
            // as passed.
            if (action.StartsWith("import_xlam_CDS_ReadSoll")) {
                this.Global_ask = "no";
                this.Tag = "import_xlam_CDS_ReadSoll";
                carica_RTF_CDS("xlam");
                return;
            }
            if (action.StartsWith("import_xlam_CDS_2")) {
                this.Global_ask = "no";
                this.Tag = "import_xlam_CDS";
                this.Leggi_dati_progetto_CDS();
                return;
            }
            if (action.StartsWith("import_xlam_CDS_3")) {
                this.Global_ask = "noS";
                this.Tag = "import_xlam_CDS";
                this.Leggi_dati_progetto_CDS();
                return;
            }
            if (action.StartsWith("import_xlam_CDS")) {
                this.Leggi_dati_progetto_CDS();
            }
            // "import_verifichexlam_Iperspace" does not share this prefix, so only one of the two
            // readers runs, with an empty or "verifichexlam" mode.
            if (action.StartsWith("import_xlam_Iperspace")) {
                frmMain.Progetto.stampe_import_tipo = 4;
                leggi_dati_progetto_xlam_Iperspace ("");
            }
            if (action.StartsWith("import_verifichexlam_Iperspace")) {
                frmMain.Progetto.stampe_import_tipo = 4;
                leggi_dati_progetto_xlam_Iperspace("verifichexlam");
            }
            if (action.StartsWith("import_xlam_Mastersap")) {
                frmMain.Progetto.stampe_import_tipo = 6;
                leggi_dati_progetto_xlam_Mastersap("");
            }
            if (action.StartsWith("import_xlam_Sismicad")) {
                // A message first tells the user which RTF file to select, then the reader runs
                // with type code 3.
                imposta_modalita_messaggio("Import dati progetto XLAM.... selezionare il file rtf dei dati SISMICAD", null); // particolare
                frmMain.Progetto.stampe_import_tipo = 3; // SISMICAD....
                leggi_dati_progetto_xlam_Sismicad("verifichexlam");
            }

        }

        /// <summary>
        /// Type code 8, reading the whole report; same as the menu entry below.
        /// </summary>
        private void datiDiInputToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            //Relazione di calcolo completa o solo dati di input (jasp)
            frmMain.Progetto.stampe_import_tipo = 8; //JASP....
            carica_dati_SwGen("", "", "jasp");
        }

        private void importaDatiDaRelazioneJASPToolStripMenuItem_Click(object sender, EventArgs e) {
            frmMain.Progetto.stampe_import_tipo = 8; //JASP....
            carica_dati_SwGen("", "", "jasp");
        }

        /// <summary>
        /// Menu entry for reading a project directory.
        /// </summary>
        private void leggiDatiDaProgettoCDSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Leggi_dati_progetto_CDS();
        }

        /// <summary>
        /// Sets type code 0, shows the reload, conditions and reaction items, and opens the project
        /// directory through apri_dir_CDS with an empty path.
        /// </summary>
        void Leggi_dati_progetto_CDS() {
            this.ricaricaDatiCDSToolStripMenuItem.Visible = true;
            this.condizioniDiCaricoToolStripMenuItem.Visible = true;
            this.reazVincolareToolStripMenuItem.Visible = true;
            frmMain.Progetto.stampe_import_tipo = 0; //CDS....
            apri_dir_CDS("");
            this.ricaricaDatiCDSToolStripMenuItem.Visible = true;
        }

        /// <summary>
        /// Reloads only the input section.
        /// </summary>
        private void ricaricaSoloDatiDiInputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            carica_RTF_CDS("input");
        }

        /// <summary>
        /// Reloads only the output section.
        /// </summary>
        private void ricaricaDatiDiOutputStampa2rtfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            carica_RTF_CDS("output");
        }

        /// <summary>
        /// Reloads the member forces from the service prints.
        /// </summary>
        private void ricaricasollecitazioniDaStampeDiServizioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            carica_RTF_CDS("servizio");
        }

        private void tuttiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Gestione aste .....
        }

        private void importaDatiDaRelazioneDolmenToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

    }



}
