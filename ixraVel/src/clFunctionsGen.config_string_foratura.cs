/*
 * Static helpers of the partial class cover four areas: reading single settings from config.xml
 * beside the executable, splitting and normalizing text lines, finding and relabeling TreeView
 * nodes, and connector and drilling computations, plus a DXF line rewrite and print-XML and table
 * helpers. The config reader looks each key up under the "config" root and returns "" when
 * something is absent. The line helpers build on one another: string_replace_char_continuos
 * collapses separator runs and is reused by the tab-format and splitting helpers. Connector
 * reference checks rewrite fields on the passed list in place, and hole generation fills a
 * drilling's hole list, mirrors it, then hands it to the drilling's own post-processing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using AxVDProLib5;


namespace ixraVel
{
    partial class clFunctionsGen
    {
        /// <summary>
        /// Returns the setting named by tipo as a string, or "" when config.xml is absent, the key
        /// is not one handled below, or the node or attribute is missing. Recent projects, swstr
        /// and the print and DXF settings are read from attributes of a child of the root; the
        /// file_settings keys come from element text. Any exception while loading or reading shows
        /// a message box and also yields "".
        /// </summary>
        public static string config_leggi_dato(string tipo)
        {
            string filename_config = "config.xml";
            string report = "";
            string strErr = "";
            // The file is looked up in the application's startup folder, so the result depends on
            // where the executable lives, not on the current directory.
            string _path_local_config = System.Windows.Forms.Application.StartupPath;
            string _path_kip_userProfile = System.IO.Path.Combine(_path_local_config, filename_config);
            XmlDocument _XmlConfig = new XmlDocument();

            // A missing file returns "" silently, while a file that exists but cannot be parsed
            // reaches the catch below and shows a message.
            if (System.IO.File.Exists(_path_kip_userProfile) == false) { return ""; }

            try
            {
                _XmlConfig.Load(_path_kip_userProfile);
                int i = 0;
                _XmlConfig.Load(_path_kip_userProfile);
                XmlNode Y = null; XmlNode X = null;
                // Y is the root element named "config"; if the document has another root, Y is
                // null and the first Y.SelectSingleNode call throws, which the catch turns into
                // the error message and an empty result.
                Y = _XmlConfig.SelectSingleNode("config");
                // Builds a "|"-terminated list of recent project file names, e.g. two
                // progetto_recente nodes with filename "a.prj" and "b.prj" and no nmax give
                // "a.prj|b.prj|". A missing progetti_recenti node gives "".
                if (tipo == "progetti_recenti")
                {
                    X = Y.SelectSingleNode("progetti_recenti");
                    if (X != null)
                    {
                        XmlNodeList lista_nodi_pr = X.SelectNodes("progetto_recente");
                        string _prog_recenti = "";
                        // The limit comes from the nmax attribute, defaulting to 8, and is then
                        // capped at the number of progetto_recente nodes.
                        int NMAX = 0;
                        if (X.Attributes.GetNamedItem("nmax") != null)
                        {
                            NMAX = func_converti_string_to_int(X.Attributes.GetNamedItem("nmax").Value);
                        }
                        else { NMAX = 8;}
                        NMAX = Math.Min(lista_nodi_pr.Count, NMAX);
                        i = 0;
                        foreach (XmlNode x in lista_nodi_pr)
                        {
                            // i counts every node in document order, including those without a
                            // filename attribute, so such a node still uses up one of the NMAX
                            // slots.
                            if (i < NMAX)
                            {
                                if (x.Attributes.GetNamedItem("filename") != null)
                                {
                                    _prog_recenti = _prog_recenti + x.Attributes.GetNamedItem("filename").Value + "|";
                                }
                                
                            }
                            i++;
                        }
                        return _prog_recenti;
                    }
                    else
                    {
                        return "";
                    }

                }

                // Returns the sit attribute of the swstr node, or "" if either is missing.
                if (tipo == "swstr")
                {
                    X = Y.SelectSingleNode("swstr");
                    if (X != null)
                    {
                        if (X.Attributes.GetNamedItem("sit") != null)
                        {
                            try { return X.Attributes.GetNamedItem("sit").Value; }
                            catch { }
                        }
                    }
                    return "";
                }

                // Each StampaSetting key is read from the attribute of the same name on
                // stampa_settings. A key with this prefix that matches none of the names below, or
                // a missing stampa_settings node, falls through to the final return of "".
                if (tipo.StartsWith("StampaSetting"))
                {
                    X = Y.SelectSingleNode("stampa_settings");
                    if (X != null)
                    {
                        if (tipo == "StampaSetting_Gen_images_scala")
                        {
                            if (X.Attributes.GetNamedItem("StampaSetting_Gen_images_scala") != null)
                            {
                                try { return X.Attributes.GetNamedItem("StampaSetting_Gen_images_scala").Value; }
                                catch { }
                            }
                            return "";
                        }
                        if (tipo == "StampaSetting_Gen_resize_images")
                        {
                            if (X.Attributes.GetNamedItem("StampaSetting_Gen_resize_images") != null)
                            {
                                i = -1;
                                try { return X.Attributes.GetNamedItem("StampaSetting_Gen_resize_images").Value; }
                                catch { }
                            }
                            return "";
                        }
                        if (tipo == "StampaSetting_Gen_stampa_img_2D_bw")
                        {
                            if (X.Attributes.GetNamedItem("StampaSetting_Gen_stampa_img_2D_bw") != null)
                            {
                                i = -1;
                                try { return X.Attributes.GetNamedItem("StampaSetting_Gen_stampa_img_2D_bw").Value; }
                                catch { }
                            }

                            return "";
                        }
                        if (tipo == "StampaSetting_Gen_resize_ifbigger")
                        {
                            if (X.Attributes.GetNamedItem("StampaSetting_Gen_resize_ifbigger") != null)
                            {
                                try { return X.Attributes.GetNamedItem("StampaSetting_Gen_resize_ifbigger").Value; }
                                catch { }
                            }
                            return "";
                        }
                        // Unlike the keys above, a missing StampaSetting_Gen_fu attribute does not
                        // return here; control continues through the remaining checks, none of
                        // which match, and ends with "".
                        if (tipo == "StampaSetting_Gen_fu")
                        { 
                            if (X.Attributes.GetNamedItem("StampaSetting_Gen_fu") != null)
                            {
                                try { return X.Attributes.GetNamedItem("StampaSetting_Gen_fu").Value; }
                                catch { }
                            }
                        }
                    }
                }

                // DXF keys are attributes of dxf_settings with the same name as the key; an
                // unknown dxf_ key ends with "".
                if (tipo.StartsWith("dxf_"))
                {
                    X = Y.SelectSingleNode("dxf_settings");
                    if (X != null)
                    {
                        if (tipo == "dxf_Layer_Testi_color")
                        {
                            if (X.Attributes.GetNamedItem("dxf_Layer_Testi_color") != null)
                            {
                                try { return X.Attributes.GetNamedItem("dxf_Layer_Testi_color").Value; }
                                catch { }
                            }
                            return "";
                        }
                        if (tipo == "dxf_auto_correct")
                        {
                            if (X.Attributes.GetNamedItem("dxf_auto_correct") != null)
                            {
                                try { return X.Attributes.GetNamedItem("dxf_auto_correct").Value; }
                                catch { }
                            }
                            return "";
                        }
                    }
                }


                // Each file_settings key reads the trimmed inner text of the child element named
                // like the key, e.g. tipo "UserSettingsFile" reads
                // config/file_settings/UserSettingsFile; a missing element gives "".
                if (tipo == "fileXML_DatiProgetto")
                {
                    X = Y.SelectSingleNode("file_settings/" + tipo);
                    if (X != null) { return X.InnerText.Trim(); }
                    else { return ""; }
                }
                if (tipo == "fileXML_DatiCalcolo")
                {
                    X = Y.SelectSingleNode("file_settings/" + tipo);
                    if (X != null) { return X.InnerText.Trim(); }
                    else { return ""; }
                }

                if (tipo == "ArchivioComponentiFile")
                {
                    X = Y.SelectSingleNode("file_settings/" + tipo);
                    if (X != null) { return X.InnerText.Trim(); }
                    else { return ""; }
                }

                if (tipo == "ArchivioProfiliFile")
                {
                    X = Y.SelectSingleNode("file_settings/" + tipo);
                    if (X != null) { return X.InnerText.Trim(); }
                    else { return ""; }
                }
                if (tipo == "ArchivioProfiliUtenteFile")
                {
                    X = Y.SelectSingleNode("file_settings/" + tipo);
                    if (X != null) { return X.InnerText.Trim(); }
                    else { return ""; }
                }

                if (tipo == "ArchivioLogSectionFile")
                {
                    X = Y.SelectSingleNode("file_settings/" + tipo);
                    if (X != null) { return X.InnerText.Trim(); }
                    else { return ""; }
                }
                if (tipo == "ArchivioLogSectionUtenteFile")
                {
                    X = Y.SelectSingleNode("file_settings/" + tipo);
                    if (X != null) { return X.InnerText.Trim(); }
                    else { return ""; }
                }

                if (tipo == "UserSettingsFile")
                {
                    X = Y.SelectSingleNode("file_settings/" + tipo);
                    if (X != null) { return X.InnerText.Trim(); }
                    else { return ""; }
                }


                if (tipo == "FileDataScarpe")
                {
                    X = Y.SelectSingleNode("file_settings/" + tipo);
                    if (X != null) { return X.InnerText.Trim(); }
                    else { return ""; }
                }

                if (tipo == "ArchivioVitiFile")
                {
                    X = Y.SelectSingleNode("file_settings/" + tipo);
                    if (X != null) { return X.InnerText.Trim(); }
                    else { return ""; }
                }

                if (tipo == "ArchivioGeneraleUtenteFile")
                {
                    X = Y.SelectSingleNode("file_settings/" + tipo);
                    if (X != null) { return X.InnerText.Trim(); }
                    else { return ""; }
                }

            }
            catch (Exception ex)
            {
                // After the message the method still returns "", so callers cannot tell a read
                // error from an absent setting.
                System.Windows.Forms.MessageBox.Show("Errore in fase di lettura del file di configurazione!\nIl file verrà ricerato ex-novo (l'elenco dei progetti recenti nel menu 'File' non sarà disponibile).\n\n Per maggiori informazioni contattare l'assistenza tecnica allo 06 55501 2345.\n\nErrore:\n" + ex.Message);
            }
            return "";
        }



        /// <summary>
        /// Returns the smallest character code in str, e.g. "bA" gives 65. An empty string gives 0,
        /// and a null string throws inside the try and also gives 0.
        /// </summary>
        public static int Ascii_code_min(string str)
        { 
            int i=0; 
            try
            {
                char[] array = str.ToCharArray();
                for (int x = 0; x < array.Length; x++)
                {
                    // The first character seeds i, so the initial 0 never wins the comparison
                    // unless the string is empty.
                    if (x == 0 || array[x] < i) { i = array[x]; }
                }
            }
            catch { }
            return i;
        }

        /// <summary>
        /// Decides whether str looks numeric. Any text that func_converti_string_to_db turns into a
        /// non-zero value is accepted at once; otherwise every character of the untrimmed str must
        /// have a code from 46 to 57, a range that includes the digits but not spaces, so "0" gives
        /// true while " 0" gives false. A null str throws inside the try and gives false.
        /// </summary>
        public static bool string_is_number(string str)
        {
            bool b = false;
            try
            {
                string s=str.Trim().ToLower();
                double d = func_converti_string_to_db(s);
                if (d != 0) { return true; }
                // When reached with a one-character "-" or "+", the Substring length is negative,
                // so it throws and the catch returns false.
                if (s.StartsWith("-")) { s = s.Substring(1, s.Length - 2); }
                if (s.StartsWith("+")) { s = s.Substring(1, s.Length - 2); }
                s = s.Replace(".", "").Replace(",", "").Replace(" ", "");
                int x;
                foreach (char k in str.ToCharArray())
                {
                    x = k;
                    if (x < 46 || x > 57) { return false; }
                }
                return true;
            }
            catch { }
            return b;
        }

        /// <summary>
        /// True as soon as any character of string_chars occurs in string_to_check; an empty
        /// string_chars gives false.
        /// </summary>
        public static bool string_check_if_contains_characters(string string_to_check, string string_chars)
        {
            foreach (char c in string_chars)
            {
                if (string_to_check.Contains(c)) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Replaces every occurrence of each character in string_chars with char_to_set, one
        /// character at a time; e.g. ("a-b_c", "-_", ' ') gives "a b c". An empty string_chars
        /// returns the input unchanged.
        /// </summary>
        public static string string_replace_characters_with(string string_to_check, string string_chars, char char_to_set)
        {
            string x = string_to_check;
            foreach (char c in string_chars)
            {
                x = x.Replace(c, char_to_set);
            }
            return x;
        }

        /// <summary>
        /// Collapses each run of chsep into one replace_with placed just before the next other
        /// character. Tracing "a  b" with ' ' and ';': 'a' is kept, the first space is followed by
        /// a space and is dropped, the second is followed by 'b' and emits ';', giving "a;b". A
        /// leading run also emits one replace_with ("  a" gives ";a"), but a trailing run emits
        /// nothing ("a  " gives "a"), because the last character has no successor.
        /// </summary>
        public static string string_replace_char_continuos(string str, char chsep, char replace_with)
        {
            string retstr = "";
            char[] array = str.ToCharArray();
            List<char> listchars = new List<char>();
            for (int i = 0; i < array.Length; i++)
            {
                // The bound keeps array[i + 1] inside the array; for the last character only the
                // keep-or-drop test below runs.
                if (i < array.Length - 1)
                {
                    if (array[i] == chsep && array[i + 1] != chsep)
                    {
                        listchars.Add(replace_with);
                    }
                }
                if (array[i] != chsep) { listchars.Add(array[i]); }
            }

            foreach (char c in listchars)
            {
                retstr = retstr + c;
            }
                
            return retstr;
        }

        /// <summary>
        /// Replaces singlechar with replace_with wherever it is directly followed by a different
        /// character, so only the last of a run changes and the final character is never touched.
        /// Tracing "a;;b;c" with ';' and ',': index 2 precedes 'b' and index 4 precedes 'c', giving
        /// "a;,b,c". Strings shorter than two characters come back unchanged.
        /// </summary>
        public static string string_replace_char_single(string str, char singlechar, char replace_with)
        {
            char[] array = str.ToCharArray();
            string retstr = "";
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i-1] != array[i] && array[i-1] == singlechar)
                {
                    array[i-1] = replace_with;
                }
            }
            for (int i = 0; i < array.Length; i++) { retstr = retstr + array[i]; }
            return retstr;
        }


        /// <summary>
        /// Normalizes a text line: characters with code 186 become Csep, characters with code 196
        /// are dropped, and all other characters are copied. With remove_inifin the first and last
        /// characters are cut off first; a line shorter than two characters then makes Substring
        /// throw, and there is no catch here. remove_space deletes every space, and
        /// replace_space_continuous collapses space runs into Csep through
        /// string_replace_char_continuos, e.g. "a  b" with ';' gives "a;b".
        /// </summary>
        public static string string_replace_charTab_formatoWin(string line, char Csep, bool remove_space, bool replace_space_continuous, bool remove_inifin)
        {
            string _retshit = "";
            if (remove_inifin)
            {
                line = line.Substring(1, line.Length - 2).Trim();
            }
                
            char[] array = line.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                int icar = array[i];
                if (icar == 186) { array[i] = Csep; }
                if (icar != 196)
                {
                    if (icar > 180 && icar != 186 && icar != 196) { line = ""; }
                    _retshit = _retshit + array[i].ToString();
                }
            }

                // Space removal runs before collapsing, so with both flags set no spaces remain
                // and the collapse step has nothing to replace.
                if (remove_space == true)
                {
                    _retshit = _retshit.Replace(" ", "");
                }
                if (replace_space_continuous == true)
                {
                    _retshit = string_replace_char_continuos(_retshit.Trim(), ' ', Csep);
                }
                
            return _retshit;
        }


        /// <summary>
        /// Splits line on CharSeparator after optional cleanup: remove_first drops the first
        /// character whatever it is, remove_last trims the end, and repl_continuos collapses runs
        /// of ChrContinuos into CharSeparator. Tracing "[a  b]" with chr_firstlast "]", both
        /// removals, ' ' and ';': "a  b]", then "a  b", then "a;b", giving {"a", "b"}. An empty
        /// chr_firstlast disables both removals.
        /// </summary>
        public static string[] string_to_array_str(string line, bool repl_continuos, char ChrContinuos, char CharSeparator, bool remove_first, bool remove_last, string chr_firstlast)
        {
            string[] Array_String = null;
            try
            {
                string line_temp = line;
                if (remove_first == true && chr_firstlast != "") { line_temp = line_temp.Substring(1, line_temp.Length - 1).Trim(); }
                // This removes chr_firstlast.Length characters from the end.
                if (remove_last == true && chr_firstlast != "") { line_temp = line_temp.Substring(0, line_temp.Length - chr_firstlast.Length).Trim(); }
                line_temp = line_temp.Trim();
                if (repl_continuos == true) { line_temp = string_replace_char_continuos(line_temp, ChrContinuos, CharSeparator); }
                Array_String = line_temp.Split(CharSeparator);

            }
            catch { }
            // Null is returned when anything throws, e.g. a null line or a line too short for the
            // removals, so callers must test for it.
            return Array_String;
        }


        /// <summary>
        /// Rewrites a DXF file line by line, replacing each line that is exactly "_USER" with
        /// "ANSI31" and copying all others unchanged. Output goes to a temporary file in the source
        /// folder, which File.Replace then moves over file_dxf_dest, or over the source when
        /// file_dxf_dest is "". A missing source returns at once and any failure is swallowed; the
        /// return value is "" in every case.
        /// </summary>
        public static string dxf_correggi_file(string file_dxf_orig, string file_dxf_dest, int opt)
        {
            string ret_str = "";
            if (System.IO.File.Exists(file_dxf_orig) == false) { return ""; }
            FileInfo _aFileInfo = new FileInfo(file_dxf_orig);
            string _pathfile = (_aFileInfo.DirectoryName);
            // Every ".dxf" in the name is removed, case-sensitively, before the suffix is added,
            // e.g. "pianta.dxf" becomes "pianta_tmp.dxf".
            string _filename_tmp = _aFileInfo.Name.Replace(".dxf","") + "_tmp.dxf";
            string _file_dxf_tmp = System.IO.Path.Combine(_pathfile, _filename_tmp); 

            try
            {
                using (StreamReader sr = File.OpenText(file_dxf_orig))
                {
                    using (StreamWriter sw = new StreamWriter(_file_dxf_tmp))
                    {
                        String line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            // The comparison is on the whole line, so a line with surrounding
                            // spaces or other text is copied as is.
                            if (line == "_USER"){ line = "ANSI31";}
                            sw.WriteLine(line);
                        }
                    }
                }
                // File.Replace needs the destination to exist; if it does not, it throws, the
                // empty catch swallows it and the temporary file stays next to the source. The
                // using blocks have closed both streams before this runs.
                if (file_dxf_dest == "") { System.IO.File.Replace(_file_dxf_tmp, file_dxf_orig, null); }
                else { System.IO.File.Replace(_file_dxf_tmp, file_dxf_dest, null); }
            }
            catch (System.Exception ex) { }

            return ret_str;
        }




        /// <summary>
        /// Sets the text of the single node whose Name equals tag, searching the whole tree. Null
        /// TV, empty tag or empty new_text return false. When no name matches, the selected node is
        /// used instead if its Tag text equals tag; when two or more nodes share the name nothing
        /// changes and false is returned.
        /// </summary>
        public static bool TreeView_Node_update_text(TreeView TV, string tag, string new_text)
        {
            if (TV == null) { return false; }
            if (tag == "") { return false; }
            if (new_text == "") { return false; }
            if (TV.SelectedNode != null) { string stop = TV.SelectedNode.Name; }
            // Nodes.Find with true matches the Name key at every depth, not the Tag; the fallback
            // below is the only place Tag is compared.
            TreeNode[] array_nodi = TV.Nodes.Find(tag, true);
            if (array_nodi == null) { return false; }
            if (array_nodi.GetLength(0) == 0)
            {
                if (TV.SelectedNode != null)
                {
                    if (TV.SelectedNode.Tag.ToString() == tag)
                    {
                        TV.SelectedNode.Text = new_text;
                        TV.Refresh();
                        return true;
                    }
                }
                return false;
            }
            if (array_nodi.GetLength(0) > 1) { return false; }
            array_nodi[0].Text = new_text;
            TV.Refresh();
            return true;
         }

        /// <summary>
        /// Returns the first node, in top-down order, whose Tag text equals tag, looking at most
        /// four levels deep; deeper nodes are never found. The children of a first- or second-level
        /// node are searched only when that node itself has a Tag, while top-level nodes are always
        /// descended. A null TV throws inside the try and gives null, as does no match.
        /// </summary>
        public static TreeNode TV1_find_nodo(TreeView TV, string tag)
        {
            try
            {
                foreach (TreeNode tnTop in TV.Nodes)
                {
                    if (tnTop.Tag != null)
                    {
                        if (tnTop.Tag.ToString() == tag) { return tnTop; }
                    }
                    if (tnTop.Nodes.Count > 0)
                    {
                        foreach (TreeNode tnFirstLevel in tnTop.Nodes)
                        {
                            if (tnFirstLevel.Tag != null)
                            {
                                if (tnFirstLevel.Tag.ToString() == tag) { return tnFirstLevel; }

                                if (tnFirstLevel.Nodes.Count > 0)
                                {
                                    foreach (TreeNode tnSecondLevel in tnFirstLevel.Nodes)
                                    {
                                        if (tnSecondLevel.Tag != null)
                                        {
                                            if (tnSecondLevel.Tag.ToString() == tag) { return tnSecondLevel; }

                                            if (tnSecondLevel.Nodes.Count > 0)
                                            {
                                                foreach (TreeNode tnThirdLevel in tnSecondLevel.Nodes)
                                                {
                                                    if (tnThirdLevel.Tag != null)
                                                    {
                                                        if (tnThirdLevel.Tag.ToString() == tag) { return tnThirdLevel; }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return null;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Same four-level search as TV1_find_nodo, with the same Tag-dependent descent, but the
        /// found node also becomes TV.SelectedNode before it is returned; with no match the
        /// selection is left alone.
        /// </summary>
        public static TreeNode TV1_seleziona_nodo(TreeView TV, string tag)
        {
            try
            {
                foreach (TreeNode tnTop in TV.Nodes)
                {
                    if (tnTop.Tag != null)
                    {
                        if (tnTop.Tag.ToString() == tag) { TV.SelectedNode = tnTop; return tnTop; }
                    }
                    if (tnTop.Nodes.Count > 0)
                    {
                        foreach (TreeNode tnFirstLevel in tnTop.Nodes)
                        {
                            if (tnFirstLevel.Tag != null)
                            {
                                if (tnFirstLevel.Tag.ToString() == tag) { TV.SelectedNode = tnFirstLevel; return tnFirstLevel; }

                                if (tnFirstLevel.Nodes.Count > 0)
                                {
                                    foreach (TreeNode tnSecondLevel in tnFirstLevel.Nodes)
                                    {
                                        if (tnSecondLevel.Tag != null)
                                        {
                                            if (tnSecondLevel.Tag.ToString() == tag) { TV.SelectedNode = tnSecondLevel; return tnSecondLevel; }

                                            if (tnSecondLevel.Nodes.Count > 0)
                                            {
                                                foreach (TreeNode tnThirdLevel in tnSecondLevel.Nodes)
                                                {
                                                    if (tnThirdLevel.Tag != null)
                                                    {
                                                        if (tnThirdLevel.Tag.ToString() == tag) { TV.SelectedNode = tnThirdLevel; return tnThirdLevel; }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return null;
            }
            catch { }
            return null;
        }


        /// <summary>
        /// Appends a testo element holding testo to XParent and returns it, or null when XParent is
        /// null. class and style are always written, even when empty; size only when positive,
        /// newpage only when it is "1", and align only when not empty. The element is created from
        /// XParent.OwnerDocument so that it can be appended to XParent, which changes that document
        /// directly.
        /// </summary>
        public static XmlNode stampa_xml_addText(string testo, ref XmlNode XParent, string newpage, string classe, int size = 0, string style = "", string align = "", string extra = "", string borders = "")
        {
            if (XParent == null) { return null; }
            XmlNode XTesto = XParent.OwnerDocument.CreateElement("testo");
            XParent.AppendChild(XTesto);
            XTesto.InnerText = testo;
            ((XmlElement)XTesto).SetAttribute("class", classe);
            ((XmlElement)XTesto).SetAttribute("style", style);
            if (size > 0) { ((XmlElement)XTesto).SetAttribute("size", size.ToString()); }
            if (newpage == "1") { ((XmlElement)XTesto).SetAttribute("newpage", newpage); }
            if (align != "") { ((XmlElement)XTesto).SetAttribute("align", align); }
            return XTesto;
        }

        /// <summary>
        /// Reduces a table to its header rows plus one data row: the first row after the header
        /// whose column pos_cmb holds num_comb_crit as text. E.g. rows_header 2, pos_cmb 0 and
        /// num_comb_crit 5 give a three-row table of both header rows and the first row starting
        /// with "5". If no row matches, the last row of the result stays all null. On an exception
        /// a message is shown and the original table is returned.
        /// </summary>
        public static string[,] ArrData_Tabulato_sintesi(string[,] ArrData, int rows_header, int num_comb_tabnew, int num_comb_crit, int pos_cmb)
        {
            if (ArrData == null) { return null; }
            int cols, rows;
            cols = ArrData.GetLength(1);
            rows = ArrData.GetLength(0);


            // A num_comb_tabnew of 0, a column index past the end or a negative criterion returns
            // the input array itself, not a copy.
            if (num_comb_tabnew == 0) { return ArrData; }
            if (pos_cmb >= cols) { return ArrData; }
            if (num_comb_crit < 0) { return ArrData; }

            try
            {
                // Forcing 1 means any non-zero num_comb_tabnew yields exactly one data row.
                num_comb_tabnew = 1;
                int rows_new = rows_header + num_comb_tabnew;
                string[,] nuArrData = new string[rows_new, cols];
                int x;
                for (int i = 0; i < rows; i++)
                {
                    if (i < rows_header)
                    {
                        for (int j = 0; j < cols; j++)
                        {
                            nuArrData[i, j] = ArrData[i, j];
                        }
                    }
                    else
                    {
                        // The match is a string comparison, so "05" or " 5" in the cell does not
                        // match 5; break keeps only the first match.
                        if (ArrData[i, pos_cmb] == num_comb_crit.ToString())
                        {
                            for (x = 0; x < cols; x++)
                            {
                                nuArrData[(rows_header + 0) + 0, x] = ArrData[i, x];
                            }
                            break;
                        }
                    }
                }
                return nuArrData;
            }
            catch (Exception ex)
            { MessageBox.Show("Errore in fase di generazione del tabulato di verifica per solo inviluppo dei carichi.\n\nVerrà stampato il tabulato integrale per tutte le combinazioni di verifica.\n\nErrore:\n" + ex.Message); }
            return ArrData;
        }

        public static string[] string_split(string str, string sep)
        {
            string[] v = new string[1];
            List<string> vv = new List<string>();
            for (int i = 0; i < str.Length - sep.Length; i++)
            { }


            return v;
        }



        /// <summary>
        /// Builds a new connector from an anchor: d, L and numero_elementi are copied, numero only
        /// when bnumero is true, and tipo is set to 4, which connettore_Ares treats as a threaded
        /// bar. A positive L argument overrides the anchor length. The anchor is only read.
        /// </summary>
        public static clConnettore connettore_from_tirafondo(ref clTirafondo tirafondo, bool bnumero, double L)
        {
            clConnettore conn = new clConnettore();
            conn.d = tirafondo.d;
            if (bnumero == true)
            { conn.numero = tirafondo.numero; }
            // The class is the anchor's acciaio_classe minus 3, floored at 0: 5 gives 2, 2 gives
            // 0.
            conn.classe = Math.Max(tirafondo.acciaio_classe - 3, 0);
            conn.tipo = 4;
            conn.L = tirafondo.L;
            if (L > 0)
            { conn.L = L; }
            conn.numero_elementi = tirafondo.numero_elementi;
            return conn;

        }
        /// <summary>
        /// Checks and rewrites connector references in the list, in up to three passes, and returns
        /// the warnings gathered; a null or empty list gives an empty result. The first two passes,
        /// enabled by b_crea_liste and b_verifica_lista, rebuild each riferimenti_conn array; the
        /// last always checks each single riferimento_conn and, with b_copia, copies data from the
        /// referenced connector under the b_descr to b_parametri flags.
        /// </summary>
        public static List<string> connettori_verifica_riferimenti(List<clConnettore> ListConnettori, bool b_crea_liste, bool b_verifica_lista, bool b_copia, bool b_descr, bool b_distanze, bool b_resist, bool b_foratura, bool b_parametri)
        {
            List<string> ListErrori = new List<string>();
            if (ListConnettori == null) { return ListErrori; }
            if (ListConnettori.Count == 0) { return ListErrori; }
            // Each connector gets riferimenti_conn = 0 followed by the numbers of all other
            // connectors with a non-zero number, in list order; e.g. numbers 1, 2, 3 give
            // connector 2 the array {0, 1, 3}. Connectors sharing its own number are left out.
            if (b_crea_liste == true)
            { //Riempie con i numeri dei connettori di riferimento i connettori "madre"
              //Riferimento connettori è direttamente collegato
                try
                {
                    List<int> ListConnRif;
                    foreach (clConnettore con in ListConnettori)
                    {
                        ListConnRif = new List<int>();
                        for (int i = 0; i < ListConnettori.Count; i++)
                        {
                            if (ListConnettori[i].numero != con.numero && ListConnettori[i].numero != 0)
                            {
                                ListConnRif.Add(ListConnettori[i].numero);
                            }
                        }
                        // Slot 0 is always 0 and the references start at index 1, so the length is
                        // the count plus one.
                        con.riferimenti_conn = new int[ListConnRif.Count + 1];
                        con.riferimenti_conn[0] = 0;
                        int j = 1;
                        foreach (int i in ListConnRif)
                        {
                            con.riferimenti_conn[j] = i;
                            j = j + 1;
                        }
                    }
                }
                catch (Exception ex) { MessageBox.Show("Errore in fase di verifica lista connettori di riferimento:\n" + ex.Message); }
            }

            //Riempie con i numeri dei connettori di riferimento i connettori "madre" indirettamente collegati
            if (b_verifica_lista == true)
            {
                // Keeps only entries that are non-zero, differ from the connector's own number and
                // are found in the list, then rebuilds the array with the same leading 0.
                // riferimenti_conn must already exist for every connector; a null array throws,
                // the message is shown and the remaining connectors are skipped.
                try
                {
                    List<int> ListConnRif;
                    foreach (clConnettore con in ListConnettori)
                    {
                        ListConnRif = new List<int>();
                        for (int i = 0; i < con.riferimenti_conn.Length; i++)
                        {
                            if (con.riferimenti_conn[i] != 0 && con.riferimenti_conn[i] != con.numero)
                            {
                                // A null result is treated as no such connector and drops the
                                // entry.
                                clConnettore conn_rif = func_find_connettore("", con.riferimenti_conn[i], ref ListConnettori);
                                if (conn_rif != null)
                                {
                                    ListConnRif.Add(con.riferimenti_conn[i]);
                                }
                            }
                        }
                        con.riferimenti_conn = new int[ListConnRif.Count + 1];
                        con.riferimenti_conn[0] = 0;
                        int j = 1;
                        foreach (int i in ListConnRif)
                        {
                            con.riferimenti_conn[j] = i;
                            j = j + 1;
                        }
                    }
                }
                catch (Exception ex) { MessageBox.Show("Errore in fase di verifica lista connettori di riferimento:\n" + ex.Message); }
            }


            try
            {
                // j holds con.tv across copia_da_connettore so the connector keeps its own tv
                // after copying.
                int j;
                // References to self are cleared, and unknown ones are cleared with a warning. For
                // a mutual pair only the first connector in list order is cleared: once A,
                // pointing at B, is reset, B no longer sees a back-reference, so B keeps its
                // reference to A and, with b_copia, copies from A.
                foreach (clConnettore con in ListConnettori)
                {
                    if (con.riferimento_conn == con.numero) { con.riferimento_conn = 0; }
                    if (con.riferimento_conn > 0)
                    {
                        clConnettore conn_rif = func_find_connettore("", con.riferimento_conn, ref ListConnettori);
                        if (conn_rif == null)
                        {
                            ListErrori.Add("Nessun riferimento trovato per il connettore " + con.descrizione);
                            con.riferimento_conn = 0;
                        }
                        else
                        {
                            // When the referenced connector's own riferimento_conn points back to
                            // this connector, this is reported as circular and the reference is cleared.
                            if (conn_rif.riferimento_conn == con.numero)
                            {
                                ListErrori.Add("Riferimento circolare tra i connettori " + con.descrizione + " e " + conn_rif.descrizione + ".\n il riferimento del connettore " + con.descrizione + " verrà ignorato");
                                con.riferimento_conn = 0;
                            }
                            else if (b_copia == true && con.riferimento_conn > 0)
                            { j = con.tv; con.copia_da_connettore(ref conn_rif, b_descr, b_distanze, b_resist, b_foratura, b_parametri); con.tv = j; }
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show("Errore in fase di verifica connettori di riferimento:\n" + ex.Message); }
            return ListErrori;
        }

        /// <summary>
        /// Returns dist_centrale_file, or 0 when the connector is null, foratura_circolare_opt is
        /// above 1, dist_centrale_file is not positive, or the count in question is below 2 or
        /// func_is_dispari returns 1 for it. opt_a2_a1 equal to 1 tests numero_file_trasv; any
        /// other value tests numero_file_long.
        /// </summary>
        public static double connettore_calcola_extra_dist_centrale(ref clConnettore connettore, int opt_a2_a1)
        {
            if (connettore == null) { return 0; }
            if (connettore.foratura.foratura_circolare_opt > 1) { return 0; }
            if (connettore.foratura.dist_centrale_file <= 0) { return 0; }
            if (opt_a2_a1 == 1)
            {
                if (connettore.foratura.numero_file_trasv < 2) { return 0; }
                if (func_is_dispari(connettore.foratura.numero_file_trasv) == 1) { return 0; }
                return connettore.foratura.dist_centrale_file;
            }
            else
            {
                if (connettore.foratura.numero_file_long < 2) { return 0; }
                if (func_is_dispari(connettore.foratura.numero_file_long) == 1) { return 0; }
                return connettore.foratura.dist_centrale_file;
            }
        }

        /// <summary>
        /// Returns ksi·π·d²/4. Types other than 0 and 4 use ksi 1; for those two ksi is 0.75 by
        /// default, 0.78 for d 16, 20 or 24, 0.8 for 22 or 27 and 0.82 from 30 upward. E.g. tipo 4,
        /// d 20 gives 0.78 × 314.16 ≈ 245.04, while tipo 1 with the same d gives ≈ 314.16.
        /// </summary>
        public static double connettore_Ares(int tipo, double d)
        {
            //Tipo: 0,4 => barra filettata
            double ksi = 1;
            if (tipo == 0 || tipo == 4)
            { //barra filettata
                ksi = 0.75;
                // The d checks are exact double equality, so 20.0 matches but 19.99 keeps 0.75.
                if (d == 16 || d == 20 || d == 24) { ksi = 0.78; }
                if (d == 22 || d == 27) { ksi = 0.8; }
                if (d >= 30) { ksi = 0.82; }
            }
            double r_ret = ksi * d * d * Math.PI / 4;
            return r_ret;
        }
        /// <summary>
        /// Regenerates foratura.Fori. With foratura_circolare_opt above 1 the holes come from
        /// imposta_Fori_raggiere at foratura.Pin and the other arguments are ignored. Otherwise
        /// holes are laid out in numero_file_long rows starting at Pin, stepping passo_trasv along
        /// alfa_trasv_file between rows and passo_long along alfa_fila within a row, then
        /// optionally mirrored about X and Y before calcola_fori_dmax_alfamax runs on the full
        /// list.
        /// </summary>
        public static void foratura_calcola_fori(ref clForatura foratura, double Lmax_fila, double[] Pin, double alfa_fila, double alfa_trasv_file, double dist_simm_X, double dist_simm_Y, ref AxVDPro VD)
        {
            if (foratura == null) { return; }
            foratura.Fori.Clear();
            clForo foro = new clForo();

            if (foratura.foratura_circolare_opt > 1) { foratura.imposta_Fori_raggiere(foratura.Pin,0); return;  }


            double xbaric = 0; double ybaric = 0;
            double[] Q = new double[2];

            //Calcola lo sfasamento as necessario
            double sfalsamento = 0;
            double sfalsamento_trasv = 0;
            // d_long_pre is half of passo_long unless scost_fila is positive, and the stagger
            // value is half of that: passo_long 80 gives 20. sfalsamento_file 1 stores it in
            // sfalsamento, 2 in sfalsamento_trasv; these only decide below whether a row loses a
            // hole, while the shift actually applied to rows is passolong / 2.
            double d_long_pre = foratura.passo_long / 2;
            if (foratura.scost_fila > 0) { d_long_pre = foratura.scost_fila; }
            if (foratura.sfalsamento_file == 1)
            { sfalsamento = d_long_pre / 2; }
            if (foratura.sfalsamento_file == 2)
            { sfalsamento_trasv = d_long_pre / 2; }

            double[] Pfila = new double[2] { Pin[0], Pin[1] };
            double[] P2;
            // A zero Lmax_fila is replaced by 10000 so the row-length check below still has a
            // bound.
            if (Lmax_fila == 0) { Lmax_fila = 10000; }
            double sfalsamento_filetrasv; double xbar = 0; double ybar = 0;
            double passolong = foratura.passo_long; double passotrasv = foratura.passo_trasv / Math.Sin(alfa_trasv_file - alfa_fila);
            int i;
            sfalsamento_filetrasv = sfalsamento_trasv;
            double xlav; double ylav;
            // From row numero_file_long / 2 onward, each row is pushed a further
            // dist_centrale_file along alfa_trasv_file when func_is_dispari gives 0 for the row
            // count and the value is not -1. E.g. 4 rows, passo_trasv 50 and dist_centrale_file 20
            // give row offsets 0, 50, 120 and 170.
            double dist_centr = 0; int num_file_dist_centr = foratura.numero_file_long / 2;
            if (foratura.numero_file_long > 1)
            {
                if (func_is_dispari(foratura.numero_file_long) == 0)
                {
                    if (foratura.dist_centrale_file != -1) { dist_centr = foratura.dist_centrale_file; }
                }
            }
            // file_uguali 0 is overridden to 1 when func_is_dispari gives 0 for numero_file_long
            // or numero_file_trasv is below 2; with 1 every row gets the same number of holes.
            int opt_file_uguale = foratura.file_uguali;
            if (opt_file_uguale == 0)
            {
                if (func_is_dispari(foratura.numero_file_long) == 0 || foratura.numero_file_trasv <2) { opt_file_uguale = 1; }
            }
            double dd;int numfiletrasv; double dxbarx; double dxbary;
            for (i = 0; i < foratura.numero_file_long; i++)
            {
                sfalsamento_filetrasv = sfalsamento_trasv;
                dd = (func_converti_string_to_db(i.ToString()) / 2);
                if (func_is_dispari(i) == 1) { sfalsamento_filetrasv = sfalsamento; } //Caso in cui la fila è dispari (e quindi bisogna sfasare le file trasv'
                // A row whose stagger value is positive loses one hole when opt_file_uguale is 0,
                // e.g. 5 holes become 4; the stagger value is sfalsamento for rows where
                // func_is_dispari(i) is 1 and sfalsamento_trasv otherwise.
                numfiletrasv = 0; if (sfalsamento_filetrasv > 0) { numfiletrasv = 1 - opt_file_uguale; }
                double distfiletrasv = i * foratura.passo_trasv;
                if (i>=num_file_dist_centr && dist_centr > 0) {distfiletrasv = i * foratura.passo_trasv + System.Math.Sign(foratura.passo_trasv) * dist_centr;}
                Pfila = geomPolar(Pin, alfa_trasv_file, distfiletrasv);
                // The shift is half of passo_long along alfa_fila: with sfalsamento_file 1 on rows
                // where func_is_dispari(i) is 1, with 2 on the others.
                if (foratura.sfalsamento_file == 1 && func_is_dispari(i) == 1)
                {
                    Pfila = geomPolar(Pfila, alfa_fila, passolong / 2);
                }
                if (foratura.sfalsamento_file == 2 && func_is_dispari(i) == 0)
                {
                    Pfila = geomPolar(Pfila, alfa_fila, passolong / 2);
                }
                // Holes are spaced passo_long apart from the row origin; the loop stops at the
                // first hole farther than Lmax_fila from it.
                for (int j = 0; j < foratura.numero_file_trasv - numfiletrasv; j++)
                {
                    dxbarx = j * passolong;
                    if (dxbarx > Lmax_fila) { break; }
                    Q = geomPolar(Pfila, alfa_fila, dxbarx);
                    foro = new clForo();
                    foro.d = foratura.d;
                    foro.numero = foratura.Fori.Count + 1;
                    // Coordinates are rounded to two decimals, and numero is the 1-based position
                    // in Fori.
                    foro.Pin = new double[2] { System.Math.Round(Q[0], 2), System.Math.Round(Q[1], 2) };
                    foro.fila = i;
                    foratura.Fori.Add(foro);
                    xbar = xbar + foro.Pin[0]; ybar = ybar + foro.Pin[1];
                }
            }
            // Mirrors only the holes created so far: the count is taken before adding, so each
            // original gets one copy at x' = dist_simm_X − x with y unchanged.
            if (dist_simm_X > 0)
            {
                numfiletrasv = foratura.Fori.Count;
                clForo foro_old = new clForo();
                for (i = 0; i < numfiletrasv; i++)
                {
                    foro_old = foratura.Fori[i];
                    foro = new clForo();
                    foro.d = foratura.d;
                    foro.numero = foratura.Fori.Count + 1;
                    foro.Pin = new double[2] { (dist_simm_X - foro_old.Pin[0]), foro_old.Pin[1] };
                    foratura.Fori.Add(foro);
                    xbar = xbar + foro.Pin[0]; ybar = ybar + foro.Pin[1];
                }
            }
            if (dist_simm_Y > 0)
            {
                // ToList takes a snapshot, so the loop does not see the holes it adds and the list
                // is not changed while enumerated. The snapshot includes the X mirrors, so with
                // both mirrors one hole at (10, 5), dist_simm_X 100 and dist_simm_Y 60 gives (10,
                // 5), (90, 5), (10, 55) and (90, 55).
                foreach (clForo fo in foratura.Fori.ToList())
                {
                    foro = new clForo();
                    foro.d = foratura.d;
                    foro.numero = foratura.Fori.Count + 1;
                    foro.Pin = new double[2] { fo.Pin[0], dist_simm_Y - fo.Pin[1]};
                    foratura.Fori.Add(foro);
                    xbar = xbar + foro.Pin[0]; ybar = ybar + foro.Pin[1];
                }
            }
            // Runs on the complete, mirrored list with the VD control.
            foratura.calcola_fori_dmax_alfamax(ref foratura.Fori,ref VD);

        }




        /// <summary>
        /// Gives every hole a third coordinate z = y·tan(alfa_x) − x·tan(alfa_y), replacing its Pin
        /// with a new three-element array. E.g. x 100, y 50, alfa_x 0 and alfa_y 0.1 rad give z ≈
        /// −10.03. A null or empty list, or both angles 0, returns early and leaves Pin with two
        /// elements. Only x and y are read, so calling again recomputes z rather than accumulating
        /// it.
        /// </summary>
        public static void foratura_calcola_z_fori_da_angoli(ref List<clForo> ListFori, double alfa_x, double alfa_y)
        {
            if (ListFori == null) { return; }
            if (ListFori.Count == 0) { return; }
            if (alfa_x == 0 && alfa_y == 0) { return; }
            double vseno_x, vcos_x, vseno_y, vcos_y; 
            vseno_x = Math.Sin(alfa_x); vcos_x = Math.Cos(alfa_x);
            vseno_y = Math.Sin(alfa_y); vcos_y = Math.Cos(alfa_y);

            double x, y, z;
            double t_y = Math.Tan(alfa_y);double t_x = Math.Tan(alfa_x);
            foreach (clForo foro in ListFori)
            {
                x = foro.Pin[0]; y = foro.Pin[1];
                z = y * t_x - x * t_y;
                foro.Pin = new double[3] {x,y,z};
            }
        }




        /// <summary>
        /// Returns the four corners of a b-by-h rectangle from Pin, counterclockwise for positive b
        /// and h, with the top right raised by dzfin and the top left by dzin. E.g. Pin (0, 0), b
        /// 100, h 200, dzin 10, dzfin 0 give (0, 0), (100, 0), (100, 200), (0, 210). A Pin that is
        /// null or too short throws inside the try and the list is returned empty.
        /// </summary>
        public static List<double[]> func_return_list_punti_rect(double[] Pin, double b, double h,
            double dzin, double dzfin)
        {
            List<double[]> ListPoints = new List<double[]>(); double[] Pnew = new double[2];
            //Calcola i punti per la geometria del profilo
            double dx = 0; double dy = 0;
            try
            {
                // The first point is a fresh array, so later changes to Pin do not alter the list.
                Pnew = new double[2] { Pin[0], Pin[1] };
                ListPoints.Add(Pnew);
                dx = Pnew[0] + b; dy = Pin[1];
                ListPoints.Add(new double[2] { dx, dy });
                dy = dy + h;
                ListPoints.Add(new double[2] { dx, dy + dzfin });
                dx = Pin[0];
                ListPoints.Add(new double[2] { dx, dy + dzin });
            }
            catch { }
            return ListPoints;
        }

    }
}
