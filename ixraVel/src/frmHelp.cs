using System;
using System.IO;
using System.Windows.Forms;

namespace ixraVel
{
    /// <summary>
    /// Finestra di guida: mostra il testo della voce di guida letto dalla cartella "help"
    /// del programma (help\codice.rtf o help\codice.txt).
    /// </summary>
    public partial class frmHelp : Form
    {
        // Id della voce della griglia che ha richiesto la guida
        public int Id = 0;

        /// <summary>
        /// cod: null oppure { codice guida, "ID-n" }.
        /// </summary>
        public frmHelp(string[] cod)
        {
            InitializeComponent();
            if (cod == null || cod.Length == 0) return;
            if (cod.Length > 1 && cod[1].StartsWith("ID-"))
                Id = clFunctionsGen.func_converti_string_to_int(cod[1].Substring(3));
            carica_help(cod[0]);
        }

        public void carica_help(string codice)
        {
            string dir = Path.Combine(Application.StartupPath, "help");
            this.Text = "guida - " + codice;
            string file = Path.Combine(dir, codice + ".rtf");
            if (File.Exists(file)) { rtbHelp.LoadFile(file); return; }
            file = Path.Combine(dir, codice + ".txt");
            if (File.Exists(file)) { rtbHelp.Text = File.ReadAllText(file); return; }
            rtbHelp.Text = "Guida non disponibile per la voce '" + codice + "'" + (Id > 0 ? " (ID " + Id + ")" : "") + ".\n\n"
                + "I manuali sono nella cartella:\n" + dir;
        }
    }
}
