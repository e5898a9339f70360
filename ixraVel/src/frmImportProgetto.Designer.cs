namespace ixraVel
{
    partial class frmImportProgetto
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImportProgetto));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.TVOrig = new System.Windows.Forms.TreeView();
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.apriProgettoDaCuiImportareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TV_dest = new System.Windows.Forms.TreeView();
            this.WB1 = new System.Windows.Forms.WebBrowser();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.importaElementiNelProgettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.menuStrip2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.WB1);
            this.splitContainer1.Size = new System.Drawing.Size(1008, 516);
            this.splitContainer1.SplitterDistance = 352;
            this.splitContainer1.TabIndex = 1;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.TVOrig);
            this.splitContainer2.Panel1.Controls.Add(this.menuStrip2);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.TV_dest);
            this.splitContainer2.Panel2.Controls.Add(this.menuStrip1);
            this.splitContainer2.Size = new System.Drawing.Size(1008, 352);
            this.splitContainer2.SplitterDistance = 474;
            this.splitContainer2.TabIndex = 0;
            // 
            // TVOrig
            // 
            this.TVOrig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TVOrig.Location = new System.Drawing.Point(0, 24);
            this.TVOrig.Name = "TVOrig";
            this.TVOrig.Size = new System.Drawing.Size(474, 328);
            this.TVOrig.TabIndex = 1;
            this.TVOrig.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TVOrig_AfterCheck);
            this.TVOrig.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TVOrig_AfterSelect);
            // 
            // menuStrip2
            // 
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.apriProgettoDaCuiImportareToolStripMenuItem});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Size = new System.Drawing.Size(474, 24);
            this.menuStrip2.TabIndex = 2;
            this.menuStrip2.Text = "menuStrip2";
            // 
            // apriProgettoDaCuiImportareToolStripMenuItem
            // 
            this.apriProgettoDaCuiImportareToolStripMenuItem.Name = "apriProgettoDaCuiImportareToolStripMenuItem";
            this.apriProgettoDaCuiImportareToolStripMenuItem.Size = new System.Drawing.Size(192, 20);
            this.apriProgettoDaCuiImportareToolStripMenuItem.Text = "1. Apri progetto da cui importare";
            this.apriProgettoDaCuiImportareToolStripMenuItem.Click += new System.EventHandler(this.apriProgettoDaCuiImportareToolStripMenuItem_Click);
            // 
            // TV_dest
            // 
            this.TV_dest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TV_dest.Location = new System.Drawing.Point(0, 24);
            this.TV_dest.Name = "TV_dest";
            this.TV_dest.Size = new System.Drawing.Size(530, 328);
            this.TV_dest.TabIndex = 0;
            // 
            // WB1
            // 
            this.WB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WB1.Location = new System.Drawing.Point(0, 0);
            this.WB1.MinimumSize = new System.Drawing.Size(20, 20);
            this.WB1.Name = "WB1";
            this.WB1.Size = new System.Drawing.Size(1008, 160);
            this.WB1.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importaElementiNelProgettoToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(530, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // importaElementiNelProgettoToolStripMenuItem
            // 
            this.importaElementiNelProgettoToolStripMenuItem.Name = "importaElementiNelProgettoToolStripMenuItem";
            this.importaElementiNelProgettoToolStripMenuItem.Size = new System.Drawing.Size(190, 20);
            this.importaElementiNelProgettoToolStripMenuItem.Text = "2. Importa elementi nel progetto";
            this.importaElementiNelProgettoToolStripMenuItem.Click += new System.EventHandler(this.importaElementiNelProgettoToolStripMenuItem_Click);
            // 
            // frmImportProgetto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 516);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmImportProgetto";
            this.Text = "Importa dati da altro progetto";
            this.Load += new System.EventHandler(this.frmImportProgetto_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmImportProgetto_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TreeView TVOrig;
        private System.Windows.Forms.TreeView TV_dest;
        private System.Windows.Forms.WebBrowser WB1;
        private System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem apriProgettoDaCuiImportareToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem importaElementiNelProgettoToolStripMenuItem;
    }
}
