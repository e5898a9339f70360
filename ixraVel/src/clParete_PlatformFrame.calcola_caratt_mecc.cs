/*
 * Computes a wall's lateral stiffness and characteristic shear resistance, per segment and in
 * total, together with joint stiffnesses, XLam segment coefficients, a floor length sum and kmod.
 * calcola_caratt_mecc picks its path from num_archivio_std, tipo and pannello_opt. Openings and
 * free-field walls only size Klat_arr. Log walls (tipo 1) combine interlocking joints, threaded
 * end bars and shear screws. Diagonal-board walls (tipo 0 with pannello_opt 1) count fasteners per
 * segment, and the other walls sum func_ki stiffness panel by panel. Segment rows of Arr_Lx supply
 * length (column 0), start x (column 1) and height (column 2), and results go back into shared
 * fields and some Arr_Lx columns; for tipo 0 the method then calls calcola_k_joint and computes
 * shear.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

#endregion
namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        /// <summary>
        /// calcolo della rigidezza della parete (K) e delle caratteristiche di taglio dei connettori
        /// </summary>
        public void calcola_caratt_mecc()
        {
            double n_elem;
            double x;

            x = 0;
            n_pannelli = 0;
            // Row count of Arr_Lx, one row per wall segment; it is 0 when the array is missing and
            // is read again below, after verifica_aperture has had a chance to build it.
            int num_seg = Arr_Lx == null ? 0 : Arr_Lx.GetLength(0);

            //special cases: opening, freefield
            if (num_archivio_std == -2)//archivio apertura
            {
                Vrk_parete = 0;
                verifica_aperture();
                Klat_arr = new double[Aperture.Count + 1];
                for (int i = 0; i < Klat_arr.Length; i++)
                {
                    n_elem = 0;
                    // Klat has not been reset yet on this path, so the divisor is the value left
                    // by an earlier call; with Klat at 0 every slot stays 0.
                    if (Klat > 0)
                    {
                        n_elem = Arr_Lx[i, 0] / Klat;
                    }
                    Klat_arr[i] = n_elem;
                }
                klat_arr_normalized = clFunctionsGen.Array_get_normalized(Klat_arr);
                return;
            }
            // Free-field case: the same reset as the opening archive, but all stiffness slots stay
            // 0.
            if (tipo == 2)//freefield (for fitting analysis)
            {
                Vrk_parete = 0;
                verifica_aperture();
                Klat_arr = new double[Aperture.Count + 1];
                klat_arr_normalized = clFunctionsGen.Array_get_normalized(Klat_arr);
                return;
            }

            //=========================================================
            //General Case: wall, base/top wall or floor
            //=========================================================
            double h_wall;

            // Vertical pitch of the 45° boards is tavolato_45_h divided by cos 45°, i.e. times √2,
            // so 100 gives about 141.4. The board branch uses it to count nail rows and anchorage
            // levels.
            h_wall = tavolato_45_h / Math.Cos(Math.PI / 4);

            // Klat is accumulated from here on, so it must start at 0 for every branch below.
            Klat = 0;

            //compatibilità fra diverse release
            if (Arr_Lx == null)
            {
                verifica_aperture();
            }
            if (Arr_Lx.GetLength(0) <= 0)
            {
                verifica_aperture();
            }
            num_seg = Arr_Lx.GetLength(0);

            // Log walls keep the existing Klat_arr, whose entries enter the log branch as
            // per-segment weights; every other wall type gets a fresh zeroed array.
            if (tipo != 1)//main case
            {
                Klat_arr = new double[Arr_Lx.GetLength(0)];
            }

            if (tipo == 1)//main log-house
            {
                loghouse.ntravi_log = 0;
                double hdef;
                // Height left for the logs is the wall height plus the lower of the two top
                // offsets, minus the top beam, the sill beam if present and any extra sill beams.
                hdef = h + Math.Min(scostamenti_z_sup[0], scostamenti_z_sup[1]) - loghouse.trave.h - trave_banchina.esiste * trave_banchina.h;
                foreach (clTrave tr in travi_banchina_extra) hdef -= tr.esiste * tr.h;
                // Whole courses plus log_0_h, then a partial top course if room remains. Example:
                // hdef 2600, log height 120 and log_0_h 0 give 21 courses; 21·120 = 2520 ≤ 2600,
                // so last_log_h becomes 80 and the count 22. An exact multiple also takes the
                // branch and gives last_log_h 0.
                loghouse.ntravi_log = Math.Floor(hdef / loghouse.trave.h) + loghouse.log_0_h;
                loghouse.last_log_h = loghouse.trave.h;

                if (loghouse.ntravi_log * loghouse.trave.h <= hdef)
                {
                    loghouse.last_log_h = hdef - loghouse.ntravi_log * loghouse.trave.h;
                    loghouse.ntravi_log += 1;
                }

                double hsolid;
                hsolid = 0;
                // Courses treated as solid at the bottom and top are each capped at 3, and the
                // bottom count is lowered by 1 − log_0_h. Their height is taken out of
                // loghouse.hdef before the joint characteristics are computed.
                if (loghouse.ntravi_solid[0] > 1) hsolid = Math.Min(loghouse.ntravi_solid[0] - (1 - loghouse.log_0_h), 3);
                if (loghouse.ntravi_solid[1] > 1) hsolid += Math.Min(loghouse.ntravi_solid[1], 3);
                double hcls = hsolid * loghouse.trave.h;

                loghouse.hdef = hdef - hcls;
                loghouse.maschiatura_calcola_caratteristiche();

                //maschiatura
                double n_tot = loghouse.Maschiature.Count;
                // Number of stacked joints is at least 2. Dividing joint stiffness by it treats
                // the courses as springs in series, and multiplying the per-joint tolerance by it
                // gives the total drift.
                double n_mas = Math.Max(2, loghouse.ntravi_log - hsolid);
                double n_eff = loghouse.maschiature_efficaci_num;

                // Example: maschiatura_k_log 6000 over 20 courses gives 300, and with 3 effective
                // joints out of 4 Klat is 225. With no joints at all Klat is forced to 0.
                double K_mas_tot = loghouse.maschiatura_k_log / n_mas;
                Klat = K_mas_tot * n_eff / n_tot;
                if (n_tot == 0) Klat = 0;
                Klat_sld = Klat;

                // Serviceability stiffness defaults to Klat but switches to the dedicated
                // serviceability value when one is given.
                if (loghouse.maschiatura_k_log_sld > 0) Klat_sld = loghouse.maschiatura_k_log_sld / n_mas;
                loghouse.drift_toll_tot = loghouse.maschiatura_tolleranza * n_mas;

                // Shear resistance is the weakest joint resistance times the number of effective
                // joints.
                Vrk_parete = loghouse.Vrk_masch_min * n_eff;
                Vrk_parete_arr = new double[Arr_Lx.GetLength(0)];

                //barre filettate end supports
                double[] K_barre_tot = new double[num_seg], K_barre_sld = new double[num_seg];
                double[] Vbarre = new double[num_seg];

                double[] Klat_arr1 = new double[num_seg];

                // Snapshot of the per-segment weights before they are turned into stiffnesses, so
                // the bar terms below use the original weights.
                for (int i = 0; i < num_seg; i++)
                    Klat_arr1[i] = Klat_arr[i];

                if (loghouse.barra_filettata_extrem.esiste == 1 && loghouse.barra_filettata_extrem.FvRk > 0)
                {
                    // For threaded end bars, 2/3 of the serviceability slip modulus is the value
                    // used for Klat and the full value goes to Klat_sld; the same 2/3 factor
                    // recurs throughout this file.
                    double klat_box_serv = loghouse.barra_filettata_extrem.Kser(loghouse.trave.legno, 0);

                    double kser_joint = 2 * klat_box_serv / 3;

                    for (int i = 0; i < num_seg; i++)
                    {
                        // Each segment's bar count is its weight plus any extra bars assigned to
                        // it; stiffness is again divided by the course count, resistance is not.
                        double k_factor = Klat_arr1[i] + loghouse.barre_filettate_extra_num[i];
                        K_barre_tot[i] = k_factor * kser_joint / n_mas;
                        K_barre_sld[i] = k_factor * klat_box_serv / n_mas;
                        Vbarre[i] = k_factor * loghouse.barra_filettata_extrem.FvRk;
                    }
                }

                /// <summary>
                /// Rigidezza e taglio per una maschiatura (medie in caso ci sia n_eff < n_tot)
                /// </summary>
                double K_mas_med = Klat / n_eff;
                // Average stiffness of one effective joint, used to convert each weight; with no
                // effective joints both stiffness and shear per segment become 0.
                if (n_eff == 0)
                    K_mas_med = 0;

                for (int i = 0; i < Vrk_parete_arr.Length; i++)
                {
                    // Shear is shared out in proportion to the weight: with Vrk_parete 30, n_eff 3
                    // and weight 1, a segment gets 10.
                    Vrk_parete_arr[i] = Vrk_parete * Klat_arr[i] / n_eff;
                    if (n_eff == 0)
                        Vrk_parete_arr[i] = 0;
                    Klat_arr[i] = Klat_arr[i] * K_mas_med;
                }

                if (loghouse.barra_filettata_extrem.esiste == 1 && loghouse.barra_filettata_extrem.FvRk > 0)
                {
                    // With bars present the totals are rebuilt segment by segment. mas_Vrk_opt 1
                    // keeps only bar shear, 0 keeps only joint shear, and any other value keeps
                    // both summed. mas_Klat_opt 1 keeps only bar stiffness, 0 keeps only joint
                    // stiffness, and otherwise both act in series.
                    Vrk_parete = Klat = 0;
                    if (loghouse.mas_Klat_opt == 1) Klat_sld = 0;
                    for (int i = 0; i < num_seg; i++)
                    {
                        if (loghouse.mas_Vrk_opt == 1) Vrk_parete_arr[i] = 0;
                        if (loghouse.mas_Klat_opt == 1) Klat_arr[i] = 0;
                        if (loghouse.mas_Vrk_opt == 0) Vbarre[i] = 0;
                        if (loghouse.mas_Klat_opt == 0) K_barre_tot[i] = 0;

                        Vrk_parete_arr[i] = Vrk_parete_arr[i] + Vbarre[i];
                        Vrk_parete += Vrk_parete_arr[i];

                        double Klat1 = Klat_arr[i];
                        double Klat_bar = K_barre_tot[i];
                        // If either stiffness is 0, the result is just the other one. Otherwise
                        // they act in series: 300 and 600 give 200, and the 2/3 reduction below
                        // makes it about 133.3.
                        if (Klat1 * Klat_bar == 0)
                            Klat_arr[i] = Klat_arr[i] + 1 * K_barre_tot[i];
                        else
                            Klat_arr[i] = 1 / (1 / Klat1 + 1 / Klat_bar);

                        Klat_arr[i] = 2 * Klat_arr[i] / 3;

                        Klat += Klat_arr[i];
                        // Serviceability stiffness adds the full bar value on top of the joint
                        // value, which was cleared when mas_Klat_opt is 1.
                        Klat_sld += K_barre_sld[i];
                    }
                }

                // Option 2 forces the shear-screw contribution on, whatever the stored flag says.
                if (loghouse.opt_viti_taglio == 2)
                {
                    loghouse.viti_taglio = 1;
                }
                if (loghouse.viti_taglio == 1)//add: contributo delle viti a taglio nella parete
                {

                    double dist_first_screw = loghouse.connettore_bot_top.dist_a3;//distanza viti dal bordo della platform frame
                    double klat_box_ser, klat_box_ser_mod;
                    klat_box_ser = loghouse.connettore_bot_top.Kser(loghouse.trave.legno, 0);
                    klat_box_ser_mod = 2 * klat_box_ser / 3;

                    double K_screws_tot = 0, K_screws_sld = 0;
                    int tot_screw_num = 0;
                    if (loghouse.viti_taglio_passo > 0)
                    {
                        // The per-segment screw count array grows to the segment count; a new
                        // array starts at zero.
                        if (loghouse.viti_taglio_num.Length < Arr_Lx.GetLength(0))
                            loghouse.viti_taglio_num = new int[Arr_Lx.GetLength(0)];

                        for (int i = 0; i < Arr_Lx.GetLength(0); i++)
                        {
                            // Screws fit between the two edge distances at the given spacing, plus
                            // one. Example: length 1000, edge distance 100 and spacing 150 give
                            // floor(800/150)+1 = 6; a 150 segment gives floor(−50/150)+1 = 0.
                            double wDef = Arr_Lx[i, 0] - 2 * dist_first_screw;
                            int n_screws = (int)Math.Floor((wDef) / loghouse.viti_taglio_passo) + 1;

                            loghouse.viti_taglio_num[i] = n_screws;
                            tot_screw_num += n_screws;
                        }

                        // Total screw stiffness uses 2/3 of the slip modulus per screw and is
                        // shared among the courses like the joints.
                        K_screws_tot = tot_screw_num * klat_box_ser_mod / n_mas;

                        for (int i = 0; i < Klat_arr.Length; i++)
                        {
                            // Each segment gets the share of its own screws. mas_Klat_opt 3 puts
                            // that share in series with what the segment already has, or keeps the
                            // larger value if one is 0; any other option replaces it.
                            double K_screws_segm = K_screws_tot * loghouse.viti_taglio_num[i] / tot_screw_num;
                            if (tot_screw_num == 0) K_screws_segm = 0;
                            if (loghouse.mas_Klat_opt == 3)
                            {
                                if (K_screws_segm * Klat_arr[i] > 0)
                                {
                                    Klat_arr[i] = 1 / (1 / Klat_arr[i] + 1 / K_screws_segm);
                                }
                                else
                                {
                                    Klat_arr[i] = Math.Max(Klat_arr[i], K_screws_segm);
                                }
                            }
                            else
                            {
                                Klat_arr[i] = K_screws_segm;
                            }
                        }
                        K_screws_sld = tot_screw_num * klat_box_ser / n_mas;
                    }

                    // Wall shear becomes screws times per-screw resistance in every option, while
                    // Vrk_parete_arr keeps the values computed above.
                    Vrk_parete = tot_screw_num * loghouse.connettore_bot_top.FvRk;

                    // Totals follow the same rule as the segments: series with the joint or bar
                    // values for option 3, replacement otherwise.
                    if (loghouse.mas_Klat_opt == 3)
                    {
                        if (Klat * K_screws_tot > 0)
                        {
                            Klat = 1 / (1 / Klat + 1 / K_screws_tot);
                        }
                        else
                        {
                            Klat = Math.Max(Klat, K_screws_tot);
                        }
                        if (Klat_sld * K_screws_sld > 0)
                        {
                            Klat_sld = 1 / (1 / Klat_sld + 1 / K_screws_sld);
                        }
                        else
                        {
                            Klat_sld = Math.Max(Klat_sld, K_screws_sld);
                        }
                    }
                    else
                    {
                        Klat = K_screws_tot;
                        Klat_sld = K_screws_sld;
                    }
                }
            }

            else if (tipo == 0 && pannello_opt == 1)
            {
                // For diagonal boards, the per-nail slip modulus is scaled by the pattern factor
                // W2 for the lateral nails. For one anchorage connector it is scaled by the number
                // of transverse rows and taken at 2/3.
                double Krd_chiodi = chiodo.Kser(loghouse.trave.legno, montante.legno.rom);
                double kh = chiodo.foratura.W2;
                double Krd_unit = Krd_chiodi * kh;
                int n_nail_long = chiodo.foratura.numero_file_trasv;
                double Krd_arr_connector = Krd_chiodi * n_nail_long;
                double k_j = 2 * Krd_arr_connector / 3;

                double hm, Lsup, n_screw;

                hm = 0;
                Lsup = 0;
                n_screw = 0;
                int n_segments;
                n_segments = Arr_Lx.GetLength(0);
                // Five slots per segment are filled below: screw stiffness, nail count, anchorage
                // stiffness, anchorage count and the anchored height hX. The shear code after this
                // branch reads slots 1 and 3.
                loghouse.maschiature_efficaci = new double[5 * n_segments];
                loghouse.Vrk_masch_tag = 0;
                loghouse.Vrk_masch_min = 0;
                for (int i = 0; i < n_segments; i++)//array delle rigidezze per tratto
                {
                    double x_segm = Arr_Lx[i, 1];
                    double x_end = Arr_Lx[i, 1] + Arr_Lx[i, 0];

                    Klat_arr[i] = 0;
                    n_screw = 0;
                    Lsup = x_end - x_segm;
                    // Usable height is the lower of the heights at the two ends. Segments with no
                    // height, or narrower than rbh_min times it, keep 0 stiffness and zeroed
                    // slots.
                    hm = func_hm(x_segm, x_segm);
                    hm = Math.Min(hm, func_hm(x_end, x_end));
                    if (hm <= 0 || Lsup / hm < rbh_min) continue;

                    // Nail rows along the height are one fewer than the whole board pitches.
                    // Example: hm 2700 with pitch 141.4 gives 19 − 1 = 18 rows, and the two edges
                    // give 36 nails.
                    double n_rows = (Math.Floor(hm / h_wall) - 1);
                    if (n_rows < 0) n_rows = 0;
                    n_screw += 2 * n_rows;

                    int n_montanti = 0;
                    // A stud counts only if it sits at least 1.5 stud widths inside either end and
                    // is not taller than hm; each one adds one nail per row.
                    foreach (var m in PosMontanti)
                    {
                        if (m[0] < x_segm + 1.5 * montante.b) continue;//sn
                        if (m[0] > x_end - 1.5 * montante.b) continue;//dx
                        if (m[1] > hm) continue;
                        n_montanti++;
                    }
                    n_screw += n_montanti * n_rows;
                    Arr_Lx[i, 16] = n_screw;
                    double K_segm = Krd_unit * n_screw;

                    // Nail stiffness is divided by hm squared, doubled for a double panel, then
                    // reduced by 2/3.
                    double LC = (1 + pannello_doppio) * K_segm / (hm * hm);

                    Klat_arr[i] = 2 * LC / 3;

                    Klat = Klat + Klat_arr[i];

                    loghouse.maschiature_efficaci[5 * i] = Klat_arr[i];
                    loghouse.maschiature_efficaci[5 * i + 1] = n_screw * (1 + pannello_doppio);
                    double biella;
                    biella = 0;
                    // Except for the last segment, the diagonal can also run over the next opening
                    // Aperture[i]. The lower of that opening's y and its width plus the next
                    // segment length extends the anchored height hX, which is capped at hm.
                    if (i < Arr_Lx.GetLength(0) - 1)
                    {
                        var ap = Aperture[i];
                        double distanza;
                        distanza = ap.b + Arr_Lx[i + 1, 0];
                        biella = Math.Min(ap.y, distanza);
                    }
                    double hX = Math.Min(hm, Lsup + biella);
                    int num_ancoraggi = (int)Math.Floor(hX / h_wall);
                    double LC_filato = 0.0;
                    // Anchorages sit at mid-pitch heights (j + 0.5)·h_wall and each adds
                    // 0.5·k_j·y²; with pitch 141.4, two anchorages sit at about 70.7 and 212.1.
                    for (int j = 0; j < num_ancoraggi; j++)
                    {
                        double yass = (j + 0.5) * h_wall;
                        LC_filato = LC_filato + 0.5 * k_j * yass * yass;
                    }
                    LC_filato = (1 + pannello_doppio) * LC_filato / (hm * hm);
                    Klat_arr[i] += LC_filato;
                    Klat += LC_filato;
                    // The stored count includes the second panel; the shear code divides it back
                    // out.
                    num_ancoraggi = num_ancoraggi * (1 + pannello_doppio);
                    loghouse.maschiature_efficaci[5 * i + 2] = LC_filato;
                    loghouse.maschiature_efficaci[5 * i + 3] = num_ancoraggi;
                    loghouse.maschiature_efficaci[5 * i + 4] = hX;
                }
            }
            else
            {
                for (int i = 0; i < Arr_Lx.GetLength(0); i++)
                {
                    double x_rig, rig, Lsup, hm;
                    x_rig = 0;
                    Lsup = 0;
                    hm = 0;

                    double lun_fin, lun_tot;
                    lun_fin = 0;
                    lun_tot = 0;

                    // Option 0 splits the segment into panels no wider than b_max_pannello, with
                    // at most 100 after the first. Example: 3000 with 1250 panels gives 0–1250,
                    // 1250–2500 and 2500–3000, and the last is dropped if 500 is under rbh_min·hm.
                    if (opt_calc_rig == 0)
                    {
                        x_rig = Arr_Lx[i, 1];
                        Lsup = Arr_Lx[i, 1] + Arr_Lx[i, 0];
                        Lsup = Math.Min(Lsup, x_rig + b_max_pannello);
                        lun_fin = Lsup - x_rig;
                        hm = func_hm(x_rig, Lsup);
                        rig = func_ki(lun_fin, hm, 0);
                        if (lun_fin < rbh_min * hm) rig = 0;
                        double xbar = (x_rig + Lsup) / 2;
                        Klat_arr[i] = Klat_arr[i] + rig;
                        Klat = Klat + rig;
                        // Stiffness-weighted centre, later divided by Klat to give Xk; lun_tot
                        // sums only the widths that contributed.
                        x = x + rig * xbar;
                        if (rig > 0) lun_tot += lun_fin;

                        //intermedi
                        for (int j = 0; j < 100; j++)
                        {
                            x_rig = Lsup;
                            Lsup = Math.Min(x_rig + b_max_pannello, Arr_Lx[i, 1] + Arr_Lx[i, 0]);
                            lun_fin = Lsup - x_rig;
                            hm = func_hm(x_rig, Lsup);
                            rig = func_ki(lun_fin, hm, 0);
                            if (lun_fin < rbh_min * hm) rig = 0;

                            xbar = (x_rig + Lsup) / 2;
                            Klat_arr[i] = Klat_arr[i] + rig;
                            Klat = Klat + rig;
                            x = x + rig * xbar;
                            if (rig > 0) lun_tot += lun_fin;
                            if (Lsup >= Arr_Lx[i, 1] + Arr_Lx[i, 0]) break;
                        }
                    }
                    else
                    {
                        // Other options take the whole segment as a single panel at its height.
                        x_rig = Arr_Lx[i, 1];
                        Lsup = Arr_Lx[i, 1] + Arr_Lx[i, 0];
                        hm = func_hm(x_rig, Lsup);
                        lun_fin = Lsup - x_rig;
                        rig = func_ki(lun_fin, hm, 0);
                        if (lun_fin < rbh_min * hm) rig = 0;
                        if (rig > 0) lun_tot = lun_fin;
                        double xbar = Arr_Lx[i, 1] + Arr_Lx[i, 0] / 2;
                        Klat_arr[i] = rig;
                        Klat = Klat + rig;
                        x = x + rig * xbar;
                    }
                    // The effective length is written back into column 12 of the segment row.
                    Arr_Lx[i, 12] = lun_tot;
                }

                // If every segment has zero stiffness, Klat is 0 and Xk is set to 0.
                Xk = Klat > 0 ? x / Klat : 0;
                // Beams and archive −1 carry no stiffness: the total and centre are zeroed, and
                // only the first slot is cleared.
                if (tag == "trave" || num_archivio_std == -1)
                {
                    Xk = Klat = 0;
                    Klat_arr[0] = 0;
                }

                // A stiffness centre beyond the wall length b raises a geometry warning and the
                // calculation goes on.
                if (Xk > b)
                {
                    xml_add_msg("posizione del baricentro di rigidezza della parete esterno alla parete", "controlli", "verifica geometria", "controlli");
                }
            }
            klat_arr_normalized = clFunctionsGen.Array_get_normalized(Klat_arr);
            // Reset on every path that reaches here; calcola_k_joint fills it for walls other than
            // logs.
            Klat_arr_joint = new double[Arr_Lx.GetLength(0), 4];

            if (tipo != 1)
            {
                if (tipo == 2) return;
                // Joint stiffness and nail strength must be ready before shear, because Fv_chiodo
                // and the spacing dist_a1 are read right after these calls.
                calcola_k_joint();
                chiodo.calcola_dist_min(1000, legno_pannello.rok, 0);
                chiodo.calcola_FaxRk(legno_pannello, 0, 0);
                double Fv_chiodo = chiodo.FvRk;
                double passo_chiodi = chiodo.dist_a1;
                Vrk_parete = 0;
                Vrk_parete_arr = new double[Arr_Lx.GetLength(0)];
                // For nailed panels, each segment splits into a first panel, whole intermediate
                // panels and a remainder.
                if (pannello_opt == 0)
                {
                    for (int i = 0; i < Arr_Lx.GetLength(0); i++)
                    {
                        double x0 = Arr_Lx[i, 1];
                        double lx = Arr_Lx[i, 0];
                        double Vrk_tratto = 0;

                        // The first panel is the whole segment when it is shorter than one panel,
                        // and 0 otherwise, unless pannello_X0 gives a start width below
                        // b_max_pannello.
                        double b_primo = Math.Min(b_max_pannello, lx);
                        if (lx >= b_max_pannello) b_primo = 0;
                        if (pannello_X0 > 0 && pannello_X0 < b_max_pannello) b_primo = pannello_X0;

                        double n_interm = 0, b_intermedi = 0;
                        // Counts the whole panels that still fit, at most 500. Example: length
                        // 3000, panel 1250 and no offset give two intermediates (2500) and a last
                        // panel of 500; length 800 gives a single first panel of 800.
                        for (int j = 0; j < 500; j++)
                        {
                            if (b_primo + (n_interm + 1) * b_max_pannello > lx) break;
                            n_interm++;
                            b_intermedi += b_max_pannello;
                        }
                        double b_ultimo = Math.Max(0, lx - b_primo - b_intermedi);
                        double l_primo = b_primo, l_intermedi = b_intermedi, l_ultimo = b_ultimo;
                        double h_primo = h_x(x0 + b_primo / 2);
                        double h_intermedi = h_x(x0 + b_primo + b_intermedi / 2);
                        double h_ultimo = h_x(x0 + b_primo + b_intermedi + b_ultimo / 2);
                        // With option 0, a panel part narrower than rbh_min times its midpoint
                        // height is dropped.
                        if (opt_calc_rig == 0)
                        {
                            if (l_primo < rbh_min * h_primo) l_primo = 0;
                            if (l_ultimo < rbh_min * h_ultimo) l_ultimo = 0;
                            if (l_intermedi < rbh_min * h_intermedi) l_intermedi = 0;
                        }

                        double l_eff, f_red, h_pann;

                        // Shear per part is 1.2·Fv·length/spacing, reduced when length/height is
                        // under 0.5: length 1000 at height 2700 gives f_red 1000/1350 ≈ 0.74. A
                        // dropped part gives f_red 0 and adds nothing.
                        l_eff = l_intermedi;
                        f_red = 1;
                        h_pann = func_hm(x0 + b_primo, x0 + b_intermedi + b_primo);
                        if (l_eff / h_pann < 0.5) f_red = l_eff / (0.5 * h_pann);
                        Vrk_tratto += 1.2 * Fv_chiodo * l_eff * f_red / passo_chiodi;

                        l_eff = l_primo;
                        f_red = 1;
                        h_pann = func_hm(x0, x0 + b_primo);
                        if (l_eff / h_pann < 0.5) f_red = l_eff / (0.5 * h_pann);
                        Vrk_tratto += 1.2 * Fv_chiodo * l_eff * f_red / passo_chiodi;

                        l_eff = l_ultimo;
                        f_red = 1;
                        h_pann = func_hm(x0 + b_primo + b_intermedi, x0 + b_primo + b_intermedi + b_ultimo);
                        if (l_eff / h_pann < 0.5) f_red = l_eff / (0.5 * h_pann);
                        Vrk_tratto += 1.2 * Fv_chiodo * l_eff * f_red / passo_chiodi;

                        // The segment value is doubled for a double panel and set to 0 where the
                        // segment has no stiffness, so shear and stiffness stay consistent.
                        Vrk_parete_arr[i] = Vrk_tratto * (1 + pannello_doppio);
                        if (Klat_arr[i] == 0) Vrk_parete_arr[i] = 0;
                        Vrk_parete += Vrk_parete_arr[i];
                    }
                }
                if (pannello_opt == 1)
                {
                    // Board walls reuse the nail and anchorage counts from slots 1 and 3 of
                    // maschiature_efficaci, filled earlier in the same call.
                    double Fv_file = chiodo.foratura.W * Fv_chiodo;
                    // Boards at 45°, the same angle (π/4) used for h_wall.
                    double cos_tavole = Math.Cos(Math.PI / 4);
                    int n_file = chiodo.foratura.numero_file_trasv;
                    for (int i = 0; i < Arr_Lx.GetLength(0); i++)
                    {
                        if (Klat_arr[i] == 0) continue;
                        double h_segm = Arr_Lx[i, 2];
                        double n_chiodi = loghouse.maschiature_efficaci[i * 5 + 1];
                        double n_ancor = loghouse.maschiature_efficaci[i * 5 + 3];
                        // Nails used by anchorages do not carry shear. The rest give W·Fv each,
                        // spread over the segment height in column 2 and rounded to one decimal.
                        double n_taglio = Math.Max(0, n_chiodi - n_ancor);
                        double V_chiodi = Fv_file * n_taglio;
                        Vrk_parete_arr[i] = Math.Round(V_chiodi / h_segm, 1);

                        // The anchorage count was stored with the panel factor, so it is divided
                        // back out. Each level adds a moment Fv·rows·cos45°·y at the same
                        // mid-pitch heights used for the stiffness.
                        int n_ancoraggi = (int)(n_ancor / (1 + pannello_doppio));
                        double M_filato = 0;
                        for (int j = 0; j < n_ancoraggi; j++)
                        {
                            double yass = (j + 0.5) * h_wall;
                            M_filato += Fv_chiodo * n_file * cos_tavole * yass;
                        }
                        Vrk_parete_arr[i] += Math.Round((1 + pannello_doppio) * M_filato / h_segm, 1);
                        Vrk_parete += Vrk_parete_arr[i];
                    }
                }
                // As for stiffness, beams and archive −1 get no shear; only the first segment
                // entry is cleared.
                if (tag == "trave" || num_archivio_std == -1)
                {
                    Vrk_parete = 0;
                    Vrk_parete_arr[0] = 0;
                }
            }
        }
        /// <summary>
        /// calcolo delle rigidezze dei giunti di collegamento pannello-trave
        /// </summary>
        public void calcola_k_joint()
        {
            // Fills Klat_arr_joint columns 1–3 for each segment; column 0 stays 0.
            int num_seg = Arr_Lx.GetLength(0);
            Klat_arr_joint = new double[num_seg, 4];
            double iFault = 1;
            double Krd_chiodi = chiodo.Kser(legno_pannello, trave.legno.rom);
            double a_aste = chiodo.dist_a1;

            // Vertical top connection uses the tie-down plate connectors, or the hold-down
            // connectors (doubled by angolare_disposizione), which replace the plate value when
            // both exist.
            double Krd_y_top = 0;
            if (piastra_tiedown.esiste == 1)
            {
                double KpUnit = connettore_tiedown.Kser(legno_pannello, trave.legno.rom);
                double n_conn_tot = connettore_tiedown.numero_elementi;
                Krd_y_top = iFault * KpUnit * n_conn_tot;
            }
            if (Blocco_HoldDown.esiste == 1)
            {
                double KtaUnit = connettore_holdown.Kser(legno_pannello, trave.legno.rom);
                double n_conn_tot = connettore_holdown.numero_elementi * (1 + Blocco_HoldDown.angolare_disposizione);
                Krd_y_top = iFault * KtaUnit * n_conn_tot;
            }

            double Krd_Fax_ScorRigidPlate = connettore_scorrimento.Kser(trave.legno, trave.legno.rom);

            for (int i = 0; i < num_seg; i++)
            {
                double lx = Arr_Lx[i, 0];
                double hy = Arr_Lx[i, 2];
                // Nails along the edge are length over spacing, times per-nail stiffness, doubled
                // for a double panel, then raised by height/length over the vertical-spacing ratio
                // and halved. Example: length 1250, spacing 50, height 2500 and ratio 2 give
                // 25·Kser·2/2 = 25·Kser.
                double e_conn = lx / a_aste;
                double K_conn = iFault * Krd_chiodi * e_conn;
                K_conn *= (1 + pannello_doppio);
                double K_doubling_bot = hy / lx;
                double r_passo_bot = r_passo_chiod_vertic_bordo;

                K_conn *= (1 + K_doubling_bot / r_passo_bot);
                Klat_arr_joint[i, 1] = K_conn / 2;

                // Top connection stiffness is scaled by (length/height)². Sliding connectors are
                // counted per segment, so connettore_scorrimento_num needs an entry for each
                // segment.
                double k_conn_super = Math.Pow(lx / hy, 2);
                Klat_arr_joint[i, 2] = k_conn_super * Krd_y_top;
                Klat_arr_joint[i, 3] = connettore_scorrimento_num[i] * Krd_Fax_ScorRigidPlate;
            }

            if (iFault == 1)
            {
                // All three columns are reduced to 2/3, so 25·Kser becomes about 16.7·Kser.
                iFault = 2.0 / 3;
                for (int i = 0; i < num_seg; i++)
                {
                    Klat_arr_joint[i, 1] = iFault * Klat_arr_joint[i, 1];
                    Klat_arr_joint[i, 2] = iFault * Klat_arr_joint[i, 2];
                    Klat_arr_joint[i, 3] = iFault * Klat_arr_joint[i, 3];
                }
            }
        }
        /// <summary>
        /// lunghezze solai paralleli
        /// </summary>
        /// <returns></returns>
        public double get_L_tot_solai()
        {
            // Sums the lengths of loads that belong to a floor with nonzero area; with no such
            // loads the result is 0.
            double L = 0;
            foreach (var car in carichi)
            {
                if (car.solaio_numero == 0) continue;
                if (car.solaio_Area == 0) continue;
                L += car.L;
            }
            return L;
        }
        /// <summary>
        /// per ogni tratto XLam, coefficienti dei segmenti della parete
        /// </summary>
        public List<double[,]> Xlam_Ni_M_N_rate_maschi_from_tratti()
        {
            // Returns one ss×3 array per XLam stretch, in stretch order, even for skipped
            // stretches, which stay zero. The list is empty when XLam is null or has no stretches.
            int ss = Arr_Lx.GetLength(0);

            var res = new List<double[, ]>();

            double[, ] new_Lx = new double[ss, 3];
            if (XLam == null) return res;
            if (XLam.ListTratti.Count <= 0) return res;
            int num = XLam.ListTratti.Count;


            // Stretch limits: an opening at x 0 with y under 5 moves the left bound to its end,
            // and one ending within 5 of the right edge moves the right bound to its start.
            double limSn = 0, limDx = b;
            int num_aperture = Aperture.Count;
            if (num_aperture > 0)
            {
                if (Aperture[0].x == 0 && Aperture[0].y < 5) limSn = Aperture[0].x + Aperture[0].b;
                if (Aperture[num_aperture - 1].x + Aperture[num_aperture - 1].b > b - 5) limDx = Aperture[num_aperture - 1].x;
            }

            int flag_uniform = 0;

            for (int i = 0; i < num; i++)
            {
                new_Lx = new double[ss, 3];
                res.Add(new_Lx);

                var xlam = XLam.ListTratti[i];

                // The stretch is clipped to the limits; hy below is its length along x.
                xlam[0] = Math.Max(xlam[0], limSn);
                xlam[1] = Math.Min(xlam[1], limDx);

                double xbar = (xlam[1] + xlam[0]) / 2;
                if (xbar <= 0) continue;

                double hy = xlam[1] - xlam[0];
                if (hy <= 0) continue;

                double div_r = 0;
                double max_dx = 0;
                List<int> j_good = new List<int>();
                double tot_l = 0;
                for (int s = 0; s < ss; s++)
                {
                    // Overlap of segment s with the stretch; overlaps under 200 count as 0 and
                    // leave the segment out. Column 2 starts as the overlap's share of the
                    // stretch.
                    double uu = Arr_Lx[s, 1]; double kk = Arr_Lx[s, 0] + uu;
                    if (kk <= xlam[0]) continue;
                    if (uu >= xlam[1]) continue;
                    double r_truncate = Math.Min(kk, xlam[1]) - Math.Max(uu, xlam[0]);
                    double lun = r_truncate;
                    if (r_truncate < 200) lun = 0;
                    tot_l += lun;
                    if (lun > 0) j_good.Add(s);
                    new_Lx[s, 2] = lun / hy;

                    if (lun != 0)
                    {
                        // Columns 0 and 1 get the signed distances of the segment start and end
                        // from the stretch centre (uu − xbar and xbar − kk), and their squares and
                        // largest size are collected. Example: stretch 0–4000 and segment 500–1500
                        // give −1500 and 500.
                        double dx_1 = xbar - uu;
                        max_dx = Math.Max(max_dx, Math.Abs(dx_1));
                        div_r += Math.Pow(dx_1, 2);
                        new_Lx[s, 0] += -dx_1;

                        double dx_2 = kk - xbar;
                        max_dx = Math.Max(max_dx, Math.Abs(dx_2));
                        div_r += Math.Pow(dx_2, 2);
                        new_Lx[s, 1] += -dx_2;

                        //0: discreto
                        if (flag_uniform == 1)
                        {
                            new_Lx[s, 0] = 1000 / hy;
                            new_Lx[s, 1] = 1000 / hy;

                        }

                    }

                }

                if (div_r <= 0 || max_dx <= 0)
                {
                    new_Lx = new double[ss, 3];
                    continue;
                }

                // Scaling by rx/max_dx amounts to dividing by the sum of squares: the example
                // gives 1000·(−1500)/2.5e6 = −0.6 and 0.2.
                double rx = max_dx / div_r;
                if (j_good.Count == 0) continue;
                // Uncovered length is shared equally among the counted segments, so column 2 sums
                // to 1 over them: an overlap of 1000 in 4000 gives 0.25 + 0.75.
                double n_pann = (hy - tot_l) / j_good.Count;
                n_pann = n_pann / hy;
                for (int s = 0; s < ss; s++)
                {
                    if (!j_good.Contains(s)) continue;
                    new_Lx[s, 2] += n_pann;
                    if (flag_uniform == 0)
                    {
                        new_Lx[s, 0] = 1000 * new_Lx[s, 0] * rx / max_dx;
                        new_Lx[s, 1] = 1000 * new_Lx[s, 1] * rx / max_dx;
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// The panel timber class is passed only for a panel request on tipo 0; otherwise the class
        /// argument is empty. The result is stored in _kmod and returned.
        /// </summary>
        public double kmod(int pannello, int cl_serv, int idurata_car_min)
        {
            string tipo_legno = "";
            if (pannello == 1 && tipo == 0)
                tipo_legno = legno_pannello.classe;
            _kmod = clFunctionsGen.kmod(Norma, tipo_legno, cl_serv, idurata_car_min);
            return _kmod;
        }
    }
}
