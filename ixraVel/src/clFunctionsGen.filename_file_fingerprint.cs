/*
 * Builds the paths of the scratch files used by the analysis, mostly by joining a base name or
 * number with a fixed suffix in the temporary folder, and reads back node displacements, node
 * reactions and bar lists from semicolon-separated text files. It also saves and restores
 * drawing-control layer colours, copies and decrypts files, and builds a machine fingerprint for
 * the licence check. The readers share one pattern: a "node n<number>" line selects the current
 * node, and later "condizione"/"combinazione" lines are applied to that node. The writers of the
 * layer-colour file and its reader must agree on the same path, which both take from
 * filename_layers_colorstring.
 */
using System;
using System.Data;
using System.Xml;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime;
using System.Management.Instrumentation;
using System.Management;
using System.Runtime.CompilerServices;



using VDProLib5;
using AxVDProLib5;




using NorvaVio;
namespace ixraVel
{
    partial class clFunctionsGen
    {
        public static string filename_nodal_loadcases_displacements(string dirtemp, string basename) 
        {
            // An empty directory falls back to frmMain.DirTmp, so callers can pass "" to use the
            // shared temporary folder; every path builder below repeats this rule.
            if (dirtemp == "") { dirtemp = frmMain.DirTmp; }
            // The suffix is appended directly with no separator, e.g. basename "prj" gives
            // "prjlcnd.dax" inside the chosen folder.
            string filedati = basename; filedati += "lcnd.dax";
            filedati = Path.Combine(dirtemp, filedati);
            return filedati;           
        }
        public static string filename_nodal_combined_displacements(string dirtemp, string basename)
        {
            if (dirtemp == "") { dirtemp = frmMain.DirTmp; }
            string filedati = basename; filedati += "nccd.dax";
            filedati = Path.Combine(dirtemp, filedati);
            return filedati;
        }
        public static string filename_verifica_appoggi(string dirtemp, string basename)
        {
            if (dirtemp == "") { dirtemp = frmMain.DirTmp; }
            string filedati = basename; filedati += "verappdata.dax";
            filedati = Path.Combine(dirtemp, filedati);
            return filedati;
        }
        public static string filename_bar_combined_forces(string dirtemp, string basename, int bar_number)
        {
            if (dirtemp == "") { dirtemp = frmMain.DirTmp; }
            string filedati = basename;
            // The bar number is part of the name, so each bar gets its own file, e.g. basename
            // "prj" and bar 7 give "prjlccf_bar7.dax".
            filedati += "lccf_bar" + bar_number.ToString() + ".dax";
            filedati = Path.Combine(dirtemp, filedati);
            return filedati;           
        }
        public static string filename_bar_loadcases_forces(string dirtemp, string basename, int bar_number)
        {
            if (dirtemp == "") { dirtemp = frmMain.DirTmp; }
            string filedati = basename;
            filedati += "lcf_bar" + bar_number.ToString() + ".dax";
            filedati = Path.Combine(dirtemp, filedati);
            return filedati;
        }
        public static string filename_bar_loadcases_displacement(string dirtemp, string basename, int bar_number)
        {
            if (dirtemp == "") { dirtemp = frmMain.DirTmp; }
            string filedati = basename;
            filedati += "lcd_bar" + bar_number.ToString() + ".dax";
            filedati = Path.Combine(dirtemp, filedati);
            return filedati;
        }
        public static string filename_fuoco_data(string dirtemp, string basename)
        {
            if (dirtemp == "") { dirtemp = frmMain.DirTmp; }
            string filedati = basename;
            // Unlike the other suffixes this one starts with an underscore, so "prj" gives
            // "prj_firedata.dax".
            filedati += "_firedata.dax";
            filedati = Path.Combine(dirtemp, filedati);
            return filedati;
        }
        public static string filename_bar_combinated_displacement(string dirtemp, string basename, int bar_number)
        {
            if (dirtemp == "") { dirtemp = frmMain.DirTmp; }
            string filedati = basename;
            filedati += "ccd_bar" + bar_number.ToString() + ".dax";
            filedati = Path.Combine(dirtemp, filedati);
            return filedati;
        }











