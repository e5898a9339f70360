/*
 * Computes the characteristic and design shear resistance of one dowel-type connector in a
 * steel-to-timber joint and writes every intermediate value into a small XML report. The
 * calculation starts from the connector's yield moment and the timber's embedment strength. It
 * then picks a set of candidate failure-mode formulas from the plate layout and the
 * plate-thickness-to-diameter ratio and keeps the lowest value. Where the mode involves plastic
 * hinges, it can add a rope-effect share. The results are also written back onto the connector
 * object, a ductility record is appended to the joint's own XML data, and recommended hole
 * spacings are reported for the plate. The connector's washer flag is temporarily overridden
 * during the calculation and restored before returning.
 */
using ixraVel.Properties;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Xml;
using Microsoft.Win32;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        #region Rk unione tra elementi in acciaio e legno

        /// <summary>
        /// Returns the root of a fresh XmlDocument that has a "messaggi" child for warnings and a
        /// "verifica" child for results. t1 and t2 are the timber thicknesses in mm, and t2 = 0
        /// means a single timber member with a steel plate. Besides the XML, the method writes
        /// FvRk, modo_collasso, num_superfici, List_Fvrk_Joh, Vrk_fune, duttilita, km and related
        /// fields on connettore. A call that returns early leaves only a message in the XML.
        /// </summary>
        XmlNode calcolo_Rd_UB_acciaio_legno(ref clTrave trave1, double t1, double t2, ref clPiastra piastra, int num_piastre, ref clConnettore connettore, ref clUnione unione, int ireport)
        {
            string messaggio = "";
            string s = "";
            double FvaRk_totale = 0;
            double e = 0, f = 0, h = 0, i1 = 0, k1 = 0;
            int tipo = -1;

            connettore.tipo_connessione = "A-L";
            e = 0;
            if (piastra != null)
            {
                // The plate thickness e, its count and its position flag come from the plate when
                // one is given, and they override the num_piastre argument. Without a plate, e
                // stays 0 and tipo stays -1, so none of the three resistance branches below apply
                // and the resistance remains 0.
                e = piastra.s;
                num_piastre = piastra.num_piastre;
                tipo = piastra.esterna;
            }

            // The XML lives in its own document and is returned by its root, so callers get a
            // detached node tree rather than one inside unione.XmlDoc.
            XmlDocument doc = new XmlDocument();
            XmlNode root, messaggi;
            XmlElement xml_element;
            root = doc.CreateElement("Rd_UB_acciaio_legno");
            doc.AppendChild(root);
            messaggi = doc.CreateElement("messaggi");
            root.AppendChild(messaggi);
            XmlNode nodo_verifica;
            nodo_verifica = doc.CreateElement("verifica");
            root.AppendChild(nodo_verifica);

            // Guard clauses return the root with just a message element, before any connector
            // field has been reset.
            if (unione == null)
            {
                xml_element = doc.CreateElement("messaggio");
                messaggi.AppendChild(xml_element);
                xml_element.InnerText = "unione nulla";
                return root;
            }

            if (connettore == null)
            {
                xml_element = doc.CreateElement("messaggio");
                messaggi.AppendChild(xml_element);
                xml_element.InnerText = "connettore nullo";
                return root;
            }

            // A connector shorter than the steel plate thickness cannot reach the timber, so the
            // joint is reported as void and nothing is calculated.
            if (e > 0 && connettore.L < e)
            {
                xml_element = doc.CreateElement("messaggio");
                messaggi.AppendChild(xml_element);
                xml_element.InnerText = "unione nulla";
                return root;
            }

            // The result fields are cleared up front, so any later early return leaves the
            // connector with zero resistance, an empty collapse mode and an empty mode list, not
            // with values from a previous call.
            connettore.FvRk = 0;
            connettore.modo_collasso = "";
            connettore.vite_t_piastra = 0;
            connettore.List_Fvrk_Joh = new List<string[]>();
            // Only the single-timber case with a plate records the plate thickness on the
            // connector.
            if (t2 == 0 && e > 0)
            {
                connettore.vite_t_piastra = e;
            }

            // Default number of shear planes: one for a single timber member, two when a second
            // timber thickness is given. The branches below may overwrite this.
            int numerosup = 1;
            if (t2 > 0) numerosup = 2;


            // coeff. parziale per resistenza connessione
            unione.calcola_Kmod();
            double kmod = unione.kmod;
            // A zero kmod would make the design value zero, so 1 is used instead and a warning is
            // added to the messages.
            if (kmod == 0)
            {
                s = "Impossibile determinare kmod. E' stato assunto kmod=1";
                xml_element = doc.CreateElement("messaggio");
                messaggi.AppendChild(xml_element);
                xml_element.InnerText = s;
                kmod = 1;
            }

            // These checks collect a message. The first non-empty one triggers a message box and a
            // return at the check below; when several apply, the last assigned text is the one
            // shown.
            if (trave1 == null)
            {
                messaggio = "Unione non verificabile: trave 1 non corretta (err. ub456)";
                xml_element = doc.CreateElement("messaggio");
                messaggi.AppendChild(xml_element);
                xml_element.InnerText = messaggio;
            }
            if (t2 == 0 && piastra == null)
            {
                messaggio = "Unione non verificabile: trave 2 non corretta (err. ub456)";
                xml_element = doc.CreateElement("messaggio");
                messaggi.AppendChild(xml_element);
                xml_element.InnerText = messaggio;
            }
            if (connettore == null)
            {
                messaggio = "Unione non verificabile: connettore non corretto (err. ub456)";
                xml_element = doc.CreateElement("messaggio");
                messaggi.AppendChild(xml_element);
                xml_element.InnerText = messaggio;
            }
            if (messaggio != "")
            {
                MessageBox.Show(messaggio);
                return root;
            }

            // Only trave1's timber enters the calculation, because every strength below is derived
            // from legno1.
            clMaterialeLegno legno1 = trave1.legno;
            clMaterialeLegno legno2 = null;
            if (legno1 == null)
            {
                messaggio = "Unione non verificabile: trave 1 con materiale legno non in archivio (err. ub456)";
                xml_element = doc.CreateElement("messaggio");
                messaggi.AppendChild(xml_element);
                xml_element.InnerText = messaggio;
            }

            if (messaggio != "")
            {
                MessageBox.Show(messaggio);
                return root;
            }


            // resistenze a flessione - si ottengono dai materiali acciaio e legno
            // per la definizione del modo di collasso.
            connettore.calcola_fu_fy();
            double Ma = connettore.Myk;
            double Md = connettore.Myd;
            double alfa = trave1.alfa_rifollamento;

            // calcola fh1, fh2 rif lato legno
            double[] fh1 = clFunctionsGen.legno_get_fh_alfa(legno1, alfa, connettore);
            double[] fh2 = new double[3];
            if (legno2 != null)
            {
                fh2 = clFunctionsGen.legno_get_fh_alfa(legno2, alfa, connettore);
            }

            double f1_0 = fh1[1];
            double f2_0 = fh2[1];
            double fa_1 = fh1[0];

            double d = connettore.d;

            double gammaMu = unione.gammaMu;


            // num. decimali per visualizzazione di report
            int idec = 2;

            // Saves the washer flag from the database so it can be restored at the end, after the
            // plate cases below force it to 1.
            int iflagpunta_fine = connettore.rondella.esiste;


            // se membratura 2 è piastra acciaio esterna con preforo per chiodi
            // considera rondella piastra
            if (t2 == 0)
            {
                // With an external steel plate, whether single (tipo 0) or double (tipo 1), the
                // plate acts as a washer, so the flag is set for the axial calculation and the
                // rope-effect rules that follow.
                if (e > 0 && tipo == 0) connettore.rondella.esiste = 1;
                if (e > 0 && tipo == 1) connettore.rondella.esiste = 1;
            }
            double FaRk = 0;
            // The withdrawal capacity is computed after the washer override, so the override is in
            // effect during this call; the result is read from connettore.FaxkRk.
            connettore.calcola_FaxRk(trave1.legno, e, 0);
            FaRk = connettore.FaxkRk;

            // A reduction factor of zero or more scales the angled embedment strength, for example
            // 0.8 × 30 = 24 N/mm². A negative value means no reduction.
            if (trave1.rifollamento_rid >= 0) fa_1 = trave1.rifollamento_rid * fa_1;

            xml_element = doc.CreateElement("Myk");
            nodo_verifica.AppendChild(xml_element);
            // Myk is stored in N·mm and reported in kN·mm, so dividing by 1000 turns 100000 into
            // 100.0.
            xml_element.InnerText = Math.Round(Ma / 1000, 1).ToString();
            xml_element.SetAttribute("valore", Math.Round(Ma / 1000, 1).ToString());
            xml_element.SetAttribute("descrizione", "Momento plastico caratteristico del connettore");
            xml_element.SetAttribute("report", "Myk : " + Math.Round(Ma / 1000, 1) + " Momento plastico caratteristico del connettore [kNmm]");

            xml_element = doc.CreateElement("Myd");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = Math.Round(Md / 1000, 1).ToString();
            xml_element.SetAttribute("valore", Math.Round(Md / 1000, 1).ToString());
            xml_element.SetAttribute("descrizione", "Momento plastico di progetto del connettore");
            xml_element.SetAttribute("report", "Myd : " + Math.Round(Md / 1000, 1) + " Momento plastico di progetto del connettore [kNmm]");

            xml_element = doc.CreateElement("fh0k1");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = Math.Round(f1_0, idec).ToString();
            xml_element.SetAttribute("valore", Math.Round(f1_0, idec).ToString());
            xml_element.SetAttribute("descrizione", "resistenza caratteristica a rifollamento parallela alle fibre - trave 1");
            xml_element.SetAttribute("report", "fh0k1 : " + Math.Round(f1_0, idec) + " resistenza caratteristica a rifollamento parallela alle fibre - trave 1 [N/mm2]");

            // Angles of 0, 999 and -1 are treated as "no angled value", so fhk_1_alfa is written
            // only for a real angle.
            if (alfa != 0 && alfa != 999 && alfa != -1)
            {
                xml_element = doc.CreateElement("fhk_1_alfa");
                nodo_verifica.AppendChild(xml_element);
                xml_element.InnerText = Math.Round(fa_1, idec).ToString();
                xml_element.SetAttribute("conn_num", connettore.numero.ToString());
                xml_element.SetAttribute("valore", Math.Round(fa_1, idec).ToString());
                xml_element.SetAttribute("descrizione", "resistenza caratteristica a rifollamento per alfa = " + alfa.ToString() + "° - trave 1");
                xml_element.SetAttribute("report", "fhk1,alfa : " + Math.Round(fa_1, idec) + " resistenza caratteristica a rifollamento per alfa = " + alfa.ToString() + "° - trave 1 [N/mm2]");
            }

            if (legno2 != null && t2 > 0)
            {
                xml_element = doc.CreateElement("fh0k_2");
                nodo_verifica.AppendChild(xml_element);
                xml_element.InnerText = Math.Round(f2_0, idec).ToString();
                xml_element.SetAttribute("conn_num", connettore.numero.ToString());
                xml_element.SetAttribute("valore", Math.Round(f2_0, idec).ToString());
                xml_element.SetAttribute("descrizione", "resistenza caratteristica a rifollamento parallela alle fibre - trave 2");
                xml_element.SetAttribute("report", "fh0k2 : " + Math.Round(f2_0, idec) + " resistenza caratteristica a rifollamento parallela alle fibre - trave 2 [N/mm2]");
                if (alfa != 0 && alfa != 999 && alfa != -1)
                {
                    xml_element = doc.CreateElement("fhk_2_alfa");
                    nodo_verifica.AppendChild(xml_element);
                    xml_element.InnerText = Math.Round(fa_1, idec).ToString();
                    xml_element.SetAttribute("conn_num", connettore.numero.ToString());
                    xml_element.SetAttribute("valore", Math.Round(fa_1, idec).ToString());
                    xml_element.SetAttribute("descrizione", "resistenza caratteristica a rifollamento per alfa = " + alfa.ToString() + "° - trave 2");
                    xml_element.SetAttribute("report", "fhk2,alfa : " + Math.Round(fa_1, idec) + " resistenza caratteristica a rifollamento per alfa = " + alfa.ToString() + "° - trave 2 [N/mm2]");
                }
            }

            // Unlike the other entries, the plain value is written unrounded in N, and only the
            // report text is converted to kN.
            xml_element = doc.CreateElement("FaxkRk");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = FaRk.ToString();
            xml_element.SetAttribute("valore", FaRk.ToString());
            xml_element.SetAttribute("descrizione", "Faxk,Rk [N]");
            xml_element.SetAttribute("report", "Faxk,Rk : " + Math.Round(FaRk / 1000, 1) + " resistenza caratteristica a estrazione del connettore [kN]");

            xml_element = doc.CreateElement("t1");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = t1.ToString();
            xml_element.SetAttribute("valore", t1.ToString());
            xml_element.SetAttribute("descrizione", "spessore trave 1 [mm]");
            xml_element.SetAttribute("report", "t1 : " + t1.ToString() + " spessore trave 1 [mm]");

            if (t2 > 0)
            {
                xml_element = doc.CreateElement("t2");
                nodo_verifica.AppendChild(xml_element);
                xml_element.InnerText = t2.ToString();
                xml_element.SetAttribute("valore", t2.ToString());
                xml_element.SetAttribute("descrizione", "spessore trave 2 [mm]");
                xml_element.SetAttribute("report", "t2 : " + t2.ToString() + " spessore trave 2 [mm]");
            }

            double FvkRk = 0.0;
            double FvRk1 = 0.0;
            double FvRk2 = 0.0;
            double FvRk3 = 0.0;
            double FvRk4 = 0.0;

            double[] valori_Rk = new double[7];
            double dF;
            dF = 0.0;

            // per fune ,coefficiente 0.25
            switch (connettore.tipo)
            {
                case clConnettore.tipologia_connettore.FUNE:
                    dF = 0.25 * FaRk;
                    if (connettore.rondella.esiste == 0) dF = 0.0;
                    break;
                case clConnettore.tipologia_connettore.REDANCE:
                    dF = 0.25 * FaRk;
                    if (connettore.rondella.esiste == 0) dF = 0.0;
                    break;
                case clConnettore.tipologia_connettore.FUSTELLE:
                    if (connettore.chiodo_tipo == 0 || connettore.chiodo_tipo == 1)
                    {
                        dF = 0.15 * FaRk;
                    }
                    if (connettore.chiodo_tipo == 2)
                    {
                        dF = 0.5 * FaRk;
                    }
                    break;
                case clConnettore.tipologia_connettore.VGZ:
                    dF = 1.0 * FaRk;
                    break;
                case clConnettore.tipologia_connettore.PERNO:
                    dF = 0.0 * FaRk;
                    break;
                case clConnettore.tipologia_connettore.KNUBBE:
                    dF = 0.25 * FaRk;
                    break;
                case clConnettore.tipologia_connettore.LIRA:
                    dF = Math.Min(FaRk / 4, 0.5 * FvkRk);
                    break;
                default:
                    dF = 0.25 * FaRk;
                    break;
            }

            dF = dF * connettore.effetto_tirante;

            // The ratio of plate thickness to connector diameter chooses the formulas: 6/12 = 0.5
            // counts as a thin plate, 12/12 = 1 as a thick plate, and anything between is
            // interpolated. Only the first and third branches below use it.
            double td = e / connettore.d;

            int i_vkrk = 0;
            string sf = "";
            // Each entry pairs a mode label with its rounded value in N. The list feeds both the
            // connector's mode list and the Rk_calcolo report elements.
            List<string[]> xml_list_info_Johansen = new List<string[]>();
            dF = 0;

            // 1 superficie di taglio, piastra esterna
            if (t2 == 0 && e > 0 && tipo == 0)
            {
                numerosup = 1;
                // Worked numbers used below: fa_1 = 30 N/mm², t1 = 100 mm, d = 12 mm, Ma = 100000
                // N·mm. These give A-I = 0.4·30·100·12 = 14400 N and B-II = 1.15·√(2·100000·30·12)
                // ≈ 9758 N.
                FvkRk = 0.4 * fa_1 * t1 * d;
                FvRk1 = 1.15 * Math.Sqrt(2 * Ma * fa_1 * d) + 0.0 * dF / 4.0;

                FvRk2 = fa_1 * t1 * d;
                // With the same numbers: C-I = 36000 N, D-II = 36000·(√(2 + 400000/3600000) − 1) ≈
                // 16307 N, and E-III = 2.3·√(100000·30·12) = 13800 N.
                FvRk3 = fa_1 * t1 * d * (1.0 * Math.Sqrt(2 + 4 * Ma / (fa_1 * d * t1 * t1)) - 1) + 0.0 * dF / 4.0;

                FvRk4 = 2.3 * Math.Sqrt(Ma * fa_1 * d) + 0.0 * dF / 4.0;

                // Ma valori caratteristici Fvrk,est, Fvrk,int, Fvrk,g paragrafo 8.6.4
                if (td <= 0.5)
                {
                    valori_Rk[i_vkrk++] = FvkRk;
                    xml_list_info_Johansen.Add(new[] { "A-I", Math.Round(FvkRk, idec).ToString() });
                    valori_Rk[i_vkrk++] = FvRk1;
                    xml_list_info_Johansen.Add(new[] { "B-II", Math.Round(FvRk1, idec).ToString() });
                    FvaRk_totale = Math.Min(FvkRk, FvRk1);
                    sf = "A-I";
                    if (FvRk1 < FvkRk) sf = "B-II";
                }

                // Mb caso gambo pieno
                if (td >= 1)
                {
                    valori_Rk[i_vkrk++] = FvRk2;
                    xml_list_info_Johansen.Add(new[] { "C-I", Math.Round(FvRk2, idec).ToString() });
                    valori_Rk[i_vkrk++] = FvRk3;
                    xml_list_info_Johansen.Add(new[] { "D-II", Math.Round(FvRk3, idec).ToString() });
                    valori_Rk[i_vkrk++] = FvRk4;
                    xml_list_info_Johansen.Add(new[] { "E-III", Math.Round(FvRk4, idec).ToString() });
                    sf = "C-I";
                    if (FvRk3 < FvRk2) sf = "D-II";
                    FvaRk_totale = Math.Min(FvRk2, FvRk3);
                    if (FvRk4 < FvaRk_totale) sf = "E-III";
                    FvaRk_totale = Math.Min(FvRk4, FvaRk_totale);
                }

                // Mc caso 0.5 <= td <= 1
                if (td > 0.5 && td < 1)
                {
                    s = "A";
                    if (FvkRk > FvRk1) s = "B";
                    FvkRk = Math.Min(FvkRk, FvRk1);
                    s += "-";
                    // The letter of the strictly smallest thick-plate mode is appended; on a tie,
                    // no letter is added. The label ends " - II" only when the thin side is B and
                    // the thick side is D or E, for example "B-E - II interp. ta/d = 0.75".
                    if (FvRk2 < Math.Min(FvRk3, FvRk4)) s = s + "C";
                    if (FvRk3 < Math.Min(FvRk2, FvRk4)) s = s + "D";
                    if (FvRk4 < Math.Min(FvRk2, FvRk3)) s = s + "E";

                    FvRk1 = Math.Min(FvRk2, FvRk3);
                    FvRk1 = Math.Min(FvRk1, FvRk4);
                    if (s.Contains("B"))
                    {
                        if (s.Contains("D") || s.Contains("E"))
                        {
                            s += " - II";
                        }
                        else s += " - I";
                    }
                    else s += " - I";
                    sf = s + " interp. ta/d = " + Math.Round(td, 2);
                    double FvaRk = clFunctionsGen.func_interpolazione_lineare(td, 0.5, 1.0, FvkRk, FvRk1);
                    valori_Rk[i_vkrk++] = FvaRk;
                    xml_list_info_Johansen.Add(new[] { "interp. A-E", Math.Round(FvaRk, idec).ToString() });
                    FvaRk_totale = FvaRk;

                }
            }

            // punti b-d (2 membr. esterne + fibre.)
            if (t1 > 0 && t2 > 0 && e > 0)
            {
                numerosup = 2;
                // modo b2
                FvkRk = fa_1 * t1 * d;
                // modo b2
                FvRk1 = FvkRk * (Math.Sqrt(2 + 4 * Ma / (FvkRk * t1)) - 1) + 0.0 * dF / 4.0;
                // modo g2
                FvRk2 = 2.3 * Math.Sqrt(Ma * fa_1 * d) + 0.0 * dF / 4.0;

                valori_Rk[i_vkrk++] = FvkRk;
                xml_list_info_Johansen.Add(new[] { "F-I", Math.Round(FvkRk, idec).ToString() });
                valori_Rk[i_vkrk++] = FvRk1;
                xml_list_info_Johansen.Add(new[] { "G-II", Math.Round(FvRk1, idec).ToString() });
                valori_Rk[i_vkrk++] = FvRk2;
                xml_list_info_Johansen.Add(new[] { "H-III", Math.Round(FvRk2, idec).ToString() });

                FvaRk_totale = Math.Min(FvkRk, FvRk1);
                sf = "F-I";
                if (FvRk1 < FvkRk) sf = "G-II";
                if (FvRk2 < FvaRk_totale)
                {
                    sf = "H-III";
                    FvaRk_totale = FvRk2;
                }
                // caso legno di sostegno sp. diversi
                if (t2 != t1)
                {
                    FvkRk = fa_1 * t2 * d;
                    FvRk1 = FvkRk * (Math.Sqrt(2.0 + 4.0 * Ma / (FvkRk * t2)) - 1.0) + 0.0 * dF / 4.0;
                    FvRk2 = 2.3 * Math.Sqrt(Ma * fa_1 * d) + 0.0 * dF / 4.0;
                    FvkRk = Math.Min(FvkRk, Math.Min(FvRk1, FvRk2));
                    FvaRk_totale = (FvaRk_totale + FvkRk) / 2.0;
                }

            }

            // 2 membr. esterne acciaio
            // stessa formulazione di 1 membr. interna / 2
            bool iflag_2pl_2corpi = false;
            // Two external plates around one timber member. The shear-plane count and plate count
            // are forced to 2, and iflag_2pl_2corpi lets the rope effect apply even without a
            // washer.
            if (t2 == 0 && e > 0 && tipo == 1)
            {
                numerosup = 2;
                num_piastre = 2;
                iflag_2pl_2corpi = true;
                // The embedment mode uses half the member, so with the earlier numbers J-I/L-I =
                // 0.5·30·100·12 = 18000 N, K-III ≈ 9758 N and M-III = 13800 N.
                FvkRk = 0.5 * fa_1 * t1 * d;
                FvRk1 = 1.15 * Math.Sqrt(2 * Ma * fa_1 * d) + 0.0 * dF / 4.0;
                FvRk2 = 2.3 * Math.Sqrt(Ma * fa_1 * d) + 0.0 * dF / 4.0;

                // Ma valori caratteristici Fvrk,est, Fvrk,int, Fvrk,g paragrafo 8.6.4
                if (td <= 0.5)
                {
                    valori_Rk[i_vkrk++] = FvkRk;
                    xml_list_info_Johansen.Add(new[] { "J-I", Math.Round(FvkRk, idec).ToString() });
                    valori_Rk[i_vkrk++] = FvRk1;
                    xml_list_info_Johansen.Add(new[] { "K-III", Math.Round(FvRk1, idec).ToString() });
                    FvaRk_totale = Math.Min(FvkRk, FvRk1);
                    sf = "J-I";
                    if (FvRk1 < FvkRk) sf = "K-III";
                }

                // Mb caso gambo pieno
                if (td >= 1)
                {
                    valori_Rk[i_vkrk++] = FvkRk;
                    xml_list_info_Johansen.Add(new[] { "L-I", Math.Round(FvkRk, idec).ToString() });
                    valori_Rk[i_vkrk++] = FvRk2;
                    xml_list_info_Johansen.Add(new[] { "M-III", Math.Round(FvRk2, idec).ToString() });
                    FvaRk_totale = Math.Min(FvkRk, FvRk2);
                    sf = "L-I";
                    if (FvRk2 < FvkRk) sf = "M-III";
                }

                // Mc caso 0.5 <= td <= 1
                if (td > 0.5 && td < 1)
                {
                    xml_list_info_Johansen.Add(new[] { "I-L", Math.Round(FvkRk, idec).ToString() });
                    FvRk2 = clFunctionsGen.func_interpolazione_lineare(td, 0.5, 1.0,
                                                       FvRk1, FvRk2);
                    valori_Rk[i_vkrk++] = FvRk2;
                    xml_list_info_Johansen.Add(new[] { "interp. J-M", Math.Round(FvRk2, idec).ToString() });
                    FvaRk_totale = Math.Min(FvkRk, FvRk2);
                    sf = "I-L-I";
                    if (FvRk2 < FvkRk) sf = "interp. J-M-III";
                }
            }

            // effetto tirante
            if (connettore.effetto_tirante == 1)
            {
                // solo per modo di collasso che prevede
                // deformazione plastica 2 membrature 2 cerniere
                if (sf.Contains("II") || sf.Contains("III"))
                {
                    switch (connettore.tipo)
                    {
                        case clConnettore.tipologia_connettore.FUNE:
                            dF = Math.Min(FaRk / 4.0, 0.25 * FvaRk_totale);
                            // For rope-type connectors the addition is dropped when there is no
                            // washer, unless the double-plate layout applies.
                            if (connettore.rondella.esiste == 0 && !iflag_2pl_2corpi) dF = 0;
                            break;
                        case clConnettore.tipologia_connettore.REDANCE:
                            dF = Math.Min(FaRk / 4.0, 0.25 * FvaRk_totale);
                            if (connettore.rondella.esiste == 0 && !iflag_2pl_2corpi) dF = 0;
                            break;
                        case clConnettore.tipologia_connettore.LIRA:
                            dF = Math.Min(FaRk / 4, 0.5 * FvaRk_totale);
                            break;
                        case clConnettore.tipologia_connettore.FUSTELLE:
                            if (connettore.chiodo_tipo == 0 || connettore.chiodo_tipo == 1)
                            {
                                dF = Math.Min(FaRk / 4, 0.15 * FvaRk_totale);
                            }
                            if (connettore.chiodo_tipo == 2)
                            {
                                dF = Math.Min(FaRk / 4, 0.5 * FvaRk_totale);
                            }
                            break;
                        case clConnettore.tipologia_connettore.VGZ:
                            dF = Math.Min(FaRk / 4.0, FvaRk_totale);
                            break;
                        case clConnettore.tipologia_connettore.PERNO:
                            dF = 0 * FaRk;
                            break;
                        case clConnettore.tipologia_connettore.KNUBBE:
                            dF = Math.Min(FaRk / 4.0, 0.25 * FvaRk_totale);
                            break;
                        default:
                            dF = 0;
                            break;
                    }
                    FvaRk_totale += dF;
                }
            }

            // The rope-effect share actually added, or zero, is kept on the connector and reported
            // below as FaxkRd.
            connettore.Vrk_fune = dF;



            // List_Fvrk_Joh was replaced with a new list at the start, so this holds only the
            // modes from this call.
            foreach (string[] stfg in xml_list_info_Johansen)
            {
                connettore.List_Fvrk_Joh.Add(stfg);
            }

            connettore.num_superfici_Joh = numerosup;

            // Two elements share the name FvRk: this first one is per shear plane, and the later
            // one is multiplied by numerosup. For example, 13800 N with two planes is written as
            // 13.8 and 27.6 kN.
            xml_element = doc.CreateElement("FvRk");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = Math.Round(FvaRk_totale / 1000, 1).ToString();
            xml_element.SetAttribute("valore", Math.Round(FvaRk_totale / 1000, 1).ToString());
            xml_element.SetAttribute("descrizione", "Resistenza caratteristica per superficie di taglio per connettore [kN]");
            xml_element.SetAttribute("report", "Fv,Rk,st : " + Math.Round(FvaRk_totale / 1000, 1) + " Resistenza caratteristica per superficie di taglio per connettore [kN]");
            xml_element.SetAttribute("UM", "N");


            xml_element = doc.CreateElement("numsupV");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = numerosup.ToString();
            xml_element.SetAttribute("valore", numerosup.ToString());
            xml_element.SetAttribute("descrizione", "numero di sezioni resistenti a taglio per singolo connettore");
            xml_element.SetAttribute("report", "num sez.V : " + numerosup.ToString() + " numero di sezioni resistenti per connettore");
            xml_element.SetAttribute("UM", "");

            xml_element = doc.CreateElement("FvRk");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = Math.Round(numerosup * FvaRk_totale / 1000, 1).ToString();
            xml_element.SetAttribute("valore", Math.Round(numerosup * FvaRk_totale / 1000, 1).ToString());
            xml_element.SetAttribute("descrizione", "Resistenza caratteristica a taglio complessiva per singolo connettore [kN]");
            xml_element.SetAttribute("report", "Fv,Rk : " + Math.Round(numerosup * FvaRk_totale / 1000, 1) + " Resistenza caratteristica a taglio complessiva per connettore [kN]");
            xml_element.SetAttribute("UM", "N");

            // The design value is the total characteristic value over all planes multiplied by
            // kmod_amp. The asterisk marks it as an indicative value, as the note element below
            // explains.
            double FvaRd = FvaRk_totale * numerosup;
            double kmod_amp = clFunctionsGen.cw(kmod, gammaMu, 1.0, 0, 0, 0.0);
            FvaRd = FvaRd * kmod_amp;
            xml_element = doc.CreateElement("Vrdj");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = Math.Round(FvaRd / 1000, 1).ToString() + "*";
            xml_element.SetAttribute("valore", Math.Round(FvaRd / 1000, 1).ToString() + "*");
            xml_element.SetAttribute("descrizione", "Resistenza di progetto a taglio unione per connettore [kN]");
            xml_element.SetAttribute("report", "Vrd,j : " + Math.Round(FvaRd / 1000, 1).ToString() + "*" + " Resistenza di progetto a taglio unione per connettore [kN] (= Fvrk * num,sez * kmod / gM)");
            xml_element.SetAttribute("UM", "N");

            xml_element = doc.CreateElement("numero_sez");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = numerosup.ToString();
            xml_element.SetAttribute("valore", numerosup.ToString());
            xml_element.SetAttribute("descrizione", "numero di sezioni di taglio");
            xml_element.SetAttribute("report", "num. sup. tag. : " + numerosup.ToString() + " numero sezioni di taglio");
            xml_element.SetAttribute("UM", "");

            xml_element = doc.CreateElement("kmod");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = kmod.ToString() + "*";
            xml_element.SetAttribute("valore", kmod.ToString() + "*");
            xml_element.SetAttribute("descrizione", "kmod");
            xml_element.SetAttribute("report", "kmod : " + kmod.ToString() + "*" + " ");
            xml_element.SetAttribute("UM", "");

            xml_element = doc.CreateElement("gammaM");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = gammaMu.ToString() + "*";
            xml_element.SetAttribute("valore", gammaMu.ToString() + "*");
            xml_element.SetAttribute("descrizione", "gammaM");
            xml_element.SetAttribute("report", "gammaM : " + gammaMu.ToString() + "*" + " coeff. sic. parziale del materiale (vedi nota *)");
            xml_element.SetAttribute("UM", "");

            xml_element = doc.CreateElement("modo");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = sf;
            xml_element.SetAttribute("valore", sf);
            xml_element.SetAttribute("descrizione", "verifica per cui si ha il minimo");
            xml_element.SetAttribute("report", "modo : " + sf + " (determina il valore minimo di resist.)");

            xml_element = doc.CreateElement("FaxkRd");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = Math.Round(dF / 1000, 2).ToString() + "*";
            xml_element.SetAttribute("valore", Math.Round(dF / 1000, 2).ToString() + "*");
            xml_element.SetAttribute("descrizione", "Resistenza caratteristica per superficie di taglio per connettore [kN]");
            xml_element.SetAttribute("report", "V,Fax,Rd : " + Math.Round(dF / 1000, 2) + "*" + " resistenza a taglio per solo effetto tirante/fune [kN]");
            xml_element.SetAttribute("UM", "kN");

            xml_element = doc.CreateElement("fhk_1_alfa");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = Math.Round(f1_0, 1).ToString() ?? "";
            xml_element.SetAttribute("conn_num", connettore.numero.ToString());
            xml_element.SetAttribute("valore", Math.Round(f1_0, 1).ToString());
            xml_element.SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno adottato nel calcolo Fvrk [N]");
            xml_element.SetAttribute("report", "fhk,alfa : " + Math.Round(f1_0, 1) + " resistenza a rifollamento lato legno [N]");
            xml_element.SetAttribute("UM", "kN");

            xml_element = doc.CreateElement("nota");
            nodo_verifica.AppendChild(xml_element);
            xml_element.InnerText = "(*)";
            xml_element.SetAttribute("valore", "(*)");
            xml_element.SetAttribute("descrizione", "valori di progetto di esempio");
            messaggio = "(*) IMPORTANTE : valori calcolati in base ai dati inseriti nei 'Parametri di calcolo/2'";
            messaggio += " nei dati generali unione, NON utilizzati in fase di verifica dove si fa riferimento";
            messaggio += " ai dati di definizione della comb. di carico ";
            xml_element.SetAttribute("report", messaggio);
            xml_element.SetAttribute("UM", "kN");


            // One Rk_calcolo element is written for each candidate mode, in the order the branch
            // added them.
            foreach (var idr in xml_list_info_Johansen)
            {
                xml_element = doc.CreateElement("Rk_calcolo");
                nodo_verifica.AppendChild(xml_element);
                xml_element.InnerText = idr[0].ToString() + " : " + idr[1].ToString() + " N";
                xml_element.SetAttribute("valore", idr[0].ToString() + " : " + idr[1].ToString() + " N");
                xml_element.SetAttribute("descrizione", "valore caratteristico per modalità di collasso " + idr[0].ToString());
                xml_element.SetAttribute("report", idr[0].ToString() + " : " + idr[1].ToString() + " N" + " ");
            }

            // a fini grafici, per poter disegnare selezionati solo connettori che lavorano
            connettore.FvRk = FvaRk_totale * numerosup;
            connettore.modo_collasso = sf;
            connettore.num_superfici = numerosup;

            // When the connector type appears in opt_Respl and an explicit value is set, that
            // value replaces the calculated resistance and the mode is shown as "espl.".
            if (connettore.opt_Respl.Contains(connettore.tipo.ToString()) && connettore.Vrk_espl > 0)
            {
                connettore.FvRk = connettore.Vrk_espl;
                connettore.modo_collasso = "espl.";
            }


            //*** Per piastre di acciaio con preforo eseguito, verificare a rifollamento lato piastra
            {
                double N1k;
                // Plate bearing capacity is the per-plate value times the plate count. That count
                // comes from the plate, or is 2 in the double-plate layout, so with 2 plates at
                // 9000 N each this gives 18000 N.
                N1k = piastra != null ? piastra.Vrrif * num_piastre : 0;
                connettore.FvRk_rifollam_piastra = N1k;
                if (piastra != null && connettore.FvRk > N1k && piastra.Vrrif > 0)
                    valori_Rk[i_vkrk++] = N1k;
                {
                    connettore.Vrd_rifollamento_1p = piastra != null ? piastra.Vrrif : 0;
                    connettore.num_superfici_Joh = numerosup;
                    // d is reused for the governing timber thickness, either t1 or a smaller
                    // positive t2. After division by the connector diameter it becomes the
                    // slenderness used for ductility.
                    d = t1;
                    if (t2 > 0 && t2 < t1) d = t2;

                    XmlElement nodo_verifica_duttilita;
                    // The ductility record belongs to the joint's XML, not to the returned
                    // document. Errors while building it are shown in a message box, and the
                    // spacing output below still runs.
                    nodo_verifica_duttilita = unione.XmlDoc.CreateElement("verifica_duttilita_connettore");
                    try
                    {
                        unione.xData.AppendChild(nodo_verifica_duttilita);
                        nodo_verifica_duttilita.SetAttribute("numero", connettore.numero.ToString());
                        nodo_verifica_duttilita.SetAttribute("descrizione", connettore.descrizione);
                        nodo_verifica_duttilita.SetAttribute("duttilita_t_membr", Math.Round(d, 1).ToString());
                        nodo_verifica_duttilita.SetAttribute("duttilita_Joh_modo_collasso", sf);
                        d = d / connettore.d;

                        nodo_verifica_duttilita.SetAttribute("duttilita_tm_db", Math.Round(d, 1).ToString());
                        s = "NON DISSIP.";
                        connettore.duttilita = 0;
                        // Slenderness classes for diameters up to 12 mm: at least 8 gives reduced
                        // ductility and at least 10 gives ductile, so 100/12 ≈ 8.3 is "DUTT. RID."
                        // and 120/12 = 10 is "DUTTILE". A diameter over 12 mm always stays "NON
                        // DISSIP.".
                        if (d >= 8 && connettore.d <= 12)
                        {
                            s = "DUTT. RID.";
                            connettore.duttilita = 1;
                        }
                        if (d >= 10 && connettore.d <= 12)
                        {
                            s = "DUTTILE";
                            connettore.duttilita = 2;
                        }

                        // NTC2018
                        if (d >= 8 && connettore.d <= 12)
                        {
                            s = "DUTT. RID.";
                        }
                        if (d >= 10 && connettore.d <= 12)
                        {
                            s = "DUTTILE";
                        }
                        // valutare anche per d<8, se c'è plasticizzazione 2 membr.
                        // il modo di collasso a 4 punti (modo C) non va bene per duttilità.
                        // e se viene fuori asterisco
                        if (d < 8 && connettore.d <= 12)
                        {
                            string[] abc = sf.Split('-');
                            if (abc.Length > 1)
                            {
                                if (abc[1] == "II" || abc[1] == "III")
                                {
                                    s = "DUTT. RID.*";
                                }
                            }
                        }

                        // The numeric class is rederived from the final text: "DUTT..." gives 2,
                        // any text with "RID" gives 1, and "NON DISSIP." keeps the 0 set above.
                        if (s.StartsWith("DUTT")) connettore.duttilita = 2;
                        if (s.Contains("RID")) connettore.duttilita = 1;

                        // A required class of -1 disables the check. Otherwise, a shortfall
                        // produces a message that explains the slenderness or diameter limit that
                        // failed. The thickness is rebuilt as slenderness × diameter, and the
                        // message is added to the joint only for connectors flagged as existing.
                        if ((unione.duttilita_richiesta > -1 && connettore.duttilita < unione.duttilita_richiesta))
                        {
                            messaggio = connettore.nome + " (" + connettore.descrizione + ") : " + s;

                            if (unione.duttilita_richiesta == 2 && d < 10)
                            {
                                messaggio = messaggio + "\n rapporto spess,legno / d,connn  = " + Math.Round(d * connettore.d, 2) + "/" + connettore.d.ToString() + " = " + Math.Round(d, 2).ToString() + " < 10";
                            }
                            if (unione.duttilita_richiesta == 1 && d < 8)
                            {
                                messaggio = messaggio + "\n rapporto spess,legno / d,connn  = " + Math.Round(d * connettore.d, 2) + "/" + connettore.d.ToString() + " = " + Math.Round(d, 2).ToString() + " < 8";
                            }
                            if (connettore.d > 12) messaggio = messaggio + "\n d,connn  = " + connettore.d.ToString() + " > 12 mm";

                            if (connettore.esiste == 1)
                                unione.xml_add_msg_marked(messaggio + "\n--------------------------------\n", "verifiche_duttilita", "Verifiche duttilità", "verifica", true);
                        }

                        nodo_verifica_duttilita.SetAttribute("duttilita_status", s);
                        d = 0;
                        // Kser is evaluated with trave1's timber and a second argument of 0.
                        // Multiplying by foratura.W2 gives the rotational stiffness, reported
                        // divided by 1e6; for example, 3000 × 40000 = 1.2e8 is shown as 120.
                        d = connettore.Kser(trave1.legno, d);
                        s = Math.Round(d, 0).ToString();
                        nodo_verifica_duttilita.SetAttribute("kser", s);
                        d = d * connettore.foratura.W2;
                        s = Math.Round((d / 1e6), 0).ToString();
                        nodo_verifica_duttilita.SetAttribute("krot", s);
                        // km stores the rotational stiffness over all shear planes. The
                        // ultimate-state value reported next is two thirds of the single-plane
                        // stiffness, so 120 becomes 80.
                        connettore.km = d * numerosup;

                        d = (2.0 / 3.0) * d;
                        s = Math.Round(d / 1e6, 0).ToString();
                        nodo_verifica_duttilita.SetAttribute("krot_slu", s);
                    }
                    catch (Exception ee)
                    {
                        MessageBox.Show("Errore in fase di calcolo della resistenza a taglio della connessione acciaio-legno.\n Verificare i dati inseriti.\n\n " + ee.Message);
                    }
                   
                    s = "Distanze min/max fori piastre";
                    xml_element = doc.CreateElement("DatiVerPiastra");
                    nodo_verifica.AppendChild(xml_element);
                    xml_element.InnerText = s;
                    xml_element.SetAttribute("valore", s);
                    xml_element.SetAttribute("descrizione", "");
                    xml_element.SetAttribute("report", s);
                    xml_element.SetAttribute("UM", "");
                    // Hole-to-edge limits for the steel plate: the minimum is 1.5·d and the
                    // maximum is min(4e + 40, max(8e, 125)). For d = 12 and e = 8 this gives "18 /
                    // 72".
                    f = 1.2 * connettore.d;
                    h = 1.5 * connettore.d;
                    i1 = 4.0 * e + 40.0;
                    k1 = Math.Max(8.0 * e, 125.0);
                    s = h.ToString() + " / " + Math.Min(i1, k1).ToString();
                    xml_element = doc.CreateElement("e");
                    nodo_verifica.AppendChild(xml_element);
                    xml_element.InnerText = s;
                    xml_element.SetAttribute("valore", s);
                    xml_element.SetAttribute("descrizione", "distanze min/max foro piastra acciaio dal bordo [mm]");
                    xml_element.SetAttribute("report", "e : " + s + " distanze min-max foro piastra acciaio dal bordo [mm]");
                    xml_element.SetAttribute("UM", "mm");

                    // Hole pitch limits: the minimum is 2.2·d and the maximum is min(14e, 175).
                    // For d = 12 and e = 8 this gives "26.4 / 112".
                    h = 2.2 * connettore.d;
                    i1 = Math.Min(14.0 * e, 175.0);
                    s = h.ToString() + " / " + i1.ToString();
                    xml_element = doc.CreateElement("p");
                    nodo_verifica.AppendChild(xml_element);
                    xml_element.InnerText = s;
                    xml_element.SetAttribute("valore", s);
                    xml_element.SetAttribute("descrizione", "passo min/max fori piastra acciaio [mm]");
                    xml_element.SetAttribute("report", "e : " + s + " passo min-max fori piastra acciaio [mm]");
                    xml_element.SetAttribute("UM", "mm");
                }
            }

            // se rondella modificata per lettura veloce dati, la reimposto a valore da db
            // per evitare altri errori
            connettore.rondella.esiste = iflagpunta_fine;
            // A joint with no positive timber thickness, or with any negative thickness, gets zero
            // resistance, whatever the branches above produced.
            if (t1 <= 0 && t2 <= 0)
            {
                connettore.FvRk = 0;
            }
            if (t1 < 0 || t2 < 0)
            {
                connettore.FvRk = 0;
            }
            // The stored resistance is rounded to two decimals in N after every override above has
            // been applied.
            connettore.FvRk = Math.Round(connettore.FvRk, 2);

            return root;
        }

        #endregion

    }
}
