/*
 * Describes a threaded timber screw (head, threaded part and unthreaded lengths) and computes its
 * characteristic resistances. Fields are filled from an XML node or from a clConnettore, and
 * calcola_vite then reads them to write Faxk_90, Faxk_alfa, Fkik and the four V/N totals for
 * num_coppie pairs. Lc, dist_c_punta and dist_c_testa derive the threaded length and its midpoint
 * from L, sg, sserr and testa_L. The inputs must be loaded before calcola_vite runs.
 */
namespace ixraVel
{
    public class clViteWT
    {

        // dati generali
        public string materiale = "";
        public string id = "";
        public string nome = "";
        public string descrizione = "";
        public string produttore = "";
        public string produttore_codice = "";
        public string sigla = "";
        public string eta = "";
        public string bll2D_name = "";

        // geometria
        public int numero;
        public double L;
        public double d;
        public double dint;
        public double sg; // sotto testa parte filettata
        public double sserr; // sopra la punta parte filettata
        public double dc; // est filetto
        public double lef; // est sg-sserr
        public double n; // num eliche
        public double testa_d; // testa d
        public double testa_L; // testa altezza

        // pull out
        public double fyk;
        public double Myk;
        public double faxk90;
        public double alfa;
        public double Ftk;
        public double Faxk_alfa; // pull out vite in direzione
        public double Faxk_90; // pull out vite in direzione 90°
        public double Fkik; // trazion inclinata vite

        // resistenza di calcolo Vrk Nrk
        public double V1rk_X_tot; // Tipo1 vite connettore
        public double V2rk_X_tot; // Tipo2 legno
        public double N1rk_X_tot; // Tipo1 vite connettore
        public double N2rk_X_tot; // Tipo2 legno

        // paramentri
        public int num_coppie = 1;
        public double viti_semialfa_X = 45;
        public double legno_rok = 350;
        public int norma = 2;   //0 NTC 2018, 1 NTC 2008, 2 EC5
        public double[] gM2 = new double[] { 1.1, 1.05, 1.05 };

        public string denominazione()
        {
            // d is formatted with the current culture and any dot becomes a comma, while L is
            // appended unchanged; e.g. materiale "A", d = 9.5, L = 300 gives "WT-A-9,5x300".
            return "WT-" + materiale + "-" + d.ToString().Replace(".", ",") + "x" + L;
        }

        // efficacia delle eliche rispetto al numero totale
        public double nef(double nn)
        {
            // The exponent 0.9 makes the effective count grow less than linearly: nef(1) = 1,
            // nef(2) ≈ 1.866, nef(4) ≈ 3.48.
            return System.Math.Pow(nn, 0.9);
        }

        // lunghezza della parte filetto
        public double Lc()
        {
            // The result can be negative when sserr, sg and testa_L add up to more than L; e.g. L
            // = 200, sserr = 50, sg = 50, testa_L = 10 gives 90.
            return L - sserr - sg - testa_L;
        }

        // calcola la distanza dalla punta
        public double dist_c_punta()
        {
            // This is the midpoint of the threaded part measured from the tip; with the numbers
            // above it is 50 + 45 = 95.
            return sserr + Lc() / 2;
        }

        public double dist_c_testa()
        {
            return sg + Lc() / 2;
        }

        // angolo Alfa normalmente = 45°
        public double kax(double a)
        {
            // The value comes from the field alfa, not from the argument: alfa = 30 gives ≈ 0.767,
            // and any alfa of 45 or more is capped at 1.
            return System.Math.Min(1, 0.3 + 0.7 * alfa / 45);
        }

        public double kser(double lef)
        {
            // The parameter lef hides the field of the same name; d = 9 and lef = 100 give 22500.
            return 25 * d * lef;
        }

        public double gM1(string classe_legno)
        {
            double val = 0;
            if (norma == 0)
            {
                val = 1.3;
                if (classe_legno.ToLower().StartsWith("gl")) val = 1.25;
            }
            if (norma == 1)
            {
                val = 1.5;
                if (classe_legno.ToLower().StartsWith("gl")) val = 1.45;
            }

            // The returned factor comes from clFunctionsGen.gammaM for the current norma and
            // timber class.
            val = clFunctionsGen.gammaM(norma, classe_legno, 0, 0, 0, 1);
            return val;
        }

