/*
 * Builds the vector-drawing blocks for a plate and the block that shows it with its welds. The
 * first method clears and re-creates four blocks named on the plate: front, dimensioned front,
 * side and 3D. It draws the outline from the plate's vertices, or from a b × h rectangle when none
 * are given, and can add a pin with a rounded edge, holes, weld inserts and dimensions driven by
 * tokens in quotature_desc. The second method reuses the front block, building it first through
 * the first method if it is absent, and explodes weld-bead and annotation blocks into a new block.
 * Those come from the last two methods, whose temporary blocks are erased after insertion.
 */
using System;
using System.Windows.Forms;

namespace ixraVel
{
	/// <summary>
	/// Contiene funzioni per disegnare piastre e tubolari
	/// </summary>
	partial class clFunctionDisegna
	{
        /// <summary>
        /// disegna dentro la piastra chiamante fori, saldature, perno...
        /// e crea il blocco del disegno relativo
        /// </summary>
        /// <param name="piastra"></param>
        /// <param name="VD">drawing</param>
        public static void disegna_piastra_blk(clPiastra piastra, ref AxVDProLib5.AxVDPro VD)
        {
            // connettore, forat and foro are not read anywhere below; the loops use their own
            // iteration variables.
            clConnettore connettore = new clConnettore();
            clForatura forat = new clForatura();
            clForo foro = new clForo();

            VDProLib5.vdBlock blk2Dfront;
            VDProLib5.vdBlock blk2Dfront_quot;
            VDProLib5.vdBlock blk2Dlat;
            VDProLib5.vdBlock blk3D;
            VDProLib5.vdInsert ins1;

            VDProLib5.vdPolyline polilineaPiaF, polilineaPiaF_quota;
            VDProLib5.vdPolyface polilinea;
            VDProLib5.vdPolyline polilineaAssi;
            VDProLib5.vdPolyhatch Ph;

            VDProLib5.vdCircle circleNC;

            double[] p, p0, p1;
            string ss;

            double[] pt;
            double d1;
            clSaldatura saldatura;

            // pt stays at (0,0,0) throughout, so every weld insert and the side-view rectangle sit
            // at the block origin.
            pt = new double[3];
            p = new double[3];
            d1 = 0;

            // Makes the plate's layer current while drawing; the last statement sets layer "0"
            // back.
            layer_imposta(piastra.layername, ref VD);

            //
            // tolgo eventuali vecchi blk
            //
            blk3D = VD.ActiveDocument.Blocks.FindName(piastra.blk3D);

            // Old blocks with the plate's names are dropped so that the Blocks.Add calls below
            // start from empty blocks instead of adding to stale content.
            if (blk3D != null)
            {
                blk3D.Erase();
            }
            VD.ActiveDocument.Blocks.RemoveItem(VD.ActiveDocument.Blocks.FindName(piastra.blk3D));

            blk2Dfront = VD.ActiveDocument.Blocks.FindName(piastra.blk2D_name_front);
            if (blk2Dfront != null)
            {
                VD.ActiveDocument.Blocks.RemoveItem(blk2Dfront);
            }
            blk2Dfront_quot = VD.ActiveDocument.Blocks.FindName(piastra.blk2D_name_front_quotata);
            if (blk2Dfront_quot != null)
            {
                VD.ActiveDocument.Blocks.RemoveItem(blk2Dfront_quot);
            }
            blk2Dlat = VD.ActiveDocument.Blocks.FindName(piastra.blk2D_name_lat);
            if (blk2Dlat != null)
            {
                VD.ActiveDocument.Blocks.RemoveItem(blk2Dlat);
            }
                        
            //
            // blocco lavorazioni del lato posteriore
            blk2Dfront = VD.ActiveDocument.Blocks.Add(piastra.blk2D_name_front, new double[] { 0, 0, 0 });
            blk2Dfront_quot = VD.ActiveDocument.Blocks.Add(piastra.blk2D_name_front_quotata, new double[] { 0, 0, 0 });
            // blocco lavorazioni del lato laterale
            blk2Dlat = VD.ActiveDocument.Blocks.Add(piastra.blk2D_name_lat, new double[] { 0, 0, 0 });
            // blocco 3D
            blk3D = VD.ActiveDocument.Blocks.Add(piastra.blk3D, new double[] { 0, 0, 0 });


            // quotature_desc is a '|'-separated token list: for example "|DimS-Std|DistQ-30|QP-"
            // splits into "", "DimS-Std", "DistQ-30" and "QP-". Because each Contains test below
            // looks for a leading '|', a token is only recognised when a '|' comes before it.
            string[] quotature_desc = piastra.quotature_desc.Split('|');
            
            //
            // vertici possono essere vuoti se li carico dopo la chiamata del form clPiastra
            // dalle parti di ovunque ci sia un OrditurePerPiastra() presente per esempio in wf_piastra_multi.cs
            //
            if (piastra.disegna_da_vertici == 0)
            {
                // When the plate is not drawn from its vertices, a single zero vertex is left.
                // That gives the polyline below zero area, which triggers the b × h rectangle.
                piastra.VertexList = new double[1, 3];
            }
            //
            // disegna quote stile impostato o
            // quebelle comunque impostate come quotature_desc su piastra
            //
            VDProLib5.vdDimstyle dimstyle;
            // Style 0 is the fallback, used when there is no "DimS-" token or when FindName
            // returns null for the named style.
            dimstyle = VD.ActiveDocument.DimStyles[0];
            if (piastra.quotature_desc.Contains("|DimS-")) {
                for (int i = 0; i < quotature_desc.Length; i++) {
                    if (quotature_desc[i].StartsWith("DimS-")) {
                        // Only the text between the first and second '-' is used as the style
                        // name, so a name that contains '-' is cut at its first dash.
                        string[] ss2 = quotature_desc[i].Split('-');
                        if (ss2.Length < 2)
                            break;
                        ss = ss2[1];
                        dimstyle = VD.ActiveDocument.DimStyles.FindName(ss);
                        break;
                    }
                }
            }
            if (dimstyle == null)
                dimstyle = VD.ActiveDocument.DimStyles[0];

            //
            // distanza quote corrente per piastra:
            // " Dist-" cerca la stringa nel percorso
            //
            double distanza_quote = 50;
            // "DistQ-30" gives a dimension offset of 30; a missing token keeps 50, and a value of
            // zero or less is also reset to 50.
            if (piastra.quotature_desc.Contains("|DistQ-")) {
                for (int i = 0; i < quotature_desc.Length; i++) {
                    if (quotature_desc[i].StartsWith("DistQ-")) {
                        string[] ss2 = quotature_desc[i].Split('-');
                        if (ss2.Length < 2)
                            break;
                        ss = ss2[1];
                        distanza_quote = clFunctionsGen.func_converti_string_to_db(ss);
                        break;
                    }
                }
                if (distanza_quote <= 0)
                    distanza_quote = 50;
            }
                        	
            //
            // disegna vista di fronte da vertici piastra
            //
            polilineaAssi = blk3D.AddPolyLine(piastra.VertexList);
            // Zero area means no usable outline. Starting from the single (0,0) vertex and p =
            // (0,0,0), the appends trace (b,0), (b,h), (0,h) and (0,0), and that rectangle is
            // written back to the plate as its vertex list.
            if (polilineaAssi.Area==0) {
                p[0]=piastra.b;
                polilineaAssi.AppendVertex(p);
                p[1]=piastra.h;
                polilineaAssi.AppendVertex(p);                
                p[0]=0;
                polilineaAssi.AppendVertex(p);
                p[1]=0;
                polilineaAssi.AppendVertex(p);
                piastra.VertexList = (double[,])polilineaAssi.VertexList;
            }
            //
            // disegna perno se conficurato:
            //
            double[,] VDvertexlist = piastra.VertexList;
            // centroPerno starts at (0,0), and bulgeList starts empty, in case the pin branch
            // below does not run.
            double[] centroPerno;
            centroPerno=new double[2];
            double[] bulgeList;
            bulgeList = new double[0];

            double[] vertP0 = null, vertP1 = null;

            // perno
            if ((piastra.perno_d0 > 0) && (piastra.perno_lato < VDvertexlist.GetLength(0)))
            {  //punto perno ambed e D
                //recup vertici lato
                p0 = (double[])polilineaAssi.GetVertexAt((short)piastra.perno_lato);
                if (piastra.perno_lato == piastra.VertexList.GetLength(0) - 1)
                {
                    p1 = (double[])polilineaAssi.GetVertexAt((short)0);
                }
                else
                {
                    p1 = (double[])polilineaAssi.GetVertexAt((short)(piastra.perno_lato + 1));
                }

                // 2D copies of the side's end points are kept so that the pin dimensions further
                // down can measure from the same side.
                vertP0 = new double[2];
                vertP0[0] = p0[0];
                vertP0[1] = p0[1];
                vertP1 = new double[2];
                vertP1[0] = p1[0];
                vertP1[1] = p1[1];

                // angolo retta
                double angolo = clFunctionsGen.geomAngle(p0, p1);

                // trovo centro del lato
                double[] midPoint = clFunctionsGen.geomMidPoint(p0, p1);

                // arrotondamento: centro sulla normale rispetto al centro lato
                // 
                double dx0 = piastra.perno_dist + 0 * (piastra.perno_d0 / 2);
                // finitura estena
                double dmin = piastra.perno_dist_min + piastra.perno_d0 / 2;
                
                // Without rounding, the pin centre is pushed at least dmin from the side so that
                // the hole keeps its minimum edge distance.
                if (piastra.perno_rounded == 0 )
                {
                    if (piastra.perno_dist < dmin)
                        piastra.perno_dist = dmin;
                }

                double[] p_tmp;
                // The centre lies perno_dist from the middle of the side, along angolo - PI/2,
                // which is at right angles to the side's direction.
                centroPerno = clFunctionsGen.geomPolar(midPoint, angolo-PI/2, piastra.perno_dist);
                // distranza centroPerno <-> lato 1F
                double dy = clFunctionsGen.geomDistance(centroPerno, p1);
                // Acos(dx0/dy) is the angle at the centre between the line to p1 and the normal
                // back to the side, and Acos(dmin/dy) is the angle between that line and the
                // tangent point. For example, dx0 = 30 and dy = 50 give Acos(0.6) ≈ 0.93 rad. Both
                // ratios must be at most 1, or Acos returns NaN.
                double alfa = System.Math.Acos(dx0 / dy);
                alfa = alfa + System.Math.Acos(dmin / dy); // ok
                // punto p1
                p_tmp = clFunctionsGen.geomPolar(centroPerno, angolo + (PI / 2) - alfa, dmin);

                // distranza centroPerno <-> lato 1F
                double dy0 = clFunctionsGen.geomDistance(centroPerno, p0);
                double alfa0 = System.Math.Acos(dx0 / dy0) + System.Math.Acos(dmin / dy0);
                // punto p1
                double[] p_tmp0 = clFunctionsGen.geomPolar(centroPerno, angolo + (PI / 2) + alfa0, dmin);

                // Only the rounded variant adds the two tangent points to the outline, between the
                // side's end vertices; without rounding the outline keeps its straight side.
                if (piastra.perno_rounded != 0)
                {
                    // inserisco nuovi vertici
                    polilineaAssi.InsertVertex(piastra.perno_lato, p_tmp0);
                    polilineaAssi.InsertVertex(piastra.perno_lato + 1, p_tmp);
                }

                // The vertex list is read back after the insertions, and one bulge slot is made
                // per vertex; all slots start at 0, which means straight segments.
                VDvertexlist = (double[,])polilineaAssi.VertexList;
                bulgeList = new double[VDvertexlist.GetLength(0)];

                double l = clFunctionsGen.geomDistance(p_tmp0, p_tmp); // lunghezza arco
                
                // bulge
                d1 = clFunctionsGen.geomAngle(centroPerno, p_tmp0);
                // Both angles are taken into 0..2PI; for example, -PI/2 becomes 3PI/2.
                if (d1 < 0) {
                    d1 = (2 * PI) + d1;
                }
                double d2 = clFunctionsGen.geomAngle(centroPerno, p_tmp);                
                if (d2 < 0) {
                    d2 = (2 * PI) + d2;
                }
                // Both angles were first brought into 0..2PI. The sweep runs anticlockwise from
                // p_tmp0 to p_tmp, brought into 0..2PI again when the arc crosses the 0 angle.
                d1 = d2 - d1;
                if (d1 < 0) {
                    d1 = (2 * PI) + d1;
                }

                
                // A polyline bulge is the tangent of a quarter of the arc's sweep: a sweep of PI
                // gives tan(PI/4) = 1, a half circle, and a sweep of PI/2 gives about 0.414.
                double ptmp = System.Math.Tan(d1 / 4);
                // inserisco bulge
                if (piastra.perno_lato + 1 < bulgeList.Length)
                    bulgeList[piastra.perno_lato + 1] = ptmp;
            }

            // poli pendenza
            polilineaAssi.Flag = VDProLib5.VdConstPlineFlag.vdPolyClosed; 
            // The bulges are applied only for a rounded pin, although the list is built whenever
            // the pin branch runs.
            if (piastra.perno_rounded !=0)
                polilineaAssi.BulgeList = bulgeList;
            polilineaAssi.Thickness = piastra.s;
            // Repeating vertex 0 at the end closes the outline explicitly. The helper polyline is
            // then erased: its vertex and bulge data have already been copied into VDvertexlist
            // and bulgeList for the blocks below.
            polilineaAssi.AppendVertex(polilineaAssi.GetVertexAt(0));
            polilineaAssi.LayerName = piastra.layername;
            polilineaAssi.Erase();
            //
            // polilinea FIGURA piastra (fian posteriore)
            // ogni blocco ha la sua figura
            //
            polilineaPiaF = blk2Dfront.AddPolyLine(VDvertexlist);
            if (piastra.perno_rounded !=0)
                polilineaPiaF.BulgeList = bulgeList;
            polilineaPiaF.Flag = VDProLib5.VdConstPlineFlag.vdPolyClosed; 
            polilineaPiaF.LayerName = piastra.layername;
            polilineaPiaF.AppendVertex(polilineaPiaF.GetVertexAt(0));

            polilineaPiaF_quota = blk2Dfront_quot.AddPolyLine(VDvertexlist);
            if (piastra.perno_rounded != 0)
                polilineaPiaF_quota.BulgeList = bulgeList;
            polilineaPiaF_quota.Flag = VDProLib5.VdConstPlineFlag.vdPolyClosed;
            polilineaPiaF_quota.LayerName = piastra.layername;
            polilineaPiaF_quota.AppendVertex(polilineaPiaF_quota.GetVertexAt(0));
            // hatch
            Ph = blk3D.AddPolyHatch();
            Ph.AddPolyPath(0, polilineaPiaF.VertexList);
            Ph.LayerName = piastra.layername;
            Ph.Thickness = piastra.s;

            //
            // angolo retta
            //
            p0 = (double[])polilineaPiaF_quota.GetVertexAt((short)0);
            p1 = (double[])polilineaPiaF_quota.GetVertexAt((short)1);
            
            double angr = clFunctionsGen.geomAngle(p0, p1);

            int num = polilineaPiaF_quota.GetNumVerticies() - 1;
            p0 = (double[])polilineaPiaF_quota.GetVertexAt((short)num);
            p1 = (double[])polilineaPiaF_quota.GetVertexAt((short)(num-1));
            double angre = clFunctionsGen.geomAngle(p0, p1);
            
            double d;

            //
            // forature
            //
            foreach (clForatura fora in piastra.Forature) {
                // numero_fori is recounted from zero on every call, counting only the holes that
                // pass the checks below.
                fora.numero_fori = 0;
                int nquot = 0;
                int jquot = -1;
                // jquot >= 0 means "|QF-" is present; together with nquot == 0 it limits the
                // diameter dimension to the first counted hole of each drilling group.
                if (piastra.quotature_desc.Contains("|QF-")) {
                    jquot=0;                                
                }
                    
                foreach (clForo fo in fora.Fori) {
                    // lordo foro per distanza
                    // da aumentare per ogni componente
                    d = fo.d - 0 * fora.gioco;
                    p = new double[3];
                    p[0] = fo.Pin[0];
                    p[1] = fo.Pin[1];

                    // The hole is first drawn in the 3D block to test it. Only holes whose centre
                    // is inside the outline and whose circle does not meet the outline are counted
                    // and copied to the 2D blocks.
                    circleNC = blk3D.AddCircle(p, d / 2);

                    if (clFunctionsGen.func_Verifica_punto_interno_pl(p, polilineaPiaF_quota, ref VD) == true)
                    {
                        VDProLib5.vdFigure fig = VD.Utility.IntersectWith((VDProLib5.vdFigure)circleNC, (VDProLib5.vdFigure)polilineaPiaF_quota, VDProLib5.VdConstInters.vdNotExtend, 0);
                        if (fig == null)
                        {
                            fora.numero_fori++;
                            // d1 is filled from the fourth value of the distance routine, but it
                            // only feeds the String.Concat line whose result is not stored.
                            d1 = clFunctionsGen.geom_distanza_Pto_pl(p, piastra.VertexList, d, 0)[3];

                            if (piastra.disegna_fori == 1)
                            {
                                // With disegna_fori == 1, a 16-point approximation of the hole
                                // becomes an inner path of the hatch, so the hole shows as an
                                // opening in the 3D face.
                                Ph.AddPolyPath(16, circleNC.GetSamplePoints(16, 0));
                            }
                            circleNC.Erase();
                            if (piastra.disegna_fori > 0)
                            {
                                circleNC.LayerName = piastra.layername;

                                circleNC = blk2Dfront.AddCircle(p, d / 2);
                            }

                            if (piastra.disegna_fori > 0)
                            {
                                circleNC = blk2Dfront_quot.AddCircle(p, d / 2);
                                circleNC.LayerName = piastra.layername;
                                if (nquot == 0 && jquot >= 0)
                                {                                    
                                    // The two end points lie at PI/4 and 5PI/4 from the centre,
                                    // which are opposite ends of one diameter, so the dimension
                                    // spans the full hole.
                                    double[] punto_end1 = clFunctionsGen.geomPolar(p, PI / 4, fo.d / 2);
                                    double[] punto_end2 = clFunctionsGen.geomPolar(p, 5 * PI / 4, fo.d / 2);

                                    VDProLib5.vdDimension dimension1 = blk2Dfront_quot.AddDimDiameter(punto_end2, punto_end1);
                                    dimension1.LayerName = Layer_quote;
                                    dimension1.StyleName = dimstyle.StyleName;
                                }
                            }
                            
                            String.Concat("dist Circ piastra = ", d1);
                            nquot++;
                        }
                    }
                }
            }

            //
            // perno
            //
            if (piastra.perno_d0 > 0)
            {
                //punto perno ambed e D                
                // disegna perno anche su blocco con 3D
                circleNC = blk3D.AddCircle(centroPerno, piastra.perno_d0/2);
                circleNC.LayerName = piastra.layername;

                // As with the holes, disegna_fori == 1 turns the pin into a hatch hole and removes
                // its 3D circle.
                if (piastra.disegna_fori == 1)
                {
                    Ph.AddPolyPath(16, circleNC.GetSamplePoints(16, 0));
                    circleNC.Erase();
                }

                // perno basso
                circleNC = blk2Dfront.AddCircle(centroPerno, piastra.perno_d0 / 2);
                circleNC.LayerName = piastra.layername;

                circleNC = blk2Dfront_quot.AddCircle(centroPerno, piastra.perno_d0 / 2);
                circleNC.LayerName = piastra.layername;

                p = clFunctionsGen.geomPolar(centroPerno, PI / 4, piastra.perno_d0 / 2);
                // The diameter dimension for the pin goes into the 3D block, with text height
                // taken from the chosen dimension style.
                disegna_quota_diametro(ref blk3D, centroPerno, piastra.perno_d0, 0, 5*PI/5, PI, dimstyle.TextHeight);

                if (vertP0 != null && vertP1!= null) {
                    double dd;
                    double ang,ang1;
                    
                    // A point 100 units away along the normal from the centre, intersected with
                    // the side's line, gives the foot of the perpendicular. Two dimensions are
                    // then drawn: centre to foot, which is the pin's offset from the side, and
                    // side start to foot, which is its position along the side.
                    ang = clFunctionsGen.geomAngle(vertP0, vertP1);
                    ang1 = ang + PI / 2;
                    p = clFunctionsGen.geomPolar(centroPerno, ang1, 100);
                    p = clFunctionsGen.geomInters(0, vertP0, vertP1, centroPerno, p);
                
                    VDProLib5.vdDimension dimension1;  
                    if (p != null) {
                        // Both dimension lines are offset by twice the pin diameter, so they clear
                        // the pin circle.
                        dd = 2 * piastra.perno_d0;
                        dimension1 = blk2Dfront_quot.AddDimAligned(centroPerno, p, clFunctionsGen.geomPolar(centroPerno, ang, dd));
                        dimension1.LayerName = Layer_quote;
                        dimension1.StyleName = dimstyle.StyleName;

                        dimension1 = blk2Dfront_quot.AddDimAligned(vertP0, p, clFunctionsGen.geomPolar(p, ang + PI / 2, dd));
                        dimension1.LayerName = Layer_quote; 
                        dimension1.StyleName = dimstyle.StyleName;
                    }
                            
                    p = clFunctionsGen.geomPolar(centroPerno, PI / 4, piastra.perno_d0 / 2);
                } else {
                    // A new array leaves p[1] at 0, so this dimension measures the pin centre's
                    // height above the x axis; the next one, with p[0] at 0, measures its distance
                    // from the y axis. The text is placed 20 units away.
                    p = new double[2];
                    p[0] = centroPerno[0];
                    double[] p2 = new double[2];
                    p2[0] = p[0] + 20;
                    p2[1] = p[1];

                    VDProLib5.vdDimension dimension1 = blk2Dfront_quot.AddDimAligned(centroPerno, p, p2);
                    dimension1.LayerName = Layer_quote;
                    dimension1.StyleName = dimstyle.StyleName;

                    p = new double[2];
                    p[1] = centroPerno[1];
                    p2 = new double[2];
                    p2[0] = p[0];
                    p2[1] = p[1] + 20;

                    dimension1 = blk2Dfront_quot.AddDimAligned(centroPerno, p, p2);
                    dimension1.LayerName = Layer_quote;
                    dimension1.StyleName = dimstyle.StyleName;
                }
            }

            //
            // saldature 2D
            //
            if (piastra.disegna_saldatura_2D == true )
            {
                // Each weld first builds its 2D block through disegna_saldatura, and that block is
                // then inserted at the origin of the front block. The empty catch means a weld
                // whose block cannot be inserted is skipped without stopping the loop.
                for (int i = 0; i < piastra.Saldature.Count; i++) {
                    saldatura = piastra.Saldature[i];
                    disegna_saldatura(ref saldatura, false, false,false,true,false,true, ref VD, ref VD);

                    try
                    {
                        double[] puntini;
                        puntini = (double[])blk2Dfront.GetBoundingBox();
                        // puntini, the bounding box, is read but not used.
                        ins1 = blk2Dfront.InsertBlock(pt, saldatura.blkname_2D, 1, 1, 0);
                        ins1.Invalidate();

                    }
                    catch
                    {}
                }
            }

            //
            // saldature 3D
            //
            if (piastra.disegna_saldatura_3D == true)
            {
                for (int i = 0; i < piastra.Saldature.Count; i++)
                {
                    saldatura = piastra.Saldature[i];
                    disegna_saldatura(ref saldatura, false, false, false, false, true, true, ref VD, ref VD);

                    try
                    {
                        // 3D weld blocks are placed at the origin and then moved by the weld's own
                        // matrix, when one is set.
                        ins1 = blk3D.InsertBlock(pt, saldatura.blkname_3D, 1, 1, 0);
                        if (saldatura.MatrX != null)
                        {
                            ins1.Transformby(saldatura.MatrX);
                        }
                                             
                        ins1.Invalidate();

                    }
                    catch
                    { }
                }
            }

            VDProLib5.vdRect rettangolo1;
            // Side view: a rectangle of plate thickness s by height h. For each vertex whose y
            // lies strictly between 0 and h, a horizontal line is drawn across the thickness; for
            // example, h = 200 and a vertex at y = 120 give a line from (0,120) to (s,120).
            rettangolo1 = blk2Dlat.AddRect(pt, piastra.s, piastra.h);
            // p0 and p1 are the vertex arrays from the angle calculation above, reused as scratch
            // points.
            p0[0] = 0;
            p1[0] = piastra.s;
            for (int i = 0; i < piastra.VertexList.GetLength(0); i++)
            {
                p0[1] = piastra.VertexList[i, 1];
                if (p0[1] > piastra.h)
                {
                    rettangolo1.Height = piastra.h;
                }
                if (p0[1] > 0 && p0[1]<piastra.h)
                {
                    p1[1] = p0[1] ;
                    blk2Dlat. AddLine(
                        p0,
                        p1);
                }
            }

            
            // quote piastra
            if (piastra.quotature_desc.Contains("|QP-")) {
                // j chooses which side of each edge the dimension line goes: +1 puts it at +PI/2
                // from the edge direction, and "|QP-A" flips it to -PI/2.
                int j = 1;

                if (piastra.quotature_desc.Contains("|QP-A")) {
                    j = -1;
                }
                int npolivert = polilineaPiaF.GetNumVerticies();
                VDProLib5.vdDimension dimensione;
                double[] D1 = (double[])polilineaPiaF.GetVertexAt(0);  ;
                double[] D2;
                for (int i = 0; i < npolivert; i++) {
                    D2 = (double[])polilineaPiaF.GetVertexAt(i);
                    // At i == 0 the edge runs from the last vertex to the first. Because the
                    // outline ends with a copy of vertex 0, that edge has length 0 and is skipped
                    // by the check below.
                    if (i == 0) {
                        D1 = (double[])polilineaPiaF.GetVertexAt(npolivert - 1);
                        D2 = (double[])polilineaPiaF.GetVertexAt(0);
                    }
                    // se stessi 2 vertici!!!
                    d1 = clFunctionsGen.geomDistance(D1, D2);
                    // Edges shorter than 10 units are not dimensioned. D1 still moves to the
                    // current vertex so that the next edge starts in the right place.
                    if (d1 < 10) {
                        D1 = (double[])polilineaPiaF.GetVertexAt(i);
                        continue;
                    }
                    
                    d1 = clFunctionsGen.geomAngle(D1, D2) + j * PI / 2;
                    // D2 is reused as the dimension line position: a point distanza_quote from the
                    // edge start, at right angles to the edge.
                    D2 = clFunctionsGen.geomPolar(D1, d1, distanza_quote);
                    // Outline dimensions go into the 3D block, not into the dimensioned front
                    // block.
                    dimensione = blk3D.AddDimAligned(D1, (double[])polilineaPiaF.GetVertexAt(i), D2);
                    
                    dimensione.LayerName = Layer_quote;
                    dimensione.StyleName = dimstyle.StyleName;
                    D1 = (double[])polilineaPiaF.GetVertexAt(i);
                }
            }


            // quote angoli botto n numero>2
            if (piastra.quotature_desc.Contains("|QA-") && polilineaPiaF.GetNumVerticies() >2) {
                double[] p_prec,p_now, p_next;
                
                double[] v_mid;
                VDProLib5.vdDimension dimensione;
                int npolivert = polilineaPiaF.GetNumVerticies();

                // The loop starts at 1, so the angle at vertex 0 is reached only through the
                // closing copy of vertex 0 at the end. For that last vertex, p_next wraps to
                // vertex 0.
                for (int i = 1; i < npolivert; i++) {
                    p_prec = (double[])polilineaPiaF.GetVertexAt(i - 1);
                    p_now = (double[])polilineaPiaF.GetVertexAt(i);
                    p_next = (double[])polilineaPiaF.GetVertexAt(0);
                    if (i < npolivert - 1) {
                        p_next = (double[])polilineaPiaF.GetVertexAt(i + 1);
                    }
                    d1 = clFunctionsGen.geomDistance(p_prec, p_now);
                    // se stessi 2 vertici!!!
                    if (d1 < 10) {
                     continue;
                    }

                    d1 = clFunctionsGen.geomDistance(p_next, p_now);
                    // se stessi 2 vertici!!!
                    if (d1 < 10) {
                        continue;
                    }
                    // Angles near 90° (|cos| < 0.05) and near 0° or 180° (|sin| < 0.05) are not
                    // dimensioned. For example, 120° gives cos = -0.5 and sin ≈ 0.87, so it is
                    // kept.
                    d1 = clFunctionsGen.geomAngle(p_now, p_prec) - clFunctionsGen.geomAngle(p_now, p_next);
                    if (System.Math.Abs(System.Math.Cos(d1)) < 0.05 || System.Math.Abs(System.Math.Sin(d1)) < 0.05)
                        continue;

                    // The midpoint between the two neighbouring vertices is used as the position
                    // of the angular dimension's arc.
                    v_mid = clFunctionsGen.geomMidPoint( p_prec, p_next);

                    dimensione = blk3D.AddDimAngular(p_now, p_prec, p_next, v_mid);
                    dimensione.LayerName = Layer_quote;
                    dimensione.StyleName =  dimstyle.StyleName;
                }
            }
                        
            Ph.FillColor.StringValue = piastra.colorstring;
            Ph.Thickness = piastra.s;
            // This assignment comes after the one from colorstring, so the fill colour ends up as
            // the pen colour of the plate's layer; FindName must find that layer for the call to
            // succeed.
            Ph.FillColor.StringValue = VD.ActiveDocument.Layers.FindName(piastra.layername).PenColor.StringValue;
            
            Ph.FillMode=VDProLib5.VdConstFill.vdFillPattern;            
            // The hatch, with thickness s and with its hole and pin paths, is turned into a
            // polyface. That polyface is the solid plate in the 3D block, and the hatch itself is
            // then erased.
            polilinea = Ph.GetPolyFace(0);
            if (polilinea != null)
            {
                polilinea.LayerName = piastra.layername;
                blk3D.AddItem((VDProLib5.vdFigure)polilinea);
            }
            Ph.Erase();
            
            layer_imposta("0", ref VD);
        }

