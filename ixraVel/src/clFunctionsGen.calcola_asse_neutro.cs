/*
 * Computes, for a bolted plate bearing on a compressible support, the neutral axis position, the
 * peak support stress, the force in the most loaded bolt and a resisting moment, and returns them
 * with two further values in a six-element array. The option argument picks one of several
 * methods: an axis scan, repeated substitution, an equilibrium iteration, a stress-block search,
 * or a plain bolt-group distribution. Small-eccentricity cases are settled directly before any
 * option is tried. Geometry comes from the first drilling of the plate and the second coordinate
 * of each hole. A moment about the other axis is handled by calling the companion routine on a
 * swapped copy of the plate and adding its positive contributions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ixraVel
{
    internal partial class clFunctionsGen
    {
        /// <summary>
        /// Returns [sigmaC, boltForce, mrd, axis, delta, element 3 of the other-axis result]. Every
        /// early exit returns six zeros, and the pure-tension exit under option 101 fills only the
        /// bolt force and mrd. Forces are scaled by 1000 and moments by 1000000 on entry, so kN and
        /// kNm inputs become N and N·mm against millimetre geometry. A zero b or h falls back to
        /// the plate's own dimension.
        /// </summary>
        public static double[] func_calcola_asse_neutro(double Ec, double frcd, ref clPiastra piastra, double es, double b, double h, double dheff, double Frtd_1b_kN, double Msdx_kNm, double Msdy_kNm, double Nsd_kN, int option)
        {
            // Allows one restart of the loop body when an option 0 iteration ends with an infinite
            // bolt force. After the first restart this flag blocks any further one.
            bool retried = false;
            // A zero frcd replaces the requested option with 10, the bolt-group distribution,
            // which never reads fcd.
            if (frcd == 0.0)
            {
                option = 10;
            }
            // Working values are declared outside the loop because the branches after the loop and
            // the final array read whatever the last pass left in them.
            double[] result;
            clForatura foratura;
            double offset = 0.0;
            double temp = 0.0;
            double nsd = 0.0;
            double msd = 0.0;
            double mrd = 0.0;
            double fcd = 0.0;
            double axis = 0.0;
            double ratioE = 0.0;
            double inertia = 0.0;
            double sumSq = 0.0;
            double compInertia = 0.0;
            double dist = 0.0;
            double compArea = 0.0;
            double compWidth = 0.0;
            double step = 0.0;
            double ecc = 0.0;
            double boltArea = 0.0;
            double frtd = 0.0;
            string forceText;
            double maxDist = 0.0;
            double homInertia = 0.0;
            double sigmaC = 0.0;
            double boltForce = 0.0;
            double delta = 0.0;
            double compDepth = 0.0;
            double staticMoment = 0.0;
            double boltStatic = 0.0;
            int tensionBolts = 0;
            double bestAxis = 0.0;
            double excess = 0.0;
            double compStatic = 0.0;
            double centroid = 0.0;
            double boltsArea = 0.0;
            int iter = 0;
            double shift = 0.0;
            double homArea = 0.0;
            double centroidMoment = 0.0;
            double tensionResultant = 0.0;
            double compResultant = 0.0;
            // Set by the small-eccentricity exits and by the bolt-group exits of option 0. When
            // true, the option 101 and option 10 blocks after the loop are skipped.
            bool directResult = false;
            // Normally runs once and ends at the break at the bottom. The body repeats when option
            // is 101 without positive dheff and bolt strength, in which case option becomes 0. It
            // also repeats once through the continue after an infinite bolt force.
            while (true)
            {
                // A fresh zero array is what every early return inside the loop hands back.
                result = new double[6];
                // With no actions there is nothing to solve, so all six outputs stay zero.
                if (Msdx_kNm == 0.0 && Msdy_kNm == 0.0 && Nsd_kN == 0.0)
                {
                    return result;
                }
                if (piastra == null)
                {
                    return result;
                }
                // Only the first drilling is used below, so at least one is required. Without one,
                // a message box is shown and zeros are returned.
                if (piastra.Forature.Count < 1)
                {
                    MessageBox.Show("Piastra senza forature. impossibile calcolare l'asse neutro");
                    return result;
                }
                foratura = piastra.Forature[0];
                offset = 0.0 * foratura.Pin[1];
                // Positive nsd acts as tension carried by the bolts, and negative nsd as
                // compression on the support.
                nsd = Nsd_kN * 1000.0;
                // The sign is flipped, so a positive Msdx gives a negative msd. That sends the
                // code into the mirrored branches, where the compression depth is measured back
                // from h.
                msd = -Msdx_kNm * 1000.0 * 1000.0;
                // Zero dimensions fall back to the plate's. The other-axis call at the end passes
                // zeros, so the swapped plate dimensions apply there.
                if (h == 0.0)
                {
                    h = piastra.h;
                }
                if (b == 0.0)
                {
                    b = piastra.b;
                }
                mrd = 0.0;
                fcd = frcd;
                double width = b;
                compWidth = width;
                // Used only to form the modular ratio below.
                double steelE = 210000.0;
                // Axis increment for the option 100 scan and the option 101 search.
                step = 1.0;
                ecc = 0.0;
                // Net bolt diameter is the hole diameter less its clearance. For example, d 22 and
                // gioco 2 give 20 and an area of about 314.2.
                double boltDiam = foratura.d - foratura.gioco;
                boltArea = Math.PI * boltDiam * boltDiam / 4.0;
                // Bolt design strength, scaled by 1000 like the other forces. It is the limit for
                // the farthest bolt in several branches.
                frtd = Frtd_1b_kN * 1000.0;
                maxDist = 0.0;
                homInertia = 0.0;
                sigmaC = 0.0;
                boltForce = 0.0;
                axis = 0.0;
                delta = 0.0;
                compDepth = 0.0;
                // Concrete areas and inertias are divided by this ratio so they add to the bolt
                // terms in steel-equivalent units. For example, Ec 30000 gives 7.
                ratioE = steelE / Ec;
                // Signed eccentricity msd/nsd. It stays zero when there is no axial force, and the
                // h/6 tests use its magnitude.
                if (nsd != 0.0)
                {
                    ecc = msd / nsd;
                }
                if (msd == 0.0 && nsd <= 0.0)
                {
                    compArea = compWidth * (h + dheff);
                }
                // Compression inside the middle third: uniform stress over b·(h+dheff) and no bolt
                // force. For example, nsd -100000, b 200, h 300, dheff 0 and ecc 30 (not above 50)
                // give sigmaC 100000/60000 ≈ 1.67.
                if (nsd < 0.0 && Math.Abs(ecc) <= h / 6.0)
                {
                    compArea = compWidth * (h + dheff);
                    sigmaC = Math.Abs(nsd) / compArea;
                    directResult = true;
                    break;
                }
                // Tension with small eccentricity: every bolt takes an equal share and the
                // leftover bolt strength sets mrd.
                if (nsd > 0.0 && Math.Abs(ecc) <= h / 6.0)
                {
                    maxDist = 0.0;
                    int boltCount = foratura.Fori.Count;
                    // A drilling with no holes cannot share the force, so a message is shown and
                    // zeros are returned.
                    if (boltCount < 1)
                    {
                        MessageBox.Show("Attenzione! numero di bulloni < 1");
                        return result;
                    }
                    double forcePerBolt = nsd / boltCount;
                    sumSq = 0.0;
                    foreach (clForo foro in foratura.Fori)
                    {
                        // Distance from the group centroid PGv, giving the Σd² term of the elastic
                        // bolt-group formula.
                        dist = Math.Abs(foro.Pin[1] - foratura.PGv[1]) + offset;
                        sumSq += dist * dist;
                        if (dist > maxDist)
                        {
                            maxDist = dist;
                        }
                    }
                    // mrd = Σd²·(frtd - N/n)/maxDist. For example, 4 bolts at 100, nsd 40000 and
                    // frtd 50000 give 40000·40000/100 = 16000000. If the axial share already
                    // reaches frtd, mrd stays zero.
                    temp = frtd - forcePerBolt;
                    mrd = 0.0;
                    if (temp > 0.0)
                    {
                        mrd = sumSq * temp / maxDist;
                    }
                    boltForce = forcePerBolt;
                    directResult = true;
                    break;
                }
                // Accumulators are reset before the option branches. centroid and boltsArea are
                // assigned only by some branches, and the others read these zeros.
                double eccCalc = 0.0;
                staticMoment = 0.0;
                boltStatic = 0.0;
                tensionBolts = 0;
                delta = 10000.0;
                bestAxis = 0.0;
                maxDist = 0.0;
                excess = 0.0;
                compStatic = 0.0;
                centroid = 0.0;
                boltsArea = 0.0;
                // Option 100 finds the axis by exhaustive scan rather than iteration, then derives
                // the stresses elastically from the transformed section.
                if (option == 100)
                {
                    if (msd >= 0.0)
                    {
                        maxDist = 0.0;
                        axis = 0.0;
                        // Tries every depth from 0 to h in steps of 1. It keeps the depth where
                        // inertia over static moment about the axis best matches the eccentricity
                        // measured from that axis, ecc - h/2 + axis.
                        while (axis < h + 1.0)
                        {
                            compDepth = axis;
                            compArea = compWidth * compDepth;
                            // A rectangle of width b and depth x taken about its edge has I =
                            // b·x³/3 and S = b·x²/2.
                            compInertia = compArea * compDepth * compDepth / 3.0;
                            compStatic = compArea * compDepth / 2.0;
                            sumSq = 0.0;
                            boltStatic = 0.0;
                            tensionBolts = 0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = foro.Pin[1] + offset;
                                // Only bolts beyond the axis are in tension and contribute. Bolts
                                // inside the compression zone are ignored.
                                if (dist > axis)
                                {
                                    tensionBolts++;
                                    sumSq += boltArea * (dist - axis) * (dist - axis);
                                    boltStatic += boltArea * (dist - axis);
                                }
                                if (dist > maxDist)
                                {
                                    maxDist = dist;
                                }
                            }
                            // Transformed section: concrete terms divided by ratioE plus bolt
                            // terms in steel units.
                            inertia = compInertia / ratioE + sumSq;
                            staticMoment = compStatic / ratioE + boltStatic;
                            // At depth 0 with no bolt beyond it this is 0/0 = NaN. A NaN
                            // difference never passes the < delta test, so such depths are never
                            // chosen.
                            eccCalc = inertia / staticMoment;
                            temp = ecc - h / 2.0 + axis;
                            if (Math.Abs(temp - eccCalc) < delta)
                            {
                                delta = Math.Abs(temp - eccCalc);
                                bestAxis = axis;
                            }
                            axis += step;
                        }
                        // The section is recomputed at the chosen depth, because the scan
                        // variables still hold the values for the last depth tried.
                        axis = bestAxis;
                        compDepth = axis;
                        compArea = compWidth * axis;
                        compInertia = compArea * axis * axis / 3.0;
                        compStatic = compArea * axis / 2.0;
                        boltsArea = tensionBolts * boltArea;
                        sumSq = 0.0;
                        boltStatic = 0.0;
                        tensionBolts = 0;
                        foreach (clForo foro in foratura.Fori)
                        {
                            dist = foro.Pin[1] + offset;
                            if (dist > axis)
                            {
                                tensionBolts++;
                                excess = dist - axis;
                                sumSq += boltArea * excess * excess;
                                boltStatic += boltArea * excess;
                            }
                            if (dist > maxDist)
                            {
                                maxDist = dist;
                            }
                        }
                        centroid = (compStatic / ratioE + boltStatic) / (compArea / ratioE + boltsArea) + axis;
                    }
                    else
                    {
                        // Mirrored scan for negative msd. The axis runs from h down towards 0, the
                        // compression depth is h - axis, and bolt distances are measured from the
                        // far edge.
                        axis = h;
                        maxDist = 0.0;
                        while (axis > 0.0)
                        {
                            compDepth = h - axis;
                            compArea = compWidth * compDepth;
                            compInertia = compArea * compDepth * compDepth / 3.0;
                            compStatic = compArea * compDepth / 2.0;
                            sumSq = 0.0;
                            boltStatic = 0.0;
                            tensionBolts = 0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = h - (foro.Pin[1] + offset);
                                if (dist > compDepth)
                                {
                                    tensionBolts++;
                                    excess = dist - compDepth;
                                    sumSq += boltArea * excess * excess;
                                    boltStatic += boltArea * excess;
                                }
                            }
                            boltsArea = tensionBolts * boltArea;
                            inertia = compInertia / ratioE + sumSq;
                            staticMoment = compStatic / ratioE + boltStatic;
                            eccCalc = inertia / staticMoment;
                            // Eccentricity measured from this axis on the mirrored side.
                            temp = ecc + h / 2.0 - axis;
                            if (Math.Abs(temp - eccCalc) < delta)
                            {
                                delta = Math.Abs(temp - eccCalc);
                                bestAxis = axis;
                            }
                            axis -= step;
                        }
                        axis = bestAxis;
                        compDepth = h - axis;
                        compArea = compWidth * compDepth;
                        compInertia = compArea * compDepth * compDepth / 3.0;
                        compStatic = compArea * compDepth / 2.0;
                        sumSq = 0.0;
                        boltStatic = 0.0;
                        tensionBolts = 0;
                        maxDist = 0.0;
                        foreach (clForo foro in foratura.Fori)
                        {
                            dist = h - (foro.Pin[1] + offset);
                            if (dist > compDepth)
                            {
                                tensionBolts++;
                                excess = dist - compDepth;
                                sumSq += boltArea * excess * excess;
                                boltStatic += boltArea * excess;
                            }
                            if (dist > maxDist)
                            {
                                maxDist = dist;
                            }
                        }
                    }
                    inertia = compInertia / ratioE + sumSq;
                    boltsArea = tensionBolts * boltArea;
                    // Homogenised centroid: transformed static moment over transformed area,
                    // offset by the axis position.
                    centroid = (compStatic / ratioE + boltStatic) / (compArea / ratioE + boltsArea) + axis;
                    temp = 0.0;
                    // Concrete part of the homogenised inertia: own term b·x·axis²/12 plus the
                    // parallel-axis shift, both divided by ratioE.
                    homInertia = compArea * axis * axis / (12.0 * ratioE) + compArea * (axis - centroid) * (axis - centroid) / ratioE + temp;
                    // Elastic results: the edge stress of the support divided by ratioE, and the
                    // farthest bolt's force as its area times its steel stress.
                    sigmaC = Math.Abs(msd * compDepth / (ratioE * inertia));
                    boltForce = Math.Abs(boltArea * msd * (maxDist - compDepth) / inertia);
                }
                // These resets also serve the option 5 zero-axial loop and the option 4 loops,
                // whose counters start from this zero.
                iter = 0;
                shift = ecc;
                homArea = 0.0;
                centroidMoment = 0.0;
                inertia = 0.0;
                compResultant = 0.0;
                // Option 5 with axial force finds the axis by repeated substitution through the
                // homogenised section.
                if (option == 5 && nsd != 0.0)
                {
                    if (msd >= 0.0)
                    {
                        maxDist = 0.0;
                        axis = h / 2.0;
                        inertia = 0.0;
                        // At most 100 passes from mid-depth. Each pass builds the homogenised
                        // area, centroid and inertia for the current axis, then moves the axis to
                        // centroid + I/(A·ecc). It stops once that move is under 1.
                        while (iter < 100)
                        {
                            compDepth = axis;
                            compArea = compWidth * (compDepth + 0.0 * dheff);
                            compInertia = compArea * compDepth * compDepth / 3.0;
                            compStatic = compArea * compDepth / 2.0;
                            sumSq = 0.0;
                            boltStatic = 0.0;
                            tensionBolts = 0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = foro.Pin[1] + offset;
                                if (dist > axis)
                                {
                                    tensionBolts++;
                                    sumSq += boltArea * (dist - axis) * (dist - axis);
                                    boltStatic += boltArea * (dist - axis);
                                }
                                if (dist > maxDist)
                                {
                                    maxDist = dist;
                                }
                            }
                            inertia = compInertia / ratioE + sumSq;
                            staticMoment = compStatic / ratioE + boltStatic;
                            boltsArea = tensionBolts * boltArea;
                            homArea = compArea / ratioE + boltsArea;
                            // Centroid of the transformed area, measured with the static moments
                            // about the current axis.
                            centroid = staticMoment / homArea;
                            homInertia = compArea * compDepth * compDepth / (12.0 * ratioE);
                            homInertia += compArea * Math.Pow(axis - centroid, 2.0) / ratioE;
                            // maxDist is rebuilt as the farthest bolt distance beyond the axis,
                            // which the formulas after the loop use.
                            maxDist = 0.0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = foro.Pin[1] + offset - axis;
                                if (dist > 0.0)
                                {
                                    homInertia += boltArea * (dist - centroid) * (dist - centroid);
                                }
                                if (dist > maxDist)
                                {
                                    maxDist = dist;
                                }
                            }
                            // Shift of the axis from the centroid for an axial load at
                            // eccentricity ecc on a section of area A and inertia I.
                            shift = homInertia / (homArea * ecc);
                            temp = centroid + shift;
                            delta = Math.Abs(axis - temp);
                            if (delta < 1.0)
                            {
                                break;
                            }
                            axis = temp;
                            iter++;
                        }
                        // Moment about the centroid: the axial force times its lever arm from that
                        // point.
                        centroidMoment = nsd * (ecc - h / 2.0 + centroid);
                        sigmaC = centroidMoment * centroid / (ratioE * homInertia) + nsd / homArea;
                        // Stress scaled by (compDepth + dheff)/compDepth. For example, compDepth
                        // 100 and dheff 50 multiply it by 1.5.
                        sigmaC = sigmaC * (compDepth + dheff) / compDepth;
                        boltForce = centroidMoment * maxDist / homInertia + nsd / homArea;
                        // Two limits on the moment are compared. The bolt side is (frtd -
                        // N/A)·I/maxDist; the concrete side uses 1.6·fcd less the same axial
                        // stress. The smaller one governs.
                        temp = (1.6 * fcd - nsd / homArea) * ratioE * homInertia / centroid;
                        mrd = (frtd - nsd / homArea) * homInertia / maxDist;
                        mrd = Math.Min(mrd, Math.Abs(temp));
                    }
                    else
                    {
                        // Mirrored version for negative msd, with compression measured from the
                        // far edge.
                        maxDist = 0.0;
                        axis = h / 2.0;
                        iter = 0;
                        while (iter < 100)
                        {
                            compDepth = h - axis;
                            compArea = compWidth * (compDepth + 0.0 * dheff);
                            compInertia = compArea * compDepth * compDepth / 3.0;
                            compStatic = compArea * compDepth / 2.0;
                            sumSq = 0.0;
                            boltStatic = 0.0;
                            tensionBolts = 0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = h - (foro.Pin[1] + offset);
                                if (dist > compDepth)
                                {
                                    tensionBolts++;
                                    sumSq += boltArea * (dist - compDepth) * (dist - compDepth);
                                    boltStatic += boltArea * (dist - compDepth);
                                }
                                if (dist > maxDist)
                                {
                                    maxDist = dist;
                                }
                            }
                            inertia = compInertia / ratioE + sumSq;
                            staticMoment = compStatic / ratioE + boltStatic;
                            boltsArea = tensionBolts * boltArea;
                            homArea = compArea / ratioE + boltsArea;
                            centroid = staticMoment / homArea;
                            homInertia = compArea * compDepth * compDepth / (12.0 * ratioE);
                            homInertia += compArea * Math.Pow(compDepth - centroid, 2.0) / ratioE;
                            maxDist = 0.0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = h - (foro.Pin[1] + offset) - compDepth;
                                if (dist > 0.0)
                                {
                                    homInertia += boltArea * (dist - centroid) * (dist - centroid);
                                }
                                if (dist > maxDist)
                                {
                                    maxDist = dist;
                                }
                            }
                            shift = homInertia / (homArea * ecc);
                            temp = centroid + shift;
                            delta = Math.Abs(compDepth - temp);
                            if (delta < 1.0)
                            {
                                break;
                            }
                            // compDepth converges on centroid + shift, and axis is kept as its
                            // complement h - compDepth.
                            axis = h - temp;
                            iter++;
                        }
                        centroidMoment = nsd * (ecc - h / 2.0 + centroid);
                        sigmaC = centroidMoment * centroid / (ratioE * homInertia) + nsd / homArea;
                        sigmaC = sigmaC * (compDepth + dheff) / compDepth;
                        boltForce = centroidMoment * maxDist / homInertia + nsd / homArea;
                        temp = (1.6 * fcd - nsd / homArea) * ratioE * homInertia / centroid;
                        mrd = (frtd - nsd / homArea) * homInertia / maxDist;
                        mrd = Math.Min(mrd, temp);
                    }
                }
                // Option 0 with compression or no axial force solves axial equilibrium
                // iteratively, with elastic stresses from the current axis.
                if (option == 0 && nsd <= 0.0)
                {
                    iter = 0;
                    maxDist = 0.0;
                    axis = h / 2.0;
                    inertia = 0.0;
                    bestAxis = 0.0;
                    // Each pass computes linear stresses for the current axis and the residual C -
                    // T + N. It moves the axis until the residual is within 10.
                    while (iter < 100)
                    {
                        maxDist = 0.0;
                        compDepth = axis;
                        if (msd < 0.0)
                        {
                            compDepth = h - axis;
                        }
                        compArea = compWidth * compDepth;
                        compInertia = compArea * compDepth * compDepth / 3.0;
                        compStatic = compArea * compDepth / 2.0;
                        sumSq = 0.0;
                        boltStatic = 0.0;
                        tensionBolts = 0;
                        foreach (clForo foro in foratura.Fori)
                        {
                            if (msd > 0.0)
                            {
                                dist = offset + foro.Pin[1] - axis;
                            }
                            else
                            {
                                dist = h - (offset + foro.Pin[1]) - compDepth;
                            }
                            if (dist > 0.0)
                            {
                                tensionBolts++;
                                sumSq += boltArea * dist * dist;
                                boltStatic += boltArea * dist;
                            }
                            if (dist > maxDist)
                            {
                                maxDist = dist;
                            }
                        }
                        inertia = compInertia / ratioE + sumSq;
                        staticMoment = compStatic / ratioE + boltStatic;
                        // Linear stress at the compression edge. The triangular resultant is
                        // sigmaC·b·depth/2.
                        sigmaC = compDepth * Math.Abs(msd) / inertia;
                        compResultant = sigmaC * compWidth * compDepth / 2.0;
                        if (compDepth < 0.0)
                        {
                            compResultant = 0.0;
                        }
                        // Force in the farthest bolt. Scaling it by boltStatic/(As·maxDist) gives
                        // the sum of all bolt forces, each in proportion to its distance.
                        boltForce = Math.Abs(msd) * maxDist * boltArea / inertia;
                        tensionResultant = boltForce * boltStatic / (boltArea * maxDist);
                        if (maxDist == 0.0)
                        {
                            tensionResultant = 0.0;
                        }
                        delta = compResultant - tensionResultant + nsd;
                        // An axis of exactly zero ends the method with zeros.
                        if (axis == 0.0)
                        {
                            return result;
                        }
                        // The loop stops when the residual is within 10. A NaN residual also stops
                        // it, because the comparison is false.
                        if (!(Math.Abs(delta) > 10.0))
                        {
                            break;
                        }
                        // Correction: residual over 2·b·sigmaC, applied towards the compression
                        // edge. For example, residual 2000, b 200 and sigmaC 5 give 1.
                        temp = delta / (2.0 * compWidth * sigmaC);
                        if (msd > 0.0)
                        {
                            axis -= temp;
                        }
                        else
                        {
                            axis += temp;
                        }
                        // The counter advances by two each pass, so the limit of 100 allows 50
                        // passes.
                        iter++;
                        iter++;
                    }
                    // 1/boltForce is zero only when boltForce is infinite. The first time that
                    // happens the whole loop body runs again.
                    if (1.0 / boltForce == 0.0 && !retried)
                    {
                        retried = true;
                        continue;
                    }
                    // A zero force becomes empty text. Otherwise, text starting with "n" after
                    // lowercasing catches a NaN force.
                    forceText = boltForce.ToString();
                    if (boltForce == 0.0)
                    {
                        forceText = "";
                    }
                    // No convergence under compression gives zeros.
                    if (iter > 99 && nsd < 0.0)
                    {
                        return result;
                    }
                    // When the iteration has failed under net tension, the elastic bolt-group
                    // distribution about PGv is used instead.
                    if ((iter > 99 || forceText.ToLower().StartsWith("n")) && nsd >= 0.0 && (compDepth < 0.0 || centroid == 0.0))
                    {
                        maxDist = 0.0;
                        int boltCount = foratura.Fori.Count;
                        if (boltCount < 1)
                        {
                            MessageBox.Show("Attenzione! numero di bulloni < 1");
                            return result;
                        }
                        double forcePerBolt = nsd / boltCount;
                        sumSq = 0.0;
                        // minY tracks the lowest hole position and how many holes share it. A tie
                        // adds one, and a new minimum restarts the count at 1. Holes above h never
                        // lower it.
                        double minY = h;
                        int minCount = 0;
                        foreach (clForo foro in foratura.Fori)
                        {
                            dist = Math.Abs(foro.Pin[1] - foratura.PGv[1]) + offset;
                            sumSq += dist * dist;
                            if (dist > maxDist)
                            {
                                maxDist = dist;
                            }
                            if (foro.Pin[1] + offset == minY)
                            {
                                minCount++;
                            }
                            if (foro.Pin[1] + offset < minY)
                            {
                                minY = foro.Pin[1] + offset;
                                minCount = 1;
                            }
                        }
                        temp = frtd - forcePerBolt;
                        mrd = 0.0;
                        if (temp > 0.0)
                        {
                            mrd = sumSq * temp / maxDist;
                        }
                        // Moment share on the farthest bolt from the elastic group formula,
                        // M·maxDist/Σd².
                        double momentShare = msd / sumSq * maxDist;
                        momentShare = Math.Abs(momentShare);
                        // The most loaded bolt takes its axial share plus the moment share, and
                        // the least loaded takes the difference. For example, nsd 20000 over 4
                        // bolts with a moment share of 8000 gives 13000 and -3000.
                        boltForce = forcePerBolt + momentShare;
                        temp = forcePerBolt - momentShare;
                        // A negative least-loaded value means compression. It is spread over the
                        // strip of width b up to the lowest row and multiplied by the number of
                        // holes in that row.
                        if (temp < 0.0)
                        {
                            compArea = compWidth * minY;
                            sigmaC = -minCount * temp / compArea;
                        }
                        // With every bolt on the centroid and net tension, no support stress is
                        // reported.
                        if (maxDist <= 0.0 && Nsd_kN > 0.0)
                        {
                            sigmaC = 0.0;
                        }
                        directResult = true;
                        break;
                    }
                    // Average support stress: the triangular resultant spread over compDepth +
                    // dheff.
                    sigmaC = compResultant / (compWidth * (compDepth + dheff));
                    compArea = compWidth * (compDepth + dheff);
                    homArea = compArea / ratioE + boltsArea;
                    // Same pair of bolt-side and concrete-side limits as option 5, taking the
                    // smaller.
                    temp = (1.6 * fcd - nsd / homArea) * ratioE * inertia / centroid;
                    mrd = (frtd - nsd / homArea) * inertia / maxDist;
                    mrd = Math.Min(mrd, Math.Abs(temp));
                }
                // Same equilibrium iteration for net tension. When the compression depth turns
                // negative, the compression inertia, static moment, stress and resultant are
                // forced to zero.
                if (option == 0 && nsd >= 0.0)
                {
                    iter = 0;
                    maxDist = 0.0;
                    axis = h / 2.0;
                    inertia = 0.0;
                    bestAxis = 0.0;
                    while (iter < 100)
                    {
                        maxDist = 0.0;
                        compDepth = axis;
                        if (msd < 0.0)
                        {
                            compDepth = h - axis;
                        }
                        compArea = compWidth * compDepth;
                        compInertia = compArea * compDepth * compDepth / 3.0;
                        compStatic = compArea * compDepth / 2.0;
                        if (compDepth < 0.0)
                        {
                            compInertia = 0.0;
                            compStatic = 0.0;
                        }
                        sumSq = 0.0;
                        boltStatic = 0.0;
                        tensionBolts = 0;
                        foreach (clForo foro in foratura.Fori)
                        {
                            if (msd > 0.0)
                            {
                                dist = foro.Pin[1] + offset - axis;
                            }
                            else
                            {
                                dist = h - (foro.Pin[1] + offset) - compDepth;
                            }
                            if (dist > 0.0)
                            {
                                tensionBolts++;
                                sumSq += boltArea * dist * dist;
                                boltStatic += boltArea * dist;
                            }
                            if (dist > maxDist)
                            {
                                maxDist = dist;
                            }
                        }
                        inertia = compInertia / ratioE + sumSq;
                        staticMoment = compStatic / ratioE + boltStatic;
                        sigmaC = compDepth * Math.Abs(msd) / inertia;
                        if (compDepth < 0.0)
                        {
                            sigmaC = 0.0;
                        }
                        compResultant = sigmaC * compWidth * compDepth / 2.0;
                        if (compDepth < 0.0)
                        {
                            compResultant = 0.0;
                        }
                        boltForce = Math.Abs(msd) * maxDist * boltArea / inertia;
                        tensionResultant = boltForce * boltStatic / (boltArea * maxDist);
                        if (maxDist == 0.0)
                        {
                            tensionResultant = 0.0;
                        }
                        delta = compResultant - tensionResultant + nsd;
                        if (axis == 0.0)
                        {
                            return result;
                        }
                        if (!(Math.Abs(delta) > 10.0))
                        {
                            break;
                        }
                        temp = delta / (2.0 * compWidth * sigmaC);
                        if (msd > 0.0)
                        {
                            axis -= temp;
                        }
                        else
                        {
                            axis += temp;
                        }
                        iter++;
                        iter++;
                    }
                    if (1.0 / boltForce == 0.0 && !retried)
                    {
                        retried = true;
                        continue;
                    }
                    forceText = boltForce.ToString();
                    if (boltForce == 0.0)
                    {
                        forceText = "";
                    }
                    if (iter > 99 && nsd < 0.0)
                    {
                        return result;
                    }
                    if ((iter > 99 || forceText.ToLower().StartsWith("n")) && nsd >= 0.0 && (compDepth < 0.0 || centroid == 0.0))
                    {
                        maxDist = 0.0;
                        int boltCount = foratura.Fori.Count;
                        if (boltCount < 1)
                        {
                            MessageBox.Show("Attenzione! numero di bulloni < 1");
                            return result;
                        }
                        double forcePerBolt = nsd / boltCount;
                        sumSq = 0.0;
                        double minY = h;
                        int minCount = 0;
                        foreach (clForo foro in foratura.Fori)
                        {
                            dist = Math.Abs(foro.Pin[1] - foratura.PGv[1]) + offset;
                            sumSq += dist * dist;
                            if (dist > maxDist)
                            {
                                maxDist = dist;
                            }
                            if (foro.Pin[1] + offset == minY)
                            {
                                minCount++;
                            }
                            if (foro.Pin[1] + offset < minY)
                            {
                                minY = foro.Pin[1] + offset;
                                minCount = 1;
                            }
                        }
                        temp = frtd - forcePerBolt;
                        mrd = 0.0;
                        if (temp > 0.0)
                        {
                            mrd = sumSq * temp / maxDist;
                        }
                        double momentShare = msd / sumSq * maxDist;
                        momentShare = Math.Abs(momentShare);
                        boltForce = forcePerBolt + momentShare;
                        temp = forcePerBolt - momentShare;
                        if (temp < 0.0)
                        {
                            compArea = compWidth * minY;
                            sigmaC = -minCount * temp / compArea;
                        }
                        if (maxDist <= 0.0 && Nsd_kN > 0.0)
                        {
                            sigmaC = 0.0;
                        }
                        directResult = true;
                        break;
                    }
                    sigmaC = compResultant / (compWidth * (compDepth + dheff));
                    compArea = compWidth * (compDepth + dheff);
                    homArea = compArea / ratioE + boltsArea;
                    temp = (1.6 * fcd - nsd / homArea) * ratioE * inertia / centroid;
                    mrd = (frtd - nsd / homArea) * inertia / maxDist;
                    mrd = Math.Min(mrd, Math.Abs(temp));
                }
                // Option 5 without axial force uses a uniform stress block at fcd balanced against
                // bolts at their strength.
                if (option == 5 && nsd == 0.0)
                {
                    if (msd >= 0.0)
                    {
                        maxDist = 0.0;
                        axis = h / 2.0;
                        inertia = 0.0;
                        // Concrete resultant is fcd·b·(axis+dheff). Bolt tension puts the farthest
                        // bolt at frtd and the others in proportion. The axis is reset to
                        // T/(b·fcd) until the force gap, expressed as a depth, is within 0.1. For
                        // example, T 100000, b 200 and fcd 10 give axis 50.
                        while (iter < 100)
                        {
                            compDepth = axis;
                            compArea = compWidth * (compDepth + dheff);
                            compInertia = compArea * compDepth * compDepth / 3.0;
                            compStatic = compArea * compDepth / 2.0;
                            sumSq = 0.0;
                            boltStatic = 0.0;
                            tensionBolts = 0;
                            maxDist = 0.0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = foro.Pin[1] + offset;
                                if (dist > axis)
                                {
                                    tensionBolts++;
                                    sumSq += boltArea * (dist - axis) * (dist - axis);
                                    boltStatic += boltArea * (dist - axis);
                                }
                                if (dist > maxDist)
                                {
                                    maxDist = dist;
                                }
                            }
                            compResultant = fcd * compArea;
                            inertia = compInertia / ratioE + sumSq;
                            staticMoment = compStatic / ratioE + boltStatic;
                            // boltStatic/(As·(maxDist - axis)) counts bolts weighted against the
                            // farthest one. For example, bolts 200 and 100 beyond the axis count
                            // as 1.5 bolts at frtd.
                            tensionResultant = frtd * boltStatic / (boltArea * (maxDist - axis));
                            sigmaC = tensionResultant / ((axis + dheff) * compWidth);
                            delta = (compResultant - tensionResultant) / (compWidth * fcd);
                            if (Math.Abs(delta) > 0.1)
                            {
                                axis = tensionResultant / (compWidth * fcd);
                                iter++;
                            }
                            else
                            {
                                break;
                            }
                        }
                        // msd times the farthest bolt's distance beyond the axis, over the
                        // transformed inertia.
                        boltForce = msd * (maxDist - axis) / inertia;
                        // Stress rescaled by (axis+dheff)/axis after convergence.
                        sigmaC = sigmaC * (axis + dheff) / axis;
                    }
                    else
                    {
                        // Mirrored version for negative msd, with positions measured from the far
                        // edge.
                        maxDist = 0.0;
                        axis = h / 2.0;
                        inertia = 0.0;
                        while (iter < 100)
                        {
                            compDepth = h - axis;
                            compArea = compWidth * compDepth;
                            compInertia = compArea * compDepth * compDepth / 3.0;
                            compStatic = compArea * compDepth / 2.0;
                            sumSq = 0.0;
                            boltStatic = 0.0;
                            tensionBolts = 0;
                            maxDist = 0.0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = h - foro.Pin[1] - offset;
                                if (dist > axis)
                                {
                                    tensionBolts++;
                                    sumSq += boltArea * (dist - axis) * (dist - axis);
                                    boltStatic += boltArea * (dist - axis);
                                }
                                if (dist > maxDist)
                                {
                                    maxDist = dist;
                                }
                            }
                            inertia = compInertia / ratioE + sumSq;
                            staticMoment = compStatic / ratioE + boltStatic;
                            tensionResultant = frtd * boltStatic / (boltArea * (maxDist - axis));
                            compResultant = fcd * compArea;
                            sigmaC = tensionResultant / compArea;
                            delta = (compResultant - tensionResultant) / (compWidth * fcd);
                            if (Math.Abs(delta) > 0.1)
                            {
                                axis = tensionResultant / (compWidth * fcd);
                                iter++;
                            }
                            else
                            {
                                break;
                            }
                        }
                        boltForce = msd * (maxDist - axis) / inertia;
                        sigmaC = sigmaC * (axis + dheff) / axis;
                    }
                    // mrd is the concrete resultant times compDepth from the last pass of the
                    // loop.
                    mrd = compResultant * compDepth;
                }
                // Option 4 without axial force balances an elastic triangular compression against
                // bolt forces.
                if (option == 4 && nsd == 0.0)
                {
                    if (msd >= 0.0)
                    {
                        maxDist = 0.0;
                        axis = h / 2.0;
                        inertia = 0.0;
                        // Bolt forces grow linearly from zero at the axis to boltForce at the
                        // farthest bolt. The axis moves by (T - C)/(2·b·sigmaC) until |C - T| is
                        // within 10 or the axis reaches zero.
                        while (iter < 100)
                        {
                            compDepth = axis;
                            compArea = compWidth * (compDepth + 0.0 * dheff);
                            compInertia = compArea * compDepth * compDepth / 3.0;
                            compStatic = compArea * compDepth / 2.0;
                            sumSq = 0.0;
                            boltStatic = 0.0;
                            tensionBolts = 0;
                            maxDist = 0.0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = foro.Pin[1] + offset;
                                if (dist > axis)
                                {
                                    tensionBolts++;
                                    sumSq += boltArea * (dist - axis) * (dist - axis);
                                    boltStatic += boltArea * (dist - axis);
                                }
                                if (dist > maxDist)
                                {
                                    maxDist = dist;
                                }
                            }
                            inertia = compInertia / ratioE + sumSq;
                            staticMoment = compStatic / ratioE + boltStatic;
                            sigmaC = axis * msd / inertia;
                            compResultant = sigmaC * compWidth * compDepth / 2.0;
                            boltForce = msd * (maxDist - axis) * boltArea / inertia;
                            double tensionSum = 0.0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = foro.Pin[1] + offset - axis;
                                if (dist > 0.0)
                                {
                                    tensionSum += boltForce * dist / (maxDist - axis);
                                }
                            }
                            tensionResultant = tensionSum;
                            delta = compResultant - tensionResultant;
                            if (axis == 0.0)
                            {
                                break;
                            }
                            if (Math.Abs(delta) > 10.0)
                            {
                                temp = (tensionResultant - compResultant) / (2.0 * compWidth * sigmaC);
                                axis += temp;
                                iter++;
                            }
                            else
                            {
                                boltForce = msd * (maxDist - axis) * boltArea / inertia;
                                // On convergence the stress is scaled by axis/(axis+dheff),
                                // spreading it over the deeper zone.
                                sigmaC = sigmaC * axis / (axis + dheff);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Mirrored version, with the compression depth h - axis and positions from
                        // the far edge.
                        maxDist = 0.0;
                        axis = h / 2.0;
                        inertia = 0.0;
                        while (iter < 100)
                        {
                            compDepth = h - axis;
                            compArea = compWidth * compDepth;
                            compInertia = compArea * compDepth * compDepth / 3.0;
                            compStatic = compArea * compDepth / 2.0;
                            sumSq = 0.0;
                            boltStatic = 0.0;
                            tensionBolts = 0;
                            maxDist = 0.0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = h - foro.Pin[1] - offset;
                                if (dist > compDepth)
                                {
                                    tensionBolts++;
                                    sumSq += boltArea * (dist - compDepth) * (dist - compDepth);
                                    boltStatic += boltArea * (dist - compDepth);
                                }
                                if (dist > maxDist)
                                {
                                    maxDist = dist;
                                }
                            }
                            inertia = compInertia / ratioE + sumSq;
                            staticMoment = compStatic / ratioE + boltStatic;
                            sigmaC = Math.Abs(compDepth * msd / inertia);
                            compResultant = sigmaC * compWidth * compDepth / 2.0;
                            boltForce = -msd * (maxDist - compDepth) * boltArea / inertia;
                            double tensionSum = 0.0;
                            foreach (clForo foro in foratura.Fori)
                            {
                                dist = h - (foro.Pin[1] + offset);
                                if (dist > compDepth)
                                {
                                    tensionSum += boltForce * (dist - compDepth) / (maxDist - compDepth);
                                }
                            }
                            tensionResultant = tensionSum;
                            delta = compResultant - tensionResultant;
                            if (axis == 0.0)
                            {
                                break;
                            }
                            if (Math.Abs(delta) > 10.0)
                            {
                                temp = (tensionResultant - compResultant) / (2.0 * compWidth * sigmaC);
                                axis -= temp;
                                iter++;
                            }
                            else
                            {
                                boltForce = -msd * (maxDist - compDepth) * boltArea / inertia;
                                // Same scaling as the positive branch, using the mirrored
                                // compression depth.
                                sigmaC = sigmaC * compDepth / (compDepth + dheff);
                                break;
                            }
                        }
                    }
                    // mrd is the compression resultant times the compression depth of the last
                    // pass.
                    mrd = compResultant * compDepth;
                }
                // The loop ends unless option 101 lacks a positive dheff or a positive bolt
                // strength. In that case it reruns as option 0.
                if (option != 101 || !(dheff <= 0.0) && !(Frtd_1b_kN <= 0.0))
                {
                    break;
                }
                option = 0;
            }
            // The methods below run only when no small-eccentricity exit or bolt-group exit set
            // directResult.
            if (!directResult)
            {
                // Option 101 searches depths of a compression block for the one needing the least
                // bolt tension.
                if (option == 101 && dheff > 0.0 && Frtd_1b_kN > 0.0)
                {
                    axis = 0.0;
                    delta = 1000.0;
                    // Axial force is split into a tension part and a compression part, one of
                    // which is zero.
                    double nTension = Math.Max(nsd, 0.0);
                    double nCompression = Math.Max(-nsd, 0.0);
                    // Moment magnitude. Axial tension acting at mid-depth reduces it by nsd·h/2,
                    // floored at 0. For example, msd 20000000, nsd 50000 and h 300 give 12500000.
                    msd = Math.Abs(msd);
                    if (nsd > 0.0)
                    {
                        msd = Math.Max(0.0, msd - nsd * h / 2.0);
                    }
                    // A factor of 0.5 gives a triangular block with resultant 0.5·b·x·fcd and
                    // lever arm 2x/3. A factor of 1.0 would select the uniform block with arm x/2.
                    double blockFactor = 0.5;
                    // Start one step below the smallest depth whose block can carry the axial
                    // compression. For example, nCompression 60000, b 200 and fcd 10 give
                    // 60000/1000 = 60, minus the step gives 59, and the first depth tried is 60.
                    axis = Math.Floor(nCompression / (blockFactor * compWidth * fcd)) - step;
                    // Pure tension with no moment left returns at once with only the bolt force
                    // and mrd, skipping the other-axis part.
                    if (msd == 0.0 && nTension > 0.0)
                    {
                        boltForce = nTension;
                        result = new double[6];
                        result[1] = boltForce;
                        result[2] = mrd;
                        return result;
                    }
                    // -1 marks that no valid depth has been found yet.
                    double foundAxis = -1.0;
                    while (axis >= -step && axis < h)
                    {
                        axis += step;
                        compArea = compWidth * axis;
                        // Compression left after balancing the axial load. Depths that cannot
                        // balance it are skipped.
                        double netCompression = blockFactor * compArea * fcd - nCompression;
                        if (!(netCompression < 0.0))
                        {
                            double compMoment = netCompression * 2.0 * axis / 3.0;
                            if (blockFactor == 1.0)
                            {
                                compMoment = netCompression * axis / 2.0;
                            }
                            // Bolt lever arm is h/2 + dheff - axis. The bolt tension is the moment
                            // the block does not carry divided by this arm, never negative, and
                            // zero when the arm is zero.
                            temp = h / 2.0 + dheff - axis;
                            double boltTension = Math.Max(0.0, (msd - compMoment) / temp);
                            if (temp == 0.0)
                            {
                                boltTension = 0.0;
                            }
                            temp = boltTension + nTension;
                            // The first valid depth is always taken. Later depths replace it only
                            // with a smaller positive total tension.
                            if (foundAxis == -1.0 || temp < boltForce && temp > 0.0)
                            {
                                boltForce = temp;
                                foundAxis = axis;
                            }
                            // sigmaC set to fcd marks that some depth was valid, which the
                            // acceptance test requires.
                            sigmaC = fcd;
                        }
                    }
                    // The result is accepted only when the bolt force stays below frtd and the
                    // depth lies inside the plate. The forces are then recomputed from the two
                    // lever arms.
                    if (sigmaC > 0.0 && boltForce < frtd && foundAxis < h)
                    {
                        axis = foundAxis;
                        double compArm = foundAxis / 2.0;
                        if (blockFactor != 1.0)
                        {
                            compArm = 2.0 * foundAxis / 3.0;
                        }
                        double boltArm = h / 2.0 + dheff - foundAxis;
                        if (boltArm > 0.0 && compArm > 0.0)
                        {
                            // The moment is carried through the combined arm. For example, msd
                            // 12500000, compArm 40 and boltArm 150 give 12500000/190 ≈ 65789,
                            // added to each side's axial part.
                            temp = msd / (compArm + boltArm);
                            double compTotal = temp + nCompression;
                            double tensionTotal = temp + nTension;
                            boltForce = tensionTotal;
                            compArea = compWidth * axis;
                            // Average stress over b·axis, doubled for the triangular block to give
                            // its peak.
                            sigmaC = compTotal / compArea;
                            if (blockFactor != 1.0)
                            {
                                sigmaC *= 2.0;
                            }
                        }
                    }
                }
                // Option 10, also forced by a zero frcd, uses an elastic bolt group about the
                // plate edges with no support stress computed.
                if (option == 10)
                {
                    double sumTop = 0.0;
                    double sumBottom = 0.0;
                    double maxTop = 0.0;
                    double maxBottom = 0.0;
                    double axialMoment = 0.0;
                    // Axial force becomes an extra moment nsd·h/2. For tension its sign follows
                    // msd; for compression it opposes msd; it is zero when msd is zero. For
                    // example, nsd 10000, msd 5000000 and h 300 give 6500000.
                    if (nsd < 0.0)
                    {
                        axialMoment = -Math.Sign(msd) * Math.Abs(nsd * h / 2.0);
                    }
                    if (nsd > 0.0)
                    {
                        axialMoment = Math.Sign(msd) * Math.Abs(nsd * h / 2.0);
                    }
                    msd += axialMoment;
                    foreach (clForo foro in foratura.Fori)
                    {
                        // Hole position is the drilling's second coordinate plus the hole's. Holes
                        // outside 0..h are left out of both sums.
                        dist = foratura.Pin[1] + foro.Pin[1];
                        if (!(dist > h) && !(dist < 0.0))
                        {
                            sumTop += Math.Pow(dist, 2.0);
                            maxTop = Math.Max(maxTop, dist);
                            sumBottom += Math.Pow(h - dist, 2.0);
                            maxBottom = Math.Max(maxBottom, h - dist);
                        }
                    }
                    // Elastic group formula about one edge: a positive moment uses distances from
                    // 0, otherwise distances from h. For example, holes at 50 and 250 with msd
                    // 6500000 give 6500000·250/65000 = 25000.
                    if (msd > 0.0)
                    {
                        boltForce = msd * maxTop / sumTop;
                    }
                    else
                    {
                        boltForce = -msd * maxBottom / sumBottom;
                    }
                }
            }
            // Zeros by default, so the last output is 0 when there is no moment about the other
            // axis.
            double[] resultY = new double[5];
            if (Msdy_kNm != 0.0)
            {
                // Swapped copy of the plate: b and h exchanged, one drilling with the same d, and
                // holes with their two coordinates exchanged. The other moment can then be treated
                // like the x case.
                clPiastra piastraRuotata = new clPiastra();
                piastraRuotata.b = piastra.h;
                piastraRuotata.h = piastra.b;
                clForatura foraturaRuotata = new clForatura();
                piastraRuotata.Forature.Add(foraturaRuotata);
                foraturaRuotata.d = foratura.d;
                foreach (clForo foro in foratura.Fori)
                {
                    clForo foroRuotato = new clForo();
                    foroRuotato.d = foro.d;
                    foroRuotato.Pin = new double[2]
                    {
                        foro.Pin[1],
                        foro.Pin[0]
                    };
                    foraturaRuotata.Fori.Add(foroRuotato);
                }
                // Called with zero b, h and dheff so the swapped plate's own dimensions apply,
                // with no axial force and option 0.
                resultY = func_calcola_asse_neutro_exec(Ec, frcd, ref piastraRuotata, 0.0, 0.0, 0.0, 0.0, Frtd_1b_kN, Msdy_kNm, 0.0, 0);
                // Only positive contributions are added to the stress and the bolt force. mrd,
                // axis and delta stay those of the x direction.
                sigmaC += Math.Max(resultY[0], 0.0);
                boltForce += Math.Max(resultY[1], 0.0);
            }
            // Output order: support stress, bolt force, resisting moment, axis, last residual or
            // match value, and element 3 of the other-axis result.
            return new double[6]
            {
                sigmaC,
                boltForce,
                mrd,
                axis,
                delta,
                resultY[3]
            };
        }
    }
}
