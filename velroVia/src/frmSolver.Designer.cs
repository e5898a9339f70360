namespace velroVia
{
    partial class frmSolver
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSolver));
            this.RTB1 = new System.Windows.Forms.RichTextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.testRipetiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mensolaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.campateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.capriata1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ripetiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // RTB1
            // 
            this.RTB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB1.Location = new System.Drawing.Point(0, 24);
            this.RTB1.Name = "RTB1";
            this.RTB1.Size = new System.Drawing.Size(512, 267);
            this.RTB1.TabIndex = 0;
            this.RTB1.Text = "";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testRipetiToolStripMenuItem,
            this.ripetiToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(512, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // testRipetiToolStripMenuItem
            // 
            this.testRipetiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mensolaToolStripMenuItem,
            this.campateToolStripMenuItem,
            this.capriata1ToolStripMenuItem});
            this.testRipetiToolStripMenuItem.Name = "testRipetiToolStripMenuItem";
            this.testRipetiToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
            this.testRipetiToolStripMenuItem.Text = "test ripeti";
            this.testRipetiToolStripMenuItem.Click += new System.EventHandler(this.testRipetiToolStripMenuItem_Click);
            // 
            // mensolaToolStripMenuItem
            // 
            this.mensolaToolStripMenuItem.Name = "mensolaToolStripMenuItem";
            this.mensolaToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.mensolaToolStripMenuItem.Text = "mensola";
            this.mensolaToolStripMenuItem.Click += new System.EventHandler(this.mensolaToolStripMenuItem_Click);
            // 
            // campateToolStripMenuItem
            // 
            this.campateToolStripMenuItem.Name = "campateToolStripMenuItem";
            this.campateToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.campateToolStripMenuItem.Text = "+ campate";
            this.campateToolStripMenuItem.Click += new System.EventHandler(this.campateToolStripMenuItem_Click);
            // 
            // capriata1ToolStripMenuItem
            // 
            this.capriata1ToolStripMenuItem.Name = "capriata1ToolStripMenuItem";
            this.capriata1ToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.capriata1ToolStripMenuItem.Text = "capriata 1";
            this.capriata1ToolStripMenuItem.Click += new System.EventHandler(this.capriata1ToolStripMenuItem_Click);
            // 
            // ripetiToolStripMenuItem
            // 
            this.ripetiToolStripMenuItem.Name = "ripetiToolStripMenuItem";
            this.ripetiToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.ripetiToolStripMenuItem.Text = "ripeti";
            this.ripetiToolStripMenuItem.Click += new System.EventHandler(this.ripetiToolStripMenuItem_Click);
            // 
            // frmSolver
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 291);
            this.Controls.Add(this.RTB1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmSolver";
            this.Text = "kipSolver 1.0.0 - based on BriefFiniteElements Library";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox RTB1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem testRipetiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mensolaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem campateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem capriata1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ripetiToolStripMenuItem;
    }
}
