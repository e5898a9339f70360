using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        /// <summary>tipo of an X-Lam wall (0 log, 1 platform frame, 2 X-Lam)</summary>
        public const int ptipo_Xlam = 2;

        /// <summary>
        /// Message under MESSAGGI; "verifica" moves it to VERIFICHE_STR and "input" to INPUT, as
        /// the structure's xml_add_msg does.
        /// </summary>
        public void xml_add_msg(string msg, string categoria, string titolo = "", string extra = "")
        {
            XmlNode x = xMessaggi.OwnerDocument.CreateElement("messaggio");
            xMessaggi.AppendChild(x);
            x.InnerText = msg;
            ((XmlElement)x).SetAttribute("categoria", categoria);
            ((XmlElement)x).SetAttribute("report", msg);
            ((XmlElement)x).SetAttribute("titolo", titolo);
            if (extra == "verifica") xVerifiche.AppendChild(x);
            if (extra == "input") xDatiInput.AppendChild(x);
        }

        /// <summary>
        /// Message under MESSAGGI, copied to VERIFICHE_STR ("verifica", "verifiche", "all") and/or
        /// to INPUT ("input", "all"). marked is written only when true.
        /// </summary>
        public void xml_add_msg_marked(string msg, string categoria, string titolo, string extra, bool marked = false)
        {
            XmlNode m = xMessaggi.OwnerDocument.CreateElement("messaggio");
            xMessaggi.AppendChild(m);
            m.InnerText = msg;
            ((XmlElement)m).SetAttribute("categoria", categoria);
            ((XmlElement)m).SetAttribute("report", msg);
            ((XmlElement)m).SetAttribute("titolo", titolo);
            if (marked) ((XmlElement)m).SetAttribute("marked", "1");
            if (extra == "verifica" || extra == "verifiche" || extra == "all")
                xVerifiche.AppendChild(m.CloneNode(true));
            if (extra == "input" || extra == "all")
                xDatiInput.AppendChild(m.CloneNode(true));
        }

        public int get_numero_apertura_new()
        {
            for (int i = 1; ; i++) if (Aperture == null || !Aperture.Any(a => a.numero == i)) return i;
        }

        public int get_numero_sovraccarico_new()
        {
            for (int i = 1; ; i++) if (carichi == null || !carichi.Any(c => c.numero == i)) return i;
        }

        /// <summary>Openings in order of their position along the wall.</summary>
        public void ordina_aperture()
        {
            if (Aperture == null) return;
            List<clApertura> l = Aperture.OrderBy(a => a.x).ToList();
            Aperture.Clear();
            Aperture.AddRange(l);
        }

        /// <summary>
        /// Sorts the openings, brings them inside the wall and rebuilds Arr_Lx with one row per solid
        /// stretch (one more than the openings): [0] width, [1] start, [2] height over the stretch,
        /// [5]/[6] jamb widths added on the left/right, [7]/[8] 1 when the stretch begins/ends at
        /// the wall end. The other columns are filled by the checks that use them. For a log wall
        /// also the tenons of each stretch (Klat_arr) and their number.
        /// </summary>
        public void verifica_aperture()
        {
            if (Aperture == null) Aperture = new List<clApertura>();
            ordina_aperture();
            foreach (clApertura ap in Aperture)
            {
                if (ap.x < 0) ap.x = 0;
                if (ap.x + ap.b > b) ap.b = Math.Max(0, b - ap.x);
            }
            for (int i = 1; i < Aperture.Count; i++)
            {
                clApertura p = Aperture[i - 1], ap = Aperture[i];
                if (ap.x < p.x + p.b)
                    xml_add_msg_marked("le aperture " + p.numero + " e " + ap.numero + " della parete " + numero + " si sovrappongono",
                        "aperture", "controllo geometria aperture", "controlli", true);
            }
            int n = Aperture.Count + 1;
            Arr_Lx = new double[n, 17];
            // the stretch arrays of the sliding connectors follow the stretches (calcola_k_joint reads them)
            if (connettore_scorrimento_num == null || connettore_scorrimento_num.Length != n) Array.Resize(ref connettore_scorrimento_num, n);
            if (connettore_scorrimento_num_min == null || connettore_scorrimento_num_min.Length != n) Array.Resize(ref connettore_scorrimento_num_min, n);
            double x1 = 0;
            for (int i = 0; i < n; i++)
            {
                double x2 = (i < Aperture.Count) ? Aperture[i].x : b;
                if (x2 < x1) x2 = x1;
                Arr_Lx[i, 0] = x2 - x1;
                Arr_Lx[i, 1] = x1;
                Arr_Lx[i, 2] = (x2 > x1) ? Math.Min(func_hm(x1, x1), func_hm(x2, x2)) : func_hm(x1, x1);
                if (i > 0 && Aperture[i - 1].piedritti != null) Arr_Lx[i, 5] = Aperture[i - 1].cerchiatura * Aperture[i - 1].piedritti.b;
                if (i < Aperture.Count && Aperture[i].piedritti != null) Arr_Lx[i, 6] = Aperture[i].cerchiatura * Aperture[i].piedritti.b;
                Arr_Lx[i, 7] = (i == 0) ? 1 : 0;
                Arr_Lx[i, 8] = (i == n - 1) ? 1 : 0;
                if (i < Aperture.Count) x1 = Math.Max(x1, Aperture[i].x + Aperture[i].b);
            }
            // log wall: the tenons (corner joints, -1 at the wall end) of each solid stretch, which
            // calcola_caratt_mecc turns into the stretch's stiffness and resistance
            if (tipo != 1 || loghouse == null) return;
            Klat_arr = new double[n];
            loghouse.maschiature_efficaci_num = 0;
            loghouse.maschiature_efficaci = new double[n]; // the tenons of each stretch (verifica_scorrimento_LH)
            foreach (double[] m in loghouse.Maschiature)
            {
                double xm = m[0] < 0 ? b : m[0];
                for (int i = 0; i < n; i++)
                    if (xm >= Arr_Lx[i, 1] - 1 && xm <= Arr_Lx[i, 1] + Arr_Lx[i, 0] + 1) { Klat_arr[i]++; loghouse.maschiature_efficaci[i]++; loghouse.maschiature_efficaci_num++; break; }
            }
        }

        /// <summary>
        /// Lateral stiffness in N/mm (as the joints' Kser that Klat_SLU_calcola puts in series with it,
        /// and the drift V/K in mm of verifica_SLD) of a sheathing pier of length L and height h:
        /// bending h^3/(3EI) plus shear 1.2h/(GA), I = t L^3/12, A = t L, t the sheathing (doubled
        /// with pannello_doppio); fixed at the base and free at the top (opt 0) or fixed at both ends
        /// (opt 1, h^3/(12EI)).
        /// </summary>
        public double func_ki(double L, double h, int opt)
        {
            if (L <= 0 || h <= 0) return 0;
            double r = h / L, t = s_pannello * (1 + pannello_doppio);
            return 1 / ((opt == 1 ? 1 : 4) * r * r * r / (legno_pannello.E0m * t) + 1.2 * r / (legno_pannello.Gm * t));
        }

        /// <summary>
        /// Largest total shear of the wall over the combinations: [0] in its plane, [1] orthogonal
        /// to it (only with opt_V_orto 1).
        /// </summary>
        public double[] Vsk_taglio_max(int opt_V_orto)
        {
            double[] r = new double[2];
            if (Sollecitazioni_combinate == null) return r;
            foreach (clSollecitazione s in Sollecitazioni_combinate)
            {
                if (s == null) continue;
                r[0] = Math.Max(r[0], Math.Abs(s.V.Sum()));
                if (opt_V_orto == 1) r[1] = Math.Max(r[1], Math.Abs(s.Vort.Sum()));
            }
            return r;
        }

        /// <summary>
        /// Ductility of a sheathed wall (EC8 8.3, NTC 7.7.3): nails up to 3.1 mm with particle/OSB
        /// boards of 13 mm or plywood of 9 mm make it dissipative (2); nails up to 3.1 mm with boards
        /// of at least 4d give reduced ductility (1); otherwise it is not dissipative (0).
        /// </summary>
        public void verifica_duttilita(ref clParCalcolo ParamCalcolo)
        {
            double d = chiodo != null ? chiodo.d : 0;
            double t = s_pannello;
            string cl = legno_pannello != null && legno_pannello.classe != null ? legno_pannello.classe.ToLower() : "";
            double tmin = (cl.Contains("compensato") || cl.Contains("plywood")) ? 9 : 13;
            dissipativa = 0;
            if (d > 0 && d <= 3.1 && t >= tmin) dissipativa = 2;
            else if (d > 0 && d <= 3.1 && t >= 4 * d) dissipativa = 1;
            esito_duttilita(ParamCalcolo, "chiodi d = " + d + " mm, pannello s = " + t + " mm");
        }

        /// <summary>
        /// Ductility of a log wall from its connectors (EC8 8.3): d up to 12 mm with a wall of at
        /// least 10d is dissipative (2), of at least 8d reduced (1), otherwise not dissipative (0).
        /// </summary>
        public void verifica_duttilita_LH(ref clParCalcolo ParamCalcolo)
        {
            double d = (loghouse != null && loghouse.connettore_bot_top != null) ? loghouse.connettore_bot_top.d : 0;
            double t = s;
            dissipativa = 0;
            if (d > 0 && d <= 12 && t >= 10 * d) dissipativa = 2;
            else if (d > 0 && d <= 12 && t >= 8 * d) dissipativa = 1;
            esito_duttilita(ParamCalcolo, "connettori d = " + d + " mm, parete s = " + t + " mm");
        }

        void esito_duttilita(clParCalcolo ParamCalcolo, string dati)
        {
            int richiesta = (ParamCalcolo != null && ParamCalcolo.q > 1.5) ? 1 : 0;
            status_verifica_duttilità = dissipativa >= richiesta ? 1 : 0;
            string[] liv = { "non dissipativa", "duttilità ridotta", "dissipativa" };
            xml_add_msg_marked("parete " + numero + ": " + dati + " -> " + liv[dissipativa] +
                (status_verifica_duttilità < 1 ? " (non adeguata al fattore q)" : ""),
                "verifica_duttilita", "verifica duttilità", "verifica", status_verifica_duttilità < 1);
        }

        /// <summary>
        /// Sheathing buckling (EC5 9.2.4.2(5)): it may be disregarded when the clear distance
        /// between studs is at most 100 times the board thickness; the factor is 100·t / b_net.
        /// </summary>
        public void verifica_ingobbamento_pannello()
        {
            status_verifica_ingobbamento = -1;
            if (s_pannello <= 0 || montante == null) return;
            double bnet = passo_montanti - montante.b;
            if (bnet <= 0) return;
            status_verifica_ingobbamento = 100 * s_pannello / bnet;
            if (status_verifica_ingobbamento < 1)
                xml_add_msg_marked("parete " + numero + ": luce netta tra i montanti " + Math.Round(bnet) + " mm > 100 x spessore pannello "
                    + s_pannello + " mm", "verifica_ingobbamento", "verifica ingobbamento pannelli", "verifica", true);
        }

        /// <summary>
        /// One entry per load case, in the order of condizioni, in Sollecitazioni_aperture_sbalzi and
        /// Sollecitazioni_condizione_aperture_sbalzi, each sized to the openings plus the two end
        /// cantilevers; stored values of a load case are kept.
        /// </summary>
        public void sollecitazioni_condizione_aperture_sbalzi_check(ref List<clCondizioneCarico> condizioni)
        {
            int n = Aperture.Count + 2;
            List<clSollecitazione> ap = new List<clSollecitazione>();
            List<clSollecitazione> cond = new List<clSollecitazione>();
            if (Sollecitazioni_aperture_sbalzi == null) Sollecitazioni_aperture_sbalzi = new List<clSollecitazione>();
            foreach (clCondizioneCarico c in condizioni)
            {
                clSollecitazione s = clFunctionsGen.func_find_sollecitazione("tag-" + c.tag, 0, ref Sollecitazioni_aperture_sbalzi);
                if (s == null || s.V.Length != n) { s = new clSollecitazione(); s.inizializza(n); s.tag = c.tag; }
                s.tipo = c.tipo; s.numero = c.numero; s.condizione_numero = c.numero; s.descrizione = c.descrizione;
                ap.Add(s);
                clSollecitazione t = new clSollecitazione();
                t.inizializza(n);
                t.copia_da_sollecitazione(s, 0);
                t.tag = s.tag; t.tipo = s.tipo; t.numero = c.numero; t.descrizione = c.descrizione;
                t.idurata_carico_min = c.carico.durata;
                cond.Add(t);
            }
            Sollecitazioni_aperture_sbalzi = ap;
            Sollecitazioni_condizione_aperture_sbalzi = cond;
        }

        /// <summary>
        /// Lists the elements that cross the wall (from intersezioni_travi_data) in its messages.
        /// </summary>
        public void write_report_intersezioni()
        {
            if (intersezioni_travi_data == null || intersezioni_travi_data.Count == 0) return;
            string msg = "intersezioni parete " + numero + ":";
            foreach (double[] r in intersezioni_travi_data)
                msg += "\n - elemento " + r[0] + ": distanza " + r[1] + " mm, quota " + r[2] + " mm, dimensioni " + r[3] + " x " + r[4] + " mm";
            xml_add_msg_marked(msg, "intersezioni", "intersezioni con travi e pilastri", "controlli", false);
        }
    }
}
