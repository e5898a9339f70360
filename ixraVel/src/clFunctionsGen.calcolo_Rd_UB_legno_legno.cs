/*
 * Computes the characteristic shear resistance of one dowel-type connector joining two or three
 * timber members, and records each step as XML report nodes. The single method first validates the
 * inputs. It then reads embedment strengths from legno_get_fh_alfa and the withdrawal capacity
 * from the connector, evaluates a set of labelled failure-mode formulas for either the two-member
 * or the three-member layout, and keeps the smallest as the governing value. An optional
 * rope-effect share of the withdrawal capacity is added, and the result is scaled by the number of
 * shear planes and written back into the connector together with the governing mode label. A
 * ductility class and the slip and rotational stiffness are then appended to the joint's own XML
 * data, and the root of the local report is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionsGen
    {
        #region verifiche connessioni

        /// <summary>
        /// Returns the root of a new report document, but results also travel through the ref
        /// objects: connettore receives FvRk, FaxkRk, modo_collasso, duttilita, km and the per-mode
        /// list, and unione.xData receives a ductility node. t1, t2 and t3 are member thicknesses
        /// in mm, as the report labels state. A positive t3 with a non-null trave3 selects the
        /// three-member layout. In the alfa angles, 999 means that the member's own angle is used.
        /// </summary>
        public static XmlNode calcolo_Rd_UB_legno_legno(ref clTrave trave1, ref clTrave trave2, ref clTrave trave3,
            double t1, double t2, double t3,
            ref clConnettore connettore, ref clUnione unione,
            double alfa_deg, double alfa2_deg, double alfa3_deg)
        {
            // Rope-effect share added to the shear resistance; it stays zero until the
            // effetto_tirante branch near the end.
            double Fax_i = 0;
            // s is scratch text for every report node, and also works as an error flag: the checks
            // before the calculation return early when they leave it non-empty.
            string s = "";
            // s1 holds the label of the failure mode being evaluated, which is stored with its
            // value and may become the governing mode.
            string s1 = "";
            int count = 0;
            double ds, b, c, k;
            double beta;
            double emin_mm = 0, dh = 0;
            // Set before any validation, so an early return still leaves this connection type on
            // the connector.
            connettore.tipo_connessione = "L-L";

            XmlNode root;
            XmlNode n;
            XmlNode n_msg;
            XmlNode n0;
            // The report has two children under root: messaggi collects problems and warnings, and
            // verifica collects values, each with valore, descrizione and report attributes.
            XmlDocument doc = new XmlDocument();
            root = doc.CreateElement("Rd_UB_legno_legno");
            doc.AppendChild(root);
            n_msg = doc.CreateElement("messaggi");
            root.AppendChild(n_msg);
            n0 = doc.CreateElement("verifica");
            root.AppendChild(n0);

            if (connettore.tipo == (int)enumTipoConnettore.vite)
            {
                // Screw embedment check, for example with d = 6 the limit 4·d is 24, so t2 = 20
                // stops the method. t3 is checked only when it is positive.
                if (t2 < 4 * connettore.d || (t3 > 0 && t3 < 4 * connettore.d))
                {
                    n = doc.CreateElement("messaggio");
                    n_msg.AppendChild(n);
                    // The message quotes the smaller of t2 and a positive t3, e.g. t2 = 30 and t3
                    // = 18 gives 18. Both resistances are then zeroed so the caller sees no
                    // capacity.
                    emin_mm = t2;
                    if (t3 > 0 && t3 < t2)
                        emin_mm = t3;
                    n.InnerText = "lunghezza di ammorsamento della vite insufficiente: " + Math.Round(emin_mm, 1) + " < 4*d = " + 4.0 * connettore.d + " mm";
                    connettore.FvRk = 0;
                    connettore.FaxkRk = 0;
                    return root;
                }
            }
            // A negative thickness ends the calculation with only Vrk zeroed.
            if (t1 < 0 || t2 < 0 || t3 < 0)
            {
                n = doc.CreateElement("messaggio");
                n_msg.AppendChild(n);
                n.InnerText = "t < 0";
                connettore.Vrk = 0;
                return root;
            }


            if (unione == null)
            {
                n = doc.CreateElement("messaggio");
                n_msg.AppendChild(n);
                n.InnerText = "unione nulla";
                return root;
            }
            if (trave1 == null || trave2 == null)
            {
                n = doc.CreateElement("messaggio");
                n_msg.AppendChild(n);
                n.InnerText = "una delle travi è nulla";
                return root;
            }
            // A missing third member forces the two-member path whatever t3 was passed.
            if (trave3 == null)
                t3 = 0;

            int numSup = 1;
            // numSup is the number of shear planes. It later multiplies the per-plane resistance
            // and is written to the connector.
            if (t3 > 0 && trave3 != null) numSup = 2;

            // kmod is computed on the joint. When it is zero a warning is recorded and 1 is
            // assumed, and s is cleared afterwards so this warning alone does not trigger the stop
            // below.
            unione.calcola_Kmod();
            double kmod = unione.kmod;
            if (kmod == 0)
            {
                s = "Impossibile determinare kmod. E' stato assunto kmod=1";
                n = doc.CreateElement("messaggio");
                n_msg.AppendChild(n);
                n.InnerText = s;
                kmod = 1;
                s = "";
            }

            if (trave1 == null)
            {
                s = "Unione non verificabile: trave 1 non corretta (err. ub456)";
                n = doc.CreateElement("messaggio");
                n_msg.AppendChild(n);
                n.InnerText = s;

            }
            if (connettore == null)
            {
                s = "Unione non verificabile: connettore non corretto (err. ub456)";
                n = doc.CreateElement("messaggio");
                n_msg.AppendChild(n);
                n.InnerText = s;
                return root;
            }
            // A message left in s by the checks above is also shown in a dialog and ends the
            // method, with the message kept under messaggi.
            if (s != "")
            {
                MessageBox.Show(s);
                return root;
            }
            s = "";

            // m3 is read only when a third member exists, so the class comparison below is skipped
            // otherwise.
            clMaterialeLegno m1 = trave1.legno;
            clMaterialeLegno m2 = trave2.legno;
            clMaterialeLegno m3 = null;
            if (trave3 != null)
                m3 = trave3.legno;
            if (m1 == null)
            {
                s = "Unione non verificabile: trave 1 con materiale legno non in archivio (err. ub456)";
                n = doc.CreateElement("messaggio");
                n_msg.AppendChild(n);
                n.InnerText = s;
            }
            if (m2 == null)
            {
                s = "Unione non verificabile: trave 2 con materiale legno non in archivio (err. ub456)";
                n = doc.CreateElement("messaggio");
                n_msg.AppendChild(n);
                n.InnerText = s;
            }
            // In the three-member layout the third member must share the first member's timber
            // class, because the formulas below use only fh1 for both outer members.
            if (m3 != null && m1 != null && t3 > 0 && m3.classe != m1.classe)
            {
                s = "Unione non verificabile: la trave 3 deve avere lo stesso materiale della trave 1";
                n = doc.CreateElement("messaggio");
                n_msg.AppendChild(n);
                n.InnerText = s;
            }
            // Every material message is written to messaggi first. The dialog then shows only the
            // last one, since each check overwrites s.
            if (s != "")
            {
                MessageBox.Show(s);
                return root;
            }

            // Runs before Myk and Myd are read just below.
            connettore.calcola_fu_fy();
            connettore.vite_t_piastra = 0;
            double Myk = connettore.Myk;
            double Myd = connettore.Myd;
            double alfa = alfa_deg;
            // 999 is treated as a flag here. When alfa_deg equals 999 it is replaced by the
            // member's own alfa_rifollamento. Any other value is used directly.
            if (alfa_deg == 999)
                alfa = trave1.alfa_rifollamento;
            double alfa2 = alfa2_deg;
            if (alfa2_deg == 999)
                alfa2 = trave2.alfa_rifollamento;
            // Each call returns a pair: index 0 is the embedment strength at the given angle and
            // index 1 the value parallel to the grain, as the report labels of the nodes below
            // confirm.
            double[] fh_0_k_alfa1 = legno_get_fh_alfa(m1, alfa, connettore);
            double[] fh_0_k_alfa2 = legno_get_fh_alfa(m2, alfa2, connettore);
            double fh01 = fh_0_k_alfa1[1];
            double fh02 = fh_0_k_alfa2[1];
            double fh1 = fh_0_k_alfa1[0];
            double fh2 = fh_0_k_alfa2[0];
            beta = 1.0;
            double dd = connettore.d;

            // rifollamento_rid scales only the angled strengths, e.g. 0.8 × 25 = 20 N/mm2. A
            // negative factor leaves the value unreduced, and fh01 and fh02 are never scaled.
            if (trave1.rifollamento_rid >= 0) fh1 = trave1.rifollamento_rid * fh1;
            if (trave2.rifollamento_rid >= 0) fh2 = trave2.rifollamento_rid * fh2;
            double gammaMu = unione.gammaMu;

            int arr = 2;  // numero cifre decimali da riportare nel report
            // Myk is in Nmm and is reported in kNmm, e.g. 12345 becomes 12.3.
            s = Math.Round(Myk / 1000, 1).ToString();
            n = doc.CreateElement("Myk");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "Momento plastico caratteristico del connettore");
            ((XmlElement)n).SetAttribute("report", "Myk : " + s + " Momento plastico caratteristico del connettore [kNmm]");
            s = Math.Round(Myd / 1000, 1).ToString();
            n = doc.CreateElement("Myd");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "Momento plastico di progetto del connettore");
            ((XmlElement)n).SetAttribute("report", "Myd : " + s + " Momento plastico di progetto del connettore [kNmm]");
            s = Math.Round(fh01, arr).ToString();
            n = doc.CreateElement("fh0k1");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "resistenza caratteristica a rifollamento parallela alle fibre - trave 1");
            ((XmlElement)n).SetAttribute("report", "fh0k1 : " + s + " resistenza caratteristica a rifollamento parallela alle fibre - trave 1 [N/mm2]");
            // The angled node is written only for a real angle, that is not 0, not the 999 flag
            // and not -1.
            if (alfa_deg != 0 && alfa_deg != 999 && alfa_deg != -1)
            {
                s = Math.Round(fh1, arr).ToString();
                n = doc.CreateElement("fhk_1_alfa");
                n0.AppendChild(n);
                n.InnerText = s;
                ((XmlElement)n).SetAttribute("valore", s);
                ((XmlElement)n).SetAttribute("descrizione", "resistenza caratteristica a rifollamento per alfa = " + alfa_deg + "° - trave 1");
                ((XmlElement)n).SetAttribute("report", "fhk1,alfa : " + s + " resistenza caratteristica a rifollamento per alfa = " + alfa_deg + "° - trave 1 [N/mm2]");
            }

            s = Math.Round(fh02, arr).ToString();
            n = doc.CreateElement("fh0k_2");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "resistenza caratteristica a rifollamento parallela alle fibre - trave 2");
            ((XmlElement)n).SetAttribute("report", "fh0k2 : " + s + " resistenza caratteristica a rifollamento parallela alle fibre - trave 2 [N/mm2]");
            if (alfa2_deg != 0 && alfa2_deg != 999 && alfa2_deg != -1)
            {
                s = Math.Round(fh2, arr).ToString();
                n = doc.CreateElement("fhk_2_alfa");
                n0.AppendChild(n);
                n.InnerText = s;
                ((XmlElement)n).SetAttribute("valore", s);
                ((XmlElement)n).SetAttribute("descrizione", "resistenza caratteristica a rifollamento per alfa = " + alfa2_deg + "° - trave 2");
                ((XmlElement)n).SetAttribute("report", "fhk2,alfa : " + s + " resistenza caratteristica a rifollamento per alfa = " + alfa2_deg + "° - trave 2 [N/mm2]");
            }

            // Ratio of embedment strengths used by every mode formula, e.g. fh1 = 20 and fh2 = 30
            // give 1.5. It must follow the rifollamento_rid scaling, because it uses the reduced
            // values.
            beta = fh2 / fh1;

            // fs is scratch storage for the J-II formula.
            double fs = 1;
            // Rd0 holds one value per evaluated mode, indexed by count, and is resized to 7 for a
            // glued bar, which adds one extra candidate to the six two-member modes.
            double[] Rd0 = new double[6];
            // Fax_a3c is the running minimum over the modes and later also receives the
            // rope-effect share, so it ends up as the per-plane resistance.
            double Fax_a3c = 0;

            // calcolo resistenza a estrazione dalla trave 2 (resistenza a estrazione travi 1 e 3  = 0)
            double l = 0;
            if (connettore.tipo == (int)enumTipoConnettore.vite && connettore.vite_gambo == 1)
            {
                if (t2 > 0 && t3 == 0)
                    l = t2;
                if (t3 > 0)
                    l = t3;
            }
            // The withdrawal capacity is always computed from trave2's timber, with length l, and
            // is read back from the connector's FaxkRk into dh.
            connettore.calcola_FaxRk(trave2.legno, 0, l);
            dh = connettore.FaxkRk;
            Fax_i = 0;
            s = dh.ToString();
            n = doc.CreateElement("FaxkRk");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "Faxk,Rk [N]");
            ((XmlElement)n).SetAttribute("report", "Faxk,Rk : " + Math.Round(dh, 0).ToString() + " resistenza caratteristica a estrazione del connettore [N]");

            // Fax_i is still zero at this point, so this node reports 0. The rope share is
            // computed only after the minimum mode is known.
            s = Math.Round(Fax_i / 1000.0, 2).ToString();
            n = doc.CreateElement("FaxkRd");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "Resistenza caratteristica per superficie di taglio per connettore [kN]");
            ((XmlElement)n).SetAttribute("report", "Vrk,tir : " + s + " resistenza a taglio per solo effetto tirante/fune [kN]");
            ((XmlElement)n).SetAttribute("UM", "kN");


            // Reports fh01, the embedment strength parallel to the grain, rounded to one decimal.
            s = Math.Round(fh01, 1).ToString() ?? "";
            n = doc.CreateElement("fhk_1_alfa");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno " + trave1.nome + " adottato nel calcolo Fvrk [N]");
            ((XmlElement)n).SetAttribute("report", "fhk,1,alfa : " + s + " resistenza a rifollamento lato legno [N]");
            ((XmlElement)n).SetAttribute("UM", "kN");

            s = Math.Round(fh01, 1).ToString() ?? "";
            n = doc.CreateElement("fhk_2_alfa");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno " + trave2.nome + " adottato nel calcolo Fvrk [N]");
            ((XmlElement)n).SetAttribute("report", "fhk,2,alfa : " + s + " resistenza a rifollamento lato legno [N]");
            ((XmlElement)n).SetAttribute("UM", "kN");

            s = t1.ToString();
            n = doc.CreateElement("t1");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "spessore trave 1 [mm]");
            ((XmlElement)n).SetAttribute("report", "t1 : " + t1.ToString() + " spessore trave 1 [mm]");
            // The thickness nodes for members 2 and 3 are written only when those thicknesses are
            // positive.
            if (t2 > 0)
            {
                s = t2.ToString();
                n = doc.CreateElement("t2");
                n0.AppendChild(n);
                n.InnerText = s;
                ((XmlElement)n).SetAttribute("valore", s);
                ((XmlElement)n).SetAttribute("descrizione", "spessore trave 2 [mm]");
                ((XmlElement)n).SetAttribute("report", "t2 : " + t2.ToString() + " spessore trave 2 [mm]");

            }
            if (t3 > 0)
            {
                s = t3.ToString();
                n = doc.CreateElement("t3");
                n0.AppendChild(n);
                n.InnerText = s;
                ((XmlElement)n).SetAttribute("valore", s);
                ((XmlElement)n).SetAttribute("descrizione", "spessore trave 3 [mm]");
                ((XmlElement)n).SetAttribute("report", "t3 : " + t3.ToString() + " spessore trave 3 [mm]");
            }

            count = 0;
            // list collects a label and rounded value pair for each evaluated mode. It later
            // becomes the Rd_calcolo nodes and connettore.List_Fvrk_Joh.
            List<string[]> list = new List<string[]>();
            count = 0;
            string Rd_min_desc = "";
            // A glued bar adds a candidate equal to fvk × heff × beff, labelled "tag". It also
            // forces one shear plane, so its FvRk is never doubled even when three members are
            // present.
            if (connettore.tipo == (int)enumTipoConnettore.barra_incollata)
            {
                Rd0 = new double[7];
                ds = m1.fvk * connettore.barra_incollata_heff * connettore.barra_incollata_beff;
                Rd0[count++] = ds;
                List<string[]> lns = list;
                string[] ln = new string[2];
                ln[0] = s1;
                ln[1] = Math.Round(ds, 2).ToString();
                lns.Add(ln);
                Fax_a3c = ds;
                numSup = 1;
                Rd_min_desc = "tag";
            }
            // Two-member path: six modes, A-I through F-III, each compared against the running
            // minimum.
            if (t3 == 0)
            {
                // A-I example: fh1 = 20, t1 = 40 and d = 6 give 20 × 40 × 6 = 4800 N.
                ds = fh1 * t1 * dd;
                Rd0[count++] = ds;
                List<string[]> lns = list;
                string[] ln = new string[2];
                ln[0] = "A-I";
                ln[1] = Math.Round(ds, 2).ToString();
                lns.Add(ln);
                // A zero Fax_a3c means no candidate yet, so A-I seeds the minimum. After a
                // glued-bar candidate the seed is skipped and A-I wins only if it is smaller.
                if (Fax_a3c == 0)
                {
                    Fax_a3c = ds;
                    Rd_min_desc = "A-I";
                }
                if (ds < Fax_a3c)
                {
                    Rd_min_desc = "A-I";
                    Fax_a3c = ds;
                }
                ds = fh2 * t2 * dd;
                Rd0[count++] = ds;
                List<string[]> lns1 = list;
                string[] ln1 = new string[2];
                ln1[0] = "B-I";
                ln1[1] = Math.Round(ds, 2).ToString();
                lns1.Add(ln1);
                if (ds < Fax_a3c)
                {
                    Rd_min_desc = "B-I";
                    Fax_a3c = ds;
                }
                s1 = "C-I";
                b = fh1 * t1 * dd / (1.0 + beta);
                // c depends only on the thickness ratio, e.g. t1 = 40 and t2 = 60 give a ratio of
                // 1.5 and c = 1 + 1.5 + 2.25 = 4.75.
                c = 1.0 + t2 / t1 + Math.Pow(t2 / t1, 2.0);
                k = Math.Pow(beta, 3.0) * Math.Pow(t2 / t1, 2.0);
                ds = beta * (1.0 + t2 / t1);
                // The trailing term is multiplied by zero and adds nothing. The rope share is
                // added once, after the minimum, through Fax_i.
                ds = b * (Math.Sqrt(beta + 2.0 * beta * beta * c + k) - ds) + 0 * Fax_i / 4;
                Rd0[count++] = ds;
                List<string[]> lns2 = list;
                string[] ln2 = new string[2];
                ln2[0] = s1;
                ln2[1] = Math.Round(ds, 2).ToString();
                lns2.Add(ln2);
                if (ds < Fax_a3c)
                {
                    Rd_min_desc = s1;
                    Fax_a3c = ds;
                }

                s1 = "D-II";
                b = fh1 * t1 * dd / (2.0 + beta);
                // Myk enters the mode value through c / k. k uses t1 squared, so a thicker member
                // 1 reduces the bending term.
                c = 4.0 * beta * (2.0 + beta) * Myk;
                k = fh1 * dd * t1 * t1;
                ds = 2.0 * beta * (1.0 + beta);
                ds = 1.05 * b * (Math.Sqrt(ds + c / k) - beta) + 0 * Fax_i / 4;
                Rd0[count++] = ds;
                List<string[]> lns3 = list;
                string[] ln3 = new string[2];
                ln3[0] = s1;
                ln3[1] = Math.Round(ds, 2).ToString();
                lns3.Add(ln3);
                if (ds < Fax_a3c)
                {
                    Rd_min_desc = s1;
                    Fax_a3c = ds;
                }
                s1 = "E-II";
                // E-II mirrors D-II with the thickness of member 2 in place of t1.
                b = fh1 * t2 * dd / (1.0 + 2.0 * beta);
                c = 4.0 * beta * (1.0 + 2.0 * beta) * Myk;
                k = fh1 * dd * t2 * t2;
                ds = 2.0 * beta * beta * (1.0 + beta);
                ds = 1.05 * b * (Math.Sqrt(ds + c / k) - beta) + 0 * Fax_i / 4;
                Rd0[count++] = ds;
                List<string[]> lns4 = list;
                string[] ln4 = new string[2];
                ln4[0] = s1;
                ln4[1] = Math.Round(ds, 2).ToString();
                lns4.Add(ln4);
                if (ds < Fax_a3c)
                {
                    Rd_min_desc = s1;
                    Fax_a3c = ds;
                }
                s1 = "F-III";
                // F-III does not depend on thickness. Example: beta = 1, Myk = 10000, fh1 = 20 and
                // d = 6 give b = 1, c = 2,400,000 and 1.15 × 1549.2 ≈ 1781.6 N.
                b = 2.0 * beta / (1.0 + beta);
                c = 2.0 * Myk * fh1 * dd;
                ds = 1.15 * Math.Sqrt(b) * Math.Sqrt(c) + 0 * Fax_i / 4;
                Rd0[count++] = ds;
                List<string[]> lns5 = list;
                string[] ln5 = new string[2];
                ln5[0] = s1;
                ln5[1] = Math.Round(ds, 2).ToString();
                lns5.Add(ln5);
                if (ds < Fax_a3c)
                {
                    Rd_min_desc = s1;
                    Fax_a3c = ds;
                }
            }
            else
            { // 3 travi

                // Three-member path: four modes, giving a value per shear plane that is later
                // multiplied by numSup.
                s1 = "G-I";
                ds = fh1 * t1 * dd;
                // If nothing has been recorded yet, the "== 0" seed below makes G-I the first
                // minimum.
                Rd0[count++] = ds;
                List<string[]> lns = list;
                string[] ln = new string[2];
                ln[0] = s1;
                ln[1] = Math.Round(ds, 2).ToString();
                lns.Add(ln);
                if (Fax_a3c == 0)
                {
                    Fax_a3c = ds;
                    Rd_min_desc = "G-I";
                }
                if (ds < Fax_a3c)
                {
                    Rd_min_desc = s1;
                    Fax_a3c = ds;
                }
                s1 = "H-I";
                // Half of member 2's bearing fh2·t2·d counts per shear plane, e.g. 0.5 × 30 × 60 ×
                // 6 = 5400 N.
                ds = 0.5 * fh2 * t2 * dd;
                Rd0[count++] = ds;
                List<string[]> lns1 = list;
                string[] ln1 = new string[2];
                ln1[0] = s1;
                ln1[1] = Math.Round(ds, 2).ToString();
                lns1.Add(ln1);
                if (ds < Fax_a3c)
                {
                    Rd_min_desc = s1;
                    Fax_a3c = ds;
                }
                s1 = "J-II";
                // Same expression as D-II, with fs taking the place of k as the denominator.
                b = fh1 * t1 * dd / (2.0 + beta);
                c = 2.0 * beta * (1.0 + beta);
                k = 4.0 * beta * (2.0 + beta) * Myk;
                fs = fh1 * dd * t1 * t1;
                ds = 1.05 * b * (Math.Sqrt(c + k / fs) - beta) + 0 * Fax_i / 4;
                Rd0[count++] = ds;
                List<string[]> lns2 = list;
                string[] ln2 = new string[2];
                ln2[0] = s1;
                ln2[1] = Math.Round(ds, 2).ToString();
                lns2.Add(ln2);
                if (ds < Fax_a3c)
                {
                    Rd_min_desc = s1;
                    Fax_a3c = ds;
                }
                s1 = "K-III";
                // Same expression as F-III, so it is also independent of thickness.
                b = 2.0 * beta / (1.0 + beta);
                c = 2.0 * Myk * fh1 * dd;
                ds = 1.15 * Math.Sqrt(b) * Math.Sqrt(c) + 0 * Fax_i / 4;
                Rd0[count++] = ds;
                List<string[]> lns3 = list;
                string[] ln3 = new string[2];
                ln3[0] = s1;
                ln3[1] = Math.Round(ds, 2).ToString();
                lns3.Add(ln3);
                if (ds < Fax_a3c)
                {
                    Rd_min_desc = s1;
                    Fax_a3c = ds;
                }
            }

            // The rope effect applies only when effetto_tirante is 1. Each connector type caps the
            // share at a quarter of dh and at a fraction of the governing mode value.
            if (connettore.effetto_tirante == 1)
            {
                switch (connettore.tipo)
                {
                    case (int)enumTipoConnettore.bullone:
                        {
                            // Bolt example: dh = 8000 and Fax_a3c = 3000 give min(2000, 750) =
                            // 750. Without a washer the share becomes 0.
                            Fax_i = Math.Min(dh / 4.0, 0.25 * Fax_a3c);
                            if (connettore.rondella.esiste == 0)
                                Fax_i = 0;
                            break;
                        }
                    case (int)enumTipoConnettore.barra_filett:
                        {
                            Fax_i = Math.Min(dh / 4.0, 0.25 * Fax_a3c);
                            if (connettore.rondella.esiste == 0)
                                Fax_i = 0;
                            break;
                        }
                    case (int)enumTipoConnettore.chiodo:
                        {
                            // Nail types 0 and 1 use a 15 % cap and type 2 a 50 % cap. Any other
                            // nail type leaves Fax_i at 0.
                            if (connettore.chiodo_tipo == 0 || connettore.chiodo_tipo == 1) Fax_i = Math.Min(dh / 4.0, 0.15 * Fax_a3c);
                            if (connettore.chiodo_tipo == 2) Fax_i = Math.Min(dh / 4.0, 0.5 * Fax_a3c);
                            break;
                        }
                    case (int)enumTipoConnettore.vite:
                        {
                            // For screws the cap is the full governing value, so only dh / 4
                            // usually limits it.
                            Fax_i = Fax_i = Math.Min(dh / 4.0, Fax_a3c);
                            break;
                        }
                    case (int)enumTipoConnettore.spinotto:
                        {
                            Fax_i = 0 * dh;
                            break;
                        }
                    case (int)enumTipoConnettore.barra_incollata:
                        {
                            Fax_i = 0 * dh;
                            break;
                        }
                    case (int)enumTipoConnettore.corrugato:
                        {
                            Fax_i = Math.Min(dh / 4.0, 0.5 * Fax_a3c);
                            break;
                        }
                    default:
                        {
                            Fax_i = 0;
                            break;
                        }
                }
                if (!Rd_min_desc.Contains("II") && !Rd_min_desc.Contains("III"))
                    Fax_i = 0;
                Fax_a3c += Fax_i;
            }
            // This stays zero when the rope effect is not enabled.
            connettore.Vrk_fune = Fax_i;
            double Fv = Fax_a3c;

            // The value text carries an appended asterisk, while the report attribute shows dh
            // rounded to whole newtons.
            s = dh.ToString() + "*";
            n = doc.CreateElement("FaxkRd");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "Faxk,Rd [N]");
            ((XmlElement)n).SetAttribute("report", "Faxk,Rd : " + Math.Round(dh, 0).ToString() + " resistenza di progetto a estrazione del connettore [N]");

            s = Math.Round(fh01, 1).ToString() ?? "";
            n = doc.CreateElement("fhk_1_alfa");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno " + trave1.nome + " adottato nel calcolo Fvrk [N]");
            ((XmlElement)n).SetAttribute("report", "fhk,1,alfa : " + s + " resistenza a rifollamento lato legno [N]");
            ((XmlElement)n).SetAttribute("UM", "kN");

            s = Math.Round(fh01, 1).ToString() ?? "";
            n = doc.CreateElement("fhk_2_alfa");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno " + trave2.nome + " adottato nel calcolo Fvrk [N]");
            ((XmlElement)n).SetAttribute("report", "fhk,2,alfa : " + s + " resistenza a rifollamento lato legno [N]");
            ((XmlElement)n).SetAttribute("UM", "kN");

            // FvRk1 is the per-plane value. FvRk below multiplies by numSup, e.g. 1781.57 × 2 =
            // 3563.14 N.
            s = Math.Round(Fax_a3c, arr).ToString();
            n = doc.CreateElement("FvRk1");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "Resistenza caratteristica per superficie di taglio per connettore [N]");
            ((XmlElement)n).SetAttribute("report", "Fv,Rk,1 : " + s + " Resistenza caratteristica per superficie di taglio per connettore [N]");
            ((XmlElement)n).SetAttribute("UM", "N");



            s = Math.Round(Fv * numSup, arr).ToString();
            n = doc.CreateElement("FvRk");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "Resistenza caratteristica a taglio per connettore [N]");
            ((XmlElement)n).SetAttribute("report", "FvRk : " + s + " Resistenza caratteristica a taglio per connettore [N]");
            ((XmlElement)n).SetAttribute("UM", "N");

            if (numSup > 1) count = count + 6;
            s = Rd_min_desc;
            n = doc.CreateElement("modo");
            n0.AppendChild(n);
            n.InnerText = s;
            ((XmlElement)n).SetAttribute("valore", s);
            ((XmlElement)n).SetAttribute("descrizione", "meccanismo (modo) per cui si ha il minimo valore di resistenza");
            ((XmlElement)n).SetAttribute("report", "modo,min : " + s + " ");

            // Writes one node per evaluated mode in evaluation order, e.g. "A-I : 4800 N".
            foreach (string[] ln in list)
            {
                s = ln[0] + " : " + ln[1] + " N";
                n = doc.CreateElement("Rd_calcolo");
                n0.AppendChild(n);
                n.InnerText = s;
                ((XmlElement)n).SetAttribute("valore", s);
                ((XmlElement)n).SetAttribute("descrizione", "valore caratteristico per modalità di collasso " + ln[0]);
                ((XmlElement)n).SetAttribute("report", s + " ");
            }

            // Fv is zeroed when both thicknesses are non-positive or either is negative.
            if (t1 <= 0 && t2 <= 0)
                Fv = 0;
            if (t1 < 0 || t2 < 0)
                Fv = 0;
            connettore.FvRk_rifollam_piastra = -1;
            // The stored resistance counts every shear plane, and the governing mode label goes
            // with it.
            connettore.FvRk = Fv * numSup;
            connettore.modo_collasso = Rd_min_desc;

            // When the connector's type, as text, is found in opt_Respl and a positive Vrk_espl
            // exists, that value replaces the computed FvRk and the mode becomes "espl.".
            if (connettore.opt_Respl.Contains(connettore.tipo.ToString()) && connettore.Vrk_espl > 0)
            {
                connettore.FvRk = connettore.Vrk_espl;
                connettore.modo_collasso = "espl.";
            }

            if (t1 < 0 || t2 < 0 || t3 < 0)
                connettore.FvRk = 0;

            connettore.num_superfici = numSup;
            // tm is the thinner of t1 and a positive t2.
            double tm = t1;
            if (t2 > 0 && t2 < t1)
                tm = t2;
            // The node must be created by unione.XmlDoc, because an XmlDocument only appends nodes
            // it owns. It goes into the joint's data, not the returned report.
            XmlNode n_ver = unione.XmlDoc.CreateElement("verifica_duttilita_connettore");
            unione.xData.AppendChild(n_ver);
            ((XmlElement)n_ver).SetAttribute("numero", connettore.numero.ToString());
            ((XmlElement)n_ver).SetAttribute("descrizione", connettore.descrizione);
            ((XmlElement)n_ver).SetAttribute("duttilita_t_membr", Math.Round(tm, 1).ToString());
            ((XmlElement)n_ver).SetAttribute("duttilita_Joh_modo_collasso", Rd_min_desc);
            // Thickness-to-diameter ratio, e.g. t1 = 60, t2 = 40 and d = 4 give tm = 40 and a
            // ratio of 10.
            tm /= dd;
            ((XmlElement)n_ver).SetAttribute("duttilita_tm_db", Math.Round(tm, 1).ToString());
            // Default class is non-dissipative. Nails are labelled only by d ≤ 3.1. Other
            // connectors need d ≤ 12 and a ratio of at least 8 for "DUTT. RID." or at least 10 for
            // "DUTTILE", and the later test overrides the earlier one.
            s1 = "NON DISSIPATIVA";
            connettore.duttilita = (int)enumDuttilita.ND;
            if (connettore.tipo == (int)enumTipoConnettore.chiodo)
            {
                if (connettore.d <= 3.1) s1 = "DISSIPATIVA";
            }
            else
            {
                if (tm >= 8 && dd <= 12) s1 = "DUTT. RID.";
                if (tm >= 10 && dd <= 12) s1 = "DUTTILE";
            }
            // Order matters here: "DUTT. RID." matches both tests, so the second assignment leaves
            // DR, while "DUTTILE" leaves D. A ratio of 9 with d = 4 gives DR.
            if (s1.StartsWith("DUTT"))
                connettore.duttilita = (int)enumDuttilita.D;
            if (s1.Contains("RID"))
                connettore.duttilita = (int)enumDuttilita.DR;
            // Enum values are compared as integers against the required level, and -1 disables the
            // check. The message is added only for a connector whose esiste is 1.
            if (unione.duttilita_richiesta > -1 && connettore.duttilita < unione.duttilita_richiesta)
            {
                s = connettore.nome + " (" + connettore.descrizione + ") : " + s1;
                // tm × d rebuilds the governing thickness for the message, e.g. 10 × 4 = 40.
                if (unione.duttilita_richiesta == (int)enumDuttilita.D && tm < 10)
                    s += "\n rapporto spess,legno / d,connn  = " + Math.Round(tm * connettore.d, 2) + "/" + connettore.d + " = " + Math.Round(tm, 2) + " < 10";
                if (unione.duttilita_richiesta == (int)enumDuttilita.DR && tm < 8)
                    s += "\n rapporto spess,legno / d,connn  = " + Math.Round(tm * connettore.d, 2) + "/" + connettore.d + " = " + Math.Round(tm, 2) + " < 8";
                if (connettore.d > 12)
                    s += "\n d,connn  = " + connettore.d + " > 12 mm";
                if (connettore.esiste == 1)
                    unione.xml_add_msg_marked(s + "\n--------------------------------\n", "verifiche_duttilita", "Verifiche duttilità", "verifica", true);
            }
            tm = 0;
            // Kser uses trave1's timber and trave2's rok, and tm is reused to hold the result.
            tm = connettore.Kser(trave1.legno, trave2.legno.rok);
            ((XmlElement)n_ver).SetAttribute("kser", Math.Round(tm, 0).ToString());
            // Rotational stiffness is kser × W2 × planes, e.g. 2000 × 1.5e6 × 2 = 6e9, reported as
            // 6000 after dividing by 1e6. The krot_slu value is two thirds of it, 4000.
            tm = tm * connettore.foratura.W2 * connettore.num_superfici;
            ((XmlElement)n_ver).SetAttribute("krot", Math.Round(tm / 1e6, 0).ToString());
            connettore.km = tm;
            tm = 2.0 * tm / 3.0;
            ((XmlElement)n_ver).SetAttribute("krot_slu", Math.Round(tm / 1e6, 0).ToString());
            // A fresh list is created on each call, so entries from earlier runs do not remain. It
            // holds the same string arrays as the local list.
            connettore.List_Fvrk_Joh = new List<string[]>();
            foreach (string[] ln in list)
                connettore.List_Fvrk_Joh.Add(ln);
            connettore.num_superfici_Joh = numSup;
            return root;
        }
        #endregion

    }
}
