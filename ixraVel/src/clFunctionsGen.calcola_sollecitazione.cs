/*
 * Converts floor and roof loads into per-panel axial force N, eccentricity e and shear Vort for
 * platform-frame wall panels, and copies service-class and 2018-column settings from floors or the
 * structure onto walls. For a distributed load, each overlapped panel gets a strip along the wall.
 * The strip is bounded by the panel edges (or gap midpoints) and by the load range. Its tributary
 * polygon is drawn as a temporary polyline in the VDPro document so its Area can be read. The load
 * times that area is split by the angle alfa into N and Vort, and e is merged with the panel's
 * earlier e as an N-weighted mean, so in func_calcola_sollecitazione successive calls accumulate
 * into the same sollecitazione. That routine also posts the load falling on openings and end
 * overhangs into a second sollecitazione found by tag, and
 * calcola_baricentro_area_sovraccarico_solaio supplies the polygon centroid used for floor-load
 * eccentricity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AxVDProLib5;

namespace ixraVel
{
    partial class clFunctionsGen
    {
       
        /// <summary>
        /// Adds one floor or roof load to the per-panel axial force N, eccentricity e and shear
        /// Vort held in sollecitazione. A distributed load accumulates on every panel it overlaps
        /// and is also split over openings and overhangs. A concentrated load is added to the
        /// first panel that contains it.
        /// </summary>
        public static void func_calcola_sollecitazione(double carico_val_kN,
                                                      clSovraccarico sovraccarico,
                                                      clSollecitazione sollecitazione,
                                                      clParete_PlatformFrame parete,
                                                      double alfa_orizz_gradi,
                                                      ref AxVDPro VD)
        {
            if (parete == null) return;
            else
            {
                // calcola le sollecitazioni sui pannelli della parete in esame 
                //   nella funzione della incidenza dello specifico carico

                double[,] Arr_Lx = parete.Arr_Lx;
                double val_ass;
                double L = sovraccarico.L;
                int i, nro;
                double dL;
                double carico_val_N;
                double h = parete.b;
                if (sovraccarico == null) return;
                if (Arr_Lx == null) return;
                if (Arr_Lx.Length < 1) return;
                if (sollecitazione == null) return;
                // nro is the panel count, one row of Arr_Lx per panel; the centre formula
                // Arr_Lx[i,1] + Arr_Lx[i,0]/2 used below shows that column 0 is the panel width
                // and column 1 its start abscissa.
                nro = Arr_Lx.GetLength(0);

                // alfa goes to radians because the sine part of each load becomes axial N and the
                // cosine part becomes Vort; at 90 degrees the whole load goes to N and the cosine
                // term, about 6e-17 times the load, rounds to 0 at 4 decimals.
                double alfa = Math.PI * alfa_orizz_gradi / 180.0;
                double Xin = sovraccarico.dXin;
                // The load occupies the abscissa range [Xin, XFin] along the wall, with XFin equal
                // to dXin + L.
                double XFin = sovraccarico.dXin + L - 0 * sovraccarico.dXfin;

                double corr_dX_cordolo_in = 0;
                double corr_dX_cordolo_fin = 0;

                parete.b_top();
                parete.max_sporgenze_in_fin(0);
                // Curb offsets widen the strip of the first and last panel and the clamping range
                // below; they are read from scostamenti_fili entries 0 and 2 only when esiste is
                // exactly 1, and stay 0 otherwise.
                if (parete.cordolo_solaio.esiste == 1)
                {
                    corr_dX_cordolo_in = parete.cordolo_solaio.scostamenti_fili[0] * (double)parete.cordolo_solaio.esiste;
                    corr_dX_cordolo_fin = parete.cordolo_solaio.scostamenti_fili[2] * (double)parete.cordolo_solaio.esiste;
                }

                // Loads are worked in N from here on; carico_val_kN is then reused as a per-panel
                // scratch value.
                carico_val_N = carico_val_kN * 1000;

                // A concentrated load collapses the range to the single abscissa Xin, which is
                // what the panel search in the concentrated branch tests against.
                if (!sovraccarico.carico.distribuito)
                {
                    L = 1;
                    XFin = Xin;
                }

                val_ass = carico_val_N;

                // Loads tagged sovr_parete leave every sollecitazione untouched.
                if (sovraccarico.tag == "sovr_parete") { return; }

                if (sovraccarico.carico.distribuito)
                {
                    // carico distribuito

                    double incid_X;
                    double incid_Y;
                    double incidenza;
                    double incidenza_r;
                    double ecc;
                    double N, f;
                    double l1;
                    double Xtemp;

                    double[] pv0 = parete.alfa_top();
                    dL = pv0[0];
                    double[] P1up= new double[]{Xin-corr_dX_cordolo_in,0};
                    double[] P2up = new double[] {XFin-corr_dX_cordolo_in,0};
                 
                    double[] P1dwn;
                    double[] P2dwn;
                    double dalfa = sovraccarico.solaio_alfa * Math.PI/180;

                    // For a load not tied to a floor (solaio_numero 0) the right-hand depths are
                    // set from distribuito_rate_in_fin times 1000; this writes into the
                    // sovraccarico object itself, so the values persist after the call.
                    if (sovraccarico.solaio_numero == 0)
                    {
                        sovraccarico.solaio_Lin_dx = 1000 * sovraccarico.distribuito_rate_in_fin[0];
                        sovraccarico.solaio_Lfin_dx = 1000 * sovraccarico.distribuito_rate_in_fin[1];
                    }

                    // Each side depth is divided by sin(dalfa) so that a step of that length at
                    // angle dalfa covers the depth measured normal to the wall: at 90 degrees the
                    // depth is unchanged, at 30 degrees it doubles. Negative depths count as 0.
                    // P1dwn–P2dwn become the boundary on the negative side and P3up–P3dwn the one
                    // on the positive side.
                    l1 = Math.Max(0, sovraccarico.solaio_Lin_sx);
                    val_ass = l1 / Math.Sin(dalfa);
                    P1dwn = geomPolar(P1up, dalfa, -val_ass);


                    l1 = Math.Max(0, sovraccarico.solaio_Lfin_sx);
                    val_ass = l1 / Math.Sin(dalfa);
                    P2dwn = geomPolar(P2up, dalfa, -val_ass);

                    l1 = Math.Max(0, sovraccarico.solaio_Lin_dx);
                    val_ass = l1 / Math.Sin(dalfa);
                    double[] P3up = geomPolar(P1up, dalfa, val_ass);

                    l1 = Math.Max(0, sovraccarico.solaio_Lfin_dx);
                    val_ass = l1 / Math.Sin(dalfa);
                    double[] P3dwn = geomPolar(P2up, dalfa, val_ass);



                    // Any exception inside shows a message box and skips the remaining panels and
                    // openings for this load; changes already written to sollecitazione stay.
                    try
                    {
                        // The result arrays must hold one entry per panel, so a missing or
                        // differently sized N triggers inizializza(nro) before any index is read.
                        if (sollecitazione.N == null) sollecitazione.inizializza(nro);
                        if (sollecitazione.N.Length != nro) sollecitazione.inizializza(nro);

                        if (parete.numero == 6) l1 = 1 * l1;
                        // A floor-linked load whose floor area is under 0.001 ends the call here,
                        // before both the panels and the openings are touched.
                        if (sovraccarico.solaio_numero > 0 && sovraccarico.solaio_Area < 0.001) return;

                        double X1p, X2p;
                        double Xtp,XFtp;
                        for (i = 0; i < nro; i++)
                        {
                            // A panel is skipped unless it overlaps the load range; touching ends
                            // do not count. For example, a panel starting at 0 with width 600 is
                            // skipped for Xin = 600, because 600 <= 600.
                            if ((Arr_Lx[i, 1] + Arr_Lx[i, 0] <= Xin) || (Arr_Lx[i, 1] >= XFin)) continue;


                            // By default the strip spans exactly the panel, from its start to
                            // start plus width.
                            Xtp  = Arr_Lx[i, 1];
                            XFtp = Arr_Lx[i, 1] + Arr_Lx[i, 0];

                            // When the wall has a standard-archive number, a 0 in column 7 or 8
                            // moves that strip edge to the middle of the gap with the neighbouring
                            // panel, and a 1 keeps the panel edge. For example, a previous panel
                            // starting at 0 with width 600 and this one starting at 1000 give Xtp
                            // = 0.5*(600 + 0 + 1000) = 800.
                            if (parete.num_archivio_std>=0)
                            {

                                if(i>0 && Arr_Lx[i, 7] ==0) Xtp = 0.5*((Arr_Lx[i - 1, 0]) + (Arr_Lx[i - 1, 1]+Arr_Lx[i , 1]));
                                if (Arr_Lx[i, 7] == 1 && i > 0) Xtp = Arr_Lx[i, 1];
                                if( i< (Arr_Lx.GetLength(0)-1) && Arr_Lx[i, 8] == 0) XFtp = 0.5 * (Arr_Lx[i, 0] + (Arr_Lx[i, 1] + Arr_Lx[i + 1, 1]));
                                if(Arr_Lx[i, 8] ==1 && i< (Arr_Lx.GetLength(0)-1)) XFtp = (Arr_Lx[i, 0] + Arr_Lx[i, 1]);

                                // The outer edges of the first and last panel are pushed out by
                                // the curb offsets so that curb load reaches the end panels.
                                if (i == 0) Xtp -= corr_dX_cordolo_in;
                                if (i == nro -1) XFtp += corr_dX_cordolo_fin;
                            }

                            // Strip edges are projected onto the wall's top line with x_prog_top,
                            // the same coordinate the load range uses.
                            X1p = parete.x_prog_top(Xtp); // top point
                            X2p = parete.x_prog_top(XFtp); // top point

                            // The strip is clipped to the load range, widened by the curb offsets
                            // at both ends.
                            if (X1p < Xin - corr_dX_cordolo_in) X1p = (Xin - corr_dX_cordolo_in);
                            if (X2p > XFin + corr_dX_cordolo_fin) X2p = (XFin  + corr_dX_cordolo_fin);

                            // A strip left with no positive length after clipping carries nothing,
                            // so the panel keeps its values.
                            l1 = X2p - X1p;
                            if (l1 <= 0) continue;

                            double[] P1 = new double[] { X1p, 0 };
                            double[] P2 = new double[] { X2p, 0 };

                            // Rays at angle dalfa through each strip end meet the positive
                            // boundary P3up–P3dwn at P3 and P4 and the negative boundary
                            // P1dwn–P2dwn at P5 and P6, giving the strip's tributary
                            // quadrilateral.
                            double[] P2upr = geomPolar(P1, dalfa, 100);
                            double[] P3 = geomInters(0, P1, P2upr, P3up, P3dwn);

                            double[] P4up = geomPolar(P2, dalfa, 100);
                            double[] P4 = geomInters(0, P2, P4up, P3up, P3dwn);

                            double[] P1of = geomPolar(P1, dalfa, -100);
                            double[] P5 = geomInters(0, P1, P1of, P1dwn, P2dwn);

                            double[] P1of1 = geomPolar(P2, dalfa, -100);
                            double[] P6 = geomInters(0, P2, P1of1, P1dwn, P2dwn);

                            // The closed polyline P1-P3-P4-P6-P5-P1 is built in a block named
                            // "temp" in the active VDPro document only so that its Area property
                            // can measure the quadrilateral.
                            VDProLib5.vdBlock vdblk = VD.ActiveDocument.Blocks.Add("temp", P1);
                            VDProLib5.vdPolyline vdpoly = vdblk.AddPolyLine(P1);
                            vdpoly.AppendVertex(P3);
                            vdpoly.AppendVertex(P4);
                            vdpoly.AppendVertex(P6);
                            vdpoly.AppendVertex(P5);
                            vdpoly.AppendVertex(P1);

                            // incid_Y is the polygon area divided by 10^6, and it is the factor
                            // that multiplies the load value.
                            incid_Y = vdpoly.Area / 1000000;

                            double area2 = geom_get_Area_poligono_beta((double[,])vdpoly.VertexList,null,"fcl.1 : " + parete.numero.ToString()+"-sov:"+sovraccarico.numero.ToString()+"\n tratto:"+i.ToString());

                            area2 = area2 / 1000000.0;
                            double area3 = sovraccarico.get_Area_porzione(X1p, X2p, parete) / 1000000.0;


                            carico_val_kN = carico_val_N * incid_Y;
                            // The default eccentricity is the strip midpoint minus the panel
                            // centre. For example, a strip from 1000 to 1400 on a panel starting
                            // at 1000 with width 600 gives 1200 - 1300 = -100.
                            val_ass = (P2[0] + P1[0]) / 2 - (Arr_Lx[i, 1] + Arr_Lx[i, 0] / 2);
                            if (Math.Abs(val_ass) > 800) carico_val_kN = 0;

                            // calcolo la eccentricit dellarea di sovraccarico rispetto al centro del pannello 
                            //     valida solo se sono stati indtrodotti gli angoli di rotazione dei sovraccarichi  
                            //     ipotizzando tutti gli elementi di pari rigidezza
                            double[] Gflr = calcola_baricentro_area_sovraccarico_solaio(P3, P4, P6, P5);
                            // For a floor-linked load with a centroid available, the eccentricity
                            // comes instead from the polygon centroid, mapped from the top line to
                            // the base by x_prog_from_top_to_base, minus the panel centre, rounded
                            // to 2 decimals.
                            if (Gflr != null && sovraccarico.solaio_numero>0)
                            {

                                ecc = parete.x_prog_from_top_to_base(Gflr[0]) ;


                                ecc -= (Arr_Lx[i, 1] + (Arr_Lx[i, 0] / 2));
                                ecc = Math.Round(ecc, 2);

                                if (Math.Abs(ecc) > Math.Abs(val_ass)) val_ass = ecc;
                                else val_ass = ecc;
                            }

                            // The new eccentricity is the N-weighted mean of the panel's previous
                            // e and this load's eccentricity; a stored |e| above 999999 counts as
                            // 0.
                            N = sollecitazione.N[i];
                            f = sollecitazione.e[i];
                            if (Math.Abs(f) > 999999) f = 0;
                            carico_val_kN = carico_val_N * incid_Y;
                            incid_X = Math.Round(carico_val_kN * Math.Sin(alfa), 4);
                            if(incid_X>0)incid_X=incid_X* 1;

                            // Example: a panel already at N = 10000 with e = 0 that gains incid_X
                            // = 5000 at eccentricity 300 ends with N = 15000 and e = 1500000 /
                            // 15000 = 100.
                            incidenza = N + incid_X;
                            incidenza_r = N * f + incid_X * val_ass;

                            // When the summed N is exactly 0, e is set to 0 instead of dividing by
                            // zero.
                            Xtemp = 0; if(incidenza!=0) Xtemp = incidenza_r / incidenza;

                            // The eccentricity is kept within the panel: with width 600, a
                            // computed e of -450 becomes -300.
                            if (Math.Abs(Xtemp) > Arr_Lx[i, 0]/2) Xtemp = Math.Sign(Xtemp) * Arr_Lx[i, 0] / 2;


                            sollecitazione.N[i] = incidenza;
                            sollecitazione.e[i] = Xtemp;

                            // The horizontal part, load times cos(alfa) rounded to 4 decimals, is
                            // summed into Vort without any eccentricity bookkeeping.
                            sollecitazione.Vort[i] = sollecitazione.Vort[i] + Math.Round(carico_val_kN * Math.Cos(alfa), 4);


                            if (Math.Abs(Xtemp) > 2000) carico_val_kN = Xtemp * carico_val_kN / Xtemp;
                            if ((parete.numero == 3) && i == 2) carico_val_kN = Xtemp * carico_val_kN / Xtemp;                            

                        }

                        // The load over openings and overhangs goes to a separate sollecitazione.
                        // It is first looked up in parete.Sollecitazioni_aperture_sbalzi under
                        // "tag-" plus this sollecitazione's tag, and otherwise obtained from
                        // sollecitazione_aperture_check.
                        string tag = sollecitazione.tag;

                        clSollecitazione sollecitazione1 = func_find_sollecitazione("tag-" + sollecitazione.tag,0, ref parete.Sollecitazioni_aperture_sbalzi);
                        if (sollecitazione1 == null)  sollecitazione1 = parete.sollecitazione_aperture_check(tag);

                        double areatemp = 0;

                        // Entries of sollecitazione1.N are laid out as index 0 for the start
                        // overhang, 1 to Aperture.Count for the openings in list order, and max_i
                        // - 1 for the end overhang.
                        int max_i = parete.Aperture.Count + 2;  // il +2 perch devono prendere in considerazione gli sbalzi superiore e inferiore

                        if (parete.numero == 8) parete.numero = 8;

                        // With a curb, the part of the load before abscissa 0 goes to entry 0, and
                        // the part from the projected wall end x_prog_top(parete.b) onward goes to
                        // the last entry, each with its area from get_Area_porzione converted by
                        // 10^6.
                        if (parete.cordolo_solaio.esiste == 1)
                        {
                            areatemp = sovraccarico.get_Area_porzione(Math.Min(0,sovraccarico.dXin), 0, parete)/1000000.0;
                            carico_val_kN = carico_val_N*areatemp;
                            sollecitazione1.N[0] += Math.Round(-carico_val_kN, 2);

                            double XXin = parete.x_prog_top(parete.b); areatemp = sovraccarico.get_Area_porzione(XXin, -1.0, parete) / 1000000.0;
                            carico_val_kN = carico_val_N * areatemp;
                            sollecitazione1.N[max_i - 1 ] += Math.Round(-carico_val_kN, 2);

                        }
                        // Each opening's start ap.x and end ap.x + ap.b are projected onto the top
                        // line, and the load area over that span is added to its entry.
                        for (i = 1; i < max_i - 1; i++)  
                        {
                          
                            clApertura ap = parete.Aperture[i-1];
                            double X1 = parete.x_prog_top(ap.x);
                            double X2 = parete.x_prog_top(ap.x+ap.b);
                            
                            // An opening is skipped when it starts at or after the load end or
                            // ends before the load start. Unlike the panel test, an opening ending
                            // exactly at dXin is still processed.
                            if ((X1 >= (sovraccarico.dXin + sovraccarico.L)) || (X2 < (sovraccarico.dXin))) continue;
                            
                            areatemp = sovraccarico.get_Area_porzione(X1, X2,parete) / 1000000.0;
                            
                            carico_val_kN = carico_val_N * areatemp;
                            // Opening and overhang loads are added with a negative sign and
                            // rounded to 2 decimals, so repeated loads accumulate as negative
                            // totals.
                            sollecitazione1.N[i] += Math.Round(-carico_val_kN, 2);



                        }

                    }
                    catch (Exception exx) { MessageBox.Show("errore in fase di calcolo del carico distribuito (cod Ad6598)\n\n " + exx.Message); }
                }
                else
                {
                    //---------------------------------------------------------------------
                    //  carico concentrato
                    try
                    {
                        // With XFin equal to Xin, a panel qualifies when Xin lies within [start,
                        // start + width], ends included. For example, a panel starting at 1200
                        // with width 600 takes a load at Xin = 1500, and its own eccentricity is
                        // 1500 - 1200 - 300 = 0.
                        for (i = 0; i < Arr_Lx.GetLength(0); i++)
                        {
                            // Concentrated load: the first panel containing Xin takes it all. N
                            // and Vort are added to the loads the panel already carries, and the
                            // loop stops.
                            if ((Arr_Lx[i, 1] + Arr_Lx[i, 0] < Xin) || (Arr_Lx[i, 1] > XFin)) continue;
                            double N = sollecitazione.N[i];
                            // The axial share is the load in N times sin(alfa), rounded to 10
                            // decimals.
                            double dN = Math.Round(carico_val_N * Math.Sin(alfa), 10);
                            sollecitazione.N[i] = N + dN;
                            // Eccentricity of the point load from the panel centre, combined with
                            // the earlier loads' one as their mean weighted by N (0 when the
                            // total is 0), then clamped below to half the panel width.
                            sollecitazione.e[i] = N + dN == 0 ? 0 : (N * sollecitazione.e[i] + dN * (Xin - (Arr_Lx[i, 1]) - 0.5 * Arr_Lx[i, 0])) / (N + dN);    // nuovo 07/12/2012

                            if (Math.Abs(sollecitazione.e[i]) > Arr_Lx[i, 0] / 2)
                            {
                                sollecitazione.e[i] = Math.Sign(sollecitazione.e[i]) * Arr_Lx[i, 0] / 2;
                            }

                            sollecitazione.Vort[i] += Math.Round(carico_val_N * Math.Cos(alfa), 10);
                            break;
                        }
                    }
                    catch (Exception ex) { MessageBox.Show("errore in fase di calcolod el carico concentrato.\n " + ex.Message); }
                }

            }
        }


        /// <summary>
        /// Computes the wall's start and end curb offsets, taking the largest overhangs from
        /// max_sporgenze_in_fin(0) whenever an offset comes out zero, and then iterates the wall's
        /// loads.
        /// </summary>
        public static void parete_calcola_sollecitazioni_sbarzi_architravi(ref clParete_PlatformFrame parete)
        {
            if (parete == null) return;

            int nro_ap = parete.Aperture.Count; // numero delle aperture
            double[] temp_max = parete.max_sporgenze_in_fin(0); // 0 della parete



            // The offset is the scostamenti_fili entry times esiste, so it is 0 when esiste is 0
            // and then falls back to temp_max[0]; the end offset works the same way with entry 2
            // and temp_max[1].
            double  corr_dX_cordolo_in = parete.cordolo_solaio.scostamenti_fili[0] * (double)parete.cordolo_solaio.esiste;
            if (corr_dX_cordolo_in == 0) corr_dX_cordolo_in = temp_max[0];

            double corr_dX_cordolo_fin = parete.cordolo_solaio.scostamenti_fili[2] * (double)parete.cordolo_solaio.esiste;
            if (corr_dX_cordolo_fin == 0) corr_dX_cordolo_fin = temp_max[1];


                foreach (clSovraccarico carico in parete.carichi)
                {
                }
        }


        /// <summary>
        /// Repeats the per-panel distributed computation of func_calcola_sollecitazione with these
        /// differences: the curb offsets are always multiplied by esiste rather than gated on
        /// esiste == 1, b_top and max_sporgenze_in_fin are not called, and nothing is posted to
        /// openings or overhangs. In the concentrated case, the first matching panel's N, e and
        /// Vort are overwritten rather than added to.
        /// </summary>
        public static void func_calcola_sollecitazione_sbalzi_architravi(double carico_val_kN,
                                                     clSovraccarico sovraccarico,
                                                     clSollecitazione sollecitazione,
                                                     clParete_PlatformFrame parete,
                                                     double alfa_orizz_gradi,
                                                     ref AxVDPro VD)
        {

            if (parete == null) return;
            else
            {
                // calcola le sollecitazioni sui pannelli della parete in esame 
                //   nella funzione della incidenza dello specifico carico

                double[,] Arr_Lx = parete.Arr_Lx;
                double val_ass;
                double L = sovraccarico.L;
                int i, nro;
                double dL;
                double carico_val_N;
                double h = parete.b;
                if (sovraccarico == null) return;
                if (Arr_Lx == null) return;
                if (Arr_Lx.Length < 1) return;
                if (sollecitazione == null) return;
                nro = Arr_Lx.GetLength(0);

                double alfa = Math.PI * alfa_orizz_gradi / 180.0;
                double Xin = sovraccarico.dXin;
                double XFin = sovraccarico.dXin + L - 0 * sovraccarico.dXfin;
              
                // Multiplying by esiste makes the offsets 0 for a wall without a curb and scales
                // them by esiste for any other value.
                double corr_dX_cordolo_in = parete.cordolo_solaio.scostamenti_fili[0] * (double)parete.cordolo_solaio.esiste;
                double corr_dX_cordolo_fin = parete.cordolo_solaio.scostamenti_fili[2] * (double)parete.cordolo_solaio.esiste;


                carico_val_N = carico_val_kN * 1000;

                if (!sovraccarico.carico.distribuito)
                {
                    L = 1;
                    XFin = Xin;
                }

                val_ass = carico_val_N;

                if (sovraccarico.tag == "sovr_parete") { return; }

                if (sovraccarico.carico.distribuito)
                {
                    // carico distribuito

                    double incid_X;
                    double incid_Y;
                    double incidenza;
                    double incidenza_r;
                    double ecc;
                    double N, f;
                    double l1;
                    double Xtemp;

                    double[] pv0 = parete.alfa_top();
                    dL = pv0[0];
                    double[] P1up = new double[] { Xin - corr_dX_cordolo_in, 0 };
                    double[] P2up = new double[] { XFin - corr_dX_cordolo_in, 0 };

                    double[] P1dwn;
                    double[] P2dwn;
                    double dalfa = sovraccarico.solaio_alfa * Math.PI/180;

                    if (sovraccarico.solaio_numero == 0)
                    {
                        sovraccarico.solaio_Lin_dx = 1000 * sovraccarico.distribuito_rate_in_fin[0];
                        sovraccarico.solaio_Lfin_dx = 1000 * sovraccarico.distribuito_rate_in_fin[1];
                    }

                    l1 = Math.Max(0, sovraccarico.solaio_Lin_sx);
                    val_ass = l1 / Math.Sin(dalfa);
                    P1dwn = geomPolar(P1up, dalfa, -val_ass);


                    l1 = Math.Max(0, sovraccarico.solaio_Lfin_sx);
                    val_ass = l1 / Math.Sin(dalfa);
                    P2dwn = geomPolar(P2up, dalfa, -val_ass);

                    l1 = Math.Max(0, sovraccarico.solaio_Lin_dx);
                    val_ass = l1 / Math.Sin(dalfa);
                    double[] P3up = geomPolar(P1up, dalfa, val_ass);

                    l1 = Math.Max(0, sovraccarico.solaio_Lfin_dx);
                    val_ass = l1 / Math.Sin(dalfa);
                    double[] P3dwn = geomPolar(P2up, dalfa, val_ass);



                    try
                    {
                        if (sollecitazione.N == null) sollecitazione.inizializza(nro);
                        if (sollecitazione.N.Length != nro) sollecitazione.inizializza(nro);

                       
                        // Floor-linked loads with an area under 0.001 leave the panels untouched.
                        if (sovraccarico.solaio_numero > 0 && sovraccarico.solaio_Area < 0.001) return;

                        double X1p, X2p;
                        double Xtp, XFtp;
                        for (i = 0; i < nro; i++)
                        {
                            // The same overlap test, strip-edge rules and top-line projection as
                            // in func_calcola_sollecitazione decide which panels take part and
                            // over what span.
                            if ((Arr_Lx[i, 1] + Arr_Lx[i, 0] <= Xin) || (Arr_Lx[i, 1] >= XFin)) continue;


                            Xtp = Arr_Lx[i, 1];
                            XFtp = Arr_Lx[i, 1] + Arr_Lx[i, 0];

                            if (parete.num_archivio_std >= 0)
                            {

                                if (i > 0 && Arr_Lx[i, 7] == 0) Xtp = 0.5 * ((Arr_Lx[i - 1, 0]) + (Arr_Lx[i - 1, 1] + Arr_Lx[i, 1]));
                                if (Arr_Lx[i, 7] == 1 && i > 0) Xtp = Arr_Lx[i, 1];
                                if (i < (Arr_Lx.GetLength(0) - 1) && Arr_Lx[i, 8] == 0) XFtp = 0.5 * (Arr_Lx[i, 0] + (Arr_Lx[i, 1] + Arr_Lx[i + 1, 1]));
                                if (Arr_Lx[i, 8] == 1 && i < (Arr_Lx.GetLength(0) - 1)) XFtp = (Arr_Lx[i, 0] + Arr_Lx[i, 1]);

                                if (i == 0) Xtp -= corr_dX_cordolo_in;
                                if (i == nro - 1) XFtp += corr_dX_cordolo_fin;
                            }

                            X1p = parete.x_prog_top(Xtp); // top point
                            X2p = parete.x_prog_top(XFtp); // top point

                            if (X1p < Xin - corr_dX_cordolo_in) X1p = (Xin - corr_dX_cordolo_in);
                            if (X2p > XFin + corr_dX_cordolo_fin) X2p = (XFin + corr_dX_cordolo_fin);


                            l1 = X2p - X1p;
                            if (l1 <= 0) continue;

                            double[] P1 = new double[] { X1p, 0 };
                            double[] P2 = new double[] { X2p, 0 };

                            double[] P2upr = geomPolar(P1, dalfa, 100);
                            double[] P3 = geomInters(0, P1, P2upr, P3up, P3dwn);

                            double[] P4up = geomPolar(P2, dalfa, 100);
                            double[] P4 = geomInters(0, P2, P4up, P3up, P3dwn);

                            double[] P1of = geomPolar(P1, dalfa, -100);
                            double[] P5 = geomInters(0, P1, P1of, P1dwn, P2dwn);

                            double[] P1of1 = geomPolar(P2, dalfa, -100);
                            double[] P6 = geomInters(0, P2, P1of1, P1dwn, P2dwn);

                            VDProLib5.vdBlock vdblk = VD.ActiveDocument.Blocks.Add("temp", P1);
                            VDProLib5.vdPolyline vdpoly = vdblk.AddPolyLine(P1);
                            vdpoly.AppendVertex(P3);
                            vdpoly.AppendVertex(P4);
                            vdpoly.AppendVertex(P6);
                            vdpoly.AppendVertex(P5);
                            vdpoly.AppendVertex(P1);

                            incid_Y = vdpoly.Area / 1000000;

                            double area3 = sovraccarico.get_Area_porzione(X1p, X2p, parete) / 1000000.0;


                            carico_val_kN = carico_val_N * incid_Y;
                            val_ass = (P2[0] + P1[0]) / 2 - (Arr_Lx[i, 1] + Arr_Lx[i, 0] / 2);
                            if (Math.Abs(val_ass) > 800) carico_val_kN = 0;

                            // calcolo la eccentricit dellarea di sovraccarico rispetto al centro del pannello 
                            //     valida solo se sono stati indtrodotti gli angoli di rotazione dei sovraccarichi  
                            //     ipotizzando tutti gli elementi di pari rigidezza
                            double[] Gflr = calcola_baricentro_area_sovraccarico_solaio(P3, P4, P6, P5);
                            if (Gflr != null && sovraccarico.solaio_numero > 0)
                            {

                                ecc = parete.x_prog_from_top_to_base(Gflr[0]);


                                ecc -= (Arr_Lx[i, 1] + (Arr_Lx[i, 0] / 2));
                                ecc = Math.Round(ecc, 2);

                                if (Math.Abs(ecc) > Math.Abs(val_ass)) val_ass = ecc;
                                else val_ass = ecc;
                            }

                            N = sollecitazione.N[i];
                            f = sollecitazione.e[i];
                            if (Math.Abs(f) > 999999) f = 0;
                            // The panel merge is the same N-weighted mean as in
                            // func_calcola_sollecitazione, with e clamped to half the panel width.
                            carico_val_kN = carico_val_N * incid_Y;
                            incid_X = Math.Round(carico_val_kN * Math.Sin(alfa), 4);
                            if (incid_X > 0) incid_X = incid_X * 1;

                            incidenza = N + incid_X;
                            incidenza_r = N * f + incid_X * val_ass;

                            Xtemp = 0; if (incidenza != 0) Xtemp = incidenza_r / incidenza;

                            if (Math.Abs(Xtemp) > Arr_Lx[i, 0] / 2) Xtemp = Math.Sign(Xtemp) * Arr_Lx[i, 0] / 2;


                            sollecitazione.N[i] = incidenza;
                            sollecitazione.e[i] = Xtemp;

                            sollecitazione.Vort[i] = sollecitazione.Vort[i] + Math.Round(carico_val_kN * Math.Cos(alfa), 4);


                            if (Math.Abs(Xtemp) > 2000) carico_val_kN = Xtemp * carico_val_kN / Xtemp;
                            if ((parete.numero == 3) && i == 2) carico_val_kN = Xtemp * carico_val_kN / Xtemp;

                        }

                    }
                    catch (Exception exx) { MessageBox.Show("errore in fase di calcolo del carico distribuito (cod Ad6598)\n\n " + exx.Message); }
                }
                else
                {
                    //---------------------------------------------------------------------
                    //  carico concentrato
                    try
                    {
                        // Only the first panel containing Xin is written, and its N, e and Vort
                        // are replaced by this load's values alone, so any earlier load on that
                        // panel is lost from these arrays.
                        for (i = 0; i < Arr_Lx.GetLength(0); i++)
                        {
                            if ((Arr_Lx[i, 1] + Arr_Lx[i, 0] < Xin) || (Arr_Lx[i, 1] > XFin)) continue;
                            sollecitazione.N[i] = Math.Round(carico_val_N * Math.Sin(alfa), 10);
                            sollecitazione.e[i] = Xin - (Arr_Lx[i, 1]) - 0.5 * Arr_Lx[i, 0];    // nuovo 07/12/2012

                            if (Math.Abs(sollecitazione.e[i]) > Arr_Lx[i, 0] / 2)
                            {
                                sollecitazione.e[i] = Math.Sign(sollecitazione.e[i]) * Arr_Lx[i, 0] / 2;
                            }

                            sollecitazione.Vort[i] = Math.Round(carico_val_N * Math.Cos(alfa), 10);
                            break;
                        }
                    }
                    catch (Exception ex) { MessageBox.Show("errore in fase di calcolod el carico concentrato.\n " + ex.Message); }
                }

            }
        }
        /// <summary>
        /// Finds the centroid of the quadrilateral Pup_sx, Pup_dx, Pdwn_dx, Pdwn_sx by splitting it
        /// along each diagonal into two triangles. Each triangle centroid comes from intersecting
        /// two medians, and the quadrilateral's centroid is where the line joining one pair of
        /// triangle centroids crosses the line joining the other pair. For the rectangle
        /// (0,1),(2,1),(2,0),(0,0), the pairs (2/3,1/3)-(4/3,2/3) and (4/3,1/3)-(2/3,2/3) cross at
        /// (1,0.5).
        /// </summary>
        public static double[] calcola_baricentro_area_sovraccarico_solaio(double[] Pup_sx, double[] Pup_dx, double[] Pdwn_dx, double[] Pdwn_sx)
        {

            double[] Gxy = new double[2];

            // The corners must be in order: upper-left not right of upper-right, lower-left not
            // right of lower-right, and each upper point not below the lower point on its side.
            // Otherwise the result is null, which the callers treat as no centroid.
            if (Pup_sx[0] > Pup_dx[0]) return null;
            if (Pup_sx[1] < Pdwn_sx[1]) return null;
            if (Pdwn_sx[0] > Pdwn_dx[0]) return null;
            if (Pup_dx[1] < Pdwn_dx[1]) return null;

            
            // This is the triangle Pup_sx, Pdwn_sx, Pdwn_dx, whose medians run from Pup_sx to the
            // bottom-edge midpoint and from Pdwn_dx to the left-edge midpoint. Any failed midpoint
            // or intersection returns (0,0) rather than null.
            double[] mp = geomMidPoint(Pup_sx, Pdwn_sx);
            if (mp == null) return Gxy;
            double[] mp2 = geomMidPoint(Pdwn_sx, Pdwn_dx);
            if (mp2 == null) return Gxy;
            double[] Gfl_dx = geomInters(0, Pup_sx, mp2, Pdwn_dx, mp);
            if (Gfl_dx == null) return Gxy;

            // This is the triangle Pup_sx, Pup_dx, Pdwn_dx, the other half of the split along
            // diagonal Pup_sx–Pdwn_dx.
            mp = geomMidPoint(Pup_sx, Pup_dx);
            if (mp == null) return Gxy;
            mp2 = geomMidPoint(Pup_dx, Pdwn_dx);
            if (mp2 == null) return Gxy;
            double[] Gfr_sx = geomInters(0, Pup_sx, mp2, Pdwn_dx, mp);

            if (Gfr_sx == null) return Gxy;
            // This is the triangle Pup_dx, Pdwn_dx, Pdwn_sx, the first half of the split along the
            // other diagonal Pup_dx–Pdwn_sx.
            mp = geomMidPoint(Pup_dx, Pdwn_dx);
            if (mp == null) return Gxy;
            mp2 = geomMidPoint(Pdwn_sx, Pdwn_dx);
            if (mp2 == null) return Gxy;
            double[] Gfl_sx = geomInters(0, Pup_dx, mp2, Pdwn_sx, mp);
            if (Gfl_sx == null) return Gxy;

            // This is the triangle Pup_dx, Pup_sx, Pdwn_sx, the second half of the Pup_dx–Pdwn_sx
            // split.
            mp = geomMidPoint(Pup_sx, Pup_dx);
            if (mp == null) return Gxy;
            mp2 = geomMidPoint(Pup_sx, Pdwn_sx);
            if (mp2 == null) return Gxy;
            double[] Gfr_dx = geomInters(0, Pup_dx, mp2, Pdwn_sx, mp);
            if (Gfr_dx == null) return Gxy;

            // The result is the crossing of Gfl_dx–Gfr_sx (first split) with Gfl_sx–Gfr_dx (second
            // split); it is whatever geomInters returns, with no further check.
            Gxy = geomInters(0, Gfl_dx, Gfr_sx, Gfl_sx, Gfr_dx);

            return Gxy;
        }
        /// <summary>
        /// An earlier form of the per-panel computation. Strips start from the load range itself
        /// rather than the panel edge, work directly in wall abscissa with no top-line projection
        /// or curb offsets, and use only the strip-midpoint eccentricity. Nothing is posted to
        /// openings or overhangs, and the concentrated case overwrites the first matching panel's
        /// values.
        /// </summary>
        public static void func_calcola_sollecitazione_old(double carico_val_kN, 
                                                      clSovraccarico sovraccarico, 
                                                      clSollecitazione sollecitazione, 
                                                      clParete_PlatformFrame parete,
                                                      double alfa_orizz_gradi,
                                                      ref AxVDPro VD)
        {


            if (parete == null) return;
            else
            {
                // calcola le sollecitazioni sui pannelli della parete in esame 
                //   nella funzione della incidenza dello specifico carico

                double[, ] Arr_Lx = parete.Arr_Lx;
                double val_ass;
                double L = sovraccarico.L;
                int i, nro;
                double carico_val_N;
                double h = parete.b;
                if (sovraccarico == null) return;
                if (Arr_Lx == null) return;
                if (Arr_Lx.Length < 1) return;
                if (sollecitazione == null) return;
                nro = Arr_Lx.GetLength(0);

                double alfa = Math.PI*alfa_orizz_gradi / 180.0;
                double Xin = sovraccarico.dXin;
                double XFin = sovraccarico.dXin + L - 0*sovraccarico.dXfin;

                carico_val_N = carico_val_kN * 1000;

                if(!sovraccarico.carico.distribuito)
                {
                    L = 1;
                    XFin = Xin;
                }

                val_ass = carico_val_N;

                if (sovraccarico.tag == "sovr_parete") { return; }

                if (sovraccarico.carico.distribuito)
                {
                    // carico distribuito
                    double incid_X;
                    double incid_Y;
                    double ecc;
                    double N, f;
                    double l1;
                    double Xtemp;

                    double[] P1up = new double[] { Xin, 0 };
                    double[] P2up = new double[] { XFin, 0 };
                    double[] P1dwn;
                    double[] P2dwn;
                    double dalfa = sovraccarico.solaio_alfa * Math.PI/180;

                    l1 = Math.Max(0, sovraccarico.solaio_Lin_sx);
                    val_ass = l1/Math.Sin(dalfa);
                    P1dwn = geomPolar(P1up, dalfa, -val_ass);


                    l1 = Math.Max(0, sovraccarico.solaio_Lfin_sx);
                    val_ass = l1 / Math.Sin(dalfa);
                    P2dwn = geomPolar(P2up, dalfa, -val_ass);

                    l1 = Math.Max(0, sovraccarico.solaio_Lin_dx);
                    val_ass = l1 / Math.Sin(dalfa);
                    double[] P3up = geomPolar(P1up, dalfa, val_ass);

                    l1 = Math.Max(0, sovraccarico.solaio_Lfin_dx);
                    val_ass = l1 / Math.Sin(dalfa);
                    double[] P3dwn = geomPolar(P2up, dalfa, val_ass);



                    try
                    {
                        if (sollecitazione.N == null) sollecitazione.inizializza(nro);
                        if (sollecitazione.N.Length != nro) sollecitazione.inizializza(nro);



                        double X1p, X2p;
                        for (i = 0; i < nro; i++)
                        {
                            if ((Arr_Lx[i, 1] + Arr_Lx[i, 0] <= Xin) || (Arr_Lx[i, 1] >= XFin)) continue;


                            // The strip starts as the whole load range, and the column 7 and 8 gap
                            // rules override it only for panels with a neighbour on that side.
                            double Xtp = Xin;
                            double XFtp = XFin;

                            if (i > 0 && Arr_Lx[i, 7] == 0) Xtp = 0.5*((Arr_Lx[i - 1, 0]) + (Arr_Lx[i - 1, 1]+Arr_Lx[i , 1]));
                            if (Arr_Lx[i, 7] == 1 && i > 0) Xtp = Arr_Lx[i, 1];
                            if( i< (Arr_Lx.GetLength(0)-1) && Arr_Lx[i, 8] == 0) XFtp = 0.5 * (Arr_Lx[i, 0] + (Arr_Lx[i, 1] + Arr_Lx[i + 1, 1]));
                            if(Arr_Lx[i, 8] ==1 && i< (Arr_Lx.GetLength(0)-1)) XFtp = (Arr_Lx[i, 0] + Arr_Lx[i, 1]);

                            // The strip is clipped to [Xin, XFin] without any curb widening.
                            if (Xtp < Xin) Xtp = Xin;
                            if (XFtp > XFin) XFtp = XFin;

                            X1p = Xtp;
                            X2p = XFtp;

                            l1 = X2p - X1p;
                            if (l1 <= 0) continue;

                            double[] P1 = new double[] { X1p, 0 };
                            double[] P2 = new double[] { X2p, 0 };

                          
                            double[] P2upr = geomPolar(P1, dalfa, 100);
                            double[] P3 = geomInters(0, P1, P2upr, P3up, P3dwn);

                            double[] P4up = geomPolar(P2, dalfa, 100);
                            double[] P4 = geomInters(0, P2, P4up, P3up, P3dwn);

                            double[] P1of = geomPolar(P1, dalfa, -100);
                            double[] P5 = geomInters(0, P1, P1of, P1dwn, P2dwn);

                            double[] P1of1 = geomPolar(P2, dalfa, -100);
                            double[] P6 = geomInters(0, P2, P1of1, P1dwn, P2dwn);

                            VDProLib5.vdBlock vdblk = VD.ActiveDocument.Blocks.Add("temp", P1);
                            VDProLib5.vdPolyline vdpoly = vdblk.AddPolyLine(P1);
                            vdpoly.AppendVertex(P3);
                            vdpoly.AppendVertex(P4);
                            vdpoly.AppendVertex(P6);
                            vdpoly.AppendVertex(P5);
                            vdpoly.AppendVertex(P1);

                            incid_Y = vdpoly.Area / 1000000;

                            carico_val_kN = carico_val_N * incid_Y;
                            // Here the eccentricity is always the strip midpoint minus the panel
                            // centre, and a signed value above 800 zeroes this panel's load, so
                            // both incid_X and the Vort addition become 0.
                            ecc = (P2[0] + P1[0]) / 2 - (Arr_Lx[i, 1] + Arr_Lx[i, 0] / 2);
                            if (ecc > 800) carico_val_kN = 0;

                            N = sollecitazione.N[i];
                            f = sollecitazione.e[i];
                            if (Math.Abs(f) > 999999) f = 0;
                            incid_X = Math.Round(carico_val_kN * Math.Sin(alfa), 4);


                            double incidenza = N   +  incid_X; 
                            double incidenza_r = N*f + incid_X*ecc;

                            Xtemp = 0; if (incidenza != 0) Xtemp = incidenza_r / incidenza;

                            if (Math.Abs(Xtemp) > Arr_Lx[i, 0]/2) Xtemp = Math.Sign(Xtemp) * Arr_Lx[i, 0] / 2;


                            sollecitazione.N[i] = incidenza;
                            sollecitazione.e[i] = Xtemp;

                            sollecitazione.Vort[i] = sollecitazione.Vort[i] + Math.Round(carico_val_kN * Math.Cos(alfa), 4);


                            if (Xtemp > 2000) carico_val_kN = Xtemp * carico_val_kN / Xtemp;

                        }
                    }
                    catch (Exception ex) { MessageBox.Show("errore in fase di calcolo del carico distribuito (cod Ad6598)\n\n " + ex.Message); }
                }
                else
                {
                    //---------------------------------------------------------------------
                    //  carico concentrato
                    try
                    {
                        for (i = 0; i < Arr_Lx.GetLength(0); i++)
                        {
                            if ((Arr_Lx[i, 1] + Arr_Lx[i, 0] < Xin) || (Arr_Lx[i, 1] > XFin)) continue;
                            // N, e and Vort of the first panel containing Xin are replaced, not
                            // summed with earlier loads.
                            sollecitazione.N[i] = Math.Round(carico_val_N * Math.Sin(alfa),10);
                            sollecitazione.e[i] = Xin - (Arr_Lx[i, 1]) - 0.5 * Arr_Lx[i, 0];    // nuovo 07/12/2012

                            if (Math.Abs(sollecitazione.e[i]) > Arr_Lx[i, 0] / 2)
                            {
                                sollecitazione.e[i] = Math.Sign(sollecitazione.e[i]) * Arr_Lx[i, 0]/2;
                            }

                            sollecitazione.Vort[i] = Math.Round(carico_val_N * Math.Cos(alfa),10);
                            break;
                        }
                    }
                    catch (Exception ex) { MessageBox.Show("errore in fase di calcolod el carico concentrato.\n " + ex.Message); }
                }

            }
        }

        // copia dei valori di classe di servizio di un piano e aggiorna i vlori di ciascuna parete appartenete a quel piano
        public static void func_imposta_classe_servizio_piano(ref clPiano piano, ref List<clParete_PlatformFrame> Pareti)
        {
            // With no floor nothing changes; otherwise every wall whose piano equals the floor's
            // numero takes the floor's service class.
            if (piano == null)return;

 
            foreach(clParete_PlatformFrame par in Pareti) 
            {
                if (par.piano == piano.numero)
                {

                    par.classe_servizio = piano.classe_servizio;  
                }
            }

        }

        // imposta valori di default per tutti i piani sucessivamente aggiorna i valori di ciascuna parete
        // appartenete a ciaascun specifico piano
        public static void func_imposta_classe_servizio_struttura(ref clStruttura_platform_frame struttura, int old_classe, int new_classe, bool ask)
        {
            // Each floor is updated and its walls are synced in the same pass, so walls always end
            // with their floor's class whether or not it changed.
            if (struttura == null) return;

            DialogResult dr;
            bool change = true;
            foreach (clPiano piano in struttura.Piani)
            {
                change = true;
                // Only a floor whose class differs from old_classe can be kept, and only when ask
                // is set and the user answers No. When old_classe is 0 or below, or ask is false,
                // every floor takes new_classe.
                if (piano.classe_servizio != old_classe && old_classe>0)
                {
                    if (ask)
                    {
                        dr = MessageBox.Show("Il piano " + piano.numero.ToString() + " ha una classe di servizio diversa.\n " +
                            "Vuoi adeguarla al nuovo valore di default?",
                            "warning", MessageBoxButtons.YesNo);
                        if (dr == DialogResult.No) change = false;
                    }
                   
                }

                // Walls match floors by par.piano == piano.numero; walls of a declined floor keep
                // their current class.
                if (change) {
                    piano.classe_servizio = new_classe;

                    foreach (clParete_PlatformFrame par in struttura.Pareti)
                    {
                        if (par.piano == piano.numero)
                        {
                            par.classe_servizio = piano.classe_servizio;
                        }
                    }
                }

            }

        }


        // modifica la classe 2018 di tutte le pareti della struttura (opz 0-norm)(1-post emergenza)(2-complementare)
        public static void func_imposta_colonna2018_struttura(ref clStruttura_platform_frame struttura, int colonna2018, bool ask)
        {
            if (struttura == null) return;

            // Values outside 0 to 2 leave every wall unchanged; otherwise all walls of the
            // structure get the same value.
            if (colonna2018 < 0 || colonna2018 > 2) return;

            foreach (clParete_PlatformFrame par in struttura.Pareti)
            {
                par.colonna2018 = colonna2018;
            }


        }
    }
}
