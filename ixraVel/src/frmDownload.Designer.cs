namespace ixraVel
{
    partial class frmDownload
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
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.btnScarica = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblStato = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(12, 12);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(400, 20);
            // 
            // btnScarica
            // 
            this.btnScarica.Location = new System.Drawing.Point(12, 40);
            this.btnScarica.Name = "btnScarica";
            this.btnScarica.Size = new System.Drawing.Size(90, 25);
            this.btnScarica.Text = "scarica";
            this.btnScarica.Click += new System.EventHandler(this.btnScarica_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(110, 42);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(302, 20);
            // 
            // lblStato
            // 
            this.lblStato.AutoSize = true;
            this.lblStato.Location = new System.Drawing.Point(12, 75);
            this.lblStato.Name = "lblStato";
            this.lblStato.Text = "";
            // 
            // frmDownload
            // 
            this.ClientSize = new System.Drawing.Size(425, 100);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.btnScarica);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblStato);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmDownload";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "download aggiornamento";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDownload_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.Button btnScarica;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblStato;
    }
}
