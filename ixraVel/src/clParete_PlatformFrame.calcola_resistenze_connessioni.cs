using System;
using System.Collections.Generic;
using System.Xml;

namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        /// <summary>
        /// Resistances of the platform-frame wall's connections that verifica_scorrimento and
        /// verifica_ribaltamento_pressoflessione read, in N. Nrk_thd: the hold-down (ground storey,
        /// or where there is no tie-down plate; times its number, disposizione + 1) or the tie-down
        /// plate, {timber side, characteristic; steel and anchor side, design}. Vrk_1 of each
        /// sliding connection: one connector, timber side, characteristic, by the option chosen
        /// for it (screws or bars through the timber below, EC5 8.2.2; bars anchored in the c.a.,
        /// the c.a. as a thick plate, EC5 8.2.3; plates and angles of the archives, R2k a side);
        /// Vrk_1_anc: the anchor in the c.a. of that connector, design.
        /// </summary>
        public void calcola_resistenze_connessioni(ref clParCalcolo ParamCalcolo, ref clStruttura_platform_frame struttura)
        {
            Nrk_thd = new double[2];
            if (Blocco_HoldDown.esiste == 1 && (posizione_H == 0 || piastra_tiedown.esiste != 1))
            {
                double n = 1 + Blocco_HoldDown.angolare_disposizione;
                double acc = Blocco_HoldDown.angolare_R1k_steel(), cls = Blocco_HoldDown.angolare_R1k_cls();
                Nrk_thd[0] = n * Blocco_HoldDown.angolare_R1k_wood(-1);
                Nrk_thd[1] = n * (acc > 0 && cls > 0 ? Math.Min(acc, cls) : Math.Max(acc, cls));
            }
            else if (piastra_tiedown.esiste == 1)
                Nrk_thd = clFunctionsGen.piastra_tie_down_calcola_resistenze(piastra_tiedown, ParamCalcolo, connettore_tiedown, "", montante.legno.classe);

            tirafondo_scorrimento.calcola_resistenza_tirafondo();
            double Vrd_anc = tirafondo_scorrimento.Vrd();
            calcola_Vrk_connessione(XLam.connscorr_radice_ca, trave_banchina, trave_banchina.h, null, Vrd_anc, struttura);
            calcola_Vrk_connessione(XLam.connscorr_parete_radice, trave, htrave0_get(), trave_banchina, 0, struttura);
            calcola_Vrk_connessione(XLam.connscorr_dir_ca, trave, htrave0_get(), null, Vrd_anc, struttura);
            calcola_Vrk_connessione(XLam.connscorr_parete_solaio, trave, htrave0_get(), cordolo_solaio, 0, struttura);
            calcola_Vrk_connessione(XLam.connscorr_parete_parete, trave, htrave0_get(), trave, 0, struttura);
            if (tipo == 2) connessione_scorrimento_XLAM_xml(struttura);
            if (tipo != 1) return;
            // log wall (verifica_scorrimento_LH): the connector to the c.a. through its sill, or
            // through its first log, and its anchor
            if (trave_banchina.esiste != 1) calcola_Vrk_connessione(XLam.connscorr_dir_ca, loghouse.trave, loghouse.log_0_h * loghouse.trave.h, null, Vrd_anc, struttura);
            clconnessine_scorrimento ca = trave_banchina.esiste == 1 ? XLam.connscorr_radice_ca : XLam.connscorr_dir_ca;
            loghouse.Vrk_scorrim_1 = ca.Vrk_1;
            loghouse.Vrd_scorrim_anc_1 = ca.Vrk_1_anc;
        }

        /// <summary>
        /// X-Lam wall (verifica_scorrimento_XLAM): XLAM_DATA/CONNESSIONI gets the node of the
        /// sliding connection of the wall's support. On the c.a. (support "elem. c.a.", or "autom."
        /// on the lowest storey) the wall's connection to it, on a sill beam the wall's to the sill
        /// and the sill's to the c.a. (dormiente); on a floor or a timber element the stronger of
        /// wall-floor and wall-wall, as verifica_scorrimento takes them.
        /// </summary>
        void connessione_scorrimento_XLAM_xml(clStruttura_platform_frame struttura)
        {
            XmlNode xconn = xmlNode_get_type("connessioni");
            foreach (string n in new[] { "angolare_scorrimento", "piastra_scorrimento", "tirafondo_scorrimento", "angolare_scorrimento_dormiente" })
                foreach (XmlNode x in xconn.SelectNodes(n)) xconn.RemoveChild(x);
            clPiano pi = clFunctionsGen.func_Find_piano("", piano, ref struttura.Piani);
            bool su_ca = appoggio_tipo[0] == "1" || (appoggio_tipo[0] == "0" && (posizione_H == 0 || pi == null || clFunctionsGen.find_piano_inf(pi, ref struttura.Piani) == null));
            clconnessine_scorrimento c = XLam.connscorr_parete_solaio.Vrk_1 >= XLam.connscorr_parete_parete.Vrk_1 ? XLam.connscorr_parete_solaio : XLam.connscorr_parete_parete;
            if (su_ca) c = trave_banchina.esiste == 1 ? XLam.connscorr_parete_radice : XLam.connscorr_dir_ca;
            connessione_scorrimento_XLAM_xml(xconn, c, opzione(c).Contains("piastr") ? "piastra_scorrimento" : "angolare_scorrimento");
            if (su_ca && trave_banchina.esiste == 1)
                connessione_scorrimento_XLAM_xml(xconn, XLam.connscorr_radice_ca, opzione(XLam.connscorr_radice_ca).Contains("barr") ? "tirafondo_scorrimento" : "angolare_scorrimento_dormiente");
        }

        /// <summary>
        /// One connection as verifica_scorrimento_XLAM reads it: one element's resistance and its
        /// anchor's (Vrk_1 and Vrk_1_anc hold the elements of the disposizione, which the reader
        /// multiplies back by 1 + angolare_disposizione), and for each segment of ListTratti the
        /// elements that the spacing passo_max gives over its length, one at each end.
        /// </summary>
        void connessione_scorrimento_XLAM_xml(XmlNode xconn, clconnessine_scorrimento c, string nome)
        {
            XmlElement xn = xconn.OwnerDocument.CreateElement(nome);
            xconn.AppendChild(xn);
            bool tirafondo = nome == "tirafondo_scorrimento";
            int nd = tirafondo ? 1 : Math.Max(1, c.disposizione);
            xn.SetAttribute(tirafondo ? "Vrk_scorrim_wood_1" : "Vrk_scorrim_ang_1", (c.Vrk_1 / nd).ToString());
            xn.SetAttribute(tirafondo ? "Vrk_scorrim_ca_1" : "Vrk_scorrim_tiraf_1", (c.Vrk_1_anc / nd).ToString());
            if (!tirafondo) xn.SetAttribute("angolare_disposizione", (nd - 1).ToString());
            if (nome == "piastra_scorrimento") xn.SetAttribute("legno_ca", c.Vrk_1_anc > 0 ? "1" : "0");
            double passo = c.passo_max > 0 ? c.passo_max : 1000;
            foreach (double[] t in XLam.ListTratti)
            {
                double L = Math.Abs(t[1] - t[0]);
                XmlElement xt = xconn.OwnerDocument.CreateElement("tratto");
                xt.SetAttribute("num_anc", (L >= 160 ? Math.Max(2, 1 + Math.Ceiling((L - 2 * c.dist_min_bordo) / passo)) : 0).ToString());
                xn.AppendChild(xt);
            }
        }

        /// <summary>The label of the connection's chosen option, lower case ("" for none).</summary>
        static string opzione(clconnessine_scorrimento c)
        {
            return c.opt_arr != null && c.opt >= 0 && c.opt < c.opt_arr.Length ? (c.opt_arr[c.opt] ?? "").ToLower() : "";
        }

        /// <summary>
        /// Vrk_1 and Vrk_1_anc of one sliding connection from t1 of the timber member 1 on the
        /// timber member 2 below (its depth), or on the c.a. (legno2 null, Vrd_anc the anchor's
        /// design shear). An option that names no such fastener leaves both 0.
        /// </summary>
        void calcola_Vrk_connessione(clconnessine_scorrimento c, clTrave legno1, double t1, clTrave legno2, double Vrd_anc, clStruttura_platform_frame struttura)
        {
            c.Vrk_1 = 0;
            c.Vrk_1_anc = 0;
            string opt = opzione(c);
            clConnettore conn = opt.Contains("vit") ? viti_dormiente_fondazione_05 : opt.Contains("barr") ? connettore_scorrimento : null;
            if (conn != null && legno2 == null)
            {
                // the c.a. as a thick steel plate on one side (s = d)
                clPiastra ca = new clPiastra();
                ca.s = conn.d; ca.esterna = 0; ca.num_piastre = 1;
                clFunctionsGen.calcolo_Rd_UB_acciaio_legno(legno1, t1, 0, ca, 1, 1, 1, conn, -1, 0);
                c.Vrk_1 = conn.FvRk;
                c.Vrk_1_anc = Vrd_anc;
            }
            else if (conn != null)
            {
                clTrave nessuna = null;
                clUnione u = new clUnione(); u.inizializza_default();
                double t2 = legno2.h;
                if (conn.L > t1) t2 = Math.Min(t2, conn.L - t1);
                clFunctionsGen.calcolo_Rd_UB_legno_legno(ref legno1, ref legno2, ref nessuna, t1, t2, 0, ref conn, ref u, 999, 999, 999);
                c.Vrk_1 = conn.FvRk * (opt.Contains("a x") ? 2 : 1);
            }
            else if (opt.Contains("piastr") || opt.Contains("angolar"))
            {
                // the archive element of the connection, else the archive's first one for timber on
                // timber or on c.a.
                int lc = legno2 == null ? 1 : 0;
                List<clBloccoPiastre> arch = opt.Contains("piastr") ? struttura.Archivio_piastre_taglio : struttura.Archivio_Angolari_scorrimento;
                clBloccoPiastre p = clFunctionsGen.func_Find_bloccoPiastre("", c.num_elemento_archivio, ref arch);
                if (p == null || p.angolare_legno_cemento != lc) p = arch.Find(x => x.angolare_legno_cemento == lc && x.angolare_R2k_tot.Length > 0 && x.angolare_R2k_tot[0] > 0);
                if (p == null || p.angolare_R2k_tot.Length == 0) return;
                c.num_elemento_archivio = p.numero;
                c.Vrk_1 = 1000 * Math.Max(1, c.disposizione) * p.angolare_R2k_tot[0];
                if (lc == 1) c.Vrk_1_anc = Math.Max(1, c.disposizione) * Vrd_anc;
            }
        }
    }
}
