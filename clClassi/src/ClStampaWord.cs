/*
 * Launches Word on a given file and reports which Word release is installed, and holds print
 * settings, document paths, Word style names and a message list for other code to fill and read.
 * GetOfficeVersion starts its own hidden Word instance and shuts it down again before returning.
 * OpenMicrosoftWord is static and private, so it shares no state with the instance members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace clClassi
{
    public class ClStampaWord
    {
        public FileInfo FInfo;
        /// <summary>
        /// Hands the path to WINWORD.EXE as its whole argument string and returns at once, without
        /// waiting for Word to exit.
        /// </summary>
        static void OpenMicrosoftWord(string f)
        {
            ProcessStartInfo ps = new ProcessStartInfo();

            ps.FileName = "WINWORD.EXE";
            ps.Arguments = f;
            Process.Start(ps);
        }
        /// <summary>
        /// Returns "none" if Word cannot be created or any later step throws, because the catch is
        /// empty; otherwise maps the version string to a release name, e.g. "12.0" gives "2007",
        /// and any string not listed gives "Too Old!".
        /// </summary>
        public string GetOfficeVersion()
        {
            string version = string.Empty;

            version = "none";

            try
            {
                Microsoft.Office.Interop.Word.Application objWordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
                objWordApp.Visible = false;

                switch (objWordApp.Version.ToString())
                {
                    case "7.0":
                        version = "95";
                        break;
                    case "8.0":
                        version = "97";
                        break;
                    case "9.0":
                        version = "2000";
                        break;
                    case "10.0":
                        version = "2002";
                        break;
                    case "11.0":
                        version = "2003";
                        break;
                    case "12.0":
                        version = "2007";
                        break;
                    case "14.0":
                        version = "2010";
                        break;
                    default:
                        version = "Too Old!";
                        break;
                }
                // Quitting with save set to false closes the hidden instance without saving, and
                // Missing fills the remaining optional arguments.
                object save = false;
                object missing = System.Reflection.Missing.Value;
                objWordApp.Quit(ref save, ref missing, ref missing);
                objWordApp = null;

            }
            catch
            { }
            return version;
        }
        /// <summary>
        /// Each instance gets its own settings object, starting from the defaults in
        /// clStampaSetting.
        /// </summary>
        public clStampaSetting StampaSetting = new clStampaSetting();
        public string DirDoc = "";
        public string fileXML = "";
        public object styleHeading1 = "Titolo 1";
        public object styleHeading2 = "Titolo 2";
        public object styleHeading3 = "Titolo 3";
        public object styleNormal = "Normale";
        public List<string> Messaggi = new List<string>();
    }
}