        public static string capriata_filename_corrispondenza_travi_beam(int capriata_num)
        {
            // These names ignore any base name and always live in frmMain.DirTmp, e.g. capriata 3
            // gives "capriata_3_ctb.dax".
            string filedati = "capriata_" + capriata_num.ToString() + "_ctb.dax";
            string s = Path.Combine(frmMain.DirTmp, filedati);
            return s;
        }

        public static string filename_capriate_stampe_xml(int capriata_num)
        {
            string filedati = "stampa_capriata_" + capriata_num.ToString() + ".xml";
            string s = Path.Combine(frmMain.DirTmp, filedati);
            return s;            
        }
        

        public static string file_images_data()
        {
            return Path.Combine(frmMain.DirTmp, "imagesdata.dax");
        }


        

        /// <summary>
        /// Sums trave.L over the list, skipping null beams and beams without a trave; a null or
        /// empty list gives 0.
        /// </summary>
        public static double ListBeams_Ltot(List<clBeam> Beams)
        {
            if (Beams== null) { return 0; }
            double L = 0;
            foreach (clBeam b in Beams) 
            {
                if (b != null)
                {
                    if (b.trave != null)
                    {
                    L += b.trave.L;
                    }
                }
            }
            return L;
        }
        /// <summary>
        /// Returns 0 when the list is null or the file is missing, and 1 after a read; the node
        /// vectors are reset before the file test, so a missing file still leaves every node with
        /// six zeros.
        /// </summary>
        public static int Nodes3D_read_displacements_from_file(ref List<clNodo3D> Nodes, string filename, int ncondcomb)
        {
            if (Nodes == null) { return 0; }
            foreach (clNodo3D n in Nodes) 
            {
                // Each node gets a fresh six-slot vector (dx, dy, dz, rx, ry, rz), so a node
                // absent from the file ends with zero displacements rather than stale ones.
                n.displacements = new double[6];
            }
            if (!System.IO.File.Exists(filename)) { return 0; }
            int num=0;
            string dx="";
            string[] dxx;
            string[] dyy;
            double numdouble = 0;

            using (StreamReader outputFile = new StreamReader(filename))
            {
                string linea = "";
                clNodo3D nodo=null;
                while (true) 
                {


                    linea = outputFile.ReadLine();
                    if (linea == null) { break; }
                    // A header line switches the current node; the text after "node n" is
                    // converted to a number and looked up in Nodes.
                    if (linea.StartsWith("node n"))
                    {
                        dx = linea.Replace("node n", "");
                        num = func_converti_string_to_int(dx);                        
                        nodo = func_Find_nodo3D(num,0,0,"", ref Nodes);                     
                    }
                    // Lines before the first header, and lines after a header whose node was not
                    // found, are skipped until the next header.
                    if (nodo == null) { continue; }

                    dxx = linea.Split(';');
                    // A header line itself also falls through here and is dropped, because its
                    // first field does not start with either prefix.
                    if (!(dxx[0].StartsWith("condizione:")||(dxx[0].StartsWith("combinazione:"))))
                    {
                        continue;
                    }
                    dx = dxx[0].Replace("condizione:", "").Replace("combinazione:", "").Trim();
                    // Only the condition or combination whose number matches ncondcomb is applied,
                    // e.g. "combinazione: 3;dx=0.1;rz=0.002" with ncondcomb 3 sets slot 0 to 0.1
                    // and slot 5 to 0.002.
                    if (dx != ncondcomb.ToString())
                    { 
                        continue; 
                    }
                    for (num = 1; num < dxx.Length; num++)
                    {
                        // Each remaining field is "key=value"; fields without '=' are skipped,
                        // keys are lower-cased so "DX" also matches, and unknown keys are ignored.
                        dyy = dxx[num].Split('=');
                        if (dyy.Length < 2) { continue; }
                        numdouble = func_converti_string_to_db(dyy[1]);
                        dx = dyy[0].ToLower();
                        if (dx == "dx") { nodo.displacements[0] = numdouble; }
                        if (dx == "dy") { nodo.displacements[1] = numdouble; }
                        if (dx == "dz") { nodo.displacements[2] = numdouble; }
                        if (dx == "rx"){ nodo.displacements[3] = numdouble; }
                        if (dx == "ry") { nodo.displacements[4] = numdouble; }
                        if (dx == "rz"){nodo.displacements[5] = numdouble;}
                    }
                }

            }
            return 1;            
        }
        
