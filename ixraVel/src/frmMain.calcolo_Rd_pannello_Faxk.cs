/*
 * Computes the characteristic shear resistance of one connector joining a wood-based panel to a
 * timber beam or stud. It evaluates six failure modes, keeps the smallest, and writes every
 * intermediate value both into a fresh XML tree and back onto the connector. The rope-effect term
 * depends on the connector's FaxkRk, so that withdrawal value has to be stored on the connector,
 * by calcola_Faxk_vite or calcola_Faxk_bullone, before the resistance is computed. Single-formula
 * helpers return alternative resistance expressions, and two interpolators blend a thin-plate and
 * a thick-plate value. The remaining methods of this partial form show open and save dialogs, warn
 * about older project files, and switch the project working directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using System.Drawing.Printing;
using System.Runtime.InteropServices;             // This is the needed namespace for Marshaling purposes

namespace ixraVel
{
    public partial class frmMain : Form
    {

        // calcola Rd per pannello legno su parete platform frame
        private System.Xml.XmlNode calcolo_Rd_UB_pannello_legno(ref clMaterialeLegno legno_pannello,
                                                                ref clTrave trave, double t1, double t2,
                                                                ref clConnettore connettore,
                                                                ref clParete_PlatformFrame parete)
        {
            double Fv = 0;
            string modo = "";
            string Warning = "";
            // Scratch terms reused by each failure-mode block below; every block overwrites them
            // before use, so no value carries from one mode to the next.
            double E, F, H, I1;
            double Faxk = 0;

            System.Xml.XmlNode verifica, radice, messaggi, elemento;
            System.Xml.XmlElement voce;
            // A new XmlDocument is built on every call, and its root node is what every exit path
            // returns.
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();

            // The root always has two children: "messaggi" holds error text and "verifica" holds
            // the results. Callers can tell an aborted call by an empty "verifica" and a non-empty
            // "messaggi".
            radice = xmldoc.CreateElement("Rd_UB_pannello_legno");
            xmldoc.AppendChild(radice);

            messaggi = xmldoc.CreateElement("messaggi");
            radice.AppendChild(messaggi);

            verifica = xmldoc.CreateElement("verifica");
            radice.AppendChild(verifica);

            // parete is only tested for null here; nothing else in this method reads it.
            if (parete == null)
            {
                elemento = xmldoc.CreateElement("messaggio");
                messaggi.AppendChild(elemento);
                elemento.InnerText = "unione nulla";
                return radice;
            }
            if (trave == null)
            {
                elemento = xmldoc.CreateElement("messaggio");
                messaggi.AppendChild(elemento);
                elemento.InnerText = "una delle travi è nulla";
                return radice;
            }
            // t1 must be non-zero because it divides t2 in the C-I mode below, and t2 must be
            // strictly positive.
            if (t1 == 0 || t2 <= 0)
            {
                elemento = xmldoc.CreateElement("messaggio");
                messaggi.AppendChild(elemento);
                elemento.InnerText = "dimensioni elementi in legno non corrette";
                return radice;
            }

            // Multiplies the final FvRk and is stored as the number of shear planes. It stays 1
            // here, so FvRk equals FvRk1.
            int TipoUnione = 1;             // valore di default per il calcolo di connessione L-L (come un'unione a incastro)

            // verifico che siano stati definiti gli elementi
            if (connettore == null)
            {
                // Returns before the connector is touched, so a null connector leaves no partial
                // state behind.
                Warning = "Unione non verificabile: connettore non corretto (err. ub1456)";
                elemento = xmldoc.CreateElement("messaggio");
                messaggi.AppendChild(elemento);
                elemento.InnerText = Warning;
                return radice;
            }

            // These two assignments happen after the null check on connettore above.
            connettore.FvRk_rifollam_piastra = -1;
            // calcolo la Fv,rd per connessione legno-legno
            connettore.tipo_connessione = "L-L";

            // Both material checks always run, so both messages can be appended to the XML.
            // Warning keeps only the last one, and that is the only text shown in the message box.
            clMaterialeLegno legno1 = trave.legno;
            if (legno_pannello == null)
            {
                Warning = "Unione non verificabile: trave 1 con materiale legno non in archivio (err. ub456)";
                elemento = xmldoc.CreateElement("messaggio");
                messaggi.AppendChild(elemento);
                elemento.InnerText = Warning;
            }
            if (legno1 == null)
            {
                Warning = "Unione non verificabile: trave 2 con materiale legno non in archivio (err. ub456)";
                elemento = xmldoc.CreateElement("messaggio");
                messaggi.AppendChild(elemento);
                elemento.InnerText = Warning;
            }

            if (Warning != "")
            {
                MessageBox.Show(Warning);
                return radice;
            }

            // Called before Myk and d are read, so those reads see whatever this call leaves on
            // the connector.
            connettore.calcola_fu_fy();

            double Myk = connettore.Myk;                    // in N mm
            double d1 = connettore.d;
            int mostranumeri = 2;

            double fhk = 0.082*(1-0.01*connettore.d) * legno_pannello.rok; // N/mm2
            // Embedding strength of the beam or stud from its density and the connector diameter.
            // For example, d = 4 mm and rok = 350 give 0.082 × 0.96 × 350 ≈ 27.55 N/mm2.
            double fh0k = 0.082 * (1 - 0.01 * connettore.d) * legno1.rok;

            double fhk1 = fhk;
            double fhk2 = fh0k;
            double alfa = -1;

            // resistenza a rifollamento del pannello
            switch (legno_pannello.tipo.ToLower())
            {
                case "osb":                     // CNR-DT 206/2007
                    // Legno OSB  EN300 t <= 13mm(UNI ENV 1995-1-1 - 8.3.1.1(2))
                    fhk = 65 * Math.Pow(d1, -0.7) * Math.Pow(t1, 0.1);  // OSB                                                        
                    break;

                case "compensato":                  //UNI ENV 1995-1-1 - 8.3.1.1(3)                      
                    // Example: d = 4 and rok = 500 give 0.11 × 0.660 × 500 ≈ 36.3 N/mm2.
                    fhk = 0.11 * Math.Pow(d1, -0.3) * legno_pannello.rok;      // compensato                    
                    break;

                case "fibre_en_622":
                    // Depends only on the diameter and the panel thickness t1, not on density.
                    fhk = 30 * Math.Pow(d1, -0.3) * Math.Pow(t1, 0.6);
                    break;

                default:
                    fhk = 0;
                    break;
            }

            double a = fhk;
            double b = fh0k;

            // Because alfa is still -1, fhk1 becomes the panel strength from the switch and fhk2
            // the beam strength.
            if (alfa == -1)
            {
                fhk1 = a;
                fhk2 = b;
            }

            // Ratio of beam to panel embedding strength, used as the beta factor in every mode
            // below. With the numbers above, 27.55 / 31.58 ≈ 0.872.
            double KFhk = fhk2 / fhk1;

            // Myk is held in N mm, so dividing by 1000 reports it in kN mm to one decimal.
            Warning = Math.Round(Myk / 1000, 1).ToString();
            voce = crea_elemento_verifica(xmldoc, verifica, "Myk", Warning);
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "Momento plastico caratteristico del connettore");
            voce.SetAttribute("report", "Myk : " + Warning + " Momento plastico caratteristico del connettore [kNmm]");

            // Every record follows the same pattern: an element named by the key under "verifica",
            // with the value as inner text and the valore, descrizione and report attributes, plus
            // conn_num where the connector number is relevant.
            Warning = Math.Round(fhk1, mostranumeri).ToString();
            voce = crea_elemento_verifica(xmldoc, verifica, "fhk_1", Warning);
            voce.SetAttribute("conn_num", connettore.numero.ToString());
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "resistenza caratteristica a rifollamento del pannello");
            voce.SetAttribute("report", "fhk1 : " + Warning + " resistenza caratteristica a rifollamento del pannello [N/mm2]");

            Warning = Math.Round(fh0k, mostranumeri).ToString();
            voce = crea_elemento_verifica(xmldoc, verifica, "fh0k_2", Warning);
            voce.SetAttribute("conn_num", connettore.numero.ToString());
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "resistenza caratteristica a rifollamento parallela alle fibre - trave/montante");
            voce.SetAttribute("report", "fh0k2 : " + Warning + " resistenza caratteristica a rifollamento parallela alle fibre - trave/montante [N/mm2]");

            Warning = Math.Round(fhk2, mostranumeri).ToString();
            voce = crea_elemento_verifica(xmldoc, verifica, "fhk_2", Warning);
            voce.SetAttribute("conn_num", connettore.numero.ToString());
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "resistenza caratteristica a rifollamento - trave/montante");
            voce.SetAttribute("report", "fhd2 : " + Warning + " resistenza di progetto a rifollamento - trave/montante [N/mm2]");

            double Rd = 0;

            // effetto tirante
            Faxk = connettore.FaxkRk;
            double L = 0;
            // Share of the withdrawal resistance used as rope effect, by connector type. Type 0
            // gets 25% only if it has a washer. Type 1 gets 15% or 50% by nail kind. Type 2 gets
            // 100%. Type 6 gets 50%, as the improved-adherence nails of type 1. Type 3 and unknown
            // types get none.
            switch (connettore.tipo)
            {
                case 0:
                    L = 0.25 * Faxk;
                    if (connettore.rondella.esiste == 0) L = 0;
                    break;
                case 1:
                    if (connettore.chiodo_tipo == 0 || connettore.chiodo_tipo == 1) L = 0.15 * Faxk;
                    if (connettore.chiodo_tipo == 2) L = 0.5 * Faxk;
                    break;
                case 2:
                    L = 1 * Faxk;
                    break;
                case 3:
                    L = 0 * Faxk;
                    break;
                case 6:
                    L = 0.5 * Faxk;
                    break;
                default:
                    L = 0;
                    break;
            }
            // effetto_tirante scales the share chosen above. Example: Faxk = 2000 N, type 1 with
            // chiodo_tipo 2 and effetto_tirante 1 gives L = 1000 N, and modes C to F each gain L/4
            // = 250 N. Type 1 with any other chiodo_tipo leaves L at 0.
            L *= connettore.effetto_tirante;

            Warning = Faxk.ToString();
            voce = crea_elemento_verifica(xmldoc, verifica, "FaxkRk", Warning);
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "Faxk,Rk [N]");
            voce.SetAttribute("report", "Faxk,Rk : " + Faxk.ToString() + " resistenza caratteristica a estrazione del connettore [N]");

            // L is divided by 1000 and rounded to one decimal for this record.
            Warning = Math.Round(L / 1000, 1).ToString();
            voce = crea_elemento_verifica(xmldoc, verifica, "FaxkRd", Warning);
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "Resistenza caratteristica per superficie di taglio per connettore [kN]");
            voce.SetAttribute("report", "Vrk,tir : " + Warning + " resistenza a taglio per solo effetto tirante/fune [N]");
            voce.SetAttribute("UM", "N");

            // This record and the next both report the panel strength fhk, rounded to one decimal.
            Warning = Math.Round(fhk, 1).ToString();
            voce = crea_elemento_verifica(xmldoc, verifica, "fhk_1_alfa", Warning);
            voce.SetAttribute("conn_num", connettore.numero.ToString());
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno " + trave.nome + " adottato nel calcolo Fvrk [N]");
            voce.SetAttribute("report", "fhk,1,alfa : " + Warning + " resistenza a rifollamento lato legno [N]");
            voce.SetAttribute("UM", "kN");

            Warning = Math.Round(fhk, 1).ToString();
            voce = crea_elemento_verifica(xmldoc, verifica, "fhk_pann_alfa", Warning);
            voce.SetAttribute("conn_num", connettore.numero.ToString());
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno pannello adottato nel calcolo Fvrk [N]");
            voce.SetAttribute("report", "fhk,pann,alfa : " + Warning + " resistenza a rifollamento lato legno [N]");
            voce.SetAttribute("UM", "kN");

            Warning = t1.ToString();
            voce = crea_elemento_verifica(xmldoc, verifica, "t1", Warning);
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "spessore trave 1 [mm]");
            voce.SetAttribute("report", "t1 : " + t1.ToString() + " spessore trave 1 [mm]");
            if (t2 > 0)
            {
                Warning = t2.ToString();
                voce = crea_elemento_verifica(xmldoc, verifica, "t2", Warning);
                voce.SetAttribute("valore", Warning);
                voce.SetAttribute("descrizione", "spessore trave 2 [mm]");
                voce.SetAttribute("report", "t2 : " + t2.ToString() + " spessore trave 2 [mm]");
            }

            // Holds one [mode, value rounded to 2 decimals] pair per failure mode, in the order
            // A-I, B-I, C-I, D-II, E-II, F-III.
            List<String[]> lista_fv_rk = new List<string[]>();
            string modo_collasso = "";

            // A-I is panel embedding alone. Example: 31.58 × 12 × 4 ≈ 1516 N. Rd and modo_collasso
            // start from this mode, and each later mode replaces them only when it is strictly
            // lower, so on a tie the earlier mode is kept.
            Fv = fhk1 * t1 * d1;
            lista_fv_rk.Add(new string[] { "A-I", Math.Round(Fv, 2).ToString() });
            Rd = Fv;
            modo_collasso = "A-I";

            // B-I is beam embedding alone. Example: 27.55 × 40 × 4 ≈ 4408 N. Neither
            // embedding-only mode gets the rope term.
            Fv = fhk2 * t2 * d1;
            lista_fv_rk.Add(new string[] { "B-I", Math.Round(Fv, 2).ToString() });
            if (Fv < Rd)
            {
                modo_collasso = "B-I";
                Rd = Fv;
            }

            modo = "C-I";
            E = fhk1 * t1 * d1 / (1 + KFhk);
            F = 1 + t2 / t1 + Math.Pow(t2 / t1, 2);
            H = Math.Pow(KFhk, 3) * Math.Pow(t2 / t1, 2);
            I1 = KFhk * (1 + t2 / t1);
            // Only the modes from C-I onward add L/4. If a square-root argument went negative, Fv
            // would be NaN; the comparison Fv < Rd is then false, so a NaN never becomes Rd.
            Fv = E * (Math.Sqrt(KFhk + 2 * KFhk * KFhk * F + H) - I1) + L / 4;
            lista_fv_rk.Add(new string[] { modo, Math.Round(Fv, 2).ToString() });
            if (Fv < Rd)
            {
                modo_collasso = modo;
                Rd = Fv;
            }

            modo = "D-II";
            E = fhk1 * t1 * d1 / (2 + KFhk);
            F = 4 * KFhk * (2 + KFhk) * Myk;
            H = fhk1 * d1 * t1 * t1;
            I1 = 2 * KFhk * (1 + KFhk);
            // D-II is panel embedding with one plastic hinge. The 1.05 factor multiplies the whole
            // bracket before the rope term is added.
            Fv = 1.05 * E * (Math.Sqrt(I1 + F / H) - KFhk) + L / 4;
            lista_fv_rk.Add(new string[] { modo, Math.Round(Fv, 2).ToString() });
            if (Fv < Rd)
            {
                modo_collasso = modo;
                Rd = Fv;
            }

            modo = "E-II";
            // E-II mirrors D-II with t2 in place of t1 and the beta terms swapped, that is 1 + 2β
            // in place of 2 + β.
            E = fhk1 * t2 * d1 / (1 + 2 * KFhk);
            F = 4 * KFhk * (1 + 2 * KFhk) * Myk;
            H = fhk1 * d1 * t2 * t2;
            I1 = 2 * KFhk * KFhk * (1 + KFhk);
            Fv = 1.05 * E * (Math.Sqrt(I1 + F / H) - KFhk) + L / 4;
            lista_fv_rk.Add(new string[] { modo, Math.Round(Fv, 2).ToString() });
            if (Fv < Rd)
            {
                modo_collasso = modo;
                Rd = Fv;
            }

            modo = "F-III";
            E = 2 * KFhk / (1 + KFhk);
            F = 2 * Myk * fhk1 * d1;
            // F-III has two plastic hinges. Example with β = 0.872, Myk = 6600, fhk1 = 31.58, d =
            // 4: 1.15 × 0.965 × 1291 ≈ 1433 N. With L = 0 this is below A-I, so F-III governs.
            Fv = 1.15 * Math.Sqrt(E) * Math.Sqrt(F) + L / 4;
            lista_fv_rk.Add(new string[] { modo, Math.Round(Fv, 2).ToString() });
            if (Fv < Rd)
            {
                modo_collasso = modo;
                Rd = Fv;
            }

            // Fv is set to the minimum, so the FvRk1 and FvRk records differ only by TipoUnione.
            Fv = Rd;

            Warning = Math.Round(Rd, mostranumeri).ToString();
            voce = crea_elemento_verifica(xmldoc, verifica, "FvRk1", Warning);
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "Resistenza caratteristica per superficie di taglio per connettore [N]");
            voce.SetAttribute("report", "Fv,Rk,1 : " + Warning + " Resistenza caratteristica per superficie di taglio per connettore [N]");
            voce.SetAttribute("UM", "N");

            Warning = Math.Round(Fv * TipoUnione, mostranumeri).ToString();
            voce = crea_elemento_verifica(xmldoc, verifica, "FvRk", Warning);
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "Resistenza caratteristica a taglio per connettore [N]");
            voce.SetAttribute("report", "FvRk : " + Warning + " Resistenza caratteristica a taglio per connettore [N]");
            voce.SetAttribute("UM", "N");

            Warning = modo_collasso;
            voce = crea_elemento_verifica(xmldoc, verifica, "minimo", Warning);
            voce.SetAttribute("valore", Warning);
            voce.SetAttribute("descrizione", "verifica per cui si ha il minimo");
            voce.SetAttribute("report", "minimo : " + Warning + " ");

            // Writes six elements that all share the name "Rd_calcolo", one per mode, in the same
            // order as the list.
            foreach (var item in lista_fv_rk)
            {
                Warning = item[0] + " : " + item[1] + " N";
                voce = crea_elemento_verifica(xmldoc, verifica, "Rd_calcolo", Warning);
                voce.SetAttribute("valore", Warning);
                voce.SetAttribute("descrizione", "valore caratteristico per modalità di collasso " + item[0]);
                voce.SetAttribute("report", Warning + " ");
            }

            // import valori in clConnettore
            connettore.Vrk_fune = L;
            connettore.FvRk = Rd * TipoUnione;
            connettore.modo_collasso = modo_collasso;
            connettore.num_superfici = TipoUnione;

            // Replaces any earlier list. The string arrays are the same objects as in lista_fv_rk,
            // not copies.
            connettore.List_Fvrk_Joh = new List<string[]>();
            foreach (var item in lista_fv_rk)
            {
                connettore.List_Fvrk_Joh.Add(item);
            }
            connettore.num_superfici_Joh = TipoUnione;
                      
            return radice;
        }

        // aggiunge un elemento al nodo di verifica
        private System.Xml.XmlElement crea_elemento_verifica(System.Xml.XmlDocument xmldoc, System.Xml.XmlNode verifica, string nome, string valore)
        {
            // nome becomes an XML element name, so it must be a valid XML name or CreateElement
            // throws. All keys used above, such as "fhk_1", are valid.
            System.Xml.XmlElement elemento = xmldoc.CreateElement(nome);
            verifica.AppendChild(elemento);
            elemento.InnerText = valore;
            return elemento;
        }


        

        // calcolo per resistenza alla trave come se un pannello
        double calcola_rd_al_L1(double t1, double ta, double beta, double fh1d, double db)
        {
            double Rd = 0;
            // Returns 0.4·fh1d·t1·db. Example: fh1d = 20, t1 = 10, db = 6 give 480.
            Rd = 0.4 * fh1d * t1 * db;
            return Rd;
        }
        double calcola_rd_al_M1(double t1, double ta, double Myd, double fh1d, double db)
        {
            double Rd = 0;
            // Returns 1.1·√(2·Myd·fh1d·db). Example: Myd = 10000, fh1d = 20, db = 6 give 1.1 ×
            // 1549.2 ≈ 1704.
            Rd = 1.1 * Math.Sqrt(2 * Myd * fh1d * db);
            return Rd;
        }
        double calcola_rd_al_N1(double t1, double ta, double Myd, double fh1d, double db)
        {
            double Rd = 0;
            double rd1 = 4 * Myd;
            double rd2 = fh1d * db * t1 * t1;
            // With fh1d = 20, db = 6, t1 = 10 and Myd = 10000, the bracket is √(2 + 40000/12000) −
            // 1 ≈ 1.309, and the result is 1320 × 1.309 ≈ 1728.
            Rd = 1.1 * fh1d * t1 * db * (Math.Sqrt(2 + rd1 / rd2) - 1);
            return Rd;
        }
        double calcola_rd_al_O1(double t1, double ta, double Myd, double fh1d, double db)
        {
            double Rd = 0;
            // Same root as calcola_rd_al_M1 with 1.5 instead of 1.1. With the M1 example numbers
            // it gives ≈ 2324.
            Rd = 1.5 * Math.Sqrt(2 * Myd * fh1d * db);
            return Rd;
        }
        /// <summary>
        /// Returns -1 when ta/db is not strictly between 0.5 and 1. Callers must treat -1 as not
        /// applicable. Example: ta/db = 0.75, Rd_sott = 100, Rd_spess = 200 gives alfa = 200, beta
        /// = 0, Rd = 150. At ta/db = 1 the same inputs give 200.
        /// </summary>
        double calcola_rd_al_1_interpola(double ta, double db, double Rd_sott, double Rd_spess)
        {
            double rapp = ta / db;
            if (rapp <= 0.5) return -1;
            if (rapp >= 1) return -1;

            // alfa and beta define the straight line through (0.5, Rd_sott) and (1, Rd_spess). At
            // rapp = 0.5 it gives exactly Rd_sott.
            double alfa = (Rd_spess - Rd_sott) / 0.5;
            double beta = (Rd_sott - 0.5 * Rd_spess) / 0.5;
            double Rd = alfa * rapp + beta;
            return Rd;
        }
        // calcolo per resistenza alla trave come se un doppio pannello
        // in appoggio e presa
        double calcola_rd_al_P1(double t1, double ta, double Myd, double fh1d, double db)
        {
            double Rd = 0;
            // Returns 1.1·fh1d·t1·db, the same structure as calcola_rd_al_L1 with 1.1 in place of
            // 0.4.
            Rd = 1.1 * fh1d * t1 * db;
            return Rd;
        }
        double calcola_rd_al_Q1(double t1, double ta, double Myd, double fh1d, double db)
        {
            double Rd = 0;
            double rd1 = 4 * Myd;
            double rd2 = fh1d * db * t1 * t1;
            // Same expression as calcola_rd_al_N1, so the two give equal results for equal inputs.
            Rd = 1.1 * fh1d * t1 * db * (Math.Sqrt(2 + rd1 / rd2) - 1);
            return Rd;
        }
        double calcola_rd_al_R1(double t1, double ta, double Myd, double fh1d, double db)
        {
            double Rd = 0;
            // Same expression as calcola_rd_al_O1.
            Rd = 1.5 * Math.Sqrt(2 * Myd * fh1d * db);
            return Rd;
        }
        double calcola_rd_al_S2(double t1, double ta, double Myd, double fh1d, double db)
        {
            double Rd = 0;
            // Returns 0.5·fh1d·t1·db. calcola_rd_al_U2 uses the identical formula.
            Rd = 0.5 * fh1d * t1 * db;
            return Rd;
        }
        double calcola_rd_al_T2(double t1, double ta, double Myd, double fh1d, double db)
        {
            double Rd = 0;
            // Same expression as calcola_rd_al_M1, and calcola_rd_al_V2 below matches
            // calcola_rd_al_O1.
            Rd = 1.1 * Math.Sqrt(2 * Myd * fh1d * db);
            return Rd;
        }
        double calcola_rd_al_U2(double t1, double ta, double Myd, double fh1d, double db)
        {
            double Rd = 0;
            Rd = 0.5 * fh1d * t1 * db;
            return Rd;
        }
        double calcola_rd_al_V2(double t1, double ta, double Myd, double fh1d, double db)
        {
            double Rd = 0;
            Rd = 1.5 * Math.Sqrt(2 * Myd * fh1d * db);
            return Rd;
        }
        double calcola_rd_al_2_interpola(double ta, double db, double Rd_sott, double Rd_spess)
        {
            // Same rule as calcola_rd_al_1_interpola: -1 unless 0.5 < ta/db < 1. For example, ta =
            // 3 and db = 6 give rapp = 0.5 and return -1.
            double rapp = ta / db;
            if (rapp <= 0.5) return -1;
            if (rapp >= 1) return -1;

            double alfa = (Rd_spess - Rd_sott) / 0.5;
            double beta = (Rd_sott - 0.5 * Rd_spess) / 0.5;
            double Rd = alfa * rapp + beta;
            return Rd;
        }
        // calcolo per resistenza legno-legno
        double calcola_rd_ll_C1(double t1, double t2, double beta, double fh1d, double db)
        {
            double Rd = 0;
            double rd1 = fh1d * t1 * db / (1 + beta);
            double rd2, rd3;
            double rd6 = beta * (1 + t2 / t1);

            double rd4 = t2 / t1;
            double rd7 = rd4 * rd4;
            rd2 = beta + 2 * beta * beta * (1 + rd4 + rd7);
            rd3 = beta * beta * beta * rd7;
            // The same structure as the C-I mode above, but with beta passed in and no rope term
            // added.
            Rd = rd1 * (Math.Sqrt(rd2 + rd3) - rd6);
            return Rd;
        }
        double calcola_rd_ll_D1(double t1, double Myd, double beta, double fh1d, double db, double Faxrk)
        {
            double Rd = 0;
            // The D-II structure with 1.1 instead of 1.05 and no rope term.
            double rd1 = 1.1 * fh1d * t1 * db / (2 + beta);
            double rd2;
            double rd8 = 2 * beta * (1 + beta);
            double rd3 = 4 * beta * (2 + beta) * Myd;
            double rd6 = fh1d * db * t1 * t1;
            rd2 = rd8 + rd3 / rd6;
            Rd = rd1 * (Math.Sqrt(rd2) - beta);
            return Rd;
        }
        double calcola_rd_ll_E1(double t2, double Myd, double beta, double fh1d, double db)
        {
            double Rd = 0;
            // The E-II structure with 1.1 as the factor and no rope term.
            double rd1 = 1.1 * fh1d * t2 * db / (1 + 2 * beta);
            double rd2;
            double rd8 = 2 * beta * beta * (1 + beta);
            double rd3 = 4 * beta * (1 + 2 * beta) * Myd;
            double rd6 = fh1d * db * t2 * t2;
            rd2 = rd8 + rd3 / rd6;
            Rd = rd1 * (Math.Sqrt(rd2) - beta);
            return Rd;
        }
        double calcola_rd_ll_F1(double Myd, double beta, double fh1d, double db)
        {
            double Rd = 0;
            double rd1 = 2 * beta / (1 + beta);
            double rd2 = 2 * Myd * fh1d * db;
            // The F-III structure with 1.1 instead of 1.15 and no rope term.
            Rd = 1.1 * Math.Sqrt(rd1) * Math.Sqrt(rd2);
            return Rd;
        }
        double calcola_rd_ll_I2(double t1, double Myd, double beta, double fh1d, double db)
        {
            double Rd = 0;
            double rd1 = fh1d * t1 * db / (2 + beta);
            double rd2;
            double rd8 = 2 * beta * (1 + beta);
            double rd3 = 4 * beta * (2 + beta) * Myd;
            double rd6 = fh1d * db * t1 * t1;
            rd2 = rd8 + rd3 / rd6;
            // Applies 1.1 after the bracket instead of inside rd1, so the result equals
            // calcola_rd_ll_D1 for the same inputs. calcola_rd_ll_J2 below likewise equals
            // calcola_rd_ll_F1.
            Rd = 1.1 * rd1 * (Math.Sqrt(rd2) - beta);
            return Rd;
        }
        double calcola_rd_ll_J2(double Myd, double beta, double fh1d, double db)
        {
            double Rd = 0;
            double rd1 = 2 * beta / (1 + beta);
            double rd2 = 2 * Myd * fh1d * db;
            Rd = 1.1 * Math.Sqrt(rd1) * Math.Sqrt(rd2);
            return Rd;
        }
        
        private List<string> calcola_Faxk_connettore_NO(ref clConnettore connettore, double t_piastra, double t_legno1, double t_legno, ref clMaterialeLegno legno)
        {
            List<string> warning = new List<string>();
            // Type 0 goes to the bolt method and type 2 to the screw method. Any other type
            // returns an empty list and leaves FaxkRk unchanged.
            switch (connettore.tipo)
            {
                case 0:
                    warning = calcola_Faxk_bullone(ref connettore, t_piastra, t_legno1, t_legno, ref legno);
                    break;
                case 2:
                    warning = calcola_Faxk_vite(ref connettore, t_piastra, t_legno1, t_legno, ref legno);
                    break;

                default:
                    break;
            }
            return warning;
        }
        private List<string> calcola_Faxk_vite(ref clConnettore vite, double t_piastra, double t_legno1, double t_legno, ref clMaterialeLegno legno)
        {
            List<string> warning = new List<string>();
            double Faxk = 0;
            // Penetration length is what remains of the screw after the first timber and the
            // plate. A length of exactly 0 passes this check.
            double lef = vite.L - t_legno1 - t_piastra;
            double ro = legno.rok;
            double d = vite.d;
            // On both early returns FaxkRk is not written, so any earlier value stays on the
            // connector.
            if (lef < 0)
            {
                warning.Add("lunghezza di penetrazione della vite nulla");
                return warning;
            }
            if (ro == 0)
            {
                warning.Add("materiale con peso specifico nullo");
                return warning;
            }

            double lef_filet = vite.Lfilettatura;
            // When no thread length is set, the threaded part is taken as everything past the
            // plate. The smaller of that and lef is then used.
            if (vite.Lfilettatura == 0) lef_filet = vite.L - t_piastra;
            double lef_min = Math.Min(lef_filet, lef);

            // A short penetration only adds a warning; the calculation continues with lef_min.
            if (lef_min < 6 * d) warning.Add("Lef = " + lef_min.ToString() + " mm -> è raccomandabile avere una lunghezza di penetrazione della parte filettata> 6d vite");

            // Example: d = 6, lef_min = 50, ro = 350 give 0.52 × 0.408 × 0.676 × 108.4 ≈ 15.6
            // N/mm2. kd is then min(1, 6/8) = 0.75.
            double fak = 0.52 * Math.Pow(d, -0.5) * Math.Pow(lef_min, -0.1) * Math.Pow(ro, 0.8);
            // Schraubendurchmesser
            double kd = Math.Min(1, d / 8);
            double alfa = vite.angolo_alfa * PI / 180;
            vite.faxk = fak;
            // The element count is raised to 0.9, so 4 screws count as about 3.48. With one screw
            // and the numbers above, Faxk = 15.6 × 6 × 50 × 0.75 ≈ 3500 N before the angle
            // divisor.
            double pow = Math.Pow(vite.numero_elementi, 0.9);
            Faxk = pow * fak * d * lef_min * kd;
            // The divisor is 1 when the angle gives cos 0 and sin 1, and 1.2 when it gives cos 1
            // and sin 0, so the example drops to about 2917 N in the second case.
            Faxk /= (1.2 * Math.Pow(Math.Cos(alfa), 2) + Math.Pow(Math.Sin(alfa), 2));
            // The result is stored in FaxkRk in N.
            vite.FaxkRk = Faxk;
            return warning;
        }
        private List<string> calcola_Faxk_bullone(ref clConnettore bullone, double t_piastra, double t_legno1, double t_legno, ref clMaterialeLegno legno)
        {
            List<string> warning = new List<string>();
            double lef = bullone.L - t_legno1 - t_piastra;
            double ro = legno.rok;
            double d = bullone.d;
            if (lef < 0)
            {
                warning.Add("lunghezza del bullone insufficiente");
                return warning;
            }
            if (ro == 0)
            {
                warning.Add("materiale con peso specifico nullo");
                return warning;
            }

            // v. EC5 8.5.1.2

            // verifica se rondella è presente
            if (bullone.rondella.esiste == 0 && t_piastra > 0)
            {
                bullone.FaxkRk = 0;
                return warning;
            }

            double Ap = Math.PI * d * d / 4;
            double Aan = bullone.fdN * Ap;
            // Bearing area of the washer ring, taken from its outer and inner diameters. This is
            // used whenever there is no plate.
            double Ars = Math.PI * (Math.Pow(bullone.rondella.dext, 2) - Math.Pow(bullone.rondella.dint, 2)) / 4;
            if (t_piastra > 0)
            {
                // With a plate, the bearing area becomes a full circle of diameter
                // min(12·t_piastra, 4·d), ignoring the washer size. Example: t = 5, d = 12 give
                // min(60, 48) = 48, so the area is π·48²/4 ≈ 1810 mm².
                double a1 = 12 * t_piastra;
                double a2 = 4 * d;
                double L = a1;
                if (a2 < L) L = a2;
                Ars = Math.PI * (L * L) / 4;
            }

            double fd90k = legno.fc90k;
            // The result is the smaller of the bearing capacity on the timber perpendicular to the
            // grain and the bolt's own axial term Aan.
            bullone.FaxkRk = Math.Min(Ars * fd90k, Aan);
            return warning;
        }
        // apriFile: tipo "kip", "bcp", "img", "rit", "rtf"
        private void file_apri(string tipo, string IniDir)
        {           
            // The filter is a "description|pattern" pair. The "immagine", "rtf" and KipExtension
            // checks below overwrite it.
            string filtro = tipo.ToUpper() + " (*." + tipo + ")|*." + tipo;
            string tits = "apri " + tipo.ToUpper();
            if (tipo == "immagine") filtro = "immagini(*.bmp;*.jpeg;*.jpg;*.png;*.gif)|*.bmp;*.jpeg;*.jpg;*.png;*.gif";
            if (tipo == "rtf") filtro = "testo (*.rtf)|*.rtf";
            if (tipo == KipExtension)
            {
                filtro = "Progetto Relazioni (*." + KipExtension + ")|*." + KipExtension;
                tits = "apri progetto relazioni";
            }
            openFileDialog1.DefaultExt = tipo;
            // Clearing FileName means a cancelled dialog leaves an empty name, so File.Exists
            // below fails and no project is opened.
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = filtro;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Title = tits;

            // An empty start folder falls back to the project working directory.
            if (IniDir == "") IniDir = Progetto.DirWork;
            this.openFileDialog1.InitialDirectory = IniDir;

            openFileDialog1.ShowDialog();
            // Only the project type is acted on here. For other types the chosen path is simply
            // left in openFileDialog1.FileName.
            if ((tipo == KipExtension) && (File.Exists(openFileDialog1.FileName)))
            {
                apri_progetto(openFileDialog1.FileName, "");
            }
        }
        //  tipo = kip, img, bcp, rtf
        private string file_salva_con_nome(string tipo, string IniDir, string defname)
        {
            // filefilt: kip, img, bcp, rtf, dwgdxf
            string filtro = tipo.ToUpper() + " (*." + tipo + ")|*." + tipo;
            string tits = "salva " + tipo.ToUpper();
            string estens = "";
            // Replaces the filter built above, so every type starts from this generic pair. The
            // checks that follow overwrite it again; "dwg", "dxf" and "dwgdxf" all end with the
            // same DXF/DWG filter.
            filtro = "file " + tipo + "(*." + tipo + ")|*." + tipo;
            estens = tipo;
            if (tipo == "immagine" || tipo == "img")
            {
                // Each filter entry is a description|pattern pair joined by "|", and the image
                // list keeps those pairs even. The default extension for images becomes "jpg".
                filtro = "immagini(*.bmp;*.jpeg;*.jpg;*.png;*.gif)|*.bmp;*.jpeg;*.jpg;*.png;*.gif|";
                filtro += "immagine bitmap (*.bmp)|*.bmp|";
                filtro += "immagine jpeg (*.jpeg)|*.jpeg|";
                filtro += "immagine png (*.png)|*.png|";
                filtro += "immagine gif (*.gif)|*.gif";
                estens = "jpg";
            }
            if (tipo == "rtf")
            {
                filtro = "testo (*.rtf)|*.rtf";
                estens = "rtf";
            }
            if (tipo == "dwg" || tipo == "dxf")
            {
                filtro = "file DXF (*.dxf)|*.dxf|file DWG (*.dwg)|*.dwg";
                estens = "dxf";
            }
            if (tipo == "dwgdxf")
            {
                filtro = "file DXF (*.dxf)|*.dxf|file DWG (*.dwg)|*.dwg";
                estens = "dxf";
            }
            if (tipo == KipExtension)
            {
                filtro = "Progetto Relazioni (*." + KipExtension + ")|*." + KipExtension;
                tits = "apri progetto relazioni";
            }
            saveFileDialog1.DefaultExt = estens;
            saveFileDialog1.FileName = defname;
            saveFileDialog1.Filter = filtro;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.Title = tits;
            // The fallback here is the application startup folder, not the project directory used
            // by file_apri.
            if (IniDir == "") IniDir = Application.StartupPath;
            saveFileDialog1.InitialDirectory = IniDir;
            // Returns an empty string when the dialog is cancelled.
            if (saveFileDialog1.ShowDialog() != DialogResult.OK) return "";
            return saveFileDialog1.FileName;
        }
        private void apri_formErb(string modo)
        {
            // A new modeless window is created on every call; earlier windows stay open.
            frmWeb f = new frmWeb();
            f.modo = modo;
            f.Show();
        }
        private void controlla_bug_121108(string filename)
        {
            string messaggio = "ATTENZIONE ! \n Il file che si sta aprendo è stato salvato con una versione precedente in cui abbiamo riscontrato e risolto ";
            messaggio += "alcune inesattezze in fase di salvataggio dei dati. ";
            messaggio += "Consigliamo di verificare i carichi presenti nelle unioni (in particolare la componente Fy).\n\n";
            messaggio += "Se i carichi sono stati impostati da un progetto CDS consigliamo di ricaricare i dati ";
            messaggio += "rieseguendo la lettura delle relazioni.\n Vuoi procedere con la lettura dei dati da CDS?";
            // Yes reopens the CDS import form. No returns with nothing changed.
            DialogResult result = MessageBox.Show(messaggio, "warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes)
            {
                frmImportCDS_Show("");
            }
        }
        private void warning_bug(string bug)
        {
            string messaggio = "";
            // Only the key "Prosap_140609" is handled; any other string shows nothing.
            switch (bug)
            {
                case "Prosap_140609":
                    messaggio = "ATTENZIONE ! \n Il file che si sta aprendo è stato salvato con una versione precedente in cui abbiamo riscontrato e risolto ";
                    messaggio += "alcune inesattezze in fase di import dati da ProSAP. ";
                    messaggio += "Se i carichi sono stati importati direttamente da un progetto ProSAP consigliamo di eseguire nuovamente la procedura di import dei dati.";
                    messaggio += "\n Vuoi procedere con la lettura dei dati da ProSAP?";
                    DialogResult result1 = MessageBox.Show(messaggio, "warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result1 == DialogResult.Yes)
                    {
                        frmImportCDS_Show("");
                    }
                    break;
            }
        }
        // mostra la dialog della directory di lavoro
        private void select_diwrk_progetto()
        {
            string direct = Apri_directory(Progetto.DirWork, "Apri/crea directory di lavoro del progetto");
            // If the chosen folder does not exist it falls back to DirTmp, and if that is missing
            // too the method returns with no setting changed.
            if (!Directory.Exists(direct)) direct = DirTmp;
            if (!Directory.Exists(direct)) return;
            // All three directory settings are updated before compila_PG1 and imposta_header run,
            // so those calls see the new path.
            Progetto.DirWork = direct;
            DirPrj = direct;
            DirSaveRelazioni = direct;
            compila_PG1("dati progetto", 0, 0);
            imposta_header("");
        }
    }
}
