/*
 * Holds a washer's dimensions, standard type and flags, and moves them between washer instances
 * and XML. xml_write builds one "rondella" element with an attribute per field, plus the text
 * label of the chosen type. xml_read reads the attributes back one by one, then compares the
 * stored label with tipi. The two copy methods move geometry between washers, and a flag or mode
 * decides whether the identity fields go too. blk3Dname is rebuilt from dext, dint and H every
 * time it is read.
 */
using System;

using System.Xml;

using System.Windows.Forms;

namespace ixraVel
{
	public class clRondella
	{
        public string descrizione = "rondella";
        public string nome = "rondella";
        public int numero;

        /// <summary>
        /// Index into tipi, so valid values are 0 to 2; the default 1 selects the second label.
        /// xml_write and xml_read both index tipi with it, so a value outside that range throws
        /// IndexOutOfRangeException there.
        /// </summary>
        public int tipo = 1;
        /// <summary>
        /// tipo_str is written from these labels and compared with them on load, so changing a
        /// label's text makes older saved files trigger the mismatch warning.
        /// </summary>
        public string[] tipi = { "piatte metriche standard Din 125", "piatte metriche standard Din 440 R", "dimensioni manuali"};
        
        /// <summary>
        /// Copies dimensions, clearance, auto, tipo and descrizione. A null source leaves this
        /// washer unchanged. esiste is copied only when besiste is true, and numero and nome are
        /// never copied.
        /// </summary>
        public void copia_dati_da_rondella(clRondella rond,bool besiste)
        {
            if (rond == null) return;

            this.dext = rond.dext;
            this.dint = rond.dint;
            this.H = rond.H;
            this.gioco = rond.gioco;
            this.auto = rond.auto;
            this.tipo = rond.tipo;
            this.descrizione = rond.descrizione;
            if (besiste) this.esiste = rond.esiste;
        }

        public string blk3Dname
        {
            get
            {
                // The name is rebuilt from the current dimensions on every read, overwriting
                // _blk3Dname, so a value set through the setter does not survive the next get.
                // Example: dext 10, dint 5, H 2 gives "rondella_10-5-2_blk3D". double.ToString
                // follows the current culture, so 2.5 may appear as "2,5".
                _blk3Dname = "rondella_" + dext.ToString() + "-" + dint.ToString() + "-" + H.ToString() + "_blk3D";
                return _blk3Dname;
            }
            set
            {
                _blk3Dname = value;
            }
        }
        private string _blk3Dname = "";

        public double dint;
        public double dext;
        /// <summary>
        /// These defaults stay in place after xml_read whenever the matching attribute is missing
        /// from the node.
        /// </summary>
        public double H = 2;
        public double gioco = 1;
        public int auto = 3;
        public int esiste;


        #region funzioni XML rondelle per salvataggio della lista materiali
        /// <summary>
        /// xDoc is used only as the factory for the element and its attributes. The returned node
        /// is not attached to the document, so the caller must append it. Numbers are written with
        /// culture-dependent ToString, so reading them back depends on the converters in
        /// clFunctionsGen.
        /// </summary>
        public System.Xml.XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xnode;
            xnode = xDoc.CreateElement("rondella");

            XmlAttribute xnumero;
            xnumero = xDoc.CreateAttribute("numero");
            xnumero.Value = this.numero.ToString();
            xnode.Attributes.Append(xnumero);

            XmlAttribute attr_descrizione;
            attr_descrizione = xDoc.CreateAttribute("descrizione");
            attr_descrizione.Value = this.descrizione;
            xnode.Attributes.Append(attr_descrizione);


            XmlAttribute xnome;
            xnome = xDoc.CreateAttribute("nome");
            xnome.Value = nome;
            xnode.Attributes.Append(xnome);


            XmlAttribute attr_dint;
            attr_dint = xDoc.CreateAttribute("dint");
            attr_dint.Value = dint.ToString();
            xnode.Attributes.Append(attr_dint);

            XmlAttribute attr_dext;
            attr_dext = xDoc.CreateAttribute("dext");
            attr_dext.Value = dext.ToString();
            xnode.Attributes.Append(attr_dext);

            XmlAttribute attr_H;
            attr_H = xDoc.CreateAttribute("H");
            attr_H.Value = H.ToString();
            xnode.Attributes.Append(attr_H);

