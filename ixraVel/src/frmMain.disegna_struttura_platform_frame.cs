/*
 * Draws a plan view of a platform-frame structure's active piano into a VDPro drawing control.
 * disegna_struttura_platform_frame_2D sets up dimension styles and layers and clears the target
 * control. It then passes each parete of the active piano that passes the optional BoxClipXY test
 * to disegna_struttura_platform_frame_parete_pianta, and draws the Gk and Gm markers, the pilastri
 * and every filo. Each parete is built in its own local frame inside a block, with x along the
 * parete from its Pin and y across its thickness centred on the axis. The block is then inserted
 * with a rotate-then-translate matrix. The insert carries the parete's nome as its label, so a
 * later call for the same parete finds and removes the previous drawing before redrawing it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VDProLib5;


namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the plan block of one parete and inserts it into the document. The outline,
        /// openings, cordolo, highlight hatch, label and load or solaio polygons are all added to
        /// the block in local coordinates. Only the final insert is moved into place, by a rotation
        /// about the local origin by the Pin→Pfin angle followed by a translation to parete.Pin.
        /// The ref parameters are only read, apart from solaio_Area, which is written back onto
        /// flat-top loads.
        /// </summary>
        private void disegna_struttura_platform_frame_parete_pianta(ref clParete_PlatformFrame parete,
            ref clStruttura_platform_frame struttura,
            ref AxVDProLib5.AxVDPro VD)
        {
            int piano_att = struttura.piano_attivo;
            // Runs before the piano check, so a stale direction marker is removed even when the
            // method returns early without drawing anything.
            disegna_parete_verso_elimina(ref VD);// per cancellare l'orientmanento nel caso esista non fa nulla se non esiste

            double[,] vertici; double[] p1, p2, p3, p4, p11, p12, pc1, pc2, punto, puntoHSP, Prett; double alfa; double lung;
            double[] anglesXZ;
            double L;
            double[] baricentro;
            double m1 = 0;
            VDProLib5.vdRect rctf;

            string testo_parete;

            // If the active piano cannot be found, nothing is erased or redrawn beyond the marker
            // removal above.
            clPiano piano = clFunctionsGen.func_Find_piano("", piano_att, ref struttura.Piani);
            if (piano == null) return;

            // The matrix is created up front but is only initialised and filled at the end, once
            // the block contents are complete.
            VDProLib5.vdmatrix trasf = (VDProLib5.vdmatrix)VD.CreateInstance(VDProLib5.VdConstObjectType.VdObjectTypeMatrix);


            // The previous block with this name is erased first, so that Blocks.Add below creates
            // a fresh one rather than adding geometry to the old one.
            VDProLib5.vdBlock blk = VD.ActiveDocument.Blocks.FindName(parete.blk2Dname_top);
            if (blk != null) blk.Erase();


            // cancello anche la polyline del verso della parete
            foreach (VDProLib5.vdFigure ent in VD.ActiveDocument.Entities)
            {
                // Inserts created by this method carry parete.nome as their label. The first
                // entity with that label is therefore the previous insert of this parete.
                string label = ent.Label;
                if (label == parete.nome)
                {
                    // The loop breaks right after RemoveItem because the Entities collection is
                    // being enumerated. Only the first match is removed this way.
                    VD.ActiveDocument.Entities.RemoveItem(ent);
                    ((System.Windows.Forms.Control)VD).Refresh();
                    break;
                }

            }

            // prima della creazione del blk cancello sempre la polyline associata al nome per evitare doppioni in caso di invocazione multipla di questa routine
            VDProLib5.vdFigure ent1 = VD.ActiveDocument.Entities.FindName(parete.nome);
            // This is a second lookup by name, which catches a same-named entity that the label
            // scan did not remove.
            if (ent1 != null) ent1.Erase();



            // P0 is the block's base point. The same P0 is used as the insertion point at the end,
            // so local coordinates map one to one before the matrix is applied.
            blk = VD.ActiveDocument.Blocks.Add(parete.blk2Dname_top, P0);


            double scost_x = 0;
            double scost_y = 0;
            double scost_alto = 0;

            // Only tipo 1 with at least one Maschiatura gets end offsets. dL[0] extends the
            // outline before x = 0 and dL[1] extends it past b. For example, dL = {50, 30} and b =
            // 3000 give an outline from x = -50 with width 3080.
            if (parete.tipo == 1 && parete.loghouse.Maschiature.Count > 0)
            {
                scost_x = parete.loghouse.dL[0];
                scost_y = parete.loghouse.dL[1];
                scost_alto = scost_x + scost_y;
            }


            // The y origin is -s/2, so the thickness is centred on the parete axis. For s = 120
            // the outline spans y = -60 to +60.
            double[] Pin = new double[] { -scost_x, -parete.s / 2, 0 };
            if ((parete.tag == "trave") || (parete.num_archivio_std == -1))
            {
                // Trave-like elements (tag "trave" or num_archivio_std -1) are centred on the
                // trave width instead, and the end offsets are ignored.
                Pin = new double[] { 0, -parete.trave.b / 2, 0 };

            }

            // anglesXZ holds the two top slope angles as radians, since they are fed to Math.Cos
            // here. They select the flat or sloped load layout further down.
            anglesXZ = parete.alfa_top();

            double scaloria_in = 0;
            double scaloria_fin = 0;

            if (parete.cordolo_solaio.esiste == 1 && parete.num_archivio_std != -1)
            {
                // The cordolo offsets are scaled by the cosine of the adjacent slope, so on a
                // sloped top they are reduced to their plan projection.
                scaloria_in = parete.cordolo_solaio.scostamenti_fili[0] * System.Math.Cos(anglesXZ[0]);
                scaloria_fin = parete.cordolo_solaio.scostamenti_fili[2] * System.Math.Cos(anglesXZ[1]);
                double Pfin_cord_x = parete.b + scaloria_in + scaloria_fin;
                double Pfin_cord_x_dopo = 0;
                if (parete.colmo_h > 0 && parete.colmo_x > 0)
                {
                    // With a colmo, the cordolo is split at colmo_x. For example, b = 4000,
                    // colmo_x = 1500 and both offsets 100 give one rectangle from -100 with length
                    // 1600, ending at 1500, and a second one from 1500 with length 2600, ending at
                    // 4100.
                    Pfin_cord_x = parete.colmo_x + scaloria_in;
                    Pfin_cord_x_dopo = parete.b - parete.colmo_x + scaloria_fin;
                }
                // The cordolo is centred on the axis using its own width, not the parete
                // thickness.
                Prett = new double[] { -scaloria_in, -parete.cordolo_solaio.b / 2, 0 };
                rctf = blk.AddRect(Prett, Pfin_cord_x, parete.cordolo_solaio.b);
                rctf.LayerName = parete.cordolo_solaio.layername;

                // se c'è anche un colmo secondo lato
                if (Pfin_cord_x_dopo > 0)
                {
                    // The second rectangle starts exactly at colmo_x, so the two pieces meet with
                    // no gap or overlap.
                    Prett = new double[] { parete.colmo_x, -parete.cordolo_solaio.b / 2, 0 };
                    rctf = blk.AddRect(Prett, Pfin_cord_x_dopo, parete.cordolo_solaio.b);
                    rctf.LayerName = parete.cordolo_solaio.layername;
                }

            }

            // disegno anche le eventuali aperture ma solo per le murature e non per le travi e i pilastri.
            if (parete.num_archivio_std >= 0)
            {
                // Openings are drawn only for entries with num_archivio_std of 0 or more.
                // Trave-like entries with -1 skip them.
                foreach (clApertura ap in parete.Aperture)
                {
                    // Pin[0] + scost_x cancels the end offset, so an opening sits at ap.x measured
                    // from the parete start, independent of dL[0].
                    Prett = new double[] { Pin[0] + scost_x + ap.x, Pin[1] };
                    rctf = blk.AddRect(Prett, ap.b, parete.s);
                    rctf.PenColor.StringValue = "(90,130,160)";
                    rctf.LayerName = Layer_pareti;
                }
            }

            // disegno il rettangolo esterno della parete (senza le aperture)
            Prett = new double[] { Pin[0], Pin[1] };
            // The outline width adds scost_alto, so it covers both end offsets. Openings are drawn
            // as separate rectangles and are not cut from this outline.
            rctf = blk.AddRect(Prett, parete.b + scost_alto, parete.s);
            rctf.LayerName = Layer_pareti;

            if ((parete.tag == "trave") || (parete.num_archivio_std == -1))
            {
                //disegno trave/rettangolo (larghezza e lunghezza adattate alla situazione
                double rettHSP;
                // For trave-like entries the outline just added is resized. Its width becomes the
                // plan distance Pin→Pfin, rounded to 0.1, and its height the trave width. Pin
                // (3000, 0) to Pfin (3000, 4000.04) gives a width of 4000.0.
                rettHSP = System.Math.Sqrt(System.Math.Pow(parete.Pin[0] - parete.Pfin[0], 2) + System.Math.Pow(parete.Pin[1] - parete.Pfin[1], 2));
                rettHSP = System.Math.Round(rettHSP, 1);
                // Width and height are changed after AddRect, so the rectangle keeps the start
                // corner computed from the trave-width Pin.
                rctf.Width = rettHSP;
                rctf.Height = parete.trave.b;

            }

            if (m1 == 0)
            {
                // m1 sets the label text height at parete.s - 10. For example, s = 120 gives a
                // height of 110.
                m1 = parete.s - 10;
            }

            // The highlight hatch is drawn only when this parete is the same object as
            // parete_PF_glob. A reference comparison is used, so an equal but distinct instance is
            // not highlighted.
            if (parete_PF_glob != null && parete == parete_PF_glob && parete.tag == parete_PF_glob.tag)
            {

                vertici = clFunctionsGen.get_array_points_from_rect(Pin, parete.b + scost_alto, parete.s);
                VDProLib5.vdPolyhatch hPF = blk.AddPolyHatch();
                hPF.LayerName = Layer_pareti;
                // The first path is the full outline including the end offsets. The openings are
                // added afterwards as further paths with flag 16.
                hPF.AddPolyPath(0, vertici);

                // disegno anche le eventuali aperture ma solo per le murature e non per le travi e i pilastri
                if (parete.num_archivio_std >= 0)
                {
                    foreach (clApertura ap in parete.Aperture)
                    {
                        Prett = new double[] { Pin[0] + scost_x + ap.x, Pin[1] };
                        vertici = clFunctionsGen.get_array_points_from_rect(Prett, ap.b, parete.s);
                        // The opening paths reuse the same start-corner rule as the opening
                        // rectangles, so hatch holes and outlines line up.
                        hPF.AddPolyPath(16, vertici);
                    }
                }

                hPF.PenColor.StringValue = "(255,0,0)";
                hPF.FillColor.StringValue = "(120,155,175)";
                hPF.FillMode = VDProLib5.VdConstFill.VdFillModeHatch;
                // The direction marker is drawn only for the highlighted parete. Every call
                // removes the old marker at the top of this method.
                disegna_parete_verso(ref parete, ref VD);


            }//end if (parete_PF_glob != null)


            //disegno cerchio sul punto d'inserimento
            try
            {
                //scrivo il testo con il n° della parete/trave
                VDProLib5.vdText testoHSP;
                VDProLib5.vdCircle CircleS;
                double[] P_testo;

                // The circle marks Pg_parete[0] on the parete axis, with a radius of one eighth of
                // the thickness.
                Pin = new double[] { parete.Pg_parete[0], 0, 0 };
                CircleS = blk.AddCircle(Pin, parete.s / 8);
                CircleS.LayerName = Layer_testi;

                // This midpoint is overwritten below before it is used.
                P_testo = clFunctionsGen.geomMidPoint(P0, Pin);

                testo_parete = "parete " + parete.numero.ToString();
                if ((parete.tag == "trave") || (parete.num_archivio_std == -1))
                {
                    testo_parete = "trave " + parete.numero.ToString() + " - " + parete.trave.b.ToString() + "x" + parete.trave.h.ToString() + " " + parete.trave.legno.classe;
                    // A trave label is placed near the middle but never closer than 200 to the
                    // start. b = 5000 gives 1500, and b = 2000 gives max(200, 0), which is 200.
                    Pin[0] = System.Math.Max(200, parete.b / 2 - 1000);
                }

                // The text sits 10 beyond the outer face of the outline (s/2 + 10). Any exception
                // in this block is swallowed, so a failed label does not stop the load drawing
                // that follows.
                P_testo = new double[] { Pin[0], Pin[1] + (parete.s / 2) + 10 };
                testoHSP = blk.AddText(testo_parete, P_testo, m1);
                testoHSP.LayerName = Layer_pareti;
            }
            catch
            {
            }


            // When both top angles are exactly zero, load positions are plan distances from the
            // parete start. Otherwise they are lengths along the sloped top and are projected in
            // the else branch.
            if (anglesXZ[0] == 0 && anglesXZ[1] == 0)
            {
                foreach (clSovraccarico cc1 in parete.carichi)
                {
                    // A load with solaio_numero 0 whose descrizione does not start with "distrib.
                    // parete" is shown as a solid band half the thickness wide, centred on the
                    // axis.
                    if (cc1.solaio_numero == 0 && !cc1.descrizione.StartsWith("distrib. parete"))
                    {
                        Pin = new double[] { cc1.dXin, -parete.s / 4 };
                        // The band length is what remains after both end distances. For b = 4000,
                        // dXin = 500 and dXfin = 1000 it is 2500, starting at x = 500.
                        L = parete.b - cc1.dXin - cc1.dXfin;
                        rctf = blk.AddRect(Pin, L, parete.s / 2);
                        rctf.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;
                        rctf.FillColor.StringValue = "(120,168,113)";

                    }
                    else if (cc1.solaio_numero != 0)
                    {
                        // The solaio polygon starts on the axis, shifted back by the cordolo start
                        // offset so that it matches the cordolo rectangle.
                        Pin = new double[] { cc1.dXin - scaloria_in, 0 };
                        // The closed polygon runs start → p1 → p2 → end → p3 → p4 → start, so it
                        // spans both sides of the axis. Its area is stored on the load below,
                        // divided by 1e6.
                        VDProLib5.vdPolyline plH = blk.AddPolyLine(Pin);
                        plH.AppendVertex(Pin);
                        // The length is divided by sin(alfa), so a point laid off at angle alfa
                        // lands at a perpendicular distance of Lin_sx from the axis. At alfa = 90
                        // the length is Lin_sx itself. Max with 0 clamps negative extents to zero.
                        lung = System.Math.Max(0 * parete.s, cc1.solaio_Lin_sx) / (System.Math.Sin(cc1.solaio_alfa * PI / 180d));
                        // The angle is converted from degrees to radians here. solaio_alfa is in
                        // degrees while the top angles are already radians.
                        p1 = clFunctionsGen.geomPolar(Pin, cc1.solaio_alfa * PI / 180d, lung);
                        plH.AppendVertex(p1);
                        p11 = new double[] { cc1.dXin + cc1.L - scaloria_in, 0 };
                        lung = System.Math.Max(0 * parete.s, cc1.solaio_Lfin_sx) / (System.Math.Sin(cc1.solaio_alfa * PI / 180d));
                        p2 = clFunctionsGen.geomPolar(p11, cc1.solaio_alfa * PI / 180d, lung);
                        plH.AppendVertex(p2);
                        plH.AppendVertex(p11);
                        lung = System.Math.Max(0 * parete.s, cc1.solaio_Lfin_dx) / (System.Math.Sin(cc1.solaio_alfa * PI / 180d));
                        // The negative length sends p3 to the opposite side of the axis, using the
                        // _dx extent.
                        p3 = clFunctionsGen.geomPolar(p11, cc1.solaio_alfa * PI / 180d, -lung);
                        plH.AppendVertex(p3);
                        p11 = new double[] { cc1.dXin - scaloria_in, 0 };
                        lung = System.Math.Max(0 * parete.s, cc1.solaio_Lin_dx) / (System.Math.Sin(cc1.solaio_alfa * PI / 180d));
                        p4 = clFunctionsGen.geomPolar(p11, cc1.solaio_alfa * PI / 180d, -lung);
                        plH.AppendVertex(p4);
                        plH.AppendVertex(p11);
                        plH.LayerName = Layer_solai;
                        plH.Flag = VDProLib5.VdConstPlineFlag.VdPlineFlagClosed;
                        //linea di orditura: centrale
                        int rr = 200;
                        // The span arrow runs between the midpoints of the two outer edges. Each
                        // end is pulled 200 back toward the axis along alfa, so the arrow stays
                        // inside the polygon.
                        baricentro = clFunctionsGen.geomMidPoint(p1, p2);
                        // Moving a point by -rr at angle alfa steps it back toward the axis from
                        // the positive side. The +rr on the other end steps it in from the
                        // negative side.
                        punto = clFunctionsGen.geomPolar(baricentro, cc1.solaio_alfa * PI / 180d, -rr);
                        baricentro = clFunctionsGen.geomMidPoint(p4, p3);
                        puntoHSP = clFunctionsGen.geomPolar(baricentro, cc1.solaio_alfa * PI / 180d, +rr);
                        VDProLib5.vdLine lineaH;
                        VDProLib5.vdLine lineaH1;
                        lineaH = blk.AddLine(punto, puntoHSP);
                        lineaH.LayerName = Layer_solai;
                        // Each end gets one head stroke at alfa - 45 degrees, of length rr.
                        Pin = clFunctionsGen.geomPolar(punto, (cc1.solaio_alfa - 45) * PI / 180d, -rr);
                        lineaH1 = blk.AddLine(Pin, punto);
                        lineaH1.LayerName = Layer_solai;
                        Pin = clFunctionsGen.geomPolar(puntoHSP, (cc1.solaio_alfa - 45) * PI / 180d, +rr);
                        lineaH1 = blk.AddLine(Pin, puntoHSP);
                        lineaH1.LayerName = Layer_solai;
                        // su ogni carico solaio annoto l'area calcolata dal plH
                        cc1.solaio_Area = plH.Area / 1e6;
                    }
                }
            }
            else
            {
                double bb;
                double ba;
                double L_colmo_solo_x_dopo; // disegno solo la parte dopo il colmo 
                // bb is the plan length up to the colmo, taken as the full b when there is no
                // colmo height. ba is the plan length after it.
                bb = parete.colmo_x;
                if (parete.colmo_h == 0) bb = parete.b;
                ba = parete.b - bb;
                // These are the sloped lengths of each part, used to locate load positions that
                // are measured along the slope. If a part has zero plan length, its sloped length
                // is set to 0.
                L_colmo_solo_x_dopo = (bb) / System.Math.Cos(anglesXZ[0]);
                if (bb == 0) L_colmo_solo_x_dopo = 0;
                double L_colmo_solo_x_prima; // disegno solo la parte prim del colmo 
                L_colmo_solo_x_prima = (ba) / System.Math.Cos(anglesXZ[1]);
                if (ba == 0) L_colmo_solo_x_prima = 0;
                foreach (clSovraccarico cc1 in parete.carichi)
                {
                    // dXin is projected onto plan. For example, with b = 4000, colmo_x = 2000 and
                    // both angles 30 degrees (cos 0.866), both sloped parts are 2309.4 long. dXin
                    // = 500 gives 433 minus the cordolo start offset.
                    double valx = cc1.dXin * System.Math.Cos(anglesXZ[0]) - scaloria_in;
                    if (cc1.dXin > L_colmo_solo_x_dopo)
                    {
                        lung = (cc1.dXin - L_colmo_solo_x_dopo) * System.Math.Cos(anglesXZ[1]);
                        // A start beyond the first sloped part continues past bb on the second
                        // pitch. dXin = 2500 gives 2000 + 190.6 × 0.866, which is about 2165.
                        valx = bb + lung;
                    }
                    double valy = cc1.dXfin * System.Math.Cos(anglesXZ[1]);
                    if (cc1.dXfin > L_colmo_solo_x_prima)
                    {
                        lung = (cc1.dXfin - L_colmo_solo_x_prima) * System.Math.Cos(anglesXZ[0]);
                        // valy is the same projection measured from the far end, so it is a plan
                        // distance back from x = b.
                        valy = ba + lung;
                    }
                    // valz is the plan length of the load between valx and b - valy, extended by
                    // the cordolo end offset.
                    double valz = parete.b - valx - valy + scaloria_fin;
                    if (cc1.solaio_numero == 0 && !cc1.descrizione.StartsWith("distrib. parete"))
                    {
                        Pin = new double[] { valx, -parete.s / 4 };
                        L = valz;
                        rctf = blk.AddRect(Pin, L, parete.s / 2);
                        rctf.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;
                        rctf.FillColor.StringValue = "(120,168,113)";
                    }
                    else if (cc1.solaio_numero != 0)
                    {
                        // Same polygon construction as the flat case, on the projected positions.
                        // No solaio_Area is written back in this branch.
                        Pin = new double[] { valx, 0 };
                        VDProLib5.vdPolyline plH = blk.AddPolyLine(Pin);
                        plH.AppendVertex(Pin);
                        lung = System.Math.Max(0 * parete.s, cc1.solaio_Lin_sx) / (System.Math.Sin(cc1.solaio_alfa * PI / 180d));
                        p1 = clFunctionsGen.geomPolar(Pin, cc1.solaio_alfa * PI / 180d, lung);
                        plH.AppendVertex(p1);
                        p11 = new double[] { valx + valz, 0 };
                        lung = System.Math.Max(0 * parete.s, cc1.solaio_Lfin_sx) / (System.Math.Sin(cc1.solaio_alfa * PI / 180d));
                        p2 = clFunctionsGen.geomPolar(p11, cc1.solaio_alfa * PI / 180d, lung);
                        plH.AppendVertex(p2);
                        plH.AppendVertex(p11);
                        lung = System.Math.Max(0 * parete.s, cc1.solaio_Lfin_dx) / (System.Math.Sin(cc1.solaio_alfa * PI / 180d));
                        p3 = clFunctionsGen.geomPolar(p11, cc1.solaio_alfa * PI / 180d, -lung);
                        plH.AppendVertex(p3);
                        p11 = new double[] { valx, 0 };
                        lung = System.Math.Max(0 * parete.s, cc1.solaio_Lin_dx) / (System.Math.Sin(cc1.solaio_alfa * PI / 180d));
                        p4 = clFunctionsGen.geomPolar(p11, cc1.solaio_alfa * PI / 180d, -lung);
                        plH.AppendVertex(p4);
                        plH.AppendVertex(p11);
                        plH.LayerName = Layer_solai;
                        plH.Flag = VDProLib5.VdConstPlineFlag.VdPlineFlagClosed;

                        // A load that starts before the colmo and ends after it, on a parete that
                        // has a colmo, is split at colmo_x. Each pitch then gets its own span
                        // arrow.
                        if (parete.colmo_h > 0 && parete.colmo_x > 0 && valx < bb && valy < ba)
                        {
                            //devo disegnare una linea che intersa la retta del colmo, sotrraendo quella parte facendo vedere le 2 linee di orditura
                            p11 = new double[2] { parete.colmo_x, 0 };
                            // The ridge is modelled as a vertical segment at colmo_x from y = 0 to
                            // 1000. The intersection with each polygon edge is computed from its
                            // two points.
                            p12 = new double[2] { p11[0], 1000 }; // così è sicuramente molto più alta della parete

                            pc1 = clFunctionsGen.geomInters(0, p1, p2, p11, p12);
                            pc2 = clFunctionsGen.geomInters(0, p3, p4, p11, p12);
                            // If either intersection comes back null, no ridge line and no span
                            // arrows are drawn for this load. The polygon outline remains.
                            if (pc1 != null && pc2 != null)
                            {
                                VDProLib5.vdLine lineaH;
                                lineaH = blk.AddLine(pc1, pc2);
                                lineaH.LayerName = Layer_solai;

                                //linea di orditura: centrale
                                int rr = 200;
                                // This arrow belongs to the part between the start edge and the
                                // ridge, using the midpoints of p1–pc1 and p4–pc2.
                                baricentro = clFunctionsGen.geomMidPoint(p1, pc1);
                                punto = clFunctionsGen.geomPolar(baricentro, cc1.solaio_alfa * PI / 180d, -rr);
                                baricentro = clFunctionsGen.geomMidPoint(p4, pc2);
                                puntoHSP = clFunctionsGen.geomPolar(baricentro, cc1.solaio_alfa * PI / 180d, rr);

                                lineaH = blk.AddLine(punto, puntoHSP);
                                lineaH.LayerName = Layer_solai;
                                VDProLib5.vdLine lineaH1;
                                Pin = clFunctionsGen.geomPolar(punto, (cc1.solaio_alfa - 45) * PI / 180d, -rr);
                                lineaH1 = blk.AddLine(Pin, punto);
                                lineaH1.LayerName = Layer_solai;
                                Pin = clFunctionsGen.geomPolar(puntoHSP, (cc1.solaio_alfa - 45) * PI / 180d, rr);
                                lineaH1 = blk.AddLine(Pin, puntoHSP);
                                lineaH1.LayerName = Layer_solai;


                                //linea di orditura: centrale
                                rr = 200;
                                // This arrow belongs to the part between the ridge and the end
                                // edge, using the midpoints of p2–pc1 and p3–pc2.
                                baricentro = clFunctionsGen.geomMidPoint(p2, pc1);
                                punto = clFunctionsGen.geomPolar(baricentro, cc1.solaio_alfa * PI / 180d, -rr);
                                baricentro = clFunctionsGen.geomMidPoint(p3, pc2);
                                puntoHSP = clFunctionsGen.geomPolar(baricentro, cc1.solaio_alfa * PI / 180d, rr);

                                lineaH = blk.AddLine(punto, puntoHSP);
                                lineaH.LayerName = Layer_solai;
                                Pin = clFunctionsGen.geomPolar(punto, (cc1.solaio_alfa - 45) * PI / 180d, -rr);
                                lineaH1 = blk.AddLine(Pin, punto);
                                lineaH1.LayerName = Layer_solai;
                                Pin = clFunctionsGen.geomPolar(puntoHSP, (cc1.solaio_alfa - 45) * PI / 180d, rr);
                                lineaH1 = blk.AddLine(Pin, puntoHSP);
                                lineaH1.LayerName = Layer_solai;

                            }
                        }
                        else
                        {
                            //linea di orditura: centrale
                            int rr = 200;
                            // With no split, there is one arrow across the whole polygon, built
                            // exactly as in the flat case.
                            baricentro = clFunctionsGen.geomMidPoint(p1, p2);
                            punto = clFunctionsGen.geomPolar(baricentro, cc1.solaio_alfa * PI / 180d, -rr);
                            baricentro = clFunctionsGen.geomMidPoint(p4, p3);
                            puntoHSP = clFunctionsGen.geomPolar(baricentro, cc1.solaio_alfa * PI / 180d, rr);

                            VDProLib5.vdLine lineaH;
                            lineaH = blk.AddLine(punto, puntoHSP);
                            lineaH.LayerName = Layer_solai;
                            VDProLib5.vdLine lineaH1;
                            Pin = clFunctionsGen.geomPolar(punto, (cc1.solaio_alfa - 45) * PI / 180d, -rr);
                            lineaH1 = blk.AddLine(Pin, punto);
                            lineaH1.LayerName = Layer_solai;
                            Pin = clFunctionsGen.geomPolar(puntoHSP, (cc1.solaio_alfa - 45) * PI / 180d, rr);
                            lineaH1 = blk.AddLine(Pin, puntoHSP);
                            lineaH1.LayerName = Layer_solai;
                        }

                    }

                } // forech carichi sovraccarico
            } // end if anglesXZ[0] != 0 || anglesXZ[1] != 0

            //ruoto tutto il blocco 2D e lo traslo nelle coordinate di pag quindi mappo dalle coordinate fisiche della parete
            // quelle del disegno
            alfa = clFunctionsGen.geomAngle(parete.Pin, parete.Pfin); //parete.alfa in radianti
            // Init resets the matrix before it is filled, so the rotation and translation below
            // are the only transforms applied.
            trasf.Init();

            // nella matrice ruotiamo e poi diciamo di mappare nell'origine della pag 0,0,0
            trasf.RotateZ(alfa);
            // Rotating before translating turns the block about its local origin (the parete
            // start) and then moves that origin to parete.Pin. Swapping the two steps would rotate
            // about the drawing origin instead.
            trasf.Translate(parete.Pin[0], parete.Pin[1], 0);

            // poi inseriamo il blocco nell'origine del foglio sorgente con scala X=1 e Y=1 e angolo di r. = 0.00
            VDProLib5.vdInsert ins = VD.ActiveDocument.Entities.InsertBlock(P0, blk.Name, 1, 1, 0);
            // The insert goes in at P0 with scale 1 and angle 0, so the whole placement comes from
            // the matrix.
            ins.Transformby(trasf);
            // This label is what the Entities scan at the top matches on the next redraw of the
            // same parete.
            ins.Label = parete.nome;// così viene anche cancellata in testa alla routine
            ins.Invalidate();

        }

        /// <summary>
        /// Returns 1 when drawing finishes without an exception and 0 otherwise. The view reset and
        /// zoom run in both cases.
        /// </summary>
        private int disegna_struttura_platform_frame_2D(ref clStruttura_platform_frame struttura, ref AxVDProLib5.AxVDPro VD)
        {
            int retValue = 0;
            // Only in "struttura_PF" mode is a null argument replaced by the form's own structure.
            // Otherwise a null struttura fails on the next line, outside the try, and the
            // exception reaches the caller.
            if (struttura == null && Glob_mode == "struttura_PF") { struttura = this.struttura_platformframe; }
            // Only the active piano is drawn. Paretes and pilastri on other piani are skipped.
            int piano_att = struttura.piano_attivo;
            // The scale handed to the plan dimension style is 1.
            double sc = 1;
            if (sc < 0) sc = Progetto.settings.tavole_dxf_scala_piante;
            if (sc <= 0) sc = 1;
            imposta_DimStylePiante(ref VD, sc, "noth");
            imposta_layers_default(ref VD);


            string mia_label;

            double[] ori = new double[3];
            try
            {
                double altezza_testi = 0;

                //pulisco la VD2 nel caso sia quella
                if (((System.Windows.Forms.Control)VD).Name == ((System.Windows.Forms.Control)VD2).Name) { this.clear_VD2(); }
                if (((System.Windows.Forms.Control)VD).Name == ((System.Windows.Forms.Control)VD1).Name) { this.clear_VD1(); }


                // calcola_baricentri is called on the form's struttura_platformframe field, not on
                // the parameter. Pilastri and Fili below also come from that field.
                struttura_platformframe.calcola_baricentri(ref VD, ref Progetto.ParametriCalcolo);

                System.Collections.Generic.List<clParete_PlatformFrame> pareti = struttura.Pareti;
                // Nothing except the fili is drawn when there are neither paretes nor pilastri.
                if (pareti.Count + struttura.Pilastri.Count != 0)
                {
                    clPiano piano = clFunctionsGen.func_Find_piano("", piano_att, ref struttura.Piani);
                    if (piano != null)
                    {
                        if (pareti.Count != 0)
                        {


                            vdmatrix mt = (VDProLib5.vdmatrix)VD.CreateInstance(VDProLib5.VdConstObjectType.VdObjectTypeMatrix);
                            //disegno le pareti e i solai 
                            clParete_PlatformFrame parete_psx = null;
                            // disegna_struttura_platform_frame_parete_pianta is called once per
                            // parete that belongs to the active piano and passes the box test
                            // below.
                            foreach (clParete_PlatformFrame parete in pareti)
                            {
                                if (parete.piano == piano_att)
                                {
                                    parete_psx = parete;
                                    // The box filter is off when BoxClipXY is null, does not have
                                    // four values, or has zero width or height. Otherwise both Pin
                                    // and Pfin must lie within [0]..[2] in x and [1]..[3] in y,
                                    // edges included. With the box {0, 0, 10000, 8000}, a parete
                                    // from (500, 500) to (12000, 500) is skipped.
                                    if (this.BoxClipXY == null || this.BoxClipXY.Length != 4 || this.BoxClipXY[0] == this.BoxClipXY[2] || this.BoxClipXY[1] == this.BoxClipXY[3] || !(parete_psx.Pin[0] < this.BoxClipXY[0] || parete_psx.Pfin[0] < this.BoxClipXY[0] || parete_psx.Pin[0] > this.BoxClipXY[2] || parete_psx.Pfin[0] > this.BoxClipXY[2] || parete_psx.Pin[1] < this.BoxClipXY[1] || parete_psx.Pfin[1] < this.BoxClipXY[1] || parete_psx.Pin[1] > this.BoxClipXY[3] || parete_psx.Pfin[1] > this.BoxClipXY[3]))
                                    {
                                        //disegno solo le pareti interne alla selezione box
                                        disegna_struttura_platform_frame_parete_pianta(ref parete_psx, ref struttura, ref VD);
                                    }
                                }
                            }
                            // Layer "0" is made current before the centre markers are added
                            // directly to the entities.
                            layer_imposta("0");
                            // scrivo il baricentro delle rigidezze
                            VDProLib5.vdCircle crc = VD.ActiveDocument.Entities.AddCircle(piano.Pk, 100);
                            crc.LayerName = Layer_quote;
                            ori[0] = piano.Pk[0] + 100;
                            ori[1] = piano.Pk[1] + 100;
                            // Coordinates are divided by 1000 to show metres. x and y are both
                            // rounded to 3 decimals.
                            mia_label = "Gk : (" + Math.Round(piano.Pk[0] / 1000, 3).ToString() + ";" + Math.Round(piano.Pk[1] / 1000, 3).ToString() + " m)";
                            // Labels sit 100 right and 100 up from the point. Their text height is
                            // 0.5 × altezza_testi.
                            VDProLib5.vdText labelx = VD.ActiveDocument.Entities.AddText(mia_label, ori, (0.5 * altezza_testi));
                            labelx.LayerName = Layer_testi;
                            //scrivo il baricentro delle masse
                            crc = VD.ActiveDocument.Entities.AddCircle(piano.Pg, 100);
                            crc.LayerName = Layer_quote;
                            ori[0] = piano.Pg[0] + 100;
                            ori[1] = piano.Pg[1] + 100;
                            // The label reads x and y in metres, divided by 1000 and rounded to 3
                            // decimals. Pg = (12345.6, 7000) gives "Gm : (12.346;7 m)".
                            mia_label = "Gm : (" + Math.Round(piano.Pg[0] / 1000, 3).ToString() + ";" + Math.Round(piano.Pg[1] / 1000, 3).ToString() + " m)";
                            labelx = VD.ActiveDocument.Entities.AddText(mia_label, ori, (0.5 * altezza_testi));
                            labelx.LayerName = Layer_testi;

                        }
                        //disegno i pilastri
                        foreach (clTrave pil in struttura_platformframe.Pilastri)
                        {
                            // Pilastri are filtered on the active piano even when there are no
                            // paretes.
                            if (pil.piano == piano_att)
                            {
                                // Only the pilastro's Pin is tested against the box, with the same
                                // rules that disable the filter as for paretes.
                                if (this.BoxClipXY == null || this.BoxClipXY.Length != 4 || this.BoxClipXY[0] == this.BoxClipXY[2] || this.BoxClipXY[1] == this.BoxClipXY[3] || !(pil.Pin[0] < this.BoxClipXY[0] || pil.Pin[0] > this.BoxClipXY[2] || pil.Pin[1] < this.BoxClipXY[1] || pil.Pin[1] > this.BoxClipXY[3]))
                                {
                                    // disegno solo i pilastri interni alla selezione box
                                    disegna_pilastro(pil, ref VD, false, 2, false);
                                }
                            }
                        }

                    }
                } //if parete.lenght>0
                clFilo fl = null;

                // Every filo is drawn regardless of piano, box or whether any paretes or pilastri
                // exist.
                foreach (clFilo fl_psx in struttura_platformframe.Fili)
                {
                    fl = fl_psx;
                    //forzo il disegno dei fili
                    disegna_filofisso(ref VD, null, ref fl, false, 0, false);

                }

                // This line is reached only if no exception occurred. Any failure leaves the 0 and
                // skips the drawing that was still to come.
                retValue = 1;

            }
            catch { }

            // This runs after the try, so the control always switches to a top wireframe view,
            // even after a failure.
            clFunctionDisegna.VD_imposta_vista(ref VD, "VTOP", "WIRE", false);
            // The zoom to extents is skipped when the no-zoom toolbar button is checked, which
            // keeps the current view window.
            if (!this.tsbNoZoom_3D.Checked) { VD.CommandAction.Zoom("E", null, null); }
            return retValue;
        }


    }

}
