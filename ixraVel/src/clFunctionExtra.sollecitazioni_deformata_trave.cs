/*
 * Static helpers for timber beams. They take section data and computed loads from the matching
 * beam of a linked truss, read beam stresses from a text results file, and evaluate analytical
 * deflections and where the largest one falls. The import methods find the truss by
 * capriata_numero and the beam by the number in CDS_asta3D_num, then either copy b, h and timber
 * class or rebuild trave.carichi. The file readers look for a 'condizione' or 'comb' header
 * matching the requested number and parse the 'x' lines of key=value pairs that follow.
 * deformata_trave_max samples deformata_trave, which adds up load, end-moment and point-load
 * terms.
 */
using System;
using System.IO;
using System.Collections.Generic;


using System.Windows.Forms;

namespace ixraVel
{
    public partial class clFunctionExtra
    {        
        /// <summary>
        /// Returns 1 after copying b, h and legno.classe from the truss beam. It returns -1 when an
        /// input is missing, capriata_numero is 0 or the truss is not found, -2 when the truss has
        /// no beam with that number, -3 when that beam has esiste == 0, and -4 when its carichiCDS
        /// is null.
        /// </summary>
        public static int trave_copia_da_capriata(ref clTrave trave, ref List<clCapriata> capriate, bool bmessage)
        {
            int ret = 0;

            // The checks run in this order so each later test can dereference what the earlier
            // ones ruled out as null.
            if (trave == null)
            {
                ret = -1;
            }
            else if (capriate == null)
            {
                ret = -1;
            }
            else if (trave.capriata_numero == 0)
            {
                ret = -1;
            }
            else if ( capriate.Count == 0)
            {
                ret = -1;
            }
            else
            {
                //cerco la cpriata
                clCapriata capriata = clFunctionsGen.find_capriata("", trave.capriata_numero, ref capriate);
                if(capriata == null)
                {
                    ret = -1;
                }
                else
                {
                    // The beam number inside the truss is parsed from the text in CDS_asta3D_num,
                    // so the truss beam must carry the same number this beam is mapped to.
                    int trave_numero = clFunctionsGen.func_converti_string_to_int(trave.CDS_asta3D_num);
                    clTrave trave_capriata = clFunctionsGen.func_Find_trave_legno("", trave_numero, ref capriata.travi);
                    if(trave_capriata == null)
                    {
                        // Codes -2 to -4 each have their own warning text below, while every -1
                        // case shares the bare header.
                        ret = -2; //trave non trovata nella capriata
                    }
                    else if (trave_capriata.esiste == 0)
                    {
                        ret = -3; //trave non esistente
                    }
                    else if (trave_capriata.carichiCDS == null)
                    {
                        ret = -4; //trave non calcolata
                    }
                    else
                    {
                        // Only geometry and timber class are copied; trave.carichi is left as it
                        // was.
                        trave.b = trave_capriata.b;
                        trave.h = trave_capriata.h;
                        trave.legno.classe = trave_capriata.legno.classe;
                        ret = 1;
                    }
                }
            }

            // For -1 the message holds only the header line; codes -2 to -4 append the beam's
            // CDS_asta3D_num and the reason.
            if(bmessage && ret <= 0)
            {

                string mess = "Attenzione! Impossibile importare i dati dalla capriata:\n";
                if (ret == -2)
                {
                    mess += " trave " +trave.CDS_asta3D_num  +" della capriata non trovata";
                }

                if (ret == -3)
                {
                    mess += " trave " + trave.CDS_asta3D_num + " della capriata non esiste nel modello";
                }
                if (ret == -4)
                {
                    mess += " trave " + trave.CDS_asta3D_num + " della capriata non ha sollecitazioni calcolate";
                }

                if (ret == 0)
                {
                    mess = " trave " + trave.CDS_asta3D_num + " della capriata non ha sollecitazioni calcolate";
                }

                // MessageBox.Show is modal, so the method returns only after the user closes the
                // warning.
                MessageBox.Show(mess, "import dati da capriata", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }

            return ret;

        }

        //importa le sollecitazioni calcolate da SCDS per la trave della capriata collegata
        public static int trave_importa_sollecitazioni_da_capriata(ref clTrave trave, ref List<clCapriata> capriate, bool bmessage, bool bcopydata)
        {
            // A positive result is the number of loads imported, but 1 is also returned, with no
            // message, when the beam has no CDS mapping. 0 means every truss load was filtered
            // out, and negative codes match trave_copia_da_capriata.
            int ret = 0;


            if (trave == null)
            {
                ret = -1;

            }
            else
            {
                // This exit happens before any lookup and leaves trave.carichi untouched.
                if (trave.CDS_asta3D_num == "")
                {
                    return (1); //la trave non è mappata a CDS

                }


                if (capriate == null)
                {
                    ret = -1;
                }
                else if (trave.capriata_numero == 0)
                {
                    ret = -1;
                }
                else if (capriate.Count == 0)
                {
                    ret = -1;
                }
                else
                {


                    //cerco la cpriata
                    clCapriata capriata = clFunctionsGen.find_capriata("", trave.capriata_numero, ref capriate);
                    if (capriata == null)
                    {
                        ret = -1;
                    }
                    else
                    {
                        int trave_numero = clFunctionsGen.func_converti_string_to_int(trave.CDS_asta3D_num);
                        // Same lookup as in trave_copia_da_capriata: the truss beam is matched by
                        // the number parsed from this beam's CDS_asta3D_num.
                        clTrave trave_capriata = clFunctionsGen.func_Find_trave_legno("", trave_numero, ref capriata.travi);
                        if (trave_capriata == null)
                        {
                            ret = -2; //trave non trovata nella capriata
                        }
                        else if (trave_capriata.esiste == 0)
                        {
                            ret = -3; //trave non esistente
                        }
                        else if (trave_capriata.carichiCDS == null)
                        {
                            ret = -4; //trave non calcolata
                        }
                        else
                        {
                            // With bcopydata the geometry and class are copied first, exactly as
                            // trave_copia_da_capriata does, before the loads are replaced.
                            if (bcopydata)
                            {
                                trave.b = trave_capriata.b;
                                trave.h = trave_capriata.h;
                                trave.legno.classe = trave_capriata.legno.classe;
                            }

                            // The old loads are discarded before filtering, so a result of 0
                            // leaves the beam with an empty list.
                            trave.carichi.Clear();

                            //filtro i carichi 
                            foreach (clCarico carreta in trave_capriata.carichiCDS)
                            {
                                // With CDS_nodoIn == 1 only loads at xpos_abs 0 or below are kept,
                                // and with CDS_nodoIn == 0 only loads away from position 0; any
                                // other value keeps them all. Example: truss loads at 0, 1500 and
                                // 3000 give one load for 1 and two loads for 0.
                                if (trave.CDS_nodoIn == 1 && carreta.xpos_abs > 0)
                                {
                                    continue; //sto importando il nodo iniziale
                                }
                                if (trave.CDS_nodoIn == 0 && carreta.xpos_abs == 0)
                                {
                                    continue; //sto importando l'ultimo nodo
                                }

                                // The truss load object itself is added, not a copy, so a later
                                // change made through either beam shows up in both lists.
                                trave.carichi.Add(carreta);

                            }
                            // The count is the return value, so an empty filtered list triggers
                            // the warning below.
                            ret = trave.carichi.Count;
                        }
                    }
                }

            }


            if (bmessage && ret <= 0)
            {

                string mess = "Attenzione! Impossibile importare le sollecitazione dalla capriata:\n";
                if (ret == -2)
                {
                    mess += " trave " + trave.CDS_asta3D_num + " della capriata non trovata";
                }

                if (ret == -3)
                {
                    mess += " trave " + trave.CDS_asta3D_num + " della capriata non esiste nel modello";
                }
                if (ret == -4)
                {
                    mess += " trave " + trave.CDS_asta3D_num + " della capriata non ha sollecitazioni calcolate";
                }

                if (ret == 0)
                {
                    // For 0 the header is replaced rather than extended, so only the beam line is
                    // shown.
                    mess = " trave " + trave.CDS_asta3D_num + " della capriata non ha sollecitazioni calcolate";
                }

                MessageBox.Show(mess, "import carichi da capriata", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }


            return ret;

        }



        /// <summary>
        /// Reads one load condition (ncond) or one combination (ncomb) from the results file and
        /// returns one clCarico per 'x' line, in file order. Returns null when the file does not
        /// exist and an empty list when trave is null. Axes are remapped: file Fx goes to Fz, Fy to
        /// -Fx and Fz to -Fy, and Mx, My, Mz likewise to Mz, -Mx, -My divided by 1000.
        /// </summary>
        public static List<clCarico> trave_get_sollecitazioni_combinate_da_file(ref clTrave trave,ref List<clCombinazioneCarico> Combinazioni, string filename, int ncond, int ncomb, double dxin, double dxfin)
        {
            //recupera le sollecitazioni da un file generico di calcolo di SAP
            //filename il file da leggere
            //ncond il numero di condizione (0 = combinazione)
            //ncomb per i file combinati il nmero della combinazione
            List<clCarico> carichi = new List<clCarico>();
            if (trave == null)
            {
                return carichi;
            }

            string tmpdir = frmMain.DirTmp;
            int tmpnscaricamenti = 0;
            string line = "";
            double tmppos = 0;
            // The beam length turns each isoparametric x read from the file into an absolute
            // position through xpos_abs_from_iso.
            double tmpL = trave.L;

            clCarico carico = new clCarico();

            // Forces are taken as read while moments are divided by 1000; segno_Fx flips the sign
            // of the components stored in Fx, Fy, Mx and My.
            double F_unita_misura = 1;
            double M_unita_misura = 1000;
            double segno_Fx = -1;

            if (!System.IO.File.Exists(filename))
            {
                //errore di lettura file di calcolo
                return null;
            }


            // The combination is looked up once; when it is not found, combination points keep the
            // default type, duration and description.
            clCombinazioneCarico combinazione = clFunctionsGen.func_find_combinazione("", ncomb, ref Combinazioni);


            // The using block closes the reader on every exit, including the early breaks out of a
            // section.
            using (StreamReader sr = new StreamReader(filename))
            {
                while ((line = sr.ReadLine()) != null)
                {

                    // The text before ':' with the word removed is compared with ncond, so
                    // 'condizione 3: ...' yields '3'. A non-matching header is skipped, and its
                    // 'x' lines then pass through the outer loop because they match neither header
                    // test.
                    if (line.StartsWith("condizione"))
                    {
                        string[] arr1 = line.Split(':');
                        if (arr1[0].Replace("condizione", "").Trim() != ncond.ToString())
                        {
                            continue;
                        }
                        //condizione di carico
                        while ((line = sr.ReadLine()) != null && line.StartsWith("x") == true)
                        {
                            arr1 = line.Split(';');
                            // A fresh clCarico per line, tagged with the condition number.
                            carico = new clCarico();
                            carico.numero = ncond;
                            // Sentinels: when a line has no x key, tmppos_m stays -1 and the range
                            // test below ends the section.
                            tmppos = -2;
                            double tmppos_m = -1;
                            tmpnscaricamenti = 0;
                            for (int i = 0; i < arr1.Length; i++)
                            {
                                string[] tmparr1 = arr1[i].Split('=');
                                if (tmparr1.Length == 2)
                                {

                                    if (tmparr1[0] == "x")
                                    {
                                        // Here the isoparametric position is rounded to three
                                        // decimals; the combination branch keeps the raw value.
                                        tmppos = Math.Round(clFunctionsGen.func_converti_string_to_db(tmparr1[1]), 3);
                                        tmppos_m = carico.xpos_abs_from_iso(tmpL, tmppos);
                                    }


                                    if (tmparr1[0] == "Fx")
                                    {
                                        carico.Fz = clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / F_unita_misura;
                                    }

                                    if (tmparr1[0] == "Fy")
                                    {
                                        carico.Fx = segno_Fx * clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / F_unita_misura;
                                    }

                                    if (tmparr1[0] == "Fz")
                                    {
                                        carico.Fy = segno_Fx * clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / F_unita_misura;
                                    }

                                    //carico avvitare
                                    if (tmparr1[0] == "Mx")
                                    {
                                        carico.Mz = clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / M_unita_misura;
                                    }

                                    if (tmparr1[0] == "My")
                                    {
                                        carico.Mx = segno_Fx * clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / M_unita_misura;
                                    }

                                    if (tmparr1[0] == "Mz")
                                    {
                                        carico.My = segno_Fx * clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / M_unita_misura;
                                    }




                                }
                            }


                            // The section ends at the first point outside 0 to L + 1, where the
                            // extra unit admits positions just past the end. Points read before it
                            // are kept.
                            if (tmppos_m < 0 || tmppos_m > tmpL + 1)
                            {
                                break;
                            }

                            // xpos_abs holds the absolute position used for sorting and the dxin
                            // handling; xpos_iso keeps the file value.
                            carico.xpos_abs = tmppos_m;
                            carico.xpos_iso = tmppos;
                            carichi.Add(carico);

                        }


                    }

                    // line can be null here when the inner loop reached the end of the file. The
                    // header only has to start with 'comb', but the number is extracted by
                    // removing the full word 'combinazione'.
                    if (line != null && line.StartsWith("comb"))
                    {

                        //sollecitazioni combinate
                        string[] arr1 = line.Split(':');
                        if (arr1[0].Replace("combinazione", "").Trim() != ncomb.ToString())
                        {
                            continue;
                        }

                        carico.numero = ncomb;


                        while ((line = sr.ReadLine()) != null && line.StartsWith("x") == true)
                        {
                            arr1 = line.Split(';');
                            // A fresh clCarico per line, tagged with the combination number.
                            carico = new clCarico();
                            carico.numero = ncomb;
                            tmppos = -2;
                            double tmppos_abs = -1;
                            for (int i = 0; i < arr1.Length; i++)
                            {
                                string[] tmparr1 = arr1[i].Split('=');
                                if (tmparr1.Length == 2)
                                {

                                    if (tmparr1[0] == "x")
                                    {
                                        tmppos = clFunctionsGen.func_converti_string_to_db(tmparr1[1]);
                                        tmppos_abs = carico.xpos_abs_from_iso(tmpL, tmppos);
                                    }


                                    if (tmparr1[0] == "Fx")
                                    {
                                        carico.Fz = clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / F_unita_misura;
                                    }

                                    if (tmparr1[0] == "Fy")
                                    {
                                        carico.Fx = segno_Fx * clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / F_unita_misura;
                                    }

                                    if (tmparr1[0] == "Fz")
                                    {
                                        carico.Fy = segno_Fx * clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / F_unita_misura;
                                    }

                                    //carico avvitare
                                    if (tmparr1[0] == "Mx")
                                    {
                                        carico.Mz = clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / M_unita_misura;
                                    }

                                    if (tmparr1[0] == "My")
                                    {
                                        carico.Mx = segno_Fx * clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / M_unita_misura;
                                    }

                                    if (tmparr1[0] == "Mz")
                                    {
                                        carico.My = segno_Fx * clFunctionsGen.func_converti_string_to_db(tmparr1[1]) / M_unita_misura;
                                    }

                                }
                            }


                            // Same range rule as for conditions: the first position outside 0 to L
                            // + 1 stops reading this combination.
                            if (tmppos_abs < 0 || tmppos_abs > tmpL + 1)
                            {
                                break;
                            }

                            carico.xpos_abs = tmppos_abs;
                            carico.xpos_iso = tmppos;

                            // Only combination points receive type, duration and description from
                            // the matched combination.
                            if (combinazione != null)
                            {
                                carico.combinazione_tipo = combinazione.tipo;
                                carico.durata = combinazione.idurata_car_min;
                                carico.descrizione = combinazione.descrizione;

                            }
                            carichi.Add(carico);
                        }
                    }
                }
            }

            // With fewer than two points the list is returned as it is, because the dxin handling
            // below reads the point after index_start.
            if (carichi.Count < 2)
            {
                //errore
                carico = null;
                return (carichi);
            }

            // When dxin > 0 this makes sure a point sits exactly at xpos_abs == dxin,
            // interpolating Fx and Fy when the file has none there. dxfin appears only in this
            // test.
            if (dxin > 0 || dxfin > 0)
            {
                int n_carichi_input = carichi.Count;


                clCarico car_startpos = null;
                int index_start = 0;

                int i = 0;
                // The scan records an exact match at dxin and the index of the last point before
                // dxin. With positions in ascending order this is the point just left of dxin, or
                // 0 when no point lies before it.
                foreach (clCarico car in carichi)
                {
                    if (car.xpos_abs == dxin && dxin > 0) car_startpos = car;

                    if (car.xpos_abs < dxin)
                    {
                        index_start = i;
                        
                    }

                    i++;

                }

                if (dxin > 0 && car_startpos == null && index_start < n_carichi_input + 1)
                {
                    //inizio di lettura non presente tra le sollecitazioni importate
                    double delta = carichi[index_start + 1].xpos_abs - carichi[index_start].xpos_abs;
                    double diff = dxin - carichi[index_start + 1].xpos_abs;

                    car_startpos = new clCarico();
                    // The new point takes duration, combination type, number and description from
                    // the first point. Only Fx and Fy are computed; the other components keep
                    // clCarico's defaults.
                    car_startpos.durata = carichi[0].durata;
                    car_startpos.combinazione_tipo = carichi[0].combinazione_tipo;
                    car_startpos.xpos_abs = dxin;
                    car_startpos.numero = carichi[0].numero;
                    car_startpos.descrizione = carichi[0].descrizione;

                    double x0 = carichi[index_start].xpos_abs;
                    double x1 = carichi[index_start + 1].xpos_abs;

                    // Interpolation happens only when dxin lies strictly between the two
                    // neighbouring points; otherwise the point is still added, with Fx and Fy not
                    // set.
                    if (delta > 0 && x0 < dxin && x1 > dxin)
                    {
                        //calcolo i carichi in base alla distanza
                        double y1 = carichi[index_start + 1].Fy;
                        double y0 = carichi[index_start].Fy;
                        car_startpos.Fy = clFunctionsGen.func_interpolazione_lineare(diff, x0, x1, y1, y0);

                        y1 = carichi[index_start + 1].Fx;
                        y0 = carichi[index_start].Fx;
                        car_startpos.Fx = clFunctionsGen.func_interpolazione_lineare(diff, x0, x1, y1, y0);

                        // Only Fx and Fy of the earlier points are overwritten; their Fz and
                        // moments stay as read.
                        foreach (clCarico car in carichi)
                        {
                            if (car.xpos_abs < dxin)
                            {
                                //le sollecitazioni dentro lo sbalzo le faccio uguali a quelle nel lembo dell'appoggio
                                car.Fx = car_startpos.Fx;
                                car.Fy = car_startpos.Fy;
                            }
                        }
                    }

                    // The appended point sits at the end of the list, so carichi_sort_by_xpos puts
                    // it back in position order.
                    carichi.Add(car_startpos);
                    clFunctionsGen.carichi_sort_by_xpos(carichi);
                }


            }



            carico = null;

            return (carichi);
        }



        /// <summary>
        /// Uses the same section search as trave_get_sollecitazioni_combinate_da_file, but reads
        /// only the key equal to tiposoll, with no axis remapping or sign change. Each kept point
        /// becomes {rounded isoparametric x, value / f, absolute position + x0 rounded to whole
        /// units}. Returns null when the file is missing.
        /// </summary>
        public static List<double[]> trave_get_data_sollecitazione_da_file(double trave_L, string tiposoll, string filename, int ncond, int ncomb, double x0, int opt_IF, bool binvertiVM)
        {

            List<double[]> valori = new List<double[]>();

            string tmpdir = frmMain.DirTmp;
            int tmpnscaricamenti = 0;
            string line = "";
            double tmppos = 0;
            double tmpL = trave_L;

            clCarico carico = new clCarico();

            double f = 1;
            // Names starting with 'm' in either case are divided by 1000, so 'Mz' read as 2500000
            // gives 2500. The key match in the value lookup is still case-sensitive.
            if (tiposoll.ToLower().StartsWith("m")) f = 1000;

            if (!System.IO.File.Exists(filename))
            {
                //errore di lettura file di calcolo
                return null;
            }


            using (StreamReader sr = new StreamReader(filename))
            {
                while ((line = sr.ReadLine()) != null)
                {

                    if (line.StartsWith("condizione"))
                    {
                        string[] arr1 = line.Split(':');
                        // Same header rule as the other reader: the text before ':' minus
                        // 'condizione' must equal ncond.
                        if (arr1[0].Replace("condizione", "").Trim() != ncond.ToString())
                        {
                            continue;
                        }

                        //condizione di carico
                        while ((line = sr.ReadLine()) != null && line.StartsWith("x") == true)
                        {
                            arr1 = line.Split(';');
                            
                            tmppos = -2;
                            double tmppos_m = -1;
                            // A line without the tiposoll key contributes 0.
                            double val = 0;
                            for (int i = 0; i < arr1.Length; i++)
                            {
                                string[] tmparr1 = arr1[i].Split('=');
                                if (tmparr1.Length == 2)
                                {

                                    if (tmparr1[0] == "x")
                                    {
                                        tmppos = Math.Round(clFunctionsGen.func_converti_string_to_db(tmparr1[1]), 3);
                                        tmppos_m = carico.xpos_abs_from_iso(tmpL, tmppos);
                                    }

                                    if (tmparr1[0] == tiposoll)
                                    {
                                        val = clFunctionsGen.func_converti_string_to_db(tmparr1[1]);
                                    }

                                }
                            }


                            if (tmppos_m < 0 || tmppos_m > tmpL + 1)
                            {
                                break;
                            }

                            // With opt_IF == 1 only the end points, isoparametric -1 and 1, are
                            // kept. The range test above still runs first, so an out-of-range
                            // point ends the section before this filter.
                            if (opt_IF == 1)
                            {
                                if (Math.Abs(tmppos) != 1) continue;
                            }


                            // Math.Round rounds to the nearest integer with ties to even, so an
                            // isoparametric x of 0.25 or -0.5 gives 0 and 0.75 gives 1.
                            valori.Add(new double[3] {Math.Round(tmppos), val / f, Math.Round( x0 + tmppos_m,0) });


                        }


                    }

                    if (line != null && line.StartsWith("comb"))
                    {

                        //sollecitazioni combinate
                        string[] arr1 = line.Split(':');
                        // The combination number is read after removing 'combinazione', as in the
                        // other reader.
                        if (arr1[0].Replace("combinazione", "").Trim() != ncomb.ToString())
                        {
                            continue;
                        }

                        

                        while ((line = sr.ReadLine()) != null && line.StartsWith("x") == true)
                        {
                            arr1 = line.Split(';');
                          
                            tmppos = -2;
                            double val = 0;
                            double tmppos_abs = -1;
                            for (int i = 0; i < arr1.Length; i++)
                            {
                                string[] tmparr1 = arr1[i].Split('=');
                                if (tmparr1.Length == 2)
                                {

                                    if (tmparr1[0] == "x")
                                    {
                                        tmppos = clFunctionsGen.func_converti_string_to_db(tmparr1[1]);
                                        tmppos_abs = carico.xpos_abs_from_iso(tmpL, tmppos);
                                    }

                                    if (tmparr1[0] == tiposoll)
                                    {
                                        val = clFunctionsGen.func_converti_string_to_db(tmparr1[1]);
                                    }

                                }
                            }


                            if (tmppos_abs < 0 || tmppos_abs > tmpL + 1)
                            {
                                break;
                            }
                            // The position is not rounded in this branch, so only values read as
                            // exactly -1 or 1 pass.
                            if (opt_IF == 1)
                            {
                                if (Math.Abs(tmppos) != 1) continue;
                            }

                            valori.Add(new double[3] { Math.Round(tmppos), val / f, Math.Round(x0 + tmppos_abs, 0) });
                           
                           
                        }
                    }
                }
            }

            

            carico = null;

            return (valori);
        }


        /// <summary>
        /// Returns {deflection, position}. The value is the largest sampled one, replaced by the
        /// smallest when the largest is non-negative and the smallest has a greater magnitude.
        /// Every sample is a deformata_trave call with x_iso -2. L &lt;= 0 returns {0, 0}.
        /// </summary>
        public static double[] deformata_trave_max(double L , double E, double Gm, double A, double J, double M1, double M2, double q, List<double[]> ListF_pos, int vincoloI, int vincoloF, int opt_def_taglio, double xlam_ridE = 1, double xlam_ridG = 1)
        {
            //restituisce la posizione della deformazione massima
            if (L <= 0) return new double[2] {0, 0 };

            

            double valmax = -999999;
            double valmin = 999999;
            double val = 0;
            double tmppos = 0;


            double h_pos0 = L / 10;

            double ddh = L / 10.0;

            double valmax_pos = 0;
            double valmin_pos = -1;
            double valmax_pos_pos0 = -1;

            //parto da mezzeria
            tmppos = L / 2.0;
            // Midspan seeds both extremes, so the comparisons always start from a real sample.
            val = deformata_trave(tmppos, -2, L, E, Gm, A, J, M1, M2, q, ListF_pos, vincoloI, vincoloF,  opt_def_taglio, xlam_ridE, xlam_ridG);
            valmin = val;
            valmax = val;
            valmin_pos = tmppos;
            valmax_pos_pos0 = tmppos;

            //calcolo agli estremi
            tmppos = 0;
            // The two ends are sampled separately because the stepping loop below stops short of
            // L.
            val = deformata_trave(tmppos, -2, L, E, Gm, A, J, M1, M2, q, ListF_pos, vincoloI, vincoloF,  opt_def_taglio, xlam_ridE, xlam_ridG);
            if (val > valmax)
            {
                valmax = val;
                valmax_pos_pos0 = tmppos;
            }
            if (val < valmin)
            {
                valmin = val;
                valmin_pos = tmppos;
            }

            tmppos = L;
            val = deformata_trave(tmppos, -2, L, E, Gm, A, J, M1, M2, q, ListF_pos, vincoloI, vincoloF,  opt_def_taglio, xlam_ridE, xlam_ridG);
            if (val > valmax)
            {
                valmax = val;
                valmax_pos_pos0 = tmppos;
            }
            if (val < valmin)
            {
                valmin = val;
                valmin_pos = tmppos;
            }


            //analisi agli intervalli
            tmppos = 0;
            // Coarse pass at steps of L/10 between the ends, updating both extremes.
            while (tmppos < L)
            {
                tmppos += h_pos0;
                if (tmppos >= L)
                {
                    break;
                }

                val = deformata_trave(tmppos, -2, L, E, Gm, A, J, M1, M2, q, ListF_pos, vincoloI, vincoloF,  opt_def_taglio, xlam_ridE, xlam_ridG);

                if (val > valmax)
                {
                    valmax = val;
                    valmax_pos_pos0 = tmppos;
                }

                if (val < valmin)
                {
                    valmin = val;
                    valmin_pos = tmppos;
                }
            }

            //miglioramento della precisione
            for (int i = 0; i < 3; i++)
            {
                ddh = ddh / 10.0;

                tmppos = valmax_pos_pos0 - 10.0 * ddh / 2;
                while (true)
                {
                    tmppos += ddh;
                    // Negative positions, which occur when the extreme is near the start, are
                    // stepped over without evaluating.
                    if (tmppos < 0)
                    {
                        continue;

                    }
                    if (tmppos >= L)
                    {
                        break;
                    }


                    val = deformata_trave(tmppos, -2, L, E, Gm, A, J, M1, M2, q, ListF_pos, vincoloI, vincoloF,  opt_def_taglio, xlam_ridE, xlam_ridG);

                    if (val > valmax)
                    {
                        valmax = val;
                        valmax_pos_pos0 = tmppos;
                    }


                    if (val < valmin)
                    {
                        valmin = val;
                        valmin_pos = tmppos;
                    }
                }


                //valore minimo
                if (valmax != valmin)
                {
                    tmppos = valmin_pos - 10.0 * ddh / 2;

                    while (true)
                    {
                        tmppos += ddh;
                        if (tmppos < 0)
                        {
                            continue;

                        }
                        if (tmppos >= L)
                        {
                            break;
                        }


                        val = deformata_trave(tmppos, -2, L, E, Gm, A, J, M1, M2, q, ListF_pos, vincoloI, vincoloF,  opt_def_taglio, xlam_ridE, xlam_ridG);


                        if (val > valmax)
                        {
                            valmax = val;
                            valmax_pos_pos0 = tmppos;
                        }


                        if (val < valmin)
                        {
                            valmin = val;
                            valmin_pos = tmppos;
                        }
                    }
                }
            }


            // Example: max 0 at the ends and min -12 at 2500 give {-12, 2500}.
            val = valmax;
            valmax = valmax_pos_pos0;

            if (Math.Abs(valmin) > val && val >=0)
            {
                val = valmin;
                valmax = valmin_pos;
            }

            return (new double[2] {val, valmax });

        }



        /// <summary>
        /// Deflection at one point, located by x_abs or x_iso through trave_pos_x_abs. Returns 0
        /// for L &lt;= 0 and 99999 when that helper returns -2. The uniform load q, the end moments
        /// M1 and M2 and the point loads in ListF_pos are added together, and the sum may be scaled
        /// by the factor from fattore_deformabilita_equivalente_L4_freccia.
        /// </summary>
        public static double deformata_trave(double x_abs, double x_iso, double L, double E, double Gm, double A, double J, double M1, double M2, double q, List<double[]> ListF_pos, int vincoloI, int vincoloF, int opt_def_taglio, double xlam_ridE = 1, double xlam_ridG = 1)
        {
            double val = 0;
            if (L <= 0)
            {
                return 0;
            }


            double x_abs_locale = trave_pos_x_abs(x_abs, x_iso, L);
            
            if(x_abs_locale == -2)
            {
                return 99999;
            }

            double def_q = 0;
            double def_M1 = 0;
            double def_M2 = 0;


            double def_q_c = 0;
            double def_M1_c = 0;
            double def_M2_c = 0;


            // The reduction factors scale the moduli only when positive; zero or a negative value
            // leaves Gm or E unchanged. Example: E 11000 with xlam_ridE 0.8 becomes 8800.
            if (xlam_ridG > 0)
            {
                Gm *= xlam_ridG;
            }

            if (xlam_ridE > 0)
            {
                E *= xlam_ridE;
            }

            double   xlam_rid = 1.00;

            xlam_ridG = 1.0;
            xlam_ridE = 1.0;


            // Exactly one restrained end (vincoloI + vincoloF == 1) selects the cantilever
            // formulas; a sum of 0 or 2 uses the span formulas below.
            if (vincoloI + vincoloF == 1)
            {
                //trave a sbalzo
                xlam_rid = clFunctionsGen.fattore_deformabilita_equivalente_L4_freccia(L, E, Gm, J, A, opt_def_taglio, 1);


                double x_abs_locale2 = x_abs_locale;

                // When the restraint is at F the position is measured from the opposite end, so
                // the formulas always see the same orientation.
                if (vincoloF == 1)
                {
                    x_abs_locale2 = L - x_abs_locale;

                }

                x_abs_locale = x_abs_locale2;

                //carico continuo
                def_q_c = (0.001 * q) / (24.0 * E * J);
                // At x 0 the bracket is 3L^4, giving 0.001·qL^4/(8EJ); at x L it is 0. So in local
                // coordinates x 0 is the free tip.
                def_q = 0;
                
                if (q != 0)
                {
                    def_q = 3.0 * Math.Pow(L, 4.0);
                    def_q += -4.0 * Math.Pow(L, 3.0) * x_abs_locale;
                    def_q += Math.Pow(x_abs_locale, 4.0);
                    def_q *= def_q_c;
                }

                //momento in I
                def_M1_c = (1000.0 * M1) / (E * J);
                def_M1 = 0;
             
                if (M1 != 0)
                {
                    def_M1 = -1.0 * Math.Pow(x_abs_locale, 3.0) / (6.0 * L);
                    def_M1 += Math.Pow(x_abs_locale, 2.0) / 2.0;
                    def_M1 += -1.0 * L * x_abs_locale / 3.0;
                    def_M1 *= def_M1_c;

                }


                //momento in F
                def_M2_c = (1000.0 * M2) / (E * J);
                def_M2 = 0;
                
                if (M2 != 0)
                {


                    def_M2 = 1.0 * Math.Pow(x_abs_locale, 3.0) / (6.0 * L);
                    def_M2 += -1.0 * L * x_abs_locale / 6.0;
                    def_M2 *= def_M2_c;

                }

                val = def_q + def_M1 + def_M2;

                // Each entry is {force, isoparametric position, optional absolute position}; null
                // or short entries are skipped and each valid force is added through
                // deformata_trave_F.
                if (ListF_pos != null)
                {
                    //carichi concentrati
                    foreach (double[] tmp in ListF_pos)
                    {
                        if (tmp == null) continue;
                        if (tmp.Length < 2) continue;

                        double Fval = tmp[0];
                        double pos_iso = tmp[1];

                        double pos_abs = -1;

                        if (tmp.Length > 2) pos_abs = tmp[2];

                        double def_F1 = deformata_trave_F(x_abs, x_iso, L, E, J, Fval, pos_iso, pos_abs);
                        val += def_F1;
                        

                    }
                }
                


                // The factor is applied only when strictly between 1 and 2, and other values are
                // ignored. Example: 1.15 turns 10.0 into 11.5.
                if (xlam_rid > 1 && xlam_rid < 2)
                {
                   
                    val *= xlam_rid;
                }
           

                return (val);

            }
            else
            {
                def_q_c = (0.001 * q) / (24.0 * E * J);
                def_q = 0;
                // The last argument is 0 here and 1 in the cantilever branch; the factor is
                // applied under the same 1 to 2 rule.
                xlam_rid = clFunctionsGen.fattore_deformabilita_equivalente_L4_freccia(L, E, Gm, J, A, opt_def_taglio, 0);

                if (q != 0)
                {
                    // The bracket L^3x - 2Lx^3 + x^4 is zero at both supports; at L/2 it is
                    // 5L^4/16, which gives 0.001·5qL^4/(384EJ).
                    def_q = Math.Pow(L, 3.0) * x_abs_locale; ;
                    def_q += -2.0 * L * Math.Pow(x_abs_locale, 3.0);
                    def_q += Math.Pow(x_abs_locale, 4.0);

                    def_q *= def_q_c;


                    //caso particolare
                    if (x_abs_locale == L / 2)
                    {
                        // This midspan override sets the same value the general expression gives
                        // there.
                        def_q = 0.005 * q * Math.Pow(L, 4.0) / (384 * E * J);
                    }



                }


                //momento in I
                def_M1_c = (1000.0 * M1) / (E * J);
                def_M1 = 0;

                if (M1 != 0)
                {
                    def_M1 = -1.0 * Math.Pow(x_abs_locale, 3.0) / (6.0 * L);
                    def_M1 += Math.Pow(x_abs_locale, 2.0) / 2.0;
                    def_M1 += -1.0 * L * x_abs_locale / 3.0;
                    def_M1 *= def_M1_c;

                }


                //momento in F
                def_M2_c = (1000.0 * M2) / (E * J);
                def_M2 = 0;

                if (M2 != 0)
                {


                    def_M2 = 1.0 * Math.Pow(x_abs_locale, 3.0) / (6.0 * L);
                    def_M2 += -1.0 * L * x_abs_locale / 6.0;
                    def_M2 *= def_M2_c;

                }




                // Superposition: each term is computed independently and the terms are summed
                // before the point loads are added.
                val = def_q + def_M1 + def_M2;

                

                if (ListF_pos != null)
                {
                    //carichi concentrati
                    foreach (double[] tmp in ListF_pos)
                    {
                        if (tmp == null) continue;
                        if (tmp.Length < 2) continue;

                        double Fval = tmp[0];
                        double pos_iso = tmp[1];

                        double pos_abs = -1;
                        if (tmp.Length > 2) pos_abs = tmp[2];

                        double def_F1 = deformata_trave_F(x_abs, x_iso, L, E, J, Fval, pos_iso, pos_abs);
                        val += def_F1;
                        
                    }
                }
           


                if (xlam_rid > 1 && xlam_rid < 2)
                {
                    val *= xlam_rid;
                }
                





            }


            return val;
        }
       
        
        /// <summary>
        /// End-moment deflection alone, using the same M1 and M2 terms as deformata_trave. Returns
        /// 999999 when E·J &lt;= 0, 0 when trave_pos_x_abs returns -1 and 99999 when it returns -2.
        /// Example: M2 only at x L/2 gives L^2/48 - L^2/12 = -L^2/16, so -1000·M2·L^2/(16EJ).
        /// </summary>
        public static double deformata_trave_M1(double x_abs, double x_iso, double L, double E , double J, double M1, double M2)
        {
            if (E*J <= 0)
            {
                return 999999;

            }
            double x_abs_locale = trave_pos_x_abs(x_abs, x_iso, L);

            if (x_abs_locale == -1) return 0;
            if (x_abs_locale == -2)
            {
                return 99999;
            }

            double def_M1 = 0;
            double def_M2 = 0;

            double def_M1_c = (1000.0 * M1) / (E * J);
            def_M1 = 0;

            if (M1 != 0)
            {
                def_M1 = -1.0 * Math.Pow(x_abs_locale, 3.0) / (6.0 * L);
                def_M1 += Math.Pow(x_abs_locale, 2.0) / 2.0;
                def_M1 += -1.0 * L * x_abs_locale / 3.0;
                def_M1 *= def_M1_c;

            }


            //momento in F
            double def_M2_c = (1000.0 * M2) / (E * J);
            def_M2 = 0;

            if (M2 != 0)
            {


                def_M2 = 1.0 * Math.Pow(x_abs_locale, 3.0) / (6.0 * L);
                def_M2 += -1.0 * L * x_abs_locale / 6.0;
                def_M2 *= def_M2_c;

            }

            double val = def_M1 + def_M2;

            return (val);


        }

        /// <summary>
        /// Uniform-load deflection of the span alone, with the same polynomial as deformata_trave
        /// but without the 0.001 factor or the midspan override. Returns 0 for L &lt;= 0 and 999999
        /// for E·J &lt;= 0.
        /// </summary>
        public static double deformata_trave_q(double x_abs, double x_iso, double L, double E, double J, double q)
        {

            //sollecitazione
            if (L <= 0)
            {
                return 0;
            }
            if (E * J <= 0)
            {
                return 999999;
            }

            if (L <= 0)
            {
                return 0;
            }

            

            // -2 from trave_pos_x_abs maps to 99999, as in the other deflection methods.
            double x_abs_locale = trave_pos_x_abs(x_abs, x_iso, L);

            if (x_abs_locale == -2)
            {
                return 99999;
            }

            double  def_q = 0;
         
            double def_q_c = q / (24.0 * E * J);
            if(q != 0)
            {
                def_q = Math.Pow(L, 3.0) * x_abs_locale;
                def_q += -2.0 * L * Math.Pow(x_abs_locale, 3.0);
                def_q += Math.Pow(x_abs_locale, 4.0);

                def_q *= def_q_c;
            }
            

            return (def_q);
        }



        /// <summary>
        /// Deflection at x caused by one force F on a simply supported span. Returns 0 for L &lt;=
        /// 0 or F == 0, 999999 when E·J &lt;= 0, 99999 when the evaluated position is negative and
        /// 999 when the load falls outside 0 to L.
        /// </summary>
        public static double deformata_trave_F(double x_abs, double x_iso, double L, double E , double J , double F, double pos_F_iso, double pos_F_abs)
        {
            //sollecitazione
            if (L <= 0)
            {
                return 0;
            }
            
            if(F == 0)
            {
                return 0;
            }
            if (E * J <= 0)
            {
                return 999999;
            }
            

            double x_abs_locale = trave_pos_x_abs(x_abs, x_iso, L);
            if(x_abs_locale < 0)
            {
                return 99999;
            }

            double f_pos = pos_F_abs;
            // A negative pos_F_abs means the position comes from the isoparametric value: -1 gives
            // 0, 0 gives L/2 and 1 gives L.
            if (f_pos < 0) f_pos = L / 2 + pos_F_iso * L / 2;

            if (f_pos < 0 || f_pos > L) return (999);

            double a_pos = f_pos;
            double b_pos = L - a_pos;

            double def_F = 0;
            double def_F_c = (F) / (6.0 * E * J);

            // a is the load's distance from x 0 and b its distance from x L; the (x - a)^3 term is
            // added only beyond the load. Example: L 4, a = b = 2, x 2 gives -4 + 12 = 8, so
            // 8F/(6EJ) = FL^3/(48EJ). No unit factor is applied here, unlike the q and moment
            // terms.
            def_F = -1.0 * b_pos * Math.Pow(x_abs_locale, 3.0) / L;
            def_F += b_pos *( Math.Pow(L, 2.0) - Math.Pow(b_pos, 2.0)) * x_abs_locale / L;
            if (x_abs_locale > a_pos)
            {
                def_F += Math.Pow(x_abs_locale - a_pos, 3.0);
            }
            def_F *= def_F_c;

            return (def_F);

            
        }
        /// <summary>
        /// Returns null for a null section. strati is rebuilt element by element, so layers can be
        /// added or removed on the copy without changing the source list; the other members are
        /// plain assignments.
        /// </summary>
        public static clSezXLAM XlamSex_copy(double L ,clSezXLAM xlam)
        {
            if (xlam == null) return (null);

            clSezXLAM ret = new clSezXLAM();

            ret.b = xlam.b;
            ret.descrizione = xlam.descrizione;
            ret.fuoco_colla_resistente = xlam.fuoco_colla_resistente;
            ret.ksys = xlam.ksys;
            ret.legno_classe = xlam.legno_classe;
            ret.numero = xlam.numero;
            ret.primo_strato_verticale = xlam.primo_strato_verticale;

            ret.strati = new List<double>();

            if (xlam.strati != null)
            {
                foreach (double hstrato in xlam.strati)
                {
                    ret.strati.Add(hstrato);

                }
            }

            
            ret.strati_E = xlam.strati_E;
            ret.strati_G = xlam.strati_G;
            ret.tavola_h = xlam.tavola_h;
            ret.tavola_s = xlam.tavola_s;

            return (ret);



        }
        /// <summary>
        /// Full path of LockT-Midi_data.csv in the 'files' folder under Application.StartupPath, or
        /// an empty string when the file is absent, so callers test for the empty result.
        /// </summary>
        public static string LockTmidi_filedata()
        {
            string dirfile = System.IO.Path.Combine(Application.StartupPath, "files");
            dirfile = System.IO.Path.Combine(dirfile, "LockT-Midi_data.csv");
            if(System.IO.File.Exists(dirfile))
            {
                return (dirfile);
            }
            else
            {
                return ("");
            }
            
        }
        /// <summary>
        /// Path in frmMain.DirTmp named codice plus '.dat'. The file's existence is not checked,
        /// and an empty codice returns an empty string.
        /// </summary>
        public static string LockTmidi_ElementData(string codice)
        {
            if(codice == "")
            {
                return ("");
            }
            string dirdel = System.IO.Path.Combine(frmMain.DirTmp, codice + ".dat");


            return (dirdel);


        }
        
        /// <summary>
        /// Same rule as LockTmidi_ElementData, with the suffix '_err.dat'.
        /// </summary>
        public static string LockTmidi_errorfile(string codice)
        {
            if (codice == "")
            {
                return ("");
            }
            string dirdel = System.IO.Path.Combine(frmMain.DirTmp, codice + "_err.dat");


            return (dirdel);


        }

        /// <summary>
        /// The LockT-Midi folder under 'files'; an empty string when the folder does not exist.
        /// </summary>
        public static string LockTmidi_dirfiles()
        {
            string dirdel = System.IO.Path.Combine(Application.StartupPath, "files");
            dirdel = System.IO.Path.Combine(dirdel, "LockT-Midi");
            if(!System.IO.Directory.Exists(dirdel))
            {
                return ("");
            }


            return (dirdel);


        }

        /// <summary>
        /// Builds 'descr:working|private|virtual' with each process size in megabytes, disposing
        /// the Process object once the three values are read. The doubles become text using the
        /// current culture, so the decimal separator may be a comma.
        /// </summary>
        public static string Process_memory_data(string descr)
        {
            System.Diagnostics.Process myProcess = System.Diagnostics.Process.GetCurrentProcess();
            long workingSet = myProcess.WorkingSet64;
            long privateMemory = myProcess.PrivateMemorySize64;
            long virtualMemory = myProcess.VirtualMemorySize64;
            myProcess.Dispose();

            string mess = descr + ":" + BytesToMegaBytes(workingSet) + "|" + BytesToMegaBytes(privateMemory) + "|" + BytesToMegaBytes(virtualMemory);
            return (mess);

        }
        public static double BytesToMegaBytes(long bytes)
        {
            // Divides by 1048576 and rounds to three decimals, so 1572864 bytes give 1.5.
            return Math.Round(bytes / (1024.0 * 1024.0), 3);
        }

    }
        

    }
