/*
 * Opens a saved project file and loads it into the main form's shared state. It first applies
 * licence-mode checks, decrypts the file to a temporary copy when needed, parses the XML and
 * rejects files whose root, nested project node or declared type is not accepted. It then resets
 * the form through nuovo_progetto and fills directories, print settings, joints, timber members,
 * trusses, the log section archive and the platform-frame structure from the child nodes. Some
 * sections are also written out to side XML files that other code reads. Finally it redraws,
 * refreshes the tree view and property grid, writes an opening report and moves the opened path to
 * the top of the recent-projects menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;




using System.Resources;
using System.Management;
using System.Web;
using System.DirectoryServices;
using System.Security.Permissions;
using System.Security;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml.Serialization;


namespace ixraVel
{
    public partial class frmMain : Form
    {


        /// <summary>
        /// filename is the path chosen by the user, and a non-empty demo_tipo means the file is
        /// being opened as a demo project. Every refusal returns the text of the message it showed.
        /// Both a completed load and an exception caught by the outer handler return an empty
        /// string.
        /// </summary>
        private string apri_progetto_2(string filename, string demo_tipo)
        {

            // Holds the message returned by the early exits. Later it is reused as scratch text
            // for dialogs, and it is not what the method returns at the end.
            string rist = "";

            // Two-element insertion point, all zeros, passed to Blocks.Add when the temporary
            // "aux" block is created.
            double[] P1 = new double[2];

            // Collects the messages returned while the platform-frame structure is read, and any
            // error raised there. The list is printed line by line in RTB_report once loading
            // ends.
            List<string> mess;
            // Temporary block named "aux" on VD1's active document. It is created before parsing
            // starts and erased after the redraw near the end of the method.
            VDProLib5.vdBlock blkLines;

            mess = new List<string>();
            StreamReader sr;
            XmlDocument doc = new XmlDocument();

            try
            {



                // verifico se è aperta una demo e se è in versione free
                if (Auth == 0 && demo_tipo == "")
                {
                    // The free licence level (Auth == 0) may not open files unless the call is a
                    // demo open. The text is shown and also returned, so the caller can tell the
                    // open was refused.
                    rist = "Attenzione! La versione free non consente di aprire progetti esistenti.\n(Potranno essere aperti con la versione demo 48h o con licenza)";
                    MessageBox.Show(rist, "Warning versione demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return rist;
                }


                // verifico se esiste il file del progetto
                if (!File.Exists(filename))
                {
                    // Checked before anything on the form is touched, so a moved or deleted file
                    // leaves the current project as it is.
                    rist = "Impossibile aprire il progetto.\n Il file è stato spostato o cancellato.";
                    MessageBox.Show("Impossibile aprire il progetto.\n Il file è stato spostato o cancellato.");
                    return rist;
                }




                // Created after the basic checks and erased only after loading and redrawing, so
                // the block exists for the whole load.
                blkLines = VD1.ActiveDocument.Blocks.Add("aux", P1);
                // Set to true only when DecryptFile reports success.
                bool xFileCriptato = false;

                // Fixed name in DirTmp, so each open overwrites the same temporary copy. It is
                // deleted as soon as the XML has been parsed.
                string pfiletmp = Path.Combine(DirTmp, "tmpOFA.kleg");
                // Keeps the user's path, because filename is pointed at the decrypted temporary
                // copy during decryption. The path is restored right after XmlDocument.Load, so
                // FileInfo, Progetto.filename and the recent list all see the real location and
                // not DirTmp.
                string xfilename_orig = filename;



                // Opening and closing a reader straight away makes an unreadable file throw here,
                // into the outer catch, before any form state is reset.
                using (sr = new StreamReader(filename))
                {
                    sr.Close();
                    sr.Dispose();
                }
                // The "<?xml" marker is passed as the expected plain-text start. A result of "1"
                // is taken to mean the file has to be decrypted before XmlDocument.Load can read
                // it.
                string x = clFunctionsGen.file_check_if_encrypted(filename, "", "<?xml", 0, 0);

                if (x == "1")
                {
                    // Starts as true and is cleared only when DecryptFile returns true and the
                    // temporary file exists. An exception or a failed decrypt therefore ends the
                    // open with error 8484.
                    bool xerrore = true;
                    
                    try
                    {
                        if (File.Exists(pfiletmp))
                            File.Delete(pfiletmp);
                        NorvaVio.clCripta xcripta = new NorvaVio.clCripta();
                        if (File.Exists(pfiletmp))
                            File.Delete(pfiletmp);
                        // Writes the plain content to pfiletmp, using DirTmp as working folder.
                        xFileCriptato = xcripta.DecryptFile(filename, pfiletmp, DirTmp);
                        xfilename_orig = filename;
                        // Redirects the Load call below to the decrypted copy.
                        filename = pfiletmp;
                        if (xFileCriptato)
                        {
                            if (File.Exists(pfiletmp))
                            {
                                xerrore = false;
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is shown here and execution falls through to the xerrore
                        // check, which returns the short error text.
                        MessageBox.Show("Impossibile aprire il file (errore 8484):\n\n" + ex.Message, "apertura file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (xerrore)
                    {
                        rist = "Impossibile aprire il file (errore 8484)";
                        return rist;
                    }
                }

                // Runs before the XML is parsed, so it runs even when the file later fails one of
                // the structure checks.
                inizializza_delete_file_dati("");
                // Malformed XML throws here and is reported by the outer catch.
                doc.Load(filename);
                filename = xfilename_orig;
                // The parsed document is held in memory by doc, so the temporary plain copy is no
                // longer needed.
                if (File.Exists(pfiletmp))
                    File.Delete(pfiletmp);




                XmlNode node, node111;
                XmlNode node000, node1;
                XmlNode node001;
                string xtipo;
                string xUserID = "";
                string xproglock = "";

                // The root element must be named "Progetto". Any other root ends the open with Err
                // 001.
                node001 = doc.SelectSingleNode("Progetto");
                if (node001 == null)
                {
                    MessageBox.Show("Impossibile aprire il progetto. \n Err 001");
                    rist = "Impossibile aprire il progetto. \n Err 001";
                    return rist;
                }
                // The root attribute "fp" is compared below with this machine's fingerprint. When
                // they match, the licence-number checks for Auth == 1 are skipped.
                xproglock = "";
                if (node001.Attributes.GetNamedItem("fp") != null)
                    xproglock = node001.Attributes.GetNamedItem("fp").Value;


                // The "daut" child is only looked at for Auth == 3.
                node = node001.SelectSingleNode("daut");


                // Runs only for Auth == 3, when the file has a "daut" node and the call is not a
                // demo open.
                if (Auth == 3 && node != null && demo_tipo == "")
                {
                    if (node001.Attributes.GetNamedItem("rim") != null)
                    {
                        string sxx = node001.Attributes.GetNamedItem("rim").Value;
                    }

                    xUserID = "";
                    if (node.Attributes.GetNamedItem("aui") != null)
                    {
                        xUserID = node.Attributes.GetNamedItem("aui").Value;
                    }

                    // Refuses the file when its stored account id is set, is not "0" and differs
                    // from Auth_user_id. Example: aui="57" with Auth_user_id 12 is refused, while
                    // aui="0", aui="" or a missing attribute lets the open go on.
                    if (xUserID != "" && xUserID != "0"
                        && Auth_user_id.ToString() != "" && xUserID != "0"
                        && xUserID != Auth_user_id.ToString())
                    {
                        rist = "Attenzione!\nIl progetto che si sta cercando di aprire è stato creato con un account diverso.\n\n";
                        rist += "Con la versione demo 48 h è possibile aprire solo progetti creati con lo stesso account.\n\n";
                        rist += "Contattare il supporto tecnico per ulteriori informazioni:\ntel (+39) 00 0000 0000\n mail assistenza@supporto.example";
                        MessageBox.Show(rist, "apertura progetto demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return rist;
                    }
                }


                // A nested "Progetto" node under the root is required, and the same node is later
                // passed to Progetto.xml_read. By this point filename already holds the user's
                // path again, so the message names the real file.
                node = node001.SelectSingleNode("Progetto");
                if (node == null)
                {
                    rist = "Attenzione!\nImpossibile aprire il file\n " + filename + "\n\n dati di progetto mancanti.\n\n";
                    rist += "Contattare il supporto tecnico per ulteriori informazioni:\ntel (+39) 00 0000 0000\n mail assistenza@supporto.example";
                    MessageBox.Show(rist, "apertura progetto demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return rist;
                }

                // A demo open needs the nested node's "demo" attribute to be present and neither
                // empty nor "0".
                if (demo_tipo != "")
                {
                    string xdemo = "";
                    if (node.Attributes.GetNamedItem("demo") != null)
                    {
                        xdemo = node.Attributes.GetNamedItem("demo").Value;
                    }

                    if (xdemo == "" || xdemo == "0")
                    {
                        rist = "Attenzione!\nIl file che si vuole aprire non contiene un progetto in versione demo.\n\n";
                        rist += "Contattare il supporto tecnico per ulteriori informazioni:\ntel (+39) 00 0000 0000\n mail assistenza@supporto.example";
                        MessageBox.Show(rist, "apertura progetto demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return rist;
                    }

                }


                // "InfoGen" holds the licence data checked for Auth == 1 and the release string
                // read further down.
                node111 = node001.SelectSingleNode("InfoGen");
                string xauto, xaui, xprd;
                string xfp = "";
                xauto = "";
                try
                {
                    // A failed fingerprint call is ignored and xfp stays empty. Then xproglock can
                    // never equal it, so the licence checks below always run.
                    xfp = clFunctionsGen.fingerprint();
                }
                catch
                {
                  
                }
               
                if (node111 != null)
                {
                    // The licence-number checks apply only to Auth == 1 and only outside demo
                    // opens.
                    if (Auth == 1 && demo_tipo == "")
                    {

                        xauto = "";
                        if (node111.Attributes.GetNamedItem("Au") != null)
                        {
                            xauto = node111.Attributes.GetNamedItem("Au").Value.Trim();
                        }
                        xaui = "";
                        if (node111.Attributes.GetNamedItem("Aui") != null)
                        {
                            xaui = node111.Attributes.GetNamedItem("Aui").Value.Trim();
                        }
                        xprd = "";
                        if (node111.Attributes.GetNamedItem("Aln") != null)
                        {
                            xprd = node111.Attributes.GetNamedItem("Aln").Value.Trim();
                        }
 
                        // The checks run unless the file's "fp" value is non-empty and equals this
                        // machine's fingerprint.
                        if (xproglock == "" || xproglock != xfp)
                        {
                            // Code 22 is raised when the file's "Au" is set and differs from the
                            // current Auth, "Aln" is present, and its value differs from
                            // Auth_lic_num. The code string embeds all four values so that support
                            // can read them back.
                            if (xauto != "" && xauto != Auth.ToString()
                                && node111.Attributes.GetNamedItem("Aln") != null
                                && xprd != Auth_lic_num)
                            {
                                rist = "Attenzione!\nImpossibile aprire il progetto (file bloccato):\n";
                                rist += "codice 22-" + xauto + "-" + Auth.ToString() + "-" + xprd + "-" + Auth_lic_num + "\n\n";

                                rist += "Contattare il supporto tecnico per ulteriori informazioni:\ntel (+39) 00 0000 0000\n mail assistenza@supporto.example";
                                rist += "\n\nConsigliamo di inviare il file al servizio di supporto tecnico (assistenza@supporto.example) per risolvere il problema.\n\n";
                                // Outside test mode the open is refused. In test mode a notice is
                                // shown and loading continues.
                                if (modeTest == false)
                                {
                                    MessageBox.Show(rist, "apertura progetto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return rist;
                                }
                                else
                                {
                                    rist = "Progetto in versione demo free";
                                    MessageBox.Show(rist, "apertura progetto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }

                            }

                            // The nested tests together block only a stored "Aln" of exactly "0"
                            // that differs from the licence. Example: Aln="0" with Auth_lic_num
                            // "1234" gives code 23. An empty or missing Aln passes, and any other
                            // differing value is not blocked here.
                            if (xprd != Auth_lic_num)
                            {
                                if (xprd == "" || xprd == "0")
                                {
                                    if (xprd != "")
                                    {
                                        rist = "Attenzione!\nImpossibile aprire il progetto (file bloccato).\n\n";
                                        rist += "codice 23-" + xauto + "-" + Auth.ToString() + "-" + xprd + "-" + Auth_lic_num + "\n\n";

                                        rist += "Contattare il supporto tecnico per ulteriori informazioni:\ntel (+39) 00 0000 0000\n mail assistenza@supporto.example";
                                        rist += "\n\nConsigliamo di inviare il file al servizio di supporto tecnico (assistenza@supporto.example) per risolvere il problema.\n\n";
                                        // Same split as code 22: refuse outside test mode,
                                        // otherwise warn and continue.
                                        if (modeTest == false)
                                        {
                                            MessageBox.Show(rist, "apertura progetto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return rist;
                                        }
                                        else
                                        {
                                            rist = "Progetto in versione demo free";
                                            MessageBox.Show(rist, "apertura progetto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }

                // Defaults to zeros when no release is stored. It is read from InfoGen's "release"
                // attribute or, when there is no InfoGen node, from the root's "rel" attribute.
                // Only element 0 is used later, when it is compared with a fixed release value for
                // type-2 platform-frame structures.
                double[] xrelease = new double[2];
                if (node111 != null)
                {
                    if (node111.Attributes.GetNamedItem("release") != null)
                        xrelease = clFunctionsGen.release_get_db(node111.Attributes.GetNamedItem("release").Value);
                }
                else
                {
                    if (node001.Attributes.GetNamedItem("rel") != null)
                        xrelease = clFunctionsGen.release_get_db(node001.Attributes.GetNamedItem("rel").Value);
                }



                // Without a "tipo" attribute the file must contain an "UNIONI" node and is treated
                // as "nodi". With the attribute, only "nodi", "struttura_PF" and "saldatura" are
                // accepted. Anything else gives Err 003.
                string sTipoProg = "";
                if (node001.Attributes.GetNamedItem("tipo") == null)
                {
                    node000 = node001.SelectSingleNode("UNIONI");
                    if (node000 == null)
                    {
                        rist = "Impossibile aprire il progetto. \n Err 002";
                        MessageBox.Show("Impossibile aprire il progetto. \n Err 002");
                        return rist;
                    }
                    else
                    {
                        sTipoProg = "nodi";
                    }
                }
                else
                {
                    sTipoProg = node001.Attributes.GetNamedItem("tipo").Value;
                    if (sTipoProg != "nodi" && sTipoProg != "struttura_PF" && sTipoProg != "saldatura")
                    {
                        MessageBox.Show("Impossibile aprire il progetto. \n Err 003");
                        rist = "Impossibile aprire il progetto. \n Err 003";
                        return rist;
                    }
                }
                // Kept apart from Glob_mode. It decides, further down, whether the toolbar
                // switches to platform-frame mode and whether the structure is drawn.
                string xTipoProgetto = sTipoProg;
                //--------
                // se il progetto è di struttura platform frame ma risultano nodi, si chiede se caricare i nodi
                if (sTipoProg == "struttura_PF")
                {
                    // Both spellings of the joints node are accepted, "Unioni" first.
                    node= node001.SelectSingleNode("Unioni");
                    if (node == null) node= node001.SelectSingleNode("UNIONI");
                    if ( node != null && node.SelectNodes("UNIONE").Count > 0)
                    {
                        string xmess = "Nel progetto sono presenti anche delle unioni in legno.\nVuoi aprire il file come progetto di struttura platform-frame (SI)\n o come progetto unioni in legno (NO)?";
                        // Cancel returns the question text as the result. No reloads the file as a
                        // joints project, so the platform-frame data is still read but neither
                        // switched to nor drawn. Yes keeps "struttura_PF".
                        DialogResult xresDialog = MessageBox.Show(xmess, "Apri progetto", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (xresDialog == DialogResult.Cancel)
                        {
                            rist = xmess;
                            return rist;
                        }

                        if (xresDialog == DialogResult.No)
                        {
                            sTipoProg = "nodi";
                            xTipoProgetto = sTipoProg;
                        }
                    }

                }


                //--------
                Object objLocker1 = new Object();
                lock (objLocker1)
                {
                    // Resets the form for the chosen project type. It runs before any project data
                    // is read, so every value set after this call overwrites the reset defaults.
                    nuovo_progetto(sTipoProg);
                }




                // directory
                DirPrj = "";
                // Both are cleared so that a file without a "dir" node falls back to the file's
                // own folder below. DirPrjCDS is not cleared and keeps its previous value when the
                // attribute is missing.
                DirSaveRelazioni = "";
                node = node001.SelectSingleNode("dir");
                if (node != null)
                {
                    if (node.Attributes.GetNamedItem("DirSaveRelazioni") != null)
                    {
                        DirSaveRelazioni = node.Attributes.GetNamedItem("DirSaveRelazioni").Value;
                    }
                    if (node.Attributes.GetNamedItem("DirPrjCDS") != null)
                    {
                        DirPrjCDS = node.Attributes.GetNamedItem("DirPrjCDS").Value;
                    }

                    if (node.Attributes.GetNamedItem("DirPrj") != null)
                    {
                        DirPrj = node.Attributes.GetNamedItem("DirPrj").Value;
                    }
                }

                node = node001.SelectSingleNode("Progetto");
                // Reads the nested project data into Progetto after the reset, including DirWork
                // and settings used below.
                if (node != null) Progetto.xml_read(node);

                node = node001.SelectSingleNode("Parametri_stampa");
                // Each print attribute overwrites the current setting only when it is present. For
                // stampa_img_2D_bw only "0" and "1" change the value, and any other text keeps the
                // current one.
                if (node != null)
                {
                    node000 = node.SelectSingleNode("footer_utente");

                    xtipo = StampaSetting_Gen.stampa_file_unico.ToString();
                    if (node.Attributes.GetNamedItem("stampa_file_unico") != null)
                        StampaSetting_Gen.stampa_file_unico = clFunctionsGen.func_converti_string_to_int(node.Attributes.GetNamedItem("stampa_file_unico").Value);

                    if (node.Attributes.GetNamedItem("stampa_num_max_unioni") != null)
                        StampaSetting_Gen.stampa_num_max_unioni = clFunctionsGen.func_converti_string_to_int(node.Attributes.GetNamedItem("stampa_num_max_unioni").Value);

                    xtipo = "";
                    if (node.Attributes.GetNamedItem("stampa_img_2D_bw") != null)
                        xtipo = node.Attributes.GetNamedItem("stampa_img_2D_bw").Value;
                    if (xtipo == "0")
                    { StampaSetting_Gen.stampa_img_2D_bw = false; }
                    if (xtipo == "1")
                    { StampaSetting_Gen.stampa_img_2D_bw = true; }

                    if (node.Attributes.GetNamedItem("stampa_num_max_sollecitazioni") != null)
                        StampaSetting_Gen.stampa_num_max_sollecitazioni = clFunctionsGen.func_converti_string_to_int(node.Attributes.GetNamedItem("stampa_num_max_sollecitazioni").Value);

                    if (node.Attributes.GetNamedItem("stampa_num_max_verifiche") != null)
                        StampaSetting_Gen.stampa_num_max_verifiche = clFunctionsGen.func_converti_string_to_int(node.Attributes.GetNamedItem("stampa_num_max_verifiche").Value);

                    if (node.Attributes.GetNamedItem("stampaPF_voci") != null)
                        StampaSetting_Gen.stampaPF_voci = node.Attributes.GetNamedItem("stampaPF_voci").Value;

                    if (node.Attributes.GetNamedItem("stampaU_voci") != null)
                        StampaSetting_Gen.stampaU_voci = node.Attributes.GetNamedItem("stampaU_voci").Value;
                }

                // Built from the restored user path, so the folder fallbacks and the DirPrj name
                // below use the real file location.
                FileInfo fi = new FileInfo(filename);

                // aggiornamento directory progetto
                if (!Directory.Exists(DirPrj))
                {
                    // Also covers an empty DirPrj, since Directory.Exists returns false for an
                    // empty string.
                    DirPrj = fi.DirectoryName;
                }
                if (!Directory.Exists(DirSaveRelazioni))
                {
                    DirSaveRelazioni = fi.DirectoryName;
                }


                Progetto.filename = filename;
                // An empty or missing working folder falls back to the folder holding the file.
                if (Progetto.DirWork == "")
                    Progetto.DirWork = fi.DirectoryName;
                if (!Directory.Exists(Progetto.DirWork))
                {
                    Progetto.DirWork = fi.DirectoryName;
                }
                // scrive il file di configurazione per il caricamento dei progetti recenti

                // inserimento nuovi progetti recenti per via della possibilità di filtrare per release
                file_leggi_config_update_recenti();


                // Folder of the opened file, compared with both the working folder and the report
                // folder.
                string xstmp = fi.DirectoryName;
                // Asks at most once per setting: whatever the answer, controllo_directory is set
                // to 0, and that also skips the report-folder question below.
                if (Progetto.DirWork != xstmp
                    && Progetto.settings.controllo_directory == 1)
                {
                    string xs = "";
                    xs = "Attenzione! La directory di lavoro del progetto : \n  - " + Progetto.DirWork + "\n";
                    xs = xs + "è diversa dalla directory del file del progetto : \n  - " + xstmp + "\n\n";
                    xs = xs + "Vuoi aggiornare la directory di lavoro in base alla nuova posizione del file (" + xstmp + ")?";
                    DialogResult dsr;
                    dsr = MessageBox.Show(xs, "controllo directory", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (dsr == DialogResult.Yes)
                    {
                        Progetto.DirWork = xstmp;
                    }

                    Progetto.settings.controllo_directory = 0;
                }

                // No question is asked when the report folder contains the file's folder as a
                // substring. Example: file folder C:\p and report folder C:\p\stampe pass without
                // a prompt.
                if (DirSaveRelazioni != xstmp
                    && DirSaveRelazioni.Trim() != ""
                    && DirSaveRelazioni.Contains(xstmp) == false
                    && Progetto.settings.controllo_directory == 1)
                {
                    string xs = "";
                    xs = "Attenzione! La directory di stampa delle relazioni del progetto : \n  - " + DirSaveRelazioni + "\n";
                    xs = xs + "è diversa dalla directory del file del progetto : \n  - " + xstmp + "\n\n";
                    xs = xs + "Vuoi aggiornare la directory di lavoro in base alla nuova posizione del file (" + xstmp + ")?";
                    DialogResult dsr;
                    dsr = MessageBox.Show(xs, "controllo directory", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (dsr == DialogResult.Yes)
                    {
                        DirSaveRelazioni = xstmp;
                    }

                    Progetto.settings.controllo_directory = 0;
                }
                // DirPrj is always rebuilt here, which overrides the value read from the file and
                // the fallback above. Example: "ponte.kleg" with DirWork "D:\lavori" gives
                // "D:\lavori\dati_ponte". Replace removes every ".kleg" in the name, not only the
                // extension.
                DirPrj = Path.Combine(Progetto.DirWork, "dati_" + fi.Name.Replace(".kleg", ""));


                // Emptied before reading so that joints, members and trusses from the previous
                // project do not remain.
                unioni.Clear();
                aste_legno.Clear();
                capriate.Clear();

                clUnione cUnione = new clUnione();
                clTrave cTrave = new clTrave();
                // Leaves the platform-frame view buttons on the 3D view of all floors, which
                // matches func_imposta_ViewPF("3Dall") used when the structure is drawn.
                tsb_strutturaPF_VD2_2D.Checked = false;
                tsb_strutturaPF_VD2_3D_1piano.Checked = false;
                tsb_strutturaPF_VD2_3D_all.Checked = true;




                //carico unioni
                node000 = node001.SelectSingleNode("Unioni");
                // When neither spelling exists, an empty "Unioni" element is appended to the
                // in-memory document, so the loop below runs zero times. The same document is
                // later passed to Progetto.xml_write.
                if (node000 == null)
                {
                    node000 = node001.SelectSingleNode("UNIONI");
                    if (node000 == null)
                    {
                        node000 = doc.CreateElement("Unioni");
                        node001.AppendChild(node000);
                    }
                }


                // Exceptions from here to the end of loading are shown by the inner catch, after
                // which the method still goes on to the header, redraw and report steps.
                try
                {
                    foreach (XmlNode xnode in node000.SelectNodes("UNIONE"))
                    {
                        // Each joint is initialised and added to unioni before its XML is read,
                        // and its "tipo" and "tipo2" attributes are assigned before xml_read is
                        // called.
                        cUnione = new clUnione();
                        cUnione.inizializza_unione();
                        unioni.Add(cUnione);
                        string xunionetipo = "";
                        if (xnode.Attributes.GetNamedItem("tipo") != null)
                            xunionetipo = xnode.Attributes.GetNamedItem("tipo").Value;
                        string xunionetipo2 = "";
                        if (xnode.Attributes.GetNamedItem("tipo2") != null)
                            xunionetipo2 = xnode.Attributes.GetNamedItem("tipo2").Value;
                        cUnione.tipo = xunionetipo;
                        cUnione.tipo2 = xunionetipo2;
                        cUnione.xml_read(xnode);



                        if (cUnione.scarpe .Count >0)
                        {
                            foreach (clScarpa scarpa  in cUnione.scarpe)
                            {
                                // Each shoe gets the list of archive entries from FileDataScarpe
                                // that match its type, flange side and the J beam's width and
                                // height.
                                scarpa.ListScarpeArchivio = clFunctionsGen.scarpa_get_list_in_archivio(scarpa.tipo(0), scarpa.alette_lato, FileDataScarpe, scarpa.traveJ_b, scarpa.traveJ_h);
                            }
                        }











                        // Makes the just-read joint current, checks its geometry on VD1 and
                        // refreshes the tree once per joint.
                        UnioneGlob = func_Find_unione(cUnione.numero, ref(unioni));
                        verifica_geometria_unione(cUnione, ref VD1);

                        compila_TV("");

                    }

                    // carico i dati per l'eventuale disegno delle capriate
                    int xtipo_imp_base = Progetto.stampe_import_tipo;
                    node = node001.SelectSingleNode("Capriate");
                    if (node != null)
                    {
                        clCapriata xcapriata = new clCapriata();
                        // Each truss is read in its own try, and a truss that fails to read is
                        // skipped without a message.
                        foreach (XmlNode xnode in node.SelectNodes("capriata"))
                        {
                            try
                            {
                                xcapriata = new clCapriata();
                                xcapriata.xml_read(xnode);
                                capriate.Add(xcapriata);
                            }
                            catch
                            { }
                        }

                    }


                    // carico i dati per l'aste in legno semplici (v8.5)
                    node = node001.SelectSingleNode("ASTE_LEGNO");
                    if (node != null)
                    {
                        // Every child node, whatever its name, is read as a timber member. Members
                        // that fail to read are skipped.
                        aste_legno = new List<clTrave>();
                        foreach (XmlNode xnode in node.ChildNodes)
                        {
                            // aggiungo la trave   
                            try
                            {
                                cTrave = new clTrave();
                                cTrave.xml_read(xnode);
                                aste_legno.Add(cTrave);

                            }
                            catch
                            { }
                        }
                    }


                    node = node001.SelectSingleNode("CDSPrj");
                    // carico i dati di import
                    if (node != null)
                    {
                        // -1 is treated as no import type set, and the type is then taken from the
                        // CDSPrj node. The assignment after the form is created puts back the
                        // saved value.
                        if (Progetto.stampe_import_tipo == -1)
                        {
                            Progetto.stampe_import_tipo = clFunctionsGen.stampe_import_tipo_get_id(node);
                        }

                        XmlDocument docNodoCDSPrj = new XmlDocument();


                        frmImportCDS formIM = new frmImportCDS(null);
                        Progetto.stampe_import_tipo = xtipo_imp_base;

                        string sFileTemp = DirTmp + "\\ImportDatatemp.xml";
                        string xfilename = xmlFileDatiCDS;
                        // A positive import type writes to the SwGen file pair, and 0 or less
                        // writes to the CDS pair.
                        if (Progetto.stampe_import_tipo > 0)
                        {
                            sFileTemp = Path.Combine(DirTmp, "ImportSwGen_temp.xml");
                            xfilename = xmlFileDatiSwGen;
                        }



                        XmlDeclaration xmldecl;
                        // The import section is copied into a new UTF-8 document under a "ROOT"
                        // element, which is then saved to both target files.
                        xmldecl = docNodoCDSPrj.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                        docNodoCDSPrj.AppendChild(xmldecl);


                        XmlElement nodeRootcp;
                        nodeRootcp = docNodoCDSPrj.CreateElement("ROOT");
                        docNodoCDSPrj.AppendChild(nodeRootcp);

                        clFunctionsGen.xml_copia_dati_nodo(nodeRootcp, node, true, true, true);


                        // The RTF paths for input, load and output prints are taken from the
                        // INPUT, CARICHI and OUTPUT children when they carry "fileRTF".
                        node000 = node.SelectSingleNode("INPUT");
                        if (node000 != null && node000.Attributes.GetNamedItem("fileRTF") != null) Progetto.CDS_Stampe_Input = node000.Attributes.GetNamedItem("fileRTF").Value;
                        node000 = node.SelectSingleNode("CARICHI");
                        if (node000 != null && node000.Attributes.GetNamedItem("fileRTF") != null) Progetto.CDS_Stampe_Servizio = node000.Attributes.GetNamedItem("fileRTF").Value;
                        node000 = node.SelectSingleNode("OUTPUT");
                        if (node000 != null && node000.Attributes.GetNamedItem("fileRTF") != null) Progetto.CDS_Stampe_Output = node000.Attributes.GetNamedItem("fileRTF").Value;


                        try
                        {
                            // A failed save only shows a message, and loading goes on.
                            docNodoCDSPrj.Save(sFileTemp);
                            docNodoCDSPrj.Save(xfilename);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Impossibile caricare i dati del progetto CDS");
                        }

                    }



                    // carico i dati sollecitazioni di import
                    // carico solo se eista il file di input
                    if (Progetto.stampe_import_file_soll != null && File.Exists(Progetto.stampe_import_file_soll))
                    {
                        // Runs only when the stored source file exists. The old target is deleted
                        // first, and any exception in this block is swallowed without a message.
                        try
                        {

                            if (File.Exists(xmlFileDatiSwGen_sollecitazioni))
                            {
                                File.Delete(xmlFileDatiSwGen_sollecitazioni);
                            }
                            
                            string xfilecript = clFunctionsGen.file_check_if_encrypted(xmlFileDatiSwGen_sollecitazioni, "", "dati import sollecitazioni progetto esterno", 0, 0);

                            if (xfilecript == "1")
                            {
                                // The target is checked against a second marker only when the
                                // first check returned "1".
                                xfilecript = clFunctionsGen.file_check_if_encrypted(xmlFileDatiSwGen_sollecitazioni, "", "asta;ext;comb;durata;ndurata;sisma;N;Vx;Vy;Mz;Mx;My", 0, 0);
                            }

                            if (xfilecript == "1")
                            {

                                // Example: a target "soll.dat" gives the temporary copy
                                // "soll.tempk", created next to it.
                                string xfiletempnocript = xmlFileDatiSwGen_sollecitazioni.Replace(".dat", ".tempk");
                                clFunctionsGen.file_copy(Progetto.stampe_import_file_soll, xfiletempnocript, 1);

                                string xfilenamexml = Path.GetFileNameWithoutExtension(xmlFileDatiSwGen_sollecitazioni);
                                string xfilecriptname = Path.GetFileName(xmlFileDatiSwGen_sollecitazioni) + ".dat";
                                // The temporary copy is passed with a name ending in ".dat" and a
                                // final argument of 1, unlike the earlier checks that pass 0, and
                                // it is deleted right afterwards.
                                xfilecript = clFunctionsGen.file_check_if_encrypted(xfiletempnocript, xfilecriptname, "dati import sollecitazioni progetto esterno", 0, 1);
                                File.Delete(xfiletempnocript);


                            }
                            else
                            {
                                // When the target is not reported as "1", the source is copied
                                // straight onto it.
                                clFunctionsGen.file_copy(Progetto.stampe_import_file_soll, xmlFileDatiSwGen_sollecitazioni, 1);
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }


                    node = node001.SelectSingleNode("DATI_VERIFICA_ASTE_LEGNO"); // carico i dati di import
                    if (node != null)
                    {
                        // The section is copied unchanged under a root with the same name and
                        // saved to fileXML_DatiVerificaAsteLegno. A failed save only shows a
                        // message.
                        XmlDocument doc1 = new XmlDocument();
                        frmImportCDS formIM = new frmImportCDS(null);
                        Progetto.stampe_import_tipo = xtipo_imp_base;
                        string sFileTemp = fileXML_DatiVerificaAsteLegno;
                        string xfilename = fileXML_DatiVerificaAsteLegno;

                        XmlDeclaration xmldecl;
                        xmldecl = doc1.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                        doc1.AppendChild(xmldecl);


                        XmlElement nodeRootcp;


                        nodeRootcp = doc1.CreateElement("DATI_VERIFICA_ASTE_LEGNO");

                        doc1.AppendChild(nodeRootcp);
                        nodeRootcp.InnerXml = node.InnerXml;

                        try
                        {
                            doc1.Save(sFileTemp);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Impossibile caricare i dati del progetto CDS");
                        }
                    }





                    node = node001.SelectSingleNode("DATI_VERIFICA_XLAM"); // carico i dati di import
                    if (node != null)
                    {
                        XmlDocument doc1 = new XmlDocument();

                        frmImportCDS formIM = new frmImportCDS(null);
                        Progetto.stampe_import_tipo = xtipo_imp_base;
                        string sFileTemp = fileXML_DatiImportXLAM;
                        string xfilename = fileXML_DatiImportXLAM;


                        // The tools menu is shown with every drop-down item and separator hidden,
                        // and imposta_menu_importa_Xlam then sets which entries appear. It is
                        // called again after loading.
                        kipToolsToolStripMenuItem.Visible = true;
                        foreach (ToolStripItem raiz in kipToolsToolStripMenuItem.DropDownItems)
                        {
                            if (raiz is ToolStripDropDownItem)
                                ((ToolStripDropDownItem)raiz).Visible = false;
                            if (raiz is ToolStripSeparator)
                                ((ToolStripSeparator)raiz).Visible = false;
                        }
                        imposta_menu_importa_Xlam();





                        XmlDeclaration xmldecl;
                        xmldecl = doc1.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName , null);
                        doc1.AppendChild(xmldecl);


                        XmlElement nodeRootcp;


                        // The XLAM section is copied unchanged into a document with the same root
                        // name and saved to fileXML_DatiImportXLAM. The type-2 structure checks
                        // whether that file exists.
                        nodeRootcp = doc1.CreateElement("DATI_VERIFICA_XLAM");

                        doc1.AppendChild(nodeRootcp);
                        nodeRootcp.InnerXml = node.InnerXml;



                        try
                        {
                            doc1.Save(sFileTemp);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Impossibile caricare i dati del progetto XLAM ");
                        }
                    }

                    if (aste_legno.Count > 0)
                    {
                        // Members are verified once all of them are loaded, and only then drawn in
                        // VD2, so drawing works on checked data.
                        verifica_aste_legno(ref(aste_legno), ref(asta_legno_glob), true, true, 0, 0);
                        foreach (clTrave xtrave in aste_legno)
                        {
                            disegna_asta_3D(xtrave, ref(VD2), false, false, false);
                        }

                    }




                    // carico eventali sezioni archivio log
                    node = node001.SelectSingleNode("Archivio_sezioni_log"); // carico i dati di import
                    if (node != null)
                    {
                        // The section type used for log sections is the first entry in
                        // clSezione.tipi whose lower-case text starts with "gener". It stays 0
                        // when no entry matches.
                        int xtipo_sezione = 0;
                        clSezione xsezione = new clSezione();
                        int px = 0;

                        // recupero il tipo
                        px = 0;
                        for (px = 0; px < xsezione.tipi.Length; px++)
                        {
                            if (xsezione.tipi[px].ToLower().StartsWith("gener"))
                            {
                                xtipo_sezione = px;
                                break;
                            }

                        }

                        // The archive is cleared only when the file has at least one "sezione", so
                        // a file without sections keeps the archive already in memory.
                        if (node.SelectNodes("sezione").Count > 0)
                            ArchivioSezioniLog.Clear();

                        foreach (XmlNode xnode in node.SelectNodes("sezione"))
                        {
                            xsezione = new clSezione();
                            xsezione.xml_read(xnode);
                            xsezione.tag = "log";
                            xsezione.tipo = xtipo_sezione;
                            // A section is imported when it has no "import" attribute or when that
                            // attribute is "1".
                            if (xnode.Attributes.GetNamedItem("import") == null || xnode.Attributes.GetNamedItem("import").Value == "1")
                            {
                                bool xok = false;
                                // Because the archive was just cleared, a clash can only be
                                // between two sections of the same file. The question is shown,
                                // but whatever the answer, the later section with the same id is
                                // not added.
                                foreach (clSezione xsez in ArchivioSezioniLog)
                                {
                                    if (xsez.id == xsezione.id)
                                    {
                                        rist = "Attenzione! Nell'archivio standard è già presente una sezione :\n";
                                        rist += xsez.descrizione + " (id " + xsez.id + ")\n\n";
                                        DialogResult dsr;
                                        dsr = MessageBox.Show(rist, "archivio sezioni LOG", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                        xok = true;
                                    }

                                }
                                if (xok == false)
                                    ArchivioSezioniLog.Add(xsezione);
                            }

                        }
                    }



                    node1 = node001.SelectSingleNode("Struttura_platform_frame");

                    // Replaced with a new object even when the file has no platform-frame node, so
                    // it is never null after this point and the toolbar check near the end can
                    // read its tipo.
                    struttura_platformframe = new clStruttura_platform_frame();
                    if (node1 != null)
                    {
                        // inizializzazione della struttura platform frame
                        if (Glob_mode != "struttura_PF" && xTipoProgetto != "nodi")
                        {

                            imposta_toolbar("struttura_PF");
                            Glob_mode = "struttura_PF";
                        }
                        // Only "1" and "2" set the structure type. Other values keep the default
                        // of the new object.
                        if (node1.Attributes.GetNamedItem("tipo") != null)
                        {
                            xauto = node1.Attributes.GetNamedItem("tipo").Value;
                            if (xauto == "1")
                            {
                                struttura_platformframe.tipo = 1;
                            }
                            if (xauto == "2")
                            {
                                struttura_platformframe.tipo = 2;
                            }
                        }




                        try
                        {
                            // inizializza runs before xml_read so that the read fills an
                            // initialised structure. The messages returned by xml_read go into the
                            // opening report.
                            struttura_platformframe.inizializza(ref(Progetto));

                            List<string> xlistRepValori = struttura_platformframe.xml_read(node1);
                            mess.AddRange(xlistRepValori);


                            // inizializzo i dati degli archivi a partire dall'elenco
                            // delle pareti della struttura platform frame

                            if (struttura_platformframe.Archivio_connettori_htd.Count == 0)
                            {
                                // The HTD connector archive is built from the walls only when the
                                // file stored none.
                                clFunctionsGen.struttura_crea_archivio_connettori_htd(struttura_platformframe);
                            }

                            if (struttura_platformframe.Archivio_piastre_taglio.Count == 0)
                            {
                                // The cutting plate archive is rebuilt in both cases, passing 0
                                // when the stored archive is empty and 1 when it is not.
                                clFunctionsGen.struttura_crea_archivio_piastre_taglio(struttura_platformframe, 0, "");
                            }
                            else
                            {
                                clFunctionsGen.struttura_crea_archivio_piastre_taglio(struttura_platformframe, 1, "");
                            }
                            // aggiornamento dati Log House : verifico se ci sono pareti LOG
                            if (Glob_mode == "struttura_PF" && struttura_platformframe.tipo == 1)
                            {
                                // Type 1 switches to mode "BH". When the log archive is empty it
                                // is created first, so that the walls below can copy their
                                // sections from it.
                                Glob_mode2 = "BH";
                                if (ArchivioSezioniLog.Count == 0)
                                {
                                    crea_archivio_sezioni_log("");
                                }


                                struttura_platformframe.ListCrossSections_LOG = new List<clSezione>();
                                // The structure is given the form's ArchivioSezioniLog list
                                // itself, so a later change made through either one is seen by
                                // both.
                                struttura_platformframe.ListCrossSections_LOG = ArchivioSezioniLog;


                                foreach (clParete_PlatformFrame parete in struttura_platformframe.archivio_pareti)
                                {
                                    if (ArchivioSezioniLog.Count > 0)
                                    {
                                        clSezione sezione = ArchivioSezioniLog[0];
                                    }
                                    // verificaDatiLegnoTrave il legno per le pareti LOG
                                    func_verifica_legno_trave(parete.trave);
                                }

                                foreach (clParete_PlatformFrame parete in struttura_platformframe.archivio_pareti)
                                {
                                    // Each wall's log section is refreshed from the archive by id
                                    // and numero, and the standard wall is updated the same way
                                    // after the loop.
                                    parete.loghouse.sezione.copia_da_archivio_log(ArchivioSezioniLog, parete.loghouse.sezione.id, parete.loghouse.sezione.numero);
                                    func_verifica_legno_trave(parete.trave);
                                }
                                struttura_platformframe.parete_std.loghouse.sezione.copia_da_archivio_log(ArchivioSezioniLog, struttura_platformframe.parete_std.loghouse.sezione.id, struttura_platformframe.parete_std.loghouse.sezione.numero);

                                // imposto i tipi verifiche di visualizzazione dei risultati
                                string xsismicobase = "";
                                // The "-CS-" suffix asks get_VisRis_VerificheTipi for the result
                                // types that include the seismic class bonus, set when
                                // Calcola_classe_sisma_bonus is 1.
                                if (Progetto.ParametriCalcolo.Calcola_classe_sisma_bonus == 1)
                                {
                                    xsismicobase = "-CS-";
                                }
                                this.VisRis_Verifiche_tipi = struttura_platformframe.get_VisRis_VerificheTipi(xsismicobase);

                            }

                            if (Glob_mode == "struttura_PF" && struttura_platformframe.tipo == 2)
                            {
                                // Type 2 always forces seismic option 2. For files whose release,
                                // element 0, is below the fixed value, b_max_pannello is reset to
                                // 0 on both archive and placed walls. Files without release data
                                // have 0 and are reset as well.
                                Progetto.ParametriCalcolo.calcolo_sismico_opt = 2; // opz calcolo sisma
                                if (xrelease[0] < 221209)
                                {
                                    foreach (clParete_PlatformFrame parete in struttura_platformframe.archivio_pareti)
                                    {
                                        parete.b_max_pannello = 0;
                                    }
                                    foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti)
                                    {
                                        parete.b_max_pannello = 0;
                                    }

                                }

                                // Without the XLAM data file, and unless the structure tag is
                                // "generale", the user may reread the data from the prints. The
                                // print type name is looked up only when stampe_import_tipo is 0
                                // or more.
                                if (File.Exists(fileXML_DatiImportXLAM) == false && struttura_platformframe.tag != "generale")
                                {
                                    string xtipostampe = "";
                                    if (Progetto.stampe_import_tipo >= 0) xtipostampe = Progetto.stampe_import_tipi[Progetto.stampe_import_tipo];
                                    rist = "Attenzione! Mancano i dati di verifica delle pareti Xlam.\nVuoi procedere con la rilettura dalle stampe " + xtipostampe + "?";
                                    DialogResult dsr;
                                    dsr = MessageBox.Show(rist, "dati verifica Xlam", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                    if (dsr == DialogResult.Yes) rileggi_dati_xml_da_stampe_CDS(1);
                                }

                            }

                            // The archives are completed after all type-specific changes so that
                            // they see the final walls and floors.
                            struttura_platformframe.archivio_tirafondi_integra();
                            clFunctionsGen.struttura_integra_archivi(ref struttura_platformframe, ref(Progetto));

                            foreach (clSolaioLegno solaio in struttura_platformframe.SolaiLegno)
                            {
                                // A "ballatoi" floor numbered 3 is renumbered to the floor count.
                                // Example: with 5 floors its numero becomes 5.
                                if (solaio.nome=="ballatoi" && solaio.numero==3)
                                {
                                    solaio.numero = struttura_platformframe.SolaiLegno.Count;

                                }
                            }

                            // Only the floors returned by List_solai_usati(0) are verified, and
                            // they are drawn against VD1.
                            List<clSolaioLegno> ListaSolaiUsati = struttura_platformframe.List_solai_usati(0);

                            struttura_platformframe.solai_verifica(ref(ListaSolaiUsati), ref(VD1));

                            foreach (clParete_PlatformFrame parete in struttura_platformframe.archivio_pareti)
                            {
                                // Geometry is checked for archive walls and then for placed walls,
                                // with false passed as the last argument in both cases.
                                verifica_geometria_parete_PF(parete, ref VD1, false);
                            }

                            int xtt = struttura_platformframe.tipo;
                            foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti)
                            {
                                verifica_geometria_parete_PF(parete, ref VD1, false);
                            }

                            // When there are more than three floors and floors 2 and 3 share a
                            // numero, floor 3 gets the floor count. Example: 6 floors, both
                            // numbered 3, so floor 3 becomes 6.
                            if (struttura_platformframe.SolaiLegno.Count > 3 && struttura_platformframe.SolaiLegno[2].numero == struttura_platformframe.SolaiLegno[3].numero)
                                struttura_platformframe.SolaiLegno[3].numero = struttura_platformframe.SolaiLegno.Count;

                            if (xTipoProgetto != "nodi")
                            {
                                // Layer names are read only when the plan DXF exists and none are
                                // stored. VD2 is cleared before and after, because List_layers
                                // works through VD2.
                                if (File.Exists(Progetto.dxf_pianta_tipo ) && Progetto.dxf_import_layers.Count == 0)
                                {
                                    clear_VD2();
                                    Progetto.dxf_import_layers = clFunctionsGen.List_layers(Progetto.dxf_pianta_tipo, ref VD2);
                                    clear_VD2();
                                }


                                // The 3D view of all floors is set before the structure is drawn
                                // into VD2, and the colour-map list is then filled.
                                func_imposta_ViewPF("3Dall");
                                disegna_struttura_platform_frame(ref(struttura_platformframe), ref(VD2), false);
                                compila_cmbColormapVD2("");
                            }

                        }
                        catch (Exception e6)
                        {
                            // Platform-frame errors are shown in a dialog only in test mode. They
                            // are always added to the opening report.
                            mess.Add("Errore in fase di inizializzazione struttura platform-frame: " + e6.Message);
                            if (modeTest == true)
                            {
                                MessageBox.Show("Errore in fase di inizializzazione struttura platform-frame:\n" + e6.Message);
                            }

                        }




                    }


                    // Runs while doc still holds the parsed file. Progetto writes its XML into doc
                    // and Settings reads it back, and only after that is the document emptied.
                    Settings.xml_read(Progetto.xml_write(ref doc));

                    doc.RemoveAll();
                    doc = null;

                    VerificaAutomatica = Progetto.settings.VerAuto;

                    // Called again after loading so that the menu reflects the structure and the
                    // files written above.
                    imposta_menu_importa_Xlam();
                    // Dimension style is applied to VD1 after all joints, floors and walls have
                    // been drawn on it.
                    imposta_DimStyle(ref VD1);
                }
                catch (Exception ex)
                {
                    // Loading stops at the failing step, but the method still continues to the
                    // header, redraw and report steps below.
                    string mess2;
                    mess2 = "Errore in fase apertura del progetto:\n\n";
                    mess2 += "- chiudere l'applicazione senza salvare il file\n";
                    mess2 += "- inviare il file a assistenza@supporto.example o contattare direttamente il servizio di assistenza allo 00 0000 0000 \n\n";
                    mess2 = mess2 + "errore rilevato:\n" + ex.Message;
                    MessageBox.Show(mess2, "apri progetto", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                imposta_header("");
                toolStripButton10.Enabled = true;
                // The toolbar button is disabled only for type-2 platform-frame structures tagged
                // "CDS".
                if (Glob_mode == "struttura_PF" && struttura_platformframe != null && struttura_platformframe.tipo == 2 && struttura_platformframe.tag == "CDS")
                {
                    toolStripButton10.Enabled = false;
                }
                // Removes the temporary "aux" block created before parsing.
                blkLines.Erase();
                compila_TV(""); // compila Treeview
                compila_PG1("progetto", 0, 0);



                DateTime xfiledate = (fi.LastWriteTime).Date;
                // Builds the file's last-write day as the number yyyymmdd. Example: a file written
                // on 7 Nov 2012 gives 20121107, which is below the threshold, so
                // controlla_bug_121108 is run on the file.
                double xfiledateDbl = xfiledate.Year * 10000 + xfiledate.Month * 100 + xfiledate.Day + xfiledate.Hour / 24;
                if (xfiledateDbl < 20121108.01) controlla_bug_121108(filename);

                // Takes SwRel up to the first '-' and drops the dots. Example: "2.05.03-b" gives
                // 20503, which triggers the warning when stampe_import_tipo is 1. A result of 0
                // never triggers it.
                string xPR = Progetto.SwRel.Split(new char[] { '-' })[0].Replace(".", "");
                int xreldb = clFunctionsGen.func_converti_string_to_int(xPR);
                if (xreldb < 20610 && xreldb > 0 && Progetto.stampe_import_tipo == 1)
                {
                    warning_bug("Prosap_140609");
                }

                // In joints mode the first joint becomes the active one and is drawn. Other modes
                // leave the selection as loading left it.
                if (unioni.Count > 0 && Glob_mode == "nodi")
                {
                    UnioneGlob = unioni[0];
                    NumActiveUnione = UnioneGlob.numero;
                    disegna_unione(UnioneGlob);

                }


                RTB_report.Text = "REPORT APERTURA PROGETTO: ";
                // With no collected messages the report shows only "OK". Otherwise each message
                // goes on its own line.
                if (mess.Count == 0)
                {
                    RTB_report.Text += " OK";
                }
                else
                {
                    RTB_report.Text += " \n";
                    foreach (string xs in mess)
                    {
                        RTB_report.Text += " \n " + xs;
                    }
                }


                string xs1, xs2;
                xs1 = filename;
                // The FilePrjTemp path is never added to the recent-projects menu.
                if (xs1 != FilePrjTemp)
                {
                    xs2 = "";
                    int j = 0;
                    int xind = -1;
                    int xcount = progettiRecentiToolStripMenuItem.DropDownItems.Count;
                    try
                    {
                        j = 0;
                        // Finds the first visible item whose text is empty or already equals the
                        // opened path. xind stays -1 when there is none.
                        for (j = 0; j < xcount; j++)
                        {
                            if (progettiRecentiToolStripMenuItem.DropDownItems[j].Available == true)
                            {
                                xs2 = progettiRecentiToolStripMenuItem.DropDownItems[j].Text;
                                if (xs2 == "" || xs2 == xs1)
                                {
                                    xind = j;
                                    break;
                                }

                            }

                        }
                        // Example: path found at index 2, so items 1 and 0 move to 2 and 1 and the
                        // path goes to 0. Items below index 2 are unchanged.
                        if (xind >= 0)
                        {
                            j = xind;
                            // The entries above the found one shift down by one, and the opened
                            // path then goes in at the top.
                            while (j > 0)
                            {
                                progettiRecentiToolStripMenuItem.DropDownItems[j].Tag = progettiRecentiToolStripMenuItem.DropDownItems[j - 1].Tag;
                                progettiRecentiToolStripMenuItem.DropDownItems[j].Text = progettiRecentiToolStripMenuItem.DropDownItems[j - 1].Text;
                                j--;
                            }
                            xs2 = xs1;
                            // The Tag gets the "ProgettoRecente-" prefix in front of the path, and
                            // the Text holds the bare path.
                            progettiRecentiToolStripMenuItem.DropDownItems[0].Tag = "ProgettoRecente-" + xs2;
                            progettiRecentiToolStripMenuItem.DropDownItems[0].Text = xs2;
                        }
                        else
                        {
                            // When the path is not listed, every item shifts down by one. The last
                            // item's old entry is lost and the opened path goes to index 0.
                            // Example: with 5 items, item 4 takes item 3's values, and so on up to
                            // index 0.
                            j = xcount - 1;
                            while (j > 0)
                            {
                                progettiRecentiToolStripMenuItem.DropDownItems[j].Tag = progettiRecentiToolStripMenuItem.DropDownItems[j - 1].Tag;
                                progettiRecentiToolStripMenuItem.DropDownItems[j].Text = progettiRecentiToolStripMenuItem.DropDownItems[j - 1].Text;
                                j--;
                            }
                            xs2 = xs1;
                            progettiRecentiToolStripMenuItem.DropDownItems[0].Tag = "ProgettoRecente-" + xs2;
                            progettiRecentiToolStripMenuItem.DropDownItems[0].Text = xs2;
                        }
                    }
                    catch
                    {

                    }

                }

            }
            catch (Exception ex)
            {

                // Any exception not caught inside, including one thrown before decryption or
                // parsing, is shown here, and the method then returns the empty string.
                MessageBox.Show("Errore in fase apertura del progetto:\n\n" + ex.Message, "apri progetto", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // doc is released in every path that reaches the end.
            doc = null;
            return "";
        }


    }





}
