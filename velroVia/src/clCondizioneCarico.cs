/*
 * Holds one load condition with its nested clCarico, and sets its psi coefficients from a text tag
 * through lookups in that clCarico's psi tables. imposta updates only the fields whose arguments
 * are not sentinel values, then picks psi values by matching substrings of the tag it was given.
 * xml_write stores the fields as attributes of a "condizione_carico" element, with the clCarico
 * added as a child element, and xml_read restores them attribute by attribute. The psi values are
 * not part of the XML, and xml_read does not call imposta, so after loading they keep whatever
 * values the object already had.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Xml;
using System.Xml.XPath;

namespace velroVia
{
    public class clCondizioneCarico
    {
        public int numero = 0;
        public string descrizione = "";
        public int tipo = 0;// OBSOLETO
        public bool utente = false;
        public string tag = "";
        public int famiglia = 1; // famiglia condizioni di carico            
        // ossia: 1 = SLU (Strutturale)
        //        2 = SLU_GEO (Geotecnico)
        //        3 = SLU_EQU (verifica EQUilibrio ribaltamento)
        //        4 = SLU_UPL (verifica UPLifting, ascisse di carichi che agiscono con g sfavorevoli)
        //        5 = SLE
        //        6 = Sismica           
        //        7 = Termica
        #region fondazione
        public double[] gamma_fond_opt = { 1.3, 1.5, 1.5 }; // OBSOLETO SOSTITUITO DA ArrValGamma_0 ... OBSOLETO-NW
        public double gamma_fond = 1.5; // OBSOLETO METODO Arr Val Gamma ...OBSOLETO-OBSOLETO_FETM-OBSOLETO_ORIGINARIO        
        public double gamma_sism = 1;
        #endregion
        /// <summary>
        /// Created up front, and imposta creates it again if it is null before reading psi tables
        /// for "var", "neve" or "vento" tags.
        /// </summary>
        public clCarico carico = new clCarico();
        /// <summary>
        /// Used as an offset into the carico psi tables: "var" tags read index ncat + 2, for
        /// example ncat = 0 reads index 2.
        /// </summary>
        public int ncat = 0;

        public int attiva = 1;

        #region coefficienti psi precisi qlli definitivi -1 = verificare norma per decidere
        /// <summary>
        /// These stay at -1 until imposta matches a tag; a call whose tag matches none of the
        /// checks leaves them unchanged.
        /// </summary>
        public double psi0 = -1;
        public double psi1 = -1;
        public double psi2 = -1;
        #endregion        
        #region funzioni
        /// <summary>
        /// Applies a partial update in which each argument has a "leave as is" value: num &lt;= 0,
        /// the string "-1", or a negative int, while butente changes utente only when it is 0 or 1.
        /// The psi step then uses the tagx argument and not the stored tag, and it uses the ncat
        /// field after ncatx has been applied.
        /// </summary>
        public int imposta(
            int num,
            string descr,
            int tipox, // non usato
            int butente, //  non uato
            string tagx,
            int fam,
            int ncatx,
            int attivax,
            int durata)
        {
            if (num > 0) this.numero = num;
            if (descr != "-1") this.descrizione = descr;
            if (tipox >= 0) this.tipo = tipox;
            if (butente == 0) this.utente = false;
            if (butente == 1) this.utente = true;
            if (tagx != "-1") this.tag = tagx;
            if (fam >= 0) this.famiglia = fam;
            if (ncatx >= 0) this.ncat = ncatx;
            if (attivax >= 0) this.attiva = attivax;
            // A non-negative durata is passed to the existing carico only; unlike the tag branches
            // below, this step does not create a clCarico when it is null.
            if (durata >= 0)
            {
                if (this.carico != null)
                    carico.durata = durata;
            }
            // in base al tag mettiamo a posto i coefficienti psi e quant'altro...
            if (tagx == "pp" || tagx == "perm")
            {
                // The tag checks below are not exclusive and run in order, so the last match
                // decides. For example, a tag containing both "vento" and "sisma" first reads
                // index 10 and then ends with all three values at 0.
                psi0 = 1.0; psi1 = 1.0; psi2 = 1.0;
            }
            if (tagx == "var")
            {
                // The psi tables live on the clCarico instance, so a carico must exist before they
                // are read.
                if (carico == null) carico = new clCarico();
                // The ncat field already holds ncatx if that value was non-negative, so for
                // example ncatx = 1 reads index 3.
                psi0 = carico.ArrValPsi0[ncat + 2];
                psi1 = carico.ArrValPsi1[ncat + 2];
                psi2 = carico.ArrValPsi2[ncat + 2];
            }

            // Snow uses slot 11 + ncat, taken from the ncat field. For example, ncat = 1
            // reads index 12, and a negative ncatx keeps the old category.
            if (tagx.Contains("neve"))
            {
                if (carico == null) carico = new clCarico();
                psi0 = carico.ArrValPsi0[11 + ncat];
                psi1 = carico.ArrValPsi1[11 + ncat];
                psi2 = carico.ArrValPsi2[11 + ncat];
            }
            if (tagx.Contains("vento"))
            {
                if (carico == null) carico = new clCarico();
                // Wind always reads slot 10, whatever ncat holds.
                psi0 = carico.ArrValPsi0[10];
                psi1 = carico.ArrValPsi1[10];
                psi2 = carico.ArrValPsi2[10];
            }
            if (tagx.Contains("sisma"))
            {
                // This is the last check, so a tag containing "sisma" always ends with zero psi
                // values, whatever the earlier branches set.
                psi0 = 0.0; psi1 = 0.0; psi2 = 0.0;
            }

            // The result is always 1; callers get no signal about which fields changed.
            return 1;
        }

        //----------------------------------------------------------------

        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // ritorna il nodo xml della classe
            XmlNode xnode;
            string stredd = "";

            // As in any XmlDocument factory call, the element is created unattached; the caller
            // attaches the returned node.
            xnode = xDoc.CreateElement("condizione_carico");

            ((XmlElement)xnode).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)xnode).SetAttribute("descrizione", this.descrizione);
            ((XmlElement)xnode).SetAttribute("tag", this.tag);
            ((XmlElement)xnode).SetAttribute("ncat", this.ncat.ToString());
            ((XmlElement)xnode).SetAttribute("tipo", this.tipo.ToString());
            ((XmlElement)xnode).SetAttribute("famiglia", this.famiglia.ToString());
           
            // The bool is written as "0" or "1", the only two strings xml_read turns back into
            // false or true.
            stredd = "0";
            if (this.utente) stredd = "1";
            ((XmlElement)xnode).SetAttribute("utente", stredd);

            ((XmlElement)xnode).SetAttribute("attiva", this.attiva.ToString());
            // parametri fondazioni
            ((XmlElement)xnode).SetAttribute("gamma_fond_opt",
                clFunctionGen.Array_to_string(this.gamma_fond_opt, "double", "|", 1));
            ((XmlElement)xnode).SetAttribute("gamma_fond", this.gamma_fond.ToString());
            ((XmlElement)xnode).SetAttribute("gamma_sism", this.gamma_sism.ToString());

            // The child's layout is up to clCarico.xml_write; xml_read looks for it by the element
            // name "carico".
            xnode.AppendChild(this.carico.xml_write(ref xDoc));

            return xnode;
        }
        /// <summary>
        /// Reads attributes one at a time; a missing attribute keeps the current value, and a
        /// failed conversion shows a message box and moves on. The tag and ncat values are
        /// restored, but the psi coefficients are not worked out again from them.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            string st_dd = "";
            XmlNode xnode;

            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    this.numero = clFunctionGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                try
                {
                    this.tipo = clFunctionGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("famiglia") != null)
            {
                try
                {
                    this.famiglia = clFunctionGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("famiglia").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("utente") != null)
            {
                try
                {
                    st_dd = xN.Attributes.GetNamedItem("utente").Value;
                    // Any value other than "0" or "1" leaves utente as it was.
                    if (st_dd == "0") this.utente = false;
                    if (st_dd == "1") this.utente = true;                    
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            // SelectSingleNode returns only the first matching child, and when there is none the
            // existing carico keeps its current values.
            xnode = xN.SelectSingleNode("carico"); // si presuppone che esista sempre un solo nodo carico
            if (xnode != null)
            {
                this.carico.xml_read(xnode);
            }
            if (xN.Attributes.GetNamedItem("tag") != null)
            {
                try
                {
                    this.tag = xN.Attributes.GetNamedItem("tag").Value;

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("ncat") != null)
            {
                try
                {
                    this.ncat = clFunctionGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("ncat").Value);

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }            
            if (xN.Attributes.GetNamedItem("attiva") != null)
            {
                try
                {
                    this.attiva = clFunctionGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("attiva").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
         

            // parametri fond
            if (xN.Attributes.GetNamedItem("gamma_fond_opt") != null)
            {
                try
                {
                    // Parsed with the same '|' separator and trailing 1 used by xml_write, so the
                    // stored array reads back as it was written.
                    this.gamma_fond_opt = clFunctionGen.array_db_from_string(
                        xN.Attributes.GetNamedItem("gamma_fond_opt").Value,
                        '|',
                        1);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("gamma_fond") != null)
            {
                try
                {
                    // gamma_fond and gamma_sism go through the double conversion, unlike the int
                    // fields, because xml_write stores them as decimal text.
                    this.gamma_fond = clFunctionGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("gamma_fond").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("gamma_sism") != null)
            {
                try
                {
                    this.gamma_sism = clFunctionGen.func_converti_string_to_db(
                        xN.Attributes.GetNamedItem("gamma_sism").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            
        }
        #endregion
    }

}
