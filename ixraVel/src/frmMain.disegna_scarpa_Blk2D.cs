/*
 * Builds three drawing blocks for a shoe (clScarpa): a front view (blk), a side view of the J
 * plate (blk2) and a dimensioned sheet (blk4) that inserts both views and adds dimensions, leaders
 * and hole-size labels. It first makes sure both plates exist and redraws their own blocks, then
 * erases and recreates the three named blocks so each call rebuilds them from scratch. While
 * drawing holes it also writes results back into the shoe: the anchor points list, eH, eJ90 and
 * tirafondi_dbordo_Y. Most sections sit in try blocks with empty catch clauses, so an exception
 * ends only that section and drawing goes on with whatever geometry was already added.
 */
using System;
using System.Collections.Generic;
using AxVDProLib5;
using VDProLib5;

namespace ixraVel
{
    public partial class frmMain
    {
        /// <summary>
        /// Draws into the document held by VD and returns nothing. If either the aletta plate or
        /// the J plate cannot be found, it returns before any of the three blocks is touched. B, H
        /// and S copy scarpa.B, scarpa.H and scarpa.s and are reused throughout, so every
        /// coordinate below is in the same units as those fields.
        /// </summary>
        public void disegna_scarpa_Blk2D(clScarpa scarpa, ref AxVDPro VD)
        {
            double[] P = new double[3];
            int n;
            double B;
            double H;
            double S;
            // Nine rows hold the eight corners of the front outline plus a ninth row that repeats
            // the first, closing the shape.
            double[,] pt = new double[9, 2];
            double qval;
            double val;
            double[] pt2;
            double[] Pm;
            double valm;
            clPiastra piastra_aletta = new clPiastra(),
                      piastra_J;
            clBloccoPiastre bloccoPtmp = new clBloccoPiastre();
            
            vdBlock blk, blk2, blk4; vdInsert Ins;vdmatrix M;
            vdPolyline PL; vdRect R; vdDimension D; vdCircle C; vdLine line; vdText tx;
            B = scarpa.B;
            H = scarpa.H;
            double tr;
            S = scarpa.s;
            // A plate list whose size is anything but 5 is rebuilt by imposta_piastre before the
            // aletta and J plates are looked up by tag.
            if (scarpa.bloccoP.piastre.Count != 5)
            {
                scarpa.imposta_piastre(ref VD);
            }
            piastra_aletta = clFunctionsGen.func_find_piastra("tag-aletta", 0, ref scarpa.bloccoP.piastre);
            piastra_J = clFunctionsGen.func_find_piastra("tag-piastraJ", 0, ref scarpa.bloccoP.piastre);
            // Both plates are needed further down (outline, holes, drillings), so a missing one
            // stops the method with nothing redrawn.
            if (piastra_aletta == null) return;
            if (piastra_J == null) return;
            disegna_piastra_blk(piastra_J, ref VD);
            disegna_piastra_blk(piastra_aletta, ref VD);
            int i;
            string nomeScarpa = scarpa.tipo(0);
            string blkName = scarpa.blkname_2D_front;
            // Erasing any block with the same name before adding it means repeated calls replace
            // the geometry instead of stacking new entities on top of old ones; the same pattern
            // follows for the side view and the dimensioned sheet.
            blk = VD.ActiveDocument.Blocks.FindName(blkName);
            if ((object)blk != null)
            {
                blk.Erase();
            }
            blk = VD.ActiveDocument.Blocks.Add(blkName, P0);
            //************ BLOCCO PROSPETTO **************************
            blkName = scarpa.blkname_2D_lat;
            blk2 = VD.ActiveDocument.Blocks.FindName(blkName);
            if ((object)blk2 != null)
            {
                blk2.Erase();
            }
            blk2 = VD.ActiveDocument.Blocks.Add(blkName, P0);

            blkName = scarpa.blkname_2D_quotata;
            blk4 = VD.ActiveDocument.Blocks.FindName(blkName);
            if ((object)blk4 != null)
            {
                blk4.Erase();
            }
            blk4 = VD.ActiveDocument.Blocks.Add(blkName, P0);


            string lName = "";
            //frame
            //  5 _______________________________6
            //   |   2----------3         7      |
            //   |   |          |                |
            //   |   |          |                |______________
            //   |   1 __________0__________________|          ___|   
            //   |                                               |H
            //_4_|                                        ______8|   
            // P_____________________________B+2*alette____________|
            //
            n = 0;
            // Traces a U of wall thickness S around a channel B wide and H deep. With B=200,
            // H=100, S=10 the points are (-100,100), (-110,100), (-110,-10), (110,-10), (110,100),
            // (100,100), (100,0), (-100,0) and back to (-100,100). pt[n++, 1] writes row 0 and
            // then moves n to 1.
            pt[0, 0] = -B / 2.0;
            pt[n++, 1] = H;
            pt[n, 0] = pt[n - 1, 0] - S;
            pt[n, 1] = pt[n - 1, 1];
            n++;
            pt[n, 0] = pt[n - 1, 0];
            pt[n, 1] = pt[n - 1, 1] - H - S;
            n++;
            pt[n, 0] = pt[n - 1, 0] + B + 2.0 * S;
            pt[n, 1] = pt[n - 1, 1];
            n++;
            pt[n, 0] = pt[n - 1, 0];
            pt[n, 1] = pt[n - 1, 1] + H + S;
            n++;
            pt[n, 0] = pt[n - 1, 0] - S;
            pt[n, 1] = pt[n - 1, 1];
            n++;
            pt[n, 0] = pt[n - 1, 0];
            pt[n, 1] = pt[n - 1, 1] - H;
            n++;
            pt[n, 0] = pt[n - 1, 0] - B;
            pt[n, 1] = pt[n - 1, 1];
            n++;
               // The ninth point copies the first, so the closed flag joins the outline without a
               // gap.
               pt[n, 0] = pt[0, 0];
               pt[n, 1] = pt[0, 1];
            n++;
        
            PL = blk.AddPolyLine(pt);
            PL.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;
            PL.LayerName = scarpa.layername;
            bool entered = false;
            
            // aletta
            try
            {
                // pt is reused for the aletta's vertices; they are only drawn in the else branch
                // below, when the aletta's front block is missing.
                pt = (double[,])piastra_aletta.VertexList;
                if ((object)VD.ActiveDocument.Blocks.FindName(piastra_aletta.blk2D_name_front) != null)
                {
                    // The aletta is placed at the x of its Pins[0], or at -B/2 - s when
                    // alette_lato is 0; e.g. B=200, s=10 gives -110.
                    P = new double[2] { piastra_aletta.Pins[0], 0.0 };
                    if (scarpa.alette_lato == 0)
                    {
                        P[0] = -B / 2 - scarpa.s;
                    }

                    Ins = blk.InsertBlock(P, piastra_aletta.blk2D_name_front, 1.0, 1.0, 0.0);
                    Ins.Invalidate();
                    // The block is inserted twice at the same point and only this second copy is
                    // rotated by PI about Y, which mirrors it to the other side of x=0.
                    Ins = blk.InsertBlock(P, piastra_aletta.blk2D_name_front, 1.0, 1.0, 0.0);
                    Ins.Invalidate();
                    M = (vdmatrix)VD1.CreateInstance(VdConstObjectType.VD_OBJ_MATRIX);
                    M.Init();
                    M.RotateY(PI);
                    Ins.Transformby(M);
                    // Once entered is true, the connector holes of the front view are not drawn
                    // here (see the !entered test further down).
                    entered = true;
                }
                else //precedente: solo polilinea
                {
                    // Fallback without a ready-made aletta block: the vertex list is drawn as a
                    // polyline, moved to P, read back, and its x values negated to make the
                    // mirrored copy on the opposite side.
                    PL = blk.AddPolyLine(pt);
                    PL.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;
                    PL.LayerName = scarpa.layername;

                    P = new double[2] { piastra_aletta.Pins[0], 0.0 };
                    PL.Move(P0, P);
                    // The list is read back from the moved polyline so the mirror uses the shifted
                    // coordinates rather than the plate's own ones.
                    pt = (double[,])PL.VertexList;
                    for (i = 0; i < pt.GetLength(0); i++)
                    {
                        pt[i, 0] = -pt[i, 0];
                    }
                    PL = blk.AddPolyLine(pt);
                    PL.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;
                    PL.LayerName = scarpa.layername;
                }
            }
            catch { }
            System.Xml.XmlNode xData = scarpa.xData;
            // Anchor circles get radius (d + 1) / 2 of the tirafondo; d = 20 gives 10.5.
            tr = (scarpa.ancoraggio.tirafondo.d + 1.0) / 2.0;
            // Later code writes eJ90[0..1] and eH[0..3]; shorter arrays are replaced by
            // zero-filled ones of the needed length, dropping their old values.
            if (scarpa.eJ90.GetLength(0) < 2)
            {
                scarpa.eJ90 = new double[2];
            }
            if (scarpa.eH.GetLength(0) < 4)
            {
                scarpa.eH = new double[4];
            }

            // The anchor drilling is looked up with 2 and both connector drillings with 1; each
            // result may be null, and the code below tests for that before using it, except where
            // noted.
            clForatura forAncoraggi = clFunctionsGen.func_Find_foratura("", 2, ref piastra_aletta.Forature);
            clForatura forConnettori = clFunctionsGen.func_Find_foratura("", 1, ref piastra_aletta.Forature);
            clForatura forJconnettori = clFunctionsGen.func_Find_foratura("", 1, ref piastra_J.Forature);

            try
            {
                // The anchor point list is rebuilt on every call, so it holds only the points
                // drawn in this run, in the order left, right for each row.
                scarpa.ancoraggio.tirafondo.Punti_Ancoraggio = new List<double[]>();
                bool isAncoraggi = true;
                if (forAncoraggi == null || entered) isAncoraggi = false;
                else
                    if (forAncoraggi.Fori.Count == 0) isAncoraggi = false;

                int go = 1;
                if (forAncoraggi == null) go = 0;
                if (forAncoraggi != null) if (forAncoraggi.Fori.Count == 0) go = 0;
                // Anchors are drawn only when the shoe type name does not contain "schmal", d and
                // the anchor count are positive, and the anchor drilling exists with at least one
                // hole.
                if (!nomeScarpa.Contains("schmal") && scarpa.ancoraggio.tirafondo.d > 0 && scarpa.ancoraggio.tirafondi_numero > 0 && go == 1)
                {
                    qval = scarpa.ancoraggio.tirafondi_dbordo_Y;
                    val = scarpa.ancoraggio.tirafondi_dbordo_X;
                    // First anchor: with B=200, alette_B=80, dbordo_X=30, dbordo_Y=40 and H=100,
                    // berta is 180 and P is (-150, 60). With alette_lato 0 the x is measured
                    // inward from -B/2 - s instead.
                    double berta = scarpa.B / 2 + scarpa.alette_B;
                    P = new double[2] { -berta + val, H - qval };
                    if (scarpa.alette_lato == 0)
                    {
                        P[0] = -B / 2 - scarpa.s + scarpa.alette_B - val;
                    }

                    C = blk.AddCircle(P, tr);
                    C.LayerName = scarpa.layername;
                    // Because H copies scarpa.H, this stores H - P[1], which is the same Y edge
                    // distance that was read above.
                    scarpa.ancoraggio.tirafondi_dbordo_Y = scarpa.H - P[1];

                    scarpa.ancoraggio.tirafondo.Punti_Ancoraggio.Add(P);

                    // Each anchor has a twin at the negated x; the same array object is both drawn
                    // and stored in the point list.
                    pt2 = new double[2] { -P[0], P[1] };
                    Pm = pt2;
                    C = blk.AddCircle(Pm, tr);
                    C.LayerName = scarpa.layername;
                    scarpa.ancoraggio.tirafondo.Punti_Ancoraggio.Add(Pm);
                    qval = scarpa.ancoraggio.tirafondi_passo_Y;
                    Pm = new double[2] { Pm[0], Pm[1] - qval };
                        
                    // For shoe types whose name starts with "05", rows after the second step down
                    // by 60 instead of tirafondi_passo_Y; the step already applied to Pm above
                    // still uses the pitch.
                    if (nomeScarpa.StartsWith("05"))
                    {
                        qval = 60;
                    }
                    
                    valm = P[1];
                    // Rows 1 to tirafondi_numero_Y - 1 reuse the previous y minus the step, unless
                    // the anchor drilling has a hole at index j, whose Pin y is then taken
                    // directly. valm sums the y of each left-hand anchor, starting with the first
                    // row.
                    for (int j = 1; j < scarpa.ancoraggio.tirafondi_numero_Y; j++)
                    {
                        Pm = new double[2] { P[0], Pm[1] };
                        if (forAncoraggi.Fori.Count > j) Pm[1] = forAncoraggi.Fori[j].Pin[1];
                        scarpa.ancoraggio.tirafondo.Punti_Ancoraggio.Add(Pm);
                        C = blk.AddCircle(Pm, tr);
                        C.LayerName = scarpa.layername;
                        valm += Pm[1];
                        pt2 = new double[2] { -P[0], Pm[1] };
                        Pm = pt2;
                        scarpa.ancoraggio.tirafondo.Punti_Ancoraggio.Add(Pm);
                        C = blk.AddCircle(Pm, tr);
                        C.LayerName = scarpa.layername;
                        pt2 = new double[2] { Pm[0], Pm[1] - qval };
                        Pm = pt2;
                    }
                    // eH[2] and eH[3] become H minus the mean anchor y. Example: rows at 60 and 10
                    // give mean 35 and eH = 65 with H=100. A zero row count makes the double
                    // division non-finite, which the next line replaces by 0, so eH becomes H.
                    valm /= scarpa.ancoraggio.tirafondi_numero_Y;
                    if (scarpa.ancoraggio.tirafondi_numero_Y == 0) valm = 0;
                    scarpa.eH[2] = H - valm;
                    scarpa.eH[3] = H - valm;
                }
                // The count is read before any null check, so a null connector drilling throws
                // here and the empty catch skips the rest of this try block, leaving eH[0] and
                // eH[1] unchanged.
                if (forConnettori.Fori.Count > 0 && !entered)
                {
                    List<double[]> P2 = new List<double[]>();
                    // n1 is half of connettore_n_princ[1]; it is split between two longitudinal
                    // rows below.
                    int n1 = scarpa.connettore_n_princ[1] / 2;
                    int n2 = n1;
                    int deve = 0;
                    isAncoraggi = true;
                    if (forConnettori == null)
                        isAncoraggi = false;
                    else
                        if (forConnettori.Fori.Count == 0) isAncoraggi = false;
                        

                    if (scarpa.connettore_portante.foratura.numero_file_long > 1)
                    {
                        if (isAncoraggi)
                        {
                            // With more than one longitudinal row, an odd n1 gives the first row
                            // the larger half (7 gives 4 and 3) and an even one splits evenly (6
                            // gives 3 and 3). When X1 + X2 equals n1, those two values are used
                            // instead.
                            if (clFunctionsGen.func_is_dispari(n1) ==1)
                            {
                                n2 = (n1 + 1) / 2;
                                deve = n1 - n2;
                            }
                            else
                            {
                                n2 = n1 / 2;
                                deve = n2;
                            }
                            if (scarpa.X1 + scarpa.X2 == n1)
                            {
                                n2 = scarpa.X1;
                                deve = scarpa.X2;
                            }
                        }
                    }
                    qval = scarpa.connettore_portante.foratura.dist_lato_trasv;
                    val = scarpa.connettore_portante.foratura.dist_lato_long;
                    if (deve > 0)
                        val -= scarpa.connettore_portante.dist_a2;

                    // The 0 * factors add nothing, so bert is B/2, or B/2 + s - 2 * val when
                    // alette_lato is 0.
                    double bert = scarpa.B / 2 + 0 * scarpa.s;
                    if (scarpa.alette_lato == 0) bert = scarpa.B / 2 + scarpa.s - 0 * scarpa.alette_B - (2 * val);

                    P = new double[2] { -bert - val, H - qval };

                    tr = scarpa.connettore_portante.foratura.d / 2;
                    qval = scarpa.connettore_portante.foratura.passo_long;
                    // First row: n2 holes stepping down by passo_long from P; sfalsamento_file 2
                    // moves the whole row down by half a pitch.
                    for (i = 0; i < n2; i++)
                    {
                        Pm = new double[2] { P[0], P[1] - i * qval };
                        if (scarpa.connettore_portante.foratura.sfalsamento_file ==2)
                        {
                            Pm[1] -= qval / 2;
                        }
                        P2.Add(Pm);
                    }
                    if (deve > 0)
                    {
                        val = scarpa.connettore_portante.foratura.passo_trasv;
                        if (scarpa.alette_lato == 0)
                        {
                            val = -val;
                        }
                        // Second row sits passo_trasv beside the first (toward the other side when
                        // alette_lato is 0). Its base y is half a pitch below the first row;
                        // sfalsamento_file 2 lifts it by a full pitch and 0 by half a pitch, which
                        // aligns it with the first row.
                        for (i = 0; i < deve; i++)
                        {
                            Pm = new double[2] { P[0] - val, P[1] - i * qval - 0.5 * qval };
                            if (scarpa.connettore_portante.foratura.sfalsamento_file == 2)
                            {
                                Pm[1] += qval;
                            }
                            if (scarpa.connettore_portante.foratura.sfalsamento_file == 0)
                            {
                                Pm[1] += qval / 2;
                            }
                            P2.Add(Pm);
                        }
                    }
                    // Legge le coordinate dei fori da disegnare, se definite nel CATALOGO
                    if (forConnettori.Fori.Count > 0)
                    {
                        // The list is cleared and refilled from the catalog holes, each x shifted
                        // by -B/2 - S - piastra_aletta.b; e.g. B=200, S=10 and b=80 give -190, so
                        // a hole at x 40 lands at -150.
                        P2.Clear();
                        val = -B / 2 - S - piastra_aletta.b;
                        foreach (clForo F in forConnettori.Fori)
                            P2.Add(new double[2] { F.Pin[0] + val, F.Pin[1] });
                    }
                    // The count is taken before the loop because the loop appends to the same
                    // list; without it the loop would keep mirroring its own additions.
                    int n3 = P2.Count;
 
                    for (i = 0; i < n3; i++)
                    {
                        Pm = new double[2] { -P2[i][0], P2[i][1] };
                        P2.Add(Pm);
                    }
                    valm = 0;

                    // The mirrored holes share their twin's y, so the mean over the whole list
                    // equals the mean of one side. Circles use half of the connettore_portante
                    // drilling's d as radius.
                    foreach (double[] pp in P2)
                    {
                        valm += pp[1];
                        C = blk.AddCircle(pp, tr);
                        C.LayerName = scarpa.layername;
                    }
                    valm /= P2.Count;
                    if (P2.Count == 0) valm = 0;

                    
                    // eH[0] and eH[1] become H minus the mean hole y; an empty list is forced to
                    // mean 0, giving H.
                    scarpa.eH[0] = H - valm;
                    scarpa.eH[1] = H - valm;
                }
            }
            catch
            {
            }
            // fine piastre pp
            double[] C1, pa1, pa2, pb1;
            // disegna piastra PL
            xData = scarpa.xData;

            try
            {
                // Side view: the J plate outline is drawn into blk2 together with an S by H
                // rectangle at P0.
                pt = (double[,])piastra_J.VertexList;
                PL = blk2.AddPolyLine(pt);
                PL.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;
                PL.LayerName = scarpa.layername;

                // linea piegatura
                R = blk2.AddRect(P0, S, H);
                R.LayerName = scarpa.layername;
                // With alette_lato 0 the rectangle is dashed.
                if (scarpa.alette_lato == 0) R.PenStyle = VdConstPen.VD_PEN_DASHED;

                List<double[]> P2 = new List<double[]>();
                int n1, n2;

                qval = scarpa.connettore_portata.foratura.dist_lato_trasv;
                val = scarpa.connettore_portata.foratura.dist_lato_long;
                // The first hole of the J plate starts dist_lato_long across and dist_lato_trasv
                // below the top; "05" types drop it by half of dist_a1.
                P = new double[2] { val, H - qval };

                if (nomeScarpa.StartsWith("05"))
                    P[1] -= scarpa.connettore_portata.dist_a1 * 0.5;

                tr = scarpa.connettore_portata.foratura.d / 2.0;
                // The hole count is half of connettore_n_sec at index chiodatura_totale, doubled
                // when is_tipo_bullone() is true.
                i = scarpa.connettore_n_sec[scarpa.chiodatura_totale] / 2;
                
                if (scarpa.connettore_portata.is_tipo_bullone()) i = 2 * i;

                n1 = i;
                n2 = 0;
                qval = scarpa.connettore_portata.foratura.passo_long;
                if (scarpa.connettore_portata.foratura.numero_file_long > 1)
                {
                    // An odd total gives the first row the larger half. For example, 7 gives 4
                    // and 3.
                    if (clFunctionsGen.func_is_dispari(i) == 1)
                    {
                        n1 = (i + 1) / 2;
                        n2 = i - n1;
                    }
                    else
                    {
                        n1 = i / 2;
                        n2 = n1;
                    }
                }
                // For "05" types the rows are not counted but filled: each walks down by
                // passo_long from H - dist_lato_trasv - qval/2 while y stays above the drilling's
                // d. Example: H=200, dist_lato_trasv=30, qval=40, d=12 gives 150, 110, 70, 30 in
                // the first row and 170, 130, 90, 50 in the second, placed passo_long across.
                if (nomeScarpa.StartsWith("05"))
                {
                    n1 = 0;
                    n2 = 0;
                    P[1] = scarpa.H - scarpa.connettore_portata.foratura.dist_lato_trasv - qval / 2;
                    Pm = new double[2] { P[0], P[1] };
                    i = 0;
                    while (Pm[1] > scarpa.connettore_portata.foratura.d && scarpa.connettore_portata.foratura.dist_lato_trasv>0)

                    {
                        P2.Add(Pm);
                        Pm = new double[2] { Pm[0], Pm[1] - qval };
                        n1 = n1 + 1;
                        i = i + 1;
                        // The counter stops a row after 101 holes, which bounds the loop even when
                        // the step is zero or negative.
                        if (i > 100) break;
                    }
                    P[0] += scarpa.connettore_portata.foratura.passo_long;
                    Pm = new double[2] { P[0], P[1] + qval / 2 };
                    i = 0;
                    while (Pm[1] > scarpa.connettore_portata.foratura.d && qval>0)
                    {
                        P2.Add(Pm);
                        Pm = new double[2] { Pm[0], Pm[1] - qval };
                        n2 = n2 + 1;
                        i = i + 1;
                        if (i > 100) break;
                    }
                }
                else
                {
                    // When tipon is 0 the J catalog holes are used as they are; a null J drilling
                    // throws here and ends the section through the empty catch.
                    if (scarpa.tipon == 0)
                    {
                        n1 = scarpa.X1;
                        n2 = scarpa.X2;
                        foreach (clForo F in forJconnettori.Fori)
                        {
                            Pm = new double[2] { F.Pin[0], F.Pin[1] };
                            P2.Add(Pm);
                        }
                    }
                    else
                    {
                        // Otherwise n1 holes go down from P by passo_long, then n2 holes at the
                        // connettore_portante passo_trasv beside them (mirrored for alette_lato 0)
                        // and half a pitch lower.
                        for (i = 0; i < n1; i++)
                        {
                            Pm = new double[2] { P[0], P[1] - i * qval };
                            
                            P2.Add(Pm);
                        }
                        if (n2 > 0)
                        {
                            val = scarpa.connettore_portante.foratura.passo_trasv;
                            if (scarpa.alette_lato == 0)
                            {
                                val = -val;
                            }
                            
                            for (i = 0; i < n2; i++)
                            {
                                Pm = new double[2] { P[0] + val, P[1] - i * qval - 0.5 * qval };
                                P2.Add(Pm);
                            }
                        }
                    }
                }
                valm = 0;
                foreach (double[] pp in P2)
                {
                    C = blk2.AddCircle(pp, tr);
                    C.LayerName = scarpa.layername;
                    valm += pp[1];
                }
                // eJ90[0] and eJ90[1] are set to H minus the mean hole y only when at least one
                // hole was drawn, so an empty list leaves them unchanged.
                valm /= P2.Count;
                if (P2.Count>0)
                {
                    valm = H - valm;
                    scarpa.eJ90[0] = valm;
                    scarpa.eJ90[1] = valm;
                }
            }
            catch 
            {
                
            }
           // finito piastra PL



            vdDimstyle st = VD.ActiveDocument.DimStyles.Add("Quote_dett_dec");
            // Hquote is rounded from the 6.0 height (giving 3) before narrow shoes with B under
            // 150 drop the text height to 4, so it stays 3 either way. Hext is the standard offset
            // of dimension lines from the geometry.
            st.TextHeight = 6.0;
            double Hquote = Math.Round(st.TextHeight / 2.0);
            if (scarpa.B < 150) st.TextHeight = 4;
            double Hext = 20.0;
            st.ExtLineVisible = true;
            st.ArrowSize = 2.0;
            st.ArrowName = "VDDIM_DEFAULT";
            st.TextVerJust = VdConstDimTextVerJust.eDimTextLineCenter;
            st.TextDist = 2;
            st.DecimalPrecision = 1;
            // The sheet starts with a copy of the front view at P0; every dimension below is
            // placed in the front view's coordinates until the side view is added.
            Ins = blk4.InsertBlock(P0, blk.Name, 1.0, 1.0, 0.0);
            Ins.Invalidate();
            val = Hext;
            // Flange width dimension from -B/2 out by alette_B; with alette_lato 0 it starts at
            // -B/2 - S and runs inward. It is raised by a second Hext when anchors exist, which
            // keeps it clear of the anchor dimensions at H + Hext.
            pa1 = new double[2] { -B / 2, H };
            pa2 = new double[2] { pa1[0] - scarpa.alette_B, H };
            if (scarpa.alette_lato == 0)
            {
                pa1[0] -= S;
                pa2 = new double[2] { pa1[0] + scarpa.alette_B, H };
            }
            pb1 = new double[2] { pa1[0], pa2[1] + val };
            if (forAncoraggi != null && forAncoraggi.Fori.Count >0) pb1[1]+= val;
            D = blk4.AddDimAligned(pa1, pa2, pb1);
            try
            {
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                D.ToolTip = "larghezza aletta B [mm]";
            }
            catch { }
            // quote su rientratura fori fili lunghi
            if ((forConnettori != null) && (forConnettori.Fori.Count != 0))
            {
                //quota primo connettore
                C1 = new double[2] { forConnettori.Fori[0].Pin[0], forConnettori.Fori[0].Pin[1] };
                // Leader for the first catalog connector hole: with alette_lato 1 a slanted line
                // to (-B/2 + 5, y - 10), a 5-long horizontal tick and the hole-size text 2 further
                // right; otherwise a vertical line up to H + 5 with the text beside its top.
                if (scarpa.alette_lato == 1)
                {
                    pa1 = new double[2] { -B / 2 - C1[0], C1[1] };
                    pa2 = new double[2] { -B / 2 + 5, pa1[1] - 10 };
                    line = blk4.AddLine(pa1, pa2);
                    line.LayerName = Layer_linee_costruzione;
                    pa1 = new double[2] { pa2[0] + 5, pa2[1] };
                    line = blk4.AddLine(pa1, pa2);
                    line.LayerName = Layer_linee_costruzione;
                    pa1 = new double[2] { pa1[0] + 2, pa1[1] - 5 };
                    lName = Progetto.settings.dxf_symbol_fi + forConnettori.d.ToString();
                    tx = blk4.AddText(lName, pa1, st.TextHeight);
                    tx.LayerName = Layer_testi;
                }
                else
                {
                    pa1 = new double[2] { -B / 2 - S + C1[0], C1[1] };
                    pa2 = new double[2] { pa1[0], H + Math.Min(5, Hext / 2) };
                    line = blk4.AddLine(pa1, pa2);
                    line.LayerName = Layer_linee_costruzione;
                    pa1 = new double[2] { pa2[0] - 2, pa2[1] + 1 };
                    lName = Progetto.settings.dxf_symbol_fi + forConnettori.d.ToString();
                    tx = blk4.AddText(lName, pa1, st.TextHeight);
                    tx.LayerName = Layer_testi;
                }
                // A horizontal chain on the right flange starts from its inner edge (B/2, or B/2 +
                // S reversed by sign -1 when alette_lato is 0) to the first hole column, then adds
                // one dimension per extra longitudinal row at passo_trasv spacing.
                pa1 = new double[2] { B / 2, H };
                pa2 = new double[2] { pa1[0] + C1[0], C1[1] };
                int sign = 1;
                if (scarpa.alette_lato == 0)
                {
                    pa1[0] += S;
                    pa2 = new double[2] { B / 2 + S - C1[0], C1[1] };
                    sign = -1;
                }
                pb1 = new double[2] { pa1[0], H + val };
                D = blk4.AddDimRotated(pa1, pa2, pb1, 0);
                try
                {
                    D.LayerName = Layer_quote;
                    D.StyleName = st.StyleName;
                    D.ToolTip = "larghezza aletta B [mm]";
                }
                catch { }
                for (i = 1; i < forConnettori.numero_file_long; i++)
                {
                    pa1 = new double[2] { pa2[0] + sign * forConnettori.passo_trasv, pa2[1] };
                    pb1 = new double[2] { pa1[0], H + val };
                    D = blk4.AddDimRotated(pa1, pa2, pb1, 0);
                    D.LayerName = Layer_quote;
                    D.StyleName = st.StyleName;
                    D.ToolTip = "dist. file foratura aletta B [mm]";
                    pa2 = new double[2] { pa1[0], pa2[1] };
                }
                // The last link of the chain runs to the flange's outer edge: B/2 + alette_B for
                // alette_lato 1, B/2 + S - alette_B for 0, and B/2 for any other value since the
                // factor is alette_lato itself.
                pa1 = new double[2] { B / 2 + (double)scarpa.alette_lato * (scarpa.alette_B + 0 * scarpa.s), H };
                if (scarpa.alette_lato == 0)
                    pa1[0] = B / 2 + S - scarpa.alette_B;
                pb1 = new double[2] { pa1[0], H + val };
                D = blk4.AddDimRotated(pa1, pa2, pb1, 0);
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                D.ToolTip = "dist. file foratura aletta B [mm]";
                // With several rows on alette_lato 1, an extra dimension gives the first hole's
                // depth below the top, and the vertical chain then starts half of passo_trasv
                // below that hole.
                if ((forConnettori.numero_file_long > 1) && (scarpa.alette_lato == 1))
                {
                    P = new double[2] { B / 2 + 0 * scarpa.s + C1[0], C1[1] };
                    pt2 = new double[2] { P[0], H };
                    Pm = new double[2] { P[0] + forConnettori.passo_trasv / 2, P[1] };
                    D = blk4.AddDimAligned(P, pt2, Pm);
                    D.LayerName = Layer_quote;
                    D.StyleName = st.StyleName;
                    D.ToolTip = "dist. sup. primo connettore [mm]";
                    pa2 = new double[2] { pa1[0], C1[1] - forConnettori.passo_trasv / 2 };
                }
                else
                {
                    pa2 = new double[2] { pa1[0], C1[1] };
                }
                pb1 = new double[2] { pa1[0] + val, pa1[1] };
                if (scarpa.alette_lato == 0)
                {
                    pa1[0] = B / 2 + scarpa.s;
                    pa2 = new double[2] { pa1[0], C1[1] };
                    pb1[0] = B / 2 + scarpa.s + val;
                }
                // When tipon is 0 the first vertical dimension ends at H - dist_lato_trasv instead
                // of a hole position.
                if (scarpa.tipon == 0)
                {
                    pa2[1] = H - forConnettori.dist_lato_trasv;
                }
                D = blk4.AddDimRotated(pa1, pa2, pb1, PI / 2);
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                D.ToolTip = "dist. file foratura aletta B [mm]";

                // n4 starts as X1; for alette_lato 1 with several rows it counts holes whose x
                // equals C1[0] + passo_trasv exactly. The loop starts at alette_lato, so
                // alette_lato 1 adds n4 - 1 pitch dimensions and 0 adds n4, each passo_long lower
                // than the last.
                int n4 = scarpa.X1;
                if ((scarpa.alette_lato == 1) && (forConnettori.numero_file_long > 1))
                {
                    n4 = 0;
                    foreach (clForo F in forConnettori.Fori)
                        { if (F.Pin[0] == C1[0] + forConnettori.passo_trasv) n4 = n4 + 1; }
                }
                for (i = scarpa.alette_lato; i < n4; i++)
                {
                    pa1 = new double[2] { pa1[0], pa2[1] - forConnettori.passo_long };
                    D = blk4.AddDimRotated(pa1, pa2, pb1, PI / 2);
                    D.LayerName = Layer_quote;
                    D.StyleName = st.StyleName;
                    pa2 = new double[2] { pa1[0], pa1[1] };
                }
            }
            if ((forAncoraggi != null) && (forAncoraggi.Fori.Count != 0))
            {
                // Anchor dimensions mirror the connector ones on the left flange, with points
                // passed in reverse order to AddDimRotated and the label text offset down by
                // Hquote.
                C1 = new double[2] { forAncoraggi.Fori[0].Pin[0], forAncoraggi.Fori[0].Pin[1] };
                if (scarpa.alette_lato == 1)
                {
                    pa1 = new double[2] { -B / 2 - C1[0], C1[1] };
                    pa2 = new double[2] { -B / 2 + 5, pa1[1] - 10 };
                    line = blk4.AddLine(pa1, pa2);
                    line.LayerName = Layer_linee_costruzione;
                    pa1 = new double[2] { pa2[0] + 5, pa2[1] };
                    line = blk4.AddLine(pa1, pa2);
                    line.LayerName = Layer_linee_costruzione;
                    pa1 = new double[2] { pa1[0] + 2, pa1[1] - Hquote };
                    lName = Progetto.settings.dxf_symbol_fi + forAncoraggi.d.ToString();
                    tx = blk4.AddText(lName, pa1, st.TextHeight);
                    tx.LayerName = Layer_testi;
                }
                else
                {
                    pa1 = new double[2] { -B / 2 - S + C1[0], C1[1] };
                    // With alette_lato 0 the anchor leader is offset 7 to the right at its top so
                    // it does not overlap the connector leader drawn at the same x.
                    pa2 = new double[2] { pa1[0] + 7, H + Math.Min(5, Hext / 2) };
                    line = blk4.AddLine(pa1, pa2);
                    line.LayerName = Layer_linee_costruzione;
                    pa1 = new double[2] { pa2[0] - 2, pa2[1] + 1 };
                    lName = Progetto.settings.dxf_symbol_fi + forAncoraggi.d.ToString();
                    tx = blk4.AddText(lName, pa1, st.TextHeight);
                    tx.LayerName = Layer_testi;
                }
                pa1 = new double[2] { -B / 2, H };
                pa2 = new double[2] { pa1[0] - C1[0], C1[1] };
                if (scarpa.alette_lato == 0)
                {
                    pa1[0] -= scarpa.s;
                    pa2 = new double[2] { pa1[0] + C1[0], C1[1] };
                }
                pb1 = new double[2] { pa1[0], H + val };
                D = blk4.AddDimRotated(pa2, pa1, pb1, 0);
                try
                {
                    D.LayerName = Layer_quote;
                    D.StyleName = st.StyleName;
                    D.ToolTip = "foratura ancoraggi [mm]";
                }
                catch{}

                // The horizontal chain moves outward by passo_trasv per extra row (inward for
                // alette_lato 0) and closes at the flange's outer edge.
                for (i = 1; i < forAncoraggi.numero_file_long; i++)
                {
                    pa1 = new double[2] { pa2[0] - forAncoraggi.passo_trasv, pa2[1] };
                    if (scarpa.alette_lato == 0)
                    {
                        pa1 = new double[2] { pa2[0] + forAncoraggi.passo_trasv, pa2[1] };
                    }
                    pb1 = new double[2] { pa1[0], H + val };
                    D = blk4.AddDimRotated(pa2, pa1, pb1, 0);
                    D.LayerName = Layer_quote;
                    D.StyleName = st.StyleName;
                    D.ToolTip = "dist. file foratura aletta B [mm]";
                    pa2 = new double[2] { pa1[0], pa2[1] };
                }
                pa1 = new double[2] { -B / 2 - scarpa.alette_B, H };
                if (scarpa.alette_lato == 0)
                {
                    pa1 = new double[2] { -B / 2 + scarpa.alette_B - S , H };
                }
                pb1 = new double[2] { pa1[0], H + val };
                D = blk4.AddDimRotated(pa2, pa1, pb1, 0);
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                D.ToolTip = "dist. file foratura aletta B [mm]";
                //quota primo foro rientrante
                if ((forAncoraggi.numero_file_long > 1) && (scarpa.alette_lato == 1))
                {
                    P = new double[2] { -B / 2 - C1[0], C1[1] };
                    pt2 = new double[2] { P[0], H };
                    Pm = new double[2] { P[0] + forAncoraggi.passo_trasv / 2, P[1] };
                    D = blk4.AddDimAligned(P, pt2, Pm);
                    D.LayerName = Layer_quote;
                    D.StyleName = st.StyleName;
                    D.ToolTip = "dist. sup. primo connettore [mm]";
                    pa2 = new double[2] { pa1[0], C1[1] - forAncoraggi.passo_trasv / 2 };
                }
                else
                {
                    pa2 = new double[2] { pa1[0], C1[1] };
                }
                if (scarpa.alette_lato == 0)
                {
                    pa1 = new double[2] { -B / 2 - S, H };
                    pa2 = new double[2] { pa1[0], C1[1] };
                }
                pb1 = new double[2] { pa1[0] - val, pa1[1] };
                D = blk4.AddDimRotated(pa1, pa2, pb1, PI / 2);
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                D.ToolTip = "dist. file foratura aletta B [mm]";

                // Pitch dimensions follow the count of anchor holes sharing the x of C1[0] +
                // passo_trasv; the loop starts at 1, giving n4 - 1 links below the first.
                int n4 = 0;
                foreach (clForo F in forAncoraggi.Fori)
                { if (F.Pin[0] == C1[0] + forAncoraggi.passo_trasv) n4 = n4 + 1; }
                for (i = 1; i < n4; i++)
                {
                    pa1 = new double[2] { pa1[0], pa2[1] - forAncoraggi.passo_long };
                    D = blk4.AddDimRotated(pa1, pa2, pb1, PI / 2);
                    D.LayerName = Layer_quote;
                    D.StyleName = st.StyleName;
                    pa2 = new double[2] { pa1[0], pa1[1] };
                }
            }

            pa1 = new double[2] { -B / 2, 0 };
            pa2 = new double[2] { B / 2, 0 };
            // Overall B dimension sits Hext + s below the base line, and its text is replaced by
            // "B = " and the value.
            pb1 = new double[2] { B / 2, 0 - Hext - scarpa.s };
            D = blk4.AddDimAligned(pa1, pa2, pb1);
            try
            {
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                D.ToolTip = "larghezza B [mm]";
                D.dimText = "B = " + scarpa.B.ToString();
            }
            catch { }

            // The H dimension stands at the outer flange edge, or at -B/2 - S for alette_lato 0,
            // where it moves a further Hext out when anchors exist to clear the anchor chain at
            // pa1 - Hext.
            pa1 = new double[2] { -B / 2 - scarpa.alette_B, 0 };
            if (scarpa.alette_lato == 0)
            {
                pa1[0] = -B / 2 - S;
            }
            pa2 = new double[2] { pa1[0], pa1[1] + H };
            pb1 = new double[2] { pa2[0] - Hext, pa2[1] };
            if ((forAncoraggi != null) && (forAncoraggi.Fori.Count > 0) && (scarpa.alette_lato == 0))
            {
                pb1[0] -= Hext;
            }
            D = blk4.AddDimAligned(pa1, pa2, pb1);
            try
            {
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                D.ToolTip = "altezza H [mm]";
                D.dimText = "H = " + scarpa.H.ToString();
            }
            catch { }
            
            // The starting x is overwritten at once. The side view is inserted at P0 and moved by
            // Pm, whose x is element 2 of the sheet's bounding box minus element 0 of the view's
            // box plus Hext; e.g. 250 - (-10) + 20 = 280. Every later dimension adds Pm[0] to
            // side-view coordinates.
            Pm = new double[2] { scarpa.B / 2 + 2 * Hext, 0 };
            pt2 = (double[])blk4.GetBoundingBox(); Pm[0] = pt2[2];
            Ins = blk4.InsertBlock(P0, blk2.Name, 1.0, 1.0, 0.0);
            Ins.Invalidate();
            pt2 = (double[])Ins.GetBoundingBox();
            Pm[0] = Pm[0] - pt2[0] + Hext;
            Ins.Move(P0, Pm);
            
            // inizio quote J
            // profondita' dispositivo
            pa1 = new double[2] { Pm[0], H };
            pa2 = new double[2] { pa1[0] + scarpa.L1, pa1[1] };
            pb1 = new double[2] { pa2[0], pa2[1] + 2 * Hext };
            D = blk4.AddDimAligned(pa1, pa2, pb1);
            try
            {
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                D.ToolTip = "larghezza L1 [mm]";
                D.dimText = "L1 = " + scarpa.L1.ToString();
            }
            catch { }

            // Because H equals scarpa.H, the start is at height h1. The offset grows by La - L1
            // when La is larger, and by another Hext when L1 + Hext exceeds La, so it clears the
            // L1 and La dimension lines.
            pa1 = new double[2] { pa2[0], pa2[1] - scarpa.H + scarpa.h1 };
            pb1 = new double[2] { pa1[0] + Hext, pa2[1] };            
            if (scarpa.La > scarpa.L1) pb1[0] += scarpa.La - scarpa.L1;
            if (scarpa.L1 + Hext > scarpa.La) pb1[0] += Hext;
            
            D = blk4.AddDimAligned(pa1, pa2, pb1);
            try
            {
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                D.ToolTip = "altezza h1 [mm]";
                // A second dimension from h1 down to 0 is added only for positive h1; the first
                // one is drawn either way.
                if (scarpa.h1>0)
                {
                    pa2 = new double[2] { pa1[0], 0 };
                    D = blk4.AddDimAligned(pa1, pa2, pb1);
                    D.LayerName = Layer_quote;
                    D.StyleName = st.StyleName;
                    D.ToolTip = "altezza h1 [mm]";
                }
            }
            catch { }
            //--------------------------------------------
            // larghezza appoggio
            pa1 = new double[2] { Pm[0], 0 };
            pa2 = new double[2] { pa1[0] + scarpa.La, pa1[1] };
            pb1 = new double[2] { pa2[0], pa2[1] - Hext };
            D = blk4.AddDimAligned(pa1, pa2, pb1);
            try
            {
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                D.ToolTip = "larghezza di appoggio La [mm]";
                D.dimText = "La = " + scarpa.La.ToString();
            }
            catch { }
            // quote precarico
            val = piastra_J.Forature[0].dist_lato_long;
            pa1 = new double[2] { Pm[0], H };
            pa2 = new double[2] { pa1[0] + val, pa1[1] };
            pb1 = new double[2] { pa2[0], pa2[1] + Hext };
            D = blk4.AddDimAligned(pa1, pa2, pb1);
            try
            {
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                for (i = 1; i < scarpa.connettore_portata.foratura.numero_file_long; i++)
                {
                    pa1 = new double[2] { pa2[0], pa2[1] };
                    pa2 = new double[2] { pa2[0] + scarpa.connettore_portata.dist_a2, pa1[1] };
                    pb1 = new double[2] { pa2[0], pa2[1] + Hext };
                    D = blk4.AddDimAligned(pa1, pa2, pb1);
                    D.LayerName = Layer_quote;
                    D.StyleName = st.StyleName;
                }
                pa1 = new double[2] { Pm[0] + scarpa.L1, H };
                D = blk4.AddDimAligned(pa1, pa2, pb1);
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                D.ToolTip = "dist e2 [mm]";
            }
            catch
            {
            }
            // A J drilling that is null or has no holes leaves the J hole dimensions out.
            if (forJconnettori == null || forJconnettori.Fori.Count == 0) return;
            // Vertical chain for the J holes: top edge to the first hole, then numero_file_trasv -
            // 1 links of passo_long. The offset is the smaller of Hext/2 and d/2 + 5; d=12 gives
            // min(10, 11) = 10.
            C1 = new double[2] { forJconnettori.Fori[0].Pin[0], forJconnettori.Fori[0].Pin[1] };

            pa1 = new double[2] { Pm[0] + C1[0], H };
            pa2 = new double[2] { pa1[0], C1[1] };
            pb1 = new double[2] { pa2[0] - Math.Min(Hext / 2, forJconnettori.d / 2 + 5), pa2[1] };
            D = blk4.AddDimAligned(pa1, pa2, pb1);
            try
            {
                D.LayerName = Layer_quote;
                D.StyleName = st.StyleName;
                for (i = 1; i < piastra_J.Forature[0].numero_file_trasv; i++)
                {
                    pa1 = new double[2] { pa1[0], pa2[1] - piastra_J.Forature[0].passo_long };
                    pb1 = new double[2] { pb1[0], pa1[1] };
                    D = blk4.AddDimAligned(pa1, pa2, pb1);
                    D.LayerName = Layer_quote;
                    D.StyleName = st.StyleName;
                    D.ToolTip = "passo fori J [mm]";
                    pa2 = new double[2] { pa1[0], pa1[1] };
                }
                // The hole-size label hangs from the last hole of the J plate's first drilling,
                // past L1 + 10 and 10 + d/2 below it, with a 5-long tick and the text 2 beyond.
                clForo foroJ = piastra_J.Forature[0].Fori[piastra_J.Forature[0].Fori.Count - 1];
                pa1 = new double[2] { Pm[0] + foroJ.Pin[0], foroJ.Pin[1] };
                pa2 = new double[2] { Pm[0] + scarpa.L1 + 10, pa1[1] - 10 - forJconnettori.d / 2 };
                line = blk4.AddLine(pa1, pa2);
                line.LayerName = Layer_linee_costruzione;
                pa1 = new double[2] { pa2[0] + 5, pa2[1] };

                line = blk4.AddLine(pa1, pa2);
                line.LayerName = Layer_linee_costruzione;
                pa1 = new double[2] { pa1[0] + 2, pa1[1] - Hquote };
                lName = Progetto.settings.dxf_symbol_fi + forJconnettori.d.ToString();
                tx = blk4.AddText(lName, pa1, st.TextHeight);
                tx.LayerName = Layer_testi;
            }
            catch
            {
            }
        }
        
     }
}
