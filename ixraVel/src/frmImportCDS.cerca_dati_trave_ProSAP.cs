/*
 * Fills the form's current beam, held in the asta field, with geometry, section, timber class and
 * combined internal forces read from an XML export of a calculation report, then refreshes the
 * form page. The XML file is loaded, or first produced through carica_dati_SwGen. The beam element
 * is then found in ASTE by a key whose shape depends on frmMain.Progetto.stampe_import_tipo: its
 * number, its ID, type/number/floor, or its pair of end nodes. From that element, node coordinates
 * come from NODI3D, dimensions from ARCHIVIO_SEZIONI, and the material class from
 * ARCHIVIO_MATERIALI or CARMECCASTE, each rescaled by the archive's UM attribute. Each matching
 * row of CARATTERISTICHE_ASTE_COMBINAZIONE then becomes a clCarico in asta.carichiCDS, named and
 * typed from COMBINAZIONI_CALCOLO, with forces taken at the start or end node as chosen by
 * asta.CDS_nodoIn. The asta object is replaced early on, and most failures end with a MessageBox
 * and an early return.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// Works through side effects on the asta field and on the form, and stops at several
        /// points to show MessageBox dialogs, some of which ask the user whether to go on. Each
        /// early exit leaves asta as far as it was filled when the exit happened.
        /// </summary>
        private bool cerca_dati_trave_ProSAP()
        {
            XmlNode nodoX, nodoX2, nodoX3;
            bool risultato = false;
            // k is first the parsed segment index and later a loop counter when searching for a
            // free load number. n only receives the count of matching combination rows.
            int k = -1, n = -1;
            string stringa, str;
            double db = 0.0;

            XmlDocument xmldoc = new XmlDocument();

            // If the temporary XML is missing, carica_dati_SwGen is asked to produce it, passing
            // the display name of the current import type. The second existence check covers the
            // case where that call did not create the file.
            if (!File.Exists(fileXmlSwGen_temp)) carica_dati_SwGen("", "", frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo]);
            if (!File.Exists(fileXmlSwGen_temp))
            {
                stringa = "Attenzione! non è stato caricato il file dei dati " + frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo];
                MessageBox.Show(stringa);
                return risultato;
            }
            // XmlDocument.Load raises an exception for a file that is not well-formed XML, and
            // there is no handler around this call.
            xmldoc.Load(fileXmlSwGen_temp);
            // A document with no top-level nodes has no data root to search, so the user is told
            // to reload the report and the method stops here.
            if (xmldoc.ChildNodes.Count < 1)
            {
                stringa = "Attenzione! Non sono stati letti i dati del progetto " + frmMain.Progetto.stampe_import_tipi[frmMain.Progetto.stampe_import_tipo] + ". \n Ricarica la relazione";
                MessageBox.Show(stringa);
                return risultato;
            }

            // The last top-level node is taken as the data root. Because ChildNodes also lists an
            // XML declaration or a leading comment, picking the last one passes over those and
            // lands on the root element that follows them.
            XmlNode nodoXml = xmldoc.ChildNodes[xmldoc.ChildNodes.Count - 1];

            // nodoXComb is only used by the force import near the end. When the export has no
            // CARATTERISTICHE_COMBINATE_ASTE section it is null, and the whole load-building block
            // is skipped while the form page is still refreshed.
            XmlNode nodoXComb = nodoXml.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            XmlNode nodoXAste = nodoXml.SelectSingleNode("ASTE");

            // The previous beam object is kept as asta0 only to copy its identifying fields into a
            // fresh clTrave. Section, material, coordinates and loads start from the clTrave
            // defaults, so values from an earlier import of another beam are not carried over.
            clTrave asta0 = asta;
            stringa = asta.CDS_asta3D_num;
            asta = new clTrave();

            asta.CDS_asta3D_num = stringa;
            asta.CDS_nodoIn = asta0.CDS_nodoIn;
            asta.CDS_asta2D_num = asta0.CDS_asta2D_num;
            asta.CDS_asta3D_tipo = asta0.CDS_asta3D_tipo;
            asta.CDS_asta3D_tratto = asta0.CDS_asta3D_tratto;
            asta.CDS_asta3D_piano = asta0.CDS_asta3D_piano;
            asta.CDS_Nodi[0] = asta0.CDS_Nodi[0];
            asta.CDS_Nodi[1] = asta0.CDS_Nodi[1];
            asta.gruppo = asta0.gruppo;
            // The tag is copied only when it is set; otherwise the new object keeps the tag it was
            // constructed with.
            if (asta0.tag != null) asta.tag = asta0.tag;
            if (asta0 != null) asta.CDS_asta3D_tratto = asta0.CDS_asta3D_tratto;
            
            // This is the default lookup: the beam element whose numero attribute equals the 3D
            // number. Import types 8 and 11 below replace this result with their own search.
            nodoX = nodoXml.SelectSingleNode("ASTE/asta[@numero='" + asta.CDS_asta3D_num + "']");

            // For import type 2, the number typed by the user may be the element's ID rather than
            // its number. On an ID match, the 3D number is replaced by the element's numero, so
            // every later query keyed on numero finds the same element. Any exception, such as a
            // missing numero attribute, is swallowed and leaves the first result in place.
            if (frmMain.Progetto.stampe_import_tipo == 2 && nodoX == null)
            {
                try{
                    nodoX = nodoXml.SelectSingleNode("ASTE/asta[@ID='" + asta.CDS_asta3D_num + "']");
                    if (nodoX != null)
                        asta.CDS_asta3D_num = nodoX.Attributes.GetNamedItem("numero").Value;
                }catch { }
            }
            // For import type 8 a beam is identified by type, 2D number and floor, and all three
            // must be non-empty along with the 3D number, otherwise the method returns false
            // without a message.
            if (frmMain.Progetto.stampe_import_tipo == 8)
            {
                if (asta.CDS_asta3D_num == "" || asta.CDS_asta2D_num == "")
                    return false;
                if (asta.CDS_asta2D_num == "") asta.CDS_asta2D_num = asta.CDS_asta3D_num;
                if (asta.CDS_asta3D_piano == "" || asta.CDS_asta3D_tipo == "")
                    return false;
                // For example, tipo "1", 2D number "15" and piano "3" select the element carrying
                // those three attributes. Its asta_numero becomes the 3D number. The 3D number is
                // cleared first, so it stays empty when no element or no such attribute is found.
                nodoX = nodoXml.SelectSingleNode("ASTE/asta[@tipo='" + asta.CDS_asta3D_tipo + 
                    "' and @numero='" + asta.CDS_asta2D_num + "' and @piano='" + asta.CDS_asta3D_piano + "']");

                asta.CDS_asta3D_num = "";
                if (nodoX != null && nodoX.Attributes.GetNamedItem("asta_numero") != null)
                    asta.CDS_asta3D_num = nodoX.Attributes.GetNamedItem("asta_numero").Value;
            }


            // For import type 11 the beam is identified only by its two end nodes, and both must
            // be present and non-empty before any search is made.
            if (frmMain.Progetto.stampe_import_tipo == 11)
            {
                //merge 
                if ((asta.CDS_Nodi[0] == "" || asta.CDS_Nodi[1] == "") || (asta.CDS_Nodi[0] == null || asta.CDS_Nodi[1] == null))
                    return false;
                nodoX = null;
                str = "";
                str = "ASTE/asta[@Nodo_in='" + asta.CDS_Nodi[0] + "' and @Nodo_fin='" + asta.CDS_Nodi[1] + "']";
                nodoX = nodoXml.SelectSingleNode(str);
                // A beam stored in the opposite direction is still accepted. In that case the two
                // node numbers are swapped, so CDS_Nodi follows the file's start-to-end order used
                // by later queries and by the Nodo_in/Nodo_fin filters.
                if (nodoX == null){
                    str = "ASTE/asta[@Nodo_in='" + asta.CDS_Nodi[1] + "' and @Nodo_fin='" + asta.CDS_Nodi[0] + "']";
                    nodoX = nodoXml.SelectSingleNode(str);
                    if (nodoX != null)
                    {
                        stringa = asta.CDS_Nodi[0];
                        asta.CDS_Nodi[0] = asta.CDS_Nodi[1];
                        asta.CDS_Nodi[1] = stringa;
                    }
                    if (nodoX == null)
                    {
                        MessageBox.Show("Non è presente nessun'asta tra questi due nodi");
                        return false;
                    }
                }

                // str still holds whichever query produced the match, so duplicates are counted in
                // the same orientation. The warning does not stop the import, and the first
                // matching element is the one used.
                if (nodoXml.SelectNodes(str).Count > 1)
                {
                    MessageBox.Show("Sono presenti più elementi con la stessa denominazione");
                }
                if (nodoX != null)
                {
                    // The identifying fields are rewritten from the element. Because travata is
                    // read after numero, it wins for the 2D number when both exist; numero also
                    // becomes the segment (tratto) value.
                    if (nodoX.Attributes.GetNamedItem("num3D") != null)
                        asta.CDS_asta3D_num = nodoX.Attributes.GetNamedItem("num3D").Value;
                    if (nodoX.Attributes.GetNamedItem("piano") != null)
                        asta.CDS_asta3D_piano = nodoX.Attributes.GetNamedItem("piano").Value;
                    if (nodoX.Attributes.GetNamedItem("numero") != null)
                        asta.CDS_asta2D_num = nodoX.Attributes.GetNamedItem("numero").Value;
                    if (nodoX.Attributes.GetNamedItem("travata") != null)
                        asta.CDS_asta2D_num = nodoX.Attributes.GetNamedItem("travata").Value;
                    if (nodoX.Attributes.GetNamedItem("numero") != null)
                        asta.CDS_asta3D_tratto = nodoX.Attributes.GetNamedItem("numero").Value;
                    if (nodoX.Attributes.GetNamedItem("tipo") != null)
                        asta.CDS_asta3D_tipo = nodoX.Attributes.GetNamedItem("tipo").Value;
                }
            }

            // Segment index of the chosen element among same-numbered elements. It stays 0 unless
            // a later segment is selected for import types 4 to 6.
            int tratto = 0;

            // Import types 4, 5 and 6 can list one beam number several times, once per segment.
            // The segment identifier picks which of those elements is used, and the group is
            // cleared so it is only set from the chosen element.
            if (frmMain.Progetto.stampe_import_tipo > 3 && frmMain.Progetto.stampe_import_tipo <7)
            {
                
                //check multipli tratti stessa asta con identico numero
                asta.CDS_asta3D_tratti = "";
                if (nodoXml.SelectNodes("ASTE/asta[@numero='" + asta.CDS_asta3D_num + "']") != null)
                {
                    asta.gruppo = "";
                    if (nodoXml.SelectNodes("ASTE/asta[@numero='" + asta.CDS_asta3D_num + "']").Count > 1)
                    {
                        // With several elements sharing the number and no segment given, the first
                        // element (index 0) is used.
                        if (asta.CDS_asta3D_tratto == "") asta.CDS_asta3D_tratto = "0";
                        if (asta.CDS_asta3D_tratto != "")
                        {
                            // The prefixes "tratto-" or "gruppo-" are stripped before parsing. For
                            // example, "tratto-2" with three same-numbered elements gives k = 2
                            // and selects the third element, taking its gruppo attribute when
                            // present.
                            stringa = asta.CDS_asta3D_tratto.Replace("tratto-", "").Replace("gruppo-", "");
                            k = clFunctionsGen.func_converti_string_to_int(stringa);
                            // An index at or beyond the number of elements clears nodoX, which
                            // sends the method into the branch for beams without input data.
                            // Errors while indexing are swallowed and leave nodoX as it was.
                            if (k >= nodoXml.SelectNodes("ASTE/asta[@numero='" + asta.CDS_asta3D_num + "']").Count)
                                nodoX = null;
                            else
                                try
                                {
                                    nodoX = nodoXml.SelectNodes("ASTE/asta[@numero='" + asta.CDS_asta3D_num + "']")[k];
                                    if (nodoX != null)
                                    {
                                        tratto = k;
                                        if (nodoX.Attributes.GetNamedItem("gruppo") != null)
                                            asta.gruppo = nodoX.Attributes.GetNamedItem("gruppo").Value;
                                    }
                                }
                                catch { }
                        }
                    }
                }
            }

            if (nodoX != null)
            {
                // When more than one identifier attribute is present, the later checks overwrite
                // the earlier ones, so ID takes precedence over id, and id over unique_id. The id
                // is left empty when none is present.
                asta.id = "";
                if (nodoX.Attributes.GetNamedItem("unique_id") != null)
                    asta.id = nodoX.Attributes.GetNamedItem("unique_id").Value;
                if (nodoX.Attributes.GetNamedItem("id") != null)
                    asta.id = nodoX.Attributes.GetNamedItem("id").Value;
                if (nodoX.Attributes.GetNamedItem("ID") != null)
                    asta.id = nodoX.Attributes.GetNamedItem("ID").Value;

                stringa = "";
                if (nodoX.Attributes.GetNamedItem("tipo") != null) stringa = nodoX.Attributes.GetNamedItem("tipo").Value;
                // An element whose tipo is exactly "trave f." is rejected with a message and
                // false, before any geometry is copied into asta.
                if (stringa == "trave f.")
                {
                    str = "Attenzione! L'asta n. " + asta.CDS_asta3D_num + " è una trave di fondazione";
                    MessageBox.Show(str);
                    return false;
                }

                if (nodoX.Attributes.GetNamedItem("Nodo_in") != null) asta.CDS_Nodi[0] = nodoX.Attributes.GetNamedItem("Nodo_in").Value;
                if (nodoX.Attributes.GetNamedItem("Nodo_fin") != null) asta.CDS_Nodi[1] = nodoX.Attributes.GetNamedItem("Nodo_fin").Value;
                if (nodoX.Attributes.GetNamedItem("filo_in") != null) asta.CDS_Fili[0] = nodoX.Attributes.GetNamedItem("filo_in").Value;
                if (nodoX.Attributes.GetNamedItem("filo_fin") != null) asta.CDS_Fili[1] = nodoX.Attributes.GetNamedItem("filo_fin").Value;
                // Node coordinates start as zero vectors, so an end whose node is not found in
                // NODI3D keeps (0,0,0).
                db = 1.0;
                asta.CDS_coord_nodo_in = new double[3];
                asta.CDS_coord_nodo_fin= new double[3];
                if (asta.CDS_Nodi[0] != "")
                {
                    nodoX2 = nodoXml.SelectSingleNode("NODI3D/nodo[@numero='" + asta.CDS_Nodi[0] + "']");
                    if (nodoX2 != null)
                    {
                        if (nodoX2.ParentNode.Attributes.GetNamedItem("UM") != null)
                        {
                            stringa = nodoX2.ParentNode.Attributes.GetNamedItem("UM").Value;
                            // Coordinates given in centimetres are scaled by 0.01; for example, X
                            // = "350" becomes 3.5. Any other or missing UM leaves the factor at 1.
                            if (stringa.Trim() == "cm") db = 0.01;
                        }
                        if (nodoX2.Attributes.GetNamedItem("X") != null)
                            asta.CDS_coord_nodo_in[0] = db * clFunctionsGen.func_converti_string_to_db(nodoX2.Attributes.GetNamedItem("X").Value);
                        if (nodoX2.Attributes.GetNamedItem("Y") != null)
                            asta.CDS_coord_nodo_in[1] = db * clFunctionsGen.func_converti_string_to_db(nodoX2.Attributes.GetNamedItem("Y").Value);
                        if (nodoX2.Attributes.GetNamedItem("Z") != null)
                            asta.CDS_coord_nodo_in[2] = db * clFunctionsGen.func_converti_string_to_db(nodoX2.Attributes.GetNamedItem("Z").Value);
                    }
                }
                // db is not reset before the end node. Both nodes come from the same NODI3D
                // parent, so they read the same UM and get the same factor.
                if (asta.CDS_Nodi[1] != "")
                {
                    nodoX2 = nodoXml.SelectSingleNode("NODI3D/nodo[@numero='" + asta.CDS_Nodi[1] + "']");
                    if (nodoX2 != null)
                    {
                        if (nodoX2.ParentNode.Attributes.GetNamedItem("UM") != null)
                        {
                            stringa = nodoX2.ParentNode.Attributes.GetNamedItem("UM").Value;
                            if (stringa.Trim() == "cm") db = 0.01;
                        }
                        if (nodoX2.Attributes.GetNamedItem("X") != null)
                            asta.CDS_coord_nodo_fin[0] = db * clFunctionsGen.func_converti_string_to_db(nodoX2.Attributes.GetNamedItem("X").Value);
                        if (nodoX2.Attributes.GetNamedItem("Y") != null)
                            asta.CDS_coord_nodo_fin[1] = db * clFunctionsGen.func_converti_string_to_db(nodoX2.Attributes.GetNamedItem("Y").Value);
                        if (nodoX2.Attributes.GetNamedItem("Z") != null)
                            asta.CDS_coord_nodo_fin[2] = db * clFunctionsGen.func_converti_string_to_db(nodoX2.Attributes.GetNamedItem("Z").Value);
                    }
                }

                stringa = "";
                str = "";
                stringa = "";
                string str2 = "";
                string stringa_UM = "";
                string sezione = "";
                // sezione_descr is held in stringa_UM and is used only for the description-based
                // fallback lookup below.
                if (nodoX.Attributes.GetNamedItem("sezione") != null)
                {
                    sezione = nodoX.Attributes.GetNamedItem("sezione").Value;
                }
                if (nodoX.Attributes.GetNamedItem("sezione_descr") != null)
                {
                    stringa_UM = nodoX.Attributes.GetNamedItem("sezione_descr").Value;
                }

                // A section number of "0" only triggers a notice. The lookup below still runs with
                // that number, and b and h keep their defaults when no archive entry matches.
                if (sezione == "0")
                {
                    MessageBox.Show("Attenzione! Archivio delle sezioni non presente nella relazione di calcolo.\n Verrà assegnata la sezione standard.\n Sarà possibile modificare manualmente i dati della sezione nella gestione delle unioni.");
                }
                // The factor is reset because the coordinate factor may still be 0.01. Section
                // sizes use a different scale: cm is multiplied by 10 and m by 1000, so b = "30"
                // in cm becomes 300.
                db = 1.0;
                if (sezione != "")
                {
                    asta.CDS_sezione_num = sezione;
                    str = "ARCHIVIO_SEZIONI/sezione[@numero='" + sezione + "']";

                    // For import type 11, section numbers repeat across element kinds, so the
                    // match also requires tipo_elementi to equal the beam's type.
                    if (frmMain.Progetto.stampe_import_tipo == 11)
                    {
                        str = "ARCHIVIO_SEZIONI/sezione[@numero='" + sezione + "' and @tipo_elementi='" + asta.CDS_asta3D_tipo + "' ]";
                    }

                    nodoX2 = nodoXml.SelectSingleNode(str);
                    if (nodoX2 != null)
                    {
                        if (nodoX2.Attributes.GetNamedItem("descrizione") != null)
                            asta.CDS_sezione_sigla = nodoX2.Attributes.GetNamedItem("descrizione").Value;
                        str = "";
                        if (nodoX2.Attributes.GetNamedItem("tipo") != null) str = nodoX2.Attributes.GetNamedItem("tipo").Value;
                        if (nodoX2.ParentNode.Attributes.GetNamedItem("UM") != null)
                        {
                            stringa = nodoX2.ParentNode.Attributes.GetNamedItem("UM").Value;
                            if (stringa == "cm") db = 10.0;
                            if (stringa == "m") db = 1000.0;
                        }
                        // Width and height are read only for rectangular sections or sections with
                        // no tipo. Other shapes keep the default b and h and only get their
                        // description.
                        if (str == "rettangolare" || str=="")
                        {
                            if (nodoX2.Attributes.GetNamedItem("b") != null)
                                asta.b = db * clFunctionsGen.func_converti_string_to_db(nodoX2.Attributes.GetNamedItem("b").Value);
                            if (nodoX2.Attributes.GetNamedItem("h") != null)
                                asta.h = db * clFunctionsGen.func_converti_string_to_db(nodoX2.Attributes.GetNamedItem("h").Value);
                        }
                    }
                }
                // The fallback by description runs when a description is present and the numbered
                // lookup left stringa empty. That happens when the section was not found, had no
                // number, or its archive carried no UM attribute.
                if (stringa == "" && stringa_UM != "")
                {
                    str = "ARCHIVIO_SEZIONI/sezione[@descrizione='" + stringa_UM + "']";
                    nodoX2 = nodoXml.SelectSingleNode(str);
                    if (nodoX2 != null)
                    {
                        if (nodoX2.Attributes.GetNamedItem("descrizione") != null)
                            asta.CDS_sezione_sigla = nodoX2.Attributes.GetNamedItem("descrizione").Value;
                        str = "";
                        if (nodoX2.Attributes.GetNamedItem("tipo") != null) str = nodoX2.Attributes.GetNamedItem("tipo").Value;
                        if (nodoX2.ParentNode.Attributes.GetNamedItem("UM") != null)
                        {
                            stringa = nodoX2.ParentNode.Attributes.GetNamedItem("UM").Value;
                            if (stringa == "cm") db = 10.0;
                            if (stringa == "m") db = 1000.0;
                        }
                        if (str == "rettangolare" || str == "")
                        {
                            if (nodoX2.Attributes.GetNamedItem("b") != null)
                                asta.b = db * clFunctionsGen.func_converti_string_to_db(nodoX2.Attributes.GetNamedItem("b").Value);
                            if (nodoX2.Attributes.GetNamedItem("h") != null)
                                asta.h = db * clFunctionsGen.func_converti_string_to_db(nodoX2.Attributes.GetNamedItem("h").Value);
                        }
                    }
                }


                stringa = "";
                str = "";
                str2 = "";
                stringa_UM = "";
                if (nodoX.Attributes.GetNamedItem("materiale") != null) stringa = nodoX.Attributes.GetNamedItem("materiale").Value;

                // For import type 8 the material number comes from the section archive's mat_num,
                // looked up with the section number, and overrides the beam's own materiale
                // attribute when present.
                if (frmMain.Progetto.stampe_import_tipo == 8)
                {
                    nodoX2 = nodoXml.SelectSingleNode("ARCHIVIO_SEZIONI/sezione[@numero='" + sezione + "']");
                    if (nodoX2 != null && nodoX2.Attributes.GetNamedItem("mat_num")!=null)
                        stringa= nodoX2.Attributes.GetNamedItem("mat_num").Value;
                }

                if (stringa != "")
                {
                    str = "ARCHIVIO_MATERIALI/materiale[@numero='" + stringa + "']";
                    // As with sections, import type 11 also requires the material's tipo_elemento
                    // to match the beam's type.
                    if (frmMain.Progetto.stampe_import_tipo == 11)
                        str = "ARCHIVIO_MATERIALI/materiale[@numero='" + stringa + "' and @tipo_elemento='" + asta.CDS_asta3D_tipo + "' ]";
                    nodoX2 = nodoXml.SelectSingleNode(str);
                    
                    // The material number is stored even when no archive entry matches it.
                    asta.CDS_mat_num = stringa;
                    str = "";
                    stringa = "";
                    if (nodoX2 != null)
                    {
                        if (nodoX2.Attributes.GetNamedItem("classe") != null)
                            str = nodoX2.Attributes.GetNamedItem("classe").Value;
                        if (nodoX2.Attributes.GetNamedItem("descrizione") != null)
                            str2 = nodoX2.Attributes.GetNamedItem("descrizione").Value;
                        if (nodoX2.Attributes.GetNamedItem("tipo") != null)
                            stringa = nodoX2.Attributes.GetNamedItem("tipo").Value;
                    }
                    // A material with a description and a tipo other than "legno" is imported
                    // anyway after a warning, with its description stored as the timber class. A
                    // missing archive entry leaves the description empty and so goes to the wood
                    // branch.
                    if (stringa != "legno"  && str2 != "")
                    {
                        str = "Attenzione! asta non in legno (" + str2 + ")";
                        if (nodoX2 == null)
                        {
                            str = "Attenzione! Il materiale " + str;
                            if (str2 != "") str = str + " (" + str2 + ")";
                            str = str + " non è presente in archivio materiali";
                        }
                        MessageBox.Show(str, "archivio materiali", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                        asta.legno.classe = str2;
                    }
                    else
                    {
                        // A wood material without classe, or a material number missing from the
                        // archive, gets the default class Gl24h after a warning.
                        if (str=="") {
                            stringa = "Attenzione! Classe del materiale legno non definita in archivio.\nVerrà assegnatra di default la classe Gl24h";
                            str = "Gl24h";
                            MessageBox.Show(stringa, "archivio materiali", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        asta.legno.classe = str;
                    }
                }
                else if (nodoXml.SelectSingleNode("CARMECCASTE") != null)
                {
                        // When the beam has no material number, the class is taken from the mat
                        // attribute of the CARMECCASTE entry whose number matches the section
                        // number. The class stays unchanged if no such entry or attribute exists.
                        nodoX3 = nodoXml.SelectSingleNode("CARMECCASTE/sezmecc[@numero='" + asta.CDS_sezione_num + "']");
                        if (nodoX3 != null && nodoX3.Attributes.GetNamedItem("mat") != null)
                            asta.legno.classe = nodoX3.Attributes.GetNamedItem("mat").Value;

                }
            }
            else
            {
                // No usable beam element was found. Apart from import type 8, the import can still
                // go on if the beam has combined forces. The user must answer Yes to import only
                // the forces; No or Cancel returns without loading anything.
                if (frmMain.Progetto.stampe_import_tipo != 8)
                {
                    nodoX3 = nodoXml.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num + "']");
                    if (nodoX3 == null)
                    {
                        str = "Attenzione! L'asta n. " + asta.CDS_asta3D_num + " non è presente in archivio";
                        MessageBox.Show(str);
                        return risultato;
                    }
                    else
                    {
                        str = "Attenzione! Non sono presenti dati di input dell'asta (sezione, materiale, nodi) ma solo le sollecitazioni.\nVuoi procedere con l'import delle sole sollecitazioni?\n(geometria e materiali andranno assegnati manualmente)";
                        DialogResult dlgRes;
                        dlgRes = MessageBox.Show(str, "warning import dati", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dlgRes != DialogResult.Yes) return risultato;
                    }
                }
                else
                {
                    // For import type 8, a 3D number of the form type|number|floor with all three
                    // parts non-empty gets a readable message, with type "0" reported as a pillar
                    // and "1" as a beam. The method returns in every case.
                    string[] param = asta.CDS_asta3D_num.Split('|');
                    if (param.Length == 3 && param[0].Trim() != "" && param[1].Trim() != "" && param[2].Trim() != "")
                    {
                        str = "l'asta";
                        if (param[0] == "0") str = "il pilastro";
                        if (param[0] == "1") str = "la trave";
                        str = "Attenzione! " + str + " " + param[1] + " al piano " + param[2] + " non è presente in archivio";
                        MessageBox.Show(str);

                    }
                    return risultato;
                }
            }
            
            
            // Chooses the attribute suffix for the end at which forces are read. A CDS_nodoIn of 0
            // reads the _fin values, for example Vx_fin, and any other value reads the _in values.
            string opzPathxml = "in";
            if (asta.CDS_nodoIn == 0) opzPathxml = "fin";

            if (nodoXComb != null)
            {
                // The combined section must contain at least one CARATTERISTICHE_ASTE_COMBINAZIONE
                // child; without it the method returns false before the existing loads are
                // cleared.
                nodoX = nodoXComb.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
                if (nodoX == null)
                {
                    str = "Impossibile trovare i dati delle caratteristiche combinazioni aste.\n";
                    MessageBox.Show(str);
                    return false;
                }
                load_warning("sistema_riferimento");

                stringa = "";
                // Loads from any earlier import are dropped here, so the list holds only rows read
                // in this call.
                asta.carichiCDS.Clear();
                clCarico car = new clCarico();
                double moltForz = 1.0;
                str = "";

                try
                {
                    // Builds the row query for the beam. The default is by number; import type 8
                    // uses type, 2D number and floor; types 4 and 6, and type 5 when a segment is
                    // set, also require the end nodes. For type 4, an id replaces the node
                    // condition. Errors while counting are shown in a message and the import
                    // continues with the query text as it stands.
                    str = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num + "']";
    
                    if (frmMain.Progetto.stampe_import_tipo == 8)
                        str = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@tipo='" + asta.CDS_asta3D_tipo + "' and @numero='" + asta.CDS_asta2D_num + "' and @piano='" + asta.CDS_asta3D_piano + "']";

                    if (frmMain.Progetto.stampe_import_tipo == 4)
                        str = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num + "' and @Nodo_in='" + asta.CDS_Nodi[0] + "' and @Nodo_fin='" + asta.CDS_Nodi[1] + "']";
                    if (frmMain.Progetto.stampe_import_tipo == 5 && asta.CDS_asta3D_tratto != "")
                        str = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num + "' and @Nodo_in='" + asta.CDS_Nodi[0] + "' and @Nodo_fin='" + asta.CDS_Nodi[1] + "']";
                    if (frmMain.Progetto.stampe_import_tipo == 6)
                        str = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num + "' and @Nodo_in='" + asta.CDS_Nodi[0] + "' and @Nodo_fin='" + asta.CDS_Nodi[1] + "']";
                    

                    if (frmMain.Progetto.stampe_import_tipo == 4 && asta.id!= "")
                        str = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num + "' and @id='" + asta.id + "']";

                    n = nodoXComb.SelectNodes(str).Count;
                }
                catch (Exception ex){
                    MessageBox.Show(ex.Message);
                }
                stringa = "";
                moltForz = 1.0;
                double moltMom2 = 1.0;
                nodoX = nodoXComb.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
                if (nodoX != null)
                {
                    // The force unit is read from the UM attribute, and later tests override
                    // earlier ones. Values containing "t" are multiplied by 10, "kn" by 1, "dan"
                    // by 0.01, and exactly "n" by 0.001. For example, 500 in daN becomes 5. Only
                    // the "t" test is case-sensitive.
                    if (nodoX.Attributes.GetNamedItem("UM") != null) stringa = nodoX.Attributes.GetNamedItem("UM").Value;
                    if (stringa.Contains("t")) moltForz = 10.0;
                    if (stringa.ToLower().Contains("kn")) moltForz = 1.0;
                    if (stringa.ToLower().Contains("dan")) moltForz = 0.01;
                    if (stringa.ToLower().Trim() == "n") moltForz = 0.001;

                    stringa = "";
                    // Moments in daN·cm are multiplied by 0.0001 and moments in N·m by 0.001. Any
                    // other UMm leaves the factor at 1.
                    if (nodoX.Attributes.GetNamedItem("UMm") != null) stringa = nodoX.Attributes.GetNamedItem("UMm").Value;
                    if (stringa.ToLower().Contains("dan") && stringa.ToLower().Contains("cm")) moltMom2 = 0.0001;
                    if (stringa.ToLower().Trim() == "nm") moltMom2 = 0.001;
                }

                string combIndex = "";
                // For import type 4 the loop query is reset to match by number, or by number and
                // id, without the end-node condition used for the count above. Other types keep
                // the query built earlier.
                if (frmMain.Progetto.stampe_import_tipo == 4)
                    str = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num + "']";
                if (frmMain.Progetto.stampe_import_tipo == 4 && asta.id != "")
                    str = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num + "' and @id='" + asta.id + "']";
               
                //22/09/2021 limitiamo il numero di sollecitazioni caricate a video
                int maxcar = 200;//numero massimo di carichi da caricare
                // The cap applies to rows matched by the loop query. With 350 rows, answering No
                // loads only the first 200 in document order.
                int ncar = nodoXComb.SelectNodes(str).Count; //numero di carichi presenti nella relazione di calcolo
                DialogResult dlgCar2;

                if (ncar > maxcar)
                {
                    stringa = "Sono presenti " + ncar.ToString() + " sollecitazioni combinate.\n";
                    stringa = stringa + "Vuoi caricare a video tutte le sollecitazioni trovate (SI) o solo le prime " + maxcar.ToString() + " (NO)?";
                    stringa = stringa + "\n\n(Nota: un elevato numero di sollecitazione potrebbe richiedere un tempo di caricamento di decine di secondi";
                    dlgCar2 = MessageBox.Show(stringa, "carichi aste", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dlgCar2 == System.Windows.Forms.DialogResult.Yes)
                        maxcar = ncar;
                }

                int jj = 0;
                // jj counts every visited row, including rows skipped by the filters below, so
                // skipped rows also use up the cap. jj is also the fallback combination index when
                // a row has neither numcomb nor comb.
                foreach (XmlNode ox in nodoXComb.SelectNodes(str))
                {
                    jj++;
                    if (jj > maxcar)
                        break;

                    stringa = "";
                    car = new clCarico();

                        // For import type 5, rows that lack either end-node attribute, or whose
                        // end nodes differ from the beam's, are skipped. tratto is never below 0,
                        // so this filter applies to every type 5 row.
                        if (tratto > -1 && frmMain.Progetto.stampe_import_tipo == 5)
                        {
                            if (ox.Attributes.GetNamedItem("Nodo_in") == null || ox.Attributes.GetNamedItem("Nodo_fin") == null)
                                continue;
                            if (ox.Attributes.GetNamedItem("Nodo_in").Value != asta.CDS_Nodi[0] || ox.Attributes.GetNamedItem("Nodo_fin").Value != asta.CDS_Nodi[1])
                                continue;
                        }
                        combIndex = "";
                        if (ox.Attributes.GetNamedItem("comb") != null) stringa = ox.Attributes.GetNamedItem("comb").Value;
                        if (ox.Attributes.GetNamedItem("numcomb") != null) combIndex = ox.Attributes.GetNamedItem("numcomb").Value;
                        if (combIndex == "") combIndex = stringa;
                        if (combIndex == "") combIndex = jj.ToString();

                        if (clFunctionsGen.string_is_number(combIndex))
                        {
                            try
                            {
                                car.numero = clFunctionsGen.func_converti_string_to_int(combIndex);
                            }
                            catch { }
                            car.descrizione = "comb. " + stringa;
                            if (ox.Attributes.GetNamedItem("TCC") != null)
                            {
                                str = ox.Attributes.GetNamedItem("TCC").Value;
                                if (str.Contains("SND") && !car.descrizione.Contains("SND"))
                                    car.descrizione = car.descrizione + " (SND)";
                            }
                            if (ox.Attributes.GetNamedItem("comb_name") != null)
                            {
                                str = ox.Attributes.GetNamedItem("comb_name").Value;
                                car.descrizione = str;
                            }
                            if (ox.Attributes.GetNamedItem("numcar") != null)
                            {
                                stringa = ox.Attributes.GetNamedItem("numcar").Value;
                                if (clFunctionsGen.string_is_number(stringa))
                                    car.numero = clFunctionsGen.func_converti_string_to_int(stringa);
                            }
                        }
                        else
                        {
                            car.descrizione = stringa;
                            for (k = 0; k < asta.carichiCDS.Count + 1; k++)
                                if (clFunctionsGen.func_find_carico("", k + 1, ref asta.carichiCDS) == null)
                                {
                                    car.numero = k + 1;
                                    break;
                                }
                            if (ox.Attributes.GetNamedItem("TCC") != null)
                            {
                                str = ox.Attributes.GetNamedItem("TCC").Value;
                                if (str.Contains("SND") && !car.descrizione.Contains("SND"))
                                    car.descrizione = car.descrizione + " (SND)";
                            }

                        }
                        //*** FINE TRATTAMENTO NOME CARICO ***********************
                          
                        stringa = "";
                        // The load that is finally stored is created here, starting with
                        // combinazione_tipo 0; every field is set from the row and its combination
                        // below.
                        car = new clCarico();
                        car.combinazione_tipo = 0;
                        // The node filter for segmented type 5 beams accepts either attribute
                        // spelling, nodoIn/nodoFin or Nodo_in/Nodo_fin. A row is skipped when an
                        // end has neither spelling, or when any spelling present carries a
                        // different node.
                        if (asta.CDS_asta3D_tratto != "" && frmMain.Progetto.stampe_import_tipo == 5)
                        {
                            if ((ox.Attributes.GetNamedItem("nodoIn") == null && ox.Attributes.GetNamedItem("Nodo_in") == null) || (ox.Attributes.GetNamedItem("nodoFin") == null && ox.Attributes.GetNamedItem("Nodo_fin") == null))
                                continue;
                            if ((ox.Attributes.GetNamedItem("nodoIn") != null && ox.Attributes.GetNamedItem("nodoIn").Value != asta.CDS_Nodi[0]) || (ox.Attributes.GetNamedItem("Nodo_in") != null && ox.Attributes.GetNamedItem("Nodo_in").Value != asta.CDS_Nodi[0]))
                                continue;
                            if ((ox.Attributes.GetNamedItem("nodoFin") != null && ox.Attributes.GetNamedItem("nodoFin").Value != asta.CDS_Nodi[1]) || (ox.Attributes.GetNamedItem("Nodo_fin") != null && ox.Attributes.GetNamedItem("Nodo_fin").Value != asta.CDS_Nodi[1]))
                                continue;
                        }

                        // comb is the name used to find the combination definition. numcomb is
                        // preferred as the index, with comb and then the row position as
                        // fallbacks.
                        if (ox.Attributes.GetNamedItem("comb") != null) stringa = ox.Attributes.GetNamedItem("comb").Value;
                        combIndex = "";
                        if (ox.Attributes.GetNamedItem("numcomb") != null) combIndex = ox.Attributes.GetNamedItem("numcomb").Value;
                        if (combIndex == "") combIndex = stringa;
                        if (combIndex == "") combIndex = jj.ToString();
                        // The combination definition is searched by number, by description with
                        // the "comb. n." prefix removed, by short name, by code, and by the raw
                        // description. The first match wins.
                        nodoX = nodoXml.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@numero='" + stringa + "']");
                        if (nodoX == null) nodoX = nodoXml.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@descrizione='" + stringa.Replace("comb. n.", "").Trim() + "']");
                        if (nodoX == null) nodoX = nodoXml.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@nome_breve='" + stringa + "']");
                        if (nodoX == null) nodoX = nodoXml.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@sigla='" + stringa + "']");
                        if (nodoX == null) nodoX = nodoXml.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@descrizione='" + stringa + "']");
                        // For import type 4, a combination index such as "12-3" is cut at the
                        // first '-'. "12" is then tried as a number, only if numeric, and as an
                        // index.
                        if (nodoX == null && frmMain.Progetto.stampe_import_tipo == 4)
                        {
                            str = combIndex.Split('-')[0];
                            if(clFunctionsGen.string_is_number( combIndex.Split('-')[0]))
                                nodoX = nodoXml.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@numero='" + str + "']");
                            if (nodoX == null) nodoX = nodoXml.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@index='" + str + "']");
                        }

                        // A numeric index gives the load number directly, except for import type
                        // 4. Otherwise the description is the comb text and the number is the
                        // first value from 1 to count+1 for which func_find_carico finds no
                        // existing load.
                        if (clFunctionsGen.string_is_number(combIndex) && frmMain.Progetto.stampe_import_tipo != 4)
                        {
                            try
                            {
                                car.numero = clFunctionsGen.func_converti_string_to_int(combIndex);
                            }
                            catch { }
                            car.descrizione = "comb. " + stringa;
                        }
                        else
                        {
                            car.descrizione = stringa;
                            for (k = 0; k < asta.carichiCDS.Count + 1; k++)
                                if (clFunctionsGen.func_find_carico("", k + 1, ref asta.carichiCDS) == null)
                                {
                                    car.numero = k + 1;
                                    break;
                                }
                        }

                        // The definition's number is used only when no positive number was set
                        // yet. The definition's description replaces the one built above, and
                        // attiva, durata and combinazione_tipo are copied when present. Parse
                        // errors are ignored and leave the previous value.
                        if (nodoX != null && frmMain.Progetto.stampe_import_tipo != 4)
                        {
                            if (nodoX.Attributes.GetNamedItem("numero") != null)
                            {
                                try
                                {
                                    if (car.numero < 1)
                                        car.numero = clFunctionsGen.func_converti_string_to_int(nodoX.Attributes.GetNamedItem("numero").Value);
                                }
                                catch { }
                            }
                            if (nodoX.Attributes.GetNamedItem("descrizione") != null)
                            {
                                if (car.descrizione == "" || frmMain.Progetto.stampe_import_tipo != 4)
                                {
                                    try
                                    {
                                        car.descrizione = nodoX.Attributes.GetNamedItem("descrizione").Value;
                                    }
                                    catch { }
                                }
                            }
                            if (ox.Attributes.GetNamedItem("TCC") != null)
                            {
                                str = ox.Attributes.GetNamedItem("TCC").Value;
                                if (str.Contains("SND") && !car.descrizione.Contains("SND"))
                                    car.descrizione = car.descrizione + " (SND)";
                            }
                            if (nodoX.Attributes.GetNamedItem("attiva") != null)
                            {
                                try
                                {
                                    car.attiva = clFunctionsGen.func_converti_string_to_int(nodoX.Attributes.GetNamedItem("attiva").Value);
                                }
                                catch { }
                            }
                            if (nodoX.Attributes.GetNamedItem("durata") != null)
                            {
                                try
                                {
                                    car.durata = clFunctionsGen.carico_durata_get_from_str(nodoX.Attributes.GetNamedItem("durata").Value);
                                }
                                catch { }
                            }
                            // ndurata is read after durata, so a numeric duration overrides the
                            // textual one when both exist.
                            if (nodoX.Attributes.GetNamedItem("ndurata") != null)
                            {
                                try
                                {
                                    car.durata = clFunctionsGen.func_converti_string_to_int(nodoX.Attributes.GetNamedItem("ndurata").Value);
                                }
                                catch { }
                            }
                            if (nodoX.Attributes.GetNamedItem("combinazione_tipo") != null)
                            {
                                try
                                {
                                    car.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(nodoX.Attributes.GetNamedItem("combinazione_tipo").Value);
                                }
                                catch { }
                            }
                        }
                        // A description carried by the row itself overrides the definition's,
                        // although the definition-based block further down can set it again.
                        if (ox.Attributes.GetNamedItem("carico_descrizione") != null)
                        {
                            car.descrizione = ox.Attributes.GetNamedItem("carico_descrizione").Value;
                        }

                        asta.carichiCDS.Add(car);

                        // For import types 4 and 5 the number becomes the list count right after
                        // the add, that is the 1-based position: the third stored row gets 3. A
                        // negative number is replaced the same way for other types.
                        if (frmMain.Progetto.stampe_import_tipo == 4 || frmMain.Progetto.stampe_import_tipo == 5)
                            car.numero = asta.carichiCDS.Count;
                        if (car.numero < 0)
                            car.numero = asta.carichiCDS.Count;
                        // Import type 5 prefixes the description with the index, so comb 7 "SLU"
                        // becomes "comb. 7 - SLU".
                        if (frmMain.Progetto.stampe_import_tipo == 5 && combIndex != "")
                            car.descrizione = "comb. " + combIndex + " - " + car.descrizione;
                        
                        stringa = "0";
                        // A row's own sisma or carico_combinazione_tipo takes precedence over the
                        // definition's sisma. Any seismic flag sets combinazione_tipo to 2 and
                        // durata to 4.
                        if ((ox.Attributes.GetNamedItem("sisma") != null) || (ox.Attributes.GetNamedItem("carico_combinazione_tipo") != null))
                        {
                            if (ox.Attributes.GetNamedItem("sisma") != null)
                                if (ox.Attributes.GetNamedItem("sisma").Value == "1")
                                {
                                    car.combinazione_tipo = 2;
                                    car.durata = 4;
                                }

                            if (ox.Attributes.GetNamedItem("carico_combinazione_tipo") != null)
                                if (ox.Attributes.GetNamedItem("carico_combinazione_tipo").Value == "2")
                                {
                                    car.combinazione_tipo = 2;
                                    car.durata = 4;
                                }
                        }
                        else
                        {
                            if (nodoX != null && nodoX.Attributes.GetNamedItem("sisma") != null)
                                stringa = nodoX.Attributes.GetNamedItem("sisma").Value;
                            if (stringa == "1")
                            {
                                car.combinazione_tipo = 2;
                                car.durata = 4;
                            }
                        }

                        // Only a duration still at 0 is filled. The default text is "permanente",
                        // row attributes win over the definition, and carico_durata wins over
                        // durata. The text is converted with carico_durata_get_from_str.
                        if (car.durata == 0)
                        {
                            stringa = "permanente";
                            if ((ox.Attributes.GetNamedItem("durata") != null) || (ox.Attributes.GetNamedItem("carico_durata") != null))
                            {
                                if (ox.Attributes.GetNamedItem("durata") != null)
                                    stringa = ox.Attributes.GetNamedItem("durata").Value;
                                if (ox.Attributes.GetNamedItem("carico_durata") != null)
                                    stringa = ox.Attributes.GetNamedItem("carico_durata").Value;
                            }
                            else
                            {
                                if (nodoX != null && nodoX.Attributes.GetNamedItem("durata") != null)
                                    stringa = nodoX.Attributes.GetNamedItem("durata").Value;
                            }
                            car.durata = clFunctionsGen.carico_durata_get_from_str(stringa);
                        }
                        stringa = "1";

                        // Active state defaults to "1". Row attributes win over the definition,
                        // carico_attiva wins over attiva, and a parse failure leaves attiva
                        // unchanged.
                        if ((ox.Attributes.GetNamedItem("attiva") != null) || (ox.Attributes.GetNamedItem("carico_attiva") != null))
                        {
                            if (ox.Attributes.GetNamedItem("attiva") != null)
                                stringa = ox.Attributes.GetNamedItem("attiva").Value;
                            if (ox.Attributes.GetNamedItem("carico_attiva") != null)
                                stringa = ox.Attributes.GetNamedItem("carico_attiva").Value;
                        }
                        else
                        {
                            if (nodoX != null && nodoX.Attributes.GetNamedItem("attiva") != null)
                                stringa = nodoX.Attributes.GetNamedItem("attiva").Value;
                        }
                        try
                        {
                            car.attiva = clFunctionsGen.func_converti_string_to_int(stringa);
                        }
                        catch { }

                        // When a definition was found, except for import type 4 with a non-empty
                        // description, the definition's description, the SND suffix and the type 5
                        // "comb.<index> - " prefix are applied again. This replaces any
                        // description set from the row above.
                        if (nodoX != null)
                        {
                            if (frmMain.Progetto.stampe_import_tipo != 4 || car.descrizione=="")
                            {
                                if (nodoX.Attributes.GetNamedItem("descrizione") != null)
                                {
                                    car.descrizione = nodoX.Attributes.GetNamedItem("descrizione").Value;
                                }

                                if (ox.Attributes.GetNamedItem("TCC") != null)
                                {
                                    str = ox.Attributes.GetNamedItem("TCC").Value;
                                    if (str.Contains("SND") && !car.descrizione.Contains("SND"))
                                        car.descrizione = car.descrizione + " (SND)";
                                }
                                if (frmMain.Progetto.stampe_import_tipo == 5 && combIndex != "")
                                    car.descrizione = "comb." + combIndex + " - " + car.descrizione;
                            }
                        }
                        // For import type 4, the row's comb_name is the final description whenever
                        // present.
                        if (frmMain.Progetto.stampe_import_tipo == 4 && ox.Attributes.GetNamedItem("comb_name") != null)
                        {
                            car.descrizione = ox.Attributes.GetNamedItem("comb_name").Value;
                        }

                        stringa = "";
                        // Shear Vx and Vy and axial N become Fx, Fy and Fz, scaled by the force
                        // factor. Missing attributes leave the clCarico default. For example, with
                        // UM "t" and CDS_nodoIn 0, N_fin = "-3.2" gives Fz = -32.
                        if (ox.Attributes.GetNamedItem("Vx_" + opzPathxml) != null)
                        {
                            stringa = ox.Attributes.GetNamedItem("Vx_" + opzPathxml).Value;
                            car.Fx = moltForz * clFunctionsGen.func_converti_string_to_db(stringa);
                        }
                        stringa = "";
                        if (ox.Attributes.GetNamedItem("Vy_" + opzPathxml) != null)
                        {
                            
                            stringa = ox.Attributes.GetNamedItem("Vy_" + opzPathxml).Value;
                            
                            car.Fy = moltForz * clFunctionsGen.func_converti_string_to_db(stringa);
                        }
                        stringa = "";
                        if (ox.Attributes.GetNamedItem("N_" + opzPathxml) != null)
                        {
                            stringa = ox.Attributes.GetNamedItem("N_" + opzPathxml).Value;
                            car.Fz = moltForz * clFunctionsGen.func_converti_string_to_db(stringa);
                        }
                        stringa = "";
                        if (ox.Attributes.GetNamedItem("Mx_" + opzPathxml) != null)
                        {
                            stringa = ox.Attributes.GetNamedItem("Mx_" + opzPathxml).Value;
                        }
                        
                        // Mx and My are assigned on every row and scaled by the moment factor,
                        // read from the chosen end's attributes.
                        car.Mx = moltMom2 * clFunctionsGen.func_converti_string_to_db(stringa);
                        stringa = "";
                        if (ox.Attributes.GetNamedItem("My_" + opzPathxml) != null)
                        {
                            stringa = ox.Attributes.GetNamedItem("My_" + opzPathxml).Value;
                        }

                        car.My = moltMom2 * clFunctionsGen.func_converti_string_to_db(stringa);
                        stringa = "";
                        // Torsion can appear as T, Mz or Mt. Mt is read last, so it wins, then Mz,
                        // then T, and the chosen value goes to Mz.
                        if (ox.Attributes.GetNamedItem("T_" + opzPathxml) != null)
                        {
                            stringa = ox.Attributes.GetNamedItem("T_" + opzPathxml).Value;
                        }
                        if (ox.Attributes.GetNamedItem("Mz_" + opzPathxml) != null)
                        {
                            stringa = ox.Attributes.GetNamedItem("Mz_" + opzPathxml).Value;
                        }
                        if (ox.Attributes.GetNamedItem("Mt_" + opzPathxml) != null)
                        {
                            stringa = ox.Attributes.GetNamedItem("Mt_" + opzPathxml).Value;
                        }

                        car.Mz = moltMom2 * clFunctionsGen.func_converti_string_to_db(stringa);
                }
                // When the beam has no loads yet, cerca_carichi_asta_dat is called before the
                // combined loads are copied across by CDS_copia_carichi_da_carichiCDS.
                if (asta.carichi.Count == 0)
                    cerca_carichi_asta_dat();
                asta.CDS_copia_carichi_da_carichiCDS();

            }
            // The form page is refreshed on every path that gets here, including when the export
            // has no combined-force section.
            PG1_compila("asta", "");
            return risultato;
        }

   
    }
}
