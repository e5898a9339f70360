/*
 * Lets the user choose the report items and print parameters for either the joints ("unioni") or
 * the structures ("strutture") report, and returns every choice to the caller through
 * CommunicateEvent instead of storing it. The mode follows whichever property the caller assigns
 * last: formato_stampe or stampa_num_max_verifiche select "unioni", stampa_unica selects
 * "strutture", and the default is "unioni". On load only the matching panel is shown and its check
 * boxes are ticked from voci. Salva and Stampa rebuild voci from the ticked boxes and send each
 * setting as an action/value pair, and Stampa then also sends a print request.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ixraVel
{
    /// <summary>
    /// Impostazioni di stampa della relazione di calcolo (unioni o strutture). Le voci scelte
    /// sono nel formato "|voce1||voce2|" e tornano a frmMain con CommunicateEvent.
    /// </summary>
    public partial class frmStampa : Form
    {
        /// <summary>
        /// action names the setting or command and tag carries its value as text; this form always
        /// passes null for obj.
        /// </summary>
        public delegate void Communicate(string action, string tag, object obj);
        public event Communicate CommunicateEvent;

        /// <summary>
        /// Each item code is wrapped in bars, e.g. "|i_piani||ver_solai|", so the
        /// Contains("|code|") checks match whole codes only.
        /// </summary>
        public string voci = "";
        private string modo = "unioni";
        private int _formato_stampe = 0;
        private int _stampa_num_max_verifiche = 0;
        private bool _stampa_unica = true;

        // impostati da apri_frmStampe per le unioni
        public int formato_stampe { get { return _formato_stampe; } set { _formato_stampe = value; modo = "unioni"; } }
        /// <summary>
        /// Because these setters also switch the mode, they must be assigned before the form loads.
        /// </summary>
        public int stampa_num_max_verifiche { get { return _stampa_num_max_verifiche; } set { _stampa_num_max_verifiche = value; modo = "unioni"; } }
        // impostato da apri_frmStampe per le strutture
        public bool stampa_unica { get { return _stampa_unica; } set { _stampa_unica = value; modo = "strutture"; } }

        public frmStampa()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Group box delle voci di stampa del gruppo "strutture" o "unioni".
        /// </summary>
        public List<GroupBox> List_groupbox(string gruppo)
        {
            List<GroupBox> lst = new List<GroupBox>();
            // Any group name other than "strutture" gives the joints panel.
            Panel p = (gruppo == "strutture") ? panelStrutture : panelUnioni;
            foreach (Control c in p.Controls)
                if (c is GroupBox) lst.Add((GroupBox)c);
            return lst;
        }

        /// <summary>
        /// Voci del gruppo presenti in voci ("all" = tutte le voci del gruppo).
        /// </summary>
        public string voci_get_gruppo(string gruppo, string voci)
        {
            string res = "";
            // The result follows the order of the controls, not of the input: for "unioni" and
            // voci "|brkpg||legtab|" it returns "|legtab||brkpg|".
            foreach (GroupBox gb in List_groupbox(gruppo))
                foreach (Control c in gb.Controls)
                    if (c is CheckBox && c.Tag != null && (voci == "all" || voci.Contains("|" + c.Tag.ToString() + "|")))
                        res += "|" + c.Tag.ToString() + "|";
            return res;
        }

        // voci spuntate del gruppo attivo
        private string voci_selezionate()
        {
            string res = "";
            foreach (GroupBox gb in List_groupbox(modo))
                foreach (Control c in gb.Controls)
                    if (c is CheckBox && c.Tag != null && ((CheckBox)c).Checked)
                        res += "|" + c.Tag.ToString() + "|";
            return res;
        }

        private void frmStampa_Load(object sender, EventArgs e)
        {
            panelStrutture.Visible = (modo == "strutture");
            panelUnioni.Visible = (modo == "unioni");
            // For structures with no preset list, the stored general item list is used.
            if (voci == "" && modo == "strutture" && frmMain.StampaSetting_Gen != null)
                voci = frmMain.StampaSetting_Gen.stampaPF_voci;
            foreach (GroupBox gb in List_groupbox(modo))
                foreach (Control c in gb.Controls)
                    if (c is CheckBox && c.Tag != null)
                        ((CheckBox)c).Checked = voci == "all" || voci.StartsWith("all|") || voci.Contains("|" + c.Tag.ToString() + "|");
            chkStampaUnica.Checked = _stampa_unica;
            // An index outside the list falls back to the first entry, "standard".
            cboFormato.SelectedIndex = (_formato_stampe >= 0 && _formato_stampe < cboFormato.Items.Count) ? _formato_stampe : 0;
            // Any nonzero value shows "Inviluppo".
            cboNumMaxVerifiche.SelectedIndex = (_stampa_num_max_verifiche == 0) ? 0 : 1;
            if (frmMain.Progetto != null)
            {
                cboColoreTestiDxf.Items.AddRange(frmMain.Progetto.settings.dxf_Layer_Testi_colors);
                // If the stored colour index is out of range, nothing is selected, and salva then
                // skips sending the colour.
                if (frmMain.Progetto.settings.dxf_Layer_Testi_color >= 0 && frmMain.Progetto.settings.dxf_Layer_Testi_color < cboColoreTestiDxf.Items.Count)
                    cboColoreTestiDxf.SelectedIndex = frmMain.Progetto.settings.dxf_Layer_Testi_color;
                chkDxfAutoCorrect.Checked = frmMain.Progetto.settings.dxf_auto_correct == 1;
                // The value is clamped to the control's 0..Maximum range, since NumericUpDown
                // throws when Value is outside its range.
                numTvPareti.Value = Math.Max(0, Math.Min(numTvPareti.Maximum, frmMain.Progetto.settings.tv_pareti_max_num));
            }
            if (frmMain.StampaSetting_Gen != null)
            {
                txtFooter.Text = frmMain.StampaSetting_Gen.footer_utente;
                // The stored scale is clamped to 0.1..10, so a stored 25 shows as 10.
                numScalaImg.Value = (decimal)Math.Max((double)numScalaImg.Minimum, Math.Min((double)numScalaImg.Maximum, frmMain.StampaSetting_Gen.images_scala));
            }
        }

        private void comunica(string action, string tag)
        {
            if (CommunicateEvent != null) CommunicateEvent(action, tag, null);
        }

        // invia a frmMain le impostazioni della maschera
        private void salva()
        {
            // voci is refreshed first, so that the print request sent by btnStampa_Click carries
            // the same list that was saved.
            voci = voci_selezionate();
            comunica("footer_utente", txtFooter.Text);
            // The text uses the current culture, so the receiver must parse it with the same
            // culture.
            comunica("stampa_img_scala", numScalaImg.Value.ToString(System.Globalization.CultureInfo.CurrentCulture));
            if (cboColoreTestiDxf.SelectedIndex >= 0) comunica("dxf_Layer_Testi_color", cboColoreTestiDxf.SelectedIndex.ToString());
            comunica("dxf_auto_correct", chkDxfAutoCorrect.Checked ? "1" : "0");
            comunica("tv_pareti_max_num", numTvPareti.Value.ToString());
            if (modo == "unioni")
            {
                comunica("salva_stampaU_voci", voci);
                comunica("formato_stampe", cboFormato.SelectedIndex.ToString());
                comunica("stampa_num_max_verifiche", cboNumMaxVerifiche.SelectedIndex.ToString());
            }
            else
            {
                comunica("stampa_unica", chkStampaUnica.Checked ? "1" : "0");
                comunica("stampa_PF_voci", voci);
            }
        }

        private void btnSalva_Click(object sender, EventArgs e)
        {
            salva();
            Close();
        }

        private void btnStampa_Click(object sender, EventArgs e)
        {
            salva();
            Close();
            // The print request is raised after the settings have been sent and the form has
            // closed.
            comunica(modo == "unioni" ? "stampa_rel_nodo" : "stampa_PF", voci);
        }

        private void btnChiudi_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
