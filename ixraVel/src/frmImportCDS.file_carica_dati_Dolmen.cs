/*
 * Imports analysis printouts into the form's temporary XML data file, fileXmlSwGen_temp, which
 * crea_xmlDatiCDS is asked to create when it is missing. Both methods open that file and make sure
 * a ROOT element exists. They stamp ROOT with the source file list and the sw attribute, and
 * depending on the mode they remove the sections left by an earlier import. Each source file,
 * either a single path or an entry of the '|'-separated list in fileSwGen_Sollecitazioni, is then
 * passed to a reader method chosen by the mode string. Afterwards imposta_form("asta") and
 * PG1_compila refresh the form. The Tag of tsb_stop is the shared flag that can end a multi-file
 * loop early.
 */
using System;
using System.Windows.Forms;
using System.Xml;

using System.IO;


using System.Threading;
using System.Runtime.Remoting.Messaging;

namespace ixraVel
{
    /// <summary>
    /// Classe frmImportCDS
    /// </summary>
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// Loads result files into the temporary XML file according to modo: "autom" reads every
        /// entry of fileSwGen_Sollecitazioni, while "input_txt" and "completoVerAste_txt" read the
        /// single file fileSwGen.
        /// </summary>
        void file_carica_dati_Dolmen(string filename_orig, string modo)
        {
            int h;
            string xstr;

            Random xx = new Random();

            XmlNode node, node2;

            // The target is always the shared temporary XML path; filename_orig only names a
            // source file to read.
            string filename = fileXmlSwGen_temp;
            XmlDocument xdoc = new XmlDocument();

            // If the temporary file is missing, crea_xmlDatiCDS is asked to create it; the second
            // check below ends the import with a message if it still isn't there.
            if(!File.Exists(filename))
            {
                crea_xmlDatiCDS();
            }

            if(!File.Exists(filename))
            {
                System.Windows.Forms.MessageBox.Show("Impossibile creare il file di dati Dolmen");
                return;
            }

            //si apre il file con i dati traendo dallo stesso
            //le informazioni sui materiali,
            xdoc.Load(filename);
            // A document loaded without a ROOT element gets one appended, so the attribute and
            // section code below can work on node2.
            node2 = xdoc.SelectSingleNode("ROOT");
            if(node2 == null)
            {
                node2 = xdoc.CreateElement("ROOT");
                xdoc.AppendChild(node2);
            }

            ((XmlElement)node2).SetAttribute("fileRTF", fileSwGen_Sollecitazioni);
            ((XmlElement)node2).SetAttribute("sw", "Dolmen");

            // filename_orig replaces fileSwGen only in the two single-file modes, and only when it
            // is non-empty and names an existing file; otherwise the fileSwGen already set is
            // kept.
            if(filename_orig != "")
                if(modo == "input_txt" || modo == "completoVerAste_txt")
                    if(File.Exists(filename_orig))
                        fileSwGen = filename_orig;

            // In those modes the fileRTF attribute just written from fileSwGen_Sollecitazioni is
            // overwritten with the single source path.
            if(modo == "input_txt" || modo == "completoVerAste_txt")
                    ((XmlElement)node2).SetAttribute("fileRTF", fileSwGen);

            // These modes drop all six imported sections, including
            // CARATTERISTICHE_COMBINATE_ASTE.
            if(modo == "input" || modo == "autom" || modo =="completoVerAste_txt")
            {
                node = node2.SelectSingleNode("ARCHIVIO_MATERIALI");
                if(node != null) node2.RemoveChild(node);

                node = node2.SelectSingleNode("ARCHIVIO_SEZIONI");
                if(node != null) node2.RemoveChild(node);

                node = node2.SelectSingleNode("NODI3D");
                if(node != null) node2.RemoveChild(node);

                node = node2.SelectSingleNode("ASTE");
                if(node != null) node2.RemoveChild(node);

                node = node2.SelectSingleNode(xCombinazioni_name);
                if(node != null) node2.RemoveChild(node);

                node = node2.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if(node != null) node2.RemoveChild(node);

            }
            // input_txt clears the same sections except CARATTERISTICHE_COMBINATE_ASTE, which is
            // kept through a single-file text import.
            if(modo == "input_txt")
            {
                node = node2.SelectSingleNode("ARCHIVIO_MATERIALI");
                if(node != null) node2.RemoveChild(node);

                node = node2.SelectSingleNode("ARCHIVIO_SEZIONI");
                if(node != null) node2.RemoveChild(node);

                node = node2.SelectSingleNode("NODI3D");
                if(node != null) node2.RemoveChild(node);

                node = node2.SelectSingleNode("ASTE");
                if(node != null) node2.RemoveChild(node);

                node = node2.SelectSingleNode(xCombinazioni_name);
                if(node != null) node2.RemoveChild(node);

            }

            if(modo == "autom")
            {
                tsb_stop.Visible = false;
                tsb_stop.Tag = "oK";

                // h is the 1-based number of the file shown in the status text.
                h = 1;
                string[] vv = fileSwGen_Sollecitazioni.Split('|');

                // maxV is the entry count minus one, which matches a list ending with a separator:
                // "a.txt|b.txt|" splits into three parts, so maxV is 2 and the status shows 1/2
                // and 2/2.
                int maxV = vv.Length - 1;

                statuslabel_update("Lettura dati file Dolmen");
                statuslabel.Visible = true;

                // The first entry whose file name starts with "verastlegno", in any case, triggers
                // removal of the five sections, and the scan stops there; later entries are not
                // checked.
                foreach(string vvv in vv)
                {
                    if(vvv.Trim() == "") continue;

                    FileInfo fi = new FileInfo(vvv);
                    if(fi.Name.ToLower().StartsWith("verastlegno"))
                    {

                        node = node2.SelectSingleNode("ARCHIVIO_MATERIALI");
                        if(node != null) node2.RemoveChild(node);

                        node = node2.SelectSingleNode("ARCHIVIO_SEZIONI");
                        if(node != null) node2.RemoveChild(node);

                        node = node2.SelectSingleNode("NODI3D");
                        if(node != null) node2.RemoveChild(node);

                        node = node2.SelectSingleNode("ASTE");
                        if(node != null) node2.RemoveChild(node);

                        node = node2.SelectSingleNode(xCombinazioni_name);
                        // Whether or not the combinations section exists, the loop ends here, so
                        // only one matching entry is handled.
                        if(node == null) break;
                        node2.RemoveChild(node);

                        break;
                    }
                }
                // The document is saved here before the files are read. The single-file modes save
                // it just before their reader below.
                xdoc.Save(filename);

                foreach(string vv_ in vv)
                {
                    // The stop test is case-sensitive against "stop"; the "oK" and "ok" values
                    // written in this method both let the loop go on, and nothing in this method
                    // sets "stop".
                    if((string)tsb_stop.Tag == "stop") break;

                    if(vv_.Trim() == "") continue;

                    // fileDat's extension is replaced, with a random suffix from 0 to 99999.
                    // For example "calc.dat" becomes "calc_Dolmen_4217.dat".
                    string fileDat1 = Path.ChangeExtension(fileDat, null) + "_Dolmen_" + xx.Next(0, 100000).ToString() + ".dat";

                    // fileRTF holds the path of the file being processed in this iteration.
                    fileRTF = vv_;

                    FileInfo fi = new FileInfo(vv_);
                    statuslabel.Text = "lettura dati dalle stampe Dolmen - file " + h.ToString() + "/"
                            + maxV.ToString() + " - " + fi.Name + " in corso....";
                    statuslabel.Visible = true;

                    string xxx = "lettura dati dalle stampe Dolmen - file " + h.ToString() + "/"
                            + maxV.ToString() + " - " + fi.Name + " in corso....";
                    statuslabel_update(xxx);
                    statuslabel.Visible = true;

                    progressbar.Visible = false;

                    // The bar gets a fixed 0 to 100000 range and is set to Maximum once the file
                    // is done.
                    progressbar.Minimum = 0;
                    progressbar.Maximum = 100000;
                    progressbar.Value = 0;

                    // Refresh repaints the form so the new status text is shown before the reader
                    // starts.
                    this.Refresh();

                    // Entries whose name starts with "ast7_" (case-sensitive) are skipped
                    // entirely: they are not read, h does not advance, and their status line stays
                    // at "in corso".
                    if(!fi.Name.StartsWith("ast7_"))
                    {
                        tsb_stop.Visible = false;
                        tsb_stop.Tag = "oK";

                        // A missing file is reported and skipped without advancing h, so the
                        // counter counts only files that were attempted.
                        if(!File.Exists(vv_))
                        {
                            System.Windows.Forms.MessageBox.Show("Impossibile leggere il file " + vv_, "warning");
                            continue;
                        }

                        try
                        {
                            if(modo == "txt_old")
                            {
                                fileSwGen = vv_; file_carica_dati_Dolmen_Precedenti("");
                            }
                            else
                            {
                                if(modo == "autom")
                                {
                                    FileInfo f = new FileInfo(vv_);


                                    // For a verastlegno file, the five sections are removed from
                                    // the in-memory document just before its reader is called.
                                    if(f.Name.ToLower().StartsWith("verastlegno") || modo == "input_txt")
                                    {

                                        node = node2.SelectSingleNode("ARCHIVIO_MATERIALI");
                                        if(node != null) node2.RemoveChild(node);

                                        node = node2.SelectSingleNode("ARCHIVIO_SEZIONI");
                                        if(node != null) node2.RemoveChild(node);

                                        node = node2.SelectSingleNode("NODI3D");
                                        if(node != null) node2.RemoveChild(node);

                                        node = node2.SelectSingleNode("ASTE");
                                        if(node != null) node2.RemoveChild(node);

                                        node = node2.SelectSingleNode(xCombinazioni_name);
                                        if(node != null) node2.RemoveChild(node);

                                    }
                                }

                                // The reader gets the source path and the mode; any exception it
                                // throws is shown for this file only, and the loop goes on with
                                // the next entry.
                                file_carica_dati_Dolmen_txt_new(vv_, modo);
                            }

                        }
                        catch(System.Exception e00)
                        {
                            System.Windows.Forms.MessageBox.Show("Impossibile leggere i dati dal file " + vv_
                                + ":\n\n" + e00.Message, "import Dolmen", System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                        }

                        // Whether reading succeeded or failed, the bar is filled, the line is
                        // marked "terminata" and h advances.
                        progressbar.Value = progressbar.Maximum;

                        statuslabel.Text = "lettura dati dalle stampe Dolmen - file " + h.ToString() + "/"
                            + maxV.ToString() + " - " + fi.Name + " terminata";
                        statuslabel.Visible = true;

                        h++;

                        // Pauses 500 ms on the calling thread after each attempted file, before
                        // the next one.
                        System.Threading.Thread.Sleep(500);
                    }
                }

                statuslabel.Text = "lettura dati dalle stampe Dolmen terminata";

                // After the loop, whether it finished or was stopped, the form is reset to the
                // asta view and PG1_compila refills it.
                imposta_form("asta");
                PG1_compila("", "");

                tsb_stop.Tag = "ok";
                tsb_stop.Visible = false;

                xstr = "Lettura dei dati da file txt terminata.\n";
                xstr += "I file non contengono informazioni sulle sezioni delle aste.";
                xstr += "\nQuesti dati andranno assegnati manualmente nella definizione delle caratteristiche delle aste del nodo";
                return;
            }

            // In the single-file modes, a missing fileSwGen makes the method return silently
            // before the document is saved, so the section removals above stay in memory only.
            if(modo == "input_txt" || modo == "completoVerAste_txt")
            {
                if(!File.Exists(fileSwGen))
                {
                    return;
                }

                FileInfo fi = new FileInfo(fileSwGen);

                statuslabel.Text = "lettura dati dalle stampe Dolmen - file : " + fi.Name + " in corso....";
                statuslabel.Visible = true;

                xdoc.Save(filename);

                // input_txt goes to file_carica_dati_Dolmen_txt_new and completoVerAste_txt to
                // file_carica_dati_Dolmen_txt_unico; unlike in the batch loop, an exception from
                // either reader is not caught here.
                if(modo == "input_txt")
                    file_carica_dati_Dolmen_txt_new(fileSwGen, modo);
                if(modo == "completoVerAste_txt")
                    file_carica_dati_Dolmen_txt_unico(fileSwGen, modo);

                statuslabel.Text = "lettura dati dalle stampe Dolmen terminata";

                //si agginorna la form degli elementi asta
                imposta_form("asta");
                PG1_compila("", "");

                tsb_stop.Tag = "ok";
                tsb_stop.Visible = false;

                xstr = "Lettura dei dati da file terminata.\n";
                xstr += "I file non contengono informazioni sulle sezioni delle aste.";
                xstr += "\nQuesti dati andranno assegnati manualmente nella definizione delle caratteristiche delle aste del nodo";

                return;
            }
        }

        /// <summary>
        /// Clears all six imported sections and saves the XML file. Then, when modo contains "txt",
        /// it copies, converts and reads each file listed in fileSwGen_Sollecitazioni; otherwise it
        /// hands off to file_carica_dati_Dolmen_rtf. It ends by refreshing the form and showing an
        /// info message, unless file_RTF_txt returns a negative value.
        /// </summary>
        void file_carica_dati_Dolmen_txt_auto(string modo)
        {
            int h, k;
            string xstr;
            string fileDat1 = "";

            // One Random per call supplies the suffixes for the temporary copies, so every file in
            // a batch draws from the same sequence.
            Random xx = new Random();

            XmlNode node, node2;

            string filename = fileXmlSwGen_temp;
            XmlDocument xdoc = new XmlDocument();

            if(!File.Exists(filename))
            {
                crea_xmlDatiCDS();
            }

            if(!File.Exists(filename))
            {
                System.Windows.Forms.MessageBox.Show("Impossibile creare il file di dati Dolmen");
                return;
            }


            //si apre il file con i dati traendo dallo stesso
            //le informazioni sui materiali,
            xdoc.Load(filename);
            node2 = xdoc.SelectSingleNode("ROOT");
            if(node2 == null)
            {
                node2 = xdoc.CreateElement("ROOT");
                xdoc.AppendChild(node2);
            }

            ((XmlElement)node2).SetAttribute("fileRTF", fileSwGen_Sollecitazioni);
            ((XmlElement)node2).SetAttribute("sw", "Dolmen");

            // Removal goes through node.ParentNode, so it still works when the selected node is
            // not a direct child of ROOT, as happens if xCombinazioni_name is a multi-step path.
            node = node2.SelectSingleNode("ARCHIVIO_MATERIALI");
            if(node != null) node.ParentNode.RemoveChild(node);

            node = node2.SelectSingleNode("ARCHIVIO_SEZIONI");
            if(node != null) node.ParentNode.RemoveChild(node);

            node = node2.SelectSingleNode("NODI3D");
            if(node != null) node.ParentNode.RemoveChild(node);

            node = node2.SelectSingleNode("ASTE");
            if(node != null) node.ParentNode.RemoveChild(node);

            node = node2.SelectSingleNode(xCombinazioni_name);
            if(node != null) node.ParentNode.RemoveChild(node);

            node = node2.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if(node != null) node.ParentNode.RemoveChild(node);

            // Unlike file_carica_dati_Dolmen, this method saves the cleared document in every mode
            // before any reading.
            xdoc.Save(filename);

            if(modo.Contains("txt"))
            {
                tsb_stop.Visible = false;
                tsb_stop.Tag = "oK";

                h = 1;
                string[] vv = fileSwGen_Sollecitazioni.Split('|');

                int maxV = vv.Length - 1;

                statuslabel_update("Lettura dati file Dolmen");
                statuslabel.Visible = true;

                foreach(string vv_ in vv)
                {
                    if((string)tsb_stop.Tag == "stop") break;

                    if(vv_.Trim() == "") continue;

                    // Names the temporary copy the same way as the batch loop above; because
                    // File.Copy below overwrites, a repeated suffix simply replaces the earlier
                    // copy.
                    fileDat1 = Path.ChangeExtension(fileDat, null) + "_Dolmen_" + xx.Next(0, 100000).ToString() + ".dat";

                    fileRTF = vv_;

                    // A failed copy is reported but not fatal: file_RTF_txt still runs, and the
                    // existence check below skips the file if no copy was made.
                    try
                    {
                        File.Copy(vv_, fileDat1, true);
                    }
                    catch(System.Exception e99)
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile effettuare la copia del file " + vv_
                            + ":\n\n" + e99.Message, "lettura file Dolmen",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                    }


                    // file_RTF_txt gets the source and the copy path. Its result k becomes the
                    // progress bar maximum, and a negative k ends the whole method at once,
                    // leaving the remaining files unread and the form not refreshed.
                    k = file_RTF_txt(fileRTF, fileDat1);
                    if(k < 0) return;

                    FileInfo fi = new FileInfo(vv_);
                    statuslabel.Text = "lettura dati dalle stampe Dolmen - file " + h.ToString() + "/"
                            + maxV.ToString() + " - " + fi.Name + " in corso....";
                    statuslabel.Visible = true;

                    string xxx = "lettura dati dalle stampe Dolmen - file " + h.ToString() + "/"
                            + maxV.ToString() + " - " + fi.Name + " in corso....";
                    statuslabel_update(xxx);
                    statuslabel.Visible = true;

                    progressbar.Visible = false;

                    progressbar.Minimum = 0;
                    progressbar.Maximum = k;
                    progressbar.Value = 0;

                    tsb_stop.Visible = false;
                    tsb_stop.Tag = "oK";

                    // If the copy is missing, the file is reported and skipped, and h does not
                    // advance.
                    if(!File.Exists(fileDat1))
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile leggere il file " + fileDat1, "warning");
                        continue;
                    }

                    try
                    {
                        // txt_old points fileSwGen at the temporary copy and calls
                        // file_carica_dati_Dolmen_Precedenti with an empty argument; every other
                        // txt mode passes the copy to file_carica_dati_Dolmen_txt_new.
                        if(modo == "txt_old")
                        {
                            fileSwGen = fileDat1; file_carica_dati_Dolmen_Precedenti("");
                        }
                        else
                        {
                            file_carica_dati_Dolmen_txt_new(fileDat1, modo);
                        }

                    }
                    catch(System.Exception e00)
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile leggere i dati dal file " + vv_
                            + ":\n\n" + e00.Message, "import Dolmen", System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                    }

                    progressbar.Value = progressbar.Maximum;

                    statuslabel.Text = "lettura dati dalle stampe Dolmen - file " + h.ToString() + "/"
                        + maxV.ToString() + " - " + fi.Name + " terminata";
                    statuslabel.Visible = true;
                    h++;

                    try
                    {
                        // The temporary copy is deleted after each file; a failed delete is
                        // ignored so the loop continues.
                        File.Delete(fileDat1);
                    }
                    catch(System.Exception)
                    {
                    }

                }

                statuslabel.Text = "lettura dati dalle stampe Dolmen terminata";

                imposta_form("asta");
                PG1_compila("", "");

                tsb_stop.Tag = "ok";
                tsb_stop.Visible = false;

                xstr = "Lettura dei dati da file txt terminata.\n";
                xstr += "I file non contengono informazioni sulle sezioni delle aste.";
                xstr += "\nQuesti dati andranno assegnati manualmente nella definizione delle caratteristiche delle aste del nodo";
                MessageBox.Show(xstr, "info import dati", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Modes without "txt" go through file_carica_dati_Dolmen_rtf, which receives only
            // modo, and then get the same form refresh and message as the txt path.
            file_carica_dati_Dolmen_rtf(modo);

            statuslabel.Text = "lettura dati dalle stampe Dolmen terminata";

            imposta_form("asta");
            PG1_compila("", "");

            tsb_stop.Tag = "ok";
            tsb_stop.Visible = false;

            xstr = "Lettura dei dati da file terminata.\n";
            xstr += "I file non contengono informazioni sulle sezioni delle aste.";
            xstr += "\nQuesti dati andranno assegnati manualmente nella definizione delle caratteristiche delle aste del nodo";
            MessageBox.Show(xstr , "info import dati", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }



    }
}
