/*
 * Holds a 3D structural node: coordinates, identifiers, a six-entry restraint array with its text
 * code, and arrays for displacements. constraints_from_descr rebuilds the restraint array from a
 * short code, and libero and libero_2D test which entries are restrained. xml_write and xml_read
 * copy most fields to and from attributes of one XML element, taking the restraint array as stored
 * rather than rebuilding it from the code.
 */
using System;
using System.Xml;
namespace ixraVel
{
    [Serializable]
    public class clNodo3D
    {
        public int numero;
        public double x;
        public double y;
        public double z;
        public string descrizione = "";
        public string label = "";
        public string num_descr;
        public string constraints_descr = "";
        /// <summary>
        /// Nonzero means restrained. Indices 0 to 2 are the entries set by TXB, TYB and TZB, and 3
        /// to 5 the entries released by RX, RY and RZ.
        /// </summary>
        public double[] constraints = new double[6];//generato startando da constraints_descr
        public string[] vincolo_tipi = new string[4]{"libero", "incastro", "cerniera","esplicito"};
        /// <summary>
        /// displacements and Spostam_SLV are neither written nor read by the XML methods here, so
        /// they do not survive a save and load.
        /// </summary>
        public double[] displacements = new double[6];
        public int filo_num;
        public int piano_num;
        public int vincolo_tipo;
        public double[] Spostam_SLV = new double[3];

        /// <summary>
        /// True only when all six entries are zero. A node with any restraint, even a single TXB
        /// entry, is not free.
        /// </summary>
        public bool libero()
        {
            for (int i = 0; i < constraints.Length; i++)
            {
                if (constraints[i] != 0) return false;
            }
            return true;

        }

        /// <summary>
        /// Ignores the pair of entries for one axis: an argument k from 1 to 3 skips indices k-1
        /// and k+2. So 3 skips entries 2 and 5, and a node with only those set counts as free. Any
        /// other argument skips nothing and gives the same result as libero.
        /// </summary>
        public bool libero_2D(int vettore_piano_1_based)
        {
            int v = -1;
            int h = -1;
            if ((vettore_piano_1_based > 0) && (vettore_piano_1_based < 4))
            {
                v = vettore_piano_1_based - 1;
                h = v + 3;
            }
            for (int i = 0; i < constraints.Length; i++)
            {
                if ((i != v) && (i != h))
                {
                    if (constraints[i] != 0) return false;
                }
            }
            return true;

        }

        /// <summary>
        /// An empty code reuses the stored constraints_descr, so calling with "" rebuilds the array
        /// from the saved text. The array is reset to zeros first, so an unknown code leaves the
        /// node fully free and TXB, TYB and TZB set exactly one entry. Every comparison is against
        /// a different string, so at most one branch applies.
        /// </summary>
        public void constraints_from_descr(string descr)
        {
            // descr : descrizine del constraint
            if (descr == "") { descr = constraints_descr; }

            // Uppercasing makes the codes case-insensitive, and constraints_descr is stored in
            // upper case.
            descr = descr.ToUpper();
            constraints = new double[6];

            // F gives the same full restraint as I; likewise FX and FY give the same arrays as RX
            // and RY.
            if ((descr == "I") || (descr == "F"))  //incastro o nodo libero su base flex
            {
                constraints = new double[] { 1, 1, 1, 1, 1, 1 };
            }
            if ((descr == "RX") || (descr == "FX"))   //nodo articolato attorno asse x
            {
                constraints = new double[] { 1, 1, 1, 0, 1, 1 };
            }
            if ((descr == "RY") || (descr == "FY"))  //nodo articolato attorno asse y
            {
                constraints = new double[] { 1, 1, 1, 1, 0, 1 };
            }
            if (descr == "RZ")   //nodo articolato attorno asse z
            {
                constraints = new double[] { 1, 1, 1, 1, 1, 0 };
            }
            if ((descr == "C") || descr == "CC")
            {
                constraints = new double[] { 1, 1, 1, 0, 0, 0 };
            }
            if (descr == "CF")
            {
                constraints = new double[] { 1, 1, 1, 0, 0, 1 };
            }
            if (descr == "L")
            {
                constraints = new double[6];
            }
            if (descr == "TXB")
            {
                constraints[0] = 1;
            }
            if (descr == "TYB")
            {
                constraints[1] = 1;
            }
            if (descr == "TZB")
            {
                constraints[2] = 1;
            }
            // CCX and CCY leave free the translation along their own axis and the rotations about
            // the other two axes, and restrain the other three entries.
            if (descr == "CCX")
            {
                constraints = new double[] {
                    0,1,1,
                    1,0,0 };
            }
            if (descr == "CCY")
            {
                constraints = new double[] {
                    1,0,1,
                    0,1,0 };
            }
            // The code is stored even when it matched no branch, so a later call with "" repeats
            // the same all-free result.
            constraints_descr = descr;
        }

