/*
 * Rebuilds the 3D colour-map view of one wall in the VDPro drawing. It first deletes the entities
 * and the block left by an earlier drawing of the same wall, then creates a fresh block. For a
 * wall with tipo 2 it extrudes one coloured box per stretch in XLam.ListTratti and stops there.
 * For any other wall it draws one profile per row of Arr_Lx, plus sill, lintel and frame pieces
 * for the opening on the left of each pier after the first. If the wall has a ring beam it then
 * adds the beam pieces along the sloped top. Each piece is built in local wall coordinates, turned
 * into a polyface, given a label and a pen colour, and placed by a matrix that rotates it to the
 * Pin→Pfin direction and moves it to Pin.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using VDProLib5;

namespace ixraVel
{
    partial class frmMain
    {
        // Routine Disegna maschi colormap
        private void disegna_maschi(ref clParete_PlatformFrame parete, int num_tratto, string[] colorstring_maschi, string[] colorstring_architravi, string[] colorstring_cordolo, ref AxVDProLib5.AxVDPro VD)
        {

            // A null wall leaves the drawing unchanged; nothing is removed or created.
            if (parete == null)
            {
                return;
            }

            string label;

            int k=0;
            // x, y, z, x0 and x1 are reused scratch values whose meaning changes from section to
            // section, so read each one where it is assigned.
            double x, y, z, x0,x1;
            // Colours are "(r,g,b)" strings for PenColor.StringValue: black for piers with no
            // colormap entry, white for pieces with no value of their own, green for ring-beam
            // spans when the check display is active.
            string blackColor = "(0,0,0)";
            string whiteColor = "(250,250,250)";
            string visColor = "(0,200,0)";

            // Any exception not caught by an inner handler ends the drawing at that point and
            // shows the message at the end. Entities added before the failure stay in the
            // document.
            try
            {
                // cancella eventuali polyline comuni ad altri modelli 3D ( .Label= "maschio-##-#" )
                foreach (vdFigure fig in VD.ActiveDocument.Entities.Cast<vdFigure>().ToList())
                {
                    // Entities with no label are never touched, so drawings without labels survive
                    // the cleanup.
                    if (fig.Label != null)
                    {
                        label = fig.Label;
                        try
                        {
                            // Every matching entity is removed: the loop runs over a copy of the
                            // collection, so removals do not disturb the enumeration.
                            if ( label.StartsWith("maschio-") && label.EndsWith("-" + parete.numero.ToString()) )
                            {
                                // The view is refreshed after each removal, so a wall with many
                                // old pieces causes as many refreshes.
                                VD.ActiveDocument.Entities.RemoveItem(fig);
                                VD.Refresh();
                                continue;
                            }

                            // An entity whose label equals the wall name is removed as well,
                            // whatever its prefix.
                            if ( fig.Label == parete.nome ) 
                            {
                                VD.ActiveDocument.Entities.RemoveItem(fig);
                                VD.Refresh();
                                continue;
                            }
                        }
                        catch
                        { }
                    }
                }

                //cancella eventuali polysurf della parete ( .Label = parete.nome )
                vdFigure polysurf = VD.ActiveDocument.Entities.FindName(parete.nome);
                // After the label scan, a surface still registered under the wall name is erased
                // through the name lookup.
                if (polysurf != null)
                {
                    polysurf.Erase();
                }

                // cancella eventuali blocchi elementi parete
                vdBlock blkOld;
                // The old block is erased before Add so that the same blk3Dname can be reused for
                // the new block.
                blkOld = VD.ActiveDocument.Blocks.FindName(parete.blk3Dname);
                if (blkOld != null)
                {
                    blkOld.Erase();
                }

                // crea nuovo blocco per riunire gli elementi della parete
                vdBlock blk;
                // The new block uses P0 as its base point. The rectangles and polylines built
                // below are made through it as temporary construction geometry.
                blk = VD.ActiveDocument.Blocks.Add(parete.blk3Dname,(object)P0);

                // P is reused: first as a 2D insertion point, later as the 3D Pin or Pfin point,
                // whose third element gives the height.
                double[] P = new double[2];

                vdRect rect;
                vdPolyline pline;
                vdmatrix transf;
                double[,] coord;
                int numRct;
                vdPolyface poly;
                double angleP;
                double xColmo;
                double hm;

                // One matrix is shared by every piece. Each placement calls Init first, otherwise
                // the transforms of the previous piece would pile up.
                transf = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObjectMatrix);

                // disegna pareti in legno     
                if (parete.tipo == 2)
                {
                    // disegno maschi
                    for (k = 0; k < parete.XLam.ListTratti.Count; k++)
                    {
                        // Stretch k holds its start [0] and end [1] along the wall. The box starts
                        // at the start abscissa, is end−start long and s deep. For example, [120,
                        // 300] gives a 180-long box starting at x = 120.
                        P =(double[]) new double[2] { parete.XLam.ListTratti[k][0], 0 };
                        x = parete.XLam.ListTratti[k][1] - parete.XLam.ListTratti[k][0];
                        rect = blk.AddRect(P, x, parete.s );
                        // The extrusion height comes from func_hm over the stretch's start and
                        // end, so each stretch can have its own height.
                        hm = parete.func_hm(parete.XLam.ListTratti[k][0], parete.XLam.ListTratti[k][1]);
                        rect.Thickness = hm;
                        rect.FillMode = VdConstFill.vdFillStyleFull;
                        rect.FillMode = VdConstFill.vdFillStyleOn;

                        // The polyface becomes the kept geometry; the rectangle is only a
                        // generator and is erased a few lines below.
                        poly = rect.GetPolyFace(0);
                        // The label has the form maschio-<k>-<numero>, for example "maschio-2-5"
                        // for stretch 2 of wall 5. The cleanup loop looks for this prefix and
                        // suffix.
                        poly.Label = "maschio-" + k.ToString() + "-" + parete.numero.ToString();

                        blk.AddItem(poly);

                        // cambia colore svuotando colormap
                        if (colorstring_maschi.Length > k)
                            poly.PenColor.StringValue = colorstring_maschi[k];
                        else
                            poly.PenColor.StringValue = blackColor;

                        // cancella rettangolo
                        rect.Erase();

                        // aggiunge il poliface al modello
                        VD.ActiveDocument.Entities.AddItem(poly);

                        // trasforma rettangolo per posizionarla nello spazio del modello
                        transf.Init();
                        // The steps run in order. Shifting by −s/2 centres the depth on the wall
                        // axis. Rotating by the plan angle from Pin to Pfin lines the piece up
                        // with the wall. Translating to Pin comes last, so the rotation turns
                        // about the wall start and not about the world origin.
                        transf.Translate(0,-parete.s/2, 0);
                        transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));
                        P = parete.Pin;
                        transf.Translate(P[0], P[1], P[2]);

                        poly.Transformby(transf);
                    }
                    // Walls of tipo 2 finish here: no openings, lintels or ring beam are drawn for
                    // them.
                    return;
                }

                // pareti in x-lam a pannelli

                coord = new double[2, 2];

                // numRct is set to 1 and not changed below, so each branch that tests numRct == 1
                // is the one taken.
                numRct = 1;

                // Each Arr_Lx row describes one pier: [k,0] is its width, [k,1] its start abscissa
                // and [k,2] its default extrusion thickness.
                for (k = 0; k < parete.Arr_Lx.GetLength(0); k++)
                {
                    P = new double[2] {  parete.Arr_Lx[k, 1], 0 };
                    x1 =  parete.Arr_Lx[k, 1];
                    y = parete.Arr_Lx[k, 0];
                    x = parete.Arr_Lx[k, 1] + y ;
                    // x0 and z are the top heights given by h_x at the pier's left and right
                    // edges. The profile is the quadrilateral (x1,0), (x,0), (x,z), (x1,x0). For
                    // example, x1 = 0, width 250 and h_x(0) = 280, h_x(250) = 300 give (0,0),
                    // (250,0), (250,300), (0,280).
                    x0 = parete.h_x(x1);
                    z = parete.h_x(x);

                    coord = new double[,] { { x1, 0 },  { x , 0 } ,  { x , z } ,
                        { x1, x0} };

                    rect = blk.AddRect(P, parete.Arr_Lx[k, 0], parete.s );
                    rect.Thickness = parete.Arr_Lx[k, 2];
                    
                    angleP = 0;
                    xColmo = 0;
                    // The ridge vertex is added only when the ridge lies strictly inside the pier.
                    // A ridge exactly on an edge is already a profile corner.
                    if ( parete.colmo_h>0 && parete.colmo_x>x1 && parete.colmo_x< x)
                    {
                        hm = parete.func_hm(parete.Arr_Lx[k, 1], parete.Arr_Lx[k, 1] + parete.Arr_Lx[k, 0]);
                        rect.Thickness = hm;
                        xColmo = parete.colmo_x;
                        angleP = parete.h_x(parete.colmo_x);
                        // With the ridge, the top runs through (colmo_x, h_x(colmo_x)), which
                        // makes a pentagon. For example, x1 = 0, x = 400 and colmo_x = 200 give
                        // (0,0), (400,0), (400,z), (200,h), (0,x0).
                        coord = new double[,] { { x1, 0 },  { x , 0 },  { x , z },  { xColmo , angleP },
                        { x1, x0} };
                    }

                    rect.FillMode = VdConstFill.vdFillStyleFull;
                    rect.FillMode = VdConstFill.vdFillStyleOn;

                    // The closed polyline with Thickness s is the real pier: its face lies in the
                    // profile plane and it is extruded by the wall thickness.
                    pline = blk.AddPolyLine(coord);
                    pline.Flag = VdConstPlineFlag.PlFlagCLOSE;
                    pline.Thickness = parete.s;
                    pline.FillMode = VdConstFill.vdFillStyleFull;
                    pline.FillMode = VdConstFill.vdFillStyleOn;

                    poly = rect.GetPolyFace(0);
                    if (numRct == 1)
                        poly = pline.GetPolyFace(0);

                    // The VR_ prefix separates the pieces of these walls from the tipo 2 labels.
                    poly.Label = "VR_maschio-" + k.ToString() + "-" + parete.numero.ToString();

                    blk.AddItem(poly);

                    // cambia colore svuotando colormap
                    if (colorstring_maschi.Length > k)
                        poly.PenColor.StringValue = colorstring_maschi[k];
                    else
                        poly.PenColor.StringValue = blackColor;

                    // cancella rettangolo
                    rect.Erase();
                    // Both generators are erased so that only the polyface copy placed in the
                    // model stays visible.
                    pline.Erase();
                    // aggiunge il poliface al modello
                    VD.ActiveDocument.Entities.AddItem(poly);

                    // trasforma rettangolo per posizionarla nello spazio del modello
                    transf.Init();
                    if (numRct == 1)
                    {
                        // RotateX by π/2 turns the profile from the XY plane into a vertical
                        // plane, so its second coordinate becomes height. The translation by s/2
                        // then centres the extruded thickness on the wall axis.
                        transf.RotateX(PI / 2);
                        transf.Translate(0,parete.s/2, 0);
                    }
                    else
                    {
                        transf.Translate(0, -parete.s / 2, 0);
                    }
                    transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));
                    P = parete.Pin;
                    transf.Translate(P[0], P[1], P[2]);

                    poly.Transformby(transf);


                    // Pier k > 0 is preceded by opening k−1, which lies directly to its left. The
                    // first pier has no opening before it.
                    if (numRct == 1 && k > 0)
                    {
                        try
                        {
                            clApertura aperturaI = parete.Aperture[k - 1];
                            // After these assignments, x and z are the pier's left edge and the
                            // top height there, and x1 and x0 are the opening's left edge and the
                            // top height there. For example, a pier starting at 300 after an
                            // opening of width 100 gives an opening span of 200..300.
                            x = x1;
                            z = x0;
                            x1 = x1 - aperturaI.b;
                            x0 = parete.h_x(x1);


                            double zz = 0;
                            double angleP0 = 0;
                            // A sill panel, from the base up to aperturaI.y, is drawn only when
                            // the opening starts above the base.
                            if (aperturaI.y > 0)
                            {
                                coord = new double[,] { { x1, 0 },  { x , 0 },  { x , aperturaI.y },
                                { x1, aperturaI.y} };

                                pline = blk.AddPolyLine(coord);
                                pline.Flag = VdConstPlineFlag.PlFlagCLOSE;
                                pline.Thickness = parete.s;
                                pline.FillMode = VdConstFill.vdFillStyleFull;
                                pline.FillMode = VdConstFill.vdFillStyleOn;

                                poly = pline.GetPolyFace(0);

                                // Sill labels use the pier index k, not the opening number.
                                poly.Label = "VR_aperturaSF_-" + k.ToString() + "-" + parete.numero.ToString();

                                blk.AddItem(poly);

                                // cambia colore svuotando colormap
                                if (colorstring_maschi.Length > k)
                                    poly.PenColor.StringValue = whiteColor;
                                else
                                    poly.PenColor.StringValue = whiteColor;

                                // cancella polyline di una faccia e base
                                pline.Erase();
                               // aggiunge il poliface alla polyline parete
                                VD.ActiveDocument.Entities.AddItem(poly);


                                transf.Init();

                                transf.RotateX(PI / 2);
                                transf.Translate(0, parete.s / 2, 0);

                                transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));
                                P = parete.Pin;
                                transf.Translate(P[0], P[1], P[2]);

                                poly.Transformby(transf);
                            }


                            // architrave
                            y = aperturaI.y + aperturaI.h;

                            coord = new double[,] { { x1, y },  { x , y }, { x , z },
                            { x1, x0} };

                            zz = 0;
                            angleP0 = 0;
                            // When the ridge falls inside the opening, the lintel top gets a
                            // vertex at (colmo_x, h_max). The pier profile uses h_x instead.
                            if (parete.colmo_h > 0 && parete.colmo_x > x1 && parete.colmo_x < x)
                            {
                                angleP0 = parete.h_max;
                                zz = parete.colmo_x;
                                coord = new double[,] { { x1, y },  { x , y }, { x , z },
                                { zz, angleP0},{ x1, x0} };
                            }

                            pline = blk.AddPolyLine(coord);
                            pline.Flag = VdConstPlineFlag.PlFlagCLOSE;
                            pline.Thickness = parete.s;
                            pline.FillMode = VdConstFill.vdFillStyleFull;
                            pline.FillMode = VdConstFill.vdFillStyleOn;

                            poly = pline.GetPolyFace(0);

                            poly.Label = "VR_aperturaAT-" + k.ToString() + "-" + parete.numero.ToString();

                            blk.AddItem(poly);

                            // cambia colore svuotando colormap
                            poly.PenColor.StringValue = whiteColor;
                            // Lintels are white unless the lintel colormap has an entry at the
                            // pier index k.
                            if (colorstring_architravi != null)
                            {
                                if (colorstring_architravi.Length > k)
                                    poly.PenColor.StringValue = colorstring_architravi[k];
                            }

                            // cancella polyline di una faccia e base
                            pline.Erase();
                            // aggiunge il poliface alla polyline parete
                            VD.ActiveDocument.Entities.AddItem(poly);

                            transf.Init();

                            transf.RotateX(PI / 2);
                            transf.Translate(0,  parete.s / 2, 0);

                            transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));
                            P = parete.Pin;
                            transf.Translate(P[0], P[1], P[2]);

                            poly.Transformby(transf);

                            // A non-zero cerchiatura value adds a frame member spanning the
                            // opening, built from the architrave section.
                            if (aperturaI.cerchiatura != 0)
                            {
                                // cerchiatura
                                P = new double[2] { -aperturaI.architrave.b / 2, 0 };
                                rect = blk.AddRect(P, aperturaI.architrave.b, aperturaI.architrave.h);
                                // The extrusion length equals the opening width, so the member
                                // spans exactly from x1 to x1 + b.
                                rect.Thickness = aperturaI.b;
                                rect.FillMode = VdConstFill.vdFillStyleOn;
                                // The member's bottom is set at y + h − architrave.h, so its top
                                // lines up with the top of the opening.
                                P = new double[2] { x1, aperturaI.y + aperturaI.h - aperturaI.architrave.h };

                                poly = rect.GetPolyFace(0);
                                poly.PenColor.StringValue = whiteColor;
                                // A non-empty colour string on the lintel object overrides white.
                                if (aperturaI.architrave.colorstring != "")
                                    poly.PenColor.StringValue = aperturaI.architrave.colorstring;

                                poly.Label = "VR_cerchiaturaAT-" + aperturaI.numero.ToString() + "-" + parete.numero.ToString();

                                VD.ActiveDocument.Entities.AddItem(poly);

                                transf.Init();
                                // The two rotations turn the extrusion axis to lie along the wall
                                // and stand the section upright. Translate then places it at x1
                                // and at the computed height before the wall-direction rotation.
                                transf.RotateZ(PI / 2);
                                transf.RotateY(PI / 2);
                                transf.Translate(P[0], 0, P[1]);
                                transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));
                                P = parete.Pin;
                                transf.Translate(P[0], P[1], P[2]);
                                poly.Transformby(transf);

                                rect.Erase();
                            }

                        }
                        catch { }
                    }
                    
                    
                }


                // The ring beam along the wall top is drawn only when esiste equals 1.
                if ( parete.cordolo_solaio.esiste == 1)
                {
                    
                    P = new double[2];
                    // P0 is the top point at the wall start and P1 the top point at the wall end,
                    // at abscissa b.
                    P[1] = parete.h_x(0);
                    double[] P0 = P;
                    double[] P1 = new double[] { parete.b, parete.h_x(parete.b) };
                    // alfa holds the top slopes. alfa[0] is used before the ridge and alfa[1]
                    // after it, as the switches below show.
                    double[] alfa = parete.alfa_top();
                    double[] sp = parete.max_sporgenze_in_fin(0);
                    double lung;

                    // The left overhang is scostamenti_fili[0]. A value of 0 falls back to the
                    // largest projection sp[0]. A result of zero or less draws no left piece.
                    x = parete.cordolo_solaio.scostamenti_fili[0];
                    if (x == 0)
                    {
                        x = sp[0];
                    }

                    // Every beam piece is a b×h section centred on its local axis and extruded by
                    // its length.
                    double[] P2 = new double[2] { -parete.cordolo_solaio.b / 2, 0 };
                    double alfaPline = alfa[0];

                    if (x > 0)
                    {
                        rect = blk.AddRect(P2, parete.cordolo_solaio.b, parete.cordolo_solaio.h);
                        rect.Thickness = x;
                        rect.FillMode = VdConstFill.vdFillStyleOn;
                        P = clFunctionsGen.geomPolar(P0, alfa[0], -x);

                        poly = rect.GetPolyFace(0);
                        poly.PenColor.StringValue = whiteColor;
                        if (colorstring_cordolo != null && colorstring_cordolo.Length > 0)
                            poly.PenColor.StringValue = colorstring_cordolo[0];

                        VD.ActiveDocument.Entities.AddItem(poly);

                        transf.Init();
                        transf.RotateZ(PI /2);
                        // Moving by −x before tilting makes the piece end at the origin, so it
                        // reaches back beyond the wall start by the overhang length.
                        transf.Translate(0,0, -x);
                        transf.RotateY(PI /2 - alfa[0]);
                        transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));
                        P = parete.Pin;
                        // The wall-start top height P0[1] is added to Pin's height, because this
                        // piece is not given a local height offset.
                        transf.Translate(P[0], P[1], P[2]+P0[1]);
                        poly.Transformby(transf);

                        // The left overhang is always numbered 0; spans get 1..Count+1.
                        poly.Label = "VR_cordolo-0-" + parete.numero.ToString();

                        rect.Erase();
                    }

                    if (parete.colmo_x >0 && parete.colmo_h >0)
                    {
                        x0 = 0;
                    }

                    // x0 is the start of the current solid top span; it moves to the end of each
                    // opening as the loop goes on.
                    x0 = 0;
                    x1 = parete.b;
                    
                    // num counts the openings reached so far and indexes colorstring_cordolo. For
                    // example, on the third opening num is 3, and on the final pass it stays at
                    // Aperture.Count.
                    int num = 0;

                    // The loop runs Count + 1 times. The last pass has no opening and covers the
                    // tail from the last opening to the wall end b.
                    for (k = 0; k <= parete.Aperture.Count; k++)
                    {
                        clApertura apertura1 = null;
                        x1 = parete.b;
                        x = parete.b;
                        if (k < parete.Aperture.Count)
                        {
                            apertura1 = parete.Aperture[k];
                            num = num + 1;
                            x1 = apertura1.x;
                            x = apertura1.x + apertura1.b;
                        }

                        // Once the span start has passed the ridge, the rest of the top uses the
                        // second slope.
                        if (x0 > parete.colmo_x && parete.colmo_h > 0)
                        {
                            alfaPline = alfa[1];
                        }

                        int flg = 0;
                        // escludi colmo da aperture
                        if (x > parete.colmo_x && parete.colmo_x > 0 && x1 < parete.colmo_x && parete.colmo_h > 0)
                        {
                            x = parete.colmo_x;
                            flg = 2;
                        }

                        // flg 1: the solid span before the opening straddles the ridge. It is
                        // split into x0..colmo_x here and colmo_x..opening below.
                        if (x1 > parete.colmo_x && parete.colmo_x > 0 && x0 < parete.colmo_x && parete.colmo_h > 0)
                        {
                            x1 = parete.colmo_x;
                            flg = 1;
                        }

                        // This first half goes from x0 to the ridge with the current slope.
                        // Afterwards x0, x1 and the slope are moved past the ridge, so the common
                        // code below draws the second half.
                        if (flg == 1)
                        {
                            lung = parete.Ltop_tratto(x0, x1);

                            rect = blk.AddRect(P2, parete.cordolo_solaio.b, parete.cordolo_solaio.h);
                            rect.Thickness = lung;
                            rect.FillMode = VdConstFill.vdFillStyleOn;
                            P = new double[2] { x0, parete.h_x(x0) };

                            poly = rect.GetPolyFace(0);
                            poly.PenColor.StringValue = whiteColor;
                            poly.PenColor.StringValue = whiteColor;
                            // Only solid spans get the green highlight. Spans over openings keep
                            // their colormap or white colour.
                            if (VisRis_liv == 1 && parete.verifica_cordoli_architravi_cerchiature_opt == 1)
                                poly.PenColor.StringValue = visColor;

                            poly.Label = "VR_cordolo-" + (k + 1).ToString() + "-" + parete.numero.ToString();

                            VD.ActiveDocument.Entities.AddItem(poly);

                            transf.Init();
                            transf.RotateZ(PI / 2);
                            transf.RotateY(PI / 2 - alfaPline);
                            transf.Translate(P[0], 0, P[1]);
                            transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));
                            P = parete.Pin;
                            transf.Translate(P[0], P[1], P[2]);
                            poly.Transformby(transf);

                            rect.Erase();

                            alfaPline = alfa[1];
                            x0 = parete.colmo_x;
                            x1 = parete.b;

                            if (apertura1 != null)
                            {
                                x1 = apertura1.x;
                            }
                        }

                        // This is the solid top span from x0 to the opening start, or to b on the
                        // last pass. A zero length, for instance when two openings touch, draws
                        // nothing.
                        lung = parete.Ltop_tratto(x0, x1);
                        if (lung > 0)
                        {
                            rect = blk.AddRect(P2, parete.cordolo_solaio.b, parete.cordolo_solaio.h);
                            rect.Thickness = lung;
                            rect.FillMode = VdConstFill.vdFillStyleOn;

                            P = new double[2] { x0, parete.h_x(x0) };

                            poly = rect.GetPolyFace(0);
                            poly.PenColor.StringValue = whiteColor;
                            // Spans take the colour at index num. A missing entry leaves them
                            // white.
                            if (colorstring_cordolo != null)
                                if (colorstring_cordolo.Length > num)
                                    poly.PenColor.StringValue = colorstring_cordolo[num];

                            if (VisRis_liv == 1 && parete.verifica_cordoli_architravi_cerchiature_opt == 1)
                                poly.PenColor.StringValue = visColor;

                            poly.Label = "VR_cordolo-" + (k + 1).ToString() + "-" + parete.numero.ToString();

                            VD.ActiveDocument.Entities.AddItem(poly);

                            transf.Init();
                            transf.RotateZ(PI / 2);
                            transf.RotateY(PI / 2 - alfaPline);
                            transf.Translate(P[0], 0, P[1]);
                            transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));
                            P = parete.Pin;
                            transf.Translate(P[0], P[1], P[2]);
                            poly.Transformby(transf);

                            rect.Erase();
                        }

                        // This is the span over the opening itself, from its start to its end or
                        // to the ridge clip. On the last pass x1 equals x, so it is skipped.
                        lung = parete.Ltop_tratto(x1, x);
                        if (lung > 0)
                        {
                            rect = blk.AddRect(P2, parete.cordolo_solaio.b, parete.cordolo_solaio.h);
                            rect.Thickness = lung;
                            rect.FillMode = VdConstFill.vdFillStyleOn;
                            P = new double[2] { x1, parete.h_x(x1) };

                            poly = rect.GetPolyFace(0);
                            poly.PenColor.StringValue = whiteColor;
                            if (colorstring_cordolo != null)
                                if (colorstring_cordolo.Length > num)
                                    poly.PenColor.StringValue = colorstring_cordolo[num];

                            poly.Label = "VR_cordolo-" + (k + 1).ToString() + "-" + parete.numero.ToString();

                            VD.ActiveDocument.Entities.AddItem(poly);

                            transf.Init();
                            transf.RotateZ(PI / 2);
                            transf.RotateY(PI / 2 - alfaPline);
                            transf.Translate(P[0], 0, P[1]);
                            transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));
                            P = parete.Pin;
                            transf.Translate(P[0], P[1], P[2]);
                            poly.Transformby(transf);

                            rect.Erase();
                        }

                        // These pieces cover what the ridge clip left over, drawn with the second
                        // slope. A length of zero or less is skipped.
                        if (flg > 0 && apertura1 != null)
                        {
                            alfaPline = alfa[1];
                            lung = apertura1.x - x1;
                            if (lung > 0)
                            {
                                lung = parete.Ltop_tratto(apertura1.x, x1);
                                rect = blk.AddRect(P2, parete.cordolo_solaio.b, parete.cordolo_solaio.h);
                                rect.Thickness = lung;
                                rect.FillMode = VdConstFill.vdFillStyleOn;
                                P = new double[2] { apertura1.x, parete.h_x(apertura1.x) };

                                poly = rect.GetPolyFace(0);
                                poly.PenColor.StringValue = whiteColor;
                                if (colorstring_cordolo != null)
                                    if (colorstring_cordolo.Length > num)
                                        poly.PenColor.StringValue = colorstring_cordolo[num];

                                poly.Label = "VR_cordolo-" + (k + 1).ToString() + "-" + parete.numero.ToString();

                                VD.ActiveDocument.Entities.AddItem(poly);

                                transf.Init();
                                transf.RotateZ(PI / 2);
                                transf.RotateY(PI / 2 - alfaPline);
                                transf.Translate(P[0], 0, P[1]);
                                transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));
                                P = parete.Pin;
                                transf.Translate(P[0], P[1], P[2]);
                                poly.Transformby(transf);

                                rect.Erase();
                            }

                            // For example, an opening at 350 of width 100 clipped at colmo_x = 400
                            // leaves 450 − 400 = 50, so a 50-long piece starts at the ridge.
                            lung = apertura1.x + apertura1.b - x;

                            if (lung > 0)
                            {
                                lung = parete.Ltop_tratto(x, apertura1.x + apertura1.b);
                                rect = blk.AddRect(P2, parete.cordolo_solaio.b, parete.cordolo_solaio.h);
                                rect.Thickness = lung;
                                rect.FillMode = VdConstFill.vdFillStyleOn;
                                P = new double[2] { x, parete.h_x(x) };

                                poly = rect.GetPolyFace(0);
                                poly.PenColor.StringValue = whiteColor;
                                if (colorstring_cordolo != null)
                                    if (colorstring_cordolo.Length > num)
                                        poly.PenColor.StringValue = colorstring_cordolo[num];

                                poly.Label = "VR_cordolo-" + (k + 1).ToString() + "-" + parete.numero.ToString();

                                VD.ActiveDocument.Entities.AddItem(poly);

                                transf.Init();
                                transf.RotateZ(PI / 2);
                                transf.RotateY(PI / 2 - alfaPline);
                                transf.Translate(P[0], 0, P[1]);
                                transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));
                                P = parete.Pin;
                                transf.Translate(P[0], P[1], P[2]);
                                poly.Transformby(transf);

                                rect.Erase();
                            }
                        }
                        
                        // The next solid span starts where this opening's span ended.
                        x0 = x;
                        
                    }



                    // The right overhang is scostamenti_fili[2], falling back to sp[1] when it is
                    // 0.
                    x = parete.cordolo_solaio.scostamenti_fili[2];
                    if (x == 0)
                    {
                        x = sp[1];
                    }
                    if (x > 0)
                    {
                        rect = blk.AddRect(P2, parete.cordolo_solaio.b, parete.cordolo_solaio.h);
                        rect.Thickness = x;
                        rect.FillMode = VdConstFill.vdFillStyleOn;
                        P = clFunctionsGen.geomPolar(P0, alfa[0], -x);

                        poly = rect.GetPolyFace(0);
                        poly.PenColor.StringValue = whiteColor;
                        if (colorstring_cordolo != null && colorstring_cordolo.Length > 0)
                            poly.PenColor.StringValue = colorstring_cordolo[0];

                        poly.Label = "VR_cordolo-" + (parete.Aperture.Count + 1).ToString() + "-" + parete.numero.ToString();

                        VD.ActiveDocument.Entities.AddItem(poly);

                        transf.Init();
                        transf.RotateZ(PI / 2);
                        alfaPline = alfa[0];
                        // When a ridge exists the end overhang follows the second slope; otherwise
                        // it follows the first.
                        if (parete.colmo_x > 0)
                        {
                            alfaPline = alfa[1];
                        }
                        transf.RotateY(PI / 2 - alfaPline);
                        transf.RotateZ(clFunctionsGen.geomAngle(new double[] { parete.Pin[0], parete.Pin[1] }, new double[] { parete.Pfin[0], parete.Pfin[1] }));

                        // The piece is placed at Pfin, raised by the wall-end top height P1[1].
                        // With no −x shift it runs forward past the wall end by the overhang
                        // length.
                        P = parete.Pfin;
                        transf.Translate(P[0], P[1], P[2] + P1[1]);
                        poly.Transformby(transf);

                        rect.Erase();
                    }
                }             

            }
            catch (Exception Ex)
            {
                // The message names the wall number and the exception text, and drawing of this
                // wall ends.
                MessageBox.Show("Errore in fase di visualizzazione colormap parete " + parete.numero.ToString() + ":\n" + Ex.Message, "colormap parete", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }




     }
}
