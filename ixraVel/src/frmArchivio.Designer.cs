namespace ixraVel
{
    partial class frmArchivio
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

        private void InitializeComponent()
        {
            this.TV = new System.Windows.Forms.TreeView();
            this.txtNome = new System.Windows.Forms.TextBox();
            this.btnSalva = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TV
            // 
            this.TV.Location = new System.Drawing.Point(5, 5);
            this.TV.Name = "TV";
            this.TV.Size = new System.Drawing.Size(330, 300);
            // 
            // txtNome
            // 
            this.txtNome.Location = new System.Drawing.Point(5, 312);
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(220, 20);
            // 
            // btnSalva
            // 
            this.btnSalva.Location = new System.Drawing.Point(230, 310);
            this.btnSalva.Name = "btnSalva";
            this.btnSalva.Size = new System.Drawing.Size(105, 24);
            this.btnSalva.Text = "salva in archivio";
            this.btnSalva.Click += new System.EventHandler(this.btnSalva_Click);
            // 
            // frmArchivio
            // 
            this.ClientSize = new System.Drawing.Size(340, 340);
            this.Controls.Add(this.TV);
            this.Controls.Add(this.txtNome);
            this.Controls.Add(this.btnSalva);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmArchivio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "archivio elementi utente";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TreeView TV;
        private System.Windows.Forms.TextBox txtNome;
        private System.Windows.Forms.Button btnSalva;
    }
}
