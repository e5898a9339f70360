using System;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.Win32;

using System.DirectoryServices;


namespace ixraVel
{
    public partial class frmMain : Form
    {
        // ------ funzioni di import da files
        private void Importa_saldatura_da_DXF(string fileDXF)
        {
            // Only polylines on this layer are imported as weld beads; other entities in the
            // drawing are passed over.
            string name_layer = "STR_saldature";
            OpenFileDialog OPdialog = new OpenFileDialog();

            int i = 0;


            double[] P1;
            double[] P2;
            double[] P3;
            double[] Pcentro;

            P1 = new double[3];
            P2 = new double[3];
            P3 = new double[3];
            Pcentro = new double[3];

            double d1, d2;
            double a, L, R;

            string filtro1 = "file DXF, DWG (*.dxf;*.dwg)|*.dxf;*.dwg;";

            if (OPdialog.FileName == "")
            {
                OPdialog.FileName = Application.StartupPath + "\\demo\\saldatura2004.dxf";

                OPdialog.InitialDirectory = Application.StartupPath + "\\demo";
            }
            OPdialog.Filter = filtro1;

            OPdialog.Multiselect = true;

            // When fileDXF names an existing file, no dialog is shown and the loop below works on
            // the name set here.
            OPdialog.FileName = fileDXF;
            // Otherwise the user picks one or more DXF/DWG files; the import stops if nothing is
            // chosen or if the first chosen file does not exist.
            if (!System.IO.File.Exists(fileDXF))
            {
                OPdialog.ShowDialog();

                if (OPdialog.FileNames.Length < 1) return;


                if (!System.IO.File.Exists(OPdialog.FileName)) return;

            }
            string fileName = OPdialog.FileName;

            VDProLib5.vdLine xn;
            // A line from P1 to P2, both still at the origin, is added to VD2 and held in xn until
            // it is erased after all files are read.
            xn = (VDProLib5.vdLine)VD2.ActiveDocument.Entities.AddLine(P1, P2);



            clSaldaturaCordone sal_loc = new clSaldaturaCordone();

            // Only the first file name is recorded, even when several files are imported.
            SaldaturaGlob.FileDXF_import = fileName;
            // pulisce VD1
            clear_VD1();

            // Each selected file is opened in turn into VD2, and its beads are added to the same
            // Cordoni list, so beads from all files accumulate together.
            for (int n = 0; n < OPdialog.FileNames.Length; n++)
            {
                fileName = OPdialog.FileNames[n];


                if (System.IO.File.Exists(fileName))
                {
                    // pulisce VD1
                    if (n == 0) clear_VD1();
                    // apre vd2
                    VD2.ActiveDocument.Open(fileName, 0, (short)0);


                    VD2.CommandAction.Zoom("E", null, null);
                    i = 0;
                    // Entities are scanned by index, and i is reset for each file because each
                    // Open replaces VD2's entity list.
                    while (i < VD2.ActiveDocument.Entities.Count)
                    {
                        if (VD2.ActiveDocument.Entities[i].Type == "VDPOLYLINE")
                        {
                            if (VD2.ActiveDocument.Entities[i].LayerName == name_layer)
                            {

                                VDProLib5.vdPolyline polyglob = (VDProLib5.vdPolyline)VD2.ActiveDocument.Entities[i];

                                double[,] ARRloc;
                                // VertexList gives one row per vertex, and only the first three
                                // vertices are read, so a matching polyline needs at least three
                                // of them.
                                ARRloc = (double[,])(object)polyglob.VertexList;

                                P1 = new double[] { ARRloc[0, 0], ARRloc[0, 1] };
                                P2 = new double[] { ARRloc[1, 0], ARRloc[1, 1] };
                                P3 = new double[] { ARRloc[2, 0], ARRloc[2, 1] };

                                // The two sides meeting at P2 give the bead size: the shorter
                                // becomes a and the longer becomes L. R is the angle along the
                                // longer side from P2, and Pcentro is the midpoint of the shorter
                                // side. For P1 (0,0), P2 (0,5) and P3 (100,5), d1 is 5 and d2 is
                                // 100, so a = 5, L = 100, R follows P2→P3 and Pcentro is midway
                                // along P1-P2.
                                d1 = clFunctionsGen.geomDistance(P1, P2);
                                d2 = clFunctionsGen.geomDistance(P2, P3);
                                a = d1;
                                L = d2;
                                R = clFunctionsGen.geomAngle(P2, P3);
                                Pcentro = clFunctionsGen.geomMidPoint(P2, P1);

                                if (d1 > d2)
                                {
                                    a = d2;
                                    L = d1;
                                    R = clFunctionsGen.geomAngle(P2, P1);
                                    Pcentro = clFunctionsGen.geomMidPoint(P2, P3);
                                }

                                a = Math.Round(a, 2);
                                L = Math.Round(L, 2);


                                sal_loc = new clSaldaturaCordone();
                                sal_loc.a = Math.Round(a, 2);
                                sal_loc.L = Math.Round(L, 2);
                                sal_loc.numero_cordoni = 1;

                                sal_loc.Pin = new double[] { Pcentro[0], Pcentro[1] };
                                // R is in radians, so it is turned into whole degrees; for
                                // example, PI/2 gives 90.
                                sal_loc.Rxy = Math.Round(R * 180 / PI, 0);

                                // The number is the list count before Add, so it is zero-based and
                                // equals the bead's index in Cordoni.
                                sal_loc.numero = SaldaturaGlob.Cordoni.Count;

                                // The rectangle is drawn with width a along x, centred on x = 0,
                                // and length L along y. It is then rotated by R - PI/2 about P0,
                                // so its long side follows angle R, and moved from P0 to Pcentro.
                                VDProLib5.vdRect xloc = VD1.ActiveDocument.Entities.AddRect(new double[] { -a / 2, 0 }, a, L);
                                xloc.Rotate(P0, R - PI / 2);
                                xloc.Move(P0, Pcentro);
                                xloc.LayerName = SaldaturaGlob.layername;
                                xloc.FillMode = VDProLib5.VdConstFill.vdFillModePen1;
                                xloc.hatchScale = 5;
                                xloc.hatchAngle = PI / 2 - R;
                                // The label carries the same number as sal_loc.numero, which links
                                // the drawn rectangle to its bead.
                                xloc.Label = "cordone-" + sal_loc.numero;
                                SaldaturaGlob.Cordoni.Add(sal_loc);

                            }

                        }
                        i++;
                    }

                }

            }
            VD2.Tag = "reset_layers";
            // Pg is read only after calcola_geometria has run on the imported pins. Each Pin is
            // then shifted by Pg, and the geometry is computed again on the shifted pins.
            SaldaturaGlob.calcola_geometria();
            // compensa riferimento x sui cordoni
            foreach (clSaldaturaCordone cordgicco in SaldaturaGlob.Cordoni)
            {
                cordgicco.Pin = new double[] { cordgicco.Pin[0] - SaldaturaGlob.Pg[0], cordgicco.Pin[1] - SaldaturaGlob.Pg[1] };
            }
            // aggiorna
            SaldaturaGlob.calcola_geometria();
            // cancella linee ausiliarie
            xn.Erase();
            // Once the import is done, VD2's layers are put back to their defaults.
            imposta_layers_default(ref VD2);
            VD1.CommandAction.Zoom("E", "", "");

            // The tree views and property grid are refilled for the weld so that they show the new
            // bead list.
            compila_msTV("saldatura", SaldaturaGlob.numero);
            compila_PG1("saldatura", SaldaturaGlob.numero, 0);
            compila_TV("saldatura");
        }


