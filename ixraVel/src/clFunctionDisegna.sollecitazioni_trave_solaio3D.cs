/*
 * Builds drawing-control blocks for a beam model: a diagram of a beam's force components, the deck
 * and joist geometry of a floor it carries, and a member's extruded cross-section. Each routine
 * finds any block of the same name, removes it, rebuilds it from entities laid out in a local 2D
 * frame, and then returns it. The force diagram is instead inserted into the document and placed
 * with the beam's matrix and any global view transformations. Helper polylines, circles and
 * hatches are erased once their geometry has been turned into polyfaces or hatch paths. All three
 * methods share the VD control and the class's layer helpers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VDProLib5;

namespace ixraVel
{
    partial class clFunctionDisegna
    {
        /// <summary>
        /// Draws the force components of one load for a beam into block blk_soll_t&lt;number&gt;,
        /// inserts it as entity soll_t&lt;number&gt; and moves it into place. Every path returns 1,
        /// including null input and a swallowed exception, so the return value carries no status.
        /// GlobalTransformations entries are applied in list order: {axis, angle} rotates about X,
        /// Y or Z for axis 0, 1 or 2, and {3, dx, dy, dz} translates.
        /// </summary>
        public static int disegna_Sollecitazioni_Trave(ref clTrave trave, clCarico caricox, ref AxVDProLib5.AxVDPro VD, String Glob_mode, double scala, List<double[]> GlobalTransformations)
        {
            
            //0 = X, 1 = Y, 2 = Z, 3 = MX, 4 = MY, 5 = MZ, 
            //Disegna sollecitazioni nel blocco associato alla trave

            if (trave == null) { return 1; }
            if (caricox == null) { return 1; }

            try
            {
                vdmatrix mt = null;
                // The global matrix is built only when at least one entry exists; otherwise mt
                // stays null and the final transform step skips it.
                if (GlobalTransformations == null) { GlobalTransformations = new List<double[]>(); }
                if (GlobalTransformations.Count > 0)
                {
                    mt = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
                    mt.Init();
                    foreach (var item in GlobalTransformations)
                    {
                        // Entries shorter than two values are skipped, a translation needs exactly
                        // four values, and an unknown axis code leaves the matrix unchanged.
                        if (item != null && item.Length >= 2)
                        {
                            if (item[0] == 0.0) { mt.RotateX(item[1]); }
                            if (item[0] == 1.0) { mt.RotateY(item[1]); }
                            if (item[0] == 2.0) { mt.RotateZ(item[1]); }
                            if (item[0] == 3.0 && item.Length == 4) { mt.Translate(item[1], item[2], item[3]); }
                        }
                    }
                }

                // owncarico is the load actually drawn, picked from caricox through the beam's
                // verification options; caricox itself only feeds the scale computed below.
                clCarico owncarico = clFunctionsGen.carico_get_da_opt(caricox, trave.Carichi_opt_verifica_carichi);
                double[] P = new double[3];
                vdLine line;

                String Layer = "assi";
                layer_imposta(Layer, ref VD);

                //leggo opzioni di spostamento del diagramma
                double[] scostamenti_Psoll = trave.scostamenti_Psoll;
                // A missing or short offset array falls back to zeros. Index 0 is a fallback
                // scale, 1 and 2 are side offsets, 3 is the offset along the beam and 4 is the
                // text height.
                if (scostamenti_Psoll == null)
                { scostamenti_Psoll = new double[] { 0, 0, 0, 0, 0 }; }
                if (scostamenti_Psoll.Length < 5)
                { scostamenti_Psoll = new double[] { 0, 0, 0, 0, 0 }; }
                // A caller scale of zero or less takes the stored one when that is positive, e.g.
                // scala = 0 and offset 5 give scale 5.
                if (scala <= 0 && scostamenti_Psoll[0] > 0) { scala = scostamenti_Psoll[0]; }
                // Codes ±1 become a distance just clear of the section: with b = 200, code 1 gives
                // 110 and code -1 gives -110; the same holds for h below.
                if (scostamenti_Psoll[1] == 1) { scostamenti_Psoll[1] = trave.b / 2 + 10; }
                if (scostamenti_Psoll[1] == -1) { scostamenti_Psoll[1] = -trave.b / 2 - 10; }
                if (scostamenti_Psoll[2] == 1) { scostamenti_Psoll[2] = trave.h / 2 + 10; }
                if (scostamenti_Psoll[2] == -1) { scostamenti_Psoll[2] = -trave.h / 2 - 10; }

                // Code -1 puts the diagram at mid-span, e.g. 2500 for L = 5000.
                if (scostamenti_Psoll[3] == -1) { scostamenti_Psoll[3] = trave.L / 2; }
                //calcolo scala
                double sollmax;
                // The scale reference is the largest absolute force of caricox. If all three
                // forces are zero, owncarico.Mx is used, and failing that a nominal 10.
                sollmax = Math.Max(Math.Abs(caricox.Fy), Math.Abs(caricox.Fx));
                sollmax = Math.Max(Math.Abs(caricox.Fz), sollmax);
                if (sollmax == 0) { sollmax = Math.Max(Math.Abs(owncarico.Mx), sollmax); }
                if (sollmax == 0) { sollmax = 10; }
                // The automatic scale makes the reference force about twice the section height
                // long: h = 300 and sollmax = 40 give round(600 / 40) = 15 drawing units per unit
                // of force.
                if (scala <= 0) { if (sollmax == 0) { return 1; } scala = Math.Abs(Math.Round(2 * trave.h / sollmax)); }
                


                //locali
                double[] Pg0 = new double[3] { trave.Pin[0], trave.Pin[1], trave.Pin[2] };
                double[] Prif_x = new double[3] { trave.Prif_x[0], trave.Prif_x[1], trave.Prif_x[2] };
                double[] Pt = new double[3] { Prif_x[0] - Pg0[0], Prif_x[1] - Pg0[1], Prif_x[2] - Pg0[2] };


                //-----------------------------
                double sol;
                double lsol = sollmax;
                // Arrowheads are proportional: the head is 10% of the arrow length long and 5%
                // wide on each side, recomputed per component into lstart and lend.
                double tstart = 0.10;
                double tend = 0.05;
                double lstart = 50;
                double lend = 30;
                double testo = 50;
                // Label height is 50 unless offset index 4 is positive.
                if (scostamenti_Psoll[4] > 0) { testo = scostamenti_Psoll[4]; }
                //0 = Azz, 1 = Vy, 2 = Vz, 3 = Mt, 4 = My, 5 = Mz, 
                vdmatrix mt3 = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);
                mt3.Init();

                double[] P0 = new double[3] { lsol, 0, 0 };
                clFunctionsGen.geomDistance(P, new double[2] { Pt[0], Pt[1] });
                clFunctionsGen.geomAngle3Pti(P, P0, new double[2] { Pt[0], Pt[1] });


                clFunctionsGen.geomAngle3Pti(P, P0, new double[2] { Pt[0], Pt[1] });
                //disegna sempre
                String blkname = "blk_soll_t"+trave.numero.ToString();
                vdBlock symbolBlock = VD.ActiveDocument.Blocks.FindName(blkname);
                
                if (symbolBlock != null) { symbolBlock.Erase(); }
                symbolBlock = VD.ActiveDocument.Blocks.Add(blkname, P);

                // When every component of owncarico is zero, each component is drawn at a nominal
                // size (10 for forces, 2 for moments) with a sign-only label such as "N>0". A
                // component is skipped only if its option code is 3.
                Boolean bdouble = false;
                if (owncarico.Fx == 0 && owncarico.Fy == 0 && owncarico.Fz == 0 &&
                    owncarico.Mx == 0 && owncarico.My == 0 && owncarico.Mz == 0) { bdouble = true; }
                //-------------------------
                sol = 0;
                // Fz, gated by show flag index 2, is drawn as the axial force N; a show flag of 0
                // makes sol zero and skips it.
                sol = owncarico.Fz * trave.Carichi_opt_verifica_show[2];
                if (bdouble && trave.Carichi_opt_verifica_carichi[2] != 3) { sol = 10; }
                if (sol != 0)
                {

                    // The quarter turns about X and Y stand the XY-drawn arrow along the beam; a
                    // negative value gets a further half turn to point the other way.
                    mt3.Init();
                    mt3.RotateX(Math.PI / 2);
                    mt3.RotateY(-Math.PI / 2);
                    if (sol < 0) { mt3.RotateY(PI); }
                    // For disegna_da_profilo 3 the orientation is rebuilt with the opposite sign
                    // rule, so a positive value gets the half turn instead.
                    if (trave.disegna_da_profilo == 3)
                    {
                        mt3.Init();
                        mt3.RotateX(Math.PI / 2);
                        mt3.RotateY(-Math.PI / 2);
                        if (sol > 0) { mt3.RotateY(PI); }
                    }

                    // The arrow is drawn in the XY plane as a shaft from P to (lsol, 0) plus two
                    // head strokes meeting at the tip. E.g. sol = 20 and scala = 15 give lsol =
                    // 300, with strokes from (270, ±15) to (300, 0). Each stroke takes the same
                    // transform, so the arrow stays rigid.
                    lsol = Math.Abs(sol) * scala;
                    lstart = tstart * lsol;
                    lend = tend * lsol;
                    line = symbolBlock.AddLine(P, new double[2] { lsol, 0 });
                    line.LayerName = Layer;
                    line.Transformby(mt3);
                    double[] Ps = new double[2] { lsol - lstart, lend };
                    double[] Pe;
                    Pe = new double[2] { lsol - lstart, -lend };
                    double[] P1 = new double[2] { lsol, 0 };
                    line = symbolBlock.AddLine(Ps, P1);
                    line.LayerName = Layer;
                    line.Transformby(mt3);
                    line = symbolBlock.AddLine(Pe, P1);
                    line.LayerName = Layer;
                    line.Transformby(mt3);

                    // The label starts just past the tip and is lowered by half the text height,
                    // so it sits centred on the shaft line; the value is rounded to two decimals.
                    P0 = new double[2] { lsol + lend, -testo / 2 };
                    String stringa = "N = " + Math.Round(sol, 2).ToString() + " kN";
                    if (bdouble) { stringa = "N>0"; }
                    vdText tr = symbolBlock.AddText(stringa, P0, testo);
                    tr.LayerName = Layer;
                    tr.Transformby(mt3);
                }


                //-------------------------
                sol = 0;
                // Fy, gated by show index 1, is labelled Vy. With Rzsoll 0 a positive value gets
                // the half turn about Z; with Rzsoll 1 a negative value does.
                sol = owncarico.Fy * trave.Carichi_opt_verifica_show[1];
                if (bdouble && trave.Carichi_opt_verifica_carichi[1] != 3) { sol = 10; }
                if (sol != 0)
                {
                    mt3.Init();
                    mt3.RotateX(Math.PI / 2);
                    mt3.RotateZ(Math.PI / 2);
                    if (sol > 0 && trave.Rzsoll == 0) { mt3.RotateZ(PI); }
                    if (sol < 0 && trave.Rzsoll == 1) { mt3.RotateZ(PI); }
                    lsol = Math.Abs(sol) * scala;
                    lstart = tstart * lsol;
                    lend = tend * lsol;
                    line = symbolBlock.AddLine(P, new double[2] { lsol, 0 });
                    line.LayerName = Layer;
                    line.Transformby(mt3);
                    double[] Ps = new double[2] { lsol - lstart, lend };
                    double[] Pe;
                    Pe = new double[2] { lsol - lstart, -lend };
                    double[] P1 = new double[2] { lsol, 0 };
                    line = symbolBlock.AddLine(Ps, P1);
                    line.LayerName = Layer;
                    line.Transformby(mt3);
                    line = symbolBlock.AddLine(Pe, P1);
                    line.LayerName = Layer;
                    line.Transformby(mt3);

                    P0 = new double[2] { lsol + lend, -testo / 2 };
                    String stringa = "Vy = " + Math.Round(sol, 2).ToString() + " kN";
                    if (bdouble) { stringa = "Vy>0"; }
                    vdText tr = symbolBlock.AddText(stringa, P0, testo);
                    tr.LayerName = Layer;
                    tr.Transformby(mt3);
                }


                //-------------------------
                sol = 0;
                // Fx, gated by show index 0, is labelled Vx and flips with a half turn about Y:
                // negatives flip for Rzsoll 0 and positives flip for Rzsoll 1.
                sol = owncarico.Fx * trave.Carichi_opt_verifica_show[0];
                if (bdouble && trave.Carichi_opt_verifica_carichi[0] != 3) { sol = 10; }
                if (sol != 0)

                {
                    mt3.Init();
                    mt3.RotateX(Math.PI / 2);
                    if (sol < 0 && trave.Rzsoll == 0) { mt3.RotateY(PI); }
                    if (sol > 0 && trave.Rzsoll == 1) { mt3.RotateY(PI); }
                    lsol = Math.Abs(sol) * scala;
                    lstart = tstart * lsol;
                    lend = tend * lsol;
                    line = symbolBlock.AddLine(P, new double[2] { lsol, 0 });
                    line.LayerName = Layer;
                    line.Transformby(mt3);
                    double[] Ps = new double[2] { lsol - lstart, lend };
                    double[] Pe;
                    Pe = new double[2] { lsol - lstart, -lend };
                    double[] P1 = new double[2] { lsol, 0 };
                    line = symbolBlock.AddLine(Ps, P1);
                    line.LayerName = Layer;
                    line.Transformby(mt3);
                    line = symbolBlock.AddLine(Pe, P1);
                    line.LayerName = Layer;
                    line.Transformby(mt3);

                    P0 = new double[2] { lsol + lend, -testo / 2 };
                    String stringa = "Vx = " + Math.Round(sol, 2).ToString() + " kN";
                    if (bdouble) { stringa = "Vx>0"; }
                    vdText tr = symbolBlock.AddText(stringa, P0, testo);
                    tr.LayerName = Layer;
                    tr.Transformby(mt3);
                }


                //-------------------------
                sol = 0;
                // Mx, gated by show index 3, is a semicircle of radius lsol with its arrowhead at
                // (lsol, 0). E.g. sol = 4 and scala = 15 give radius 60 and strokes from (57, 6)
                // and (66, 3) to (60, 0).
                sol = owncarico.Mx * trave.Carichi_opt_verifica_show[3];
                if (bdouble && trave.Carichi_opt_verifica_carichi[3] != 3) { sol = 2; }
                if (sol != 0)
                {
                    mt3.Init();
                    mt3.RotateX(Math.PI / 2);
                    mt3.RotateZ(Math.PI / 2);
                    if (sol < 0) { mt3.RotateZ(PI); }
                    lsol = Math.Abs(sol) * scala;
                    lstart = tstart * lsol;
                    lend = tend * lsol;
                    vdArc arco = symbolBlock.AddArc(P, lsol, 0, PI);
                    arco.LayerName = Layer;
                    arco.Transformby(mt3);
                    double[] Ps = new double[2] { lsol - lend, lstart };
                    double[] Pe;
                    Pe = new double[2] { lsol + lstart, lend };
                    double[] P1 = new double[2] { lsol, 0 };
                    line = symbolBlock.AddLine(Ps, P1);
                    line.LayerName = Layer;
                    line.Transformby(mt3);
                    line = symbolBlock.AddLine(Pe, P1);
                    line.LayerName = Layer;
                    line.Transformby(mt3);

                    P0 = new double[2] { lsol + lend, -testo / 2 };
                    String stringa = "Mx = " + Math.Round(sol, 2).ToString() + " kN";
                    if (bdouble) { stringa = "Mx>0"; }
                    vdText tr = symbolBlock.AddText(stringa, P0, testo);
                    tr.LayerName = Layer;
                    tr.Transformby(mt3);
                }


                //-------------------------
                sol = 0;
                // My, gated by show index 4, uses only the quarter turn about X, and a negative
                // value adds a half turn about Z.
                sol = owncarico.My * trave.Carichi_opt_verifica_show[4];
                if (bdouble && trave.Carichi_opt_verifica_carichi[4] != 3) { sol = 2; }
                if (sol != 0)
                {
                    mt3.Init();
                    mt3.RotateX(Math.PI / 2);
                    if (sol < 0) { mt3.RotateZ(PI); }
                    lsol = Math.Abs(sol) * scala;
                    lstart = tstart * lsol;
                    lend = tend * lsol;
                    vdArc arco = symbolBlock.AddArc(P, lsol, 0, PI);
                    arco.LayerName = Layer;
                    arco.Transformby(mt3);
                    double[] Ps = new double[2] { lsol - lend, lstart };
                    double[] Pe;
                    Pe = new double[2] { lsol + lstart, lend };
                    double[] P1 = new double[2] { lsol, 0 };
                    line = symbolBlock.AddLine(Ps, P1);
                    line.LayerName = Layer;
                    line.Transformby(mt3);
                    line = symbolBlock.AddLine(Pe, P1);
                    line.LayerName = Layer;
                    line.Transformby(mt3);

                    P0 = new double[2] { lsol + lend, -testo / 2 };
                    String stringa = "My = " + Math.Round(sol, 2).ToString() + " kN";
                    if (bdouble) { stringa = "My>0"; }
                    vdText tr = symbolBlock.AddText(stringa, P0, testo);
                    tr.LayerName = Layer;
                    tr.Transformby(mt3);
                }
                //-------------------------
                string nomeoggetto = "soll_t"+trave.numero.ToString();
                // The previous insert with this label is removed first, so repeated calls leave
                // one diagram per beam.
                elemento_elimina(nomeoggetto, ref VD);
                double[] arg = new double[3];
                // Offsets 1, 2 and 3 become the insert's x, y and z in the beam's local frame,
                // before the beam matrix is applied.
                arg = new double[] { scostamenti_Psoll[1], scostamenti_Psoll[2], scostamenti_Psoll[3] }; //da opzioni
                vdInsert isol = VD.ActiveDocument.Entities.InsertBlock(arg, symbolBlock.Name, 1, 1, 0);
                isol.Label = nomeoggetto;

                if (trave.disegna_da_profilo == 1)
                {
                    if (trave.VertexList_long != null)
                    {
                        mt3.Init();
                        mt3.Translate(0, 0, -trave.b / 2);
                        mt3.RotateY(-PI / 2);
                    }
                }
                // Profile modes 3 and 2 give the insert an extra rotation in the local frame so
                // the diagram lines up with how that beam's section is drawn.
                if (trave.disegna_da_profilo == 3)
                {
                    mt3.Init();
                    mt3.RotateX(-PI/2);
                    isol.Transformby(mt3);
                }
                if (trave.disegna_da_profilo == 2)
                {
                    mt3.Init();
                    mt3.RotateZ(-PI / 2);
                    mt3.RotateY(PI / 2);
                    isol.Transformby(mt3);
                }

                // Order matters: the profile rotation comes first, then trave.MatrX takes the
                // local frame into the model, then the global view matrix is applied. Matrix
                // products do not commute, so another order would turn the diagram about the wrong
                // axes.
                mt3.Init();
                mt3 = trave.MatrX;
                isol.Transformby(trave.MatrX);
                if (mt != null) { isol.Transformby(mt); }
                // Invalidate and Refresh redraw the moved insert on screen.
                isol.Invalidate();
                VD.Refresh();
            }
            catch (Exception) { }

            return 1;
        }



        /// <summary>
        /// Builds and returns block blkname (default blk3D_solaio_&lt;number&gt;) with a floor's
        /// deck outline. Joists are added as extruded rectangles in mode 2, and in mode 1 when the
        /// floor has tipo 0. The outline comes from ListVert when given. Otherwise it comes from
        /// the beam's Carico_solaio, or from sovraccarico_solaio when that is set. Returns null
        /// when no floor is found or after an exception, reported in a message box, and an empty
        /// block when the outline is unusable.
        /// </summary>
        public static vdBlock disegna_solaio3D_blk(int mode, string layername, clSolaioLegno solaio, clTrave trave, 
            clSovraccarico sovraccarico_solaio, List<double[]> ListVert, 
            ref List<clSolaioLegno> ListSolai,
            double dxin, bool b_tavolato, int ilato, string blkname, ref AxVDProLib5.AxVDPro VD)
        {

            //mode = 0 -> 2D tavolato proiettato
            //mode = 1 -> 2D
            //mode = 2 -> 3D

            //layername = layer del disegno solaio
            //solaio = clSolaio di riferimento 
            //Prender esattamente la forma se presente ListVert...
            
            VDProLib5.vdPolyface polyface;
            VDProLib5.vdPolyline pl;
            VDProLib5.vdBlock block;
            VDProLib5.vdRect rect;

            vdmatrix mt = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);

            clConnettore connettore = new clConnettore();
            clForatura forat = new clForatura();
            clForo foro = new clForo();
            double[] basePoint = new double[3];
            double[] dummyInPoint = new double[3];
            double[] P0 = new double[3];
            double[] P1 = new double[3];
            double[] P2 = new double[3];
            double[] P3 = new double[3];


            double l;
            double dy = 0;

            int nrect;
            String colstr_tav = "(201,138,44)";

            nrect = 0;
            try
            {
            #region routineInit
           
            // When solaio is null, it is looked up in ListSolai by the floor number stored on
            // trave.Carico_solaio; a failed lookup returns null at the next check.
            if (solaio == null && ListSolai == null) { return null; }
            if (solaio == null && trave != null)
            {
                solaio = clFunctionsGen.func_find_solaioLegno("", trave.Carico_solaio.solaio_numero, ref ListSolai);
            }
            if (solaio == null) { return null; }
            if (blkname == "") { blkname = "blk3D_solaio_" + solaio.numero.ToString(); }
            if (layername == "") { layername = Layer_solai; }
            // Any block with this name is removed from the collection and a fresh one is added at
            // the origin.
            block = VD.ActiveDocument.Blocks.FindName(blkname);
            if (block != null) { VD.ActiveDocument.Blocks.RemoveItem(block); }
            block = VD.ActiveDocument.Blocks.Add(blkname, new double[3] { 0, 0, 0 });

            dxin = 0;
            double dxfin = 0;
            double L = 0;
            double alfa_sx = 0;
            double alfa_dx = 0;
            
            // The outline is in the beam frame: y runs along the beam from dXin to L - dXfin, x
            // runs across it with right widths positive and left widths negative. With L = 5000,
            // no setbacks, right widths 2000 and left widths 1500, the vertices are (0,0),
            // (2000,0), (2000,5000), (0,5000), (-1500,5000), (-1500,0), (0,0).
            if (ListVert == null && trave != null && sovraccarico_solaio == null)
            {
                dxin = trave.Carico_solaio.dXin; dxfin = trave.Carico_solaio.dXfin;
                L = trave.L - Math.Max(0, dxin) - Math.Max(0, dxfin);
                alfa_sx = trave.Carico_solaio.solaio_alfa_sx;
                // The right slope is negated in this branch but not in the sovraccarico branch.
                alfa_dx = -trave.Carico_solaio.solaio_alfa_dx;

                ListVert = new List<double[]>();
                dummyInPoint = new double[] { 0, trave.Carico_solaio.dXin };
                ListVert.Add(dummyInPoint);
                dummyInPoint = new double[] { trave.Carico_solaio.solaio_Lin_dx, trave.Carico_solaio.dXin };
                ListVert.Add(dummyInPoint);
                dummyInPoint = new double[] { trave.Carico_solaio.solaio_Lfin_dx, trave.L - trave.Carico_solaio.dXfin };
                ListVert.Add(dummyInPoint);
                dummyInPoint = new double[] { 0, trave.L - trave.Carico_solaio.dXfin };
                ListVert.Add(dummyInPoint);
                dummyInPoint = new double[] { -trave.Carico_solaio.solaio_Lfin_sx, trave.L - trave.Carico_solaio.dXfin };
                ListVert.Add(dummyInPoint);
                dummyInPoint = new double[] { -trave.Carico_solaio.solaio_Lin_sx, trave.Carico_solaio.dXin };
                ListVert.Add(dummyInPoint);
                dummyInPoint = new double[] { 0, trave.Carico_solaio.dXin };
                ListVert.Add(dummyInPoint);
                // dy is the span along the beam between vertices 0 and 3; zero makes the extent
                // check below recompute it.
                dy = (ListVert[3][1] - ListVert[0][1]);
            }


            if (ListVert == null && trave != null && sovraccarico_solaio != null)
            {
                L = sovraccarico_solaio.L;
                // sovraccarico_solaio.L is overwritten with the clear span trave.L - dXin - dXfin,
                // which then places the far-end vertices. This branch builds six vertices with no
                // closing repeat.
                sovraccarico_solaio.L = trave.L - sovraccarico_solaio.dXin - sovraccarico_solaio.dXfin;
                dxin = sovraccarico_solaio.dXin;dxfin= sovraccarico_solaio.dXfin;
                // Negative setbacks count as zero in L, e.g. dXin = -100 gives L = trave.L -
                // dXfin.
                L = trave.L - Math.Max(0, dxin) - Math.Max(0, dxfin);
                alfa_sx = sovraccarico_solaio.solaio_alfa_sx;
                alfa_dx = sovraccarico_solaio.solaio_alfa_dx;
                ListVert = new List<double[]>();
                double dxinitial = sovraccarico_solaio.dXin;
                dummyInPoint = new double[] { 0, dxinitial };
                ListVert.Add(dummyInPoint);
                dummyInPoint = new double[] { sovraccarico_solaio.solaio_Lin_dx, dxinitial };
                ListVert.Add(dummyInPoint);
                dummyInPoint = new double[] { sovraccarico_solaio.solaio_Lfin_dx, sovraccarico_solaio.L + dxinitial };
                ListVert.Add(dummyInPoint);
                dummyInPoint = new double[] { 0, sovraccarico_solaio.L + dxinitial };
                ListVert.Add(dummyInPoint);
                dummyInPoint = new double[] { -sovraccarico_solaio.solaio_Lfin_sx, sovraccarico_solaio.L + dxinitial };
                ListVert.Add(dummyInPoint);
                dummyInPoint = new double[] { -sovraccarico_solaio.solaio_Lin_sx, dxinitial };
                ListVert.Add(dummyInPoint);
                dy = (ListVert[3][1] - ListVert[0][1]);
            }

            int nrets = 0;
            // A missing outline, fewer than three vertices or a non-positive extent along y return
            // the block empty. A caller-supplied ListVert leaves L and both slopes at 0.
            if (ListVert == null) { return block; }
            if (ListVert.Count < 3) { return block; }
            if (dy == 0)
            {
                double ymin = ListVert[0][1], ymax = ListVert[0][1];
                foreach (var item in ListVert) { ymin = Math.Min(ymin, item[1]); ymax = Math.Max(ymax, item[1]); }
                dy = ymax - ymin;
            }
            if (dy <= 0) { return block; }
            #endregion



            
            // With equal slopes every vertex is used. With different slopes this pass keeps only
            // vertices with x >= 0 (the right half), and the pass below keeps x <= 0, so each half
            // becomes its own face.
            dummyInPoint = ListVert[0];
            pl = block.AddPolyLine(dummyInPoint);
            foreach (var item in ListVert)
            {
                if (alfa_sx == alfa_dx || !(item[0] < 0))
                {
                    pl.AppendVertex(item);
                }
            }
            
            pl.Flag = VdConstPlineFlag.vdPLINE_CLOSED;
            // Thickness is tavolato_h for tipo 0 or mode 0, but any tipo above 0 then overrides it
            // with s, including in mode 0.
            if (solaio.tipo == 0 || mode == 0)
            {
                pl.Thickness = solaio.tavolato_h;
            }
            if (solaio.tipo > 0)
            {
                pl.Thickness = solaio.s;
            }

            // The floor layer is created through layer_imposta when it does not exist yet.
            vdLayer idlayer = VD.ActiveDocument.Layers.FindName(Layer_solai);
            if (idlayer == null)
            {
                layer_imposta(Layer_solai, ref VD);
            }

            pl.LayerName = Layer_solai;
            pl.FillMode = VdConstFill.vdFillModeOn;
            // The face built from the filled, extruded polyline is what the block keeps; it is
            // placed on layername.
            polyface = pl.GetPolyFace(0);
            polyface.LayerName = layername;
            block.AddItem((vdFigure)polyface);

            // The deck is lifted by solaio.trave.h, the same thickness given to the joist
            // rectangles below, so it rests on top of them.
            if ((mode == 1 && solaio.tipo == 0) || mode == 2)
            {
                polyface.Move(basePoint, new double[3] { 0, 0, solaio.trave.h });
            }

            // With different slopes the right half's polyline is dropped, and in mode 2 its face
            // too; the left half is then built the same way.
            if (alfa_sx != alfa_dx)
            {

                pl.Erase();
                if (mode == 2) { polyface.Erase(); }


                pl = block.AddPolyLine(dummyInPoint);
                foreach (var item in ListVert)
                {
                    if (alfa_sx == alfa_dx || !(item[0] > 0))
                    {
                        pl.AppendVertex(item);
                    }
                }

                pl.Flag = VdConstPlineFlag.vdPLINE_CLOSED;
                if (solaio.tipo == 0 || mode == 0)
                {
                    pl.Thickness = solaio.tavolato_h;
                }
                if (solaio.tipo > 0)
                {
                    pl.Thickness = solaio.s;
                }
                pl.LayerName = Layer_solai;
                pl.FillMode = VdConstFill.vdFillModeOn;
                polyface = pl.GetPolyFace(0);
                polyface.LayerName = layername;
                block.AddItem((vdFigure)polyface);
                if ((mode == 1 && solaio.tipo == 0) || mode == 2)
                {
                    polyface.Move(basePoint, new double[3] { 0, 0, solaio.trave.h });
                }
            }

            double[] boundbox = (double[])polyface.GetBoundingBox();

            // Joists use the same condition that lifted the deck.
            if ((mode == 1 && solaio.tipo == 0) || mode == 2)

            {
                dummyInPoint = new double[] { -0.5 * solaio.trave.b, -0.5 * solaio.trave.h };

                // The joists are spaced evenly at travi_passo and the leftover is split between
                // the two ends. For example, L = 1000 and passo = 300 give nrets = 4, dy = 0.5 *
                // (1000 - 900) = 50, so l = 50, 350, 650 and 950.
                nrets = (int)Math.Floor(L / solaio.travi_passo) + 1;
                dy = 0.5 * (L - (nrets - 1) * solaio.travi_passo);

                // The right edge runs from vertex 1 to vertex 2. The left edge runs from vertex 5
                // to vertex 4 when present, otherwise the right edge is reused.
                P0 = ListVert[1]; P1 = ListVert[2];
                P2 = ListVert[1]; if (ListVert.Count > 5) { P2 = ListVert[5]; }
                P3 = ListVert[2]; if (ListVert.Count > 5) { P3 = ListVert[4]; }
                Boolean apertura = true;
                // apertura is false only when both slopes are zero; then one rectangle spans edge
                // to edge. Otherwise there are two rectangles starting at the beam axis x = 0,
                // each tilted by its own slope.
                if (alfa_sx == alfa_dx && alfa_dx == 0) { apertura = false; }
                for (nrect = 0; nrect < nrets; nrect++)
                {

                    l = dy + nrect * solaio.travi_passo;
                    // x0 and x1 are the right and left edge abscissas at station l, taken from
                    // clFunctionsGen.functio_get_x along each edge segment.
                    double x0 = clFunctionsGen.functio_get_x(P0, P1, l), x1 = clFunctionsGen.functio_get_x(P2, P3, l);
                    double w0 = x1, w1 = 0;
                    if (apertura == false)
                    {
                        // Flat case: the rectangle starts at the left edge and spans to the right
                        // one, e.g. x0 = 2000 and x1 = -1500 give a start of -1500 and a width of
                        // 3500.
                        w1 = x1; w0 = x0 - x1;
                    }
                    // Each rectangle is centred on station l with width trave.b along the beam and
                    // is extruded by trave.h.
                    dummyInPoint = new double[] { w1, l - solaio.trave.b / 2 };
                    rect = block.AddRect(dummyInPoint, w0, solaio.trave.b);
                    rect.LayerName = Layer_solai;
                    rect.Thickness = solaio.trave.h;
                    rect.FillMode = VdConstFill.vdFillModeOn;
                    rect.PenColor.StringValue = colstr_tav;
                    // The rotation is about the block's Y axis, which is the beam axis line x = 0,
                    // so the rectangle pitches away from the beam by alfa_sx.
                    if (alfa_sx != 0)
                    {
                        mt.Init();
                        mt.RotateY(-alfa_sx);
                        rect.Transformby(mt);
                    }
                    // The second rectangle covers the right side from x = 0 to x0 and tilts by
                    // alfa_dx.
                    if (apertura)
                    {
                        w0 = x0;
                        w1 = 0;
                        dummyInPoint = new double[] { w1, l - solaio.trave.b / 2};
                        rect = block.AddRect(dummyInPoint, w0, solaio.trave.b);
                        rect.LayerName = Layer_solai;
                        rect.Thickness = solaio.trave.h;
                        rect.FillMode = VdConstFill.vdFillModeOn;
                        rect.PenColor.StringValue = colstr_tav;
                        if (alfa_dx != 0)
                        {
                            mt.Init();
                            mt.RotateY(-alfa_dx);
                            rect.Transformby(mt);
                        }
                    }
                }
            }


            // The helper polyline is always dropped; in mode 2 the last deck face is erased too.
            pl.Erase();
            if (mode == 2) { polyface.Erase(); }


            return block;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore in fase di disegno del blocco solaio.\n" + ex.Message, "disegno solaio 3D", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }
            
    }
        /// <summary>
        /// Adds four blocks named by the member: front, dimensioned front, side and 3D. Only the 3D
        /// block is filled and returned. The section is traced as a hatch with outer paths (flag 0)
        /// and holes (flag 16), extruded by asta.L and turned into a polyface.
        /// </summary>
        public static vdBlock disegna_astaAcciaio_blk(clAstaAcciaio asta, ref AxVDProLib5.AxVDPro VD)
        {
            VDProLib5.vdPolyface polyface;
            VDProLib5.vdPolyhatch polyhatch;
            VDProLib5.vdPolyline pl;
            VDProLib5.vdCircle circle;
            VDProLib5.vdBlock block;




            clConnettore connettore = new clConnettore();
            clForatura forat = new clForatura();
            clForo foro = new clForo();
            double[] P = new double[3];
            double[] basePoint = new double[3];
            int i, l;
            double dft;
            double dy;
            double[,] rectP = new double[2, 3];
            //
            //Costruisco il blocco a cui saranno associati
            //il disegno 2D di prospetto,2D di prospetto quotato, il disegno 2D laterale, il disegno 3D

            VD.ActiveDocument.Blocks.Add(asta.blk2D_name_front, basePoint);
            VD.ActiveDocument.Blocks.Add(asta.blk2D_name_front_quotata, basePoint);
            VD.ActiveDocument.Blocks.Add(asta.blk2D_name_lat, basePoint);
            block = VD.ActiveDocument.Blocks.Add(asta.blk3D,  basePoint);

            dft = 0;
            dy = 0;
            //
            rectP = new double[2, 3];
            //
            polyhatch = block.AddPolyHatch();
            polyhatch.LayerName = asta.layername;
            polyhatch.Thickness = asta.L;
            //
            String sezTipo = asta.sezione_tipo_da_sezione();
            // A circular tube with an empty section id uses an outer circle sampled at 16 points.
            // The hole has radius b/2 - s and is added only when positive, e.g. b = 100 and s = 5
            // give radii 50 and 45.
            if (sezTipo == "tubot" && asta.sezione.id == "")
            {
                //tubot
                circle = block.AddCircle(basePoint, asta.b / 2);
                // The circle is only a sampling helper and is erased once its points are in the
                // hatch.
                polyhatch.AddPolyPath(0, circle.GetSamplePoints(16));
                circle.Erase();
                //
                dft = asta.b / 2 - asta.s;
                if (dft > 0)
                {
                    circle = block.AddCircle(basePoint, dft);
                    polyhatch.AddPolyPath(16, circle.GetSamplePoints(16));
                    circle.Erase();
                }
            }
            //
            if (sezTipo == "tubor" && asta.sezione.id == "")
            {
                //tubor
                dft = (asta.b + 0 * asta.s) / 2;
                dy = (asta.h + 0 * asta.s) / 2;
                if (asta.sezione != null)
                {
                    dft = asta.sezione.b / 2;
                    dy = asta.sezione.h / 2;
                }
                double[,] rectPs = new double[5, 2]
                {
                    {-dft,-dy},
                    {dft,-dy},
                    {dft,dy},
                    {-dft,dy},
                    {-dft,-dy}
                };
                rectP = rectPs;
                polyhatch.AddPolyPath(0, rectP);
                //
                dft = (asta.b - 2 * asta.s) / 2;
                dy = (asta.h - 2 * asta.s) / 2;
                if (asta.sezione != null)
                {
                    dft = (asta.sezione.b - 2 * asta.sezione.s) / 2;
                    if (asta.sezione.t > 0) { dft = (asta.sezione.b - 2 * asta.sezione.t) / 2; }
                    dy = (asta.sezione.h - 2 * asta.sezione.s) / 2;
                }
                double[,] rectPr = new double[5, 2]
                {
                    {-dft,-dy},
                    {dft,-dy},
                    {dft,dy},
                    {-dft,dy},
                    {-dft,-dy}
                };
                rectP = rectPr;
                polyhatch.AddPolyPath(16, rectP);

            }

            // For a section with an id, each boundary list is read: a single point with three
            // values is a circle (x, y, radius), anything else a polyline. The lists are filled
            // through imposta_Pline when empty.
            if (asta.sezione.id != "" && asta.sezione != null)
            {
                if (asta.sezione.Pline_ext.Count == 0) { asta.sezione.imposta_Pline(); }
                foreach (var pline_ext in asta.sezione.Pline_ext)
                {
                    if (pline_ext.Count >= 1)
                    { 
                    P = new double[] { pline_ext[0][0], pline_ext[0][1] };
                    if (pline_ext.Count == 1 && pline_ext[0].Length == 3)
                    {
                        P = new double[] { pline_ext[0][0], pline_ext[0][1] };
                        dft = pline_ext[0][2];
                        circle = block.AddCircle(P, dft);
                        polyhatch.AddPolyPath(0, circle.GetSamplePoints(16));
                        circle.Erase();
                    }
                    else
                    {
                        pl = block.AddPolyLine(P);
                        pl_from_ListPt(pline_ext, pl);
                        // Outlines with bulges are sampled so arc segments become points; straight
                        // outlines pass their vertices directly.
                        if (clFunctionsGen.func_ListPt_has_bulge(pline_ext))
                            polyhatch.AddPolyPath(0, pl.GetSamplePoints(10));
                        else
                            polyhatch.AddPolyPath(0, pl.VertexList);
                        pl.Erase();
                    }
                }
                }
                foreach (var pline_int in asta.sezione.Pline_int)
                {
                    if (pline_int.Count >= 1)
                    {
                        P = new double[] { pline_int[0][0], pline_int[0][1] };
                        if (pline_int.Count == 1 && pline_int[0].Length == 3)
                        {
                            P = new double[] { pline_int[0][0], pline_int[0][1] };
                            dft = pline_int[0][2];
                            circle = block.AddCircle(P, dft);
                            polyhatch.AddPolyPath(16, circle.GetSamplePoints(16));
                            circle.Erase();
                        }
                        else
                        {
                            pl = block.AddPolyLine(P);
                            pl_from_ListPt(pline_int, pl);
                            // Hole polylines always pass their plain vertex list.
                            polyhatch.AddPolyPath(16, pl.VertexList);
                            pl.Erase();
                        }
                    }
                }
            }
            //questo e' il profilo in generica
            {
            // For the "generica" type the first outer boundary is traced again on a document-level
            // polyline, skipping points with fewer than two coordinates. It is closed, added as an
            // outer path and erased.
            if (asta.sezione.tipi[asta.sezione.tipo ] == "generica" && asta.sezione.Pline_ext.Count > 0)
            {
                P = asta.sezione.Pline_ext[0][0];
                pl = VD.ActiveDocument.Entities.AddPolyLine(P);
                for (l = asta.sezione.Pline_ext[0].Count, i = 0; i < l; i++)
                {
                    if (asta.sezione.Pline_ext[0][i].Length >= 2)
                    {
                        P = asta.sezione.Pline_ext[0][i];
                        pl.AppendVertex(P);
                    }
                }
                pl.Flag = VdConstPlineFlag.vdPLINE_CLOSED;
                polyhatch.AddPolyPath(0, pl.VertexList);
                pl.Erase();
            }
            //
            polyhatch.FillColor.StringValue = asta.colorstring;
            // When the member's layer has the pen colour string tested here, the default layers
            // are re-applied through the class's Glob_mode.
            if(VD.ActiveDocument.Layers.FindName(asta.layername).PenColor.StringValue == "(0,0,0,0)")
            {
                imposta_layers_default(ref VD, Glob_mode);
            }
            polyhatch.FillMode = VdConstFill.vdFillModeOn;
            // The polyface taken from the filled hatch is what the block keeps after the hatch is
            // erased.
            polyface = polyhatch.GetPolyFace(0);
            polyface.LayerName = asta.layername;
            //lo coloro nuovamente
            if(asta.materiale_tipo == 1) {
                polyface.PenColor.StringValue = asta.alluminio.PenColor;
                polyhatch.PenColor.StringValue = asta.alluminio.PenColor;
            }
            polyhatch.Erase();
            block.AddItem((vdFigure)polyface);
            return block;
            }

        }

    }
}
