/*
 * Holds the main form's shared state: licence levels, the program's title and version, working
 * file and folder names, archive lists, the current element and result-view choices, plus members
 * that forward to clFunctionDisegna. The public static fields live once per process and are
 * reachable without a form instance; the private ones belong to each form. The layer properties
 * write through to clFunctionDisegna, so a layer name set here is the one its drawing routines
 * see. The drawing wrappers only pass their arguments on, and one of them also adds the form's
 * Progetto.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AxVDProLib5;
using VDProLib5;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region licenza
        // Free-mode values: only the licence reading (inizializza, licenza_leggi, post_login) raises them.
        public static int Auth_U = 0;
        public static int Auth_U3D = 0;
        public static int Auth_CP = 0;
        public static int Auth_MAC = 0;
        public static int Auth_user_id = 0;
        public static string Auth_lic_num = "";
        /// <summary>
        /// Stored as a whole number, so comparing two values in this form compares the dates in
        /// order, since year, month and day run from the most to the least significant digits.
        /// </summary>
        public static int LicDataScad = 0;      // yyyyMMdd
        public static int NoLimits = 0;
        /// <summary>
        /// Unlike the static licence values above, these two are per form instance.
        /// </summary>
        private DateTime Auth_login_start_time;
        private string modeAuth = "";

        /// <summary>Auth levels named by the import checks (Auth 3 is the demo test version).</summary>
        static class Tipo_licenza
        {
            public const int time = 1;
            public const int full = 2;
            public const int time_full = 3;
            /// <summary>
            /// Shares the value 3 with time_full, so a check against either constant matches the
            /// same level.
            /// </summary>
            public const int time_full_massimale = 3;
        }
        #endregion

        #region software, cartelle e file di lavoro
        public static string SwTitle = "ixraVel";
        /// <summary>
        /// Read from the running assembly's version when the class is first used, in
        /// Version.ToString form.
        /// </summary>
        public static string SwRel = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// Kept without the leading dot; the temporary project path below ends in the same
        /// extension.
        /// </summary>
        private string KipExtension = "kleg";
        private string fileConfig = "config.xml";
        // plain names here: inizializza_crea_directory puts them under DirTmp
        private string fileXML_DatiProgetto = "DatiProgetto.xml";
        private string fileXML_DatiCalcolo = "DatiCalcolo.xml";
        private string xmlFileDatiCDS = "ImportData.xml";
        private string xmlFileDatiSwGen_sollecitazioni = "";
        /// <summary>
        /// Built once, when the form is created, from the folder of the executable: StartupPath,
        /// then tempprj, then prjtemp.kleg. Path.Combine is nested because it is called with two
        /// arguments at a time.
        /// </summary>
        private string FilePrjTemp = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "tempprj"), "prjtemp.kleg");
        /// <summary>
        /// The folder and archive paths from here on start empty, so until they are set, any code
        /// that builds a path from them gets a bare file name.
        /// </summary>
        private string DirDoc = "";
        private string DirFilmati = "";
        private string DirSaveRelazioni = "";
        private string DirPrjCDS = "";
        private string AuxDataFile = "";
        private string AuxStampeXmlFile = "";
        /// <summary>
        /// Public and static, unlike the other archive paths, so code outside a form instance can
        /// read it.
        /// </summary>
        public static string ArchivioComponentiFile = "";
        private string ArchivioProfiliFile = "";
        private string ArchivioProfiliUtenteFile = "";
        private string ArchivioLogSectionFile = "";
        private string ArchivioLogSectionUtenteFile = "";
        private string ArchivioGeneraleUtenteFile = "";
        private string ArchivioVitiFile = "";
        private string FileDataScarpe = "";
        private string Glob_chkUpdatedVersion_data = "";
        #endregion

        #region archivi e impostazioni
        private clSetting Settings = new clSetting();
        private double cForze = 1;
        public static clStampa Stampa = new clStampa();
        public static clHistory History = new clHistory();
        /// <summary>
        /// Static and public, so every form shares one screw list; the other archive lists below
        /// are private to each form.
        /// </summary>
        public static List<string[]> Archivio_Viti_WT_List = new List<string[]>();
        private List<string[]> Archivio_Scarpe_List = new List<string[]>();
        private List<string[]> Archivio_StaffeAlu_List = new List<string[]>();
        private List<clMaterialeAste> MaterialiAste = new List<clMaterialeAste>();
        private List<clSezione> ArchivioSezioni = new List<clSezione>();
        public static List<clSezione> ArchivioSezioniLog = new List<clSezione>();
        private List<clBlocco> Blocchi = new List<clBlocco>();
        private clMaterialeLegno MatLegnoTmp = new clMaterialeLegno();
        private bool BulloneDimAuto = true;
        private string SettingMode = "";
        private string div_report = "--------------------------------------------------";
        #endregion

        #region elementi correnti e visualizzazione risultati
        private clSaldatura SaldaturaGlob;
        private clSezione SezioneGlob;
        private List<string> AstaCDSTratti;
        private List<clCarico> CombinazioniCarichiCDS = new List<clCarico>();
        private double[] BoxClipXY;
        private int VisRis_liv = 1;
        /// <summary>
        /// Starts with one empty entry, so the array is never null or empty before result types are
        /// chosen.
        /// </summary>
        private string[] VisRis_Verifiche_tipi = new string[] { "" };
        private int VisSoll_cond_comb = 1;
        /// <summary>
        /// Labels of the stress types offered in the result view; VisSoll_cond_comb starts at 1.
        /// </summary>
        private string[] VisSoll_tipi_soll = new string[] { "N", "V", "Vort", "M", "Ni", "Nf", "N,traz", "N extr,compr", "N extr,traz" };
        // the wall and column templates of the structure
        private clParete_PlatformFrame parete_PF_rif { get { return struttura_platformframe.parete_std; } }
        private clTrave pilastro_tipo { get { return struttura_platformframe.pilastro_tipo; } }
        #endregion

        #region disegno: nomi e funzioni comuni di clFunctionDisegna
        /// <summary>
        /// Each layer property reads and writes the static member of clFunctionDisegna. Setting one
        /// here therefore renames the layer for every caller that draws through clFunctionDisegna,
        /// not only for this form.
        /// </summary>
        private string Layer_linee_costruzione { get { return clFunctionDisegna.Layer_linee_costruzione; } set { clFunctionDisegna.Layer_linee_costruzione = value; } }
        private string Layer_tratteggio { get { return clFunctionDisegna.Layer_tratteggio; } set { clFunctionDisegna.Layer_tratteggio = value; } }
        private string Layer_sezioni { get { return clFunctionDisegna.Layer_sezioni; } set { clFunctionDisegna.Layer_sezioni = value; } }
        private string Layer_carichi { get { return clFunctionDisegna.Layer_carichi; } set { clFunctionDisegna.Layer_carichi = value; } }
        private string Layer_fili { get { return clFunctionDisegna.Layer_fili; } set { clFunctionDisegna.Layer_fili = value; } }
        private string Layer_pannelli { get { return clFunctionDisegna.Layer_pannelli; } set { clFunctionDisegna.Layer_pannelli = value; } }
        private string Layer_pareti { get { return clFunctionDisegna.Layer_pareti; } set { clFunctionDisegna.Layer_pareti = value; } }
        private string Layer_pilastri { get { return clFunctionDisegna.Layer_pilastri; } set { clFunctionDisegna.Layer_pilastri = value; } }
        private string Layer_travi { get { return clFunctionDisegna.Layer_travi; } set { clFunctionDisegna.Layer_travi = value; } }
        private string Layer_solai { get { return clFunctionDisegna.Layer_solai; } set { clFunctionDisegna.Layer_solai = value; } }
        private string Layer_fondazioni { get { return clFunctionDisegna.Layer_fondazioni; } set { clFunctionDisegna.Layer_fondazioni = value; } }
        private string Layer_aste_acciaio { get { return clFunctionDisegna.Layer_aste_acciaio; } set { clFunctionDisegna.Layer_aste_acciaio = value; } }
        /// <summary>
        /// Read-only: text size, drawing distance and block names come from clFunctionDisegna and
        /// cannot be changed through the form.
        /// </summary>
        private int Text_size { get { return clFunctionDisegna.Text_size; } }
        private double distDis { get { return clFunctionDisegna.distDis; } }
        /// <summary>
        /// Settable, unlike the block names below it; the path is stored in clFunctionDisegna.
        /// </summary>
        private string FileDataDrawig { get { return clFunctionDisegna.FileDataDrawig; } set { clFunctionDisegna.FileDataDrawig = value; } }
        private string blkHatchConcrete_name { get { return clFunctionDisegna.blkHatchConcrete_name; } }
        private string blk_sist_rif_asta_name { get { return clFunctionDisegna.blk_sist_rif_asta_name; } }
        private string libblk_dado_std_d1_name { get { return clFunctionDisegna.libblk_dado_std_d1_name; } }
        private string libblk_dado_std_d1_top_name { get { return clFunctionDisegna.libblk_dado_std_d1_top_name; } }

        /// <summary>
        /// Thin wrappers that keep the form's older call signatures; each passes its arguments,
        /// including the ref viewer control, unchanged to the clFunctionDisegna method of the same
        /// name.
        /// </summary>
        private void VD_redraw(ref AxVDPro VD) { clFunctionDisegna.VD_redraw(ref VD); }
        private void disegna_blk_connettore_2D(ref clConnettore connettore, bool asse, ref AxVDPro VD) { clFunctionDisegna.disegna_blk_connettore_2D(ref connettore, asse, ref VD); }
        private void disegna_blk_bullone_2D(ref clConnettore bullone, bool asse, ref AxVDPro VD) { clFunctionDisegna.disegna_blk_bullone_2D(ref bullone, asse, ref VD); }
        private void disegna_angolare_Blk2D(ref clBloccoPiastre angolare, ref AxVDPro VD, bool b2D, bool b3D, bool bquota, bool clear) { clFunctionDisegna.disegna_angolare_Blk2D(ref angolare, ref VD, b2D, b3D, bquota, clear); }
        private vdPolyline disegna_pl_trave_2D(clTrave trave, int sezione, bool posiziona, ref AxVDPro VD) { return clFunctionDisegna.disegna_pl_trave_2D(trave, sezione, posiziona, ref VD); }
        /// <summary>
        /// The one wrapper that adds an argument: it passes the form's Progetto by reference ahead
        /// of the angle and anchorage.
        /// </summary>
        private vdBlock disegna_tabella_datiAngolare_Std(ref clBloccoPiastre angolare, ref clBloccoAncoraggio ancoraggio, ref AxVDPro VD) { return clFunctionDisegna.disegna_tabella_datiAngolare_Std(ref Progetto, ref angolare, ref ancoraggio, ref VD); }
        /// <summary>
        /// The flags choose DXF output, which viewers to clear first, and whether to draw in 2D, in
        /// 3D or as a block, across the two viewer controls.
        /// </summary>
        private void disegna_saldatura(ref clSaldatura saldatura, bool b_dxf, bool b_clearVD2, bool b_clearVD1, bool b_2d, bool b_3d, bool b_blk, ref AxVDPro VD2D, ref AxVDPro VD3D) { clFunctionDisegna.disegna_saldatura(ref saldatura, b_dxf, b_clearVD2, b_clearVD1, b_2d, b_3d, b_blk, ref VD2D, ref VD3D); }
        private void disegna_cordone_saldatura(ref clSaldatura saldatura, int index_cordone, int num_cordoni, bool b_dxf, bool b_clearVD2, bool b_clearVD1, bool b_2d, bool b_3d, bool b_blk, ref AxVDPro VD2D, ref AxVDPro VD3D) { clFunctionDisegna.disegna_cordone_saldatura(ref saldatura, index_cordone, num_cordoni, b_dxf, b_clearVD2, b_clearVD1, b_2d, b_3d, b_blk, ref VD2D, ref VD3D); }
        #endregion
    }
}
