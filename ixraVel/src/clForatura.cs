/*
 * Holds the input geometry of a hole pattern (row counts, pitches, row stagger, central gap and
 * plate extents) and turns it into a list of clForo hole centres. From those centres it derives
 * the centroid PGv and the sums W, W2, dmax and alfamax. Inputs come from another pattern, an
 * anchor block, a connector or XML, and Pin must be set before a layout call. The calcola_fori
 * variants lay rows along given angles and then mirror them, while imposta_fori_espliciti and
 * imposta_fori_perimetrali build an axis-aligned grid with optional mirror symmetry. A
 * foratura_circolare_opt of 2 or more sends the calcola_fori variants to the circular layout
 * instead. The extent methods report the overall size, and xml_write/xml_read persist the state.
 */
using System;
using System.Collections.Generic;
using AxVDProLib5;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    /// <summary>
    /// Every field is public and mutable. The layout methods read the input fields at call time and
    /// overwrite Fori, numero_fori and the derived statistics, so changing an input does not move
    /// any hole until a layout method runs again.
    /// </summary>
    public  class clForatura
    {
        #region Dati Input

        /// <summary>
        /// Written by imposta_fori_espliciti and imposta_fori_perimetrali from their
        /// numero_foratura argument, and saved as the "numero" attribute.
        /// </summary>
        public int numero;
        public string nome;
        /// <summary>
        /// Diameter given to holes by the calcola_fori variants and imposta_Fori_raggiere. The copy
        /// methods set it to a nominal size plus gioco, so it already includes the clearance.
        /// </summary>
        public double d;
        /// <summary>
        /// Clearance added to a nominal diameter. copia_da_ancoraggio uses this object's own value,
        /// while copia_da_connettore first replaces it with the value from the connector's pattern.
        /// </summary>
        public double gioco = 1;
        /// <summary>
        /// Only stored and reloaded here; no method in this class branches on it.
        /// </summary>
        public int esiste = 1;
        public int connettore_numero;

        // ----------------------------------------------------
        // parametri caratteristici della foratura ------------

        public int numero_fori = 1; // numero di fori
        
        /// <summary>
        /// In every layout method this is the number of holes along one row. The inner loop runs
        /// this many times (one fewer on staggered rows that drop a hole), spacing holes by
        /// passo_long or a1.
        /// </summary>
        public int numero_file_trasv = 1; // numero di file trasversali (file parallele alla direzione di avanzamento del foro)
        /// <summary>
        /// In every layout method this is the number of rows. The outer loop runs this many times,
        /// stepping rows by passo_trasv or a2, and a value above 1 enables the stagger and the
        /// central gap.
        /// </summary>
        public int numero_file_long = 1; // numero di file trasversali (file parallele alla direzione di avanzamento del foro)
        /// <summary>
        /// With 1, the layout methods shift by scost the rows for which func_is_dispari(i) returns
        /// 0; with 2, they shift the other rows. Any other value shifts no row.
        /// </summary>
        public int sfalsamento_file;
        public string[] sfalsamenti_file = new string[] { "allineate", "sfalsate pari", "sfalsate dispari" };
        /// <summary>
        /// With 0, calcola_fori and calcola_fori_3 drop the last hole of each shifted row. The
        /// extent methods add the stagger shift only when this is 1.
        /// </summary>
        public int file_uguali = 1; // se il valore = 1 si applica lo sfalsamento ad ogni fila, se =0 si sfalsano solo le file alterne
        
        
        /// <summary>
        /// Extra offset per hole index j, added as j * dx_foro to x (and j * dy_foro to y) after
        /// polar placement in calcola_fori and calcola_fori_3; calcola_fori_2 ignores both.
        /// </summary>
        public double dx_foro;
        public double dy_foro;

        /// <summary>
        /// Stagger shift. In the layout methods a positive value replaces the default half pitch
        /// (passo_long / 2), while ingombro_max_a1 uses its absolute value whenever it is non-zero.
        /// </summary>
        public double scost_fila;
        /// <summary>
        /// Only copied by copia_da_foratura, which shares the array reference rather than its
        /// elements.
        /// </summary>
        public double[] scost_file = new double[3];
        public double[] scost_x_fila = new double[3];

        /// <summary>
        /// Any value of 2 or more switches the extent methods and the calcola_fori variants to the
        /// circular data in Foratura_circolare instead of the row grid.
        /// </summary>
        public int foratura_circolare_opt = 0;
        public clForaturaCircolare Foratura_circolare = new clForaturaCircolare();

        /// <summary>
        /// Saved as "a|b" and read back the same way. The layout methods here do not read it; they
        /// take their mirror lines from the dist_simm arguments.
        /// </summary>
        public int[] simmetrica = new int[2]; // 0: la foratura è simmetrica rispetto all'asse x del riferimento agente (le coordinate y sono "ribaltate" rispetto a origine dell'asse x
        // 1: la foratura è simmetrica rispetto all'asse y del riferimento agente (le coordinate x sono "ribaltate" rispetto a origine dell'asse y

        public double passo_long;
        /// <summary>
        /// Spacing between rows; passo_long is the spacing between holes within one row.
        /// inverti_dati_foratura swaps the two pitches together with the row counts.
        /// </summary>
        public double passo_trasv;

        /// <summary>
        /// Both angles are only persisted here. The layout methods take their directions from alfa,
        /// alfa_file and alfa_fila.
        /// </summary>
        public double angolo_x;// angolo tra la prima file (asse pezzo) e l'asse di avanzamento pezzo
        public double angolo_xy = 90;// angolo tra la prima file (asse pezzo) e la seconda

        /// <summary>
        /// Each plate array is saved as "min|max" and read back into [0] and [1].
        /// </summary>
        public double[] piastra_a_long = new double[2]; // filo esterno della piastra in direzione dell'asse delle file -->asse x ( indica la direzione delle file, non la direzione di avanzamento)
        // [0] valore minimo, [1] valore massimo
        public double[] piastra_a_trasv = new double[2]; // filo esterno della piastra in direzione perpendicolare all'asse delle file -->asse y ( indica la direzione perpendicolare alle file)
        // [0] valore minimo, [1] valore massimo

        public double[] piastra_p_compr_long = new double[2]; // piastra premilegno sul lato compressione (sopra) in direzione delle file, da filo esterno a filo esterno della piastra
        public double[] piastra_p_compr_trasv = new double[2]; // piastra premilegno sul lato compressione (sopra) in direzione perpendicolare alle file, da filo esterno a filo esterno della piastra
        public double[] piastra_p_traz_long = new double[2]; // piastra premilegno sul lato trazione (sotto) in direzione delle file, da filo esterno a filo esterno della piastra
        public double[] piastra_p_traz_trasv = new double[2]; // piastra premilegno sul lato trazione (sotto) in direzione perpendicolare alle file, da filo esterno a filo esterno della piastra

        /// <summary>
        /// Copied by copia_da_foratura and persisted, but not used by the layout methods.
        /// </summary>
        public double dist_lato_long; // distanza della prima e dell'ultima file dal lato corrispondente del blocco - ad esempio una prima fila in posizione centrale avrà dist_lato_long = (largezza_blocco - lunghezza foratura)/2
        public double dist_lato_trasv; // distanza della prima e dell'ultima foro della prima file dal lato corrispondente del blocco

        /// <summary>
        /// -1 means no central gap. Any other value is an extra distance added to every row from
        /// index numero_file_long / 2 onward, splitting the rows into two groups. calcola_fori and
        /// calcola_fori_3 apply it only to a positive value with more than one row when
        /// func_is_dispari(numero_file_long) returns 0; the extent methods apply it whenever there
        /// is more than one row.
        /// </summary>
        public double dist_centrale_file = -1;

        // parametri specifici per forature di tipo "V"
        public double piastra_e2; // lunghezza della piastra sul lato inclinato, dall'esterno della piastra al centro dell'ultimo foro
        public double piastra_e1; // lunghezza della piastra sul lato verticale, dall'esterno della piastra al centro del primo foro

        public double piastra_e_min; // distanza minima dell'ultimo foro dal lato esterno della piastra (centro foro - esterno piastra)
        public double piastra_p_min;// distanza minima dell'ultimo foro dal bordo della piastra (centro foro - bordo foro)

        #endregion

        #region Dati per Dimensionamento

        /// <summary>
        /// Design parameters, saved under a "Parametri" child. xml_read updates entries by tag and
        /// appends new ones without removing any.
        /// </summary>
        public List<clParametro> Parametri = new List<clParametro>();
      
        #endregion

        #region Dati di Output Foratura

        /// <summary>
        /// Origin of the layout: the first hole of the grid, or the centre of a circular pattern.
        /// Three slots exist, but the layout methods use only [0] and [1], and copia_da_foratura
        /// can replace the array with a two-slot one.
        /// </summary>
        public double[] Pin = new double[3]; // paraggio del primo foro - se è una foratura circolare è il centro del cerchio
        /// <summary>
        /// Set to the mean of all hole centres by calcola_fori_dmax_alfamax, or to the circle
        /// centre for a circular pattern.
        /// </summary>
        public double[] PGv  = new double[2]; // baricentro di tutti i fori

        // dati di plastostatica
        public double W;
        /// <summary>
        /// For a grid, W is the sum of the hole distances from PGv and W2 the sum of their squares.
        /// For a circular pattern, each Data_fori row's first value is weighted by its second
        /// instead.
        /// </summary>
        public double W2;
        /// <summary>
        /// Largest distance of a hole from PGv; for a circular pattern, the largest first value in
        /// Data_fori.
        /// </summary>
        public double dmax;
        /// <summary>
        /// Angle from PGv to the farthest hole, as given by geomAngle. It is 0 for a circular
        /// pattern and for an empty list.
        /// </summary>
        public double alfamax;

        /// <summary>
        /// When 1, xml_write saves every hole. Otherwise it writes an empty "Fori" element, and
        /// xml_read then leaves Fori empty.
        /// </summary>
        public int fori_salva = 1;
        /// <summary>
        /// Output list, cleared and rebuilt by each layout method. The calcola_fori variants and
        /// copia_fori number holes from 1 in insertion order; the imposta methods set no numbers.
        /// </summary>
        public List<clForo> Fori = new List<clForo>(); // lista di tutti i fori

        #endregion
        #region Dati Temporanei di calcolo

        /// <summary>
        /// Row direction used by calcola_fori and calcola_fori_2. calcola_fori can reset it to 0,
        /// and calcola_fori_3 has a parameter of the same name that hides it.
        /// </summary>
        public double alfa_file; // angolo delle file rispetto all'orizzontale

        #endregion


        /// <summary>
        /// Copies the grid inputs of another pattern, but not its holes, its circular data or its
        /// plate extents. A null source changes nothing, and the ref argument is never reassigned.
        /// </summary>
        public void copia_da_foratura(ref clForatura foratura, bool bPin, int opt_inverti_sfalsamento)
        {
            if (foratura == null) return;
            d = foratura.d;
            dist_centrale_file = foratura.dist_centrale_file;
            dist_lato_long = foratura.dist_lato_long;
            dist_lato_trasv = foratura.dist_lato_trasv;
            numero_file_long = foratura.numero_file_long;
            numero_file_trasv = foratura.numero_file_trasv;
            passo_long = foratura.passo_long;
            passo_trasv = foratura.passo_trasv;
            sfalsamento_file = foratura.sfalsamento_file;

            // Both tests read the source value, so 1 becomes 2 and 2 becomes 1 without the second
            // test undoing the first. A 0 stays 0, and any opt_inverti_sfalsamento other than 1
            // copies the value unchanged.
            if (opt_inverti_sfalsamento == 1 && foratura.sfalsamento_file == 1) sfalsamento_file = 2;
            if (opt_inverti_sfalsamento == 1 && foratura.sfalsamento_file == 2) sfalsamento_file = 1;

            file_uguali = foratura.file_uguali;
            scost_fila = foratura.scost_fila;

            // These assignments share the source arrays, so a later write to an element shows up
            // in both patterns.
            scost_file = foratura.scost_file;
            scost_x_fila = foratura.scost_x_fila;
            // Pin becomes a new two-slot array here, so changing the source's Pin afterwards does
            // not move this one.
            if(bPin) Pin = new double[]
            {
               foratura.Pin[0],
               foratura.Pin[1]
            };
         }

        /// <summary>
        /// Takes counts and pitches from an anchor block. The X values go to the long fields and
        /// the Y values to the trasv fields, swapped when inverti is 1. The diameter adds this
        /// object's current gioco, for example 20 + 1 = 21 with the default.
        /// </summary>
        public void copia_da_ancoraggio(ref clBloccoAncoraggio ancoraggio, int inverti)
        {
            d = ancoraggio.tirafondo.d + gioco;
            numero_file_long = ancoraggio.tirafondi_numero_X;
            numero_file_trasv = ancoraggio.tirafondi_numero_Y;
            passo_long = ancoraggio.tirafondi_passo_X;
            passo_trasv = ancoraggio.tirafondi_passo_Y;
            if (inverti == 1)
            {
                numero_file_long = ancoraggio.tirafondi_numero_Y;
                numero_file_trasv = ancoraggio.tirafondi_numero_X;
                passo_long = ancoraggio.tirafondi_passo_Y;
                passo_trasv = ancoraggio.tirafondi_passo_X;
            }
        }

        /// <summary>
        /// Copies the grid of a connector's pattern. The diameter is the connector's own d plus
        /// that pattern's gioco, and the pitches come from dist_a1 and dist_a2. Example: connector
        /// d 16 with gioco 2 gives d 18.
        /// </summary>
        public void copia_da_connettore(ref clConnettore connettore, int opt_inverti_sfalsamento = 0)
        {
            connettore_numero = connettore.numero;
            gioco = connettore.foratura.gioco;
            d = connettore.d + gioco;
            numero_file_long = connettore.foratura.numero_file_long;
            numero_file_trasv = connettore.foratura.numero_file_trasv;
            passo_long = connettore.dist_a1;
            passo_trasv = connettore.dist_a2;
            sfalsamento_file = connettore.foratura.sfalsamento_file;

            // Same stagger swap as in copia_da_foratura. Reading the connector pattern's value
            // keeps the two tests from undoing each other.
            if (opt_inverti_sfalsamento == 1 && connettore.foratura.sfalsamento_file == 1) sfalsamento_file = 2;
            if (opt_inverti_sfalsamento == 1 && connettore.foratura.sfalsamento_file == 2) sfalsamento_file = 1;

            file_uguali = connettore.foratura.file_uguali;
            scost_fila = connettore.foratura.scost_fila;
            dist_centrale_file = connettore.foratura.dist_centrale_file;

            // Stopping here matters when the connector's pattern is this object. The circular copy
            // below first replaces Data_fori with an empty list, and the hole copy first clears
            // Fori, so both would then read back empty source lists and lose the data.
            if (connettore.foratura == this) return;
            foratura_circolare_opt = connettore.foratura.foratura_circolare_opt;
            if (foratura_circolare_opt >= 2)
            {
                // Each data row is copied element by element, so later edits to this pattern's
                // circular data leave the connector's data untouched. Update runs only after the
                // list is full.
                Foratura_circolare.Data_fori = new List<double[]>();
                foreach (double [] fori in connettore.foratura.Foratura_circolare.Data_fori)
                {
                    double[] ndati = new double[fori.Length];
                    for (int i = 0; i < fori.Length; i++) ndati[i] = fori[i];
                    Foratura_circolare.Data_fori.Add(ndati);
                }
                Foratura_circolare.Update();
            }
            // Holes are copied only when the connector's disegna_da_fori is 1. Each copy keeps the
            // source diameter and gets a fresh two-slot centre, but not its number or row.
            if (connettore.disegna_da_fori == 1)
            {
                Fori.Clear();
                clForo foro;
                foreach (clForo f in connettore.foratura.Fori)
                {
                    foro = new clForo();
                    foro.d = f.d;
                    foro.Pin = new double[2];
                    foro.Pin[0] = f.Pin[0];
                    foro.Pin[1] = f.Pin[1];
                    Fori.Add(foro);
                }
            }
        }

        /// <summary>
        /// Swaps the pitches and the row counts together; calling it twice restores the original
        /// values.
        /// </summary>
        public void inverti_dati_foratura()
        {
            double dist = passo_long;
            passo_long = passo_trasv;
            passo_trasv = dist;
            int numero = numero_file_long;
            numero_file_long = numero_file_trasv;
            numero_file_trasv = numero;
        }

        /// <summary>
        /// Length of a row: (holes per row - 1) * passo_long, plus the stagger shift when rows are
        /// staggered, file_uguali is 1 and there is more than one row. Example: 4 holes, pitch 60,
        /// stagger with scost_fila 0 gives 180 + 30 = 210. This overload has no circular case.
        /// </summary>
        public double ingombro_max_a1()
        {
            double dist = 0;
            dist = (numero_file_trasv - 1) * passo_long;
            if (sfalsamento_file != 0 && file_uguali == 1 && numero_file_long > 1)
            {
                if (scost_fila == 0) dist += 0.5 * passo_long;
                else dist += Math.Abs(scost_fila);
            }
            return dist;
        }

        /// <summary>
        /// Same extent rule as the overload without parameters. The pitch is passo_long when
        /// there is no connector and the connector's dist_a1 otherwise. A circular pattern returns
        /// its diameter, 2 * Rmax, before either of these.
        /// </summary>
        public double ingombro_max_a1(ref clConnettore connettore)
        {
            double dist = 0;
            if (foratura_circolare_opt >= 2)
            {
                return 2 * Foratura_circolare.Rmax();
            }
            if (connettore == null)
            {
                dist = (numero_file_trasv - 1) * passo_long;
                if (sfalsamento_file != 0 && file_uguali == 1 && numero_file_long > 1)
                {
                    if (scost_fila == 0) dist += 0.5 * passo_long;
                    else dist += Math.Abs(scost_fila);
                }
            }
            else
            {
                // Example: 3 holes per row, dist_a1 50, stagger with scost_fila -12 gives 100 + 12
                // = 112.
                dist = (numero_file_trasv - 1) * connettore.dist_a1;
                if (sfalsamento_file != 0 && file_uguali == 1 && numero_file_long > 1)
                {
                    if (scost_fila == 0) dist += 0.5 * connettore.dist_a1;
                    else dist += Math.Abs(scost_fila);
                }
            }
            return dist;
        }

        /// <summary>
        /// Extent across the rows, using the connector's dist_a2 as the row pitch. connettore is
        /// read before any other test, so it must be non-null even for a circular pattern. opt 0
        /// gives the full extent including the central gap; opt 1 gives half of it without the gap.
        /// </summary>
        public double ingombro_max_a2(ref clConnettore connettore, int opt)
        {
            double max = (numero_file_long - 1) * connettore.dist_a2;
            if (numero_file_long > 1 && opt == 0 && dist_centrale_file != -1)
                max += dist_centrale_file;
            // Example: 3 rows with dist_a2 40 give 80 for opt 0 (plus any gap) and 40 for opt 1. A
            // circular pattern gives its diameter for opt 0 and its radius for opt 1.
            if(opt == 1) max /= 2;

            if (foratura_circolare_opt >= 2)
            {
                max = (2-opt) * Foratura_circolare.Rmax();
            }

            return max;
        }

        /// <summary>
        /// Like ingombro_max_a1(), but a staggered pattern always adds half of passo_long, ignoring
        /// scost_fila. A circular pattern replaces the result with its diameter.
        /// </summary>
        public double ingombro_max_long()
        {
            double dist = (numero_file_trasv - 1) * passo_long;
            if (sfalsamento_file != 0 && file_uguali == 1 && numero_file_long > 1)
            {
                dist += 0.5 * passo_long;
            }
            if (foratura_circolare_opt >= 2)
            {
                dist = 2 * Foratura_circolare.Rmax();
            }
            return dist;
        }

        /// <summary>
        /// Example: 3 rows, passo_trasv 50 and a central gap of 20 give 100 + 20 = 120; without a
        /// gap (-1) the result is 100.
        /// </summary>
        public double ingombro_max_trasv()
        {
            double dist = (numero_file_long - 1) * passo_trasv;
            if (numero_file_long > 1 && dist_centrale_file != -1)
                dist += dist_centrale_file;

            if (foratura_circolare_opt >= 2)
            {
                dist = 2*Foratura_circolare.Rmax();
            }

            return dist;
        }

        /// <summary>
        /// Distance of row ifila from the first row. A negative index returns 0. Rows from index
        /// numero_file_long / 2 onward also get the central gap. For example, passo_trasv 50, gap
        /// 20 and numero_file_long 4 give dc = 2, so row 3 lies at 150 + 20 = 170.
        /// </summary>
        public double get_dist_fila(int ifila)
        {
            int dc = -1;
            if (ifila < 0) return 0;
            if (dist_centrale_file != -1)
            {
                dc = numero_file_long/2;
            }

            double dist = (double)ifila * passo_trasv;
            if(numero_file_long > 1 && dist_centrale_file != -1 && ifila >= dc)
                dist += dist_centrale_file;

            // A circular pattern returns its diameter for every row index, overriding the computed
            // distance.
            if (foratura_circolare_opt >= 2)
            {
                dist = 2 * Foratura_circolare.Rmax();
            }
            return dist;
        }

        /// <summary>
        /// Builds an axis-aligned layout on an Lx by Ly plate: an optional corner hole at (dist_X,
        /// dist_Y), then num_Y rows of num_X holes, then mirrors across x = Lx/2 and y = Ly/2 when
        /// simmetria contains "x" or "y" in either case. It does not update PGv, W, W2, dmax,
        /// alfamax or numero_fori.
        /// </summary>
        public void imposta_fori_espliciti(double dnom, int numero_foratura, double Lx, double Ly, string simmetria, bool foro_spigolo, int num_X, int num_Y, double dist_X, double dist_Y, double passo_X, double passo_Y)
        {
            // The local d hides the field, so the field keeps its value and only the new holes get
            // dnom + gioco.
            double d, x, y;
            double[] P = new double[2], Pi = new double[2];
            List<double[]> Pfori = new List<double[]>();
   
            Fori.Clear();
            clForo foro_A = new clForo();

            d = dnom + gioco;
            numero = numero_foratura;

            
            // The corner hole also goes into Pfori, so the mirror passes copy it.
            if (foro_spigolo)
            {
                P = new double[2] { dist_X, dist_Y };
                Pfori.Add(P);

                foro_A = new clForo();
                foro_A.d = d;
                foro_A.Pin = new double[2] { P[0], P[1] };
                Fori.Add(foro_A);
            }

            // With num_X of 0 no grid is laid out, and only the corner hole and its mirrors
            // remain.
            if (num_X > 0)
            {
                // With x symmetry the row is placed so that its last hole lies at Lx/2. For
                // example, Lx 400, 3 holes and pitch 50 start at x = 100 and end at 200, and the
                // mirror then adds 250 and 300, sharing the hole at 200.
                if (simmetria.ToLower().Contains("x"))
                {
                    x = Lx / 2 - (num_X - 1) * passo_X;
                    y = dist_Y;
                    Pi = new double[] { x, y };
                }
                else
                {
                    // Without x symmetry the row starts at dist_X, moved one pitch further when a
                    // corner hole already occupies that spot.
                    x = dist_X;
                    if (foro_spigolo)
                        x += passo_X;
                    y = dist_Y;
                    Pi = new double[] { x, y };
                }

                // Rows run from dist_Y upward by passo_Y; a num_Y of 0 or less gives no grid
                // holes.
                int N = num_Y;
                if (simmetria.ToLower().Contains("y") && num_Y > 0) N = num_Y;

                for (int i = 0; i < N; i++)
                {
                    for (int j = 0; j < num_X; j++)
                    {
                        y = Pi[1] + i * passo_Y;
                        x = Pi[0] + j * passo_X;
                        // Snapping the last hole to exactly Lx / 2 lets the exact equality test in
                        // the mirror pass recognise it as lying on the axis, so it is not doubled.
                        if (simmetria.ToLower().Contains("x") && j == num_X - 1) x = Lx / 2;
                        P = new double[2] { x, y };
                        Pfori.Add(P);

                        foro_A = new clForo();
                        foro_A.d = d;
                        foro_A.Pin = new double[2] { P[0], P[1] };
                        Fori.Add(foro_A);

                    }
                }
            }

            // num is taken before the loop, so the mirrored points appended to Pfori are not
            // mirrored again. Points exactly on x = Lx/2 are skipped.
            if (simmetria.ToLower().Contains("x"))
            {
                Pi[0] = Lx;
                int num = Pfori.Count;
                for (int k=0; k < num; k++)
                {
                    P = Pfori[k];
                    if (Lx - P[0] == P[0]) continue;
                    P = new double[] { Lx - P[0], P[1] };
                    Pfori.Add(P);

                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.Pin = new double[2] { P[0], P[1] };
                    Fori.Add(foro_A);
                }
            }

            // This pass reads Pfori after the x pass, so the x mirrors are mirrored as well: 2
            // grid holes off the axis become 4 with x symmetry and 8 with both. Its own results
            // are not added to Pfori.
            if (simmetria.ToLower().Contains("y"))
            {
                int num = Pfori.Count;
                for (int k = 0; k < num; k++)
                {
                    P = Pfori[k];
                    P = new double[] { P[0], Ly - P[1] };
                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.Pin = new double[2] { P[0], P[1] };
                    Fori.Add(foro_A);
                }
            }
        }

        /// <summary>
        /// Runs the same steps as imposta_fori_espliciti with the same arguments: a corner hole, a
        /// grid of num_Y by num_X holes and the mirror passes, with the local d hiding the field.
        /// </summary>
        public void imposta_fori_perimetrali(double dnom, int numero_foratura, double Lx, double Ly, string simmetria, bool foro_spigolo, int num_X, int num_Y, double dist_X, double dist_Y, double passo_X, double passo_Y)
        {
            double d, x, y;

            double[] P = new double[2], Pi = new double[2];
            List<double[]> Pfori = new List<double[]>();

            Fori.Clear();

            clForo foro_A = new clForo();

            d = dnom + gioco;
            numero = numero_foratura;

            if (foro_spigolo)
            {
                P = new double[2] { dist_X, dist_Y };
                Pfori.Add(P);

                foro_A = new clForo();
                foro_A.d = d;
                foro_A.Pin = new double[2] { P[0], P[1] };
                Fori.Add(foro_A);
            }

            if (num_X > 0)
            {
                if (simmetria.ToLower().Contains("x"))
                {
                    // Example: Lx 600, num_X 4 and passo_X 80 start at 60 and give 60, 140, 220
                    // and 300; the mirror then adds 380, 460 and 540.
                    x = Lx / 2 - (num_X - 1) * passo_X;
                    y = dist_Y;
                    Pi = new double[] { x, y };
                }
                else
                {
                    x = dist_X;
                    // The corner hole sits at dist_X, so the first row hole moves one pitch along
                    // instead of landing on it.
                    if (foro_spigolo)
                        x += passo_X;
                    y = dist_Y;
                    Pi = new double[] { x, y };
                }

                int N = num_Y;
                if (simmetria.ToLower().Contains("y") && num_Y > 0) N = num_Y;

                for (int i = 0; i < N; i++)
                {
                    for (int j = 0; j < num_X; j++)
                    {
                        y = Pi[1] + i * passo_Y;
                        x = Pi[0] + j * passo_X;
                        // Setting x to exactly Lx / 2 removes any rounding left by the pitch sum,
                        // so the exact test in the mirror pass below skips this hole.
                        if (simmetria.ToLower().Contains("x") && j == num_X - 1) x = Lx / 2;
                        P = new double[2] { x, y };
                        Pfori.Add(P);

                        foro_A = new clForo();
                        foro_A.d = d;
                        foro_A.Pin = new double[2] { P[0], P[1] };
                        Fori.Add(foro_A);

                    }
                }
            }

            if (simmetria.ToLower().Contains("x"))
            {
                Pi[0] = Lx;
                int num = Pfori.Count;
                for (int k = 0; k < num; k++)
                {
                    P = Pfori[k];
                    // A point counts as lying on the axis only when Lx - x equals x exactly.
                    if (Lx - P[0] == P[0]) continue;
                    P = new double[] { Lx - P[0], P[1] };
                    Pfori.Add(P);

                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.Pin = new double[2] { P[0], P[1] };
                    Fori.Add(foro_A);
                }
            }

            // Each mirrored point gets y = Ly - y. Example: with Ly 300, a hole at y 40 gets a
            // partner at 260.
            if (simmetria.ToLower().Contains("y"))
            {
                int num = Pfori.Count;
                for (int k = 0; k < num; k++)
                {
                    P = Pfori[k];
                    P = new double[] { P[0], Ly - P[1] };
                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.Pin = new double[2] { P[0], P[1] };
                    Fori.Add(foro_A);
                }
            }
        }

        /// <summary>
        /// Lays out a circular pattern centred at Pc. Foratura_circolare supplies the points about
        /// the origin with start angle alfa0, each point is moved by Pc, and the statistics come
        /// from Data_fori rather than from the points. Fori is cleared before the checks, so
        /// missing data leaves an empty list and the earlier statistics.
        /// </summary>
        public void imposta_Fori_raggiere(double[] Pc, double alfa0)
        {
            Fori.Clear();
            if (Foratura_circolare == null) return;
            if (Foratura_circolare.Data_fori == null) return;
            if (Foratura_circolare.Data_fori.Count < 1) return;
            double[] Pzero = new double[] { 0,0 };
            double xc = Pc[0];
            double yc = Pc[1];
            List<double[]> Pfori = Foratura_circolare.Get_Point_List(Pzero, alfa0);

            W = 0;
            W2 = 0;
            dmax = 0;
            alfamax = 0;
            double di = 0;

            // The centre Pc is taken as the centroid rather than averaging the points.
            PGv = new double[] { Pc[0], Pc[1] };

            // Example: Data_fori rows {100, 6} and {50, 4} give W = 600 + 200 = 800, W2 = 60000 +
            // 10000 = 70000 and dmax 100.
            foreach (double[] dati in Foratura_circolare.Data_fori)
            {
                di = dati[0];
                W += di * dati[1];
                W2 += di * di * dati[1];
                dmax = Math.Max(di, dmax);
            }

            foreach (double[]Pf in Pfori) 
            {
                // Null or short points are skipped, so numero_fori can come out smaller than the
                // point list.
                if(Pf != null && Pf.Length >= 2) 
                {
                    clForo F = new clForo();
                    F.d = d;
                    F.Pin = new double[] { Pf[0]+xc, Pf[1]+yc};
                    Fori.Add(F);
                }
            }
            numero_fori = Fori.Count;
        }
        
        /// <summary>
        /// Grid layout with explicit pitches and angles. Rows start at Pin moved by (X0, Y0) and
        /// step along alfa_file, holes step along alfa_fila, then the result is mirrored and the
        /// statistics recomputed. An a2 or a1 of 0 or below falls back to passo_trasv or
        /// passo_long, and an alfa_fila of -1 means along alfa_file. The alfa_file parameter hides
        /// the field.
        /// </summary>
        public void calcola_fori_3(double a2, double a1, double alfa_fila, double alfa_file, double X0, double Y0, double dist_simm_x, double dist_simm_Y)
        {
            if (foratura_circolare_opt >= 2)
            {
                imposta_Fori_raggiere(Pin, 0);
                return;
            }
            Fori.Clear();
            clForo foro_A = new clForo();
            double x, y;
            double[] P;
            int i;
            int j, ix_term;
            double dist, dist_file, dist_fila;
            int num_file_long_pari;

            double[] P0 = new double[2];

            double Lmax_fila = 10000;
            dist_file = 0;
            dist_fila = 0;
            // The stagger shift is half of passo_long unless scost_fila is positive.
            // sfalsamento_file picks which rows get it: dist_file goes to rows where
            // func_is_dispari(i) returns 0, dist_fila to the others.
            double scost = passo_long / 2;
            if (scost_fila > 0) scost = scost_fila;

            if (sfalsamento_file == 1) dist_file = scost;
            if (sfalsamento_file == 2) dist_fila = scost;

            // Pin itself is not changed; the translated start exists only within this call.
            double[] Pin_trasl = new double[] { Pin[0] + X0, Pin[1] + Y0, };


            if (a2 <= 0) a2 = passo_trasv;
            if (a1 <= 0) a1 = passo_long;
            if (alfa_fila == -1) alfa_fila = alfa_file;

            double dist_y_foro = 0;


            // Index of the first row past the central gap. Example: with 4 rows, rows 2 and 3 get
            // the gap.
            num_file_long_pari = numero_file_long / 2;
            if (numero_file_long > 1 && clFunctionsGen.func_is_dispari(numero_file_long) == 0 && dist_centrale_file != -1)
                dist_y_foro = dist_centrale_file;

            double dist_file_term = dist_fila;
            x = 0;
            y = 0;
            double dist_foro = 0;
            int file_uguali_tmp = file_uguali;

            // Dropping the last hole on staggered rows is cancelled when there is a single hole
            // per row, or when func_is_dispari(numero_file_long) returns 0 and there is no x
            // mirror. Note that && binds before ||.
            if (file_uguali_tmp == 0)
            {
                if (clFunctionsGen.func_is_dispari(numero_file_long) == 0 &&
                    dist_simm_x == 0 || numero_file_trasv < 2) file_uguali_tmp = 1;

            }
            
            double mult_fila = 1;

            // When rows are not perpendicular to the hole line, stepping a2 along alfa_file would
            // place them closer than a2. PP1-PP2 is parallel to the holes at a perpendicular
            // offset a2 from C1, PP3-PP4 runs along the row direction through C1, and the distance
            // from C1 to their crossing, divided by a2, gives the stretch factor. Example: a 60
            // degree difference gives 1 / sin 60 ≈ 1.155. When the cosine is below 0.05 the rows
            // count as perpendicular and the factor stays 1.
            if (Math.Abs(Math.Cos(alfa_file - alfa_fila)) > 0.05 && numero_file_long > 1)
            {
                double[] C1 = new double[2];
                clFunctionsGen.geomPolar(C1, alfa_fila, 100);

                double[] PP1 = clFunctionsGen.geomPolar(C1, alfa_fila + Math.PI / 2, a2);
                double[] PP2 = clFunctionsGen.geomPolar(PP1, alfa_fila, a2);

                double[] PP3 = clFunctionsGen.geomPolar(C1, alfa_file, 100);
                double[] PP4 = clFunctionsGen.geomPolar(C1, alfa_file, -100);

                P = clFunctionsGen.geomInters(0, PP3, PP4, PP1, PP2);

                if (P != null)
                {
                    double daD = clFunctionsGen.geomDistance(C1, P);
                    mult_fila = daD / a2;
                    // An a2 of zero gives a factor of 1; a crossing at C1 gives 0, which collapses
                    // every row onto the first.
                    if (a2 == 0) mult_fila = 1;
                    if (daD == 0) mult_fila = 0;
                }
            }


            for (i = 0; i < numero_file_long; i++)
            {
                dist_fila = dist_file_term;
                double curr_file = (clFunctionsGen.func_converti_string_to_db(i.ToString()) / 2);
                if (clFunctionsGen.func_is_dispari(i) == 0)
                    dist_fila = dist_file;

                ix_term = 0;

                // Example: 5 holes per row, sfalsamento_file 1 and file_uguali_tmp 0 give 5 holes
                // on unshifted rows and 4 on shifted ones; with file_uguali_tmp 1 every row keeps
                // 5.
                if (dist_fila > 0) ix_term = 0;
                if (dist_fila > 0 && file_uguali_tmp == 0) ix_term = 1 - file_uguali_tmp;

                // Row offset is i * a2, plus the gap from num_file_long_pari onward, with the gap
                // taking the sign of a2. Example: a2 50, gap 20 and 4 rows give offsets 0, 50, 120
                // and 170 before the stretch factor.
                dist_foro = ((double)i) * a2;
                if (i >= num_file_long_pari && dist_y_foro > 0)
                {
                    dist_foro = ((double)i) * a2 + Math.Sign(a2) * dist_y_foro;
                }
                dist_foro *= mult_fila;

                P0 = clFunctionsGen.geomPolar(Pin_trasl, alfa_file, dist_foro);
                // The stagger moves the row start along the hole direction, so a shifted row stays
                // on the same line.
                if (numero_file_long > 1 && dist_fila != 0) P0 = clFunctionsGen.geomPolar(P0, alfa_fila, dist_fila);
                for (j = 0; j < numero_file_trasv - ix_term; j++)
                {
                    dist = j * a1;
                    // Stops a row once a hole would lie more than Lmax_fila (10000 here) from the
                    // row start.
                    if (dist > Lmax_fila)
                        break;
                    P = clFunctionsGen.geomPolar(P0, alfa_fila, dist);
                    if (dx_foro != 0) P[0] += j * dx_foro;
                    if (dy_foro != 0) P[1] += j * dy_foro;

                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.numero = Fori.Count+1;
                    // Centres are rounded to two decimals before being stored and before the
                    // mirror passes read them. numero counts from 1, and fila is the row index.
                    foro_A.Pin = new double[2] { Math.Round(P[0],2), Math.Round(P[1],2) };
                    foro_A.fila = i;
                    Fori.Add(foro_A);
                    x = x + foro_A.Pin[0];
                    y = y + foro_A.Pin[1];
                }
            }

            // Mirror about x = dist_simm_x / 2: each hole gets x' = dist_simm_x - x, for example
            // 400 - 150 = 250. Only the holes present before the pass are copied, and mirrored
            // holes get no fila.
            if (dist_simm_x != 0)
            {
                ix_term = Fori.Count;
                clForo foro_base = new clForo();
                for (i = 0; i < ix_term; i++)
                {
                    foro_base =(clForo) Fori[i];
                    
                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.numero = Fori.Count + 1;
                    foro_A.Pin = new double[2] { dist_simm_x - foro_base.Pin[0], foro_base.Pin[1] };
                    Fori.Add(foro_A);
                    x = x + foro_A.Pin[0];
                    y = y + foro_A.Pin[1];
                }

            }
            // Runs after the x pass, so with both mirrors the hole count is four times the grid.
            if (dist_simm_Y != 0)
            {
                ix_term = Fori.Count;
                clForo foro_base = new clForo();
                for (i = 0; i < ix_term; i++)
                {
                    foro_base = (clForo)Fori[i];
                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.numero = Fori.Count + 1;
                    foro_A.Pin = new double[2] { foro_base.Pin[0], dist_simm_Y - foro_base.Pin[1] };
                    Fori.Add(foro_A);
                    x = x + foro_A.Pin[0];
                    y = y + foro_A.Pin[1];
                }

            }

            numero_fori = Fori.Count;
            calcola_fori_dmax_alfamax();
        }
        
        /// <summary>
        /// Grid layout using the field alfa_file. Holes step along alfa from Pin, and rows step
        /// along alfa - π/2 + alfa_file; then come the mirror passes and the statistics. An
        /// Lmax_fila of 0 means 10000. A circular pattern is laid out instead, with start angle
        /// alfa.
        /// </summary>
        public void calcola_fori(double Lmax_fila, double alfa, ref AxVDPro VD, double dist_simm_x, double dist_simm_Y)
        {
            if (foratura_circolare_opt >= 2)
            {
                imposta_Fori_raggiere(Pin, alfa);
                return;
            }
            Fori.Clear();
            clForo foro_A = new clForo();
            double x, y;
            double[] P;
            int i;
            int j, ix_term;
            double dist, dist_file, dist_fila;
            int num_file_long_pari;
            
            if (Lmax_fila == 0) Lmax_fila = 10000;
            dist_file = 0;
            dist_fila = 0;
            double scost = passo_long / 2;
            if (scost_fila > 0) scost = scost_fila;

            if (sfalsamento_file == 1) dist_file = scost;
            if (sfalsamento_file == 2) dist_fila = scost;
            double[] P0 = new double[3];

            double dist_y_foro = 0;


            num_file_long_pari = numero_file_long / 2;
            if (numero_file_long > 1 && clFunctionsGen.func_is_dispari(numero_file_long) == 0 && dist_centrale_file != -1)
                dist_y_foro = dist_centrale_file;

            double dist_file_term = dist_fila;
            x = 0;
            y = 0;
            double dist_foro = 0;
            int file_uguali_tmp = file_uguali;

            if (file_uguali_tmp == 0)
            {
                if (clFunctionsGen.func_is_dispari(numero_file_long) == 0 &&
                    dist_simm_x == 0 || numero_file_trasv < 2) file_uguali_tmp = 1;

            }

            for (i = 0; i < numero_file_long; i++)
            {
                dist_fila = dist_file_term;
                double curr_file = (clFunctionsGen.func_converti_string_to_db(i.ToString()) / 2);
                if (clFunctionsGen.func_is_dispari(i) == 0)
                    dist_fila = dist_file;

                ix_term = 0;

                if (dist_fila > 0) ix_term = 0;
                if (dist_fila > 0 && file_uguali_tmp == 0) ix_term = 1 - file_uguali_tmp;

                dist_foro = ((double)i) * passo_trasv;
                if (i >= num_file_long_pari && dist_y_foro > 0)
                {
                    dist_foro =((double) i) * passo_trasv + Math.Sign(passo_trasv)*dist_y_foro;
                }
                // Rows almost parallel to the hole line (cosine below 0.1) show a warning and
                // reset the field alfa_file to 0, which lasts beyond this call. After the reset
                // the test no longer fires, so the warning shows at most once per call.
                if (Math.Abs(Math.Cos(alfa_file)) < 0.1)
                {
                    MessageBox.Show("Attenzione! Verificare la direzione delle file di connettori\n(Contattare il servizio di assistenza tecnica)", "calcolo forature", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    alfa_file = 0;
                }
                // Dividing by the cosine keeps the perpendicular row spacing at passo_trasv.
                // Example: alfa_file 0.5236 rad (30 degrees) and passo_trasv 50 give a slanted
                // step of 57.7, whose component across the rows is 50.
                dist_foro /= Math.Cos(alfa_file);
                P0 = clFunctionsGen.geomPolar(Pin, alfa - Math.PI / 2 + alfa_file, dist_foro);
                if (numero_file_long > 1 && dist_fila != 0) P0 = clFunctionsGen.geomPolar(P0, alfa, dist_fila);
                for (j = 0; j < numero_file_trasv - ix_term; j++)
                {
                    dist = j * passo_long;
                    if (dist > Lmax_fila)
                        break;
                    P = clFunctionsGen.geomPolar(P0, alfa, dist);
                    if (dx_foro != 0) P[0] += j * dx_foro;
                    if (dy_foro != 0) P[1] += j * dy_foro;

                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.numero = Fori.Count+1;
                    foro_A.Pin = new double[2]{Math.Round(P[0],2),Math.Round(P[1],2)};
                    foro_A.fila = i;
                    Fori.Add(foro_A);
                    x = x + foro_A.Pin[0];
                    y = y + foro_A.Pin[1];
                }
            }

            // A dist_simm_x of 0 means no x mirror; otherwise the rule is x' = dist_simm_x - x,
            // applied to the holes present before the pass.
            if (dist_simm_x != 0)
            {
                ix_term = Fori.Count;
                clForo foro_base = new clForo();
                for(i = 0; i < ix_term; i++)
                {
                    foro_base = (clForo)Fori[i];
                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.numero = Fori.Count + 1;
                    foro_A.Pin = new double[2] { dist_simm_x - foro_base.Pin[0], foro_base.Pin[1] };
                    Fori.Add(foro_A);
                    x = x + foro_A.Pin[0];
                    y = y + foro_A.Pin[1];
                }

            }
            if (dist_simm_Y != 0)
            {
                ix_term = Fori.Count;
                clForo foro_base = new clForo();
                for (i = 0; i < ix_term; i++)
                {
                    foro_base = (clForo)Fori[i];

                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.numero = Fori.Count + 1;
                    foro_A.Pin = new double[2] { foro_base.Pin[0], dist_simm_Y - foro_base.Pin[1] };
                    Fori.Add(foro_A);
                    x = x + foro_A.Pin[0];
                    y = y + foro_A.Pin[1];
                }
            }

            numero_fori = Fori.Count;
            // The statistics come from the field list, passed by reference under the parameter
            // name Fori.
            calcola_fori_dmax_alfamax(ref Fori, ref VD);
        }

        /// <summary>
        /// Grid layout in which rows step along the field alfa_file itself, by i * passo_trasv /
        /// |sin(alfa_file - alfa)|, so their distance across the hole line stays passo_trasv; holes
        /// step along alfa by passo_long. Unlike calcola_fori, it applies no central gap, no
        /// dx_foro/dy_foro and no dropping of holes on staggered rows.
        /// </summary>
        public void calcola_fori_2(double Lmax_fila, double alfa, ref AxVDPro VD, double dist_simm_x, double dist_simm_Y)
        {
            if (foratura_circolare_opt >= 2)
            {
                imposta_Fori_raggiere(Pin, alfa);
                return;
            }

            Fori.Clear();
            clForo foro_A = new clForo();
            double x, y;
            double[] P;
            int i;
            int j, ix_term;
            double dist, dist_file, dist_fila;

            if (Lmax_fila == 0) Lmax_fila = 10000;
            dist_file = 0;
            dist_fila = 0;
            double scost = passo_long / 2;
            if (scost_fila > 0) scost = scost_fila;

            if (sfalsamento_file == 1) dist_file = scost;
            if (sfalsamento_file == 2) dist_fila = scost;
            double[] P0 = new double[3];


            double dist_file_term = dist_fila;
            x = 0;
            y = 0;
            for (i = 0; i < numero_file_long; i++)
            {
                dist_fila = dist_file_term;
                double curr_file = (clFunctionsGen.func_converti_string_to_db(i.ToString()) / 2);
                if (clFunctionsGen.func_is_dispari(i) == 0)
                    dist_fila = dist_file;

                ix_term = 0;
                if (dist_fila > 0) ix_term = 0;
                // Example: alfa_file - alfa of 60 degrees and passo_trasv 50 give a step of 57.7
                // along alfa_file. When the sine is below 0.1, a warning shows for each row and
                // the unscaled step is used.
                P0 = clFunctionsGen.geomPolar(Pin, alfa_file, ((double) i)*passo_trasv / Math.Abs(Math.Sin(alfa_file - alfa)));
                if (Math.Abs(Math.Sin(alfa_file - alfa)) < 0.1)
                {
                    MessageBox.Show("Attenzione! Verificare la direzione delle file di connettori\n(Contattare il servizio di assistenza tecnica)", "calcolo forature", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    P0 = clFunctionsGen.geomPolar(Pin, alfa_file, ((double)i) * passo_trasv);
                }
                
                // With more than one row, the stagger shift is applied along alfa to every row;
                // rows without a shift get a distance of 0.
                if (numero_file_long > 1) P0 = clFunctionsGen.geomPolar(P0, alfa, dist_fila);
                for (j = 0; j < numero_file_trasv - ix_term; j++)
                {
                    dist = j * passo_long;
                    if (dist > Lmax_fila)
                        break;
                    P = clFunctionsGen.geomPolar(P0, alfa, dist);

                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.numero = Fori.Count+1;
                    foro_A.Pin = new double[2]{ Math.Round(P[0],2),Math.Round(P[1],2)};
                    foro_A.fila = i;
                    Fori.Add(foro_A);
                    x = x + foro_A.Pin[0];
                    y = y + foro_A.Pin[1];
                }
            }

            if (dist_simm_x != 0)
            {
                ix_term = Fori.Count;
                clForo foro_base = new clForo();
                for (i = 0; i < ix_term; i++)
                {
                    foro_base = (clForo)Fori[i];

                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.numero = Fori.Count + 1;
                    foro_A.Pin = new double[2] { dist_simm_x - foro_base.Pin[0], foro_base.Pin[1] };
                    Fori.Add(foro_A);
                    x = x + foro_A.Pin[0];
                    y = y + foro_A.Pin[1];
                }

            }
            if (dist_simm_Y != 0)
            {
                ix_term = Fori.Count;
                for (i = 0; i < ix_term; i++)
                {
                    clForo f = Fori[i];
                    foro_A = new clForo();
                    foro_A.d = d;
                    foro_A.numero = Fori.Count + 1;
                    foro_A.Pin = new double[2] { f.Pin[0], dist_simm_Y - f.Pin[1] };
                    Fori.Add(foro_A);
                    x = x + foro_A.Pin[0];
                    y = y + foro_A.Pin[1];
                }

            }

            // numero_fori is set inside calcola_fori_dmax_alfamax.
            calcola_fori_dmax_alfamax(ref Fori, ref VD);
        }
        
        /// <summary>
        /// The list parameter hides the field; callers pass the field itself. For a grid, PGv, W
        /// and W2 are recomputed only when there is at least one hole, while dmax and alfamax
        /// always restart from 0, so an empty list keeps the old PGv, W and W2. Example: holes
        /// (0,0), (100,0), (100,50) and (0,50) give PGv (50,25), each distance 55.9, W 223.6, W2
        /// 12500 and dmax 55.9.
        /// </summary>
        public void calcola_fori_dmax_alfamax(ref List<clForo> Fori, ref AxVDPro VD)
        {
            int num = Fori.Count;
            double x = 0;
            double y = 0;
            double d = 0;

            if (foratura_circolare_opt < 2)
            {
                double dx, dy;
                foreach (clForo f in Fori)
                {
                    x += f.Pin[0];
                    y += f.Pin[1];
                }
                if (num > 0)
                {
                    PGv[0] = x / num;
                    PGv[1] = y / num;

                    W = 0;
                    W2 = 0;

                    foreach (clForo f in Fori)
                    {
                        d = clFunctionsGen.geomDistance(PGv, f.Pin);
                        W += d;
                        W2 += d * d;
                    }
                }
                dx = 0;
                dy = 0;
                dmax = 0;
                alfamax = 0;
                foreach (clForo f in Fori)
                {
                    dx = f.Pin[0] - PGv[0];
                    dy = f.Pin[1] - PGv[1];
                    d = Math.Sqrt(dx * dx + dy * dy);
                    // The strict > keeps the first of several equally distant holes, so in the
                    // four-hole example alfamax points at (0,0).
                    if (d > dmax)
                    {
                        dmax = d;
                        alfamax = clFunctionsGen.geomAngle(PGv, f.Pin);
                    }
                }
            }
            else
            {
                W = 0;
                W2 = 0;
                // For a circular pattern, PGv becomes a new copy of Pin, and W, W2 and dmax are
                // built from Data_fori rather than from the hole list.
                PGv = new double[] { Pin[0], Pin[1] };
                dmax = 0;

                foreach (double[] dati in Foratura_circolare.Data_fori)
                {
                    d = dati[0];
                    W += d * dati[1];
                    W2 += d * d * dati[1];
                    dmax = Math.Max(d, dmax);
                }
                alfamax = 0;
            }
            numero_fori = Fori.Count;
        }

        /// <summary>
        /// Computes the same statistics as the overload that takes a list, but reads the field
        /// Fori; calcola_fori_3 uses this one.
        /// </summary>
        public void calcola_fori_dmax_alfamax()
        {
            int num = Fori.Count;
            double x = 0;
            double y = 0;
            double d = 0;

            if (foratura_circolare_opt < 2)
            {
                double dx, dy;
                foreach (clForo f in Fori)
                {
                    x += f.Pin[0];
                    y += f.Pin[1];
                }
                if (num > 0)
                {
                    PGv[0] = x / num;
                    PGv[1] = y / num;

                    W = 0;
                    W2 = 0;

                    foreach (clForo f in Fori)
                    {
                        d = clFunctionsGen.geomDistance(PGv, f.Pin);
                        W += d;
                        W2 += d * d;
                    }
                }
                dx = 0;
                dy = 0;
                dmax = 0;
                alfamax = 0;
                foreach (clForo f in Fori)
                {
                    dx = f.Pin[0] - PGv[0];
                    dy = f.Pin[1] - PGv[1];
                    // Example: with a single hole, PGv equals its centre, so W, W2 and dmax are 0
                    // and alfamax stays 0.
                    d = Math.Sqrt(dx * dx + dy * dy);
                    if (d > dmax)
                    {
                        dmax = d;
                        alfamax = clFunctionsGen.geomAngle(PGv, f.Pin);
                    }
                }
            }
            else
            {
                W = 0;
                W2 = 0;
                PGv = new double[] { Pin[0], Pin[1] };
                dmax = 0;

                foreach (double[] dati in Foratura_circolare.Data_fori)
                {
                    d = dati[0];
                    W += d * dati[1];
                    W2 += d * d * dati[1];
                    dmax = Math.Max(d, dmax);
                }
                alfamax = 0;
            }
            numero_fori = Fori.Count;
        }
        
        /// <summary>
        /// Appends the holes of another pattern, each moved by (dx, dy) and rotated by Rot about
        /// Prot. With clear_fori, this list is emptied first, even when the source is null or
        /// empty. Hole numbers continue from the current count.
        /// </summary>
        public void copia_fori(clForatura foratura_orig, bool clear_fori,  double dx, double dy, double Rot, double[] Prot, int ordTransf)
        {
            if (clear_fori)
                Fori.Clear();

            if (foratura_orig == null) return;
            if (foratura_orig.Fori.Count == 0)
            {
                return;
            }

            
            // d and gioco are taken over only when the source has holes, and each copied hole
            // keeps its own diameter.
            d = foratura_orig.d;
            gioco = foratura_orig.gioco;
            foreach (clForo f in foratura_orig.Fori)
            {
                double[] P = new double[] { f.Pin[0], f.Pin[1] };
                // The rotation is about the pivot Prot. With ordTransf 1 and a rotation, the point
                // is rotated and then moved by (dx, dy).
                if (ordTransf == 1 && Prot != null && Rot != 0)
                {
                    P = clFunctionsGen.geomPoint2D_rotated(P, Prot, Rot);
                    P = new double[] { P[0] + dx, P[1] + dy };
                }
                // Without a pivot, or with no rotation, the point is only translated, whatever
                // ordTransf says.
                if (ordTransf == 0 || Prot == null || Rot == 0)
                {
                    P = new double[] { f.Pin[0] + dx, f.Pin[1] + dy };
                }
                // With ordTransf 0, the translated point is then rotated about Prot, so the pivot
                // does not move with the holes.
                if (ordTransf == 0 && Prot != null && Rot != 0)
                {
                    P = clFunctionsGen.geomPoint2D_rotated(P, Prot, Rot);
                }
                clForo foro = new clForo();
                foro.d = f.d;
                foro.Pin = P;
                Fori.Add(foro);
                // numero is set after Add, which gives numbers counting from 1 in list order.
                foro.numero = Fori.Count;
            }
        }

        #region Xml Read Write

        /// <summary>
        /// Writes one "foratura" element: scalars as attributes formatted with ToString, two-value
        /// arrays as "a|b", then the "Parametri" and "Fori" children and the circular pattern's own
        /// node. The "Fori" child is always present but is filled only when fori_salva is 1. Pin is
        /// written with its first two values only.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode fN = xDoc.CreateElement("foratura");
            ((XmlElement)fN).SetAttribute("numero", numero.ToString());
            ((XmlElement)fN).SetAttribute("nome", nome);
            ((XmlElement)fN).SetAttribute("d", d.ToString());
            ((XmlElement)fN).SetAttribute("gioco", gioco.ToString());
            ((XmlElement)fN).SetAttribute("esiste", esiste.ToString());
            ((XmlElement)fN).SetAttribute("connettore_numero", connettore_numero.ToString());
            ((XmlElement)fN).SetAttribute("numero_fori", numero_fori.ToString());
            ((XmlElement)fN).SetAttribute("numero_file_trasv", numero_file_trasv.ToString());
            ((XmlElement)fN).SetAttribute("numero_file_long", numero_file_long.ToString());
            ((XmlElement)fN).SetAttribute("sfalsamento_file", sfalsamento_file.ToString());
            ((XmlElement)fN).SetAttribute("file_uguali", file_uguali.ToString());
            ((XmlElement)fN).SetAttribute("simmetrica", simmetrica[0].ToString()+"|"+simmetrica[1].ToString());
            
            ((XmlElement)fN).SetAttribute("passo_long", passo_long.ToString());
            ((XmlElement)fN).SetAttribute("passo_trasv", passo_trasv.ToString());

            ((XmlElement)fN).SetAttribute("angolo_x", angolo_x.ToString());
            ((XmlElement)fN).SetAttribute("angolo_xy", angolo_xy.ToString());

            ((XmlElement)fN).SetAttribute("piastra_a_long", piastra_a_long[0].ToString() + "|" + piastra_a_long[1].ToString()); 
            ((XmlElement)fN).SetAttribute("piastra_a_trasv", piastra_a_trasv[0].ToString() + "|" + piastra_a_trasv[1].ToString());
            ((XmlElement)fN).SetAttribute("piastra_p_compr_long", piastra_p_compr_long[0].ToString() + "|" + piastra_p_compr_long[1].ToString());
            ((XmlElement)fN).SetAttribute("piastra_p_compr_trasv", piastra_p_compr_trasv[0].ToString() + "|" + piastra_p_compr_trasv[1].ToString());
            ((XmlElement)fN).SetAttribute("piastra_p_traz_long", piastra_p_traz_long[0].ToString() + "|" + piastra_p_traz_long[1].ToString());
            ((XmlElement)fN).SetAttribute("piastra_p_traz_trasv", piastra_p_traz_trasv[0].ToString() + "|" + piastra_p_traz_trasv[1].ToString());
            
            ((XmlElement)fN).SetAttribute("dist_lato_long", dist_lato_long.ToString());
            ((XmlElement)fN).SetAttribute("dist_lato_trasv", dist_lato_trasv.ToString());
            ((XmlElement)fN).SetAttribute("distcf", dist_centrale_file.ToString());

            // parNode is reused for each child element once the previous one is attached.
            XmlNode parNode = xDoc.CreateElement("Parametri");
            fN.AppendChild(parNode);

            foreach (clParametro p in Parametri)
            {
                parNode.AppendChild(p.xml_write(ref xDoc));
            }

            ((XmlElement)fN).SetAttribute("Pin", Pin[0].ToString() + "|" + Pin[1].ToString());
            ((XmlElement)fN).SetAttribute("PGv", PGv[0].ToString() + "|" + PGv[1].ToString());



            parNode = xDoc.CreateElement("Fori");
            fN.AppendChild(parNode);
            if (fori_salva == 1)
            {
                foreach (clForo f in Fori)
                {
                    parNode.AppendChild(f.xml_write(ref xDoc));
                }
            }

            ((XmlElement)fN).SetAttribute("foratura_circolare_opt", foratura_circolare_opt.ToString());
            // The circular node is written even when foratura_circolare_opt is below 2, so its
            // data are saved either way.
            if (Foratura_circolare != null)
            {
                parNode = Foratura_circolare.xml_write(ref xDoc);
                fN.AppendChild(parNode);
            }

            return fN;
        }

        /// <summary>
        /// Reads back what xml_write produces. Each attribute is optional: a missing one leaves the
        /// field as it was, and a failed conversion shows a message numbered by n_opt, after which
        /// reading goes on. Fori is always cleared and rebuilt, Parametri is merged by tag, and
        /// Foratura_circolare is replaced only when its node exists.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            int n_opt = 0;
            string str = "";
            n_opt = 0;
            // n_opt is raised before each field, so 1 in a message means numero, 2 nome, 3 d, and
            // so on.
            n_opt++;
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                try
                {
                    nome = xN.Attributes.GetNamedItem("nome").Value;
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("d") != null)
            {
                try
                {
                    d = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("d").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("gioco") != null)
            {
                try
                {
                    gioco = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gioco").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("esiste") != null)
            {
                try
                {
                    esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("connettore_numero") != null)
            {
                try
                {
                    connettore_numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("connettore_numero").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("numero_fori") != null)
            {
                try
                {
                    numero_fori = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero_fori").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("numero_file_trasv") != null)
            {
                try
                {
                    numero_file_trasv = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero_file_trasv").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("file_uguali") != null)
            {
                try
                {
                    file_uguali = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("file_uguali").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("numero_file_long") != null)
            {
                try
                {
                    numero_file_long = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero_file_long").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("sfalsamento_file") != null)
            {
                try
                {
                    sfalsamento_file = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("sfalsamento_file").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }

            n_opt++;
            if (xN.Attributes.GetNamedItem("simmetrica") != null)
            {
                try
                {
                    str = xN.Attributes.GetNamedItem("simmetrica").Value;
                    // A value without '|' makes the second index fail. The catch reports it, but
                    // [0] has already been set by then.
                    simmetrica[0] = clFunctionsGen.func_converti_string_to_int(str.Split('|')[0]);
                    simmetrica[1] = clFunctionsGen.func_converti_string_to_int(str.Split('|')[1]);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }

            n_opt++;
            if (xN.Attributes.GetNamedItem("passo_long") != null)
            {
                try
                {
                    passo_long = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("passo_long").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("passo_trasv") != null)
            {
                try
                {
                    passo_trasv = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("passo_trasv").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }

            n_opt++;
            if (xN.Attributes.GetNamedItem("angolo_x") != null)
            {
                try
                {
                    angolo_x = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolo_x").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }

            n_opt++;
            if (xN.Attributes.GetNamedItem("angolo_xy") != null)
            {
                try
                {
                    angolo_xy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("angolo_xy").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }

            n_opt++;
            if (xN.Attributes.GetNamedItem("piastra_a_long") != null)
            {
                try
                {
                    str = xN.Attributes.GetNamedItem("piastra_a_long").Value;
                    piastra_a_long[0] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[0]);
                    piastra_a_long[1] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[1]);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("piastra_a_trasv") != null)
            {
                try
                {
                    str = xN.Attributes.GetNamedItem("piastra_a_trasv").Value;
                    piastra_a_trasv[0] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[0]);
                    piastra_a_trasv[1] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[1]);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("piastra_p_compr_long") != null)
            {
                try
                {
                    str = xN.Attributes.GetNamedItem("piastra_p_compr_long").Value;
                    piastra_p_compr_long[0] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[0]);
                    piastra_p_compr_long[1] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[1]);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("piastra_p_compr_trasv") != null)
            {
                try
                {
                    str = xN.Attributes.GetNamedItem("piastra_p_compr_trasv").Value;
                    piastra_p_compr_trasv[0] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[0]);
                    piastra_p_compr_trasv[1] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[1]);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("piastra_p_traz_long") != null)
            {
                try
                {
                    str = xN.Attributes.GetNamedItem("piastra_p_traz_long").Value;
                    piastra_p_traz_long[0] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[0]);
                    piastra_p_traz_long[1] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[1]);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("piastra_p_traz_trasv") != null)
            {
                try
                {
                    str = xN.Attributes.GetNamedItem("piastra_p_traz_trasv").Value;
                    piastra_p_traz_trasv[0] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[0]);
                    piastra_p_traz_trasv[1] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[1]);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("dist_lato_long") != null)
            {
                try
                {
                    dist_lato_long = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_lato_long").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("dist_lato_trasv") != null)
            {
                try
                {
                    dist_lato_trasv = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_lato_trasv").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;

            if (xN.Attributes.GetNamedItem("distcf") != null)
            {
                try
                {
                    // Unlike the other attributes, a failing "distcf" is ignored silently and the
                    // field keeps its value.
                    dist_centrale_file = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("distcf").Value);
                }
                catch(Exception)
                {

                }
            }

            n_opt++;

            clParametro p = null;

            foreach (XmlNode xNodeParag in xN.SelectNodes("Parametri/parametro"))
            {
                str = "";
                if (xNodeParag.Attributes.GetNamedItem("tag") != null)
                    str = xNodeParag.Attributes.GetNamedItem("tag").Value;

                // An existing parameter with the same tag is updated in place; otherwise a new one
                // is appended. Parameters absent from the XML remain in the list.
                p = Parametri.Find(delegate(clParametro pp) { return pp.tag == str; });
                if (p == null)
                {
                    p = new clParametro();
                    Parametri.Add(p);
                }
                p.xml_read(xNodeParag);
            }

            n_opt++;
            if (xN.Attributes.GetNamedItem("Pin") != null)
            {
                try
                {
                    str = xN.Attributes.GetNamedItem("Pin").Value;
                    Pin[0] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[0]);
                    Pin[1] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[1]);
                    // The third Pin value is optional; its absence, or a two-slot Pin, is
                    // swallowed here without a message.
                    try
                    {
                        Pin[2] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[2]);
                    }
                    catch
                    {
                    }
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;

            if (xN.Attributes.GetNamedItem("PGv") != null)
            {
                try
                {
                    str = xN.Attributes.GetNamedItem("PGv").Value;
                    PGv[0] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[0]);
                    PGv[1] = clFunctionsGen.func_converti_string_to_db(str.Split('|')[1]);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;
            if (xN.Attributes.GetNamedItem("W") != null)
            {
                try
                {
                    // W, W2, dmax and alfamax are restored only when their attributes exist;
                    // otherwise the earlier values remain until a layout method recomputes them.
                    W = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("W").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }

            n_opt++;
            if (xN.Attributes.GetNamedItem("W2") != null)
            {
                try
                {
                    W2 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("W2").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }

            n_opt++;
            if (xN.Attributes.GetNamedItem("dmax") != null)
            {
                try
                {
                    dmax = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dmax").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }

            n_opt++;
            if (xN.Attributes.GetNamedItem("alfamax") != null)
            {
                try
                {
                    alfamax = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("alfamax").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }
            n_opt++;

            clForo fN = null;
            // Fori is cleared even when the node has no "Fori" child, and each hole is added to
            // the list before it reads its node.
            Fori.Clear();
            foreach (XmlNode xNodeFN in xN.SelectNodes("Fori/foro"))
            {
                fN = new clForo();
                Fori.Add(fN);
                fN.xml_read(xNodeFN);
                
            }

            if (xN.Attributes.GetNamedItem("foratura_circolare_opt") != null)
            {
                try
                {
                    foratura_circolare_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("foratura_circolare_opt").Value);
                }
                catch (Exception ez)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + n_opt.ToString() + "\n" + ez.Message);
                }
            }

            n_opt++;
            // Looks only for a direct child node. When it is absent, the previous circular data
            // remain.
            XmlNode xForaturaCircolare = xN.SelectSingleNode("ForaturaCircolare");
            if (xForaturaCircolare != null)
            {
                Foratura_circolare = new clForaturaCircolare();
                Foratura_circolare.xml_read(xForaturaCircolare);
            }

        }

        #endregion

        /// <summary>Number of holes: those laid out, else rows times columns.</summary>
        public int numero_fori_totali { get { return Fori.Count > 0 ? Fori.Count : numero_file_long * numero_file_trasv; } }

        /// <summary>
        /// How much the holes must move inward to keep 1.2 d from the edges of an h x b plate
        /// (EC3 Table 3.3); 0 when every hole keeps it.
        /// </summary>
        public double delta_distanza_dal_bordo(double h, double b)
        {
            // Uses 1.2 times the current d, which already includes gioco when set by the copy
            // methods. x is measured against b and y against h, with the plate corner at the
            // origin. Example: d 18 gives 21.6, and a hole at (15, 40) on a plate with h 200 and b
            // 100 has e 15, so delta is 6.6.
            double dmin = 1.2 * d, delta = 0;
            foreach (clForo fo in Fori)
            {
                // e is the smallest of the four edge distances. delta keeps the largest shortfall
                // over all holes, and an empty Fori gives 0.
                double e = Math.Min(Math.Min(fo.Pin[0], b - fo.Pin[0]), Math.Min(fo.Pin[1], h - fo.Pin[1]));
                delta = Math.Max(delta, dmin - e);
            }
            return delta;
        }
    }
}
