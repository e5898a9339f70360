/*
 * Splash form; on load it replaces the fixed release text in the text box with release, so release
 * must be set before the form loads.
 */
using System;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmIntro : Form
    {
        public string release = "";
        public frmIntro()
        {
            InitializeComponent(); 
        }

        private void frmIntro_Load(object sender, EventArgs e)
        {
            textBox1.Lines[0] = textBox1.Lines[0].Replace("03.02.05", release);
            textBox1.Text = textBox1.Text.Replace("03.02.05", release);
        }

    }
}
