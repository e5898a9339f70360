/*
 * Declares the state of the main window as a partial Form: many Windows Forms menus, tool strips,
 * split containers, tree, rich-text, browser and dialog controls, two VectorDraw ActiveX drawing
 * controls, an Xtreme property grid, and a few plain fields for counters, undo, dimension styles,
 * report XML and MigraDoc layout. None of the declarations has an initializer. Every reference
 * field therefore starts as null, and every numeric or bool field starts as zero or false. Any
 * code that touches a control has to run after that control has been assigned. Four fields are
 * static, so every frmMain in the process shares them.
 */
namespace ixraVel
{
    using AxVDProLib5;
    using AxXtremePropertyGrid;
    using ixraVel;
    using MigraDocCore.DocumentObjectModel;
    using MigraDocCore.DocumentObjectModel.Shapes;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.DirectoryServices;
    using System.IO;
    using System.Management;
    using System.Windows.Forms;
    using System.Xml;

    public partial class frmMain : Form
    {
        /// <summary>
        /// The watcher is held in a field so it stays alive and keeps raising events for as long as
        /// the form exists. A local variable would leave it open to collection once the method that
        /// created it returns.
        /// </summary>
        private FileSystemWatcher watcher;
        /// <summary>
        /// This is a 16-bit signed value, so it can hold -32768 to 32767. Arithmetic that mixes it
        /// with int values gives an int, and assigning back into this field needs an explicit cast.
        /// </summary>
        public short NumCollasso;
        /// <summary>
        /// Both counters are public and start at zero when the form is built. Other classes can
        /// read or reset them without going through this form.
        /// </summary>
        public int SaveAutoStepCount;
        /// <summary>
        /// Both are ints. In the default unchecked context, an increment past 2147483647 wraps to
        /// -2147483648 instead of throwing. Inside a checked block, the same increment raises
        /// OverflowException.
        /// </summary>
        public int VerAutoStepCount;
        /// <summary>
        /// The undo manager is a single instance per form. Any step that records or replays undo
        /// state through it affects this window only.
        /// </summary>
        private GlobalUndoManager undoManager;
        /// <summary>
        /// This is the standard Windows Forms container for components that are not controls.
        /// Components added to it are disposed when the container is disposed.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// menuStrip1, msTVTop and msTV are three separate MenuStrip instances. A Form exposes a
        /// single MainMenuStrip property, so at most one of them can be the form's main menu
        /// through that property.
        /// </summary>
        private MenuStrip menuStrip1;
        /// <summary>
        /// statusStrip1 and statusStripVD1 are independent StatusStrip instances. An item shows
        /// only on the strip whose Items collection holds it. A ToolStripItem can belong to only
        /// one ToolStrip at a time, so adding it to another strip removes it from the first.
        /// </summary>
        private StatusStrip statusStrip1;
        /// <summary>
        /// Buttons on this ToolStrip raise Click on the UI thread. A handler that runs for a long
        /// time keeps the whole form from repainting until it returns.
        /// </summary>
        private ToolStrip tsleft1;
        private ToolStripButton tsbLzoome;
        /// <summary>
        /// ToolStripContainer places top, bottom, left and right panels around a ContentPanel. The
        /// user can drag tool strips between the edge panels at run time, so a strip's position is
        /// not fixed by where it was first placed.
        /// </summary>
        private ToolStripContainer toolStripContainer1;
        /// <summary>
        /// A SplitContainer always has exactly two panels, Panel1 and Panel2, with a movable
        /// splitter between them. Setting Panel1Collapsed or Panel2Collapsed hides one panel and
        /// gives the whole area to the other. Clearing the flag brings back the split at its
        /// previous SplitterDistance.
        /// </summary>
        private SplitContainer splitContainer2;
        private ToolStripMenuItem testDisegnaToolStripMenuItem;
        private MenuStrip msTVTop;
        /// <summary>
        /// A ContextMenuStrip opens on right-click only for controls whose ContextMenuStrip
        /// property refers to it; any other use needs an explicit Show call. cmsVDPro,
        /// contextMenuStripTV, contextMenuStrip1 and contextMenuVD are four separate menus, and
        /// each keeps its own items.
        /// </summary>
        private ContextMenuStrip cmsVDPro;
        private ToolStripMenuItem zoomToolStripMenuItem;
        private ToolStripMenuItem eToolStripMenuItem;
        private ToolStripMenuItem pToolStripMenuItem;
        private ToolStripMenuItem view3DToolStripMenuItem;
        private ToolStripMenuItem vISWToolStripMenuItem;
        private ToolStripMenuItem vROTToolStripMenuItem;
        private ToolStripMenuItem renderToolStripMenuItem;
        private ToolStripMenuItem wIREToolStripMenuItem;
        private ToolStripMenuItem sHADEONToolStripMenuItem;
        private ToolStripMenuItem rENDERToolStripMenuItem1;
        private ToolStripMenuItem hIDEToolStripMenuItem;
        /// <summary>
        /// DisplayStyle decides whether a ToolStripButton draws its Image, its Text or both. With
        /// ImageAndText, the button grows to fit the text while AutoSize is true.
        /// </summary>
        private ToolStripButton VISW;
        private ToolStripButton tsbL_rend_HIDE;
        private ToolStripButton tsbL_rend_SHADEON;
        private ToolStripButton toolStripButton4;
        private ToolStripButton tsbL_rend_WIRE;
        /// <summary>
        /// A ToolStripSeparator only draws a divider and cannot be selected or clicked. It draws a
        /// horizontal line in a drop-down and a vertical line on a horizontal ToolStrip.
        /// </summary>
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbLRENDER;
        private ToolStripMenuItem impostazioniToolStripMenuItem;
        private ToolStripMenuItem layersToolStripMenuItem;
        private ToolStripMenuItem archivioToolStripMenuItem;
        private ToolStripMenuItem materialiToolStripMenuItem;
        private ToolStripMenuItem testToolStripMenuItem;
        private ToolStripMenuItem collectionsToolStripMenuItem;
        private ToolStripMenuItem elencoToolStripMenuItem;
        /// <summary>
        /// SplitterDistance is measured in pixels from the left or top edge, depending on
        /// Orientation. With the default Vertical orientation, the two panels sit side by side.
        /// </summary>
        private SplitContainer splitContainer3;
        private SplitContainer splitContainer4;
        /// <summary>
        /// TreeView.SelectedNode is null while no node is selected, and a node's Tag is null unless
        /// something assigned it, so code reading either value has to check for null first. Nodes
        /// added before the control's handle exists are kept and appear once the handle is created.
        /// </summary>
        private TreeView TV1;
        /// <summary>
        /// Assigning Rtf a string that is not valid RTF throws ArgumentException. Assigning Text
        /// replaces all content and drops the existing formatting. RTB1, RTB_report and
        /// RTB_verifica are three separate boxes, each with its own content.
        /// </summary>
        private RichTextBox RTB1;
        private ToolStripMenuItem blocchiToolStripMenuItem;
        private ToolStripMenuItem msTVTop1;
        private ToolStripMenuItem ImporttoolStripMenuItem;
        private ToolStripMenuItem ImportDatiPrjExtToolStripMenuItem;
        /// <summary>
        /// This field is static, so one value is shared by every frmMain instance and lives for the
        /// whole process. Writing it from one window changes what every other window sees.
        /// </summary>
        public static string kNg;
        /// <summary>
        /// It is an int, not a bool, so it can carry more than two states. Like the other int
        /// fields it is zero until something assigns it.
        /// </summary>
        private int Glob_chkUpdatedVersion_exist;
        /// <summary>
        /// Object snap mode is stored as a plain int with no range check here. Any value is
        /// accepted at this level.
        /// </summary>
        private int Osnap_mode;
        /// <summary>
        /// Both flags are public and default to false. They stay false until code outside the
        /// declaration sets them.
        /// </summary>
        public bool Auth_login;
        public bool modeTest;
        private ContextMenuStrip contextMenuStripTV;
        /// <summary>
        /// cmsTV1 to cmsTV3 are visible only while their owning menu is open. Their Enabled and
        /// Visible values can be set in advance and take effect the next time the menu is shown.
        /// </summary>
        private ToolStripMenuItem cmsTV1;
        private ToolStripMenuItem cmsTV2;
        private ToolStripMenuItem cmsTV3;
        private MenuStrip msTV;
        /// <summary>
        /// A value assigned to a ToolStripMenuItem's ShortcutKeys must combine a key with a
        /// modifier such as Ctrl or Alt, or be a function key. Other values throw
        /// InvalidEnumArgumentException on assignment.
        /// </summary>
        private ToolStripMenuItem msTV1;
        private ToolStripMenuItem msTV11;
        private ToolStripMenuItem msTV12;
        private ToolStripMenuItem msTV2;
        private ToolStripMenuItem selezionaASchermoToolStripMenuItem;
        private ToolStripMenuItem msTV13;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem msTV14;
        /// <summary>
        /// butPG1 and buttonPG1 are two distinct Button fields, and each raises its own Click.
        /// Pressing Enter clicks a Button only when it has focus or is the form's AcceptButton.
        /// </summary>
        private Button butPG1;
        private ToolStripMenuItem msTV21;
        private ToolStripMenuItem msTV22;
        private ToolStripMenuItem msTV23;
        private ToolStripMenuItem msTV24;
        private ToolStripMenuItem msTV4;
        private ToolStripMenuItem msTV41;
        private ToolStripMenuItem msTV42;
        private ToolStripMenuItem msTV43;
        private ToolStripMenuItem msTV44;
        /// <summary>
        /// The three dimension styles and the plan style are separate fields, so each drawing
        /// context can keep its own settings. They are null until assigned.
        /// </summary>
        private VDProLib5.vdDimstyle DimStyle;
        private VDProLib5.vdDimstyle DimStyle2;
        private VDProLib5.vdDimstyle DimStyle3;
        private VDProLib5.vdDimstyle DimStylePiante;
        /// <summary>
        /// A pen width of zero is the default for a double field until it is assigned.
        /// </summary>
        private double PenWidth;
        private ToolStripMenuItem msTVTop2;
        private ToolStripMenuItem msTV3;
        private ToolStripMenuItem verificaToolStripMenuItem;
        private ToolStripMenuItem settingsVerificaToolStripMenuItem;
        private ToolStripMenuItem mnuParamStampa;
        /// <summary>
        /// When a ToolStrip's items do not fit, the items past the available length move into the
        /// overflow drop-down, because Overflow defaults to AsNeeded. An item can therefore be
        /// present on the strip yet not visible on screen.
        /// </summary>
        private ToolStrip toolStripTop;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbTop_fwdVer;
        private ToolStripButton VLEFT;
        /// <summary>
        /// Despite the name, toolStripButton31 is a ToolStripSeparator. It has no Checked or
        /// CheckOnClick and only draws a divider.
        /// </summary>
        private ToolStripSeparator toolStripButton31;
        private ToolStripMenuItem calcolaToolStripMenuItem;
        private ToolStripMenuItem caricoNeveToolStripMenuItem;
        private ToolStripMenuItem solaiToolStripMenuItem;
        private ToolStripMenuItem archiviocarichiToolStripMenuItem;
        /// <summary>
        /// HelpProvider shows help for a control only after SetHelpString, SetHelpKeyword or
        /// SetShowHelp has been called for that control. Pressing F1 on a control with no entries
        /// does nothing through this component. When HelpNamespace is set, it names the help file
        /// or URL used for keywords.
        /// </summary>
        private HelpProvider helpProvider1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem helpOnLineToolStripMenuItem;
        /// <summary>
        /// One ToolTip component can serve many controls through SetToolTip. ToolStripItems do not
        /// use it: they show their own ToolTipText when the owning strip's ShowItemToolTips is
        /// true.
        /// </summary>
        private ToolTip toolTip1;
        private ToolStripButton VFRONT;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem softwareSiteToolStripMenuItem;
        /// <summary>
        /// A ToolStripComboBox reports SelectedIndex -1 and SelectedItem null when nothing is
        /// selected. This includes the moment right after its Items are cleared, so a read of
        /// SelectedItem needs a null check.
        /// </summary>
        private ToolStripComboBox tsbTop_cboTipoNodoInsert;
        private ToolStripMenuItem visualizzaToolStripMenuItem;
        private ToolStripMenuItem spettriToolStripMenuItem;
        private ToolStripMenuItem stampaToolStripMenuItem;
        private ToolStripMenuItem reportVerificheToolStripMenuItem;
        private ToolStripMenuItem DatiGeneralitoolstripmenu;
        private ToolStripMenuItem stampareportAVideoToolStripMenuItem;
        private ToolStripMenuItem stampademoToolStripMenuItem;
        private ToolStripMenuItem stampabitmapImmagineToolStripMenuItem;
        private ToolStripMenuItem msTV15;
        private ToolStripButton tsbL_rend_SHADE;
        private ToolStripButton tsbL_rend_RENDER;
        private ToolStripMenuItem disegnaTraveToolStripMenuItem;
        private ToolStripMenuItem disegnaCapriataToolStripMenuItem;
        private ToolStripMenuItem intersezioneToolStripMenuItem;
        private ToolStripMenuItem misuraDistanzaToolStripMenuItem;
        /// <summary>
        /// A ToolStripStatusLabel repaints only when the UI thread processes messages. Text set
        /// during a long synchronous step may not appear until that step returns.
        /// </summary>
        private ToolStripStatusLabel tsMsgBottom;
        private ToolStripMenuItem disegnaToolStripMenuItem;
        private ToolStripMenuItem msTV16;
        /// <summary>
        /// ShowDialog returns DialogResult.OK only when the user confirms. On Cancel, FileName
        /// keeps its previous value, so callers must test the result before using the name. With
        /// the default OverwritePrompt, choosing an existing file asks the user to confirm first.
        /// </summary>
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem testToolStripMenuItem1;
        private ToolStripMenuItem salvaBitmapToolStripMenuItem;
        private ToolStripMenuItem stampaimpostaStampaToolStripMenuItem;
        /// <summary>
        /// PG1 is an AxHost wrapper around an ActiveX control. Its properties and methods throw
        /// InvalidActiveXStateException until the underlying control has been created. Like any
        /// ActiveX host, it must live on a single-threaded apartment UI thread.
        /// </summary>
        private AxPropertyGrid PG1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem dXFToolStripMenuItem;
        private ToolStripButton toolStripButton2;
        private ToolStripButton stampaToolStripButton;
        private ToolStripButton salvaToolStripButton;
        private ToolStripButton apriToolStripButton;
        private ToolStripButton nuovoToolStripButton;
        private ToolStripSeparator toolStripSeparator;
        /// <summary>
        /// This field has the same name as its type. C# reads the simple name ToolStripButton as
        /// the field where a value is expected and as the type where a type is expected, so both
        /// uses compile inside this class. RelativeVertical, RelativeHorizontal and ShapePosition
        /// below follow the same rule.
        /// </summary>
        private ToolStripButton ToolStripButton;
        private ToolStripMenuItem materialelegnoToolStripMenuItem;
        private ToolStripButton tsbTop_InsertNodo;
        /// <summary>
        /// Split_VD_Report, split_Reports, splitVD and splitContainer_VD1 are further
        /// SplitContainers. When they are nested, moving an outer splitter resizes every panel
        /// inside it. FixedPanel decides which side keeps its size when the form is resized.
        /// </summary>
        private SplitContainer split_VDRep_scelta;
        /// <summary>
        /// Each Button field is a Control and appears only after being added to some Controls
        /// collection. A Button that is created but never added stays off screen.
        /// </summary>
        private Button but_tipoNodo_TCA_01;
        private ToolStripMenuItem disegnaPfTestToolStripMenuItem;
        /// <summary>
        /// The report document and its root node are static and shared by all instances of the
        /// form. The root node is only meaningful while it belongs to the document currently held
        /// in xmlDocReport. Replacing the document without resetting the root leaves xRootDoc
        /// pointing into the old tree.
        /// </summary>
        public static XmlDocument xmlDocReport;
        /// <summary>
        /// An XmlNode can be appended only inside its own OwnerDocument. Adding a node created by a
        /// different XmlDocument throws ArgumentException, so nodes from elsewhere must pass
        /// through ImportNode first.
        /// </summary>
        public static XmlNode xRootDoc;
        private Button but_tipoNodo_tc02;
        private Button but_tipoNodo_cf01;
        private Button but_tipoNodo_tc03;
        /// <summary>
        /// Unlike the but_tipoNodo fields, which are Buttons, but_3D and but_2D are
        /// ToolStripButtons. They live in a ToolStrip's Items rather than in a Controls collection.
        /// </summary>
        private ToolStripButton but_3D;
        private ToolStripButton but_2D;
        private Button but_tipoNodo_CPA_02;
        private SplitContainer Split_VD_Report;
        private RichTextBox RTB_report;
        private ToolStripMenuItem importaBlkToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton but_VisAreaInters;
        private ToolStripButton but_salva_DWG;
        private ToolStripButton but_save_bmp;
        private ToolStripButton but_add_Image;
        private SplitContainer splitVD;
        private ToolStripMenuItem blocchiVd2ToolStripMenuItem;
        /// <summary>
        /// A ToolStripComboBox can hold any objects in Items, and the list shows each one's
        /// ToString result. A custom object without a ToString override shows its type name.
        /// </summary>
        private ToolStripComboBox cboUnioni;
        /// <summary>
        /// Disabling a GroupBox disables every child control it contains, because a child reports
        /// Enabled false while any parent is disabled. Hiding a GroupBox hides every child the same
        /// way. gbTop, groupBox1, groupBox2 and groupBox3 are the four GroupBoxes.
        /// </summary>
        private GroupBox gbTop;
        private Button but_tipoNodo_base_ll1;
        private Button but_tipoNodo_base_ll2;
        private Button but_tipoNodo_base_AL1;
        private Button but_tipoNodo_base_AL2;
        private SplitContainer split_Reports;
        private RichTextBox RTB_verifica;
        /// <summary>
        /// VD1 and VD2 are two separate VectorDraw controls, each with its own document. Entities,
        /// layers and views set on one do not carry over to the other.
        /// </summary>
        private AxVDPro VD2;
        private ToolStrip toolStrip2;
        private ToolStripButton tsbVD2_dwg;
        private ToolStripButton tsbVD2_bmp;
        private Button but_tipoNodo_base_A2L;
        private ToolStripMenuItem matrixToolStripMenuItem;
        private ToolStripButton tsbVD2_lay_travi;
        private ToolStripButton tsbVD2_lay_piastre;
        private ToolStripButton tsb_UNDO;
        private ToolStripButton tsbVD2_lay_connettori;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripLabel toolStripLabel1;
        private ToolStripLabel toolStripLabel2;
        private Button but_PlatformFrame_01;
        private ToolStripMenuItem richiediAssistenzaRemotaToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem manualePDFToolStripMenuItem;
        private ToolStripMenuItem richiediUnaPresentazioeOnlineToolStripMenuItem;
        private GroupBox groupBox3;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        /// <summary>
        /// Changing SelectedIndex from code raises SelectedIndexChanged just as a user's pick does.
        /// A handler attached to that event also runs while code fills or selects the list.
        /// </summary>
        private ToolStripComboBox cboListBlocchi;
        private ToolStripMenuItem gestioneBlocchiToolStripMenuItem;
        private ToolStripMenuItem nUOVONODOToolStripMenuItem;
        private ToolStripMenuItem paretiPFToolStripMenuItem;
        private ToolStripMenuItem demoImportToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton tsbVD2_crea_parete_from_dxf;
        private ToolStrip toolstrip_struttura_platformframe;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton10;
        private ToolStripMenuItem salvaToolStripMenuItem1;
        private ToolStripMenuItem salvaConNomeToolStripMenuItem1;
        private ToolStripMenuItem CorsiToolStripMenuItem;
        private ToolStripButton toolStripButton11;
        private ToolStripButton tsb_strutturaPF_VD2_2D;
        private SplitContainer splitContainer_VD1;
        private ToolStrip tstop_VD1_strutturaPF;
        private ToolStripButton toolStripButton22;
        private ToolStripButton toolStripButton23;
        /// <summary>
        /// statusStripVD1 is a StatusStrip of its own. A ToolStripStatusLabel shows on it only if
        /// that label is in this strip's Items collection.
        /// </summary>
        private StatusStrip statusStripVD1;
        private ToolStripStatusLabel statusbar_VD1_label;
        /// <summary>
        /// Like PG1, VD1 is an AxHost wrapper. Calls made before its ActiveX control is created
        /// throw InvalidActiveXStateException, and it must be used only from the UI thread that
        /// created it.
        /// </summary>
        private AxVDPro VD1;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton toolStripButton25;
        private ToolStripButton tsbVD2_disegnacarichi;
        private ToolStripButton toolStripButton27;
        private ToolStripButton toolStripButton28;
        /// <summary>
        /// A ToolStripButton flips Checked by itself on each click only when CheckOnClick is true.
        /// Otherwise Checked changes only when code assigns it, and CheckedChanged fires in both
        /// cases.
        /// </summary>
        private ToolStripButton tsb_strutturaPF_dxf_onoff;
        private ToolStripMenuItem classPropertyToolStripMenuItem;
        private ToolStripMenuItem infoVersioniToolStripMenuItem;
        private ToolStripMenuItem loginToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripSeparator toolStripSeparator17;
        /// <summary>
        /// progetto1ToolStripMenuItem to progetto8ToolStripMenuItem are eight separate item fields,
        /// and no array groups them here. Reaching them in a loop needs either the parent's
        /// DropDownItems collection or an explicit list.
        /// </summary>
        private ToolStripMenuItem progettiRecentiToolStripMenuItem;
        private ToolStripMenuItem progetto1ToolStripMenuItem;
        private ToolStripMenuItem progetto2ToolStripMenuItem;
        private ToolStripMenuItem progetto3ToolStripMenuItem;
        private ToolStripMenuItem progetto4ToolStripMenuItem;
        private ToolStripMenuItem progetto5ToolStripMenuItem;
        private ToolStripMenuItem progetto6ToolStripMenuItem;
        private ToolStripMenuItem progetto7ToolStripMenuItem;
        private ToolStripMenuItem progetto8ToolStripMenuItem;
        private ToolStripMenuItem apriProgettoToolStripMenuItem1;
        private ToolStripMenuItem nuovoProgettoToolStripMenuItem2;
        private ToolStripMenuItem nodiInLegnoToolStripMenuItem1;
        private ToolStripMenuItem NewstrutturaPlatformframeToolStripMenuItem1;
        private ToolStripMenuItem solaioInLegnoToolStripMenuItem;
        private ToolStripMenuItem telaioInLegnoToolStripMenuItem;
        private ToolStripMenuItem registratiToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem richiediOffertaAbbonamentoToolStripMenuItem;
        private ToolStripMenuItem stampaWToolStripMenuItem;
        private ToolStripMenuItem test1ToolStripMenuItem;
        private ToolStripMenuItem reportDocToolStripMenuItem;
        private ToolStripButton tsbVD2_showAxis;
        private ToolStripButton tsbVD2_VTOP;
        private ToolStripButton tsbVD2_ZALL;
        private ToolStripButton tsbVD2_VNW;
        private ToolStrip toolStrip_VD1_unioni;
        private ToolStripButton butVD1_DWG;
        private ToolStripButton butVD1_bmp;
        private ToolStripButton butVD1_TabConnettori;
        private ToolStripButton butVD1_Conn3D;
        private ToolStripButton tsbVD2_zoomE;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton tsb_BN_C;
        /// <summary>
        /// With the default DropDown style, the user can type text that matches no entry in Items.
        /// Only the DropDownList style restricts input to existing entries.
        /// </summary>
        private ToolStripComboBox tsVD1_cbo_piano;
        private ToolStripMenuItem filmatiDemoToolStripMenuItem;
        private ToolStripMenuItem filmatoDemo1GeneraleToolStripMenuItem;
        private ToolStripMenuItem apriDirectoryFilmatiToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator20;
        /// <summary>
        /// toolstrip_Unioni_base_tools is one of several independent ToolStrips, along with
        /// toolstrip_struttura_platformframe, toolStrip_Unioni_CP, toolStrip_unioni_varie and
        /// toolStrip_unioni_new. Hiding one with Visible false leaves the state of its items
        /// unchanged for when it is shown again.
        /// </summary>
        private ToolStrip toolstrip_Unioni_base_tools;
        private ToolStripButton tsb_CDS_import;
        private ToolStripButton tsb_CDS_import_carichi_trave;
        private ToolStripMenuItem kipToolsToolStripMenuItem;
        private ToolStripMenuItem cDSImportToolStripMenuItem;
        private ToolStripMenuItem testDocToolStripMenuItem;
        private ToolStripMenuItem disegnaTraveLogToolStripMenuItem;
        /// <summary>
        /// With Multiselect false, FileNames holds a single entry equal to FileName.
        /// CheckFileExists defaults to true, so a typed name of a file that does not exist is
        /// rejected before the dialog can return OK.
        /// </summary>
        private OpenFileDialog openFileDialog1;
        private ToolStripButton tsbVerificaUnione;
        /// <summary>
        /// An ImageList stores every image at its single ImageSize and scales images of other sizes
        /// when they are added. imageListTV, imageListIco and imageList32 are separate lists, so an
        /// image index is meaningful only for the list it came from.
        /// </summary>
        private ImageList imageListTV;
        private ImageList imageListIco;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem richiediAttivazioneLicenzaOFFLINEToolStripMenuItem;
        private ToolStripMenuItem leggiLicenzaOFFLINEToolStripMenuItem;
        private ToolStripMenuItem testSalvaVdToolStripMenuItem;
        private ToolStripMenuItem testPathToolStripMenuItem;
        private ToolStripMenuItem testaSaveDwgToolStripMenuItem;
        private ToolStrip tstop_VD1_unioni;
        private ToolStripButton toolStripButton29;
        private ToolStripButton toolStripButton30;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripButton toolStripButton32;
        private ToolStripButton tsb_strutturaPF_VD2_3D_1piano;
        private ToolStripButton tsb_strutturaPF_dettagli;
        private ToolStripButton toolStripButton36;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripMenuItem normaToolStripMenuItem;
        /// <summary>
        /// ToolStripComboBox.ComboBox exposes the hosted ComboBox control. That is how to reach
        /// settings that the ToolStrip wrapper does not surface.
        /// </summary>
        private ToolStripComboBox cboNorma;
        private ToolStripMenuItem testSaldaturaToolStripMenuItem;
        private ToolStripMenuItem testAncoraggioToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripMenuItem scaricaAggiornamentoToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripButton toolStripButton43;
        private ToolStrip toolStrip_function;
        private ToolStripButton toolStripButton46;
        private ToolStripButton nuovoToolStripButton1;
        private ToolStripButton apriToolStripButton1;
        private ToolStripButton salvaToolStripButton1;
        private ToolStripButton stampaToolStripButton1;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripButton toolStripButton45;
        private ToolStripSeparator toolStripSeparator28;
        private ToolStripButton ToolStripButton47;
        private ToolStripMenuItem msTVTop3;
        private ToolStripMenuItem msTVTop31;
        private ToolStripMenuItem msTVTop32;
        /// <summary>
        /// WebBrowser hosts an Internet Explorer ActiveX control. Navigate returns at once and
        /// loading continues asynchronously, so Document reflects the new page only after
        /// DocumentCompleted fires. webBrowser1, WBVerifiche and WBcontrolli each show their own
        /// page.
        /// </summary>
        private WebBrowser webBrowser1;
        private ToolStripButton chkTabConn;
        private ToolStripMenuItem disegnaTabConnToolStripMenuItem;
        private ToolStripMenuItem vd2ToolStripMenuItem;
        private ToolStripMenuItem vd1ToolStripMenuItem;
        private ToolStripMenuItem disegnaTabSaldatureToolStripMenuItem;
        private ToolStripMenuItem inviaUnCommentoToolStripMenuItem;
        private ToolStripMenuItem comunicaUnBugToolStripMenuItem;
        private ToolStripMenuItem inviaLaTuaRichiestaDiNuoveFunzioniToolStripMenuItem;
        private ToolStripMenuItem componentiToolStripMenuItem;
        private ToolStripMenuItem angolariToolStripMenuItem;
        private ToolStripMenuItem ms11ToolStripMenuItem;
        private ToolStripMenuItem ms12ToolStripMenuItem;
        private ToolStripButton tsbPF_add;
        private ToolStripButton tsbPF_delete;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripButton tsbPF_dxf;
        private ToolStripButton tsbPF_quotalineare;
        private ContextMenuStrip contextMenuVD;
        private ToolStripMenuItem menuVD1;
        private ToolStripMenuItem menuVD2;
        private ToolStripButton tsbPF_megaparete;
        private ToolStripMenuItem layersToolStripMenuItem1;
        private ToolStripMenuItem vD1ToolStripMenuItem1;
        private ToolStripMenuItem ms13ToolStripMenuItem;
        private ToolStripMenuItem funcToolStripMenuItem;
        private ToolStripMenuItem getClosestFiloToolStripMenuItem;
        private ToolStripMenuItem ancorantiToolStripMenuItem;
        private ToolStripMenuItem archivioWebComponentiToolStripMenuItem;
        private ToolStripMenuItem linkUtiliToolStripMenuItem;
        private ToolStripMenuItem schedeProduttoriToolStripMenuItem;
        private ToolStripMenuItem hiltiAncorantiChimiciToolStripMenuItem;
        private ToolStripMenuItem hiltiAncorantiMeccaniciToolStripMenuItem;
        private ToolStripMenuItem rothoblaasToolStripMenuItem;
        private ToolStripMenuItem angolaridocTecnicaToolStripMenuItem;
        private ToolStripMenuItem giunzioniaScomparsaToolStripMenuItem;
        private ToolStripMenuItem catalogoRothofixingToolStripMenuItem;
        private ToolStripMenuItem ms14ToolStripMenuItem;
        private ToolStripButton tsbPF_aperture;
        private ToolStripMenuItem msTVTop4;
        private ToolStripButton tsbPF_invertiPF;
        private ToolStripMenuItem apriINGVToolStripMenuItem;
        private ToolStripMenuItem testDownloadToolStripMenuItem;
        private ToolStripMenuItem nTC2008ToolStripMenuItem;
        private ToolStripMenuItem caricoNeveToolStripMenuItem1;
        private ToolStripButton tsbPF_showCarichi;
        private ToolStripMenuItem strutturaToolStripMenuItem;
        private ToolStripMenuItem combinazioniDiCalcoloToolStripMenuItem;
        private ToolStripMenuItem visualizzaCondizioniCaricoToolStripMenuItem;
        private ToolStripMenuItem scarpeToolStripMenuItem;
        private ToolStripButton tsb_sw_import;
        private ToolStripButton toolStripButton9;
        private ToolStripButton tsb_strutturaPF_VD2_3D_all;
        private ToolStripButton tsbPF_disegna_paretePF_sup;
        private ToolStripButton tsbleft_showCarichiPF;
        private ToolStripMenuItem visulRisultatiToolStripMenuItem;
        /// <summary>
        /// While ScriptErrorsSuppressed is false, script errors in a displayed page open dialog
        /// boxes over the form.
        /// </summary>
        private WebBrowser WBVerifiche;
        private ToolStripMenuItem blocchiVD1ToolStripMenuItem;
        private ToolStripMenuItem blocchiVD2ToolStripMenuItem1;
        private ToolStripButton toolStripButton52;
        private ToolStripSeparator toolStripSeparator29;
        private ToolStripMenuItem apriDirectoryLavoroToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator30;
        private ToolStripSeparator toolStripSeparator31;
        private ToolStripMenuItem pareteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator32;

