/*
 * Holds one integer, two doubles and a text tag, and converts them to and from the attributes of a
 * "coeffparziale" XML element. xml_write builds the element, and xml_read reads a node back.
 * Fields whose attribute is absent keep their current values, so the initializers act as defaults
 * for older or partial files.
 */
using System;

namespace ixraVel
{
    public class clCoeffParziali
    {
        public int numero = 0;
        public double acciaio_gm0 = 1.05;
        public double acciaio_gm2 = 1.25;
        public string tag= "";
        
        /// <summary>
        /// The element is created by xDoc but not attached to it, so the caller must append it. The
        /// doubles are written with the current culture's ToString formatting.
        /// </summary>
        public System.Xml.XmlNode xml_write(ref System.Xml.XmlDocument xDoc)
        {
            System.Xml.XmlNode xN;
            xN = xDoc.CreateElement("coeffparziale");
            ((System.Xml.XmlElement)xN).SetAttribute("numero", (this.numero.ToString()));
            ((System.Xml.XmlElement)xN).SetAttribute("acciaio_gm0", (this.acciaio_gm0.ToString()));
            ((System.Xml.XmlElement)xN).SetAttribute("acciaio_gm2", (this.acciaio_gm2.ToString()));
            ((System.Xml.XmlElement)xN).SetAttribute("tag", (this.tag));
            return xN;
        }

        /// <summary>
        /// Each attribute is handled on its own. A value that fails to convert leaves its field
        /// unchanged, shows a message box instead of throwing, and reading goes on with the next
        /// attribute.
        /// </summary>
        public void xml_read(System.Xml.XmlNode xN)
        {
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try{this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);}
                catch (System.Exception ee){System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del filo fisso.\n Errore in fase di lettura.\n\n" + ee.Message);}
            }
            if (xN.Attributes.GetNamedItem("acciaio_gm0") != null)
            {
                try { this.acciaio_gm0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("acciaio_gm0").Value); }
                catch (System.Exception ee) { System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del coeff. paziale.\n Errore in fase di lettura.\n\n" + ee.Message); }
            }
            if (xN.Attributes.GetNamedItem("acciaio_gm2") != null)
            {
                try { this.acciaio_gm2 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("acciaio_gm2").Value); }
                catch (System.Exception ee) { System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del coeff. parziale.\n Errore in fase di lettura.\n\n" + ee.Message); }
            }
            if (xN.Attributes.GetNamedItem("tag") != null)
            {
                try { this.tag = xN.Attributes.GetNamedItem("tag").Value; }
                catch (System.Exception ee) { System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del coeff. parziale.\n Errore in fase di lettura.\n\n" + ee.Message); }
            }            
        }
    }
}