        /// <summary>
        /// Turns a four-vertex outline into a wall: b is the longer side, rounded to a whole
        /// number, and Pin and Pfin are the midpoints of the two shorter sides. If the array has
        /// fewer than four rows, the method returns null after initialising the wall. Each row must
        /// have at least three columns, because z is read from column 2.
        /// </summary>
        clParete_PlatformFrame crea_parete_PF_da_VertexList(double[,] Arr, int orienta)
        {
            //orienta=1 se orizzontale con verticali antraciti, orientamento x=0, 2 se con orizzontali chiare e verticali per evidenziare

            clParete_PlatformFrame parete_PF_loc = new clParete_PlatformFrame();
            parete_PF_loc.inizializza_default(struttura_platformframe.tipo);

            if (Arr.GetLength(0) < 4) return null;

            double L1, L2, d;

            int i = 0;
            double[] P1, P2, P3, P4, Pcentro;
            Pcentro = new double[] { 0, 0, 0 };
            P1 = new double[] { Arr[i, 0], Arr[i, 1], (Arr[i++, 2]) };
            P2 = new double[] { Arr[i, 0], Arr[i, 1], (Arr[i++, 2]) };
            P3 = new double[] { Arr[i, 0], Arr[i, 1], (Arr[i++, 2]) };
            P4 = new double[] { Arr[i, 0], Arr[i, 1], (Arr[i++, 2]) };





            L1 = clFunctionsGen.geomDistance(P1, P2);
            L2 = clFunctionsGen.geomDistance(P2, P3);
            d = Math.Max(L1, L2);

            parete_PF_loc.b = Math.Round(d, 0);
            // Thickness and height are not measured from the outline but copied from
            // parete_PF_rif.
            parete_PF_loc.s_pannello = parete_PF_rif.s_pannello;
            parete_PF_loc.h = parete_PF_rif.h;

            parete_PF_loc.Pin = clFunctionsGen.geomMidPoint(P1, P2);
            parete_PF_loc.Pfin = clFunctionsGen.geomMidPoint(P3, P4);

            // By default P1-P2 and P3-P4 are taken as the short ends; if P1-P2 is the longer side,
            // the ends are P2-P3 and P4-P1 instead. The z values from the first midpoints are
            // kept. For example, P1 (0,0), P2 (0,200), P3 (5000,200) and P4 (5000,0) give L1 = 200
            // and L2 = 5000, so Pin = (0,100), Pfin = (5000,100) and b = 5000.
            if (L1 > L2)
            {
                Pcentro = clFunctionsGen.geomMidPoint(P2, P3);
                parete_PF_loc.Pin = new double[] { Pcentro[0], Pcentro[1], parete_PF_loc.Pin[2] };
                Pcentro = clFunctionsGen.geomMidPoint(P4, P1);
                parete_PF_loc.Pfin = new double[] { Pcentro[0], Pcentro[1], parete_PF_loc.Pfin[2] };
            }
            parete_PF_loc.alfa = clFunctionsGen.geomAngle(parete_PF_loc.Pin, parete_PF_loc.Pfin);


            // A negative angle gets 2PI added, so the comparisons below work on a non-negative
            // value.
            if (parete_PF_loc.alfa < 0) parete_PF_loc.alfa = parete_PF_loc.alfa + 2 * PI;

            // With orienta 1, Pin and Pfin swap x and y when alfa is above PI, and alfa is
            // measured again. The new Pfin keeps the z of the old Pfin.
            if (parete_PF_loc.alfa > PI)
            {
                if (orienta == 1)
                {
                    Pcentro = new double[] { parete_PF_loc.Pin[0], parete_PF_loc.Pin[1], parete_PF_loc.Pin[2] };
                    parete_PF_loc.Pin = new double[] { parete_PF_loc.Pfin[0], parete_PF_loc.Pfin[1], parete_PF_loc.Pfin[2] };
                    parete_PF_loc.Pfin = new double[] { Pcentro[0], Pcentro[1], parete_PF_loc.Pfin[2] };

                    parete_PF_loc.alfa = clFunctionsGen.geomAngle(parete_PF_loc.Pin, parete_PF_loc.Pfin);
                }
            }

            // The same swap is also made with orienta 1 when the angle, after the first check, is
            // above 3PI/4. With orienta 2, the ends stay as they were found.
            if (parete_PF_loc.alfa > 3 * PI / 4)
            {
                if (orienta == 1)
                {
                    Pcentro = new double[] { parete_PF_loc.Pin[0], parete_PF_loc.Pin[1], parete_PF_loc.Pin[2] };
                    parete_PF_loc.Pin = new double[] { parete_PF_loc.Pfin[0], parete_PF_loc.Pfin[1], parete_PF_loc.Pfin[2] };
                    parete_PF_loc.Pfin = new double[] { Pcentro[0], Pcentro[1], parete_PF_loc.Pfin[2] };

                    parete_PF_loc.alfa = clFunctionsGen.geomAngle(parete_PF_loc.Pin, parete_PF_loc.Pfin);
                }
            }

            P1[2] = P1[2] - parete_PF_loc.h;

            // Only x and y are rounded to whole units; z keeps its exact value.
            parete_PF_loc.Pin[0] = Math.Round(parete_PF_loc.Pin[0], 0);
            parete_PF_loc.Pin[1] = Math.Round(parete_PF_loc.Pin[1], 0);
            parete_PF_loc.Pfin[0] = Math.Round(parete_PF_loc.Pfin[0], 0);
            parete_PF_loc.Pfin[1] = Math.Round(parete_PF_loc.Pfin[1], 0);


            return parete_PF_loc;
        }
        /// <summary>
        /// Returns the lengths of the first two sides, P1-P2 and P2-P3. With fewer than three
        /// vertices it returns {0, 0}.
        /// </summary>
        double[] get_dim_polyline(double[,] Arr)
        {
            double[] dim = new double[2];

            if (Arr.GetLength(0) < 3) return dim;

            int i = 0;
            double[] P1, P2, P3;
            P1 = new double[] { Arr[i, 0], Arr[i, 1], (Arr[i++, 2]) };
            P2 = new double[] { Arr[i, 0], Arr[i, 1], (Arr[i++, 2]) };
            P3 = new double[] { Arr[i, 0], Arr[i, 1], (Arr[i++, 2]) };
            double d1, d2;

            d1 = clFunctionsGen.geomDistance(P1, P2);
            d2 = clFunctionsGen.geomDistance(P2, P3);

            dim[0] = d1;
            dim[1] = d2;

            return dim;
        }
        /// <summary>
        /// Builds a beam from a rectangular outline: b is side P1-P2 and h is side P2-P3, both
        /// rounded to three decimals. The method returns null if there are fewer than four
        /// vertices, although only three are read.
        /// </summary>
        clTrave crea_pilastro_PF_da_VertexList(double[,] Arr, bool full)
        {

            clTrave trave_loc = new clTrave();

            if (Arr.GetLength(0) < 4) return null;

            double l, h;
            double a1, a2;

            int i = 0;
            double[] P1, P2, P3;
            P1 = new double[] { Arr[i, 0], Arr[i, 1], (Arr[i++, 2]) };
            P2 = new double[] { Arr[i, 0], Arr[i, 1], (Arr[i++, 2]) };
            P3 = new double[] { Arr[i, 0], Arr[i, 1], (Arr[i++, 2]) };





            l = clFunctionsGen.geomDistance(P1, P2);
            h = clFunctionsGen.geomDistance(P2, P3);

            trave_loc.b = Math.Round(l, 3);
            trave_loc.h = Math.Round(h, 3);

            a1 = clFunctionsGen.geomAngle(P1, P2);
            a2 = clFunctionsGen.geomAngle(P2, P3);

            // Rz is the direction of the first side, in degrees rounded to one decimal.
            trave_loc.Rz = Math.Round(180 * a1 / PI, 1);
            
            // The centre is reached from P1 by going half of l along the first side, then half of
            // h along the second side.
            trave_loc.Pin = clFunctionsGen.geomPolar(P1, a1, l / 2);
            trave_loc.Pin = clFunctionsGen.geomPolar(trave_loc.Pin, a2, h / 2);

            trave_loc.Pin[0] = Math.Round(trave_loc.Pin[0], 0);
            trave_loc.Pin[1] = Math.Round(trave_loc.Pin[1], 0);
            



            return trave_loc;
        }

        // ------ end funzioni di import da files
        #region menuTOP_Strutture

        // -----------------------------------
        private void strutturaPlatformframeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts a new platform-frame structure with an empty name.
            nuova_struttura_PF("");
        }

        

        private void toolStripButton11_Click_1(object sender, EventArgs e)
        {
            // The dimension tree for the floors is drawn in VD1 only when a platform-frame
            // structure exists.
            if (struttura_platformframe != null)
            {

                disegna_albero_quote(ref struttura_platformframe.Piani, ref VD1);
            }
        }
        #endregion //menutop_strutture



    }

}