        /// <summary>
        /// The result-view indices are plain ints that start at zero. Zero is therefore also the
        /// selection in effect before any choice is made.
        /// </summary>
        private int VisRis_combn_num;
        private int VisRis_verifica;
        /// <summary>
        /// g is a static double with no initializer in this declaration. It holds 0.0 until
        /// it is assigned, and any formula that uses it before that gets zero terms or a
        /// division by zero. With doubles, a division by zero gives Infinity or NaN rather than an
        /// exception.
        /// </summary>
        private static double g;
        /// <summary>
        /// VisSoll_comb_num, VisSoll_tipo_soll, VisVentoCp_cond and VisVentoCp_tipo are independent
        /// ints, and setting one leaves the others unchanged. Nothing here bounds them, so a value
        /// used as a list index must be checked against that list's Count first.
        /// </summary>
        private int VisSoll_comb_num;
        private int VisSoll_tipo_soll;
        private int VisVentoCp_cond;
        private int VisVentoCp_tipo;
        /// <summary>
        /// The MigraDoc document is held per form instance. The positioning fields below are
        /// MigraDoc value types, so each one holds its default enum value until it is set.
        /// </summary>
        private Document document;
        /// <summary>
        /// These are value-type fields. Assigning one to a shape's property copies its current
        /// value, and a later change to the field does not alter shapes that were already set.
        /// </summary>
        private RelativeVertical RelativeVertical;
        private RelativeHorizontal RelativeHorizontal;
        private ShapePosition ShapePosition;

