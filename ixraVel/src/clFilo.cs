/*
 * Holds a numbered plan point with x and y coordinates and two descriptive strings, and copies
 * these fields to and from attributes of one XML element. xml_write builds the element from the
 * current fields and xml_read fills the fields back from such an element, so the attribute names
 * in the two methods must stay identical for a round trip to work.
 */
using System;
using System.Xml;
namespace ixraVel
{
    [Serializable]
    public class clFilo
    {
        public int numero;
        public double x;
        public double y;
        public string descrizione = "";
        public string num_descr;
        /// <summary>
        /// Builds a "filo" element with one attribute per field. The element is only created from
        /// xDoc and not inserted into it, so the caller must append the returned node. Numbers are
        /// written with their default ToString.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode root = xDoc.CreateElement("filo");
            ((XmlElement)(root)).SetAttribute("numero", numero.ToString());
            ((XmlElement)(root)).SetAttribute("x", x.ToString());
            ((XmlElement)(root)).SetAttribute("y", y.ToString());
            ((XmlElement)(root)).SetAttribute("descrizione", descrizione);
            ((XmlElement)(root)).SetAttribute("num_descr", num_descr);
            return root;
        }
        /// <summary>
        /// Every attribute is optional, and an absent one leaves its field unchanged. Reading into
        /// a fresh object therefore leaves numero, x and y at 0 and descrizione empty.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                // Each attribute is parsed in its own try block, so a bad value only shows a
                // message box and the remaining attributes are still read.
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del filo fisso.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("x") != null)
            {
                try
                {
                    this.x = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("x").Value);
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del filo fisso.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("y") != null)
            {
                try
                {
                    this.y = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("y").Value);
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del filo fisso.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del filo fisso.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("num_descr") != null)
            {
                try
                {
                    this.num_descr = xN.Attributes.GetNamedItem("num_descr").Value;
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del filo fisso.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
        }
    }
}
