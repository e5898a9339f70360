/*
 * Declares the state of a clUnione object with its defaults and fills it from an XML element in
 * xml_read. The reader first takes scalar values from the element's attributes, each in its own
 * guarded block. It then builds child objects from fixed child-element paths, handing each child
 * node to that object's own xml_read, and finally reads the text children, the status values and
 * the Fuoco element. A counter x advances after each block and appears in the error messages, so a
 * failing step can be located. Most attributes are optional: when one is absent, its field keeps
 * its declared default or the value from an earlier load, except where the code sets a fallback.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;


namespace ixraVel
{
    public partial class clUnione
    {

        /// <summary>
        /// Defaults to 2, but xml_read sets it to 1 when the element has no Norma attribute, so an
        /// element written without it loads as 1, not 2.
        /// </summary>
        public int Norma = 2;
        /// <summary>
        /// Three labels kept next to Norma; xml_read neither reads nor changes them.
        /// </summary>
        public string[] NOrme = new string[] { "EC5", "DM 14/01/2008", "NTC 2018" };


        /// <summary>
        /// Overwritten from the numero attribute when present; otherwise stays 1 or keeps the value
        /// from an earlier load.
        /// </summary>
        public int numero = 1;
        public string descrizione = "";
        public string tipo = "";
        /// <summary>
        /// xml_read clears it to an empty string when the loaded value equals tipo, so an empty
        /// tipo2 can mean either absent or the same as tipo.
        /// </summary>
        public string tipo2 = "";
        public string tipo3 = "";
        public string tag = "";
        /// <summary>
        /// Filled from the attribute cap_tipo_u, whose name differs from the field's.
        /// </summary>
        public string capriata_tipo_unione = "";
        /// <summary>
        /// Starts at -1 and is not assigned by xml_read.
        /// </summary>
        public int nmsgmax = -1;
        public string default_Vis3D_render = "";        


        public string prescrizioni = "";
        public string note = "";
        public string appunti = "";


        /// <summary>
        /// Each entry is a string array; xml_read does not touch this list, so it keeps whatever it
        /// held before the call.
        /// </summary>
        public List<string[]> ExtraData = new List<string[]>();

        public string DirFiles = "";


        public int explode2D = 1;


        public int piastre_esposizione_fori = 1;

        public string scheda_nodo_tipo = "";

        public int stampa_dxf_tavole = 1;



        /// <summary>
        /// Parsed as a double from scala_disegno; stays 1 when the attribute is absent or its
        /// conversion throws.
        /// </summary>
        public double scala_disegno = 1;

        /// <summary>
        /// Keeps 1 when the element has no gRd attribute or when its conversion throws.
        /// </summary>
        public double gRd = 1;



        /// <summary>
        /// duttilita_richiesta defaults to 2 and duttilita_calcolata to -1; each is replaced from
        /// the attribute of the same name when present.
        /// </summary>
        public int duttilita_richiesta = 2;
        public int duttilita_calcolata = -1;

        /// <summary>
        /// Status fields start at -1. xml_read sets status_verifica, status_verifica_dist,
        /// status_verifica_dist_fori_piastre and status_verifica_dutt from the file;
        /// status_verifica_str and status_verifica_sovrres are not assigned there.
        /// </summary>
        public int status_verifica = -1;
        public int status_verifica_str = -1;
        public int status_verifica_dist = -1;
        public int status_verifica_dist_fori_piastre = -1;
        public int status_verifica_dutt = -1;
        public int status_verifica_sovrres = -1;

        /// <summary>
        /// Unlike the int status fields above, these are doubles; xml_read assigns only
        /// status_verifica_csic, from the svc attribute of status_verifiche.
        /// </summary>
        public double status_verifica_csic = -1;
        public double status_verifica_csic_sism = -1;
        public double status_verifica_piastre = -1;

        public string gruppo = "";

        public int stampa_relazione = 1;
        /// <summary>
        /// xml_read resets a negative loaded value to 1, while 0 and positive values are kept.
        /// </summary>
        public int stampa_num_max_verifiche = 1;

        public int carichi_CDS_auto = 1;
        public int carichi_tipo = 1;
        /// <summary>
        /// Default 30, loaded from the attribute cnsnmax; a negative loaded value is reset to 30,
        /// so -5 loads as 30 while 0 stays 0.
        /// </summary>
        public int carichi_nodo_stampa_num_max = 30;
        public string nodo_cds = "";
        public string[] carichi_tipi = { "nodo", "aste" };

        /// <summary>
        /// Six flags. xml_read accepts a loaded array only if it has exactly 6 entries and
        /// otherwise restores six ones, so indexes 0 to 5 stay valid after a load.
        /// </summary>
        public int[] Carichi_opt_verifica_show = { 1, 1, 1, 1, 1, 1 };

        /// <summary>
        /// Five labels, not touched by xml_read.
        /// </summary>
        public string[] Acciai_saldature = { "S235", "S275", "S355", "S420", "S460" };

        /// <summary>
        /// xml_read appends to this list without clearing it, so a second call on the same object
        /// adds the file's items after the existing ones.
        /// </summary>
        public List<clTrave> travi = new List<clTrave>();

        /// <summary>
        /// piastre, bulloni, scarpe and asteCA are appended to by xml_read without clearing;
        /// blocchiPiastre is cleared first.
        /// </summary>
        public List<clPiastra> piastre = new List<clPiastra>();
        /// <summary>
        /// Filled from connettori/connettore elements, not from a path named after this field.
        /// </summary>
        public List<clConnettore> bulloni = new List<clConnettore>();
        public List<clScarpa> scarpe = new List<clScarpa>();
        public List<clBloccoPiastre> blocchiPiastre = new List<clBloccoPiastre>();
        public List<clAstaCA> asteCA = new List<clAstaCA>();

        /// <summary>
        /// Cleared at the start of its loading step, so after xml_read it holds only the loaded
        /// carico items.
        /// </summary>
        public List<clCarico> carichiNodo = new List<clCarico>();

        /// <summary>
        /// sherpas and aste_acciaio are appended to by xml_read; aste_gen is replaced with a new
        /// list before loading.
        /// </summary>
        public List<clSherpa> sherpas = new List<clSherpa>();
        public List<clAstaAcciaio> aste_acciaio = new List<clAstaAcciaio>();
        public List<clAstaGen> aste_gen = new List<clAstaGen>();

        /// <summary>
        /// Not read by xml_read.
        /// </summary>
        public List<clTrave> travi_extra = new List<clTrave>();

        /// <summary>
        /// Three-element arrays filled with zeros at creation; xml_read does not assign them.
        /// </summary>
        public double[] Pcar0 = new double[3];
        public double[] Pcar1 = new double[3];

        /// <summary>
        /// Default 0.6, replaced by the double parsed from rid_cls_sisma when present.
        /// </summary>
        public double rid_cls_sisma = 0.6;


        public int rifollam_alfa_min = 1;


        /// <summary>
        /// Merged on load rather than replaced: entries already present stay, and xml_read either
        /// refills an entry returned for a parametro tag or appends a new one.
        /// </summary>
        public List<clParametro> Parametri = new List<clParametro>();


        /// <summary>
        /// Default 3, replaced from classe_servizio when present.
        /// </summary>
        public int classe_servizio = 3;



        /// <summary>
        /// xml_read leaves FC and gammaS unchanged, so they keep 1 and 1.25 or any value assigned
        /// before the call.
        /// </summary>
        public double FC = 1;
        public double gammaS = 1.25;

        /// <summary>
        /// Default 0.8; a beta_cicl_sism value whose conversion throws is ignored, with no message.
        /// </summary>
        public double beta_cicl_sism = 0.8;

        public int ParDis_hatchTravi = 1;

        /// <summary>
        /// Default "VISW"; xml_read does not assign it.
        /// </summary>
        public string Vis3D = "VISW";

        /// <summary>
        /// Each entry is a double array; xml_read does not assign this list.
        /// </summary>
        public List<double[]> Transformations = new List<double[]>();

        /// <summary>
        /// Cleared at the start of its loading step, so it holds only the loaded BloccoAncoraggio
        /// items.
        /// </summary>
        public List<clBloccoAncoraggio> BlocchiAncoraggio = new List<clBloccoAncoraggio>();

        public XmlDocument XmlDoc = new XmlDocument();

        //--------------------------

       
        public void xml_read(XmlNode xN)
        {

            // Reused scratch string: it holds each parametro tag while Parametri is searched, and
            // later the stampa attribute values of note and prescrizioni.
            string stag = "";

            // Step counter shown in every error message. It starts at 0 and is incremented after
            // each block, so the number identifies the block: 0 for numero, 7 for the first Norma
            // read, 17 for gRd.
            int x = 0;
            // Holds each optional child element in turn (note, prescrizioni, appunti,
            // status_verifiche, Fuoco) and is checked for null before use.
            XmlNode xlt;

            //numero
            x = 0;
            // Pattern for the attribute blocks: a missing attribute leaves the field unchanged. A
            // conversion that throws shows a message box and skips the assignment, so the field
            // keeps its previous value and reading goes on with the next block.
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception e)
                {
                    // The message shows x, here 0, plus the exception text; the method then
                    // continues, so one load can raise several message boxes one after another.
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            // The counter advances outside the if, so absent attributes still use up a step
            // number.
            x++;
            
            
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            //nome
            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                try
                {
                    nome = xN.Attributes.GetNamedItem("nome").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            //tag colonna
            if (xN.Attributes.GetNamedItem("tag") != null)
            {
                try
                {
                    // Unlike numero, failures here are swallowed with no message, as in the later
                    // blocks for default_Vis3D_render, capriata_num, cap_tipo_u, LC, tipo2, tipo3,
                    // beta_cicl_sism and the F_ attributes.
                    tag = xN.Attributes.GetNamedItem("tag").Value;
                }
                catch (Exception)
                {
                }
            }
            x++;
            if (xN.Attributes.GetNamedItem("default_Vis3D_render") != null)
            {
                try
                {
                    default_Vis3D_render = xN.Attributes.GetNamedItem("default_Vis3D_render").Value;
                }
                catch (Exception)
                {
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("capriata_num") != null)
            {
                try
                {
                    capriata_num = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("capriata_num").Value);
                }
                catch (Exception)
                {
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("cap_tipo_u") != null)
            {
                try
                {
                    capriata_tipo_unione = xN.Attributes.GetNamedItem("cap_tipo_u").Value;
                }
                catch (Exception)
                {
                }
            }
            x++;

            
            
            if (xN.Attributes.GetNamedItem("Norma") != null)
            {
                try
                {
                    // When the attribute is present it replaces Norma; when absent, the else
                    // branch sets 1 rather than leaving the field's default of 2.
                    Norma = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Norma").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            else
            {
                // Example: an element without Norma loads as 1 even on a fresh object whose Norma
                // started at 2.
                Norma = 1;
            }
            x++;



            if (xN.Attributes.GetNamedItem("col2018") != null)
            {
                try
                {
                    // The attribute col2018 fills colonna2018; the two names differ.
                    colonna2018 = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("col2018").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("gM_sism_2018") != null)
            {
                try
                {
                    gM_sism_2018 = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("gM_sism_2018").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;
            // Must follow the gM_sism_2018 block. When gM_sism_2018_opt is absent, gM_sism_2018
            // becomes 1 whatever was just read, so gM_sism_2018="3" without gM_sism_2018_opt loads
            // as 1.
            if (xN.Attributes.GetNamedItem("gM_sism_2018_opt") == null)
            {
                gM_sism_2018 = 1;
            }
            // The counter advances here as well, so this check also uses a step number even though
            // it shows no message.
            x++;

            if (xN.Attributes.GetNamedItem("LC") != null)
            {
                try
                {
                    LC = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("LC").Value);
                }
                catch (Exception)
                {
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("FC_espl") != null)
            {
                try
                {
                    FC_espl = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("FC_espl").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            

            //tipo colonna
            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                try
                {
                    // Read before tipo2 because the tipo2 block compares against this value.
                    tipo = xN.Attributes.GetNamedItem("tipo").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            //tipo2 colonna
            if (xN.Attributes.GetNamedItem("tipo2") != null)
            {
                try
                {
                    tipo2 = xN.Attributes.GetNamedItem("tipo2").Value;
                    // Example: tipo "X" with tipo2 "X" leaves tipo2 empty, while tipo2 "Y" is
                    // kept. If tipo was absent, tipo2 is compared with tipo's earlier value.
                    if (tipo2 == tipo)
                    {
                        tipo2 = "";
                    }

                }
                catch (Exception)
                {
                }
            }
            x++;

            //tipo3 colonna
            if (xN.Attributes.GetNamedItem("tipo3") != null)
            {
                try
                {
                    tipo3 = xN.Attributes.GetNamedItem("tipo3").Value;
                }
                catch (Exception)
                {
                }
            }
            x++;

            //versione
            if (xN.Attributes.GetNamedItem("versione") != null)
            {
                try
                {
                    // Parsed as an int; a conversion that throws shows step 16 in its message.
                    versione = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("versione").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("gRd") != null)
            {
                // The value is parsed as a double and stored in the double gRd.
                try
                {
                    gRd = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gRd").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("beta_cicl_sism") != null)
            {
                try
                {
                    beta_cicl_sism = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("beta_cicl_sism").Value);
                }
                catch (Exception)
                {
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("duttilita_richiesta") != null)
            {
                try
                {
                    duttilita_richiesta = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("duttilita_richiesta").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("duttilita_calcolata") != null)
            {
                try
                {
                    duttilita_calcolata = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("duttilita_calcolata").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("scheda_nodo_tipo") != null)
            {
                try
                {
                    scheda_nodo_tipo = xN.Attributes.GetNamedItem("scheda_nodo_tipo").Value;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("scala_disegno") != null)
            {
                try
                {
                    scala_disegno = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("scala_disegno").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("stampa_dxf_tavole") != null)
            {
                try
                {
                    stampa_dxf_tavole = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampa_dxf_tavole").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("stampa_relazione") != null)
            {
                try
                {
                    stampa_relazione = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampa_relazione").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("stampa_num_max_verifiche") != null)
            {
                try
                {
                    stampa_num_max_verifiche = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampa_num_max_verifiche").Value);
                    // Negative counts fall back to 1, while 0 and positive values are kept; for
                    // example -3 loads as 1.
                    if (stampa_num_max_verifiche < 0)
                    {
                        stampa_num_max_verifiche = 1;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("cnsnmax") != null)
            {
                try
                {
                    carichi_nodo_stampa_num_max = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("cnsnmax").Value);
                    // Same guard as above, with the fallback 30 instead of 1.
                    if (carichi_nodo_stampa_num_max < 0)
                    {
                        carichi_nodo_stampa_num_max = 30;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;


            if (xN.Attributes.GetNamedItem("carichi_CDS_auto") != null)
            {
                try
                {
                    carichi_CDS_auto = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carichi_CDS_auto").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;
            if (xN.Attributes.GetNamedItem("carichi_nodo_show") != null)
            {
                try
                {
                    carichi_nodo_show = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carichi_nodo_show").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("carichi_nodo_stampa") != null)
            {
                try
                {
                    carichi_nodo_stampa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carichi_nodo_stampa").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("carichi_tipo") != null)
            {
                try
                {
                    carichi_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carichi_tipo").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;
            if (xN.Attributes.GetNamedItem("nodo_cds") != null)
            {
                // Copied without a try block or conversion, and only when the attribute is
                // present.
                nodo_cds = xN.Attributes.GetNamedItem("nodo_cds").Value;
            }
            x++;

            if (xN.Attributes.GetNamedItem("idurata_carico_min") != null)
            {
                try
                {
                    idurata_carico_min = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("idurata_carico_min").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            
            if (xN.Attributes.GetNamedItem("rid_cls_sisma") != null)
            {
                try
                {
                    rid_cls_sisma = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("rid_cls_sisma").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("Kser") != null)
            {
                try
                {
                    // Kser and kmod below are both parsed as doubles.
                    Kser = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Kser").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("kmod") != null)
            {
                try
                {
                    kmod = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("kmod").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("rifollam_alfa_min") != null)
            {
                try
                {
                    rifollam_alfa_min = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("rifollam_alfa_min").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;
            

            if (xN.Attributes.GetNamedItem("classe_servizio") != null)
            {
                try
                {
                    classe_servizio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("classe_servizio").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            // Reads the Norma attribute a second time. When present it is parsed into Norma again;
            // when absent, Norma keeps what the first block set, including the fallback 1.
            if (xN.Attributes.GetNamedItem("Norma") != null)
            {
                try
                {
                    Norma = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Norma").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("combinazione_tipo") != null)
            {
                try
                {
                    combinazione_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("combinazione_tipo").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;
            if (xN.Attributes.GetNamedItem("piastre_verifica_dist_max") != null)
            {
                try
                {
                    piastre_verifica_dist_max = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("piastre_verifica_dist_max").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("piastre_esposizione_fori") != null)
            {
                try
                {
                    piastre_esposizione_fori = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("piastre_esposizione_fori").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("ParDis_hatchTravi") != null)
            {
                try
                {
                    ParDis_hatchTravi = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("ParDis_hatchTravi").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;






            /// Travi
            clTrave cTrave = null;
            string str = "";

            // Child loading: for each matching element a new object is added to the list and then
            // filled by its own xml_read. No try surrounds these loops, so an exception in a
            // child's reader leaves xml_read, with the partly read child already in the list and
            // the later steps not run.
            foreach (XmlNode n in xN.SelectNodes("travi/trave"))
            {
                cTrave = new clTrave();
                travi.Add(cTrave);
                cTrave.xml_read(n);
            }
            x++;

            /// Aste
            clAstaGen cAstaGen;

            /// Aste CA
            clAstaCA cAstaCA = null;

            // Paths are XPath relative to xN and match names case-sensitively, so an element
            // spelled differently from asteCA/AstaCA is not loaded and the list keeps what it
            // held.
            foreach (XmlNode n in xN.SelectNodes("asteCA/AstaCA"))
            {
                cAstaCA = new clAstaCA();
                asteCA.Add(cAstaCA);
                cAstaCA.xml_read(n);
            }
            x++;

            /// Aste Acciaio
            clAstaAcciaio cAstaAcciaio = null;

            foreach (XmlNode n in xN.SelectNodes("aste_acciaio/AstaAcciaio"))
            {
                cAstaAcciaio = new clAstaAcciaio();
                aste_acciaio.Add(cAstaAcciaio);
                cAstaAcciaio.xml_read(n);
            }
            x++;


            // aste_gen is replaced by a new empty list before loading, so earlier items are
            // dropped, whereas travi, asteCA and aste_acciaio are appended to.
            aste_gen = new List<clAstaGen>();
            foreach (XmlNode n in xN.SelectNodes("aste_gen/AstaGen"))
            {
                cAstaGen = new clAstaGen();
                aste_gen.Add(cAstaGen);
                cAstaGen.xml_read(n);
            }
            x++;

            // Cleared before its loop, so the list holds only this element's carico children.
            carichiNodo.Clear();



            /// Carichi Nodo
            clCarico cCarico = null;
            foreach (XmlNode n in xN.SelectNodes("carichiNodo/carico"))
            {
                cCarico = new clCarico();
                carichiNodo.Add(cCarico);
                cCarico.xml_read(n);
            }

            x++;
            if (xN.Attributes.GetNamedItem("Carichi_opt_verifica_show") != null)
            {
                try
                {
                    // The string is passed to Array_int_from_str with '|' as separator.
                    str = xN.Attributes.GetNamedItem("Carichi_opt_verifica_show").Value;
                    Carichi_opt_verifica_show = clFunctionsGen.Array_int_from_str(str, new char[] { '|' }, false);
                    // Any result whose length is not exactly 6, for example 5 entries, is replaced
                    // by six ones. A throw inside the try instead keeps the previous array and
                    // shows a message with step 48.
                    if (Carichi_opt_verifica_show.Length != 6)
                    {
                        Carichi_opt_verifica_show = new int[] { 1, 1, 1, 1, 1, 1 };
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;











            /// Piastre
            clPiastra cPiastra = null;

            foreach (XmlNode n in xN.SelectNodes("piastre/piastra"))
            {
                cPiastra = new clPiastra();
                piastre.Add(cPiastra);
                cPiastra.xml_read(n);
            }
            x++;


            

            /// Scarpe
            clScarpa cScarpa = null;
            foreach (XmlNode n in xN.SelectNodes("scarpe/scarpa"))
            {
                cScarpa = new clScarpa();
                scarpe.Add(cScarpa);
                cScarpa.xml_read(n);
            }
            x++;

            /// Sherpe
            clSherpa cSherpa = null;
            foreach (XmlNode n in xN.SelectNodes("sherpas/sherpa"))
            {
                cSherpa = new clSherpa();
                sherpas.Add(cSherpa);
                cSherpa.xml_read(n);
            }
            x++;

            /// Bulloni
            clConnettore cConnettore;

            // Elements under connettori/connettore go into bulloni, which is not cleared first.
            foreach (XmlNode n in xN.SelectNodes("connettori/connettore"))
            {
                cConnettore = new clConnettore();
                bulloni.Add(cConnettore);
                cConnettore.xml_read(n);
            }
            x++;



            /// BlocchiPiastre
            clBloccoPiastre cBloccoPiastre;

            // Cleared before loading, unlike piastre, scarpe and sherpas above.
            blocchiPiastre.Clear();

            foreach (XmlNode n in xN.SelectNodes("blocchiPiastre/BloccoPiastre"))
            {
                cBloccoPiastre = new clBloccoPiastre();
                blocchiPiastre.Add(cBloccoPiastre);
                cBloccoPiastre.xml_read(n);
            }
            x++;





            clBloccoAncoraggio cBloccoAn;

            BlocchiAncoraggio.Clear();
            foreach (XmlNode n in xN.SelectNodes("BlocchiAncoraggio/BloccoAncoraggio"))
            {
                cBloccoAn = new clBloccoAncoraggio();
                BlocchiAncoraggio.Add(cBloccoAn);
                cBloccoAn.xml_read(n);
            }
            x++;




            clParametro cParametro;
            
            // For each parametro element, func_Find_parametro is called with the tag and
            // Parametri. A non-null result is refilled in place; on null, a new clParametro is
            // appended and then filled.
            foreach (XmlNode n in xN.SelectNodes("Parametri/parametro"))
            {
                // Reset on each pass, so a parametro without a tag is looked up with an empty tag
                // rather than with the previous element's tag.
                stag = "";
                if (n.Attributes.GetNamedItem("tag") != null)
                {
                    stag = n.Attributes.GetNamedItem("tag").Value;
                }

                cParametro = clFunctionsGen.func_Find_parametro(stag, ref Parametri);
                if (cParametro == null)
                {
                    cParametro = new clParametro();
                    Parametri.Add(cParametro);
                }
                // Called after the append, so a new object is already in Parametri while it reads
                // itself.
                cParametro.xml_read(n);
            }




            // This value can be overwritten below by the sv attribute of the status_verifiche
            // child, which is read later.
            if (xN.Attributes.GetNamedItem("status_verifica") != null)
            {
                try
                {
                    status_verifica = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("status_verifica").Value);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati unione.\n Errore in fase di lettura.\n" + x.ToString() + "\n" + e.Message);
                }
            }
            x++;


            // The note text comes from InnerText. Its stampa attribute is converted outside any
            // try, so a conversion that throws leaves xml_read.
            xlt = xN.SelectSingleNode("note");

            if (xlt !=null)
            {
                note = xlt.InnerText;
                if (xlt.Attributes.GetNamedItem("stampa") != null)
                {
                    stag = xlt.Attributes.GetNamedItem("stampa").Value;
                    note_stampa = clFunctionsGen.func_converti_string_to_int(stag);
                }
            }

            // Same handling as note, with the stampa value going to prescrizioni_stampa.
            xlt = xN.SelectSingleNode("prescrizioni");

            if (xlt != null)
            {
                prescrizioni = xlt.InnerText;
                if (xlt.Attributes.GetNamedItem("stampa") != null)
                {
                    stag = xlt.Attributes.GetNamedItem("stampa").Value;
                    prescrizioni_stampa = clFunctionsGen.func_converti_string_to_int(stag);
                }
            }

            // appunti takes only its text; no stampa attribute is read for it.
            xlt = xN.SelectSingleNode("appunti");

            if (xlt != null)
            {
                appunti = xlt.InnerText;
            }

            // All five status reads share one try with an empty catch. If one conversion throws,
            // the reads before it keep their new values and those after it are skipped, with no
            // message; for example a bad svd keeps sv and svc but leaves status_verifica_dutt and
            // status_verifica_dist_fori_piastre unchanged.
            xlt = xN.SelectSingleNode("status_verifiche");
            if (xlt != null)
            {
                try
                {
                    if (xlt.Attributes.GetNamedItem("sv") != null)
                    {
                        status_verifica = clFunctionsGen.func_converti_string_to_int(xlt.Attributes.GetNamedItem("sv").Value);
                    }
                    if (xlt.Attributes.GetNamedItem("svc") != null)
                    {
                        // svc is parsed as a double to match its double field; the other status
                        // values are ints.
                        status_verifica_csic = clFunctionsGen.func_converti_string_to_db(xlt.Attributes.GetNamedItem("svc").Value);
                    }
                    if (xlt.Attributes.GetNamedItem("svd") != null)
                    {
                        status_verifica_dist = clFunctionsGen.func_converti_string_to_int(xlt.Attributes.GetNamedItem("svd").Value);
                    }
                    if (xlt.Attributes.GetNamedItem("svdu") != null)
                    {
                        status_verifica_dutt = clFunctionsGen.func_converti_string_to_int(xlt.Attributes.GetNamedItem("svdu").Value);
                    }
                    if (xlt.Attributes.GetNamedItem("svdp") != null)
                    {
                        status_verifica_dist_fori_piastre = clFunctionsGen.func_converti_string_to_int(xlt.Attributes.GetNamedItem("svdp").Value);
                    }
                }                
                catch
                {

                }

            }

            // The F_ attributes fill fuoco_verifica_opt and fuoco_show as ints and fuoco_tf as a
            // double; failed conversions are ignored silently.
            if (xN.Attributes.GetNamedItem("F_vo") != null)
            {
                try
                {
                    fuoco_verifica_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("F_vo").Value);
                }
                catch (Exception)
                {
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("F_sh") != null)
            {
                try
                {
                    fuoco_show = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("F_sh").Value);
                }
                catch (Exception)
                {
                }
            }
            x++;

            if (xN.Attributes.GetNamedItem("F_tf") != null)
            {
                try
                {
                    fuoco_tf = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("F_tf").Value);
                }
                catch (Exception)
                {
                }
            }
            x++;

            // Reuses the existing Fuoco object when there is one, creates it only when null, and
            // then reads into it. Without the element, Fuoco is left as it was, possibly null.
            xlt = xN.SelectSingleNode("Fuoco");
                if (xlt != null)
                {
                    if (Fuoco == null)
                    {
                        Fuoco = new clFuoco();
                    }
                    Fuoco.xml_read(xlt);
                }


        }
    }
}