        /// <summary>
        /// Assigning a new Image to a PictureBox does not dispose the previous image. A replaced
        /// bitmap keeps its memory until something disposes it or it is collected. SizeMode decides
        /// whether the image is clipped, stretched or zoomed.
        /// </summary>
        private PictureBox pictureBox1;
        /// <summary>
        /// A ToolStripDropDownButton opens its DropDownItems when clicked. The work sits in the
        /// Click events of those items rather than in the button itself.
        /// </summary>
        private ToolStripDropDownButton tsbPF_Interroga;
        private ToolStripMenuItem posizioneMontantiToolStripMenuItem;
        private ToolStripMenuItem testPanelSceltaToolStripMenuItem;
        private Button button1;
        private ToolStripMenuItem strutturaPFToolStripMenuItem;
        private ToolStripMenuItem inizializzaToolStripMenuItem;
        private ToolStripButton tsbPF_ShowTabComponenti;
        private ToolStripMenuItem spettriToolStripMenuItem1;
        private ToolStripMenuItem risultatiCalcoloToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator33;
        private ToolStripMenuItem validazioneCodiciCalcoloToolStripMenuItem;
        private ToolStripMenuItem moduloUnioniToolStripMenuItem;
        private ToolStripMenuItem carichiPareteToolStripMenuItem;
        private ToolStripMenuItem carichiParetixCondizioneToolStripMenuItem;
        private ToolStripMenuItem sollecitazioniParetexCombianzioniToolStripMenuItem;
        private ToolStripMenuItem sollecitazioniVentoToolStripMenuItem;
        private ToolStripMenuItem sollecitazioniDaParetiSupxCondizioneToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator34;
        private ToolStripButton toolStripButton16;
        private ToolStripSeparator toolStripSeparator7;
        /// <summary>
        /// The detail level for the 3D view is stored as an int and is zero by default.
        /// </summary>
        private int strutturaPF_dettaglio3D;

