/*
 * Holds seven parallel double arrays (N, e, V, Vort, M, Ni, Nf) with the numbers and text that
 * identify one load case, and moves that data between instances and XML. inizializza and
 * change_len give the seven arrays one common length, and copia_da_sollecitazione fills this
 * object from another one, copying the identifying fields, the arrays or both, chosen by opt and
 * mode. xml_write turns the object into a single element whose attributes hold scalars as text and
 * arrays as '|'-separated strings, and xml_read reads those attributes back one by one. Reading
 * never resizes the arrays as a group, so each array takes the length of its own stored string.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
    public class clSollecitazione
    {
        public int numero;
        /// <summary>
        /// Each of the seven arrays starts with one element, so a new object can be copied or
        /// written before inizializza is called; change_len checks only N.Length, so the code
        /// relies on all seven arrays having the same length.
        /// </summary>
        public double[] N = new double[1];
        public double[] e = new double[1];
        public double[] V = new double[1];
        public double[] Vort = new double[1];
        public double[] M = new double[1];
        public double[] Ni = new double[1];
        public double[] Nf = new double[1];

        public string descrizione = "";
        public int condizione_numero;

        public string tag = "";

        public int idurata_carico_min;
        public int tipo; //0: permanente, 1: lunga durata, 2: media durata, 3: breve durata, 4: sisma, 5: vento

        /// <summary>
        /// ridimensiona tutti gli array interni a newlen
        /// </summary>
        /// <param name="newlen">nuova dimensione desiderata</param>
        /// <returns></returns>
        public int change_len(int newlen)
        {
            // A length of zero or less is refused with a return of 0, and every array stays as it
            // was.
            if (newlen <= 0)
                return 0;

            // Only N's length is compared; when it already equals newlen the method returns 1
            // without touching the other six arrays.
            if (newlen == N.Length)
                return 1;

            // Each of the seven arrays is replaced by the helper's result for newlen, in the same
            // way for all of them, so N and the other six get the same treatment.
            N = clFunctionsGen.array_db_change_limits(N, newlen);
            V = clFunctionsGen.array_db_change_limits(V, newlen);
            M = clFunctionsGen.array_db_change_limits(M, newlen);
            e = clFunctionsGen.array_db_change_limits(e, newlen);
            Ni = clFunctionsGen.array_db_change_limits(Ni, newlen);
            Nf = clFunctionsGen.array_db_change_limits(Nf, newlen);
            Vort = clFunctionsGen.array_db_change_limits(Vort, newlen);

            return 1;
        }
        /// <summary>
        /// inizializza tutti gli array interni a dimensione n
        /// </summary>
        /// <param name="n"></param>
        public void inizializza(int n)
        {
            // New zero-filled arrays replace the old ones, so earlier values are dropped and
            // anyone still holding an old array keeps its old contents; a negative n makes the
            // array creation throw.
            N = new double[n];
            e = new double[n];
            V = new double[n];
            Vort = new double[n];
            M = new double[n];
            Ni = new double[n];
            Nf = new double[n];
        }
        /// <summary>
        /// copia array e dati da oggetto originario
        /// </summary>
        /// <param name="soll_origine"></param>
        /// <param name="opt"></param>
        public void copia_da_sollecitazione(clSollecitazione soll_origine, int opt, string mode = "")
        {
            // A null source leaves this object unchanged.
            if (soll_origine == null)
                return;

            // n comes from the source's N only, and the loop below reads the source's other six
            // arrays at the same indexes, so they must be at least n long.
            int n = soll_origine.N.GetLength(0);

            // Identifying fields are copied for any opt of 0 or more, or for mode "all" or
            // "denom"; descrizione is not among them. Example: opt 1 with mode "" copies only
            // these fields, while opt -1 with mode "soll" copies only the arrays.
            if ((opt >= 0) || (mode == "all") || (mode == "denom"))
            {
                this.numero = soll_origine.numero;
                this.condizione_numero = soll_origine.condizione_numero;
                this.tag = soll_origine.tag;
                this.tipo = soll_origine.tipo;
                this.idurata_carico_min = soll_origine.idurata_carico_min;                
            }

            // Arrays are copied only for opt 0 or mode "all" or "soll", so opt 0 on its own copies
            // both the identifying fields and the values.
            if ((opt == 0) || (mode == "all") || (mode == "soll"))
            {
                // New arrays are allocated before the loop, so this object takes length n and
                // never shares array instances with the source.
                this.inizializza(n);

                for (int i = 0; i < n; i++)
                {
                    this.N[i] = soll_origine.N[i];
                    this.M[i] = soll_origine.M[i];
                    this.Ni[i] = soll_origine.Ni[i];
                    this.Nf[i] = soll_origine.Nf[i];
                    this.V[i] = soll_origine.V[i];
                    this.Vort[i] = soll_origine.Vort[i];
                    this.e[i] = soll_origine.e[i];                      
                }
            }
                       
        }
    	#region routine fondamentali per scrittura e lettura XML
        /// <summary>
        /// genera un "nodo" XML contenente tutte le informazioni principali dell'oggetto
        /// </summary>
        /// <param name="xDoc">oggetto XMLDocument cui il nodo verrà assegnato</param>
        /// <returns>nodo generato</returns>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // The element is created from xDoc but not appended to it, so the caller has to attach
            // the returned node; every value is stored as an attribute of this one element.
            XmlNode xN_res = xDoc.CreateElement("sollecitazione");//Creo l'elemento radice. Occorre passare il riferimento allo XML document            
            //un metodo alternativo è nodeRadice = xDoc.DocumentElement
            //CreateElement restituisce come tipo XmlNode fortemente tipizzato. Occorre fare un cast ad XmlElement se si vogliono impostare gli ATTRIBUTI.
            //se non si imposta il radice sono comunque State scritti gli elementi figli...
 
            ((XmlElement)xN_res).SetAttribute("numero", this.numero.ToString());//salva numero progettazione
            ((XmlElement)xN_res).SetAttribute("tag", this.tag);//salva tag
            ((XmlElement)xN_res).SetAttribute("descrizione", this.descrizione);//salva descrizione
            ((XmlElement)xN_res).SetAttribute("N", clFunctionsGen.Array_to_string(this.N,"double","|",1));//salva N
            ((XmlElement)xN_res).SetAttribute("e", clFunctionsGen.Array_to_string(this.e,"double","|",1));//salva e
            ((XmlElement)xN_res).SetAttribute("V", clFunctionsGen.Array_to_string(this.V, "double", "|",1));//salva V
            ((XmlElement)xN_res).SetAttribute("Vort", clFunctionsGen.Array_to_string(this.Vort, "double", "|",1));//salva Vort
            ((XmlElement)xN_res).SetAttribute("M", clFunctionsGen.Array_to_string(this.M, "double", "|",1));//salva M
            ((XmlElement)xN_res).SetAttribute("Ni", clFunctionsGen.Array_to_string(this.Ni, "double", "|",1));//salva Ni
            ((XmlElement)xN_res).SetAttribute("Nf", clFunctionsGen.Array_to_string(this.Nf, "double", "|",1));//salva Nf
            ((XmlElement)xN_res).SetAttribute("idurata_carico_min", this.idurata_carico_min.ToString());//salva durata di carico
            ((XmlElement)xN_res).SetAttribute("tipo", this.tipo.ToString());//salva tipo
            return xN_res;
        }

        /// <summary>
        /// legge tutte le informazioni principali dell'oggetto da un nodo XML specificato
        /// </summary>
        /// <param name="xN">nodo da cui leggere le informazioni</param>
        /// <returns></returns>
        public void xml_read(XmlNode xN)
        {
            // Each attribute is read only when present, so a missing one keeps the value the
            // object already had; each read has its own try, so a failing attribute shows a
            // message and reading continues with the next one.
            if (xN.Attributes.GetNamedItem("numero") != null)
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sollecitazione.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            // descrizione and tag are taken as the raw attribute text, with no conversion.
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

            // idurata_carico_min and tipo go through the same integer conversion as numero.
            if (xN.Attributes.GetNamedItem("idurata_carico_min") != null)
                try
                {
                    this.idurata_carico_min = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("idurata_carico_min").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sollecitazione.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("tipo") != null)
                try
                {
                    this.tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sollecitazione.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            if (xN.Attributes.GetNamedItem("tag") != null)
            {
                try
                {
                    this.tag = xN.Attributes.GetNamedItem("tag").Value;
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sollecitazione.\n Errore in fase di lettura.\n\n" + err.Message);
                }
            }

            // Each array is parsed separately and replaces the current one whole, so its length
            // follows its stored string, and the seven arrays can end up with different lengths if
            // the attributes differ; change_len is not called here.
            if (xN.Attributes.GetNamedItem("N") != null)
                try 
	            {	        
	                this.N = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("N").Value, new char[] { '|' }, false);
	            }
	            catch (Exception err)
	            {		
		            MessageBox.Show("Impossibile caricare correttamente i dati della sollecitazione.\n Errore in fase di lettura.\n\n" + err.Message);
	            }

            if (xN.Attributes.GetNamedItem("e") != null)
                try
                {
                    this.e = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("e").Value, new char[] { '|' }, false);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sollecitazione.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("V") != null)
                try
                {
                    this.V = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("V").Value, new char[] { '|' }, false);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sollecitazione.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("Vort") != null)
                try
                {
                    this.Vort = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Vort").Value, new char[] { '|' }, false);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sollecitazione.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("M") != null)
                try
                {
                    this.M = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("M").Value, new char[] { '|' }, false);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sollecitazione.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("Ni") != null)
                try
                {
                    this.Ni = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Ni").Value, new char[] { '|' }, false);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sollecitazione.\n Errore in fase di lettura.\n\n" + err.Message);
                }

            if (xN.Attributes.GetNamedItem("Nf") != null)
                try
                {
                    this.Nf = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Nf").Value, new char[] { '|' }, false);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati della sollecitazione.\n Errore in fase di lettura.\n\n" + err.Message);
                }   
        }
        #endregion
    }
}
