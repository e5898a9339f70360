/*
 * Imports the timber members of a JASP project into the project's aste_legno list. The single
 * method reads the XML file named by xmlFileDatiSwGen, takes its last top-level node as the data
 * root and checks that the expected sections are present. If data are missing, or the project's
 * import type is not 8, it offers to open the import form and stops. Otherwise it clears any
 * existing timber members, rebuilds floors and grid lines in struttura_platformframe, and builds
 * one clTrave per qualifying asta element, with coordinates scaled by each section's UM attribute.
 * On success it saves a copy of the data, runs the timber checks on all members and redraws them
 * in VD2 using the three view strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.XPath;


namespace ixraVel
{
    public partial class frmMain : Form
    {
        

       

        #region Proprietà globali
        /// <summary>
        /// View commands sent to VD2.CommandAction at the end of the import: Vis3D and VisRender go
        /// to View3D, VisZoom goes to Zoom. Before use, a Vis3D of "VROT" is rewritten to "VISW".
        /// </summary>
        internal String VisRender = "VRENDER = 8";
        internal String Vis3D = "VISA";
        internal String VisZoom = "X";
        #endregion

        /// <summary>
        /// Path of the XML input file read by the import. While it is empty, File.Exists returns
        /// false, so the import only asks the user to read the data first.
        /// </summary>
        public String xmlFileDatiSwGen = "";


        /// <summary>
        /// The file name is relative, so the copy of the imported data is written to the process's
        /// current working directory.
        /// </summary>
        public static string fileXML_DatiVerificaAsteLegno = "DatiVerificaAsteLegno.xml";










        #region Import da altre applicazioni

        /// <summary>
        /// Importa da Jasp la sottostruttura in legno nella tabella aste_legno del progetto.
        /// </summary>
        private bool importa_substruttura_JASP(string action = "")
        {
            DialogResult rr;
            string ss, messaggio, msg;



            String fileName = xmlFileDatiSwGen;
            XmlDocument xmldoc = new XmlDocument();
            XmlNode root, nd;
            // DATI stays null when the file is missing. That path always returns at the prompt
            // below, before DATI is used.
            XmlNode DATI = null;
            double x, y, z, k;
            int num, fiss_num;
            clPiano _Piano = null;
            clTrave _asta = null;
            clFilo _filo = null;

            messaggio = "";
            if (!File.Exists(fileName))
            {
                messaggio = "Attenzione! non è stato caricato il file dei dati di input del progetto JASP";
            }
            else
            {
                xmldoc.Load(fileName);

                if (xmldoc.ChildNodes.Count < 1 & messaggio == "")
                {
                    messaggio = "Attenzione! Non sono stati letti i dati di input del progetto JASP. ";
                }
                else
                {
                    // The last top-level node is used as the data root, which skips a leading XML
                    // declaration or comment.
                    DATI = xmldoc.ChildNodes[xmldoc.ChildNodes.Count - 1];
                    msg = "";
                    // Each required section that is absent adds one line to msg.
                    // FAMIGLIE_COMBINAZIONI is looked up but adds nothing, and NODI3D is not
                    // checked here; it is read further down.
                    XmlNode nn = DATI.SelectSingleNode("CONDIZIONI_CARICO"); if (nn == null) { msg = msg + " - azioni di carico \n"; }
                    nn = DATI.SelectSingleNode("ARCHIVIO_MATERIALI"); if (nn == null) { msg = msg + " - archivio materiali \n"; }
                    nn = DATI.SelectSingleNode("ARCHIVIO_SEZIONI"); if (nn == null) { msg = msg + " - archivio sezioni \n"; }
                    nn = DATI.SelectSingleNode("FILI_FISSI"); if (nn == null) { msg = msg + " - fili fissi \n"; }
                    nn = DATI.SelectSingleNode("PIANI"); if (nn == null) { msg = msg + " - piani \n"; }
                    nn = DATI.SelectSingleNode("ASTE"); if (nn == null) { msg = msg + " - dati input travi e pilastri in legno \n"; }
                    nn = DATI.SelectSingleNode("FAMIGLIE_COMBINAZIONI");
                    nn = DATI.SelectSingleNode("COMBINAZIONI_CALCOLO"); if (nn == null) { msg = msg + " - combinazioni di calcolo \n"; }
                    // The missing sections are also shown in RTB_verifica. A non-empty messaggio
                    // forces the prompt below.
                    if (msg != "")
                    {
                        messaggio = "Nelle stampe csv del progetto Jasp mancano i seguenti dati :\n" + msg;
                        RTB_verifica.Text = "Dati stampe mancanti :\n\n" + msg;
                    }
                }
            }

            // Import type 8 marks data already read from a JASP project. Any other type, or any
            // problem found above, leads to this prompt. Both answers return false; OK first opens
            // the import form with "import_JASP", so the import itself does not go on in this
            // call.
            if (Progetto.stampe_import_tipo != 8 | messaggio != "")
            {
                ss = "Per importare le sotto-struttura in legno da un progetto JASP";
                ss = ss + " occorre prima effettuare la lettura dei dati del progetto.\n";
                // The generic "read the data first" text is used only when no specific problem was
                // found.
                if (messaggio == "")
                {
                    messaggio = ss;
                }
                messaggio = messaggio + "\n Vuoi procedere con la lettura dei dati dalle stampe del progetto JASP?";
                rr = MessageBox.Show(messaggio, "import dati JASP", MessageBoxButtons.OKCancel);
                if (rr == DialogResult.Cancel)
                {
                    return false;
                }
                else
                {
                    frmImportCDS_Show("import_JASP");
                    return false;
                }
            }
            else
            {
                // With action "ask", Yes opens the import form and then continues with the DATI
                // read above, No continues directly, and Cancel aborts. Without "ask", the loaded
                // data are used with no question.
                if (Progetto.stampe_import_tipo == 8 & messaggio == "" & action == "ask")
                {
                    messaggio = "Vuoi aggiornare i dati importati dal progetto JASP (SI) o utilizzare quelli già caricati precedentemente (NO)?";
                    rr = MessageBox.Show(messaggio, "import dati JASP", MessageBoxButtons.YesNoCancel);
                    if (rr == DialogResult.Cancel)
                    {
                        return false;
                    }
                    else
                    {
                        if (rr == DialogResult.Yes)
                        {
                            frmImportCDS_Show("import_JASP");
                        }
                    }
                }

            }

            messaggio = "";
            // The import replaces existing members rather than merging with them. After
            // confirmation, all timber members are cleared and both views, the text box and the
            // global mode are reset before any data are read.
            if (aste_legno.Count > 0)
            {
                messaggio = "Attenzione! Tutte le aste già presenti nel progetto Legno verranno eliminate. ";
                messaggio = messaggio + "Vuoi proseguire con l'import della sotto-struttura dal progetto JASP?";
                rr = MessageBox.Show(messaggio, "warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (rr == DialogResult.Cancel)
                {
                    return false;
                }


                // Leaves no member selected.
                asta_legno_glob = new clTrave();
                asta_legno_glob = null;
                aste_legno.Clear();
                clear_VD1();
                clear_VD2();
                imposta_RTB("", "wb", true);
                imposta_global_mode("aste_legno");


            }

            // The frame structure is created on first use and initialised from Progetto on every
            // import, before floors and grid lines are added.
            if (struttura_platformframe == null)
            { struttura_platformframe = new clStruttura_platform_frame(); }
            struttura_platformframe.inizializza(ref Progetto);

            // errore starts true and is cleared only on the last line of the try, so any exception
            // leaves it set. Each block then replaces struttura_platformframe with an empty one
            // and returns false. Members cleared above stay cleared.
            bool errore = true;
            try
            {
                root = DATI.SelectSingleNode("PIANI");
                msg = root.Attributes.GetNamedItem("UM").Value.ToLower();
                // The factor scales to millimetres from the UM attribute: "m" gives 1000, "cm"
                // gives 10, anything else gives 1. For example, UM="m" and z="3.2" give a floor
                // level of 3200. A missing UM throws and aborts the import.
                k = 1;
                if (msg == "m") { k = 1000; }
                if (msg == "cm") { k = 10; }
                foreach (XmlNode item in root.SelectNodes("piano"))
                {
                    num = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("numero").Value);
                    z = clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("z").Value);
                    // A floor with the same number already in Piani is removed first. The imported
                    // floor replaces it, so the last duplicate in the file wins.
                    _Piano = clFunctionsGen.func_Find_piano("", num, ref struttura_platformframe.Piani);
                    if (_Piano != null)
                    {
                        struttura_platformframe.Piani.Remove(_Piano);
                    }
                    _Piano = new clPiano();
                    _Piano.numero = num;
                    // Ground level and foundation level get the same scaled z. Member Z
                    // coordinates further down use h_fond.
                    _Piano.h_campagna = z * k;
                    _Piano.h_fond = z * k;
                    struttura_platformframe.Piani.Add(_Piano);
                }
                // Runs once, after every floor has been added.
                struttura_platformframe.calcola_h_interpiani();
                errore = false;
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile importare correttamente i dati dei piani:\n" + err.Message);
            }
            if (errore == true)
            {
                struttura_platformframe = new clStruttura_platform_frame();
                return false;
            }

            errore = true;
            try
            {
                root = DATI.SelectSingleNode("FILI_FISSI");
                msg = root.Attributes.GetNamedItem("UM").Value.ToLower();
                k = 1;
                if (msg == "m") { k = 1000; }
                if (msg == "cm") { k = 10; }
                foreach (XmlNode item in root.SelectNodes("filofisso"))
                {
                    num = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("numero").Value);
                    x = clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("X").Value);
                    y = clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("Y").Value);
                    // As with floors, an existing grid line with the same number is replaced.
                    _filo = clFunctionsGen.func_Find_filofisso("", num, ref struttura_platformframe.Fili);
                    if (_filo != null)
                    {
                        struttura_platformframe.Fili.Remove(_filo);
                    }
                    _filo = new clFilo();
                    _filo.numero = num;
                    // X and Y use the FILI_FISSI unit, so with UM="cm" a value of 250 becomes
                    // 2500.
                    _filo.x = x * k;
                    _filo.y = y * k;
                    struttura_platformframe.Fili.Add(_filo);
                }
                errore = false;
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile importare correttamente i dati dei fili fissi:\n" + err.Message);
            }
            if (errore == true)
            {
                struttura_platformframe = new clStruttura_platform_frame();
                return false;
            }


            errore = true;
            try
            {
                // Nothing is stored from NODI3D here, because the loop exits at once. The block
                // only requires NODI3D and its UM attribute to exist; otherwise the exception
                // aborts the import. Node data are read per member further down by XPath.
                root = DATI.SelectSingleNode("NODI3D");
                msg = root.Attributes.GetNamedItem("UM").Value.ToLower();
                k = 1;
                if (msg == "m") { k = 1000; }
                if (msg == "cm") { k = 10; }
                foreach (XmlNode item in root.SelectNodes("nodo"))
                {
                    break;
                }
                errore = false;
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile importare correttamente i dati dei nodi:\n" + err.Message);
            }
            if (errore == true)
            {
                struttura_platformframe = new clStruttura_platform_frame();
                return false;
            }

            errore = true;
            try
            {
                // A member is added only when every lookup succeeds: start and end floor, both
                // grid lines, a sezione attribute, a section with b, h, mat_num and descrizione, and a
                // material of tipo "legno" with a classe. If any of these is missing, the member
                // is skipped with no message.
                root = DATI.SelectSingleNode("ASTE");
                // All member offsets use this ASTE unit, including the dz values taken from NODI3D
                // nodes.
                msg = root.Attributes.GetNamedItem("UM").Value.ToLower();
                k = 1;
                if (msg == "m") { k = 1000; }
                if (msg == "cm") { k = 10; }
                _Piano = null;
                foreach (XmlNode item in root.SelectNodes("asta"))
                {
                    _asta = new clTrave();
                    ss = item.Attributes.GetNamedItem("tipo").Value;
                    // Any other tipo value leaves clTrave's default tipo, but the text is still
                    // used for descrizione and nome.
                    if (ss == "pilastro") { _asta.tipo = 1; }
                    if (ss == "trave") { _asta.tipo = 0; }
                    _asta.descrizione = ss;

                    num = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("numero").Value);
                    // numero is kept only as the 2D reference. asta_numero becomes both the 3D
                    // reference and the member number.
                    _asta.CDS_asta2D_num = num.ToString();

                    num = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("asta_numero").Value);
                    _asta.CDS_asta3D_num = num.ToString();
                    _asta.numero = num;

                    // The attributes piano, piano_fin, filo_in, filo_fin, dxi and dyi are read
                    // without a null check. An absent one throws and aborts the whole import
                    // instead of skipping the member.
                    fiss_num = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("piano").Value);
                    _Piano = clFunctionsGen.func_Find_piano("", fiss_num, ref struttura_platformframe.Piani);
                    if (_Piano != null)
                    {
                        _asta.piano = _Piano.numero;
                        fiss_num = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("piano_fin").Value);
                        clPiano PianoFin = clFunctionsGen.func_Find_piano("", fiss_num, ref struttura_platformframe.Piani);
                        if (PianoFin != null)
                        {
                            fiss_num = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("filo_in").Value);
                            _asta.filo_in = clFunctionsGen.func_Find_filofisso("", fiss_num, ref struttura_platformframe.Fili);
                            if (_asta.filo_in != null)
                            {
                                fiss_num = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("filo_fin").Value);
                                _asta.filo_fin = clFunctionsGen.func_Find_filofisso("", fiss_num, ref struttura_platformframe.Fili);
                                if (_asta.filo_fin != null)
                                {
                                    // For example, tipo "trave", asta_numero 12, numero 5 and
                                    // piano 2 give nome "trave 12" and descrizione "trave 5 piano
                                    // 2".
                                    _asta.nome = _asta.descrizione + " " + _asta.numero.ToString();
                                    _asta.descrizione = _asta.descrizione + " " + _asta.CDS_asta2D_num + " piano " + _asta.piano.ToString();
                                    if (item.Attributes.GetNamedItem("Nodo_in") != null)
                                    {
                                        fiss_num = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("Nodo_in").Value);
                                        _asta.nodo3D_in.numero = fiss_num;
                                    }
                                    if (item.Attributes.GetNamedItem("Nodo_fin") != null)
                                    {
                                        fiss_num = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("Nodo_fin").Value);
                                        _asta.nodo3D_fin.numero = fiss_num;
                                    }
                                    x = k * clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("dxi").Value);
                                    y = k * clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("dyi").Value);
                                    z = 0;
                                    // dz and dzf start from the dz of the NODI3D node that matches
                                    // the floor and grid line at each end, and the member's own
                                    // dzi and dzf are then added. For example, with UM="m", node
                                    // dz 0.1 and dzi 0.05 give dz = 100 + 50 = 150.
                                    double dz = 0, dzf = 0;
                                    nd = DATI.SelectSingleNode("NODI3D/nodo[@piano='" + _Piano.numero.ToString() + "' and @filo='" + _asta.filo_in.numero.ToString() + "']");
                                    if (nd != null)
                                    {
                                        if (nd.Attributes.GetNamedItem("dz") != null)
                                        { dz = k * clFunctionsGen.func_converti_string_to_db(nd.Attributes.GetNamedItem("dz").Value); }
                                    }
                                    nd = DATI.SelectSingleNode("NODI3D/nodo[@piano='" + PianoFin.numero.ToString() + "' and @filo='" + _asta.filo_fin.numero.ToString() + "']");
                                    if (nd != null)
                                    {
                                        if (nd.Attributes.GetNamedItem("dz") != null)
                                        { dzf = k * clFunctionsGen.func_converti_string_to_db(nd.Attributes.GetNamedItem("dz").Value); }
                                    }
                                    if (item.Attributes.GetNamedItem("dzi") != null)
                                    {
                                        dz = dz + k * clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("dzi").Value);
                                    }
                                    if (item.Attributes.GetNamedItem("dzf") != null)
                                    {
                                        dzf = dzf + k * clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("dzf").Value);
                                    }
                                    // The start point is the start grid line position plus the
                                    // scaled offset, at the start floor's h_fond raised by dz.
                                    _asta.Pin = new double[] { _asta.filo_in.x + x, _asta.filo_in.y + y, _Piano.h_fond + dz };
                                    _asta.scostamenti_z_sup[0] = dz;
                                    _asta.scostamenti_z_sup[1] = dzf;
                                    // When dxf or dyf is absent, x and y keep the start offsets,
                                    // so the end point is shifted by the same amount as the start
                                    // point.
                                    if (item.Attributes.GetNamedItem("dxf") != null)
                                    {
                                        x = k * clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("dxf").Value);
                                    }
                                    if (item.Attributes.GetNamedItem("dyf") != null)
                                    {
                                        y = k * clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("dyf").Value);
                                    }
                                    z = 0;
                                    nd = DATI.SelectSingleNode("NODI3D/nodo[@piano='" + PianoFin.numero.ToString() + "' and @filo='" + _asta.filo_fin.numero.ToString() + "']");
                                    // The end point uses the end grid line, the end floor's h_fond
                                    // and dzf.
                                    _asta.Pfin = new double[] { _asta.filo_fin.x + x, _asta.filo_fin.y + y, PianoFin.h_fond + dzf };

                                    if (item.Attributes.GetNamedItem("sezione") != null)
                                    {
                                        if (item.Attributes.GetNamedItem("Rot") != null)
                                        {
                                            // Rot is stored as read, without the unit factor.
                                            _asta.Rz = clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("Rot").Value);
                                        }
                                        ss = item.Attributes.GetNamedItem("sezione").Value;
                                        // The section number goes into the XPath as text, so it
                                        // must match the numero attribute string exactly.
                                        nd = DATI.SelectSingleNode("ARCHIVIO_SEZIONI/sezione[@numero='" + ss + "']");
                                        if (nd != null)
                                        {
                                            if (nd.Attributes.GetNamedItem("b") != null & nd.Attributes.GetNamedItem("h") != null)
                                            {
                                                if (nd.Attributes.GetNamedItem("mat_num") != null)
                                                {
                                                    if (nd.Attributes.GetNamedItem("descrizione") != null)
                                                    {
                                                        if (ss == "8") { _asta.sez_numero = clFunctionsGen.func_converti_string_to_int(ss); }
                                                        _asta.sez_numero = clFunctionsGen.func_converti_string_to_int(ss);
                                                        _asta.CDS_sezione_num = _asta.sez_numero.ToString();
                                                        _asta.CDS_sezione_sigla = nd.Attributes.GetNamedItem("descrizione").Value;
                                                        _asta.CDS_mat_num = nd.Attributes.GetNamedItem("mat_num").Value;
                                                        // b and h are stored as read, without the unit
                                                        // factor k.
                                                        _asta.b = clFunctionsGen.func_converti_string_to_db(nd.Attributes.GetNamedItem("b").Value);
                                                        _asta.h = clFunctionsGen.func_converti_string_to_db(nd.Attributes.GetNamedItem("h").Value);

                                                        // The length comes from calcola_dist_2pti on the two
                                                        // end points, rounded to 0 decimals.
                                                        _asta.L = clFunctionsGen.calcola_dist_2pti(_asta.Pin, _asta.Pfin);
                                                        _asta.L = Math.Round(_asta.L, 0);
                                                        // A section service class is stored on the member
                                                        // only if it lies in 1 to 3. If the attribute is
                                                        // absent, the project default is used. An
                                                        // out-of-range value such as 5 stays here and is
                                                        // replaced by the project default when the member is
                                                        // stored below; a value of 2 is kept.
                                                        int classe_servizio = 0;
                                                        if (nd.Attributes.GetNamedItem("classe_servizio") != null)
                                                        {
                                                            classe_servizio = clFunctionsGen.func_converti_string_to_int(nd.Attributes.GetNamedItem("classe_servizio").Value);
                                                            if (classe_servizio > 0 & classe_servizio < 4)
                                                            {
                                                                _asta.legno.classe_servizio = classe_servizio;
                                                            }
                                                        }
                                                        if (classe_servizio == 0)
                                                        {
                                                            classe_servizio = Progetto.ParametriCalcolo.classe_servizio;
                                                        }

                                                        // The material is found through the section's
                                                        // mat_num. Only a material with tipo "legno" and a
                                                        // classe attribute produces a member.
                                                        nd = DATI.SelectSingleNode("ARCHIVIO_MATERIALI/materiale[@numero='" + _asta.CDS_mat_num + "']");
                                                        if (nd != null)
                                                        {
                                                            if (nd.Attributes.GetNamedItem("tipo") != null)
                                                            {
                                                                ss = nd.Attributes.GetNamedItem("tipo").Value;
                                                                if (ss == "legno")
                                                                {
                                                                    if (nd.Attributes.GetNamedItem("classe") != null)
                                                                    {
                                                                        ss = nd.Attributes.GetNamedItem("classe").Value;
                                                                        _asta.legno.classe = ss;
                                                                        // The timber class is set before
                                                                        // func_verifica_legno_trave is called with the
                                                                        // member.
                                                                        func_verifica_legno_trave(_asta);
                                                                        if (classe_servizio > 0 & classe_servizio < 4) { _asta.legno.classe_servizio = classe_servizio; }
                                                                        else { _asta.legno.classe_servizio = Progetto.ParametriCalcolo.classe_servizio; }
                                                                        _asta.classe_servizio = _asta.legno.classe_servizio;

                                                                        aste_legno.Add(_asta);
                                                                        _asta.tag = "imported_JASP";
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
                // Reached even when no member qualified, so an empty list still counts as success.
                errore = false;
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile importare correttamente i dati delle aste:\n" + err.Message);
            }
            if (errore == true)
            {
                struttura_platformframe = new clStruttura_platform_frame();
                return false;
            }
            else
            {
                // The whole data root is copied under a new DATI_VERIFICA_ASTE_LEGNO element
                // marked sw_imported="Jasp" and saved. A save failure is only reported, and the
                // import still completes.
                XmlDocument xmldoc2 = new XmlDocument();
                XmlDeclaration dec = xmldoc2.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                xmldoc2.AppendChild(dec);
                XmlNode rootDati_cds = xmldoc2.CreateElement("DATI_VERIFICA_ASTE_LEGNO");
                xmldoc2.AppendChild(rootDati_cds);
                rootDati_cds.InnerXml = DATI.InnerXml;
                ((XmlElement)rootDati_cds).SetAttribute("sw_imported", "Jasp");
                try
                {
                    xmldoc2.Save(fileXML_DatiVerificaAsteLegno);
                }
                catch (Exception err)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile salvare i dati delle verifiche aste in legno:\n" + err.Message);
                }

                ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem.Enabled = false;
                StampeProgettoJaspMain.Enabled = false;

                // Checks run on all imported members at once. Afterwards no member is left
                // selected.
                verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true, true, 0, 0);
                asta_legno_glob = new clTrave();
                asta_legno_glob = null;

                // The tree view and mode are refreshed first, then every member and its check
                // results are drawn into VD2.
                compila_TV("asta");
                imposta_global_mode("aste_legno");
                foreach (clTrave _Trave in aste_legno)
                {
                    disegna_asta_3D(_Trave, ref VD2, false, false, false);
                    visualizza_verifiche_asta_legno(_Trave, false, ref VD2, "");
                }
                // The swap to "VISW" is kept in the field, so later calls also use it.
                if (Vis3D == "VROT") { Vis3D = "VISW"; }

                VD2.CommandAction.View3D(Vis3D);
                VD2.CommandAction.View3D(VisRender);
                VD2.CommandAction.Zoom(VisZoom, null, null);


                // true is returned only on this path, after the members have been built, checked
                // and drawn.
                return true;
            }
        }

        #endregion
    }
}
