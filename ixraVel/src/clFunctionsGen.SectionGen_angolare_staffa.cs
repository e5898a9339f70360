using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using AxVDProLib5;
using VDProLib5;

namespace ixraVel
{
    partial class clFunctionsGen
    {
        /// <summary>
        /// importa polilinea da file Dxf per definire profilo sezione travetto
        /// </summary>
        /// <param name="VD"></param>
        /// <param name="sezione"></param>
        /// <param name="tipo_elemento"></param>
        public static void SectionGen_import_polyline(ref AxVDPro VD, clSezione sezione,
          string tipo_elemento)
        {
            // The whole import is interactive: the user can cancel at the confirmation or the file
            // dialog, and then the section is left untouched.
            if (sezione == null) return;
            string s = "IMPORTA PROFILO SEZIONE DA FILE DXF";
            s += "\n\n Per importare il profilo da file dxf:\n\n";
            s += "- il file deve contenere il solo disegno del profilo definito da una POLILINEA\n";
            s += "- unità misura : mm\n";
            s += "- la sezione, al netto di sagomature (denti), deve avere baricentro nell'origine (0;0)\n";
            s += "- nel dxf non devono essere attivi UCS ma il sistema di riferimento globale\n";
            s += "- file salvato in formato DXF (da R14 a R2013)\n\n Vuoi procedere con l'import?";
            System.Windows.Forms.DialogResult dlg = 
               System.Windows.Forms.MessageBox.Show(s, "Import profilo", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
            if(dlg != System.Windows.Forms.DialogResult.Yes) return;
            OpenFileDialog Of = new OpenFileDialog();
            Of.Filter = "file dxf (*.dxf)|*.dxf";
            Of.ShowDialog();
            // When the dialog is cancelled FileName is an empty string rather than null, so the
            // File.Exists check is what actually stops the import.
            if (Of.FileName == null) return;
            if (!File.Exists(Of.FileName)) return;
            string fileName = Of.FileName;
            // The drawing is cleared before opening so only the entities from the imported file
            // are scanned below.
            VD.ActiveDocument.Entities.EraseAll();
            VD.ActiveDocument.Open(fileName, 0, 0);
            VD.CommandAction.Zoom("E");
            VD.Tag = "reset_layers";

            sezione.dxf_file = fileName;
            double throat_calc = 0; double dge = 0; double xc = 0; double yc = 0;
            double[] xy_limit = new double[6];
            for (int i = 0; i < VD.ActiveDocument.Entities.Count; i++)
            {
                if (VD.ActiveDocument.Entities[i].Type == "VDPOLYLINE")
                {
                    vdPolyline p = (vdPolyline)VD.ActiveDocument.Entities[i];
                    sezione.Pline_ext.Clear();  List<double[]> punti = new List<double[]>();
                    double[,] v = (double[,])p.VertexList;
                    for (int j = 0; j < v.GetLength(0); j++)
                    {
                        double[] vr = new double[2] { v[j, 0], v[j, 1] };
                        // Vertices are rounded to 0.01 mm so that points meant to coincide compare
                        // equal; the edge tests below round again to 0.1 mm.
                        vr = Round_array_db(vr, 2);
                        punti.Add(vr);
                        if (j == 0)
                        {
                            xy_limit[0] = vr[0];
                            xy_limit[1] = vr[0];
                            xy_limit[2] = vr[1];
                            // Slots 3 and 5 hold the vertex y values closest to zero from below
                            // and above; they start at -10000 and 10000 so any real vertex
                            // replaces them. The first vertex is never tested for them, since only
                            // j > 0 updates these slots.
                            xy_limit[3] = -10000;
                            xy_limit[4] = vr[1];
                            xy_limit[5] = 10000;
                        }
                        else
                        {
                            xy_limit[0] = Math.Min(xy_limit[0], vr[0]);
                            xy_limit[1] = Math.Max(xy_limit[1], vr[0]);
                            xy_limit[2] = Math.Min(xy_limit[2], vr[1]);
                            xy_limit[4] = Math.Max(xy_limit[4], vr[1]);

                            if (vr[1] < 0)
                            {
                            // valore più prossimo a Y=0 ma negativo
                            xy_limit[3] = Math.Max(xy_limit[3], vr[1]);
                            }
                            if (vr[1] > 0)
                            {
                                // valore più prossimo a Y=0 ma positivo
                                xy_limit[5] = Math.Min(xy_limit[5], vr[1]);
                            }
                        }
                    }
                    sezione.Pline_ext.Add(punti);
                    double[] bb = (double[])p.GetBoundingBox();
                    double y0 = 0;
                    //  --- valutazione base e altezza per sezione rettangolare tipo 'log
                    if (tipo_elemento == "log")
                    {
                        // --- caso rettangolo con 1 sagomatura su O S di un lato horiz o vert
                        double d1 = 0; double f1 = bb[3]; double g2 = bb[1]; double h2 = 0;
                        // Only horizontal edges (same y after rounding) count: d1 and f1 track the
                        // highest and lowest edges above the centroid axis, g2 and h2 the highest
                        // and lowest below it, so f2 and h1 are the depths of notches on each
                        // side.
                        for(int j = 1; j < punti.Count; j++)
                        {
                            double[] a1 = Round_array_db(punti[j - 1], 1);
                            double[] a2 = Round_array_db(punti[j], 1);
                            if (a1[1] == a2[1])
                            {
                                y0 = a1[1];
                                if (y0 > 0)
                                {
                                    d1 = Math.Max(d1, y0);
                                    f1 = Math.Min(f1, y0);
                                }
                                if (y0 < 0)
                                {
                                    g2 = Math.Max(g2, y0);
                                    h2 = Math.Min(h2, y0);
                                }
                            }
                        }
                        double f2 = d1 - f1;     // caso su baricentrica y==0
                        double h1 = g2 - h2;     // caso su baricentrica y==0

                        // Net height starts from the top extent down to the nearest negative
                        // vertex, then subtracts the notch depth; a positive span f1 - h2 between
                        // the innermost edges then overrides it.
                        y0 = xy_limit[4] - xy_limit[3];     // altezza caso generico
                        if (h1 == 0) y0 -= f2;
                        if (f2 == 0) y0 -= h1;
                        if (h1 > 0 && f2 > 0) y0 -= Math.Min(f2, h1);
                        if (f1 - h2 > 0) y0 = Math.Round(f1 - h2);

                        // A non-positive result leaves sezione.h unchanged and asks the user to
                        // enter it.
                        if (y0 > 0)
                            sezione.h = y0;
                        else
                            MessageBox.Show("Impossibile valutare in automatico l'altezza netta della sezione.\nInserire il valore (h) manualmente");
                        //---------------------
                        y0 = xy_limit[1] - xy_limit[0];     // base (b) per caso generico
                        if (y0 > 0)
                            sezione.b = y0;
                        else
                            MessageBox.Show("Impossibile valutare in automatico la base della sezione.\nInserire il valore (b) manualmente");
                    }

                    //  --- valutazione base e altezza per sezione rettangolare tipo 'wall
                    if (tipo_elemento == "" || tipo_elemento == "aw")
                    {
                        double[] minbb = (double[])p.GetBoundingBox();
                        sezione.h = Math.Round(minbb[3] - minbb[1], 1);
                        sezione.b = Math.Round(minbb[2] - minbb[0]);
                        //--- valutazione fori tipo 'wall
                        if (tipo_elemento == "aw")
                        {
                            // -1 marks "not found yet", so the first qualifying edge is always
                            // taken; if none qualifies the stored effective values stay -1.
                            throat_calc = -1;   // gola calcolo
                            dge = -1;
                            double s1 = 0; double dxe = 0;
                            for (int j = 1; j < punti.Count; j++)
                            {
                                double[] a1 = Round_array_db(punti[j - 1], 1);
                                double[] a2 = Round_array_db(punti[j], 1);
                                // Only interior edges strictly inside the bounding box count as
                                // hole sides; the distance to the nearer outer side is the throat,
                                // and edges 5 mm or shorter or throats under 1 mm are ignored.
                                if (a1[1] == a2[1] && a1[1] > minbb[1] & a1[1] < minbb[3])
                                {
                                    s1 = Math.Min(minbb[3] - a1[1], a1[1] - minbb[1]);
                                    dxe = Math.Abs(a2[0] - a1[0]);
                                    // Zero-length edges are skipped with continue, so the
                                    // effective values below are not refreshed for that vertex.
                                    if (dxe == 0) continue;
                                    if (s1 < throat_calc || throat_calc < 0)
                                    {
                                        if (s1 >= 1 && dxe > 5)
                                        {
                                            throat_calc = s1;
                                            yc = dxe;
                                        }
                                    }
                                }
                                if (a1[0] == a2[0] && a1[0] > minbb[0] & a1[0] < minbb[2])
                                {
                                    s1 = Math.Round(Math.Min(minbb[2] - a1[0], a1[0] - minbb[0]), 1);
                                    dxe = Math.Abs(a2[1] - a1[1]);
                                    if (dxe == 0) continue;
                                    if (s1 < dge || dge < 0)
                                    {
                                        if (s1 >= 1 && dxe > 5)
                                        {
                                            dge = s1;
                                            xc = dxe;
                                        }
                                    }
                                }
                                // These assignments run on every vertex inside the loop, so the
                                // last pass leaves the final minimum.
                                sezione.tb_eff = Math.Round(throat_calc, 1);
                                sezione.Lb_eff = Math.Round(yc, 1);
                                sezione.th_eff = Math.Round(dge, 1);
                                sezione.Lh_eff = Math.Round(xc, 1);
                            }
                        }
                    }
                    //---
                    s = "Import del profilo eseguito con successo.\n";
                    s += "Le dimensioni della sezione (b, h) determinate in automatico possono essere ";
                    s += "modificate e assegnate manualmente";
                    MessageBox.Show(s, "import sezione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // b and h are rounded to 0.1 mm after the message, including values set for
                    // "log" and "aw" profiles.
                    sezione.b = Math.Round(sezione.b, 1);
                    sezione.h = Math.Round(sezione.h, 1);
                    // --------------------------
                    break;      // prima polilinea trovata, è l'unica
                }
            }
        }
        /// <summary>
        /// individua in un elenco di oggetti 'piano' quello inferiore a quello indicato
        /// </summary>
        /// <param name="piano0">piano per il quale cercare il 'piano inferiore'</param>
        /// <param name="Piani">lsita di oggetti piano nei quali distinguere il piano inf.</param>
        /// <returns>restituisce il piano inferiore se trovato, 
        /// oppure null se non trovato il piano elencato nell'elenco Piani</returns>
        public static clPiano find_piano_inf(clPiano piano0, ref List<clPiano> Piani)
        {
            clPiano p = null;
            foreach (clPiano p0 in Piani)
            {
                try
                {
                    // The lower floor is the one whose h_fond equals this floor's h_fond minus its
                    // interstorey height, an exact floating-point comparison, so values must be
                    // stored without rounding drift to match. The empty catch skips entries that
                    // throw, such as null items, and keeps scanning.
                    if (piano0.h_fond - piano0.h_interpiano == p0.h_fond)
                        return p0;
                }
                catch
                {
                }
            }
            // Reached when no floor matched or the list is empty, so the caller always gets null.
            return p;
        }
        
        /// <summary>
        /// Sample 3x3 system whose product A·x is rebuilt into result2 so it can be compared with
        /// b; matrix keeps the original coefficients because Math_linEq overwrites A and b in
        /// place.
        /// </summary>
        static void test()
        {
            // Consider a system with 3 equations:
            double[,] A = new double[,] {    {  2.0, 1.0, -1.0 },
                                             { -3.0,-1.0,  2.0 },
                                             { -2.0, 1.0,  2.0 }  };
            // Create a copy for checking with the matrix afterwards
            double[,] matrix = new double[3, 3];
            for (int i = 0; i < 3; ++i)
                for (int j = 0; j < 3; ++j)
                    matrix[i, j] = A[i, j];
            double[] b = new double[] { 8.0, -11.0, -3.0 };

            double[] result = new double[3];
            int n = 3;
            Math_linEq(A, b, result, n);

            double[] result2 = new double[3];
            // calculate A*x
            for (int i = 0; i < 3; ++i)
            {
                result2[i] = 0;
                for (int j = 0; j < 3; ++j)
                {
                    result2[i] += matrix[i, j] * result[j];
                }
            }
        }
        /// <summary>
        /// risolve equazione lineare di fondo tipo: [Matr] · X = Vett_costants
        /// dove Matr è una Matrice di coefficienti, Vet_costants contiene i termini noti
        /// </summary>
        /// <param name="Matr">Matrice dei coefficienti delle incognite - Matrice devve avere dim>2</param>
        /// <param name="Vett_costants">vettore dei termini noti - dimensione pari a Matrice</param>
        /// <param name="Result">vettore delle incognite - risultato dell'equazione</param>
        /// <param name="nn">dimensione vettore Vett_costants == righe Matr</param>
        static void Math_linEq
            (double[,] Matr, double[] Vett_costants, double[] Result, int nn)
        {
            bool err = true;
            // The nn argument is overwritten by the matrix row count; the passed value is ignored.
            nn = Matr.GetLength(0);
            if (Matr.GetLength(1) != nn)
            {
                // Result is a by-value parameter, so setting it to null does not reach the caller;
                // on every early return the caller's array is left as it was.
                Result = null;
                return;
            }
            // Only 3x3 systems are solved; any other size returns without writing to Result.
            if (nn != 3)
            {
                Result = null;
                return;
            }
            try
            {
                double s1;
                // Each row is checked for all-zero coefficients over the first nn-1 columns only;
                // a singular system that passes this check can still divide by zero later.
                for (int i = 0; i < nn - 1; i++)
                {
                    //Comprobacion de que no haya una fila llena de ceros excepto la col de
                    //valores independientes
                    s1 = 0;
                    for (int j = 0; j < nn - 1; j++)
                    {
                        s1 += Math.Abs(Matr[i, j]);
                    }
                    if (s1 == 0)
                    {
                        Result = null;
                        return;
                    }
                }
                for (int i = 0; i < nn - 1; i++)
                {
                    // Gaussian elimination without row swapping: a zero pivot leaves the row
                    // unnormalised, and the elimination below then uses it as if the diagonal were
                    // 1.
                    double piv = Matr[i, i];
                    if (piv != 0)
                    {
                        for (int j = i; j < nn; j++)
                        {
                            // Normalising starts at column i because columns left of i were
                            // already zeroed in earlier passes.
                            Matr[i, j] /= piv;
                        }
                        Vett_costants[i] /= piv;
                    }
                    for (int k = i + 1; k < nn; k++)
                    {
                        double k1 = Matr[k, i];
                        for (int l = i; l < nn; l++)
                        {
                            Matr[k, l] -= Matr[i, l] * k1;
                        }
                        Vett_costants[k] -= Vett_costants[i] * k1;
                    }
                }
                // Back substitution: the last row was not normalised in the loop, so it is divided
                // by its own diagonal here, while the others already have a unit diagonal.
                Result[nn - 1] = Vett_costants[nn - 1] / Matr[nn - 1, nn - 1];
                for (int i = nn - 2; i >= 0; i--)
                {
                    Result[i] = Vett_costants[i];
                    for (int j = i + 1; j < nn; j++)
                    {
                        Result[i] -= Matr[i, j] * Result[j];
                    }
                }
                err = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore in fase di soluzione num. Lin999:\n\n" + ex.Message
                    , "math solver", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (err)
                Result = null;
        }
        public void Math_solve_linear_equations_NO
             (double[,] X, double[] Y)
        {
            //matrix[row, col] 
            int i, j, k, n;

            n = Y.Length;

            for (k = 0; k < n; k++)
            {
                int kplus1 = k + 1;
                for (i = k; i < n; i++)
                {
                    if (X[i, k] != 0)
                    {
                        for (j = kplus1; j < n; j++) X[i, j] = X[i, j] / X[i, k];
                        Y[i] = Y[i] / X[i, k];
                    }
                }
                for (i = kplus1; i < n; i++)
                {
                    if (X[i, k] != 0)
                    {
                        for (j = kplus1; j < n; j++) X[i, j] = X[i, j] - X[k, j];
                        Y[i] = Y[i] - Y[k];
                    }
                }

                for (i = n - 2; i >= 0; i--)
                {
                    for (j = n - 1; j >= i + 1; j--)
                    {
                        Y[i] -= X[i, j] * Y[j];
                    }
                }

            }
        }
        /// <summary>
        /// estrarre min e max da array
        /// </summary>
        /// <param name="Arr"></param>
        /// <returns>elemento zero min; elemento 1 max</returns>
        public static double[] MinMax(double[] Arr)
        {
            double[] v = new double[2];
            // Null or empty input returns {0, 0}, so a real minimum and maximum of 0 cannot be
            // told apart from missing data.
            if (Arr == null) return v;
            if (Arr.Length == 0) return v;
            v = new double[2] { Arr[0], Arr[0] };
            for(int j = 1; j < Arr.Length; j++)
            {
                v[0] = Math.Min(v[0], Arr[j]);
                v[1] = Math.Max(v[1], Arr[j]);
            }
            return v;
        }
        /// <summary>
        /// restituisce valore max. della forza (in kN) nel piano piastra
        /// a causa delle sollecitazioni indicate
        /// </summary>
        /// <param name="piastra"></param>
        /// <param name="n_foratura">numero del gruppo di fori da valutare (cumulativo); se passato < 0, si considerano tutti i gruppi di fore (def=-1)</param>
        /// <param name="Mx_KNm"></param>
        /// <param name="My_KNm"></param>
        /// <param name="dx_mm">eccettricità su x>0 rispetto al baricentro forature</param>
        /// <param name="dy_mm">eccettricità su y>0 rispetto al baricentro forature</param>
        /// <param name="N_KN">azione assiale (+) in kN</param>
        /// <returns>max azione spostante nei singoli connettori (in N) nel piano della piastra</returns>
        public static double calcola_FmaxKN_piastra(ref clPiastra piastra, int n_foratura,
            double Mx_KNm, double My_KNm, double dx_mm, double dy_mm,
            double N_KN)
        {
            double fmx = 0; double ssx = 0; double ssy = 0; double ddx = 0; double ddy = 0;
            double ii = 0;
            try
            {
                if (n_foratura < 0)
                    foreach (clForatura f0 in piastra.Forature)
                        foreach (clForo c0 in f0.Fori)
                        {
                            // Bolt coordinates are shifted by the eccentricity so arms are
                            // measured from the point where the moments act, not from the drilling
                            // centroid.
                            ssx += Math.Pow(c0.Pin[0] + dx_mm, 2);
                            ssy += Math.Pow(c0.Pin[1] + dy_mm, 2);
                            // The maxima start at 0, so if every shifted coordinate is negative
                            // the lever arm stays 0 and that moment contributes nothing.
                            ddx = Math.Max(ddx, c0.Pin[0] + dx_mm);
                            ddy = Math.Max(ddy, c0.Pin[1] + dy_mm);
                            ii++;
                        }
                else
                {
                    clForatura f = null;
                    // An index past the last drilling group leaves all sums at zero, so the method
                    // returns 0 rather than failing.
                    if (piastra.Forature.Count > n_foratura)
                    {
                        f = piastra.Forature[n_foratura];
                        foreach (clForo c in f.Fori)
                        {
                            ssx += Math.Pow(c.Pin[0] + dx_mm, 2);
                            ssy += Math.Pow(c.Pin[1] + dy_mm, 2);
                            ddx = Math.Max(ddx, c.Pin[0] + dx_mm);
                            ddy = Math.Max(ddy, c.Pin[1] + dy_mm);
                            ii++;
                        }
                    }
                }
            }
            catch { }
            // Polar-moment style distribution: each moment goes to the farthest bolt in proportion
            // to its lever arm over the sum of squared arms. Example: Mx 2 kNm, ddy 100 mm, ssy
            // 20000 mm² gives 0.01, times 1000 = 10 kN. N_KN is not used in the result.
            fmx = (ssy != 0 ? Math.Abs(Mx_KNm * ddy / ssy) : 0) + (ssx != 0 ? Math.Abs(My_KNm * ddx / ssx) : 0);
            // When no bolt was counted the sums are zero; this return reports 0.
            if (ssy + ssx == 0) return 0;
            fmx = 1000 * fmx;
            return fmx;
        }
        /// <summary>
        ///  pressoflessione su piastra rettangolare in c.a. (cotrollo schiacciamento piastra)
        /// </summary>
        /// <param name="piastra_b">b piastra</param>
        /// <param name="piastra_h">h piastra</param>
        /// <param name="Nsd_kN">Nsd in kN</param>
        /// <param name="Mx_KNm">Mx in kNm</param>
        /// <param name="My_KNm">My in kNm</param>
        /// <param name="fcd_compr">resist. calcolo a compressione</param>
        /// <param name="conn_dx">dist. X forza compressa su quella tesa</param>
        /// <param name="conn_dy">dist. Y forza compressa su quella tesa</param>
        /// <param name="nconn_x">num. di gruppi di connettori lungo X</param>
        /// <param name="nconn_y">num. di gruppi di connettori lungo Y</param>
        /// <returns>se restituisce valore < 0 il risultato è errato 
        /// in pos. 0 -> altezza piano block stress X (leg. per conn. su lato Y)
        /// in pos. 1 -> forza resistente lato X
        /// in pos. 2 -> altezza piano block stress X (leg. per conn. su lato X)
        /// in pos. 3 -> forza resistente lato Y
        /// in pos. 4 -> forza Asd ridotta
        /// in pos. 5 -> forza Ssd ridotta
        /// </returns>
        public static double[] calcola_pressofless_stressblock(double piastra_b,
            double piastra_h,
            double Nsd_kN, double Mx_KNm, double My_KNm, double fcd_compr,
            double conn_dx, double conn_dy, int nconn_x, double nconn_y
            )
        {
            // dati uscita
            double[] res = new double[] { 0, -1, 0, -1 };
            // altezza piano di carico blocco di stress in pos[0]
            double Asd; double Ssd;
            // dati effettivi
            double a = 0; double b = 0;
            // Sign flips here: a positive axial input Nsd_kN becomes a negative N0 in newtons, and
            // moments are converted from kNm to Nmm (1 kNm = 1e6 Nmm), so the checks below compare
            // everything in N and mm.
            double N0 = -Nsd_kN * 1000;
            double M0x = Math.Abs(Mx_KNm * 1e6);
            double M0y = Math.Abs(My_KNm * 1e6);
            double B = piastra_b;
            double H = piastra_h;
            double c = conn_dx;
            double d = conn_dy;
            double delta = 0;
            // delta is 1 only when at least one moment is zero, so the axial term enters the
            // quadratic for a, b only under uniaxial bending; under biaxial bending the axial
            // force is spread afterwards through kx1 and ky1.
            if (M0x * M0y == 0) delta = 1;
            // dati err
            if (B * H == 0) return res;
            if (conn_dx < 0) return res;
            if (conn_dx > H) return res;
            if (conn_dy < 0) return res;
            if (conn_dy > B) return res;
            if (fcd_compr <= 0) return res;
            // piano di carico blocco di stress
            // a, b = fattori di posizionamento del piano di carico
            // c, d gia presenti
            // n.b. ad a deve essere sempre <= H
            //  ad b deve essere sempre <= B
            if (M0x != 0)
            {
                // a solves fcd·B·a·(c - a/2) = M0x + N0·(c - H/2) type equilibrium: a = c·(1 -
                // sqrt(1 - A12/A11)). Example: fcd 10, B 200, c 100 gives A11 = 2e7; with A12 =
                // 1e7 the root is sqrt(0.5) and a is about 29.3 mm.
                double A11 = fcd_compr * B * c * c;
                double A12 = 2 * M0x + delta * N0 * (2 * c - H);
                // The square root is taken before the guards, so when A12 > A11 or A11 is zero it
                // yields NaN or infinity, but the following returns stop that value from being
                // used.
                double A13 = Math.Sqrt(1 - A12 / A11);
                if (A11 == 0) return res;
                if (A12 > A11) return res;
                a = c * (1 - A13);
                // The compressed depth is capped at the plate size so the block never extends
                // beyond the plate edge.
                if (a > H) a = H;
            }
            if (M0y != 0)
            {
                double A21 = fcd_compr * H * d * d;
                double A22 = 2 * M0y + delta * N0 * (2 * d - B);
                double A23 = Math.Sqrt(1 - A22 / A21);
                if (A21 == 0) return res;
                if (A22 > A21) return res;
                b = d * (1 - A23);
                if (b > B) b = B;
            }
            // Under biaxial bending both depths are scaled by sqrt(2), so each acts on the
            // diagonal rather than the side.
            if (M0x * M0y != 0)
            { a = Math.Sqrt(2) * a; b = Math.Sqrt(2) * b; }          
            //  e fattori forza equivalente
            double qx = N0 / fcd_compr;
            double Ax = a * B; double Ay = b * H;
            // verifica 1
            double kx1 = Ax / (Ax + Ay); double ky1 = Ay / (Ax + Ay);
            // With a single moment the axial contribution is already in a or b via delta, so qx is
            // zeroed to avoid counting N0 twice.
            if (M0x * M0y == 0) qx = 0;
            a += kx1 * qx / B; b += ky1 * qx / H;
            // carico resistente
            double Prx1 = fcd_compr * B * a - kx1 * N0;
            double Prx2 = Math.Max(0, Prx1);
            // The resisting force is shared evenly among connector groups only when there is more
            // than one; 0 or 1 groups leave it whole.
            if (nconn_x > 1) Prx2 = Prx2 / nconn_x;
            //
            double Pry1 = fcd_compr * H * b - ky1 * N0;
            double Pry2 = Math.Max(0, Pry1);
            if (nconn_y > 1) Pry2 = Pry2 / nconn_y;
            // With no moments, tension (N0 > 0 after the sign flip) leaves nothing in compression,
            // while pure compression returns -999 as a sentinel telling the caller no tension
            // force arises on connectors.
            if (M0x == 0 && M0y == 0 && N0 > 0) { Prx2 = 0; Pry2 = 0; }
            if (M0x == 0 && M0y == 0 && N0 < 0) { Prx2 = -999; Pry2 = -999; }
            //forze uscita
            Asd = Ax * fcd_compr;
            Ssd = Ay * fcd_compr;
            //vettore risultato
            res = new double[] { a, Prx2, b, Pry2, Asd, Ssd };
            return res;
        }
        /// <summary>
        /// interpolazione lineare solo per 2 punti
        /// </summary>
        /// <param name="x">valore x intrpolato</param>
        /// <param name="x0">x asse intrpolazione</param>
        /// <param name="x1">x asse intrpolazione</param>
        /// <param name="y0">y asse intrpolazione</param>
        /// <param name="y1">y asse intrpolazione</param>
        /// <returns>retituisce il valore incognito</returns>
        public static double func_interpolazione_lineare
            (double x, double x0, double x1, double y0, double y1)
        {
            // Straight line through (x0, y0) and (x1, y1), also used outside the interval. x0
            // equal to x1 gives division by zero, which in double yields infinity or NaN rather
            // than an exception. Example: x 5 between (0,0) and (10,20) gives 10.
            double m = (y1 - y0) / (x1 - x0);
            double q = (y0 * x1 - y1 * x0) / (x1 - x0);
            double y = m * x + q;
            return y;
        }
        public static double[] angolare_calcola_F1(
            ref clConnettore connettore_flangia, ref clConnettore connettore_anima,
            ref clPiastra flangia, ref clPiastra anima, ref clTirafondo ancoraggio,
            int nforatura_flangia, int nforatura_anima, int legno_ca,
            int lato_angolo_flangia, int lato_angolo_anima,
            double fatt_rid)
        {
            double[] res = new double[7];
            if (connettore_anima == null) return res;
            if (connettore_flangia == null) return res;
            if(flangia == null) return res;
            if(anima == null) return res;
            // A non-positive reduction factor falls back to 0.5.
            if (fatt_rid <= 0) fatt_rid = 0.5;

            if (nforatura_anima < 0) nforatura_anima = 0;

            int Nf = anima.Forature.Count;
            int nf = flangia.Forature.Count;
            clForatura pf0_d = null;
            if (nf > 0) pf0_d = flangia.Forature[0];
            if (nforatura_flangia < 0) nforatura_flangia = 0;
            // Picks the drilling whose numero matches; without a match the first drilling is used,
            // and with none pf0_d stays null.
            foreach (clForatura f in flangia.Forature)
                if (f.numero == nforatura_flangia) pf0_d = f;
            double xmin = 999;
            double p1 = 999; double ymin = 999;
            double[] distV = { 999, 999, 999, 999 };
            double e = 0;
            if (pf0_d != null)
                foreach (clForo c0 in pf0_d.Fori)
                {
                    distV[0] = Math.Min(c0.Pin[1], distV[0]);
                    distV[1] = Math.Min(flangia.b - c0.Pin[0], distV[1]);
                    distV[2] = Math.Min(flangia.h - c0.Pin[1], distV[2]);
                    distV[3] = Math.Min(c0.Pin[0], distV[3]);
                }

            // lato_angolo_flangia selects the edge: 0 bottom, 1 right, 2 top, 3 left, measured by
            // the smallest hole distance to that edge. Out of range returns all zeros.
            if (lato_angolo_flangia >= distV.Length || lato_angolo_flangia < 0) return res;
            e = distV[lato_angolo_flangia];
            // c is the plate depth left beyond the bolt line, using h for horizontal edges and b
            // for vertical ones.
            double c = flangia.b - e;
            if (lato_angolo_flangia == 0 || lato_angolo_flangia == 2)
                c = flangia.h - e;

            ymin = Math.Min(distV[0], distV[2]);
            xmin = Math.Min(distV[1], distV[3]);
            double p = xmin;
            if (lato_angolo_flangia == 1 || lato_angolo_flangia == 3)
                p = ymin;

            int ni = 0;
            List<double[]> coorV = new List<double[]>();
            if (pf0_d != null)
                foreach (clForo c0 in pf0_d.Fori)
                {
                    // Holes within one hole diameter of the governing bolt line form the row; ni
                    // is their count.
                    if (lato_angolo_flangia == 0 & Math.Abs(c0.Pin[1] - e) <= c0.d)
                        coorV.Add(c0.Pin);

                    if (lato_angolo_flangia == 1 & Math.Abs(flangia.b - c0.Pin[0] - e) <= c0.d)
                        coorV.Add(c0.Pin);

                    if (lato_angolo_flangia == 2 & Math.Abs(flangia.h - c0.Pin[1] - e) <= c0.d)
                        coorV.Add(c0.Pin);

                    if (lato_angolo_flangia == 3 & Math.Abs(c0.Pin[0] - e) <= c0.d)
                        coorV.Add(c0.Pin);
                }

            ni = coorV.Count;
            // p1 is the bolt pitch between the first two holes on the line; with one or no hole it
            // stays 999.
            if (ni > 1)
            {
                if (lato_angolo_flangia == 0 | lato_angolo_flangia == 2)
                    p1 = Math.Abs(coorV[1][0] - coorV[0][0]);
                else
                    p1 = Math.Abs(coorV[1][1] - coorV[0][1]);
            }
            double fu = connettore_flangia.fuk;
            if (legno_ca == 1 && ancoraggio != null) fu = ancoraggio.fuk;
            flangia.calcola_Resistenza_Piastra(0,
                ni, nforatura_flangia, pf0_d != null ? pf0_d.d : connettore_flangia.d, fu, 0, 0);
            double[] leff_XY = {};
             leff_XY = leff_piastra_bullone_ala_esterna(p, c, e, p1, ni);
            double le_nc = leff_XY[0];
            double lefR = leff_XY[10];
            double af_req = connettore_flangia.FaxkRk;
            if (legno_ca == 1 && ancoraggio != null) af_req = ancoraggio.Frtd;
            // Effective length is capped at 1.25 times lefR and at the smaller of p and c.
            double le = Math.Min(lefR * 1.25, Math.Min(p, c));
            double FbtRd_a = flangia.BtRd_connettore(connettore_flangia.d * 2,
                connettore_flangia.gammaMb);
            double FtRd = Math.Min(af_req, FbtRd_a);
            double Fftt = FtRd * ni;

            double Mpl = 0.25 * le_nc * flangia.acciaio.fy *
                Math.Pow(flangia.s, 2) / flangia.acciaio.gammaM0;
            // F2, F3 and F4 are the three T-stub failure modes: full plate yielding, yielding with
            // bolt failure, and bolt failure alone, each scaled by fatt_rid.
            double F2 = fatt_rid * 4 * Mpl / e;
            double F3 = fatt_rid * (2 * Mpl + le * Fftt) / (e + le);
            double F4 = fatt_rid * Fftt;

            int nfy = 0, nfz = 0, nfd = 0;
            if (Nf > 0)
            {
                nfz = anima.Forature[0].numero_file_long;
                nfy = anima.Forature[0].numero_file_trasv;
                nfd = anima.Forature[0].Fori.Count;
            }
            anima.calcola_Resistenza_Piastra(nfz, nfy, 0, connettore_anima.d,
                connettore_anima.fuk, 0, 0);
            // The larger of the drilled hole count and the declared connector total is used as the
            // web connector count.
            if (connettore_anima.numero_elementi_tot > nfd)
                nfd = connettore_anima.numero_elementi_tot;
            double fl_ni = nfd * connettore_anima.FvRk;
            double au_ni = nfd * anima.Vrrif;
            res[0] = F2;
            if(au_ni > 0)
                res[0] = Math.Min(F2, au_ni);
            res[0] = Math.Min(res[0], anima.Vrx);
            res[1] = Math.Min(F4, F3);
            // res[6] keeps the flange governing value before the web shear limit is applied in
            // res[1].
            res[6] = res[1];
            res[1] = Math.Min(res[1], fl_ni);
            res[2] = F3;
            res[3] = F4;
            res[4] = FbtRd_a;
            return res;
        }
        /// <summary>
        /// /calcolo resistenza staffa in termini di:
        /// - resistenza allo sfilamento connettore lato flangia
        /// - resistenza a rifollamento connettore lato flangia - estrazione connettore
        /// </summary>
        /// <param name="staffa"></param>
        /// <param name="flangia"></param>
        /// <param name="anima"></param>
        /// <param name="conn_flangia"></param>
        /// <param name="conn_anima"></param>
        /// <param name="a_sald">gola saldatura</param>
        /// <param name="norma"></param>
        /// <param name="esposizione"></param>
        /// <returns>[0] = forza ammissibile per singolo connettore (in N)
        /// [1] = lunghezza efficace della fila di connettori (in mm)
        /// </returns>
        public static double[] staffa_calcola_resistenze_max_traz_connettore_flangia(
            ref clBloccoPiastre staffa,
            ref clPiastra flangia, ref clPiastra anima,
            ref clConnettore conn_flangia, ref clConnettore conn_anima,
            double a_sald,
            int norma, int esposizione)
        {
            double[] dato = new double[4];
            if (flangia == null || anima == null) return dato;

            clForatura f = null; // forature su flangia
            if (flangia.Forature.Count > 0) f = flangia.Forature[0];
            clForatura fv = null; // forature su anima
            if (anima.Forature.Count > 0) fv = anima.Forature[0];
            double dd;
            double b5heff = -1;
            // A positive o_zero means the flange extends above the top of the web; a positive
            // o_zero1 means it starts above the web base. These decide whether bolts outside the
            // web height set b5heff.
            double o_zero = flangia.h + flangia.Pins[1] - anima.h - anima.Pins[1];
            double o_zero1 = flangia.Pins[1] - anima.Pins[1];
            int numero_file_long = 0; int numero_file_trasv = 0;
            double N0 = -1;             // n0 = distanza bassa minima bulloni lato matrice
            double fu_ = 0;
            if (conn_flangia != null)
            {
                if (conn_flangia.fuk == 0) conn_flangia.calcola_fu_fy();
                fu_ = conn_flangia.fuk / conn_flangia.gammaMb;
                N0 = conn_flangia.d;
            }
            if (f != null)
            {
                numero_file_long = f.numero_file_long; numero_file_trasv = f.numero_file_trasv;
                // Without a flange connector the hole diameter minus clearance is used as the bolt
                // size.
                if (N0 < 0) N0 = f.d - f.gioco;
            }
            double e1 = 0;
            double pf1 = anima.Pins[0] - flangia.Pins[0];
            double as_m = 0.8 * a_sald * Math.Sqrt(2);
            double p1 = 0;
            double Dw = anima.s / 2 + as_m;
            if (f != null && f.Fori.Count > 0)                  // Foratura su flangia T
            {
                // The web drilling pitch is used when the web is drilled.
                if (fv != null) p1 = fv.passo_long;
                double dmi1 = 999; double dmi2 = 999;
                double xf = f.Pin[0]; double yf = f.Pin[1];
                int i0 = 0;
                foreach (clForo c in f.Fori)
                {
                    // If the first hole sits at the drilling origin, hole coordinates are taken as
                    // absolute and the offset is zeroed.
                    if (i0 == 0 && Math.Abs(xf - c.Pin[0]) < 1 && Math.Abs(yf - c.Pin[1]) < 1) { xf = 0; yf = 0; }
                    dmi1 = Math.Min(dmi1, c.Pin[0] + xf);
                    dmi1 = Math.Min(dmi1, flangia.b - c.Pin[0] - xf);
                    dmi2 = Math.Min(dmi2, c.Pin[1] + yf);
                    dmi2 = Math.Min(dmi2, flangia.h - c.Pin[1] - yf);
                    // e1 is the smallest distance from a bolt to the web face, less half the
                    // weld-widened web thickness Dw.
                    dd = Math.Abs(c.Pin[0] + xf - pf1) - Dw * 0.5;
                    if (i0 == 0) e1 = dd;
                    i0++;
                    e1 = Math.Min(e1, dd);
                    if (o_zero > 0)
                    {
                        dd = c.Pin[1] + flangia.Pins[1] - anima.h - anima.Pins[1];
                        if (dd > 0)
                            b5heff = Math.Max(b5heff, dd);
                    }
                    if (o_zero1 > 0)
                    {
                        dd = c.Pin[1] + flangia.Pins[1] - anima.Pins[1];
                        if (dd > 0)
                            b5heff = Math.Max(b5heff, -dd);
                    }
                }
                flangia.dist_a3_e1 = dmi2;
                flangia.dist_a4_e2 = dmi1;
            }
            double s1 = flangia.dist_a4_e2;

            if (conn_flangia != null)
                p1 = conn_flangia.dist_a1;
            flangia.acciaio.calcola_fu_fy();
            flangia.calcola_distanza_min_fori(norma, esposizione);
            flangia.calcola_Resistenza_Piastra(numero_file_long, numero_file_trasv,
                0, N0, fu_, flangia.b, flangia.h);
            double fla = -1;    // rd compl piastra per fila
            // The effective length is the smallest of the circular and non-circular yield
            // patterns, capped by 2·e1 and the plate height. Example: e1 30, s1 40 gives 4·30 + 50
            // = 170 against 2π·30 ≈ 188.5, then 2·30 = 60 governs.
            double fla0 = 4 * e1 + 1.25 * s1;
            fla = fla0;
            double flb = 0.5 * p1 + 2 * e1 + 0.625 * s1;
            if (numero_file_trasv > 0) fla = Math.Min(flb, fla0);
            double flb1 = 2 * Math.PI * e1;
            fla = Math.Min(fla, flb1);
            dd = Math.Min(flangia.h, 2 * e1);
            fla = Math.Min(fla, dd);
            if (o_zero > 0 && b5heff >= 0)
            {
                dd = Math.Min(flangia.b, 2 * b5heff);
                fla = Math.Min(fla, dd);
                e1 = Math.Max(e1, b5heff);
            }
            // A fixed partial factor of 1.10 is used here, not flangia.acciaio.gammaM0.
            double gM0 = 1.10;
            double al_m = 0.25 * fla * Math.Pow(flangia.s, 2) * flangia.acciaio.fy / gM0;
            // e1 near zero makes this force grow without bound.
            double fst1_re = 2 * al_m / e1;
            dato[0] = Math.Round(fst1_re, 1);
            dato[1] = Math.Round(fla, 1);
            int numero_file_long1 = 0; int numero_file_trasv2 = 0;

            double N1 = -1;             // n0 = distanza bassa minima bulloni lato matrice
            double fv_ = 0;             // fu acciaio lato anima
            if (conn_anima != null)
            {
                if (conn_anima.fuk == 0) conn_anima.calcola_fu_fy();
                fv_ = conn_anima.fuk / conn_anima.gammaMb;
                N1 = conn_anima.d;
            }
            if (anima.Forature.Count > 0)
            {
                numero_file_long1 = anima.Forature[0].numero_file_long;
                numero_file_trasv2 = anima.Forature[0].numero_file_trasv;
                if (N1 < 0) N1 = anima.Forature[0].d - anima.Forature[0].gioco;
            }
            anima.acciaio.calcola_fu_fy();
            anima.calcola_distanza_min_fori(norma, esposizione);
            anima.calcola_Resistenza_Piastra(numero_file_long1, numero_file_trasv2,
                0, N1, fv_, anima.b, anima.h);
            return dato;
        }
        /// <summary>
        /// /calcolo resistenza staffa in termini di:
        /// - resistenza VxRd lato flangia TRAVE SX rif-> anima staffa SX
        /// - resistenza VxRd lato flangia TRAVE DX rif->anima staffa DX
        /// -  VxRd riferita al numero indicato di forature lato anima trave (di default =1)
        /// </summary>
        /// <param name="staffa"></param>
        /// <param name="flangia"></param>
        /// <param name="anima"></param>
        /// <param name="conn_flangia"></param>
        /// <param name="conn_anima"></param>
        /// <param name="a_sald">gola saldatura</param>
        /// <param name="norma"></param>
        /// <param name="esposizione"></param>
        /// <param name="trave">oggetto trave di riferimento per calcolo</param>
        /// <returns>[0] = VxRd trave SX
        /// [1] = VxRd trave DX
        /// [2] = VxRd riferito al numero di forature lato anima trave
        /// </returns>
        public static double[] staffa_calcola_VxRd_max_N(
           ref clBloccoPiastre staffa,
           ref clPiastra flangia, ref clPiastra anima,
           ref clConnettore conn_flangia, ref clConnettore conn_anima,
           double a_sald,
           int norma, int esposizione, clTrave trave)
        {
            double[] dato = new double[4];
            if (flangia == null || anima == null || trave == null) return dato;

            double fla = 0;
            double hvint = Math.Min(anima.Pins[1] + anima.h, flangia.Pins[1] + flangia.h) -
                Math.Max(anima.Pins[1], flangia.Pins[1]);
            if (hvint < 0) hvint = 0;
            fla = anima.Mrd_pl(anima.s, hvint);
            // With a weld present the web plastic moment is discarded and dato[0] becomes 0.
            if (a_sald > 0) fla = 0;
            flangia.Mrd_pl(flangia.s, hvint);
            double fx_sx = fla / (anima.b / 3);
            dato[0] = fx_sx;
            double bfb = anima.b + 10;
            double hvt = 0.5 * (trave.b - anima.s);
            double Vvs = Mrd_sezione_rett_Nmm(trave.h, hvt, trave.legno.ft0k, 0);
            // Connector types 0 and 4 double the timber resistance, as with two shear planes.
            if (conn_anima != null)
                if (conn_anima.tipo == 0 || conn_anima.tipo == 4)
                    Vvs = 2 * Vvs;
            double frt1 = 2 * Vvs / bfb;
            dato[1] = frt1;

            double Vvs0 = hvt * trave.h * trave.legno.fvk;
            if (conn_anima != null)
                if (conn_anima.tipo == 0 || conn_anima.tipo == 4)
                    Vvs0 = 2 * Vvs0;
            // The timber shear resistance is divided by 1.5.
            dato[2] = Vvs0 / 1.5;
            return dato;
        }  
    }
}
