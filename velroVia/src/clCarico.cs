using System.Xml;

namespace velroVia
{
    // The load data of a load case: its duration class and the psi tables that clCondizioneCarico.imposta reads
    // (same XML element and attribute as ixraVel's clCarico).
    public class clCarico
    {
        public int durata;
        public double[] ArrValPsi0 = new double[] { 1.00, 1.00, 0.70, 0.70, 0.70, 0.70, 1.00, 0.70, 0.70, 0.00, 0.60, 0.50, 0.70, 0.60, 0.00 };
        public double[] ArrValPsi1 = new double[] { 1.00, 1.00, 0.50, 0.50, 0.70, 0.70, 0.90, 0.70, 0.50, 0.00, 0.20, 0.20, 0.50, 0.50, 0.00 };
        public double[] ArrValPsi2 = new double[] { 1.00, 1.00, 0.30, 0.30, 0.60, 0.60, 0.80, 0.60, 0.30, 0.00, 0.00, 0.00, 0.20, 0.00, 0.00 };

        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xN = xDoc.CreateElement("carico");
            ((XmlElement)xN).SetAttribute("durata", durata.ToString());
            return xN;
        }

        public void xml_read(XmlNode xN)
        {
            if (xN.Attributes.GetNamedItem("durata") != null)
                durata = clFunctionGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("durata").Value);
        }
    }
}
