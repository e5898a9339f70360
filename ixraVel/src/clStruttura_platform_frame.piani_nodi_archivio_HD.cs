using System;
using System.Collections.Generic;
using System.Linq;

namespace ixraVel
{
    public partial class clStruttura_platform_frame
    {
        /// <summary>Height of the building: the highest storey top (h_fond is the level of a storey's top).</summary>
        public double H_edif()
        {
            double h = 0;
            foreach (clPiano p in Piani) if (p != null) h = Math.Max(h, p.h_fond);
            return h;
        }

        /// <summary>
        /// Storey heights from the storey levels: each storey reaches from the level of the one
        /// below to its own; the lowest one keeps its own height.
        /// </summary>
        public void calcola_h_interpiani()
        {
            List<clPiano> l = Piani.Where(p => p != null).OrderBy(p => p.h_fond).ToList();
            for (int i = 1; i < l.Count; i++)
                if (l[i].h_fond > l[i - 1].h_fond) l[i].h_interpiano = l[i].h_fond - l[i - 1].h_fond;
        }

        /// <summary>Removes floor numero with its walls, beams, columns and nodes.</summary>
        public void piano_delete(int numero)
        {
            Piani.RemoveAll(p => p != null && p.numero == numero);
            Pareti.RemoveAll(p => p != null && p.piano == numero);
            Travi.RemoveAll(t => t != null && t.piano == numero);
            Pilastri.RemoveAll(t => t != null && t.piano == numero);
            Nodi3D.RemoveAll(n => n != null && n.piano_num == numero);
        }

        /// <summary>Plan box of the grid points: {xmin, ymin, xmax, ymax}, zeros without points.</summary>
        public double[] get_Box_fili()
        {
            List<clFilo> l = Fili.Where(f => f != null).ToList();
            if (l.Count == 0) return new double[4];
            return new double[] { l.Min(f => f.x), l.Min(f => f.y), l.Max(f => f.x), l.Max(f => f.y) };
        }

        /// <summary>
        /// One node for each grid point at the base of each floor and at the top of the highest
        /// one; with bvincola_base the base nodes are fixed.
        /// </summary>
        public void genera_nodi_3D(bool bvincola_base)
        {
            Nodi3D.Clear();
            List<clPiano> piani = Piani.Where(p => p != null).OrderBy(p => p.h_fond).ToList();
            List<double[]> quote = piani.Select(p => new double[] { p.numero, p.h_fond - p.h_interpiano }).ToList();
            if (piani.Count > 0) quote.Add(new double[] { piani.Last().numero + 1, H_edif() });
            int num = 0;
            for (int i = 0; i < quote.Count; i++)
                foreach (clFilo f in Fili)
                {
                    if (f == null) continue;
                    clNodo3D n = new clNodo3D();
                    n.numero = ++num;
                    n.x = f.x; n.y = f.y; n.z = quote[i][1];
                    n.filo_num = f.numero;
                    n.piano_num = (int)quote[i][0];
                    if (i == 0 && bvincola_base) { n.constraints_descr = "F"; n.constraints_from_descr("F"); }
                    Nodi3D.Add(n);
                }
        }

        /// <summary>
        /// Centre of each wall (Pg_parete along the wall, Pg_glob in plan at mid-height), the
        /// geometric centre of each floor (Pgeom, its walls weighted by length) and the factors of
        /// the accidental torsion of each wall (delta_X/Y, NTC 7.3.3.2: 1 + 0.6 x / Le, x the
        /// distance from the storey's mass centre across the seismic direction, Le the storey's
        /// size; 1 when the accidental eccentricity is a load condition of its own).
        /// </summary>
        public void calcola_baricentri(ref AxVDProLib5.AxVDPro VD, ref clParCalcolo ParamCalcolo)
        {
            foreach (clParete_PlatformFrame p in Pareti)
            {
                if (p == null || p.Pin == null || p.Pfin == null) continue;
                double h = p.func_hm(0, p.b);
                p.Pg_parete = new double[] { p.b / 2, h / 2 };
                p.Pg_glob = new double[] { (p.Pin[0] + p.Pfin[0]) / 2, (p.Pin[1] + p.Pfin[1]) / 2, (p.Pin.Length > 2 ? p.Pin[2] : 0) + h / 2 };
            }
            foreach (clPiano piano in Piani)
            {
                if (piano == null) continue;
                double L = 0, x = 0, y = 0;
                List<clParete_PlatformFrame> pp = Pareti.Where(p => p != null && p.piano == piano.numero && p.Pg_glob != null).ToList();
                foreach (clParete_PlatformFrame p in pp)
                    if (p.b > 0) { L += p.b; x += p.b * p.Pg_glob[0]; y += p.b * p.Pg_glob[1]; }
                if (L > 0) piano.Pgeom = new double[] { x / L, y / L };
                if (pp.Count == 0) continue;
                double Lx = pp.Max(w => Math.Max(w.Pin[0], w.Pfin[0])) - pp.Min(w => Math.Min(w.Pin[0], w.Pfin[0]));
                double Ly = pp.Max(w => Math.Max(w.Pin[1], w.Pfin[1])) - pp.Min(w => Math.Min(w.Pin[1], w.Pfin[1]));
                bool delta = ParamCalcolo.sisma_ecc_acc_tipo == 0;
                foreach (clParete_PlatformFrame p in pp)
                {
                    p.delta_X = p.delta_X_sld = delta && Ly > 0 ? 1 + 0.6 * Math.Abs(p.Pg_glob[1] - piano.Pg[1]) / Ly : 1;
                    p.delta_Y = p.delta_Y_sld = delta && Lx > 0 ? 1 + 0.6 * Math.Abs(p.Pg_glob[0] - piano.Pg[0]) / Lx : 1;
                }
            }
        }

