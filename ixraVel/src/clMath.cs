/*
 * Solves dense linear systems, runs anchor-plate equilibrium analyses under axial force and
 * bending, and offers geometric helpers for wall and column intersection, height interpolation,
 * meshing and triangle area. For the plate analyses, ancoraggi_from_piastra turns a plate's hole
 * pattern into Ancoraggio objects placed relative to the plate's lower-left corner. A solver such
 * as AnchorPlate_elastic_solve_MN then iterates on a trial strain plane, calling a residual
 * function until concrete compression and anchor tension balance the applied force and moment.
 * AnchorPlate_elastic_solve runs the uniaxial solve once on the plate and once on a rotated copy,
 * then sums the two results. Loads arrive in kN and kNm and are scaled by 1000 and 1000000 before
 * they are compared with internal forces. CalcolaResiduiElastico resets and rewrites sigma_max and
 * eps_max on the concrete material object it receives, and the Newton solver reads those values
 * back after each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ixraVel
{
    public class clMath
    {



         // Funzione per risolvere il sistema di equazioni usando il metodo di Gauss
        public static double[] RisolviSistemaEquazioni(double[,] matriceRigidezzaGlobale, double[] vettoreForze)
        {
            // The system size comes from the force vector, so the matrix must be at least n by n;
            // any extra rows or columns are ignored.
            int n = vettoreForze.Length;
            // Column n of the augmented matrix carries the right-hand side, so every row operation
            // below also acts on the forces.
            double[,] augmentedMatrix = new double[n, n + 1];

            // Crea la matrice aumentata (matrice di coefficienti + vettore delle forze)
            for (int i = 0; i < n; ++i)
            {
                for (int j = 0; j < n; ++j)
                {
                    augmentedMatrix[i, j] = matriceRigidezzaGlobale[i, j];
                }
                augmentedMatrix[i, n] = vettoreForze[i];
            }

            // Applica l'algoritmo di Gauss per trasformare la matrice in forma a scala
            for (int i = 0; i < n; ++i)
            {
                // Partial pivoting picks the row with the largest absolute value in column i among
                // rows i..n-1. For example, with column values 0.001 and 5 the row holding 5
                // becomes the pivot, which keeps the division below from amplifying rounding
                // error.
                int maxRow = i;
                for (int j = i + 1; j < n; ++j)
                {
                    if (Math.Abs(augmentedMatrix[j, i]) > Math.Abs(augmentedMatrix[maxRow, i]))
                    {
                        maxRow = j;
                    }
                }

                if (maxRow != i)
                {
                    // The swap runs up to k == n, so the right-hand side moves together with its
                    // row.
                    for (int k = 0; k <= n; ++k)
                    {
                        double temp = augmentedMatrix[i, k];
                        augmentedMatrix[i, k] = augmentedMatrix[maxRow, k];
                        augmentedMatrix[maxRow, k] = temp;
                    }
                }

                // Normalizza la riga corrente
                double diagValue = augmentedMatrix[i, i];
                // Columns left of i are already zero in this row, so normalisation starts at i. A
                // zero pivot, as in a singular matrix, divides by zero and spreads infinities or
                // NaN through the result without throwing, because the arithmetic is in double.
                for (int k = i; k <= n; ++k)
                {
                    augmentedMatrix[i, k] /= diagValue;
                }

                // Applica l'eliminazione di Gauss-Jordan
                for (int j = 0; j < n; ++j)
                {
                    // Gauss-Jordan clears column i in every other row, both above and below. At
                    // the end the left block is the identity, so no back substitution is needed.
                    if (j != i)
                    {
                        double factor = augmentedMatrix[j, i];
                        for (int k = i; k <= n; ++k)
                        {
                            augmentedMatrix[j, k] -= factor * augmentedMatrix[i, k];
                        }
                    }
                }
            }

            // The last column now holds the solution. For example, [[2,1],[1,3]] with b = [3,5]
            // becomes [[1,0,0.8],[0,1,1.4]], which gives x = [0.8, 1.4].
            double[] soluzione = new double[n];
            for (int i = 0; i < n; ++i)
            {
                soluzione[i] = augmentedMatrix[i, n];
            }

            return soluzione;
        }


        /// <summary>
        /// Iteratively updates the caller's array x in place. Each sweep computes every x[i] from
        /// b[i], the diagonal A[i,i] and the values held in x_old. The method returns true when
        /// every component changed by at most AbsError since the previous sweep. The loop body
        /// always runs at least once, so a MaxIter of 1 or less gives a single sweep and returns
        /// whatever that sweep's test gave. A zero diagonal entry produces infinities or NaN.
        /// </summary>
        public static bool GaussSeidel(double[,] A, double[] x, double[] b, int MaxIter, double AbsError)
        {
            int n = b.Length;
            double[] x_old = new double[n];
            // x_result holds the previous iterate, and it starts as the caller's initial guess, so
            // the first convergence test measures the first sweep against that guess.
            double[] x_result = (double[])x.Clone(); // copia di lavoro

            // Ciclo while si interrompe quando:
            // - tutte le differenze rispetto al passo precedente sono entro AbsError
            // - sono state esaurite le MaxIter iterazioni
            bool CheckInMaxIter;
            int i, j, k;
            do
            {
                for (i = 0; i < n; i++)
                {
                    x[i] = b[i] / A[i, i];
                    for (j = 0; j < n; j++)
                    {
                        if (j != i)
                        {
                            x[i] = x[i] - (A[i, j] / A[i, i] * x_old[j]);
                            x_old[i] = x[i];
                        }
                    }
                }

                // The flag is assumed true and cleared at the first component whose change exceeds
                // the tolerance.
                CheckInMaxIter = true;
                for (k = 0; k < n; k++)
                {
                    // Controllo sull'Errore Assoluto
                    if (Math.Abs(x[k] - x_result[k]) > AbsError)
                    {
                        CheckInMaxIter = false;
                        break;
                    }
                }

                // The current iterate is saved only after the test, so the next sweep is compared
                // with this one.
                Array.Copy(x, x_result, n);

                // Se e riuscito ad ottenere una buona stima si interrompe il ciclo do..while
                if (CheckInMaxIter == true) { break; }
                // Viene decrementato il contatore delle iterazioni residue
                MaxIter--;
            }
            while (MaxIter > 0);

            return CheckInMaxIter;
        }

        /// <summary>
        /// Describes one anchor (a bolt or a connector) through its position, bar area from
        /// diameter, elastic modulus and design strengths. T receives the tension computed by the
        /// solvers. The x and y positions are set by ancoraggi_from_piastra relative to the plate's
        /// minimum corner.
        /// </summary>
        public class Ancoraggio
        {
            public int numero = 0;
            public double x = 0;
            public double y = 0;
            public double As = 0;
            public double d = 0;
            public double Em = 0; // modulo elastico
            public double T = 0; // sollecitazione di trazione
            public double fy = 0;
            public double fu = 0;
            /// <summary>
            /// Returns 0 and changes nothing when the rod is null, and 1 otherwise. As is the full
            /// circle area pi*d*d/4, so d = 16 gives about 201.06. fy is taken as the rod's fyd
            /// unchanged, while fu is fuk divided by the steel's gammaJ. numero, x, y and T are not
            /// touched.
            /// </summary>
            public int from_tirafondo(clTirafondo tirafondo)
            {
                clMaterialeAcciaio materiale_s = new clMaterialeAcciaio();
                if (tirafondo == null) return 0;

                d = tirafondo.d;
                As = Math.PI * d * d / 4;
                Em = materiale_s.E;
                fy = tirafondo.fyd;
                fu = tirafondo.fuk / materiale_s.gammaJ;
                return 1;

            }

            /// <summary>
            /// Works like from_tirafondo, except that here both fy and fu are divided by gammaJ.
            /// This method overwrites every strength and geometry field that from_tirafondo sets.
            /// </summary>
            public int from_connettore(clConnettore connettore)
            {
                clMaterialeAcciaio materiale_s = new clMaterialeAcciaio();
                if (connettore == null) return 0;

                d = connettore.d;

                As = Math.PI * d * d / 4;
                Em = materiale_s.E;
                fy = connettore.fy / materiale_s.gammaJ;
                fu = connettore.fuk / materiale_s.gammaJ;

                return 1;

            }

            /// <summary>
            /// Copies only the section and material values (d, As, Em, fy, fu). numero, position
            /// and tension stay those of this instance, so each hole keeps its own identity and
            /// coordinates.
            /// </summary>
            public int from_ancoraggio(Ancoraggio ancor)
            {
                if (ancor == null) return 0;
                d = ancor.d;
                As = ancor.As;
                Em = ancor.Em;
                fy = ancor.fy;
                fu = ancor.fu;
                return 1;
            }



        }

        /// <summary>
        /// Holds one solve's output. In the biaxial solve, each numeric field is the sum of the two
        /// directional results.
        /// </summary>
        public class AnchorPlate_ElasticResult
        {
            public double eps0 = 0; // deformazione al bordo di riferimento della piastra (y = 0)
            public double kappa = 0; // curvatura della sezione
            public double Cc = 0; // risultante di compressione nel calcestruzzo
            public double Mc = 0; // contributo al momento in sezione per il calcestruzzo
            public bool converged = false; // true se il metodo iterativo entro il numero massimo di iterazioni ha trovato una soluzione che soddisfa il criterio di convergenza
            public int iterations = 0; // il numero di iterazioni svolto
            public double Tmax_ancoraggi = 0; // sollecitazione di trazione massima tra gli ancoraggi
            public double sigma_c_max = 0; // tensione massima di compressione nel calcestruzzo
            public double sigma_t_max = 0; // tensione massima di trazione sulla piastra
            public double eps_c_max = 0; // deformazione massima di compressione nel calcestruzzo
            public double eps_t_max = 0; // deformazione massima di trazione nella piastra


        }

        public class AnchorPlate_StressBlockResult
        {
            public double x = 0;
            public double Cc = 0;
            public double Mc = 0;
            public bool converged = false;
            public int iterations = 0;

        }

        public class StressBlockParams
        {
            private double alpha = 0.85; // not used
            private double beta = 0.8; // parametro normativo

        }
        
        /// <summary>
        /// Returns null when the plate is null, when both anchor sources are null, or when
        /// iforatura does not index an existing drilling pattern. Otherwise the list has one entry
        /// per hole, in the order of foratura.Fori.
        /// </summary>
        public static List<Ancoraggio> ancoraggi_from_piastra(clPiastra piastra, int iforatura, clTirafondo tirafondo, clConnettore connettore)
        {
            if (piastra == null) return null;
            if (tirafondo == null && connettore == null) return null;
            clForatura foratura = null;
            if (piastra.Forature.Count > iforatura && iforatura >= 0) foratura = piastra.Forature[iforatura];
            if (foratura == null) return null;
            Ancoraggio ancor_m = new Ancoraggio();
            List<Ancoraggio> ancoraggi = new List<Ancoraggio>();
            Ancoraggio ancor = new Ancoraggio();

            // per prima cosa si recuperano i dati dell'ancoraggio tipo
            if (tirafondo != null) ancor_m.from_tirafondo(tirafondo);
            // When both a rod and a connector are supplied, the connector is read second and
            // overwrites every property the rod set.
            if (connettore != null) ancor_m.from_connettore(connettore);

            // si recuperano le coordinate nel sistema di riferimento globale dell'angolo in basso a sinistra della piastra

            double[] ptmin = clFunctionsGen.geom_Box3D_ListPt(null, piastra.VertexList);
            double xPm = 0;
            double yPm = 0;
            if (ptmin != null)
            {
                xPm = ptmin[0];
                yPm = ptmin[1];
            }


            // baso sull'ancoraggio tipo se ne preparano di ulteriori, uno per ciascun foro

            foreach (clForo foro in foratura.Fori)
            {
                // A new object is created for each hole, so anchors never share state. Each is
                // added to the list before numbering so that Count gives its 1-based position.
                ancor = new Ancoraggio();
                ancoraggi.Add(ancor);
                ancor.numero = foro.numero;
                // A hole numbered 0 takes its 1-based position instead. For example, an unnumbered
                // third hole becomes anchor 3.
                if (foro.numero == 0) ancor.numero = ancoraggi.Count;
                ancor.from_ancoraggio(ancor_m);
                // Positions are made relative to the plate corner. For example, a hole at (150,80)
                // with an origin of (100,50) gives x = 50 and y = 30.
                ancor.x = foro.Pin[0] - xPm;
                ancor.y = foro.Pin[1] - yPm;
            }
            return ancoraggi;
        }

        /// <summary>
        /// Delegates to PiastraPressoFlessione objects: the X plate is solved with Mx and, when
        /// present, the Y plate with My. Their maxima are added together. A null primary plate
        /// returns an all-zero result that still reports converged true. converged turns false if
        /// either plate fails to converge.
        /// </summary>
        public static AnchorPlate_ElasticResult PiastraPressoFlessione_calcola(PiastraPressoFlessione piastra, PiastraPressoFlessione piastraY, clMaterialeAste materiale_c, clTirafondo tirafondo, clConnettore connettore, int iforatura, double N_kN, double Mx_kNm, double My_kNm)
        {
            AnchorPlate_ElasticResult T = new AnchorPlate_ElasticResult();
            T.converged = true;

            if (piastra == null) return T;

            // The axial load is stored with the opposite sign and scaled by 1000, and the moment
            // is scaled by 1000000. For example, N_kN = 10 becomes -10000.
            piastra.N = -1000d * N_kN;
            piastra.M = 1000000d * Mx_kNm;

            piastra.Calcola();

            if (!piastra.converged) T.converged = false;

            T.sigma_c_max = piastra.TensioneMaxCompressione; 
            T.Tmax_ancoraggi = piastra.MaxTrazioneTotaleAncoraggi;
            T.eps_c_max = piastra.DeformazioneCompressione;
            

            if (piastraY != null)
            {
                // se presente si calcola anche la piastra nella direzione trasversale
                piastraY.N = -1000d * N_kN;
                piastraY.M = 1000000d * My_kNm;

                piastraY.Calcola();

                if (!piastraY.converged) T.converged = false;

                // Adding the peak values of the two directions gives a superposed combined value,
                // not a peak found from a joint biaxial analysis.
                T.sigma_c_max += piastraY.TensioneMaxCompressione;
                T.Tmax_ancoraggi += piastraY.MaxTrazioneTotaleAncoraggi;
                T.eps_c_max += piastraY.DeformazioneCompressione;
                
            }


            return T;


        }

        /// <summary>
        /// Biaxial analysis by superposition: Mx acts on the plate, My acts on the plate rotated by
        /// piastra_get_rotated(piastra, 1), and both calls receive the same N_kN. The eps0, kappa,
        /// Cc, stresses, strains and anchor tensions are summed. Any null input or failure returns
        /// null.
        /// </summary>
        public static AnchorPlate_ElasticResult AnchorPlate_elastic_solve(clMaterialeAste materiale_c,clPiastra piastra, clTirafondo tirafondo, clConnettore connettore, int iforatura, double N_kN, double Mx_kNm, double My_kNm)
        {
            if (piastra == null) return null;

            clPiastra piastra_rot = clFunctionsGen.piastra_get_rotated(piastra, 1);
            if (piastra_rot == null) return null;
            AnchorPlate_ElasticResult T = new AnchorPlate_ElasticResult();


            // Both anchor lists are built here only as a guard, so a missing drilling pattern in
            // either orientation returns null before any solving. The two directional solves build
            // their own lists.
            List<Ancoraggio> ancoraggi = ancoraggi_from_piastra(piastra, iforatura, tirafondo, connettore);
            if (ancoraggi == null) return null;

            List<Ancoraggio> ancoraggi_rot = ancoraggi_from_piastra(piastra_rot, iforatura, tirafondo, connettore);
            if (ancoraggi_rot == null) return null;

            AnchorPlate_ElasticResult ar = AnchorPlate_elastic_solve_MN(materiale_c,piastra, tirafondo, connettore, iforatura, N_kN, Mx_kNm);
            AnchorPlate_ElasticResult arY = AnchorPlate_elastic_solve_MN(materiale_c,piastra_rot, tirafondo, connettore, iforatura, N_kN, My_kNm);

            if (ar == null) return null;
            if (arY == null) return null;

            T.eps0 = ar.eps0 + arY.eps0;
            T.kappa = ar.kappa + arY.kappa;
            T.Cc = ar.Cc + arY.Cc;

            T.sigma_c_max = ar.sigma_c_max + arY.sigma_c_max;
            T.eps_c_max = ar.eps_c_max + arY.eps_c_max;
            T.eps_t_max = ar.eps_t_max + arY.eps_t_max;



            // The iteration count reports the slower direction, and the combined result counts as
            // converged only if both directions converged.
            T.iterations = Math.Max(ar.iterations, arY.iterations);
            T.converged = ar.converged;
            if (arY.converged == false) T.converged = false;

            T.Tmax_ancoraggi = ar.Tmax_ancoraggi + arY.Tmax_ancoraggi;
            return T;
        }


        /// <summary>
        /// Newton iteration on two unknowns: eps0, the strain at y = 0, and kappa, the strain
        /// gradient along the plate height. The goal is for the axial and moment residuals from
        /// CalcolaResiduiElastico to both fall below 1. The Jacobian comes from central finite
        /// differences, and each step is damped to 70%. The run starts from eps0 = 0 and kappa =
        /// 0.0001. Pure-axial and zero loads are answered in closed form before the loop.
        /// </summary>
        public static AnchorPlate_ElasticResult AnchorPlate_elastic_solve_MN(clMaterialeAste materiale_c,clPiastra piastra, clTirafondo tirafondo, clConnettore connettore, int iforatura, double N_kN, double Mx_kNm)
        {
            double eps0 = 0.0d;
            double kappa = 0.0001d;
            double Rn_limit = 1.0d; // N
            double Rm_limit = 1.0d; //Nm

            int maxIters = 100;
            double factor = 1E-08;

            if (piastra == null) return null;
            AnchorPlate_ElasticResult anchor_el = new AnchorPlate_ElasticResult();

            ResiduoElastico R = new ResiduoElastico();

            List<Ancoraggio> ancoraggi = ancoraggi_from_piastra(piastra, iforatura, tirafondo, connettore);
            anchor_el.converged = false;
            if (ancoraggi == null) return null;

            if (materiale_c == null) return null;

            double Ec = materiale_c.E;


            clPiastra piastra_rot = clFunctionsGen.piastra_get_rotated(piastra, 1);
            if (piastra_rot == null) return null;


            // With no load, all result fields stay zero and the result is reported as converged.
            if (N_kN == 0 && Mx_kNm == 0)
            {
                anchor_el.converged = true;
                return anchor_el;
            }

            // Pure compression is spread over the whole b*h area. Cc here holds a mean stress, not
            // a force. For example, N_kN = 100 with b = 200 and h = 300 gives 100000/60000 ≈
            // 1.667, and with Ec = 30000 that gives eps0 ≈ 5.6e-5.
            if (N_kN > 0 && Mx_kNm == 0)
            {
                anchor_el.converged = true;
                anchor_el.Cc = 1000d * N_kN / (piastra.b * piastra.h);
                anchor_el.iterations = 0;
                anchor_el.eps0 = anchor_el.Cc / Ec;
                return anchor_el;
            }
            Int32 n_ancor = ancoraggi.Count;
            // Pure tension is split equally among the anchors, and the strain uses the first
            // anchor's Em and As. For example, N_kN = -40 with 4 anchors gives 10000 per anchor.
            if (N_kN < 0 && Mx_kNm == 0 && ancoraggi.Count > 0)
            {
                anchor_el.converged = true;
                anchor_el.Tmax_ancoraggi = -1000d * N_kN / n_ancor;
                anchor_el.iterations = 0;
                anchor_el.eps0 = anchor_el.Tmax_ancoraggi / (ancoraggi[0].Em * ancoraggi[0].As);
                return anchor_el;
            }
            // Tension with no anchors has no equilibrium. 9999 is returned as a flag value with
            // converged false.
            if (N_kN < 0 && Mx_kNm == 0 && ancoraggi.Count == 0)
            {
                anchor_el.converged = false;
                anchor_el.Tmax_ancoraggi = 9999d;
                anchor_el.iterations = 0;
                anchor_el.eps0 = 9999d;
                return anchor_el;
            }

            for (int i = 0; i < maxIters; i++)
            {
                R = CalcolaResiduiElastico(materiale_c, piastra, ancoraggi, eps0, kappa, N_kN, Mx_kNm);

                anchor_el.eps0 = eps0;
                anchor_el.kappa = kappa;
                anchor_el.Cc = R.Cc;
                anchor_el.Mc = R.Mc;
                anchor_el.iterations = i;
                // sigma_max was just set by CalcolaResiduiElastico on the shared material object,
                // and it belongs to the most compressed strip of this trial plane.
                anchor_el.sigma_c_max = materiale_c.sigma_max;
                
                // Both tolerances are absolute, so they are compared with N scaled by 1000 and M
                // scaled by 1000000. On success, the anchor tensions of the accepted plane are
                // written back to the list.
                if (Math.Abs(R.RF) < Rn_limit && Math.Abs(R.RM) < Rm_limit)
                {
                    anchor_el.converged = true;
                    for (int j = 0; j < ancoraggi.Count; j++)
                    {
                        ancoraggi[j].T = R.Tanchors[j];
                    }
                    return anchor_el;
                }

                double N_sol = N_kN;
                double Mx_sol = Mx_kNm;

                // Jacobiano numerico (2x2) con differenze finite centrali
                ResiduoElastico Rp = CalcolaResiduiElastico(materiale_c, piastra, ancoraggi, eps0 + factor, kappa, N_sol, Mx_sol);
                ResiduoElastico Rm = CalcolaResiduiElastico(materiale_c, piastra, ancoraggi, eps0 - factor, kappa, N_sol, Mx_sol);
                double dRN_deps = (Rp.RF - Rm.RF) / (2.0 * factor);
                double dRM_deps = (Rp.RM - Rm.RM) / (2.0 * factor);

                Rp = CalcolaResiduiElastico(materiale_c, piastra, ancoraggi, eps0, kappa + factor, N_sol, Mx_sol);
                Rm = CalcolaResiduiElastico(materiale_c, piastra, ancoraggi, eps0, kappa - factor, N_sol, Mx_sol);
                double dRN_dk = (Rp.RF - Rm.RF) / (2.0 * factor);
                double dRM_dk = (Rp.RM - Rm.RM) / (2.0 * factor);

                // Risolvi [dRN_deps dRN_dk; dRM_deps dRM_dk] * [dEps; dK] = -[RN;RM]
                double a11 = dRN_deps, a12 = dRN_dk;
                double a21 = dRM_deps, a22 = dRM_dk;
                // A near-zero determinant means the tangent cannot be inverted. Breaking out leads
                // to the non-converged exit below.
                double det = a11 * a22 - a12 * a21;
                if (Math.Abs(det) < 1e-18) break; // singolare, esci

                double rhs1 = -R.RF, rhs2 = -R.RM;
                // Cramer's rule on the 2x2 system. For example, a11 = 2, a12 = 1, a21 = 1, a22 = 3
                // with rhs (3,5) gives det = 5, d_eps = 0.8 and d_kappa = 1.4.
                double d_eps = (rhs1 * a22 - a12 * rhs2) / det;
                double d_kappa = (a11 * rhs2 - a21 * rhs1) / det;

                // Damping per stabilità
                double alpha = 0.7;
                // Only 70% of the Newton step is applied, which trades speed for fewer overshoots
                // when strips or anchors switch between active and inactive.
                eps0 += alpha * d_eps;
                kappa += alpha * d_kappa;

                // Aggiorna anche le trazioni negli ancoraggi e prendi il max
                ResiduoElastico Ru = CalcolaResiduiElastico(materiale_c, piastra, ancoraggi, eps0, kappa, N_sol, Mx_sol);
                for (int j = 0; j < ancoraggi.Count; j++)
                {
                    ancoraggi[j].T = Ru.Tanchors[j];
                    anchor_el.Tmax_ancoraggi = Math.Max(anchor_el.Tmax_ancoraggi, ancoraggi[j].T);
                }
            }

            // Reached after maxIters iterations or a singular break. In both cases, iterations is
            // reported as maxIters and the concrete resultants are zeroed.
            anchor_el.eps0 = eps0;
            anchor_el.kappa = kappa;
            anchor_el.Cc = 0;
            anchor_el.Mc = 0;
            anchor_el.iterations = maxIters;
            anchor_el.converged = false;
            return anchor_el;
        }

        public class ResiduoElastico
        {
            public double RF = 0; // residuo di forza normale assiale
            public double RM = 0; // residuo di momento

            public double Cc = 0; // risultante di compressione nel calcestruzzo
            public double Mc = 0; // momento risultante nel calcestruzzo
            public double eps_c = 0; // deformazione massima di compressione nel calcestruzzo
            public double eps_t = 0; // deformazione massima di  trazione nella piastra
            /// <summary>
            /// One entry per anchor, in the same order as the anchor list passed in, so index j
            /// matches ancoraggi[j].
            /// </summary>
            public List<double> Tanchors = null;


        }
        /// <summary>
        /// Evaluates equilibrium for the strain plane eps(y) = eps0 + kappa*y, with y measured from
        /// the plate edge (yref = 0). A positive strain counts as compression. Concrete is cut into
        /// floor(h) strips across the height, and only compressed strips add force. Anchors with
        /// non-positive strain carry tension Es*|eps|, capped at fy. RF = Cc - T - N and RM = Mc -
        /// Mt - M use moments about y = 0. A zero result means the trial plane balances the load.
        /// </summary>
        public static ResiduoElastico CalcolaResiduiElastico(clMaterialeAste materiale_c , clPiastra piastra, List<Ancoraggio> ancoraggi, double eps0, double kappa, double N_kN, double M_kNm)
        {

            double hs = piastra.h;
            // For example, h = 300.5 gives 300 strips of dh ≈ 1.0017. If h is below 1, ndiv is 0
            // and no concrete strip is summed.
            Int32 ndiv = (Int32)Math.Floor(hs);
            double dh = hs / ndiv;

            double yref = 0;

            double Cc = 0;
            double Mc = 0;

            double N = 1000d * N_kN;
            double M = 1000000d * M_kNm;
            // The extremes stored on the material are reset on every call, so they always describe
            // the current trial plane only.
            materiale_c.sigma_max = 0;
            materiale_c.eps_max = 0;

            for (int i = 0; i < ndiv; i++)
            {
                double y_i = (i + 0.5d) * dh;
                double eps_i = eps0 + kappa * (y_i - yref);
                if (eps_i > 0)
                {
                    // The compressive strain is passed to the material law as a negative value,
                    // and the stress it returns is used directly to form the strip force.
                    double sigma_i = materiale_c.sigma(-eps_i);
                    // sigma_max and eps_max hold the values of the most compressed strip.
                    if (-eps_i < materiale_c.eps_max)
                    {
                        materiale_c.sigma_max = sigma_i;
                        materiale_c.eps_max = -eps_i;
                    }
                    double Ac = piastra.b * dh;
                    double F_c = sigma_i * Ac;
                    Cc += F_c;
                    Mc += F_c * (y_i - yref);
                }

               
            }

            List<double> Tanchors = new List<double>();
            double T = 0;
            double Mt = 0;

            clMaterialeAcciaio ms = new clMaterialeAcciaio();
            double Es = ms.E;

            foreach (Ancoraggio ancor in ancoraggi)
            {
                // Anchors use the same strain plane as the concrete. Those on the compressed side,
                // with positive strain, get a zero entry so that Tanchors stays aligned with the
                // list.
                double eps_a = eps0 + kappa * (ancor.y - yref);
                if (eps_a > 0)
                {
                    Tanchors.Add(0);
                    continue;
                }
                else
                {
                    // The modulus comes from a fresh steel material, not from ancor.Em. For
                    // example, eps_a = -0.001 and Es = 210000 give 210, which is kept if fy is
                    // above 210, and then T_a = 210*As.
                    double sigma_a = -Es * eps_a;
                    if (sigma_a > ancor.fy) sigma_a = ancor.fy;
                    if (sigma_a < 0) sigma_a = 0;
                    double T_a = sigma_a * ancor.As;
                    Tanchors.Add(T_a);
                    T += T_a;
                    Mt += T_a * (ancor.y - yref);
                }
            }
            // RN is zero when concrete compression minus total anchor tension equals the applied
            // N. The sign convention therefore treats a positive N as compression.
            double RN = Cc - T - N;
            double RM = Mc - Mt - M;
            

            ResiduoElastico R = new ResiduoElastico();
            R.RF = RN;
            R.RM = RM;
            R.Cc = Cc;
            R.Mc = Mc;
            R.Tanchors = Tanchors;
            R.eps_c = materiale_c.eps_max;
            
            return R;
        }

        /// <summary>
        /// Variant with linear concrete stress Ec*eps on compressed strips. Every anchor takes
        /// Es*eps clipped to the range -fy..+fy, so an anchor contributes with the sign of its
        /// strain instead of being dropped. This version leaves the material object untouched and
        /// does not fill eps_c.
        /// </summary>
        public static ResiduoElastico CalcolaResiduiElastico_kip(double Ec, clPiastra piastra, List<Ancoraggio> ancoraggi, double eps0, double kappa, double N_kN, double M_kNm)
        {

            double hs = piastra.h;
            Int32 ndiv = (Int32)Math.Floor(hs);

            double dh = hs / ndiv;

            double yref = 0;

            double Cc = 0;
            double Mc = 0;

            double N = 1000d * N_kN;
            double M = 1000000d * M_kNm;



            for (int i = 0; i < ndiv; i++)
            {
                double y_i = (i + 0.5d) * dh;
                double eps_i = eps0 + kappa * (y_i - yref);
                if (eps_i > 0)
                {
                    double sigma_i = Ec * eps_i;
                    double Ac = piastra.b * dh;
                    double F_c = sigma_i * Ac;
                    Cc += F_c;
                    Mc += F_c * (y_i - yref);
                }

                
                
            }

            List<double> Tanchors = new List<double>();
            double T = 0;
            double Mt = 0;

            clMaterialeAcciaio ms = new clMaterialeAcciaio();
            double Es = ms.E;
            foreach (Ancoraggio ancor in ancoraggi)
            {
                double eps_a = eps0 + kappa * (ancor.y - yref);
                double sigma_a = Es * eps_a;
                if (sigma_a > ancor.fy) sigma_a = ancor.fy;
                if (sigma_a < (-ancor.fy)) sigma_a = -ancor.fy;
                double T_a = sigma_a * ancor.As;
                Tanchors.Add(T_a);
                T += T_a;
                Mt += T_a * (ancor.y - yref);
            }
            double RN = Cc - T - N;
            double RM = Mc - Mt - M;

            ResiduoElastico R = new ResiduoElastico();
            R.RF = RN;
            R.RM = RM;
            R.Cc = Cc;
            R.Mc = Mc;
            R.Tanchors = Tanchors;

            return R;
        }

        // Metodo elastico per risolvere la piastra con ancoraggi
        public static AnchorPlate_ElasticResult AnchorPlate_elastic_solve_MN_kip(double Ec, double fcd, clPiastra piastra, clTirafondo tirafondo, clConnettore connettore, int iforatura, double N_kN, double Mx_kNm)
        {
            double k0 = 0.0001d;
            double k = k0;
            double eps_conv_R = 100d;  // convergenza su forza normale
            double k_conv_R = 100d; // convergenza su momento
            int maxiter = 1000;

            if (piastra == null) return null;
            double c = 0;
            double kh = 0;
            double M = 1000000 * Mx_kNm;
            double N = 1000 * N_kN;


            AnchorPlate_ElasticResult anchor_el = new AnchorPlate_ElasticResult();
            ResiduoElastico R = new ResiduoElastico();

            List<Ancoraggio> ancoraggi = ancoraggi_from_piastra(piastra, iforatura, tirafondo, connettore);
            anchor_el.converged = false;
            if (ancoraggi == null) return null;


            if (N_kN == 0 && Mx_kNm == 0)
            {
                anchor_el.converged = true;
                return anchor_el;
            }

            if (N_kN > 0 && Mx_kNm == 0)
            {
                anchor_el.converged = true;
                anchor_el.Cc = 1000d * N_kN / (piastra.b * piastra.h);
                anchor_el.iterations = 0;
                anchor_el.eps0 = anchor_el.Cc / Ec;
                return anchor_el;
            }
            Int32 n_ancor = ancoraggi.Count;
            if (N_kN < 0 && Mx_kNm == 0 && ancoraggi.Count > 0)
            {
                anchor_el.converged = true;
                anchor_el.Tmax_ancoraggi = -1000d * N_kN / n_ancor;
                anchor_el.iterations = 0;
                anchor_el.eps0 = anchor_el.Tmax_ancoraggi / (ancoraggi[0].Em * ancoraggi[0].As);
                return anchor_el;
            }
            if (N_kN < 0 && Mx_kNm == 0 && ancoraggi.Count == 0)
            {
                anchor_el.converged = false;
                anchor_el.Tmax_ancoraggi = 9999d;
                anchor_el.iterations = 0;
                anchor_el.eps0 = 9999d;
                return anchor_el;
            }




            double h = piastra.h;
            double xasse = 0.5 * h;

            double A = 0;
            if (N_kN > 0)
            {
                A = Ec * piastra.b * piastra.h;
                // Initial uniform strain for compression is N/(Ec*b*h). For example, 100 kN on 200
                // by 300 with Ec = 30000 gives about 5.6e-5.
                c = 1000 * N_kN / A;
                if (A == 0) return anchor_el;

            }

            // For tension, kh is the mean stress over all anchor areas and c is the matching
            // strain. For example, -40 kN on four anchors of As = 201 gives kh ≈ -49.75, and with
            // Em = 210000 c ≈ -2.37e-4.
            if (N_kN < 0 && ancoraggi.Count > 0)
            {
                A = ancoraggi.Count * ancoraggi[0].As;
                kh = 1000 * N_kN / A;
                c = kh / ancoraggi[0].Em;
                if (A == 0) return anchor_el;

            }

            // For compression, the starting depth is that of a uniform block at fcd carrying N.
            // For example, 100000/(200*20) = 25.
            if (N > 0) xasse = N / (piastra.b * fcd);


            bool attiva_operatore = true;

            // yn, the largest anchor y, later limits xasse to yn minus the first anchor's
            // diameter.
            double yn = 0;
            foreach (Ancoraggio ancor in ancoraggi)
            {
                yn = Math.Max(yn, ancor.y);
            }

            // A value of -1 marks these as unset. The first axial correction moves xasse by 1 and
            // records |dt|. The second moves it by 2 and stores the change in |dt| as dstat. Later
            // corrections move xasse by |dt/dstat|.
            double dprec = -1;
            double dstat = -1;
            double dincr = 0.00d;


            for (int ii = 0; ii < maxiter; ii++)
            {
                // Only anchors strictly above xasse are counted, using strain c + k*distance.
                // bassegna = true writes each anchor's T, which the convergence block reads.
                double[] J = ancoraggi_get_data_asse_neutro(ancoraggi, xasse, +1, k, c, true);

                if (J == null) break;

                double nan = J[1];
                double Mb = J[2];
                // Mint is the strain k*xasse at the far edge of the compressed depth. Sz, its
                // linear stress, is reported in the Cc field.
                double Mint = k * xasse;
                double Sz = Ec * Mint;


                // Concrete force over depth xasse, with strain rising from 0 to Mint. Default eps1
                // and eps2 are used because -1 is passed. Z[1] is the resultant's lever arm from y
                // = 0, so Z[1]*Z[0] is the concrete moment about y = 0.
                double[] Z = calcestruzzo_Fc(Ec, fcd, -1, -1, piastra.b, xasse, 0, Mint, 1);

                double Nac = Z[0];

                double Mc = Z[1] * Z[0];
                double Mint_temp = Mb + Mc;


                double dn = nan - Nac;
                double dm = Mint_temp - Math.Abs(M);
                double dt = N - dn;
                // The early returns ensure M is nonzero here. mr is the relative moment error,
                // raised to 1 + ratio when below 1, so it is never below 1. For example, dm =
                // -200000 with M = 1e6 gives mr = 1.2, and k is multiplied by 1.2.
                double mr = Math.Abs(dm / M);
                if (Math.Abs(dm / M) < 1) mr = 1 + mr;

                R.RM = dm;
                R.RF = dt;

                anchor_el.Cc = Sz;
                anchor_el.eps0 = c;
                anchor_el.iterations = ii;
                anchor_el.kappa = k;
                anchor_el.Mc = Mc;


                // attiva_operatore pauses curvature updates while the axial mismatch is being
                // corrected. It is set back to true once dt is within tolerance.
                if (Math.Abs(dm) > k_conv_R && attiva_operatore != false)
                {
                    if (dm < 0) k *= mr;
                    if (dm > 0) k /= (mr);
                }
                else
                {
                    if (Math.Abs(dt) > eps_conv_R)
                    {
                        attiva_operatore = false;

                        if (dstat == -1 && dprec == -1)
                        {
                            dprec = Math.Abs(dt);
                            xasse += 1;
                            continue;

                        }

                        if (dstat == -1)
                        {
                            dstat = Math.Abs(Math.Abs(dt) - dprec);
                            xasse += 2;
                            continue;
                        }

                        double aaa = 1 + Math.Abs(dt / N);
                        if (N == 0) aaa = Math.Abs(dt / Math.Max(nan, Nac));

                        if (Math.Abs(aaa) < 1) aaa = 1 + aaa;
                        aaa = Math.Sqrt(aaa);

                        int IsPositivoSzeroStatico = 0;

                        // For a nonzero N with positive dn, the depth grows. In every other case
                        // it shrinks, including every case with N == 0. The step applied is always
                        // |dt/dstat|.
                        if ((N > 0) && (dn > 0)) IsPositivoSzeroStatico = 1;
                        if ((N < 0) && (dn > 0)) IsPositivoSzeroStatico = 1;
                        if (IsPositivoSzeroStatico == 1)
                        {
                            dincr = 1;
                            dincr = aaa * dincr;
                            dincr = Math.Abs(dt / dstat);
                            xasse += dincr;

                        }
                        else
                        {
                            dincr = 1;
                            dincr = aaa * dincr;
                            dincr = Math.Abs(dt / dstat);
                            xasse -= dincr;

                        }

                        xasse = Math.Min(xasse, yn - ancoraggi[0].d);

                    }
                    else
                    {
                        attiva_operatore = true;
                    }

                }



                // On convergence, Tmax_ancoraggi is the largest T written by the last anchor
                // evaluation.
                if ((Math.Abs(dt) <= eps_conv_R) && (Math.Abs(dm) <= k_conv_R))
                {
                    anchor_el.converged = true;
                    anchor_el.iterations = ii;
                    anchor_el.Tmax_ancoraggi = 0;
                    foreach (Ancoraggio an in ancoraggi)
                    {
                        anchor_el.Tmax_ancoraggi = Math.Max(anchor_el.Tmax_ancoraggi, an.T);
                    }

                    break;
                }

            }


            // eps0 reports c, which this loop never changes, together with the final curvature.
            anchor_el.eps0 = c;
            anchor_el.kappa = k;
            return anchor_el;

        }

        // restituisce in [0] il numero di ancoraggi tesi
        // [1] forza totale di trazione negli ancoraggi
        // [2] momento delle trazioni rispetto all'asse neutro
        // [3] somma del quadrato delle distanze degli ancoraggi tesi rispetto all'asse neutro
        // [4] deformazione massima negli ancoraggi

        // se bassegna=true in output si ha anche la trazione per ciascun ancoraggio

        public static double[] ancoraggi_get_data_asse_neutro(List<Ancoraggio> ancoraggi, double yn, Int32 opt_sopra, double kappa, double eps0, bool bassegna)
        {
            double[] errore = new double[5];
            if (ancoraggi == null) return null;
            if (ancoraggi.Count == 0) return errore;
            double miny = ancoraggi[0].y;
            double maxy = ancoraggi[0].y;
            Int32 iy = 0;
            // Both curvature and distance are taken as absolute values, so only the magnitude of
            // the strain gradient matters.
            kappa = Math.Abs(kappa);

            double Area = 0;
            double T = 0;
            double Mb = 0;
            double sum_d2 = 0;

            double eps_max = 0;

            double dy = 0;
            double eps_y = 0;
            double T_y = 0;

            foreach (Ancoraggio ancor in ancoraggi)
            {
                if (ancor != null)
                {
                    miny = Math.Min(ancor.y, miny);
                    maxy = Math.Max(maxy, ancor.y);
                    // With opt_sopra 1, only anchors strictly above yn count. With 0, only those
                    // strictly below count. Any other value counts every anchor.
                    if ((ancor.y <= yn) && (opt_sopra == 1)) continue;
                    if ((ancor.y >= yn) && (opt_sopra == 0)) continue;
                    dy = (ancor.y - yn);
                    eps_y = (Math.Abs(dy) * kappa + eps0);
                    eps_max = (Math.Max(eps_max, Math.Abs(eps_y)));
                    if (eps_y < 0)
                    {
                        if (bassegna) ancor.T = 0;
                        continue;
                    }
                    iy++;
                    T_y = eps_y * ancor.Em;
                    Area = T_y * ancor.As;
                    if (bassegna) ancor.T = Math.Abs(Area);
                    T += Math.Abs(Area);
                    sum_d2 += dy * dy;
                    Mb += Math.Abs(Area * dy);




                }
            }


            errore[0] = iy;
            errore[1] = T;
            errore[2] = Mb;
            errore[3] = sum_d2;
            errore[4] = eps_max;




            return errore;
        }

        /// <summary>
        /// Integrates a linearly varying strain over unit-height strips centred at 0.5, 1.5 and so
        /// on, up to floor(hsez) strips. Returns [0] total force (sum of stress*b), [1] centroid of
        /// the force, [2] peak stress and [3] its y. Non-positive b, hsez or fcd return all zeros.
        /// For example, hsez = 3 with strain from 0 to 0.0015 samples 0.00025, 0.00075 and 0.00125.
        /// </summary>
        public static double[] calcestruzzo_Fc(double Ec, double fcd, double eps1, double eps2, double b, double hsez, double eps_in, double eps_fin, Int32 opt_legame_PR)
        {
            // deformazione variabile linearmente da eps_in (y = 0) a eps_fin (y = hsez)
            double[] errore = new double[4];
            if ((b <= 0) || (hsez <= 0) || (fcd <= 0)) return errore;

            double h = 1;
            // Non-positive limits fall back to 0.002 and 0.0035. This is why callers pass -1 to
            // request the defaults.
            if (eps1 <= 0) eps1 = 0.002d;
            if (eps2 <= 0) eps2 = 0.0035d;


            double yCLS = -0.5d * h;
            double Fc = 0;
            double y_eccentricità = 0;
            double sigma_max = 0;
            double n_int_sez = (int)Math.Floor(hsez / h);
            for (int i = 0; i < n_int_sez; i++)
            {
                yCLS += h;
                double eps_i = (eps_in + (eps_fin - eps_in) * (yCLS / hsez));
                double sigma = calcestruzzo_sigma(eps_i, Ec, fcd, eps1, eps2);
                if (sigma > sigma_max) { sigma_max = sigma; errore[3] = yCLS; errore[2] = sigma_max; }
                Fc += sigma * b;
                y_eccentricità += sigma * b * yCLS;
            }


            errore[0] = Fc;
            errore[1] = y_eccentricità / Fc;
            // With zero force the centroid division gives NaN, so it is replaced by mid-depth.
            if (Fc == 0) errore[1] = hsez / 2;

            return errore;
        }

        /// <summary>
        /// Returns 0 when fcd is not positive. When eps1 &gt; 0, the stress follows the parabola
        /// fcd*(2*eps/eps1 - (eps/eps1)^2) up to eps1 and stays at fcd beyond it. For example, fcd
        /// = 20, eps1 = 0.002 and eps = 0.001 give 15. When eps1 &lt;= 0, the stress is linear,
        /// Ec*eps. Negative strains are not clipped.
        /// </summary>
        public static double calcestruzzo_sigma(double eps, double Ec, double fcd, double eps1, double eps2)
        {
            if (fcd <= 0d) return 0;
            double sigma = eps * Ec;
            if (eps1 > 0)
            {
                if (eps > eps1) return fcd;
                double aaa = fcd / Math.Pow(eps1, 2);
                double bbb = 2 * fcd / eps1;
                sigma = -aaa * Math.Pow(eps, 2) + bbb * eps;
            }


            return sigma;
        }

        /// <summary>
        /// Models each wall as a rectangular prism whose axis runs at half height between its end
        /// points. Walls with num_archivio_std == -1 use their beam geometry instead. The 15-slot
        /// array stays all zero unless the prisms intersect or lie closer than parete2's thickness.
        /// A near miss fills only [0] (parete2 number) and [1] (distance). An intersection also
        /// fills [2..5] progressions, [6..8] the mean of the intersection points, and [9],[10]
        /// parete2's section.
        /// </summary>
        public static double[] intersezioni_pareti(clParete_PlatformFrame parete1, clParete_PlatformFrame parete2)
        {
            if (parete1 == null || parete2 == null) return null;
            double[] errore = new double[15];
            double h_parete1 = parete1.h_max + parete1.cordolo_solaio.esiste * parete1.cordolo_solaio.h;
            double s_parete1 = parete1.s;

            Vector3 bottom1 = new Vector3() { Z = parete1.Pin[2] + h_parete1 / 2, X = parete1.Pin[0], Y = parete1.Pin[1] };
            Vector3 top1= new Vector3() { Z = parete1.Pfin[2] + h_parete1 / 2, X = parete1.Pfin[0], Y = parete1.Pfin[1] };
            // Beam coordinates are computed here, before they are read in the override below.
            if (parete1.num_archivio_std == -1) parete1.calcola_coordinate_trave(0);
            if (parete2.num_archivio_std == -1) parete2.calcola_coordinate_trave(0);

            if (parete1.num_archivio_std == -1 && parete1.trave != null)
            {
                s_parete1 = parete1.trave.b;
                h_parete1 = parete1.trave.h;
                bottom1.X = parete1.trave.Pin[0];
                bottom1.Y = parete1.trave.Pin[1];
                bottom1.Z = parete1.trave.Pin[2];
                top1.X = parete1.trave.Pfin[0];
                top1.Y = parete1.trave.Pfin[1];
                top1.Z =parete1.trave.Pfin[2];

            }

            RectangularPrism prism1 = new RectangularPrism(bottom1, top1, s_parete1, h_parete1);


            if (parete2.num_archivio_std == -1) parete2.calcola_coordinate_trave(0);
            double h_parete2 = parete2.h_max + parete2.cordolo_solaio.esiste * parete2.cordolo_solaio.h;
            double s_parete2 = parete2.s;
            Vector3 bottom2 = new Vector3() { Z = parete2.Pin[2] + h_parete2  / 2, X = parete2.Pin[0], Y = parete2.Pin[1] };
            Vector3 top2 = new Vector3() { Z = parete2.Pfin[2] + h_parete2 / 2, X = parete2.Pfin[0], Y = parete2.Pfin[1] };

            if (parete2.num_archivio_std == -1 && parete2.trave != null)
            {
                
                s_parete2 = parete2.trave.b;
                h_parete2 = parete2.trave.h;
                bottom2.X = parete2.trave.Pin[0];
                bottom2.Y = parete2.trave.Pin[1];
                bottom2.Z = parete2.trave.Pin[2];
                top2.X = parete2.trave.Pfin[0];
                top2.Y = parete2.trave.Pfin[1];
                top2.Z = parete2.trave.Pfin[2];

            }

            RectangularPrism prism2 = new RectangularPrism(bottom2, top2, s_parete2, h_parete2);

            // Check for intersection.
            IntersectionResult result = PrismIntersectionDetector.CheckIntersection(prism1, prism2);
            if (result != null)
            {

                if (result.MinimumDistance > 0 && result.MinimumDistance < parete2.s && result.Intersects == false)
                {
                    errore[0] = parete2.numero;
                    errore[1] = result.MinimumDistance;
                }
                if (result.Intersects == true)
                {
                    // Output the intersection points
                    double x = 0, y = 0, z = 0;
                    // The reported point is the arithmetic mean of all listed intersection points.
                    double qty = result.IntersectionPoints.Count;
                    foreach (Vector3 point in result.IntersectionPoints)
                    {
                        x += point.X; y += point.Y; z += point.Z;
                    }
                    x = x / qty; y = y / qty; z = z / qty;

                    errore[0] = parete2.numero;
                    errore[1] = result.MinimumDistance;
                    errore[2] = result.ProgressionStart1;
                    errore[3] = result.ProgressionEnd1;
                    errore[4] = result.ProgressionStart2;
                    errore[5] = result.ProgressionEnd2;
                    errore[6] = x;
                    errore[7] = y;
                    errore[8] = z;
                    errore[9] = s_parete2;
                    errore[10] = h_parete2;
                }
            }



            return errore;
        }

        /// <summary>
        /// Same prism test as intersezioni_pareti, with a column as the second body. Its prism runs
        /// between the column's own end points without a half-height offset. A near miss is judged
        /// against the column's smaller side. An intersection also fills [11] the floor and [12]
        /// the number of the column's starting grid line.
        /// </summary>
        public static double[] intersezioni_pareti_pilastro(clParete_PlatformFrame parete1, clTrave pilastro)
        {
            if (parete1 == null || pilastro == null) return null;
            double[] errore = new double[15];
            double h_parete1 = parete1.h_max + parete1.cordolo_solaio.esiste * parete1.cordolo_solaio.h;
            double s_parete1 = parete1.s;

            Vector3 bottom1 = new Vector3() { Z = parete1.Pin[2] + h_parete1 / 2, X = parete1.Pin[0], Y = parete1.Pin[1] };
            Vector3 top1 = new Vector3() { Z = parete1.Pfin[2] + h_parete1 / 2, X = parete1.Pfin[0], Y = parete1.Pfin[1] };
            if (parete1.num_archivio_std == -1) parete1.calcola_coordinate_trave(0);


            if (parete1.num_archivio_std == -1 && parete1.trave != null)
            {
                s_parete1 = parete1.trave.b;
                h_parete1 = parete1.trave.h;
                bottom1.X = parete1.trave.Pin[0];
                bottom1.Y = parete1.trave.Pin[1];
                bottom1.Z = parete1.trave.Pin[2];
                top1.X = parete1.trave.Pfin[0];
                top1.Y = parete1.trave.Pfin[1];
                top1.Z=parete1.trave.Pfin[2];

            }


            RectangularPrism prism1 = new RectangularPrism(bottom1, top1, s_parete1, h_parete1);

            double h_pilastro = pilastro.h;
            double s_pilastro = pilastro.b;
            Vector3 bottom2 = new Vector3() { Z = pilastro.Pin[2], X = pilastro.Pin[0], Y = pilastro.Pin[1] };
            Vector3 top2 = new Vector3() { Z = pilastro.Pfin[2], X = pilastro.Pfin[0], Y = pilastro.Pfin[1] };
           

            RectangularPrism prism2 = new RectangularPrism(bottom2, top2, s_pilastro, h_pilastro);
            
            // Check for intersection.
            IntersectionResult result = PrismIntersectionDetector.CheckIntersection(prism1, prism2);
            if (result != null)
            {

                if (result.MinimumDistance > 0 && result.MinimumDistance < Math.Min(pilastro.b, pilastro.h) && result.Intersects == false)
                {
                    errore[0] = pilastro.numero;
                    errore[1] = result.MinimumDistance;
                }
                if (result.Intersects == true)
                {
                    // Output the intersection points
                    double x = 0, y = 0, z = 0;
                    double qty = result.IntersectionPoints.Count;
                    foreach (Vector3 point in result.IntersectionPoints)
                    {
                        x += point.X; y += point.Y; z += point.Z;
                    }
                    x = x / qty; y = y / qty; z = z / qty;
                    // With no listed intersection points, ProgressionStart1 becomes the plan
                    // distance between the wall's start and the column base.
                    if (qty == 0)
                    {
                        double tp = clFunctionsGen.geomDistance(new double[] { bottom1.X, bottom1.Y }, new double[] { bottom2.X, bottom2.Y });
                        result.ProgressionStart1 = tp;
                    }
                    errore[0] = pilastro.numero;
                    errore[1] = result.MinimumDistance;
                    errore[2] = result.ProgressionStart1;
                    errore[3] = result.ProgressionEnd1;
                    errore[4] = result.ProgressionStart2;
                    errore[5] = result.ProgressionEnd2;
                    errore[6] = x;
                    errore[7] = y;
                    errore[8] = z;
                    errore[9] = s_pilastro;
                    errore[10] = h_pilastro;
                    errore[11]=pilastro.piano;
                    errore[12] = pilastro.filo_in.numero;
                }
            }
            return errore;
        }

        /// <summary>
        /// Linear interpolation of z at distance x_prog from P1 toward P2, with distance as
        /// returned by clFunctionsGen.geomDistance. Null or non-3D points return 0, and a zero
        /// length returns P1's z. For example, z from 0 to 300 over a length of 500 with x_prog =
        /// 250 gives 150.
        /// </summary>
        public static double retta_get_z_from_progressiva(double[] P1, double[] P2, double x_prog)
        {
            if (P1 == null || P2 == null) return 0;
            if (P1.Length != 3 || P2.Length != 3) return 0;
            // When both points share the same plan position, x_prog itself is returned.
            if (P1[0] == P2[0] && P1[1] == P2[1]) return x_prog;// caso di retta parallela all'asse Z
            if (x_prog == 0) return P1[2];
            double dxtot = clFunctionsGen.geomDistance(P1,P2);
            if (dxtot == 0) return P1[2];
            double cdx = x_prog / dxtot;
            double z = P1[2] + cdx * (P2[2] - P1[2]);

            return z;
        }

        /// <summary>
        /// Turns standard walls into polygon regions, with openings as holes and base openings cut
        /// into the outline. Non-standard walls and columns become line elements. Everything is
        /// meshed with VerticalWallMeshGenerator. The input and the triangles and quads are dumped
        /// to meshdata.dax in frmMain.DirTmp, and when disegna is set the outlines are drawn as
        /// closed polylines.
        /// </summary>
        public static UnifiedMesh mesh_from_struttura(clStruttura_platform_frame struttura, double tolerance, ref AxVDProLib5.AxVDPro VD3D, bool disegna)
        {
         

             
            // A negative tolerance is replaced by 200 before the generator is built.
            if (tolerance < 0) tolerance = 200;
            VerticalWallMeshGenerator meshgenerator = new VerticalWallMeshGenerator(tolerance, true);
            if (struttura == null) return null;
            Point3D p1 = new Point3D();
            Point3D p2 = new Point3D();
                        
            List<PolygonRegion> polygones = new List<PolygonRegion>();
            List<Line1D> lines = new List<Line1D>();


            MeshNode node = new MeshNode(new Point3D());
            // inizialize_counter is called for each element type once, before any mesh element is
            // created.
            node.inizialize_counter();

            LineElement line = new LineElement(new MeshNode(new Point3D()), new MeshNode(new Point3D()));
            line.inizialize_counter();

            TriangleElement tria = new TriangleElement(new MeshNode(new Point3D()), new MeshNode(new Point3D()), new MeshNode(new Point3D()));
            tria.inizialize_counter();

            QuadElement qua = new QuadElement(new MeshNode(new Point3D()), new MeshNode(new Point3D()), new MeshNode(new Point3D()), new MeshNode(new Point3D()));
            qua.inizialize_counter();
            node = new MeshNode(new Point3D());
            node.inizialize_counter();
            

            





            foreach (clParete_PlatformFrame parete in struttura.Pareti)
            {
                if (parete == null) continue;
                PolygonRegion rec = new PolygonRegion();
                rec.Name = "parete-" + parete.numero.ToString();
                rec.tag = "parete";
                rec.InnerHoles_rifLocal = false;
                double[] pin = new double[] { parete.Pin[0], parete.Pin[1] };
                double[] pfin = new double[] { parete.Pfin[0], parete.Pfin[1] };
                double[] pin_parete = new double[] { parete.Pin[0], parete.Pin[1] };
                double[] pfin_parete = new double[] { parete.Pfin[0], parete.Pfin[1] };

                // Grid lines, where assigned, replace the wall's own end points in plan.
                if (parete.filo_in != null) pin_parete = new double[] { parete.filo_in.x, parete.filo_in.y };
                if (parete.filo_fin != null) pfin_parete = new double[] { parete.filo_fin.x, parete.filo_fin.y };

                // Walls with num_archivio_std == -1 are represented by a single line at the wall's
                // top height, from h_x(0) at the start to h_x(b) at the end.
                if (parete.num_archivio_std == -1)
                {
                    Point3D start_t1 = new Point3D(pin_parete[0], pin_parete[1], parete.Pin[2] + parete.h_x(0));
                    Point3D end_t1 = new Point3D(pfin_parete[0], pfin_parete[1], parete.Pin[2] + parete.h_x(parete.b));
                   
                                        
                    Line1D l1 = new Line1D("trave-"+parete.numero, start_t1, end_t1, "trave-" + parete.numero.ToString());
                    lines.Add(l1);
                }
                else
                {

                    // The outline runs: bottom start, top start, optional ridge, top end, bottom
                    // end. It then comes back along the base through any notches.
                    double x1 = pin_parete[0];
                    double y1 = pin_parete[1];
                    double z1 = parete.Pin[2];

                    p1 = new Point3D(x1, y1, z1);

                    rec.OuterPerimeter.Add(p1);

                    double x2 = pfin_parete[0];
                    double y2 = pfin_parete[1];
                    double z2 = parete.Pfin[2];

                    p2 = new Point3D(x2, y2, z2);

                    double angle = clFunctionsGen.geomAngle(pin_parete, pfin_parete);

                    double z = parete.Pin[2] + parete.h_x_tot(0);

                    Point3D point_0_1 = new Point3D(p1.X, p1.Y, z);
                    rec.OuterPerimeter.Add(point_0_1);

                    if (parete.colmo_h > 0 && parete.colmo_x > 0)
                    {
                        // The ridge abscissa is projected onto the segment between the grid-line
                        // points before it is placed along the wall direction.
                        double basep = clFunctionsGen.geom_progressiva_proiettata(pin, pfin, parete.colmo_x, pin_parete, pfin_parete);

                        double[] Q = new double[] { p1.X, p1.Y };
                        Q = clFunctionsGen.geomPolar(Q, angle, basep);
                        z = parete.Pin[2] + parete.h_x_tot(parete.colmo_x);
                        Point3D point_colmo = new Point3D(Q[0], Q[1], z);
                        rec.OuterPerimeter.Add(point_colmo);

                    }

                    z = parete.Pin[2] + parete.h_x_tot(parete.b);


                    Point3D point_0_2 = new Point3D(p2.X, p2.Y, z);

                    rec.OuterPerimeter.Add(point_0_2);


                    rec.OuterPerimeter.Add(p2);

                    /// elimina le aperture 

                    for (int i = (parete.Aperture.Count - 1); i >= 0; i--)
                    {
                        clApertura apertura = parete.Aperture[i];
                        if (apertura.y > 0) continue;


                        double[] Q = new double[] { pin[0], pin[1] };
                        Q = clFunctionsGen.geomPolar(Q, angle, apertura.x + apertura.b);
                        z = p1.Z + apertura.y;

                        Point3D point_1 = new Point3D(Q[0], Q[1], z);
                        rec.OuterPerimeter.Add(point_1);

                        Point3D point_2 = new Point3D(Q[0], Q[1], z + apertura.h);
                        rec.OuterPerimeter.Add(point_2);

                        Q = new double[] { pin[0], pin[1] };
                        Q = clFunctionsGen.geomPolar(Q, angle, apertura.x);
                        Point3D point_3 = new Point3D(Q[0], Q[1], z);
                        Point3D point_4 = new Point3D(Q[0], Q[1], z + apertura.h);

                        rec.OuterPerimeter.Add(point_4);
                        rec.OuterPerimeter.Add(point_3);


                    }


                    // Every opening, base ones included, is also added as a rectangular inner
                    // hole. InnerHoles_rifLocal is false for every region built here, so the holes
                    // use global coordinates.
                    foreach (clApertura foro in parete.Aperture)
                    {
                        double dy_foro = foro.y;
                        List<Point3D> innerhole = new List<Point3D>();
                        double dx = clFunctionsGen.geom_progressiva_proiettata(pin, pfin, foro.x, pin_parete, pfin_parete);
                        
                        double[] Q = new double[] { pin_parete[0], pin_parete[1] };
                        double[] P1 = clFunctionsGen.geomPolar(Q, angle, dx);
                        double[] P2 = clFunctionsGen.geomPolar(Q, angle, dx+foro.b);
                        z = p1.Z + dy_foro;
                        if (rec.InnerHoles_rifLocal) z = z = dy_foro;
                        Point3D point_1 = new Point3D(P1[0], P1[1], z);
                        Point3D point_2 = new Point3D(P1[0], P1[1], z + foro.h);
                        Point3D point_3 = new Point3D(P2[0], P2[1], z + foro.h);
                        Point3D point_4 = new Point3D(P2[0], P2[1], z);

                        if (rec.InnerHoles_rifLocal)
                        {
                            point_1 = new Point3D(dx, 0, foro.y);
                            point_2 = new Point3D(dx, 0, z + foro.h);
                            point_3 = new Point3D(dx+foro.b, 0, z + foro.h);
                            point_4 = new Point3D(dx+foro.b, 0, z);
                        }


                        innerhole.Add(point_1);
                        innerhole.Add(point_2);
                        innerhole.Add(point_3);
                        innerhole.Add(point_4);
                        

                        rec.InnerHoles.Add(innerhole);

                    }

                    polygones.Add(rec);

                }


            }



            foreach (clTrave pilastro in struttura.Pilastri)
            {
                if (pilastro == null) continue;
                double[] pin = new double[] { pilastro.Pin[0], pilastro.Pin[1] };
                double[] p_pilastro = new double[] { pin[0], pin[1] };

                if (pilastro.filo_in != null) p_pilastro = new double[] { pilastro.filo_in.x, pilastro.filo_in.y };
                // A column's end shares its start's plan position, so each column becomes a
                // vertical line from Pin[2] to Pfin[2].
                double[] pf_pilastro = new double[] { p_pilastro[0], p_pilastro[1] };

                Point3D start_p = new Point3D(p_pilastro[0], p_pilastro[1], pilastro.Pin[2]);
                Point3D end_p = new Point3D(pf_pilastro[0], pf_pilastro[1], pilastro.Pfin[2]);

                Line1D l1 = new Line1D("pilastro-"+pilastro.numero.ToString(), start_p, end_p, "pilastro-" + pilastro.numero.ToString());

                lines.Add(l1);
            }
            
            UnifiedMesh mesh = meshgenerator.GenerateMesh(polygones, lines, true);
            string pathMesh = Path.Combine(frmMain.DirTmp,"meshdata.dax");
            // Any previous dump is removed, so the file only ever reflects the latest mesh.
            if (File.Exists(pathMesh)) File.Delete(pathMesh);
            using (var fs = new System.IO.StreamWriter(pathMesh, append: false))
            {



                string str = "INPUT DATA";
                fs.WriteLine(str);


                foreach (var poly in polygones)
                {
                    str = "polygone:";
                    fs.WriteLine(str);
                    str = "OuterPerimeter:";

                    int cnt = 0;
                    foreach (var p in poly.OuterPerimeter)
                    {
                        cnt++;
                        str = "Point3D " + cnt.ToString() + ": X=" + p.X.ToString() + " ; Y=" + p.Y.ToString() + " ; Z=" + p.Z.ToString();
                        fs.WriteLine(str);
                    }
                    fs.WriteLine("-------------------------------"); // Separator for readability

                    str = "InnerHoles:";

                    cnt = 0;
                    foreach (var innerhole in poly.InnerHoles)
                    {
                        cnt++;
                        str = "InnerHole num. " + cnt.ToString() + ":";
                        fs.WriteLine(str);
                        foreach (var p in innerhole)
                        {
                            cnt++;
                            str = "Point3D : X=" + p.X.ToString() + " ; Y=" + p.Y.ToString() + " ; Z=" + p.Z.ToString();
                            fs.WriteLine(str);
                        }
                        fs.WriteLine("-------------------------------");
                    }
                    fs.WriteLine("-------------------------------");
                }

                str = "MESH DATA";
                fs.WriteLine(str);

                str = "TRIANGLES : " + mesh.Triangles.Count;
                fs.WriteLine(str);
                foreach (TriangleElement tr in mesh.Triangles)
                {
                    str = "triangle id " + tr.Id.ToString() + " : \nNode1 : " + tr.Node1.Position.ToString() + "\nNode2 : " + tr.Node2.Position.ToString() + "\nNode3 : " + tr.Node3.Position.ToString();
                    fs.WriteLine(str);
                }
                str = "";
                fs.WriteLine(str);
                str = "QUADS : " + (mesh.Quads.Count);
                fs.WriteLine(str);

                foreach (QuadElement qu in mesh.Quads)
                {
                    str = "quad id " + qu.Id.ToString() + " : \nNode1 : " + qu.Node1.Position.ToString() + "\nNode2 : " + qu.Node2.Position.ToString() + "\nNode3 : " + qu.Node3.Position.ToString() + "\nNode4 : " + qu.Node4.Position.ToString();
                    fs.WriteLine(str);
                }
            }
                
            // Each outline and each hole becomes a closed polyline. The view is refreshed once,
            // after all entities are added.
            if (disegna) 
            {
                 foreach (var poly in polygones)
                {
                    int ni = poly.OuterPerimeter.Count;
                    double[,] coords = new double[ni, 3];
                    for (int i=0; i<ni;i++)
                    {
                        coords[i, 0] = poly.OuterPerimeter[i].X;
                        coords[i, 1] = poly.OuterPerimeter[i].Y;
                        coords[i, 2] = poly.OuterPerimeter[i].Z;
                    }
                    VDProLib5.vdPolyline PL = VD3D.ActiveDocument.Entities.AddPolyLine(coords);
                    PL.Flag = VDProLib5.VdConstPlineFlag.vdConstPlineClosed;
                    foreach (List<Point3D> innerhole in poly.InnerHoles)
                    {
                        ni = innerhole.Count;
                        coords = new double[ni, 3];
                        for (int i = 0; i < ni; i++)
                        {
                            coords[i, 0] = innerhole[i].X;
                            coords[i, 1] = innerhole[i].Y;
                            coords[i, 2] = innerhole[i].Z;
                        }
                        PL = VD3D.ActiveDocument.Entities.AddPolyLine(coords);
                        PL.Flag = VDProLib5.VdConstPlineFlag.vdConstPlineClosed;
                    }
                    
                }
                VD3D.Refresh();
            }
            return mesh;
        }

        /// <summary>
        /// Half the magnitude of the cross product of the two edge vectors from p1. For example,
        /// (0,0,0), (4,0,0), (0,3,0) give a cross product of (0,0,12) and an area of 6. Collinear
        /// points give 0.
        /// </summary>
        static public double CalculateTriangleArea(Point3D p1, Point3D p2, Point3D p3)
        {
            // Calcola i vettori laterali
            double x1 = p2.X - p1.X;
            double y1 = p2.Y - p1.Y;
            double z1 = p2.Z - p1.Z;

            double x2 = p3.X - p1.X;
            double y2 = p3.Y - p1.Y;
            double z2 = p3.Z - p1.Z;

            // Calcola il prodotto vettoriale dei vettori laterali
            double crossX = y1 * z2 - z1 * y2;
            double crossY = z1 * x2 - x1 * z2;
            double crossZ = x1 * y2 - y1 * x2;

            // Calcola la lunghezza del vettore risultante
            double crossLength = Math.Sqrt(crossX * crossX + crossY * crossY + crossZ * crossZ);

            // L'area del triangolo è la metà della lunghezza del vettore risultante
            return 0.5 * crossLength;
        }

    }
}
