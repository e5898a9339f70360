/*
 * Holds one material's description, mechanical parameters and correction coefficients, and saves
 * and restores them as XML. Stored inputs such as fk, LC and the T2_* coefficients feed the
 * computed properties fd, FC and the three T2 products, so those results follow any change to the
 * inputs without being stored themselves. xml_write builds one element with a child per stored
 * field, and xml_read reads the same child names back. Because xml_read looks children up by name,
 * their order in the element does not matter, but each one must be present.
 */
namespace ixraVel
{
    public class clMateriale
    {
        #region _PROPRIETA_

        /// <summary>
        /// Scratch value shared by the T2_cEG, T2_cf and T2_cv getters; each getter sets it again
        /// from its first step before returning, so nothing carries over between calls.
        /// </summary>
        double x;

        public int numero; //selezione materiali
        public int numT11D; //selezione materiali
        public string descr2;

        public string descrizione = "";
        public VDProLib5.VdConstFill fillmode;
        public string nome; //il tipo di muratura, per report
        public double E;
        public double G;
        public double fk;
        public double fvk0;

        public string hatchBlock = "BRICK";
        public string pencolor = "(153,0,0)";
        public bool carMecc_auto = true;
        public double gamma = 20;
        /// <summary>
        /// Returns fk unchanged; the setter discards any assigned value, as do the setters of fd,
        /// FC and the T2 products.
        /// </summary>
        public double fm { get { return fk; } set { } }
        public double fd
        {
            // Divides fk by the factor FC picks for LC, e.g. fk 3 with LC 2 gives 3 / 1.2 = 2.5.
            get { return fk / FC; }
            set { }
        }
        public double FC
        {
            get
            {
                // LC 1 maps to 1.35 and LC 2 to 1.2; every other value, including 3 and 0, falls
                // to 1.
                switch (LC)
                {
                    case 1: return 1.35;

                    case 2: return 1.2;

                    default: return 1;
                }
            }
            set { }
        }
        public double gm = 2;
        public double duT = 0.004;
        public double duf = 0.006;

        public int LC = 2; //livello di conoscenza
        public string LC3 = "a";
        public int n_tab11D = 0;
        public double[] fm_T8A21 = null;
        public double[] t0_T8A21 = null;
        public double[] E_T8A21 = null;
        public double[] G_T8A21 = null;
        public double T2_malta_buona = 1;
        public double T2_giunti_sottili = 1;
        public double T2_ricorsi_listature = 1;
        public double T2_connessione_trasversale = 1;
        public double T2_nucleo_scadente = 1;
        public double T2_iniezioni_malta = 1;
        public double T2_intonaco_armato = 1;
        public double T2_cEG
        {
            get
            {
                // Multiplying by T2_malta_buona here and dividing by it below cancels it, and the
                // same happens to T2_connessione_trasversale, leaving giunti_sottili ×
                // nucleo_scadente × iniezioni_malta × intonaco_armato / connessione_trasversale. A
                // zero in either divisor gives NaN or infinity rather than an exception.
                x = T2_malta_buona * T2_giunti_sottili * 1;
                x *= T2_nucleo_scadente;
                x = x * T2_iniezioni_malta / T2_malta_buona;
                x = x * T2_intonaco_armato / T2_connessione_trasversale;
                return x;
            }
            set { }
        }
        public double T2_cf
        {
            get
            {
                // After T2_malta_buona and T2_connessione_trasversale cancel, the result is
                // giunti_sottili × ricorsi_listature × nucleo_scadente × iniezioni_malta ×
                // intonaco_armato.
                x = T2_malta_buona * T2_giunti_sottili * 1;
                x *= T2_ricorsi_listature;
                x *= T2_connessione_trasversale;
                x *= T2_nucleo_scadente;
                x = x * T2_iniezioni_malta / T2_malta_buona;
                x = x * T2_intonaco_armato / T2_connessione_trasversale;
                return x;
            }
            set { }
        }
        public double T2_cv
        {
            get
            {
                // Uses the mean of T2_giunti_sottili and 1 in place of the full factor, e.g. 1.5
                // gives 0.5 × 2.5 = 1.25 when all other coefficients are 1.
                x = T2_malta_buona * 0.5 * (T2_giunti_sottili + 1) * 1;
                x *= T2_ricorsi_listature;
                x *= T2_connessione_trasversale;
                x *= T2_nucleo_scadente;
                x = x * T2_iniezioni_malta / T2_malta_buona;
                x = x * T2_intonaco_armato / T2_connessione_trasversale;
                return x;
            }
            set { }
        }
        #endregion _PROPRIETA_

        #region xml


