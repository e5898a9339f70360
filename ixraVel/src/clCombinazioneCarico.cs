/*
 * Holds one load combination (number, description, type index, active flag, tag, an integer
 * duration value and an array of combination coefficients) and moves it to and from an XML
 * element. xml_write emits every field as an attribute of a combinazione_carico element, with the
 * coefficient array joined by '|'. xml_read looks each attribute up by name, so their order in the
 * element does not matter. The tipi labels are not serialized; only the index tipo is stored.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
    public class clCombinazioneCarico
    {
        public int numero;
        /// <summary>
        /// Written as one attribute with values separated by '|' and rebuilt by Array_db_from_str
        /// splitting on the same character, so the separator must match in both methods.
        /// </summary>
        public double[] coeff_comb; //gamma0*psi0 per le var accidentali; gamma0 per le var permanenti; psi0*... per i qsism di progetto

        public string[] tipi = { "SLU", "SISMA", "SLE" };
        /// <summary>
        /// Index into tipi, so meaningful values are 0 to 2; xml_read stores whatever integer it
        /// finds.
        /// </summary>
        public int tipo; // 0=SLU, 1=SISMA,2=SLE (vedi variabili tipi[])
        /// <summary>
        /// Integer flag starting at 1, written and read back as its decimal text.
        /// </summary>
        public int attiva = 1;
        public string tag = "";
        public string descrizione = "";
        public int idurata_car_min;

        /// <summary>
        /// Only creates the element; CreateElement does not attach it to xDoc, so the caller must
        /// append the returned node where it belongs.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlElement xN_combcar;
            string s_temp = "";
            xN_combcar = xDoc.CreateElement("combinazione_carico");
            xN_combcar.SetAttribute("numero", this.numero.ToString());
            xN_combcar.SetAttribute("descrizione", this.descrizione.ToString());
            // xml_read splits this text on the same '|' character.
            s_temp = clFunctionsGen.Array_to_string(coeff_comb, "double", "|", 1);
            xN_combcar.SetAttribute("coeff_comb", s_temp);
            xN_combcar.SetAttribute("tipo", this.tipo.ToString());
            xN_combcar.SetAttribute("attiva", this.attiva.ToString());
            xN_combcar.SetAttribute("idurata_car_min", this.idurata_car_min.ToString());
            xN_combcar.SetAttribute("tag", this.tag);

            return xN_combcar;

        }

        /// <summary>
        /// Each attribute is optional: a missing one leaves its field at the current value, so
        /// reading into a fresh object keeps the defaults (attiva 1, tag and descrizione empty). A
        /// conversion that throws shows a message box for that attribute only, and reading
        /// continues with the next one.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            string s_source = "";
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                try
                {
                    this.tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("coeff_comb") != null)
            {
                try
                {
                    s_source = xN.Attributes.GetNamedItem("coeff_comb").Value;
                    // Replaces the whole array, so its length comes from the stored text and not
                    // from any earlier coeff_comb.
                    this.coeff_comb = clFunctionsGen.Array_db_from_str(s_source, new char[] { '|' });
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
                if (xN.Attributes.GetNamedItem("tag") != null)
                {
                    try
                    {
                        this.tag = xN.Attributes.GetNamedItem("tag").Value;
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }
                if (xN.Attributes.GetNamedItem("attiva") != null)
                {
                    try
                    {
                        this.attiva = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("attiva").Value);
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }
                if (xN.Attributes.GetNamedItem("idurata_car_min") != null)
                {
                    try
                    {
                        this.idurata_car_min = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("idurata_car_min").Value);
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati della comb. di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                    }
                }
            
        }
    }
}
