using System.ComponentModel;
using System.Windows.Forms;
namespace ixraVel
{
    partial class frmWeb
    {
        
        private IContainer components;

        private MenuStrip menuStrip1;
        private StatusStrip statusStrip1;
        private ToolStripMenuItem downloadToolStripMenuItem;
        private WebBrowser wb;
        private ToolStripMenuItem commentibugwishlistToolStripMenuItem;
        private ToolStripStatusLabel statusLabel;
                private ToolStripMenuItem aggiornamentiToolStripMenuItem;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWeb));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commentibugwishlistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aggiornamentiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.wb = new System.Windows.Forms.WebBrowser();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {this.downloadToolStripMenuItem, this.commentibugwishlistToolStripMenuItem, this.aggiornamentiToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(796, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            this.downloadToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.downloadToolStripMenuItem.Text = "download";
            this.downloadToolStripMenuItem.Click +=
                new System.EventHandler(this.downloadToolStripMenuItem_Click);
            this.commentibugwishlistToolStripMenuItem.Name = "commentibugwishlistToolStripMenuItem";
            this.commentibugwishlistToolStripMenuItem.Size = new System.Drawing.Size(144, 20);
            this.commentibugwishlistToolStripMenuItem.Text = "commenti/bug/wishlist";
            this.commentibugwishlistToolStripMenuItem.Click +=
                new System.EventHandler(
                this.commentibugwishlistToolStripMenuItem_Click);
            this.aggiornamentiToolStripMenuItem.Name = "aggiornamentiToolStripMenuItem";
            this.aggiornamentiToolStripMenuItem.Size = new System.Drawing.Size(97, 20);
            this.aggiornamentiToolStripMenuItem.Text = "aggiornamenti";
            this.aggiornamentiToolStripMenuItem.Click +=
                new System.EventHandler(this.aggiornamentiToolStripMenuItem_Click);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {this.statusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 540);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(796, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(161, 17);
            this.statusLabel.Text = "https://www.brineren.com/sw";
            this.wb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wb.Location = new System.Drawing.Point(0, 24);
            this.wb.MinimumSize = new System.Drawing.Size(20, 20);
            this.wb.Name = "wb";
            this.wb.Size = new System.Drawing.Size(796, 516);
            this.wb.TabIndex = 2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 562);
            this.Controls.Add(this.wb);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmWeb";
            this.Text = "WebInfo Legno";
            this.Load += new System.EventHandler(this.frmWeb_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
