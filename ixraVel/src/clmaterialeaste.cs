using System;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel {
    /// <summary>
    /// classe materiale Asta
    /// E definisce il legame tensioni deformazioni 
    /// </summary>
    public class clMaterialeAste {
        /// numero di riferimento del materiale
        public int numero;
        /// tipo di materiale: 0 = legno, 1 = c.a., 2 = acciaio, 3 = generico
        public int tipo;
        public double G;
        /// deformazione ultima a trazione
        public double eps1;
        /// deformazione ultima a compressione
        public double epsu;
        /// resistenza a compressione di calcolo
        public double fcd;
        /// resistenza a compressione ultima
        public double fcu;
        /// deformazione massima ammissibile
        public double eps_max;
        /// tensione massima ammissibile
        public double sigma_max;

        /// comportamento del materiale: 
        /// 0: elastico (idfferenziato per compressione in trazione) 
        /// 1: rigido perfettamente plastico 
        /// 2: parabole e rettangolo 
        public int comportamento;

        /// imposta le caratteristiche meccniche di un elemento in cls
        /// <param name="Ec">modulo elastico del cls</param>
        /// <param name="fc_d">tensione di calcolo a compressione</param>
        /// <param name="eps_1">deformazione massima a compressione (-1 assume il valore di riferimento)</param>
        /// <param name="eps_u">deformazione massima ultima a compressione (
        /// -1 assume il valore di riferimento)</param>
        public int imposta_ca(double Ec, double fc_d, double eps_1, double eps_u) {
            // Sets E, fcd, the parabola-rectangle law and compression-only working, so sigma()
            // returns zero for any positive strain once this has run.
            E = Ec;
            fcd = fc_d;
            comportamento = 2;
            trazione_compressione = 1;
            tipo = 1;
            // eps1 takes 0.002 when -1 is passed, otherwise the given eps_1.
            eps1 = (eps_1 == -1) ? 0.002 : eps_1; //diagramma parabola rettangolo
            // epsu takes eps_u when it is positive and above eps1, 0.0035 when eps_u is -1;
            // in every other case epsu keeps its earlier value.
            if (eps_u > 0 && eps_u > eps1) epsu = eps_u;
            else if (eps_u == -1) epsu = 3.5 / 1000;
            return 1;
        }

        /// restituisce il valore della tensione al variare della deformazione
        /// <param name="eps">deformazione corrente</param>
        /// restituisce il valore di sigma
        public double sigma(double eps) {
            /// se ? nullo restituisce zero
            if (eps == 0) return 0;

            /// se la deformazione ha segno opposto al materiale
            /// allora restituisce zero
            /// esempio la deformazione eps > 0 cio? in trazione e il materiale
            /// lavora in compressione
            if (trazione_compressione == 0 && eps < 0) return 0;
            if (trazione_compressione == 1 && eps > 0) return 0;
            // From here eps is the magnitude of a compressive strain, so the laws below work on
            // positive values.
            if (trazione_compressione == 1) eps = -eps; //ogni valore di eps <0 ricondotto a >0

            // Elastic value used by behaviour 0, and also returned unchanged by behaviours 1 and 2
            // when eps1 is not positive.
            double sig = E * eps; //elastico

            if (comportamento == 0) return sig; 

            /////////////////////////////////////////////
            //// RIGIDO PLASTICO  
            //// RIGIDO PLASTICO
            //// RIGIDO PLASTICO 
            //// RIGIDO PLASTICO
            //// RIGIDO PLASTICO 
            //// RIGIDO PLASTICO 
            /////////////////////////////////////////////
            if (comportamento == 1 && eps1 > 0) {
                if (eps > eps1) return fcd;
                // Linear rise up to fcd at eps1, then a flat plateau; with fcd 20 and eps1 0.002,
                // eps 0.001 gives 10.
                sig = fcd * eps / eps1;
            } 

            /////////////////////////////////////////////
            //// PARABOLE E RETTANGOLO
            //// PARABOLE E RETTANGOLO
            //// PARABOLE E RETTANGOLO
            //// PARABOLE E RETTANGOLO
            //// PARABOLE E RETTANGOLO
            //// PARABOLE E RETTANGOLO
            /////////////////////////////////////////////
            if (comportamento == 2 && eps1 > 0) {
                if (eps > eps1) return fcd;
                // The parabola is fcd*(2*eps/eps1 - (eps/eps1)^2), which reaches fcd with zero
                // slope at eps1; with fcd 20, eps1 0.002 and eps 0.001 it gives 15.
                double a = (fcd / Math.Pow(eps1, 2)); ///a = sigcd/epsc0^2;
                double b = 2 * fcd / eps1; ///b=2*fcd/epsc0;
                sig = (-a * Math.Pow(eps, 2)) + b * eps;  
            }
            // Keeps the sign of the magnitude, so a compression-only material returns a positive
            // stress for a negative strain.
            return sig;

        }



        /// <summary>
        /// caratteristiche del materiale
        /// </summary>
        public string classe_legno = "GL24h";
        public string classi_acciaio = "S235";
        public string classe = "GL28h";
        public double gamma = 8;
        public double E = 1000;

        /// incompatibilit? di lavoro tra tensione e deformazione
        /// trazione: il materiale lavora solo in trazione
        /// compressione: il materiale lavora solo in compressione
        /// misto: il materiale pu? lavorare sia in trazione compressione
        public int trazione_compressione = 2; /// 0: trazione, 1: compressione, 2:misto       
        public string[] comportamenti = {"elastico","elasto-plastico","parabole-rettangolo"};
        public string[] tipi = { "legno", "c.a.", "acciao", "generico" };



        /// leggo gli attributi dal nodo xml
        /// 
        public void xml_read(XmlNode xN) {
            numero = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("numero").InnerText);
            tipo = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("tipo").InnerText);
            classe_legno = xN.SelectSingleNode("classe_legno").InnerText;
            classi_acciaio = xN.SelectSingleNode("classi_acciaio").InnerText;
            classe = xN.SelectSingleNode("classe").InnerText;
            gamma = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("gamma").InnerText);
            // E is parsed as an int, so any fractional part in the file is not kept as written.
            E = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("E").InnerText);
            // The strength, the strains and the law are optional: a file without them keeps the
            // current values.
            fcd = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xN, fcd, "fcd"));
            eps1 = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xN, eps1, "eps1"));
            epsu = clFunctionsGen.func_converti_string_to_db(clFunctionsGen.xml_get_innernode_or_attribute(xN, epsu, "epsu"));
            comportamento = clFunctionsGen.func_converti_string_to_int(clFunctionsGen.xml_get_innernode_or_attribute(xN, comportamento, "comportamento"));
            trazione_compressione = clFunctionsGen.func_converti_string_to_int(clFunctionsGen.xml_get_innernode_or_attribute(xN, trazione_compressione, "trazione_compressione"));
        }

        /// scrivo gli attributi nel nodo xml
        /// 
        public XmlNode xml_write(ref XmlDocument xDoc) {
            // Only numero is written, under the attribute "b" of a "trave" element, so the output
            // does not match the names xml_read looks for.
            XmlNode node = xDoc.CreateElement("trave");
            (node as XmlElement).SetAttribute("b", numero.ToString());

            return node;
        }


    }
}
