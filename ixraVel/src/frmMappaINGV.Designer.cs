namespace ixraVel
{
    partial class frmMappaINGV
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMappaINGV));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.caricaMappaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disegnaMappaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvaParametriSismiciNelProgettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chiudiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisegnaMappatoolStripLink = new System.Windows.Forms.ToolStripTextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.wB1 = new System.Windows.Forms.WebBrowser();
            this.wB2 = new System.Windows.Forms.WebBrowser();
            this.PG2 = new AxXtremePropertyGrid.AxPropertyGrid();
            this.menuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PG2)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.caricaMappaToolStripMenuItem,
            this.disegnaMappaToolStripMenuItem,
            this.salvaParametriSismiciNelProgettoToolStripMenuItem,
            this.chiudiToolStripMenuItem,
            this.DisegnaMappatoolStripLink});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(995, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // caricaMappaToolStripMenuItem
            // 
            this.caricaMappaToolStripMenuItem.Name = "caricaMappaToolStripMenuItem";
            this.caricaMappaToolStripMenuItem.Size = new System.Drawing.Size(90, 20);
            this.caricaMappaToolStripMenuItem.Text = "carica mappa";
            this.caricaMappaToolStripMenuItem.Visible = false;
            this.caricaMappaToolStripMenuItem.Click += new System.EventHandler(this.caricaMappaToolStripMenuItem_Click);
            // 
            // disegnaMappaToolStripMenuItem
            // 
            this.disegnaMappaToolStripMenuItem.Name = "disegnaMappaToolStripMenuItem";
            this.disegnaMappaToolStripMenuItem.Size = new System.Drawing.Size(186, 20);
            this.disegnaMappaToolStripMenuItem.Text = "Aggiorna par. sismici da mappa";
            this.disegnaMappaToolStripMenuItem.Click += new System.EventHandler(this.disegnaMappaToolStripMenuItem_Click);
            // 
            // salvaParametriSismiciNelProgettoToolStripMenuItem
            // 
            this.salvaParametriSismiciNelProgettoToolStripMenuItem.Name = "salvaParametriSismiciNelProgettoToolStripMenuItem";
            this.salvaParametriSismiciNelProgettoToolStripMenuItem.Size = new System.Drawing.Size(207, 20);
            this.salvaParametriSismiciNelProgettoToolStripMenuItem.Text = "Salva parametri sismici nel progetto";
            this.salvaParametriSismiciNelProgettoToolStripMenuItem.Click += new System.EventHandler(this.salvaParametriSismiciNelProgettoToolStripMenuItem_Click);
            // 
            // chiudiToolStripMenuItem
            // 
            this.chiudiToolStripMenuItem.Name = "chiudiToolStripMenuItem";
            this.chiudiToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.chiudiToolStripMenuItem.Text = "Chiudi";
            this.chiudiToolStripMenuItem.Click += new System.EventHandler(this.chiudiToolStripMenuItem_Click);
            // 
            // DisegnaMappatoolStripLink
            // 
            this.DisegnaMappatoolStripLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.DisegnaMappatoolStripLink.Name = "DisegnaMappatoolStripLink";
            this.DisegnaMappatoolStripLink.Size = new System.Drawing.Size(400, 20);
            this.DisegnaMappatoolStripLink.Click += new System.EventHandler(this.DisegnaMappatoolStripLink_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.PG2);
            this.splitContainer1.Size = new System.Drawing.Size(995, 528);
            this.splitContainer1.SplitterDistance = 725;
            this.splitContainer1.TabIndex = 1;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.wB1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.wB2);
            this.splitContainer2.Size = new System.Drawing.Size(725, 528);
            this.splitContainer2.SplitterDistance = 357;
            this.splitContainer2.TabIndex = 1;
            // 
            // wB1
            // 
            this.wB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wB1.Location = new System.Drawing.Point(0, 0);
            this.wB1.MinimumSize = new System.Drawing.Size(20, 20);
            this.wB1.Name = "wB1";
            this.wB1.ScrollBarsEnabled = false;
            this.wB1.Size = new System.Drawing.Size(725, 357);
            this.wB1.TabIndex = 0;
            this.wB1.Url = new System.Uri("https://www.mappe-sismiche.example/public/app/ingv/mappa.php", System.UriKind.Absolute);
            // 
            // wB2
            // 
            this.wB2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wB2.Location = new System.Drawing.Point(0, 0);
            this.wB2.MinimumSize = new System.Drawing.Size(20, 20);
            this.wB2.Name = "wB2";
            this.wB2.Size = new System.Drawing.Size(725, 167);
            this.wB2.TabIndex = 0;
            // 
            // PG2
            // 
            this.PG2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PG2.Location = new System.Drawing.Point(0, 0);
            this.PG2.Name = "PG2";
            this.PG2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("PG2.OcxState")));
            this.PG2.Size = new System.Drawing.Size(266, 528);
            this.PG2.TabIndex = 0;
            this.PG2.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.PG2_ValueChanged);
            this.PG2.PropertySortChanged += new System.EventHandler(this.PG2_PropertySortChanged);
            // 
            // frmMappaINGV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(995, 552);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMappaINGV";
            this.Text = "Parametri sismici";
            this.Load += new System.EventHandler(this.frmMappaINGV_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PG2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private AxXtremePropertyGrid.AxPropertyGrid PG2;
        private System.Windows.Forms.ToolStripMenuItem caricaMappaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disegnaMappaToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.WebBrowser wB1;
        private System.Windows.Forms.WebBrowser wB2;
        private System.Windows.Forms.ToolStripTextBox DisegnaMappatoolStripLink;
        private System.Windows.Forms.ToolStripMenuItem chiudiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem salvaParametriSismiciNelProgettoToolStripMenuItem;
    }
}
