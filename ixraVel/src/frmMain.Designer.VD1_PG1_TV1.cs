namespace ixraVel
{
    public partial class frmMain
    {
        void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.toolStripButton14.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton14.Tag = "travi_legno_on_off";
            this.toolStripButton14.Text = "visualizza travi ON/OFF";
            this.toolStripButton35.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton35.Image = global::ixraVel.Properties.Resources.astaCA_48;
            this.toolStripButton35.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton35.Name = "toolStripButton35";
            this.toolStripButton35.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton35.Tag = "aste_ca_on_off";
            this.toolStripButton35.Text = "visualizza elementi c.a. ON/OFF";
            // 
            // tsb_carichiTrave_OnOff
            // 
            this.tsb_carichiTrave_OnOff.Checked = true;
            this.tsb_carichiTrave_OnOff.CheckOnClick = true;
            this.tsb_carichiTrave_OnOff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsb_carichiTrave_OnOff.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_carichiTrave_OnOff.Image = global::ixraVel.Properties.Resources.SistRifForze_48;
            this.tsb_carichiTrave_OnOff.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_carichiTrave_OnOff.Name = "tsb_carichiTrave_OnOff";
            this.tsb_carichiTrave_OnOff.Size = new System.Drawing.Size(36, 36);
            this.tsb_carichiTrave_OnOff.Tag = "SistRif_carichi_on_off";
            this.tsb_carichiTrave_OnOff.Text = "Visualizza carichi ON-OFF";
            this.tsb_carichiTrave_OnOff.ToolTipText = "Visualizza carichi ON-OFF (in gestione carichi asta)";
            // 
            // tsbNoZoom_3D
            // 
            this.tsbNoZoom_3D.CheckOnClick = true;
            this.tsbNoZoom_3D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNoZoom_3D.Image = global::ixraVel.Properties.Resources.NoZoom48;
            this.tsbNoZoom_3D.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNoZoom_3D.Name = "tsbNoZoom_3D";
            this.tsbNoZoom_3D.Size = new System.Drawing.Size(36, 36);
            this.tsbNoZoom_3D.Text = "zomme estensione automatico ON/OFF";
            // 
            // tsb_bull_onoff3D
            // 
            this.tsb_bull_onoff3D.BackgroundImage = global::ixraVel.Properties.Resources.bulloni_on;
            this.tsb_bull_onoff3D.CheckOnClick = true;
            this.tsb_bull_onoff3D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_bull_onoff3D.Image = global::ixraVel.Properties.Resources.bulloni_on;
            this.tsb_bull_onoff3D.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_bull_onoff3D.Name = "tsb_bull_onoff3D";
            this.tsb_bull_onoff3D.Size = new System.Drawing.Size(36, 36);
            this.tsb_bull_onoff3D.Tag = "bulloniOnOff";
            this.tsb_bull_onoff3D.Text = "visualizza connettori ON/OFF";
            this.tsb_bull_onoff3D.CheckedChanged += new System.EventHandler(this.tsb_bull_onoff3D_CheckedChanged);
            // 
            // splitContainer_VD1
            // 
            this.splitContainer_VD1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_VD1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_VD1.Name = "splitContainer_VD1";
            this.splitContainer_VD1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer_VD1.Panel2
            // 
            this.splitContainer_VD1.Panel2.Controls.Add(this.LabelVD1);
            this.splitContainer_VD1.Panel2.Controls.Add(this.tstop_VD1_unioni);
            this.splitContainer_VD1.Panel2.Controls.Add(this.toolStrip_VD1_unioni);
            this.splitContainer_VD1.Panel2.Controls.Add(this.VD1);
            this.splitContainer_VD1.Panel2.Controls.Add(this.statusStripVD1);
            this.splitContainer_VD1.Panel2.Controls.Add(this.tstop_VD1_strutturaPF);
            this.splitContainer_VD1.Size = new System.Drawing.Size(577, 396);
            this.splitContainer_VD1.SplitterDistance = 69;
            this.splitContainer_VD1.SplitterWidth = 1;
            this.splitContainer_VD1.TabIndex = 3;
            // 
            // LabelVD1
            // 
            this.LabelVD1.AutoSize = true;
            this.LabelVD1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.LabelVD1.Location = new System.Drawing.Point(57, 98);
            this.LabelVD1.Name = "LabelVD1";
            this.LabelVD1.Size = new System.Drawing.Size(35, 13);
            this.LabelVD1.TabIndex = 2;
            this.LabelVD1.Text = "label1";
            this.LabelVD1.Visible = false;
            // 
            // tstop_VD1_unioni
            // 
            this.tstop_VD1_unioni.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tstop_VD1_unioni.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton29,
            this.toolStripButton30,
            this.toolStripSeparator22,
            this.toolStripButton32,
            this.chkTabConn,
            this.chkTabTravi,
            this.chkTabPiastre,
            this.tsbSolai_onoff,
            this.chkRiquadroNodi,
            this.tsbStampaRelNodo,
            this.toolStripSeparator44,
            this.tsbSaveAuto,
            this.tsbVerAuto,
            this.toolStripButton6,
            this.toolStripButton7,
            this.tsb_VD1_refresh,
            this.tsbNoZoom2D_U,
            this.tsb_bull_onoff});
            this.tstop_VD1_unioni.Location = new System.Drawing.Point(0, 31);
            this.tstop_VD1_unioni.Name = "tstop_VD1_unioni";
            this.tstop_VD1_unioni.Size = new System.Drawing.Size(577, 39);
            this.tstop_VD1_unioni.TabIndex = 6;
            this.tstop_VD1_unioni.Text = "toolStrip1";
            this.tstop_VD1_unioni.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tstop_VD1_unioni_ItemClicked);
            // 
            // toolStripButton29
            // 
            this.toolStripButton29.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton29.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton29.Image")));
            this.toolStripButton29.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton29.Name = "toolStripButton29";
            this.toolStripButton29.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton29.Tag = "dwgdxf";
            this.toolStripButton29.Text = "dwg/dxf";
            this.toolStripButton29.ToolTipText = "salva il disegno in formato dwg, dxf";
            this.toolStripButton29.Click += new System.EventHandler(this.toolStripButton29_Click_2);
            // 
            // toolStripButton30
            // 
            this.toolStripButton30.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton30.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton30.Image")));
            this.toolStripButton30.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton30.Name = "toolStripButton30";
            this.toolStripButton30.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton30.Tag = "bmp";
            this.toolStripButton30.Text = "bmp";
            this.toolStripButton30.ToolTipText = "salva immagine in formato bmp, jpg";
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton32
            // 
            this.toolStripButton32.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton32.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton32.Image")));
            this.toolStripButton32.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton32.Name = "toolStripButton32";
            this.toolStripButton32.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton32.Tag = "quota_lineare";
            this.toolStripButton32.Text = "misura";
            this.toolStripButton32.ToolTipText = "misura la distanza tra due punti";
            this.toolStripButton32.Click += new System.EventHandler(this.toolStripButton32_Click);
            // 
            // chkTabConn
            // 
            this.chkTabConn.Checked = true;
            this.chkTabConn.CheckOnClick = true;
            this.chkTabConn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTabConn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.chkTabConn.Image = ((System.Drawing.Image)(resources.GetObject("chkTabConn.Image")));
            this.chkTabConn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chkTabConn.Name = "chkTabConn";
            this.chkTabConn.Size = new System.Drawing.Size(36, 36);
            this.chkTabConn.Text = "disegna tabella connettori";
            this.chkTabConn.CheckedChanged += new System.EventHandler(this.chkTabConn_CheckedChanged);
            this.chkTabConn.Click += new System.EventHandler(this.chkTabConn_Click);
            // 
            // chkTabTravi
            // 
            this.chkTabTravi.Checked = true;
            this.chkTabTravi.CheckOnClick = true;
            this.chkTabTravi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTabTravi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.chkTabTravi.Image = ((System.Drawing.Image)(resources.GetObject("chkTabTravi.Image")));
            this.chkTabTravi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chkTabTravi.Name = "chkTabTravi";
            this.chkTabTravi.Size = new System.Drawing.Size(36, 36);
            this.chkTabTravi.Text = "tabella dettagli travi ON/OFF";
            this.chkTabTravi.CheckedChanged += new System.EventHandler(this.chkTabTravi_CheckedChanged);
            this.chkTabTravi.Click += new System.EventHandler(this.chkTabTravi_Click);
            // 
            // chkTabPiastre
            // 
            this.chkTabPiastre.Checked = true;
            this.chkTabPiastre.CheckOnClick = true;
            this.chkTabPiastre.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTabPiastre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.chkTabPiastre.Image = ((System.Drawing.Image)(resources.GetObject("chkTabPiastre.Image")));
            this.chkTabPiastre.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chkTabPiastre.Name = "chkTabPiastre";
            this.chkTabPiastre.Size = new System.Drawing.Size(36, 36);
            this.chkTabPiastre.Text = "tabella dettagli piastre ON/OFF";
            this.chkTabPiastre.CheckedChanged += new System.EventHandler(this.chkTabPiastre_CheckedChanged);
            this.chkTabPiastre.Click += new System.EventHandler(this.chkTabPiastre_Click);
            // 
            // tsbSolai_onoff
            // 
            this.tsbSolai_onoff.Checked = true;
            this.tsbSolai_onoff.CheckOnClick = true;
            this.tsbSolai_onoff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbSolai_onoff.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSolai_onoff.Image = global::ixraVel.Properties.Resources.solaio_02;
            this.tsbSolai_onoff.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSolai_onoff.Name = "tsbSolai_onoff";
            this.tsbSolai_onoff.Size = new System.Drawing.Size(36, 36);
            this.tsbSolai_onoff.Tag = "solai_onoff";
            this.tsbSolai_onoff.Text = "visualizza solai ON/OFF";
            // 
            // chkRiquadroNodi
            // 
            this.chkRiquadroNodi.Checked = true;
            this.chkRiquadroNodi.CheckOnClick = true;
            this.chkRiquadroNodi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRiquadroNodi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.chkRiquadroNodi.Image = global::ixraVel.Properties.Resources.chkRiquadro;
            this.chkRiquadroNodi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chkRiquadroNodi.Name = "chkRiquadroNodi";
            this.chkRiquadroNodi.Size = new System.Drawing.Size(36, 36);
            this.chkRiquadroNodi.Text = "riquadro on/off";
            this.chkRiquadroNodi.CheckedChanged += new System.EventHandler(this.chkRiquadroNodi_CheckedChanged);
            this.chkRiquadroNodi.Click += new System.EventHandler(this.chkRiquadroNodi_Click);
            // 
            // tsbStampaRelNodo
            // 
            this.tsbStampaRelNodo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbStampaRelNodo.Image = global::ixraVel.Properties.Resources.printButton;
            this.tsbStampaRelNodo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbStampaRelNodo.Name = "tsbStampaRelNodo";
            this.tsbStampaRelNodo.Size = new System.Drawing.Size(36, 36);
            this.tsbStampaRelNodo.Tag = "stampa_rel_nodo";
            this.tsbStampaRelNodo.Text = "stampa relazione di calcolo del nodo";
            this.tsbStampaRelNodo.Visible = false;
            // 
            // toolStripSeparator44
            // 
            this.toolStripSeparator44.Name = "toolStripSeparator44";
            this.toolStripSeparator44.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbSaveAuto
            // 
            this.tsbSaveAuto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSaveAuto.Image = ((System.Drawing.Image)(resources.GetObject("tsbSaveAuto.Image")));
            this.tsbSaveAuto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSaveAuto.Name = "tsbSaveAuto";
            this.tsbSaveAuto.Size = new System.Drawing.Size(88, 36);
            this.tsbSaveAuto.Tag = "save_auto_off";
            this.tsbSaveAuto.Text = "Save Auto OFF";
            this.tsbSaveAuto.ToolTipText = "Salvataggio automatico ON/OFF";
            // 
            // tsbVerAuto
            // 
            this.tsbVerAuto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbVerAuto.Image = ((System.Drawing.Image)(resources.GetObject("tsbVerAuto.Image")));
            this.tsbVerAuto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVerAuto.Name = "tsbVerAuto";
            this.tsbVerAuto.Size = new System.Drawing.Size(77, 36);
            this.tsbVerAuto.Tag = "ver_auto_off";
            this.tsbVerAuto.Text = "VerAuto OFF";
            this.tsbVerAuto.ToolTipText = "verifica automatica ON/OFF (ad ogni modifica)";
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = global::ixraVel.Properties.Resources.ZoomE_01_48;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton6.Tag = "ZoomE";
            this.toolStripButton6.Text = "vedi tutto";
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton7.Image = global::ixraVel.Properties.Resources.Zoom_01_48;
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton7.Tag = "ZoomW";
            this.toolStripButton7.Text = "zoom finestra";
            this.toolStripButton7.ToolTipText = "zoom finestra";
            // 
            // tsb_VD1_refresh
            // 
            this.tsb_VD1_refresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_VD1_refresh.Image = global::ixraVel.Properties.Resources.refresh48;
            this.tsb_VD1_refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_VD1_refresh.Name = "tsb_VD1_refresh";
            this.tsb_VD1_refresh.Size = new System.Drawing.Size(36, 36);
            this.tsb_VD1_refresh.Tag = "Refresh";
            this.tsb_VD1_refresh.Text = "Refresh disegno";
            this.tsb_VD1_refresh.Visible = false;
            // 
            // tsbNoZoom2D_U
            // 
            this.tsbNoZoom2D_U.CheckOnClick = true;
            this.tsbNoZoom2D_U.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNoZoom2D_U.Image = global::ixraVel.Properties.Resources.ZoomE_autoON;
            this.tsbNoZoom2D_U.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNoZoom2D_U.Name = "tsbNoZoom2D_U";
            this.tsbNoZoom2D_U.Size = new System.Drawing.Size(36, 36);
            this.tsbNoZoom2D_U.Tag = "NoZoom2D";
            this.tsbNoZoom2D_U.Text = "attiva/disattiva zoom estensione automatico";
            this.tsbNoZoom2D_U.CheckedChanged += new System.EventHandler(this.tsbNoZoom2D_U_CheckedChanged);
            // 
            // tsb_bull_onoff
            // 
            this.tsb_bull_onoff.BackgroundImage = global::ixraVel.Properties.Resources.bulloni_on;
            this.tsb_bull_onoff.CheckOnClick = true;
            this.tsb_bull_onoff.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_bull_onoff.Image = global::ixraVel.Properties.Resources.bulloni_on;
            this.tsb_bull_onoff.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_bull_onoff.Name = "tsb_bull_onoff";
            this.tsb_bull_onoff.Size = new System.Drawing.Size(36, 36);
            this.tsb_bull_onoff.Tag = "bulloniOnOff";
            this.tsb_bull_onoff.Text = "visualizza connettori ON/OFF";
            this.tsb_bull_onoff.CheckedChanged += new System.EventHandler(this.tsb_bull_onoff_CheckedChanged);
            // 
            // toolStrip_VD1_unioni
            // 
            this.toolStrip_VD1_unioni.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip_VD1_unioni.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.butVD1_DWG,
            this.butVD1_bmp,
            this.butVD1_TabConnettori,
            this.butVD1_Conn3D,
            this.tsbVD2_zoomE,
            this.toolStripSeparator11,
            this.tsb_BN_C,
            this.tsVD1_cbo_piano});
            this.toolStrip_VD1_unioni.Location = new System.Drawing.Point(0, 31);
            this.toolStrip_VD1_unioni.Name = "toolStrip_VD1_unioni";
            this.toolStrip_VD1_unioni.Size = new System.Drawing.Size(662, 25);
            this.toolStrip_VD1_unioni.TabIndex = 1;
            this.toolStrip_VD1_unioni.Text = "toolStrip_nodo2D";
            this.toolStrip_VD1_unioni.Visible = false;
            this.toolStrip_VD1_unioni.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip_VD1_unioni_ItemClicked);
            // 
            // butVD1_DWG
            // 
            this.butVD1_DWG.BackColor = System.Drawing.SystemColors.ControlLight;
            this.butVD1_DWG.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.butVD1_DWG.Image = ((System.Drawing.Image)(resources.GetObject("butVD1_DWG.Image")));
            this.butVD1_DWG.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butVD1_DWG.Name = "butVD1_DWG";
            this.butVD1_DWG.Size = new System.Drawing.Size(38, 22);
            this.butVD1_DWG.Text = "DWG";
            this.butVD1_DWG.ToolTipText = "Salva in formato dwg il disegno";
            this.butVD1_DWG.Click += new System.EventHandler(this.butVD1_DWG_Click);
            // 
            // butVD1_bmp
            // 
            this.butVD1_bmp.BackColor = System.Drawing.SystemColors.ControlLight;
            this.butVD1_bmp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.butVD1_bmp.Image = ((System.Drawing.Image)(resources.GetObject("butVD1_bmp.Image")));
            this.butVD1_bmp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butVD1_bmp.Name = "butVD1_bmp";
            this.butVD1_bmp.Size = new System.Drawing.Size(36, 22);
            this.butVD1_bmp.Text = "BMP";
            this.butVD1_bmp.ToolTipText = "salva come bitmap";
            this.butVD1_bmp.Click += new System.EventHandler(this.toolStripButton3_Click_1);
            // 
            // butVD1_TabConnettori
            // 
            this.butVD1_TabConnettori.BackColor = System.Drawing.SystemColors.ControlLight;
            this.butVD1_TabConnettori.CheckOnClick = true;
            this.butVD1_TabConnettori.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.butVD1_TabConnettori.Image = ((System.Drawing.Image)(resources.GetObject("butVD1_TabConnettori.Image")));
            this.butVD1_TabConnettori.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butVD1_TabConnettori.Name = "butVD1_TabConnettori";
            this.butVD1_TabConnettori.Size = new System.Drawing.Size(58, 22);
            this.butVD1_TabConnettori.Text = "TabConn";
            this.butVD1_TabConnettori.ToolTipText = "disegna tabella connettori";
            // 
            // butVD1_Conn3D
            // 
            this.butVD1_Conn3D.BackColor = System.Drawing.SystemColors.ControlLight;
            this.butVD1_Conn3D.CheckOnClick = true;
            this.butVD1_Conn3D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.butVD1_Conn3D.Enabled = false;
            this.butVD1_Conn3D.Image = ((System.Drawing.Image)(resources.GetObject("butVD1_Conn3D.Image")));
            this.butVD1_Conn3D.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butVD1_Conn3D.Name = "butVD1_Conn3D";
            this.butVD1_Conn3D.Size = new System.Drawing.Size(62, 22);
            this.butVD1_Conn3D.Text = "DettConn";
            this.butVD1_Conn3D.ToolTipText = "disegna dettaglio esecutivo connettore";
            // 
            // tsbVD2_zoomE
            // 
            this.tsbVD2_zoomE.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_zoomE.Image = ((System.Drawing.Image)(resources.GetObject("tsbVD2_zoomE.Image")));
            this.tsbVD2_zoomE.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVD2_zoomE.Name = "tsbVD2_zoomE";
            this.tsbVD2_zoomE.Size = new System.Drawing.Size(23, 22);
            this.tsbVD2_zoomE.Tag = "zoom|E";
            this.tsbVD2_zoomE.Text = "zoom E";
            this.tsbVD2_zoomE.ToolTipText = "zoom Extensions";
            this.tsbVD2_zoomE.Visible = false;
            this.tsbVD2_zoomE.Click += new System.EventHandler(this.tsbVD2_zoomE_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_BN_C
            // 
            this.tsb_BN_C.CheckOnClick = true;
            this.tsb_BN_C.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsb_BN_C.Image = ((System.Drawing.Image)(resources.GetObject("tsb_BN_C.Image")));
            this.tsb_BN_C.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_BN_C.Name = "tsb_BN_C";
            this.tsb_BN_C.Size = new System.Drawing.Size(33, 22);
            this.tsb_BN_C.Tag = "bw";
            this.tsb_BN_C.Text = "N/C";
            this.tsb_BN_C.ToolTipText = "Imposta il colore dei layer su BN o Colore";
            // 
            // tsVD1_cbo_piano
            // 
            this.tsVD1_cbo_piano.Name = "tsVD1_cbo_piano";
            this.tsVD1_cbo_piano.Size = new System.Drawing.Size(121, 23);
            this.tsVD1_cbo_piano.Visible = false;
            // 
            // VD1
            // 
            this.VD1.ContextMenuStrip = this.contextMenuVD;
            this.VD1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VD1.Enabled = true;
            this.VD1.Location = new System.Drawing.Point(0, 31);
            this.VD1.Name = "VD1";
            this.VD1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("VD1.OcxState")));
            this.VD1.Size = new System.Drawing.Size(577, 273);
            this.VD1.TabIndex = 5;
            this.VD1.MouseWheelEvent += new AxVDProLib5._DVdrawEvents_MouseWheelEventHandler(this.VD1_MouseWheelEvent);
            this.VD1.MouseUpEvent += new AxVDProLib5._DVdrawEvents_MouseUpEventHandler(this.VD1_MouseUpEvent);
            this.VD1.LeftMouseButtonDown += new AxVDProLib5._DVdrawEvents_LeftMouseButtonDownEventHandler(this.VD1_Click);
            // 
            // contextMenuVD
            // 
            this.contextMenuVD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuVD1,
            this.menuVD2});
            this.contextMenuVD.Name = "contextMenuVD";
            this.contextMenuVD.Size = new System.Drawing.Size(181, 48);
            this.contextMenuVD.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuVD_ItemClicked);
            this.contextMenuVD.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuVD_Opening);
            // 
            // menuVD1
            // 
            this.menuVD1.Name = "menuVD1";
            this.menuVD1.Size = new System.Drawing.Size(180, 22);
            this.menuVD1.Text = "toolStripMenuItem7";
            // 
            // menuVD2
            // 
            this.menuVD2.Name = "menuVD2";
            this.menuVD2.Size = new System.Drawing.Size(180, 22);
            this.menuVD2.Text = "toolStripMenuItem7";
            // 
            // statusStripVD1
            // 
            this.statusStripVD1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusbar_VD1_label});
            this.statusStripVD1.Location = new System.Drawing.Point(0, 304);
            this.statusStripVD1.Name = "statusStripVD1";
            this.statusStripVD1.Size = new System.Drawing.Size(577, 22);
            this.statusStripVD1.TabIndex = 4;
            this.statusStripVD1.Text = "statusStrip2";
            // 
            // statusbar_VD1_label
            // 
            this.statusbar_VD1_label.Name = "statusbar_VD1_label";
            this.statusbar_VD1_label.Size = new System.Drawing.Size(47, 17);
            this.statusbar_VD1_label.Text = "status...";
            // 
            // tstop_VD1_strutturaPF
            // 
            this.tstop_VD1_strutturaPF.AllowItemReorder = true;
            this.tstop_VD1_strutturaPF.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.tstop_VD1_strutturaPF.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPF_add,
            this.tsbPF_delete,
            this.tsbbomb,
            this.toolStripSeparator21,
            this.tsbPF_dxf,
            this.tsbPF_quotalineare,
            this.toolStripSeparator30,
            this.tsbPF_invertiPF,
            this.tsbPF_disegna_paretePF_sup,
            this.tsbPF_megaparete,
            this.tsbPF_ShowTabComponenti,
            this.toolStripSeparator31,
            this.tsbPF_aperture,
            this.tsbPF_showCarichi,
            this.tsb_intersezioni_ONOFF,
            this.toolStripSeparator32,
            this.tsbPF_Interroga,
            this.tsbPrintRelUnione,
            this.tsbVD1Rotate,
            this.toolStripSeparator45,
            this.toolStripButton3,
            this.toolStripButton5,
            this.tsb_refresh_VD1,
            this.tsbPG1_ValueChanged,
            this.tsb_intersONOFF,
            this.tsbNoZoom2D_PF});
            this.tstop_VD1_strutturaPF.Location = new System.Drawing.Point(0, 0);
            this.tstop_VD1_strutturaPF.Name = "tstop_VD1_strutturaPF";
            this.tstop_VD1_strutturaPF.Size = new System.Drawing.Size(577, 31);
            this.tstop_VD1_strutturaPF.TabIndex = 2;
            this.tstop_VD1_strutturaPF.Text = "toolStrip1";
            this.tstop_VD1_strutturaPF.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripVD1_strutturaPF_ItemClicked);
            // 
            // tsbPF_add
            // 
            this.tsbPF_add.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_add.Image = ((System.Drawing.Image)(resources.GetObject("tsbPF_add.Image")));
            this.tsbPF_add.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPF_add.Name = "tsbPF_add";
            this.tsbPF_add.Size = new System.Drawing.Size(28, 28);
            this.tsbPF_add.Text = "aggiungi parete";
            // 
            // tsbPF_delete
            // 
            this.tsbPF_delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_delete.Image = ((System.Drawing.Image)(resources.GetObject("tsbPF_delete.Image")));
            this.tsbPF_delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPF_delete.Name = "tsbPF_delete";
            this.tsbPF_delete.Size = new System.Drawing.Size(28, 28);
            this.tsbPF_delete.Text = "elimina parete";
            this.tsbPF_delete.ToolTipText = "elimina parete";
            // 
            // tsbbomb
            // 
            this.tsbbomb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbbomb.Image = global::ixraVel.Properties.Resources.bomb_24;
            this.tsbbomb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbbomb.Name = "tsbbomb";
            this.tsbbomb.Size = new System.Drawing.Size(28, 28);
            this.tsbbomb.Tag = "explode";
            this.tsbbomb.Text = "esplodi parete";
            this.tsbbomb.ToolTipText = "esplodi parete in corrispondenza di fili interni o pareti in sovrapposizione";
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(6, 31);
            // 
            // tsbPF_dxf
            // 
            this.tsbPF_dxf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbPF_dxf.Image = ((System.Drawing.Image)(resources.GetObject("tsbPF_dxf.Image")));
            this.tsbPF_dxf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPF_dxf.Name = "tsbPF_dxf";
            this.tsbPF_dxf.Size = new System.Drawing.Size(32, 28);
            this.tsbPF_dxf.Tag = "stampa_dxf";
            this.tsbPF_dxf.Text = "DXF";
            this.tsbPF_dxf.ToolTipText = "stampa DXF/DWG";
            // 
            // tsbPF_quotalineare
            // 
            this.tsbPF_quotalineare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_quotalineare.Image = ((System.Drawing.Image)(resources.GetObject("tsbPF_quotalineare.Image")));
            this.tsbPF_quotalineare.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPF_quotalineare.Name = "tsbPF_quotalineare";
            this.tsbPF_quotalineare.Size = new System.Drawing.Size(28, 28);
            this.tsbPF_quotalineare.Tag = "quota_lineare";
            this.tsbPF_quotalineare.Text = "quota lineare";
            this.tsbPF_quotalineare.ToolTipText = "quota lineare";
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            this.toolStripSeparator30.Size = new System.Drawing.Size(6, 31);
            // 
            // tsbPF_invertiPF
            // 
            this.tsbPF_invertiPF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_invertiPF.Image = ((System.Drawing.Image)(resources.GetObject("tsbPF_invertiPF.Image")));
            this.tsbPF_invertiPF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPF_invertiPF.Name = "tsbPF_invertiPF";
            this.tsbPF_invertiPF.Size = new System.Drawing.Size(28, 28);
            this.tsbPF_invertiPF.Tag = "inverti_parete_PF";
            this.tsbPF_invertiPF.Text = "inverti il verso della parete";
            this.tsbPF_invertiPF.ToolTipText = "inverti il verso della parete";
            // 
            // tsbPF_disegna_paretePF_sup
            // 
            this.tsbPF_disegna_paretePF_sup.CheckOnClick = true;
            this.tsbPF_disegna_paretePF_sup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_disegna_paretePF_sup.Image = global::ixraVel.Properties.Resources.Stock_Index_Up_icon;
            this.tsbPF_disegna_paretePF_sup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPF_disegna_paretePF_sup.Name = "tsbPF_disegna_paretePF_sup";
            this.tsbPF_disegna_paretePF_sup.Size = new System.Drawing.Size(28, 28);
            this.tsbPF_disegna_paretePF_sup.Tag = "disegna_parete_sup";
            this.tsbPF_disegna_paretePF_sup.Text = "disegna parete superiore";
            this.tsbPF_disegna_paretePF_sup.CheckedChanged += new System.EventHandler(this.tsbPF_disegna_paretePF_sup_CheckedChanged);
            // 
            // tsbPF_megaparete
            // 
            this.tsbPF_megaparete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_megaparete.Image = ((System.Drawing.Image)(resources.GetObject("tsbPF_megaparete.Image")));
            this.tsbPF_megaparete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPF_megaparete.Name = "tsbPF_megaparete";
            this.tsbPF_megaparete.Size = new System.Drawing.Size(28, 28);
            this.tsbPF_megaparete.Tag = "disegna_MegaParete";
            this.tsbPF_megaparete.Text = "visualizza intero allineamento verticale";
            // 
            // tsbPF_ShowTabComponenti
            // 
            this.tsbPF_ShowTabComponenti.Checked = true;
            this.tsbPF_ShowTabComponenti.CheckOnClick = true;
            this.tsbPF_ShowTabComponenti.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbPF_ShowTabComponenti.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_ShowTabComponenti.Image = global::ixraVel.Properties.Resources.TabConn48;
            this.tsbPF_ShowTabComponenti.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPF_ShowTabComponenti.Name = "tsbPF_ShowTabComponenti";
            this.tsbPF_ShowTabComponenti.Size = new System.Drawing.Size(28, 28);
            this.tsbPF_ShowTabComponenti.Tag = "show_tab_componenti";
            this.tsbPF_ShowTabComponenti.Text = "toolStripButton53";
            this.tsbPF_ShowTabComponenti.ToolTipText = "mostra/nascondi dettagli esecutivi";
            this.tsbPF_ShowTabComponenti.CheckStateChanged += new System.EventHandler(this.tsbPF_ShowTabComponenti_CheckStateChanged);
            // 
            // toolStripSeparator31
            // 
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            this.toolStripSeparator31.Size = new System.Drawing.Size(6, 31);
            // 
            // tsbPF_aperture
            // 
            this.tsbPF_aperture.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_aperture.Image = global::ixraVel.Properties.Resources.parete_aperture_48;
            this.tsbPF_aperture.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPF_aperture.Name = "tsbPF_aperture";
            this.tsbPF_aperture.Size = new System.Drawing.Size(28, 28);
            this.tsbPF_aperture.Tag = "add_apertura_PF";
            this.tsbPF_aperture.Text = "aggiungi aperture";
            // 
            // tsbPF_showCarichi
            // 
            this.tsbPF_showCarichi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_showCarichi.Image = global::ixraVel.Properties.Resources.solaio_02;
            this.tsbPF_showCarichi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPF_showCarichi.Name = "tsbPF_showCarichi";
            this.tsbPF_showCarichi.Size = new System.Drawing.Size(28, 28);
            this.tsbPF_showCarichi.Tag = "paretePF_add_solaio";
            this.tsbPF_showCarichi.Text = "aggiungi solaio";
            this.tsbPF_showCarichi.Click += new System.EventHandler(this.tsbPF_showCarichi_Click);
            // 
            // tsb_intersezioni_ONOFF
            // 
            this.tsb_intersezioni_ONOFF.Checked = true;
            this.tsb_intersezioni_ONOFF.CheckOnClick = true;
            this.tsb_intersezioni_ONOFF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsb_intersezioni_ONOFF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_intersezioni_ONOFF.Image = ((System.Drawing.Image)(resources.GetObject("tsb_intersezioni_ONOFF.Image")));
            this.tsb_intersezioni_ONOFF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_intersezioni_ONOFF.Name = "tsb_intersezioni_ONOFF";
            this.tsb_intersezioni_ONOFF.Size = new System.Drawing.Size(28, 28);
            this.tsb_intersezioni_ONOFF.Tag = "intersezioni_parete_ONOFF";
            this.tsb_intersezioni_ONOFF.Text = "mostra intersezioni parete ON/OFF";
            // 
            // toolStripSeparator32
            // 
            this.toolStripSeparator32.Name = "toolStripSeparator32";
            this.toolStripSeparator32.Size = new System.Drawing.Size(6, 31);
            // 
            // tsbPF_Interroga
            // 
            this.tsbPF_Interroga.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPF_Interroga.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.carichiParetixCondizioneToolStripMenuItem,
            this.sollecitazioniDaParetiSupxCondizioneToolStripMenuItem,
            this.sollecitazioniParetexCombianzioniToolStripMenuItem,
            this.carichiPareteToolStripMenuItem,
            this.sollecitazioniVentoToolStripMenuItem,
            this.posizioneMontantiToolStripMenuItem});
            this.tsbPF_Interroga.Image = global::ixraVel.Properties.Resources.FAQ_icon;
            this.tsbPF_Interroga.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPF_Interroga.Name = "tsbPF_Interroga";
            this.tsbPF_Interroga.Size = new System.Drawing.Size(37, 28);
            this.tsbPF_Interroga.Tag = "c";
            this.tsbPF_Interroga.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.tsbPF_Interroga.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsbPF_Interroga_DropDownItemClicked);
            // 
            // carichiParetixCondizioneToolStripMenuItem
            // 
            this.carichiParetixCondizioneToolStripMenuItem.Name = "carichiParetixCondizioneToolStripMenuItem";
            this.carichiParetixCondizioneToolStripMenuItem.Size = new System.Drawing.Size(318, 22);
            this.carichiParetixCondizioneToolStripMenuItem.Tag = "paretePF_stampa_carichi_x_condizioni";
            this.carichiParetixCondizioneToolStripMenuItem.Text = "sollecitazioni carichi diretti (x condizione)";
            // 
            // sollecitazioniDaParetiSupxCondizioneToolStripMenuItem
            // 
            this.sollecitazioniDaParetiSupxCondizioneToolStripMenuItem.Name = "sollecitazioniDaParetiSupxCondizioneToolStripMenuItem";
            this.sollecitazioniDaParetiSupxCondizioneToolStripMenuItem.Size = new System.Drawing.Size(318, 22);
            this.sollecitazioniDaParetiSupxCondizioneToolStripMenuItem.Tag = "paretePF_stampa_soll_x_condizioni";
            this.sollecitazioniDaParetiSupxCondizioneToolStripMenuItem.Text = "sollecitazioni parete (x condizione)";
            // 
            // sollecitazioniParetexCombianzioniToolStripMenuItem
            // 
            this.sollecitazioniParetexCombianzioniToolStripMenuItem.Name = "sollecitazioniParetexCombianzioniToolStripMenuItem";
            this.sollecitazioniParetexCombianzioniToolStripMenuItem.Size = new System.Drawing.Size(318, 22);
            this.sollecitazioniParetexCombianzioniToolStripMenuItem.Tag = "paretePF_stampa_soll_x_combinazione";
            this.sollecitazioniParetexCombianzioniToolStripMenuItem.Text = "sollecitazioni parete (x combinazioni)";
            this.sollecitazioniParetexCombianzioniToolStripMenuItem.Click += new System.EventHandler(this.sollecitazioniParetexCombianzioniToolStripMenuItem_Click);
            // 
            // carichiPareteToolStripMenuItem
            // 
            this.carichiPareteToolStripMenuItem.Name = "carichiPareteToolStripMenuItem";
            this.carichiPareteToolStripMenuItem.Size = new System.Drawing.Size(318, 22);
            this.carichiPareteToolStripMenuItem.Tag = "paretePF_stampa_scarichi";
            this.carichiPareteToolStripMenuItem.Text = "sollecitazioni da pareti superiori (x condizione)";
            this.carichiPareteToolStripMenuItem.Click += new System.EventHandler(this.carichiPareteToolStripMenuItem_Click);
            // 
            // sollecitazioniVentoToolStripMenuItem
            // 
            this.sollecitazioniVentoToolStripMenuItem.Name = "sollecitazioniVentoToolStripMenuItem";
            this.sollecitazioniVentoToolStripMenuItem.Size = new System.Drawing.Size(318, 22);
            this.sollecitazioniVentoToolStripMenuItem.Tag = "paretePF_stampa_soll_vento";
            this.sollecitazioniVentoToolStripMenuItem.Text = "sollecitazioni vento";
            // 
            // posizioneMontantiToolStripMenuItem
            // 
            this.posizioneMontantiToolStripMenuItem.Name = "posizioneMontantiToolStripMenuItem";
            this.posizioneMontantiToolStripMenuItem.Size = new System.Drawing.Size(318, 22);
            this.posizioneMontantiToolStripMenuItem.Tag = "paretePF_stampa_posMontanti";
            this.posizioneMontantiToolStripMenuItem.Text = "dati montanti";
            this.posizioneMontantiToolStripMenuItem.Click += new System.EventHandler(this.posizioneMontantiToolStripMenuItem_Click);
            // 
            // tsbPrintRelUnione
            // 
            this.tsbPrintRelUnione.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrintRelUnione.Image = global::ixraVel.Properties.Resources.printButton;
            this.tsbPrintRelUnione.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrintRelUnione.Name = "tsbPrintRelUnione";
            this.tsbPrintRelUnione.Size = new System.Drawing.Size(28, 28);
            this.tsbPrintRelUnione.Text = "stampa relazione di calcolo del nodo";
            // 
            // tsbVD1Rotate
            // 
            this.tsbVD1Rotate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD1Rotate.Image = global::ixraVel.Properties.Resources.vrot;
            this.tsbVD1Rotate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVD1Rotate.Name = "tsbVD1Rotate";
            this.tsbVD1Rotate.Size = new System.Drawing.Size(28, 28);
            this.tsbVD1Rotate.Tag = "VD1Rotate";
            this.tsbVD1Rotate.Text = "ruota 3D";
            this.tsbVD1Rotate.ToolTipText = "ruota vista 3D";
            // 
            // toolStripSeparator45
            // 
            this.toolStripSeparator45.Name = "toolStripSeparator45";
            this.toolStripSeparator45.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::ixraVel.Properties.Resources.ZoomE_01_48;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(28, 28);
            this.toolStripButton3.Tag = "ZoomE";
            this.toolStripButton3.Text = "zoom esteso";
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Image = global::ixraVel.Properties.Resources.Zoom_01_48;
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(28, 28);
            this.toolStripButton5.Tag = "ZoomW";
            this.toolStripButton5.Text = "tspZoomW";
            this.toolStripButton5.ToolTipText = "zoom finestra";
            // 
            // tsb_refresh_VD1
            // 
            this.tsb_refresh_VD1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_refresh_VD1.Image = global::ixraVel.Properties.Resources.refresh48;
            this.tsb_refresh_VD1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_refresh_VD1.Name = "tsb_refresh_VD1";
            this.tsb_refresh_VD1.Size = new System.Drawing.Size(28, 28);
            this.tsb_refresh_VD1.Tag = "Refresh";
            this.tsb_refresh_VD1.Text = "refresh disegno";
            // 
            // tsbPG1_ValueChanged
            // 
            this.tsbPG1_ValueChanged.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPG1_ValueChanged.Image = ((System.Drawing.Image)(resources.GetObject("tsbPG1_ValueChanged.Image")));
            this.tsbPG1_ValueChanged.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPG1_ValueChanged.Name = "tsbPG1_ValueChanged";
            this.tsbPG1_ValueChanged.Size = new System.Drawing.Size(28, 28);
            this.tsbPG1_ValueChanged.Text = "toolStripButton12";
            this.tsbPG1_ValueChanged.Visible = false;
            // 
            // tsb_intersONOFF
            // 
            this.tsb_intersONOFF.Checked = true;
            this.tsb_intersONOFF.CheckOnClick = true;
            this.tsb_intersONOFF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsb_intersONOFF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_intersONOFF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_intersONOFF.Name = "tsb_intersONOFF";
            this.tsb_intersONOFF.Size = new System.Drawing.Size(23, 4);
            this.tsb_intersONOFF.Tag = "intersezioni_ONOFF";
            this.tsb_intersONOFF.Text = "intersezioni parete ON/OFF";
            // 
            // tsbNoZoom2D_PF
            // 
            this.tsbNoZoom2D_PF.CheckOnClick = true;
            this.tsbNoZoom2D_PF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNoZoom2D_PF.Image = global::ixraVel.Properties.Resources.NoZoom48;
            this.tsbNoZoom2D_PF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNoZoom2D_PF.Name = "tsbNoZoom2D_PF";
            this.tsbNoZoom2D_PF.Size = new System.Drawing.Size(28, 28);
            this.tsbNoZoom2D_PF.Tag = "NoZoom";
            this.tsbNoZoom2D_PF.Text = "auto extend ON/OFF";
            this.tsbNoZoom2D_PF.ToolTipText = "attiva/disattiva zoom estensione automatico";
            // 
            // split_Reports
            // 
            this.split_Reports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split_Reports.Location = new System.Drawing.Point(0, 0);
            this.split_Reports.Name = "split_Reports";
            // 
            // split_Reports.Panel1
            // 
            this.split_Reports.Panel1.Controls.Add(this.WBcontrolli);
            this.split_Reports.Panel1.Controls.Add(this.RTB_report);
            // 
            // split_Reports.Panel2
            // 
            this.split_Reports.Panel2.Controls.Add(this.WBVerifiche);
            this.split_Reports.Panel2.Controls.Add(this.RTB_verifica);
            this.split_Reports.Size = new System.Drawing.Size(914, 216);
            this.split_Reports.SplitterDistance = 429;
            this.split_Reports.TabIndex = 1;
            // 
            // WBcontrolli
            // 
            this.WBcontrolli.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WBcontrolli.Location = new System.Drawing.Point(0, 0);
            this.WBcontrolli.MinimumSize = new System.Drawing.Size(20, 20);
            this.WBcontrolli.Name = "WBcontrolli";
            this.WBcontrolli.Size = new System.Drawing.Size(429, 216);
            this.WBcontrolli.TabIndex = 1;
            // 
            // RTB_report
            // 
            this.RTB_report.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB_report.Location = new System.Drawing.Point(0, 0);
            this.RTB_report.Name = "RTB_report";
            this.RTB_report.Size = new System.Drawing.Size(429, 216);
            this.RTB_report.TabIndex = 0;
            this.RTB_report.Text = "REPORT CONTROLLI GEOMETRIA";
            // 
            // WBVerifiche
            // 
            this.WBVerifiche.Location = new System.Drawing.Point(26, 22);
            this.WBVerifiche.MinimumSize = new System.Drawing.Size(20, 20);
            this.WBVerifiche.Name = "WBVerifiche";
            this.WBVerifiche.Size = new System.Drawing.Size(67, 57);
            this.WBVerifiche.TabIndex = 1;
            this.WBVerifiche.Visible = false;
            // 
            // RTB_verifica
            // 
            this.RTB_verifica.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB_verifica.Location = new System.Drawing.Point(0, 0);
            this.RTB_verifica.Name = "RTB_verifica";
            this.RTB_verifica.Size = new System.Drawing.Size(481, 216);
            this.RTB_verifica.TabIndex = 0;
            this.RTB_verifica.Text = "REPORT VERIFICHE";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 24);
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.splitContainer4);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.BackColor = System.Drawing.SystemColors.Info;
            this.splitContainer3.Panel2.Controls.Add(this.RTB1);
            this.splitContainer3.Size = new System.Drawing.Size(503, 592);
            this.splitContainer3.SplitterDistance = 232;
            this.splitContainer3.TabIndex = 1;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.buttonPG1);
            this.splitContainer4.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainer4.Panel1.Controls.Add(this.PG1);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.TV1);
            this.splitContainer4.Panel2.Controls.Add(this.butPG1);
            this.splitContainer4.Panel2.Controls.Add(this.msTV);
            this.splitContainer4.Size = new System.Drawing.Size(232, 592);
            this.splitContainer4.SplitterDistance = 281;
            this.splitContainer4.TabIndex = 0;
            // 
            // buttonPG1
            // 
            this.buttonPG1.Location = new System.Drawing.Point(136, 76);
            this.buttonPG1.Name = "buttonPG1";
            this.buttonPG1.Size = new System.Drawing.Size(66, 22);
            this.buttonPG1.TabIndex = 8;
            this.buttonPG1.Text = "button2";
            this.buttonPG1.UseVisualStyleBackColor = true;
            this.buttonPG1.Visible = false;
            this.buttonPG1.Click += new System.EventHandler(this.buttonPG1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(3, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(114, 173);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // PG1
            // 
            this.PG1.ContextMenuStrip = this.contextMenuStripTV;
            this.PG1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PG1.Location = new System.Drawing.Point(0, 0);
            this.PG1.Name = "PG1";
            this.PG1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("PG1.OcxState")));
            this.PG1.Size = new System.Drawing.Size(232, 281);
            this.PG1.TabIndex = 3;
            this.PG1.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.PG1_ValueChanged);
            this.PG1.InplaceButtonDown += new AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEventHandler(this.PG1_InplaceButtonDown);
            this.PG1.PropertySortChanged += new System.EventHandler(this.PG1_PropertySortChanged);
            this.PG1.VerbClick += new AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEventHandler(this.PG1_Verb_click);
            // 
            // contextMenuStripTV
            // 
            this.contextMenuStripTV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem6,
            this.toolStripMenuItem52});
            this.contextMenuStripTV.Name = "contextMenuStripTV";
            this.contextMenuStripTV.Size = new System.Drawing.Size(187, 92);
            this.contextMenuStripTV.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripTV_ClickedItem);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(186, 22);
            this.toolStripMenuItem2.Text = "toolStripMenuItem2";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(186, 22);
            this.toolStripMenuItem3.Text = "toolStripMenuItem3";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(186, 22);
            this.toolStripMenuItem6.Text = "toolStripMenuItem6";
            // 
            // toolStripMenuItem52
            // 
            this.toolStripMenuItem52.Name = "toolStripMenuItem52";
            this.toolStripMenuItem52.Size = new System.Drawing.Size(186, 22);
            this.toolStripMenuItem52.Text = "toolStripMenuItem52";
            // 
            // TV1
            // 
            this.TV1.ContextMenuStrip = this.contextMenuStripTV;
            this.TV1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TV1.ImageIndex = 0;
            this.TV1.ImageList = this.imageListTV;
            this.TV1.Location = new System.Drawing.Point(0, 0);
            this.TV1.Name = "TV1";
            this.TV1.SelectedImageIndex = 0;
            this.TV1.Size = new System.Drawing.Size(232, 287);
            this.TV1.TabIndex = 0;
            this.TV1.Tag = " ";
            this.TV1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TV1_Click);
            this.TV1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TV1_AfterSelect);
            this.TV1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TV1_NodeMouseClick);
            // 
            // imageListTV
            // 
            this.imageListTV.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListTV.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTV.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // butPG1
            // 
            this.butPG1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.butPG1.Location = new System.Drawing.Point(0, 287);
            this.butPG1.Name = "butPG1";
            this.butPG1.Size = new System.Drawing.Size(232, 20);
            this.butPG1.TabIndex = 2;
            this.butPG1.Text = "inserisci";
            this.butPG1.UseVisualStyleBackColor = true;
            this.butPG1.Visible = false;
            // 
            // msTV
            // 
            this.msTV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msTV1,
            this.msTV2,
            this.msTV3,
            this.msTV4});
            this.msTV.Location = new System.Drawing.Point(0, 0);
            this.msTV.Name = "msTV";
            this.msTV.Size = new System.Drawing.Size(220, 24);
            this.msTV.TabIndex = 1;
            this.msTV.Text = "menuStrip3";
            this.msTV.Visible = false;
            this.msTV.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStripTV_ItemClicked);
            // 
            // msTV1
            // 
            this.msTV1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msTV11,
            this.msTV12,
            this.msTV13,
            this.msTV14,
            this.msTV15,
            this.msTV16});
            this.msTV1.Name = "msTV1";
            this.msTV1.Size = new System.Drawing.Size(54, 20);
            this.msTV1.Text = "msTV1";
            // 
            // msTV11
            // 
            this.msTV11.Name = "msTV11";
            this.msTV11.Size = new System.Drawing.Size(115, 22);
            this.msTV11.Text = "msTV11";
            this.msTV11.Click += new System.EventHandler(this.msTV11ToolStripMenuItem_Click);
            // 
            // msTV12
            // 
            this.msTV12.Name = "msTV12";
            this.msTV12.Size = new System.Drawing.Size(115, 22);
            this.msTV12.Text = "msTV12";
            this.msTV12.Click += new System.EventHandler(this.msTV12ToolStripMenuItem_Click);
            // 
            // msTV13
            // 
            this.msTV13.Name = "msTV13";
            this.msTV13.Size = new System.Drawing.Size(115, 22);
            this.msTV13.Text = "msTV13";
            this.msTV13.Click += new System.EventHandler(this.msTV13ToolStripMenuItem_Click);
            // 
            // msTV14
            // 
            this.msTV14.Name = "msTV14";
            this.msTV14.Size = new System.Drawing.Size(115, 22);
            this.msTV14.Text = "msTV14";
            this.msTV14.Click += new System.EventHandler(this.msTV14ToolStripMenuItem_Click);
            // 
            // msTV15
            // 
            this.msTV15.Name = "msTV15";
            this.msTV15.Size = new System.Drawing.Size(115, 22);
            this.msTV15.Text = "msTV15";
            this.msTV15.Click += new System.EventHandler(this.msTV15ToolStripMenuItem_Click);
            // 
            // msTV16
            // 
            this.msTV16.Name = "msTV16";
            this.msTV16.Size = new System.Drawing.Size(115, 22);
            this.msTV16.Text = "msTV16";
            this.msTV16.Click += new System.EventHandler(this.msTV16_Click);
            // 
            // msTV2
            // 
            this.msTV2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msTV21,
            this.msTV22,
            this.msTV23,
            this.msTV24});
            this.msTV2.Name = "msTV2";
            this.msTV2.Size = new System.Drawing.Size(54, 20);
            this.msTV2.Text = "msTV2";
            // 
            // msTV21
            // 
            this.msTV21.Name = "msTV21";
            this.msTV21.Size = new System.Drawing.Size(117, 22);
            this.msTV21.Text = "msTV21";
            // 
            // msTV22
            // 
            this.msTV22.Name = "msTV22";
            this.msTV22.Size = new System.Drawing.Size(117, 22);
            this.msTV22.Text = "msTV22";
            // 
            // msTV23
            // 
            this.msTV23.Name = "msTV23";
            this.msTV23.Size = new System.Drawing.Size(117, 22);
            this.msTV23.Text = "msTV23";
            // 
            // msTV24
            // 
            this.msTV24.Name = "msTV24";
            this.msTV24.Size = new System.Drawing.Size(117, 22);
            this.msTV24.Text = "mnTV24";
            // 
            // msTV3
            // 
            this.msTV3.AccessibleRole = System.Windows.Forms.AccessibleRole.ListItem;
            this.msTV3.Name = "msTV3";
            this.msTV3.Size = new System.Drawing.Size(54, 20);
            this.msTV3.Text = "msTV3";
            this.msTV3.Click += new System.EventHandler(this.msTV3_Click);
            // 
            // msTV4
            // 
            this.msTV4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msTV41,
            this.msTV42,
            this.msTV43,
            this.msTV44});
            this.msTV4.Name = "msTV4";
            this.msTV4.Size = new System.Drawing.Size(54, 20);
            this.msTV4.Text = "msTV4";
            // 
            // msTV41
            // 
            this.msTV41.Name = "msTV41";
            this.msTV41.Size = new System.Drawing.Size(115, 22);
            this.msTV41.Text = "msTV41";
            // 
            // msTV42
            // 
            this.msTV42.Name = "msTV42";
            this.msTV42.Size = new System.Drawing.Size(115, 22);
            this.msTV42.Text = "msTV42";
            // 
            // msTV43
            // 
            this.msTV43.Name = "msTV43";
            this.msTV43.Size = new System.Drawing.Size(115, 22);
            this.msTV43.Text = "msTV43";
            // 
            // msTV44
            // 
            this.msTV44.Name = "msTV44";
            this.msTV44.Size = new System.Drawing.Size(115, 22);
            this.msTV44.Text = "msTV44";
            // 
            // RTB1
            // 
            this.RTB1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RTB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB1.Location = new System.Drawing.Point(0, 0);
            this.RTB1.Name = "RTB1";
            this.RTB1.Size = new System.Drawing.Size(267, 592);
            this.RTB1.TabIndex = 0;
            this.RTB1.Text = "";
            // 
            // msTVTop
            // 
            this.msTVTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msTVTop1,
            this.msTVTop2,
            this.msTVTop3,
            this.msTVTop4});
            this.msTVTop.Location = new System.Drawing.Point(0, 0);
            this.msTVTop.Name = "msTVTop";
            this.msTVTop.ShowItemToolTips = true;
            this.msTVTop.Size = new System.Drawing.Size(503, 24);
            this.msTVTop.TabIndex = 0;
            this.msTVTop.Text = "menuStrip2";
            this.msTVTop.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.msTVTop_ItemClicked);
            // 
            // msTVTop1
            // 
            this.msTVTop1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ms11ToolStripMenuItem,
            this.ms12ToolStripMenuItem,
            this.ms13ToolStripMenuItem,
            this.ms14ToolStripMenuItem});
            this.msTVTop1.Name = "msTVTop1";
            this.msTVTop1.Size = new System.Drawing.Size(61, 20);
            this.msTVTop1.Text = "inserisci";
            // 
            // ms11ToolStripMenuItem
            // 
            this.ms11ToolStripMenuItem.Name = "ms11ToolStripMenuItem";
            this.ms11ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.ms11ToolStripMenuItem.Text = "ms12";
            this.ms11ToolStripMenuItem.Click += new System.EventHandler(this.ms1ToolStripMenuItem_Click);
            // 
            // ms12ToolStripMenuItem
            // 
            this.ms12ToolStripMenuItem.Name = "ms12ToolStripMenuItem";
            this.ms12ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.ms12ToolStripMenuItem.Text = "ms12";
            this.ms12ToolStripMenuItem.Click += new System.EventHandler(this.ms12ToolStripMenuItem_Click);
            // 
            // ms13ToolStripMenuItem
            // 
            this.ms13ToolStripMenuItem.Name = "ms13ToolStripMenuItem";
            this.ms13ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.ms13ToolStripMenuItem.Text = "ms13";
            this.ms13ToolStripMenuItem.Click += new System.EventHandler(this.ms13ToolStripMenuItem_Click);
            // 
            // ms14ToolStripMenuItem
            // 
            this.ms14ToolStripMenuItem.Name = "ms14ToolStripMenuItem";
            this.ms14ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.ms14ToolStripMenuItem.Text = "ms14";
            this.ms14ToolStripMenuItem.Click += new System.EventHandler(this.ms14ToolStripMenuItem_Click);
            // 
            // msTVTop2
            // 
            this.msTVTop2.Name = "msTVTop2";
            this.msTVTop2.Size = new System.Drawing.Size(110, 20);
            this.msTVTop2.Text = "archivio materiali";
            this.msTVTop2.Click += new System.EventHandler(this.archivioMaterialiToolStripMenuItem_Click);
            // 
            // msTVTop3
            // 
            this.msTVTop3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msTVTop31,
            this.msTVTop32});
            this.msTVTop3.Name = "msTVTop3";
            this.msTVTop3.Size = new System.Drawing.Size(70, 20);
            this.msTVTop3.Text = "strumenti";
            this.msTVTop3.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.StrumentiToolStripMenuItem_DropDownItemClicked);
            // 
            // msTVTop31
            // 
            this.msTVTop31.Name = "msTVTop31";
            this.msTVTop31.Size = new System.Drawing.Size(153, 22);
            this.msTVTop31.Text = "elimina unione";
            // 
            // msTVTop32
            // 
            this.msTVTop32.Name = "msTVTop32";
            this.msTVTop32.Size = new System.Drawing.Size(153, 22);
            this.msTVTop32.Text = "duplica unione";
            // 
            // msTVTop4
            // 
            this.msTVTop4.Name = "msTVTop4";
            this.msTVTop4.Size = new System.Drawing.Size(51, 20);
            this.msTVTop4.Text = "mstv4";
            // 
            // toolStripTop
            // 
            this.toolStripTop.Dock = System.Windows.Forms.DockStyle.None;
        }
    }
}