        /// <summary>
        /// Unlike the displacement reader, this one builds one clCarico per matching line and
        /// returns them as a list; a null node list or a missing file gives an empty list.
        /// </summary>
        public static List<clCarico> Nodes3D_read_reactions_from_file(ref List<clNodo3D> Nodes, string filename, int ncondcomb, int num_nodo)
        {
            List<clCarico> carichi = new List<clCarico>();

            if (Nodes == null) { return carichi; }            
            if (!System.IO.File.Exists(filename)) { return carichi; }
            int num = 0;
            string dx = "";
            string linea = "";
            string[] dxx;
            string[] dyy;
            double numdouble = 0;
            clNodo3D nodo = null;
            clCarico carico = null;

            using (StreamReader outputFile = new StreamReader(filename))
            {
                
                while (true)
                {


                    linea = outputFile.ReadLine();
                    if (linea == null) { break; }
                    if (linea.StartsWith("node n"))
                    {
                        dx = linea.Replace("node n", "");
                        num = func_converti_string_to_int(dx);
                        nodo = func_Find_nodo3D(num, 0, 0, "", ref Nodes);
                    }
                    if (nodo == null) { continue; }

                    dxx = linea.Split(';');

                    // The first field is cut at the first colon and only the part before it is
                    // tested, so the condition number is expected before the colon.
                    dyy = dxx[0].Split(':');
                    if  (!(dyy[0].StartsWith("condizione")||(dyy[0].StartsWith("combinazione"))))
                    {
                        continue;
                    }

                    carico = new clCarico();
                    // The description keeps the full text before the colon, while the number is
                    // that text with the two words removed.
                    carico.descrizione = dyy[0];
                    dx = dyy[0].Replace("condizione", "").Replace("combinazione", "").Trim();
                    // With ncondcomb 0 every condition and combination line is kept; any other
                    // value keeps only the matching number.
                    if (dx != ncondcomb.ToString()) 
                    {
                        if (ncondcomb != 0) 
                        {
                            continue;    
                        }                        
                    }
                    
                    num = func_converti_string_to_int(dx);
                    carico.numero = num;
                    // The tag records which node the reaction belongs to as "node" plus its
                    // number.
                    carico.tag = "node" + nodo.numero.ToString();
                    for (num = 1; num < dxx.Length; num++)
                    {
                        dyy = dxx[num].Split('=');
                        if (dyy.Length < 2) { continue; }
                        numdouble = func_converti_string_to_db(dyy[1]);
                        // Forces and moments are rounded to two decimals, e.g. 12.3456 becomes
                        // 12.35.
                        numdouble = Math.Round(numdouble, 2);
                        dx = dyy[0].ToLower();
                        if (dx == "fx") { carico.Fx = numdouble; }
                        if (dx == "fy") { carico.Fy = numdouble; }
                        if (dx == "fz") { carico.Fz = numdouble; }
                        if (dx == "mx") { carico.Mx = numdouble; }
                        if (dx == "my") { carico.My = numdouble; }
                        if (dx == "mz") { carico.Mz = numdouble; }
                    }
                    carichi.Add(carico);
                }

            }
            return carichi;         
        }
        /// <summary>
        /// With num_trave 0 or less every bar is kept; a positive value keeps only bars whose
        /// trave.numero matches.
        /// </summary>
        public static List<clBeam> Beams_trave_from_file(int num_trave, string filedata)
        {
            List<clBeam> trave = new List<clBeam>();
            if (!System.IO.File.Exists(filedata)) { return trave; }

            string linea = "";

            if (System.IO.File.Exists(filedata))
            {

                using (StreamReader outputFile = new StreamReader(filedata))
                {
                    while (true)
                    {

                        linea = outputFile.ReadLine();
                        if (linea == null) { break; }

                        //solo per le beams:
                        if (linea.StartsWith("beam:")) { linea = linea.Replace("beam:", "bar:"); }

                        // Reading stops at the first non-bar line after at least one bar has been
                        // collected, so only the first run of bar lines is returned; lines before
                        // the first kept bar are skipped.
                        if ((linea.StartsWith("bar:") == false) && (trave.Count > 0)) break;

                        if(linea.StartsWith("bar:"))
                        {
                            clBeam bb  = new clBeam();
                            // The bar is parsed before the filter, because the number to compare
                            // is only known after set_from_line.
                            bb.set_from_line(linea);
                            if (num_trave > 0) 
                            {
                                if (bb.trave.numero != num_trave) { continue; }                                
                            }
                            trave.Add(bb);
                        }
                    }
                }
            }
            return trave;
        }


        






