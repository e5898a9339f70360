/*
 * Finds where the neutral axis falls on a plate under a bending moment and an axial force, using
 * only the first hole group (Forature[0]) and its holes. From that axis it derives a compressive
 * stress, a bolt force and a resistance value. The main routine converts kN and kNm to N and N·mm
 * and sets up the bolt area and the modular ratio. It then picks a path from the load's
 * eccentricity and the option code: a direct answer inside the h/6 core, a step-by-1 scan (option
 * 100), or iterations (options 0, 4 and 5). Every path ends at one label that packs the results
 * into a five-element array; the smaller helpers average polyline vertices, sum arrays and split
 * shear into two end forces.
 */
using System;
using VDProLib5;
using System.Windows.Forms;

namespace ixraVel {
internal partial class clFunctionsGen {
    /// <summary>
    /// Returns all zeros when both loads are zero, when piastra is null, or when it has no hole
    /// groups. A b or h of 0 falls back to the plate's own b and h. Hole positions are read from
    /// Pin[1], measured along h. If no branch below matches, the result keeps campoErrore at 10000
    /// and zeros elsewhere. That happens for an unknown option, or for option 4 with a nonzero N
    /// outside the core.
    /// </summary>
    public static double[] func_calcola_asse_neutro_exec(double Ec, double frcd, ref clPiastra piastra, double es, double b, double h, double dheff,
                                                  double Frtd_1b_kN, double Msdx_kNm, double Nsd_kN, int option) {
        // Declared before the Start label, so it survives a restart and stops a second one.
        bool giriInfinitiDiIPE = false;
        Start:;
        // Every other local is declared after Start, so a restart recomputes everything from the
        // arguments alone.
        double[] xyz = new double[5] { 0, 0, 0, 0, 0 };

        if (Msdx_kNm == 0 && Nsd_kN == 0) return xyz;
        if (piastra == null) return xyz;
        if (piastra.Forature.Count < 1) {
            MessageBox.Show("Piastra senza forature. impossibile calcolare l'asse neutro");
            return xyz;
        }
        clForatura frtLeg = piastra.Forature[0];
        double N = Nsd_kN * 1000;
        // The moment's sign is flipped, so a positive Msdx_kNm gives M < 0 and selects the
        // mirrored branches. For example, 10 kNm becomes -10,000,000.
        double M = -Msdx_kNm * 1000 * 1000;
        if (h == 0) h = piastra.h;
        if (b == 0) b = piastra.b;
        // Nf (= Ni = b) is the compressed width used throughout. The scan below advances by
        // incrementoAsseNeutro.
        double Ne = 0, ic = frcd, Ni = b, Nf = Ni, Es = 210000, n, incrementoAsseNeutro = 1, e = 0, Isfl = 0;
        double Af = frtLeg.d - frtLeg.gioco;
        // Bolt area from the hole diameter less its clearance: d 18 with gioco 2 gives 16, and Fb
        // ≈ 201.
        double Fb = Math.PI * Af * Af / 4;
        double Ft = Frtd_1b_kN * 1000;
        double ei = 0, J = 0, A = 0, Wm = 0, Micro = 0, i = 0, d = 0, d1 = 0;
        double et = 0, campoErrore = 0, X_max_bul = 0, xAsseN = 0;
        double yf = 0, s = 0, sommaAM2 = 0, sommaAm = 0, momStatico = 0;
        double sigma_c = 0, sommaJ = 0, es_ = 0, areaBulloniTesi = 0, dE = 0, Mrel = 0, Ntraz = 0, MicroX = 0;
        int nbulloneTeso = 0, gir = 0;

        // Modular ratio with steel fixed at 210000; Ec 30000 gives n = 7.
        n = Es / Ec;
        // et stays 0 when N is 0, and both core checks also need a signed N, so pure bending skips
        // them.
        if (N != 0)
            et = M / N;
        // Compression within the h/6 core keeps the whole plate pressed, so the stress is uniform
        // over Nf·(h + dheff). For example, N -100000, b 200, h 300 and dheff 50 give A 70000 and
        // ei ≈ 1.43; the other outputs stay 0.
        if (N < 0 && Math.Abs(et) <= h / 6) {
            A = Nf * (h + dheff);
            ei = Math.Abs(N) / (A);
            goto Giri;
        }
        // Tension within the core: each bolt takes N/nbul. Ne is the extra moment about PGv[1]
        // that would bring the farthest bolt to Ft, found from the sum of squared distances.
        if (N > 0 && Math.Abs(et) <= h / 6) {
            X_max_bul = 0;
            int nbul = frtLeg.Fori.Count;
            if (nbul < 1) {
                MessageBox.Show("Attenzione! numero di bulloni < 1");
                return xyz;
            }
            double incBull = N / nbul;
            double dist2m = 0;
            foreach (clForo frBu in frtLeg.Fori) {
                yf = Math.Abs(frBu.Pin[1] - frtLeg.PGv[1]);
                dist2m += yf * yf;
                if (yf > X_max_bul) X_max_bul = yf;
            }
            double N_;
            N_ = Ft - incBull;
            Ne = 0;
            // Ne stays 0 if the bolts are already at Ft or beyond, or if every bolt lies on
            // PGv[1], which would divide by zero.
            if (N_ > 0 && X_max_bul > 0)
                Ne = dist2m * N_ / X_max_bul;
            Isfl = incBull;
            goto Giri;
        }
        // Starting error for the scan; it is also the value returned when no later branch runs.
        campoErrore = 10000;
        // Option 100 tries each depth and keeps the one where the eccentricity measured from the
        // compressed edge, e, best matches s. Here s is J over the static moment of the cracked
        // section: concrete divided by n, plus the tensioned bolts.
        if (option == 100) {
            if (M >= 0) {
                X_max_bul = 0;
                i = 0;
                // Micro and Wm are b·d³/3 and b·d²/2 about the compressed edge. At i = 0 with no
                // bolt above it, s is 0/0 = NaN, the comparison is false, and that depth is never
                // picked.
                while (i < h + incrementoAsseNeutro) {
                    d = i;
                    A = Nf * d;
                    Micro = A * d * d / 3;
                    Wm = A * d / 2;
                    sommaAM2 = 0;
                    sommaAm = 0;
                    nbulloneTeso = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = frBu.Pin[1];
                        if (yf > i) {
                            nbulloneTeso = nbulloneTeso + 1;
                            sommaAM2 = sommaAM2 + Fb * (yf - i) * (yf - i);
                            sommaAm = sommaAm + Fb * (yf - i);
                        }
                        if (yf > X_max_bul) X_max_bul = yf;
                    }
                    J = Micro / n + sommaAM2;
                    momStatico = Wm / n + sommaAm;
                    s = J / momStatico;
                    e = et - h / 2 + i;
                    if (Math.Abs(e - s) < campoErrore) {
                        campoErrore = Math.Abs(e - s);
                        xAsseN = i;
                    }
                    i = i + incrementoAsseNeutro;
                }
                // Rebuilds the section at the chosen depth, because the loop left its sums at the
                // last depth tried.
                i = xAsseN;
                d = i;
                A = Nf * i;
                Micro = A * i * i / 3;
                Wm = A * i / 2;
                sommaAM2 = 0;
                sommaAm = 0;
                nbulloneTeso = 0;
                foreach (clForo frBu in frtLeg.Fori) {
                    yf = frBu.Pin[1];
                    if (yf > i) {
                        nbulloneTeso = nbulloneTeso + 1;
                        d1 = yf - i;
                        sommaAM2 = sommaAM2 + Fb * d1 * d1;
                        sommaAm = sommaAm + Fb * d1;
                    }
                    if (yf > X_max_bul) X_max_bul = yf;
                }
            } else {// m negativo
                // A negative moment mirrors the section. The compressed depth is h - i, bolts are
                // measured as h - Pin[1], and i steps down from h; i = 0 itself is never tried.
                i = h;
                X_max_bul = 0;
                while (i > 0) {
                    d = h - i;
                    A = Nf * d;
                    Micro = A * d * d / 3;
                    Wm = A * d / 2;
                    sommaAM2 = 0;
                    sommaAm = 0;
                    nbulloneTeso = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = h - frBu.Pin[1];
                        if (yf > d) {
                            nbulloneTeso = nbulloneTeso + 1;
                            d1 = yf - d;
                            sommaAM2 = sommaAM2 + Fb * d1 * d1;
                            sommaAm = sommaAm + Fb * d1;
                        }
                    }
                    J = Micro / n + sommaAM2;
                    momStatico = Wm / n + sommaAm;
                    s = J / momStatico;
                    e = et + h / 2 - i;
                    if (Math.Abs(e - s) < campoErrore) {
                        campoErrore = Math.Abs(e - s);
                        xAsseN = i;
                    }
                    i = i - incrementoAsseNeutro;
                }
                i = xAsseN;
                d = h - i;
                A = Nf * d;
                Micro = A * d * d / 3;
                Wm = A * d / 2;
                sommaAM2 = 0;
                sommaAm = 0;
                nbulloneTeso = 0;
                X_max_bul = 0;
                foreach (clForo frBu in frtLeg.Fori) {
                    yf = h - frBu.Pin[1];
                    // This compares the mirrored bolt position with d, as the scan did.
                    if (yf > d) {
                        nbulloneTeso = nbulloneTeso + 1;
                        d1 = yf - d;
                        sommaAM2 = sommaAM2 + Fb * d1 * d1;
                        sommaAm = sommaAm + Fb * d1;
                    }
                    if (yf > X_max_bul) X_max_bul = yf;
                }
            }
            // For both signs, ei is the concrete edge stress |M·d/(n·J)|. Isfl is the force in the
            // farthest bolt, |Fb·M·(X_max_bul - d)/J|. Ne stays 0 on this path.
            J = Micro / n + sommaAM2;
            areaBulloniTesi = nbulloneTeso * Fb;
            sigma_c = (Wm / n + sommaAm) / (A / n + areaBulloniTesi) + i;
            sommaJ = A * i * i / (12 * n) + A * (i - sigma_c) * (i - sigma_c) / n;
            ei = Math.Abs(M * d / (n * J));
            Isfl = Math.Abs(Fb * M * (X_max_bul - d) / J);
        }
        // The options are exclusive, so each iteration loop below starts counting from 0.
        gir = 0;

