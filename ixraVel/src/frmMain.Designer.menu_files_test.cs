using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Permissions;
using System.Runtime;
using Microsoft.Win32;
using System.Timers;
using Object = System.Object;

namespace ixraVel
{
  /// <summary>
  /// Summary description for frmMain.
  /// </summary>
  public partial class frmMain : System.Windows.Forms.Form
  {
    /// <summary>
    /// Builds the main menus; all eight recent-project entries share the tag "progettorecente".
    /// </summary>
    private void InitializeComponentPart2()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
      this.toolStripButton41 = new System.Windows.Forms.ToolStripButton();
      this.toolStripButton42 = new System.Windows.Forms.ToolStripButton();
      this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsTV1 = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsTV2 = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsTV3 = new System.Windows.Forms.ToolStripMenuItem();
      this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.eToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.pToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.view3DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.vISWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.vROTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.renderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.wIREToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.sHADEONToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.rENDERToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.hIDEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);


      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.imageListIco = new System.Windows.Forms.ImageList(this.components);
      this.webBrowser1 = new System.Windows.Forms.WebBrowser();

      this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
      this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
      this.imageList32 = new System.Windows.Forms.ImageList(this.components);
      this.menuStrip1.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.tsleft1.SuspendLayout();
      this.toolStripContainer1.ContentPanel.SuspendLayout();
      this.toolStripContainer1.LeftToolStripPanel.SuspendLayout();
      this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
      this.toolStripContainer1.SuspendLayout();
      this.splitContainer2.Panel1.SuspendLayout();
      this.splitContainer2.Panel2.SuspendLayout();
      this.splitContainer2.SuspendLayout();
      this.split_VDRep_scelta.Panel1.SuspendLayout();
      this.split_VDRep_scelta.Panel2.SuspendLayout();
      this.split_VDRep_scelta.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.gbTop.SuspendLayout();
      this.Split_VD_Report.Panel1.SuspendLayout();
      this.Split_VD_Report.Panel2.SuspendLayout();
      this.Split_VD_Report.SuspendLayout();
      this.splitVD.Panel1.SuspendLayout();
      this.splitVD.Panel2.SuspendLayout();
      this.splitVD.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.VD2)).BeginInit();
      this.toolStrip2.SuspendLayout();
      this.splitContainer_VD1.Panel2.SuspendLayout();
      this.splitContainer_VD1.SuspendLayout();
      this.tstop_VD1_unioni.SuspendLayout();
      this.toolStrip_VD1_unioni.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.VD1)).BeginInit();
      this.contextMenuVD.SuspendLayout();
      this.statusStripVD1.SuspendLayout();
      this.tstop_VD1_strutturaPF.SuspendLayout();
      this.split_Reports.Panel1.SuspendLayout();
      this.split_Reports.Panel2.SuspendLayout();
      this.split_Reports.SuspendLayout();
      this.splitContainer3.Panel1.SuspendLayout();
      this.splitContainer3.Panel2.SuspendLayout();
      this.splitContainer3.SuspendLayout();
      this.splitContainer4.Panel1.SuspendLayout();
      this.splitContainer4.Panel2.SuspendLayout();
      this.splitContainer4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PG1)).BeginInit();
      this.contextMenuStripTV.SuspendLayout();
      this.msTV.SuspendLayout();
      this.msTVTop.SuspendLayout();
      this.toolStripTop.SuspendLayout();
      this.toolStrip_unioni_new.SuspendLayout();
      this.toolstrip_struttura_platformframe.SuspendLayout();
      this.toolStrip_function.SuspendLayout();
      this.toolStrip_Unioni_CP.SuspendLayout();
      this.toolstrip_Unioni_base_tools.SuspendLayout();
      this.toolStrip_unioni_varie.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nUOVONODOToolStripMenuItem,
            this.testDisegnaToolStripMenuItem,
            this.DatiGeneralitoolstripmenu,
            this.gestioneBlocchiToolStripMenuItem,
            this.impostazioniToolStripMenuItem,
            this.archivioToolStripMenuItem,
            this.kipToolsToolStripMenuItem,
            this.ImporttoolStripMenuItem,
            this.calcolaToolStripMenuItem,
            this.visulRisultatiToolStripMenuItem,
            this.linkUtiliToolStripMenuItem,
            this.visualizzaToolStripMenuItem,
            this.verificaToolStripMenuItem,
            this.tavoleEsecutiviToolStripMenuItem,
            this.stampaToolStripMenuItem,
            this.toolStripMenuItem48,
            this.toolStripMenuItem1,
            this.testToolStripMenuItem,
            this.CorsiToolStripMenuItem,
            this.ExtraToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(1540, 24);
      this.menuStrip1.TabIndex = 0;
      this.menuStrip1.Text = "menuStrip1";
      this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
      // 
      // nUOVONODOToolStripMenuItem
      // 
      this.nUOVONODOToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nuovoProgettoToolStripMenuItem2,
            this.apriProgettoToolStripMenuItem1,
            this.progettiRecentiToolStripMenuItem,
            this.apriProgettoDEMOFreeToolStripMenuItem,
            this.toolStripSeparator17,
            this.salvaToolStripMenuItem1,
            this.salvaConNomeToolStripMenuItem1,
            this.toolStripSeparator29,
            this.apriDirectoryLavoroToolStripMenuItem,
            this.importaUnioniDaAltroProgettoToolStripMenuItem});
      this.nUOVONODOToolStripMenuItem.Name = "nUOVONODOToolStripMenuItem";
      this.nUOVONODOToolStripMenuItem.Size = new System.Drawing.Size(42, 20);
      this.nUOVONODOToolStripMenuItem.Text = "Files";
      this.nUOVONODOToolStripMenuItem.Click += new System.EventHandler(this.nUOVONODOToolStripMenuItem_Click);
      // 
      // nuovoProgettoToolStripMenuItem2
      // 
      this.nuovoProgettoToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nodiInLegnoToolStripMenuItem1,
            this.NewstrutturaPlatformframeToolStripMenuItem1,
            this.newStrutturaLogHouse,
            this.toolStripMenuItem53,
            this.solaioInLegnoToolStripMenuItem,
            this.telaioInLegnoToolStripMenuItem});
      this.nuovoProgettoToolStripMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject("nuovoProgettoToolStripMenuItem2.Image")));
      this.nuovoProgettoToolStripMenuItem2.Name = "nuovoProgettoToolStripMenuItem2";
      this.nuovoProgettoToolStripMenuItem2.Size = new System.Drawing.Size(245, 22);
      this.nuovoProgettoToolStripMenuItem2.Text = "nuovo progetto";
      // 
      // nodiInLegnoToolStripMenuItem1
      // 
      this.nodiInLegnoToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("nodiInLegnoToolStripMenuItem1.Image")));
      this.nodiInLegnoToolStripMenuItem1.Name = "nodiInLegnoToolStripMenuItem1";
      this.nodiInLegnoToolStripMenuItem1.Size = new System.Drawing.Size(208, 22);
      this.nodiInLegnoToolStripMenuItem1.Text = "nodi in legno";
      this.nodiInLegnoToolStripMenuItem1.Click += new System.EventHandler(this.nodiInLegnoToolStripMenuItem1_Click);
      // 
      // NewstrutturaPlatformframeToolStripMenuItem1
      // 
      this.NewstrutturaPlatformframeToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("NewstrutturaPlatformframeToolStripMenuItem1.Image")));
      this.NewstrutturaPlatformframeToolStripMenuItem1.Name = "NewstrutturaPlatformframeToolStripMenuItem1";
      this.NewstrutturaPlatformframeToolStripMenuItem1.Size = new System.Drawing.Size(208, 22);
      this.NewstrutturaPlatformframeToolStripMenuItem1.Text = "struttura platform-frame";
      this.NewstrutturaPlatformframeToolStripMenuItem1.Click += new System.EventHandler(this.NewstrutturaPlatformframeToolStripMenuItem1_Click);
      // 
      // newStrutturaLogHouse
      // 
      this.newStrutturaLogHouse.Image = ((System.Drawing.Image)(resources.GetObject("newStrutturaLogHouse.Image")));
      this.newStrutturaLogHouse.Name = "newStrutturaLogHouse";
      this.newStrutturaLogHouse.Size = new System.Drawing.Size(208, 22);
      this.newStrutturaLogHouse.Text = "struttura blockhaus";
      this.newStrutturaLogHouse.Click += new System.EventHandler(this.newStrutturaLOgHouse_Click);
      // 
      // toolStripMenuItem53
      // 
      this.toolStripMenuItem53.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.creaModellogeneraleVersioneBETAToolStripMenuItem,
            this.connessioniParetiXLamimportDaProgettoCDSVersBETAToolStripMenuItem,
            this.importDaProgettoIPERSPACEToolStripMenuItem,
            this.importDaProgettoMasterSAPToolStripMenuItem,
            this.importDaProgettoSISMICADToolStripMenuItem,
            this.toolStripSeparator57,
            this.gUIDAConnesisoniParetiXLAMToolStripMenuItem});
      this.toolStripMenuItem53.Image = global::ixraVel.Properties.Resources._new;
      this.toolStripMenuItem53.Name = "toolStripMenuItem53";
      this.toolStripMenuItem53.Size = new System.Drawing.Size(208, 22);
      this.toolStripMenuItem53.Text = "connessioni pareti X-Lam";
      this.toolStripMenuItem53.Click += new System.EventHandler(this.toolStripMenuItem53_Click);
      // 
      // creaModellogeneraleVersioneBETAToolStripMenuItem
      // 
      this.creaModellogeneraleVersioneBETAToolStripMenuItem.Enabled = false;
      this.creaModellogeneraleVersioneBETAToolStripMenuItem.Name = "creaModellogeneraleVersioneBETAToolStripMenuItem";
      this.creaModellogeneraleVersioneBETAToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
      this.creaModellogeneraleVersioneBETAToolStripMenuItem.Text = "INPUT GENERICO";
      this.creaModellogeneraleVersioneBETAToolStripMenuItem.ToolTipText = "definizione libera delle pareti XLAM per la progettazione delle connessioni";
      this.creaModellogeneraleVersioneBETAToolStripMenuItem.Click += new System.EventHandler(this.creaModellogeneraleVersioneBETAToolStripMenuItem_Click);
      // 
      // connessioniParetiXLamimportDaProgettoCDSVersBETAToolStripMenuItem
      // 
      this.connessioniParetiXLamimportDaProgettoCDSVersBETAToolStripMenuItem.Name = "connessioniParetiXLamimportDaProgettoCDSVersBETAToolStripMenuItem";
      this.connessioniParetiXLamimportDaProgettoCDSVersBETAToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
      this.connessioniParetiXLamimportDaProgettoCDSVersBETAToolStripMenuItem.Text = "import da progetto CDS";
      this.connessioniParetiXLamimportDaProgettoCDSVersBETAToolStripMenuItem.Click += new System.EventHandler(this.connessioniParetiXLamimportDaProgettoCDSVersBETAToolStripMenuItem_Click);
      // 
      // importDaProgettoIPERSPACEToolStripMenuItem
      // 
      this.importDaProgettoIPERSPACEToolStripMenuItem.Name = "importDaProgettoIPERSPACEToolStripMenuItem";
      this.importDaProgettoIPERSPACEToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
      this.importDaProgettoIPERSPACEToolStripMenuItem.Text = "import da progetto IPERSPACE";
      this.importDaProgettoIPERSPACEToolStripMenuItem.Click += new System.EventHandler(this.importDaProgettoIPERSPACEToolStripMenuItem_Click);
      // 
      // importDaProgettoMasterSAPToolStripMenuItem
      // 
      this.importDaProgettoMasterSAPToolStripMenuItem.Name = "importDaProgettoMasterSAPToolStripMenuItem";
      this.importDaProgettoMasterSAPToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
      this.importDaProgettoMasterSAPToolStripMenuItem.Text = "import da progetto MASTER_SAP";
      this.importDaProgettoMasterSAPToolStripMenuItem.Click += new System.EventHandler(this.importDaProgettoMasterSAPToolStripMenuItem_Click);
      // 
      // importDaProgettoSISMICADToolStripMenuItem
      // 
      this.importDaProgettoSISMICADToolStripMenuItem.Name = "importDaProgettoSISMICADToolStripMenuItem";
      this.importDaProgettoSISMICADToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
      this.importDaProgettoSISMICADToolStripMenuItem.Text = "import da progetto SISMICAD";
      this.importDaProgettoSISMICADToolStripMenuItem.Click += new System.EventHandler(this.importDaProgettoSISMICADToolStripMenuItem_Click);
      // 
      // toolStripSeparator57
      // 
      this.toolStripSeparator57.Name = "toolStripSeparator57";
      this.toolStripSeparator57.Size = new System.Drawing.Size(245, 6);
      // 
      // gUIDAConnesisoniParetiXLAMToolStripMenuItem
      // 
      this.gUIDAConnesisoniParetiXLAMToolStripMenuItem.Image = global::ixraVel.Properties.Resources.FAQ_icon;
      this.gUIDAConnesisoniParetiXLAMToolStripMenuItem.Name = "gUIDAConnesisoniParetiXLAMToolStripMenuItem";
      this.gUIDAConnesisoniParetiXLAMToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
      this.gUIDAConnesisoniParetiXLAMToolStripMenuItem.Text = "GUIDA connessioni pareti XLAM";
      this.gUIDAConnesisoniParetiXLAMToolStripMenuItem.Click += new System.EventHandler(this.gUIDAConnesisoniParetiXLAMToolStripMenuItem_Click);
      // 
      // solaioInLegnoToolStripMenuItem
      // 
      this.solaioInLegnoToolStripMenuItem.Name = "solaioInLegnoToolStripMenuItem";
      this.solaioInLegnoToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
      this.solaioInLegnoToolStripMenuItem.Text = "solaio in legno";
      this.solaioInLegnoToolStripMenuItem.Click += new System.EventHandler(this.solaioInLegnoToolStripMenuItem_Click);
      // 
      // telaioInLegnoToolStripMenuItem
      // 
      this.telaioInLegnoToolStripMenuItem.Enabled = false;
      this.telaioInLegnoToolStripMenuItem.Name = "telaioInLegnoToolStripMenuItem";
      this.telaioInLegnoToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
      this.telaioInLegnoToolStripMenuItem.Text = "telaio in legno";
      // 
      // apriProgettoToolStripMenuItem1
      // 
      this.apriProgettoToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("apriProgettoToolStripMenuItem1.Image")));
      this.apriProgettoToolStripMenuItem1.Name = "apriProgettoToolStripMenuItem1";
      this.apriProgettoToolStripMenuItem1.Size = new System.Drawing.Size(245, 22);
      this.apriProgettoToolStripMenuItem1.Text = "apri progetto";
      this.apriProgettoToolStripMenuItem1.Click += new System.EventHandler(this.apriProgettoToolStripMenuItem1_Click);
      // 
      // progettiRecentiToolStripMenuItem
      // 
      this.progettiRecentiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progetto1ToolStripMenuItem,
            this.progetto2ToolStripMenuItem,
            this.progetto3ToolStripMenuItem,
            this.progetto4ToolStripMenuItem,
            this.progetto5ToolStripMenuItem,
            this.progetto6ToolStripMenuItem,
            this.progetto7ToolStripMenuItem,
            this.progetto8ToolStripMenuItem});
      this.progettiRecentiToolStripMenuItem.Name = "progettiRecentiToolStripMenuItem";
      this.progettiRecentiToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
      this.progettiRecentiToolStripMenuItem.Text = "progetti recenti";
      this.progettiRecentiToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.progettiRecentiToolStripMenuItem_DropDownItemClicked);
      // 
      // progetto1ToolStripMenuItem
      // 
      this.progetto1ToolStripMenuItem.Name = "progetto1ToolStripMenuItem";
      this.progetto1ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
      this.progetto1ToolStripMenuItem.Tag = "progettorecente";
      this.progetto1ToolStripMenuItem.Text = "progetto1";
      // 
      // progetto2ToolStripMenuItem
      // 
      this.progetto2ToolStripMenuItem.Name = "progetto2ToolStripMenuItem";
      this.progetto2ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
      this.progetto2ToolStripMenuItem.Tag = "progettorecente";
      this.progetto2ToolStripMenuItem.Text = "progetto2";
      // 
      // progetto3ToolStripMenuItem
      // 
      this.progetto3ToolStripMenuItem.Name = "progetto3ToolStripMenuItem";
      this.progetto3ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
      this.progetto3ToolStripMenuItem.Tag = "progettorecente";
      this.progetto3ToolStripMenuItem.Text = "progetto3";
      // 
      // progetto4ToolStripMenuItem
      // 
      this.progetto4ToolStripMenuItem.Name = "progetto4ToolStripMenuItem";
      this.progetto4ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
      this.progetto4ToolStripMenuItem.Tag = "progettorecente";
      this.progetto4ToolStripMenuItem.Text = "progetto4";
      // 
      // progetto5ToolStripMenuItem
      // 
      this.progetto5ToolStripMenuItem.Name = "progetto5ToolStripMenuItem";
      this.progetto5ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
      this.progetto5ToolStripMenuItem.Tag = "progettorecente";
      this.progetto5ToolStripMenuItem.Text = "progetto5";
      // 
      // progetto6ToolStripMenuItem
      // 
      this.progetto6ToolStripMenuItem.Name = "progetto6ToolStripMenuItem";
      this.progetto6ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
      this.progetto6ToolStripMenuItem.Tag = "progettorecente";
      this.progetto6ToolStripMenuItem.Text = "progetto6";
      // 
      // progetto7ToolStripMenuItem
      // 
      this.progetto7ToolStripMenuItem.Name = "progetto7ToolStripMenuItem";
      this.progetto7ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
      this.progetto7ToolStripMenuItem.Tag = "progettorecente";
      this.progetto7ToolStripMenuItem.Text = "progetto7";
      // 
      // progetto8ToolStripMenuItem
      // 
      this.progetto8ToolStripMenuItem.Name = "progetto8ToolStripMenuItem";
      this.progetto8ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
      this.progetto8ToolStripMenuItem.Tag = "progettorecente";
      this.progetto8ToolStripMenuItem.Text = "progetto8";
      // 
      // apriProgettoDEMOFreeToolStripMenuItem
      // 
      this.apriProgettoDEMOFreeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connessioniParetiXLamDEMO1ToolStripMenuItem,
            this.strutturaBLOCKHAUSDemoToolStripMenuItem,
            this.strutturaPLATFORMFRAMEToolStripMenuItem1});
      this.apriProgettoDEMOFreeToolStripMenuItem.Image = global::ixraVel.Properties.Resources._new;
      this.apriProgettoDEMOFreeToolStripMenuItem.Name = "apriProgettoDEMOFreeToolStripMenuItem";
      this.apriProgettoDEMOFreeToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
      this.apriProgettoDEMOFreeToolStripMenuItem.Text = "apri progetto DEMO free";
      // 
      // connessioniParetiXLamDEMO1ToolStripMenuItem
      // 
      this.connessioniParetiXLamDEMO1ToolStripMenuItem.Name = "connessioniParetiXLamDEMO1ToolStripMenuItem";
      this.connessioniParetiXLamDEMO1ToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
      this.connessioniParetiXLamDEMO1ToolStripMenuItem.Text = "connessioni pareti X-LAM demo 1";
      this.connessioniParetiXLamDEMO1ToolStripMenuItem.Click += new System.EventHandler(this.connessioniParetiXLamDEMO1ToolStripMenuItem_Click);
      // 
      // strutturaBLOCKHAUSDemoToolStripMenuItem
      // 
      this.strutturaBLOCKHAUSDemoToolStripMenuItem.Name = "strutturaBLOCKHAUSDemoToolStripMenuItem";
      this.strutturaBLOCKHAUSDemoToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
      this.strutturaBLOCKHAUSDemoToolStripMenuItem.Text = "struttura BLOCKHAUS demo";
      this.strutturaBLOCKHAUSDemoToolStripMenuItem.Click += new System.EventHandler(this.strutturaBLOCKHAUSDemoToolStripMenuItem_Click);
      // 
      // strutturaPLATFORMFRAMEToolStripMenuItem1
      // 
      this.strutturaPLATFORMFRAMEToolStripMenuItem1.Name = "strutturaPLATFORMFRAMEToolStripMenuItem1";
      this.strutturaPLATFORMFRAMEToolStripMenuItem1.Size = new System.Drawing.Size(253, 22);
      this.strutturaPLATFORMFRAMEToolStripMenuItem1.Text = "struttura PLATFORM-FRAME";
      this.strutturaPLATFORMFRAMEToolStripMenuItem1.Click += new System.EventHandler(this.strutturaPLATFORMFRAMEToolStripMenuItem1_Click);
      // 
      // toolStripSeparator17
      // 
      this.toolStripSeparator17.Name = "toolStripSeparator17";
      this.toolStripSeparator17.Size = new System.Drawing.Size(242, 6);
      // 
      // salvaToolStripMenuItem1
      // 
      this.salvaToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("salvaToolStripMenuItem1.Image")));
      this.salvaToolStripMenuItem1.Name = "salvaToolStripMenuItem1";
      this.salvaToolStripMenuItem1.Size = new System.Drawing.Size(245, 22);
      this.salvaToolStripMenuItem1.Text = "salva";
      this.salvaToolStripMenuItem1.Click += new System.EventHandler(this.salvaToolStripMenuItem1_Click);
      // 
      // salvaConNomeToolStripMenuItem1
      // 
      this.salvaConNomeToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("salvaConNomeToolStripMenuItem1.Image")));
      this.salvaConNomeToolStripMenuItem1.Name = "salvaConNomeToolStripMenuItem1";
      this.salvaConNomeToolStripMenuItem1.Size = new System.Drawing.Size(245, 22);
      this.salvaConNomeToolStripMenuItem1.Text = "salva con nome";
      this.salvaConNomeToolStripMenuItem1.ToolTipText = "Salva con nome";
      this.salvaConNomeToolStripMenuItem1.Click += new System.EventHandler(this.salvaConNomeToolStripMenuItem1_Click);
      // 
      // toolStripSeparator29
      // 
      this.toolStripSeparator29.Name = "toolStripSeparator29";
      this.toolStripSeparator29.Size = new System.Drawing.Size(242, 6);
      // 
      // apriDirectoryLavoroToolStripMenuItem
      // 
      this.apriDirectoryLavoroToolStripMenuItem.Name = "apriDirectoryLavoroToolStripMenuItem";
      this.apriDirectoryLavoroToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
      this.apriDirectoryLavoroToolStripMenuItem.Text = "apri directory lavoro";
      this.apriDirectoryLavoroToolStripMenuItem.Click += new System.EventHandler(this.apriDirectoryLavoroToolStripMenuItem_Click);
      // 
      // importaUnioniDaAltroProgettoToolStripMenuItem
      // 
      this.importaUnioniDaAltroProgettoToolStripMenuItem.Name = "importaUnioniDaAltroProgettoToolStripMenuItem";
      this.importaUnioniDaAltroProgettoToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
      this.importaUnioniDaAltroProgettoToolStripMenuItem.Text = "Importa unioni da altro progetto";
      this.importaUnioniDaAltroProgettoToolStripMenuItem.Click += new System.EventHandler(this.importaUnioniDaAltroProgettoToolStripMenuItem_Click);
      // 
      // testDisegnaToolStripMenuItem
      // 
      this.testDisegnaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.extra2ToolStripMenuItem,
            this.matrixToolStripMenuItem,
            this.paretiPFToolStripMenuItem,
            this.demoImportToolStripMenuItem,
            this.classPropertyToolStripMenuItem,
            this.stampaWToolStripMenuItem,
            this.testDocToolStripMenuItem,
            this.disegnaTraveLogToolStripMenuItem,
            this.testSalvaVdToolStripMenuItem,
            this.testPathToolStripMenuItem,
            this.testaSaveDwgToolStripMenuItem,
            this.testSaldaturaToolStripMenuItem,
            this.moreToolStripMenuItem,
            this.testAncoraggioToolStripMenuItem,
            this.disegnaTabConnToolStripMenuItem,
            this.disegnaTabSaldatureToolStripMenuItem,
            this.strutturaPFToolStripMenuItem,
            this.layersToolStripMenuItem1,
            this.funcToolStripMenuItem,
            this.archivioWebComponentiToolStripMenuItem,
            this.apriINGVToolStripMenuItem,
            this.testDownloadToolStripMenuItem,
            this.blocchiVD1ToolStripMenuItem,
            this.blocchiVD2ToolStripMenuItem1,
            this.pareteToolStripMenuItem,
            this.testPanelSceltaToolStripMenuItem,
            this.asciTestToolStripMenuItem,
            this.caricaCsvAluToolStripMenuItem,
            this.archivioWTCompletaToolStripMenuItem,
            this.testEsec2DDettToolStripMenuItem,
            this.asseNeutroPiazzaToolStripMenuItem});
      this.testDisegnaToolStripMenuItem.Name = "testDisegnaToolStripMenuItem";
      this.testDisegnaToolStripMenuItem.Size = new System.Drawing.Size(38, 20);
      this.testDisegnaToolStripMenuItem.Text = "test";
      // 
      // extra2ToolStripMenuItem
      // 
      this.extra2ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.extra3ToolStripMenuItem,
            this.ancoragiToolStripMenuItem,
            this.descryptFileToolStripMenuItem,
            this.readDxfToolStripMenuItem,
            this.helpChmToolStripMenuItem,
            this.velroviaLibToolStripMenuItem,
            this.checkUpdateToolStripMenuItem,
            this.nuoveMappeINGVToolStripMenuItem,
            this.writeFileWatcherToolStripMenuItem,
            this.zoomWToolStripMenuItem,
            this.astaAlluminioToolStripMenuItem,
            this.splitFileToolStripMenuItem,
            this.apri3DToolStripMenuItem,
            this.testSolaiAutoToolStripMenuItem,
            this.cambiaTipoStrutturaToolStripMenuItem,
            this.esecPareteToolStripMenuItem,
            this.pareteXlamToolStripMenuItem,
            this.uniqueIdToolStripMenuItem,
            this.importaNodiToolStripMenuItem,
            this.fillModeClsToolStripMenuItem});
      this.extra2ToolStripMenuItem.Name = "extra2ToolStripMenuItem";
      this.extra2ToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.extra2ToolStripMenuItem.Text = "extra2";
      // 
      // extra3ToolStripMenuItem
      // 
      this.extra3ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.salvaBitmapToolStripMenuItem1,
            this.sistRifToolStripMenuItem,
            this.testFemexeToolStripMenuItem,
            this.appoggiToolStripMenuItem,
            this.maschiaturaToolStripMenuItem,
            this.bitmapToolStripMenuItem,
            this.frecciaToolStripMenuItem,
            this.memoryToolStripMenuItem,
            this.pathfileToolStripMenuItem,
            this.meshStrutturaToolStripMenuItem,
            this.meshStrutura2ToolStripMenuItem,
            this.helpXlamToolStripMenuItem});
      this.extra3ToolStripMenuItem.Name = "extra3ToolStripMenuItem";
      this.extra3ToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.extra3ToolStripMenuItem.Text = "extra3";
      // 
      // salvaBitmapToolStripMenuItem1
      // 
      this.salvaBitmapToolStripMenuItem1.Name = "salvaBitmapToolStripMenuItem1";
      this.salvaBitmapToolStripMenuItem1.Size = new System.Drawing.Size(156, 22);
      this.salvaBitmapToolStripMenuItem1.Text = "salva bitmap";
      this.salvaBitmapToolStripMenuItem1.Click += new System.EventHandler(this.salvaBitmapToolStripMenuItem1_Click);
      // 
      // sistRifToolStripMenuItem
      // 
      this.sistRifToolStripMenuItem.Name = "sistRifToolStripMenuItem";
      this.sistRifToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
      this.sistRifToolStripMenuItem.Text = "sist rif";
      this.sistRifToolStripMenuItem.Click += new System.EventHandler(this.sistRifToolStripMenuItem_Click);
      // 
      // testFemexeToolStripMenuItem
      // 
      this.testFemexeToolStripMenuItem.Name = "testFemexeToolStripMenuItem";
      this.testFemexeToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
      this.testFemexeToolStripMenuItem.Text = "test fem.exe";
      this.testFemexeToolStripMenuItem.Click += new System.EventHandler(this.testFemexeToolStripMenuItem_Click);
      // 
      // appoggiToolStripMenuItem
      // 
      this.appoggiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.campataToolStripMenuItem});
      this.appoggiToolStripMenuItem.Name = "appoggiToolStripMenuItem";
      this.appoggiToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
      this.appoggiToolStripMenuItem.Text = "appoggi ";
      // 
      // campataToolStripMenuItem
      // 
      this.campataToolStripMenuItem.Name = "campataToolStripMenuItem";
      this.campataToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
      this.campataToolStripMenuItem.Text = "1 campata";
      this.campataToolStripMenuItem.Click += new System.EventHandler(this.campataToolStripMenuItem_Click);
      // 
      // maschiaturaToolStripMenuItem
      // 
      this.maschiaturaToolStripMenuItem.Name = "maschiaturaToolStripMenuItem";
      this.maschiaturaToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
      this.maschiaturaToolStripMenuItem.Text = "maschiatura";
      this.maschiaturaToolStripMenuItem.Click += new System.EventHandler(this.maschiaturaToolStripMenuItem_Click);
      // 
      // bitmapToolStripMenuItem
      // 
      this.bitmapToolStripMenuItem.Name = "bitmapToolStripMenuItem";
      this.bitmapToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
      this.bitmapToolStripMenuItem.Text = "bitmap";
      this.bitmapToolStripMenuItem.Click += new System.EventHandler(this.bitmapToolStripMenuItem_Click);
      // 
      // frecciaToolStripMenuItem
      // 
      this.frecciaToolStripMenuItem.Name = "frecciaToolStripMenuItem";
      this.frecciaToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
      this.frecciaToolStripMenuItem.Text = "freccia";
      this.frecciaToolStripMenuItem.Click += new System.EventHandler(this.frecciaToolStripMenuItem_Click);
      // 
      // memoryToolStripMenuItem
      // 
      this.memoryToolStripMenuItem.Name = "memoryToolStripMenuItem";
      this.memoryToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
      this.memoryToolStripMenuItem.Text = "memory";
      this.memoryToolStripMenuItem.Click += new System.EventHandler(this.memoryToolStripMenuItem_Click);
      // 
      // pathfileToolStripMenuItem
      // 
      this.pathfileToolStripMenuItem.Name = "pathfileToolStripMenuItem";
      this.pathfileToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
      this.pathfileToolStripMenuItem.Text = "pathfile";
      this.pathfileToolStripMenuItem.Click += new System.EventHandler(this.pathfileToolStripMenuItem_Click);
      // 
      // meshStrutturaToolStripMenuItem
      // 
      this.meshStrutturaToolStripMenuItem.Name = "meshStrutturaToolStripMenuItem";
      this.meshStrutturaToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
      this.meshStrutturaToolStripMenuItem.Text = "Mesh struttura";
      this.meshStrutturaToolStripMenuItem.Click += new System.EventHandler(this.meshStrutturaToolStripMenuItem_Click);
      // 
      // meshStrutura2ToolStripMenuItem
      // 
      this.meshStrutura2ToolStripMenuItem.Name = "meshStrutura2ToolStripMenuItem";
      this.meshStrutura2ToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
      this.meshStrutura2ToolStripMenuItem.Text = "mesh strutura 2";
      this.meshStrutura2ToolStripMenuItem.Click += new System.EventHandler(this.meshStrutura2ToolStripMenuItem_Click);
      // 
      // helpXlamToolStripMenuItem
      // 
      this.helpXlamToolStripMenuItem.Name = "helpXlamToolStripMenuItem";
      this.helpXlamToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
      this.helpXlamToolStripMenuItem.Text = "help xlam";
      this.helpXlamToolStripMenuItem.Click += new System.EventHandler(this.helpXlamToolStripMenuItem_Click);
      // 
      // ancoragiToolStripMenuItem
      // 
      this.ancoragiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.test1ToolStripMenuItem1,
            this.chimicoToolStripMenuItem,
            this.rosettaToolStripMenuItem});
      this.ancoragiToolStripMenuItem.Name = "ancoragiToolStripMenuItem";
      this.ancoragiToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.ancoragiToolStripMenuItem.Text = "ancoraggi";
      // 
      // test1ToolStripMenuItem1
      // 
      this.test1ToolStripMenuItem1.Name = "test1ToolStripMenuItem1";
      this.test1ToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
      this.test1ToolStripMenuItem1.Text = "meccanico";
      this.test1ToolStripMenuItem1.Click += new System.EventHandler(this.test1ToolStripMenuItem1_Click);
      // 
      // chimicoToolStripMenuItem
      // 
      this.chimicoToolStripMenuItem.Name = "chimicoToolStripMenuItem";
      this.chimicoToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
      this.chimicoToolStripMenuItem.Text = "chimico";
      this.chimicoToolStripMenuItem.Click += new System.EventHandler(this.chimicoToolStripMenuItem_Click);
      // 
      // rosettaToolStripMenuItem
      // 
      this.rosettaToolStripMenuItem.Name = "rosettaToolStripMenuItem";
      this.rosettaToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
      this.rosettaToolStripMenuItem.Text = "rosetta";
      this.rosettaToolStripMenuItem.Click += new System.EventHandler(this.rosettaToolStripMenuItem_Click);
      // 
      // descryptFileToolStripMenuItem
      // 
      this.descryptFileToolStripMenuItem.Name = "descryptFileToolStripMenuItem";
      this.descryptFileToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.descryptFileToolStripMenuItem.Text = "descrypt file";
      this.descryptFileToolStripMenuItem.Click += new System.EventHandler(this.descryptFileToolStripMenuItem_Click);
      // 
      // readDxfToolStripMenuItem
      // 
      this.readDxfToolStripMenuItem.Name = "readDxfToolStripMenuItem";
      this.readDxfToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.readDxfToolStripMenuItem.Text = "read dxf";
      this.readDxfToolStripMenuItem.Click += new System.EventHandler(this.readDxfToolStripMenuItem_Click);
      // 
      // helpChmToolStripMenuItem
      // 
      this.helpChmToolStripMenuItem.Name = "helpChmToolStripMenuItem";
      this.helpChmToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.helpChmToolStripMenuItem.Text = "help chm";
      this.helpChmToolStripMenuItem.Click += new System.EventHandler(this.helpChmToolStripMenuItem_Click);
      // 
      // velroviaLibToolStripMenuItem
      // 
      this.velroviaLibToolStripMenuItem.Name = "velroviaLibToolStripMenuItem";
      this.velroviaLibToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.velroviaLibToolStripMenuItem.Text = "velrovia lib";
      this.velroviaLibToolStripMenuItem.Click += new System.EventHandler(this.velroviaLibToolStripMenuItem_Click);
      // 
      // checkUpdateToolStripMenuItem
      // 
      this.checkUpdateToolStripMenuItem.Name = "checkUpdateToolStripMenuItem";
      this.checkUpdateToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.checkUpdateToolStripMenuItem.Text = "check update";
      this.checkUpdateToolStripMenuItem.Click += new System.EventHandler(this.checkUpdateToolStripMenuItem_Click);
      // 
      // nuoveMappeINGVToolStripMenuItem
      // 
      this.nuoveMappeINGVToolStripMenuItem.Name = "nuoveMappeINGVToolStripMenuItem";
      this.nuoveMappeINGVToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.nuoveMappeINGVToolStripMenuItem.Text = "nuove mappe INGV";
      this.nuoveMappeINGVToolStripMenuItem.Click += new System.EventHandler(this.nuoveMappeINGVToolStripMenuItem_Click);
      // 
      // writeFileWatcherToolStripMenuItem
      // 
      this.writeFileWatcherToolStripMenuItem.Name = "writeFileWatcherToolStripMenuItem";
      this.writeFileWatcherToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.writeFileWatcherToolStripMenuItem.Text = "write file watcher";
      this.writeFileWatcherToolStripMenuItem.Click += new System.EventHandler(this.writeFileWatcherToolStripMenuItem_Click);
      // 
      // zoomWToolStripMenuItem
      // 
      this.zoomWToolStripMenuItem.Name = "zoomWToolStripMenuItem";
      this.zoomWToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.zoomWToolStripMenuItem.Text = "zoom W";
      this.zoomWToolStripMenuItem.Click += new System.EventHandler(this.zoomWToolStripMenuItem_Click);
      // 
      // astaAlluminioToolStripMenuItem
      // 
      this.astaAlluminioToolStripMenuItem.Name = "astaAlluminioToolStripMenuItem";
      this.astaAlluminioToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.astaAlluminioToolStripMenuItem.Text = "asta alluminio";
      this.astaAlluminioToolStripMenuItem.Click += new System.EventHandler(this.astaAlluminioToolStripMenuItem_Click);
      // 
      // splitFileToolStripMenuItem
      // 
      this.splitFileToolStripMenuItem.Name = "splitFileToolStripMenuItem";
      this.splitFileToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.splitFileToolStripMenuItem.Text = "split file";
      this.splitFileToolStripMenuItem.Click += new System.EventHandler(this.splitFileToolStripMenuItem_Click);
      // 
      // apri3DToolStripMenuItem
      // 
      this.apri3DToolStripMenuItem.Name = "apri3DToolStripMenuItem";
      this.apri3DToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.apri3DToolStripMenuItem.Text = "apri3D";
      this.apri3DToolStripMenuItem.Click += new System.EventHandler(this.apri3DToolStripMenuItem_Click);
      // 
      // testSolaiAutoToolStripMenuItem
      // 
      this.testSolaiAutoToolStripMenuItem.Name = "testSolaiAutoToolStripMenuItem";
      this.testSolaiAutoToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.testSolaiAutoToolStripMenuItem.Text = "test solai auto";
      this.testSolaiAutoToolStripMenuItem.Click += new System.EventHandler(this.testSolaiAutoToolStripMenuItem_Click);
      // 
      // cambiaTipoStrutturaToolStripMenuItem
      // 
      this.cambiaTipoStrutturaToolStripMenuItem.Name = "cambiaTipoStrutturaToolStripMenuItem";
      this.cambiaTipoStrutturaToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.cambiaTipoStrutturaToolStripMenuItem.Text = "cambia tipo struttura";
      this.cambiaTipoStrutturaToolStripMenuItem.Click += new System.EventHandler(this.cambiaTipoStrutturaToolStripMenuItem_Click);
      // 
      // esecPareteToolStripMenuItem
      // 
      this.esecPareteToolStripMenuItem.Name = "esecPareteToolStripMenuItem";
      this.esecPareteToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.esecPareteToolStripMenuItem.Text = "esec parete";
      this.esecPareteToolStripMenuItem.Click += new System.EventHandler(this.esecPareteToolStripMenuItem_Click);
      // 
      // pareteXlamToolStripMenuItem
      // 
      this.pareteXlamToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.salvaDatiToolStripMenuItem,
            this.timimgToolStripMenuItem,
            this.pulisciFileDataXlamToolStripMenuItem});
      this.pareteXlamToolStripMenuItem.Name = "pareteXlamToolStripMenuItem";
      this.pareteXlamToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.pareteXlamToolStripMenuItem.Text = "parete xlam";
      // 
      // salvaDatiToolStripMenuItem
      // 
      this.salvaDatiToolStripMenuItem.Name = "salvaDatiToolStripMenuItem";
      this.salvaDatiToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
      this.salvaDatiToolStripMenuItem.Text = "salva dati";
      this.salvaDatiToolStripMenuItem.Click += new System.EventHandler(this.salvaDatiToolStripMenuItem_Click);
      // 
      // timimgToolStripMenuItem
      // 
      this.timimgToolStripMenuItem.Name = "timimgToolStripMenuItem";
      this.timimgToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
      this.timimgToolStripMenuItem.Text = "timimg";
      // 
      // pulisciFileDataXlamToolStripMenuItem
      // 
      this.pulisciFileDataXlamToolStripMenuItem.Name = "pulisciFileDataXlamToolStripMenuItem";
      this.pulisciFileDataXlamToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
      this.pulisciFileDataXlamToolStripMenuItem.Text = "pulisci file data xlam";
      this.pulisciFileDataXlamToolStripMenuItem.Click += new System.EventHandler(this.pulisciFileDataXlamToolStripMenuItem_Click);
      // 
      // uniqueIdToolStripMenuItem
      // 
      this.uniqueIdToolStripMenuItem.Name = "uniqueIdToolStripMenuItem";
      this.uniqueIdToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.uniqueIdToolStripMenuItem.Text = "unique id";
      this.uniqueIdToolStripMenuItem.Click += new System.EventHandler(this.uniqueIdToolStripMenuItem_Click);
      // 
      // importaNodiToolStripMenuItem
      // 
      this.importaNodiToolStripMenuItem.Name = "importaNodiToolStripMenuItem";
      this.importaNodiToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.importaNodiToolStripMenuItem.Text = "importa nodi";
      this.importaNodiToolStripMenuItem.Click += new System.EventHandler(this.importaNodiToolStripMenuItem_Click);
      // 
      // fillModeClsToolStripMenuItem
      // 
      this.fillModeClsToolStripMenuItem.Name = "fillModeClsToolStripMenuItem";
      this.fillModeClsToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
      this.fillModeClsToolStripMenuItem.Text = "fill mode cls";
      this.fillModeClsToolStripMenuItem.Click += new System.EventHandler(this.fillModeClsToolStripMenuItem_Click);
      // 
      // matrixToolStripMenuItem
      // 
      this.matrixToolStripMenuItem.Name = "matrixToolStripMenuItem";
      this.matrixToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.matrixToolStripMenuItem.Text = "matrix";
      this.matrixToolStripMenuItem.Click += new System.EventHandler(this.matrixToolStripMenuItem_Click);
      // 
      // paretiPFToolStripMenuItem
      // 
      this.paretiPFToolStripMenuItem.Name = "paretiPFToolStripMenuItem";
      this.paretiPFToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.paretiPFToolStripMenuItem.Text = "pareti PF";
      // 
      // demoImportToolStripMenuItem
      // 
      this.demoImportToolStripMenuItem.Name = "demoImportToolStripMenuItem";
      this.demoImportToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.demoImportToolStripMenuItem.Text = "demo import";
      this.demoImportToolStripMenuItem.Click += new System.EventHandler(this.demoImportToolStripMenuItem_Click);
      // 
      // classPropertyToolStripMenuItem
      // 
      this.classPropertyToolStripMenuItem.Name = "classPropertyToolStripMenuItem";
      this.classPropertyToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.classPropertyToolStripMenuItem.Text = "class property";
      this.classPropertyToolStripMenuItem.Click += new System.EventHandler(this.classPropertyToolStripMenuItem_Click);
      // 
      // stampaWToolStripMenuItem
      // 
      this.stampaWToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.test1ToolStripMenuItem,
            this.salvaCrypToolStripMenuItem});
      this.stampaWToolStripMenuItem.Name = "stampaWToolStripMenuItem";
      this.stampaWToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.stampaWToolStripMenuItem.Text = "stampa w";
      // 
      // test1ToolStripMenuItem
      // 
      this.test1ToolStripMenuItem.Name = "test1ToolStripMenuItem";
      this.test1ToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
      this.test1ToolStripMenuItem.Text = "test 1";
      this.test1ToolStripMenuItem.Click += new System.EventHandler(this.test1ToolStripMenuItem_Click);
      // 
      // salvaCrypToolStripMenuItem
      // 
      this.salvaCrypToolStripMenuItem.Name = "salvaCrypToolStripMenuItem";
      this.salvaCrypToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
      this.salvaCrypToolStripMenuItem.Text = "apri cryp";
      this.salvaCrypToolStripMenuItem.Click += new System.EventHandler(this.salvaCrypToolStripMenuItem_Click);
      // 
      // testDocToolStripMenuItem
      // 
      this.testDocToolStripMenuItem.Name = "testDocToolStripMenuItem";
      this.testDocToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.testDocToolStripMenuItem.Text = "test doc";
      this.testDocToolStripMenuItem.Click += new System.EventHandler(this.testDocToolStripMenuItem_Click);
      // 
      // disegnaTraveLogToolStripMenuItem
      // 
      this.disegnaTraveLogToolStripMenuItem.Name = "disegnaTraveLogToolStripMenuItem";
      this.disegnaTraveLogToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.disegnaTraveLogToolStripMenuItem.Text = "disegna trave log";
      this.disegnaTraveLogToolStripMenuItem.Click += new System.EventHandler(this.disegnaTraveLogToolStripMenuItem_Click);
      // 
      // testSalvaVdToolStripMenuItem
      // 
      this.testSalvaVdToolStripMenuItem.Name = "testSalvaVdToolStripMenuItem";
      this.testSalvaVdToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.testSalvaVdToolStripMenuItem.Text = "test salva vd";
      this.testSalvaVdToolStripMenuItem.Click += new System.EventHandler(this.testSalvaVdToolStripMenuItem_Click);
      // 
      // testPathToolStripMenuItem
      // 
      this.testPathToolStripMenuItem.Name = "testPathToolStripMenuItem";
      this.testPathToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.testPathToolStripMenuItem.Text = "test path";
      this.testPathToolStripMenuItem.Click += new System.EventHandler(this.testPathToolStripMenuItem_Click);
      // 
      // testaSaveDwgToolStripMenuItem
      // 
      this.testaSaveDwgToolStripMenuItem.Name = "testaSaveDwgToolStripMenuItem";
      this.testaSaveDwgToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.testaSaveDwgToolStripMenuItem.Text = "testa save dwg";
      this.testaSaveDwgToolStripMenuItem.Click += new System.EventHandler(this.testaSaveDwgToolStripMenuItem_Click);
      // 
      // testSaldaturaToolStripMenuItem
      // 
      this.testSaldaturaToolStripMenuItem.Name = "testSaldaturaToolStripMenuItem";
      this.testSaldaturaToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.testSaldaturaToolStripMenuItem.Text = "test saldatura";
      this.testSaldaturaToolStripMenuItem.Click += new System.EventHandler(this.testSaldaturaToolStripMenuItem_Click);
      // 
      // moreToolStripMenuItem
      // 
      this.moreToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.commandNargsToolStripMenuItem,
            this.regsitryToolStripMenuItem,
            this.excelToolStripMenuItem,
            this.acciaioToolStripMenuItem,
            this.stampePdfUnioniToolStripMenuItem,
            this.archivioAluModificaToolStripMenuItem,
            this.bulloneToolStripMenuItem,
            this.hatchToolStripMenuItem,
            this.caricaPtiCrossSectionsToolStripMenuItem,
            this.mapsToolStripMenuItem,
            this.apriDxfToolStripMenuItem,
            this.checkStampeDemoToolStripMenuItem,
            this.pdfReaderToolStripMenuItem,
            this.intesectToolStripMenuItem,
            this.apriArchivioElementiToolStripMenuItem});
      this.moreToolStripMenuItem.Name = "moreToolStripMenuItem";
      this.moreToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.moreToolStripMenuItem.Text = "more";
      // 
      // commandNargsToolStripMenuItem
      // 
      this.commandNargsToolStripMenuItem.Name = "commandNargsToolStripMenuItem";
      this.commandNargsToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.commandNargsToolStripMenuItem.Text = "command nargs";
      this.commandNargsToolStripMenuItem.Click += new System.EventHandler(this.commandNargsToolStripMenuItem_Click);
      // 
      // regsitryToolStripMenuItem
      // 
      this.regsitryToolStripMenuItem.Name = "regsitryToolStripMenuItem";
      this.regsitryToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.regsitryToolStripMenuItem.Text = "regsitry";
      this.regsitryToolStripMenuItem.Click += new System.EventHandler(this.regsitryToolStripMenuItem_Click);
      // 
      // excelToolStripMenuItem
      // 
      this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
      this.excelToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.excelToolStripMenuItem.Text = "excel";
      this.excelToolStripMenuItem.Click += new System.EventHandler(this.excelToolStripMenuItem_Click);
      // 
      // acciaioToolStripMenuItem
      // 
      this.acciaioToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.creaDBToolStripMenuItem,
            this.archivioProfiliToolStripMenuItem});
      this.acciaioToolStripMenuItem.Name = "acciaioToolStripMenuItem";
      this.acciaioToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.acciaioToolStripMenuItem.Text = "acciaio";
      // 
      // creaDBToolStripMenuItem
      // 
      this.creaDBToolStripMenuItem.Name = "creaDBToolStripMenuItem";
      this.creaDBToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
      this.creaDBToolStripMenuItem.Text = "creaDB";
      this.creaDBToolStripMenuItem.Click += new System.EventHandler(this.creaDBToolStripMenuItem_Click);
      // 
      // archivioProfiliToolStripMenuItem
      // 
      this.archivioProfiliToolStripMenuItem.Name = "archivioProfiliToolStripMenuItem";
      this.archivioProfiliToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
      this.archivioProfiliToolStripMenuItem.Text = "archivio profili";
      this.archivioProfiliToolStripMenuItem.Click += new System.EventHandler(this.archivioProfiliToolStripMenuItem_Click);
      // 
      // stampePdfUnioniToolStripMenuItem
      // 
      this.stampePdfUnioniToolStripMenuItem.Name = "stampePdfUnioniToolStripMenuItem";
      this.stampePdfUnioniToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.stampePdfUnioniToolStripMenuItem.Text = "stampe pdf unioni";
      this.stampePdfUnioniToolStripMenuItem.Click += new System.EventHandler(this.stampePdfUnioniToolStripMenuItem_Click);
      // 
      // archivioAluModificaToolStripMenuItem
      // 
      this.archivioAluModificaToolStripMenuItem.Name = "archivioAluModificaToolStripMenuItem";
      this.archivioAluModificaToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.archivioAluModificaToolStripMenuItem.Text = "archivio alu modifica";
      this.archivioAluModificaToolStripMenuItem.Click += new System.EventHandler(this.archivioAluModificaToolStripMenuItem_Click);
      // 
      // bulloneToolStripMenuItem
      // 
      this.bulloneToolStripMenuItem.Name = "bulloneToolStripMenuItem";
      this.bulloneToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.bulloneToolStripMenuItem.Text = "bullone";
      this.bulloneToolStripMenuItem.Click += new System.EventHandler(this.bulloneToolStripMenuItem_Click);
      // 
      // hatchToolStripMenuItem
      // 
      this.hatchToolStripMenuItem.Name = "hatchToolStripMenuItem";
      this.hatchToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.hatchToolStripMenuItem.Text = "hatch";
      this.hatchToolStripMenuItem.Click += new System.EventHandler(this.hatchToolStripMenuItem_Click);
      // 
      // caricaPtiCrossSectionsToolStripMenuItem
      // 
      this.caricaPtiCrossSectionsToolStripMenuItem.Name = "caricaPtiCrossSectionsToolStripMenuItem";
      this.caricaPtiCrossSectionsToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.caricaPtiCrossSectionsToolStripMenuItem.Text = "carica pti cross sections";
      this.caricaPtiCrossSectionsToolStripMenuItem.Click += new System.EventHandler(this.caricaPtiCrossSectionsToolStripMenuItem_Click);
      // 
      // mapsToolStripMenuItem
      // 
      this.mapsToolStripMenuItem.Name = "mapsToolStripMenuItem";
      this.mapsToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.mapsToolStripMenuItem.Text = "maps";
      this.mapsToolStripMenuItem.Click += new System.EventHandler(this.mapsToolStripMenuItem_Click);
      // 
      // apriDxfToolStripMenuItem
      // 
      this.apriDxfToolStripMenuItem.Name = "apriDxfToolStripMenuItem";
      this.apriDxfToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.apriDxfToolStripMenuItem.Text = "apri dxf";
      this.apriDxfToolStripMenuItem.Click += new System.EventHandler(this.apriDxfToolStripMenuItem_Click);
      // 
      // checkStampeDemoToolStripMenuItem
      // 
      this.checkStampeDemoToolStripMenuItem.Name = "checkStampeDemoToolStripMenuItem";
      this.checkStampeDemoToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.checkStampeDemoToolStripMenuItem.Text = "check stampe demo";
      this.checkStampeDemoToolStripMenuItem.Click += new System.EventHandler(this.checkStampeDemoToolStripMenuItem_Click);
      // 
      // pdfReaderToolStripMenuItem
      // 
      this.pdfReaderToolStripMenuItem.Name = "pdfReaderToolStripMenuItem";
      this.pdfReaderToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.pdfReaderToolStripMenuItem.Text = "pdf reader";
      this.pdfReaderToolStripMenuItem.Click += new System.EventHandler(this.pdfReaderToolStripMenuItem_Click);
      // 
      // intesectToolStripMenuItem
      // 
      this.intesectToolStripMenuItem.Name = "intesectToolStripMenuItem";
      this.intesectToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.intesectToolStripMenuItem.Text = "intesect";
      this.intesectToolStripMenuItem.Click += new System.EventHandler(this.intesectToolStripMenuItem_Click);
      // 
      // apriArchivioElementiToolStripMenuItem
      // 
      this.apriArchivioElementiToolStripMenuItem.Name = "apriArchivioElementiToolStripMenuItem";
      this.apriArchivioElementiToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
      this.apriArchivioElementiToolStripMenuItem.Text = "apri archivio elementi";
      this.apriArchivioElementiToolStripMenuItem.Click += new System.EventHandler(this.apriArchivioElementiToolStripMenuItem_Click);
      // 
      // testAncoraggioToolStripMenuItem
      // 
      this.testAncoraggioToolStripMenuItem.Name = "testAncoraggioToolStripMenuItem";
      this.testAncoraggioToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.testAncoraggioToolStripMenuItem.Text = "test ancoraggio";
      this.testAncoraggioToolStripMenuItem.Click += new System.EventHandler(this.testAncoraggioToolStripMenuItem_Click);
      // 
      // disegnaTabConnToolStripMenuItem
      // 
      this.disegnaTabConnToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vd2ToolStripMenuItem,
            this.vd1ToolStripMenuItem});
      this.disegnaTabConnToolStripMenuItem.Name = "disegnaTabConnToolStripMenuItem";
      this.disegnaTabConnToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.disegnaTabConnToolStripMenuItem.Text = "disegna tab connettori";
      // 
      // vd2ToolStripMenuItem
      // 
      this.vd2ToolStripMenuItem.Name = "vd2ToolStripMenuItem";
      this.vd2ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
      this.vd2ToolStripMenuItem.Text = "vd2";
      this.vd2ToolStripMenuItem.Click += new System.EventHandler(this.vd2ToolStripMenuItem_Click);
      // 
      // vd1ToolStripMenuItem
      // 
      this.vd1ToolStripMenuItem.Name = "vd1ToolStripMenuItem";
      this.vd1ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
      this.vd1ToolStripMenuItem.Text = "vd1";
      this.vd1ToolStripMenuItem.Click += new System.EventHandler(this.vd1ToolStripMenuItem_Click);
      // 
      // disegnaTabSaldatureToolStripMenuItem
      // 
      this.disegnaTabSaldatureToolStripMenuItem.Name = "disegnaTabSaldatureToolStripMenuItem";
      this.disegnaTabSaldatureToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.disegnaTabSaldatureToolStripMenuItem.Text = "disegna tab saldature";
      this.disegnaTabSaldatureToolStripMenuItem.Click += new System.EventHandler(this.disegnaTabSaldatureToolStripMenuItem_Click);
      // 
      // strutturaPFToolStripMenuItem
      // 
      this.strutturaPFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inizializzaToolStripMenuItem});
      this.strutturaPFToolStripMenuItem.Name = "strutturaPFToolStripMenuItem";
      this.strutturaPFToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.strutturaPFToolStripMenuItem.Text = "struttura PF";
      // 
      // inizializzaToolStripMenuItem
      // 
      this.inizializzaToolStripMenuItem.Name = "inizializzaToolStripMenuItem";
      this.inizializzaToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
      this.inizializzaToolStripMenuItem.Text = "inizializza";
      this.inizializzaToolStripMenuItem.Click += new System.EventHandler(this.inizializzaToolStripMenuItem_Click);
      // 
      // layersToolStripMenuItem1
      // 
      this.layersToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vD1ToolStripMenuItem1});
      this.layersToolStripMenuItem1.Name = "layersToolStripMenuItem1";
      this.layersToolStripMenuItem1.Size = new System.Drawing.Size(193, 22);
      this.layersToolStripMenuItem1.Text = "layers";
      // 
      // vD1ToolStripMenuItem1
      // 
      this.vD1ToolStripMenuItem1.Name = "vD1ToolStripMenuItem1";
      this.vD1ToolStripMenuItem1.Size = new System.Drawing.Size(95, 22);
      this.vD1ToolStripMenuItem1.Text = "VD1";
      this.vD1ToolStripMenuItem1.Click += new System.EventHandler(this.vD1ToolStripMenuItem1_Click);
      // 
      // funcToolStripMenuItem
      // 
      this.funcToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getClosestFiloToolStripMenuItem,
            this.convertToDbToolStripMenuItem,
            this.helpOnLineLoadDefaultToolStripMenuItem,
            this.piastrapannellolegnoToolStripMenuItem});
      this.funcToolStripMenuItem.Name = "funcToolStripMenuItem";
      this.funcToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.funcToolStripMenuItem.Text = "func";
      // 
      // getClosestFiloToolStripMenuItem
      // 
      this.getClosestFiloToolStripMenuItem.Name = "getClosestFiloToolStripMenuItem";
      this.getClosestFiloToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
      this.getClosestFiloToolStripMenuItem.Text = "get closest filo";
      this.getClosestFiloToolStripMenuItem.Click += new System.EventHandler(this.getClosestFiloToolStripMenuItem_Click);
      // 
      // convertToDbToolStripMenuItem
      // 
      this.convertToDbToolStripMenuItem.Name = "convertToDbToolStripMenuItem";
      this.convertToDbToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
      this.convertToDbToolStripMenuItem.Text = "convert to db";
      this.convertToDbToolStripMenuItem.Click += new System.EventHandler(this.convertToDbToolStripMenuItem_Click);
      // 
      // helpOnLineLoadDefaultToolStripMenuItem
      // 
      this.helpOnLineLoadDefaultToolStripMenuItem.Name = "helpOnLineLoadDefaultToolStripMenuItem";
      this.helpOnLineLoadDefaultToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
      this.helpOnLineLoadDefaultToolStripMenuItem.Text = "help on line load default";
      this.helpOnLineLoadDefaultToolStripMenuItem.Click += new System.EventHandler(this.helpOnLineLoadDefaultToolStripMenuItem_Click);
      // 
      // piastrapannellolegnoToolStripMenuItem
      // 
      this.piastrapannellolegnoToolStripMenuItem.Name = "piastrapannellolegnoToolStripMenuItem";
      this.piastrapannellolegnoToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
      this.piastrapannellolegnoToolStripMenuItem.Text = "piastra-pannello-legno";
      this.piastrapannellolegnoToolStripMenuItem.Click += new System.EventHandler(this.piastrapannellolegnoToolStripMenuItem_Click);
      // 
      // archivioWebComponentiToolStripMenuItem
      // 
      this.archivioWebComponentiToolStripMenuItem.Name = "archivioWebComponentiToolStripMenuItem";
      this.archivioWebComponentiToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.archivioWebComponentiToolStripMenuItem.Text = "datagrid";
      this.archivioWebComponentiToolStripMenuItem.Click += new System.EventHandler(this.archivioWebComponentiToolStripMenuItem_Click);
      // 
      // apriINGVToolStripMenuItem
      // 
      this.apriINGVToolStripMenuItem.Name = "apriINGVToolStripMenuItem";
      this.apriINGVToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.apriINGVToolStripMenuItem.Text = "apri INGV";
      this.apriINGVToolStripMenuItem.Click += new System.EventHandler(this.apriINGVToolStripMenuItem_Click);
      // 
      // testDownloadToolStripMenuItem
      // 
      this.testDownloadToolStripMenuItem.Name = "testDownloadToolStripMenuItem";
      this.testDownloadToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.testDownloadToolStripMenuItem.Text = "test download";
      this.testDownloadToolStripMenuItem.Click += new System.EventHandler(this.testDownloadToolStripMenuItem_Click);
      // 
      // blocchiVD1ToolStripMenuItem
      // 
      this.blocchiVD1ToolStripMenuItem.Name = "blocchiVD1ToolStripMenuItem";
      this.blocchiVD1ToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.blocchiVD1ToolStripMenuItem.Text = "blocchi VD1";
      this.blocchiVD1ToolStripMenuItem.Click += new System.EventHandler(this.blocchiVD1ToolStripMenuItem_Click);
      // 
      // blocchiVD2ToolStripMenuItem1
      // 
      this.blocchiVD2ToolStripMenuItem1.Name = "blocchiVD2ToolStripMenuItem1";
      this.blocchiVD2ToolStripMenuItem1.Size = new System.Drawing.Size(193, 22);
      this.blocchiVD2ToolStripMenuItem1.Text = "blocchi VD2";
      this.blocchiVD2ToolStripMenuItem1.Click += new System.EventHandler(this.blocchiVD2ToolStripMenuItem1_Click);
      // 
      // pareteToolStripMenuItem
      // 
      this.pareteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.posMontantiToolStripMenuItem});
      this.pareteToolStripMenuItem.Name = "pareteToolStripMenuItem";
      this.pareteToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.pareteToolStripMenuItem.Text = "parete";
      // 
      // posMontantiToolStripMenuItem
      // 
      this.posMontantiToolStripMenuItem.Name = "posMontantiToolStripMenuItem";
      this.posMontantiToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
      this.posMontantiToolStripMenuItem.Text = "pos montanti";
      this.posMontantiToolStripMenuItem.Click += new System.EventHandler(this.posMontantiToolStripMenuItem_Click);
      // 
      // testPanelSceltaToolStripMenuItem
      // 
      this.testPanelSceltaToolStripMenuItem.Name = "testPanelSceltaToolStripMenuItem";
      this.testPanelSceltaToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.testPanelSceltaToolStripMenuItem.Text = "test panel scelta";
      this.testPanelSceltaToolStripMenuItem.Click += new System.EventHandler(this.testPanelSceltaToolStripMenuItem_Click);
      // 
      // asciTestToolStripMenuItem
      // 
      this.asciTestToolStripMenuItem.Name = "asciTestToolStripMenuItem";
      this.asciTestToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.asciTestToolStripMenuItem.Text = "asci test";
      this.asciTestToolStripMenuItem.Click += new System.EventHandler(this.asciTestToolStripMenuItem_Click);
      // 
      // caricaCsvAluToolStripMenuItem
      // 
      this.caricaCsvAluToolStripMenuItem.Name = "caricaCsvAluToolStripMenuItem";
      this.caricaCsvAluToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.caricaCsvAluToolStripMenuItem.Text = "carica csv Alu";
      this.caricaCsvAluToolStripMenuItem.Click += new System.EventHandler(this.caricaCsvAluToolStripMenuItem_Click);
      // 
      // archivioWTCompletaToolStripMenuItem
      // 
      this.archivioWTCompletaToolStripMenuItem.Name = "archivioWTCompletaToolStripMenuItem";
      this.archivioWTCompletaToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.archivioWTCompletaToolStripMenuItem.Text = "archivio WT completa";
      this.archivioWTCompletaToolStripMenuItem.Click += new System.EventHandler(this.archivioWTCompletaToolStripMenuItem_Click);
      // 
      // testEsec2DDettToolStripMenuItem
      // 
      this.testEsec2DDettToolStripMenuItem.Name = "testEsec2DDettToolStripMenuItem";
      this.testEsec2DDettToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.testEsec2DDettToolStripMenuItem.Text = "test esec 2D dett";
      this.testEsec2DDettToolStripMenuItem.Click += new System.EventHandler(this.testEsec2DDettToolStripMenuItem_Click);
      // 
      // asseNeutroPiazzaToolStripMenuItem
      // 
      this.asseNeutroPiazzaToolStripMenuItem.Name = "asseNeutroPiazzaToolStripMenuItem";
      this.asseNeutroPiazzaToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.asseNeutroPiazzaToolStripMenuItem.Text = "asse neutro piazza";
      this.asseNeutroPiazzaToolStripMenuItem.Click += new System.EventHandler(this.asseNeutroPiazzaToolStripMenuItem_Click);
      // 
      // DatiGeneralitoolstripmenu
      // 
      this.DatiGeneralitoolstripmenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.normaToolStripMenuItem});
      this.DatiGeneralitoolstripmenu.Name = "DatiGeneralitoolstripmenu";
      this.DatiGeneralitoolstripmenu.Size = new System.Drawing.Size(86, 20);
      this.DatiGeneralitoolstripmenu.Text = "Dati Generali";
      this.DatiGeneralitoolstripmenu.Visible = false;
      // 
      // normaToolStripMenuItem
      // 
      this.normaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cboNorma});
      this.normaToolStripMenuItem.Name = "normaToolStripMenuItem";
      this.normaToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
      this.normaToolStripMenuItem.Text = "norma";
      this.normaToolStripMenuItem.Visible = false;
      // 
      // cboNorma
      // 
      this.cboNorma.Items.AddRange(new object[] {
            "EC5",
            "NTC 2008"});
      this.cboNorma.Name = "cboNorma";
      this.cboNorma.Size = new System.Drawing.Size(121, 23);
      this.cboNorma.Text = "EC5";
      this.cboNorma.SelectedIndexChanged += new System.EventHandler(this.cboNorma_SelectedIndexChanged);
      this.cboNorma.Click += new System.EventHandler(this.cboNorma_Click_1);
      // 
      // gestioneBlocchiToolStripMenuItem
      // 
      this.gestioneBlocchiToolStripMenuItem.Name = "gestioneBlocchiToolStripMenuItem";
      this.gestioneBlocchiToolStripMenuItem.Size = new System.Drawing.Size(107, 20);
      this.gestioneBlocchiToolStripMenuItem.Text = "Gestione Blocchi";
      this.gestioneBlocchiToolStripMenuItem.Visible = false;
      this.gestioneBlocchiToolStripMenuItem.Click += new System.EventHandler(this.gestioneBlocchiToolStripMenuItem_Click);
      // 
      // impostazioniToolStripMenuItem
      // 
      this.impostazioniToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.layersToolStripMenuItem,
            this.settingsVerificaToolStripMenuItem,
            this.mnuParamStampa,
            this.finestreToolStripMenuItem});
      this.impostazioniToolStripMenuItem.Name = "impostazioniToolStripMenuItem";
      this.impostazioniToolStripMenuItem.Size = new System.Drawing.Size(87, 20);
      this.impostazioniToolStripMenuItem.Text = "Impostazioni";
      this.impostazioniToolStripMenuItem.Click += new System.EventHandler(this.impostazioniToolStripMenuItem_Click);
      // 
      // layersToolStripMenuItem
      // 
      this.layersToolStripMenuItem.Name = "layersToolStripMenuItem";
      this.layersToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.layersToolStripMenuItem.Text = "layers";
      this.layersToolStripMenuItem.Click += new System.EventHandler(this.layersToolStripMenuItem_Click);
      // 
      // settingsVerificaToolStripMenuItem
      // 
      this.settingsVerificaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.formDatiToolStripMenuItem});
      this.settingsVerificaToolStripMenuItem.Name = "settingsVerificaToolStripMenuItem";
      this.settingsVerificaToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.settingsVerificaToolStripMenuItem.Text = "grafica";
      this.settingsVerificaToolStripMenuItem.Click += new System.EventHandler(this.settingsVerificaToolStripMenuItem_Click);
      // 
      // formDatiToolStripMenuItem
      // 
      this.formDatiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cboVisualThemePG1});
      this.formDatiToolStripMenuItem.Name = "formDatiToolStripMenuItem";
    }
  }
}