        /// <summary>
        /// The file name comes from the control's Name, so each drawing control keeps its own
        /// colour file in the chosen folder; a null control gives "".
        /// </summary>
        public static string filename_layers_colorstring(string dirtemp, ref AxVDPro VD) 
        {
            if (dirtemp == "") { dirtemp = frmMain.DirTmp; }
            if (VD == null)
            {
                return "";
            }
            string NomeFileVD_ = ((System.Windows.Forms.Control)VD).Name;
            string strLayers_=Path.Combine(dirtemp, NomeFileVD_ + "_layers_colorstring.dat");            
            return strLayers_;
        }
        /// <summary>
        /// Writes one "LayerName:colour" line per layer of the active document, overwriting any
        /// earlier file, and returns true once written.
        /// </summary>
        public static bool VD_layers_colorstring_save(ref AxVDPro VD)
        {
            if (VD == null) { return false; }
            string s = filename_layers_colorstring("", ref VD);
            string linea = "";
            using (StreamWriter outputFile = new StreamWriter(s, false))
            {

                foreach (vdLayer la in VD.ActiveDocument.Layers)
                {                    
                    linea = la.LayerName + ":" + la.PenColor.StringValue;
                    outputFile.WriteLine(linea);

                }

                outputFile.Close(); outputFile.Dispose();

            }

            return true;
        }
        /// <summary>
        /// Returns false when the control is null or no saved file exists, and true otherwise, even
        /// if no layer was changed.
        /// </summary>
        public static bool VD_layers_colorstring_set_from_file(ref AxVDPro VD)
        {
            if (VD == null) { return false; }
            string strLayers_ = filename_layers_colorstring("", ref VD);
            if (!System.IO.File.Exists(strLayers_)) { return false; }
            string linea = "";
            using (StreamReader outputFile = new StreamReader(strLayers_))
            {
               
                while (true)
                {
                    linea = outputFile.ReadLine();
                    if (linea == null) { break; }
                    if (linea.Trim() == "") { continue; }
                    // Only the text before the first colon is taken as the layer name and the text
                    // between the first and second colon as the colour; lines with an empty name
                    // or colour are skipped.
                    string[] dd = linea.Split(':');
                    if (dd.Length < 2) { continue; }
                    string stringalayer = dd[0].Trim();
                    if (stringalayer == "")
                    {
                        continue;
                    }
                    string stringacolor = dd[1].Trim();
                    if (stringacolor == "")
                    {
                        continue;
                    }
                    // Layers named in the file but missing from the document are skipped, so the
                    // file may list more layers than the drawing has.
                    vdLayer la = VD.ActiveDocument.Layers.FindName(stringalayer);
                    if (la == null) { continue; }
                    la.PenColor.StringValue = stringacolor;                                         

                }
                outputFile.Close(); outputFile.Dispose();

            }

            return true;
        }



        //gestione sicurezza e licenza