        /// <summary>
        /// Builds a "nodo3D" element that the caller must append. The restraint is written twice:
        /// as its code and as pipe-separated values.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode root = xDoc.CreateElement("nodo3D");
            ((XmlElement)root).SetAttribute("numero", numero.ToString());
            ((XmlElement)root).SetAttribute("x", x.ToString());
            ((XmlElement)root).SetAttribute("y", y.ToString());
            ((XmlElement)root).SetAttribute("z", z.ToString());
            ((XmlElement)root).SetAttribute("descrizione", descrizione);
            ((XmlElement)root).SetAttribute("num_descr", num_descr);
            ((XmlElement)root).SetAttribute("label", label);
            ((XmlElement)root).SetAttribute("vincolo_tipo", vincolo_tipo.ToString());
            ((XmlElement)root).SetAttribute("filo_num", filo_num.ToString());
            ((XmlElement)root).SetAttribute("piano_num", piano_num.ToString());
            ((XmlElement)root).SetAttribute("constraints_descr", constraints_descr);
            ((XmlElement)root).SetAttribute("constraints", clFunctionsGen.Array_to_string(constraints, "double", "|", 1));
            return root;
        }

        /// <summary>
        /// Missing attributes leave their fields unchanged. Each parse has its own try block, so
        /// one bad value shows a message and the rest still load. Errors on label and
        /// constraints_descr are ignored without a message.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del nodo 3D.\n Errore in fase di lettura.\n\n" + exc.Message);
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
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del nodo 3D.\n Errore in fase di lettura.\n\n" + exc.Message);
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
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del nodo 3D.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("z") != null)
            {
                try
                {
                    this.z = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("z").Value);
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del nodo 3D.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("label") != null)
            {
                try
                {
                    this.label = xN.Attributes.GetNamedItem("label").Value;
                }
                catch (Exception) { }
            }
            if (xN.Attributes.GetNamedItem("constraints_descr") != null)
            {
                try
                {
                    this.constraints_descr = xN.Attributes.GetNamedItem("constraints_descr").Value;
                }
                catch (Exception) { }
            }
            // The array is taken as stored rather than rebuilt from constraints_descr, and any
            // length other than six resets it to all free. numero is read before this, so the
            // warning can name the node.
            if (xN.Attributes.GetNamedItem("constraints") != null)
            {
                this.constraints = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("constraints").Value, new char[] { '|' }, false);
                if (this.constraints.Length != 6)
                {
                    this.constraints = new double[6];
                    System.Windows.Forms.MessageBox.Show("Impossibile leggere i dati del nodo 3D " + this.numero.ToString() + " (err constraints)");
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
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del nodo 3D.\n Errore in fase di lettura.\n\n" + exc.Message);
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
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del nodo 3D.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vincolo_tipo") != null)
            {
                try
                {
                    this.vincolo_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vincolo_tipo").Value);
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del nodo.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("filo_num") != null)
            {
                try
                {
                    this.filo_num = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("filo_num").Value);
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del nodo.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("piano_num") != null)
            {
                try
                {
                    this.piano_num = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("piano_num").Value);
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati del nodo.\n Errore in fase di lettura.\n\n" + exc.Message);
                }
            }

        }
    }
}
