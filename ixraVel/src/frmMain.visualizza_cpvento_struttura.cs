/*
 * Colours the wall piers of the platform-frame structure by one chosen stress quantity: shear,
 * axial force or its end resultants, the N*e moment, or orthogonal shear. The values come either
 * from a single load condition or combination or from the envelope over all of them. The method
 * works in three passes that share the locals min_val, max_val, divider, step and the colour list:
 * it scans every eligible wall to find the range of the quantity, paints a legend bitmap into
 * pictureBox1, then builds one colour string per position for each wall and hands it to
 * disegna_maschi on VD1. Walls are filtered the same way in the first and third pass, and the
 * third pass bins values against the range found in the first. The view is finally switched to
 * shaded 3D, and it is zoomed unless the no-zoom toggle is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Data.OleDb;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// tipo_cond_comb is 0 for load conditions and 1 for combinations, num_cond_comb is the
        /// number to show with 0 meaning the envelope of all, and tipo_soll names the quantity;
        /// out-of-range or empty arguments fall back to the form's VisSoll_ fields. Nothing is
        /// returned, and problems are reported only through message boxes.
        /// </summary>
        private void visualizza_cpvento_struttura_LH_PF(int tipo_cond_comb, int num_cond_comb, string tipo_soll)
        {
            // The calculation results file must exist before anything is shown; without it the
            // method stops with a message and leaves the current drawing untouched, since the
            // virtual draft has not been cleared yet.
            if (!System.IO.File.Exists(fileXML_DatiCalcolo))
            {
                 System.Windows.Forms.MessageBox.Show("Struttura non calcolata");
                return;
            }

            // x_min and x_max are reused by the legend as the range ends, with x_max holding the
            // minimum and x_min the maximum, so these starting values are overwritten before use.
            double x_min = 0;
            double x_max = 999;

            clParete_PlatformFrame p;
            string nome_blocco_tabella;
            System.Collections.Generic.List<string> str_colorMap;

            //creo la colormap:
            //  il vettore viene impostato in ordine di importanza: dalla zona di
            //  minimo (in basso) alla zona di massimo (in alto)
            // i colori si possono trovare all'indirizzo:
            //      http://www.w3schools.com/css/css_colornames.asp
            str_colorMap = new System.Collections.Generic.List<string>(); 
            // Thirteen RGB triplets written as "(r,g,b)". Index 0 is used for the lowest bin and
            // the legend's top row, and the last index for the highest bin and the bottom row.
            // Adding or removing entries changes the number of bins, the legend height and the row
            // labels together.
            str_colorMap.Add("(228,189,175)");//Tan            
            str_colorMap.Add("(205,131,105)");//Brown
            str_colorMap.Add("(204,0,0)");// Crimson
            str_colorMap.Add("(255,0,0)");// Red
            str_colorMap.Add("(255,132,9)");// Orange
            str_colorMap.Add("(255,255,0)");// Yellow        
            str_colorMap.Add("(51,153,51)"); // Verde Foresta
            str_colorMap.Add("(51,204,102)"); //Mediumseagreen
            str_colorMap.Add("(102,255,153)"); //Springgreen
            str_colorMap.Add("(153,255,255)"); //Celeste
            str_colorMap.Add("(51,153,255)"); //Light Blue
            str_colorMap.Add("(51,51,255)"); // Blu
            str_colorMap.Add("(0,0,153)"); // Navy blue
            int numColori = str_colorMap.Count;
            

            int i;
            int num_discr = 0;
            int parete_sel;
            double step;
            // Both starting values are replaced inside the try by the marker -1.1111111111E+10
            // before any comparison uses them.
            double max_val = -1e+10;
            double min_val = -1e+10;
            double val;
            string str_dati="";
            double divider = 1.0;           

            //pulisco il virtual draft e NON allineo le coordinate
            clear_VD1();

            // The virtual draft has already been cleared by now, so any early return below leaves
            // an empty view and skips the final 3D view and zoom calls. A type other than 0 or 1
            // is taken from VisSoll_cond_comb.
            if (tipo_cond_comb < 0 || tipo_cond_comb > 1)
                tipo_cond_comb = VisSoll_cond_comb;

            // A negative number falls back to VisSoll_comb_num, and if that is negative too the
            // envelope (0) is used; e.g. -1 with VisSoll_comb_num = -1 ends as 0.
            if (num_cond_comb < 0)
                num_cond_comb = VisSoll_comb_num;
            if (num_cond_comb < 0) num_cond_comb = 0;
            // A specific condition number must exist among the structure's load conditions; if the
            // lookup returns null the method returns quietly, with no message.
            if(tipo_cond_comb==0 && num_cond_comb>0)
                if (clFunctionsGen.func_find_condizione("", num_cond_comb, ref struttura_platformframe.Condizioni_Carico) == null)
                    return;
            // Same existence check for a specific combination against the structure's load
            // combinations.
            if (tipo_cond_comb == 1 && num_cond_comb > 0)
                if (clFunctionsGen.func_find_combinazione("", num_cond_comb, ref struttura_platformframe.Combinazioni_Carico) == null)
                    return;


            // An empty quantity name is read from VisSoll_tipi_soll at index VisSoll_tipo_soll;
            // the legend file name built later uses that same table entry whatever was passed in.
            if (tipo_soll == "")
                tipo_soll = VisSoll_tipi_soll[VisSoll_tipo_soll];
            // The verification text box is cleared and given a heading; nothing further is written
            // to it in this method.
            RTB_verifica.Text = "";
            RTB_verifica.Text += "VISUALIZZAZIONE SOLLECITAZIONI CALCOLO\n";

            //per prima cosa cerco le sollecitazioni min e max x cio' che devo visualizzare
            //per poter fissare gli intervalli della colormap       
            int count = 0;
            string str_col;
            int nS;
            int nC;
            int nB;
            int n;
            string[] ar;
            System.Drawing.SolidBrush sB;
            System.Drawing.Pen penna;
            System.Drawing.Rectangle r1;
            System.Drawing.Font stringFont;

            // w is the height in pixels of each legend colour box, delta_y the running y position
            // of the next legend line, and alt the value printed on a legend row.
            double alt = 0;
            double w = 25;
            double y = 10;
            double delta_y = y;
            double py;
            int len;
            try
            {
                // This marker means "not set yet": each branch below seeds min and max from the
                // first value it meets and then widens them. A real value exactly equal to the
                // marker would be taken as unset.
                min_val = -1.1111111111E+10;
                max_val = -1.1111111111E+10;
                // The filter here (null entries, other floors when only the active floor is shown,
                // tag "trave", num_archivio_std of -1) is repeated in the colouring loop; both
                // must stay alike or walls would be coloured against a range they did not help
                // build.
                foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
                {
                    if (par == null) continue;
                    if (tsb_strutturaPF_VD2_3D_1piano.Checked && par.piano != struttura_platformframe.piano_attivo)
                        continue;
                    if (par.tag == "trave") continue;
                    if (par.num_archivio_std == -1) continue;
                    // len is the number of positions along the wall, taken from Arr_Lx; every
                    // stress array read below is indexed from 0 to len-1, so each must hold at
                    // least len entries or the outer catch ends the whole display.
                    len = par.Arr_Lx.GetLength(0);

                    // Can only be true if the VisSoll_tipi_soll entry used as the fallback is
                    // itself empty.
                    if (tipo_soll == "")
                        continue;
                    
                    // Exactly one of the four blocks runs per wall, since the type is 0 or 1 and
                    // the number is at least 0 here: envelope of conditions, envelope of
                    // combinations, one condition, one combination. In the envelope blocks every
                    // stored result of the wall adds to the range.
                    if ((num_cond_comb == 0) && (tipo_cond_comb == 0))
                    {
                        // se ho scelto l'inviluppo delle condizioniallora lascio fare a me...
                        foreach (clSollecitazione sol in par.Sollecitazioni_condizione)
                            for (i = 0; i < len; i++)
                            {
                                // Shear is taken as an absolute value, so its range never goes
                                // below 0; names are compared in upper case here, so "v" and "V"
                                // behave the same.
                                if (tipo_soll.ToUpper() == "V")
                                {

                                    val = Math.Abs(sol.V[i]);
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "N")
                                {

                                    // Axial force keeps its sign, so the range can span from
                                    // negative to positive values.
                                    val = sol.N[i];
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "N,TRAZ")
                                {

                                    // Negative Ni values count as 0 here, so the minimum becomes 0
                                    // as soon as any value is not positive; e.g. Ni values -300
                                    // and 120 give a range of 0 to 120.
                                    val = Math.Max(0, sol.Ni[i]);
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "NI")
                                {
                                    val = sol.Ni[i];
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                // Computes the same value as the "N,TRAZ" case above.
                                if (tipo_soll.ToUpper() == "N EXTR,TRAZ")
                                {

                                    val = Math.Max(0, sol.Ni[i]);
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "N EXTR,COMPR")
                                {

                                    // Mirror of the tension case: positive Ni values count as 0,
                                    // so the maximum becomes 0 as soon as any value is not
                                    // negative; e.g. -300 and 120 give a range of -300 to 0.
                                    val = Math.Min(0, sol.Ni[i]);
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "NF")
                                {
                                    // Nf is read per position with its sign, like N and Ni.
                                    val = sol.Nf[i];
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "M")
                                {

                                    // For M, the marker is replaced by the moment N*e, and the
                                    // range then grows with N*e. Example: N = -20000 and e
                                    // = 0.1 give a moment of -2000 for that point.
                                    val = sol.e[i];
                                    if (max_val == -1.1111111111E+10)
                                        max_val = sol.N[i] * val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = sol.N[i] * val;
                                    max_val = Math.Max(max_val, sol.N[i] * val);
                                    min_val = Math.Min(min_val, sol.N[i] * val);
                                    
                                }                              
                                if (tipo_soll.ToUpper() == "VORT")
                                {

                                    // Orthogonal shear uses only Vort[0], so each result gives a
                                    // single value; the break leaves the position loop after the
                                    // first position, not the loop over results.
                                    val = sol.Vort[0];
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                    break;
                                }
                            }
                        // If neither this wall nor any earlier one set the range, it becomes 0 to
                        // 0; later walls then widen it from zero, so in that case the final range
                        // includes 0.
                        if (max_val == -1.1111111111E+10)
                            max_val = 0;
                        if (min_val == -1.1111111111E+10)
                            min_val = 0;
                    }



                    // Same scan over the wall's combination results instead of its condition
                    // results.
                    if ((num_cond_comb == 0) && (tipo_cond_comb == 1))
                    {
                        // se ho scelto l'inviluppo delle condizioniallora lascio fare a me...
                        foreach (clSollecitazione sol in par.Sollecitazioni_combinate)
                            for (i = 0; i < len; i++)
                            {
                                if (tipo_soll.ToUpper() == "V")
                                {

                                    val = Math.Abs(sol.V[i]);
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "N")
                                {

                                    val = sol.N[i];
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, sol.N[i]);
                                    min_val = Math.Min(min_val, sol.N[i]);
                                }
                                if (tipo_soll.ToUpper() == "N,TRAZ")
                                {

                                    val = Math.Max(0, sol.Ni[i]);
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "NI")
                                {

                                    val = sol.Ni[i];
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "N EXTR,TRAZ")
                                {

                                    val = Math.Max(0, sol.Ni[i]);
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "N EXTR,COMPR")
                                {

                                    val = Math.Min(0, sol.Ni[i]);
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "NF")
                                {
                                    val = sol.Nf[i];
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                }
                                if (tipo_soll.ToUpper() == "M")
                                {

                                    val = sol.e[i];
                                    if (max_val == -1.1111111111E+10)
                                        max_val = sol.N[i] * val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = sol.N[i] * val;
                                    max_val = Math.Max(max_val, sol.N[i] * val);
                                    min_val = Math.Min(min_val, sol.N[i] * val);
                                }
                                if (tipo_soll.ToUpper() == "VORT")
                                {

                                    val = sol.Vort[0];
                                    if (max_val == -1.1111111111E+10)
                                        max_val = val;
                                    if (min_val == -1.1111111111E+10)
                                        min_val = val;
                                    max_val = Math.Max(max_val, val);
                                    min_val = Math.Min(min_val, val);
                                    break;
                                }
                            }
                        if (max_val == -1.1111111111E+10)
                            max_val = 0;
                        if (min_val == -1.1111111111E+10)
                            min_val = 0;
                    }

                    // Only the first result whose numero equals the requested number is read; the
                    // break after it stops the search over the wall's results.
                    if ((num_cond_comb > 0) && (tipo_cond_comb == 0))
                    {
                        foreach (clSollecitazione sol in par.Sollecitazioni_condizione)
                        {
                            if (sol.numero == num_cond_comb)
                            {                                
                                if (sol != null)
                                    for (i = 0; i < len; i++)
                                    {
                                        if (tipo_soll.ToUpper() == "V")
                                        {

                                            val = Math.Abs(sol.V[i]);
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "N")
                                        {

                                            val = sol.N[i];
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, sol.N[i]);
                                            min_val = Math.Min(min_val, sol.N[i]);
                                        }
                                        if (tipo_soll.ToUpper() == "N,TRAZ")
                                        {

                                            val = Math.Max(0, sol.Ni[i]);
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "NI")
                                        {

                                            val = sol.Ni[i];
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "N EXTR,TRAZ")
                                        {

                                            val = Math.Max(0, sol.Ni[i]);
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "N EXTR,COMPR")
                                        {

                                            val = Math.Min(0, sol.Ni[i]);
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "NF")
                                        {
                                            val = sol.Nf[i];
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "M")
                                        {

                                            val = sol.e[i];
                                            if (max_val == -1.1111111111E+10)
                                                max_val = sol.N[i] * val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = sol.N[i] * val;
                                            max_val = Math.Max(max_val, sol.N[i] * val);
                                            min_val = Math.Min(min_val, sol.N[i] * val);
                                        }
                                        if (tipo_soll.ToUpper() == "VORT")
                                        {

                                            val = sol.Vort[0];
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                            break;
                                        }

                                    }
                                break;
                            }
                        }
                        if (max_val == -1.1111111111E+10)
                            max_val = 0;
                        if (min_val == -1.1111111111E+10)
                            min_val = 0;
                    }


                    // Same single-result scan over the combination results.
                    if ((num_cond_comb > 0) && (tipo_cond_comb == 1))
                    {
                        foreach (clSollecitazione sol in par.Sollecitazioni_combinate)
                        {
                            if (sol.numero == num_cond_comb)
                            {                                
                                if (sol != null)
                                    for (i = 0; i < len; i++)
                                    {
                                        if (tipo_soll.ToUpper() == "V")
                                        {

                                            val = Math.Abs(sol.V[i]);
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "N")
                                        {

                                            val = sol.N[i];
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, sol.N[i]);
                                            min_val = Math.Min(min_val, sol.N[i]);
                                        }
                                        if (tipo_soll.ToUpper() == "N,TRAZ")
                                        {

                                            val = Math.Max(0, sol.Ni[i]);
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "NI")
                                        {

                                            val = sol.Ni[i];
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "N EXTR,TRAZ")
                                        {

                                            val = Math.Max(0, sol.Ni[i]);
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "N EXTR,COMPR")
                                        {

                                            val = Math.Min(0, sol.Ni[i]);
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "NF")
                                        {
                                            val = sol.Nf[i];
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                        }
                                        if (tipo_soll.ToUpper() == "M")
                                        {

                                            val = sol.e[i];
                                            if (max_val == -1.1111111111E+10)
                                                max_val = sol.N[i] * val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = sol.N[i] * val;
                                            max_val = Math.Max(max_val, sol.N[i] * val);
                                            min_val = Math.Min(min_val, sol.N[i] * val);
                                        }
                                        if (tipo_soll.ToUpper() == "VORT")
                                        {

                                            val = sol.Vort[0];
                                            if (max_val == -1.1111111111E+10)
                                                max_val = val;
                                            if (min_val == -1.1111111111E+10)
                                                min_val = val;
                                            max_val = Math.Max(max_val, val);
                                            min_val = Math.Min(min_val, val);
                                            break;
                                        }

                                    }
                                break;
                            }
                        }
                        if (max_val == -1.1111111111E+10)
                            max_val = 0;
                        if (min_val == -1.1111111111E+10)
                            min_val = 0;
                    }
                }

                // divider scales the stored values for display: they are divided by 1000 and
                // labelled kN by default, by 1,000,000 and labelled kNm for "M", and left as they
                // are, labelled N/m2, for "Vort". These names are compared with exact case, unlike
                // the upper-case comparisons above, so "m" keeps the kN factor. Example: N =
                // -45000 is shown as -45.
                val = 1000.0;
                str_dati = "kN";
                if (tipo_soll == "M")
                {
                    val = val * 1000;
                    str_dati = "kNm";
                }
                if (tipo_soll == "Vort")
                {
                    val = 1.0;
                    str_dati = "N/m2";
                }
                divider = val;
                // The picture box is made visible before the bitmap is built; if building fails it
                // stays visible without an image.
                pictureBox1.Visible = true;
                //Leggo il campo di pressione per ogni parete e aggiorno il materiale associato
                {
                    num_discr = 8; // string array di la dove sono  definiti i colori
                    pictureBox1.Image = null;

                    // The legend file name is built from the stored VisSoll_ fields, not from the
                    // arguments; e.g. table entry "N", combinations and number 3 give
                    // "img_leg_0_N_comb_3.bmp" inside DirTmp.
                    nome_blocco_tabella = "img_leg_0_" + VisSoll_tipi_soll[VisSoll_tipo_soll] + "_";
                    if (VisSoll_cond_comb == 0) nome_blocco_tabella += "cond";
                    if (VisSoll_cond_comb == 1) nome_blocco_tabella += "comb";
                    nome_blocco_tabella += "_" + VisSoll_comb_num.ToString() + ".bmp";
                    string pathBlocco = System.IO.Path.Combine(DirTmp, nome_blocco_tabella);

                    // The number of bins and legend rows equals the number of colours, 13 with the
                    // list above.
                    num_discr = str_colorMap.Count;

                    // Errors while drawing the legend are caught here and reported, so the walls
                    // are still coloured afterwards.
                    try//provo a disegnare la tabella di colori:
                    {

                        // parete_sel is reused as the bitmap height: 31 pixels for each colour row
                        // plus one row's worth for the header, e.g. 31 * (13 + 1) = 434.
                        parete_sel = 31 * (num_discr + 1);
                        // len is reused as the bitmap width: the width of PG1's parent control,
                        // but never less than 160 pixels.
                        len = ((Control)PG1).Parent.Width;
                        if (len < 160) len = 160;
                        System.Drawing.Size dim = new System.Drawing.Size(len, parete_sel);
                        System.Drawing.Bitmap bMap = new System.Drawing.Bitmap(dim.Width, dim.Height);

                        //definisco la dim. del picturebox uguale alla bitmap
                        pictureBox1.ClientSize = new System.Drawing.Size(dim.Width, dim.Height);
                        pictureBox1.Image = bMap;

                        System.Drawing.Color colore = new System.Drawing.Color();

                        val = 1.2;
                        val = min_val;
                        x_min = max_val;

                        // The first colour is parsed only to create the pen, whose colour is set
                        // to black before anything is drawn with it.
                        str_col = str_colorMap[0];//leggo la codifica RGB del colore
                        str_col = str_col.Replace("(", "").Replace(")", "");

                        // "(r,g,b)" loses its parentheses and is split at the commas into three
                        // parts; if indexing or conversion throws, the catch keeps the parts
                        // already read and leaves the rest at 0.
                        ar = str_col.Split(',');
                        nS = 0;
                        nC = 0;
                        nB = 0;
                        try
                        {
                            //nS
                            nS = clFunctionsGen.func_converti_string_to_int(ar[0].Trim());
                            //nC
                            nC = clFunctionsGen.func_converti_string_to_int(ar[1].Trim());
                            //nB
                            nB = clFunctionsGen.func_converti_string_to_int(ar[2].Trim());
                        }
                        catch { }

                        // Color.FromArgb with three components gives an opaque colour and throws
                        // for components outside 0 to 255, which would end in the legend's catch.
                        colore = System.Drawing.Color.FromArgb(nS, nC, nB);
                        r1 = new System.Drawing.Rectangle();
                        sB = new System.Drawing.SolidBrush(colore);
                        penna = new System.Drawing.Pen(sB, 1.0f);
                        // Arial 10 is used for every line of legend text.
                        stringFont = new System.Drawing.Font("Arial", 10);

                        val = 50;
                        py = 25;
                        // Here step is the vertical pitch of the legend rows: 28 pixels for boxes
                        // w = 25 tall, leaving a 3 pixel gap. It is later reused as the bin width
                        // for the walls.
                        step = 28;

                        // Header lines are written at y = 10, 25 and 40, and the first colour row
                        // starts at 60.
                        delta_y = 10;
                        //bordo dell'immagine              
                        pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                        // The picture box is placed at the left edge of its container, 100 pixels
                        // down from the top.
                        pictureBox1.Top = 100;
                        pictureBox1.Left = 0;
                        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bMap))
                        {
                            // White background with a one-pixel black border inset by one pixel
                            // from the edges.
                            g.Clear(System.Drawing.Color.White);
                            //disegno un rettangolo per delimitare la regione bitmap
                            System.Drawing.Rectangle r = new System.Drawing.Rectangle(1, 1, dim.Width - 2, dim.Height - 2);
                            penna.Color = System.Drawing.Color.FromArgb(0, 0, 0);
                            g.DrawRectangle(penna, r);

                            //scrivo l'unita' di misura
                            str_dati = "SOLLECITAZIONI " + tipo_soll + " [" + str_dati + "]";
                            // The title joins the quantity name and the unit chosen together with
                            // the divider, e.g. "SOLLECITAZIONI N [kN]".
                            g.DrawString(
                                str_dati,
                                stringFont,
                                System.Drawing.Brushes.Black,
                                new System.Drawing.PointF(9, (Int32)delta_y));
                            
                            // Each header line is 15 pixels below the previous one.
                            delta_y += 15;
                            //scrivo la specifica della sollecitazione
                            str_dati = "(";
                            // The description is chosen by exact-case name; a name that matches
                            // none of these cases yields just "()".
                            if (tipo_soll == "N")
                                str_dati += "sforzo normale x maschio parete";
                            if (tipo_soll == "V")
                                str_dati += "taglio parall. x maschio parete";
                            if (tipo_soll == "Vort")
                                str_dati += "taglio ortog. x maschio parete";
                            if (tipo_soll == "M")
                                str_dati += "Momento = N*e. x maschio parete";
                            if (tipo_soll == "Ni")
                                str_dati += "Risultante N all'estremo inziale";
                            if (tipo_soll == "Nf")
                                str_dati += "Risultante N all'estremo finale";
                            if (tipo_soll == "N,traz")
                                str_dati += "Massima trazione estrem. x ribaltam.";
                            if (tipo_soll == "N extr,compr")
                                str_dati += "Massima compressione estremità";
                            if (tipo_soll == "N extr,traz")
                                str_dati += "Massima trazione estrem. x ribaltam.";
                            str_dati += ")";
                            g.DrawString(
                                str_dati,
                                stringFont,
                                System.Drawing.Brushes.Black,
                                new System.Drawing.PointF(9, (Int32)delta_y));
                           
                            delta_y += 15;

                            //scrivo la cond. o la comb. utilizzata:
                            str_dati = "";
                            // The third header line says whether conditions or combinations are
                            // shown and which number, or "inviluppo" for number 0.
                            if (tipo_cond_comb == 0) str_dati = "Condizione carico : ";
                            if (tipo_cond_comb == 1) str_dati = "Comb. calcolo : ";
                            if (num_cond_comb == 0) str_dati += "inviluppo";
                            if (num_cond_comb > 0) str_dati += num_cond_comb.ToString();
                            g.DrawString(
                                str_dati,
                                stringFont,
                                System.Drawing.Brushes.Black,
                                new System.Drawing.PointF(9, (Int32)delta_y));

                            // A 20 pixel gap separates the header from the first colour row.
                            delta_y += 20;                            
                            str_dati = "(";
                            if (tipo_soll == "N")
                                str_dati += "sforno normale x maschio parete";
                            str_dati += ")";
                            // With these assignments the row labels run from the minimum on the
                            // top row to the maximum on the bottom row.
                            x_max = min_val;
                            x_min = max_val;
                            //ciclo sul num_colori per disegnare le regioni):
                            for (n = 0; n < num_discr; n++)
                            {
                                // Each row is an 80 by 25 box at x = 50, with its label at x = 5
                                // on the same y. The box is filled after the label is written, so
                                // label text reaching past x = 50 is painted over.
                                r1.Width = 80;
                                r1.Height = (Int32)w;
                                r1.X = 50;
                                r1.Y = (Int32)delta_y;
                                alt = 0;
                                if (num_discr > 1)
                                {
                                    // Labels are spread evenly over num_discr - 1 intervals, so
                                    // the first row shows the minimum and the last the maximum;
                                    // e.g. a range of 0 to 120000 with 13 rows gives 0, 10000, …
                                    // 120000, shown as 0 … 120 after dividing by 1000.
                                    alt = x_max + n * (x_min - x_max) / (num_discr - 1);
                                }
                                else
                                {
                                    // With a single colour, the only row shows the minimum.
                                    alt = x_max;
                                }
                                // The label value is scaled by the divider, rounded to three
                                // decimals and then formatted with the format string
                                // clFunctionsGen returns for argument 2.
                                str_dati = Math.Round(alt/divider, 3).ToString(clFunctionsGen.string_format_decimale( 2));
                                g.DrawString(  
                                    str_dati,
                                    stringFont,
                                    System.Drawing.Brushes.Black,
                                    new System.Drawing.PointF(5, (Int32)delta_y));
                                // The next row is 28 pixels lower; with 13 rows the last one
                                // starts at 60 + 12 * 28 = 396 and ends at 421, inside the 434
                                // pixel bitmap.
                                delta_y += step;

                                //applico la colormap selezionata al maschio:
                                str_col = str_colorMap[n];//leggo la codifica RGB del colore
                                // Same parsing as for the first colour; row n uses colour n, the
                                // same index later chosen for bin n on the walls.
                                str_col = str_col.Replace("(", "").Replace(")", "");
                                ar = str_col.Split(',');
                                nS = 0;
                                nC = 0;
                                nB = 0;
                                try
                                {
                                    //nS
                                    nS = clFunctionsGen.func_converti_string_to_int(ar[0].Trim());
                                    //nC
                                    nC = clFunctionsGen.func_converti_string_to_int(ar[1].Trim());
                                    //nB
                                    nB = clFunctionsGen.func_converti_string_to_int(ar[2].Trim());
                                }
                                catch { }
                                colore = new System.Drawing.Color();
                                colore = System.Drawing.Color.FromArgb(nS, nC, nB);
                                // A new brush is made for each row, while the outline uses the
                                // black pen.
                                sB = new System.Drawing.SolidBrush(colore);
                                //disegno il rettangolo colorato riempito
                                g.FillRectangle(sB, r1);
                                g.DrawRectangle(penna, r1);
                            }
                        }


                    }
                    catch (Exception exc)
                    {
                        // Only the legend is lost; execution continues with colouring the walls.
                        System.Windows.Forms.MessageBox.Show("impossibile creare la tabella della colormap: \n" + exc.Message);
                    }

                    //creo l'array di stringhe per i maschi in base ai coeff. pann:
                    foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti)
                    {
                        // Same filter as in the range search, so only the walls that set the range
                        // are coloured.
                        if (parete == null) continue;
                        if (tsb_strutturaPF_VD2_3D_1piano.Checked && parete.piano != struttura_platformframe.piano_attivo)
                            continue;
                        if (parete.tag == "trave") continue;
                        if (parete.num_archivio_std == -1) continue;
                        double sol = 0;
                        // count, like len in the range search, is the number of positions taken
                        // from Arr_Lx.
                        count = parete.Arr_Lx.GetLength(0);
                        
                        if (tipo_soll == "")
                            continue;
                        // sollecitazioni holds one value per position and starts at 0; ListaStr
                        // receives the colour string for each position.
                        double[] sollecitazioni = new double[count];
                        string[] ListaStr = new string[count];

                        // In the envelope, the value kept at each position is the one with the
                        // largest magnitude over all results, sign included; a position where
                        // every result is 0 stays 0.
                        if ((num_cond_comb == 0) && (tipo_cond_comb == 0))
                        {
                           if (num_cond_comb == 0)
                            foreach (clSollecitazione condizione in parete.Sollecitazioni_condizione)
                            {
                                
                                //Leggo le sollecitazioni associate alle comb. di carico per questo maschio:                              
                                for (i = 0; i < count; i++)
                                {
                                    sol = 0;
                                    // Each quantity is derived as in the range search, so every
                                    // kept value was already seen there and lies between min_val
                                    // and max_val.
                                    if (tipo_soll.ToUpper() == "V")
                                        sol = Math.Abs(condizione.V[i]);
                                    if (tipo_soll.ToUpper() == "N")
                                        sol = condizione.N[i];
                                    if (tipo_soll.ToUpper() == "NI")
                                        sol = condizione.Ni[i];
                                    if (tipo_soll.ToUpper() == "N,TRAZ")
                                        sol = Math.Max(0, condizione.Ni[i]);
                                    if (tipo_soll.ToUpper() == "N EXTR,TRAZ")
                                        sol = Math.Max(0, condizione.Ni[i]);
                                    if (tipo_soll.ToUpper() == "N EXTR,COMPR")
                                        sol = Math.Min(0, condizione.Ni[i]);
                                    if (tipo_soll.ToUpper() == "NF")
                                        sol = condizione.Nf[i];
                                    // M is the product of N and e at the same position; e.g. N =
                                    // -50000 and e = 0.2 give -10000, shown as -0.01 after the kNm
                                    // divider.
                                    if (tipo_soll.ToUpper() == "M")
                                        sol = condizione.N[i]*condizione.e[i];
                                    // Vort keeps its sign, as in the range search above.
                                    if (tipo_soll.ToUpper() == "VORT")
                                        sol = condizione.Vort[0];

                                    // Replacement needs a strictly larger magnitude, so of equal
                                    // magnitudes the first one met stays; e.g. 30, -50 and 50 in
                                    // that order keep -50.
                                    if (Math.Abs(sol) > Math.Abs(sollecitazioni[i]))
                                        sollecitazioni[i] = sol;

                                }

                            }
                        }


                        // Same envelope over the wall's combination results.
                        if ((num_cond_comb == 0) && (tipo_cond_comb == 1))
                        {
                            if (num_cond_comb == 0)
                                foreach (clSollecitazione combinazione in parete.Sollecitazioni_combinate)
                                {

                                    //Leggo le sollecitazioni associate alle comb. di carico per questo maschio:                              
                                    for (i = 0; i < count; i++)
                                    {
                                        sol = 0;
                                        if (tipo_soll.ToUpper() == "V")
                                            sol = Math.Abs(combinazione.V[i]);
                                        if (tipo_soll.ToUpper() == "N")
                                            sol = combinazione.N[i];
                                        if (tipo_soll.ToUpper() == "NI")
                                            sol = combinazione.Ni[i];
                                        if (tipo_soll.ToUpper() == "N,TRAZ")
                                            sol = Math.Max(0, combinazione.Ni[i]);
                                        if (tipo_soll.ToUpper() == "N EXTR,TRAZ")
                                            sol = Math.Max(0, combinazione.Ni[i]);
                                        if (tipo_soll.ToUpper() == "N EXTR,COMPR")
                                            sol = Math.Min(0, combinazione.Ni[i]);
                                        if (tipo_soll.ToUpper() == "NF")
                                            sol = combinazione.Nf[i];
                                        if (tipo_soll.ToUpper() == "M")
                                            sol = combinazione.N[i] * combinazione.e[i];
                                        // This branch also accepts "VORTO" as the quantity name.
                                        if (tipo_soll.ToUpper() == "VORT" || tipo_soll.ToUpper() == "VORTO")
                                            sol = combinazione.Vort[0];

                                        if (Math.Abs(sol) > Math.Abs(sollecitazioni[i]))
                                            sollecitazioni[i] = sol;

                                    }

                                }
                        }

                        // For a single condition, only the first result with the matching numero
                        // is used and the search stops there; with one result the magnitude test
                        // simply copies its non-zero values into the array, which already holds 0
                        // elsewhere.
                        if ((num_cond_comb > 0) && (tipo_cond_comb == 0))
                        {
                            foreach (clSollecitazione condizione in parete.Sollecitazioni_condizione)
                            {
                                if (condizione.numero == num_cond_comb)
                                {                                   
                                    if (condizione != null)
                                        //Leggo le sollecitazioni associate alle comb. di carico per questo maschio:                              
                                        for (i = 0; i < count; i++)
                                        {
                                            sol = 0;
                                            if (tipo_soll.ToUpper() == "V")
                                                sol = Math.Abs(condizione.V[i]);
                                            if (tipo_soll.ToUpper() == "N")
                                                sol = condizione.N[i];
                                            if (tipo_soll.ToUpper() == "NI")
                                                sol = condizione.Ni[i];
                                            if (tipo_soll.ToUpper() == "N,TRAZ")
                                                sol = Math.Max(0, condizione.Ni[i]);
                                            if (tipo_soll.ToUpper() == "N EXTR,TRAZ")
                                                sol = Math.Max(0, condizione.Ni[i]);
                                            if (tipo_soll.ToUpper() == "N EXTR,COMPR")
                                                sol = Math.Min(0, condizione.Ni[i]);
                                            if (tipo_soll.ToUpper() == "NF")
                                                sol = condizione.Nf[i];
                                            if (tipo_soll.ToUpper() == "M")
                                                sol = condizione.N[i] * condizione.e[i];
                                            if (tipo_soll.ToUpper() == "VORT")
                                                sol = condizione.Vort[0];

                                            if (Math.Abs(sol) > Math.Abs(sollecitazioni[i]))
                                                sollecitazioni[i] = sol;

                                        }
                                    break;
                                }
                            }
                        }


                        // Same single-result selection for a combination.
                        if ((num_cond_comb > 0) && (tipo_cond_comb == 1))
                        {
                            foreach (clSollecitazione combinazione in parete.Sollecitazioni_combinate)
                            {
                                if (combinazione.numero == num_cond_comb)
                                {                                  
                                    if (combinazione != null)
                                            //Leggo le sollecitazioni associate alle comb. di carico per questo maschio:                              
                                            for (i = 0; i < count; i++)
                                            {
                                                sol = 0;
                                                if (tipo_soll.ToUpper() == "V")
                                                    sol = Math.Abs(combinazione.V[i]);
                                                if (tipo_soll.ToUpper() == "N")
                                                    sol = combinazione.N[i];
                                                if (tipo_soll.ToUpper() == "NI")
                                                    sol = combinazione.Ni[i];
                                                if (tipo_soll.ToUpper() == "N,TRAZ")
                                                    sol = Math.Max(0, combinazione.Ni[i]);
                                                if (tipo_soll.ToUpper() == "N EXTR,TRAZ")
                                                    sol = Math.Max(0, combinazione.Ni[i]);
                                                if (tipo_soll.ToUpper() == "N EXTR,COMPR")
                                                    sol = Math.Min(0, combinazione.Ni[i]);
                                                if (tipo_soll.ToUpper() == "NF")
                                                    sol = combinazione.Nf[i];
                                                if (tipo_soll.ToUpper() == "M")
                                                    sol = combinazione.N[i] * combinazione.e[i];
                                                if (tipo_soll.ToUpper() == "VORT")
                                                    sol = combinazione.Vort[0];

                                                if (Math.Abs(sol) > Math.Abs(sollecitazioni[i]))
                                                    sollecitazioni[i] = sol;

                                            }
                                    break;
                                }
                            }
                        }
                        //disegno il maschio con il coefficiente:
                        p = parete;
                        // The range is the one found over all eligible walls, not over this wall
                        // alone, so colours can be compared across walls.
                        double delta = max_val - min_val;
                        double no_div = num_discr;
                        // The bin width is the range divided by the number of colours; e.g. min
                        // -20000 and max 45000 give delta 65000 and step 5000.
                        step = (delta) / (no_div);
                        // With no colours the wall loop is left before this wall is drawn.
                        if (num_discr == 0) break;

                        for (i = 0; i < count; i++)
                        {
                            // A zero or negative range, for instance all values equal or the 0 to
                            // 0 fallback, paints every position with the first colour.
                            if (delta <= 0) //impongo min e max a 0
                            {
                                ListaStr[i] = str_colorMap[0];
                                continue;
                            }
                            else
                            {
                                val = sollecitazioni[i];
                                //controlli:
                                if (val - max_val > 0.01) val = max_val;
                                if (min_val - val > 0.01) val = min_val;
                                // The bin index is the number of whole steps the value lies above
                                // the minimum; e.g. 12000 with min -20000 and step 5000 gives
                                // floor(6.4) = 6.
                                val = Math.Floor((val - min_val) / step);
                                // A value at the maximum lands exactly on index 13, one past the
                                // last colour, and is moved to 12; e.g. 45000 gives (45000 +
                                // 20000) / 5000 = 13.
                                if (val >= no_div)
                                    if (val < no_div + 0.001) val = no_div - 1;
                                // The index selects the colour string passed to disegna_maschi for
                                // this position, the same colour shown on that legend row.
                                n = (Int32)val;
                                ListaStr[i] = str_colorMap[n];
                            }
                        }
                        //sovrascrivo e ricreo i maschi
                        disegna_maschi(ref p,
                                            0 ,
                                            ListaStr,
                                            null, null,
                                            ref VD1);
                    }

                }
            }
            catch (Exception exc)
            {
                // Any other failure in the three passes ends here; walls already passed to
                // disegna_maschi keep their colours, and the view calls below still run.
                System.Windows.Forms.MessageBox.Show("Errore in fase di visualizzazione dei coeff. cp vento:\n" + exc.Message);
            }
            // After the try, the "VISW" 3D view and the full zoom are applied unless the no-zoom
            // toggle is checked, and shading is switched on in either case. The early returns
            // before the try skip all three calls.
            if (!tsbNoZoom_3D.Checked) VD1.CommandAction.View3D("VISW");
            VD1.CommandAction.View3D("SHADEON");
            if (!tsbNoZoom_3D.Checked) VD1.CommandAction.Zoom("A", null, null);
        }

     }
}
