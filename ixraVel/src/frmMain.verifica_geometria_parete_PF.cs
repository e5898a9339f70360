/*
 * Prepares and checks the walls and storeys of a timber structure held in struttura_platformframe,
 * turns the results into reports, and draws them on the VD1 and VD2 drawing controls.
 * verifica_geometria_parete_PF is the shared step that brings a wall's geometry, connector
 * capacities and loads up to date, and the log-wall, X-Lam check, generator and DXF import paths
 * all call it for each wall they touch. calcola_sollecitazioni_paretePF builds one action per load
 * condition for a wall. calcola_taglianti_piano spreads the seismic force over the storeys from
 * the spectrum of spettro_Sd. The results methods read the safety factors that the walls' checks
 * have left in their ListVer_ lists and status_verifica_gen. Calculation parameters come from
 * Progetto.ParametriCalcolo, and report text goes to RTB_report and RTB_verifica.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using AxVDProLib5;
using VDProLib5;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region pareti: geometria, carichi e sollecitazioni

        /// <summary>
        /// Geometry of a platform-frame / log / X-Lam wall: height from its storey, panels and
        /// studs, stiffness and connections (parete_calcola_pannello_montanti), joint stiffness and
        /// the loads it carries. bshow shows the wall's control messages.
        /// </summary>
        private void verifica_geometria_parete_PF(clParete_PlatformFrame parete, ref AxVDPro VD, bool bshow)
        {
            if (parete == null || struttura_platformframe == null) return;
            // A wall tagged "new" is left exactly as it is: no geometry, capacities or loads are
            // computed for it.
            if (parete.tag == "new") return;
            // The && chain tries the archive copy only for log walls and only when the archive has
            // sections, and the log beam takes the section's size only when the copy reports
            // success; otherwise the beam keeps its current b and h.
            if (parete.tipo == 1 && ArchivioSezioniLog.Count > 0 && parete.loghouse.sezione.copia_da_archivio_log(ArchivioSezioniLog, parete.loghouse.sezione.id, parete.loghouse.sezione.numero))
            { parete.loghouse.trave.b = parete.loghouse.sezione.b; parete.loghouse.trave.h = parete.loghouse.sezione.h; } // the log is the section's (as inizializza_default sets it)
            // The log beam's timber data is checked after its size may have changed above.
            if (parete.tipo == 1) func_verifica_legno_trave(parete.loghouse.trave);
            // The storey is looked up by the wall's storey number; when it is not found the height
            // and base level steps below are skipped and the wall keeps its stored values.
            clPiano piano = clFunctionsGen.func_Find_piano("", parete.piano, ref struttura_platformframe.Piani);
            // Only a wall with no height (h <= 0) takes it from the interstorey height; a height
            // already set is kept.
            if (piano != null && parete.h <= 0) parete.h_calcola_da_interpiano(piano.h_interpiano);
            // the wall stands on the storey below (h_fond is the storey top)
            if (piano != null) { parete.Pin[2] = piano.h_fond - piano.h_interpiano + parete.scostamenti_z_inf[0]; parete.Pfin[2] = parete.Pin[2]; }
            // The plan angle is recomputed from the two ends only when the wall is not tagged
            // "std" and num_archivio_std is not -2; in either of those cases the stored alfa is
            // kept.
            if (parete.tag != "std" && parete.num_archivio_std != -2)
                parete.alfa = clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] });
            func_verifica_legno_trave(parete.trave);
            func_verifica_legno_trave(parete.montante);
            // The floor curb, sill beam and floor beam are checked in turn by building a
            // three-element array and looping over it.
            foreach (clTrave t in new[] { parete.cordolo_solaio, parete.trave_banchina, parete.trave_solaio }) func_verifica_legno_trave(t);
            // Runs only for platform-frame walls (tipo 0), and only when the panel thickness is
            // positive and both the nail and the panel timber are set.
            if (parete.tipo == 0 && parete.s_pannello > 0 && parete.chiodo != null && parete.legno_pannello != null)
            {
                // portata FvRk del chiodo pannello-montante (EC5 8.2.2), letta da calcola_caratt_mecc
                clTrave pannello = new clTrave(), mont = parete.montante, nessuna = null;
                // The sheathing panel is modelled as a beam of square section whose side equals
                // the panel thickness, so it can take the place of the first member of a
                // timber-to-timber joint.
                pannello.legno = parete.legno_pannello; pannello.b = pannello.h = parete.s_pannello;
                clConnettore chiodo = parete.chiodo;
                // A fresh default joint is built only to carry this one calculation; it is not
                // stored on the wall.
                clUnione u = new clUnione(); u.inizializza_default();
                // The nail's penetration into the stud is its length minus the panel thickness,
                // held at zero or more; for example a 60 mm nail through a 15 mm panel gives 45
                // mm, while a 12 mm nail through that panel gives 0.
                clFunctionsGen.calcolo_Rd_UB_legno_legno(ref pannello, ref mont, ref nessuna, parete.s_pannello, Math.Max(0, chiodo.L - parete.s_pannello), 0, ref chiodo, ref u, 999, 999, 999);
            }
            if (parete.tipo == 1)
            {
                // portate FvRk (EC5 8.2.2) della vite log-log (connettore_bot_top) e della vite log-dormiente
                // (viti_dormiente_fondazione), lette da calcola_caratt_mecc e dalle verifiche a scorrimento e taglio
                clTrave log1 = parete.loghouse.trave, log2 = parete.loghouse.trave, dorm = parete.trave_banchina, nessuna = null;
                clConnettore vite = parete.loghouse.connettore_bot_top, vite_dorm = parete.viti_dormiente_fondazione;
                clUnione u = new clUnione(); u.inizializza_default();
                // The screw's penetration into the lower log is the screw length minus one log
                // height, held at zero or more; for example a 200 mm screw through a 120 mm log
                // gives 80 mm.
                clFunctionsGen.calcolo_Rd_UB_legno_legno(ref log1, ref log2, ref nessuna, log1.h, Math.Max(0, vite.L - log1.h), 0, ref vite, ref u, 999, 999, 999);
                // The sill screw is computed only when esiste is 1, and it reuses the joint object
                // u from the log-to-log call.
                if (vite_dorm.esiste == 1) clFunctionsGen.calcolo_Rd_UB_legno_legno(ref log1, ref dorm, ref nessuna, log1.h, Math.Max(0, vite_dorm.L - log1.h), 0, ref vite_dorm, ref u, 999, 999, 999);
            }
            // The panels and studs are laid out here, after the member sizes above have been
            // checked.
            clFunctionDisegna.parete_calcola_pannello_montanti(parete, ref VD, ref struttura_platformframe);
            // Stud intersections are checked for every wall except those tagged "std".
            if (parete.tag != "std") parete.PF_verifica_posMontanti_intersezioni();
            // Joint stiffness is computed only for walls that are not log walls and that have at
            // least one segment in Arr_Lx; the null test keeps the segment count from being read
            // on a missing array.
            if (parete.tipo != 1 && parete.Arr_Lx != null && parete.Arr_Lx.GetLength(0) > 0) parete.calcola_k_joint();
            // Loads are computed last, once the geometry and layout above are up to date.
            parete.calcola_carichi(ref VD);
            // The wall's control messages go to RTB_report only when the caller asks for them.
            if (bshow) show_report_WB_Controlli(parete.xMessaggi, true, ref RTB_report);
        }

        /// <summary>Log wall: log section from the archive, log heights, then the wall geometry; bshow redraws it in 2D.</summary>
        private void verifica_geometria_parete_LOG(clParete_PlatformFrame parete, bool bshow)
        {
            if (parete == null) return;
            // Refreshes the section from the archive; unlike the log step in
            // verifica_geometria_parete_PF, the returned success flag is not used here.
            if (ArchivioSezioniLog.Count > 0)
                parete.loghouse.sezione.copia_da_archivio_log(ArchivioSezioniLog, parete.loghouse.sezione.id, parete.loghouse.sezione.numero);
            func_verifica_legno_trave(parete.trave);
            // The last log's height is computed from the section height; a section with no height
            // leaves it unchanged.
            if (parete.loghouse.sezione.h > 0) parete.last_log_h_calcola(parete.loghouse.sezione.h, 1);
            // The full wall geometry is run on VD1 with its own report turned off, so that when
            // bshow is set the report is shown only once, after the 2D drawing below.
            verifica_geometria_parete_PF(parete, ref VD1, false);
            if (bshow)
            {
                disegna_parete_PF_2D(parete, ref VD1, true, true);
                show_report_WB_Controlli(parete.xMessaggi, true, ref RTB_report);
            }
        }

        /// <summary>
        /// Actions of a wall, one per load condition of the structure and in their order (the
        /// combinations index them so), in Sollecitazioni and Sollecitazioni_SLD: its own weight
        /// and seismic mass, the wall overload ("pp", "perm", "variabile-n"), the floor and line
        /// loads it carries per load kind, the wind on the roof it carries (cp of its pitches,
        /// positive downwards) and on its face (Vort = cp p in kN/m2). The seismic shears and
        /// the storey wind shears are added by the storey calculation.
        /// </summary>
        private void calcola_sollecitazioni_paretePF(clParete_PlatformFrame parete)
        {
            if (parete == null) return;
            // Arr_Lx must be set before this method is called, since its row count (the wall's
            // segments) sizes every action built below.
            int nseg = parete.Arr_Lx.GetLength(0);
            // Both action lists are rebuilt from scratch, so any actions left from an earlier run,
            // including the storey shears added elsewhere, are discarded.
            parete.Sollecitazioni = new List<clSollecitazione>();
            parete.Sollecitazioni_SLD = new List<clSollecitazione>();
            // Each load condition adds one action to Sollecitazioni and one to Sollecitazioni_SLD,
            // so the two lists have the same length and order as Condizioni_Carico, and position i
            // in each refers to the same condition.
            foreach (clCondizioneCarico c in struttura_platformframe.Condizioni_Carico)
                foreach (List<clSollecitazione> l in new[] { parete.Sollecitazioni, parete.Sollecitazioni_SLD })
                {
                    clSollecitazione S = new clSollecitazione();
                    S.inizializza(nseg);
                    // The action's number and its condition number are both set to the condition's
                    // number, and the tag is later searched as "tag-" plus the load kind.
                    S.numero = c.numero; S.condizione_numero = c.numero; S.tag = c.tag; S.descrizione = c.descrizione;
                    S.tipo = c.tipo; S.idurata_carico_min = c.carico.durata;
                    l.Add(S);
                }
            // The wall's loads, its seismic mass and its own overload are worked out in this order
            // before the per-load loop below reads parete.carichi.
            parete.calcola_carichi(ref VD1);
            clFunctionsGen.paretePF_calcola_massa_sismica(ref parete, ref Progetto.ParametriCalcolo);
            clFunctionsGen.func_calcola_sollecitazioni_sovr_parete(ref parete, ref VD1);

            // pressione del vento di riferimento (come per le capriate): p / cp, o quella esplicita
            clParCalcolo pc = Progetto.ParametriCalcolo;
            // The reference pressure is the stored pressure divided by the stored cp when that cp
            // is positive; for example 960 with cp 0.8 gives 1200. An explicit pressure above zero
            // then replaces it outright.
            double pv = pc.vento_cp > 0 ? pc.vento_pressione / pc.vento_cp : pc.vento_pressione;
            if (pc.vento_pressione_espl > 0) pv = pc.vento_pressione_espl;
            // With wind turned off, nv is 0, so none of the wind loops below run.
            int nv = pc.vento_esiste == 1 ? pc.vento_condizioni.Count : 0;
            while (parete.vento_cp_diretto.Count < nv) parete.vento_cp_diretto.Add(0); // one cp per wind condition (the storey wind reads them)
            // The helper adds load q of overload sov to the action tagged "tag-" plus the given
            // kind, and only to the ultimate list Sollecitazioni; a missing action or a zero load
            // is skipped.
            Action<string, double, clSovraccarico> carica = (tag, q, sov) =>
            {
                clSollecitazione S = clFunctionsGen.func_find_sollecitazione("tag-" + tag, 0, ref parete.Sollecitazioni);
                if (S != null && q != 0) clFunctionsGen.func_calcola_sollecitazione(q, sov, S, parete, -90, ref VD1);
            };
            foreach (clSovraccarico sov in parete.carichi)
            {
                // The wall overload is skipped here because
                // func_calcola_sollecitazioni_sovr_parete has already applied it above.
                if (sov == null || sov.tag == "sovr_parete") continue;
                clCarico q = sov.carico;
                // A negative stored load means the value calculated from the floor is used
                // instead, held at zero or more; for example carico_pp -1 with solaio_pp_calcolato
                // 1.2 gives 1.2, and with -0.3 it gives 0. The permanent load on the next line
                // follows the same rule.
                double qpp = q.carico_pp < 0 ? Math.Max(0, sov.solaio_pp_calcolato) : q.carico_pp;
                double qperm = q.carico_perm < 0 ? Math.Max(0, sov.solaio_perm_calcolato) : q.carico_perm;
                carica("pp", qpp, sov);
                carica("perm", qperm, sov);
                // Variable loads go to the action whose tag is "variabile-" followed by the load's
                // category, so each category fills its own condition.
                carica("variabile-" + q.cat_var, q.carico_var, sov);
                // An explicit snow load wins whenever it is positive; otherwise the computed snow
                // load is used.
                carica("neve", q.carico_neve_espl > 0 ? q.carico_neve_espl : q.carico_neve, sov);
                // Only a load that carries snow counts as a roof load, and only roof loads receive
                // the roof wind below.
                bool copertura = q.carico_neve > 0 || q.carico_neve_espl > 0;
                // One wind action per wind condition, limited both by nv and by how many cp values
                // the first roof pitch has.
                for (int j = 0; j < nv && copertura && j < parete.vento_cp_copertura_falda_in.Count; j++)
                {
                    double cp = parete.vento_cp_copertura_falda_in[j];
                    // With a ridge (colmo_h > 0) and a cp for the second pitch, the two pitches
                    // are averaged; for example -0.6 and 0.2 give -0.2, which with pv 1200 gives a
                    // load of -0.24. The sign is kept, so suction enters as a negative load.
                    if (parete.colmo_h > 0 && j < parete.vento_cp_copertura_falda_fin.Count) cp = (cp + parete.vento_cp_copertura_falda_fin[j]) / 2;
                    carica("vento-" + j, cp * pv / 1000, sov);
                }
            }
            // The wind on the wall face fills Vort in every segment with |cp|·pv/1000, so the sign
            // of cp is dropped; for example cp -0.7 with pv 1200 gives 0.84. The cp list was
            // padded to nv entries above, so index j is always present.
            for (int j = 0; j < nv; j++)
            {
                clSollecitazione S = clFunctionsGen.func_find_sollecitazione("tag-vento-" + j, 0, ref parete.Sollecitazioni);
                if (S != null) for (int k = 0; k < S.Vort.Length; k++) S.Vort[k] = Math.Abs(parete.vento_cp_diretto[j]) * pv / 1000;
            }
        }

        #endregion

        #region piani: tagli sismici e regolarità

        /// <summary>
        /// Design spectrum ordinate Sd(T)/g of limit state k (0 SLO, 1 SLD, 2 SLV, 3 SLC),
        /// NTC 3.2.3.2: ag S eta F0 on the plateau, with eta = 1/q (q_sld for SLO/SLD).
        /// </summary>
        private double spettro_Sd(int k, double T, bool elastico)
        {
            clParCalcolo pc = Progetto.ParametriCalcolo;
            // Limit state index k selects the peak ground acceleration: 0 SLO, 1 SLD, 2 SLV, and
            // any other value SLC.
            double ag = k == 0 ? pc.AgSLO : k == 1 ? pc.AgSLD : k == 2 ? pc.AgSLV : pc.AgSLC;
            // A value above 2 is taken as m/s² and turned into units of g; for example 2.45
            // becomes about 0.25.
            if (ag > 2) ag = ag / 9.81;
            // Each spectrum parameter is read per limit state through val_k, with a fixed default
            // when the array is missing or the entry is not positive.
            double F0 = val_k(pc.F0, k, 2.5), Tb = val_k(pc.Tb, k, 0.15), Tc = val_k(pc.Tc, k, 0.5), Td = val_k(pc.Td, k, 2);
            // Soil factor times topographic factor; a topographic factor of zero or less counts as
            // 1.
            double S = val_k(pc.Ss, k, 1) * (pc.St > 0 ? pc.St : 1);
            // SLO and SLD use q_sld, SLV and SLC use q, and either one counts as 1 when it is not
            // set.
            double q = k < 2 ? (pc.q_sld > 0 ? pc.q_sld : 1) : (pc.q > 0 ? pc.q : 1);
            double eta = elastico ? 1 : 1 / q;
            double Se;
            // Four branches of the spectrum. At T = 0 the first branch reduces to ag·S; on the
            // plateau, with ag 0.25, S 1.2, F0 2.5 and q 2 (eta 0.5), Se = 0.25·1.2·0.5·2.5 =
            // 0.375. Beyond Tc it falls as 1/T, and beyond Td as 1/T².
            if (T < Tb) Se = ag * S * eta * F0 * (T / Tb + 1 / (eta * F0) * (1 - T / Tb));
            else if (T < Tc) Se = ag * S * eta * F0;
            else if (T < Td) Se = ag * S * eta * F0 * Tc / T;
            else Se = ag * S * eta * F0 * Tc * Td / (T * T);
            // The lower bound of 0.2·ag applies only to the design spectrum of SLV and SLC; the
            // elastic spectrum and SLO/SLD are left unbounded.
            if (!elastico && k >= 2) Se = Math.Max(Se, 0.2 * ag);
            return Se;
        }

        /// <summary>
        /// Returns entry k, or the last entry when the array is shorter; for example {2.4, 2.5}
        /// with k = 3 gives 2.5. A missing or empty array, or an entry of zero or less, gives def.
        /// </summary>
        private static double val_k(double[] arr, int k, double def)
        {
            if (arr == null || arr.Length == 0) return def;
            double v = arr[Math.Min(k, arr.Length - 1)];
            return v > 0 ? v : def;
        }

        /// <summary>
        /// Storey forces of the linear static analysis (NTC 7.3.3.2) for the four limit states:
        /// Fh = Sd(T1) W lambda, Fi = Fh zi Wi / sum(zj Wj) (zi: storey top h_fond), storey shear
        /// summed from the top (or the storey's imposed values), torsion of the storey forces about
        /// the stiffness centre (MtsX/Y, kNm) and accidental torsion sisma_ecc_acc times the plan
        /// size. Written in the storeys (Ts_piano, Ts, MtsX/Y, MtsX/Y_acc_piano) and in xPiani.
        /// </summary>
        private void calcola_taglianti_piano(ref XmlNode xPiani)
        {
            clStruttura_platform_frame s = struttura_platformframe;
            if (s == null || s.Piani.Count == 0) return;
            // The storeys are sorted in a copy of the list, so the order of s.Piani is untouched,
            // while the results are still written into the structure's own storey objects.
            List<clPiano> piani = new List<clPiano>(s.Piani);
            piani.Sort((a, b) => a.h_fond.CompareTo(b.h_fond));
            double T1 = Progetto.ParametriCalcolo.T1;
            // When T1 is not set it is estimated as 0.05·H^0.75, with H held at 0.1 or more; for
            // example H = 6 gives about 0.19 s.
            if (T1 <= 0) T1 = 0.05 * Math.Pow(Math.Max(Progetto.ParametriCalcolo.H, 0.1), 0.75);
            double W = 0, Wz = 0;
            // W is the total seismic mass, and Wz is the sum of each mass times the height of its
            // storey top, which is the denominator of the force distribution.
            foreach (clPiano p in piani) { W += p.massa_sismica; Wz += p.massa_sismica * p.h_fond; }
            double Tc = val_k(Progetto.ParametriCalcolo.Tc, 2, 0.5);
            // lambda is 0.85 only when T1 is below 2·Tc of SLV and there are at least three
            // storeys; otherwise it is 1.
            double lambda = (T1 < 2 * Tc && piani.Count >= 3) ? 0.85 : 1.0;
            double[] Lx = new double[2];
            double[] box = null;
            // A failed box lookup is ignored; Lx then stays at zero and the accidental torsion
            // comes out as zero.
            try { box = (double[])s.get_Box_fili(); } catch { }
            // Lx[0] is the plan size along x and Lx[1] the plan size along y, each taken from
            // opposite corners of the box.
            if (box != null && box.Length >= 4) { Lx[0] = Math.Abs(box[2] - box[0]); Lx[1] = Math.Abs(box[3] - box[1]); }
            // The accidental eccentricity defaults to 0.05 of the plan size when it is not set.
            double ecc = Progetto.ParametriCalcolo.sisma_ecc_acc > 0 ? Progetto.ParametriCalcolo.sisma_ecc_acc : 0.05;
            for (int k = 0; k < 4; k++)
            {
                // The total base force of limit state k is the design spectrum at T1 times the
                // total mass times lambda.
                double Fh = spettro_Sd(k, T1, false) * W * lambda;
                double taglio = 0, taglioY = 0, Mx = 0, My = 0;
                // The loop runs from the top storey down, so taglio and the torsion sums gather
                // every storey at or above the current one.
                for (int i = piani.Count - 1; i >= 0; i--)
                {
                    clPiano p = piani[i];
                    // For example, with two storeys of masses 100 and 80 at tops 3000 and 6000, Wz
                    // = 780000, and Fh = 50 splits into 30.8 at the top and 19.2 below, giving
                    // shears of 30.8 and 50. The y force starts equal to the x force.
                    double Fi = Wz > 0 ? Fh * p.h_fond * p.massa_sismica / Wz : 0, FiY = Fi;
                    // valori imposti (dati del piano): forze di piano, o taglianti dopo la somma
                    bool espl = Progetto.ParametriCalcolo.calcolo_sismico_opt == 1 && p.Ts_espl_opt == 1;
                    // With imposed data of kind 1, a positive imposed storey force replaces the
                    // computed one, and it also enters the shear sum.
                    if (espl && p.Ts_espl_tipo == 1 && p.Tsx_espl[k] > 0) Fi = p.Tsx_espl[k];
                    if (espl && p.Ts_espl_tipo == 1 && p.Tsy_espl[k] > 0) FiY = p.Tsy_espl[k];
                    taglio += Fi; taglioY += FiY;
                    p.Ts_piano[k] = Fi; p.TsY_piano[k] = FiY;
                    // With imposed data of kind 0, a positive imposed value replaces the storey
                    // shear, while the running sum still gathers the computed forces for the
                    // storeys below.
                    p.Ts[k] = espl && p.Ts_espl_tipo == 0 && p.Tsx_espl[k] > 0 ? p.Tsx_espl[k] : taglio;
                    p.TsY[k] = espl && p.Ts_espl_tipo == 0 && p.Tsy_espl[k] > 0 ? p.Tsy_espl[k] : taglioY;
                    // momenti torcenti [kNm]: forza del piano per l'eccentricità Pg - Pk [mm], sommati dall'alto
                    p.MtsX_piano[k] = Fi * Math.Abs(p.Pg[1] - p.Pk[1]) / 1000; p.MtsY_piano[k] = FiY * Math.Abs(p.Pg[0] - p.Pk[0]) / 1000;
                    Mx += p.MtsX_piano[k]; My += p.MtsY_piano[k];
                    p.MtsX[k] = Mx; p.MtsY[k] = My;
                    // The accidental torsion uses the plan size across the force direction; for
                    // example Fi 30.8 kN, ecc 0.05 and Lx[1] 10000 mm give 15.4 kNm.
                    p.MtsX_acc_piano[k] = Fi * ecc * Lx[1] / 1000;
                    p.MtsY_acc_piano[k] = FiY * ecc * Lx[0] / 1000;
                }
            }
            // The storey results are already written at this point, so a caller without an XML
            // node still gets them.
            if (xPiani == null) return;
            foreach (clPiano p in piani)
            {
                // One "piano" element per storey, in ascending height, with the shears of the four
                // limit states joined by "|" and rounded to three decimals, in the current
                // culture's number format.
                XmlElement x = xPiani.OwnerDocument.CreateElement("piano");
                x.SetAttribute("numero", p.numero.ToString());
                x.SetAttribute("massa_sismica", Math.Round(p.massa_sismica, 3).ToString());
                x.SetAttribute("T1", Math.Round(T1, 3).ToString());
                x.SetAttribute("Ts", string.Join("|", Array.ConvertAll(p.Ts, v => Math.Round(v, 3).ToString())));
                x.SetAttribute("Ts_piano", string.Join("|", Array.ConvertAll(p.Ts_piano, v => Math.Round(v, 3).ToString())));
                xPiani.AppendChild(x);
            }
        }

        /// <summary>
        /// Regularity in elevation (NTC 7.2.1): lateral stiffness may not drop by more than 30% nor
        /// rise by more than 10% from a storey to the one above, masses may not vary by more than
        /// 25%. The first row is "OK" or the first fault; then one row per storey pair.
        /// </summary>
        private List<string[]> verifica_regolarita_altezza(List<clPiano> Piani, ref clStruttura_platform_frame struttura)
        {
            List<string[]> res = new List<string[]>();
            List<clPiano> piani = new List<clPiano>(Piani);
            // Sorted by storey top, so each pair compares a storey with the one directly above it.
            piani.Sort((a, b) => a.h_fond.CompareTo(b.h_fond));
            string esito = "OK";
            List<string[]> righe = new List<string[]>();
            // Starts at the second storey, so a structure with fewer than two storeys returns only
            // the "OK" row.
            for (int i = 1; i < piani.Count; i++)
            {
                clPiano inf = piani[i - 1], sup = piani[i];
                // Each ratio is upper storey over lower storey, and it counts as 1 (passing) when
                // the lower value is not positive; for example a lower stiffness of 8000 and an
                // upper one of 5200 give 0.65, which fails.
                double rx = inf.Klat_x > 0 ? sup.Klat_x / inf.Klat_x : 1;
                double ry = inf.Klat_y > 0 ? sup.Klat_y / inf.Klat_y : 1;
                double rm = inf.massa_sismica > 0 ? sup.massa_sismica / inf.massa_sismica : 1;
                bool okK = rx >= 0.7 && rx <= 1.1 && ry >= 0.7 && ry <= 1.1;
                bool okM = rm >= 0.75 && rm <= 1.25;
                // Only the first fault is kept as the outcome; when both tests fail in the same
                // pair, the stiffness fault is the one recorded.
                if (!okK && esito == "OK") esito = "rigidezza piano " + sup.numero + " / piano " + inf.numero + " fuori dai limiti (0,70 - 1,10)";
                if (!okM && esito == "OK") esito = "massa piano " + sup.numero + " / piano " + inf.numero + " fuori dai limiti (0,75 - 1,25)";
                // Row layout: pair label "upper/lower", then rx, ry and the mass ratio to two
                // decimals, then the pair's outcome.
                righe.Add(new string[] { sup.numero + "/" + inf.numero, rx.ToString("0.00"), ry.ToString("0.00"), rm.ToString("0.00"), (okK && okM) ? "OK" : "NON REGOLARE" });
            }
            // The summary row goes first, ahead of the pair rows built above.
            res.Add(new string[] { esito });
            res.AddRange(righe);
            return res;
        }

        #endregion

        #region calcolo e risultati della struttura

        /// <summary>
        /// Summary of the structure checks in its report: each wall with its lowest safety factor
        /// and the outcome.
        /// </summary>
        private void verifica_struttura_imposta_report_verifiche(XmlNode xDest)
        {
            clStruttura_platform_frame s = struttura_platformframe;
            if (s == null) return;
            // 999 marks "no result"; it is left out of the minimum and shown as "-".
            double min = 999;
            foreach (clParete_PlatformFrame p in s.Pareti)
            {
                // Beams and walls without an assigned wall type are left out of the summary.
                if (p.tag == "trave" || p.num_archivio_std < 0) continue;
                string esito = p.status_verifica_gen >= 1 ? "VERIFICATO" : "NON VERIFICATO";
                if (p.status_verifica_gen < 999) min = Math.Min(min, p.status_verifica_gen);
                // The message is marked when the safety factor is below 1, which is also the case
                // for walls reported as NON VERIFICATO.
                s.xml_add_msg_marked("parete " + p.numero + " (piano " + p.piano + ") : c.s. min = " + (p.status_verifica_gen < 999 ? p.status_verifica_gen.ToString("0.00") : "-") + " : " + esito,
                                     "sintesi verifiche pareti", "SINTESI VERIFICHE PARETI", "verifica", p.status_verifica_gen < 1);
            }
            // The general status is only ever lowered: to 0 when any wall is below 1, and
            // otherwise held at 1 or less.
            if (min < 999) s.status_ver_generale = Math.Min(s.status_ver_generale, min >= 1 ? 1 : 0);
            // The check nodes are imported into xDest's own document before they are appended,
            // since a node cannot be appended across documents.
            if (xDest != null && s.xVerifiche != null)
                foreach (XmlNode n in s.xVerifiche.ChildNodes) xDest.AppendChild(xDest.OwnerDocument.ImportNode(n, true));
        }

        /// <summary>
        /// X-Lam walls: actions read from the imported analysis data (DATI_VERIFICA_XLAM), then
        /// sliding, overturning, panel and floor connections checked for every wall.
        /// </summary>
        private int verifica_struttura_XLAM()
        {
            clStruttura_platform_frame s = struttura_platformframe;
            if (s == null) return 0;
            // Returns 0 when the imported X-Lam actions are missing, and 1 after a complete run.
            if (!File.Exists(fileXML_DatiImportXLAM))
            {
                MessageBox.Show("Mancano i dati delle sollecitazioni delle pareti X-Lam importati dal calcolo.", "calcolo struttura", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
            // The finally block restores the cursor even when a step throws; the exception itself
            // still reaches the caller.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // the walls' checks in DATI_CALCOLO/PARETI/parete[@numero], as the results view reads them
                XmlDocument xDocument = new XmlDocument();
                // DATI_GENERALI and PIANI are written empty; only PARETI receives content here.
                XmlNode xDatiCalcolo = xDocument.AppendChild(xDocument.CreateElement("DATI_CALCOLO"));
                xDatiCalcolo.AppendChild(xDocument.CreateElement("DATI_GENERALI"));
                xDatiCalcolo.AppendChild(xDocument.CreateElement("PIANI"));
                XmlNode xPareti = xDatiCalcolo.AppendChild(xDocument.CreateElement("PARETI"));
                foreach (clParete_PlatformFrame p in s.Pareti)
                {
                    if (p.num_archivio_std < 0 || p.tag == "trave") continue;
                    // pp refers to the same object as the structure's wall, so the norm, geometry,
                    // actions and checks set below remain on the structure.
                    clParete_PlatformFrame pp = p;
                    pp.Norma = Progetto.ParametriCalcolo.Norma;
                    verifica_geometria_parete_PF(pp, ref VD2, false);
                    // The actions are imported after the geometry step, and the general check runs
                    // on them on the next line.
                    clFunctionsGen.parete_XLAM_importa_sollecitazioni(ref pp, "", fileXML_DatiImportXLAM, ref s.Combinazioni_Carico, false);
                    pp.verifica_generale(true, ref Progetto.ParametriCalcolo, ref struttura_platformframe);
                    XmlElement xPar = xDocument.CreateElement("parete");
                    xPar.SetAttribute("numero", pp.numero.ToString());
                    xPar.SetAttribute("piano", pp.piano.ToString());
                    // Each wall's checks are copied under a "verifica" child of its "parete"
                    // element.
                    xPar.AppendChild(clFunctionsGen.func_xml_copia_nodo(xDocument, "verifica", pp.xVerifiche, true, true, true, ""));
                    xPareti.AppendChild(xPar);
                }
                // The file is overwritten with this run's results.
                xDocument.Save(fileXML_DatiCalcolo);
                s.bcalcolata = true;
                // A null destination updates only the summary messages and the general status.
                verifica_struttura_imposta_report_verifiche(null);
                show_report_WB(ref s.xVerifiche, true, ref RTB_verifica, "");
                compila_PG1("VisRis_1", 0, 0);
                // The index of the check type is clamped to the last available type.
                visualizza_risultati_struttura_XLAM(VisRis_liv, VisRis_combn_num, VisRis_Verifiche_tipi[Math.Min(VisRis_verifica, VisRis_Verifiche_tipi.Length - 1)]);
            }
            finally { this.Cursor = Cursors.Default; }
            return 1;
        }

        /// <summary>The lowest safety factor of a platform-frame wall for the check shown, over the piers, for combination comb.</summary>
        private static double status_parete_PF(clParete_PlatformFrame p, string verifica, int comb)
        {
            // 999 is returned when none of the selected lists has data.
            double st = 999;
            Func<List<double[,]>, double> lmin = l =>
            {
                if (l == null || l.Count == 0) return 999;
                // The combination index is clamped to the list; for example comb 7 with three
                // entries reads index 2, and a negative comb reads index 0.
                double[,] a = l[Math.Min(Math.Max(comb, 0), l.Count - 1)];
                double m = 999;
                // Column 0 of each row holds the safety factor of one pier, and the smallest one
                // is kept.
                for (int i = 0; i < a.GetLength(0); i++) m = Math.Min(m, a[i, 0]);
                return m;
            };
            // "generale" takes the minimum over every list and also over status_verifica_gen; any
            // other name selects just its own list, and names not matched keep 999.
            bool g = verifica == "generale";
            if (g || verifica == "taglio") st = Math.Min(st, lmin(p.ListVer_taglio));
            if (g || verifica == "scorrimento") st = Math.Min(st, lmin(p.ListVer_scorrimento));
            if (g || verifica.StartsWith("ribalt")) st = Math.Min(st, lmin(p.ListVer_ribaltamento));
            if (g || verifica == "presso-fless") st = Math.Min(st, lmin(p.ListVer_pf));
            if (g || verifica == "flessione") st = Math.Min(st, lmin(p.ListVer_flessione));
            if (g || verifica.StartsWith("spostamenti")) st = Math.Min(st, lmin(p.ListVer_SLD));
            if (g || verifica == "sisma ortogonale") st = Math.Min(st, lmin(p.ListVer_SismOrto));
            if (g || verifica == "conn. solaio-parete") st = Math.Min(st, lmin(p.ListVer_conn_solaio_parete));
            if (g || verifica == "architravi/cordoli") st = Math.Min(st, lmin(p.ListVer_architravi_sbalzi));
            if (g) st = Math.Min(st, p.status_verifica_gen);
            return st;
        }

        /// <summary>
        /// Results of a platform-frame structure in plan: each wall coloured green (verified) or
        /// red by the chosen check and combination, with its lowest safety factor (level 2).
        /// </summary>
        private void visualizza_risultati_struttura_PF(int liv, int comb, string verifica)
        {
            clStruttura_platform_frame s = struttura_platformframe;
            if (s == null) return;
            // Type 2 structures go to the X-Lam view and any other non-zero type to the log house
            // view; only type 0 is drawn here.
            if (s.tipo != 0)
            {
                if (s.tipo == 2) visualizza_risultati_struttura_XLAM(liv, comb, verifica);
                else visualizza_risultati_struttura_LH(liv, comb, verifica);
                return;
            }
            clear_VD1();
            imposta_layers_default(ref VD1);
            int nver = 0, nnon = 0;
            foreach (clParete_PlatformFrame p in s.Pareti)
            {
                // When the single-storey 3D option is checked, only walls of the active storey are
                // drawn.
                if (tsb_strutturaPF_VD2_3D_1piano.Checked && p.piano != s.piano_attivo) continue;
                if (p.tag == "trave" || p.num_archivio_std < 0) continue;
                double st = status_parete_PF(p, verifica, comb);
                // Green when the factor is 1 or more, red below 1, grey when there is no result
                // (999); grey walls are counted as neither verified nor unverified.
                string col = st >= 1 ? "(0,200,0)" : "(200,0,0)";
                if (st >= 999) col = "(180,180,180)";
                if (st >= 1 && st < 999) nver++;
                if (st < 1) nnon++;
                vdPolyline pl = VD1.ActiveDocument.Entities.AddPolyLine(new double[,] { { p.Pin[0], p.Pin[1], 0 }, { p.Pfin[0], p.Pfin[1], 0 } });
                // Each wall is drawn as a line along its axis, as wide as the wall but at least
                // 50.
                pl.PenWidth = Math.Max(p.s, 50);
                pl.PenColor.StringValue = col;
                pl.Label = "parete-" + p.numero.ToString();
                pl.LayerName = Layer_pareti;
                // Numeric labels appear only at level 2 and only for walls that have a result.
                if (liv == 2 && st < 999)
                {
                    double[] pm = clFunctionsGen.geomMidPoint(p.Pin, p.Pfin);
                    vdText t = VD1.ActiveDocument.Entities.AddText(st.ToString("0.00"), new double[] { pm[0], pm[1], 0 }, 200);
                    t.LayerName = Layer_testi;
                }
            }
            // Combination 0 is labelled "inviluppo" (envelope) in the report header.
            RTB_verifica.Text = "RISULTATI VERIFICHE (" + verifica + ", comb. " + (comb == 0 ? "inviluppo" : comb.ToString()) + ")\n"
                                + "pareti verificate: " + nver + "\npareti non verificate: " + nnon + "\n";
            clFunctionDisegna.VD_imposta_vista(ref VD1, "VTOP", "WIRE", false);
            VD1.CommandAction.Zoom("E", null, null);
        }

        /// <summary>Drawing options of the structure's 3D view: all storeys or the active one.</summary>
        private void imposta_opt_disegna3D_struttura(bool btutti_piani, bool b3D)
        {
            // For any pair of inputs exactly one of the three buttons ends up checked: 2D, all
            // storeys in 3D, or the active storey in 3D.
            tsb_strutturaPF_VD2_2D.Checked = !b3D;
            tsb_strutturaPF_VD2_3D_all.Checked = b3D && btutti_piani;
            tsb_strutturaPF_VD2_3D_1piano.Checked = b3D && !btutti_piani;
        }

        #endregion

        #region generazione della struttura

        /// <summary>
        /// Structure generated from the simplified input (IS_ data: plan size, walls per side,
        /// openings, roof) by the generator of clFunctionsGen, then checked and drawn.
        /// </summary>
        private void genera_strutturaPF_da_input_semplificato()
        {
            if (struttura_platformframe == null) return;
            // Confirmation is asked only when there are walls to lose; an empty structure is
            // generated straight away.
            if (struttura_platformframe.Pareti.Count > 0)
            {
                DialogResult dr = MessageBox.Show("La struttura attuale verrà sostituita da quella generata.\nVuoi procedere?", "genera struttura", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr != DialogResult.Yes) return;
            }
            this.Cursor = Cursors.WaitCursor;
            try
            {
                clFunctionsGen.genera_struttura_demo(ref struttura_platformframe, ref Progetto, Glob_mode2);
                foreach (clParete_PlatformFrame p in struttura_platformframe.Pareti)
                {
                    // Each generated wall takes its geometry from its grid points before it is
                    // checked.
                    p.func_geometria_da_fili();
                    verifica_geometria_parete_PF(p, ref VD1, false);
                }
                // The first storey in the list becomes the active one.
                if (struttura_platformframe.Piani.Count > 0) struttura_platformframe.piano_attivo = struttura_platformframe.Piani[0].numero;
            }
            finally { this.Cursor = Cursors.Default; }
            // The tree and the 3D drawing are refreshed after the cursor is restored.
            compila_TV("");
            disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, true);
        }

        /// <summary>
        /// Walls, grid points and columns of the active storey read from a plan DXF: closed
        /// polylines on the walls layer become walls (crea_parete_PF_da_VertexList), those on the
        /// windows and doors layers openings of the wall they lie on, those on the columns layer
        /// columns; the wall ends become grid points.
        /// </summary>
        private void Importa_struttura_PF_da_DXF(string fileDXF)
        {
            clStruttura_platform_frame s = struttura_platformframe;
            if (s == null) return;
            // A missing or non-existent path opens a file dialog, starting in the demo DXF folder
            // when that folder exists; cancelling ends the import.
            if (fileDXF == null || !File.Exists(fileDXF))
            {
                OpenFileDialog of = new OpenFileDialog();
                of.Filter = "file DXF (*.dxf)|*.dxf";
                if (Directory.Exists(Path.Combine(Application.StartupPath, Path.Combine("demo", "dxf")))) of.InitialDirectory = Path.Combine(Application.StartupPath, Path.Combine("demo", "dxf"));
                if (of.ShowDialog() != DialogResult.OK) return;
                fileDXF = of.FileName;
            }
            if (s.Piani.Count == 0) { MessageBox.Show("Nessun piano definito."); return; }
            // When no active storey is set, the first storey becomes the active one, and it also
            // serves as the fallback when the lookup fails.
            if (s.piano_attivo <= 0) s.piano_attivo = s.Piani[0].numero;
            clPiano piano = clFunctionsGen.func_Find_piano("", s.piano_attivo, ref s.Piani) ?? s.Piani[0];
            Progetto.dxf_pianta_tipo = fileDXF;
            clear_VD2();
            // The DXF is opened into VD2 after it is cleared, so the plan's entities are the only
            // ones read below.
            if (!VD2.ActiveDocument.Open(fileDXF, 0, 0))
            {
                MessageBox.Show("Impossibile leggere il file " + fileDXF + "\n" + VD2.ActiveDocument.FileError, "import DXF", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Progetto.dxf_import_layers = clFunctionsGen.List_layers(fileDXF, ref VD2);
            // An empty layer name never matches, so that element kind is not imported.
            string lp = Progetto.layer_import_pareti, lf = Progetto.layer_import_finestre, ld = Progetto.layer_import_porte, lc = Progetto.layer_import_pilastri;
            List<double[,]> pareti = new List<double[,]>(), aperture = new List<double[,]>(), porte = new List<double[,]>(), pilastri = new List<double[,]>();
            foreach (vdFigure f in VD2.ActiveDocument.Entities)
            {
                double[,] vx = null;
                if (f is vdPolyline) vx = (double[,])((vdPolyline)f).VertexList;
                else if (f is vdRect)
                {
                    // A rectangle is turned into its four bounding-box corners, so it passes the
                    // vertex count test below like a polyline.
                    double[] b = f.GetBoundingBox();
                    vx = new double[,] { { b[0], b[1], 0 }, { b[2], b[1], 0 }, { b[2], b[3], 0 }, { b[0], b[3], 0 } };
                }
                // Outlines with fewer than four vertices are skipped.
                if (vx == null || vx.GetLength(0) < 4) continue;
                string l = f.LayerName ?? "";
                // An entity goes to the first category whose layer name matches.
                if (lp != "" && l == lp) pareti.Add(vx);
                else if (lf != "" && l == lf) aperture.Add(vx);
                else if (ld != "" && l == ld) porte.Add(vx);
                else if (lc != "" && l == lc) pilastri.Add(vx);
            }
            if (pareti.Count == 0)
            {
                MessageBox.Show("Nessuna parete trovata sul layer '" + lp + "' del file " + fileDXF + ".\nImpostare i layer di import nei dati del progetto.", "import DXF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The tolerance for grid points defaults to 200 when it is not set.
            double toll = Progetto.settings.Toll_fili_auto > 0 ? Progetto.settings.Toll_fili_auto : 200;
            int nuove = 0;
            foreach (double[,] vx in pareti)
            {
                // Outlines that do not yield a wall are skipped.
                clParete_PlatformFrame par = crea_parete_PF_da_VertexList(vx, 1);
                if (par == null) continue;
                par.numero = s.get_numero_parete_new("");
                par.piano = piano.numero;
                par.h_calcola_da_interpiano(piano.h_interpiano);
                // Each wall end reuses a grid point within the tolerance, or adds a new one.
                par.filo_in = filo_da_punto(par.Pin, toll);
                par.filo_fin = filo_da_punto(par.Pfin, toll);
                clFunctionsGen.paretePF_calcola_scostamenti_da_fili(ref par, ref VD2); // the wall keeps its drawn position off the grid points
                s.Pareti.Add(par);
                nuove++;
                // Every window and door outline is tested against each new wall;
                // apertura_su_parete keeps only those lying on that wall's axis.
                foreach (double[,] ap in aperture) apertura_su_parete(par, ap, false);
                foreach (double[,] ap in porte) apertura_su_parete(par, ap, true);
            }
            foreach (double[,] vx in pilastri)
            {
                double[] c = new double[] { 0, 0, 0 };
                double xmin = 1e20, xmax = -1e20, ymin = 1e20, ymax = -1e20;
                // The column's plan bounding box gives its centre and its section.
                for (int i = 0; i < vx.GetLength(0); i++)
                {
                    xmin = Math.Min(xmin, vx[i, 0]); xmax = Math.Max(xmax, vx[i, 0]);
                    ymin = Math.Min(ymin, vx[i, 1]); ymax = Math.Max(ymax, vx[i, 1]);
                }
                clTrave pil = new clTrave();
                pil.numero = clFunctionsGen.get_num_new_asta(ref s.Pilastri);
                pil.tipo = 1;
                pil.piano = piano.numero;
                // The column stands at the storey base, h_fond - h_interpiano, the same level
                // given to the walls.
                pil.Pin = new double[] { (xmin + xmax) / 2, (ymin + ymax) / 2, piano.h_fond - piano.h_interpiano };
                // b is the size along x and h the size along y, each rounded; the column is one
                // interstorey tall.
                pil.b = Math.Round(xmax - xmin); pil.h = Math.Round(ymax - ymin);
                pil.L = piano.h_interpiano;
                func_verifica_legno_trave(pil);
                s.Pilastri.Add(pil);
            }
            // Every wall of the storey is rechecked, including those that were already there
            // before the import.
            foreach (clParete_PlatformFrame p in s.Pareti)
                if (p.piano == piano.numero) verifica_geometria_parete_PF(p, ref VD1, false);
            RTB_report.Text = "IMPORT DA DXF:\n pareti importate: " + nuove + "\n pilastri importati: " + pilastri.Count + "\n";
            compila_TV("");
            disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, true);
        }

        /// <summary>The grid point within toll of P, or a new one there.</summary>
        private clFilo filo_da_punto(double[] P, double toll)
        {
            // The first grid point within toll in plan wins; the z coordinate is ignored.
            foreach (clFilo f in struttura_platformframe.Fili)
                if (clFunctionsGen.geomDistance(new double[] { f.x, f.y }, new double[] { P[0], P[1] }) <= toll) return f;
            clFilo n = new clFilo();
            // The new point is numbered one past the current count and placed at P rounded to
            // whole units.
            n.numero = struttura_platformframe.Fili.Count + 1;
            n.x = Math.Round(P[0]);
            n.y = Math.Round(P[1]);
            struttura_platformframe.Fili.Add(n);
            return n;
        }

        /// <summary>An opening outline that lies on the wall's axis becomes an opening of that wall (doors start from the floor).</summary>
        private void apertura_su_parete(clParete_PlatformFrame par, double[,] vx, bool porta)
        {
            // The centre is the plain average of the vertices, so a vertex listed twice pulls it
            // toward that vertex.
            double cx = 0, cy = 0; int n = vx.GetLength(0);
            for (int i = 0; i < n; i++) { cx += vx[i, 0]; cy += vx[i, 1]; }
            cx /= n; cy /= n;
            double dx = par.Pfin[0] - par.Pin[0], dy = par.Pfin[1] - par.Pin[1], L = Math.Sqrt(dx * dx + dy * dy);
            // A zero-length wall has no axis, so nothing is added to it.
            if (L <= 0) return;
            double ux = dx / L, uy = dy / L;
            // t is the centre's position along the axis from Pin and d its distance off the axis;
            // for example, for a wall from (0,0) to (5000,0) and a centre at (2000,80), t = 2000
            // and d = 80.
            double t = (cx - par.Pin[0]) * ux + (cy - par.Pin[1]) * uy;
            double d = Math.Abs(-(cx - par.Pin[0]) * uy + (cy - par.Pin[1]) * ux);
            // The outline is taken only when its centre falls between the wall ends and within the
            // wall thickness (at least 300) of the axis.
            if (t < 0 || t > L || d > Math.Max(par.s, 300)) return;
            double tmin = 1e20, tmax = -1e20;
            // The outline's extent along the axis gives the opening's start and width.
            for (int i = 0; i < n; i++)
            {
                double ti = (vx[i, 0] - par.Pin[0]) * ux + (vx[i, 1] - par.Pin[1]) * uy;
                tmin = Math.Min(tmin, ti); tmax = Math.Max(tmax, ti);
            }
            clApertura ap = new clApertura();
            ap.numero = par.Aperture.Count + 1;
            // For example, vertices spanning t = 1500 to 2400 give a width of 900 at x = 1500; a
            // start before the wall's origin is held at 0.
            ap.b = Math.Round(tmax - tmin);
            ap.x = Math.Round(Math.Max(0, tmin));
            // Doors start at the floor and are at most 2100 high, or the wall height if lower;
            // windows keep the vertical position and height that clApertura starts with.
            if (porta) { ap.y = 0; ap.h = Math.Min(2100, par.h); }
            par.Aperture.Add(ap);
        }

        #endregion

        #region gestione elementi

        /// <summary>Deletes an element (after confirmation) and refreshes the tree and the drawing.</summary>
        private void elimina_elemento(string tipo, int numero)
        {
            string descr = tipo + " " + numero.ToString();
            // Nothing is deleted and nothing is refreshed unless the user answers Yes.
            if (MessageBox.Show("Sei sicuro di voler eliminare l'elemento: " + descr + "?", "elimina", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            clStruttura_platform_frame s = struttura_platformframe;
            switch (tipo)
            {
                case "unione":
                    clUnione u = func_Find_unione(numero, ref unioni);
                    if (u == null) return;
                    unioni.Remove(u);
                    // After a joint is removed, the first remaining joint becomes the active one,
                    // or none when the list is empty.
                    UnioneGlob = unioni.Count > 0 ? unioni[0] : null;
                    NumActiveUnione = UnioneGlob == null ? 0 : UnioneGlob.numero;
                    clear_VD1(); clear_VD2();
                    if (UnioneGlob != null) disegna_unione(UnioneGlob);
                    break;
                case "matlegno":
                    ArchivioMaterialeLegno.RemoveAll(m => m.numero == numero);
                    break;
                case "capriata":
                    capriate.RemoveAll(c => c.numero == numero);
                    if (Capriata_glob != null && Capriata_glob.numero == numero) Capriata_glob = null;
                    break;
                case "astau":
                    if (UnioneGlob != null) UnioneGlob.travi.RemoveAll(t => t.numero == numero);
                    if (UnioneGlob != null) disegna_unione(UnioneGlob);
                    break;
                case "astap":
                case "tirante":
                    // Columns and ties are removed both from the structure's columns and from the
                    // timber members list.
                    if (s != null) s.Pilastri.RemoveAll(t => t.numero == numero);
                    aste_legno.RemoveAll(t => t.numero == numero);
                    break;
                case "parete":
                    if (s == null) return;
                    clParete_PlatformFrame p = s.Pareti.Find(x => x.numero == numero);
                    if (p == null) return;
                    s.Pareti.Remove(p);
                    elimina_parete_3D(ref VD2, p.numero, p.nome);
                    // A deleted wall that was the current global wall is cleared from the global
                    // reference.
                    if (parete_PF_glob == p) parete_PF_glob = null;
                    break;
                case "parete_tipo":
                    if (s == null) return;
                    // A wall type still assigned to any wall is kept, and the user is warned.
                    if (s.Pareti.Exists(x => x.num_archivio_std == numero))
                    {
                        MessageBox.Show("Impossibile eliminare la parete tipo " + numero + ": è assegnata ad alcune pareti della struttura.", "elimina", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    s.archivio_pareti.RemoveAll(x => x.numero == numero);
                    break;
                case "coperturalegno":
                case "volta":
                    if (s != null) s.SolaiLegno.RemoveAll(x => x.numero == numero);
                    break;
            }
            // The tree and the property grid are refreshed only on paths that reach the end of the
            // switch; the early returns skip the refresh.
            compila_TV("");
            compila_PG1("", 0, 0);
        }

        #endregion

        #region disegni 2D per tavole e schede

        /// <summary>A wall in 2D (clFunctionDisegna's drawing of any wall type).</summary>
        private int disegna_parete_PF_2D(clParete_PlatformFrame parete, ref AxVDPro VD, bool clearALL, bool dettagli_esecutivi, bool b_posiziona_allineamento = false)
        {
            if (parete == null) return 0;
            return clFunctionDisegna.disegna_parete_2D_generica(ref parete, ref Progetto, ref struttura_platformframe, ref VD, clearALL, dettagli_esecutivi, b_posiziona_allineamento, false, false);
        }

        /// <summary>The wall together with the walls above it (multi-storey wall) in 2D.</summary>
        private int disegna_Megaparete_PF_2D(clParete_PlatformFrame parete, ref AxVDPro VD, bool clearALL, bool dettagli_esecutivi)
        {
            if (parete == null) return 0;
            // Same call as disegna_parete_PF_2D except that alignment positioning is off and the
            // eighth flag is true, which selects the multi-storey drawing.
            return clFunctionDisegna.disegna_parete_2D_generica(ref parete, ref Progetto, ref struttura_platformframe, ref VD, clearALL, dettagli_esecutivi, false, true, false);
        }

        /// <summary>Plan of the grid points with their numbers; returns the drawing's name ("" when there are none).</summary>
        private string disegna_pianta_fili_fissi(ref AxVDPro VD, string mode, double scala, bool btesti = true)
        {
            if (struttura_platformframe == null || struttura_platformframe.Fili.Count == 0) return "";
            VD.ActiveDocument.Entities.EraseAll();
            imposta_layers_default(ref VD);
            // A scale of zero or less is treated as 1.
            if (scala <= 0) scala = 1;
            imposta_DimStylePiante(ref VD, scala, "");
            clFilo fl;
            foreach (clFilo f in struttura_platformframe.Fili)
            {
                // The loop variable is copied because a foreach variable cannot be passed by ref.
                fl = f;
                disegna_filofisso(ref VD, null, ref fl, false, 0, btesti);
            }
            clFunctionDisegna.VD_imposta_vista(ref VD, "VTOP", "WIRE", false);
            VD.CommandAction.Zoom("E", null, null);
            return "pianta_fili_fissi";
        }

        /// <summary>The plan DXF of a storey shown as a block at height z.</summary>
        private void disegna_pianta_dxf_piano(ref AxVDPro VD, double z, string label, string file)
        {
            if (!File.Exists(file)) return;
            // Any earlier insert with the same label is erased first, so repeated calls replace
            // the plan instead of stacking copies.
            vdFigure old = VD.ActiveDocument.Entities.FindName(label);
            if (old != null) old.Erase();
            vdBlock blk = VD.ActiveDocument.Blocks.AddFromFile(file, true);
            if (blk == null) return;
            vdInsert ins = VD.ActiveDocument.Entities.InsertBlock(new double[] { 0, 0, z }, blk.Name, 1, 1, 0);
            if (ins != null) ins.Label = label;
            VD.CommandAction.Zoom("E", null, null);
        }

        /// <summary>Section of a floor (its boarding and layers) at P0, for the floor sheets.</summary>
        private void disegna_solaio_2D(double[] Pins, ref clSolaioLegno solaio, string mode, ref AxVDPro VD, bool bclear, bool bquote, bool btesti)
        {
            if (solaio == null) return;
            if (bclear) VD.ActiveDocument.Entities.EraseAll();
            // The block name depends on the floor number, so each floor has its own block.
            string nome = "blk2D_solaio_" + solaio.numero.ToString();
            vdBlock blk = clFunctionDisegna.disegna_blk_tavolato_solaio_legno(solaio, nome, 1000, Layer_solai, ref VD);
            if (blk != null) VD.ActiveDocument.Entities.InsertBlock(Pins, blk.Name, 1, 1, 0);
            if (btesti)
            {
                // The caption is placed 200 units below the insertion point.
                vdText t = VD.ActiveDocument.Entities.AddText("solaio " + solaio.numero + " - " + solaio.descrizione, new double[] { Pins[0], Pins[1] - 200, 0 }, Text_size * 2);
                t.LayerName = Layer_testi;
            }
            VD.CommandAction.Zoom("E", null, null);
        }

        /// <summary>Elastic and design response spectra of the four limit states (T from 0 to 4 s).</summary>
        private void disegna_spettri(string mode, ref AxVDPro VD)
        {
            VD.ActiveDocument.Entities.EraseAll();
            string[] sl = { "SLO", "SLD", "SLV", "SLC" };
            string[] col = { "(0,150,0)", "(0,0,200)", "(200,0,0)", "(120,0,120)" };
            // Drawing scale: 1 s of period is 2500 units and 1 g of acceleration is 5000 units.
            double sx = 2500, sy = 5000;
            VD.ActiveDocument.Entities.AddLine(new double[] { 0, 0, 0 }, new double[] { 4 * sx, 0, 0 });
            VD.ActiveDocument.Entities.AddLine(new double[] { 0, 0, 0 }, new double[] { 0, 1.5 * sy, 0 });
            for (int k = 0; k < 4; k++)
            {
                for (int e = 0; e < 2; e++)
                {
                    // 81 points from 0 to 4 s give a step of 0.05 s.
                    int n = 81;
                    double[,] pts = new double[n, 3];
                    for (int i = 0; i < n; i++)
                    {
                        double T = 4.0 * i / (n - 1);
                        pts[i, 0] = T * sx;
                        // e = 0 draws the elastic spectrum and e = 1 the design spectrum; the
                        // design curve is given the larger line type scale.
                        pts[i, 1] = spettro_Sd(k, T, e == 0) * sy;
                    }
                    vdPolyline pl = VD.ActiveDocument.Entities.AddPolyLine(pts);
                    pl.PenColor.StringValue = col[k];
                    pl.Label = "spettro_" + sl[k] + (e == 0 ? "_elastico" : "_progetto");
                    if (e == 1) pl.LineTypeScale = 2;
                }
                // Each limit state's label sits at the end of its elastic curve, raised by k·300
                // to space the four labels apart.
                vdText t = VD.ActiveDocument.Entities.AddText(sl[k], new double[] { 4 * sx + 200, spettro_Sd(k, 4, true) * sy + k * 300, 0 }, 200);
                t.PenColor.StringValue = col[k];
            }
            VD.CommandAction.Zoom("E", null, null);
        }

        /// <summary>A plate in front view with its dimensions.</summary>
        private void disegna_piastra_2D(ref clPiastra piastra, ref AxVDPro VD, bool bclear, bool bquote, bool bfori, bool bzoom)
        {
            if (piastra == null) return;
            if (bclear) VD.ActiveDocument.Entities.EraseAll();
            imposta_DimStyle(ref VD);
            vdBlock blk = clFunctionDisegna.disegna_piastra_2D_quotata_blk(piastra, piastra.blk2D_name_front_quotata, new double[] { 0, 0, 0 }, "stile_quota",
                                                                            50, 1, bfori ? 1 : 0, 1, bquote ? 1 : 0, bquote ? 1 : 0, 1, 1, Layer_quote, ref VD);
            if (blk != null) VD.ActiveDocument.Entities.InsertBlock(new double[] { 0, 0, 0 }, blk.Name, 1, 1, 0);
            if (bzoom) VD.CommandAction.Zoom("E", null, null);
        }

        /// <summary>Sheet of an aluminium bracket: its plates in 2D and its data table.</summary>
        private void disegna_staffaAlu_scheda(clStaffaAlu staffa, clBloccoPiastre bp, ref AxVDPro VD, bool bzoom)
        {
            if (staffa == null || bp == null) return;
            disegna_angolare_Blk2D(ref bp, ref VD, true, false, true, false);
            clUnione u = UnioneGlob;
            vdBlock tab = clFunctionDisegna.disegna_tabella_StaffaAlu_Std(ref Progetto, ref bp, ref staffa, ref u, ref VD, 1);
            if (tab != null)
            {
                // The data table is placed 200 units to the right of the drawing's current
                // extents, level with their top.
                double[] box = VD.ActiveDocument.Entities.GetBoundingBox();
                VD.ActiveDocument.Entities.InsertBlock(new double[] { box[2] + 200, box[3], 0 }, tab.Name, 1, 1, 0);
            }
            if (bzoom) VD.CommandAction.Zoom("E", null, null);
        }

        /// <summary>Check of one floor type (its beam and boarding) as in the structure's floor checks.</summary>
        private void verifica_solaio(ref clSolaioLegno solaio, bool bshow)
        {
            if (solaio == null || struttura_platformframe == null) return;
            // solai_verifica takes a list by ref, so the single floor is wrapped in a one-element
            // list.
            List<clSolaioLegno> l = new List<clSolaioLegno> { solaio };
            struttura_platformframe.solai_verifica(ref l, ref VD1);
            if (bshow && solaio.xVerifica != null) show_report_WB(ref solaio.xVerifica, true, ref RTB_verifica, "");
        }

        #endregion
    }
}
