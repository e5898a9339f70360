/*
 * Static helpers on the partial clFunctionsGen class cover three areas: plane geometry on points
 * stored as double arrays, filling an XML table element from a string grid, and characteristic
 * strengths of timber tie-down plates and angle brackets looked up by product code. The geometry
 * routines signal bad input by returning null or 0 instead of throwing, so callers must test the
 * result. piastra_tie_down_calcola_resistenze calls piastra_tie_down_calcola_Nrk first and then
 * reads plate fields that call may overwrite (Nrk, Nrkpl, R1k_timber, connettore). The bracket
 * routines write their results into arrays on the clBloccoPiastre they receive, and the two
 * add-new routines number each new archive entry from the gaps in the existing list.
 */
using System;
using System.Windows;
using System.Xml;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data.Odbc;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using DashStyle = System.Drawing.Drawing2D.DashStyle;
using System.CodeDom;

namespace ixraVel
{
    partial class clFunctionsGen
	{
		#region Funzioni geometriche

        /// <summary>
        /// Vertices come from VertexArray (columns 0 and 1 of each row), from ListVertex, or from
        /// both, in which case the array points come first and the list points are appended. Two
        /// points give their midpoint, three or four give a centroid built from triangle medians,
        /// and five or more give the plain mean of the vertices; a null return means the input
        /// could not be used.
        /// </summary>
        public static double[] geom_bericentro_poligono(double[,] VertexArray, List<double[]> ListVertex = null)
        {
            // Stays null until a result is built, so each early return below hands back null.
            double[] Pcentro = null; // coordinate centro poligono

            // normalizzazioni
            int i = 0;
            double d1 = 0, d2 = 0;
            List<double[]> vertex = new List<double[]>();

            if (ListVertex == null && VertexArray == null)
                return Pcentro;

            // Only the first two columns are read, so a single-column array cannot supply
            // coordinates.
            if (ListVertex == null && VertexArray != null)
                if (VertexArray.GetLength(0) < 2 || VertexArray.GetLength(1) < 2)
                    return Pcentro;

            // When both inputs are given this count test is skipped and the merged total is
            // checked later instead.
            if (VertexArray == null && ListVertex != null && ListVertex.Count < 2)
                return Pcentro;

            if (VertexArray != null)
            {

                for (i = 0; i < VertexArray.GetLength(0); i++)
                {
                    // With exactly five rows, the fifth is dropped when it repeats the first, so a
                    // closed quadrilateral is read as four corners.
                    if (vertex.Count == 4 && VertexArray.GetLength(0) == 5 &&
                        Math.Abs(VertexArray[0, 0] - VertexArray[4, 0]) + Math.Abs(VertexArray[0, 1] - VertexArray[4, 1]) < 1)
                    {
                        break;
                    }
                    vertex.Add(new double[] { VertexArray[i, 0], VertexArray[i, 1] });
                }
            }

            if (ListVertex != null)
            {
                foreach (double[] P in ListVertex)
                {
                    // Null or short list entries are skipped and do not add to the vertex count.
                    if (P != null && P.Length >= 2)
                    {
                        // vertex.Count here includes the points already copied from VertexArray,
                        // so with both inputs this closing test can fire at an earlier list point.
                        if (vertex.Count == 4 && ListVertex.Count == 5)
                        {
                            // This test compares ListVertex[0] with the current point P.
                            if (Math.Abs(ListVertex[0][0] - P[0]) + Math.Abs(ListVertex[0][1] - P[1]) < 1)
                                break;
                        }


                        vertex.Add(new double[] { P[0], P[1] });
                    }
                }

            }

            // Skipped list entries can leave fewer than two usable points even when
            // ListVertex.Count passed the check above.
            if (vertex.Count < 2)
                return Pcentro;

            // This result skips the 3-decimal rounding at the end and comes from geomMidPoint as a
            // three-element array, e.g. (0,0) and (4,2) give (2,1,0).
            if (vertex.Count == 2)
                return geomMidPoint(vertex[0], vertex[1]);

            // A last vertex closer than 1 unit to the first is treated as the closing copy of it
            // and removed, so a closed triangle given as four points becomes three and a closed
            // polygon of n+1 points becomes n.
            i = vertex.Count - 1;
            d1 = geomDistance(vertex[0], vertex[i]);
            if (d1 < 1)
                vertex.RemoveAt(i);

            if (vertex.Count <= 4)
            {
                // se mi forniscono un rettangolo molto allungato le due diagonali non
                // sono sufficienti per trovare il baricentro proprio
                // si calcola il baricentro della prima diagonale e si considerano quindi due rettangoli separati
                // di cui si troveranno i due baricentri e li si userà per calcolare il baricentro reale del rettangolo

                double[] Pm1 = geomMidPoint(vertex[0], vertex[1]);
                if (Pm1 == null)
                    return Pcentro;
                double[] Pm2 = geomMidPoint(vertex[1], vertex[2]);
                if (Pm2 == null)
                    return Pcentro;
                // Pm1 and Pm2 are midpoints of sides 0–1 and 1–2, so the lines vertex[2]–Pm1 and
                // vertex[0]–Pm2 are two medians of triangle 0-1-2, and the crossing geomInters is
                // asked for is that triangle's centroid.
                double[] P1 = geomInters(0, vertex[2], Pm1, vertex[0], Pm2);
                if (P1 == null)
                    return Pcentro;

                // With three vertices the centroid is P1.
                if (vertex.Count == 3)
                {
                    Pcentro = P1;
                }
                else
                {
                    // Area of triangle 0-1-2 as half the diagonal 0–2 times the distance of
                    // vertex[1] from it. For the square (0,0),(10,0),(10,10),(0,10) the diagonal
                    // is 14.142, the distance 7.071 and area1 = 50.
                    double distP = geomDistance_Pt_fromRetta2Pti(vertex[1], vertex[0], vertex[2]);
                    d1 = geomDistance(vertex[0], vertex[2]);
                    double area1 = distP * d1 / 2;

                    Pm1 = geomMidPoint(vertex[0], vertex[3]);
                    if (Pm1 == null)
                        return Pcentro;
                    Pm2 = geomMidPoint(vertex[2], vertex[3]);
                    if (Pm2 == null)
                        return Pcentro;
                    // Same median construction for the second triangle 0-2-3: the line from
                    // vertex[0] to the midpoint of 2–3 and the line from vertex[2] to the midpoint
                    // of 0–3 meet at its centroid.
                    double[] P2 = geomInters(0, vertex[0], Pm2, vertex[2], Pm1);
                    if (P2 == null)
                        return Pcentro;

                    d1 = geomDistance(vertex[0], vertex[2]);
                    double distP3 = geomDistance_Pt_fromRetta2Pti(vertex[3], vertex[0], vertex[2]);
                    double area2 = distP3 * d1 / 2;

                    // The quadrilateral centroid is the area-weighted mean of the two triangle
                    // centroids. For the square above P1 = (6.667, 3.333), P2 = (3.333, 6.667),
                    // both areas are 50, giving (5, 5).
                    double areaTot = area1 + area2;

                    // Zero total area means the four points are collinear, and the weighted mean
                    // would divide by zero.
                    if (areaTot == 0)
                        return Pcentro;

                    d1 = (P1[0] * area1 + P2[0] * area2) / areaTot;
                    d2 = (P1[1] * area1 + P2[1] * area2) / areaTot;
                    Pcentro = new double[2] { d1, d2 };
                }
            }
            else
            {
                // With five or more vertices the result is the arithmetic mean of the corner
                // points, not an area-weighted centroid.
                d1 = 0;
                d2 = 0;
                int count = vertex.Count;
                // This per-axis test (each difference under 1) runs after the distance-based
                // removal above, so it can drop one more trailing point lying near the first.
                if (Math.Abs(vertex[0][0] - vertex[count - 1][0]) < 1 &&
                     Math.Abs(vertex[0][1] - vertex[count - 1][1]) < 1)
                    count -= 1;

                if (count <= 0)
                    return null;

                for (i = 0; i < count; i++)
                {
                    if (vertex[i].Length < 2)
                        return null;

                    d1 += vertex[i][0];
                    d2 += vertex[i][1];
                }

                Pcentro = new double[] { d1 / count, d2 / count };

            }

            // Rounds to 3 decimals; geomMidPoint results use 4.
            Pcentro = new double[] { Math.Round(Pcentro[0], 3), Math.Round(Pcentro[1], 3) };

            return Pcentro;
        }
        /// <summary>
        /// Returns the angle at Pcentro from Pin2D to Pfin2D as the difference of the two
        /// directions geomAngle gives, rounded to 4 decimals. No wrapping is applied, so the sign
        /// follows the order of the two points and the value is not folded into a fixed range. Null
        /// or short input returns 0, which callers cannot tell apart from a real zero angle.
        /// </summary>
        public static double geomAngle3Pti(double[] Pcentro, double[] Pin2D, double[] Pfin2D)
        {
            double angolo = 0;

            if (Pin2D == null)
                return 0;
            if (Pfin2D == null)
                return 0;
            if (Pcentro == null)
                return 0;

            if (Pfin2D.Length < 2 || Pin2D.Length < 2 || Pcentro.Length < 2)
                return 0;

            // ANGOLO DI INIZIO AL CENTRO
            double angoloCPin = geomAngle(Pcentro, Pin2D);

            // ANGOLO DI FINE AL CENTRO
            double angoloCfin = geomAngle(Pcentro, Pfin2D);

            angolo = angoloCfin - angoloCPin;
            int precisione = 4;
            return Math.Round(angolo, precisione);
        }

