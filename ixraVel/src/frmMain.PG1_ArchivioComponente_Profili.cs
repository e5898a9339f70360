/*
 * Fills the PG1 property grid from XML archive nodes, for either a generic component archive or
 * the steel profile archive. compila_PG1_ArchivioComponente turns a component's child elements
 * marked pg='1' into nested grid rows, down to three levels, and builds the rows through
 * PG1_add_item_from_xmlnode. compila_PG1_ArchivioProfili builds two cascading enum selectors,
 * profile type and then section, followed by the chosen section's values and a drawing of it. Both
 * methods clear the grid, hide the grid buttons, clear the verbs, refresh the tree through
 * compila_msTV and set PG1.Tag so later handlers can tell which archive and record are shown.
 */
using System;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        public void compila_PG1_ArchivioComponente(string id, string tipoArchivio)
        {
            // The grid is cleared up front so that an early return, when the component is not
            // found, leaves it empty rather than showing the previous record.
            PG1.Categories.Clear();
            System.Xml.XmlNode x = null;
            if (id == "addnew")
            {
                // "addnew" is replaced by whatever id func_xml_componenti_addnew returns, so the
                // lookup below reads the freshly created node.
                id = func_xml_componenti_addnew(tipoArchivio);
            }
            x = clFunctionsGen.archivio_componenti_get_xml_componente(tipoArchivio, "id", id);
            if (x == null)
            {
                return;
            }
            // This only triggers if the returned id is itself still "addnew"; it is then shown as
            // "new" in the tree key and the tag.
            if (id == "addnew")
            {
                id = "new";
            }
            butPG1.Visible = false;
            buttonPG1.Visible = false;
            PG1.Verbs.Clear();
            compila_msTV("archiviocomponente|" + tipoArchivio + "|" + id);
            PG1.Categories.Clear();
            PG1.HelpVisible = true;
            // The tag uses a hyphen between archive type and id, unlike the pipe-separated key
            // passed to compila_msTV.
            PG1.Tag = "archiviocomponente|" + tipoArchivio + "-" + id;
            int j = 0;
            int i = 0;
            int k = 0;
            string strkey = null;
            string upc = null;
            string upi1 = null;
            upi1 = id;
            if (x.Attributes.GetNamedItem("descr") != null)
            {
                upi1 = x.Attributes.GetNamedItem("descr").Value;
            }
            XtremePropertyGrid.PropertyGridItem item0, item0sub, item1, item2;
            // The header category is named after the element, followed by its descr attribute, or
            // by the id when descr is absent.
            item0 = PG1.AddCategory(x.Name + " : " + upi1);
            // cod counts only the pg='1' children, starting at 0, and is the first field of every
            // row tag built in this loop.
            int cod = -1;
            foreach (System.Xml.XmlNode xA in x.SelectNodes("*[@pg='1']"))
            {
                cod = cod + 1;
                j = 1;
                upc = "";
                strkey = cod.ToString();
                if (xA.Attributes.GetNamedItem("caption") != null)
                {
                    upc = xA.Attributes.GetNamedItem("caption").Value;
                }
                upi1 = "";
                if (xA.Attributes.GetNamedItem("descr") != null)
                {
                    upi1 = xA.Attributes.GetNamedItem("descr").Value;
                }
                // A child with no liv attribute, or with liv="0", opens a new top-level category
                // titled with its caption; every later row nests under that category until the
                // next one.
                if (xA.Attributes.GetNamedItem("liv") == null)
                {
                    j = 0;
                }

                if (xA.Attributes.GetNamedItem("liv") != null && xA.Attributes.GetNamedItem("liv").Value == "0")
                {
                    j = 0;
                }
                if (j == 0)
                {
                    item0 = PG1.AddCategory(upc);
                    item0sub = item0;
                }
                else
                {
                    // Any other liv value makes the node a row under the current category, built
                    // by PG1_add_item_from_xmlnode.
                    item0sub = PG1_add_item_from_xmlnode(item0, xA);
                }

                item0sub.Tag = strkey;
                if (xA.HasChildNodes)
                {
                    k = 0;
                    // Only pg='1' grandchildren and great-grandchildren are shown; anything deeper
                    // is ignored.
                    foreach (System.Xml.XmlNode a in xA.SelectNodes("*[@pg='1']"))
                    {
                        item1 = PG1_add_item_from_xmlnode(item0sub, a);
                        // Row tags encode the position path, for example the first
                        // great-grandchild under the second child of the third top-level node gets
                        // "2|1|0".
                        item1.Tag = cod.ToString() + "|" + k.ToString();
                        k = k + 1;

                        if (a.HasChildNodes)
                        {
                            i = 0;
                            foreach (System.Xml.XmlNode l in a.SelectNodes("*[@pg='1']"))
                            {
                                item2 = PG1_add_item_from_xmlnode(item1, l);
                                // k has already been incremented for the current child, so k - 1
                                // is that child's index.
                                item2.Tag = cod.ToString() + "|" + (k - 1).ToString() + "|" + i.ToString();
                                i = i + 1;
                            }
                        }
                    }
                }
                item0.Expanded = true;
            }
            {
                // Screw archives also get a read-only block of computed values, using a 45-degree
                // angle for the Faxk_alfa figure.
                if (tipoArchivio == "VITI_WT")
                {
                    ixraVel.clViteWT _o = new ixraVel.clViteWT();
                    _o.xml_read_data(x);
                    _o.alfa = 45;
                    _o.calcola_vite();
                    var withBlock1 = PG1.AddCategory("dati di calcolo per connessioni a X");
                    // The results are divided by 1000 to match the kN labels and rounded to two
                    // decimals, so 12340 is shown as 12.34.
                    item1 = withBlock1.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Fax,k,90 [kN]", System.Math.Round(_o.Faxk_90 / 1000, 2).ToString());
                    item1.Description = "resistenza caratteristica a estrazione della vite ortogonalmente alle fibre";
                    item1.ReadOnly = true;
                    item1 = withBlock1.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Fax,k,45 [kN]", System.Math.Round(_o.Faxk_alfa / 1000, 2).ToString());
                    item1.Description = "resistenza caratteristica a estrazione della vite a 45° rispetto direzione fibre";
                    item1.ReadOnly = true;
                    item1 = withBlock1.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Fki,k [kN]", System.Math.Round(_o.Fkik / 1000, 2).ToString());
                    item1.Description = "resistenza caratteristica per instabilità (F2,Rk)";
                    item1.ReadOnly = true;
                    withBlock1.Expanded = true;
                }

            }
        }
        public void compila_PG1_ArchivioProfili(string id, string tipoArchivio)
        {
            PG1.Categories.Clear();
            // An empty archive type defaults to the steel profile archive.
            if (tipoArchivio == "")
            {
                tipoArchivio = "profili_acciaio";

            }
            System.Xml.XmlNode x = null;
            string tipoProf = "";
            if (id == "addnew")
            {
                id = func_xml_componenti_addnew(tipoArchivio);
            }
            // The stored record is read only for a real record id, to learn its tipo; ids of the
            // form "tipo|X" only choose a section type.
            if (id != "" && id != "addnew" && !id.StartsWith("tipo|"))
            {
                x = clFunctionsGen.archivio_componenti_get_xml_componente(tipoArchivio, "id", id);
                if (x != null && x.Attributes.GetNamedItem("tipo") != null)
                {
                    tipoProf = x.Attributes.GetNamedItem("tipo").Value;
                }
            }
            if (id == "addnew")
            {
                id = "new";
            }
            butPG1.Visible = false;
            buttonPG1.Visible = false;
            PG1.Verbs.Clear();
            compila_msTV("archivio_profili|" + id);
            PG1.Categories.Clear();
            PG1.HelpVisible = true;
            PG1.Tag = "archivioprofilo|" + tipoArchivio + "-" + id;
            System.Xml.XmlNode xml0;
            // The type list is always read from the profili_acciaio archive, whatever tipoArchivio
            // holds.
            xml0 = func_xml_archivio_componenti_apri("profili_acciaio");
            if (xml0 == null)
            {
                return;
            }
            XtremePropertyGrid.PropertyGridItem item0, item1;
            item0 = PG1.AddCategory("Seleziona in archivio profili");
            // The enum starts at -1, meaning nothing is selected, until a matching type is found
            // below.
            item1 = item0.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "Tipo sezione", -1);
            item1.Tag = "archivioprofili|seltiposez";
            item1.Id = 1000;
            int i = 0;
            string v1, v2;
            int cntRec = 0;
            int k = 0;
            string st1, stk;
            string tipo, appostr;
            foreach (System.Xml.XmlNode xA in xml0.SelectNodes("PROFILO"))
            {
                // Profiles with list="0" are skipped, and i advances only for listed ones, so each
                // enum value is an index into the listed profiles alone.
                if (!(xA.Attributes.GetNamedItem("list") != null && xA.Attributes.GetNamedItem("list").Value == "0"))
                {
                    tipo = "";
                    if (xA.Attributes.GetNamedItem("tipo") != null)
                    {
                        tipo = xA.Attributes.GetNamedItem("tipo").Value;
                    }
                    stk = tipo;
                    v2 = stk;
                    if (xA.Attributes.GetNamedItem("descrizione") != null)
                    {
                        // The visible label is the descrizione attribute, falling back to tipo,
                        // while the match below always compares tipo.
                        stk = xA.Attributes.GetNamedItem("descrizione").Value;
                    }
                    item1.Constraints.Add(stk, i);
                    // For example, with id "tipo|HEA" the listed profile whose tipo is "HEA"
                    // becomes the selected entry.
                    if (id.StartsWith("tipo|"))
                    {
                        //sezione
                        appostr = id.Replace("tipo|", "");
                        if (appostr == v2)
                        {
                            item1.Value = i;                            
                        }
                    }
                    if (tipo == tipoProf && tipoProf != "")
                    {
                        item1.Value = i;
                    }
                    i = i + 1;
                }
            }
            appostr = item1.Value.ToString();
            // The selected index is used to pick the matching node from the filtered PROFILO list,
            // which follows the same order as the enum.
            k = clFunctionsGen.func_converti_string_to_int(item1.Value.ToString());

            if (xml0.SelectNodes("PROFILO").Count > k)
            {
                System.Xml.XmlNode xn = xml0.SelectNodes("PROFILO[not(@list='0')]")[k];

                cntRec = xml0.SelectNodes("PROFILO").Count;

                //imposta la sezione selezionata
                item1 = item0.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "sezione", -1);
                item1.Tag = "archivioprofili|selsez";
                item1.Id = 1001;

                item0.Expanded = true;


                k = 0;
                if (xn == null)
                {
                    return;
                }
                foreach (System.Xml.XmlNode xNode in xn.SelectNodes("sezione"))
                {
                    stk = "";
                    if (xNode.SelectSingleNode("descrizione") != null)
                    {
                        stk = xNode.SelectSingleNode("descrizione").InnerText;
                    }
                    v1 = "";
                    if (xNode.Attributes.GetNamedItem("id") != null)
                    {
                        v1 = xNode.Attributes.GetNamedItem("id").Value;
                    }
                    appostr = "";
                    if (xNode.SelectSingleNode("numero") != null)
                    {
                        appostr = xNode.SelectSingleNode("numero").InnerText;
                    }

                    item1.Constraints.Add(stk, k);
                    // A section is preselected when its id attribute equals the record id passed
                    // in.
                    if (v1 == id && id != "")
                    {
                        item1.Value = k;
                    }
                    k = k + 1;
                }


                // With no record id, only the two selectors are shown.
                if (id == "")
                {
                    return;
                }
                if (x == null)
                {
                    x = clFunctionsGen.archivio_componenti_get_xml_componente(tipoArchivio, "id", id);
                }
                if (x == null)
                {
                    return;
                }
                int cod = -1;
                st1 = id;
                if (x.SelectSingleNode("descrizione") != null)
                {
                    st1 = x.SelectSingleNode("descrizione").InnerText;
                }
                // The values category is titled with the element name, followed by its descrizione
                // child text or by the id.
                item0 = PG1.AddCategory(x.Name + " : " + st1);
                cod = -1;
                foreach (System.Xml.XmlNode xA in x.SelectNodes("*[@pg='1']"))
                {
                    cod = cod + 1;
                    stk = "";
                    stk = xA.Name;
                    appostr = "";
                    if (xA.Attributes.GetNamedItem("um") != null)
                    {
                        appostr = xA.Attributes.GetNamedItem("um").Value;
                    }
                    // A unit attribute is appended in brackets, so an element named A with um
                    // "cm2" gets the label "A [cm2]".
                    if (appostr.Trim() != "")
                    {
                        appostr = " [" + appostr + "]";
                    }
                    st1 = clFunctionsGen.xml_get_node_innertext(xA);
                    item1 = item0.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, stk + appostr, st1);
                    // The tag carries the record id and the element name, so an edited row can be
                    // traced back to its XML field.
                    item1.Tag = "archivioprofili|" + id + "|" + stk;
                }
                item0.Expanded = true;
                //test
                {
                    ixraVel.clSezione _o;
                    if (x != null)
                    {
                        // The section is rebuilt from the same XML node and drawn, so the drawing
                        // matches the values just listed.
                        _o = new ixraVel.clSezione();
                        _o.imposta_sezione_da_xml(x);
                        test_disegna_sezione(_o);
                    }

                }
            }
        }
        /// <summary>
        /// Builds one grid row from an XML element. liv="0" makes it a new top-level category and
        /// ignores Item0; otherwise it becomes a child of Item0, and the method returns null when
        /// Item0 is null. The caption attribute is used as the label, and the element's inner text
        /// as the value.
        /// </summary>
        private XtremePropertyGrid.PropertyGridItem PG1_add_item_from_xmlnode(XtremePropertyGrid.PropertyGridItem Item0, System.Xml.XmlNode xNode)
        {
            XtremePropertyGrid.PropertyGridItem retItem = null;
            string n1, n3, ut;
            n1 = "";
            int livello = 1;
            int lines = 1;
            string[] options = null;
            n1 = "";
            if (xNode.Attributes.GetNamedItem("caption") != null)
            {
                n1 = xNode.Attributes.GetNamedItem("caption").Value;
            }
            n3 = "";

            if (xNode.Attributes.GetNamedItem("lines") != null)
            { 
                n3 = xNode.Attributes.GetNamedItem("lines").Value;
            }
            // A lines value that cannot be converted leaves lines at 1, since the exception is
            // swallowed.
            if (n3 != "")
            { 
                try
                {
                    int k = clFunctionsGen.func_converti_string_to_int(n3);
                    lines = k;
                }
                catch
                {
                }
            }

            if (xNode.Attributes.GetNamedItem("option") != null)
            {
                options = xNode.Attributes.GetNamedItem("option").Value.Split(new[] { '|' });
            }
            // When both option and options are present, options wins because it is read second.
            if (xNode.Attributes.GetNamedItem("options") != null)
            {
                options = xNode.Attributes.GetNamedItem("options").Value.Split(new[] { '|' });
            }
            ut = "";
            if (xNode.Attributes.GetNamedItem("descr") != null)
            {
                ut = xNode.Attributes.GetNamedItem("descr").Value;
            }
            if (xNode.Attributes.GetNamedItem("liv") != null && xNode.Attributes.GetNamedItem("liv").Value == "0")
            {
                livello = 0;
            }
            if (livello == 0)
            {
                // Categories get no description, because the descr text is applied only in the
                // child branch.
                retItem = PG1.AddCategory(n1);
            }
            else if (Item0==null)
            {
                return null;
            }
            else
            {
                if (options == null)
                {
                    string valInner = clFunctionsGen.xml_get_node_innertext(xNode).Trim();

                    if (lines > 1)
                    { 
                        // Multi-line rows get two trailing newlines added to the trimmed text.
                        retItem = Item0.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemMultilineString, n1, valInner + "\n\n");
                    }
                    else
                    {
                        retItem = Item0.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, n1, valInner);
                    }
                }
                else
                {
                    // The enum first takes the trimmed text as its value, and it keeps that value
                    // when no option matches.
                    retItem = Item0.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, n1, clFunctionsGen.xml_get_node_innertext(xNode).Trim());
                    for (int j = 0; j <= options.Length - 1; j++)
                    {
                        retItem.Constraints.Add(options[j], j);
                        // The match uses the untrimmed inner text, so with options
                        // "S235|S275|S355" and text "S275" the value becomes 1, but surrounding
                        // whitespace prevents any match.
                        if (options[j] == clFunctionsGen.xml_get_node_innertext(xNode))
                        {
                            retItem.Value = j;
                        }
                    }
                }
                // Both a literal backslash-n and <br> in descr become real line breaks in the help
                // text.
                ut = ut.Replace("\\n", "\n").Replace("<br>", "\n");
                retItem.Description = ut;
            }
            return retItem;
        }      
    }

}
