/*
 * Loads a timber member's (clTrave) internal forces and one node's support reactions from exported
 * analysis results, as one clCarico per load combination. A member tied to a truss
 * (capriata_numero > 0) takes its forces from clFunctionExtra. Otherwise
 * Progetto.stampe_import_tipo picks the source: the XML at xmlFileDatiCDS when zero or below, and
 * cerca_dati_trave_SW when positive; a semicolon-separated _sollecitazioni.dat file beside
 * xmlFileDatiSwGen can also be read. The wall-panel imports are gated on that same type value and
 * on Auth. cerca_dati_trave_Gen reads several selected bars one after another onto one asta and
 * merges their loads, changing the passed clTrave in place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace ixraVel
{
    public partial class frmMain: Form
    {
        #region metodi import carichi
        /// <summary>
        /// Fills asta.carichiCDS with one clCarico per combination in the XML combination tables
        /// whose row matches this member's two ends, then passes them on through
        /// CDS_copia_carichi_da_carichiCDS. Returns false when a guard fails, data is missing or no
        /// row matched. Returns true when the truss path succeeds, when the user declines the
        /// import in the distributed-load dialog, or when at least one row matched.
        /// </summary>
        private bool cerca_carichi_trave(clTrave asta)
        {
            string errore = "";
            if (asta == null) { return false; }
            int n = 0;
            // A member belonging to a truss skips every file below and takes its forces from the
            // truss data in capriate; only a negative count from the helper means failure, and
            // zero counts as success.
            if (asta.capriata_numero > 0)
            {
                n = clFunctionExtra.trave_importa_sollecitazioni_da_capriata(ref asta,ref capriate, true, true);
                if (n < 0)
                {
                    return false;
                }
                return true;
            }
            // Any positive import type hands the whole job to the other reader, so the XML tables
            // below are used only when stampe_import_tipo is zero or below.
            if (Progetto.stampe_import_tipo > 0)
            {
                return cerca_carichi_trave_Sw(asta);
            }

            string XMLFileName = this.xmlFileDatiCDS;
            XmlDocument xmlDocCDSCaratt_aste = new XmlDocument();
            XmlNode nCarAste;
            XmlNode nCarAsta;



            bool ret = false;
            // Set before any of the guards below, so it stays at 1 even when the method later
            // returns false.
            asta.Carichi_opt_verifica_rif = 1;
            string numAsta = "";
            string numAlt_fin = "";
            string nodo_in = "";
            string nodo_fin = "";
            string filo_in = "";
            string filo_fin = "";
            // Imported values become concentrated loads, so a member set to distributed loading
            // needs confirmation: No returns true with nothing imported, Yes switches the member
            // to 0 before reading.
            if (asta.carico_distribuito == 1)
            {
                errore = "Attenzione! per questa asta è attualmente impostata la tipologia di carico 'distribuito'. ";
                errore += @"Le sollecitazioni verranno importate come carico concentrato." + "\n";
                errore += "Vuoi procedere con l'import (SI) o con l'inserimewnto manuale dei carichi distribuiti (NO)?";
                DialogResult d = MessageBox.Show(errore, "warning", MessageBoxButtons.YesNo);
                if (d == DialogResult.No) { return true; }
                asta.carico_distribuito = 0;
            }
            numAsta = asta.CDS_Alt[0];
            numAlt_fin = asta.CDS_Alt[1];
            nodo_in = asta.CDS_Nodi[0];
            nodo_fin = asta.CDS_Nodi[1];
            filo_in = asta.CDS_Fili[0];
            filo_fin = asta.CDS_Fili[1];

            // Both end nodes must be known; an empty or "0" node id stops the import with false
            // before the file is opened, even in fili mode where nodes are not compared.
            if (nodo_in == "" || nodo_in == "0" || nodo_fin == "" || nodo_fin == "0")
            {
                return false;
            }
            double gamma = UnioneGlob.gammaMu;
            // The attribute suffix picks which end is read: CDS_nodoIn == 0 reads the _fin
            // columns, and any other value reads the _in columns.
            string nodo = "in";
            if (asta.CDS_nodoIn == 0) { nodo = "fin"; }
            //carico il file
            if (File.Exists(XMLFileName) == false)
            {
                errore = "Attenzione! non è stato caricato il file dei dati di input CDS";
                MessageBox.Show(errore);
                return ret;
            }
            xmlDocCDSCaratt_aste.Load(XMLFileName);

            if (xmlDocCDSCaratt_aste.ChildNodes.Count < 1)
            {
                errore = "Attenzione! Non sono stati letti i dati di input CDS. " + "\n" + " Ricarica la relazione CDS";
                MessageBox.Show(errore);
                return ret;
            }
            XmlNode nodo0 = null;
            // The last top-level child is taken as the data root, so an XML declaration or other
            // nodes placed before the document element are passed over.
            nodo0 = xmlDocCDSCaratt_aste.ChildNodes[xmlDocCDSCaratt_aste.ChildNodes.Count - 1];

            XmlNode Carichi_e_vincoli_nodi_node = null;
            Carichi_e_vincoli_nodi_node = nodo0.SelectSingleNode("CARICHI" + "/" + "CARATTERISTICHE_COMBINATE_ASTE");
            if (Carichi_e_vincoli_nodi_node == null)
            {
                //se Carichi_e_vincoli_nodi_node == null allora esiste un pezzo di xml della vecchia versione del programma che devo cancellare
                //deve provvedere l'utente con scire del progetto
                //però per il momento imponiamo che non ci siano sollecitazioni
                MessageBox.Show("Dati dei carichi non caricati");
                return false;
            }
            nCarAste = Carichi_e_vincoli_nodi_node.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");

            if (nCarAste == null)
            {
                errore = "Impossibile trovare i dati delle caratteristiche combinazioni aste." + "\n";
                errore += @"Assicurarsi di aver stampato le caratt. comb. aste nelle stampe dis ervizio CDS";
                errore += "\n" + " e aver importato correttamente i dati CDS ";
                MessageBox.Show(errore);
                return false;
            }
            string num = "";


            if (asta.CDS_asta3D_num_multiselect != "")
            {
                //ho eseguito la selezione multipla dell'asta
                //svuoto i carichi (ma non posso fare nuovo=new clcarico altrimenti l'oggetto puntato in asta non viene modificaot)
                asta.carichiCDS.Clear();
            }

            clCarico carico = new clCarico();
            double molt = 1;
            string tipo_nodi_fili = "nodi";
            if (Carichi_e_vincoli_nodi_node.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE") == null)
            {
                MessageBox.Show("Nessuna caratteristica di sollecitazione presente nei tabulati CDS");
                return false;
            }
            nCarAsta = Carichi_e_vincoli_nodi_node.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE" + "/" + "asta");
            // The layout is decided once, from the first asta row of the first combination: if
            // that row carries Filo_in, every row is matched by fili and levels, otherwise by node
            // ids.
            if (nCarAsta.Attributes.GetNamedItem("Filo_in") != null) { tipo_nodi_fili = "fili"; }
            foreach (XmlNode node2 in Carichi_e_vincoli_nodi_node.SelectNodes("CARATTERISTICHE_ASTE_COMBINAZIONE"))
            {
                //ciclo su tutte le combinazioni di caratteristiche delle aste



                num = "";
                carico = new clCarico();
                errore = "";
                molt = 1;
                if (node2.Attributes.GetNamedItem("UM") != null)
                {
                    errore = node2.Attributes.GetNamedItem("UM").Value;
                }
                // Unit factor: a UM containing "t" scales values by 10, but the "kn" check runs
                // second and wins when both match. With UM "t" and a Tx_in parsed as 1.5, Fx
                // becomes 15.
                if (errore.Contains("t")) { molt = 10; }
                if (errore.ToLower().Contains("kn")) { molt = 1; }
                

                if (node2.Attributes.GetNamedItem("combinazione") != null)
                {
                    num = node2.Attributes.GetNamedItem("combinazione").Value;
                }
                // Each conversion sits in its own try, so an unreadable value leaves that field as
                // clCarico was constructed while the remaining attributes are still read.
                try
                {
                    //nel tabulato di CDS il numero delle combinazioni è gia stato modificato in modo da coninciare da 1
                    //vedi clCDS_web.combinazioni_get_vero_num(string num
                    //quindi non devo meternelo
                    carico.numero = clFunctionsGen.func_converti_string_to_int(num);                    
                }
                catch { }
                // e.g. combinazione "3" gives numero 3 and descrizione "comb. 3".
                carico.descrizione = "comb. " + carico.numero.ToString();


                errore = "0";
                if (node2.Attributes.GetNamedItem("combinazione_tipo") != null)
                {
                    errore = node2.Attributes.GetNamedItem("combinazione_tipo").Value;
                }
                try
                {
                    carico.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(errore);
                }
                catch { }

                errore = "0";
                if (node2.Attributes.GetNamedItem("durata") != null)
                {
                    errore = node2.Attributes.GetNamedItem("durata").Value;
                }
                try
                {
                    carico.durata = clFunctionsGen.carico_durata_get_from_str(errore);
                }
                catch { }

                // Missing combinazione_tipo and durata fall back to "0", while a missing attiva
                // falls back to "1", so attiva becomes 1 for such a combination.
                errore = "1";
                if (node2.Attributes.GetNamedItem("attiva") != null)
                {
                    errore = node2.Attributes.GetNamedItem("attiva").Value;
                }
                try
                {
                    carico.attiva = clFunctionsGen.func_converti_string_to_int(errore);
                }
                catch { }

                foreach (XmlNode node3 in node2.SelectNodes("asta"))
                {
                    //ciclo su tutte le caratteristiche di sola asta (delle aste con stessi nodi)
                    nodo_in = "";
                    nodo_fin = "";

                    numAlt_fin = "";
                    numAsta = "";
                    filo_in = "";
                    filo_fin = "";



                    if (tipo_nodi_fili == "nodi")
                    {
                        //SONO NEL CASO UTILIZZIAMO I NODI
                        if (node3.Attributes.GetNamedItem("Nodo_in") != null)
                        {
                            nodo_in = node3.Attributes.GetNamedItem("Nodo_in").Value;
                        }
                        if (node3.Attributes.GetNamedItem("Nodo_fin") != null)
                        {
                            nodo_fin = node3.Attributes.GetNamedItem("Nodo_fin").Value;
                        }
                        // Nodi mode: a row matches only when Nodo_in and Nodo_fin are both present
                        // and equal, as text and in the same order, to CDS_Nodi[0] and
                        // CDS_Nodi[1]; a reversed pair is skipped.
                        if (nodo_fin == "" || nodo_in == ""
                            || nodo_in != asta.CDS_Nodi[0]
                            || nodo_fin != asta.CDS_Nodi[1])
                        {
                            continue;
                        }
                    }
                    else
                    {
                        //SONO NEL CASO UTILIZZIAMO I FILI
                        if (node3.Attributes.GetNamedItem("Alt_in") != null)
                        {
                            numAsta = node3.Attributes.GetNamedItem("Alt_in").Value;
                        }
                        if (node3.Attributes.GetNamedItem("Alt_fin") != null)
                        {
                            numAlt_fin = node3.Attributes.GetNamedItem("Alt_fin").Value;
                        }
                        if (node3.Attributes.GetNamedItem("Filo_in") != null)
                        {
                            filo_in = node3.Attributes.GetNamedItem("Filo_in").Value;
                        }
                        if (node3.Attributes.GetNamedItem("Filo_fin") != null)
                        {
                            filo_fin = node3.Attributes.GetNamedItem("Filo_fin").Value;
                        }
                        // Fili mode: all four of Alt_in, Alt_fin, Filo_in and Filo_fin must be
                        // present and equal as text to CDS_Alt and CDS_Fili at the same index, so
                        // a bar with matching fili on another level is skipped.
                        if (filo_fin == "" || filo_in == "" || numAsta == "" || numAlt_fin == ""
                            || filo_in != asta.CDS_Fili[0]
                            || filo_fin != asta.CDS_Fili[1]
                            || numAsta != asta.CDS_Alt[0]
                            || numAlt_fin != asta.CDS_Alt[1])
                        {
                            continue;
                        }
                    }

                    //qui ho trovato le sollecitazioni adatte hai 2 nodi in input di asta

                    asta.carichiCDS.Add(carico);
                    // The carico added just above is the same object the reads below fill in, so
                    // the list entry receives these values; each combination builds a new carico,
                    // so entries share no fields.
                    ret = true;

                    errore = "";
                    // Each component comes from the attribute named after it plus the end suffix,
                    // such as Tx_in or Tx_fin; the buffer is reset first so a missing attribute
                    // never reuses the previous value.
                    if (node3.Attributes.GetNamedItem("Tx_" + nodo) != null)
                    {
                        errore = node3.Attributes.GetNamedItem("Tx_" + nodo).Value;
                    }
                    carico.Fx = molt * clFunctionsGen.func_converti_string_to_db(errore);

                    errore = "";
                    if (node3.Attributes.GetNamedItem("Ty_" + nodo) != null)
                    {
                        errore = node3.Attributes.GetNamedItem("Ty_" + nodo).Value;
                    }
                    carico.Fy = molt * clFunctionsGen.func_converti_string_to_db(errore);

                    errore = "";
                    if (node3.Attributes.GetNamedItem("N_" + nodo) != null)
                    {
                        errore = node3.Attributes.GetNamedItem("N_" + nodo).Value;
                    }
                    carico.Fz = molt * clFunctionsGen.func_converti_string_to_db(errore);
                    // Signs follow the end being read. With CDS_nodoIn == 1, N and My are negated;
                    // with 0, Mx is negated. For example, N_in = 20 at factor 1 gives Fz = -20,
                    // and Mx_fin = 5 gives Mx = -5. Any other CDS_nodoIn reads the _in columns
                    // with no sign change.
                    if (asta.CDS_nodoIn == 1) { carico.Fz = -carico.Fz; }

                    errore = "";
                    if (node3.Attributes.GetNamedItem("Mx_" + nodo) != null)
                    {
                        errore = node3.Attributes.GetNamedItem("Mx_" + nodo).Value;
                    }
                    carico.Mx = molt * clFunctionsGen.func_converti_string_to_db(errore);
                    if (asta.CDS_nodoIn == 0) { carico.Mx = -carico.Mx; }

                    errore = "";
                    if (node3.Attributes.GetNamedItem("My_" + nodo) != null)
                    {
                        errore = node3.Attributes.GetNamedItem("My_" + nodo).Value;
                    }
                    carico.My = molt * clFunctionsGen.func_converti_string_to_db(errore);
                    if (asta.CDS_nodoIn == 1) { carico.My = -carico.My; }

                    errore = "";
                    if (node3.Attributes.GetNamedItem("Mt_" + nodo) != null)
                    {
                        errore = node3.Attributes.GetNamedItem("Mt_" + nodo).Value;
                    }
                    // The Mt column fills Mz, just as the N column filled Fz, so the z components
                    // come from attributes named differently from the x and y ones.
                    carico.Mz = molt * clFunctionsGen.func_converti_string_to_db(errore);

                }

            }

           


            // Runs once after all combinations, even when nothing matched, so the copy step sees
            // whatever carichiCDS holds at that point; the list is cleared beforehand only in
            // multiselect mode.
            asta.CDS_copia_carichi_da_carichiCDS();
            double angolo = asta.CDS_Rot;

            // ret is set to true once at least one matching row has been read.
            return ret;
        }
        /// <summary>
        /// Reads the member's forces through cerca_dati_trave_SW with its second argument false;
        /// cerca_carichi_trave reaches it for every positive stampe_import_tipo.
        /// </summary>
        private bool cerca_carichi_trave_Sw(clTrave asta)
        {

            return cerca_dati_trave_SW(asta, false);


        }
        /// <summary>
        /// Reads this member's rows for its selected end from a semicolon-separated file named
        /// after xmlFileDatiSwGen, maps each column by its name in the header line, and appends one
        /// clCarico per row to carichiCDS. Returns true when the file is missing or was read.
        /// Returns false for a null member, when existing loads are kept, or on any read error.
        /// </summary>
        private bool cerca_carichi_asta_dat(clTrave asta,bool bdeletecarichi = true)
        {
            if (asta == null) { return false; }
            // With bdeletecarichi false, a member that already has loads in carichi is left
            // untouched and the method returns false.
            if (asta.carichi.Count > 0 && (!bdeletecarichi)) { return false; }

            string percorso_rel= this.xmlFileDatiSwGen;
            // For example, "rel.xml" becomes "rel_sollecitazioni.dat"; Replace changes every
            // ".xml" in the path, not only the extension.
            string datFileName = percorso_rel.Replace(".xml", "_sollecitazioni.dat");
            // A missing file is not treated as an error: true is returned and the member keeps its
            // current loads.
            if (!File.Exists(datFileName)) {  return true; }

            try
            {
                bool bsvuota = true;
                using (StreamReader sr = new StreamReader(datFileName))
                {
                    //formattazione del file:
                    //tag;comb;durata;N;Vx;Vy;Mx;My;Mt;sisma 
                    //
                    //aste_terminazione	1;1;-2806;0;-27;-0;-0;-2806;1;1; 

                    string v = sr.ReadLine();
                    // An optional title line is skipped, so the header is the first line or the
                    // one after the title. An empty file leaves v null, so the Split below throws
                    // into the catch.
                    if (v == "dati import sollecitazioni progetto esterno") { v = sr.ReadLine(); }
                    // keys holds the header's column names, and their positions decide how each
                    // value in a data row is interpreted.
                    string[] keys = v.Split(';');
                    int countkey = keys.Length;
                    string asta_num = "";
                    string[] vals;
                    string estremo = "in";
                    if (asta.CDS_nodoIn == 0) 
                    {
                        estremo = "fin"; 
                    }
                    // Rows are found by text prefix. With CDS_asta3D_num 12 and CDS_nodoIn not 0,
                    // the key is "12;in;", which matches neither "112;in;" nor "12;fin;".
                    string key = asta.CDS_asta3D_num + ";" + estremo + ";";
                    clCarico car = new clCarico();



                    while ((v = sr.ReadLine()) != null)
                    {
                        if (v == null) {break; }
                        if (v.StartsWith(key) == true)
                        {
                            vals = v.Split(';');
                            // carichi is cleared only at the first matching row, so when no row
                            // matches, the member's existing loads survive.
                            if (bsvuota) { asta.carichi.Clear(); bsvuota = false; }
                            // A row with fewer fields than the header is skipped without notice;
                            // extra trailing fields are ignored because the loop stops at the
                            // header's length.
                            if (vals.Length >= keys.Length)
                            {
                                car = new clCarico();
                                // Columns 0 and 1 hold the bar number and end already matched by
                                // the key, so reading starts at index 2.
                                for (int n = 2; n < countkey; n++)
                                {
                                    if (keys[n] == "comb")
                                    {
                                        // e.g. a comb value of "3" gives numero 3 and descrizione
                                        // "carico n.3".
                                        car.numero = clFunctionsGen.func_converti_string_to_int(vals[n]);
                                        car.descrizione = "carico n." + vals[n];
                                    }
                                    else if (keys[n] == "durata")
                                    {
                                        v = vals[n];
                                        car.durata = car.durata_from_str(v);
                                    }
                                    else if (keys[n] == "sisma")
                                    {
                                        v = vals[n];
                                        // A sisma value of "1" overwrites durata with 4 and sets
                                        // combinazione_tipo 2. This holds only when the header
                                        // lists sisma after durata; otherwise the durata column
                                        // would overwrite it.
                                        if (v == "1") { car.durata = 4; car.combinazione_tipo = 2; }
                                    }
                                    else
                                    {
                                        v = vals[n];
                                        // Every other column is parsed with
                                        // func_converti_stringE_to_db and routed by name; a column
                                        // whose name is not listed below is parsed and then
                                        // dropped. Unlike the XML reader, no unit factor or sign
                                        // change is applied.
                                        double sollc = clFunctionsGen.func_converti_stringE_to_db(v);
                                        if (keys[n] == "N")
                                        {
                                            car.Fz = sollc;
                                        }
                                        else if (keys[n] == "Vx")
                                        {
                                            car.Fx = sollc;
                                        }
                                        else if (keys[n] == "Vy")
                                        {
                                            car.Fy = sollc;
                                        }
                                        else if (keys[n] == "Mx")
                                        {
                                            car.Mx = sollc;
                                        }
                                        else if (keys[n] == "My")
                                        {
                                            car.My = sollc;
                                        }
                                        else if (keys[n] == "Mz" || keys[n] == "Mt")
                                        {
                                            car.Mz = sollc;
                                        }

                                    }
                                }
                                // The row's clCarico goes to carichiCDS, while the clearing above
                                // acts on carichi.
                                asta.carichiCDS.Add(car);
                            }
                        }
                    }
                    sr.Close();
                    sr.Dispose();

                    return true;
                }
            
            }    
            catch (Exception exc)
            {
                // Any exception while opening, reading or parsing is reported in a message box and
                // turns into false; loads added before the failure stay in carichiCDS, and carichi
                // may already be cleared.
                MessageBox.Show("Impossibile leggere i dati dei carichi dal file dat", "lettura carichi asta", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;

           
        }
        #endregion

        #region metodi vincoli nodi travi
                 
        /// <summary>
        /// Collects the support reactions of one node: one clCarico with Fx to Mz for each reaction
        /// combination in the XML that has a nodo element for it. The returned list is never null.
        /// It is empty when the id is 0 or unreadable, when the file or a section is missing, or
        /// when no combination lists the node.
        /// </summary>
        private List<clCarico> Cerca_Reazioni_vincolari(string nodo)
        {

            List<clCarico> reazioni = new List<clCarico>();
            string XMLFileName = this.xmlFileDatiCDS;
            XmlDocument xmlDocCDSCaratt_aste = new XmlDocument();
            XmlNode nReazioniVincolari;
            XmlNode nReazioniVincolariNodi;
            

            string errore = "";
            nodo=nodo.Trim();
            int nnodoint = 0;
            // A failing conversion is swallowed and leaves 0, which the next check treats like
            // node 0, so such ids give an empty list.
            try
            {
                nnodoint = clFunctionsGen.func_converti_string_to_int(nodo);

            }catch{}
            if (nnodoint ==0)
            {
                return reazioni;
            }
            if (nodo == "")
            {
                return reazioni;
            }
            double gamma = UnioneGlob.gammaMu;
           
            //carico il file
            if (File.Exists(XMLFileName) == false)
            {
                errore = "Attenzione! non è stato caricato il file dei dati di input CDS";
                MessageBox.Show(errore);
                return reazioni;
            }
            xmlDocCDSCaratt_aste.Load(XMLFileName);

            if (xmlDocCDSCaratt_aste.ChildNodes.Count < 1)
            {
                errore = "Attenzione! Non sono stati letti i dati CDS. ";
                errore += "\n" + @" Ricarica la relazione CDS (stampe di servizio - reazioni vincolari";
                MessageBox.Show(errore);
                return reazioni;
            }
            XmlNode nodo0 = null;
            // As in cerca_carichi_trave, the last top-level child is taken as the data root.
            nodo0 = xmlDocCDSCaratt_aste.ChildNodes[xmlDocCDSCaratt_aste.ChildNodes.Count - 1];

            XmlNode Carichi_nodi_node = null;
            Carichi_nodi_node = nodo0.SelectSingleNode("CARICHI" + "/" + "REAZIONI_VINCOLARI");

            if (Carichi_nodi_node == null)
            {
                //se Carichi_e_vincoli_nodi_node == null allora esiste un pezzo di xml della vecchia versione del programma che devo cancellare
                //deve provvedere l'utente con scire del progetto
                //però per il momento imponiamo che non ci siano sollecitazioni
                MessageBox.Show("Dati delle reazioni vincolari non caricati o non stampati");
                return reazioni;
            }

            nReazioniVincolari = Carichi_nodi_node.SelectSingleNode("REAZIONI_VINCOLARI_COMBINAZIONE");

            if (nReazioniVincolari == null)
            {
                errore = "Impossibile trovare i dati delle reazioni vincolari." + "\n";
                errore += @"Assicurarsi di aver stampato le 'reazioni vincolari' nelle stampe di servizio CDS";
                errore += "\n" + " e aver importato correttamente i dati CDS ";
                // Unlike the checks around it, this exit shows no message box, so the caller only
                // sees an empty list.
                return reazioni;
            }
            string num = "";

            clCarico carico = new clCarico();
            double molt = 1;
            if (Carichi_nodi_node.SelectSingleNode("REAZIONI_VINCOLARI_COMBINAZIONE") == null)
            {
                MessageBox.Show("Nessuna reazione vincolare presente nei tabulati CDS");
                return reazioni;
            }
            foreach (XmlNode node2 in Carichi_nodi_node.SelectNodes("REAZIONI_VINCOLARI_COMBINAZIONE"))
            {
                //ciclo su tutte le combinazioni di caratteristiche delle aste

                num = "";
                carico = new clCarico();
                errore = "";
                molt = 1;
                if (node2.Attributes.GetNamedItem("UM") != null)
                {
                    errore = node2.Attributes.GetNamedItem("UM").Value;
                }
                // Only the "t" test is made here, with no "kn" override, so any UM containing "t"
                // gives a factor of 10. For example, UM "t" and an Fz parsed as 2.5 give 25.
                if (errore.Contains("t")) { molt = 10; }
                if (node2.Attributes.GetNamedItem("combinazione") != null)
                {
                    num = node2.Attributes.GetNamedItem("combinazione").Value;
                }
                try
                {
                    carico.numero = clFunctionsGen.func_converti_string_to_int(num);                    
                }
                catch { }
                carico.descrizione = "comb. " + carico.numero.ToString();


                errore = "0";
                if (node2.Attributes.GetNamedItem("combinazione_tipo") != null)
                {
                    errore = node2.Attributes.GetNamedItem("combinazione_tipo").Value;
                }
                try
                {
                    carico.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(errore);
                }
                catch { }

                errore = "0";
                if (node2.Attributes.GetNamedItem("durata") != null)
                {
                    errore = node2.Attributes.GetNamedItem("durata").Value;
                }
                try
                {
                    carico.durata = clFunctionsGen.carico_durata_get_from_str(errore);
                }
                catch { }

                // attiva defaults to "0" here, not to "1" as in cerca_carichi_trave.
                errore = "0";
                if (node2.Attributes.GetNamedItem("attiva") != null)
                {
                    errore = node2.Attributes.GetNamedItem("attiva").Value;
                }
                try
                {
                    carico.attiva = clFunctionsGen.func_converti_string_to_int(errore);
                }
                catch { }

                // The XPath matches the trimmed text of the id, such as nodo[@Nodo='12']. An id
                // written "012" passes the numeric check above but matches only an attribute
                // spelled "012". Only the first matching nodo of each combination is read.
                nReazioniVincolariNodi = node2.SelectSingleNode("nodo"+"[@Nodo='"+nodo.ToString()+"']");
                
                if (nReazioniVincolariNodi != null)
                {
                    errore = "";
                    // Reaction components are scaled by the unit factor only; no sign is changed
                    // for any of them, unlike the member forces.
                    if (nReazioniVincolariNodi.Attributes.GetNamedItem("Fx")!=null)
                    {
                        errore = nReazioniVincolariNodi.Attributes.GetNamedItem("Fx").Value;
                    }
                    // The errore buffer is reset before each component, so a missing
                    // component reads as empty.
                    carico.Fx = molt * clFunctionsGen.func_converti_string_to_db(errore);

                    errore = "";
                    if (nReazioniVincolariNodi.Attributes.GetNamedItem("Fy") != null)
                    {
                        errore = nReazioniVincolariNodi.Attributes.GetNamedItem("Fy").Value;
                    }
                    carico.Fy = molt * clFunctionsGen.func_converti_string_to_db(errore);

                    errore = "";
                    if (nReazioniVincolariNodi.Attributes.GetNamedItem("Fz") != null)
                    {
                        errore = nReazioniVincolariNodi.Attributes.GetNamedItem("Fz").Value;
                    }
                    carico.Fz = molt * clFunctionsGen.func_converti_string_to_db(errore);
                    
                    errore = "";
                    if (nReazioniVincolariNodi.Attributes.GetNamedItem("Mx") != null)
                    {
                        errore = nReazioniVincolariNodi.Attributes.GetNamedItem("Mx").Value;
                    }
                    carico.Mx = molt * clFunctionsGen.func_converti_string_to_db(errore);
                    

                    
                    errore = "";
                    if (nReazioniVincolariNodi.Attributes.GetNamedItem("My") != null)
                    {
                        errore = nReazioniVincolariNodi.Attributes.GetNamedItem("My").Value;
                    }
                    carico.My = molt * clFunctionsGen.func_converti_string_to_db(errore);


                    errore = "";
                    if (nReazioniVincolariNodi.Attributes.GetNamedItem("Mz") != null)
                    {
                        errore = nReazioniVincolariNodi.Attributes.GetNamedItem("Mz").Value;
                    }
                    carico.Mz = molt * clFunctionsGen.func_converti_string_to_db(errore);

                    // At most one reaction is added per combination, each a fresh clCarico, so the
                    // list follows the order of the combinations in the file.
                    reazioni.Add(carico);

                }
                
            }
            return reazioni;
        }
        private bool Import_pareti_XLAM_CDS(clTrave asta , bool compilaPG)
        {
            // Runs the wall-panel substructure import through importa_substruttura_XLAM_CDS with
            // "ask" only when the import type is zero or below; otherwise it returns false.
            if (Progetto.stampe_import_tipo > 0) { return false; }
            return importa_substruttura_XLAM_CDS("ask");
        }
        /// <summary>
        /// Runs the wall-panel import only for import type 4 and a sufficient Auth level. In every
        /// other case it returns false, after offering a login when Auth is too low.
        /// </summary>
        private bool Import_pareti_XLAM_Iperspace(clTrave asta, bool compilaPG)
        {
            if (Progetto.stampe_import_tipo != 4) { return false; }
            // The test passes for Auth equal to 1, 2, 3 or above 3; any lower value falls to the
            // login prompt.
            if (Auth == 1 || Auth == 2 || Auth == 3 || Auth > 3)
            {
                
                return importa_substruttura_XLAM_Iperspace("ask");
            }
            else
            {
                string errore = "Attenzione! la funzione di caricamento dati da un progetto Iperspace è attiva solo nelle versioni full ";
                errore += " o nelle versioni di test demo. " + "\n" + " Vuoi eseguire il login per attivare la versione full o demo test?";
                DialogResult d = MessageBox.Show(errore, "warning", MessageBoxButtons.YesNo);
                if (d == DialogResult.Yes)
                {
                    // The login form opens without blocking (Show, not ShowDialog) and reports
                    // back through CommunicateEvent to ComminicateFrm, so this method returns
                    // false without waiting for it.
                    frmLogin frmlog = new frmLogin();
                    frmlog.CommunicateEvent += new frmLogin.Communicate(this.ComminicateFrm);
                    frmlog.Show();
                }
            }
            return false;
        }
        /// <summary>
        /// Uses the same Auth gate and login prompt as Import_pareti_XLAM_Iperspace, for import
        /// types 3 and 6. Type 3 goes to importa_substruttura_XLAM_Sismicad and type 6 to
        /// importa_substruttura_XLAM_Mastersap, both with "ask".
        /// </summary>
        private bool Import_pareti_XLAM_Mastersap_Sismicad(clTrave asta, bool compilaPG)
        {
            if (Progetto.stampe_import_tipo != 6 && Progetto.stampe_import_tipo != 3) { return false; }
            if (Auth == 1 || Auth == 2 || Auth == 3 || Auth > 3)
            {
                if (Progetto.stampe_import_tipo == 3) { return importa_substruttura_XLAM_Sismicad("ask"); }
                if (Progetto.stampe_import_tipo == 6) { return importa_substruttura_XLAM_Mastersap("ask"); }
            }
            else
            {
                string programma = "";
                if (Progetto.stampe_import_tipo == 3) { programma = "Sismicad"; }
                if (Progetto.stampe_import_tipo == 6) { programma = "Mastersap"; }
                string errore = "Attenzione! la funzione di caricamento dati da un progetto "+programma+" è attiva solo nelle versioni full ";
                errore += " o nelle versioni di test demo. " + "\n" + " Vuoi eseguire il login per attivare la versione full o demo test?";
                DialogResult d = MessageBox.Show(errore, "warning", MessageBoxButtons.YesNo);
                if (d == DialogResult.Yes)
                {
                    frmLogin frmlog = new frmLogin();
                    frmlog.CommunicateEvent += new frmLogin.Communicate(this.ComminicateFrm);
                    frmlog.Show();
                }
            }
            return false;
        }

        #endregion
        /// <summary>
        /// Loads a member's data in one of three ways. Truss members use the truss helper. A member
        /// with a multiselect list is read bar by bar through cerca_dati_trave_CDS, with all loads
        /// merged onto the one asta. Otherwise both load lists are cleared, and a single
        /// cerca_dati_trave_CDS call gives the result.
        /// </summary>
        private bool cerca_dati_trave_Gen(clTrave asta,bool compilaPG)
        {
            if (asta == null) { return false; }
            int n = 0;
            // Same truss shortcut as in cerca_carichi_trave: a negative count from the helper is
            // the only failure.
            if (asta.capriata_numero > 0 )
            {
                n = clFunctionExtra.trave_importa_sollecitazioni_da_capriata(ref asta , ref capriate,true, true);
                if (n < 0)
                {
                    return false;
                }
                return true;
            }

            if (asta == null) { return true; }

            string errore = "";
            if (asta.CDS_asta3D_num_multiselect != "")
            {
                //ho eseguito la select multipla delle aste
                //devo caricare le sollecitazioni delle diverse aste

                //prima di tutto fixo gli spazi
                string[] bel = asta.CDS_asta3D_num_multiselect.Split(';');
                string num = "";
                int cc = bel.Length;
                int u = 0;
                // Rebuilds the list with each entry trimmed and empty ones dropped, so "5(i);
                // 7(f)" becomes "5(i);7(f)". A separator is added after every kept entry except
                // the one at the last index.
                for (u = 0; u < cc; u++)
                {
                    if (bel[u].Trim() != "")
                    {
                        num += bel[u].Trim();
                        if (u < cc - 1) { num += ";"; }
                    }

                }
                asta.CDS_asta3D_num_multiselect = num;

                //passo alla lettura


                string[] vals;
                vals = asta.CDS_asta3D_num_multiselect.Split(';');
                asta.carichi.Clear();
                asta.carichiCDS.Clear();    
                // The first entry sets the member's bar number and end. The text before '(' is the
                // number; a suffix of exactly "i" sets CDS_nodoIn to 1 and "f" sets 0, while any
                // other suffix keeps the current end.
                string cds_num = vals[0].Split('(')[0].Trim();
                asta.CDS_asta3D_num = cds_num;
                if (vals[0].Contains("("))
                {
                    string ii = vals[0].Split('(')[1].Replace(")", "").Trim();
                    if (ii == "i") { asta.CDS_nodoIn = 1; }
                    if (ii == "f") { asta.CDS_nodoIn = 0; }
                }
                cds_num = asta.CDS_asta3D_num;
                // cds_nodoin keeps the first entry's end as the default for later entries that
                // carry no suffix.
                int cds_nodoin = asta.CDS_nodoIn;
                // Both lists were cleared just above, so after this call they hold only the first
                // bar's data; if it fails, the error is shown and no further bar is read.
                bool ret = cerca_dati_trave_CDS(asta, true);
                if (ret == false)
                {
                    errore = "Impossibile importare i dati relativi alla prima asta (" + asta.CDS_asta3D_num + ").\n\n";
                    errore += "La procedura è stata interrotta.\nVerificare i dati inseriti";
                    MessageBox.Show(errore, "import dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                }
                else
                {
                    int nodoin = 0;

                    int cc1 = vals.Length;
                    // Snapshots of the first bar's manual and imported loads. Later bars are
                    // appended here, so the merged lists stay apart from asta's own lists that
                    // each following call works on.
                    List<clCarico> lc = new List<clCarico>();
                    foreach (clCarico c in asta.carichi)
                    {
                        //aggiungo i carichi manuali generici
                        lc.Add(c);
                    }
                    List<clCarico> lccds = new List<clCarico>();
                    foreach (clCarico c in asta.carichiCDS)
                    {
                        //aggiungo i carichi importati da cds
                        lccds.Add(c);
                    }
                    for (int cci = 1; cci < cc1; cci++)
                    {
                        string[] vals0 = vals[cci].Split('(');
                        // Later entries test their suffix with StartsWith, so "in" and "fin" also
                        // work here, unlike the exact test for the first entry.
                        nodoin = cds_nodoin;
                        if (vals0.Length > 1)
                        {
                            if (vals0[1].Trim().StartsWith("i")) { nodoin = 1; }
                            if (vals0[1].Trim().StartsWith("f")) { nodoin = 0; }
                        }
                        asta.CDS_asta3D_num = vals0[0].Trim();
                        asta.CDS_nodoIn = nodoin;
                        // asta's b, h and timber class are saved before the call and compared
                        // after it. The saved values are what asta held after the previous bar, so
                        // each bar is compared with the one read before it.
                        double afb = asta.b;
                        double afh = asta.h;
                        string afclasse = asta.legno.classe;
                        string afastanum = asta.CDS_asta3D_num;
                        cerca_dati_trave_CDS(asta, true);
                        // A mismatch in b or h, or in the class below, clears both load lists and
                        // returns false, dropping every bar already merged.
                        if (afb != asta.b || afh != asta.h)
                        {
                            errore = "Impossibile importare i dati : " + "\n" + " ASTE DI SEZIONE DIVERSA " + "\n" + "\n";
                            errore += " - asta " + asta.CDS_asta3D_num + " con sezione " + asta.b.ToString() + " x " + asta.h.ToString() + " mm " + "\n";
                            errore += " - asta " + afastanum + " con sezione " + afb.ToString() + " x " + afh.ToString() + " mm " + "\n" + "\n";
                            errore += "Verificare i dati inseriti.";
                            MessageBox.Show(errore, "import dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            asta.carichiCDS.Clear();
                            asta.carichi.Clear();
                            return false;
                        }
                        if (afclasse != asta.legno.classe)
                        {
                            errore = "Impossibile importare i dati : " + "\n" + " ASTE CON MATERIALE LEGNO DI CLASSE DIVERSA " + "\n" + "\n";
                            errore += " - asta " + asta.CDS_asta3D_num + " con legno classe " + asta.legno.classe + "\n";
                            errore += " - asta " + afastanum + " con legno classe " + afclasse + "\n" + "\n";
                            errore += "Verificare i dati inseriti";
                            MessageBox.Show(errore, "import dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            asta.carichiCDS.Clear();
                            asta.carichi.Clear();
                            return false;
                        }
                        // Whatever this call left in the two lists is appended to the merged
                        // copies, whether or not the call reported success.
                        foreach (clCarico c in asta.carichi)
                        {
                            //aggiungo i carichi manuali generici
                            lc.Add(c);
                        }
                        foreach (clCarico c in asta.carichiCDS)
                        {
                            //aggiungo i carichi importati da cds
                            lccds.Add(c);
                        }

                    }
                    // With more than one entry, the merged copies replace asta's lists only when
                    // lc holds more loads than carichi now does. For example, if each of two calls
                    // leaves 4 loads, lc ends with 8, which replace the last bar's 4.
                    if (cc1 > 1)
                    {
                        if (lc.Count > asta.carichi.Count)
                        {
                            asta.carichi.Clear();
                            asta.carichiCDS.Clear();
                            foreach (clCarico c in lc)
                            {
                                //aggiungo i carichi manuali generici
                                asta.carichi.Add(c);
                            }
                            foreach (clCarico c in lccds)
                            {
                                //aggiungo i carichi importati da cds
                                asta.carichiCDS.Add(c);
                            }
                        }
                        // Renumbers carichi as 1, 2, 3 and so on in list order, so the merged
                        // loads get distinct numbers; carichiCDS keeps the numbers read for each
                        // bar.
                        int nn = 1;
                        for (int i = 0; i < asta.carichi.Count; i++)
                        {
                            nn = i + 1;
                            asta.carichi[i].numero = nn;
                        }
                    }
                }
            }
            else
            {
                // Single bar: both lists are emptied first, so the member ends up with only the
                // data this call reads.
                asta.carichi.Clear();
                asta.carichiCDS.Clear();
                return cerca_dati_trave_CDS(asta, compilaPG);
            }
            return true;
        }


    }
}
