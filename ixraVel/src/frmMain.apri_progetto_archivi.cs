/*
 * Loads a saved project XML file into the main form and manages the component archives of a
 * platform-frame structure: floor slabs, tie-down plates, hold-down blocks and sliding connectors.
 * apri_progetto wraps apri_progetto_2 with a wait cursor, a progress message and process-memory
 * snapshots written to OP.dat, and apri_progetto_demo finds a demo file and passes it to
 * apri_progetto. apri_progetto_old parses the XML itself: it checks the root and project type,
 * resets the form with nuovo_progetto, then reads directories, joints, CDS data and the
 * platform-frame structure before redrawing. The archive handlers change the lists in
 * struttura_platformframe, rebuild the tree with compila_TV and then select a node. New archive
 * entries are cloned through an xml_write/xml_read round trip and take the first number from 1
 * that the lookup does not find.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using VDPro = VDProLib5;
using System.Net.Mail;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        #region gestione progetto

        /// <summary>
        /// Reads a project file directly into form state, returning after a message box at each
        /// fatal check. The file must exist, its root must be "Progetto", and its type must be
        /// "nodi" or "struttura_PF". A file rejected by any of these checks returns before
        /// nuovo_progetto runs, so the current project is not replaced.
        /// </summary>
        private void apri_progetto_old(string filename)
        {
            // Set either from the root's "tipo" attribute or, for files without it, inferred from
            // the presence of an UNIONI node.
            string progtype = "";
            VDPro.vdBlock aa;
            // Insertion point of the temporary "aux" block, at the origin.
            double[] p21 = { 0.0, 0.0 };
            // Collects the messages returned by the platform-frame xml_read; they are listed in
            // RTB_report at the end.
            List<string> report = new List<string>();
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            doc.XmlResolver = null;


            // A missing file shows a message and returns before any drawing or form state is
            // touched.
            if (File.Exists(filename) == false) { MessageBox.Show("Impossibile aprire il progetto.\n Il file è stato spostato o cancellato."); return; }

            // Temporary block "aux" added to VD1's active document; it is erased near the end,
            // after the structure and tree have been rebuilt.
            aa = VD1.ActiveDocument.Blocks.Add("aux", p21);

            XmlTextReader reader = new XmlTextReader(filename);
            // Load throws on malformed XML, and nothing in this method catches that exception.
            doc.Load(filename);

            // On the document node, the relative path selects the root element only when it is
            // named "Progetto".
            XmlNode top_nodo = doc.SelectSingleNode("Progetto");
            if (top_nodo == null)
            {
                MessageBox.Show("Impossibile aprire il progetto. \n Err 001");
                return;
            }

            progtype = "";
            // Files without a "tipo" attribute are accepted only if they contain an UNIONI node,
            // and they are then read as "nodi" projects.
            if (top_nodo.Attributes.GetNamedItem("tipo") == null)      //  solo per retrocompatibilità
            {
                if (top_nodo.SelectSingleNode("UNIONI") == null)
                {
                    MessageBox.Show("Impossibile aprire il progetto. \n Err 002");
                    return;
                }
                else
                {
                    progtype = "nodi";
                }
            }
            else
            {
                progtype = top_nodo.Attributes.GetNamedItem("tipo").Value;

                // Any declared type other than the two supported ones is rejected with Err 003.
                if (progtype != "nodi" && progtype != "struttura_PF") { MessageBox.Show("Impossibile aprire il progetto. \n Err 003"); return; }
            }


            lock (new object())
            {
                // Resets the form for the detected project type; this runs before any field below
                // is filled from the file.
                nuovo_progetto(progtype);
            }


            // DirPrj and DirSaveRelazioni start empty so that a missing attribute leads to the
            // fallback below. DirPrjCDS is not reset and keeps its previous value when the
            // attribute is absent.
            DirPrj = "";
            DirSaveRelazioni = "";
            XmlNode dir_node = top_nodo.SelectSingleNode("dir");
            if (dir_node != null)
            {
                if (dir_node.Attributes.GetNamedItem("DirSaveRelazioni") != null)
                    DirSaveRelazioni = dir_node.Attributes.GetNamedItem("DirSaveRelazioni").Value;
                if (dir_node.Attributes.GetNamedItem("DirPrjCDS") != null)
                    DirPrjCDS = dir_node.Attributes.GetNamedItem("DirPrjCDS").Value;
                if (dir_node.Attributes.GetNamedItem("DirPrj") != null)
                    DirPrj = dir_node.Attributes.GetNamedItem("DirPrj").Value;
            }

            // A nested "Progetto" element under the root holds the project data read by
            // Progetto.xml_read; if it is missing, Progetto keeps what nuovo_progetto set.
            XmlNode aux_node = top_nodo.SelectSingleNode("Progetto");
            if (aux_node != null)
            {
                Progetto.xml_read(aux_node);
            }
            // A stored folder that does not exist on this machine, including an empty string, is
            // replaced by the folder of the opened file.
            FileInfo inFile = new System.IO.FileInfo(filename);

            //    verifico che le cartelle nel progetto esistano
            if ((Directory.Exists(DirPrj)) == false) { DirPrj = inFile.DirectoryName; }
            if ((Directory.Exists(DirSaveRelazioni)) == false) { DirSaveRelazioni = inFile.DirectoryName; }

            // Records the path of the file just opened on the project object.
            Progetto.filename = filename;

            clUnione unione = new clUnione();
            clTrave trave = new clTrave();


            // The joints node is looked up as "Unioni" first, then as "UNIONI". If neither exists,
            // the method returns after nuovo_progetto has already run, so the form is left on the
            // freshly reset project.
            aux_node = top_nodo.SelectSingleNode("Unioni");
            if (aux_node == null)
            {
                aux_node = top_nodo.SelectSingleNode("UNIONI");
                if (aux_node == null)
                {
                    MessageBox.Show("Impossibile leggere le unioni nel progetto: err 87a\n Inviare il file all'assistenza meltania assistenza@assistenza-legno.example");
                    return;
                }
            }


            // For each UNIONE child, a new joint is initialised and appended to unioni. Its tipo
            // and tipo2 default to "" when the attribute is missing and are set before xml_read
            // fills in the rest.
            string tipo = "", tipo2 = "";
            foreach (XmlNode no in aux_node.SelectNodes("UNIONE"))
            {
                unione = new clUnione();
                unione.inizializza_unione();
                unioni.Add(unione);

                tipo = ""; if (no.Attributes.GetNamedItem("tipo") != null) { tipo = no.Attributes.GetNamedItem("tipo").Value; }
                tipo2 = ""; if (no.Attributes.GetNamedItem("tipo2") != null) { tipo2 = no.Attributes.GetNamedItem("tipo2").Value; }

                unione.tipo = tipo;
                unione.tipo2 = tipo2;

                unione.xml_read(no);
            }

            // The CDSPrj content is copied under a new ROOT element with a UTF-8 declaration and
            // saved to two files: a temporary file in DirTmp and xmlFileDatiCDS.
            aux_node = top_nodo.SelectSingleNode("CDSPrj");
            if (aux_node != null)
            {
                XmlDocument doc_aux1 = new XmlDocument();
                frmImportCDS CDSimport = new frmImportCDS(null);


                string Filecopy1 = DirTmp + "\\ImportDatatemp.xml";
                string Filecopy2 = xmlFileDatiCDS;
                // When stampe_import_tipo is greater than zero, the temporary copy goes to
                // ImportSwGen_temp.xml instead of ImportDatatemp.xml.
                if (Progetto.stampe_import_tipo > 0) { Filecopy1 = DirTmp + "\\ImportSwGen_temp.xml"; }

                //  aggiungo la dichiarazione 
                XmlDeclaration dec = doc_aux1.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                doc_aux1.AppendChild(dec);
                XmlNode root_node1 = doc_aux1.CreateElement("ROOT");
                doc_aux1.AppendChild(root_node1); //Root Node created...
                // Copying InnerXml makes the children of CDSPrj the children of ROOT; the CDSPrj
                // element itself is not copied.
                root_node1.InnerXml = aux_node.InnerXml;

                // INPUT, CARICHI and OUTPUT may each carry a fileRTF attribute holding an RTF
                // print path. A missing node or attribute leaves the matching Progetto field
                // unchanged.
                XmlNode CDSPrjnode = aux_node.SelectSingleNode("INPUT");
                if (CDSPrjnode != null)
                {
                    if(CDSPrjnode.Attributes.GetNamedItem("fileRTF")!=null)
                        Progetto.CDS_Stampe_Input = CDSPrjnode.Attributes.GetNamedItem("fileRTF").Value;
                }
                CDSPrjnode = aux_node.SelectSingleNode("CARICHI");
                if (CDSPrjnode != null)
                {
                    if (CDSPrjnode.Attributes.GetNamedItem("fileRTF") != null)
                        Progetto.CDS_Stampe_Servizio = CDSPrjnode.Attributes.GetNamedItem("fileRTF").Value;
                }
                CDSPrjnode = aux_node.SelectSingleNode("OUTPUT");
                if (CDSPrjnode != null)
                {
                    if (CDSPrjnode.Attributes.GetNamedItem("fileRTF") != null)
                        Progetto.CDS_Stampe_Output = CDSPrjnode.Attributes.GetNamedItem("fileRTF").Value;
                }

                // A save failure only shows a message; loading continues with the rest of the
                // file.
                try
                {
                    doc_aux1.Save(Filecopy1);
                    doc_aux1.Save(Filecopy2);
                }
                catch (Exception)
                {
                    MessageBox.Show("Impossibile caricare i dati del progetto CDS");
                }
            }

            //  PROGETTO STRUTTURA PLATFORM FRAME
            aux_node = top_nodo.SelectSingleNode("Struttura_platform_frame");
            // The presence of this node switches the form to platform-frame mode. The toolbar is
            // reconfigured only when the mode actually changes.
            if (aux_node != null)
            {
                if (Glob_mode != "struttura_PF") { imposta_toolbar("struttura_PF"); }
                Glob_mode = "struttura_PF";

                struttura_platformframe = new clStruttura_platform_frame();                
                struttura_platformframe.inizializza(ref Progetto);      //  imposto i parametri di default dell'edificio per quelli che poi vengono assegnati alle pareti in fase di creazione della struttura
                // xml_read returns a list of messages, which are appended to the opening report.
                report.AddRange(struttura_platformframe.xml_read(aux_node));
                //  recupero i layers dal file DXF
                if (File.Exists(Progetto.dxf_pianta_tipo) && Progetto.dxf_import_layers.Count==0)
                {
                    clear_VD2();
                    Progetto.dxf_import_layers = clFunctionsGen.List_layers(Progetto.dxf_pianta_tipo, ref VD2);     //  riempio la variabile della libreria di layers disponibili in uno specifico DXF
                    clear_VD2();
                }
                // The view is set to "3Dall" before the structure is drawn into VD2.
                func_imposta_ViewPF("3Dall");
                disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, false);
            }
            imposta_header("");

            // Removes the temporary block once loading no longer needs it, then rebuilds the tree
            // view and the property grid.
            aa.Erase();
            compila_TV("");
            compila_PG1("progetto");                    //  compila il PropertyGrid sulla base del parent_Form e del livello di visualizzazione  

            // The file's last write day is packed into a single number as Year*10000 + Month*100 +
            // Day; for example, month 3 and day 7 give Year*10000 + 307. A plain numeric
            // comparison then orders files by write day.
            DateTime aux_vd = inFile.LastWriteTime.Date;

            double gg = aux_vd.Year * 10000 + aux_vd.Month * 100 + aux_vd.Day + aux_vd.Hour / 24;
            // Files written before the threshold day go through controlla_bug_121108.
            if (gg < 20121108.5) { controlla_bug_121108(filename); }

            // Only in "nodi" mode with at least one joint: the first joint becomes the active one,
            // its numero becomes NumActiveUnione, and it is drawn.
            if (unioni.Count > 0 && Glob_mode == "nodi")
            {
                UnioneGlob = unioni[0];
                NumActiveUnione = UnioneGlob.numero;

                if (gg > 20121108.5) { disegna_unione(UnioneGlob); }
                disegna_unione(UnioneGlob);
            }

            // The report reads "OK" when no messages were collected; otherwise each message goes
            // on its own line.
            RTB_report.Text = "REPORT APERTURA PROGETTO: ";
            if (report.Count == 0) { RTB_report.Text += " OK"; ; return; }

            RTB_report.Text += " \n";
            foreach (string sx in report) { RTB_report.Text = RTB_report.Text + " \n " + sx; }

            
        }

        //  apertura di un progetto dimostrativo dalla cartella demo
        private void apri_progetto_demo(string tipo)
        {
            // Demo projects live in a "demo" folder under the application startup path. Only
            // "xlam1" maps to a file name; an unknown type and a missing file both show the same
            // information message and return.
            string dir_demo = Path.Combine(Application.StartupPath, "demo");
            string file_demo = "";

            if (tipo == "xlam1") { file_demo = "Connessioni_Xlam_demo.kleg"; }

            if (file_demo == "")
            {
                MessageBox.Show("Impossibile trovare il file demo richiesto.", "apri file demo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            file_demo = Path.Combine(dir_demo, file_demo);
            if (File.Exists(file_demo) == false)
            {
                MessageBox.Show("Impossibile trovare il file demo richiesto.", "apri file demo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The demo type is passed on as demo_tipo so the loader can tell a demo opening from a
            // normal one.
            apri_progetto(file_demo, tipo);
        }

        //  apertura progetto con registrazione dei dati di memoria del processo
        private void apri_progetto(string filename, string demo_tipo = "")
        {
            // A memory snapshot tagged "OP0" is taken before loading, and two tagged "OP1" are
            // taken after it.
            List<string> dati_memoria = new List<string>();
            dati_memoria.Add(clFunctionExtra.Process_memory_data("OP0"));

            // Before reading, VD1 is set to a top wireframe view and two toolbar toggles are
            // switched off.
            clFunctionDisegna.VD_imposta_vista(ref VD1, "VTOP", "WIRE", true);
            tsbNoZoom2D_U_set(false);
            tsb_bull_onoff_set(false);

            string messaggio = "ATTENDERE IL COMPLETAMENTO DELLA LETTURA DEI DATI";
            // A waiting message is shown in the report area for the duration of the load.
            show_message_on_report(null, messaggio, "", "APERTURA PROGETTO IN CORSO", true, 1);

            this.Cursor = Cursors.WaitCursor;
            // apri_progetto_2 returns an empty string on success; otherwise its text is embedded
            // in the failure message along with support contacts.
            string errori = apri_progetto_2(filename, demo_tipo);
            this.Cursor = Cursors.Default;

            messaggio = "APERTURA PROGETTO COMPLETATA";
            if (errori == "") { messaggio = "Progetto caricato correttamente"; }
            if (errori != "")
            {
                messaggio = "Non è stato possibile caricare correttamente il progetto:\n\n" + errori + "\n\n---------------Contattare il servizio di assistenza tecnica:";
                messaggio = messaggio + "tel 000 0000 0000\nemail: assistenza@assistenza-legno.example (allegando il file del progetto)";
            }

            dati_memoria.Add(clFunctionExtra.Process_memory_data("OP1"));
            dati_memoria.Add(clFunctionExtra.Process_memory_data("OP1"));

            // The snapshots are written one per line to OP.dat in DirTmp, overwriting any previous
            // file.
            string file_memoria = Path.Combine(DirTmp, "OP.dat");
            // The using block closes the file even if a write throws.
            using (StreamWriter wrtr = new StreamWriter(file_memoria))
            {
                foreach (string riga in dati_memoria) { wrtr.WriteLine(riga); }
            }
            dati_memoria = null;
        }

        //  progetto struttura platform frame: gestione archivio solai
        private void archivio_solai_gestisci(List<clSolaioLegno> Archivio, string action, int num_solaio_ref)
        {
            // i is the index of the reference slab in SolaiLegno; -1 means no reference was found
            // and a new slab is appended at the end.
            int i = -1;
            clSolaioLegno solaio_lavoro;

            // The reference slab is looked up by number in the passed archive and can be null;
            // addnew handles that case by creating a fresh default slab.
            clSolaioLegno solaio_ref = clFunctionsGen.func_find_solaioLegno("", num_solaio_ref, ref Archivio);
            string messaggio = "";

            switch (action)
            {
                // Adds a slab. With a reference, the slab is copied through an XML round trip, its
                // name and description get the suffix " (n.j)", and it is inserted right after the
                // reference. For example, a reference at index 2 puts the copy at index 3.
                case "addnew":
                    solaio_lavoro = new clSolaioLegno();
                    solaio_lavoro.nome = "solaio n. " + solaio_lavoro.numero.ToString();
                    solaio_lavoro.descrizione = "solaio n. " + solaio_lavoro.numero.ToString();
                    solaio_lavoro.inizializza();
                    // j, the number for the new slab, comes from the structure's own SolaiLegno
                    // list.
                    int j = clFunctionsGen.get_num_new_solaio(ref struttura_platformframe.SolaiLegno);
                    if (solaio_ref != null)
                    {
                        solaio_lavoro.xml_read(solaio_ref.xml_write(ref solaio_ref.XmlDoc));
                        solaio_lavoro.descrizione = solaio_lavoro.descrizione + " (n." + j.ToString() + ")";
                        solaio_lavoro.nome = solaio_lavoro.nome + " (n." + j.ToString() + ")";
                        for (int x = 0; x < struttura_platformframe.SolaiLegno.Count; x++)
                        {
                            if (struttura_platformframe.SolaiLegno[x].numero == solaio_ref.numero)
                            {
                                i = x;
                            }
                        }
                    }
                    // The number is assigned after the copy, so it replaces any number the copied
                    // XML carried.
                    solaio_lavoro.numero = j;
                    if (i < 0)
                    {
                        struttura_platformframe.SolaiLegno.Add(solaio_lavoro);
                    }
                    else
                    {
                        struttura_platformframe.SolaiLegno.Insert(i + 1, solaio_lavoro);
                    }
                    // The tree is rebuilt and the property grid opens on the new slab.
                    compila_TV("");
                    compila_PG1("archivio_solai", solaio_lavoro.numero, 0);
                    break;

                // Counts the walls that carry at least one load tied to this slab. The inner break
                // counts each wall once, so two walls with loads on the slab, one of them twice,
                // give i = 2.
                case "delete":
                    i = 0;
                    foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti)
                    {
                        foreach (clSovraccarico item in parete.carichi)
                        {
                            if (item.solaio_numero == solaio_ref.numero)
                            {
                                i++;
                                break;
                            }
                        }
                    }
                    // A slab still in use is never deleted: a warning reports how many walls use
                    // it and the case ends.
                    if (i > 0)
                    {
                        messaggio = "Impossibile eliminare il carico solaio n. " + solaio_ref.numero.ToString() + " in archivio perchè ";
                        messaggio = messaggio + "ci sono alcune pareti (" + i.ToString() + " tot.) a cui è assegnato un carico di questo tipo.\n\n";
                        messaggio = messaggio + "Per eliminare il carico dall'archivio assicurarsi prima di aver cancellato il sovraccarico '"
                            + solaio_ref.descrizione + "' da tutte le pareti.";
                        MessageBox.Show(messaggio, "warning archivio solai", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    }
                    messaggio = "Sei sicuro di voler cancellare il solaio tipo n." + solaio_ref.numero.ToString() + " (" + solaio_ref.descrizione + ") ";
                    messaggio = messaggio + "dall'archivio solai del progetto?";
                    DialogResult dr = MessageBox.Show(messaggio, "warning gestione archivio solai", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // Only an explicit Yes removes the slab; No and Cancel leave the archive
                    // unchanged.
                    if (dr != DialogResult.Yes) { break; }
                    struttura_platformframe.SolaiLegno.Remove(solaio_ref);
                    compila_TV("");
                    compila_PG1("archivio_solai");
                    break;
            }
        }

        //  progetto struttura platform frame: gestione blocchi pare
        private int archivio_componenti_PF_gestisci(string action, int num_comp)
        {
            // Returns the number of the component added, duplicated or deleted, and 0 when nothing
            // changed. Both regeneration actions return 1 whatever the user answers.
            int retval = 0;

            int i = 0;
            string aux_string = "";
            string messaggio = "";
            TreeNode tn;

            switch (action)
            {
                // A new tie-down plate is cloned from the first plate in the archive when there is
                // one; otherwise it starts as a default clPiastra.
                case "archivio_tiedown_AddNew":
                    XmlDocument doc1 = new XmlDocument();
                    clPiastra piastra_ref = new clPiastra();
                    if (struttura_platformframe.Archivio_tiedown.Count > 0)
                        piastra_ref.xml_read(struttura_platformframe.Archivio_tiedown[0].xml_write(ref doc1));
                    // Numbering starts at Count+1, and the loop then picks the first of 1..Count
                    // that the lookup does not find. Numbers {1,2,4} with Count 3 give 3; numbers
                    // {1,2,3} leave 4.
                    piastra_ref.numero = struttura_platformframe.Archivio_tiedown.Count + 1;

                    i = 0;
                    for (i = 0; i < struttura_platformframe.Archivio_tiedown.Count; i++)
                    {
                        if (clFunctionsGen.func_find_piastra("", i + 1, ref struttura_platformframe.Archivio_tiedown) == null) { piastra_ref.numero = i + 1; break; }
                    }

                    piastra_ref.descrizione = "tie-down n. " + piastra_ref.numero.ToString();
                    piastra_ref.nome = piastra_ref.descrizione;

                    // The plate is appended, the tree is rebuilt, and the node keyed
                    // "archivio_tiedown-<n>" is selected with its parent expanded.
                    struttura_platformframe.Archivio_tiedown.Add(piastra_ref);

                    compila_TV("");
                    tn = TV1_seleziona_nodo("archivio_tiedown-" + piastra_ref.numero.ToString());
                    if (tn != null) { tn.Parent.Expand(); }
                    retval = piastra_ref.numero;
                    break;

                case "archivio_tiedown_Delete":
                    // At least one tie-down plate always stays in the archive.
                    if (struttura_platformframe.Archivio_tiedown.Count < 2)
                    {
                        MessageBox.Show("Impossibile eliminare l'unico componente in archivio", "elimina TD", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }

                    // Both the wall types (archivio_pareti) and the placed walls (Pareti) are
                    // checked. Each match adds an entry, and i = 1 marks that some usage was
                    // found.
                    i = 0;
                    aux_string = "";
                    messaggio = "Impossibile eliminare il componente perchè associato alle seguenti pareti:\n";
                    foreach (clParete_PlatformFrame parete in struttura_platformframe.archivio_pareti)
                    {
                        if (parete.piastra_tiedown.numero == num_comp)
                        {
                            aux_string = aux_string + num_comp.ToString() + "; ";
                        }
                    }
                    if (aux_string != "")
                    {
                        i = 1;
                        messaggio = messaggio + "\n pareti tipo : " + aux_string;
                    }
                    aux_string = "";
                    foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti)
                    {
                        if (parete.piastra_tiedown.numero == num_comp)
                        {
                            aux_string = aux_string + num_comp.ToString() + "; ";
                        }
                    }
                    if (aux_string != "")
                    {
                        i = 1;
                        messaggio = messaggio + "\n pareti : " + aux_string;
                    }
                    // A plate that is still in use is never deleted; the warning lists where it is
                    // used.
                    if (i > 0)
                    {
                        MessageBox.Show(messaggio, "elimina componente", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }

                    // A number not found in the archive is reported, and the case ends without
                    // changes.
                    clPiastra piastra_ref2 = clFunctionsGen.func_find_piastra("", num_comp, ref struttura_platformframe.Archivio_tiedown);
                    if (piastra_ref2 == null)
                    {
                        MessageBox.Show("Impossibile eliminare il componente in archivio:\n elemento non trovato", "elimina TD", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
                        break;
                    }
                    messaggio = "Sei sicuro di voler eliminare il componente " + num_comp.ToString() + " dall'archivio tie-down?";
                    DialogResult dr = MessageBox.Show(messaggio, "elimina TD", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // Only Yes removes the plate; the tree is then rebuilt and its
                    // "archivio_tiedown-0" node is selected and expanded.
                    if (dr != DialogResult.Yes) { break; }
                    struttura_platformframe.Archivio_tiedown.Remove(piastra_ref2);
                    compila_TV("");
                    tn = TV1_seleziona_nodo("archivio_tiedown-0");
                    if (tn != null) { tn.Expand(); }
                    retval = num_comp;
                    break;

                // Duplicates a plate through an XML round trip of the source. The copy gets a free
                // number and a name and description rebuilt from that number.
                case "archivio_tiedown_Duplica":
                    doc1 = new XmlDocument();
                    clPiastra piastra_lav = new clPiastra();
                    clPiastra piastra_src = clFunctionsGen.func_find_piastra("", num_comp, ref struttura_platformframe.Archivio_tiedown);
                    if (piastra_src == null)
                    {
                        messaggio = "Impossibile eseguire la duplicazione:\nelemento origine non trovato in archivio";
                        MessageBox.Show(messaggio, "duplica TD", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }

                    doc1 = new XmlDocument();
                    piastra_lav.xml_read(piastra_src.xml_write(ref doc1));
                    piastra_lav.numero = struttura_platformframe.Archivio_tiedown.Count + 1;

                    // The foreach only serves as a counter from 1 to Count, with the same
                    // first-free-number rule as AddNew.
                    i = 0;
                    foreach (clPiastra aux in struttura_platformframe.Archivio_tiedown)
                    {
                        i++;
                        if (clFunctionsGen.func_find_piastra("", i, ref struttura_platformframe.Archivio_tiedown) == null) { piastra_lav.numero = i; break; }
                    }

                    piastra_lav.descrizione = "tie-down n. " + piastra_lav.numero.ToString();
                    piastra_lav.nome = piastra_lav.descrizione;

                    struttura_platformframe.Archivio_tiedown.Add(piastra_lav);

                    compila_TV("");
                    tn = TV1_seleziona_nodo("archivio_tiedown-" + piastra_lav.numero.ToString());
                    if (tn != null) { tn.Parent.Expand(); }
                    retval = piastra_lav.numero;
                    break;

                // Adds a hold-down block, cloned from the first block when the archive is not
                // empty. It is numbered like the tie-down plates and always typed "HD".
                case "archivio_holdown_AddNew":
                    doc1 = new XmlDocument();
                    clBloccoPiastre bloccopiastre_lav = new clBloccoPiastre();
                    if (struttura_platformframe.Archivio_HoldDown.Count > 0)
                        bloccopiastre_lav.xml_read(struttura_platformframe.Archivio_HoldDown[0].xml_write(ref doc1));
                    bloccopiastre_lav.numero = struttura_platformframe.Archivio_HoldDown.Count + 1;

                    i = 0;
                    for (i = 0; i < struttura_platformframe.Archivio_HoldDown.Count; i++)
                    {
                        if (func_Find_bloccoPiastre(i + 1, ref struttura_platformframe.Archivio_HoldDown) == null) { bloccopiastre_lav.numero = i + 1; break; }
                    }

                    bloccopiastre_lav.descrizione = "holdown n. " + bloccopiastre_lav.numero.ToString();
                    bloccopiastre_lav.angolare_descrizione = bloccopiastre_lav.descrizione;
                    bloccopiastre_lav.tipo = "HD";
                    struttura_platformframe.Archivio_HoldDown.Add(bloccopiastre_lav);

                    compila_TV("");
                    tn = TV1_seleziona_nodo("archivio_holdown-" + bloccopiastre_lav.numero.ToString());
                    if (tn != null) { tn.Parent.Expand(); }
                    retval = bloccopiastre_lav.numero;
                    break;

                // Regenerating clears the hold-down archive and rebuilds it from the defaults for
                // the structure's tipo; any answer other than Yes leaves it unchanged.
                case "archivio_holdown_rigenera":
                    messaggio = "Vuoi rigenerare l'archivio di default?\n\n";
                    messaggio = messaggio + "Verrà ricreato un nuovo archivio aggiornato (tutte le eventuali mmodifiche precedenti verranno perse)";
                    dr = MessageBox.Show(messaggio, "archivio HOLDOWN", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dr != DialogResult.Yes) { return (1); }
                    struttura_platformframe.Archivio_HoldDown.Clear();
                    struttura_platformframe.archivio_HD_crea_default(struttura_platformframe.tipo);
                    compila_TV("");
                    return (1);

                // Tie-down regeneration builds an auxiliary structure of the same tipo,
                // initialised from Progetto, to obtain the default tie-down archive.
                case "archivio_tiedown_rigenera":
                    messaggio = "Vuoi rigenerare l'archivio TIE-DOWN di default?\n\n";
                    messaggio = messaggio + "Verrà ricreato un nuovo archivio aggiornato (tutte le eventuali mmodifiche precedenti verranno perse)";
                    dr = MessageBox.Show(messaggio, "archivio TIE-DOWN", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dr != DialogResult.Yes) { return (1); }
                    clStruttura_platform_frame struttura_aux_pf = new clStruttura_platform_frame();
                    struttura_aux_pf.tipo = struttura_platformframe.tipo;
                    struttura_aux_pf.inizializza(ref Progetto);
                    int tipo_aux = 0;
                    // tipo 2 maps to tipo_aux 1; every other tipo maps to 0. tipo_aux is then
                    // passed to piastra_compila_dati.
                    if (struttura_platformframe.tipo == 2) { tipo_aux = 1; }
                    List<clPiastra> aux_add = new List<clPiastra>();
                    // A default plate is collected when no existing plate shares its code; a
                    // default with an empty code breaks out at once and is always collected.
                    foreach (clPiastra aux in struttura_aux_pf.Archivio_tiedown)
                    {
                        bool trovato = false;
                        foreach (clPiastra piastra in struttura_platformframe.Archivio_tiedown)
                        {
                            if (aux.codice == "") { break; }
                            if (aux.codice != "" && aux.codice == piastra.codice) { trovato = true; break; }
                        }
                        if (!trovato) { aux_add.Add(aux); }
                    }
                    // Collected plates receive new numbers from get_num_new_piastra and are
                    // appended. Every plate then has its data recompiled from its code.
                    foreach (clPiastra piastra in aux_add)
                    {
                        int num_new = clFunctionsGen.get_num_new_piastra(ref struttura_platformframe.Archivio_tiedown);
                        piastra.numero = num_new;
                        struttura_platformframe.Archivio_tiedown.Add(piastra);
                    }
                    for (i = 0; i < struttura_platformframe.Archivio_tiedown.Count; i++)
                    {
                        clPiastra item = struttura_platformframe.Archivio_tiedown[i];
                        clFunctionsGen.piastra_compila_dati(ref item, item.codice, tipo_aux);
                    }
                    // The list is then cleared and rebuilt by struttura_crea_archivio_tiedown
                    // before the tree is refreshed.
                    struttura_platformframe.Archivio_tiedown.Clear();
                    clFunctionsGen.struttura_crea_archivio_tiedown(struttura_platformframe, 0, "", 0);
                    compila_TV("");
                    return (1);

                case "archivio_holdown_Delete":
                    // Same rules as the tie-down delete: at least one block always stays, and
                    // blocks still used by wall types or walls are kept.
                    if (struttura_platformframe.Archivio_HoldDown.Count < 2)
                    {
                        MessageBox.Show("Impossibile eliminare l'unico componente in archivio", "elimina HD", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }
                    i = 0;
                    aux_string = "";
                    messaggio = "Impossibile eliminare il componente perchè associato alle seguenti pareti:\n";
                    foreach (clParete_PlatformFrame parete in struttura_platformframe.archivio_pareti)
                    {
                        if (parete.Blocco_HoldDown.numero == num_comp)
                        {
                            aux_string = aux_string + num_comp.ToString() + "; ";
                        }
                    }
                    if (aux_string != "")
                    {
                        i = 1;
                        messaggio = messaggio + "\n pareti tipo : " + aux_string;
                    }
                    aux_string = "";
                    foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti)
                    {
                        if (parete.Blocco_HoldDown.numero == num_comp)
                        {
                            aux_string = aux_string + num_comp.ToString() + "; ";
                        }
                    }
                    if (aux_string != "")
                    {
                        i = 1;
                        messaggio = messaggio + "\n pareti : " + aux_string;
                    }
                    if (i > 0)
                    {
                        MessageBox.Show(messaggio, "elimina componente", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }

                    clBloccoPiastre bloccopiastre_lav2 = func_Find_bloccoPiastre(num_comp, ref struttura_platformframe.Archivio_HoldDown);
                    if (bloccopiastre_lav2 == null)
                    {
                        MessageBox.Show("Impossibile eliminare il componente in archivio:\n elemento non trovato", "elimina HD", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
                        break;
                    }
                    messaggio = "Sei sicuro di voler eliminare il componente " + num_comp.ToString() + " dall'archivio holdown?";
                    dr = MessageBox.Show(messaggio, "elimina HD", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dr != DialogResult.Yes) { break; }
                    struttura_platformframe.Archivio_HoldDown.Remove(bloccopiastre_lav2);
                    compila_TV("");
                    tn = TV1_seleziona_nodo("archivio_holdown-0");
                    if (tn != null) { tn.Expand(); }
                    retval = num_comp;
                    break;

                // The duplicate block gets a new number and is typed "HD". Its angolare code,
                // producer and eta fields are emptied, and its angolare description is set to the
                // new name.
                case "archivio_holdown_Duplica":
                    doc1 = new XmlDocument();
                    bloccopiastre_lav = new clBloccoPiastre();
                    clBloccoPiastre bloccopiastre_src = func_Find_bloccoPiastre(num_comp, ref struttura_platformframe.Archivio_HoldDown);
                    if (bloccopiastre_src == null)
                    {
                        messaggio = "Impossibile eseguire la duplicazione:\nelemento origine non trovato in archivio";
                        MessageBox.Show(messaggio, "duplica HD", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }

                    doc1 = new XmlDocument();
                    bloccopiastre_lav.xml_read(bloccopiastre_src.xml_write(ref doc1));
                    bloccopiastre_lav.numero = struttura_platformframe.Archivio_HoldDown.Count + 1;

                    i = 0;
                    foreach (clBloccoPiastre aux in struttura_platformframe.Archivio_HoldDown)
                    {
                        i++;
                        if (func_Find_bloccoPiastre(i, ref struttura_platformframe.Archivio_HoldDown) == null) { bloccopiastre_lav.numero = i; break; }
                    }

                    bloccopiastre_lav.descrizione = "holdown n. " + bloccopiastre_lav.numero.ToString();
                    bloccopiastre_lav.angolare_descrizione = bloccopiastre_lav.descrizione;
                    bloccopiastre_lav.tipo = "HD";
                    bloccopiastre_lav.angolare_codice = "";
                    bloccopiastre_lav.angolare_produttore = "";
                    bloccopiastre_lav.angolare_eta = "";
                    bloccopiastre_lav.angolare_descrizione = bloccopiastre_lav.descrizione;
                    struttura_platformframe.Archivio_HoldDown.Add(bloccopiastre_lav);

                    compila_TV("");
                    tn = TV1_seleziona_nodo("archivio_holdown-" + bloccopiastre_lav.numero.ToString());
                    if (tn != null) { tn.Parent.Expand(); }
                    // The new block's 2D drawing is generated in VD1.
                    disegna_angolare_Blk2D(ref bloccopiastre_lav, ref VD1, true, true, true, true);

                    retval = bloccopiastre_lav.numero;
                    break;


                // Adds a sliding connector, cloned from the first connector when there is one and
                // numbered with the same first-free rule.
                case "archivio_connettori_scorrimento_AddNew":
                    doc1 = new XmlDocument();
                    clTirafondo tirafondo_lav = new clTirafondo();
                    if (struttura_platformframe.Archivio_connettori_scorrimento.Count > 0)
                        tirafondo_lav.xml_read(struttura_platformframe.Archivio_connettori_scorrimento[0].xml_write(ref doc1));
                    tirafondo_lav.numero = struttura_platformframe.Archivio_connettori_scorrimento.Count + 1;

                    i = 0;
                    foreach (clTirafondo aux in struttura_platformframe.Archivio_connettori_scorrimento)
                    {
                        i++;
                        if (clFunctionsGen.func_find_tirafondo("", i, ref struttura_platformframe.Archivio_connettori_scorrimento) == null) { tirafondo_lav.numero = i; break; }
                    }

                    tirafondo_lav.descrizione = "connettore scorrim. n. " + tirafondo_lav.numero.ToString();
                    tirafondo_lav.nome = "connettore scriimento " + tirafondo_lav.numero.ToString();

                    struttura_platformframe.Archivio_connettori_scorrimento.Add(tirafondo_lav);

                    compila_TV("");
                    tn = TV1_seleziona_nodo("archivio_connettori_scorrimento-" + tirafondo_lav.numero.ToString());
                    if (tn != null) { tn.Parent.Expand(); }
                    retval = tirafondo_lav.numero;
                    break;

                case "archivio_connettori_scorrimento_Delete":
                    // Same rules as the other deletes: at least one connector always stays, and
                    // connectors still assigned to wall types or walls are kept.
                    if (struttura_platformframe.Archivio_connettori_scorrimento.Count < 2)
                    {
                        MessageBox.Show("Impossibile eliminare l'unico componente in archivio", "elimina connettore scorrimento", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }

                    i = 0;
                    aux_string = "";
                    messaggio = "Impossibile eliminare il componente perchè associato alle seguenti pareti:\n";
                    foreach (clParete_PlatformFrame parete in struttura_platformframe.archivio_pareti)
                    {
                        if (parete.connettore_scorrimento.numero == num_comp)
                        {
                            aux_string = aux_string + num_comp.ToString() + "; ";
                        }
                    }
                    if (aux_string != "")
                    {
                        i = 1;
                        messaggio = messaggio + "\n pareti tipo : " + aux_string;
                    }
                    aux_string = "";
                    foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti)
                    {
                        if (parete.connettore_scorrimento.numero == num_comp)
                        {
                            aux_string = aux_string + num_comp.ToString() + "; ";
                        }
                    }
                    if (aux_string != "")
                    {
                        i = 1;
                        messaggio = messaggio + "\n pareti : " + aux_string;
                    }
                    if (i > 0)
                    {
                        MessageBox.Show(messaggio, "elimina componente", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }

                    clTirafondo tirafondo_lav2 = clFunctionsGen.func_find_tirafondo("", num_comp, ref struttura_platformframe.Archivio_connettori_scorrimento);
                    if (tirafondo_lav2 == null)
                    {
                        MessageBox.Show("Impossibile eliminare il componente in archivio:\n elemento non trovato", "elimina connettore scorrimento", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
                        break;
                    }
                    messaggio = "Sei sicuro di voler eliminare il componente " + num_comp.ToString() + " dall'archivio connettori a scorrimento?";
                    dr = MessageBox.Show(messaggio, "elimina connettore scorrimento", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dr != DialogResult.Yes) { break; }
                    struttura_platformframe.Archivio_connettori_scorrimento.Remove(tirafondo_lav2);
                    compila_TV("");
                    tn = TV1_seleziona_nodo("archivio_connettori_scorrimento-0");
                    if (tn != null) { tn.Expand(); }
                    retval = num_comp;
                    break;


                // Duplicates a connector through an XML round trip of the source. The copy gets a
                // free number, and its name and description are rebuilt from that number.
                case "archivio_connettori_scorrimento_Duplica":
                    tirafondo_lav = new clTirafondo();
                    clTirafondo item1 = clFunctionsGen.func_find_tirafondo("", num_comp, ref struttura_platformframe.Archivio_connettori_scorrimento);
                    if (item1 == null)
                    {
                        messaggio = "Impossibile eseguire la duplicazione:\nelemento origine non trovato in archivio";
                        MessageBox.Show(messaggio, "duplica connettore scorrimento", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }

                    tirafondo_lav = new clTirafondo();
                    doc1 = new XmlDocument();
                    tirafondo_lav.xml_read(item1.xml_write(ref doc1));
                    tirafondo_lav.numero = struttura_platformframe.Archivio_connettori_scorrimento.Count + 1;

                    i = 0;
                    foreach (clTirafondo aux in struttura_platformframe.Archivio_connettori_scorrimento)
                    {
                        i++;
                        if (clFunctionsGen.func_find_tirafondo("", i, ref struttura_platformframe.Archivio_connettori_scorrimento) == null) { tirafondo_lav.numero = i; break; }
                    }

                    tirafondo_lav.descrizione = "connettore scorrimento n. " + tirafondo_lav.numero.ToString();
                    tirafondo_lav.nome = tirafondo_lav.descrizione;

                    struttura_platformframe.Archivio_connettori_scorrimento.Add(tirafondo_lav);

                    compila_TV("");
                    tn = TV1_seleziona_nodo("archivio_connettori_scorrimento-" + tirafondo_lav.numero.ToString());
                    if (tn != null) { tn.Parent.Expand(); }
                    retval = tirafondo_lav.numero;
                    break;
            }
            // Cases that break on a warning or on a non-Yes answer leave retval at 0.
            return retval;
        }

        #endregion
    }
}
