/*
 * Checks the shear capacity of the angle connectors joining a lower platform-frame wall front to
 * the beam, as a capacity-over-demand ratio. The demand is the end reaction of a span Lunx
 * carrying a load over the width Luny. That load comes once from the horizontal pressure pso_kNm2
 * and once per load combination from Vort[0]. The capacity is RK scaled by kmod and divided by the
 * material factor. Each combination adds one array to ListVer_conn_pann_xlam and a child element
 * under the conn_TM node of xVerifiche, while element 0 of that list keeps the worst combination
 * and the horizontal-load check. The lowest ratio ends in
 * status_verifica_connessione_PF_trave_montante and, unless the method returns early, also lowers
 * status_verifica_gen.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        #region metodi pubblici

        // ***************** CONNESSIONE FRONTE PF Inferiore CON TRAVE MONTANTE *************************
        // 1) calcolo il taglio da caricamento orizzontale pso_kNm2
        // 2) calcolo la portata totale a taglio degli angolari sulla fronte PF
        // 3) calcolo il kmod considerando la classe di servizio
        // 4) calcolo la portata a taglio Tconn del gruppo di angolari 
        // 5) l'angolare è verificato se Tconn è >  Vperp 
        
        public void verifica_connessione_trave_montante()
        {
            if (this.tipo > 0) return; //non eseguire il calcolo se è una parete superiore
            // -1 is what remains when the connector is null or its esiste flag is 0, because the
            // next two returns come before any ratio is written; these returns also skip the
            // status_verifica_gen update at the end.
            this.status_verifica_connessione_PF_trave_montante = -1d;

            if (this.angolare_PF_trave_montante == null) return;
            if (this.angolare_PF_trave_montante.esiste == 0) return;

            this.ListVer_conn_pann_xlam = new List<double[,]>();

            double gm = 1, kmod, kmod_pann, pp, pp_perp, Vperp, Lunx, Luny, status_verifica_row;
            double[,] ver_row;
            // Element 0 of the list is the summary: row 0 holds the worst combination in columns 0
            // to 7 and the horizontal-load check in columns 8 to 10; no other row is written.
            double[,] ver_tutti = new double[this.Arr_Lx.GetLength(0), 12];
            ListVer_conn_pann_xlam.Add(ver_tutti);
            // 999 means no limiting check; a user-defined connector (num_archivio_std -2) returns
            // with this value and an empty summary.
            this.status_verifica_connessione_PF_trave_montante = 999;
            if (this.num_archivio_std == -2) return; //definito da utente

               XmlNode nd_gruppCND_master_dummy = null;
            XmlNode nd_comb;
            // The conn_TM node is reused if present, otherwise created with service class, code
            // name and unit attributes.
            XmlNode nd_gruppCND_master = this.xVerifiche.SelectSingleNode("conn_TM");
                 if(nd_gruppCND_master == null)
                {
                    nd_gruppCND_master = this.xVerifiche.OwnerDocument.CreateElement("conn_TM");
                    this.xVerifiche.AppendChild(nd_gruppCND_master);
                    ((XmlElement)nd_gruppCND_master).SetAttribute("cl_serv",this.classe_servizio.ToString());
                    ((XmlElement)nd_gruppCND_master).SetAttribute("norma", this.NOrme[this.Norma]);
                    ((XmlElement)nd_gruppCND_master).SetAttribute("UM", "kN");
                }
            // Setting InnerText to empty drops the previous combination children, so each run
            // rebuilds them, while the attributes stay.
            nd_gruppCND_master.InnerText = "";

            try
            {
                
                double RK = -1;
                // Only the first entry of angolare_R2k_tot is used as the characteristic
                // resistance of the connector group.
                if (this.angolare_PF_trave_montante != null) RK = angolare_PF_trave_montante.angolare_R2k_tot[0];

                Lunx  = this.loghouse.Carichi_Orto_max[0];  //luce
                Luny =  this.loghouse.Carichi_Orto_max[1] + this.loghouse.Carichi_Orto_max[2];//interasse
                
                pp = this.pso_kNm2 * 1000 * Luny;
                if (Lunx == 0) pp = 0;
                // Example: Lunx 4, Luny 2 and pso_kNm2 0.5 give pp = 0.5*1000*2 = 1000 and
                // Vperp_oriz = 1000*4/2 = 2000.
                double Vperp_oriz = pp*Lunx/2;

                
                gm = clFunctionsGen.gammaM(this.Norma, "", this.colonna2018,1, this.gM_sism_2018, 0);
                // A positive gM_sism_2018 replaces the factor here for the horizontal check,
                // whereas inside the loop it does so only for combinations with tipo above 0.
                if (this.gM_sism_2018 > 0) gm = this.gM_sism_2018;
                if (this.FC <= 0) this.FC = 1;
                // FC at or below zero is forced to 1 and LC below 1 to 0, so FC multiplies gm only
                // when LC is at least 1.
                if (this.LC < 1) this.LC = 0;
                if (this.LC > 0)
                {
                   if( this.FC > 0) gm = gm * FC;
               }
                
                kmod = this.kmod(0, this.classe_servizio, 4); // carico permanente
                // With RK 10, kmod 0.6 and gm 1.5, Tconn = 1000*10*0.6/1.5 = 4000, and against the
                // 2000 above VTrmax = 2.
                double Tconn = 1000 * RK * kmod / (gm);
                double VTrmax = Tconn/Vperp_oriz;
                // A zero demand, including the case Lunx 0, would give an infinite or NaN ratio,
                // so 999 is used instead.
                if (Vperp_oriz == 0) VTrmax = 999;
               
                foreach (clSollecitazione comb in this.Sollecitazioni_combinate)
                {
                    ver_row = new double[this.Arr_Lx.GetLength(0), 11];
                    ListVer_conn_pann_xlam.Add(ver_row);
                    gm = clFunctionsGen.gammaM(this.Norma, "", this.colonna2018, comb.tipo, this.gM_sism_2018, 0);
                    if (this.gM_sism_2018 > 0 && comb.tipo > 0) gm = this.gM_sism_2018;
                    // The first kmod argument is 0 for panels (negative archive number) or beams
                    // and 1 otherwise.
                    if (this.num_archivio_std < 0 || this.tag == "trave") //se pannello o trave solo classe carichi
                        kmod = this.kmod(0, this.classe_servizio, comb.idurata_carico_min);
                    else
                        kmod = this.kmod(1, this.classe_servizio, comb.idurata_carico_min);
                   
                        // Since the children were cleared above, this finds a node only if an
                        // earlier combination in this run had the same number.
                        nd_comb = nd_gruppCND_master.SelectSingleNode("combinazione[@numero='" + comb.numero.ToString() + "']");
                    kmod_pann = kmod / gm;
                    // A zero kmod only raises a warning dialog; the check still runs and gives
                    // ratio 0 for this combination when there is demand.
                    if (kmod_pann == 0)
                    {
                        string msg = "Attenzione: coeff. kmod = 0 (parete " + this.numero.ToString() + " - combinazione " + comb.numero.ToString() + ")";
                        if (this.classe_servizio == 3) msg += ": \nparete in classe di servizio 3";
                        MessageBox.Show(msg, "calcolo kmod", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (nd_comb == null)
                    {
                        nd_comb = this.xVerifiche.OwnerDocument.CreateElement("combinazione");
                        nd_gruppCND_master.AppendChild(nd_comb);
                        ((XmlElement)nd_comb).SetAttribute("numero", comb.numero.ToString());
                        ((XmlElement)nd_comb).SetAttribute("tag", comb.tag.ToString());
                        ((XmlElement)nd_comb).SetAttribute("idurata_carico_min", comb.idurata_carico_min.ToString());
                        ((XmlElement)nd_comb).SetAttribute("tipo", comb.tipo.ToString());
                    }
                    
                    // il segno del taglio non ci interessa
                    
                    pp_perp = Math.Abs(comb.Vort[0]) * Luny;
                    // Same reaction formula as the horizontal check, with |Vort[0]| as the load
                    // per unit width.
                    Vperp = pp_perp * Lunx / 2;
                    double Tcombconn = 1000 * RK * kmod_pann;
                    status_verifica_row = 999;
                    if (Vperp > 0)
                    {
                        status_verifica_row = Tcombconn / Vperp;
                    }
                    // 999 means no shear demand; a zero capacity against a positive demand is
                    // forced to ratio 0.
                    if (Tcombconn == 0 && Vperp > 0) status_verifica_row = 0;
                    // Starting from 999, the status keeps the lowest ratio over all combinations.
                    this.status_verifica_connessione_PF_trave_montante = Math.Min(status_verifica_row, this.status_verifica_connessione_PF_trave_montante);
                    int j = 0;
                    ver_row[j, 0] = status_verifica_row;
                    
                    ver_row[j, 1] = kmod;
                    ver_row[j, 2] = gm;
                    ver_row[j, 3] = Math.Round(Lunx, 2);
                    ver_row[j, 4] = Math.Round(Luny, 2);
                    // Demand and capacity are divided by 1000 for output, matching the kN unit
                    // attribute.
                    ver_row[j, 5] = Math.Round(Vperp/1000, 2);
                    ver_row[j, 6] = Math.Round(Tcombconn/1000, 2);

                    // Combination number 1 always overwrites the summary row; any other replaces
                    // it only when its ratio is strictly lower.
                    if (comb.numero == 1)
                    {
                        ListVer_conn_pann_xlam[0][j, 0] = status_verifica_row; // verifica (status_verifica_row)
                        ListVer_conn_pann_xlam[0][j, 1] = comb.numero;
                        ListVer_conn_pann_xlam[0][j, 2] = ver_row[j, 1]; // kmod
                        ListVer_conn_pann_xlam[0][j, 3] = ver_row[j, 2];
                        ListVer_conn_pann_xlam[0][j, 4] = ver_row[j, 3]; // Lunx
                        ListVer_conn_pann_xlam[0][j, 5] = ver_row[j, 4]; // Luny
                        ListVer_conn_pann_xlam[0][j, 6] = ver_row[j, 5]; // Vperp
                        ListVer_conn_pann_xlam[0][j, 7] = ver_row[j, 6];
                    }
                    else if (status_verifica_row < ListVer_conn_pann_xlam[0][j, 0])
                    {
                        ListVer_conn_pann_xlam[0][j, 0] = status_verifica_row;
                        ListVer_conn_pann_xlam[0][j, 1] = comb.numero;
                        ListVer_conn_pann_xlam[0][j, 2] = ver_row[j, 1];
                        ListVer_conn_pann_xlam[0][j, 3] = ver_row[j, 2];
                        ListVer_conn_pann_xlam[0][j, 4] = ver_row[j, 3];
                        ListVer_conn_pann_xlam[0][j, 5] = ver_row[j, 4];
                        ListVer_conn_pann_xlam[0][j, 6] = ver_row[j, 5];
                        ListVer_conn_pann_xlam[0][j, 7] = ver_row[j, 6];
                    }
                 
              }//fine foreach combinazione sollecitazione

                // risultati
                ListVer_conn_pann_xlam[0][0, 0] = Math.Round(this.status_verifica_connessione_PF_trave_montante, 2);
                
                // Column 0 of the summary, written just above, holds only the combination minimum;
                // the horizontal ratio VTrmax enters the status only now and is kept apart in
                // column 10.
                this.status_verifica_connessione_PF_trave_montante = Math.Min(VTrmax, this.status_verifica_connessione_PF_trave_montante);
                ListVer_conn_pann_xlam[0][0, 8] = Math.Round(Vperp_oriz / 1000,2);
                ListVer_conn_pann_xlam[0][0, 9] = Math.Round(Tconn / 1000,2);
                ListVer_conn_pann_xlam[0][0, 10] = Math.Round(VTrmax, 2);
            }
            catch
            {
                // Any exception in the calculation sets the status to 0, leaving whatever rows
                // were already filled, and this 0 then also lowers status_verifica_gen.
                this.status_verifica_connessione_PF_trave_montante = 0;
            }
            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_connessione_PF_trave_montante);
        }

      #endregion
    }
}
