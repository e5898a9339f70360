/*
 * Lets the user pick walls on screen and then run one action on them; the work itself is done by
 * the handler of CommunicateEvent. The caller must set s_option before the form loads, because
 * Load uses it to choose copy mode, which first asks for the origin wall, or one of the wall
 * operations. Each radio button reports its Tag as the selection mode, the button sends the chosen
 * items, and closing sends them again under its own action.
 */
using System;
using System.Windows.Forms;

namespace ixraVel
{
    /// <summary>
    /// Pannello per le operazioni su più pareti selezionate a video (copia dati da una parete
    /// origine, unione verticale/orizzontale, eliminazione, eliminazione carichi solaio).
    /// La selezione e le operazioni sono eseguite da frmMain.ComminicateFrm.
    /// </summary>
    public partial class frmCopy : Form
    {
        public delegate void Communicate(string action, string tag, object obj);
        public event Communicate CommunicateEvent;

        // "" o "xlam" = copia dati; "pareti_unisci_vert", "pareti_unisci_orizz",
        // "delete_carichi_solaio", "delete_elementi" = operazione sulle pareti selezionate
        public string s_option = "";

        // voci copiabili dalla parete origine (codici letti da clFunctionsGen.parete_copy_da_parete)
        private string[] voci_codici = { "parete_tipo", "ancoraggi", "connessione_solaio", "aperture" };
        /// <summary>
        /// These texts fill the checked list in this order, so index i of the list maps to
        /// voci_codici[i]; both arrays must keep the same length and order.
        /// </summary>
        private string[] voci_testi = { "tipologia parete", "ancoraggi (hold-down e angolari)", "connessione cordolo solaio-parete", "aperture" };

        public frmCopy()
        {
            InitializeComponent();
            clbVoci.Items.AddRange(voci_testi);
        }

        private bool modo_copia { get { return s_option == "" || s_option == "xlam"; } }

        private void comunica(string action, string tag)
        {
            // Without a subscriber the message is dropped; this form always passes null as the
            // object.
            if (CommunicateEvent != null) CommunicateEvent(action, tag, null);
        }

        // voci dell'operazione, ciascuna terminata da '|'
        private string voci()
        {
            // Each wall operation sends its fixed code and ignores the checked list; in copy mode
            // the codes of the checked items are joined, e.g. checking the first and last item
            // gives "parete_tipo|aperture|", and nothing checked gives "".
            if (s_option == "pareti_unisci_vert") return "unifica_pareti_vert|";
            if (s_option == "pareti_unisci_orizz") return "unifica_pareti_orizz|";
            if (s_option == "delete_carichi_solaio") return "delete_carichi_solaio|";
            if (s_option == "delete_elementi") return "delete_elementi|";
            string s = "";
            for (int i = 0; i < clbVoci.Items.Count; i++)
                if (clbVoci.GetItemChecked(i)) s += voci_codici[i] + "|";
            return s;
        }

        private void frmCopy_Load(object sender, EventArgs e)
        {
            clbVoci.Visible = modo_copia;
            rbOrigine.Visible = modo_copia;
            if (modo_copia)
            {
                this.Text = (s_option == "xlam") ? "copia dati pareti X-Lam" : "copia dati pareti";
                labelmsg.Text = "Seleziona a video la parete origine";
                // In copy mode Load leaves the run button disabled and tells the handler to start
                // picking the origin wall.
                comunica("copy_dati_paretePF", "");
                return;
            }
            if (s_option == "pareti_unisci_vert") { this.Text = "unisci pareti (verticale)"; labelmsg2.Text = "UNISCI"; }
            if (s_option == "pareti_unisci_orizz") { this.Text = "unisci pareti (orizzontale)"; labelmsg2.Text = "UNISCI"; }
            if (s_option == "delete_carichi_solaio") { this.Text = "elimina carichi solaio"; labelmsg2.Text = "ELIMINA"; }
            if (s_option == "delete_elementi") { this.Text = "elimina pareti"; labelmsg2.Text = "ELIMINA"; }
            labelmsg.Text = "Seleziona a video le pareti";
            labelmsg2.Enabled = true;
            // Setting this fires rb_CheckedChanged, so the handler receives the "select1" mode at
            // once.
            rbSelect1.Checked = true;
        }

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Checked) comunica("copy_dati_paretePF_optSelect", rb.Tag.ToString());
        }

        private void labelmsg2_Click(object sender, EventArgs e)
        {
            comunica("copy_dati_paretePF_GO", voci());
        }

        private void frmCopy_FormClosing(object sender, FormClosingEventArgs e)
        {
            comunica("close_copy_dati_paretePF", voci());
        }
    }
}
