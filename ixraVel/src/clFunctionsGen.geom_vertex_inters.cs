/*
 * Plane and space geometry helpers for polygon outlines. Points are passed either as lists of
 * double[] or as double[n, 2] vertex tables, and get_List_db_from_Array and
 * get_array_db_from_List_double convert between the two, so list-based edits such as chamfering or
 * closing an outline can return a table again. Builders make rectangles with slanted ends and
 * parallelograms, and the transform routines translate, mirror and rotate vertex sets. Several
 * routines intersect a line with a polygon, a polyline, another rectangle or an axis-aligned
 * plane, and one works through the VDPro control by adding entities to its active document. Nearly
 * all of this relies on geomPolar, geomAngle, geomInters and geomDistance.
 */
using System;
using System.Collections.Generic;
using VDProLib5;
using AxVDProLib5;
using System.Windows.Forms;
using System.Security.Cryptography;


using System.DirectoryServices;

namespace ixraVel
{
    internal partial class clFunctionsGen
    {






        // traslate e ruota lista punti
        public static List<double[]> geom_get_translated_rotated_points(List<double[]> ListPuntiOrig, double[] Traslate_ante, double Rotate_PI, double[] Traslate_post)
        {
            // Each valid point is copied whole, so extra coordinates such as z survive. Only x and
            // y go through the pipeline: add Traslate_ante, rotate by Rotate_PI with
            // geomPoint2D_rotated, then add Traslate_post. Null points and points with fewer than
            // two coordinates are dropped, so the result can be shorter than the input. A null
            // list gives null.
            if (ListPuntiOrig == null) return null;

            double[] Pnew;
            double[] Pdummy;

            List<double[]> ListOut = new List<double[]>();
            foreach (double[] Uvert in ListPuntiOrig)
            {
                if (Uvert == null) continue;

                if (Uvert.Length < 2) continue;

                Pnew = new double[Uvert.Length];
                for (int j = 0; j < Uvert.Length; j++)//copio tutto, x e y saranno poi sostituite
                    Pnew[j] = Uvert[j];

                // This working copy holds only x and y. It starts untranslated, so a missing or
                // one-element Traslate_ante leaves the point where it is.
                Pdummy = new double[] { Uvert[0], Uvert[1] };

                //traslo prima
                if (Traslate_ante != null)
                {
                    // A translation array needs at least two entries; shorter ones are ignored
                    // rather than read out of range.
                    if (Traslate_ante.Length > 1)
                        //traslo
                        Pdummy = new double[] { Uvert[0] + Traslate_ante[0], Uvert[1] + Traslate_ante[1] };
                }

                //ruoto
                if (Rotate_PI != 0) Pdummy = clFunctionsGen.geomPoint2D_rotated(Pdummy, Rotate_PI);

                if (Traslate_post != null)
                {
                    if (Traslate_post.Length > 1)
                        //traslo
                        Pdummy = new double[] { Pdummy[0] + Traslate_post[0], Pdummy[1] + Traslate_post[1] };
                }

                //rimetto
                Pnew[0] = Pdummy[0];
                Pnew[1] = Pdummy[1];

                // Example: point (1, 2, 7) with Traslate_ante (1, 0), Rotate_PI 0 and
                // Traslate_post (0, 3) becomes (2, 5, 7).
                ListOut.Add(Pnew);
            }

            return ListOut;
        }

        public static double[,] get_array_Vertex_from_rectange(double b, double h, double[] Pin,
            double alfa_in_rad, double alfa_fin_rad)
        {
            //error for Pin=null
            if (Pin == null) 
                Pin= new double[2];
            // Builds the four corners of a b-by-h rectangle whose lower-left corner is Pin, in the
            // order lower-left, lower-right, upper-right, upper-left. It then shifts corners along
            // X to slant the two ends. A null or short Pin is replaced by the origin.
            if (Pin.Length < 2)
                Pin = new double[2];
           int n=4;
            double[,] Vertex = new double[4, 2] {    { Pin[0], Pin[1] },
													    { Pin[0] + b, Pin[1] },
                                                        { Pin[0] + b, Pin[1] + h },
					                                    { Pin[0], Pin[1] +h }  };

            // There is one X shift per corner, indexed like the vertex rows; a zero angle leaves
            // both corners of that end in place. A positive alfa_in_rad moves the lower-left
            // corner by h / tan, a negative one moves the upper-left corner. Example: h = 10 and
            // alfa_in_rad = π/4 give dalfa[0] = 10, so the lower-left corner moves 10 to the
            // right.
            double[] dalfa = new double[4];
            if (alfa_in_rad > 0)
                dalfa[0] = h / Math.Tan(alfa_in_rad);
            if (alfa_in_rad < 0)
                dalfa[3] = h / Math.Tan(alfa_in_rad);
            // The finishing end mirrors this with a minus sign. With h = 10 and alfa_fin_rad =
            // π/4, dalfa[1] = -10 pulls the lower-right corner 10 to the left. With -π/4, dalfa[2]
            // = +10 pushes the upper-right corner 10 to the right.
            if (alfa_fin_rad > 0)
                dalfa[1] = -h / Math.Tan(alfa_fin_rad);
            if (alfa_fin_rad < 0)
                dalfa[2] = -h / Math.Tan(alfa_fin_rad);

            // If the two shifts on one edge would cross (inward lengths summing to more than b),
            // both are clamped to b/2 so the slanted corners meet at mid-width instead of overlapping.
            if (dalfa[0] - dalfa[1] > b)
            {
                // Example: b = 12, h = 10 and both angles π/4 give dalfa[0] = 10 and dalfa[1] =
                // -10. Since 20 > 12, both become ±6 and the bottom corners meet at Pin[0] + 6.
                dalfa[0] = b / 2;
                dalfa[1] = -b / 2;

            }

            if (dalfa[3] - dalfa[2] > b)
            {
                dalfa[2] = -b / 2;
                dalfa[3] = b / 2;

            }

            // Only column 0 changes, so the height stays h; the returned table is always 4 rows by
            // 2 columns.
            for (int i = 0; i < n; i++)
                Vertex[i, 0] += dalfa[i];

            return Vertex;
        }
        //------------------------

