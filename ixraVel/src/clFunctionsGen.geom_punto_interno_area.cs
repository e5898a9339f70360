/*
 * Static plane geometry helpers for points stored as double arrays, with x at index 0, y at 1 and
 * z at 2. They cover plane and line equation coefficients through given points, mapping a chainage
 * from one axis onto another line, the nearest edge of a polygon, several point-in-polygon tests,
 * a crossing-edge check, a side-of-line test, point-to-line distances, direction and slope angles,
 * and triangle and shoelace areas. Most methods are built on the same few calls: geomAngle for a
 * direction, geomPolar to step from a point along an angle, geomInters with a mode flag (a null
 * result means no crossing), and geomDistance. The polyline test creates a temporary block in the
 * CAD control's active document and erases it afterwards.
 */
using System;
using System.Collections.Generic; //List<string>
using System.Windows.Forms;
using System.Net; //x_download
using System.Threading; //x_download
using System.Xml.Linq;
using System.Linq;


using VDFeatures2 = AxVDProLib5; //contenuto nel progetto AxInterop.VDProLib5. Ritornato conle reference perchè da diversi errori nel LoadObject
using VDFeatures22 = VDProLib5;

namespace ixraVel
{
    partial class clFunctionsGen
    {

        /// <summary>
        /// Fills plane coefficients only when all three points share one coordinate value, so the
        /// plane is parallel to an axis. Matr_coeff must be 1x3, Vconst length 1 and each point
        /// length 3, otherwise it returns false. Only two entries of Matr_coeff are written, so the
        /// caller must pass it zeroed. It returns false when the points share no coordinate, or
        /// when no point pair gives a usable ratio.
        /// </summary>
        public static bool Math_get_piano_equation_3D_coeff(double[] P1, double[] P2, double[] P3, double[,] Matr_coeff, double[] Vconst)
        {   //equazione cartesiana di un piano nello spazio passante per 3 punti 
            // aax+bby+ccz+d=0
            if (Vconst == null)
                return false;
            if (Matr_coeff == null)
                return false;
            if (Vconst.Length != 1)
                return false;
            if (Matr_coeff.GetLength(0) != 1)
                return false;
            if (Matr_coeff.GetLength(1) != 3)
                return false;
            if (P1 == null)
                return false;
            if (P2 == null)
                return false;
            if (P3 == null)
                return false;
            if (P1.Length != 3)
                return false;
            if (P2.Length != 3)
                return false;
            if (P3.Length != 3)
                return false;
            double dist1 = P2[0] - P1[0];
            double dist2 = P3[0] - P1[0];
            double dist3 = P3[0] - P2[0];
            double dist1B = P2[1] - P1[1];
            double dist2B = P3[1] - P1[1];
            double dist3B = P3[1] - P2[1];
            double dist1C = P2[2] - P1[2];
            double dist2C = P3[2] - P1[2];
            double dist3C = P3[2] - P2[2];
            double sum1 = Math.Abs(dist1) + Math.Abs(dist3) + Math.Abs(dist2);
            double sum2 = Math.Abs(dist1B) + Math.Abs(dist3B) + Math.Abs(dist2B);
            double sum3 = Math.Abs(dist1C) + Math.Abs(dist3C) + Math.Abs(dist2C);

            // If the differences are zero on two axes, the points coincide or lie on a line
            // parallel to the third axis, so no unique plane exists.
            if (sum1 == 0 && sum2 == 0) return false;
            if (sum1 == 0 && sum3 == 0) return false;
            if (sum2 == 0 && sum3 == 0) return false;

            // Vconst[0] is 1, unless one of the three points is exactly the origin, in which case
            // it becomes 0.
            Vconst[0] = 1;
            if (P1[0] == 0 && P1[1] == 0 && P1[2] == 0) { Vconst[0] = 0; }
            if (P2[0] == 0 && P2[1] == 0 && P2[2] == 0) { Vconst[0] = 0; }
            if (P3[0] == 0 && P3[1] == 0 && P3[2] == 0) { Vconst[0] = 0; }
            double[,] A = new double[3, 3] { { dist1, dist1B, dist1C }, { dist2, dist2B, dist2C }, { dist3, dist3B, dist3C } };
            double[] B = new double[3] { 0, 0, 0 };
            double[] Res = new double[3];

            Math_linEq(A, B, Res, A.GetLength(0));
            // All x are equal, so the plane is parallel to the x axis and only the y and z
            // coefficients are set.
            if (dist1 == dist3 && dist1 == dist2 && dist1 == 0) //pt allineati; dalla stessa parte rispetto a Y
            {
                if (sum2 == 0) return false;
                if (sum3 == 0) return false;
                // Point pairs are tried in the order P1-P2, P2-P3, P1-P3, and the first pair with
                // a nonzero y step and unequal z step wins. Example: steps y=2, z=2 are skipped;
                // steps y=2, z=1 give coefficient 1/(1-0.5)=2 for y and -2*0.5=-1 for z.
                if (dist1B != 0)
                {
                    if (dist1C != dist1B)
                    {
                        Matr_coeff[0, 1] = 1 / (1 - dist1C / dist1B);
                        Matr_coeff[0, 2] = (-1 * Matr_coeff[0, 1]) * (dist1C / dist1B);
                        return true;
                    }
                }
                if (dist3B != 0)
                {
                    if (dist3C != dist3B)
                    {
                        Matr_coeff[0, 1] = 1 / (1 - dist3C / dist3B);
                        Matr_coeff[0, 2] = (-1 * Matr_coeff[0, 1]) * (dist3C / dist3B);
                        return true;
                    }
                }
                if (dist2B != 0)
                {
                    if (dist2C != dist2B)
                    {
                        Matr_coeff[0, 1] = 1 / (1 - dist2C / dist2B);
                        Matr_coeff[0, 2] = (-1 * Matr_coeff[0, 1]) * (dist2C / dist2B);
                        return true;
                    }
                }
            }
            // Same scheme when all y are equal: the x and z coefficients are taken from the first
            // pair whose x and z steps differ.
            if (dist1B == dist3B && dist1B == dist2B && dist1B == 0) //pt allineati; dalla stessa parte rispetto a X
            {
                if (sum1 == 0) return false;
                if (sum3 == 0) return false;
                if (dist1 != 0)
                {
                    if (dist1C != dist1)
                    {
                        Matr_coeff[0, 0] = 1 / (1 - dist1C / dist1);
                        Matr_coeff[0, 2] = (-1 * Matr_coeff[0, 0]) * (dist1C / dist1);
                        return true;
                    }
                }
                if (dist3 != 0)
                {
                    if (dist3C != dist3)
                    {
                        Matr_coeff[0, 0] = 1 / (1 - dist3C / dist3);
                        Matr_coeff[0, 2] = (-1 * Matr_coeff[0, 0] ) * (dist3C / dist3);
                        return true;
                    }
                }
                if (dist2 != 0)
                {
                    if (dist2C != dist2)
                    {
                        Matr_coeff[0, 0] = 1 / (1 - dist2C / dist2);
                        Matr_coeff[0, 2] = (-1 * Matr_coeff[0, 0] ) * (dist2C / dist2);
                        return true;
                    }
                }
            }
            // Same scheme when all z are equal: the x and y coefficients come from the ratio of y
            // step to x step.
            if (dist1C == dist3C && dist1C == dist2C && dist1C == 0) //pt allineati; dalla stessa parte rispetto a Z
            {
                 if (sum1 == 0) return false;
                if (sum1 == 0) return false;
                if (dist1 != 0)
                {
                    if (dist1B != dist1)
                    {
                        Matr_coeff[0, 0] = 1 / (1 - dist1B / dist1);
                        Matr_coeff[0, 1] = (-1 * Matr_coeff[0, 0]) * (dist1B / dist1);
                        return true;
                    }
                }
                if (dist3 != 0)
                {
                    if (dist3B != dist3)
                    {
                        Matr_coeff[0, 0] = 1 / (1 - dist3B / dist3);
                        Matr_coeff[0, 1] = (-1 * Matr_coeff[0, 0] ) * (dist3B / dist3);
                        return true;
                    }
                }
                if (dist2 != 0)
                {
                    if (dist2B != dist2)
                    {
                        Matr_coeff[0, 0] = 1 / (1 - dist2B / dist2);
                        Matr_coeff[0, 1] = (-1 * Matr_coeff[0, 0]) * (dist2B / dist2);
                        return true;
                    }
                }
            }

            // Reached for points that share no coordinate, and for aligned cases where every pair
            // has equal steps.
            return false;
        }
        /// <summary>
        /// Describes the line through P1 and P2 as two plane equations, with row k of Matr_coeff
        /// dotted with (x,y,z) equal to Vconst[k]. Matr_coeff must be 2x3 and Vconst length 2, and
        /// entries that are not written keep the caller's values. It returns false on bad shapes or
        /// coincident points.
        /// </summary>
        public static bool Math_get_retta_equation_3D_coeff(double[] P1, double[] P2, double[,] Matr_coeff, double[] Vconst)
        {   //equazione cartesiana di una retta nello spazio passante per 2 punti 
            //date 2 rette ax=by=cz  dx=ey=fz-k
            //questo è un sistema di 3/4 equazioni in 3 incognite che si possono risolvere tutte per sostituzione di x presa dall'ultima eq e inserita nella prima e seconda e risoluzione del sistema che ne scaturisce
            if (Vconst == null)
                return false;
            if (Matr_coeff == null)
                return false;
            if (Vconst.Length != 2)
                return false;
            if (Matr_coeff.GetLength(0) != 2)
                return false;
            if (Matr_coeff.GetLength(1) != 3)
                return false;
            if (P1 == null)
                return false;
            if (P2 == null)
                return false;
            if (P1.Length != 3)
                return false;
            if (P2.Length != 3)
                return false;
            double dist1 = (P2[0] - P1[0]);
            double dist1B = (P2[1] - P1[1]);
            double dist1C = (P2[2] - P1[2]);
            // Coincident points do not define a line.
            if (dist1 == 0 && dist1B == 0 && dist1C == 0)
                return false;
            Vconst[0] = 1;
            Vconst[1] = 1;
            // Zero x and y steps: the line keeps x=P1x and y=P1y, written as two unit rows.
            if (dist1 == 0 && dist1B == 0) // retta // X
            {
                Matr_coeff[0, 0] = 1;
                Matr_coeff[1, 1] = 1;
                Vconst[0] = P1[0];
                Vconst[1] = P1[1];
                return true;
            }
            else
            {
                 if (dist1 == 0 && dist1C == 0) // retta // Y
                {
                    Matr_coeff[0, 0] = 1;
                    Matr_coeff[1, 2] = 1;
                    Vconst[0] = P1[0];
                    Vconst[1] = P1[2];
                    return true;
                }
                else // retta // Z
                    if(dist1B == 0 && dist1C == 0)
                    {
                        Matr_coeff[0, 1] = 1;
                        Matr_coeff[1, 2] = 1;
                        Vconst[0] = P1[1];
                        Vconst[1] = P1[2];
                        return true;
                    }
                    else
                    {
                        // General direction: x/dx - y/dy and x/dx - z/dz stay constant along the
                        // line. Example: P1=(0,0,0), P2=(2,4,8) give rows (0.5,-0.25,0) and
                        // (0.5,0,-0.125), both equal to 0; P2 gives 1-1=0.
                        if(dist1 != 0 && dist1B != 0 && dist1C != 0)
                        {
                            Matr_coeff[0, 0] = 1 / dist1;
                            Matr_coeff[0, 1] = -1 / dist1B;
                            Matr_coeff[1, 0] = 1 / dist1;
                            Matr_coeff[1, 2] = -1 / dist1C;
                            Vconst[0] = P1[0] / dist1 - P1[1] / dist1B;
                            Vconst[1] = P1[0] / dist1 - P1[2] / dist1C;
                            return true;
                        }
                        // Here exactly one step is zero, because the two-zero cases returned
                        // earlier, so exactly one of these three blocks runs. That coordinate
                        // becomes a constant row, and the other two are tied by the ratio row.
                        if (dist1 == 0) //retta // al piano YZ
                        {
                            Matr_coeff[0, 0] = 1;
                            Matr_coeff[1, 1] = 1 / dist1B;
                            Matr_coeff[1, 2] = -1 / dist1C;
                            Vconst[0] = P1[0];
                            Vconst[1] = P1[1] / dist1B - P1[2] / dist1C;
                        }
                        if (dist1B == 0) //retta // al piano XZ
                        {
                            Matr_coeff[0, 1] = 1;
                            Matr_coeff[1, 0] = 1 / dist1;
                            Matr_coeff[1, 2] = -1 / dist1C;
                            Vconst[0] = P1[1];
                            Vconst[1] = P1[0] / dist1 - P1[2] / dist1C;
                        }
                        if (dist1C == 0) //retta // al piano XY
                        {
                            Matr_coeff[0, 2] = 1;
                            Matr_coeff[1, 0] = 1 / dist1;
                            Matr_coeff[1, 1] = -1 / dist1B;
                            Vconst[0] = P1[2];
                            Vconst[1] = P1[0] / dist1 - P1[1] / dist1B;
                        }
                       
                    }
            }

            return true;
        }

