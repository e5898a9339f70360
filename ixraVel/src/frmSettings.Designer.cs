namespace ixraVel
{
    partial class frmSettings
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

        // riga etichetta + controllo
        private void riga(string testo, System.Windows.Forms.Control c)
        {
            int y = 12 + 28 * (this.Controls.Count / 2);
            System.Windows.Forms.Label l = new System.Windows.Forms.Label();
            l.Text = testo;
            l.AutoSize = true;
            l.Location = new System.Drawing.Point(12, y + 3);
            c.Location = new System.Drawing.Point(230, y);
            c.Width = 120;
            this.Controls.Add(l);
            this.Controls.Add(c);
        }

        private System.Windows.Forms.NumericUpDown numero()
        {
            System.Windows.Forms.NumericUpDown n = new System.Windows.Forms.NumericUpDown();
            n.Maximum = 10000;
            n.DecimalPlaces = 1;
            return n;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.numH1main = numero();
            this.numH2main = numero();
            this.numH3main = numero();
            this.numH4main = numero();
            this.numH1sec = numero();
            this.numH2sec = numero();
            this.numH3sec = numero();
            riga("altezza testi H1 principale", this.numH1main);
            riga("altezza testi H2 principale", this.numH2main);
            riga("altezza testi H3 principale", this.numH3main);
            riga("altezza testi H4 principale", this.numH4main);
            riga("altezza testi H1 secondari", this.numH1sec);
            riga("altezza testi H2 secondari", this.numH2sec);
            riga("altezza testi H3 secondari", this.numH3sec);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.Location = new System.Drawing.Point(190, 215);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Text = "annulla";
            this.btnAnnulla.Location = new System.Drawing.Point(275, 215);
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAnnulla);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(365, 250);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "impostazioni grafica (testi dxf)";
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.NumericUpDown numH1main;
        private System.Windows.Forms.NumericUpDown numH2main;
        private System.Windows.Forms.NumericUpDown numH3main;
        private System.Windows.Forms.NumericUpDown numH4main;
        private System.Windows.Forms.NumericUpDown numH1sec;
        private System.Windows.Forms.NumericUpDown numH2sec;
        private System.Windows.Forms.NumericUpDown numH3sec;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnnulla;
    }
}