        private ToolStripMenuItem formDatiToolStripMenuItem;
        private ToolStripComboBox cboVisualThemePG1;
        private ToolStripMenuItem pianteDxfTipoPerImportPlatformframeToolStripMenuItem;
        private ToolStripButton toolStripButton21;

        private ToolStrip toolStrip_Unioni_CP;

        private ToolStripButton toolStripButton92;
        private ToolStripButton toolStripButton93;
        private ToolStrip toolStrip_unioni_varie;
        private ToolStripButton toolStripButton34;
        private ToolStripButton toolStripButton38;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripButton toolStripButton39;
        private ToolStripSeparator toolStripSeparator35;
        private ToolStripButton toolStripButton40;
        private ToolStripButton toolStripButton41;
        private ToolStripButton toolStripButton42;
        private ToolStripMenuItem soloVerificadaValoriImpostiToolStripMenuItem;
        private ToolStripMenuItem risoluzioneProblemiToolStripMenuItem;
        private ToolStripMenuItem stampaDXFDWGBitmapToolStripMenuItem;
        private ToolStripMenuItem apriDirectorySoftwareToolStripMenuItem;
        private ToolStripMenuItem tavoleEsecutiviToolStripMenuItem;
        private ToolStripMenuItem impostazioneToolStripMenuItem;
        private ToolStripMenuItem stampaTavoleToolStripMenuItem;
        private ToolStripMenuItem asciTestToolStripMenuItem;
        private ToolStripMenuItem caricaCsvAluToolStripMenuItem;
        private ToolStripMenuItem staffeAluToolStripMenuItem;
        private ToolStripMenuItem vitiWTADoppioFilettoToolStripMenuItem;
        private ToolStripMenuItem vitiWTDoppioFilettoToolStripMenuItem;
        private ToolStripMenuItem acquistaLicenzaVersioneFullToolStripMenuItem;
        private ToolStripMenuItem archivioWTCompletaToolStripMenuItem;
        private ToolStripMenuItem testEsec2DDettToolStripMenuItem;
        private ToolStripMenuItem asseNeutroPiazzaToolStripMenuItem;
        private ToolStripMenuItem vista3DUnioneNonDisponibileToolStripMenuItem;
        private ToolStripButton toolStripButton17;
        private ToolStripMenuItem ProgettoJASPToolStripMenuItem;
        private ToolStripMenuItem importaSottostrutturaLegnoToolStripMenuItem;
        private ToolStripMenuItem ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem;
        private ToolStripMenuItem sinteticainviluppoVerificheToolStripMenuItem;
        private ToolStripMenuItem estesatutteLeSollecitazioniToolStripMenuItem;
        private ToolStripMenuItem codicePerAtivazioneMacchinaToolStripMenuItem;
        private ToolStripMenuItem stampaTabulatiEstesitutteLeCombinazioniToolStripMenuItem;
        /// <summary>
        /// This BackgroundWorker runs its DoWork handler on a thread-pool thread. Controls of this
        /// form must not be touched from DoWork; progress and completion events are raised back on
        /// the UI thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private ToolStripButton tsbPrintRelUnione;
        private ToolStripMenuItem relazioneDiCalcoloToolStripMenuItem;
        private ToolStripMenuItem soloUnioneAttualeToolStripMenuItem;
        private ToolStripMenuItem unicatutteLeUnioniToolStripMenuItem;
        private ToolStripButton tsbStampaRelNodo;
        private ToolStripMenuItem moreToolStripMenuItem;
        private ToolStripMenuItem commandNargsToolStripMenuItem;
        private ToolStripButton tsbClipXY_ON;
        private ToolStripButton tsbClipXY_OFF;
        private ToolStripMenuItem regsitryToolStripMenuItem;
        private ToolStripMenuItem infoLicenzatipoScadenzaToolStripMenuItem;
        private ToolStripMenuItem tsbSierc;
        private ToolStripMenuItem excelToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripButton tsbCopy;
        private ToolStripMenuItem finestreToolStripMenuItem;
        private ToolStripMenuItem allineaVerticalmenteToolStripMenuItem;
        private ToolStripMenuItem acciaioToolStripMenuItem;
        private ToolStripMenuItem creaDBToolStripMenuItem;
        private ToolStripMenuItem archivioProfiliToolStripMenuItem;
        private ToolStripDropDownButton toolStripDropDownButton2;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripButton toolStripButton18;
        private ToolStripMenuItem stampePdfUnioniToolStripMenuItem;
        private ToolStripMenuItem archivioAluModificaToolStripMenuItem;
        private ToolStripMenuItem logoutToolStripMenuItem;
        private ToolStripMenuItem filmatiOnlineToolStripMenuItem;
        private ToolStripMenuItem StampeProgettoJaspMain;
        private ToolStripMenuItem toolStripMenuItem14;
        private ToolStripMenuItem toolStripMenuItem15;
        private ToolStripMenuItem toolStripMenuItem16;
        private ToolStripButton chkTabTravi;
        private ToolStripButton chkTabPiastre;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem impostazioniDiStampaToolStripMenuItem;
        private ToolStripMenuItem bulloneToolStripMenuItem;
        private ToolStrip toolStrip_unioni_new;
        private ToolStripButton toolStripButton48;
        private ToolStripSeparator toolStripSeparator19;
        /// <summary>
        /// mnu_unioni_base and the other mnu_unioni drop-down buttons each own a separate
        /// DropDownItems list. Because AutoClose defaults to true, each list closes once one of its
        /// items is clicked.
        /// </summary>
        private ToolStripDropDownButton mnu_unioni_base;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripMenuItem toolStripMenuItem17;
        private ToolStripSeparator toolStripSeparator24;
        private ToolStripDropDownButton mnu_unioni_ca;
        private ToolStripMenuItem toolStripMenuItem18;
        private ToolStripMenuItem toolStripMenuItem19;
        private ToolStripMenuItem toolStripMenuItem20;
        private ToolStripMenuItem toolStripMenuItem21;
        private ToolStripMenuItem toolStripMenuItem22;
        private ToolStripMenuItem toolStripMenuItem23;
        private ToolStripMenuItem toolStripMenuItem24;
        private ToolStripSeparator toolStripSeparator36;
        private ToolStripDropDownButton mnu_unioni_piede;
        private ToolStripMenuItem toolStripMenuItem25;
        private ToolStripMenuItem toolStripMenuItem26;
        private ToolStripDropDownButton mnu_unioni_travetrave;
        private ToolStripMenuItem stampaEsecutivoUnioneAttualeToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem28;
        private ToolStripMenuItem toolStripMenuItem34;
        private ToolStripMenuItem toolStripMenuItem35;
        private ToolStripSeparator toolStripSeparator38;
        private ToolStripMenuItem toolStripMenuItem36;
        private ToolStripMenuItem toolStripMenuItem37;
        private ToolStripDropDownButton mnu_unioni_travecolonna;
        private ToolStripMenuItem toolStripMenuItem38;
        private ToolStripMenuItem toolStripMenuItem39;
        private ToolStripMenuItem toolStripMenuItem40;
        private ToolStripMenuItem toolStripMenuItem41;
        private ToolStripMenuItem toolStripMenuItem42;
        private ToolStripMenuItem toolStripMenuItem43;
        private ToolStripSeparator toolStripSeparator39;
        private ToolStripMenuItem hatchToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator37;
        private ToolStripMenuItem verificaSaldaturaCordoniDangoloToolStripMenuItem;
        private ToolStripMenuItem traveSuColonnaConAppoggioASellaEConnettoreToolStripMenuItem;
        private ToolStripMenuItem newStrutturaLogHouse;
        private ToolStripMenuItem caricaPtiCrossSectionsToolStripMenuItem;
        private ToolStripMenuItem unioneConBarreResinateEBloccoPiastreDiAncoraggioToolStripMenuItem;
        private ToolStripMenuItem mapsToolStripMenuItem;
        private ToolStripDropDownButton mnu_unioni_capriata;
        private ToolStripMenuItem ts_Capr01;
        private ToolStripMenuItem ts_monacoPuntoni;
        private ToolStripMenuItem ts_reticolare_bottom;
        private ToolStripMenuItem importaSobstrutturaLegnoSISMICADToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem48;
        private ToolStripMenuItem tsm_licenza_richiedi;
        private ToolStripMenuItem tsm_licenza_attiva;
        private ToolStripMenuItem tsm_licenza_codice;
        private ToolStripMenuItem tsm_licenza_info;
        private ToolStripMenuItem tsm_licenza_login;
        private ToolStripSeparator toolStripSeparator40;
        private ToolStripMenuItem richiediOffertaOnlineToolStripMenuItem;
        private ToolStripMenuItem listinoOfferteEModuloDordineToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator41;
        private ToolStripDropDownButton mnu_extra;
        private ToolStripMenuItem StampaDisegniSingolitsm;
        private ToolStripMenuItem unioneConScarpaMetallicaToolStripMenuItem;
        private ToolStripButton tsbVD1Rotate;
        private ToolStripMenuItem dxf_piantafili_tsm;
        private ToolStripMenuItem dxf_piantepiani_tsm;
        private ToolStripMenuItem dxf_nodi_singoli_tsm;
        private ToolStripSeparator toolStripSeparator42;
        private ToolStripMenuItem stampa_computo_tsm;
        private ToolStripMenuItem traviTestaATestaSuColonnaTraviTrasversaliColmoToolStripMenuItem;
        private ToolStripMenuItem apriDxfToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem46;
        private ToolStripMenuItem elencoUnioniDisponibiliToolStripMenuItem;
        private ToolStripMenuItem guidaImportDatiUnioniDaProgettoIperspaceToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem47;
        private ToolStripMenuItem checkStampeDemoToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem49;
        private ToolStripMenuItem toolStripMenuItem50;
        /// <summary>
        /// Navigating one WebBrowser does not change the page shown by the other two. Each control
        /// keeps its own document and history.
        /// </summary>
        private WebBrowser WBcontrolli;
        private ToolStripSeparator toolStripSeparator43;
        private ToolStripMenuItem toolStripMenuItem51;
        private ToolStripMenuItem pdfReaderToolStripMenuItem;
        private ToolStripButton chkRiquadroNodi;
        private ToolStripButton toolStripButton49;

