namespace velroVia
{
    partial class Form1
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.testDbToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verticaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.orizzontaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trussToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traveAppoggioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traveAppoggioAcciaioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testaCapriataEyeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvaFileDatiCsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testBriefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.validation1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.test1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.test2mensola2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.capriata1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.varieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.structBinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importa3DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disegnaEsempioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancellaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer_Model3D = new System.Windows.Forms.SplitContainer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.salvaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redrawToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PB1 = new System.Windows.Forms.PictureBox();
            this.splitContainer_model2D = new System.Windows.Forms.SplitContainer();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.splitContainerTV_PG = new System.Windows.Forms.SplitContainer();
            this.trave3AppoggiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Model3D)).BeginInit();
            this.splitContainer_Model3D.Panel1.SuspendLayout();
            this.splitContainer_Model3D.Panel2.SuspendLayout();
            this.splitContainer_Model3D.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.menuStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_model2D)).BeginInit();
            this.splitContainer_model2D.Panel2.SuspendLayout();
            this.splitContainer_model2D.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTV_PG)).BeginInit();
            this.splitContainerTV_PG.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testDbToolStripMenuItem,
            this.salvaFileDatiCsvToolStripMenuItem,
            this.testBriefToolStripMenuItem,
            this.varieToolStripMenuItem,
            this.wBToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1072, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // testDbToolStripMenuItem
            // 
            this.testDbToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.verticaleToolStripMenuItem,
            this.orizzontaleToolStripMenuItem,
            this.trussToolStripMenuItem,
            this.traveAppoggioToolStripMenuItem,
            this.traveAppoggioAcciaioToolStripMenuItem,
            this.testaCapriataEyeToolStripMenuItem});
            this.testDbToolStripMenuItem.Name = "testDbToolStripMenuItem";
            this.testDbToolStripMenuItem.Size = new System.Drawing.Size(92, 20);
            this.testDbToolStripMenuItem.Text = "test capriata 1";
            this.testDbToolStripMenuItem.Click += new System.EventHandler(this.testDbToolStripMenuItem_Click);
            // 
            // verticaleToolStripMenuItem
            // 
            this.verticaleToolStripMenuItem.Name = "verticaleToolStripMenuItem";
            this.verticaleToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.verticaleToolStripMenuItem.Text = "verticale";
            this.verticaleToolStripMenuItem.Click += new System.EventHandler(this.verticaleToolStripMenuItem_Click);
            // 
            // orizzontaleToolStripMenuItem
            // 
            this.orizzontaleToolStripMenuItem.Name = "orizzontaleToolStripMenuItem";
            this.orizzontaleToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.orizzontaleToolStripMenuItem.Text = "orizzontale";
            this.orizzontaleToolStripMenuItem.Click += new System.EventHandler(this.orizzontaleToolStripMenuItem_Click);
            // 
            // trussToolStripMenuItem
            // 
            this.trussToolStripMenuItem.Name = "trussToolStripMenuItem";
            this.trussToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.trussToolStripMenuItem.Text = "Truss";
            // 
            // traveAppoggioToolStripMenuItem
            // 
            this.traveAppoggioToolStripMenuItem.Name = "traveAppoggioToolStripMenuItem";
            this.traveAppoggioToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.traveAppoggioToolStripMenuItem.Text = "trave appoggio legno";
            this.traveAppoggioToolStripMenuItem.Click += new System.EventHandler(this.traveAppoggioToolStripMenuItem_Click);
            // 
            // traveAppoggioAcciaioToolStripMenuItem
            // 
            this.traveAppoggioAcciaioToolStripMenuItem.Name = "traveAppoggioAcciaioToolStripMenuItem";
            this.traveAppoggioAcciaioToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.traveAppoggioAcciaioToolStripMenuItem.Text = "trave appoggio acciaio";
            // 
            // testaCapriataEyeToolStripMenuItem
            // 
            this.testaCapriataEyeToolStripMenuItem.Name = "testaCapriataEyeToolStripMenuItem";
            this.testaCapriataEyeToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.testaCapriataEyeToolStripMenuItem.Text = "testa capriata Eye";
            // 
            // salvaFileDatiCsvToolStripMenuItem
            // 
            this.salvaFileDatiCsvToolStripMenuItem.Name = "salvaFileDatiCsvToolStripMenuItem";
            this.salvaFileDatiCsvToolStripMenuItem.Size = new System.Drawing.Size(108, 20);
            this.salvaFileDatiCsvToolStripMenuItem.Text = "Salva file dati csv";
            this.salvaFileDatiCsvToolStripMenuItem.Click += new System.EventHandler(this.salvaFileDatiCsvToolStripMenuItem_Click);
            // 
            // testBriefToolStripMenuItem
            // 
            this.testBriefToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.validation1ToolStripMenuItem,
            this.test1ToolStripMenuItem,
            this.test2mensola2ToolStripMenuItem,
            this.capriata1ToolStripMenuItem,
            this.trave3AppoggiToolStripMenuItem});
            this.testBriefToolStripMenuItem.Name = "testBriefToolStripMenuItem";
            this.testBriefToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.testBriefToolStripMenuItem.Text = "test Brief";
            // 
            // validation1ToolStripMenuItem
            // 
            this.validation1ToolStripMenuItem.Name = "validation1ToolStripMenuItem";
            this.validation1ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.validation1ToolStripMenuItem.Text = "Validation 1";
            this.validation1ToolStripMenuItem.Click += new System.EventHandler(this.validation1ToolStripMenuItem_Click);
            // 
            // test1ToolStripMenuItem
            // 
            this.test1ToolStripMenuItem.Name = "test1ToolStripMenuItem";
            this.test1ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.test1ToolStripMenuItem.Text = "test 1";
            this.test1ToolStripMenuItem.Click += new System.EventHandler(this.test1ToolStripMenuItem_Click);
            // 
            // test2mensola2ToolStripMenuItem
            // 
            this.test2mensola2ToolStripMenuItem.Name = "test2mensola2ToolStripMenuItem";
            this.test2mensola2ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.test2mensola2ToolStripMenuItem.Text = "test 2 (mensola 2)";
            this.test2mensola2ToolStripMenuItem.Click += new System.EventHandler(this.test2mensola2ToolStripMenuItem_Click);
            // 
            // capriata1ToolStripMenuItem
            // 
            this.capriata1ToolStripMenuItem.Name = "capriata1ToolStripMenuItem";
            this.capriata1ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.capriata1ToolStripMenuItem.Text = "capriata 1";
            this.capriata1ToolStripMenuItem.Click += new System.EventHandler(this.capriata1ToolStripMenuItem_Click);
            // 
            // varieToolStripMenuItem
            // 
            this.varieToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.structBinToolStripMenuItem,
            this.importa3DToolStripMenuItem,
            this.disegnaEsempioToolStripMenuItem,
            this.cancellaToolStripMenuItem});
            this.varieToolStripMenuItem.Name = "varieToolStripMenuItem";
            this.varieToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.varieToolStripMenuItem.Text = "varie";
            // 
            // structBinToolStripMenuItem
            // 
            this.structBinToolStripMenuItem.Name = "structBinToolStripMenuItem";
            this.structBinToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.structBinToolStripMenuItem.Text = "struct bin";
            this.structBinToolStripMenuItem.Click += new System.EventHandler(this.structBinToolStripMenuItem_Click);
            // 
            // importa3DToolStripMenuItem
            // 
            this.importa3DToolStripMenuItem.Name = "importa3DToolStripMenuItem";
            this.importa3DToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.importa3DToolStripMenuItem.Text = "importa 3D";
            this.importa3DToolStripMenuItem.Click += new System.EventHandler(this.importa3DToolStripMenuItem_Click);
            // 
            // disegnaEsempioToolStripMenuItem
            // 
            this.disegnaEsempioToolStripMenuItem.Name = "disegnaEsempioToolStripMenuItem";
            this.disegnaEsempioToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.disegnaEsempioToolStripMenuItem.Text = "disegna esempio";
            this.disegnaEsempioToolStripMenuItem.Click += new System.EventHandler(this.disegnaEsempioToolStripMenuItem_Click);
            // 
            // cancellaToolStripMenuItem
            // 
            this.cancellaToolStripMenuItem.Name = "cancellaToolStripMenuItem";
            this.cancellaToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.cancellaToolStripMenuItem.Text = "cancella";
            this.cancellaToolStripMenuItem.Click += new System.EventHandler(this.cancellaToolStripMenuItem_Click);
            // 
            // wBToolStripMenuItem
            // 
            this.wBToolStripMenuItem.Name = "wBToolStripMenuItem";
            this.wBToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.wBToolStripMenuItem.Text = "WB";
            this.wBToolStripMenuItem.Click += new System.EventHandler(this.wBToolStripMenuItem_Click);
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
            this.splitContainer1.Panel2.Controls.Add(this.splitContainerTV_PG);
            this.splitContainer1.Size = new System.Drawing.Size(1072, 637);
            this.splitContainer1.SplitterDistance = 946;
            this.splitContainer1.TabIndex = 4;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer_Model3D);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer_model2D);
            this.splitContainer2.Size = new System.Drawing.Size(946, 637);
            this.splitContainer2.SplitterDistance = 746;
            this.splitContainer2.TabIndex = 0;
            // 
            // splitContainer_Model3D
            // 
            this.splitContainer_Model3D.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Model3D.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_Model3D.Name = "splitContainer_Model3D";
            this.splitContainer_Model3D.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer_Model3D.Panel1
            // 
            this.splitContainer_Model3D.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer_Model3D.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainer_Model3D.Panel1.Controls.Add(this.menuStrip2);
            this.splitContainer_Model3D.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer_Model3D_Panel1_Paint);
            // 
            // splitContainer_Model3D.Panel2
            // 
            this.splitContainer_Model3D.Panel2.Controls.Add(this.PB1);
            this.splitContainer_Model3D.Size = new System.Drawing.Size(746, 637);
            this.splitContainer_Model3D.SplitterDistance = 484;
            this.splitContainer_Model3D.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(746, 460);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // menuStrip2
            // 
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.salvaToolStripMenuItem,
            this.redrawToolStripMenuItem});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Size = new System.Drawing.Size(746, 24);
            this.menuStrip2.TabIndex = 1;
            this.menuStrip2.Text = "menuStrip2";
            // 
            // salvaToolStripMenuItem
            // 
            this.salvaToolStripMenuItem.Name = "salvaToolStripMenuItem";
            this.salvaToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.salvaToolStripMenuItem.Text = "salva";
            // 
            // redrawToolStripMenuItem
            // 
            this.redrawToolStripMenuItem.Name = "redrawToolStripMenuItem";
            this.redrawToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.redrawToolStripMenuItem.Text = "redraw";
            // 
            // PB1
            // 
            this.PB1.BackColor = System.Drawing.Color.White;
            this.PB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PB1.Location = new System.Drawing.Point(0, 0);
            this.PB1.Name = "PB1";
            this.PB1.Size = new System.Drawing.Size(746, 149);
            this.PB1.TabIndex = 0;
            this.PB1.TabStop = false;
            this.PB1.Click += new System.EventHandler(this.PB1_Click);
            this.PB1.Resize += new System.EventHandler(this.PB1_Resize);
            // 
            // splitContainer_model2D
            // 
            this.splitContainer_model2D.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_model2D.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_model2D.Name = "splitContainer_model2D";
            this.splitContainer_model2D.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer_model2D.Panel2
            // 
            this.splitContainer_model2D.Panel2.Controls.Add(this.richTextBox1);
            this.splitContainer_model2D.Size = new System.Drawing.Size(196, 637);
            this.splitContainer_model2D.SplitterDistance = 482;
            this.splitContainer_model2D.TabIndex = 1;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(196, 151);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // splitContainerTV_PG
            // 
            this.splitContainerTV_PG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTV_PG.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTV_PG.Name = "splitContainerTV_PG";
            this.splitContainerTV_PG.Size = new System.Drawing.Size(122, 637);
            this.splitContainerTV_PG.SplitterDistance = 93;
            this.splitContainerTV_PG.TabIndex = 0;
            // 
            // trave3AppoggiToolStripMenuItem
            // 
            this.trave3AppoggiToolStripMenuItem.Name = "trave3AppoggiToolStripMenuItem";
            this.trave3AppoggiToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.trave3AppoggiToolStripMenuItem.Text = "trave 3 appoggi";
            this.trave3AppoggiToolStripMenuItem.Click += new System.EventHandler(this.trave3AppoggiToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1072, 661);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "kipSolver";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer_Model3D.Panel1.ResumeLayout(false);
            this.splitContainer_Model3D.Panel1.PerformLayout();
            this.splitContainer_Model3D.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Model3D)).EndInit();
            this.splitContainer_Model3D.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB1)).EndInit();
            this.splitContainer_model2D.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_model2D)).EndInit();
            this.splitContainer_model2D.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTV_PG)).EndInit();
            this.splitContainerTV_PG.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem testDbToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer_Model3D;
        private System.Windows.Forms.SplitContainer splitContainerTV_PG;
        private System.Windows.Forms.SplitContainer splitContainer_model2D;
        private System.Windows.Forms.ToolStripMenuItem verticaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem orizzontaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trussToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem traveAppoggioToolStripMenuItem;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.ToolStripMenuItem traveAppoggioAcciaioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem salvaFileDatiCsvToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testBriefToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem validation1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testaCapriataEyeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem varieToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem structBinToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem test1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem test2mensola2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem capriata1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importa3DToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disegnaEsempioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancellaToolStripMenuItem;
        private System.Windows.Forms.PictureBox PB1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem salvaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redrawToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trave3AppoggiToolStripMenuItem;
    }
}
