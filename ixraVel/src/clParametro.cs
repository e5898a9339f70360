/*
 * Holds one parameter: a raw string value, a numeric value, display metadata and an optional
 * two-column table of options. It can turn the value into display text and save or load itself as
 * an XML element. value_descr looks the current value up in the first column of the options table
 * and returns the matching text from the second column. xml_write builds a "parametro" element
 * with attributes and one "opzione" child per option row, and xml_read fills the fields back from
 * such a node. Exceptions raised inside the guarded steps are shown in a message box and not
 * rethrown.
 */
using System;
using System.Windows.Forms;

namespace ixraVel
{
    public class clParametro
    {
        public int num=0;
        public string value="";
        public double value_db=0;
        public string titolo="";
        public string descrizione="";
        public string UM="";
        public string tag="";
        /// <summary>
        /// Each row is a pair: [i,0] is an option value and [i,1] is its description. When this is
        /// null or has zero rows, value_descr returns value unchanged and xml_write writes no
        /// "opzione" children.
        /// </summary>
        public string[,] opzioni=null;
        public string categoria="";
        /// <summary>
        /// Stored in XML under the shorter attribute name "liv", not "livello".
        /// </summary>
        public int livello = -1;
        public string extra="";

        /// <summary>
        /// Defaults to 1 and is saved and loaded through the "pg" attribute.
        /// </summary>
        public int pg = 1;        
        
        /// <summary>
        /// Scans the option rows in order and returns the description of the first row whose value
        /// equals value exactly, case included. With rows {"A","first"},{"B","second"} and value
        /// "B" it returns "second". With value "C" there is no match, so it returns "C".
        /// </summary>
        public string value_descr() {
            if (opzioni == null) {
                return value;
            } else {
                if (opzioni.GetLength(0) == 0) {
                    return value;
                } else {
                    int i=0;
                    i = clFunctionsGen.func_converti_string_to_int(value);
                    // i is set to 0 here, so the scan below always starts from the first row
                    // whatever the conversion above returned.
                    i = 0;
                    for (; i < opzioni.GetLength(0); i++) {
                        if (opzioni[i, 0] == value) {
                            return opzioni[i, 1];
                        }
                    }
                    return value;
                }
            }
        }

        /// <summary>
        /// The element is created from xDoc but not attached to it, so the caller must append the
        /// returned node where it belongs. value_db is written with double.ToString(), which
        /// follows the current culture's number format.
        /// </summary>
        public System.Xml.XmlNode xml_write(ref System.Xml.XmlDocument xDoc) {
            System.Xml.XmlNode xN = xDoc.CreateElement("parametro");
            // If any step in this block throws, the error is shown and the partly filled element
            // is still returned.
            try {
                ((System.Xml.XmlElement)xN).SetAttribute("num", this.num.ToString());
                ((System.Xml.XmlElement)xN).SetAttribute("categoria", this.categoria);
                ((System.Xml.XmlElement)xN).SetAttribute("descrizione", this.descrizione);
                ((System.Xml.XmlElement)xN).SetAttribute("extra", this.extra);
                ((System.Xml.XmlElement)xN).SetAttribute("liv", this.livello.ToString());
                if (opzioni != null) {
                    System.Xml.XmlNode xN2;
                    // Rows become "opzione" children in array order, which is the order xml_read
                    // later uses to rebuild the array.
                    for (int i = 0; i < opzioni.GetLength(0); i++) {
                        xN2 = xDoc.CreateElement("opzione");
                        xN.AppendChild(xN2);
                        ((System.Xml.XmlElement)xN2).SetAttribute("value", opzioni[i, 0]);
                        ((System.Xml.XmlElement)xN2).SetAttribute("descrizione", opzioni[i, 1]);
                    }
                }
                ((System.Xml.XmlElement)xN).SetAttribute("tag", this.tag);
                ((System.Xml.XmlElement)xN).SetAttribute("titolo", this.titolo);
                ((System.Xml.XmlElement)xN).SetAttribute("UM", this.UM);
                ((System.Xml.XmlElement)xN).SetAttribute("value", this.value);
                ((System.Xml.XmlElement)xN).SetAttribute("value_db", this.value_db.ToString());
                ((System.Xml.XmlElement)xN).SetAttribute("pg", this.pg.ToString());
            } catch (Exception exc) {
                MessageBox.Show("Impossibile salvare correttamente il parametro : " + this.titolo + "\n\n" + exc.Message);
            }
            return xN;
        }

        /// <summary>
        /// Each attribute is read on its own. A missing attribute leaves its field at its current
        /// value, so reading into an object that already has data merges into it instead of
        /// resetting it. Numeric fields go through the clFunctionsGen converters, and a conversion
        /// error for one attribute does not stop the later ones.
        /// </summary>
        public void xml_read(System.Xml.XmlNode xN) {
            System.Xml.XmlNode xN2;
            if (xN.Attributes.GetNamedItem("num") != null) {
                try {
                    this.num = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("num").Value);
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("descrizione") != null) {
                try {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("value") != null) {
                try {
                    this.value = xN.Attributes.GetNamedItem("value").Value;
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("extra") != null) {
                try {
                    this.extra = xN.Attributes.GetNamedItem("extra").Value;
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            // A failed conversion of "liv" is ignored without any message, and livello keeps its
            // previous value.
            if (xN.Attributes.GetNamedItem("liv") != null) {
                try {
                    this.livello = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("liv").Value);
                } catch (Exception) {                    
                }
            }
            if (xN.Attributes.GetNamedItem("value_db") != null) {
                try {
                    this.value_db = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("value_db").Value);
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("titolo") != null) {
                try {
                    this.titolo = xN.Attributes.GetNamedItem("titolo").Value;
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("UM") != null) {
                try {
                    this.UM = xN.Attributes.GetNamedItem("UM").Value;
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tag") != null) {
                try {
                    this.tag = xN.Attributes.GetNamedItem("tag").Value;
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("categoria") != null) {
                try {
                    this.categoria = xN.Attributes.GetNamedItem("categoria").Value;
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }            
            // n_opzioni counts the direct "opzione" children; the options array is sized to exactly that
            // many rows.
            int n_opzioni=xN.SelectNodes("opzione").Count;
            // With no "opzione" children the existing opzioni array is kept as it is, not cleared
            // to null.
            if (n_opzioni > 0) {
                opzioni = new string[n_opzioni,2];
                // If reading a row throws, the rows already read stay filled and the remaining
                // cells stay null.
                try {
                    for (int i = 0; i < n_opzioni; i++) {
                        // Takes the i-th direct "opzione" child in document order. A missing
                        // "value" or "descrizione" attribute leaves that cell null, and a null
                        // cell never equals a non-null value in value_descr.
                        xN2 = xN.SelectNodes("opzione")[i];
                        if (xN2.Attributes.GetNamedItem("value") != null) {
                            opzioni[i,0] = xN2.Attributes.GetNamedItem("value").Value;
                        }
                        if (xN2.Attributes.GetNamedItem("descrizione") != null) {
                            opzioni[i, 1] = xN2.Attributes.GetNamedItem("descrizione").Value;
                        }
                    }
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare le opzioni del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            // value is read again after the options have been loaded, from the same "value"
            // attribute as above.
            if (xN.Attributes.GetNamedItem("value") != null) {
                try {
                    this.value = xN.Attributes.GetNamedItem("value").Value;
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("pg") != null) {
                try {
                    this.pg = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("pg").Value);
                } catch (Exception exc) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
        }       
        
    }
}
