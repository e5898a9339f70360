/*
 * Checks a weld against each load combination and records the results as XML, keeps each wall's
 * wind coefficient lists the same length as the list of wind conditions, and highlights a timber
 * member in a color picked from its check status. The weld check first rebuilds the geometry, then
 * writes one "verifica" node per load. It then turns the overall outcome into a message that is
 * shown in the verification text box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Imaging;
using System.Management;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.DirectoryServices;



namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Returns false only when saldatura is null, otherwise true. Because Carichi is passed by
        /// ref, a null argument is replaced by the weld's own loads and the caller sees that list.
        /// </summary>
        private bool verifica_saldatura(ref clSaldatura saldatura, ref List<clCarico> Carichi, bool b_report )
        {
            if (saldatura == null)
            {
                return false;
            }
            if ( Carichi == null )
            {
                Carichi = saldatura.Carichi;
            }

            string var = "VERIFICA";
            string chk = "";
            int check = 0;
            string testo = "";

            // Geometry is recomputed before any stress is evaluated in the loop below.
            saldatura.calcola_geometria();

            double[] sig = new double[3];

            //verifiche xml
            if (saldatura.xVerifiche != null) { saldatura.xVerifiche.RemoveAll(); }
            // Starting at 1000 means a combination only sets csic_min and ncomb_min if its
            // coefficient is below 1000. With no loads, these attributes are never written.
            double csic_min = 1000;
            double csic = 0;
            double Vx, Vy, N;
            double Mx, My, Mt;
        
            XmlNode xClmnt;
            // A fresh document is built on every call, so the previous verification nodes are
            // emptied and then replaced rather than appended to.
            XmlDocument objXML = new XmlDocument();
            saldatura.xVerifiche = objXML.CreateElement("Verifiche");
            objXML.AppendChild(saldatura.xVerifiche);
            foreach (clCarico carico in Carichi)
            {
                xClmnt = objXML.CreateElement("verifica");
                saldatura.xVerifiche.AppendChild(xClmnt);
                ((XmlElement)xClmnt).SetAttribute("numero", carico.numero.ToString());

                // sigid
                sig = saldatura.calcola_sig_id(carico.Fx, carico.Fy, carico.Fz, carico.Mx, carico.My, carico.Mz, false);
                // Element 3 of the returned array is the coefficient tested against 1 further
                // down, where values below 1 count as failures.
                csic = sig[3];
                ((XmlElement)xClmnt).SetAttribute("sigid", Math.Round(sig[0], 2).ToString());
                ((XmlElement)xClmnt).SetAttribute("frwd", Math.Round(sig[1], 2).ToString());
                ((XmlElement)xClmnt).SetAttribute("status", sig[2].ToString());
                // The precision drops as the value grows: 1.2345 gives "1.23", 12.345 gives
                // "12.3", and 123.45 gives "123". The separator follows the current culture.
                string csicx_string = Math.Round(csic, 2).ToString();
                if (csic > 9) { csicx_string = Math.Round(csic, 1).ToString(); }
                if (csic > 99) { csicx_string = Math.Round(csic, 0).ToString(); }
                ((XmlElement)xClmnt).SetAttribute("csic", csicx_string);

                // The comparison is strict, so on a tie the first combination with the minimum is
                // kept.
                if (csic < csic_min)
                {
                    csic_min = csic;
                    ((XmlElement)saldatura.xVerifiche).SetAttribute("csic_min", csicx_string);
                    ((XmlElement)saldatura.xVerifiche).SetAttribute("ncomb_min", carico.numero.ToString());
                }

                // dati
                ((XmlElement)xClmnt).SetAttribute("Vx", Math.Round(carico.Fx, 2).ToString());
                ((XmlElement)xClmnt).SetAttribute("Vy", Math.Round(carico.Fy, 2).ToString());
                ((XmlElement)xClmnt).SetAttribute("N", Math.Round(carico.Fz, 2).ToString());
                ((XmlElement)xClmnt).SetAttribute("Mx", Math.Round(carico.Mx, 2).ToString());
                ((XmlElement)xClmnt).SetAttribute("My", Math.Round(carico.My, 2).ToString());
                ((XmlElement)xClmnt).SetAttribute("Mt", Math.Round(carico.Mz, 2).ToString());

                // disponibilita
                Vx = carico.Fx;
                Vy = carico.Fy;
                Mx = carico.Mx;
                My = carico.My;
                Mt = carico.Mz;
                N = carico.Fz;
                // taglio
                double Vsb = Math.Sqrt(Vx * Vx + Vy * Vy);
                ((XmlElement)xClmnt).SetAttribute("Vsb", Math.Round(Vsb/4, 2).ToString());
                // normale
                double Nsb = Math.Abs(Mx / 0.083) + Math.Abs(My / 0.04);
                if (N > 0) { Nsb = Nsb + Math.Abs(N/2); }
                ((XmlElement)xClmnt).SetAttribute("Nsb", Math.Round(Nsb, 2).ToString());
                // Vsb is reused here for the combined ratio, using the full resultant rather than
                // the value divided by 4. With the numbers above: 5/59 + 2/82.6 ≈ 0.109.
                Vsb = (Vsb / 59) + (Nsb / 82.6);
                ((XmlElement)xClmnt).SetAttribute("cVN", Math.Round(Vsb, 2).ToString());

                if (sig[3] < 1)
                {
                    check++;
                    // Each failing combination appends one line, and these lines are later added
                    // to the message text.
                    chk = chk + "     - comb. n. " + carico.numero.ToString() + " NON VERIFICA : csic = " + Math.Round(csic, 3).ToString() + "< 1 \n";
                }
            }


            // valutazioni finali
            if (check > 0)
            {
                // A single failing combination is enough to mark the whole weld as failing.
                var = "NON VERIFICA";
            }
            ((XmlElement)saldatura.xVerifiche).SetAttribute("status", var);
            ((XmlElement)saldatura.xVerifiche).SetAttribute("nver_nover", check.ToString());
            ((XmlElement)saldatura.xVerifiche).SetAttribute("nver_tot", Carichi.Count.ToString());


            //send message
            string tipoinfo = "Verifica_saldatura";
            string oggettoinfo = "verifica saldatura \n";
            string statusinfo = var;
            string tipologiainfo = "verifica";
            testo = "status verifica : " + statusinfo + "\n" + chk;
            // The global message data is reset and its verification node emptied before the new
            // message is added. The rendered report comes from UnioneGlob.xVerifiche, not from the
            // weld's own XML.
            this.UnioneGlob.xmlData_inizializza("");
            this.UnioneGlob.xVerifiche.InnerXml = "";
            this.UnioneGlob.xml_add_msg(testo, tipoinfo, oggettoinfo, tipologiainfo);
            show_report_WB(ref this.UnioneGlob.xVerifiche, true, ref RTB_verifica, "");
            return true;
        }


        /// <summary>
        /// Each of the three coefficient lists on every wall ends with exactly as many entries as
        /// there are wind conditions. With 3 conditions, a list of 1 gets two zeros added, and a
        /// list of 5 loses its last two entries.
        /// </summary>
        private void verifica_condizioni_vento(string oldname, string newname )
        {
            int nvm = Progetto.ParametriCalcolo.vento_condizioni.Count; 
            foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti)
            {
                // The loop runs only when Count is below nvm, so longer lists are left to the
                // trimming step.
                for (int it = parete.vento_cp_copertura_falda_in.Count; it < nvm; it++) { parete.vento_cp_copertura_falda_in.Add(0); }
                for (int it = parete.vento_cp_copertura_falda_fin.Count; it < nvm; it++) { parete.vento_cp_copertura_falda_fin.Add(0); }
                for (int it = parete.vento_cp_diretto.Count; it < nvm; it++) { parete.vento_cp_diretto.Add(0); }

                int dim = Math.Max(0, parete.vento_cp_copertura_falda_in.Count - nvm);
                for (int it = 0; it < dim; it++) { parete.vento_cp_copertura_falda_in.RemoveAt(parete.vento_cp_copertura_falda_in.Count - 1); }

                dim = Math.Max(0, parete.vento_cp_copertura_falda_fin.Count - nvm);
                for (int it = 0; it < dim; it++) { parete.vento_cp_copertura_falda_fin.RemoveAt(parete.vento_cp_copertura_falda_fin.Count - 1); }

                dim = Math.Max(0, parete.vento_cp_diretto.Count - nvm);
                for (int it = 0; it < dim; it++) { parete.vento_cp_diretto.RemoveAt(parete.vento_cp_diretto.Count - 1); }
            }

        }

        /// <summary>
        /// Returns at once for a null member. If the type is neither beam nor column, codice stays
        /// empty.
        /// </summary>
        private void visualizza_verifiche_asta_legno(clTrave asta, bool b_disegna, ref AxVDProLib5.AxVDPro VD, string tipo_verifica )
        {
            string codice = "";
            if (asta == null)
            { return; }
            
            bool vis_nodi = false;
            // Leaves "nodi" mode so the member view is active before highlighting.
            if ((this.Glob_mode == "nodi")) { this.imposta_global_mode("aste_legno"); }
            //disegna
            if (asta.tipo == (int)enum_tipo_elemento.trave) { codice = "trave-" + asta.numero.ToString(); }
            if (asta.tipo == (int)enum_tipo_elemento.pilastro) { codice = "pilastro-" + asta.numero.ToString(); }
            string BlueVerde = "(86,220,29)";
            string Rosso = "(250,0,0)";
            string Arancio = "(255,128,64)";
            string coloreF = "";

            // The optional redraw always targets VD2, whatever control is passed as VD.
            if (b_disegna) { this.disegna_asta_3D(asta, ref this.VD2, false, false, vis_nodi); }

            // This color remains only when status_verifica is empty.
            coloreF = "(66,156,166)";
            if (asta.status_verifica == "ok") { coloreF = BlueVerde; }
            if (asta.status_verifica != "" && asta.status_verifica != "ok") { coloreF = Rosso; }
            // Orange overrides green only when a positive deflection limit is exceeded. For
            // example, with freccia_lim=10 and freccia_net=12 the member turns orange.
            if ( asta.status_verifica == "ok" && asta.freccia_lim > 0 && asta.freccia_lim < asta.freccia_net ) { coloreF = Arancio; }

            this.func_disegna_evidenzia_elemento(codice, ref VD, coloreF, false);
        }
    }

}
