/*
 * Checks a bolted plate section under axial force and bending, and handles several platform-frame
 * editing actions of the main form. The section routine picks one of three cases from the axial
 * force and its eccentricity: compression inside the kern, tension inside the kern, or a cracked
 * section whose neutral axis is found by scan or by iteration. Its results come back in a
 * five-slot array. The node-load routine rebuilds a joint's node loads by passing each source load
 * through a 6x6 matrix, with per-component sign filters. The remaining methods add lines, walls,
 * archive walls and columns, reverse a wall's direction, post a warning when automatic checking is
 * off, and clear the views when switching between the node and timber-member modes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Data.SqlClient;
using System.Data.OleDb;

using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns { piff, sigmay1, Mrd, yn, yc_sup }. Forces arrive in kN and moments in kNm, and
        /// Mrd comes back in N·mm. option selects the cracked-section method: 100 scans the neutral
        /// axis, 0 iterates on it. Every early exit returns an all-zero array.
        /// </summary>
        double[] func_calcola_asse_neutro_old(double Ec, double frcd, ref clConnettore connettore, ref clPiastra piastra, double es, double b, double h, double Frtd_1b_kN, double Msd_kNm, double Nsd_kN, int option)
        {
            // No load at all gives an all-zero result without touching the plate.
            double[] Out = new double[5];
            if (Msd_kNm == 0 && Nsd_kN == 0) return Out;
            double area = 0;
            double ecm = Ec;
            double c = 0, csup;
            // Converts to N and N·mm, so 5 kNm becomes 5,000,000 N·mm, and e = M / Nsd is then in
            // mm.
            double Nsd = 1000 * Nsd_kN;
            double M = Msd_kNm * 1000 * 1000;
            // A zero b or h means "use the plate's own size".
            if (h == 0) h = piastra.h;
            if (b == 0) b = piastra.b;
            double Mrd = 0;
            double fcd = frcd;
            double b_utile = b;
            double area_utile = b_utile;
            double E = 2.1 * 100000;
            double e = 0; //eccentricità
            double W1 = 0;
            int file = connettore.foratura.numero_file_long;
            if (connettore.foratura.simmetrica[0] == 1) file = 2 * file;
            double area_connettore = Math.PI * connettore.d * connettore.d / 4;
            int nchiodi_per_giunto = connettore.foratura.numero_file_trasv;
            double pl = connettore.foratura.passo_long;
            // Frtd_1b_kN converted to N. In every Mrd formula below, this is the force that the
            // farthest tensioned bolt may reach.
            double Vrd_param = Frtd_1b_kN * 1000;
            double piff = 0;
            double sigmay1 = 0;
            double I0g = 0;
            double yn = 0;
            double yc_sup = 0;
            double XinfTensioni = 0;
            double seczona;
            int ifori; clForatura fora;
            // Only the first drilling pattern of the plate is read. A plate with none gets a
            // message and zeros.
            if (piastra.Forature.Count < 1) { MessageBox.Show("Piastra senza forature. impossibile calcolare l'asse neutro"); return Out; }
            fora = piastra.Forature[0];
            double xpiastra = fora.Pin[1];
            // Every concrete term below is divided by this ratio, so concrete and bolt areas add
            // up as one transformed section.
            double sa = E / ecm;
            // e stays 0 when Nsd is 0, so pure bending never meets the kern tests and always falls
            // to the final else branch.
            if (Nsd != 0) e = M / Nsd;
            if (M == 0 && Nsd <= 0) seczona = b * h;
            // Compression (Nsd < 0) inside the kern, |e| ≤ h/6. For example, Nsd_kN = -100,
            // Msd_kNm = 5 and h = 400 give e = -50 ≤ 66.7, XinfTensioni = 400 - 100 = 300, and Mrd
            // = 100000·400/6 ≈ 6.67e6 N·mm. Only Mrd reaches the output, so piff, sigmay1, yn and
            // yc_sup stay 0.
            if (Nsd < 0 && System.Math.Abs(e) <= h / 6)
            {
                // Both lines give XinfTensioni = h - 2·|e|. c and the cleared frcd are local and
                // are not returned.
                if (e < 0) { XinfTensioni = h + 2 * e; seczona = area_utile * XinfTensioni; c = Nsd / seczona; frcd = 0; Mrd = -Nsd * h / 6; }
                if (e >= 0) { XinfTensioni = h - 2 * e; seczona = area_utile * XinfTensioni; c = Nsd / seczona; frcd = 0; Mrd = -Nsd * h / 6; }
            }
            else if (Nsd > 0 && System.Math.Abs(e) <= h / 6)
            { //trazione all'interno del nocciolo centrale
                // Tension (Nsd > 0) inside the kern. The force is shared equally by the holes, and
                // the moment is resisted by the bolt group about its reference ordinate PGv[1].
                area = 0;
                int nf = fora.Fori.Count;
                if (nf < 1) { MessageBox.Show("Attenzione! numero di bulloni < 1"); return Out; }
                double Ncf = Nsd / nf;
                double dist2 = 0;
                foreach (clForo bulone in fora.Fori)
                {
                    // area here holds the largest bolt distance, and dist2 holds the sum of
                    // squared distances.
                    double dist = System.Math.Abs(bulone.Pin[1] - fora.PGv[1]);
                    dist2 = dist2 + dist * dist;
                    if (dist > area) { area = dist; }
                }
                // csup is the capacity left per bolt after its axial share. When it is zero or
                // negative, Mrd stays 0.
                csup = Vrd_param - Ncf;
                Mrd = 0;
                if (csup > 0 && area > 0)
                {
                    // The elastic bolt-group rule: the farthest bolt takes M·dmax/Σd². For
                    // example, bolts at ±50 and ±150 give Σd² = 50000 and dmax = 150. With
                    // Vrd_param = 20000 and Ncf = 10000, Mrd = 50000·10000/150 ≈ 3.33e6 N·mm.
                    Mrd = dist2 * csup / area;
                }
            }
            else
            {
                // Eccentricity beyond the kern, or pure bending. Concrete takes compression over a
                // depth xn and only bolts beyond the neutral axis take tension. An option other
                // than 0 or 100 returns Mrd 0 and 10000 in the last slot.
                double A = 0;
                double B = 0;
                double t = 0;
                double yc = 0;
                double xn = 0;
                double sn = 0;
                double gn = 0;
                double nc_utili = 0;
                double Sn2 = 0;
                double Ycg = 0;
                double an = 1;
                double yn2;
                double dist = 0;
                ifori = 0;
                // The starting value for the smallest mismatch in the scan, so the first scanned
                // position always becomes the best.
                yc_sup = 10000;
                area = 0;
                // Option 100 sets only piff, sigmay1, yn and yc_sup; Mrd stays 0.
                if (option == 100)
                {
                    if (M >= 0)
                    {
                        area = 0;
                        yn = 0;
                        // Tries every axis depth from 0 to h in steps of an = 1, measured from the
                        // edge where hole ordinates start.
                        while (yn < h + an)
                        {
                            xn = yn;
                            seczona = area_utile * xn;
                            // b·x³/3 and b·x²/2 are the second and first moments of the compressed
                            // rectangle about the axis itself.
                            W1 = seczona * xn * xn / 3; //inerzia cls
                            sn = seczona * xn / 2;// momento statico cls
                            B = 0;
                            gn = 0;
                            ifori = 0;
                            foreach (clForo Bullone in fora.Fori)
                            {
                                yn2 = Bullone.Pin[1];
                                // Holes at or above the axis are in the compressed zone and add
                                // nothing.
                                if (yn2 > yn)
                                {
                                    ifori = ifori + 1;
                                    B = B + area_connettore * (yn2 - yn) * (yn2 - yn);//inerzia acciaio
                                    gn = gn + area_connettore * (yn2 - yn);//momento statico acciaio
                                }
                                // In this branch, area keeps the largest raw hole ordinate rather
                                // than a distance from the axis.
                                if (yn2 > area) { area = yn2; }//dist max asse neutro
                            }
                            // c = I/S of the transformed section. At equilibrium of a cracked
                            // section this equals yc, the force's offset from the axis, so the
                            // scan looks for the smallest |yc - c|.
                            A = W1 / sa + B; Sn2 = sn / sa + gn; c = A / Sn2;
                            yc = e - h / 2 + yn;
                            // The strict < keeps the first of equally good depths.
                            if (Math.Abs(yc - c) < yc_sup) { yc_sup = Math.Abs(yc - c); t = yn; }
                            yn += an;
                        }
                        // Rebuilds the section at the best depth t, so that the stress formulas
                        // after the branch use its properties and not those of the last scanned
                        // step.
                        yn = t; xn = yn; seczona = area_utile * yn; W1 = seczona * yn * yn / 3; sn = seczona * yn / 2;
                        B = 0; gn = 0; ifori = 0;
                        foreach (clForo Bullone in fora.Fori)
                        {
                            yn2 = Bullone.Pin[1];
                            if (yn2 > yn)
                            {
                                ifori = ifori + 1;
                                dist = yn2 - yn; B = B + area_connettore * dist * dist; gn = gn + area_connettore * dist;
                            }
                            if (yn2 > area) { area = yn2; }//dist max asse neutro
                        }
                    }
                    else
                    {
                        // Negative moment: the compressed zone sits at the opposite edge. yn runs
                        // from h down to 1 and xn = h - yn is the compressed depth.
                        yn = h;
                        area = 0;
                        while (yn > 0)
                        {
                            xn = h - yn;
                            seczona = area_utile * xn;
                            W1 = seczona * xn * xn / 3; //inerzia cls
                            sn = seczona * xn / 2;// momento statico cls
                            B = 0;
                            gn = 0;
                            ifori = 0;
                            foreach (clForo Bullone in fora.Fori)
                            {
                                // Hole ordinates are re-measured from the opposite edge, so the
                                // same formulas apply mirrored.
                                yn2 = h - Bullone.Pin[1];
                                if (yn2 > xn)
                                {
                                    ifori = ifori + 1;
                                    dist = yn2 - xn;
                                    B = B + area_connettore * dist * dist;//inerzia acciaio
                                    gn = gn + area_connettore * dist;//momento statico acciaio
                                }
                            }
                            A = W1 / sa + B;
                            Sn2 = sn / sa + gn;//momento statico 
                            c = A / Sn2;
                            yc = e + h / 2 - yn;
                            if (System.Math.Abs(yc - c) < yc_sup) { yc_sup = System.Math.Abs(yc - c); t = yn; }
                            yn -= an;
                        }
                        yn = t; xn = h - yn;
                        seczona = area_utile * xn;
                        W1 = seczona * xn * xn / 3; //inerzia cls
                        sn = seczona * xn / 2;// momento statico cls
                        // area is reset before the final pass, so it ends as the largest mirrored
                        // ordinate h - Pin[1].
                        B = 0; gn = 0; ifori = 0; area = 0;
                        foreach (clForo Bullone in fora.Fori)
                        {
                            yn2 = h - Bullone.Pin[1];
                            if (yn2 > xn)
                            {
                                ifori = ifori + 1;
                                dist = yn2 - xn;
                                B = B + area_connettore * dist * dist;
                                gn = gn + area_connettore * dist;
                            }
                            if (yn2 > area) { area = yn2; }
                        }
                    }
                    A = W1 / sa + B;
                    nc_utili = ifori * area_connettore;
                    Ycg = (sn / sa + gn) / (seczona / sa + nc_utili) + yn;
                    c = 0;
                    I0g = seczona * yn * yn / (12 * sa) + seczona * (yn - Ycg) * (yn - Ycg) / sa + c;
                    // piff is the concrete edge stress |M·xn/(sa·I)|. sigmay1 is area_connettore
                    // times the elastic bolt stress at ordinate area, so it is a bolt force.
                    piff = System.Math.Abs(M * xn / (sa * A));
                    sigmay1 = System.Math.Abs(area_connettore * M * (area - xn) / A);
                }
                int iter = 0;
                double corrective = e;
                double An = 0;
                double My = 0;
                double seczona1;
                double math;
                // Option 0 with an axial force runs a fixed-point iteration from mid-depth. Each
                // pass builds the cracked transformed section, takes its centroid offset Ycg and
                // inertia I0g, and moves the axis to Ycg + I0g/(An·e).
                if (option == 0 && Nsd != 0)
                {
                    if (M >= 0)
                    {
                        area = 0;
                        yn = h / 2;
                        // The loop stops when two estimates differ by less than 1. After 100
                        // passes it keeps the last values, and yc_sup reports the remaining gap.
                        for (; iter < 100; iter++)
                        {//inerzia cls relativa all'asse neutro
                            xn = yn;
                            seczona = area_utile * xn;
                            W1 = seczona * xn * xn / 3; sn = seczona * xn / 2;
                            B = 0;
                            gn = 0; ifori = 0;
                            foreach (clForo Bullone in fora.Fori)
                            {
                                yn2 = Bullone.Pin[1];
                                if (yn2 > yn)
                                {//inerzia acciaio
                                    ifori = ifori + 1;
                                    B = B + area_connettore * (yn2 - yn) * (yn2 - yn);
                                    //momento statico acciaio
                                    gn = gn + area_connettore * (yn2 - yn);
                                }
                                if (yn2 > area) { area = yn2; }//distanza massima dall'asse neutro degli acciai tesi
                            }//momento statico gn; inerzia acciaio B
                            A = W1 / sa + B;// inerzia equivalente sezione cls e acciaio
                            Sn2 = sn / sa + gn;// momento statico equivalente sezione cls e acciaio
                            nc_utili = ifori * area_connettore;
                            An = seczona / sa + nc_utili;
                            Ycg = Sn2 / An;
                            // I0g is the inertia about the centroid: concrete's own term plus its
                            // parallel-axis term, then the tensioned bolts added in the next loop.
                            I0g = seczona * xn * xn / (12 * sa);
                            I0g += seczona * Math.Pow(yn - Ycg, 2) / sa;
                            // area is reset so that it ends as the largest distance of a tensioned
                            // hole beyond the axis. That distance is the lever arm used for
                            // sigmay1 and Mrd.
                            area = 0;
                            foreach (clForo Bullone in fora.Fori)
                            {
                                yn2 = Bullone.Pin[1] - yn;
                                if (yn2 > 0) { I0g = I0g + area_connettore * (yn2 - Ycg) * (yn2 - Ycg); }
                                if (yn2 > area) { area = yn2; }
                            }
                            // e cannot be 0 here: reaching this branch with Nsd ≠ 0 means |e|
                            // exceeded h/6.
                            corrective = I0g / (An * e);
                            c = Ycg + corrective;
                            yc_sup = Math.Abs(yn - c);
                            if (yc_sup < 1) { break; }
                            // On a break, yn holds the previous estimate, which is within 1 of the
                            // converged c; that is the value returned.
                            yn = c;
                        }
                        // My is the axial force times its lever from the section centroid.
                        My = Nsd * (e - h / 2 + Ycg);
                        piff = My * Ycg / (sa * I0g) + Nsd / An;
                        // The sign is flipped and the value divided by 1.6. The concrete limit two
                        // lines below multiplies fcd by the same 1.6.
                        piff = -piff / 1.6;
                        sigmay1 = My * area / I0g + Nsd / An;
                        // c is the moment at which the concrete stress reaches 1.6·fcd, and Mrd
                        // the moment at which the farthest bolt reaches Vrd_param, both after the
                        // axial part Nsd/An. The smaller of the two governs.
                        c = (1.6 * fcd - Nsd / An) * sa * I0g / Ycg;
                        Mrd = (Vrd_param - Nsd / An) * I0g / area;
                        Mrd = System.Math.Min(Mrd, System.Math.Abs(c));
                    }
                    else
                    {
                        // Mirror of the case above for negative moment. Depths are measured from
                        // the opposite edge, so the next estimate is h - c.
                        area = 0;
                        yn = h / 2;
                        iter = 0;
                        for (; iter < 100; iter++)
                        {
                            xn = h - yn;
                            seczona = area_utile * xn;
                            W1 = seczona * xn * xn / 3; sn = seczona * xn / 2;
                            B = 0; gn = 0;
                            ifori = 0;
                            foreach (clForo Bullone in fora.Fori)
                            {
                                yn2 = h - Bullone.Pin[1];
                                if (yn2 > xn)
                                {
                                    ifori = ifori + 1;
                                    B = B + area_connettore * (yn2 - xn) * (yn2 - xn);
                                    gn = gn + area_connettore * (yn2 - xn);
                                }
                                if (yn2 > area) { area = yn2; }//distanza massima dall'asse neutro degli acciai tesi
                            }//momento statico gn; inerzia acciaio B
                            A = W1 / sa + B;//inerzia equivalente sezione cls e acciaio
                            Sn2 = sn / sa + gn;//momento statico equivalente sezione cls e acciaio
                            nc_utili = ifori * area_connettore;
                            An = seczona / sa + nc_utili;
                            Ycg = Sn2 / An;
                            I0g = seczona * xn * xn / (12 * sa);
                            I0g += seczona * Math.Pow(xn - Ycg, 2) / sa;
                            area = 0;
                            foreach (clForo Bullone in fora.Fori)
                            {
                                yn2 = h - Bullone.Pin[1] - xn;
                                if (yn2 > 0) { I0g = I0g + area_connettore * (yn2 - Ycg) * (yn2 - Ycg); }
                                if (yn2 > area) { area = yn2; }
                            }
                            corrective = I0g / (An * e);
                            c = Ycg + corrective;
                            yc_sup = Math.Abs(xn - c);
                            if (yc_sup < 1) { break; }
                            yn = h - c;
                        }
                        My = Nsd * (e - h / 2 + Ycg);
                        piff = My * Ycg / (sa * I0g) + Nsd / An;
                        piff = -piff / 1.6;
                        sigmay1 = My * area / I0g + Nsd / An;
                        c = (1.6 * fcd - Nsd / An) * sa * I0g / Ycg;
                        Mrd = (Vrd_param - Nsd / An) * I0g / area;
                        // Unlike the positive-moment case, c is taken here without its absolute
                        // value.
                        Mrd = System.Math.Min(Mrd, c);
                    }
                }
                // Pure bending with option 0: the compression force, at uniform stress fcd over
                // depth yn, is balanced against the bolt tension. iter is still 0, since the
                // axial-force block did not run.
                if (option == 0 && Nsd == 0)
                {
                    if (M >= 0)
                    {
                        area = 0;
                        yn = h / 2;
                        while (iter < 100)
                        {
                            xn = yn;
                            seczona = area_utile * xn;
                            W1 = seczona * xn * xn / 3; sn = seczona * xn / 2;
                            B = 0; gn = 0;
                            ifori = 0; area = 0; math = 0;
                            foreach (clForo Bullone in fora.Fori)
                            {
                                yn2 = Bullone.Pin[1];
                                if (yn2 > yn)
                                {
                                    ifori = ifori + 1;
                                    B = B + area_connettore * (yn2 - yn) * (yn2 - yn);
                                    gn = gn + area_connettore * (yn2 - yn);
                                }
                                if (yn2 > area) { area = yn2; }
                            }
                            A = W1 / sa + B;
                            // math is the total bolt tension when the farthest bolt carries
                            // Vrd_param and the others scale linearly with distance. Since gn
                            // already holds area_connettore·Σd, this gives Vrd_param·Σd/(area -
                            // yn).
                            math = Vrd_param * gn / (area_connettore * (area - yn));
                            seczona1 = fcd * seczona;
                            piff = math / seczona;
                            // yc_sup is the depth mismatch yn - math/(b·fcd). For example, b =
                            // 200, fcd = 10, yn = 100 and math = 150000 give 200000 - 150000 over
                            // 2000, which is 25. The next depth is then 150000/2000 = 75.
                            yc_sup = (seczona1 - math) / (area_utile * fcd);
                            if (Math.Abs(yc_sup) > 0.1)
                            {
                                yn = math / (area_utile * fcd);
                                iter = iter + 1;
                            }
                            else
                            {
                                // Converged to within 0.1: Mrd is the moment that brings the
                                // farthest bolt's force, area_connettore·M·(area - yn)/A, to
                                // Vrd_param. If 100 passes end first, Mrd stays 0.
                                c = area_connettore * (area - yn);
                                c = Vrd_param * A / c;
                                Mrd = c;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Same balance for negative moment, with hole ordinates re-measured from
                        // the opposite edge. Here the axis depth is still called yn, not h - yn.
                        area = 0;
                        yn = h / 2;
                        while (iter < 100)
                        {
                            xn = yn;
                            seczona = area_utile * xn;
                            W1 = seczona * xn * xn / 3; sn = seczona * xn / 2;
                            B = 0; gn = 0;
                            ifori = 0; area = 0; math = 0;
                            foreach (clForo Bullone in fora.Fori)
                            {
                                yn2 = h - Bullone.Pin[1];
                                if (yn2 > yn)
                                {
                                    ifori = ifori + 1;
                                    B = B + area_connettore * (yn2 - yn) * (yn2 - yn);
                                    gn = gn + area_connettore * (yn2 - yn);
                                }
                                if (yn2 > area) { area = yn2; }
                            }
                            A = W1 / sa + B;
                            math = Vrd_param * gn / (area_connettore * (area - yn));
                            seczona1 = fcd * seczona;
                            piff = math / seczona;
                            yc_sup = (seczona1 - math) / (area_utile * fcd);
                            if (Math.Abs(yc_sup) > 0.1)
                            {
                                yn = math / (area_utile * fcd);
                                iter = iter + 1;
                            }
                            else
                            {
                                c = area_connettore * (area - yn);
                                c = Vrd_param * A / c;
                                Mrd = c;
                                break;
                            }
                        }
                    }
                }
            }
            // The output order is fixed: piff, sigmay1, Mrd, yn, yc_sup.
            Out = new double[5];
            Out[0] = piff;
            Out[1] = sigmay1;
            Out[2] = Mrd;
            Out[3] = yn;
            Out[4] = yc_sup;
            return Out;
        }

        /// <summary>
        /// Rebuilds unione.carichiNodo from CarichiOr, one node load per source load. Each load is
        /// transformed as the vector (Fx, Fy, Fz, Mx, My, Mz) by the 6x6 MatComb.
        /// Carichi_opt_verifica_carichi holds one code per component: 1 clears negatives, 2 clears
        /// positives, 3 always clears. Carichi_opt_verifica_rif chooses whether the filter acts on
        /// the input (1) or the output (0); any other value applies no filter.
        /// </summary>
        void func_calcola_carichi_nodo_unione(ref clUnione unione, ref List<clCarico> CarichiOr, double[,] MatComb, int[] Carichi_opt_verifica_carichi, int Carichi_opt_verifica_rif)
        {
            // The service class is pushed onto beam loads and the old node loads before the size
            // checks, so it changes even when the method returns early.
            foreach (clTrave trave in unione.travi) foreach (clCarico carico in trave.carichi) carico.classe_servizio = unione.classe_servizio;
            foreach (clCarico carico in unione.carichiNodo) carico.classe_servizio = unione.classe_servizio;
            //ricalcolo carichi nodo
            double fytrave = 0;
            // Too small a matrix or option array returns before carichiNodo is cleared, leaving
            // the previous node loads in place.
            if (MatComb.GetLength(0) < 6 || MatComb.GetLength(1) < 6) return;
            if (Carichi_opt_verifica_carichi.Length < 6) return;
            double[] caric = new double[6];
            double[] carict = new double[6];
            unione.carichiNodo.Clear();
            {
                for (int j = 0; j < CarichiOr.Count; j++)
                {
                    // The copy keeps every non-force field of the source load. Only the six
                    // components are overwritten below.
                    clCarico cariconodo = new clCarico(); cariconodo.copia_da_carico(CarichiOr[j]);
                    caric = new double[6] { CarichiOr[j].Fx, CarichiOr[j].Fy, CarichiOr[j].Fz, CarichiOr[j].Mx, CarichiOr[j].My, CarichiOr[j].Mz };
                    //forzatura carichi sul nodo
                    if (Carichi_opt_verifica_rif == 1)
                    {
                        // Filtering before the matrix removes a component from every output it
                        // feeds. For example, option 1 on Fz = -5 zeroes Fz, so its MatComb column
                        // contributes nothing.
                        for (int i = 0; i < 6; i++)
                        {
                            if (Carichi_opt_verifica_carichi[i] == 1 && caric[i] < 0) caric[i] = 0;
                            if (Carichi_opt_verifica_carichi[i] == 2 && caric[i] > 0) caric[i] = 0;
                            if (Carichi_opt_verifica_carichi[i] == 3) caric[i] = 0;
                        }
                    }
                    carict = new double[6];
                    fytrave = 0;
                    // carict = MatComb·caric. Row i gives output component i, so a row holding
                    // only MatComb[0,1] = 1 makes the new Fx equal to the old Fy.
                    for (int i = 0; i < 6; i++)
                    {
                        for (int c = 0; c < 6; c++)
                        {
                            carict[i] += MatComb[i, c] * caric[c];
                        }
                    }
                    if (Carichi_opt_verifica_rif == 0)
                    {

                        // Filtering after the matrix acts on the transformed components instead.
                        for (int i = 0; i < 6; i++)
                        {
                            if (Carichi_opt_verifica_carichi[i] == 1 && carict[i] < 0) carict[i] = 0;
                            if (Carichi_opt_verifica_carichi[i] == 2 && carict[i] > 0) carict[i] = 0;
                            if (Carichi_opt_verifica_carichi[i] == 3) carict[i] = 0;
                        }
                    }
                    cariconodo.Fx = carict[0];
                    cariconodo.Fy = carict[1];
                    cariconodo.Fz = carict[2];
                    cariconodo.Mx = carict[3];
                    cariconodo.My = carict[4];
                    cariconodo.Mz = carict[5];
                    unione.carichiNodo.Add(cariconodo);
                }
            }
        }



        /// <summary>
        /// Acts only in platform-frame mode. The new line gets the next free number, is added to
        /// Fili, and its property page is opened.
        /// </summary>
        void func_add_new_filofisso_PG(bool bdisegna2D)
        {
            if (Glob_mode == "struttura_PF")
            {
                clFilo filoN = new clFilo();
                filoN.numero = struttura_platformframe.get_numero_filo_new();
                struttura_platformframe.Fili.Add(filoN);
                compila_PG1("filifissi", filoN.numero, 0);
                // Redraws the plan only on request. The view tag is set in any case, so VD1 is
                // marked as the fixed-lines plan.
                if (bdisegna2D) disegna_struttura_platform_frame_2D(ref struttura_platformframe, ref VD1);
                VD1.Tag = "pianta_filifissi";
            }
        }
        /// <summary>
        /// Adds an archive wall type. func_add_new_parete_PG("std") appends a new wall to
        /// archivio_pareti, and this method then works on that last entry, optionally replacing it
        /// with a copy of wall num_parete_rif.
        /// </summary>
        void func_archivio_pareti_add(int num_parete_rif)
        {
            clParete_PlatformFrame parete_rif = clFunctionsGen.func_find_paretePF("", num_parete_rif, ref struttura_platformframe.archivio_pareti);
            func_add_new_parete_PG("std");
            clParete_PlatformFrame parete_new; XmlNode nodo_parete_new;
            parete_new = struttura_platformframe.archivio_pareti[struttura_platformframe.archivio_pareti.Count - 1];
            int num_archivio_std = num_parete_rif;
            // Reference 0 means "use the first archive wall's number" as the source of standard
            // data.
            if (num_parete_rif == 0 && struttura_platformframe.archivio_pareti.Count > 0)
            {
                num_archivio_std = struttura_platformframe.archivio_pareti[0].numero;
            }
            // Standard data are copied only when the source number actually changes.
            if (num_archivio_std != parete_new.num_archivio_std)
            {
                parete_new.num_archivio_std = num_archivio_std;
                struttura_platformframe.func_copia_dati_parstd(parete_new, "full");
            }
            if (parete_rif != null)
            {
                parete_new = new clParete_PlatformFrame();
                List<clParete_PlatformFrame> list_parete = new List<clParete_PlatformFrame>();
                parete_new.inizializza_default(struttura_platformframe.tipo);
                struttura_platformframe.func_copia_parete_da_parete(parete_rif, parete_new, true);
                // The copy goes through an XML write and read in the new wall's document, so the
                // new wall takes the reference's full data, not just the fields
                // func_copia_parete_da_parete handles.
                nodo_parete_new = parete_rif.xml_write(ref parete_new.XmlDoc);
                parete_new.xml_read(nodo_parete_new);
                // The copy takes a new number (xml_read gave it the reference's) and the place of
                // the wall just added, so the page's edits reach it too.
                parete_new.numero = clFunctionsGen.get_num_new_parete(ref struttura_platformframe.archivio_pareti, ref list_parete);
                struttura_platformframe.archivio_pareti[struttura_platformframe.archivio_pareti.Count - 1] = parete_new;
                parete_PF_glob = parete_new;
            }
            // Whichever wall ends up last, it is tagged as a standard type whose archive number
            // equals its own number. For example, number 7 gets the description "parete tipo 7",
            // and the tree view is then refreshed.
            int cc = parete_new.numero;
            parete_new.tag = "std";
            parete_new.numero = cc;
            parete_new.num_archivio_std = cc;
            parete_new.descrizione = "parete tipo " + cc.ToString();
            compila_TV("");
        }

        /// <summary>
        /// Starts creating an element of kind tipo in platform-frame mode: "pilastro" builds a
        /// column, and anything else builds a wall. "std" walls go into the type archive, the
        /// others only into the global wall being edited, which is shown in the property page.
        /// </summary>
        void func_add_new_parete_PG(string tipo)
        {
            if (Glob_mode == "struttura_PF")
            {
                // Only archive walls may be created with no floors. Every other kind needs a
                // floor, and falls back to floor 1, or else the first floor.
                if (struttura_platformframe.Piani.Count == 0 && tipo != "std")
                { MessageBox.Show("Nessun è stato definito nessun piano"); return; }
                if (struttura_platformframe.piano_attivo == 0 && tipo != "std") { struttura_platformframe.piano_attivo = 1; }
                clPiano piano = clFunctionsGen.func_Find_piano("", struttura_platformframe.piano_attivo, ref struttura_platformframe.Piani);
                if (piano == null && tipo != "std")
                {
                    piano = struttura_platformframe.Piani[0];
                    struttura_platformframe.piano_attivo = piano.numero;
                }
                if (tipo == "pilastro")
                {
                    // A column with no size takes 240 × 240. The column is held in asta_legno_glob
                    // and numbered after the existing Pilastri.
                    if (struttura_platformframe.pilastro_tipo.b == 0) struttura_platformframe.pilastro_tipo.b = 240;
                    if (struttura_platformframe.pilastro_tipo.h == 0) struttura_platformframe.pilastro_tipo.h = 240;
                    asta_legno_glob = new clTrave();
                    asta_legno_glob.numero = clFunctionsGen.get_num_new_asta(ref struttura_platformframe.Pilastri);
                    asta_legno_glob.legno.classe = struttura_platformframe.pilastro_tipo.legno.classe;
                    asta_legno_glob.piano = struttura_platformframe.piano_attivo;
                    func_verifica_legno_trave(asta_legno_glob);
                    asta_legno_glob.b = struttura_platformframe.pilastro_tipo.b;
                    asta_legno_glob.h = struttura_platformframe.pilastro_tipo.h;
                    asta_legno_glob.tag = "new_pilastro";
                    compila_PG1("pilastro", 0, 0);
                    return;
                }
                clParete_PlatformFrame parete_new = new clParete_PlatformFrame();
                // 1 points at archive wall 1 as the source of standard data. A beam sets it to -1,
                // which skips that copy.
                parete_new.num_archivio_std = 1;
                parete_new.numero = struttura_platformframe.get_numero_parete_new(tipo);
                parete_new.inizializza_default(struttura_platformframe.tipo);
                if (tipo == "std") { parete_new.tag = "std"; }
                if (tipo == "trave")
                {
                    parete_new.tag = "trave";
                    parete_new.num_archivio_std = -1;
                    if (trave_tipo != null)
                    {
                        parete_new.trave.b = trave_tipo.b;
                        parete_new.trave.h = trave_tipo.h;
                        parete_new.trave.legno.classe = trave_tipo.legno.classe;
                    }
                }
                if (tipo == "pilastro")
                {
                    parete_new.tag = "pilastro";
                    parete_new.num_archivio_std = -2;
                    if (pilastro_tipo != null)
                    {
                        parete_new.trave.b = pilastro_tipo.b;
                        parete_new.trave.h = pilastro_tipo.h;
                        parete_new.trave.legno.classe = trave_tipo.legno.classe;
                    }
                }
                // Ordinary walls take the standard data from the archive entry numbered
                // num_archivio_std. Archive walls are themselves the standard, so they are not
                // copied.
                if (parete_new.num_archivio_std > -1 && tipo != "std")
                {
                    struttura_platformframe.func_copia_dati_parstd(parete_new, "full");
                }
                parete_new.piano = struttura_platformframe.piano_attivo;
                if (piano != null)
                {
                    parete_new.classe_servizio = piano.classe_servizio;
                    // Wall height is the floor height less the floor curb. An archive wall with no
                    // floor keeps its default height and service class.
                    parete_new.h = piano.h_interpiano - parete_new.cordolo_solaio.h;
                }
                // From here the tag is "new" for every kind except "std", which is re-tagged just
                // below.
                parete_new.tag = "new";
                if (tipo == "std")
                {
                    parete_new.tag = "std";
                    parete_new.num_archivio_std = parete_new.numero;
                    struttura_platformframe.archivio_pareti.Add(parete_new);
                }
                parete_PF_glob = new clParete_PlatformFrame();
                parete_PF_glob = parete_new;
                vocePG_paretePF = "geometria_parete";
                vocePG_paretePF_2 = "";
                // The page opens on the geometry section of the new wall.
                compila_PG1_paretePF("");
            }
        }

        /// <summary>
        /// Reverses a wall's direction in place. parete_model keeps the old lines and offsets, so
        /// each swap below reads old values after the originals have been overwritten.
        /// </summary>
        void func_paretePF_inverti_verso(clParete_PlatformFrame parete, bool aperture_ask)
        {
            clParete_PlatformFrame parete_model = new clParete_PlatformFrame();
            parete_model.filo_fin = parete.filo_fin;
            parete_model.filo_in = parete.filo_in;
            for (int i = 0; i < parete.scostamenti_fili.Length; i++)
            {
                parete_model.scostamenti_fili[i] = parete.scostamenti_fili[i];
            }
            for (int i = 0; i < parete.scostamenti_z_sup.Length; i++)
            {
                parete_model.scostamenti_z_sup[i] = parete.scostamenti_z_sup[i];
            }
            double[] vettore_switch = new double[] { parete.scostamenti_fili[0], parete.scostamenti_fili[1], parete.scostamenti_fili[2], parete.scostamenti_fili[3] };
            // Reversing the wall swaps the start-line offset pair (0,1) with the end-line offset
            // pair (2,3), with the sign changed: they are measured along and across the wall's
            // direction, which turns round.
            parete.scostamenti_fili = new double[] { -vettore_switch[2], -vettore_switch[3], -vettore_switch[0], -vettore_switch[1] };
            // The top heights at the two ends trade places.
            vettore_switch = new double[] { parete_model.scostamenti_z_sup[1], parete_model.scostamenti_z_sup[0] };
            parete.scostamenti_z_sup = new double[] { vettore_switch[0], vettore_switch[1] };
            // The ridge position is mirrored along the length b. A value of 0 is left alone.
            if (parete.colmo_x > 0)
            {
                parete.colmo_x = parete.b - parete.colmo_x;
            }
            if (parete.colmo_h > 0)
            {
                // The ridge height is shifted by the change in end height. For example, a ridge of
                // 500 with old ends [100, 300] becomes 500 - 300 + 100 = 300. Negative results are
                // clamped to 0.
                parete.colmo_h = parete.colmo_h - parete_model.scostamenti_z_sup[1] + parete_model.scostamenti_z_sup[0];
                if (parete.colmo_h < 0) parete.colmo_h = 0;
            }
            vettore_switch = new double[] { parete.cordolo_solaio.scostamenti_fili[0], parete.cordolo_solaio.scostamenti_fili[1], parete.cordolo_solaio.scostamenti_fili[2], parete.cordolo_solaio.scostamenti_fili[3] };
            // Curb offsets swap pairs without the sign change applied to the wall's own offsets.
            parete.cordolo_solaio.scostamenti_fili = new double[] { vettore_switch[2], vettore_switch[3], vettore_switch[0], vettore_switch[1] };
            double tmp;
            // Each load's start and end distances, its left and right slab data, and its start and
            // end rates are swapped to follow the new direction.
            foreach (clSovraccarico sovracc in parete.carichi)
            {
                tmp = sovracc.dXin; double tmp2 = sovracc.dXfin; sovracc.dXfin = tmp; sovracc.dXin = tmp2;
                tmp = sovracc.solaio_alfa_dx; tmp2 = sovracc.solaio_alfa_sx; sovracc.solaio_alfa_dx = tmp2; sovracc.solaio_alfa_sx = tmp;
                tmp = sovracc.solaio_Lfin_dx; tmp2 = sovracc.solaio_Lfin_sx; sovracc.solaio_Lfin_dx = tmp2; sovracc.solaio_Lfin_sx = tmp;
                tmp = sovracc.solaio_Lin_dx; tmp2 = sovracc.solaio_Lin_sx; sovracc.solaio_Lin_dx = tmp2; sovracc.solaio_Lin_sx = tmp;
                tmp = sovracc.distribuito_rate_in_fin[0]; tmp2 = sovracc.distribuito_rate_in_fin[1]; sovracc.distribuito_rate_in_fin[0] = tmp2; sovracc.distribuito_rate_in_fin[1] = tmp;
            }

            if (Glob_mode == "struttura_PF")
            {
                // Lines are found again by number in Fili, swapped, and the geometry is rebuilt
                // from them. This happens only in platform-frame mode.
                parete.filo_in = clFunctionsGen.func_Find_filofisso("", parete_model.filo_fin.numero, ref struttura_platformframe.Fili);
                parete.filo_fin = clFunctionsGen.func_Find_filofisso("", parete_model.filo_in.numero, ref struttura_platformframe.Fili);
                parete.func_geometria_da_fili();
            }

            if (parete.Aperture.Count > 0)
            {
                bool caso_ask = true;
                // When asking is off, openings are mirrored without a prompt. A No answer leaves
                // them where they are.
                if (aperture_ask)
                {
                    string msg_ask = "Adeguare anche la posizione delle pareti al verso della parete (SI) oppure lasciarle inalterate nel modello 3D (NO) '";
                    msg_ask = "Vuoi invertire anche la posizione delle aperture?";
                    msg_ask += "\n\n- SI : lascia le pareti inalterate nel modello 3D\n ";
                    msg_ask += "- NO : modifica la posizione delle pareti\n ";
                    DialogResult result1 = MessageBox.Show(msg_ask, "inversione verso pareti", MessageBoxButtons.YesNo);
                    if (result1 != DialogResult.Yes) caso_ask = false;
                }

                if (caso_ask)
                {
                    foreach (clApertura Apertura in parete.Aperture)
                    {
                        // Mirrors each opening within length b. For example, b = 4000 with an
                        // opening at 500 and 1000 wide moves it to 2500.
                        Apertura.x = parete.b - Apertura.x - Apertura.b;
                    }
                    parete.verifica_aperture();
                }
            }
            parete_model = null;
        }

        /// <summary>
        /// Adds a warning to the joint's check report when automatic checking is off in both the
        /// project settings and VerificaAutomatica.
        /// </summary>
        void func_msg_VerAuto_NO(ref clUnione unione)
        {
            if (Progetto.settings.VerAuto) return;
            if (VerificaAutomatica) return;
            string Msg = "Verifica automatica della connessione disattivata!\n Per eseguire la verifica -> menu principale -> 'Verifica unione' \n";
            Msg += "E' possibile riattivare la verifica automatica dalle impostazioni del progetto.\n";
            // The periodic-check line is added only when a step count is set.
            if (Progetto.settings.VerAutoStep > 0)
            {
                Msg += "\nLa verifica viene eseguita comunque automaticamente:\n- ogni " + Progetto.settings.VerAutoStep.ToString() + " modifiche dati \n- ogni volta si seleziona una voce dal menu ad albero a destra\n";
            }
            Msg += "---------------------------------------------------------------------------------";
            unione.xml_add_msg_marked(Msg, "ATTENZIONE!", "ATTENZIONE!", "verifica", true);
            // PrependChild moves a node already in the tree, so the last node of xVerifiche goes
            // to its head and the warning reads first.
            XmlNode nodolast = unione.xVerifiche.LastChild;
            unione.xVerifiche.PrependChild(nodolast);
        }

        /// <summary>
        /// Handles a switch out of node mode: timber members versus nodes. VD2.Tag records what the
        /// views last showed, so views and reports are cleared only on a real change. When
        /// Glob_mode is not "nodi", only Glob_mode2 is reset.
        /// </summary>
        void imposta_global_mode(string mode)
        {
            Glob_mode2 = "";
            if (mode == "aste_legno" && Glob_mode == "nodi")
            {
                // Leaving nodes for timber members drops the current joint.
                if (UnioneGlob != null)
                {
                    UnioneGlob = new clUnione();
                    UnioneGlob = null;
                }
                bool caso1 = false;
                if (VD2.Tag == null) caso1 = true;
                if (VD2.Tag != null && VD2.Tag.ToString() != "aste_legno") caso1 = true;
                // Clears only if the views were not already showing timber members, so repeated
                // calls keep their content.
                if (caso1)
                {
                    clear_VD1();
                    clear_VD2();
                    RTB_report.Text = "";
                    RTB_verifica.Text = "";
                    RTB1.Text = "";
                    WBVerifiche.Document?.Write("");
                }
                VD2.Tag = "aste_legno";
                Glob_mode2 = "aste_legno";
            }
            else if (mode != "aste_legno" && Glob_mode == "nodi")
            {
                // Coming back to nodes clears views that still show timber members.
                bool caso1 = false;
                if (VD2.Tag != null && VD2.Tag.ToString() == "aste_legno")
                    caso1 = true;
                if (caso1)
                {
                    clear_VD1();
                    clear_VD2();
                    RTB_report.Text = "";
                    RTB_verifica.Text = "";
                    RTB1.Text = "";
                    WBVerifiche.Document?.Write("");
                }
                VD2.Tag = "nodi";
            }
        }
    }
}
