/*
 * Builds plain-text reports of the results held in parete_PF_glob and writes them into
 * RTB_verifica; it also holds a few small menu and combo-box handlers. paretePF_interroga picks
 * one report by an exact match on its command string. Each report clears the text box, lists the
 * wall segments from the rows of Arr_Lx, then walks one list of clSollecitazione records and
 * appends one line per force array. The wind and combination reports first call
 * calcola_sollecitazioni_paretePF, so they print freshly computed values. The other reports print
 * whatever lists the wall already holds.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;



namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Renders one report about parete_PF_glob, chosen by comparing voce against seven command
        /// strings. A string that matches none leaves the text box unchanged. Each branch sets Text
        /// once to start a fresh report, appends the rest with +=, and returns when done, so at
        /// most one branch runs per call. The locals declared below are shared and reused by every
        /// branch.
        /// </summary>
        private void paretePF_interroga(string voce)
        {

            string msg = "";
            int i;

            double xin;
            double L;
            double npm;

            // condizione is shared by all branches and is only reassigned inside the struttura_PF
            // mode check. msg is reset to empty before each lookup, so a value found for an
            // earlier record never reaches the output.
            clCondizioneCarico condizione = null;
            int k;
            // Report of segment geometry and stud placement; it reads only Arr_Lx and PosMontanti
            // and prints no forces.
            if (voce == "paretePF_stampa_posMontanti")
            {
                // Every report returns at once when no wall is loaded, so the text box keeps
                // whatever it showed before.
                if (parete_PF_glob == null) return;

                // Assigning Text rather than appending discards the previous report.
                RTB_verifica.Text = "DATI COMPOSIZIONE PARETI\n\n";

                // One output line per row of Arr_Lx; GetLength(0) is the row count, so an array
                // with no rows prints only the heading.
                for (i = 0; i < parete_PF_glob.Arr_Lx.GetLength(0); i++)
                {
                    msg = "   maschio n. " + (i + 1).ToString() + " : ";

                    // Column 1 is the segment start and column 0 its length, both divided by 1000
                    // and rounded to three decimals to print metres: 2450 becomes 2.45.
                    xin = Math.Round(parete_PF_glob.Arr_Lx[i, 1] / 1000, 3);
                    msg += " xin = " + xin.ToString() + " m ; ";

                    L = Math.Round(parete_PF_glob.Arr_Lx[i, 0] / 1000, 3);
                    msg += " L = " + L.ToString() + " m ; ";

                    // Column 4 is rounded to a whole number and printed as the count of
                    // load-bearing studs.
                    npm = Math.Round(parete_PF_glob.Arr_Lx[i, 4], 0);
                    msg += " num. mont. portanti = " + npm.ToString() + " ; \n";

                    RTB_verifica.Text += msg;
                }

                RTB_verifica.Text += "\n\n DATI MONTANTI E PANNELLI\n\n";

                double x, y, lung, rot, tip;
                // Each PosMontanti entry is read at positions 0 to 4 as x, y, length, rotation and
                // type, so every entry needs at least five values. All five are rounded to
                // integers and printed without any unit conversion.
                for (i = 0; i < parete_PF_glob.PosMontanti.Count; i++)
                {
                    msg = "   n. " + (i + 1).ToString() + " : ";

                    x = Math.Round(parete_PF_glob.PosMontanti[i][0], 0);
                    msg += " x = " + x.ToString() + " ; ";

                    y = Math.Round(parete_PF_glob.PosMontanti[i][1], 0);
                    msg += " y = " + y.ToString() + " ; ";

                    lung = Math.Round(parete_PF_glob.PosMontanti[i][2], 0);
                    msg += " L = " + lung.ToString() + " ; ";

                    rot = Math.Round(parete_PF_glob.PosMontanti[i][3], 0);
                    msg += " Rot = " + rot.ToString() + " ; ";

                    tip = Math.Round(parete_PF_glob.PosMontanti[i][4], 0);
                    msg += " tipo = " + tip.ToString() + " ; \n";

                    RTB_verifica.Text += msg;
                }
                return;
            }
            // Report of the loads applied directly to the wall, taken from the Sollecitazioni
            // list, one block per load condition.
            if (voce == "paretePF_stampa_carichi_x_condizioni")
            {
                if (parete_PF_glob == null) return;

                RTB_verifica.Text = "SOLLECITAZIONI PARETE x CONDIZIONE (solo carichi direttamente applicati)\n\n";

                for (i = 0; i < parete_PF_glob.Arr_Lx.GetLength(0); i++)
                {
                    msg = "   maschio n. " + (i + 1).ToString() + " : ";

                    xin = Math.Round(parete_PF_glob.Arr_Lx[i, 1] / 1000, 3);
                    msg += " xin = " + xin.ToString() + " m ; ";

                    L = Math.Round(parete_PF_glob.Arr_Lx[i, 0] / 1000, 3);
                    msg += " L = " + L.ToString() + " m ; ";

                    // The stud count is appended only for walls with tipo 0.
                    if (parete_PF_glob.tipo == 0)
                    {
                        npm = Math.Round(parete_PF_glob.Arr_Lx[i, 4], 0);
                        msg += " num. mont. portanti = " + npm.ToString() + " ; \n";
                    }

                    RTB_verifica.Text += msg;
                }
                foreach (clSollecitazione soll in
                    parete_PF_glob.Sollecitazioni)
                {
                    // Wind and seismic records are dropped by a case-insensitive prefix test on
                    // tag, so "Vento_1" and "SISMA x" are both skipped. Wind records have a report
                    // of their own further down.
                    if (soll.tag.ToLower().StartsWith("vento"))
                        continue;
                    if (soll.tag.ToLower().StartsWith("sisma"))
                        continue;
                    msg = "";
                    // The condition description is looked up only in struttura_PF mode with a
                    // platform-frame structure present. Otherwise the block header shows the
                    // condition number followed by an empty description.
                    if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
                    {
                        // The lookup is keyed on soll.numero, while the header below prints
                        // soll.condizione_numero.
                        condizione = clFunctionsGen.func_find_condizione("", soll.numero, ref struttura_platformframe.Condizioni_Carico);
                        if (condizione != null) msg = condizione.descrizione;
                    }
                    // The leading spaces and newline leave a blank line before each condition
                    // block.
                    msg = "     \n cond. carico n. " + soll.condizione_numero.ToString() + "  :  " + msg + "\n";
                    RTB_verifica.Text += msg;

                    // Each force array prints one value per segment, separated by " | ". N is
                    // divided by 1000 and rounded to two decimals to show kN: 12500 becomes 12.5.
                    msg = "        N = ";
                    for (k = 0; k < soll.N.Length; k++)
                    {
                        xin = Math.Round(soll.N[k] / 1000, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN \n";
                    RTB_verifica.Text += msg;

                    msg = "        M = ";
                    for (k = 0; k < soll.M.Length; k++)
                    {
                        xin = Math.Round(soll.M[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kNm \n";
                    RTB_verifica.Text += msg;

                    msg = "        e = ";
                    for (k = 0; k < soll.e.Length; k++)
                    {
                        // e is printed as stored, only rounded to two decimals, and labelled in
                        // millimetres.
                        xin = Math.Round(soll.e[k], 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " mm (eccentricità carico N) \n";
                    RTB_verifica.Text += msg;

                    msg = "        V = ";
                    for (k = 0; k < soll.V.Length; k++)
                    {
                        xin = Math.Round(soll.V[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN\n";
                    RTB_verifica.Text += msg;

                    // Ni and Nf, the axial forces at the start and end of each segment, are
                    // printed in this report only for tipo 0 walls.
                    if (parete_PF_glob.tipo == 0)
                    {
                        msg = "        Ni = ";
                        for (k = 0; k < soll.Ni.Length; k++)
                        {
                            xin = Math.Round(soll.Ni[k] / 1000d, 2);
                            msg += xin.ToString() + " | ";
                        }
                        msg += " kN (sollecitazioni all'estremità iniziale del maschio) \n";
                        RTB_verifica.Text += msg;

                        msg = "        Nf = ";
                        for (k = 0; k < soll.Nf.Length; k++)
                        {
                            xin = Math.Round(soll.Nf[k] / 1000d, 2);
                            msg += xin.ToString() + " | ";
                        }
                        msg += " kN (sollecitazioni all'estremità finale del maschio)\n";
                        RTB_verifica.Text += msg;
                    }

                    // A dashed rule closes each condition block.
                    msg = "------------------------------\n";
                    RTB_verifica.Text += msg;

                }

                return;
            }
            // Report of the actions passed down from the walls above, read from
            // Sollecitazioni_Scarichi.
            if (voce == "paretePF_stampa_scarichi")
            {
                if (parete_PF_glob == null) return;

                RTB_verifica.Text = "SOLLECITAZIONI PARETE \n\n";


                // An empty list is taken to mean the structure has not been computed. The whole
                // text is then replaced by that message, and no segment table is printed.
                if (parete_PF_glob.Sollecitazioni_Scarichi.Count == 0)
                {
                    RTB_verifica.Text = " STRUTTURA NON CALCOLATA";
                    return;
                }

                // This second assignment replaces the heading set a few lines above, so only this
                // title is shown.
                RTB_verifica.Text = "SOLLECITAZIONI DERIVANTI DALLE PARETI SUPERIORI :\n\n";

                for (i = 0; i < parete_PF_glob.Arr_Lx.GetLength(0); i++)
                {
                    msg = "   maschio n. " + (i + 1).ToString() + " : ";

                    xin = Math.Round(parete_PF_glob.Arr_Lx[i, 1] / 1000, 3);
                    msg += " xin = " + xin.ToString() + " m ; ";

                    L = Math.Round(parete_PF_glob.Arr_Lx[i, 0] / 1000, 3);
                    msg += " L = " + L.ToString() + " m ; ";

                    if (parete_PF_glob.tipo == 0)
                    {
                        npm = Math.Round(parete_PF_glob.Arr_Lx[i, 4], 0);
                        msg += " num. mont. portanti = " + npm.ToString() + " ; \n";
                    }

                    RTB_verifica.Text += msg;
                }
                foreach (clSollecitazione soll in
                    parete_PF_glob.Sollecitazioni_Scarichi)
                {
                    // The same wind and seismic filter used in the direct-load report applies
                    // here.
                    if (soll.tag.ToLower().StartsWith("vento"))
                        continue;
                    if (soll.tag.ToLower().StartsWith("sisma"))
                        continue;
                    msg = "";
                    if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
                    {
                        condizione = clFunctionsGen.func_find_condizione("", soll.numero, ref struttura_platformframe.Condizioni_Carico);
                        if (condizione != null) msg = condizione.descrizione;
                    }

                    msg = "     \n cond. carico n. " + soll.condizione_numero.ToString() + "  :  " + msg + "\n";
                    RTB_verifica.Text += msg;

                    msg = "        N = ";
                    for (k = 0; k < soll.N.Length; k++)
                    {
                        xin = Math.Round(soll.N[k] / 1000, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN \n";
                    RTB_verifica.Text += msg;

                    msg = "        M = ";
                    for (k = 0; k < soll.M.Length; k++)
                    {
                        // M, in Nmm (N times e), is divided by 1e6 to give kNm: 3,500,000
                        // becomes 3.5.
                        xin = Math.Round(soll.M[k] / 1e6, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kNm \n";
                    RTB_verifica.Text += msg;

                    msg = "        e = ";
                    for (k = 0; k < soll.e.Length; k++)
                    {
                        xin = Math.Round(soll.e[k], 2);
                        msg += xin.ToString() + " | ";
                    }
                    // The label gives e as M over N. With M in Nmm and N in N this comes out in
                    // mm: 3,500,000 Nmm over 10,000 N gives 350.
                    msg += " mm (ecc e = M/N) \n";
                    RTB_verifica.Text += msg;

                    msg = "        V = ";
                    for (k = 0; k < soll.V.Length; k++)
                    {
                        xin = Math.Round(soll.V[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN \n";
                    // The separator goes into the same string as V, and this report prints no Ni
                    // or Nf.
                    msg += "------------------------------\n";
                    RTB_verifica.Text += msg;

                }

                return;
            }

            // Report of the per-condition actions from Sollecitazioni_condizione. Unlike the
            // direct-load report, it prints Ni and Nf for every wall type.
            if (voce == "paretePF_stampa_soll_x_condizioni")
            {
                if (parete_PF_glob == null) return;

                RTB_verifica.Text = "SOLLECITAZIONI PARETE x CONDIZIONE\n\n";
                
                for (i = 0; i < parete_PF_glob.Arr_Lx.GetLength(0); i++)
                {
                    msg = "   maschio n. " + (i + 1).ToString() + " : ";

                    xin = Math.Round(parete_PF_glob.Arr_Lx[i, 1] / 1000, 3);
                    msg += " xin = " + xin.ToString() + " m ; ";

                    L = Math.Round(parete_PF_glob.Arr_Lx[i, 0] / 1000, 3);
                    msg += " L = " + L.ToString() + " m ; ";

                    if (parete_PF_glob.tipo == 0)
                    {
                        npm = Math.Round(parete_PF_glob.Arr_Lx[i, 4], 0);
                        msg += " num. mont. portanti = " + npm.ToString() + " ; \n";
                    }

                    RTB_verifica.Text += msg;
                }
                foreach (clSollecitazione soll in
                    parete_PF_glob.Sollecitazioni_condizione)
                {
                    // Wind and seismic conditions are left out here as well; wind is shown by the
                    // vento report.
                    if (soll.tag.ToLower().StartsWith("vento"))
                        continue;
                    if (soll.tag.ToLower().StartsWith("sisma"))
                        continue;
                    msg = "";
                    if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
                    {
                        condizione = clFunctionsGen.func_find_condizione("", soll.numero, ref struttura_platformframe.Condizioni_Carico);
                        if (condizione != null) msg = condizione.descrizione;
                    }
                    msg = "     \n cond. carico n. " + soll.condizione_numero.ToString() + "  :  " + msg + "\n";
                    RTB_verifica.Text += msg;

                    msg = "        N = ";
                    for (k = 0; k < soll.N.Length; k++)
                    {
                        xin = Math.Round(soll.N[k] / 1000, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN \n";
                    RTB_verifica.Text += msg;

                    msg = "        M = ";
                    for (k = 0; k < soll.M.Length; k++)
                    {
                        xin = Math.Round(soll.M[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kNm \n";
                    RTB_verifica.Text += msg;

                    msg = "        e = ";
                    for (k = 0; k < soll.e.Length; k++)
                    {
                        xin = Math.Round(soll.e[k], 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " mm (eccentricità carico N) \n";
                    RTB_verifica.Text += msg;

                    msg = "        V = ";
                    for (k = 0; k < soll.V.Length; k++)
                    {
                        xin = Math.Round(soll.V[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN\n";
                    RTB_verifica.Text += msg;


                    // No tipo check here, so Ni and Nf are printed for every wall.
                    msg = "        Ni = ";
                    for (k = 0; k < soll.Ni.Length; k++)
                    {
                        xin = Math.Round(soll.Ni[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN (sollecitazioni all'estremità iniziale del maschio) \n";
                    RTB_verifica.Text += msg;

                    msg = "        Nf = ";
                    for (k = 0; k < soll.Nf.Length; k++)
                    {
                        xin = Math.Round(soll.Nf[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN (sollecitazioni all'estremità finale del maschio)\n";
                    RTB_verifica.Text += msg;

                    msg = "------------------------------\n";
                    RTB_verifica.Text += msg;

                }

                return;
            }
            // Per-condition report of the loads that come from upper walls.
            if (voce == "paretePF_stampa_sollsup_x_condizioni")
            {
                if (parete_PF_glob == null) return;

                RTB_verifica.Text = "SOLLECITAZIONI PARETE x CONDIZIONE (carichi derivanti da pareti superiori)\n\n";

                // The segment table repeats the one printed by the other reports, with the stud
                // count only for tipo 0.
                for (i = 0; i < parete_PF_glob.Arr_Lx.GetLength(0); i++)
                {
                    msg = "   maschio n. " + (i + 1).ToString() + " : ";

                    xin = Math.Round(parete_PF_glob.Arr_Lx[i, 1] / 1000, 3);
                    msg += " xin = " + xin.ToString() + " m ; ";

                    L = Math.Round(parete_PF_glob.Arr_Lx[i, 0] / 1000, 3);
                    msg += " L = " + L.ToString() + " m ; ";

                    if (parete_PF_glob.tipo == 0)
                    {
                        npm = Math.Round(parete_PF_glob.Arr_Lx[i, 4], 0);
                        msg += " num. mont. portanti = " + npm.ToString() + " ; \n";
                    }

                    RTB_verifica.Text += msg;
                }
                // This report reads the same Sollecitazioni_Scarichi list as the "scarichi"
                // report. It scales M by 1e6 as that report does, and adds Ni and Nf.
                foreach (clSollecitazione soll in
                    parete_PF_glob.Sollecitazioni_Scarichi)
                {
                    if (soll.tag.ToLower().StartsWith("vento"))
                        continue;
                    if (soll.tag.ToLower().StartsWith("sisma"))
                        continue;
                    msg = "";
                    if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
                    {
                        condizione = clFunctionsGen.func_find_condizione("", soll.numero, ref struttura_platformframe.Condizioni_Carico);
                        if (condizione != null) msg = condizione.descrizione;
                    }
                    msg = "     \n cond. carico n. " + soll.condizione_numero.ToString() + "  :  " + msg + "\n";
                    RTB_verifica.Text += msg;

                    msg = "        N = ";
                    for (k = 0; k < soll.N.Length; k++)
                    {
                        xin = Math.Round(soll.N[k] / 1000, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN \n";
                    RTB_verifica.Text += msg;

                    msg = "        M = ";
                    for (k = 0; k < soll.M.Length; k++)
                    {
                        xin = Math.Round(soll.M[k] / 1e6, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kNm \n";
                    RTB_verifica.Text += msg;

                    msg = "        e = ";
                    for (k = 0; k < soll.e.Length; k++)
                    {
                        xin = Math.Round(soll.e[k], 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " mm (eccentricità carico N) \n";
                    RTB_verifica.Text += msg;

                    msg = "        V = ";
                    for (k = 0; k < soll.V.Length; k++)
                    {
                        xin = Math.Round(soll.V[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN\n";
                    RTB_verifica.Text += msg;


                    msg = "        Ni = ";
                    for (k = 0; k < soll.Ni.Length; k++)
                    {
                        xin = Math.Round(soll.Ni[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN (sollecitazioni all'estremità iniziale del maschio) \n";
                    RTB_verifica.Text += msg;

                    msg = "        Nf = ";
                    for (k = 0; k < soll.Nf.Length; k++)
                    {
                        xin = Math.Round(soll.Nf[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN (sollecitazioni all'estremità finale del maschio)\n";
                    RTB_verifica.Text += msg;

                    msg = "------------------------------\n";
                    RTB_verifica.Text += msg;

                }

                return;
            }
            // Wind report: the direct wind action on the wall, the in-plane segment forces it
            // causes, and the wind pressures on the floor or roof pitches.
            if (voce == "paretePF_stampa_soll_vento")
            {
                if (parete_PF_glob == null) return;

                // The wall's actions are recomputed before printing, so this report reflects the
                // current data even when other reports show older lists.
                calcola_sollecitazioni_paretePF(parete_PF_glob);

                RTB_verifica.Text = "SOLLECITAZIONI PARETE : VENTO \n\n";

                double area_glob;

               // Area is divided by 1e6 to go from mm² to m²: 7,500,000 becomes 7.5.
               area_glob = parete_PF_glob.Area / 1e6;

                foreach (clSollecitazione soll in
                    parete_PF_glob.Sollecitazioni_condizione)
                {
                    // The filter is inverted here, so only records whose tag starts with "vento"
                    // are printed.
                    if (!soll.tag.ToLower().StartsWith("vento"))
                        continue;

                    msg = "";
                    if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
                    {
                        condizione = clFunctionsGen.func_find_condizione("", soll.numero, ref struttura_platformframe.Condizioni_Carico);
                        if (condizione != null) msg = condizione.descrizione;
                    }
                    // The header is built the same way as in the other reports, but without the
                    // leading blank line.
                    msg = "     cond. carico n. " + soll.condizione_numero.ToString() + "  :  " + msg + "\n";
                    string msg_app;
                    msg_app = msg;
                    double p;
                    // Only the first Vort element is used. It is printed rounded but unscaled,
                    // with a kN label.
                    msg = msg_app + "        Vort = " + Math.Round(soll.Vort[0],2) + " kN (carico diretto agente sulla parete)\n";
                    msg = msg + "        A = " + Math.Round(area_glob,2) + " m2 (area lorda parete)\n";
                    // p is Vort[0] divided by the gross area, and it is shown times 1000 as N/m²:
                    // 3 over 7.5 m² gives 0.4, printed as 400. A zero area makes the double
                    // division yield infinity or NaN rather than throw.
                    p = soll.Vort[0] / area_glob;
                    msg = msg + "        p, diretta = " + Math.Round(1000 * p,1) + " N/m2 (pressione diretta sulla parete)\n";

                    RTB_verifica.Text += msg;

                    // A caption introduces the in-plane N and V per segment, which are printed
                    // below.
                    RTB_verifica.Text += "\n sollecitazioni N,V nel piano della parete per maschio :\n ";

                    msg = "        N = ";
                    for (k = 0; k < soll.N.Length; k++)
                    {
                        xin = Math.Round(soll.N[k] / 1000, 2);
                        // Wind values use a wider "  |  " separator than the other reports.
                        msg += xin.ToString() + "  |  ";
                    }
                    msg += " kN \n";
                    RTB_verifica.Text += msg;

                    msg = "        V = ";
                    for (k = 0; k < soll.V.Length; k++)
                    {
                        xin = Math.Round(soll.V[k] / 1000d, 2);
                        msg += xin.ToString() + "  |  ";
                    }
                    msg += " kN \n";
                    msg += "---------------------------------\n\n";

                    RTB_verifica.Text += msg;
                }
                double vento_press;

                // The base pressure is the configured wind pressure divided by the configured cp.
                // Multiplying it by each pitch's cpe gives pv: 600 over 0.8 gives 750, and a cpe
                // of -0.4 gives -300 N/m².
                vento_press = Progetto.ParametriCalcolo.vento_pressione / Progetto.ParametriCalcolo.vento_cp;

                RTB_verifica.Text += "PRESSIONI VENTO IN SOLAI/COPERTURA:\n\n";
                RTB_verifica.Text += "   SOLAIO/FALDA 1 : \n";
                // One line per cpe value stored for the first floor or pitch.
                for (i= 0; i < parete_PF_glob.vento_cp_copertura_falda_in.Count;i++)
                {
                    msg = "     - ";
                    // Descriptions are matched to cpe values by index. If there are more cpe
                    // values than wind conditions, the extra lines carry no description and
                    // nothing is thrown.
                    if (i < Progetto.ParametriCalcolo.vento_condizioni.Count)
                    {                                            
                        msg += Progetto.ParametriCalcolo.vento_condizioni[i].descrizione;
                    }
                    msg += " :  cpe = " + parete_PF_glob.vento_cp_copertura_falda_in[i].ToString();
                    // pv is rounded to one decimal; the label states that positive values act
                    // downward.
                    msg += " ;  pv = " + Math.Round(vento_press * parete_PF_glob.vento_cp_copertura_falda_in[i], 1) + " N/m2 (positiva verso il basso)\n";

                    RTB_verifica.Text += msg;
                }
                // The second pitch is listed only when the ridge has a positive position and a
                // positive height, that is, for a two-pitch roof.
                if (parete_PF_glob.colmo_x > 0 && parete_PF_glob.colmo_h > 0)
                {
                    RTB_verifica.Text += "\n   FALDA 2 : \n";
                    for (i = 0; i < parete_PF_glob.vento_cp_copertura_falda_fin.Count; i++)
                    {
                        msg = "     - ";
                        if (i < Progetto.ParametriCalcolo.vento_condizioni.Count)
                        {
                            msg += Progetto.ParametriCalcolo.vento_condizioni[i].descrizione;
                        }
                        msg += " :  cpe = " + parete_PF_glob.vento_cp_copertura_falda_fin[i].ToString();
                        msg += " ;  pv = " + Math.Round(vento_press * parete_PF_glob.vento_cp_copertura_falda_fin[i], 1) + " N/m2 (positiva verso il basso)\n";

                        RTB_verifica.Text += msg;
                    }
                }

                return;
            }
            // Report of the combined actions per load combination, from Sollecitazioni_combinate.
            if (voce == "paretePF_stampa_soll_x_combinazione")
            {
                if (parete_PF_glob == null) return;

                // Recomputes the wall's actions first, as the wind report does.
                calcola_sollecitazioni_paretePF(parete_PF_glob);

                RTB_verifica.Text = "SOLLECITAZIONI PARETE x COMBINAZIONI\n\n";

                // When there are no combined results, the message is appended below the heading
                // rather than replacing it, and the method returns.
                if (parete_PF_glob.Sollecitazioni_combinate.Count == 0)
                {
                    RTB_verifica.Text += "STRUTTURA NON CALCOLATA";
                    return;
                }
                for (i = 0; i < parete_PF_glob.Arr_Lx.GetLength(0); i++)
                {
                    msg = "   maschio n. " + (i + 1).ToString() + " : ";

                    xin = Math.Round(parete_PF_glob.Arr_Lx[i, 1] / 1000, 3);
                    msg += " xin = " + xin.ToString() + " m ; ";

                    L = Math.Round(parete_PF_glob.Arr_Lx[i, 0] / 1000, 3);
                    msg += " L = " + L.ToString() + " m ; ";

                    if (parete_PF_glob.tipo == 0)
                    {
                        npm = Math.Round(parete_PF_glob.Arr_Lx[i, 4], 0);
                        msg += " num. mont. portanti = " + npm.ToString() + " ; \n";
                    }

                    RTB_verifica.Text += msg;
                }
                // combinazione is used only to read back the combination number for each header.
                clCombinazioneCarico combinazione;
                foreach (clSollecitazione soll in
                    parete_PF_glob.Sollecitazioni_combinate)
                {
                    // The combination number is found through soll.numero. Outside struttura_PF
                    // mode, or when no match is found, the header reads "comb. n. " with no
                    // number.
                    msg = "comb. n. ";
                    if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
                    {
                        combinazione = clFunctionsGen.func_find_combinazione("", soll.numero, ref struttura_platformframe.Combinazioni_Carico);
                        if (combinazione != null) msg += combinazione.numero.ToString();
                    }
                    RTB_verifica.Text += msg + " : \n ";

                    msg = "        N = ";
                    for (k = 0; k < soll.N.Length; k++)
                    {
                        xin = Math.Round(soll.N[k] / 1000, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN \n";
                    RTB_verifica.Text += msg;

                    msg = "        M = ";
                    for (k = 0; k < soll.M.Length; k++)
                    {
                        xin = Math.Round(soll.M[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kNm \n";
                    RTB_verifica.Text += msg;

                    msg = "        e = ";
                    for (k = 0; k < soll.e.Length; k++)
                    {
                        xin = Math.Round(soll.e[k], 2);
                        msg += xin.ToString() + " | ";
                    }
                    // The unit for e is stated without the explanatory note used in the other
                    // reports.
                    msg += " mm \n";
                    RTB_verifica.Text += msg;

                    msg = "        V = ";
                    for (k = 0; k < soll.V.Length; k++)
                    {
                        xin = Math.Round(soll.V[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN \n";
                    RTB_verifica.Text += msg;


                    msg = "        Ni = ";
                    for (k = 0; k < soll.Ni.Length; k++)
                    {
                        xin = Math.Round(soll.Ni[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    // Ni and Nf are printed for every wall type, with labels naming tension or
                    // compression at each end.
                    msg += " kN (sollecitazione trazione/compressione all'estremo iniziale) \n";
                    RTB_verifica.Text += msg;

                    msg = "        Nf = ";
                    for (k = 0; k < soll.Nf.Length; k++)
                    {
                        xin = Math.Round(soll.Nf[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN (sollecitazione trazione/compressione all'estremo finale) \n";
                    RTB_verifica.Text += msg;

                    // Every Vort element is printed here, divided by 1000 to show kN, as the
                    // out-of-plane shear per segment.
                    msg = "        Vort = ";
                    for (k = 0; k < soll.Vort.Length; k++)
                    {
                        xin = Math.Round(soll.Vort[k] / 1000d, 2);
                        msg += xin.ToString() + " | ";
                    }
                    msg += " kN (sollecitazione taglio ortogonale) \n";
                    RTB_verifica.Text += msg;

                    // Each combination block ends with a rule and a blank line.
                    RTB_verifica.Text += "------------------------------\n\n";

                }

            }
        }


        /// <summary>
        /// Swaps which half of split_VDRep_scelta is shown. If Panel1 is collapsed it is opened and
        /// Panel2 is collapsed; otherwise the reverse. Either way, one panel is visible after each
        /// click.
        /// </summary>
        private void testPanelSceltaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool pan_collaps;

            pan_collaps = split_VDRep_scelta.Panel1Collapsed;

            if (pan_collaps)
            {
                split_VDRep_scelta.Panel1Collapsed = false;
                split_VDRep_scelta.Panel2Collapsed = true;
                return;
            }

            split_VDRep_scelta.Panel1Collapsed = true;
            split_VDRep_scelta.Panel2Collapsed = false;
        }

        /// <summary>
        /// Reinitialises the platform-frame structure against Progetto, which is passed by
        /// reference. compila_TV("") then runs even when no structure exists.
        /// </summary>
        private void inizializzaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (struttura_platformframe != null)
            {
                struttura_platformframe.inizializza(ref Progetto);
            }
            compila_TV("");
        }

        /// <summary>
        /// Draws the spectra into the VD1 view; VD1 is passed by reference.
        /// </summary>
        private void spettriToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            disegna_spettri("", ref VD1);
        }

        /// <summary>
        /// Builds the path of a PDF in the "help" folder beside the executable, using Path.Combine
        /// so the separators are correct.
        /// </summary>
        private void moduloUnioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string xin = System.IO.Path.Combine(Application.StartupPath, "help");
            xin = System.IO.Path.Combine(xin, "Validazione_Legno_Unioni.pdf");
            // When the file is absent the click does nothing, and no message is shown.
            if (File.Exists(xin))
            { 
                // Process.Start with a document path opens it through the shell's file association
                // on the .NET Framework.
                System.Diagnostics.Process.Start(xin);
            }

        }

        private void carichiPareteToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void posizioneMontantiToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void sollecitazioniParetexCombianzioniToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void impostazioniToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void cboVisualThemePG1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies the theme whose name is the combo box's current text each time the selection
        /// changes.
        /// </summary>
        private void cboVisualThemePG1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string xin = cboVisualThemePG1.Text;
            imposta_PG1_theme(xin);
        }
    }
}