        /// <summary>
        /// Default hold-down archive (the Titan 199HD340/440/540/620, WHTPLATE440, WHTPLATE540 for
        /// X-Lam and the generic HD number 101). The structure's own tipo picks frame or X-Lam data.
        /// </summary>
        public void archivio_HD_crea_default(int tipo_struttura)
        {
            if (Archivio_tirafondi.Count < 3) archivio_tirafondi_integra();
            Archivio_HoldDown.Clear();
            archivio_HD_integra(false);
        }

        /// <summary>
        /// Adds to the hold-down archive the default entries it lacks (same set and data as the
        /// integration made when a project is read); bmsg reports what was added.
        /// </summary>
        public void archivio_HD_integra(bool bmsg)
        {
            int tipoPF = tipo == 2 ? 1 : 0;
            string codici = "";
            foreach (clBloccoPiastre b in Archivio_HoldDown) if (b != null) codici += (b.angolare_codice ?? "").ToLower() + "|";
            List<string> aggiunti = new List<string>();
            clBloccoPiastre att;
            foreach (string c in new string[] { "199HD340", "199HD440", "199HD540", "199HD620" })
            {
                if (codici.Contains(c.ToLower() + "|")) continue;
                att = new clBloccoPiastre();
                att.numero = Archivio_HoldDown.Count + 1;
                att.angolare_connettore_cemento = "";
                att.angolare_db_id = 0;
                clFunctionsGen.angolare_compila_dati(ref att, c, tipoPF);
                att.descrizione = att.angolare_descrizione;
                if (Archivio_tirafondi.Count > 2) att.Ancoraggio.tirafondo = Archivio_tirafondi[2];
                att.angolare_disposizione = 1;
                att.angolare_Rz = 90;
                Archivio_HoldDown.Add(att);
                aggiunti.Add(c);
            }
            foreach (string c in new string[] { "WHTPLATE440", "WHTPLATE540" })
            {
                if (codici.Contains(c.ToLower()) || (c == "WHTPLATE540" && tipo != 2)) continue;
                att = new clBloccoPiastre();
                att.numero = clFunctionsGen.get_num_new_bloccoPiastra(ref Archivio_HoldDown, 1);
                clFunctionsGen.angolare_compila_dati(ref att, c, tipoPF);
                att.descrizione = att.angolare_descrizione;
                int ia = c == "WHTPLATE440" ? 0 : 2;
                if (Archivio_tirafondi.Count > ia) att.Ancoraggio.tirafondo = Archivio_tirafondi[ia];
                att.angolare_disposizione = 0;
                Archivio_HoldDown.Add(att);
                aggiunti.Add(c);
            }
            if (!Archivio_HoldDown.Any(b => b != null && b.numero == 101))
            {
                att = new clBloccoPiastre();
                att.numero = 101;
                att.angolare_connettore_cemento = "";
                att.angolare_db_id = 0;
                clFunctionsGen.angolare_compila_dati(ref att, "HDgen", tipoPF);
                att.descrizione = att.angolare_descrizione;
                if (Archivio_tirafondi.Count > 2) att.Ancoraggio.tirafondo = Archivio_tirafondi[2];
                att.angolare_disposizione = 1;
                att.angolare_Rz = 90;
                Archivio_HoldDown.Add(att);
                aggiunti.Add("HDgen");
            }
            if (bmsg && aggiunti.Count > 0)
                xml_add_msg_marked("archivio holdown integrato con: " + string.Join(", ", aggiunti), "archivio_HD", "archivio holdown", "controlli", false);
        }

        /// <summary>
        /// Adds to the anchor archive the default anchors (archivio_ancoraggi_crea_default) whose
        /// description it lacks, renumbered when their number is taken.
        /// </summary>
        public void archivio_tirafondi_integra()
        {
            List<clTirafondo> presenti = new List<clTirafondo>(Archivio_tirafondi);
            Archivio_tirafondi.Clear();
            archivio_ancoraggi_crea_default();
            List<clTirafondo> std = new List<clTirafondo>(Archivio_tirafondi);
            Archivio_tirafondi.Clear();
            Archivio_tirafondi.AddRange(presenti);
            foreach (clTirafondo t in std)
            {
                if (Archivio_tirafondi.Any(x => x != null && x.descrizione == t.descrizione)) continue;
                if (Archivio_tirafondi.Any(x => x != null && x.numero == t.numero))
                    t.numero = Archivio_tirafondi.Where(x => x != null).Max(x => x.numero) + 1;
                Archivio_tirafondi.Add(t);
            }
        }
    }
}
