/*
 * Reads semicolon-separated tables from the "files" folder next to the executable and copies the
 * values into bracket and plate objects used by the calculations. StaffaAlu_imposta_Rk_arr picks a
 * table from the bracket's ntipo and release, finds the row for that bracket, fills its resistance
 * arrays and then applies fallbacks and caps. AluStart_get_list_configurazioni scans two archives
 * for their configuration block and returns the rows whose thickness range fits the requested
 * bounds. AluStart_imposta_dati takes one of those codes (or the code already stored on the
 * block), reads the matching archive section by section and fills geometry, connectors, anchors
 * and resistances. AluStart_file_dxf only builds a drawing path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Management;
using System.Net.NetworkInformation;


namespace ixraVel
{
    partial class clFunctionsGen
    {
        /// <summary>
        /// Fills the bracket's resistance arrays from a CSV table whose first line is a header;
        /// each later row is read by matching header names to column positions. Rk_arr[row, col]
        /// takes column 0 from "_p_" headers and column 1 from "_t_" headers, and the row from the
        /// trailing 1 or 2. The bracket's chiodature, ancoranti_descr, ancoranti_num and
        /// connettore_ala_num arrays must already exist, because they are read or written but never
        /// allocated here.
        /// </summary>
        public static void StaffaAlu_imposta_Rk_arr(clStaffaAlu staffa)
        {
            // The arrays are recreated on every call, so any value whose header is absent, or any
            // bracket with no matching row, ends up as 0.
            staffa.Rk_arr = new double[2, 2];
            staffa.Rk_ca = new double[2];
            staffa.Fax_k = new double[2];
            staffa.Rk_arr_alfa = new double[2, 2];
            string cartella = Path.Combine(Application.StartupPath, "files");
            string nomefile = Path.Combine(cartella, "AluRes.csv");
            // Type 3 always uses full nailing and its own table, keyed by height instead of by
            // archive id.
            if(staffa.ntipo == 3)
            {
                staffa.chiodatura = 1;
                nomefile = Path.Combine(cartella, "BiAluData.csv");
            }
            // Older releases switch to an alternative table only for types up to 2; type 3 keeps
            // its own file.
            if(staffa.release < 2)
            {
                if(staffa.ntipo <= 2) nomefile = Path.Combine(cartella, "AluRes_1.csv");
            }
            // Without the file the method returns with all arrays zeroed, and for type 3
            // Bi_Alu_calcola_Rk is not called.
            if(!File.Exists(nomefile)) return;
            using(StreamReader Fline = new StreamReader(nomefile))
            {
                Fline.Close();
                Fline.Dispose();
            }
            StreamReader f = new StreamReader(nomefile);
            string Line = f.ReadLine();
            // Legend holds the header names; index i in Legend is the same column i in every data
            // row.
            string[] Legend = Line.Split(new char[] { ';' });
            string[] Aline;
            string s = "", tip = "";
            double r = 0;
            int num;
            // Type 3 rows are selected by comparing the first column, converted to a number, with
            // staffa.H for exact equality; every matching row is applied, so a later duplicate
            // overwrites an earlier one.
            if(staffa.ntipo == 3)
            {
                staffa.kHz = new double[2];
                staffa.kHy = new double[2];
                while(Line != null)
                {
                    Line = f.ReadLine();
                    if(Line == null) break;
                    if(Line == "") continue;
                    Aline = Line.Split(new char[] { ';' });
                    double H = func_converti_string_to_db(Aline[0].Trim());
                    if(H == staffa.H)
                    {
                        for(int i = 0; i < Legend.Length; i++)
                        {
                            s = Legend[i].Trim().ToLower();
                            // A blank header ends the scan of the row, so columns to the right of
                            // the first empty header are ignored.
                            if(s == "") break;
                            if(s == "nhef_0")
                            {
                                num = func_converti_string_to_int(Aline[i].Trim());
                                // The value is halved with integer division, so 7 in the file
                                // gives 3 connectors.
                                staffa.connettore_ala_num[1] = num / 2;
                            }
                            if(s == "nhef_1")
                            {
                                num = func_converti_string_to_int(Aline[i].Trim());
                                staffa.ancoranti_num[1] = num;
                            }
                            if(s == "khz_0")
                            {
                                r = func_converti_string_to_db(Aline[i].Trim());
                                staffa.kHz[0] = r;
                            }
                            if(s == "khz_1")
                            {
                                r = func_converti_string_to_db(Aline[i].Trim());
                                staffa.kHz[1] = r;
                            }
                            if(s == "khy_0")
                            {
                                r = func_converti_string_to_db(Aline[i].Trim());
                                staffa.kHy[0] = r;
                            }
                            if(s == "khy_1")
                            {
                                r = func_converti_string_to_db(Aline[i].Trim());
                                staffa.kHy[1] = r;
                            }
                        }
                    }
                }
                // Runs after the whole file has been read, even when no row matched H, in which
                // case kHz and kHy are still zero.
                staffa.Bi_Alu_calcola_Rk();
            }
            else
            {
                // Nailing is set only when both sides agree; a mixed pair such as partial and
                // total leaves chiodatura as it was.
                if(staffa.chiodature[0].StartsWith("parz") && staffa.chiodature[1].StartsWith("parz")) staffa.chiodatura = 0;
                if(staffa.chiodature[0].StartsWith("tot") && staffa.chiodature[1].StartsWith("tot")) staffa.chiodatura = 1;
                while(Line != null)
                {
                    Line = f.ReadLine();
                    if(Line == null) break;
                    if(Line == "") continue;
                    Aline = Line.Split(new char[] { ';' });
                    string forma = Aline[0].Trim();
                    // A CONNETTORI row with more than three columns opens a block that lasts until
                    // a blank line or the end of the file. Inside it, column 0 is compared with
                    // each current anchor description, column 1 becomes the new description,
                    // column 2 the length and column 3 the diameter.
                    if(forma == "CONNETTORI" && Aline.Length > 3)
                    {
                        string[] Bline = Line.Split(new char[] { ';' });
                        while(true)
                        {
                            Line = f.ReadLine();
                            if(Line == null || Line == "") break;
                            Aline = Line.Split(new char[] { ';' });
                            for(int i = 0; i < staffa.ancoranti_descr.Length; i++)
                            {
                                if(staffa.ancoranti_descr[i].Trim() == Aline[0].Trim() || Aline[0].Trim() == "")
                                {
                                    if(Aline[0].Trim() != "")
                                    {
                                        staffa.ancoranti_descr[i] = Aline[1].Replace("�", "M");
                                        staffa.ancoranti_d[i] = func_converti_string_to_db(Aline[3]);
                                        staffa.ancoranti_L[i] = func_converti_string_to_db(Aline[2]);
                                    }
                                }
                            }
                        }
                    }
                    // After a CONNETTORI block, Line is blank or null, so these checks either skip
                    // to the next row or end the reading.
                    if(Line == null) break;
                    if(Line == "") continue;
                    // Only rows whose first column equals archivio_id, ignoring case and
                    // surrounding spaces, are applied; if several rows match, values from the last
                    // one win.
                    if(forma.Trim().ToLower() != staffa.archivio_id.Trim().ToLower()) continue;
                    // Reset per matching row so that a table without the Faxk_alu column leaves 0
                    // rather than a value from an earlier bracket.
                    staffa.Faxk_alu = 0;
                    for(int i = 0; i < Legend.Length; i++)
                    {
                        // The try is inside the column loop, so a cell that cannot be read shows
                        // one message and the scan goes on with the next column.
                        try
                        {
                            s = Legend[i].Trim();
                            if(s == "") break;
                            // For connection type 0 the straight values come from the four
                            // zero-angle headers, one per cell.
                            if(s == "Rk_LL_0_0_t_1" && staffa.tipo_collegamento == 0) staffa.Rk_arr[0, 1] = func_converti_string_to_db(Aline[i]);
                            if(s == "Rk_LL_0_0_t_2" && staffa.tipo_collegamento == 0) staffa.Rk_arr[1, 1] = func_converti_string_to_db(Aline[i]);
                            if(s == "Rk_LL_0_0_p_1" && staffa.tipo_collegamento == 0) staffa.Rk_arr[0, 0] = func_converti_string_to_db(Aline[i]);
                            if(s == "Rk_LL_0_0_p_2" && staffa.tipo_collegamento == 0) staffa.Rk_arr[1, 0] = func_converti_string_to_db(Aline[i]);
                            // For connection type 1 every header starting with Rk_LCA writes the
                            // same value into all four cells, so the rightmost such column
                            // decides. Rk_LCA_0_1 and Rk_LCA_0_2 also feed Rk_ca below.
                            if(s.StartsWith("Rk_LCA") && staffa.tipo_collegamento == 1)
                            {
                                r = func_converti_string_to_db(Aline[i]);
                                staffa.Rk_arr[0, 0] = r; staffa.Rk_arr[0, 1] = r; staffa.Rk_arr[1, 0] = r; staffa.Rk_arr[1, 1] = r;
                            }
                            // The 30-degree values are read for both connection types and fall
                            // back to the straight values further down when left at zero.
                            if(s == "Rk_LL_0_30_t_1") staffa.Rk_arr_alfa[0, 1] = func_converti_string_to_db(Aline[i]);
                            if(s == "Rk_LL_0_30_t_2") staffa.Rk_arr_alfa[1, 1] = func_converti_string_to_db(Aline[i]);
                            if(s == "Rk_LL_0_30_p_1") staffa.Rk_arr_alfa[0, 0] = func_converti_string_to_db(Aline[i]);
                            if(s == "Rk_LL_0_30_p_2") staffa.Rk_arr_alfa[1, 0] = func_converti_string_to_db(Aline[i]);
                            if(s == "Rk_LCA_0_1") staffa.Rk_ca[0] = func_converti_string_to_db(Aline[i]);
                            if(s == "Rk_LCA_0_2") staffa.Rk_ca[1] = func_converti_string_to_db(Aline[i]);
                            if(s == "Rk_CA_0_1") staffa.Rk_ca[0] = func_converti_string_to_db(Aline[i]);
                            if(s == "Rk_CA_0_2") staffa.Rk_ca[1] = func_converti_string_to_db(Aline[i]);
                            if(s == "Raxk1") staffa.Fax_k[0] = func_converti_string_to_db(Aline[i]);
                            // For connection type 1 both axial values become the larger of the
                            // two, e.g. 5 and 8 give 8 and 8. This relies on Raxk1 appearing to
                            // the left of Raxk2; a later Raxk1 column would overwrite Fax_k[0]
                            // again.
                            if(s == "Raxk2")
                            {
                                staffa.Fax_k[1] = func_converti_string_to_db(Aline[i]);
                                if(staffa.tipo_collegamento == 1)
                                {
                                    staffa.Fax_k[1] = Math.Max(staffa.Fax_k[0], staffa.Fax_k[1]);
                                    staffa.Fax_k[0] = staffa.Fax_k[1];
                                }
                            }
                            if(s == "Faxk_alu") staffa.Faxk_alu = func_converti_string_to_db(Aline[i]);
                            if(s == "Flatalu") staffa.Rk_lat_alu = func_converti_string_to_db(Aline[i]);
                            if(s == "Flatkbeam") staffa.Rk_lat_beam = func_converti_string_to_db(Aline[i]);
                            if(s == "ncp") staffa.connettore_ala_num[0] = func_converti_string_to_int(Aline[i]);
                            if(s == "nct") staffa.connettore_ala_num[1] = func_converti_string_to_int(Aline[i]);
                            // "-" or blank clears all anchor counts. Otherwise the first '|' part
                            // is used for every entry, and when there are at least as many parts
                            // as entries each entry after the first takes its own part: with two
                            // entries "4|6" gives 4 and 6, "4" gives 4 and 4, and with three
                            // entries "4|6" gives 4, 4, 4.
                            if(s == "nanc")
                            {
                                tip = Aline[i].Trim();
                                if(tip == "-" || tip == "")
                                {
                                    for(int j = 0; j < staffa.ancoranti_num.Length; j++)
                                        staffa.ancoranti_num[j] = 0;
                                }
                                else
                                {
                                    string[] Tips = Aline[i].Split(new char[] { '|' });
                                    int ntips = Tips.Length;
                                    num = func_converti_string_to_int(Tips[0]);
                                    for(int j = 0; j < staffa.ancoranti_num.Length; j++)
                                    {
                                        staffa.ancoranti_num[j] = num;
                                        if(ntips >= staffa.ancoranti_num.Length && j > 0)
                                            staffa.ancoranti_num[j] = func_converti_string_to_int(Tips[j]);
                                    }
                                }
                            }
                            // Same splitting rule as for the counts, applied to the anchor
                            // descriptions; "-" or blank sets every description to an empty
                            // string.
                            if(s == "ancorante")
                            {
                                tip = Aline[i].Trim();
                                if(tip == "-" || tip == "")
                                {
                                    for(int j = 0; j < staffa.ancoranti_descr.Length; j++)
                                        staffa.ancoranti_descr[j] = "";
                                }
                                else
                                {
                                    string[] Tips = Aline[i].Split(new char[] { '|' });
                                    int ntips = Tips.Length;
                                    tip = Tips[0].Trim();
                                    for(int j = 0; j < staffa.ancoranti_descr.Length; j++)
                                    {
                                        staffa.ancoranti_descr[j] = tip;
                                        if(ntips >= staffa.ancoranti_descr.Length && j > 0)
                                            staffa.ancoranti_descr[j] = Tips[j].Trim();
                                    }
                                }
                            }
                        }
                        catch(Exception e)
                        {
                            MessageBox.Show("Impossibile leggere le caratteristiche di resistenxza della staffa:\n" + e.Message, "dati staffa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // alfa_trave_portata is in radians and is converted to degrees; up to 30
                    // degrees either way (e.g. 0.4 rad, about 22.9 degrees), any 30-degree cell
                    // still at zero takes the straight value.
                    if(Math.Abs(180 * staffa.alfa_trave_portata / Math.PI) <= 30)
                    {
                        if(staffa.Rk_arr_alfa[0, 0] == 0) staffa.Rk_arr_alfa[0, 0] = staffa.Rk_arr[0, 0];
                        if(staffa.Rk_arr_alfa[1, 0] == 0) staffa.Rk_arr_alfa[1, 0] = staffa.Rk_arr[1, 0];
                        if(staffa.Rk_arr_alfa[0, 1] == 0) staffa.Rk_arr_alfa[0, 1] = staffa.Rk_arr[0, 1];
                        if(staffa.Rk_arr_alfa[1, 1] == 0) staffa.Rk_arr_alfa[1, 1] = staffa.Rk_arr[1, 1];
                    }
                    // For types below 3 without holes, or with spinotto.tv at zero, a positive
                    // dowel resistance caps every straight cell. For example, Fvk 2.5 times 4
                    // dowels gives 10, so a cell of 12 becomes 10 and a cell of 8 stays 8.
                    if(staffa.ntipo < 3)
                    {
                        if(staffa.con_fori == 0 || staffa.spinotto.tv == 0)
                        {
                            if(staffa.spinotto_NF_Fvk * staffa.spinotti_NF_num > 0)
                            {
                                r = staffa.spinotto_NF_Fvk * staffa.spinotti_NF_num;
                                for(int i = 0; i < staffa.Rk_arr.GetLength(0); i++)
                                {
                                    staffa.Rk_arr[i, 0] = Math.Min(r, staffa.Rk_arr[i, 0]);
                                    staffa.Rk_arr[i, 1] = Math.Min(r, staffa.Rk_arr[i, 1]);
                                }
                            }
                        }
                    }
                }
            }
            // Closes the data reader opened before the header was read; this line is reached for
            // both branches.
            f.Close();
            f.Dispose();
        }


        /// <summary>
        /// Returns one nine-field array for each configuration row in the two archives whose
        /// thickness range accepts the requested bounds. num_conf starts at -1 and advances for
        /// every data row read, accepted or not, so field 0 is the row's position across all
        /// archives read so far, starting at 0.
        /// </summary>
        public static List<string[]> AluStart_get_list_configurazioni(double smin, double smax)
        {
            List<string[]> list = new List<string[]>();
            // Each row gives the code prefix, the producer text shown in results, and the archive
            // file name.
            string[,] codes = {{"ALUSTART","Rothoblaas srl","AluStart.csv"}, {"AIRTECH","Soltech srl", "AirTech.csv"} };
            int num_conf = -1;
            for(int n = 0; n < codes.GetLength(0); n++)
            {
                string cartella = Path.Combine(Application.StartupPath, "files");
                string nomefile = codes[n, 2];
                string nomefile_completo = Path.Combine(cartella, nomefile);
                // A missing archive is skipped without advancing num_conf, so the numbers of later
                // rows shift down.
                if(!File.Exists(nomefile_completo)) continue;
                try
                {
                    using(StreamReader Fline = new StreamReader(nomefile_completo))
                    {
                        Fline.Close();
                        Fline.Dispose();
                    }
                    string Line = "";
                    string[] Aline = Line.Split(new char[] { ';' });
                    int num_sheet;
                    using(StreamReader f = new StreamReader(nomefile_completo))
                    {
                        bool found_cx = false;
                        while(Line != null)
                        {
                            Line = f.ReadLine();
                            if(Line == null) break;
                            if(Line == "") continue;
                            // Semicolons are removed before comparing, so a marker line padded
                            // with empty cells, such as "configurazioni;;;", is still recognised.
                            string cx = Line.Replace(";", "").Trim();
                            if(cx == "configurazioni")
                            {
                                found_cx = true;
                                Line = f.ReadLine();
                                if(Line == null) break;
                                Aline = Line.Split(new char[] { ';' });
                                // The column header must have at least four cells, and the s,min
                                // and s,max columns are located by name; if the same name appears
                                // twice, the last one wins.
                                if(Aline.Length < 4) break;
                                int ismin = -1;
                                int ismax = -1;
                                for(num_sheet = 0; num_sheet < Aline.Length; num_sheet++)
                                {
                                    if(Aline[num_sheet].Trim() == "s,min") ismin = num_sheet;
                                    if(Aline[num_sheet].Trim() == "s,max") ismax = num_sheet;
                                }
                                // Without both range columns, reading of this archive stops and no
                                // rows from it are added.
                                if(ismin < 0 || ismax < 0) break;
                                int ncol = Aline.Length;
                                while(true)
                                {
                                    Line = f.ReadLine();
                                    if(Line == null) break;
                                    Line = Line.Trim();
                                    if(Line == "") break;
                                    Aline = Line.Split(new char[] { ';' });
                                    // The block ends at a blank line, at a row whose cell count
                                    // differs from the header, or at a row whose third cell is
                                    // empty.
                                    if(Aline.Length != ncol || Aline[2].Trim() == "") break;
                                    double smi = func_converti_string_to_db(Aline[ismin]);
                                    double sma = func_converti_string_to_db(Aline[ismax]);
                                    num_conf++;
                                    // A row is rejected when both smin and the row's minimum are
                                    // positive and smin is below that minimum, or when both smax
                                    // and the row's maximum are positive and smax is above it.
                                    // With a range of 80 to 120, a request of 100 to 110 is kept,
                                    // while 60 to 110 and 100 to 140 are dropped. A zero bound on
                                    // either side disables that test.
                                    if(!(smi > 0 && smin < smi && smin > 0))
                                    {
                                        if(!(sma > 0 && smax > sma && smax > 0))
                                        {
                                            // Fields: 0 running index, 1 row code, 2 prefix plus
                                            // code, 3 second column, 4 and 5 range, 6 prefix, 7
                                            // "prefix|code" (the form accepted by
                                            // AluStart_imposta_dati), 8 producer.
                                            string[] newline = new string[9];
                                            newline[1] = Aline[0];
                                            newline[0] = num_conf.ToString();
                                            newline[2] = codes[n, 0] + Aline[0];
                                            newline[3] = Aline[1];
                                            newline[4] = Aline[ismin];
                                            newline[5] = Aline[ismax];
                                            newline[6] = codes[n, 0];
                                            newline[7] = codes[n, 0] + "|" + newline[1];
                                            newline[8] = codes[n, 1];
                                            list.Add(newline);
                                        }
                                    }
                                }
                            }
                            // Only the first configuration block of each archive is read.
                            if(found_cx || Line == null) break;
                        }
                        f.Close();
                        f.Dispose();
                    }
                }
                catch(Exception e)
                {
                    // An error shows a warning for that archive only; rows already added from it
                    // stay in the list and the next archive is still read.
                    MessageBox.Show("Impossibile leggere le configurazioni " + codes[n,0] + " :\n\n" + e.Message, "archivio " + codes[n,0] , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return list;
        }


        /// <summary>
        /// Fills the block from an archive code such as "prefix|100+2x50" or "100+50". An empty
        /// code reuses angolare_codice, and code "0" returns the block unchanged.
        /// bloccoP.Ancoraggio, its tirafondo and Parametri must already exist. The same instance is
        /// returned in every case, including after an error, which may leave it partly filled.
        /// </summary>
        public static clBloccoPiastre AluStart_imposta_dati(clBloccoPiastre bloccoP, string codice, int opt_legno_lamellare, ref clParete_PlatformFrame parete)
        {
            if(bloccoP == null) bloccoP = new clBloccoPiastre();
            try
            {
                string cartella = Path.Combine(Application.StartupPath, "files");
                string tp = "";
                // The type is taken from the code text, and the second archive is used when either
                // the code or the type already stored on the block names it.
                if(codice.ToLower().Contains("alustart")) tp = "alustart";
                if(codice.ToLower().Contains("airtech")) tp = "airtech";
                string nomefile = "AluStart.csv";
                if(bloccoP.angolare_tipo == "airtech" || tp == "airtech") nomefile = "AirTech.csv";
                string nomefile_completo = Path.Combine(cartella, nomefile);
                if(!File.Exists(nomefile_completo)) return bloccoP;
                using(StreamReader Fline = new StreamReader(nomefile_completo))
                {
                    Fline.Close();
                    Fline.Dispose();
                }
                string Line = "";
                // When a '|' is present only the part after it is parsed, which drops the prefix
                // column produced by AluStart_get_list_configurazioni.
                if(codice == "") codice = bloccoP.angolare_codice;
                string[] codes = codice.Split(new char[] { '|' });
                if(codes.Length > 1) codice = codes[1];
                if(codice == "0") return bloccoP;
                bloccoP.angolare_tipo = tp;
                // Example: "airtech 100+2x50" becomes "100+2x50" and splits into "100" and "2x50".
                // codA is "100" and distanza 100; codB is "50", distB 50, and numB 2 from the part
                // before 'x'. The stored total distance is 100 + 2·50 = 200. For "100+50", numB is
                // 1 and the total is 150.
                string[] code = codice.ToLower().Replace("alustart", "").Replace("airtech", "").Replace(" ", "").Split(new char[] { '+' });
                string codA = code[0].Trim();
                double distanza = func_converti_string_to_db(codA);
                string codB = ""; int numB = 0;
                double distB = 0;
                if(code.Length > 1)
                {
                    codB = code[1].Replace("2x", "");
                    distB = func_converti_string_to_db(codB);
                    numB = 1;
                    if(code[1].Contains("x"))
                    {
                        numB = func_converti_string_to_int(code[1].Split(new char[] { 'x' })[0]);
                    }
                }
                bloccoP.angolare_distanza = distanza + numB * distB;
                bloccoP.angolare_produttore = "Rothoblaas srl";
                // Defaults for the first type, replaced by the second type's producer, type and
                // approval text when the code names it.
                bloccoP.angolare_tipo = "alustart";
                bloccoP.angolare_eta = "ETA-20/0835";
                if(tp == "airtech" || codice.ToLower().Contains("airtech"))
                {
                    bloccoP.angolare_produttore = "Soltech srl";
                    bloccoP.angolare_tipo = "airtech";
                    bloccoP.angolare_eta = "ETA-22/0754";
                }
                string prefisso = bloccoP.angolare_tipo.ToUpper();
                // The upper-cased type prefix is added only when the code does not already start
                // with it, so codes from either form end up stored the same way.
                bloccoP.angolare_codice = codice.ToUpper().StartsWith(prefisso) ? codice : prefisso + codice;
                // The description reads prefix+codA, then " + ", an optional "n x " when numB is
                // above 1, and prefix+codB: codA 100, numB 2 and codB 50 give "<PREFIX>100 + 2 x
                // <PREFIX>50".
                bloccoP.angolare_descrizione = bloccoP.angolare_tipo.ToUpper() + codA;
                if(numB > 0 && distB > 0)
                {
                    bloccoP.angolare_descrizione += " + ";
                    if(numB > 1) bloccoP.angolare_descrizione = bloccoP.angolare_descrizione + numB.ToString() + " x ";
                    bloccoP.angolare_descrizione = bloccoP.angolare_descrizione + bloccoP.angolare_tipo.ToUpper() + codB;
                }
                bloccoP.angolare_legno_cemento = 1;
                // A negative layout selector is treated as the total layout.
                if(bloccoP.Ancoraggio.totale < 0) bloccoP.Ancoraggio.totale = 1;
                // Hole distances and the two layout labels for the first type; the second type
                // replaces both below.
                bloccoP.angolare_fori_dist_L1 = new double[] { 78, 12, 12, 12 };
                bloccoP.angolare_disposizioni = new string[] { "parziale (400 mm)", "totale (200 mm)" };
                if(bloccoP.angolare_tipo == "airtech" || codice.ToLower().Contains("airtech"))
                {
                    bloccoP.angolare_fori_dist_L1 = new double[] { 105, 20, 10, 20 };
                    bloccoP.angolare_disposizioni = new string[] { "parziale (2 / ml)", "totale (4 / ml)" };
                }
                // When a wall is given, its settings override the block's layout, connector,
                // nailing and anchor choices before the file is read, so the lookups below use the
                // wall's indices. Wall type 2 forces the column chosen for opt_legno at the
                // resistance table.
                if(parete != null)
                {
                    if(parete.tipo == 2) opt_legno_lamellare = 1;
                    bloccoP.Ancoraggio.totale = parete.XLam.connscorr_alustart.disposizione;
                    bloccoP.angolare_connettore = parete.XLam.connscorr_alustart.connettore1_num;
                    bloccoP.angolare_chiodatura_totale = parete.XLam.connscorr_alustart.chiodatura;
                    bloccoP.angolare_ancoraggi_tipo = parete.XLam.connscorr_alustart.ancoraggio_num;
                    bloccoP.angolare_disposizione = parete.XLam.connscorr_alustart.disposizione;
                }
                // Vrk of the selected connector, kept for the post-processing of the second type
                // after the file has been read.
                double Vrkj = 0;
                using(StreamReader f = new StreamReader(nomefile_completo))
                {
                    // One pass through the file; each section is found by its marker line, and its
                    // inner loop consumes rows up to a blank line before the outer loop resumes.
                    // The resistance section relies on the nailing section appearing earlier,
                    // because it sizes its array from angolare_connettori_numero.
                    while(Line != null)
                    {
                        Line = f.ReadLine();
                        if(Line == null) break;
                        if(Line == "") continue;
                        string[] Aline = Line.Split(new char[] { ';' });
                        string cmd = Line.Replace(";", "").Trim();
                        if(Aline[0].ToLower() == "materiale" && Aline.Length > 1)
                        {
                            bloccoP.angolare_acciaio = Aline[1];
                        }
                        // After the marker one header line is skipped, then column 1 of each row
                        // is taken as a connector count until a row with an empty first cell or
                        // too few cells.
                        if(cmd == "chiodatura")
                        {
                            Line = f.ReadLine();
                            if(Line == null) break;
                            List<string> tip_unit = new List<string>();
                            while(true)
                            {
                                Line = f.ReadLine();
                                if(Line == null) break;
                                Aline = Line.Split(new char[] { ';' });
                                if(Aline[0].Trim() == "" || Aline.Length < 2 || Line.Replace(";", "").Trim() == "") break;
                                string cod = Aline[1];
                                tip_unit.Add(cod);
                            }
                            bloccoP.angolare_connettori_numero = new int[tip_unit.Count];
                            for(int i = 0; i < tip_unit.Count; i++)
                            {
                                bloccoP.angolare_connettori_numero[i] = func_converti_string_to_int(tip_unit[i]);
                            }
                        }
                        if(Line == null) break;
                        // The Vrk column is searched only in cells 1 to 10 of the marker line; if
                        // it is not found, every connector's Vrk stays 0.
                        if(cmd == "connettori" || (Line.StartsWith("connettori;") && Line.Contains("Vrk")))
                        {
                            int isVrk = -1;
                            string[] Bline = Line.Split(new char[] { ';' });
                            for(int k = 1; k < Bline.Length; k++)
                            {
                                if(k > 10) break;
                                if(Bline[k].Trim() == "Vrk") { isVrk = k; break; }
                            }
                            List<string> tip_conn = new List<string>();
                            List<double> vrk = new List<double>();
                            while(true)
                            {
                                Line = f.ReadLine();
                                if(Line == null) break;
                                Bline = Line.Split(new char[] { ';' });
                                // Connector rows need at least four cells, and column 1 is the
                                // connector name.
                                if(Bline[0].Trim() == "" || Bline.Length < 4 || Line.Replace(";", "").Trim() == "") break;
                                tip_conn.Add(Bline[1]);
                                double vrkj = 0;
                                if(isVrk > 0 && isVrk < Bline.Length)
                                {
                                    vrkj = func_converti_stringE_to_db(Bline[isVrk]);
                                }
                                vrk.Add(vrkj);
                            }
                            bloccoP.angolare_connettori = Array_from_list(tip_conn);
                            // An out-of-range selection is reset to 0 before the matching Vrk is
                            // picked.
                            if(bloccoP.angolare_connettore >= tip_conn.Count) bloccoP.angolare_connettore = 0;
                            if(isVrk > 0)
                            {
                                Vrkj = vrk[bloccoP.angolare_connettore];
                            }
                        }
                        if(Line == null) break;
                        // The line after the marker names the properties of each column; with
                        // fewer than five names the section is skipped.
                        if(cmd == "ancoraggi")
                        {
                            Line = f.ReadLine();
                            if(Line == null) break;
                            string[] prop = Line.Split(new char[] { ';' });
                            if(prop.Length < 5) continue;
                            List<string> tip_anc = new List<string>();
                            List<clTirafondo> tip_tir = new List<clTirafondo>();
                            while(true)
                            {
                                Line = f.ReadLine();
                                if(Line == null) break;
                                Aline = Line.Split(new char[] { ';' });
                                if(Aline[0].Trim() == "" || Aline.Length < 5 || Line.Replace(";", "").Trim() == "") break;
                                tip_anc.Add(Aline[0]);
                                clTirafondo tirafondo = new clTirafondo();
                                tirafondo.descrizione = Aline[0];
                                tirafondo.ancoraggio_tipo = 0;
                                // Only the first six columns are compared with the property names.
                                int n = Math.Min(Aline.Length, 6);
                                for(int i = 0; i < n; i++)
                                {
                                    if(prop[i] == "d") tirafondo.d = func_converti_string_to_db(Aline[i]);
                                    if(prop[i] == "L")
                                    {
                                        double val = func_converti_string_to_db(Aline[i]);
                                        tirafondo.Leff_ancoraggio = val;
                                        tirafondo.Lnetta = val;
                                        // The total length adds two diameters to the read value,
                                        // e.g. d 12 and L 100 give 124. This relies on the d
                                        // column being to the left of L; otherwise d is still 0
                                        // and L stays 100.
                                        tirafondo.L = val + 2 * tirafondo.d;
                                    }
                                    if(prop[i] == "acciaio")
                                    {
                                        // The steel class is matched by exact text against
                                        // tirafondo.acciaio_classi; if no class matches, the
                                        // default class is kept.
                                        for(int k = 0; k < tirafondo.acciaio_classi.Length; k++)
                                        {
                                            if(Aline[i] == tirafondo.acciaio_classi[k])
                                            {
                                                tirafondo.acciaio_classe = k;
                                                break;
                                            }
                                        }
                                    }
                                    if(prop[i] == "Vrd,barra")
                                    {
                                        tirafondo.ancorante_Vrd = func_converti_string_to_db(Aline[i]);
                                    }
                                }
                                tip_tir.Add(tirafondo);
                            }
                            bloccoP.angolare_ancoraggi_tipi = Array_from_list(tip_anc);
                            // An out-of-range anchor selection is reset to 0 before the chosen
                            // anchor is copied to the block.
                            if(bloccoP.angolare_ancoraggi_tipo >= tip_anc.Count) bloccoP.angolare_ancoraggi_tipo = 0;
                            if(bloccoP.angolare_ancoraggi_tipi.Length > 0)
                            {
                                bloccoP.Ancoraggio.tirafondo.descrizione = bloccoP.angolare_ancoraggi_tipi[bloccoP.angolare_ancoraggi_tipo];
                                // The description must be set first, since imposta_da_angolare
                                // works from the block; Vrd is copied afterwards from the parsed
                                // row so that it reflects the file.
                                bloccoP.Ancoraggio.tirafondo.imposta_da_angolare(bloccoP);
                                bloccoP.angolare_ancoraggi_d = bloccoP.Ancoraggio.tirafondo.d;
                                bloccoP.Ancoraggio.tirafondo.ancorante_Vrd = tip_tir[bloccoP.angolare_ancoraggi_tipo].ancorante_Vrd;
                            }
                        }
                        if(Line == null) break;
                        // Geometry rows are picked when their first cell contains distanza as
                        // text, so a code that only contains the number also matches, and a later
                        // match overwrites an earlier one. Column 1 becomes L2, column 2 b, column
                        // 3 s and column 4 L1; the edge and pitch values are located by header
                        // name.
                        if(Line.StartsWith("codice;B;L;h1;H;"))
                        {
                            string[] Bline = Line.Split(new char[] { ';' });
                            while(true)
                            {
                                Line = f.ReadLine();
                                if(Line == null || Line.Replace(";", "").Trim() == "") break;
                                string[] cline = Line.Split(new char[] { ';' });
                                if(cline[0].Contains(distanza.ToString()))
                                {
                                    bloccoP.angolare_L2 = func_converti_string_to_db(cline[1]);
                                    bloccoP.angolare_b = func_converti_string_to_db(cline[2]);
                                    bloccoP.angolare_L1 = func_converti_string_to_db(cline[4]);
                                    bloccoP.angolare_s = func_converti_string_to_db(cline[3]);
                                    for(int i = 0; i < Math.Min(cline.Length, Bline.Length); i++)
                                    {
                                        if(Bline[i] == "fori,a e1") bloccoP.Ancoraggio.tirafondi_dbordo_X = func_converti_string_to_db(cline[i]);
                                        if(Bline[i] == "fori,a e2") bloccoP.Ancoraggio.tirafondi_dbordo_Y = func_converti_string_to_db(cline[i]);
                                        if(Bline[i] == "fori,a p1")
                                        {
                                            double val = func_converti_string_to_db(cline[i]);
                                            // The pitch is scaled by 2 minus the layout selector:
                                            // layout 1 keeps p1, layout 0 doubles it, e.g. 200
                                            // becomes 400.
                                            bloccoP.Ancoraggio.tirafondi_passo_X = val * (2 - bloccoP.Ancoraggio.totale);
                                        }
                                    }
                                }
                                // A row with fewer than four cells ends the geometry table.
                                if(cline.Length < 4) break;
                            }
                        }
                        if(Line == null) break;
                        // After the marker, one line gives the property names and the next line is
                        // skipped. A row whose first cell contains codA starts a model, and the
                        // following rows with an empty first cell belong to it.
                        if(Line.StartsWith("resistenza F2/3"))
                        {
                            Line = f.ReadLine();
                            if(Line == null) break;
                            string[] prop = Line.Split(new char[] { ';' });
                            Line = f.ReadLine();
                            if(Line == null) break;
                            // Sized by the number of nailing options, so model rows beyond that
                            // count are not stored.
                            bloccoP.angolare_R2k_tot = new double[bloccoP.angolare_connettori_numero.Length];
                            while(true)
                            {
                                Line = f.ReadLine();
                                if(Line == null || Line == "") break;
                                string[] cline = Line.Split(new char[] { ';' });
                                if(cline.Length < 9 || Line.Replace(";", "").Trim() == "") break;
                                if(cline[0].Contains(codA))
                                {
                                    List<string[]> model = new List<string[]>();
                                    model.Add(cline);
                                    while(true)
                                    {
                                        Line = f.ReadLine();
                                        if(Line == null || Line == "") break;
                                        cline = Line.Split(new char[] { ';' });
                                        if(cline.Length < 9 || cline[0] != "") break;
                                        model.Add(cline);
                                    }
                                    int n = Math.Min(model.Count, bloccoP.angolare_connettori_numero.Length);
                                    // opt_legno_lamellare 0 reads column 3 and 1 reads column 2.
                                    // Rk_cls takes columns 5 and 4, and the last stored model row
                                    // sets them.
                                    int opt_legno = 3 - opt_legno_lamellare;
                                    bloccoP.angolare_Rk_cls = new double[2];
                                    for(int i = 0; i < n; i++)
                                    {
                                        double val = func_converti_string_to_db(model[i][opt_legno]);
                                        bloccoP.angolare_R2k_tot[i] = val;
                                        bloccoP.angolare_Rk_cls[0] = func_converti_string_to_db(model[i][5]);
                                        bloccoP.angolare_Rk_cls[1] = func_converti_string_to_db(model[i][4]);
                                    }
                                    // Once a model has been read the section ends, because the
                                    // line that stopped the model cannot begin another one.
                                    if(Line == null || Line == "" || cline.Length < 9) break;
                                }
                                if(cline.Length < 9) break;
                            }
                        }
                    }
                    f.Close();
                    f.Dispose();
                }
                // For the second type the table values are replaced: at least 25 connectors, and
                // every R2k_tot entry equals Vrkj times that count, rounded to two decimals. For
                // example, Vrkj 1.234 with 20 connectors becomes 25 connectors and gives 30.85.
                if(bloccoP.angolare_tipo == "airtech")
                {
                    if(bloccoP.angolare_connettori_numero[0] < 25) bloccoP.angolare_connettori_numero[0] = 25;
                    double val = Vrkj * bloccoP.angolare_connettori_numero[0];
                    // The Vrkj parameter is looked up with func_Find_parametro; if it is not
                    // found, a new one is created and appended, then its numeric and text values
                    // are set.
                    clParametro par = func_Find_parametro("tag-Vrkj", ref bloccoP.Parametri);
                    if(par == null)
                    {
                        par = new clParametro();
                        par.num = 1;
                        par.tag = "Vrkj";
                        par.pg = 0;
                        bloccoP.Parametri.Add(par);
                    }
                    par.value_db = Vrkj;
                    par.value = Vrkj.ToString();
                    for(int i = 0; i < bloccoP.angolare_R2k_tot.Length; i++)
                    {
                        bloccoP.angolare_R2k_tot[i] = Math.Round(val, 2);
                    }
                    // Two anchors are assumed; both concrete resistances become Vrd times 2,
                    // rounded to two decimals, e.g. Vrd 15.4 gives 30.8.
                    bloccoP.Ancoraggio.tirafondi_numero_X = 2;
                    bloccoP.angolare_Rk_cls = new double[2];
                    val = bloccoP.Ancoraggio.tirafondo.ancorante_Vrd * bloccoP.Ancoraggio.tirafondi_numero_X;
                    val = Math.Round(val, 2);
                    bloccoP.angolare_Rk_cls[0] = val;
                    bloccoP.angolare_Rk_cls[1] = val;
                }
                return bloccoP;
            }
            catch(Exception e)
            {
                // Any failure while reading or parsing shows one message naming the code; the
                // block is still returned with whatever had already been set.
                MessageBox.Show("Impossibile impostare i dati per il cordolo metallico tipo " + codice + ":\n\n" + e.Message, "dati cordolo metallico", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return bloccoP;
        }


        /// <summary>
        /// Combines the fixed drawing file name with the "files\dxf" folder under the startup path;
        /// whether the file exists is not checked.
        /// </summary>
        public static string AluStart_file_dxf()
        {
            string dxfpath = "ALUSTART_wd02-rothoblaas.dxf";
            string cartella = Path.Combine(Application.StartupPath, "files");
            cartella = Path.Combine(cartella, "dxf");
            dxfpath = Path.Combine(cartella, dxfpath);
            return dxfpath;
        }



    }
}
