/*
 * Fills two toolbars with buttons, combo boxes and nested joint-type menus, and attaches their
 * click handlers.
 */
using System;


using System.Runtime.CompilerServices;

using System.Windows.Forms;

namespace ixraVel

{
    public partial class frmMain : System.Windows.Forms.Form

    {

        /// <summary>
        /// Every item must already be created, since this only sets their properties.
        /// </summary>
        private void InitializeComponentPart6()

        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));

            //

            //toolStripTop

            //

            this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            stampaToolStripButton,
            salvaToolStripButton,
            apriToolStripButton,
            nuovoToolStripButton,
            toolStripSeparator3,
            tsbTop_InsertNodo,
            tsbTop_cboTipoNodoInsert,
            tsbTop_fwdVer,
            toolStripSeparator,
            ToolStripButton,
            but_3D,
            but_2D,
            toolStripSeparator4,
            but_VisAreaInters,
            but_salva_DWG,
            but_save_bmp,
            but_add_Image,
            toolStripSeparator5,
            toolStripLabel1,
            toolStripLabel2,
            cboUnioni,
            cboListBlocchi});

            this.toolStripTop.Location = new System.Drawing.Point(3, 0);

            this.toolStripTop.Name = "toolStripTop";

            this.toolStripTop.Size = new System.Drawing.Size(1065, 25);

            this.toolStripTop.TabIndex = 0;

            this.toolStripTop.Visible = false;

            //

            //stampaToolStripButton

            //

            stampaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;

            stampaToolStripButton.Image = (System.Drawing.Image)resources.GetObject("stampaToolStripButton.Image");

            stampaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;

            stampaToolStripButton.Name = "stampaToolStripButton";

            stampaToolStripButton.Size = new System.Drawing.Size(23, 22);

            stampaToolStripButton.Text = "&Stampa";

            //

            //salvaToolStripButton

            //

            salvaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;

            salvaToolStripButton.Image = (System.Drawing.Image)resources.GetObject("salvaToolStripButton.Image");

            salvaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;

            salvaToolStripButton.Name = "salvaToolStripButton";

            salvaToolStripButton.Size = new System.Drawing.Size(23, 22);

            salvaToolStripButton.Text = "&Salva";

            //

            //apriToolStripButton

            //

            apriToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;

            apriToolStripButton.Image = (System.Drawing.Image)resources.GetObject("apriToolStripButton.Image");

            apriToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;

            apriToolStripButton.Name = "apriToolStripButton";

            apriToolStripButton.Size = new System.Drawing.Size(23, 22);

            apriToolStripButton.Text = "&Apri";

            //

            //nuovoToolStripButton

            //

            nuovoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;

            nuovoToolStripButton.Image = (System.Drawing.Image)resources.GetObject("nuovoToolStripButton.Image");

            nuovoToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;

            nuovoToolStripButton.Name = "nuovoToolStripButton";

            nuovoToolStripButton.Size = new System.Drawing.Size(23, 22);

            nuovoToolStripButton.Text = "&Nuovo";

            //

            //toolStripSeparator3

            //

            toolStripSeparator3.Name = "toolStripSeparator3";

            toolStripSeparator3.Size = new System.Drawing.Size(6, 25);

            //

            //tsbTop_InsertNodo

            //

            tsbTop_InsertNodo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;

            tsbTop_InsertNodo.Image = (System.Drawing.Image)resources.GetObject("tsbTop_InsertNodo.Image");

            tsbTop_InsertNodo.ImageTransparentColor = System.Drawing.Color.Magenta;

            tsbTop_InsertNodo.Name = "tsbTop_InsertNodo";

            tsbTop_InsertNodo.Size = new System.Drawing.Size(117, 22);

            tsbTop_InsertNodo.Text = "inserisci unione tipo";

            tsbTop_InsertNodo.Visible = false;

            tsbTop_InsertNodo.Click += new System.EventHandler(tsbTop_bckVer_Click);

            //

            //tsbTop_cboTipoNodoInsert

            //

            tsbTop_cboTipoNodoInsert.Name = "tsbTop_cboTipoNodoInsert";

            tsbTop_cboTipoNodoInsert.Size = new System.Drawing.Size(125, 23);

            tsbTop_cboTipoNodoInsert.Tag = "0";

            tsbTop_cboTipoNodoInsert.Text = "trave-colonna 1";

            tsbTop_cboTipoNodoInsert.Visible = false;

            tsbTop_cboTipoNodoInsert.SelectedIndexChanged += new System.EventHandler(tsbTop_cboVer_SelectedIndexChanged);

            tsbTop_cboTipoNodoInsert.Click += new System.EventHandler(tsbTop_cboVer_Click);

            //

            //tsbTop_fwdVer

            //

            tsbTop_fwdVer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;

            tsbTop_fwdVer.Image = (System.Drawing.Image)resources.GetObject("tsbTop_fwdVer.Image");

            tsbTop_fwdVer.ImageTransparentColor = System.Drawing.Color.Magenta;

            tsbTop_fwdVer.Name = "tsbTop_fwdVer";

            tsbTop_fwdVer.Size = new System.Drawing.Size(27, 22);

            tsbTop_fwdVer.Text = ">>";

            tsbTop_fwdVer.Visible = false;

            tsbTop_fwdVer.Click += new System.EventHandler(tsbTop_fwdVer_Click);

            //

            //toolStripSeparator

            //

            toolStripSeparator.Name = "toolStripSeparator";

            toolStripSeparator.Size = new System.Drawing.Size(6, 25);

            //

            //ToolStripButton

            //

            this.ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;

            this.ToolStripButton.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton.Image");

            this.ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;

            this.ToolStripButton.Name = "ToolStripButton";

            this.ToolStripButton.Size = new System.Drawing.Size(23, 22);

            this.ToolStripButton.Text = "&?";

            this.ToolStripButton.Visible = false;

            //

            //but_3D

            //

            but_3D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;

            but_3D.Image = (System.Drawing.Image)resources.GetObject("but_3D.Image");

            but_3D.ImageTransparentColor = System.Drawing.Color.Magenta;

            but_3D.Name = "but_3D";

            but_3D.Size = new System.Drawing.Size(25, 22);

            but_3D.Text = "3D";

            but_3D.Visible = false;

            //

            //but_2D

            //

            but_2D.Checked = true;

            but_2D.CheckOnClick = true;

            but_2D.CheckState = System.Windows.Forms.CheckState.Checked;

            but_2D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;

            but_2D.Image = (System.Drawing.Image)resources.GetObject("but_2D.Image");

            but_2D.ImageTransparentColor = System.Drawing.Color.Magenta;

            but_2D.Name = "but_2D";

            but_2D.Size = new System.Drawing.Size(25, 22);

            but_2D.Text = "2D";

            but_2D.Visible = false;

            //

            //toolStripSeparator4

            //

            toolStripSeparator4.Name = "toolStripSeparator4";

            toolStripSeparator4.Size = new System.Drawing.Size(6, 25);

            toolStripSeparator4.Visible = false;

            //

            //but_VisAreaInters

            //

            but_VisAreaInters.CheckOnClick = true;

            but_VisAreaInters.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;

            but_VisAreaInters.Image = (System.Drawing.Image)resources.GetObject("but_VisAreaInters.Image");

            but_VisAreaInters.ImageTransparentColor = System.Drawing.Color.Magenta;

            but_VisAreaInters.Name = "but_VisAreaInters";

            but_VisAreaInters.Size = new System.Drawing.Size(48, 22);

            but_VisAreaInters.Text = "Ainters";

            but_VisAreaInters.Visible = false;

            //

            //but_salva_DWG

            //

            but_salva_DWG.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;

            but_salva_DWG.Image = (System.Drawing.Image)resources.GetObject("but_salva_DWG.Image");

            but_salva_DWG.ImageTransparentColor = System.Drawing.Color.Magenta;

            but_salva_DWG.Name = "but_salva_DWG";

            but_salva_DWG.Size = new System.Drawing.Size(38, 22);

            but_salva_DWG.Text = "DWG";

            but_salva_DWG.Visible = false;

            but_salva_DWG.Click += new System.EventHandler(but_salva_DWG_Click);

            //

            //but_save_bmp

            //

            but_save_bmp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;

            but_save_bmp.Image = (System.Drawing.Image)resources.GetObject("but_save_bmp.Image");

            but_save_bmp.ImageTransparentColor = System.Drawing.Color.Magenta;

            but_save_bmp.Name = "but_save_bmp";

            but_save_bmp.Size = new System.Drawing.Size(36, 22);

            but_save_bmp.Text = "BMP";

            but_save_bmp.Visible = false;

            but_save_bmp.Click += new System.EventHandler(but_save_bmp_Click);

            //

            //but_add_Image

            //

            but_add_Image.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;

            but_add_Image.Image = (System.Drawing.Image)resources.GetObject("but_add_Image.Image");

            but_add_Image.ImageTransparentColor = System.Drawing.Color.Magenta;

            but_add_Image.Name = "but_add_Image";

            but_add_Image.Size = new System.Drawing.Size(69, 22);

            but_add_Image.Text = "Add Image";

            but_add_Image.Visible = false;

            but_add_Image.Click += new System.EventHandler(but_add_Image_Click);

            //

            //toolStripSeparator5

            //

            toolStripSeparator5.Name = "toolStripSeparator5";

            toolStripSeparator5.Size = new System.Drawing.Size(6, 25);

            //

            //toolStripLabel1

            //

            toolStripLabel1.Name = "toolStripLabel1";

            toolStripLabel1.Size = new System.Drawing.Size(51, 22);

            toolStripLabel1.Text = "NORMA";

            toolStripLabel1.Visible = false;

            //

            //toolStripLabel2

            //

            toolStripLabel2.Name = "toolStripLabel2";

            toolStripLabel2.Size = new System.Drawing.Size(105, 22);

            toolStripLabel2.Text = "Seleziona unione : ";

            toolStripLabel2.Visible = false;

            //

            //cboUnioni

            //

            cboUnioni.Items.AddRange(new object[] {
            "seleziona unione..."});

            cboUnioni.Name = "cboUnioni";

            cboUnioni.Size = new System.Drawing.Size(121, 23);

            cboUnioni.Text = "seleziona unione...";

            cboUnioni.Visible = false;

            cboUnioni.SelectedIndexChanged += new System.EventHandler(cboUnioni_SelectedIndexChanged);

            cboUnioni.Click += new System.EventHandler(cboUnioni_Click);

            //

            //cboListBlocchi

            //

            cboListBlocchi.Name = "cboListBlocchi";

            cboListBlocchi.Size = new System.Drawing.Size(121, 25);

            cboListBlocchi.Click += new System.EventHandler(cboListBlocchi_Click);

            //

            //toolStrip_unioni_new

            //

            toolStrip_unioni_new.Dock = System.Windows.Forms.DockStyle.None;

            toolStrip_unioni_new.ImageScalingSize = new System.Drawing.Size(48, 48);

            toolStrip_unioni_new.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripButton48,
            toolStripSeparator19,
            mnu_unioni_base,
            toolStripSeparator24,
            mnu_unioni_travetrave,
            mnu_unioni_travecolonna,
            mnu_unioni_piede,
            mnu_unioni_ca,
            mnu_unioni_acciaio,
            toolStripSeparator36,
            mnu_unioni_capriata,
            toolStripSeparator41,
            mnu_extra});

            toolStrip_unioni_new.Location = new System.Drawing.Point(3, 0);

            toolStrip_unioni_new.MinimumSize = new System.Drawing.Size(55, 0);

            toolStrip_unioni_new.Name = "toolStrip_unioni_new";

            toolStrip_unioni_new.Size = new System.Drawing.Size(1457, 55);

            toolStrip_unioni_new.TabIndex = 11;

            toolStrip_unioni_new.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(toolStrip_unioni_new_ItemClicked);

            //

            //toolStripButton48

            //

            toolStripButton48.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;

            toolStripButton48.Image = global::ixraVel.Properties.Resources._3vie48;

            toolStripButton48.ImageTransparentColor = System.Drawing.Color.Magenta;

            toolStripButton48.Name = "toolStripButton48";

            toolStripButton48.Size = new System.Drawing.Size(52, 52);

            toolStripButton48.Tag = "import_dati_sw";

            toolStripButton48.Text = "Importa i dati da progetto CDS, ProSAP, MasterSap, Sismicad, Modest, Iperspace, Edilus, ProgettoArchimede, Jasp...";

            //

            //toolStripSeparator19

            //

            toolStripSeparator19.Name = "toolStripSeparator19";

            toolStripSeparator19.Size = new System.Drawing.Size(6, 55);

            toolStripSeparator19.Visible = false;

            //

            //mnu_unioni_base

            //

            mnu_unioni_base.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripMenuItem9,
            toolStripMenuItem10,
            toolStripMenuItem11,
            toolStripMenuItem12,
            toolStripMenuItem13,
            toolStripMenuItem17,
            toolStripSeparator53,
            traveSuAppoggioToolStripMenuItem,
            vERIFICARESFUOCOMEMBRATURELEGNOToolStripMenuItem});

            mnu_unioni_base.Image = global::ixraVel.Properties.Resources.Nodo_LL1_48;

            mnu_unioni_base.ImageTransparentColor = System.Drawing.Color.Magenta;

            mnu_unioni_base.Name = "mnu_unioni_base";

            mnu_unioni_base.Size = new System.Drawing.Size(95, 52);

            mnu_unioni_base.Text = "BASE";

            mnu_unioni_base.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(mnu_unioni_base_DropDownItemClicked);

            //

            //toolStripMenuItem9

            //

            toolStripMenuItem9.Image = global::ixraVel.Properties.Resources.Nodo_LL1_48;

            toolStripMenuItem9.Name = "toolStripMenuItem9";

            toolStripMenuItem9.Size = new System.Drawing.Size(310, 22);

            toolStripMenuItem9.Tag = "LL1";

            toolStripMenuItem9.Text = "legno-legno con 1 piano di taglio";

            //

            //toolStripMenuItem10

            //

            toolStripMenuItem10.Image = global::ixraVel.Properties.Resources.Nodo_LL2_48;

            toolStripMenuItem10.Name = "toolStripMenuItem10";

            toolStripMenuItem10.Size = new System.Drawing.Size(310, 22);

            toolStripMenuItem10.Tag = "LL2";

            toolStripMenuItem10.Text = "legno-legno con 2 piani di taglio";

            //

            //toolStripMenuItem11

            //

            toolStripMenuItem11.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem11.Image");

            toolStripMenuItem11.Name = "toolStripMenuItem11";

            toolStripMenuItem11.Size = new System.Drawing.Size(310, 22);

            toolStripMenuItem11.Tag = "AL1";

            toolStripMenuItem11.Text = "acciaio-legno con 1 piastra esterna";

            //

            //toolStripMenuItem12

            //

            toolStripMenuItem12.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem12.Image");

            toolStripMenuItem12.Name = "toolStripMenuItem12";

            toolStripMenuItem12.Size = new System.Drawing.Size(310, 22);

            toolStripMenuItem12.Tag = "A2L";

            toolStripMenuItem12.Text = "acciaio-legno con 2 piastre esterne";

            //

            //toolStripMenuItem13

            //

            toolStripMenuItem13.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem13.Image");

            toolStripMenuItem13.Name = "toolStripMenuItem13";

            toolStripMenuItem13.Size = new System.Drawing.Size(310, 22);

            toolStripMenuItem13.Tag = "AL2";

            toolStripMenuItem13.Text = "acciaio-legno di 2 travi con piastra interna";

            //

            //toolStripMenuItem17

            //

            toolStripMenuItem17.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem17.Image");

            toolStripMenuItem17.Name = "toolStripMenuItem17";

            toolStripMenuItem17.Size = new System.Drawing.Size(310, 22);

            toolStripMenuItem17.Tag = "AML";

            toolStripMenuItem17.Text = "acciaio-legno con piastre interne multiple";

            //

            //toolStripSeparator53

            //

            toolStripSeparator53.Name = "toolStripSeparator53";

            toolStripSeparator53.Size = new System.Drawing.Size(307, 6);

            //

            //traveSuAppoggioToolStripMenuItem

            //

            traveSuAppoggioToolStripMenuItem.Name = "traveSuAppoggioToolStripMenuItem";

            traveSuAppoggioToolStripMenuItem.Size = new System.Drawing.Size(310, 22);

            traveSuAppoggioToolStripMenuItem.Tag = "BASE|TA";

            traveSuAppoggioToolStripMenuItem.Text = "trave su appoggio o sospesa";

            traveSuAppoggioToolStripMenuItem.Visible = false;

            //

            //vERIFICARESFUOCOMEMBRATURELEGNOToolStripMenuItem

            //

            vERIFICARESFUOCOMEMBRATURELEGNOToolStripMenuItem.Image = global::ixraVel.Properties.Resources.fire_01;

            vERIFICARESFUOCOMEMBRATURELEGNOToolStripMenuItem.Name = "vERIFICARESFUOCOMEMBRATURELEGNOToolStripMenuItem";

            vERIFICARESFUOCOMEMBRATURELEGNOToolStripMenuItem.Size = new System.Drawing.Size(310, 22);

            vERIFICARESFUOCOMEMBRATURELEGNOToolStripMenuItem.Tag = "FUOCO";

            vERIFICARESFUOCOMEMBRATURELEGNOToolStripMenuItem.Text = "VERIFICA RES. FUOCO MEMBRATURE LEGNO";

            vERIFICARESFUOCOMEMBRATURELEGNOToolStripMenuItem.Visible = false;

            //

            //toolStripSeparator24

            //

            toolStripSeparator24.Name = "toolStripSeparator24";

            toolStripSeparator24.Size = new System.Drawing.Size(6, 55);

            //

            //mnu_unioni_travetrave

            //

            mnu_unioni_travetrave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripMenuItem28,
            toolStripMenuItem34,
            toolStripMenuItem43,
            toolStripMenuItem37,
            toolStripMenuItem35,
            toolStripMenuItem54,
            toolStripMenuItem49,
            traviTestaATestaSuColonnaTraviTrasversaliColmoToolStripMenuItem,
            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem,
            toolStripSeparator38,
            toolStripMenuItem36});

            mnu_unioni_travetrave.Image = (System.Drawing.Image)resources.GetObject("mnu_unioni_travetrave.Image");

            mnu_unioni_travetrave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;

            mnu_unioni_travetrave.ImageTransparentColor = System.Drawing.Color.Magenta;

            mnu_unioni_travetrave.Name = "mnu_unioni_travetrave";

            mnu_unioni_travetrave.Size = new System.Drawing.Size(245, 52);

            mnu_unioni_travetrave.Text = "TRAVE-TRAVE";

            mnu_unioni_travetrave.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(mnu_unioni_travetrave_DropDownItemClicked);

            mnu_unioni_travetrave.Click += new System.EventHandler(mnu_unioni_travetrave_Click);

            //

            //toolStripMenuItem28

            //

            toolStripMenuItem28.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            traveSuTraveConSagomaturaEConnettoreToolStripMenuItem,
            traveSuTraveConSagomaturaEAngolariToolStripMenuItem,
            appoggioSuTravePrincipaleEConnettoriesAttaccoColmoToolStripMenuItem,
            traveSuTraveInContinuitàesSbalzoToolStripMenuItem});

            toolStripMenuItem28.Image = global::ixraVel.Properties.Resources.Nodo_TT_01_48;

            toolStripMenuItem28.Name = "toolStripMenuItem28";

            toolStripMenuItem28.Size = new System.Drawing.Size(414, 22);

            toolStripMenuItem28.Tag = "";

            toolStripMenuItem28.Text = "unioni trave su trave";

            toolStripMenuItem28.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(toolStripMenuItem28_DropDownItemClicked);

            //

            //traveSuTraveConSagomaturaEConnettoreToolStripMenuItem

            //

            traveSuTraveConSagomaturaEConnettoreToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Nodo_TT_01_48;

            traveSuTraveConSagomaturaEConnettoreToolStripMenuItem.Name = "traveSuTraveConSagomaturaEConnettoreToolStripMenuItem";

            traveSuTraveConSagomaturaEConnettoreToolStripMenuItem.Size = new System.Drawing.Size(395, 22);

            traveSuTraveConSagomaturaEConnettoreToolStripMenuItem.Tag = "TT_01";

            traveSuTraveConSagomaturaEConnettoreToolStripMenuItem.Text = "trave su trave con sagomatura e connettore";

            //

            //traveSuTraveConSagomaturaEAngolariToolStripMenuItem

            //

            traveSuTraveConSagomaturaEAngolariToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Nodo_TT_ang_01_48;

            traveSuTraveConSagomaturaEAngolariToolStripMenuItem.Name = "traveSuTraveConSagomaturaEAngolariToolStripMenuItem";

            traveSuTraveConSagomaturaEAngolariToolStripMenuItem.Size = new System.Drawing.Size(395, 22);

            traveSuTraveConSagomaturaEAngolariToolStripMenuItem.Tag = "TT_01|ang_01";

            traveSuTraveConSagomaturaEAngolariToolStripMenuItem.Text = "trave su trave con sagomatura e angolari";

            //

            //appoggioSuTravePrincipaleEConnettoriesAttaccoColmoToolStripMenuItem

            //

            appoggioSuTravePrincipaleEConnettoriesAttaccoColmoToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Nodo_TT_01_colmo_48;

            appoggioSuTravePrincipaleEConnettoriesAttaccoColmoToolStripMenuItem.Name = "appoggioSuTravePrincipaleEConnettoriesAttaccoColmoToolStripMenuItem";

            appoggioSuTravePrincipaleEConnettoriesAttaccoColmoToolStripMenuItem.Size = new System.Drawing.Size(395, 22);

            appoggioSuTravePrincipaleEConnettoriesAttaccoColmoToolStripMenuItem.Tag = "TT_01|colmo_01";

            appoggioSuTravePrincipaleEConnettoriesAttaccoColmoToolStripMenuItem.Text = "appoggio su trave principale e connettori (es. attacco colmo)";

            //

            //traveSuTraveInContinuitàesSbalzoToolStripMenuItem

            //

            traveSuTraveInContinuitàesSbalzoToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("traveSuTraveInContinuitàesSbalzoToolStripMenuItem.Image");

            traveSuTraveInContinuitàesSbalzoToolStripMenuItem.Name = "traveSuTraveInContinuitàesSbalzoToolStripMenuItem";

            traveSuTraveInContinuitàesSbalzoToolStripMenuItem.Size = new System.Drawing.Size(395, 22);

            traveSuTraveInContinuitàesSbalzoToolStripMenuItem.Tag = "TT_01|sbalzo";

            traveSuTraveInContinuitàesSbalzoToolStripMenuItem.Text = "trave su trave in continuità (connessione a momento)";

            //

            //toolStripMenuItem34

            //

            toolStripMenuItem34.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            attaccoLateraleConStaffaAScomparsaToolStripMenuItem,
            toolStripMenuItem57,
            appoggioLateraleConScarpaToolStripMenuItem,
            attaccoLateraleConConnettoriAllestradossoToolStripMenuItem,
            attaccoLateraleConVitiToolStripMenuItem,
            lateraleConVitiAXToolStripMenuItem,
            travetraveConConnessioneAScomparsaAScomparsatipoSHERPAUVTToolStripMenuItem});

            toolStripMenuItem34.Image = global::ixraVel.Properties.Resources.Nodo_scarpa_01_48;

            toolStripMenuItem34.Name = "toolStripMenuItem34";

            toolStripMenuItem34.Size = new System.Drawing.Size(414, 22);

            toolStripMenuItem34.Tag = "";

            toolStripMenuItem34.Text = "unioni con attacco laterale";

            toolStripMenuItem34.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(toolStripMenuItem34_DropDownItemClicked);

            //

            //attaccoLateraleConStaffaAScomparsaToolStripMenuItem

            //

            attaccoLateraleConStaffaAScomparsaToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Nodo_TT_lat_02_b48;

            attaccoLateraleConStaffaAScomparsaToolStripMenuItem.Name = "attaccoLateraleConStaffaAScomparsaToolStripMenuItem";

            attaccoLateraleConStaffaAScomparsaToolStripMenuItem.Size = new System.Drawing.Size(475, 22);

            attaccoLateraleConStaffaAScomparsaToolStripMenuItem.Tag = "TC_01|TT01";

            attaccoLateraleConStaffaAScomparsaToolStripMenuItem.Text = "attacco laterale con staffa a scomparsa";

            //

            //toolStripMenuItem57

            //

            toolStripMenuItem57.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem57.Image");

            toolStripMenuItem57.Name = "toolStripMenuItem57";

            toolStripMenuItem57.Size = new System.Drawing.Size(475, 22);

            toolStripMenuItem57.Tag = "TT_01|angtt";

            toolStripMenuItem57.Text = "unione trave/trave - colonna-trave con angolari";

            //

            //appoggioLateraleConScarpaToolStripMenuItem

            //

            appoggioLateraleConScarpaToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Nodo_scarpa_01_48;

            appoggioLateraleConScarpaToolStripMenuItem.Name = "appoggioLateraleConScarpaToolStripMenuItem";

            appoggioLateraleConScarpaToolStripMenuItem.Size = new System.Drawing.Size(475, 22);

            appoggioLateraleConScarpaToolStripMenuItem.Tag = "scarpa|LL";

            appoggioLateraleConScarpaToolStripMenuItem.Text = "appoggio laterale con scarpa";

            //

            //attaccoLateraleConConnettoriAllestradossoToolStripMenuItem

            //

            attaccoLateraleConConnettoriAllestradossoToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Nodo_TT_lat_02_b48;

            attaccoLateraleConConnettoriAllestradossoToolStripMenuItem.Name = "attaccoLateraleConConnettoriAllestradossoToolStripMenuItem";

            attaccoLateraleConConnettoriAllestradossoToolStripMenuItem.Size = new System.Drawing.Size(475, 22);

            attaccoLateraleConConnettoriAllestradossoToolStripMenuItem.Tag = "TT_lat_01|trave_colmo_1";

            attaccoLateraleConConnettoriAllestradossoToolStripMenuItem.Text = "attacco laterale con connettori all\'estradosso";

            //

            //attaccoLateraleConVitiToolStripMenuItem

            //

            attaccoLateraleConVitiToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Nodo_TT_lat_01d_48;

            attaccoLateraleConVitiToolStripMenuItem.Name = "attaccoLateraleConVitiToolStripMenuItem";

            attaccoLateraleConVitiToolStripMenuItem.Size = new System.Drawing.Size(475, 22);

            attaccoLateraleConVitiToolStripMenuItem.Tag = "TT_lat_01";

            attaccoLateraleConVitiToolStripMenuItem.Text = "attacco laterale con viti";

            //

            //lateraleConVitiAXToolStripMenuItem

            //

            lateraleConVitiAXToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("lateraleConVitiAXToolStripMenuItem.Image");

            lateraleConVitiAXToolStripMenuItem.Name = "lateraleConVitiAXToolStripMenuItem";

            lateraleConVitiAXToolStripMenuItem.Size = new System.Drawing.Size(475, 22);

            lateraleConVitiAXToolStripMenuItem.Tag = "TT_lat_01|X";

            lateraleConVitiAXToolStripMenuItem.Text = "laterale con viti a X";

            //

            //travetraveConConnessioneAScomparsaAScomparsatipoSHERPAUVTToolStripMenuItem

            //

            travetraveConConnessioneAScomparsaAScomparsatipoSHERPAUVTToolStripMenuItem.Image = global::ixraVel.Properties.Resources.sherpa_01;

            travetraveConConnessioneAScomparsaAScomparsatipoSHERPAUVTToolStripMenuItem.Name = "travetraveConConnessioneAScomparsaAScomparsatipoSHERPAUVTToolStripMenuItem";

            travetraveConConnessioneAScomparsaAScomparsatipoSHERPAUVTToolStripMenuItem.Size = new System.Drawing.Size(475, 22);

            travetraveConConnessioneAScomparsaAScomparsatipoSHERPAUVTToolStripMenuItem.Tag = "sherpa|TT";

            travetraveConConnessioneAScomparsaAScomparsatipoSHERPAUVTToolStripMenuItem.Text = "trave-trave con connessione a scomparsa a scomparsa (tipo SHERPA / UV-T)";

            //

            //toolStripMenuItem43

            //

            toolStripMenuItem43.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            nodoA3VieColmo2PuntoniToolStripMenuItem,
            nodoA4ViepuntoniToolStripMenuItem,
            nodo3DFinoA8AsteConvergentiToolStripMenuItem});

            toolStripMenuItem43.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem43.Image");

            toolStripMenuItem43.Name = "toolStripMenuItem43";

            toolStripMenuItem43.Size = new System.Drawing.Size(414, 22);

            toolStripMenuItem43.Tag = "";

            toolStripMenuItem43.Text = "nodi a 3 o 4 vie";

            toolStripMenuItem43.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(toolStripMenuItem43_DropDownItemClicked);

            //

            //nodoA3VieColmo2PuntoniToolStripMenuItem

            //

            nodoA3VieColmo2PuntoniToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("nodoA3VieColmo2PuntoniToolStripMenuItem.Image");

            nodoA3VieColmo2PuntoniToolStripMenuItem.Name = "nodoA3VieColmo2PuntoniToolStripMenuItem";

            nodoA3VieColmo2PuntoniToolStripMenuItem.Size = new System.Drawing.Size(394, 22);

            nodoA3VieColmo2PuntoniToolStripMenuItem.Tag = "Testa_3D|colmo2";

            nodoA3VieColmo2PuntoniToolStripMenuItem.Text = "nodo a 3 vie colmo - 2 puntoni (con piastre interne o diretto)";

            //

            //nodoA4ViepuntoniToolStripMenuItem

            //

            nodoA4ViepuntoniToolStripMenuItem.Image = global::ixraVel.Properties.Resources._4vie_48;

            nodoA4ViepuntoniToolStripMenuItem.Name = "nodoA4ViepuntoniToolStripMenuItem";

            nodoA4ViepuntoniToolStripMenuItem.Size = new System.Drawing.Size(394, 22);

            nodoA4ViepuntoniToolStripMenuItem.Tag = "Testa_3D|4vie";

            nodoA4ViepuntoniToolStripMenuItem.Text = "nodo a 4 vie (puntoni) con piastre interne";

            //

            //nodo3DFinoA8AsteConvergentiToolStripMenuItem

            //

            nodo3DFinoA8AsteConvergentiToolStripMenuItem.BackColor = System.Drawing.Color.AntiqueWhite;

            nodo3DFinoA8AsteConvergentiToolStripMenuItem.Enabled = false;

            nodo3DFinoA8AsteConvergentiToolStripMenuItem.Image = global::ixraVel.Properties.Resources.u8vie_48;

            nodo3DFinoA8AsteConvergentiToolStripMenuItem.Name = "nodo3DFinoA8AsteConvergentiToolStripMenuItem";

            nodo3DFinoA8AsteConvergentiToolStripMenuItem.Size = new System.Drawing.Size(394, 22);

            nodo3DFinoA8AsteConvergentiToolStripMenuItem.Tag = "Testa_3D|gen01";

            nodo3DFinoA8AsteConvergentiToolStripMenuItem.Text = "nodo 3D fino a 8 aste convergenti";

            //

            //toolStripMenuItem37

            //

            toolStripMenuItem37.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem37.Image");

            toolStripMenuItem37.Name = "toolStripMenuItem37";

            toolStripMenuItem37.Size = new System.Drawing.Size(414, 22);

            toolStripMenuItem37.Tag = "Testa|tt";

            toolStripMenuItem37.Text = "2 travi testa a testa con piastre interne/esterne";

            //

            //toolStripMenuItem35

            //

            toolStripMenuItem35.Image = global::ixraVel.Properties.Resources.Nodo_CAPR_02__48png;

            toolStripMenuItem35.Name = "toolStripMenuItem35";

            toolStripMenuItem35.Size = new System.Drawing.Size(414, 22);

            toolStripMenuItem35.Tag = "PsT_01|BH2";

            toolStripMenuItem35.Text = "puntone su travi/pareti";

            toolStripMenuItem35.Visible = false;

            //

            //toolStripMenuItem54

            //

            toolStripMenuItem54.Image = global::ixraVel.Properties.Resources.IMG_Puntone_travi_01_36;

            toolStripMenuItem54.Name = "toolStripMenuItem54";

            toolStripMenuItem54.Size = new System.Drawing.Size(414, 22);

            toolStripMenuItem54.Tag = "PsT_01|";

            toolStripMenuItem54.Text = "trave puntone su spigolo travi/pareti";

            //

            //toolStripMenuItem49

            //

            toolStripMenuItem49.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem49.Image");

            toolStripMenuItem49.Name = "toolStripMenuItem49";

            toolStripMenuItem49.Size = new System.Drawing.Size(414, 22);

            toolStripMenuItem49.Tag = "TT_01|angtt";

            toolStripMenuItem49.Text = "unione trave/trave - colonna-trave con angolari";

            toolStripMenuItem49.Visible = false;

            //

            //traviTestaATestaSuColonnaTraviTrasversaliColmoToolStripMenuItem

            //

            traviTestaATestaSuColonnaTraviTrasversaliColmoToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Testa_tta_48;

            traviTestaATestaSuColonnaTraviTrasversaliColmoToolStripMenuItem.Name = "traviTestaATestaSuColonnaTraviTrasversaliColmoToolStripMenuItem";

            traviTestaATestaSuColonnaTraviTrasversaliColmoToolStripMenuItem.Size = new System.Drawing.Size(414, 22);

            traviTestaATestaSuColonnaTraviTrasversaliColmoToolStripMenuItem.Tag = "Testa|tta";

            traviTestaATestaSuColonnaTraviTrasversaliColmoToolStripMenuItem.Text = "travi testa a testa con piastre interne adesivate";

            traviTestaATestaSuColonnaTraviTrasversaliColmoToolStripMenuItem.ToolTipText = "unione travi testa adesivata";

            //

            //testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem

            //

            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem.Image");

            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem.Name = "testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem";

            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem.Size = new System.Drawing.Size(414, 22);

            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem.Tag = "Sella|tt";

            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem.Text = "testa a testa con sagomatura di contrasto e connettori";

            //

            //toolStripSeparator38

            //

            toolStripSeparator38.Name = "toolStripSeparator38";

            toolStripSeparator38.Size = new System.Drawing.Size(411, 6);

            //

            //toolStripMenuItem36

            //

            toolStripMenuItem36.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem36.Image");

            toolStripMenuItem36.Name = "toolStripMenuItem36";

            toolStripMenuItem36.Size = new System.Drawing.Size(414, 22);

            toolStripMenuItem36.Tag = "LOG_0";

            toolStripMenuItem36.Text = "nodo di carpenteria con maschiatura e ancoraggi tipo log-house";

            //

            //mnu_unioni_travecolonna

            //

            mnu_unioni_travecolonna.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripMenuItem38,
            toolStripMenuItem39,
            toolStripMenuItem40,
            toolStripMenuItem41,
            toolStripMenuItem42,
            traveSuColonnaConAppoggioASellaEConnettoreToolStripMenuItem,
            toolStripMenuItem47,
            toolStripMenuItem50,
            traveSuColonnaConVitiAXToolStripMenuItem});

            mnu_unioni_travecolonna.Image = (System.Drawing.Image)resources.GetObject("mnu_unioni_travecolonna.Image");

            mnu_unioni_travecolonna.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;

            mnu_unioni_travecolonna.ImageTransparentColor = System.Drawing.Color.Magenta;

            mnu_unioni_travecolonna.Name = "mnu_unioni_travecolonna";

            mnu_unioni_travecolonna.Size = new System.Drawing.Size(273, 52);

            mnu_unioni_travecolonna.Text = "TRAVE-COLONNA";

            mnu_unioni_travecolonna.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(mnu_unioni_travecolonna_DropDownItemClicked);

            //

            //toolStripMenuItem38

            //

            toolStripMenuItem38.Image = global::ixraVel.Properties.Resources.nodo_TC_01_48;

            toolStripMenuItem38.Name = "toolStripMenuItem38";

            toolStripMenuItem38.Size = new System.Drawing.Size(370, 22);

            toolStripMenuItem38.Tag = "TC_01";

            toolStripMenuItem38.Text = "attacco laterale su colonna con staffa a scomparsa";

            //

            //toolStripMenuItem39

            //

            toolStripMenuItem39.Image = global::ixraVel.Properties.Resources.Nodo_TC_01_Tup_01;

            toolStripMenuItem39.Name = "toolStripMenuItem39";

            toolStripMenuItem39.Size = new System.Drawing.Size(370, 22);

            toolStripMenuItem39.Tag = "TC_01|Tup_01";

            toolStripMenuItem39.Text = "trave su colonna con staffa a scomparsa";

            //

            //toolStripMenuItem40

            //

            toolStripMenuItem40.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem40.Image");

            toolStripMenuItem40.Name = "toolStripMenuItem40";

            toolStripMenuItem40.Size = new System.Drawing.Size(370, 22);

            toolStripMenuItem40.Tag = "TCup";

            toolStripMenuItem40.Text = "trave su colonna con barre filettate resinate";

            //

            //toolStripMenuItem41

            //

            toolStripMenuItem41.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem41.Image");

            toolStripMenuItem41.Name = "toolStripMenuItem41";

            toolStripMenuItem41.Size = new System.Drawing.Size(370, 22);

            toolStripMenuItem41.Tag = "Testa|ctt";

            toolStripMenuItem41.Text = "trave/i su colonna con piastre interne o esterne";

            //

            //toolStripMenuItem42

            //

            toolStripMenuItem42.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem42.Image");

            toolStripMenuItem42.Name = "toolStripMenuItem42";

            toolStripMenuItem42.Size = new System.Drawing.Size(370, 22);

            toolStripMenuItem42.Tag = "Testa|tc";

            toolStripMenuItem42.Text = "trave su colonna testa a testa con piastre interne/esterne";

            //

            //traveSuColonnaConAppoggioASellaEConnettoreToolStripMenuItem

            //

            traveSuColonnaConAppoggioASellaEConnettoreToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("traveSuColonnaConAppoggioASellaEConnettoreToolStripMenuItem.Image");

            traveSuColonnaConAppoggioASellaEConnettoreToolStripMenuItem.Name = "traveSuColonnaConAppoggioASellaEConnettoreToolStripMenuItem";

            traveSuColonnaConAppoggioASellaEConnettoreToolStripMenuItem.Size = new System.Drawing.Size(370, 22);

            traveSuColonnaConAppoggioASellaEConnettoreToolStripMenuItem.Tag = "Sella|tc";

            traveSuColonnaConAppoggioASellaEConnettoreToolStripMenuItem.Text = "trave su colonna con appoggio a sella e connettore";

            //

            //toolStripMenuItem47

            //

            toolStripMenuItem47.Image = global::ixraVel.Properties.Resources.sherpa_01;

            toolStripMenuItem47.Name = "toolStripMenuItem47";

            toolStripMenuItem47.Size = new System.Drawing.Size(370, 22);

            toolStripMenuItem47.Tag = "sherpa|TC";

            toolStripMenuItem47.Text = "trave - colonna con connettore SHERPA a scomparsa";

            //

            //toolStripMenuItem50

            //

            toolStripMenuItem50.Image = global::ixraVel.Properties.Resources.Nodo_TT_ang_02_48;

            toolStripMenuItem50.Name = "toolStripMenuItem50";

            toolStripMenuItem50.Size = new System.Drawing.Size(370, 22);

            toolStripMenuItem50.Tag = "TT_01|ang03";

            toolStripMenuItem50.Text = "unione colonna-trave con angolari";

            toolStripMenuItem50.Visible = false;

            //

            //traveSuColonnaConVitiAXToolStripMenuItem

            //

            traveSuColonnaConVitiAXToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Viti_X_TCup_48;

            traveSuColonnaConVitiAXToolStripMenuItem.Name = "traveSuColonnaConVitiAXToolStripMenuItem";

            traveSuColonnaConVitiAXToolStripMenuItem.Size = new System.Drawing.Size(370, 22);

            traveSuColonnaConVitiAXToolStripMenuItem.Tag = "viti_X|TCup";

            traveSuColonnaConVitiAXToolStripMenuItem.Text = "trave su colonna con viti a X";

            //

            //mnu_unioni_piede

            //

            mnu_unioni_piede.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripMenuItem25,
            toolStripMenuItem26,
            unioneConBarreResinateEBloccoPiastreDiAncoraggioToolStripMenuItem,
            unioneConPortapilastroACroceToolStripMenuItem,
            toolStripMenuItem44});

            mnu_unioni_piede.Image = global::ixraVel.Properties.Resources.Nodo_CPA_02_bicch_48;

            mnu_unioni_piede.ImageTransparentColor = System.Drawing.Color.Magenta;

            mnu_unioni_piede.Name = "mnu_unioni_piede";

            mnu_unioni_piede.Size = new System.Drawing.Size(159, 52);

            mnu_unioni_piede.Tag = "";

            mnu_unioni_piede.Text = "PIEDE COLONNA";

            mnu_unioni_piede.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(mnu_unioni_piede_DropDownItemClicked);

            //

            //toolStripMenuItem25

            //

            toolStripMenuItem25.Image = global::ixraVel.Properties.Resources.Nodo_CPA_02_bicch_48;

            toolStripMenuItem25.Name = "toolStripMenuItem25";

            toolStripMenuItem25.Size = new System.Drawing.Size(370, 22);

            toolStripMenuItem25.Tag = "CPA_02|CP_Bicc_01";

            toolStripMenuItem25.Text = "unione con bicchiere";

            //

            //toolStripMenuItem26

            //

            toolStripMenuItem26.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem26.Image");

            toolStripMenuItem26.Name = "toolStripMenuItem26";

            toolStripMenuItem26.Size = new System.Drawing.Size(370, 22);

            toolStripMenuItem26.Tag = "CPA_02";

            toolStripMenuItem26.Text = "unione con piastra interna e blocco di appoggio";

            //

            //unioneConBarreResinateEBloccoPiastreDiAncoraggioToolStripMenuItem

            //

            unioneConBarreResinateEBloccoPiastreDiAncoraggioToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("unioneConBarreResinateEBloccoPiastreDiAncoraggioToolStripMenuItem.Image");

            unioneConBarreResinateEBloccoPiastreDiAncoraggioToolStripMenuItem.Name = "unioneConBarreResinateEBloccoPiastreDiAncoraggioToolStripMenuItem";

            unioneConBarreResinateEBloccoPiastreDiAncoraggioToolStripMenuItem.Size = new System.Drawing.Size(370, 22);

            unioneConBarreResinateEBloccoPiastreDiAncoraggioToolStripMenuItem.Tag = "Col_resin";

            unioneConBarreResinateEBloccoPiastreDiAncoraggioToolStripMenuItem.Text = "unione con barre resinate e blocco piastre di ancoraggio";

            unioneConBarreResinateEBloccoPiastreDiAncoraggioToolStripMenuItem.ToolTipText = "unione con barre resinate e blocco piastre di ancoraggio";

            //

            //unioneConPortapilastroACroceToolStripMenuItem

            //

            unioneConPortapilastroACroceToolStripMenuItem.Image = global::ixraVel.Properties.Resources.CP_02_croce_48;

            unioneConPortapilastroACroceToolStripMenuItem.Name = "unioneConPortapilastroACroceToolStripMenuItem";

            unioneConPortapilastroACroceToolStripMenuItem.Size = new System.Drawing.Size(370, 22);

            unioneConPortapilastroACroceToolStripMenuItem.Tag = "CPA_02||croce";

            unioneConPortapilastroACroceToolStripMenuItem.Text = "unione con portapilastro a croce";

            //

            //toolStripMenuItem44

            //

            toolStripMenuItem44.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem44.Image");

            toolStripMenuItem44.Name = "toolStripMenuItem44";

            toolStripMenuItem44.Size = new System.Drawing.Size(370, 22);

            toolStripMenuItem44.Tag = "CPA_02|2PE";

            toolStripMenuItem44.Text = "portapilastro con 2 piastre esterne";

            //

            //mnu_unioni_ca

            //

            mnu_unioni_ca.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripMenuItem18,
            toolStripMenuItem55,
            puntoneInLegnoConCatenaInAcciiaoSuAppoggioInCaToolStripMenuItem,
            toolStripMenuItem19,
            toolStripMenuItem20,
            toolStripMenuItem21,
            toolStripMenuItem22,
            toolStripMenuItem23,
            toolStripMenuItem24,
            unioneConScarpaMetallicaToolStripMenuItem,
            traveSuElementoInCaConBarreResinateAncorateToolStripMenuItem,
            toolStripSeparator43,
            toolStripMenuItem51});

            mnu_unioni_ca.Image = (System.Drawing.Image)resources.GetObject("mnu_unioni_ca.Image");

            mnu_unioni_ca.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;

            mnu_unioni_ca.ImageTransparentColor = System.Drawing.Color.Magenta;

            mnu_unioni_ca.Name = "mnu_unioni_ca";

            mnu_unioni_ca.Size = new System.Drawing.Size(213, 52);

            mnu_unioni_ca.Text = "LEGNO - C.A.";

            mnu_unioni_ca.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(mnu_unioni_ca_DropDownItemClicked);

            //

            //toolStripMenuItem18

            //

            toolStripMenuItem18.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem18.Image");

            toolStripMenuItem18.Name = "toolStripMenuItem18";

            toolStripMenuItem18.Size = new System.Drawing.Size(454, 22);

            toolStripMenuItem18.Tag = "TC_CA_TOP_01";

            toolStripMenuItem18.Text = "trave su elemento c.a. con piastre o barre ancorate (diretta)";

            //

            //toolStripMenuItem55

            //

            toolStripMenuItem55.Image = global::ixraVel.Properties.Resources.TC_CA_TOP_01_colmo;

            toolStripMenuItem55.Name = "toolStripMenuItem55";

            toolStripMenuItem55.Size = new System.Drawing.Size(454, 22);

            toolStripMenuItem55.Tag = "TC_CA_TOP_01|appcolm";

            toolStripMenuItem55.Text = "trave su elemento in c.a. con piastre (colmo)";

            //

            //puntoneInLegnoConCatenaInAcciiaoSuAppoggioInCaToolStripMenuItem

            //

            puntoneInLegnoConCatenaInAcciiaoSuAppoggioInCaToolStripMenuItem.Name = "puntoneInLegnoConCatenaInAcciiaoSuAppoggioInCaToolStripMenuItem";

            puntoneInLegnoConCatenaInAcciiaoSuAppoggioInCaToolStripMenuItem.Size = new System.Drawing.Size(454, 22);

            puntoneInLegnoConCatenaInAcciiaoSuAppoggioInCaToolStripMenuItem.Tag = "TC_CA_TOP_01|punt_catena_acc";

            puntoneInLegnoConCatenaInAcciiaoSuAppoggioInCaToolStripMenuItem.Text = "puntone in legno con catena in acciaio su appoggio in c.a.";

            puntoneInLegnoConCatenaInAcciiaoSuAppoggioInCaToolStripMenuItem.Visible = false;

            //

            //toolStripMenuItem19

            //

            toolStripMenuItem19.Image = global::ixraVel.Properties.Resources.Nodo_T_CA_01_Ang_01_48;

            toolStripMenuItem19.Name = "toolStripMenuItem19";

            toolStripMenuItem19.Size = new System.Drawing.Size(454, 22);

            toolStripMenuItem19.Tag = "T_CA_01|ang_01";

            toolStripMenuItem19.Text = "trave legno su c.a. con angolari";

            //

            //toolStripMenuItem20

            //

            toolStripMenuItem20.Image = global::ixraVel.Properties.Resources.Nodo_T_CA_01_48;

            toolStripMenuItem20.Name = "toolStripMenuItem20";

            toolStripMenuItem20.Size = new System.Drawing.Size(454, 22);

            toolStripMenuItem20.Tag = "T_CA_01";

            toolStripMenuItem20.Text = "trave in legno su c.a. con staffa a scomparsa";

            //

            //toolStripMenuItem21

            //

            toolStripMenuItem21.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem21.Image");

            toolStripMenuItem21.Name = "toolStripMenuItem21";

            toolStripMenuItem21.Size = new System.Drawing.Size(454, 22);

            toolStripMenuItem21.Tag = "TT_colmo";

            toolStripMenuItem21.Text = "1/2 travi legno su elemento c.a. (colmo) con piastre interne o esterne";

            //

            //toolStripMenuItem22

            //

            toolStripMenuItem22.Image = global::ixraVel.Properties.Resources.Nodo_T_CA_dorm_sup_01_48;

            toolStripMenuItem22.Name = "toolStripMenuItem22";

            toolStripMenuItem22.Size = new System.Drawing.Size(454, 22);

            toolStripMenuItem22.Tag = "T_CA_dorm_01|sup";

            toolStripMenuItem22.Text = "cordolo in legno (dormiente su trave in c.a.) con connettore/ancoraggio";

            //

            //toolStripMenuItem23

            //

            toolStripMenuItem23.Image = global::ixraVel.Properties.Resources.Nodo_T_CA_dorm_01_48;

            toolStripMenuItem23.Name = "toolStripMenuItem23";

            toolStripMenuItem23.Size = new System.Drawing.Size(454, 22);

            toolStripMenuItem23.Tag = "T_CA_dorm_01";

            toolStripMenuItem23.Text = "trave in legno laterale su elemento in c.a. con connettore/ancoraggio";

            //

            //toolStripMenuItem24

            //

            toolStripMenuItem24.Image = global::ixraVel.Properties.Resources.Nodo_trapilca48;

            toolStripMenuItem24.Name = "toolStripMenuItem24";

            toolStripMenuItem24.Size = new System.Drawing.Size(454, 22);

            toolStripMenuItem24.Tag = "T_CA_dorm_01|trapil";

            toolStripMenuItem24.Text = "trave in legno su colonna in c.a. con connettore/ancoraggio";

            //

            //unioneConScarpaMetallicaToolStripMenuItem

            //

            unioneConScarpaMetallicaToolStripMenuItem.Image = global::ixraVel.Properties.Resources.scarpa_ca_48;

            unioneConScarpaMetallicaToolStripMenuItem.Name = "unioneConScarpaMetallicaToolStripMenuItem";

            unioneConScarpaMetallicaToolStripMenuItem.Size = new System.Drawing.Size(454, 22);

            unioneConScarpaMetallicaToolStripMenuItem.Tag = "scarpa|LCA";

            unioneConScarpaMetallicaToolStripMenuItem.Text = "trave in legno su elemento in c.a. con scarpa metallica";

            //

            //traveSuElementoInCaConBarreResinateAncorateToolStripMenuItem

            //

            traveSuElementoInCaConBarreResinateAncorateToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Resinata_T_01_48;

            traveSuElementoInCaConBarreResinateAncorateToolStripMenuItem.Name = "traveSuElementoInCaConBarreResinateAncorateToolStripMenuItem";

            traveSuElementoInCaConBarreResinateAncorateToolStripMenuItem.Size = new System.Drawing.Size(454, 22);

            traveSuElementoInCaConBarreResinateAncorateToolStripMenuItem.Tag = "Col_resin|diretta";

            traveSuElementoInCaConBarreResinateAncorateToolStripMenuItem.Text = "trave su elemento in c.a. con barre resinate ancorate";

            //

            //toolStripSeparator43

            //

            toolStripSeparator43.Name = "toolStripSeparator43";

            toolStripSeparator43.Size = new System.Drawing.Size(451, 6);

            //

            //toolStripMenuItem51

            //

            toolStripMenuItem51.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem51.Image");

            toolStripMenuItem51.Name = "toolStripMenuItem51";

            toolStripMenuItem51.Size = new System.Drawing.Size(454, 22);

            toolStripMenuItem51.Tag = "T_steel_01|ang_01";

            toolStripMenuItem51.Text = "trave in legno su trave in acciaio, con piastre o angolari";

            toolStripMenuItem51.Visible = false;

            //

            //mnu_unioni_acciaio

            //

            mnu_unioni_acciaio.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripSeparator54,
            toolStripMenuItem67,
            traveInLegnuSuTraveInAcciaioToolStripMenuItem,
            traveInLegnoSuColonnaConAttaccoLateraleToolStripMenuItem,
            traveInLegnoSuColonnaappoggioInTestaToolStripMenuItem});

            mnu_unioni_acciaio.Image = global::ixraVel.Properties.Resources.Nodo_T_steel_01_48;

            mnu_unioni_acciaio.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;

            mnu_unioni_acciaio.ImageTransparentColor = System.Drawing.Color.Magenta;

            mnu_unioni_acciaio.Name = "mnu_unioni_acciaio";

            mnu_unioni_acciaio.Size = new System.Drawing.Size(167, 52);

            mnu_unioni_acciaio.Text = "LEGNO - ACCIAIO";

            mnu_unioni_acciaio.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(mnu_unioni_acciaio_DropDownItemClicked);

            //

            //toolStripSeparator54

            //

            toolStripSeparator54.Name = "toolStripSeparator54";

            toolStripSeparator54.Size = new System.Drawing.Size(409, 6);

            //

            //toolStripMenuItem67

            //

            toolStripMenuItem67.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem67.Image");

            toolStripMenuItem67.Name = "toolStripMenuItem67";

            toolStripMenuItem67.Size = new System.Drawing.Size(412, 22);

            toolStripMenuItem67.Tag = "T_steel_01|ang_01";

            toolStripMenuItem67.Text = "trave in legno su trave in acciaio, con piastre o angolari (laterale)";

            //

            //traveInLegnuSuTraveInAcciaioToolStripMenuItem

            //

            traveInLegnuSuTraveInAcciaioToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Nodo_T_steel_02_48;

            traveInLegnuSuTraveInAcciaioToolStripMenuItem.Name = "traveInLegnuSuTraveInAcciaioToolStripMenuItem";

            traveInLegnuSuTraveInAcciaioToolStripMenuItem.Size = new System.Drawing.Size(412, 22);

            traveInLegnuSuTraveInAcciaioToolStripMenuItem.Tag = "T_steel_01|ang_01|top";

            traveInLegnuSuTraveInAcciaioToolStripMenuItem.Text = "trave in legno su trave in acciaio";

            //

            //traveInLegnoSuColonnaConAttaccoLateraleToolStripMenuItem

            //

            traveInLegnoSuColonnaConAttaccoLateraleToolStripMenuItem.Enabled = false;

            traveInLegnoSuColonnaConAttaccoLateraleToolStripMenuItem.Name = "traveInLegnoSuColonnaConAttaccoLateraleToolStripMenuItem";

            traveInLegnoSuColonnaConAttaccoLateraleToolStripMenuItem.Size = new System.Drawing.Size(412, 22);

            traveInLegnoSuColonnaConAttaccoLateraleToolStripMenuItem.Tag = "T_steel_01|ang_01|top";

            traveInLegnoSuColonnaConAttaccoLateraleToolStripMenuItem.Text = "trave in legno su colonna con attacco laterale";

            //

            //traveInLegnoSuColonnaappoggioInTestaToolStripMenuItem

            //

            traveInLegnoSuColonnaappoggioInTestaToolStripMenuItem.Image = global::ixraVel.Properties.Resources.T_steeL_C_top48;

            traveInLegnoSuColonnaappoggioInTestaToolStripMenuItem.Name = "traveInLegnoSuColonnaappoggioInTestaToolStripMenuItem";

            traveInLegnoSuColonnaappoggioInTestaToolStripMenuItem.Size = new System.Drawing.Size(412, 22);

            traveInLegnoSuColonnaappoggioInTestaToolStripMenuItem.Tag = "T_steel_01|ang_01|topC";

            traveInLegnoSuColonnaappoggioInTestaToolStripMenuItem.Text = "trave in legno su colonna (appoggio in testa)";

            //

            //toolStripSeparator36

            //

            toolStripSeparator36.Name = "toolStripSeparator36";

            toolStripSeparator36.Size = new System.Drawing.Size(6, 55);

            //

            //mnu_unioni_capriata

            //

            mnu_unioni_capriata.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            ts_Capr01,
            ts_monacoPuntoni,
            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem1,
            capriatacolmospiToolStripMenuItem,
            ts_reticolare_bottom,
            puntoneSaettaToolStripMenuItem,
            monacoSaetteToolStripMenuItem,
            puntoneCatenaAcciaioToolStripMenuItem,
            toolStripSeparator50,
            capriataTipoToolStripMenuItem});

            mnu_unioni_capriata.Image = global::ixraVel.Properties.Resources.Nodo_CAPR_02__48png;

            mnu_unioni_capriata.ImageTransparentColor = System.Drawing.Color.Magenta;

            mnu_unioni_capriata.Name = "mnu_unioni_capriata";

            mnu_unioni_capriata.Size = new System.Drawing.Size(121, 52);

            mnu_unioni_capriata.Text = "CAPRIATA";

            mnu_unioni_capriata.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(mnu_unioni_capriata_DropDownItemClicked);

            mnu_unioni_capriata.Click += new System.EventHandler(mnu_unioni_capriata_Click);

            //

            //ts_Capr01

            //

            ts_Capr01.Image = global::ixraVel.Properties.Resources.Nodo_CAPR_02__48png;

            ts_Capr01.Name = "ts_Capr01";

            ts_Capr01.Size = new System.Drawing.Size(358, 22);

            ts_Capr01.Tag = "CAPR_01|tradizionale_01";

            ts_Capr01.Text = "unione catena-puntone";

            //

            //ts_monacoPuntoni

            //

            ts_monacoPuntoni.Image = global::ixraVel.Properties.Resources.Monpunt481;

            ts_monacoPuntoni.Name = "ts_monacoPuntoni";

            ts_monacoPuntoni.Size = new System.Drawing.Size(358, 22);

            ts_monacoPuntoni.Tag = "Capriata|mon_punt";

            ts_monacoPuntoni.Text = "monaco - puntoni";

            ts_monacoPuntoni.ToolTipText = "unione monaco-puntoni";

            //

            //testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem1

            //

            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem1.Image = global::ixraVel.Properties.Resources.Sella_2_48;

            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem1.Name = "testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem1";

            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem1.Size = new System.Drawing.Size(358, 22);

            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem1.Tag = "Sella|tt";

            testaATestaConSagomaturaDiContrastoEConnettoriToolStripMenuItem1.Text = "testa a testa con sagomatura di contrasto e connettori";

            //

            //capriatacolmospiToolStripMenuItem

            //

            capriatacolmospiToolStripMenuItem.BackColor = System.Drawing.Color.AntiqueWhite;

            capriatacolmospiToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;

            capriatacolmospiToolStripMenuItem.Image = global::ixraVel.Properties.Resources.Colmo_spig_48;

            capriatacolmospiToolStripMenuItem.Name = "capriatacolmospiToolStripMenuItem";

            capriatacolmospiToolStripMenuItem.Size = new System.Drawing.Size(358, 22);

            capriatacolmospiToolStripMenuItem.Tag = "Capriata|mon_punt|full";

            capriatacolmospiToolStripMenuItem.Text = "capriata-colmo-spigoni";

            capriatacolmospiToolStripMenuItem.ToolTipText = "unione 3D capriata-colmo-spigoni/diagonali (modulo extra)";

            //

            //ts_reticolare_bottom

            //

            ts_reticolare_bottom.Image = (System.Drawing.Image)resources.GetObject("ts_reticolare_bottom.Image");

            ts_reticolare_bottom.Name = "ts_reticolare_bottom";

            ts_reticolare_bottom.Size = new System.Drawing.Size(358, 22);

            ts_reticolare_bottom.Tag = "Testa|retbot01";

            ts_reticolare_bottom.Text = "nodo reticolare - inferiore";

            ts_reticolare_bottom.ToolTipText = "nodo reticolare corrente inferiore - montante - diagonali";

            //

            //puntoneSaettaToolStripMenuItem

            //

            puntoneSaettaToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("puntoneSaettaToolStripMenuItem.Image");

            puntoneSaettaToolStripMenuItem.Name = "puntoneSaettaToolStripMenuItem";

            puntoneSaettaToolStripMenuItem.Size = new System.Drawing.Size(358, 22);

            puntoneSaettaToolStripMenuItem.Tag = "Capriata|saet_punt";

            puntoneSaettaToolStripMenuItem.Text = "puntone - saetta";

            puntoneSaettaToolStripMenuItem.ToolTipText = "unione puntone-saetta";

            //

            //monacoSaetteToolStripMenuItem

            //

            monacoSaetteToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("monacoSaetteToolStripMenuItem.Image");

            monacoSaetteToolStripMenuItem.Name = "monacoSaetteToolStripMenuItem";

            monacoSaetteToolStripMenuItem.Size = new System.Drawing.Size(358, 22);

            monacoSaetteToolStripMenuItem.Tag = "Capriata|mon_saette";

            monacoSaetteToolStripMenuItem.Text = "monaco - saette - catena (opzionale)";

            monacoSaetteToolStripMenuItem.ToolTipText = "unione monaco saette con catena opzionale";

            //

            //puntoneCatenaAcciaioToolStripMenuItem

            //

            puntoneCatenaAcciaioToolStripMenuItem.Image = global::ixraVel.Properties.Resources.P_cat;

            puntoneCatenaAcciaioToolStripMenuItem.Name = "puntoneCatenaAcciaioToolStripMenuItem";

            puntoneCatenaAcciaioToolStripMenuItem.Size = new System.Drawing.Size(358, 22);

            puntoneCatenaAcciaioToolStripMenuItem.Tag = "Testa|cat";

            puntoneCatenaAcciaioToolStripMenuItem.Text = "puntone - catena acciaio";

            //

            //toolStripSeparator50

            //

            toolStripSeparator50.Name = "toolStripSeparator50";

            toolStripSeparator50.Size = new System.Drawing.Size(355, 6);

            //

            //capriataTipoToolStripMenuItem

            //

            capriataTipoToolStripMenuItem.BackColor = System.Drawing.Color.AntiqueWhite;

            capriataTipoToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("capriataTipoToolStripMenuItem.Image");

            capriataTipoToolStripMenuItem.Name = "capriataTipoToolStripMenuItem";

            capriataTipoToolStripMenuItem.Size = new System.Drawing.Size(358, 22);

            capriataTipoToolStripMenuItem.Tag = "capriata_tipo|";

            capriataTipoToolStripMenuItem.Text = "capriata (calcolo e verifica)";

            capriataTipoToolStripMenuItem.ToolTipText = "dimensionamento e verifica capriata e connessioni  (modulo extra)";

            capriataTipoToolStripMenuItem.Click += new System.EventHandler(capriataTipoToolStripMenuItem_Click);

            //

            //toolStripSeparator41

            //

            toolStripSeparator41.Name = "toolStripSeparator41";

            toolStripSeparator41.Size = new System.Drawing.Size(6, 55);

            //

            //mnu_extra

            //

            mnu_extra.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mnu_extra_nodi,
            mnu_extra_travi,
            mnu_extra_fuoco,
            vERIFICASOLAIOXLAMToolStripMenuItem,
            sOLAIOLEGNOCAToolStripMenuItem,
            mnuToolVari});

            mnu_extra.Image = global::ixraVel.Properties.Resources.trave_legno_01;

            mnu_extra.ImageTransparentColor = System.Drawing.Color.Magenta;

            mnu_extra.Name = "mnu_extra";

            mnu_extra.Size = new System.Drawing.Size(102, 52);

            mnu_extra.Text = "EXTRA";

            mnu_extra.ToolTipText = "moduli e funzioni aggiuntivi";

            //

            //mnu_extra_nodi

            //

            mnu_extra_nodi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            tsmUnione3D});

            mnu_extra_nodi.Image = global::ixraVel.Properties.Resources._4vie_48;

        }
    }
}
