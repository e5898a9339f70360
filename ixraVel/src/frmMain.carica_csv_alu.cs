/*
 * Menu and toolbar handlers for the main form. Most of them hand off to other frmMain methods: the
 * grid theme, shell-opened folders, the converter install prompts, licence-gated printing through
 * check_login, and several test routines. The largest handler turns a semicolon-separated CSV into
 * XML. The CSV has one column per staffa and one row per attribute. The handler builds a staffaAlu
 * XML node per column, reads those nodes back into clStaffaAlu objects, and saves both forms into
 * one file chosen in a save dialog. Handlers share the form's dialogs, the PG1 grid, the VD1/VD2
 * drawing controls and fields such as asta_legno_glob and parete_PF_glob.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System.Diagnostics;


namespace ixraVel
{
    public partial class frmMain : Form
    {


        /// <summary>
        /// Sets the PG1 property grid's visual theme from a mode string. The Italian "semplice" is
        /// accepted as an alias of "simple", and any unrecognised value falls back to the default
        /// theme.
        /// </summary>
        public void imposta_PG1_theme(string mode) {


            OperatingSystem osInfo = System.Environment.OSVersion;

            int osVersion = osInfo.Version.Major;

            

            // The alias is rewritten before the switch, so a single "simple" case serves both
            // spellings.
            if (mode == "semplice") {

                mode = "simple";
            
            }

            switch (mode) {

                case "simple":
                    this.PG1.VisualTheme = XtremePropertyGrid.XTPPropertyGridVisualTheme.xtpGridThemeSimple;
                    break;
                case "Office2003":
                    PG1.VisualTheme = XtremePropertyGrid.XTPPropertyGridVisualTheme.xtpGridThemeOffice2003;
                    break;
                case "OfficeXP":
                    PG1.VisualTheme = XtremePropertyGrid.XTPPropertyGridVisualTheme.xtpGridThemeOfficeXP;
                break;
                // A null mode also lands here, because a C# string switch with no null case goes
                // to default.
                default:
                    PG1.VisualTheme = XtremePropertyGrid.XTPPropertyGridVisualTheme.xtpGridThemeDefault;
                    break;
            }


            // Refresh makes the grid repaint at once with the new theme rather than on its next
            // invalidation.
            PG1.Refresh();  

        }


        /// <summary>
        /// Opens the demo\dxf folder under the startup path in the shell. Nothing happens if the
        /// folder is missing, and a failed launch is silently swallowed.
        /// </summary>
        private void pianteDxfTipoPerImportPlatformframeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string dir = Path.Combine(Application.StartupPath, "demo");
            dir = Path.Combine(dir, "dxf");

            if (Directory.Exists(dir))
            {
                try
                {

                    System.Diagnostics.Process.Start(dir);

                }
                catch { }



            }
        }

        /// <summary>
        /// Toolbar items carry their key in Tag. Only items with a Tag reach
        /// inserisci_nuova_unione, and any exception from it is swallowed.
        /// </summary>
        private void toolStrip_Unioni_CP_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            try
            {
                // The != "" test compares an object to a string, so it is a reference comparison
                // rather than a text comparison.
                if (e.ClickedItem.Tag != null && e.ClickedItem.Tag != "")
                {
                    inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
                }
            }
            catch { }


        }

        private void toolStripContainer1_TopToolStripPanel_Click(object sender, EventArgs e)
        {

        }




        /// <summary>
        /// Same Tag-driven dispatch as the other joint toolbar, for a second strip of buttons.
        /// </summary>
        private void toolStrip_unioni_varie_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            try
            {
                if (e.ClickedItem.Tag != null && e.ClickedItem.Tag != "")
                {
                    inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
                }
            }
            catch { }


        }





        /// <summary>
        /// The print menu item does not print; it only opens the help prompt that offers the
        /// converter install.
        /// </summary>
        private void stampaDXFDWGBitmapToolStripMenuItem_Click(object sender, EventArgs e) {

            Err_Stampa_DXFDWGBmp_Show();
                        
                     
        }  

        
        /// <summary>
        /// Looks for setupconverter.exe in the converter folder under the startup path. If it is
        /// found, the folder is opened so the user can run the setup manually; otherwise the user
        /// is told the setup cannot be found. Both branches end in a message box.
        /// </summary>
        private void Installa_converter_DXFDWGBmp() {

            string msg_txt = "";

            string dir = Path.Combine(Application.StartupPath, "converter");

            if (File.Exists(Path.Combine(dir, "setupconverter.exe"))) {


                try {
                    // Opening the folder is best effort: a failure is swallowed and the
                    // instructions are still shown.
                    System.Diagnostics.Process.Start(dir);

                    }
                catch { }


                msg_txt = "Per installare il converter lanciare il file setupconverter.exe (con " +
                    "diritti di amministratore per Win7 e superiori).";
                msg_txt += "\n\nNOTA: al termine della procedura occorre riavviare il " +
                    "software per rendere effettive le modifiche.";
                MessageBox.Show(msg_txt);
                return;
           
            }
            else {

                msg_txt = "Impossibile trovare il file di installazione del converter.\n" +
                 " Contattare l'assistenza tecnica : info@vendor.example / 06 5550 0100";
                MessageBox.Show(msg_txt);
                return;

            }

       
        }
        
        /// <summary>
        /// Explains a likely cause of DXF/DWG/bitmap print errors and asks whether to install the
        /// converter. Only Yes goes on to Installa_converter_DXFDWGBmp.
        /// </summary>
        private void Err_Stampa_DXFDWGBmp_Show() {

            string msg_txt = "L'errore in fase di stampa in DXf/DWG/Bitmap può essere dovuto alla non corretta installazione dell'applicazione."
            + "\nPer risolvere il problema provare ad installare il converter manualmente.\n\nVuoi procedere con l'installazione del converter?";



            DialogResult ris = MessageBox.Show(msg_txt, "help", MessageBoxButtons.YesNoCancel);


            // Closing the three-button box with its close button returns Cancel, so that also
            // stops here.
            if (ris == DialogResult.No || ris == DialogResult.Cancel)
            {
                return;
            }


            Installa_converter_DXFDWGBmp();                      

        
        
        }


        /// <summary>
        /// Opens the application's startup folder in the shell and ignores any launch failure.
        /// </summary>
        private void apriDirectorySoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {

                System.Diagnostics.Process.Start(Application.StartupPath);

            }
            catch { }


        }

        /// <summary>
        /// Shows results for the current VisRis_liv and VisRis_combn_num. The check type is looked
        /// up by VisRis_verifica, which must be a valid index into VisRis_Verifiche_tipi. The grid
        /// is then filled with the "VisRis_1" page.
        /// </summary>
        private void visulRisultatiToolStripMenuItem_Click(object sender, EventArgs e)
        {

            this.visualizza_risultati_struttura_PF(VisRis_liv, VisRis_combn_num, VisRis_Verifiche_tipi[VisRis_verifica]);

            this.compila_PG1("VisRis_1", 0, 0);



        }



        /// <summary>
        /// Prepares the drawing sheets in "formato" mode first, so the grid page filled next works
        /// on the assembled sheets.
        /// </summary>
        private void impostazioneToolStripMenuItem_Click(object sender, EventArgs e)
        {

            this.assembla_tavole("formato");

            this.compila_PG1("tavole_esecutivi", 0, 0);



        }

        private void stampaTavoleToolStripMenuItem_Click(object sender, EventArgs e)
        {


            // Printing goes through check_login, which receives "assembla_tavole" as the action
            // key.
            this.check_login("assembla_tavole");


        }




        private void asciTestToolStripMenuItem_Click(object sender, EventArgs e)
        {

            MessageBox.Show(57.ToString());


        }

        /// <summary>
        /// Imports a CSV laid out with attributes in rows and staffa entries in columns. For
        /// example, a header "x;staffa A;staffa B" produces two staffaAlu nodes named "A" and "B".
        /// The method then needs the components archive file, converts every node into a
        /// clStaffaAlu, and saves the raw nodes plus a STAFFEALU block of serialised objects into
        /// the chosen XML file.
        /// </summary>
        private void caricaCsvAluToolStripMenuItem_Click(object sender, EventArgs e)
        {


            openFileDialog1.Filter = "csv(*.csv)|*.csv";
            openFileDialog1.ShowDialog();

            string ffile_name = openFileDialog1.FileName;


            // An empty or nonexistent file name ends the import before anything is read.
            if (!File.Exists(ffile_name)) { return; }

            StreamReader reader; 

            using (reader = new StreamReader(ffile_name))
            {

                reader.Close(); reader.Dispose();

            }



            // This reader serves the rest of the method, beginning with the header row.
            reader = new StreamReader(ffile_name);

            // The header row is read first. Its first cell is a label, and every later cell names
            // one staffa column.
            string ss = reader.ReadLine();

            string[] strX = ss.Split(new char[] { ';' });

            // The column count excludes the label cell: three header cells give LineCount 2, so
            // two staffaAlu nodes are created.
            int LineCount = strX.Length - 1;



            XmlDocument doc = new XmlDocument();

            // Until the STAFFEALU node is prepended at the end, root holds only the staffaAlu
            // nodes, in column order. The ChildNodes[nn] lookups below depend on that.
            XmlNode root = doc.CreateElement("ARCHIVIO_ALU");
            doc.AppendChild(root);

            XmlNode staffa;
            XmlNode cfg;
            XmlNode elem;
            string campo = "";

            List<clStaffaAlu> s_aluTemp = new List<clStaffaAlu>();
            clStaffaAlu s;


            for (int nn = 0; nn < LineCount; nn++)
            {

                staffa = doc.CreateElement("staffaAlu");
                root.AppendChild(staffa);

                // The word "staffa" is stripped from the header cell and the rest is trimmed, so
                // "staffa 12" becomes the name "12".
                campo = strX[nn + 1].Replace("staffa", "").Trim();

                cfg = doc.CreateElement("nome");
                staffa.AppendChild(cfg);
                cfg.InnerText = campo;
                
                s = new clStaffaAlu();
                s.numero = nn + 1;
                s.nome = campo;



            }



            //attributi######################

            string valore = "";
            string[] valori;

            // ss still holds the header row when this loop starts. The header therefore also
            // produces an element under each staffa, named after its first cell and holding the
            // raw header text.
            while (ss != null)
            {

                // Blank lines are skipped without producing elements.
                if (ss != "")
                {

                    strX = ss.Split(new char[] { ';' });
                   
                    // The first cell of each row becomes an element name, so it must be a valid
                    // XML name; otherwise CreateElement throws and the import stops.
                    campo = strX[0].Trim();

                    // Every data row needs at least LineCount + 1 cells, or strX[nn + 1] goes out
                    // of range.
                    for (int nn = 0; nn < LineCount; nn++)
                    {
                        staffa = root.ChildNodes[nn];

                        cfg = doc.CreateElement(campo);
                        staffa.AppendChild(cfg);

                        valore = strX[nn + 1].Trim();

                        // A value with '|' becomes a list of same-named children. For example,
                        // "4|6" under Rk_ca gives <Rk_ca><Rk_ca>4</Rk_ca><Rk_ca>6</Rk_ca></Rk_ca>,
                        // and the array readers below count exactly that nesting.
                        if (valore.Contains("|")) {

                            valori = valore.Split(new char[] { '|' });
                        
                            for (int kk = 0;kk<valori.Length; kk++){
                                elem = doc.CreateElement(campo);
                                cfg.AppendChild(elem);
                                elem.InnerText = valori[kk];

                            }



                        
                        
                        } else {
                            // A plain value is stored as text with no child elements, so the
                            // nested lookups below find zero items for it.
                            cfg.InnerText = valore;

                        }


                        





                    }

                    // Reading the next line here, then breaking on null, ends the loop right after
                    // the last row.
                    ss = reader.ReadLine();

                    if (ss == null) { break; }



                }
                else
                {
                    ss = reader.ReadLine();
                }

            }

      

            //imposta numero staffa

            for (int nn = 0; nn < LineCount; nn++)
            {
                // Each staffa gets a 1-based "numero" equal to its column position, prepended so
                // that it is the node's first child.
                staffa = root.ChildNodes[nn];

                cfg = doc.CreateElement("numero");
                staffa.PrependChild(cfg); //la posiziono elemento un elemento prima del nodo
                cfg.InnerText = (nn + 1).ToString();


            }




           

            //parte nel file xml delle configurazioni
            XmlDocument cfg_doc = new XmlDocument();

            // Without the components archive file the import ends here, and nothing is saved.
            if (!File.Exists(frmMain.ArchivioComponentiFile)) { return; }

            cfg_doc.Load(frmMain.ArchivioComponentiFile);




            // The XPath matches a STAFFEALU element one level below the document element. Any
            // existing one is removed from the last child of the document and replaced with a
            // fresh, empty one.
            XmlNode node = cfg_doc.SelectSingleNode("*/STAFFEALU");

            if (node != null) {

                cfg_doc.LastChild.RemoveChild(node);
           
            
            }


            node = cfg_doc.CreateElement("STAFFEALU");
            cfg_doc.LastChild.AppendChild(node);




           




     

            double v1=0;
            double v2 = 0;

            // From here every staffaAlu node is turned into a clStaffaAlu. Each element read with
            // SelectSingleNode(...).InnerText must exist, or a null reference stops the import.
            int n_ele = 0;
            //riempi s.ALU###
            foreach (XmlNode st in root.ChildNodes)
            {

                s = new clStaffaAlu();
                s.numero = clFunctionsGen.func_converti_string_to_int(st.SelectSingleNode("numero").InnerText);
                s.descrizione = st.SelectSingleNode("descrizione").InnerText;
                s.tipo = st.SelectSingleNode("tipo").InnerText;
                s.nome = st.SelectSingleNode("nome").InnerText;
                s.s = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("s").InnerText);
                s.La = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("La").InnerText);
                s.Lb = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("Lb").InnerText);
                s.H = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("H").InnerText);
                s.Ht_min = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("Ht_min").InnerText);
                s.Bnt_min = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("Bnt_min").InnerText);

                v1 = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("zulV_parz").InnerText);
                v2 = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("zulV_tot").InnerText);

                // zulV_arr holds the partial value at index 0 and the total at index 1.
                s.zulV_arr = new double[] { v1, v2 };

                v1 = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("Rk_parz").InnerText);
                v2 = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("Rk_tot").InnerText);

                // Rk_arr is a 2x2 array whose two rows are identical {partial, total} pairs.
                s.Rk_arr = new double[,] { { v1, v2 }, { v1, v2 } };



                // The count is taken from the nested same-named children. A value written without
                // '|' has none, so it yields an empty zulV_ca array. For example, "5" gives length
                // 0, while "5|7" gives {5, 7}.
                n_ele = st.SelectSingleNode("zulV_ca").SelectNodes("zulV_ca").Count;
                s.zulV_ca = new double[n_ele];


                for (int h = 0; h < n_ele; h++)
                {
                    s.zulV_ca[h] = clFunctionsGen.func_converti_string_to_db(
                       st.SelectSingleNode("zulV_ca").SelectNodes("zulV_ca")[h].InnerText);

                }




                // Rk_ca is read with the same nesting rule as zulV_ca.
                n_ele = st.SelectSingleNode("Rk_ca").SelectNodes("Rk_ca").Count;
                s.Rk_ca = new double[n_ele];


                for (int h = 0; h < n_ele; h++)
                {
                    s.Rk_ca[h] = clFunctionsGen.func_converti_string_to_db(
                       st.SelectSingleNode("Rk_ca").SelectNodes("Rk_ca")[h].InnerText);

                }




                // A new clForatura is assigned before its diameter is set from d_ala_piccoli.
                s.connettore_ala.foratura = new clForatura();

                s.connettore_ala.foratura.d = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("d_ala_piccoli").InnerText);


               




                s.connettore_ala.descrizione = st.SelectSingleNode("fissaggi_ala_piccoli_descr").InnerText;
                s.connettore_ala.d = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("fissaggi_ala_piccoli_d").InnerText);
                s.connettore_ala.L = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("fissaggi_ala_piccoli_L").InnerText);
                s.connettore_ala_num = new int[2];

                // The partial count element must exist. Only its empty text is turned into "0".
                elem = st.SelectSingleNode("fissaggi_ala_piccoli_num_parz");

                campo = elem.InnerText;
                if (campo == "" || campo == null) { campo = "0"; }
                s.connettore_ala_num[0] = clFunctionsGen.func_converti_string_to_int(campo);

                // The total count is optional: a missing element or empty text both become 0.
                elem = st.SelectSingleNode("fissaggi_ala_piccoli_num_tot");

                if (elem != null)
                {

                    campo = elem.InnerText;


                    }


                else
                {

                    campo = "0";
                }

                if (campo == "") { campo = "0"; }

                s.connettore_ala_num[1] = clFunctionsGen.func_converti_string_to_int(campo);






                s.ancorante_foro_d = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("d_ala_grandi").InnerText);

                // The descr list alone sets the size of all four anchor arrays. A single descr
                // value without '|' gives n_ele 0, so the whole anchor group stays empty. The d, L
                // and num lists must not be longer than descr, or i++ runs past the array bounds.
                n_ele = st.SelectSingleNode("fissaggi_ala_grandi_descr").SelectNodes("fissaggi_ala_grandi_descr").Count;

                s.ancoranti_descr = new string[n_ele];
                s.ancoranti_L = new double[n_ele];
                s.ancoranti_num = new int[n_ele];
                s.ancoranti_d = new double[n_ele];



                if (n_ele > 0)
                {
                    int i = 0;

                    foreach (XmlNode n in st.SelectSingleNode("fissaggi_ala_grandi_descr").SelectNodes("fissaggi_ala_grandi_descr"))
                    {
                        s.ancoranti_descr[i++] = n.InnerText;
                    }


                    i = 0;

                    foreach (XmlNode n in st.SelectSingleNode("fissaggi_ala_grandi_d").SelectNodes("fissaggi_ala_grandi_d"))
                    {
                        s.ancoranti_d[i++] = clFunctionsGen.func_converti_string_to_db(n.InnerText);
                    }




                    i = 0;

                    foreach (XmlNode n in st.SelectSingleNode("fissaggi_ala_grandi_L").SelectNodes("fissaggi_ala_grandi_L"))
                    {
                        s.ancoranti_L[i++] = clFunctionsGen.func_converti_string_to_db(n.InnerText);
                    }

                    i = 0;

                    foreach (XmlNode n in st.SelectSingleNode("fissaggi_ala_grandi_num").SelectNodes("fissaggi_ala_grandi_num"))
                    {
                        s.ancoranti_num[i++] = clFunctionsGen.func_converti_string_to_int(n.InnerText);
                    }



                }







                // The spinotto data mirrors the flange connector, except that both counts are
                // optional here and default to 0.
                s.spinotto.foratura = new clForatura();
                s.spinotto.foratura.d = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("d_anima").InnerText);
                s.spinotto.descrizione = st.SelectSingleNode("fissaggi_anima_descr").InnerText;
                s.spinotto.d = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("fissaggi_anima_d").InnerText);
                s.spinotto.L = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("fissaggi_anima_L").InnerText);
                s.spinotto_num = new int[2];

                elem = st.SelectSingleNode("fissaggi_anima_num_parz");
                campo = "0";

                if (elem != null)
                {

                    campo = elem.InnerText;


                    
                }

                if (campo == "") { campo = "0"; }




                s.spinotto_num[0] = clFunctionsGen.func_converti_string_to_int(campo);


                elem = st.SelectSingleNode("fissaggi_anima_num_tot");
                campo = "0";

                if (elem != null)
                {

                    campo = elem.InnerText;



                }
                if (campo == "") { campo = "0"; }




                s.spinotto_num[1] = clFunctionsGen.func_converti_string_to_int(campo);



                s.aA = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("aA").InnerText);
                s.aB = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("aB").InnerText);
                s.a2 = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("a2").InnerText);
                s.a4t = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("a4t").InnerText);
                // a4c takes the larger of the a4c_chiodo and a4c_vite values.
                s.a4c = Math.Max(clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("a4c_chiodo").InnerText), clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("a4c_vite").InnerText));
                s.a3t = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("a3t").InnerText);
                s.a_s = clFunctionsGen.func_converti_string_to_db(st.SelectSingleNode("as").InnerText);
                s_aluTemp.Add(s);



            }




            // The object block is prepended to the output root, so STAFFEALU comes before the raw
            // staffaAlu nodes in the saved file.
            node = doc.CreateElement("STAFFEALU");
            root.PrependChild(node);
            


            foreach (clStaffaAlu s_item in s_aluTemp)
            {

                // doc is passed by ref, so the nodes xml_PG builds belong to this document and can
                // be appended without importing them.
                staffa = s_item.xml_PG(ref doc);
                node.AppendChild(staffa);




            }





         



            saveFileDialog1.Filter = "xml(*.xml)|*.xml";
            // On Cancel nothing is saved: the shared dialog may still hold an earlier file's name.
            if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;



            // A failed write is swallowed, so the user sees no error if the save does not succeed.
            try
            {
                doc.Save(saveFileDialog1.FileName); 

            }
            catch { }









        }

        /// <summary>
        /// The staffa archive tree opens only in test mode; otherwise a notice is shown.
        /// </summary>
        private void staffeAluToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.modeTest)
            {
                this.compila_TV("archivio_componenti_staffealu");
            }
            else
            {

                MessageBox.Show("archivio in fase di completamento");
            }
        }

        private void vitiWTADoppioFilettoToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Opens the component web page selected by the given key.
            this.apri_web_componenti("rothoblaas_WT");
            

        }

       

        private void vitiWTDoppioFilettoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.compila_TV("archivio_componenti_VITI_WT");

        }

        private void acquistaLicenzaVersioneFullToolStripMenuItem_Click(object sender, EventArgs e)
        {

            this.offerte_apri_listino();
        }

        /// <summary>
        /// Tries to open the offers page in the default browser. problema stays 1 only if
        /// Process.Start throws, and in that case the "listino" page is opened through
        /// apri_web_componenti instead.
        /// </summary>
        private void offerte_apri_listino() {

            int problema = 1;

            try
            {
                System.Diagnostics.Process.Start("https://www.vendor.example/sw/index.php?mode=offerte");
                problema = 0;


            }
            catch { }


            if (problema == 1)
            {

                //funzione non disponibile vado su listino command della macchina

                this.apri_web_componenti("listino");



            }
        
        
        }


        private void archivioWTCompletaToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // For each viteWT under the returned archive node, appends an empty distanze_minime
            // child created through the node's own owner document.
            XmlNode cnf = this.func_xml_archivio_componenti_apri("VITI_WT");


            XmlNode vite;
            
            foreach (XmlNode node in cnf.SelectNodes("viteWT"))
            {

                vite = cnf.OwnerDocument.CreateElement("distanze_minime");
                node.AppendChild(vite);


            }




        
        
        }

        /// <summary>
        /// Explodes every figure in the active VD1 document in two passes, then sets every
        /// remaining figure to a black pen, pen width 1 and the vdLnWt100 line weight before
        /// refreshing.
        /// </summary>
        private void testEsec2DDettToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //esplodo
            foreach (VDProLib5.vdFigure p in VD1.ActiveDocument.Entities)
            {

                p.Explode(false);


            }


            foreach (VDProLib5.vdFigure p in VD1.ActiveDocument.Entities)
            {

                p.Explode(false);


            }


            foreach (VDProLib5.vdFigure p in VD1.ActiveDocument.Entities)
            {

                p.PenColor.StringValue = "(0,0,0)";
                p.PenWidth = 1;
                p.LineWeight = VDProLib5.VdConstLineWeight.vdLnWt100;



            }




            VD1.Refresh();
            VD1.Redraw();

        
        
        }

        /// <summary>
        /// Test routine for the neutral axis of a fixed plate, 360 wide and 1320 / 2.5 = 528 high,
        /// with a 3 x 2 hole pattern. It shows the results of func_calcola_asse_neutro, then a
        /// closed-form stress-block estimate for comparison.
        /// </summary>
        private void asseNeutroPiazzaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clPiastra piastra = new clPiastra();

            piastra.b = 360;
            piastra.h = 1320 / 2.5D;

            clForatura foro = new clForatura();
            piastra.Forature.Add(foro);
            foro.numero_file_long = 3;
            foro.numero_file_trasv = 2;
            foro.passo_long = 268;
            foro.passo_trasv = 100;
            foro.d = 22;
            // The second Pin coordinate is 290 - 160 = 130.
            foro.Pin = new double[] { 80, 290 - 160 };



            foro.calcola_fori(1000, PI / 2, ref VD1, 0, 0);

            double M = 9400;
            double fd = 15.36;
            double Nm = -130;
            double Nf = 135;






            double[] ris = this.func_calcola_asse_neutro(M, fd, ref piastra, 0, 0, 0, 0, 0, Nf, 0, Nm,0);


            double sc = ris[0];
            // The second result is divided by 1000 before it is displayed as Nmax.
            double Nmax = ris[1] / 1000;



            clear_VD1();
            disegna_piastra_2D(ref piastra, ref VD1, true, true, true, true);



            VD1.CommandAction.Zoom("E", "", "");



            RTB_verifica.Text = "";
            this.RTB_verifica.Text += "Nmax = " + Nmax + "\n";
            this.RTB_verifica.Text += "sc = " + sc + "\n\n";
            RTB_verifica.Text += "-----------------------------------\n stress block :\n\n";



            double Fst = 0;

            double x_cls = 0;

            double xp = 395;
            double hr = piastra.h;
            double br = piastra.b;

            // With Nf 135, Nm -130, xp 395 and hr 528: cc = 270,000,000 + 130,000 x 262 =
            // 304,060,000.
            double cc = 2 * Nf * 1000 * 1000 - 1000 * Nm * (2 * xp - hr);

            // den = 15.36 x 360 x 395² ≈ 862,755,840, so cc/den ≈ 0.352.
            double den = (fd * br * xp * xp);

            // x = 395 x (1 - √0.648) ≈ 77.1. If cc ever exceeds den, Math.Sqrt returns NaN and NaN
            // is what is shown.
            x_cls = xp * (1 - Math.Sqrt(1 - cc/den));


            // Fst = 5529.6 x 77.1 / 1000 - 130 ≈ 296.5, and the next lines also print Fst/6 ≈
            // 49.4.
            Fst = fd*br*x_cls/1000 + Nm;


            RTB_verifica.Text += "x = " + x_cls + "\n";
            RTB_verifica.Text += "Fst = " + Fst + "\n";
            RTB_verifica.Text += "Fst/6 = " + (Fst/6) + "\n";








        
        
        
        }

        private void vista3DUnioneNonDisponibileToolStripMenuItem_Click(object sender, EventArgs e)
        {

            string msg_txt = "Se la rappresentazione 2D/3D dell'unione non appare correttamente "
            + "(schermata a sinistra nera) provare a disattivare la rappresentazione degli assi (toolbar verticale a sinistra)."
            + "\n\nVuoi procedere alla disattivazione?";

            // Only this second message is shown, because it replaces the text assigned just above.
            msg_txt = "Se non compare la rappresentazione 2D e/o 3D degli elementi il problema può essere dovuto alla scheda grafica e ";
            msg_txt += "all'uso del software su uno schermo secondario.\n";
            msg_txt += "In questo caso è sufficiente spostare l'applicazione sullo schermo principale.\n\n";
            msg_txt += "Se invece la rappresentazione 3D appare completamente nera e vuota provare a disattivare la ";
            msg_txt += "rappresentazione degli assi di riferimento globale (toolbar verticale a sinistra).\n\n"
                      + "Vuoi procedere alla disattivazione?";




            DialogResult ris = MessageBox.Show(msg_txt, "warning", MessageBoxButtons.YesNo);


            // Yes unchecks the axis toolbar button, switches VD2's WCS axis display to vdWCSUO and
            // redraws VD2.
            if (ris == DialogResult.Yes)
            {
                tsbVD2_showAxis.Checked = false;
                VD2.ShowWCSAxis = VDProLib5.VdConstUCSIcon.vdWCSUO;

                this.VD_redraw(ref VD2);
            }





        }

        private void testEyeToolStripMenuItem_Click(object sender, EventArgs e)
        {



        }

        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            ToolStripButton tsb = (ToolStripButton)sender;

            // The sender must be a ToolStripButton with a non-null Tag, or the cast or ToString
            // throws.
            inserisci_nuova_unione(tsb.Tag.ToString());

        }

        private void importaSottostrutturaLegnoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            importa_substruttura_JASP("ask");

        }

        private void sinteticainviluppoVerificheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Setting the field to null right after creating it means verifica_aste_legno always
            // gets a null single member. The three menu handlers differ only in the final argument
            // (1, 2 or 3).
            asta_legno_glob = new clTrave();
            asta_legno_glob = null;

            this.verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true, true, 0, 1);

        }

        private void estesatutteLeSollecitazioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            asta_legno_glob = new clTrave();
            asta_legno_glob = null;

            this.verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true, true, 0, 2);

        }

        private void ProgettoJASPToolStripMenuItem_Click(object sender, EventArgs e)
        {



        }

        private void codicePerAtivazioneMacchinaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.licenza_codice();



        }

        private void stampaTabulatiEstesitutteLeCombinazioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
           asta_legno_glob = new clTrave();
            asta_legno_glob = null;

            this.verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true, true, 0, 3);

        }

        /// <summary>
        /// Runs on the worker thread. The argument must be a string array of the form
        /// {"apri_progetto", path}, and anything else does nothing.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] args = (string[])e.Argument;

            if (args == null) { return; }

            if (args[0] == "apri_progetto" && args.Length > 1)
            {

                this.apri_progetto_background(args[1]);


            }

        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // The completion event is only turned into a string; no result or error is acted on.
            string msg = e.ToString();




        }

        /// <summary>
        /// Gates RTF printing by licence. In platform-frame demo (Auth_PF 0, tipo 0), Auth 0 stops
        /// with a warning and Auth 3 switches to PDF printing via check_login. In blockhaus demo
        /// (Auth_BH 0, tipo 1), only Auth 0 stops. Every other case reaches the standard "stampa"
        /// login check.
        /// </summary>
        private void soloUnioneAttualeToolStripMenuItem_Click(object sender, EventArgs e)
        {

            string txt_msg = "";

            if (Auth_PF == 0 && this.Glob_mode == "struttura_PF" && this.struttura_platformframe.tipo == 0) {

                txt_msg = "Modulo platform-frame in versione demo: \n la stampa della relazione RTF non è attiva.";

                if (frmMain.Auth == 0) {
                    txt_msg += "\nEseguire la registrazione e il login per attivare la versione demo light con stampe in formato PDF";

                    System.Windows.Forms.MessageBox.Show(txt_msg, "versione demo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                    return;
                }

                if (frmMain.Auth == 3)
                {


                    txt_msg += "\nVersione demo Light: la stampa verrà prodotta in formato PDF";

                    // Auth 3 returns right after this call, so it does not also reach the final
                    // check_login.
                    this.check_login("stampa");

                    return;
                }
            


            
            
            }


                if (Auth_PF == 0 && this.Glob_mode == "struttura_PF" && this.struttura_platformframe.tipo == 0 && frmMain.Auth==3) {

                    System.Windows.Forms.MessageBox.Show("Modulo platform-frame in versione demo: \n la stampa verrà effettuata in formato PDF.");

                    this.check_login("stampa");

                    return;
                }



                if (Auth_BH == 0 && this.Glob_mode == "struttura_PF" && this.struttura_platformframe.tipo == 1)
                {
                    txt_msg = "Modulo blockhaus in versione demo: \n la stampa della relazione RTF non è attiva.";
                    if (frmMain.Auth == 0)
                    {
                        txt_msg += "\nEseguire la registrazione e il login per attivare la versione demo light con stampe in formato PDF";

                        System.Windows.Forms.MessageBox.Show(txt_msg, "versione demo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                        return;
                    }
                    
                    
            
                }

        

            this.check_login("stampa");
        }

        private void unicatutteLeUnioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
           

            // Unlike single-joint printing, the combined report is blocked outright in both demo
            // modules whatever the Auth level is.
            if (Auth_PF == 0 && this.Glob_mode == "struttura_PF" && this.struttura_platformframe.tipo == 0)
            {
                System.Windows.Forms.MessageBox.Show("Modulo platform-frame in versione demo: \n la stampa della relazione non è attiva.");
                return;
            }

            if (Auth_BH == 0 && this.Glob_mode == "struttura_PF" && this.struttura_platformframe.tipo == 1)
            {
                System.Windows.Forms.MessageBox.Show("Modulo blockhaus in versione demo: \n la stampa della relazione non è attiva.");
                return;

            }


            this.check_login("stampa_relazione_unica_nodi");

           


        }

        /// <summary>
        /// Starts a second instance of this executable with "import_stru3D" and a fixed file path
        /// as quoted arguments. Shell execute is turned off because stderr redirection requires it.
        /// </summary>
        private void commandNargsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filename = "F:/progetti/sw/LegnoX/doc/Stru3D_ingegneriasoft.com/legno1.kff";
            string path = Application.ExecutablePath;



            ProcessStartInfo info = new ProcessStartInfo();
            info.UseShellExecute = false;
            info.RedirectStandardError = true;



            info.FileName = path;
            info.Arguments = "\"import_stru3D\" \"" + filename + "\"";

            Process p = new Process();
            p.StartInfo = info;

            p.Start();

        
        }

        private void regsitryToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Opens the App Paths entry under HKLM and shows its default value. The method returns
            // quietly when the key does not exist.
            RegistryKey appRegistrySubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                @"Software\Microsoft\Windows\CurrentVersion\App Paths\kipLegno.exe");

            if (appRegistrySubKey != null) { 
                appRegistrySubKey.GetValue("").ToString(); 
            
            
            }

            if (appRegistrySubKey == null) { return; }

            object s = appRegistrySubKey.GetValue("");
            string ss = s.ToString();

            System.Windows.Forms.MessageBox.Show(ss);

        
        
        }

        private void infoLicenzatipoScadenzaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.licenza_info();
            



        }

        private void tsbSierc_Click(object sender, EventArgs e)
        {

            this.check_login("stampa_sierc");

        }

        /// <summary>
        /// Excel automation test. It writes "test" into A1 of a new workbook, saves it as
        /// csharp-Excel.xls in the startup folder, quits Excel, releases the COM objects and opens
        /// the file. Any failure on the way is swallowed.
        /// </summary>
        private void excelToolStripMenuItem_Click(object sender, EventArgs e)
        {



            // create and initialize an instance of the Excel.Application class
            Excel.Application excelApplication = new Excel.ApplicationClass();
            object misValue = System.Reflection.Missing.Value;

            // check for instantiation problem
            if (excelApplication == null)
            {
                MessageBox.Show("Excel is not properly installed!!");
                return;
            }






            try
            {
                // create a new workbook by adding it to the existing Workbooks collection of the Excel application.
                Excel.Workbook excelWorkbook = excelApplication.Workbooks.Add(misValue);

                // create a new worksheet by casting the first Sheet of the Worksheets collection of the new Workbook
                Excel.Worksheet excelWorksheet = (Excel.Worksheet)excelWorkbook.Worksheets[1];

                // add value in cell A1 of the worksheet
                excelWorksheet.Cells[1, 1] = "test";
               
                // xlWorkbookNormal saves in the classic .xls format, matching the file extension.
                excelWorkbook.SaveAs(System.IO.Path.Combine(Application.StartupPath, "csharp-Excel.xls"),
                    Excel.XlFileFormat.xlWorkbookNormal, misValue, misValue, misValue,
                    misValue, Excel.XlSaveAsAccessMode.xlExclusive, misValue, misValue,
                    misValue, misValue, misValue);

                // close the Workbook
                excelWorkbook.Close(true, misValue, misValue);

                // close the Excel application
                excelApplication.Quit();

                // release the unmanaged Excel Application COM object
                releaseObject(excelWorksheet);
                // The worksheet, workbook and application objects are released in the reverse
                // order of their creation.
                releaseObject(excelWorkbook);
                releaseObject(excelApplication);



                System.Diagnostics.Process.Start(System.IO.Path.Combine(Application.StartupPath, "csharp-Excel.xls"));

            }
            catch { }




        }
        /// <summary>
        /// Release unmanaged COM object, Excel application instance.
        /// </summary>
        /// <param name="obj">Object to be released.</param>
        private void releaseObject(object obj)
        {
            try
            {
                // Marshal.ReleaseComObject lowers the runtime callable wrapper's reference count.
                // The finally block forces a garbage collection whether or not the release threw.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                MessageBox.Show("Exception Occured while releasing object " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        private void tsbCopy_Click(object sender, EventArgs e)
        {
            // The copy-mode wall and a fresh selection list are set up before the open-form check,
            // so the state is reset even when an existing copy window is only reactivated.
            parete_PF_glob = new clParete_PlatformFrame();
             parete_PF_glob.tag = "copymode";

          ListIndexSelectedElements = new List<int>();


          // Only one copy window is allowed at a time: an open frmCopy is brought to the front
          // instead of creating another.
          Form frm_is_open = Application.OpenForms["frmCopy"];
          if (frm_is_open != null)
          {
              frm_is_open.Activate();
              return;
          }


          frmCopy f = new frmCopy();

          // CommunicateEvent lets the copy window call back into this form through ComminicateFrm.
          f.CommunicateEvent += new frmCopy.Communicate(ComminicateFrm);
         
          int dX_left_panel = this.PG1.Location.X;
          int dX_right_panel = this.splitContainer2.Location.X;

        

          int dX_main_form = this.splitContainer2.Parent.Location.X;

          int dX_main_distance = this.splitContainer2.SplitterDistance;

          int dY_left_panel = this.PG1.Location.Y;
          int dY_right_panel = this.splitContainer2.Location.Y;

          int dY_main_form = this.splitContainer2.Parent.Location.Y;

         

          // The "xlam" option is passed only for a platform-frame structure of tipo 2.
          if ((this.Glob_mode == "struttura_PF") && (this.struttura_platformframe.tipo ==2))
          {
              f.s_option = "xlam";
          }

          f.Show();

          // The location is set after Show, placing the window's corner at the screen position of
          // VD1's top-left corner.
          f.Location = VD1.PointToScreen(Point.Empty);
        
        
        }



      

     
    }
}
