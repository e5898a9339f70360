using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ixraVel
{
    partial class clFunctionsGen
    {
        #region vento automatico
        /// <summary>
        /// Automatic wind: for every wall (numero_parete &gt; 0: only that wall; npiano &gt; 0: only
        /// that floor) and every wind condition, sets the shape coefficient of the wall face
        /// (vento_cp_diretto, from the default cpe of vertical walls: windward, leeward or parallel
        /// face, signed so that the force acts along the wind as the storey wind sums read it) and
        /// of the roof pitches it carries (vento_cp_copertura_falda_in/fin, from the default cpe of
        /// the pitch at its slope, windward or leeward). Inner walls get no direct wind. The
        /// project's default coefficients are left as they were. Returns a line per wall when bmsg.
        /// </summary>
        public static string struttura_calcola_carico_vento_automatico(clStruttura_platform_frame struttura, clProgetto Progetto, int npiano, int numero_parete, bool bmsg)
        {
            if (struttura == null || Progetto == null) return "";
            clParCalcolo pc = Progetto.ParametriCalcolo;
            int nv = pc.vento_condizioni.Count;
            if (pc.vento_esiste == 0 || nv == 0)
                return bmsg ? "Carico vento non presente o nessuna condizione di vento definita" : "";
            double alfa0 = pc.vento_alfa_falda;
            double[] cpf0 = (double[])pc.vento_cpe_falda.Clone();
            double[] cpv0 = (double[])pc.vento_cpe_verticali.Clone();
            double H = struttura.H_edif();
            double[] box = struttura.get_Box_fili();
            string msg = "";
            try
            {
                foreach (clParete_PlatformFrame P in struttura.Pareti)
                {
                    if (P == null || P.num_archivio_std == -2) continue;
                    if (numero_parete > 0 && P.numero != numero_parete) continue;
                    if (npiano > 0 && P.piano != npiano) continue;
                    while (P.vento_cp_diretto.Count < nv) P.vento_cp_diretto.Add(0);
                    while (P.vento_cp_copertura_falda_in.Count < nv) P.vento_cp_copertura_falda_in.Add(0);
                    while (P.vento_cp_copertura_falda_fin.Count < nv) P.vento_cp_copertura_falda_fin.Add(0);
                    if (P.vento_cp_diretto.Count > nv) P.vento_cp_diretto.RemoveRange(nv, P.vento_cp_diretto.Count - nv);
                    if (P.vento_cp_copertura_falda_in.Count > nv) P.vento_cp_copertura_falda_in.RemoveRange(nv, P.vento_cp_copertura_falda_in.Count - nv);
                    if (P.vento_cp_copertura_falda_fin.Count > nv) P.vento_cp_copertura_falda_fin.RemoveRange(nv, P.vento_cp_copertura_falda_fin.Count - nv);

                    clParete_PlatformFrame Pp = P;
                    parete_esterna_interna(Pp, ref struttura, 0);
                    bool copertura = P.colmo_h > 0;
                    foreach (clSovraccarico sov in P.carichi)
                        if (sov.solaio_numero > 0 && sov.carico.carico_neve > 0) copertura = true;
                    double[] af = P.alfa_falde_sovraccarichi();
                    for (int k = 0; k < af.Length; k++)
                    {
                        af[k] = Math.Abs(af[k]);
                        if (af[k] <= Math.PI / 2) af[k] = af[k] * 180 / Math.PI; // radianti -> gradi
                    }
                    bool trave = P.num_archivio_std == -1 || P.tag == "trave";
                    string riga = (trave ? "trave " : "parete ") + P.numero.ToString() + " (piano " + P.piano.ToString() + ") : ";

                    for (int i = 0; i < nv; i++)
                    {
                        double dir = pc.vento_condizioni[i].direzione * Math.PI / 180;
                        // h/d dell'edificio con d misurata nella direzione del vento
                        double d = Math.Abs(Math.Cos(dir)) * (box[2] - box[0]) + Math.Abs(Math.Sin(dir)) * (box[3] - box[1]);
                        pc.vento_calcola_cpe_default(d > 0 ? H / d : -1);
                        double[] cpv = (double[])pc.vento_cpe_verticali.Clone();

                        // dL: componente del vento lungo la normale sinistra (alfa + 90°), verso
                        // in cui la forza del cp diretto positivo agisce; dOut lungo la normale esterna
                        double dL = Math.Cos(P.alfa + Math.PI / 2 - dir);
                        double dOut = 0;
                        if (P.esterna == 1) dOut = -dL;
                        if (P.esterna == -1) dOut = dL;
                        if (P.esterna == 2) dOut = -Math.Abs(dL);
                        double cp = 0;
                        if (P.esterna != 0 && !trave)
                        {
                            if (Math.Abs(dOut) < 0.5)
                                cp = Math.Abs(cpv[2]) * (P.esterna == 1 ? -1 : 1); // parete parallela: suzione verso l'esterno
                            else
                                cp = Math.Abs(dOut < 0 ? cpv[0] : cpv[1]) * Math.Sign(dL);
                        }
                        P.vento_cp_diretto[i] = Math.Round(cp, 3);

                        double cpin = 0, cpfin = 0;
                        if (copertura)
                        {
                            if (P.colmo_h > 0)
                            {
                                // timpano: le falde scendono lungo la parete, sopravento quella da
                                // cui arriva il vento lungo la parete
                                double dA = Math.Cos(P.alfa - dir);
                                cpin = cpe_falda(pc, af[0], Math.Abs(dA) >= 0.5 && dA > 0);
                                cpfin = cpe_falda(pc, af[1], Math.Abs(dA) >= 0.5 && dA < 0);
                            }
                            else
                                cpin = cpe_falda(pc, Math.Max(af[0], af[1]), P.esterna != 0 && dOut <= -0.5);
                        }
                        P.vento_cp_copertura_falda_in[i] = Math.Round(cpin, 3);
                        P.vento_cp_copertura_falda_fin[i] = Math.Round(cpfin, 3);
                        riga += pc.vento_condizioni[i].descrizione + " cp = " + P.vento_cp_diretto[i].ToString();
                        if (copertura) riga += ", cpe falde = " + P.vento_cp_copertura_falda_in[i].ToString() + "|" + P.vento_cp_copertura_falda_fin[i].ToString();
                        riga += "; ";
                    }
                    if (bmsg) msg += (msg == "" ? "" : "\n") + riga;
                }
            }
            finally
            {
                pc.vento_alfa_falda = alfa0;
                pc.vento_cpe_falda = cpf0;
                pc.vento_cpe_verticali = cpv0;
            }
            return msg;
        }

        static double cpe_falda(clParCalcolo pc, double alfa_gradi, bool sopravento)
        {
            pc.vento_alfa_falda = Math.Round(alfa_gradi, 1);
            pc.vento_calcola_cpe_default(pc.vento_rHD);
            return sopravento ? pc.vento_cpe_falda[0] : pc.vento_cpe_falda[1];
        }
        #endregion

        #region pareti
        /// <summary>
        /// Colour "(R,G,B)" of a wall for the colour maps of the 3D view: by wall type, service
        /// class, wind (direct / on the pitches), floor loads, outer or inner wall, X-Lam panel
        /// joints and ends, support type, or the value of a wind cp ("vento_cp-tipo-condizione",
        /// tipo 0 direct, 1 first pitch, 2 second pitch). Grey when the datum is absent.
        /// </summary>
        public static string parete_get_color(clParete_PlatformFrame parete, int i1, int i2, string mappa)
        {
            string grigio = clFunctionDisegna.color_get_from_str("grey1");
            if (parete == null) return grigio;
            Func<int, string> tavolozza = n => n <= 0 ? grigio : clFunctionDisegna.color_get_from_str((((n - 1) % 12) + 1).ToString());
            switch (mappa)
            {
                case "num_archivio_std": return tavolozza(parete.num_archivio_std);
                case "classe_servizio":
                    if (parete.classe_servizio == 1) return clFunctionDisegna.color_get_from_str("green");
                    if (parete.classe_servizio == 2) return clFunctionDisegna.color_get_from_str("yellow");
                    if (parete.classe_servizio == 3) return clFunctionDisegna.color_get_from_str("red");
                    return grigio;
                case "carico_vento_dir": return parete.vento_cp_diretto.Any(v => v != 0) ? clFunctionDisegna.color_get_from_str("green") : grigio;
                case "carico_vento_falda":
                    return parete.vento_cp_copertura_falda_in.Any(v => v != 0) || parete.vento_cp_copertura_falda_fin.Any(v => v != 0)
                        ? clFunctionDisegna.color_get_from_str("green") : grigio;
                case "carico_solaio": return parete.carichi.Any(c => c != null && c.solaio_numero > 0) ? clFunctionDisegna.color_get_from_str("green") : grigio;
                case "esterna_interna": return parete.esterna == 0 ? clFunctionDisegna.color_get_from_str("blu") : clFunctionDisegna.color_get_from_str("orange");
                case "giunz.pannelli": return tavolozza(parete.xlam_igiunz_verticali());
                case "giunz.estremità": return tavolozza(parete.XLam.giunz_pannelli_in_fin);
                case "tipo appoggio": return tavolozza(parete.appoggio_tipo == null || parete.appoggio_tipo.Length == 0 ? 0 : func_converti_string_to_int(parete.appoggio_tipo[0] ?? "0"));
            }
            if (mappa.StartsWith("vento_cp-"))
            {
                string[] s = mappa.Split('-');
                if (s.Length < 3) return grigio;
                int tipo = func_converti_string_to_int(s[1]);
                int cond = func_converti_string_to_int(s[2]);
                List<double> l = tipo == 1 ? parete.vento_cp_copertura_falda_in : tipo == 2 ? parete.vento_cp_copertura_falda_fin : parete.vento_cp_diretto;
                if (cond < 0 || cond >= l.Count || l[cond] == 0) return grigio;
                return clFunctionDisegna.color_get_from_str(l[cond] > 0 ? "red" : "blu");
            }
            return grigio;
        }

        /// <summary>
        /// Copies from the source wall to parete what voci lists (codes of frmCopy, each ended by
        /// '|'): "parete_tipo|" the wall type with its archive data, "ancoraggi|" hold-downs,
        /// angle brackets and anchors, "connessione_solaio|" the floor curb and its connection,
        /// "aperture|" the openings that fit the wall. Returns the number of items copied.
        /// </summary>
        public static int parete_copy_da_parete(ref clParete_PlatformFrame origine, ref clParete_PlatformFrame parete, ref clStruttura_platform_frame struttura, string voci)
        {
            if (origine == null || parete == null || struttura == null || ReferenceEquals(origine, parete)) return 0;
            int n = 0;
            XmlDocument d = parete.XmlDoc;
            if (voci.Contains("parete_tipo|") && origine.num_archivio_std != 0)
            {
                parete.num_archivio_std = origine.num_archivio_std;
                if (parete.num_archivio_std > 0) struttura.func_copia_dati_parstd(parete, "full");
                n++;
            }
            if (voci.Contains("ancoraggi|"))
            {
                int npiastre = parete.piastra_tiedown.num_piastre;
                parete.Blocco_HoldDown = new clBloccoPiastre(); parete.Blocco_HoldDown.xml_read(origine.Blocco_HoldDown.xml_write(ref d));
                parete.connettore_holdown = new clConnettore(); parete.connettore_holdown.xml_read(origine.connettore_holdown.xml_write(ref d));
                parete.connettore_tiedown = new clConnettore(); parete.connettore_tiedown.xml_read(origine.connettore_tiedown.xml_write(ref d));
                parete.connettore_scorrimento = new clConnettore(); parete.connettore_scorrimento.xml_read(origine.connettore_scorrimento.xml_write(ref d));
                parete.piastra_tiedown = new clPiastra(); parete.piastra_tiedown.xml_read(origine.piastra_tiedown.xml_write(ref d));
                parete.piastra_tiedown.num_piastre = npiastre;
                parete.tirafondo = new clTirafondo(); parete.tirafondo.xml_read(origine.tirafondo.xml_write(ref d));
                parete.Blocco_HoldDown.angolare_disposizione = origine.Blocco_HoldDown.angolare_disposizione;
                parete.conn_rib_opt = origine.conn_rib_opt;
                parete.conn_rib_aggiuntive = origine.conn_rib_aggiuntive;
                parete.ribaltamento_tipo_conn = origine.ribaltamento_tipo_conn;
                parete.scorrimento_tipo_conn = origine.scorrimento_tipo_conn;
                parete.connettore_scorrimento_passo = origine.connettore_scorrimento_passo;
                n++;
            }
            if (voci.Contains("connessione_solaio|"))
            {
                double[] scf = parete.cordolo_solaio.scostamenti_fili;
                parete.cordolo_solaio = new clTrave(); parete.cordolo_solaio.xml_read(origine.cordolo_solaio.xml_write(ref d));
                parete.cordolo_solaio.scostamenti_fili = scf;
                parete.connettore_cordolo_parete = new clConnettore(); parete.connettore_cordolo_parete.xml_read(origine.connettore_cordolo_parete.xml_write(ref d));
                parete.xlam_solaio_testa_verifica_giunto = origine.xlam_solaio_testa_verifica_giunto;
                n++;
            }
            if (voci.Contains("aperture|"))
            {
                parete.Aperture.Clear();
                foreach (clApertura ap in origine.Aperture)
                {
                    if (ap == null || ap.x + ap.b > parete.b) continue;
                    clApertura a = new clApertura();
                    a.xml_read(ap.xml_write(ref d));
                    parete.Aperture.Add(a);
                }
                n++;
            }
            return n;
        }

        /// <summary>
        /// Splits the wall at the grid points that lie on it (parete_calcola_fili_interni): the
        /// wall keeps the first piece, and a copy of it is added to the structure for each further
        /// piece, with the openings and loads of its stretch. ifilo &gt;= 0 splits only at that
        /// grid point. Returns the new walls (empty when nothing was split).
        /// </summary>
        public static List<clParete_PlatformFrame> parete_explode_List(ref clParete_PlatformFrame parete, ref clStruttura_platform_frame struttura, int ifilo)
        {
            List<clParete_PlatformFrame> res = new List<clParete_PlatformFrame>();
            if (parete == null || struttura == null || parete.filo_in == null || parete.filo_fin == null) return res;
            parete_calcola_fili_interni(ref parete, ref struttura, 0);
            List<clFilo> fili = new List<clFilo>();
            foreach (int nf in parete.fili_interni)
            {
                if (ifilo >= 0 && nf != ifilo) continue;
                clFilo f = func_Find_filofisso("", nf, ref struttura.Fili);
                if (f != null) fili.Add(f);
            }
            if (fili.Count == 0) return res;

            double[] P0 = new double[] { parete.Pin[0], parete.Pin[1] };
            double a = parete.alfa;
            // progressiva di ogni punto di divisione lungo la parete
            List<double> prog = fili.Select(f => (f.x - P0[0]) * Math.Cos(a) + (f.y - P0[1]) * Math.Sin(a)).ToList();
            prog.Add(parete.b);
            fili.Add(parete.filo_fin);
            double[] scf = (double[])parete.scostamenti_fili.Clone();
            List<clApertura> aperture = new List<clApertura>(parete.Aperture);
            clFilo filo_prec = parete.filo_in;
            double x0 = 0;
            for (int k = 0; k < fili.Count; k++)
            {
                clParete_PlatformFrame p = parete;
                if (k > 0)
                {
                    p = new clParete_PlatformFrame();
                    p.inizializza_default(struttura.tipo);
                    p.xml_read(parete.xml_write(ref p.XmlDoc));
                    p.numero = struttura.get_numero_parete_new("");
                    p.tag = parete.tag;
                    struttura.Pareti.Add(p);
                    res.Add(p);
                }
                p.filo_in = filo_prec;
                p.filo_fin = fili[k];
                double x1 = prog[k];
                double afilo = geomAngle(new double[] { filo_prec.x, filo_prec.y }, new double[] { fili[k].x, fili[k].y });
                p.scostamenti_fili = new double[scf.Length];
                Array.Copy(scf, p.scostamenti_fili, scf.Length);
                // agli estremi interni lo scostamento perpendicolare riporta la parete sulla sua linea
                if (k > 0) { p.scostamenti_fili[0] = 0; p.scostamenti_fili[1] = scostamento_perp(P0, a, x0, filo_prec, afilo); }
                if (k < fili.Count - 1) { p.scostamenti_fili[2] = 0; p.scostamenti_fili[3] = scostamento_perp(P0, a, x1, fili[k], afilo); }
                p.func_geometria_da_fili();
                p.Aperture = new List<clApertura>();
                foreach (clApertura ap in aperture)
                {
                    double xm = ap.x + ap.b / 2;
                    if (xm < x0 || xm >= x1) continue;
                    clApertura an = ap;
                    if (k > 0) { an = new clApertura(); an.xml_read(ap.xml_write(ref p.XmlDoc)); }
                    an.x = ap.x - x0;
                    p.Aperture.Add(an);
                }
                clParete_PlatformFrame pr = p;
                foreach (clSovraccarico c in p.carichi) c.calcola_L_da_parete(ref pr);
                filo_prec = fili[k];
                x0 = x1;
            }
            return res;
        }

        static double scostamento_perp(double[] P0, double a, double x, clFilo f, double afilo)
        {
            double[] Q = geomPolar(P0, a, x);
            return (Q[0] - f.x) * Math.Cos(afilo - Math.PI / 2) + (Q[1] - f.y) * Math.Sin(afilo - Math.PI / 2);
        }

        /// <summary>
        /// Grid points lying on the wall between its end grid points (within tol mm of their line,
        /// opt &gt; 0 or 20 mm), other than those two, ordered from the start: written in
        /// parete.fili_interni.
        /// </summary>
        public static void parete_calcola_fili_interni(ref clParete_PlatformFrame parete, ref clStruttura_platform_frame struttura, int opt)
        {
            if (parete == null) return;
            parete.fili_interni = new List<int>();
            if (struttura == null || parete.Pin == null || parete.Pfin == null || parete.b <= 0) return;
            double tol = opt > 0 ? opt : 20;
            // linea dei fili di estremità (la parete può esserne scostata), altrimenti la parete
            double[] A = parete.filo_in != null ? new double[] { parete.filo_in.x, parete.filo_in.y } : parete.Pin;
            double[] B = parete.filo_fin != null ? new double[] { parete.filo_fin.x, parete.filo_fin.y } : parete.Pfin;
            double L = geomDistance(A, B);
            if (L <= 0) { A = parete.Pin; B = parete.Pfin; L = geomDistance(A, B); }
            double a = geomAngle(A, B);
            List<double[]> trovati = new List<double[]>();
            foreach (clFilo f in struttura.Fili)
            {
                if (f == null || ReferenceEquals(f, parete.filo_in) || ReferenceEquals(f, parete.filo_fin)) continue;
                if (parete.filo_in != null && f.numero == parete.filo_in.numero) continue;
                if (parete.filo_fin != null && f.numero == parete.filo_fin.numero) continue;
                double dx = f.x - A[0], dy = f.y - A[1];
                double x = dx * Math.Cos(a) + dy * Math.Sin(a);
                double y = -dx * Math.Sin(a) + dy * Math.Cos(a);
                if (Math.Abs(y) <= tol && x > tol && x < L - tol) trovati.Add(new double[] { x, f.numero });
            }
            foreach (double[] t in trovati.OrderBy(t => t[0])) parete.fili_interni.Add((int)t[1]);
        }

        /// <summary>
        /// Numbers of the other walls and beams that lie on the same line as parete (within tol
        /// mm, opt &gt; 0 or 20 mm), overlap it along its length by more than tol and share part of
        /// its height.
        /// </summary>
        public static List<int> parete_verifica_sovrapposizioni(ref clParete_PlatformFrame parete, ref clStruttura_platform_frame struttura, int opt)
        {
            List<int> res = new List<int>();
            if (parete == null || struttura == null || parete.Pin == null || parete.Pfin == null || parete.b <= 0) return res;
            double tol = opt > 0 ? opt : 20;
            double a = geomAngle(parete.Pin, parete.Pfin);
            double z0 = parete.Pin.Length > 2 ? parete.Pin[2] : 0;
            foreach (clParete_PlatformFrame w in struttura.Pareti)
            {
                if (w == null || ReferenceEquals(w, parete) || w.Pin == null || w.Pfin == null) continue;
                if (w.piano != parete.piano) continue;
                double wz = w.Pin.Length > 2 ? w.Pin[2] : 0;
                if (wz >= z0 + parete.h - tol || wz + w.h <= z0 + tol) continue;
                double[] xs = new double[2];
                bool allineata = true;
                int i = 0;
                foreach (double[] q in new double[][] { w.Pin, w.Pfin })
                {
                    double dx = q[0] - parete.Pin[0], dy = q[1] - parete.Pin[1];
                    xs[i++] = dx * Math.Cos(a) + dy * Math.Sin(a);
                    if (Math.Abs(-dx * Math.Sin(a) + dy * Math.Cos(a)) > tol) allineata = false;
                }
                if (!allineata) continue;
                double sovr = Math.Min(parete.b, Math.Max(xs[0], xs[1])) - Math.Max(0, Math.Min(xs[0], xs[1]));
                if (sovr > tol && !res.Contains(w.numero)) res.Add(w.numero);
            }
            return res;
        }
        #endregion

        #region verifiche piani
        /// <summary>
        /// Largest interstorey drifts of each floor in the four directions spostam_max_dir0 + 0,
        /// 90, 180, 270 degrees: row 1 SLD and row 2 SLV (7.3.3.3) of spost_max, from the drifts
        /// of the structural walls of the floor that act in that direction. Also the total weight
        /// above each storey (Peso_tot) and the largest stability coefficient Teta of the
        /// structure (Teta_max).
        /// </summary>
        public static void struttura_calcola_spostamenti_massimi(clStruttura_platform_frame struttura, clProgetto Progetto)
        {
            if (struttura == null || Progetto == null) return;
            double dir0 = Progetto.ParametriCalcolo.spostam_max_dir0;
            double mi = Progetto.ParametriCalcolo.mi_7333();
            struttura.Teta_max = -1;
            foreach (clPiano piano in struttura.Piani)
            {
                if (piano == null) continue;
                piano.spostam_max_dir0 = dir0;
                piano.spost_max = new double[4, 4];
                piano.Peso_tot = 0;
                foreach (clPiano p2 in struttura.Piani)
                    if (p2 != null && p2.h_fond >= piano.h_fond) piano.Peso_tot += p2.massa_sismica;
                foreach (clParete_PlatformFrame P in struttura.Pareti)
                {
                    if (P == null || P.piano != piano.numero || P.num_archivio_std < 0 || P.drift_SLD == null || P.drift_SLD.Length < 3) continue;
                    for (int k = 0; k < 4; k++)
                    {
                        double c = Math.Abs(Math.Cos(P.alfa - (dir0 + 90 * k) * Math.PI / 180));
                        if (c < Math.Cos(Math.PI / 4)) continue;
                        piano.spost_max[1, k] = Math.Max(piano.spost_max[1, k], P.drift_SLD[1]);
                        piano.spost_max[2, k] = Math.Max(piano.spost_max[2, k], P.drift_SLD[2]);
                    }
                }
                if (piano.h_interpiano > 0) struttura.Teta_max = Math.Max(struttura.Teta_max, piano.Teta(mi)[0]);
            }
        }

        /// <summary>
        /// Mass and stiffness centres of each floor: eccentricity Pg - Pk (ecc_GK), accidental
        /// eccentricity (sisma_ecc_acc, default 5%, of the plan size: ecc_GK_add), their total
        /// (ecc_GK_tot) and the distance of the mass centre from the geometric one (ecc_GK_piano).
        /// Warns in the structure's report when an eccentricity exceeds 0.30 times the torsional
        /// radius sqrt(Krot / K) in that direction.
        /// </summary>
        public static void struttura_verifica_baricentri_piani(clStruttura_platform_frame struttura, clProgetto Progetto)
        {
            if (struttura == null || Progetto == null) return;
            double ecc = Progetto.ParametriCalcolo.sisma_ecc_acc > 0 ? Progetto.ParametriCalcolo.sisma_ecc_acc : 0.05;
            string titolo = "controllo baricentri";
            foreach (clPiano piano in struttura.Piani)
            {
                if (piano == null || (piano.Klat_x <= 0 && piano.Klat_y <= 0)) continue;
                double[] L = new double[2];
                List<clParete_PlatformFrame> pp = struttura.Pareti.Where(p => p != null && p.piano == piano.numero && p.Pin != null && p.Pfin != null).ToList();
                if (pp.Count > 0)
                {
                    L[0] = pp.Max(p => Math.Max(p.Pin[0], p.Pfin[0])) - pp.Min(p => Math.Min(p.Pin[0], p.Pfin[0]));
                    L[1] = pp.Max(p => Math.Max(p.Pin[1], p.Pfin[1])) - pp.Min(p => Math.Min(p.Pin[1], p.Pfin[1]));
                }
                for (int i = 0; i < 2; i++)
                {
                    piano.ecc_GK[i] = piano.Pg[i] - piano.Pk[i];
                    piano.ecc_GK_add[i] = ecc * L[i];
                    piano.ecc_GK_tot[i] = Math.Abs(piano.ecc_GK[i]) + piano.ecc_GK_add[i];
                    piano.ecc_GK_piano[i] = piano.Pg[i] - piano.Pgeom[i];
                }
                // raggio torsionale: rx con la rigidezza in Y, ry con quella in X
                double[] r = new double[] { piano.Klat_y > 0 ? Math.Sqrt(piano.Krot / piano.Klat_y) : 0, piano.Klat_x > 0 ? Math.Sqrt(piano.Krot / piano.Klat_x) : 0 };
                for (int i = 0; i < 2; i++)
                {
                    if (r[i] <= 0 || Math.Abs(piano.ecc_GK[i]) <= 0.3 * r[i]) continue;
                    string msg = "Attenzione! Piano " + piano.numero.ToString() + ": eccentricità tra baricentro delle masse e delle rigidezze in " + (i == 0 ? "X" : "Y") +
                        " e = " + Math.Round(Math.Abs(piano.ecc_GK[i]), 0).ToString() + " mm > 0.30 r = " + Math.Round(0.3 * r[i], 0).ToString() +
                        " mm (r = raggio torsionale): struttura torsionalmente deformabile";
                    struttura.xml_add_msg_marked(msg, titolo, titolo, "verifica", true);
                }
            }
        }

        /// <summary>
        /// Overturning of the blockhaus storeys under the SLV storey forces: for each storey and
        /// direction X/Y, the moment of the forces of the floors above about its base against the
        /// stabilising moment of their seismic weight at half the plan size. Sets
        /// status_ver_ribalt_glob (smallest Ms/Mr, -1 when nothing was checked) and returns the
        /// table: two header rows and one row per storey and direction. opt 0 also writes the
        /// failures in the structure's report.
        /// </summary>
        public static List<string[]> strutturaBH_verifica_ribaltamento_piani(clStruttura_platform_frame struttura, clProgetto Progetto, int opt = 0)
        {
            List<string[]> righe = new List<string[]>();
            if (struttura == null) return righe;
            righe.Add(new string[] { "piano", "dir.", "Mr", "Ms", "Ms/Mr" });
            righe.Add(new string[] { "n.", "", "[kNm]", "[kNm]", "" });
            struttura.status_ver_ribalt_glob = -1;
            List<clPiano> piani = struttura.Piani.Where(p => p != null).OrderBy(p => p.h_fond).ToList();
            foreach (clPiano piano in piani)
            {
                List<clParete_PlatformFrame> pp = struttura.Pareti.Where(p => p != null && p.piano == piano.numero && p.Pin != null && p.Pfin != null).ToList();
                if (pp.Count == 0) continue;
                double[] B = new double[] {
                    pp.Max(p => Math.Max(p.Pin[0], p.Pfin[0])) - pp.Min(p => Math.Min(p.Pin[0], p.Pfin[0])),
                    pp.Max(p => Math.Max(p.Pin[1], p.Pfin[1])) - pp.Min(p => Math.Min(p.Pin[1], p.Pfin[1])) };
                for (int i = 0; i < 2; i++)
                {
                    double Mr = 0, Ms = 0;
                    foreach (clPiano sup in piani)
                    {
                        if (sup.h_fond < piano.h_fond) continue;
                        double F = i == 0 ? sup.Ts_piano[2] : sup.TsY_piano[2];
                        Mr += F * (sup.h_fond - piano.h_fond + piano.h_interpiano) / 1000;
                        Ms += sup.massa_sismica * B[i] / 2 / 1000;
                    }
                    if (Mr <= 0) continue;
                    double cs = Math.Round(Math.Min(999, Ms / Mr), 3);
                    struttura.status_ver_ribalt_glob = struttura.status_ver_ribalt_glob < 0 ? cs : Math.Min(struttura.status_ver_ribalt_glob, cs);
                    righe.Add(new string[] { piano.numero.ToString(), i == 0 ? "X" : "Y", Math.Round(Mr, 2).ToString("0.00"), Math.Round(Ms, 2).ToString("0.00"), cs.ToString("0.000") });
                    if (opt == 0 && cs < 1)
                        struttura.xml_add_msg_marked("Piano " + piano.numero.ToString() + " dir. " + (i == 0 ? "X" : "Y") + ": verifica a ribaltamento non soddisfatta (Ms/Mr = " + cs.ToString("0.000") + ")",
                            "verifica ribaltamento piani", "verifica ribaltamento piani", "verifica", true);
                }
            }
            return righe;
        }
        #endregion
    }
}
