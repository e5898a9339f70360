/*
 * Holds one load combination (number, integer type, coefficient array, active flag, tag, minimum
 * characteristic duration and description) and moves it to and from a "combinazione_carico" XML
 * element. xml_write turns each of these fields into an attribute, and xml_read reads the same
 * attributes back. On reading, each attribute is handled on its own: a missing attribute leaves
 * the field at its current value, and a value that fails to convert shows a message box and
 * reading goes on with the next attribute.
 */
using System;
using System.Windows.Forms;

using System.Xml;
using System.Xml.XPath;

namespace velroVia
{
    public class clCombinazioneCarico
    {
        // manca ciclicità comb di carico per calcolo fatica e deformazioni plastiche
        public int numero = 0;
        public int tipo = 0;
        /// <summary>
        /// Three fixed labels; neither XML method writes or reads this array, so only the integer
        /// tipo is persisted.
        /// </summary>
        public string[] tipi = {"SLU", "SISMA" , "SLE" };
        /// <summary>
        /// Starts null and only gets a value from xml_read or from outside code, so it holds no
        /// coefficients until one of them sets it.
        /// </summary>
        public double[] coeff_comb;
        /// <summary>
        /// Kept as an int and written and read as integer text, not as a bool.
        /// </summary>
        public int attiva = 1;
        public string tag = ""; // tag x fisso o variabile
        public int idurata_car_min = 0; // indica la durata caratteristica min
        public string descrizione = "";

        /// <summary>
        /// The document is used only to create the element, and the element is not appended to it,
        /// so the caller must attach the returned node wherever the combination belongs.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // ritorna il nodo xml della classe
            XmlNode xnode;
            string stredd = "";
            
            xnode = xDoc.CreateElement("combinazione_carico");
            
            ((XmlElement)xnode).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)xnode).SetAttribute("descrizione", this.descrizione.ToString());            

            // Coefficients become one pipe-separated string; xml_read splits it with the same '|'
            // separator and the same trailing 1, so the two calls must change together for a saved
            // file to read back.
            stredd = clFunctionGen.Array_to_string(this.coeff_comb, "double", "|", 1);
            ((XmlElement)xnode).SetAttribute("coeff_comb", stredd);
            ((XmlElement)xnode).SetAttribute("tipo", this.tipo.ToString());
            ((XmlElement)xnode).SetAttribute("attiva", this.attiva.ToString());

            ((XmlElement)xnode).SetAttribute("idurata_car_min", this.idurata_car_min.ToString());
            ((XmlElement)xnode).SetAttribute("tag", this.tag);

            return xnode;
        }

        /// <summary>
        /// Each attribute is optional and read in its own try block, so one bad value costs only
        /// that field. For example, a node with only numero="3" sets numero to 3 and leaves every
        /// other field as it was, including a null coeff_comb.
        /// </summary>
        public void xml_read(XmlNode xN    )
        {
            string stredd = "";

            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    this.numero = clFunctionGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ex)
                {
                    // The message box is modal, so loading pauses until the user closes it and
                    // then carries on with the next attribute.
                    MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                try
                {
                    this.tipo = clFunctionGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }          

            if (xN.Attributes.GetNamedItem("coeff_comb") != null )
            {
                try
                {
                    stredd = xN.Attributes.GetNamedItem("coeff_comb").Value;
                    // The whole array is replaced by the parsed one, so its length follows the
                    // saved string and not the previous array.
                    this.coeff_comb = clFunctionGen.array_db_from_string(stredd, '|', 1);
                    

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tag") != null)
            {
                try
                {
                    this.tag = xN.Attributes.GetNamedItem("tag").Value;

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("attiva") != null)
            {
                try
                {
                    this.attiva = clFunctionGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("attiva").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("idurata_car_min") != null)
            {
                try
                {
                    // Stored as an integer code, read back with the same conversion as numero and
                    // attiva.
                    this.idurata_car_min = clFunctionGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("idurata_car_min").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }           
        }
    }

}