        // Option 5 with an axial load iterates from mid-depth. Each pass finds the section's
        // centroid sigma_c (static moment over transformed area es_) and sommaJ, then moves the
        // axis to sigma_c + sommaJ/(es_·et). It stops when the axis moves less than 1, or after
        // 100 passes.
        if (option == 5 && N != 0) {
            if (M >= 0) {
                X_max_bul = 0;
                i = h / 2;
                while (gir < 100) {
                    d = i;
                    A = Nf * (d + 0 * dheff);
                    Micro = A * d * d / 3;
                    Wm = A * d / 2;
                    sommaAM2 = 0;
                    sommaAm = 0;
                    nbulloneTeso = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = frBu.Pin[1];
                        if (yf > i) {
                            nbulloneTeso = nbulloneTeso + 1;
                            sommaAM2 = sommaAM2 + Fb * (yf - i) * (yf - i);
                            sommaAm = sommaAm + Fb * (yf - i);
                        }
                        if (yf > X_max_bul) X_max_bul = yf;
                    }
                    J = Micro / n + sommaAM2;
                    momStatico = Wm / n + sommaAm;
                    areaBulloniTesi = nbulloneTeso * Fb;
                    es_ = A / n + areaBulloniTesi;
                    sigma_c = momStatico / es_;

                    sommaJ = A * d * d / (12 * n);
                    sommaJ += A * Math.Pow(i - sigma_c, 2) / n;

                    // X_max_bul is rebuilt as the largest bolt distance beyond the axis, replacing
                    // the absolute maximum from the first loop.
                    X_max_bul = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = frBu.Pin[1] - i;
                        if (yf > 0) sommaJ += Fb * (yf - sigma_c) * (yf - sigma_c);
                        if (yf > X_max_bul) X_max_bul = yf;
                    }
                    dE = sommaJ / (es_ * et);
                    e = sigma_c + dE;
                    campoErrore = Math.Abs(i - e);
                    if (campoErrore < 1) break;
                    i = e;
                    gir = gir + 1;
                }// end of while loop
                // Mrel is N times the lever from sigma_c and gives ei, scaled from d to d + dheff,
                // and the bolt stress Isfl. Ne is the smaller of two moments: one brings the
                // farthest bolt to Ft, the other brings concrete to 1.6·ic.
                Mrel = N * (et - h / 2 + sigma_c);
                ei = Mrel * sigma_c / (n * sommaJ) + N / es_;
                ei = ei * (d + dheff) / d;
                Isfl = Mrel * X_max_bul / sommaJ + N / es_;
                e = (1.6 * ic - N / es_) * n * sommaJ / sigma_c;
                Ne = (Ft - N / es_) * sommaJ / X_max_bul;
                Ne = Math.Min(Ne, Math.Abs(e));
            }
            else {// m negativo
                // Mirror of the branch above: d = h - i, and bolts are measured as h - Pin[1]. The
                // new axis is converted back as h - e.
                X_max_bul = 0;
                i = h / 2;
                gir = 0;
                while (gir < 100) {
                    d = h - i;
                    A = Nf * (d + 0 * dheff);
                    Micro = A * d * d / 3;
                    Wm = A * d / 2;
                    sommaAM2 = 0;
                    sommaAm = 0;
                    nbulloneTeso = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = h - frBu.Pin[1];
                        if (yf > d) {
                            nbulloneTeso = nbulloneTeso + 1;
                            sommaAM2 = sommaAM2 + Fb * (yf - d) * (yf - d);
                            sommaAm = sommaAm + Fb * (yf - d);
                        }
                        if (yf > X_max_bul) X_max_bul = yf;
                    }
                    J = Micro / n + sommaAM2;
                    momStatico = Wm / n + sommaAm;
                    areaBulloniTesi = nbulloneTeso * Fb;
                    es_ = A / n + areaBulloniTesi;
                    sigma_c = momStatico / es_;
                    sommaJ = A * d * d / (12 * n);
                    sommaJ += A * Math.Pow(d - sigma_c, 2) / n;
                    X_max_bul = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = h - frBu.Pin[1] - d;
                        if (yf > 0) sommaJ = sommaJ + Fb * (yf - sigma_c) * (yf - sigma_c);
                        if (yf > X_max_bul) X_max_bul = yf;
                    }
                    dE = sommaJ / (es_ * et);
                    e = sigma_c + dE;
                    campoErrore = Math.Abs(d - e);
                    if (campoErrore < 1) break;
                    i = h - e;
                    gir = gir + 1;
                }// end of while
                Mrel = N * (et - h / 2 + sigma_c);
                ei = Mrel * sigma_c / (n * sommaJ) + N / es_;
                ei = ei * (d + dheff) / d;
                Isfl = Mrel * X_max_bul / sommaJ + N / es_;
                e = (1.6 * ic - N / es_) * n * sommaJ / sigma_c;
                Ne = (Ft - N / es_) * sommaJ / X_max_bul;
                Ne = Math.Min(Ne, e);
            }
        }//end option =5
        // Option 0 moves the axis until forces balance within 10. The balance is the concrete
        // resultant MicroX (a triangle peaking at ei over Nf·d), minus the total bolt tension
        // Ntraz, plus N.
        if (option == 0) {
            // calcolo col metodo tecnica delle costruzioni
            X_max_bul = 0;
            i = h / 2;
            J = 0;
            xAsseN = 0;
            while (gir < 100) {
                X_max_bul = 0;
                d = i;
                // When M is exactly 0 (only possible with N ≠ 0), d stays i, but bolt distances
                // use the mirrored form h - Pin[1] - d.
                if (M < 0) d = h - i;
                A = Nf * (d);
                Micro = A * d * d / 3;
                Wm = A * d / 2;
                sommaAM2 = 0;
                sommaAm = 0;
                nbulloneTeso = 0;
                foreach (clForo frBu in frtLeg.Fori) {
                    if (M > 0)
                        d1 = frBu.Pin[1] - i;
                    else
                        d1 = h - frBu.Pin[1] - d;
                    if (d1 > 0) {
                        nbulloneTeso = nbulloneTeso + 1;
                        sommaAM2 = sommaAM2 + Fb * d1 * d1;
                        sommaAm = sommaAm + Fb * d1;
                    }
                    if (d1 > X_max_bul) X_max_bul = d1;
                }
                J = Micro / n + sommaAM2;
                momStatico = Wm / n + sommaAm;
                // ei here is |M|·d/J with no division by n. Bolt forces grow linearly with
                // distance, so their total is Isfl·Σd1/X_max_bul. With no bolt beyond the axis,
                // X_max_bul stays 0 and Ntraz is forced to 0.
                ei = d * Math.Abs(M) / J;
                MicroX = ei * Nf * d / 2;
                if (d < 0) MicroX = 0;
                Isfl = Math.Abs(M) * X_max_bul * Fb / J;
                Ntraz = Isfl * sommaAm / (Fb * X_max_bul);
                if (X_max_bul == 0) Ntraz = 0;
                campoErrore = MicroX - Ntraz + N;
                // An axis at exactly 0 ends the method with all zeros.
                if (i == 0) return xyz;
                // The residual divided by 2·Nf·ei shifts the axis; a positive residual shrinks the
                // compressed depth for either sign of M. For example, residual 1000, Nf 200 and ei
                // 5 shift it by 0.5. gir rises by 2 per pass, so at most 50 passes run.
                if (Math.Abs(campoErrore) > 10) {
                    e = campoErrore / (2 * Nf * ei);
                    if (M > 0) i = i - e;
                    else i = i + e;
                    gir = gir + 1;
                    gir = gir + 1;
                } else break;
            }
            // 1/Isfl is 0 only for an infinite Isfl. That case restarts the whole method once from
            // Start with the same arguments.
            if (1 / Isfl == 0 && !giriInfinitiDiIPE) { giriInfinitiDiIPE = true; goto Start; }

            string strIsfl = Isfl.ToString();
            if (Isfl == 0) strIsfl = "";
            if (gir > 99 && N < 0)
                return xyz;
            // Reached when the loop ran out with N ≥ 0, or when Isfl's text begins with n, as NaN
            // does.
            if (gir > 99 || strIsfl.ToLower().StartsWith("n")) {
                // With a negative depth, the plate is treated as fully lifted. Each bolt takes
                // N/nbul plus the moment share M·X_max_bul/Σy² about PGv[1]. numBulTesa counts the
                // bolts in the row with the smallest Pin[1] (yf0 starts at h).
                if (N >= 0 && d < 0) {
                    X_max_bul = 0;
                    int nbul = frtLeg.Fori.Count;
                    if (nbul < 1) {
                        MessageBox.Show("Attenzione! numero di bulloni < 1");
                        return xyz;
                    }
                    double incBull = N / nbul;
                    double dist2m = 0, yf0 = h;
                    int numBulTesa = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = Math.Abs(frBu.Pin[1] - frtLeg.PGv[1]);
                        dist2m += yf * yf;
                        if (yf > X_max_bul) X_max_bul = yf;
                        if (frBu.Pin[1] == yf0) numBulTesa++;
                        if (frBu.Pin[1] < yf0) { yf0 = frBu.Pin[1]; numBulTesa = 1; }
                    }
                    double N_;

                    N_ = Ft - incBull;
                    Ne = 0;
                    if (N_ > 0)
                        Ne = dist2m * N_ / X_max_bul;
                    double SuppIsfl;
                    SuppIsfl = M / dist2m * X_max_bul;
                    SuppIsfl = Math.Abs(SuppIsfl);
                    Isfl = incBull + SuppIsfl;
                    double delta_a = incBull - SuppIsfl;
                    // If the moment share exceeds N/nbul, that row presses on a strip Nf·yf0. For
                    // example, incBull 10000, SuppIsfl 15000, two bolts in the row, Nf 200 and yf0
                    // 50 give ei = 2·5000/10000 = 1.
                    if (delta_a < 0) {
                        A = Nf * yf0;
                        ei = -numBulTesa * delta_a / A;
                    }
                    goto Giri;
                }
            }
            // Also reached after running out with N ≥ 0 and d ≥ 0. ei spreads MicroX over Nf·(d +
            // dheff), and Ne takes the smaller of the bolt-limited and concrete-limited moments.
            ei = MicroX / (Nf * (d + dheff));
            A = Nf * (d + dheff);
            es_ = A / n + areaBulloniTesi;
            e = (1.6 * ic - N / es_) * n * J / sigma_c;
            Ne = (Ft - N / es_) * J / X_max_bul;
            Ne = Math.Min(Ne, Math.Abs(e));
        }
        // Option 5 without axial load puts the concrete at full strength ic over Nf·(d + dheff)
        // and the farthest bolt at Ft, with the other bolts scaled by distance. The axis moves to
        // Ntraz/(Nf·ic) until the depth mismatch is within 0.1; Ntraz 60000, Nf 200 and ic 15 give
        // i = 20.
        if (option == 5 && N == 0) {
            if (M >= 0) {
                X_max_bul = 0;
                i = h / 2;
                J = 0;
                while (gir < 100) {
                    d = i;
                    A = Nf * (d + dheff);
                    Micro = A * d * d / 3;
                    sommaAM2 = 0;
                    sommaAm = 0;
                    X_max_bul = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = frBu.Pin[1];
                        if (yf > i) {
                            sommaAM2 = sommaAM2 + Fb * (yf - i) * (yf - i);
                            sommaAm = sommaAm + Fb * (yf - i);
                        }
                        if (yf > X_max_bul) X_max_bul = yf;
                    }
                    MicroX = ic * A;
                    J = Micro / n + sommaAM2;
                    Ntraz = Ft * sommaAm / (Fb * (X_max_bul - i));
                    ei = Ntraz / ((i + dheff) * Nf);
                    campoErrore = (MicroX - Ntraz) / (Nf * ic);
                    if (Math.Abs(campoErrore) > 0.1) {
                        i = Ntraz / (Nf * ic);
                        gir = gir + 1;
                    } else break;
                }
                // Isfl is the stress in the farthest bolt. ei is rescaled from depth i to i +
                // dheff.
                Isfl = M * (X_max_bul - i) / J;
                ei = ei * (i + dheff) / i;
            } else {
                // Negative moment: the depth is h - i and bolts are measured as h - Pin[1], while
                // the tension test and bolt distances are taken from i.
                X_max_bul = 0;
                i = h / 2;
                J = 0;
                while (gir < 100) {
                    d = h - i;
                    A = Nf * d;
                    Micro = A * d * d / 3;
                    sommaAM2 = 0;
                    sommaAm = 0;
                    X_max_bul = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = h - frBu.Pin[1];
                        if (yf > i) {
                            sommaAM2 = sommaAM2 + Fb * (yf - i) * (yf - i);
                            sommaAm = sommaAm + Fb * (yf - i);
                        }
                        if (yf > X_max_bul) X_max_bul = yf;
                    }
                    J = Micro / n + sommaAM2;
                    Ntraz = Ft * sommaAm / (Fb * (X_max_bul - i));
                    MicroX = ic * A;
                    ei = Ntraz / A;
                    campoErrore = (MicroX - Ntraz) / (Nf * ic);
                    if (Math.Abs(campoErrore) > 0.1) {
                        i = Ntraz / (Nf * ic);
                        gir = gir + 1;
                    } else break;
                }
                Isfl = M * (X_max_bul - i) / J;
                ei = ei * (i + dheff) / i;
            }
            // Ne is the concrete force times the depth d of the last pass.
            Ne = MicroX * d;
        }
        // Option 4 without axial load is an elastic iteration like option 0. Ntraz adds each
        // tensioned bolt's share, Isfl·d1/(X_max_bul - i). The step (Ntraz - MicroX)/(2·Nf·ei) is
        // added to i once per pass, for up to 100 passes.
        if (option == 4 && N == 0) {
            if (M >= 0) {
                X_max_bul = 0;
                i = h / 2;
                J = 0;
                while (gir < 100) {
                    d = i;
                    A = Nf * (d + dheff * 0);
                    Micro = A * d * d / 3;
                    sommaAM2 = 0;
                    sommaAm = 0;
                    X_max_bul = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = frBu.Pin[1];
                        if (yf > i) {
                            sommaAM2 = sommaAM2 + Fb * (yf - i) * (yf - i);
                            sommaAm = sommaAm + Fb * (yf - i);
                        }
                        if (yf > X_max_bul) X_max_bul = yf;
                    }
                    J = Micro / n + sommaAM2;
                    ei = i * M / J;
                    MicroX = ei * Nf * d / 2;
                    Isfl = M * (X_max_bul - i) * Fb / J;
                    Ntraz = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        d1 = frBu.Pin[1] - i;
                        if (d1 > 0) Ntraz += Isfl * d1 / (X_max_bul - i);
                    }
                    campoErrore = MicroX - Ntraz;
                    if (i == 0) break;
                    if (Math.Abs(campoErrore) > 10) {
                        e = (Ntraz - MicroX) / (2 * Nf * ei);
                        i = i + e;
                        gir = gir + 1;
                    } else {
                        // Only on convergence is Isfl recomputed as a stress (without Fb) and ei
                        // scaled by i/(i + dheff). If the loop runs out, Isfl keeps the bolt force
                        // and ei the unscaled stress.
                        Isfl = M * (X_max_bul - i) / J;
                        ei = ei * i / (i + dheff);
                        break;
                    }
                }
            }
            else {
                // Mirror for a negative moment: the depth is h - i and bolts are measured as h -
                // Pin[1]. -M keeps Isfl positive, and the step is subtracted from i.
                X_max_bul = 0;
                i = h / 2;
                J = 0;
                while (gir < 100) {
                    d = h - i;
                    A = Nf * d;
                    Micro = A * d * d / 3;
                    sommaAM2 = 0;
                    sommaAm = 0;
                    X_max_bul = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = h - frBu.Pin[1];
                        if (yf > d) {
                            sommaAM2 = sommaAM2 + Fb * (yf - d) * (yf - d);
                            sommaAm = sommaAm + Fb * (yf - d);
                        }
                        if (yf > X_max_bul) X_max_bul = yf;
                    }
                    J = Micro / n + sommaAM2;
                    ei = Math.Abs(d * M / J);
                    MicroX = ei * Nf * d / 2;
                    Isfl = -M * (X_max_bul - d) * Fb / J;
                    Ntraz = 0;
                    foreach (clForo frBu in frtLeg.Fori) {
                        yf = h - frBu.Pin[1];
                        if (yf > d) Ntraz += Isfl * (yf - d) / (X_max_bul - d);
                    }
                    campoErrore = MicroX - Ntraz;
                    if (i == 0) break;
                    if (Math.Abs(campoErrore) > 10) {
                        e = (Ntraz - MicroX) / (2 * Nf * ei);
                        i = i - e;
                        gir = gir + 1;
                    } else {
                        Isfl = -M * (X_max_bul - d) / J;
                        ei = ei * d / (d + dheff);
                        break;
                    }
                }
            }
            // As in option 5, Ne is MicroX times d.
            Ne = MicroX * d;
        }
    Giri:;
        // Fixed order: ei, Isfl, Ne, the axis position i, then the last error or residual.
        return new double[] { ei, Isfl, Ne, i, campoErrore };
    }

    /// <summary>
    /// Plain average of the vertex coordinates, not an area centroid: (0,0,0), (4,0,0) and (4,2,0)
    /// give (2.67, 0.67, 0). With no vertices, each coordinate is 0/0, which is NaN.
    /// </summary>
    public static double[] func_calcola_baricentro_pl(vdPolyline pl) {
        double[] pt = new double[3]; int res = 0;
        double[] vet = new double[3];
        int num = pl.GetNumVerticies();
        for (res = 0; res < num; res++) {
            vet = (double[])pl.GetVertexAt((short)res);
            pt[0] += vet[0]; pt[1] += vet[1]; pt[2] += vet[2];
        }
        pt[0] = pt[0] / num; pt[1] = pt[1] / num; pt[2] = pt[2] / num;
        return pt;
    }

    /// <summary>
    /// A null array throws inside the try; the exception is swallowed and the result is 0.
    /// </summary>
    public static double func_calcola_somma_Arrdb(double[] Arrdb) {
        double res = 0;
        try {
            for (int i = 0; i < Arrdb.Length; i++) res += Arrdb[i];
        } catch { };
        return res;
    }
    /// <summary>
    /// Integer counterpart; a null array likewise gives 0.
    /// </summary>
    public static int func_calcola_somma_Arrint(int[] Arrdb) {
        int res = 0;
        try {
            for (int i = 0; i < Arrdb.Length; i++) res += Arrdb[i];
        } catch { };
        return res;
    }

    /// <summary>
    /// Splits each row's axial force and shear into two forces, Ni and Nf, written back into
    /// sollecitazione by index. h comes from column 0 and b from column 2 of Arr_Lx, each divided
    /// by 1000.
    /// </summary>
    public static void func_calcola_Ni_soll(clSollecitazione sollecitazione, double[,] Arr_Lx) {
        double v1, m1, b, N, e, h, R;
        int i = 0;
        // Any exception, such as a sollecitazione array shorter than Arr_Lx, ends the loop
        // silently; rows already done stay written.
        try {
            for (i = 0; i < Arr_Lx.GetLength(0); i++) {
                b = Arr_Lx[i, 2];
                b /= 1000;
                h = Arr_Lx[i, 0] / 1000;
                m1 = sollecitazione.M[i];
                N = sollecitazione.N[i];
                e = sollecitazione.e[i] / 1000;
                // e is clamped to h/4 (column 0 / 4000), then set to 0, and m1 is set to 0 as
                // well, so R reduces to V·b.
                if (Math.Abs(e) > Arr_Lx[i, 0] / 4000)
                    e = Math.Sign(e) * Arr_Lx[i, 0] / 4000;
                e = 0;
                v1 = sollecitazione.V[i];
                m1 = 0;
                R = v1 * b + m1 - N * e;
                // Half of N plus or minus the couple R/h: N 100, V 10, b 0.2 and h 0.5 give R 2,
                // Ni 54 and Nf 46. With h 0 this gives infinity or NaN, unless R and N are also 0,
                // in which case both are reset to 0.
                sollecitazione.Ni[i] = +N / 2 + R / h;
                if (h == 0 && R == 0 && N == 0) sollecitazione.Ni[i] = 0;
                sollecitazione.Nf[i] = +N / 2 - R / h;
                if (h == 0 && R == 0 && N == 0) sollecitazione.Nf[i] = 0;
            }
        } catch (Exception) { ; }
    }
}
}
