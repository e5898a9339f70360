namespace ixraVel
{
    public class frmFuncGen : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private AxVDProLib5.AxVDPro VD;

        public frmFuncGen()
        {
            this.InitializeComponent();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFuncGen));
            this.VD = new AxVDProLib5.AxVDPro();
            ((System.ComponentModel.ISupportInitialize)(this.VD)).BeginInit();
            this.SuspendLayout();
            // 
            // VD
            // 
            this.VD.Enabled = true;
            this.VD.Location = new System.Drawing.Point(0, 36);
            this.VD.Name = "VD";
            this.VD.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("VD.OcxState")));
            this.VD.Size = new System.Drawing.Size(151, 167);
            this.VD.TabIndex = 0;
            // 
            // frmFuncGen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.VD);
            this.Name = "frmFuncGen";
            this.Text = "frmFuncGen";
            ((System.ComponentModel.ISupportInitialize)(this.VD)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