        public static double[] geom_get_Pt_tangente(double[] Pt_ext, double[] Pt_centre, double radius, int ilato)
        {
            // restituisce le coordinate del punto di tangenza dell'estremo Pt_ext 
            // rispetto alla circonferenza di riferimento Pt_centre con raggio radius
            // ilato == 1 lato chiaro
            // altrimenti lato scuro
            if (Pt_centre == null)
                return null;

            if (Pt_centre.GetLength(0) < 2)
                return null;

            if (Pt_ext == null)
                return null;

            if (Pt_ext.GetLength(0) < 2)
                return null;

            // A zero or negative radius reduces the circle to its centre, which is then returned
            // as the tangent point.
            if (radius <= 0) return Pt_centre;

            double dist = geomDistance(Pt_centre, Pt_ext);
            if (dist == 0)
                return null;

            // A point inside the circle has no tangent. A point exactly on it passes: d1 becomes
            // 0, Atan of r/0 gives π/2, and the polar step from Pt_ext has length 0.
            if (radius > dist) return null;

            double angolo = geomAngle(Pt_ext, Pt_centre);
            // d1 is the tangent length by Pythagoras and d2 the angle at Pt_ext between the line
            // to the centre and the tangent line. For dist 5 and radius 3: d1 = 4 and d2 =
            // atan(0.75) ≈ 0.6435 rad. Math.Atan works in radians, so adding d2 assumes geomAngle
            // and geomPolar use radians too.
            double d1 = Math.Sqrt(dist * dist - radius * radius);
            double d2 = Math.Abs(Math.Atan(radius / d1));

            // Any value other than 1 turns the angle the other way, reaching the second tangent
            // point.
            if (ilato != 1)
                ilato = -1;

            d2 = ilato * d2;

            double angoloTg = angolo + d2;

            double[] Ptg = geomPolar(Pt_ext, angoloTg, d1);
            return Ptg;
        }

