/*
 * Static helpers of the clFunctionsGen partial class. They look up walls and openings in lists,
 * hand out the lowest free number for walls and joints, renumber joints, and run 2D geometry on
 * double[] points with x at index 0 and y at index 1. Vertex_pl_rect_sagomato_vert builds a
 * rectangle outline whose sides are cut by profile polylines; it relies on List_db_ordina_vert to
 * orient each profile and on geomInters to clip it. Travi_calcola_sagomature_top_intersezioni uses
 * geomPolar and geomInters to set each beam's chamfer values against a neighbouring beam of the
 * same joint. The node-alignment methods may replace a node with the second match that
 * func_FindAll_nodi3D returns from the full node list. geomPolar and geomInters round their
 * results to 4 decimals, so every point built on them carries that rounding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.DirectoryServices;
using ixraVel;
using System.Linq.Expressions;


namespace ixraVel
{
    partial class clFunctionsGen
    {
        //********************** inizio parete: funzioni
        public static clParete_PlatformFrame func_find_paretePF_fili_piano(int filo_in,int filo_fin , int piano, ref List<clParete_PlatformFrame> listx)
        {
            // Returns the first wall on the given floor whose two end wires carry the two
            // requested numbers, in either order. A null list or no match gives null. Example:
            // filo_in=3 and filo_fin=7 match a wall whose filo_in.numero is 7 and whose
            // filo_fin.numero is 3.
            clParete_PlatformFrame o = null;
            if (listx == null)
            {
                return null;
            }
            foreach (clParete_PlatformFrame item in listx)
            {
                if (item.piano == piano)
                {
                    // Each requested number may sit at either end, so wall direction does not
                    // matter. When both requested numbers are equal, a wall with just one end
                    // carrying that number also matches.
                    if (item.filo_in.numero == filo_in || item.filo_fin.numero == filo_in)
                    {
                        if (item.filo_in.numero == filo_fin || item.filo_fin.numero == filo_fin)
                        {
                            return item;
                        }
                    }
                }
            }
            return o;
        }
        //*********************** inizio parete
        public static clApertura func_find_apertura(string voce, int numero, ref List<clApertura> listx)
        { 
            // Only numero is compared; voce plays no part in the search. List.Find gives the first
            // match, or null when none matches.
            return listx.Find(p => p.numero == numero);
        }
        //********************** inizio parete: funzioni
        public static int get_numero_paretePF_new(ref List<clParete_PlatformFrame> Pareti)
        {
            int ret = 0;  
            clParete_PlatformFrame val;
            // Candidates run from 1 to Count+1. Count walls can hold at most Count distinct
            // numbers, so one candidate is free and the loop returns it. Example: numbers {1,2,4}
            // give 3, and {1,2,3} give 4.
            for (int i = 1; i < Pareti.Count + 2; i++)
            {
                val = Pareti.Find(item => item.numero == (i));
                if (val == null)
                {
                    return i;
                }
            }
            return ret;
        }
        /// <summary>
        /// Finds the lowest free joint number from start on (from 1 when start is below 1).
        /// </summary>
        public static int get_numero_unione_new(ref List<clUnione> Listx, int start = 0)
        {
            int ret = 0;
            clUnione val;
            if (start < 1)
            {
                start = 1;
            }
            // start is lowered by one so that the first candidate, i+start with i=1, equals the
            // requested start. Example: start=5 tries 5, 6, ...; with joints {5,6} it returns 7.
            // There are Count+1 candidates, so one of them is free.
            start = start - 1;
            for (int i = 1; i < Listx.Count + 2; i++)
            {
                val = Listx.Find(item => item.numero == (i + start));
                if (val == null)
                {
                    return i + start;
                }
            }
            return ret;
        }
        /// <summary>
        /// Renumbers the joints in place, starting from istart. Mode 1 gives consecutive numbers in
        /// list order, skipping nulls, then calls unioni_sort_by on the list. Mode 0 shifts every
        /// number by the same amount so the smallest becomes istart, keeping the gaps. Any other
        /// mode, or istart below 1, changes nothing. Both modes write the new number as text into
        /// scheda_nodo_tipo.
        /// </summary>
        public static void unioni_rinumera(ref List<clUnione> Unioni, int istart = 1, int iprogressivo = 1)
        {
            if(istart<1)
            {
                return;
            }
            if (Unioni.Count == 0)
            {
                return;
            }
            int new_num = istart;
            if (iprogressivo == 1)
            {
                foreach (clUnione item in Unioni)
                {
                    if (item != null)
                    {
                        item.scheda_nodo_tipo = new_num.ToString();
                        item.numero = new_num;
                        new_num++;
                    }
                }
                unioni_sort_by(Unioni);
                return;
            }
            if (iprogressivo == 0)
            {
                //min number:
                int min_number = -1;
                // min_number starts at -1 as an "unset" marker, so the first non-null joint always
                // sets it.
                foreach (clUnione item in Unioni)
                {
                    if (item != null)
                    {
                        if (item.numero < min_number || min_number < 0)
                        {
                            min_number = item.numero;
                        }
                    }
                }
                // Example: numbers {10,12,15} with istart=1 give dif_numero=-9, and the joints
                // become {1,3,6}.
                int dif_numero = istart - min_number;
                foreach (clUnione item in Unioni)
                {
                    if (item != null)
                    {
                        item.numero = item.numero + dif_numero;
                        item.scheda_nodo_tipo = item.numero.ToString();
                    }
                }
            }
        }
        //**********************************************
        public static double[] geomInters(int opt, double[] P1, double[] P2, double[] P3, double[] P4)
        {
            //return: x,y intersection point
            double[] retPt = new double[2];
            //opt:
            // 0: get intersection point considered infinite retta1/2
            // 1: get intersectione point of retta1 with eventual segment retta 2
            // 2: get intersectione point of retta2 with eventual segment retta 1
            // 3: get intersectione point of eventual segment retta1/2
            if (P1 == null || P2 == null || P3 == null || P4 == null) { return null; }
            // A zero-length segment has no direction, so it yields null, just like a null point.
            if (geomDistance(P1, P2) == 0) { return null; }
            if (geomDistance(P3, P4) == 0) { return null; }
            //coefficiente angolare retta 1
            double m1 = (P2[1] - P1[1]) / (P2[0] - P1[0]);
            //coefficiente angolare retta 2
            double m2 = (P4[1] - P3[1]) / (P4[0] - P3[0]);
            double xinters = 0;
            // Equal slopes mean parallel or coincident lines, which have no single crossing.
            if (m1 == m2)
            {
                return null;
            }
            double xP1 = P1[0];
            double xP3 = P3[0];
            double yP1 = P1[1];
            double yP3 = P3[1];
            // Solving m1(x-x1)+y1 = m2(x-x3)+y3 for x gives x = (m1*x1 - y1 - m2*x3 + y3)/(m1-m2).
            // Example: line (0,0)-(1,1) has m1=1 and line (0,2)-(2,0) has m2=-1, so ret=2, x=1 and
            // y=1.
            double ret = m1 * xP1 - yP1 - m2 * xP3 + yP3;
            xinters = ret / (m1 - m2);
            double yinters = m1 * (xinters - xP1) + yP1;
            if (System.Math.Abs(System.Math.Round(P2[0] - P1[0], 5)) == 0)
            {
                xinters = xP1;
                yinters = m2 * (xinters - xP3) + yP3;
            }
            if (System.Math.Abs(System.Math.Round(P3[0] - P4[0], 5)) == 0)
            {
                xinters = xP3;
                yinters = m1 * (xinters - xP1) + yP1;
            }
            int rounding = 4;
            retPt = new double[2] { System.Math.Round(xinters, rounding), System.Math.Round(yinters, rounding) };
            if (opt <= 0) { return retPt; } //restituisci intersezione tra due rette infinite
            if (opt == 1 || opt == 3)
            {
                //verifica intersezione da retta 1 elongata su retta2
                if (retPt != null)
                {
                    // The variables are reused here as scratch. The point already lies on the
                    // infinite line, so it is on segment P3-P4 exactly when neither of its
                    // distances to the ends exceeds the segment length. Example: segment
                    // (0,0)-(2,0) and point (3,0) give distances 3 and 1 against length 2, so the
                    // result is null.
                    xP1 = geomDistance(P3, retPt); xP3 = geomDistance(P4, retPt); xinters = geomDistance(P3, P4);
                    if (xinters < Math.Max(xP1, xP3))
                    {
                        return null;
                    }
                }
            }
            if (opt == 2 || opt == 3)
            {
                //verifica intersezione da retta 2 elongata su retta1
                if (retPt != null)
                {
                    // Same on-segment test, this time against P1-P2. opt 3 runs both tests, so the
                    // point must lie on both segments.
                    xP1 = geomDistance(P1, retPt); xP3 = geomDistance(P2, retPt); xinters = geomDistance(P1, P2);
                    if (xinters < Math.Max(xP1, xP3))
                    {
                        return null;
                    }
                }
            }
            return retPt;
        }
        //
        public static double[,] Vertex_pl_rect_sagomato_vert(double[] P1, double b, double h, List<double[]> ListSagomIn, List<double[]> ListSagomFin)
        {
            // Builds the outline of a rectangle with lower-left corner P1, width b and height h.
            // Its left side is replaced by the part of the ListSagomIn polyline inside the
            // rectangle, and its right side by the part of ListSagomFin. Points run up the left
            // side, across the top and down the right side, and the result is converted to a 2D
            // array.
            List<double[]> ListRet = new List<double[]>();
            if (ListSagomIn == null)
            {
                ListSagomIn = new List<double[]>();
            }
            if (ListSagomFin == null)
            {
                ListSagomFin = new List<double[]>();
            }
            // The left profile is oriented by increasing y and the right one by decreasing y,
            // matching the direction each side is walked. A profile with fewer than two points
            // comes back empty and counts as no profile.
            ListSagomIn = List_db_ordina_vert(ListSagomIn, 1);
            ListSagomFin = List_db_ordina_vert(ListSagomFin, 0);


            if (P1 == null)
            {
                return null;
            }
            if (P1.Length < 2)
            {
                return null;
            }
            double x0_min, x0_max, y0_min, y0_max, z0_min, z0_max;

            // x0_min and x0_max start at the rectangle's left and right x. y0_min and z0_min serve
            // below as the bottom and top y of the rectangle.
            x0_min = P1[0]; x0_max = P1[0] + b; y0_min = P1[1]; y0_max = P1[0]; z0_min = P1[1] + h; z0_max = P1[0];
            int i;
            // Corners: Vdown0 is bottom-right, Vup0 is top-left and Vup1 is top-right.
            double[] Vdown0 = new double[2] { P1[0] + b, P1[1] };
            double[] Vup0 = new double[2] { P1[0], P1[1] + h };
            double[] Vup1 = new double[2] { P1[0] + b, P1[1] + h };
            double[] Pt;
            foreach (double[] item in ListSagomIn)
            {
                if (item == null)
                {
                    return null;
                }
                if (item.Length < 2)
                {
                    return null;
                }
                // x0_min ends as the largest x of the left profile, never below P1[0]. If no
                // profile point lies right of P1, the test below keeps the plain left edge.
                x0_min = Math.Max(item[0], x0_min);
            }
            foreach (double[] item in ListSagomFin)
            {
                if (item == null)
                {
                    return null;
                }
                if (item.Length < 2)
                {
                    return null;
                }
                // x0_max ends as the smallest x of the right profile. If no profile point lies
                // left of the right edge, the plain right edge is kept.
                x0_max = Math.Min(item[0], x0_max);
            }
            if (P1[0] >= x0_min)
            {
                ListRet.Add(P1); ListRet.Add(Vup0);
            }
            else
            {
                int ct = ListSagomIn.Count;
                List<double[]> ListInters = new List<double[]>();
                // Walks each left-profile segment Pi-Pf in order. A segment lying wholly below the
                // bottom or above the top is skipped. Example: P1=(0,0), b=10, h=5 and profile
                // (2,3),(4,6) give (2,3), then the top crossing (3.3333,5), then the added bottom
                // point (2,0) in front.
                for (i = 0; i < ct - 1; i++)
                {
                    double[] Pi = ListSagomIn[i];
                    double[] Pf = ListSagomIn[(i + 1)];
                    if (Math.Max(Pf[1], Pi[1]) < y0_min) { continue; }
                    if (Math.Min(Pf[1], Pi[1]) > z0_min) { continue; }
                    // Looks for where the segment crosses the bottom edge, with both segments
                    // bounded.
                    Pt = geomInters(3, P1, Vdown0, Pi, Pf);
                    if (Pt == null)
                    {
                        // When there is no bottom crossing, the segment's ends that lie strictly
                        // between bottom and top are kept. A point equal to the last one kept is
                        // skipped, so shared ends of consecutive segments appear once.
                        if (Pi[1] < z0_min && Pi[1] > y0_min) 
                        {
                            if (ListInters.Count > 0)
                            {
                                double dist = geomDistance(Pi, ListInters[ListInters.Count - 1]);
                                if (dist > 0) 
                                {
                                    ListInters.Add(Pi);
                                }
                            }
                            else
                            {
                                ListInters.Add(Pi);
                            }
                        }
                        if (Pf[1] < z0_min && Pf[1] > y0_min)
                        {
                            if (ListInters.Count > 0)
                            {
                                double dist = geomDistance(Pf, ListInters[ListInters.Count - 1]);
                                if (dist > 0)
                                {
                                    ListInters.Add(Pf);
                                }
                            }
                            else
                            {
                                ListInters.Add(Pf);
                            }
                        }
                    }
                    if (Pt != null)
                    {
                        ListInters.Add(Pt);
                    }
                    // A crossing with the top edge means the profile leaves the rectangle there,
                    // so it closes the left side and ends the walk.
                    Pt = geomInters(3, Vup0, Vup1, Pi, Pf);
                    if (Pt != null)
                    {
                        ListInters.Add(Pt);
                        break;
                    }
                }
                if (ListInters.Count > 0)
                {
                    ct = ListInters.Count;
                    if (ct > 0)
                    {
                        Pt = ListInters[0];
                        // When the first point is above the bottom, a point at the same x on the
                        // bottom edge is added. It is inserted at the start of the list.
                        if (Pt[1] > P1[1])
                        {
                            ListInters.Insert(0, new double[2] { Pt[0], P1[1] });
                        }
                    }
                    ct = ListInters.Count;
                    if (ct > 0)
                    {
                        // If the last kept point is below the top, a point at the same x on the
                        // top edge is appended to finish the left side.
                        Pt = ListInters[ct - 1];
                        if (Pt[1] < Vup0[1])
                        {
                            ListInters.Add(new double[2] { Pt[0], Vup0[1] });
                        }
                    }
                    foreach (double[] item in ListInters)
                    {
                        ListRet.Add(item);
                    }
                }
                else
                {
                    // No part of the profile falls inside the rectangle, so the straight left edge
                    // is used.
                    ListRet.Add(P1); ListRet.Add(Vup0);
                }
            }
            if (Vdown0[0] <= x0_max)
            {
                // Plain right edge, walked top to bottom.
                ListRet.Add(Vup1); ListRet.Add(Vdown0);
            }
            else
            {
                int ct = ListSagomFin.Count;
                List<double[]> ListInters = new List<double[]>();
                // The right profile is walked top to bottom. Only crossings with the top edge
                // (Vup1 to Vup0) are added here, and there is no break, so every segment is
                // examined.
                for (i = 0; i < ct - 1; i++)
                {
                    double[] Pi = ListSagomFin[i];
                    double[] Pf = ListSagomFin[(i + 1)];
                    if (Math.Max(Pf[1], Pi[1]) < y0_min) { continue; }
                    if (Math.Min(Pf[1], Pi[1]) > z0_min) { continue; }
                    Pt = geomInters(3, Vup1, Vup0, Pi, Pf);
                    if (Pt == null)
                    {
                        if (Pi[1] < z0_min && Pi[1] > y0_min)
                        {
                            if (ListInters.Count > 0)
                            {
                                double dist = geomDistance(Pi, ListInters[ListInters.Count - 1]);
                                if (dist > 0)
                                {
                                    ListInters.Add(Pi);
                                }
                            }
                            else
                            {
                                ListInters.Add(Pi);
                            }
                        }
                        if (Pf[1] < z0_min && Pf[1] > y0_min)
                        {
                            if (ListInters.Count > 0)
                            {
                                double dist = geomDistance(Pf, ListInters[ListInters.Count - 1]);
                                if (dist > 0)
                                {
                                    ListInters.Add(Pf);
                                }
                            }
                            else
                            {
                                ListInters.Add(Pf);
                            }
                        }
                    }
                    if (Pt != null)
                    {
                        ListInters.Add(Pt);
                    }
                }
                if (ListInters.Count > 0)
                {
                    ct = ListInters.Count;
                    if (ct > 0)
                    {
                        Pt = ListInters[0];
                        // If the first point is below the top, a point at its x on the top edge is
                        // put in front, so the outline steps straight across from Vup0.
                        if (Pt[1] < Vup1[1])
                        {
                            ListInters.Insert(0, new double[2] { Pt[0], Vup1[1] });
                        }
                    }
                    ct = ListInters.Count;
                    if (ct > 0)
                    {
                        Pt = ListInters[ct - 1];
                        // If the last point is above the bottom, a point at its x on the bottom
                        // edge is appended.
                        if (Pt[1] > Vdown0[1])
                        {
                            ListInters.Add(new double[2] { Pt[0], Vdown0[1] });
                        }
                    }
                    foreach (double[] item in ListInters)
                    {
                        ListRet.Add(item);
                    }
                }
                else
                {
                    ListRet.Add(Vup1); ListRet.Add(Vdown0);
                }
            }
            double[,] ArrRet = get_array_db_from_List_double(ListRet);
            return ArrRet;
        }
        /// <summary>
        /// Recomputes each beam's top outline, then sets its left chamfer values from where it
        /// meets a neighbouring beam of the joint. Null beams are skipped, and so are columns (tag
        /// "colonna") when isolotravi is 1. Any exception is shown in a message box, and the method
        /// returns 1 either way.
        /// </summary>
        public static int Travi_calcola_sagomature_top_intersezioni(ref clUnione unione, int isolotravi)
        {
            try
            {
                int i;
                int j;
                foreach (clTrave item in unione.travi)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    if(item.tag=="colonna" && isolotravi==1)
                    {
                        continue;
                    }
                    // All four chamfer values are zeroed before calcola_VertexList_top, so a beam
                    // that finds no qualifying neighbour below keeps zero chamfers. This pass does
                    // not check esiste.
                    item.smussatura_dx_dx=0; item.smussatura_dx_dz = 0; 
                    item.smussatura_sx_dx=0; item.smussatura_sx_dz = 0;
                    item.calcola_VertexList_top();
                }
                // i follows the position in unione.travi, skipped entries included, so i-1 and
                // iord lookups refer to list positions.
                i = -1;
                double rad = 0;
                double[] Pin;
                double[] Pin0;
                double[] Pt;
                double[] Pt2;
                double[] Pt3;
                double[] Pt4;
                double[] Pt4fin;
                double[] IntersTop;
                double[] IntersBot;
                double[] PtPolarIn;
                double[] PtPolarFin;
                clTrave trave0;
                foreach (clTrave item in unione.travi)
                {
                    i++;
                    if (item == null)
                    {
                        continue;
                    }
                    if (item.tag == "colonna" && isolotravi == 1)
                    {
                        continue;
                    }
                    if (item.esiste == 0)
                    {
                        continue;
                    }
                    // Rz is in degrees and is converted to radians for geomPolar.
                    rad = item.Rz * Math.PI / 180;
                    Pin = new double[2] { item.Pin[0], item.Pin[1] };
                    // Pt lies on the axis at the first coordinate of row 3 of VertexList_top,
                    // shifted h/2 to the right of the axis (angle minus 90 degrees). Pt2 is Pt
                    // moved L along the axis, so Pt-Pt2 is one long edge. PtPolarIn and PtPolarFin
                    // lie h/2 on either side of Pin and form the end line at Pin.
                    Pt = geomPolar(Pin, rad, item.VertexList_top[3,0]);
                    Pt = geomPolar(Pt, rad - Math.PI / 2, item.h / 2);
                    Pt2 = geomPolar(Pt, rad, item.L);
                    PtPolarIn = geomPolar(Pin, rad - Math.PI / 2, item.h / 2);
                    PtPolarFin = geomPolar(Pin, rad + Math.PI / 2, item.h / 2);
                    trave0 = new clTrave();
                    //provo su travi più alte
                    if (i == 0)
                    {
                        trave0 = unione.travi[unione.travi.Count - 1];
                    }
                    if(i>0)
                    {
                        trave0 = unione.travi[i - 1];
                    }
                    // For "gen01" joints the neighbour order follows iord. The search takes j from
                    // i-1 down to 0 and uses the first non-null beam at iord[j] with esiste not 0.
                    // Failing that, it takes j from the end of iord down to i+1. travi needs at
                    // least eight entries here; otherwise the index error ends in the message box.
                    if(unione.tipo2=="gen01")
                    {
                        //i, 4-i, 1-i, 5-i, 2-i, 6-i, 3-i, 7-i
                        trave0 = new clTrave();
                        trave0 = null;
                        int[] iord = new int[] { 0, 4, 1, 5, 2, 6, 3, 7 };
                        for (j = i - 1; j >= 0; j--)
                        {
                            int j0 = iord[j];
                            if(unione.travi[j0]!=null)
                            {
                                if (unione.travi[j0].esiste != 0)
                                {
                                    trave0 = new clTrave();
                                    trave0 = unione.travi[j0];
                                    break;
                                }
                            }
                        }
                        if(trave0==null)
                        {
                            for (j = iord.Length-1; j > i; j--)
                            {
                                int j0 = iord[j];
                                if (unione.travi[j0] != null)
                                {
                                    if (unione.travi[j0].esiste != 0)
                                    {
                                        trave0 = new clTrave();
                                        trave0 = unione.travi[j0];
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    
                    if (trave0 != null)
                    {
                        // Only a neighbour whose cut priority is at least this beam's own cuts it.
                        if(trave0.priorita_taglio>=item.priorita_taglio)
                        {
                            rad = trave0.Rz * Math.PI / 180;
                            Pin0 = new double[2] { trave0.Pin[0], trave0.Pin[1] };
                            // Pt3 sits on the neighbour's left side at its row-0 coordinate, and
                            // Pt4 on its right side at its row-3 coordinate. Pt4fin is Pt4 moved L
                            // along the neighbour's axis. Pt3-Pt4fin crosses the neighbour from
                            // one side to the other.
                            Pt3 = geomPolar(Pin0, rad, trave0.VertexList_top[0, 0]);
                            Pt3 = geomPolar(Pt3, rad + Math.PI / 2, trave0.h / 2);
                            Pt4 = geomPolar(Pin0, rad, trave0.VertexList_top[3, 0]);
                            Pt4 = geomPolar(Pt4, rad - Math.PI / 2, trave0.h / 2);
                            Pt4fin = geomPolar(Pt4, rad, trave0.L);
                            // IntersTop is where this beam's edge Pt-Pt2 meets Pt3-Pt4fin, with
                            // both segments bounded. Without it no chamfer is set.
                            IntersTop = geomInters(3, Pt, Pt2, Pt3, Pt4fin);
                            if (IntersTop != null)
                            {
                                // IntersBot is where this beam's end line meets the neighbour's
                                // right edge line, both taken as infinite lines.
                                IntersBot = geomInters(0, PtPolarIn , PtPolarFin, Pt4, Pt4fin);
                                // smussatura_sx_dx gets IntersTop's distance from the end line.
                                // smussatura_sx_dz starts at h/2 and drops to the distance from
                                // Pin to IntersBot when that is not larger. Example: with h=20, a
                                // distance of 6 gives dz=6, while 15 leaves dz at 10.
                                double dist = geomDistance_Pt_fromRetta2Pti(IntersTop, PtPolarIn, PtPolarFin);
                                double distz = 0;
                                item.smussatura_sx_dz = item.h / 2;
                                item.smussatura_sx_dx = dist;
                                if (IntersBot != null)
                                {
                                    distz  = geomDistance(IntersBot, Pin);
                                    if (distz <= item.h / 2)
                                    {
                                        item.smussatura_sx_dz = distz;
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception err_old)
            {
                MessageBox.Show("Impossibile calcolare correttamente le intersezioni delle travi:\nErr 89B\n:" + err_old.Message, "calcolo interseizoni travi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return 1;
        }
        //
        public static List<double[]> List_db_ordina_vert(List<double[]> ListV, int iasc = 1)
        {
            //iasc 0: decrescente
            //iasc 1: crescente
            List<double[]> NewList = new List<double[]>();
            // A null list, or one with fewer than two points, gives an empty list rather than the
            // input.
            if (ListV == null)
            {
                return NewList;
            }
            if (ListV.Count < 2)
            {
                return NewList;
            }
            //calcola ordinamento
            int index = 0;
            int ct = ListV.Count;
            // Every point is compared only with the first point's y. If any point breaks the
            // requested direction, the whole list is reversed; otherwise it is kept. Example with
            // iasc=1: y values 5,3,1 reverse to 1,3,5, and 2,5,1 reverse to 1,5,2.
            double prev = ListV[0][1];
            foreach (double[] p in ListV)
            {
                if (p == null) { continue; }
                if (p.Length < 2) { continue; }
                if (p[1] >= prev && iasc == 1) { continue; }
                if (p[1] <= prev && iasc != 1) { continue; }
                index = 1;
                break;
            }
            // Null points and points with fewer than two coordinates are dropped. index 0 appends
            // in order; index 1 inserts each point at the front, which reverses the order.
            foreach (double[] p in ListV)
            {
                if (p == null) { continue; }
                if (p.Length < 2) { continue; }
                if (index == 0)
                {
                    NewList.Add(p);
                }
                if (index == 1)
                {
                    NewList.Insert(0, p);
                }
            }
            return NewList;
        }
        //
        public static List<clNodo3D> correggi_ListNodi_su_allineamento(List<clNodo3D> ListNodi, double tolleranza_dist, ref List<clNodo3D> ListAllNodes)
            //estende gli allineamenti "dritti"
        {
            // Returns a new list in which each node with a non-empty num_descr is replaced by the
            // second node that func_FindAll_nodi3D finds for its number in ListAllNodes, when it
            // finds at least two. A null list gives null. Fewer than three nodes returns the same
            // list instance unchanged.
            List<clNodo3D> ListRet = new List<clNodo3D>();
            if (ListNodi == null)
            {
                return null;
            }
            int ct = ListNodi.Count;
            if (ct < 3)
            {
                return ListNodi;
            }
            double[] PtP1 = null;
            double[] PtP2 = null;
            List<int> ListDelNdx = new List<int>();
            int[] count1ll = new int[ct];
            double[] count1ll_ang = new double[ct];
            for (int i = 0; i < ct; i++)
            {
                clNodo3D nodoi = ListNodi[i];
                PtP1 = new double[2] { nodoi.x, nodoi.y };
                count1ll_ang[i] = -1;
                foreach (clNodo3D nodok in ListNodi)
                {
                    if (nodok.x == nodoi.x && nodok.y == nodoi.y)
                    {
                        continue;
                    }
                    PtP2 = new double[2] { nodok.x, nodok.y };
                    double ang = geomAngle(PtP1, PtP2);
                    ang = Math.Abs(Math.Cos(ang));
                    ang = System.Math.Round(ang, 5);
                    if (count1ll_ang[i] == -1)
                    {
                        count1ll_ang[i] = ang;
                    }
                    if (ang != count1ll_ang[i])
                    {
                        count1ll[i] = count1ll[i] + 1;
                    }
                }
            }
            for (int i = 0; i < ct; i++)
            {
                clNodo3D nodoi = ListNodi[i];
                // Every node is added first, so ListRet[i] corresponds to ListNodi[i] when it is
                // replaced below.
                ListRet.Add(ListNodi[i]);
                if (nodoi.num_descr == "")
                {
                    continue;
                }
                int numnodo = nodoi.numero;
                List<clNodo3D> ListNodi2 = new List<clNodo3D>();
                ListNodi2 = func_FindAll_nodi3D(numnodo, 0, 0, "", ref ListAllNodes);
                if (ListNodi2 == null)
                {
                    continue;
                }
                if (ListNodi2.Count < 2)
                {
                    continue;
                }
                ListRet[i] = new clNodo3D();
                ListRet[i] = ListNodi2[1];
            }
            return ListRet;
        }
        //
        public static List<clNodo3D> correggi_ListNodi_su_allineamento_all(List<clNodo3D> ListNodi, double tolleranza_dist, ref List<clNodo3D> ListAllNodes)
        //estende gli allineamenti "dritti"
        //le rientranze vengono cmq spostate
        {
            // Like correggi_ListNodi_su_allineamento, but null nodes are skipped, so ListRet can
            // be shorter and a replacement goes to the last added entry. Replacement happens only
            // when the list has exactly four nodes and the node does not coincide in plan with its
            // partner.
            List<clNodo3D> ListRet = new List<clNodo3D>();
            if (ListNodi == null)
            {
                return null;
            }
            int ct = ListNodi.Count;
            if (ct < 3)
            {
                return ListNodi;
            }
            List<int> ListDelNdx = new List<int>();
            for (int i = 0; i < ct; i++)
            {
                clNodo3D nodoi = ListNodi[i];
                if (nodoi == null) { continue; }
                ListRet.Add(nodoi);
                if (nodoi.num_descr == "")
                {
                    continue;
                }
                int numnodo = nodoi.numero;
                List<clNodo3D> ListNodi2 = new List<clNodo3D>();
                ListNodi2 = func_FindAll_nodi3D(numnodo, 0, 0, "", ref ListAllNodes);
                if (ListNodi2 == null)
                {
                    continue;
                }
                if (ListNodi2.Count < 2)
                {
                    continue;
                }
                if (ListNodi.Count != 4)
                {
                    continue;
                }
                // Partner indexes pair 0 with 3 and 1 with 2, both ways.
                int i2 = i + 1;//+1
                if (i == 3) { i2 = 0; }
                if (i == 2) { i2 = 1; }
                if (i == 0) { i2 = 3; }
                clNodo3D nodo2 = ListNodi[i2];
                double[] P1 = new double[2] { nodoi.x, nodoi.y };
                double dist = geomDistance(P1, new double[2] { ListNodi[i2].x, ListNodi[i2].y });
                // A node sitting on its partner's x,y position is kept as it is.
                if (dist <= 0)
                {
                    continue;
                }
                ListRet[ListRet.Count - 1] = new clNodo3D();
                ListRet[ListRet.Count - 1] = ListNodi2[1];
            }
            return ListRet;
        }
        //
        public static List<clNodo3D> geom_ListNodi_su_allineamento(clNodo3D nodo0, List<clNodo3D> ListNodi, double dir_allineamento_deg, double tolleranza_dist, bool bcorreggi, ref List<clNodo3D> ListAllNodes)
        {
            //verifica se i nodi della lista sono in traiettoria
            List<clNodo3D> ListRet = new List<clNodo3D>();
            if (ListNodi == null)
            {
                return null;
            }
            if (ListNodi.Count < 3)
            {
                return ListNodi;
            }
            if (nodo0 == null)
            {
                nodo0 = ListNodi[0];
            }
            // The reference line starts at nodo0, or at the first node when nodo0 is null, and
            // points dir_allineamento_deg degrees; its second point is 1000 units away.
            double[] PtP1 = new double[2] { nodo0.x, nodo0.y };
            double[] PtP2 = geomPolar(PtP1, dir_allineamento_deg * Math.PI / 180, 1000);
            double dist0 = -1;
            int ultimo_nodo_ndx = -1;
            List<int> ListIndexF = new List<int>();
            for (int i = 0; i < ListNodi.Count; i++)
            {
                clNodo3D nodoi = ListNodi[i];
                double[] arr_nodo = new double[2] { ListNodi[i].x, ListNodi[i].y };
                double di = geomDistance(arr_nodo, PtP1);
                double angi = geomAngle(PtP1, arr_nodo);
                // dist0 tracks the farthest node lying exactly in the line direction (within 0.01
                // rad). Corrections below run only when such a node exists.
                if(Math.Abs(angi-dir_allineamento_deg * Math.PI / 180)<0.01)
                {
                    dist0 = System.Math.Max(dist0, di);
                }
                // A node on nodo0 itself is kept, and the distance-to-line test is skipped for it.
                if (di == 0)
                {
                    ListRet.Add(nodoi);
                    continue;
                }
                di = geomDistance_Pt_fromRetta2Pti(arr_nodo, PtP1, PtP2);
                if (di <= tolleranza_dist)
                {
                    ListRet.Add(nodoi);
                }
                // Without bcorreggi, nodes farther than the tolerance are dropped. With it, they
                // are kept and their index is recorded for replacement.
                if (di > tolleranza_dist && bcorreggi)
                {
                    //correggi
                    ultimo_nodo_ndx = i;
                    ListIndexF.Add(ultimo_nodo_ndx);
                    ListRet.Add(nodoi);
                    continue;
                }
            }
            // With bcorreggi every node is added exactly once, so ListRet positions equal ListNodi
            // positions and ListRet[index] is the node that failed the test. That node is swapped
            // for the second match func_FindAll_nodi3D returns for its number.
            if (ListIndexF.Count > 0)
            {
                if (dist0 > 0)
                {
                    if (bcorreggi)
                    {
                        foreach (int index in ListIndexF)
                        {
                            if (index < ListRet.Count)
                            {
                                int numnodo = ListNodi[index].numero;
                                List<clNodo3D> ListNodi2 = new List<clNodo3D>();
                                ListNodi2 = func_FindAll_nodi3D(numnodo, 0, 0, "", ref ListAllNodes);
                                if (ListNodi2 != null)
                                {
                                    if (ListNodi2.Count >= 2)
                                    {
                                        ListRet[index] = new clNodo3D();
                                        ListRet[index] = ListNodi2[1];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ListRet;
        }
        //
        public static int geom_giacitura_ListPunti3D_vert_orizz(List<clNodo3D> ListNodi)
        {
            // Returns 0 for a null list, fewer than three nodes, or no node more than 10 from the
            // first in plan. It returns 2 when the height spread is under 10, or when some node
            // lies off the plan line through the first two distinct points by more than 0.2 times
            // the spread. It returns 1 when all nodes project onto one plan line, that is, a
            // vertical plane.
            List<double[]> ListPti = new List<double[]>();
            if (ListNodi == null)
            {
                return 0;
            }
            if (ListNodi.Count < 3)
            {
                return 0;
            }
            double[] Primo = new double[2] { ListNodi[0].x, ListNodi[0].y };
            double[] Secondo = null;
            int i = 0;
            int ct = ListNodi.Count;
            double[] zz;
            // Min and max both start at the lower z of the first two nodes; the loop over all
            // nodes then widens them.
            zz = new double[2] { Math.Min(ListNodi[0].z, ListNodi[1].z), Math.Min(ListNodi[0].z, ListNodi[1].z) };
            foreach (clNodo3D item in ListNodi)
            {
                if (item.z < zz[0])
                {
                    zz[0] = item.z;
                }
                if (item.z > zz[1])
                {
                    zz[1] = item.z;
                }
            }
            double DeltaZ = zz[1] - zz[0];
            // A height spread under 10 is treated as flat.
            if (DeltaZ < 10)
            {
                return 2;
            }
            for (i = 1; i < ct; i++)
            {
                clNodo3D item = ListNodi[i];
                if (item == null)
                {
                    continue;
                }
                double[] ptemp = new double[2] { item.x, item.y };
                if (geomDistance(ptemp, Primo) > 10)
                {
                    Secondo = new double[2] { ptemp[0], ptemp[1] };
                    break;
                }
            }
            if (Secondo == null)
            {
                return 0;
            }
            // The walk continues from Secondo's index, since earlier nodes lie within 10 of the
            // first point. Example: a spread of 300 allows up to 60 off the line.
            for (; i < ct; i++)
            {
                clNodo3D item = ListNodi[i];
                if (item == null)
                {
                    continue;
                }
                double[] ptemp = new double[2] { item.x, item.y };
                double dist = geomDistance_Pt_fromRetta2Pti(ptemp, Primo, Secondo);
                if (dist > 0.2 * DeltaZ)
                {
                    return 2;
                }
            }
            return 1;
        }//
        public static double[] geom_Box3D_ListPt(List<double[]> ListPt, double[,] VertexList = null)
            //ritorna un array che rappresenta il box bounding:
            //minimo e massimo punto --> vertici
        {
            // VertexList is used only when ListPt is null. The result is [minx, miny, minz, maxx,
            // maxy, maxz]. An empty or unusable input gives all zeros.
            if (ListPt == null && VertexList != null)
            {
                ListPt = get_List_db_from_Array(VertexList);
            }
            double[] ret_array = new double[6];
            if (ListPt == null)
            {
                return ret_array;
            }
            if (ListPt.Count == 0)
            {
                return ret_array;
            }  
            if (ListPt[0].Length != 2 && ListPt[0].Length != 3)
            {
                return ret_array;
            }
            // The bounds start from the first point. Its z entries stay 0 when it has only two
            // coordinates, and later 2D points leave z untouched.
            ret_array[0] = ListPt[0][0]; ret_array[1] = ListPt[0][1];
            if (ListPt[0].Length > 2)
            {
                ret_array[2] = ListPt[0][2];
            }
            ret_array[3] = ListPt[0][0]; ret_array[4] = ListPt[0][1];
            if (ListPt[0].Length > 2)
            {
                ret_array[5] = ListPt[0][2];
            }
            for (int i = 1; i < ListPt.Count; i++)
            {
                // Points with neither 2 nor 3 coordinates are skipped.
                if (ListPt[i].Length != 2 && ListPt[i].Length != 3)
                {
                    continue;
                }
                ret_array[0] = Math.Min(ret_array[0], ListPt[i][0]);
                ret_array[1] = Math.Min(ret_array[1], ListPt[i][1]);
                if (ListPt[i].Length > 2)
                {
                    ret_array[2] = Math.Min(ret_array[2], ListPt[i][2]);
                }
                ret_array[3] = Math.Max(ret_array[3], ListPt[i][0]);
                ret_array[4] = Math.Max(ret_array[4], ListPt[i][1]);
                if (ListPt[i].Length > 2)
                {
                    ret_array[5] = Math.Max(ret_array[5], ListPt[i][2]);
                }  
            }
            return ret_array;
        }
        //
        public static double[] geomPolar(double[] Pin, double angle, double Length)
        // si ritorna le coordinate di un punto ruotato <angle> da<Pin> e posto alla <distance> da punto iniziale
        {
            // angle is in radians, and both coordinates are rounded to 4 decimals. Example: Pin
            // (0,0), angle pi/2 and Length 10 give (0,10), since the tiny cosine term rounds away.
            double[] P1 = new double[2];
            int round0 = 4;
            P1[0] = System.Math.Round(Pin[0] + Length * System.Math.Cos(angle), round0);
            P1[1] = System.Math.Round(Pin[1] + Length * System.Math.Sin(angle), round0);
            return P1;
        }//chiusura funzione calcolo coordinate polari punto
        public static double[] geomPoint2D_rotated(double[] Pin, double[] Pcentre, double angle_rad)
        {
            // Rotates Pin about Pcentre by angle_rad, counterclockwise for positive angles. It
            // finds Pin's polar angle about the centre from atan(|y/x|) fixed up by quadrant, then
            // places the point at the same distance with geomPolar. Example: Pin (2,1), centre
            // (1,1) and pi/2 give (1,2).
            double[] ret = new double[2];
            double x = Pin[0] - Pcentre[0];
            double y = Pin[1] - Pcentre[1];
            double dist = System.Math.Sqrt(x * x + y * y);
            double[] centro = new double[2] { Pcentre[0], Pcentre[1] };
            double ang = System.Math.Atan(System.Math.Abs(y / x));
            double angRot = geomAngle(Pcentre, Pin);
            //senza correzioni:
            if (x == 0 && y > 0)
            {
                //reset ang
                ang = System.Math.PI / 2;
            }
            // Straight down is given as 3pi/2 and the fourth quadrant as -ang; both name the same
            // directions, and geomPolar accepts either.
            if (x == 0 && y < 0)
            {
                //reset ang
                ang = 3 * System.Math.PI / 2;
            }
            if (x > 0 && y == 0)
            {
                //reset ang
                ang = 0;
            }
            if (x < 0 && y == 0)
            {
                //reset ang
                ang = System.Math.PI;
            }
            //almeno uno dei centri gradi e' nei quadrnati III o IV
            if (x > 0 && y < 0)
            {
                //reset ang
                ang = -ang;
            }
            //almeno uno dei centri gradi e' nei quadrnati III o IV
            if (x < 0 && y < 0)
            {
                //reset ang
                ang = System.Math.PI + ang;
            }
            //almeno uno dei centri gradi e' nei quadrnati III o IV
            if (x < 0 && y > 0)
            {
                //reset ang
                ang = System.Math.PI - ang;
            }
            ret = geomPolar(centro, ang + angle_rad, dist);
            // A point on the centre has no polar angle (ang is NaN there) and stays on the centre.
            if(dist==0)
            {
                ret = new double[] { Pcentre[0], Pcentre[1] };
            }
            return ret;
        }//------------------------
        public static double[] geomPoint2D_rotated(double[] Pin, double angle_rad)
        {
            // Same rotation, about the origin. A point at the origin comes back as (0,0).
            double[] ret = new double[2];
            double x = Pin[0];
            double y = Pin[1];
            double dist = System.Math.Sqrt(x * x + y * y);
            double[] centro = new double[2];
            double ang = System.Math.Atan(System.Math.Abs(y / x));
            //senza correzioni:
            if (x == 0 && y > 0)
            {
                //reset ang
                ang = System.Math.PI / 2;
            }
            if (x == 0 && y < 0)
            {
                //reset ang
                ang = 3 * System.Math.PI / 2;
            }
            if (x > 0 && y == 0)
            {
                //reset ang
                ang = 0;
            }
            if (x < 0 && y == 0)
            {
                //reset ang
                ang = System.Math.PI;
            }
            //almeno uno dei centri gradi e' nei quadrnati III o IV
            if (x > 0 && y < 0)
            {
                //reset ang
                ang = -ang;
            }
            //almeno uno dei centri gradi e' nei quadrnati III o IV
            if (x < 0 && y < 0)
            {
                //reset ang
                ang = System.Math.PI + ang;
            }
            //almeno uno dei centri gradi e' nei quadrnati III o IV
            if (x < 0 && y > 0)
            {
                //reset ang
                ang = System.Math.PI - ang;
            }
            ret = geomPolar(centro, ang + angle_rad, dist);
            if (dist == 0)
            {
                ret = new double[2];
            }
            return ret;
        }//------------------------
        public static double[] geomPoint2D_rotated_2(double[] Pin, double dx,double dy, double angle_rad)
        {
            // Shifts Pin by (dx,dy) first, then rotates the result about the origin. Example: Pin
            // (1,0), dx=0, dy=1 and pi/2 give (1,1) at angle pi/4, rotated to (-1,1).
            double[] ret = new double[2];
            double x = Pin[0] + dx;
            double y = Pin[1] + dy;
            double dist = System.Math.Sqrt(x * x + y * y);
            double[] centro = new double[2];
            double ang = System.Math.Atan(System.Math.Abs(y / x));
            //senza correzioni:
            if (x == 0 && y > 0)
            {
                //reset ang
                ang = System.Math.PI / 2;
            }
            if (x == 0 && y < 0)
            {
                //reset ang
                ang = 3 * System.Math.PI / 2;
            }
            if (x > 0 && y == 0)
            {
                //reset ang
                ang = 0;
            }
            if (x < 0 && y == 0)
            {
                //reset ang
                ang = System.Math.PI;
            }
            //almeno uno dei centri gradi e' nei quadrnati III o IV
            if (x > 0 && y < 0)
            {
                //reset ang
                ang = -ang;
            }
            //almeno uno dei centri gradi e' nei quadrnati III o IV
            if (x < 0 && y < 0)
            {
                //reset ang
                ang = System.Math.PI + ang;
            }
            //almeno uno dei centri gradi e' nei quadrnati III o IV
            if (x < 0 && y > 0)
            {
                //reset ang
                ang = System.Math.PI - ang;
            }
            ret = geomPolar(centro, ang + angle_rad, dist);
            if (dist == 0)
            {
                ret = new double[2];
            }
            return ret;
        }//------------------------
        public static double[] geom_Jx_Jy_Jp_da_punti(List<double[]> ListPunti, double[,] ArrPt = null)
        {
            // Returns [Jx, Jy, Jp], the second moments of area of the polygon about the x and y
            // axes; Jp is left 0. Each edge adds (x1*y2 - x2*y1) times (y1²+y1*y2+y2²)/12 to Jx,
            // and the same with x to Jy. The sign follows vertex order: counterclockwise gives
            // positive values.
            double[] ret_arr = new double[3];
            if(ListPunti == null && ArrPt == null)
            {
                return ret_arr;
            }
            double Jx, Jy, fact, s, Jp;
            int I8 = 0;
            Jx = 0; Jy = 0; Jp = 0;
            double[] P2;
            //popola listpunti se fornito array 2D:
            List<double[]> listwork = new List<double[]>();
            if(ListPunti!=null)
            {
                // List points are copied as x,y pairs; null points and points with fewer than two
                // coordinates are skipped.
                foreach (double[] item in ListPunti)
                {
                    if (item == null)
                    { continue; }
                    else if (item.Length < 2)
                    { continue; }
                    listwork.Add(new double[2]{item[0], item[1]});
                }
            }
            if (ArrPt != null)
            {
                // The array replaces the list only when it has more than three rows.
                if (ArrPt.GetLength(0) > 3)
                {
                    listwork = new List<double[]>();
                    for (I8 = 0; I8 < ArrPt.GetLength(0); I8++)
                    {
                        listwork.Add(new double[2] { ArrPt[I8, 0], ArrPt[I8, 1] });
                    }
                }
            }
            if (listwork == null)
            {
                return ret_arr;
            }
            // Fewer than three vertices give zeros.
            if (listwork.Count < 3)
            {
                return ret_arr;
            }
            for (I8 = 0; I8 < listwork.Count; I8++)
            {
                if(listwork[I8].Length < 2)
                {
                    continue;
                }
                double x1=listwork[I8][0];
                double y1=listwork[I8][1];
                // The last vertex pairs with itself and adds nothing. The polygon counts as closed
                // only when the list repeats the first vertex at the end. Example: the unit square
                // (0,0),(1,0),(1,1),(0,1),(0,0) gives 1/12 + 3/12, so Jx = 1/3.
                if(I8 == listwork.Count - 1)
                {
                    P2 = new double[2] { listwork[I8][0], listwork[I8][1] };
                }
                else
                {
                    P2 = new double[2] { listwork[I8 + 1][0], listwork[I8 + 1][1] };
                }
                double x2 = P2[0];
                double y2 = P2[1];
                fact = y1 * y1 + y1 * y2 + y2 * y2;
                s = x1 * y2 - x2 * y1;
                Jx = Jx + s * fact / 12;
                fact = x1 * x1 + x1 * x2 + x2 * x2;
                Jy = Jy + s * fact / 12;
            }
            ret_arr[0] = Jx;
            ret_arr[1] = Jy;
            ret_arr[2] = Jp;
            return ret_arr;
        }
        //
    }
}