        /// <summary>
        /// Maps a chainage measured along the axis Porig1→Porig2 onto the line
        /// Pprojected1→Pprojected2, using x and y only. The point at xprog_orig along the axis is
        /// moved perpendicular to the axis until it meets the second line. Null input, short
        /// arrays, zero-length lines or no crossing return xprog_orig unchanged.
        /// </summary>
        public static double geom_progressiva_proiettata( double[] Porig1, double[] Porig2, double xprog_orig,  double[] Pprojected1, double[] Pprojected2, int opt = 0)
        {   //data un'asse e una progressiva x relativa alla retta dell'asse lo si vuole correlare con un'altra possibile progressiva x rispetto ad un'altra retta che si vuole calcolare proiettando orizzontalmente la 
            //retta solo orizzontalemente da come progressiva. ESEMPIO: due posizioni sulla traiettoria aerea assial e un punto indice all'esterno. si vuole la posizione proiettata rispetto all'asse traiettoria
            // opt ==> restituisce la posizione a partire dal primo punto di proiezione oppute dall'altro punto di proiezione
            double xprog_proietato = xprog_orig;
            if(Porig1 == null || Porig2 == null || Pprojected1 == null || Pprojected2 == null )
                return xprog_orig;
            if(Porig1.Length < 2 || Porig2.Length < 2 || Pprojected1.Length < 2 || Pprojected2.Length < 2 )
                return xprog_orig;
            // Copies only x and y, so any z value never affects the result.
            double[] P1 = new double[2]{ Porig1[0], Porig1[1]};
            double[] P2 = new double[2]{ Porig2[0], Porig2[1]};
            double[] P3 = new double[2]{ Pprojected1[0], Pprojected1[1]};
            double[] P4 = new double[2]{ Pprojected2[0], Pprojected2[1]};
            double D12 = clFunctionsGen.geomDistance(P1, P2);
            if(D12 == 0) return xprog_orig;
            double D34 = clFunctionsGen.geomDistance(P3, P4);
            if(D34 == 0) return xprog_orig;

            double Ang12 = clFunctionsGen.geomAngle(P1, P2);
            // P12 lies xprog_orig from P1 in the axis direction.
            double[] P12 = clFunctionsGen.geomPolar(P1, Ang12, xprog_orig); //Pto proiezione di P3 su r1
            // PP12 and PM12 lie 1000 units either side of P12, across the axis, and form the
            // perpendicular that is crossed with the second line.
            double[] PP12 = clFunctionsGen.geomPolar(P12, Ang12 + Math.PI / 2, 1000);
            double[] PM12 = clFunctionsGen.geomPolar(P12, Ang12 + Math.PI / 2, -1000);
            // retta r1 passante per P12 
            double[] Pf = clFunctionsGen.geomInters(0, PM12, PP12, P3, P4);
            if (Pf == null ) return xprog_orig;
            double D3f = clFunctionsGen.geomDistance(Pf, P3);
            double Df4 = clFunctionsGen.geomDistance(Pf,P4);
            // The result is the distance of the crossing from Pprojected1, made negative when the
            // crossing is farther from Pprojected2 than the line's own length, which puts it
            // before Pprojected1. Example: P3=(0,5), P4=(10,5) with crossing (-2,5) gives D3f=2
            // and Df4=12>10, so the result is -2.
            double sign = D3f;
            if(Df4 > D34) sign = -D3f;
            xprog_proietato = sign;
            return xprog_proietato;
        }
        

