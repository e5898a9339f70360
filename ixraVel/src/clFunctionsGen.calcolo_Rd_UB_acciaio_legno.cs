/*
 * Computes the characteristic and design shear resistance of one dowel-type connector that joins
 * timber to steel plates. Every input, intermediate value and result is recorded as a child
 * element of a new Rd_UB_acciaio_legno node, in the given document or a fresh XmlDocument. After
 * checking the member, plate and connector, it reads the embedment strength and withdrawal
 * capacity, picks a geometric case from t2, the plate thickness and the plate's esterna flag, and
 * takes the smallest failure-mode value. Where the plate is neither thin nor thick, it
 * interpolates on plate thickness over diameter. The result may be raised by a capped rope-effect
 * term, then multiplied by the shear-plane count and kmod and divided by gammaMu. Callers read
 * both the returned node and the connector fields it sets: resistance, governing mode, mode list,
 * ductility class and stiffness data.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionsGen
    {



        /// <summary>
        /// calcolo resistenza a taglio specifica in presenza di barre di acciaio (modalitò A-L)
        /// </summary>
        /// <param name="piastra"></param>
        /// <param name="kmod"></param>
        /// <param name="gammaMu"></param>
        /// <param name="num_piastre"></param>
        /// <param name="connettore"></param>
        /// <param name="ireport">flag per gestire i vari report: -1 nessun report, 0: report dettagliato, 1: report sintetico per tabulati esecutivi</param>
        /// <param name="duttilita_richiesta">significa le verifica di duttilitó che il connettore deve rispettare (0: no verifiche, 1: duttil, 2: dutt. ridotta</param>
        /// <returns></returns>
        public static XmlNode calcolo_Rd_UB_acciaio_legno(clTrave trave1, double t1, double t2, clPiastra piastra, double kmod, double gammaMu, int num_piastre, clConnettore connettore, int ireport, int duttilita_richiesta, XmlDocument xDoc = null)
        {

            // msg holds the text of whichever XML element is being written. msg0 collects blocking
            // error text, and any non-empty value at the checks below stops the calculation; later
            // it is reused for the ductility label.
            string msg = "";
            string msg0 = "";
            int num=0;

            // ta receives the interpolated per-plane value in the intermediate-plate case. esterna
            // stays -1 when there is no plate, and -1 matches neither of the single-member
            // branches that test for 0 or 1.
            double ta = 0;
            int esterna = -1;

            // The connection type is stamped on the connector before any check, so it is set even
            // when the method returns early on invalid input.
            if (connettore != null) connettore.tipo_connessione = "A-L";
            double s_p = 0;
            // Plate thickness, plate count and the esterna flag all come from the plate object
            // when one is given, overriding the num_piastre argument. With no plate, s_p stays 0,
            // and every resistance branch below requires s_p > 0, so none of them runs.
            if (piastra != null)
            {
                s_p = piastra.s;
                num_piastre = piastra.num_piastre;
                esterna = piastra.esterna;
            }

            // When no document is supplied a new one is created, and the caller then reaches the
            // results only through the returned node.
            if (xDoc == null)
            {
                xDoc = new XmlDocument();
            }
            XmlNode tblCalcolo = xDoc.CreateElement("Rd_UB_acciaio_legno");
            // An empty document receives the node as its root. Otherwise the node is appended
            // under the document's last top-level node, so repeated calls on one document stack
            // their results side by side under that node.
            if (xDoc.ChildNodes.Count == 0) xDoc.AppendChild(tblCalcolo);
            else
            {
                xDoc.ChildNodes[xDoc.ChildNodes.Count - 1].AppendChild(tblCalcolo);
            }
            // Error texts go under messaggi and numeric results under verifica. Both nodes exist
            // before any early return, so a caller can always look in messaggi for the reason a
            // result is missing.
            XmlNode tblMessaggi = xDoc.CreateElement("messaggi");
            tblCalcolo.AppendChild(tblMessaggi);
            XmlNode Msg;

            XmlNode tblVerifiche = xDoc.CreateElement("verifica");
            tblCalcolo.AppendChild(tblVerifiche);


            // A missing connector is reported only in the XML, with no message box, and the node
            // is returned before any connector field is touched.
            if (connettore == null)
            {
                Msg = xDoc.CreateElement("messaggio");
                tblMessaggi.AppendChild(Msg);
                Msg.InnerText = "connettore nullo";
                return tblCalcolo;
            }
            // A connector shorter than the plate thickness cannot reach the timber. The joint is
            // marked as null and returned with no resistance.
            if (s_p > 0 && connettore.L < s_p)
            {
                Msg = xDoc.CreateElement("messaggio");
                tblMessaggi.AppendChild(Msg);
                Msg.InnerText = "unione nulla";
                return tblCalcolo;
            }

            // The connector's previous result is cleared here, so the early returns below leave
            // FvRk at 0 and an empty failure mode rather than stale values.
            connettore.FvRk = 0;
            connettore.modo_collasso = "";
            // This is the default shear-plane count. Each resistance branch below sets its own
            // value, so this default only survives when no branch applies.
            int num_superfici = 1;
            if (t2 > 0) num_superfici = 2;

            // Each failed check adds its own XML message, while msg0 keeps only the text of the
            // last one. That last text is what appears in the message box.
            if (trave1 == null)
            {
                msg0 = "Unione non verificabile: trave 1 non corretta (err. ub456)";
                Msg = xDoc.CreateElement("messaggio");
                tblMessaggi.AppendChild(Msg);
                Msg.InnerText = msg0;
            }
            // A single member (t2 of 0) needs a plate as its second part; without one the joint
            // cannot be checked.
            if (t2 == 0 && piastra == null)
            {
                msg0 = "Unione non verificabile: trave 2 non corretta (err. ub456)";
                Msg = xDoc.CreateElement("messaggio");
                tblMessaggi.AppendChild(Msg);
                Msg.InnerText = msg0;
            }
            if (connettore == null)
            {
                msg0 = "Unione non verificabile: connettore non corretto (err. ub456)";
                Msg = xDoc.CreateElement("messaggio");
                tblMessaggi.AppendChild(Msg);
                Msg.InnerText = msg0;
            }
            // Blocking errors are shown to the user in a modal box and the partially filled node
            // is returned, so this path needs a Windows Forms context.
            if (msg0 != "")
            {
                MessageBox.Show(msg0);
                return tblCalcolo;
            }

            clMaterialeLegno mat1 = trave1.legno;
            clMaterialeLegno mat2 = null;
            // A member whose timber material is not in the archive stops the calculation in the
            // same way as the checks above.
            if (mat1 == null)
            {
                msg0 = "Unione non verificabile: trave 1 con materiale legno non in archivio (err. ub456)";
                Msg = xDoc.CreateElement("messaggio");
                tblMessaggi.AppendChild(Msg);
                Msg.InnerText = msg0;
            }
            
            if (msg0 != "")
            {
                MessageBox.Show(msg0);
                return tblCalcolo;
            }

            
            // calcola_fu_fy is called before Myk and Myd are read from the connector, which keeps
            // that order fixed.
            connettore.calcola_fu_fy();
            double Myk = connettore.Myk;
            double Myd = connettore.Myd;

            //fh calcolato da Eurocodice
            double alfa1 = trave1.alfa_rifollamento;

            // legno_get_fh_alfa returns an array whose index 1 is reported below as the embedment
            // strength parallel to the grain. Index 0 is the value used in every resistance
            // formula and is reported as the value at angle alfa1.
            double[] fh12 = legno_get_fh_alfa(mat1, alfa1, connettore);
            double[] fh22 = new double[3];
            if (mat2 != null) fh22 = legno_get_fh_alfa(mat2, alfa1, connettore);

            double Fhk1 = fh12[1];
            double Fhk20 = fh22[1];

            double Fhk10 = fh12[0];

            double d = connettore.d;


            // numdecimals sets the rounding applied to the embedment strengths and to the
            // failure-mode values in the list.
            double gammaM = gammaMu;
            int numdecimals = 2;

            
            // The withdrawal capacity is computed on the connector for member 1's timber and the
            // plate thickness, then read back from FaxkRk.
            connettore.calcola_FaxRk(trave1.legno, s_p, 0);
            double FaxRk = 0;
            FaxRk = connettore.FaxkRk;
                

            // A non-negative reduction factor on the member scales the embedment strength used in
            // the formulas, while a negative factor leaves it unchanged. Example: rifollamento_rid
            // 0.8 on 20 N/mm2 gives 16 N/mm2. The reported fh0k1 value is not scaled.
            if (trave1.rifollamento_rid >= 0) Fhk10 = trave1.rifollamento_rid * Fhk10;

            // Moments are held in Nmm and shown in kNmm with one decimal, so a Myk of 95400 is
            // written as 95.4.
            msg = (Math.Round(Myk / 1000, 1)).ToString();
            Msg = xDoc.CreateElement("Myk");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "Momento plastico caratteristico del connettore");
            ((XmlElement)Msg).SetAttribute("report", "Myk : " + msg + " Momento plastico caratteristico del connettore [kNmm]");

            msg = (Math.Round(Myd / 1000, 1)).ToString();
            Msg = xDoc.CreateElement("Myd");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "Momento plastico di progetto del connettore");
            ((XmlElement)Msg).SetAttribute("report", "Myd : " + msg + " Momento plastico di progetto del connettore [kNmm]");

            msg = (Math.Round(Fhk1, numdecimals)).ToString();
            Msg = xDoc.CreateElement("fh0k1");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "resistenza caratteristica a rifollamento parallela alle fibre - trave 1");
            ((XmlElement)Msg).SetAttribute("report", "fh0k1 : " + msg + " resistenza caratteristica a rifollamento parallela alle fibre - trave 1 [N/mm2]");

            // The angle-specific embedment strength is reported only when alfa1 is not one of 0,
            // 999 or -1.
            if (alfa1 != 0 && alfa1 != 999 && alfa1 != -1)
            {
                msg = (Math.Round(Fhk10, numdecimals)).ToString();
                Msg = xDoc.CreateElement("fhk_1_alfa");
                tblVerifiche.AppendChild(Msg);
                Msg.InnerText = msg;
                ((XmlElement)Msg).SetAttribute("valore", msg);
                ((XmlElement)Msg).SetAttribute("descrizione", "resistenza caratteristica a rifollamento per alfa = " + alfa1.ToString() + "° - trave 1");
                ((XmlElement)Msg).SetAttribute("report", "fhk1,alfa : " + msg + " resistenza caratteristica a rifollamento per alfa = " + alfa1.ToString() + "° - trave 1 [N/mm2]");
            }

            // The member-2 values are reported only when a second timber material and a positive
            // t2 both exist.
            if (mat2 != null && t2 > 0)
            {
                msg = (Math.Round(Fhk20, numdecimals)).ToString();
                Msg = xDoc.CreateElement("fh0k_2");
                tblVerifiche.AppendChild(Msg);
                Msg.InnerText = msg;
                ((XmlElement)Msg).SetAttribute("valore", msg);
                ((XmlElement)Msg).SetAttribute("descrizione", "resistenza caratteristica a rifollamento parallela alle fibre - trave 2");
                ((XmlElement)Msg).SetAttribute("report", "fh0k2 : " + msg + " resistenza caratteristica a rifollamento parallela alle fibre - trave 2 [N/mm2]");
                if (alfa1 != 0 && alfa1 != 999 && alfa1 != -1)
                {
                    msg = (Math.Round(Fhk10, numdecimals)).ToString();
                    Msg = xDoc.CreateElement("fhk_2_alfa");
                    tblVerifiche.AppendChild(Msg);
                    Msg.InnerText = msg;
                    ((XmlElement)Msg).SetAttribute("valore", msg);
                    ((XmlElement)Msg).SetAttribute("descrizione", "resistenza caratteristica a rifollamento per alfa = " + alfa1.ToString() + "° - trave 2");
                    ((XmlElement)Msg).SetAttribute("report", "fhk2,alfa : " + msg + " resistenza caratteristica a rifollamento per alfa = " + alfa1.ToString() + "° - trave 2 [N/mm2]");
                }
            }

            // valore keeps FaxRk unrounded in N, while the report text shows it in kN with one
            // decimal.
            msg = FaxRk.ToString();
            Msg = xDoc.CreateElement("FaxkRk");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "Faxk,Rk [N]");
            ((XmlElement)Msg).SetAttribute("report", "Faxk,Rk : " + (Math.Round(FaxRk / 1000, 1)).ToString() + " resistenza caratteristica a estrazione del connettore [kN]");

            msg = t1.ToString();
            Msg = xDoc.CreateElement("t1");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "spessore trave 1 [mm]");
            ((XmlElement)Msg).SetAttribute("report", "t1 : " + t1.ToString() + " spessore trave 1 [mm]");

            // t2 is written only for a second member; throughout the method, a t2 of 0 means a
            // single timber member.
            if (t2 > 0)
            {
                msg = t2.ToString();
                Msg = xDoc.CreateElement("t2");
                tblVerifiche.AppendChild(Msg);
                Msg.InnerText = msg;
                ((XmlElement)Msg).SetAttribute("valore", msg);
                ((XmlElement)Msg).SetAttribute("descrizione", "spessore trave 2 [mm]");
                ((XmlElement)Msg).SetAttribute("report", "t2 : " + t2.ToString() + " spessore trave 2 [mm]");
            }


            // caso acciaio legno
            double FvRk = 0, FvRk2 = 0, FvRk3 = 0, FvRk4 = 0, FvRk5 = 0, Rk = 0;
            // Rks collects the candidate resistances and num counts them. No case adds more than
            // four values, counting the plate bearing entry, so the seven slots are enough.
            double[] Rks = new double[7];

            double Fax_Rd = 0;


            // The connector type selects the share of withdrawal capacity taken as rope effect.
            // Types 0 and 4 take nothing without a washer, type 3 takes nothing at all, and the
            // share is then scaled by effetto_tirante.
            switch (connettore.tipo)
            {
                case 0:
                    Fax_Rd = 0.25 * FaxRk;
                    //rondella di brutto
                    if (connettore.rondella.esiste == 0) Fax_Rd = 0;
                    break;
                case 4:
                    Fax_Rd = 0.25 * FaxRk;
                    //rondella di brutto
                    if (connettore.rondella.esiste == 0) Fax_Rd = 0;
                    break;
                case 1:
                    if (connettore.chiodo_tipo == 0 || connettore.chiodo_tipo == 1)
                        Fax_Rd = 0.15 * FaxRk;
                    if (connettore.chiodo_tipo == 2)
                        Fax_Rd = 0.5 * FaxRk;
                    break;
                case 2:
                    Fax_Rd = 1.0 * FaxRk;
                    break;
                case 3:
                    Fax_Rd = 0.0 * FaxRk;
                    break;
                case 5:
                    Fax_Rd = 0.25 * FaxRk;
                    break;
                case 6:
                    Fax_Rd = Math.Min(FaxRk / 4, 0.5 * Rk);
                    break;
                default:
                    Fax_Rd = 0.25 * FaxRk; ;
                    break;
            }
            Fax_Rd = Fax_Rd * connettore.effetto_tirante;


            // beta is plate thickness over connector diameter, and it chooses between the thin,
            // thick and interpolated formulas. With d 12: s_p 6 gives 0.5 (thin), s_p 12 gives 1
            // (thick), s_p 9 gives 0.75 (interpolated). A zero diameter makes beta infinite or
            // NaN.
            double beta = s_p / connettore.d;

            num = 0;
            // listaFvrk pairs each failure-mode label with its rounded value in N; it is written
            // to the XML and copied to the connector at the end. verminMat holds the label of the
            // governing mode.
            List<string[]> listaFvrk = new List<string[]>();
            string verminMat = "";
            Fax_Rd = 0;

            // Single shear plane: one timber member and one plate with esterna 0. All five
            // candidates are computed, but only those that fit the beta range are listed and
            // compared.
            if (t2 == 0 && s_p > 0 && esterna == 0)
            {

                num_superfici = 1;

                FvRk = 0.4 * Fhk10 * t1 * d;
                FvRk2 = 1.15 * Math.Sqrt(2 * Myk * Fhk10 * d) + 0 * FaxRk / 4;
                FvRk3 = Fhk10 * t1 * d;
                FvRk4 = Fhk10 * t1 * d * (Math.Sqrt(2 + 4 * Myk / (Fhk10 * d * t1 * t1)) - 1) + 0 * Fax_Rd / 4;
                FvRk5 = 2.3 * Math.Sqrt(Myk * Fhk10 * d) + 0 * Fax_Rd / 4;

                // Thin plate: the smaller of modes A and B governs, and B takes the label only
                // when it is strictly smaller.
                if (beta <= 0.5)
                {
                    Rks[num++] = FvRk;
                    listaFvrk.Add(new[] { "A-I", Math.Round(FvRk, numdecimals).ToString() });

                    Rks[num++] = FvRk2;
                    listaFvrk.Add(new[] { "B-II", Math.Round(FvRk2, numdecimals).ToString() });
                    Rk = Math.Min(FvRk, FvRk2);
                    verminMat = "A-I";
                    if (FvRk2 < FvRk) verminMat = "B-II";

                }
                // Thick plate: the minimum of C, D and E governs. On a tie, the earlier mode keeps
                // the label.
                if (beta >= 1)
                {
                    Rks[num++] = FvRk3;
                    listaFvrk.Add(new[] { "C-I", Math.Round(FvRk3, numdecimals).ToString() });

                    Rks[num++] = FvRk4;
                    listaFvrk.Add(new[] { "D-II", Math.Round(FvRk4, numdecimals).ToString() });

                    Rks[num++] = FvRk5;
                    listaFvrk.Add(new[] { "E-III", Math.Round(FvRk5, numdecimals).ToString() });

                    verminMat = "C-I";
                    if (FvRk4 < FvRk3) verminMat = "D-II";
                    Rk = Math.Min(FvRk3, FvRk4);
                    if (FvRk5 < Rk) verminMat = "E-III";
                    Rk = Math.Min(FvRk5, Rk);

                }
                // Intermediate plate: the thin minimum (A or B) and the thick minimum (C, D or E)
                // are passed with beta to func_interpolazione_lineare over 0.5 to 1.0. The label
                // records which modes were smaller; for example, B below A with D smallest gives
                // "B-D - II". A tie among C, D and E adds no letter, and only the interpolated
                // value is listed.
                if (beta > 0.5 && beta < 1)
                {
                    msg = "A";
                    if (FvRk > FvRk2) msg = "B";
                    FvRk = Math.Min(FvRk, FvRk2);
                    msg += "-";
                    if (FvRk3 < Math.Min(FvRk4, FvRk5)) msg += "C";
                    if (FvRk4 < Math.Min(FvRk3, FvRk5)) msg += "D";
                    if (FvRk5 < Math.Min(FvRk3, FvRk4)) msg += "E";
                    FvRk2 = Math.Min(FvRk3, FvRk4);
                    FvRk2 = Math.Min(FvRk2, FvRk5);
                    if (msg.Contains("B"))
                    {
                        if (msg.Contains("D") || msg.Contains("E"))
                        {
                            msg += " - II";
                        }
                        else
                        {
                            msg += " - I";
                        }
                    }
                    else
                    {
                        msg += " - I";
                    }
                    verminMat = msg + " interp. ta/d = " + Math.Round(beta, 2).ToString();
                    num_superfici = 1;
                    ta = func_interpolazione_lineare(beta, 0.5, 1.0, FvRk, FvRk2);
                    Rks[num++] = ta;
                    listaFvrk.Add(new[] { "interp. A-E", Math.Round(ta, numdecimals).ToString() });
                    Rk = ta;
                }

            }
            // Two timber thicknesses with a plate give two shear planes. The minimum of F, G and H
            // is taken for the t1 side.
            if (t1 > 0 && t2 > 0 && s_p > 0)
            {
                num_superfici = 2;
                FvRk = Fhk10 * t1 * d;
                FvRk2 = FvRk * (Math.Sqrt(2 + 4 * Myk / (FvRk * t1)) - 1) + 0 * Fax_Rd / 4;
                FvRk3 = 2.3 * Math.Sqrt(Myk * Fhk10 * d) + 0 * Fax_Rd / 4;
                Rks[num++] = FvRk;
                listaFvrk.Add(new[] { "F-I", Math.Round(FvRk, numdecimals).ToString() });

                Rks[num++] = FvRk2;
                listaFvrk.Add(new[] { "G-II", Math.Round(FvRk2, numdecimals).ToString() });

                Rks[num++] = FvRk3;
                listaFvrk.Add(new[] { "H-III", Math.Round(FvRk3, numdecimals).ToString() });

                Rk = Math.Min(FvRk, FvRk2);
                verminMat = "F-I";
                if (FvRk2 < FvRk) verminMat = "G-II";
                if (FvRk3 < Rk)
                {
                    verminMat = "H-III";
                    Rk = FvRk3;
                }
                // With unequal sides, the minimum for t2 is averaged with the t1 minimum; for
                // example, 4000 N and 5000 N give 4500 N. The listed modes and the verminMat label
                // still refer to the t1 side only.
                if (t2 != t1)
                {
                    FvRk = Fhk10 * t2 * d;
                    FvRk2 = FvRk * (Math.Sqrt(2 + 4 * Myk / (FvRk * t2)) - 1) + 0 * Fax_Rd / 4;
                    FvRk3 = 2.3 * Math.Sqrt(Myk * Fhk10 * d) + 0 * Fax_Rd / 4;
                    double FvRkT = Math.Min(FvRk, Math.Min(FvRk2, FvRk3));
                    Rk = (Rk + FvRkT) / 2;
                }
            }
            // Single member with esterna 1 gives two shear planes. J and L use the embedment-only
            // value, K the thin-plate plastic formula and M the thick-plate one.
            if (t2 == 0 && s_p > 0 && esterna == 1)
            {
                num_superfici = 2;
                FvRk = 0.50 * Fhk10 * t1 * d;
                FvRk2 = 1.15 * Math.Sqrt(2 * Myk * Fhk10 * d) + 0 * Fax_Rd / 4;
                FvRk3 = 2.3 * Math.Sqrt(Myk * Fhk10 * d) + 0 * Fax_Rd / 4;
                if (beta <= 0.5)
                {
                    Rks[num++] = FvRk;
                    listaFvrk.Add(new[] { "J-I", Math.Round(FvRk, numdecimals).ToString() });

                    Rks[num++] = FvRk2;
                    listaFvrk.Add(new[] { "K-III", Math.Round(FvRk2, numdecimals).ToString() });

                    Rk = Math.Min(FvRk, FvRk2);
                    verminMat = "J-I";
                    if (FvRk2 < FvRk) verminMat = "K-III";

                }
                if (beta >= 1)
                {
                    Rks[num++] = FvRk;
                    listaFvrk.Add(new[] { "L-I", Math.Round(FvRk, numdecimals).ToString() });

                    Rks[num++] = FvRk3;
                    listaFvrk.Add(new[] { "M-III", Math.Round(FvRk3, numdecimals).ToString() });

                    Rk = Math.Min(FvRk, FvRk3);

                    verminMat = "L-I";
                    if (FvRk3 < FvRk) verminMat = "M-III";
                }
                // Here only the two plastic values are interpolated over beta. The embedment value
                // is listed unchanged, the smaller of the two governs, and the label becomes I-L-I
                // or interp. J-M-III.
                if (beta > 0.5 && beta < 1)
                {
                    listaFvrk.Add(new[] { "I-L", Math.Round(FvRk, numdecimals).ToString() });
                    FvRk2 = func_interpolazione_lineare(beta, 0.5, 1.0, FvRk2, FvRk3);
                    Rks[num++] = FvRk2;
                    listaFvrk.Add(new[] { "interp. J-M", Math.Round(FvRk2, numdecimals).ToString() });
                    Rk = Math.Min(FvRk, FvRk2);
                    verminMat = "I-L-I";
                    if (FvRk2 < FvRk) verminMat = "interp. J-M-III";
                }
            }

            // The rope-effect term is added only when effetto_tirante is exactly 1 and the
            // governing label contains II, which also matches III labels. Embedment-only labels
            // such as A-I or I-L-I get no addition.
            if (connettore.effetto_tirante == 1)
            {
                if (verminMat.Contains("II") || verminMat.Contains("III"))
                {
                    //funzioni g3.8 e g3.9
                    switch (connettore.tipo)
                    {
                        case 0:
                            Fax_Rd = Math.Min(FaxRk / 4, 0.25 * Rk);
                            //rondella di brutto
                            if (connettore.rondella.esiste == 0) Fax_Rd = 0;
                            break;
                        case 4:
                            //broccato e ondulato
                            Fax_Rd = Math.Min(FaxRk / 4, 0.25 * Rk);
                            //rondella di brutto
                            if (connettore.rondella.esiste == 0) Fax_Rd = 0;
                            break;
                        case 6:
                            Fax_Rd = Math.Min(FaxRk / 4, 0.5 * Rk);
                            break;
                        case 1:
                            if (connettore.chiodo_tipo == 0 || connettore.chiodo_tipo == 1)
                                Fax_Rd = Math.Min(FaxRk / 4, 0.15 * Rk);
                            if (connettore.chiodo_tipo == 2)
                                Fax_Rd = Math.Min(FaxRk / 4, 0.5 * Rk);
                            break;
                        case 2:
                            Fax_Rd = Math.Min(FaxRk / 4, Rk);
                            break;
                        case 3:
                            Fax_Rd = 0.0 * FaxRk;
                            break;

                        case 5:
                            Fax_Rd = Math.Min(FaxRk / 4, 0.25 * Rk);
                            break;
                        default:
                            Fax_Rd = 0;
                            break;

                    }
                    Rk += Fax_Rd;
                }
            }
            // The rope contribution is stored on the connector in every case. It is 0 unless the
            // term above was added.
            connettore.Vrk_fune = Fax_Rd;

            // From here on, FvRk is the governing characteristic value per shear plane, written in
            // kN with one decimal.
            FvRk = Rk;
            msg = (Math.Round(FvRk / 1000, 1)).ToString();
            Msg = xDoc.CreateElement("FvRk");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "Resistenza caratteristica per superficie di taglio per connettore [kN]");
            ((XmlElement)Msg).SetAttribute("report", "Fv,Rk : " + msg + " Resistenza caratteristica per superficie di taglio per connettore [kN]");
            ((XmlElement)Msg).SetAttribute("UM", "N");

            msg = num_superfici.ToString();
            Msg = xDoc.CreateElement("numsupV");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "numero di sezioni resistenti per singolo connettore");
            ((XmlElement)Msg).SetAttribute("report", "num sez.V : " + msg + " numero di sezioni resistenti per connettore");
            ((XmlElement)Msg).SetAttribute("UM", "");

            // Design value for the whole connector: per-plane value times the number of planes
            // times kmod, divided by gammaM. Example: 5000 N, 2 planes, kmod 0.8 and gammaM 1.5
            // give 5333 N, shown as 5.3.
            Rk = FvRk * num_superfici;
            Rk = Rk * kmod / gammaM;

            msg = (Math.Round(Rk / 1000, 1)).ToString();
            Msg = xDoc.CreateElement("Vrdj");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "Resistenza di progetto a taglio unione per connettore [kN]");
            ((XmlElement)Msg).SetAttribute("report", "Vrd,j : " + msg + " Resistenza di progetto a taglio unione per connettore [kN] (= Fvrk * num,sez * kmod / gM)");
            ((XmlElement)Msg).SetAttribute("UM", "N");


            msg = num_superfici.ToString();
            Msg = xDoc.CreateElement("numero_sez");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "numero di sezioni di taglio");
            ((XmlElement)Msg).SetAttribute("report", "num. sup. tag. : " + msg + " numero sezioni di taglio");
            ((XmlElement)Msg).SetAttribute("UM", "");


            msg = kmod.ToString();
            Msg = xDoc.CreateElement("kmod");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "kmod");
            ((XmlElement)Msg).SetAttribute("report", "kmod : " + msg + " ");
            ((XmlElement)Msg).SetAttribute("UM", "");


            msg = gammaM.ToString();
            Msg = xDoc.CreateElement("gammaM");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "gammaM");
            ((XmlElement)Msg).SetAttribute("report", "gammaM : " + msg + " coeff. sic. parziale del materiale");
            ((XmlElement)Msg).SetAttribute("UM", "");


            // The governing mode label is written as is. It stays empty when no resistance case
            // matched.
            msg = verminMat;
            Msg = xDoc.CreateElement("minimo");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "verifica per cui si ha il minimo");
            ((XmlElement)Msg).SetAttribute("report", "minimo : " + msg + " ");

            // The rope contribution is shown in kN with two decimals.
            msg = (Math.Round((Fax_Rd / 1000), 2)).ToString();

            Msg = xDoc.CreateElement("FaxkRd");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "Resistenza caratteristica per superficie di taglio per connettore [kN]");
            ((XmlElement)Msg).SetAttribute("report", "Vrk,tir : " + msg + " resistenza a taglio per solo effetto tirante/fune [kN]");
            ((XmlElement)Msg).SetAttribute("UM", "kN");

            // This repeats the unscaled index-1 embedment strength, here rounded to one decimal.
            msg = (Math.Round(Fhk1, 1)).ToString();
            if (msg == null) msg = "";

            Msg = xDoc.CreateElement("fhk_alfa");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno " + trave1.nome + " adottato nel calcolo Fvrk [N]");
            ((XmlElement)Msg).SetAttribute("report", "fhk,alfa : " + msg + " resistenza a rifollamento lato legno [N]");
            ((XmlElement)Msg).SetAttribute("UM", "kN");

            // Each failure mode becomes its own Rk_calcolo element, with text such as "A-I :
            // 1234.56 N", in the order the branch added the modes.
            foreach (string[] rrr in listaFvrk)
            {
                if (rrr.Length >= 1)
                {
                    msg = rrr[0] + " : " + rrr[1] + " N";
                    Msg = xDoc.CreateElement("Rk_calcolo");
                    tblVerifiche.AppendChild(Msg);
                    Msg.InnerText = msg;
                    ((XmlElement)Msg).SetAttribute("valore", msg);
                    ((XmlElement)Msg).SetAttribute("descrizione", "valore caratteristico per modalità di collasso " + rrr[0]);
                    ((XmlElement)Msg).SetAttribute("report", msg + " ");

                }
            }

            // The connector stores the characteristic value for all planes without kmod or gammaM,
            // so the design value exists only in the XML.
            connettore.FvRk = FvRk * num_superfici;
            connettore.modo_collasso = verminMat;

            //ESPLUSIONE LOCALIZZATA
            if (connettore.opt_Respl.Contains(connettore.tipo.ToString()))
            {
                if (connettore.Vrk_espl > 0)
                {
                    connettore.FvRk = connettore.Vrk_espl;
                    connettore.modo_collasso = "espl.";
                }
            }


            // Plate bearing over all plates is added to Rks only when the plate has a positive
            // value and the connector resistance exceeds it. The per-plate field is finally left
            // holding plain Vrrif.
            double Johanssen_rifollamento = piastra != null ? piastra.Vrrif * num_piastre : 0;
            connettore.Vrd_rifollamento_1p = Johanssen_rifollamento;
            if (connettore.FvRk > Johanssen_rifollamento && piastra != null && piastra.Vrrif > 0)
            {

                Rks[num++] = Johanssen_rifollamento;
            }
            connettore.Vrd_rifollamento_1p = piastra != null ? piastra.Vrrif : 0;

            //valori ETA usati da EN con le superfici di taglio per tirarle fuori dai coeff.
            connettore.num_superfici = num_superfici;

            //verifiche di duttilitó
            d = t1;
            // The thinner timber thickness is taken as the member thickness for the ductility
            // check; with no second member it is t1.
            if (t2 > 0 && t2 < t1) d = t2;


            // Ductility warnings and the per-connector ductility summary are kept in separate
            // nodes under the calculation node.
            XmlNode tblVerificheDuttilita = xDoc.CreateElement("Verifiche");
            tblCalcolo.AppendChild(tblVerificheDuttilita);

            XmlNode tblDutt = xDoc.CreateElement("verifica_duttilita_connettore");
            tblCalcolo.AppendChild(tblDutt);
            // An exception in this block, for example from a missing foratura, is shown in a
            // message box and the method carries on. The summary node is then left partly filled.
            try
            {
                ((XmlElement)tblDutt).SetAttribute("numero",connettore.numero.ToString());
                ((XmlElement)tblDutt).SetAttribute("descrizione",connettore.descrizione);
                ((XmlElement)tblDutt).SetAttribute("duttilita_t_membr", (Math.Round(d, 1)).ToString());
                ((XmlElement)tblDutt).SetAttribute("duttilita_Joh_modo_collasso", verminMat);
                // From this line d is the member thickness divided by the connector diameter.
                d = d / (connettore.d);
                ((XmlElement)tblDutt).SetAttribute("duttilita_tm_db", (Math.Round(d, 1)).ToString());

                
                // Classification, for a diameter of at most 12 mm: a ratio of at least 10 is
                // DUTTILE and at least 8 is DUTT. RID. Below 8, a governing label whose second
                // dash-separated part is II or III gives DUTT. RID.*. Anything else, or a diameter
                // above 12 mm, stays NON DISSIP. Example: 120 mm of timber with d 12 gives 10, so
                // DUTTILE.
                msg0 = "NON DISSIP.";
                connettore.duttilita = 0;
                if (d >= 8 && connettore.d <= 12) { msg0 = "DUTT. RID."; connettore.duttilita = 1; }
                if (d >= 10 && connettore.d <= 12) { msg0 = "DUTTILE"; connettore.duttilita = 2; }
                if (d >= 8 && connettore.d <= 12) msg0 = "DUTT. RID.";
                if (d >= 10 && connettore.d <= 12) msg0 = "DUTTILE";
                if (d < 8 && connettore.d <= 12)
                {
                    string[] stemp = verminMat.Split('-');
                    if (stemp.Length > 1)
                    {
                        if (stemp[1] == "II" || stemp[1] == "III") msg0 = "DUTT. RID.*";
                    }
                }
                // The numeric class is derived again from the label: 2 for any DUTT label and 1
                // for those containing RID. This also maps DUTT. RID.* to 1, while NON DISSIP.
                // stays at 0.
                if (msg0.StartsWith("DUTT")) connettore.duttilita = 2;
                if(msg0.Contains("RID")) connettore.duttilita = 1;

                // A required level of -1 skips the check. A connector below the required level
                // gets a message stating the failing ratio or diameter, added only when
                // connettore.esiste is 1.
                if (duttilita_richiesta > -1)
                {
                    if (connettore.duttilita < duttilita_richiesta)
                    {
                        string msg1 = connettore.nome + " (" + connettore.descrizione + ") : " + msg0;
                        if (duttilita_richiesta == 2)
                        {
                            // d times the diameter recovers the member thickness for the message;
                            // for example, a ratio of 7.5 with d 12 gives 90.
                            if (d < 10) msg1 += "\n rapporto spess,legno / d,connn  = " + Math.Round(d * connettore.d, 2).ToString() + "/" + connettore.d.ToString() + " = " + Math.Round(d, 2).ToString()+" < 10";
                        }
                        if (duttilita_richiesta == 1)
                        {
                            if (d < 8) msg1 += "\n rapporto spess,legno / d,connn  = " + Math.Round(d * connettore.d, 2).ToString() + "/" + connettore.d.ToString() + " = " + Math.Round(d, 2).ToString() + " < 8";
                        }
                        if (connettore.d > 12) msg1 += "\n d,connn  = " + connettore.d.ToString() + " > 12 mm";
                        if (connettore.esiste == 1)
                            xml_add_msg_marked(tblVerificheDuttilita,msg1 + "\n--------------------------------\n", "verifiche_duttilita", "Verifiche duttilità", "verifica",true);    
                    }
                }
                ((XmlElement)tblDutt).SetAttribute("duttilita_status", msg0);

                //kser respl
                d = 0;
                // Kser is called with 0 as its second argument, and its result is stored rounded
                // to whole units.
                d = connettore.Kser(trave1.legno, d);
                msg0 = ((Math.Round(d, 0)).ToString());
                ((XmlElement)tblDutt).SetAttribute("kser", msg0);

                //krot
                d = d * connettore.foratura.W2 * connettore.num_superfici;
                // The rotational stiffness is Kser times foratura.W2 times the shear-plane count,
                // reported after dividing by 1,000,000 and rounding to a whole number.
                msg0 = ((Math.Round(d / 1000000, 0)).ToString());
                ((XmlElement)tblDutt).SetAttribute("krot", msg0);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore in fase di calcolo della resistenza a taglio della connessione acciaio-legno.\n Verificare i dati inseriti.\n\n " + ex.Message);
            }
            msg = "Distanze min/max fori piastre";
            Msg = xDoc.CreateElement("DatiVerPiastra");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "");
            ((XmlElement)Msg).SetAttribute("report", msg);
            ((XmlElement)Msg).SetAttribute("UM", "");


            // Edge distance limits: the minimum is 1.5 d, and the maximum is the smaller of 4 s_p
            // + 40 and max(8 s_p, 125). Example: d 12 and s_p 10 give "18 / 80".
            double dr = 1.2 * connettore.d;
            double de1 = 1.5 * connettore.d;
            double de2 = 4 * s_p + 40;
            double de3 = Math.Max(8 * s_p, 125);
            msg = de1.ToString() + " / " + Math.Min(de2, de3).ToString();

            Msg = xDoc.CreateElement("e");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "distanze min/max foro piastra acciaio dal bordo [mm]");
            ((XmlElement)Msg).SetAttribute("report", "e : " + msg + " distanze min-max foro piastra acciaio dal bordo [mm]");
            ((XmlElement)Msg).SetAttribute("UM", "mm");

            // Pitch limits: the minimum is 2.2 d and the maximum is min(14 s_p, 175). Example: d
            // 12 and s_p 10 give "26.4 / 140".
            dr = 2.2 * connettore.d;
            de1 = Math.Min(14 * s_p, 175);
            msg = dr.ToString() + " / " + de1.ToString();

            Msg = xDoc.CreateElement("p");
            tblVerifiche.AppendChild(Msg);
            Msg.InnerText = msg;
            ((XmlElement)Msg).SetAttribute("valore", msg);
            ((XmlElement)Msg).SetAttribute("descrizione", "passo min/max fori piastra acciaio [mm]");
            ((XmlElement)Msg).SetAttribute("report", "e : " + msg + " passo min-max fori piastra acciaio [mm]");
            ((XmlElement)Msg).SetAttribute("UM", "mm");

            // The mode list is copied into a new list on the connector, but the string arrays
            // themselves are shared with listaFvrk. The plane count used for these modes is stored
            // alongside it.
            connettore.List_Fvrk_Joh = new List<string[]>();

            foreach (string[] rr in listaFvrk)
            {
                connettore.List_Fvrk_Joh.Add(rr);
            }
            connettore.num_superfici_Joh = num_superfici;
                return tblCalcolo;
            
        }




    }
}
