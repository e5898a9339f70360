/*
 * Holds one load's data and the operations on it. The data covers duration and combination codes,
 * scalar load values, six force and moment components, and a position along an element of length
 * Lt. Position is kept both as an absolute distance and as a coordinate on [-1,1], and the two
 * conversion methods can store their result back into the fields. Duration is one integer code
 * that indexes Arr_durate_carico and also picks the column of the Kmod table. Loads are filled by
 * copying from another clCarico, a clSollecitazione or a clCondizioneCarico, or by reading back
 * the XML element that xml_write produces, attribute by attribute with the same names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class clCarico
    {
        public string[] Arr_categoria = new string[15] { "peso proprio", "permanente", "A", "B", "C", "D", "E", "F", "G", "H", "vento", "neve<=1000 m", "neve>1000 m", "var. termiche", "eccez/sisma" };
        /// <summary>
        /// Each duration's position in this array is its durata code. durata_from_str maps each
        /// name's first letter (p, l, m, b, i) back to this index, durata_str_short indexes the
        /// array directly, and Kmod uses the same index as its table column, so reordering these
        /// names breaks all three.
        /// </summary>
        public string[] Arr_durate_carico = new string[5] { "permanente", "lunga durata", "media durata", "breve durata", "istantaneo" };

        public string nome;
        public int numero;
        public int cat_var;

        /// <summary>
        /// scala and inizializza leave these scalar load values untouched, because they only act on
        /// Fz..Mz. copia_da_carico copies them, and xml_write and xml_read persist each under an
        /// attribute of the same name.
        /// </summary>
        public double carico_pp_calcolato;
        public double carico_perm;
        public double carico_var;
        public double carico_neve;
        public double carico_psivar;
        public double carico_psi_neve;
        public double carico_vento;
        public double carico_sisma;
        public int carico_neve_cat;

        /// <summary>
        /// Duration code, expected in 0..4. durata_str_short indexes Arr_durate_carico with it, and
        /// Kmod returns 0 when it is 5 or more.
        /// </summary>
        public int durata;
        public bool distribuito;
        /// <summary>
        /// Index into combinazione_tipi (0..2). xml_write stores the matching name next to the
        /// number, and xml_read checks that the two agree.
        /// </summary>
        public int combinazione_tipo;

        /// <summary>
        /// These six components are the only values that scala multiplies and that inizializza sets
        /// to zero.
        /// </summary>
        public double Fz;
        public double Fx;
        public double Fy;
        public double Mx;
        public double My;
        public double Mz;

        /// <summary>
        /// Written as the n3D attribute only when positive, so the default 0 leaves it out of the
        /// XML.
        /// </summary>
        public int nodo3Dnum;
    
        /// <summary>
        /// Matches on the first letter only, ignoring case. For example "Breve durata" becomes
        /// "breve durata", which starts with "b" and returns 3. A string that matches no letter,
        /// including an empty one, returns 0 and is treated as permanent.
        /// </summary>
        public int durata_from_str(string s)
        {
            string s1 = s.ToLower();
            if(s1.StartsWith("p"))
                return 0;
            if (s1.StartsWith("l"))
                return 1;
            if (s1.StartsWith("m"))
                return 2;
            if (s1.StartsWith("b"))
                return 3;
            if (s1.StartsWith("i"))
                return 4;
         
            return 0;
        }


        /// <summary>
        /// Returns the first word of the duration name, cut to maxlen characters when maxlen is
        /// positive and shorter than that word. For example, durata 1 gives "lunga", and with
        /// maxlen 3 it gives "lun".
        /// </summary>
        public string durata_str_short(int maxlen)
        {
            string s = Arr_durate_carico[durata].ToLower().Split(' ')[0];
            if (maxlen > 0&&maxlen<s.Length)
                s = s.Substring(0, maxlen);
            // With maxlen 5 the truncated words would be "perma" and "istan", so these two cases
            // are replaced with "perm." and "ist." after truncation. Both checks must stay below
            // the Substring step so they overwrite its result.
            if (maxlen == 5 && durata == 0)
                s = "perm.";
            if (maxlen == 5 && durata == 4)
                s = "ist.";
          
            return s;
        }
        /// <summary>
        /// Maps an absolute position on [0, Lt] to the coordinate 2*x/Lt - 1 on [-1, 1]. When
        /// bset_xpos_iso is true the result is also stored in xpos_iso.
        /// </summary>
        public double xpos_iso_da_L(double Lt,double  x_abs, bool bset_xpos_iso)
        {
            if (Lt == 0)
                return 0;
            // A negative x_abs means "use the stored position", so callers can pass -1 to convert
            // xpos_abs. Its default of -100 is also negative, which sends it to the range check
            // below.
            if (x_abs < 0)
                x_abs = xpos_abs;

            // Returns 0 for positions outside the element without touching xpos_iso. The same 0 is
            // also the value for the midpoint.
            if (x_abs < 0 || x_abs > Lt)
                return 0;

            // For example, Lt=4 and x_abs=1 give 2*1/4 - 1 = -0.5, and x_abs=4 gives 1.
            double x = 2 * x_abs / Lt - 1;

            if (bset_xpos_iso)
                xpos_iso = x;
            return x;
        }
        /// <summary>
        /// Inverse of xpos_iso_da_L. It maps a coordinate on [-1, 1] back to a distance on [0, Lt]
        /// and stores it in xpos_abs only when bset_xpos_abs is true.
        /// </summary>
        public double xpos_abs_from_iso(double Lt,double x_iso, bool bset_xpos_abs = false)
        {
            if (Lt == 0)
                return 0;
            // An out-of-range x_iso falls back to the stored xpos_iso. If that is also out of
            // range, such as the default -100, the method returns 0.
            if (x_iso < -1 || x_iso > 1)
                x_iso = xpos_iso;
            if (x_iso < -1 || x_iso > 1)
                return 0;

            // For example, Lt=4 and x_iso=-0.5 give 4/2 + (-0.5)*4/2 = 2 - 1 = 1, which
            // round-trips the example in xpos_iso_da_L.
            double x_abs = Lt / 2 + x_iso * Lt / 2;
            if (bset_xpos_abs)
                xpos_abs = x_abs;
            return x_abs;
        }

        /// <summary>
        /// Multiplies the six components in place and always returns 1. A factor of 0 zeroes them
        /// the same way inizializza does.
        /// </summary>
        public int scala(double fatt)
        {
            Fx = fatt * Fx;
            Fy = fatt * Fy;
            Fz = fatt * Fz;
            Mx = fatt * Mx;
            My = fatt * My;
            Mz = fatt * Mz;
            return 1;
        }
        /// <summary>
        /// Looks up a value from a 3x5 table. The row is classe_servizio - 1 and the column is
        /// durata.
        /// </summary>
        public double Kmod(int norma)
        {
            double kmod = 0;
            // Table used for any norma other than 0 and 2.
            double[,] Arr = new double[,]   {{0.6,0.7,0.8,0.9,1.0},
                                             {0.6,0.7,0.8,0.9,1.0},
                                             {0.5,0.55,0.65,0.7,0.9}};
            // The tables for norma 0 and norma 2 are identical. They differ from the default only
            // in the last column of the first two rows, which holds 1.1 instead of 1.0.
            if (norma == 0)
                Arr = new double[,]   {{0.6,0.7,0.8,0.9,1.1},
                                             {0.6,0.7,0.8,0.9,1.1},
                                             {0.5,0.55,0.65,0.7,0.9}};
            if(norma==2)
                Arr = new double[,]   {{0.6,0.7,0.8,0.9,1.1},
                                             {0.6,0.7,0.8,0.9,1.1},
                                             {0.5,0.55,0.65,0.7,0.9}};
            
            // Only service classes 1..3 and durata codes below 5 reach the table, and anything
            // else returns 0. For example, the default classe_servizio 3 with durata 2 reads
            // Arr[2,2] = 0.65, while classe_servizio 1 with durata 4 gives 1.1 for norma 0 and 1.0
            // for norma 1.
            if (classe_servizio < 4 && classe_servizio > 0 && durata < 5)
                kmod = Arr[classe_servizio - 1,durata];
            return kmod;
        }

        /// <summary>
        /// Delegates to clFunctionsGen.gammaM and passes this load's combinazione_tipo along with
        /// the caller's arguments, so the result depends on which combination type the load
        /// carries.
        /// </summary>
        public double gammaMu(int Norma, string classe_legno, int colonna, int gM_2018_sism_opt, int ver_unione_2018)
        {
            double gammaMu = 0;

            gammaMu=clFunctionsGen.gammaM(Norma, classe_legno, colonna, combinazione_tipo, gM_2018_sism_opt,  ver_unione_2018);
            return gammaMu;
        }

       
        /// <summary>
        /// Resets only the six components. The scalar load values, the durations and the positions
        /// keep their values.
        /// </summary>
        public void inizializza()
        {
            Fx = 0;
            Fy = 0;
            Fz = 0;
            Mx = 0;
            My = 0;
            Mz = 0;
        }

        /// <summary>
        /// Copies identity, duration, service class, unit, components, flags and all scalar load
        /// values from another load. It does not copy tag, nodo3Dnum, xpos_iso, xpos_abs or
        /// Parametri, so these keep this instance's values.
        /// </summary>
        public void copia_da_carico(clCarico carico)
        {
         
            descrizione = carico.descrizione;
            nome = carico.nome;
            numero = carico.numero;
            durata = carico.durata;
            combinazione_tipo= carico.combinazione_tipo;
            classe_servizio = carico.classe_servizio;
            UM = carico.UM;
            Fx = carico.Fx;
            Fy = carico.Fy;
            Fz = carico.Fz;
            Mx = carico.Mx;
            My = carico.My;
            Mz = carico.Mz;
            stampa = carico.stampa;
            attiva = carico.attiva;
            famiglia = carico.famiglia;
            cat_var = carico.cat_var;
            distribuito = carico.distribuito;
            carico_pp = carico.carico_pp;
            carico_perm = carico.carico_perm;
            carico_var = carico.carico_var;
            carico_neve = carico.carico_neve;
            carico_vento = carico.carico_vento;
            carico_psivar = carico.carico_psivar;
            carico_psi_neve = carico.carico_psi_neve;
            carico_neve_espl = carico.carico_neve_espl;
            carico_pp_calcolato=carico.carico_pp_calcolato;
            // When the source's carico_neve is -1, carico_neve_espl is forced to -1 whatever value
            // was copied two lines above.
            if (carico.carico_neve == -1)
                carico_neve_espl = -1;
            carico_neve_cat = carico.carico_neve_cat;
            carico_var_durata = carico.carico_var_durata;
            carico_neve_durata = carico.carico_neve_durata;
            carico_sisma = carico.carico_sisma;
        }

        /// <summary>
        /// Takes identity and type from a stress object. Every assignment is guarded by opt &gt;=
        /// 0, so a negative opt leaves the load unchanged, and a null argument returns at once.
        /// </summary>
        public void imposta_da_sollecitazione(clSollecitazione sollecitazione, int opt)
        {
            
            if (sollecitazione == null) return;
            if(opt>=0)descrizione= sollecitazione.descrizione;
            // The durata code comes from the stress object's idurata_carico_min.
            if (opt >= 0) durata = sollecitazione.idurata_carico_min;
            if (opt >= 0)  numero = sollecitazione.numero;
            if (opt >= 0)  tag = sollecitazione.tag;
            if (opt >= 0)  combinazione_tipo = sollecitazione.tipo;

        }
        /// <summary>
        /// Returns 0 and changes nothing for a null condition, and returns 1 after copying. The
        /// durata code is read from the condition's own nested carico.
        /// </summary>
        public int imposta_da_condizione(clCondizioneCarico cond)
        {
            if (cond == null) return 0;
            numero = cond.numero;
            descrizione = cond.descrizione;
            durata = cond.carico.durata;
            tag = cond.tag;
            return 1;
        }

        public string descrizione = "";
        /// <summary>
        /// ArrCat1 and ArrCat1str are parallel, 12 entries each. The last four labels of ArrCat1str
        /// are empty.
        /// </summary>
        public string[] ArrCat1 = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "vento", "neve<=1000slm", "neve>1000slm", "var. termiche" };
        public string[] ArrCat1str = new string[] { "residenziale", "uffici", "susc. affollam.", "commerciale", "Biblio, mag, arch,, ind.", "rimesse,parch.<30kN", "rimesse,parch.>30kN", "coperture", "", "", "", "" };
        /// <summary>
        /// ArrCat2 and the three ArrValPsi arrays are parallel with 15 entries each, so the same
        /// index selects a category and its three values.
        /// </summary>
        public string[] ArrCat2 = new string[] { "A", "B1", "B2", "C1", "C2", "C3", "D1", "D2", "E1", "E2", "F", "G", "H1", "H2", "H3" };
        public double[] ArrValPsi0 = new double[] { 1.00, 1.00, 0.70, 0.70, 0.70, 0.70, 1.00, 0.70, 0.70, 0.00, 0.60, 0.50, 0.70, 0.60, 0.00 };
        public double[] ArrValPsi1 = new double[] { 1.00, 1.00, 0.50, 0.50, 0.70, 0.70, 0.90, 0.70, 0.50, 0.00, 0.20, 0.20, 0.50, 0.50, 0.00 };
        public double[] ArrValPsi2 = new double[] { 1.00, 1.00, 0.30, 0.30, 0.60, 0.60, 0.80, 0.60, 0.30, 0.00, 0.00, 0.00, 0.20, 0.00, 0.00 };
        public int famiglia = 1;
        public string tag = "";

        /// <summary>
        /// -1 is the initial value of these two fields. copia_da_carico forces carico_neve_espl
        /// back to -1 when the source's carico_neve is -1.
        /// </summary>
        public double carico_pp = -1;
        public double carico_neve_espl = -1;
        /// <summary>
        /// By the order of Arr_durate_carico, these default codes 2 and 3 mean "media durata" and
        /// "breve durata".
        /// </summary>
        public int carico_var_durata = 2;
        public int carico_neve_durata = 3;
        /// <summary>
        /// -100 lies outside both valid ranges and acts as "not set". xml_write omits xpos_iso
        /// while it is exactly -100 and omits xpos_abs while it is negative, and xpos_abs_from_iso
        /// rejects the stored xpos_iso while it is out of range.
        /// </summary>
        public double xpos_iso = -100;
        public double xpos_abs = -100;


        /// <summary>
        /// Builds a "carico" element with one attribute per field and a "Parametri" child holding
        /// each parameter's own XML. xml_read reads the same attribute names back.
        /// combinazione_tipo must be 0..2 here, because it indexes combinazione_tipi to produce
        /// combinazione_tipo_str.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xN = xDoc.CreateElement("carico");
            ((XmlElement)xN).SetAttribute("numero", numero.ToString());
            ((XmlElement)xN).SetAttribute("descrizione", descrizione);
            ((XmlElement)xN).SetAttribute("nome", nome);
            ((XmlElement)xN).SetAttribute("UM", UM);
            ((XmlElement)xN).SetAttribute("tag", tag);

            //-----parametri--------------//
            XmlNode xNpar = xDoc.CreateElement("Parametri");
            // The Parametri container is attached before the loop. Each parameter element is then
            // appended into it, so the container is written even when the list is empty.
            xN.AppendChild(xNpar);
            XmlNode xNpara;
            foreach (clParametro par in Parametri)
            {
                xNpara = par.xml_write(ref xDoc);
                xNpar.AppendChild(xNpara);
            }
            //-----carichi----------//
            ((XmlElement)xN).SetAttribute("durata", durata.ToString());
            ((XmlElement)xN).SetAttribute("famiglia", famiglia.ToString());
            ((XmlElement)xN).SetAttribute("distribuito", distribuito.ToString());
            ((XmlElement)xN).SetAttribute("combinazione_tipo", combinazione_tipo.ToString());
            ((XmlElement)xN).SetAttribute("combinazione_tipo_str", combinazione_tipi[combinazione_tipo]);

            // The n3D attribute is written only for positive node numbers, and xml_read skips it
            // when the attribute is missing.
            if(nodo3Dnum>0)((XmlElement)xN).SetAttribute("n3D", nodo3Dnum.ToString());
            ((XmlElement)xN).SetAttribute("cat_var", cat_var.ToString());
            ((XmlElement)xN).SetAttribute("carico_pp", carico_pp.ToString());
            ((XmlElement)xN).SetAttribute("carico_pp_calcolato", carico_pp_calcolato.ToString());
            ((XmlElement)xN).SetAttribute("carico_perm", carico_perm.ToString());
            ((XmlElement)xN).SetAttribute("carico_var", carico_var.ToString());
            ((XmlElement)xN).SetAttribute("carico_neve", carico_neve.ToString());
            ((XmlElement)xN).SetAttribute("carico_psivar", carico_psivar.ToString());
            ((XmlElement)xN).SetAttribute("carico_psi_neve", carico_psi_neve.ToString());
            ((XmlElement)xN).SetAttribute("carico_neve_espl", carico_neve_espl.ToString());
            ((XmlElement)xN).SetAttribute("carico_neve_durata", carico_neve_durata.ToString());
            ((XmlElement)xN).SetAttribute("carico_var_durata", carico_var_durata.ToString());
            ((XmlElement)xN).SetAttribute("carico_neve_cat", carico_neve_cat.ToString());
            ((XmlElement)xN).SetAttribute("carico_vento", carico_vento.ToString());
            ((XmlElement)xN).SetAttribute("carico_sisma", carico_sisma.ToString());
            ((XmlElement)xN).SetAttribute("Fz", Fz.ToString());
            ((XmlElement)xN).SetAttribute("Fx", Fx.ToString());
            ((XmlElement)xN).SetAttribute("Fy", Fy.ToString());
            ((XmlElement)xN).SetAttribute("Mx", Mx.ToString());
            ((XmlElement)xN).SetAttribute("My", My.ToString());
            ((XmlElement)xN).SetAttribute("Mz", Mz.ToString());
            ((XmlElement)xN).SetAttribute("classe_servizio", classe_servizio.ToString());
            ((XmlElement)xN).SetAttribute("stampa", stampa.ToString());
            ((XmlElement)xN).SetAttribute("attiva", attiva.ToString());
            // Positions are rounded to 4 decimals and are written only when set, matching the
            // sentinels on the field declarations.
            if (xpos_iso != -100)
                ((XmlElement)xN).SetAttribute("xpos_iso", Math.Round(xpos_iso, 4).ToString());
            if (xpos_abs >= 0)
                ((XmlElement)xN).SetAttribute("xpos_abs", Math.Round(xpos_abs, 4).ToString());

            return xN;
        }
        /// <summary>
        /// Reads the attributes written by xml_write. A missing attribute leaves its field at its
        /// current value, so defaults or earlier values remain.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            string str="";
            //--------------------------------//
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                // Each attribute sits in its own try block. A value that fails to convert shows a
                // message box, leaves that field unchanged and lets reading continue with the next
                // attribute.
                try
                { numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                { descrizione = xN.Attributes.GetNamedItem("descrizione").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                try
                {nome = xN.Attributes.GetNamedItem("nome").Value; }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("UM") != null)
            {
                try
                { UM = xN.Attributes.GetNamedItem("UM").Value;}
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("tag") != null)
            {
                try
                { tag = xN.Attributes.GetNamedItem("tag").Value;}
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            //-------------------------------//
            clParametro par = null;
            // Parameters are merged by tag. A parametro whose tag matches an existing entry
            // updates that entry in place, and any other tag appends a new clParametro, which then
            // reads its own data.
            foreach (XmlNode xNpar in xN.SelectNodes("Parametri/parametro"))
            {
                // str is reset on each pass, so a parametro without a tag attribute is matched
                // against the tag "".
                str = "";
                if (xNpar.Attributes.GetNamedItem("tag") != null)
                    str = xNpar.Attributes.GetNamedItem("tag").Value;
                par = Parametri.Find(p => p.tag == str);
                if (par == null)
                {
                    par = new clParametro();
                    Parametri.Add(par);
                }
                par.xml_read(xNpar);

            }

            if (xN.Attributes.GetNamedItem("distribuito") != null)
            {
                try
                { distribuito = bool.Parse(xN.Attributes.GetNamedItem("distribuito").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("combinazione_tipo") != null)
            {
                try
                { combinazione_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("combinazione_tipo").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            // The check compares against the name for the combinazione_tipo read just above, so
            // this block must stay after that one. An index outside 0..2 throws here and ends in
            // the generic read-error message.
            if (xN.Attributes.GetNamedItem("combinazione_tipo_str") != null)
            {
                try
                {
                    str= xN.Attributes.GetNamedItem("combinazione_tipo_str").Value;
                    if(str!= combinazione_tipi[combinazione_tipo])
                        MessageBox.Show("Il tipo di combinazione di carico non congruente con quelli disponibili.\n Verificare il dato");
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("durata") != null)
            {
                try
                {
                    str= xN.Attributes.GetNamedItem("durata").Value;
                    durata = clFunctionsGen.func_converti_string_to_int(str); 
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("famiglia") != null)
            {
                try
                { famiglia = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("famiglia").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            // A bad n3D value is ignored silently and keeps the current nodo3Dnum.
            if (xN.Attributes.GetNamedItem("n3D") != null)
            {
                try
                { nodo3Dnum= clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("n3D").Value); }
                catch (Exception) { }
            }
            if (xN.Attributes.GetNamedItem("cat_var") != null)
            {
                try
                { cat_var= clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("cat_var").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_pp") != null)
            {
                try
                { carico_pp= clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("carico_pp").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_pp_calcolato") != null)
            {
                try
                { carico_pp_calcolato=clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("carico_pp_calcolato").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_perm") != null)
            {
                try
                { carico_perm= clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("carico_perm").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_var") != null)
            {
                try
                { carico_var=clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("carico_var").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_neve") != null)
            {
                try
                { carico_neve= clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("carico_neve").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_psivar") != null)
            {
                try
                { carico_psivar=clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("carico_psivar").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_psi_neve") != null)
            {
                try
                { carico_psi_neve=clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("carico_psi_neve").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_neve_espl") != null)
            {
                try
                { carico_neve_espl=clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("carico_neve_espl").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_var_durata") != null)
            {
                try
                { carico_var_durata= clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carico_var_durata").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_neve_durata") != null)
            {
                try
                { carico_neve_durata= clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carico_neve_durata").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_neve_cat") != null)
            {
                try
                { carico_neve_cat = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carico_neve_cat").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_vento") != null)
            {
                try
                { carico_vento=clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("carico_vento").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("carico_sisma") != null)
            {
                try
                { carico_sisma= clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("carico_sisma").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("Fz") != null)
            {
                try
                { Fz= clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Fz").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("Fx") != null)
            {
                try
                { Fx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Fx").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("Fy") != null)
            {
                try
                { Fy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Fy").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("Mx") != null)
            {
                try
                { Mx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Mx").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("My") != null)
            {
                try
                { My = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("My").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("Mz") != null)
            {
                try
                { Mz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Mz").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            // Kmod accepts only values 1..3 for this field and returns 0 for any other.
            if (xN.Attributes.GetNamedItem("classe_servizio") != null)
            {
                try
                { classe_servizio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("classe_servizio").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("stampa") != null)
            {
                try
                { stampa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampa").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("attiva") != null)
            {
                try
                { attiva = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("attiva").Value); }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del carico.\n Errore in fase di lettura.\n\n" + ex.Message); }
            }
            // Position values that fail to convert are ignored silently, so the previous value or
            // the -100 sentinel stays in place.
            if (xN.Attributes.GetNamedItem("xpos_iso") != null)
            {
                try
                { xpos_iso=clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("xpos_iso").Value); }
                catch (Exception) { }
            }
            if (xN.Attributes.GetNamedItem("xpos_abs") != null)
            {
                try
                { xpos_abs=clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("xpos_abs").Value); }
                catch (Exception) { }
            }
        }

   
        public double[,] Matpsi = new double[1, 3] { { 0.7, 0.5, 0.3 } };
        public string UM = "t";
        /// <summary>
        /// Names for combinazione_tipo 0, 1 and 2. xml_write stores the name next to the number,
        /// and xml_read warns when a stored name differs from the entry at the stored index.
        /// </summary>
        public string[] combinazione_tipi = new string[] { "SLU fondam.", "SLE", "eccez./sisma" };
        /// <summary>
        /// Written under the Parametri child and merged by tag on read. copia_da_carico does not
        /// copy this list.
        /// </summary>
        public List<clParametro> Parametri = new List<clParametro>();
        /// <summary>
        /// The default service class 3 selects the third row of the Kmod table.
        /// </summary>
        public int classe_servizio = 3;
        /// <summary>
        /// Integer flags that copia_da_carico copies and the XML methods persist as numbers.
        /// </summary>
        public int stampa = 1;
        public int attiva = 1;

        /// <summary>
        /// None of the methods here read, write, copy or persist these display fields.
        /// </summary>
        public string colorstring = "(67,20,122)";
        public bool colorbylayer = true;
        public double colorTransparency = 1;
        public string layername = "kip_carico";
       
    }
}
