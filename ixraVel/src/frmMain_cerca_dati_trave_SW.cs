/*
 * Imports one beam's data from the XML file at xmlFileDatiSwGen into a clTrave: its node
 * coordinates, section size, timber class, service class and one clCarico per load combination.
 * The XML root holds several sections: the ASTE element list, NODI3D, ARCHIVIO_SEZIONI,
 * ARCHIVIO_MATERIALI, CARATTERISTICHE_COMBINATE_ASTE and COMBINAZIONI_CALCOLO.
 * Progetto.stampe_import_tipo selects how each lookup is keyed (by number, node pair, floor or id)
 * and many small format differences. The beam element is found first and its attributes fill the
 * beam. The force rows are then matched, linked to their combination entries and converted to kN
 * and kNm. The new loads are copied into asta.carichi, and the beam's form page is refreshed when
 * asked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Imaging;


namespace ixraVel
{
    public partial class frmMain
    {
        /// <summary>
        /// Fills the beam from the imported XML and returns false when the beam cannot be found, is
        /// rejected, or the user cancels; otherwise it returns true. Most early exits leave the
        /// beam untouched, but several fields (nodes, ids, segment labels) may already be
        /// overwritten before a later exit. compilaPG only controls the final call to
        /// compila_PG1_trave.
        /// </summary>
        private bool cerca_dati_trave_SW(clTrave asta, bool compilaPG)
        {
            // A null beam stops the method before any file access, so callers can pass an
            // unchecked selection.
            if (asta == null) { return false; }
            int iRetVal;
            // A beam with capriata_numero above zero takes its forces from
            // clFunctionExtra.trave_importa_sollecitazioni_da_capriata, using the form's capriate
            // collection. The whole XML import below is skipped. A negative return code becomes
            // false and any other becomes true.
            if (asta.capriata_numero > 0)
            {
                iRetVal = clFunctionExtra.trave_importa_sollecitazioni_da_capriata(ref asta, ref capriate, true, true);
                if (iRetVal < 0) { return false; }
                return true;
            }
            String stringa;
            String tipoArchivio = "";
           
            // tipoArchivio is only a label for the messages. Index 0 leaves it empty, so messages
            // then read without a source name.
            if (Progetto.stampe_import_tipo > 0)
                tipoArchivio = Progetto.stampe_import_tipi[Progetto.stampe_import_tipo];
            // The prompt appears only when Auth is none of time, full or time_full and is not
            // above time_full_massimale in the enum order. The method keeps going whatever the
            // answer is. Yes just opens the login form modelessly, with ComminicateFrm wired to
            // its event.
            if (Auth != Tipo_licenza.time & Auth != Tipo_licenza.full & Auth != Tipo_licenza.time_full & Auth <= Tipo_licenza.time_full_massimale)
            {
                stringa = "Attenzione! la funzione di caricamento dati da un progetto " + tipoArchivio + " è attiva solo nelle versioni full ";
                stringa +=
                        " o nelle versioni di test demo. \n Vuoi eseguire il login per attivare la versione full o demo test?";
                DialogResult dialog = MessageBox.Show(stringa, "warning", MessageBoxButtons.YesNo);
                if (dialog == System.Windows.Forms.DialogResult.Yes)
                {
                    frmLogin f = new frmLogin();
                    f.CommunicateEvent += new frmLogin.Communicate(ComminicateFrm);
                    f.Show();
                }
            }
            // The input is the XML file whose path is held in the form field xmlFileDatiSwGen,
            // written by an earlier import step.
            String xml_fileInput = xmlFileDatiSwGen;
            XmlDocument xmlDocInput = new XmlDocument();
            XmlNode ndDatiInput_ASTE, ndDatiInput1_ASTE;
            bool bRetVal = false;
            bool soloSND = false;
            // conversioneLength is reused as a multiplier: 1 or 0.01 for node coordinates, then 1,
            // 10 or 1000 for section sizes. Each block resets it before use.
            double conversioneLength = 0.0;
            double conversioneDanLength = 1.5;
            int iTemp1 = 0;
            // unitaMisura is the suffix of the force attribute names read at the end. With
            // CDS_nodoIn equal to 0 the end-node values are read, for example "N_fin" and
            // "Mx_fin". Otherwise the start-node values such as "N_in" are read.
            String unitaMisura = "in";
            if (asta.CDS_nodoIn == 0)
                unitaMisura = "fin";
            // A missing file stops the import with a warning and returns false.
            if (!File.Exists(xml_fileInput))
            {
                stringa = "Attenzione! non è stato caricato il file dei dati di input " + tipoArchivio;
                MessageBox.Show(stringa);
                return bRetVal;
            }
            // XmlDocument.Load is not wrapped here, so a malformed file throws out of this method.
            xmlDocInput.Load(xml_fileInput);
            if (xmlDocInput.ChildNodes.Count < 1)
            {
                stringa = "Attenzione! Non sono stati letti i dati di input " + tipoArchivio + ". \n Ricarica la relazione CDS";
                MessageBox.Show(stringa);
                return bRetVal;
            }
            // The last top-level node is taken as the data root. A leading XML declaration or
            // comment, which also counts as a child node, is skipped this way.
            XmlNode ndASTE = xmlDocInput.ChildNodes[xmlDocInput.ChildNodes.Count - 1];
            XmlNode ndAsta = ndASTE.SelectSingleNode("ASTE");
            String str_path1 = "";
            // Without an ASTE list the beam data cannot be read. soloSND is set and the code goes
            // straight to the force import, leaving section and material to be set by hand.
            if (ndAsta == null)
            {
                stringa = "Attenzione! Mancano i dati di input dell'asta (dati non presenti nella relazione).\n";
                stringa += "Sezione e materiale andranno definiti manualmente.";
                MessageBox.Show(stringa, "Dati input asta", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                soloSND = true;
            }
            else
            {
                ndDatiInput_ASTE = ndASTE.SelectSingleNode("ASTE");
                // This repeats the ASTE lookup. If it fails the import stops and the user is told
                // to redo the export and import.
                if (ndDatiInput_ASTE == null)
                {
                    stringa = "Impossibile trovare i dati input aste 3D " + tipoArchivio + ".\n";
                    stringa += "Assicurarsi di aver stampato i dati di input e la tabella dati aste.\n";
                    stringa += "\n E' necessario rieseguire la procedura di import dei dati " + tipoArchivio +".";
                    MessageBox.Show(stringa);
                    return false;
                }
                else
                {
                    // The default lookup matches the element whose numero attribute equals the
                    // beam's CDS_asta3D_num.
                    ndDatiInput1_ASTE = ndDatiInput_ASTE.SelectSingleNode("asta[@numero='" + asta.CDS_asta3D_num + "']"); 
                    
                    // For import type 2 a failed numero match is retried on the ID attribute. On
                    // success the old number becomes asta.id and the element's numero becomes the
                    // new CDS_asta3D_num. Any exception here is discarded and the result is left
                    // as it stands.
                    if (Progetto.stampe_import_tipo == 2 && ndDatiInput1_ASTE == null)
                    {
                        try
                        {
                            ndDatiInput1_ASTE = ndDatiInput_ASTE.SelectSingleNode("asta[@ID='" + asta.CDS_asta3D_num + "']");
                            if (ndDatiInput1_ASTE != null)
                            {
                                asta.id = asta.CDS_asta3D_num;
                                asta.CDS_asta3D_num = ndDatiInput1_ASTE.Attributes.GetNamedItem("numero").Value;
                            }
                        }
                        catch { }
                    }
                    // Type 8 needs floor, type and 3D number all set, or the method returns false
                    // at once. The match then combines tipo, floor and CDS_asta2D_num as numero.
                    if (Progetto.stampe_import_tipo == 8)
                    {
                        if (asta.CDS_asta3D_piano == "" || asta.CDS_asta3D_tipo == "" || asta.CDS_asta3D_num == "")
                            return false;
                        str_path1 =
                            "@tipo='" + asta.CDS_asta3D_tipo
                            + "' and @numero='" + asta.CDS_asta2D_num
                            + "' and @piano='" + asta.CDS_asta3D_piano
                            + "'";
                        ndDatiInput1_ASTE = ndASTE.SelectSingleNode("ASTE/asta[" + str_path1 + "]");
                    }
                    // Type 11 identifies the beam only by its two end nodes. Without both nodes
                    // the form page is refreshed and the method returns false.
                    if (Progetto.stampe_import_tipo == 11)
                    {
                        if (asta.CDS_Nodi[0] == "" || asta.CDS_Nodi[0] == null || asta.CDS_Nodi[1] == "" || asta.CDS_Nodi[1] == null)
                        {
                             compila_PG1_trave(asta.numero, 0);
                             return false;
                        }
                        // Clearing CDS_asta3D_num first means that a failed node match leaves no
                        // stale number for the force lookup.
                        ndDatiInput1_ASTE = null;
                        asta.CDS_asta3D_num = "";
                        // The nodes are tried in stored order first and then reversed. For
                        // example, nodes "12","7" not found but "7","12" found makes CDS_Nodi
                        // become ["7","12"], so later node comparisons match the file's direction.
                        str_path1 = "ASTE/asta[@Nodo_in='" + asta.CDS_Nodi[0] + "' and @Nodo_fin='" + asta.CDS_Nodi[1] + "']";   
                        ndDatiInput1_ASTE = ndASTE.SelectSingleNode(str_path1);     
                        if (ndDatiInput1_ASTE == null)
                        {
                            str_path1 = "ASTE/asta[@Nodo_in='" + asta.CDS_Nodi[1] + "' and @Nodo_fin='" + asta.CDS_Nodi[0] + "']";   
                            ndDatiInput1_ASTE = ndASTE.SelectSingleNode(str_path1); 
                            if (ndDatiInput1_ASTE != null)
                            {
                                stringa =  asta.CDS_Nodi[0];
                                asta.CDS_Nodi[0]= asta.CDS_Nodi[1];
                                asta.CDS_Nodi[1]= stringa;
                            }
                        }
                        // The duplicate check counts matches of the last path built, which is the
                        // reversed pair when the first try failed. It only warns; the first match
                        // is kept.
                        if (ndASTE.SelectNodes(str_path1).Count > 1)
                        {
                            MessageBox.Show("Sono presenti più elementi con la stessa denominazione");
                        }
                        // The matched type-11 element supplies the beam's identity: num3D becomes
                        // the 3D number, travata the 2D number, and numero is stored as the
                        // segment (tratto). Attributes that are absent leave the previous values.
                        if (ndDatiInput1_ASTE != null)
                        {
                            if (ndDatiInput1_ASTE.Attributes.GetNamedItem("num3D") != null)
                            {
                                asta.CDS_asta3D_num = ndDatiInput1_ASTE.Attributes.GetNamedItem("num3D").Value;
                            }
                            if (ndDatiInput1_ASTE.Attributes.GetNamedItem("piano") != null)
                            {
                                asta.CDS_asta3D_piano = ndDatiInput1_ASTE.Attributes.GetNamedItem("piano").Value;
                            }
                            if (ndDatiInput1_ASTE.Attributes.GetNamedItem("travata") != null)
                            {
                                asta.CDS_asta2D_num = ndDatiInput1_ASTE.Attributes.GetNamedItem("travata").Value;
                            }
                            if (ndDatiInput1_ASTE.Attributes.GetNamedItem("numero") != null)
                            {
                                asta.CDS_asta3D_tratto = ndDatiInput1_ASTE.Attributes.GetNamedItem("numero").Value;
                            }
                            if (ndDatiInput1_ASTE.Attributes.GetNamedItem("tipo") != null)
                            {
                                asta.CDS_asta3D_tipo = ndDatiInput1_ASTE.Attributes.GetNamedItem("tipo").Value;
                            }
                        }
                        else
                        {
                            // With no node match, all five identity fields are emptied. The later
                            // checks then treat the beam as not found.
                            asta.CDS_asta3D_num = "";
                            asta.CDS_asta3D_piano = "";
                            asta.CDS_asta2D_num = "";
                            asta.CDS_asta3D_tratto = "";
                            asta.CDS_asta3D_tipo = "";
                        }
                    }
                    // AstaCDSTratti is a form-level list rebuilt on every call. Its count is used
                    // later to tell single-segment beams from multi-segment ones.
                    AstaCDSTratti = new List<String>();
                    // Import types 4 to 6 can list one beam number several times, once per
                    // segment. iTemp1 counts these rows, and the segment labels are rebuilt from
                    // scratch.
                    if (Progetto.stampe_import_tipo > 3 && Progetto.stampe_import_tipo < 7)
                    {
                        iTemp1 = ndDatiInput_ASTE.SelectNodes("asta[@numero='" + asta.CDS_asta3D_num + "']").Count;
                        asta.CDS_asta3D_tratti = "";
                        String stm_in = "";
                        if (iTemp1 > 1 && Progetto.stampe_import_tipo != 11)
                        {
                            String stm_in1 = "", stm_fin1 = "";
                            int count1 = 0;
                            // Each segment gets a label such as "gruppo 2: nodi 5/9", or " nodi
                            // 5/9" when gruppo is missing. The label is added to AstaCDSTratti and
                            // appended with a trailing "|" to CDS_asta3D_tratti.
                            foreach (XmlNode nd1 in ndDatiInput_ASTE.SelectNodes("asta[@numero='" + asta.CDS_asta3D_num + "']"))
                            {
                                stm_in1 = "";  stm_fin1 = "";
                                if (nd1.Attributes.GetNamedItem("Nodo_in") != null)
                                    stm_in1 = nd1.Attributes.GetNamedItem("Nodo_in").Value;
                                if (nd1.Attributes.GetNamedItem("Nodo_fin") != null)
                                    stm_fin1 = nd1.Attributes.GetNamedItem("Nodo_fin").Value;
                                stm_in = "";
                                if (nd1.Attributes.GetNamedItem("gruppo") != null)
                                    stm_in = nd1.Attributes.GetNamedItem("gruppo").Value;
                                stringa = "";
                                if (stm_in != "")
                                    stringa = "gruppo " + stm_in + ":";
                                stringa = stringa + " nodi " + stm_in1 + "/" + stm_fin1;
                                AstaCDSTratti.Add(stringa);
                                asta.CDS_asta3D_tratti = asta.CDS_asta3D_tratti + stringa + "|";
                                count1++;
                            }
                            conversioneLength = 1.0 * conversioneLength;
                            // When the beam has a tag and a chosen segment, CDS_asta3D_tratto is a
                            // zero-based index into the rows sharing the number. For example, with
                            // three rows, "2" picks the third and "3" is rejected.
                            if (asta != null && asta.tag != null && asta.CDS_asta3D_tratto != "")
                            {
                                stringa = asta.CDS_asta3D_tratto;
                                try
                                {
                                    count1 = -1;
                                    count1 = clFunctionsGen.func_converti_string_to_int(stringa);
                                }
                                catch { }
                                // count1 is set to -1 before parsing, so a parse that throws stays
                                // at -1 and is handled like an index past the end: a message and
                                // false.
                                if (count1 == -1 || count1 >= ndDatiInput_ASTE.SelectNodes("asta[@numero='" + asta.CDS_asta3D_num + "']").Count)
                                {
                                   stringa = "Asta 3D " + tipoArchivio + " non trovata in input dati\n";
                                   MessageBox.Show(stringa);
                                   return false;
                                }
                                ndDatiInput1_ASTE = ndDatiInput_ASTE.SelectNodes("asta[@numero='" + asta.CDS_asta3D_num + "']")[count1];
                            }
                        }
                    }
                    // No beam element was found. If the combined-forces section also has no row
                    // for this number, the loads are emptied, the page is refreshed and false is
                    // returned.
                    if (ndDatiInput1_ASTE == null)
                    {
                        XmlNode ndCarattCombAste = ndASTE.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num + "']"); 
                        if (ndCarattCombAste == null)
                        { 
                            stringa = "Attenzione! L'asta n. " + asta.CDS_asta3D_num + " non è presente nei dati importati dalle stampe " + tipoArchivio;
                            MessageBox.Show(stringa);
                            asta.carichi = new List<clCarico>();
                            compila_PG1_trave(asta.numero, 0);
                            return false; 
                        }
                        // When forces exist but beam data does not, only Yes continues, in
                        // forces-only mode (soloSND). No and Cancel both return false.
                        stringa = "Attenzione! Non sono presenti dati di input dell'asta (sezione, materiale, nodi) ma solo le sollecitazioni.\nVuoi procedere con l'import delle sole sollecitazioni?\n(geometria e materiali andranno assegnati manualmente)";
                        DialogResult dialog = MessageBox.Show(stringa, "warning import dati", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dialog != System.Windows.Forms.DialogResult.Yes)
                        { return bRetVal; }
                        soloSND = true;
                    }
                    else
                    {
                        // iTemp1 is reset here and then holds the last valid service class read
                        // from the root, the section or the material. Only values 1 to 3 are
                        // accepted. The joint check further down compares against this value.
                        iTemp1 = 0;
                        if (ndASTE.Attributes.GetNamedItem("classe_servizio") != null)
                        {
                            iTemp1 = clFunctionsGen.func_converti_string_to_int(ndASTE.Attributes.GetNamedItem("classe_servizio").Value);
                            if (iTemp1 > 0 & iTemp1 < 4)
                                asta.legno.classe_servizio = iTemp1;
                        }
                        // With several segments, a numeric tratto larger than the segment count is
                        // cleared and an empty one becomes "0". For example, 2 segments with
                        // tratto "5" ends as "0". A tratto equal to the count is left as is.
                        if (AstaCDSTratti.Count > 1)
                        {
                            if (asta.CDS_asta3D_tratto != "" && clFunctionsGen.string_is_number(asta.CDS_asta3D_tratto) && clFunctionsGen.func_converti_string_to_int(asta.CDS_asta3D_tratto) > AstaCDSTratti.Count)
                                asta.CDS_asta3D_tratto = "";
                            if (asta.CDS_asta3D_tratto == "")
                                asta.CDS_asta3D_tratto = "0";
                        }
                        else
                           if (Progetto.stampe_import_tipo != 11) asta.CDS_asta3D_tratto = "";
                        // A non-zero Rot value triggers a warning that the joint check will assume
                        // no rotation. The value is still stored in CDS_Rot.
                        if (ndDatiInput1_ASTE.Attributes.GetNamedItem("Rot") != null)
                        {
                            stringa = ndDatiInput1_ASTE.Attributes.GetNamedItem("Rot").Value;
                            if (stringa != "0")
                                MessageBox.Show("Attenzione! nel modello " + tipoArchivio + " l'asta ha una rotazione non nulla intorno al suo asse.\n Nella verifica del nodo verrà assunta una rotazione nulla.\n Verificare la compatibilità della geometria e delle sollecitazioni assunte nel nodo con il modello di calcolo");
                            asta.CDS_Rot = clFunctionsGen.func_converti_string_to_db(stringa);
                        }
                        // id is filled from unique_id, then id, then ID. When several are present,
                        // the last one read wins, so ID takes priority.
                        asta.id = "";
                        if (ndDatiInput1_ASTE.Attributes.GetNamedItem("unique_id") != null)
                        {
                            asta.id = ndDatiInput1_ASTE.Attributes.GetNamedItem("unique_id").Value;
                        }
                        if (ndDatiInput1_ASTE.Attributes.GetNamedItem("id") != null)
                        {
                            asta.id = ndDatiInput1_ASTE.Attributes.GetNamedItem("id").Value;
                        }
                        if (ndDatiInput1_ASTE.Attributes.GetNamedItem("ID") != null)
                        {
                            asta.id = ndDatiInput1_ASTE.Attributes.GetNamedItem("ID").Value;
                        }
                        String tipo = "";
                        if (ndDatiInput1_ASTE.Attributes.GetNamedItem("tipo") != null)
                        {
                            tipo = ndDatiInput1_ASTE.Attributes.GetNamedItem("tipo").Value;
                        }
                        // An element of type "trave f." is rejected with a message naming it a
                        // foundation beam, and false is returned before any geometry is written.
                        if (tipo == "trave f.")
                        {
                            stringa = "Attenzione! L'asta n. " + asta.CDS_asta3D_num + " è una trave di fondazione";
                            MessageBox.Show(stringa);
                            return false;
                        }
                        // The fili fields are reset to empty before reading, so values from a
                        // previous import are not carried over.
                        asta.CDS_Fili[0] = "";
                        if (ndDatiInput1_ASTE.Attributes.GetNamedItem("filo_in") != null)
                        {
                            asta.CDS_Fili[0] = ndDatiInput1_ASTE.Attributes.GetNamedItem("filo_in").Value;
                        }
                        asta.CDS_Fili[1] = "";
                        if (ndDatiInput1_ASTE.Attributes.GetNamedItem("filo_fin") != null)
                        {
                            asta.CDS_Fili[1] = ndDatiInput1_ASTE.Attributes.GetNamedItem("filo_fin").Value;
                        }
                        // Type 11 keeps the node pair it was matched on, so only other types reset
                        // and read nodoIn/nodoFin. The Nodo_in/Nodo_fin spellings that follow
                        // override the nodes for every type.
                        if (Progetto.stampe_import_tipo != 11)
                        {
                            asta.CDS_Nodi[0] = "";
                            if (ndDatiInput1_ASTE.Attributes.GetNamedItem("nodoIn") != null)
                            {
                                asta.CDS_Nodi[0] = ndDatiInput1_ASTE.Attributes.GetNamedItem("nodoIn").Value;
                            }
                            asta.CDS_Nodi[1] = "";
                            if (ndDatiInput1_ASTE.Attributes.GetNamedItem("nodoFin") != null)
                            {
                                asta.CDS_Nodi[1] = ndDatiInput1_ASTE.Attributes.GetNamedItem("nodoFin").Value;
                            }
                        }
                        if (ndDatiInput1_ASTE.Attributes.GetNamedItem("Nodo_in") != null)
                        {
                            asta.CDS_Nodi[0] = ndDatiInput1_ASTE.Attributes.GetNamedItem("Nodo_in").Value;
                        }
                        if (ndDatiInput1_ASTE.Attributes.GetNamedItem("Nodo_fin") != null)
                        {
                            asta.CDS_Nodi[1] = ndDatiInput1_ASTE.Attributes.GetNamedItem("Nodo_fin").Value;
                        }
                        // The coordinate arrays are recreated as zeros, so an end whose node is
                        // not found in NODI3D keeps zero coordinates.
                        conversioneLength = 1.0;
                        asta.CDS_coord_nodo_in = new double[3];
                        asta.CDS_coord_nodo_fin = new double[3];
                        if (asta.CDS_Nodi[0] != "")
                        {
                            XmlNode ndNodi3dIn = ndASTE.SelectSingleNode("NODI3D/nodo[@numero='" + asta.CDS_Nodi[0] + "']");
                            if (ndNodi3dIn != null)
                            {
                                if (ndNodi3dIn.ParentNode.Attributes.GetNamedItem("UM") != null)
                                {
                                    stringa = ndNodi3dIn.ParentNode.Attributes.GetNamedItem("UM").Value;
                                    // A NODI3D list in "cm" scales coordinates by 0.01, so "350"
                                    // becomes 3.5. Any other unit leaves them unchanged.
                                    if (stringa.Trim() == "cm")
                                        conversioneLength = 1.0 / 100.0;
                                }
                                if (ndNodi3dIn.Attributes.GetNamedItem("X") != null)
                                    asta.CDS_coord_nodo_in[0] = conversioneLength * clFunctionsGen.func_converti_string_to_db(ndNodi3dIn.Attributes.GetNamedItem("X").Value);
                                if (ndNodi3dIn.Attributes.GetNamedItem("Y") != null)
                                    asta.CDS_coord_nodo_in[1] = conversioneLength * clFunctionsGen.func_converti_string_to_db(ndNodi3dIn.Attributes.GetNamedItem("Y").Value);
                                if (ndNodi3dIn.Attributes.GetNamedItem("Z") != null)
                                    asta.CDS_coord_nodo_in[2] = conversioneLength * clFunctionsGen.func_converti_string_to_db(ndNodi3dIn.Attributes.GetNamedItem("Z").Value);
                            }
                        }
                        // The factor is not reset between the two ends, so a "cm" found for the
                        // start node still applies at the end node.
                        if (asta.CDS_Nodi[1] != "")
                        {
                            XmlNode ndNodi3dIn = ndASTE.SelectSingleNode("NODI3D/nodo[@numero='" + asta.CDS_Nodi[1] + "']");
                            if (ndNodi3dIn != null)
                            {
                                if (ndNodi3dIn.ParentNode.Attributes.GetNamedItem("UM") != null)
                                {
                                    stringa = ndNodi3dIn.ParentNode.Attributes.GetNamedItem("UM").Value;
                                    if (stringa.Trim() == "cm")
                                        conversioneLength = 1.0 / 100.0;
                                }
                                if (ndNodi3dIn.Attributes.GetNamedItem("X") != null)
                                    asta.CDS_coord_nodo_fin[0] = conversioneLength * clFunctionsGen.func_converti_string_to_db(ndNodi3dIn.Attributes.GetNamedItem("X").Value);
                                if (ndNodi3dIn.Attributes.GetNamedItem("Y") != null)
                                    asta.CDS_coord_nodo_fin[1] = conversioneLength * clFunctionsGen.func_converti_string_to_db(ndNodi3dIn.Attributes.GetNamedItem("Y").Value);
                                if (ndNodi3dIn.Attributes.GetNamedItem("Z") != null)
                                    asta.CDS_coord_nodo_fin[2] = conversioneLength * clFunctionsGen.func_converti_string_to_db(ndNodi3dIn.Attributes.GetNamedItem("Z").Value);
                            }
                        }
                        // stringa is cleared so the test after the section lookup can tell whether
                        // a section unit was read.
                        stringa = "";
                        String stm2 = "";
                        String sezione_descr = "";
                        if (ndDatiInput1_ASTE.Attributes.GetNamedItem("sezione") != null)
                            stm2 = ndDatiInput1_ASTE.Attributes.GetNamedItem("sezione").Value;
                        // sezione_descr is read from the ASTE list element, not from the beam
                        // element, and is only used in the fallback lookup by description.
                        if (ndDatiInput_ASTE.Attributes.GetNamedItem("sezione_descr") != null)
                            sezione_descr = ndDatiInput_ASTE.Attributes.GetNamedItem("sezione_descr").Value;

                        // A section number of "0" gives a warning that the standard section will
                        // be used. The lookup below still runs with "0".
                        if (stm2 == "0")
                            MessageBox.Show("Attenzione! Archivio delle sezioni non presente.\nVerrà assegnata la sezione standard.\n Sarà possibile modificare manualmente i dati della sezione nella gestione delle unioni");
                        // Section sizes are scaled to millimetres: "cm" gives ×10 and "m" gives
                        // ×1000, with no scaling otherwise. For example, b="12" in cm becomes 120.
                        conversioneLength = 1.0;
                        if (stm2 != "")
                        {
                            asta.CDS_sezione_num = stm2;
                            str_path1 = "ARCHIVIO_SEZIONI/sezione[@numero='" + stm2 + "']";
                            // Type 11 archives can reuse a section number for different element
                            // kinds, so the match also requires tipo_elementi to equal the beam
                            // type.
                            if (Progetto.stampe_import_tipo == 11)
                                str_path1 = "ARCHIVIO_SEZIONI/sezione[@numero='" + stm2 + "' and @tipo_elementi='" + asta.CDS_asta3D_tipo + "' ]";
                            XmlNode ndSezioneArchivio = ndASTE.SelectSingleNode(str_path1);
                            if (ndSezioneArchivio != null)
                            {
                                if (ndSezioneArchivio.Attributes.GetNamedItem("descrizione") != null)
                                {
                                    asta.CDS_sezione_sigla = ndSezioneArchivio.Attributes.GetNamedItem("descrizione").Value;
                                }
                                tipo = "";
                                if (ndSezioneArchivio.Attributes.GetNamedItem("tipo") != null)
                                {
                                    tipo = ndSezioneArchivio.Attributes.GetNamedItem("tipo").Value;
                                }
                                if (ndSezioneArchivio.ParentNode.Attributes.GetNamedItem("UM") != null)
                                {
                                    stringa = ndSezioneArchivio.ParentNode.Attributes.GetNamedItem("UM").Value;
                                    if (stringa == "cm")
                                        conversioneLength = 10.0;
                                    if (stringa == "m")
                                        conversioneLength = 1000.0;
                                }
                                // Only rectangular or untyped sections set b and h. Other shapes
                                // keep the beam's current dimensions.
                                if (tipo == "rettangolare" || tipo == "")
                                {
                                    if (ndSezioneArchivio.Attributes.GetNamedItem("b") != null)
                                        asta.b = conversioneLength * clFunctionsGen.func_converti_string_to_db(ndSezioneArchivio.Attributes.GetNamedItem("b").Value);
                                    if (ndSezioneArchivio.Attributes.GetNamedItem("h") != null)
                                        asta.h = conversioneLength * clFunctionsGen.func_converti_string_to_db(ndSezioneArchivio.Attributes.GetNamedItem("h").Value);
                                }
                                // A section-level service class in the 1–3 range overrides the one
                                // read from the root.
                                if (ndSezioneArchivio.Attributes.GetNamedItem("classe_servizio") != null)
                                {
                                    iTemp1 = clFunctionsGen.func_converti_string_to_int(ndSezioneArchivio.Attributes.GetNamedItem("classe_servizio").Value);
                                    if (iTemp1 > 0 & iTemp1 < 4)
                                        asta.legno.classe_servizio = iTemp1;
                                }
                            }

                        }
                        // This fallback by description runs when no section unit was read above,
                        // meaning the number lookup failed or its archive had no UM.
                        if (stringa == "" && sezione_descr != "")
                        {
                            // cerca per descrizione (in quanto se tutti zero è da outputSeze non da outputDimen)
                            str_path1 = "ARCHIVIO_SEZIONI/sezione[@descrizione='" + sezione_descr + "']";
                            XmlNode ndSezioneArchivio = ndASTE.SelectSingleNode(str_path1);
                            if (ndSezioneArchivio != null)
                            {
                                if (ndSezioneArchivio.Attributes.GetNamedItem("descrizione") != null)
                                {
                                    asta.CDS_sezione_sigla = ndSezioneArchivio.Attributes.GetNamedItem("descrizione").Value;
                                }
                                tipo = "";
                                if (ndSezioneArchivio.Attributes.GetNamedItem("tipo") != null)
                                {
                                    tipo = ndSezioneArchivio.Attributes.GetNamedItem("tipo").Value;
                                }
                                if (ndSezioneArchivio.ParentNode.Attributes.GetNamedItem("UM") != null)
                                {
                                    stringa = ndSezioneArchivio.ParentNode.Attributes.GetNamedItem("UM").Value;
                                    if (stringa == "cm")
                                        conversioneLength = 10.0;
                                    if (stringa == "m")
                                        conversioneLength = 1000.0;
                                }
                                if (tipo == "rettangolare" || tipo == "")
                                {
                                    if (ndSezioneArchivio.Attributes.GetNamedItem("b") != null)
                                        asta.b = conversioneLength * clFunctionsGen.func_converti_string_to_db(ndSezioneArchivio.Attributes.GetNamedItem("b").Value);
                                    if (ndSezioneArchivio.Attributes.GetNamedItem("h") != null)
                                        asta.h = conversioneLength * clFunctionsGen.func_converti_string_to_db(ndSezioneArchivio.Attributes.GetNamedItem("h").Value);
                                }
                            }
                        }
                        // The material number comes from the beam's materiale attribute. For type
                        // 8 it is replaced by the section's mat_num when that section is found.
                        stringa = "";
                        String stm3 = "";
                        String mat_sigla = "";
                        tipo = "";
                        if (ndDatiInput1_ASTE.Attributes.GetNamedItem("materiale") != null)
                        {
                            stringa = ndDatiInput1_ASTE.Attributes.GetNamedItem("materiale").Value;
                        }
                        if (Progetto.stampe_import_tipo == 8)
                        {
                            XmlNode ndSezioneArchivio = ndASTE.SelectSingleNode("ARCHIVIO_SEZIONI/sezione[@numero='" + stm2 + "']");
                            if (ndSezioneArchivio != null)
                            {
                                if (ndSezioneArchivio.Attributes.GetNamedItem("mat_num") != null)
                                {
                                    stringa = ndSezioneArchivio.Attributes.GetNamedItem("mat_num").Value;
                                }
                            }
                        }

                        // The material lookup runs only with a material number. CDS_mat_num is
                        // stored even when the archive has no matching entry.
                        if (stringa != "")
                        {
                            str_path1 = "ARCHIVIO_MATERIALI/materiale[@numero='" + stringa + "']";
                            // Type 11 also filters materials by tipo_elemento equal to the beam
                            // type, as it does for sections.
                            if (Progetto.stampe_import_tipo == 11)
                                str_path1 = "ARCHIVIO_MATERIALI/materiale[@numero='" + stringa + "' and @tipo_elemento='" + asta.CDS_asta3D_tipo + "' ]";
                            XmlNode ndMaterialeArchivio = ndASTE.SelectSingleNode(str_path1);
                            asta.CDS_mat_num = stringa;
                            if (ndMaterialeArchivio != null)
                            {
                                if (ndMaterialeArchivio.Attributes.GetNamedItem("classe") != null)
                                {
                                    stm3 = ndMaterialeArchivio.Attributes.GetNamedItem("classe").Value;
                                };
                                if (ndMaterialeArchivio.Attributes.GetNamedItem("descrizione") != null)
                                {
                                    mat_sigla = ndMaterialeArchivio.Attributes.GetNamedItem("descrizione").Value;
                                };
                                if (ndMaterialeArchivio.Attributes.GetNamedItem("tipo") != null)
                                {
                                    tipo = ndMaterialeArchivio.Attributes.GetNamedItem("tipo").Value;
                                }
                                if (ndMaterialeArchivio.Attributes.GetNamedItem("classe_servizio") != null)
                                {
                                    iTemp1 = clFunctionsGen.func_converti_string_to_int(ndMaterialeArchivio.Attributes.GetNamedItem("classe_servizio").Value);
                                    if (iTemp1 > 0 & iTemp1 < 4)
                                        asta.legno.classe_servizio = iTemp1;
                                }
                            }
                            // Anything not typed "legno" is handled here, including a material
                            // missing from the archive (tipo stays empty). The beam's timber is
                            // replaced by a new clMaterialeLegno with class GL24h. A service class
                            // read earlier is copied to the beam.
                            if (tipo != "legno")
                            {
                                stringa = "Attenzione! asta non in legno (" + mat_sigla + ")\n Verrà assegnato un legno standard classe C24";
                                if (ndMaterialeArchivio == null)
                                {
                                    stringa = "Attenzione! archivio materiali non caricato\n Verrà assegnato un legno standard classe C24";
                                }
                                MessageBox.Show(stringa);
                                clMaterialeLegno legno = new clMaterialeLegno();
                                XmlDocument xmlDocArchivio_legno = new XmlDocument();
                                legno.classe = mat_sigla;
                                asta.legno = new clMaterialeLegno();
                                asta.legno.classe = "GL24h";
                                if (iTemp1 > 0)
                                   asta.classe_servizio = iTemp1;
                            }
                            else
                            {  // è in legno
                                // For timber, a material flagged classe_found="no" keeps the
                                // beam's existing class when it has one, instead of the archive's
                                // class.
                                if (asta.legno == null)
                                {
                                    asta.legno = new clMaterialeLegno();
                                }
                                if (ndMaterialeArchivio != null && (ndMaterialeArchivio.Attributes.GetNamedItem("classe_found") != null) && ndMaterialeArchivio.Attributes.GetNamedItem("classe_found").Value=="no" && asta.legno.classe !="")
                                {
                                    stm3 = asta.legno.classe;
                                }
                                asta.legno = new clMaterialeLegno();
                                // The class name is cleaned by legno_get_classe_clean and then
                                // resolved against ArchivioMaterialeLegno to a full material
                                // object, which replaces asta.legno.
                                stm3 = clFunctionsGen.legno_get_classe_clean(stm3);
                                asta.legno.classe = stm3;
                                asta.legno = clFunctionsGen.legno_definisci_materiale_da_classe(stm3, 0, ref ArchivioMaterialeLegno);
                                // When the class is not in the archive, a fresh clMaterialeLegno
                                // is created and resolved again using that object's default class.
                                if (asta.legno == null) {
                                    stringa = "Attenzione! La classe legno " + stm3 + " non è presente in archivio\n Verrà assegnato un legno standard classe C24.\nSarà possibile modificare manualmente le caratteristiche del materiale";
                                    asta.legno = new clMaterialeLegno();
                                    asta.legno = clFunctionsGen.legno_definisci_materiale_da_classe(asta.legno.classe, 0, ref ArchivioMaterialeLegno);
                                }
                                // Spaces are removed and case is ignored, so "GL 36h" is caught as
                                // well. This is only a warning; the class is kept.
                                if (asta.legno.classe.Replace(" ", "").ToLower().StartsWith("gl36"))
                                {
                                    MessageBox.Show("Attenzione! La classe " +  asta.legno.classe  + " non è più prevista nella classificazione secondo la nuova "
                                        + "norma EN 14080:2013 attualmente in vigore");
                                }
                            }
                        }
                        // This conflict check runs only in joint mode. iTemp1 is the last service
                        // class parsed above for this beam, or 0 when none was found. Yes
                        // copies the beam's class onto the joint; No copies the joint's class onto
                        // the beam.
                        if (UnioneGlob != null && Glob_mode == "nodi"   && iTemp1 > 0 &&  UnioneGlob.classe_servizio != iTemp1)
                        {
                            stringa = "Attenzione! L'asta " + asta.CDS_asta3D_num + " nel progetto " + tipoArchivio 
                                + " ha una classe di servizio " + iTemp1.ToString();
                            stringa = stringa + "\n mentre l'unione è impostata su una classe di servizio "
                                + UnioneGlob.classe_servizio.ToString() + ".\n\n";
                            stringa = stringa + "Vuoi adottare la classe di servizio " + iTemp1.ToString() +  " per l'unione (SI)\n";
                            stringa += "o assegnare all'asta la classe di servizio dell'unione (NO)?\n\n\n";
                            stringa += "Nota: sarà sempre possibile modificare in seguito " + "la classe di servizio dai 'dati generali' dell'unione";
                            DialogResult dialog = MessageBox.Show(stringa, "import dati Jasp", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (dialog == System.Windows.Forms.DialogResult.Yes)
                            {
                                // selezionato si - adotta la classe di servizio dell'asta
                                UnioneGlob.classe_servizio = iTemp1;
                            }
                            else
                            {
                                asta.classe_servizio = UnioneGlob.classe_servizio;
                            }                     
                        }
                    }
                }
            }

                    // cerca le sollecitazioni
                    XmlNode ndSD = ndASTE.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
                    // Force rows and combination definitions are read for both the normal and the
                    // forces-only path. ndDatiComb is looked up again inside the loop.
                    XmlNode ndDatiComb = ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO");
                    // Without the combined-forces section there is no return here. The method
                    // falls through to the load fallback below and ends with true.
                    if (ndSD == null)
                    {
                        stringa = "Impossibile trovare i dati delle caratteristiche combinazioni aste.\n";
                        stringa += "Assicurarsi di aver stampato le caratteristiche di sollecitazione per combinazione";
                        stringa = stringa + "\n e aver importato correttamente i dati " + tipoArchivio;
                        MessageBox.Show(stringa);
                    }
                    else
                    {
                        // Loads are cleared only in single-beam mode. With
                        // CDS_asta3D_num_multiselect set, each call appends to the loads already
                        // present.
                        if (asta.CDS_asta3D_num_multiselect == "")
                        {
                            asta.carichi.Clear();
                            asta.carichiCDS.Clear();
                        }
                        // The row container inside the combined section is required. Without it
                        // the import returns false after the loads may already have been cleared.
                        ndDatiInput_ASTE = ndSD.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
                        if (ndDatiInput_ASTE == null)
                        {
                            stringa = "Impossibile trovare i dati delle caratteristiche combinazioni aste.\n";
                            stringa += "Assicurarsi di aver stampato le caratteristiche di sollecitazione per combinazione";
                            stringa = stringa + "\n e aver importato correttamente i dati " + tipoArchivio;
                            MessageBox.Show(stringa);
                            return false;
                        }
                        String comb1 = "";
                        clCarico carico1 = new clCarico();
                        try
                        {
                             // The row path depends on import type, and a later if overrides an
                             // earlier one. Default is numero only, type 8 adds tipo and floor,
                             // and types 5 (multi-segment) and 6 add the node pair.
                             str_path1 = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num + "']";
                            if (Progetto.stampe_import_tipo == 8)
                                str_path1 = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@tipo='" + asta.CDS_asta3D_tipo
                                    + "' and @numero='" + asta.CDS_asta3D_num
                                    + "' and @piano='" + asta.CDS_asta3D_piano
                                    + "']";
                            // For type 4 the node-pair path is overridden by the numero-only path
                            // two steps later. When asta.id is set, the last rule matches numero
                            // plus id.
                            if (Progetto.stampe_import_tipo == 4)
                                str_path1 = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num 
                                    + "' and @Nodo_in='" + asta.CDS_Nodi[0] 
                                    + "' and @Nodo_fin='" + asta.CDS_Nodi[1]
                                    + "']";
                            if (Progetto.stampe_import_tipo == 5 && AstaCDSTratti.Count > 1)
                                str_path1 = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num
                                + "' and @Nodo_in='" + asta.CDS_Nodi[0]
                                + "' and @Nodo_fin='" + asta.CDS_Nodi[1]
                                +"']";
                            if (Progetto.stampe_import_tipo == 4)
                                str_path1 = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num + "']";
                            if (Progetto.stampe_import_tipo == 6)
                                str_path1 = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num
                                + "' and @Nodo_in='" + asta.CDS_Nodi[0]
                                + "' and @Nodo_fin='" + asta.CDS_Nodi[1]
                                +"']";
                            if (Progetto.stampe_import_tipo == 4 && asta.id != "")
                                str_path1 = "CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='" + asta.CDS_asta3D_num
                                    + "' and @id='" + asta.id
                                    + "']";                     
                            int iNumNodi = ndSD.SelectNodes(str_path1).Count;
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show(err.Message);   
                        }
                        stringa = "";
                        // Force units are converted to kN. A "t" in the unit gives ×10, "kN" gives
                        // ×1, "daN" gives ×0.01 and an exact "N" gives ×0.001. Later tests
                        // override earlier ones. Any other unit is left at 1.
                        double conversioneCarico = 1.0;
                        double conversioneMomento = 1.0;
                        ndDatiInput_ASTE = ndSD.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
                        if (ndDatiInput_ASTE != null)
                        {
                            if (ndDatiInput_ASTE.Attributes.GetNamedItem("UM") != null)
                            {
                                stringa = ndDatiInput_ASTE.Attributes.GetNamedItem("UM").Value;
                            }
                            if (stringa.Contains("t"))
                                conversioneCarico = 10.0;
                            if (stringa.ToLower().Contains("kn"))
                                conversioneCarico = 1.0;
                            if (stringa.ToLower().Contains("dan"))
                                conversioneCarico = 0.01;
                            if (stringa.ToLower() == "n")
                                conversioneCarico = 0.001;
                            stringa = "";
                            if (ndDatiInput_ASTE.Attributes.GetNamedItem("UMm") != null)
                            {
                                stringa = ndDatiInput_ASTE.Attributes.GetNamedItem("UMm").Value;
                            }
                            // Moment units are converted to kNm. "Nm" gives ×0.001 and daN·cm
                            // gives ×0.0001, since 1 daN·cm = 0.1 Nm. For example, 25000 daN·cm
                            // becomes 2.5 kNm.
                            if (stringa.ToLower().Trim() == "nm")
                                conversioneMomento = 0.001;
                            if (stringa.ToLower().Contains("dan") && stringa.ToLower().Contains("cm"))
                                conversioneMomento = 0.0001;
                        }
                        // Each matching row becomes one clCarico, with SLU as its default
                        // combination type.
                        XmlNodeList ndListaCombinazioni = ndSD.SelectNodes(str_path1);
                        if (ndListaCombinazioni != null)
                        {
                            if (ndListaCombinazioni.Count > 0)
                            {
                                // CDS_modest_snd equal to 0 means rows marked SND are excluded for
                                // type 5 below.
                                Boolean sndConsider = true;
                                if (asta.CDS_modest_snd == 0)
                                    sndConsider = false;
                                foreach (XmlNode ndComb1 in ndListaCombinazioni)
                                {
                                            char[] sep1 = null;
                                    comb1 = "";
                                    carico1 = new clCarico();
                                    carico1.combinazione_tipo = clCarico.combinazione_tipo_ENUM.SLU;
                                    // A row is accepted when no segment is chosen or the type is
                                    // not 5. For type 5 the row must carry a start and an end
                                    // node, in either spelling, and every spelling present must
                                    // equal the beam's nodes.
                                    if (asta.CDS_asta3D_tratto == ""
                                        || (Progetto.stampe_import_tipo != 5 || ((ndComb1.Attributes.GetNamedItem("nodoIn") != null ||  ndComb1.Attributes.GetNamedItem("Nodo_in") != null) && (ndComb1.Attributes.GetNamedItem("nodoFin") != null ||  ndComb1.Attributes.GetNamedItem("Nodo_fin") != null) &&
                                        (ndComb1.Attributes.GetNamedItem("nodoIn") == null || ndComb1.Attributes.GetNamedItem("nodoIn").Value == asta.CDS_Nodi[0]) &&
                                        (ndComb1.Attributes.GetNamedItem("Nodo_in") == null || ndComb1.Attributes.GetNamedItem("Nodo_in").Value == asta.CDS_Nodi[0]) &&
                                        (ndComb1.Attributes.GetNamedItem("nodoFin") == null || ndComb1.Attributes.GetNamedItem("nodoFin").Value == asta.CDS_Nodi[1]) &&
                                        (ndComb1.Attributes.GetNamedItem("Nodo_fin") == null || ndComb1.Attributes.GetNamedItem("Nodo_fin").Value == asta.CDS_Nodi[1])))
                                        )
                                    {
                                        // For type 5 with SND excluded, rows whose TCC is exactly
                                        // "SND" are skipped. Other types keep them.
                                        if (Progetto.stampe_import_tipo != 5 || sndConsider || ndComb1.Attributes.GetNamedItem("TCC") == null || !(ndComb1.Attributes.GetNamedItem("TCC").Value == "SND"))
                                        {
                                            if (ndComb1.Attributes.GetNamedItem("comb") != null)
                                            {
                                                comb1 = ndComb1.Attributes.GetNamedItem("comb").Value;
                                            }
                                            str_path1 = "";
                                            string comb_id1 = "";
                                            if (ndComb1.Attributes.GetNamedItem("numcomb") != null)
                                            {
                                                str_path1 = ndComb1.Attributes.GetNamedItem("numcomb").Value;
                                            }
                                            // str_path1 now holds the combination key: numcomb
                                            // when present, else the comb label. The path text it
                                            // held before is no longer needed.
                                            if (str_path1 == "")
                                                str_path1 = comb1;
                                            if (ndComb1.Attributes.GetNamedItem("comb_id") != null)
                                            {
                                                comb_id1 = ndComb1.Attributes.GetNamedItem("comb_id").Value;
                                            }

                                            // The combination entry is searched in this order: by
                                            // descrizione (or by numero for type 6), then
                                            // descrizione without "comb. n.", then nome_breve,
                                            // sigla and numero. For example, "comb. n. 12" is
                                            // retried as descrizione "12".
                                            ndDatiComb = ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO");
                                            XmlNode ndComCalcolo1 =
                                                ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@descrizione='" + comb1 + "']");
                                            if (Progetto.stampe_import_tipo == 6)
                                               ndComCalcolo1 =
                                                    ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@numero='" + comb1 + "']");
                                            if (ndComCalcolo1 == null)
                                                ndComCalcolo1 =
                                                    ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@descrizione='" + comb1.Replace("comb. n.", "").Trim() + "']");
                                            if (ndComCalcolo1 == null)
                                                ndComCalcolo1 =
                                                    ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@nome_breve='" + comb1 + "']");
                                            if (ndComCalcolo1 == null)
                                                ndComCalcolo1 =
                                                    ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@sigla='" + comb1 + "']");
                                            if (ndComCalcolo1 == null)
                                                ndComCalcolo1 =
                                                    ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@numero='" + comb1 + "']");
                                            // A non-empty comb_id replaces any earlier match, even
                                            // with null when no unique_id matches.
                                            if (comb_id1 != "")
                                                ndComCalcolo1 =
                                                    ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@unique_id='" + comb_id1 + "']");
                                            // Type 9 keys like "3-2" map to combination numero
                                            // 3×100+2 = 302. If that fails, the tag "num_orig-3"
                                            // is tried.
                                            if (ndComCalcolo1 == null && Progetto.stampe_import_tipo == 9 && str_path1.Contains("-")) {
                                                    sep1 = new char[]{'-'};
                                                String[] combParti = str_path1.Split(sep1);
                                                int comb_numero1 = 100 * clFunctionsGen.func_converti_string_to_int(combParti[0]) +
                                                    clFunctionsGen.func_converti_string_to_int(combParti[1]);
                                                ndComCalcolo1 = ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@numero='" + comb_numero1.ToString() + "']");
                                                if (ndComCalcolo1 == null)
                                                    ndComCalcolo1 = ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@tag='num_orig-" + combParti[0] + "']");
                                            }
                                            // Type 4 uses the part before "-" ("7-1" gives "7"),
                                            // first as numero when it is numeric and then as
                                            // index.
                                            if ( ndComCalcolo1 == null && Progetto.stampe_import_tipo == 4) {
                                                    sep1 = new char[]{'-'};
                                                stringa = str_path1.Split(sep1)[0];
                                                sep1 = new char[] { '-' };
                                                if (clFunctionsGen.string_is_number(str_path1.Split(sep1)[0]))
                                                    ndComCalcolo1 = ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@numero='" + stringa + "']");
                                                if (ndComCalcolo1 == null)
                                                    ndComCalcolo1 = ndASTE.SelectSingleNode("COMBINAZIONI_CALCOLO/combinazione[@index='" + stringa + "']");
                                            }
                                            // A numeric key outside type 4 becomes the load number
                                            // directly, and the description is "comb. " plus the
                                            // raw label. An SND type on the combination adds "
                                            // (SND)" once.
                                            if (clFunctionsGen.string_is_number(str_path1) && Progetto.stampe_import_tipo != 4)
                                            {
                                                try { carico1.numero = clFunctionsGen.func_converti_string_to_int(str_path1); }
                                                catch { }
                                                carico1.descrizione = "comb. " + comb1;
                                                if (ndComCalcolo1 != null)
                                                {
                                                    if (ndComCalcolo1.Attributes.GetNamedItem("TCC") != null)
                                                    {
                                                        stringa = ndComCalcolo1.Attributes.GetNamedItem("TCC").Value;
                                                        if (stringa.Contains("SND"))
                                                            if (!carico1.descrizione.Contains("SND"))
                                                                carico1.descrizione += " (SND)";
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A non-numeric key keeps the label as description
                                                // and takes the lowest load number not yet used in
                                                // carichiCDS.
                                                carico1.descrizione = comb1;
                                                if (ndComCalcolo1 != null)
                                                {
                                                    if (ndComCalcolo1.Attributes.GetNamedItem("TCC") != null)
                                                    {
                                                        stringa = ndComCalcolo1.Attributes.GetNamedItem("TCC").Value;
                                                        if (stringa.Contains("SND"))
                                                            if (!carico1.descrizione.Contains("SND"))
                                                                carico1.descrizione += " (SND)";
                                                    }
                                                }
                                                // Trying numbers 1 to Count+1 always finds a free
                                                // one, because n loads cannot fill n+1 numbers. For
                                                // example, with loads 1, 2 and 4 the number is 3.
                                                for (int count1 = 0; count1 < (asta.carichiCDS.Count + 1); count1++)
                                                {
                                                    if (clFunctionsGen.func_find_carico("", (count1 + 1), ref asta.carichiCDS) == null)
                                                    {
                                                        carico1.numero = (count1 + 1);
                                                        break;
                                                    }
                                                }

                                            }
                                            // For types other than 4, the combination entry fills
                                            // the load. numero is used only when none was set, and
                                            // its descrizione, attiva, durata and combination type
                                            // follow.
                                            if (ndComCalcolo1 != null && Progetto.stampe_import_tipo != 4)
                                            {
                                                if (ndComCalcolo1.Attributes.GetNamedItem("numero") != null)
                                                {
                                                    try
                                                    {
                                                        if (carico1.numero < 1)
                                                            carico1.numero = clFunctionsGen.func_converti_string_to_int(ndComCalcolo1.Attributes.GetNamedItem("numero").Value);
                                                    }
                                                    catch { }
                                                }
                                                if (ndComCalcolo1.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    if (carico1.descrizione == "" || Progetto.stampe_import_tipo != 4)
                                                    {
                                                        try
                                                        {
                                                            carico1.descrizione = ndComCalcolo1.Attributes.GetNamedItem("descrizione").Value;
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                if (ndComb1.Attributes.GetNamedItem("TCC") != null)
                                                {
                                                    stringa = ndComb1.Attributes.GetNamedItem("TCC").Value;
                                                    if (stringa.Contains("SND"))
                                                        if (!carico1.descrizione.Contains("SND"))
                                                            carico1.descrizione += " (SND)";
                                                }
                                                if (ndComCalcolo1.Attributes.GetNamedItem("attiva") != null)
                                                {
                                                    try
                                                    { carico1.attiva = clFunctionsGen.func_converti_string_to_int(ndComCalcolo1.Attributes.GetNamedItem("attiva").Value); }
                                                    catch { }
                                                }
                                                if (ndComCalcolo1.Attributes.GetNamedItem("durata") != null)
                                                {
                                                    try
                                                    {
                                                        stringa = ndComCalcolo1.Attributes.GetNamedItem("durata").Value.ToLower().Trim();
                                                        carico1.durata = clFunctionsGen.carico_durata_get_from_str(stringa);
                                                    }
                                                    catch { }
                                                }
                                                // ndurata, a numeric duration, is read after the
                                                // text durata and overrides it.
                                                if (ndComCalcolo1.Attributes.GetNamedItem("ndurata") != null)
                                                {
                                                    try
                                                    { carico1.durata = clFunctionsGen.func_converti_string_to_int(ndComCalcolo1.Attributes.GetNamedItem("ndurata").Value); }
                                                    catch { }
                                                }
                                                // combinazione_tipo is a number cast straight to the
                                                // enum. A parse failure leaves SLU.
                                                if (ndComCalcolo1.Attributes.GetNamedItem("combinazione_tipo") != null)
                                                {
                                                    try
                                                    { carico1.combinazione_tipo = (clCarico.combinazione_tipo_ENUM)clFunctionsGen.func_converti_string_to_int(ndComCalcolo1.Attributes.GetNamedItem("combinazione_tipo").Value); }
                                                    catch { }
                                                }
                                            }
                                            // A row-level carico_descrizione replaces any
                                            // description built from the combination, though later
                                            // steps may rewrite it again.
                                            if (ndComb1.Attributes.GetNamedItem("carico_descrizione") != null)
                                            {
                                                carico1.descrizione = ndComb1.Attributes.GetNamedItem("carico_descrizione").Value;
                                            }
                                            // The load is added before the rest of its fields are
                                            // filled. Types 4 and 5 then renumber it to its
                                            // position in the list, so the third load added
                                            // becomes 3.
                                            asta.carichiCDS.Add(carico1);
                                            if (Progetto.stampe_import_tipo == 4 || Progetto.stampe_import_tipo == 5)
                                                carico1.numero = asta.carichiCDS.Count;
                                            // Type 5 prefixes the combination key, giving for
                                            // example "comb. 12 - <description>".
                                            if (Progetto.stampe_import_tipo == 5 && str_path1 != "")
                                                carico1.descrizione = "comb. " + str_path1 + " - " + carico1.descrizione;

                                            // A row with sisma="1" or carico_combinazione_tipo="2"
                                            // is seismic, gets duration code 4 and type SIS. The
                                            // combination's sisma attribute is used only when the
                                            // row has neither attribute.
                                            stringa = "0";
                                            if (ndComb1.Attributes.GetNamedItem("sisma") != null ||
                                                ndComb1.Attributes.GetNamedItem("carico_combinazione_tipo") != null )
                                            {
                                                if (ndComb1.Attributes.GetNamedItem("sisma") != null &&
                                                    ndComb1.Attributes.GetNamedItem("sisma").Value == "1")
                                                {
                                                    // non sono combinazioni ma combinazioni sismiche esplicitate singolarmente 
                                                    carico1.combinazione_tipo = 
                                                        clCarico.combinazione_tipo_ENUM.SIS;
                                                    carico1.durata = 4;
                                                }
                                                if (ndComb1.Attributes.GetNamedItem("carico_combinazione_tipo") != null &&
                                                    ndComb1.Attributes.GetNamedItem("carico_combinazione_tipo").Value == "2")
                                                {
                                                    // non sono combinazioni ma combinazioni sismiche esplicitate singolarmente 
                                                    carico1.combinazione_tipo =
                                                        clCarico.combinazione_tipo_ENUM.SIS;
                                                    carico1.durata = 4;
                                                }
                                            }
                                            else
                                            {
                                                if (ndComCalcolo1 != null && ndComCalcolo1.Attributes.GetNamedItem("sisma") != null)
                                                    stringa = ndComCalcolo1.Attributes.GetNamedItem("sisma").Value;
                                                if (stringa == "1")
                                                {
                                                    // non sono combinazioni ma combinazioni sismiche esplicitate singolarmente 
                                                    carico1.combinazione_tipo = 
                                                        clCarico.combinazione_tipo_ENUM.SIS;
                                                    carico1.durata = 4;
                                                }

                                            }
                                            // Only a load still without duration gets one here:
                                            // row durata or carico_durata (the latter wins), else
                                            // the combination's durata, else "permanente". The
                                            // text is then converted by
                                            // carico_durata_get_from_str.
                                            if (carico1.durata == 0)
                                            {
                                                stringa = "permanente";
                                                if (ndComb1.Attributes.GetNamedItem("durata") != null || ndComb1.Attributes.GetNamedItem("carico_durata") != null)
                                                {
                                                    if (ndComb1.Attributes.GetNamedItem("durata") != null)
                                                    {
                                                        stringa = ndComb1.Attributes.GetNamedItem("durata").Value;
                                                    }
                                                    if (ndComb1.Attributes.GetNamedItem("carico_durata") != null)
                                                    {
                                                        stringa = ndComb1.Attributes.GetNamedItem("carico_durata").Value;
                                                    }
                                                }
                                                else
                                                {
                                                    if (ndComCalcolo1 != null && ndComCalcolo1.Attributes.GetNamedItem("durata") != null)
                                                        stringa = ndComCalcolo1.Attributes.GetNamedItem("durata").Value;
                                                }
                                                carico1.durata = clFunctionsGen.carico_durata_get_from_str(stringa);
                                            }
                                            // Active state defaults to "1" and is taken from row
                                            // attiva or carico_attiva, else from the combination.
                                            // This overrides any attiva set from the combination
                                            // above.
                                            stringa = "1";
                                            if (ndComb1.Attributes.GetNamedItem("attiva") != null || ndComb1.Attributes.GetNamedItem("carico_attiva") != null)
                                            {
                                                if (ndComb1.Attributes.GetNamedItem("attiva") != null)
                                                {
                                                    stringa = ndComb1.Attributes.GetNamedItem("attiva").Value;
                                                }
                                                if (ndComb1.Attributes.GetNamedItem("carico_attiva") != null)
                                                {
                                                    stringa = ndComb1.Attributes.GetNamedItem("carico_attiva").Value;
                                                }
                                            }
                                            else
                                            {
                                                if (ndComCalcolo1 != null && ndComCalcolo1.Attributes.GetNamedItem("attiva") != null)
                                                    stringa = ndComCalcolo1.Attributes.GetNamedItem("attiva").Value;
                                            }
                                            try
                                            {
                                                carico1.attiva = clFunctionsGen.func_converti_string_to_int(stringa);
                                            }
                                            catch { }

                                            // Outside type 4, or when the description is still
                                            // empty, the combination's descrizione wins again. For
                                            // type 5 it gets the "comb.<key> - " prefix, here
                                            // without a space after "comb.".
                                            if (ndComCalcolo1 != null)
                                            {
                                                if (Progetto.stampe_import_tipo != 4 || carico1.descrizione == "")
                                                {
                                                    if (ndComCalcolo1.Attributes.GetNamedItem("descrizione") != null)
                                                    {
                                                        carico1.descrizione = ndComCalcolo1.Attributes.GetNamedItem("descrizione").Value;
                                                    }
                                                    if (ndComb1.Attributes.GetNamedItem("TCC") != null)
                                                    {
                                                        stringa = ndComb1.Attributes.GetNamedItem("TCC").Value;
                                                        if (stringa.Contains("SND"))
                                                            if (!carico1.descrizione.Contains("SND"))
                                                                carico1.descrizione += " (SND)";
                                                    }
                                                    if (Progetto.stampe_import_tipo == 5 && str_path1 != "")
                                                        carico1.descrizione = "comb." + str_path1 + " - " + carico1.descrizione;
                                                }
                                            }

                                            // For type 4 a row comb_name is the final description.
                                            if (Progetto.stampe_import_tipo == 4 && ndComb1.Attributes.GetNamedItem("comb_name") != null)
                                            {
                                                carico1.descrizione = ndComb1.Attributes.GetNamedItem("comb_name").Value;
                                            }

                                            // In multiselect mode the description names the source
                                            // beam and end. For example, "SLU 3" becomes "SLU 3 |
                                            // asta 15 (f)" for end-node values.
                                            if (asta.CDS_asta3D_num_multiselect != "")
                                            {
                                                carico1.descrizione =  carico1.descrizione + " | asta " + asta.CDS_asta3D_num + " (";
                                                if (asta.CDS_nodoIn == 1)
                                                    carico1.descrizione += "i)";
                                                if (asta.CDS_nodoIn == 0)
                                                    carico1.descrizione += "f)";
                                            }

                                            // The SND suffix is checked once more, since the
                                            // description may have been replaced since the earlier
                                            // checks. The Contains test keeps it from being added
                                            // twice.
                                            if (ndComb1.Attributes.GetNamedItem("TCC") != null)
                                            {
                                                // solo cautelativo
                                                stringa = ndComb1.Attributes.GetNamedItem("TCC").Value;
                                                if (stringa.Contains("SND"))
                                                    if (!carico1.descrizione.Contains("SND"))
                                                        carico1.descrizione += " (SND)";
                                            }
                                            stringa = "";
                                            // Shear Vx, shear Vy and axial N are read with the
                                            // in/fin suffix into Fx, Fy and Fz, scaled by the
                                            // force factor. A missing attribute leaves that
                                            // component at its initial value.
                                            if (ndComb1.Attributes.GetNamedItem("Vx_" + unitaMisura) != null)
                                            {
                                                stringa = ndComb1.Attributes.GetNamedItem("Vx_" + unitaMisura).Value;
                                                carico1.Fx = conversioneCarico * clFunctionsGen.func_converti_string_to_db(stringa);

                                            }
                                            stringa = "";
                                            if (ndComb1.Attributes.GetNamedItem("Vy_" + unitaMisura) != null)
                                            {
                                                stringa = ndComb1.Attributes.GetNamedItem("Vy_" + unitaMisura).Value;
                                                carico1.Fy = conversioneCarico * clFunctionsGen.func_converti_string_to_db(stringa);

                                            }
                                            stringa = "";
                                            if (ndComb1.Attributes.GetNamedItem("N_" + unitaMisura) != null)
                                            {
                                                stringa = ndComb1.Attributes.GetNamedItem("N_" + unitaMisura).Value;
                                                carico1.Fz = conversioneCarico * clFunctionsGen.func_converti_string_to_db(stringa);
                                            }
                                            stringa = "";
                                            // Moments Mx and My and torque T go to Mx, My and Mz.
                                            // They are always assigned, with an empty string
                                            // passed to the converter when the attribute is
                                            // missing.
                                            if (ndComb1.Attributes.GetNamedItem("Mx_" + unitaMisura) != null)
                                            {
                                                stringa = ndComb1.Attributes.GetNamedItem("Mx_" + unitaMisura).Value;
                                            }
                                            carico1.Mx = conversioneMomento * clFunctionsGen.func_converti_string_to_db(stringa);
                                            stringa = "";
                                            if (ndComb1.Attributes.GetNamedItem("My_" + unitaMisura) != null)
                                            {
                                                stringa = ndComb1.Attributes.GetNamedItem("My_" + unitaMisura).Value;
                                            }
                                            carico1.My = conversioneMomento * clFunctionsGen.func_converti_string_to_db(stringa);
                                            stringa = "";
                                            if (ndComb1.Attributes.GetNamedItem("T_" + unitaMisura) != null)
                                            {
                                                stringa = ndComb1.Attributes.GetNamedItem("T_" + unitaMisura).Value;
                                            }
                                            carico1.Mz = conversioneMomento * clFunctionsGen.func_converti_string_to_db(stringa);
                                            // Sign conventions differ by source: type 8 flips Fy
                                            // at the end node and type 11 flips Fz at the start
                                            // node.
                                            if (Progetto.stampe_import_tipo == 8 && asta.CDS_nodoIn == 0)
                                                carico1.Fy = -carico1.Fy;
                                            if (asta.CDS_nodoIn == 1 && Progetto.stampe_import_tipo == 11)
                                                carico1.Fz = -carico1.Fz;
                                        }
                                    }
                                }
                            if (asta.carico_solaio_opt > 0)
                            {
                                // verifica che per l'asta sia stato settato il tipo input carico
                                // pari a 0 (carico diretto) altrimenti apre una message box e mostra il messaggio
                                // che essendo il tipo input carico dell'asta settato a 1 (carico da solaio)
                                // è stata attivata l'opzione di una sola sollecitazione di momento su appoggio per la verifica connessione 
                                // chiede se il tipo input carico deve essere cambiato e a valore 0 per rendere possibile la verifica di tutte le sollecitazioni
                                stringa = "Attenzione! \nPer la " + asta.nome + " è stata attivata l'opzione di 'tipo input carichi = solaio'.\n";
                                stringa += "In questo caso i carichi importati non saranno tenuti in conto.\nPer farlo è necessario ";
                                stringa += "scegliere l'opzione tipo input carichi = 'diretto'.\n\n";
                                stringa += "Vuoi cambiare in automatico questa opzione?\n\n";
                                stringa += "SI : utilizza ora i carichi importati esternamente in questa fase\n\n";
                                stringa += "NO : importa i carichi ma utilizzerà le sollecitazioni di carico di solaio per la verifica della connessione \n(";
                                stringa += "sarà possibile utilizzare i carichi importati successivamente cambiando l'opzione di tipo input carichi)";
                                DialogResult dialog = MessageBox.Show(stringa, "carichi asta", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                if (dialog == System.Windows.Forms.DialogResult.Yes)
                                {
                                    asta.carico_solaio_opt = 0;
                                }
                            
                            }
                        // carichiCDS are copied into the working asta.carichi only when at least
                        // one row matched the path. That happens after the load-input option
                        // prompt above.
                        asta.CDS_copia_carichi_da_carichiCDS();       
                            }
                        }
                    }
                    stringa = "";
                    // When nothing was imported, the loads are looked up by cerca_carichi_asta_dat
                    // and copied the same way. This also covers a missing combined-forces section.
                    if (asta.carichi.Count == 0)
                    {
                        cerca_carichi_asta_dat(asta);
                        asta.CDS_copia_carichi_da_carichiCDS();
                    }
                    // The form page is refreshed only on request, after all beam fields and loads
                    // are final.
                    if (compilaPG)
                    { 
                        compila_PG1_trave(asta.numero,0);
                    }
                    // In forces-only mode the user is told whether forces were found. Section and
                    // material still have to be set by hand in either case.
                    if (soloSND && asta.carichi.Count > 0)
                    {
                        MessageBox.Show("Attenzione! Sono state importate le sollecitazioni dell'asta ma non le sue caratteristiche perchè non presenti in archivio.\nSezione e materiale vanno assegnati manualmente", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (soloSND && asta.carichi.Count == 0)
                    {
                        MessageBox.Show("Non sono presenti sollecitazioni per questa asta!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // Reaching the end returns true even when no forces were imported. Callers
                    // must check asta.carichi to know whether loads exist.
                    return true;
        }
    }
}
