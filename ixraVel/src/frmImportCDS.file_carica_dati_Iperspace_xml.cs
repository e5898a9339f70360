/*
 * Imports a structural model from an analysis program's XML export into the form's working XML
 * data file, renaming its elements and attributes to the ones the rest of the form reads. The
 * method loads the source file and opens the destination, creating it through crea_xmlDatiCDS when
 * absent. It then clears the destination's ROOT element according to the mode and refills it in a
 * fixed order: unit factors, sections, materials, nodes, beams, load conditions, load combinations
 * and per-beam stresses. Later steps depend on earlier ones: stress rows look up the combinations
 * written just before them, and the service class read from the materials drives the kmod check on
 * the first combination. The destination is saved once at the end, after which the form is
 * refreshed through imposta_form and PG1_compila unless its Tag mentions xlam.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Xml;
using System.Linq;


namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// modo decides how much existing destination content survives. An empty string wipes ROOT,
        /// including its attributes. "save_comb" keeps any existing children named
        /// xCombinazioni_name or xCondizioni_name directly under ROOT. Any other value, such as the
        /// tested "sollecitazioni", removes every child of ROOT but keeps its attributes. The
        /// source path comes from fileSwGen and the destination from fileXmlSwGen_temp; neither is
        /// a parameter.
        /// </summary>
        private void file_carica_dati_Iperspace_xml(string modo)
        {
            // ( usa il file xml di Iperspace : importazione sollecitazioni o geometria/materiali)
            // --------------------------------------------------------------------------------------------
            string p = fileSwGen;
            // The existence check only gives a plainer message; a file that exists but cannot be
            // opened or parsed is handled by the load below.
            if (!File.Exists(p))
            {
                MessageBox.Show("Impossibile leggere il file " + p, "warning");
                return;
            }
            //
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the source file are not
            // fetched while it is loaded.
            xmlDoc.XmlResolver = null;
            // flag starts true and is cleared only after Load returns, so any exception from a
            // locked, unreadable or malformed file leaves it true and leads to the error message
            // below; the exception itself is discarded.
            bool flag = true;
            try
            {
                xmlDoc.Load(fileSwGen);
                flag = false;
            }
            catch { }
            if (flag)
            {
                MessageBox.Show("Impossibile leggere il file " + p + ".\n\nVerificare che il file non sia già aperto.", "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // file xml di destinazione
            string f_out = fileXmlSwGen_temp;
            XmlDocument xmlDoc2 = new XmlDocument();
            // The destination file is created on demand by crea_xmlDatiCDS, and the second
            // existence check stops the import if that call left no file at the destination path.
            if (!File.Exists(f_out))
            {
                // aggiorna il file xml dati del computo
                crea_xmlDatiCDS();
            }
            if (!File.Exists(f_out))
            {
                MessageBox.Show("Impossibile creare il file di dati Iperspace");
                return;
            }
            //
            // carica il file xml dati del computo        
            xmlDoc2.Load(f_out);
            
            // These four node variables are reused by every block below in changing roles: source
            // list, destination container, element being built, or looked-up helper node.
            XmlNode node, node2, node3, node4;
            // s is scratch text reused throughout. s2 starts empty and, in the materials loop,
            // takes the service class of the last material carrying one; the combination check
            // reads it before s2 is reused for beam ids.
            string s, s2 = "";
            //
            XmlNode root = xmlDoc2.SelectSingleNode("ROOT");
            // A destination without a ROOT element gets one appended at document level before
            // anything is written under it.
            if (root == null)
            {
                root = xmlDoc2.CreateElement("ROOT");
                xmlDoc2.AppendChild(root);
            }
            // In the empty mode XmlElement.RemoveAll drops both the children and the attributes of
            // ROOT; the three attributes set next are written in every mode, so they always
            // describe the latest import.
            if (modo == "")
            {
                root.RemoveAll();
            }
            ((System.Xml.XmlElement)root).SetAttribute("fileRTF", fileSwGen);
            ((System.Xml.XmlElement)root).SetAttribute("sw", "Iperspace");
            ((System.Xml.XmlElement)root).SetAttribute("mode", "xml");

            // legge il nodo root
            XmlNode nodeRoot = xmlDoc.SelectSingleNode("model");
            //In alcune versione (es. Esia3) il root è "passport"
            if((nodeRoot == null) && xmlDoc.ChildNodes.Count > 0)
                    nodeRoot = xmlDoc.ChildNodes[xmlDoc.ChildNodes.Count - 1];

            // The source root is the document element when it is named model; otherwise the last
            // top-level node of the document is used. Returning here or at any later check before
            // the save leaves the destination file on disk as it was, because the changes made so
            // far exist only in memory.
            if (nodeRoot == null)
            {
                s = "Il file selezionato non contiene dati del progetto Ipersapace.";
                MessageBox.Show(s, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A root with no children is rejected the same way, before the form's shared
            // collections are cleared.
            if (nodeRoot.ChildNodes.Count == 0)
            {
                s = "Il file selezionato non contiene dati del progetto Ipersapace.";
                MessageBox.Show(s, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // 
            s = "";
            int id_comb_perm = 0;
            // km, k2 and k3 are scratch doubles reused for sizes, coordinates, kmod values,
            // durations and stress values. lm, fm and mf hold the unit factors derived from the
            // units element; fm and mf are rescaled once more before the stresses are converted.
            double km = 0, k2 = 0, k3 = 0, fm = 0, lm = 0, mf = 0;
            // classe stays 0 unless a material service class exists and the first combination
            // carries both kmod and duration; only values 1 to 3 are used afterwards.
            int classe = 0;
            //
            CombinazioniCarichi.Clear();
            CondizioniCarico.Clear();
            ListCoeffCombinazioni = new List<clCombinazioneCarico>();
            // Pr_NTC is replaced by a fresh instance when the kmod check runs; its load-duration
            // table also supplies the texts shown in the question to the user.
            clCarico Pr_NTC = new clCarico();

            // rimuove i figli dal nodo di importazione dati Iperspace
            foreach (XmlNode nodx in root.ChildNodes.Cast<XmlNode>().ToList())
                if (modo != "save_comb" || (nodx.Name != xCombinazioni_name && nodx.Name != xCondizioni_name))
                    root.RemoveChild(nodx);

            // rimuove i figli di rtf aggiornati con i nuovi dati Iperspace
            node = root.SelectSingleNode("ARCHIVIO_MATERIALI");
            // ToList in the loop above takes a snapshot of ROOT's children, so removing them while
            // iterating does not disturb the enumeration. In save_comb mode the only children kept
            // are those named xCombinazioni_name and xCondizioni_name.
            if (node != null)
                node.ParentNode.RemoveChild(node);
            //
            node = root.SelectSingleNode("ARCHIVIO_SEZIONI");
            if (node != null)
                node.ParentNode.RemoveChild(node);
            //
            //
            node = root.SelectSingleNode("NODI3D");
            if (node != null)
                node.ParentNode.RemoveChild(node);
            //
            node = root.SelectSingleNode("ASTE");
            if (node != null)
                node.ParentNode.RemoveChild(node);
            //     
            if (modo != "save_comb")
            {               
              node = root.SelectSingleNode(xCombinazioni_name);
                if (node != null)
                    node.ParentNode.RemoveChild(node);

                node = root.SelectSingleNode(xCondizioni_name);
                if (node != null)
                    node.ParentNode.RemoveChild(node);
            }

            //
            node = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (node != null)
                node.ParentNode.RemoveChild(node);
            //
            node = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (node != null)
                node.ParentNode.RemoveChild(node);
            //
            if (modo == "sollecitazioni")
            {
                node = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                if (node != null)
                    node.ParentNode.RemoveChild(node);
            }

            // Everything from the units check to the service-class attribute runs in one try
            // block. An exception in any step shows its message at the catch, skips the remaining
            // steps, and still lets the save below write whatever ROOT holds by then. The explicit
            // returns inside the block leave the method before the save, so the file on disk keeps
            // its previous content.
            try
            {
                // aggiunge le unità di misura nella lunghezza e nella forza
                node = nodeRoot.SelectSingleNode("units");
                // The units element is required, because every length, force and moment conversion
                // below depends on the factors derived from it.
                if(node == null)
                {
                    s = "Impossibile leggere i dati del progetto Iperspace:\n\n  - dati sulle unità di misura mancanti (L)";
                    MessageBox.Show(s, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The length attribute is checked here and the force attribute further down; each
                // must exist before its factor is computed.
                if (node.Attributes.GetNamedItem("length") == null)
                {
                    s = "Impossibile leggere i dati del progetto Iperspace:\n\n  - dati sulle unità di misura mancanti (F)";
                    MessageBox.Show(s, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // lm converts source lengths to millimetres: mm 1, cm 10, m 1000, km 1000000, in
                // 25.4, ft 12 * 25.4 = 304.8. The comparison ignores case, and any other text
                // leaves lm at 0.
                string umL = node.Attributes.GetNamedItem("length").Value;
                if (umL.ToLower() == "mm") 
                    lm = 1;
                if (umL.ToLower() == "cm") 
                    lm = 10;
                if (umL.ToLower() == "m") 
                    lm = 1000;
                if (umL.ToLower() == "km") 
                    lm = 1000 * 1000;
                if (umL.ToLower() == "in") 
                    lm = 25.4;
                if (umL.ToLower() == "ft") 
                    lm = 12 * 25.4;
                //
                if (node.Attributes.GetNamedItem("force") == null)
                {
                    s = "Impossibile leggere i dati del progetto Iperspace:\n\n  - dati sulle unità di misra mancanti (F)";
                    MessageBox.Show(s, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // fm converts source forces to newtons: N 1, kN 1000, kgf 10, ton 10000, lb
                // 4.44822, kip 4448.22. As with lengths, case is ignored and an unrecognized unit
                // leaves fm at 0.
                string umF = node.Attributes.GetNamedItem("force").Value;
                if (umF.ToLower() == "n") 
                    fm = 1;
                if (umF.ToLower() == "kn") 
                    fm = 1000;
                if (umF.ToLower() == "kgf") 
                    fm = 10;
                if (umF.ToLower() == "ton") 
                    fm = 10 * 1000;
                // 1 lb is about 4.448 N.
                if (umF.ToLower() == "lb") 
                    fm = 4.44822;
                if (umF.ToLower() == "kip") 
                    fm = 4448.22;

                // umM is the moment unit as text, the force unit followed by the length unit; kN
                // with m gives kNm.
                string umM = umF + umL;
                // mf converts source moments to newton-millimetres; kN with m gives 1000 * 1000 =
                // 1000000. Because mf is a product, it is 0 when either unit is unrecognized. This
                // single test therefore rejects an unknown length or force unit, and the message
                // echoes both texts.
                mf = fm * lm;
                if (mf == 0)
                {
                    s = "Impossibile leggere i dati del progetto Iperspace.\n\n  Dati sulle unità di misra mancanti:\n\n ";
                    s = s + "  - lunghezze = " + umL + "\n\n";
                    s = s + "  - forze = " + umF + "\n\n";
                    MessageBox.Show(s, "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // 1 = Proprietà 
                node = xmlDoc2.CreateElement("UM");
                root.AppendChild(node);
                ((System.Xml.XmlElement)node).SetAttribute("UML", umL);
                ((System.Xml.XmlElement)node).SetAttribute("UMF", umF);
                ((System.Xml.XmlElement)node).SetAttribute("UMm", umM);
                ((System.Xml.XmlElement)node).SetAttribute("sL", lm.ToString());
                ((System.Xml.XmlElement)node).SetAttribute("sF", fm.ToString());
                ((System.Xml.XmlElement)node).SetAttribute("sM", mf.ToString());

                //-------------------------------------------------------------------------------------------------------------
                // aggiorna archivio sezioni
                node2 = nodeRoot.SelectSingleNode("section_list");
                // A missing section list is only a warning; the import continues without an
                // ARCHIVIO_SEZIONI element.
                if (node2 == null)
                {
                    s = "Nel file mancano i dati delle sezioni." +
                        "\n Nella definizione delle aste verranno assegnate le sezioni di default.";
                    MessageBox.Show(s, "warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The archive is declared in mm because b and h below are converted to
                    // millimetres.
                    node = xmlDoc2.CreateElement("ARCHIVIO_SEZIONI");
                    root.AppendChild(node);
                    ((System.Xml.XmlElement)node).SetAttribute("UM", "mm");
                    
                    // legge le sezioni
                    foreach (XmlNode nod1 in node2.SelectNodes("section"))
                    {
                        // Each section is rebuilt one attribute at a time: name is stored also as
                        // descrizione, and unique_id also as numero. A source attribute that is
                        // absent is not written at all, except b and h, which are always present.
                        node3 = xmlDoc2.CreateElement("sezione");
                        if(nod1.Attributes.GetNamedItem("name") != null)
                        {
                            ((System.Xml.XmlElement)node3).SetAttribute("descrizione", nod1.Attributes.GetNamedItem("name").Value);
                            ((System.Xml.XmlElement)node3).SetAttribute("name", nod1.Attributes.GetNamedItem("name").Value);
                        }
                        //
                        if(nod1.Attributes.GetNamedItem("type") != null)
                        {
                            // The original type stays in type. tipo gets the same text, except
                            // that any type beginning with rect is written as rettangolare.
                            s = nod1.Attributes.GetNamedItem("type").Value;
                            ((System.Xml.XmlElement)node3).SetAttribute("type", s);
                            //
                            if(s.StartsWith("rect"))
                                s = "rettangolare";
                            ((System.Xml.XmlElement)node3).SetAttribute("tipo", s);
                        }
                            
                        // index = id
                        if (nod1.Attributes.GetNamedItem("unique_id") != null)
                        {
                            ((System.Xml.XmlElement)node3).SetAttribute("unique_id", nod1.Attributes.GetNamedItem("unique_id").Value);
                            ((System.Xml.XmlElement)node3).SetAttribute("numero", nod1.Attributes.GetNamedItem("unique_id").Value);
                        }
                        //
                        if (nod1.Attributes.GetNamedItem("bound_y") != null)                        
                            ((System.Xml.XmlElement)node3).SetAttribute("bound_y", nod1.Attributes.GetNamedItem("bound_y").Value);
                        // bound_y and bound_z are copied as text, without the length factor that b
                        // and h receive.
                        if (nod1.Attributes.GetNamedItem("bound_z") != null)
                            ((System.Xml.XmlElement)node3).SetAttribute("bound_z", nod1.Attributes.GetNamedItem("bound_z").Value);                    
                        //
                        km = 0;
                        // b and h are scaled to millimetres and default to 0 when absent; with
                        // lengths in m, b = 0.12 gives 0.12 * 1000 = 120.
                        k2 = 0;
                        if(nod1.Attributes.GetNamedItem("b") != null)
                            km = lm * clFunctionsGen.func_converti_string_to_db(nod1.Attributes.GetNamedItem("b").Value);
                        if (nod1.Attributes.GetNamedItem("h") != null)
                            k2 = lm * clFunctionsGen.func_converti_string_to_db(nod1.Attributes.GetNamedItem("h").Value);                        

                        ((System.Xml.XmlElement)node3).SetAttribute("b", km.ToString());
                        ((System.Xml.XmlElement)node3).SetAttribute("h", k2.ToString());

                        // Each sezione is attached after all its attributes are set, so the
                        // archive lists sections in source order.
                        node.AppendChild(node3);
                    }
                }
                //----------------------------------------------------------------------------------------------------------

                // aggiorna archivio materiali
                node2 = nodeRoot.SelectSingleNode("materials_list");
                // Without a materials list only a warning is shown. s2 then stays empty, which
                // disables the kmod check on the combinations.
                if (node2 == null)
                {
                    s = "Nel file mancano i dati dei materiali." +
                        "\n Alle aste verrà assegnato il materiale legno standard.";
                    MessageBox.Show(s, "warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    node = xmlDoc2.CreateElement("ARCHIVIO_MATERIALI");
                    root.AppendChild(node);
                                                  
                    // legge i materiali
                    foreach (XmlNode nod1 in node2.SelectNodes("material"))
                    {
                        // Each material maps name to name, descrizione and tipo. A name beginning
                        // with legno, in any case, is reduced to legno for descrizione and tipo,
                        // while name keeps the full text.
                        node3 = xmlDoc2.CreateElement("materiale");
                        if (nod1.Attributes.GetNamedItem("name") != null)
                        {
                            s = nod1.Attributes.GetNamedItem("name").Value;
                            ((System.Xml.XmlElement)node3).SetAttribute("name", s);
                            if(s.ToLower().StartsWith("legno"))
                                s = "legno";
                            //
                            ((System.Xml.XmlElement)node3).SetAttribute("descrizione", s);
                            ((System.Xml.XmlElement)node3).SetAttribute("tipo", s);
                        }
                        //
                        if (nod1.Attributes.GetNamedItem("class") != null)
                        {
                            s = nod1.Attributes.GetNamedItem("class").Value;
                            ((System.Xml.XmlElement)node3).SetAttribute("class", s);
                            ((System.Xml.XmlElement)node3).SetAttribute("classe", s);
                        }

                        // id
                        if (nod1.Attributes.GetNamedItem("unique_id") != null)
                        {
                            s = nod1.Attributes.GetNamedItem("unique_id").Value;
                            ((System.Xml.XmlElement)node3).SetAttribute("unique_id", s);
                            ((System.Xml.XmlElement)node3).SetAttribute("numero", s);
                        }
                        //
                        if (nod1.Attributes.GetNamedItem("service_class") != null)
                        {
                            // service_class is stored under both names and kept in s2; with
                            // several materials, only the last one carrying the attribute counts.
                            s = nod1.Attributes.GetNamedItem("service_class").Value;
                            ((System.Xml.XmlElement)node3).SetAttribute("service_class", s);
                            ((System.Xml.XmlElement)node3).SetAttribute("classe_servizio", s);
                            s2 = s;
                        }

                        // si copia l'intero nodo
                        node3.InnerXml = nod1.InnerXml;

                        // InnerXml copies the child markup of the source material unchanged.
                        // Attributes of the source element itself reach the destination only
                        // through the mapped names above.
                        node.AppendChild(node3);
                    }
                }
                //----------------------------------------------------------------------------------------------------------
                // aggiorna archivio dei nodi e delle coordinate
                node2 = nodeRoot.SelectSingleNode("nodes_list");
                // A missing node list is skipped without a warning. Beams are still read, but
                // their end-node indices cannot be resolved and are left out.
                if (node2 != null)
                {
                    // NODI3D is declared in mm, matching the converted coordinates.
                    node = xmlDoc2.CreateElement("NODI3D");
                    root.AppendChild(node);
                    ((System.Xml.XmlElement)node).SetAttribute("UM", "mm");

                  foreach (XmlNode nod1 in node2.SelectNodes("node"))
                    {
                        // Nodes keep name and unique_id, and index is stored also as numero; beams
                        // refer to nodes through that index.
                        node3 = xmlDoc2.CreateElement("nodo");
                        
                        if (nod1.Attributes.GetNamedItem("name") != null)
                        {
                            s = nod1.Attributes.GetNamedItem("name").Value;
                            ((System.Xml.XmlElement)node3).SetAttribute("name", s);
                        }

                        if (nod1.Attributes.GetNamedItem("unique_id") != null)
                        {
                            s = nod1.Attributes.GetNamedItem("unique_id").Value;
                            ((System.Xml.XmlElement)node3).SetAttribute("unique_id", s);
                        }
                 
                        if (nod1.Attributes.GetNamedItem("index") != null)
                        {
                            s = nod1.Attributes.GetNamedItem("index").Value;
                            ((System.Xml.XmlElement)node3).SetAttribute("index", s);
                            ((System.Xml.XmlElement)node3).SetAttribute("numero", s);
                        }
                        //
                        km = 0;
                        k2 = 0;
                        k3 = 0;
                        // Coordinates are scaled to millimetres and then rounded to whole numbers
                        // by Math.Round, which by default rounds halves to the even neighbour.
                        // With lengths in mm, x = 12.5 is written as 12 while 13.5 becomes 14.
                        if (nod1.Attributes.GetNamedItem("x") != null)
                            km = lm * clFunctionsGen.func_converti_string_to_db(nod1.Attributes.GetNamedItem("x").Value);
                        if (nod1.Attributes.GetNamedItem("y") != null)
                            k2 = lm * clFunctionsGen.func_converti_string_to_db(nod1.Attributes.GetNamedItem("y").Value);
                        if (nod1.Attributes.GetNamedItem("z") != null)
                            k3 = lm * clFunctionsGen.func_converti_string_to_db(nod1.Attributes.GetNamedItem("z").Value);

                        ((System.Xml.XmlElement)node3).SetAttribute("X", Math.Round(km, 0).ToString());
                        ((System.Xml.XmlElement)node3).SetAttribute("Y", Math.Round(k2, 0).ToString());
                        ((System.Xml.XmlElement)node3).SetAttribute("Z", Math.Round(k3, 0).ToString());

                        node.AppendChild(node3);
                    }
                }
                //----------------------------------------------------------------------------------------------------
                // aggiorna archivio delle aste
                node2 = nodeRoot.SelectSingleNode("beams_list");
                // Missing beams produce a warning only. Stress rows are built independently from
                // the stresses element and carry the beam index and id found there.
                if (node2 == null)
                {
                    s = "Nel file mancano i dati delle aste." +
                        "\n ";
                    MessageBox.Show(s, "warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    node = xmlDoc2.CreateElement("ASTE");
                    root.AppendChild(node);

                    // legge le aste
                    foreach (XmlNode nod1 in node2.SelectNodes("beam"))
                    {
                        node3 = xmlDoc2.CreateElement("asta");
                                            
                        // Every attribute of the source beam is first copied under its own name,
                        // and selected ones also get the names used elsewhere: name to nome and
                        // descrizione, type to tipo, index to numero, material_id to materiale and
                        // section_id to sezione.
                        foreach(XmlAttribute att1 in nod1.Attributes)
                        {
                            s = att1.Name;
                            ((System.Xml.XmlElement)node3).SetAttribute(att1.Name, att1.Value);

                            if(att1.Name.ToString() == "name")
                            {
                                ((System.Xml.XmlElement)node3).SetAttribute("nome", att1.Value);
                                ((System.Xml.XmlElement)node3).SetAttribute("descrizione", att1.Value);
                            }

                            // Any type other than pillar, including an unknown one, becomes trave.
                            if(att1.Name == "type")
                            {
                                s = "trave";
                                if (att1.Value == "pillar") s = "pilastro";
                                ((System.Xml.XmlElement)node3).SetAttribute("tipo", s);
                            }

                            if(att1.Name == "index")
                            {
                                ((System.Xml.XmlElement)node3).SetAttribute("numero", att1.Value);
                            }

                            if (att1.Name == "material_id")
                            {
                                ((System.Xml.XmlElement)node3).SetAttribute("materiale", att1.Value);
                            }

                            if (att1.Name == "node1_id")
                            {
                                // The start node is found by matching node1_id against the
                                // unique_id attributes in the source node list, and that node's
                                // index, not its id, is stored as Nodo_in. If no node matches, or
                                // the match has no index, Nodo_in is not written. The id is placed
                                // inside single quotes in the XPath.
                                node4 = nodeRoot.SelectSingleNode("nodes_list/node[@unique_id='" + att1.Value + "']");
                                if(node4 != null)
                                {
                                    if(node4.Attributes.GetNamedItem("index") != null)
                                        ((System.Xml.XmlElement)node3).SetAttribute("Nodo_in", node4.Attributes.GetNamedItem("index").Value);
                                }

                            }

                            if (att1.Name == "node2_id")
                            {
                                // Nodo_fin is resolved the same way from node2_id.
                                node4 = nodeRoot.SelectSingleNode("nodes_list/node[@unique_id='" + att1.Value + "']");
                                if (node4 != null)
                                {
                                    if (node4.Attributes.GetNamedItem("index") != null)
                                        ((System.Xml.XmlElement)node3).SetAttribute("Nodo_fin", node4.Attributes.GetNamedItem("index").Value);
                                }

                            }

                            if (att1.Name == "section_id")
                            {
                                ((System.Xml.XmlElement)node3).SetAttribute("sezione", att1.Value);
                            }

                        }
                        
                        // si copia l'intero nodo
                        node3.InnerText = nod1.InnerText;

                        // The copied InnerText carries only the text of the source beam's content,
                        // not any nested element structure.
                        node.AppendChild(node3);
                    }
                }
                //----------------------------------------------------------------------------------------------------
                node = nodeRoot.SelectSingleNode("solution");
                // The conditions container is created whenever a solution element exists, even if
                // it holds no factors.
                if (node != null)
                {
                    // aggiunge i coefficienti
                    node2 = xmlDoc2.CreateElement(xCondizioni_name);
                    root.AppendChild(node2);

                    // 'aggiunge il blocco per il kmod 
                    node3 = nodeRoot.SelectSingleNode("solution/factors");
                    if(node3 != null)
                    {
                        foreach (XmlNode nod1 in node3.SelectNodes("factor"))
                        {
                            node4 = xmlDoc2.CreateElement("condizione");
                            foreach (XmlAttribute att1 in nod1.Attributes)
                            {
                                // All factor attributes are copied under their own names;
                                // load_case_name is also stored as nome and descrizione.
                                s = att1.Name;
                                ((System.Xml.XmlElement)node4).SetAttribute(att1.Name, att1.Value);
                                if (att1.Name == "load_case_name")
                                {
                                    ((System.Xml.XmlElement)node4).SetAttribute("nome", att1.Value);
                                    ((System.Xml.XmlElement)node4).SetAttribute("descrizione", att1.Value);
                                }
                            }
                            node4.InnerText = nod1.InnerText;
                            // numero is set after the append from the container's child count,
                            // giving 1, 2, 3 in source order. The container is new for this
                            // import, so numbering always restarts at 1.
                            node2.AppendChild(node4);
                            ((System.Xml.XmlElement)node4).SetAttribute("numero", node2.ChildNodes.Count.ToString());
                        }
                    }
                }
                //----------------------------------------------------------------------------------------------------
                // aggiorna archivio combinazioni car. orig. Iper. (incluse durate non Eurocodice)
                int dK = 0, ip = 0;
                // The solution element is looked up again. Without it a warning is shown and no
                // new combinations container is written; stress rows are appended only when their
                // combination is found.
                node = nodeRoot.SelectSingleNode("solution");
                if (node == null)
                {
                    s = "Nel file mancano i dati delle combinazioni di calcolo." +
                        "\n ";
                    MessageBox.Show(s, "warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {  
                    // 'legge i parametri del kmod (durata N/A)
                    node2 = node.SelectSingleNode("help/combination/duration");
                    if(node2 != null)
                    {
                        s = node2.InnerText.ToLower();
                        string[] vet_s = s.Split(',');
                        for (int i = 0; i < vet_s.Length; i++)
                        {
                            if (vet_s[i].Contains("=") && vet_s[i].Contains("permanent"))
                            {
                                id_comb_perm = clFunctionsGen.func_converti_string_to_int(vet_s[i].Split('=')[0].Trim());
                            }
                        }
                    }

                    // A fresh combinations container is appended under ROOT. It collects the
                    // combinations of every solution element in the source.
                    node2 = xmlDoc2.CreateElement(xCombinazioni_name);
                    root.AppendChild(node2);

                    foreach (XmlNode nod1 in nodeRoot.SelectNodes("solution"))
                    {
                        foreach (XmlNode nod2 in nod1.SelectNodes("combination"))
                        {
                            node3 = xmlDoc2.CreateElement("combinazione");
                            // add starts true for each combination and is cleared only by the
                            // type_description test below.
                            bool add = true;

                            // ------------------------------------------------------------
                            if (ip == 0)
                            {
                                // The kmod check runs only for the first combination read, because
                                // ip is forced to 1 at the end of this block whatever happens. A
                                // first combination lacking kmod or duration therefore disables
                                // the check for the whole import.
                                if (nod2.Attributes.GetNamedItem("kmod") != null && nod2.Attributes.GetNamedItem("duration") != null)
                                {
                                    // km takes the kmod written in the file and ip its duration
                                    // index. The service class from the materials must parse to 1,
                                    // 2 or 3 for the comparison to run.
                                    km = clFunctionsGen.func_converti_string_to_db(nod2.Attributes.GetNamedItem("kmod").Value);
                                    ip = clFunctionsGen.func_converti_string_to_int(nod2.Attributes.GetNamedItem("duration").Value);

                                    if (s2 != "")
                                    {
                                        classe = clFunctionsGen.func_converti_string_to_int(s2);
                                        if (classe > 0 && classe < 4)
                                        {
                                            // verifica kmod
                                            Pr_NTC = new clCarico();
                                            Pr_NTC.classe_servizio = classe;
                                            Pr_NTC.durata = ip;
                                            k2 = Pr_NTC.Kmod(frmMain.Progetto.ParametriCalcolo.Norma);
                                            // Kmod gives the expected value for the service class,
                                            // the duration and the project's standard. If that
                                            // value exceeds the file's kmod, the next lower
                                            // duration is tried, and an exact match sets dK to -1.
                                            // If it is lower, the next higher duration is tried,
                                            // and a match sets dK to +1. Any other outcome leaves
                                            // dK at 0, and no question is asked.
                                            if (k2 > km)
                                            {
                                                Pr_NTC.durata = ip - 1;
                                                k3 = Pr_NTC.Kmod(frmMain.Progetto.ParametriCalcolo.Norma);
                                                if (k3 == km) dK = -1;
                                            }
                                            if (k2 < km && ip > 0)
                                            {
                                                Pr_NTC.durata = ip + 1;
                                                k3 = Pr_NTC.Kmod(frmMain.Progetto.ParametriCalcolo.Norma);
                                                if (k3 == km) dK = 1;
                                            }
                                            if (dK != 0)
                                            {
                                                // The question shows the duration text for the
                                                // shifted value, which Pr_NTC.durata still holds,
                                                // and for the file's value, durata - dK. With a file
                                                // duration of 2 and a kmod matching duration 3, dK
                                                // is +1, and the texts for indices 3 and 2 are
                                                // shown.
                                                string nome_comb = "combinazione 1";
                                                if (nod2.Attributes.GetNamedItem("name") != null)
                                                    nome_comb = nome_comb + " (" + nod2.Attributes.GetNamedItem("name").Value + ")";
                                                //
                                                string durata_s = Pr_NTC.Arr_durate_carico[Pr_NTC.durata];
                                                //
                                                s = "Attenzione! E' stata rilevata una differenza tra il valore del kmod e la durata minima dei carichi.\n";
                                                s += "\nScegli l'opzione da adottare :\n\n";
                                                s += "- SI : assume la durata dedotta dal valore di kmod (scelta consigliata)\n";
                                                s += "   (esempio " + nome_comb + " : " + durata_s + "\n\n";
                                                s += "- NO : assume la durata indicata nella descrizione della combinazione di carico\n";
                                                s += "   (esempio " + nome_comb + " : " + Pr_NTC.Arr_durate_carico[Pr_NTC.durata - dK] + "\n\n";
                                                //
                                                DialogResult scelta = MessageBox.Show(s, "durata carichi", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                                                // Answering No resets dK, so durations are copied as
                                                // in the file. Yes keeps dK, which is then added to
                                                // the duration of every combination, including this
                                                // first one.
                                                if (scelta == DialogResult.No) dK = 0;
                                            }
                                        }
                                    }
                                }
                                ip = 1;
                            }
                            //------------------------------------------------------------
 
                            foreach (XmlAttribute att1 in nod2.Attributes)
                            {
                                // All attributes of the combination are copied under their own
                                // names, including unique_id, which the stress rows match against
                                // later.
                                s = att1.Name;
                                ((System.Xml.XmlElement)node3).SetAttribute(att1.Name, att1.Value);

                                if (att1.Name.ToString() == "name")
                                {
                                    ((System.Xml.XmlElement)node3).SetAttribute("nome", att1.Value);
                                    ((System.Xml.XmlElement)node3).SetAttribute("descrizione", att1.Value);
                                }

                                if (att1.Name == "type_description")
                                {
                                    s = att1.Value;
                                    // A combination whose type_description lacks the text STR
                                    // (case-sensitive) is built but never appended. A combination
                                    // without type_description is kept.
                                    if (!(s.Contains("STR"))) add = false;
                                }

                                if (att1.Name == "index")
                                {
                                    ((System.Xml.XmlElement)node3).SetAttribute("index", att1.Value);
                                }

                                if (att1.Name == "duration")
                                {
                                    // durata is the duration parsed as an integer plus dK, written
                                    // as a whole number; with dK = -1, a duration of 3 becomes 2.
                                    // A combination without a duration attribute gets no durata.
                                    km = clFunctionsGen.func_converti_string_to_int(att1.Value);
                                    km += dK;
                                    ((System.Xml.XmlElement)node3).SetAttribute("durata", km.ToString());
                                }
                            }

                            // HEARTHQUAKE (dati di input) =1
                            if (add)
                            {
                                // The seismic flag comes from the active attribute of the
                                // hearthquake child. The value 1 also sets durata to 4, replacing
                                // any value shifted by dK.
                                node4 = nod2.SelectSingleNode("hearthquake");
                                if (node4 != null)
                                {
                                    if (node4.Attributes.GetNamedItem("active") != null)
                                    {
                                        s = node4.Attributes.GetNamedItem("active").Value;
                                        ((System.Xml.XmlElement)node3).SetAttribute("sisma", s);

                                        if (s == "1")
                                            ((System.Xml.XmlElement)node3).SetAttribute("durata", "4");
                                    }
                                }

                                node2.AppendChild(node3);
                            }
                        }
                    }

                }

                //----------------------------------------------------------------------------------------------------
                // aggiorna il nodo sollecitazioni
                node = nodeRoot.SelectSingleNode("stresses");
                // A missing stresses element is only a warning; the combined-characteristics
                // containers are then not created.
                if (node == null)
                {
                    s = "Nel file mancano i dati delle sollecitazioni aste." +
                        "\n ";
                    MessageBox.Show(s, "warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Two levels are created: CARATTERISTICHE_COMBINATE_ASTE holds one
                    // CARATTERISTICHE_ASTE_COMBINAZIONE element, and every converted stress row is
                    // appended to the inner one.
                    node2 = xmlDoc2.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                    root.AppendChild(node2);

                    node3 = xmlDoc2.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                    node2.AppendChild(node3);

                    // aggiorna il nodo sollecitazioni aste con : n d v
                    node2 = xmlDoc2.CreateElement("stresses");
                    root.AppendChild(node2);
                    // A raw copy of the source stresses is also kept under ROOT; InnerXml, set
                    // after InnerText, replaces that text with the full child markup.
                    node2.InnerText = node.InnerText;
                    node2.InnerXml = node.InnerXml;

                    // aggiunge le unità si misura
                    ((System.Xml.XmlElement)node3).SetAttribute("UML_orig", umL);
                    ((System.Xml.XmlElement)node3).SetAttribute("UMF_orig", umF);
                    ((System.Xml.XmlElement)node3).SetAttribute("UMm_orig", umM);
                    ((System.Xml.XmlElement)node3).SetAttribute("UML", "m");
                    ((System.Xml.XmlElement)node3).SetAttribute("UMF", "kN");
                    ((System.Xml.XmlElement)node3).SetAttribute("UMm", "kNm");
                    ((System.Xml.XmlElement)node3).SetAttribute("sL", lm.ToString());
                    ((System.Xml.XmlElement)node3).SetAttribute("sF", fm.ToString());
                    ((System.Xml.XmlElement)node3).SetAttribute("sM", mf.ToString());

                    // contenitore delle caratteristiche delle aste
                    node2 = node3;

                    // usa kN e kNm
                    fm = fm / 1000;
                    // The sL, sF and sM attributes above record the factors to mm and N. From here
                    // on, fm and mf are divided so that results come out in kN and kNm. With
                    // source units N and mm, fm becomes 0.001 and mf 0.000001, so N = 12500
                    // becomes 12.5 and MY = 3500000 becomes 3.5. With kN and m, both factors
                    // become 1.
                    mf = mf / (1000 * 1000);

                    //
                    km = 1;    // stringa
                    s = "";
                    s2 = "";
                    // cifre is the number of decimals kept for every converted force and moment.
                    int cifre = 3;
                    // s and s2 are reset for each beam_stresses element and then hold its
                    // beam_index and beam_id, which every row of that beam carries as numero and
                    // id; a missing attribute gives an empty value.
                    foreach (XmlNode nod1 in node.SelectNodes("beam_stresses"))
                    {
                        s = "";
                        s2 = "";
                        if (nod1.Attributes.GetNamedItem("beam_index") != null)
                        {
                            s = nod1.Attributes.GetNamedItem("beam_index").Value;
                        }
                        if (nod1.Attributes.GetNamedItem("beam_id") != null)
                        {
                            s2 = nod1.Attributes.GetNamedItem("beam_id").Value;
                        }
                        //
                        foreach (XmlNode nod2 in nod1.SelectNodes("stress"))
                        {
                            // One asta row is built for each stress element of the beam; it is
                            // attached only if every check below succeeds.
                            node3 = xmlDoc2.CreateElement("asta");

                            // aggiunge gli attributi
                            ((System.Xml.XmlElement)node3).SetAttribute("numero", s);
                            ((System.Xml.XmlElement)node3).SetAttribute("id", s2);

                            // recupera la combinazione di carico
                            string id_comb = "";
                            node4 = nod2.SelectSingleNode("stress_comb");
                            if (node4 != null)
                            {
                                // A stress without stress_comb or without comb_id produces no row,
                                // since every following step sits inside these checks.
                                if (node4.Attributes.GetNamedItem("comb_id") != null)
                                {
                                    id_comb = node4.Attributes.GetNamedItem("comb_id").Value;
                                    // The combination is looked up among those just written, by
                                    // matching its unique_id with comb_id; the path names
                                    // COMBINAZIONI_CALCOLO literally. A stress whose combination
                                    // is not there produces no row. This includes a stress whose
                                    // combination was skipped because its type_description lacked
                                    // STR.
                                    XmlNode nod3 = xmlDoc2.SelectSingleNode("ROOT/COMBINAZIONI_CALCOLO/combinazione[@unique_id='" + id_comb + "']");
                                    // index, name and descrizione of the matched combination are
                                    // read without null checks, so a combination lacking any of
                                    // them throws and ends the import at the outer catch. durata,
                                    // sisma and tipo are copied only when present.
                                    if (nod3 != null)
                                    {
                                        ((System.Xml.XmlElement)node3).SetAttribute("comb_id", id_comb);
                                        ((System.Xml.XmlElement)node3).SetAttribute("comb_index", nod3.Attributes.GetNamedItem("index").Value);
                                        ((System.Xml.XmlElement)node3).SetAttribute("comb", nod3.Attributes.GetNamedItem("index").Value);
                                        ((System.Xml.XmlElement)node3).SetAttribute("comb_name", nod3.Attributes.GetNamedItem("name").Value);
                                        ((System.Xml.XmlElement)node3).SetAttribute("comb_descr", nod3.Attributes.GetNamedItem("descrizione").Value);
                                        if (nod3.Attributes.GetNamedItem("durata") != null)
                                            ((System.Xml.XmlElement)node3).SetAttribute("durata", nod3.Attributes.GetNamedItem("durata").Value);
                                        // sisma taken from the combination may be overwritten just
                                        // below by the seismic attribute of the stress's own
                                        // stress_comb element.
                                        if (nod3.Attributes.GetNamedItem("sisma") != null)
                                            ((System.Xml.XmlElement)node3).SetAttribute("sisma", nod3.Attributes.GetNamedItem("sisma").Value);
                                        if (nod3.Attributes.GetNamedItem("tipo") != null)
                                            ((System.Xml.XmlElement)node3).SetAttribute("tipo", nod3.Attributes.GetNamedItem("tipo").Value);

                                        // lo indica se la combinazione e di tipo sismico
                                        if (node4.Attributes.GetNamedItem("seismic") != null)
                                            ((System.Xml.XmlElement)node3).SetAttribute("sisma", node4.Attributes.GetNamedItem("seismic").Value);

                                        // sollecitazioni N
                                        node4 = nod2.SelectSingleNode("stress_node_in");
                                        // Values are read in a fixed chain: N, TY, TZ, MY, MZ and
                                        // MT at the start node, then the same at the end node,
                                        // each nested inside the check of the previous one. The
                                        // row is appended only at the innermost step, so a single
                                        // missing attribute at either end drops the whole row
                                        // without a message.
                                        if (node4 != null)
                                        {
                                            if (node4.Attributes.GetNamedItem("N") != null)
                                            {
                                                // Axial force is converted with fm, keeps its sign
                                                // and is rounded to three decimals.
                                                km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("N").Value);
                                                km = fm * km;
                                                km = Math.Round(km, cifre);
                                                ((System.Xml.XmlElement)node3).SetAttribute("N_in", km.ToString());

                                                // sollecitazioni T, M in posizione 1                                            
                                                if (node4.Attributes.GetNamedItem("TY") != null)
                                                {
                                                    // TY becomes Vx_in with its sign inverted after
                                                    // conversion; TY = -2000 with forces in N gives -1 *
                                                    // 0.001 * -2000 = 2.
                                                    km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("TY").Value);
                                                    km = -1d * fm * km;
                                                    km = Math.Round(km, cifre);
                                                    ((System.Xml.XmlElement)node3).SetAttribute("Vx_in", km.ToString());

                                                    if (node4.Attributes.GetNamedItem("TZ") != null)
                                                    {
                                                        // TZ becomes Vy_in, also with its sign inverted.
                                                        km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("TZ").Value);
                                                        km = -1d * fm * km;
                                                        km = Math.Round(km, cifre);
                                                        ((System.Xml.XmlElement)node3).SetAttribute("Vy_in", km.ToString());

                                                        if (node4.Attributes.GetNamedItem("MY") != null)
                                                        {
                                                            // Moments use mf and keep their sign: MY becomes
                                                            // Mx_in, MZ becomes My_in and MT becomes Mz_in.
                                                            km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("MY").Value);
                                                            km = mf * km;
                                                            km = Math.Round(km, cifre);
                                                            ((System.Xml.XmlElement)node3).SetAttribute("Mx_in", km.ToString());

                                                            if (node4.Attributes.GetNamedItem("MZ") != null)
                                                            {
                                                                km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("MZ").Value);
                                                                km = mf * km;
                                                                km = Math.Round(km, cifre);
                                                                ((System.Xml.XmlElement)node3).SetAttribute("My_in", km.ToString());

                                                                if (node4.Attributes.GetNamedItem("MT") != null)
                                                                {
                                                                    km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("MT").Value);
                                                                    km = mf * km;
                                                                    km = Math.Round(km, cifre);
                                                                    ((System.Xml.XmlElement)node3).SetAttribute("Mz_in", km.ToString());

                                                                    // sollecitazioni N  in posizione 2
                                                                    node4 = nod2.SelectSingleNode("stress_node_fin");
                                                                    // The end-node values go to the _fin attributes,
                                                                    // read in the same order N, TY, TZ, MY, MZ, MT.
                                                                    if (node4 != null)
                                                                    {
                                                                        if (node4.Attributes.GetNamedItem("N") != null)
                                                                        {
                                                                            km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("N").Value);
                                                                            km = fm * km;
                                                                            km = Math.Round(km, cifre);
                                                                            ((System.Xml.XmlElement)node3).SetAttribute("N_fin", km.ToString());

                                                                            // sollecitazioni T, M in posizione 2
                                                                            if (node4.Attributes.GetNamedItem("TY") != null)
                                                                            {
                                                                                km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("TY").Value);
                                                                                // TY at the end node is inverted as at the start
                                                                                // node.
                                                                                km = -1d * fm * km;
                                                                                km = Math.Round(km, cifre);
                                                                                ((System.Xml.XmlElement)node3).SetAttribute("Vx_fin", km.ToString());

                                                                                if (node4.Attributes.GetNamedItem("TZ") != null)
                                                                                {
                                                                                    km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("TZ").Value);
                                                                                    km = fm * km;
                                                                                    km = Math.Round(km, cifre);
                                                                                    ((System.Xml.XmlElement)node3).SetAttribute("Vy_fin", km.ToString());

                                                                                    if (node4.Attributes.GetNamedItem("MY") != null)
                                                                                    {
                                                                                        km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("MY").Value);
                                                                                        km = mf * km;
                                                                                        km = Math.Round(km, cifre);
                                                                                        ((System.Xml.XmlElement)node3).SetAttribute("Mx_fin", km.ToString());

                                                                                        if (node4.Attributes.GetNamedItem("MZ") != null)
                                                                                        {
                                                                                            km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("MZ").Value);
                                                                                            km = mf * km;
                                                                                            km = Math.Round(km, cifre);
                                                                                            ((System.Xml.XmlElement)node3).SetAttribute("My_fin", km.ToString());

                                                                                            if (node4.Attributes.GetNamedItem("MT") != null)
                                                                                            {
                                                                                                km = clFunctionsGen.func_converti_string_to_db(node4.Attributes.GetNamedItem("MT").Value);
                                                                                                km = mf * km;
                                                                                                km = Math.Round(km, cifre);
                                                                                                ((System.Xml.XmlElement)node3).SetAttribute("Mz_fin", km.ToString());

                                                                                                // The row joins the inner container only here, after
                                                                                                // all twelve values have been set.
                                                                                                node2.AppendChild(node3);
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
                                    }
                                }
                            }
                        }
                    }
                }

                // ---------------------------------------------------------------------------------------------------         
                // aggiorna classe di servizio
                if (classe > 0 && classe < 4)
                    ((System.Xml.XmlElement)root).SetAttribute("classe_servizio", classe.ToString());
            }
            catch (Exception ex)
            {
                // Only the exception text is shown; execution then falls through to the save.
                MessageBox.Show("Errore nella lettura dei dati dei tabulati Iperspace. \n " + ex.Message);
            }

            // salva le variazioni
            try
            {
                // Save overwrites the file at the same path it was loaded from; a failure is only
                // reported, and the form steps below still run.
                xmlDoc2.Save(f_out);
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile salvare il file dati Iperspace\n" + e.Message);
            }
            // ---------------------------------------------------------------------------------------------------         
            s = "";
            // The form's Tag selects the follow-up. Unless its text contains xlam,
            // imposta_form("asta") and PG1_compila are called; a null Tag counts as empty text and
            // so takes this path.
            if (this.Tag != null) s = this.Tag.ToString();
            if (!s.Contains("xlam"))
            {
                // nuova asta
                imposta_form("asta");
                //      
                // compila i campi della form principale
                PG1_compila("", "");                    
            }
            // saved is cleared whenever the method gets this far, whatever happened in the reading
            // and saving steps.
            saved = false;
            //
            //
            s = "";

            if (s != "")
            {
                DialogResult result5 = MessageBox.Show(s, "import dati sollecitazioni Iperspace", MessageBoxButtons.YesNo);
                if (result5 == DialogResult.Yes)
                    carica_dati_SwGen("", "sollecitazioni", "Iperspace");
            }
        }
    }
}