        /// <summary>
        /// Returns {x, y, 0, distance} for the foot of the perpendicular from Pto to the nearest
        /// polygon side, or to a vertex. If no candidate is found the array stays all zeros. The
        /// incoming d is only scratch space and its value is overwritten.
        /// </summary>
        public static double[] geom_distanza_Pto_pl(double[] Pto, double[,] VertexList, double d, int n_lato = 0)
        {
            //trova la distanza del punto esterno <<Pto>> (in coordinate cartesiane) rispetto al poligono definito dai vertici <<Vertexlist>>
            //il risultato è un array di 4 elementi che rappresentano la proiezione del punto al poligono rispetto alla direzione ortogonale esterna al lato più vicino ( se ci sono 2 lati messi internamente questo non è detto che funzioni)
            //il primo argomento restituito è il minimo d funzino di Pto rispetto al segmento di poligono se la prlong annche del proiettante interseca il segmento, oppure è la distanza effettiva certa rispetto al vertice di quel lato
            double[] d_return = new double[4];//d_return[0] e d_return[1] sono le coordinate del punto trovato, d_return[3] la distanza
            // Start value for the running minimum; a candidate farther than 1e10 is never
            // recorded.
            double d_out = 1e10;
            double ang;
            double[] p_out = new double[2];
            double[] p1_l = new double[3];
            double[] p2_l = new double[3];
            double[] p_in = new double[3];
            double[] p = new double[3];
            int i1;
            int i2;
            double ss = Math.PI;
            // A positive n_lato that is a valid row index limits the search to the single side
            // from vertex n_lato-1 to n_lato, with no check that the foot falls inside that side.
            if (n_lato > 0 && VertexList.GetLength(0) > n_lato)
            {
                p1_l[0] = VertexList[n_lato, 0];
                p1_l[1] = VertexList[n_lato, 1];
                p2_l[0] = VertexList[n_lato - 1, 0];
                p2_l[1] = VertexList[n_lato - 1, 1];
                ang = geomAngle(p1_l, p2_l);
                ang += ss / 2.0f;
                p = geomPolar(Pto, ang, 100.0f);
                p_out = geomInters(0, p1_l, p2_l, Pto, p);
                d_out = clFunctionsGen.geomDistance(p_out, Pto);
                d_return = new double[4] { p_out[0], p_out[1], 0, d_out };

            }
            else
            {
                // Each vertex is paired with the next one, and the last vertex is paired back with
                // row 0, so the closing side is included.
                for (i1 = 0; i1 < VertexList.GetLength(0); i1++)
                {
                    p1_l[0] = VertexList[i1, 0];
                    p1_l[1] = VertexList[i1, 1];
                    i2 = i1 + 1;
                    if (i1 == VertexList.GetLength(0) - 1)
                    {
                        i2 = 0;
                    }
                    p2_l[0] = VertexList[i2, 0];
                    p2_l[1] = VertexList[i2, 1];
                    double dd = geomDistance(p1_l, p2_l);
                    // Sides of length 1 or less are not projected onto; the code falls through and
                    // uses the distance to their first vertex instead.
                    if (geomDistance(p1_l, p2_l) > 1)
                    {
                        ang = geomAngle(p1_l, p2_l);
                        ang = geomAngle(p1_l, p2_l);
                        d = geomDistance_Pt_fromRetta2Pti(Pto, p1_l, p2_l);
                        ang += ss / 2.0f;
                        p = geomPolar(Pto, ang, 100.0f);
                        // The foot is the crossing of the side with a 100-unit ray from Pto at the
                        // side angle plus 90 degrees.
                        p_out = geomInters(0, p1_l, p2_l, Pto, p);
                        if (p_out != null)
                        {
                            // If the foot's distances to both ends add up to more than the side
                            // length, the foot lies outside the side and the side is skipped.
                            d = geomDistance(p_out, p1_l);
                            d += geomDistance(p_out, p2_l);
                            if (d > dd)//il pt interno aki punti),
                                continue;
                            d = geomDistance(p_out, Pto);
                            if (d < d_out)
                            {
                                d_return = new double[4] { p_out[0], p_out[1], 0, d };
                                d_out = d;
                            }
                        }
                        continue;
                    }
                    // Vertex candidate, used only for short sides.
                    d = geomDistance(Pto, p1_l);
                    if (d < d_out)
                    {
                        d_return = new double[4] { p1_l[0], p1_l[1], 0, d };
                        d_out = d;
                    }


                }
            }
            return d_return;
        }
        /// <summary>
        /// Ray-crossing test. It counts how often the segment from P to (100000,100000) crosses the
        /// polyline pl, and an odd count means P is inside. It uses x and y of P only.
        /// </summary>
        public static bool func_Verifica_punto_interno_pl(double[] P, VDFeatures22.vdPolyline pl, ref VDFeatures2.AxVDPro VD)
        {
            bool dich = false;
            double[] Pin = new double[3] {P[0], P[1], 0.0 };
            double[] Pout = new double[3] {100000, 100000, 0 };
            // Sets the z of every vertex row in the cast vertex array to 0 before the copy is
            // added to the temporary block.
            double[,] vertici = (double[,])pl.VertexList;
            double[] punto = new double[3];
            for (int i=0;i<pl.GetNumVerticies(); i++)
            {
                vertici[i, 2] = 0.0;
            }
            // The block named "temp" must be erased on every exit path; both the null-result path
            // and the normal path do so.
            VDFeatures22.vdBlock Block_current_temp = VD.ActiveDocument.Blocks.Add("temp", punto);
            Block_current_temp.AddPolyLine(vertici);
            VDFeatures22.vdLine linea = Block_current_temp.AddLine(Pin, Pout);
            // The crossings are taken against the passed polyline pl, not against the copy added
            // to the block.
            double[,] intersezioni =(double[,]) linea.IntersectWith(pl, default(VDFeatures22.VdConstInters));
            if(intersezioni == null) { Block_current_temp.Erase(); return dich; }
            int n_pt = intersezioni.GetLength(0);
            if(n_pt == 0) dich= false;
            // Odd-count check: 3 crossings give floor 1 and half 1.5, so the result is true; 2
            // crossings give 1 and 1, so it is false.
            double t1 = Math.Floor(n_pt / 2.0);
            double t2 = (0.5) * n_pt;
            if(t2 > t1)
            {
                dich = true;
            }
            Block_current_temp.Erase();
   

            return dich;

        }
        /// <summary>
        /// Returns false when two sides between consecutive rows cross at a point that is not an
        /// end of the first side. Missing data, fewer than 4 rows or fewer than 2 columns all
        /// return true. The side from the last row back to row 0 is not checked.
        /// </summary>
        public static bool func_poligono_is_convesso(double[,] Vertex, List<double[]> ListPt)
        {
            if(ListPt == null && Vertex == null) return true;
            double[,] vertex = Vertex;
            if(Vertex == null)
            {
                vertex = get_array_db_from_List_double(ListPt);
            }
            if(vertex == null) return true;
            int n_lati = vertex.GetLength(0);
            if(n_lati <4) return true;
            if(vertex.GetLength(1) <2) return true;
            // Every ordered pair of distinct sides (i-1,i) and (ii-1,ii) is tested, so each pair
            // is checked twice.
            for(int i = 1; i < n_lati;i++)
            {
                double[] A = new double[2] { vertex[i, 0], vertex[i, 1] };
                double[] A1 = new double[2] { vertex[i - 1, 0], vertex[i - 1, 1] };
                for (int ii = 1; ii < n_lati; ii++)
                {
                    if (i != ii)
                    {
                        double[] B = new double[2] { vertex[ii, 0], vertex[ii , 1 ] };
                        double[] B1 = new double[2] { vertex[ii-1, 0], vertex[ii-1, 1] };
                        double[] Pt_in = geomInters(1, A, A1, B, B1);
                        if(Pt_in != null)
                        {
                            double d1 = geomDistance(A, Pt_in);
                            double d2 = geomDistance(A1, Pt_in);
                            // Neighbouring sides always meet at a shared vertex, and there one
                            // distance is 0, so only crossings away from side A's ends return
                            // false.
                            if(d1 != 0 && d2 != 0) return false;
                            
                        }
                        
                       
                      
                    }
                }
            }
            
            return true;
        }
        /// <summary>
        /// Area-based inside test. P is inserted into the outline next to its nearest side, and it
        /// counts as inside when the area does not grow. Fewer than 2 columns or 3 vertices return
        /// false, and so does any side closer than dist_min.
        /// </summary>
        public static bool func_Verifica_punto_interno_poligono(double[] P, double[,] Vertex, double dist_min = 0)
        {
            //principio di valutazione area triangolo chiuso da inserimento punto ed interno del poligono
            bool dich = false;            
            if (Vertex.GetLength(1) < 2) return dich;//numero colonne di 2 almeno
            int n_vertici = Vertex.GetLength(0);
            if (n_vertici < 3) return dich;//numero vertici di 3 almeno
            double[] P1, P2;
            int i = 0;
            double d = 0;
            // The reference area is computed from the original vertices before P is added.
            double area_max = geom_get_Area_poligono_beta(Vertex, null, "");
            List<double[]> ListPt = get_List_db_from_Array(Vertex);
            // If the outline is not closed, a copy of the first point is appended so that the last
            // side is also tested.
            d = geomDistance(ListPt[0],ListPt[n_vertici-1]);
            if(d>0)
               ListPt.Add(ListPt[0]);
            double atest = clFunctionsGen.geom_get_Area_poligono_beta(null, ListPt, "");
            int n_selected = -1;
            double d_selected = -1;
            n_vertici = ListPt.Count;
            for (i = 1; i < n_vertici ; i ++)
            {
                 P1 = ListPt[i];
                 P2 = ListPt[i-1];
                if(P1 == null) return false;
                if(P2 == null) return false;
                if(P1.Length <2) return false;
                if(P2.Length <2 ) return false;
                // Mode 1 returns -1 when the perpendicular foot falls off the side; a foot at a
                // side end still counts.
                d = geomDistance_Pt_fromRetta2Pti_interno(P, P1, P2,1);
                if(d < 0) continue;
                if(d < dist_min) return false;
                if(d_selected == -1 || d < d_selected)
                {
                    n_selected = i;
                    d_selected = d;
                }
            }
            if(n_selected <0) return false;//pt all'esterno del poligono
            // P goes between vertex i-1 and vertex i. Example: a 10x10 square has area 100.
            // P=(5,5) cuts out a 25 triangle, giving 75, so it is inside; P=(5,-5) next to the
            // bottom side adds 25, giving 125, so it is outside.
            ListPt.Insert(n_selected, P);
            double area = geom_get_Area_poligono_beta(null, ListPt, "");
            // No side whose foot falls inside it means n_selected stayed -1, which was rejected
            // just above.
            if(area > area_max) return false; //pt all'esterno del poligono
            return true;
            
        }
        /// <summary>
        /// Sums the areas of the triangles P-V(i-1)-V(i) over consecutive rows and compares the sum
        /// with the polygon area plus 1%. The side from the last row to row 0 counts only if the
        /// array repeats the first vertex at its end.
        /// </summary>
        public static bool func_Verifica_punto_interno_poligono_2(double[] P, double[,] Vertex, double dist_min)
        {
            bool dich = false;
            if (Vertex.GetLength(1) < 2) return dich;//numero colonne di 2 almeno
            int n_vertici = Vertex.GetLength(0);
            if (n_vertici < 3) return dich;//numero vertici di 3 almeno
            double[] P1, P2;
            int i = 0;
            // When the crossing-edge check returns false, the method returns true without testing
            // anything.
            if (!func_poligono_is_convesso(Vertex, null)) return true; //senza verificare almeno per il momento...
            double area_max = geom_get_Area_poligono_beta(Vertex, null, "");
            double dif = 0;
            double d_min = 999;
            // Example with the closed square (0,0),(10,0),(10,10),(0,10),(0,0): P=(5,5) gives four
            // triangles of 25, totalling 100, which is within 101, so P is inside. P=(20,5) gives
            // 25+50+25+100=200, so it is outside.
            for(i=1;i<n_vertici;i++)
            {
                List<double[]> ListPT = new List<double[]>();
                ListPT.Add(P);
                P1 = new double[2] { Vertex[i - 1, 0], Vertex[i - 1, 1] };
                P2 = new double[2] { Vertex[i, 0], Vertex[i, 1] };
                if(geomDistance(P1, P2) == 0) continue;
                ListPT.Add(P1);
                ListPT.Add(P2);
                double a = geom_get_Area_poligono_beta(null, ListPT, "");
                dif = dif + a;
                double d = geomDistance_Pt_fromRetta2Pti(P, P1, P2);
                d_min = Math.Min(d, d_min);

            }
            // The 1% margin absorbs rounding for points on or near the outline.
            if(dif > area_max*1.01 )return dich;
            // d_min starts at 999, so sides whose line lies 999 or more away never tighten it.
            if(d_min< dist_min) return dich;
            return true;
        }
        /// <summary>
        /// Returns 1 or -1 for the side of the line Pstart→Pend on which Pto lies. It returns 0 for
        /// bad input, for points within tolerance of the line, or after an exception, which is
        /// swallowed.
        /// </summary>
        public static int geom_punto_is_a_destra_della_retta(double[] Pstart_retta, double[] Pend_retta, double[] Pto, double tolleranza)
        {
            int dich = 0;
            try
            {
                if (Pstart_retta == null) return 0;
                if (Pend_retta == null) return 0;
                if (Pto == null) return 0;
                if (Pstart_retta.Length < 2) return 0;
                if (Pend_retta.Length < 2) return 0;
                if (Pto.Length < 2) return 0;

                double d = geomDistance_Pt_fromRetta2Pti(Pto, Pstart_retta, Pend_retta);
                if (d < tolleranza) return 0;
                double ang = clFunctionsGen.geomAngle(Pstart_retta, Pend_retta);
                double ang2 = ang + Math.PI / 2;
                // The probe goes from Pto, 2d long, at the line angle plus 90 degrees, so it
                // reaches the line only when the line lies in that direction.
                double[] P1 = clFunctionsGen.geomPolar(Pto, ang2, d * 2.0f);
                // Example: a line from (0,0) to (10,0) with Pto=(5,-3) gives a probe to (5,3) that
                // crosses y=0, so the result is 1; a point below an eastward line is on its
                // right-hand side.
                double[] P_inters = clFunctionsGen.geomInters(3, Pstart_retta, Pend_retta, Pto, P1);
                if (P_inters == null) return -1;
                else return 1;

            }
            catch (System.Exception)
            {
            }
            return dich;
        }