        public void calcola_vite()
        {
            double leff = lef;
            // When no effective length is set (lef = 0), the shorter of sg and sserr is used
            // instead.
            if (lef == 0) leff = System.Math.Min(sg, sserr);

            // For example, faxk90 = 11, leff = 100 and d = 9 give 9900.
            Faxk_90 = faxk90 * leff * d;

            double k_alfa = kax(alfa);
            // The only difference from Faxk_90 is the kax factor, so with alfa = 45 the two values
            // are equal.
            Faxk_alfa = k_alfa * faxk90 * leff * d;

            Fkik = clFunctionsGen.viteWT_calcola_Fki(alfa, fyk, dint, legno_rok);

            // coeff is the effective count for two screws, about 1.866.
            double coeff = nef(2);

            // The angle is 90 − viti_semialfa_X degrees, converted to radians; with the default of
            // 45, both cosB and senB are ≈ 0.7071.
            double cosB = System.Math.Cos(System.Math.PI * (90 - viti_semialfa_X) / 180);
            double senB = System.Math.Sin(System.Math.PI * (90 - viti_semialfa_X) / 180);

            // The type 1 totals reduce the axial value by coeff and by nef(num_coppie); with one
            // pair this gives V1 ≈ Faxk_alfa · 0.7071 · 1.866.
            V1rk_X_tot = Faxk_alfa * cosB * coeff * nef(num_coppie);
            // The type 2 totals scale Fkik linearly by 2 · num_coppie, with no nef reduction.
            V2rk_X_tot = Fkik * cosB * 2 * num_coppie;
            N1rk_X_tot = Faxk_alfa * senB * coeff * nef(num_coppie);
            N2rk_X_tot = Fkik * senB * 2 * num_coppie;
        }

        // lettura dei dati dal connettore
        public void copia_da_connettore(clConnettore connettore)
        {
            // A null connector leaves every field unchanged; otherwise only L, d, fyk and Ftk are
            // overwritten.
            if (connettore == null) return;

            L = connettore.L;
            d = connettore.d;
            fyk = connettore.fy;
            Ftk = connettore.fuk;
        }

        public void xml_read_data(System.Xml.XmlNode xData)
        {
            // Every node is optional, so a missing node leaves the field at the value it had
            // before.
            if (xData == null) return;
            // This local n hides the field n (number of helices) throughout the method.
            System.Xml.XmlNode n;

            string name = "";
            name = "dg/";

            n = xData.SelectSingleNode(name + "id");
            if (n != null) id = n.InnerText;

            n = xData.SelectSingleNode(name + "nome");
            if (n != null) nome = n.InnerText;

            n = xData.SelectSingleNode(name + "descrizione");
            if (n != null) descrizione = n.InnerText;

            n = xData.SelectSingleNode(name + "materiale");
            if (n != null) materiale = n.InnerText;

            n = xData.SelectSingleNode(name + "produttore");
            if (n != null) produttore = n.InnerText;

            n = xData.SelectSingleNode(name + "produttore_codice");
            if (n != null) produttore_codice = n.InnerText;

            n = xData.SelectSingleNode(name + "sigla");
            if (n != null) sigla = n.InnerText;

            n = xData.SelectSingleNode(name + "eta");
            if (n != null) eta = n.InnerText;

            name = "geometria/";
            n = xData.SelectSingleNode(name + "L");
            if (n != null) L = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            n = xData.SelectSingleNode(name + "sg");
            if (n != null) sg = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            n = xData.SelectSingleNode(name + "sserr");
            if (n != null) sserr = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            n = xData.SelectSingleNode(name + "d");
            if (n != null) d = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            n = xData.SelectSingleNode(name + "dint");
            if (n != null) dint = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            n = xData.SelectSingleNode(name + "testa_L");
            if (n != null) testa_L = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            n = xData.SelectSingleNode(name + "testa_d");
            if (n != null) testa_d = clFunctionsGen.func_converti_string_to_db(n.InnerText);
            // ricalcola dc sempre
            dc = System.Math.Max(0, L - sserr - sg - testa_L);


            name = "resistenza/";
            n = xData.SelectSingleNode(name + "fyk");
            if (n != null) fyk = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            n = xData.SelectSingleNode(name + "Myk");
            if (n != null) Myk = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            n = xData.SelectSingleNode(name + "faxk90");
            if (n != null) faxk90 = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            n = xData.SelectSingleNode(name + "Ftk");
            if (n != null) Ftk = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            // dint, testa_L and testa_d are read again under resistenza/ and, when present,
            // overwrite the values from geometria/; for that reason dc is recomputed after them.
            n = xData.SelectSingleNode(name + "dint");
            if (n != null) dint = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            n = xData.SelectSingleNode(name + "testa_L");
            if (n != null) testa_L = clFunctionsGen.func_converti_string_to_db(n.InnerText);

            n = xData.SelectSingleNode(name + "testa_d");
            if (n != null) testa_d = clFunctionsGen.func_converti_string_to_db(n.InnerText);
            // ricalcola dc sempre
            dc = System.Math.Max(0, L - sserr - sg - testa_L);

            // lef, alfa and n are not read from the XML, so calcola_vite uses whatever values they
            // already hold.
            n = xData.SelectSingleNode("disegno/blocco2D");
            if (n != null) bll2D_name = n.InnerText;
        }
    }
}
