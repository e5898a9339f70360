/*
 * Computes how a superimposed load on a framed wall spreads over the wall's vertical sections and
 * over its openings and end overhangs, and adds the resulting axial forces and eccentricities into
 * the wall's stored actions. The same class also lists the layers of a DXF drawing through the
 * VectorDraw control, and checks the input data of an XLAM panel and of a beam hanger. The wall
 * routine reads the section layout, top-edge geometry and openings from the wall object, builds
 * one tributary area and one eccentricity per section, then updates the "pp", "perm" and variable
 * actions in turn. The check routines change the objects passed by ref, and the hanger check also
 * returns a list of messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;                                            // classe x leggere e scrivere documenti xml
using VDProLib5;
using System.Linq;

namespace ixraVel
{
    internal partial class clFunctionsGen
    {
        /// <summary>
        /// Uses the first load tagged "sovr_parete", so any later one is ignored. Each row of
        /// Arr_Lx is a section: column 0 is its width d, column 1 its start x. For every section it
        /// builds a tributary area under the sloped or ridged top edge, adds the share of any
        /// opening next to it, and derives an eccentricity. Self-weight is added to the existing
        /// "pp" values, while "perm" and variable values are overwritten. Beam-type walls take a
        /// separate path that returns early.
        /// </summary>
        public static void func_calcola_sollecitazioni_sovr_parete(ref clParete_PlatformFrame parete, ref AxVDProLib5.AxVDPro VD)
        {

            // A single index shared by every loop in the method.
            int i = 0;

            // Stays null when no load has the tag, and the method then leaves the actions
            // unchanged.
            clSovraccarico sovr = null;
            for (i = 0; i < parete.carichi.Count; i++)
            {
                if (parete.carichi[i].tag == "sovr_parete")
                {
                    sovr = parete.carichi[i];
                    break;
                }
            }

            if (sovr == null)
                return;

            double[] ptIns, ptfin;
            double L_tot = sovr.L;
            // Read below as Arr[i,0] for the section width and Arr[i,1] for its start coordinate.
            double[,] Arr = parete.Arr_Lx;     // deve corrispondere alla sequenza di montanti in sezione, non è detto che sia sequenza affiancata di montanti (esempio interasse montanti variabile da sezione a sezione)

            // For walls tagged "trave", or with num_archivio_std == -1, there is one section
            // covering the whole wall.
            int sez = Arr == null ? 0 : Arr.GetLength(0);
            if (parete.tag == "trave" || parete.num_archivio_std == -1) sez = 1;

            // calcolo area di influenza carico distribuito su parete , per ogni zona fra aperture (zona1 --> [zona2] --> zona3)
            // verticale la zona di influenza di ogni montante è dimensionata dalla mezzeria fino alle aperture o bordi parete

            if (sovr == null)
                return;
            // Even the single-section case needs a non-null, non-empty Arr_Lx to continue.
            if (Arr == null)
                return;
            if (Arr.Length < 1)
                return;

            // One slot per section. The action loops below index these arrays with CC.N positions,
            // so CC.N must not be longer than sez. Otherwise the index error is caught at the end
            // and reported with the progress code.
            double[] areas = new double[sez];
            double[] scentri = new double[sez];
            clApertura apert;

            int nAperture = parete.Aperture.Count;
            // Progress counter: it grows as steps complete, and the catch block shows it so the
            // message points to the stage reached.
            int debug_codice = 1000;
            try
            {
                double x1, y1, y2;
                double d, dd, de, dn, dN, d1, d2, de1, e, area_x;

                double x;
                double w1new, w2new, xi1, xi3;


                //   considero la lunghezza netta di trave
                ptIns = new double[2] { 0, parete.h + parete.scostamenti_z_sup[0] };
                // Top-left and top-right corners of the wall. Their heights add
                // scostamenti_z_sup[0] and [1] to h, so the top edge can slope.
                ptfin = new double[2] { parete.b, parete.h + parete.scostamenti_z_sup[1] };

                double[] pt1, pt2, pt3;
                // Ridge apex: x = colmo_x, height = left top height plus colmo_h.
                pt1 = new double[2] { parete.colmo_x, parete.h + parete.scostamenti_z_sup[0] + parete.colmo_h };

                double a11, a22, sw;
                // a11 is the slope of the left part of the top edge, and heights are found as a
                // start height plus a distance times Math.Tan(a11). a22 stays 0 when there is no
                // ridge.
                a11 = geomAngle(ptIns, ptfin);
                a22 = 0;

                // se ci sono montanti in falda
                // verifico se il colmo è interno
                if (parete.colmo_h > 0)
                {
                    // A ridge outside 0..b is moved to mid-span. This writes back to parete, so
                    // the change stays after the call.
                    if (parete.colmo_x < 0 || parete.colmo_x > parete.b)
                    {
                        parete.colmo_x = parete.b / 2;
                    }
                    pt1 = new double[2] { parete.colmo_x, parete.h + parete.scostamenti_z_sup[0] + parete.colmo_h };
                    a11 = geomAngle(ptIns, pt1);
                    // Math.Tan repeats every π, so subtracting 2π leaves the tangent of a22
                    // unchanged.
                    a22 = geomAngle(pt1, ptfin) - 2 * Math.PI;
                }

                // With a single section the whole net area is used, and the eccentricity keeps its
                // initial 0.
                if (sez == 1)
                    areas[0] = parete.Area_netta;
                else
                {
                    for (i = 0; i < sez; i++)
                    {
                        debug_codice += 100;

                        if (parete.colmo_h > 0)
                        {
                            // Ridged top edge: the area under it for this section is built from
                            // trapezoids.
                            d = Arr[i, 0];
                            x = Arr[i, 1];

                            pt2 = new double[] { x, 0 };
                            pt3 = new double[] { x + d, 0 };

                            y1 = 0;
                            y2 = 0;
                            sw = 0;

                            // Section starting at or right of the ridge: heights are measured back
                            // from the right corner along a22. Example: y1 = 2800, y2 = 2900, d =
                            // 600 gives sw = 1,710,000.
                            if (x >= pt1[0])
                            {
                                y1 = ptfin[1] - (parete.b - x) * Math.Tan(a22);
                                y2 = ptfin[1] - (parete.b - x - d) * Math.Tan(a22);
                                sw = (y1 + y2) * d / 2;
                            }

                            // Section ending at or left of the ridge uses the left slope. If it
                            // also starts at the ridge, this case runs after the one above and
                            // replaces its result.
                            if (pt3[0] <= pt1[0])
                            {
                                y1 = ptIns[1] + x * Math.Tan(a11);
                                y2 = ptIns[1] + (x + d) * Math.Tan(a11);
                                sw = (y1 + y2) * d / 2;
                            }

                            // Section straddling the ridge: two trapezoids meet at the apex height
                            // pt1[1], one on each side of colmo_x.
                            if (pt3[0] > pt1[0] && pt2[0] < pt1[0])
                            {
                                y1 = ptIns[1] + x * Math.Tan(a11);
                                y2 = ptfin[1] - (parete.b - x - d) * Math.Tan(a22);
                                sw = (y1 + pt1[1]) * (pt1[0] - pt2[0]) / 2;
                                sw = sw + (y2 + pt1[1]) * (pt3[0] - pt1[0]) / 2;
                            }
                            debug_codice += 10;
                            xi1 = 0; xi3 = 0;
                            w1new = 0;
                            //verifico se ci sono aperture fra le due zone
                            if (i > 0)
                            {
                                // Looks for an opening whose right edge equals the section start.
                                // The doubles are compared exactly, so the coordinates must match
                                // exactly.
                                apert = null;
                                foreach (clApertura ww in parete.Aperture)
                                {
                                    if (ww.x + ww.b == pt2[0])
                                    {
                                        apert = ww;
                                        break;
                                    }
                                }
                                // Only openings with cerchiatura == 0 pass load to the adjoining
                                // section. Others add nothing.
                                if (apert != null && apert.cerchiatura == 0)
                                {
                                    // Half of b·y from the opening, the other half going to the
                                    // section on its far side.
                                    w1new = 0.5 * apert.b * apert.y;

                                    // x1 becomes the top-edge height at the opening's midpoint,
                                    // taken on whichever side of the ridge the section start lies.
                                    if (pt2[0] < pt1[0])
                                    {
                                        x1 = pt2[0] - apert.b / 2;
                                        x1 = ptIns[1] + x1 * Math.Tan(a11);
                                    }
                                    else
                                    {
                                        x1 = ptfin[0] - pt2[0] + apert.b / 2;
                                        x1 = ptfin[1] - x1 * Math.Tan(a22);
                                    }
                                    // Half the opening width times the mean height from y to half
                                    // of the band above y+h, clamped at zero so a low top edge
                                    // cannot subtract area.
                                    area_x = ((x1 - apert.y - apert.h) / 2 + apert.y) * apert.b / 2;
                                    area_x = Math.Max(0, area_x);
                                    w1new = w1new + area_x;
                                    xi1 = apert.b / 2;
                                }
                            }
                            debug_codice += 10;

                            // w2new mirrors w1new for an opening starting exactly at the section's
                            // right end; the last section never has one.
                            w2new = 0;
                            if (i < sez - 1)
                            {
                                debug_codice += 10;
                                //verifico se ci sono aperture fra le due zone
                                apert = null;
                                foreach (clApertura ww in parete.Aperture)
                                {
                                    if (ww.x == pt3[0])
                                    {
                                        apert = ww;
                                        break;
                                    }
                                }
                                if (apert != null && apert.cerchiatura == 0)
                                {

                                    w2new = 0.5 * apert.b * apert.y;
                                    //in falda va considerata area trapezia con trave la cui altezza verticale varia x carpenter+ apertura
                                    w2new = w2new + (y2 - apert.y - apert.h) * apert.b / 2;
                                    xi3 = apert.b / 2; // x i calcolo la pos media del baricentro delle 3 areee
                                }
                            }
                            // The tributary area is the section's own trapezoid plus the shares of
                            // the openings on its left and right.
                            areas[i] = sw + w1new + w2new;

                            scentri[i] = (sw * d / 2 + w2new * (d + xi3 / 2) - w1new * xi1 / 2) / areas[i] - d / 2;
                            // The final eccentricity is 0.5·(w2new − w1new)·d / area, shifted
                            // towards the heavier opening share. Example: w1new = 0, w2new =
                            // 200000, area = 800000, d = 600 gives 75.
                            scentri[i] = 0.5 * (w2new - w1new) * d / areas[i];
                            // A zero area makes the division above yield NaN or infinity, so the
                            // eccentricity is reset to 0.
                            if (areas[i] == 0) scentri[i] = 0;
                        }
                        else
                        {
                            // Without a ridge the whole top edge follows a11 from the left corner.
                            d = Arr[i, 0];
                            x = Arr[i, 1];
                            pt2 = new double[] { x, 0 };
                            pt3 = new double[] { x + d, 0 };

                            y1 = ptIns[1] + x * Math.Tan(a11);
                            y2 = ptIns[1] + (x + d) * Math.Tan(a11);
                            sw = (y1 + y2) * d / 2;

                            xi1 = 0; xi3 = 0;
                            w1new = 0; // x
                            w2new = 0;
                            // x is reused here to accumulate the opening contribution before it is
                            // copied into w1new and w2new.
                            x = 0;
                            //se ci sono aperture nelle due zone confinanti da dx e sx
                            if (i > 0)
                            {
                                apert = null;
                                foreach (clApertura ww in parete.Aperture)
                                {
                                    if (ww.x + ww.b == pt2[0])
                                    {
                                        apert = ww;
                                        break;
                                    }
                                }
                                if (apert != null && apert.cerchiatura == 0)
                                {
                                    x = 0.5 * apert.b * apert.y;


                                    x1 = pt2[0] - apert.b / 2;
                                    x1 = ptIns[1] + x1 * Math.Tan(a11);
                                    // The band above the left opening uses the mean of the top
                                    // height at the opening midpoint and y2, the height at the
                                    // section end.
                                    x = x + ((x1 + y2) / 2 - apert.y - apert.h) * apert.b / 2;
                                    xi1 = apert.b / 2;
                                }
                            }
                            w1new = x;
                            x = 0;
                            if (i < sez - 1)
                            {
                                //verifico se c'è apertura
                                apert = null;
                                foreach (clApertura ww in parete.Aperture)
                                {
                                    if (ww.x == pt3[0])
                                    {
                                        apert = ww;
                                        break;
                                    }
                                }
                                if (apert != null && apert.cerchiatura == 0)
                                {
                                    x = 0.5 * apert.b * apert.y;
                                    // For the right opening the midpoint lies at pt3 + b/2.
                                    x1 = pt3[0] + apert.b / 2;
                                    x1 = ptIns[1] + x1 * Math.Tan(a11);
                                    x = x + ((x1 + y2) / 2 - apert.h - apert.y) * apert.b / 2;
                                    xi3 = apert.b / 2;
                                }
                            }
                            w2new = x;
                            areas[i] = sw + w1new + w2new; // wnew è corretto perchè coincide con area netta parete / 2 cioè con l'area proiettata e con la lunghezza in metri del profilo da travetto ( in metri)
                            scentri[i] = (sw * d / 2 + w2new * (d + xi3 / 2) - w1new * xi1 / 2) / areas[i] - d / 2;
                            scentri[i] = 0.5 * (w2new - w1new) * d / areas[i];
                            if (areas[i] == 0) scentri[i] = 0;
                        }
                    }


                }

                debug_codice += 1000;

                #region carichi da parete (pp, perm, var)

                // carico_pp == -1 means it is derived from the wall: peso_proprio divided by
                // Area_netta/1e6.
                double sovr_pp = sovr.carico.carico_pp;
                if (sovr_pp == -1)
                    sovr_pp = (parete.peso_proprio / (parete.Area_netta / 1e+6));
                sovr_pp = sovr_pp * 1000; //N/mm2

                // CC holds one action per section, and CCAP holds the end overhangs and openings.
                // Each is looked up by tag first, with the sollecitazione_check variants as
                // fallback.
                clSollecitazione CC = func_find_sollecitazione("tag-pp", 0, ref parete.Sollecitazioni);
                clSollecitazione CCAP = func_find_sollecitazione("tag-pp", 0, ref parete.Sollecitazioni_aperture_sbalzi);
                if (CC == null)
                    CC = parete.sollecitazione_check("pp");
                if (CCAP == null)
                    CCAP = parete.sollecitazione_aperture_check("pp");

                debug_codice += 100;
                // If either set is still missing, the self-weight step is skipped with message
                // code 45, but the permanent and variable steps still run.
                if (CC == null || CCAP == null)
                {
                    MessageBox.Show("Attenzione! errore nel calcolo delle sollecitazioni: cod. 45");
                }
                else
                {
                    // Beam-type wall: a single load is added to section 0, then the beam's own
                    // weight goes to the overhangs and openings.
                    if (parete.tag == "trave" || parete.num_archivio_std == -1)
                    {

                        x = parete.b_top();
                        // Load per length built from trave.b, trave.h, b_top() and legno.rok,
                        // scaled as written.
                        x = parete.trave.b * parete.trave.h * x / 1e+9 * parete.trave.legno.rok * 10; // in N/m
                        // Adds a load to an existing one, keeping the moment: N' = N + dN and e' =
                        // (N·e + dN·e_new)/N'. Example: N = −1000, e = 20, dN = −500, e_new = 0
                        // gives N' = −1500 and e' ≈ 13.33.
                        dN = CC.N[0];
                        dd = CC.e[0];
                        de = Math.Round(-x, 2);
                        de1 = Math.Round(scentri[0], 2);
                        d = dN + de;
                        dn = dN * dd + de * de1;
                        x = 0;
                        if (d != 0) x = dn / d;
                        CC.N[0] = d;
                        CC.e[0] = x;

                        //pt peso proprio trave
                        x = parete.trave.peso_proprio_N_m();

                        // ptIns is reused to hold the largest left [0] and right [1] overhang, the
                        // fallback lengths when scostamenti_fili is zero.
                        ptIns = parete.max_sporgenze_in_fin(0); // per pt peso proprio trave uso max st
                        if (parete.cordolo_solaio.esiste == 1)
                        {
                            d = parete.cordolo_solaio.scostamenti_fili[0];
                            if (d == 0)
                                d = ptIns[0];
                            d1 = parete.cordolo_solaio.scostamenti_fili[2];
                            if (d1 == 0)
                                d1 = ptIns[1];

                            // Length times load per metre divided by 1000, added to the
                            // left-overhang entry. The eccentricity there is then set to 0.
                            e = d * x / 1000;
                            dN = CCAP.N[0];
                            dd = CCAP.e[0];
                            de = Math.Round(-e, 2);
                            de1 = Math.Round(0.0, 2);
                            dN = dN + de;
                            dn = dN * dd + de * de1;
                            d = 0;
                            CCAP.N[0] = dN;
                            CCAP.e[0] = d;


                            e = x * d1 / 1000;
                            // CCAP layout: index 0 is the left overhang, 1..nAperture are the
                            // openings in Aperture order, and nAperture+1 is the right overhang.
                            // CCAP.N therefore needs nAperture+2 entries.
                            dN = CCAP.N[nAperture + 1];
                            dd = CCAP.e[nAperture + 1];
                            de = Math.Round(-e, 2);
                            de1 = Math.Round(0.0, 2);
                            dN = dN + de;
                            dn = dN * dd + de * de1;
                            d = 0;
                            CCAP.N[nAperture + 1] = dN;
                            CCAP.e[nAperture + 1] = d;
                        }
                        // indipendentemente se il cordolo esiste, devo calcolare la parte a delle aperture come se stesi sopra istipoteticamente un cordolo

                        for (i = 0; i < nAperture; i++)
                        {
                            //carico perm sotto profilo

                            apert = parete.Aperture[i];
                            // Each opening is loaded over its sloped length b / cos(a11), whether
                            // or not a cordolo exists. Example: b = 1000 with a flat top gives
                            // 1000, i.e. x N in total.
                            d = apert.b;
                            e = d / Math.Cos(a11);
                            e = e * x / 1000;
                            dN = CCAP.N[i + 1];
                            dd = CCAP.e[i + 1];
                            de = Math.Round(-e, 2);
                            de1 = Math.Round(0.0, 2);
                            dN = dN + de;
                            dn = dN * dd + de * de1;
                            d = 0;
                            CCAP.N[i + 1] = dN;
                            CCAP.e[i + 1] = d;
                        }

                        // Beam-type walls stop here, so their "perm" and variable actions are
                        // never touched.
                        return;

                    }

                    // Adds the wall self-weight over each section's tributary area to the stored
                    // "pp" action, then clamps the eccentricity to half the section width.
                    // Example: width 600 and e = 350 gives 300.
                    for (i = 0; i < CC.N.Length; i++)
                    {
                        debug_codice += 1;
                        //carico perm sotto profilo
                        dN = CC.N[i];
                        dd = CC.e[i];
                        de = -sovr_pp * areas[i] / 1000000;
                        de = Math.Round(de, 2);
                        de1 = Math.Round(scentri[i], 2);
                        d1 = dN + de;
                        dn = dN * dd + de * de1;
                        d2 = 0;
                        if (d1 != 0) d2 = dn / d1;
                        CC.N[i] = d1;
                        debug_codice += 1;
                        CC.e[i] = d2;
                        if (Math.Abs(CC.e[i]) > (parete.Arr_Lx[i, 0] / 2))

                            CC.e[i] = Math.Sign(CC.e[i]) * (parete.Arr_Lx[i, 0] / 2);
                        debug_codice += 1;
                    }

                    // Cordolo weight goes only to the end overhangs, and only where their length
                    // is positive. Openings get none of it.
                    if (parete.cordolo_solaio.esiste == 1)
                    {
                        debug_codice += 1;
                        x = parete.cordolo_solaio.peso_proprio_N_m(); //peso cordolo
                        ptIns = parete.max_sporgenze_in_fin(0);
                        d = parete.cordolo_solaio.scostamenti_fili[0];
                        if (d == 0)
                            d = ptIns[0];
                        d1 = parete.cordolo_solaio.scostamenti_fili[2];
                        if (d1 == 0)
                            d1 = ptIns[1];

                        // The fallback to the largest overhang applies only when scostamenti_fili
                        // is exactly zero, so a negative entry skips this end.
                        if (d > 0)
                        {
                            debug_codice += 1;
                            e = d * x / 1000;
                            dN = CCAP.N[0];
                            dd = CCAP.e[0];
                            de = Math.Round(-e, 2);
                            de1 = Math.Round(0.0, 2);
                            dN = dN + de;
                            dn = dN * dd + de * de1;
                            CCAP.N[0] = dN;
                            CCAP.e[0] = 0;
                        }

                        if (d1 > 0)
                        {
                            debug_codice += 1;
                            e = d1 * x / 1000;
                            dN = CCAP.N[nAperture + 1];
                            dd = CCAP.e[nAperture + 1];
                            de = Math.Round(-e, 2);
                            de1 = Math.Round(0.0, 2);
                            dN = dN + de;
                            dn = dN * dd + de * de1;
                            CCAP.N[nAperture + 1] = dN;
                            CCAP.e[nAperture + 1] = 0;
                        }
                    }
                    debug_codice += 10;

                    //carico perm zone aperture e sbalzi verticali senza peso cordolo
                    for (i = 1; i < CCAP.N.Length - 1; i++)
                    {
                        debug_codice += 1;

                        //carico perm sotto profilo dN = N parete
                        dN = CCAP.N[i];
                        dd = CCAP.e[i];
                        apert = parete.Aperture[i - 1];

                        // Self-weight over the area above the opening (A_soprafinestra), scaled
                        // like the section areas.
                        de = -sovr_pp * (apert.A_soprafinestra / 1000000); // peso aperture

                        de = Math.Round(de, 2);
                        de1 = Math.Round(0.0, 2);
                        d1 = dN + de;
                        dn = dN * dd + de * de1;
                        d2 = 0;
                        if (d1 != 0) d2 = dn / d1;
                        CCAP.N[i] = d1;
                        CCAP.e[i] = d2;
                        if (Math.Abs(CCAP.e[i]) > (apert.b / 2))
                            CCAP.e[i] = Math.Sign(CCAP.e[i]) * (apert.b / 2);
                    }
                }

                debug_codice += 1000;

                #endregion


                #region carico permanente parete

                // Permanent load overwrites the stored values rather than adding to them.
                // Beam-type walls get no update at all.
                double sovr_perm = 1000 * (sovr.carico.carico_perm);
                if (parete.tag == "trave" || parete.num_archivio_std == -1)
                {
                    sovr_perm = 0;
                }
                else
                {

                    CC = func_find_sollecitazione("tag-perm", 0, ref parete.Sollecitazioni);
                    if (CC == null)
                        CC = parete.sollecitazione_check("perm");

                    CCAP = func_find_sollecitazione("tag-perm", 0, ref parete.Sollecitazioni_aperture_sbalzi);
                    if (CCAP == null)
                        CCAP = parete.sollecitazione_aperture_check("perm");

                    if (CC == null || CCAP == null)
                    {
                        // Shows the same message as the variable step when the actions cannot be
                        // found.
                        MessageBox.Show("Attenzione! errore nel calcolo delle sollecitazioni: cod. 46");
                    }
                    else
                    {
                        for (i = 0; i < CC.N.Length; i++)
                        {
                            //carico perm sotto profilo
                            CC.N[i] = Math.Round(-sovr_perm * areas[i] / 1000000, 2); ;
                            // Eccentricity taken straight from the tributary geometry, then
                            // clamped to half the section width.
                            CC.e[i] = Math.Round(scentri[i], 2);

                            if (Math.Abs(CC.e[i]) > (parete.Arr_Lx[i, 0] / 2))
                                CC.e[i] = Math.Sign(CC.e[i]) * (parete.Arr_Lx[i, 0] / 2);
                        }


                        //carico perm zone aperture e sbalzi verticali
                        for (i = 1; i < CCAP.N.Length - 1; i++)
                        {
                            //carico perm sotto profilo dN = N parete
                            apert = parete.Aperture[i - 1];

                            CCAP.N[i] = Math.Round(-sovr_perm * apert.A_soprafinestra / 1000000, 2);
                            // Opening loads are centred, so the clamp that follows leaves them
                            // unchanged.
                            CCAP.e[i] = 0.0;


                            if (Math.Abs(CCAP.e[i]) > (apert.b / 2))
                                CCAP.e[i] = Math.Sign(CCAP.e[i]) * (apert.b / 2);
                        }
                    }
                }

                debug_codice += 1000;
                #endregion



                #region carico variabile
                // The variable load's category cat_var is part of the tag, so each category
                // updates its own pair of action sets.
                double sovr_var = 1000 * sovr.carico.carico_var;
                if (parete.tag == "trave" || parete.num_archivio_std == -1)
                {
                    sovr_var = 0;
                }
                else
                {

                    CC = func_find_sollecitazione("tag-variabile-" + sovr.carico.cat_var.ToString(), 0, ref parete.Sollecitazioni);
                    if (CC == null)
                        CC = parete.sollecitazione_check("variabile-" + sovr.carico.cat_var.ToString());

                    CCAP = func_find_sollecitazione("variabile-" + sovr.carico.cat_var.ToString(), 0, ref parete.Sollecitazioni_aperture_sbalzi);
                    if (CCAP == null)
                        CCAP = parete.sollecitazione_aperture_check("variabile-" + sovr.carico.cat_var.ToString());


                    if (CC == null || CCAP == null)
                    {
                        MessageBox.Show("Attenzione! errore nel calcolo delle sollecitazioni: cod. 46");
                    }
                    else
                    {
                        // Overwrites each section's variable action with the load over its
                        // tributary area and the clamped eccentricity.
                        for (i = 0; i < CC.N.Length; i++)
                        {
                            CC.N[i] = Math.Round(-sovr_var * areas[i] / 1000000, 2); ;
                            CC.e[i] = Math.Round(scentri[i], 2);

                            if (Math.Abs(CC.e[i]) > (parete.Arr_Lx[i, 0] / 2))
                                CC.e[i] = Math.Sign(CC.e[i]) * (parete.Arr_Lx[i, 0] / 2);
                        }


                        //carico variabile zone aperture e sbalzi verticali
                        for (i = 1; i < CCAP.N.Length - 1; i++)
                        {
                            apert = parete.Aperture[i - 1];

                            CCAP.N[i] = Math.Round(-sovr_var * apert.A_soprafinestra / 1000000, 2);
                            CCAP.e[i] = 0.0;


                            if (Math.Abs(CCAP.e[i]) > (apert.b / 2))
                                CCAP.e[i] = Math.Sign(CCAP.e[i]) * (apert.b / 2);
                        }
                    }
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Any exception ends the method here. Updates already written to CC and CCAP stay,
                // and the message shows the progress counter.
                MessageBox.Show("Errore in fase di calcolo sovraccarichi parete: \n cod errore : " + debug_codice.ToString(), "calcolo soll. parete", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the file in the VectorDraw control only when it exists, then returns the layer
        /// names of the active document.
        /// </summary>
        public static List<string> List_layers(string filedxf, ref AxVDProLib5.AxVDPro VD)
        {
            // apertura file
            List<string> Lay_nms = new List<string>();

            if (File.Exists(filedxf))
            {

                // After opening, the view is zoomed and the control's Tag is set to
                // "reset_layers".
                VD.ActiveDocument.Open(filedxf, 0, 0);
                VD.CommandAction.Zoom("E", null, null);
                ((System.Windows.Forms.Control)VD).Tag = "reset_layers";
            }

            // Runs whether or not a file was opened, so a missing file returns the layers of the
            // document already loaded.
            foreach (vdLayer lay in VD.ActiveDocument.Layers)
            {
                Lay_nms.Add(lay.LayerName);
            }

            return Lay_nms;
        }


        /// <summary>
        /// Returns 1 in every path. A null panel is replaced through ref, and a panel with zero or
        /// negative thickness has its layers rebuilt by crea_strati_da_spessore(5, 0).
        /// </summary>
        public static int xlam_controlla_dati(ref clXLAM xlam)
        {
            // ritorna :  1- ok controllati

            if (xlam != null && xlam.spessore() > 0)
            {
                return 1;
            }
            if (xlam == null)
                xlam = new clXLAM();



            xlam.crea_strati_da_spessore(5, 0);
            return 1;
        }

        /// <summary>
        /// Collects hanger input messages. A missing secondary beam, a missing main beam for the
        /// chosen connection type, or missing connettore_portata ends the check at once. Otherwise
        /// every failed check adds a message and checking goes on. It also fills some values and,
        /// when no early exit occurs, writes the attributes back to xData.
        /// </summary>
        public static List<string> scarpa_controlla_dati(ref clScarpa scarpa, clTrave trave_sec, clTrave trave_princ_LL, clAstaCA trave_ca)
        {
            // ritorna l'elenco degli errori riscontrati
            List<string> err_codes = new List<string>();
            string a;
            // scarpa is used before any check, so it must not be null.
            string ali_scarpa = scarpa.tipo(0);

            if (trave_sec == null)
            {
                err_codes.Add("trave secondaria inesistente o nulla");
                return err_codes;
            }

            // tipo_collegamento 0 needs the clTrave main beam; 1 needs the clAstaCA one.
            if (scarpa.tipo_collegamento == 0 && trave_princ_LL == null)
            {
                err_codes.Add("trave principale inesistente o nulla");
                return err_codes;
            }
            if (scarpa.tipo_collegamento == 1 && trave_ca == null)
            {
                err_codes.Add("trave principale inesistente o nulla");
                return err_codes;
            }



            // Runs before the connector fields below are read.
            scarpa.verifica_connettori();

            // For tipon 0 with an XML node, writes the flange side ("interne" when alette_lato is
            // 0, else "esterne"), the ETA value and the type name.
            if (scarpa.tipon == 0 && scarpa.xData != null)
            {
                a = "esterne";
                if (scarpa.alette_lato == 0)
                    a = "interne";

                ((XmlElement)scarpa.xData).SetAttribute("ali", a);
                ((XmlElement)scarpa.xData).SetAttribute("ETA", scarpa.ETA);
                ((XmlElement)scarpa.xData).SetAttribute("tipo_scarpa", ali_scarpa);
            }

            if (scarpa.connettore_portata == null)
            {
                err_codes.Add("dati connettore trave portata (J) mancanti");
                return err_codes;
            }


            double rok_sec = 350;
            if (trave_sec != null)
                rok_sec = trave_sec.legno.rok;
            // Minimum distances for the carried-beam connector use the secondary beam's rok at 90.
            scarpa.connettore_portata.calcola_dist_min(90, rok_sec, 1);

            // The carrying-side connector uses the clTrave main beam's rok, or the secondary
            // beam's rok when the main beam is the clAstaCA one.
            double rok_princ = rok_sec;
            if (trave_princ_LL != null)
                rok_princ = trave_princ_LL.legno.rok;

            scarpa.connettore_portante.calcola_dist_min(90, rok_princ, 1);


            double B_trave_princ = trave_sec.b;

            // Width of the main beam, taken from whichever object matches the connection type.
            if (scarpa.tipo_collegamento == 0)
                B_trave_princ = trave_princ_LL.b;
            else
                B_trave_princ = trave_ca.b;


            // These checks do not return, so all problems are reported together.
            if (scarpa.B == 0)
                err_codes.Add("larghezza piastra nulla  B = 0");

            if (scarpa.s == 0)
                err_codes.Add("indicare lo spessore della scarpa : s = 0");

            if (scarpa.H == 0)
                err_codes.Add("indicare l'altezza H della scarpa");

            if (scarpa.alette_B == 0)
                err_codes.Add("indicare la larghezza delle ali della scarpa");


            if (scarpa.La == 0)
                err_codes.Add("indicare lunghezza (profondità) di appoggio : La = 0");

            if (scarpa.L1 == 0)
                err_codes.Add("indicare lunghezza (profondità) lato trave principale : L1 = 0");

            if (scarpa.L1 > scarpa.La)
                err_codes.Add("lunghezza (profondità) lato trave principale L1 > lunghezza di appoggio La");


            // A zero h1 is accepted only when L1 equals La.
            if (scarpa.h1 == 0 && scarpa.L1 != scarpa.La)
                err_codes.Add("altezza h1 = 0");


            if (scarpa.tipo_collegamento == 0)
            {
                // Recomputes the carried-beam connector distances with the main beam's rok,
                // replacing the values computed above. hmin_N is then built on the new result.
                if (trave_princ_LL != null)
                    scarpa.connettore_portata.calcola_dist_min(90, trave_princ_LL.legno.rok, 1);


                // hmin_N is raised to at least dist_min_a4c minus dist_lato_trasv. Example: 60 −
                // 20 raises any smaller hmin_N to 40.
                scarpa.hmin_N = Math.Max(scarpa.hmin_N, scarpa.connettore_portata.dist_min_a4c - scarpa.connettore_portata.foratura.dist_lato_trasv);
            }


            // Only for connection type 0, and not for type names containing "kombi".
            if (scarpa.hmin_N < 0 && !ali_scarpa.Contains("kombi") && scarpa.tipo_collegamento == 0)
                err_codes.Add("distanza minima estradosso trave principale e scarpa non impostata : hmin,N = 0");


            if (trave_sec.h < scarpa.trave_secondaria_H_min_max[0])
                err_codes.Add("H trave secondaria < H min = " + scarpa.trave_secondaria_H_min_max[0].ToString() + " mm");
            if (trave_sec.h > scarpa.trave_secondaria_H_min_max[1])
                err_codes.Add("H trave secondaria > H max = " + scarpa.trave_secondaria_H_min_max[1].ToString() + " mm");

            if (scarpa.trave_secondaria_H_min_max[0] == 0)
                err_codes.Add("indicare l'altezza H minima della trave secondaria");

            if (scarpa.trave_secondaria_H_min_max[1] == 0)
                err_codes.Add("indicare l'altezza H massima della trave secondaria");

            // The minimum main-beam width is chosen per side by scarpa.lato.
            if (B_trave_princ < scarpa.trave_principale_Bmin_lati[scarpa.lato])
                err_codes.Add("B trave principale < Bh,min = " + scarpa.trave_principale_Bmin_lati[scarpa.lato].ToString() + " mm");


            // With tipon > 0 the tabulated connector arrays, indexed by connettore_tipo, are
            // checked. With tipon 0 the portata and portante objects are checked instead.
            if (scarpa.connettore_L[scarpa.connettore_tipo] == 0 && scarpa.tipon > 0)
                err_codes.Add("indicare la lunghezza del connettore");

            if (scarpa.connettore_diametri[scarpa.connettore_tipo] == 0 && scarpa.tipon > 0)
                err_codes.Add("indicare il diametro del connettore");


            if (scarpa.connettore_portata.L <= 0 && scarpa.tipon == 0)
                err_codes.Add("indicare la lunghezza del connettore trave portata (J)");

            if (scarpa.connettore_portata.d <= 0 && scarpa.tipon == 0)
                err_codes.Add("indicare il diametro del connettore trave portata (J)");

            if (scarpa.connettore_portante.d <= 0 && scarpa.tipon == 0 && scarpa.tipo_collegamento == 0)
                err_codes.Add("indicare il diametro del connettore lato trave princip. (H)");

            if (scarpa.connettore_portante.L <= 0 && scarpa.tipon == 0 && scarpa.tipo_collegamento == 0)
                err_codes.Add("indicare la lunghezza del connettore lato trave princip. (H)");


            // Index = connettore_tipo + 2·tipo_collegamento. Example: tipo 1 with connection 1
            // reads entry 3.
            if (scarpa.connettore_n_princ[scarpa.connettore_tipo + 2 * scarpa.tipo_collegamento] == 0)
                err_codes.Add("indicare il numero di connettori/ancoraggi complessivi sulla trave principale");


            if (scarpa.connettore_n_sec[scarpa.connettore_tipo] == 0 && scarpa.tipon > 0)
                err_codes.Add("indicare il numero di connettori per lato sulla trave secondaria");

            // A missing edge distance is filled with L1/2, and a notice is still added to the
            // returned list.
            if (scarpa.connettore_portata.foratura.dist_lato_long == 0)
            {
                scarpa.connettore_portata.foratura.dist_lato_long = scarpa.L1 / 2;
                err_codes.Add("distanza connettori trave secondaria dal bordo verticale assegnata automaticamente = L1 / 2");
            }

            // Resistance index = 2·tipo_collegamento + chiodatura_totale. Example: connection 1
            // with chiodatura_totale 0 reads entry 2.
            int i = 2 * scarpa.tipo_collegamento + scarpa.chiodatura_totale;

            if (scarpa.Flatrk[i] == 0 && scarpa.tipon > 0)
                err_codes.Add("indicare la resistenza caratteristica a taglio laterale della scarpa Flatk");

            if (scarpa.Fzrk_down[i] == 0 && scarpa.tipon > 0)
                err_codes.Add("indicare la resistenza caratteristica a taglio verticale verso il basso della scarpa, Fz,rk, down");

            if (scarpa.Fzrk_up[i] == 0 && scarpa.tipon > 0)
                err_codes.Add("indicare la resistenza caratteristica a taglio verticale verso l'alto della scarpa, Fz,rk, up");



            // Reached only when no early return occurred, so attributes are written even when
            // messages were collected.
            scarpa.write_attributes_xData();

            return err_codes;
        }
    }
}
