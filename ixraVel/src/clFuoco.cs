/*
 * Holds the inputs, intermediate values and results of a fire-resistance check for a timber
 * connection, and saves them to a key:value text file and to XML. beta_n can be derived from the
 * timber of the connected members, and k0 with sezione_def turn it into a charring depth for a
 * given exposure time. The U64 check needs a fixed order. First, unioni_v64_a1..a3 are set. Then
 * calcola_dati_verifica_fuoco_unione_v64 derives treq, the minimum distances and eta, and the
 * caller stores status_verifica_resistenza. verific_calcola_status then combines the statuses, and
 * unione_report_verifica writes messages from the fields those steps filled.
 * status_verifica_resistenza is only rounded here and never computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ixraVel
{
    public class clFuoco
    {

        public int numero = 1;
        public string nome = "";
        public string descrizione = "";
        /// <summary>
        /// Stays -1 until calcola_dati_verifica_fuoco_unione_v64 moves it to 0;
        /// verific_calcola_status and unione_report_verifica act only when it is 0, matching the
        /// single entry of tipi_verifica.
        /// </summary>
        public int tipo_verifica = -1;
        public string[] tipi_verifica = new string[] {"U64"};

        /// <summary>
        /// Ratio that scales sezione_d0: it grows linearly to 1 at 20 minutes and stays 1 after
        /// that. A non-positive time falls back to treq. For example, t = 10 gives 0.5, t = 0 with
        /// treq = 30 gives 1, and t = 0 with treq still 0 gives 0.
        /// </summary>
        public double k0(double t_minuti)
        {
            if (t_minuti <= 0) { t_minuti = treq; }
            if (t_minuti >= 20) { return 1; }
            double k = t_minuti / 20;
            return k;
         }

        /// <summary>
        /// Charring depth in mm, computed as beta_n·t plus k0(t)·sezione_d0. With beta_n = 0.7 and
        /// sezione_d0 = 7, t = 30 gives 21 + 7 = 28 mm and t = 10 gives 7 + 3.5 = 10.5 mm. The treq
        /// fallback for t ≤ 0 applies only inside k0; the first term uses the argument as given.
        /// </summary>
        public double sezione_def(double t_minuti)
        {
            double k = k0(t_minuti);
            double def = beta_n * t_minuti + k * sezione_d0;
            return def;
        }

        public double t1_min = 45; //spessore minimo pannelli per verifica fuoco 1 ora
        
        public double treq = 0; //tempo di resistenza richiesto (verifiche 2-5)
        public double unioni_klux = 1.5; //fattore di riduzione k ux (resistenza a carico laterale)  verifiche unioni
        public double td_fi = 0;  //capacità di carico laterale di progetto  verifiche unioni

        /// <summary>
        /// Default 1 mm/min; overwritten by either beta_n_calcola overload, except on their
        /// null-input returns, and by read_filedata.
        /// </summary>
        public double beta_n = 1; //velocità di carbonizzazione nominale (UNI EN1995-1-2 art 3.4.2) (mm/min)
        public double sezione_d0 = 7; // profondita carbonizzata convenzionale zone angoli (UNI EN1995-1-2 art 3.4.2) (mm)


        /// <summary>
        /// Printed in the report; set by read_filedata, xml_read, or the TT_lat_01/X case in
        /// unione_report_verifica.
        /// </summary>
        public string esposizione_descr = "";

        //parametri sfruttamento
        public double kmod = 1; //Coefficiente di correzione kmod = 1 - calcolo eseguito con procedura di calcolo automatica
        public double gM = 1;  //Coefficiente parziale gM = 1 - calcolo eseguito con procedura di calcolo automatica
        
        //risultati verifica
        public double eta = 1; //fattore di riduzione eta - UE1995-1-2 6.4

        //distanze connessioni da bordi
        public double afi_min = 0; //distanze minime connettori
        /// <summary>
        /// Connector edge distances in mm. a1 is the input that drives eta and both minimums, while
        /// a2 and a3 are compared against a2_min and a3_min.
        /// </summary>
        public double unioni_v64_a1 = 0; //distanze minime connettori UNI EN1994-1-2
        public double unioni_v64_a2 = 0;
        public double unioni_v64_a3 = 0;
        /// <summary>
        /// Derived in calcola_dati_verifica_fuoco_unione_v64 as a1 + 40 and a1 + 20; for example,
        /// a1 = 30 gives 70 and 50 mm.
        /// </summary>
        public double unioni_v64_a2_min = 0;
        public double unioni_v64_a3_min = 0;

        /// <summary>
        /// -1 means not yet computed. The distance status becomes 1 or 0, and a resistance
        /// coefficient of 1 or more passes in the report. status_verifica combines the two and is
        /// 999 when no decision was made.
        /// </summary>
        public double status_verifica_distanza = -1;
        public double status_verifica_resistenza = -1;
        public double status_verifica = -1;


        //fattore parziale per materiale
        public double kfi = 0;

        /// <summary>
        /// Written as children of the Parametri element by xml_write.
        /// </summary>
        public List<clParametro> Parametri = new List<clParametro>();

        public List<String[]> ListDatiVerifica = new List<String[]>();


        /// <summary>
        /// Resets kfi to 0, then chooses it from the element kind and the upper-cased tipo. For a
        /// connection, LL gives 1.15 and AL or AX give 1.05. For a member (asta, trave or empty) it
        /// is 1.25, or 1.15 when tipo contains GL. Any other combination leaves 0. elemento is
        /// compared case-sensitively, while a lower-case tipo such as gl24h still matches.
        /// </summary>
        public void kfi_calcola(string elemento,string tipo)
        {
            kfi = 0;
            tipo = tipo.ToUpper();
            if (elemento == "unione")
            {
                if (tipo == "LL") { kfi = 1.15; }
                if (tipo == "AL") { kfi = 1.05; }
                if (tipo == "AX") { kfi = 1.05; }
                
            }

            if ((elemento == "asta")||(elemento=="")||(elemento=="trave"))
            {
                kfi = 1.25;
                if (tipo.Contains("GL")) { kfi = 1.15; }
            }


        }
        

        
        
        /// <summary>
        /// Calcolo fattore eta per carico laterale ridotto  (U64)
        /// </summary>
        /// <param name="tfid">tempo di resistenza richiesto [min]</param>
        /// <param name="a1">distanza parallela alla fibrature [mm]</param>
        public double eta_64(double tfid,double a1)
        {
            // This local eta hides the field, so the method only returns the factor;
            // calcola_dati_verifica_fuoco_unione_v64 is what stores it.
            double eta = 0;
            double det = 0;

            // Negative times give 0; t = 0 still goes through the bands below.
            if (tfid < 0) { return 0; }
            // Bands on a1 relative to tfid: the factor is 0 up to 0.6·tfid, then follows two
            // linear pieces, and is 1 from tfid + 28 on. The pieces meet at their boundaries. With
            // tfid = 30, a1 = 18 gives 0, a1 = 29 gives 4.84/11 = 0.44 from both formulas, a1 = 40
            // gives 18.92/29 ≈ 0.652, and a1 = 58 gives 29/29 = 1.
            if (a1 <= 0.6 * tfid) { return eta; }
            // Example with tfid = 30 and a1 = 25: (11 − 7.92)/11 = 0.28.
            if (a1 <= 0.8 * tfid + 5) { det = 0.2 * tfid + 5; eta = (0.44 * a1 - 0.264 * tfid) / det; return eta; }
            if (a1 <= tfid + 28) { det = 0.2 * tfid + 23; eta = (0.56 * a1 - 0.36 * tfid + 7.32) / det; return eta; }
            return 1;
        }


        /// <summary>
        /// Its only effect is on beta_n. It gathers the timber of the given members, or of
        /// unione.travi when travi is null, and takes the lowest charring rate among them. If both
        /// are null, the list is empty and beta_n becomes 1.
        /// </summary>
        public void calcola_resistenza_unione_non_protetta_semplificata_62(clUnione unione, List<clTrave> travi, List<clConnettore> connettori)
        {
            List<clMaterialeLegno> ListMateriali = new List<clMaterialeLegno>();
            if (travi != null)
            {
                foreach (clTrave trave in travi) { ListMateriali.Add(trave.legno); }
            }
            else if (unione != null)
            {
                foreach (clTrave trave in unione.travi) { ListMateriali.Add(trave.legno); }
            }
            beta_n = beta_n_calcola(ListMateriali);
        }


        /// <summary>
        /// Single-material variant: starts at 1 and lowers the rate according to family, density
        /// rok and class. A null material returns 1 without touching the field; otherwise the
        /// result is also stored in beta_n.
        /// </summary>
        public double beta_n_calcola(clMaterialeLegno legno)
        {
            double beta_n = 1;
            if (legno == null) { return 1; }
            string tipo0 = legno.famiglia;
            // Side effect: a glulam material has its tipo overwritten to conifere, or to
            // latifoglie when lamellare_famiglia is 1. That tipo then selects the branch, while
            // famiglia stays lamellare.
            if (legno.famiglia == "lamellare") { legno.tipo = "conifere";  if (legno.lamellare_famiglia == 1) { legno.tipo = "latifoglie"; } tipo0 = legno.tipo; }

            
            if (tipo0 == "conifere")
            {
                // Softwood: a solid non-GL class with rok ≥ 290 gives 0.8, glulam whose class
                // contains gl with rok ≥ 290 gives 0.7, and lighter softwood keeps 1.
                if ((legno.famiglia != "lamellare")&&((legno.classe.ToLower().Contains("gl")==false))&&(legno.rok>=290)) {beta_n = Math.Min(beta_n, 0.8); }
                if ((legno.famiglia == "lamellare") && (legno.classe.ToLower().Contains("gl") == true) && (legno.rok >= 290)) { beta_n = Math.Min(beta_n, 0.7); }
            }

            if (tipo0 == "latifoglie")
            {
                // Hardwood: rok from 290 up to but not including 450 gives 0.7, 450 and above
                // gives 0.55, and below 290 stays 1.
                if ( (legno.rok>=290)&&(legno.rok<450)) { beta_n = Math.Min(beta_n, 0.7); }
                if (legno.rok >= 450) { beta_n = Math.Min(beta_n, 0.55); }
            }
            if ((tipo0 == "LVL"))
            {
                if ((legno.rok >= 480) ) { beta_n = Math.Min(beta_n, 0.7); }
            }
            this.beta_n = beta_n;
            return beta_n;
        }

        /// <summary>
        /// List variant: applies the same rules to each non-null material and keeps the lowest
        /// rate. For example, a solid softwood with rok 350 (0.8) and a hardwood with rok 500
        /// (0.55) give 0.55. A null list returns 0 without changing the field, while an empty or
        /// all-null list gives 1 and stores it.
        /// </summary>
        public double beta_n_calcola(List<clMaterialeLegno> ListMateriali)
        {
            double beta_n = 1;
            string tipo0 = "";
            if (ListMateriali == null) { return 0; }
            foreach (clMaterialeLegno legno in ListMateriali)
            {
                if (legno!=null)
                {
                    tipo0 = legno.famiglia;
                    // Same tipo rewrite as the single-material overload, applied to each glulam
                    // entry.
                    if (legno.famiglia == "lamellare") { legno.tipo = "conifere"; if (legno.lamellare_famiglia == 1) { legno.tipo = "latifoglie"; } tipo0 = legno.tipo; }


                    if (tipo0 == "conifere")
                    {
                        if ((legno.famiglia != "lamellare") && ((legno.classe.ToLower().Contains("gl") == false)) && (legno.rok >= 290)) { beta_n = Math.Min(beta_n, 0.8); }
                        if ((legno.famiglia == "lamellare") && (legno.classe.ToLower().Contains("gl") == true) && (legno.rok >= 290)) { beta_n = Math.Min(beta_n, 0.7); }
                    }

                    if (tipo0 == "latifoglie")
                    {
                        if ((legno.rok >= 290) && (legno.rok < 450)) { beta_n = Math.Min(beta_n, 0.7); }
                        if (legno.rok >= 450) { beta_n = Math.Min(beta_n, 0.55); }
                    }
                    if ((tipo0 == "LVL"))
                    {
                        if ((legno.rok >= 480)) { beta_n = Math.Min(beta_n, 0.7); }
                    }
                }
            }

            this.beta_n = beta_n;
            return beta_n;
        }


        /// <summary>
        /// Prepares the U64 data from the connection: treq comes from unione.fuoco_tf, the side and
        /// bottom minimums come from a1, and eta comes from eta_64. unioni_v64_a1 must already hold
        /// the connector distance, because all three derived values depend on it.
        /// </summary>
        public void calcola_dati_verifica_fuoco_unione_v64(clUnione unione, List<clTrave> travi, List<clConnettore> connettori)
        {
            if (unione == null) { return; }
            this.treq = unione.fuoco_tf;
            // When the fire-check option is 1 and treq is below 15 minutes, a marked message asks
            // for the time, but the calculation continues with the value it has.
            if ((unione.fuoco_verifica_opt == 1)&&(treq<15.0))
            {
                unione.xml_add_msg_marked("Indicare il tempo di resistenza richiesto", "verifica_fuoco", "verifica resistenza al fuoco", "verifica",true);

            }
            this.unioni_v64_a2_min = this.unioni_v64_a1 + 40;
            this.unioni_v64_a3_min = this.unioni_v64_a1 + 20;
            eta = eta_64(treq, this.unioni_v64_a1);
            // Only a negative value is moved to 0, selecting the U64 branch; any other value is
            // kept.
            if (tipo_verifica < 0) { tipo_verifica = 0; }
        }


        /// <summary>
        /// For tipo 0, status_verifica starts at 999, takes the resistance coefficient once that is
        /// non-negative, and is forced to 0 when a2 or a3 is below its minimum. For example,
        /// resistance 1.3 with a2 = 60 against a2_min = 70 gives 0. For other tipo values the
        /// status stays 999 and the distance status stays 1.
        /// </summary>
        public void verific_calcola_status()
        {
            status_verifica = 999;
            status_verifica_distanza = 1;
            if (tipo_verifica == 0)
            {
                if (unioni_v64_a2<unioni_v64_a2_min) { status_verifica_distanza = 0; }
                if (unioni_v64_a3 < unioni_v64_a3_min) { status_verifica_distanza = 0; }
                if (status_verifica_resistenza >= 0) { status_verifica=status_verifica_resistenza; }
                if (status_verifica_distanza == 0) { status_verifica = status_verifica_distanza; }
            }
        }

        /// <summary>
        /// Writes the outcome into the connection's messages through xml_add_msg_marked: outcome
        /// lines go to the verifica section and data lines to controlli. It must run after
        /// verific_calcola_status, since it reads the distance status. It also rounds
        /// status_verifica_resistenza to three decimals in place.
        /// </summary>
        public void unione_report_verifica(clUnione unione)
        {
            string section = "verifiche_fuoco";
            string title = "Verifiche resistenza al fuoco";
            string strval = "";
            status_verifica_resistenza = Math.Round(status_verifica_resistenza, 3);

            // These two empty entries are added for every tipo; only tipo 0 adds content after
            // them.
            unione.xml_add_msg_marked("", "", "", "verifica", false);
            unione.xml_add_msg_marked("", "", "", "controlli", false);
            if (tipo_verifica == 0)
            {

                // Only TT_lat_01 connections with tipo2 X get this text; otherwise whatever is
                // already in esposizione_descr is printed.
                if ((unione.tipo == "TT_lat_01") && (unione.tipo2 == "X")) { esposizione_descr = "esposta su 3 lati (estradosso protetto)"; }


                bool isreject = false;

                // A message is marked rejected when the resistance coefficient is below 1 or the
                // distance check failed. The distance status here is read from unione.Fuoco, while
                // the lines below use this object's own field.
                if ((status_verifica_resistenza<1)||(unione.Fuoco.status_verifica_distanza==0))
                { isreject = true; }

                strval = "esposizione : " + esposizione_descr;
                unione.xml_add_msg_marked(strval, section, title, "verifica", isreject);
                //verifica resistenza
                strval = "- resistenza : c.sic = " + Math.Round(status_verifica_resistenza, 2).ToString();
                if (status_verifica_resistenza < 1)
                { strval = strval + " (Non Verif.)"; }
                else { strval = strval + " (OK)"; }
                unione.xml_add_msg_marked(strval, section, title, "verifica", isreject);

                //verifica distanze
                strval = "- distanze connettore : ";
                // A distance status other than 0 or 1, such as -1 before verific_calcola_status
                // has run, leaves this line with no verdict.
                if (status_verifica_distanza == 0) { strval = strval + " Non Verif."; }
                if (status_verifica_distanza == 1) { strval = strval + " OK"; }
                
                unione.xml_add_msg_marked(strval, section, title, "verifica", isreject);

                //motivo distanza
                
                if ((status_verifica_distanza == 0) && (unioni_v64_a2 < unioni_v64_a2_min))
                {
                    // Each failing distance gets its own line, always marked, showing the measured
                    // value against its minimum.
                    strval = "   - dist. a2,f (bordo lat.) = " + Math.Round(unioni_v64_a2, 2).ToString()+ " < a2,f,min = "+Math.Round(unioni_v64_a2_min,2);
                    unione.xml_add_msg_marked(strval, section, title, "verifica", true);
                }

                if ((status_verifica_distanza == 0) && (unioni_v64_a3 < unioni_v64_a3_min))
                {
                    strval = "   - dist. a3,f (bordo inf.) = " + Math.Round(unioni_v64_a3, 2).ToString() +" < a3,f,min = "+ Math.Round(unioni_v64_a3_min, 2);
                    unione.xml_add_msg_marked(strval, section, title, "verifica", true);
                }
                // From here, lines go to controlli under a different title and list the data the
                // check used.
                title = "Dati verifica fuoco";
                strval = "Norma : UNI EN 1995-1-2";
                unione.xml_add_msg_marked(strval, section, title, "controlli", isreject);
                strval = "criterio verifica : Resistenza meccanica ridotta secondo (2.3)";
                unione.xml_add_msg_marked(strval, section, title, "controlli", isreject);
                strval = " fattore di riduzione eta = " + Math.Round(eta, 3).ToString()+" (rif. 6.11 - §6.4)";
                unione.xml_add_msg_marked(strval, section, title, "controlli", isreject);
                strval = " riferimento : regole semplificate per viti caricate assialmente (§6.4)";
                unione.xml_add_msg_marked(strval, section, title, "controlli", isreject);
                strval = " treq = "+treq.ToString()+" min ";
                unione.xml_add_msg_marked(strval, section, title, "controlli", isreject);

                //Controllo distanza connettori
                strval = "DISTANZE : ";
                unione.xml_add_msg_marked(strval, section, title, "controlli", isreject);
                strval = "a1 = "+Math.Round(unioni_v64_a1,1).ToString()+" mm - dal bordo laterale esposto";
                unione.xml_add_msg_marked(strval, section, title, "controlli", isreject);
                strval = "a2 = "+Math.Round(unioni_v64_a2,1).ToString()+" mm - dal bordo esterno laterale esposto";
                unione.xml_add_msg_marked(strval, section, title, "controlli", isreject);
                strval = "a2,min = "+Math.Round(unioni_v64_a2_min,1).ToString()+" mm - dist. minima richiesta";
                unione.xml_add_msg_marked(strval, section, title, "controlli", isreject);
                strval = "a3 = "+Math.Round(unioni_v64_a3,1).ToString()+" mm - dal bordo  inferiore esposto";
                unione.xml_add_msg_marked(strval, section, title, "controlli", isreject);
                strval = "a3,min = "+Math.Round(unioni_v64_a3_min,1).ToString()+" mm - dist. minima richiesta";
                unione.xml_add_msg_marked(strval, section, title, "controlli", isreject);
            }

        }

        /// <summary>
        /// Saves the settings as one key:value line each, with values formatted by ToString in the
        /// current culture. Any existing file is removed first, so the writer starts from an empty
        /// file. Returns 1 on success, or 0 after showing an error message.
        /// </summary>
        public int write_filedata(string filename,bool bappend)
        {
            string strval = "";
            try
            {
                if (System.IO.File.Exists(filename)==true) { System.IO.File.Delete (filename); }
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filename, bappend))
                {
                    strval = "numero:" + this.numero.ToString(); sw.WriteLine(strval);
                    strval = "nome:" + this.nome; sw.WriteLine(strval);
                    strval = "descrizione:" + this.descrizione; sw.WriteLine(strval);
                    strval = "tipo_verifica:" + this.tipo_verifica.ToString(); sw.WriteLine(strval);
                    strval = "t1_min:"+this.t1_min.ToString(); sw.WriteLine(strval);
                    strval = "treq:"+this.treq.ToString(); sw.WriteLine(strval);
                    strval = "td_fi:"+this.td_fi.ToString(); sw.WriteLine(strval);

                    strval = "unioni_klux:"+this.unioni_klux.ToString(); sw.WriteLine(strval);
                    strval = "beta_n:"+this.beta_n.ToString(); sw.WriteLine(strval);
                    strval = "sezione_d0:"+this.sezione_d0.ToString(); sw.WriteLine(strval);
                    strval = "esposizione_descr:" + this.esposizione_descr; sw.WriteLine(strval);
                    strval = "kmod:"+this.kmod.ToString(); sw.WriteLine(strval);
                    strval = "gM:"+this.gM.ToString(); sw.WriteLine(strval);
                    strval = "eta:"+this.eta.ToString(); sw.WriteLine(strval);
                    strval = "afi_min:"+this.afi_min.ToString(); sw.WriteLine(strval);
                    strval = "kfi:"+this.kfi.ToString(); sw.WriteLine(strval);
                    // This closing marker has no colon, so read_filedata skips it.
                    strval = "parametri"; sw.WriteLine(strval);
                }
                return 1;
            }
            catch(Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile salvare i dati di verifica al fuoco", "verifica al fuoco", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return 0;
        }

        /// <summary>
        /// Loads a file in the write_filedata format. It returns 0 silently for a missing file, 0
        /// with a message on a read error, and 1 otherwise. Unknown keys are ignored, and a key
        /// that appears twice keeps its last value.
        /// </summary>
        public int read_filedata(string filename,int opt_descr)
        {
            if (System.IO.File.Exists(filename) == false) { return 0; }


            string strval = "";
            try
            {
                
                using (System.IO.StreamReader sr = new System.IO.StreamReader(filename))
                {

                    while (true)
                    {
                        strval = sr.ReadLine();
                        if (strval == null) { break; }
                        if (strval.Trim() == "") { continue; }
                        // Only lines that split into exactly two parts are used, so a value
                        // containing a colon, such as a description, is skipped and the field
                        // keeps its old value.
                        string[] lineparam = strval.Split(':');
                        if (lineparam.Length == 2) // tipo:valore
                        {
                            // numero, nome and descrizione are loaded only when opt_descr is
                            // positive; with 0 the data can be applied to an existing check
                            // without changing its identity.
                            if (lineparam[0].Trim()=="numero" && opt_descr>0) { numero = clFunctionsGen.func_converti_string_to_int(lineparam[1]); }
                            if (lineparam[0].Trim() == "nome" && opt_descr > 0) { nome = lineparam[1].Trim(); }
                            if (lineparam[0].Trim() == "descrizione" && opt_descr > 0) { descrizione = lineparam[1].Trim(); }
                            if (lineparam[0].Trim() == "esposizione_descr") { esposizione_descr = lineparam[1].Trim(); }
                            
                            if (lineparam[0].Trim() == "tipo_verifica") { tipo_verifica = clFunctionsGen.func_converti_string_to_int(lineparam[1]); }
                            if (lineparam[0].Trim() == "numero" && opt_descr>0) { numero = clFunctionsGen.func_converti_string_to_int(lineparam[1]); }
                            if (lineparam[0].Trim() == "numero" && opt_descr > 0) { numero = clFunctionsGen.func_converti_string_to_int(lineparam[1]); }
                            if (lineparam[0].Trim() == "t1_min") { t1_min = clFunctionsGen.func_converti_string_to_db(lineparam[1]); }
                            if (lineparam[0].Trim() == "treq") { treq = clFunctionsGen.func_converti_string_to_db(lineparam[1]); }
                            if (lineparam[0].Trim() == "td_fi") { td_fi = clFunctionsGen.func_converti_string_to_db(lineparam[1]); }
                            if (lineparam[0].Trim() == "unioni_klux") { unioni_klux = clFunctionsGen.func_converti_string_to_db(lineparam[1]); }
                            if (lineparam[0].Trim() == "beta_n") { beta_n = clFunctionsGen.func_converti_string_to_db(lineparam[1]); }
                            if (lineparam[0].Trim() == "sezione_d0") { sezione_d0 = clFunctionsGen.func_converti_string_to_db(lineparam[1]); }
                            if (lineparam[0].Trim() == "kmod") { kmod = clFunctionsGen.func_converti_string_to_db(lineparam[1]); }
                            if (lineparam[0].Trim() == "gM") { gM = clFunctionsGen.func_converti_string_to_db(lineparam[1]); }
                            if (lineparam[0].Trim() == "kmod") { kmod = clFunctionsGen.func_converti_string_to_db(lineparam[1]); }
                            if (lineparam[0].Trim() == "kfi") { kfi = clFunctionsGen.func_converti_string_to_db(lineparam[1]); }
                            
                        } // if (lineparam.Length == 2) // tipo:valore

                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile leggere i dati di verifica al fuoco", "verifica al fuoco", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return 0;
        }



        /// <summary>
        /// Restores only numero, nome, esp_descr and treq from the node's attributes; a missing
        /// attribute leaves its field unchanged. Other attributes written by xml_write, and the
        /// Parametri child, are not read here. A conversion error shows a message and loading
        /// continues with the next attribute, except for esp_descr, whose errors are ignored.
        /// </summary>
        public void xml_read(System.Xml.XmlNode xN)
        {
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati della verifica al fuoco.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            
            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                try
                {
                    nome = xN.Attributes.GetNamedItem("nome").Value;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati della verifica al fuoco.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("esp_descr") != null)
            {
                try
                {
                    esposizione_descr = xN.Attributes.GetNamedItem("esp_descr").Value;
                }
                catch (Exception ex)
                {
                }
            }
            if (xN.Attributes.GetNamedItem("treq") != null)
            {
                try
                {
                    this.treq = clFunctionsGen.func_converti_stringE_to_db(xN.Attributes.GetNamedItem("treq").Value);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati della verifica al fuoco.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }



        }


        /// <summary>
        /// Builds a Fuoco element without attaching it to the document; the caller appends the
        /// returned node. Numbers are written with ToString in the current culture.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xNode = xDoc.CreateElement("Fuoco");
            ((XmlElement)xNode).SetAttribute("numero", numero.ToString());
            ((XmlElement)xNode).SetAttribute("descrizione", descrizione);
            ((XmlElement)xNode).SetAttribute("nome", nome);
            ((XmlElement)xNode).SetAttribute("treq", treq.ToString());
            ((XmlElement)xNode).SetAttribute("t1_min", t1_min.ToString());
            ((XmlElement)xNode).SetAttribute("esp_descr", esposizione_descr);

            // Parametri is always written, and is empty when the list is, with each parameter's
            // own element appended under it.
            XmlNode xN_Paramatri = xDoc.CreateElement("Parametri");
            xNode.AppendChild(xN_Paramatri);

            XmlNode xN2;
            foreach (clParametro ip in this.Parametri)
            {
                xN2 = ip.xml_write(ref xDoc);
                xN_Paramatri.AppendChild(xN2);

            }

            return xNode;
        }

    }
}