        private Button buttonPG1;
        private ToolStripDropDownButton colormap_DropDownVD2;
        private ToolStripMenuItem tsmVD1_pareti_1;
        private ToolStripMenuItem tsmVD1_pareti_2;
        private ToolStripMenuItem tsmVD1_pareti_3;
        private ToolStripMenuItem tsmVD1_pareti_0;
        private ToolStripComboBox cmbColormapVD2;
        private ToolStripMenuItem traveSuColonnaConVitiAXToolStripMenuItem;
        private ToolStripMenuItem intesectToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator44;
        private ToolStripButton tsbVerAuto;
        private ToolStripButton tsbSaveAuto;
        private ToolStripSeparator toolStripSeparator45;
        private ToolStripButton tsbPF_save_ONOFF;
        private ToolStripButton tsbPF_savefile;
        private ImageList imageList32;
        private ToolStripButton tsbVentoAutom;
        private ToolStripMenuItem apriArchivioElementiToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem52;
        private ToolStripMenuItem apriDirectoryGeneraleGuideEHelpToolStripMenuItem;
        private ToolStripMenuItem infoGeneraliSoftwareToolStripMenuItem;
        private ToolStripMenuItem manualeUnioniInLegnoToolStripMenuItem;
        private ToolStripMenuItem manualeStruttureBlockhausplatformframeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator46;
        private ToolStripMenuItem guidaImportDatiDaSoftwareEsternomodUnioniToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator47;
        private ToolStripMenuItem guidaImportStruttureDaPiantaDXFplatformframeblockhausToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator48;
        private ToolStripSeparator toolStripSeparator49;
        private ToolStripMenuItem convertToDbToolStripMenuItem;
        private ToolStripMenuItem puntoneSaettaToolStripMenuItem;
        private ToolStripMenuItem monacoSaetteToolStripMenuItem;
        private ToolStripMenuItem ImportaParetiXLAMDaCDSToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem53;
        private ToolStripMenuItem rileggiDatiXLAMDaStampeCDSToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem54;
        private ToolStripMenuItem connessioniParetiXLamimportDaProgettoCDSVersBETAToolStripMenuItem;
        private ToolStripMenuItem creaModellogeneraleVersioneBETAToolStripMenuItem;
        private ToolStripMenuItem guidaGestioneModelliPerVerificaFondazioniToolStripMenuItem;
        private ToolStripMenuItem helpOnLineLoadDefaultToolStripMenuItem;
        private ToolStripMenuItem piastrapannellolegnoToolStripMenuItem;
        private ToolStripMenuItem scegliFileDatiImportatiEsistenteToolStripMenuItem;
        private ToolStripMenuItem scegliFileDatiEsistentesoloSollecitazioniToolStripMenuItem;
        private ToolStripMenuItem salvaFileDatiImportatiDaProgettoEsternoToolStripMenuItem;
        private ToolStripMenuItem salvaFileSollecitImportateDaProgettoEsternoToolStripMenuItem;
        private ToolStripMenuItem puntoneInLegnoConCatenaInAcciiaoSuAppoggioInCaToolStripMenuItem;
        private ToolStripMenuItem salvaCrypToolStripMenuItem;