        /// <summary>
        /// 2D crea una piastra (solo disegno con forature, eventuale perno e quote)
        /// per saldarla dopo la chiamata
        /// </summary>
        /// <param name="VD"></param>
        /// <param name="blkname"></param>
        /// <param name="b_quota_piastra"></param>
        /// <returns>il nome del blocco da inserire con le saldature</returns>
        public static VDProLib5.vdBlock disegna_piastra_2D_saldature(ref clPiastra piastra,ref AxVDProLib5.AxVDPro VD,string blkname, string layer_saldature, bool b_indicazione_saldatura, bool b_quota_piastra, double Htext, int opt_quotatura_interna) {
            // Any exception in the drawing is shown in a message box, and the method then returns
            // null.
            try {

                if (piastra == null)
                    return null;
            string tipovista=piastra.blk2D_name_front;
            // The dimensioned front view is used when plate dimensions are requested; otherwise
            // the plain front view is used.
            if (b_quota_piastra)
                tipovista = piastra.blk2D_name_front_quotata;
            if (VD.ActiveDocument.Blocks.FindName(tipovista) == null) {
                disegna_piastra_blk( piastra,ref  VD);
            }

            // If building the plate still leaves no block with that name, there is nothing to
            // insert into, so null is returned.
            if (VD.ActiveDocument.Blocks.FindName(tipovista) == null)
                return null;

            if (Htext <= 0)
                Htext = 40;

            if (blkname == "")
                blkname = piastra.blk2D_name_front + "_saldature";
            
            // blkname defaults to the front block name plus "_saldature". Blocks.Add is called
            // without removing a block that already has that name.
            VDProLib5.vdBlock blk_principale =VD.ActiveDocument.Blocks.Add(blkname, new double[3] { 0, 0, 0 });

            if (layer_saldature == "")
                layer_saldature = piastra.layername;

            double[] rettangolo;
            rettangolo = new double[2] { 0, 0 };

            VDProLib5.vdInsert ins2 = blk_principale.InsertBlock(rettangolo, tipovista, 1, 1, 0);
            ins2.Invalidate();
            double[] puntini_bb = (double[])blk_principale.GetBoundingBox();
            double size_t;
            // The annotation size is a tenth of the plate view's width, kept between 20 and 40.
            // For example, 300 wide gives 30, 100 gives 20, and 600 gives 40.
            size_t = Math.Max(20, (puntini_bb[2] - puntini_bb[0]) / 10);
            size_t = Math.Min(40, size_t);
            double[] size_p = new double[2] { size_t, size_t };
            double size_p_l= size_t;
            VDProLib5.vdBlock blk_cord_temp;
            double rxy;
            VDProLib5.vdInsert insert1;
                //
            // saldature 2D
            //
                foreach (clSaldatura saldatura in piastra.Saldature)
                {
                    if (saldatura == null)
                        continue;

                    // tipo 0 bordo piastra
                    // tipo x cordone/i su piastra, punti fissi, coef lunghezza in caso setting autom

                    foreach (clSaldaturaCordone cordone in saldatura.Cordoni)
                    {
                        // Each bead is drawn in a temporary block named "blkCtemp", inserted,
                        // exploded into the main block and then erased. The same name can then be
                        // reused for the next bead.
                        blk_cord_temp = blk_cordone_saldatura_2D(saldatura, cordone, "blkCtemp", piastra.layername, ref VD);
                        if (blk_cord_temp == null)
                            continue;
                        // Rxy is in degrees and becomes radians here; the bead is placed at its
                        // own offset plus the weld's offset.
                        rxy = cordone.Rxy * PI / 180;
                        rettangolo = new double[] { cordone.Pin[0]+saldatura.Pin[0],cordone.Pin[1]+saldatura.Pin[1]};

                        insert1 = blk_principale.InsertBlock(rettangolo, blk_cord_temp.Name, 1, 1, rxy);
                        insert1.Invalidate();
                        insert1.Explode(false);
                        blk_cord_temp.Erase();

                        if (b_indicazione_saldatura) {
                            //dopo loop saldatura create indicazioni
                            double[] puntini = rettangolo;
                            size_p = new double[] { size_p_l, size_p_l };
                            if (cordone.P_text != null) {
                                // P_text scales the annotation's leader offset on each axis; for
                                // example, a size of 30 with P_text (1, -2) gives (30, -60).
                                size_p = new double[] { size_p_l * cordone.P_text[0], size_p_l * cordone.P_text[1] };
                            }
                            
                            blk_cord_temp = disegna_saldatura_indicazione(saldatura, cordone.numero, Htext, size_p, ref VD); 
                            if (blk_cord_temp != null) {
                                // The leader tip starts at the bead's insertion point and moves
                                // half the length along the bead, then a/2 at right angles to it.
                                // For a single bead, that puts the tip at the middle of its edge
                                // at -a/2.
                                puntini = clFunctionsGen.geomPolar(puntini, rxy, cordone.L/2);
                                puntini = clFunctionsGen.geomPolar(puntini, rxy - PI/2, cordone.a / 2);
                                // The annotation is inserted with zero rotation, so its text stays
                                // horizontal whatever the bead's angle.
                                insert1 = blk_principale.InsertBlock(puntini, blk_cord_temp.Name, 1, 1, 0* rxy);
                                insert1.Invalidate();
                                insert1.Explode(false);
                                
                                blk_cord_temp.Erase();
                            }
                        }
                    }                    
                }
                return blk_principale;
            }
            catch(Exception ex) {
                MessageBox.Show("Impossibile disegnare la piastra con saldature:\n" + ex.Message, "piastra saldata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }
        
        /// <summary>
        /// imposta in elenco blk cordoni e item (per ora solo angolari)
        /// </summary>
        public static VDProLib5.vdBlock blk_cordone_saldatura_2D(clSaldatura saldatura, clSaldaturaCordone cordone, string blkname, string layername, ref AxVDProLib5.AxVDPro VD) {

                // Default names: "blkCordone-<bead>-s<weld>" when both are given,
                // "blkCordone-<bead>" without a weld, and "blkCordone-0" when neither is given.
                if (blkname == "" && saldatura!=null && cordone!=null)
                    blkname = "blkCordone-" + cordone.numero.ToString()+"-s"+saldatura.numero.ToString();
                if (blkname == "" && saldatura == null && cordone != null)
                    blkname = "blkCordone-" + cordone.numero.ToString();
                if (blkname == "" && saldatura == null && cordone == null)
                    blkname = "blkCordone-0";

                double[] rettangolo;
                rettangolo = new double[2] { 0, 0 };

                // An existing block with the same name is removed first, so the returned block
                // holds only this bead.
                VDProLib5.vdBlock blk2D = VD.ActiveDocument.Blocks.FindName(blkname);
                if (blk2D != null) {
                    VD.ActiveDocument.Blocks.RemoveItem(blk2D);
                }

                blk2D = VD.ActiveDocument.Blocks.Add(blkname, rettangolo);

                if (layername == "" && saldatura!=null)
                    layername = saldatura.layername;

                // verifico layer:
                if (VD.ActiveDocument.Layers.FindName(layername) == null)
                    layername = "";
                // Layer choice goes in this order: the given name, then the weld's layer, then the
                // first layer whose name contains "saldature", and then the document's first
                // layer. Layer names that do not exist are dropped along the way.
                if (layername == "" || VD.ActiveDocument.Layers.FindName(layername) == null) {
                    foreach (VDProLib5.vdLayer layer in VD.ActiveDocument.Layers) {
                        if (layer.LayerName.ToLower().Contains("saldature")) {
                            layername = layer.LayerName;
                            break;
                        }
                    }
                }

                if (layername == "" && VD.ActiveDocument.Layers.Count > 0) {
                    layername = VD.ActiveDocument.Layers[0].LayerName;
                }

                double H=cordone.a;
                double L=cordone.L;
                // A zero throat or zero length returns the empty block, so the caller inserts
                // nothing visible.
                if (H * L == 0)
                    return blk2D;

                // utilizzo il polyline per gestire le forme particolari
                // disegno cordone a_ * L
                // campo a= altezza gola

                    double dist_totale;
                    double step;
                    double L_tmp;
                    
                    rettangolo[1] = - H / 2;
                    // numero_cordoni parallel beads of height H are stacked with gap dist_cordoni
                    // and centred on y = 0. For example, 3 beads with H = 5 and gap 2 give
                    // dist_totale 14, so their bottoms are at -9.5, -2.5 and 4.5, and the stack
                    // spans -9.5 to 9.5.
                    dist_totale=(cordone.numero_cordoni-1)*(H+cordone.dist_cordoni);
                    if (dist_totale != 0)
                        rettangolo[1] = rettangolo[1] - dist_totale / 2;                    

                    for (int i=0;i<cordone.numero_cordoni;i++){
                        VDProLib5.vdRect r = blk2D.AddRect(rettangolo, L, H);
                        if (layername != "")
                            r.LayerName = layername;

                        //inseriscilinea indicazione inizio fine:
                        // trattino obliquo larghro 1.5 H

                        step = H;
                        // The step is spread evenly over the length: L = 100 and H = 6 give
                        // floor(16.67) - 1 = 15, step 100/16 = 6.25, and 15 vertical ticks from
                        // 6.25 to 93.75. When L < H the divisor is 0 and step becomes infinite, so
                        // no ticks are drawn.
                        L_tmp = System.Math.Floor(L / step)-1;
                        step = L / (L_tmp+1);

                        if (step <= 0)
                            step = H;
                            
                        double[] w0 = new double[2] { rettangolo[0], rettangolo[1] };
                        double[] w1;
                        
                        while (true)
                        {
                            w1 = new double[2] { w0[0]+step , rettangolo[1] };

                            // The tick at the bead's far end is never drawn, because the loop
                            // stops once the next position reaches L.
                            if (w1[0] >= L - 0 * step)
                                break;

                            VDProLib5.vdLine l1 = blk2D.AddLine(w1, new double[] { w1[0], w1[1] + H });
                            if (layername != "")
                                l1.LayerName = layername;
                            w0 = w1;
                        }
                        // The next bead starts one bead height plus one gap higher.
                        rettangolo[1] = rettangolo[1] + cordone.dist_cordoni + cordone.a;
                     }
                
                return blk2D;
        }
        
        
        /// <summary>
        /// disegna indicazione per saldatura per il num_cordone passato in ingresso o per il primo nella lita
        /// variabili:
        /// Htext altezza testi
        /// </summary>
        /// <param name="VD"></param>
        /// <returns></returns>
        public static VDProLib5.vdBlock disegna_saldatura_indicazione(clSaldatura saldatura, int num_cordone, double Htext,double[] Ptext, ref AxVDProLib5.AxVDPro VD)
        {
            if (saldatura == null)
                return null;
            if (saldatura.Cordoni.Count == 0)
                return null;

            // The result block is named "blkW_<weld>-<bead>" and is added before the try, so it
            // exists even when null is returned later.
            VDProLib5.vdBlock blk_testo = VD.ActiveDocument.Blocks.Add("blkW_" + saldatura.numero.ToString() + "-" + num_cordone.ToString(), new double[2] { 0, 0 });

            try
            {
                if (Htext == 0)
                    Htext = 10;

                double[] rettangolo = new double[2] { 0, 0 };

                clSaldaturaCordone cordone = null;
                // num_cordone 0 means the first bead in the list; any other value must match a
                // bead's number, or null is returned.
                if (num_cordone == 0) {
                    cordone = saldatura.Cordoni[0];
                } else {
                    foreach (clSaldaturaCordone cord in saldatura.Cordoni) {
                        if (cord.numero == num_cordone) {
                            cordone = cord;
                            break;
                        }
                    }
                }
                if (cordone == null)
                    return null;

                double dx = Ptext[0];
                double dy = Ptext[1];
                // A zero offset would give a leader of zero length, so (40, 40) is used instead.
                if (dx == 0 && dy == 0) {
                    dx = 40;
                    dy = 40;
                }
                Ptext = new double[] { dx, dy };

                // rxy is the leader's direction from the tip at the origin to the text corner, and
                // it is used below to rotate the arrowhead.
                double rxy=clFunctionsGen.geomAngle(new double[] { 0, 0 }, Ptext);

                double[] puntini = new double[2] { 0, 0 };

                double ggg = 1;
                double[] bbb = new double[2];

                // The label ("a" plus throat, the symbol, then the count and length) is assembled
                // in the temporary block "blkW_texttemp". Each piece is placed just right of the
                // previous one's bounding box, with a gap of ggg.
                VDProLib5.vdBlock blk_baloon = VD.ActiveDocument.Blocks.Add("blkW_texttemp", new double[2] { 0, 0 });
                puntini = new double[2] {  0, 0 };

                string stemp = "a" + cordone.a.ToString();

                VDProLib5.vdText text1 = blk_baloon.AddText(stemp, puntini, Htext);
                bbb = (double[])text1.GetBoundingBox();
                puntini = new double[2] { bbb[2]+ggg, puntini[1] };

                // Weld type 0 draws a right triangle with legs 1.2 × Htext; any other type draws
                // an open V that is 2/3 of that wide and 1.2 × Htext tall.
                if (saldatura.tipo==0) {
                    VDProLib5.vdPolyline PL = blk_baloon.AddPolyLine(rettangolo);
                    PL.AppendVertex(rettangolo);
                    dx = 1.2 * Htext;
                    PL.AppendVertex(new double[2] { dx, 0 });
                    PL.AppendVertex(new double[2] { 0, dx });
                    PL.AppendVertex(rettangolo);
                    PL.LayerName = Layer_testi;

                    puntini = new double[2] { puntini[0] + ggg, puntini[1] };
                    PL.Move(rettangolo, puntini);
                  
                    double d1 = ((double[])PL.GetBoundingBox())[2];
                    puntini = new double[2] { d1+2, puntini[1] };                    
                } else {
                    dx = 1.2 * Htext;
                    double[] vertice = new double[2] { -dx/3 , dx };
                    VDProLib5.vdPolyline PL = blk_baloon.AddPolyLine(vertice);
                    PL.AppendVertex(vertice);
                    PL.AppendVertex(rettangolo);
                    vertice = new double[2] { -vertice[0], vertice[1] };
                    PL.AppendVertex(vertice);
                    PL.LayerName = Layer_testi;

                    puntini = new double[2] { puntini[0] + ggg, puntini[1] };
                    PL.Move(rettangolo, puntini);

                    double d1 = ((double[])PL.GetBoundingBox())[2];
                    puntini = new double[2] { d1 + ggg, puntini[1] };

                }

                bbb = (double[])blk_baloon.GetBoundingBox();
                puntini = new double[2] { bbb[2] + ggg, puntini[1] };

                stemp="";
                // For example, 2 beads 150.4 long give "2x150"; a single bead gives just "150".
                if (cordone.numero_cordoni > 1)
                    stemp = cordone.numero_cordoni.ToString() + "x";
            stemp=stemp+Math.Round(cordone.L,0).ToString();
            VDProLib5.vdText text12 = blk_baloon.AddText(stemp, puntini, Htext);

            bbb = (double[])blk_baloon.GetBoundingBox();
            // ti_dimensioni is the width of the whole label, used to size the reference line and
            // to place the label on the left of the leader.
            double ti_dimensioni =bbb[2]-bbb[0];

            double csize;
            csize = Htext / 2;

            puntini = new double[2] { rettangolo[0] , rettangolo[1] };

            // The arrowhead is a filled triangle with its tip at the origin and its base 3 ×
            // csize/2 up the y axis. Rotating it by rxy - PI/2 lays the body along the leader, so
            // the tip marks the weld point.
            VDProLib5.vdPolyline PL2 = blk_testo.AddPolyLine(puntini);
            PL2.AppendVertex(puntini);
            puntini = new double[2] { csize/2, 3*csize/2 };
            PL2.AppendVertex(puntini);
            puntini = new double[2] { -puntini[0], puntini[1] };
            PL2.AppendVertex(puntini);

            PL2.LayerName = Layer_testi;
            PL2.Flag = VDProLib5.VdConstPlineFlag.vdPolyClosed;
            PL2.FillMode = VDProLib5.VdConstFill.vdFillPattern;
            
            PL2.Rotate(new double[] { 0, 0 }, rxy- PI/2);

            rettangolo = new double[2] { 0, 0 };

            VDProLib5.vdLine ll1 = blk_testo.AddLine(rettangolo, Ptext);

            ll1.LayerName = Layer_testi;
            
            // The horizontal reference line runs from the leader's end across the label's width
            // plus 2 × ggg, to the right, or to the left when the leader points left.
            rettangolo = new double[] { Ptext[0] + 2*ggg + ti_dimensioni , Ptext[1] };
            if (Ptext[0] < 0)
                rettangolo[0] = Ptext[0] - 2 * ggg - ti_dimensioni;

            VDProLib5.vdLine ll2 = blk_testo.AddLine(rettangolo, Ptext);
            ll2.LayerName = Layer_testi;

            //punto perpendicolare su la retta X
            rettangolo = new double[] { rettangolo[0], rettangolo[1] -2 };
            double[] pt_seguente = new double[] { Ptext[0] + ggg *Math.Sign( Ptext[0]), rettangolo[1] };
                        
            pt_seguente = clFunctionsGen.geomInters(0, new double[] { 0, 0 }, Ptext, rettangolo, pt_seguente);
            if (pt_seguente == null)
                pt_seguente = new double[] { Ptext[0] + ggg * Math.Sign(Ptext[0]), rettangolo[1] };

            VDProLib5.vdLine ll3 = blk_testo.AddLine( pt_seguente, rettangolo);
            ll3.LayerName = Layer_testi;
            ll3.PenStyle = VDProLib5.VdConstPen.vdREN_NCenter2;
            ll3.LineTypeScale = 1;

            //assi testi
            rettangolo = new double[]  {  Ptext[0] + ggg , Ptext[1] + ggg };
            if (Ptext[0] < 0)
                rettangolo[0] = Ptext[0] - ggg - ti_dimensioni;

            VDProLib5.vdInsert insert1 = blk_testo.InsertBlock(rettangolo, @blk_baloon.Name, 1, 1, 0);
            // The label block is exploded into the result block and then erased, so that the
            // "blkW_texttemp" name is free for the next call.
            insert1.Explode(false);
            insert1.Invalidate();
            blk_baloon.Erase();

            //direttrice
            rettangolo = new double[]  {  rettangolo[0], Ptext[1]};

            // The last segment joins the leader's end to the label's starting x, so the leader
            // connects to the text.
            VDProLib5.vdLine ll4 = blk_testo.AddLine(Ptext, rettangolo);
            ll4.LayerName = Layer_testi;
            
            return blk_testo;
            } catch (Exception) {
                // On any exception the user gets a warning, and null is returned; callers that
                // receive null skip inserting the annotation.
                MessageBox.Show("Impossibile disegnare le indicazioni della saldatura", "disegno saldature", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }
        }



    }
}
