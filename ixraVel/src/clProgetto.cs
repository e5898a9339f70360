/*
 * Holds one project's descriptive data, working and print folders, DXF layer names and
 * import-format choices as public fields, and moves them to and from an XML element. xml_write
 * turns each scalar field into an attribute of a new "Progetto" element, adds the DXF layer list
 * as child elements, then appends the nodes built by the calculation-parameter and settings
 * objects. xml_read reverses this using the same attribute names, but only for attributes that are
 * present, so absent ones leave current field values untouched. The attribute names in the two
 * methods must stay paired for a save and reload to round-trip.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Xml = System.Xml;

namespace ixraVel
{
    /// <summary>
    /// Callers read and change the fields directly. Most XML attribute names equal the field names,
    /// but the two load-duration defaults are stored under the shorter names "stampe_import_ndvd"
    /// and "stampe_import_ndnd", so renaming a field does not change the file format unless both
    /// methods are edited together.
    /// </summary>
    public class clProgetto
    {
        /// <summary>
        /// numero Progetto
        /// </summary>
        public int numero;

        /// <summary>
        /// descrizione Progetto
        /// </summary>
        public string descrizione = "";
        
        /// <summary>
        /// titolo Progetto
        /// </summary>
        public string titolo = "";

        
        /// <summary>
        /// titolo2 Progetto
        /// </summary>
        public string titolo2 = "";

        /// <summary>
        /// Autore Progetto
        /// </summary>
        public string autore = "";

        /// <summary>
        /// Nome del progetto
        /// </summary>
        public string filename = "";

        /// <summary>
        /// release sw con cui è stato salvato
        /// </summary>
        public string SwRel = "";

        /// <summary>
        /// Cartella di lavoro
        /// </summary>
        public string DirWork = "";


        /// <summary>
        /// dxf nome layer pareti
        /// </summary>
        public string layer_import_pareti = "";


        /// <summary>
        /// dxf nome layer fili
        /// </summary>
        public string layer_import_fili = "";

        /// <summary>
        /// dxf testo layer fili
        /// </summary>
        public int layer_import_fili_testo;

        /// <summary>
        /// dxf nome layer finestre
        /// </summary>
        public string layer_import_finestre = "";
        /// <summary>
        /// dxf nome layer porte
        /// </summary>
        public string layer_import_porte = "";
        /// <summary>
        /// dxf nome layer solai
        /// </summary>
        public string layer_import_solai = "";     
        /// <summary>
        /// dxf nome layer balconi
        /// </summary>
        public string layer_import_balconi = "";
        


        /// <summary>
        /// dxf nome layer travi
        /// </summary>
        public string layer_import_travi = "";
        /// <summary>
        /// dxf nome layer pilastri
        /// </summary>
        public string layer_import_pilastri = "";
        /// <summary>
        /// dxf nome layer lineaCOlmo
        /// </summary>
        public string layer_import_lineacolmo = "";
        
        /// <summary>
        /// 1 = mostra layer color 250
        /// 0 = solo i layer indicati in layer_import_pareti
        /// </summary>
        public int bfill = 1;

        /// <summary>
        /// cartella import (solo continua)
        /// </summary>
        public string CDS_DirPrj = "";
        

        /// <summary>
        /// cartella per stampe output
        /// </summary>
        public string CDS_Stampe_Output = "";
        
        
        /// <summary>
        /// cartella per stampe input
        /// </summary>
        public string CDS_Stampe_Input = "";

        /// <summary>
        /// cartella per stampe input spaziale
        /// </summary>
        public string CDS_Stampe_Input_spaziale = "";
        
        
        /// <summary>
        /// cartella per stampe di servizio
        /// </summary>
        public string CDS_Stampe_Servizio = "";
        
        
        /// <summary>
        /// cartella petr pdf salvati nelle stampe di servizio
        /// </summary>
        public string CDS_Stampe_Servizio_PDF = "";

        /// <summary>
        /// cartella petr files salvati nelle stampe di servizio
        /// </summary>
        public string CDS_Stampe_Servizio_txt = "";
        
        
        /// <summary>
        /// cartella per stampe del Xlam
        /// </summary>
        public string CDS_Stampe_Xlam = "";



        /// <summary>
        /// nome dxf con disegno preimpostato fili
        /// </summary>
        public string dxf_Import_fili = "";


        /// <summary>
        /// nome dxf con disegno preimpostato pianta
        /// </summary>
        public string dxf_pianta_tipo = "";


        /// <summary>
        /// elenco layer pianta
        /// </summary>
        public List<string> dxf_import_layers = new List<string>();


        /// <summary>
        /// limite di msg da visualizzare
        /// </summary>
        public int nmsgmax = 200;

        /// <summary>
        /// descr import
        /// </summary>
        public string[] stampe_import_tipi ={ "CDS", "ProSAP", "Edilus", "Sismicad", "Iperspace", "Modest", "MasterSAP", "ProgettoArchimede", "Jasp", "Dolmen", "Stru3D", "WinStrand", "Midas", "SAP 2000", "FaTA-e", "Dolmen", "CMP", "Axis","Nolian" };

        /// <summary>
        /// tipo di stampa in input
        /// </summary>
        public int stampe_import_tipo = -1;


        /// <summary>
        /// max numero di comb da importare
        /// </summary>
        public int stampe_import_max_numcomb = 100;


        /// <summary>
        /// Unità di misura fili e carichi
        /// 0 SI diretto
        /// 1 SI da convertire
        /// </summary>
        public int[] stampe_import_UM = new int[2];

        /// <summary>
        /// file con stampe CDS
        /// </summary>
        public string stampe_import_file = "";

        /// <summary>
        /// file con stampe sollecitazioni CDS
        /// </summary>
        public string stampe_import_file_soll = "";


        /// <summary>
        /// riferimenti assi importati
        /// -2 auto
        /// -1 manuale
        /// 0,1,2 assegnato in base alla tabella dei valori di default stampe_import_riferimenti_assi_default
        /// </summary>
        public int stampe_import_riferimenti_assi = -2;

        /// <summary>
        /// riferimenti assi tipo
        /// </summary>
        public string[] stampe_import_riferimenti_assi_tipi = { "XYZ", "YZX", "ZYX" }; // corrisponde al valore di stampe_import_riferimenti_assi

        /// <summary>
        /// riferimenti assi default cds con importazione manuale
        /// primo indice lo stesso di stampe_import_riferimenti_assi
        /// </summary>
        public int[] stampe_import_riferimenti_assi_default = { 0, 1, 0, 
                                                                1, 1, 1,
                                                                2, 1, 2,  
                                                                2, 2, 0,
                                                                0, 0, 0,
                                                                1 };        // Fata-e


        /// <summary>
        /// -1 manuale, 0 automatico
        /// </summary>
        public int stampe_import_save = -1;



        /// <summary>
        /// durata dei carichi da indicare forzatamente
        /// </summary>
        public int stampe_import_ndurata_vento_default = 3;      
        /// <summary>
        /// Paired with the wind default above. Both are integers written by xml_write and read back
        /// by xml_read, where a failed conversion is swallowed and the previous value is kept.
        /// </summary>
        public int stampe_import_ndurata_neve_default = 2;


        /// <summary>
        /// determino il num stamep import da descr
        /// </summary>
        /// <param name="sw"></param>
        /// <returns></returns>
        public int get_num_stampe_import_tipo_from_descr(string sw)
        {
            // Stays -1 when no entry matches, so callers get -1 for an unknown or empty name.
            int i = -1;
            // Both sides are lowered, so the match ignores case: "sap 2000" matches "SAP 2000" and
            // returns 13. A null sw throws here, before the loop runs.
            string sw2 = sw.ToLower();
            string sw3="";

            // Scans stampe_import_tipi in order, so the returned value is an index into that array
            // and can be stored in stampe_import_tipo.
            for (int k = 0; k < stampe_import_tipi.Length; k++)
            {
                sw3 = stampe_import_tipi[k].ToLower();
                // Whole-string equality with no trimming: " CDS" or "CDS " does not match "CDS"
                // and yields -1.
                if (sw3 == sw2)
                {
                    i = k;
                    // Stops at the first hit, so a name listed twice resolves to its lower index:
                    // "dolmen" appears at 9 and at 15 and returns 9.
                    break;
                }
            }

            // Result is -1 or a valid index in 0..stampe_import_tipi.Length-1.
            return i;

        }


        /// <summary>
        /// Parametri di calcolo legati al progetto
        /// </summary>
        public clParCalcolo ParametriCalcolo = new clParCalcolo();


        /// <summary>
        /// XmlDocumento attualmente aperto
        /// </summary>
        public Xml.XmlDocument XmlDoc = new Xml.XmlDocument();

        /// <summary>
        /// Saved as the "demo" attribute and restored by xml_read. A conversion failure on load is
        /// ignored silently and keeps the current value.
        /// </summary>
        public int demo;


        /// <summary>
        /// Written as the last child of the project element and read back from a "settings" or
        /// "setting" child.
        /// </summary>
        public clSetting            settings = new clSetting();





        /// <summary>
        /// Resets only the project number and description. All other fields, including the layer
        /// list, folders and import choices, keep whatever values they already hold.
        /// </summary>
        public void inizializza()
        {
            numero = 1;
            descrizione = "";


            // Uses the coordinates already stored in ParametriCalcolo, so the seismic parameters
            // are derived from its current latitude and longitude at the moment of the call.
            ParametriCalcolo.parametri_sismici_INGV_da_coordinate(ParametriCalcolo.latitudine, ParametriCalcolo.longitudine, "");
        }





        /// <summary>
        /// Scrittura xml dati input
        /// si percorrono tutti gli oggeti
        /// </summary>
        /// <param name="xDoc">il documento</param>
        public Xml.XmlNode xml_write(ref Xml.XmlDocument xDoc)
        {

            // The element is created by xDoc but not attached to it. The caller must append the
            // returned node where it belongs. xDoc is passed by ref but never reassigned here.
            Xml.XmlNode xN = xDoc.CreateElement("Progetto"); ;

            ((System.Xml.XmlElement)(xN)).SetAttribute("numero", numero.ToString());
            ((System.Xml.XmlElement)(xN)).SetAttribute("demo", demo.ToString());
            ((System.Xml.XmlElement)(xN)).SetAttribute("descrizione", descrizione);
            ((System.Xml.XmlElement)(xN)).SetAttribute("titolo", titolo);
            ((System.Xml.XmlElement)(xN)).SetAttribute("titolo2", titolo2);
            ((System.Xml.XmlElement)(xN)).SetAttribute("autore", autore);
            ((System.Xml.XmlElement)(xN)).SetAttribute("nmsgmax", nmsgmax.ToString());

            ((System.Xml.XmlElement)(xN)).SetAttribute("filename", filename);
            ((System.Xml.XmlElement)(xN)).SetAttribute("SwRel", SwRel);
            ((System.Xml.XmlElement)(xN)).SetAttribute("DirWork", DirWork);

            ((System.Xml.XmlElement)(xN)).SetAttribute("layer_import_fili", layer_import_fili);
            ((System.Xml.XmlElement)(xN)).SetAttribute("layer_import_pareti", layer_import_pareti);
            ((System.Xml.XmlElement)(xN)).SetAttribute("layer_import_finestre", layer_import_finestre);
            ((System.Xml.XmlElement)(xN)).SetAttribute("layer_import_porte", layer_import_porte);
            ((System.Xml.XmlElement)(xN)).SetAttribute("layer_import_pilastri", layer_import_pilastri);
            ((System.Xml.XmlElement)(xN)).SetAttribute("layer_import_solai", layer_import_solai);
            ((System.Xml.XmlElement)(xN)).SetAttribute("layer_import_lineacolmo", layer_import_lineacolmo);
            ((System.Xml.XmlElement)(xN)).SetAttribute("layer_import_balconi", layer_import_balconi);
            ((System.Xml.XmlElement)(xN)).SetAttribute("layer_import_travi", layer_import_travi);
            ((System.Xml.XmlElement)(xN)).SetAttribute("layer_import_fili_testo", layer_import_fili_testo.ToString());

            ((System.Xml.XmlElement)(xN)).SetAttribute("CDS_DirPrj", CDS_DirPrj);
            ((System.Xml.XmlElement)(xN)).SetAttribute("CDS_Stampe_Input", CDS_Stampe_Input);
            ((System.Xml.XmlElement)(xN)).SetAttribute("CDS_Stampe_Input_spaziale", CDS_Stampe_Input_spaziale);
            ((System.Xml.XmlElement)(xN)).SetAttribute("CDS_Stampe_Output", CDS_Stampe_Output);
            ((System.Xml.XmlElement)(xN)).SetAttribute("CDS_Stampe_Servizio", CDS_Stampe_Servizio);
            ((System.Xml.XmlElement)(xN)).SetAttribute("CDS_Stampe_Servizio_PDF", CDS_Stampe_Servizio_PDF);
            ((System.Xml.XmlElement)(xN)).SetAttribute("CDS_Stampe_Servizio_txt", CDS_Stampe_Servizio_txt);
            ((System.Xml.XmlElement)(xN)).SetAttribute("CDS_Stampe_Xlam", CDS_Stampe_Xlam);

            ((System.Xml.XmlElement)(xN)).SetAttribute("dxf_Import_fili", dxf_Import_fili);
            ((System.Xml.XmlElement)(xN)).SetAttribute("dxf_pianta_tipo", dxf_pianta_tipo);
            


            ((System.Xml.XmlElement)(xN)).SetAttribute("stampe_import_tipo", stampe_import_tipo.ToString());
            ((System.Xml.XmlElement)(xN)).SetAttribute("stampe_import_file", stampe_import_file);
            ((System.Xml.XmlElement)(xN)).SetAttribute("stampe_import_file_soll", stampe_import_file_soll);
            ((System.Xml.XmlElement)(xN)).SetAttribute("stampe_import_max_numcomb", stampe_import_max_numcomb.ToString());
            
            ((System.Xml.XmlElement)(xN)).SetAttribute("stampe_import_save", stampe_import_save.ToString());

            ((System.Xml.XmlElement)(xN)).SetAttribute("stampe_import_ndvd", stampe_import_ndurata_vento_default.ToString());
            ((System.Xml.XmlElement)(xN)).SetAttribute("stampe_import_ndnd", stampe_import_ndurata_neve_default.ToString());

            ((System.Xml.XmlElement)(xN)).SetAttribute("stampe_import_riferimenti_assi", stampe_import_riferimenti_assi.ToString());



            // The layer names go into child elements rather than attributes, one "layer" per list
            // entry with the name as inner text. An empty list still writes an empty
            // "dxf_import_layers" element.
            Xml.XmlNode lX = xDoc.CreateElement("dxf_import_layers");
            xN.AppendChild(lX);

            // Reused for each layer element inside the loop.
            Xml.XmlNode xNod;
            foreach (string lx1 in dxf_import_layers)
            {
                xNod = xDoc.CreateElement("layer");
                lX.AppendChild(xNod);
                ((Xml.XmlElement)(xNod)).InnerText = lx1;

            }

            // 10 Parametri Calcolo
            xN.AppendChild(ParametriCalcolo.xml_write(ref xDoc));


            // 20 settings
            xN.AppendChild(settings.xml_write(ref xDoc));

            // The returned node carries every attribute, the layer list and the two nested child
            // nodes.
            return xN;

        }




        /// <summary>
        /// Every attribute is optional. When one is absent, its field keeps its current value,
        /// either the field initializer or whatever was loaded before. Conversion errors on some
        /// fields show a message box, while errors on others are swallowed silently. In both cases
        /// reading goes on with the next field, so one bad value never stops the load.
        /// </summary>
        public void xml_read(Xml.XmlNode xN)
        {
            // Reused below for the layer list, the calculation parameters and the settings child
            // nodes.
            Xml.XmlNode xNsub=null;

            // The GetNamedItem null check is what lets files lacking this attribute load without
            // error.
            if (xN.Attributes.GetNamedItem("numero") != null)
            {

                // A failure converting the text to int is caught and reported, and numero keeps
                // its previous value.
                try { numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("demo") != null)
            {

                // An empty catch means a bad demo value is dropped without telling the user.
                try { demo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("demo").Value); }
                catch (Exception ex) { }
            }
            
            // A missing SwRel leaves the current value.
            if (xN.Attributes.GetNamedItem("SwRel") != null)
            {

                try {SwRel= xN.Attributes.GetNamedItem("SwRel").Value; }
                catch (Exception ex) { }
            }

            // String attributes are copied as-is, with no trimming, so spaces written by xml_write
            // come back unchanged.
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {

                try { descrizione = xN.Attributes.GetNamedItem("descrizione").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("autore") != null)
            {

                try { autore = xN.Attributes.GetNamedItem("autore").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            // A bad value is ignored silently, and the default of 200 or the previous value
            // remains.
            if (xN.Attributes.GetNamedItem("nmsgmax") != null)
            {

                try { nmsgmax = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("nmsgmax").Value); }
                catch (Exception ex) { }
            }

            if (xN.Attributes.GetNamedItem("titolo") != null)
            {

                try { titolo = xN.Attributes.GetNamedItem("titolo").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("titolo2") != null)
            {

                try { titolo2 = xN.Attributes.GetNamedItem("titolo2").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }

            // Restores the stored file name exactly as saved.
            if (xN.Attributes.GetNamedItem("filename") != null)
            {

                try { filename = xN.Attributes.GetNamedItem("filename").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("DirWork") != null)
            {

                // The saved path is accepted only if that folder exists on this machine.
                try { DirWork = xN.Attributes.GetNamedItem("DirWork").Value;
                    // A folder that no longer exists is replaced by "", so later code sees no
                    // working folder rather than a stale path.
                    if (!System.IO.Directory.Exists(DirWork)) DirWork = "";
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }

            
            // The layer names below are plain strings and are read the same way: present
            // attribute, direct assignment, message on error.
            if (xN.Attributes.GetNamedItem("layer_import_pareti") != null)
            {
                try { layer_import_pareti = xN.Attributes.GetNamedItem("layer_import_pareti").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("layer_import_fili") != null)
            {
                try { layer_import_fili = xN.Attributes.GetNamedItem("layer_import_fili").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("layer_import_finestre") != null)
            {
                try { layer_import_finestre = xN.Attributes.GetNamedItem("layer_import_finestre").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("layer_import_porte") != null)
            {
                try { layer_import_porte = xN.Attributes.GetNamedItem("layer_import_porte").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("layer_import_pilastri") != null)
            {
                try { layer_import_pilastri = xN.Attributes.GetNamedItem("layer_import_pilastri").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("layer_import_lineacolmo") != null)
            {
                try { layer_import_lineacolmo = xN.Attributes.GetNamedItem("layer_import_lineacolmo").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("layer_import_travi") != null)
            {
                try { layer_import_travi = xN.Attributes.GetNamedItem("layer_import_travi").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("layer_import_solai") != null)
            {
                try { layer_import_solai = xN.Attributes.GetNamedItem("layer_import_solai").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            // Unlike its neighbours, a read error here is ignored silently.
            if (xN.Attributes.GetNamedItem("layer_import_balconi") != null)
            {
                try { layer_import_balconi = xN.Attributes.GetNamedItem("layer_import_balconi").Value; }
                catch (Exception ex) { }
            }
            // Parsed as an integer through the shared conversion helper. A failure is reported and
            // the previous value is kept.
            if (xN.Attributes.GetNamedItem("layer_import_fili_testo") != null)
            {

                try { layer_import_fili_testo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("layer_import_fili_testo").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }


            // The CDS folder attributes that follow are copied verbatim, with no existence check
            // such as the one applied to DirWork.
            if (xN.Attributes.GetNamedItem("CDS_DirPrj") != null)
            {
                try { CDS_DirPrj = xN.Attributes.GetNamedItem("CDS_DirPrj").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }


            if (xN.Attributes.GetNamedItem("CDS_Stampe_Input") != null)
            {
                try { CDS_Stampe_Input = xN.Attributes.GetNamedItem("CDS_Stampe_Input").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("CDS_Stampe_Input_spaziale") != null)
            {
                try { CDS_Stampe_Input_spaziale = xN.Attributes.GetNamedItem("CDS_Stampe_Input_spaziale").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("CDS_Stampe_Output") != null)
            {
                try { CDS_Stampe_Output = xN.Attributes.GetNamedItem("CDS_Stampe_Output").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("CDS_Stampe_Servizio") != null)
            {
                try { CDS_Stampe_Servizio = xN.Attributes.GetNamedItem("CDS_Stampe_Servizio").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("CDS_Stampe_Servizio_PDF") != null)
            {
                try { CDS_Stampe_Servizio_PDF = xN.Attributes.GetNamedItem("CDS_Stampe_Servizio_PDF").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("CDS_Stampe_Servizio_txt") != null)
            {
                try { CDS_Stampe_Servizio_txt = xN.Attributes.GetNamedItem("CDS_Stampe_Servizio_txt").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("CDS_Stampe_Xlam") != null)
            {
                try { CDS_Stampe_Xlam = xN.Attributes.GetNamedItem("CDS_Stampe_Xlam").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }


            // The two DXF file names are stored as given, with no check that the files exist.
            if (xN.Attributes.GetNamedItem("dxf_pianta_tipo") != null)
            {
                try { dxf_pianta_tipo = xN.Attributes.GetNamedItem("dxf_pianta_tipo").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("dxf_Import_fili") != null)
            {
                try { dxf_Import_fili = xN.Attributes.GetNamedItem("dxf_Import_fili").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }


            // Declared outside the block below and used only inside it.
            string xpath;
            Xml.XmlNodeList xNList;


            {

                // A relative path, so only a direct child element of xN with this name is found.
                xpath = "dxf_import_layers";

                // Returns the first matching child, or null when the file has no layer list.
                xNsub = xN.SelectSingleNode(xpath);
                // When the element is missing, dxf_import_layers is left as it was, not cleared.
                if (xNsub != null)
                {
                    // The list is replaced, not appended to, so reading twice does not duplicate
                    // entries. An empty element gives an empty list.
                    dxf_import_layers = new List<string>();

                    // Only direct "layer" children are read. Other child elements are ignored.
                    xNList = xNsub.SelectNodes("layer");
                    foreach (Xml.XmlNode xns in xNList)
                    {
                        // Names are trimmed on load but not on save, so " Muri " is written as-is
                        // and comes back as "Muri".
                        dxf_import_layers.Add(xns.InnerText.Trim());

                    }
                }


            }



            // Paths to the import files are restored silently, and an error leaves the previous
            // value.
            if (xN.Attributes.GetNamedItem("stampe_import_file") != null)
            {
                try { stampe_import_file = xN.Attributes.GetNamedItem("stampe_import_file").Value; }
                catch (Exception ex) { }
            }
            if (xN.Attributes.GetNamedItem("stampe_import_file_soll") != null)
            {
                try { stampe_import_file_soll = xN.Attributes.GetNamedItem("stampe_import_file_soll").Value; }
                catch (Exception ex) { }
            }


            // Defaults to 100 when the attribute is absent.
            if (xN.Attributes.GetNamedItem("stampe_import_max_numcomb") != null)
            {
                try { stampe_import_max_numcomb = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampe_import_max_numcomb").Value); }
                catch (Exception ex) { }
            }

            // Restored as a raw integer with no range check against stampe_import_tipi. -1 from an
            // older file or from the lookup method is kept as-is.
            if (xN.Attributes.GetNamedItem("stampe_import_tipo") != null)
            {
                try { stampe_import_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampe_import_tipo").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            // Kept as the stored integer. The field's comment gives -2, -1 or a table index as the
            // meaningful values, but no check is made here.
            if (xN.Attributes.GetNamedItem("stampe_import_riferimenti_assi") != null)
            {
                try { stampe_import_riferimenti_assi = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampe_import_riferimenti_assi").Value); }
                catch (Exception ex) { }
            }
            
            if (xN.Attributes.GetNamedItem("stampe_import_save") != null)
            {
                try { stampe_import_save= clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampe_import_save").Value);}
                catch (Exception ex) { }
            }

            // Read under the short attribute name used by xml_write.
            if (xN.Attributes.GetNamedItem("stampe_import_ndvd") != null)
            {
                try { stampe_import_ndurata_vento_default = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampe_import_ndvd").Value); }
                catch (Exception ex) { }
            }

            // Same short-name pairing for the second default, "stampe_import_ndnd".
            if (xN.Attributes.GetNamedItem("stampe_import_ndnd") != null)
            {
                try { stampe_import_ndurata_neve_default = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampe_import_ndnd").Value ); }
                catch (Exception ex) { }
            }



            // Two child element names are accepted, "ParametriCalcolo" first and "ParCalcolo" as a
            // fallback.
            xNsub = xN.SelectSingleNode("ParametriCalcolo");
            if (xNsub == null)
            {
                xNsub = xN.SelectSingleNode("ParCalcolo");
            }

            // With neither element present, the user is told and ParametriCalcolo keeps its
            // current values. This is the only missing child that produces a message.
            if (xNsub == null)
            {
                MessageBox.Show("Impossibile leggere i parametri di calcolo del progetto");

            }
            else
            {
                // Passes the found node plus the fixed argument 1 to the parameter object's own
                // reader.
                ParametriCalcolo.xml_read(xNsub, 1);
            }



            // The same fallback pattern as above, trying "settings" and then "setting".
            xNsub = xN.SelectSingleNode("settings");
            if (xNsub == null)
            {
                xNsub = xN.SelectSingleNode("setting");
            }

            // A missing settings node is tolerated silently, and the current settings object stays
            // unchanged.
            if (xNsub != null)
            {
                settings.xml_read(xNsub);
            }





        }


    }
}
