/*
 * Gates user commands by licence level and reads the XML configuration file found by combining
 * Application.StartupPath with fileConfig. check_login decides from Auth, the module flags and
 * Glob_mode whether a requested action may run, and sends free (Auth 0) and demo (Auth 3) requests
 * to sample reports. It then either dispatches the action to its print, save or drawing routine or
 * opens frmLogin. file_leggi_config loads the whole configuration into the recent-projects menu,
 * Settings, StampaSetting_Gen and Progetto.settings; file_config_leggi_setting_dxf rereads only
 * the DXF sections; file_leggi_config_update_recenti rebuilds the recent list with the open
 * project first. file_importa_dati_esistenti lets the user pick an external file, checks an XML
 * export's sw attribute against Progetto.stampe_import_tipo, and copies it into DirTmp, or
 * decrypts a stress file there and can push the imported loads into every joint.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Data.OleDb;
using System.Xml;
using System.IO;
using System.Diagnostics;
using NorvaVio;
using System.Resources;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// The flag chiedi_login decides the outcome. When it ends true and action is not "login",
        /// the action runs directly. When it stays false, or action is "login", only a login form
        /// is opened and the action is not carried out in this call. Example: Auth=0, Auth_U=1,
        /// Glob_mode="nodi" and action="salva progetto" set the flag and reach Salva_progetto. With
        /// Auth_U=0 the same call only shows frmLogin.
        /// </summary>
        private void check_login(string action)
        {
            // Each module test below can only set the flag to true, so their order does not
            // matter. The struttura_PF tests also need struttura_platformframe to be non-null, and
            // its tipo value 0, 1 or 2 decides whether Auth_PF, Auth_BH or Auth_XLam is the flag
            // that counts.
            bool chiedi_login = false;
            if (Auth_U == 1 && Glob_mode == "nodi")
                chiedi_login = true;
            if (Auth_U == 1 && Glob_mode == "nodi")
                chiedi_login = true;
            if (Auth_PF == 1 && Glob_mode == "struttura_PF" && struttura_platformframe != null && struttura_platformframe.tipo == 0)
                chiedi_login = true;
            if (Auth_BH == 1 && Glob_mode == "struttura_PF" && struttura_platformframe != null && struttura_platformframe.tipo == 1)
                chiedi_login = true;
            if (Auth_XLam == 1 && Glob_mode == "struttura_PF" && struttura_platformframe != null && struttura_platformframe.tipo == 2)
                chiedi_login = true;
            // Level 3 turns the flag on in every mode. A demo request therefore reaches either one
            // of the demo diversions below or the dispatch switch, and reaches the login form only
            // when action is "login".
            if (Auth == 3)
                if (!chiedi_login)
                    chiedi_login = true;  // versioni demo sempre


            // Printing in structure mode first goes through check_auth_struttura(true). A result
            // of 0 ends the call here, before any licence-level diversion or dispatch.
            if (action == "stampa" && Glob_mode == "struttura_PF")
            {
                int ddd = check_auth_struttura(true);
                if (ddd == 0)
                    return;
            }
            // Level 0 does not run the real report for "stampa" or "stampa_relazione_unica_nodi".
            // A sample RTF is chosen by action: Relazione_nodo_demo.rtf for "stampa" and
            // Relazione_demo_unioni.rtf otherwise. After a warning it is opened through the
            // shell's default handler for the file, and the call returns. If no sample file is
            // found, execution continues with the checks below.
            if (Auth == 0)
            {
                if (action == "stampa" || action == "stampa_relazione_unica_nodi")
                {
                    string msg, fileDoc;
                    msg = "Attenzione! Nelle versioni free non sono disponibili le stampe della relazione di calcolo delle unioni*.\n\n";
                    msg += "Verrà invece prodotta A SOLO SCOPO DIMOSTRATIVO una stampa di esempio NON RIFERITA ALLE UNIONI IMPOSTATE IN INPUT";
                    fileDoc = "Relazione_demo_unioni.rtf";
                    if (action == "stampa")
                        fileDoc = "Relazione_nodo_demo.rtf";
                    // The sample is looked up in the demo subfolder of Application.StartupPath.
                    string path = Path.Combine(System.Windows.Forms.Application.StartupPath, "demo");
                    path = Path.Combine(path, fileDoc);
                    if (!System.IO.File.Exists(path))
                        path = "https://www.brineren.com/sw/legno/download/files/" + fileDoc;
                    if (System.IO.File.Exists(path))
                    {
                        System.Windows.Forms.MessageBox.Show(msg, "Stampe tabulati versioni FREE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        try { System.Diagnostics.Process.Start(path); } catch (Exception) { } // no viewer on this machine
                        return;
                    }
                }
            }
            // Repeats the diversion for the combined joint report at levels 0 and 3. At level 0 it
            // is reached only when the block above found no sample. At level 3 this is the only
            // place where that action can be diverted; otherwise it falls through to the dispatch.
            if (Auth == 0 || Auth == 3)
            {
                if (action == "stampa_relazione_unica_nodi")
                {
                    string msg, fileDoc;
                    msg = "Attenzione! Nelle versioni free e demo light non sono disponibili le stampe della relazione di calcolo unica delle unioni.\n\n";
                    msg += "Verrà invece prodotta A SOLO SCOPO DIMOSTRATIVO una stampa di esempio NON RIFERITA ALLE UNIONI IMPOSTATE IN INPUT";
                    fileDoc = "Relazione_demo_unioni.rtf";
                    if (action == "stampa")
                        fileDoc = "Relazione_nodo_demo.rtf";
                    string path = Path.Combine(System.Windows.Forms.Application.StartupPath, "demo");
                    path = Path.Combine(path, fileDoc);
                    if (!System.IO.File.Exists(path))
                        path = "https://www.brineren.com/sw/legno/download/files/" + fileDoc;
                    if (System.IO.File.Exists(path))
                    {
                        System.Windows.Forms.MessageBox.Show(msg, "Stampe tabulati versioni FREE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        try { System.Diagnostics.Process.Start(path); } catch (Exception) { } // no viewer on this machine
                        return;
                    }
                }
            }
            // At level 3 "stampa" never reaches stampa_relazione. It goes to Check_Stampe_demo and
            // the call returns. The argument is "unioni", or the lower-cased Glob_mode2 in
            // struttura_PF mode; for example "Pareti" becomes "pareti".
            if (Auth == 3)
            {
                if (action == "stampa")
                {
                    string descr = "unioni";
                    if (Glob_mode == "struttura_PF")
                        descr = Glob_mode2.ToLower();
                    Check_Stampe_demo(descr);
                    return;
                }
            }
            // Only here is the requested action carried out. Each case maps one action string to
            // its routine, and an action string with no matching case does nothing.
            if (chiedi_login && action != "login")
            {
                switch (action)
                {
                    // stampa_relazione gets an empty string for the plain report and a variant
                    // name for the sierc, opengenio and giudiziomotivato outputs.
                    case "stampa_relazione_unica_nodi":
                        stampa_relazione_nodi_unica();
                        break;
                    case "stampa":
                        stampa_relazione("");
                        break;
                    case "stampa_sierc":
                        stampa_relazione("sierc");
                        break;
                    case "stampa_opengenio":
                        stampa_relazione("opengenio");
                        break;
                    case "stampa_giudiziomotivato":
                        stampa_relazione("giudiziomotivato");
                        break;
                    case "salva progetto":
                        Salva_progetto();
                        break;
                    case "salva progetto con nome":
                        salva_progetto_con_nome();
                        break;
                    case "salva con nome":
                        break;
                    case "stampa report":
                        break;
                    // VD1 and VD2 are passed by ref, so salva_DWG can replace the form's own
                    // reference.
                    case "dwg1":
                        salva_DWG("dwg", ref VD1);
                        break;
                    case "dwg2":
                        // Licence limits inside the dispatch: dwg2 and stampa_esecutivi_singoli
                        // are refused at level 3 only, while the DXF export of VD1 is refused at
                        // both level 3 and level 0. Each refusal shows a warning and returns
                        // without calling the routine.
                        if (Auth == 3)
                        {
                            MessageBox.Show("Stampa dxf non attiva nelle versioni free o demo",
                                "versione demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        salva_DWG("dwg", ref VD2);
                        break;
                    case "stampaDXFDWGVD1":
                        if (Auth == 3 || Auth == 0)
                        {
                            MessageBox.Show("Stampa dxf non attiva nelle versioni free o demo",
                                "versione demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        salva_DWG("dwgdxf", ref VD1);
                        break;
                    case "assembla_tavole":
                        assembla_tavole();
                        break;
                    case "stampa_esecutivi_singoli":
                        if (Auth == 3)
                        {
                            MessageBox.Show("Stampa dxf non attiva nelle versioni free o demo",
                                    "versione demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        stampa_esecutivi_singoli();
                        break;
                    case "importCDS":
                        break;
                }
            }
            else
            {
                // Without direct authorisation, a new login form is created, its CommunicateEvent
                // is wired to ComminicateFrm, and it is shown with Show. Show is non-modal, so
                // this method returns at once without waiting for the user.
                frmLogin fenop1 = new frmLogin();
                fenop1.CommunicateEvent += new frmLogin.Communicate(this.ComminicateFrm);
                fenop1.Show();
                // During startup ("inizializza") the main form is hidden behind the login form;
                // this method never makes it visible again.
                if (action == "inizializza")
                    this.Hide();
            }
        }

        /// <summary>
        /// Reads every section of the configuration file into the menu and the shared settings.
        /// Sections are independent: a missing section is skipped, or replaced by defaults in the
        /// case of the mode-specific DXF section. A bad attribute value is swallowed by its own
        /// try, so the remaining values still load. Structural failures, such as a missing config
        /// root or a file that cannot be loaded, reach the outer catch instead.
        /// </summary>
        private void file_leggi_config()
        {
            // When fileConfig is a relative name, it is resolved against Application.StartupPath
            // rather than the current working directory.
            string filetemp = System.IO.Path.Combine(Application.StartupPath, fileConfig);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // Clearing XmlResolver stops the loader from fetching external DTDs or entities
            // referenced by the file.
            doc.XmlResolver = null;
            // A missing file is first handed to file_salva_config(true) so that Load has something
            // to read. If no file exists afterwards, Load throws and the outer catch handles it.
            if (!System.IO.File.Exists(filetemp))
            {
                file_salva_config(true);
            }
            // error stays true unless the try runs to its end, so every exception is followed by
            // the message and then file_salva_config(true).
            bool error = true;
            try
            {
                doc.Load(filetemp);
                XmlNode root, progetti_recenti;
                XmlNodeList progetto_recente;
                string pathFiletmp;
                int ii = 0;
                doc.Load(filetemp);
                // Every section is looked up under the config element. If that element is absent,
                // root is null and the next SelectSingleNode call throws into the outer catch.
                root = doc.SelectSingleNode("config");
                progetti_recenti = root.SelectSingleNode("progetti_recenti");

                if (progetti_recenti != null)
                {
                    progetto_recente = progetti_recenti.SelectNodes("progetto_recente");
                    // All recent-project items are hidden first, so entries from an earlier read
                    // disappear when the file now lists fewer projects.
                    foreach (ToolStripItem AA in progettiRecentiToolStripMenuItem.DropDownItems)
                        AA.Visible = false;
                    pathFiletmp = "";
                    int nn;
                    // nmax caps how many entries are shown and defaults to 8 when the attribute is
                    // missing. It is then clipped to the number of progetto_recente nodes; for
                    // example, nmax="5" with 3 nodes gives 3.
                    if (progetti_recenti.Attributes.GetNamedItem("nmax") != null)
                        nn = clFunctionsGen.func_converti_string_to_int(progetti_recenti.Attributes.GetNamedItem("nmax").Value);
                    else
                        nn = 8;
                    nn = Math.Min(progetto_recente.Count, nn);
                    ii = 0;
                    foreach (System.Xml.XmlNode AA in progetto_recente)
                    {
                        // A node whose filename is blank or only whitespace is skipped without
                        // advancing ii, so it takes no menu slot. Example: filenames "a", " ", "b"
                        // with nn=3 put a in slot 0 and b in slot 1, and slot 2 stays hidden.
                        if (AA.Attributes.GetNamedItem("filename") != null)
                        {
                            pathFiletmp = AA.Attributes.GetNamedItem("filename").Value;
                            if (pathFiletmp.Trim() == "")
                                continue;
                        }
                        // Slots are filled in file order up to nn. The submenu must already hold
                        // at least nn items, because indexing past its count throws into the outer
                        // catch. Tag stores "ProgettoRecente-" followed by the full path, while
                        // Text shows the bare path.
                        if (ii < nn)
                        {
                            progettiRecentiToolStripMenuItem.DropDownItems[ii].Visible = true;
                            progettiRecentiToolStripMenuItem.DropDownItems[ii].Tag = "ProgettoRecente-" + pathFiletmp;
                            progettiRecentiToolStripMenuItem.DropDownItems[ii].Text = pathFiletmp;
                        }
                        ii++;
                    }
                }
                // progetti_recenti is reused as the cursor for each following section. The sit
                // attribute of swstr sets Progetto.stampe_import_tipo, the origin that
                // file_importa_dati_esistenti compares against. If the conversion throws, the
                // previous value is kept.
                progetti_recenti = root.SelectSingleNode("swstr");
                if (progetti_recenti != null)
                {
                    if (progetti_recenti.Attributes.GetNamedItem("sit") != null)
                    {
                        try
                        {
                            Progetto.stampe_import_tipo = clFunctionsGen.func_converti_string_to_int(progetti_recenti.Attributes.GetNamedItem("sit").Value);
                        }
                        catch
                        {
                        }
                    }
                }
                // Print settings go into StampaSetting_Gen. Each attribute is optional and read
                // inside its own try, so a conversion that throws leaves that setting unchanged.
                progetti_recenti = root.SelectSingleNode("stampa_settings");


                if (progetti_recenti != null)
                {
                    if (progetti_recenti.Attributes.GetNamedItem("StampaSetting_Gen_images_scala") != null)
                    {
                        try
                        {
                            StampaSetting_Gen.images_scala = clFunctionsGen.func_converti_string_to_db(progetti_recenti.Attributes.GetNamedItem("StampaSetting_Gen_images_scala").Value);
                        }
                        catch
                        {
                        }
                        // Applied only when the attribute exists: the scale must be positive, so 0
                        // or a negative value becomes 1. This covers a value read from the file as
                        // well as one left over after a failed conversion.
                        if (StampaSetting_Gen.images_scala <= 0)
                            StampaSetting_Gen.images_scala = 1;
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("StampaSetting_Gen_resize_images") != null)
                    {
                        // semaforo starts at -1 so that only the exact values 0 and 1 change the
                        // flag. Any other number, or a conversion that throws, leaves
                        // resize_images as it was; for example, "2" keeps the current value.
                        int semaforo = -1;
                        try
                        {
                            semaforo = clFunctionsGen.func_converti_string_to_int(progetti_recenti.Attributes.GetNamedItem("StampaSetting_Gen_resize_images").Value);
                        }
                        catch
                        {
                        }
                        if (semaforo == 0)
                            StampaSetting_Gen.resize_images = false;
                        if (semaforo == 1)
                            StampaSetting_Gen.resize_images = true;
                    }
                    // The same 0/1 rule is used for the black-and-white 2D image flag.
                    if (progetti_recenti.Attributes.GetNamedItem("StampaSetting_Gen_stampa_img_2D_bw") != null)
                    {
                        int semaforo = -1;
                        try
                        {
                            semaforo = clFunctionsGen.func_converti_string_to_int(progetti_recenti.Attributes.GetNamedItem("StampaSetting_Gen_stampa_img_2D_bw").Value);
                        }
                        catch
                        {
                        }
                        if (semaforo == 0)
                            StampaSetting_Gen.stampa_img_2D_bw = false;
                        if (semaforo == 1)
                            StampaSetting_Gen.stampa_img_2D_bw = true;
                    }
                    // resize_ifbigger is stored exactly as converted, with no range check of the
                    // kind applied to the scale above.
                    if (progetti_recenti.Attributes.GetNamedItem("StampaSetting_Gen_resize_ifbigger") != null)
                    {
                        try
                        {
                            StampaSetting_Gen.resize_ifbigger = clFunctionsGen.func_converti_string_to_int(progetti_recenti.Attributes.GetNamedItem("StampaSetting_Gen_resize_ifbigger").Value);
                        }
                        catch
                        {
                        }
                    }
                    // The user footer text is copied verbatim from the attribute.
                    if (progetti_recenti.Attributes.GetNamedItem("StampaSetting_Gen_fu") != null)
                    {
                        try
                        {
                            StampaSetting_Gen.footer_utente = progetti_recenti.Attributes.GetNamedItem("StampaSetting_Gen_fu").Value;
                        }
                        catch
                        {
                        }
                    }
                }
                // Mode-independent DXF settings: the text-layer colour is mirrored into both
                // Settings and Progetto.settings, while dxf_auto_correct is kept in Settings only.
                progetti_recenti = root.SelectSingleNode("dxf_settings");
                if (progetti_recenti != null)
                {
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_Layer_Testi_color") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_Layer_Testi_color").Value;
                            Settings.dxf_Layer_Testi_color = clFunctionsGen.func_converti_string_to_int(pathFiletmp);
                            Progetto.settings.dxf_Layer_Testi_color = Settings.dxf_Layer_Testi_color;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_auto_correct") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_auto_correct").Value;
                            Settings.dxf_auto_correct = clFunctionsGen.func_converti_string_to_int(pathFiletmp);
                        }
                        catch
                        {
                        }
                    }
                }
                // Text heights and symbols are stored per working mode, in a node named after
                // Glob_mode; for example "dxf_settings_nodi" when Glob_mode is "nodi". Each value
                // found is written to Settings and then copied into Progetto.settings, so both
                // hold the same number.
                progetti_recenti = root.SelectSingleNode("dxf_settings_" + Glob_mode);
                if (progetti_recenti != null)
                {
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H1_main") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H1_main").Value;
                            Settings.dxf_text_H1_main = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H1_main = Settings.dxf_text_H1_main;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H2_main") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H2_main").Value;
                            Settings.dxf_text_H2_main = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H2_main = Settings.dxf_text_H2_main;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H3_main") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H3_main").Value;
                            Settings.dxf_text_H3_main = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H3_main = Settings.dxf_text_H3_main;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H4_main") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H4_main").Value;
                            Settings.dxf_text_H4_main = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H4_main = Settings.dxf_text_H4_main;
                        }
                        catch
                        {
                        }
                    }


                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H1_sec") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H1_sec").Value;
                            Settings.dxf_text_H1_sec = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H1_sec = Settings.dxf_text_H1_sec;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H2_sec") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H2_sec").Value;
                            Settings.dxf_text_H2_sec = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H2_sec = Settings.dxf_text_H2_sec;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H3_sec") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H3_sec").Value;
                            Settings.dxf_text_H3_sec = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H3_sec = Settings.dxf_text_H3_sec;
                        }
                        catch
                        {
                        }
                    }

                    // The degree and diameter symbols are strings and are taken as they are, with
                    // no conversion.
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_symbol_deg") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_symbol_deg").Value;
                            Settings.dxf_symbol_deg = pathFiletmp;
                            Progetto.settings.dxf_symbol_deg = Settings.dxf_symbol_deg;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_symbol_fi") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_symbol_fi").Value;
                            Settings.dxf_symbol_fi = pathFiletmp;
                            Progetto.settings.dxf_symbol_fi = Settings.dxf_symbol_fi;
                        }
                        catch
                        {
                        }
                    }

                }
                else
                {

                    // With no section for the current mode, Progetto.settings receives the
                    // defaults for that mode from imposta_dxf_style_default. Settings is not
                    // touched on this path and keeps its earlier values.
                    Progetto.settings.imposta_dxf_style_default(Glob_mode);
                }

                // tv_pareti_max_num from genset is mirrored into both Settings and
                // Progetto.settings.
                progetti_recenti = root.SelectSingleNode("genset");


                if (progetti_recenti != null)
                {
                    if (progetti_recenti.Attributes.GetNamedItem("tv_pareti_max_num") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("tv_pareti_max_num").Value;
                            Settings.tv_pareti_max_num = clFunctionsGen.func_converti_string_to_int(pathFiletmp);
                            Progetto.settings.tv_pareti_max_num = Settings.tv_pareti_max_num;
                        }
                        catch
                        {
                        }
                    }
                }


                // A missing dt node is treated as a damaged file. An empty dt element is appended
                // to the in-memory document, the user is warned, and file_salva_config(false) is
                // called. This method does not save the document itself.
                progetti_recenti = root.SelectSingleNode("dt");
                if (progetti_recenti == null)
                {
                    progetti_recenti = doc.CreateElement("dt");
                    root.AppendChild(progetti_recenti);
                    System.Windows.Forms.MessageBox.Show("Attenzione! alcuni file risultano danneggiati.\n Err: A1253.\n Contattare il servizio di assistenza meltania (00 00000 0000)");
                    file_salva_config(false);
                }

                // Reached only when nothing above threw, so a successful read skips the rewrite
                // below.
                error = false;

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore in fase di lettura del file di configurazione!\nIl file verrà ricerato ex-novo (l'elenco dei progetti recenti nel menu 'File' non sarà disponibile).\n\n Per maggiori informazioni contattare l'assistenza tecnica allo 00 00000 0000.\n\nErrore:\n" + ex.Message);
            }
            // After any failure, file_salva_config(true) runs once the error message has been
            // dismissed, because MessageBox.Show blocks until then.
            if (error)
            {
                file_salva_config(true);
            }
        }
        /// <summary>
        /// Rereads only the two DXF sections, with the same rules as file_leggi_config. From the
        /// general section it takes the colour and auto-correct values. From the section for the
        /// current mode it takes the heights and symbols, or the mode defaults when that section is
        /// absent. Because that section is chosen by Glob_mode, calling this again after Glob_mode
        /// changes loads the other mode's styles. The recent list and print settings are left
        /// alone.
        /// </summary>
        private void file_config_leggi_setting_dxf()
        {
            string filetemp = System.IO.Path.Combine(Application.StartupPath, fileConfig);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            if (!System.IO.File.Exists(filetemp))
            {
                file_salva_config(true);
            }
            // There is no error flag here: after a failure the message is shown, but
            // file_salva_config is not called again.
            try
            {
                XmlNode root, progetti_recenti;
                doc.Load(filetemp);
                doc.Load(filetemp);
                root = doc.SelectSingleNode("config");
                progetti_recenti = root.SelectSingleNode("dxf_settings");
                string pathFiletmp;
                if (progetti_recenti != null)
                {
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_Layer_Testi_color") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_Layer_Testi_color").Value;
                            Settings.dxf_Layer_Testi_color = clFunctionsGen.func_converti_string_to_int(pathFiletmp);
                            Progetto.settings.dxf_Layer_Testi_color = Settings.dxf_Layer_Testi_color;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_auto_correct") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_auto_correct").Value;
                            Settings.dxf_auto_correct = clFunctionsGen.func_converti_string_to_int(pathFiletmp);
                        }
                        catch
                        {
                        }
                    }
                }
                // Same per-mode lookup as in file_leggi_config; for example
                // "dxf_settings_struttura_PF" in structure mode.
                progetti_recenti = root.SelectSingleNode("dxf_settings_" + Glob_mode);
                if (progetti_recenti != null)
                {
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H1_main") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H1_main").Value;
                            Settings.dxf_text_H1_main = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H1_main = Settings.dxf_text_H1_main;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H2_main") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H2_main").Value;
                            Settings.dxf_text_H2_main = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H2_main = Settings.dxf_text_H2_main;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H3_main") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H3_main").Value;
                            Settings.dxf_text_H3_main = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H3_main = Settings.dxf_text_H3_main;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H4_main") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H4_main").Value;
                            Settings.dxf_text_H4_main = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H4_main = Settings.dxf_text_H4_main;
                        }
                        catch
                        {
                        }
                    }


                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H1_sec") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H1_sec").Value;
                            Settings.dxf_text_H1_sec = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H1_sec = Settings.dxf_text_H1_sec;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H2_sec") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H2_sec").Value;
                            Settings.dxf_text_H2_sec = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H2_sec = Settings.dxf_text_H2_sec;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_text_H3_sec") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_text_H3_sec").Value;
                            Settings.dxf_text_H3_sec = clFunctionsGen.func_converti_string_to_db(pathFiletmp);
                            Progetto.settings.dxf_text_H3_sec = Settings.dxf_text_H3_sec;
                        }
                        catch
                        {
                        }
                    }

                    if (progetti_recenti.Attributes.GetNamedItem("dxf_symbol_deg") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_symbol_deg").Value;
                            Settings.dxf_symbol_deg = pathFiletmp;
                            Progetto.settings.dxf_symbol_deg = Settings.dxf_symbol_deg;
                        }
                        catch
                        {
                        }
                    }
                    if (progetti_recenti.Attributes.GetNamedItem("dxf_symbol_fi") != null)
                    {
                        try
                        {
                            pathFiletmp = progetti_recenti.Attributes.GetNamedItem("dxf_symbol_fi").Value;
                            Settings.dxf_symbol_fi = pathFiletmp;
                            Progetto.settings.dxf_symbol_fi = Settings.dxf_symbol_fi;
                        }
                        catch
                        {
                        }
                    }

                }
                else
                {

                    Progetto.settings.imposta_dxf_style_default(Glob_mode);
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore in fase di lettura del file di configurazione!\nIl file verrà ricerato ex-novo (l'elenco dei progetti recenti nel menu 'File' non sarà disponibile).\n\n Per maggiori informazioni contattare l'assistenza tecnica allo 00 00000 0000.\n\nErrore:\n" + ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the recent-projects menu so that the open project, when it has a real file
        /// name, takes slot 0 and the stored entries follow without repeating it. Loading, the
        /// error message and the rewrite after a failure work as in file_leggi_config, but no other
        /// section is read.
        /// </summary>
        private void file_leggi_config_update_recenti()
        {
            string filetemp = System.IO.Path.Combine(Application.StartupPath, fileConfig);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            if (!System.IO.File.Exists(filetemp))
            {
                file_salva_config(true);
            }
            bool error = true;
            try
            {
                doc.Load(filetemp);
                XmlNode root, progetti_recenti;
                XmlNodeList progetto_recente;
                string pathFiletmp;
                int ii = 0;
                doc.Load(filetemp);
                root = doc.SelectSingleNode("config");
                progetti_recenti = root.SelectSingleNode("progetti_recenti");

                if (progetti_recenti != null)
                {
                    progetto_recente = progetti_recenti.SelectNodes("progetto_recente");
                    foreach (ToolStripItem AA in progettiRecentiToolStripMenuItem.DropDownItems)
                        AA.Visible = false;
                    pathFiletmp = "";
                    int nn;
                    if (progetti_recenti.Attributes.GetNamedItem("nmax") != null)
                        nn = clFunctionsGen.func_converti_string_to_int(progetti_recenti.Attributes.GetNamedItem("nmax").Value);
                    else
                        nn = 8;
                    nn = Math.Min(progetto_recente.Count + 1, nn); // the open project takes the first slot
                    ii = 0;
                    // The open project is listed first only when its name is non-empty and
                    // different from FilePrjTemp. In that case ii starts at 1 for the stored
                    // entries.
                    if (Progetto.filename != FilePrjTemp && Progetto.filename != "")
                    {
                        pathFiletmp = Progetto.filename;
                        progettiRecentiToolStripMenuItem.DropDownItems[ii].Visible = true;
                        progettiRecentiToolStripMenuItem.DropDownItems[ii].Tag = "ProgettoRecente-" + pathFiletmp;
                        progettiRecentiToolStripMenuItem.DropDownItems[ii].Text = pathFiletmp;
                        ii++;
                    }
                    // Nodes without a filename attribute are ignored here and take no slot, and an
                    // entry equal to the open project is skipped so it is not listed twice.
                    // Example: nmax 8, stored A, B, C and open project B give nn=4; the slots
                    // become B, A, C and ii ends at 3.
                    foreach (System.Xml.XmlNode AA in progetto_recente)
                    {
                        if (AA.Attributes.GetNamedItem("filename") != null)
                        {
                            pathFiletmp = AA.Attributes.GetNamedItem("filename").Value;
                            if (pathFiletmp != "" && pathFiletmp == Progetto.filename && Progetto.filename != FilePrjTemp)
                                continue;
                            else
                            {
                                // ii counts every listed entry, the open project included, so nn
                                // caps the total number of visible slots. The submenu must hold at
                                // least nn items.
                                if (ii < nn)
                                {
                                    if (AA.Attributes.GetNamedItem("filename") != null)
                                        pathFiletmp = AA.Attributes.GetNamedItem("filename").Value;
                                    progettiRecentiToolStripMenuItem.DropDownItems[ii].Visible = true;
                                    progettiRecentiToolStripMenuItem.DropDownItems[ii].Tag = "ProgettoRecente-" + pathFiletmp;
                                    progettiRecentiToolStripMenuItem.DropDownItems[ii].Text = pathFiletmp;
                                }
                                ii++;
                            }
                        }
                    }
                }

                // Set only when the whole read succeeded; the menu keeps the state built above.
                error = false;

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore in fase di lettura del file di configurazione!\nIl file verrà ricerato ex-novo (l'elenco dei progetti recenti nel menu 'File' non sarà disponibile).\n\n Per maggiori informazioni contattare l'assistenza tecnica allo 00 00000 0000.\n\nErrore:\n" + ex.Message);
            }
            if (error)
            {
                file_salva_config(true);
            }
        }
        /// <summary>
        /// Lets the user pick an external data file and places it in DirTmp under a fixed name.
        /// Mode "" takes a validated XML export as ImportSwGen.xml. Mode "sollecitazioni" decrypts
        /// the chosen file into ImportSwGen_sollecitazioni.dat. Any other mode skips the XML checks
        /// and copies the chosen file unchanged.
        /// </summary>
        private void file_importa_dati_esistenti(string mode, string startDir)
        {
            string msg;
            string filtmp;
            string filename = "ImportSwGen.xml";
            OpenFileDialog savefiledialog = new OpenFileDialog();
            openFileDialog1.FileName = "";
            savefiledialog.Filter = "xml|*.xml";
            string filetemp = savefiledialog.FileName;
            // startDir is used only when it is non-empty and names an existing directory.
            if (startDir != "" && System.IO.Directory.Exists(startDir))
                savefiledialog.InitialDirectory = startDir;
            // Mode "sollecitazioni" switches the filter to .kdat and .dat files and changes the
            // target name in DirTmp.
            if (mode == "sollecitazioni")
            {
                savefiledialog.Filter = "kdat|*.kdat|dat|*.dat";
                filename = "ImportSwGen_sollecitazioni.dat";
            }
            // The dialog result is not tested. Cancelling leaves FileName empty, which ends the
            // call on the next line.
            savefiledialog.ShowDialog();
            if (savefiledialog.FileName == "")
                return;
            filtmp = savefiledialog.FileName;
            if (!File.Exists(filtmp))
            {
                msg = "File " + filtmp + " non trovato!";
                System.Windows.Forms.MessageBox.Show(msg, "import dati progetto esterno", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A project export (mode "") is validated before copying. The file must parse as XML,
            // and the node it reads last must carry an sw attribute naming a known origin.
            if (mode == "")
            {
                // Only XmlException is caught around the load here, so other load failures
                // propagate to the caller.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    doc.Load(filtmp);
                }
                catch (XmlException ex)
                {
                    msg = "Impossibile leggere il file " + filtmp + " : \n" + ex.Message;
                    MessageBox.Show(msg, "copia file dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // LastChild is taken as the element that carries sw. This holds when the document
                // element is the last top-level node of the file.
                XmlNode root = doc.LastChild;
                if (root == null)
                {
                    msg = "impossibile leggere il tipo di progetto origine dei dati";
                    MessageBox.Show(msg, "copia file dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (root.Attributes.GetNamedItem("sw") == null)
                {
                    msg = "impossibile leggere il tipo di progetto origine dei dati";
                    MessageBox.Show(msg, "copia file dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                string swTemp = root.Attributes.GetNamedItem("sw").Value;
                // get_num_stampe_import_tipo_from_descr maps the sw text to an origin index. A
                // negative result means the text is not recognised, and the import stops.
                int iswTemp = Progetto.get_num_stampe_import_tipo_from_descr(swTemp);
                if (iswTemp < 0)
                {
                    msg = "impossibile leggere il tipo di progetto origine dei dati";
                    MessageBox.Show(msg, "copia file dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // A project with no origin yet (negative) simply adopts the file's origin. A
                // different origin that is already set needs an explicit Yes; No or Cancel abort
                // before anything is copied. Example: project origin 1 and file origin 2 lead to
                // the question, while origin -1 becomes 2 without asking.
                if (Progetto.stampe_import_tipo < 0)
                    Progetto.stampe_import_tipo = iswTemp;
                if (Progetto.stampe_import_tipo != iswTemp)
                {
                    msg = "Il file da cui si vogliono importare i dati derva da un progetto sviluppato con " + swTemp.ToUpper() + " ";
                    msg += "diverso da quello impostato nei dati progetto (" + Progetto.stampe_import_tipi[Progetto.stampe_import_tipo] + ".\n\n";
                    msg += "Confermi la modifica dell'origine dati?";
                    DialogResult dlg = System.Windows.Forms.MessageBox.Show(msg, "copia file dati", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dlg != DialogResult.Yes)
                        return;
                }
                // From here on the project origin matches the file, whether it was unset, already
                // equal or just confirmed.
                Progetto.stampe_import_tipo = iswTemp;
            }
            // The destination is a fixed name inside DirTmp. For "sollecitazioni", any previous
            // file there is deleted before decrypting.
            string filenewtemp = Path.Combine(DirTmp, filename);
            bool ok = false;
            try
            {
                if (mode == "sollecitazioni")
                {
                    // A source that is the destination file itself is not processed, because
                    // deleting the destination first would remove the source too.
                    if ( filenewtemp == filtmp )
                    {
                        // no procedo perchè errore duplicazione
                        
                    }
                    else
                    {
                        if (System.IO.File.Exists(filenewtemp))
                            File.Delete(filenewtemp);
                        // The stress file is decrypted into the destination rather than copied. ok
                        // reflects only whether the destination file exists afterwards.
                        clCripta cipt = new clCripta();
                        cipt.DecryptFile(filtmp, filenewtemp, "");
                        if (File.Exists(filenewtemp))
                            ok = true;
                        // Offers to push the imported loads into all joints now. Answering No
                        // keeps the decrypted file in DirTmp without touching any joint.
                        if (File.Exists(filenewtemp))
                        {
                            msg = "Vuoi aggionare automaticamente tutte le aste delle unioni presenti con le sollecitazioni importate?";
                            msg += "\n\nSarà sempre possibile farlo successivamente per ogni singola unione riassegnando il numero di asta o cambiando l'estremo di riferimento.";
                            DialogResult dlg = System.Windows.Forms.MessageBox.Show(msg, "import sollecitazioni", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (dlg == DialogResult.Yes)
                            {
                                this.Cursor = Cursors.WaitCursor;
                                try
                                {
                                    // The current joint's number is remembered so that it is
                                    // skipped in the loop and verified last, after a fresh lookup;
                                    // -1 means there is no current joint.
                                    int asse_unione = -1;
                                    if (UnioneGlob != null)
                                        asse_unione = UnioneGlob.numero;
                                    // Every joint in unioni is processed, and all of its clTrave
                                    // entries are updated before the joint itself is checked with
                                    // verifica_geometria_unione against VD1.
                                    foreach (clUnione UU in unioni)
                                    {
                                        foreach (clTrave TT in UU.travi)
                                        {
                                            // Only clTrave entries with a non-blank CDS_asta3D_num
                                            // are processed. For each one, cerca_carichi_asta_dat
                                            // runs before CDS_copia_carichi_da_carichiCDS.
                                            if (TT.CDS_asta3D_num.Trim() == "")
                                                continue;
                                            cerca_carichi_asta_dat(TT);
                                            TT.CDS_copia_carichi_da_carichiCDS();
                                        }
                                        if (UU.numero != asse_unione)
                                            verifica_geometria_unione(UU, ref VD1);
                                    }
                                    // UnioneGlob is reassigned through func_Find_unione over
                                    // unioni before the final check, so it refers to the element
                                    // now held in the list.
                                    if (asse_unione > 0)
                                    {
                                        UnioneGlob = func_Find_unione(asse_unione, ref unioni);
                                        verifica_geometria_unione(UnioneGlob, ref VD1);
                                    }
                                }
                                catch (System.Exception)
                                {
                                }
                                // The wait cursor is always restored, because any exception in the
                                // update loop is swallowed by the catch just above.
                                this.Cursor = Cursors.Default;
                            }
                        }
                    }
                    
                }
                else
                {
                    // Other modes copy the file unchanged through clFunctionsGen.file_copy, whose
                    // return value sets ok.
                    ok = clFunctionsGen.file_copy(filtmp, filenewtemp);
                }
                
            }
            catch (System.Exception ex)
            {
                // Failures while deleting, decrypting or copying are reported and leave ok false.
                // Exceptions from the load-update loop never reach here, because they are caught
                // inside it.
                MessageBox.Show("Impossibile copiare il file " + filtmp + " : \n" + ex.Message, "copia file dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ok = false;
            }
            if (ok)
                return;
        }
    }
}
