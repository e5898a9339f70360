/*
 * Colors each wall of the platform-frame structure by the size of one chosen internal force, and
 * draws a legend bitmap that maps the color palette to force values. The method first settles
 * which load condition or combination and which force type to show, falling back on the stored
 * VisSoll_* selection when the arguments are left at their defaults. A first pass over the
 * eligible walls finds one global minimum and maximum of that force. The legend is then drawn from
 * that range. A second pass picks, for each segment of each wall, the value with the largest
 * magnitude and turns it into a palette index against the same range. View commands are sent to
 * VD1 at the end, even after an error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
    #region "funzioni x calcolo sollecitazioni"
        /// <summary>
        /// tipo_cond_comb chooses load conditions (0) or load combinations (1). num_cond_comb
        /// chooses one numbered entry, or 0 for the envelope over all of them. tipo_soll names the
        /// force type; the scans compare it case-insensitively through ToUpper. The defaults -1 and
        /// "" mean "take the current VisSoll_* selection". Nothing is returned: the results go to
        /// VD1, pictureBox1 and RTB_verifica.
        /// </summary>
        private void visualizza_sollecitazioni_struttura_LH_PF(int tipo_cond_comb = -1, int num_cond_comb = -1, string tipo_soll = "")
        {
            // The forces are read from the in-memory Sollecitazioni lists of each wall, but this
            // existence check on fileXML_DatiCalcolo is the only gate. When the file is absent the
            // method shows a message and returns before clearing or redrawing anything.
            if (!File.Exists(fileXML_DatiCalcolo))
            {
                MessageBox.Show("Struttura non calcolata");
                return;
            }
            // These are placeholders for the legend scale. Both are overwritten with the global
            // extremes found by the first pass just before the legend rows are drawn.
            double minValue = 0;  //minimo della scala di colori
            double maxValue = 999;  // massimo della scala di colori
            clParete_PlatformFrame parete = null;
            string percorso = "";

            // The palette has 13 entries written as "(r,g,b)" text. Index 0 paints the lowest band
            // of the range and the last index paints the highest. The legend and the wall coloring
            // both parse these strings, so each entry must keep the three numbers inside
            // parentheses. Adding or removing entries changes both the number of legend rows and
            // the number of bands the range is cut into.
            List<string> colors = new List<string>
            {
                "(228,189,175)",
                "(205,131,105)",
                "(204,0,0)",
                "(255,0,0)",
                "(255,132,9)",
                "(255,255,0)",
                "(51,153,51)",
                "(51,204,102)",
                "(102,255,153)",
                "(153,255,255)",
                "(51,153,255)",
                "(51,51,255)",
                "(0,0,153)"
            };

            //count of available colors
            int color_count = colors.Count;

            // max_object is reused for three counts in turn: the segments of the current wall in
            // the first pass, then the legend rows, then the segments of each wall again in the
            // coloring pass.
            int max_object = 0;
            int i;
            double value = 0;
            // This exact value marks an extreme as not yet set. Each scan branch tests for it with
            // == and seeds the extreme with the first value it reads.
            double maxvalore = -1.1111111111111e+010;
            double minvalore = -1.1111111111111e+010;
            string unit_soll = "";
            // moltiplicatore divides every legend label. It is set after the first pass from the
            // force type, so the scans themselves work on the raw stored values.
            double moltiplicatore = 1;


            // clear_VD1 runs before the selection checks below. An early return for a missing
            // condition or combination therefore still comes after this call, and no coloring
            // follows it.
            clear_VD1();
            // A type outside 0..1, including the default -1, takes the stored VisSoll_cond_comb.
            // Example: a call with 5 while the stored mode is 1 shows combinations.
            if ((tipo_cond_comb < 0) | (tipo_cond_comb > 1))
            {
                tipo_cond_comb = VisSoll_cond_comb;
            }
            // A negative number takes the stored VisSoll_comb_num. If that is negative too, the
            // next check turns it into 0, which selects the envelope over every condition or
            // combination.
            if ((num_cond_comb < 0))
            {
                num_cond_comb = VisSoll_comb_num;
            }
            if ((num_cond_comb < 0))
            {
                num_cond_comb = 0;
            }
            // A specific load condition must be found in Condizioni_Carico. If
            // func_find_condizione returns null, the method ends silently with no legend and no
            // coloring.
            if ((tipo_cond_comb == 0) & (num_cond_comb > 0))
            {
                if (clFunctionsGen.func_find_condizione("", num_cond_comb, ref struttura_platformframe.Condizioni_Carico) == null)
                {
                    return;
                }
            }
	
            // The inner if is the whole body of the outer one. The combination lookup therefore
            // runs only in combination mode with a positive number, and the braces below belong to
            // the inner if. A null result ends the method, as for conditions.
            if ((tipo_cond_comb == 1) & (num_cond_comb > 0))  
                if (clFunctionsGen.func_find_combinazione("", num_cond_comb, ref struttura_platformframe.Combinazioni_Carico) == null)
            {
                return;
            }

            // An empty force type takes the entry of VisSoll_tipi_soll at index VisSoll_tipo_soll.
            // From here on, every branch below compares against this string.
            if ((tipo_soll == ""))
            {
                tipo_soll = VisSoll_tipi_soll[VisSoll_tipo_soll];
            }
            // The text box is emptied and given only a heading. No per-wall text is added in this
            // method.
            RTB_verifica.Text = "";
            RTB_verifica.Text += "VISUALIZZAZIONE SOLLECITAZIONI CALCOLO\n";
       
            // An exception anywhere inside this try stops both passes and shows a message. Control
            // then falls through to the view commands after the catch, so the view is still
            // updated.
            try
            {
                string expression = null, stringa = null;
                int iu = 0, iu1 = 0;
                Size dim_disegno;
                Bitmap image;
                Brush fill_brush;
                Pen pen1;
                Font font1;
                double x, y, altezza_riquadro;
                // Both extremes start unset once, before the wall loop, and are not reset per
                // wall. The result is a single range across the whole structure.
                maxvalore = -1.1111111111111e+010;
                minvalore = -1.1111111111111e+010;
                // In the first pass, every eligible wall and every matching load case widens the
                // one pair of extremes. The legend and the coloring pass share the range found
                // here.
                foreach (clParete_PlatformFrame parete_loopVariable in struttura_platformframe.Pareti)
                {
                    parete = parete_loopVariable;
                    if ((parete != null))
                    {
                        // When the one-floor toggle is checked, only walls on piano_attivo count.
                        // The coloring pass repeats the same filter, so both passes see the same
                        // set of walls.
                        if (((tsb_strutturaPF_VD2_3D_1piano.Checked == false) || (parete.piano == struttura_platformframe.piano_attivo)))
                        {
                            // Walls tagged "trave" are skipped in both passes, so they never
                            // affect the range and are never colored.
                            if (!((parete.tag == "trave")))
                            {
                                // Walls whose num_archivio_std is -1 are skipped here and in the
                                // coloring pass as well.
                                if (parete.num_archivio_std != -1)
                                {
                                    // Each force array read below is indexed from 0 to max_object
                                    // - 1. Each array must therefore hold at least as many entries
                                    // as Arr_Lx has rows, apart from the V fallback in the
                                    // combination envelope.
                                    max_object = parete.Arr_Lx.GetLength(0);
                                    // After the fallback above this test passes unless the stored
                                    // type entry is itself empty. In that case the wall adds
                                    // nothing to the range.
                                    if (tipo_soll != "")
                                    {
                                        // Envelope over load conditions: every entry of
                                        // Sollecitazioni_condizione contributes. The range
                                        // therefore spans all conditions together rather than any
                                        // single one.
                                        if ((num_cond_comb == 0) && (tipo_cond_comb == 0))
                                        {
                                            //calcolo i massimi valori delle sollecitazioni min e max per le condizioni di calcolo
                                            foreach (clSollecitazione s in parete.Sollecitazioni_condizione)
                                            {
                                                for (i = 0; i < max_object; i++)
                                                {
                                                    // Shear V is taken as an absolute value, so its
                                                    // range never drops below zero. Example: readings of
                                                    // -12 and 7 give a range of 7..12.
                                                    if ((tipo_soll.ToUpper() == "V"))
                                                    {
                                                        value = Math.Abs(s.V[i]);
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    // N keeps its sign, so its range can run from
                                                    // negative to positive.
                                                    if ((tipo_soll.ToUpper() == "N"))
                                                    {
                                                        value = s.N[i];
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, s.N[i]);
                                                        minvalore = Math.Min(minvalore, s.N[i]);
                                                    }
                                                    // Only positive Ni counts here, and negatives enter
                                                    // as 0. Example: Ni of -5 and 3 gives a range of
                                                    // 0..3.
                                                    if ((tipo_soll.ToUpper() == "N,TRAZ"))
                                                    {
                                                        value = Math.Max(0, s.Ni[i]);
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    // Ni keeps its sign here, unlike the two clamped
                                                    // variants of the same array.
                                                    if ((tipo_soll.ToUpper() == "NI"))
                                                    {
                                                        value = s.Ni[i];
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    // This reads Ni exactly like the "N,TRAZ" branch
                                                    // above: negative values enter as 0.
                                                    if ((tipo_soll.ToUpper() == "N EXTR,TRAZ"))
                                                    {
                                                        value = Math.Max(0, s.Ni[i]);
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    // Only negative Ni counts here, and positives enter
                                                    // as 0. Example: Ni of -5 and 3 gives a range of
                                                    // -5..0.
                                                    if ((tipo_soll.ToUpper() == "N EXTR,COMPR"))
                                                    {
                                                        value = Math.Min(0, s.Ni[i]);
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    // Nf is read with its sign, one value per segment.
                                                    if ((tipo_soll.ToUpper() == "NF"))
                                                    {
                                                        value = s.Nf[i];
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    // The moment is N times e. The first seen value
                                                    // seeds both extremes with N*e and the next ones
                                                    // widen them. Example: with N = 10 and e = 0.2,
                                                    // the extremes start at 2.
                                                    if ((tipo_soll.ToUpper() == "M"))
                                                    {
                                                        value = s.e[i];
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = s.N[i] * value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = s.N[i] * value;
                                                        maxvalore = Math.Max(maxvalore, s.N[i] * value);
                                                        minvalore = Math.Min(minvalore, s.N[i] * value);
                                                    }
                                                    // Vort is read once per load case from index 0. The
                                                    // break leaves the segment loop after that single
                                                    // read, so each case adds one value however many
                                                    // segments the wall has.
                                                    if ((tipo_soll.ToUpper() == "VORT"))
                                                    {
                                                        value = s.Vort[0];
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                        break;
                                                    }
                                                }
                                            }
                                            // If nothing has been read yet, the unset marker
                                            // becomes 0. After this, a later wall's first value is
                                            // only compared against 0 rather than seeding the
                                            // extremes, so 0 stays inside the range.
                                            if ((maxvalore == -1.1111111111111e+010))
                                            {
                                                maxvalore = 0;
                                            }
                                            if ((minvalore == -1.1111111111111e+010))
                                            {
                                                minvalore = 0;
                                            }
                                        }
                                        // Envelope over load combinations: every entry of
                                        // Sollecitazioni_combinate widens the range.
                                        if ((num_cond_comb == 0) && (tipo_cond_comb == 1))
                                        {
                                            //calcolo i massimi valori delle sollecitazioni min e max per le combinazioni di carico
                                            foreach (clSollecitazione s in parete.Sollecitazioni_combinate)
                                            {
                                                // The loop runs over the current wall's segment
                                                // count, whatever the length of each combination's
                                                // arrays.
                                                for (i = 0; i < max_object; i++)
                                                {
                                                    if ((tipo_soll.ToUpper() == "V"))
                                                    {
                                                        // For combinations, a V array shorter than the
                                                        // segment count falls back to its first entry.
                                                        // Example: with three segments and V holding one
                                                        // value, all three read V[0]. The other arrays have
                                                        // no such fallback.
                                                        if ((s.V.Length > i))
                                                        {
                                                            value = Math.Abs(s.V[i]);
                                                        }
                                                        else
                                                        {
                                                            value = Math.Abs(s.V[0]);
                                                        }
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    if ((tipo_soll.ToUpper() == "N"))
                                                    {
                                                        value = s.N[i];
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, s.N[i]);
                                                        minvalore = Math.Min(minvalore, s.N[i]);
                                                    }
                                                    if ((tipo_soll.ToUpper() == "N,TRAZ"))
                                                    {
                                                        value = Math.Max(0, s.Ni[i]);
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    if ((tipo_soll.ToUpper() == "NI"))
                                                    {
                                                        value = s.Ni[i];
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    if ((tipo_soll.ToUpper() == "N EXTR,TRAZ"))
                                                    {
                                                        value = Math.Max(0, s.Ni[i]);
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    if ((tipo_soll.ToUpper() == "N EXTR,COMPR"))
                                                    {
                                                        value = Math.Min(0, s.Ni[i]);
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    if ((tipo_soll.ToUpper() == "NF"))
                                                    {
                                                        value = s.Nf[i];
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                    }
                                                    if ((tipo_soll.ToUpper() == "M"))
                                                    {
                                                        value = s.e[i];
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = s.N[i] * value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = s.N[i] * value;
                                                        maxvalore = Math.Max(maxvalore, s.N[i] * value);
                                                        minvalore = Math.Min(minvalore, s.N[i] * value);
                                                    }
                                                    if ((tipo_soll.ToUpper() == "VORT"))
                                                    {
                                                        value = s.Vort[0];
                                                        if (maxvalore == -1.1111111111111e+010)
                                                            maxvalore = value;
                                                        if (minvalore == -1.1111111111111e+010)
                                                            minvalore = value;
                                                        maxvalore = Math.Max(maxvalore, value);
                                                        minvalore = Math.Min(minvalore, value);
                                                        break;
                                                    }
                                                }
                                            }
                                            if ((maxvalore == -1.1111111111111e+010))
                                            {
                                                maxvalore = 0;
                                            }
                                            if ((minvalore == -1.1111111111111e+010))
                                            {
                                                minvalore = 0;
                                            }
                                        }
                                        // One load condition: only the entry whose numero equals
                                        // num_cond_comb is read. The match is by number, not by
                                        // position in the list.
                                        if ((num_cond_comb > 0) && (tipo_cond_comb == 0))
                                        {
                                            // calcolo i massimi valori delle sollecitazioni min e max per le condizioni di carico specifica richiesta
                                            foreach (clSollecitazione s in parete.Sollecitazioni_condizione)
                                            {
                                                if ((s.numero == num_cond_comb) && (s != null))  //se la numerazione e l'ordine della lista non coincidono posso avere aggangio errato neller verifiche successive
                                                {
                                                    for (i = 0; i < max_object; i++)
                                                    {
                                                        if ((tipo_soll.ToUpper() == "V"))
                                                        {
                                                            value = Math.Abs(s.V[i]);
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "N"))
                                                        {
                                                            value = s.N[i];
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, s.N[i]);
                                                            minvalore = Math.Min(minvalore, s.N[i]);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "N,TRAZ"))
                                                        {
                                                            value = Math.Max(0, s.Ni[i]);
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "NI"))
                                                        {
                                                            value = s.Ni[i];
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "N EXTR,TRAZ"))
                                                        {
                                                            value = Math.Max(0, s.Ni[i]);
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "N EXTR,COMPR"))
                                                        {
                                                            value = Math.Min(0, s.Ni[i]);
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "NF"))
                                                        {
                                                            value = s.Nf[i];
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "M"))
                                                        {
                                                            value = s.e[i];
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = s.N[i] * value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = s.N[i] * value;
                                                            maxvalore = Math.Max(maxvalore, s.N[i] * value);
                                                            minvalore = Math.Min(minvalore, s.N[i] * value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "VORT"))
                                                        {
                                                            value = s.Vort[0];
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                            break;
                                                        }
                                                    }
                                                    // Only the first entry with a matching number is
                                                    // read, because this break leaves the foreach. If no
                                                    // entry matches, the extremes stay unset for this
                                                    // wall and are zeroed below.
                                                    break;
                                                }
                                            }
                                            if ((maxvalore == -1.1111111111111e+010))
                                            {
                                                maxvalore = 0;
                                            }
                                            if ((minvalore == -1.1111111111111e+010))
                                            {
                                                minvalore = 0;
                                            }
                                        }
                                        // One load combination, read by the same first-match rule
                                        // as a single condition, but from
                                        // Sollecitazioni_combinate.
                                        if ((num_cond_comb > 0) && (tipo_cond_comb == 1))
                                        {
                                            // calcolo i massimi valori delle sollecitazioni min e max per le COMBINAZIONI di carico specifica richiesta
                                            foreach (clSollecitazione s in parete.Sollecitazioni_combinate)
                                            {
                                                if ((s.numero == num_cond_comb) && (s != null))  //se la numerazione e l'ordine della lista non coincidono posso avere aggangio errato neller verifiche successive
                                                {
                                                    for (i = 0; i < max_object; i++)
                                                    {
                                                        if ((tipo_soll.ToUpper() == "V"))
                                                        {
                                                            value = Math.Abs(s.V[i]);
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "N"))
                                                        {
                                                            value = s.N[i];
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, s.N[i]);
                                                            minvalore = Math.Min(minvalore, s.N[i]);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "N,TRAZ"))
                                                        {
                                                            value = Math.Max(0, s.Ni[i]);
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "NI"))
                                                        {
                                                            value = s.Ni[i];
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "N EXTR,TRAZ"))
                                                        {
                                                            value = Math.Max(0, s.Ni[i]);
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "N EXTR,COMPR"))
                                                        {
                                                            value = Math.Min(0, s.Ni[i]);
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "NF"))
                                                        {
                                                            value = s.Nf[i];
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "M"))
                                                        {
                                                            value = s.e[i];
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = s.N[i] * value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = s.N[i] * value;
                                                            maxvalore = Math.Max(maxvalore, s.N[i] * value);
                                                            minvalore = Math.Min(minvalore, s.N[i] * value);
                                                        }
                                                        if ((tipo_soll.ToUpper() == "VORT"))
                                                        {
                                                            value = s.Vort[0];
                                                            if (maxvalore == -1.1111111111111e+010)
                                                                maxvalore = value;
                                                            if (minvalore == -1.1111111111111e+010)
                                                                minvalore = value;
                                                            maxvalore = Math.Max(maxvalore, value);
                                                            minvalore = Math.Min(minvalore, value);
                                                            break;
                                                        }
                                                    }
                                                    // The first matching combination ends the search.
                                                    // Later entries with the same number are ignored.
                                                    break;
                                                }
                                            }
                                            // The same zeroing of unset extremes applies as in the
                                            // other three branches.
                                            if ((maxvalore == -1.1111111111111e+010))
                                            {
                                                maxvalore = 0;
                                            }
                                            if ((minvalore == -1.1111111111111e+010))
                                            {
                                                minvalore = 0;
                                            }
                                        }
                                    }
                                }
                            
                            }
                        }
                       
                    }
                   
                }

                // Legend labels are divided by moltiplicatore. It is 1000 with the unit kN by
                // default, 1,000,000 with kNm for "M", and 1 with N/m2 for "Vort". These two tests
                // are case-sensitive, so only these exact spellings change the unit. Example: a
                // value of 45000 under "N" is labelled 45 kN.
                value = 1000;
                unit_soll = "kN";
                if (tipo_soll == "M")
                {
                    value = value * 1000;
                    unit_soll = "kNm";
                }
                if (tipo_soll=="Vort")
                {
                    value = 1;
                    unit_soll = "N/m2";
                }

                moltiplicatore = value;
                // The legend box is shown before drawing and stays visible even if drawing fails.
                pictureBox1.Visible = true;
                {
                    //prendo il numero di elementi della color map 
                    max_object = 8;
                    pictureBox1.Image = null;

                    // The legend file name is built from the stored VisSoll_* selection, not from
                    // the method's parameters. Example: stored type "N", condition mode 0 and
                    // number 0 give img_leg_0_N_cond_0.bmp under DirTmp. A stored mode other than
                    // 0 or 1 adds neither "cond" nor "comb".
                    stringa = "img_leg_0_";
                    stringa += VisSoll_tipi_soll[VisSoll_tipo_soll] + "_";
                    if (VisSoll_cond_comb == 0)
                        stringa += "cond";
                    if (VisSoll_cond_comb == 1)
                        stringa += "comb";
                    stringa += "_" + VisSoll_comb_num.ToString() + ".bmp";
                    percorso = Path.Combine(DirTmp, stringa);

                    //creo la tabella nel disegno 
                    max_object = colors.Count;
                    {
                        {
                            {
                            
                                // Legend drawing has its own try. A failure here shows a message,
                                // and the coloring pass still runs.
                                try
                                {
                                    //define picturebox width and height
                                    iu = (colors.Count + 1) * 31;
                                    // The width follows PG1's parent, with 160 pixels as a floor.
                                    // The height, set just above, is (palette size + 1) * 31,
                                    // which for 13 colors is 434 pixels.
                                    iu1 = PG1.Parent.Width;
                                    if (iu1 < 160) {
                                        iu1 = 160;
                                    }
                                    dim_disegno = new Size(iu1, iu);

                                    // A new bitmap is made on every call and replaces the previous
                                    // image of pictureBox1.
                                    image = new Bitmap(dim_disegno.Width, dim_disegno.Height);

                                    //formatta pictureBox
                                    pictureBox1.ClientSize = new Size(dim_disegno.Width, dim_disegno.Height);
                                    // The bitmap is assigned before anything is drawn. The drawing
                                    // below lands on the same Bitmap object that the picture box
                                    // already holds.
                                    pictureBox1.Image = image;
                                    Color col = new Color();

                                    // colors[0] is parsed here only to build the first brush and
                                    // the pen. The pen's color is switched to black before the
                                    // border is drawn, so all outlines come out black.
                                    value = 1.2;
                                    value = minvalore;
                                    expression = colors[0];
                                    // The parentheses are stripped and the text is split on
                                    // commas, so "(51,153,51)" yields 51, 153 and 51. The three
                                    // parts go to FromArgb in the order they are written. The
                                    // empty catch leaves 0 for any part that is missing.
                                    expression = expression.Replace("(", "").Replace(")", "");
                                    string[] strRGB = expression.Split(',');
                                    int R = 0, B = 0, G = 0;
                                    try
                                    {
                                        R = (clFunctionsGen.func_converti_string_to_int(strRGB[0].Trim()));
                                        B = (clFunctionsGen.func_converti_string_to_int(strRGB[1].Trim()));
                                        G = (clFunctionsGen.func_converti_string_to_int(strRGB[2].Trim()));
                                    }
                                    catch
                                    { }
                                    col = Color.FromArgb(R, B, G);
                                    Rectangle draw_rectangle = new Rectangle();
                                    // The pen is built from this brush with a width of 1. Only its
                                    // color is changed later, so the width stays at 1 for the
                                    // border and the row boxes.
                                    fill_brush = new SolidBrush(col);

                                    // Create pen color.
                                    pen1 = new Pen(fill_brush, 1);
                                    // Create font.
                                    font1 = new Font("Arial", 10);

                                    //disegno la tabella dei valori di sollecitazioni 
                                    value = 50;
                                    // In this drawing, x is the vertical text position and y is
                                    // the row step. The title sits at 10, the subtitle at 25 and
                                    // the selection line at 40; rows then start at 60 and advance
                                    // 28 pixels. Each 25-pixel box has a 3-pixel gap below it, and
                                    // with 13 rows the last box ends at 421, inside the 434-pixel
                                    // image.
                                    altezza_riquadro = 25;
                                    y = 28;
                                    stringa = "";
                                    x = 10;
                                    pictureBox1.BorderStyle = BorderStyle.None;
                                    pictureBox1.Top = 100;
                                    pictureBox1.Left = 0;
                                    // The Graphics object is released in the finally block,
                                    // whether or not drawing throws.
                                    Graphics G1 = Graphics.FromImage(image);
                                    try
                                    {
                                        G1.Clear(Color.White);
                                        // The border is inset by 1 pixel on each side so the whole
                                        // outline stays inside the bitmap.
                                        Rectangle rettangolo = new Rectangle(1, 1, dim_disegno.Width - 2, dim_disegno.Height - 2);
                                        pen1.Color = Color.FromArgb(0, 0, 0);
                                        G1.DrawRectangle(pen1, rettangolo);

                                        //scrivo in tabella il titolo 
                                        stringa = "SOLLECITAZIONI " + tipo_soll + " [" + unit_soll + "]";
                                        // The title uses the force type exactly as resolved, with
                                        // the unit chosen above in brackets.
                                        G1.DrawString(stringa, font1, Brushes.Black, new PointF(9f, (float)x));
                                        x += 15;


                                        //scrivo in tabella il tipo di calcolo
                                        stringa = "(";
                                        // The subtitle matches exact, case-sensitive spellings.
                                        // Any other type leaves just "()".
                                        if (tipo_soll == "N")
                                            stringa += "sforzo normale x maschio parete";
                                        if (tipo_soll == "V")
                                            stringa += "taglio parall. x maschio parete";
                                        if (tipo_soll == "Vort")
                                            stringa += "taglio ortog. x maschio parete";
                                        if (tipo_soll == "M")
                                            stringa += "Momento = N*e. x maschio parete";
                                        if (tipo_soll == "Ni")
                                            stringa += "Risultante N all'estremo inziale";
                                        if (tipo_soll == "Nf")
                                            stringa += "Risultante N all'estremo finale";
                                        if (tipo_soll == "N,traz")
                                            stringa += "Massima trazione estrem. x ribaltam.";
                                        if (tipo_soll == "N extr,compr")
                                            stringa += "Massima compressione estremità";
                                        if (tipo_soll == "N extr,traz")
                                            stringa += "Massima trazione estrem. x ribaltam.";

                                        stringa += ")";
                                        // The subtitle is drawn 15 pixels below the title.
                                        G1.DrawString(stringa, font1, Brushes.Black, new PointF(9f, (float)x));
                                        x += 15;


                                        //scrivo in tabella il tipo di condizione o combinazione 
                                        stringa = "";
                                        // Mode 0 writes "Condizione carico" and mode 1 writes
                                        // "Comb. calcolo". Number 0 adds "inviluppo", and a
                                        // positive number adds that number.
                                        if (tipo_cond_comb == 0)
                                            stringa = "Condizione carico : ";
                                        if (tipo_cond_comb == 1)
                                            stringa = "Comb. calcolo : ";
                                        if (num_cond_comb == 0)
                                            stringa += "inviluppo";
                                        if (num_cond_comb > 0)
                                            stringa += num_cond_comb.ToString();
                                        G1.DrawString(stringa, font1, Brushes.Black, new PointF(9f, (float)x));
                                        // A wider 20-pixel step separates the header lines from
                                        // the first colored row.
                                        x += 20;
                                        stringa = "(";
                                        if (tipo_soll == "N")
                                            stringa += "sforno normale x maschio parete";
                                        stringa += ")";


                                        //scrivo i valori  nella tabella mediante tanti riquadri colorati  e relativo valore

                                        maxValue = maxvalore;
                                        // The legend uses the same global extremes that the
                                        // coloring pass uses.
                                        minValue = minvalore;
                                        // Row i is labelled min + (max - min) / (rows - 1) * i, so
                                        // the first row shows the minimum and the last row the
                                        // maximum. Example: a range of 0..120000 under N gives 13
                                        // rows labelled 0, 10, 20 … 120 kN.
                                        for (i = 0; i < max_object; i++)
                                        {
                                            draw_rectangle.Width = 80;
                                            draw_rectangle.Height = (int)altezza_riquadro;
                                            draw_rectangle.X = 50;
                                            draw_rectangle.Y = (int)x;
                                            value = 0;
                                            // With a single row there is no spacing to divide by,
                                            // so that row shows the minimum.
                                            if (max_object > 1)
                                            {
                                                value = minValue + ((maxValue - minValue) / (max_object - 1) * i);
                                            }
                                            else
                                            {
                                                value = minValue;
                                            }

                                            //scrivo il valore a sx della casella 
                                            stringa = Math.Round((value / moltiplicatore), 3).ToString(clFunctionsGen.string_format_decimale(2));
                                            G1.DrawString(stringa, font1, Brushes.Black, new PointF(5f, (float)x));
                                            x += y;

                                            //leggo il tipo di colore 

                                            expression = colors[i];
                                            expression = expression.Replace("(", "").Replace(")", "");
                                            strRGB = expression.Split(',');
                                            R = 0;
                                            B = 0;
                                            G = 0;
                                            try
                                            {
                                                R = (clFunctionsGen.func_converti_string_to_int(strRGB[0].Trim()));
                                                B = (clFunctionsGen.func_converti_string_to_int(strRGB[1].Trim()));
                                                G = (clFunctionsGen.func_converti_string_to_int(strRGB[2].Trim()));
                                            }
                                            catch
                                            {
                                            }
                                            col = new Color();
                                            col = Color.FromArgb(R, B, G);
                                            // Each box is filled with its palette color and then
                                            // outlined with the black pen.
                                            fill_brush = new SolidBrush(col);
                                            G1.FillRectangle(fill_brush, draw_rectangle);
                                            G1.DrawRectangle(pen1, draw_rectangle);
                            	
                                        }
                                    }
                                    finally
                                    {
                                        G1.Dispose();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A legend failure only shows this message, and the coloring
                                    // below goes ahead with the range already found.
                                    MessageBox.Show("impossibile creare la tabella della colormap: \n" + ex.Message);
                                
                                }

                                //prendo il valore massimo e minimo delle sollecitazioni max e min per le condizioni di carico e combinazioni
                                foreach (clParete_PlatformFrame parete_loopVariable in struttura_platformframe.Pareti)
                                {
                                    parete = parete_loopVariable;
                                    if ((parete != null))
                                    {
                                        if (((tsb_strutturaPF_VD2_3D_1piano.Checked == false) || (parete.piano == struttura_platformframe.piano_attivo)))
                                        {
                                            if (!((parete.tag == "trave")))
                                            {
                                                if (parete.num_archivio_std != -1)
                                                {
                                                    // max_object returns to the segment count of the
                                                    // current wall, replacing the legend row count.
                                                    max_object = parete.Arr_Lx.GetLength(0);
                                                    if (tipo_soll != "")
                                                    {
                                                        //per ogni maschio calcolo i massimi valori delle sollecitazioni min e max per la condizione specifica   
                                                        double[] maxvalore_p = new double[max_object];
                                                        // colore_p receives one palette string per segment
                                                        // and is what gets passed to the drawing call.
                                                        string[] colore_p = new string[max_object];
                                                        // The four branches mirror the four range scans.
                                                        // Instead of widening the global extremes, each
                                                        // keeps one value per segment.
                                                        if ((num_cond_comb == 0) && (tipo_cond_comb == 0))
                                                        {
                                                            //calcolo i massimi valori delle sollecitazioni min e max per le condizioni di calcolo
                                                            foreach (clSollecitazione s in parete.Sollecitazioni_condizione)
                                                            {
                                                                for (i = 0; i < max_object; i++)
                                                                {
                                                                    // value is reset for each segment, so a type that
                                                                    // matches no branch contributes 0.
                                                                    value = 0;
                                                                    if ((tipo_soll.ToUpper() == "V"))
                                                                    {
                                                                        value = Math.Abs(s.V[i]);
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "N"))
                                                                    {
                                                                        value = s.N[i];
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "NI"))
                                                                    {
                                                                        value = s.Ni[i];
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "N,TRAZ"))
                                                                    {
                                                                        value = Math.Max(0, s.Ni[i]);
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "N EXTR,TRAZ"))
                                                                    {
                                                                        value = Math.Max(0, s.Ni[i]);
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "N EXTR,COMPR"))
                                                                    {
                                                                        value = Math.Min(0, s.Ni[i]);
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "NF"))
                                                                    {
                                                                        value = s.Nf[i];
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "M"))
                                                                    {
                                                                        // M is the product of N and e for the same segment,
                                                                        // so its sign follows both factors. Example: N = -20
                                                                        // and e = 0.1 give -2.
                                                                        value = s.N[i] * s.e[i];
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "VORT"))
                                                                    {
                                                                        // Here the orthogonal shear keeps its sign, as in the
                                                                        // range scan, and it is the same value for every
                                                                        // segment of the wall.
                                                                        value = s.Vort[0];
                                                                    }
                                                                    // Only a strictly larger magnitude replaces the
                                                                    // stored value, so on a tie the earlier load case is
                                                                    // kept.
                                                                    if ((Math.Abs(value) > Math.Abs(maxvalore_p[i])))
                                                                    {
                                                                        maxvalore_p[i] = value;
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // The combination envelope follows the same
                                                        // magnitude rule over Sollecitazioni_combinate.
                                                        if ((num_cond_comb == 0) && (tipo_cond_comb == 1))
                                                        {
                                                            //calcolo i massimi valori delle sollecitazioni min e max per le combinazioni di calcolo
                                                            foreach (clSollecitazione s in parete.Sollecitazioni_combinate)
                                                            {
                                                                for (i = 0; i < max_object; i++)
                                                                {
                                                                    value = 0;
                                                                    if ((tipo_soll.ToUpper() == "V"))
                                                                    {
                                                                        // As in the range scan, a V array shorter than the
                                                                        // segment count falls back to V[0].
                                                                        if ((s.V.Length > i))
                                                                        {
                                                                            value = Math.Abs(s.V[i]);
                                                                        }
                                                                        else
                                                                        {
                                                                            value = Math.Abs(s.V[0]);
                                                                        }
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "N"))
                                                                    {
                                                                        value = s.N[i];
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "NI"))
                                                                    {
                                                                        value = s.Ni[i];
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "N,TRAZ"))
                                                                    {
                                                                        value = Math.Max(0, s.Ni[i]);
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "N EXTR,TRAZ"))
                                                                    {
                                                                        value = Math.Max(0, s.Ni[i]);
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "N EXTR,COMPR"))
                                                                    {
                                                                        value = Math.Min(0, s.Ni[i]);
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "NF"))
                                                                    {
                                                                        value = s.Nf[i];
                                                                    }
                                                                    if ((tipo_soll.ToUpper() == "M"))
                                                                    {
                                                                        value = s.N[i] * s.e[i];
                                                                    }
                                                                    // This branch accepts "VORTO" as well as "VORT". The
                                                                    // other three branches test only "VORT".
                                                                    if ((tipo_soll.ToUpper() == "VORT") || tipo_soll.ToUpper()=="VORTO")
                                                                    {
                                                                        value = s.Vort[0];
                                                                    }
                                                                    if ((Math.Abs(value) > Math.Abs(maxvalore_p[i])))
                                                                    {
                                                                        maxvalore_p[i] = value;
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // A single load condition reuses the match on numero
                                                        // from the range scan.
                                                        if ((num_cond_comb > 0) && (tipo_cond_comb == 0))
                                                        {
                                                            // calcolo i massimi valori delle sollecitazioni min e max per le condizioni di carico specifica richiesta
                                                            foreach (clSollecitazione s in parete.Sollecitazioni_condizione)
                                                            {
                                                                if ((s.numero == num_cond_comb) && (s != null))  //se la numerazione e l'ordine della lista non coincidono posso avere aggangio errato neller verifiche successive
                                                                {
                                                                    for (i = 0; i < max_object; i++)
                                                                    {
                                                                        value = 0;
                                                                        if ((tipo_soll.ToUpper() == "V"))
                                                                        {
                                                                            value = Math.Abs(s.V[i]);
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "N"))
                                                                        {
                                                                            value = s.N[i];
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "NI"))
                                                                        {
                                                                            value = s.Ni[i];
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "N,TRAZ"))
                                                                        {
                                                                            value = Math.Max(0, s.Ni[i]);
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "N EXTR,TRAZ"))
                                                                        {
                                                                            value = Math.Max(0, s.Ni[i]);
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "N EXTR,COMPR"))
                                                                        {
                                                                            value = Math.Min(0, s.Ni[i]);
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "NF"))
                                                                        {
                                                                            value = s.Nf[i];
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "M"))
                                                                        {
                                                                            value = s.N[i] * s.e[i];
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "VORT"))
                                                                        {
                                                                            value = s.Vort[0];
                                                                        }
                                                                        if ((Math.Abs(value) > Math.Abs(maxvalore_p[i])))
                                                                        {
                                                                            maxvalore_p[i] = value;
                                                                        }
                                                                    }
                                                                    // Only the first condition with the requested number
                                                                    // is read.
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        // A single combination follows the same first-match
                                                        // rule.
                                                        if ((num_cond_comb > 0) && (tipo_cond_comb == 1))
                                                        {
                                                            // calcolo i massimi valori delle sollecitazioni min e max per le COMBINAZIONI di carico specifica richiesta
                                                            foreach (clSollecitazione s in parete.Sollecitazioni_combinate)
                                                            {
                                                                if ((s.numero == num_cond_comb) && (s != null))  //se la numerazione e l'ordine della lista non coincidono posso avere aggangio errato neller verifiche successive
                                                                {
                                                                    for (i = 0; i < max_object; i++)
                                                                    {
                                                                        value = 0;
                                                                        if ((tipo_soll.ToUpper() == "V"))
                                                                        {
                                                                            value = Math.Abs(s.V[i]);
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "N"))
                                                                        {
                                                                            value = s.N[i];
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "NI"))
                                                                        {
                                                                            value = s.Ni[i];
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "N,TRAZ"))
                                                                        {
                                                                            value = Math.Max(0, s.Ni[i]);
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "N EXTR,TRAZ"))
                                                                        {
                                                                            value = Math.Max(0, s.Ni[i]);
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "N EXTR,COMPR"))
                                                                        {
                                                                            value = Math.Min(0, s.Ni[i]);
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "NF"))
                                                                        {
                                                                            value = s.Nf[i];
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "M"))
                                                                        {
                                                                            value = s.N[i] * s.e[i];
                                                                        }
                                                                        if ((tipo_soll.ToUpper() == "VORT"))
                                                                        {
                                                                            value = s.Vort[0];
                                                                        }
                                                                        if ((Math.Abs(value) > Math.Abs(maxvalore_p[i])))
                                                                        {
                                                                            maxvalore_p[i] = value;
                                                                        }
                                                                    }
                                                                    // Only the first combination with the requested
                                                                    // number is read.
                                                                    break;
                                                                }
                                                            }
                                                        }

                                                        //disegno il poligono
                                                        clParete_PlatformFrame parete_disegno = parete;
                                                        // Each band is the global range divided by the
                                                        // palette size. Example: a range of 0..130 with 13
                                                        // colors gives bands of 10.
                                                        double distanza = maxvalore - minvalore;
                                                        double passo = distanza / color_count;
                                                        // With an empty palette, this break leaves the wall
                                                        // loop before any index into colors.
                                                        if (color_count == 0)
                                                            break;
                                                        for (i = 0; i < max_object; i++)
                                                        {
                                                            // A zero-width range puts every segment in
                                                            // colors[0]. This happens when all the values read
                                                            // were equal, including the case where both extremes
                                                            // were zeroed.
                                                            if ((distanza <= 0))
                                                            {
                                                                colore_p[i] = colors[0];
                                                            }
                                                            else
                                                            {
                                                                // A value more than 0.01 above the maximum is pulled
                                                                // down to it, and the check below pulls a value more
                                                                // than 0.01 under the minimum up to the minimum.
                                                                x = maxvalore_p[i];
                                                                if ((x - maxvalore > 0.01))
                                                                {
                                                                    //disegna in alert se trovo maggior valore del massimo
                                                                    x = maxvalore;
                                                                }
                                                                if ((minvalore - x > 0.01))
                                                                {
                                                                    //disegna in alert se trovo maggior valore del minimo
                                                                    x = minvalore;
                                                                }

                                                                // The band index is the offset from the minimum
                                                                // divided by the band width and rounded down.
                                                                // Example: with a range of 0..130 and bands of 10, a
                                                                // value of 45 gives 4.5, then 4, so colors[4].
                                                                x = (x - minvalore);
                                                                x = x / passo;
                                                                x = Math.Floor(x);
                                                                // Math.Floor yields a whole number, so this test
                                                                // catches only an index equal to the palette size.
                                                                // That is a value at the very top of the range: 130
                                                                // in the example gives 13 and is mapped to the last
                                                                // entry, 12.
                                                                if (x >= color_count && x < color_count + 0.001)
                                                                {
                                                                    x = color_count - 1;
                                                                }

                                                                // x is already whole at this point, so the
                                                                // conversion changes only its type.
                                                                iu1 = Convert.ToInt32(x);
                                                                colore_p[i] = colors[iu1];

                                                            }
                                                        }
                                                        //disegno il poligono xml o sorted
                                                        disegna_maschi(ref parete_disegno, 0, colore_p, null, null, ref VD1);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The catch only reports the error. The view commands below still run.
                MessageBox.Show("Errore in fase di visualizzazione delle sollecitazioni:\n" + ex.Message);
            }



            //se risdisegno ricalcolando vengono visualizzate le sollecitazioni
            //appena calcolate
            if ((tsbNoZoom_3D.Checked == false))
            {
                VD1.CommandAction.View3D("VISW");
            }
            // "SHADEON" is sent whichever way the zoom toggle is set.
            VD1.CommandAction.View3D("SHADEON");
            if ((tsbNoZoom_3D.Checked == false))
            {
                VD1.CommandAction.Zoom("A", null, null);
            }

            // The rotate button is made visible at the end of every run that passes the initial
            // checks, including one that ended in an error.
            tsbVD1Rotate.Visible = true;
        }
    #endregion

    }
}