        /// <summary>
        /// Perpendicular distance in x and y from Px to the line through P1 and P2, rounded to 5
        /// decimals. If P1 and P2 coincide it returns the distance to P1. An exception shows a
        /// message box and returns 0.
        /// </summary>
        public static double geomDistance_Pt_fromRetta2Pti(double[] Px, double[] P1, double[] P2)
        {
            double dich = 0;
            double d = 0;
            try
            {
                double[] Pf;
                int all_dim = System.Math.Min(P1.Length, P2.Length);
                if (all_dim < 2 && Px.Length < 2) return 0;
                // Forces a planar distance even when the points carry z.
                all_dim = 2;
                d = clFunctionsGen.geomDistance(P1, P2);
                if (d == 0)
                {
                    dich = geomDistance(Px, P1);
                    return dich;
                }
                else
                {
                    // The foot comes from crossing the line with a 100-unit segment from Px at the
                    // line angle plus 90 degrees.
                    d = clFunctionsGen.geomAngle(P1, P2) + Math.PI / 2;
                    Pf = clFunctionsGen.geomPolar(Px, d, 100);
                    Pf = clFunctionsGen.geomInters(0, Px, Pf, P1, P2);
                    d = 0;
                    for (int i = 0; i < all_dim; i++)
                    {
                        d = d + Math.Pow((Pf[i] - Px[i]), 2);
                    }
                    dich = Math.Sqrt(d);
                    dich = Math.Round(dich, 5);
                    return dich;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Errore in fase di calcolo della distanza punto-retta." +
                "\n errore 451625\n\n" + ex.Message);            
            }
            return 0;
        }
        /// <summary>
        /// Like the distance above, but it returns -1 when the foot of the perpendicular lies
        /// outside the segment P1-P2 or no crossing is found. The result is not rounded.
        /// </summary>
        public static double geomDistance_Pt_fromRetta2Pti_interno(double[] Px, double[] P1, double[] P2, int optvertici)
        {
            //ritorna -1 se le projezioni del punto non interessa  P1-P2
            
            try
            {
               
                double d = 0;
                int all_dim = System.Math.Min(P1.Length, P2.Length);
                if (all_dim < 2 && Px.Length < 2) return -1;
                all_dim = 2;
                d = clFunctionsGen.geomAngle(P1, P2) + Math.PI / 2;
                double[] Pf = clFunctionsGen.geomPolar(Px, d, 100);
                Pf = clFunctionsGen.geomInters(1, Px, Pf, P1, P2);
                if (Pf == null) return -1;
                double d_out = geomDistance(Px, Pf);
                double d_segm = geomDistance(P1, P2);
                double d_seg1 = geomDistance(Pf, P1);
                double d_seg2 = geomDistance(Pf, P2);    
                // Foot farther from either end than the segment length means it lies beyond the
                // other end.
                if (d_seg1 > d_segm) return -1;
                if (d_seg2 > d_segm) return -1;
                // A foot exactly at an end counts with optvertici 1 and returns -1 with optvertici
                // 0; any other optvertici value returns the distance.
                if (d_seg1 == d_segm && optvertici == 1) return d_out;//pto interno diventatop un vertice
                if (d_seg2 == d_segm && optvertici == 1) return d_out;//pto interno diventatop un vertice
                if (d_seg1 == d_segm && optvertici == 0) return -1;//pto interno diventatop un vertice senza consider vertici
                if (d_seg2 == d_segm && optvertici == 0) return -1;//pto interno diventatop un vertice senza consider vertici
                return d_out;

            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Errore in fase di calcolo della distanza punto-retta." +
                "\n errore 451626\n\n" + ex.Message);
            }
            return 0;
        }
        /// <summary>
        /// With 2D points it gives the direction angle in x and y. With 3D points it gives the
        /// slope angle of the segment in radians, rounded to 4 decimals.
        /// </summary>
        public static double geom_pendenza(double[] Pin3D, double[] Pfin3D)
        {
            double dich = 0;
            if (Pin3D == null) return 0;
            if (Pfin3D == null) return 0;
            if (Pfin3D.Length < 2) return 0;
            if (Pin3D.Length < 2) return 0;
            double h = Pfin3D[0] - Pin3D[0];
            double la = Pfin3D[1] - Pin3D[1];
            // For 3D points, h becomes the horizontal length, which is never negative, and la the
            // z rise. Example: (0,0,0)→(3,4,5) gives h=5 and la=5, so the result is
            // atan(1)=0.7854.
            if (Pin3D.Length > 2 && Pfin3D.Length > 2)
            {
                h = Math.Sqrt(h * h + la * la);
                la = Pfin3D[2] - Pin3D[2];
            }
            dich = Math.Atan(Math.Abs(la / h));
            if (h == 0 && la > 0) dich = Math.PI / 2;
            if (h == 0 && la < 0) dich = 3 * Math.PI / 2;
            if (h > 0 && la == 0) dich = 0;
            if (h < 0 && la == 0) dich = Math.PI;
            if (h > 0 && la < 0) dich = -1 * dich;
            if (h < 0 && la < 0) dich = Math.PI + dich;
            if (h < 0 && la > 0) dich = Math.PI - dich;
            int n_dec = 4;
            dich = Math.Round(dich, n_dec);

            return dich;

        }
        /// <summary>
        /// Direction of Pin2D→Pfin2D in radians, in the range (-π/2, 3π/2], from x and y;
        /// coincident points return 0.
        /// </summary>
        public static double geomAngle(double[] Pin2D, double[] Pfin2D)
        {
            double dich = 0;
            if (Pin2D == null) return 0;
            if (Pfin2D == null) return 0;
            if (Pfin2D.Length < 2) return 0;
            if (Pin2D.Length < 2) return 0;
            if (clFunctionsGen.geomDistance(Pin2D, Pfin2D) == 0) return 0;
            double h = Pfin2D[0] - Pin2D[0];
            double la = Pfin2D[1] - Pin2D[1];
            // Starts from the first-quadrant angle of the absolute ratio, and the branches below
            // move it into the right quadrant. Example: (0,0)→(-1,-1) gives π/4, then π+π/4=5π/4.
            dich = Math.Atan(Math.Abs(la / h));
            // When h is 0 the ratio is infinite; these branches replace the result with exact
            // values.
            if (h == 0 && la > 0) dich = Math.PI / 2;
            if (h == 0 && la < 0) dich = 3 * Math.PI / 2;
            if (h > 0 && la == 0) dich = 0;
            if (h < 0 && la == 0) dich = Math.PI;
            if (h > 0 && la < 0) dich = -1 * dich;
            if (h < 0 && la < 0) dich = Math.PI + dich;
            if (h < 0 && la > 0) dich = Math.PI - dich;
            return dich;

        }
        /// <summary>
        /// Elevation angle of a 3D segment above the horizontal plane, rounded to 4 decimals. If
        /// either point lacks z it falls back to the planar direction.
        /// </summary>
        public static double geomAngle3D(double[] Pin3D, double[] Pfin3D)
        {
            double dich = 0;
            if (Pin3D == null) return 0;
            if (Pfin3D == null) return 0;
            if (Pfin3D.Length < 3) return geomAngle(Pin3D, Pfin3D);
            if (Pin3D.Length < 3) return geomAngle(Pin3D, Pfin3D);
            if (clFunctionsGen.geomDistance(Pin3D, Pfin3D) == 0) return 0;
            double[] P1 = new double[2] { Pin3D[0], Pin3D[1] };
            // h is the horizontal distance, so it is never negative and the h<0 branches below
            // never apply. Example: (0,0,0)→(4,0,-3) gives -atan(0.75)=-0.6435.
            double h = geomDistance(P1, new double[2] { Pfin3D[0], Pfin3D[1] });
            // A purely vertical segment returns π when going up and -π otherwise.
            if(h == 0)
            {
                if (Pfin3D[2] > Pin3D[2]) return Math.PI;
                else return -Math.PI;
            }
            double la = Pfin3D[2] - Pin3D[2];
            dich = Math.Atan(Math.Abs(la / h));
            if (h == 0 && la > 0) dich = Math.PI / 2;
            if (h == 0 && la < 0) dich = 3 * Math.PI / 2;
            if (h > 0 && la == 0) dich = 0;
            if (h < 0 && la == 0) dich = Math.PI;
            if (h > 0 && la < 0) dich = -1 * dich;
            if (h < 0 && la < 0) dich = Math.PI + dich;
            if (h < 0 && la > 0) dich = Math.PI - dich;
            int n_dec = 4;
            dich = Math.Round(dich, n_dec);

            return dich;

        }
        /// <summary>
        /// Triangle area as base times height over 2. Each side is tried in turn as the base, and a
        /// side is used only when the foot of the opposite vertex falls on it within 1% of its
        /// length. It returns 0 for null, short or degenerate input, or when no side is accepted.
        /// </summary>
        public static double geom_get_area_triangolo(double[] P1, double[] P2, double[] P3)
        {
            if (P1 == null) return 0;
            if (P2 == null) return 0;
            if (P3 == null) return 0;
            if (P1.Length < 2) return 0;
            if (P2.Length < 2) return 0;
            if (P2.Length < 2) return 0;
            double d1 = geomDistance(P1, P2);
            if (d1 == 0) return 0;
            double d2 = geomDistance(P1, P3);
            if (d2 == 0) return 0;
            double d3 = geomDistance(P2, P3);
            if (d3 == 0) return 0;
            double Area = 0;
            //verifica triangolo allungato
            double ang = clFunctionsGen.geomAngle(P1, P2);
            // Example: (0,0),(4,0),(1,3) give the foot (1,0) on side P1-P2; 1+3 equals the length
            // 4, so the area is 4*3/2=6.
            double[] Ptest = clFunctionsGen.geomPolar(P3, ang + Math.PI / 2, 1000);
            double[] Pint = clFunctionsGen.geomInters(0, P1, P2, P3, Ptest);
            if (Pint == null) return 0;
            double altezza = clFunctionsGen.geomDistance(P3, Pint);
            double d_segm = clFunctionsGen.geomDistance(Pint, P1) + clFunctionsGen.geomDistance(Pint, P2);
            if (Math.Abs(d_segm - d1) < d1 / 100)
            {
                Area = d1 * altezza / 2;
                return Area;
            }

            ang = clFunctionsGen.geomAngle(P1, P3);
            Ptest = clFunctionsGen.geomPolar(P2, ang + Math.PI / 2, 1000);
            Pint = clFunctionsGen.geomInters(0, P1, P3, P2, Ptest);
            if (Pint == null) return 0;
            altezza = clFunctionsGen.geomDistance(P2, Pint);
            d_segm = clFunctionsGen.geomDistance(Pint, P1) + clFunctionsGen.geomDistance(Pint, P3);
            if (Math.Abs(d_segm - d2) < d2 / 100)
            {
                Area = d2 * altezza / 2;
                return Area;
            }

            ang = clFunctionsGen.geomAngle(P2, P3);
            Ptest = clFunctionsGen.geomPolar(P1, ang + Math.PI / 2, 1000);
            Pint = clFunctionsGen.geomInters(0, P2, P3, P1, Ptest);
            if (Pint == null) return 0;
            altezza = clFunctionsGen.geomDistance(P1, Pint);
            d_segm = clFunctionsGen.geomDistance(Pint, P2) + clFunctionsGen.geomDistance(Pint, P3);
            if (Math.Abs(d_segm - d3) < d3 / 100)
            {
                Area = d3 * altezza / 2;
                return Area;
            }
            return Area;
           
        }
        /// <summary>
        /// Collects x and y into a new list, array rows first and then valid list entries, and
        /// passes it to the shoelace formula. Fewer than 2 rows in the supplied source returns 0.
        /// </summary>
        public static double geom_get_Area_poligono_beta(double[,] VertexArray, List<double[]> ListVertex, string extra_data = "")
        {   //solotanto ricrea l'elenco dei pto della progil. Per area vedi progil
            double area = 0;
            if (ListVertex == null && VertexArray == null) return area;
            if (ListVertex == null && VertexArray !=null)
            {
                if (VertexArray.GetLength(0) < 2) return area;
                if (VertexArray.GetLength(1) < 2) return area;
            }
            if (VertexArray == null && ListVertex !=null)
                if (ListVertex.Count < 2) return area;
            List<double[]> Listpt = new List<double[]>();
            int i = 0;
            if (VertexArray != null )
            {
                for (i = 0; i < VertexArray.GetLength(0); i++)
                {
                    Listpt.Add(new double[2] { VertexArray[i, 0], VertexArray[i, 1] });
                }
            }
            // List entries that are null or have fewer than 2 values are skipped, not rejected.
            if (ListVertex != null )
            {
                foreach (double[] PT in ListVertex)
                {
                    if (PT == null) continue;
                    if (PT.Length < 2) continue;
                    Listpt.Add(new double[2] { PT[0], PT[1] });
                }
            }


        

            // The list is a fresh copy, so the closing-point removal in the shoelace method never
            // changes the caller's data.
            area = geom_geat_area_showlace_formula(Listpt);
            // utilizziamo shoelace algorithm
            return area;
        }
        /// <summary>
        /// Absolute polygon area by the shoelace formula. Null input, fewer than 3 points, or any
        /// null or short point returns 0.
        /// </summary>
        public static double geom_geat_area_showlace_formula(List<double[]> ListPt)
        {   //può capitare che il segmento tra ila prima e l'ultimo punto siano collineari e quindi l'area calcolata sia sballata 
            // di solito quando il poligono è delineato in senso contrario ripasso Pt1 e quindi uso subito il 2 e 3.
            double area = 0;
            if (ListPt == null) return 0;
            if (ListPt.Count < 3) return 0;
            int n_rows = ListPt.Count;
            for (int i = 0; i < n_rows; i++)
            {
                if (ListPt[i] == null) return 0;
                if (ListPt[i].Length < 2) return 0;
            }
            // A closing point equal to the first is removed from the passed list itself before
            // summing, so that side is not counted twice.
            int si=n_rows-1;
            double d = clFunctionsGen.geomDistance(ListPt[0], ListPt[si]);
            if (d == 0)
            {
                ListPt.RemoveAt(si);
                si--;
                n_rows--;
            }
            double Apt;
            // Each term pairs the previous point with the current one, starting from the last
            // point. Example: for the square (0,0),(10,0),(10,10),(0,10) the terms are 0, 0, -200
            // and 0, so the area is |-200/2|=100.
            for (int i2 = 0; i2 < n_rows; i2++)
            {
                Apt = (ListPt[si][0] + ListPt[i2][0] )*(ListPt[si][1] - ListPt[i2][1]);
                area = area + Apt;
                si = i2;
            }
            // The absolute value makes the result the same for clockwise and counter-clockwise
            // order.
            area = Math.Abs(area / 2);
            return area;
        }
    }
}
