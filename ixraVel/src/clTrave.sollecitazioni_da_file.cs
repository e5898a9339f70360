/*
 * Reads per-member force and displacement results from text files and assembles them along a beam
 * made of one or more members. The member list comes from the supports, or from a truss
 * correspondence file when capriata_numero is positive. Each member is processed in order, and
 * DirlenSum carries the running start position of the current member.
 * get_sollecitazioni_combinate_da_file calls get_sollecitazioni_da_file once per load condition
 * and sums the rows with the combination factors. get_data_displacement either computes deflection
 * points analytically from axial force and service load, or reads them from a displacement file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class clTrave : IDisposable
    {
        /// <summary>
        /// Returns null when the combination or the condition list is null, or when there are fewer
        /// factors than conditions. Factor i applies to the i-th condition in list order, and
        /// conditions with a zero factor are never read. The result keeps the rows of the first
        /// nonzero condition that produced rows, so later conditions can only add to positions that
        /// already exist.
        /// </summary>
        public List<clCarico> get_sollecitazioni_combinate_da_file(clCombinazioneCarico combinazione, ref List<clCondizioneCarico> Condizioni_carico)
        {
            // ritorna i dati di sollecitazione combinandoli

            List<clCarico> list_sol = new List<clCarico>();
            if (combinazione == null)
            {
                return null;
            }
            if (Condizioni_carico == null)
            {
                return null;
            }
            if (combinazione.coeff_comb.Length < Condizioni_carico.Count)
            {
                return null;
            }

            clCarico sol = new clCarico();
            int numcond = -1;
            int opt_fire = 0;
            // Fire mode is chosen by combination number 101 or by a description containing "fuoco"
            // in any case. It is passed on so the fire variant of the combined file is used,
            // although condition reads go to the per-condition file.
            if (combinazione.numero == 101 || combinazione.descrizione.ToLower().Contains("fuoco"))
            {
                opt_fire = 1;
            }

            foreach (clCondizioneCarico condizione in Condizioni_carico)
            {
                numcond += 1;
                double coeff;
                if (combinazione.coeff_comb[numcond] != 0)
                {
                    // Passing -1 as the combination index makes get_sollecitazioni_da_file read
                    // the block for condition.numero.
                    coeff = combinazione.coeff_comb[numcond];
                    // get dati sollecitazione from file (usando l'indice di condizione o combinazione)
                    List<clCarico> temp_list_sol = get_sollecitazioni_da_file(condizione.numero, -1, opt_fire);

                    // The first nonzero condition seeds the result with its rows, scaled by its
                    // factor like the conditions added afterwards.
                    if (list_sol.Count == 0)
                    {
                        // If every earlier nonzero condition returned no rows, list_sol is still
                        // empty here, so this condition seeds the result instead. The rows come
                        // from a fresh read, so scaling them in place changes nothing elsewhere.
                        list_sol.AddRange(temp_list_sol);
                        foreach (clCarico sol_first in list_sol)
                        {
                            sol_first.Fx *= coeff;
                            sol_first.Fy *= coeff;
                            sol_first.Fz *= coeff;
                            sol_first.Mx *= coeff;
                            sol_first.My *= coeff;
                            sol_first.Mz *= coeff;
                        }
                    }
                    else if (temp_list_sol != null)
                    {
                        // qui si somma ponendo come uguali se la differenza di coordinate non supera i 2 mm...
                        foreach (clCarico sol_to in list_sol)
                        {
                            foreach (clCarico sol_from in temp_list_sol)
                            {
                                // Every incoming row within 2 of the target position is added, not
                                // only the nearest one. For example, incoming rows at 100 and
                                // 101.5 are both added into a target row at 100. Incoming rows
                                // with no target within 2 are dropped.
                                if (Math.Abs(sol_to.xpos_abs - sol_from.xpos_abs) <= 2)
                                {
                                    sol_to.Fx += sol_from.Fx * coeff;
                                    sol_to.Fy += sol_from.Fy * coeff;
                                    sol_to.Fz += sol_from.Fz * coeff;
                                    sol_to.Mx += sol_from.Mx * coeff;
                                    sol_to.My += sol_from.My * coeff;
                                    sol_to.Mz += sol_from.Mz * coeff;
                                }
                            }
                        }
                    }
                }

            }
            // An empty list, not null, is returned when no condition has a nonzero factor.
            return list_sol;
        }

         /// <summary>
         /// Builds one clCarico per data row of the requested condition (ncond) or combination
         /// (ncomb) block, member by member. Returns an empty list when there are no members. Force
         /// values are divided by 1000 and moment values by 1000000. File axes are remapped: Fx→Fz,
         /// Fy→Fx, Fz→Fy, Mx→Mz, My→Mx, Mz→My.
         /// </summary>
         public List<clCarico> get_sollecitazioni_da_file(int ncond, int ncomb, int opt_fire)
        {
            List<clCarico> list_sol = new List<clCarico>();
            double DirlenSum = L;
            double DirlenL = 0;

            string fildir = frmMain.DirTmp;
            List<clTrave> travi_appoggi = null;
            // The member list from Appoggi is replaced below when the beam belongs to a truss.
            if (Appoggi != null) travi_appoggi = Appoggi.get_List_travi();

            // For a truss, the members come from the correspondence file for this beam's numero.
            // Each member takes its beam's numero so that the per-member file names below match,
            // and null beams are skipped.
            if (capriata_numero > 0)
            {
                string file_corr = clFunctionsGen.capriata_filename_corrispondenza_travi_beam(capriata_numero);
                List<clBeam> beams = clFunctionsGen.Beams_trave_from_file(numero, file_corr);
                travi_appoggi = new List<clTrave>();
                foreach (clBeam temp_b in beams)
                {
                    if (temp_b != null)
                    {
                        temp_b.trave.numero = temp_b.numero;
                        travi_appoggi.Add(temp_b.trave);
                    }
                }
            }

            if (travi_appoggi == null) return list_sol;
            if (travi_appoggi.Count == 0) return list_sol;

            // Positions restart at 0 once members exist. The initial L value is never used past
            // the early returns.
            DirlenSum = 0;
            DirlenL = 0;
            string tempoinp = "";

            // When both indexes are negative, the displayed selection chooses what to read. A
            // value of 0 in slot 2 means a condition and 1 means a combination, with slot 3 plus
            // one as its number.
            if (ncond < 0 && ncomb < 0)
            {
                if (carico_solaio_visualizza[2] == 0)
                {
                    ncond = carico_solaio_visualizza[3] + 1;
                }
                if (carico_solaio_visualizza[2] == 1)
                {
                    ncomb = carico_solaio_visualizza[3] + 1;
                }
            }

            clCarico temp_carico = new clCarico();
            double coeffFinale = 1000;
            double coeffmoment = 1000000;
            foreach (clTrave trave in travi_appoggi)
            {
                int numero_trave = trave.numero;
                
                // The combined-results file is the default. A non-negative ncond switches to the
                // per-condition file, so a condition read ignores opt_fire.
                var filenametxt = filedati_carico_solaio_out_combined_f_bar_sec(trave.numero, opt_fire);
                if (ncond >= 0)
                {
                    filenametxt = filedati_carico_solaio_out_lcf_bar_sec(trave.numero);
                }
                // The first member without a results file stops the whole loop, returning only the
                // rows gathered for earlier members.
                if (!File.Exists(filenametxt) || trave == null) break;

                int tipodato = -1;
                if (ncomb > 0)
                {
                    tipodato = ncomb;
                }
                if (tipodato > 0)
                {
                    tipodato = ncond;
                }

                // Each file is scanned from the top for the first header matching the requested
                // number. Only that block is read before moving on to the next member.
                StreamReader objReader = new StreamReader(filenametxt);
                while (true)
                {
                    tempoinp = objReader.ReadLine();
                    if (tempoinp == null) break;
                    // The header number is the text before ':' with the word removed. For example,
                    // "condizione 3: ..." matches ncond 3, and a non-matching header keeps the
                    // scan going.
                    if (tempoinp.StartsWith("condizione"))
                    {
                        string[] elements = tempoinp.Split(':');
                        if (elements[0].Replace("condizione", "").Trim() != ncond.ToString()) continue;
                        while (true)
                        {

                            tempoinp = objReader.ReadLine();
                            // The block ends at end of file or at the first line not starting with
                            // "x", such as the next header.
                            if (tempoinp == null || !tempoinp.StartsWith("x")) break;
                            elements = tempoinp.Split(';');
                            double postemp = -2; double posreale = -1;
                            temp_carico = new clCarico();
                            temp_carico.numero = ncond;
                            // Fields are "name=value" pairs separated by ';'. Fields with no '='
                            // or more than one '=' are ignored, and unknown names are skipped.
                            for (int i = 0; i < elements.Length; i++)
                            {
                                string[] eltmp = elements[i].Split('=');

                                if (eltmp.Length == 2)
                                {

                                    if (eltmp[0] == "x")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);


                                        // The file's x value is converted to a position along this
                                        // member of length trave.L.
                                        posreale = temp_carico.xpos_abs_from_iso(trave.L, postemp);
                                    }

                                    if (eltmp[0] == "Fx")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.Fz = postemp / coeffFinale;
                                    }
                                    if (eltmp[0] == "Fy")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.Fx = postemp / coeffFinale;
                                    }

                                    if (eltmp[0] == "Fz")
                                    {

                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.Fy = postemp / coeffFinale;
                                    }

                                    if (eltmp[0] == "Mx")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.Mz = postemp / coeffmoment;
                                    }
                                    if (eltmp[0] == "My")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.Mx = postemp / coeffmoment;
                                    }
                                    if (eltmp[0] == "Mz")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.My = postemp / coeffmoment;
                                    }
                                }
                            }
                            // A row without an x field keeps posreale at -1, so it ends the block.
                            // So does any position beyond the member length plus 1.
                            if (posreale < 0 || posreale > trave.L + 1) break;
                            // Condition rows are placed on the whole beam by adding the lengths of
                            // the preceding members.
                            temp_carico.xpos_abs = DirlenSum + posreale;
                            list_sol.Add(temp_carico);
                            DirlenL = Math.Max(DirlenL, DirlenSum + posreale);
                            // posreale is non-negative here, so Math.Min leaves DirlenSum
                            // unchanged, and the offset grows only after the file is read.
                            DirlenSum = Math.Min(DirlenSum, DirlenSum + posreale);
                        }
                        // Only the first matching block is used, so later blocks with the same
                        // number are ignored.
                        break;
                    }
                    // Headers are recognised by the "comb" prefix, while the number is taken after
                    // removing the full word "combinazione".
                    if (tempoinp.StartsWith("comb"))
                    {
                        string[] elements = tempoinp.Split(':');
                        if (elements[0].Replace("combinazione", "").Trim() != ncomb.ToString()) continue;

                        while (true)
                        {
                            tempoinp = objReader.ReadLine();
                            if (tempoinp == null || !tempoinp.StartsWith("x")) break;
                            elements = tempoinp.Split(';');
                            double postemp = -2; double posreale = -1;
                            temp_carico = new clCarico();
                            temp_carico.numero = ncond;
                            for (int i = 0; i < elements.Length; i++)
                            {
                                string[] eltmp = elements[i].Split('=');

                                if (eltmp.Length == 2)
                                {

                                    if (eltmp[0] == "x")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);

                                        posreale = temp_carico.xpos_abs_from_iso(trave.L, postemp);
                                    }

                                    if (eltmp[0] == "Fx")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.Fz = postemp / coeffFinale;
                                    }
                                    if (eltmp[0] == "Fy")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.Fx = postemp / coeffFinale;
                                    }

                                    if (eltmp[0] == "Fz")
                                    {

                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.Fy = postemp / coeffFinale;
                                    }

                                    if (eltmp[0] == "Mx")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.Mz = postemp / coeffmoment;
                                    }
                                    if (eltmp[0] == "My")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.Mx = postemp / coeffmoment;
                                    }
                                    if (eltmp[0] == "Mz")
                                    {
                                        postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        temp_carico.My = postemp / coeffmoment;
                                    }
                                }
                            }
                            if (posreale < 0 || posreale > trave.L + 1) break;
                            // Unlike condition rows, combination rows are not offset by the
                            // preceding members.
                            temp_carico.xpos_abs = posreale;
                            list_sol.Add(temp_carico);
                            DirlenL = Math.Max(DirlenL, DirlenSum + posreale);
                            DirlenSum = Math.Min(DirlenSum, DirlenSum + posreale);
                        }
                        break;
                    }
                }
                // The offset for the next member is added even when no matching block was found in
                // this file.
                objReader.Close();
                // Each member's length is added after its rows are read, so condition rows are
                // offset by the lengths of the preceding members. Combination rows hold only the
                // position within the member.
                DirlenSum += trave.L;
            }
            // Only the local references are cleared; the returned rows are unaffected.
            travi_appoggi = null;
            temp_carico = null;
            return list_sol;
        }



        /// <summary>
        /// Returns deflection points for the beam as double arrays whose first element is the
        /// rounded position along the whole beam. Analytic points hold [position, deflection, local
        /// coordinate]. File points hold [position, value, raw x, Dx, Dy]. Negative ncond and ncomb
        /// fall back to the displayed selection, this time without adding one.
        /// </summary>
        public List<double[]> get_data_displacement(string tiposoll, int ncond, int ncomb)
        {
            List<double[]> list = new List<double[]>();
            double DirlenSum = L;

            string fildir = frmMain.DirTmp;
            List<clTrave> travi_appoggi = null;
            if (Appoggi != null) travi_appoggi = Appoggi.get_List_travi();

            // gestione creazione travi qundo sono dipartimenti di una capriata
            if (capriata_numero > 0)
            {
                // Truss members get this beam's type and a copy of its XLAM section sized to the
                // member length, with mechanical parameters recomputed from this beam's width and
                // wood.
                string file_corr = clFunctionsGen.capriata_filename_corrispondenza_travi_beam(capriata_numero);
                List<clBeam> beams = clFunctionsGen.Beams_trave_from_file(numero, file_corr);
                travi_appoggi = new List<clTrave>();
                foreach (clBeam temp_b in beams)
                {
                    if (temp_b != null)
                    {
                        temp_b.trave.numero = temp_b.numero;
                        temp_b.trave.tipo = tipo;
                        temp_b.trave.SezXlam = clFunctionExtra.XlamSex_copy(temp_b.trave.L, this.SezXlam);
                        temp_b.trave.SezXlam.calcola_parametri_meccanici(0, b, legno.E0m, legno);
                        travi_appoggi.Add(temp_b.trave);
                    }
                }
            }

            // An empty list is returned when there are no members to plot.
            if (travi_appoggi == null) return list;
            if (travi_appoggi.Count == 0) return list;

            DirlenSum = 0;
            string tempoinp = "";

            double val;

            if (ncond < 0 && ncomb < 0)
            {
                if (carico_solaio_visualizza[2] == 0)
                {
                    ncond = carico_solaio_visualizza[3];
                }

                if (carico_solaio_visualizza[2] == 1)
                {
                    ncomb = carico_solaio_visualizza[3];
                }
                    
            }


            if (tiposoll == "")
            {
                tiposoll = carico_solaio_visualizza[1].ToString();
            }

            string puntuale = tiposoll.ToLower();
            if (puntuale == "0" || puntuale == "vx") tiposoll = "Fy";
            if (puntuale == "1" || puntuale == "vy") tiposoll = "Fz";
            if (puntuale == "2" || puntuale == "n") tiposoll = "Fx";
            if (puntuale == "3" || puntuale == "mx") tiposoll = "My";
            if (puntuale == "4" || puntuale == "my") tiposoll = "Mz";
            if (puntuale == "5" || puntuale == "mz" || puntuale == "mt") tiposoll = "Mx";

            tiposoll = "Dz";
            clCarico temp_carico = new clCarico();

            double coeffFinale = 1;
            if (tiposoll.ToLower().StartsWith("m")) coeffFinale = 1000;


            int opt_fire = 0;
            // Only combination 101 selects the fire variant of the combined file for the
            // axial-force read.
            if (ncomb == 101) opt_fire = 1;

            foreach (clTrave trave in travi_appoggi)
            {
                
                // Deflection data is read from the combination displacement file by default, or
                // from the condition file when ncond is non-negative.
                var filenametxt = filedati_carico_solaio_out_ccd_bar_sec(trave.numero);
                if (ncond >= 0)
                {
                    filenametxt = filedati_carico_solaio_out_lcd_bar_sec(trave.numero);
                }
                // A missing displacement file stops the loop even if analytic points could be
                // computed for this member.
                if (!File.Exists(filenametxt) || trave == null) break;


                int tipodato = -1;
                if (ncomb > 0)
                {
                    tipodato = ncomb;
                }
                if (tipodato > 0)
                {
                    tipodato = ncond;
                }

                // Each member is given this beam's type and a section copy before any deflection
                // is computed, which overwrites its own section.
                trave.tipo = tipo;
                trave.SezXlam = clFunctionExtra.XlamSex_copy(trave.L, this.SezXlam);
                trave.SezXlam.calcola_parametri_meccanici(0, b, legno.E0m, legno);

                

                // Members whose tag contains "mensola" skip the analytic curve and always use the
                // file values.
                if (trave.tag.Contains("mensola") == false)
                {
                    
                    // dati di trazione e compressione
                    var filetmpnsoll = filedati_carico_solaio_out_lcf_bar_sec(trave.numero);
                    if (ncomb >= 0)
                    {
                        filetmpnsoll = filedati_carico_solaio_out_combined_f_bar_sec(trave.numero,opt_fire);
                    }
                    // The axial-force file is chosen opposite to the displacement one: the
                    // per-condition file by default, the combined file when ncomb is non-negative.
                    List<double[]> dataNsoll = clFunctionExtra.trave_get_data_sollecitazione_da_file(trave.L, "My", filetmpnsoll, ncond, ncomb, DirlenSum, 1, false);

                    
                    // The analytic curve needs exactly two axial entries and at least one
                    // service-load row. Otherwise the member falls through to the file reading
                    // below.
                    if (dataNsoll != null && dataNsoll.Count == 2)
                    {
                        // prendi carico qSLE
                        List<double[]> data_carico = clFunctionExtra.trave_get_data_qSLE(filedati_carico_solaio, DirlenSum, ncomb, ncond, trave.numero);
                        if (data_carico != null && data_carico.Count != 0)
                        {
                            // Ten divisions give a step of 0.1 in the local coordinate, which runs
                            // from -1 at the start to 1 at the end.
                            int ndiv = 10;
                            double passo = 1 / (double)ndiv;
                            double posxcalc = 0;

                            double Nt = 0;
                            double Nc = 0;

                            // P1 in compressione
                            if (dataNsoll[0][0] == -1)
                            {
                                // Each entry is [sign, value], with -1 meaning compression and 1
                                // meaning tension.
                                Nc = dataNsoll[0][1];
                            }
                            if (dataNsoll[0][0] == 1)
                            {
                                Nt = dataNsoll[0][1];
                            }

                            
                            // P2 in compressione
                            if (dataNsoll[1][0] == -1)
                            {
                                // When both entries have the same sign, the second one overwrites
                                // the first.
                                Nc = dataNsoll[1][1];
                            }
                            if (dataNsoll[1][0] == 1)
                            {
                                Nt = dataNsoll[1][1];
                            }

                            // posiziona sollecitazioni
                            double In_mm = sezIx();
                            // Only the first service-load row is used, with its third value
                            // multiplied by 1000.
                            double q_sle = 1000 * data_carico[0][2];
                            double A_mm = sezA();
                            double ft_tor = 1;

                            double coeffShear = 1;
                            // For type 2, the shear coefficient is the section's Kv divided by
                            // shear modulus times area. For any other type it stays 1.
                            if (tipo == 2)  //XLAM
                            {
                                if (trave.SezXlam != null)
                                {
                                    coeffShear = SezXlam.Kv / (trave.legno.Gm * A_mm);
                                }
                            }

                            // definizione deformata massima
                            var valdmax = clFunctionExtra.deformata_trave_max(trave.L, legno.E0m, trave.legno.Gm, A_mm, In_mm, Nc, Nt, q_sle, null, 1, 1, freccia_def_taglio, ft_tor, coeffShear);
                            // Both ends are plotted with zero deflection, using local coordinates
                            // -1 and 1.
                            list.Add(new double[] { Math.Round(DirlenSum + 0, 0), 0, -1 });
                            // This loop covers the left half at -0.9 to -0.1, nine points. The
                            // break guards against reaching 0, which is added separately as
                            // midspan.
                            for (int i = 1; i < ndiv; i++)
                            {
                                val = -1 + i * passo;
                                if (val >= 0) break;

                                // beam
                                posxcalc = clFunctionExtra.trave_pos_x_abs(-1, val, trave.L);
                                // When the position of maximum deflection (valdmax[1]) falls in
                                // [posxcalc, posxcalc + passo), an extra point is added there with
                                // its own deflection.
                                if (posxcalc <= valdmax[1] && posxcalc + passo > valdmax[1])
                                {
                                    double dds = clFunctionExtra.deformata_trave(valdmax[1], -2, trave.L, legno.E0m, legno.Gm, A_mm, In_mm, Nc, Nt, q_sle, null, 1, 1, freccia_def_taglio, ft_tor, coeffShear);
                                    list.Add(new double[] { Math.Round((DirlenSum + valdmax[1]), 0), -dds, val });
                                    // When the maximum lies exactly on this point, the regular
                                    // point is skipped so the position is not listed twice.
                                    if (posxcalc == valdmax[1]) continue;
                                }

                                var dd = clFunctionExtra.deformata_trave(-1, val, trave.L, legno.E0m, legno.Gm, A_mm, In_mm, Nc, Nt, q_sle, null, 1, 1, freccia_def_taglio, ft_tor, coeffShear);
                                list.Add(new double[] { Math.Round((DirlenSum + posxcalc), 0), -dd, val });
                            }

                            // mezzeria campata
                            val = 0;

                            // Deflections are negated when stored, so downward deflection plots
                            // below the axis.
                            var dd1 = clFunctionExtra.deformata_trave(-1, val, trave.L, legno.E0m, legno.Gm, A_mm, In_mm, Nc, Nt, q_sle, null, 1, 1, freccia_def_taglio, ft_tor, coeffShear);
                            // The midspan point is plotted at the midspan abscissa.
                            posxcalc = clFunctionExtra.trave_pos_x_abs(-1, val, trave.L);
                            list.Add(new double[] { Math.Round((DirlenSum + posxcalc), 0), -dd1, val });

                            
                            // The right half mirrors the left half with 0.1 to 0.9, again with the
                            // maximum inserted when it falls within a step.
                            for (int i = 1; i < ndiv; i++)
                            {
                                val = i * passo;
                                if (val >= 1) break;

                                // beam
                                posxcalc = clFunctionExtra.trave_pos_x_abs(-1, val, trave.L);
                                if (posxcalc <= valdmax[1] && posxcalc + passo > valdmax[1])
                                {
                                    double dds = clFunctionExtra.deformata_trave(valdmax[1], -2, trave.L, legno.E0m, legno.Gm, A_mm, In_mm, Nc, Nt, q_sle, null, 1, 1, freccia_def_taglio, ft_tor, coeffShear);
                                    list.Add(new double[] { Math.Round((DirlenSum + valdmax[1]), 0), -dds, val });
                                    if (posxcalc == valdmax[1]) continue;
                                }

                                var dd = clFunctionExtra.deformata_trave(-1, val, trave.L, legno.E0m, legno.Gm, A_mm, In_mm, Nc, Nt, q_sle, null, 1, 1, freccia_def_taglio, ft_tor, coeffShear);
                                list.Add(new double[] { Math.Round((DirlenSum + posxcalc), 0), -dd, val });
                            }

                            // An analytic member yields 21 regular points plus any inserted
                            // maximum points.
                            list.Add(new double[] { Math.Round((DirlenSum + trave.L), 0), 0, 1 });
                            // The offset is added here because the continue below skips the
                            // increment at the end of the loop.
                            DirlenSum += trave.L;
                            continue;
                        }
                    }
                    

                }

                // The using block closes the reader when the scan ends or throws.
                using (StreamReader objReader = new StreamReader(filenametxt))
                {
                    while (true)
                    {
                        tempoinp = objReader.ReadLine();
                        if (tempoinp == null) break;
                        if (tempoinp.StartsWith("condizione"))
                        {
                            string[] elements = tempoinp.Split(':');
                            // Header matching and block ending follow the same rules as in
                            // get_sollecitazioni_da_file.
                            if (elements[0].Replace("condizione", "").Trim() != ncond.ToString()) continue;
                            while (true)
                            {

                                tempoinp = objReader.ReadLine();
                                if (tempoinp == null || !tempoinp.StartsWith("x")) break;
                                elements = tempoinp.Split(';');
                                double postemp = -2; double posreale = -1;
                                // Components missing from a row default to 0.
                                double dz = 0; double dx = 0; double dy = 0;
                                for (int i = 0; i < elements.Length; i++)
                                {
                                    string[] eltmp = elements[i].Split('=');

                                    if (eltmp.Length == 2)
                                    {

                                        if (eltmp[0] == "x")
                                        {
                                            postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);

                                            posreale = temp_carico.xpos_abs_from_iso(trave.L, postemp);
                                        }
                                        if (eltmp[0] == "Dz")
                                        {
                                            dz = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        }

                                        if (eltmp[0] == "Dx")
                                        {
                                            dx = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        }
                                        if (eltmp[0] == "Dy")
                                        {
                                            dy = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        }


                                    }
                                }
                                if (posreale < 0 || posreale > trave.L + 1) break;
                                // Unlike the analytic points, these rows carry five values, so
                                // callers must handle both lengths.
                                list.Add(new double[] { Math.Round(DirlenSum + posreale, 0), dz / coeffFinale, postemp, dx / coeffFinale, dy / coeffFinale });
                            }
                            break;
                        }
                        if (tempoinp.StartsWith("comb"))
                        {
                            string[] elements = tempoinp.Split(':');
                            if (elements[0].Replace("combinazione", "").Trim() != ncomb.ToString()) continue;

                            while (true)
                            {
                                tempoinp = objReader.ReadLine();
                                if (tempoinp == null || !tempoinp.StartsWith("x")) break;
                                elements = tempoinp.Split(';');
                                double postemp = -2; double posreale = -1;
                                double dz = 0; double dx = 0; double dy = 0;
                                for (int i = 0; i < elements.Length; i++)
                                {
                                    string[] eltmp = elements[i].Split('=');

                                    if (eltmp.Length == 2)
                                    {

                                        if (eltmp[0] == "x")
                                        {
                                            postemp = clFunctionsGen.func_converti_string_to_db(eltmp[1]);

                                            posreale = temp_carico.xpos_abs_from_iso(trave.L, postemp);
                                        }
                                        // Combination rows take their main value from the field
                                        // named by tiposoll, while condition rows always read Dz.
                                        if (eltmp[0] == tiposoll)
                                        {
                                            dz = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        }

                                        if (eltmp[0] == "Dx")
                                        {
                                            dx = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        }
                                        if (eltmp[0] == "Dy")
                                        {
                                            dy = clFunctionsGen.func_converti_string_to_db(eltmp[1]);
                                        }
                                    }

                                }
                                if (posreale < 0 || posreale > trave.L + 1) break;
                                list.Add(new double[] { Math.Round(DirlenSum + posreale, 0), dz / coeffFinale, postemp, dx / coeffFinale, dy / coeffFinale });
                            }
                            break;
                        }

                    }
                }
                // Members read from file, or skipped for lack of a matching block, still advance
                // the offset by their length.
                DirlenSum += trave.L;
            }
            travi_appoggi = null;
            temp_carico = null;
            return list;
        }

        /// <summary>
        /// Returns the member numbers 1 to n, where n is the number of lengths reported by Appoggi.
        /// Appoggi must be set.
        /// </summary>
        public List<int> List_num_travi_sec_da_file()
        {
            List<double> listL = Appoggi.ListLunghezze();
            List<int> numTmp = new List<int>();
            for (int j = 0; j < listL.Count; j++)
            {
                numTmp.Add(j + 1);
            }
            listL = null;
            return numTmp;
        }

    }
}
