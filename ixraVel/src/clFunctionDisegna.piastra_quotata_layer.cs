/*
 * Builds a CAD block holding a plate's 2D front view with dimensions, plus small helpers for
 * layers, zoom and text-style fonts on the same VDPro control. The block method rebuilds the named
 * block from nothing. It draws the outline from the plate's vertices, or from its b×h rectangle
 * when those give no area, and can cut a rounded pin notch into one edge. It then adds holes, the
 * pin, welds and several kinds of dimensions, all in the chosen dimension style. It also writes
 * into the plate object: the fallback vertices, a raised perno_dist, and each drilling group's
 * count of holes lying inside the outline. The layer helper assigns pen colours by model or layer
 * name, and layer_imposta uses it before activating a layer; the font helpers report failures in a
 * message box instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionDisegna
    {
        /// <param name="distQ">distanza quotatura in valore assoluto; se ==0 usare 50</param>
        /// <param name="verso_orario">se orario>0; se asntiorario <=0</param>
        public static VDProLib5.vdBlock disegna_piastra_2D_quotata_blk(clPiastra piastra, string blkname, double[] Pins, string DimStyleName, double distQ, int verso_orario, int opt_quota_foro, int nquotaforo, int opt_quota_perim, int quota_angoli, int n_lato_q_long, int n_lat_q_trasv, string layer_quote, ref AxVDProLib5.AxVDPro VD)
        {
            // Without a plate or a vertex array, nothing is drawn and null is returned.
            if (piastra == null) return null;
            if (piastra.VertexList == null) return null;

            int i;

            // Only the empty string falls back to the plate's own quoted-front block name.
            if (blkname == "") blkname = piastra.blk2D_name_front_quotata;
            VDProLib5.vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            // Removing the block first makes every call redraw its content from nothing, so
            // repeated calls don't stack entities in the same block.
            if (blk != null) VD.ActiveDocument.Blocks.RemoveItem(blk); //rimuove il blocco se esiste già gli altri dati rimangono
            blk = VD.ActiveDocument.Blocks.Add(blkname, (object)Pins);
            VDProLib5.vdPolyline pln;
            VDProLib5.vdDimension dimsn;
            VDProLib5.vdCircle cir;
            double[] pt = new double[2];

            // imposta stile quotatura ###

            if (VD.ActiveDocument.DimStyles.Count < 1) return null;
            double a, b;

            // prende stile di default
            VDProLib5.vdDimstyle dimst = VD.ActiveDocument.DimStyles[0];
            // A named style replaces the default only when the lookup finds it; a failed lookup is
            // caught on the next line and falls back to style 0.
            if (DimStyleName != "" && DimStyleName != null) dimst = (VDProLib5.vdDimstyle)VD.ActiveDocument.DimStyles.FindName(DimStyleName);
            if (dimst == null) dimst = VD.ActiveDocument.DimStyles[0];

            // Zero or negative spacing becomes 50. Every dimension offset below is distQ, a
            // multiple of it or a fraction of it.
            if (distQ <= 0) distQ = 50;
            double[] p01;

            double[] p02;

            double[] p01t;
            double[] p1;

            pt[0] = 0; pt[1] = 0;

            // With disegna_da_vertici at 0, the vertex list is replaced by a single zero point, so
            // the polyline below has no area and the rectangle fallback runs.
            if (piastra.disegna_da_vertici == 0) piastra.VertexList = new double[1, 3];
            double[,] VertexList = (double[,])piastra.VertexList;

            pln = blk.AddPolyLine(VertexList);
            // A zero-area outline gets the rectangle corners appended. pt starts at (0,0) and
            // becomes (b,0), (b,h), (0,h) and (0,0), so a single origin vertex turns into a closed
            // b×h rectangle.
            if (pln.Area == 0)
            {
                pt[0] = piastra.b;
                pln.AppendVertex(pt);
                pt[1] = piastra.h;
                pln.AppendVertex(pt);
                pt[0] = 0;
                pln.AppendVertex(pt);
                pt[1] = 0;
                pln.AppendVertex(pt);
                // The rectangle is written back, so later reads of piastra.VertexList see these
                // corners: the hole distance call and the edge-range checks at the end.
                piastra.VertexList = (double[,])pln.VertexList;
            }

            pln.LayerName = piastra.layername;

            double[] p0 = new double[2];
            double[] punto1 = new double[0];
            double[,] vertices = (double[,])pln.VertexList;
            double[] pa = null;
            double[] pb = null;
            // A positive pin diameter places a pin hole next to edge perno_lato, the edge from
            // that vertex to the next one.
            if (piastra.perno_d0 > 0)
            {
                // An out-of-range edge index skips the whole notch construction. p0 then stays at
                // the origin and pa and pb stay null, so the pin is drawn at the origin and
                // dimensioned to the axes.
                if (piastra.perno_lato < vertices.GetLength(0))
                {
                    p01 = (double[])pln.GetVertexAt((short)piastra.perno_lato);

                    // The last vertex index wraps to vertex 0, so the closing edge can carry the
                    // pin too.
                    if (piastra.perno_lato == piastra.VertexList.GetLength(0) - 1) p02 = (double[])pln.GetVertexAt(0);
                    else p02 = (double[])pln.GetVertexAt((short)(piastra.perno_lato + 1));

                    pa = new double[2] { p01[0], p01[1] };
                    pb = new double[2] { p02[0], p02[1] };

                    double angl = clFunctionsGen.geomAngle(p01, p02);
                    double[] pm = clFunctionsGen.geomMidPoint(p01, p02);
                    // d0 holds perno_dist as read here, before the clamp below can raise it.
                    // delta1min is perno_dist_min plus the pin radius; for example, d0 20 and
                    // perno_dist_min 15 give 25.
                    double d0 = piastra.perno_dist + 0 * piastra.perno_d0 / 2;
                    double delta1min = piastra.perno_dist_min + piastra.perno_d0 / 2;
                    if (piastra.perno_rounded == 0)
                    {
                        // On a square-edged plate, the pin centre is pushed out to at least
                        // delta1min. With the numbers above, a perno_dist of 18 becomes 25, and
                        // that value stays in the plate object.
                        if (piastra.perno_dist < delta1min) piastra.perno_dist = delta1min;
                    }

                    // The pin centre lies on the perpendicular through the edge midpoint, at
                    // perno_dist from it, on the side given by angl - PI/2.
                    p0 = clFunctionsGen.geomPolar(pm, angl - PI / 2, piastra.perno_dist);
                    double d1 = clFunctionsGen.geomDistance(p0, p02);
                    // Each arccos ratio needs its numerator no larger than d1, the distance from
                    // the centre to the edge end; otherwise Math.Acos returns NaN, and so would
                    // every point derived from it.
                    double beta = Math.Acos(d0 / d1);
                    beta = beta + Math.Acos(delta1min / d1);
                    // p1 is on the circle of radius delta1min around p0, turned from the edge
                    // normal towards p02. p2 below is the matching point turned towards p01 by
                    // betaa.
                    p1 = clFunctionsGen.geomPolar(p0, angl + PI / 2 - beta, delta1min);

                    // d1 e' quella del perno dopo
                    double d2 = clFunctionsGen.geomDistance(p0, p01);
                    double betaa = Math.Acos(d0 / d2) + Math.Acos(delta1min / d2);
                    double[] p2 = clFunctionsGen.geomPolar(p0, angl + PI / 2 + betaa, delta1min);
                    // Only the rounded variant inserts the two arc ends into the outline;
                    // otherwise p1 and p2 serve only for the bulge computation.
                    if (piastra.perno_rounded != 0)
                    {
                        pln.InsertVertex(piastra.perno_lato, p2);
                        pln.InsertVertex(piastra.perno_lato + 1, p1);
                    }

                    vertices = (double[,])pln.VertexList;
                    // One bulge entry per vertex of the grown list. Entries left at 0 mean
                    // straight segments in the usual polyline bulge convention.
                    punto1 = new double[vertices.GetLength(0)];

                    double dd = clFunctionsGen.geomDistance(p2, p1);

                    double gamma1 = clFunctionsGen.geomAngle(p0, p2);
                    // Both angles are brought into 0..2PI; the sweep runs anticlockwise from p2 to
                    // p1, brought into 0..2PI again when the arc crosses the 0 angle.
                    if (gamma1 < 0) gamma1 = 2 * PI + gamma1;
                    double gamma2 = clFunctionsGen.geomAngle(p0, p1);
                    if (gamma2 < 0) gamma2 = 2 * PI + gamma2;
                    gamma1 = gamma2 - gamma1;
                    // For example, angles of 5.5 rad at p2 and 0.8 rad at p1 give -4.7, which is
                    // lifted to about 1.58 rad of sweep.
                    if (gamma1 < 0) gamma1 = 2 * PI + gamma1;

                    // The bulge is the tangent of a quarter of the sweep. A sweep of PI gives 1, a
                    // half circle; 1.58 rad gives about 0.42.
                    b = Math.Tan(gamma1 / 4); // questo è il parametro di accentuazione dell'arco

                    // The bulge goes to index perno_lato+1 of the grown vertex list; every other
                    // entry stays 0.
                    punto1[piastra.perno_lato + 1] = b;
                }
            }

            // This second polyline, closed and carrying the bulges, is the outline used by every
            // test and dimension below. The first one stays in the block as drawn.
            pln = blk.AddPolyLine(vertices); // copia del poligono esistente

            // Bulges are applied only in the rounded variant; otherwise the copy keeps straight
            // edges.
            if (piastra.perno_rounded != 0) pln.BulgeList = punto1;

            pln.Flag = VDProLib5.VdConstPlineFlag.vdPLineFlag_Closed;
            pln.LayerName = piastra.layername;
            // Appending a copy of vertex 0 makes the last two vertices coincide. The edge loops
            // below therefore meet a zero-length closing edge and drop it through their
            // length-below-10 tests.
            pln.AppendVertex((double[])pln.GetVertexAt(0));  // lo chiude

            // alfa is the direction of the first edge. alfa1 is the direction from the appended
            // copy of vertex 0 back to the last real vertex.
            p01 = (double[])pln.GetVertexAt(0);
            p02 = (double[])pln.GetVertexAt(1);
            double alfa = clFunctionsGen.geomAngle(p01, p02);

            int numero_vertici = pln.GetNumVerticies();

            p01 = (double[])pln.GetVertexAt((short)(numero_vertici - 1));
            p02 = (double[])pln.GetVertexAt((short)(numero_vertici - 2));
            double alfa1 = clFunctionsGen.geomAngle(p01, p02);

            double d_foro = 0;
            foreach (clForatura pp in piastra.Forature)
            {
                pp.numero_fori = 0;
                int ntoq = 0;
                // nftoq stays -1, meaning no diameter dimension, unless opt_quota_foro is positive
                // or nquotaforo is a valid hole index.
                int nftoq = -1;
                if (opt_quota_foro > 0)
                    nftoq = 0;
                // A valid nquotaforo enables the dimension even when opt_quota_foro is not
                // positive. Only its sign matters afterwards, because the dimension always goes on
                // the group's first accepted hole.
                if (nquotaforo >= 0 && nquotaforo >= 0 && nquotaforo < pp.Fori.Count)
                    nftoq = nquotaforo;
                foreach (clForo fo in pp.Fori)
                {
                    // The play term is multiplied by 0, so the drawn diameter is exactly fo.d.
                    d_foro = fo.d - 0 * pp.gioco;
                    double[] pfore = new double[3] { fo.Pin[0], fo.Pin[1], 0 };
                    // A trial circle is drawn first so it can be tested against the outline. A
                    // circle whose centre is outside, or which crosses the outline, stays as drawn
                    // and is not counted.
                    cir = blk.AddCircle(pfore, d_foro / 2);
                    if (clFunctionsGen.func_Verifica_punto_interno_pl(pfore, pln, ref VD))
                    {
                        // A null intersection result is taken as no crossing between circle and
                        // outline. Only such holes increase numero_fori, which is reset to 0 for
                        // each group on every call.
                        if (VD.Utility.IntersectWith((VDProLib5.vdFigure)cir, (VDProLib5.vdFigure)pln, VDProLib5.VdConstInters.vdIntMODE_ON_BOTH_OPERANDS, 0) == null)
                        {
                            pp.numero_fori++;
                            double[] pc = clFunctionsGen.geom_distanza_Pto_pl(pfore, piastra.VertexList, d_foro / 2);

                            double d00 = pc[3];
                            // The trial circle is erased, and it is redrawn on the plate layer
                            // only when disegna_fori is positive. Otherwise accepted holes are
                            // counted but not drawn.
                            cir.Erase();
                            if (piastra.disegna_fori > 0)
                            {
                                cir = blk.AddCircle(pfore, d_foro / 2);
                                cir.LayerName = piastra.layername;
                                if (ntoq == 0 && nftoq >= 0)
                                {
                                    // The diameter dimension spans the points at 45° and 225° on
                                    // the hole. For d 22 centred at (100,50), these are about
                                    // (107.78,57.78) and (92.22,42.22).
                                    p02 = clFunctionsGen.geomPolar(pfore, PI / 4, fo.d / 2);
                                    p01 = clFunctionsGen.geomPolar(pfore, 5 * PI / 4, fo.d / 2);

                                    dimsn = blk.AddDimDiameter(p01, p02);
                                    // Every dimension in this method goes on Layer_quote and takes
                                    // the chosen style's name.
                                    dimsn.LayerName = Layer_quote;
                                    dimsn.StyleName = dimst.StyleName;
                                }
                            }
                            // ntoq counts the accepted holes of the group, so only the first
                            // accepted one can receive the diameter dimension.
                            ntoq++;
                        }
                    }
                }
            }

            {
                if (piastra.perno_d0 > 0)
                {
                    cir = blk.AddCircle(p0, piastra.perno_d0 / 2);
                    cir.LayerName = piastra.layername;

                    // Pin dimensions need opt_quota_foro equal to 1, stricter than the positive
                    // test used for holes.
                    if (opt_quota_foro == 1)
                    {
                        p02 = clFunctionsGen.geomPolar(p0, PI / 4, piastra.perno_d0 / 2);
                        disegna_quota_diametro(ref blk, p0, piastra.perno_d0, 0, 5 * PI / 6, PI, dimst.TextHeight, "", "");

                        if (pa != null && pb != null)
                        {
                            // quote piano di taglio
                            double angle23 = clFunctionsGen.geomAngle(pa, pb);
                            // The foot of the perpendicular from the pin centre is found by
                            // intersecting the edge pa–pb with a 100-long segment drawn from p0
                            // along the edge normal.
                            p02 = clFunctionsGen.geomPolar(p0, angle23 + PI / 2, 100);
                            p01t = clFunctionsGen.geomInters(0, pa, pb, p0, p02);
                            // va controllato che esista
                            if (p01t != null)
                            {
                                // Two aligned dimensions are added, both offset by twice the pin
                                // diameter: pin centre to edge, and edge start pa to the foot
                                // point.
                                dimsn = blk.AddDimAligned(p0, p01t, clFunctionsGen.geomPolar(p0, angle23, 2 * piastra.perno_d0));
                                dimsn.LayerName = Layer_quote;
                                dimsn.StyleName = dimst.StyleName;
                                dimsn = blk.AddDimAligned(pa, p01t, clFunctionsGen.geomPolar(p01t, angle23 + PI / 2, 2 * piastra.perno_d0));
                                dimsn.LayerName = Layer_quote;
                                dimsn.StyleName = dimst.StyleName;
                            }

                            p02 = clFunctionsGen.geomPolar(p0, PI / 4, piastra.perno_d0 / 2);
                        }
                        else
                        {
                            p01 = new double[2] { p0[0], 0 };
                            pt = new double[2] { p01[0] + 20, p01[1] };
                            dimsn = blk.AddDimAligned(p0, p01, pt);
                            dimsn.LayerName = Layer_quote;
                            dimsn.StyleName = dimst.StyleName;

                            p02 = new double[2] { 0, p0[1] };
                            pt = new double[2] { p02[0], p02[1] + 20 };
                            dimsn = blk.AddDimAligned(p0, p02, pt);
                            dimsn.LayerName = Layer_quote;
                            dimsn.StyleName = dimst.StyleName;
                        }
                    }
                }

                // Each weld that exists and has a non-zero total length is drawn with its list
                // index; null entries are skipped without shifting the indices.
                if (piastra.disegna_saldatura_2D && piastra.Saldature != null)
                {
                    for (i = 0; i < piastra.Saldature.Count; i++)
                    {
                        clSaldatura sl = piastra.Saldature[i];
                        if (sl != null && sl.Ltot != 0)
                            disegna_cordone_saldatura_2D(ref sl, i, ref blk, true, false, ref VD);
                    }
                }

                // Mode 0 puts an aligned dimension on every edge of the outline, including the
                // closing pair, which is zero-length and so skipped.
                if (opt_quota_perim == 0)
                {
                    double np = pln.GetNumVerticies();

                    p02 = null;
                    for (i = 0; i < np; i++)
                    {
                        p01 = (double[])pln.GetVertexAt((short)i);
                        p1 = new double[2];
                        if (i < np - 1) p1 = (double[])pln.GetVertexAt((short)(i + 1));
                        else p1 = (double[])pln.GetVertexAt(0);
                        a = clFunctionsGen.geomDistance(p01, p1);
                        if (a < 10) // salta i vertici troppo vicini
                        {
                            p01 = (double[])pln.GetVertexAt((short)i);
                            continue;
                        }

                        // The dimension side is the edge direction turned by verso_orario times a
                        // quarter turn; 1 and -1 put the dimensions on opposite sides.
                        a = clFunctionsGen.geomAngle(p01, p1) + verso_orario * PI / 2;

                        double distq = distQ;
                        // The two edges that get hole chains at distQ have their overall dimension
                        // moved to twice distQ, so the two rows don't overlap; with distQ 50 that
                        // is 100.
                        if (i == n_lat_q_trasv || i == n_lato_q_long) distq = 2 * distQ;
                        double[] p2 = clFunctionsGen.geomMidPoint(p01, p1);
                        double[] pt0 = clFunctionsGen.geomPolar(p01, a, distq);
                        // pt1 estimates where this dimension's text sits: the edge midpoint pushed
                        // out by distq plus half the text height plus the text gap.
                        double[] pt1 = clFunctionsGen.geomPolar(p2, a, distq + dimst.TextHeight / 2 + dimst.TextDist);
                        if (p02 != null)
                        {
                            double d0 = clFunctionsGen.geomDistance(p02, pt1);
                            // When the previous text position is closer than two text heights, the
                            // dimension line moves out by two text heights. For example, with
                            // TextHeight 2.5, texts 4 apart push a line at 50 out to 55.
                            if (d0 < 2 * dimst.TextHeight) pt0 = clFunctionsGen.geomPolar(pt0, a, 2 * dimst.TextHeight);
                        }
                        dimsn = blk.AddDimAligned(p01, p1, pt0);
                        dimsn.LayerName = Layer_quote;
                        dimsn.StyleName = dimst.StyleName;
                        p01 = (double[])pln.GetVertexAt((short)i);
                        // Only the text position of the last drawn edge is kept, so the overlap
                        // check compares each edge with its nearest drawn predecessor only.
                        p02 = new double[2] { pt1[0], pt1[1] };
                    }// vertici
                }

                // Mode 1 dimensions only the horizontal extent of sloped edges, and places it
                // against the bounding box instead of along the edge.
                if (opt_quota_perim == 1)
                {
                    int np2 = pln.GetNumVerticies();
                    double[] pM = (double[])pln.GetVertexAt(0);
                    // pI[1] and pI[3] are used as the lower and upper y of the outline's bounding
                    // box.
                    double[] pI = (double[])pln.GetBoundingBox();
                    for (i = 0; i < np2; i++)
                    {
                        p01 = (double[])pln.GetVertexAt((short)i);
                        // At i 0 the edge runs from the last vertex, the appended copy of vertex
                        // 0, to vertex 0. It has zero length and is skipped.
                        if (i == 0)
                        {
                            pM = (double[])pln.GetVertexAt((short)(np2 - 1));
                            p01 = (double[])pln.GetVertexAt(0);
                        }
                        a = clFunctionsGen.geomDistance(pM, p01);
                        if (a < 10) // salta i vertici troppo vicini
                        {
                            pM = (double[])pln.GetVertexAt((short)i);
                            continue;
                        }

                        a = clFunctionsGen.geomAngle(pM, p01) - PI / 2;

                        // A probe 10 units off the edge midpoint tests the side. If the probe is
                        // outside the outline, a is turned half a round so it points inwards.
                        double[] pmro = clFunctionsGen.geomPolar(clFunctionsGen.geomMidPoint(pM, p01), a, 10);
                        bool bint = clFunctionsGen.func_Verifica_punto_interno_poligono(pmro, (double[,])pln.VertexList);
                        if (!bint) a = a + PI;

                        double angle = 0;
                        // Horizontal and vertical edges get nothing in this mode; only edges that
                        // change in both x and y are dimensioned.
                        if (p01[1] != pM[1])
                        {
                            if (p01[0] != pM[0])
                            {
                                p0 = new double[2] { pM[0], pI[3] + 2 * distQ };
                                angle = 0;
                                p01t = new double[2] { pM[0], pI[3] };
                                p1 = new double[2] { p01[0], pI[3] };

                                // The lower placement uses pI[1] for the measured points and sits
                                // 4·distQ below the top of the box. It is chosen when the probe
                                // fell inside, or when the edge descends.
                                if (bint || (!bint && p01[1] < pM[1]))
                                {
                                    p0 = new double[2] { pM[0], pI[3] - 4 * distQ };
                                    angle = 0;
                                    p01t = new double[2] { pM[0], pI[1] };
                                    p1 = new double[2] { p01[0], pI[1] };
                                }

                                dimsn = blk.AddDimRotated(p01t, p1, p0, angle);
                                dimsn.LayerName = Layer_quote;
                                dimsn.StyleName = dimst.StyleName;

                            }
                            if (i == n_lat_q_trasv || i == n_lato_q_long) p0 = clFunctionsGen.geomPolar(pM, a, 2 * distQ);
                        }
                        pM = (double[])pln.GetVertexAt((short)i);
                    }// vertici
                }

                if (quota_angoli != 0)
                {
                    double numt = pln.GetNumVerticies();
                    // Corners are visited at vertices 1 onward, each with its neighbours. For the
                    // final index the next neighbour is vertex 0, which coincides with the
                    // appended copy, so that corner drops out through the length test.
                    for (i = 1; i < numt; i++)
                    {
                        p01 = (double[])pln.GetVertexAt((short)(i - 1));
                        p02 = (double[])pln.GetVertexAt((short)i);
                        p1 = (double[])pln.GetVertexAt(0);
                        if (i < numt - 1) p1 = (double[])pln.GetVertexAt((short)(i + 1));
                        a = clFunctionsGen.geomDistance(p01, p02);
                        if (a < 10) continue;
                        a = Math.Min(a, clFunctionsGen.geomDistance(p1, p02));
                        if (a < 10) continue;

                        double alpha = clFunctionsGen.geomAngle(p02, p01) - clFunctionsGen.geomAngle(p02, p1);
                        // Corners within about 3° of a multiple of 90°, where sine or cosine falls
                        // below 0.05, are skipped. This leaves square corners and straight runs
                        // without angle dimensions.
                        if (Math.Abs(Math.Cos(alpha)) < 0.05 || Math.Abs(Math.Sin(alpha)) < 0.05) continue;
                        a = Math.Min(50, a);  // accorcia a meno che non sia maggiore di 50 le quote angoli
                        alpha = clFunctionsGen.geomAngle(p02, p01);
                        p01t = clFunctionsGen.geomPolar(p02, alpha, a);
                        alpha = clFunctionsGen.geomAngle(p02, p1);
                        p1 = clFunctionsGen.geomPolar(p02, alpha, a);
                        double[] p_arco = clFunctionsGen.geomMidPoint(p01t, p1);
                        alpha = clFunctionsGen.geomAngle(p02, p_arco);
                        // The arc point lies towards the middle between the two leg ends, at the
                        // smaller of distQ and 0.8 times the leg. For example, edges of 30 and 80
                        // give legs of 30 and an arc at 24.
                        p_arco = clFunctionsGen.geomPolar(p02, alpha, Math.Min(distQ, 0.8 * a));
                        dimsn = blk.AddDimAngular(p02, p01t, p1, p_arco);
                        dimsn.LayerName = Layer_quote;
                        dimsn.StyleName = dimst.StyleName;
                    }
                }

                // quota per n_lat_q_trasv
                if (n_lat_q_trasv >= 0 && n_lat_q_trasv < piastra.VertexList.GetLength(0) - 1 && piastra.Forature.Count > 0)
                {
                    // This edge gets a chain of aligned dimensions from p01, through each hole's
                    // projection onto the edge, and back from p02, built separately for each
                    // drilling group.
                    p01 = (double[])pln.GetVertexAt((short)n_lat_q_trasv);
                    p02 = (double[])pln.GetVertexAt((short)(n_lat_q_trasv + 1));
                    double angle12 = clFunctionsGen.geomAngle(p01, p02);

                    foreach (clForatura pp in piastra.Forature)
                    {
                        List<double[]> lst = new List<double[]>();

                        foreach (clForo fo in pp.Fori)
                        {
                            // Each hole centre is projected onto the edge line by intersecting the
                            // edge with a 100-long segment along the edge normal. A null result
                            // drops that hole.
                            double[] p0f = clFunctionsGen.geomPolar(fo.Pin, angle12 + PI / 2, 100);
                            p0f = clFunctionsGen.geomInters(0, fo.Pin, p0f, p01, p02);
                            if (p0f == null) continue;
                            // Projections within 5 units of either edge end, or of a projection
                            // already kept, are dropped. A row of holes perpendicular to the edge
                            // therefore yields one chain point.
                            if (clFunctionsGen.geomDistance(p0f, p01) < 5) continue;
                            if (clFunctionsGen.geomDistance(p0f, p02) < 5) continue;
                            int b_salta = 0;
                            foreach (double[] pc in lst)
                            {
                                if (clFunctionsGen.geomDistance(p0f, pc) < 5)
                                {
                                    b_salta = 1;
                                    break;
                                }
                            }
                            if (b_salta != 0) continue;
                            a = clFunctionsGen.geomDistance(p01, p0f);

                            // The third element stores the distance from p01, and the sort on
                            // index 2 orders the chain along the edge.
                            lst.Add(new double[3] { p0f[0], p0f[1], a });
                        }
                        clFunctionsGen.List_array_db_Sort(lst, 2);
                        b = 1;
                        // The chain sits on the side given by the sign of verso_orario: 1 for
                        // positive values, -1 otherwise.
                        if (verso_orario <= 0) b = -1;
                        double[] pq1 = new double[2] { p01[0], p01[1] };
                        double[] pq2 = new double[2] { p02[0], p02[1] };
                        pt = new double[2] { 0, 0 };
                        // Each dimension runs from the previous chain point to the next
                        // projection, so the segments add up along the edge from p01.
                        foreach (double[] pc in lst)
                        {
                            pt = clFunctionsGen.geomPolar(pq1, angle12 + b * Math.PI / 2, distQ);
                            pq2 = new double[2] { pc[0], pc[1] };
                            dimsn = blk.AddDimAligned(pq1, pq2, pt);
                            dimsn.LayerName = Layer_quote;
                            dimsn.StyleName = dimst.StyleName;
                            pq1 = new double[2] { pq2[0], pq2[1] };
                        }
                        // The closing dimension runs from p02 back to the last chain point. With
                        // no kept projections, pq2 is still p02, so this dimension has zero
                        // length.
                        pq1 = new double[2] { p02[0], p02[1] };
                        pt = clFunctionsGen.geomPolar(pq1, angle12 + b * Math.PI / 2, distQ);
                        dimsn = blk.AddDimAligned(pq1, pq2, pt);
                        dimsn.LayerName = Layer_quote;
                        dimsn.StyleName = dimst.StyleName;
                    }
                }// fine quota per n_lat_q_trasv

                // quota per |n_lato_q_long
                if (n_lato_q_long >= 0 && n_lato_q_long < piastra.VertexList.GetLength(0) - 1 && piastra.Forature.Count > 0)
                {
                    // Same chain construction as for n_lat_q_trasv, applied to edge n_lato_q_long.
                    p01 = (double[])pln.GetVertexAt((short)n_lato_q_long);
                    p02 = (double[])pln.GetVertexAt((short)(n_lato_q_long + 1));
                    double angle12 = clFunctionsGen.geomAngle(p01, p02);

                    foreach (clForatura pp in piastra.Forature)
                    {
                        List<double[]> lst = new List<double[]>();

                        foreach (clForo fo in pp.Fori)
                        {
                            double[] p0f = clFunctionsGen.geomPolar(fo.Pin, angle12 + PI / 2, 100);
                            p0f = clFunctionsGen.geomInters(0, fo.Pin, p0f, p01, p02);
                            if (p0f == null) continue;
                            if (clFunctionsGen.geomDistance(p0f, p01) < 5) continue;
                            if (clFunctionsGen.geomDistance(p0f, p02) < 5) continue;
                            int b_salta = 0;
                            foreach (double[] pc in lst)
                            {
                                if (clFunctionsGen.geomDistance(p0f, pc) < 5)
                                {
                                    b_salta = 1;
                                    break;
                                }
                            }
                            if (b_salta != 0) continue;
                            a = clFunctionsGen.geomDistance(p01, p0f);

                            lst.Add(new double[3] { p0f[0], p0f[1], a });
                        }
                        clFunctionsGen.List_array_db_Sort(lst, 2);
                        b = 1;
                        if (verso_orario <= 0) b = -1;
                        double[] pq1 = new double[2] { p01[0], p01[1] };
                        double[] pq2 = new double[2] { p02[0], p02[1] };
                        pt = new double[2] { 0, 0 };
                        foreach (double[] pc in lst)
                        {
                            pt = clFunctionsGen.geomPolar(pq1, angle12 + b * Math.PI / 2, distQ);
                            pq2 = new double[2] { pc[0], pc[1] };
                            dimsn = blk.AddDimAligned(pq1, pq2, pt);
                            dimsn.LayerName = Layer_quote;
                            dimsn.StyleName = dimst.StyleName;
                            pq1 = new double[2] { pq2[0], pq2[1] };
                        }
                        pq1 = new double[2] { p02[0], p02[1] };
                        pt = clFunctionsGen.geomPolar(pq1, angle12 + b * Math.PI / 2, distQ);
                        dimsn = blk.AddDimAligned(pq1, pq2, pt);
                        dimsn.LayerName = Layer_quote;
                        dimsn.StyleName = dimst.StyleName;
                    }
                    // fine quota per n_lato_q_long
                }

            }

            return blk;
        }//end disegna_piastra_2D_quotata_blk

        /// <summary>
        /// crea il layer
        /// </summary>
        public static bool crea_Layer(string layer_name, string modello, string color, ref AxVDProLib5.AxVDPro VD)
        {

            // An empty name or a null control yields false and creates nothing.
            if (layer_name == "") return false;
            if (VD == null) return false;

            VDProLib5.vdLayer layer = VD.ActiveDocument.Layers.FindName(layer_name);
            // An existing layer is returned as success and keeps its current colours.
            if (layer != null) return true; // già esistente
            layer = VD.ActiveDocument.Layers.Add(layer_name);
            layer.Label = layer_name;

            // Colours are chosen when either the model or the layer name matches. For example,
            // model "bullone" gives index 154, then the RGB string (82,128,152). The solaio branch
            // takes the layer from a second Layers.Add call before setting 254.
            if (modello == "solaio" || layer_name == "solaio" || layer_name == Layer_solai)
            {
                layer = VD.ActiveDocument.Layers.Add(layer_name);
                layer.PenColor.ColorIndex = 254;
            }
            if (modello == "tirante" || layer_name == "tirante")
            {
                layer.PenColor.ColorIndex = 155;
            }
            if (modello == "bullone" || layer_name == "bullone")
            {
                layer.PenColor.ColorIndex = 154;
                layer.PenColor.StringValue = "(82,128,152)";
            }
            if (modello == "adesivo" || layer_name == "adesivo")
            {
                layer.PenColor.ColorIndex = 137;
                layer.PenColor.StringValue = "(55,55,55)";
            }
            if (modello == "assi" || layer_name == "assi")
            {
                layer.PenColor.ColorIndex = 138;
                layer.PenColor.StringValue = "(55,55,55)";
            }

            return true;

        }

        public static void layer_imposta(string nome, ref AxVDProLib5.AxVDPro VD)
        {
            // A missing layer is created with model "0", so it gets a colour only when its own
            // name matches a known one. It then becomes the active layer.
            VDProLib5.vdLayer layer = VD.ActiveDocument.Layers.FindName(nome);
            if (layer == null)
            {
                crea_Layer(nome, "0", "", ref VD);
                layer = VD.ActiveDocument.Layers.FindName(nome);
            }
            VD.ActiveDocument.ActiveLayer = nome;
        }

        /// <summary>
        /// zoom in della struttura
        /// </summary>
        /// <param name="VD"></param>
        /// <param name="margin_abs">  se ==0 viene inforntato al campo di MarginPerc</param>
        /// <param name="marging_perc"> in percentuale ala ddistnza massima tra h e b</param>

        public static void VD_zoom_E(ref AxVDProLib5.AxVDPro VD, double margin_abs = 0, double marging_perc = 0)
        {
            // The margin is either the absolute value or, when marging_perc is non-zero, that
            // percentage of the larger extent. For a 200×100 box at 10%, the margin is 20 and the
            // window runs from (-20,-20) to (220,120).
            double[] Boundbox = (double[])VD.ActiveDocument.GetBoundExtends();
            double marg = margin_abs;
            double b = Boundbox[2] - Boundbox[0];
            double h = Boundbox[3] - Boundbox[1];
            if (marging_perc != 0)
            {
                marg = marging_perc * Math.Max(b, h) / 100;
            }
            double[] Boxp1 = new double[] { Boundbox[0] - marg, Boundbox[1] - marg };
            double[] Boxp2 = new double[] { Boundbox[2] + marg, Boundbox[3] + marg };

            // A zero margin_abs always means zoom to extents, so a percentage margin only takes
            // effect together with a non-zero margin_abs.
            if (margin_abs == 0)
            {
                VD.CommandAction.Zoom("E");
                return;
            }

            VD.CommandAction.Zoom("W", Boxp1, Boxp2);

        }

        /// <param name="VD"> controllo vd</param>
        public static void VD_text_style_set_font(ref AxVDProLib5.AxVDPro VD, string fontname, int istyle, clSetting settings)
        {
            try
            {
                // The settings array is updated before the range check, so it is refreshed even
                // when the style index is invalid.
                settings.imposta_text_style_arr(istyle);
                if (istyle < 0 || istyle >= VD.ActiveDocument.TextStyles.Count) return;
                fontname = fontname.Trim();
                if (fontname == "") return;
                bool bfound = false;

                using (System.Drawing.Text.InstalledFontCollection collection = new System.Drawing.Text.InstalledFontCollection())
                {
                    foreach (System.Drawing.FontFamily font in collection.Families)
                    {
                        // Font names match without regard to case, and the installed spelling
                        // replaces the given one before being stored.
                        if (font.Name.ToLower() == fontname.ToLower())
                        {
                            fontname = font.Name;
                            bfound = true;
                            break;
                        }
                    }
                }
                // A font that isn't installed leaves the style's font unchanged after a warning.
                if (bfound == false)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile impostare correttamente il font  " + fontname + " per lo style n. " + istyle.ToString() + " :\n font non trovato tra quelli installati\nVerrà utilizzato quello di default", "impostazione dxf", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
                VD.ActiveDocument.TextStyles[istyle].FontFile = fontname;
            }
            catch (System.Exception ee)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile impostare correttamente il font " + fontname + " per lo style n. " + istyle.ToString() + " :\n" + ee.Message, "impostazione dxf", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

            }
        }



        /// <param name="VD"> controllo vd</param>
        /// <param name="fontfamilies">array dei nomi dei font</param> 
        /// <param name="numstyle"> se -1 per tutti gli stili - se =0 il primo</param> 
        public static void VD_text_styles_set(ref AxVDProLib5.AxVDPro VD, string[] fontfamilies, int numstyle, clSetting settings)
        {
            try
            {
                int numst = numstyle;
                if (VD == null) return;
                // A style index beyond either the document's styles or the name array becomes -1,
                // meaning all styles. Any other negative value also reaches the all-styles loop.
                if (numst >= VD.ActiveDocument.TextStyles.Count) numst = -1;
                if (numst >= fontfamilies.Length) numst = -1;

                settings.imposta_text_style_arr(numst);

                // A single style gets its name assigned directly, without the installed-font check
                // the loop performs through VD_text_style_set_font.
                if (numst >= 0)
                {
                    if (fontfamilies[numst].Trim() == "") return;

                    VD.ActiveDocument.TextStyles[numst].FontFile = fontfamilies[numst];
                    return;
                }

                // The loop covers only as many styles as both the names and the document provide.
                // Blank names leave their style untouched.
                for (int i = 0; i < Math.Min(fontfamilies.Length, VD.ActiveDocument.TextStyles.Count); i++)
                {
                    if (fontfamilies[i].Trim() == "") continue;

                    VD_text_style_set_font(ref VD, fontfamilies[i], i, settings);
                }

            }
            catch(System.Exception ee)
            {
                // Failures here, including a null name array, end in this message box instead of
                // an exception.
                System.Windows.Forms.MessageBox.Show("Impossibile impostare correttamente i font grafici:\n" + ee.Message, "impostazione dxf", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

            }


        }
    }


}