        public static string file_check_if_encrypted(string filename, string filedest, string checkstring, int linepos, int option)
        {
            // Returns "0" when the first examined line contains checkstring, "1" when it does not,
            // "" for a missing file or empty checkstring, and "err" when reading failed.
            string ret = "";
            if (!System.IO.File.Exists(filename)) return "";
            if (checkstring == "") { return ""; }

            int num = 0;
            string linea = "";
            
            // The decryption scratch copy always goes to a "temp" folder under the program's start
            // folder.
            string stringdir = Path.Combine(System.Windows.Forms.Application.StartupPath, "temp");
            
            string filenamezz = Path.Combine(stringdir, "tmpOFA.kdat");
            
            System.IO.StreamReader Reader=null;
            bool b1 = false;
            try
            {

                // Opening and closing the file once before reading sends an unreadable or locked
                // file into the catch, which leaves b1 false and yields "err".
                using (Reader = new System.IO.StreamReader(filename))
                {
                }
                Reader.Dispose();

                using (Reader = new System.IO.StreamReader(filename))
                {

                    while (true)
                    {

                        linea = Reader.ReadLine();
                        if (linea == null) { break; }
                        if (linepos >= 0)
                        {
                            if (num < linepos) { num++; continue; }
                        }

                        if (linea.Contains(checkstring))
                        {
                            ret = "0"; break;
                        }
                        if (!(linea.Trim().Contains(checkstring)))
                        {
                            if (option == 0)
                            {
                                ret = "1";
                                break;
                            }
                            // With option 1 the file is copied to the scratch path and decrypted
                            // there, and the result is still reported as "1".
                            if (option == 1)
                            {
                                clCripta cc = new clCripta();
                                if (System.IO.File.Exists(filenamezz)) { System.IO.File.Delete(filenamezz); }
                                file_copy(filename, filenamezz, 1);
                                cc.DecryptFile(filenamezz, "", stringdir);
                                filename = filenamezz;
                                ret = filenamezz;
                                ret = "1";
                            }
                        }
                        num++;
                    }
                    b1 = true;
                }
            }
            catch(System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore 8886 in fase di lettura file", "error reading",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); 
                        
            }
            finally
            { if (Reader != null) { Reader.Dispose(); } }

            if (b1 == false) { return "err"; }
            return ret;
        }

