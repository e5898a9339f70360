/*
 * Describes one load condition: its category tag, partial factors, an owned clCarico with the load
 * data, and psi0/psi1/psi2 coefficients taken from that clCarico's tables. calcola_psi chooses the
 * table position from the tag and a category number. imposta updates selected fields through
 * sentinel values and then calls calcola_psi. categoria_str builds a readable label from the same
 * tag rules. xml_write stores the fields as attributes with the clCarico nested as a child
 * element, and xml_read restores them by attribute name; the psi values are not part of the XML,
 * and xml_read leaves them unchanged.
 */
using System;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
    public class clCondizioneCarico
    {
        //VARIABILI PUBBLICHE
        public int numero;
        public string descrizione="";
        public int tipo; //0=monoazione, 1=piu' di un'azione variabile
        public bool utente;
        public string tag=""; //tag=permanente, variabile_civile, variabile_neve_<1000(slm), neve_>1000(slm), variabile_neve, variabile_vento, variabile_temperatura, variabile, daimporre; variabile_(altre tips), variabile_(altro tipo)
        public int famiglia = 1; //individua le cond. di carico che vengono assoggetatte ad un coeff di riduzione, se la famiglia (1) e' la stessa.

        /// <summary>
        /// Three selectable partial factors. gamma_fond holds the one in use and both are
        /// serialized separately, so editing this array does not change gamma_fond.
        /// </summary>
        public double[] gamma_fond_opt = { 1.3, 1.5, 1.5 };
        public double gamma_fond = 1.5; //da gamma_fon_opt: indicizzata dall'utente
        public double gamma_sism = 1; //dallo spettro

        /// <summary>
        /// Created together with the condition and replaced only if calcola_psi or categoria_str
        /// finds it null; its tables supply the psi values and the category labels.
        /// </summary>
        public clCarico carico = new clCarico();

        public int ncat = 0; //solo per categorie di carico variabile-civile-(ncat)

        public int attiva = 1;
        /// <summary>
        /// -1 marks a psi not yet set; it stays until calcola_psi matches one of its tag rules.
        /// </summary>
        public double psi0 = -1;
        public double psi1 = -1;
        public double psi2 = -1;

        //FUNZIONI PUBBLICHE
        //imposta psi0,psi1,psi2 in base alla categoria di carico selezionata
        public int calcola_psi(string tagx, int ncatx)
        {
            // An empty tagx means the stored tag is used.
            if (tagx == "") { tagx = tag; }
            // Keeps the caller's category, because the variable branch below rewrites ncatx and
            // the snow branch must not see that rewrite.
            int ncatx_in = ncatx;
            if (tagx == "pp" || tagx == "perm")
            {
                psi0 = 1;
                psi1 = 1;
                psi2 = 1;
            }
            //carichi variabili
            if (tagx == "var" || tagx.StartsWith("variabile-"))
            {
                // Without a caller category, the stored ncat is shifted down by 2, so the read
                // below lands on position ncat itself: ncat 5 gives ncatx 3 and reads position 5.
                // An ncat of 0 or 1 gives a negative value and falls back to carico.cat_var, read
                // at cat_var + 2.
                if (ncatx < 0) { ncatx = ncat - 2; }
                if (ncatx < 0) { ncatx = carico.cat_var; }//in questo caso il valore ncat rappresenta la categoria di carico variabile
                if (carico == null) { carico = new clCarico(); }
                psi0 = carico.ArrValPsi0[ncatx + 2];
                psi1 = carico.ArrValPsi1[ncatx + 2];
                psi2 = carico.ArrValPsi2[ncatx + 2];
            }
            if (tagx.Contains("neve"))
            {
                // The snow category is offset from 11. ncatx=0 reads position 11 and ncatx=1 reads
                // position 12. Without a category passed by the caller, carico.carico_neve_cat is
                // used.
                if (ncatx_in < 0) { ncatx = carico.carico_neve_cat; }
                if (carico == null) { carico = new clCarico(); }
                psi0 = carico.ArrValPsi0[11 + ncatx];
                psi1 = carico.ArrValPsi1[11 + ncatx];
                psi2 = carico.ArrValPsi2[11 + ncatx];
            }
            // Wind uses the fixed table position 10, with no category.
            if (tagx.Contains("vento"))
            {
                if (carico == null) { carico = new clCarico(); }
                psi0 = carico.ArrValPsi0[10];
                psi1 = carico.ArrValPsi1[10];
                psi2 = carico.ArrValPsi2[10];
            }
            // Seismic conditions get zero coefficients; this is the last rule, so it overrides any
            // earlier match.
            if (tagx.Contains("sisma"))
            {
                psi0 = 0;
                psi1 = 0;
                psi2 = 0;
            }
            return 1;
        }

        /// <summary>
        /// Applies the same tag tests as calcola_psi, each later match overwriting the label. A
        /// maxlen of 0 or less means no truncation. A positive maxlen shorter than the label cuts
        /// it: "neve (&lt;=1000mslm)" with maxlen 4 gives "neve". Tags that match no rule return an
        /// empty string.
        /// </summary>
        public string categoria_str(string tagx, int ncatx, int maxlen)
        {
            if (tagx == "") { tagx = tag; }
            string rr = "";
            if (tagx == "pp") { rr = "peso proprio"; }
            if (tagx == "perm") { rr = "permanente"; }
            if (tagx == "var" || tagx.StartsWith("variabile-"))
            {
                if (ncatx < 0) { ncatx = carico.cat_var; }//in questo caso il valore ncat rappresenta la categoria di carico variabile
                if (carico == null) { carico = new clCarico(); }
                rr = carico.ArrCat1[ncatx] + "-" + carico.ArrCat1str[ncat];
            }
            if (tagx.Contains("neve"))
            {
                if (ncatx < 0) { ncatx = carico.carico_neve_cat; }
                if (carico == null) { carico = new clCarico(); }
                rr = "neve (<=1000mslm)";
                // Snow category 1 selects the above-1000 label; any other value keeps the default
                // one.
                if (ncatx == 1) { rr = "neve (> 1000 mlsm)"; }
            }
            if (tagx.Contains("vento"))
            {
                rr = "vento";
            }
            if (tagx.Contains("sisma"))
            {
                rr = "sisma";
            }
            if (maxlen < rr.Length && maxlen > 0) { rr = rr.Substring(0, maxlen); }
            return rr;
        }
        
        // imposta(num,"-1",-1,-1,tag,-1,-1,-1) e' possibile scegliere quali attributi non aggiornare
        public int imposta(int num, string descr, int tipox, int butente, string tagx, int fam, int ncatx, int attivax, int durata)
        {
            if (num > 0) { numero = num; }
            if (descr != "-1") { descrizione = descr; }
            if (tipox >= 0) { tipo = tipox; }
            if (butente == 0) { utente = false; }
            if (butente == 1) { utente = true; }
            if (tagx != "-1") { tag = tagx; }
            if (fam >= 0) { famiglia = fam; }
            if (ncatx >= 0) { ncat = ncatx; }
            if (attivax >= 0) { attiva = attivax; }
            // durata goes into the owned clCarico and is skipped when carico is null.
            if(durata>=0 && carico!=null) { carico.durata = durata; }
            // The stored tag is passed on, so psi values are recomputed even when tagx is "-1".
            calcola_psi(tag, ncatx);
            return 1;
        }

        /// <summary>
        /// Returns the element unattached, and the caller appends it. utente is written as "0" or
        /// "1" and gamma_fond_opt is joined by '|', matching the parsing in xml_read.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlElement xN_condcar;
            string s_usr = "";
            xN_condcar = xDoc.CreateElement("condizione_carico");
            xN_condcar.SetAttribute("numero", this.numero.ToString());
            xN_condcar.SetAttribute("descrizione", this.descrizione);
            xN_condcar.SetAttribute("tag", this.tag);
            xN_condcar.SetAttribute("ncat", this.ncat.ToString());
            xN_condcar.SetAttribute("tipo", this.tipo.ToString());
            xN_condcar.SetAttribute("famiglia", this.famiglia.ToString());
            s_usr = "0";
            if (this.utente) { s_usr = "1"; }
            xN_condcar.SetAttribute("utente", s_usr);
            xN_condcar.SetAttribute("attiva", this.attiva.ToString());
            xN_condcar.SetAttribute("gamma_fond_opt", clFunctionsGen.Array_to_string(gamma_fond_opt, "double", "|", 1));
            xN_condcar.SetAttribute("gamma_fond", gamma_fond.ToString());
            xN_condcar.SetAttribute("gamma_sism", gamma_sism.ToString());


            // The load data is nested as a child element. xml_read finds it with
            // SelectSingleNode("carico"), so it is read back only if that child is named carico.
            xN_condcar.AppendChild(carico.xml_write(ref xDoc));

            return xN_condcar;

        }

        /// <summary>
        /// Each attribute is optional, and a missing one keeps the current value. A conversion that
        /// throws shows a message box, and reading moves on to the next attribute.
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
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + err.Message);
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
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + err.Message);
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
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("famiglia") != null)
            {
                try
                {
                    this.famiglia = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("famiglia").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("utente") != null)
            {
                try
                {
                    s_source = xN.Attributes.GetNamedItem("utente").Value;
                    if (s_source == "0") { this.utente = false; }
                    // Any other text leaves utente unchanged.
                    if (s_source == "1") { this.utente = true; }
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }
            // Only a direct child named carico is read; without one, the existing clCarico keeps
            // its data.
            XmlNode xN_car = xN.SelectSingleNode("carico");
            if (xN_car != null)
            {
                this.carico.xml_read(xN_car);
            }

            if (xN.Attributes.GetNamedItem("tag") != null)
                    {
                        try
                        {
                            this.tag = xN.Attributes.GetNamedItem("tag").Value;
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                        }
                    }
            if (xN.Attributes.GetNamedItem("ncat") != null)
                    {
                        try
                        {
                            this.ncat = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("ncat").Value);
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + err.Message);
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
                            MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + err.Message);
                        }
                    }
           if (xN.Attributes.GetNamedItem("gamma_fond_opt") != null)
           {
               try
               {
                   // Replaces the array, so its length follows the stored text.
                   gamma_fond_opt = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("gamma_fond_opt").Value, new char[] { '|' });
               }
               catch (Exception err)
               {
                   MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + err.Message);
               }
           }
           if (xN.Attributes.GetNamedItem("gamma_fond") != null)
           {
               try
               {
                   gamma_fond = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gamma_fond").Value);
               }
               catch (Exception err)
               {
                   MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + err.Message);
               }
           }
           if (xN.Attributes.GetNamedItem("gamma_sism") != null)
           {
               try
               {
                   gamma_sism = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gamma_sism").Value);
               }
               catch (Exception err)
               {
                   MessageBox.Show("Impossibile caricare correttamente i dati della condizione di carico.\n Errore in fase di lettura.\n\n" + err.Message);
               }
           }
       


                
        }
    }
}
