/*
 * Draws a 2D sheet for a joint of two members held by one connector: the members' plan outlines
 * and their overlap, a side view with connector, washer and nut, stacked profile details, a raster
 * image, and a connector table. The member outlines are built in blocks, rotated and offset by
 * each member's parameters, and intersected. The result locates the hole and the connector, and
 * checks such as hole diameter and connector length add messages to report instead of stopping the
 * drawing. The view blocks blk_Vyz, blk_Vxz and blk_dettaglio are filled first, then inserted and
 * exploded side by side into VD1's entities.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VDProLib5;
using AxVDProLib5;
using ixraVel;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Reads its inputs from unione and from the settings and form fields of frmMain, and
        /// writes all output as blocks and entities in VD and VD1. It also adds an image to VD and
        /// may append messages to report.
        /// </summary>
        private void disegna_Unione_LL01_2D(ref clUnione unione, ref AxVDPro VD)
        {
            // A null joint draws nothing and adds no report messages.
            if (unione == null)
            {
                return;
            }
            // The code needs at least two entries in unione.travi and one in unione.bulloni, or
            // this indexing throws.
            clTrave t1 = unione.travi[0], t2 = unione.travi[1];
            clConnettore c = unione.bulloni[0];

            disegna_trave(unione.travi[0], ref VD1);
            VD.ActiveDocument.Blocks.Add("blktemp", P0);
            vdLine l1, l2, l3;
            vdPolyline pl1, pl2, pl3;
            vdBlock blk1, blk2;
            // blk_Vyz gathers the plan view (construction lines, outlines, overlap, connector top
            // view). blk_Vxz gathers the side view. Both are placed on the sheet near the end of
            // the method.
            vdBlock blk_Vxz = VD1.ActiveDocument.Blocks.Add("blk_Vxz", P0);
            vdBlock blk_Vyz = VD1.ActiveDocument.Blocks.Add("blk_Vyz", P0);
            clFunctionDisegna.VD_imposta_vista(ref VD1, "VTOP", "WIRE", false);
            vdBlock blkTemp, blk_quota, blk_back, blk_dett;
            vdInsert ins;
            vdRect rect;
            vdPolyhatch hatch;
            vdCircle circ;
            double angolo = 0;
            clParametro p = new clParametro();
            double angle1 = 0;
            double angle2 = 0;
            double dy1 = 0;
            double dy2 = 0;
            int j = 0;
            double testh = Progetto.settings.dxf_text_H1_main;
            testh = Progetto.settings.dxf_text_H2_main;
            testh = Progetto.settings.dxf_text_H3_main;
            testh = Progetto.settings.dxf_text_H1_sec;
            testh = Progetto.settings.dxf_text_H2_sec;
            testh = Progetto.settings.dxf_text_H3_sec;

            // Ry is taken as an angle in degrees, since every use multiplies it by PI / 180. A
            // missing tag or a value that fails to parse leaves the angle at 0.
            p = t1.Parametri.Find(delegate (clParametro pp) { return pp.tag == "Ry"; });
            if (p != null)
            {
                try
                {
                    angle1 = clFunctionsGen.func_converti_string_to_db(p.value);
                }
                catch { }
            }
            p = t2.Parametri.Find(delegate (clParametro pp) { return pp.tag == "Ry"; });
            if (p != null)
            {
                try
                {
                    angle2 = clFunctionsGen.func_converti_string_to_db(p.value);
                }

                catch
                { }
            }
            // distlong is an offset along each member's own rotated axis (see the moves of pl1 and
            // pl2). A missing tag or a value that fails to parse leaves the offset at 0.
            p = t1.Parametri.Find(delegate (clParametro pp) { return pp.tag == "distlong"; });
            if (p != null)
            {
                try
                {
                    dy1 = clFunctionsGen.func_converti_string_to_db(p.value);
                }

                catch { }
            }
            p = t2.Parametri.Find(delegate (clParametro pp) { return pp.tag == "distlong"; });
            if (p != null)
            {
                try
                {
                    dy2 = clFunctionsGen.func_converti_string_to_db(p.value);
                }

                catch { }
            }
            p = t1.Parametri.Find(delegate (clParametro pp) { return pp.tag == "gioco"; });
            if (p != null)
            {
                try
                {
                    double testGioco1 = clFunctionsGen.func_converti_string_to_db(p.value);
                }
                catch { }
            }
            p = t2.Parametri.Find(delegate (clParametro pp) { return pp.tag == "gioco"; });
            if (p != null)
            {
                try
                {
                    double testGioco2 = clFunctionsGen.func_converti_string_to_db(p.value);
                }
                catch { }
            }

            layer_imposta("linee_costruzione");
            double[] p2 = new double[] { 0, 0, 0 }, pt = new double[] { 0, 0, 0 }, pt1 = new double[] { 0, 0, 0 }, pt2 = new double[3], pm1, pm2 = new double[3], pm = new double[3];
            // The dashed axis for t1 starts h/2 behind the base point and ends L + h/2 ahead of
            // it, along angle1. A negative distlong pushes the start further back: with h = 200
            // and dy1 = -50, angolo becomes 100 + 50 = 150.
            angolo = t1.h / 2;
            if (dy1 < 0)
            {
                angolo -= dy1;
            }
            pm1 = clFunctionsGen.geomPolar(P0, angle1 * PI / 180, -angolo);
            angolo = t1.h / 2;
            p2 = clFunctionsGen.geomPolar(P0, angle1 * PI / 180, t1.L + angolo);

            l2 = blk_Vyz.AddLine(pm1, p2);
            l2.PenStyle = VdConstPen.vdConstPenDashed;
            l2.LineTypeScale = linescale;

            // Same construction as for t1, using t2's height, length, angle and offset.
            angolo = t2.h / 2;
            if (dy2 < 0)
            {
                angolo -= dy2;
            }
            pm2 = clFunctionsGen.geomPolar(P0, angle2 * PI / 180, -angolo);
            angolo = t2.h / 2;
            p2 = clFunctionsGen.geomPolar(P0, angle2 * PI / 180, t2.L + angolo);
            l3 = blk_Vyz.AddLine(pm2, p2);
            l3.PenStyle = VdConstPen.vdConstPenDashed;
            l3.LineTypeScale = linescale;

            double[] pint = clFunctionsGen.geomInters(0, (double[])l2.StartPoint, (double[])l2.EndPoint, (double[])l3.StartPoint, (double[])l3.EndPoint);
            pint = new double[3];

            // blk1 and blk2 take their names from t1.blk2Dname and t2.blk2Dname. They receive the
            // outlines and hole circles and are later exploded into blk_Vyz.
            blk1 = VD.ActiveDocument.Blocks.Add(t1.blk2Dname, P0);
            blk2 = VD.ActiveDocument.Blocks.Add(t2.blk2Dname, P0);
            // The outline vertices from disegna_pl_trave_2D are copied into new polylines. Each
            // polyline is then rotated by its member's angle about P0.
            pl1 = blk1.AddPolyLine(disegna_pl_trave_2D(t1, 0, false, ref VD).VertexList);
            pl2 = blk2.AddPolyLine(disegna_pl_trave_2D(t2, 0, false, ref VD).VertexList);
            pl1.Rotate(P0, angle1 * PI / 180);
            pl2.Rotate(P0, angle2 * PI / 180);
            // Move translates by the vector from pint to pt, so only the distlong offset along the
            // member's angle matters here, not pint's coordinates.
            pt = clFunctionsGen.geomPolar(pint, angle1 * PI / 180, dy1);
            pl1.Move(pint, pt);
            pt = clFunctionsGen.geomPolar(pint, angle2 * PI / 180, dy2);
            pl2.Move(pint, pt);
            // The overlap polygon starts from the points where the two outlines cross. The loops
            // below then add every vertex of one outline that lies inside the other.
            pl3 = blk_Vyz.AddPolyLine(pl1.IntersectWith((vdFigure)pl2, 0));

            for (j = 0; j < pl1.GetNumVerticies(); j++)
            {
                pt = (double[])pl1.GetVertexAt((short)j);
                if (clFunctionsGen.func_Verifica_punto_interno_pl(pt, pl2, ref VD1))
                {
                    // Each new point goes in before the last vertex. Because of this, the
                    // collected order is not a boundary order, and ArrVertex_ordina sorts the list
                    // below.
                    pl3.InsertVertex(pl3.GetNumVerticies() - 1, pt);
                }
            }
            for (j = 0; j < pl2.GetNumVerticies(); j++)
            {
                pt = (double[])pl2.GetVertexAt((short)j);
                if (clFunctionsGen.func_Verifica_punto_interno_pl(pt, pl1, ref VD1))
                {
                    pl3.InsertVertex(pl3.GetNumVerticies() - 1, pt);
                }
            }
            pl3.Flag = VdConstPlineFlag.vdConstNormal | VdConstPlineFlag.vdConstClosed;
            // A toolbar toggle decides whether the overlap area is shown filled.
            if (but_VisAreaInters.Checked)
            {
                pl3.FillMode = VdConstFill.vdConstFillVisArea;
            }
            pl3.VertexList = ArrVertex_ordina((double[,])pl3.VertexList, true);
            // The centroid of the sorted overlap polygon is one of the possible hole positions.
            pt = func_calcola_baricentro_pl(pl3);
            if (pint == null)
            {
                pint = new double[] { pt[0], pt[1], pt[2] };
            }
            pt1[0] = pint[0];
            pt1[1] = pint[1];
            pt1[2] = pint[2];
            // posforo selects the hole position. "1" uses the overlap centroid. "2" adds dist_x
            // and dist_y to the default point, so (0,0) with dist_x 30 and dist_y -20 gives
            // (30,-20). Any other value keeps the default. These two parses have no try block, so
            // a bad value throws out of the method.
            p = unione.Parametri.Find(delegate (clParametro pp) { return pp.tag == "posforo"; });
            if (p != null)
            {
                if (p.value == "1")
                {
                    pt1[0] = pt[0];
                    pt1[1] = pt[1];
                    pt1[2] = pt[2];
                }
                if (p.value == "2")
                {
                    p = unione.Parametri.Find(delegate (clParametro pp) { return pp.tag == "dist_x"; });
                    angolo = 0;
                    if (p != null)
                    {
                        angolo = clFunctionsGen.func_converti_string_to_db(p.value);
                    }
                    pt1[0] = pt1[0] + angolo;
                    p = unione.Parametri.Find(delegate (clParametro pp) { return pp.tag == "dist_y"; });
                    angolo = 0;
                    if (p != null)
                    {
                        angolo = clFunctionsGen.func_converti_string_to_db(p.value);
                    }
                    pt1[1] = pt1[1] + angolo;
                }
                // pm keeps the chosen hole position and is where the hole circles are drawn. If
                // posforo is absent, pm stays at the zero-filled array from its declaration.
                pm = new double[] { pt1[0], pt1[1], pt1[2] };
            }
            // A hole outside the overlap only adds a message; drawing continues.
            if (clFunctionsGen.func_Verifica_punto_interno_pl(pt1, pl3, ref VD1) == false)
            {
                report.Add("Il foro delbullone si trova al di fuori dell'area di intersezione delle travi");
            }
            // dforo is a diameter, so each circle uses half of it as radius. A value below c.d
            // adds a warning but the circle is still drawn, for example dforo 10 with c.d 12.
            // Without dforo, no hole is drawn.
            p = unione.Parametri.Find(delegate (clParametro pp) { return pp.tag == "dforo"; });
            if (p != null)
            {
                layer_imposta(t1.layername);
                angolo = clFunctionsGen.func_converti_string_to_db(p.value);
                if (angolo < c.d)
                {
                    report.Add("diametro del foro inferiore al diametro del bullone");
                }

                blk1.AddCircle(pm, angolo / 2);
                blk2.AddCircle(pm, angolo / 2);
            }
            else
            {
                report.Add("Mancano i dati relativi al foro");
            }
            // The connector blocks are built before the top-view block c.blk2Dname_top is inserted
            // at pt1.
            disegna_blk_bullone_2D(ref c, true, ref VD);
            ins = blk_Vyz.InsertBlock(pt1, c.blk2Dname_top, 1, 1, 0);
            ins.Invalidate();
            // Hatching is drawn only when ParDis_hatchTravi is 1. The t1 hatch adds the washer
            // circle, sampled at 24 points, as a path with flag 16; the circle entity is erased
            // once its points are copied. The t2 hatch adds the overlap polygon as its flag-16
            // path. Each hatch angle follows its member's rotation.
            if (unione.ParDis_hatchTravi == 1)
            {
                layer_imposta(t1.layername);
                hatch = blk_Vyz.AddPolyHatch();
                hatch.AddPolyPath(0, pl1.VertexList);
                circ = blk_Vyz.AddCircle(pm, c.rondella.dext / 2);
                hatch.AddPolyPath(16, circ.GetSamplePoints(24, 1));
                circ.Erase();
                hatch.FillMode = VdConstFill.vdConstFillVisArea;
                hatch.hatchScale = 20;
                hatch.hatchAngle = angle1 * PI / 180;
                hatch.ShowBoundary = true;

                hatch = blk_Vyz.AddPolyHatch();
                hatch.AddPolyPath(0, pl2.VertexList);
                hatch.AddPolyPath(16, pl3.VertexList);
                hatch.FillMode = VdConstFill.vdConstFillVisArea;
                hatch.hatchScale = 20;
                hatch.hatchAngle = angle2 * PI / 180;
                hatch.ShowBoundary = true;
            }

            // blk1 and blk2 are inserted and exploded after the hole circles were added, so the
            // circles come into blk_Vyz with the outlines.
            ins = blk_Vyz.InsertBlock(P0, blk1.Name, 1, 1, 0);
            ins.Invalidate();
            ins.Explode(false);
            ins = blk_Vyz.InsertBlock(P0, blk2.Name, 1, 1, 0);
            ins.Invalidate();
            ins.Explode(false);

            pt = (double[])blk_Vyz.GetBoundingBox();
            blk_dett = VD.ActiveDocument.Blocks.Add("blk_dettaglio", P0);
            layer_imposta(t1.layername);
            string testoblk;
            // The t1 profile detail is placed with its bounding box's min x and min y at the
            // origin. Bounding boxes are read as min x, min y, max x, max y.
            testoblk = disegna_blk_trave_profilo_dettaglio(ref t1, t1.blkprofilo_quotato_name, true, true, false, true, 0.0, true, ref VD).Name;
            blkTemp = VD.ActiveDocument.Blocks.FindName(testoblk);
            pt = (double[])blkTemp.GetBoundingBox();
            double[] pIns = new double[] { -pt[0], -pt[1], 0 };
            ins = blk_dett.InsertBlock(pIns, blkTemp.Name, 1, 1, 0);
            ins.Invalidate();
            ins.Explode(false);

            testoblk = disegna_blk_trave_profilo_dettaglio(ref t2, t2.blkprofilo_quotato_name, true, true, false, true, 0.0, true, ref VD).Name;
            blkTemp = VD.ActiveDocument.Blocks.FindName(testoblk);
            // The t2 detail is stacked above t1's with a gap of distDis. For example, t1 box y
            // 10..210, distDis 50 and t2 min y 5 give pIns[1] = 200 + 50 - 5 = 245, so t2's bottom
            // sits at 250.
            pIns[1] = pt[3] - pt[1] + distDis - ((double[])blkTemp.GetBoundingBox())[1];
            pIns[2] = 0;
            ins = blk_dett.InsertBlock(pIns, blkTemp.Name, 1, 1, 0);
            ins.Invalidate();
            ins.Explode(false);

            layer_imposta("quote");
            layer_imposta(t1.layername);

            // pForo keeps the hole position, because pm is reused as a scratch point from here on.
            double[] pForo = pm;
            pt1 = (double[])pl1.GetVertexAt((short)0);
            pt2 = (double[])pl1.GetVertexAt((short)0);
            int nVertex = pl1.GetNumVerticies();
            // All y values of t1's outline vertices are collected and sorted ascending. These
            // become the edge points of t1's side view.
            double[] dblarr = new double[nVertex];
            for (j = 0; j < pl1.GetNumVerticies(); j++)
            {
                pm = (double[])pl1.GetVertexAt((short)j);
                if (pm[1] < pt1[1])
                {
                    pt1[1] = pm[1];
                }
                if (pm[1] > pt2[1])
                {
                    pt2[1] = pm[1];
                }
                dblarr[j] = pm[1];
            }
            Array.Sort(dblarr);
            // The side view of t1 spans x from Pin[1] - b/2 to Pin[1] + b/2; Pin[1] = 0 and b =
            // 100 give -50..50. Its left edge runs up through every sorted y and its right edge
            // back down, so a 4-vertex outline gives an 8-point closed polyline.
            pt1[0] = t1.Pin[1] - t1.b / 2;
            pt1[1] = dblarr[0];
            pt2[0] = pt1[0];
            pt2[1] = dblarr[1];

            blk_back = VD1.ActiveDocument.Blocks.Add(t1.blk2DFrontalename, P0);
            vdPolyline plsx = blk_back.AddPolyLine(new double[,] { { pt1[0], pt1[1], pt1[2] }, { pt2[0], pt2[1], pt2[2] } });
            for (j = 2; j < nVertex; j++)
            {
                pm = new double[] { pt1[0], dblarr[j], pt1[2] };
                plsx.AppendVertex(pm);
            }
            for (j = nVertex - 1; j > -1; j--)
            {
                pm = new double[] { pt1[0] + t1.b, dblarr[j], pt1[2] };
                plsx.AppendVertex(pm);
            }
            pt = new double[] { pt1[0] + t1.b, pt1[1], pt1[2] };
            pt2 = new double[] { pt2[0] + t1.b, pt2[1], pt2[2] };

            plsx.Flag = VdConstPlineFlag.vdConstNormal | VdConstPlineFlag.vdConstClosed;
            // Vertices 1 and 2 of the outline are compared by distance from the axis. If vertex 1
            // is farther, a solid band between their y values spans the side view. If it is
            // closer, a hidden line is drawn at vertex 1's y. If they are equal, nothing is drawn.
            pt1 = (double[])pl1.GetVertexAt((short)1);
            pt2 = (double[])pl1.GetVertexAt((short)2);
            nVertex = pl1.GetNumVerticies();
            if (Math.Abs(pt1[1]) > Math.Abs(pt2[1]))
            {
                pm = (double[])plsx.GetVertexAt((short)0);
                pt = new double[] { pm[0], pt1[1], pm[2] };
                pt2 = new double[] { pm[0], pt2[1], pm[2] };

                vdPolyline lsx = blk_back.AddPolyLine(new double[,] { { pt[0], pt[1], pt[2] } });
                lsx.AppendVertex(pt2);
                // Index nVertex is the first point of the right edge in plsx, so its x is the far
                // side. With 4 outline vertices, plsx has 8 points and index 4 starts the right
                // edge.
                pm = (double[])plsx.GetVertexAt((short)nVertex);
                pt = new double[] { pm[0], pt1[1], pm[2] };
                pt2 = new double[] { pm[0], pt2[1], pm[2] };
                lsx.AppendVertex(pt2);
                lsx.AppendVertex(pt);
                lsx.Flag = VdConstPlineFlag.vdConstNormal | VdConstPlineFlag.vdConstClosed;
                lsx.FillMode = VdConstFill.vdConstFillSolid;
            }
            if (Math.Abs(pt1[1]) < Math.Abs(pt2[1]))
            {
                pm = (double[])plsx.GetVertexAt((short)0);
                pt = new double[] { pm[0], pt1[1], pm[2] };
                pm = (double[])plsx.GetVertexAt((short)nVertex);
                pt2 = new double[] { pm[0], pt1[1], pm[2] };
                l1 = blk_back.AddLine(pt, pt2);
                l1.PenStyle = VdConstPen.vdConstPenHidden2;
                l1.LineTypeScale = linescale;
            }

            // The same band or hidden-line rule is applied to outline vertices 3 and 0. Here
            // signed y values are compared instead of absolute ones.
            pt1 = (double[])pl1.GetVertexAt((short)3);
            pt2 = (double[])pl1.GetVertexAt((short)0);
            nVertex = pl1.GetNumVerticies();
            if (pt1[1] > pt2[1])
            {
                pm = (double[])plsx.GetVertexAt((short)0);
                pt = new double[] { pm[0], pt1[1], pm[2] };
                pt2 = new double[] { pm[0], pt2[1], pm[2] };

                vdPolyline lsx = blk_back.AddPolyLine(new double[,] { { pt[0], pt[1], pt[2] } });
                lsx.AppendVertex(pt2);
                pm = (double[])plsx.GetVertexAt((short)nVertex);
                pt = new double[] { pm[0], pt1[1], pm[2] };
                pt2 = new double[] { pm[0], pt2[1], pm[2] };
                lsx.AppendVertex(pt2);
                lsx.AppendVertex(pt);
                lsx.Flag = VdConstPlineFlag.vdConstNormal | VdConstPlineFlag.vdConstClosed;
                lsx.FillMode = VdConstFill.vdConstFillSolid;
            }

            if (pt1[1] < pt2[1])
            {
                pm = (double[])plsx.GetVertexAt((short)0);
                pt = new double[] { pm[0], pt1[1], pm[2] };
                pm = (double[])plsx.GetVertexAt((short)nVertex);
                pt2 = new double[] { pm[0], pt1[1], pm[2] };
                l1 = blk_back.AddLine(pt, pt2);
                l1.PenStyle = VdConstPen.vdConstPenHidden2;
                l1.LineTypeScale = linescale;
            }
            ins = blk_Vxz.InsertBlock(P0, blk_back.Name, 1, 1, 0);
            ins.Invalidate();


            //blocco dati trave 2
            pt1 = (double[])pl2.GetVertexAt((short)0);
            pt2 = (double[])pl2.GetVertexAt((short)0);
            for (j = 0; j < pl2.GetNumVerticies(); j++)
            {
                pm = (double[])pl2.GetVertexAt((short)j);
                if (pm[1] < pt1[1])
                {
                    pt1[1] = pm[1];
                }
                if (pm[1] > pt2[1])
                {
                    pt2[1] = pm[1];
                }
            }
            pt1[0] = t2.Pin[1] - t2.b / 2;
            pt2[0] = pt1[0];
            pt = new double[] { pt1[0] + t2.b, pt1[1], pt1[2] };
            pm = new double[] { pt2[0] + t2.b, pt2[1], pt2[2] };

            blk_back = VD1.ActiveDocument.Blocks.Add(t2.blk2DFrontalename, P0);
            plsx = blk_back.AddPolyLine(new double[,] { { pt1[0], pt1[1], pt1[2] }, { pt2[0], pt2[1], pt2[2] } });
            plsx.AppendVertex(pm);
            plsx.AppendVertex(pt);

            plsx.Flag = VdConstPlineFlag.vdConstNormal | VdConstPlineFlag.vdConstClosed;


            ins = blk_Vxz.InsertBlock(P0, blk_back.Name, 1, 1, 0);
            ins.Invalidate();

            // The band and hidden-line rules used for t1 are repeated for t2 against this
            // rectangle.
            pt1 = (double[])pl2.GetVertexAt((short)1);
            pt2 = (double[])pl2.GetVertexAt((short)2);
            nVertex = pl2.GetNumVerticies();
            if (Math.Abs(pt1[1]) > Math.Abs(pt2[1]))
            {
                pm = (double[])plsx.GetVertexAt((short)0);
                pt = new double[] { pm[0], pt1[1], pm[2] };
                pt2 = new double[] { pm[0], pt2[1], pm[2] };

                vdPolyline lsx = blk_back.AddPolyLine(new double[,] { { pt[0], pt[1], pt[2] } });
                lsx.AppendVertex(pt2);
                // The last vertex index is taken from the 4-point rectangle plsx itself.
                pm = (double[])plsx.GetVertexAt((short)(plsx.GetNumVerticies() - 1));
                pt = new double[] { pm[0], pt1[1], pm[2] };
                pt2 = new double[] { pm[0], pt2[1], pm[2] };
                lsx.AppendVertex(pt2);
                lsx.AppendVertex(pt);
                lsx.Flag = VdConstPlineFlag.vdConstNormal | VdConstPlineFlag.vdConstClosed;
                lsx.FillMode = VdConstFill.vdConstFillSolid;
            }
            if (Math.Abs(pt1[1]) < Math.Abs(pt2[1]))
            {
                pm = (double[])plsx.GetVertexAt((short)0);
                pt = new double[] { pm[0], pt1[1], pm[2] };
                j = plsx.GetNumVerticies() - 1;
                pm = (double[])plsx.GetVertexAt((short)j);
                pt2 = new double[] { pm[0], pt1[1], pm[2] };
                l1 = blk_back.AddLine(pt, pt2);
                l1.PenStyle = VdConstPen.vdConstPenHidden2;
                l1.LineTypeScale = linescale;
            }

            pt1 = (double[])pl2.GetVertexAt((short)3);
            pt2 = (double[])pl2.GetVertexAt((short)0);
            nVertex = pl2.GetNumVerticies();
            if (pt1[1] > pt2[1])
            {
                pm = (double[])plsx.GetVertexAt((short)0);
                pt = new double[] { pm[0], pt1[1], pm[2] };
                pt2 = new double[] { pm[0], pt2[1], pm[2] };

                vdPolyline lsx = blk_back.AddPolyLine(new double[,] { { pt[0], pt[1], pt[2] } });
                lsx.AppendVertex(pt2);
                pm = (double[])plsx.GetVertexAt((short)(plsx.GetNumVerticies() - 1));
                pt = new double[] { pm[0], pt1[1], pm[2] };
                pt2 = new double[] { pm[0], pt2[1], pm[2] };
                lsx.AppendVertex(pt2);
                lsx.AppendVertex(pt);
                lsx.Flag = VdConstPlineFlag.vdConstNormal | VdConstPlineFlag.vdConstClosed;
                lsx.FillMode = VdConstFill.vdConstFillSolid;
            }

            if (pt1[1] < pt2[1])
            {
                pm = (double[])plsx.GetVertexAt((short)0);
                pt = new double[] { pm[0], pt1[1], pm[2] };
                j = plsx.GetNumVerticies() - 1;
                pm = (double[])plsx.GetVertexAt((short)j);
                pt2 = new double[] { pm[0], pt1[1], pm[2] };
                l1 = blk_back.AddLine(pt, pt2);
                l1.PenStyle = VdConstPen.vdConstPenHidden2;
                l1.LineTypeScale = linescale;
            }
            layer_imposta(c.layername);
            // The connector head sits on the outer face, which is the larger of Pin[1] + b/2 for
            // the two members, plus the washer thickness if a washer exists. For example, 50
            // versus 60 with H 3 gives 63.
            angolo = t1.Pin[1] + t1.b / 2;
            if ((t2.Pin[1] + t2.b / 2) > (t1.Pin[1] + t1.b / 2))
            {
                angolo = t2.Pin[1] + t2.b / 2;
            }
            if (c.rondella.esiste == 1)
            {
                angolo = angolo + c.rondella.H;
            }
            pt = new double[] { angolo, pForo[1], pForo[2] };
            ins = blk_Vxz.InsertBlock(pt, c.blk2Dname, 1, 1, PI);
            ins.Invalidate();
            if (c.rondella.esiste == 1)
            {
                // The washer rectangle is H wide and dext tall. It is shifted so it ends at the
                // head point and is centred on the hole's y.
                rect = blk_Vxz.AddRect(pt, c.rondella.H, c.rondella.dext);
                rect.Move(pt, new double[] { pt[0] - c.rondella.H, pt[1] - c.rondella.dext / 2, pt[2] });
            }
            // rondella.esiste acts as a 0/1 multiplier here. The free length is c.L minus one
            // washer and both widths, and it must exceed 0.75·d to draw a nut. For example, L 240,
            // H 3, widths 100 and 100, d 12 give 37 > 9.
            angolo = c.L - c.rondella.esiste * c.rondella.H;
            angolo = angolo - t1.b - t2.b;
            if (angolo > 0.75 * c.d)
            {
                pint = new double[] { pt[0], pt[1], pt[2] };
                // The nut side lies past both member widths and two washer thicknesses from the
                // head point.
                pint[0] = pint[0] - t1.b - t2.b - (2 * c.rondella.H * c.rondella.esiste);
                if (c.rondella.esiste == 1)
                {
                    rect = blk_Vxz.AddRect(pint, c.rondella.H, c.rondella.dext);
                    rect.Move(pint, clFunctionsGen.geomPolar(pint, -PI / 2, c.rondella.dext / 2));
                }
                try
                {
                    // The nut library block is scaled by c.d and rotated by PI / 2. Any failure
                    // inserting it is swallowed, so the sheet is still produced.
                    ins = blk_Vxz.InsertBlock(pint, libblk_dado_std_d1_name, c.d, c.d, PI / 2);
                    ins.Invalidate();
                    ins.LayerName = c.layername;
                }
                catch
                { }
            }
            else
            {
                report.Add("lunghezza bullone insufficiente per chiusura con dado");
            }
            layer_imposta("linee_costruzione");
            // The dashed axis runs from barra_filettata_dL() beyond the head to c.L + d/2 back
            // from it.
            pint = new double[] { pt[0] + c.barra_filettata_dL(), pt[1], pt[2] };
            pm = new double[] { pt[0] - c.L - (0.5 * c.d), pt[1], pt[2] };

            l1 = blk_Vxz.AddLine(pint, pm);
            l1.PenStyle = VdConstPen.vdConstPenDashed;
            l1.LineTypeScale = linescale;

            layer_imposta("quote");

            double[] pt_box;
            pt_box = (double[])blk_Vyz.GetBoundingBox();
            // The plan view is shifted so its min x lands at 0, while its y is kept.
            pt = new double[] { -pt_box[0], 0, 0 };
            ins = VD1.ActiveDocument.Entities.InsertBlock(pt, blk_Vyz.Name, 1, 1, 0);
            ins.Invalidate();
            ins.Explode(false);
            pm = new double[] { pt_box[2], pt_box[2], 0 };

            double[] pt_box2 = (double[])blk_Vxz.GetBoundingBox();
            // The side view starts distDis to the right of the plan view's max x. The terms
            // multiplied by 0 add nothing.
            angolo = 0 * pt[0] + pt_box[2] - 0 * pt_box[0] + distDis;
            pIns[0] = angolo;
            pIns[1] = 0;
            pIns[2] = 0;
            ins = VD1.ActiveDocument.Entities.InsertBlock(pIns, blk_Vxz.Name, 1, 1, 0);
            ins.Invalidate();
            ins.Explode(false);

            // pIns now points distDis past the right side of the side view, where the image goes.
            pIns[0] = pIns[0] + pt_box2[2] - pt_box2[0] + distDis;
            pIns[1] = 0;

            string sTempDirFile;
            // The bitmap is saved from VD2 to the same file in the startup folder on every call.
            // It is then added to VD at pIns with 500 as the passed size.
            sTempDirFile = Application.StartupPath + "\\3D.bmp";
            VD2.ActiveDocument.SaveAs(sTempDirFile, VdConstFileVer.vdConstlnvBMP4000houtline2000);
            VD.ActiveDocument.Entities.AddImage(sTempDirFile, pIns, 500);

            pIns[0] = 0;
            // The detail block goes at x 0, distDis above the taller of the plan and side views.
            angolo = Math.Max(pt_box[3], pt_box2[3]) + distDis;
            pIns[1] = angolo;
            ins = VD1.ActiveDocument.Entities.InsertBlock(pIns, blk_dett.Name, 1, 1, 0);
            ins.Invalidate();
            ins.Explode(false);
            pt_box = (double[])blk_dett.GetBoundingBox();

            pt[0] = pIns[0] + pt_box[2] - pt_box[0] + distDis;
            pt[1] = pIns[1];
            // These two assignments replace the values just set, so the table is positioned from
            // the detail block's own max corner.
            pt[0] = pt_box[2];
            pt[1] = pt_box[3];


            testoblk = disegna_tabella_connettori(ref unione, 90, ref VD).Name;
            blk_quota = VD.ActiveDocument.Blocks.FindName(testoblk);
            if (blk_quota != null)
            {
                pt_box = (double[])blk_quota.GetBoundingBox();
                // The table's min corner is placed distDis beyond that corner in both x and y. The
                // table is only inserted if disegna_tabella_connettori produced a findable block.
                pt[0] = pt[0] - pt_box[0] + distDis;
                pt[1] = pt[1] - pt_box[1] + distDis;
                ins = VD1.ActiveDocument.Entities.InsertBlock(pt, blk_quota.Name, 1, 1, 0);
                ins.Invalidate();
                ins.Explode(false);
            }


            // explode2D is reset to 0 after drawing. The view zooms to extents unless the toolbar
            // option tsbNoZoom2D_U is checked.
            unione.explode2D = 0;
            if (tsbNoZoom2D_U.Checked != true)
            {
                VD1.CommandAction.Zoom("E", "", "");
            }

        }

    }
}
