/*
 * Computes the characteristic lateral resistance of one dowel-type connector joining timber
 * members, in a two-member (one shear plane) or three-member (two shear planes) layout, and
 * records each intermediate value as an element of a new XML document whose root it returns. It
 * first validates thicknesses, members, materials and, for tipo 2, the point-side embedment,
 * returning early with a message element when a check fails. It then gets embedment strengths from
 * clFunctionsGen.legno_get_fh_alfa, evaluates each failure-mode formula, keeps the smallest as the
 * governing mode and optionally adds an axial contribution. Results are written onto connettore
 * (FvRk, modo_collasso, duttilita, km, List_Fvrk_Joh and more), and a ductility element is
 * appended to unione.xData, with a marked message through unione.xml_add_msg_marked when the
 * required ductility is not reached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    partial class frmMain
    {
        /// <summary>
        /// t1, t2 and t3 are member thicknesses in mm, as the report texts state, and t3 = 0
        /// selects the single-plane layout. The value 999 in an angle parameter means "not given":
        /// the member's own alfa_rifollamento is used instead. connettore is mutated heavily, and
        /// the caller reads its results from it as well as from the returned XML.
        /// </summary>
        private XmlNode calcolo_Rd_UB_legno_legno(ref clTrave trave1, ref clTrave trave2, ref clTrave trave3, double t1, double t2, double t3, ref clConnettore connettore, ref clUnione unione,
double alfa_deg = 999, double alfa2_deg = 999, double alfa3_deg = 999)
        {
            // parz is reused three times: first as the thinner member thickness, then as the
            // thickness-to-diameter ratio, then as the Kser and rotational stiffness.
            double parz = 0;
            // k holds the label of the mode being evaluated, and later the ductility class text. s
            // holds the text of the current XML value, and also works as an error flag in the
            // validation block.
            string k = ""; string s = "";
            int counter = 0;
            double temp;
            double kf, kkk, bbb, aaa;
            // FvRd1 is the running minimum over the failure modes. Its starting value 0 doubles as
            // "nothing computed yet", which the first mode of each branch tests before it
            // compares.
            double FvRd1 = 0;
            // Set before any early return, so even a call that fails validation leaves the
            // connector tagged as timber-to-timber.
            connettore.tipo_connessione = "L-L";
            XmlNode xRd, xNode, xMsg, xVer, xVerifica;
            // Each call builds its own XmlDocument. The returned root belongs to it and not to
            // unione.XmlDoc, so the caller must import the node before attaching it elsewhere. The
            // root holds a "messaggi" child for problems and a "verifica" child for values.
            XmlDocument XmlDoc = new XmlDocument();
            xRd = XmlDoc.CreateElement("Rd_UB_legno_legno");
            XmlDoc.AppendChild(xRd);
            xNode = XmlDoc.CreateElement("messaggi");
            xRd.AppendChild(xNode);
            xVerifica = XmlDoc.CreateElement("verifica");
            xRd.AppendChild(xVerifica);
            // For tipo 2, member 2, and member 3 when present, must each give an embedment of at
            // least 4·d. Example: d = 6 and t2 = 20 gives 20 < 24, so the message reads "… 20 <
            // 4*d = 24 mm", FvRk and FaxkRk are zeroed and only the message is returned.
            if (connettore.tipo == 2)
            {
                if (t2 < 4 * connettore.d || (t3 > 0 && t3 < 4 * connettore.d))
                {
                    xMsg = XmlDoc.CreateElement("messaggio");
                    xNode.AppendChild(xMsg);
                    temp = t2;
                    // The message shows the smaller thickness whenever t3 is present and thinner
                    // than t2.
                    if ((t3 > 0 && t3 < t2)) temp = t3;
                    xMsg.InnerText = "lunghezza di ammorsamento della vite insufficiente: " + Math.Round(temp, 1) + " < 4*d = " + 4 * connettore.d + " mm";
                    connettore.FvRk = 0;
                    connettore.FaxkRk = 0;
                    return xRd;
                }
            }


            // Any negative thickness aborts here. Only Vrk is zeroed, so the other connector
            // results keep whatever values they already held.
            if (t1 < 0 || t2 < 0 || t3 < 0)
            {
                xMsg = XmlDoc.CreateElement("messaggio");
                xNode.AppendChild(xMsg);
                xMsg.InnerText = "t < 0";
                connettore.Vrk = 0;
                return xRd;
            }

            // Null joint or null first or second member returns the root with just the message and
            // leaves connettore untouched apart from tipo_connessione.
            if (unione == null)
            {
                xMsg = XmlDoc.CreateElement("messaggio");
                xNode.AppendChild(xMsg);
                xMsg.InnerText = "unione nulla";
                return xRd;
            }

            if (trave1 == null || trave2 == null)
            {
                xMsg = XmlDoc.CreateElement("messaggio");
                xNode.AppendChild(xMsg);
                xMsg.InnerText = "una delle travi è nulla";
                return xRd;
            }

            // A missing third member forces the single-plane layout even if a positive t3 was
            // passed. num_superfici becomes 2 only when both a positive t3 and a third member
            // exist.
            if (trave3 == null) t3 = 0;
            var num_superfici = 1;
            if ((t3 > 0 && trave3 != null)) num_superfici = 2;
            // kmod must come from calcola_Kmod on the joint. A zero result is reported as a
            // warning and replaced by 1.
            unione.calcola_Kmod();
            var kmod = unione.kmod;
            if (kmod == 0)
            {
                s = "Impossibile determinare kmod. E' stato assunto kmod=1";
                xMsg = XmlDoc.CreateElement("messaggio");
                xNode.AppendChild(xMsg);
                xMsg.InnerText = s;
                kmod = 1;
                // s is cleared after the kmod warning so that this non-blocking message does not
                // trip the error check below.
                s = "";
            }

            if (trave1 == null)
            {
                s = "Unione non verificabile: trave 1 non corretta (err. ub456)";
                xMsg = XmlDoc.CreateElement("messaggio");
                xNode.AppendChild(xMsg);
                xMsg.InnerText = s;
            }

            if (connettore == null)
            {
                s = "Unione non verificabile: connettore non corretto (err. ub456)";
                xMsg = XmlDoc.CreateElement("messaggio");
                xNode.AppendChild(xMsg);
                xMsg.InnerText = s;
                return xRd;
            }

            // A non-empty s here means a blocking problem: it is shown in a message box and the
            // root is returned with its messages.
            if (s != "")
            {
                MessageBox.Show(s);
                return xRd;
            }

            s = "";
            var trave1_legno = trave1.legno;
            var trave2_legno = trave2.legno;
            clMaterialeLegno trave3_Legno = null;
            if (trave3 != null) trave3_Legno = trave3.legno;
            // The material checks do not return one by one. Every problem is added as an element,
            // but only the last one assigned to s appears in the message box below.
            if (trave1_legno == null)
            {
                s = "Unione non verificabile: trave 1 con materiale legno non in archivio (err. ub456)";
                xMsg = XmlDoc.CreateElement("messaggio");
                xNode.AppendChild(xMsg);
                xMsg.InnerText = s;
            }

            if (trave2_legno == null)
            {
                s = "Unione non verificabile: trave 2 con materiale legno non in archivio (err. ub456)";
                xMsg = XmlDoc.CreateElement("messaggio");
                xNode.AppendChild(xMsg);
                xMsg.InnerText = s;
            }

            // In the three-member layout the outer members must share a material class. Example:
            // classes differing between member 1 and member 3 with t3 = 40 block the check, while
            // the same mismatch with t3 = 0 is ignored.
            if (trave3_Legno != null && trave1_legno != null && t3 > 0 && trave3_Legno.classe != trave1_legno.classe)
            {
                s = "Unione non verificabile: la trave 3 deve avere lo stesso materiale della trave 1";
                xMsg = XmlDoc.CreateElement("messaggio");
                xNode.AppendChild(xMsg);
                xMsg.InnerText = s;
            }

            if (s != "")
            {
                MessageBox.Show(s);
                return xRd;
            }

            // Called ahead of reading Myk and Myd, which feed the report and the hinge-mode
            // formulas below.
            connettore.calcola_fu_fy();
            connettore.vite_t_piastra = 0;
            var Myk = connettore.Myk;
            var Myd = connettore.Myd;
            // The 999 sentinel switches to the angle stored on each member. Any other value,
            // including 0 or -1, is passed on as given.
            double alfa_gradi = alfa_deg;
            if (alfa_deg == 999) alfa_gradi = trave1.alfa_rifollamento;
            double alfa_gradi2 = alfa2_deg;
            if (alfa2_deg == 999) alfa_gradi2 = trave2.alfa_rifollamento;
            // Index 0 of each returned array is used as the angle-dependent embedment strength and
            // index 1 as the parallel-to-grain value, which is how the report labels them.
            double[] a = clFunctionsGen.legno_get_fh_alfa(trave1_legno,
alfa_gradi, connettore);
            double[] b = clFunctionsGen.legno_get_fh_alfa(trave2_legno,
alfa_gradi2, connettore);
            var fh1k1_0 = a[1];
            var fh2k1_0 = b[1];
            var fh1k_alfa = a[0];
            var fh2k_alfa = b[0];
            var d = connettore.d;
            // A non-negative rifollamento_rid scales only the angle-dependent strength used in the
            // formulas. Example: 0.8 × 20 gives 16 N/mm². A negative value leaves it unchanged,
            // and the fh0 values reported below stay unscaled.
            if (trave1.rifollamento_rid >= 0) fh1k_alfa = trave1.rifollamento_rid * fh1k_alfa;
            if (trave2.rifollamento_rid >= 0) fh2k_alfa = trave2.rifollamento_rid * fh2k_alfa;
            int dig = 2;
            // The moments are divided by 1000 to match the kNmm unit in the report text, with one
            // decimal. Example: 45321 gives 45.3.
            temp = Math.Round(Myk / 1000, 1);
            s = temp.ToString();
            xVer = XmlDoc.CreateElement("Myk");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "Momento plastico caratteristico del connettore");
            ((XmlElement)xVer).SetAttribute("report", "Myk : " + s + " Momento plastico caratteristico del connettore [kNmm]");
            temp = Math.Round(Myd / 1000, 1);
            s = temp.ToString();
            xVer = XmlDoc.CreateElement("Myd");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "Momento plastico di progetto del connettore");
            ((XmlElement)xVer).SetAttribute("report", "Myd : " + s + " Momento plastico di progetto del connettore [kNmm]");
            temp = Math.Round(fh1k1_0, dig);
            s = temp.ToString();
            xVer = XmlDoc.CreateElement("fh0k1");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "resistenza caratteristica a rifollamento parallela alle fibre - trave 1");
            ((XmlElement)xVer).SetAttribute("report", "fh0k1 : " + s + " resistenza caratteristica a rifollamento parallela alle fibre - trave 1 [N/mm2]");
            // The angle-specific strength is reported only for an explicit angle other than 0, -1
            // or the 999 sentinel. An angle taken from the member itself is not reported here.
            if (alfa_deg != 0 && alfa_deg != 999 && alfa_deg != -1)
            {
                temp = Math.Round(fh1k_alfa, dig);
                s = temp.ToString();
                xVer = XmlDoc.CreateElement("fhk_1_alfa");
                xVerifica.AppendChild(xVer);
                xVer.InnerText = s;
                ((XmlElement)xVer).SetAttribute("conn_num", connettore.numero.ToString());
                ((XmlElement)xVer).SetAttribute("valore", s);
                ((XmlElement)xVer).SetAttribute("descrizione", "resistenza caratteristica a rifollamento per alfa = " + alfa_deg.ToString() + "° - trave 1");
                ((XmlElement)xVer).SetAttribute("report", "fhk1,alfa : " + s + " resistenza caratteristica a rifollamento per alfa = " + alfa_deg.ToString() + "° - trave 1 [N/mm2]");
            }

            temp = Math.Round(fh2k1_0, dig);
            s = temp.ToString();
            xVer = XmlDoc.CreateElement("fh0k_2");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("conn_num", connettore.numero.ToString());
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "resistenza caratteristica a rifollamento parallela alle fibre - trave 2");
            ((XmlElement)xVer).SetAttribute("report", "fh0k2 : " + s + " resistenza caratteristica a rifollamento parallela alle fibre - trave 2 [N/mm2]");
            if (alfa2_deg != 0 && alfa2_deg != 999 && alfa2_deg != -1)
            {
                temp = Math.Round(fh2k_alfa, dig);
                s = temp.ToString();
                xVer = XmlDoc.CreateElement("fhk_2_alfa");
                xVerifica.AppendChild(xVer);
                xVer.InnerText = s;
                ((XmlElement)xVer).SetAttribute("conn_num", connettore.numero.ToString());
                ((XmlElement)xVer).SetAttribute("valore", s);
                ((XmlElement)xVer).SetAttribute("descrizione", "resistenza caratteristica a rifollamento per alfa = " + alfa2_deg.ToString() + "° - trave 2");
                ((XmlElement)xVer).SetAttribute("report", "fhk2,alfa : " + s + " resistenza caratteristica a rifollamento per alfa = " + alfa2_deg.ToString() + "° - trave 2 [N/mm2]");
            }

            // beta is the ratio of member 2's embedment strength to member 1's. Example: 16 / 20 =
            // 0.8. With double arithmetic, a zero fh1k_alfa yields Infinity or NaN rather than an
            // exception.
            var beta = fh2k_alfa / fh1k_alfa;
            double Fv1 = 0;
            double[] FvRd = new double[6];
            double Faxk = 0;
            // Penetration on the point side is the length past the head-side member, and in the
            // three-member layout past the middle one too. Example: L = 100, t1 = 40, t2 = 30, t3
            // > 0 gives 30.
            double penetrazione_punta = connettore.L - t1;
            if (t3 > 0) penetrazione_punta = penetrazione_punta - t2;
            // For threaded screws (tipo 2, vite_gambo 1) the penetration is capped at the thread
            // length. The stored value is clamped at 0, so a connector shorter than t1 records 0
            // instead of a negative length.
            if (connettore.is_tipo_chiodo())
            {
                if (connettore.tipo == 2 && connettore.vite_gambo == 1)
                    penetrazione_punta = Math.Min(connettore.Lfilettatura, (penetrazione_punta));
                connettore.L_penetrazione_gambo_liscio_viti_latopunta = Math.Max(0, penetrazione_punta);
            }

            var t = 0d;
            // The axial calculation receives the thickness of the point-side member: t3 in the
            // three-member layout, t2 otherwise. It stays 0 for connectors other than threaded
            // screws.
            if (connettore.tipo == 2 && connettore.vite_gambo == 1)
            {
                if (t2 > 0 && t3 == 0) t = t2;
                if (t3 > 0) t = t3;
            }

            // The withdrawal resistance is computed against member 2's timber and then read back
            // from connettore.FaxkRk.
            connettore.calcola_FaxRk(trave2.legno, 0, t);
            Faxk = connettore.FaxkRk;
            double FaxkRd = 0;
            // This sets the share of the withdrawal resistance per connector tipo: a quarter for
            // tipo 0, 4 and 5 (0 and 4 only with a washer), 0.15 or 0.5 for tipo 1 depending on
            // chiodo_tipo, the full value for tipo 2, and none for tipo 3 or unknown types.
            switch (connettore.tipo)
            {
                case 0:
                    FaxkRd = 0.25 * Faxk;
                    if (connettore.rondella.esiste == 0) FaxkRd = 0;
                    break;
                case 4:
                    FaxkRd = 0.25 * Faxk;
                    if (connettore.rondella.esiste == 0) FaxkRd = 0;
                    break;
                case 1:
                    if (connettore.chiodo_tipo == 0 || connettore.chiodo_tipo == 1) FaxkRd = 0.15 * Faxk;
                    if (connettore.chiodo_tipo == 2) FaxkRd = 0.5 * Faxk;
                    break;
                case 2:
                    FaxkRd = 1.0 * Faxk;
                    break;
                case 3:
                    FaxkRd = 0.0 * Faxk;
                    break;
                case 5:
                    FaxkRd = 0.25 * Faxk;
                    break;
                case 6:
                    FaxkRd = Math.Min(Faxk / 4, 0.5 * FvRd1);
                    break;
                default:
                    FaxkRd = 0;
                    break;
            }

            FaxkRd = FaxkRd * connettore.effetto_tirante;
            FaxkRd = 0;
            // The element text holds the unrounded Faxk in N, while the report attribute rounds it
            // to whole newtons.
            s = Faxk.ToString();
            xVer = XmlDoc.CreateElement("FaxkRk");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "Faxk,Rk [N]");
            ((XmlElement)xVer).SetAttribute("report", "Faxk,Rk : " + Math.Round(Faxk, 0) + " resistenza caratteristica a estrazione del connettore [N]");
            // Converted from N to kN with two decimals, matching its UM attribute.
            temp = Math.Round(FaxkRd / 1000, 2);
            s = temp.ToString();
            xVer = XmlDoc.CreateElement("FaxkRd");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "Resistenza caratteristica per superficie di taglio per connettore [kN]");
            ((XmlElement)xVer).SetAttribute("report", "Vrk,tir : " + s + " resistenza a taglio per solo effetto tirante/fune [kN]");
            ((XmlElement)xVer).SetAttribute("UM", "kN");
            temp = Math.Round(fh1k1_0, 1);
            s = temp.ToString() ?? "";
            xVer = XmlDoc.CreateElement("fhk_1_alfa");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("conn_num", connettore.numero.ToString());
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno " + trave1.nome + " adottato nel calcolo Fvrk [N]");
            ((XmlElement)xVer).SetAttribute("report", "fhk,1,alfa : " + s + " resistenza a rifollamento lato legno [N]");
            ((XmlElement)xVer).SetAttribute("UM", "kN");
            temp = Math.Round(fh1k1_0, 1);
            s = temp.ToString() ?? "";
            xVer = XmlDoc.CreateElement("fhk_2_alfa");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("conn_num", connettore.numero.ToString());
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno " + trave2.nome + " adottato nel calcolo Fvrk [N]");
            ((XmlElement)xVer).SetAttribute("report", "fhk,2,alfa : " + s + " resistenza a rifollamento lato legno [N]");
            ((XmlElement)xVer).SetAttribute("UM", "kN");
            // Thicknesses are always reported for member 1. t2 and t3 are reported only when
            // positive, so a single-plane joint has no t3 element.
            s = t1.ToString();
            xVer = XmlDoc.CreateElement("t1");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "spessore trave 1 [mm]");
            ((XmlElement)xVer).SetAttribute("report", "t1 : " + t1 + " spessore trave 1 [mm]");
            if (t2 > 0)
            {
                s = t2.ToString();
                xVer = XmlDoc.CreateElement("t2");
                xVerifica.AppendChild(xVer);
                xVer.InnerText = s;
                ((XmlElement)xVer).SetAttribute("valore", s);
                ((XmlElement)xVer).SetAttribute("descrizione", "spessore trave 2 [mm]");
                ((XmlElement)xVer).SetAttribute("report", "t2 : " + t2 + " spessore trave 2 [mm]");
            }

            if (t3 > 0)
            {
                s = t3.ToString();
                xVer = XmlDoc.CreateElement("t3");
                xVerifica.AppendChild(xVer);
                xVer.InnerText = s;
                ((XmlElement)xVer).SetAttribute("valore", s);
                ((XmlElement)xVer).SetAttribute("descrizione", "spessore trave 3 [mm]");
                ((XmlElement)xVer).SetAttribute("report", "t3 : " + t3 + " spessore trave 3 [mm]");
            }

            counter = 0;
            // Each entry is a pair of mode label and value rounded to two decimals, in evaluation
            // order. It is later both emitted as Rd_calcolo elements and copied to the connector.
            var Joh_dett_calcolo = new List<string[]>();
            counter = 0;
            string modoCollasso = "";
            // tipo 5 uses timber shear strength × heff × beff as a candidate. Example: 4 × 100 ×
            // 20 = 8000 N. This value seeds the minimum with mode "tag" and forces one shear
            // surface. Its label is k, still empty at this point, and the timber modes below can
            // still undercut it.
            if (connettore.tipo == 5)
            {
                FvRd = new double[7];
                Fv1 = trave1_legno.fvk * connettore.barra_incollata_heff * connettore.barra_incollata_beff;
                FvRd[counter++] = Fv1;
                Joh_dett_calcolo.Add(new string[] { k, Math.Round(Fv1, 2).ToString() });
                FvRd1 = Fv1;
                num_superfici = 1;
                modoCollasso = "tag";
            }

            // Single-plane layout: six modes, each compared against the running minimum, so the
            // smallest value and its label win. A tie keeps the earlier mode because the
            // comparison is strict.
            if (t3 == 0)
            {
                k = "A-I";
                // Member 1 alone bears along its full thickness. Example: 20 × 40 × 8 = 6400 N.
                Fv1 = fh1k_alfa * t1 * d;
                FvRd[counter++] = Fv1;
                Joh_dett_calcolo.Add(new string[] { "A-I", Math.Round(Fv1, 2).ToString() });
                // The first mode seeds the minimum unless tipo 5 already did. Without this, the
                // strict less-than test against 0 would never pick up a positive value.
                if (FvRd1 == 0)
                {
                    FvRd1 = Fv1;
                    modoCollasso = "A-I";
                }

                if (Fv1 < FvRd1)
                {
                    modoCollasso = "A-I";
                    FvRd1 = Fv1;
                }

                k = "B-I";
                // The same embedment-only case for member 2, using its own strength and thickness.
                Fv1 = fh2k_alfa * t2 * d;
                FvRd[counter++] = Fv1;
                Joh_dett_calcolo.Add(new string[] { "B-I", Math.Round(Fv1, 2).ToString() });
                if (Fv1 < FvRd1)
                {
                    modoCollasso = "B-I";
                    FvRd1 = Fv1;
                }

                k = "C-I";
                // Both members yield in embedment with the pin rotating rigidly. Example: beta = 1
                // and t2 = t1 give bbb = 3, kkk = 1 and aaa = 2, so sqrt(8) − 2 ≈ 0.828. Times kf
                // = fh·t1·d/2, that is about 0.414·fh·t1·d. The trailing FaxkRd term is multiplied
                // by zero, so any axial contribution enters only in the effetto_tirante block.
                kf = fh1k_alfa * t1 * d / (1 + beta);
                bbb = 1 + t2 / t1 + Math.Pow(t2 / t1, 2);
                kkk = Math.Pow(beta, 3) * Math.Pow(t2 / t1, 2);
                aaa = beta * (1 + t2 / t1);
                Fv1 = kf * (Math.Sqrt(beta + 2 * beta * beta * bbb + kkk) - aaa) + 0 * FaxkRd / 4;
                FvRd[counter++] = Fv1;
                Joh_dett_calcolo.Add(new string[] { k, Math.Round(Fv1, 2).ToString() });
                if (Fv1 < FvRd1)
                {
                    modoCollasso = k;
                    FvRd1 = Fv1;
                }

                k = "D-II";
                // One plastic hinge with member 1 embedment. The result rises with Myk and falls
                // as t1 grows, and it is increased by the 1.05 factor.
                kf = fh1k_alfa * t1 * d / (2 + beta); aaa = 4 * beta * (2 + beta) * Myk;
                kkk = fh1k_alfa * d * t1 * t1; bbb = 2 * beta * (1 + beta);
                Fv1 = 1.05 * kf * (Math.Sqrt(bbb + aaa / kkk) - beta) + 0 * FaxkRd / 4;
                FvRd[counter++] = Fv1;
                Joh_dett_calcolo.Add(new string[] { k, Math.Round(Fv1, 2).ToString() });
                if (Fv1 < FvRd1)
                {
                    modoCollasso = k;
                    FvRd1 = Fv1;
                }

                k = "E-II";
                // The one-hinge pattern built on t2, with the beta weighting written as 1 +
                // 2·beta. It still uses fh1k_alfa as in the code.
                kf = fh1k_alfa * t2 * d / (1 + 2 * beta); aaa = 4 * beta * (1 + 2 * beta) * Myk;
                kkk = fh1k_alfa * d * t2 * t2; bbb = 2 * beta * beta * (1 + beta);
                Fv1 = 1.05 * kf * (Math.Sqrt(bbb + aaa / kkk) - beta) + 0 * FaxkRd / 4;
                FvRd[counter++] = Fv1;
                Joh_dett_calcolo.Add(new string[] { k, Math.Round(Fv1, 2).ToString() });
                if (Fv1 < FvRd1)
                {
                    modoCollasso = k;
                    FvRd1 = Fv1;
                }

                // Two plastic hinges: the result does not depend on thickness. Example: beta = 1
                // makes kf = 1; with Myk = 20000, fh = 20 and d = 8, sqrt(6 400 000) ≈ 2529.8, and
                // × 1.15 ≈ 2909 N.
                k = "F-III"; kf = 2 * beta / (1 + beta);
                aaa = 2 * Myk * fh1k_alfa * d;
                Fv1 = 1.15 * Math.Sqrt(kf) * Math.Sqrt(aaa) + 0 * FaxkRd / 4;
                FvRd[counter++] = Fv1;
                Joh_dett_calcolo.Add(new string[] { k, Math.Round(Fv1, 2).ToString() });
                if (Fv1 < FvRd1)
                {
                    modoCollasso = k;
                    FvRd1 = Fv1;
                }
            }
            else
            {
                // Three-member layout: four modes per shear plane, using the same minimum-tracking
                // rules. The total is doubled later through num_superfici.
                k = "G-I";
                Fv1 = fh1k_alfa * t1 * d;
                FvRd[counter++] = Fv1;
                Joh_dett_calcolo.Add(new string[] { k, Math.Round(Fv1, 2).ToString() });
                if (FvRd1 == 0)
                {
                    FvRd1 = Fv1;
                    modoCollasso = "G-I";
                }

                if (Fv1 < FvRd1)
                {
                    modoCollasso = k; FvRd1 = Fv1;
                }

                k = "H-I";
                // The middle member is shared by two planes, so each plane gets half of its
                // embedment. Example: 0.5 × 20 × 60 × 8 = 4800 N.
                Fv1 = 0.5 * fh2k_alfa * t2 * d;
                FvRd[counter++] = Fv1;
                Joh_dett_calcolo.Add(new string[] { k, Math.Round(Fv1, 2).ToString() });
                if (Fv1 < FvRd1)
                {
                    modoCollasso = k; FvRd1 = Fv1;
                }

                k = "J-II";
                // Same one-hinge formula on t1 as the single-plane D-II mode.
                kf = fh1k_alfa * t1 * d / (2 + beta);
                bbb = 2 * beta * (1 + beta);
                aaa = 4 * beta * (2 + beta) * Myk;
                kkk = fh1k_alfa * d * t1 * t1;
                Fv1 = 1.05 * kf * (Math.Sqrt(bbb + aaa / kkk) - beta) + 0 * FaxkRd / 4;
                FvRd[counter++] = Fv1;
                Joh_dett_calcolo.Add(new string[] { k, Math.Round(Fv1, 2).ToString() });
                if (Fv1 < FvRd1)
                {
                    modoCollasso = k;
                    FvRd1 = Fv1;
                }

                k = "K-III";
                // Same two-hinge formula as the single-plane F-III mode.
                kf = 2 * beta / (1 + beta);
                aaa = 2 * Myk * fh1k_alfa * d;
                Fv1 = 1.15 * Math.Sqrt(kf) * Math.Sqrt(aaa) + 0 * FaxkRd / 4;
                FvRd[counter++] = Fv1;
                Joh_dett_calcolo.Add(new string[] { k, Math.Round(Fv1, 2).ToString() });
                if (Fv1 < FvRd1)
                {
                    modoCollasso = k;
                    FvRd1 = Fv1;
                }
            }

            // The axial contribution is added only when effetto_tirante is 1. It is capped both by
            // a quarter of Faxk and by a fraction of the governing value. Example: tipo 0 with a
            // washer, Faxk = 4000 and FvRd1 = 3000 give min(1000, 750) = 750, so the total is
            // 3750.
            if (connettore.effetto_tirante == 1)
            {
                switch (connettore.tipo)
                {
                    case 0:
                        FaxkRd = Math.Min(Faxk / 4, 0.25 * FvRd1);
                        if (connettore.rondella.esiste == 0) FaxkRd = 0;
                        break;
                    case 4:
                        FaxkRd = Math.Min(Faxk / 4, 0.25 * FvRd1);
                        if (connettore.rondella.esiste == 0) FaxkRd = 0;
                        break;
                    case 1:
                        if (connettore.chiodo_tipo == 0 || connettore.chiodo_tipo == 1) FaxkRd = Math.Min(Faxk / 4, 0.15 * FvRd1);
                        if (connettore.chiodo_tipo == 2) FaxkRd = Math.Min(Faxk / 4, 0.5 * FvRd1);
                        break;
                    case 2:
                        FaxkRd = Math.Min(Faxk / 4, FvRd1);
                        break;
                    case 3:
                        FaxkRd = 0 * Faxk;
                        break;
                    case 5:
                        FaxkRd = 0 * Faxk;
                        break;
                    case 6:
                        FaxkRd = Math.Min(Faxk / 4, 0.5 * FvRd1);
                        break;
                    default:
                        FaxkRd = 0;
                        break;
                }

                // Embedment-only modes (label ending in "I" alone, or "tag") get no axial
                // contribution. Only hinge modes, whose labels contain "II", keep it.
                if (!modoCollasso.Contains("II") && !modoCollasso.Contains("III")) FaxkRd = 0; // solo se è II e III è efficace - prendo le scritte II e III
                FvRd1 = FvRd1 + FaxkRd;
            }

            // Holds the contribution actually added, or zero when effetto_tirante is not 1.
            connettore.Vrk_fune = FaxkRd;
            // Fv1 now carries the governing per-plane value used for the whole-connector figure
            // below.
            Fv1 = FvRd1;
            s = Faxk.ToString() + "*";
            xVer = XmlDoc.CreateElement("FaxkRd");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "Faxk,Rd [N]");
            ((XmlElement)xVer).SetAttribute("report", "Faxk,Rd : " + Math.Round(Faxk, 0) + " resistenza di progetto a estrazione del connettore [N]");
            temp = Math.Round(fh1k1_0, 1);
            s = temp.ToString() ?? "";
            xVer = XmlDoc.CreateElement("fhk_1_alfa");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("conn_num", connettore.numero.ToString());
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno " + trave1.nome + " adottato nel calcolo Fvrk [N]");
            ((XmlElement)xVer).SetAttribute("report", "fhk,alfa : " + s + " resistenza a rifollamento lato legno [N]");
            ((XmlElement)xVer).SetAttribute("UM", "kN");
            temp = Math.Round(fh1k1_0, 1);
            s = temp.ToString() ?? "";
            xVer = XmlDoc.CreateElement("fhk_2_alfa");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("conn_num", connettore.numero.ToString());
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "Resistenza caratteristica a rifollamento legno " + trave2.nome + " adottato nel calcolo Fvrk [N]");
            ((XmlElement)xVer).SetAttribute("report", "fhk,alfa : " + s + " resistenza a rifollamento lato legno [N]");
            ((XmlElement)xVer).SetAttribute("UM", "kN");
            // FvRk1 is the governing value for one shear plane. FvRk multiplies it by the plane
            // count. Example: 2909 × 2 = 5818 N.
            temp = Math.Round(FvRd1, dig);
            s = temp.ToString();
            xVer = XmlDoc.CreateElement("FvRk1");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "Resistenza caratteristica per superficie di taglio per connettore [N]");
            ((XmlElement)xVer).SetAttribute("report", "Fv,Rk,1 : " + s + " Resistenza caratteristica per superficie di taglio per connettore [N]");
            ((XmlElement)xVer).SetAttribute("UM", "N");
            temp = Math.Round(Fv1 * num_superfici, dig);
            s = temp.ToString();
            xVer = XmlDoc.CreateElement("FvRk");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "Resistenza caratteristica a taglio per connettore [N]");
            ((XmlElement)xVer).SetAttribute("report", "FvRk : " + s + " Resistenza caratteristica a taglio per connettore [N]");
            ((XmlElement)xVer).SetAttribute("UM", "N");
            if (num_superfici > 1) counter += 6;
            s = modoCollasso;
            xVer = XmlDoc.CreateElement("modo");
            xVerifica.AppendChild(xVer);
            xVer.InnerText = s;
            ((XmlElement)xVer).SetAttribute("valore", s);
            ((XmlElement)xVer).SetAttribute("descrizione", "meccanismo (modo) per cui si ha il minimo valore di resistenza");
            ((XmlElement)xVer).SetAttribute("report", "modo,min : " + s + " ");
            // Every evaluated mode is listed, not only the governing one, so the report can show
            // the full comparison.
            foreach (var ele in Joh_dett_calcolo)
            {
                s = ele[0] + " : " + ele[1] + " N";
                xVer = XmlDoc.CreateElement("Rd_calcolo");
                xVerifica.AppendChild(xVer);
                xVer.InnerText = s;
                ((XmlElement)xVer).SetAttribute("valore", s);
                ((XmlElement)xVer).SetAttribute("descrizione", "valore caratteristico per modalità di collasso " + ele[0]);
                ((XmlElement)xVer).SetAttribute("report", s + " ");
            }

            // Non-positive thicknesses zero the result before it is stored. A negative t3 is
            // covered after the override below.
            if (t1 <= 0 && t2 <= 0) FvRd1 = 0;
            if (t1 < 0 || t2 < 0) FvRd1 = 0;
            connettore.FvRk_rifollam_piastra = -1;
            // The stored result is the per-plane value times the plane count, rounded to two
            // decimals.
            connettore.FvRk = FvRd1 * num_superfici;
            connettore.modo_collasso = modoCollasso;
            connettore.FvRk = Math.Round(connettore.FvRk, 2);
            // When the connector tipo appears in opt_Respl and a positive Vrk_espl exists, that
            // value replaces the computed resistance and the mode becomes "espl.".
            if ((connettore.opt_Respl.Contains(connettore.tipo.ToString()) && connettore.Vrk_espl > 0))
            {
                connettore.FvRk = connettore.Vrk_espl;
                connettore.modo_collasso = "espl.";
            }

            if (t1 < 0 || t2 < 0 || t3 < 0) connettore.FvRk = 0;
            connettore.num_superfici = num_superfici;
            // The ductility check uses the thinner of t1 and a positive t2. Example: t1 = 40 and
            // t2 = 30 give 30, and with d = 8 the ratio is 3.75.
            parz = t1;
            if ((t2 > 0 && t2 < t1)) parz = t2;
            XmlNode xVerDuttConn = unione.XmlDoc.CreateElement("verifica_duttilita_connettore");
            unione.xData.AppendChild(xVerDuttConn);
            ((XmlElement)xVerDuttConn).SetAttribute("numero", connettore.numero.ToString());
            ((XmlElement)xVerDuttConn).SetAttribute("descrizione", connettore.descrizione);
            ((XmlElement)xVerDuttConn).SetAttribute("duttilita_t_membr", Math.Round(parz, 1)
           .ToString());
            ((XmlElement)xVerDuttConn).SetAttribute("duttilita_Joh_modo_collasso", modoCollasso);
            parz = parz / d;
            ((XmlElement)xVerDuttConn).SetAttribute("duttilita_tm_db", Math.Round(parz, 1).ToString());
            // Classes apply only when d ≤ 12: a ratio of 10 or more is DUTTILE, 8 or more is DUTT.
            // RID., and below 8 a hinge mode (suffix II or III) gives "DUTT. RID.*". Anything else
            // stays NON DISSIPATIVA. Example: a ratio of 3.75 with mode "D-II" gives "DUTT.
            // RID.*".
            k = "NON DISSIPATIVA";
            connettore.duttilita = 0;
            if (parz >= 8 && d <= 12) k = "DUTT. RID.";
            if (parz >= 10 && d <= 12) k = "DUTTILE";
            if (parz < 8 && d <= 12)
            {
                string[] aa = modoCollasso.Split('-');
                if ((aa.Length) > 1) if (aa[1] == "II" || aa[1] == "III") k = "DUTT. RID.*";
            }

            // The checks run in this order so that any "RID" label ends at 1, "DUTTILE" at 2, and
            // everything else stays 0.
            if (k.StartsWith("DUTT")) connettore.duttilita = 2;
            if (k.Contains("RID")) connettore.duttilita = 1;
            // -1 means no requirement. When one exists and is not met, the message explains the
            // cause, rebuilding the thickness as ratio × d. It is posted only for connectors whose
            // esiste is 1.
            if (unione.duttilita_richiesta > -1 && connettore.duttilita < unione.duttilita_richiesta)
            {
                s = connettore.nome + " (" + connettore.descrizione + ") : " + k;
                if (unione.duttilita_richiesta == 2 && parz < 10) s = s + "\n rapporto spess,legno / d,connn  = " + Math.Round(parz * d, 2) + "/" + d + " = " + Math.Round(parz, 2) + " < 10";
                if (unione.duttilita_richiesta == 1 && parz < 8 && k.Contains("*") == false) s = s + "\n rapporto spess,legno / d,connn  = " + Math.Round(parz * d, 2) + "/" + d + " = " + Math.Round(parz, 2) + " < 8";
                if (unione.duttilita_richiesta == 1 && k.Contains("*") == true) s = s + "\n rapporto spess,legno / d,connn  = " + Math.Round(parz * d, 2) + "/" + d + " = " + Math.Round(parz, 2) + " < 8 e modo di rottura non duttile";
                if (d > 12) s = s + "\n d,connn  = " + d + " > 12 mm";
                if (connettore.esiste == 1) unione.xml_add_msg_marked(s + "\n--------------------------------\n", "verifiche_duttilita", "Verifiche duttilità", "verifica", true);
            }

            parz = 0;
            // Kser is taken from member 1's timber and member 2's density. The rotational
            // stiffness is Kser × foratura.W2, reported divided by 10^6. Example: 2000 × 1 000 000
            // gives 2000, and krot_slu, at two thirds, gives 1333.
            parz = connettore.Kser(trave1.legno, trave2.legno.rom);
            temp = Math.Round(parz, 0);
            k = temp.ToString();
            ((XmlElement)xVerDuttConn).SetAttribute("kser", k);
            parz = parz * connettore.foratura.W2;
            temp = Math.Round(parz / 1000000, 0);
            k = temp.ToString();
            ((XmlElement)xVerDuttConn).SetAttribute("krot", k);
            // km takes the full rotational stiffness times the plane count, before the two-thirds
            // reduction below.
            connettore.km = parz * num_superfici;
            parz = 2 * parz / 3;
            temp = Math.Round(parz / 1000000, 0);
            k = temp.ToString();
            ((XmlElement)xVerDuttConn).SetAttribute("krot_slu", k);
            // A new list is made on each call, filled with the same label/value arrays as the
            // report, so earlier results are replaced and not appended to.
            connettore.List_Fvrk_Joh = new List<string[]>();
            foreach (var ele in Joh_dett_calcolo)
            {
                connettore.List_Fvrk_Joh.Add(ele);
            }

            connettore.num_superfici_Joh = num_superfici;
            return xRd;
        }
    }
}
