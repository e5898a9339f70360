using System;
using System.Windows.Forms;

namespace ixraVel
{
    /// <summary>
    /// Login e registrazione per la licenza ON-LINE. Il servizio di licenza ON-LINE non è
    /// raggiungibile: la richiesta è sempre rifiutata, nessuna licenza viene attivata e il
    /// programma resta nella versione attiva (free senza licenza). La licenza OFF-LINE si legge
    /// dal menu 'Licenza'. "post_login" non viene mai inviato da questa maschera.
    /// </summary>
    public partial class frmLogin : Form
    {
        public delegate void Communicate(string action, string tag, object obj);
        public event Communicate CommunicateEvent;

        // "login" oppure "registrazione"
        public string mode = "login";

        public frmLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Imposta la maschera per la registrazione di un nuovo utente.
        /// </summary>
        public void form_registra()
        {
            mode = "registrazione";
            this.Text = "registrazione utente";
            lblNome.Visible = true;
            txtNome.Visible = true;
            btnAccedi.Text = "registrati";
        }

        private void btnAccedi_Click(object sender, EventArgs e)
        {
            if (txtUtente.Text.Trim() == "" || (mode == "login" && txtPassword.Text == ""))
            {
                MessageBox.Show("Inserire utente e password", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string msg = "Il servizio di licenza ON-LINE non è raggiungibile: ";
            msg += (mode == "registrazione") ? "la registrazione non è stata effettuata." : "login non effettuato.";
            msg += "\n\nIl programma resta nella versione attuale.\nPer attivare una licenza OFF-LINE usare il menu 'Licenza'.";
            MessageBox.Show(msg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            txtPassword.Text = "";
        }

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