        /// <summary>
        /// Writes only the stored inputs; fd, FC and the T2 products are left out because xml_read
        /// restores their inputs and they are recomputed. Numbers use ToString with the current
        /// culture. The caller must append the returned node, since this method only creates it.
        /// </summary>
        public System.Xml.XmlNode xml_write(ref System.Xml.XmlDocument xDoc)
        {
            System.Xml.XmlNode col = xDoc.CreateElement("trave");
            ((System.Xml.XmlElement)col).SetAttribute("b", numero.ToString());
            xml_add(xDoc, col, "numero", numero.ToString());
            xml_add(xDoc, col, "descrizione", descrizione);
            xml_add(xDoc, col, "nome", nome);
            xml_add(xDoc, col, "descr2", descr2);
            xml_add(xDoc, col, "hatchBlock", hatchBlock);
            xml_add(xDoc, col, "pencolor", pencolor);
            xml_add(xDoc, col, "numT11D", numT11D.ToString());
            xml_add(xDoc, col, "carMecc_auto", carMecc_auto.ToString());
            xml_add(xDoc, col, "gamma", gamma.ToString());
            xml_add(xDoc, col, "E", E.ToString());
            xml_add(xDoc, col, "G", G.ToString());
            xml_add(xDoc, col, "fk", fk.ToString());
            xml_add(xDoc, col, "fvk0", fvk0.ToString());
            xml_add(xDoc, col, "gm", gm.ToString());
            xml_add(xDoc, col, "duT", duT.ToString());
            xml_add(xDoc, col, "duf", duf.ToString());
            xml_add(xDoc, col, "LC", LC.ToString());
            xml_add(xDoc, col, "LC3", LC3);
            xml_add(xDoc, col, "n_tab11D", n_tab11D.ToString());
            xml_add(xDoc, col, "T2_malta_buona", T2_malta_buona.ToString());
            xml_add(xDoc, col, "T2_giunti_sottili", T2_giunti_sottili.ToString());
            xml_add(xDoc, col, "T2_ricorsi_listature", T2_ricorsi_listature.ToString());
            xml_add(xDoc, col, "T2_connessione_trasversale", T2_connessione_trasversale.ToString());
            xml_add(xDoc, col, "T2_nucleo_scadente", T2_nucleo_scadente.ToString());
            xml_add(xDoc, col, "T2_iniezioni_malta", T2_iniezioni_malta.ToString());
            xml_add(xDoc, col, "T2_intonaco_armato", T2_intonaco_armato.ToString());
            return col;
        }
        private static void xml_add(System.Xml.XmlDocument xDoc, System.Xml.XmlNode parent, string name, string value)
        {
            System.Xml.XmlNode n = xDoc.CreateElement(name);
            // A null string such as an unset nome or descr2 is written as empty text, so reading
            // it back gives "" instead of null.
            n.InnerText = value ?? "";
            parent.AppendChild(n);
        }
        public void xml_read(System.Xml.XmlNode xN)
        {
            // SelectSingleNode returns null for a missing child, so reading InnerText from it
            // throws a NullReferenceException and fields already read stay changed.
            numero = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("numero").InnerText);
            descrizione = xN.SelectSingleNode("descrizione").InnerText;
            nome = xN.SelectSingleNode("nome").InnerText;
            descr2 = xN.SelectSingleNode("descr2").InnerText;

            hatchBlock = xN.SelectSingleNode("hatchBlock").InnerText;
            pencolor = xN.SelectSingleNode("pencolor").InnerText;

            numT11D = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("numT11D").InnerText);
            // bool.Parse accepts "True" or "False" in any letter case, which is what bool.ToString
            // wrote, and throws a FormatException on any other text.
            carMecc_auto = bool.Parse(xN.SelectSingleNode("carMecc_auto").InnerText);

            gamma = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("gamma").InnerText);
            E = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("E").InnerText);
            G = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("G").InnerText);
            fk = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fk").InnerText);
            fvk0 = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("fvk0").InnerText);
            gm = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("gm").InnerText);

            duT = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("duT").InnerText);
            duf = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("duf").InnerText);

            // No range check is made here, so a stored value outside 1 and 2 silently makes FC
            // fall back to 1.
            LC = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("LC").InnerText);
            LC3 = xN.SelectSingleNode("LC3").InnerText;
            n_tab11D = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("n_tab11D").InnerText);

            T2_malta_buona = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("T2_malta_buona").InnerText);
            T2_giunti_sottili = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("T2_giunti_sottili").InnerText);
            T2_ricorsi_listature = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("T2_ricorsi_listature").InnerText);
            T2_connessione_trasversale = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("T2_connessione_trasversale").InnerText);
            T2_nucleo_scadente = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("T2_nucleo_scadente").InnerText);
            T2_iniezioni_malta = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("T2_iniezioni_malta").InnerText);
            T2_intonaco_armato = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("T2_intonaco_armato").InnerText);
        }
        #endregion
    }
}
