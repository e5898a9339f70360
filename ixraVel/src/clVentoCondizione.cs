/*
 * Holds one numbered condition, with a text description and a numeric direction, and converts it
 * to and from an XML element named ventocondizione that carries those values as attributes.
 * xml_write only builds the element, which the caller must attach.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Management;


namespace ixraVel
{
    public class clVentoCondizione
    {
        public int numero;
        public string descrizione = "";
        public double direzione;

        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // The element is created by xDoc but not inserted into it.
            XmlNode x1 = xDoc.CreateElement("ventocondizione");
            ((XmlElement)x1).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)x1).SetAttribute("descrizione", descrizione);
            ((XmlElement)x1).SetAttribute("direzione", this.direzione.ToString());
            return x1;
        }
        public void xml_read(XmlNode xN)
        {
            // Each attribute is read on its own, so a missing or unconvertible value leaves that
            // field unchanged without stopping the other reads.
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {


                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception err)
                { }
            }

            if (xN.Attributes.GetNamedItem("direzione") != null)
            {
                try
                {


                    this.direzione = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("direzione").Value);
                }
                catch (Exception err)
                { }
            }

            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception err)
                { }
            }
        }
    }
}