        /// <summary>
        /// If fileorig does not exist the user picks a file; the source is copied into the temp
        /// folder, decrypted to filedest, and filedest is opened with its associated program when
        /// it exists.
        /// </summary>
        public static bool file_decrypt(string fileorig, string filedest, bool bopen)
        {
            try
            {
                string filenamezz = fileorig;
                if (System.IO.File.Exists(fileorig) == false) 
                {
                    OpenFileDialog openp = new OpenFileDialog();                    
                    openp.ShowDialog();
                    // Cancelling the dialog leaves FileName empty, so the existence test that
                    // follows returns false.
                    if (openp.FileName == null) { return false; }
                    if (!System.IO.File.Exists(openp.FileName)) { return false; }

                    filenamezz = openp.FileName;
                }
                string stringdir = Path.Combine(System.Windows.Forms.Application.StartupPath, "temp");

                System.IO.FileInfo xx = new System.IO.FileInfo(filenamezz);
                // The scratch copy replaces every dot in the name, e.g. "dati.dat" becomes
                // "dati_temp.dat" inside the temp folder.
                stringdir = Path.Combine(stringdir, xx.Name.Replace(".","_temp."));
                if (System.IO.File.Exists(stringdir)) { System.IO.File.Delete(stringdir); }
                file_copy(filenamezz, stringdir, 1);
                
                clCripta cc = new clCripta();
                if (filedest == "")
                {
                   SaveFileDialog sel = new SaveFileDialog();                    
                   xx = new System.IO.FileInfo(filenamezz);
                   sel.InitialDirectory = Path.GetDirectoryName(filenamezz);
                   // The proposed output name replaces every dot in the full path with "_dcry.",
                   // e.g. "dati.dat" is proposed as "dati_dcry.dat".
                   sel.FileName = filenamezz.Replace(".","_dcry.");
                   sel.ShowDialog();
                   if (sel.FileName == null) { return false; }
                   filedest = sel.FileName;
                }
                
                bool bret= cc.DecryptFile(stringdir, filedest, Path.Combine(System.Windows.Forms.Application.StartupPath, ""));
                if (System.IO.File.Exists(filedest)) 
                {
                    xx = new System.IO.FileInfo(filedest);
                    // Process.Start on a data file hands it to the shell, which opens it with the
                    // program associated with its extension.
                    Process.Start(xx.FullName);
                
                }
                return bret;
            }
            catch(System.Exception ex)
            {
                MessageBox.Show("Impossibile decriptare il file "+fileorig+":\n"+ex.Message, "dec",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        //nuova gestione file
        public static string filename_change_dir(string filename, string destDir)
        {
                        
            System.IO.Directory.Exists(destDir);                        
            string f = System.IO.Path.GetFileName(filename);
            string filedest = System.IO.Path.Combine(destDir, f);
            return filedest;
        }
        /// <summary>
        /// Returns true only when the copy ran and the destination exists; identical paths, a
        /// missing source or a missing destination folder return false, and errors are shown in a
        /// message box.
        /// </summary>
        public static bool file_copy(string fileOrig, string fileDest, int opt_delete = 1) 
        {
            bool b = false;
            if (fileOrig == fileDest) { return false; }
            if (System.IO.File.Exists(fileOrig) == false) { return false; }
            
            string m = "";
            
            System.IO.StreamReader Reader;
            try
            {
                string dd = System.IO.Path.GetDirectoryName(fileDest);
                if (System.IO.Directory.Exists(dd) == false)
                {

                    m = "Impossibile copiare il file:\n directory di destinazione inesistente (" + dd + ")";
                    MessageBox.Show(m, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
              
                // With opt_delete 0 an existing destination is left untouched and false is
                // returned; any other value overwrites it.
                if (System.IO.File.Exists(fileDest) && opt_delete==0) { return false; }
                
                System.IO.File.Copy(fileOrig, fileDest, true);
                b = true;

                if (System.IO.File.Exists(fileDest) == false)
                {
                    b = false;
                    MessageBox.Show("Impossibile copiare il file " + fileOrig, "copia file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                
            }
            catch(System.Exception ex)
            {
                MessageBox.Show("Errore in fase di copia del file \n" + fileOrig + "\n su " + fileDest + " \n (cod. 677):\n" + ex.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);      
            }
            finally
            {
                // Both files are opened and closed once more after the copy, and any error from
                // this is ignored, so it never changes the returned value.
                try
                {
                if (System.IO.File.Exists(fileDest))
                {
                    using (Reader = new System.IO.StreamReader(fileDest))
                    { Reader.Dispose(); }
                }
                using (Reader = new System.IO.StreamReader(fileOrig))
                { Reader.Dispose(); }
                }
                catch { }
            }
            return b;
        }
        /// <summary>
        /// Scans the uninstall entries under HKEY_LOCAL_MACHINE for the first one whose display
        /// name, or key name when no display name exists, contains "mappe", and returns
        /// "InstallLocation|name" with the name lower-cased; nothing found gives "".
        /// </summary>
        public static string search_software_installed_path(string software)
        {            
            System.IO.DirectoryInfo diramemu = new System.IO.DirectoryInfo(System.Windows.Forms.Application.StartupPath);
            string stringadirenv = diramemu.Parent.FullName;
            string stringasw;
           
            string sp = "mappe";
            string raggruppamentochiavi = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            
            Microsoft.Win32.RegistryKey key;
            Microsoft.Win32.RegistryKey registro;
            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(raggruppamentochiavi);
            if (key != null)
            {
                try
                {
                    foreach (string subKeyName in key.GetSubKeyNames())
                    {

                        registro = key.OpenSubKey(subKeyName);
                        stringasw = subKeyName;
                        if (registro.GetValue("DisplayName") != null)
                        {
                            stringasw = registro.GetValue("DisplayName").ToString();
                            string appversion = registro.GetValue("DisplayName").ToString();
                        }
                        string stringadir = "";
                        if (registro.GetValue("InstallLocation") != null)
                        {                            
                            stringadir = registro.GetValue("InstallLocation").ToString();
                        }
                        // The name is lower-cased before the search, so the match ignores case,
                        // and the lower-cased text is what gets returned.
                        stringasw = stringasw.ToLower();
                        if (stringasw!=null && stringasw.Contains(sp))
                        {
                            string var = "InstallLocation:  " + stringadir;
                            foreach (string names in registro.GetValueNames())
                            {
                                var += "\n - " + names;
                            }
                            key.Close();
                            string ritnom=stringadir + "|"+stringasw;
                            return ritnom;
                        }

                    }
                }
                catch (Exception ex)
                {
                    // A registry error during the scan is shown and the method falls through to
                    // return "".
                    MessageBox.Show(ex.Message);
                }

                key.Close();
            }
            return "";
        }
       



        //pulizia datixlam
        public static void file_Data_Xlam_clean(string filename, ref clStruttura_platform_frame struttura) 
        {
            try
            {
                int ok, num;
                if (!System.IO.File.Exists(filename)) return;
                // For each wall, stress data is imported from the file with the final flag set to
                // true, but only when the structure has load combinations.
                for (ok = 0; ok < struttura.Pareti.Count; ok++)
                {
                    clParete_PlatformFrame pp = struttura.Pareti[ok];
                    if (struttura.Combinazioni_Carico.Count > 0)
                    {
                        parete_XLAM_importa_sollecitazioni(ref pp, "", filename, ref struttura.Combinazioni_Carico, true);
                    }
                }

                XmlDocument xx = new XmlDocument();
                xx.Load(filename);
                // The last child node is taken as the root, because an XML declaration, when
                // present, comes before the root element.
                XmlNode xRoot = xx.ChildNodes[xx.ChildNodes.Count - 1];
                XmlNode xCar = xRoot.SelectSingleNode("CARICHI/SOLLECITAZIONI_XLAM");

                if (xCar == null) { return; };
                foreach (XmlNode xNode in xCar.SelectNodes("SOLLECITAZIONI_PARETE_XLAM"))
                {
                    break;
                }

                // The document is written back over the same file; any failure in loading,
                // importing or saving shows one message and leaves the method.
                xx.Save(filename);


            }
            catch(System.Exception ex)
            {
                MessageBox.Show("Impossibile eseguire la pulizia del filedati Xlam", "file dati XLAM", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Uses the value from Security.FingerPrint when it is non-empty; otherwise it builds a
        /// fallback from the machine id, machine name, CPU number and serial number, cut to 40
        /// characters.
        /// </summary>
        public static string fingerprint() 
        {
            string fp = "";
            string fp_components="";
            List<string> lista = new List<string>();
            try
            {
                
                string stringV = "";
                bool bB = false;
                
                Security.FingerPrint mf;
                try
                {
                    mf = new Security.FingerPrint();
                    stringV = mf.Value();
                }
                catch { }
                if (stringV == null) { stringV = ""; }
                stringV = stringV.Trim();
                // Reaching the next test means the first source gave an empty string, so its
                // length is below 3 and the fallback always runs.
                if (stringV != "") { return stringV; }
                    
                                
                if (stringV.Length < 3) {bB = true;
                    try
                    {
                        // The fallback starts from the WMI machine id; a failure here is swallowed
                        // and stringV stays empty.
                        stringV = get_machine_id(""); ;
                        lista.Add("GMI" + stringV);
                    }
                    catch
                    {
                    }
                }
                if (bB == true)
                {
                    string value8V2a = "";
                    string value8V3a = "";
                    string value8V4a = "";
                    string strMn = "";

                    
                    try
                    {
                        // Each value is also added to lista with a short prefix, and lista is used
                        // only to list the components in the error message.
                        clCripta cript = new clCripta();
                        value8V2a = cript.func_get_CPU_number();
                        lista.Add("2b" + value8V2a);
                        value8V3a = cript.func_get_SerialNumber();
                        lista.Add("3b" + value8V3a);
                        value8V4a = GetMacAddress();
                        lista.Add("4b" + value8V4a);
                        strMn = System.Environment.MachineName;
                        strMn = cript.Changed_string(strMn, 0);
                        string xstr = cript.Changed_string(value8V4a, 0);
                        lista.Add(xstr);                        
                    }
                    catch
                    {
                    }
                    // The result is machine id, then the changed machine name, then CPU number,
                    // then serial number, e.g. "ABC", "X", "1" and "2" give "ABCX12".
                    stringV += strMn; 
                    stringV += value8V2a;
                    stringV += value8V3a;
                    foreach (string s in lista) 
                    {
                        fp_components = fp_components + '\n' + s;
                    }
                    // When only the MAC text was obtained, it replaces the whole string, including
                    // any machine id read earlier.
                    if (value8V3a == "" && value8V2a == "" && value8V4a != "" && strMn == "") 
                    { stringV = value8V4a; }
                    if (stringV.Length > 40)
                    {
                        stringV = stringV.Substring(0, 40);
                    }
                }

                // A machine reported as virtual gets an "AJ" prefix, so its fingerprint differs
                // from the bare value.
                if (is_virtual_machine()) { stringV = "AJ" + stringV; }
                fp = stringV;
            }
            catch(System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile leggere i codici identificativi:\n"+fp_components+'\n'+'\n'+ex.Message, "codici identificativi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return fp;
        }

        public static string GetMacAddress()
        {
            string strfinal = "";
            try
            {
                System.Net.NetworkInformation.NetworkInterface[] nis;
                nis = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
                for (int t = 0; t < nis.Length; t++)
                {
                    System.Net.NetworkInformation.NetworkInterface ni = nis[t]; break;
                }
                List<string> lista = new List<string>();
                // The physical address of each interface that has one is appended with a trailing
                // dash, and the scan stops once the text passes 40 characters.
                foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    string str = nic.GetPhysicalAddress().ToString().Trim();
                    if (str == "") { continue; }
                    strfinal += str;
                    if (strfinal.Length > 40) { break; }
                    strfinal += "-";
                }
                // Exceptions from the enumeration or from this cut are swallowed, and the text
                // built so far is returned.
                strfinal = strfinal.Substring(0, 40);
            }
            catch
            {
            }
            return strfinal;
        }
        public static bool is_virtual_machine() 
        {
            return false;
        }


        /// <summary>
        /// Concatenates the ProcessorID of the last processor WMI reports with the SerialNumber of
        /// the last baseboard; extra is not used.
        /// </summary>
        public static string get_machine_id(string extra)
        {
                string m = "";
            try
            {
                System.Management.ManagementObjectCollection ManagmentObjectCollection = null;
                System.Management.ManagementObjectSearcher ObjectSearcher = new System.Management.ManagementObjectSearcher("Select * From Win32_processor");
                ManagmentObjectCollection = ObjectSearcher.Get();
                string cpuid = "";
                foreach (System.Management.ManagementObject ManagmentObject in ManagmentObjectCollection)
                {
                    // A missing property makes ToString throw, which the catch swallows, so the
                    // method then returns "".
                    cpuid = ManagmentObject["ProcessorID"].ToString();
                }


                ObjectSearcher = new System.Management.ManagementObjectSearcher("Select * From Win32_BaseBoard");
                ManagmentObjectCollection = ObjectSearcher.Get();
                
                string ProductId = "";
                foreach (System.Management.ManagementObject ManagmentObject in ManagmentObjectCollection)
                {
                    ProductId = ManagmentObject["SerialNumber"].ToString();
                }
                m = cpuid + ProductId;



            }
            catch(System.Exception ex) { }
                
                return m;
            }


        /// <summary>
        /// Returns 0 when no fingerprint can be obtained or when it equals one of three listed
        /// values, and 1 for every other fingerprint; an empty argument makes it compute the
        /// fingerprint itself.
        /// </summary>
        public static int licenza_check_codicemacchina(string fp)
        {
            int ret = 1;
            if (fp == "") { fp = fingerprint(); }
            if (fp == "") { return 0; }
            if (fp == "B0B1-8C66-688E-8A57-69DA-8494-58F6-F232")
            {
                return 0;
            }
            if (fp == "DD00-51D1-30D6-84A6-EBD4-0213-28E4-BC69")
            {
                return 0;
            }
            if (fp == "84DF-93D0-C56A-00EC-5BD9-C6AF-5961-0344")
            {
                return 0;
            }
            return ret;
        }


        /// <summary>
        /// Resolves the import type of a print file: a non-empty "swid" attribute is converted
        /// straight to an id, otherwise the "sw" name is looked up in
        /// frmMain.Progetto.stampe_import_tipi.
        /// </summary>
        public static int stampe_import_tipo_get_id(XmlNode xRoot)
        {
            if (xRoot == null) { return -1; }
            string strs = "";
            
            if (xRoot.Attributes.GetNamedItem("swid") != null)
            {
                strs = xRoot.Attributes.GetNamedItem("swid").Value.Trim();
            }
            if (strs != "")
            {
                return func_converti_string_to_int(strs);
            }
            if (xRoot.Attributes.GetNamedItem("sw") != null)
            {
                strs = xRoot.Attributes.GetNamedItem("sw").Value.Trim();
            }
            if (strs != "")
            {
                strs = strs.Trim().ToLower();
                // The match ignores case and surrounding spaces, e.g. sw="Travi " matches an entry
                // "travi" at index 2 and returns 2; no match, or no attribute, gives -1.
                for (int nn = 0; nn < frmMain.Progetto.stampe_import_tipi.Length;nn++ )
                {
                    string ss1 = frmMain.Progetto.stampe_import_tipi[nn].Trim().ToLower();
                    if (ss1 == strs) { return nn; }
                }
            }
            return -1;
        }
    }
}
