/*
 * Edits seven dxf text heights: the rows are loaded from the open project's settings, and OK
 * writes the values to both those settings and the config object the form was given.
 */
using System;
using System.Windows.Forms;

namespace ixraVel
{
    /// <summary>
    /// Impostazioni grafiche: altezze dei testi dei disegni dxf, scritte con "OK" in
    /// Progetto.settings (lette dalle procedure di disegno) e nelle impostazioni del programma
    /// (config: scritte nel file di configurazione da file_salva_config).
    /// </summary>
    public partial class frmSettings : Form
    {
        /// <summary>
        /// The second target of OK, passed in by the caller; Load reads only the project's
        /// settings.
        /// </summary>
        private clSetting config;

        public frmSettings(clSetting config)
        {
            InitializeComponent();
            this.config = config;
        }

        private void frmSettings_Load(object sender, EventArgs e)
        {
            clSetting s = frmMain.Progetto.settings;
            valore(numH1main, s.dxf_text_H1_main); valore(numH2main, s.dxf_text_H2_main);
            valore(numH3main, s.dxf_text_H3_main); valore(numH4main, s.dxf_text_H4_main);
            valore(numH1sec, s.dxf_text_H1_sec); valore(numH2sec, s.dxf_text_H2_sec);
            valore(numH3sec, s.dxf_text_H3_sec);
        }

        private static void valore(NumericUpDown n, double v)
        {
            // Clamps to the control's range (0 to 10000, as numero sets it), because a Value
            // outside that range throws.
            n.Value = (decimal)Math.Max((double)n.Minimum, Math.Min((double)n.Maximum, v));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both objects get the same values; closing without OK changes neither.
            foreach (clSetting s in new[] { frmMain.Progetto.settings, config })
            {
                s.dxf_text_H1_main = (double)numH1main.Value; s.dxf_text_H2_main = (double)numH2main.Value;
                s.dxf_text_H3_main = (double)numH3main.Value; s.dxf_text_H4_main = (double)numH4main.Value;
                s.dxf_text_H1_sec = (double)numH1sec.Value; s.dxf_text_H2_sec = (double)numH2sec.Value;
                s.dxf_text_H3_sec = (double)numH3sec.Value;
            }
            Close();
        }

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