        /// <summary>
        /// Linear interpolation of y at x on the line through P1 and P2. For P1 (0,0), P2 (10,5)
        /// and x = 4: y = 0 + 5·4/10 = 2. Null or short points return 0.
        /// </summary>
        public static double functio_get_y(double[] P1, double[] P2, double x)
        {
            if (P1 == null || P2 == null)
                return 0;
            if (P1.Length < 2 || P2.Length < 2)
                return 0;

            double x1 = P1[0];
            double x2 = P2[0];
            double y1 = P1[1];
            double y2 = P2[1];

            // A vertical line has no y for any other x, so 0 is returned; when x equals x1 the
            // formula below divides 0 by 0 and gives NaN.
            if (x1 == x2 && x != x1)
                return 0;

            double y = y1 + (y2 - y1) * (x - x1) / (x2 - x1);
            return y;


        }
        /// <summary>
        /// Finds x on the line through P1 and P2 at height y. A horizontal line at another height
        /// returns 0.
        /// </summary>
        public static double functio_get_x(double[] P1, double[] P2, double y)
        {
            if (P1 == null || P2 == null)
                return 0;

            if (P1.Length < 2 || P2.Length < 2)
                return 0;

            double x1 = P1[0];
            double x2 = P2[0];
            double y1 = P1[1];
            double y2 = P2[1];
            double x = 0;

            if (y1 == y2 && y != y1)
                return 0;

            // questo caso si identifica se sono su retta orizzontale
            // uso un artificio: creo riga per Pt orizzontali e poi cerco intersezioni
            double[] Ptmp1 = new double[] { -1000, y };
            // The horizontal probe spans x from -1000 to 1000 at height y; its crossing with P1–P2
            // supplies x.
            double[] Ptmp2 = new double[] { 1000, y };

            double[] PordInter = geomInters(0, P1, P2, Ptmp1, Ptmp2);
            if (PordInter != null)
                return PordInter[0];

            // Reached only when geomInters returns null for the probe.
            x = y1 + (x2 - x1) * (y1 - y) / (y2 - y1);
            return x;


        }

        /// <summary>
        /// Returns the point of line Pline1–Pline2 whose x (bascissa true) or y (false) equals
        /// progressiva. For Pin (0,0), Pfin (10,5) and progressiva 4: true gives (4, 2), false
        /// gives (8, 4).
        /// </summary>
        public static double[] geom_Point_progressiva_su_linea(double[] Pline1, double[] Pline2, double progressiva, bool bascissa)
        {
            double[] Pout = new double[2];
            if (Pline1 == null)
                return null;
            if (Pline2 == null)
                return null;
            if (Pline1.Length < 2)
                return null;
            if (Pline2.Length < 2)
                return null;

            double[] Pin = new double[] { Pline1[0], Pline1[1] };
            // A three-element point becomes (horizontal distance from the origin, third element),
            // so 3D points are read in the vertical plane through the origin; e.g. (3,4,7) becomes
            // (5,7).
            if (Pline1.Length == 3)
                Pin = new double[] { Math.Sqrt(Pline1[0] * Pline1[0] + Pline1[1] * Pline1[1]), Pline1[2] };

            double[] Pfin = new double[] { Pline2[0], Pline2[1] };
            if (Pline2.Length == 3)
                Pfin = new double[] { Math.Sqrt(Pline2[0] * Pline2[0] + Pline2[1] * Pline2[1]), Pline2[2] };


            // Coincident end points define no line.
            if (Pin[0] == Pfin[0] && Pin[1] == Pfin[1])
                return null;

            double DeltaX = Pfin[0] - Pin[0];
            double DeltaY = Pfin[1] - Pin[1];

            // Vertical and horizontal lines ignore bascissa and treat progressiva as the free
            // coordinate: vertical returns (x of Pin, progressiva), horizontal returns
            // (progressiva, y of Pin).
            if (DeltaX == 0)
            {
                return new double[] { Pin[0], progressiva };
            }
            else if (DeltaY == 0)
            {
                return new double[] { progressiva, Pin[1] };
            }

            if (bascissa)
            {
                double ProgrX = progressiva - Pin[0];
                Pout[0] = progressiva;
                Pout[1] = Pin[1] + DeltaY * ProgrX / DeltaX;
            }
            else
            {
                double ProgrY = progressiva - Pin[1];
                Pout[1] = progressiva;
                Pout[0] = Pin[0] + DeltaX * ProgrY / DeltaY;
            }

            return Pout;
        }

        /// <summary>
        /// Averages each coordinate the two points share, rounded to 4 decimals, into a
        /// three-element array; a missing third coordinate stays 0, so (0,0) and (3,5) give (1.5,
        /// 2.5, 0). A null Pin is taken as the origin, giving half of Pfin.
        /// </summary>
        public static double[] geomMidPoint(double[] Pin, double[] Pfin)
        {
            double[] Pmed = new double[3];
            if (Pin == null)
                Pin = new double[3];
                int n = Math.Min(Pin.Length, Pfin.Length);
                int precisione = 4;
                for (int i = 0; i < n; i++)
                    Pmed[i] = Math.Round((Pfin[i] + Pin[i]) / 2, precisione);
                
            return Pmed;
        }

        #endregion

