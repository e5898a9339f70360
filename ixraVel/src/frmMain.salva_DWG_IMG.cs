/*
 * Saves the drawing held in a VDPro control as a DXF/DWG vector file or as a raster image, and
 * holds the menu and toolbar handlers for render modes and test drawings. salva_DWG and salva_IMG
 * first run the authorization checks, then pick the target folder and file name from shared form
 * state (Glob_mode, UnioneGlob, Capriata_glob, asta_legno_glob, Progetto.DirWork, DirTmp). In most
 * cases they then ask for the final path through file_salva_con_nome before writing. Vector output
 * goes through stampa_dxf, and when that fails it falls back to a VDPro SaveAs written in DirTmp
 * and moved into place. Raster output goes through Create_Bitmap_VD and a BMP SaveAs. Both return
 * the written path, an empty string on cancel or refusal, or an error text from Create_Bitmap_VD.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;
using System.Management;
using System.DirectoryServices;
using System.Drawing.Drawing2D;
using System.Linq;
using ixraVel;
using VDProLib5;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {     
        //********************************************************************
        //
        #region funzioni tramite VisualDraft per-->
        // -->  DOXFFILE
        //-->  BMP
        //--> creazione disegno trave
        //-->  render


        //=============================================
        //
       
        //
        //
        string salva_DWG(string mode, ref AxVDProLib5.AxVDPro VD, string nome = "", bool show = true, bool bopendir = true, bool bTemp = false, bool bShowMsgResultBmp = true)
        { //principale per il salvataggio di un disegno VD
            // il param mode possibile "dwgdxf", "dwg", "dxf", "bmp", "img"
            int bln_capriata;
            int n2;
            int n1;

            n1 = 0;
            n2 = 100;
            // Bitmap export skips both authorization checks, leaving n1 at 0 and n2 at 100. A
            // negative n1 or a zero n2 aborts with an empty result.
            if (mode != "bmp") {
                n1 = check_auth_CP_VD1(true);
                if (n1 < 0) return "";
                n2 = check_auth_struttura(true);
                if (n2 == 0) return "";
            }
            string IniDir = DirTmp;
            string rtn = "";

            bln_capriata = 0;
            string str_capriata = "";
            // Truss detection reads the Tag of the form's VD1 control, not of the VD argument, and
            // also requires Capriata_glob to be set.
            if ((VD1.Tag != null) && (VD1.Tag.ToString().ToLower().StartsWith("capriata2d-")) && (Capriata_glob != null)) {
                str_capriata = VD1.Tag.ToString().ToLower();
                bln_capriata = 1;
            }

            try {
                // Clears a stale joint folder that no longer exists. When UnioneGlob is null the
                // property access throws, and the empty catch swallows it.
                if ((UnioneGlob.DirFiles != "") && !Directory.Exists(UnioneGlob.DirFiles)) { UnioneGlob.DirFiles = ""; }
            }
            catch { }
            // In node mode with no joint, no n1 and no truss, a plain DXF save dialog is used
            // instead. Cancelling returns the empty name; otherwise the file's folder is opened.
            if ((UnioneGlob == null) && (Glob_mode == "nodi") && (n1 == 0) && (bln_capriata == 0)) {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "dxf(*.dxf)|*.dxf";
                saveFileDialog1.ShowDialog();
                if ((saveFileDialog1.FileName == null) || (saveFileDialog1.FileName == "")) { return saveFileDialog1.FileName; }
                this.stampa_dxf(saveFileDialog1.FileName, ref VD);
                FileInfo fi = new FileInfo(saveFileDialog1.FileName);
                Process.Start(fi.DirectoryName);
                return saveFileDialog1.FileName;
            }

            if ((UnioneGlob != null) && (Glob_mode == "nodi") && (bln_capriata == 0)) {
                // Per-joint folder name: "nodo-N", or for special members the member name with
                // spaces turned to "_" and dots to spaces ("Asta 1.2" becomes "Asta_1 2").
                str_capriata = "nodo-" + UnioneGlob.numero.ToString();
                if ((UnioneGlob.tipo == "aste_particolari") && (asta_legno_glob != null)) {
                    str_capriata = asta_legno_glob.nome.Replace(" ", "_").Replace(".", " ");
                }

                string mydocdir = Path.Combine(Progetto.DirWork, str_capriata);
                // An empty DirFiles also fails StartsWith unless DirWork is empty, so it is
                // redirected to the per-joint folder here.
                if (!UnioneGlob.DirFiles.StartsWith(Progetto.DirWork)) { UnioneGlob.DirFiles = mydocdir; }
                if ((UnioneGlob.DirFiles == "") || (UnioneGlob.DirFiles == Progetto.DirWork)) {
                    if (!bTemp) {
                        if (!Directory.Exists(mydocdir)) {
                            // The folder is created only for non-temporary saves; a failure to
                            // create it is ignored, and the check below falls back to DirWork.
                            try { crea_directory(mydocdir, "full"); IniDir = mydocdir; UnioneGlob.DirFiles = mydocdir; }
                            catch { }

                        }
                        UnioneGlob.DirFiles = mydocdir;
                    }
                }
                if ((UnioneGlob.DirFiles == "") || !Directory.Exists(UnioneGlob.DirFiles)) { UnioneGlob.DirFiles = Progetto.DirWork; }
                // When the joint asks for it, each VDINSERT block reference in VD1 is exploded
                // before saving.
                if (UnioneGlob.explode2D==1) {
                    foreach(VDProLib5.vdFigure ent in VD1.ActiveDocument.Entities){
                        if (ent.Type=="VDINSERT") {ent.Explode(false); }
                    }
                }
            }
            if ((Glob_mode == "nodi") && (UnioneGlob != null) && (Directory.Exists(UnioneGlob.DirFiles)) && (n1 == 0)) {
                IniDir = UnioneGlob.DirFiles;
            }
            if (bln_capriata == 1) {
                IniDir = Progetto.DirWork;
                str_capriata = "capriata_" + Capriata_glob.numero.ToString();
            }
            if ((Glob_mode == "struttura_PF") && (Directory.Exists(Progetto.DirWork))) {
                IniDir = Progetto.DirWork;
            }
            // Applies only when a node is selected; without one the other folder rules decide
            // IniDir.
            if ((Glob_mode == "nodi") && (UnioneGlob != null) && Directory.Exists(Progetto.DirWork) && !Directory.Exists(UnioneGlob.DirFiles)) {
                IniDir = Progetto.DirWork;
            }
            // A positive n1 always saves under the project work folder.
            if ((n1 > 0) && (Directory.Exists(Progetto.DirWork))) { IniDir = Progetto.DirWork; }
            bool sv = false;
            // Restores the configured pen width on every entity before output; the raster branch
            // later lowers it to 1 and sets it back.
            foreach (VDProLib5.vdFigure ent in VD.ActiveDocument.Entities) { ent.PenWidth = PenWidth; }
            if (bTemp) { IniDir = DirTmp; }
            // Only reachable with a truss detected, since the other no-joint node case already
            // returned through the dialog branch above.
            if ((Glob_mode == "nodi") && (UnioneGlob == null) && (n1 == 0)) { return ""; }
            // Name rules in order, with the last one that applies winning: "Nodo_N", "capriata_N",
            // special member name, str_capriata when n1 > 0, and finally the control's Tag if the
            // name is still empty.
            if ((nome == "") && (Glob_mode == "nodi") && (UnioneGlob != null) && (n1 == 0)) { nome = "Nodo_" + UnioneGlob.numero.ToString(); }
            if (bln_capriata == 1) { nome = "capriata_" + Capriata_glob.numero.ToString(); }
            if ((UnioneGlob != null) && (UnioneGlob.tipo == "aste_particolari") && (asta_legno_glob != null)) {
                // The member name loses parentheses and dots, and spaces become "_": "Asta (1.2)"
                // becomes "Asta_12".
                nome = asta_legno_glob.nome.Replace("(", "").Replace(")", "").Replace(" ", "_").Replace(".", "");
            }
            if (n1 > 0) { nome = str_capriata; }
            if ((nome == "") && (VD.Tag != null)) { nome = VD.Tag.ToString(); }
            // "dwgdxf" contains both markers, so every vector mode gets the .dxf extension, but
            // only once.
            if ((nome != "") && (!nome.EndsWith(".dxf"))) { if (mode.Contains("dxf") || mode.Contains("dwg")) { nome = nome + ".dxf"; } }
            if ((nome != "") && (!nome.EndsWith(".jpg")) && (mode.Contains("img"))) { nome = nome + ".jpg"; }
            if (!Directory.Exists(IniDir) && (Glob_mode == "nodi") && (n1 == 0)) {
                // If DirFiles is already an absolute path, Path.Combine returns it unchanged.
                IniDir = Path.Combine(Progetto.DirWork, UnioneGlob.DirFiles);
            }
            string fname = Path.Combine(IniDir, nome);
            // fname was already built above, so this wall name only reaches the calls to
            // file_salva_con_nome below.
            if ((VD.Tag != null) && (nome == "") && (Glob_mode == "struttura_PF") && (VD.Tag.ToString().StartsWith("paretePF"))) {
                nome = "parete_" + parete_PF_glob.numero.ToString() + "-piano_" + parete_PF_glob.piano.ToString();
            }
            if ((mode == "dwgdxf") || (mode == "dwg") || (mode == "dxf")) {
                string str = IniDir;
                if ((Glob_mode == "nodi") && (UnioneGlob != null) && (n1 == 0)) { str = UnioneGlob.DirFiles; }
                // An empty result from file_salva_con_nome means no path was chosen, and the
                // method returns empty.
                fname = file_salva_con_nome(mode, str, nome);
                if (fname == "") { return fname; }
                bool bln = stampa_dxf(fname, ref VD);
                if (!bln) {
                    try {
                        // Fallback when stampa_dxf fails. The text layer pen is set to white for
                        // the VDPro-format save, and its previous colour is restored afterwards.
                        VDProLib5.vdLayer LayerTesti = VD.ActiveDocument.Layers.FindName(Layer_testi);
                        string color = "";
                        if (LayerTesti != null) {
                            color = LayerTesti.PenColor.StringValue;
                            LayerTesti.PenColor.StringValue = "(255,255,255)";
                        }
                        string fnm = fname;
                        fname = clFunctionsGen.filename_change_dir(fnm, DirTmp);
                        bln = VD.ActiveDocument.SaveAs(fname, VdConstFileVer.VD7);
                        // The file is written in DirTmp and then moved onto the chosen name,
                        // replacing any file already there.
                        if (fname != fnm) { if (File.Exists(fname) && File.Exists(fnm)) { File.Delete(fnm); } System.IO.File.Move(fname, fnm); Thread.Sleep(1000); fname = fnm; }
                        if (LayerTesti != null) { LayerTesti.PenColor.StringValue = color; }
                        // Reaching this line means SaveAs ran without throwing, so the error box
                        // below appears only when an exception interrupted the fallback.
                        bln = true;

                    }
                    catch { }
                    if (!bln) {
                        string mess = VD.ActiveDocument.FileError.ToString();
                        MessageBox.Show(mess);
                        return "";
                    }
                }
            }
            // "immagine" keeps the default "bmp" extension; only "jpg" and "img" change it.
            if ((mode == "bmp") || (mode == "immagine") || (mode == "jpg") || (mode == "img")) {
                string ext = "bmp";
                if (mode == "jpg") { ext = "jpg"; }
                if (mode == "img") { ext = "img"; }
                // Without opening the folder no dialog is shown, and the path is built directly
                // with a ".jpg" suffix.
                if (!bopendir) { fname = Path.Combine(IniDir, nome + ".jpg"); } else
                    fname = file_salva_con_nome(ext, IniDir, nome);
                if (fname == "") { return fname; }
                foreach (VDProLib5.vdFigure ent in VD.ActiveDocument.Entities) { ent.PenWidth = 1; }
                // A non-empty string from Create_Bitmap_VD is an error text and is returned to the
                // caller as it is.
                string er = Create_Bitmap_VD(fname, ref VD, -1, 0, 0, 0, 0, false);
                if (er != "") { return er; }
                //
                string fnm = fname;
                fname = clFunctionsGen.filename_change_dir(fnm, DirTmp);
                // The BMP is saved in DirTmp and moved onto the chosen path only when the save
                // succeeded; either way fname ends up as the chosen path.
                sv = VD.ActiveDocument.SaveAs(fname, VdConstFileVer.BMP);
                if (fname != fnm) {
                    if (sv) { if (File.Exists(fnm)) { File.Delete(fnm); } System.IO.File.Move(fname, fnm); Thread.Sleep(200); }
                    fname = fnm;
                }
                if (sv) {
                    if (bopendir) {
                        try {
                            FileInfo fi = new FileInfo(fname);
                            Process.Start(fi.DirectoryName);
                        }
                        catch (Exception ex) { tsMsgBottom.Text = "Impossibile aprire il file \n" + fname + "\n\n" + ex.Message; }
                    }
                }
                else
                {
                    // bShowMsgResultBmp decides whether a failed save shows a message box; when
                    // false, no box appears.
                    if (bShowMsgResultBmp) MessageBox.Show("Impossibile salvare il file \n" + fname);
                    if (!bShowMsgResultBmp) rtn = "Impossibile salvare il file " + fname;
                }
                foreach (VDProLib5.vdFigure ent in VD.ActiveDocument.Entities) { ent.PenWidth = PenWidth; }
            }
            // With show set, the containing folder is opened when the file exists. The path is
            // returned whether or not opening succeeds.
            if ((show) && File.Exists(fname)) {
                try {
                    FileInfo fi = new FileInfo(fname);
                    Process.Start(fi.DirectoryName);
                    return fname;
                }
                catch (Exception ex) { MessageBox.Show("Impossibile aprire il file \n" + fname + "\n\n" + ex.Message); }
            }
            return fname;
        }
        /// <summary>
        /// Saves an image without the per-joint folder logic. A missing IniDir falls back to
        /// DirTmp, and an existing joint folder takes precedence in node mode. The BMP is written
        /// straight to fname, with no move through DirTmp.
        /// </summary>
        string salva_IMG(string mode, ref AxVDProLib5.AxVDPro VD, string nome, bool show, bool bopendir, string IniDir)
        {
            int n1 = 0;
            n1 = check_auth_CP_VD1(true);
            if (n1 < 0) { return ""; }

            if (!Directory.Exists(IniDir)) { IniDir = DirTmp; }
            else
            {
                 if ((Glob_mode == "nodi") && (UnioneGlob != null) && (Directory.Exists(UnioneGlob.DirFiles))){
                    IniDir = UnioneGlob.DirFiles;
                }
                if ((Glob_mode == "struttura_PF") && (Directory.Exists(Progetto.DirWork)))
                {
                    IniDir = IniDir;
                }
            }
            bool sv = false;
            // Node mode needs either a selected joint or a loaded member list, otherwise nothing
            // is saved.
            if ((Glob_mode == "nodi") && (UnioneGlob == null) && (aste_legno == null)) { return ""; }
            Random r = new Random();
            // Without a joint, a random "Img_<number>" name is used so that repeated exports do
            // not share one name.
            if ((nome == "") && (Glob_mode == "nodi") && (UnioneGlob == null)) { nome = "Img_" + r.Next().ToString(); }
            if ((nome == "") && (Glob_mode == "nodi") && (UnioneGlob != null)) { nome = "Nodo_" + UnioneGlob.numero.ToString(); }
            if ((nome == "") && (VD.Tag != null)) { nome = VD.Tag.ToString(); }
            // Quotes and slashes become underscores so the name can be part of a path: 'Trave
            // 10"/2' becomes 'Trave 10__2'.
            nome = nome.Replace("\"", "_").Replace("/", "_");
            string fname = Path.Combine(IniDir, nome);

            string ext = "bmp";
            if (mode == "jpg") { ext = "jpg"; }
            if (mode == "img") { ext = "img"; }
            // A known name is saved directly in IniDir; only an empty name asks for a path, with
            // no start folder.
            if (nome != "")
            {
                fname = Path.Combine(IniDir, nome);
            }
            else
            {
                fname = file_salva_con_nome(ext, "", nome);
            }
            if (fname == "") { return fname; }
            string er = Create_Bitmap_VD(fname, ref VD, -1, 0, 0, 0, 0, false);
            if (er != "") { return er; }

            // Entities are drawn with pen width 1 for the bitmap save.
            foreach (VDProLib5.vdFigure ent in VD.ActiveDocument.Entities) 
            { 
                ent.PenWidth = 1;
            }
            sv = VD.ActiveDocument.SaveAs(fname, VdConstFileVer.BMP);
            if (sv)
            {
                if (bopendir)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(fname);
                        Process.Start(fi.DirectoryName);
                    }
                    catch (Exception ex) { tsMsgBottom.Text = "Impossibile aprire il file \n" + fname + "\n\n" + ex.Message; }
                }
            }
            else
            {
                MessageBox.Show("Impossibile salvare il file \n" + fname);
            }

            if ((show) && File.Exists(fname))
            {
                try
                {
                    FileInfo fi = new FileInfo(fname);
                    Process.Start(fi.DirectoryName);
                    return fname;
                }
                catch (Exception ex) { MessageBox.Show("Impossibile aprire il file \n" + fname + "\n\n" + ex.Message); }
            }
            return fname;
        }
        //
        double[] func_parametro_to_double(clParametro parametro)
        {
            double[] rtn = new double[] { 0, 0 };
            try
            {
                rtn[0] = clFunctionsGen.func_converti_string_to_db(parametro.value);
                rtn[1] = 1;
            }
            catch (Exception e)
            { MessageBox.Show("errore nella lettura del parametro " + parametro.descrizione + "\n\n" + e.Message); }
            return rtn;
        }
        //

        //
        private void msTV15_Click(object sender, EventArgs e)
        { 
        }
        //
        private void tsbLSHADE_Click(object sender, EventArgs e)
        {
          set_render("SHADE");
        }
        //
        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            set_render("RENDER");
        }
        /// <summary>
        /// Unchecks the five render toolbar buttons and stores the mode in upper case in VisRender,
        /// then applies it to the VD2 view.
        /// </summary>
        void set_render(string rend)
        {
            tsbL_rend_SHADEON.Checked=false;
            tsbL_rend_WIRE.Checked=false;
            tsbL_rend_SHADE.Checked=false;
            tsbL_rend_HIDE.Checked=false;
            tsbLRENDER.Checked=false;
            this.VisRender =rend.ToUpper();
            this.VD2.CommandAction.View3D(rend.ToUpper());
        }
//
        private void disegnaTraveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clTrave trv = new clTrave();
            trv.numero =1;
            //
            vdBlock blk = disegna_trave_blk_sez(trv,ref this.VD2);
            blk.Name = trv.blkname;
            double[] insPt = new double[] { 0,0,0 };
            VD1.ActiveDocument.Entities.InsertBlock(insPt, blk.Name, 1.0, 1.0, 0.0);
            msTVTop1.Invalidate();
            VD1.CommandAction.View3D("VIEW");
            VD1.CommandAction.Zoom("E", null, null);
            //
        }
        private void disegnaCapriataToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Test of line intersection. The second line runs from (50,0) to (50,100), so it crosses
        /// the diagonal at (50,50); the result object is cast to a two-dimensional double array.
        /// </summary>
        private void intersezioneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vdLine lin1;
            vdLine lin2;
            double[] pt1 = { 0, 0 };
            double[] pt2 = { 100, 100 };
            lin1 = VD1.ActiveDocument.Entities.AddLine(pt1,pt2);
            pt1[0] = 50;pt2[0] = 50;
            lin2 = VD1.ActiveDocument.Entities.AddLine(pt1, pt2);
            object points = lin1.IntersectWith(lin2, VdConstInters.VD7);
            double[,] pts = (double[,]) points; 
        }
        /// <summary>
        /// Runs the "USER" command and, if it succeeds, takes the last entity as a line and erases
        /// it.
        /// </summary>
        private void misuraDistanzaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!VD1.CommandAction.CmdLine("USER")) return;
            vdLine lin1= (vdLine)VD1.ActiveDocument.Entities.Last;
            lin1.Erase();
        }

        private void msTV16_Click(object sender, EventArgs e)
        {
            string[] str =msTV16.Tag.ToString().Split('-');
        }

        private void testToolStripMenuItem1_Click(object sender, EventArgs e)
        {
         
        }

        /// <summary>
        /// Renders the area from (0,0) to (1123,748) into a 1123×748 picture and writes it as
        /// test.bmp under the executable path, then reads the same file back as a picture.
        /// </summary>
        private void salvaBitmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            double[] p1 = new double[] { 0, 0, 0 };
            double[] p2 = new double[] {1123,748, 0 };
            object pic = VD1.ActiveDocument.RenderToBitmap(1123, 748,p1, p2);
            VD1.Utility.ExportPictureToFile(pic, System.Windows.Forms.Application.ExecutablePath + "\\test.bmp");
            stdole.IPictureDisp outPicPreview = (stdole.IPictureDisp)VD1.Utility.GetFilePicture(System.Windows.Forms.Application.ExecutablePath + "\\test.bmp");
        }

        private void PG1_PropertySortChanged_1(object sender, EventArgs e)
        {

        }
        private void versioneDemoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Selecting the demo version sets Auth to 0.
            Auth = 0;
        }
        private void versioneCompletaToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void versioneFullToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void dXFToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {
            set_render("RENDER");
        }

        /// <summary>
        /// Loads class C14 from ArchivioLegno.xml in the startup folder and shows its E005 value.
        /// </summary>
        private void materialelegnoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clMaterialeLegno mat = new clMaterialeLegno();
            mat.classe = "C14";
            string file;
            file = Application.StartupPath + "/ArchivioLegno.xml";
            mat.caricadati_daArchivioXML(file);
            MessageBox.Show(mat.E005.ToString(),"materiale", System.Windows.Forms.MessageBoxButtons.OK);
        }

        private void but_tipoNodo01_Click(object sender, EventArgs e)
        {
            // The clicked button's Tag is passed as the joint type to inserisci_nuova_unione, so
            // each button needs a non-null Tag.
            ToolStripButton but = (ToolStripButton)sender;
            inserisci_nuova_unione(but.Tag.ToString());
        }

        private void disegnaPfTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            disegna_pf_test();
        }
        #endregion
    }
}
