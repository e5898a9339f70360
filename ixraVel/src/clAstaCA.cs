/*
 * Describes a reinforced concrete member and saves it to, or loads it from, an AstaCA XML element.
 * The member holds a concrete class, section sizes, two clFilo ends, offset arrays, parameters and
 * an optional punching check. Concrete strength comes from the class name in cls_classi unless
 * index 0 (explicit) is chosen, and cls_E, cls_fcd and cls_fRdu all derive from cls_fck. xml_write
 * turns the fields into attributes and child nodes, and xml_read reads the same names back,
 * leaving any missing attribute at its current value and checking the stored class and section
 * names against the loaded indices. Block names are rebuilt from numero and gruppo on every read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using static System.Math;

namespace ixraVel
{
    public partial class clAstaCA
    {
        public int numero = 1;
        public string descrizione = "";
        public string nome = "";
        public string gruppo = "";
        public int tv = 1;
        public int pg = 1;
        public int stampa = 1;
        public string tag = "";
        public string pg1_show = "";

        /// <summary>
        /// Index 0 is the explicit entry, whose fck comes from _cls_fck; every other entry contains
        /// '/', so cls_fck can parse the number between "C" and the slash.
        /// </summary>
        public string[] cls_classi = { "ESPLICITO", "C20/25", "C25/30", "C28/35", "C30/37", "C32/40", "C35/45", "C40/50", "C45/55", "C50/60", "C55/67", "C60/75", "C70/85", "C80/95", "C90/105" };
        /// <summary>
        /// The default index 1 selects "C20/25", so fck is 20 until another class is chosen or
        /// loaded.
        /// </summary>
        public int cls_classe = 1;
        public int colonna = 1;
        public int esiste = 1;

        // coordinate punto di inserimento
        public double[] Pins = new double[3];

        /// <summary>
        /// This field h is the section height written to XML; inside cls_fRdu the parameter h hides
        /// it.
        /// </summary>
        public double b = 100, h = 100, s = 6;
        /// <summary>
        /// Indexed by sezione_tipo, so xml_write and the check in xml_read need sezione_tipo to be
        /// 0 or 1.
        /// </summary>
        public string[] sezione_tipi = { "rettangolare", "circolare" };

        public clFilo filo_in = new clFilo();
        public clFilo filo_fin = new clFilo();

        /// <summary>
        /// xml_read replaces these arrays with zero arrays unless the loaded values number exactly
        /// 4 and 2, so later indexing stays in range.
        /// </summary>
        public double[] scostamenti_fili = new double[4]; //percentuali
        public double[] scostamenti_z_sup = new double[2]; //percentuali

        public string colorstring = "(160,160,160)";
        public bool colorbylayer = true;
        public double colorTransparency = 0.5;

        public string layername = "kip_cemento_armato";

        /// <summary>
        /// On load, entries are matched by tag and updated in place, and unmatched tags are
        /// appended.
        /// </summary>
        public List<clParametro> Parametri = new List<clParametro>();


        private double _cls_fck;
        public double cls_fck
        {
            get
            {
                // Example: "C25/30" loses its "C", giving "25/30", and is split at the slash,
                // giving "25". So fck is 25, and the backing field is overwritten with it as well.
                if (cls_classi[cls_classe].ToLower() != "esplicito" && cls_classi[cls_classe].ToLower().Contains("/"))
                {
                    try
                    {
                        string a = cls_classi[cls_classe].Replace("C", "").Split('/')[0];
                        _cls_fck = clFunctionsGen.func_converti_string_to_db(a);
                        return _cls_fck;
                    }
                    catch (Exception)
                    {
                        // When the conversion throws, 0 is returned and _cls_fck keeps its
                        // previous value.
                        return 0;
                    }
                }
                // Reached for "ESPLICITO", so only for that class does a value from the setter or
                // from XML decide fck.
                return _cls_fck;
            }
            set
            {
                // A stored value is replaced on the next get whenever the class name parses.
                _cls_fck = value;
            }
        }

        private double _cls_E;
        public double cls_E
        {
            get
            {
                // Stiffness is always recomputed from cls_fck, so a value given
                // through the setter or loaded from XML is overwritten on the next read. Example:
                // fck 25 gives 22000 * (33/10)^0.3, about 31476.
                _cls_E = 22000 * Math.Pow((cls_fck + 8) / 10, 0.3);
                return _cls_E;
            }
            set
            {
                _cls_E = value;
            }
        }

        public double cls_fcd
        {
            get
            {
                // Design strength is fck times 0.85 over 1.5, for example 20 * 0.85 / 1.5 =
                // 11.333; the setter discards its value.
                return cls_fck * (0.85) / (1.5);
            }
            set { }
        }

        /// <summary>
        /// Raises cls_fcd by the square root of an enlarged area over the plate area, capped at 3.
        /// The plate b_piastra by h_piastra is widened on each side by the given offsets, none of
        /// which may exceed h times tan(27 degrees).
        /// </summary>
        public double cls_fRdu(double h, double b_piastra, double h_piastra, double db1, double db2, double dh1, double dh2)
        {
            double risposta = cls_fcd;
            double fattore = 1;

            double Ar = b_piastra * h_piastra;
            // A plate with no area cannot form the ratio, so the design strength is returned
            // unchanged.
            if (Ar <= 0)
            {
                return risposta;
            }
            // A negative h returns the full factor of 3, and a zero h returns the factor 1 below
            // it.
            if (h < 0)
            {
                return 3 * cls_fcd;
            }

            if (h == 0)
            {
                return cls_fcd;
            }

            // tan(27 degrees) is about 0.5095, so each side can spread by at most about half of h.
            double angolo_report = 27;
            double angolo_radianti = Math.PI * angolo_report / 180;
            double alpha = Math.Tan(angolo_radianti);

            double va_db = h * alpha;
            double va_dh = h * alpha;

            // -1 asks for the full spread, and any larger offset is cut back to it; the same rule
            // applies to all four sides.
            if (db1 == -1 || db1 > va_db)
            {
                db1 = va_db;
            }
            if (db2 == -1 || db2 > va_db)
            {
                db2 = va_db;
            }

            if (dh1 == -1 || dh1 > va_dh)
            {
                dh1 = va_dh;
            }
            if (dh2 == -1 || dh2 > va_dh)
            {
                dh2 = va_dh;
            }

            // Example: with h 200, a plate of 100 by 100 and all offsets -1, each spread is 101.9,
            // so b1 = b2 = 303.8 and A1 is about 92300.
            double b1 = b_piastra + db1 + db2;
            double b2 = h_piastra + dh1 + dh2;
            double A1 = b1 * b2;

            // With the example, sqrt(92300 / 10000) is about 3.04, so the cap gives 3 and the
            // result is 3 * fcd, rounded to 3 decimals.
            fattore = Math.Sqrt(A1 / Ar);
            fattore = Math.Min(fattore, 3);
            risposta = Math.Round(fattore * cls_fcd, 3);

            return risposta;
        }

        public void inizializza(int mode)
        {
        }


        /// <summary>
        /// Every name is the prefix plus numero and gruppo; for example, numero 3 with gruppo "A"
        /// gives "blk2D_astaCA_front-3-A". The setters ignore their value.
        /// </summary>
        public string blk2D_name_front
        {
            get
            {
                return "blk2D_astaCA_front-" + numero.ToString() + "-" + gruppo;
            }
            set { }
        }
        public string blk2D_name_front_quotata
        {
            get
            {
                return "blk2D_astaCA_frontQ-" + numero.ToString() + "-" + gruppo;
            }
            set { }
        }
        public string blk2D_name_lat
        {
            get
            {
                return "blk2D_astaCA_lat-" + numero.ToString() + "-" + gruppo;
            }
            set { }
        }

        public string blk3D
        {
            get
            {
                return "blk3D_astaCA-" + numero.ToString() + "-" + gruppo;
            }
            set { }
        }

        /// <summary>
        /// Stays null unless it is set elsewhere or xml_read finds a verifica_punzonamento node.
        /// </summary>
        public clverifica_punzonamento verifica_punzonamento = null;

        public VDProLib5.vdmatrix MatrX = null;

        /// <summary>
        /// Builds the element in xDoc without attaching it, so the caller must append the returned
        /// node. cls_classe must lie in 0..14 and sezione_tipo in 0..1, or indexing throws. fck and
        /// E are written through their getters, so the saved values are the derived ones. Numbers
        /// use double.ToString, which follows the current culture's decimal separator.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode RetV = xDoc.CreateElement("AstaCA");

            ((XmlElement)RetV).SetAttribute("numero", numero.ToString());
            ((XmlElement)RetV).SetAttribute("descrizione", descrizione.ToString());
            ((XmlElement)RetV).SetAttribute("nome", nome.ToString());
            ((XmlElement)RetV).SetAttribute("cls_classe", cls_classe.ToString());
            ((XmlElement)RetV).SetAttribute("cls_classe_str", cls_classi[cls_classe].ToString());
            ((XmlElement)RetV).SetAttribute("_cls_fck", cls_fck.ToString());
            ((XmlElement)RetV).SetAttribute("_cls_E", cls_E.ToString());

            ((XmlElement)RetV).SetAttribute("colonna", colonna.ToString());
            ((XmlElement)RetV).SetAttribute("esiste", esiste.ToString());

            ((XmlElement)RetV).SetAttribute("L", L.ToString());
            ((XmlElement)RetV).SetAttribute("b", b.ToString());
            ((XmlElement)RetV).SetAttribute("h", h.ToString());
            ((XmlElement)RetV).SetAttribute("s", s.ToString());

            ((XmlElement)RetV).SetAttribute("Rxy", Rxy.ToString());

            ((XmlElement)RetV).SetAttribute("sezione_tipo", sezione_tipo.ToString());
            ((XmlElement)RetV).SetAttribute("sezione_tipo_str", sezione_tipi[sezione_tipo].ToString());


            // Every value is followed by '|', so {10,0,0,5} is written as "10|0|0|5|".
            string a = "";
            for (int i = 0; i < scostamenti_fili.Length; i++)
            {
                a = a + scostamenti_fili[i].ToString() + "|";
            }
            ((XmlElement)RetV).SetAttribute("scostamenti_fili", a);

            a = "";
            for (int i = 0; i < scostamenti_z_sup.Length; i++)
            {
                a = a + scostamenti_z_sup[i].ToString() + "|";
            }
            ((XmlElement)RetV).SetAttribute("scostamenti_z_sup", a);


            // The node from clFilo.xml_write is passed to func_xml_copia_nodo under the name
            // filo_in, which is the child name xml_read looks up.
            if (this.filo_in != null)
            {
                XmlNode nodo_app = this.filo_in.xml_write(ref xDoc);
                XmlNode nodo_app2 = clFunctionsGen.func_xml_copia_nodo(xDoc, "filo_in", nodo_app);
                RetV.AppendChild(nodo_app2);
            }

            if (this.filo_fin != null)
            {
                XmlNode nodo_app = this.filo_fin.xml_write(ref xDoc);
                XmlNode nodo_app2 = clFunctionsGen.func_xml_copia_nodo(xDoc, "filo_fin", nodo_app);
                RetV.AppendChild(nodo_app2);

            }


            // The punching data is stored as the save_data string in the node's text, and
            // read_data parses it back on load.
            if (this.verifica_punzonamento != null)
            {
                XmlNode nodo_app = xDoc.CreateElement("verifica_punzonamento");
                RetV.AppendChild(nodo_app);
                nodo_app.InnerText = this.verifica_punzonamento.save_data();
            }

            // The Parametri element is written even for an empty list, and each entry supplies its
            // own node.
            XmlNode nodo_app3 = xDoc.CreateElement("Parametri");
            RetV.AppendChild(nodo_app3);
            foreach (clParametro p in this.Parametri)
            {
                XmlNode nodo_app4 = p.xml_write(ref xDoc);
                nodo_app3.AppendChild(nodo_app4);
            }



            return RetV;

        }

        /// <summary>
        /// Loads the attributes and child nodes that xml_write produces. A missing attribute keeps
        /// the current field value. A failed attribute shows a message box, after which loading
        /// goes on with the next one, so a partly loaded member is possible. The child objects are
        /// updated in place rather than replaced.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            // ----------------------------------------------------------------------------
            // PARTE NUMERICA
            // ----------------------------------------------------------------------------
            {
                string n;
                // numero is read first, so the mismatch warnings below show the loaded number.
                if (xN.Attributes.GetNamedItem("numero") != null)
                {
                    try
                    {
                        this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("descrizione") != null)
                {
                    try
                    {
                        this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("nome") != null)
                {
                    try
                    {
                        this.nome = xN.Attributes.GetNamedItem("nome").Value;
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("cls_classe") != null)
                {
                    try
                    {
                        this.cls_classe = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("cls_classe").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }
                // Read after cls_classe, so the saved name is compared with the name at the loaded
                // index. A mismatch only warns, and an index out of range throws inside the try
                // and shows the error message.
                n = "";
                if (xN.Attributes.GetNamedItem("cls_classe_str") != null)
                {
                    try
                    {
                        n = xN.Attributes.GetNamedItem("cls_classe_str").Value;
                        if (n != this.cls_classi[this.cls_classe])
                        {
                            MessageBox.Show("Attenzione! la classe del cls dell'asta in c.a. num " + this.numero.ToString() + " non congruente.\n Verificare la correttezza del dato");
                        }
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                // The loaded value counts only for the explicit class; for any parsed class, the
                // cls_fck getter overwrites it on the next read.
                if (xN.Attributes.GetNamedItem("_cls_fck") != null)
                {
                    try
                    {
                        this._cls_fck = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_cls_fck").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("_cls_E") != null)
                {
                    try
                    {
                        this._cls_E = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("_cls_E").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("colonna") != null)
                {
                    try
                    {
                        this.colonna = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("colonna").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("esiste") != null)
                {
                    try
                    {
                        this.esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("L") != null)
                {
                    try
                    {
                        L = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("L").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }


                if (xN.Attributes.GetNamedItem("h") != null)
                {
                    try
                    {
                        h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("b") != null)
                {
                    try
                    {
                        b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("s") != null)
                {
                    try
                    {
                        s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("s").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("Rxy") != null)
                {
                    try
                    {
                        this.Rxy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rxy").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                if (xN.Attributes.GetNamedItem("sezione_tipo") != null)
                {
                    try
                    {
                        this.sezione_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("sezione_tipo").Value);
                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }
                // Same check as the concrete class: the sezione_tipo index must be loaded first,
                // and a mismatch only warns.
                n = "";
                if (xN.Attributes.GetNamedItem("sezione_tipo_str") != null)
                {
                    try
                    {
                        n = xN.Attributes.GetNamedItem("sezione_tipo_str").Value;
                        if (n != this.sezione_tipi[this.sezione_tipo])
                        {
                            MessageBox.Show("Attenzione! la sezione dell'asta in c.a. num " + this.numero.ToString() + " non congruente.\n Verificare la correttezza del dato");
                        }

                    }
                    catch (Exception eRR)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in c.a..\n Errore in fase di lettura.\n\n" + eRR.Message);
                    }
                }

                // A parametro node without a tag matches an existing parameter whose tag is empty.
                // Two nodes with the same tag update the same object in turn, so the later node's
                // values are applied last.
                clParametro par1 = null;
                foreach (XmlNode xn1 in xN.SelectNodes("Parametri/parametro"))
                {
                    n = "";
                    if (xn1.Attributes.GetNamedItem("tag") != null)
                    {
                        n = xn1.Attributes.GetNamedItem("tag").Value;
                    }

                    par1 = this.Parametri.Find(p => p.tag == n);

                    if (par1 == null)
                    {
                        par1 = new clParametro();
                        this.Parametri.Add(par1);
                    }
                    par1.xml_read(xn1);
                }
            }
            // ----------------------------------------------------------------------------


            {
                // An existing check object is reused, so read_data only changes the fields named
                // in the stored string.
                XmlNode xn5 = xN.SelectSingleNode("verifica_punzonamento");
                if (xn5 != null)
                {
                    if (this.verifica_punzonamento == null)
                    {
                        this.verifica_punzonamento = new clverifica_punzonamento();
                    }
                    this.verifica_punzonamento.read_data(xn5.InnerText);
                }
            }

            XmlNode xn;
            // filo_in and filo_fin are created with the object, so they are read in place without
            // a null test.
            xn = xN.SelectSingleNode("filo_in");
            if (xn != null)
            {
                filo_in.xml_read(xn);
            }

            xn = xN.SelectSingleNode("filo_fin");
            if (xn != null)
            {
                filo_fin.xml_read(xn);
            }

            // The parsed array is kept only when it holds exactly 4 values; otherwise the offsets
            // are reset to zeros.
            if (xN.Attributes.GetNamedItem("scostamenti_fili") != null)
            {
                this.scostamenti_fili = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("scostamenti_fili").Value);
                if (scostamenti_fili.Length != 4)
                {
                    scostamenti_fili = new double[4];
                }
            }

            // Same rule for the two upper-z offsets: any count other than 2 resets them to zeros.
            if (xN.Attributes.GetNamedItem("scostamenti_z_sup") != null)
            {
                this.scostamenti_z_sup = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("scostamenti_z_sup").Value);
                if (scostamenti_z_sup.Length != 2)
                {
                    scostamenti_z_sup = new double[2];
                }
            }
        }

    }
}
