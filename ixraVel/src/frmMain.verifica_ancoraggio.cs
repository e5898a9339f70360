/*
 * Checks the anchor rods of a base plate against each load combination, writes the resistance
 * figures into the joint's XML data, and lowers the joint's status ratios to the worst result
 * found. It also holds helpers for the component archive, table sizing, timestamps, text
 * encryption and the view toolbar. Both anchor checks first work out the plate's tension
 * resistances once (Ft1RdA, Ft1RdB, Ft1RdC and the contact FcplRd). They then loop over the loads,
 * derive rod tension, shear and their interaction, and keep the lowest resistance/demand ratio per
 * combination, over all combinations, and over seismic ones only. After the loop the joint's
 * stored ratios can only go down, so checking several blocks on one joint leaves the weakest
 * result. The two AES helpers work as a pair: bytes from the encrypt helper decrypt only with the
 * same key and IV.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using sF = System.Windows.Forms;
using sD = System.Drawing;
using ixraVel.Properties;
using System.Net.Mail;
using System.DirectoryServices;
using System.Security.Cryptography;
using System.Security;
using AxVDProLib5;

namespace ixraVel
{
    public partial class frmMain : sF.Form
    {
        #region code
        #region avvalora archivio
        #region controlli ancoraggio
        //***************************************************************************
        //     verifica ancoraggio
        //***************************************************************************
        // verifica il blocco ancoraggio primitivo disponibile
        private void verifica_ancoraggio(ref clUnione unione, ref clBloccoAncoraggio bloccoAngoraggio, List<clCarico> Carichi, int[] ArrCarichi, ref AxVDPro VD, string extra)
        {
            // Runs the rod check for one block, using the block's counter-plate as the base plate
            // and reordering each load through ArrCarichi. Results go to new XML children of
            // unione.xData and to unione's status fields; nothing is returned. contropiastra must
            // be a clPiastra and tirafondo a clTirafondo, since both are used without a null
            // check.
            string report_detail, msg;
            // Vrd and Nrd stay in newtons. The loop divides them by 1000 whenever it compares them
            // with loads, which are taken in kN.
            double Vrd = 0, Nrd = 0, gMval = 0;
            int status_verifica = 0;
            int status_verifica_n = 0;

            // Holds the six components of the current combination in the order Fx, Fy, Fz, Mx, My,
            // Mz, so ArrCarichi can pick them by index.
            double[] carico = new double[6];
            double fi = 0;
            double Md_tir = 0;

            clTirafondo tirafondo = bloccoAngoraggio.tirafondo as clTirafondo;
            // shear resistance of all the rods and withdrawal resistance of one rod [N]
            Vrd = tirafondo.fdv * bloccoAngoraggio.tirafondi_numero;
            Nrd = tirafondo.FtRd_ader;
            clCarico Carico;
            clPiastra piastra_base = bloccoAngoraggio.contropiastra as clPiastra;
            // --- verifica piastra
            double e1 = piastra_base.dist_a3_e1;
            double e2 = piastra_base.dist_a4_e2;
            double piastra_thick = piastra_base.b;
            double m_tir;
            m_tir = tirafondo.mx;


            // Index 0 of the returned array is the partial factor; indexes 1 and 2 are the
            // effective lengths for pattern A and pattern B. e2 is passed before e1.
            double[] leffData = func_calcola_leff_bullonatura(e2, e1, m_tir, piastra_base.dist_a1_p1, piastra_thick);
            double leffA = leffData[1];
            double leffB = leffData[2];
            double gMclean = leffData[0];
            // momento resistente piastra per leff tipo A
            double WplA = 0.25 * leffA * Math.Pow(piastra_base.s, 2);
            // Worked: leffA=100 and s=10 give WplA=0.25·100·10²=2500; with fy=275 and gammaS=1.1
            // this gives MrdA=625000.
            double MrdA = WplA * piastra_base.acciaio.fy / piastra_base.acciaio.gammaS;
            // momento resistente piastra per leff tipo B
            double WplB = 0.25 * leffB * Math.Pow(piastra_base.s, 2);
            double MrdB = WplB * piastra_base.acciaio.fy / piastra_base.acciaio.gammaS;

            // avvalora
            XmlNode xDataChild = unione.XmlDoc.CreateElement("verifica_base_ancoraggio");
            // Both children are appended to unione.xData on every call, so repeated calls add new
            // elements instead of replacing earlier ones.
            XmlNode xDataChildPiastra = unione.XmlDoc.CreateElement("verifica_piatto_base");
            unione.xData.AppendChild(xDataChild);
            unione.xData.AppendChild(xDataChildPiastra);
            ((XmlElement)xDataChild).SetAttribute("descrizione", "");
            ((XmlElement)xDataChild).SetAttribute("numero", bloccoAngoraggio.numero.ToString());

            // One element serves all combinations. Each pass of the loop overwrites its
            // attributes, so after the loop they hold the values of the last combination.
            XmlNode xVerifica = unione.XmlDoc.CreateElement("verifica");
            XmlNode xVerifica_n = unione.XmlDoc.CreateElement("verifica");

            ((XmlElement)xDataChild).SetAttribute("WplA", Math.Round(WplA, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("MrdA", Math.Round(MrdA, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("leffA", Math.Round(leffA, 0).ToString());

            // A lookup result of 0 falls back to the nominal rod diameter d.
            double d_AC_vite = func_d_AC_vite(tirafondo.d);
            if (d_AC_vite == 0)
            {
                d_AC_vite = tirafondo.d;
            }
            // u is e1 capped at 1.25·m; e.g. e1=40 and m=30 give u=min(40, 37.5)=37.5.
            double u = Math.Min(e1, 1.25 * m_tir);
            double mm_Ft1RdA = 8 * u - 2 * d_AC_vite / 4;
            // Worked: with u=37.5, m=30 and d=20 the numerator factor is 300−10=290 and the
            // denominator is 2250−337.5=1912.5, so Ft1RdA≈0.152·MrdA before the halving on the
            // next line.
            double Ft1RdA = (mm_Ft1RdA * MrdA) / (2 * m_tir * u - d_AC_vite * (m_tir + u) / 4);//(13)
            Ft1RdA = Ft1RdA / 2;
            ((XmlElement)xDataChild).SetAttribute("Ft1RdA", Math.Round(Ft1RdA, 0).ToString());

            // Only the rods counted along X enter here. Multiplying that count by fbd gives the
            // rod-side resistance Ft1RdC.
            int numero_bulloni = bloccoAngoraggio.tirafondi_numero_X;


            double Ft1RdC = numero_bulloni * tirafondo.fbd;
            ((XmlElement)xDataChild).SetAttribute("Ft1RdC", Math.Round(Ft1RdC, 0).ToString());

            ((XmlElement)xDataChild).SetAttribute("WplB", Math.Round(WplB, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("MrdB", Math.Round(MrdB, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("leffB", Math.Round(leffB, 0).ToString());
            // Ft1RdB = (2·MrdB + u·Ft1RdC)/(m+u), so Ft1RdC must already be computed.
            double Ft1RdB = (2 * MrdB + u * Ft1RdC) / (m_tir + u);
            ((XmlElement)xDataChild).SetAttribute("Ft1RdB", Math.Round(Ft1RdB, 0).ToString());
            // The governing plate resistance is the smallest of the three; e.g. A=120, B=90 and
            // C=150 give 90.
            double FtplRdx = Math.Min(Ft1RdA, Ft1RdB);
            FtplRdx = Math.Min(FtplRdx, Ft1RdC);
            ((XmlElement)xDataChild).SetAttribute("FtplRdx", Math.Round(FtplRdx, 0).ToString());

            // contatto
            double fjd = tirafondo.fjd;
            // Contact resistance is the rod area Ac times the bearing strength fjd.
            double FcplRd = tirafondo.Ac * fjd;

            ((XmlElement)xDataChild).SetAttribute("fjd", Math.Round(fjd, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("FcplRd", Math.Round(FcplRd, 0).ToString());

            ((XmlElement)xDataChild).SetAttribute("FcplRd", Math.Round(FcplRd, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("FcfcRdx", Math.Round(bloccoAngoraggio.FcfcRdx, 0).ToString());

            // 999 means "no demand". Any real ratio below it replaces it through Math.Min, and a
            // ratio left at 999 means no check governed.
            double mminstatus = 999;
            double mmStatus = 999;
            double mmStatusOfAll = 999;

            double mmStatus_sisma = 999;
            msg = "";
            // With an empty load list all three minima stay at 999, and the joint's status after
            // the loop is set against those values.
            foreach (clCarico cr in Carichi)
            {
                mminstatus = 999;
                // Any combination of type 2 marks the whole joint as seismic. The flag is set here
                // but never cleared.
                if (cr.combinazione_tipo == 2)
                {
                    unione.sisma = 1;
                }
                carico[0] = cr.Fx;
                carico[1] = cr.Fy;
                carico[2] = cr.Fz;
                carico[3] = cr.Mx;
                carico[4] = cr.My;
                carico[5] = cr.Mz;
                Carico = new clCarico();
                // Reorders the components: Carico.Fx takes carico[ArrCarichi[0]] and so on. For
                // example, {1,0,2,4,3,5} swaps Fx with Fy and Mx with My. Every entry must be 0 to
                // 5, and the array needs at least six entries.
                Carico.Fx = carico[ArrCarichi[0]];
                Carico.Fy = carico[ArrCarichi[1]];
                Carico.Fz = carico[ArrCarichi[2]];
                Carico.Mx = carico[ArrCarichi[3]];
                Carico.My = carico[ArrCarichi[4]];
                Carico.Mz = carico[ArrCarichi[5]];



                // Resultant horizontal shear on the whole group; e.g. Fx=3 and Fy=4 give Fv=5.
                double Fv = Math.Sqrt(Carico.Fy * Carico.Fy + Carico.Fx * Carico.Fx);
                double a_val = 0;
                double Nsdmax = 0;
                double Ms_mx = 0;

                // a_val is 0, so Md_tir equals My here.
                Md_tir = Carico.My + Carico.Fx * a_val / 1000;
                // When only one rod lies along X, Md_tir is set to zero, so only Mx is passed to
                // calcola_Fmax_Mom as a nonzero moment.
                if (bloccoAngoraggio.tirafondi_numero_X == 1) // controllo
                {
                    Md_tir = 0;
                }
                // Only tensile Fz counts, shared equally among all rods; e.g. Fz=100 over 4 rods
                // gives 25. Zero or compressive Fz leaves Nsdmax at 0.
                if (Carico.Fz > 0)
                {
                    Nsdmax = Carico.Fz / bloccoAngoraggio.tirafondi_numero;
                }
                Ms_mx = bloccoAngoraggio.calcola_Fmax_Mom(Carico.Mx, Md_tir, 0, 0);

                // The moment share from calcola_Fmax_Mom is added only when at least one of the
                // two moments is nonzero.
                if (Carico.Mx != 0 || Md_tir != 0)
                {
                    Nsdmax += Ms_mx;
                }

                ((XmlElement)xVerifica).SetAttribute("Vsdtir", Math.Round(Fv / bloccoAngoraggio.tirafondi_numero, 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("Vrdtir", Math.Round(Vrd / (1000 * bloccoAngoraggio.tirafondi_numero), 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("Nsdmax", Math.Round(Nsdmax, 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("Nrdestr", Math.Round(Nrd / 1000, 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("Nrdtir", Math.Round(tirafondo.fdN / 1000, 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("comb_n", cr.numero.ToString());
                ((XmlElement)xVerifica).SetAttribute("tipo_comb", cr.combinazione_tipi[cr.combinazione_tipo]);
                ((XmlElement)xVerifica).SetAttribute("gM", gMval.ToString());

                msg += "Verifica tirafondi  : \n";
                report_detail = "NON VERIFICA";

                // status_verifica_n starts at 1, and each of the three checks below can clear it.
                // It ends at 1 only when tension, shear and interaction all pass.
                status_verifica_n = 1;
                // The governing tension resistance is the smaller of the rod strength fdN and the
                // bond withdrawal Nrd, both in kN. The check needs a strict margin, so equality
                // fails.
                if (Math.Min((tirafondo.fdN / 1000), (Nrd / 1000)) > Nsdmax)
                {
                    report_detail = "VERIFICA";
                }
                else
                    status_verifica_n = 0;

                // Resistance over demand, e.g. 50/25=2.0. When Nsdmax is 0 the division gives
                // infinity, which the next line replaces with 999.
                mmStatus = Math.Min((tirafondo.fdN / 1000), (Nrd / 1000)) / Nsdmax;
                if (Nsdmax == 0) mmStatus = 999;

                mminstatus = Math.Min(mminstatus, mmStatus);
                msg += "Fdmax, tir = " + Math.Round(Nsdmax, 2).ToString() + " kN" + "    :   sforzo normale massimo di trazione nel tirafondo \n";
                msg += "Trd,tir = " + Math.Round(Nrd / 1000, 2).ToString() + " kN" + "    :   resistenza di ancoraggio di progetto del singolo tirafondo \n";
                msg += "FrdN,tir = " + Math.Round(tirafondo.fdN / 1000, 2).ToString() + " kN" + "    :   resistenza di progetto a trazione del singolo tirafondo \n";
                msg += "FrdN,tir = " + Math.Round(tirafondo.fdN / 1000, 2).ToString() + " kN" + "    :   resistenza di progetto a trazione del singolo tirafondo \n";
                msg += "status verifica trazione: " + report_detail + "\n\n";

                report_detail = "NON VERIFICA";
                msg += "Vd,tir = " + Math.Round(Fv, 2).ToString() + " kN" + "    :   sollecitazione di progetto a taglio nei tirafondi \n";
                msg += "Vrd,tir = " + Math.Round(Vrd / 1000, 2).ToString() + " kN" + "    :   resistenza di progetto a taglio nei tirafondi [" + Math.Round(tirafondo.fdv / 1000, 1).ToString() + "x" + status_verifica.ToString() + "]\n";

                report_detail = "NON VERIFICA";

                // Vrd covers all rods, so it is compared with the total shear Fv and not a per-rod
                // value.
                if ((Vrd / 1000) > Fv)
                {
                    report_detail = "VERIFICA";
                }
                else
                {
                    status_verifica_n = 0;
                }
                msg += "status verifica a taglio : " + report_detail + "\n\n";
                // Shear ratio, e.g. Vrd=40000 N and Fv=10 kN give 4.0.
                mmStatus = (Vrd / (1000 * Fv));
                if (Fv == 0) mmStatus = 999;

                mminstatus = Math.Min(mminstatus, mmStatus);


                report_detail = "NON VERIFICA";
                // Interaction: shear use plus tension use, with 1.4 applied to the tension
                // resistance. Worked: Fv=10 and Vrd=40000 give 0.25; Nsdmax=28 against 50 gives
                // 28/70=0.4; fi=0.65 passes.
                fi = 1000 * Fv / (Vrd);
                fi = fi + Nsdmax / (1.4 * Math.Min((tirafondo.fdN / 1000), (Nrd / 1000)));
                if (fi <= 1)
                {
                    report_detail = "VERIFICA";
                }
                else
                {
                    status_verifica_n = 0;
                }
                // Inverting fi puts it in the same resistance/demand form as the other two ratios,
                // e.g. 1/0.65≈1.54, so all three can be compared with Math.Min.
                mmStatus = 1 / fi;
                if (fi == 0) mmStatus = 999;

                mminstatus = Math.Min(mminstatus, mmStatus);

                msg += "verifica a taglio e trazione : " + report_detail + " - coeff. " + Math.Round(fi, 2).ToString() + " (cVN)\n";
                msg += "\n ------------------------------------------ \n";
                report_detail = "NON VERIFICA";
                if (status_verifica_n == 1)
                {
                    report_detail = "VERIFICA";
                }
                ((XmlElement)xVerifica).SetAttribute("cVN", Math.Round(fi, 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("status", report_detail);

                // mminstatus is the worst ratio of this combination; mmStatusOfAll carries the
                // worst ratio over all combinations.
                mmStatusOfAll = Math.Min(mmStatusOfAll, mminstatus);

                /* status sisma */
                if (cr.combinazione_tipo == 2)
                {
                    // Only type 2 combinations feed the seismic minimum, so it stays at 999 when
                    // there are none.
                    mmStatus_sisma = Math.Min(mminstatus, mmStatus_sisma);
                }
            }

            // The stored ratio is floored at -1 and then lowered to this block's minimum; e.g.
            // stored 1.8 and block 1.2 give 1.2. A block can lower the joint's value but never
            // raise it.
            fi = Math.Max(-1, unione.status_verifica_csic);
            unione.status_verifica_csic = Math.Min(fi, mmStatusOfAll);
            fi = Math.Max(-1, unione.status_verifica_csic_sism);
            unione.status_verifica_csic_sism = Math.Min(fi, mmStatus_sisma);
            // The overstrength flag stays 1 unless the joint is seismic, Norma is 2, gRd exceeds
            // 1, and the seismic ratio is above gRd.
            unione.status_verifica_sovrres = 1;
            if (unione.sisma == 1 && unione.gRd > 1 && unione.gRd < unione.status_verifica_csic_sism && unione.Norma == 2)
            {
                unione.status_verifica_sovrres = 0;
            }
            // The structural flag is cleared whenever the overall ratio is below 1.
            unione.status_verifica_str = 1;
            if (unione.status_verifica_csic < 1.0)
                unione.status_verifica_str = 0;

            // Called last, with the counter-plate thickness s, after every check has read the
            // rod's values.
            tirafondo.cmax(bloccoAngoraggio.contropiastra.s);
        }
        /// <summary>
        /// Same check as verifica_ancoraggio, with these differences: loads are used without
        /// reordering, and a supplied piastra_base replaces the counter-plate. A missing rod or
        /// plate is reported in the returned list instead of failing, and the XML children carry
        /// "_full" names. An empty list means the check ran to the end.
        /// </summary>
        private List<string> verifica_ancoraggio_e_piatto_base(ref clUnione unione, ref clBloccoAncoraggio bloccoAngoraggio, ref clPiastra piastra_base, ref clAstaCA astaCA, ref AnchorData AnchorData, List<clCarico> Carichi, string extra)
        {
            List<string> ret = new List<string>();
            string report_detail, msg;
            double Vrd = 0, Nrd = 0, gMval = 0;
            int status_verifica = 0;
            int status_verifica_n = 0;

            double fi = 0;
            double Md_tir = 0;

            clTirafondo tirafondo = bloccoAngoraggio.tirafondo as clTirafondo;
            // Both early returns leave unione and its XML data unchanged.
            if (tirafondo == null)
            {
                ret.Add("Tirafondo non definito");
                return ret;
            }
            // shear resistance of all the rods and withdrawal resistance of one rod [N]
            Vrd = tirafondo.fdv * bloccoAngoraggio.tirafondi_numero;
            Nrd = tirafondo.FtRd_ader;
            clPiastra piastra = bloccoAngoraggio.contropiastra as clPiastra;
            // A non-null piastra_base takes priority over the block's contropiastra.
            if (piastra_base != null)
            {
                piastra = piastra_base;
            }
            if (piastra == null)
            {
                ret.Add("Piastra di base non definita");
                return ret;
            }

            clAstaCA asta = astaCA;
            // Without a concrete member, a new clAstaCA is built from the rod's concrete class and
            // fck.
            if (astaCA == null)
            {
                asta = new clAstaCA();
                asta.cls_classe = tirafondo.cls_classe;
                asta.cls_fck = tirafondo.fck;
            }
            clCarico Carico;
            // --- verifica piastra
            double e1 = piastra.dist_a3_e1;
            double e2 = piastra.dist_a4_e2;
            double piastra_thick = piastra.b;
            double m_tir;
            m_tir = tirafondo.mx;


            // Same layout as in verifica_ancoraggio: the partial factor at index 0, leffA at 1 and
            // leffB at 2.
            double[] leffData = func_calcola_leff_bullonatura(e2, e1, m_tir, piastra.dist_a1_p1, piastra_thick);
            double leffA = leffData[1];
            double leffB = leffData[2];
            double gMclean = leffData[0];
            // momento resistente piastra per leff tipo A
            double WplA = 0.25 * leffA * Math.Pow(piastra.s, 2);
            double MrdA = WplA * piastra.acciaio.fy / piastra.acciaio.gammaS;
            // momento resistente piastra per leff tipo B
            double WplB = 0.25 * leffB * Math.Pow(piastra.s, 2);
            double MrdB = WplB * piastra.acciaio.fy / piastra.acciaio.gammaS;

            // avvalora
            XmlNode xDataChild = unione.XmlDoc.CreateElement("verifica_ancoraggio_full");
            XmlNode xDataChildPiastra = unione.XmlDoc.CreateElement("verifica_piatto_base_full");
            unione.xData.AppendChild(xDataChild);
            unione.xData.AppendChild(xDataChildPiastra);
            ((XmlElement)xDataChild).SetAttribute("descrizione", "");
            ((XmlElement)xDataChild).SetAttribute("numero", bloccoAngoraggio.numero.ToString());

            XmlNode xVerifica = unione.XmlDoc.CreateElement("verifica");
            XmlNode xVerifica_n = unione.XmlDoc.CreateElement("verifica");

            ((XmlElement)xDataChild).SetAttribute("WplA", Math.Round(WplA, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("MrdA", Math.Round(MrdA, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("leffA", Math.Round(leffA, 0).ToString());

            // A lookup result of 0 falls back to the nominal rod diameter.
            double d_AC_vite = func_d_AC_vite(tirafondo.d);
            if (d_AC_vite == 0)
            {
                d_AC_vite = tirafondo.d;
            }
            double u = Math.Min(e1, 1.25 * m_tir);
            // Same pattern-A formula as verifica_ancoraggio; u is e1 capped at 1.25·m.
            double mm_Ft1RdA = 8 * u - 2 * d_AC_vite / 4;
            double Ft1RdA = (mm_Ft1RdA * MrdA) / (2 * m_tir * u - d_AC_vite * (m_tir + u) / 4);//(13)
            Ft1RdA = Ft1RdA / 2;
            ((XmlElement)xDataChild).SetAttribute("Ft1RdA", Math.Round(Ft1RdA, 0).ToString());

            int numero_bulloni = bloccoAngoraggio.tirafondi_numero_X;


            double Ft1RdC = numero_bulloni * tirafondo.fbd;
            ((XmlElement)xDataChild).SetAttribute("Ft1RdC", Math.Round(Ft1RdC, 0).ToString());

            ((XmlElement)xDataChild).SetAttribute("WplB", Math.Round(WplB, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("MrdB", Math.Round(MrdB, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("leffB", Math.Round(leffB, 0).ToString());
            double Ft1RdB = (2 * MrdB + u * Ft1RdC) / (m_tir + u);
            ((XmlElement)xDataChild).SetAttribute("Ft1RdB", Math.Round(Ft1RdB, 0).ToString());
            double FtplRdx = Math.Min(Ft1RdA, Ft1RdB);
            FtplRdx = Math.Min(FtplRdx, Ft1RdC);
            ((XmlElement)xDataChild).SetAttribute("FtplRdx", Math.Round(FtplRdx, 0).ToString());

            // contatto
            double fjd = tirafondo.fjd;
            double FcplRd = tirafondo.Ac * fjd;

            ((XmlElement)xDataChild).SetAttribute("fjd", Math.Round(fjd, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("FcplRd", Math.Round(FcplRd, 0).ToString());

            ((XmlElement)xDataChild).SetAttribute("FcplRd", Math.Round(FcplRd, 0).ToString());
            ((XmlElement)xDataChild).SetAttribute("FcfcRdx", Math.Round(bloccoAngoraggio.FcfcRdx, 0).ToString());

            double mminstatus = 999;
            double mmStatus = 999;
            double mmStatusOfAll = 999;

            double mmStatus_sisma = 999;
            msg = "";
            // An empty list leaves every minimum at 999 for the status update after the loop.
            foreach (clCarico cr in Carichi)
            {
                mminstatus = 999;
                if (cr.combinazione_tipo == 2)
                {
                    unione.sisma = 1;
                }
                // Each combination is used as it comes, so its Fx to Mz keep their own meaning.
                Carico = cr as clCarico;

                double Fv = Math.Sqrt(Carico.Fy * Carico.Fy + Carico.Fx * Carico.Fx);
                double a_val = 0;
                double Nsdmax = 0;
                double Ms_mx = 0;

                Md_tir = Carico.My + Carico.Fx * a_val / 1000;
                if (bloccoAngoraggio.tirafondi_numero_X == 1) // controllo
                {
                    Md_tir = 0;
                }
                // Only tensile Fz is shared equally among all rods; compression leaves Nsdmax at
                // 0.
                if (Carico.Fz > 0)
                {
                    Nsdmax = Carico.Fz / bloccoAngoraggio.tirafondi_numero;
                }
                Ms_mx = bloccoAngoraggio.calcola_Fmax_Mom(Carico.Mx, Md_tir, 0, 0);

                if (Carico.Mx != 0 || Md_tir != 0)
                {
                    Nsdmax = Nsdmax + Ms_mx;
                }

                ((XmlElement)xVerifica).SetAttribute("Vsdtir", Math.Round(Fv / bloccoAngoraggio.tirafondi_numero, 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("Vrdtir", Math.Round(Vrd / (1000 * bloccoAngoraggio.tirafondi_numero), 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("Nsdmax", Math.Round(Nsdmax, 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("Nrdestr", Math.Round(Nrd / 1000, 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("Nrdtir", Math.Round(tirafondo.fdN / 1000, 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("comb_n", cr.numero.ToString());
                ((XmlElement)xVerifica).SetAttribute("tipo_comb", cr.combinazione_tipi[cr.combinazione_tipo]);
                ((XmlElement)xVerifica).SetAttribute("gM", gMval.ToString());

                msg += "Verifica tirafondi  : \n";
                report_detail = "NON VERIFICA";

                status_verifica_n = 1;
                // Passes only when the smaller of fdN and Nrd, in kN, strictly exceeds Nsdmax.
                if (Math.Min((tirafondo.fdN / 1000), (Nrd / 1000)) > Nsdmax)
                {
                    report_detail = "VERIFICA";
                }
                else
                    status_verifica_n = 0;

                // Zero demand gives infinity here, which the next line replaces with 999.
                mmStatus = Math.Min((tirafondo.fdN / 1000), (Nrd / 1000)) / Nsdmax;
                if (Nsdmax == 0) mmStatus = 999;

                mminstatus = Math.Min(mminstatus, mmStatus);
                msg += "Fdmax, tir = " + Math.Round(Nsdmax, 2).ToString() + " kN" + "    :   sforzo normale massimo di trazione nel tirafondo \n";
                msg += "Trd,tir = " + Math.Round(Nrd / 1000, 2).ToString() + " kN" + "    :   resistenza di ancoraggio di progetto del singolo tirafondo \n";
                msg += "FrdN,tir = " + Math.Round(tirafondo.fdN / 1000, 2).ToString() + " kN" + "    :   resistenza di progetto a trazione del singolo tirafondo \n";
                msg += "FrdN,tir = " + Math.Round(tirafondo.fdN / 1000, 2).ToString() + " kN" + "    :   resistenza di progetto a trazione del singolo tirafondo \n";
                msg += "status verifica trazione: " + report_detail + "\n\n";

                report_detail = "NON VERIFICA";
                msg += "Vd,tir = " + Math.Round(Fv, 2).ToString() + " kN" + "    :   sollecitazione di progetto a taglio nei tirafondi \n";
                msg += "Vrd,tir = " + Math.Round(Vrd / 1000, 2).ToString() + " kN" + "    :   resistenza di progetto a taglio nei tirafondi [" + Math.Round(tirafondo.fdv / 1000, 1).ToString() + "x" + status_verifica.ToString() + "]\n";

                report_detail = "NON VERIFICA";

                // Total shear is compared with the resistance of all rods, in kN.
                if ((Vrd / 1000) > Fv)
                {
                    report_detail = "VERIFICA";
                }
                else
                {
                    status_verifica_n = 0;
                }
                msg += "status verifica a taglio : " + report_detail + "\n\n";
                mmStatus = (Vrd / (1000 * Fv));
                if (Fv == 0) mmStatus = 999;

                mminstatus = Math.Min(mminstatus, mmStatus);


                report_detail = "NON VERIFICA";
                // Same interaction as above: shear use plus tension use with 1.4 on the tension
                // resistance; fi of 1 or less passes.
                fi = 1000 * Fv / (Vrd);
                fi = fi + Nsdmax / (1.4 * Math.Min((tirafondo.fdN / 1000), (Nrd / 1000)));
                if (fi <= 1)
                {
                    report_detail = "VERIFICA";
                }
                else
                {
                    status_verifica_n = 0;
                }
                mmStatus = 1 / fi;
                if (fi == 0) mmStatus = 999;

                mminstatus = Math.Min(mminstatus, mmStatus);

                msg += "verifica a taglio e trazione : " + report_detail + " - coeff. " + Math.Round(fi, 2).ToString() + " (cVN)\n";
                msg += "\n ------------------------------------------ \n";
                report_detail = "NON VERIFICA";
                if (status_verifica_n == 1)
                {
                    report_detail = "VERIFICA";
                }
                ((XmlElement)xVerifica).SetAttribute("cVN", Math.Round(fi, 2).ToString());
                ((XmlElement)xVerifica).SetAttribute("status", report_detail);

                // Worst ratio over all combinations; seismic ones also feed mmStatus_sisma below.
                mmStatusOfAll = Math.Min(mmStatusOfAll, mminstatus);

                /* status sisma */
                if (cr.combinazione_tipo == 2)
                {
                    mmStatus_sisma = Math.Min(mmStatus_sisma, mminstatus);
                }
            }

            // Here the stored ratios are floored at 0 instead of -1, so a negative stored value
            // becomes 0 before the minimum is taken.
            fi = Math.Max(0, unione.status_verifica_csic);
            unione.status_verifica_csic = Math.Min(fi, mmStatusOfAll);
            fi = Math.Max(0, unione.status_verifica_csic_sism);
            unione.status_verifica_csic_sism = Math.Min(fi, mmStatus_sisma);
            unione.status_verifica_sovrres = 1;
            if (unione.sisma == 1 && unione.gRd > 1 && unione.gRd < unione.status_verifica_csic_sism && unione.Norma == 2)
            {
                unione.status_verifica_sovrres = 0;
            }
            unione.status_verifica_str = 1;
            // Clears the structural flag when the joint's overall ratio is below 1.
            if (unione.status_verifica_csic < 1.0)
                unione.status_verifica_str = 0;

            // Uses the counter-plate thickness when the block has one, otherwise the thickness of
            // the plate that was checked.
            if (bloccoAngoraggio.contropiastra != null)
                tirafondo.cmax(bloccoAngoraggio.contropiastra.s);
            else
                tirafondo.cmax(piastra.s);



            return ret;
        }
        //***************************************************************************
        //     verifica ancoraggio
        //***************************************************************************
        #endregion
        // elimina un angolare dall'archivio
        private void func_delete_archivio_angolare(string id, string tipoArchivio)
        {
            // Finds the angle by id in the chosen archive; if the node is missing, the method ends
            // without a message.
            XmlNode angolare_node = func_apri_archivio_componenti(tipoArchivio, "angolare", id);
            if (angolare_node == null)
            {
                return;
            }
            XmlDocument xmlDoc = angolare_node.OwnerDocument;
            string name = "";
            // A node with no name attribute, or an empty name, is not deleted.
            if (angolare_node.Attributes.GetNamedItem("name") != null)
            {
                name = angolare_node.Attributes.GetNamedItem("name").Value;
            }
            if (name == "")
            {
                return;
            }
            string msg = "Sei sicuro di voler eliminare l'angolare " + name + " dall'archivio?";
            // Only Yes goes on to delete; No and Cancel both leave the archive unchanged.
            sF.DialogResult d = sF.MessageBox.Show(msg, "gestione archivio angolari", sF.MessageBoxButtons.YesNoCancel);
            if (d != sF.DialogResult.Yes)
            {
                return;
            }
            // Removes the node and saves its whole owner document to ArchivioComponentiFile. It
            // then rebuilds the "archivio_angolari" tree so the entry disappears from view.
            angolare_node.ParentNode.RemoveChild(angolare_node);
            xmlDoc.Save(ArchivioComponentiFile);
            compila_TV("archivio_angolari");
        }
        // calcola il max ozorio tirafondi
        // input: piastra base, connettore lisc
        private double[] func_calcola_Fmax_estrazione_piastra(ref clPiastra piastra, ref clConnettore connettore, double Ms, double Nd, double b, double alfa_M, double fcd_legno, int n_foratura)
        {
            // Only index 0 is filled; index 1 stays 0, and the whole array stays zero on both
            // early returns.
            double[] retVal = new double[2];
            // du Ms && Nd
            double Nstar, MStar, distro, Smom;
            clForatura foratura;
            double d0, ksetaPin;
            int i;
            if (piastra == null)
            {
                return retVal;
            }
            // The width is limited to the plate's b; e.g. b=80 with a plate b of 60 gives 60.
            b = Math.Min(piastra.b, b);
            // distro = √Ms/(fcd_legno·b); e.g. Ms=10000, fcd_legno=1 and b=50 give 100/50=2.
            distro = Math.Sqrt(Ms) / (fcd_legno * b);
            // Returns zeros when n_foratura is not a valid index into Forature.
            if (piastra.Forature.Count < (n_foratura + 1))
            {
                return retVal;
            }
            foratura = piastra.Forature[n_foratura];
            Smom = foratura.Pin[1];
            Nstar = Smom + foratura.numero_file_trasv + connettore.dist_a1 - distro;

            ksetaPin = 0;
            // For each transverse row i, d0 = Smom + i·a1 − distro, and the sum gains d0² +
            // d0·distro/2. Worked: Smom=30, a1=20, distro=2 and two rows give d0=28 and 48, so
            // 812+2352=3164.
            for (i = 0; i < foratura.numero_file_trasv; i++)  // 0 1 2
            {
                d0 = Smom + i * connettore.dist_a1 - distro;
                ksetaPin = ksetaPin + d0 * d0;
                ksetaPin = ksetaPin + (d0 * distro) / 2;
            }
            // Ms·Nstar/ksetaPin, plus an equal share of Nd per connector element; e.g. Nd=100 over
            // 4 elements adds 25.
            MStar = Ms * Nstar / ksetaPin;
            MStar = MStar + (Nd) / (connettore.numero_elementi);
            retVal[0] = MStar;
            return retVal;
        }

        private string func_get_datatime_now(string tipo, bool encrypt)
        {

            // The clock is read once, so every format comes from the same instant.
            DateTime dt = new DateTime();
            dt = DateTime.Now;
            dt.ToLongTimeString();
            string buffer = "";
            buffer += dt.ToString() + "\n" + dt.ToLongTimeString() + "\n" + dt.ToLongDateString();
            buffer += "\n long: " + dt.Ticks;
            // tipo is lower-cased, so "LTS" and "lts" both give the long time. "lds" gives the
            // long date and "dt" the default ToString; other values fall to the Ticks count. tipo
            // must not be null.
            switch (tipo.ToLower())
            {
                case "lts": buffer = dt.ToLongTimeString(); break;
                case "lds": buffer = dt.ToLongDateString(); break;
                case "dt": buffer = dt.ToString(); break;
                case "MMddyyyy": String.Format("{0:ddMMyyyy}", dt); break;
                default: buffer = dt.Ticks.ToString(); break;
            }
            // Optionally passes the chosen string through func_encrypt_text in encrypt mode.
            if (encrypt)
            {
                buffer = func_encrypt_text(buffer, false);
            }
            return buffer;
        }
        // conta il numero di righe (tr) e cols si una tabella
        private int[] func_count_cols_rows_tabella(ref XmlNode xTabella)
        {
            int cols, rows;
            XmlNodeList tableRows;
            // The rows attribute is tried first; if it is missing or converts to 0, the tr
            // children are counted instead.
            rows = 0;
            if (xTabella.Attributes.GetNamedItem("rows") != null)
            {
                rows = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("rows").Value);
            }
            if (rows == 0)
            {
                rows = xTabella.SelectNodes("tr").Count;
            }
            cols = 0;
            if (xTabella.Attributes.GetNamedItem("cols") != null)
            {
                cols = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("cols").Value);
            }
            // cols is raised to the widest row; e.g. cols="3" with rows of 2, 5 and 4 td cells
            // gives 5. A larger attribute value is kept.
            tableRows = xTabella.SelectNodes("tr");
            foreach (XmlNode xRow in tableRows)
            {
                if (xRow.SelectNodes("td").Count > cols)
                {
                    cols = xRow.SelectNodes("td").Count;
                }
            }
            // Index 0 holds the row count, index 1 the column count.
            return new int[2] { rows, cols };
        }
        /// <summary>
        /// Public wrapper that always encrypts and never decrypts.
        /// </summary>
        public string encrypt_text(string text) { return func_encrypt_text(text, false); }

        private string func_encrypt_text(string text, bool decript)
        {

            string passPhrase = "PASSPHRASE_PLACEHOLDER";        // Can be any string
            string saltValue = "SALT_PLACEHOLDER";        // Can be any string
            string hashAlgorithm = "SHA1";
            int passwordIterations = 2;                  // can be any number
            string initVector = "IV_PLACEHOLDER16";    // must be 16 bytes
            int keySize = 256;

            string encryptedData = "";
            // Encryption runs on every call, even in decrypt mode, where its result is then
            // replaced.
            string encrypted = RijndaelSimple.Encrypt
                                                    (text,
                                                    passPhrase,
                                                    saltValue,
                                                    hashAlgorithm,
                                                    passwordIterations,
                                                    initVector,
                                                    keySize);
            encryptedData = encrypted;
            string decrypted = "";
            if (decript)
            {
                // If decryption throws, the exception is caught and decrypted stays "", so text
                // that cannot be decrypted comes back as an empty string.
                try
                {
                    decrypted = RijndaelSimple.Decrypt
                                                       (text,
                                                        passPhrase,
                                                        saltValue,
                                                        hashAlgorithm,
                                                        passwordIterations,
                                                        initVector,
                                                        keySize);
                }
                catch
                { }
                encryptedData = decrypted;
            }
            return encryptedData;

        }
        // imposta vista PF
        private void func_imposta_ViewPF(string mode)
        {
            // Case-insensitive. Exactly one of the three view buttons ends up checked, and any
            // unknown mode falls back to the full 3D view.
            switch (mode.ToLower())
            {
                case "3dall": tsb_strutturaPF_VD2_3D_all.Checked = true;
                    tsb_strutturaPF_VD2_3D_1piano.Checked = false;
                    tsb_strutturaPF_VD2_2D.Checked = false;
                    break;
                case "3dpiano": tsb_strutturaPF_VD2_3D_all.Checked = false;
                    tsb_strutturaPF_VD2_3D_1piano.Checked = true;
                    tsb_strutturaPF_VD2_2D.Checked = false;
                    break;
                case "2d": tsb_strutturaPF_VD2_3D_all.Checked = false;
                    tsb_strutturaPF_VD2_3D_1piano.Checked = false;
                    tsb_strutturaPF_VD2_2D.Checked = true;
                    break;
                default: tsb_strutturaPF_VD2_3D_all.Checked = true;
                    tsb_strutturaPF_VD2_3D_1piano.Checked = false;
                    tsb_strutturaPF_VD2_2D.Checked = false;
                    break;
            }
        }
        #endregion

        #region funzioni crypt
        /// <summary>
        /// Encrypts the text with RijndaelManaged (128-bit block, CBC mode and PKCS7 padding by
        /// default) after the StreamWriter turns it into UTF-8 bytes, and returns the ciphertext.
        /// An empty text, key or IV throws ArgumentNullException just as null does.
        /// </summary>
        static byte[] encryptStringToBytes_AES(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("IV");
            byte[] encrypted;
            // Create an RijndaelManaged object
            // with the specified key and IV.
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                // The key must be 16, 24 or 32 bytes and the IV 16 bytes; other lengths make these
                // setters throw CryptographicException.
                rijAlg.Key = Key;
                rijAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {

                            //Write all data to the stream.
                            swEncrypt.Write(plainText);
                        }
                        // ToArray runs only after the StreamWriter's using block ends. Disposing
                        // the writer closes the CryptoStream, which writes the final padded block;
                        // reading earlier would leave it out.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }


            // Return the encrypted bytes from the memory stream.
            return encrypted;

        }
        /// <summary>
        /// Reverses encryptStringToBytes_AES and needs the same key and IV. A wrong key or damaged
        /// bytes can end in a CryptographicException when the padding is checked.
        /// </summary>
        static string decryptStringFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("IV");

            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;

            // Create an RijndaelManaged object
            // with the specified key and IV.
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.Key = Key;
                rijAlg.IV = IV;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for decryption.
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        // StreamReader decodes as UTF-8 by default, matching the encoding the
                        // writer used.
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {

                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }

            }

            return plaintext;

        }
        #endregion
        #endregion

    }
}
