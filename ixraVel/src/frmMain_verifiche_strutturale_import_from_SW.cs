/*
 * Imports a timber sub-structure from the SISMICAD data previously read into the XML file
 * xmlFileDatiSwGen. The method first checks that the required sections are present and that the
 * import was done; if not, it offers to open the import window and stops. It then rebuilds
 * struttura_platformframe in stages (one floor, grid lines, 3D nodes, members). Each member with a
 * wooden section and material becomes a clTrave in aste_legno. The source XML is saved as
 * timber-check data, the members are checked and drawn in VD2, and the method returns true only
 * when every stage succeeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Globalization;     // needed to accomodate for Italian CultureInfo
using System.Resources;        // needed to work with .resx resource files

using System.Xml;         // xml file

using System.Deployment.Application;
using System.Xml.Linq;

namespace ixraVel
{
    public partial class frmMain : Form
    {


        /// <summary>
        /// Returns false whenever the user cancels, is sent to the import window, or a stage fails.
        /// With action "ask", the user is also offered a fresh re-import of the SISMICAD data.
        /// </summary>
        private bool importa_substruttura_SISMICAD(string action = "")
        {
            DialogResult return_msgbox;
            string msg = "";
            string estensione;
            string file1 = xmlFileDatiSwGen;
            string message;
            XmlDocument myXmlDoc = new XmlDocument();
            XmlNode myXmlNode;
            XmlNode myXmlNode2;
            XmlNode myXmlNodeRoot = null;
            double x, y, z, um_ng;
            int ind, ind_nodo, ind_filo;
            clPiano myPiano = null;
            clTrave asta = null;
            clFilo filo = null;
            string riferimento_material;
            string um;
            string msg_err = "";
            XmlNode nodo1;
            bool ok;

            msg = "";
            if (!File.Exists(file1))
            {
                msg = "Attenzione! non è stato caricato il file dei dati di input del progetto SISMICAD";
            }
            else
            {
                // Setting XmlResolver to null stops the loader from resolving any external
                // resource referenced by the file.
                myXmlDoc.XmlResolver = null;
                myXmlDoc.Load(file1);       // carica il file specificato

                // The root used below is the document's last child node, which passes over an XML
                // declaration that comes first.
                if (myXmlDoc.ChildNodes.Count < 1 && msg == "")
                {
                    msg = "Attenzione! Non sono stati letti i dati di input del progetto SISMICAD. ";
                }
                else
                {
                    // root datigen
                    myXmlNodeRoot = myXmlDoc.ChildNodes[(myXmlDoc.ChildNodes.Count - 1)];

                    // Any missing section makes msg non-empty, which sends the flow into the
                    // prompt below and a return of false. The later stages can therefore assume
                    // all six sections exist.
                    message = "";
                    nodo1 = myXmlNodeRoot.SelectSingleNode("CONDIZIONI_CARICO");
                    if (nodo1 == null)
                    {
                        message += " - condizioni di calcolo \n";
                    }

                    nodo1 = myXmlNodeRoot.SelectSingleNode("ARCHIVIO_MATERIALI");
                    if (nodo1 == null)
                    {
                        message += " - archivio materiali \n";
                    }
                    nodo1 = myXmlNodeRoot.SelectSingleNode("ARCHIVIO_SEZIONI");
                    if (nodo1 == null)
                    {
                        message += " - archivio sezioni \n";
                    }

                    nodo1 = myXmlNodeRoot.SelectSingleNode("NODI3D");
                    if (nodo1 == null)
                    {
                        message += " - nodi modellazione \n";
                    }

                    nodo1 = myXmlNodeRoot.SelectSingleNode("ASTE");
                    if (nodo1 == null)
                    {
                        message += " - dati input aste in legno (acciaio, sezione piatti) \n";
                    }

                    nodo1 = myXmlNodeRoot.SelectSingleNode("COMBINAZIONI_CALCOLO");
                    if (nodo1 == null)
                    {
                        message += " - combinazioni di calcolo \n";
                    }

                    if (message != "")
                    {
                        msg = "Nelle stampe del progetto SISMICAD mancano i seguenti dati :\n"+message;
                        RTB_verifica.Text = "Dati stampe mancanti :\n\n"+message;
                    }
                }
            }

            // Any stampe_import_tipo other than 3 counts as "not imported". OK and Cancel both
            // return false; OK first opens the import window.
            if (Progetto.stampe_import_tipo != 3 || msg!="")
            {
                msg_err = "Per importare le sotto-struttura in legno da un progetto SISMICAD";
                msg_err += " occorre prima effettuare la lettura dei dati del progetto.\n";


                if (msg == "")
                {
                    msg = msg_err;
                }
                msg += "\n Vuoi procedere con la lettura dei dati dalle stampe del progetto SISMICAD?";

                return_msgbox = MessageBox.Show(msg,
                                                "import dati SISMICAD",
                                                MessageBoxButtons.OKCancel);
                if (return_msgbox == DialogResult.Cancel)
                {
                    return false;
                }

                frmImportCDS_Show("import_SISMICAD");
                return false;
            }

            if (Progetto.stampe_import_tipo == 3 && msg=="" && action == "ask")
            {
                msg = "Vuoi aggiornare i dati importati dal progetto SISMICAD (SI) o utilizzare quelli già caricati precedentemente (NO)?";


                return_msgbox = MessageBox.Show(msg,
                                                "import dati SISMICAD",
                                                MessageBoxButtons.YesNoCancel);

                if (return_msgbox == DialogResult.Cancel)
                {
                    return false;
                }

                if (return_msgbox == DialogResult.Yes)
                {
                    // The rest of this method keeps using the XML document loaded at the start.
                    frmImportCDS_Show("import_SISMICAD");
                }
                
            }
      

            msg = "";
            // Existing timber members are dropped only after confirmation, and then the views, the
            // text box and the global mode are reset.
            if (aste_legno.Count > 0)
            {
                             

                msg = "Attenzione! Tutte le aste già presenti nel progetto Legno verranno eliminate. ";
                msg += "Vuoi proseguire con l'import della sotto-struttura dal progetto SISMICAD?";
                return_msgbox = MessageBox.Show(msg,
                                                "warning",
                                                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (return_msgbox == DialogResult.Cancel)
                {
                    return false;
                }

                asta_legno_glob = new clTrave();
                asta_legno_glob = null;
                aste_legno.Clear();

                clear_VD1();
                clear_VD2();
                imposta_RTB("", "wb", true);
                imposta_global_mode("aste_legno");

            }

            if (struttura_platformframe == null)
            {
                struttura_platformframe = new clStruttura_platform_frame();
            }

            // inizializza gets the project data before any floors, grid lines or nodes are added.
            struttura_platformframe.inizializza(ref Progetto);

            // lettura quote interpiani e calcolo dimensione piani
            ok = true;
            try
            {
                myXmlNode = myXmlNodeRoot.SelectSingleNode("QUOTE");


                // The QUOTE section is looked up, but the floor comes from fixed values: one floor
                // with 300 for both heights. Every imported member later takes this floor's
                // numero.
                myPiano = new clPiano();
                myPiano.h_interpiano = 300.0;
                myPiano.h_fond = 300.0;
                struttura_platformframe.Piani.Add(myPiano);

                struttura_platformframe.calcola_h_interpiani();

                // Each stage sets ok to true, and it only becomes false if the stage's try block
                // completes. When an exception leaves it true, the structure is replaced by an
                // empty one and the method returns false.
                ok = false;

            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile importare correttamente i dati dei piani:\n" + e.Message);
            }

            if (ok)
            {
                struttura_platformframe = new clStruttura_platform_frame();
                return false;
            }

            // leggo i fili fissi (griglia)
            ok = true;
            try
            {

                // The grid section is optional; without it, grid lines come only from node
                // positions.
                myXmlNode = myXmlNodeRoot.SelectSingleNode("FILI_FISSI");
                if (myXmlNode != null)
                {
                    // A missing UM attribute throws and aborts the stage. Values in m are
                    // multiplied by 1000 and in cm by 10, so 4.5 m becomes 4500; any other unit
                    // keeps factor 1.
                    um = myXmlNode.Attributes.GetNamedItem("UM").Value.ToLower();

                    um_ng = 1.0;
                    if (um == "m")
                    {
                        um_ng = 1000;
                    }
                    if (um == "cm")
                    {
                        um_ng = 10;
                    }


                    foreach (XmlNode item in myXmlNode.SelectNodes("filofisso"))
                    {
                        ind_filo = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("numero").Value);
                        x = clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("X").Value);
                        y = clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("Y").Value);
                     
                        // A grid line with the same numero as an existing one replaces it rather
                        // than being added a second time.
                        filo = clFunctionsGen.func_Find_filofisso("", ind_filo, ref struttura_platformframe.Fili);
                        if (filo != null)
                        {
                            struttura_platformframe.Fili.Remove(filo);
                        }

                        filo = new clFilo();
                        filo.numero = ind_filo;
                        filo.x = x * um_ng;
                        filo.y = y * um_ng;
                        struttura_platformframe.Fili.Add(filo);
                        
                    }

                }
                ok = false;
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile importare correttamente i dati dei fili fissi:\n" + e.Message);
            }

            if (ok)
            {
                struttura_platformframe = new clStruttura_platform_frame();
                return false;
            }


            // leggo i nodi
            clNodo3D nodo;
            ok = true;
            try
            {
                myXmlNode = myXmlNodeRoot.SelectSingleNode("NODI3D");
                // Nodes use the same unit scaling, so their x and y match grid coordinates taken
                // from FILI_FISSI.
                um = myXmlNode.Attributes.GetNamedItem("UM").Value.ToLower();

                um_ng = 1.0;
                if (um == "m")
                {
                    um_ng = 1000;
                }
                if (um == "cm")
                {
                    um_ng = 10;
                }

                ind_nodo = 0;
                struttura_platformframe.Nodi3D.Clear();
                foreach (XmlNode item in myXmlNode.SelectNodes("nodo"))
                {
                    nodo = new clNodo3D();
                    
                    // A node without numero gets 0, because ind_nodo is reset to 0 after each
                    // added node.
                    if (item.Attributes.GetNamedItem("numero") != null)
                    {
                        ind_nodo = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("numero").Value);
                    }

                    // A number already present makes this node be skipped, so the first node with
                    // a given number wins.
                    foreach (clNodo3D nodo3d in struttura_platformframe.Nodi3D)
                    {
                        if (nodo3d.numero == ind_nodo)
                        {
                            nodo = null;
                            break;
                        }
                    }
                    
                    if (nodo != null)
                    {
                        nodo.numero = ind_nodo;
                        x = um_ng * clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("X").Value);
                        y = um_ng * clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("Y").Value);
                        z = um_ng * clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("Z").Value);
                        nodo.x = x;
                        nodo.y = y;
                        nodo.z = z;
                        struttura_platformframe.Nodi3D.Add(nodo);

                        // aggiungo filo fisso alla griglia
                        ind_nodo = 0;
                        filo = null;
                        // A node adds a grid line only when no existing line has exactly the same
                        // x and y; the comparison is exact on doubles.
                        foreach (clFilo filo1 in struttura_platformframe.Fili)
                        {
                            if (filo1.x == x && filo1.y == y)
                            {
                                filo = filo1;
                                break;
                            }
                        }

                        if (filo == null)
                        {
                            filo = new clFilo();
                            struttura_platformframe.Fili.Add(filo);
                            filo.x = x;
                            filo.y = y;
                            // The new line is numbered with the list count after adding, so with 3
                            // lines already present it becomes 4.
                            filo.numero = struttura_platformframe.Fili.Count;
                        }
                        
                    }
                }

                ok = false;
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile importare correttamente i dati dei nodi:\n" + e.Message);
            }

            if (ok)
            {
                struttura_platformframe = new clStruttura_platform_frame();
                return false;
            }


            // aste (sia montanti sia travi)
            ok = true;
            try
            {
                myXmlNode = myXmlNodeRoot.SelectSingleNode("ASTE");
                um = myXmlNode.Attributes.GetNamedItem("UM").Value.ToLower();

                um_ng = 1.0;
                if (um == "m")
                {
                    um_ng = 1000;
                }
                if (um == "cm")
                {
                    um_ng = 10;
                }


                foreach (XmlNode item in myXmlNode.SelectNodes("asta"))
                {
                    asta = new clTrave();
                    
                    // "pilastro" gives 1, "trave" gives 0 and anything else gives -1. This type is
                    // provisional and is recomputed from geometry if the member is kept.
                    estensione = item.Attributes.GetNamedItem("tipo").Value;
                    asta.tipo = -1;
                    if (estensione == "pilastro")
                    {
                        asta.tipo = 1;
                    }
                    if (estensione == "trave")
                    {
                        asta.tipo = 0;
                    }
                            
                    ind = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("numero").Value);
                    asta.CDS_asta3D_num = ind.ToString();
                    asta.CDS_asta2D_num = ind.ToString();
                    asta.numero = ind;
                    asta.descrizione = estensione+" "+asta.CDS_asta3D_num;
                    asta.nome = asta.descrizione;

                    // The end nodes are looked up by number among the nodes imported above. A
                    // member missing either node is skipped.
                    if (item.Attributes.GetNamedItem("Nodo_in") != null)
                    {
                        ind_nodo = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("Nodo_in").Value);
                        asta.nodo3D_in = clFunctionsGen.func_Find_nodo3D(ind_nodo, 0, 0, "", ref struttura_platformframe.Nodi3D);
                    }
                    
                    if (item.Attributes.GetNamedItem("Nodo_fin") != null)
                    {
                        ind_nodo = clFunctionsGen.func_converti_string_to_int(item.Attributes.GetNamedItem("Nodo_fin").Value);
                        asta.nodo3D_fin = clFunctionsGen.func_Find_nodo3D(ind_nodo, 0, 0, "", ref struttura_platformframe.Nodi3D);
                    }

                    if (asta.nodo3D_fin != null && asta.nodo3D_in != null)
                    {

                        // piano
                        asta.piano = struttura_platformframe.Piani[struttura_platformframe.Piani.Count-1].numero;
                        asta.Pin = new double[3] { asta.nodo3D_in.x, asta.nodo3D_in.y, asta.nodo3D_in.z };
                        asta.Pfin = new double[3] { asta.nodo3D_fin.x, asta.nodo3D_fin.y, asta.nodo3D_fin.z };

                        // assegnazione sezione
                        if (item.Attributes.GetNamedItem("sezione") != null)
                        {
                            if (item.Attributes.GetNamedItem("Rot") != null)
                            {
                                asta.Rz = clFunctionsGen.func_converti_string_to_db(item.Attributes.GetNamedItem("Rot").Value);
                            }

                            // The same section number selects both the mechanical section in
                            // CARMECCASTE (for its sigla and material) and the ARCHIVIO_SEZIONI
                            // entry (for b and h).
                            estensione = item.Attributes.GetNamedItem("sezione").Value;
                            myXmlNode2 = myXmlNodeRoot.SelectSingleNode("CARMECCASTE/sezmecc[@numero='" + estensione + "']");
                            string dest_sez_sigla = "";
                            if (myXmlNode2 != null)
                            {
                                // trovata sezione meccanica
                                if (myXmlNode2.Attributes.GetNamedItem("sez") != null)
                                {
                                    dest_sez_sigla = myXmlNode2.Attributes.GetNamedItem("sez").Value;

                                    XmlNode myXmlNode2b =myXmlNodeRoot.SelectSingleNode("ARCHIVIO_SEZIONI/sezione[@numero='" + estensione + "']");

                                    if (myXmlNode2b != null && myXmlNode2b.Attributes.GetNamedItem("b") != null && myXmlNode2b.Attributes.GetNamedItem("h") != null && myXmlNode2b.Attributes.GetNamedItem("numero") != null)
                                    {

                                        riferimento_material = "";
                                        if (myXmlNode2.Attributes.GetNamedItem("mat") != null)
                                        {
                                            riferimento_material = myXmlNode2.Attributes.GetNamedItem("mat").Value;
                                        }

                                        XmlNode myXmlNode3 = myXmlNodeRoot.SelectSingleNode("CARMECCASTE/sezmecc[@numero='" + estensione + "']");
                                        if (myXmlNode3 != null && myXmlNode3.Attributes.GetNamedItem("mat") != null)
                                        {
                                            riferimento_material = myXmlNode3.Attributes.GetNamedItem("mat").Value;

                                            string legno_classe = "";
                                            string legno_num = "";

                                            // The first wooden material whose descrizione equals
                                            // the section's mat is used, ignoring spaces and case.
                                            // For example, "Legno GL24h" matches "legno gl24h".
                                            foreach (XmlNode item2 in myXmlNodeRoot.SelectNodes("ARCHIVIO_MATERIALI/materiale"))
                                            {
                                                if (item2.Attributes.GetNamedItem("descrizione") != null && item2.Attributes.GetNamedItem("tipo") != null && item2.Attributes.GetNamedItem("numero") != null)
                                                {
                                                    if (item2.Attributes.GetNamedItem("tipo").Value == "legno")
                                                    {
                                                        estensione = item2.Attributes.GetNamedItem("descrizione").Value;

                                                        if (estensione.Replace(" ", "").ToLower() == riferimento_material.Replace(" ", "").ToLower())
                                                        {
                                                            legno_num = item2.Attributes.GetNamedItem("numero").Value;

                                                            if (item2.Attributes.GetNamedItem("classe") != null)
                                                            {
                                                                legno_classe = item2.Attributes.GetNamedItem("classe").Value;
                                                            }
                                                            break;
                                                        }
                                                    }
                                                }
                                            }

                                            // Without a matched wooden material, or without a
                                            // numero on the mechanical section, the member is not
                                            // added to aste_legno.
                                            if (legno_num != "" && myXmlNode3.Attributes.GetNamedItem("numero") != null)
                                            {
                                                asta.sez_numero = clFunctionsGen.func_converti_string_to_int(myXmlNode2b.Attributes.GetNamedItem("numero").Value);
                                                asta.CDS_sezione_num = asta.sez_numero.ToString();
                                                asta.CDS_sezione_sigla = dest_sez_sigla;
                                                asta.CDS_mat_num = myXmlNode3.Attributes.GetNamedItem("numero").Value;

                                                um_ng = 1.0;
                                                // The section UM is compared exactly as written, not
                                                // lowercased, so only "cm" and "m" change the
                                                // factor.
                                                if (myXmlNodeRoot.SelectSingleNode("ARCHIVIO_SEZIONI").Attributes.GetNamedItem("UM") != null)
                                                {
                                                    estensione = myXmlNodeRoot.SelectSingleNode("ARCHIVIO_SEZIONI").Attributes.GetNamedItem("UM").Value;

                                                    if (estensione == "cm")
                                                    {
                                                        um_ng = 10;
                                                    }
                                                    if (estensione == "m")
                                                    {
                                                        um_ng = 1000;
                                                    }
                                                }
                                                asta.b =  um_ng * clFunctionsGen.func_converti_string_to_db(myXmlNode2b.Attributes.GetNamedItem("b").Value);
                                                asta.h =  um_ng * clFunctionsGen.func_converti_string_to_db(myXmlNode2b.Attributes.GetNamedItem("h").Value);

                                                // L is the distance between the end points, rounded
                                                // to a whole number in the imported units.
                                                asta.L = Math.Round(clFunctionsGen.calcola_dist_2pti(asta.Pin, asta.Pfin), 0);

                                                // Strips "LEGNO" and the spaces from the uppercased
                                                // material name, so "Legno GL 24h" becomes "GL24H".
                                                // A non-empty classe attribute only triggers the
                                                // lookup below; its own text is replaced by this
                                                // value.
                                                estensione = riferimento_material.ToUpper().Replace("LEGNO", "").Replace(" ", "");
                                                if (legno_classe != "")
                                                {
                                                    legno_classe = estensione;
                                                }
                                                asta.legno = new clMaterialeLegno();

                                                if (legno_classe == "")
                                                {
                                                    // default
                                                    asta.legno.classe = "GL24h";
                                                }
                                                else
                                                {
                                                    // A case-insensitive match against
                                                    // ArchivioMaterialeLegno sets the class. If nothing
                                                    // matches, classe keeps whatever new
                                                    // clMaterialeLegno gave it.
                                                    foreach (clMaterialeLegno legno in ArchivioMaterialeLegno)
                                                    {
                                                        if (estensione.ToLower() == legno.classe.ToLower())
                                                        {
                                                            asta.legno.classe = legno.classe;
                                                            break;
                                                        }
                                                    }
                                                }


                                                func_verifica_legno_trave(asta);
                                                aste_legno.Add(asta);

                                                // A member whose end points differ by less than 10
                                                // in plan (dx + dy) becomes type 1, and any other
                                                // becomes 0. For example, ends at (0,0) and (3,4)
                                                // give 7, so the member is type 1.
                                                double dx = Math.Abs(asta.Pin[0] - asta.Pfin[0]);
                                                double dy = Math.Abs(asta.Pin[1] - asta.Pfin[1]);

                                                asta.tipo = 0;
                                                if ((dx + dy) < 10.0)
                                                {
                                                    asta.tipo = 1;
                                                }
                                                // These changes come after Add but still apply,
                                                // because the list holds the same clTrave object.
                                                asta.tag = "imported_SISMICAD";
                                            }

                                        }
                                    }
                                }

                            }
                            
                        }
                    }
                }
  
                ok = false;
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile importare correttamente i dati delle aste:\n" + e.Message);
            }

            if (ok)
            {
                struttura_platformframe = new clStruttura_platform_frame();
                return false;
            }



            // salvo i dati dell'importazione di SismiCad in un file xml dati
            /// salvataggio dati verifiche su file xml
            XmlDocument myXmlDoc_FileDatiVerificaAste = new XmlDocument();
            XmlDeclaration xmldecl = myXmlDoc_FileDatiVerificaAste.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
            myXmlDoc_FileDatiVerificaAste.AppendChild(xmldecl);

            XmlNode myXmlNodeVerificheAste = myXmlDoc_FileDatiVerificaAste.CreateElement("DATI_VERIFICA_ASTE_LEGNO");
            myXmlDoc_FileDatiVerificaAste.AppendChild(myXmlNodeVerificheAste);
            // Only the root's children are copied; its own attributes are not. The sw_imported
            // attribute then marks the copy as coming from Sismicad.
            myXmlNodeVerificheAste.InnerXml = myXmlNodeRoot.InnerXml;

            ((System.Xml.XmlElement)myXmlNodeVerificheAste).SetAttribute("sw_imported", "Sismicad");

            // A failed save is only reported, and the import carries on.
            try
            {
                myXmlDoc_FileDatiVerificaAste.Save(fileXML_DatiVerificaAsteLegno);
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile salvare i dati delle verifiche aste in legno:\n" + e.Message);
            }

            ProgettoJasp_stampaRelazioneVerificaAsteToolStripMenuItem.Enabled = false;
            StampeProgettoJaspMain.Enabled = false;

            // Checks every imported member before the tree is rebuilt and each member is drawn in
            // VD2 with its check results.
            verifica_aste_legno(ref aste_legno, ref asta_legno_glob, true, true, 0, 0);
            asta_legno_glob = new clTrave();
            asta_legno_glob = null;
            compila_TV("asta");
            imposta_global_mode("aste_legno");


            foreach (clTrave item in aste_legno)
            {
                disegna_asta_3D(item, ref VD2, false, false, false);
                visualizza_verifiche_asta_legno(item, false, ref VD2, "");
            }

            // The VROT view is swapped for VISW before the view, render and zoom settings are
            // applied.
            if (Vis3D == "VROT")
            {
                Vis3D = "VISW";
            }
            VD2.CommandAction.View3D(Vis3D);
            VD2.CommandAction.View3D(VisRender);
            VD2.CommandAction.Zoom(VisZoom, null, null);
        
            // Reached only when every stage ended with ok set to false.
            return true;
        }







    }
}
