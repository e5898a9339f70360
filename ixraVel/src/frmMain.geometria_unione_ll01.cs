/*
 * Checks and lays out the geometry of a bolted joint of two or three beams, part of the main form.
 * It reads angles, distances and offsets from the beam and joint parameter lists, with 0 for any
 * missing or unparsable value. It then builds each beam's transformation matrix through the VD
 * control, sizes and places the first bolt, and sets diameter and position on the first hole of
 * each beam's first drilling. Failed checks are both shown to the user and appended to the static
 * report list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using VDProLib5;
using System.Management;
using System.Security.Policy;


namespace ixraVel
{
    public partial class frmMain : Form
    {

        private static double PI = Math.PI;

        #region predicati
        /// <summary>
        /// Matches parameters whose tag is "hl".
        /// </summary>
        static Predicate<clParametro> ha = delegate(clParametro p)
        {
            return p.tag == "hl";
        };
        #endregion

        #region variabili globali

        /// <summary>
        /// Origin point that the hole angle and hole positions are measured from.
        /// </summary>
        public double[] P0 = { 0, 0, 0 };
        /// <summary>
        /// Static, so messages from every form instance pile up in one list until something else
        /// clears it.
        /// </summary>
        public static List<string> report = new List<string>();



        #endregion
        #region elaborazione

        /// <summary>
        /// Returns false only when the beam count is neither 2 nor 3 or one of the first two beams
        /// has no drilling. Otherwise it changes the beams, the first bolt and the holes in place
        /// and returns true. It expects unione.bulloni to hold at least one bolt.
        /// </summary>
        private bool verifica_geometria_unione_ll01(clUnione unione, ref AxVDProLib5.AxVDPro VD)
        {
            string msg = "";
            // verifica numero elementi 
            if ((unione.travi.Count != 2) && (unione.travi.Count != 3))
            {
                msg = "numero di travi non congruente con il tipo di unione";
                report.Add(msg);
                MessageBox.Show(msg);
                return false;
            }
            clTrave tr1 = unione.travi[0];
            clTrave tr2 = unione.travi[1];
            clTrave tr3 = null;
            clParametro p = new clParametro();
            if (unione.travi.Count > 2)
            {
                tr3 = unione.travi[2];
            }
            if (tr1.Forature.Count < 1)
            {
                msg = "Attenzione! la trave 1 non ha nessun foro definito";
                report.Add(msg);
                MessageBox.Show(msg);
                return false;
            }
            if (tr2.Forature.Count < 1)
            {
                msg = "Attenzione! la trave 2 non ha nessun foro definito";
                report.Add(msg);
                MessageBox.Show(msg);
                return false;
            }
            clForatura foratura1 = tr1.Forature[0];
            clForatura foratura2 = tr2.Forature[0];
            // definisce le ordinate
            double[] P = { 0, 0, 0 };

            // verifica posizioni reciproche
            double Px = 0;
            double Py = 0;
            double Pz = 0;
            double alfa = 0;
            int ori = 0;
            double q1;
            double q2;
            double distlong1;
            double distlong2;
            clConnettore bullone1;

            // valori di referenza
            // q1 e q2: angoli di assemblaggi

            q1 = 0;
            distlong1 = 0;
            // Each value below follows one pattern: a missing tag or a parse exception leaves the
            // default 0. Ry is read as an assembly angle in degrees.
            p = tr1.Parametri.Find(delegate(clParametro p1) { return p1.tag == "Ry"; });
            q2 = 0;
            distlong2 = 0;
            if (p != null)
            {
                try
                {
                    q1 = clFunctionsGen.func_converti_string_to_db(p.value);
                }
                catch
                {
                }
            }
            p = tr1.Parametri.Find(delegate(clParametro p1) { return p1.tag == "distlong"; });
            if (p != null)
            {
                distlong1 = 0;
                try
                {
                    distlong1 = clFunctionsGen.func_converti_string_to_db(p.value);
                }
                catch
                {
                }
            }

            q2 = 0;
            distlong2 = 0;
            p = tr2.Parametri.Find(delegate(clParametro p1) { return p1.tag == "Ry"; });
            if (p != null)
            {
                try
                {
                    q2 = clFunctionsGen.func_converti_string_to_db(p.value);
                }
                catch
                {
                }
            }
            p = tr2.Parametri.Find(delegate(clParametro p1) { return p1.tag == "distlong"; });
            if (p != null)
            {
                distlong2 = 0;
                try
                {
                    distlong2 = clFunctionsGen.func_converti_string_to_db(p.value);
                }
                catch
                {
                }
            }

            double dist_x = 0;
            double dist_y = 0;

            p = unione.Parametri.Find(delegate(clParametro p1) { return p1.tag == "dist_x"; });
            dist_x = 0;
            if (p != null)
            {
                try
                {
                    dist_x = clFunctionsGen.func_converti_string_to_db(p.value);
                }
                catch
                {
                }
            }
            p = unione.Parametri.Find(delegate(clParametro p1) { return p1.tag == "dist_y"; });
            dist_y = 0;
            if (p != null)
            {
                try
                {
                    dist_y = clFunctionsGen.func_converti_string_to_db(p.value);
                }
                catch
                {
                }
            }
            p = unione.Parametri.Find(delegate(clParametro p1) { return p1.tag == "posforo"; });
            ori = 0;
            if (p != null)
            {
                try
                {
                    // Only a posforo of 2 gives the holes a nonzero radial offset further down.
                    ori = clFunctionsGen.func_converti_string_to_int(p.value);
                }
                catch
                {
                }
            }

            // Shifts beam 2 sideways by half of each width so the two beams sit face to face, e.g.
            // widths 80 and 100 give 40 + 50 = 90.
            tr2.Pin[1] = tr1.b / 2 + tr2.b / 2;
            if ((tr1 != null) && (tr2 != null))
            {
                tr1.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VDMATRIX);
                tr1.MatrX.Init();
                tr1.MatrX.RotateZ(PI / 2);
                // Puts the beam on a circle of radius distlong1 in the X-Z plane at angle q1, e.g.
                // distlong1 100 and q1 30 give Pin (86.6, Pin[1], 50). The Y rotation of 90° - q1
                // turns the beam to match that angle before the translation.
                tr1.Pin[0] = distlong1 * Math.Cos(q1 * PI / 180.0);
                tr1.Pin[2] = distlong1 * Math.Sin(q1 * PI / 180.0);
                tr1.MatrX.RotateY(PI / 2 - q1 * PI / 180.0);
                tr1.MatrX.Translate(tr1.Pin[0], tr1.Pin[1], tr1.Pin[2]);

                tr2.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VDMATRIX);
                tr2.MatrX.Init();
                tr2.MatrX.RotateZ(PI / 2);
                tr2.Pin[0] = distlong2 * Math.Cos(q2 * PI / 180.0);
                tr2.Pin[2] = distlong2 * Math.Sin(q2 * PI / 180.0);
                tr2.MatrX.RotateY(PI / 2 - q2 * PI / 180.0);
                tr2.MatrX.Translate(tr2.Pin[0], tr2.Pin[1], tr2.Pin[2]);


            }
            else
            {
                report.Add("Impossibile verificare i dati delle 2 travi: travi nulle");
            }

            // disposizione nella trave
            if (tr3 != null)
            {
                // The third beam is only moved to its own Pin, with no rotation.
                tr3.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VDMATRIX);
                tr3.MatrX.Init();
                tr3.MatrX.Translate(tr3.Pin[0], tr3.Pin[1], tr3.Pin[2]);
            }
            // lunghezza del bullone
            bullone1 = unione.bulloni[0];
            // la lunghezza comprende la rondella
            bullone1.L = tr1.b + tr2.b + 1 * bullone1.d +2*bullone1.rondella.esiste * bullone1.rondella.H;

            bullone1.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.VDMATRIX);
            bullone1.MatrX.Init();
            bullone1.MatrX.RotateX(-PI / 2);
            Px = tr2.h / 2;
            Px = 0;
            // rondella ?
            Pz = bullone1.L - tr1.b - tr2.b;
            Py = -tr1.b / 2;
            if (bullone1.rondella.esiste > 0)
            {
                Pz = bullone1.rondella.H;
            }
            if (Pz > 0)
            {
                Py -= Pz;
            }
            bullone1.MatrX.Translate(Px, Py, 0);
            // Net length is only the clamped thickness of the two beams, without the extra length
            // and washers.
            bullone1.Lnetta = tr1.b + tr2.b;
            alfa = 0;
            double pr = Math.Sqrt(dist_x * dist_x + dist_y * dist_y);

            clForo f1 = new clForo();
            clForo f2 = new clForo();
            // Creates a hole when the drilling has none, so the [0] access below always finds one.
            if (foratura1.Fori.Count < 1)
            {
                foratura1.Fori.Add(f1);
            }
            if (foratura2.Fori.Count < 1)
            {
                foratura2.Fori.Add(f2);
            }
            f1 = foratura1.Fori[0];
            f2 = foratura2.Fori[0];

            // The hole diameter is the bolt diameter plus the hole's own clearance.
            f1.d = bullone1.d + f1.gioco;
            f1.nome = "foro";

            // One angle, from the origin to (dist_x, dist_y), is shared by both holes, and each
            // beam's own Ry angle is taken off it.
            alfa = clFunctionsGen.geomAngle(P0, new double[] { dist_x, dist_y, P0[2] });
            Px = 0;
            if (ori == 2) Px = dist_x;
            double[] appoggio;
            appoggio = new double[] { P0[0] - distlong1, P0[1], P0[2] };
            // The base point is the origin moved back by distlong1 along X. The angle is alfa
            // minus q1 converted to radians, and the distance is Px, which is 0 unless posforo is
            // 2.
            f1.Pin = clFunctionsGen.geomPolar(appoggio, alfa - (q1 * PI / 180), Px);

            f2.d = bullone1.d + f2.gioco;
            f2.nome = "foro";
            Px = 0;
            // The second hole uses dist_y as its offset, where the first hole uses dist_x.
            if (ori == 2) Px = dist_y;
            appoggio = new double[] { P0[0] - distlong2, P0[1], P0[2] };
            f2.Pin = clFunctionsGen.geomPolar(appoggio, alfa - (q2 * PI / 180), Px);
            return true;
        }
        #endregion

    }
}