        private ToolStripMenuItem extra2ToolStripMenuItem;
        private ToolStripMenuItem extra3ToolStripMenuItem;
        private ToolStripMenuItem descryptFileToolStripMenuItem;
        private ToolStripMenuItem readDxfToolStripMenuItem;


        private ToolStripMenuItem unioneConPortapilastroACroceToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator50;
        private ToolStripMenuItem capriataTipoToolStripMenuItem;
        private ToolStripMenuItem helpChmToolStripMenuItem;
        private ToolStripMenuItem guidaModuloConnesisoniParetiXLamToolStripMenuItem;
        private ToolStripMenuItem registratilicONLINEToolStripMenuItem;
        private ToolStripMenuItem velroviaLibToolStripMenuItem;
        private ToolStripMenuItem capriatacolmospiToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem55;
        private ToolStripMenuItem traveSuElementoInCaConBarreResinateAncorateToolStripMenuItem;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton6;
        private ToolStripMenuItem nodoA3VieColmo2PuntoniToolStripMenuItem;
        private ToolStripMenuItem nodoA4ViepuntoniToolStripMenuItem;
        private ToolStripMenuItem checkUpdateToolStripMenuItem;
        private ToolStripMenuItem attaccoLateraleConStaffaAScomparsaToolStripMenuItem;
        private ToolStripMenuItem appoggioLateraleConScarpaToolStripMenuItem;
        private ToolStripMenuItem attaccoLateraleConConnettoriAllestradossoToolStripMenuItem;
        private ToolStripMenuItem attaccoLateraleConVitiToolStripMenuItem;
        private ToolStripMenuItem lateraleConVitiAXToolStripMenuItem;
        private ToolStripMenuItem traveSuTraveConSagomaturaEConnettoreToolStripMenuItem;
        private ToolStripMenuItem traveSuTraveConSagomaturaEAngolariToolStripMenuItem;
        private ToolStripMenuItem appoggioSuTravePrincipaleEConnettoriesAttaccoColmoToolStripMenuItem;
        private ToolStripMenuItem travetraveConConnessioneAScomparsaAScomparsatipoSHERPAUVTToolStripMenuItem;
        private ToolStripMenuItem downloadAggiornamentoToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator51;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem27;
        private ToolStripMenuItem toolStripMenuItem29;
        private ToolStripMenuItem toolStripMenuItem30;
        private ToolStripMenuItem toolStripMenuItem31;
        private ToolStripMenuItem toolStripMenuItem32;
        private ToolStripMenuItem toolStripMenuItem33;
        private ToolStripMenuItem nuoveMappeINGVToolStripMenuItem;
        private ToolStripMenuItem writeFileWatcherToolStripMenuItem;
        private ToolStripButton toolStripButton5;
        private ToolStripMenuItem zoomWToolStripMenuItem;
        private ToolStripButton tsbVD2_ZoomW;
        private ToolStripButton toolStripButton7;
        private ToolStripSeparator toolStripSeparator52;
        private ToolStripMenuItem verificaAstaInAlluminioToolStripMenuItem;
        private ToolStripMenuItem astaAlluminioToolStripMenuItem;
        private ToolStripMenuItem splitFileToolStripMenuItem;
        private ToolStripMenuItem apri3DToolStripMenuItem;
        private ToolStripMenuItem docOpenGeniodocumentiSeparatiToolStripMenuItem;
        private ToolStripMenuItem giudizioMotivatoRisultatiDellanalisiToolStripMenuItem;
        private ToolStripMenuItem traveSuTraveInContinuitàesSbalzoToolStripMenuItem;
        private ToolStripMenuItem testSolaiAutoToolStripMenuItem;
        private ToolStripMenuItem cambiaTipoStrutturaToolStripMenuItem;
        private ToolStripMenuItem esecPareteToolStripMenuItem;
        private ToolStripMenuItem pareteXlamToolStripMenuItem;
        private ToolStripMenuItem salvaDatiToolStripMenuItem;
        private ToolStripMenuItem timimgToolStripMenuItem;
        private ToolStripMenuItem reimportaSoloSollecitazioniDaDatiEsterniToolStripMenuItem;
        private ToolStripMenuItem pulisciFileDataXlamToolStripMenuItem;
        private ToolStripMenuItem posMontantiToolStripMenuItem;
        private ToolStripButton toolStripButton8;
        private ToolStripButton toolStripButton14;
        private ToolStripButton tsb_PF_unisci_vert;
        private ToolStripButton toolStripButton20;
        private ToolStripMenuItem importDaProgettoIPERSPACEToolStripMenuItem;
        private ToolStripMenuItem uNIONIToolStripMenuItem;
        private ToolStripMenuItem verificheDistanzeMinimeConnettoriToolStripMenuItem;
        private ToolStripMenuItem sTRUTTUREToolStripMenuItem;
        private ToolStripMenuItem inputCaricoVentoToolStripMenuItem;
        private ToolStripMenuItem sistemaDiRiferimentoLocaleAsteECarichiToolStripMenuItem;
        private ToolStripMenuItem uniqueIdToolStripMenuItem;
        private ToolStripMenuItem importaNodiToolStripMenuItem;
        private ToolStripMenuItem importaUnioniDaAltroProgettoToolStripMenuItem;
        private ToolStripMenuItem salvaBitmapToolStripMenuItem1;
        private ToolStripMenuItem importDaProgettoMasterSAPToolStripMenuItem;
        private ToolStripButton tsbSolai_onoff;
        private ToolStripSeparator toolStripSeparator53;
        private ToolStripMenuItem traveSuAppoggioToolStripMenuItem;
        private ToolStripMenuItem vERIFICARESFUOCOMEMBRATURELEGNOToolStripMenuItem;
        private ToolStripMenuItem fillModeClsToolStripMenuItem;
        private ToolStripMenuItem apriProgettoDEMOFreeToolStripMenuItem;
        private ToolStripMenuItem connessioniParetiXLamDEMO1ToolStripMenuItem;
        private ToolStripMenuItem strutturaBLOCKHAUSDemoToolStripMenuItem;
        private ToolStripMenuItem strutturaPLATFORMFRAMEToolStripMenuItem1;
        private ToolStripMenuItem ExtraToolStripMenuItem;
        private ToolStripMenuItem testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem;
        private ToolStripMenuItem testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem1;
        private ToolStripDropDownButton mnu_unioni_acciaio;
        private ToolStripSeparator toolStripSeparator54;
        private ToolStripMenuItem toolStripMenuItem67;
        private ToolStripMenuItem traveInLegnuSuTraveInAcciaioToolStripMenuItem;
        private ToolStripMenuItem traveInLegnoSuColonnaConAttaccoLateraleToolStripMenuItem;
        private ToolStripMenuItem traveInLegnoSuColonnaappoggioInTestaToolStripMenuItem;
        private ToolStripMenuItem nodo3DFinoA8AsteConvergentiToolStripMenuItem;
        private ToolStripMenuItem mnu_extra_travi;
        private ToolStripMenuItem menuVerificaTraveAppoggi;
        private ToolStripMenuItem toolStripMenuItem45;
        private ToolStripMenuItem verificaTraviCurveToolStripMenuItem;
        private ToolStripMenuItem mnu_extra_fuoco;
        private ToolStripMenuItem mnu_extra_nodi;
        private ToolStripMenuItem calcoloEVerificaSezioneRidottaToolStripMenuItem;
        private ToolStripButton tsbbomb;
        private ToolStripMenuItem inputCarichiSolaioToolStripMenuItem;
        private ToolStripMenuItem verificaAlFUOCOTraviEColonneToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem57;
        private ToolStripButton tsb_PF_unisci_orizz;
        /// <summary>
        /// tsb_refresh_VD1 and tsb_VD1_refresh are two distinct ToolStripButton fields. Each raises
        /// its own Click, independently of the other.
        /// </summary>
        private ToolStripButton tsb_refresh_VD1;
        private ToolStripButton tsb_VD1_refresh;
        private ToolStripButton toolStripButton35;
        /// <summary>
        /// Every ToolStripButton's Click is handled on the UI thread, so a click waits while that
        /// thread is busy. For backgroundWorker1, CancelAsync only sets CancellationPending. It
        /// throws InvalidOperationException unless WorkerSupportsCancellation is true.
        /// </summary>
        private ToolStripButton tsb_stopCalc;
        private ToolStripMenuItem ancoragiToolStripMenuItem;
        private ToolStripMenuItem test1ToolStripMenuItem1;
        private ToolStripMenuItem chimicoToolStripMenuItem;
        private ToolStripMenuItem rosettaToolStripMenuItem;
        private ToolStripMenuItem tsmUnione3D;
        private ToolStripMenuItem sistRifToolStripMenuItem;
        private ToolStripButton tsb_carichiTrave_OnOff;
        private ToolStripButton tsb_delete_solai;
        private ToolStripMenuItem testFemexeToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem scarpeToolStripMenuItem1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem toolStripMenuItem44;
        private ToolStripMenuItem appoggiToolStripMenuItem;
        private ToolStripMenuItem campataToolStripMenuItem;
        private ToolStripMenuItem maschiaturaToolStripMenuItem;
        private ToolStripMenuItem bitmapToolStripMenuItem;
        private ToolStripMenuItem frecciaToolStripMenuItem;
        private ToolStripMenuItem puntoneCatenaAcciaioToolStripMenuItem;
        private ToolStripButton tsbPG1_ValueChanged;
        private ToolStripMenuItem memoryToolStripMenuItem;
        /// <summary>
        /// Because UseMnemonic defaults to true, Label treats '&amp;' in its Text as a mnemonic
        /// marker. To show an ampersand literally, double it or turn UseMnemonic off. A Label
        /// cannot take keyboard focus.
        /// </summary>
        private Label LabelVD1;
        private ToolStripSeparator toolStripSeparator55;
        private ToolStripMenuItem stampeverificheCapriateToolStripMenuItem;
        private ToolStripMenuItem verificaTraveASezioneVariabileToolStripMenuItem;
        private ToolStripMenuItem mODULOEXTRAToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator56;
        private ToolStripMenuItem programmaCORSILEGNOToolStripMenuItem;
        private ToolStripMenuItem vERIFICASOLAIOXLAMToolStripMenuItem;
        private ToolStripMenuItem pathfileToolStripMenuItem;
        private ToolStripMenuItem mnuToolVari;
        private ToolStripMenuItem tsmVerificaPerno;
        private ToolStripMenuItem importDaProgettoSISMICADToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator57;
        private ToolStripMenuItem gUIDAConnesisoniParetiXLAMToolStripMenuItem;
        private ToolStripButton tsb_intersONOFF;
        private ToolStripButton tsb_intersezioni_ONOFF;
        private ToolStripMenuItem meshStrutturaToolStripMenuItem;
        private ToolStripMenuItem meshStrutura2ToolStripMenuItem;
        private ToolStripButton tsbTestPF;
        private Label LabelVD2;
        private ToolStripButton tsbNoZoom2D_PF;
        private ToolStripButton tsbNoZoom2D_U;
        private ToolStripButton tsbNoZoom_3D;
        private ToolStripMenuItem helpXlamToolStripMenuItem;
        private ToolStripMenuItem verificaSolaiXLAMToolStripMenuItem;
        private ToolStripButton tsb_bull_onoff;
        private ToolStripButton tsb_bull_onoff3D;
        /// <summary>
        /// A ToolStripMenuItem with Enabled false is still shown but raises no Click. An item with
        /// Visible false also drops out of keyboard navigation.
        /// </summary>
        private ToolStripMenuItem sOLAIOLEGNOCAToolStripMenuItem;
    }
}
