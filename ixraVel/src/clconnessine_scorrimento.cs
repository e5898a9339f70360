/*
 * Describes one sliding connection: the list of option labels and which one is selected, connector
 * and anchor numbers, spacing, edge distance, and strength and check values. The constructor
 * applies a preset through inizializza, chosen by a mode string. value_changed_data sets one field
 * from text, keyed by the field's name. value_changed first does the same and then, for a wall
 * tagged "std", uses copy_to to push the whole connection onto the same-named connection of each
 * wall in the structure that references that wall through num_archivio_std. xml_read and xml_write
 * map the fields to short attribute names, and xml_read finishes by relabelling options through
 * check_opt_arr.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ixraVel;
namespace ixraVel
{
    /// <summary>
    /// Field initialisers are the values a connection keeps for anything that its inizializza
    /// preset does not set.
    /// </summary>
    [Serializable]
    public class clconnessine_scorrimento
    {


        /// <summary>
        /// Index into opt_arr of the selected option; opt_arr_is_cord_met reads opt_arr[opt].
        /// </summary>
        public int opt = 0;
        public int numero = 1;
        public string nome = "";
        public string descrizione = "";
        public string tag = "";
        /// <summary>
        /// Option labels; xml_write joins them with '|' and xml_read splits them back.
        /// </summary>
        public string[] opt_arr = new string[1];
        public double passo_max = 1200;
        public List<double[]> ListElementi_x_tratto = new List<double[]>();
        public int disposizione = 1;
        /// <summary>
        /// TAG id dell'elemento o default
        /// </summary>
        public int num_elemento_archivio = -1;

        public int connettore1_num = 0;
        public int connettore2_num = 0;

        

        public int ancoraggio_num = 0;
        public int ancoranti_num = 0;
        public double dist_min_bordo = 0;
        public int chiodatura = 1;
        public double b_elemento = 0;


        /// <summary>
        /// inizializza resets these to 0 and copy_to carries them over, but xml_write does not save
        /// them.
        /// </summary>
        public double Vrk_1 = 0;
        public double Vrk_1_anc = 0;
        public string descrizione_connessione="";
        public string descrizione_ancoraggio = "";

        public double csic = 999;
        public double csic_conn = 999;
        public double csic_anc = 999;
         /// <summary>
         /// Saved as cfsvrmin, but copy_to does not pass it on.
         /// </summary>
         public double coeff_sovrares_min = 1;


        /// <summary>
        /// The mode string selects a preset in inizializza; a mode with no matching case leaves the
        /// field defaults in place.
        /// </summary>
        public clconnessine_scorrimento(string mode)
        {
            inizializza(mode);
        }
        /// <summary>
        /// Updates this connection first. When both parete and struttura_platformframe are non-null
        /// and parete is tagged "std", the connection is also copied to every wall in Pareti whose
        /// num_archivio_std equals parete.numero.
        /// </summary>
        public void value_changed(string type, string value_changed, string tipo_connscorr, ref clParete_PlatformFrame parete, ref clStruttura_platform_frame struttura_platformframe)
        {
            // Any exception, from parsing or from a wall in the loop, is swallowed, so the call
            // never throws, and walls not reached yet keep their old connection.
            try
            {
                value_changed_data(type, value_changed, tipo_connscorr);

                //Se parete non std ritorna
                if (parete != null && struttura_platformframe != null)
                {
                    if (parete.tag == "std")
                    {
                        foreach (clParete_PlatformFrame p2 in struttura_platformframe.Pareti)
                        {
                            if (p2.num_archivio_std == parete.numero)
                            {
                                // tipo_connscorr names the connection field to overwrite on the
                                // other wall; a name that matches none of these checks copies
                                // nothing for that wall.
                                if (tipo_connscorr == "connscorr_alustart")
                                {
                                    copy_to(ref  p2.XLam.connscorr_alustart);
                                }
                                if (tipo_connscorr == "connscorr_cordolo_parete")
                                {
                                    copy_to(ref  p2.XLam.connscorr_cordolo_parete);
                                }
                                if (tipo_connscorr == "connscorr_dir_ca")
                                {
                                    copy_to(ref  p2.XLam.connscorr_dir_ca);
                                }
                                if (tipo_connscorr == "connscorr_parete_parete")
                                {
                                    copy_to(ref  p2.XLam.connscorr_parete_parete);
                                }
                                if (tipo_connscorr == "connscorr_parete_radice")
                                {
                                    copy_to(ref  p2.XLam.connscorr_parete_radice);
                                }
                                if (tipo_connscorr == "connscorr_parete_solaio")
                                {
                                    copy_to(ref  p2.XLam.connscorr_parete_solaio);
                                }
                                if (tipo_connscorr == "connscorr_solaio_parete")
                                {
                                    copy_to(ref  p2.XLam.connscorr_solaio_parete);
                                }
                                if (tipo_connscorr == "connscorr_radice_ca")
                                {
                                    copy_to(ref  p2.XLam.connscorr_radice_ca);
                                }
                            }
                        }
                    }
                }// Fine if struttura e parete non null
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// tipo_connscorr is not used here; only type and value_changed decide which field changes.
        /// </summary>
        public void value_changed_data(string type, string value_changed, string tipo_connscorr)
        {
            int value_changed_int = 0;
            try
            {


                // type is the field name, and an unknown type changes nothing. For example, type
                // "passo_max" with value_changed "800" sets passo_max to 800 through
                // clFunctionsGen.func_converti_string_to_db.
                switch (type)
                {
                    case "opt":
                        value_changed_int = clFunctionsGen.func_converti_string_to_int(value_changed);

                        opt = value_changed_int;

                        break;


                    case "num_elemento_archivio":
                        value_changed_int = clFunctionsGen.func_converti_string_to_int(value_changed);

                        num_elemento_archivio = value_changed_int;
                        break;

                    case "disposizione":
                        value_changed_int = clFunctionsGen.func_converti_string_to_int(value_changed);

                        disposizione = value_changed_int;

                        break;

                    case "connettore1_num":
                        connettore1_num = clFunctionsGen.func_converti_string_to_int(value_changed);

                        break;
                    case "connettore2_num":
                        connettore2_num = clFunctionsGen.func_converti_string_to_int(value_changed);

                        break;
                    case "ancoraggio_num":
                        ancoraggio_num = clFunctionsGen.func_converti_string_to_int(value_changed);

                        break;
                    case "chiodatura":
                        chiodatura = clFunctionsGen.func_converti_string_to_int(value_changed);

                        break;                    
                        

                    case "b_elemento":
                        b_elemento = clFunctionsGen.func_converti_string_to_db(value_changed);

                        break;
                    case "passo_max":
                        passo_max = clFunctionsGen.func_converti_string_to_db(value_changed);

                        break;
                    case "dist_min_bordo":
                        dist_min_bordo = clFunctionsGen.func_converti_string_to_db(value_changed);

                        break;

                    case "ancoranti_num":
                        ancoranti_num = clFunctionsGen.func_converti_string_to_int(value_changed);
                        break;

                    case "descrizione_connessione":
                        descrizione_connessione = value_changed;
                        break;
                    case "descrizione_ancoraggio":
                        descrizione_ancoraggio = value_changed;
                        break;

                    case "tag":
                        tag= value_changed;
                        break;
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Overwrites the destination with this connection's selection, numbers, descriptions, tag
        /// and Vrk values, and returns when the destination is null. numero, coeff_sovrares_min,
        /// the csic values and ListElementi_x_tratto keep the destination's values.
        /// </summary>
        public void copy_to(ref clconnessine_scorrimento conn_dest)
        {
            if (conn_dest == null) return;

            conn_dest.opt = this.opt;
            conn_dest.nome = this.nome;            
            conn_dest.ancoraggio_num = this.ancoraggio_num;
            conn_dest.b_elemento = this.b_elemento;
            conn_dest.chiodatura = this.chiodatura;
            conn_dest.connettore1_num = this.connettore1_num;
            conn_dest.connettore2_num = this.connettore2_num;
            conn_dest.descrizione = this.descrizione;
            conn_dest.descrizione_ancoraggio = this.descrizione_ancoraggio;
            conn_dest.descrizione_connessione = this.descrizione_connessione;            
            conn_dest.disposizione = this.disposizione;
            conn_dest.dist_min_bordo = this.dist_min_bordo;
            conn_dest.ancoranti_num = this.ancoranti_num;
            conn_dest.num_elemento_archivio = this.num_elemento_archivio;            
            // Only the reference is assigned, so afterwards both connections share one label
            // array, and check_opt_arr on either one changes both.
            conn_dest.opt_arr = this.opt_arr;
            conn_dest.passo_max = this.passo_max;
            conn_dest.tag = this.tag;
            conn_dest.Vrk_1 = this.Vrk_1;
            conn_dest.Vrk_1_anc = this.Vrk_1_anc;
        }

        public void inizializza(string tipo)
        {
            // These are reset on every call, including when tipo matches no case.
            Vrk_1 = 0;
            Vrk_1_anc = 0;

            switch (tipo)
            {
                // Each preset sets tag, nome, descrizione, the option labels, the default opt and
                // numero; copy_connscorr later uses tag to create a missing destination.
                case "alustart":
                    tag = "alustart";
                    nome = "alustart";
                    descrizione = "connessione a scorrimento su c.a.";
                    opt_arr = new string[1];
                    opt_arr[0] = "CORD.METALLICO";
                    opt = 0;
                    // Only the alustart preset also resets num_elemento_archivio; the other
                    // presets keep its current value.
                    num_elemento_archivio = -1;
                    numero = 1;
                    break;

                case "xlam_parete_ca":
                    tag = "parete-ca";
                    nome = "parete_ca";
                    descrizione = "connessione a scorrimento parete diretta su elemento in c.a.";
                    opt_arr = new string[2];
                    opt_arr[0] = "angolari a taglio";
                    opt_arr[1] = "CORD.METALLICO";
                    opt = 0;
                    numero = 1;
                    break;
                case "radice":
                    tag = "radice";
                    nome = "scorrimento_radice";
                    descrizione = "connessione a scorrimento trave radice-c.a.";
                    opt_arr = new string[3];
                    opt_arr[0] = "barre ancorate";
                    opt_arr[1] = "angolari/piastre";
                    opt_arr[2] = "CORD.METALLICO";
                    opt = 0;
                    numero = 2;
                    break;
                case "xlam_parete_parete":
                    tag = "diretta";
                    nome = "parete_parete";
                    descrizione = "connessione a scorrimento parete xlam su parete xlam";
                    opt_arr = new string[2];
                    opt_arr[0] = "viti a X";
                    opt_arr[1] = "piastre a taglio";
                    opt = 1;
                    numero = 3;
                    break;
                case "xlam_parete_radice":
                    tag = "parete-radice";
                    nome = "parete_radice";
                    descrizione = "connessione a scorrimento parete xlam su trave radice in legno";
                    opt_arr = new string[2];
                    opt_arr[0] = "viti a X";
                    opt_arr[1] = "piastre a taglio";
                    opt = 1;
                    numero = 4;

                    break;

                case "xlam_parete_solaio":
                    tag = "parete-solaio";
                    nome = "parete_solaio";
                    descrizione = "connessione a scorrimento parete xlam su solaio o trave in legno";
                    opt_arr = new string[2];
                    opt_arr[0] = "viti a X";
                    opt_arr[1] = "angolari a taglio";
                    opt = 1;
                    numero = 5;
                    break;

                case "pf_cordolo_parete":
                    tag = "cordolo-parete";
                    nome = "cordolo_parete";
                    descrizione = "connessione a scorrimento cordolo di solaio su parete";
                    opt_arr = new string[3];
                    opt_arr[0] = "barre filettate";
                    opt_arr[1] = "viti a taglio/trazione";
                    opt_arr[2] = "viti a X";
                    opt = 1;
                    numero = 6;
                    break;
            }

        }

        /// <summary>
        /// Scans the option labels for "alu start", ignoring case, and when found replaces that
        /// label.
        /// </summary>
        public void check_opt_arr()
        {
            if (opt_arr == null) return;
            if (opt_arr.Length < 1) return;
            for (int j = 0; j < opt_arr.Length; j++)
            {
                // The comparison ignores case but not spacing, so "Alu Start" is replaced while
                // "alustart" is not. The new label "CORDOLO MET." is recognised by
                // opt_arr_is_cord_met.
                if (opt_arr[j].ToLower() == "alu start")
                {
                    opt_arr[j] = "CORDOLO MET.";
                }
            }
        }
        /// <summary>
        /// True when the selected label, in lowercase, starts with "cord" and contains "met".
        /// "CORD.METALLICO" and "CORDOLO MET." both qualify, "angolari a taglio" does not, and an
        /// opt at or past the end of opt_arr gives false.
        /// </summary>
        public bool opt_arr_is_cord_met()
        {
            if (opt_arr == null) return false;
            if (opt >= opt_arr.Length) return false;
            string a = opt_arr[opt].ToLower();
            if (a.StartsWith("cord") && a.Contains("met")) return true;
            else return false;
        }

        /// <summary>
        /// There is no exception handling here, so a failure reaches the caller; clXLAM.xml_read
        /// catches it. Missing attributes keep the values from the constructor's preset.
        /// </summary>
        public void xml_read(System.Xml.XmlNode xNode)
        {
            if (xNode.Attributes.GetNamedItem("num") != null) numero = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("num").Value);
            if (xNode.Attributes.GetNamedItem("nome") != null) nome = xNode.Attributes.GetNamedItem("nome").Value;
            if (xNode.Attributes.GetNamedItem("descr") != null) descrizione = xNode.Attributes.GetNamedItem("descr").Value;
            if (xNode.Attributes.GetNamedItem("tag") != null) tag = xNode.Attributes.GetNamedItem("tag").Value;

            if (xNode.Attributes.GetNamedItem("opt") != null) opt = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("opt").Value);
            // A present attribute fully replaces the preset labels; an empty value gives a single
            // empty label.
            if (xNode.Attributes.GetNamedItem("opt_arr") != null) opt_arr = xNode.Attributes.GetNamedItem("opt_arr").Value.Split('|');
            if (xNode.Attributes.GetNamedItem("pmax") != null) passo_max = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("pmax").Value);
            if (xNode.Attributes.GetNamedItem("nea") != null) num_elemento_archivio = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("nea").Value);

            if (xNode.Attributes.GetNamedItem("disp") != null) disposizione = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("disp").Value);
            if (xNode.Attributes.GetNamedItem("cn1") != null) connettore1_num = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("cn1").Value);
            if (xNode.Attributes.GetNamedItem("cn2") != null) connettore2_num = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("cn2").Value);
            if (xNode.Attributes.GetNamedItem("ancnum") != null) ancoraggio_num = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("ancnum").Value);
            if (xNode.Attributes.GetNamedItem("chiodatura") != null) chiodatura = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("chiodatura").Value);
            if (xNode.Attributes.GetNamedItem("cfsvrmin") != null) coeff_sovrares_min = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("cfsvrmin").Value);
            if (xNode.Attributes.GetNamedItem("ancoranti_num") != null) ancoranti_num = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("ancoranti_num").Value);
            if (xNode.Attributes.GetNamedItem("bel") != null) b_elemento = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("bel").Value);
            if (xNode.Attributes.GetNamedItem("dmb") != null) dist_min_bordo = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("dmb").Value);
            if (xNode.Attributes.GetNamedItem("descr_conn") != null) descrizione_connessione = xNode.Attributes.GetNamedItem("descr_conn").Value;
            if (xNode.Attributes.GetNamedItem("descr_anc") != null) descrizione_ancoraggio = xNode.Attributes.GetNamedItem("descr_anc").Value;
            
            
            
    


           

            // This has to run after opt_arr has been read, so that labels loaded from the file are
            // the ones relabelled.
            this.check_opt_arr();
        }
        /// <summary>
        /// Writes the same short names that xml_read reads, such as pmax, nea, disp, cn1 and cn2.
        /// The Vrk values, the csic values and ListElementi_x_tratto are not written, and xNode
        /// must be an XmlElement.
        /// </summary>
        public void xml_write(System.Xml.XmlNode xNode)
        {
            if (xNode == null) return;
            ((System.Xml.XmlElement)xNode).SetAttribute("num", numero.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("nome", nome);
            ((System.Xml.XmlElement)xNode).SetAttribute("descr", descrizione);
            ((System.Xml.XmlElement)xNode).SetAttribute("tag", tag);

            ((System.Xml.XmlElement)xNode).SetAttribute("opt", opt.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("opt_arr", clFunctionsGen.Array_to_string(opt_arr, "string", "|", 1));
            ((System.Xml.XmlElement)xNode).SetAttribute("pmax", passo_max.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("nea", num_elemento_archivio.ToString());

            ((System.Xml.XmlElement)xNode).SetAttribute("disp", disposizione.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("cn1", connettore1_num.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("cn2", connettore2_num.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("ancnum", ancoraggio_num.ToString());            
            ((System.Xml.XmlElement)xNode).SetAttribute("chiodatura", chiodatura.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("cfsvrmin", coeff_sovrares_min.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("ancoranti_num", ancoranti_num.ToString());                              
            ((System.Xml.XmlElement)xNode).SetAttribute("bel", b_elemento.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("dmb", dist_min_bordo.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("descr_conn", descrizione_connessione);
            ((System.Xml.XmlElement)xNode).SetAttribute("descr_anc", descrizione_ancoraggio);
        } // Fine xml_write
    }
}
