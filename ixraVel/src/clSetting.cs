/*
 * Keeps the program's settings in one mutable object with built-in defaults and stores them as one
 * "settings" XML element through xml_write and xml_read. Boolean flags are stored as "1"/"0".
 * Arrays are joined with '|' by clFunctionsGen.Array_to_string and split on '|' when read.
 * Dimension styles are child stile_quota elements under a Stili_quote node, and each one is
 * handled by clStile_quota's own write/read pair. Reading changes only fields whose attribute is
 * present, so defaults survive partial files. Stili_quote is also filled by imposta_dimstyles_VD,
 * which matches entries to VDPro dimension styles by name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;



using System.Xml;

namespace ixraVel
{
    public class clSetting
    {
        public string filename_ArchivioLegno = "ArchivioLegno.xml";
        /// <summary>
        /// Written as "1" or "0"; on read, any stored value other than "0" makes the flag true.
        /// </summary>
        public bool VerAuto = true;
        public bool SaveAuto = true;
        public int SaveAutoStep = 5;
        public int VerAutoStep = 5;

        public bool ReportAuto = true;
        /// <summary>
        /// Neither xml_write nor xml_read touches this field or kNg.
        /// </summary>
        public double cForze = 1;
        public string kNg = "kN";

        public double Toll_fili_auto = 200;

        public string ArchivioLegno_std_name = "ArchivioLegno.xml"; // (per le diffrenti lingue)

        public string ArchivioFolder = "files";

        /// <summary>
        /// Stored under the short attribute name chkDir.
        /// </summary>
        public int controllo_directory = 1;

        /// <summary>
        /// Stored under the short attribute name UNS.
        /// </summary>
        public int unioni_numerazione_start = 1;

        /// <summary>
        /// Stored under the short attribute name tvpmn.
        /// </summary>
        public int tv_pareti_max_num = 50;

        //tavole dxf
        public double tavole_dxf_scala = 100;
        public double tavole_dxf_scala_piante = 100;
        /// <summary>
        /// xml_read replaces this array only when the stored '|' list parses to exactly two
        /// numbers; otherwise the current array stays.
        /// </summary>
        public double[] tavole_dxf_testata_dim = new double[2];
        public string[] tavole_dxf_opt_assemblaggio_arr = new string[] { "unica", "per piani" };
        public int tavole_dxf_opt_pianta_fili = 1;
        public int tavole_dxf_opt_pianta_piano = 1;
        public double tavole_dxf_scala_tabelle_secondarie = 100;
        /// <summary>
        /// imposta_text_style_arr can grow this array. xml_read replaces it with the split
        /// attribute, so afterwards its length equals the number of '|' parts: "a|b|c" gives 3.
        /// </summary>
        public string[] dxf_text_styles = new string[] { "", "" };
        //dimStyle
        public double dxf_text_H1_main = 60;
        public double dxf_text_H2_main = 40;
        public double dxf_text_H3_main = 30;
        public double dxf_text_H4_main = 10;
        public double dxf_text_H1_sec = 50;
        public double dxf_text_H2_sec = 30;
        public double dxf_text_H3_sec = 20;
        /// <summary>
        /// Looked up by exact, case-sensitive nome; when names repeat, the first entry in list
        /// order wins.
        /// </summary>
        public List<clStile_quota> Stili_quote = new List<clStile_quota>();
        public string dxf_symbol_deg = "°";
        public string dxf_symbol_fi = "%%248";

        public string[] tavole_dxf_formati = new string[] { "utente", "A0", "A1", "A2", "A3", "A4", "lineare" };
        public int tavole_dxf_rot = 1;
        public int tavole_dxf_bordo = 1;
        public double tavole_dxf_margini = 10;
        public double[] tavole_dxf_dim = new double[2];
        public double[] tavole_dxf_distexe = new double[] { 50, 50 };
        public double tavole_dxf_Htext = 200;
        public int tavole_dxf_esplodi_dxf = 1;
        /// <summary>
        /// These fields have no initializer, so they start at 0 until xml_read sets them.
        /// </summary>
        public int tavole_dxf_testata_pos;
        public int tavole_dxf_opt_assemblaggio;
        public int tavole_dxf_formato;
        public double tavole_dxf_quote_Htext;
        public int dxf_Layer_Testi_color;
        /// <summary>
        /// Rows 1 to 5 hold the ISO 216 portrait sizes in millimetres for A0 to A4 (A0 is 841×1189,
        /// A4 is 210×297). Those are the same indexes the names have in tavole_dxf_formati. Row 0
        /// is zeros, and the table has six rows against seven format names.
        /// </summary>
        public double[,] tavole_dxf_dim_std = new double[,] {
                                    { 0, 0 },
                                    { 841, 1189 },
                                    { 594, 841 },
                                    { 420, 594 },
                                    { 297, 420 },
                                    { 210, 297 } };
        public string[] dxf_Layer_Testi_colors = new string[] { "default", "bianco", "nero" };
        public int dxf_auto_correct = 1;

        public int formato_stampe;
   
        /// <summary>
        /// Scans in order and returns the first non-null style whose nome equals name, compared
        /// ordinally and case-sensitively. It returns null when nothing matches, including for an
        /// empty list, so callers must check the result.
        /// </summary>
        public clStile_quota stile_quota_getbyname(string name)
        {
            foreach (clStile_quota sq in Stili_quote)
            {
                if (sq != null)
                {
                    if (sq.nome == name)
                    {
                        return sq;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Makes sure index istyles exists by growing the array to istyles+1 entries, copying the
        /// old values and leaving new slots null. For example, length 2 with istyles 4 gives length
        /// 5, keeping [0] and [1] and setting [2] to [4] to null. It never shrinks. A null array
        /// first becomes two null slots, and if the length already exceeds istyles the method
        /// returns at once.
        /// </summary>
        public void imposta_text_style_arr(int istyles)
        {
            if (dxf_text_styles == null)
            {
                dxf_text_styles = new string[2];
            }
            if (dxf_text_styles.Length > istyles)
            {
                return;
            }
            string[] arr = new string[istyles+1];
            for (int i = 0; i < dxf_text_styles.Length; i++)
            {
                arr[i] = dxf_text_styles[i];
            }
            dxf_text_styles = new string[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                dxf_text_styles[i] = arr[i];
            }
        }
        
        /// <summary>
        /// Resets the seven text heights to one of two presets. "nodi", "nodo" or "" select the
        /// smaller set, which equals the field initializers: 60/40/30/10 main and 50/30/20
        /// secondary. Any other value, including null or "Nodi" with a capital letter, selects
        /// 100/50/30/10 and 100/50/30.
        /// </summary>
        public void imposta_dxf_style_default(string global_mode)
        {
            if (global_mode == "nodi" || global_mode == "nodo" || global_mode == "")
            {
                //nodi
                dxf_text_H1_main = 60;
                dxf_text_H2_main = 40;
                dxf_text_H3_main = 30;
                dxf_text_H4_main = 10;
                dxf_text_H1_sec = 50;
                dxf_text_H2_sec = 30;
                dxf_text_H3_sec = 20;
            }
            else
            {
                //legno
                dxf_text_H1_main = 100;
                dxf_text_H2_main = 50;
                dxf_text_H3_main = 30;
                dxf_text_H4_main = 10;
                dxf_text_H1_sec = 100;
                dxf_text_H2_sec = 50;
                dxf_text_H3_sec = 30;
            }

        }
        
        /// <summary>
        /// Matches one VDPro dimension style with Stili_quote by StyleName. On a match, the stored
        /// TextDist is copied onto DStyle only when it is at least 0, and TextHeight only when it
        /// is above 0, so a stored height of 0 leaves the drawing's height as it is. With no match
        /// and bcreate true, DStyle's current values are recorded as a new entry; with bcreate
        /// false nothing changes. Every path returns 1.
        /// </summary>
        public int imposta_dimstyles_VD(ref VDProLib5.vdDimstyle DStyle, bool bcreate)
        {
            bool bStileSetting = false;
            foreach (clStile_quota sq in Stili_quote)
            {
                if (sq != null)
                {
                    // A null name is set permanently to "", so the comparison below runs without a
                    // null check.
                    if (sq.nome == null)
                    {
                        sq.nome = "";
                    }
                    if (sq.nome == DStyle.StyleName)
                    {
                        if (sq.TextDist >= 0)
                        {
                            DStyle.TextDist = sq.TextDist;
                        }
                        if (sq.TextHeight > 0)
                        {
                            DStyle.TextHeight = sq.TextHeight;
                        }
                        bStileSetting = true;
                        break;
                    }
                }
            }
            if (bStileSetting)
            {
                return 1;
            }
            if (!bcreate)
            {
                return 1;
            }
            {
                clStile_quota sq = new clStile_quota();
                sq.nome = DStyle.StyleName;
                sq.TextDist = DStyle.TextDist;
                sq.TextHeight = DStyle.TextHeight;
                Stili_quote.Add(sq);
            }
            return 1;

        }   

        /// <summary>
        /// Builds a detached "settings" element from xDoc and returns it, so the caller must append
        /// it to the document. Numbers go through ToString() with the current culture, so 2.5 can
        /// be written as "2,5" on a comma-decimal locale. Several attributes use short names
        /// (dxf101 to dxf203, UNS, chkDir, tvpmn), and xml_read looks for the same names.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xN_main;
            XmlNode xN_stili_quote;
            XmlNode xN;
            string ss;


            xN_main = xDoc.CreateElement("settings");
            ss = "1"; if (VerAuto == false) { ss = "0"; }
            ((XmlElement)xN_main).SetAttribute("VerAuto", ss);
            ss = "1"; if (SaveAuto==false) { ss = "0"; }
            ((XmlElement)xN_main).SetAttribute("SaveAuto", ss);
            ((XmlElement)xN_main).SetAttribute("SaveAutoStep", SaveAutoStep.ToString());
            ((XmlElement)xN_main).SetAttribute("VerAutoStep", VerAutoStep.ToString());
            ss = "1"; if (VerAuto == false) { ss = "0"; }
            ((XmlElement)xN_main).SetAttribute("VerAuto", ss);
            ss = "1"; ss = "1"; if (ReportAuto == false) { ss = "0"; }
            ((XmlElement)xN_main).SetAttribute("ReportAuto", ss);
            ((XmlElement)xN_main).SetAttribute("Toll_fili_auto", Toll_fili_auto.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_scala", tavole_dxf_scala.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_scala_piante", tavole_dxf_scala_piante.ToString());
            
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_testata_dim", clFunctionsGen.Array_to_string(tavole_dxf_testata_dim, "double", "|", 1));
            ((XmlElement)xN_main).SetAttribute("dxf_text_styles", clFunctionsGen.Array_to_string(dxf_text_styles, "string", "|", 1));
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_testata_pos", tavole_dxf_testata_pos.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_opt_assemblaggio", tavole_dxf_opt_assemblaggio.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_opt_pianta_fili", tavole_dxf_opt_pianta_fili.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_opt_pianta_piano", tavole_dxf_opt_pianta_piano.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_formato", tavole_dxf_formato.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_rot", tavole_dxf_rot.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_bordo", tavole_dxf_bordo.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_margini", tavole_dxf_margini.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_quote_Htext", tavole_dxf_quote_Htext.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_Htext", tavole_dxf_Htext.ToString());
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_dim", clFunctionsGen.Array_to_string(tavole_dxf_dim, "double", "|", 1));
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_distexe", clFunctionsGen.Array_to_string(tavole_dxf_distexe, "double", "|", 1));
            ((XmlElement)xN_main).SetAttribute("tavole_dxf_esplodi_dxf", tavole_dxf_esplodi_dxf.ToString());
            ((XmlElement)xN_main).SetAttribute("dxf_symbol_deg", dxf_symbol_deg);
            ((XmlElement)xN_main).SetAttribute("dxf_symbol_fi", dxf_symbol_fi);
            ((XmlElement)xN_main).SetAttribute("dxf_Layer_Testi_color", dxf_Layer_Testi_color.ToString());
            ((XmlElement)xN_main).SetAttribute("dxf_auto_correct", dxf_auto_correct.ToString());
            ((XmlElement)xN_main).SetAttribute("formato_stampe", formato_stampe.ToString());
            ((XmlElement)xN_main).SetAttribute("dxf101", dxf_text_H1_main.ToString());
            ((XmlElement)xN_main).SetAttribute("dxf102", dxf_text_H2_main.ToString());
            ((XmlElement)xN_main).SetAttribute("dxf103", dxf_text_H3_main.ToString());
            ((XmlElement)xN_main).SetAttribute("dxf104", dxf_text_H4_main.ToString());
            ((XmlElement)xN_main).SetAttribute("dxf201", dxf_text_H1_sec.ToString());
            ((XmlElement)xN_main).SetAttribute("dxf202", dxf_text_H2_sec.ToString());
            ((XmlElement)xN_main).SetAttribute("dxf203", dxf_text_H3_sec.ToString());

            ((XmlElement)xN_main).SetAttribute("UNS", unioni_numerazione_start.ToString());
            ((XmlElement)xN_main).SetAttribute("chkDir", controllo_directory.ToString());
            ((XmlElement)xN_main).SetAttribute("tvpmn", tv_pareti_max_num.ToString());
            
            // The Stili_quote child is created even when the list is empty, and styles are written
            // in list order.
            xN_stili_quote = xDoc.CreateElement("Stili_quote");
            xN_main.AppendChild(xN_stili_quote);
            foreach (clStile_quota sq in Stili_quote)
            {
                xN = sq.xml_write(ref xDoc);
                xN_stili_quote.AppendChild(xN);
            }
            return xN_main;
        }

        /// <summary>
        /// Copies attributes from a settings element onto this object, and a field changes only if
        /// its attribute exists. The whole body is one try with an empty catch. If something
        /// throws, for example a null xN or a failing converter, reading stops with no error:
        /// fields already read keep their new values and the rest stay as they were.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            try
            {
                if (xN.Attributes.GetNamedItem("ArchivioLegno_std_name") != null) { ArchivioLegno_std_name = xN.Attributes.GetNamedItem("ArchivioLegno_std_name").Value; }
                if (xN.Attributes.GetNamedItem("ArchivioFolder") != null) { ArchivioFolder = xN.Attributes.GetNamedItem("ArchivioFolder").Value; }
                string ss = "";
                if (xN.Attributes.GetNamedItem("VerAuto") != null)
                {
                    ss = xN.Attributes.GetNamedItem("VerAuto").Value;
                    VerAuto = true;
                    if (ss == "0")
                    {
                        VerAuto = false;
                    }
                }
                if (xN.Attributes.GetNamedItem("SaveAuto") != null)
                {
                    ss = xN.Attributes.GetNamedItem("SaveAuto").Value;
                    SaveAuto = true;
                    if (ss == "0")
                    {
                        SaveAuto = false;
                    }
                }
                if (xN.Attributes.GetNamedItem("SaveAutoStep") != null)
                {
                    ss = xN.Attributes.GetNamedItem("SaveAutoStep").Value;
                    SaveAutoStep = clFunctionsGen.func_converti_string_to_int(ss);
                }
                if (xN.Attributes.GetNamedItem("VerAutoStep") != null)
                {
                    ss = xN.Attributes.GetNamedItem("VerAutoStep").Value;
                    VerAutoStep = clFunctionsGen.func_converti_string_to_int(ss);
                }

                if (xN.Attributes.GetNamedItem("UNS") != null)
                {
                    ss = xN.Attributes.GetNamedItem("UNS").Value;
                    unioni_numerazione_start = clFunctionsGen.func_converti_string_to_int(ss);
                }
                if (xN.Attributes.GetNamedItem("Toll_fili_auto") != null)
                {
                    Toll_fili_auto = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Toll_fili_auto").Value);
                }
                 
                if (xN.Attributes.GetNamedItem("tavole_dxf_scala") != null)
                {
                    tavole_dxf_scala = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tavole_dxf_scala").Value);
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_scala_piante") != null)
                {
                    tavole_dxf_scala_piante = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tavole_dxf_scala_piante").Value);
                }
                // arr is reused for the three two-element arrays. For example, "297|420" replaces
                // the array, while "297" leaves the old one.
                double[] arr;
                if (xN.Attributes.GetNamedItem("tavole_dxf_testata_dim") != null) {
                    arr = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("tavole_dxf_testata_dim").Value, new char[] {'|'}, false);
                    if (arr.Length == 2) {
                        tavole_dxf_testata_dim = arr;
                    }
                }

                if (xN.Attributes.GetNamedItem("tavole_dxf_rot") != null)
                {
                    tavole_dxf_rot = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tavole_dxf_rot").Value);
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_testata_pos") != null)
                {
                    tavole_dxf_testata_pos = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tavole_dxf_testata_pos").Value);
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_opt_assemblaggio") != null)
                {
                    tavole_dxf_opt_assemblaggio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tavole_dxf_opt_assemblaggio").Value);
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_opt_pianta_fili") != null)
                {
                    tavole_dxf_opt_pianta_fili = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tavole_dxf_opt_pianta_fili").Value);
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_opt_pianta_piano") != null)
                {
                    tavole_dxf_opt_pianta_piano = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tavole_dxf_opt_pianta_piano").Value);
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_formato") != null)
                {
                    tavole_dxf_formato = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tavole_dxf_formato").Value);
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_bordo") != null)
                {
                    tavole_dxf_bordo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tavole_dxf_bordo").Value);
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_margini") != null)
                {
                    tavole_dxf_margini = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tavole_dxf_margini").Value);
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_quote_Htext") != null)
                {
                    tavole_dxf_quote_Htext = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tavole_dxf_quote_Htext").Value);
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_Htext") != null)
                {
                    tavole_dxf_Htext = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tavole_dxf_Htext").Value);
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_dim") != null) {
                    arr = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("tavole_dxf_dim").Value, new char[] {'|'}, false);
                    if (arr.Length == 2) {
                        tavole_dxf_dim = arr;
                    }
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_distexe") != null)
                {
                    arr = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("tavole_dxf_distexe").Value, new char[] { '|' }, false);
                    if (arr.Length == 2)
                    {
                        tavole_dxf_distexe = arr;
                    }
                }
                if (xN.Attributes.GetNamedItem("tavole_dxf_esplodi_dxf") != null)
                {
                    tavole_dxf_esplodi_dxf = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tavole_dxf_esplodi_dxf").Value);
                }
                if (xN.Attributes.GetNamedItem("dxf_Layer_Testi_color") != null)
                {
                    dxf_Layer_Testi_color = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("dxf_Layer_Testi_color").Value);
                }
                if (xN.Attributes.GetNamedItem("dxf_auto_correct") != null)
                {
                    dxf_auto_correct = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("dxf_auto_correct").Value);
                }
                if (xN.Attributes.GetNamedItem("dxf101") != null)
                {
                    dxf_text_H1_main = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf101").Value );
                }
                if (xN.Attributes.GetNamedItem("dxf102") != null)
                {
                    dxf_text_H2_main = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf102").Value);
                }
                if (xN.Attributes.GetNamedItem("dxf103") != null)
                {
                    dxf_text_H3_main = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf103").Value);
                }
                if (xN.Attributes.GetNamedItem("dxf104") != null)
                {
                    dxf_text_H4_main = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf104").Value);
                }
                if (xN.Attributes.GetNamedItem("dxf201") != null)
                {
                    dxf_text_H1_sec = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf201").Value);
                }
                if (xN.Attributes.GetNamedItem("dxf202") != null)
                {
                    dxf_text_H2_sec = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf202").Value);
                }
                if (xN.Attributes.GetNamedItem("dxf203") != null)
                {
                    dxf_text_H3_sec = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf203").Value);
                }
                if (xN.Attributes.GetNamedItem("dxf_symbol_deg") != null)
                {
                    dxf_symbol_deg = xN.Attributes.GetNamedItem("dxf_symbol_deg").Value;
                }
                if (xN.Attributes.GetNamedItem("dxf_symbol_fi") != null)
                {
                    dxf_symbol_fi = xN.Attributes.GetNamedItem("dxf_symbol_fi").Value;
                }
                if (xN.Attributes.GetNamedItem("formato_stampe") != null)
                {
                    // This inner try lets a bad value skip only this field instead of ending the
                    // whole read.
                    try
                    {
                        formato_stampe = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("formato_stampe").Value);
                    }
                    catch (Exception)
                    {
                    }
                }
                if (xN.Attributes.GetNamedItem("dxf_text_styles") != null)
                {
                    try
                    {
                        // Split keeps empty parts, so "" gives one empty element and "a||b" gives
                        // three.
                        dxf_text_styles = xN.Attributes.GetNamedItem("dxf_text_styles").Value.Split('|');
                    }
                    catch (Exception)
                    {
                    }

                }
                if (xN.Attributes.GetNamedItem("chkDir") != null)
                {
                    controllo_directory = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("chkDir").Value);
                }
                if (xN.Attributes.GetNamedItem("tvpmn") != null)
                {
                    tv_pareti_max_num = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tvpmn").Value);
                }


                // SelectSingleNode with a bare name finds only a direct child. Each stile_quota is
                // appended without clearing the list first, so reading twice into one object
                // duplicates entries, and name lookups then return the older one.
                XmlNode xN_stili_quote = xN.SelectSingleNode("Stili_quote");
                if (xN_stili_quote != null)
                {
                    foreach (XmlNode elem in xN_stili_quote.SelectNodes("stile_quota"))
                    {
                        clStile_quota sq = new clStile_quota();
                        sq.xml_read(elem);
                        Stili_quote.Add(sq);
                    }
                }
            }
            catch
            {
            }

        }

    }

    /// <summary>
    /// Named dimension style with a text height and a text distance, stored as one stile_quota
    /// element. The defaults 10 and 5 stay for any attribute missing on read.
    /// </summary>
    public class clStile_quota
    {
        public string nome = "";

        public double TextHeight = 10;
        public double TextDist = 5;
        
       /// <summary>
       /// Returns a detached element; clSetting.xml_write appends it under Stili_quote. Numbers are
       /// written in the current culture.
       /// </summary>
       public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xN_main = xDoc.CreateElement("stile_quota");
            ((XmlElement)xN_main).SetAttribute("nome", nome);
            ((XmlElement)xN_main).SetAttribute("TextHeight", TextHeight.ToString());
            ((XmlElement)xN_main).SetAttribute("TextDist", TextDist.ToString());
            return xN_main;
        }

        /// <summary>
        /// Present attributes overwrite the fields. If a conversion throws, the empty catch stops
        /// reading silently: a failing TextHeight leaves TextDist at its previous value.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            try
            {
                if (xN.Attributes.GetNamedItem("nome") != null) { nome = xN.Attributes.GetNamedItem("nome").Value; }
                string ss = "";
                if (xN.Attributes.GetNamedItem("TextHeight") != null)
                {
                    ss = xN.Attributes.GetNamedItem("TextHeight").Value;
                    TextHeight = clFunctionsGen.func_converti_string_to_db(ss);
                }
                if (xN.Attributes.GetNamedItem("TextDist") != null)
                {
                    ss = xN.Attributes.GetNamedItem("TextDist").Value;
                    TextDist = clFunctionsGen.func_converti_string_to_db(ss);
                }
            }
            catch
            {
            }
        }
    }
}
