using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ixraVel
{
    partial class clFunctionsGen
    {
        /// <summary>
        /// Writes the model file that velroVia reads (blocks NODES, MATERIALS, SECTIONS, BARS, LOAD_CASES,
        /// COMBINATIONS, BAR_LOADS, NODAL_LOADS; COMBINATIONS_SLE is read only by this program). Units are N and mm
        /// throughout and no UMm/UMF/UMM line is written, so the solver's factors stay 1 and its results come out in
        /// N and N·mm, which the readers turn into kN (/1e3) and kNm (/1e6). Bar loads q are in N/mm (kN/m), nodal
        /// loads (clCarico, kN and kNm) are written in N and N·mm. A bar load on member T goes to every bar whose
        /// trave.numero is T, a linear one split along them; loads of cases or nodes not in the model are left out.
        /// </summary>
        public static void fem_scrivi_modello(string filename, List<clNodo3D> nodi, List<clBeam> beams, List<clCondizioneCarico> condizioni,
            List<clCombinazioneCarico> combinazioni, List<clCombinazioneCarico> combinazioni_SLE, List<clBar_Load> carichi_aste, List<clCarico> carichi_nodi)
        {
            List<string> r = new List<string>();
            r.Add("NODES:[");
            foreach (clNodo3D n in nodi)
                r.Add("node:" + n.numero + ";X=" + fem_num(n.x) + ";Y=" + fem_num(n.y) + ";Z=" + fem_num(n.z)
                    + (n.libero() ? "" : ";constrain=" + string.Join("|", n.constraints.Select(c => c != 0 ? "1" : "0"))));
            r.Add("]");
            r.Add("MATERIALS:[");
            foreach (clBeam b in beams.GroupBy(b => b.num_mat).Select(g => g.First()))
                r.Add("mat:" + b.num_mat + ";E=" + fem_num(b.trave.legno.E0m) + ";G=" + fem_num(b.trave.legno.Gm) + ";name=" + b.trave.legno.classe);
            r.Add("]");
            r.Add("SECTIONS:[");
            foreach (clBeam b in beams.GroupBy(b => b.num_sez).Select(g => g.First()))
                r.Add("section:" + b.num_sez + ";shape=rect;b=" + fem_num(b.trave.b) + ";h=" + fem_num(b.trave.h));
            r.Add("]");
            r.Add("BARS:[");
            r.AddRange(beams.Select(fem_riga_beam));
            r.Add("]");
            r.Add("LOAD_CASES:[");
            foreach (clCondizioneCarico c in condizioni)
            {
                if (c.psi0 < 0) c.calcola_psi("", -1);
                string tipo = c.tag.StartsWith("var") ? "live" : c.tag.StartsWith("neve") ? "snow" : c.tag.StartsWith("vento") ? "wind" : c.tag.StartsWith("sism") ? "quake" : "dead";
                r.Add("case:" + c.numero + ";name=" + fem_testo(c.descrizione) + ";LoadType=" + tipo + ";tag=" + c.tag + ";duration=" + c.carico.durata
                    + ";psi0=" + fem_num(c.psi0) + ";psi1=" + fem_num(c.psi1) + ";psi2=" + fem_num(c.psi2));
            }
            r.Add("]");
            foreach (string blocco in new[] { "COMBINATIONS", "COMBINATIONS_SLE" })
            {
                r.Add(blocco + ":[");
                foreach (clCombinazioneCarico cb in blocco == "COMBINATIONS" ? combinazioni : combinazioni_SLE ?? new List<clCombinazioneCarico>())
                {
                    // duration: the shortest load duration among the loaded cases (0 permanent ... 4 instantaneous)
                    int durata = cb.idurata_car_min;
                    for (int i = 0; i < condizioni.Count && i < cb.coeff_comb.Length; i++)
                        if (cb.coeff_comb[i] != 0) durata = Math.Max(durata, condizioni[i].carico.durata);
                    r.Add("comb:" + cb.numero + ";name=" + fem_testo(cb.descrizione) + ";duration=" + durata + ";comb_type=" + cb.tipo
                        + ";ccomb=" + string.Join("|", cb.coeff_comb.Select(fem_num)));
                }
                r.Add("]");
            }
            r.Add("BAR_LOADS:[");
            r.Add("UM=N/mm");
            foreach (clBar_Load bl in carichi_aste)
            {
                if (!condizioni.Exists(c => c.numero == bl.case_num)) continue;
                List<clBeam> aste = beams.FindAll(b => b.trave.numero == bl.bar_num);
                double Ltot = aste.Sum(b => b.trave.L), x = 0;
                foreach (clBeam b in aste)
                {
                    string s = "bar:" + b.numero + ";case=" + bl.case_num + ";sr=" + bl.sr + ";descr=" + fem_testo(bl.descr);
                    double t0 = x / Ltot, t1 = (x + b.trave.L) / Ltot;
                    x += b.trave.L;
                    if (bl.qx_in == bl.qx_fin && bl.qy_in == bl.qy_fin && bl.qz_in == bl.qz_fin)
                        s += ";type=u;qx=" + fem_num(bl.qx_in) + ";qy=" + fem_num(bl.qy_in) + ";qz=" + fem_num(bl.qz_in);
                    else
                        s += ";type=nup;xpos=-1|1;qx=" + fem_q(bl.qx_in, bl.qx_fin, t0, t1) + ";qy=" + fem_q(bl.qy_in, bl.qy_fin, t0, t1) + ";qz=" + fem_q(bl.qz_in, bl.qz_fin, t0, t1);
                    r.Add(s + ";qysle=" + fem_num(bl.qysle_in) + ";qzsle=" + fem_num(bl.qzsle_in));
                }
            }
            r.Add("]");
            r.Add("NODAL_LOADS:[");
            foreach (clCarico c in carichi_nodi)
            {
                if (!condizioni.Exists(k => k.numero == c.numero) || !nodi.Exists(n => n.numero == c.nodo3Dnum)) continue;
                r.Add("node:" + c.nodo3Dnum + ";case=" + c.numero + ";Fx=" + fem_num(1e3 * c.Fx) + ";Fy=" + fem_num(1e3 * c.Fy) + ";Fz=" + fem_num(1e3 * c.Fz)
                    + ";Mx=" + fem_num(1e6 * c.Mx) + ";My=" + fem_num(1e6 * c.My) + ";Mz=" + fem_num(1e6 * c.Mz));
            }
            r.Add("]");
            File.WriteAllLines(filename, r);
        }

        /// <summary>
        /// The BARS line of a bar, also the line of the member-bar correspondence files (Beams_trave_from_file):
        /// trave= is the member the bar belongs to, L its length in mm.
        /// </summary>
        public static string fem_riga_beam(clBeam b)
        {
            return "bar:" + b.numero + ";Ni=" + b.trave.nodo3D_in.numero + ";Nf=" + b.trave.nodo3D_fin.numero + ";mat=" + b.num_mat + ";section=" + b.num_sez
                + ";constrainI=" + b.constrainI + ";constrainF=" + b.constrainF + ";trave=" + b.trave.numero + ";L=" + fem_num(b.trave.L);
        }

        /// <summary>
        /// Runs velroVia on the model file, closing it at the end, and tells whether it wrote its result file.
        /// </summary>
        public static bool fem_calcola(string filein, string fileout)
        {
            if (File.Exists(fileout)) File.Delete(fileout);
            BriefSolver_call(filein, fileout, "", 1);
            return File.Exists(fileout);
        }

        /// <summary>
        /// SLE factor of a member from the solver's displacements by load case (the lcd file of each of its bars):
        /// the least of limit/deflection over the bars, instantaneous (psi 1) and final (psi2, creep), -1 when none
        /// could be read. Sets freccia_inst and freccia_net of the member to the largest ones found, and its limits
        /// (freccia_lim_el, freccia_lim) to those of the bar that governs.
        /// </summary>
        public static double fem_coeff_freccia(clTrave trave, List<clBeam> beams, List<clCondizioneCarico> condizioni)
        {
            double cs = -1;
            trave.freccia_inst = -1;
            trave.freccia_net = -1;
            foreach (clBeam b in beams.FindAll(x => x.trave.numero == trave.numero))
            {
                string file = trave.filedati_carico_solaio_out_lcd_bar_sec(b.numero);
                if (file == "") continue;
                b.trave.classe_servizio = trave.classe_servizio;
                List<clSollecitazioni_SLE> psi = condizioni.Select(c => new clSollecitazioni_SLE { elemento_num = trave.numero, psi0 = 1, psi2 = c.psi2 < 0 ? 1 : c.psi2 }).ToList();
                double[] fr = b.trave.calcolo_freccia_max_da_file(file, null, psi);
                if (fr.Length < 4 || fr[0] >= 999) continue;
                double c1 = Math.Abs(fr[0]) > 0 ? b.trave.freccia_lim_el / Math.Abs(fr[0]) : 999;
                double c2 = Math.Abs(fr[1]) > 0 ? b.trave.freccia_lim / Math.Abs(fr[1]) : 999;
                if (cs < 0 || Math.Min(c1, c2) < cs) { trave.freccia_lim_el = b.trave.freccia_lim_el; trave.freccia_lim = b.trave.freccia_lim; }
                cs = Math.Round(cs < 0 ? Math.Min(c1, c2) : Math.Min(cs, Math.Min(c1, c2)), 2);
                trave.freccia_inst = Math.Max(trave.freccia_inst, Math.Abs(fr[0]));
                trave.freccia_net = Math.Max(trave.freccia_net, Math.Abs(fr[1]));
            }
            return cs;
        }

        static string fem_num(double v) { return Math.Round(v, 4).ToString(); }

        static string fem_testo(string s) { return (s ?? "").Replace(";", ",").Replace("|", "/"); }

        // start|end values of a linear load between t0 and t1 of the member
        static string fem_q(double qin, double qfin, double t0, double t1)
        {
            return fem_num(qin + (qfin - qin) * t0) + "|" + fem_num(qin + (qfin - qin) * t1);
        }
    }
}
