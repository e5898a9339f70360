/*
 * Saves the open structural project to one XML file with root "Progetto", and keeps the
 * application's config.xml, working folders, material and block archives, and on-screen message
 * reports in step with it. Salva_progetto and salva_progetto_con_nome both go through
 * Salva_con_nome, which builds the whole document in memory, pulls imported and check data back
 * from the work files through file_xml_root, saves, and then, for a non-autosave target only,
 * adopts the file and refreshes the recent list and config through file_salva_config.
 * file_salva_config rewrites just the sections it owns via config_nodo. The report helpers all end
 * in show_report_html, which renders one message list both as HTML for a browser control and as
 * plain text for a RichTextBox.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using AxVDProLib5;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region progetto: salvataggio nel formato letto da apri_progetto_2

        /// <summary>
        /// Saves the open project in its own file; a project without a file (or still on the
        /// autosave file) asks for a name.
        /// </summary>
        private void Salva_progetto()
        {
            // Progetto.filename decides whether a dialog is needed: a null name, or the autosave
            // path FilePrjTemp, becomes "", so a project only ever held in the autosave file is
            // given a real name on its first save.
            string filename = Progetto.filename;
            if (filename == null || filename == FilePrjTemp) filename = "";
            Salva_con_nome(filename);
        }

        private void salva_progetto_con_nome()
        {
            // Passing "" always opens the name dialog, even when the project already has a file.
            Salva_con_nome("");
        }

        /// <summary>
        /// Writes the project file read back by apri_progetto_2. An empty name asks for one. The
        /// autosave file (FilePrjTemp) does not become the project's file.
        /// </summary>
        private void Salva_con_nome(string filename)
        {
            if (filename == "")
            {
                string dir = Progetto.DirWork;
                // The dialog starts in the project's work folder while that folder still exists,
                // otherwise in DirPrj.
                if (dir == null || !Directory.Exists(dir)) dir = DirPrj;
                filename = file_salva_con_nome(KipExtension, dir, "");
                // An empty answer from the dialog aborts before anything is built or written.
                if (filename == "") return;
                // The extension test ignores letter case, so a name already ending in the
                // extension is kept; any other name gets it appended, e.g. "a.txt" becomes
                // "a.txt." followed by KipExtension.
                if (!filename.ToLower().EndsWith("." + KipExtension)) filename += "." + KipExtension;
            }
            // Computed once, before the try: it decides later whether errors are shown and whether
            // the project adopts the file.
            bool autosave = (filename == FilePrjTemp);
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null));
                XmlElement root = doc.CreateElement("Progetto");
                doc.AppendChild(root);
                string tipo = "nodi";
                // Only "struttura_PF" and "saldatura" are stored as they are; every other
                // Glob_mode, including "", is stored as "nodi".
                if (Glob_mode == "struttura_PF" || Glob_mode == "saldatura") tipo = Glob_mode;
                root.SetAttribute("tipo", tipo);
                root.SetAttribute("rel", SwRel);
                string fp = "";
                // Any exception from the fingerprint call is swallowed and leaves fp empty, so the
                // save never fails on it.
                try { fp = clFunctionsGen.fingerprint(); } catch { }
                root.SetAttribute("fp", fp);

                XmlElement x = doc.CreateElement("daut");
                x.SetAttribute("aui", Auth_user_id.ToString());
                root.AppendChild(x);
                x = doc.CreateElement("InfoGen");
                x.SetAttribute("release", SwRel);
                x.SetAttribute("Au", Auth.ToString());
                x.SetAttribute("Aui", Auth_user_id.ToString());
                x.SetAttribute("Aln", Auth_lic_num);
                root.AppendChild(x);
                x = doc.CreateElement("dir");
                x.SetAttribute("DirSaveRelazioni", DirSaveRelazioni);
                x.SetAttribute("DirPrjCDS", DirPrjCDS);
                x.SetAttribute("DirPrj", DirPrj);
                root.AppendChild(x);

                // Set before xml_write, so the project element carries the release currently
                // running.
                Progetto.SwRel = SwRel;
                root.AppendChild(Progetto.xml_write(ref doc));

                x = doc.CreateElement("Parametri_stampa");
                x.SetAttribute("stampa_file_unico", StampaSetting_Gen.stampa_file_unico.ToString());
                x.SetAttribute("stampa_num_max_unioni", StampaSetting_Gen.stampa_num_max_unioni.ToString());
                x.SetAttribute("stampa_img_2D_bw", StampaSetting_Gen.stampa_img_2D_bw ? "1" : "0");
                x.SetAttribute("stampa_num_max_sollecitazioni", StampaSetting_Gen.stampa_num_max_sollecitazioni.ToString());
                x.SetAttribute("stampa_num_max_verifiche", StampaSetting_Gen.stampa_num_max_verifiche.ToString());
                x.SetAttribute("stampaPF_voci", StampaSetting_Gen.stampaPF_voci);
                x.SetAttribute("stampaU_voci", StampaSetting_Gen.stampaU_voci);
                root.AppendChild(x);

                // The Unioni element is always written, even with no joints, while Capriate and
                // ASTE_LEGNO below appear only when their lists are non-empty.
                x = doc.CreateElement("Unioni");
                root.AppendChild(x);
                foreach (clUnione u in unioni)
                {
                    XmlDocument d = doc;
                    x.AppendChild(u.xml_write(ref d));
                }
                if (capriate.Count > 0)
                {
                    x = doc.CreateElement("Capriate");
                    root.AppendChild(x);
                    foreach (clCapriata c in capriate) x.AppendChild(c.xml_write(ref doc));
                }
                if (aste_legno.Count > 0)
                {
                    x = doc.CreateElement("ASTE_LEGNO");
                    root.AppendChild(x);
                    foreach (clTrave t in aste_legno) x.AppendChild(t.xml_write(ref doc));
                }

                // the imported data and the check data live in the work files: they go back into
                // the project under the nodes that apri_progetto_2 copies out again
                string fileImport = (Progetto.stampe_import_tipo > 0) ? xmlFileDatiSwGen : xmlFileDatiCDS;
                // Same choice as in file_salva_dati_importati: stampe_import_tipo > 0 picks the
                // SwGen file, 0 or a negative value the CDS file. A missing or unreadable file
                // gives null and that section is simply left out.
                XmlElement xd = file_xml_root(fileImport);
                if (xd != null)
                {
                    x = doc.CreateElement("CDSPrj");
                    // CDSPrj takes over the work file's root attributes and content but not its
                    // root name; the two verification sections below copy only the inner XML.
                    foreach (XmlAttribute a in xd.Attributes) x.SetAttribute(a.Name, a.Value);
                    x.InnerXml = xd.InnerXml;
                    root.AppendChild(x);
                }
                xd = file_xml_root(fileXML_DatiVerificaAsteLegno);
                if (xd != null)
                {
                    x = doc.CreateElement("DATI_VERIFICA_ASTE_LEGNO");
                    x.InnerXml = xd.InnerXml;
                    root.AppendChild(x);
                }
                xd = file_xml_root(fileXML_DatiImportXLAM);
                if (xd != null)
                {
                    x = doc.CreateElement("DATI_VERIFICA_XLAM");
                    x.InnerXml = xd.InnerXml;
                    root.AppendChild(x);
                }

                // Platform-frame data is written only in struttura_PF mode with a structure
                // present; the log section archive goes in just before it, and only when the
                // structure's tipo is 1 and the archive holds sections.
                if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
                {
                    if (struttura_platformframe.tipo == 1 && ArchivioSezioniLog.Count > 0)
                    {
                        x = doc.CreateElement("Archivio_sezioni_log");
                        root.AppendChild(x);
                        foreach (clSezione s in ArchivioSezioniLog) x.AppendChild(s.xml_write(ref doc));
                    }
                    root.AppendChild(struttura_platformframe.xml_write(ref doc));
                }

                // An existing file is overwritten; an exception from building any section or from
                // saving ends in the catch below, and then nothing is written.
                doc.Save(filename);
            }
            catch (Exception ex)
            {
                // A failure on the autosave file is silent unless modeTest is on; a failure on any
                // other file is always reported.
                if (!autosave || modeTest)
                    MessageBox.Show("Impossibile salvare il progetto nel file:\n" + filename + "\n\n" + ex.Message, "salva progetto", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After a failure Progetto.filename, the work folders and the config stay as they
                // were.
                return;
            }
            // An autosave stops here: the project is not tied to the temp file and the recent list
            // and config are not touched.
            if (autosave) return;

            Progetto.filename = filename;
            FileInfo fi = new FileInfo(filename);
            // DirWork is filled from the saved file's folder only when it is empty or no longer
            // exists; a valid work folder is kept.
            if (Progetto.DirWork == null || Progetto.DirWork == "" || !Directory.Exists(Progetto.DirWork)) Progetto.DirWork = fi.DirectoryName;
            if (!Directory.Exists(DirSaveRelazioni)) DirSaveRelazioni = fi.DirectoryName;
            file_leggi_config_update_recenti(); // the saved project first in the recent list, then kept in the config
            // Written after the recent list is updated, so config.xml holds the list with this
            // project included.
            file_salva_config(false);
            imposta_header("");
        }

        /// <summary>The root element of an XML work file, or null when the file is missing or unreadable.</summary>
        private static XmlElement file_xml_root(string filename)
        {
            // A null or empty name, or a file that does not exist, returns null without trying to
            // read.
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename)) return null;
            try
            {
                XmlDocument d = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                d.XmlResolver = null;
                d.Load(filename);
                // The element stays attached to its own XmlDocument; callers here only read its
                // attributes, InnerXml or child nodes.
                return d.DocumentElement;
            }
            catch { return null; }
        }

        /// <summary>
        /// Saves the imported external data (mode "") or the imported member forces (mode
        /// "sollecitazioni", "sollecitazioni_YES") held in the work folder to a file chosen by
        /// the user; file_importa_dati_esistenti reads them back.
        /// </summary>
        private void file_salva_dati_importati(string mode, string startDir, bool bmsg)
        {
            // mode "" keeps the xml data file chosen by stampe_import_tipo; any mode starting with
            // "sollecitazioni" switches to the forces file and the "dat" extension.
            string fileOrig = (Progetto.stampe_import_tipo > 0) ? xmlFileDatiSwGen : xmlFileDatiCDS;
            string tipo = "xml";
            if (mode.StartsWith("sollecitazioni"))
            {
                fileOrig = xmlFileDatiSwGen_sollecitazioni;
                tipo = "dat";
            }
            // With nothing to save, the notice appears only when bmsg is true; otherwise the call
            // returns silently.
            if (!File.Exists(fileOrig))
            {
                if (bmsg) MessageBox.Show("Nessun dato importato da salvare.", "salva dati importati", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The confirmation question is asked only for "sollecitazioni_YES" with bmsg; with
            // bmsg false that mode goes straight to the file dialog.
            if (mode == "sollecitazioni_YES" && bmsg)
            {
                DialogResult dr = MessageBox.Show("Vuoi salvare in un file le sollecitazioni importate?", "salva dati importati", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr != DialogResult.Yes) return;
            }
            if (startDir == null || !Directory.Exists(startDir)) startDir = DirPrj;
            string filename = file_salva_con_nome(tipo, startDir, "");
            if (filename == "") return;
            try
            {
                // The work file is copied as is and an existing target is overwritten.
                File.Copy(fileOrig, filename, true);
                // Only a copy of the forces is remembered in the project, as
                // stampe_import_file_soll; saving the data file leaves the project unchanged.
                if (mode.StartsWith("sollecitazioni")) Progetto.stampe_import_file_soll = filename;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile salvare il file " + filename + " :\n" + ex.Message, "salva dati importati", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Opens a project given on the command line from the background worker, on the form's thread.</summary>
        private void apri_progetto_background(string filename)
        {
            // the worker starts in the constructor: the form's thread is known once the window exists
            while (!this.IsHandleCreated && !this.IsDisposed) System.Threading.Thread.Sleep(50);
            // Checked after the wait loop; a call arriving from the worker thread is marshalled to
            // the form's thread.
            if (this.InvokeRequired)
            {
                // Invoke re-enters this method on the form's thread, where the wait loop ends at
                // once and InvokeRequired is false, so apri_progetto runs there; the worker is
                // blocked until it returns.
                this.Invoke(new Action<string>(apri_progetto_background), filename);
                return;
            }
            apri_progetto(filename, "");
        }

        #endregion

        #region file di configurazione (letto da file_leggi_config)

        /// <summary>
        /// Writes config.xml in the start-up folder. With bdefault the settings are the defaults
        /// and the recent list is empty; otherwise the current settings and recent projects are
        /// written. Sections of the file that are not written here are kept.
        /// </summary>
        private void file_salva_config(bool bdefault)
        {
            // config.xml sits next to the executable, in Application.StartupPath, not in the
            // project or work folder.
            string filetemp = Path.Combine(Application.StartupPath, fileConfig);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            XmlNode root = null;
            // With bdefault the existing file is not read, so the document starts empty and
            // sections not written below are dropped rather than kept.
            if (!bdefault && File.Exists(filetemp))
            {
                // A file that cannot be parsed, or has no "config" root, is treated as absent and
                // a fresh document is built.
                try { doc.Load(filetemp); root = doc.SelectSingleNode("config"); }
                catch { doc = new XmlDocument(); root = null; }
            }
            if (root == null)
            {
                doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null));
                root = doc.CreateElement("config");
                doc.AppendChild(root);
            }
            // Defaults come from new clSetting and clStampaSetting instances; a null
            // StampaSetting_Gen also falls back to print defaults.
            clSetting set = bdefault ? new clSetting() : Settings;
            clStampaSetting ss = (bdefault || StampaSetting_Gen == null) ? new clStampaSetting() : StampaSetting_Gen;

            // nmax is always written as 8; the entries are the recent-projects menu items that are
            // Available and have non-blank text, in menu order, and their number is not capped
            // here.
            XmlElement x = config_nodo(root, "progetti_recenti");
            x.SetAttribute("nmax", "8");
            if (!bdefault)
            {
                foreach (ToolStripItem it in progettiRecentiToolStripMenuItem.DropDownItems)
                {
                    if (!it.Available || it.Text.Trim() == "") continue;
                    XmlElement pr = doc.CreateElement("progetto_recente");
                    pr.SetAttribute("filename", it.Text);
                    x.AppendChild(pr);
                }
            }
            x = config_nodo(root, "swstr");
            // Default saves reset the import type to 0; otherwise the project's stampe_import_tipo
            // is kept as the start-up choice.
            x.SetAttribute("sit", bdefault ? "0" : Progetto.stampe_import_tipo.ToString());
            x = config_nodo(root, "stampa_settings");
            x.SetAttribute("StampaSetting_Gen_images_scala", ss.images_scala.ToString());
            x.SetAttribute("StampaSetting_Gen_resize_images", ss.resize_images ? "1" : "0");
            x.SetAttribute("StampaSetting_Gen_stampa_img_2D_bw", ss.stampa_img_2D_bw ? "1" : "0");
            x.SetAttribute("StampaSetting_Gen_resize_ifbigger", ss.resize_ifbigger.ToString());
            x.SetAttribute("StampaSetting_Gen_fu", ss.footer_utente);
            x = config_nodo(root, "dxf_settings");
            x.SetAttribute("dxf_Layer_Testi_color", set.dxf_Layer_Testi_color.ToString());
            x.SetAttribute("dxf_auto_correct", set.dxf_auto_correct.ToString());
            // Text heights and symbols go into a section named after the mode, e.g.
            // "dxf_settings_saldatura"; config_nodo empties only that one section, so sections of
            // other modes survive, and none is written for defaults or an empty mode.
            if (!bdefault && Glob_mode != "")
            {
                x = config_nodo(root, "dxf_settings_" + Glob_mode);
                x.SetAttribute("dxf_text_H1_main", set.dxf_text_H1_main.ToString());
                x.SetAttribute("dxf_text_H2_main", set.dxf_text_H2_main.ToString());
                x.SetAttribute("dxf_text_H3_main", set.dxf_text_H3_main.ToString());
                x.SetAttribute("dxf_text_H4_main", set.dxf_text_H4_main.ToString());
                x.SetAttribute("dxf_text_H1_sec", set.dxf_text_H1_sec.ToString());
                x.SetAttribute("dxf_text_H2_sec", set.dxf_text_H2_sec.ToString());
                x.SetAttribute("dxf_text_H3_sec", set.dxf_text_H3_sec.ToString());
                x.SetAttribute("dxf_symbol_deg", set.dxf_symbol_deg);
                x.SetAttribute("dxf_symbol_fi", set.dxf_symbol_fi);
            }
            x = config_nodo(root, "genset");
            x.SetAttribute("tv_pareti_max_num", set.tv_pareti_max_num.ToString());
            // the archive files, read back by clFunctionsGen.config_leggi_dato
            x = config_nodo(root, "file_settings");
            // Each row pairs an element name with the path held in the field of the same name.
            string[,] archivi = {
                { "fileXML_DatiProgetto", fileXML_DatiProgetto },
                { "fileXML_DatiCalcolo", fileXML_DatiCalcolo },
                { "ArchivioComponentiFile", ArchivioComponentiFile },
                { "ArchivioProfiliFile", ArchivioProfiliFile },
                { "ArchivioProfiliUtenteFile", ArchivioProfiliUtenteFile },
                { "ArchivioLogSectionFile", ArchivioLogSectionFile },
                { "ArchivioLogSectionUtenteFile", ArchivioLogSectionUtenteFile },
                { "FileDataScarpe", FileDataScarpe },
                { "ArchivioVitiFile", ArchivioVitiFile },
                { "ArchivioGeneraleUtenteFile", ArchivioGeneraleUtenteFile }
            };
            // One child element per row, ten in all, with the path as its text.
            for (int i = 0; i < archivi.GetLength(0); i++)
                x.AppendChild(doc.CreateElement(archivi[i, 0])).InnerText = archivi[i, 1];
            x = config_nodo(root, "dt");
            // The day of the save, as eight digits year-month-day.
            x.SetAttribute("d", DateTime.Today.ToString("yyyyMMdd"));
            try
            {
                // A save failure is only shown as a warning; the method never throws on it.
                doc.Save(filetemp);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile salvare il file di configurazione " + filetemp + ":\n" + ex.Message, "configurazione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>The named child of the config root, emptied (or created).</summary>
        private static XmlElement config_nodo(XmlNode root, string nome)
        {
            // Only the first child with this name is found and reused; further duplicates are left
            // as they are.
            XmlElement x = (XmlElement)root.SelectSingleNode(nome);
            if (x == null)
            {
                x = root.OwnerDocument.CreateElement(nome);
                root.AppendChild(x);
            }
            // RemoveAll drops both attributes and children, so values no longer written do not
            // linger from an earlier save.
            x.RemoveAll();
            return x;
        }

        #endregion

        #region cartelle

        /// <summary>Creates the folder; "full" empties an existing one of its files.</summary>
        private void crea_directory(string dir, string mode)
        {
            // A null or empty path is ignored.
            if (string.IsNullOrEmpty(dir)) return;
            if (!Directory.Exists(dir))
            {
                // A folder that did not exist is created and returned straight away, since it has
                // nothing to empty.
                Directory.CreateDirectory(dir);
                return;
            }
            // Any mode other than "full" leaves an existing folder untouched.
            if (mode != "full") return;
            foreach (string f in Directory.GetFiles(dir))
            {
                // The autosave file (by exact path match) and files ending in ".kleg" are kept;
                // subfolders are never touched and a file that cannot be deleted is skipped.
                if (f == FilePrjTemp || f.EndsWith(".kleg")) continue;
                try { File.Delete(f); } catch { }
            }
        }

        /// <summary>Asks for a folder (which may be created), starting from startDir. Returns "" when cancelled.</summary>
        private string Apri_directory(string startDir, string titolo)
        {
            using (FolderBrowserDialog f = new FolderBrowserDialog())
            {
                f.Description = titolo;
                f.ShowNewFolderButton = true;
                // The dialog starts at startDir only when that folder exists, otherwise at its own
                // default.
                if (startDir != null && Directory.Exists(startDir)) f.SelectedPath = startDir;
                if (f.ShowDialog() != DialogResult.OK) return "";
                return f.SelectedPath;
            }
        }

        #endregion

        #region licenza, demo e aggiornamenti

        /// <summary>
        /// On-line check of the activations withdrawn for this licence. The vendor's activation
        /// register cannot be reached from here, so, like every licence server stand-in, it
        /// answers "not active" (0).
        /// </summary>
        private int licenza_check_online_disattivate(string codice)
        {
            return 0;
        }

        /// <summary>
        /// Demo light (Auth 3): the calculation report is not printed; the sample report of the
        /// given kind ("unioni", "pf", "bh", "xlam") in the demo folder is shown instead.
        /// </summary>
        private void Check_Stampe_demo(string descr)
        {
            // The sample file name follows the kind, e.g. "pf" gives "Relazione_demo_pf.rtf",
            // inside the "demo" folder of the start-up path.
            string fileDoc = "Relazione_demo_" + descr + ".rtf";
            if (descr == "unioni") fileDoc = "Relazione_demo_unioni.rtf";
            string path = Path.Combine(Path.Combine(Application.StartupPath, "demo"), fileDoc);
            string msg = "Attenzione! Nelle versioni demo non sono disponibili le stampe della relazione di calcolo.\n\n";
            if (File.Exists(path))
            {
                msg += "Verrà invece prodotta A SOLO SCOPO DIMOSTRATIVO una stampa di esempio NON RIFERITA AI DATI IMPOSTATI IN INPUT";
                MessageBox.Show(msg, "Stampe versioni demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The report opens in the program associated with .rtf; a failure to start it is
                // ignored after the warning.
                try { System.Diagnostics.Process.Start(path); } catch { }
                return;
            }
            // With no sample for this kind, only the warning is shown.
            MessageBox.Show(msg, "Stampe versioni demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Reads the update data file (upd.dat in the work folder, "key:value" lines) and sets
        /// Glob_chkUpdatedVersion_exist / _data. mode 1 always reports; mode 0 only when an
        /// update is available.
        /// </summary>
        private void chk_update(int mode)
        {
            // Reset first, so a missing or unreadable update file reports no update.
            Glob_chkUpdatedVersion_exist = 0;
            string data_sw = "", data_sw_up = "", ires_sw = "";
            string file_update = clFunctionsGen.filename_update_data(DirTmp);
            try
            {
                if (File.Exists(file_update))
                {
                    foreach (string line in File.ReadAllLines(file_update))
                    {
                        // Lines without a colon are skipped; keys must match exactly, while values
                        // are trimmed, and a value containing a colon keeps only the part before
                        // its second colon.
                        string[] val = line.Split(new char[] { ':' });
                        if (val.Length < 2) continue;
                        if (val[0] == "data_update_sw_str") data_sw_up = val[1].Trim();
                        if (val[0] == "data_sw_str") data_sw = val[1].Trim();
                        if (val[0] == "ires_sw") ires_sw = val[1].Trim();
                    }
                }
            }
            catch { }
            // The update date is preferred; when absent the current software date is shown
            // instead, and with neither it stays "".
            Glob_chkUpdatedVersion_data = (data_sw_up != "") ? data_sw_up : data_sw;
            // Only the exact value "1" means an update exists.
            if (ires_sw == "1") Glob_chkUpdatedVersion_exist = 1;

            // An available update is offered in any mode; answering Yes opens the "newsapp" page.
            if (Glob_chkUpdatedVersion_exist == 1)
            {
                string mess = "E' disponibile un aggiornamento del software (" + Glob_chkUpdatedVersion_data + ").\n\nVuoi passare al download della versione aggiornata?";
                if (MessageBox.Show(mess, "controllo aggiornamenti", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    apri_formWeb("newsapp");
                return;
            }
            // Mode 1 also confirms when there is no update; any other mode stays silent then.
            if (mode == 1)
            {
                string mess = "Nessun aggiornamento disponibile.";
                if (Glob_chkUpdatedVersion_data != "") mess += "\n l'ultima versione è quella del " + Glob_chkUpdatedVersion_data;
                MessageBox.Show(mess, "controllo aggiornamenti", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region archivi

        /// <summary>
        /// Loads the timber material archive (files/ArchivioLegno.xml, or the name set in the
        /// project settings) into ArchivioMaterialeLegno. Both layouts read by
        /// clMaterialeLegno.caricadati_daArchivioXML are accepted.
        /// </summary>
        private void leggi_ArchivioLegno_XML()
        {
            string filename = file_archivio_legno();
            // A missing archive leaves ArchivioMaterialeLegno as it was.
            if (!File.Exists(filename)) return;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Load is outside any try, so a malformed archive file throws to the caller before the
            // list is cleared.
            doc.Load(filename);
            XmlNode node = doc.SelectSingleNode("archivio");
            // Two layouts: root "archivio" with "legno" children, or root "ArchivioMateriali" with
            // "Legno/MaterialeLegno" children.
            if (node == null) node = doc.SelectSingleNode("ArchivioMateriali");
            if (node == null) return;
            XmlNodeList nodelist = node.SelectNodes("legno");
            if (nodelist.Count == 0) nodelist = node.SelectNodes("Legno/MaterialeLegno");
            // Cleared only once a root is found, so a file with neither root keeps the old list.
            ArchivioMaterialeLegno.Clear();
            foreach (XmlNode xn in nodelist)
            {
                clMaterialeLegno mat = new clMaterialeLegno();
                try
                {
                    mat.xml_read_Archivio(xn);
                    // A missing frk is derived as twice ft90k, e.g. ft90k 0.4 gives frk 0.8.
                    if (mat.frk == 0.0) mat.frk = 2.0 * mat.ft90k;
                    if (mat.tipo == "") mat.determina_tipo();
                    ArchivioMaterialeLegno.Add(mat);
                }
                catch (Exception ex)
                {
                    // A material that fails to read is reported and left out; the loop carries on
                    // with the others.
                    MessageBox.Show("Impossibile leggere il materiale legno " + mat.classe + " dall'archivio:\n" + ex.Message, "archivio legno", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>Writes ArchivioMaterialeLegno back to the archive file in the ArchivioMateriali/Legno layout.</summary>
        private void aggiorna_archivio_matLegno_std()
        {
            string filename = file_archivio_legno();
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null));
            XmlElement root = doc.CreateElement("ArchivioMateriali");
            doc.AppendChild(root);
            XmlElement legno = doc.CreateElement("Legno");
            root.AppendChild(legno);
            // Always written in the ArchivioMateriali/Legno layout, whatever layout was read, in
            // list order.
            foreach (clMaterialeLegno mat in ArchivioMaterialeLegno) legno.AppendChild(mat.xml_write(ref doc));
            try
            {
                string dir = Path.GetDirectoryName(filename);
                // The archive folder is created when missing, so the first save into a new
                // ArchivioFolder works.
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                doc.Save(filename);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile aggiornare l'archivio legno " + filename + ":\n" + ex.Message, "archivio legno", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string file_archivio_legno()
        {
            // A blank name falls back to ArchivioLegno_std_name, a blank folder to "files", both
            // taken under Application.StartupPath.
            string nome = Progetto.settings.filename_ArchivioLegno;
            if (nome == null || nome.Trim() == "") nome = Progetto.settings.ArchivioLegno_std_name;
            string cartella = Progetto.settings.ArchivioFolder;
            if (cartella == null || cartella.Trim() == "") cartella = "files";
            return Path.Combine(Path.Combine(Application.StartupPath, cartella), nome);
        }

        /// <summary>
        /// Fills the log cross-section archive from the user archive (or the standard one when the
        /// user archive is missing).
        /// </summary>
        private void crea_archivio_sezioni_log(string mode)
        {
            string filename = ArchivioLogSectionUtenteFile;
            // The user archive wins whenever it exists; the standard one is read only without it.
            if (!File.Exists(filename)) filename = ArchivioLogSectionFile;
            XmlElement root = file_xml_root(filename);
            // An unreadable file leaves ArchivioSezioniLog unchanged; clearing happens only after
            // a readable root is found.
            if (root == null) return;
            ArchivioSezioniLog.Clear();
            // descendant-or-self finds "sezione" at any depth, including a root that is itself a
            // section.
            foreach (XmlNode xn in root.SelectNodes("descendant-or-self::sezione"))
            {
                clSezione s = new clSezione();
                s.xml_read(xn);
                s.tag = "log";
                ArchivioSezioniLog.Add(s);
            }
        }

        /// <summary>
        /// Loads the CAD block library (files/auxbk) into the drawing and lists its library
        /// blocks (names starting with "libblk") in Blocchi.
        /// </summary>
        private void importa_blocks(ref AxVDPro VD)
        {
            string dir = Path.Combine(Path.Combine(Application.StartupPath, "files"), "auxbk");
            List<string> files = new List<string>();
            // Files are loaded in this order: the aux data file, blocks.vdi, then every .dxf in
            // the folder.
            if (File.Exists(AuxDataFile)) files.Add(AuxDataFile);
            string blocks = Path.Combine(dir, "blocks.vdi");
            if (File.Exists(blocks)) files.Add(blocks);
            if (Directory.Exists(dir)) foreach (string f in Directory.GetFiles(dir, "*.dxf")) files.Add(f);
            foreach (string f in files)
            {
                // A file that fails to load is skipped; the remaining files are still added.
                try { VD.ActiveDocument.Blocks.AddFromFile(f, true); } catch { }
            }
            Blocchi.Clear();
            int n = 0;
            // Only blocks whose names start with "libblk", in any letter case, are listed,
            // numbered from 1 in the drawing's block order.
            foreach (VDProLib5.vdBlock b in VD.ActiveDocument.Blocks)
            {
                if (!b.Name.ToLower().StartsWith("libblk")) continue;
                clBlocco bl = new clBlocco();
                bl.numero = ++n;
                bl.nome = b.Name;
                bl.descrizione = b.Name;
                bl.blkname2D = b.Name;
                // A block named like the library block plus "_top" becomes its top view.
                if (VD.ActiveDocument.Blocks.FindName(b.Name + "_top") != null) bl.blkname_top = b.Name + "_top";
                Blocchi.Add(bl);
            }
        }

        #endregion

        #region messaggi e report a video

        /// <summary>
        /// Shows a message list ("messaggio" elements with categoria/titolo/marked/color, plus the
        /// tables of the legends) in the checks browser panel, and as plain text in rtb.
        /// </summary>
        private void show_report_WB(ref XmlNode xMsg, bool bclear, ref RichTextBox rtb, string opt = "")
        {
            // Rendering goes to the checks panel WBVerifiche.
            show_report_html(xMsg, bclear, rtb, WBVerifiche);
        }

        /// <summary>Same as show_report_WB, in the controls panel; no list given means the messages of the current structure or joint.</summary>
        private void show_report_WB_Controlli(XmlNode xMsg, bool bclear, ref RichTextBox rtb)
        {
            // With no list given, the platform-frame structure's messages are used in struttura_PF
            // mode, otherwise the current joint's; if neither exists the panel gets an empty page.
            if (xMsg == null)
            {
                if (Glob_mode == "struttura_PF" && struttura_platformframe != null) xMsg = struttura_platformframe.xMessaggi;
                else if (UnioneGlob != null) xMsg = UnioneGlob.xMessaggi;
            }
            show_report_html(xMsg, bclear, rtb, WBcontrolli);
        }

        private void show_report_WB_Controlli_unione(bool bclear)
        {
            if (UnioneGlob == null) return;
            show_report_WB_Controlli(UnioneGlob.xMessaggi, bclear, ref RTB_report);
        }

        private void show_report_WB_from_file(string filename, bool bclear, ref RichTextBox rtb, string opt)
        {
            // An unreadable file gives null, so the panel shows an empty page and rtb gets no
            // text.
            XmlNode root = file_xml_root(filename);
            show_report_WB(ref root, bclear, ref rtb, opt);
        }

        /// <summary>A short notice (title and text) in the report panel, e.g. while a project is being read.</summary>
        private void show_message_on_report(XmlNode xMsg, string messaggio, string dettaglio, string titolo, bool bclear, int stile)
        {
            if (bclear) RTB_report.Text = "";
            // dettaglio appears only in the text box, not in the HTML.
            RTB_report.Text += titolo + "\n" + messaggio + (dettaglio != "" ? "\n" + dettaglio : "") + "\n";
            // Refresh repaints the box at once, before the caller continues.
            RTB_report.Refresh();
            string html = "<html><body style='font-family:Arial;font-size:12px'><b>" + System.Net.WebUtility.HtmlEncode(titolo) + "</b><br/>"
                + System.Net.WebUtility.HtmlEncode(messaggio).Replace("\n", "<br/>") + "</body></html>";
            // The notice always goes to WBcontrolli; a browser error is ignored.
            try { WBcontrolli.DocumentText = html; } catch { }
        }

        private void show_report_html(XmlNode xMsg, bool bclear, RichTextBox rtb, WebBrowser wb)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            html.Append("<html><body style='font-family:Arial;font-size:11px'>");
            string categoria = null;
            if (xMsg != null)
            {
                foreach (XmlNode n in xMsg.ChildNodes)
                {
                    // Text, comment and other non-element nodes are skipped.
                    if (n.NodeType != XmlNodeType.Element) continue;
                    if (n.Name != "messaggio")
                    {
                        // Any non-"messaggio" element, such as legend tables or br, is copied into
                        // the HTML unencoded; the text version gets a newline for br and the
                        // element's text otherwise.
                        html.Append(n.OuterXml);
                        if (n.Name == "br") txt.Append("\n");
                        else txt.Append(n.InnerText).Append("\n");
                        continue;
                    }
                    string cat = attr(n, "categoria"), titolo = attr(n, "titolo"), color = attr(n, "color");
                    bool marked = attr(n, "marked") == "1";
                    string testo = n.InnerText;
                    // A heading is emitted only when a non-empty category differs from the last
                    // one; e.g. categories A, A, "", A give one heading, and a later B gives a
                    // second.
                    if (cat != categoria && cat != "")
                    {
                        html.Append("<h4 style='color:#4d5a93;margin:6px 0 2px 0'>" + enc(cat.ToUpper()) + "</h4>");
                        txt.Append("\n" + cat.ToUpper() + "\n");
                        categoria = cat;
                    }
                    string stile = marked ? "font-weight:bold;" : "";
                    if (color != "") stile += "color:" + color + ";";
                    // Text containing "non ver" in any case is made red; it is appended after the
                    // color attribute, so red wins.
                    if (testo.ToLower().Contains("non ver")) stile += "color:red;";
                    html.Append("<div style='" + stile + "'>");
                    // The title is shown underlined only when it differs from the category, so a
                    // title equal to the heading is not repeated.
                    if (titolo != "" && titolo != cat) html.Append("<u>" + enc(titolo) + "</u><br/>");
                    html.Append(enc(testo).Replace("\n", "<br/>") + "</div>");
                    if (titolo != "" && titolo != cat) txt.Append(titolo + "\n");
                    if (testo != "") txt.Append(testo + "\n");
                }
            }
            html.Append("</body></html>");
            if (rtb != null)
            {
                // Text is appended to rtb; bclear empties it first.
                if (bclear) rtb.Text = "";
                rtb.Text += txt.ToString();
            }
            // A browser error while setting the page is ignored.
            try { if (wb != null) wb.DocumentText = html.ToString(); } catch { }
        }

        private static string attr(XmlNode n, string name)
        {
            // A missing attribute, or a node without an attribute collection, gives "".
            XmlNode a = n.Attributes == null ? null : n.Attributes.GetNamedItem(name);
            return a == null ? "" : a.Value;
        }

        /// <summary>
        /// null is treated as "" before HTML-encoding.
        /// </summary>
        private static string enc(string s) { return System.Net.WebUtility.HtmlEncode(s ?? ""); }

        #endregion
    }
}
