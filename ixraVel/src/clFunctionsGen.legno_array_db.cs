/*
 * Material lookup and copying for an archive of timber classes, plus small numeric helpers used
 * around them. The numeric helpers cover double, int and string arrays (resize, round, append,
 * min/max, normalize, parse from delimited text), plane geometry, storey elevations, XML element
 * ordering, file splitting, load decomposition, member rotation and two section bending routines.
 * legno_definisci_materiale_da_classe cleans the class text with legno_get_classe_clean, looks it
 * up in the caller's archive list and hands back a new object built by materiale_legno_get_copy.
 * The parsing helpers all pass each token through func_converti_string_to_db or
 * func_converti_string_to_int. Most methods signal bad input by returning null, zeros or the input
 * unchanged, and some show a MessageBox instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace ixraVel
    {
    partial class clFunctionsGen
        {
        #region CLASSI LEGNO
        /// <summary>
        /// Reduces a class label to its first dash-separated token. Spaces are dropped, every
        /// "EN"/"en"/"En" and ":" becomes "-", and one leading "-" is removed. Example: "C24 EN338"
        /// becomes "C24EN338", then "C24-338", then "C24". The replacement also hits those letter
        /// pairs inside any other word.
        /// </summary>
        static public string legno_get_classe_clean(string classe)
            {
            classe = classe.Replace(" ", "");
            classe = classe.Replace("EN", "-");
            classe = classe.Replace("en", "-");
            classe = classe.Replace("En", "-");
            classe = classe.Replace(":", "-");
            // Without this, a label such as "EN338" (now "-338") would split to an empty first
            // token.
            if (classe.StartsWith("-")) classe = classe.Substring(1, classe.Length - 1);
            if (classe.Contains("-")) classe = classe.Split(new char[] { '-' })[0];
            return classe;
            }
        /// <summary>
        /// Lookup order: a case-insensitive class match, then a match on numero when the cleaned
        /// class is empty, then an exact case-sensitive match against archive classes with their
        /// spaces removed. The archive entry itself gets tipo filled in and utente reset to 0. The
        /// caller receives a separate object.
        /// </summary>
        static public clMaterialeLegno legno_definisci_materiale_da_classe(string classe, int numero, ref List<clMaterialeLegno> Archivio_Legno)
            {
            classe = legno_get_classe_clean(classe);
            clMaterialeLegno legno = Archivio_Legno.Find(l => l.classe.ToLower() == classe.ToLower());
            // Replaces any result of the class search, so an empty class is looked up only by
            // number.
            if (classe == "") legno = Archivio_Legno.Find(l => l.numero == numero);
            if (legno == null)
                {
                foreach (clMaterialeLegno m in Archivio_Legno)
                    {
                    if (m.classe.Replace(" ", "") == classe)
                        {
                        legno = m;
                        break;
                        }
                    }
                }
            // When nothing matches, the user sees a message and the method returns null, so
            // callers must test the result.
            if (legno == null)
                {
                MessageBox.Show("Attenzione! impossibile trovare il materiale legno " + classe + " in archivio");
                return legno;
                }
            if (legno.tipo == null) legno.determina_tipo();
            legno.utente = 0;
            // Returning a copy means later edits by the caller do not reach the archive list.
            return materiale_legno_get_copy(legno);
            }
        /// <summary>
        /// Returns legno unchanged when it is a user material (utente == 1) and the class is
        /// unchanged. A different class clears the user flag first. When legno is null a new object
        /// is created. Only the exact text "OSB/4" (after removing spaces) is written to classe;
        /// any other text leaves classe as it was.
        /// </summary>
        static public clMaterialeLegno legno_definisci_materiale_OSB_std(string classe, clMaterialeLegno legno)
            {
            if (classe == "" && legno == null) return legno;
            if (classe == "") classe = legno.classe;
            if (legno != null && legno.utente == 1 && classe != legno.classe) legno.utente = 0;
            if (legno != null && legno.utente == 1) return legno;
            classe = classe.Replace(" ", "");
            if (legno == null) legno = new clMaterialeLegno();
            if (classe == "OSB/4") legno.classe = classe;
            MessageBox.Show("MDefinizione materiale OSB : \n procedura incompleta!");
            return legno;
            }
        /// <summary>
        /// Field-by-field copy into a new object. A null source shows a message and returns a
        /// default-constructed material, never null.
        /// </summary>
        static public clMaterialeLegno materiale_legno_get_copy(clMaterialeLegno matOrig)
            {
            clMaterialeLegno legno = new clMaterialeLegno();
            if (matOrig == null)
                {
                MessageBox.Show("Impossibile copiare le caratteristiche del materiale :\nlegno di origine nullo");
                return legno;
                }
            legno.descrizione = matOrig.descrizione;
            legno.numero = matOrig.numero;
            legno.classe = matOrig.classe;
            legno.color = matOrig.color;
            legno.E005 = matOrig.E005;
            legno.E0m = matOrig.E0m;
            legno.E9005 = matOrig.E9005;
            legno.E90m = matOrig.E90m;
            legno.famiglia = matOrig.famiglia;
            legno.fc0k = matOrig.fc0k;
            legno.fc90k = matOrig.fc90k;
            // fh0k is taken from the source's fh0k.
            legno.fh0k = matOrig.fh0k;
            legno.fmk = matOrig.fmk;
            legno.frk = matOrig.frk;
            legno.ft0k = matOrig.ft0k;
            legno.ft90k = matOrig.ft90k;
            legno.fvk = matOrig.fvk;
            legno.G05 = matOrig.G05;
            legno.gammaM_ecc = matOrig.gammaM_ecc;
            legno.gammaM_serv = matOrig.gammaM_serv;
            legno.Gm = matOrig.Gm;
            legno.Gr05 = matOrig.Gr05;
            legno.Grm = matOrig.Grm;
            legno.layer = matOrig.layer;
            legno.nome = matOrig.nome;
            legno.rok = matOrig.rok;
            legno.nome = matOrig.nome;
            legno.rom = matOrig.rom;
            legno.tipo = matOrig.tipo;
            legno.tipo_pannello = matOrig.tipo_pannello;
            legno.limitazioni = matOrig.limitazioni;
            legno.utente = matOrig.utente;
            return legno;
            }
        #endregion
        #region ARRAY DI DOUBLE
        /// <summary>
        /// Returns an array of exactly newlen items when newlen is positive. It may return the same
        /// instance (equal length, or newlen &lt;= 0) or a new one, so callers must not rely on
        /// getting a copy. Example: [1,2] with newlen 4 gives [1,2,0,0]. [1,2,3] with newlen 2 goes
        /// through array_db_reduce_to_limits and gives [1,2].
        /// </summary>
        static public double[] array_db_change_limits(double[] Arrdb, int newlen)
            {
            if (Arrdb == null) return null;
            if (newlen <= 0) return Arrdb;
            // Longer arrays are truncated by the sibling method. The shorter case below pads the
            // tail with zeros.
            if (Arrdb.Length > newlen) return array_db_reduce_to_limits(Arrdb, newlen);
            if (Arrdb.Length == newlen) return Arrdb;
            int i, n = Arrdb.Length;
            double[] temp = new double[newlen];
            for (i = 0; i < n; i++) temp[i] = Arrdb[i];
            Arrdb = new double[newlen];
            for (i = 0; i < n; i++) Arrdb[i] = temp[i];
            return temp;
            }
        /// <summary>
        /// Keeps the first maxlen values in a new array. An array already shorter than maxlen is
        /// returned as it is, while one of exactly maxlen items is still copied.
        /// </summary>
        static public double[] array_db_reduce_to_limits(double[] Arrdb, int maxlen)
            {
            if (Arrdb == null) return null;
            if (Arrdb.Length < maxlen) return Arrdb;
            double[] temp = new double[maxlen];
            int i;
            for (i = 0; i < maxlen; i++) temp[i] = Arrdb[i];
            Arrdb = new double[maxlen];
            for (i = 0; i < maxlen; i++) Arrdb[i] = temp[i];
            return temp;
            }
        /// <summary>
        /// Negative decimal counts are clamped to 0. Math.Round here uses the default midpoint rule
        /// (round half to even), so 2.5 gives 2 and 3.5 gives 4. More than 15 decimals makes
        /// Math.Round throw.
        /// </summary>
        static public double[] Round_array_db(double[] Arrdb, int idecimal)
            {
            int ndec = idecimal;
            if (ndec < 0) ndec = 0;
            int n = Arrdb.Length;
            double[] res = new double[n];
            for (int i = 0; i < n; i++) res[i] = Math.Round(Arrdb[i], ndec);
            return res;
            }
        static public double[,] Round_array_db(double[,] Arrdb, int idecimal)
            {
            int ndec = idecimal;
            if (ndec < 0) ndec = 0;
            int nr = Arrdb.GetLength(0);
            int nc = Arrdb.GetLength(1);
            double[,] res = new double[nr, nc];
            for (int i = 0; i < nr; i++) for (int j = 0; j < nc; j++) res[i, j] = Math.Round(Arrdb[i, j], ndec);
            return res;
            }
        /// <summary>
        /// Returns null rather than an empty array when nval is zero or negative.
        /// </summary>
        static public double[] array_set_value(int nval, double value)
            {
            if (nval <= 0) return null;
            double[] res = new double[nval];
            for (int i = 0; i < nval; i++) res[i] = value;
            return res;
            }
        /// <summary>
        /// Returns a 2×ncol matrix: row 0 holds each column's minimum and row 1 its maximum.
        /// Example: rows (1,5) and (3,2) give row 0 = (1,2) and row 1 = (3,5). An empty input gives
        /// zeros.
        /// </summary>
        static public double[,] Array_get_max_min(double[,] Arr)
            {
            int nrow = Arr.GetLength(0);
            int ncol = Arr.GetLength(1);
            double[,] res = new double[2, ncol];
            if (Arr == null) return res;
            if (nrow * ncol == 0) return res;
            int i, j;
            // Both rows start from the first data row so that the comparisons below have a real
            // starting value.
            for (j = 0; j < ncol; j++) { res[0, j] = Arr[0, j]; res[1, j] = Arr[0, j]; }
            for (i = 0; i < nrow; i++)
                for (j = 0; j < ncol; j++)
                    {
                    if (Arr[i, j] < res[0, j]) res[0, j] = Arr[i, j];
                    if (Arr[i, j] > res[1, j]) res[1, j] = Arr[i, j];
                    }
            return res;
            }
        /// <summary>
        /// Divides by the sum of absolute values, so the absolute results add up to 1 and signs are
        /// kept. Example: [1,-3] has a total of 4 and gives [0.25,-0.75]. An all-zero input returns
        /// zeros.
        /// </summary>
        static public double[] Array_get_normalized(double[] Arr)
            {
            int n = Arr.GetLength(0);
            double[] res = new double[n];
            if (Arr == null) return res;
            if (n == 0) return res;
            double totVal = 0;
            for (int i = 0; i < n; i++) { totVal += Math.Abs(Arr[i]); }
            if (totVal == 0) return res;
            for (int i = 0; i < n; i++) res[i] = Arr[i] / totVal;
            return res;
            }
        /// <summary>
        /// Column 0 is read as x and column 1 as y. The method returns {min y, max y} over the rows
        /// whose x equals fixed_x exactly, with no tolerance on the double comparison. Example:
        /// rows (1,4), (2,7), (1,-2) with fixed_x 1 give {-2,4}. With no match, or fewer than 2
        /// columns, the result is {999,999}.
        /// </summary>
        static public double[] Array_get_max_min_y_fixed_x(double[,] Arr, double fixed_x)
            {
            int nrow = Arr.GetLength(0);
            int ncol = Arr.GetLength(1);
            double[] res = new double[2] { 999, 999 };
            if (ncol < 2) return res;
            if (Arr == null) return res;
            if (nrow * ncol == 0) return res;
            int i;
            bool foundpt = false;
            // First pass only seeds min and max from the first matching row. The second pass
            // widens them.
            for (i = 0; i < nrow; i++)
                if (Arr[i, 0] == fixed_x)
                    {
                    res[0] = Arr[i, 1];
                    res[1] = Arr[i, 1];
                    foundpt = true;
                    break;
                    }
            if (!foundpt) return res;
            for (i = 0; i < nrow; i++)
                if (Arr[i, 0] == fixed_x)
                    {
                    if (Arr[i, 1] < res[0]) res[0] = Arr[i, 1];
                    if (Arr[i, 1] > res[1]) res[1] = Arr[i, 1];
                    }
            return res;
            }
        /// <summary>
        /// Appends arr_push as a new last row. The original is returned unchanged when it is empty,
        /// when arr_push is null or when arr_push has fewer than ncols items. Extra items beyond
        /// ncols are ignored.
        /// </summary>
        static public string[,] Array_string_push(string[,] arr_orig, string[] arr_push)
            {
            if (arr_orig == null) return null;
            int nrows = arr_orig.GetLength(0);
            int ncols = arr_orig.GetLength(1);
            if (nrows * ncols == 0) return arr_orig;
            if (arr_push == null) return arr_orig;
            if (arr_push.Length < ncols) return arr_orig;
            string[,] res = new string[nrows + 1, ncols];
            int i, j;
            for (i = 0; i < nrows; i++) for (j = 0; j < ncols; j++) res[i, j] = arr_orig[i, j];
            for (j = 0; j < ncols; j++) res[nrows, j] = arr_push[j];
            return res;
            }
        /// <summary>
        /// Appends one string. An empty original array is returned without the new item, so at
        /// least one element must already be present. The int and double overloads below follow the
        /// same rule.
        /// </summary>
        static public string[] Array_string_push(string[] arr_orig, string str_push)
            {
            if (arr_orig == null) return null;
            int n = arr_orig.GetLength(0);
            if (n == 0) return arr_orig;
            if (str_push == null) return arr_orig;
            string[] res = new string[n + 1];
            for (int i = 0; i < n; i++) res[i] = arr_orig[i];
            res[n] = str_push;
            return res;
            }
        static public int[] Array_int_push(int[] arr_orig, int push)
            {
            if (arr_orig == null) return null;
            int n = arr_orig.GetLength(0);
            if (n == 0) return arr_orig;
            int[] res = new int[n + 1];
            for (int i = 0; i < n; i++) res[i] = arr_orig[i];
            res[n] = push;
            return res;
            }
        static public double[] Array_db_push(double[] arr_orig, double push)
            {
            if (arr_orig == null) return null;
            int n = arr_orig.GetLength(0);
            if (n == 0) return arr_orig;
            double[] res = new double[n + 1];
            for (int i = 0; i < n; i++) res[i] = arr_orig[i];
            res[n] = push;
            return res;
            }
        static public double[] Array_get_max_min_x_fixed_y(double[,] Arr, double fixed_y)
            {
            int nrow = Arr.GetLength(0);
            int ncol = Arr.GetLength(1);
            double[] res = new double[2] { 999, 999 };
            if (ncol < 2) return res;
            if (Arr == null) return res;
            if (nrow * ncol == 0) return res;
            int i;
            bool foundpt = false;
            for (i = 0; i < nrow; i++)
                if (Arr[i, 1] == fixed_y)
                    {
                    res[0] = Arr[i, 0];
                    res[1] = Arr[i, 0];
                    foundpt = true;
                    break;
                    }
            if (!foundpt) return res;
            for (i = 0; i < nrow; i++)
                if (Arr[i, 1] == fixed_y)
                    {
                    if (Arr[i, 0] < res[0]) res[0] = Arr[i, 0];
                    if (Arr[i, 0] > res[1]) res[1] = Arr[i, 0];
                    }
            return res;
            }
        /// <summary>
        /// Splits on '|' by default. With b_last false, one trailing empty token is dropped, so
        /// "1|2|" gives [1,2]. Only the last token is checked, and it is not trimmed here, so "1|2|
        /// " keeps three entries.
        /// </summary>
        static public double[] Array_db_from_str(string str, char[] separator = null, bool b_last = false)
            {
            if (separator == null) separator = new char[] { '|' };
            string[] arr = str.Split(separator);
            int len = arr.Length;
            if (!b_last)
                if (arr[len - 1] == "") len--;
            double[] res = new double[len];
            for (int i = 0; i < len; i++) res[i] = func_converti_string_to_db(arr[i].Trim());
            return res;
            }
        /// <summary>
        /// min_len sets the result size. A positive min_len pads with zeros up to that length. A
        /// negative min_len caps the parsed count at -min_len and sizes the array to exactly
        /// -min_len. Example with "1;2;3;": min_len 5 gives [1,2,3,0,0], min_len -2 gives [1,2],
        /// and min_len -5 gives [1,2,3,0,0]. A null separator makes string.Split split on
        /// whitespace.
        /// </summary>
        static public double[] Array_db_from_str(string str, char[] separator, bool b_last, int min_len)
            {
            string[] arr = str.Split(separator);
            int len = arr.Length;
            if (!b_last)
                if (arr[len - 1].Trim() == "") len--;
            if (min_len < 0)
                if (-min_len < len) len = -min_len;
            double[] res = new double[len];
            if (min_len > len) res = new double[min_len];
            if (min_len < 0) res = new double[-min_len];
            for (int i = 0; i < len; i++) res[i] = func_converti_string_to_db(arr[i].Trim());
            return res;
            }
        /// <summary>
        /// Parses a matrix: lines are split with separator_line and cells with separator_col. The
        /// column count comes from the first line, and shorter lines leave zeros. Because res is
        /// allocated before the loop, an exception (for instance, a line with more cells than the
        /// first) is swallowed and the partly filled matrix is returned.
        /// </summary>
        static public double[,] Array_db_from_str_2(string str, char[] separator_line, char[] separator_col, bool b_last)
            {
            string[] arr = str.Split(separator_line);
            int len = arr.Length;
            if (!b_last)
                if (arr[len - 1].Trim() == "") len--;
            double[,] res = null;
            try
                {
                string[] arrli = arr[0].Split(separator_col);
                int nlen = arrli.Length;
                res = new double[len, nlen];
                for (int i = 0; i < len; i++)
                    {
                    arrli = arr[i].Split(separator_col);
                    for (int j = 0; j < arrli.Length; j++) res[i, j] = func_converti_string_to_db(arrli[j].Trim());
                    }
                }
            catch { }
            return res;
            }
        /// <summary>
        /// Takes the first space-separated token and removes dots and the letters a, b and c.
        /// Example: "2.1.3b build" gives "213".
        /// </summary>
        static public string swrelease_number(string sw_rel)
            {
            string[] Arr = sw_rel.Trim().Split(new char[] { ' ' });
            string stemp = Arr[0].Replace(".", "").Trim();
            stemp = stemp.Replace("a", "").Replace("b", "").Replace("c", "").Trim();
            return stemp;
            }
        /// <summary>
        /// Each token is converted inside its own try block, so a token that fails to convert
        /// leaves 0 at that position and the rest still parse.
        /// </summary>
        static public int[] Array_int_from_str(string str, char[] separator, bool b_last = false)
            {
            string[] arr = str.Split(separator);
            int len = arr.Length;
            if (!b_last)
                if (arr[len - 1].Trim() == "") len--;
            int[] res = new int[len];
            for (int i = 0; i < len; i++)
                {
                try
                    {
                    res[i] = func_converti_string_to_int(arr[i].Trim());
                    }
                catch { }
                }
            return res;
            }
        #endregion
        #region GEOMETRIA
        /// <summary>
        /// Needs at least 3 vertices with x and y columns, and returns 0 otherwise. The area is
        /// read from a polyline built in a block named "blktemp" in the VDPro control's active
        /// document, so a valid document must be open.
        /// </summary>
        static public double calcola_Area_pl(double[,] Arrvert, ref AxVDProLib5.AxVDPro VD)
            {
            double area = 0;
            if (Arrvert == null) return area;
            if (Arrvert.GetLength(0) < 3) return area;
            if (Arrvert.GetLength(1) < 2) return area;
            VDProLib5.vdBlock vdbtemp = VD.ActiveDocument.Blocks.Add("blktemp", new double[2]);
            VDProLib5.vdPolyline plinetemp = vdbtemp.AddPolyLine((object)Arrvert);
            area = plinetemp.Area;

            return area;
            }
        /// <summary>
        /// Straight line through (x1,y1) and (x2,y2), evaluated at x. This also extrapolates
        /// outside the two points. Example: (0,10) and (4,30) at x = 1 give 1·20/4 + 10 = 15.
        /// </summary>
        static public double calcola_y_retta_x_2_pti(double x, double x1, double x2, double y1, double y2)
            {
            double res = 0;
            double Dx = x2 - x1;
            double Dy = y2 - y1;
            res = (x - x1) * Dy / Dx + y1;
            return res;
            }
        /// <summary>
        /// Accepts points with 2 or 3 coordinates. Anything else, or a null point, shows a message
        /// and returns 0.
        /// </summary>
        static public double calcola_dist_2pti(double[] P1, double[] P2)
            {
            if (P1 == null || P2 == null) { MessageBox.Show("Impossibile calcolare la distanza tra i due punti: Err 997a"); return 0; }
            if (P1.Length < 2 || P1.Length > 3 || P2.Length < 2 || P2.Length > 3) { MessageBox.Show("Impossibile calcolare la distanza tra i due punti: Err 997a"); return 0; }
            double DX = P1[0] - P2[0];
            double DY = P1[1] - P2[1];
            double DZ = 0;
            // Z is used only when both points are 3D, so a 2D point paired with a 3D point gives
            // the plan distance.
            if (P1.Length == 3 && P2.Length == 3) DZ = P1[2] - P2[2];
            double res = Math.Sqrt(DX * DX + DY * DY + DZ * DZ);
            return res;
            }
        #endregion
        #region RICALCOLA PIANI
        /// <summary>
        /// With no list, or a single storey, the storey base (h_fond) is set equal to the new
        /// interstorey height.
        /// </summary>
        static public void piani_ricalcola_da_interpiano(double newH_interp, ref clPiano piano, List<clPiano> Piani)
            {
            if (piano == null) return;
            if (Piani == null)
                {
                piano.h_interpiano = newH_interp;
                piano.h_fond = piano.h_interpiano;
                return;
                }
            if (Piani.Count == 1)
                {
                piano.h_interpiano = newH_interp;
                piano.h_fond = piano.h_interpiano;
                return;
                }
            // With several storeys, every storey above this one is shifted by the height change,
            // and so is this one. h_interpiano is then set to the new value.
            double delta_h_interp = newH_interp - piano.h_interpiano;
            // Example: piano has h_fond 300 and h_interpiano 300, and the new value is 320, so
            // delta is 20. Storeys above 300 move up by 20 and piano's h_fond becomes 320. The
            // comparison must use piano's old h_fond: updating it first would leave a storey at
            // 310 unshifted.
            foreach (clPiano p in Piani)
                {
                if (p.h_fond > piano.h_fond) p.h_fond += delta_h_interp;
                }
            piano.h_fond += delta_h_interp;
            piano.h_interpiano = newH_interp;
            }
        /// <summary>
        /// Sorts in place by h_fond ascending and reverses for descending order. List.Sort is not
        /// stable, so storeys with equal h_fond may swap places.
        /// </summary>
        static public void piani_ordina(ref List<clPiano> Piani, bool decrescente)
            {
            Piani.Sort((f1, f2) => Comparer<double>.Default.Compare(f1.h_fond, f2.h_fond));
            if (decrescente) Piani.Reverse();
            }
        #endregion
        #region RICALCOLA VERIFICHE
        /// <summary>
        /// Sorts the arrays in place, ascending by the value at position index.
        /// </summary>
        static public void List_array_db_Sort(List<double[]> ListX, int index)
            {
            if (ListX == null) return;
            if (ListX.Count == 0) return;
            // Only the first array's length is checked, so a later, shorter array makes the sort
            // throw.
            if (index >= ListX[0].GetLength(0)) return;

            ListX.Sort((f1, f2) => Comparer<double>.Default.Compare(f1[index], f2[index]));
            }
        #endregion
        #region LINQ XML
        /// <summary>
        /// Orders ascending by the attribute read as an integer. The int conversion throws on an
        /// element without the attribute or with non-numeric text.
        /// </summary>
        static public IEnumerable<XElement> carichi_ordina_per_numero(XElement elem, string name, string attrib, bool decrescente)
            {
            XElement[] elArr = elem.Elements(name).OrderBy(xtab => (int)xtab.Attribute(attrib)).ToArray();
            return elArr;
            }
        /// <summary>
        /// Orders ascending by the attribute text with the default, culture-sensitive string
        /// comparer. A missing attribute gives null, which sorts first.
        /// </summary>
        static public IEnumerable<XElement> carichi_ordina_per_descrizione(XElement elem, string name, string attrib, bool decrescente)
            {
            XElement[] elArr = elem.Elements(name).OrderBy(xtab => (string)xtab.Attribute(attrib)).ToArray();
            return elArr;
            }
        #endregion
        /// <summary>
        /// Splits a file into nNoofFiles parts of ceil(length / n) bytes each, written next to the
        /// source as name.00000.ext, name.00001.ext and so on. Example: 10 bytes into 3 parts gives
        /// 4, 4 and 2 bytes. A part with nothing left to read is still created empty but is left
        /// out of the returned list of full paths.
        /// </summary>
        static public List<string> SplitFile(string SourceFile, int nNoofFiles)
            {
            if (!File.Exists(SourceFile)) return null;
            // Opening and closing a reader first makes an unreadable file throw here, outside the
            // try block, with its own exception type.
            StreamReader check = new StreamReader(SourceFile);
            check.Close();
            bool Success = false;
            List<string> res_filenames = new List<string>();
            try
                {
                FileStream infile = new FileStream(SourceFile, FileMode.Open, FileAccess.Read);
                int ChunkSize = (int)Math.Ceiling((double)infile.Length / nNoofFiles);
                string FileDir = Path.GetDirectoryName(SourceFile);
                for (int i = 0; i < nNoofFiles; i++)
                    {
                    string filestr0 = Path.GetFileNameWithoutExtension(SourceFile);
                    string fileext = Path.GetExtension(SourceFile);
                    FileStream outfile = new FileStream(Path.GetDirectoryName(SourceFile) + "\\" +
                        filestr0 + "." + i.ToString().PadLeft(5, Convert.ToChar("0")) + fileext, FileMode.Create, FileAccess.Write);
                    string path = Path.GetDirectoryName(SourceFile);

                    int BytesRead = 0;
                    byte[] buffer = new byte[ChunkSize];

                    if ((BytesRead = infile.Read(buffer, 0, ChunkSize)) > 0)
                        {

                            outfile.Write(buffer, 0, BytesRead);

                        string FileName = filestr0 + "." + i.ToString().PadLeft(3, Convert.ToChar("0")) + fileext.ToString();
                        res_filenames.Add(outfile.Name);
                        }
                    outfile.Close();
                    }
                infile.Close();
                Success = true;
                }
            catch (Exception e)
                {
                // Any failure while splitting surfaces as an ArgumentException carrying the
                // original message.
                throw new System.ArgumentException(e.Message);
                }

            if (!Success) return null;
            return res_filenames;
            }
        #region STRUTTURA GENERICA
        #region CARICHI
        /// <summary>
        /// Returns a new array with the same values, so later writes to either array do not affect
        /// the other.
        /// </summary>
        static public double[] func_copia_array_db(double[] Arr)
            {
            double[] newarr = new double[Arr.Length];
            for (int i = 0; i < Arr.Length; i++) newarr[i] = Arr[i];
            return newarr;
            }
        static public List<double> func_copia_List_db(List<double> Arr)
            {
            List<double> newarr = new List<double>();
            foreach (double val in Arr)
                {
                newarr.Add(val);
                }
            return newarr;
            }
        /// <summary>
        /// Rounds in place and returns the same list object, skipping null entries. A negative
        /// decimal count leaves every value untouched.
        /// </summary>
        static public List<double[]> func_round_List_arr_db(List<double[]> Arr, int ndecimal)
            {
            if (Arr == null) return null;
            if (Arr.Count == 0) return Arr;
            if (ndecimal < 0) return Arr;
            foreach (double[] arr in Arr)
                {
                if (arr != null)
                    {
                    for (int i = 0; i < arr.Length; i++)
                        {
                        arr[i] = Math.Round(arr[i], ndecimal);
                        }
                    }
                }
            return Arr;
            }

        /// <summary>
        /// Splits a resultant force into magnitudes along two directions by parallelogram
        /// construction. Lines from the origin along each direction are intersected with lines from
        /// the resultant's tip along the other direction. Each magnitude is the distance from the
        /// origin to its intersection, so the results are never negative. Example: 10 kN at π/4
        /// with directions 0 and π/2 gives about 7.07 and 7.07.
        /// </summary>
        static public double[] calcola_forze_da_risultante(double Frisulk_kN, double alfa_risult_rad, double alfa_F1_rad, double alfa_F2_rad, bool b_oriented)
            {
            double[] res = new double[2];
            if (Frisulk_kN == 0) return res;
            double a1 = alfa_F1_rad;
            // Negative angles are shifted by 2π so that all three angles share the 0 to 2π range
            // for the containment test below.
            if (a1 < 0) a1 = 2 * Math.PI + a1;
            double a2 = alfa_F2_rad;
            if (a2 < 0) a2 = 2 * Math.PI + a2;
            double ar_min = a1;
            double ar_max = a2;
            double ar_absolute = alfa_risult_rad;
            if (alfa_risult_rad < 0) ar_absolute = 2 * Math.PI + alfa_risult_rad;
            // With b_oriented, a resultant outside the angular sector between the two directions
            // returns zeros. Without it, the construction runs anyway.
            if (ar_absolute < Math.Min(ar_min, ar_max) || ar_absolute > Math.Max(ar_max, ar_min))
                {
                if (b_oriented) return res;
                }
            double[] pt0 = new double[2] { 0, 0 };
            double[] pt1_fr = geomPolar(pt0, ar_absolute, Frisulk_kN);

            double[] pt_0R1 = geomPolar(pt0, ar_min, 100);
            double[] pt_0R2 = geomPolar(pt0, ar_max, 100);
            double[] pt_1_F1_R2 = geomPolar(pt1_fr, ar_max, 100);
            double[] pt_1_F2_R1 = geomPolar(pt1_fr, ar_min, 100);
            // A null intersection leaves that magnitude at 0.
            double[] inter1 = geomInters(0, pt0, pt_0R1, pt1_fr, pt_1_F1_R2);
            double[] inter2 = geomInters(0, pt0, pt_0R2, pt1_fr, pt_1_F2_R1);
            double modF1 = 0, modF2 = 0;
            if (inter1 != null) modF1 = geomDistance(pt0, inter1);
            if (inter2 != null) modF2 = geomDistance(pt0, inter2);
            res[0] = modF1;
            res[1] = modF2;
            return res;
            }
        /// <summary>
        /// The result has the length of the longer array, and the shorter one counts as zeros past
        /// its end. Example: [1,2,3] + [10,20] gives [11,22,3].
        /// </summary>
        static public double[] func_somma_array_db(double[] Arr1, double[] Arr2)
            {
            double[] Arr = new double[Math.Max(Arr1.Length, Arr2.Length)];
            for (int i = 0; i < Arr1.Length; i++) Arr[i] = Arr1[i];
            for (int i = 0; i < Arr2.Length; i++) Arr[i] += Arr2[i];
            return Arr;
            }
        /// <summary>
        /// Returns false only for a null member. Cancel or No at either prompt also returns true.
        /// </summary>
        static public bool rotate_asta(clTrave asta, bool bask_carichi)
            {
            bool res = true;
            if (asta == null) return false;
            string message = "Con questa operazione verranno:\n";
            message += "  - invertite le dimensioni di base e altezza della sezione\n";
            message += "  - ruotati eventuali carichi locali dell'asta\n\n";
            message += "Non si tratta di una vera a propria rotazione dell'asta ma di una modifica che ha gli stessi effetti di una rotazione dell'asta ";
            message += "di 90° in senso orario intorno al suo asse.\n\nVuoi procedere con la rotazione?";
            DialogResult dr = MessageBox.Show(message, "ruota asta legno 90", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            // Refusing the first prompt changes nothing.
            if (dr == DialogResult.Cancel) return true;
            if (dr == DialogResult.No) return true;
            double temp = asta.b; double temp1 = asta.h;
            asta.b = temp1; asta.h = temp;
            // Loads are offered for rotation only when the caller asks, the member's
            // Carichi_opt_verifica_rif is 1 and it has loads. Cancel here still keeps the already
            // swapped section.
            if (bask_carichi && asta.Carichi_opt_verifica_rif == 1 && asta.carichi.Count > 0)
                {
                message = "L'asta verrà ruotata di 90° in senso orario.\nVuoi ruotare anche i carichi?";
                dr = MessageBox.Show(message, "ruota carichi", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Cancel) return true;
                if (dr == DialogResult.Yes)
                    {
                    foreach (clCarico carico in asta.carichi)
                        {
                        temp = carico.Fx; temp1 = carico.Fy;
                        // Rotation maps (Fx,Fy) to (Fy,-Fx), and the moments the same way.
                        // Example: Fx = 2, Fy = 5 become Fx = 5, Fy = -2.
                        carico.Fx = temp1; carico.Fy = -temp;
                        temp = carico.Mx; temp1 = carico.My;
                        carico.Mx = temp1; carico.My = -temp;
                        }
                    }

                }

            return res;
            }
        #endregion
        #region CALCOLI 
        /// <summary>
        /// Returns {tension force N1, depth x, edge stress}, or null when b, h or fcd is zero.
        /// Moments are multiplied by 10^6 and forces by 10^3 (kN·m to N·mm, kN to N), so lengths
        /// are in mm and fcd in N/mm².
        /// </summary>
        static public double[] calcola_pressoflessione(double b, double h, double d, double fcd, double N_kN, double Mx_kNm, int opt_distrib = 0)
            {
            double[] res = new double[3];
            if (b * h * fcd == 0) return null;
            double M = Math.Abs(1000000 * Mx_kNm);
            double N = 1000 * N_kN;
            // Option 1 uses a triangular compression block and solves (fcd·b/6)·x² − (b·d·fcd/2)·x
            // + M + N(d − h/2) = 0 for x, taking the smaller root.
            if (opt_distrib == 1)
                {
                double A = 0.5 * fcd * b / 3;
                double B = -0.5 * b * d * fcd;
                double C = M + N * (d - h / 2);
                // A negative discriminant drops to the rectangular block below.
                if (B * B - 4 * A * C < 0)
                    {
                    opt_distrib = 0;
                    }
                else
                    {
                    double x = (-B - Math.Sqrt(B * B - 4 * A * C)) / (2 * A);
                    res[1] = x;
                    double N1 = 0.5 * fcd * b * x - N;
                    res[0] = N1;
                    }
                }
            // Rectangular block: x = d(1 − √(1 − P/Q)). Example: b = 100, h = 200, d = 180, fcd =
            // 10, N = 0, M = 10 kN·m gives P/Q ≈ 0.617, x ≈ 68.65 and N1 ≈ 68650 N. If P/Q is
            // above 1, the square root gives NaN.
            if (opt_distrib == 0)
                {
                double P = 2 * M + N * (2 * d - h);
                double Q = fcd * b * d * d;
                double x = d * (1 - Math.Sqrt(1 - P / Q));
                res[1] = x;
                double N1 = fcd * b * x - N;
                res[0] = N1;
                }
            {
            // Elastic edge stress on a b × min(h,d) rectangle: M/W, negated when N > 0, minus N/A.
            // With the numbers above, W = 540000 and the stress is about 18.52.
            double minside = Math.Min(h, d);
            double I = Math.Pow(minside, 3) * b / 12;
            double W = I / (0.5 * minside);
            double A = b * minside;
            double sigma_N = M / W;
            if (N > 0) sigma_N = -sigma_N;
            sigma_N -= N / A;
            res[2] = sigma_N;
            return res;
            }
            }
        /// <summary>
        /// Steps the compressed depth (insert) 1 mm at a time until the resisting moment exceeds
        /// the demand, comes within 1% of it, or insert reaches htraz. The result holds fcd, block
        /// force, Ft, final depth and the remaining moment gap.
        /// </summary>
        static public double[] func_calcola_Ft_stress_block(double fcd, double htraz, double b_compr, double Msdx_kNm, double Nsd_kN, int option)
            {
            double[] answ = new double[6] { 0, 0, 0, 0, 0, 0 };
            double Ft = 0;
            double insert = 0;
            double fc_eff = 0;
            // The 1% tolerance comes from the demand's absolute value, so it is unaffected by the
            // sign flip below.
            double residuo = Math.Abs(Msdx_kNm) / 100;
            double mrd2 = 0;
            if (b_compr < 0) b_compr = 0;
            if (htraz <= 0) return answ;         /// se non c'è trazione esco con valori zero
            if (Msdx_kNm >= 0) return answ;           /// se il momento non è invertito esco con valori zero
            Msdx_kNm = -Msdx_kNm;
            double step = 1;
            if (Nsd_kN < 0)
                {
                // With compression (Nsd < 0), the starting depth is −1000·Nsd/(b_compr·fcd), the
                // depth whose block balances the axial force. If it reaches htraz, fcd is set to
                // 999.
                insert = -1000 * Nsd_kN / (b_compr * fcd);
                // When this is set, the loop below does not run and the result returns insert at
                // its starting value.
                if (insert >= htraz) fcd = 999;
                }
            // Axial force in N, split into its tension part (N1d) and compression part (N2d), each
            // never negative.
            double N1d = Math.Max(Nsd_kN, 0) * 1000;
            double N2d = Math.Max(-Nsd_kN, 0) * 1000;
            // Example: fcd = 10, b_compr = 100, htraz = 200, Nsd = 0, Msd = −10 kN·m gives 9.78 at
            // depth 57 and 9.92 at depth 58. The gap of 0.08 is below the 0.1 tolerance, so the
            // loop stops at 58.
            while (insert < htraz)
                {
                insert += step;
                double fc1 = b_compr * insert * fcd;
                fc1 = fcd * b_compr * insert;
                fc_eff = fc1;
                double dZ1 = htraz - insert;
                // Resisting moment in N·mm: block force less tension times the lever to htraz,
                // plus block force less compression times half the depth. It is then scaled to
                // kN·m.
                double Mrd12 = (fc_eff - N1d) * dZ1 + (fc1 - N2d) * insert / 2;
                Mrd12 = Mrd12 / 1000000;
                // Steps with a negative resisting moment skip both exit checks.
                if (Mrd12 < 0) continue;
                {
                    if (Mrd12 > Msdx_kNm) break;
                    mrd2 = Math.Abs(Msdx_kNm - Mrd12);
                    if (mrd2 < residuo) break;
                    }
                }
            // If the loop stopped because the resisting moment exceeded the demand, mrd2 still
            // holds the previous step's gap.
            double[] res = new double[6];
            res[0] = fcd;
            res[1] = fc_eff;
            res[2] = Ft;
            res[3] = insert;
            res[4] = mrd2;
            answ = res;
            return answ;
            }
        #endregion
        #endregion
        }
    }
