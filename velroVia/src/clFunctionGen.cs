/*
 * Static helpers that turn loosely formatted text into numbers and arrays, do 2D and 3D geometry
 * on double arrays and System.Drawing points, pick timber factors and elastic constants, and
 * connect the program to a BriefFiniteElementNet model. Text parsing shares the static decimal
 * separator Virgoladecimale, and the constraint parsers read their six-field codes through
 * func_converti_string_to_int. The load methods get bar length from bar_get_Length, which calls
 * geomDistance. Brief_get_max_bar_forces_displacements runs the force scan and the displacement
 * scan once per component and collects the results in a table. Many methods catch exceptions and
 * fall back to zero, null or a default value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;


namespace velroVia
{
    /// <summary>
    /// Three members (converti_str_to_db, Array_double_from_Point, Point_from_array_double) are
    /// instance methods and need an object, the rest are static; the class has no instance fields,
    /// so any instance behaves the same.
    /// </summary>
    class clFunctionGen
    {

        /// <summary>
        /// La funzione prende in input un double scritto in modo potenzialmente sbagliato. la restituisce convertito.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public double converti_str_to_db(string str )
        {
            //  Format number as String
            System.Globalization.NumberFormatInfo Mynfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            // Stays 0 when the parse below fails, so text that cannot be read yields 0 instead of
            // an exception.
            double ris = 0;

            // Read from the current culture on every call, so this method follows culture changes
            // made after startup, unlike the static Virgoladecimale field.
            string Virgoladecimale = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Both '.' and ',' are mapped to the culture separator, so "3.5" and "3,5" read the
            // same. When the separator is ',', "3.5" becomes "3,5". A null str fails here already,
            // outside the try.
            str = str.Replace(".", Virgoladecimale);
            str = str.Replace(",", Virgoladecimale);
            // Only the first character of the separator is used to split below.
            char[] sepchar = Virgoladecimale.ToCharArray();

            //Questo risolve il problema x/100,00 o x,00/100 ad esempio 1.312,03 verrebbe convertito in 131203
            if (sepchar != null)
                if (sepchar.Length > 0)
                {
                    // Splitting on the separator counts how many separators the text holds; two
                    // pieces mean a plain decimal and are left unchanged.
                    string[] Separata = str.Split(sepchar[0]);
                    // With more than one separator only the last is kept as the decimal point and
                    // the others (thousands grouping) are dropped. Example: "1,312,03" is rebuilt
                    // as "1312,03" and parsed as 1312.03.
                    if (Separata.Length > 2)
                    {
                        //Meno i punti e meno le virgole
                        string rebuild = Separata[0];
                        // The separator goes back in only before the last piece, so every earlier
                        // separator is dropped and the digits are joined together.
                        for (int i = 1; i < Separata.Length; i++) rebuild += (i == Separata.Length - 1 ? Virgoladecimale : "") + Separata[i];
                        str = rebuild;
                    }
                }

            try
            {
                // Parsed with the culture's NumberFormat; a FormatException or OverflowException
                // is swallowed by the empty catch and leaves ris at 0.
                ris = Convert.ToDouble(str, Mynfi);
                str = ris.ToString();
            }
            catch (Exception)
            {
            }

            // The result is 0 for unreadable input, which cannot be told apart from a real zero.
            return ris;
        }
        
        /// <summary>
        /// Uses the isotropic relation E = 2G(1+nu), solved for nu. Example: E = 10, G = 4 gives
        /// 10/8 - 1 = 0.25.
        /// </summary>
        public static double coeff_Poisson(double E, double G)
        {
            // A zero or negative G returns 0 before the division. Unlike Material_Poisson_fromEG,
            // a negative result is not clamped here.
            if(G <=0) return 0;
            return (E / (2.0 * G)) - 1.0;
        }


        /// <summary>
        /// Restituisce il valore di gamma M in funzione della norma usata
        /// </summary>
        /// <param name="Norma">0 Eurocodici, 1 NdsAci, 2 DM18</param>
        /// <param name="classe_legno">Per GL si usa il coefficiente leggermente inferiore tranne che non per la fondamentale</param>
        /// <param name="colonna_DM2018">1 fondamentale(Pos.2.5.12), 2 Fondamentale eccezionale Classe 2 oeratura 2.5.14)</param>
        /// <param name="unione">0 barra,1 unione espicitamente specificata (np7.4.1.1) </param>
        /// <param name="comb_tipo">0 no sisma, 1 sisma</param>
        /// <param name="gM_sism_2018_opt">0 da 2.4.2, 1 aumento in zone sismiche secondo Np 7.1</param>
        /// <returns></returns>
        public static double gammaM(int Norma, string classe_legno, int colonna_DM2018, int comb_tipo, int gM_sism_2018_opt, int unione )
        {
            // Any Norma other than 0, 1 or 2 leaves this at 0, and that 0 is returned.
            double gM = 0;
            // Caso della sisma che incrementa gamma M 
            if(comb_tipo>0 && gM_sism_2018_opt == 1)
            {
                // Returned before Norma or wood class is looked at, so a seismic combination with
                // option 1 gives 1 whatever the other arguments are.
                return 1;
            }

            // The wood-class test is a case-insensitive substring match on "gl", so any class name
            // containing it takes the lower value. classe_legno must not be null once this branch
            // is reached.
            if (Norma == 0)//Eurocodice 
            {
                gM = 1.3; if (classe_legno.ToLower().Contains("gl")) gM = 1.25;
            }
            // Base 1.5, or 1.45 for classes containing "gl".
            if (Norma == 1)//NDS
            {
                gM = 1.5; if (classe_legno.ToLower().Contains("gl")) gM = 1.45;
                // Applied after the class check, so a connection on a "gl" class ends at 1.40
                // while a connection on any other class keeps 1.5.
                if (unione == 1 && classe_legno.ToLower().Contains("gl")) gM = 1.40;
            }
            // The steps are ordered so each later rule overrides the earlier ones.
            if (Norma == 2)
            {
                // Example: colonna 1 gives 1.50 - 0.05 = 1.45, or 1.45 - 0.1 = 1.35 for a "gl"
                // class; colonna 0 gives 1.50, or 1.45 for "gl".
                gM = 1.50 - 0.05 * colonna_DM2018; if (classe_legno.ToLower().Contains("gl")) gM = 1.45 - 0.1 * colonna_DM2018;
                // Set after the class rule, so colonna 2 gives 1.50 for every wood class.
                if (colonna_DM2018 == 2) gM = 1.50;
                // For a connection, colonna 1 is lowered to 1.4 on the next line; every other
                // colonna stays at 1.50.
                if (unione == 1) gM = 1.50;
                //unione specificata
                if (unione == 1 && colonna_DM2018 == 1) gM = 1.4;
            }



            // The value comes only from the branch matching Norma; the branches do not combine.
            return gM;
        }



        //Questa funzione serve a ottenere l'angolo in radianti , di un segmento rispetto 
        //all'asse y nel sistema di riferimento locale di windows ovvero asse y ruotato di 90 gradi
        public static double geomAngle(double[] Pin2D, double[] Pfin2D)
        {
            // The angle is measured from the +x axis toward +y in the array coordinates, in
            // radians. Results lie in (-pi/2, 3pi/2], and straight down is 3pi/2, not -pi/2.
            double ris = 0;

            // Null or short arrays return 0, which is also the angle of a segment pointing along
            // +x, so callers cannot tell the two apart.
            if (Pin2D == null) return 0;
            if (Pfin2D == null) return 0;
            if (Pfin2D.Length < 2) return 0;
            if (Pin2D.Length < 2) return 0;

            // geomDistance rounds to 4 decimals, so points closer than about 0.00005 count as the
            // same point and give 0.
            if (geomDistance(Pin2D, Pfin2D) == 0) return 0;// se il punto iniziale e quello finale coincidono l'angolo non ha senso

            // Only the first two coordinates are used; a third coordinate has no effect.
            double xv = Pfin2D[0] - Pin2D[0];
            double yv = Pfin2D[1] - Pin2D[1];
            //restituisce angoli in radianti
            ris = Math.Atan(Math.Abs(yv / xv));

            // When xv is 0 the division gives an infinity, and the Atan above still yields pi/2;
            // these lines set the exact axis values and choose 3pi/2 for a downward segment.
            if (xv == 0 && yv > 0) ris = Math.PI / 2.0;// rad(90);
            if (xv == 0 && yv < 0) ris = 3.0 * Math.PI / 2.0; //rad(270);
            if (xv > 0 && yv == 0) ris = 0;
            if (xv < 0 && yv == 0) ris = Math.PI;// rad(180);
            // Dal fondo escono gli angoli negativi
            if (xv > 0 && yv < 0) ris = -ris;// rad(-(90 - ang));
            // Quadrant III example: from (0,0) to (-1,-1) the acute angle is 0.7854, and pi +
            // 0.7854 gives 3.9270.
            if (xv < 0 && yv < 0) ris = Math.PI + ris;//rad(90 + ang);
            // Quadrant II example: from (0,0) to (-1,1) gives pi - 0.7854 = 2.3562.
            if (xv < 0 && yv > 0) ris = Math.PI - ris; //rad(90 - ang);

            int numdec = 4; // rounding for avoid storage of numerical error
            // Rounding to 4 decimals keeps the stored value stable, so equal directions compare
            // equal.
            return Math.Round(ris, numdec);
        }

        /// <summary>
        /// Integer screen points are widened to doubles so the array overload does all the work.
        /// </summary>
        public static double geomAngle(Point Pin2D, Point Pfin2D)
        {
            // Point.X and Point.Y are integers, so the angle can only be as fine as the pixel
            // grid.
            double[] I = new double[] { Pin2D.X, Pin2D.Y };
            double[] F = new double[] { Pfin2D.X, Pfin2D.Y };

            double angle = geomAngle(I, F);//radian
            int numdec = 4; // rounding for avoid storage of numerical error
            return Math.Round(angle, numdec);
        }

        //Questa funzione serve a ottenere la distanza tra due Punti
        public static double geomDistance(double[] Pin, double[] Pfin)
        {
            // Euclidean distance over the coordinates both arrays share; extra coordinates in the
            // longer array are ignored. Example: (0,0,0) and (3,4) use two coordinates and give 5.
            // Null arrays throw.
            double ris = 0;
            // Using the shorter length lets a 2D point and a 3D point be compared without an index
            // error.
            int num = Math.Min(Pin.Length, Pfin.Length);
            int numdec = 4; // rounding for avoid storage of numerical error

            double sommaquadrati = 0;
            for (int i = 0; i < num; i++)
            {
                sommaquadrati += System.Math.Pow(Pin[i] - Pfin[i], 2);
            }
            // Rounded to 4 decimals, which is also the tolerance geomAngle uses to treat two
            // points as equal.
            ris = Math.Round(Math.Sqrt(sommaquadrati), numdec);
            return ris;
        }

        //Questa funzione serve a ottenere la distanza tra due Punti
        public static double geomDistance3DPoints(clPoint3D P1, clPoint3D P2)
        {
            // The defaults are all-zero arrays, so a null point acts as the origin. Example: P1
            // null and P2 (1,2,2) give 3.
            double[] Pin = new double[3];
            double[] Pfin = new double[3];

            if (P1 != null) Pin = new double[] { P1.X, P1.Y, P1.Z };
            if (P2 != null) Pfin = new double[] { P2.X, P2.Y, P2.Z };
            return geomDistance(Pin, Pfin);
        }

        /// <summary>
        /// Same formula as the array overload, for integer points. The result is rounded to 4
        /// decimals but can still be fractional, e.g. 1.4142 for a diagonal step.
        /// </summary>
        public static double geomDistance(Point Pin, Point Pfin)
        {
            double ris = 0;
            int numdec = 4; // rounding for avoid storage of numerical error

            double sommaquadrati = 0;
            sommaquadrati += System.Math.Pow(Pin.X - Pfin.X, 2);
            sommaquadrati += System.Math.Pow(Pin.Y - Pfin.Y, 2);
            ris = Math.Round(Math.Sqrt(sommaquadrati), numdec);
            return ris;
        }

        //Questa funzione calcola le coordinate di un punto a seguito di una rotazione
        public static double[] geomPolar(double[] Pin, double angle, double Length)
        {
            // Always two coordinates: only Pin[0] and Pin[1] are read, and a third coordinate in
            // Pin is dropped.
            double[] ris = new double[2];
            int numdec = 4; // rounding for avoid storage of numerical error

            // The point is moved by Length along the direction angle. Example: Pin (1,1), angle
            // pi/2, Length 2 gives (1,3); the rounding turns the tiny cosine residue into 0.
            ris[0] = Math.Round(Pin[0] + Length * Math.Cos(angle), numdec);
            ris[1] = Math.Round(Pin[1] + Length * Math.Sin(angle), numdec);

            return ris;
        }
        /// <summary>
        /// The Point result truncates toward zero after the 4-decimal rounding, so 2.99996 rounds
        /// to 3.0 and becomes 3, while 2.9 becomes 2.
        /// </summary>
        public static Point geomPolar(Point Pin, double angle, double Length)
        {
            double[] ris = new double[2];

            double[] DB1 = new double[] { Pin.X, Pin.Y };
            ris = geomPolar(DB1, angle, Length);
            return new Point((int)ris[0], (int)ris[1]);
        }


        //Questa funzione calcola le coordinate di un punto a seguito di una rotazione in 3d
        public static double[] geomPolar3D(double[] Pin, double angle_xy_rad, double angle_z_rad, double dist )
        {
            // angle_xy_rad works as the elevation from the xy plane (its sine gives dz), and
            // angle_z_rad as the direction within the plane. The result is always three
            // coordinates rounded to 4 decimals.
            double[] ris = new double[3];

            // Pin is normalized first: null becomes the origin, a 2D point gains z = 0, and any
            // length other than 2 or 3 becomes the origin.
            if (Pin == null) Pin = new double[3];
            if(Pin.Length==2)
            {
                double x = Pin[0];
                double y = Pin[1];
                Pin = new double[] { x, y, 0 };
            }
            if (Pin.Length !=3) Pin = new double[3];
                 
            double dx;
            double dy;
            double dz;
            int numdec = 4; // rounding for avoid storage of numerical error

            // Zero distance returns the normalized Pin without rounding; for a 3-element input
            // this is the caller's own array, not a new one.
            if (dist == 0) return Pin;

            dz = dist * Math.Sin(angle_xy_rad);
            // Math.Abs keeps the horizontal projection non-negative, so an elevation beyond pi/2
            // does not turn the point around in the plane; only the sign of dz follows the
            // elevation.
            double proiez = dist * Math.Abs(Math.Cos(angle_xy_rad));
            // Example: origin, elevation pi/6, plane angle 0, dist 2 gives dz = 1, horizontal
            // projection 1.7321, and a result of (1.7321, 0, 1).
            dx = proiez * Math.Cos(angle_z_rad);
            dy = proiez * Math.Sin(angle_z_rad);
          
            ris = new double[] { Math.Round(Pin[0] + dx, numdec), Math.Round(Pin[1] + dy, numdec), Math.Round(Pin[2] + dz, numdec) };
           
            return ris;

            }

        /// <summary>
        /// Integer coordinates are widened to a two-element array that geomAngle, geomDistance and
        /// geomPolar accept.
        /// </summary>
        public double[] Array_double_from_Point(Point P)
        {
            return new double[] { P.X, P.Y };
        }

        /// <summary>
        /// A null or short array gives (0,0). Otherwise the coordinates are truncated toward zero,
        /// with no rounding, so 3.9 becomes 3 and -3.9 becomes -3.
        /// </summary>
        public Point Point_from_array_double(double[] P)
        {
            Point pp = new Point();
            if (P == null) return pp;
            if (P.Length < 2) return pp;
            pp.X = (int)P[0];
            pp.Y = (int)P[1];
            return pp;
        }

        /// <summary>
        /// The box layout depends on the point's length: 2D is {xmin, ymin, xmax, ymax} and 3D is
        /// {xmin, ymin, zmin, xmax, ymax, zmax}. Each call grows the box to hold the point padded
        /// by the deltas, so calling it for every point gives the overall box.
        /// </summary>
        public static double[] Box_from_Point(double[] Bbox, double[] Px, double deltax, double deltay, double deltaz)
        {
            // A null or short point leaves the box as it is, which may be null.
            if (Px == null) return Bbox;
            if (Px.Length < 2) return Bbox;

            // A new box starts all zeros, so the origin stays inside it. Example: Px (2,3), deltas
            // 1, null box gives {0, 0, 3, 4}, not {1, 2, 3, 4}.
            if (Bbox == null) Bbox = new double[Px.Length * 2];
            // A box with fewer than four slots is returned unchanged.
            if (Bbox.GetLength(0) < 4) return Bbox;

            // The max half starts at index dimension, so the layout of Bbox must match the
            // dimension of Px used in every call.
            int dimension = Px.Length;

            Bbox[0] = Math.Min(Bbox[0], Px[0] - deltax);
            Bbox[1] = Math.Min(Bbox[1], Px[1] - deltay);
            if (dimension == 3) Bbox[2] = Math.Min(Bbox[2], Px[2] - deltaz);

            Bbox[dimension] = Math.Max(Bbox[dimension], Px[0] + deltax);
            Bbox[dimension + 1] = Math.Max(Bbox[dimension + 1], Px[1] + deltay);
            if (dimension == 3) Bbox[dimension + 2] = Math.Max(Bbox[dimension + 2], Px[2] + deltaz);

            return Bbox;
        }

        //Funzione per colorare l'asta 2D
        public static Point[] beam_get_points_long(double[] P1, double[] P2, double hsez, float scala, bool breverse, double yreverse)
        {
            // Builds the outline of a bar drawn as a rectangle: the segment P1-P2 is widened by
            // hsez*scala, half on each side. The corners are ordered A1, A2 on one side and A3, A4
            // back on the other, so the four points form a closed polygon for filling.
            Point[] ris = new Point[4];
            // A zero or negative scale falls back to 1, so the width never collapses to 0 or flips
            // side. P1 and P2 are not scaled, only the width is.
            if (scala <= 0) scala = 1;
            double lato_principale_angolo = geomAngle(P1, P2);
            // Offsets are taken perpendicular to the axis. Example: P1 (0,0), P2 (10,0), hsez 2,
            // scala 1 gives A1 (0,-1), A2 (10,-1), A3 (10,1), A4 (0,1).
            double[] A1 = geomPolar(P1, lato_principale_angolo - Math.PI / 2.0, hsez * scala / 2.0);
            double[] A2 = geomPolar(P2, lato_principale_angolo - Math.PI / 2.0, hsez * scala / 2.0);
            double[] A3 = geomPolar(P2, lato_principale_angolo + Math.PI / 2.0, hsez * scala / 2.0);
            double[] A4 = geomPolar(P1, lato_principale_angolo + Math.PI / 2.0, hsez * scala / 2.0);

            // Mirrors y about yreverse (y' = yreverse - y) to move from an upward y axis to screen
            // pixels. Example: yreverse 100 turns y = -1 into 101.
            if (breverse)
            {
                A1[1] = yreverse - A1[1];
                A2[1] = yreverse - A2[1];
                A3[1] = yreverse - A3[1];
                A4[1] = yreverse - A4[1];
            }

            // The corners are truncated toward zero into integer points after any mirroring.
            ris[0].X = (int)A1[0];
            ris[0].Y = (int)A1[1];
            ris[1].X = (int)A2[0];
            ris[1].Y = (int)A2[1];
            ris[2].X = (int)A3[0];
            ris[2].Y = (int)A3[1];
            ris[3].X = (int)A4[0];
            ris[3].Y = (int)A4[1];

            return ris;
        }

        //Serve per trovare a partire da A,Jx, Jy le dimensioni approssimative delle sezioni analizzate
        public static double[] section_get_b_h_from_AJyJz(double A, double Jy, double Jz, int tipo_sezione)
        {
            // For a solid rectangle, I = b*h^3/12 and A = b*h give h = sqrt(12*Jy/A), and likewise
            // b from Jz. Example: A 0.02, Jy 6.667e-5 gives h = sqrt(0.04) = 0.2.
            double b = 0;
            double h = 0;
            // If the product A*Jz*Jy is zero or negative, the method returns {0,0} before the
            // square roots.
            if ((A * Jz * Jy) <= 0) return new double[2];

            // tipo di sezione rettangolare =0
            if (tipo_sezione == 0)
            {
                b = Math.Sqrt(12 * Jz / A);
                h = Math.Sqrt(12 * Jy / A);
            }
            // Any tipo_sezione other than 0 returns {0,0}, because only rectangular sections are
            // sized.
            return new double[] { b, h };
        }

        public static Bitmap Bitmap_crop(Bitmap source, int X0, int Y0, int b, int h)
        {
            // The crop rectangle is clamped into the source. Example: 100x50 source, X0 90, Y0 -5,
            // b 20, h 60 gives the rectangle (90, 0, 10, 50).
            if (source == null) return null;
            int Lx = source.Width;
            int Ly = source.Height;

            // The origin is clamped before the size, because the size limits below subtract the
            // clamped origin.
            X0 = Math.Min(Lx, X0);
            Y0 = Math.Min(Ly, Y0);

            X0 = Math.Max(0, X0);
            Y0 = Math.Max(0, Y0);

            b = Math.Min(Lx - X0, b);
            h = Math.Min(Ly - Y0, h);

            // Negative widths or heights become 0.
            b = Math.Max(0, b);
            h = Math.Max(0, h);

            Rectangle R = new Rectangle(X0, Y0, b, h);


            // Clone returns a new Bitmap in the source pixel format, separate from source, so the
            // caller disposes both.
            return source.Clone(R, source.PixelFormat);
        }

        //Funzioni per la curva m legno
        //Torna su x da 0 a L
        public static double Math_parabole_get_Y(double x, double L0, double Ymax, double c)
        {
            // Gives a parabola with value c at x = 0 and x = L0 and a peak of c + Ymax at L0/2.
            // Example: L0 4, Ymax 1, c 0, x 1 gives -0.25 + 1 = 0.75. x is not clamped, so points
            // outside [0, L0] follow the curve past its ends.
            if (L0 <= 0) return 0;
            // A zero Ymax returns 0, not the constant c.
            if (Ymax == 0) return 0;
            double ris = 0;

            // The slope at x = 0 is 4*Ymax/L0, and the quadratic term -M/L0 brings the curve back
            // to c at L0.
            double M = 4 * Ymax / L0;
            double M2 = -M / L0;
            ris = (M2 * Math.Pow(x, 2) + M * x + c);

            return ris;
        }


        //Funzioni per Brief
        public static int Brief_Node_assign_constrain_from_string(BriefFiniteElementNet.Node nodx, string str)
        {
            // Returns 1 for success and 0 for a null node or an exception. An unrecognized code
            // also returns 1 and leaves the node's constraints unchanged.
            int ris = 0;
            try
            {
                if (nodx == null) return ris;
                // "R" frees all six degrees of freedom. The comparisons are case-sensitive, unlike
                // Brief_constrain_from_string.
                if (str == "R")
                {
                    nodx.Constraints = BriefFiniteElementNet.Constraints.Released;
                    return 1;
                }
                else
                    if (str == "CC")
                {
                    // CC fixes all translations and frees all rotations.
                    nodx.Constraints = new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Fixed, //DX
                        BriefFiniteElementNet.DofConstraint.Fixed, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Released, //RX
                        BriefFiniteElementNet.DofConstraint.Released, //RY
                        BriefFiniteElementNet.DofConstraint.Released //RZ
                        );

                    return 1;
                }
                else
                    if (str == "CX")
                {
                    // CX, CY and CZ fix everything except the rotation about the named axis.
                    nodx.Constraints = new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Fixed, //DX
                        BriefFiniteElementNet.DofConstraint.Fixed, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Released, //RX
                        BriefFiniteElementNet.DofConstraint.Fixed, //RY
                        BriefFiniteElementNet.DofConstraint.Fixed //RZ
                        );

                    return 1;
                }
                
                else
                    if (str == "CY")
                {
                    nodx.Constraints = new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Fixed, //DX
                        BriefFiniteElementNet.DofConstraint.Fixed, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Fixed , //RX
                        BriefFiniteElementNet.DofConstraint.Released , //RY
                        BriefFiniteElementNet.DofConstraint.Fixed //RZ
                        );

                    return 1;
                }
               
                else
                     if (str == "CZ")
                {
                    nodx.Constraints = new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Fixed, //DX
                        BriefFiniteElementNet.DofConstraint.Fixed, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Fixed, //RX
                        BriefFiniteElementNet.DofConstraint.Fixed, //RY
                        BriefFiniteElementNet.DofConstraint.Released //RZ
                        );

                    return 1;
                }

                // General form: six '|'-separated fields in the order DX, DY, DZ, RX, RY, RZ. A
                // null str throws here, and the catch turns that into a return of 0.
                string[] contrain = str.Split('|');

                // Fields beyond the sixth are ignored; fewer than six fall through to return 1
                // without any change.
                if (contrain.Length > 5)
                {
                    // Starts fully fixed, and each 0 field releases one degree of freedom.
                    // Example: "1|1|1|0|0|0" gives the same result as CC.
                    BriefFiniteElementNet.Constraint vinc = BriefFiniteElementNet.Constraints.Fixed;

                    int[] Vincolo = new int[6];
                    for (int i = 0; i < 6; i++)
                    {
                        // Fields go through integer truncation, so "1.0" counts as fixed, while an
                        // empty or unreadable field parses to 0 and is released.
                        Vincolo[i] = func_converti_string_to_int(contrain[i]);
                    }

                    if (Vincolo[0] == 0) vinc.DX = BriefFiniteElementNet.DofConstraint.Released;
                    if (Vincolo[1] == 0) vinc.DY = BriefFiniteElementNet.DofConstraint.Released;
                    if (Vincolo[2] == 0) vinc.DZ = BriefFiniteElementNet.DofConstraint.Released;
                    if (Vincolo[3] == 0) vinc.RX = BriefFiniteElementNet.DofConstraint.Released;
                    if (Vincolo[4] == 0) vinc.RY = BriefFiniteElementNet.DofConstraint.Released;
                    if (Vincolo[5] == 0) vinc.RZ = BriefFiniteElementNet.DofConstraint.Released;

                    nodx.Constraints = vinc;
                    return 1;
                }

                return 1;
            }
            catch (Exception)
            {
            }
            return 0;
        }


        public static BriefFiniteElementNet.Constraint Brief_constrain_from_string(string str)
        {
            // Fully fixed is both the starting point for the six-field form and the fallback for
            // unmatched or failing input, so a bad code fixes the node instead of freeing it.
            BriefFiniteElementNet.Constraint vinc= BriefFiniteElementNet.Constraint.Fixed;
            try
            {
                // Upper-cased first, so every code is case-insensitive. A null string throws here
                // and ends in the catch, which returns the fully fixed constraint.
                str = str.ToUpper();
                if (str =="F"  || str=="I")
                {
                    return BriefFiniteElementNet.Constraints.Fixed;
                }
                else
              if (str == "R" || str == "L")
                {
                    return BriefFiniteElementNet.Constraints.Released;
                }
                else
                    if (str == "CC")
                {
                    return new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Fixed, //DX
                        BriefFiniteElementNet.DofConstraint.Fixed, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Released, //RX
                        BriefFiniteElementNet.DofConstraint.Released, //RY
                        BriefFiniteElementNet.DofConstraint.Released //RZ
                        );
                }
                else
                   if (str == "CF")
                {
                    // CF fixes the translations and RX and frees RY and RZ.
                    return new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Fixed, //DX
                        BriefFiniteElementNet.DofConstraint.Fixed, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Fixed, //RX
                        BriefFiniteElementNet.DofConstraint.Released, //RY
                        BriefFiniteElementNet.DofConstraint.Released //RZ
                        );
                }
                else
                    if (str == "CX" || str== "RX")
                {
                    // CX and RX are aliases: everything fixed except the rotation about x. CY/RY
                    // and CZ/RZ below follow the same pattern.
                    return new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Fixed, //DX
                        BriefFiniteElementNet.DofConstraint.Fixed, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Released, //RX
                        BriefFiniteElementNet.DofConstraint.Fixed, //RY
                        BriefFiniteElementNet.DofConstraint.Fixed //RZ
                        );
                }

                else
                    if (str == "CY" || str == "RY")
                {
                    return new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Fixed, //DX
                        BriefFiniteElementNet.DofConstraint.Fixed, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Fixed, //RX
                        BriefFiniteElementNet.DofConstraint.Released, //RY
                        BriefFiniteElementNet.DofConstraint.Fixed //RZ
                        );
                }

                else
                     if (str == "CZ" || str == "RZ")
                {
                    return new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Fixed, //DX
                        BriefFiniteElementNet.DofConstraint.Fixed, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Fixed, //RX
                        BriefFiniteElementNet.DofConstraint.Fixed, //RY
                        BriefFiniteElementNet.DofConstraint.Released //RZ
                        );
                }
                else
                         if (str == "TXB")
                {
                    // TXB, TYB and TZB fix a single translation and free the other five degrees of
                    // freedom.
                    return new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Fixed, //DX
                        BriefFiniteElementNet.DofConstraint.Released, //DY
                        BriefFiniteElementNet.DofConstraint.Released, //DZ
                        BriefFiniteElementNet.DofConstraint.Released, //RX
                        BriefFiniteElementNet.DofConstraint.Released, //RY
                        BriefFiniteElementNet.DofConstraint.Released //RZ
                        );
                }
                else
                             if (str == "TYB")
                {
                    return new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Released, //DX
                        BriefFiniteElementNet.DofConstraint.Fixed, //DY
                        BriefFiniteElementNet.DofConstraint.Released, //DZ
                        BriefFiniteElementNet.DofConstraint.Released, //RX
                        BriefFiniteElementNet.DofConstraint.Released, //RY
                        BriefFiniteElementNet.DofConstraint.Released //RZ
                        );
                }
                else
                             if (str == "TZB")
                {
                    return new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Released, //DX
                        BriefFiniteElementNet.DofConstraint.Released, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Released, //RX
                        BriefFiniteElementNet.DofConstraint.Released, //RY
                        BriefFiniteElementNet.DofConstraint.Released //RZ
                        );
                }
                else
                   if (str == "CCX")
                {
                    // CCX frees DX and RY; CCY below frees DY and RY. Both keep the other four
                    // fixed.
                    return new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Released, //DX
                        BriefFiniteElementNet.DofConstraint.Fixed, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Fixed, //RX
                        BriefFiniteElementNet.DofConstraint.Released, //RY
                        BriefFiniteElementNet.DofConstraint.Fixed //RZ
                        );
                }

                else
                    if (str == "CCY")
                {
                    return new BriefFiniteElementNet.Constraint
                        (BriefFiniteElementNet.DofConstraint.Fixed, //DX
                        BriefFiniteElementNet.DofConstraint.Released, //DY
                        BriefFiniteElementNet.DofConstraint.Fixed, //DZ
                        BriefFiniteElementNet.DofConstraint.Fixed, //RX
                        BriefFiniteElementNet.DofConstraint.Released, //RY
                        BriefFiniteElementNet.DofConstraint.Fixed //RZ
                        );
                }

                // The same six-field form as in Brief_Node_assign_constrain_from_string. After
                // ToUpper, digits and separators are unchanged.
                string[] contrain = str.Split('|');

                if (contrain.Length > 5)
                {
                    int[] Vincolo = new int[6];
                    for (int i = 0; i < 6; i++)
                    {
                        // Any value other than 0 after truncation keeps the degree of freedom
                        // fixed; an unreadable field becomes 0 and is released.
                        Vincolo[i] = func_converti_string_to_int(contrain[i]);
                    }

                    if (Vincolo[0] == 0) vinc.DX = BriefFiniteElementNet.DofConstraint.Released;
                    if (Vincolo[1] == 0) vinc.DY = BriefFiniteElementNet.DofConstraint.Released;
                    if (Vincolo[2] == 0) vinc.DZ = BriefFiniteElementNet.DofConstraint.Released;
                    if (Vincolo[3] == 0) vinc.RX = BriefFiniteElementNet.DofConstraint.Released;
                    if (Vincolo[4] == 0) vinc.RY = BriefFiniteElementNet.DofConstraint.Released;
                    if (Vincolo[5] == 0) vinc.RZ = BriefFiniteElementNet.DofConstraint.Released;

                    return vinc; 
                }

                return vinc;
            }
            catch (Exception)
            {
            }
            return vinc;
        }

        public static BriefFiniteElementNet.Node Brief_find_node( string label, int numero, ref BriefFiniteElementNet.Model model)
        {

            // There are two lookup modes. An empty label searches by Tag equal to numero written
            // as text; a non-empty label searches Label. The first match in model.Nodes is
            // returned. A null label matches nothing.
            if (model == null) return null;

           try
            {
                // This is a linear scan, so callers that loop over numbers pay for one full pass
                // per lookup.
                foreach (BriefFiniteElementNet.Node nodx in model.Nodes)
                {
                    // Se lavoro con i numeri e faccio la ricerca per numeri trovo il numero
                    if (label == "" && nodx.Tag == numero.ToString()) return nodx;

                    // Se lavoro con i label e faccio la ricerca per label trovo il label
                    if (nodx.Label == label && label != "") return nodx;
                }
                // No match gives null, the same as a null model or an exception.
                return null;
            }
            catch (Exception)
            {

            }

            return null;

        }

        public static BriefFiniteElementNet.Element Brief_find_element(string label, int numero, ref BriefFiniteElementNet.Model model)
        {

            // Same two modes as Brief_find_node, applied to model.Elements. A match by number
            // needs Tag to hold exactly numero.ToString(), with no padding or prefix.
            if (model == null) return null;

            try
            {
                foreach (BriefFiniteElementNet.Element element in model.Elements)
                {
                    // Se lavoro con i numeri e faccio la ricerca per numeri trovo il numero
                    if (label == "" && element.Tag == numero.ToString()) return element;

                    // Se lavoro con i label e faccio la ricerca per label trovo il label
                    if (element.Label == label && label != "") return element;
                }
                return null;
            }
            catch (Exception)
            {

            }

            return null;
        }

        public static int Brief_get_new_node_number( string label, int numero, ref BriefFiniteElementNet.Model model)
        {

            // Finds the smallest positive number that no node carries as its Tag. Example: Tags
            // "1", "2", "4" give 3. Only Tag is checked, so nodes known only by Label do not
            // reserve a number.
            if (model == null) return 0;

            try
            {
                // The loop tests 1 to Count+1, and Count nodes cannot hold all Count+1 values, so
                // a free number is found within the loop. Each test rescans the nodes, so the cost
                // grows with the square of the node count.
                for (int it = 0; it <= model.Nodes.Count; it++)
                {
                    int newnum = it + 1;
                    BriefFiniteElementNet.Node nodx = Brief_find_node("", newnum, ref model);
                    if (nodx == null) return newnum;
                }
                return model.Nodes.Count +1;
            }
            catch (Exception)
            {

            }

            return 0;

        }
        public static List<string> Brief_check_model(BriefFiniteElementNet.Model model)
        {
            // An empty list means no problem was found; the only check made is for a null model,
            // which adds one message.
            List<string> ris = new List<string>();
            if (model == null )
            {
                ris.Add("Modello nullo");
                return ris;
            }
            return ris;
        }

        public static double Material_Poisson_fromEG(double E, double G)
        {
            // Same relation as coeff_Poisson, but only G == 0 is rejected, and a negative result
            // is raised to 0. Example: E 10, G 6 gives 10/12 - 1 = -0.167, which becomes 0.
            if (G == 0) return 0;
            double poisson = (E / (2 * G)) - 1;
            if (poisson < 0) poisson = 0;
            return poisson;
        }

        public static double Materiale_G_from_PE(double E, double Poisson)
        {
            // G = E / (2(1+nu)). Example: E 10, nu 0.25 gives 4. Any negative Poisson ratio
            // returns 0, including -1, where the division would give an infinity.
            double G;
            G = E / (2.0 * (Poisson + 1));
            if (Poisson < 0) return 0; else return G;
        }

        // funzione per ottenere il tipo di carico a partire da una stringa
        public static BriefFiniteElementNet.LoadType Load_type_from_string(string type)
        {
            // Dead is the default for null, empty and unrecognized text, so "dead" itself needs no
            // entry.
            BriefFiniteElementNet.LoadType tipo = BriefFiniteElementNet.LoadType.Dead;
            if (type == null) return tipo;
            if (type == "") return tipo;

            // Trimmed and lower-cased first, so " Snow " and "NEVE" both give Snow; English and
            // Italian names map to the same type.
            type = type.Trim().ToLower();
            if (type == "crane") tipo = BriefFiniteElementNet.LoadType.Crane;
            if (type == "default") tipo = BriefFiniteElementNet.LoadType.Default;
            if (type == "live") tipo = BriefFiniteElementNet.LoadType.Live;
            if (type == "other") tipo = BriefFiniteElementNet.LoadType.Other;
            if (type == "quake" || type == "sisma") tipo = BriefFiniteElementNet.LoadType.Quake;
            if (type == "snow" || type == "neve") tipo = BriefFiniteElementNet.LoadType.Snow;
            if (type == "wind" || type == "vento") tipo = BriefFiniteElementNet.LoadType.Wind;
            return tipo;
        }

        public static string condizione_get_key(int n)
        {
            // Example: 3 gives "condizione 3"; the label text and the single space are part of the
            // key.
            return "condizione " + n.ToString();
        }

        // funzione per assegnare un carico uniforme ad un'asta
        public static int bar_define_Uniformload(string tipo, ref BriefFiniteElementNet.Element bar, BriefFiniteElementNet.LoadCase loadcase, double qx, double qy, double qz, string riferimento)
        {
            // Adds one UniformLoad per non-zero component, along the x, y or z unit vector of the
            // chosen system. If all three components are zero, nothing is added and 1 is still
            // returned.
            if (bar == null) return 0;

            BriefFiniteElementNet.CoordinationSystem sistema = BriefFiniteElementNet.CoordinationSystem.Global;
            // Only a case-sensitive "loc" prefix selects the local system; anything else is
            // global. A null riferimento throws, because there is no try here.
            if (riferimento.StartsWith("loc")) sistema = BriefFiniteElementNet.CoordinationSystem.Local;

            BriefFiniteElementNet.Loads.UniformLoad carico = new BriefFiniteElementNet.Loads.UniformLoad();
            carico.Case = loadcase;
            carico.CoordinationSystem = sistema;

            if (qx != 0)
            {
                carico.Magnitude = qx;
                carico.Direction = new BriefFiniteElementNet.Vector(1, 0, 0);
                bar.Loads.Add(carico);
                // A fresh load is made after each Add, so the next component's Magnitude and
                // Direction do not overwrite the load already in bar.Loads.
                carico = new BriefFiniteElementNet.Loads.UniformLoad();
                carico.Case = loadcase;
                carico.CoordinationSystem = sistema;
            }
            if (qy != 0)
            {
                carico.Magnitude = qy;
                carico.Direction = new BriefFiniteElementNet.Vector(0, 1, 0);
                bar.Loads.Add(carico);
                carico = new BriefFiniteElementNet.Loads.UniformLoad();
                carico.Case = loadcase;
                carico.CoordinationSystem = sistema;
            }
            if (qz != 0)
            {
                carico.Magnitude = qz;
                carico.Direction = new BriefFiniteElementNet.Vector(0, 0, 1);
                bar.Loads.Add(carico);
            }
            return 1;
        }

        // funzione per assegnare un carico concentrato ad un'asta
        // se pos_iso è fuori da -1..+1 si usa la posizione assoluta pos_abs
        public static int bar_define_Concentratedload(string tipo, ref BriefFiniteElementNet.Element bar, BriefFiniteElementNet.LoadCase loadcase, double Fx_N, double Fy_N, double Fz_N, double Mx_Nm, double My_Nm, double Mz_Nm, double pos_iso, double pos_abs, string riferimento)
        {
            // Adds one ConcentratedLoad holding all three forces and three moments; the position
            // uses iso coordinates, -1 at the start node and +1 at the end node.
            if (bar == null) return 0;

            BriefFiniteElementNet.CoordinationSystem sistema = BriefFiniteElementNet.CoordinationSystem.Global;
            if (riferimento.StartsWith("loc")) sistema = BriefFiniteElementNet.CoordinationSystem.Local;

            BriefFiniteElementNet.Loads.ConcentratedLoad carico = new BriefFiniteElementNet.Loads.ConcentratedLoad();
            carico.Case = loadcase;
            carico.CoordinationSystem = sistema;
            carico.Force = new BriefFiniteElementNet.Force(Fx_N, Fy_N, Fz_N, Mx_Nm, My_Nm, Mz_Nm);

            // bar must be a BarElement; any other element type makes this cast throw, and nothing
            // catches it.
            double lunghezza = bar_get_Length((BriefFiniteElementNet.Elements.BarElement)bar);
            // The absolute position is used only when pos_iso is outside [-1, 1] and pos_abs is
            // strictly inside the bar. Example: length 4 and pos_abs 1 give pos_iso -0.5.
            if ((pos_iso < -1 || pos_iso > 1) && (pos_abs > 0 && pos_abs < lunghezza) && lunghezza > 0) pos_iso = 2 * pos_abs / lunghezza - 1;

            // If pos_iso is still outside [-1,1] because pos_abs was not inside the bar, it is
            // passed on as given.
            carico.ForceIsoLocation = new BriefFiniteElementNet.IsoPoint(pos_iso);
            bar.Loads.Add(carico);
            return 1;
        }

        // funzione per assegnare un carico non uniforme parziale ad un'asta
        // x contiene le posizioni iso, il primo e l'ultimo valore delimitano il tratto caricato
        public static int bar_define_NonUniform_partial_load(string tipo, BriefFiniteElementNet.Element bar, BriefFiniteElementNet.LoadCase loadcase, double[] x, double[] qx, double[] qy, double[] qz, string riferimento)
        {
            // Only x[0] and the last x bound the loaded span; middle entries only set the length
            // that the q arrays must reach.
            if (bar == null) return 0;
            if (x == null) return 0;
            if (x.Length < 2) return 0;

            double x_in = x[0];
            int num = x.Length;
            double x_fin = x[num - 1];
            // The bounds are clamped to the bar, [-1,1]. A span that is empty or reversed after
            // clamping adds nothing and returns 0.
            if (x_in < -1) x_in = -1;
            if (x_fin > 1) x_fin = 1;
            if (x_in >= x_fin) return 0;

            BriefFiniteElementNet.CoordinationSystem sistema = BriefFiniteElementNet.CoordinationSystem.Global;
            if (riferimento.StartsWith("loc")) sistema = BriefFiniteElementNet.CoordinationSystem.Local;

            BriefFiniteElementNet.Loads.PartialNonUniformLoad carico = new BriefFiniteElementNet.Loads.PartialNonUniformLoad();
            carico.Case = loadcase;
            carico.CoordinationSystem = sistema;
            carico.StartLocation = new BriefFiniteElementNet.IsoPoint(x_in);
            carico.EndLocation = new BriefFiniteElementNet.IsoPoint(x_fin);

            // Each direction supplied becomes its own PartialNonUniformLoad, and a fresh object is
            // created after each Add so the loads do not share state.
            if (qx != null && qx.Length >= num)
            {
                carico.Direction = BriefFiniteElementNet.Vector.I;
                // Intensity varies linearly from the first q value at x_in to the last at x_fin;
                // middle values are ignored. Example: x {-1,0,1}, qz {0,5,10} gives 0 at the start
                // and 10 at the end. An array shorter than x is skipped.
                carico.SeverityFunction = BriefFiniteElementNet.Mathh.SingleVariablePolynomial.FromPoints(x_in, qx[0], x_fin, qx[num - 1]);
                carico.Case = loadcase;
                carico.CoordinationSystem = sistema;
                carico.StartLocation = new BriefFiniteElementNet.IsoPoint(x_in);
                carico.EndLocation = new BriefFiniteElementNet.IsoPoint(x_fin);
                bar.Loads.Add(carico);
                carico = new BriefFiniteElementNet.Loads.PartialNonUniformLoad();
            }
            if (qy != null && qy.Length >= num)
            {
                carico.Direction = BriefFiniteElementNet.Vector.J;
                carico.SeverityFunction = BriefFiniteElementNet.Mathh.SingleVariablePolynomial.FromPoints(x_in, qy[0], x_fin, qy[num - 1]);
                carico.Case = loadcase;
                carico.CoordinationSystem = sistema;
                carico.StartLocation = new BriefFiniteElementNet.IsoPoint(x_in);
                carico.EndLocation = new BriefFiniteElementNet.IsoPoint(x_fin);
                bar.Loads.Add(carico);
                carico = new BriefFiniteElementNet.Loads.PartialNonUniformLoad();
            }
            if (qz != null && qz.Length >= num)
            {
                carico.Direction = BriefFiniteElementNet.Vector.K;
                carico.SeverityFunction = BriefFiniteElementNet.Mathh.SingleVariablePolynomial.FromPoints(x_in, qz[0], x_fin, qz[num - 1]);
                carico.Case = loadcase;
                carico.CoordinationSystem = sistema;
                carico.StartLocation = new BriefFiniteElementNet.IsoPoint(x_in);
                carico.EndLocation = new BriefFiniteElementNet.IsoPoint(x_fin);
                bar.Loads.Add(carico);
            }

            return 1;
        }

        public static BriefFiniteElementNet.Constraint contraint_from_string(string str)
        {
            // Only "CY" is recognized (RY released); any other string, including null, gives a
            // fully fixed constraint.
            BriefFiniteElementNet.Constraint vinc = BriefFiniteElementNet.Constraint.Fixed;
            if (str == "CY")
            {
                vinc.RY = BriefFiniteElementNet.DofConstraint.Released;
            }
            return vinc;
        }

        // funzione per ottenere unghezza di un asta
        public static double bar_get_Length(BriefFiniteElementNet.Elements.BarElement bar)
        {
            // Uses the straight distance between the end node locations in 3D, rounded to 4
            // decimals like geomDistance.
            if (bar == null) return 0;
            double ris = 0;

            double[] Pin = new double[] {bar.StartNode.Location.X ,  bar.StartNode.Location.Y, bar.StartNode.Location.Z };
            double[] Pfin = new double[] {bar.EndNode.Location.X ,  bar.EndNode.Location.Y, bar.EndNode.Location.Z };
            ris = geomDistance(Pin, Pfin);
            return ris;
        }


        // funzione per ottenere il massimo valore di una caratteristica per asta e per una condizione, 
        // restituisce valore  e posizione normalizata ovvero da -1 a +1
        // se nstep = -1 usa i 10 equidistanti
        public static double[] Brief_get_max_bar_force(ref BriefFiniteElementNet.Elements.BarElement bar, BriefFiniteElementNet.LoadCase load_case, BriefFiniteElementNet.LoadCombination combination, string force_type, int nstep, int opt_sign)
        {
            // Scans one internal-force component along the bar and returns {value, iso position}
            // of the sample with the largest magnitude that passes the sign filter. The samples
            // are both ends, then the middle, then the interior steps; a later sample replaces the
            // kept one only when strictly larger, so on a tie the earlier sample is kept.
            double pos_max = -2;//Posizione del massimo
            double Fm_val = 0;//Massimo inviluppato
            if (bar == null) return null;
            // force_type is matched case-insensitively against fx, fy, fz, mx, my and mz. Any
            // other name leaves every value at 0 and returns {0, 0}.
            if (force_type == "") return null;
            string force_type_low = force_type.ToLower();
            double x0 = 0;//Posizione ISO iniziale

            double value = 0;

            // The ends are sampled just inside the bar, at -0.99999 and later 0.99999, instead of
            // at exactly -1 and 1.
            x0 = -1 + 0.00001;
            BriefFiniteElementNet.Force fx = bar.GetExactInternalForceAt(x0);
            // The load-case result replaces the first call's result, and a combination, when
            // given, replaces that, so the combination takes precedence over load_case.
            fx = bar.GetExactInternalForceAt(x0, load_case);
            if (combination != null)
                fx = bar.GetExactInternalForceAt(x0, combination);


            if (force_type_low == "fx") value = fx.Fx;
            if (force_type_low == "fy") value = fx.Fy;
            if (force_type_low == "fz") value = fx.Fz;
            if (force_type_low == "mx") value = fx.Mx;
            if (force_type_low == "my") value = fx.My;
            if (force_type_low == "mz") value = fx.Mz;

            // opt_sign 0 accepts either sign; a positive value keeps only positive samples, and a
            // negative one keeps only negative ones. Example: end, middle and end values of 3, -5,
            // 2 give {-5, 0} with opt_sign 0 and {3, -0.99999} with a positive opt_sign.
            if (opt_sign == 0) Fm_val = value;
            if (opt_sign > 0 && value > 0) Fm_val = value;
            if (opt_sign < 0 && value < 0) Fm_val = value;

            // From here the reported position is the start's if its value seeded the envelope,
            // else 0, unless a later sample strictly exceeds the current envelope in absolute value.
            pos_max = Fm_val != 0 ? x0 : 0;
            // The middle of the bar is always sampled, whatever nstep is.
            x0 = 0;

            fx = bar.GetExactInternalForceAt(x0);
            fx = bar.GetExactInternalForceAt(x0, load_case);
            if (combination != null)
                fx = bar.GetExactInternalForceAt(x0, combination);

            if (force_type_low == "fx") value = fx.Fx;
            if (force_type_low == "fy") value = fx.Fy;
            if (force_type_low == "fz") value = fx.Fz;
            if (force_type_low == "mx") value = fx.Mx;
            if (force_type_low == "my") value = fx.My;
            if (force_type_low == "mz") value = fx.Mz;

            if (opt_sign == 0 && Math.Abs(value) > Math.Abs(Fm_val)) { pos_max = x0; Fm_val = value; }
            if (opt_sign > 0 && Math.Abs(value) > Math.Abs(Fm_val) && value > 0) { pos_max = x0; Fm_val = value; }
            if (opt_sign < 0 && Math.Abs(value) > Math.Abs(Fm_val) && value < 0) { pos_max = x0; Fm_val = value; }

            x0 = 1 - 0.00001; ;

            fx = bar.GetExactInternalForceAt(x0);
            fx = bar.GetExactInternalForceAt(x0, load_case);
            if (combination != null)
                fx = bar.GetExactInternalForceAt(x0, combination);

            if (force_type_low == "fx") value = fx.Fx;
            if (force_type_low == "fy") value = fx.Fy;
            if (force_type_low == "fz") value = fx.Fz;
            if (force_type_low == "mx") value = fx.Mx;
            if (force_type_low == "my") value = fx.My;
            if (force_type_low == "mz") value = fx.Mz;

            if (opt_sign == 0 && Math.Abs(value) > Math.Abs(Fm_val)) { pos_max = x0; Fm_val = value; }
            if (opt_sign > 0 && Math.Abs(value) > Math.Abs(Fm_val) && value > 0) { pos_max = x0; Fm_val = value; }
            if (opt_sign < 0 && Math.Abs(value) > Math.Abs(Fm_val) && value < 0) { pos_max = x0; Fm_val = value; }

            // -1 selects the default of 10. Zero or another negative value skips the interior scan
            // and keeps only the three samples already taken.
            if (nstep == -1) nstep = 10;

            if (nstep > 0)
            {
                // The step is 1/nstep over an interval of length 2, so nstep intervals cover half
                // the bar. Example: nstep 4 samples -0.75, -0.5, -0.25, 0.25, 0.5 and 0.75; 0 is
                // skipped because it was already taken.
                double dx = 1.0 / nstep;

                for (double x = -1; x < 1;)
                {
                    if (dx <= 0) break;
                    x += dx;

                    // The far end is not sampled again, because 0.99999 already stands for it.
                    if (x >= 1) break;
                    if (x == 0) continue;

                    fx = bar.GetExactInternalForceAt(x);
                    fx = bar.GetExactInternalForceAt(x, load_case);
                    if (combination != null)
                        fx = bar.GetExactInternalForceAt(x, combination);

                    if (force_type_low == "fx") value = fx.Fx;
                    if (force_type_low == "fy") value = fx.Fy;
                    if (force_type_low == "fz") value = fx.Fz;
                    if (force_type_low == "mx") value = fx.Mx;
                    if (force_type_low == "my") value = fx.My;
                    if (force_type_low == "mz") value = fx.Mz;

                    if (opt_sign == 0 && Math.Abs(value) > Math.Abs(Fm_val)) { pos_max = x; Fm_val = value; }
                    if (opt_sign > 0 && Math.Abs(value) > Math.Abs(Fm_val) && value > 0) { pos_max = x; Fm_val = value; }
                    if (opt_sign < 0 && Math.Abs(value) > Math.Abs(Fm_val) && value < 0) { pos_max = x; Fm_val = value; }
                }

            }

            // If no sample passes the sign filter, the result is {0, 0}.
            return new double[] { Fm_val, pos_max };
        }

        //ottiene i valori massimi di spostamenti e forze in una asta per una condizione
        // restituisce posizione normalizzata iso, tra -1 e +1
        // if nstep = -1 usa nstep = 100 
        public static double[] Brief_get_max_bar_displacement(ref BriefFiniteElementNet.Elements.BarElement bar, BriefFiniteElementNet.LoadCase load_case, BriefFiniteElementNet.LoadCombination combination, string Displ_type, int nstep, int opt_sign)
        {
            // Same sampling and envelope scheme as Brief_get_max_bar_force, using internal
            // displacements with components dx, dy, dz, rx, ry and rz, matched case-insensitively.
            double pos_max = -2;//Posizione del massimo
            double Fm_val = 0;//Massimo inviluppato
            if (bar == null) return null;
            if (Displ_type == "") return null;
            string force_type_low = Displ_type.ToLower();
            double x0 = 0;//Posizione ISO iniziale
            double value = 0;


            x0 = -1 + 0.00001;
            BriefFiniteElementNet.Displacement fx = bar.GetInternalDisplacementAt(x0);
            
                // As in the force scan, a non-null combination replaces the load-case result.
                fx = bar.GetInternalDisplacementAt(x0, load_case);
            if (combination != null)
                fx = bar.GetInternalDisplacementAt(x0, combination);


            if (force_type_low == "dx") value = fx.DX;
            if (force_type_low == "dy") value = fx.DY;
            if (force_type_low == "dz") value = fx.DZ;
            if (force_type_low == "rx") value = fx.RX;
            if (force_type_low == "ry") value = fx.RY;
            if (force_type_low == "rz") value = fx.RZ;

            if (opt_sign == 0) Fm_val = value;
            if (opt_sign > 0 && value > 0) Fm_val = value;
            if (opt_sign < 0 && value < 0) Fm_val = value;

            pos_max = Fm_val != 0 ? x0 : 0;
            x0 = 0;

            fx = bar.GetInternalDisplacementAt(x0);
                fx = bar.GetInternalDisplacementAt(x0, load_case);
            if (combination != null)
                fx = bar.GetInternalDisplacementAt(x0, combination);

            if (force_type_low == "dx") value = fx.DX;
            if (force_type_low == "dy") value = fx.DY;
            if (force_type_low == "dz") value = fx.DZ;
            if (force_type_low == "rx") value = fx.RX;
            if (force_type_low == "ry") value = fx.RY;
            if (force_type_low == "rz") value = fx.RZ;

            if (opt_sign == 0 && Math.Abs(value) > Math.Abs(Fm_val)) { pos_max = x0; Fm_val = value; }
            if (opt_sign > 0 && Math.Abs(value) > Math.Abs(Fm_val) && value > 0) { pos_max = x0; Fm_val = value; }
            if (opt_sign < 0 && Math.Abs(value) > Math.Abs(Fm_val) && value < 0) { pos_max = x0; Fm_val = value; }

            x0 = 1 - 0.00001; ;

            fx = bar.GetInternalDisplacementAt(x0);
                fx = bar.GetInternalDisplacementAt(x0, load_case);
            if (combination != null)
                fx = bar.GetInternalDisplacementAt(x0, combination);

            if (force_type_low == "dx") value = fx.DX;
            if (force_type_low == "dy") value = fx.DY;
            if (force_type_low == "dz") value = fx.DZ;
            if (force_type_low == "rx") value = fx.RX;
            if (force_type_low == "ry") value = fx.RY;
            if (force_type_low == "rz") value = fx.RZ;

            if (opt_sign == 0 && Math.Abs(value) > Math.Abs(Fm_val)) { pos_max = x0; Fm_val = value; }
            if (opt_sign > 0 && Math.Abs(value) > Math.Abs(Fm_val) && value > 0) { pos_max = x0; Fm_val = value; }
            if (opt_sign < 0 && Math.Abs(value) > Math.Abs(Fm_val) && value < 0) { pos_max = x0; Fm_val = value; }

            // The default density here is 100 steps per half-length, against 10 for forces, so -1
            // gives about 200 interior samples.
            if (nstep == -1) nstep = 100;

            if (nstep > 0)
            {
                double dx = 1.0 / nstep;

                for (double x = -1; x < 1;)
                {
                    if (dx <= 0) break;
                    x += dx;

                    if (x >= 1) break;
                    if (x == 0) continue;

                    fx = bar.GetInternalDisplacementAt(x);
                        fx = bar.GetInternalDisplacementAt(x, load_case);
                    if (combination != null)
                        fx = bar.GetInternalDisplacementAt(x, combination);

                    if (force_type_low == "dx") value = fx.DX;
                    if (force_type_low == "dy") value = fx.DY;
                    if (force_type_low == "dz") value = fx.DZ;
                    if (force_type_low == "rx") value = fx.RX;
                    if (force_type_low == "ry") value = fx.RY;
                    if (force_type_low == "rz") value = fx.RZ;

                    if (opt_sign == 0 && Math.Abs(value) > Math.Abs(Fm_val)) { pos_max = x; Fm_val = value; }
                    if (opt_sign > 0 && Math.Abs(value) > Math.Abs(Fm_val) && value > 0) { pos_max = x; Fm_val = value; }
                    if (opt_sign < 0 && Math.Abs(value) > Math.Abs(Fm_val) && value < 0) { pos_max = x; Fm_val = value; }
                }

            }

            return new double[] { Fm_val, pos_max };
        }

        //Valori massimi per asta, per una condizione( o una combo) e  
        // 6x2 file 6 foze  n6 spostamenti e in ogni riga, -min, +max
        public static double[,] Brief_get_max_bar_forces_displacements(ref BriefFiniteElementNet.Elements.BarElement bar, BriefFiniteElementNet.LoadCase load_case, BriefFiniteElementNet.LoadCombination combination, int nstep, int opt_sign)
        {
            // The table has rows 0-5 for Fx, Fy, Fz, Mx, My, Mz and rows 6-11 for DX, DY, DZ, RX,
            // RY, RZ. Column 0 holds the enveloped value and column 1 its iso position.
            double[,] ris = new double[12, 2];
            if (bar == null) return null;

            string[] forcetype = new string[] { "Fx", "Fy", "Fz", "Mx", "My", "Mz" };

            for (int i = 0; i < 6; i++)
            {
                // nstep and opt_sign go through unchanged, so nstep -1 means 10 steps for forces
                // and 100 for displacements.
                double[] fx = Brief_get_max_bar_force(ref bar, load_case, combination, forcetype[i], nstep, opt_sign);

                // A null from any component discards the whole table, so callers get all twelve
                // rows or null.
                if (fx == null) return null;

                ris[i, 0] = fx[0];
                ris[i, 1] = fx[1];
            }

            forcetype = new string[] { "DX", "DY", "DZ", "RX", "RY", "RZ" };

            for (int i = 0; i < 6; i++)
            {
                double[] fx = Brief_get_max_bar_displacement(ref bar, load_case, combination, forcetype[i], nstep, opt_sign);

                if (fx == null) return null;

                ris[i + 6, 0] = fx[0];
                ris[i + 6, 1] = fx[1];
            }


            return ris;
        }


        //Questa serve per scrivere i result list
        public static string Brief_force_data_to_line(BriefFiniteElementNet.Force Force, string options, double x, string prefix, int round, string sep, string end = "")
        {
            //RESULTS
            string mymsg = "";

            // A negative round falls back to 4 decimals. Math.Round accepts at most 15 decimals
            // and throws above that.
            if (round < 0) round = 4;
            if (sep == "") sep = ";";

            // x is written only inside [-1,1], so pass a value such as -2 to leave the position
            // out. Example: x 0, prefix "_i", round 2 gives "x=0;Fx_i=1.23;Fy_i=0;...;" followed
            // by end.
            if (x >= -1 && x <= 1) mymsg += "x=" + x.ToString() + sep;

            // The numbers use ToString with the current culture, so the decimal mark can be ','
            // and can clash with a ',' separator.
            mymsg += "Fx" + prefix + "=" + Math.Round(Force.Fx, round).ToString() + sep;
            mymsg += "Fy" + prefix + "=" + Math.Round(Force.Fy, round).ToString() + sep;
            mymsg += "Fz" + prefix + "=" + Math.Round(Force.Fz, round).ToString() + sep;
            mymsg += "Mx" + prefix + "=" + Math.Round(Force.Mx, round).ToString() + sep;
            mymsg += "My" + prefix + "=" + Math.Round(Force.My, round).ToString() + sep;
            mymsg += "Mz" + prefix + "=" + Math.Round(Force.Mz, round).ToString() + sep;

            mymsg += end;




            return mymsg;
        }

        //Questa serve per scrivere i result list
        public static string Brief_displacement_data_to_line(BriefFiniteElementNet.Displacement disp, string options, double x, string prefix, int round, string sep, string end = "")
        {
            //RESULTS
            string mymsg = "";

            // Same layout as Brief_force_data_to_line, with the labels Dx, Dy, Dz, Rx, Ry and Rz.
            if (round < 0) round = 4;
            if (sep == "") sep = ";";

            if (x >= -1 && x <= 1) mymsg += "x=" + x.ToString() + sep;

            mymsg += "Dx" + prefix + "=" + Math.Round(disp.DX, round).ToString() + sep;
            mymsg += "Dy" + prefix + "=" + Math.Round(disp.DY, round).ToString() + sep;
            mymsg += "Dz" + prefix + "=" + Math.Round(disp.DZ, round).ToString() + sep;
            mymsg += "Rx" + prefix + "=" + Math.Round(disp.RX, round).ToString() + sep;
            mymsg += "Ry" + prefix + "=" + Math.Round(disp.RY, round).ToString() + sep;
            mymsg += "Rz" + prefix + "=" + Math.Round(disp.RZ, round).ToString() + sep;

            mymsg += end;




            return mymsg;
        }

        public static string Separatore_decimale()
        {
            string SepDec = "";
            double dd = 0;
            string sep_RValue = dd.ToString();
            if (sep_RValue.Contains(",")) SepDec = ",";
            if (sep_RValue.Contains(".")) SepDec = ".";
            return SepDec;
        }

        public static string string_format_decimale(int numdec)
        {
            // Builds a custom numeric format such as "0.000" for numdec 3; zero or less gives "0",
            // with no decimals.
            if(numdec <=0) return "0";
            string SepDec = "";
            double pigreco = Math.PI;
             
                string sep_RValue = pigreco.ToString();
            if (sep_RValue.Contains(",")) SepDec = ",";
            if (sep_RValue.Contains(".")) SepDec = ".";

            // In a .NET custom format string '.' always stands for the culture's decimal
            // separator, so the pattern is fixed whatever the detection above finds.
            SepDec = ".";
            string risposta = "0" + SepDec;
            for (int i = 0; i < numdec; i++)
            {
                risposta += "0";
            }
            return risposta;
        }



        /// <summary>
        /// La funzione prende in input un double scritto in modo potenzialmente sbagliato. la restituisce convertito.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static double func_converti_string_to_db(string str)
        {

            // Empty text gives 0; a null str throws on the next line.
            if (str == "") return 0;

            // Any 'e' or 'E' anywhere sends the text to the exponent parser, which handles
            // mantissa and exponent separately.
            if (str.ToLower().Contains("e")) return func_converti_stringE_to_db(str);

            //la seguente funziona converte correttamente punti e virgole in rapporto ai casi

            //Format number as String
            System.Globalization.NumberFormatInfo Mynfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            double ris = 0;
            string SepDec = Mynfi.NumberDecimalSeparator;
            string SepPla = Mynfi.NumberGroupSeparator;
            // 0,123456789
            // 3.141592.653,589793
            //Elimina questo possibile errore : 123456789,123.456.789
            // 3.123.456,92
            // SepDec = ",", e :
            //SepPla = ".", e se str ="123456789,123.456.789"  allora ho  2 caratteri 
            // in questo caso dall'ultima occorenza di "," isolo la cifra e la restituisco senza considerare il resto della stringa

            if (str.Contains(SepPla) && str.Contains(SepDec) && SepPla !=SepDec)
            {
                try
                {
                    char pla = SepPla.ToCharArray()[0];
                    char dec = SepDec.ToCharArray()[0];
                    int pos_pla = str.IndexOf(pla);
                    int pos_dec = str.IndexOf(dec);
                }
                catch
                {

                }

            }


            try
            {
               
                // The text is normalized so that its last '.' or ',' becomes the decimal
                // separator, and is then parsed in the current culture. Example with ',' as
                // separator: "1.312,03" becomes "1312,03", which is 1312.03. A failed parse
                // returns 0.
                str = kf_format_str_number(str);
                ris = Convert.ToDouble(str, Mynfi);
               
            }
            catch (Exception)
            {

            }


            return ris;
        }


        public static string kf_format_str_number(string  instr)
        {
            // Works with the static Virgoladecimale captured at type initialization, not the
            // culture in effect at call time.
            string str = instr;//Format number as String
           

            // After these replacements every '.' and ',' is the separator, so the last one in the
            // text is taken as the decimal point. Example with ',': "1.000" becomes "1,000", which
            // reads as 1.
            str = str.Replace(".", Virgoladecimale);
            str = str.Replace(",", Virgoladecimale);
            char sep = '.';
            // The split character is ',' only when the stored separator is exactly ","; any other
            // separator is split as '.'.
            if (Virgoladecimale == ",") sep = ',';
            if (str.Split(sep).Length > 1)// ad esempio 12345678,1234567890
            {
                string[] Separata = str.Split(sep);
                string rebuild = Separata[0];
                // solo se c'è un decimale reinseriscimo il sep e lasciamo lo zero 
                // 0.23 è meglio che 0
                try
                {
                    for (int i = 1; i < Separata.Length; i++)
                    {
                        // The separator is put back only before the last piece. Example:
                        // "12.345.678" becomes "12345,678" with ','. Two pieces come back
                        // unchanged.
                        if (i == Separata.Length - 1) rebuild += Virgoladecimale;
                        rebuild += Separata[i];
                    }
                }
                catch
                {

                }


                str = rebuild;
            }

            return str;
        }
        //Questa funziona in tutte le situazioni ovunque io sia in tutto il mondo
        public static double ConvertToDouble(string s)
        {
            
            // Uses the currency decimal separator of the thread culture, and only its first
            // character.
            char decimalSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0];
            double value = 0;
            
                try
                {
                    // A null s skips parsing and returns 0.
                    if (s != null)
                    {
                        // Text without a comma is parsed with the invariant culture, so "1234.5"
                        // gives 1234.5 everywhere. Text with a comma has all '.' and ',' turned
                        // into the culture separator and is parsed in the current culture.
                        if (!s.Contains(","))
                            value = double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                        else value = Convert.ToDouble(s.Replace(".", decimalSeparator.ToString()).Replace(",", decimalSeparator.ToString()));
                    }
                    
                
                }
                catch (Exception)
                {
                try
                {
                    // Second attempt: the raw text in the current culture. Example with ','
                    // decimal and '.' grouping: "1.234,5" fails the first path as "1,234,5" but
                    // parses here as 1234.5.
                    value = Convert.ToDouble(s);
                }
                catch
                {
                    try
                    {
                        // Last attempt swaps '.' and ',' through a ';' placeholder, so "1,234.5"
                        // is read as "1.234,5".
                        value = Convert.ToDouble(s.Replace(",", ";").Replace(".", ",").Replace(";", "."));
                    }
                    catch
                    {
                        // Unlike the other converters in this class, this one throws when every
                        // attempt fails, instead of returning 0.
                        throw new Exception("Wrong string-to-double format");
                    }

                }
                
                }

            return value;
            
        }


        //Metodo di conversione da stringa a intero con eliminazione delle decimali
        public static int func_converti_string_to_int(string str)
        {
            // Empty text gives 0; null passes this check, throws inside the try, and also ends as
            // 0.
            if (str == "") return 0;

            int ris = 0;
            try
            {
                // Everything after the first '.' and then the first ',' is dropped, which
                // truncates toward zero instead of rounding. Example: "12.9" gives 12 and "-3,7"
                // gives -3.
                if (str.Contains(".")) str = str.Split('.')[0];
                if (str.Contains(",")) str = str.Split(',')[0];

                ris = Convert.ToInt32(str);
                return ris;
            }
            catch (Exception)
            {
            }

            return ris;
        }

        //Metodo di conversione da stringa a double con gestione della notazione esponenziale
        //Metodo di conversione esponenziale : esempio 12.2 e-2 corrisponde a 122e-4
        public static double func_converti_stringE_to_db(string str)
        {
            //1.11E-2
            if (str == "") return 0;
            // Splits at 'e' after lower-casing. Only the first two pieces are used, so the text
            // after a second 'e' is ignored.
            str = str.ToLower();
            string[] S = str.Split('e');
            System.Globalization.NumberFormatInfo Mynfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

            double Numero = 0;
            double Esponente = 0;
            int segno = 1;


            if (S.Length > 1)
            {
                // The exponent sign comes from its first character; with no sign the exponent is
                // positive.
                if (S[1].StartsWith("-")) segno = -1;
                if (S[1].StartsWith("+")) segno = 1;
            }
            if (S.Length == 1)
            {
                try
                {
                    string S1 = S[0].Replace(".", ",");
                    Numero = Convert.ToDouble(S1.Replace(",", Mynfi.NumberDecimalSeparator), Mynfi);
                    // The final value comes from func_converti_string_to_db. If the culture parse
                    // on the line above throws, this line is skipped and the method returns 0.
                    Numero = func_converti_string_to_db(S[0]);
                }
                catch
                {

                }
            }
            else
            {
                try
                {
                    string S1 = S[1].Replace("-", "");
                    S1 = S1.Replace("+", "");
                    // Strips at most ten leading zeros from the exponent; setting i to 100 ends
                    // the loop at the first non-zero character. Example: "05" becomes "5".
                    for (int i = 0; i < 10; i++)
                    {
                        if (S1.StartsWith("0"))
                        {
                            S1 = S1.Substring(1, S1.Length - 1);
                        }
                        else
                        {
                            i = 100;
                        }
                    }


                    Numero = Convert.ToDouble(S[0].Replace(",", Virgoladecimale).Replace(".", Virgoladecimale), Mynfi);
                    Esponente = Convert.ToDouble(S1.Replace(",", Mynfi.NumberDecimalSeparator).Replace(".", Virgoladecimale), Mynfi);
                    // The mantissa contains no 'e', so this call does not come back into the
                    // exponent parser.
                    Numero = func_converti_string_to_db(S[0]);
                    // Example: "1.11E-2" splits into "1.11" and "-2", giving 1.11 * 10^-2 =
                    // 0.0111.
                    Numero *= Math.Pow(10, segno * Esponente);

                }
                catch
                {

                }
            }


            return Numero;
        }

        //Funzione per trasformare stringhe in array di double
        public static double[] array_db_from_string(string str, char sep, int mindim)
        {
            // Null or empty text gives an array of mindim zeros.
            if(str == null) return new double[mindim];
            if (str == "" ) return new double[mindim];
            string[] strs = str.Split(sep);
            int num = strs.Length;

            // The array is at least mindim long, and missing trailing entries stay 0. Example:
            // "1;2" with ';' and mindim 4 gives {1, 2, 0, 0}. Empty fields also parse to 0.
            double[] db = new double[Math.Max(num, mindim)];

            for (int i = 0; i < num; i++)
            {
                db[i] = func_converti_string_to_db(strs[i]);
            }

            return db;

        }


       public static  string Array_to_string(Object array, string tipo, string separator, int ndim)
        {
            
            // tipo picks the cast. When the cast does not match the object, the catch leaves the
            // string empty; an unknown tipo also gives "".
            string ris = "";
            // array monodimensionali
            int i = 0;
            int j = 0;
            if (ndim < 2)
            {
                // String arrays put separators only between items, while double and int arrays add
                // one after every item, the last included. Example: int {1,2} with "," gives
                // "1,2,".
                if (tipo == "string")
                {
                    try
                    {
                        string[] array2 = (string[])array;
                        i = 0; while (i < array2.Length)
                        { ris += array2[i]; if (i < (array2.Length - 1)) ris += separator; i++; }
                    }
                    catch
                    {
                    }
                }

                // Doubles use the current culture's ToString, so the decimal mark can match a ','
                // separator.
                if (tipo == "double" || tipo =="db")
                {
                    try
                    {
                        double[] array2 = (double[])array;
                        i = 0; while (i < array2.Length)
                        { ris += array2[i].ToString() + separator; i++; }
                    }
                    catch
                    {
                    }
                }

                if (tipo == "int")
                {
                    try
                    {
                        int[] array2 = (int[])array;
                        i = 0; while (i < array2.Length)
                        { ris += array2[i].ToString() + separator; i++; }
                    }
                    catch
                    {
                    }
                }


            }
            // array bidimensionali
            else
            {
                // In 2D each item is followed by the separator and each row ends with one more.
                // Example: {{1,2},{3,4}} with ";" gives "1;2;;3;4;;".
                if (tipo == "string")
                {
                    try
                    {
                        string[,] array2 = (string[,])array;
                        i = 0; while (i < array2.GetLength(0))
                        { j = 0; while (j < array2.GetLength(1)) { ris += array2[i, j] + separator; j++; } ris += separator; i++; }
                    }
                    catch
                    {
                    }
                }

                // Only "double" is accepted in 2D, not "db", and values are rounded to 10 decimals
                // before printing.
                if (tipo == "double")
                {
                    try
                    {
                        double[,] array2 = (double[,])array;
                        i = 0; while (i < array2.GetLength(0))
                        { j = 0; while (j < array2.GetLength(1)) { ris += Math.Round(array2[i, j], 10).ToString() + separator; j++; } ris += separator; i++; }
                    }
                    catch
                    {
                    }
                }

                if (tipo == "int")
                {
                    try
                    {

                        int[,] array2 = (int[,])array;
                        i = 0; while (i < array2.GetLength(0))
                        { j = 0; while (j < array2.GetLength(1)) { ris += array2[i, j].ToString() + separator; j++; } ris += separator; i++; }
                    }
                    catch
                    {
                    }
                }

            }
            return ris;
        }
        

        //Costante per accelerazione gravità (il fattore di carico può essere settato a 9.81 )
        public static double g =10;


        /// <summary>
        /// Set once during type initialization from the culture in effect then; later culture
        /// changes are not seen. The field is public and writable, so assigning it changes how
        /// kf_format_str_number and func_converti_stringE_to_db parse.
        /// </summary>
        public static string Virgoladecimale = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
    }
}
