/*
 * Holds the size and position of one opening (b, h, x, y, h_sottof_rip), a cerchiatura flag and
 * two optional clTrave members, architrave and piedritti, and derives a bearing length, a bearing
 * area and a compressive value from them. architrave_Lapp feeds both architrave_Aapp and fck_app,
 * so a missing piedritti, or one whose esiste is 0, turns that length into 0. xml_write and
 * xml_read map the fields onto an "apertura" element whose attribute names and
 * "architrave"/"piedritti" child elements match in both directions. A_soprafinestra is not part of
 * that element.
 */
using System;
using System.Linq;

namespace ixraVel
{
    public class clApertura
    {
        /// <summary>
        /// Written as the "numero" attribute and read back through the integer converter.
        /// </summary>
        public int numero;
        public string nome;
        public clTrave architrave;
        public clTrave piedritti;
        /// <summary>
        /// Defaults stay in place until xml_read finds the matching attribute; a missing attribute
        /// leaves the current value unchanged.
        /// </summary>
        public double b = 1200d;
        public double h = 1400d;
        public double x = 500d;
        public double y = 900d;
        /// <summary>
        /// Integer flag, 0 by default, stored in the "cerchiatura" attribute after the child
        /// elements.
        /// </summary>
        public int cerchiatura = 0;
        public double h_sottof_rip = 0; //altezza sottofinestra
        /// <summary>
        /// Neither xml_write nor xml_read touches this field, so its value comes only from code
        /// outside this class.
        /// </summary>
        public double A_soprafinestra;
        /// <summary>
        /// Returns piedritti.b only when piedritti is set and its esiste flag is nonzero; otherwise
        /// returns 0. For example, piedritti.b 100 gives 100 with esiste 1 and 0 with esiste 0.
        /// </summary>
        public double architrave_Lapp()
        {
            if (piedritti == null)
            {
                return 0d;
            }
            if (piedritti.esiste == 0)
            {
                return 0d;
            }
            double Lapp = piedritti.b;
            return Lapp;
        }
        /// <summary>
        /// Multiplies 1.5 by the smaller of piedritti.b·esiste and architrave.b, then by
        /// architrave_Lapp. Example: piedritti.b 100, esiste 1 and architrave.b 120 give minb 100
        /// and Aapp 1.5 × 100 × 100 = 15000. With esiste 0 the length is 0, so the area is 0 too.
        /// Both piedritti and architrave are dereferenced directly, so both must be set before
        /// calling.
        /// </summary>
        public double architrave_Aapp()
        {
            // Multiplying by esiste turns the piedritti width into 0 when the flag is off, so for
            // a positive architrave.b the minimum is 0.
            double minb = System.Math.Min((piedritti.b * piedritti.esiste), architrave.b);
            double Aapp = ((1.5d * minb) * architrave_Lapp());
            return Aapp;
        }
        /// <summary>
        /// Returns 0 when architrave or its legno is missing. Otherwise it scales legno.fc90k by
        /// the factor that clFunctionsGen.kc90 computes from the legno, architrave.h and the
        /// bearing length from architrave_Lapp, with the remaining arguments fixed at -1, π/2 and
        /// false. Because legno is passed by ref, kc90 can replace architrave.legno.
        /// </summary>
        public double fck_app()
        {
            if (architrave == null)
            {
                return 0d;
            }
            if (architrave.legno == null)
            {
                return 0d;
            }
            double kc90 = clFunctionsGen.kc90(ref architrave.legno, architrave.h, architrave_Lapp(), -1d, (System.Math.PI / 2), false);
            double fck = architrave.legno.fc90k * kc90;
            return fck;
        }
        /// <summary>
        /// Builds an "apertura" element with xDoc.CreateElement, which does not insert it into the
        /// document, so the caller must append the returned node. Numbers are written with the
        /// default ToString, whose format follows the current culture. The architrave and piedritti
        /// children are emitted only when those members are set, each with b, h and legno.classe,
        /// so a member that is present needs a non-null legno.
        /// </summary>
        public System.Xml.XmlNode xml_write(ref System.Xml.XmlDocument xDoc)
        {
            System.Xml.XmlNode xArchitrave;
            System.Xml.XmlNode xR;
            xR = xDoc.CreateElement("apertura");
            ((System.Xml.XmlElement)(object)xR).SetAttribute("numero", numero.ToString());
            ((System.Xml.XmlElement)(object)xR).SetAttribute("nome", nome);
            ((System.Xml.XmlElement)(object)xR).SetAttribute("b", b.ToString());
            ((System.Xml.XmlElement)(object)xR).SetAttribute("h", h.ToString());
            ((System.Xml.XmlElement)(object)xR).SetAttribute("x", x.ToString());
            ((System.Xml.XmlElement)(object)xR).SetAttribute("y", y.ToString());
            ((System.Xml.XmlElement)(object)xR).SetAttribute("h_sottof_rip", this.h_sottof_rip.ToString());
            // A null architrave just omits the child element. A later xml_read then keeps whatever
            // architrave the object already holds.
            if (architrave != null)
            {
                xArchitrave = xDoc.CreateElement("architrave");
                xR.AppendChild(xArchitrave);
                ((System.Xml.XmlElement)(object)xArchitrave).SetAttribute("b", architrave.b.ToString());
                ((System.Xml.XmlElement)(object)xArchitrave).SetAttribute("h", architrave.h.ToString());
                ((System.Xml.XmlElement)(object)xArchitrave).SetAttribute("classe", architrave.legno.classe);

            }
            if (piedritti != null)
            {
                xArchitrave = xDoc.CreateElement("piedritti");
                xR.AppendChild(xArchitrave);
                ((System.Xml.XmlElement)(object)xArchitrave).SetAttribute("b", piedritti.b.ToString());
                ((System.Xml.XmlElement)(object)xArchitrave).SetAttribute("h", piedritti.h.ToString());
                ((System.Xml.XmlElement)(object)xArchitrave).SetAttribute("classe", piedritti.legno.classe);

            }
            ((System.Xml.XmlElement)(object)xR).SetAttribute("cerchiatura", cerchiatura.ToString());


            return xR;

        }
        /// <summary>
        /// Reads each attribute on its own. A missing attribute leaves the field as it is. A value
        /// that fails to convert shows a message box and the method moves on to the next attribute,
        /// so one bad value doesn't stop the rest from loading.
        /// </summary>
        public void xml_read(System.Xml.XmlNode xN)
        {
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                }

            }

            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                try
                {
                    nome = xN.Attributes.GetNamedItem("nome").Value;
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                }

            }


            if (xN.Attributes.GetNamedItem("b") != null)
            {
                try
                {
                    b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b").Value);
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                }

            }

            if (xN.Attributes.GetNamedItem("h") != null)
            {
                try
                {
                    h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h").Value);
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                }

            }

            if (xN.Attributes.GetNamedItem("x") != null)
            {
                try
                {
                    x = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("x").Value);
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                }

            }

            if (xN.Attributes.GetNamedItem("y") != null)
            {
                try
                {
                    y = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("y").Value);
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                }

            }
            if (xN.Attributes.GetNamedItem("h_sottof_rip") != null)
            {
                try
                {
                    h_sottof_rip = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h_sottof_rip").Value);
                }
                catch (System.Exception)
                {
                    //non dare errore perche il campo non era presente nelle versioni precedenti
                }

            }

            // SelectSingleNode with a bare name matches only the first direct child called
            // "architrave". An existing architrave is updated in place rather than replaced, so
            // any attribute absent from the child keeps its previous value.
            System.Xml.XmlNode xN1 = xN.SelectSingleNode("architrave");
            if (xN1 != null)
            {
                if (architrave == null)
                {
                    // A new clTrave is created only when none exists yet, so a beam set up before
                    // reading keeps its other members.
                    architrave = new clTrave();

                }
                if (xN1.Attributes.GetNamedItem("b") != null)
                {
                    try
                    {
                        architrave.b = clFunctionsGen.func_converti_string_to_db(xN1.Attributes.GetNamedItem("b").Value);
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }

                }

                if (xN1.Attributes.GetNamedItem("h") != null)
                {
                    try
                    {
                        architrave.h = clFunctionsGen.func_converti_string_to_db(xN1.Attributes.GetNamedItem("h").Value);
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }

                }
                if (xN1.Attributes.GetNamedItem("classe") != null)
                {
                    try
                    {
                        // The class name is stored on the legno object already attached to
                        // architrave, not on a new one.
                        architrave.legno.classe = xN1.Attributes.GetNamedItem("classe").Value;
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }

                }



            }

            // The piedritti child follows the same steps as architrave: the clTrave is created
            // only if missing, then b, h and legno.classe are overwritten where present.
            xN1 = xN.SelectSingleNode("piedritti");

            if (xN1 != null)
            {
                if (piedritti == null)
                {
                    piedritti = new clTrave();

                }
                if (xN1.Attributes.GetNamedItem("b") != null)
                {
                    try
                    {
                        piedritti.b = clFunctionsGen.func_converti_string_to_db(xN1.Attributes.GetNamedItem("b").Value);
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }

                }

                if (xN1.Attributes.GetNamedItem("h") != null)
                {
                    try
                    {
                        piedritti.h = clFunctionsGen.func_converti_string_to_db(xN1.Attributes.GetNamedItem("h").Value);
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }

                }
                if (xN1.Attributes.GetNamedItem("classe") != null)
                {
                    try
                    {
                        piedritti.legno.classe = xN1.Attributes.GetNamedItem("classe").Value;
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }

                }



            }

            // Read after the children, but it is independent of them, so the order of attributes
            // in the file doesn't matter.
            if (xN.Attributes.GetNamedItem("cerchiatura") != null)
            {
                try
                {
                    cerchiatura = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("cerchiatura").Value);
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del parametro.\n Errore in fase di lettura.\n\n" + ex.Message);
                }

            }

        }
    }
}
