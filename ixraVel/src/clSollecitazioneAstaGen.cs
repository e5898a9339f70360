/*
 * Stores the values Fx, Fy, Fz, Mx, My and Mz of one member at a set of sections as parallel
 * arrays, together with units, a combination type and print and active flags, and writes them to
 * or reads them from one XML element. inizializza sets the section count and gives classe_sezioni
 * and the six Fx..Mz arrays that length; progressive and the stress and coefficient arrays are not
 * resized. xml_write and xml_read store scalars as attribute text and arrays as '|'-separated
 * strings. combinazione_tipo indexes combinazione_tipi on both sides, so its value must stay
 * within 0 to 2.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
    /// <summary>
    /// classe per gesitone delle sollecitazioni di cui si ha il profilo nel dominio dell'asta
    /// </summary>
    public class clSollecitazioneAstaGen
    {
        public string descrizione = "";
        public string nome;
        public int numero;
        /// <summary>
        /// The default of three sections matches the length of every array below; inizializza falls
        /// back to this count when asked for fewer than one section.
        /// </summary>
        public int num_sezioni = 3;
        /// <summary>
        /// Three default entries, one per default section; neither inizializza nor the XML routines
        /// change this array.
        /// </summary>
        public double[] progressive = new double[] { 0,-0.5,-1 };
        public int[] classe_sezioni = new int[3]; //0: statico esterno, diversi per valori diversi
        public string tag = "";
        public string UM = "kN";
        public string UMm = "kNm";
        public string[] combinazione_tipi = new string[] { "SLU fondam.", "SLE", "eccez./sisma" };
        /// <summary>
        /// xml_write and xml_read use this value as an index into combinazione_tipi, so only 0, 1
        /// and 2 are valid, and any other value makes the lookup throw.
        /// </summary>
        public int combinazione_tipo;//0: fondamentale slu, 1:sle, 2: eccezionale/sisma
        public double[] Fz = new double[3];
        public double[] Fx = new double[3];
        public double[] Fy = new double[3];
        public double[] Mx = new double[3];
        public double[] My = new double[3];
        public double[] Mz = new double[3];

        /// <summary>
        /// These stress arrays and the g, beta and psi arrays below keep their three elements
        /// through inizializza and are neither written nor read as XML.
        /// </summary>
        public double[] sigx_sup = new double[3];
        public double[] sigx_inf = new double[3];
        public double[] sigy_sup = new double[3];
        public double[] sigy_inf = new double[3];

        public double[] g_x = new double[3];
        public double[] g_y = new double[3];
        public double[] beta_x = new double[3];
        public double[] beta_y = new double[3];
        public double[] psi_x = new double[3];
        public double[] psi_y = new double[3];

        /// <summary>
        /// stampa and attiva are integer flags, stored and restored through XML as their numeric
        /// text.
        /// </summary>
        public int stampa = 1;
        public int attiva = 1;

        /// <summary>
        /// inizializza vettori a varie lunghezze
        /// </summary>
        /// <param name="nsez"></param>
        public void inizializza(int nsez)
        {
            // Fallback order: a count below 1 takes num_sezioni, and if that is also below 1, 3.
            // Example: inizializza(0) with num_sezioni 5 gives five-element arrays, and
            // inizializza(-2) with num_sezioni 0 gives three.
            if (nsez < 1)
                nsez = num_sezioni;

            if (nsez < 1)
                nsez = 3;

            // num_sezioni is updated together with the arrays, so after this call it states their
            // length.
            num_sezioni = nsez;

            // All seven arrays are replaced by zero-filled ones, so earlier values are lost.
            classe_sezioni = new int[nsez];
            Fz = new double[nsez];
            Fx = new double[nsez];
            Fy = new double[nsez];
            Mx = new double[nsez];
            My = new double[nsez];
            Mz = new double[nsez];
        }
        #region routine fondamentali per scrittura e lettura XML
        /// <summary>
        /// genera un "nodo" XML contenente tutte le informazioni principali dell'oggetto
        /// </summary>
        /// <param name="xDoc">oggetto XMLDocument cui il nodo verrà assegnato</param>
        /// <returns>nodo generato</returns>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // The returned element is not appended to xDoc, so the caller has to place it.
            XmlNode xN_res = xDoc.CreateElement("SollecitazioneAstaGen");//Creo l'elemento radice. Occorre passare il riferimento allo XML document            
            //un metodo alternativo è nodeRadice = xDoc.DocumentElement
            //CreateElement restituisce come tipo XmlNode fortemente tipizzato. Occorre fare un cast ad XmlElement se si vogliono impostare gli ATTRIBUTI.
            //se non si imposta il radice sono comunque State scritti gli elementi figli...

            ((XmlElement)xN_res).SetAttribute("numero", this.numero.ToString());//numero assegnato
            ((XmlElement)xN_res).SetAttribute("descrizione", this.descrizione);//descrizione
            ((XmlElement)xN_res).SetAttribute("nome", this.nome);//nome
            ((XmlElement)xN_res).SetAttribute("UM", this.UM);//UM
            ((XmlElement)xN_res).SetAttribute("UMm", this.UMm);//UMm
            ((XmlElement)xN_res).SetAttribute("combinazione_tipo", this.combinazione_tipo.ToString());//tipo di combinazione
            ((XmlElement)xN_res).SetAttribute("combinazione_tipo_str", this.combinazione_tipi[this.combinazione_tipo]);//tipo di combinazione: stringa corrispondente
            ((XmlElement)xN_res).SetAttribute("Fx", clFunctionsGen.Array_to_string(this.Fx, "db", "|", 1));//salva Fx
            ((XmlElement)xN_res).SetAttribute("Fy", clFunctionsGen.Array_to_string(this.Fy, "db", "|", 1));//salva Fy
            ((XmlElement)xN_res).SetAttribute("Fz", clFunctionsGen.Array_to_string(this.Fz, "db", "|", 1));//salva Fz
            ((XmlElement)xN_res).SetAttribute("Mx", clFunctionsGen.Array_to_string(this.Mx, "db", "|", 1));//salva Mx
            ((XmlElement)xN_res).SetAttribute("My", clFunctionsGen.Array_to_string(this.My, "db", "|", 1));//salva My
            ((XmlElement)xN_res).SetAttribute("Mz", clFunctionsGen.Array_to_string(this.Mz, "db", "|", 1));//salva Mz
            ((XmlElement)xN_res).SetAttribute("stampa", this.stampa.ToString());//stampa
            ((XmlElement)xN_res).SetAttribute("attiva", this.attiva.ToString());//attiva            
            return xN_res;
        }

        /// <summary>
        /// legge tutte le informazioni principali dell'oggetto da un nodo XML specificato
        /// </summary>
        /// <param name="xN">nodo da cui leggere le informazioni</param>
        /// <returns></returns>
        public void xml_read(XmlNode xN)
        {
            // Holds the stored combination name for the consistency check further down.
            string buffer_tmp = "";

            // Each attribute is optional and read in its own try, so a missing one keeps the
            // current value, and a bad one shows a message without stopping the attributes after
            // it.
            if (xN.Attributes.GetNamedItem("numero") != null)
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("descrizione") != null)
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("nome") != null)
                try
                {
                    this.nome = xN.Attributes.GetNamedItem("nome").Value;
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("UM") != null)
                try
                {
                    this.UM = xN.Attributes.GetNamedItem("UM").Value;
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            // A failure on UMm is swallowed with no message, unlike the other attributes here.
            if (xN.Attributes.GetNamedItem("UMm") != null)
                try
                {
                    this.UMm = xN.Attributes.GetNamedItem("UMm").Value;
                }
                catch
                {
                }

            // tag is read when present; xml_write does not write it, so nodes produced by this
            // class leave tag unchanged.
            if (xN.Attributes.GetNamedItem("tag") != null)
                try
                {
                    this.tag = xN.Attributes.GetNamedItem("tag").Value;
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            // combinazione_tipo has to be read before combinazione_tipo_str, because the check
            // below looks up the name at the index just loaded.
            if (xN.Attributes.GetNamedItem("combinazione_tipo") != null)
                try
                {
                    this.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("combinazione_tipo").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("combinazione_tipo_str") != null)
                try
                {
                    buffer_tmp = xN.Attributes.GetNamedItem("combinazione_tipo_str").Value;
                    // A name that differs from the one at that index only brings up a warning, and
                    // the numeric index is kept. An index out of range makes the lookup throw, and
                    // the catch shows the read-error message instead.
                    if (buffer_tmp != this.combinazione_tipi[this.combinazione_tipo])
                        MessageBox.Show("Il tipo di combinazione di carico non congruente con quelli disponibili.\n Verificare il dato");
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            // Each array replaces the current one whole and takes the length of its stored string;
            // num_sezioni and classe_sezioni are not adjusted to match.
            if (xN.Attributes.GetNamedItem("Fz") != null)
                try
                {
                    this.Fz = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Fz").Value, new char[] { '|' }, true);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("Fx") != null)
                try
                {
                    this.Fx = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Fx").Value, new char[] { '|' }, true);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("Fy") != null)
                try
                {
                    this.Fy = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Fy").Value, new char[] { '|' }, true);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("Mx") != null)
                try
                {
                    this.Mx = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Mx").Value, new char[] { '|' }, true);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("My") != null)
                try
                {
                    this.My = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("My").Value, new char[] { '|' }, true);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("Mz") != null)
                try
                {
                    this.Mz = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Mz").Value, new char[] { '|' }, true);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            // The flags use the same integer conversion as numero and combinazione_tipo.
            if (xN.Attributes.GetNamedItem("stampa") != null)
                try
                {
                    this.stampa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampa").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("attiva") != null)
                try
                {
                    this.attiva = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("attiva").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }

        }
        #endregion
    }
}