        // inserisco smusso in una polilinea
        public static double[,] Vertex_insert_smusso(double[,] Vertex, int ivert, double Lcut, double alfa_smusso)
        {
            // Chamfers the corner at row ivert of a closed outline; neighbours wrap, so the
            // previous vertex of row 0 is the last row. The corner is replaced by Pcut, at
            // distance |Lcut| along one adjacent edge. A second point, where a line from Pcut at
            // angle alfa_smusso meets the other edge, is inserted beside it, so a successful call
            // returns one more row. A null table gives null. Fewer than three points, an
            // out-of-range index or no intersection return the input table itself.
            if (Vertex == null) return null;
            int sign = 1;
            List<double[]> ListPt = get_List_db_from_Array(Vertex);
            // The sign of Lcut only picks the side. Positive cuts along the edge towards the
            // previous vertex and places the new point on the edge towards the next one; negative
            // does the reverse.
            if (Lcut < 0)
            {
                sign = -1;
                Lcut = -Lcut;
            }

            try
            {
                int n = ListPt.Count;
                if (n < 3) return Vertex;
                if ((ivert < 0) || (ivert >= n)) return Vertex;
                double[] P1 = ListPt[ivert];
                double[] Pp = new double[2];
                double[] Pn = new double[2];
                if (ivert == 0)
                    Pp = ListPt[n - 1];
                else
                    Pp = ListPt[ivert - 1];
                if (ivert == n - 1)
                    Pn = ListPt[0];
                else
                    Pn = ListPt[ivert + 1];

                double alfap = clFunctionsGen.geomAngle(P1, Pp);
                double alfan = clFunctionsGen.geomAngle(P1, Pn);
                double Lp = clFunctionsGen.geomDistance(P1, Pp);
                double Ln = clFunctionsGen.geomDistance(P1, Pn);
                // The cut length is capped at the length of the edge to the previous vertex.
                if (Lcut > Lp) Lcut = Lp;
                double[] Pcut = clFunctionsGen.geomPolar(P1, alfap, Lcut);
                if (sign < 0) Pcut = clFunctionsGen.geomPolar(P1, alfan, Lcut);
                // A second point 1000 units away along alfa_smusso gives geomInters the chamfer
                // line through Pcut.
                double[] Pt = clFunctionsGen.geomPolar(Pcut, alfa_smusso, 1000);
                double[] Psp = new double[2];
                if (sign > 0) Psp = clFunctionsGen.geomInters(0, P1, Pn, Pcut, Pt);
                else Psp = clFunctionsGen.geomInters(0, P1, Pp, Pcut, Pt);
                if (Psp != null)
                {
                    ListPt[ivert] = new double[2] { Pcut[0], Pcut[1] };

                    // Inserting after ivert for positive Lcut and before it for negative keeps the
                    // outline order. The first case gives previous vertex, Pcut, Psp, next vertex;
                    // the second gives previous vertex, Psp, Pcut, next vertex.
                    if (sign > 0)//verso antiorario rispetto
                        ListPt.Insert(ivert + 1, Psp);
                    else
                        ListPt.Insert(ivert, Psp);

                    // The rebuilt table takes its column count from the longest point in the list.
                    double[,] NewArr = get_array_db_from_List_double(ListPt);
                    return NewArr;
                }
                else
                    return Vertex;
            }

            catch (Exception)
            {
                // Any exception during the computation is shown to the user in a modal error box,
                // and the caller gets the unchanged table back.
                MessageBox.Show("Errore in fase di calcolo del profilo smussato", "calcolo vertici", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return Vertex;

        }

        public static double[,] get_array_db_from_List_double(List<double[]> ListPt)
        {
            // The row count is the list count and the column count is the longest point. Null
            // entries become rows of zeros, and shorter points are zero-padded. Example: {(1, 2),
            // (3, 4, 5), null} gives a 3×3 table whose first row is (1, 2, 0) and last row is (0,
            // 0, 0). An empty list gives a 0×0 table, a null list gives null.
            if (ListPt == null) return null;
            int nr = 0;
            int nc = 0;

            foreach (double[] punto in ListPt)
            {
                if (punto != null) nc = Math.Max(nc, punto.Length);
                nr++;
            }

            double[,] Ar = new double[nr, nc];

            for (int i = 0; i < nr; i++)
            {
                double[] punto = ListPt[i];
                if (punto == null) continue;
                for (int j = 0; j < punto.Length; j++)
                    Ar[i, j] = punto[j];
            }

            return Ar;
        }


        public static double[] Vertex_get_box(double[,] Vertex)
        {
            // Returns {minX, minY, maxX, maxY, width, height} over all rows, using only the first
            // two columns. Example: rows (1, 2) and (4, -1) give {1, -1, 4, 2, 3, 3}. A null or
            // empty table returns all zeros.
            double[] wbox = new double[6];
            if (Vertex == null) return wbox;
            int npt = Vertex.GetLength(0);

            if (npt == 0) return wbox;

            // Seeding min and max from the first row rather than from zero keeps the box right
            // when all coordinates are positive or all are negative.
            wbox[0] = Vertex[0, 0];
            wbox[1] = Vertex[0, 1];

            wbox[2] = Vertex[0, 0];
            wbox[3] = Vertex[0, 1];

            for (int i = 1; i < npt; i++)
            {
                wbox[0] = Math.Min(wbox[0], Vertex[i, 0]);
                wbox[1] = Math.Min(wbox[1], Vertex[i, 1]);

                wbox[2] = Math.Max(wbox[2], Vertex[i, 0]);
                wbox[3] = Math.Max(wbox[3], Vertex[i, 1]);
            }

            wbox[4] = wbox[2] - wbox[0];//larghezza su X
            wbox[5] = wbox[3] - wbox[1];

            return wbox;


        }

        /// <summary>
        /// <para>da array 2D a lista di punti</para>
        /// </summary>
        /// <param name="Arr"></param>
        /// <returns></returns>
        public static List<double[]> get_List_db_from_Array(double[,] Arr)
        {
            // Each row of the table becomes its own new array of full column width, so later edits
            // to the list points leave Arr untouched. A null table gives null.
            if (Arr == null) return null;
            List<double[]> VertList = new List<double[]>();

            int nr = Arr.GetLength(0);
            int nc = Arr.GetLength(1);


            for (int i = 0; i < nr; i++)
            {
                double[] riga1 = new double[nc];

                for (int j = 0; j < nc; j++)
                    riga1[j] = Arr[i, j];


                VertList.Add(riga1);

            }

            return VertList;

        }

        // end calcoli poligoni





        public static double[] geomPolar3D(double[] Pin, double angle_xy_rad,
                                            double angle_z_rad, double dist)
        {
            // Moves Pin by dist in 3D. angle_xy_rad sets the rise, z = dist·sin, and the
            // horizontal part dist·|cos| is split along X and Y by angle_z_rad. Example: Pin (0,
            // 0, 0), angle_xy_rad = π/6, angle_z_rad = 0 and dist = 2 give (1.7321, 0, 1). Each
            // result coordinate is rounded to 4 decimals.
            if (Pin == null) Pin = new double[3];
            double x, y, z;

            

            int nd = 4;
            // A 2D point is lifted to z = 0. A null Pin, or any length other than 2 or 3, becomes
            // the origin.
            if (Pin.Length == 2)
            {
                 x = Pin[0];
                 y = Pin[1];
                double[] Pin1 = { x, y, 0 };
                Pin = Pin1;
            }


            if (Pin.Length != 3) Pin = new double[3];
            // Zero distance returns the prepared point itself, unrounded.
            if (dist == 0) return Pin;

            z = dist * Math.Sin(angle_xy_rad);
            // Using the absolute cosine means an angle_xy_rad past π/2 still moves horizontally
            // towards angle_z_rad; only the sign of z follows the angle.
            double dxy =  dist * Math.Abs(Math.Cos(angle_xy_rad));

            x = dxy * Math.Cos(angle_z_rad);
            y = dxy * Math.Sin(angle_z_rad);

            return new double[] { Math.Round(Pin[0] + x, nd), Math.Round(Pin[1] + y, nd), Math.Round(Pin[2] + z, nd) };
        }



        public static double geomDistance(double[] Pin, double[] Pfin)
        {
            // Euclidean distance over the dimensions both points share, rounded to 4 decimals;
            // both arrays must be non-null. Example: (0, 0) and (3, 4, 7) compare only x and y and
            // give 5.
            double distanza = 0;

            double risultato = 0;
            int nvert = Math.Min(Pin.Length, Pfin.Length);

            int nd = 4;
            double somma = 0;
            for (int i = 0; i < nvert; i++)
            {
                
                somma = somma + System.Math.Pow(Pin[i] - Pfin[i], 2);
            }
            distanza = Math.Sqrt(somma);

            risultato = System.Math.Round(distanza, nd);

            return risultato;
        }
        //---------------- END DISTANZE

        //-------------
        public static double geomDistance3DPoints(clNodo3D P1, clNodo3D P2)
        {
            // A null node counts as the origin, so the result is then the other node's distance
            // from (0, 0, 0).
            double[] pt1 = new double[3];
            double[] pt2 = new double[3];
            if (P1 != null) pt1 = new double[] { P1.x, P1.y, P1.z };

            if (P2 != null) pt2 = new double[] { P2.x, P2.y, P2.z };

            return geomDistance(pt1, pt2);

        }//end distance3D



        // return punto se c'č
        //option 0 = entrambi
        //option 1= solo se ricade all'interno di segmento, indipendente da Pretta2
        //option 2 = se ricade all'interno di segmento, dopo Pretta2
        //option 3 = se ricade all'interno di segmento, prima di  Pretta2

        // intersezione retta piano in 3D
        public static double[] geom_inters_retta_piano_VD(double[] Pretta1, double[] Pretta2, double[] Ppiano1, double[] Ppiano2, double[] Ppiano3, int option, ref AxVDPro VD)
        {
            // All five points must be non-null and exactly three-dimensional, otherwise null is
            // returned. The method adds the line, plus a three-vertex polyline through the plane
            // points, to the active document of VD. It gives the polyline a thickness and asks
            // both its polyface and the polyline itself for segment intersections with the line.
            double[] Pinters = new double[] { 0,0,0};

            //1 controlli preliminari : fututo
            if (Pretta1 == null) return null;
            if (Pretta2 == null) return null;
            if (Ppiano1 == null) return null;
            if (Ppiano2 == null) return null;
            if (Ppiano3 == null) return null;

            if (Pretta1.Length != 3) return null;
            if (Pretta2.Length != 3) return null;
            if (Ppiano1.Length != 3) return null;
            if (Ppiano2.Length != 3) return null;
            if (Ppiano3.Length != 3) return null;

            vdLine vdln= (VD.ActiveDocument.Entities.AddLine((Object)Pretta1,(Object) Pretta2 ));
            vdPolyline vdplane = (VD.ActiveDocument.Entities.AddPolyLine(  Ppiano1));
            vdplane.AppendVertex(Ppiano2);
            vdplane.AppendVertex(Ppiano3);
            double area = vdplane.Area;
            vdplane.Thickness = 0.01;
            vdPolyface vdPF = (vdPolyface)vdplane.GetPolyFace(0);
            double[,] arri =(double[,]) (Object)vdPF.IntersectWith(vdln, VdConstInters.vdSegmIntersection);
            double[,] arri1= (double[,]) (Object) vdplane.IntersectWith(vdln, VdConstInters.vdSegmIntersection);

            Pinters = null;
            return Pinters;
        }

        public static int geom_get_i_lato_poligono_intersect_retta(double[,] Vertex, double[] Pin, double alfa, int opt_extend)
        {
            // Returns the index of the first polygon edge, in vertex order, that the ray from Pin
            // at angle alfa crosses; edge k runs from row k to row k + 1. It returns -1 for a null
            // table, fewer than two columns or rows, or no crossing.
            if (Vertex == null) return -1;
            int npt = Vertex.GetLength(0);
            if (Vertex.GetLength(1) < 2) return -1;
            if (npt < 2) return -1;

            List<double[]> ListPtOut = get_List_db_from_Array(Vertex);

            //eventualmente chiudo
            double[] P1 = ListPtOut[0];
            double[] P2 = ListPtOut[npt - 1];
            double dist = clFunctionsGen.geomDistance(P1, P2);
            // An open outline gets its first point appended, so the closing edge from the last row
            // back to row 0 is tested too. That edge gets index npt - 1 of the original table.
            // Example: an open square of 4 rows is tested as edges 0 to 3, edge 3 being the
            // closing one.
            if (dist > 0) ListPtOut.Add(ListPtOut[0]);
            npt = ListPtOut.Count;

            // A point 100000 units away along alfa turns the direction into a long segment for
            // geomInters.
            double[] Pend = geomPolar(Pin, alfa, 100000);
            int iOut = -1;
            for (int i = 1; i < npt; i++)
            {
                P2 = ListPtOut[i];
                P1 = ListPtOut[i - 1];
                if ((P1 == null) || (P2 == null)) continue;
                if (P1.Length < 2 || P2.Length < 2) continue;

                double[] Pinters = geomInters(1, Pin, Pend, P1, P2);
                if (Pinters != null)
                {
                    iOut = i - 1;
                    return iOut;
                }
            }

            return -1;
        }

        public static List<double[]> geom_inters_rettangoli(double[] Pr1, double b1, double h1,
                                                            double[] Pr2, double b2, double h2)
        {
            // control for null
            if (Pr1 == null)
                Pr1 = new double[] { 0, 0 };
            if (Pr1.Length < 2)
                Pr1 = new double[] { 0, 0 };
            if (Pr2 == null)
                Pr2 = new double[] { 0, 0 };
            if (Pr2.Length < 2)
                Pr2 = new double[] { 0, 0 };

            List<double[]> ListPoint = new List<double[]>();

            // Corners of each rectangle are numbered from the lower-left corner Pr: 1 lower-left,
            // 2 lower-right, 3 upper-right, 4 upper-left. A null or short corner point becomes the
            // origin.
            double[] P11 = new double[] { Pr1[0], Pr1[1] };
            double[] P12 = new double[] { Pr1[0] + b1, Pr1[1] };
            double[] P13 = new double[] { Pr1[0] + b1, Pr1[1] + h1 };
            double[] P14 = new double[] { Pr1[0], Pr1[1] + h1 };

            double[] P21 = new double[] { Pr2[0], Pr2[1] };
            double[] P22 = new double[] { Pr2[0] + b2, Pr2[1] };
            double[] P23 = new double[] { Pr2[0] + b2, Pr2[1] + h2 };
            double[] P24 = new double[] { Pr2[0], Pr2[1] + h2 };

            // Each of the four slots tries one edge pair and, if geomInters gives null, the
            // mirrored pair. Slot 0 pairs left and bottom edges, slot 1 left and top, slot 2 right
            // and top, slot 3 right and bottom. The list always holds four entries, and any of
            // them is null when neither pair meets.
            double[] Pinters = geomInters(3, P21, P24, P11, P12);
            if (Pinters == null) Pinters = geomInters(3, P21, P22, P11, P14);
            ListPoint.Add(Pinters);

            Pinters = geomInters(3, P21, P24, P13, P14);
            if (Pinters == null) Pinters = geomInters(3, P11, P14, P23, P24);
            ListPoint.Add(Pinters);

            Pinters = geomInters(3, P22, P23, P13, P14);
            if (Pinters == null) Pinters = geomInters(3, P12, P13, P23, P24);
            ListPoint.Add(Pinters);

            Pinters = geomInters(3, P22, P23, P11, P12);
            if (Pinters == null) Pinters = geomInters(3, P12, P13, P21, P22);
            ListPoint.Add(Pinters);

            return ListPoint;

        }

        public static List<double[]> geom_inters_retta_polyline(int opt, double[] Pretta1, double[] Pretta2, List<double[]> ListArr)
        {
            // Collects, in polyline order, the points where the line Pretta1–Pretta2 meets each
            // segment between consecutive points of ListArr. The polyline is not closed, and only
            // x and y are used. Invalid inputs, fewer than two points, or a line whose length
            // rounds to 0 at two decimals return an empty list, never null.
            List<double[]> ListInt = new List<double[]>();
            if (Pretta1 == null) return ListInt;
            if (Pretta2 == null) return ListInt;
            if (Pretta1.Length < 2) return ListInt;
            if (Pretta2.Length < 2) return ListInt;
            if (ListArr == null) return ListInt;
            if (ListArr.Count < 2) return ListInt;

            double dsegm = Math.Round(geomDistance(Pretta1, Pretta2), 2); ;
            if (dsegm == 0) return ListInt;

            double alfasegm = geomAngle(Pretta1, Pretta2);

            int nseg = ListArr.Count;

            int opt1 = 1;
            // Option 3 is passed on to geomInters as is; every other opt uses geomInters option 1
            // and is then filtered here.
            if (opt == 3) opt1 = 3;

            for (int i1 = 0, n = nseg - 1; i1 < n; i1++)
            {
                // A null or short point skips only the two segments that touch it.
                if (ListArr[i1] == null) continue;
                if (ListArr[i1 + 1] == null) continue;
                if (ListArr[i1].Length < 2) continue;
                if (ListArr[i1 + 1].Length < 2) continue;

                double[] P1 = new double[] { ListArr[i1][0], ListArr[i1][1] };
                double[] P2 = new double[] { ListArr[i1 + 1][0], ListArr[i1 + 1][1] };

                double[] Pinters = geomInters(opt1, Pretta1, Pretta2, P1, P2);

                if (Pinters != null)
                {
                    //verifico se č tutto interno
                    if (opt == 0)
                        ListInt.Add(Pinters);

                    else
                    {
                        double d1 = Math.Round(geomDistance(Pinters, Pretta1), 2);
                        double d2 = Math.Round(geomDistance(Pinters, Pretta2), 2);

                        // With distances rounded to 2 decimals, d1 + d2 not exceeding the line
                        // length means the point lies between Pretta1 and Pretta2. Example:
                        // Pretta1 (0, 0), Pretta2 (10, 0) and a hit at (15, 0) give d1 = 15 and d2
                        // = 5. The sum, 20, exceeds 10, so the hit lies past Pretta2.
                        if (d1 + d2 <= dsegm)
                            ListInt.Add(Pinters);
                        else
                        {
                            // Outside the segment, opt 2 keeps only points beyond Pretta1 and opt
                            // 1 only points beyond Pretta2. In the example above, opt 1 keeps (15,
                            // 0) and opt 2 drops it. Any other opt keeps both sides.
                            if ((opt == 2) && (d2 < d1)) continue;
                            if ((opt == 1) && (d2 > d1)) continue;
                            ListInt.Add(Pinters);
                        }


                    }
                }
            }
            return ListInt;
        }





        public static double[] geom_inters_retta_piano_3D(double[] Pretta1, double[] Pretta2, double[] Ppiano1, double[] Ppiano2, double[] Ppiano3, int option)
        {
            // Handles planes whose three points share one coordinate, so x, y or z is constant.
            // Each case projects the line onto two coordinate planes and meets it there, via
            // geomInters, with the line of that constant value. Null or non-3D inputs give null.
            double[] Pinters = new double[] { 0, 0, 0 };

            //1 controlli preliminari : fututo
            if (Pretta1 == null) return null;
            if (Pretta2 == null) return null;
            if (Ppiano1 == null) return null;
            if (Ppiano2 == null) return null;
            if (Ppiano3 == null) return null;

            if (Pretta1.Length != 3) return null;
            if (Pretta2.Length != 3) return null;
            if (Ppiano1.Length != 3) return null;
            if (Ppiano2.Length != 3) return null;
            if (Ppiano3.Length != 3) return null;

            // Plane x = const. A line with the same x at both ends never reaches it, so null is
            // returned; an end already on the plane is returned directly. Example: line (0, 0,
            // 0)–(10, 20, 30) and plane x = 5. The (x, z) projection meets x = 5 at z = 15 and the
            // (x, y) projection at y = 10, giving (5, 10, 15).
            if (Ppiano1[0] == Ppiano2[0] && Ppiano1[0] == Ppiano3[0])
            {
                Pinters[0] = Ppiano1[0];
                if (Pretta1[0] == Pretta2[0]) return null;
                if (Pretta1[0] == Ppiano1[0])
                {
                    Pinters[1] = Pretta1[1];
                    Pinters[2] = Pretta1[2];
                    return Pinters;
                }

                if (Pretta2[0] == Ppiano1[0])
                {
                    Pinters[1] = Pretta2[1];
                    Pinters[2] = Pretta2[2];
                    return Pinters;
                }
                double[] P1xz = new double[] { Pretta1[0], Pretta1[2] };
                double[] P2xz = new double[] { Pretta2[0], Pretta2[2] };

                // The second point at height 100 only gives the line x = const its direction in
                // the projected plane.
                double[] Px1 = new double[] { Ppiano1[0], 0 };
                double[] Px2 = new double[] { Ppiano1[0], 100 };

                double[] Pintz = geomInters(0, P1xz, P2xz, Px1, Px2);

                Pinters[2] = Pintz[1];

                P1xz = new double[] { Pretta1[0], Pretta1[1] };
                P2xz = new double[] { Pretta2[0], Pretta2[1] };

                Px1 = new double[] { Ppiano1[0], 0 };
                Px2 = new double[] { Ppiano1[0], 100 };


                Pintz = geomInters(0, P1xz, P2xz, Px1, Px2);

                Pinters[1] = Pintz[1];


                return Pinters;

            }

            // Plane y = const, handled the same way with y as the first projected coordinate: (y,
            // z) gives z and (y, x) gives x.
            if (Ppiano1[1] == Ppiano2[1] && Ppiano1[1] == Ppiano3[1])
            {
                Pinters[1] = Ppiano1[1];
                if (Pretta1[1] == Pretta2[1]) return null;
                if (Pretta1[1] == Ppiano1[1])
                {
                    Pinters[0] = Pretta1[0];
                    Pinters[2] = Pretta1[2];
                    return Pinters;
                }

                if (Pretta2[1] == Ppiano2[1])
                {
                    Pinters[0] = Pretta2[0];
                    Pinters[2] = Pretta2[2];
                    return Pinters;
                }
                double[] P1xz = new double[] { Pretta1[1], Pretta1[2] };
                double[] P2xz = new double[] { Pretta2[1], Pretta2[2] };

                double[] Px1 = new double[] { Ppiano1[1], 0 };
                double[] Px2 = new double[] { Ppiano1[1], 100 };

                double[] Pintz = geomInters(0, P1xz, P2xz, Px1, Px2);

                Pinters[2] = Pintz[1];

                P1xz = new double[] { Pretta1[1], Pretta1[0] };
                P2xz = new double[] { Pretta2[1], Pretta2[0] };

                Px1 = new double[] { Ppiano1[1], 0 };
                Px2 = new double[] { Ppiano1[1], 100 };

                Pintz = geomInters(0, P1xz, P2xz, Px1, Px2);

                Pinters[0] = Pintz[1];


            }


            // Plane z = const: the (x, z) and (y, z) projections are met with the horizontal line
            // at that z. Example: line (0, 0, 0)–(10, 20, 30) and plane z = 15 give x = 5 and y =
            // 10. If either projection has no hit, null is returned.
            if (Ppiano1[2] == Ppiano2[2] && Ppiano1[2] == Ppiano3[2])
            {
                Pinters[2] = Ppiano1[2];

                double[] P1xy = new double[] { Pretta1[0], Pretta1[2] };
                double[] P2xy = new double[] { Pretta2[0], Pretta2[2] };

                double[] Py1 = new double[] { 0, Ppiano1[2] };
                double[] Py2 = new double[] { 100, Ppiano1[2] };

                double[] Pintz = geomInters(0, P1xy, P2xy, Py1, Py2);
                if (Pintz == null) return null;

                Pinters[0] = Pintz[0];

                P1xy = new double[] { Pretta1[1], Pretta1[2] };
                P2xy = new double[] { Pretta2[1], Pretta2[2] };

                Pintz = geomInters(0, P1xy, P2xy, Py1, Py2);
                if (Pintz == null) return null;
                Pinters[1] = Pintz[0];
            }

            return Pinters;
        }
        // trova s sezione me,pi in una lsita di punti
        public static double get_min_distance_out_polygone(List<double[]> ListPtPolygone, double radius,
                                                            double[] Pcentre, double direction_PI, double width)
        {
            // Measures how far the polygon reaches from Pcentre in direction direction_PI. A ray
            // from the centre is intersected with the outline edges and the distance to the first
            // edge hit is taken. With a positive width, a correction computed from width and the
            // edges near the hit is added. A null list returns radius, at least 0, and a ray that
            // meets no edge gives 0.
            if (ListPtPolygone == null) return Math.Max(0, radius);

            if (ListPtPolygone.Count == 1)
                if ((ListPtPolygone[0] != null) && (ListPtPolygone[0].Length > 0))
                    return ListPtPolygone[0][0];

            if (ListPtPolygone.Count < 2) return 0;

            //trovo max distanza
            if (Pcentre == null) Pcentre = new double[2];
            if (Pcentre.Length < 2) Pcentre = new double[2];

            double dmax = 0;
            double drif = 0;
            double dout = 0;


            //calcolo dist max  = semi diagonale dal punto origine
            int ncount = 0;
            // dmax is the distance of the farthest usable vertex from the centre, so a ray twice
            // that long must leave the polygon. If every vertex sits on the centre, 1000 is used
            // so the ray still has length.
            foreach (double[] U in ListPtPolygone)
            {
                if ((U == null) || (U.Length < 2)) continue;

                drif = geomDistance(Pcentre, U);

                dmax = Math.Max(drif, dmax);
                ncount++;
            }

            if (dmax == 0) dmax = 1000;//numero elevato



            if (ncount < 2) return 0;
            drif = 0;
            int nsegm = ListPtPolygone.Count;

            //punto di riferimento molto distante
            double[] Presto = geomPolar(Pcentre, direction_PI, dmax * 2);

            // Edge i runs from the previous vertex Ud1 to U1, so i = 0 tests the closing edge from
            // the last point. U2, the vertex after U1, is needed only for the corner case below.
            // The first edge hit ends the search, unless the hit falls at Ud1 or U2.
            for (int i = 0; i < nsegm; i++)
            {
                double[] U1 = ListPtPolygone[i];
                double[] Ud1;
                double[] U2;

                if (i > 0)
                    Ud1 = ListPtPolygone[i - 1];
                else
                    Ud1 = ListPtPolygone[nsegm - 1];

                if (i < nsegm - 1)
                    U2 = ListPtPolygone[i + 1];
                else
                    U2 = ListPtPolygone[0];

                if ((Ud1 == null) || (U1 == null) || (U2 == null)) continue;
                if ((Ud1.Length < 2) || (U1.Length < 2) || (U2.Length < 2)) continue;

                double[] Pinters = geomInters(3, Ud1, U1, Pcentre, Presto);
                if (Pinters != null)
                {
                    double dd = geomDistance(Pinters, Pcentre);
                    drif = dd;
                    // With no width, the plain distance is the answer.
                    if (width <= 0) break;

                    //trovo spessore perpendicolare al parallelogramma
                    double[] Pd = geomPolar(Pinters, direction_PI, 100);
                    double[] PpH = geomPolar(Pd, direction_PI + Math.PI / 2, width);
                    double[] PpK = geomPolar(Pd, direction_PI - Math.PI / 2, width);
                    double adir = geomAngle(Ud1, U1);
                    double apar = geomAngle(PpH, PpK);
                    // When the edge's |cos| matches the cross segment's within 0.001, for example
                    // an edge square to the ray, the plain distance is returned.
                    double dif = Math.Abs(Math.Abs(Math.Cos(adir)) - Math.Abs(Math.Cos(apar)));
                    if (dif < 0.001) break;
                    //verifico se Pinters č all'inizio o alla fine di un segmento
                    double dtest1 = Math.Round(geomDistance(Ud1, Pinters), 0);
                    double dtest2 = Math.Round(geomDistance(U1, Pinters), 0);
                    double dtest3 = Math.Round(geomDistance(U2, Pinters), 0);

                    if (dtest1 * dtest2 * dtest3 == 0)
                    {//se si trova c'č un casino



                        // se cade proprio sul vertice uso il calcolo veloce
                        if (dtest1 * dtest3 == 0) continue;


                        // Here the hit sits at the corner U1. The directions of both edges from U1
                        // are compared with the directions to the two side points at ±width. Where
                        // an edge falls outside them, the overshoot adds width·|tan(difference)|,
                        // and the larger of the two additions is used. Example: width 10 and a
                        // difference of π/4 add 10.
                        PpK = geomPolar(Pinters, direction_PI + Math.PI / 2, width);
                        PpH = geomPolar(Pinters, direction_PI - Math.PI / 2, width);

                        double aseg1 = geomAngle(U1, Ud1);
                        double aseg2 = geomAngle(U1, U2);

                        double ap1 = geomAngle(Pinters, PpK);
                        double ap2 = geomAngle(Pinters, PpH);
                        if (aseg2 >= ap1 && aseg1 <= ap2) break;

                        double daggiunta1 = 0;
                        if (aseg2 < ap1) daggiunta1 = width * Math.Abs(Math.Tan(aseg2 - ap1));
                        double daggiunta2 = 0;
                        if (aseg1 > ap2) daggiunta2 = width * Math.Abs(Math.Tan(aseg1 - ap2));


                        drif += Math.Max(daggiunta1, daggiunta2);

                        break;
                    }



                    // In the general case, Ppi is the current edge's intersection with the cross
                    // segment and Ppifin is the next edge's. If neither exists, the plain distance
                    // is returned.
                    double[] Ppi = geomInters(2, Ud1, U1, PpH, PpK);
                    double[] Ppifin = geomInters(0, U1, U2, PpH, PpK);
                    if (Ppi == null && Ppifin == null)
                    { break; }
                    dout = 0;
                    if (Ppi != null)
                        dout = geomDistance(Ppi, Pd);
                    // dfac = 100·width / dout, where dout is the distance from Pd to Ppi. Example:
                    // width 10 and dout 50 add 20. Double division by zero gives infinity instead
                    // of throwing, and the next line then resets it to 0, so these two lines must
                    // stay in this order.
                    double dfac = 100 * width / dout;
                    if (dout == 0) dfac = 0;
                    drif += dfac;
                    break;

                }
            }



            return drif;

        }
        //------------------------ end toppo function

        /// <summary>
        /// restituisce i 4 vertici di un parallelogramma
        /// </summary>
        /// <param name="Pstart"></param>
        /// <param name="Lx"></param>
        /// <param name="alfa_x"></param>
        /// <param name="Ly"></param>
        /// <param name="alfa_y"></param>
        /// <param name="iaddlast"></param>
        /// <returns></returns>
        public static double[,] get_Vertex_parallelogramma(double[] Pstart, double Lx, double alfa_x, double Ly, double alfa_y,int iaddlast)
        {
            // Builds the parallelogram in this order: Pstart; Pstart + Lx along alfa_x; that point
            // + Ly along alfa_y; Pstart + Ly along alfa_y. A null or short Pstart becomes the
            // origin.
            if (Pstart == null) Pstart = new double[2];
            if (Pstart.Length < 2) Pstart = new double[2];
            double[,] Vertex = new double[4 + iaddlast, 2];
            Vertex[0, 0] = Pstart[0];
            Vertex[0, 1] = Pstart[1];


            double[] P1 = clFunctionsGen.geomPolar(Pstart, alfa_x, Lx);
            Vertex[1, 0] = P1[0];
            Vertex[1, 1] = P1[1];

            double[] P2 = clFunctionsGen.geomPolar(P1, alfa_y, Ly);
            Vertex[2, 0] = P2[0];
            Vertex[2, 1] = P2[1];

            double[] P3 = clFunctionsGen.geomPolar(Pstart, alfa_y, Ly);
            Vertex[3, 0] = P3[0];
            Vertex[3, 1] = P3[1];

            // iaddlast = 1 adds a fifth row repeating Pstart, so the outline is explicitly closed;
            // 0 leaves four rows.
            if (iaddlast == 1)
            {
                Vertex[4, 0] = Pstart[0];
                Vertex[4, 1] = Pstart[1];
            }
            return Vertex;
        }
        //---------------------- END - return array di punti di un parallelogramma




        /// <summary>
        /// da un array di vertici trasla, ruota attorno al punto di rotazione con angolo Rot_PI e trasla di nuovo
        /// </summary>
        /// <param name="Vertex_orig"></param>
        /// <param name="Transalte_before"></param>
        /// <param name="Rot_PI"></param>
        /// <param name="Prot"></param>
        /// <param name="Transalte_after"></param>
        /// <returns></returns>
        public static double[,] get_Vertex_array_rotated_moved(double[,] Vertex_orig,
            double[] Transalte_before, double Rot_PI, double[] Prot, double[] Transalte_after)
        {
            // Each vertex is translated by Transalte_before, rotated by Rot_PI about Prot, then
            // translated by Transalte_after. The output always has two columns, so extra columns
            // are dropped. Missing translation components count as 0.
            if (Vertex_orig == null) return null;
            int np = Vertex_orig.GetLength(0);

            //eventuali controlli se servono
            if (Vertex_orig.GetLength(1) < 2) return null;

            // Rotation happens only with a nonzero angle and a Prot of exactly two entries;
            // otherwise the step is skipped without error. Example: with Prot null, vertex (1, 0),
            // Transalte_before (1, 0) and Transalte_after (0, 5) give (2, 5).
            bool brotate = true;
            if (Prot == null) brotate = false;
            if ((Prot != null) && (Prot.Length != 2)) brotate = false;
            if (Rot_PI == 0) brotate = false;

            double[,] Vertix_rotated = new double[np, 2];

            double dx1 = 0;
            double dy1 = 0;
            if (Transalte_before != null)
                if (Transalte_before.Length > 0) dx1 = Transalte_before[0];
            if (Transalte_before != null)
                if (Transalte_before.Length > 1) dy1 = Transalte_before[1];


            double dx2 = 0;
            double dy2 = 0;
            if (Transalte_after != null)
                if (Transalte_after.Length > 0) dx2 = Transalte_after[0];
            if (Transalte_after != null)
                if (Transalte_after.Length > 1) dy2 = Transalte_after[1];


            for (int i = 0; i < np; i++)
            {
                double[] P1 = new double[] { Vertex_orig[i, 0]+dx1, Vertex_orig[i, 1] +dy1 };

                //Verso horizontal
                if (Rot_PI != 0)
                {
                    if (brotate)
                        P1 = geomPoint2D_rotated(P1, Prot, Rot_PI);

                }

                // aggiungo in coda
                P1[0] += dx2;
                P1[1] += dy2;




                //assegno
                Vertix_rotated[i, 0] = P1[0];
                Vertix_rotated[i, 1] = P1[1];
            }
            return Vertix_rotated;
        }

        public static double[,] get_Vertex_array_rotated_moved(double[,] Vertex_orig,
                                    double[] Transalte_before, double Rot_PI,
                                    double[] Prot, double[] Transalte_after,
                                    bool binverti_X,bool binverti_Y)

        {
            // Same pipeline as the overload above, except that x and/or y are first mirrored
            // through 0 when binverti_X or binverti_Y is set.
            if (Vertex_orig == null) return null;
            int np = Vertex_orig.GetLength(0);

            //eventuali controlli se servono
            if (Vertex_orig.GetLength(1) < 2) return null;

            bool brotate = true;
            if (Prot == null) brotate = false;
            if ((Prot != null) && (Prot.Length != 2)) brotate = false;
            if (Rot_PI == 0) brotate = false;

            double[,] Vertix_rotated = new double[np, 2];

            double dx1 = 0;
            double dy1 = 0;
            if (Transalte_before != null)
                if (Transalte_before.Length > 0) dx1 = Transalte_before[0];
            if (Transalte_before != null)
                if (Transalte_before.Length > 1) dy1 = Transalte_before[1];


            double dx2 = 0;
            double dy2 = 0;
            if (Transalte_after != null)
                if (Transalte_after.Length > 0) dx2 = Transalte_after[0];
            if (Transalte_after != null)
                if (Transalte_after.Length > 1) dy2 = Transalte_after[1];

            double sign_x = 1;
            if (binverti_X) sign_x = -1;

            double sign_y = 1;
            if (binverti_Y) sign_y = -1;

            for (int i = 0; i < np; i++)
            {
                // Mirroring comes before translation: with binverti_X, vertex (3, 4) and
                // Transalte_before (10, 0) become (7, 4), not (-13, 4).
                double[] P1 = new double[] { sign_x * Vertex_orig[i, 0] + dx1,
                                               sign_y * Vertex_orig[i, 1] + dy1 };

                //Verso horizontal
                if (Rot_PI != 0)
                {
                    if (brotate)
                        P1 = geomPoint2D_rotated(P1, Prot, Rot_PI);

                }

                // aggiungo in coda
                P1[0] += dx2;
                P1[1] += dy2;




                //assegno
                Vertix_rotated[i, 0] = P1[0];
                Vertix_rotated[i, 1] = P1[1];
            }
            return Vertix_rotated;
        }

        //------------------END -2013-01

    }
}
