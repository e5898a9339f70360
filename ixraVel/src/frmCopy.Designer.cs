namespace ixraVel
{
    partial class frmCopy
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

        private System.Windows.Forms.RadioButton opzione(string name, string tag, string testo)
        {
            System.Windows.Forms.RadioButton rb = new System.Windows.Forms.RadioButton();
            rb.Name = name;
            rb.Tag = tag;
            rb.Text = testo;
            rb.AutoSize = true;
            rb.Location = new System.Drawing.Point(10, 50 + 22 * (this.groupBox1.Controls.Count - 1));
            rb.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            this.groupBox1.Controls.Add(rb);
            return rb;
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelmsg = new System.Windows.Forms.Label();
            this.clbVoci = new System.Windows.Forms.CheckedListBox();
            this.labelmsg2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelmsg: messaggio per l'utente (aggiornato anche da frmMain)
            // 
            this.labelmsg.Name = "labelmsg";
            this.labelmsg.Tag = "0";
            this.labelmsg.Location = new System.Drawing.Point(10, 18);
            this.labelmsg.Size = new System.Drawing.Size(250, 28);
            // 
            // groupBox1: modalità di selezione delle pareti
            // 
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "selezione";
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Size = new System.Drawing.Size(270, 210);
            this.groupBox1.Controls.Add(this.labelmsg);
            this.rbOrigine = opzione("rbOrigine", "select_origin", "seleziona parete origine");
            this.rbSelect1 = opzione("rbSelect1", "select1", "seleziona pareti");
            opzione("rbDeselect1", "deselect1", "deseleziona pareti");
            opzione("rbSelectPiano", "select_piano", "seleziona pareti del piano");
            opzione("rbDeselectPiano", "deselect_piano", "deseleziona pareti del piano");
            opzione("rbSelectAll", "select_all", "seleziona tutte le pareti");
            opzione("rbDeselectAll", "deselect_all", "deseleziona tutte");
            // 
            // clbVoci: dati da copiare
            // 
            this.clbVoci.Name = "clbVoci";
            this.clbVoci.CheckOnClick = true;
            this.clbVoci.Location = new System.Drawing.Point(5, 220);
            this.clbVoci.Size = new System.Drawing.Size(270, 80);
            // 
            // labelmsg2: pulsante di esecuzione (Name "labelmsg", abilitato da frmMain)
            // 
            this.labelmsg2.Name = "labelmsg";
            this.labelmsg2.Text = "COPIA";
            this.labelmsg2.Enabled = false;
            this.labelmsg2.Location = new System.Drawing.Point(5, 305);
            this.labelmsg2.Size = new System.Drawing.Size(270, 28);
            this.labelmsg2.Click += new System.EventHandler(this.labelmsg2_Click);
            // 
            // frmCopy
            // 
            this.ClientSize = new System.Drawing.Size(280, 340);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.clbVoci);
            this.Controls.Add(this.labelmsg2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmCopy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "copia dati pareti";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmCopy_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCopy_FormClosing);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelmsg;
        private System.Windows.Forms.RadioButton rbOrigine;
        private System.Windows.Forms.RadioButton rbSelect1;
        private System.Windows.Forms.CheckedListBox clbVoci;
        private System.Windows.Forms.Button labelmsg2;
    }
}
