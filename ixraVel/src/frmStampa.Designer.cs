namespace ixraVel
{
    partial class frmStampa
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

        // check box di una voce di stampa: il Tag è il codice della voce
        private System.Windows.Forms.CheckBox voce(System.Windows.Forms.GroupBox gb, string tag, string testo)
        {
            System.Windows.Forms.CheckBox chk = new System.Windows.Forms.CheckBox();
            chk.Name = "chk_" + tag;
            chk.Tag = tag;
            chk.Text = testo;
            chk.AutoSize = true;
            chk.Location = new System.Drawing.Point(10, 20 + 22 * gb.Controls.Count);
            gb.Controls.Add(chk);
            gb.Height = 30 + 22 * gb.Controls.Count;
            return chk;
        }

        private System.Windows.Forms.GroupBox gruppo(System.Windows.Forms.Panel p, string name, string testo, int y)
        {
            System.Windows.Forms.GroupBox gb = new System.Windows.Forms.GroupBox();
            gb.Name = name;
            gb.Text = testo;
            gb.Location = new System.Drawing.Point(5, y);
            gb.Width = 370;
            p.Controls.Add(gb);
            return gb;
        }

        private void InitializeComponent()
        {
            this.panelStrutture = new System.Windows.Forms.Panel();
            this.panelUnioni = new System.Windows.Forms.Panel();
            this.chkStampaUnica = new System.Windows.Forms.CheckBox();
            this.cboFormato = new System.Windows.Forms.ComboBox();
            this.cboNumMaxVerifiche = new System.Windows.Forms.ComboBox();
            this.txtFooter = new System.Windows.Forms.TextBox();
            this.numScalaImg = new System.Windows.Forms.NumericUpDown();
            this.cboColoreTestiDxf = new System.Windows.Forms.ComboBox();
            this.chkDxfAutoCorrect = new System.Windows.Forms.CheckBox();
            this.numTvPareti = new System.Windows.Forms.NumericUpDown();
            this.btnStampa = new System.Windows.Forms.Button();
            this.btnSalva = new System.Windows.Forms.Button();
            this.btnChiudi = new System.Windows.Forms.Button();
            System.Windows.Forms.GroupBox gb;
            System.Windows.Forms.Label lbl;
            this.SuspendLayout();
            // 
            // panelStrutture: voci della relazione delle strutture
            // 
            this.panelStrutture.Name = "panelStrutture";
            this.panelStrutture.Location = new System.Drawing.Point(0, 0);
            this.panelStrutture.Size = new System.Drawing.Size(385, 520);
            gb = gruppo(this.panelStrutture, "groupBoxInput", "dati di input", 5);
            voce(gb, "i_dati_generali", "dati generali e parametri di calcolo");
            voce(gb, "i_piani", "piani e fili fissi");
            voce(gb, "i_pareti", "pareti");
            voce(gb, "i_archivio_solai", "archivio solai");
            voce(gb, "i_carichi", "condizioni e combinazioni di carico");
            gb = gruppo(this.panelStrutture, "groupVerifiche", "verifiche", gb.Bottom + 5);
            voce(gb, "ver_pareti_sintesi", "verifiche pareti (sintesi)");
            voce(gb, "ver_pareti_estese", "verifiche pareti (estese)");
            voce(gb, "ver_solai", "verifiche solai");
            gb = gruppo(this.panelStrutture, "groupBoxSollecitazioni", "sollecitazioni", gb.Bottom + 5);
            voce(gb, "soll_sollxcond", "sollecitazioni per condizione di carico");
            voce(gb, "soll_sollxcomb", "sollecitazioni per combinazione di carico");
            voce(gb, "soll_scarichi_fond", "scarichi in fondazione");
            gb = gruppo(this.panelStrutture, "groupBoxImmagini", "immagini", gb.Bottom + 5);
            voce(gb, "img_bn", "immagini in bianco e nero");
            voce(gb, "opt_legenda", "legenda");
            gb = gruppo(this.panelStrutture, "groupBoxParStampa", "parametri di stampa", gb.Bottom + 5);
            this.chkStampaUnica.Name = "chkStampaUnica";
            this.chkStampaUnica.Text = "stampa su un unico file";
            this.chkStampaUnica.AutoSize = true;
            this.chkStampaUnica.Location = new System.Drawing.Point(10, 20);
            gb.Controls.Add(this.chkStampaUnica);
            gb.Height = 50;
            // 
            // panelUnioni: voci della relazione delle unioni
            // 
            this.panelUnioni.Name = "panelUnioni";
            this.panelUnioni.Location = new System.Drawing.Point(0, 0);
            this.panelUnioni.Size = new System.Drawing.Size(385, 520);
            gb = gruppo(this.panelUnioni, "groupBoxUnioni", "voci relazione unioni", 5);
            voce(gb, "legtab", "legenda tabelle");
            voce(gb, "brkpg", "nuova pagina per ogni unione");
            gb = gruppo(this.panelUnioni, "groupBoxParStampaU", "parametri di stampa", gb.Bottom + 5);
            lbl = new System.Windows.Forms.Label();
            lbl.Text = "formato stampe";
            lbl.Location = new System.Drawing.Point(10, 23);
            lbl.AutoSize = true;
            gb.Controls.Add(lbl);
            this.cboFormato.Name = "cboFormato";
            this.cboFormato.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFormato.Items.AddRange(new object[] { "standard", "margini ridotti" });
            this.cboFormato.Location = new System.Drawing.Point(200, 20);
            this.cboFormato.Width = 150;
            gb.Controls.Add(this.cboFormato);
            lbl = new System.Windows.Forms.Label();
            lbl.Text = "tabulato di verifica";
            lbl.Location = new System.Drawing.Point(10, 53);
            lbl.AutoSize = true;
            gb.Controls.Add(lbl);
            this.cboNumMaxVerifiche.Name = "cboNumMaxVerifiche";
            this.cboNumMaxVerifiche.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNumMaxVerifiche.Items.AddRange(new object[] { "Tutte", "Inviluppo" });
            this.cboNumMaxVerifiche.Location = new System.Drawing.Point(200, 50);
            this.cboNumMaxVerifiche.Width = 150;
            gb.Controls.Add(this.cboNumMaxVerifiche);
            gb.Height = 85;
            // 
            // parametri comuni e pulsanti
            // 
            lbl = new System.Windows.Forms.Label();
            lbl.Text = "piè di pagina";
            lbl.Location = new System.Drawing.Point(10, 530);
            lbl.AutoSize = true;
            this.txtFooter.Name = "txtFooter";
            this.txtFooter.Multiline = true;
            this.txtFooter.Location = new System.Drawing.Point(120, 527);
            this.txtFooter.Size = new System.Drawing.Size(255, 40);
            System.Windows.Forms.Label lbl2 = new System.Windows.Forms.Label();
            lbl2.Text = "scala immagini";
            lbl2.Location = new System.Drawing.Point(10, 580);
            lbl2.AutoSize = true;
            this.numScalaImg.Name = "numScalaImg";
            this.numScalaImg.DecimalPlaces = 2;
            this.numScalaImg.Increment = 0.1M;
            this.numScalaImg.Minimum = 0.1M;
            this.numScalaImg.Maximum = 10M;
            this.numScalaImg.Value = 1M;
            this.numScalaImg.Location = new System.Drawing.Point(120, 577);
            System.Windows.Forms.Label lbl3 = new System.Windows.Forms.Label();
            lbl3.Text = "colore testi dxf";
            lbl3.Location = new System.Drawing.Point(10, 610);
            lbl3.AutoSize = true;
            this.cboColoreTestiDxf.Name = "cboColoreTestiDxf";
            this.cboColoreTestiDxf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboColoreTestiDxf.Location = new System.Drawing.Point(120, 607);
            this.chkDxfAutoCorrect.Name = "chkDxfAutoCorrect";
            this.chkDxfAutoCorrect.Text = "correzione automatica dxf";
            this.chkDxfAutoCorrect.AutoSize = true;
            this.chkDxfAutoCorrect.Location = new System.Drawing.Point(10, 640);
            System.Windows.Forms.Label lbl4 = new System.Windows.Forms.Label();
            lbl4.Text = "num. max pareti nell'albero";
            lbl4.Location = new System.Drawing.Point(10, 673);
            lbl4.AutoSize = true;
            this.numTvPareti.Name = "numTvPareti";
            this.numTvPareti.Maximum = 100000;
            this.numTvPareti.Location = new System.Drawing.Point(200, 670);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Text = "Stampa";
            this.btnStampa.Location = new System.Drawing.Point(10, 705);
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            this.btnSalva.Name = "btnSalva";
            this.btnSalva.Text = "Salva";
            this.btnSalva.Location = new System.Drawing.Point(150, 705);
            this.btnSalva.Click += new System.EventHandler(this.btnSalva_Click);
            this.btnChiudi.Name = "btnChiudi";
            this.btnChiudi.Text = "Chiudi";
            this.btnChiudi.Location = new System.Drawing.Point(290, 705);
            this.btnChiudi.Click += new System.EventHandler(this.btnChiudi_Click);
            // 
            // frmStampa
            // 
            this.ClientSize = new System.Drawing.Size(385, 740);
            this.Controls.Add(this.panelStrutture);
            this.Controls.Add(this.panelUnioni);
            this.Controls.Add(lbl);
            this.Controls.Add(this.txtFooter);
            this.Controls.Add(lbl2);
            this.Controls.Add(this.numScalaImg);
            this.Controls.Add(lbl3);
            this.Controls.Add(this.cboColoreTestiDxf);
            this.Controls.Add(this.chkDxfAutoCorrect);
            this.Controls.Add(lbl4);
            this.Controls.Add(this.numTvPareti);
            this.Controls.Add(this.btnStampa);
            this.Controls.Add(this.btnSalva);
            this.Controls.Add(this.btnChiudi);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmStampa";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "impostazioni di stampa";
            this.Load += new System.EventHandler(this.frmStampa_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panelStrutture;
        private System.Windows.Forms.Panel panelUnioni;
        private System.Windows.Forms.CheckBox chkStampaUnica;
        private System.Windows.Forms.ComboBox cboFormato;
        private System.Windows.Forms.ComboBox cboNumMaxVerifiche;
        private System.Windows.Forms.TextBox txtFooter;
        private System.Windows.Forms.NumericUpDown numScalaImg;
        private System.Windows.Forms.ComboBox cboColoreTestiDxf;
        private System.Windows.Forms.CheckBox chkDxfAutoCorrect;
        private System.Windows.Forms.NumericUpDown numTvPareti;
        private System.Windows.Forms.Button btnStampa;
        private System.Windows.Forms.Button btnSalva;
        private System.Windows.Forms.Button btnChiudi;
    }
}
