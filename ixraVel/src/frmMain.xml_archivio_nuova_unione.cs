/*
 * Manages the form's XML component archives and creates new project elements. The archive helpers
 * open an archive, find, list or delete entries using XPath built from an attribute name and
 * value, and save changes back to the archive files. Restoring the profile archive from its "_std"
 * copy, and closing the angolari archive, ask the user through Yes/No/Cancel dialogs before
 * anything is written. inserisci_nuova_unione reads a type string and creates a wall, a truss, a
 * timber member or a joint. It gives each a free number, adds it to the form's lists, makes it the
 * current global object, and refreshes the tree, grid, combo and drawings.
 * verifica_geometria_pilastro places a pillar using its floor and grid line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ixraVel.Properties;
using VDProLib5;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        #region "private fun"

        /// <summary>
        /// Restores entries of the user profile archive from the standard archive, driven by two
        /// Yes/No/Cancel dialogs. Only the archive name "archivio_profili" does anything; any other
        /// name returns null. The restored section is returned only by the single-section path. The
        /// whole-archive paths and Cancel return null once their work is done.
        /// </summary>
        private XmlNode func_xml_archivio_ripristina(string archivio)
        {
            XmlNode xRet = null;
            string messaggio = "";
            string profilo_id = "";
            if (archivio == "archivio_profili")
            {
                XmlNode xRip = func_xml_archivio_componenti_apri(archivio);
                if (xRip == null) return null;
                // The standard copy is opened under the same name with "_std" appended. Both
                // archives must open, or nothing happens.
                XmlNode xStd = func_xml_archivio_componenti_apri(archivio + "_std");
                if (xStd == null) return null;
                // The Tag is read as "prefix-id", and the text after the first dash is the section
                // id. For example, "p-12" gives "12". A Tag without a dash returns null.
                profilo_id = PG1.Tag.ToString();
                string[] split = profilo_id.Split('-');
                if (split.Length < 2) return null;
                string id = split[1];
                // xSezione may be null here. The whole-archive path still runs, but the
                // single-section path needs it.
                XmlNode xSezione = xRip.SelectSingleNode("PROFILO/sezione[@id='" + id + "']");
                string descr = "";
                if (xSezione != null && xSezione.SelectSingleNode("descrizione") != null)
                    descr = xSezione.SelectSingleNode("descrizione").InnerText;
                messaggio =
                    "Vuoi ripristinare l'intero archivio?\nScegli l'opzione:\n\n SI : annulla tutte le modifiche apportate ripristinando i valori di default per  tutti i materiali legno \n\n ";
                messaggio +=
                    "NO : ripristina i valori di default solo del materiale selezionato ";
                if (descr != "") messaggio += " [" + descr + "]";
                DialogResult ret =
                    MessageBox.Show(messaggio, "ripristina archivio standard", MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question);
                // In the first dialog, Yes restores every material, No restores only the selected
                // section, and Cancel aborts.
                if (ret == DialogResult.Cancel) return null;
                if (ret == DialogResult.Yes)
                {
                    messaggio = "Vuoi eseguire il ripristino integrale dell'archivio standard?\n\n";
                    messaggio += "SI : ripristina l'archivio standard\n";
                    messaggio += "NO : mantiene i profili creati e non presenti in archivio std";
                    DialogResult ret1 = MessageBox.Show(messaggio, "opzione ripristino intero archivio",
                        MessageBoxButtons.YesNoCancel);
                    if (ret1 == DialogResult.Cancel) return null;
                    // Yes overwrites the user archive file with the standard file. No keeps the
                    // sections that exist only in the user archive.
                    if (ret1 == DialogResult.Yes)
                    {
                        // tutto il profilo
                        clFunctionsGen.file_copy(ArchivioProfiliFile, ArchivioProfiliUtenteFile, 1);
                    }
                    else
                    {
                        // al profilo per id
                        foreach (XmlNode xsection in xRip.SelectNodes("PROFILO/sezione"))
                        {
                            var id_ = "";
                            // A user section has its inner XML replaced only when its id also
                            // exists in the standard archive. Sections without an id, or without a
                            // standard match, are left untouched.
                            if (xsection.Attributes.GetNamedItem("id") != null)
                            {
                                id_ = xsection.Attributes.GetNamedItem("id").Value;

                                XmlNode xstd = xStd.SelectSingleNode("PROFILO/sezione[@id='" + id_ + "']");
                                if (xstd != null)
                                    xsection.InnerXml = xstd.InnerXml;
                            }
                        }
                        // The user archive file is saved once, after all sections are merged.
                        xRip.OwnerDocument.Save(ArchivioProfiliUtenteFile);
                    }
                    // Both whole-archive options rebuild the property grid for the same id.
                    compila_PG1_ArchivioProfili(id, "");
                }
                else if (ret == DialogResult.No)
                {
                    // If either the user section or its standard match is missing, the method
                    // aborts without saving.
                    if (xSezione == null) return null;
                    XmlNode xStdFind = xStd.SelectSingleNode("PROFILO/sezione[@id='" + id + "']");
                    if (xStdFind == null) return null;
                    xSezione.InnerXml = xStdFind.InnerXml;
                    xRip.OwnerDocument.Save(ArchivioProfiliUtenteFile);
                    compila_PG1_ArchivioProfili(id, "");
                    xRet = xSezione;
                }
            }
            return xRet;
        }


        /// <summary>
        /// Asks what to do with pending angolari entries and returns whether closing may go on. Two
        /// entries are looked up by id: "new" for an unsaved new entry and "temp" for unsaved
        /// edits. For each one, Yes saves it, and No removes it and writes the archive to
        /// ArchivioComponentiFile.
        /// </summary>
        private bool func_xml_archivio_angolari_chiudi()
        {
            XmlNode xa = func_xml_archivioangolari_cerca_angolare("id", "new");
            bool ret = true;


            if (xa != null)
            {
                DialogResult rs = MessageBox.Show("E' stato definito un nuovo angolare.\n Vuoi salvarlo in archivio?\n\n Scegliendo NO verrà eliminato",
    "warning", MessageBoxButtons.YesNoCancel);
                if (rs == DialogResult.Yes)
                    ret = func_xml_archivioangolari_save("new");
                if (rs == DialogResult.No)
                {
                    XmlDocument xd = xa.OwnerDocument;
                    xa.ParentNode.RemoveChild(xa);
                    xd.Save(ArchivioComponentiFile);
                }
                // Cancel on the "new" entry returns at once, so the user is not asked about the
                // "temp" entry.
                if (rs == DialogResult.Cancel) return false;
            }
            xa = func_xml_archivioangolari_cerca_angolare("id", "temp");
            if (xa != null)
            {
                DialogResult rs = MessageBox.Show("Vuoi salvare le modifiche?", "warning", MessageBoxButtons.YesNoCancel);
                // ret holds the result of the last save done, so a "temp" save replaces the result
                // of the "new" save.
                if (rs == DialogResult.Yes)
                    ret = func_xml_archivioangolari_save("temp");
                if (rs == DialogResult.No)
                {
                    XmlDocument xd = xa.OwnerDocument;
                    xa.ParentNode.RemoveChild(xa);
                    xd.Save(ArchivioComponentiFile);
                }
                // Cancel here returns false, but the choice already made for the "new" entry has
                // been applied.
                if (rs == DialogResult.Cancel) ret = false;
            }
            return ret;
        }

        private XmlNode func_xml_archivioangolari_cerca_angolare(string by, string value)
        {
            XmlNode xa = func_xml_archivioangolari_apri();
            if (xa == null) return null;
            if (by == "") by = "id";
            XmlNode xret = xa.SelectSingleNode("angolare[@" + by + "='" + value + "']");

            return xret;
        }

        /// <summary>
        /// Finds one entry in a named archive. Entries are matched by the name of the root's first
        /// child, or as any element if the root has no children. profili_acciaio looks in
        /// PROFILO/sezione instead. With by set, the match on that element name is tried first,
        /// then a match on any child.
        /// </summary>
        private XmlNode func_xml_archivio_componenti_cerca_componente_aa(string archivio, string by, string value)
        {
            XmlNode xa = func_xml_archivio_componenti_apri(archivio);
            if (xa == null) return null;
            XmlNode xret = null;
            string itemname = "*";
            if (xa.HasChildNodes) itemname = xa.FirstChild.Name;
            if (archivio == "profili_acciaio") itemname = "PROFILO/sezione";

            if (by != "")
            {
                xret = xa.SelectSingleNode(itemname + "[@" + by + "='" + value + "']");
                if (xret == null) xret = xa.SelectSingleNode("*[@" + by + "='" + value + "']");
                // With by "name", value itself is used as the XPath and replaces whatever was
                // found above.
                if (by == "name") xret = xa.SelectSingleNode(value);
            }
            else
            {
                // With an empty by, value is a zero-based position among the matching elements;
                // for example, "2" gives the third. Conversion or indexing errors are swallowed
                // and leave null.
                var index = 0;
                try
                {
                    index = clFunctionsGen.func_converti_string_to_int(value);
                    xret = xa.SelectNodes(itemname)[index];
                }
                catch
                {
                }
            }
            return xret;
        }

        /// <summary>
        /// Uses the same lookup as func_xml_archivio_componenti_cerca_componente_aa, without the
        /// profili_acciaio path, then removes the found node and saves. Returns false when the
        /// archive can't be opened or nothing is found.
        /// </summary>
        private bool func_xml_archivio_componenti_delete_componente(string archivio, string by, string value)
        {
            XmlNode xa = func_xml_archivio_componenti_apri(archivio);
            if (xa == null) return false;
            XmlNode xret = null;
            string itemname = "*";
            if (xa.HasChildNodes) itemname = xa.FirstChild.Name;
            if (by != "")
            {
                xret = xa.SelectSingleNode(itemname + "[@" + by + "='" + value + "']");
                if (xret == null) xret = xa.SelectSingleNode("*[@" + by + "='" + value + "']");
                if (by == "name") xret = xa.SelectSingleNode(value);
            }
            else
            {
                var index = 0;
                try
                {
                    index = clFunctionsGen.func_converti_string_to_int(value);
                    xret = xa.SelectNodes(itemname)[index];
                }
                catch
                {
                }
            }
            if (xret == null) return false;
            // RemoveChild needs a direct child of the root. A deeper node found through a by
            // "name" path makes it throw.
            xa.RemoveChild(xret);
            // The owning document is always written to ArchivioComponentiFile, whatever archive
            // name was given.
            xa.OwnerDocument.Save(ArchivioComponentiFile);
            return true;
        }

        /// <summary>
        /// Lists steel sections of the given types as [descrizione, id, numero, h] rows.
        /// tipi_sezioni is a pipe-separated list of PROFILO tipo values. Rows follow the order of
        /// the types in that list, then document order. Returns null if the archive can't be
        /// opened, or an empty list if nothing matches.
        /// </summary>
        private List<string[]> func_xml_archivio_sezioni_acciaio_getList(string tipi_sezioni, string by)
        {
            List<string[]> list = new List<string[]>();
            string[] item = new string[2];
            XmlNode xa = func_xml_archivio_componenti_apri("profili_acciaio");
            // errore apertura
            if (xa == null) return null;
            string id, num, name, h;
            id = num = name = h = "";
            if (by == "") by = "id";
            var index = -1;

            string[] tipi = tipi_sezioni.Split('|');
            string f_numProfilo = "";
            for (var i = 0; i < tipi.Length; i++)
            {
                f_numProfilo = tipi[i].Trim();
                // Blank segments, as in "A||B", are skipped. A type named twice yields its rows
                // twice.
                if (f_numProfilo == "") continue;

                foreach (XmlNode xtipo in xa.SelectNodes("PROFILO"))
                {
                    if (xtipo.Attributes.GetNamedItem("tipo") == null) continue;
                    if (xtipo.Attributes.GetNamedItem("tipo").Value != f_numProfilo) continue;

                    foreach (XmlNode xe in xtipo.SelectNodes("sezione"))
                    {
                        id = "";
                        if (xe.Attributes.GetNamedItem("id") != null) id = xe.Attributes.GetNamedItem("id").Value;
                        num = "";
                        if (xe.Attributes.GetNamedItem("numero") != null) num = xe.Attributes.GetNamedItem("numero").Value;
                        // A missing numero becomes the row's 1-based position in the result; for
                        // example, "3" when two rows are already listed.
                        if (num == "") num = (list.Count + 1).ToString();
                        name = "";
                        if (xe.SelectSingleNode("descrizione") != null) name = xe.SelectSingleNode("descrizione").InnerText;
                        // Sections without a descrizione are left out.
                        if (name == "" || num == "") continue;

                        h = "";
                        if (xe.SelectSingleNode("h") != null) h = xe.SelectSingleNode("h").InnerText;
                        item = new string[4];
                        item[0] = name;
                        item[1] = id;
                        item[2] = num;
                        item[3] = h;
                        list.Add(item);
                        index++;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Lists entries of a component archive as [position, id, value] rows; profili_acciaio is
        /// handed to clFunctionsGen instead. The value is the text of the child element named by,
        /// or else of the first grandchild with that name. by defaults to "id". Returns null if the
        /// archive can't be opened.
        /// </summary>
        private List<string[]> func_xml_archivio_componenti_getList(string archivio, string by)
        {
            if (archivio == "profili_acciaio") return clFunctionsGen.archivio_sezioni_acciaio_getList(archivio, by);

            List<string[]> list = new List<string[]>();
            string[] item = new string[2];
            XmlNode xa = func_xml_archivio_componenti_apri(archivio);
            if (xa == null) return null;
            string v1, v2, v3;
            v1 = v2 = v3 = "";
            if (by == "") by = "id";
            XmlNode xx;
            var index = -1;
            foreach (XmlNode xe in xa)
            {
                // index counts every child node, skipped ones included. So item[0] is the entry's
                // position among all root children, such as "4" for the fifth child even when
                // earlier ones were skipped.
                index++;
                // Children without an id are not listed, nor are the "std" and "new" entries.
                if (xe.Attributes.GetNamedItem("id") == null) continue;
                if (xe.Attributes.GetNamedItem("id") != null)
                    if (xe.Attributes.GetNamedItem("id").Value == "std") continue;
                if (xe.Attributes.GetNamedItem("id") != null)
                    if (xe.Attributes.GetNamedItem("id").Value == "new") continue;
                v1 = xe.Attributes.GetNamedItem("id").Value;
                xx = xe.SelectSingleNode(by);
                if (xx == null) xx = xe.SelectSingleNode("*/" + by);
                if (xx == null) continue;
                v2 = xx.InnerText;
                item = new string[3];
                item[0] = index.ToString();
                item[1] = v1;
                item[2] = v2;
                // STAFFEALU rows get a fourth column holding the produttore text from a grandchild
                // element.
                if (archivio == "STAFFEALU")
                {
                    xx = xe.SelectSingleNode("*/produttore");
                    if (xx != null)
                        v3 = xx.InnerText;
                    item = new string[4];
                    item[0] = index.ToString();
                    item[1] = v1;
                    item[2] = v2;
                    item[3] = v3;
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Builds a new element named nome in xDocDEst from xFrom but doesn't insert it, so the
        /// caller must append the returned node. Returns null for an empty name.
        /// </summary>
        private XmlNode func_xml_copia_nodo(XmlDocument xDocDEst, string nome, XmlNode xFrom, bool attributes,
            bool innertext, bool innerxml, string extra)
        {
            if (nome == "") return null;
            string t;
            XmlNode xT;
            XmlNode xN = xDocDEst.CreateElement(nome);
            if (innertext) xN.InnerText = xFrom.InnerText;
            // When both flags are set, the inner XML replaces the inner text set just before.
            if (innerxml) xN.InnerXml = xFrom.InnerXml;
            if (attributes)
                foreach (XmlAttribute xA in xFrom.Attributes)
                    ((XmlElement) xN).SetAttribute(xA.Name, xA.Value);
            // A tabella copy always ends up with rndname and titolo attributes. They come from
            // xFrom when it has them and attributes is true; otherwise they are generated here.
            if (xFrom.Name == "tabella")
            {
                if (xFrom.Attributes.GetNamedItem("rndname") == null)
                {
                    // When the source has no rndname, it gets a random non-negative int.
                    var rnd = new Random();
                    ((XmlElement) xN).SetAttribute("rndname", rnd.Next().ToString());
                }
                if (xFrom.Attributes.GetNamedItem("titolo") == null)
                {
                    t = "";
                    // titolo is the text of each td in the first tr, joined by spaces; cells "A"
                    // and "B" give "A B". It is empty when there is no tr.
                    xT = xFrom.SelectSingleNode("tr");
                    if (xT != null)
                    {
                        t = "";
                        foreach (XmlNode xTd in xT.SelectNodes("td"))
                        {
                            t = t + xTd.InnerText + " ";
                        }
                        t = t.Trim();
                    }
                    ((XmlElement) xN).SetAttribute("titolo", t);
                }
            }
            return xN;
        }

        #endregion "private func"

        /// <summary>
        /// Forwards to clFunctionExtra.remote_help.
        /// </summary>
        private void remote_help(string tipo)
        {
            clFunctionExtra.remote_help(tipo);
        }

        // chiamabile esternamente da UI::tool_strip esegue la funzione base : inserisci_nuova_unione + preparazione per visualizzazione unione
        public int inserisci_nuova_unione(string tipo)
        {
            // tipo picks the branch. Text starting with "parete" makes a platform-frame wall,
            // "capriata_tipo|" makes a truss, and "trave", "pilastro" or "asta_add_U" makes a
            // timber member; anything else makes a joint. Any exception shows a message and makes
            // the method return 0.
            try
            {
                int newID = 0;
                if (tipo.StartsWith("parete"))
                {
                    #region parete platform-frame

                    // The wall takes its norm from the norm combo index and its defaults from the
                    // current structure type, and starts at the origin.
                    clParete_PlatformFrame newpareteTmp = new clParete_PlatformFrame();
                    newpareteTmp.Norma = cboNorma.SelectedIndex;
                    newpareteTmp.inizializza_default(struttura_platformframe.tipo);
                    newpareteTmp.Pin = new double[] {0, 0, 0};
                    func_verifica_legno_trave(newpareteTmp.montante);
                    func_verifica_legno_trave(newpareteTmp.trave);
                    clParete_PlatformFrame objParete;
                    newID = 1;
                    // Tries numbers 1 to Count+1, and the first one func_find_paretePF doesn't
                    // find becomes the wall's number. Setting newID past the bound ends the loop.
                    // For example, with walls 1 and 2, the new wall gets 3.
                    for (; newID < Pareti_PF.Count + 2; newID++)
                    {
                        objParete = clFunctionsGen.func_find_paretePF("", newID, ref Pareti_PF);
                        if (objParete == null)
                        {
                            newpareteTmp.numero = newID;
                            newID = Pareti_PF.Count + 2;
                        }
                    }
                    cboUnioni.Items.Add("parete platform_frame-" + newpareteTmp.numero);
                    split_VDRep_scelta.Panel1Collapsed = true;
                    split_VDRep_scelta.Panel2Collapsed = false;
                    // The geometry is checked before the wall joins Pareti_PF and becomes
                    // parete_PF_glob. The tree, grid and 2D drawing are then refreshed from it.
                    verifica_geometria_parete_PF(newpareteTmp, ref VD2, true);
                    Pareti_PF.Add(newpareteTmp);
                    parete_PF_glob = newpareteTmp;
                    compila_TV("unione");
                    compila_PG1("paretePF", 0, 0);
                    disegna_parete_PF_2D(newpareteTmp, ref VD1, true, true, false);

                    #endregion
                }
                else if (tipo == "capriata_tipo|")
                {
                    clCapriata capria = new clCapriata();
                    capria.numero = clFunctionsGen.get_num_new_capriata(ref capriate, 0);
                    capria.inizializza(ref Progetto);
                    // Trusses need a structure of tipo 100. One is created if missing, and an
                    // existing structure of another type is re-initialised for trusses.
                    if (struttura_platformframe == null)
                    {
                        struttura_platformframe = new clStruttura_platform_frame();
                        struttura_platformframe.tipo = 100;
                        struttura_platformframe.inizializza_per_capriate(ref Progetto);
                    }
                    if (struttura_platformframe.tipo != 100) struttura_platformframe.inizializza_per_capriate(ref Progetto);
                    struttura_platformframe.tipo = 100;
                    // The beta notice appears only for the first truss, because the count is
                    // checked before the add.
                    if (capriate.Count == 0)
                    {
                        string warning = "Modulo capriate in versione beta, ulteriori funzioni sarano integrate e attivate nei prossimi aggiornamenti:\n\n";
                        warning += "- gestione tipologia scissors\n";
                        warning += "- generazione automatica connessioni\n";
                        warning += "- import dati da calcolo esterno\n";
                        warning += "- help on line\n";
                        warning += "- espansione disegni esecutivi\n";
                        warning += "- verifica appoggi\n";
                        warning += "- catena in acciaio\n";
                        warning += "- carico su travi di colmo\n";
                        warning += " e altro\n";
                        MessageBox.Show(warning, "verifica capriate", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    capriate.Add(capria);
                    Capriata_glob = capria;
                    // Here newID is the check result, not the truss number. When it is 100, the
                    // tree is rebuilt and Capriata_glob is checked again with other arguments;
                    // that second result is returned.
                    newID = verifica_geometria_capriata(ref capria, 0, 0, false);
                    if (newID == 100)
                    {
                        compila_TV("");
                        newID = verifica_geometria_capriata(ref Capriata_glob, 1, 1, false);
                    }
                    compila_TV("capriata");
                }
                else if (tipo == "trave" || tipo == "pilastro" || tipo == "asta_add_U")
                {
                    if (struttura_platformframe == null) struttura_platformframe = new clStruttura_platform_frame();

                    // A beam goes into the structure's Travi list (tipo 0) and a pillar into
                    // Pilastri (tipo 1). Both also go into aste_legno, while asta_add_U goes only
                    // into aste_legno.
                    asta_legno_glob = new clTrave();
                    if (tipo == "trave")
                    {
                        asta_legno_glob.tipo = 0;
                        asta_legno_glob.numero = clFunctionsGen.get_num_new_asta(ref struttura_platformframe.Travi);
                        struttura_platformframe.Travi.Add(asta_legno_glob);
                    }

                    if (tipo == "pilastro")
                    {
                        asta_legno_glob.tipo = 1;
                        asta_legno_glob.numero = clFunctionsGen.get_num_new_asta(ref struttura_platformframe.Pilastri);
                        struttura_platformframe.Pilastri.Add(asta_legno_glob);
                    }
                    // Adding a member from joints mode switches the global mode to aste_legno
                    // first.
                    if ((Glob_mode == "nodi" && tipo == "asta_add_U")) imposta_global_mode("aste_legno");

                    // The number is reassigned from aste_legno. A beam or pillar therefore keeps
                    // this number rather than the one from its structure list, since the same
                    // object sits in both lists.
                    asta_legno_glob.numero = clFunctionsGen.get_num_new_asta(ref aste_legno);
                    aste_legno.Add(asta_legno_glob);
                    asta_legno_glob.carichi_opt_verifica_show_categ = 0;
                    compila_TV("asta");
                    compila_msTV("astaU", asta_legno_glob.numero);
                    // chiamte con parametri diversi da quella in PG1
                    List<clTrave> aste_init = null;
                    verifica_aste_legno(ref aste_init, ref asta_legno_glob, true, false, 1, 0);
                    newID = asta_legno_glob.numero;
                }
                else
                {
                    #region unione

                    var newuTmp = new clUnione();
                    int inew = unioni.Count + 1, start;
                    // start offsets joint numbers by the project's numbering start minus one. For
                    // example, a setting of 1 gives start 0, so numbers begin at 1.
                    start = Progetto.settings.unioni_numerazione_start - 1;
                    // se nuovo nodo da tools si sostituisce la numerazione- start sempre lo stesso 
                    if (tipo.StartsWith("tool|")) start = 10002;
                    inew = unioni.Count + 1 + start;
                    for (newID = 1; newID < unioni.Count + 1; newID++)
                        if ((func_Find_unione(newID + start, ref unioni) == null))
                        {
                            // The first number after start not already taken by a joint is used.
                            // If every slot from 1 to Count is taken, inew keeps unioni.Count + 1,
                            // offset by start.
                            inew = newID + start;
                            break;
                        }
                    newuTmp.numero = inew;
                    // tipo holds up to three pipe-separated parts. For example,
                    // "capriata|mon_punt|full" sets tipo, tipo2 and tipo3, and triggers the
                    // advanced-module notice below.
                    string[] ar = tipo.Split(new[] {'|'});
                    newuTmp.tipo = ar[0];
                    if (ar.Length > 1) newuTmp.tipo2 = ar[1];
                    if (ar.Length > 2) newuTmp.tipo3 = ar[2];
                    // inizializza con flag di default
                    newuTmp.inizializza_default();
                    // norma e classe di servizio dai parametri di calcolo del progetto
                    newuTmp.Norma = Progetto.ParametriCalcolo.Norma;
                    newuTmp.classe_servizio = Progetto.ParametriCalcolo.classe_servizio;
                    newuTmp.duttilita_richiesta = Progetto.ParametriCalcolo.duttilita_richiesta_unioni;
                    // The new joint becomes the active one, and its number is also used as the
                    // node card name.
                    NumActiveUnione = newuTmp.numero;
                    newuTmp.scheda_nodo_tipo = newuTmp.numero.ToString();
                    unioni.Add(newuTmp);
                    int loca_avanzata = 0;
                    if (newuTmp.tipo.ToLower() == "capriata" && newuTmp.tipo2 == "mon_punt" && newuTmp.tipo3 == "full") loca_avanzata = 1;
                    if (loca_avanzata == 1)
                    {
                        var warning = "ATTENZIONE! \n\n Questa tipologia di unione fa parte del modulo connessioni avanzato ";
                        warning += "temporaneamente disponibile in versione beta gratuita per gli utenti del modulo unioni.";
                        MessageBox.Show(warning, "modulo unioni avanzate", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    // A first "nodo-N" working folder is tried only when the project folder
                    // exists. Errors are swallowed, since the folder is set again below.
                    if (Directory.Exists(Progetto.DirWork))
                    {
                        string dir = Path.Combine(Progetto.DirWork, "nodo-" + newuTmp.numero);
                        try
                        {
                            crea_directory(dir, "full");
                            newuTmp.DirFiles = dir;
                        }
                        catch
                        {
                        }
                    }
                    UnioneGlob = func_Find_unione(newuTmp.numero, ref unioni);
                    string label = "";
                    if (newuTmp.descrizione != "") label = "-" + newuTmp.descrizione;
                    //'verifica se esiste la directory di lavoro .....
                    if (!Directory.Exists(Progetto.DirWork))
                    {
                        // When there is no project folder, the user either picks one or the
                        // program's PrjTemp folder under DirTmp becomes the project folder.
                        DialogResult ret = MessageBox.Show(
                            "Vuoi creare una directory di lavoro per il progetto?\n Scegliendo 'NO' verrà utilizzata la directory di default del programma",
                            "directory di lavoro", MessageBoxButtons.YesNo);
                        if (ret == DialogResult.Yes)
                        {
                            //'si vuole creare una directory di lavoro
                            //'selezionare la directory di lavoro
                            select_diwrk_progetto();
                        }
                        else
                        {
                            DirPrj = Path.Combine(DirTmp, "PrjTemp");
                            Directory.CreateDirectory(DirPrj);
                            Progetto.DirWork = DirPrj;
                        }
                    }
                    // The base folder falls back from DirTmp to DirPrj to DirWork, and the last
                    // one that exists wins. This step has no guard, so a failure reaches the outer
                    // catch.
                    string lodirtmp3 = DirTmp;
                    if (Directory.Exists(DirPrj)) lodirtmp3 = DirPrj;
                    if (Directory.Exists(Progetto.DirWork)) lodirtmp3 = Progetto.DirWork;
                    string dirtmp3 = Path.Combine(lodirtmp3, "nodo-" + newuTmp.numero);
                    crea_directory(dirtmp3, "full");
                    newuTmp.DirFiles = dirtmp3;
                    compila_TV("unione");
                    try
                    {
                        // A drawing failure is reported, but the joint is still listed and shown.
                        verifica_geometria_unione(newuTmp, ref VD1);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile disegnare la nuova unione:\n" + ex.Message);
                    }
                    // The combo label adds "-descrizione" only when the joint has a description.
                    cboUnioni.Items.Add("unione-" + newuTmp.numero + label);
                    disegna_unione(UnioneGlob);
                    compila_TV("unione");
                    compila_msTV("unione", UnioneGlob.numero);
                    compila_PG1_DG_unione(UnioneGlob.numero, "");
                    split_VDRep_scelta.Panel1Collapsed = true;
                    split_VDRep_scelta.Panel2Collapsed = false;
                    tsbNoZoom2D_U_set(false);
                    // After the toolbar toggles are reset, the 3D render mode is taken from the
                    // joint's default, or SHADEON when that is empty.
                    tsb_bull_onoff_set(false);
                    // render default unioni
                    if (newuTmp.default_Vis3D_render != "")
                        VisRender = newuTmp.default_Vis3D_render;
                    else
                        VisRender = "SHADEON";

                    #endregion
                    newID = newuTmp.numero;
                }
                return newID;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile creare la nuova unione:\n" + ex.Message);
            }
            return 0;
        }


        /// <summary>
        /// Adds MatLegnoTmp to ArchivioMaterialeLegno under a free number and returns that number.
        /// Every number from 1 to Count is checked, and each free one overwrites newID, so the
        /// highest free number wins. With numbers 3, 4 and 5, both 1 and 2 are free and 2 is used;
        /// with no gap, the number is Count+1.
        /// </summary>
        public int nuovo_materialelegno_daPG1()
        {
            int newID = 0;
            clMaterialeLegno objMatTmp = new clMaterialeLegno();
            newID = ArchivioMaterialeLegno.Count + 1;
            for (var i = 1; i < ArchivioMaterialeLegno.Count + 1; i++)
            {
                clMaterialeLegno oMat = ArchivioMaterialeLegno.Find(obj => obj.numero == i);
                if (oMat == null)
                {
                    // numero libero nell'archivio
                    newID = i;
                }
            }
            // MatLegnoTmp itself is added to the archive, not a copy, and objMatTmp is never
            // used.
            this.MatLegnoTmp.numero = newID;
            ArchivioMaterialeLegno.Add(this.MatLegnoTmp);
            // Answering Yes also updates the standard material archive.
            DialogResult ss = MessageBox.Show("Vuoi aggiornare l'archivio standard?", "message", MessageBoxButtons.YesNo);
            if (ss == DialogResult.Yes) this.aggiorna_archivio_matLegno_std();
            return newID;
        }

        /// <summary>
        /// Sets a pillar's length, end points and placement matrix from its floor and grid line. A
        /// null pillar is ignored.
        /// </summary>
        public void verifica_geometria_pilastro(ref clTrave pilastro)
        {
            if (pilastro == null) return;
            // Without a matching floor, Z_Min stays 0 and L keeps its current value.
            clPiano oPianTemp = clFunctionsGen.func_Find_piano("", pilastro.piano, ref struttura_platformframe.Piani);
            double Z_Min = 0;
            if (oPianTemp != null)
            {
                // Z_Min is the floor's base; h_fond 3.0 and h_interpiano 3.0 give 0.
                Z_Min = oPianTemp.h_fond - oPianTemp.h_interpiano;
                pilastro.L = oPianTemp.h_interpiano - pilastro.scostamenti_z_sup[0] +
                                    pilastro.scostamenti_z_sup[1];
            }
            // se il filo in è fisso si prende l'update della x, y dei fili
            if (pilastro.filo_in != null)
            {
                // The grid line's x and y are refreshed from the structure's fixed grid lines only
                // in struttura_PF mode.
                if (struttura_platformframe != null && this.Glob_mode == "struttura_PF")
                {
                    clFilo oFemp = clFunctionsGen.func_Find_filofisso("", pilastro.filo_in.numero, ref struttura_platformframe.Fili);
                    if (oFemp != null)
                    {
                        pilastro.filo_in.x = oFemp.x;
                        pilastro.filo_in.y = oFemp.y;
                    }                    
                }
                // A grid line number of 0 leaves Pin and Pfin unchanged. Otherwise both ends share
                // the same x and y, so the pillar is vertical.
                if (pilastro.filo_in.numero != 0)
                {
                    double Xint = pilastro.filo_in.x + pilastro.scostamenti_fili[0];
                    double Yint = pilastro.filo_in.y + pilastro.scostamenti_fili[1];
                    double Zint2 = Z_Min + pilastro.scostamenti_z_sup[0];
                    pilastro.Pin = new double[] { Xint, Yint, Zint2 };

                    double Xfin = pilastro.filo_in.x + pilastro.scostamenti_fili[0];
                    double Yfin = pilastro.filo_in.y + pilastro.scostamenti_fili[1];
                    // End Z is start Z plus L, which already has the lower offset subtracted and the upper
                    // offset added. With h_interpiano 3.0, offsets 0.2 and 0.1, L is 2.9 and Pfin
                    // Z is 3.2 + 2.9 = 6.1.
                    double Zfin = Zint2 + pilastro.L;
                    pilastro.Pfin = new double[] { Xfin, Yfin, Zfin };
                }
            }

            // The matrix rotates about Z by Rz degrees converted to radians (90 gives PI/2), then
            // moves to Pin. Pin must therefore be set by this point.
            pilastro.MatrX = (vdmatrix)this.VD1.CreateInstance((VdConstObjectType)25);
            pilastro.MatrX.Init();
            pilastro.MatrX.RotateZ(pilastro.Rz * PI / 180);
            pilastro.MatrX.Translate(pilastro.Pin[0], pilastro.Pin[1], pilastro.Pin[2]);
        }
    }
}
