/*
 * Handles menu and toolbar events of the main form. These handlers start the X-Lam wall imports,
 * export wall drawings and data, add special beams to a reserved joint, and run several test
 * calculations whose results go to the report panes. Most handlers only forward to other members
 * of the form, passing the VD1/VD2 drawing controls by ref so drawing helpers work on the form's
 * own canvases. Shared state sits in static fields: the timber material archive, the joint list
 * `unioni`, the active joint number and the licence flags. The licence flags decide whether the
 * X-Lam imports go on, while the EXTRA flag only adds a warning. The FEM solver is a separate
 * executable that the form launches and waits on through a named event.
 */
using System;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using VDProLib5;
using Microsoft.Win32;
using System.Windows;
using System.Management;
using static ixraVel.clFunctionExtra;
using static ixraVel.clXLAM;
using static ixraVel.clFunctionDisegna;
using System.Security.Cryptography;
using System.Security.Policy;


namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        
        
        
        


        #region parametri generali
        /// <summary>
        /// Project folder used as the starting folder of the DXF open dialog; when it does not
        /// exist, the dialog starts with no folder set.
        /// </summary>
        string DirPrj = "";
        /// <summary>
        /// Second mode tag; the X-Lam import entry points set it to "XLAM" before creating the new
        /// structure.
        /// </summary>
        string Glob_mode2 = "";
        /// <summary>
        /// Static archive of timber materials, shared by every form instance and passed by ref to
        /// the joint verification of special beams.
        /// </summary>
        public static List<clMaterialeLegno> ArchivioMaterialeLegno = new List<clMaterialeLegno>();
        /// <summary>
        /// Static list of all joints (unioni); special beams are collected in the joint numbered
        /// 9999, which is found or created on demand.
        /// </summary>
        public static List<clUnione> unioni = new List<clUnione>();

        /// <summary>
        /// Relative file name of the X-Lam import data, passed to the cleaning routine together
        /// with the platform-frame structure.
        /// </summary>
        public static string fileXML_DatiImportXLAM = "DatiImportXLAM.xml";
        /// <summary>
        /// Licence flag for the EXTRA module; 0 means not active, and adding a special beam then
        /// shows a demo warning but still goes on.
        /// </summary>
        public static int Auth_extra_TA = 0;
        /// <summary>
        /// Licence flag for the X-Lam module; 0 stops every leggi_xlam_* entry point after its info
        /// message.
        /// </summary>
        public static int Auth_XLam = 0;
        

        static EventWaitHandle clearCount;

        /// <summary>
        /// Temporary folder under the application start folder; wall data dumps are written here
        /// and the folder is then opened in the shell.
        /// </summary>
        public static string DirTmp = Path.Combine(Application.StartupPath, @"temp");
        /// <summary>
        /// Number of the joint currently being edited; set to 9999 whenever a special beam is
        /// added.
        /// </summary>
        public static int NumActiveUnione = 0;
        #endregion



        private void esecPareteToolStripMenuItem_Click(object sender, EventArgs e)
        {
         
            string dire = Path.Combine(frmMain.Progetto.DirWork, "tavole_dxf");
            string dire2 = Path.Combine(dire, "esecutivi_pareti");
            clParete_PlatformFrame par = parete_PF_glob;
            // Without a selected wall there is nothing to draw, and the error messages below need
            // par.numero.
            if (par == null) return;
            try
            {
                if (!System.IO.Directory.Exists(dire))
                {
                    System.IO.Directory.CreateDirectory(dire);
                }
                if (!System.IO.Directory.Exists(dire2))
                {
                    System.IO.Directory.CreateDirectory(dire2);
                }
                imposta_DimStyle(ref this.VD1);
                verifica_geometria_parete_PF(par, ref this.VD1, false);

                // The drawing routine returns an id count; zero or less means nothing was drawn,
                // so the export stops here before any file is written.
                int ids = disegna_parete_PF_2D(par, ref this.VD1, true, true, true);
                if (ids <= 0) return;
                // Scales above 1 shrink every entity about P0 by sc, computed as 1 divided by the
                // scale setting. The dimension settings are then set to the same scale, so
                // measured texts keep the real lengths.
                if (frmMain.Progetto.settings.tavole_dxf_scala > 1)
                {
                    double sc = 1 / frmMain.Progetto.settings.tavole_dxf_scala;
                    foreach (vdFigure fig in this.VD1.ActiveDocument.Entities)
                    {
                        fig.Scale(this.P0, sc);
                    }
                }
                clFunctionDisegna.VD_imposta_quote_scala(ref this.VD1, frmMain.Progetto.settings.tavole_dxf_scala, this.Glob_mode, "noth");
                VD1.CommandAction.Zoom("E", "", "");
                this.VD1.Refresh();
                this.VD1.Redraw();
                string namepdf = "parete_" + par.numero.ToString() + "_piano" + par.piano.ToString() + "_fili_" +
                    par.filo_in.numero.ToString() + "-" + par.filo_fin.numero.ToString();
                namepdf = Path.Combine(dire2, namepdf + ".dxf");
                // Printing has its own try so a converter failure gets the specific message about
                // the DXF converter, while geometry errors fall to the outer catch.
                try
                {
                    stampa_dxf(namepdf, ref this.VD1);
                    // Opens the output folder in the shell so the user sees the new file.
                    System.Diagnostics.Process.Start(dire2);
                }
                catch (Exception msg)
                {
                    MessageBox.Show("Impossibile stampare l'esecutivo della parete " + par.numero.ToString()
                        + ".\n\n Verificare di aver insixsania correttamente il converter DXF.\n\n" + msg.Message);
                }
                // Puts the dimension style back after the scaled dimensions used for the export.
                imposta_DimStyle(ref this.VD1);

            }
            catch (Exception msg)
            {
                MessageBox.Show("Impossibile stampare l'esecutivo della parete " + par.numero.ToString() + " : \n" + msg.Message);
            }

        }
        private void esecPareteToolStripMenuItem_Click()
        {


        }
        /// <summary>
        /// Dumps the current wall as XML under a "root" element into DirTmp, in a file named
        /// "dati_parete_" plus the wall number with no extension, and then opens that folder.
        /// </summary>
        private void salvaDatiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (parete_PF_glob == null) return;
            XmlDocument xmldoc = new XmlDocument();
            XmlNode xmlnode = xmldoc.CreateElement("root");
            xmldoc.AppendChild(xmlnode);
            XmlNode xmlparete = parete_PF_glob.xml_write(ref xmldoc);
            xmlnode.AppendChild(xmlparete);

            string filename = System.IO.Path.Combine(DirTmp, "dati_parete_" + parete_PF_glob.numero.ToString());
            xmldoc.Save(filename);
            Process.Start(DirTmp);
        }
        /// <summary>
        /// Re-reads only the internal forces from the external printouts, and only when the import
        /// type is 0; any other import type does nothing.
        /// </summary>
        private void reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Progetto.stampe_import_tipo == 0) //CDS
            {
                rileggi_dati_xml_da_stampe_CDS(2);
            }
        }
        private void pulisciFileDataXlamToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The structure is passed by ref, so the cleaning routine can update the form's
            // platform-frame structure along with the data file.
            clFunctionsGen.file_Data_Xlam_clean(fileXML_DatiImportXLAM, ref this.struttura_platformframe);
        }
        private void tsb_PF_unisci_vert_Click(object sender, EventArgs e)
        {
            pareti_PF_unisci_verticalmente();
        }

        private void toolStripButton20_Click_1(object sender, EventArgs e)
        {
            pareti_PF_delete();
        }

        /// <summary>
        /// X-Lam import entry point for import type 4. The import type and the import menu are set
        /// before the licence check, so they change even when the module is not enabled. After a
        /// Yes answer it creates a new platform-frame structure and opens the import form in
        /// "import_xlam_Iperspace" mode.
        /// </summary>
        private void leggi_xlam_Iperspace(string mode)
        {
            string msg = "Modulo progettazione esecutivi per pareti XLAM non abilitato.\n\n" +
                " Contattare la meltania engineering allo 06 0000 0000 o info@azienda.example per informazioni";

            Progetto.stampe_import_tipo = 4;
            imposta_menu_importa_Xlam();

            imposta_opt_disegna3D_struttura(true, true);
            if (Auth_XLam == 0)
            {
                MessageBox.Show(msg, "esecutivi pareti XLAM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string msg1 = "Questo tipo di progetto richiede l'import dei dati delle pareti X-Lam da progetto IPERSPACE.\n\n";
            msg1 += "Verrà richiesto di indicare i file delle stampe dei tabulati stampa del progetto Iperspace, che dovranno contenere dati relativi a:\n\n";
            msg1 += "   - modello di input delle pareti X-Lam \n";
            msg1 += "   - tabulati di verifica X-Lam \n\n";
            msg1 += "Vuoi procedere?";
            // The dialog shows the text built from here, which lists the three files the import
            // asks for in order; cancelling a file request skips that file.
            msg1 = "LETTURA DATI PARETI X-LAM DA PROGETTO IPERSPACE\n\n";
            msg1 += "Verrà richiesto di seguito di indicare nell'ordine:\n\n";
            msg1 += "- file di interscambio dati (.xml)\n\n";
            msg1 += "- tabulati di calcolo generali (formato rtf)\n\n";
            msg1 += "- tabulati di verifiche estese pareti X-Lam (formato rtf)\n\n";
            msg1 += "E' possibile non utilizzare alcuni di questi file semplicemente scegliendo 'annulla' al momento della richiesta di indicazione dei file.\n\nVuoi procedere?";

            DialogResult dr = MessageBox.Show(msg1, "Import XLAM", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            // Only Yes goes on; No and Cancel both leave without creating a structure.
            if (dr != System.Windows.Forms.DialogResult.Yes) return;

            Glob_mode2 = "XLAM";
            nuova_struttura_PF("Iperspace");
            // The import type is set again after nuova_struttura_PF, so the import form sees 4
            // whatever the new structure does to the project settings.
            Progetto.stampe_import_tipo = 4;

            frmImportCDS_Show("import_xlam_Iperspace");
        }
        /// <summary>
        /// Same flow as leggi_xlam_Iperspace with import type 6 and the "import_xlam_Mastersap"
        /// mode; the input-model printout is marked optional in the prompt.
        /// </summary>
        private void leggi_xlam_Mastersap(string mode)
        {
            string msg = "Modulo progettazione esecutivi per pareti XLAM non abilitato.\n\n" +
                " Contattare la meltania engineering allo 06 0000 0000 o info@azienda.example per informazioni";

            Progetto.stampe_import_tipo = 6;
            imposta_menu_importa_Xlam();

            if (Auth_XLam == 0)
            {
                MessageBox.Show(msg, "esecutivi pareti XLAM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string msg1 = "Questo tipo di progetto richiede l'import dei dati delle pareti X-Lam da progetto MASTERSAP.\n\n";
            msg1  = "LETTURA DATI PARETI X-LAM DA PROGETTO MASTERSAP\n\n";
            msg1 += "Verrà richiesto di indicare i file delle stampe dei tabulati stampa del progetto Mastersap, che dovranno contenere dati relativi a:\n\n";
            msg1 += "   - modello di input delle pareti X-Lam (opzionale) \n";
            msg1 += "   - tabulati di calcolo pareti X-Lam \n\n";
            msg1 += "Vuoi procedere?";
            DialogResult dr = MessageBox.Show(msg1, "Import XLAM", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (dr != System.Windows.Forms.DialogResult.Yes) return;

            Glob_mode2 = "XLAM";
            nuova_struttura_PF("Mastersap");
            Progetto.stampe_import_tipo = 6;
            frmImportCDS_Show("import_xlam_Mastersap");
        }
        /// <summary>
        /// Same flow with import type 3 and the "import_xlam_Sismicad" mode. Unlike the other two
        /// entry points, the type is not set again after the new structure is created.
        /// </summary>
        private void leggi_xlam_Sismicad(string mode)
        {
            string msg = "Modulo progettazione esecutivi per pareti XLAM non abilitato.\n\n" +
                " Contattare la meltania engineering allo 06 0000 0000 o info@azienda.example per informazioni";

            Progetto.stampe_import_tipo = 3;
            imposta_menu_importa_Xlam();

            if (Auth_XLam == 0)
            {
                MessageBox.Show(msg, "esecutivi pareti XLAM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string msg1 = "Questo tipo di progetto richiede l'import dei dati delle pareti X-Lam da progetto SISMICAD.\n\n";
            msg1  = "LETTURA DATI PARETI X-LAM DA PROGETTO SISMICAD\n\n";
            msg1 += "Verrà richiesto di indicare i file delle stampe dei tabulati stampa del progetto Sismicad, che dovranno contenere dati relativi a:\n\n";
            msg1 += "   - modello di input delle pareti X-Lam \n";
            msg1 += "   - tabulati di verifica pareti X-Lam \n\n";
            msg1 += "Vuoi procedere?";
            DialogResult dr = MessageBox.Show(msg1, "Import XLAM", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (dr != System.Windows.Forms.DialogResult.Yes) return;

            Glob_mode2 = "XLAM";
            nuova_struttura_PF("Sismicad");
            frmImportCDS_Show("import_xlam_Sismicad");
        }



        private void importDaProgettoIPERSPACEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            leggi_xlam_Iperspace("");
        }
     
        private void verificheDistanzeMinimeConnettoriToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.remote_help("Distanze_minime_connettori");
        }

   

        private void inputCaricoVentoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.remote_help("Input_Carico_Vento");
        }

        private void sistemaDiRiferimentoLocaleAsteECarichiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.remote_help("Sistema di riferimento locale aste - carichi");
        }


        /// <summary>
        /// Shows the machine id from get_machine_id, or "VM" when the WMI Win32_ComputerSystem
        /// manufacturer or model contains "microsoft corporation" or "vmware" (compared in lower
        /// case). Every returned object is checked, so a match on any of them wins.
        /// </summary>
        private void uniqueIdToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string idu = clFunctionsGen.get_machine_id("");
            
            var mbs = new ManagementObjectSearcher("Select * from Win32_ComputerSystem");

            foreach (ManagementObject mo in mbs.Get())
            {
                string s0 = mo["Manufacturer"].ToString().ToLower();
                if (s0.Contains("microsoft corporation") || s0.Contains("vmware"))
                {
                    idu = "VM";
                }
                // Model is checked for null before ToString; Manufacturer above is read without
                // that check.
                if (mo["Model"] != null)
                {
                    string s = mo["Model"].ToString().ToLower();
                    if (s.Contains("microsoft corporation") || s.Contains("vmware"))
                    {
                        idu = "VM";
                    }
                }
                
            }
            MessageBox.Show(idu);
        }

        private void importaNodiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            importa_unioni();
        }

       

        private void importaUnioniDaAltroProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            importa_unioni();
        }

        /// <summary>
        /// Opens the project import form without blocking and subscribes ComminicateFrm to its
        /// event before action is called. Joints picked from the other project then come back
        /// through that handler. The current project file name is passed, so the form knows which
        /// project is open.
        /// </summary>
        private void importa_unioni()
        {
            frmImportProgetto frmImport = new frmImportProgetto();

            frmImport.CommunicateEvent += new frmImportProgetto.Communicate(ComminicateFrm);
            frmImport.Show();
            frmImport.action("unioni", frmMain.Progetto.filename);
        }
      
        #region stampe2D o3D
        /// <summary>
        /// Saves VD2 as a bitmap named after the 3D node print setting, then writes a copy resized
        /// to 300×300 next to it. For example "nodo.bmp" gives "nodorid.bmp". Any error in the
        /// resize step is swallowed.
        /// </summary>
        private void salvaBitmapToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string name = frmMain.StampaSetting_Gen.Nodo3D_name;

            string filename = salva_DWG("bmp", ref this.VD2, name, false, false,true,false);
            try
            {
                ResizeImage(filename, filename.Replace(".bmp", "rid.bmp"), 300, 300, true);
                System.IO.FileInfo objFile = new FileInfo(filename);
                // Size in kilobytes, using 1000 bytes per kilobyte.
                long filesize = objFile.Length / 1000;
            }
            catch
            {
            }
        }

        #endregion

        private void importDaProgettoMasterSAPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            leggi_xlam_Mastersap("");
        }

        private void mnu_aste_legno_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            
        }

        /// <summary>
        /// Draws a 200×300 rectangle at P0 on a cleared VD1 and fills it with the concrete hatch
        /// block.
        /// </summary>
        private void fillModeClsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clear_VD1();
            try
            {
              
                string hatchname = "CONC";
                VDProLib5.vdRect fig = VD1.ActiveDocument.Entities.AddRect(this.P0, 200, 300);
                // The "CONC" block is loaded from files/pattern_cls.dxf only when the document
                // lacks it. The name of the loaded block then replaces "CONC", so the fill uses
                // whatever name the file defines.
                VDProLib5.vdBlock a = VD1.ActiveDocument.Blocks.FindName(hatchname);
                if (a == null)
                {
                    string file = System.IO.Path.Combine(Application.StartupPath, "files");
                    file = System.IO.Path.Combine(file, "pattern_cls.dxf");
                    VDProLib5.vdBlock blk = VD1.ActiveDocument.Blocks.AddFromFile(file, true);
                    hatchname = blk.Name;
                }

                fig.FillMode = VdConstFill.VdFillModeBlock;
                fig.hatchBlock = hatchname;
                fig.hatchScale = 0.01;
                
                VD1.CommandAction.Zoom("E", null, null);
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message);
            }
        }

        private void connessioniParetiXLamDEMO1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_progetto_demo("xlam1");
        }

        private void strutturaBLOCKHAUSDemoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            nuovo_progetto_demo("BH");
        }

        private void strutturaPLATFORMFRAMEToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            nuovo_progetto_demo("PF");
        }
        private void corsiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clFunctionExtra.Show_weblink("extra");
        }
    
        /// <summary>
        /// The clicked item's Tag carries the joint type string; items without a Tag are ignored.
        /// Errors from inserting the joint are swallowed, so the menu simply closes.
        /// </summary>
        private void mnu_extra_nodi_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Tag != null)
                {
                    this.mnu_unioni_base.HideDropDown();
                    inserisci_nuova_unione(e.ClickedItem.Tag.ToString());
                }
            }
            catch
            {
            }
        }
        private void mnu_extra_travi_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
           
        }
        /// <summary>
        /// Adds a special beam to the reserved joint 9999 and returns its number, or 0 when the
        /// type is not one of trave_curva, trave_sezione_variabile or trave_appoggi. The argument
        /// may carry an option after a pipe. For example "trave_appoggi|xlam" gives type
        /// "trave_appoggi" and option "xlam"; both parts are trimmed.
        /// </summary>
        private int verifica_travi_particolari_add_new(string tipo)
        {
            string opt = "";
            string[] tipo_aste = tipo.Split('|');
            if (tipo_aste.Length > 1)
            {
                tipo = tipo_aste[0].Trim();
                opt = tipo_aste[1].Trim();
            }
            if (tipo != "trave_curva" && tipo != "trave_sezione_variabile" && tipo != "trave_appoggi" )
            {
                return 0;
            }

            // All special beams share one joint with number 9999; it is created with default data
            // the first time and reused afterwards.
            clUnione  par = clFunctionsGen.find_unione("", 9999, ref unioni);
            if (par == null)
            {
                par = new clUnione();
                par.numero = 9999;
                par.tipo = "aste_particolari";
                par.inizializza_default();
                unioni.Add(par);
                par.descrizione = "verifica travi particolari";
            }


            NumActiveUnione = par.numero;
            string msg;
            // Without the EXTRA licence the user is only warned about the demo limits; the beam is
            // still created.
            if (Auth_extra_TA == 0)
            {
                 msg = "ATTENZIONE! \n" + "La funzione selezionata fa parte del modulo EXTRA, attualmente non attivo su questa licenza.";
                 msg += "\n\n Nella versione DEMO/FREE del modulo non è possibile stampare:\n" +
                    "- disegno in formato dxf \n" +
                    "- tabulati di calcolo";
                MessageBox.Show(msg, "modulo EXTRA - demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            clTrave trave = new clTrave();
            // The beam number comes from the joint's existing beams, and the beam is added to the
            // list before its type-specific data is set.
            trave.numero = clFunctionsGen.get_num_new_asta(ref par.travi);
            par.travi.Add(trave);
            // Curved beam defaults: L = 4000 with the shape parameters below.
            // trave_sezione_variabile gets no type-specific defaults in this method.
            if (tipo == "trave_curva")
            {
                trave.nome = "trave curva (n." + trave.numero.ToString() + ")";
                trave.tag = "trave_curva";
                trave.forma = 1;
                trave.forma_r_m = 3;
                trave.forma_t = 40;
                trave.forma_alfa = 60;
                trave.L = 4000;
            }

            if (tipo == "trave_appoggi")
            {
                trave.nome = "trave su appoggi (n." + trave.numero.ToString() + ")";
                trave.tag = "trave_appoggi";
                trave.carico_solaio_opt = 1;
                trave.schema_carichi = 2;
                trave.fuoco_opt_verifica = 1;
                
                if (opt == "xlam")
                {
                    trave.nome = "solaio xlam (n." + trave.numero.ToString() + ")";
                    trave.tipo = 2;
                    clXLAM xlam = new clXLAM();
                    
                }
                // Timber–concrete floor: besides the beam it adds a 30×200 C24 board numbered 1000
                // plus the beam number, a 50-high concrete member with the beam's number and a
                // sliding connector of d = 14. For beam 3 the board is number 1003 with tag
                // "tavolato_3", and the concrete member has tag "ca_3".
                if (opt == "slca")
                {
                    trave.nome = "solaio legno-c.a. (n." + trave.numero.ToString() + ")";
                    trave.tipo = 3;
                    trave.solaio_passo_travi = 600;
                    clTrave trave2 = new clTrave();
                    trave2.h = 30;
                    trave2.b = 200;
                    trave2.legno.classe = "C24";
                    trave2.tag = "tavolato_" + trave.numero.ToString();
                    trave2.nome = "assito";
                    trave2.descrizione = "tavolato";
                    trave2.numero = 1000 + trave.numero;
                    trave2.tv = 1;
                    par.travi.Add(trave2);

                    clAstaCA a = new clAstaCA();
                    a.h = 50;
                    a.nome = "c.a.";
                    a.numero = trave.numero;
                    a.tag = "ca_" + trave.numero.ToString();
                    par.asteCA.Add(a);

                    clConnettore bull = new clConnettore();
                    bull.d = 14;
                    bull.tipo = 5;
                    bull.descrizione = "connettore a scorrimento";
                    bull.numero = clFunctionsGen.get_num_new_connettore(ref par.bulloni, trave.numero);
                    bull.tag = "connettore_trave_" + trave.numero.ToString();
                    bull.pg1_show = "solaio_legno_ca";
                    par.bulloni.Add(bull);
                }

            }
       

            // Runs the joint check for the new beam on both canvases; the toolbar no-zoom toggle
            // decides whether the 2D view zooms.
            clFunctionDisegna.verifica_unione_aste_particolari(ref par, trave.numero, ref VD2, ref VD1, ref ArchivioMaterialeLegno, true, tsbNoZoom2D_U.Checked);

            // The new beam becomes the global selected timber member before the tree view is
            // rebuilt.
            asta_legno_glob = trave;
            compila_TV("");
            return trave.numero;
        }

        private void mnu_extra_fuoco_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void inputCarichiSolaioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.remote_help("Gestione_carichi_ solai");
        }

        private void tsb_PF_unisci_orizz_Click(object sender, EventArgs e)
        {
            pareti_PF_unisci_orizzontalmente();
        }

        private void test1ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            test_ancoraggio(0);
        }

        /// <summary>
        /// Test of a steel anchor in a 400×1000×300 concrete member: tipo 0 and 1 choose the anchor
        /// type with anchorage type 0, and tipo 2 uses anchorage type 2 with a washer. Steel
        /// strength comes from class 3, and the resistances are computed and written to RTB_report
        /// together with the inputs and the iData pairs.
        /// </summary>
        private void test_ancoraggio(int tipo)
        {
            string msg = "";
            clAncorante ancorante = new clAncorante();
            clAstaCA ca = new clAstaCA();
            clTirafondo bullone = new clTirafondo();
            if (tipo == 0)
            {
                bullone.ancorante_tipo = 0;
                bullone.ancoraggio_tipo = 0;
            }
            if (tipo == 1)
            {
                bullone.ancorante_tipo = 1;
                bullone.ancoraggio_tipo = 0;
            }
            if (tipo == 2)
            {
                bullone.ancoraggio_tipo = 2;
                // Washer outer diameter is three times the bolt diameter; for d = 16 that is 48.
                bullone.rosetta.dext = 3 * bullone.d;
                bullone.rosetta.H = 5;
            }
            
          
            bullone.acciaio_classe = 3;
            bullone.calcola_fu_fy();
            clPiastra piastra = new clPiastra();
            ca.b = 400;
            ca.h = 1000;
            ca.s = 300;
            piastra.s = 10;
            clForatura f = new clForatura();
            piastra.Forature.Add(f);
            f.dist_lato_long = 20;
            f.dist_lato_trasv = 20;
            // Perimeter holes of diameter d + 1 over a 150×150 pattern with 20 mm edge distances.
            // The plate then measures 150 + 2·20 = 190 on each side.
            f.imposta_fori_perimetrali(bullone.d + 1, 1, 150, 150, "xy", true, 0, 0, f.dist_lato_trasv, f.dist_lato_long, 0, 0);
            piastra.b = 150 + 2 * f.dist_lato_long;
            piastra.h = 150 + 2 * f.dist_lato_trasv;
            ancorante.ancorante_tipo = 0;
            ancorante.imposta_dati(125, 150, 100, 150, 100, 2,2, 0, 0, ca.cls_fck,
                2,0,ca.b,ca.h,ca.s, bullone);
            ancorante.calcola_resistenze(ref bullone, piastra);

            // The web-view pane is hidden and the rich text pane shown, so the report replaces any
            // previous content on screen.
            this.RTB_report.Clear();
            this.WBcontrolli.Visible = false;
            this.RTB_report.Visible = true;
            msg = "NRk,s = " + Math.Round(bullone.FdN,2).ToString() + " N - resistenza a trazione per rottura acciaio [7.2.1.3]\n" ;
            this.RTB_report.Text += msg;
            msg = "NRk,c = " + Math.Round(ancorante.Nrk_c, 2).ToString() + " N - resistenza a trazione per concrete cone failure [7.1.2.4]\n";
            this.RTB_report.Text += msg;

           
                msg = "NRk,p = " + Math.Round(ancorante.Nrk_p, 2).ToString() + " N - resistenza a trazione per pull-out [7.1.2.5]\n";
            // Only the bonded case (anchor type 1 with anchorage type 0, i.e. tipo 1) relabels
            // NRk,p as combined pull-out and concrete failure.
            if (bullone.ancoraggio_tipo == 0 && bullone.ancorante_tipo == 1)
            {
                msg = "NRk,p = " + Math.Round(ancorante.Nrk_p, 2).ToString() + " N - resistenza a trazione combinata pull-out e concrete failure [7.2.1.6]\n"; 
            }
            this.RTB_report.Text += msg;
            
            this.RTB_report.Text += "\n-----------------------------\n parametri di calcolo :\n"; ;
            msg = "d = " + Math.Round(ancorante.barra_d, 2).ToString() + " mm - diametro barra \n";
            this.RTB_report.Text += msg;
            msg = "df = " + Math.Round(ancorante.foro_d, 2).ToString() + " mm - diametro foro \n";
            this.RTB_report.Text += msg;
            msg = "heff = " + Math.Round(ancorante.heff, 2).ToString() + " mm - prof. efficace \n";
            this.RTB_report.Text += msg;
            msg = "ca bxhxs = " + Math.Round(ca.b).ToString() + " x " + Math.Round(ca.h).ToString() + " x " + Math.Round(ca.s).ToString() + " mm -  elem. c.a  \n";
            this.RTB_report.Text += msg;
            msg = "ca fck = " + Math.Round(ca.cls_fck, 2).ToString() + " N/mm2 -  c.a  \n";
            this.RTB_report.Text += msg;

            msg = "minimo";
            // cls_condition 1 prints "cracked", 0 prints "uncracked", and any other value keeps
            // "minimo".
            if (ancorante.cls_condition == 1)
            {
                msg = "cracked";
            }
            if (ancorante.cls_condition == 0)
            {
                msg = "uncracked";
            }
            msg = "calcestruzzo : " + msg;
            this.RTB_report.Text += msg;

            try
            {
                // Each extra calculation value is printed as "key : value"; an error while listing
                // is shown in a message box after the lines already written.
                foreach (object ch in ancorante.iData.Keys)
                {
                    object v = ancorante.iData[ch];
                    msg = ch.ToString() + " : " + v.ToString() + "\n";
                    this.RTB_report.Text += msg;
                }

            }
            catch (Exception msg1)
            {
                MessageBox.Show(msg1.Message);
            }
            

        }

        private void chimicoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            test_ancoraggio(1);

        }

        private void rosettaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            test_ancoraggio(2);
        }

        /// <summary>
        /// Opens a single DXF file chosen by the user into a cleared VD2 and zooms to extents; if
        /// the dialog is cancelled, the file name stays empty and nothing is loaded.
        /// </summary>
        private void sistRifToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            string dir = DirPrj;
            if (!System.IO.Directory.Exists(dir))
            {
                dir = "";
            }
            string filter = "file DXF(*.dxf)|*.dxf";
            openFileDialog1.FileName = "";
            openFileDialog1.InitialDirectory = dir;
            openFileDialog1.Filter = filter;
            openFileDialog1.Multiselect = false;
            openFileDialog1.ShowDialog();
            if (System.IO.File.Exists(openFileDialog1.FileName))
            {
                string filename = openFileDialog1.FileName;
                clear_VD2();
                this.VD2.ActiveDocument.Open(openFileDialog1.FileName, 0);
                VD2.CommandAction.Zoom("E", null, null);
            }

        }

        private void toolStripButton37_Click(object sender, EventArgs e)
        {
            pareti_PF_delete_solai();
        }

        private void testFemexeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BriefSolver_call();
        }
        /// <summary>
        /// Launches velroVia.exe from the application folder and waits until it signals completion
        /// or exits. Returns "File solver not found!" when the executable is missing, and an empty
        /// string otherwise, including after a launch error. fileread, fileout and closeafter are
        /// not passed to the process.
        /// </summary>
        public string BriefSolver_call(string fileread="", string fileout = "",string evento="", int closeafter = 0)
        {
            string msg = "";
            string file = "velroVia.exe";
            string name = Path.Combine(Application.StartupPath, file);
            if (!System.IO.File.Exists(name))
            {
                MessageBox.Show("Impossibile lanciare il solutore FEM:\n" + " applicazione non installata", "FEM Solver",
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return "File solver not found!";
            }
          
            Process FEM = new Process();
           
            try
            {
                // The default event name is used when none is given, so two calls without a name
                // share the same named event.
                if (evento == "") evento = "velroViaSolverCompleted";
                // The auto-reset named event is created before the process starts, so a signal
                // sent early by the solver is not lost. The name is passed in the arguments as
                // "||evento:<name>|" so the solver can open the same event.
                using (WaitHandle emsg = new EventWaitHandle(false, EventResetMode.AutoReset, evento))
                {

                    FEM.StartInfo.FileName = name;
                    FEM.StartInfo.Arguments = "||evento:" + evento + "|";
                    FEM.StartInfo.UseShellExecute = false;
                    // Standard output is redirected but never read here.
                    FEM.StartInfo.RedirectStandardOutput = true;
                    FEM.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    FEM.StartInfo.CreateNoWindow = false;
                    FEM.Start();
                
                    // Blocks the UI thread until the solver process sets the named event or ends
                    // (under Mono a named event is not shared between processes).
                    while (!emsg.WaitOne(200) && !FEM.HasExited) { }
                }

            }
            catch (Exception msg1)
            {
                MessageBox.Show("Impossibile eseguire il calcolo FEM:\n" + msg1.Message, "errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return msg;
        }

        /// <summary>
        /// Deflection test: a 120×200 beam, L = 5000, service class 3, with one serviceability load
        /// of Mx_end = 1000 and psi2 = 0.7. calcolo_freccia returns an array where [0] and [2] are
        /// the instantaneous maximum and its position, and [1] and [3] are the quasi-permanent
        /// ones. The report labels the scheme as a cantilever when schema_carichi is 1 and as a
        /// simply supported beam otherwise.
        /// </summary>
        private void campataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clTrave trave = new clTrave();
            trave.b = 120;
            trave.h = 200;
            trave.L = 5000;
            trave.classe_servizio = 3;

            trave.legno = new clMaterialeLegno();
            func_verifica_legno_trave(trave);
            // kdef is read for the service class before it is stored in the load, so the
            // quasi-permanent deflection uses creep for class 3.
            double kdef = trave.legno.kdef(trave.classe_servizio);
            clSollecitazioni_SLE sle = new clSollecitazioni_SLE();
            sle.qy = 0;
            sle.Mx_end = 1000;
            List<clSollecitazioni_SLE> qslu = new List<clSollecitazioni_SLE>();
            qslu.Add(sle);
            sle.kdef = kdef;
            sle.psi2 = 0.7;
            double[] fr = trave.calcolo_freccia(qslu);
            clUnione par = new clUnione();
            par.inizializza_unione();
            int num = 4;
            string msg  = "schema calcolo freccia : ";
            if (trave.schema_carichi == 1) msg += " mensola";
            if (trave.schema_carichi != 1) msg += " trave 2 appoggi";
            msg += "\n freccia inst : f,max = " + Math.Round(fr[0], num).ToString() + " mm";
            msg += "\n freccia,lim: w,lim = " + Math.Round(trave.freccia_lim_el, 4).ToString() + " mm";
            if (trave.schema_carichi != 1) msg += " (L/" + trave.freccia_rLsplim_el.ToString() + ")";
            if (trave.schema_carichi == 1) msg += " (L/" + trave.freccia_rLsplim_sbalzo_el.ToString() + ")";
            msg += "\n pos: " + Math.Round(fr[2], num).ToString() + " mm";

            msg += "\n freccia qp : f,max = " + Math.Round(fr[1], num).ToString() + " mm";
            if (trave.schema_carichi != 1) msg += " (L/" + trave.freccia_rLsplim.ToString() + ")";
            if (trave.schema_carichi == 1) msg += " (L/" + trave.freccia_rLsplim_sbalzo.ToString() + ")";
            msg += "\n freccia,lim: w,lim = " + Math.Round(trave.freccia_lim, 4).ToString() + " mm";
            msg += "\n pos: " + Math.Round(fr[3], num).ToString() + " mm";

            msg = msg + "\n E: " + trave.legno.E0m + " N/mm2";
            msg = msg + "\n Ix: " + trave.sezIx() + " mm4";

            msg = msg + "\n classe di servizio: " + trave.classe_servizio + " ";
            msg = msg + "\n kdef: " + kdef.ToString() + " ";

            // The text goes into a fresh joint's verification XML only so it can be shown through
            // the same web report view.
            par.xml_add_msg_marked(msg, "", "report freccia", "verifiche",false);
            show_report_WB(ref par.xVerifiche,true, ref this.RTB1);
        }

        /// <summary>
        /// Builds a default joint tagged "LOG_0" and runs its geometry check on VD1.
        /// </summary>
        private void maschiaturaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clUnione par = new clUnione();
            par.tag = "LOG_0";
            par.inizializza_default();
            verifica_geometria_unione(par,ref this.VD1);
        }

        /// <summary>
        /// Saves the canvas as BMP and returns the path from salva_IMG_VD. The lines after the try
        /// run only when saving throws: then iblack == 1 recolours the layers from file, the canvas
        /// is redrawn and "" is returned. The margin and trimming arguments are not used.
        /// </summary>
        public string Create_Bitmap_VD(string filename, ref AxVDProLib5.AxVDPro VD, int iblack,int dist_top, int dist_bottom, int dist_right, int dist_left,bool bTrimWhiteSpaces)
        {
            try
            {
                return clFunctionDisegna.salva_IMG_VD("bmp", ref VD, filename);
            }
            catch (Exception msg1)
            {
                MessageBox.Show("Impossibile salvare l'immagine:\n" + msg1.Message, "salva immagine VD1", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (iblack == 1)
            {
                clFunctionsGen.VD_layers_colorstring_set_from_file(ref VD);
            }
            VD.Refresh();
            VD.Redraw();
            return "";
        }

        private void bitmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
         
            // iblack = -1 means no layer recolouring.
            Create_Bitmap_VD("", ref this.VD1,-1,0,0,0,0,true);
        }

        /// <summary>
        /// Deflection test of a 6000-long 120×200 beam whose start node gets constraint "I", using
        /// the support compliances cs, cf and cc. Iy = 120·200³/12 = 80,000,000 mm⁴, and A and Ix
        /// come from the section methods.
        /// </summary>
        private void frecciaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clTrave trave = new clTrave();
            trave.legno = new clMaterialeLegno();
            trave.L = 6000;
            trave.b = 120;
            trave.h = 200;

            trave.nodo3D_in = new clNodo3D();
            trave.nodo3D_in.constraints_from_descr("I");
            trave.nodo3D_fin = new clNodo3D();
            double cs = 700;//comprimibilità della sella
                                   //comprimibilità del dispositivo di competenza di falda, misurato assemblando tutti gli elementi (ml/N)
            double cf = 2500;
            // comprimibilità del dispositivo di colmo, misurato assemblando tutti gli elementi (ml/N)
            double cc = 2190;
            double Ix = trave.sezIx();
            double Iy = (trave.b * Math.Pow(trave.h, 3) / 12);
            double A = trave.sezA();
            
            // 11500 is passed as the modulus in place of the material's value, while the shear
            // modulus comes from the material; shear deformation is included according to the
            // beam's freccia_def_taglio setting.
            double w = clFunctionExtra.deformata_trave(3000, 0, trave.L, 11500, trave.legno.Gm, A, Ix, cs, cf, cc, null, 1, 1, trave.freccia_def_taglio);
            w = clFunctionExtra.deformata_trave(3000, 0, trave.L, 11500, trave.legno.Gm, A, Ix, cs, cf, cc, null, 1, 1, trave.freccia_def_taglio);
            string s = w.ToString();
            double[] w0 = clFunctionExtra.deformata_trave_max(trave.L, 11500, trave.legno.Gm, A, Ix, cs, cf, cc, null, 1, 1, trave.freccia_def_taglio);
            string s1 = w0[0].ToString();
            w0 = clFunctionExtra.deformata_trave_max(trave.L, 11500, trave.legno.Gm, A, Ix, cs, cf, cc, null, 1, 1, trave.freccia_def_taglio);
            string s2 = w0[0].ToString();
        }

        private void tsbPG1_Click(object sender, EventArgs e)
        {
         
        }

        /// <summary>
        /// Builds a default joint of type "LL1" numbered 99 and runs its geometry check on VD1.
        /// </summary>
        private void memoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clUnione  par = new clUnione();
            par.tipo = "LL1";
            par.numero = 99;
            par.inizializza_default();
            verifica_geometria_unione(par, ref this.VD1);
        }

        private void stampeverificheCapriateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Prints the truss verification report with option 1.
            stampa_relazione_capriate(1);
        }

        private void mODULOEXTRAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clFunctionExtra.Show_weblink("extra");
        }

        private void programmaCORSILEGNOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clFunctionExtra.Show_weblink("corsi");
        }

        private void mnu_unioni_capriata_Click(object sender, EventArgs e)
        {

        }
    }
}