            XmlAttribute attr_gioco;
            attr_gioco = xDoc.CreateAttribute("gioco");
            attr_gioco.Value = gioco.ToString();
            xnode.Attributes.Append(attr_gioco);

            XmlAttribute attr_auto;
            attr_auto = xDoc.CreateAttribute("auto");
            attr_auto.Value = auto.ToString();
            xnode.Attributes.Append(attr_auto);

            XmlAttribute attr_esiste;
            attr_esiste = xDoc.CreateAttribute("esiste");
            attr_esiste.Value = esiste.ToString();
            xnode.Attributes.Append(attr_esiste);

            XmlAttribute attr_tipo;
            attr_tipo = xDoc.CreateAttribute("tipo");
            attr_tipo.Value = tipo.ToString();
            xnode.Attributes.Append(attr_tipo);


            XmlAttribute attr_tipo_str;
            attr_tipo_str = xDoc.CreateAttribute("tipo_str");
            // If tipo is outside 0 to 2, this indexing throws and the whole call fails without
            // returning a node.
            attr_tipo_str.Value = tipi[tipo];
            xnode.Attributes.Append(attr_tipo_str);

            return xnode;
        }
        /// <summary>
        /// Each attribute is handled on its own. A missing attribute leaves the field's current
        /// value, and a failed conversion shows a message box and moves on to the next attribute,
        /// so one bad node can raise several boxes and leave a partly loaded washer.
        /// </summary>
        public void xml_read(System.Xml.XmlNode xN)
        {
            string tipostr = "";

            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati  della rondella.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }


            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati  della rondella.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                try
                {
                    nome = xN.Attributes.GetNamedItem("nome").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della rondella.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("dint") != null)
            {
                try
                {
                    dint = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dint").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della rondella.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("dext") != null)
            {
                try
                {
                    dext = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dext").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della rondella.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("H") != null)
            {
                try
                {
                    H = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("H").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della rondella.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("gioco") != null)
            {
                try
                {
                    gioco = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gioco").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della rondella.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("auto") != null)
            {
                try
                {
                    auto = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("auto").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della rondella.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("esiste") != null)
            {
                try
                {
                    esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della rondella.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                try
                {
                    // tipo must be loaded before the tipo_str check below, because that check
                    // indexes tipi with this freshly read value.
                    tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della rondella.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("tipo_str") != null)
            {
                try
                {
                    tipostr = xN.Attributes.GetNamedItem("tipo_str").Value;
                    // If the loaded tipo is out of range, the indexing throws and the generic
                    // read-error box appears instead of the mismatch warning. A mismatch only
                    // warns; tipo keeps the loaded value.
                    if (tipostr != tipi[tipo])
                    {
                        MessageBox.Show("Il tipo di rondella non coincide con quelli disponibili.\n Verificare il tipo assegnato");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della rondella.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
        }
        #endregion funzioni XML rondelle per salvataggio della lista materiali


        /// <summary>
        /// Returns true when the copy completes and false only if an exception was caught. With
        /// mode "", numero, descrizione and esiste are copied as well; any other mode, including
        /// null, copies only geometry, auto and tipo. Example: mode "geom" copies dint, dext, H,
        /// gioco, auto and tipo, while this washer keeps its own numero and descrizione.
        /// </summary>
        public bool copia_dati(clRondella rondella_from, string mode)
        {
            bool ok = false;

            // A null source counts as success with nothing copied, unlike copia_dati_da_rondella,
            // which has no return value.
            if (rondella_from == null) return true;
            try
            {
                this.dint = rondella_from.dint;
                this.dext = rondella_from.dext;
                this.H = rondella_from.H;
                this.gioco = rondella_from.gioco;
                this.auto = rondella_from.auto;
                this.tipo = rondella_from.tipo;
                // Unlike copia_dati_da_rondella, this path copies numero, and it copies
                // descrizione only in the empty mode.
                if (mode == "")
                {
                    this.numero = rondella_from.numero;
                    this.descrizione = rondella_from.descrizione;
                    this.esiste = rondella_from.esiste;
                }
                ok = true;
            }
            catch (Exception)
            {
            }

            return ok;
        }
	}
}
