/*
 * Shows the archive XML file as a tree: one top node per child section of the root element, and
 * one leaf per saved element, labelled by its nome_archivio attribute or else by its element name.
 * In "insert_new" mode with an element, the save button picks a section from the element's runtime
 * type and calls the element's xml_write by reflection. It then tags the result with the typed
 * name, appends it to that section, saves the file and reloads the tree.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    /// <summary>
    /// Archivio generale utente (files\Archivio_generale.xml): mostra gli elementi salvati per
    /// sezione; in modo "insert_new" salva l'elemento passato (dati da xml_write) nella sua sezione.
    /// </summary>
    public partial class frmArchivio : Form
    {
        public delegate void Communicate(string action, string tag, object obj);
        public event Communicate CommunicateEvent;

        private object elemento;
        private string mode;
        private string file_archivio = Path.Combine(Path.Combine(Application.StartupPath, "files"), "Archivio_generale.xml");

        public frmArchivio(object o_elem, string mode)
        {
            InitializeComponent();
            this.elemento = o_elem;
            this.mode = mode;
            // Saving needs "insert_new" mode and an element; the name box is enabled only when the
            // button is, so a name can be typed only when it can be saved.
            btnSalva.Enabled = (mode == "insert_new" && o_elem != null);
            txtNome.Enabled = btnSalva.Enabled;
            carica();
        }

        // sezione dell'archivio per il tipo di elemento
        private static string sezione(object o)
        {
            if (o is clUnione) return "UNIONI";
            if (o is clConnettore) return "CONNETTORI";
            if (o is clPiastra) return "PIASTRE";
            if (o is clAncorante) return "ANCORANTI";
            if (o is clParete_LogHouse) return "PARETI_TIPO_BH";
            if (o is clParete_PlatformFrame) return "PARETI_TIPO_PF";
            // Any other type gets the empty section name, which btnSalva_Click treats as not
            // archivable.
            return "";
        }

        private void carica()
        {
            TV.Nodes.Clear();
            // A missing file leaves the tree empty; saving also refuses a missing file, so nothing
            // here ever creates it.
            if (!File.Exists(file_archivio)) return;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(file_archivio);
            foreach (XmlNode sez in doc.DocumentElement.ChildNodes)
            {
                TreeNode nd = TV.Nodes.Add(sez.Name);
                foreach (XmlNode el in sez.ChildNodes)
                {
                    XmlNode nome = el.Attributes == null ? null : el.Attributes.GetNamedItem("nome_archivio");
                    nd.Nodes.Add(nome != null ? nome.Value : el.Name);
                }
            }
            TV.ExpandAll();
        }

        private void btnSalva_Click(object sender, EventArgs e)
        {
            string sez = sezione(elemento);
            // Only an overload taking XmlDocument by reference matches; a type without that exact
            // signature leaves m null and the save is refused.
            MethodInfo m = elemento.GetType().GetMethod("xml_write", new Type[] { typeof(XmlDocument).MakeByRefType() });
            if (sez == "" || m == null || txtNome.Text.Trim() == "" || !File.Exists(file_archivio))
            {
                MessageBox.Show("Impossibile salvare l'elemento nell'archivio (indicare il nome)", "archivio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(file_archivio);
            XmlNode xSez = doc.DocumentElement.SelectSingleNode(sez);
            // The section is looked up as a direct child of the root by element name; a missing
            // one is created at the end.
            if (xSez == null) xSez = doc.DocumentElement.AppendChild(doc.CreateElement(sez));
            object[] args = new object[] { doc };
            XmlNode xEl = (XmlNode)m.Invoke(elemento, args);
            // A node built in another document is deep-copied into this one, since AppendChild
            // rejects nodes owned by a different document.
            if (xEl.OwnerDocument != doc) xEl = doc.ImportNode(xEl, true);
            ((XmlElement)xEl).SetAttribute("nome_archivio", txtNome.Text.Trim());
            xSez.AppendChild(xEl);
            doc.Save(file_archivio);
            // Disabling the button stops a second click from appending another copy of the same
            // element.
            btnSalva.Enabled = false;
            carica();
        }
    }
}
