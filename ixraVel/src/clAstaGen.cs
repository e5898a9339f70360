/*
 * Represents one structural member that wraps up to three member objects (asta_legno,
 * asta_acciaio, asta_ca) and picks the active one with the integer tipo_asta. The geometry and
 * drawing properties read from the active wrapped object and write to every wrapped object that is
 * not null. xml_read and xml_write save and load the member, its parameters, its wrapped objects
 * and its load sets. verifica must rebuild the report skeleton through xmlData_inizializza before
 * any check runs, because xml_add_msg_marked appends to the nodes that method creates. Only
 * members for which is_alluminio holds then go through the per-section stress loop in
 * verifica_asta_alluminio.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    /// <summary>
    /// Each construction creates a new Excel Application object through Office interop and keeps it
    /// in _excelApp.
    /// </summary>
    class ExcelReaderInterop
    {
        Microsoft.Office.Interop.Excel.Application _excelApp;
        public ExcelReaderInterop()
        {
            _excelApp = new Microsoft.Office.Interop.Excel.Application();
        }
    }

    /// <summary>
    /// Holds the shared data of the member; which wrapped object answers the property getters
    /// depends on tipo_asta at the moment of the call.
    /// </summary>
    public class clAstaGen
    {
        /// <summary>
        /// Identifier of the member, used in the report heading and in the error dialogs.
        /// </summary>
        public int numero = 0;
        /// <summary>
        /// Index into tipi_asta: 0 legno, 1 acciaio, 2 c.a., 3 generica, 4 alluminio. Codes 1 and 4
        /// both go through asta_acciaio. Code 3 has no wrapped object, so the getters fall back to
        /// their defaults.
        /// </summary>
        public int tipo_asta = 0;
        public string nome = "";
        public string descrizione = "";
        public string gruppo = "";
        public string[] tipi_asta = new string[5] { "legno", "acciaio", "c.a.", "generica", "alluminio"};
        /// <summary>
        /// Pipe-delimited list of codes, stored and reloaded as an opaque string; the default lists
        /// codes 0 and 1.
        /// </summary>
        public string tipi_show = "|0|1|";
        public List<clCarico> Carichi = new List<clCarico>();
        public string tag = "";

        public clTrave asta_legno = new clTrave();
        public clAstaAcciaio asta_acciaio = new clAstaAcciaio();
        public clAstaCA asta_ca = new clAstaCA();

        /// <summary>
        /// Number of sections at which each load set gives its values. sezioni_get_array raises it
        /// to 1 when it is not positive. The aluminium check requires every load array to have
        /// exactly this length.
        /// </summary>
        public int num_sezioni = 3;
        public List<clParametro> Parametri = new List<clParametro>();
        /// <summary>
        /// Starts at -1; the aluminium check sets it to 0 whenever it gives up early.
        /// </summary>
        public double status_verifica = -1;

        public  List<double []> Transformations = new List<double[]>();
        public List<double[]> Simmetria = new List<double[]>();
        private int _esiste = 0;
        /// <summary>
        /// The setter pushes the new value to each wrapped object that is not null, so all three
        /// stay in step with this flag.
        /// </summary>
        public int esiste { get { return _esiste; } set { _esiste = value;
            if(asta_legno != null){asta_legno.esiste = _esiste;}
            if(asta_ca != null){asta_ca.esiste = _esiste;}
            if(asta_acciaio != null){asta_acciaio.esiste = _esiste;}
        } }
        public int tv = 0;
        public int disegna = 0;
        /// <summary>
        /// Left null until sollecitazione_add_new, xml_read or the aluminium check creates it, so
        /// every reader guards against null.
        /// </summary>
        public List<clSollecitazioneAstaGen> Sollecitazioni;
        /// <summary>
        /// These report nodes are assigned only by xmlData_inizializza and are null before its
        /// first call.
        /// </summary>
        public XmlNode xRoot;
        public XmlNode xMessaggi;
        public XmlNode xVerifiche;
        public XmlNode xDatiInput;
        public XmlNode xStampa;
        public XmlNode xData;
        public XmlNode xStampaExtra;
        private string _layername = "";
        private string _colorstring = "";
        /// <summary>
        /// Returned by the colorbylayer getter when no wrapped object matches tipo_asta.
        /// </summary>
        private bool _colorbylayer = true;
        /// <summary>
        /// Replaced on each xmlData_inizializza call, either with a fresh document or with the
        /// owner document of xRoot.
        /// </summary>
        public XmlDocument XmlDoc = new XmlDocument();
        #region generic_fucntions

        /// <summary>
        /// True for code 4, or for code 1 when the steel object has materiale_tipo 1. For example,
        /// tipo_asta 1 with materiale_tipo 0 gives false.
        /// </summary>
        public bool is_alluminio() 
        {
            if (this.tipo_asta == 4) return true;
            if (this.tipo_asta == 1) 
            {
                if (this.asta_acciaio!= null && this.asta_acciaio.materiale_tipo == 1) return true;
            }
            return false;
        }
        
        /// <summary>
        /// Creates the list on first use and numbers the new load set from the existing entries
        /// through clFunctionsGen. It names the set after that number, for example "soll. n. 4",
        /// and copies num_sezioni onto it before calling inizializza, so the set matches the
        /// member's section count.
        /// </summary>
        public clSollecitazioneAstaGen sollecitazione_add_new()
            {
                if (Sollecitazioni == null) Sollecitazioni = new List<clSollecitazioneAstaGen>();
                clSollecitazioneAstaGen C = new clSollecitazioneAstaGen();
                C.num_sezioni = num_sezioni;
                C.numero = clFunctionsGen.get_num_new_sollecitazione_astagen(ref Sollecitazioni);
                Sollecitazioni.Add(C); C.nome = "soll. n. " + C.numero.ToString();
                C.inizializza(num_sezioni);
                return C;
            }

        /// <summary>
        /// Returns one label per section. Two and three sections get named positions; more than
        /// three get index strings, so 5 gives "0" to "4". With exactly one section the array is
        /// created but never filled, so its single entry is null. A non-positive count is written
        /// back to the field as 1.
        /// </summary>
        public string[] sezioni_get_array()
        {
            if (num_sezioni <= 0) num_sezioni = 1;

            string[] result = new string[num_sezioni];
            if(num_sezioni == 2) result = new string[2]{"iniziale", "finale"};
            if(num_sezioni == 3) result = new string[3]{"iniziale", "mezzeria","finale"};
            if(num_sezioni > 3)
            {
                for(int i= 0; i< num_sezioni; i++) result[i] = i.ToString();
            }
            return result;
        }

        /// <summary>
        /// The order matters: the report nodes must exist before the check, because
        /// xml_add_msg_marked appends to xMessaggi and xVerifiche.
        /// </summary>
        public void verifica()
        {
            xmlData_inizializza();
            if (is_alluminio()) verifica_asta_alluminio();
        }
        #endregion
        #region generic functions on associated asta
        /// <summary>
        /// The getter returns the section pins of the active wrapped object, or a fresh zeroed
        /// three-element array when none applies. The setter ignores null or any length other than
        /// 3.
        /// </summary>
        public double[] Pin
        { get {
            if (tipo_asta == 0 && asta_legno != null) return asta_legno.Pin;
            if (tipo_asta == 2 && asta_ca != null) return asta_ca.Pins;
            if (tipo_asta == 1 || tipo_asta == 4)
            {
                if (asta_acciaio != null) return asta_acciaio.Pins;
            }
            return new double[3];
        } set
        {
            if (asta_legno != null && value != null && value.Length == 3) asta_legno.Pin = value;
            if (asta_ca != null && value != null && value.Length == 3) asta_ca.Pins = value;
            if (asta_acciaio != null && value != null && value.Length == 3) asta_acciaio.Pins = value;
        } }
        /// <summary>
        /// For codes 1 and 4 the width comes from sezione.b_max(), falling back to sezione.b when
        /// that is 0. The setter ignores negative values and writes only sezione.b on the steel
        /// object.
        /// </summary>
        public double b
        { get {
            if (tipo_asta == 0 && asta_legno != null) return asta_legno.b;
            if (tipo_asta == 2 && asta_ca != null) return asta_ca.b;
            if(tipo_asta == 1 || tipo_asta == 4)
            {
                if (asta_acciaio != null)
                {
                    double b = asta_acciaio.sezione.b_max();
                    if (b == 0) b = asta_acciaio.sezione.b;
                    return b;
                }
            }
            return 0;
        } set { if (asta_legno != null && value >= 0) asta_legno.b = value;
        if (asta_ca != null && value >= 0) asta_ca.b = value;
        if (asta_acciaio != null && value >= 0) asta_acciaio.sezione.b = value;
        
        } }
        /// <summary>
        /// The getter uses the active object's length and returns 0 for code 3. The setter writes
        /// every existing object and ignores negative values.
        /// </summary>
        public double L
        {
            get
            {
                if (tipo_asta == 0 && asta_legno != null) return asta_legno.L;
                if (tipo_asta == 2 && asta_ca != null) return asta_ca.L;
                if (tipo_asta == 1 || tipo_asta == 4)
                {
                    if (asta_acciaio != null) return asta_acciaio.L;
                }
                return 0;
            }
            set { if (asta_legno != null && value >= 0) asta_legno.L = value;
            if (asta_ca != null && value >= 0) asta_ca.L = value;
            if (asta_acciaio != null && value >= 0) asta_acciaio.L = value;
            
            }
        }
        /// <summary>
        /// Mirrors b: for steel and aluminium, h_max() is preferred and sezione.h is used when it
        /// is 0. The setter writes sezione.h.
        /// </summary>
        public double h
        {
            get
            {
                if (tipo_asta == 0 && asta_legno != null) return asta_legno.h;
                if (tipo_asta == 2 && asta_ca != null) return asta_ca.h;
                if (tipo_asta == 1 || tipo_asta == 4)
                {
                    if (asta_acciaio != null)
                    {
                        double h = asta_acciaio.sezione.h_max();
                        if (h == 0) h = asta_acciaio.sezione.h;
                        return h;
                    }
                }
                return 0;
            }
            set
            {
                if (asta_legno != null && value >= 0) asta_legno.h = value;
                if (asta_ca != null && value >= 0) asta_ca.h = value;
                if (asta_acciaio != null && value >= 0) asta_acciaio.sezione.h = value;

            }
        } // fine h
        
        /// <summary>
        /// The getter reads only the active member object, and "0" is returned when none applies.
        /// The setter stores the local field and passes the value to every member object that exists.
        /// </summary>
        public string layername
            {
                get
                {
                    if (tipo_asta == 0 && asta_legno != null) return asta_legno.layername;
                    if (tipo_asta == 2 && asta_ca != null) return asta_ca.layername;
                    if (tipo_asta == 1 || tipo_asta == 4)
                    {
                        if (asta_acciaio != null) return asta_acciaio.layername;
                    }
                    return "0";
                }
                set
                { _layername = value; if (asta_legno != null) asta_legno.layername = value;
                if (asta_ca != null) asta_ca.layername = value;
                if (asta_acciaio != null) asta_acciaio.layername = value; }
            }
        
        /// <summary>
        /// Reads only the active wrapped object and returns "0" when none applies. The setter also
        /// stores the value in _colorstring and passes it to every existing wrapped object.
        /// </summary>
        public string colorstring
        {
            get
            {
                if (tipo_asta == 0 && asta_legno != null) return asta_legno.colorstring;
                if (tipo_asta == 2 && asta_ca != null) return asta_ca.colorstring;
                if (tipo_asta == 1 || tipo_asta == 4)
                {
                    if (asta_acciaio != null) return asta_acciaio.colorstring;
                }
                return "0";
            }
            set
            { _colorstring = value; if (asta_legno != null) asta_legno.colorstring = value;
            if (asta_ca != null) asta_ca.colorstring = value;
            if (asta_acciaio != null) asta_acciaio.colorstring = value; }
        }
        /// <summary>
        /// Unlike layername and colorstring, the fallback here is the last value stored in
        /// _colorbylayer rather than a constant.
        /// </summary>
        public bool colorbylayer
            {
                get
                {
                    if (tipo_asta == 0 && asta_legno != null) return asta_legno.colorbylayer;
                    if (tipo_asta == 2 && asta_ca != null) return asta_ca.colorbylayer;
                    if (tipo_asta == 1 || tipo_asta == 4)
                    {
                        if (asta_acciaio != null) return asta_acciaio.colorbylayer;
                    }
                    return _colorbylayer;
                }
                set
                {   _colorbylayer = value; if (asta_legno != null) asta_legno.colorbylayer = value;
                if (asta_ca != null) asta_ca.colorbylayer = value;
                if (asta_acciaio != null) asta_acciaio.colorbylayer = value; }
            }
        #endregion


        /// <summary>
        /// Rebuilds the report tree each time it is called. It reuses the document of an existing
        /// xRoot, otherwise it makes a new ROOT. It then makes sure the six section nodes exist,
        /// empties all of them except STAMPA, writes the summary table into VERIFICHE and finally
        /// adds the warning header message.
        /// </summary>
        public void xmlData_inizializza()
        {

            XmlDoc = new XmlDocument();
            // With an existing root, XmlDoc is switched to that root's document, so the nodes
            // created below can be appended to it. Nodes from the document created on the line
            // above could not be.
            if (xRoot == null)
            {
                xRoot = XmlDoc.CreateElement("ROOT");
                XmlDoc.AppendChild(xRoot);
                

            }
            else { XmlDoc = xRoot.OwnerDocument; }

            xData = xRoot.SelectSingleNode("DATA"); if (xData == null) { xData = XmlDoc.CreateElement("DATA"); xRoot.AppendChild(xData); }
            // The lookup name matches the created name INPUT, so a node created here is reused on
            // the next call.
            xDatiInput = xRoot.SelectSingleNode("INPUT"); if (xDatiInput == null) { xDatiInput = XmlDoc.CreateElement("INPUT"); xRoot.AppendChild(xDatiInput); }
            xVerifiche = xRoot.SelectSingleNode("VERIFICHE"); if (xVerifiche == null) { xVerifiche = XmlDoc.CreateElement("VERIFICHE"); xRoot.AppendChild(xVerifiche); }
            xMessaggi = xRoot.SelectSingleNode("MESSAGGI"); if (xMessaggi == null) { xMessaggi = XmlDoc.CreateElement("MESSAGGI"); xRoot.AppendChild(xMessaggi); }
            xStampa = xRoot.SelectSingleNode("STAMPA"); if (xStampa == null) { xStampa = XmlDoc.CreateElement("STAMPA"); xRoot.AppendChild(xStampa); }
            xStampaExtra = xRoot.SelectSingleNode("STAMPA_EXTRA"); if (xStampaExtra == null) { xStampaExtra = XmlDoc.CreateElement("STAMPA_EXTRA"); xRoot.AppendChild(xStampaExtra); }

            // STAMPA is found or created but not emptied, so its content survives repeated calls.
            xData.RemoveAll();
            xDatiInput.RemoveAll();
            xMessaggi.RemoveAll();
            xVerifiche.RemoveAll();
            xStampaExtra.RemoveAll();

            string s = "";

            //#####################VERIFICHE#######################
            List<string[]> names = new List<string[]>();
            // The first string becomes the row label; the second becomes the row's name attribute,
            // which identifies the row within the table.
            names.Add(new string[] { "STATUS VERIFICA GENERALE", "sint_ver_gen" });
            names.Add(new string[] { "- verif. di resistenza :", "sint_ver_resistenza" });
            names.Add(new string[] { "- verif. distanze connettori :", "sint_ver_dist_conn" });
            names.Add(new string[] { "- verif. distanze fori piastre :", "sint_ver_dist_fori_piastre" });
            names.Add(new string[] { "- verif. duttilità : ", "sint_ver_dutt" });
            // The rows attribute is names.Count + 1 (6 here), counting the heading row plus one
            // row per entry.
            XmlNode tab = xData.OwnerDocument.CreateElement("table");
            xVerifiche.AppendChild(tab);
            ((XmlElement)tab).SetAttribute("rows", (names.Count + 1).ToString());
            ((XmlElement)tab).SetAttribute("cols", "3");
            ((XmlElement)tab).SetAttribute("name", "tab_sintesi");
            s = "width:100%;";
            ((XmlElement)tab).SetAttribute("style", s);
            XmlNode tr = xData.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            XmlNode td = xData.OwnerDocument.CreateElement("td");
            ((XmlElement)td).SetAttribute("colspan", "3");
            ((XmlElement)td).SetAttribute("style", "font-weight:bold;text-align:center;font-size:12px");
            tr.AppendChild(td);
            // The heading cell spans all three columns and carries the member number.
            td.InnerText = "SINTESI RISULTATI unione n." + this.numero.ToString();
            foreach (string[] ss in names)
            {
                // Each data row gets a filled label cell followed by two empty cells; the empty
                // cells receive no text in this method.
                tr = xData.OwnerDocument.CreateElement("tr");
                tab.AppendChild(tr);
                ((XmlElement)tr).SetAttribute("name", ss[1]);
                ((XmlElement)tr).SetAttribute("style", "border-bottom:1px solid black;");
                td = xData.OwnerDocument.CreateElement("td");
                ((XmlElement)td).SetAttribute("width", "200px");
                tr.AppendChild(td);
                td.InnerText = ss[0];
                ((XmlElement)td).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");

                td = xData.OwnerDocument.CreateElement("td");
                ((XmlElement)td).SetAttribute("width", "120px");
                tr.AppendChild(td);
                ((XmlElement)td).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
                td = xData.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                ((XmlElement)td).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
            }

            // Adds an empty, marked header message in category warning_0. Because extra is
            // "verifica", a copy of it also goes into VERIFICHE.
            this.xml_add_msg_marked("", "warning_0", "SINTESI DEI WARNINGS : ", "verifica", true);
        }
        /// <summary>
        /// Appends a message to MESSAGGI with its text repeated in the report attribute. The marked
        /// attribute is written only when marked is true, so "0" never appears. extra "verifica",
        /// "verifiche" or "all" also copies the message into VERIFICHE; "input" or "all" copies it
        /// into INPUT. Both copies are made through clFunctionsGen.xml_copia_dati_nodo.
        /// </summary>
        public void xml_add_msg_marked(string msg, string categoria, string titolo, string extra, bool marked)
        {
            XmlNode m = XmlDoc.CreateElement("messaggio");
            xMessaggi.AppendChild(m);
            m.InnerText = msg;
            ((XmlElement)m).SetAttribute("categoria", categoria);
            ((XmlElement)m).SetAttribute("report", msg);
            ((XmlElement)m).SetAttribute("titolo", titolo);
            // Only the "1" branch reaches the attribute below, because the assignment is guarded
            // by marked as well.
            string s = "0"; if (marked) s = "1";
            if (marked) ((XmlElement)m).SetAttribute("marked", s);

            if (extra == "verifica" || extra == "all" || extra == "verifiche")
            { XmlNode m1 = XmlDoc.CreateElement("messaggio"); clFunctionsGen.xml_copia_dati_nodo(m1, m, true, true, true); xVerifiche.AppendChild(m1); }
            if (extra == "input" || extra == "all") 
            { XmlNode m2 = XmlDoc.CreateElement("messaggio"); clFunctionsGen.xml_copia_dati_nodo(m2, m, true, true, true); xDatiInput.AppendChild(m2); }
        }

        /// <summary>
        /// Every attribute is optional, and a missing one leaves the current field value unchanged.
        /// Conversion failures on the first six attributes are collected into the returned list.
        /// Failures on esiste, tv, disegna and tag are silently dropped.
        /// </summary>
        public List<string> xml_read(System.Xml.XmlNode xN)
        {
            string s = "";
            XmlNode xN_child;
            List<string> errors = new List<string>();
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try { this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value); }
                catch (Exception E) { errors.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + E.Message); }
            }
            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                try { this.nome = xN.Attributes.GetNamedItem("nome").Value; }
                catch (Exception E) { errors.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + E.Message); }
            }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try { this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value; }
                catch (Exception E) { errors.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + E.Message); }
            }
            if (xN.Attributes.GetNamedItem("tipo_asta") != null)
            {
                try { this.tipo_asta = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo_asta").Value); }
                catch (Exception E) { errors.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + E.Message); }
            }
            if (xN.Attributes.GetNamedItem("num_sezioni") != null)
            {
                try { this.num_sezioni = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("num_sezioni").Value); }
                catch (Exception E) { errors.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + E.Message); }
            }
            
            if (xN.Attributes.GetNamedItem("tipi_show") != null)
            {
                try { this.tipi_show = xN.Attributes.GetNamedItem("tipi_show").Value; }
                catch (Exception E) { errors.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + E.Message); }
            }
            

            if (xN.Attributes.GetNamedItem("esiste") != null)
            {
                // Assigned through the property, so it reaches only the wrapped objects present
                // now; objects replaced further down keep whatever their own xml_read sets.
                try { this.esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value); }
                catch (Exception ) {  }
            }
            if (xN.Attributes.GetNamedItem("tv") != null)
            {
                try { this.tv = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tv").Value); }
                catch (Exception ) {  }
            }
            if (xN.Attributes.GetNamedItem("disegna") != null)
            {
                try { this.disegna = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("disegna").Value); }
                catch (Exception ) {  }
            }
            if (xN.Attributes.GetNamedItem("tag") != null)
            {
                try { this.tag = xN.Attributes.GetNamedItem("tag").Value; }
                catch (Exception ) {}
            }


            //########PARAMETRI EXTRA##################
            this.Parametri = new List<clParametro>();
            // Parametri has just been replaced with an empty list, so lookups by tag match only
            // parameters read earlier from this same node. A repeated tag makes the second entry
            // read into the same object instead of adding a new one.
            clParametro p = null;
            foreach (XmlNode xN2 in xN.SelectNodes("parametri/parametro"))
            {
                s = "";
                if (xN2.Attributes.GetNamedItem("tag")!= null) { s = xN2.Attributes.GetNamedItem("tag").Value; }
                p = clFunctionsGen.func_Find_parametro(s, ref this.Parametri);
                if (p == null) { p = new clParametro();this.Parametri.Add(p); }
                p.xml_read(xN2);
            }


            // A wrapped object is replaced only when its child element exists; otherwise the
            // current object, default or earlier, stays in place.
            xN_child = xN.SelectSingleNode("trave");
            if (xN_child != null)
            {
                asta_legno = new clTrave();
                this.asta_legno.xml_read(xN_child);
            }

            xN_child = xN.SelectSingleNode("AstaAcciaio");
            if (xN_child != null)
            {
                asta_acciaio = new clAstaAcciaio();
                this.asta_acciaio.xml_read(xN_child);
            }

            xN_child = xN.SelectSingleNode("AstaCA");
            if (xN_child != null)
            {
                asta_ca = new clAstaCA();
                this.asta_ca.xml_read(xN_child);
            }

            clSollecitazioneAstaGen C;
            // After this the list is never null, even when the node has no load sets.
            this.Sollecitazioni = new List<clSollecitazioneAstaGen>();
            foreach (XmlNode xN_child2 in xN.SelectNodes(@"Sollecitazioni/SollecitazioneAstaGen"))
            {
                C = new clSollecitazioneAstaGen();
                C.xml_read(xN_child2);
                Sollecitazioni.Add(C);
            }
            return errors;
        }

        /// <summary>
        /// Builds an unattached AstaGen element, and the caller decides where to insert it. It
        /// writes the same ten attributes that xml_read reads, then parametri, then the wrapped
        /// objects, then Sollecitazioni.
        /// </summary>
        public System.Xml.XmlNode xml_write(ref System.Xml.XmlDocument Doc)
        {
            XmlNode xN;

            xN = Doc.CreateElement("AstaGen");
            ((XmlElement)xN).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)xN).SetAttribute("nome", this.nome);
            ((XmlElement)xN).SetAttribute("descrizione", this.descrizione);
            ((XmlElement)xN).SetAttribute("tipo_asta", this.tipo_asta.ToString());
            ((XmlElement)xN).SetAttribute("tipi_show", this.tipi_show);
            ((XmlElement)xN).SetAttribute("tv", this.tv.ToString());
            ((XmlElement)xN).SetAttribute("esiste", this.esiste.ToString());
            ((XmlElement)xN).SetAttribute("disegna", this.disegna.ToString());
            ((XmlElement)xN).SetAttribute("num_sezioni", this.num_sezioni.ToString());
            ((XmlElement)xN).SetAttribute("tag", this.tag);

            //##################PARAMETRI ESTRA###############
            XmlNode xN2 = Doc.CreateElement("parametri"); xN.AppendChild(xN2);
            XmlNode xN_child;
            foreach(clParametro p in this.Parametri)
            {
                xN2.AppendChild(p.xml_write(ref Doc));
            }

            // If one wrapped writer throws, a dialog is shown and the remaining wrapped objects
            // are skipped, but the element is still returned with its load sets.
            try
            {
                if (this.asta_legno != null) { xN.AppendChild(asta_legno.xml_write(ref Doc)); }
                if (this.asta_acciaio != null) { xN.AppendChild(asta_acciaio.xml_write(ref Doc)); }
                if (this.asta_ca != null) { xN.AppendChild(asta_ca.xml_write(ref Doc)); }
            }
            catch (Exception E) { MessageBox.Show("Errore in fase di lettura dei dati dell'asta generica " + this.numero.ToString() + ":\n\n" + E.Message, "lettura dati asta generica", MessageBoxButtons.OK, MessageBoxIcon.Stop); }

            // The Sollecitazioni element is always written, and is left empty when the list is
            // null.
            xN2 = Doc.CreateElement("Sollecitazioni"); xN.AppendChild(xN2);
            if (this.Sollecitazioni != null)
            {
                foreach (clSollecitazioneAstaGen C in this.Sollecitazioni)
                {
                    xN_child = C.xml_write(ref Doc);
                    if (xN_child != null) { xN2.AppendChild(xN_child); }
                }
            }

            return xN;
        }

        /// <summary>
        /// Returns false and sets status_verifica to 0 in three cases: when there is no steel
        /// object, when any load array length differs from num_sezioni, or when the section is
        /// null. Otherwise it walks each load set and section, and it also returns true after an
        /// exception has been caught and shown.
        /// </summary>
        public bool verifica_asta_alluminio()
        {
            int i = 0;

            if (asta_acciaio == null) { status_verifica = 0; return false; }
            string s;
            try
            {
                s = "";
                if (Sollecitazioni == null) Sollecitazioni = new List<clSollecitazioneAstaGen>();
                foreach (clSollecitazioneAstaGen C in Sollecitazioni)
                {
                    if (C == null) Sollecitazioni.Remove(C);
                    else
                    {
                        // Each of the six arrays is compared with num_sezioni. For example, with 3
                        // sections and an Fx of length 2 in load set 1, the line "- Fx soll. n.1"
                        // is collected.
                        if (C.Fx.Length != this.num_sezioni) s += "- Fx soll. n." + C.numero.ToString() + "\n";
                        if (C.Fy.Length != this.num_sezioni) s += "- Fy soll. n." + C.numero.ToString() + "\n";
                        if (C.Fz.Length != this.num_sezioni) s += "- Fz soll. n." + C.numero.ToString() + "\n";
                        if (C.Mx.Length != this.num_sezioni) s += "- Mx soll. n." + C.numero.ToString() + "\n";
                        if (C.My.Length != this.num_sezioni) s += "- My soll. n." + C.numero.ToString() + "\n";
                        if (C.Mz.Length != this.num_sezioni) s += "- Mz soll. n." + C.numero.ToString() + "\n";
                    }
                }
                // Any mismatch stops the check before section properties are used. The marked
                // message added is the generic "sezione non definita" entry, routed to VERIFICHE.
                if (s != "")
                {
                    s = "Impossibile eseguire le verifiche, alcune sollecitazioni non sono presenti in tutte le sezioni:\n" + s;
                    this.xml_add_msg_marked("sezione non definita", "sezione", "verifica sezione", "verifiche", true);
                    status_verifica = 0;
                    return false;
                }

                if (this.asta_acciaio.sezione == null)
                {
                    this.xml_add_msg_marked("sezione non definita", "sezione", "verifica sezione", "verifiche", true);
                    status_verifica = 0;
                    return false;
                }

                // Called before A, Wx and Wy are read below, and the class list is reset so that
                // each run starts empty.
                asta_acciaio.sezione.imposta_Pline();
                asta_acciaio.ListClassiSezioni = new List<double[]>();

                double A, Wx, Wy, Ned, Mx, My;
                double[] result;
                A = asta_acciaio.sezione.A;
                Wx = asta_acciaio.sezione.Wx;
                Wy = asta_acciaio.sezione.Wy;
                if (Sollecitazioni == null) Sollecitazioni = new List<clSollecitazioneAstaGen>();
                foreach (clSollecitazioneAstaGen C in Sollecitazioni)
                {
                    for (i = 0; i < C.num_sezioni; i++)
                    {
                        // Forces and moments are scaled by 10^3 and 10^6 before use. For example,
                        // Fz 5 becomes Ned 5000 and Mx 2 becomes 2,000,000.
                        Ned = C.Fz[i] * Math.Pow(10, 3);
                        Mx = C.Mx[i] * Math.Pow(10, 6);
                        My = C.My[i] * Math.Pow(10, 6);
                        // Only entries 0 and 12 of the returned array are read here.
                        result = asta_acciaio.sezione.alluminio_classe_sezione(Ned, Mx, My, C, i, asta_acciaio.alluminio.f0);
                        double id_sezione = result[0];
                        double ro_temp = result[12];

                        // Combines the bending stress magnitude with the axial stress added and
                        // subtracted. For example, Mx/Wx = 100 and Ned/A = 20 give 120 and 80.
                        double overall_Ned_ecc_1 = System.Math.Abs(Mx / Wx) + Ned / A;
                        double overall_Ned_ecc_2 = System.Math.Abs(Mx / Wx) - Ned / A;

                        double overall_Mx_ecc_1 = System.Math.Abs(My / Wy) + Ned / A;
                        double overall_Mx_ecc_2 = System.Math.Abs(My / Wy) - Ned / A;

                        // Max and min order the pair so that the ratio below is larger over
                        // smaller: with 120 and 80, ro_Ned_ecc is 1.5. With 20 and 100 the pair is
                        // 120 and -80, giving -1.5.
                        double val_1_fl = System.Math.Max(overall_Ned_ecc_1, overall_Ned_ecc_2);
                        double val_1_fr = System.Math.Min(overall_Ned_ecc_1, overall_Ned_ecc_2);

                        double val_2_fl = System.Math.Max(overall_Mx_ecc_1, overall_Mx_ecc_2);
                        double val_2_fr = System.Math.Min(overall_Mx_ecc_1, overall_Mx_ecc_2);
                        
                        // Dividing by a zero double yields infinity or NaN rather than throwing;
                        // the two lines after it overwrite those cases with -999, or with 0 when
                        // both values are zero.
                        double ro_Ned_ecc = val_1_fl / val_1_fr;
                        if (val_1_fr == 0 && val_1_fl != 0) ro_Ned_ecc = -999;
                        if (val_1_fr == 0 && val_1_fl == 0) ro_Ned_ecc = 0;

                        double ro_Mx_ecc = val_2_fl / val_2_fr;
                        if (val_2_fr == 0 && val_2_fl != 0) ro_Mx_ecc = -999;
                        if (val_2_fr == 0 && val_2_fl == 0) ro_Mx_ecc = 0;

                        double k_ovr_1;
                        double k_ovr_2;

                        // Applies only for ratios at or below -1. For example, -1.5 gives 0.8 /
                        // 2.5 = 0.32, -1 gives 0.4, and the -999 marker gives 0.0008. Otherwise
                        // the variable stays unassigned.
                        if (ro_Ned_ecc <= -1) { k_ovr_1 = 0.8 / (1 - ro_Ned_ecc); }
                        if (ro_Mx_ecc <= -1) { k_ovr_2 = 0.8 / (1 - ro_Mx_ecc); }

                    }
                }
            }
            catch (Exception E) { MessageBox.Show("Errore in fase di verifica dell'asta " + this.numero.ToString() + ":\n" + E.Message, "verifica asta", MessageBoxButtons.OK, MessageBoxIcon.Stop); }

            // Reached both after a full pass and after a caught exception.
            return true;
        }
    }
}
