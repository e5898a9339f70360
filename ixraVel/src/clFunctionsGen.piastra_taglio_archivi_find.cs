/*
 * Turns connector description strings into connector objects, computes the shear resistance of
 * shear plates, builds the archives of connectors, shear plates and tie-downs, spreads a shear
 * force over walls by stiffness, and looks items up in lists.
 * struttura_crea_archivio_piastre_taglio fills catalogue and generic plate blocks, then calls
 * piastra_taglio_calcola_resistenze. That method can parse connector text through
 * connettore_from_descrizione, gets fastener strengths from calcolo_Rd_UB_acciaio_legno or from an
 * anchor, and writes its result into the block's angolare_R2k_tot. The generic blocks take their
 * connector list from Archivio_connettori_htd, so that archive must already be filled. Most
 * lookups first search by numero and then replace the result when voce holds a recognised prefix.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace ixraVel
{
    /// <summary>
    /// Classe per la gestione di funzioni condivise di comune utilizzo
    /// </summary>
    partial class clFunctionsGen
    {


        /// <summary>
        /// determina le dimensioni del connettore a partire da una stringa descrittiva
        /// </summary>
        /// <param name="connettore"></param>
        /// <param name="descrizione"></param>
        public static void connettore_imposta_from_descrizione(
                                                             ref clConnettore connettore,
                                                             string descrizione)
        {
            //
            clConnettore connettore_temp = connettore_from_descrizione(descrizione);
            // When parsing fails, the caller's connector is returned untouched rather than partly
            // overwritten.
            if (connettore_temp == null)
            {
                return;
            }
            // Only tipo, L, Lsec, d, vite_gambo, descrizione and classe are copied below; every
            // other field of the caller's connector, such as numero, keeps its value.
            if (connettore_temp.tipo < 0)
            {
                return;
            }
            //
            connettore.tipo             = connettore_temp.tipo;
            connettore.L                = connettore_temp.L;
            connettore.Lsec             = connettore_temp.Lsec;
            connettore.d                = connettore_temp.d;

            connettore.vite_gambo       = connettore_temp.vite_gambo;
            connettore.descrizione      = connettore_temp.descrizione;

            connettore.classe           = connettore_temp.classe;
        }

        /// <summary>
        /// coefficiente di sicurezza del materiale in alluminio
        /// </summary>
        /// <returns></returns>
        public static double gM_alu()
        {
            // Fixed partial factor; every call returns the same number, with no dependence on the
            // material data.
            return 1.25;
        }


        /// <summary>
        /// determina le dimensioni del connettore a partire da una stringa descrittiva
        /// </summary>
        /// <param name="descrizione"></param>
        public static clConnettore connettore_from_descrizione( string descrizione)
        {
            clConnettore connettore = new clConnettore();
            // A null or empty description yields null, not a connector with default values.
            if (descrizione == null)
            {
                return null;
            }
            if (descrizione == "")
            {
                return null;
            }

            //
            string sdescrizione = descrizione.ToLower();
            // sp is the lowercased text with every "vite" removed; later steps strip more words
            // from it until only "diameter x length" is left.
            string sp = sdescrizione.Replace("vite", "");

            //viti hbs plate
            if (descrizione.StartsWith("HBS PLATE M"))
            {
                // This branch needs the original, case-sensitive text to start with the uppercase
                // prefix. For example "HBS PLATE M10x140" gives sp "hbs plate m10x140", then
                // "10x140", so d 10, L 140, Lsec 140, classe 3. Unlike the general path below,
                // there is no positivity check on d and L. Lowercase text falls through to the
                // general path.
                connettore.tipo = 2;
                connettore.vite_gambo = 0;
                connettore.descrizione = descrizione;
                sp = sp.Replace("hbs plate m", "");
                string[] strs_plate = sp.Split(new char[] { 'x' });
                if (strs_plate.Length < 2)
                {
                    return null;
                }
                connettore.d = func_converti_string_to_db(strs_plate[0]);
                connettore.L = func_converti_string_to_db(strs_plate[1]);
                connettore.Lsec = connettore.L;
                connettore.classe = 3;
                connettore.calcola_fu_fy();
                return connettore;
            }

            // -1 means the kind is not yet known. The checks below run in order and each later
            // match overrides an earlier one. For example "chiodo Anker d4,0x40" contains both
            // "chiod" and "anker", so it ends with 6. Any text containing "vit" ends with 2.
            int tipo_connettore = -1;

            //chiodi
            if(sdescrizione.Contains("chiod"))
            {
                tipo_connettore = 1;
            }

            //chiodi ad espansione
            if (sdescrizione.Contains("anker"))
            {
                tipo_connettore = 6;
            }

            //viti
            if (sdescrizione.Contains("vit") || sdescrizione.Contains("viti"))
            {
                // "vit" also covers "vite" and "viti".
                tipo_connettore = 2;
            }

            //dalle stringhe di tipo
            string tipo_stringhe_viti     = "|lba|lbs|hbs|vgz|vgs|hbs|";
            //
           
            if (tipo_connettore == -1)
            {
                // Reached only when no keyword matched. The first three characters are looked up
                // in the pipe-separated list, so "lbs5x40" gives tipo 2. Substring requires at
                // least three characters here, or it throws.
                string tipo_conn_stringa = sdescrizione.Substring(0, 3);
                if (tipo_stringhe_viti.Contains(tipo_conn_stringa))    tipo_connettore = 2;
               
            }


            // Text with no recognised keyword or prefix is rejected.
            if (tipo_connettore == -1)
            {
                return null;
            }
            //non si può determinare il diametro della vite
            connettore.tipo = tipo_connettore;

            //

            //
            sp = sp.Replace("lba", "");
            // The removals run in this order so that the word tokens go first and the stray "d"
            // and "m" markers go last. Trace for "chiodo Anker d4,0x60": after "chiodo" and
            // "anker" it is "  d4,0x60", after "d" it is "  4,0x60", and after the spaces
            // "4,0x60". That splits into "4,0" and "60", and func_converti_string_to_db converts
            // each part.
            sp = sp.Replace("lbd", "");
            sp = sp.Replace("hbs", "");
            sp = sp.Replace("lbs", "");
            sp = sp.Replace("viti", "");
            sp = sp.Replace("chiodo", "");
            sp = sp.Replace("chiodi", "");
            sp = sp.Replace("anker", "");
            sp = sp.Replace("ck", "");
            sp = sp.Replace("speciale", "");
            sp = sp.Replace("speciali", "");
            sp = sp.Replace("d", "");
            sp = sp.Replace("m", "");

            // Removing spaces lets forms such as "5 x 40" parse the same as "5x40".
            sp = sp.Replace(" ", "");

            //
            string[] strs = sp.Split(new char[] { 'x' });
            // Text with no 'x' is rejected. Parts after the second are ignored.
            if (strs.Length < 2)
            {
                return null;
            }
            //
            connettore.d = func_converti_string_to_db(strs[0]);
            connettore.L = func_converti_string_to_db(strs[1]);
            // The product test below rejects the result when either value is zero or when exactly
            // one of them is negative.
            connettore.Lsec = connettore.L;
            //
            if (connettore.d * connettore.L <= 0)
            {
                return null;
            }
            //
            connettore.classe = 0;
            // The generic path uses classe 0, while the plate branch uses 3. As in that branch,
            // calcola_fu_fy runs only after d, L and classe are set.
            connettore.calcola_fu_fy();
            connettore.descrizione = descrizione;
            return connettore;
        }

        /// <summary>
        /// calcola resitenza piastra a taglio P&amp;T del connettore
        /// </summary>
        /// <param name="angolare"></param>
        /// <param name="connettore1"></param>
        /// <param name="connettore2"></param>
        /// <param name="tirafondo"></param>
        /// <param name="trave"></param>
        /// <param name="Vrk_connettore1_N"></param>
        /// <param name="Vrk_connettore2_N"></param>
        public static void piastra_taglio_calcola_resistenze(
                    clBloccoPiastre angolare,
                    clConnettore connettore1,
                    clConnettore connettore2,
                    clTirafondo tirafondo,
                    clTrave trave,
                    double Vrk_connettore1_N,
                    double Vrk_connettore2_N)
        {
            // A resistance argument of zero means "compute it here". A nonzero value is used as
            // given and skips the matching connector or anchor calculation.
            double Vrk_1 = Vrk_connettore1_N;
            double Vrk_2 = Vrk_connettore2_N;

            //controlli
            if (angolare == null)
            {
                return;
            }
            // Checks that a plate exists. Past the checks on plates and drill patterns,
            // angolare_R2k_tot is reset to zeros of its current length, so any later early return
            // leaves the totals at zero. A return before the reset leaves earlier results in
            // place.
            if (angolare.piastre.Count < 1)
            {
                return;
            }

            //la piastra è una sola per questo tipo
            clPiastra angolare_piastra = angolare.piastre[0];
            // The plate thickness is copied from the block's angolare_s before use, so
            // spess_lignea_bassa below depends on it.
            angolare_piastra.s = angolare.angolare_s;
            // Two drill patterns are needed: one upper and one lower.
            if (angolare_piastra.Forature.Count < 2)
            {
                return;
            }

            //azzeramento
            angolare.angolare_R2k_tot = new double[angolare.angolare_R2k_tot.Length];

            //
            if (connettore1 == null && Vrk_1 == 0)
            {
                // Runs only when neither a first connector nor Vrk_1 is supplied. Both connectors
                // are then parsed from the description picked by angolare_connettore. A missing
                // list, an out-of-range index or text that does not parse makes the method return
                // with the totals already zeroed.
                connettore1 = new clConnettore();
                connettore2 = new clConnettore();

                if (angolare.angolare_connettori == null)
                {
                    return;
                }

                if (angolare.angolare_connettori.Length <= angolare.angolare_connettore)
                {
                    return;
                }

                //
                string stringa_2 = angolare.angolare_connettori[angolare.angolare_connettore].ToLower();

                //
                connettore1 = connettore_from_descrizione( stringa_2);
                if (connettore1 == null)
                {
                    return;
                }
                //
                connettore2 = connettore_from_descrizione( stringa_2);
                if (connettore2 == null)
                {
                    return;
                }
            }

            clForatura foratura_sup = angolare_piastra.Forature[0];
            // By default pattern 0 is the upper one and pattern 1 the lower one. Each default is
            // swapped by a name test. With names "inferiore" and "superiore", upper becomes
            // pattern 1 and lower becomes pattern 0.
            if (angolare_piastra.Forature[1].nome.ToLower().Contains("super"))
            {
                foratura_sup = angolare_piastra.Forature[1];
            }

            clForatura foratura_inf = angolare_piastra.Forature[1];
            if (angolare_piastra.Forature[0].nome.ToLower().Contains("inf"))
            {
                foratura_inf = angolare_piastra.Forature[0];
            }

            
            if (foratura_sup == null)
            {
                return;
            }

            //
            if (foratura_inf == null)
            {
                return;
            }

            //la foratura inferiore lavora con legno-cls oppure legno-acciaio
            angolare.angolare_connettori_numero[0] = foratura_inf.Fori.Count;
            // Slots 0 and 1 take the lower pattern's hole count and slots 2 and 3 the upper
            // pattern's, so angolare_connettori_numero must have at least four entries.
            angolare.angolare_connettori_numero[1] = foratura_inf.Fori.Count;
            angolare.angolare_connettori_numero[2] = foratura_sup.Fori.Count;
            angolare.angolare_connettori_numero[3] = foratura_sup.Fori.Count;


            //crea trave legno fittizia
            string Archivio_file = Path.Combine(
                                                Application.StartupPath,
                                                Path.Combine("files", "ArchivioLegno.xml"));
            //
            if (Vrk_1 == 0 && trave == null)
            {
                if (File.Exists(Archivio_file))
                {
                    trave = new clTrave();
                    trave.legno.classe = "C24";
                    trave.legno.caricadati_daArchivioXML(Archivio_file);
                }
            }

            // The timber penetration is the fastener length minus the plate thickness, for example
            // L 60 and s 3 give 57. The plate is set to internal and single before
            // calcolo_Rd_UB_acciaio_legno runs, and these settings stay on the plate afterwards.
            // The strength is then read back from connettore1.FvRk.
            if (Vrk_1 == 0 && trave != null && connettore1 != null)
            {
                if (trave.legno == null)
                {
                    return;
                }

                //
                double spess_lignea_bassa = connettore1.L - angolare_piastra.s;

                //
                angolare_piastra.esterna = 0;
                angolare_piastra.num_piastre = 1;

                //
                calcolo_Rd_UB_acciaio_legno(trave, spess_lignea_bassa, 0, angolare_piastra, 0, 0, 1, connettore1, 0, 0, null);

                //
                Vrk_1 = connettore1.FvRk;
            }

            // Without an upper fastener strength there is nothing to scale, so the totals stay at
            // zero.
            if(Vrk_1  == 0)
            {
                return;
            }

            // With angolare_legno_cemento 1 the lower strength comes from the anchor:
            // tirafondo.fdv after calcola_resistenza_tirafondo. With 0 it comes from connettore2
            // through the same timber-steel calculation as the upper row. Any other value leaves
            // Vrk_2 as passed.
            if (angolare.angolare_legno_cemento == 1 && tirafondo == null && Vrk_2 == 0)
            {
                return;
            }

            //
            if (angolare.angolare_legno_cemento == 1 && tirafondo != null && Vrk_2 == 0)
            {
                tirafondo.calcola_resistenza_tirafondo();

                //assegno in trazione in quanto è stato ruotato
                Vrk_2 = tirafondo.fdv;
            }

            //
            if (angolare.angolare_legno_cemento == 0 && connettore2 == null && Vrk_2 == 0)
            {
                return;
            }

            //
            if (angolare.angolare_legno_cemento == 0 && connettore2 != null && Vrk_2 == 0)
            {
                // Unlike the upper block, trave itself is not tested here, so this branch needs a
                // beam to be present.
                if (trave.legno == null)
                {
                    return;
                }

                //
                double spess_lignea_bassa = connettore2.L - angolare_piastra.s;

                //
                angolare_piastra.esterna = 0;
                angolare_piastra.num_piastre = 1;

                //
                calcolo_Rd_UB_acciaio_legno(trave, spess_lignea_bassa, 0, angolare_piastra, 0, 0, 1, connettore2, 0, 0, null);

                //
                Vrk_2 = connettore2.FvRk;
            }


            //parti numeriche
            if (foratura_sup.passo_long <= 0)
            {
                // Spacings and edge distances that are zero or negative default to 25. The value
                // is written back into the pattern objects, so it persists after this call.
                foratura_sup.passo_long = 25;
            }
            //
            if (foratura_sup.passo_trasv <= 0)
            {
                foratura_sup.passo_trasv = 25;
            }
            //
            if (foratura_inf.passo_long <= 0)
            {
                foratura_inf.passo_long = 25;
            }
            //
            if (foratura_inf.passo_trasv <= 0)
            {
                foratura_inf.passo_trasv = 25;
            }

            //
            if (foratura_inf.dist_lato_trasv <= 0)
            {
                foratura_inf.dist_lato_trasv = 25;
            }
            //
            if (foratura_sup.dist_lato_trasv <= 0)
            {
                foratura_sup.dist_lato_trasv = 25;
            }

            //determinazione nef in funzione del numero di file di connettori
            double b_forati = angolare_piastra.b - (foratura_sup.numero_file_trasv - 0.5) * foratura_sup.passo_long;
            //
            foratura_sup.dist_lato_long = b_forati / 2;
            // b_forati is the plate width minus (transverse rows − 0.5) × longitudinal pitch, and
            // half of it becomes the longitudinal edge distance. For example b 200, 3 rows and
            // pitch 25 give 200 − 62.5 = 137.5, so the distance is 68.75. The pair of distances is
            // the starting point passed to foratura_calcola_fori.
            double[] pg_lato00 = new double[] { foratura_sup.dist_lato_long, foratura_sup.dist_lato_trasv };
            //
            foratura_calcola_fori(foratura_sup, 10000, pg_lato00, 0, Math.PI / 2, 0, 0);

            //dmax alphamax e beta max (si sprecano ma pazienza)
            foratura_calcola_fori_dmax_alfamax(foratura_sup);

            //determino nef
            double Nef_sup = connettore1.nef_opt(foratura_sup.numero_file_long, foratura_sup.numero_file_trasv);

            //inferiore (par.8.5.3) in funzione del numero di file di connettori
            double a3 = 0;
            // Nef_sup is the effective number of upper connectors, taken from connettore1.nef_opt
            // with the upper pattern's row counts. n_forati_inf starts at 1 and changes only in
            // the branches below.
            double n_forati_inf = 1;
            if (angolare_piastra.Forature.Count > 1)
            {
                //
                b_forati = angolare_piastra.b - (foratura_inf.numero_file_trasv - 0.5) * foratura_inf.passo_long;
                foratura_inf.dist_lato_long = b_forati / 2;

                //
                double h_forati = (foratura_inf.numero_file_long - 1) * foratura_inf.passo_trasv;
                // The lower group is placed so that its last row sits dist_lato_trasv from the far
                // plate edge. For example h 200, 3 longitudinal rows, pitch 25 and distance 25
                // give 200 − 25 − 50 = 125 as the start height.
                h_forati = angolare_piastra.h - foratura_inf.dist_lato_trasv - h_forati;

                //
                pg_lato00 = new double[] { foratura_inf.dist_lato_long, h_forati };
                //
                foratura_calcola_fori(foratura_inf, 10000, pg_lato00, 0, Math.PI / 2, 0, 0);

                //dmax alphamax e beta max (si sprecano ma pazienza)
                foratura_calcola_fori_dmax_alfamax(foratura_inf);

                //
                a3 = Math.Abs(foratura_inf.PGv[1] - foratura_sup.PGv[1]);


                //
                if (angolare.angolare_legno_cemento == 1)
                {
                    // By this point a3 holds the absolute difference between the two patterns'
                    // PGv[1]. n_forati_inf then takes the anchor count for a concrete base, or
                    // connettore2.nef_opt with the lower pattern's rows for a timber base.
                    if (tirafondo != null)
                    {
                        n_forati_inf = tirafondo.numero_elementi;
                    }
                }

                //
                if (angolare.angolare_legno_cemento == 0)
                {
                    if (connettore2 != null)
                    {
                        n_forati_inf = connettore2.nef_opt(foratura_inf.numero_file_long, foratura_inf.numero_file_trasv);
                    }
                }
            }

            //
            double Vrksup = Nef_sup * Vrk_1;

            //
            double Mrk = 1e3;
            // Fax equals a3. Both patterns are evaluated by foratura_calcola_Vmax under a
            // reference moment of 1e3 with this axial term. The upper pattern's value is then
            // paired with Vrk_1 and the lower pattern's value with Vrk_2.
            double Fax = (1e3 * a3) / 1e3;
            double Vrkinf = foratura_calcola_Vmax(foratura_sup, Mrk, 0, Fax, 0, 0);

            //n_tirafondi
            double Vmaxsup = foratura_calcola_Vmax(foratura_inf, Mrk, 0, Fax, 0, 0);

            //
            double Vrkmin_1 = (1e3 * Vrk_1) / Vrkinf;
            // Each ratio scales the reference load until that row's fastener reaches its strength,
            // and the smaller ratio governs. For example Vrk_1 2000 with Vrkinf 50 gives 40000,
            // and Vrk_2 3000 with Vmaxsup 100 gives 30000, so the result is 30000/1e3 = 30. A zero
            // Vmax gives an infinite ratio, and Math.Min then picks the other one.
            double Vrkmin_2 = (1e3 * Vrk_2) / Vmaxsup;
            double Vrkmin = Math.Min(Vrkmin_1, Vrkmin_2) / 1e3;

            //
            angolare.angolare_R2k_tot[0] = Math.Round(0.0, 2);
            // Slot 0 is always set to zero. Slot 1 holds the governing shear resistance rounded to
            // two decimals.
            angolare.angolare_R2k_tot[1] = Math.Round(Vrkmin, 2);
        }

        /// <summary>
        /// crea nuovi connettori htd per gli angolari
        /// </summary>
        /// <param name="struttura_platformframe"></param>
        public static void struttura_crea_archivio_connettori_htd(clStruttura_platform_frame struttura_platformframe)
        {
            clConnettore connettore = new clConnettore();
            // The archive is emptied first, so it always ends with exactly these four entries,
            // numbered 1 to 4.
            struttura_platformframe.Archivio_connettori_htd.Clear();

            //
            connettore.numero = 1;
            // The Anker setup runs after d and L are set. The description text is kept as written,
            // even though connettore_from_descrizione would classify this text as type 6.
            connettore.descrizione = "chiodo Anker d4,0x40";
            connettore.tipo = 1; 
            connettore.d = 4;
            connettore.L = 40;
            connettore.chiodo_Anker_imposta();
            struttura_platformframe.Archivio_connettori_htd.Add(connettore);

            // A fresh object for each entry keeps the archive items distinct; reusing one instance
            // would make all entries the same object.
            connettore = new clConnettore();
            connettore.numero = 2;
            connettore.descrizione = "chiodo Anker d4,0x60";
            connettore.tipo = 1;
            connettore.d = 4;
            connettore.L = 60;
            connettore.chiodo_Anker_imposta();
            struttura_platformframe.Archivio_connettori_htd.Add(connettore);

            //
            connettore = new clConnettore();
            connettore.numero = 3;
            connettore.descrizione = "vite speciale d5,0x40";
            connettore.tipo = 2;
            connettore.d = 5;
            connettore.L = 40;
            // Special screws get their extra data from vite_speciale_imposta, once d and L are in
            // place.
            connettore.vite_speciale_imposta();
            struttura_platformframe.Archivio_connettori_htd.Add(connettore);


            //
            connettore = new clConnettore();
            connettore.numero = 4;
            connettore.descrizione = "vite speciale d5,0x50";
            connettore.tipo = 2;
            connettore.d = 5;
            connettore.L = 50;
            connettore.vite_speciale_imposta();
            struttura_platformframe.Archivio_connettori_htd.Add(connettore);
        }


        /// <summary>
        /// crea l'archivio delle piastre a taglio
        /// </summary>
        /// <param name="struttura"></param>
        /// <param name="opt">
        ///     1 normale
        /// </param>
        /// <param name="ArchivioLegnoFile"></param>
        public static void struttura_crea_archivio_piastre_taglio(
                                                    clStruttura_platform_frame struttura,
                                                    int opt,
                                                    string ArchivioLegnoFile)
        {
            XmlDocument Doc = new XmlDocument();
            clForatura forature = new clForatura();
            clPiastra piastra = new clPiastra();

            clBloccoPiastre angolare = null;
            int i = 0;
            int tipo_io = 0;

            // tipo_io is used only for the two generic blocks 103 and 102. The catalogue codes are
            // filled with struttura.tipo itself.
            if (struttura.tipo == 2)
            {
                tipo_io = 1;
            }

            // ss always holds the code being processed, so the error message can name the block
            // that failed.
            string ss = "";
            try
            {

                // Each catalogue code follows the same find-or-create pattern. A block returned by
                // func_Find_bloccoPiastre for "codice-" + code is refilled in place, otherwise a
                // new block is appended. angolare_compila_dati then fills it and a fixed numero is
                // assigned.
                ss = "TCP200N";
                //
                angolare = func_Find_bloccoPiastre("codice-" + ss, 0, ref struttura.Archivio_piastre_taglio);
                if (angolare == null)
                {
                    angolare = new clBloccoPiastre();
                    angolare.angolare_disposizione = 0;
                    struttura.Archivio_piastre_taglio.Add(angolare);
                }

                angolare_compila_dati(ref angolare, ss, struttura.tipo);
                // Fixed numbers: TCP200N 107, TCP300 106, TTP200 104, TTP300 105, TTP1200 108.
                angolare.numero = 107;

                ss = "TCP300";
                //
                angolare = func_Find_bloccoPiastre("codice-" + ss, 0, ref struttura.Archivio_piastre_taglio);
                if (angolare == null)
                {
                    angolare = new clBloccoPiastre();
                    angolare.angolare_disposizione = 0;
                    struttura.Archivio_piastre_taglio.Add(angolare);
                }

                angolare_compila_dati(ref angolare, ss, struttura.tipo);
                angolare.numero = 106;

                ss = "TTP200";
                //
                angolare = func_Find_bloccoPiastre("codice-" + ss, 0, ref struttura.Archivio_piastre_taglio);
                if (angolare == null)
                {
                    angolare = new clBloccoPiastre();
                    angolare.angolare_disposizione = 0;
                    struttura.Archivio_piastre_taglio.Add(angolare);
                }

                angolare_compila_dati(ref angolare, ss, struttura.tipo);
                angolare.numero = 104;

                //
                ss = "TTP300";
                angolare = func_Find_bloccoPiastre("codice-" + ss, 0, ref struttura.Archivio_piastre_taglio);
                if (angolare == null)
                {
                    angolare = new clBloccoPiastre();
                    angolare.angolare_disposizione = 0;
                    struttura.Archivio_piastre_taglio.Add(angolare);
                }
                //
                angolare_compila_dati(ref angolare, ss, struttura.tipo);
                angolare.numero = 105;

                //
                ss = "TTP1200";
                angolare = func_Find_bloccoPiastre("codice-" + ss, 0, ref struttura.Archivio_piastre_taglio);
                if (angolare == null)
                {
                    angolare = new clBloccoPiastre();
                    angolare.angolare_disposizione = 0;
                    struttura.Archivio_piastre_taglio.Add(angolare);
                }
                //
                angolare_compila_dati(ref angolare, ss, struttura.tipo);
                angolare.numero = 108;

                ss = "103";
                angolare = new clBloccoPiastre();
                // The generic blocks are looked up by numero alone, with an empty voce.
                angolare = func_Find_bloccoPiastre("", 103, ref struttura.Archivio_piastre_taglio);
                if (angolare == null)
                {
                    angolare = new clBloccoPiastre();
                    struttura.Archivio_piastre_taglio.Add(angolare);
                }

                //
                angolare.angolare_legno_cemento = 1;
                // Block 103 is marked as a concrete base before it is filled from the
                // "piastra_taglio_generica" data.
                angolare_compila_dati(ref angolare, "piastra_taglio_generica", tipo_io);
                angolare.numero = 103;
                angolare.angolare_connettore = 0;

                //
                if (angolare.angolare_connettori.Length == 0)
                {
                    // The connector choices are copied from the HTD archive descriptions only when
                    // the block has none yet. angolare_connettore 0 selects the first one.
                    angolare.angolare_connettori = new string[struttura.Archivio_connettori_htd.Count];
                    for (i = 0; i < struttura.Archivio_connettori_htd.Count; i++)
                    {
                        angolare.angolare_connettori[i] = struttura.Archivio_connettori_htd[i].descrizione;
                    }
                }

                //
                angolare.angolare_disposizione = 0;

                //
                clTrave trave_x = new clTrave();
                trave_x.legno.classe = "C24";
                //
                if (!File.Exists(ArchivioLegnoFile))
                {
                    // A missing or invalid path falls back to files/ArchivioLegno.xml under the
                    // startup folder. The replaced path is kept for block 102 below.
                    ArchivioLegnoFile = Path.Combine(
                                                    Application.StartupPath,
                                                    Path.Combine("files", "ArchivioLegno.xml"));
                }
                trave_x.legno.caricadati_daArchivioXML(ArchivioLegnoFile);
                // The HTD archive must not be empty, because entry 0 is read here. If it is empty,
                // the exception is caught below. With these arguments block 103 (concrete base, no
                // anchor, Vrk_2 0) returns before the final step once it passes the plate checks,
                // so its R2k totals stay at zero.
                piastra_taglio_calcola_resistenze(angolare, struttura.Archivio_connettori_htd[0], struttura.Archivio_connettori_htd[0], null, trave_x, 0, 0);

                //
                ss = "102";
                angolare = new clBloccoPiastre();
                angolare = func_Find_bloccoPiastre("", 102, ref struttura.Archivio_piastre_taglio);
                if (angolare == null)
                {
                    angolare = new clBloccoPiastre();
                    struttura.Archivio_piastre_taglio.Add(angolare);
                }

                //
                angolare.angolare_legno_cemento = 0;
                // Block 102 is marked as a timber base, so its lower resistance comes from
                // connettore2, here the same first HTD connector.
                angolare_compila_dati(ref angolare, "piastra_taglio_generica", tipo_io);
                angolare.numero = 102;
                angolare.angolare_connettore = 0;

                //
                if (angolare.angolare_connettori.Length == 0)
                {
                    angolare.angolare_connettori = new string[struttura.Archivio_connettori_htd.Count];
                    for (i = 0; i < struttura.Archivio_connettori_htd.Count; i++)
                    {
                        angolare.angolare_connettori[i] = struttura.Archivio_connettori_htd[i].descrizione;
                    }
                }

                //
                angolare.angolare_disposizione = 0;

                //
                trave_x = new clTrave();
                trave_x.legno.classe = "C24";
                //
                if (!File.Exists(ArchivioLegnoFile))
                {
                    ArchivioLegnoFile = Path.Combine(
                                                    Application.StartupPath,
                                                    Path.Combine("files", "ArchivioLegno.xml"));
                }
                trave_x.legno.caricadati_daArchivioXML(ArchivioLegnoFile);
                // The same connector serves both rows. Passing trave_x means the method does not
                // need to load its own C24 beam.
                piastra_taglio_calcola_resistenze(angolare, struttura.Archivio_connettori_htd[0], struttura.Archivio_connettori_htd[0], null, trave_x, 0, 0);

            }
            catch (Exception Err)
            {
                // Any exception stops the remaining blocks and is shown together with the code in
                // ss; blocks already processed keep their changes.
                MessageBox.Show("Errore in fase di generazione dell'archivio delle piastre" +
                                " a taglio:\n\n" + Err.Message + "\n\n(" + ss + ")",
                                "archivio piastre a taglio",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// crea l'archivio dei tie-down
        /// </summary>
        /// <param name="struttura"></param>
        /// <param name="opt">
        ///     1 compila i dati di base tirafondi
        /// </param>
        /// <param name="ArchivioLegnoFile"></param>
        /// <param name="optclear"></param>
        public static void struttura_crea_archivio_tiedown(
                                clStruttura_platform_frame struttura, 
                                int opt,
                                string ArchivioLegnoFile,
                                int optclear)
        {
            XmlDocument Doc = new XmlDocument();
            clForatura forature = new clForatura();
            clPiastra piastra = new clPiastra();

            //whtpt600
            //
            piastra = func_find_piastra("codice-WHTPT600", 0, ref struttura.Archivio_tiedown);
            if (piastra == null)
            {
                piastra = new clPiastra();
                //viene creato nuovo numero (h900)
                piastra.numero = get_num_new_piastra(ref struttura.Archivio_tiedown);
                struttura.Archivio_tiedown.Add(piastra);
            }
            //
            piastra_compila_dati(ref piastra, "WHTPT600", struttura.tipo);

            //foratura (in 2 tipi)
            tie_down_calcola_forature( piastra);

            //WHTP720
            //
            piastra = func_find_piastra("codice-WHTPT720", 0, ref struttura.Archivio_tiedown);
            if (piastra == null)
            {
                piastra = new clPiastra();
                //viene creato nuovo numero (h900)
                piastra.numero = get_num_new_piastra(ref struttura.Archivio_tiedown);
                struttura.Archivio_tiedown.Add(piastra);
            }
            //
            piastra_compila_dati(ref piastra, "WHTPT720", struttura.tipo);

            //foratura (in 2 tipi)
            tie_down_calcola_forature( piastra);

            //WHTP820
            //
            piastra = func_find_piastra("codice-WHTPT820", 0, ref struttura.Archivio_tiedown);
            if (piastra == null)
            {
                piastra = new clPiastra();
                //viene creato nuovo numero (h900)
                piastra.numero = get_num_new_piastra(ref struttura.Archivio_tiedown);
                struttura.Archivio_tiedown.Add(piastra);
            }
            piastra_compila_dati(ref piastra, "WHTPT820", struttura.tipo);
            //foratura (in 2 tipi)
            tie_down_calcola_forature( piastra);


        }
       
        /// <summary>
        /// calcola la sollecitazione sulle aste del fpstema spingicontro
        /// </summary>
        /// <param name="V"></param>
        /// <param name="sovraccarico"></param>
        /// <param name="sollecitazione"></param>
        /// <param name="Arr_Ki"></param>
        public static void func_calcola_sollecitazione_long_parete(
                                     double V, 
                                     clSovraccarico sovraccarico,
                                     clSollecitazione sollecitazione, 
                                     double[] Arr_Ki,
                                     bool bsomma)
        {
            // Shares V among the walls in proportion to their stiffness Ki/ΣKi. For example V 10
            // with Ki [1, 3] gives 2.5 and 7.5.
            int i = 0;

            //
            if (Arr_Ki == null)
            {
                return;
            }

            if (Arr_Ki.Length < 1)
            {
                return;
            }

            //
            if (sollecitazione == null)
            {
                return;
            }

            //determino la Ktot
            double Ktot = 0.0;
            // Stiffnesses that add up to zero make the divisions below produce infinity or NaN.
            for (i = 0; i < Arr_Ki.Length; i++)
            {
                Ktot = Ktot + Arr_Ki[i];
            }

            //sovraccarico Vx
            if (sollecitazione.V.Length != Arr_Ki.Length)
            {
                // The shear array must match the stiffness array one to one. On a mismatch a
                // warning is shown and the existing values are left unchanged.
                MessageBox.Show("Attenzione! errore in fase di calcolo sollecitazioni: err 47a");
                return;
            }

            //
            for (i = 0; i < Arr_Ki.Length; i++)
            {
                // bsomma adds this share to the values already present, for example to sum several
                // load sources; false overwrites them.
                if (bsomma)
                {
                    sollecitazione.V[i] = sollecitazione.V[i] + V * Arr_Ki[i] / Ktot;
                }
                else
                {
                    sollecitazione.V[i] = V * Arr_Ki[i] / Ktot;
                }
            }
        }

        public static clSolaioLegno func_find_solaioLegno(string voce, int numero, ref List<clSolaioLegno> Solai)
        {
            // The numero match is found first. Any "tag-" inside voce replaces it with the first
            // item whose tag starts with the rest of voce, giving null if there is none even when
            // numero matched. Replace removes every occurrence of the prefix.
            clSolaioLegno solaio = Solai.Find(
                                                delegate(clSolaioLegno p)
                                                {
                                                    return p.numero == numero;
                                                });

            if (voce.Contains("tag-"))
            {
                string ss = voce.Replace("tag-", "");
                solaio = Solai.Find(delegate(clSolaioLegno p) { return p.tag.StartsWith(ss); });
            }

            return solaio;
        }

        /// <summary>
        /// trova la condizione di carico con tag o numero indicato
        /// </summary>
        /// <param name="voce"></param>
        /// <param name="numero"></param>
        /// <returns></returns>
        public static clCondizioneCarico func_find_condizione(string voce, int numero, ref List<clCondizioneCarico> List)
        {
            //
            string ss = "";
            // The prefix checks run in order and the last one present wins: "tag-", then
            // "descrizione-", then "ncat-". ncat is compared as text, so "ncat-2" matches ncat 2.
            clCondizioneCarico list = List.Find(delegate(clCondizioneCarico p) { return p.numero == numero; });

            if (voce.Contains("tag-"))
            {
                ss = voce.Replace("tag-", "");
                list = List.Find(delegate(clCondizioneCarico p) { return p.tag.StartsWith(ss); });
            }

            if (voce.Contains("descrizione-"))
            {
                ss = voce.Replace("descrizione-", "");
                list = List.Find(delegate(clCondizioneCarico p) { return p.descrizione.StartsWith(ss); });
            }

            if (voce.Contains("ncat-"))
            {
                ss = voce.Replace("ncat-", "");
                list = List.Find(delegate(clCondizioneCarico p) { return p.ncat.ToString() == ss; });
            }

            return list;
        }

        /// <summary>
        /// trova la condizione di carico con tag o numero indicato
        /// </summary>
        /// <param name="voce"></param>
        /// <param name="numero"></param>
        /// <returns></returns>
        public static clSollecitazione func_find_sollecitazione(string voce, int numero, ref List<clSollecitazione> List)
        {
            //
            string ss = "";
            // Here "tag-" requires an exact tag, while "descrizione-" matches the start of the tag
            // field.
            clSollecitazione list = List.Find(delegate(clSollecitazione p) { return p.numero == numero; });
            if (voce.Contains("tag-"))
            {
                ss = voce.Replace("tag-", "");
                list = List.Find(delegate(clSollecitazione p) { return p.tag == ss; });
            }
            if (voce.Contains("descrizione-"))
            {
                ss = voce.Replace("descrizione-", "");
                list = List.Find(delegate(clSollecitazione p) { return p.tag.StartsWith(ss); });
            }
            return list;
        }

        /// <summary>
        /// trova la condizione di carico con tag o numero indicato
        /// </summary>
        /// <param name="voce"></param>
        /// <param name="numero"></param>
        /// <returns></returns>
        public static clCombinazioneCarico func_find_combinazione(string voce, int numero, ref List<clCombinazioneCarico> List)
        {
            //
            string ss = "";

            // Both prefixes search the start of the tag field.
            clCombinazioneCarico list = List.Find(delegate(clCombinazioneCarico p) { return p.numero == numero; });
            if (voce.Contains("tag-"))
            {
                ss = voce.Replace("tag-", "");
                list = List.Find(delegate(clCombinazioneCarico p) { return p.tag.StartsWith(ss); });
            }
            if (voce.Contains("descrizione-"))
            {
                ss = voce.Replace("descrizione-", "");
                list = List.Find(delegate(clCombinazioneCarico p) { return p.tag.StartsWith(ss); });
            }
            return list;
        }

        /// <summary>
        /// trova il carico con tag o numero indicato
        /// </summary>
        /// <param name="voce"></param>
        /// <param name="numero"></param>
        /// <returns></returns>
        public static clCarico func_find_carico(string voce, int numero, ref List<clCarico> List)
        {
            //
            string ss = "";

            // Same order as the other lookups: numero first, then "tag-" on the tag prefix, then
            // "descrizione-" on the description prefix.
            clCarico list = List.Find(delegate(clCarico p) { return p.numero == numero; });
            if (voce.Contains("tag-"))
            {
                ss = voce.Replace("tag-", "");
                list = List.Find(delegate(clCarico p) { return p.tag.StartsWith(ss); });
            }
            if (voce.Contains("descrizione-"))
            {
                ss = voce.Replace("descrizione-", "");
                list = List.Find(delegate(clCarico p) { return p.descrizione.StartsWith(ss); });
            }
            return list;
        }

        /// <summary>
        /// trova la sollecitazione dell'asta
        /// </summary>
        /// <param name="voce"></param>
        /// <param name="numero"></param>
        /// <returns></returns>
        public static clSollecitazioneAstaGen func_find_SollecitazioneAstaGen(string voce, int numero, ref List<clSollecitazioneAstaGen> List)
        {
            //
            string ss = "";

            //
            if (List == null)
            {
                // A null list returns null instead of throwing.
                return null;
            }

            //
            clSollecitazioneAstaGen list = List.Find(delegate(clSollecitazioneAstaGen p) { return p.numero == numero; });
            if (voce.Contains("tag-"))
            {
                ss = voce.Replace("tag-", "");
                list = List.Find(delegate(clSollecitazioneAstaGen p) { return p.tag.StartsWith(ss); });
            }
            if (voce.Contains("descrizione-"))
            {
                ss = voce.Replace("descrizione-", "");
                list = List.Find(delegate(clSollecitazioneAstaGen p) { return p.descrizione.StartsWith(ss); });
            }
            return list;
        }

        /// <summary>
        /// trova la parete superiore quando esiste (parete inserita nello stesso piano di quella data)
        /// in caso esista ne trova un insieme e ne restituisce la lista -nuova versione ammette possibilità di più pareti
        /// </summary>
        /// <param name="parete"></param>
        /// <param name="struttura"></param>
        /// <returns></returns>
        public static List<clParete_PlatformFrame> find_list_paretiSup(ref clParete_PlatformFrame parete, ref clStruttura_platform_frame struttura)
        {
            //            
            int num_filo_fin = parete.filo_fin.numero;
            // parete and both of its filo references must be present, since their numbers are read
            // directly.
            int num_filo_in  = parete.filo_in.numero;
            //
            List<clParete_PlatformFrame> list_pareti_tutte = new List<clParete_PlatformFrame>();
            // Collects every other wall on the same axis in either direction; a filo number of 0
            // disables the match. When both filo numbers are equal, a wall satisfies both tests
            // and is added twice.
            foreach (clParete_PlatformFrame wallx in struttura.Pareti)
            {
                //controllo se l'asse della parete è comune
                if (wallx.filo_in.numero == num_filo_in && wallx.filo_fin.numero == num_filo_fin
                    && num_filo_fin != 0 && num_filo_in != 0 && wallx != parete)
                {
                    list_pareti_tutte.Add(wallx);
                }

                //controllo se l'asse della parete è comune
                if (wallx.filo_in.numero == num_filo_fin && wallx.filo_fin.numero == num_filo_in
                    && num_filo_fin != 0 && num_filo_in != 0 && wallx != parete)
                {
                    list_pareti_tutte.Add(wallx);
                }
            }

            //
            if (list_pareti_tutte == null)
            {
                return null;
            }

            //adesso devo cercare il piano corrispondente superiore se esiste
            int num_piano     = parete.piano;
            clPiano piano     = func_Find_piano("", num_piano, ref struttura.Piani);

            //
            clPiano piano_sup = find_piano_sup(ref piano, ref struttura.Piani);
            //
            if (piano_sup== null)
            {
                // A missing upper floor returns null, while an upper floor with no matching wall
                // returns an empty list.
                return null;
            }

            //lista della soluzione
            List<clParete_PlatformFrame> list_delsolaio = new List<clParete_PlatformFrame>();
            //
            foreach (clParete_PlatformFrame py in list_pareti_tutte)
            {
                //
                if (py.piano == piano_sup.numero)
                {
                    // Keeps only the axis-sharing walls that lie on the floor directly above.
                    list_delsolaio.Add(py);
                }
            }

            return list_delsolaio;
        }

        /// <summary>
        /// trova la parete superiore quando esiste (parete inserita nello stesso piano di quella data)
        /// in caso esista ne trova un solo - vecchia procedura a retrocompatibilità
        /// </summary>
        /// <param name="parete"></param>
        /// <param name="struttura"></param>
        /// <returns></returns>
        public static clParete_PlatformFrame find_pareteSup(ref clParete_PlatformFrame parete, ref clStruttura_platform_frame struttura)
        {
            //
            if (parete == null)
            {
                return null;
            }

            //
            int num_filo_fin = parete.filo_fin.numero;
            int num_filo_in = parete.filo_in.numero;

            //
            clParete_PlatformFrame parete_sup = null;
            int num_piano     =  parete.piano;
            // This older lookup checks only the same direction of the axis and returns the first
            // match found.
            clPiano piano = func_Find_piano("", num_piano, ref struttura.Piani);
            //
            if (piano == null)
            {
                return null;
            }

            //
            clPiano piano_sup = find_piano_sup(ref piano, ref struttura.Piani);
            //
            if (piano_sup == null)
            {
                return null;
            }
            //
            foreach (clParete_PlatformFrame wallx in struttura.Pareti)
            {
                //controllo se l'asse della parete è comune
                if (wallx.piano == piano_sup.numero 
                        && wallx.filo_in.numero  == num_filo_in 
                        && wallx.filo_fin.numero == num_filo_fin 
                        && num_filo_fin != 0 && num_filo_in != 0)
                {
                    // The loop stops at the first wall on the upper floor, so list order decides
                    // between several candidates.
                    parete_sup = wallx;
                    break;
                }
            }

            //
            return parete_sup;
        }

        /// <summary>
        /// trova la capriata per tag o numero
        /// </summary>
        /// <param name="voce"></param>
        /// <param name="numero"></param>
        /// <param name="List"></param>
        /// <returns></returns>
        public static clCapriata find_capriata(string voce, int numero, ref List<clCapriata> List)
        {
            clCapriata obj = null;

            //
            if (List == null)
            {
                return obj;
            }

            //
            if (List.Count == 0)
            {
                return obj;
            }

            //
            if (voce != "")
            {
                // A non-empty voce asks for an exact tag match only; numero is used only when voce
                // is empty.
                obj = List.Find(delegate(clCapriata p) { return p.tag == voce; });
            }
            else
            {
                obj = List.Find(delegate(clCapriata p) { return p.numero == numero; });
            }

            return obj;
        }

        /// <summary>
        /// trova il nodo per tag
        /// oppure per piano e filo
        /// </summary>
        /// <param name="voce"></param>
        /// <param name="numero"></param>
        /// <param name="List"></param>
        /// <returns></returns>
        public static MeshNode find_MeshNode(string voce, int numero, int piano, int filo, ref List<MeshNode> List)
        {
            MeshNode obj = null;

            //
            if (List == null)
            {
                return obj;
            }

            //
            if (List.Count == 0)
            {
                return obj;
            }

            //
            if (voce != "")
            {
                // A tag search returns at once, even when nothing matches.
                obj = List.Find(delegate(MeshNode p) { return p.tag == voce; });
                return obj;
            }

            //
            if (piano >= 0 && filo > 0)
            {
                // Searches by floor and line only when piano is zero or more and filo is positive;
                // null entries are skipped and the first match wins.
                foreach ( MeshNode MN in List)
                {
                    if (MN != null)
                    {
                        if (MN.piano == piano && MN.filo == filo)
                        {
                            obj = MN; break;
                        }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// trova l'asta generica per tag o numero
        /// </summary>
        /// <param name="voce"></param>
        /// <param name="numero"></param>
        /// <param name="List"></param>
        /// <returns></returns>
        public static clAstaGen find_astaGen(string voce, int numero, ref List<clAstaGen> List)
        {
            clAstaGen obj = null;

            //
            if (List == null)
            {
                return obj;
            }

            //
            if (List.Count == 0)
            {
                return obj;
            }

            //
            if (voce != "")
            {
                obj = List.Find(delegate(clAstaGen p) { return p.tag == voce; });
            }
            else
            {
                obj = List.Find(delegate(clAstaGen p) { return p.numero == numero; });
            }

            return obj;
        }

        /// <summary>
        /// trova l'unione per tag o numero
        /// </summary>
        /// <param name="voce"></param>
        /// <param name="numero"></param>
        /// <param name="List"></param>
        /// <returns></returns>
        public static clUnione find_unione(string voce, int numero, ref List<clUnione> List)
        {
            clUnione obj = null;

            //
            if (List == null)
            {
                return obj;
            }

            //
            if (List.Count == 0)
            {
                return obj;
            }

            //speciale capriata numero
            if (voce.StartsWith("capriata_numero-"))
            {
                // "capriata_numero-N" finds the union with this numero in truss N. For example
                // "capriata_numero-3" with numero 2 finds union 2 of truss 3.
                int nc = func_converti_string_to_int(voce.Replace("capriata_numero-", ""));
                obj = List.Find(delegate(clUnione p) { return p.numero == numero && p.capriata_num == nc; });
                return obj;
            }
           
            //
            if (voce != "")
            {
                // Otherwise the lookup is an exact tag match, or by numero when voce is empty.
                obj = List.Find(delegate(clUnione p) { return p.tag == voce; });
            }
            else 
            {
                obj = List.Find(delegate(clUnione p) { return p.numero == numero; });
            }

            //
            return obj;
        }

        /// <summary>
        /// trova l'unione associata alla capriata del tipo indicato
        /// in capriata inferiore le unioni si numerano dall'alto
        /// </summary>
        /// <param name="tipo"></param>
        /// <param name="numero_capriata"></param>
        /// <param name="List"></param>
        /// <returns></returns>
        public static clUnione find_unione_capriata(string tipo, int numero_capriata, ref List<clUnione> List)
        {
            clUnione obj = null;

            //
            if (List == null)
            {
                return obj;
            }

            //
            if (List.Count == 0)
            {
                return obj;
            }

            //
            foreach (clUnione uni in List)
            {
                if (uni != null)
                {
                    if (uni.capriata_num == numero_capriata)
                    {
                        // Returns the first union of the given truss whose type equals tipo; an
                        // empty tipo returns the first union of that truss, so list order matters.
                        if (uni.capriata_tipo_unione == tipo || tipo == "")
                        {
                            return uni;
                        }
                    }
                }
            }

            //
            return obj;
        }

       

    }
}