        #region funzioni per tabelle di stampa XML
        /// <summary>
        /// Writes attributes onto an existing table node and appends one tr per row of ArrDati with
        /// cols td cells each. xDoc must be the document that owns xTabella, because XmlDocument
        /// refuses to append nodes created by another document. Errors are reported in a message
        /// box, not thrown, so rows appended before a failure stay in the node.
        /// </summary>
        public static void stampa_xml_crea_tabella(ref XmlDocument xDoc, ref XmlNode xTabella, int rows, int cols, string nome, string colsw, string align, string border, string titolo, string style, string[,] ArrDati)
        {
            if (xTabella == null)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile creare la tabella " + titolo + " (tabella vuota)", "Tabella dati", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // This cast and the rows attribute sit outside the try, so a node that is not an
            // XmlElement throws to the caller.
            XmlElement xElemTabella = (XmlElement)xTabella;
            xElemTabella.SetAttribute("rows", rows.ToString());
            try
            {
                xElemTabella.SetAttribute("cols", cols.ToString());
                // Empty strings leave the matching attribute unset.
                if (nome != "")
                    xElemTabella.SetAttribute("nome", nome);
                if (colsw != "")
                    xElemTabella.SetAttribute("colsw", colsw);
                if (align != "")
                    xElemTabella.SetAttribute("align", align);
                if (border != "")
                    xElemTabella.SetAttribute("border", border);
                if (titolo != "")
                    xElemTabella.SetAttribute("titolo", titolo);
                if (style != "")
                    xElemTabella.SetAttribute("style", style);

                if (ArrDati != null)
                {
                    // The rows attribute keeps the passed value while the loop uses the real row
                    // count of ArrDati; cols is not checked against its width, so a narrower array
                    // ends in the catch with partial rows already written.
                    rows = ArrDati.GetLength(0);
                    for (int i = 0; i < rows; i++)
                    {
                        XmlNode xRiga = xDoc.CreateElement("tr");
                        xTabella.AppendChild(xRiga);
                        for (int j = 0; j < cols; j++)
                        {
                            XmlNode xCella = xDoc.CreateElement("td");
                            xRiga.AppendChild(xCella);
                            // A null cell still produces an empty td so columns stay aligned.
                            if (ArrDati[i, j] != null)
                                xCella.InnerText = ArrDati[i, j];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile creare la tabella " + titolo + ":\n + " + ex.Message, "Tabella dati", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion

        #region funzioni per piastre tie down in legno
        /// <summary>
        /// Returns {Nrk, Nrkpl} for the plate. For codes starting with WHTPT the values come from
        /// fixed tables and are stored on the plate along with R1k_timber and the connector; for
        /// other plates only fields set to -1 are computed, from the gross and the net
        /// cross-section, and nothing is written back.
        /// </summary>
        public static double[] piastra_tie_down_calcola_Nrk(clPiastra piastra)
        {
            double Nrk = piastra.Nrk;
            double Nrkpl = piastra.Nrkpl;
            double[] NrkRet = new double[] { Nrk, Nrkpl };
            // Reset first so only WHTPT plates leave a positive R1k_timber, which
            // piastra_tie_down_calcola_resistenze uses to pick its branch.
            piastra.R1k_timber = 0;
            if (piastra.codice.StartsWith("WHTPT"))
            {
                int iconnect = 0;
                clParametro par = func_Find_parametro("connettori", ref piastra.Parametri);
                if (par != null)
                {
                    // The "connettori" parameter value is an index into its option table; without
                    // the parameter the index stays 0.
                    iconnect = func_converti_string_to_int(par.value);
                    if (par.opzioni != null)
                    {
                        // An index past the end of the option table is clamped to the last option;
                        // column 1 of the chosen row holds the connector description.
                        if (par.opzioni.GetLength(0) <= iconnect)
                            iconnect = par.opzioni.GetLength(0) - 1;
                        string descr = par.opzioni[iconnect, 1];
                        piastra.connettore = connettore_from_descrizione(descr);
                        piastra.connettore.descrizione = descr;
                    }
                }
                piastra.Nrk = 0;

                piastra.Nrkpl = 80.3;

                // The "820" test runs after "720", so a code containing both takes the 820 values.
                if (piastra.codice.Contains("720"))
                    piastra.Nrkpl = 135.9;
                if (piastra.codice.Contains("820"))
                    piastra.Nrkpl = 206.6;

                double[] R1k = new double[] { 56.8, 62.1 };
                if (piastra.codice.Contains("720"))
                    R1k = new double[] { 104.7, 115.8 };
                if (piastra.codice.Contains("820"))
                    R1k = new double[] { 166.7, 202.7 };

                // R1k holds one value per connector option, indexed by the same iconnect.
                piastra.R1k_timber = R1k[iconnect];

                // Nrk is derived from Nrkpl through the ratio of the steel's gammaM2 to gammaM0,
                // rounded to 2 decimals.
                piastra.Nrk = Math.Round(piastra.Nrkpl * piastra.acciaio.gammaM2 / piastra.acciaio.gammaM0, 2);
                NrkRet = new double[] { piastra.Nrk, piastra.Nrkpl };
                return NrkRet;
            }
            // Past this point only fields equal to -1 are computed; any other value passes through
            // unchanged, even when Nrk_auto is set.
            if (Nrk >= 0 && Nrkpl >= 0 && piastra.Nrk_auto == 0)
                return NrkRet;


            // trovo area piastra
            double Area = piastra.s * piastra.b;
            // trovo area fori per forature
            double AreaFori = 0;
            int fn;
            double fd;
            // Only the first drilling pattern counts: its numero_file_long holes, each removing d
            // times the thickness from the section.
            if (piastra.Forature.Count > 0)
            {
                // trovo forature
                fn = piastra.Forature[0].numero_file_long;
                // With staggering the hole count is halved and rounded up: 7 becomes 4.
                if (piastra.Forature[0].sfalsamento_file != 0)
                    fn = (int)Math.Ceiling((double)fn / 2);

                fd = piastra.Forature[0].d;
                // Example: s = 3, b = 100 and 4 holes of d = 11 give Area 300, AreaFori 132 and
                // ANet 168.
                AreaFori = fn * fd * piastra.s;
            }

            double ANet = Area - AreaFori;

            if (Nrk == -1)
                Nrk = piastra.acciaio.fy * Area;

            if (Nrkpl == -1)
                Nrkpl = piastra.acciaio.fuk * ANet;

            NrkRet = new double[] { Nrk, Nrkpl };
            return NrkRet;
        }

        /// <summary>
        /// Returns {Rd, NrdNet}: Rd from the connectors and NrdNet from the plate steel. Both stay
        /// 0 when no connector can be resolved or, for plates without a positive R1k_timber, when
        /// no wood class is given.
        /// </summary>
        public static double[] piastra_tie_down_calcola_resistenze(clPiastra piastra, clParCalcolo ParamCalcolo, clConnettore connettore, string conn_descr, string classe_legno)
        {
            double[] resis = new double[2];
            if (connettore == null && conn_descr == "")
                return resis;
            if (connettore == null)
                connettore = connettore_from_descrizione(conn_descr);
            if (connettore == null)
                return resis;


            string classe_acc = piastra.acciaio.classe.ToString();
            int numero_piastre = piastra.num_piastre;
            double Rd = 0;

            // Called first because it sets R1k_timber and may replace the plate's Nrk, Nrkpl and
            // connector, which are read below.
            double[] Nrk = piastra_tie_down_calcola_Nrk(piastra);
            if (piastra.R1k_timber > 0)
            {
                // Plates with a tabulated R1k_timber use it times 1000 and the number of plates,
                // without a connection calculation.
                Rd = 1000 * piastra.R1k_timber * numero_piastre;
            }
            else
            {
                if (classe_legno == "")
                    return resis;

                // parto da legno classe scelta
                clTrave trave = new clTrave();
                // A user-defined class that differs from the requested one is switched back to
                // standard so the data for the requested class is loaded from the XML archive.
                if (trave.legno.classe != classe_legno && trave.legno.utente == 1)
                    trave.legno.utente = 0; // ripristino classi standard
                trave.legno.classe = classe_legno;             // classe unione attuale

                if (trave.legno.utente == 0)
                    trave.legno.caricadati_daArchivioXML();

                // calcolo unione
                if (connettore.L <= 0)
                    connettore.L = connettore.Lsec;
                // A connector without a length takes Lsec; distP is then the part of the connector
                // beyond the plate thickness.
                double distP = connettore.L - piastra.s;

                // opzioni di scelta
                int classe_servz = 1;

                // The union object is created to supply an initialised XmlDoc to the calculation
                // below.
                clUnione newunione = new clUnione();
                newunione.inizializza_unione();

                newunione.xmlData_inizializza();

                newunione.idurata_carico_min = 0;
                newunione.classe_servizio = 1;

                piastra.esterna = 0; // interna

                // The calculation fills connettore.FvRk and its drilling data, which are read
                // right after.
                calcolo_Rd_UB_acciaio_legno(trave, distP, 0, piastra, 1, 1, 1, connettore, 0, classe_servz, newunione.XmlDoc);

                double FvRk = connettore.FvRk;
                int fori_2sezioni = connettore.foratura.numero_file_long;
                // A zero row count is replaced by 1 so the division below is defined.
                if (fori_2sezioni == 0)
                    fori_2sezioni = 1;
                double nef_2sezioni = connettore.numero_elementi / fori_2sezioni;

                connettore.foratura.Fori.Clear();
                double nef = connettore.nef2();
                // Rd is the connector capacity FvRk times the effective number nef_opt returns for
                // the rows and elements per row, times the number of plates.
                nef = connettore.nef_opt(fori_2sezioni, (int)nef_2sezioni);
                Rd = FvRk * nef * numero_piastre;

                if (piastra.R1k_timber > 0)
                {
                    Rd = piastra.R1k_timber * numero_piastre;
                }

            }
            // A positive stored Nrk is used as is, while values computed here are divided by 1000;
            // the factor 1000 below scales Nrd back.
            double Nrd = piastra.Nrk;
            if (Nrd <= 0)
            {
                piastra.acciaio.calcola_fu_fy();
                if (piastra.Nrk == -1)
                {
                    Nrd = Nrk[0] / 1000;
                }
                else
                {
                    Nrd = piastra.acciaio.fy * piastra.b * piastra.s / 1000;
                }
            }
            // The steel result is the smaller of the gross-section value times acciaio_gm0 and the
            // net-section value times acciaio_gm2. With both coefficients 1, Nrk 100 and Nrkpl 80:
            // min(100000, 80000) = 80000.
            double NrdNet = Nrd * ParamCalcolo.CoeffParziali.acciaio_gm0 * 1000;
            if (piastra.Nrkpl > 0)
            {
                NrdNet = Math.Min(NrdNet, piastra.Nrkpl * ParamCalcolo.CoeffParziali.acciaio_gm2 * 1000);
            }
            if (piastra.Nrkpl == -1)
            {
                Nrd = Nrk[1] / 1000;
                NrdNet = Math.Min(NrdNet, Nrd * ParamCalcolo.CoeffParziali.acciaio_gm2 * 1000);
            }
            resis[0] = Rd; ;
            resis[1] = NrdNet;
            return resis;
        }
        #endregion


        #region funzioni per archivi angolare
        /// <summary>
        /// For a standard bracket (angolare_std == 1) copies its connector description into the
        /// connector and parses type, diameter and length from it. For "chiodi 4x60": tipo 1, L 60
        /// and d 4. A null connector is replaced by a new one even when bloccoP is null.
        /// </summary>
        public static void set_connettore_da_angolare_std(ref clConnettore connettore, ref clBloccoPiastre bloccoP)
        {
            if (connettore == null)
                connettore = new clConnettore();
            if (bloccoP == null)
                return;
            if (bloccoP.angolare_std != 1)
                return;
            connettore.descrizione = bloccoP.angolare_connettore_descr;
            // The test ignores case; a description matching neither prefix leaves tipo unchanged.
            if (bloccoP.angolare_connettore_descr.ToLower().StartsWith("chiod"))
                connettore.tipo = 1;
            if (bloccoP.angolare_connettore_descr.ToLower().StartsWith("vit"))
                connettore.tipo = 2;

            // Only the text after the first 'x' is read as the length; a description without 'x'
            // stops here with only descrizione and tipo set.
            string[] diametroLunghezza = bloccoP.angolare_connettore_descr.Split('x');
            if (diametroLunghezza.Length < 2) return;
            double d = func_converti_string_to_db(diametroLunghezza[1].Trim());
            if (d > 0) connettore.L = d;
            string dd = "";
            // Walks back from the end of the text before 'x' collecting digits, commas and points,
            // so the diameter is the numeric tail of that part: "chiodi 4" gives "4".
            for (int i = diametroLunghezza[0].Trim().Length - 1; i >= 0; i--)
            {
                string r = diametroLunghezza[0].Substring(i, 1);
                if (!string_is_number(r) && r != "," && r != ".")
                    break;
                dd = r + dd;
            }
            d = func_converti_string_to_db(dd);
            if (d > 0) connettore.d = d;

        }
        /// <summary>
        /// Adds a new bracket filled from the "angolare_taglio_generico" template. The number is
        /// Count + 1 unless func_Find_bloccoPiastre finds no entry for some number from 1 to Count,
        /// in which case the highest such gap is used: numbers {1, 2, 4} give 3, numbers {1, 2, 3}
        /// give 4.
        /// </summary>
        public static clBloccoPiastre Archivio_angolari_taglio_add_new(string tipo, ref List<clBloccoPiastre> ListArchivio, int iXlam)
        {
            if (ListArchivio == null)
                ListArchivio = new List<clBloccoPiastre>();
            clBloccoPiastre P = new clBloccoPiastre();
            int i = ListArchivio.Count + 1;

            for (int k = 0; k < ListArchivio.Count; k++)
            {
                if (func_Find_bloccoPiastre("", k+1, ref ListArchivio) == null)
                {
                    i = k+1;
                }
            }
            P.numero = i;
            P.angolare_db_id =i;
            angolare_compila_dati(ref P, "angolare_taglio_generico", iXlam);

            ListArchivio.Add(P);
            return P;
        }
        /// <summary>
        /// Same numbering as Archivio_angolari_taglio_add_new, but the entry is filled from the
        /// "piastra_taglio_generica" template.
        /// </summary>
        public static clBloccoPiastre Archivio_piastre_taglio_add_new(string tipo, ref List<clBloccoPiastre> ListArchivio, int iXlam)
        {
            if (ListArchivio == null)
                ListArchivio = new List<clBloccoPiastre>();
            clBloccoPiastre P = new clBloccoPiastre();

            int i = ListArchivio.Count + 1;

            for (int k = 0; k < ListArchivio.Count; k++)
            {
                if (func_Find_bloccoPiastre("", k+1, ref ListArchivio) == null)
                {
                    i = k + 1;
                }
            }
            P.numero = i;
            P.angolare_db_id = i;
            angolare_compila_dati(ref P, "piastra_taglio_generica", iXlam);

            ListArchivio.Add(P);
            return P;
        }

        /// <summary>
        /// For codes in the listed families, sets angolare_R2k_tot from tables keyed by code,
        /// connector option (angolare_connettore) and connector count, and returns 15.1; other
        /// codes return 0 and are left untouched. angolare_R2k_tot must already hold at least two
        /// entries.
        /// </summary>
        public static double angolare_TITAN_imposta_R23k(clBloccoPiastre angolare)
        {
            double FvRk = 15.1;
            if (angolare == null)
                return 0;
            // A missing or too-short count array is replaced by zeros, so the count-dependent
            // tables below then match no count or the lowest band.
            if (angolare.angolare_connettori_numero == null)
                angolare.angolare_connettori_numero = new int[4];
            if (angolare.angolare_connettori_numero.Length < 2)
                angolare.angolare_connettori_numero = new int[4];
            string codice = angolare.angolare_codice;
            if (codice.StartsWith("TCN") || codice.StartsWith("TCF") || codice.StartsWith("TTF") ||
                codice.StartsWith("TTN") || codice.StartsWith("TTS") || codice.StartsWith("TTP"))
            {   //chiodi anulari
                switch (angolare.angolare_codice)
                {
                    // Only the exact counts 30, 25, 15 and 10 set a value; any other count or
                    // option leaves entry [0] as it was.
                    case "TCF200":
                        if (angolare.angolare_connettori_numero[0] == 30 && angolare.angolare_connettore == 0)
                            angolare.angolare_R2k_tot[0] = 35.5;

                        if (angolare.angolare_connettori_numero[0] == 30 && angolare.angolare_connettore == 1)
                            angolare.angolare_R2k_tot[0] = 42.5;

                        if (angolare.angolare_connettori_numero[0] == 25 && angolare.angolare_connettore == 0)
                            angolare.angolare_R2k_tot[0] = 31;

                        if (angolare.angolare_connettori_numero[0] == 25 && angolare.angolare_connettore == 1)
                            angolare.angolare_R2k_tot[0] = 37.2;

                        if (angolare.angolare_connettori_numero[0] == 15 && angolare.angolare_connettore == 0)
                            angolare.angolare_R2k_tot[0] = 20.9;

                        if (angolare.angolare_connettori_numero[0] == 15 && angolare.angolare_connettore == 1)
                            angolare.angolare_R2k_tot[0] = 25.1;

                        if (angolare.angolare_connettori_numero[0] == 10 && angolare.angolare_connettore == 0)
                            angolare.angolare_R2k_tot[0] = 15.1;

                        if (angolare.angolare_connettori_numero[0] == 10 && angolare.angolare_connettore == 1)
                            angolare.angolare_R2k_tot[0] = 18.1;

                        break;
                    case "TCN200":
                        if (angolare.angolare_connettore == 0)
                            angolare.angolare_R2k_tot[0] = 22.1;

                        if (angolare.angolare_connettore == 1)
                            angolare.angolare_R2k_tot[0] = 26.5;

                        break;
                    // The bands are tested from high to low and each later match overwrites the
                    // earlier one, so the smallest band wins: 20 connectors with option 0 pass
                    // 33.1, 25.9 and end at 18.4. At 36 or more a value is set only when
                    // angolare_chiodatura_totale is 1.
                    case "TCN240":
                        if (angolare.angolare_connettori_numero[0] >= 36 && angolare.angolare_chiodatura_totale == 1)
                        {
                            if (angolare.angolare_connettore == 0)
                                angolare.angolare_R2k_tot[0] = 41.7;

                            if (angolare.angolare_connettore == 1)
                                angolare.angolare_R2k_tot[0] = 55.2;
                        }
                        if (angolare.angolare_connettori_numero[0] < 36)
                        {
                            if (angolare.angolare_connettore == 0)
                                angolare.angolare_R2k_tot[0] = 33.1;

                            if (angolare.angolare_connettore == 1)
                                angolare.angolare_R2k_tot[0] = 51.3;
                        }
                        if (angolare.angolare_connettori_numero[0] < 30)
                        {
                            if (angolare.angolare_connettore == 0)
                                angolare.angolare_R2k_tot[0] = 25.9;

                            if (angolare.angolare_connettore == 1)
                                angolare.angolare_R2k_tot[0] = 24.9;
                        }
                        if (angolare.angolare_connettori_numero[0] < 24)
                        {
                            if (angolare.angolare_connettore == 0)
                                angolare.angolare_R2k_tot[0] = 18.4;

                            if (angolare.angolare_connettore == 1)
                                angolare.angolare_R2k_tot[0] = 17.6;
                        }
                        if (angolare.angolare_connettori_numero[0] < 18)
                        {
                            if (angolare.angolare_connettore == 0)
                                angolare.angolare_R2k_tot[0] = 12.2;

                            if (angolare.angolare_connettore == 1)
                                angolare.angolare_R2k_tot[0] = 11.7;
                        }
                        if (angolare.angolare_connettori_numero[0] < 12)
                        {
                            if (angolare.angolare_connettore == 0)
                                angolare.angolare_R2k_tot[0] = 0;

                            if (angolare.angolare_connettore == 1)
                                angolare.angolare_R2k_tot[0] = 0;
                        }
                        break;
                    case "TTP200":
                        // Forces option 0 and full nailing on the bracket itself, so callers see
                        // these values changed.
                        angolare.angolare_connettore = 0; // piatti no
                        angolare.angolare_chiodatura_totale = 1;

                        if (angolare.angolare_connettore == 0)
                        {
                            angolare.angolare_R2k_tot[0] = 7.8;
                            angolare.angolare_R2k_tot[1] = 7.8;
                        }

                        if (angolare.angolare_connettore == 1)
                        {
                            angolare.angolare_R2k_tot[0] = 7.8;
                            angolare.angolare_R2k_tot[1] = 7.8;
                        }
                        break;
                    case "TTP300":
                        // Options above 1 are reset to 0 before the lookup.
                        if (angolare.angolare_connettore > 1)
                            angolare.angolare_connettore = 0;

                        if (angolare.angolare_connettore == 0)
                        {
                            angolare.angolare_R2k_tot[0] = 15.3;
                            angolare.angolare_R2k_tot[1] = 28;
                        }

                        if (angolare.angolare_connettore == 1)
                        {
                            angolare.angolare_R2k_tot[0] = 15.1;
                            angolare.angolare_R2k_tot[1] = 27.7;
                        }

                        break;
                    case "TTN240":
                        if (angolare.angolare_connettore > 1)
                            angolare.angolare_connettore = 0;

                        if (angolare.angolare_connettore == 0)
                        {
                            angolare.angolare_R2k_tot[0] = 37.9;
                            angolare.angolare_R2k_tot[1] = 37.9;
                        }
                        if (angolare.angolare_connettore == 1)
                        {
                            angolare.angolare_R2k_tot[0] = 46.7;
                            angolare.angolare_R2k_tot[1] = 46.7;
                        }
                        break;
                }
                // Entry [1] is set equal to entry [0] for every code in these families, whatever a
                // case wrote to it.
                angolare.angolare_R2k_tot[1] = angolare.angolare_R2k_tot[0];
                return FvRk;
            }

            return 0;
        }

        /// <summary>
        /// When angolare_R1k_timber exists, rebuilds angolare_R1k_tot from angolare_R1k_wood for
        /// both nailing modes, divided by 1000, and returns the entry chosen by
        /// angolare_chiodatura_totale, which must be 0 or 1. Otherwise writes entry [1] from a
        /// per-code table indexed by the connector option and returns entry [0], which the switch
        /// does not change.
        /// </summary>
        public static double angolare_HD_imposta_R1k(clBloccoPiastre angolare)
        {
            double[] R1k = new double[4];

            if (angolare == null)
                return 0;

            if (angolare.angolare_R1k_timber != null)
            {
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R1k_tot[0] = angolare.angolare_R1k_wood(0) / 1000;
                angolare.angolare_R1k_tot[1] = angolare.angolare_R1k_wood(1) / 1000; ;

                return angolare.angolare_R1k_tot[angolare.angolare_chiodatura_totale];
            }

            // Options at or beyond 4 are reset to 0; each case checks again against its own table,
            // so the two-entry WHTPLATE tables also reset options 2 and 3.
            if (angolare.angolare_connettore >= R1k.Length)
                angolare.angolare_connettore = 0;
            switch (angolare.angolare_codice)
            {
                case "199HD340":
                    R1k = new double[4] { 31.4, 38.6, 38.4, 50.4 };
                    if (angolare.angolare_connettore >= R1k.Length)
                        angolare.angolare_connettore = 0;
                    angolare.angolare_R1k_tot[1] = R1k[angolare.angolare_connettore];
                    break;
                case "199HD440":
                    R1k = new double[4] { 47.1, 57.9, 57.6, 75.6 };
                    if (angolare.angolare_connettore >= R1k.Length)
                        angolare.angolare_connettore = 0;
                    angolare.angolare_R1k_tot[1] = R1k[angolare.angolare_connettore];
                    break;
                case "199HD540":
                    R1k = new double[4] { 70.7, 86.9, 81, 113.4 };
                    if (angolare.angolare_connettore >= R1k.Length)
                        angolare.angolare_connettore = 0;
                    angolare.angolare_R1k_tot[1] = R1k[angolare.angolare_connettore];
                    break;
                case "199HD620":
                    R1k = new double[4] { 86.4, 106.2, 105.6, 138.6 };
                    if (angolare.angolare_connettore >= R1k.Length)
                        angolare.angolare_connettore = 0;
                    angolare.angolare_R1k_tot[1] = R1k[angolare.angolare_connettore];
                    break;
                case "WZU482":
                    R1k = new double[4] { 31.4, 38.6, 31.4, 38.6 };
                    if (angolare.angolare_connettore >= R1k.Length)
                        angolare.angolare_connettore = 0;
                    angolare.angolare_R1k_tot[1] = R1k[angolare.angolare_connettore];
                    break;
                case "WHTPLATE440":
                    R1k = new double[2] { 35, 27.5 };
                    if (angolare.angolare_connettore >= R1k.Length)
                        angolare.angolare_connettore = 0;
                    angolare.angolare_R1k_tot[1] = R1k[angolare.angolare_connettore];
                    break;
                // Matches only this exact code string.
                case "WHTPLATE540xx":
                    R1k = new double[2] { 35, 27.5 };
                    if (angolare.angolare_connettore >= R1k.Length)
                        angolare.angolare_connettore = 0;
                    angolare.angolare_R1k_tot[1] = R1k[angolare.angolare_connettore];
                    break;
            }

            return angolare.angolare_R1k_tot[0];
        }



        #endregion

        /// <summary>
        /// Parses a description whose last space-separated token holds diameter and anchorage
        /// length after an 'M' and whose second-to-last token, if it contains a point, names the
        /// steel class. "Tirafondo 8.8 M16x300" gives d 16, Leff_ancoraggio 300 and the index of
        /// "8.8" in acciaio_classi if present.
        /// </summary>
        public static clTirafondo tirafondo_imposta_da_descrizione_NO(clTirafondo tirafondo, string descr, bool bnew)
        {
            if (descr == null)
            {
                return tirafondo;
            }
            if (descr == "")
            {
                return tirafondo;
            }
            // bnew forces a fresh object so the parsed values do not mix with those of the passed
            // one.
            if (tirafondo == null || bnew == true)
            {
                tirafondo = new clTirafondo();
            }

            // Splitting on single spaces makes a trailing space produce an empty last token, from
            // which nothing is parsed.
            string[] d = descr.Split(' ');
            int n = d.Length;
            // With one token the object is returned without its description being set.
            if (n < 2)
            {
                return tirafondo;
            }

            string t = d[d.Length - 1].Trim();
            // Every 'M' is removed, not only a leading one.
            t = t.Replace("M", "");
            string[] w = t.Split('x');

            if (w.Length > 1)
            {
                double di = func_converti_string_to_db(w[0]);
                if (di > 0)
                {
                    tirafondo.d = di;
                }
                double L = func_converti_string_to_db(w[1]);
                // The length is stored only when the diameter parsed as positive.
                if (di > 0)
                {
                    tirafondo.Leff_ancoraggio = L;
                }
            }

            if (d[n - 2].Contains("."))
            {
                // A class not found in acciaio_classi leaves acciaio_classe unchanged.
                for (int i = 0; i < tirafondo.acciaio_classi.Length; i++)
                {
                    if (tirafondo.acciaio_classi[i] == d[n - 2])
                    {
                        tirafondo.acciaio_classe = i;
                        break;
                    }
                }
            }
            tirafondo.descrizione = descr;

            return tirafondo;


        }

    }
}
